/*
 * Moves and rotates the attached object in one of five patterns, chosen by Main.shotNum modulo
 * MaxNum and driven by Main.shotTiming, only while Main.IsGame() is true. Awake records the
 * starting local pose. Whenever shotNum selects a different pattern, Update restores that pose and
 * reruns Start to apply the new pattern's one-time setup.
 */
using UnityEngine;

/*
 * 実験用
 */

public class SwingRot : MonoBehaviour {
	
	public  enum MoveBehaviour {
		Swing,
		Side,
		VerticalRot,
		HorizontalRot,
		BackFire,
		MaxNum
	}

	/// <summary>
	/// Sign of the swing direction and of the HorizontalRot starting turn.
	/// </summary>
	public float signed = 1.0f;
	protected Vector3 position;
	protected MoveBehaviour behaviour_ = MoveBehaviour.Swing;
	public MoveBehaviour behaviour {
		get { return behaviour_;}
		set {
			behaviour_ = value;
			position = firstPos;
		}
	}

	protected Vector3 firstPos;
	protected Quaternion firstRot;
	protected Vector3 lastPos;

	protected float moveSpeed_ = 2.0f;
	public float moveSpeed {
		get { return moveSpeed_;}
		set { moveSpeed_ = value;}
	}

	void Awake () {

		// 江の初期座標・ローテ記録
		firstPos = position = transform.localPosition;
		firstRot = transform.localRotation;

		// For example, shotNum 7 gives 7 % 5 = 2, which is VerticalRot.
		behaviour_ = (MoveBehaviour)(Main.shotNum % (int)MoveBehaviour.MaxNum);

	}

	void Start() {

		if (behaviour == MoveBehaviour.HorizontalRot) {

			// With signed 1 this turns 180 degrees; with -1 it turns 0.
			transform.Rotate( Vector3.forward, signed * 180f / 2f + 90f);

		} else if(behaviour == MoveBehaviour.BackFire) {

			transform.localPosition = new Vector3( firstPos.x, firstPos.y, -firstPos.z );
			transform.localRotation = firstRot;
			// The angle is passed in radians: a half turn about the x axis, after the z position
			// is mirrored.
			transform.RotateAround(Vector3.right, 180 * Mathf.Deg2Rad);
		}

	}

	void Update () {
		// ゲーム中のみ移動する
		if (Main.IsGame ()) {

			if (behaviour_ != (MoveBehaviour)(Main.shotNum % (int)MoveBehaviour.MaxNum)) {
				behaviour_ = (MoveBehaviour)(Main.shotNum % (int)MoveBehaviour.MaxNum);
				transform.localPosition = firstPos;
				transform.localRotation = firstRot;
				Start ();
			}
			
			
			if (behaviour == MoveBehaviour.Swing || behaviour == MoveBehaviour.BackFire) {
				// Each frame adds the change in sine between consecutive timings. When shotTiming
				// rises by 1 per frame, these steps sum to a swing of up to about 28.6 degrees
				// either side of the start.
				float sub = signed * (Mathf.Sin (Mathf.Deg2Rad * (Main.shotTiming + 1) * moveSpeed) - Mathf.Sin (Mathf.Deg2Rad * Main.shotTiming * moveSpeed));
				transform.Rotate (Vector3.forward, sub * Mathf.Rad2Deg / 2f);
				
			} else if (behaviour == MoveBehaviour.VerticalRot) {
				
				// Circles in the x-y plane with radius twice the starting x.
				transform.localPosition = new Vector3 (Mathf.Sin (Mathf.Deg2Rad * (Main.shotTiming * 4 * moveSpeed)) * firstPos.x * 2, Mathf.Cos (Mathf.Deg2Rad * (Main.shotTiming * 4 * moveSpeed)) * firstPos.x * 2, 0);
				
			} else if (behaviour == MoveBehaviour.HorizontalRot) {
				
				transform.localPosition = new Vector3 (Mathf.Sin (Mathf.Deg2Rad * (Main.shotTiming * 2 * moveSpeed)) * firstPos.x * 2, firstPos.y, Mathf.Cos (Mathf.Deg2Rad * (Main.shotTiming * 2 * moveSpeed)) * firstPos.x * 2);
				transform.Rotate (Vector3.forward, -moveSpeed * 2);
				
			} else if (behaviour == MoveBehaviour.Side) {
				Vector3 last = transform.position;
				// The target is three times the starting x; the transform is set there only to
				// measure the world-space offset.
				transform.localPosition = new Vector3 (firstPos.x * 3, 0, 0);
				Vector3 now = transform.position;
				Vector3 sub = now - last;
				// Moves toward the target by at most 0.1 world units each frame, instead of
				// jumping there.
				last = last + (sub.normalized * Mathf.Min(0.1f, sub.magnitude));
				transform.position = last;
			}
				
				

		} // IsGame()

	}
}
