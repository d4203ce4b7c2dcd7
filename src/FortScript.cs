/*
 * Variant of EnemyGun that starts hidden and unregistered and joins EnemyManager only through
 * awake. On death it scores, plays an effect and drops honey. It removes itself once it leaves the
 * guard band after having been inside it.
 */
using UnityEngine;

/// <summary>
/// 画面外にみえていてもスクリプトが作用する
/// </summary>
[AddComponentMenu("FortScript")]

public class FortScript : EnemyGun {

  float	depth;
 	bool inSide = false;
	
	
	
	public override bool off() {
		return true;
	}
	
	/// <summary>
	/// Refuses in Death or None; otherwise reactivates the object, resets health and stats, takes a
	/// generation when asked and registers again.
	/// </summary>
	public override bool awake(bool hasGeneration,int hitpoint,int point,int honey) {
		if (healthMode == Condition.Death
		|| healthMode == Condition.None) {
			return false;
		}
		
		gameObject.active = true;
		status = true;
		ready = true;
    this.hasGeneration = hasGeneration;
		generation = -1;
		if (this.hasGeneration = hasGeneration) {
			generation = Stage.getGeneration();
		}
		this.hitpoint = hitpoint;
		this.point = point;
		honeyPoint = honey;
		healthMode = Condition.Healthy;
		EnemyManager.addFortScript(this);
		
		return true;
	}	
	
	/// <summary>
	/// Runs the base death handling first, then counts the kill, adds point to the score and
	/// removes the Stage label.
	/// </summary>
	public override void onDeath () {
		base.onDeath ();
		status = false;
		Main.killEnemys++;
		Main.score += (int)point;
		SoundManager.PlaySE("SE_032");

		EffectManager.play("FireSA",new Vector3 (pos.x, pos.y, depth));
		// Honey is spread over four times the collision radius.
		BulletManager.addHoney((int)honeyPoint,pos.x,pos.y,spCollider_*4);
		Stage.removeShooter(labelName);
    }
	
	public override void Start() {
		if(playerTransform == null) {
			playerTransform = GameObject.Find("/player").GetComponent<Transform>();
		}
		gameObjectTransform = gameObject.GetComponent<Transform>();
		gameObjectAnimation = gameObject.GetComponent<Animation>();
		if(gameObjectAnimation != null){
			foreach (AnimationState state in gameObjectAnimation) {
				animaName.Add(state.name);
			}
		}
		// Stays hidden until awake.
		gameObject.active = false;
	}
	
	
	public override void move(float tp) {
		if (healthMode == Condition.Damage) {
			damageState();
		}
		
		
		Vector3 pp = gameObjectTransform.position;
		Vector4 gp = Main.p2gMatrix * new Vector4(pp.x,pp.y,pp.z,1);
		gp *= 1/gp.w;
		pos_ = new Vector2 (gp.x,gp.y);
		// The projected z is kept as the depth of the death effect.
		depth = gp.z;
		
		if(eShooter!=null)eShooter.ForEach(o => o.bulletControl(this, tp));

		// 画面外
		if (pos_.x < ParamState.guardBand.xMin
				|| pos_.x > ParamState.guardBand.xMax
				|| pos_.y < ParamState.guardBand.yMin
				|| pos_.y > ParamState.guardBand.yMax) {
			//プロセスから消す
			if(!ready){
      	// ready stays true until the first move inside the guard band, so a fort placed outside is
      	// kept until it has entered once and then left.
      	Stage.removeShooter(labelName);
				EnemyManager.removeFortScript(this);
			}
		}
		else {
			ready = false;
		}
		
		if (lookPlayer && healthMode != Condition.Death) { // 最後だからlateUpdate
			Vector3 pc = playerTransform.position;
			Vector2 facing = getVector();
      float dg = -Util.calcAngleAndRotSpeed(facing, 
						new Vector2(pc.x - pos_.x, pc.y - pos_.y),
						rotSpeed);
			gameObjectTransform.RotateAround(Vector3.up, dg/360.0f * Mathf.PI*2.0f);
		}
  }
}
