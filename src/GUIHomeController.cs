/*
 * Extends the touch-to-button controller with a private toggle that plays a show or hide animation
 * and flips the tracked visibility flag.
 */
using UnityEngine;

public class GUIHomeController : GUIController {
    public GameObject PanelUserStatus;

    private bool mBasePanelVisibled;

    private void toggleBasePanel() {
        if (mBasePanelVisibled) {
            animation.Play("GUIHomePanelHide");
        } else {
            animation.Play("GUIHomePanel");
        }
        mBasePanelVisibled = !mBasePanelVisibled;
    }
}
