/*
 * Destroy(this) removes only this component, leaving its game object, right after Awake reads the
 * screen size.
 */
using UnityEngine;

public class PanelResizer : MonoBehaviour
{
    public float AdjustMentSize = 0.05f;

    private void Awake()
    {
        float width = Screen.width;
        float height = Screen.height;
        float ratio = width / height;

        ratio += 0.4f;

        Destroy(this);
    }
}
