using UnityEngine;

public class GUIController : MonoBehaviour {
    public LayerMask GUILayerMask;
    private Transform mTouchStartObject;
    private string mTouchStartName;

    public void Update() {
        TouchPhase _phase = TouchPhase.Stationary;
        Vector2 _pos = Vector2.zero;

        if (Input.touchCount == 1) {
            _phase = Input.GetTouch(0).phase;
            _pos = Input.GetTouch(0).position;
        }
        if (Input.GetMouseButtonDown(0)) {
            _phase = TouchPhase.Began;
            _pos = Input.mousePosition;
        } else if (Input.GetMouseButtonUp(0)) {
            _phase = TouchPhase.Ended;
            _pos = Input.mousePosition;
        }

        if (_phase == TouchPhase.Ended || _phase == TouchPhase.Began) {
            Ray _ray = camera.ScreenPointToRay(_pos);
#if UNITY_3_5
                RaycastHit[] hit = Physics.RaycastAll(_ray,10000,(int)GUILayerMask);
#else
            RaycastHit[] hit = Physics.RaycastAll(_ray, 10000, GUILayerMask);
#endif
            GameObject hitObject = null;

            if (hit.Length > 0) {
                hitObject = hit[0].transform.gameObject;
            }

            for (int i = 1; i < hit.Length; i++) {
                if (hitObject.transform.position.z > hit[i].transform.position.z) {
                    hitObject = hit[i].transform.gameObject;
                }
            }
            if (hitObject != null) {
                if (_phase == TouchPhase.Began) {
                    Transform loTrns = hitObject.transform;
                    if (loTrns.collider != null &&
                        loTrns.collider.enabled &&
                        loTrns.tag != "NonTouchPanel") {
                        if (mTouchStartObject != null) {
                            if (mTouchStartObject.tag != "NonChangeTouchPanel") {
                                mTouchStartObject.renderer.material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 1.0f));
                            }
                            mTouchStartObject = null;
                        }
                        mTouchStartObject = loTrns;
                        if (mTouchStartObject.tag != "NonChangeTouchPanel") {
                            mTouchStartObject.renderer.material.SetColor("_Color", new Color(0.75f, 0.75f, 0.75f, 1.0f));
                        }
                        mTouchStartName = mTouchStartObject.name;
                    }
                } else {
                    if (mTouchStartName == hitObject.transform.name) {
                        OnButtonPressed(hitObject.transform.name);
                    }
                }
            }

            if (_phase == TouchPhase.Ended && mTouchStartObject != null) {
                if (mTouchStartObject.tag != "NonChangeTouchPanel") {
                    mTouchStartObject.renderer.material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 1.0f));
                }
                mTouchStartObject = null;
            }
        }
    }

    public virtual void OnButtonPressed(string iButtonName) {
        GUIManager.SetButtonPress(iButtonName);
    }
}
