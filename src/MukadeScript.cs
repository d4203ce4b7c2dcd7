/*
 * Sets up a FortScript enemy. It caches the player transform in EnemyGun's shared static and aims
 * gameObjectTransform at a nested child, falling back to the enemy's own transform. It collects
 * the names of all animation states and then deactivates the object.
 */
using UnityEngine;

public class MukadeScript : FortScript
{
	private Transform enemyTransform;
	
	public override void Start ()
	{
		base.Start ();
		
		// Only the first instance to run does the scene lookup while the static stays set.
		if (EnemyGun.playerTransform == null) {
			EnemyGun.playerTransform = GameObject.Find ("/player").GetComponent<Transform> ();
		}
		
		this.enemyTransform = this.gameObject.GetComponent<Transform> ();
		
		//砲塔部位へtransformを設定
		this.gameObjectTransform = enemyTransform.Find ("mukade_7/mukade_8/mukade_9/mukade_10/mukade_11");
		//見つからなければ本体tranformを設定
		if (this.gameObjectTransform == null) {
			// Falls back to the root when the child path is absent, so gameObjectTransform is
			// never null after Start.
			this.gameObjectTransform = enemyTransform;
		}
		//アニメーションを設定
		this.gameObjectAnimation = this.gameObject.GetComponent<Animation> ();
		//アニメーションステート取得
		if (this.gameObjectAnimation != null) {
			// Enumerating an Animation yields its AnimationStates; their names are appended to the
			// inherited animaName list.
			foreach (AnimationState state in this.gameObjectAnimation) {
				this.animaName.Add (state.name);
			}
		}
		
		// The enemy starts inactive once setup is done.
		this.gameObject.active = false; //非表示
	}
}
