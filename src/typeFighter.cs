/*
 * Makes the object bob and sway in place: Start records its rest pose and random phases so copies
 * move out of step, and Update rebuilds the pose from that rest pose each frame.
 */
using UnityEngine;

public class typeFighter : MonoBehaviour {
    float totalTime;
    float sigma;
    Vector3 firstPos;
    Vector3 pos;
    Quaternion firstRot;
    Transform myTransform;
    bool active = true;
    void Start() {
        myTransform = this.transform;
        firstPos = myTransform.localPosition;
        firstRot = myTransform.localRotation;
        totalTime = Random.Range(0.0f, Mathf.PI * 2.0f);
        sigma = Random.Range(0.0f, Mathf.PI * 2.0f);
        this.enabled = active;
        Util.switchCompornents(this.gameObject, active);
        Util.switchAnimations(this.gameObject, active);
    }

    void Update() {
        pos = firstPos;
        pos.y += Mathf.Sin(totalTime) * 10.0f;
        this.transform.localPosition = pos;
        // Resetting to the rest rotation first keeps the small tilts (1/32 and 1/48 radian
        // amplitudes) from accumulating.
        myTransform.localRotation = firstRot;
        myTransform.RotateAroundLocal(Vector3.right, Mathf.Sin(totalTime + Mathf.PI * 0.5f) / 32.0f);
        myTransform.RotateAroundLocal(Vector3.up, Mathf.Sin(totalTime + sigma + Mathf.PI * 0.5f) / 48.0f);
        totalTime += Time.deltaTime * 3.0f;
    }
}
