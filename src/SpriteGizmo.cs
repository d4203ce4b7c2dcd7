/*
 * Shows the collision radius as a white wire sphere gizmo.
 */
using UnityEngine;

public class SpriteGizmo : MonoBehaviour {
	public float spCollider;							// スプライト衝突判定値

	void OnDrawGizmos() {
		Gizmos.color = Color.white;
		Gizmos.DrawWireSphere(transform.position, spCollider);
	}
}
