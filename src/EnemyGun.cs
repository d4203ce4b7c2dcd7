/*
 * Enemies that take damage, flash, die, fire bullet patterns and turn toward the player, plus a
 * static registry that steps them. EnemyGun tracks health through Healthy, Damage and Death, and
 * tints its renderers while damaged. Each move turns its world position into game coordinates with
 * Main.p2gMatrix and runs its list of EShooter patterns. Start registers a gun in
 * EnemyManager.enemys, which EnemyManager.init must already have created, and onDeath and off take
 * it back out. EnemyManager.update moves every entry, then calls bullet on every entry, then drops
 * entries whose status and ready are both false.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[AddComponentMenu("EnemyGun")]

public class EnemyGun : MonoBehaviour,IShooter,IEnemy {

	public enum Condition {
		None,
		Healthy,
		Damage,
		Death,
	};

	
	// いったん砲台と統一
	protected Vector2 pos_ = new Vector2(0,0); 
	/// <summary>
	/// Position in game coordinates, rewritten by move from the transform; OnDrawGizmos and the
	/// laser callback read it.
	/// </summary>
	public	 Vector2 pos { set{ pos_ =  value ; } get { return pos_ ; } }
	/// <summary>
	/// DAMAGETIME is counted down by damageState, and move calls it with its default step of 1, so
	/// the damage flash lasts 15 move calls.
	/// </summary>
	protected const float DAMAGETIME = 15.0f;
	protected const float DEATHTIME = 20.0f;

	/// <summary>
	/// EnemyManager.update unlinks an entry once both status and ready are false.
	/// </summary>
	protected bool	status_ = false;
	public bool		status {get{ return status_; } set { status_ = value; }}

	protected bool ready_ = true;
	public bool ready {get{ return ready_; } set { ready_ = value; }}

	[SerializeField]
	protected bool colliderF_ = true;	
	/// <summary>
	/// When false, onDamage reports no hit and OnDrawGizmos draws nothing; onDeath clears it.
	/// </summary>
	public bool colliderF { get { return colliderF_; } set { colliderF_ = value; } }
	[SerializeField]
	protected float spCollider_ = 16f;	
	/// <summary>
	/// Collision radius in game units; OnDrawGizmos also projects it to world scale.
	/// </summary>
	public float spCollider { get { return spCollider_; } set { spCollider_ = value; } }

  protected bool hasLazerShooter_ = false;
    public bool hasLazerShooter {
        get { return hasLazerShooter_; }
        set { hasLazerShooter_ = value; }
    }

  protected bool hasGeneration_ = false;
  public bool hasGeneration {
    get { return hasGeneration_; }
    set { hasGeneration_ = value; }
  }

	//個体を認識
	protected int generation_ = -1;
	/// <summary>
	/// -1 means no generation; onDeath clears the bullets and lasers of a generation only when it
	/// is 0 or more.
	/// </summary>
	public int generation { get { return generation_; } set { generation_ = value; } }

    [SerializeField]
	private float point_ = 10;
    public float point { get { return point_; } set { point_ = value; } }

    [SerializeField]
	private float honeyPoint_ = 10;
    public float honeyPoint { get { return honeyPoint_; } set { honeyPoint_ = value; } }
	
	/// <summary>
	/// Static, so the player lookup in Start runs only while it is unset and every gun shares the
	/// result.
	/// </summary>
	protected static Transform playerTransform;
	protected Transform gameObjectTransform;
	protected Animation gameObjectAnimation;
	public float rotSpeed = 0.8f;
	public bool lookPlayer = false;
	
	public float hitpoint = 10.0f;
	protected Condition healthMode = Condition.Healthy;
	/// <summary>
	/// Countdown for the damage flash; onDeath sets it to DEATHTIME.
	/// </summary>
	protected float dTimer = 0.0f;
	public DateTime dateTime = new DateTime(); // 生成された時間
    public DateTime createTime = new DateTime(); // 登録された時間
	
	
	private readonly Color DAMAGECOLOR = new Color(2.0f, 0.50f, 0.50f, 1.0f);
	private readonly Color DEATHCOLOR  = new Color(0.5f, 0.50f, 0.50f, 1.0f);
	
	static protected GameObject player=null;

	/// <summary>
	/// Names of the clips on the Animation component, filled by Start and searched by haveAnima.
	/// </summary>
	protected List<string>  animaName =new List<string>();
	/// <summary>
	/// onDeath sets this to null, which is why move checks it and the set*Bullet methods return
	/// early once in Death.
	/// </summary>
	protected List<EShooter>	eShooter = new List<EShooter>();
	private string labelName_;


    /// <summary>
    /// Raised by move on each call and by onDeath, with the current pos and getAngle; the flag is
    /// true once the gun is in Death. The Vector2 pos widens to a Vector3 with z of 0.
    /// </summary>
    public event Action<bool,Vector3,float> lazerSlot;

    public void bullet(float tp) {
	}
	
	
	/// <summary>
	/// Decrements the global enemy count and drops the gun from the registry; removing an entry
	/// that is no longer listed does nothing.
	/// </summary>
	public virtual bool off() {
		Main.enemyCount--;
        EnemyManager.removeFortScript(this);

		return true;
	}

	
	/// <summary>
	/// Needs the Animation component cached by Start.
	/// </summary>
	public void setAnima(string animation) {
		gameObjectAnimation.Play(animation);
	}
	
	/// <summary>
	/// Tints this object's own material when it has a renderer, then hands each direct child to
	/// Util.setColor.
	/// </summary>
	private void setColor(Color col) {
		if (gameObject.renderer != null
				&& gameObject.renderer.material != null) {
			gameObject.renderer.material.color = col;
		}
		int maxChild = gameObject.transform.GetChildCount();
		for (int a=0;a< maxChild;a++) {
			Transform child = gameObject.transform.GetChild(a);
			GameObject go = child.gameObject;
			if (go != null) {
				Util.setColor(go,col);
			}
		}
	}
	
	/// <summary>
	/// Linear search with CompareTo; it returns false when Start found no Animation component,
	/// because the list is then empty.
	/// </summary>
	private bool haveAnima(string aname) {
		foreach (string name in animaName) {
			if (aname.CompareTo(name) == 0) {
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Zeroes hitpoint and switches to Death with the collider off, so later onDamage calls return
	/// false. The death clip plays only when the component has one.
	/// </summary>
	public virtual void onDeath() {
		if (generation >= 0) {
      BulletManager.killGeneration(generation);
      ShotManager.killGenerationLazer(generation);
    }
		hitpoint = 0;
		healthMode = Condition.Death;
		colliderF_ = false;
		dTimer = DEATHTIME;
		setColor(DEATHCOLOR);
		if (haveAnima("death")) {
			gameObjectAnimation.Play("death");
		}
		// move does not run once the gun leaves the list, so a laser tied to it is told here.
		if (lazerSlot != null) lazerSlot(true, pos, getAngle());
    // The manager loops read the next node before calling into an enemy, so removing the current
    // node here does not break their walk.
    EnemyManager.removeFortScript(this);
        // After this, move skips shooting and the set*Bullet methods return before touching the
        // list.
        eShooter = null;
	}
	
	
	// return false の時は衝突判定しない
	public bool onDamage(float damage = 1) {
		// Damage only lands in Healthy: during the flash a hit still returns true but hitpoint is
		// unchanged. For example, hitpoint 10 and damage 1 leaves 9 and starts 15 calls of
		// flashing; hitpoint 1 and damage 1 reaches 0 and calls onDeath.
		if (!colliderF_) {
			return false;
		}
		if (healthMode == Condition.Healthy) {
			if ((hitpoint -= damage) <= 0) {
				onDeath();
			}
			else {
				healthMode = Condition.Damage;
				 dTimer = DAMAGETIME;
			}
		}
		return true;
	}
	
	/// <summary>
	/// Counts dTimer down by tp and swaps the tint every 3 units: from 15, a step to 14 gives
	/// (int)(14/3) = 4, even, so white; 11 gives 3, odd, so DAMAGECOLOR. At 0 or below the gun
	/// returns to Healthy and white.
	/// </summary>
	protected void damageState(float tp = 1) {
		if ((dTimer -= tp) <= 0) {
			dTimer = 0;
			healthMode = Condition.Healthy;
			setColor(Color.white);
		}
		else if (((int)(dTimer / 3) % 2) == 0) {
			setColor(Color.white);
		}
		else {
			setColor(DAMAGECOLOR);
		}
	}
	
	public void setAttribute(float angle, float angleRate, float speed, float speedRate) {
		// いらない
	}
	
	public virtual bool awake(bool hasGeneration,int hitpoint,int point,int honey) {
		return false;
	}

	/// <summary>
	/// Draws the collider in game space, then projects pos_ and a point spCollider_ to its right
	/// through Main.g2pMatrix with the divide by w. The distance between the two results is the
	/// radius of the red sphere drawn at the world position.
	/// </summary>
	public void OnDrawGizmos() {
		if (colliderF_) {
			Gizmos.color = Color.white;
			Gizmos.DrawWireSphere(pos_, spCollider_);
			Vector4 a = new Vector4(pos_.x,pos_.y,ParamState.enemyDepth,1);
			Vector4 b = new Vector4(pos_.x + spCollider_,pos_.y,ParamState.enemyDepth,1);
			a = Main.g2pMatrix * a; a *= 1/a.w;
			b = Main.g2pMatrix * b; b *= 1/b.w;
			b = b - a;
			float r = b.magnitude;
			Gizmos.color = Color.red;
			Gizmos.DrawWireSphere(gameObject.transform.position, r);
		}
	}
	
	public virtual void Start() {
		if (playerTransform == null) {
			playerTransform = GameObject.Find("/player").GetComponent<Transform>();
		}
		gameObjectTransform = gameObject.GetComponent<Transform>();
		gameObjectAnimation = gameObject.GetComponent<Animation>();
		if(gameObjectAnimation != null){
			foreach (AnimationState state in gameObjectAnimation) {
				animaName.Add(state.name);
			}
		}
		EnemyManager.addFortScript(this);
	}
	
	/// <summary>
	/// Reads the world x and z of the local z axis and turns atan2 into a fraction of a full turn
	/// between -0.5 and 0.5; an axis of (0, 0, 1) gives atan2(1, 0) = PI/2, so 0.25.
	/// </summary>
	public float getAngle() {
		Matrix4x4 localToWorld = gameObjectTransform.localToWorldMatrix;
		float angleX = localToWorld[0,2];
		float angleZ = localToWorld[2,2];
		return Mathf.Atan2(angleZ, angleX)/(Mathf.PI*2.0f);// 0-1
	}
	/// <summary>
	/// The same x and z components as a Vector2, used as the facing when turning toward the player.
	/// </summary>
	public Vector2 getVector() {
		Matrix4x4 localToWorld = gameObjectTransform.localToWorldMatrix;
		return new Vector2(localToWorld[0,2],localToWorld[2,2]);
	}
	
	
	public virtual void move(float tp) {
		if (healthMode == Condition.Damage) {
			damageState();
		}

        // pos here still holds the value from the previous call, because pos_ is recomputed below.
        if (lazerSlot != null) {
            if (healthMode == Condition.Death) {
                lazerSlot(true, pos, getAngle());
            }
            else {
                lazerSlot(false, pos, getAngle());
            }
        }
		
		
		Vector3 pp = gameObjectTransform.position;
		// World to game coordinates as a homogeneous point, followed by a divide by w.
		Vector4 gp = Main.p2gMatrix * new Vector4(pp.x,pp.y,pp.z,1);
		gp *= 1/gp.w;
		pos_ = new Vector2 (gp.x,gp.y);
		
		if(eShooter!=null)eShooter.ForEach(o => o.bulletControl(this, tp));
		
		// playerTransform comes from Start, so Start must have run before move can turn the gun.
		if (lookPlayer && healthMode != Condition.Death) { // 最後だからlateUpdate
			Vector3 pc = playerTransform.position;
			Vector2 facing = getVector();
      // The angle step is negated and turned from degrees to radians for RotateAround about the
      // world up axis. The step is limited by rotSpeed each update.
      float dg = -Util.calcAngleAndRotSpeed(facing,
          new Vector2(pc.x - pos_.x, pc.y - pos_.y),
          rotSpeed);
			gameObjectTransform.RotateAround(Vector3.up, dg/360.0f * Mathf.PI*2.0f);
		}
	}


	public string labelName {
		get { return labelName_; }
		set { labelName_ = value; }
	}

	//ラベルを使う
	public void clearShooter() {
		// Replaces the list, dropping every pattern.
		eShooter = new List<EShooter>();
	}
	
	
	/// <summary>
	/// Adds a pattern with lookForward true, shotAngle and its rate at 0, no per-shot speed change,
	/// an infinite cycleWait and one cycle per wave.
	/// </summary>
	public void setLookRangeBullet(string bulletName,float firstPosition = 20.0f,
			float shotAngleRange = 0,
			float shotSpeed = 10.0f,
			float setSpeedRate = 1.0f,
			float firstWait = 0, float waveWait = 1,
			int rangeCount = 1, int setCount = 1, int waveCount = 100
		) {
	
		if (healthMode == Condition.Death
		|| healthMode == Condition.None) return;
		
		EShooter es = new EShooter();
		es.setBullet( bulletName, firstPosition,
			true, 0, shotAngleRange, 0,shotSpeed, 0, setSpeedRate,
			firstWait, float.PositiveInfinity, waveWait,
			rangeCount, setCount, 1, waveCount
		);
		eShooter.Add(es);
	}
	
	
	/// <summary>
	/// Like setLookRangeBullet, but with lookForward false and a fixed shotAngle.
	/// </summary>
	public void setRangeBullet(string bulletName,float firstPosition = 20.0f,
			float shotAngle = 0.75f,
			float shotAngleRange = 0,
			float shotSpeed = 10.0f, 
			float setSpeedRate = 1.0f,
			float firstWait = 0, float waveWait = 1,
			int rangeCount = 1, int setCount = 1, int waveCount = 100
		) {
		
        if (healthMode == Condition.Death
		|| healthMode == Condition.None) return;
		
		EShooter es = new EShooter();
		es.setBullet( bulletName, firstPosition,
      false, shotAngle, shotAngleRange, 0,shotSpeed, 0, setSpeedRate,
			firstWait, float.PositiveInfinity, waveWait,
			rangeCount, setCount, 1, waveCount
		);
		eShooter.Add(es);
	}


	/// <summary>
	/// Spinning pattern: shotAngleRange 1.0, shotAngleRate applied per cycle, setCount 1 and both
	/// speed rates 0.
	/// </summary>
	public void setAroundBullet(string bulletName, float firstPosition = 20.0f,
			float shotAngle = 0.75f, float shotAngleRate = 10.0f,
			float shotSpeed = 10.0f, float firstWait = 0.0f,
      float cycleWait = 0.033333f, float waveWait = 10.0f,
      int rangeCount = 4, int cycleCount = 32, int waveCount = 1
		) {

        if (healthMode == Condition.Death
		|| healthMode == Condition.None) return;
		
		EShooter es = new EShooter();
		// A rangeCount above 1 is passed one higher: the default 4 reaches EShooter as 5, while 1
		// stays 1.
		if (rangeCount > 1) rangeCount++;
		es.setBullet(bulletName, firstPosition,
        false, shotAngle, 1.0f, shotAngleRate, shotSpeed, 0, 0,
				firstWait, cycleWait, waveWait, rangeCount, 1, cycleCount, waveCount
		);
		eShooter.Add(es);
	}
	
	// 中級者むけ
	public void setBullet(string bulletName,float firstPosition = 0.0f,
			bool lookForward = false,
			float shotAngle = 0.0f, float shotAngleRange = 360.0f, float shotAngleRate = .0f,
			float shotSpeed = 10.0f, float shotSpeedRate = 0,
			float setSpeedRate = 0,
      float firstWait = 0.0f, float cycleWait = float.PositiveInfinity, float waveWait = 1.0f,
			int   rangeCount = 1, int setCount = 1, int cycleCount = 1, int waveCount = 1
		) {

        // General form that passes every argument to EShooter.setBullet unchanged; like the other
        // three, it adds nothing in Death or None.
        if (healthMode == Condition.Death
		|| healthMode == Condition.None) return;

		EShooter es = new EShooter();
		es.setBullet(bulletName, firstPosition,
				lookForward, shotAngle, shotAngleRange, shotAngleRate, 
				shotSpeed, shotSpeedRate, setSpeedRate,
				firstWait, cycleWait, waveWait,
				rangeCount, setCount, cycleCount, waveCount
			);
		eShooter.Add(es);
	}

    #region "SHOOTING"
    #endregion

}

/// <summary>
/// Static registry shared by every enemy type through IEnemy; entries go in with AddFirst, so the
/// list runs newest first.
/// </summary>
public static class EnemyManager {
	#region "PRIVATE"
	#endregion
	
	#region "PUBLIC"
	public static int totalEnemyCount = 0;

    public static LinkedList<IEnemy> enemys;
	public static Dictionary<string, GameObject> enemyModel = new Dictionary<string, GameObject>();
    /// <summary>
    /// Names of EnemyModels, computed when the type initializes.
    /// </summary>
    public static string[] enemyNames = Enum.GetNames(typeof(EnemyModels));

    /// <summary>
    /// 敵のモデル作成
    /// </summary>
    public static void init() {
        // Makes a new list, discarding earlier entries. Each EnemyModels name is loaded from
        // Resources under Enemys/, and names with no prefab are skipped. enemyModel is not
        // cleared, so a second call reaches Dictionary.Add with existing keys, which throws
        // ArgumentException.
        enemys = new LinkedList<IEnemy>();
        foreach (string modelName in Enum.GetNames(typeof(EnemyModels))) {
            GameObject model = Resources.Load("Enemys/"+ modelName) as GameObject;
            if (model != null) {
                enemyModel.Add(modelName, model);
            }
        }
	}
	
	public static void addFortScript(IEnemy sc) {
        enemys.AddFirst(sc);
	}
	/// <summary>
	/// LinkedList.Remove returns false and changes nothing when the entry is absent, so removals
	/// from both onDeath and off do nothing extra.
	/// </summary>
	public static void removeFortScript(IEnemy sc) {
        enemys.Remove(sc);
	}
	
	public static void damageALL(float damage) {
        // The next node is read before the call because onDamage can reach onDeath, which removes
        // the current node.
        var node = enemys.First;
        while (node != null) {
            var sc = node.Value;
            node = node.Next;
            sc.onDamage(damage);
        }
	}
	
	public static void clear() {
        var node = enemys.First;
        while (node != null) {
            var sc = node.Value;
            node = node.Next;
            // Every entry gets off, but Clear empties the list afterward whether or not an entry
            // removed itself.
            sc.off();
        }
        enemys.Clear();
	}

	/// <summary>
	/// Three passes in order: every entry moves, then every entry fires, then entries with status
	/// and ready both false are unlinked by node.
	/// </summary>
	public static void update(float tp) {
        var node = enemys.First;
        while (node != null) {
            var sc = node.Value;
            node = node.Next;
            sc.move(tp);
        }

        node = enemys.First;
        while (node != null) {
            var sc = node.Value;
            node = node.Next;
            sc.bullet(tp);
        }

        node = enemys.First;
        while (node != null) {
            var sc = node.Value;
            var cnode = node;
            node = node.Next;
            if (!sc.status && !sc.ready) {
                enemys.Remove(cnode);
            }
        }
	}
	
	/// <summary>
	/// Adds to the front, hides the enemy and counts it in both Main.enemyCount and
	/// totalEnemyCount; always returns true.
	/// </summary>
	public static bool add(Enemy en) {
		enemys.AddFirst(en);
		en.hide();
		Main.enemyCount++;
		totalEnemyCount++;
		return true;
	}
	
	/// <summary>
	/// Searches by reference for the first matching node and returns false when en is not listed;
	/// neither counter changes.
	/// </summary>
	public static bool remove(Enemy en) {
        for (var node = enemys.First;
                node != null; node = node.Next) {
            if (node.Value == en) {
                enemys.Remove(node);
                return true;
            }
        }
		
		return false;
	}

	public enum EnemyModels {
		enemyBee01,
		enemyBee02,
		enemyBoss02,
		enemyBoss04,
		enemyBoss06,
		enemyBoss07,
		enemyBoss08,
		enemyBoss09,
		enemyScorpion01,
		enemyTagame01,
	};
	#endregion
	
	#region "DEBUG"
	#endregion
}

public class EnemyScript : MonoBehaviour {

    // Use this for initialization
	void Start (){
	}
	
    // Update is called once per frame
	void Update (){
        
	}
	
	void OnTriggerEnter(Collider other) {
	}
}

/// <summary>
/// Enemy that implements IShooter by keeping its own EShooter list and running it from
/// bulletControl.
/// </summary>
public class EnemyShooter : Enemy , IShooter {
  public EnemyShooter(GameObject obj,
                      string st, float de, bool hasGeneration, bool hasLazerShooter) : base (obj, st, de) {
    generation = -1;
    // The assignment inside the condition stores the flag and tests it; a generation is taken from
    // Stage only when it is true.
    if (this.hasGeneration = hasGeneration) {
      generation = Stage.getGeneration();
    }
    this.hasLazerShooter = hasLazerShooter;
  }

  public EnemyShooter(GameObject obj, GameObject objm,
                      float de) : base (obj, objm, de) {
    generation = -1;
    // This form always takes a generation and marks itself as a laser shooter.
    generation = Stage.getGeneration();
    hasLazerShooter = true;
  }

  public EnemyShooter(GameObject obj, float de) : base(obj, de) {}

  private string labelName_;

  public string labelName {
    get { return labelName_; }
    set { labelName_ = value; }
  }
  /// <summary>
  /// new hides the base members, so the version that runs depends on the static type of the
  /// reference.
  /// </summary>
  public new bool awake(bool hasGeneration, int hitpoint, int point, int honey) {
    return false;
  }

  public new void setAnima(string animation) {}

	public void clearShooter() {
		eShooter = new List<EShooter>();
	}
	
  private List<EShooter>	eShooter = new List<EShooter>();
	public void setLookRangeBullet(string bulletName,float firstPosition = 20.0f,
			float shotAngleRange = 0,
			float shotSpeed = 10.0f,
			float setSpeedRate = 1.0f,
			float firstWait = 0, float waveWait = 1,
			int rangeCount = 1, int setCount = 1, int waveCount = 100
		) {
	
		EShooter es = new EShooter();
		es.setBullet( bulletName, firstPosition,
			true, 0, shotAngleRange, 0,shotSpeed, 0, setSpeedRate,
			firstWait, float.PositiveInfinity, waveWait,
			rangeCount, setCount, 1, waveCount
		);
		eShooter.Add(es);
	}
	
	
	public void setRangeBullet(string bulletName,float firstPosition = 20.0f,
			float shotAngle = 0.75f,
			float shotAngleRange = 0,
			float shotSpeed = 10.0f, 
			float setSpeedRate = 1.0f,
			float firstWait = 0, float waveWait = 1,
			int rangeCount = 1, int setCount = 1, int waveCount = 100
		) {
		
		EShooter es = new EShooter();
		es.setBullet( bulletName, firstPosition,
      false, shotAngle, shotAngleRange, 0,shotSpeed, 0, setSpeedRate,
			firstWait, float.PositiveInfinity, waveWait,
			rangeCount, setCount, 1, waveCount
		);
		eShooter.Add(es);
	}


	public void setAroundBullet(string bulletName, float firstPosition = 20.0f,
			float shotAngle = 0.75f, float shotAngleRate = 10.0f,
			float shotSpeed = 10.0f, float firstWait = 0.0f,
      float cycleWait = 0.033333f, float waveWait = 10.0f,
      int rangeCount = 4, int cycleCount = 32, int waveCount = 1
		) {
		EShooter es = new EShooter();
		if (rangeCount > 1) rangeCount++;
		es.setBullet(bulletName, firstPosition,
        false, shotAngle, 1.0f, shotAngleRate, shotSpeed, 0, 0,
				firstWait, cycleWait, waveWait, rangeCount, 1, cycleCount, waveCount
		);
		eShooter.Add(es);
	}
	
	// 中級者むけ
	public void setBullet(string bulletName,float firstPosition = 0.0f,
			bool lookForward = false,
			float shotAngle = 0.0f, float shotAngleRange = 360.0f, float shotAngleRate = .0f,
			float shotSpeed = 10.0f, float shotSpeedRate = 0,
			float setSpeedRate = 0,
      float firstWait = 0.0f, float cycleWait = float.PositiveInfinity, float waveWait = float.PositiveInfinity,
			int   rangeCount = 1, int setCount = 1, int cycleCount = 1, int waveCount = 1
		) {

		// waveWait defaults to infinity here, unlike the 1.0 default of EnemyGun.setBullet, and no
		// health state is checked.
		EShooter es = new EShooter();
		es.setBullet(bulletName, firstPosition,
				lookForward, shotAngle, shotAngleRange, shotAngleRate, 
				shotSpeed, shotSpeedRate, setSpeedRate,
				firstWait, cycleWait, waveWait,
				rangeCount, setCount, cycleCount, waveCount
			);
		eShooter.Add(es);
	}

  /// <summary>
  /// Runs every pattern with this enemy as the shooter.
  /// </summary>
  protected override void bulletControl(float tp)
      { eShooter.ForEach(o => o.bulletControl(this, tp)); }

  protected override void onDeath() {
    base.onDeath();
    // After the base death handling, bullets and lasers of this generation are cleared when one
    // was taken.
    if (generation >= 0) {
      BulletManager.killGeneration(generation);
      ShotManager.killGenerationLazer(generation);
    }

  }

  public override bool off() {
    // While ready is true, off refuses and the enemy stays listed; otherwise the label is removed
    // from Stage once the base off returns true.
    if (ready) return false;
    var ret = base.off();
    if (ret) {
      if (labelName.Length > 0) {
      }
      Stage.removeShooter(labelName);
    }
    return ret;
  }
  
  /// <summary>
  /// Explicit IShooter implementation that forwards to setAttribute.
  /// </summary>
  void IShooter.setAttribute(float angle, float angleRate, float speed, float speedRate)
      => setAttribute(angle, angleRate, speed, speedRate);
}
