/*
 * Drives one reusable 2D sprite in a Unity scene. The constructor binds or instantiates a
 * GameObject and parks it hidden at offPoint. setSpriteInfo loads an animation entry by name, set
 * places and shows the sprite, and move advances it each step. move plays the mesh animation,
 * counts down lifetime, adds spd to pos, switches off outside ParamState.guardBand, and then
 * steers or rotates by behavior. Headings live in angle and localAngle as turns (1.0 is a full
 * circle) and become velocity through speed, while the static oPlayerPosition is the steering
 * target every sprite shares.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Sprite {
	
	/// <summary>
	/// Every value except Iinitialized is even, which leaves bit 0 free as a flag. set() strips
	/// that bit with IinitializedMASK and resets rotation, so IinitializedSpin starts as Spin from
	/// an identity rotation.
	/// </summary>
	public enum Behavior{
		None = 0,
		Iinitialized = 1,
		Spin = 2,
		IinitializedSpin = Iinitialized | Spin,
		
		LookForward	= 4,
		
		
		LookFirst							= 6,
		
		
		LookPlayer							= 8,
		LookPlayerSometime					= 10,
		LookPlayerSometimeAndGo				= 12,
		SlowLookPlayer						= 14,
		SlowLookPlayerAndGo					= 16,
		SlowLookEnemy						= 18,
		SlowLookEnemyAndGo					= 20,
		LookAroundPlayer					= 24,

		LookAroundPlayerAndGo				= 26,
		AroundPlayerAndGo					= 28,

		
		HoneyChip		= 30,
		IinitializedHoneyChip			= Iinitialized | HoneyChip,
		
		LookPlayerGoAndBack				= 32,
		
		Tmp1							= 34,
		Tmp2							= 36,
		Tmp3							= 38,

		
		FlightBoss		= 40,
		GroundBoss		= 42,
		
		/// <summary>
		/// Clears only bit 0; for example IinitializedHoneyChip (31) &amp; 0xFFFE gives HoneyChip
		/// (30).
		/// </summary>
		IinitializedMASK = 0xFFFE
	};
	
	
	////////////////////////////////////////
	// const
	protected const float offPoint = -100000f;
	
	
	////////////////////////////////////////
	// プロパティ
	protected Vector2 pos_ = new Vector2(0.0f,0.0f);
	public Vector2 pos {
		get {return pos_;}
		set { pos_ = value; }
	}
	public Vector2 spd = new Vector2(0.0f,0.0f);
	public static Vector3 oPlayerPosition;
	public static Vector3 pPlayerPosition;
	private IEnemy lEnemy = null;
	/// <summary>
	/// Round-robin cursor into EnemyManager.enemys, shared by all sprites, so successive getEnemy
	/// calls start from different enemies.
	/// </summary>
	private static int lookEnemyNum = 0;
	
	bool	hasTail = false;
	/// <summary>
	/// Accumulates tp for the LookPlayerGoAndBack oscillation; setSpriteInfo resets it to 0.
	/// </summary>
	float	totalTime = 0;
	
	////////////////////////////////////////
	// public変数
	public bool status_;
	public bool status {
		get { return status_; }
		set { status_ = value; }
	}
	protected bool colliderF_;
	public bool colliderF {
		get { return colliderF_; }
		set { colliderF_ = value; }
	}
	protected float spCollider_;
	public float spCollider {
		get { return spCollider_; }
		set { spCollider_ = value; }
	}
	protected SpriteAnimation.AnimaCommand command = SpriteAnimation.AnimaCommand.Loop;
	/// <summary>
	/// Animation timing: timeRatio is how long one mesh stays, timeRatioR is its reciprocal,
	/// endTime is one full cycle, and now is the playhead, so the mesh index is
	/// floor(now*timeRatioR).
	/// </summary>
	protected float timeRatio = 1.0f;
	protected float timeRatioR = 1.0f;
	protected float endTime = 1.0f;
	/// <summary>
	/// move() subtracts tp from this each step; once it goes negative the sprite switches to
	/// nextSpriteSet.
	/// </summary>
	protected float lifeTimeFrame = 300.0f;	
	
	public SpriteManager.SpriteSet spriteSet;
	public float localAngle;		// 局所的姿勢
	protected float angle;			// 向いている方向
	protected float radian;
	protected float speed;
	/// <summary>
	/// Steps left before the next discrete turn in the Sometime behaviors; sometimeLength is the
	/// wait, recomputed from speed.
	/// </summary>
	private int sometime = -1;
	private int sometimeLength = 8;
	public float rotationSpeed = 20.0f;
	public float minCos;
	/// <summary>
	/// Squared sum of this sprite's and the player's collider radii, for comparison against squared
	/// distances.
	/// </summary>
	protected float spColliderCal;
	public Behavior behavior;
	// 次のspriteinfo
	protected SpriteManager.SpriteSet nextSpriteSet;
	protected SpriteManager.SpriteSet disappearSpriteSet;
	protected float depth;
	protected float now;
	
	// 生成時オブジェクト
	public GameObject gameObject;
	protected Transform	gameObjectTransform;
	protected Mesh[] meshes;
	protected MeshFilter meshFilter;
	protected Renderer renderer;
	
	protected GameObject tailObject;
	protected TrailRenderer tailRenderer;
	protected SpriteGizmo	spriteGizmo;


	////////////////////////////////////////
	// メソッド
	
	//初期化
	public Sprite(bool makeInstance,GameObject obj,float de)
	{
		// With makeInstance a clone of obj is spawned at offPoint with depth de; otherwise obj
		// itself is adopted. Either way the sprite starts inactive with its renderer disabled
		// until set() calls show().
		if(makeInstance) {
			gameObject = UnityEngine.Object.Instantiate(obj,new Vector3(offPoint,offPoint,de),Quaternion.identity) as GameObject;
		}
		else {
			gameObject = obj;
		}
		gameObjectTransform = gameObject.transform;
		meshFilter = gameObject.GetComponent<MeshFilter>();
		renderer = gameObject.GetComponent<Renderer>();

		// An optional child named "tail" supplies a TrailRenderer; without one, tailRenderer stays
		// null and hide/show skip it.
		Transform tailTransform = gameObjectTransform.FindChild("tail");
		if( tailTransform != null ) {
			tailObject = tailTransform.gameObject;
			if( tailObject != null ) {
				tailRenderer = tailObject.GetComponent<TrailRenderer>();
			}
		}
		spriteGizmo = gameObject.GetComponent<SpriteGizmo>();

		depth = de;	

		pos_.x = offPoint;
		pos_.y = offPoint;

		status_ = false;
		// obj must carry a Renderer, since renderer is dereferenced here.
		renderer.enabled =  false;
	}
	
	// 移動
	public virtual void	 move( float tp ) {
		// tp is the step length; a sprite whose status_ is false is skipped entirely.
		if(!status_) return;

		// Each command moves the playhead to the middle of a frame. For Loop with timeRatio 2 and
		// 4 meshes, endTime is 8 and now restarts at 1, so indices 0 to 3 play before each reset.
		if(now>=endTime) {  // 1周まわったとき
			switch (command) {
				case SpriteAnimation.AnimaCommand.End:  // 終了時最終画像
					// End stretches the last frame. With timeRatio 2 and endTime 8, now becomes 7,
					// then floor(7*0.5)*10000 = 30000 and endTime becomes 40000. now*timeRatioR is
					// then 3, the last mesh, for about 10000 more time units.
					now = endTime - timeRatio/2.0f;
					timeRatio = 10000.0f;						// 終了時最後の画像で終了
					now = Mathf.Floor(now*timeRatioR)*timeRatio;	//こうしないと浮動小数の誤差により、次のMeshが飛んでしまう。
					endTime = Mathf.Floor(endTime*timeRatioR)*timeRatio;
					timeRatioR = 1.0f/timeRatio;
					break;
				case SpriteAnimation.AnimaCommand.Finish:  // 終了
					now = endTime - timeRatio/2.0f;
					// Once switched off, nothing below runs this frame.
					if(off())
						return;
					break;
				case SpriteAnimation.AnimaCommand.Next:  // next
					now = endTime - timeRatio/2.0f;
					// Assigning spriteInfo runs setSpriteInfo, which reloads meshes, now and
					// endTime before the indexing below.
					spriteInfo = nextSpriteSet;
					break;
				case SpriteAnimation.AnimaCommand.Loop:  // 最初に戻ってループ
					now = timeRatio/2.0f;
					break;
				default:
					now = endTime - timeRatio/2.0f;
					break;
			}
		}
		meshFilter.mesh = meshes[(int)(now*timeRatioR)];

		if((lifeTimeFrame -= tp )<0.0f) {
			// Expiry loads nextSpriteSet, which also reloads lifeTimeFrame and the animation
			// state.
			spriteInfo = nextSpriteSet;
		}

		now += tp;
		pos_.x += spd.x * tp;
		pos_.y += spd.y * tp;
		gameObjectTransform.position = new Vector3(pos_.x,pos_.y,depth);

		// ガードバンド外。。。
		if( pos_.x <ParamState.guardBand.xMin || pos_.x>ParamState.guardBand.xMax ||
		    pos_.y <ParamState.guardBand.yMin || pos_.y>ParamState.guardBand.yMax ) {
			// off() is virtual. The base returns true and processing stops here; an override
			// returning false lets steering continue this step.
			if(off())
				return;
		}

		// Turn allowance for this step in degrees; lookEnemy divides it by 360 to get turns.
		float rotSp = rotationSpeed*tp;

		switch (behavior) {
			case Behavior.LookForward:		// 進行方向を見る
				gameObjectTransform.LookAt(new Vector3(pos_.x+spd.x,pos_.y+spd.y,-10000f),Vector3.forward); 
				break;
			// Same aim as LookForward but applied once: behavior drops to None, so later steps
			// keep that rotation.
			case Behavior.LookFirst: 
				gameObjectTransform.LookAt(new Vector3(pos_.x+spd.x,pos_.y+spd.y,-10000f),Vector3.forward); 
				behavior = Behavior.None;
				break;
			case Behavior.LookPlayer:		// プレイヤーの方を見る
				gameObjectTransform.LookAt(new Vector3(oPlayerPosition.x,oPlayerPosition.y,-10000f),Vector3.forward);
				break;
			case Behavior.LookPlayerSometime:		// 時々現在位置を見る。連射向け
				float oncex = Mathf.Cos(localAngle * Mathf.PI*2.0f);
				float onecey = Mathf.Sin(localAngle * Mathf.PI*2.0f);
				
				float dangle = Util.calcAngle(new Vector2(oncex,onecey),new Vector2(oPlayerPosition.x-pos_.x,oPlayerPosition.y-pos_.y));
				float adangle = Mathf.Abs(dangle);
				// Turns only when the countdown has run out and the error exceeds half a step, and
				// then in whole multiples of rotSp. With rotSp 20 and an error of -47 degrees,
				// floor(47/20)=2 gives a -40 degree turn, after which it waits sometimeLength
				// steps.
				if(sometime < 0 && adangle > rotSp*0.5f)
				{
					float tmp = Mathf.Floor(Mathf.Max(adangle,rotSp)/rotSp)*rotSp*Math.Sign(dangle);
					localAngle += tmp / 360.0f;
					oncex = Mathf.Cos(localAngle * Mathf.PI*2.0f);
					onecey = Mathf.Sin(localAngle * Mathf.PI*2.0f);
					gameObjectTransform.LookAt(new Vector3(pos_.x+oncex,pos_.y+onecey,-10000f),Vector3.forward); 
					sometime = sometimeLength;
				}
				else
				{
					sometime --;
				}

				break;
				
				
			case Behavior.LookPlayerSometimeAndGo:		// 時々向きを変えて目的の位置に行く
				float dangle2 = Util.calcAngle(new Vector2(spd.x,spd.y),new Vector2(oPlayerPosition.x-pos_.x,oPlayerPosition.y-pos_.y));
				float adangle2 = Mathf.Abs(dangle2);
				// Same stepped turn, applied to angle instead. Velocity is zeroed on the turning
				// step so the sprite pauses, then it travels along angle during the wait.
				if(sometime < 0 && adangle2 > rotSp*0.5f)
				{
					float tmp = Mathf.Floor(Mathf.Max(adangle2,rotSp)/rotSp)*rotSp*Math.Sign(dangle2);
					angle += tmp / 360.0f;
					spd.x = spd.y = 0.0f;
					sometime = sometimeLength;
				}
				else
				{
					spd.x = speed*Mathf.Cos(angle*Mathf.PI*2.0f);
					spd.y = speed*Mathf.Sin(angle*Mathf.PI*2.0f);
					gameObjectTransform.LookAt(new Vector3(pos_.x+spd.x,pos_.y+spd.y,-10000f),Vector3.forward); 
					sometime --;
				}
				// localAngle mirrors angle, so the facing follows the travel heading.
				localAngle = angle;
				break;
				
			case Behavior.SlowLookPlayer:		// ゆっくりプレイヤの方を見る
				float oncex2 = Mathf.Cos(localAngle * Mathf.PI*2.0f);
				float onecey2 = Mathf.Sin(localAngle * Mathf.PI*2.0f);
				
				// Only localAngle turns here, by the returned value treated as degrees; the
				// velocity is left alone.
				float tmpangle = Util.calcAngleAndRotSpeed(new Vector2(oncex2,onecey2),new Vector2(oPlayerPosition.x-pos_.x,oPlayerPosition.y-pos_.y),rotSp);
				localAngle += tmpangle/360.0f;
				oncex2 = Mathf.Cos(localAngle * Mathf.PI*2.0f);
				onecey2 = Mathf.Sin(localAngle * Mathf.PI*2.0f);
				gameObjectTransform.LookAt(new Vector3(pos_.x+oncex2,pos_.y+onecey2,-10000f),Vector3.forward);
				break;
				
			case Behavior.SlowLookPlayerAndGo:		// ゆっくりプレイヤの方を向きながら進む
				// Turns the travel direction rather than the facing, then rebuilds spd from speed
				// so its length stays equal to speed.
				float tmpangle2 = Util.calcAngleAndRotSpeed(new Vector2(spd.x,spd.y),new Vector2(oPlayerPosition.x-pos_.x,oPlayerPosition.y-pos_.y),rotSp);
				angle += tmpangle2/360.0f;
				spd.x = speed*Mathf.Cos(angle*Mathf.PI*2.0f);
				spd.y = speed*Mathf.Sin(angle*Mathf.PI*2.0f);
				gameObjectTransform.LookAt(new Vector3(pos_.x+spd.x,pos_.y+spd.y,-10000f),Vector3.forward); 
				localAngle = angle;
				break;
				
				
			case Behavior.SlowLookEnemy:
				// Re-applies the current localAngle to the transform without seeking any target.
				float oncex3 = Mathf.Cos(localAngle * Mathf.PI*2.0f);
				float onecey3 = Mathf.Sin(localAngle * Mathf.PI*2.0f);
				oncex3 = Mathf.Cos(localAngle * Mathf.PI*2.0f);
				onecey3 = Mathf.Sin(localAngle * Mathf.PI*2.0f);
				gameObjectTransform.LookAt(new Vector3(pos_.x+oncex3,pos_.y+onecey3,-10000f),Vector3.forward);
				break;
				
			case Behavior.SlowLookEnemyAndGo:		// ゆっくり敵の方を向きながら進む
				// lookEnemy turns angle by at most rotSp and returns a factor that shrinks as the
				// heading error grows, slowing the sprite while it is off target.
				float tmpSpeed = lookEnemy(rotSp,spd.x,spd.y,ref angle);

				spd.x = speed * tmpSpeed* Mathf.Cos(angle*Mathf.PI*2.0f);
				spd.y = speed * tmpSpeed * Mathf.Sin(angle*Mathf.PI*2.0f);
				localAngle = angle;
				gameObjectTransform.LookAt(new Vector3(pos_.x+spd.x,pos_.y+spd.y,-10000f),Vector3.forward); 
				break;
				
			case Behavior.LookAroundPlayer:		// プレイヤの周りを見回す
				// rotationSpeed serves here as the radius of the circle around the player, and
				// angle picks the point on it.
				float lrx2 = oPlayerPosition.x+rotationSpeed*Mathf.Cos(angle*Mathf.PI*2.0f);
				float lry2 = oPlayerPosition.y+rotationSpeed*Mathf.Sin(angle*Mathf.PI*2.0f);
				// Aims at a point around the player, then goes back to None.
				gameObjectTransform.LookAt(new Vector3(lrx2,lry2,-10000f),Vector3.forward); 
				behavior = Behavior.None;
				break;
				
			case Behavior.AroundPlayerAndGo:		// プレイヤの周りを見回して回りながら飛ぶ
				// Picks a random point on a circle of radius rotationSpeed around the player and
				// turns the velocity by the whole angle difference toward it, once and without
				// LookAt.
				float lza = UnityEngine.Random.Range(0.0f,Mathf.PI*2.0f);
				float lrx3 = oPlayerPosition.x+rotationSpeed*Mathf.Cos(lza*Mathf.PI*2.0f);
				float lry3 = oPlayerPosition.y+rotationSpeed*Mathf.Sin(lza*Mathf.PI*2.0f);
				
				float tmpangle4 = Util.calcAngle(new Vector2(spd.x,spd.y),new Vector2(lrx3-pos_.x,lry3-pos_.y));
				angle += tmpangle4/360.0f;
				spd.x = speed*Mathf.Cos(angle*Mathf.PI*2.0f);
				spd.y = speed*Mathf.Sin(angle*Mathf.PI*2.0f);
				localAngle = angle;
				behavior = Behavior.None;
				break;

			case Behavior.LookAroundPlayerAndGo:		// プレイヤの周りを見回す
				// Same one-shot retarget as AroundPlayerAndGo, but it also orients the transform
				// along the new velocity.
				float lza2 = UnityEngine.Random.Range(0.0f,Mathf.PI*2.0f);
				float lrx4 = oPlayerPosition.x+rotationSpeed*Mathf.Cos(lza2*Mathf.PI*2.0f);
				float lry4 = oPlayerPosition.y+rotationSpeed*Mathf.Sin(lza2*Mathf.PI*2.0f);
				
				float tmpangle5 = Util.calcAngle(new Vector2(spd.x,spd.y),new Vector2(lrx4-pos_.x,lry4-pos_.y));
				angle += tmpangle5/360.0f;
				spd.x = speed*Mathf.Cos(angle*Mathf.PI*2.0f);
				spd.y = speed*Mathf.Sin(angle*Mathf.PI*2.0f);
				gameObjectTransform.LookAt(new Vector3(pos_.x+spd.x,pos_.y+spd.y,-10000f),Vector3.forward); 
				localAngle = angle;
				behavior = Behavior.None;
				break;
	
		case Behavior.LookPlayerGoAndBack:		// プレイヤに近づいたり離れたりしながら飛ぶ
			totalTime += tp;
			// absSign is +1 or -1. The sum of a fast sine, a slow cosine and 0.2 decides whether
			// the target offset points at the player or is mirrored away, so the sprite alternates
			// between approaching and retreating.
			float absSign	=	Mathf.Sign( Mathf.Sin(totalTime/4) + Mathf.Cos(totalTime/16) + 0.2f );
			float tmpangle6 = Util.calcAngleAndRotSpeed(new Vector2(spd.x,spd.y),new Vector2((oPlayerPosition.x-pos_.x)*absSign,(oPlayerPosition.y-pos_.y)*absSign),rotSp);
			angle += tmpangle6/360.0f;
			spd.x = speed*Mathf.Cos(angle*Mathf.PI*2.0f);
			spd.y = speed*Mathf.Sin(angle*Mathf.PI*2.0f);
			gameObjectTransform.LookAt(new Vector3(pos_.x+spd.x,pos_.y+spd.y,-10000f),Vector3.forward); 
			localAngle = angle;
			break;
	
			
		case Behavior.HoneyChip:
			// Spins 20 degrees per unit of tp whatever rotationSpeed is.
			gameObjectTransform.Rotate(Vector3.forward,20f*tp);
			
			Vector3 subV = new Vector3(oPlayerPosition.x-pos.x,oPlayerPosition.y-pos.y,0);
			float mag = subV.magnitude;
			// Within 200 units of the player it homes in at 15 times speed along the normalized
			// offset; otherwise it falls along -y at speed.
			if( mag < 200f )
			{
				subV	/=	mag;
				spd.x = speed * subV.x * 15f;
				spd.y = speed * subV.y * 15f;
			}
			else
			{
				spd.x = 0;
				spd.y = -speed;
			}
			
			
			break;
	
						
		case Behavior.Spin:
			// Rotates about z by rotationSpeed degrees per unit of tp.
			gameObjectTransform.Rotate(Vector3.forward,rotSp);
			break;
		
		
		default:
			break;
		}
	}
	
	// 詳細設定
	public void	setSpriteInfo( string aName ) {
		SpriteManager.AnimaControl sprite;
		
		// An unknown name returns here with every setting left as it was.
		if(!SpriteManager.animaControl.TryGetValue(aName,out sprite)) return;
		spriteSet = sprite.spriteSet;
		spCollider_ = sprite.spCollider;
		if( spriteGizmo != null )
			spriteGizmo.spCollider = spCollider_;
		// Example: a radius of 8 and a player radius of 4 give (8+4)² = 144.
		spColliderCal = (spCollider_ + Player.spCollider)*(spCollider_ + Player.spCollider);
		if(spCollider_<=0.0f) {
			colliderF_ = false;
		}
		else {
			colliderF_ = true;
		}
		behavior = sprite.spriteBehavior;
		command = sprite.animaCommand;
		nextSpriteSet = sprite.nextSpriteSet;
		disappearSpriteSet = sprite.disappearSpriteSet;

		meshes = sprite.spriteMeshes;
		// spriteMeshes must hold at least one mesh.
		meshFilter.mesh = meshes[0];
		renderer.sharedMaterial = sprite.spriteRenderers.sharedMaterial;
		timeRatio = sprite.animaTimeRatio;
		// Playback restarts half a frame in; for example timeRatio 2 with 4 meshes gives endTime 8
		// and now 1.
		endTime = sprite.animaSpriteLengrh * timeRatio;
		timeRatioR = 1.0f/timeRatio;
		now = timeRatio/2.0f;
		// Scaled by 30 into the units move() subtracts tp from; an infinite lifeTime stays
		// infinite and never expires.
		lifeTimeFrame = sprite.lifeTime * 30.0f;
		rotationSpeed = sprite.rotationSpeed;

		minCos = Mathf.Cos(rotationSpeed/180.0f+Mathf.PI);

		// tailを設定する
		hasTail = false;
		totalTime = 0;
		// The trail is configured only when the entry has tailControl and this object has a tail
		// child; hasTail then gates show().
		if( sprite.tailControl != null && tailRenderer != null ) {
			hasTail = true;
			tailRenderer.time = sprite.tailControl.time;
			tailRenderer.startWidth = sprite.tailControl.startWidth;
			tailRenderer.endWidth = sprite.tailControl.endWidth;
			tailRenderer.material = sprite.tailControl.material;
		}
	}
	public SpriteManager.SpriteSet spriteInfo {
		set {
			// Enum.GetName turns the value into the key string that setSpriteInfo looks up.
			setSpriteInfo(Enum.GetName(typeof(SpriteManager.SpriteSet),value));
		}
	}
	public void		setSprite(SpriteManager.SpriteSet sp )
	{
		spriteInfo	=	sp;
	}
	
	//角度を変える動きか判定する
	public void getAngleBehaviorFlag(out bool angle, out bool local)
	{
		// angle is true for behaviors that steer the travel heading themselves each step, and
		// local for those that turn only localAngle. setSpeed uses angle to decide whether to keep
		// angle or read it back from the transform.
		angle = local = false;
		switch (behavior) {
			case Behavior.LookPlayerSometime:
				local = true;
				break;
				
			case Behavior.LookPlayerSometimeAndGo:
				angle = true;
				break;
				
			case Behavior.SlowLookPlayer:
				local = true;
				break;
				
			case Behavior.SlowLookPlayerAndGo:
				angle = true;
				break;
				
			case Behavior.SlowLookEnemy:
				local = true;
				break;
				
			case Behavior.SlowLookEnemyAndGo:
				angle = true;
				break;
				
			case Behavior.AroundPlayerAndGo:
				angle = true;
				break;
				
			case Behavior.LookAroundPlayerAndGo:
				angle = true;
				break;

			case Behavior.LookPlayerGoAndBack:
				angle = true;
				break;
				
		
		default:
			break;
		}
	}
	
	
	private void getEnemy()
	{
		
		// Round-robin search for a live enemy. It starts at the shared cursor modulo the count,
		// checks at most one full lap (wrapping to First), and advances the cursor once per enemy
		// examined. With 3 enemies and cursor 4 it starts at index 1; if that enemy is live the
		// cursor becomes 2. With no live enemy, lEnemy ends up null.
		LinkedListNode<IEnemy> ln = EnemyManager.enemys.First;
		int enemyNum = EnemyManager.enemys.Count;
		if(enemyNum > 0)
		{
			lookEnemyNum = lookEnemyNum % enemyNum;
			
			for(int i = 0; i < lookEnemyNum; ++i)
				ln = ln.Next;
			
			for(int i = 0; i < enemyNum; ++i)
			{
				IEnemy le = ln.Value;
				++lookEnemyNum;
				
				if(le.status)
				{
					lEnemy = le;
					return;
				}
				else
				{
					if((ln = ln.Next) == null)
					{
						ln = EnemyManager.enemys.First;
					}
				}
			}
		}
		
		lEnemy = null;
	}
	
	private  float lookEnemy(float rotSp,float xv,float yv,ref float ang)
	{
		
		// Keeps lEnemy only while it is still in EnemyManager.enemys and its status is true;
		// otherwise it picks a new one.
		if(lEnemy == null || !EnemyManager.enemys.Contains(lEnemy))
		{
			getEnemy();
		}
		else if(!lEnemy.status)
		{
			getEnemy();
		}
		
		Vector2 enemyPos;
		
		if (lEnemy == null)
		{
			// Without a target, it heads for the point at x = ParamState.width/2, y = 10000.
			enemyPos = new Vector2(ParamState.width/2,10000);
		}
		else
		{
			enemyPos = lEnemy.pos;
		}

		float tmpangle = Util.calcAngle(new Vector2(xv,yv),
			enemyPos-pos_
			)/360.0f;
		
		// Example: an error of 0.25 turns gives a speed factor of 1 - 0.0625 = 0.9375, and with
		// rotSp 20 the applied turn is clamped to 20/360 ≈ 0.056 turns.
		float attenuSpeed = 1-tmpangle*tmpangle;
		
		tmpangle = Mathf.Min(Mathf.Max(tmpangle,-rotSp/360.0f),(rotSp)/360.0f);
		ang = ang + tmpangle;
		return (attenuSpeed);
	}
	
	//角度取得
	public float getAngle()
	{
		// Column 1 of localToWorldMatrix is the world direction of the local Y axis. Atan2 of its
		// y and x divided by 2π gives that heading in turns, between -0.5 and 0.5.
		Matrix4x4 m = gameObjectTransform.localToWorldMatrix;

		float scos = m[0,1];
		float ssin = m[1,1];

		return Mathf.Atan2(ssin,scos)/(Mathf.PI*2.0f);
	}
	
	//速さ設定
	public void		setSpeed(float sp)
	{
		bool iAngle;
		bool iLocal;
		getAngleBehaviorFlag(out iAngle,out iLocal);
		// Behaviors that steer angle keep their own value; all others take the heading from the
		// current rotation.
		if(!iAngle)
			angle = getAngle();
		
		speed = sp;
		// Steps between Sometime turns: 24/|speed| truncated, with a minimum of 1. Speed 3 gives
		// 8, and speed 30 gives 1.
		sometimeLength = (int)Mathf.Max(Mathf.Abs(24.0f/speed),1.0f);
		spd.x = sp * Mathf.Cos(angle*Mathf.PI*2.0f);
		spd.y = sp * Mathf.Sin(angle*Mathf.PI*2.0f);
	}
	
	//角度設定
	public void		setAngle(float ang)
	{
		bool iAngle;
		bool iLocal;
		getAngleBehaviorFlag(out iAngle,out iLocal);
		
		angle = ang;
		sometimeLength = (int)Mathf.Max(Mathf.Abs(24.0f/speed),1.0f);
		spd.x = speed * Mathf.Cos(angle*Mathf.PI*2.0f);
		spd.y = speed * Mathf.Sin(angle*Mathf.PI*2.0f);
		gameObjectTransform.LookAt(new Vector3(pos_.x+spd.x,pos_.y+spd.y,-10000f),Vector3.forward); 
	}
	
	public void		setAttribute(float ag,float sp)
	{
		// Facing and travel heading both start at ag, so behaviors that read either one begin
		// aligned.
		angle = localAngle = ag;
		speed = sp * 1.0f;
		sometimeLength = (int)Mathf.Max(Mathf.Abs(24.0f/speed),1.0f);
		spd.x = speed * Mathf.Cos(angle*Mathf.PI*2.0f);
		spd.y = speed * Mathf.Sin(angle*Mathf.PI*2.0f);
		gameObjectTransform.LookAt(new Vector3(pos_.x+spd.x,pos_.y+spd.y,-10000f),Vector3.forward); 
	}
	
	public void setPosRot(Vector3 pos,Quaternion rot)
	{
		gameObjectTransform.position = pos;
		gameObjectTransform.rotation = rot;
	}
	
	public void setLocalPosRot(Vector3 pos,Quaternion rot)
	{
		gameObjectTransform.localPosition = pos;
		gameObjectTransform.localRotation = rot;
	}
	
	// 登場
	public virtual void set(Behavior bh,float tx,float ty,float tz,float ts=0.0f,float startTime=0.0f){
		// Passing Behavior.None keeps the behavior already loaded by setSpriteInfo.
		if(bh!=Behavior.None) behavior = bh;
		
		if((behavior & Behavior.Iinitialized)!=0) {
			behavior &= Behavior.IinitializedMASK;
			gameObjectTransform.rotation = Quaternion.identity;
		}
		
		// Back-projects the spawn point along the current spd. With spd.x 2, ts 5 and startTime 2,
		// x becomes tx - 6.
		pos_.x = tx + spd.x*(startTime-ts);
		pos_.y = ty + spd.y*(startTime-ts);
		depth = tz;
		status_ = true;
		show();
		gameObjectTransform.position = new Vector3(pos_.x,pos_.y,depth);
	}
	
	// 退場
	public virtual bool off() {
		// The return value tells move() to stop this step; the base always returns true.
		status_ = false;
		hide();
		gameObjectTransform.position = new Vector3(offPoint,offPoint,ParamState.bulletDepth);
		return true;
	}
	
	public void	hide() {
		renderer.enabled = false;		
		if( tailRenderer != null )
			tailRenderer.enabled = false;
	}
	public void	show() {
		renderer.enabled = true;		
		// The trail shows only if the current entry configured one, while hide() disables any
		// trail.
		if( hasTail && tailRenderer != null)
			tailRenderer.enabled = true;
	}
}
