/*
 * Drives the third ground boss as a per-frame state machine that can also swing sideways along an
 * arc. The constructor places the boss above the field and connects a gun in each arm and one in
 * the tail. move then advances one state per call using tp. The battle starts directly in one of
 * three hand-attack chains, and afterwards Idle picks either a sideways move or one of those
 * chains. Each chain fires an arm gun, then runs two stages from the boss itself (chain C ends in
 * a tail-laser phase) and returns to Idle, and every live branch passes the frame's position to
 * groundLock.
 */
using UnityEngine;

public class EnemyBoss03 : EnemyBoss {

	// ステージにはいってくるときの動き
	private readonly Vector2 enterMove = new Vector2(0.00f, -0.00f);			// ステージに入ってくるときの動き
	/// <summary>
	/// Entry ends once pos.y is at or below this value. The ground position at that moment also
	/// fixes the pivot for sideways moves.
	/// </summary>
	private readonly float enemyPosY = 850.0f;					// ステージに侵入してから止まるY座標
	
	// ボスの状態
	private State state = State.EnterTheStage;
	private enum State
	{
		None,
		EnterTheStage,		// ステージにはいってくる
		EnterMove,			// ステージに入っている途中
		StartBattle,		// 戦闘スタート
		Idle,				// 戦闘アニメーション
		StartMove,			// 攻撃アニメーションの前の移動
		AttackA,			// 手
		AttackB,			// 手
		AttackC,			// 手
		AttackA1,			// 直線
		AttackB1,			// 直線３
		AttackC1,			// 花火
		AttackA2,			// 扇風機
		AttackB2,			// 引き寄せ弾
		AttackC2,			// 太いレーザー
		MoveRight,			// 右へ移動
		MoveLeft,			// 左へ移動
		StartClaw,			// 手の攻撃開始
		StartA,				// 攻撃A開始
		StartB,				// 攻撃B開始
		StartC,				// 攻撃C開始
		StateA,				// 攻撃Aのアニメ完了待ち
		StateB,				// 攻撃Bのアニメ完了待ち
		StateC,				// 攻撃Cのアニメ完了待ち
		ClawRight,			// 右手のアニメ完了待ち
		ClawLeft,			// 左手のアニメ完了待ち
		AttackWait,
		Attack,
	};

	/// <summary>
	/// side records the direction of the last sideways move: 0 means choose by the player's
	/// position, 1 means the boss went left and goes right next, and -1 is the reverse.
	/// </summary>
	private int side;
	private float Angle;
	/// <summary>
	/// rotPos is the position captured when a move starts, and rotCenterPos is the fixed pivot it
	/// is rotated around.
	/// </summary>
	private Vector2 rotPos;
	private Vector2 rotCenterPos;

	private GameObject ballet01;
	private GameObject ballet02;
	private  GameObject lazer01;
	private EnemyGun bShooter01;
	private EnemyGun bShooter02;
	private EnemyGun lShooter01;
	
	// レーザーの攻撃回数
	int lazerCount = 2;
	
	// 敵の星人の初期設定
	public EnemyBoss03 (GameObject obj, GameObject objm, float de) : base (obj, objm, de) 
	{
		// 初期設定
		set(Stage.createField.center.x, Stage.createField.yMax + 1000.0f);	// 初期位置
		setMove(0.75f, 0.0f, 0.0f, 0.0f);
		setSpriteInfo("enemyBossGround");
		state = State.EnterTheStage;							// 敵のはじめの状態
		
		// Each arm gun sits at the end of a nested child path for its arm, and the laser sits
		// under the tail. Any path that is not found leaves that shooter null.
		if((ballet01 = getObject("Rarm_01/Rarm_02/Rarm_03/bullet01")) != null){
			ballet01.SetActive(true);
			bShooter01 = ballet01.GetComponent<EnemyGun>();	// さんだす
			bShooter01.hasGeneration = true;
			bShooter01.generation = generation;
		bShooter01.hasLazerShooter = true;
		}
		if((ballet02 = getObject("Larm_01/Larm_02/Larm_03/bullet02")) != null){
			ballet02.SetActive(true);
			bShooter02 = ballet02.GetComponent<EnemyGun>();	// さんだす
			bShooter02.hasGeneration = true;
			bShooter02.generation = generation;
		bShooter02.hasLazerShooter = true;
		}
		if((lazer01 = getObject("tail01/tail02/laser01")) != null){
			lazer01.SetActive(true);
			lShooter01 = lazer01.GetComponent<EnemyGun>();
			lShooter01.hasGeneration = true;
			lShooter01.generation = generation;
		lShooter01.hasLazerShooter = true;
		}
	}

	override protected void onDeath(){
		bShooter01?.clearShooter();
		bShooter02?.clearShooter();
		lShooter01?.clearShooter();
		
		base.onDeath();
	}

	private GameObject getObject(string name){
		// Paths are resolved under "all_body01/" beneath the boss transform, and a missing child
		// returns null.
		Transform child = enemyFighterTransform.Find("all_body01/"+name);
		if(child != null) return child.gameObject;
		return null;
	}

	// 移動
	public override void move (float tp)
	{
		// statusがtrueの時だけ実行
		if (!status) {
			return;
		}
		
		// 敵の位置情報を得る
		Vector3 gpos = enemyFighterTransform.position;
		// 継承元の関数
		base.move (tp);
		// 死んでいたら、地面にあわせる
		if (healthMode == Condition.Death) {
			groundLock(gpos);
			return ;
		}
		
		// ボスの状態で処理を分岐
		switch (state) 
		{
		case State.EnterTheStage:			// ステージにはいった
			// 下に視界から出るまで移動
			state = State.EnterMove;
			break;
		case State.EnterMove:
			if (enemyFighterTransform != null) {
				// ステージにはいってくるときの動き
				gpos.x += enterMove.x * tp;
				gpos.y = 0.0f;
				gpos.z += enterMove.y * tp;
				
				// 座標を確定
				groundLock(gpos);
				
				// 強制停止
				if(pos.y <= enemyPosY)
				{
					rotCenterPos.x = gpos.x;
					// The pivot lies 25 units lower in z than the boss, so the boss starts at
					// offset (0, 25) on a 25-unit circle around it.
					rotCenterPos.y = gpos.z - 25.0f;
					state = State.StartBattle;
				}
			}
			break;
		case State.StartBattle:				// ステージに入ったので戦闘開始
			ready = false;
			
			// 座標を確定
			groundLock(gpos);
			
			if(bossAnimation != null){
				bossAnimation.Play("idle");
			}

			// The battle opens directly in AttackA, AttackB or AttackC with no Idle wait;
			// Random.Range excludes its int maximum, hence the +1.
			state = (State)Random.Range((int)State.AttackA, (int)State.AttackC+1);	// 他攻撃
			break;
		case State.Idle:
			// 攻撃待機中
			attackWait -= tp;
			if(attackWait <= 0.0f){
				// StartMove sits just before AttackA in the enum, so the possible picks here are
				// StartMove, AttackA, AttackB and AttackC.
				state = (State)Random.Range((int)State.StartMove, (int)State.AttackC+1);
			}
			
			// 座標を確定
			groundLock(gpos);
			break;
		case State.StartMove:
			// ステージないでランダムに移動する処理
			rotPos.x = gpos.x;
			rotPos.y = gpos.z;
			
			// 座標を確定
			groundLock(gpos);
			
			// プレイヤーの位置
			Vector3 ppos = Player.playerTransform.position;
			
			if(side==0){
				// From the middle, the boss swings toward the player. A player to the right gives
				// MoveRight with side -1; otherwise the boss takes MoveLeft with side 1. When side
				// is nonzero, the next move goes the other way and resets side to 0.
				if(ppos.x > pos.x){
					state = State.MoveRight;
					bossAnimation.Play("tarnRigjt");
					side = -1;
				}else {
					state = State.MoveLeft;
					bossAnimation.Play("tarnLeft");
					side = 1;
				}
			}else if(side > 0){
				state = State.MoveRight;
				bossAnimation.Play("tarnRigjt");
				side = 0;
			}else if(side < 0){
				state = State.MoveLeft;
				bossAnimation.Play("tarnLeft");
				side = 0;
			}
			angle = 0.0f;
			break;
		case State.AttackA:					// 攻撃Aに移行必要であれば移動へ
			// 攻撃待機中
			attackWait -= tp;
			if(attackWait <= 0.0f){
				attackWait = 90.0f;
				state = State.AttackA1;
				bossAnimation.Play("atackAL");
				attackHands(new IShooter[]{bShooter02});
			}
			
			// 座標を確定
			groundLock(gpos);
			break;
		case State.AttackB:					// 攻撃Bに移行必要であれば移動へ
			// 攻撃待機中
			attackWait -= tp;
			if(attackWait <= 0.0f){
				attackWait = 90.0f;
				state = State.AttackB1;
				bossAnimation.Play("atackAR");
				attackHands(new IShooter[]{bShooter01});
			}
			
			// 座標を確定
			groundLock(gpos);
			break;
		case State.AttackC:					// 攻撃Cに移行必要であれば移動へ
			// 攻撃待機中
			attackWait -= tp;
			if(attackWait <= 0.0f){
				attackWait = 90.0f;
				state = State.AttackC1;
				bossAnimation.Play("atackA");
				attackHands(new IShooter[]{bShooter01,bShooter02});
			}
			
			// 座標を確定
			groundLock(gpos);
			break;
		case State.AttackA1:
			// 攻撃待機中
			attackWait -= tp;
			if(attackWait <= 0.0f){
				attackWait = 90.0f;
				state = State.AttackA2;
				attackLimitationLine(new IShooter[]{this});
			}
			
			// 座標を確定
			groundLock(gpos);
			break;
		case State.AttackB1:
			// 攻撃待機中
			attackWait -= tp;
			if(attackWait <= 0.0f){
				attackWait = 120.0f;
				state = State.AttackB2;
				attackLine3(new IShooter[]{this});
			}
			
			// 座標を確定
			groundLock(gpos);
			break;
		case State.AttackC1:
			// 攻撃待機中
			attackWait -= tp;
			if(attackWait <= 0.0f){
				attackWait = 120.0f;
				state = State.AttackC2;
				attackFireworks(new IShooter[]{this});
				lazerCount = 1;
				// From level 4 up, Random.Range(0, 2) yields 0 or 1, which gives an even chance of
				// a second tail-laser shot.
				if((level >= 4) && (UnityEngine.Random.Range(0, 2) >= 1)){
					lazerCount = 2;
				}
			}
			
			// 座標を確定
			groundLock(gpos);
			break;
		case State.AttackA2:
			// 攻撃待機中
			attackWait -= tp;
			if(attackWait <= 0.0f){
				attackWait = 120.0f;
				state = State.Idle;
				attackElectricFan3(new IShooter[]{this});
			}
			
			// 座標を確定
			groundLock(gpos);
			break;
		case State.AttackB2:
			// 攻撃待機中
			attackWait -= tp;
			if(attackWait <= 0.0f){
				attackWait = 120.0f;
				state = State.Idle;
				attackMissile(new IShooter[]{this});
			}
			
			// 座標を確定
			groundLock(gpos);
			break;
		case State.AttackC2:
			// 攻撃待機中
			attackWait -= tp;
			if(attackWait <= 0.0f){
				// Once the timer expires it stays at or below zero, so this check repeats every
				// frame until atackC is no longer playing. Traced with lazerCount 2: the first
				// shot leaves 1 and stays in AttackC2 with a new 120 wait, and the second shot
				// leaves 0 and returns to Idle.
				if(!bossAnimation.IsPlaying("atackC")){
					attackWait = 120.0f;
					lazerCount--;
					if(lazerCount <= 0){
						state = State.Idle;
					}else{
						state = State.AttackC2;
					}
					attackTailLazer(new IShooter[]{lShooter01});
					bossAnimation.Play("atackC");
				}
			}
			
			// 座標を確定
			groundLock(gpos);
			break;
		case State.StartA:
			// 座標を確定
			groundLock(gpos);
			
			// StartA, StartB and StartC each fire and start an animation within a single frame.
			// StateA, StateB and StateC then hold until that animation stops and return to Idle
			// with IdleWaitTime.
			state = State.StateA;
			attackHands(new IShooter[]{bShooter01,bShooter02});
			bossAnimation.Play("atackA");

			break;
		case State.StartB:
			// 座標を確定
			groundLock(gpos);
			
			state = State.StateB;
			attackMissile(new IShooter[]{this});
			bossAnimation.Play("atackB");

			break;
		case State.StartC:
			// 座標を確定
			groundLock(gpos);
			
			state = State.StateC;
			attackTailLazer(new IShooter[]{lShooter01});
			bossAnimation.Play("atackC");
			break;
		case State.StateA:
			// 座標を確定
			groundLock(gpos);
			
			if(!bossAnimation.IsPlaying("atackA"))
			{
				state = State.Idle;
				attackWait = IdleWaitTime;	// 待ち時間をセット
				bossAnimation.Play("idle");

			}
			break;
		case State.StateB:
			// 座標を確定
			groundLock(gpos);
			
			if(!bossAnimation.IsPlaying("atackB"))
			{
				state = State.Idle;
				attackWait = IdleWaitTime;	// 待ち時間をセット
				bossAnimation.Play("idle");

			}
			break;
		case State.StateC:
			// 座標を確定
			groundLock(gpos);
			
			if(!bossAnimation.IsPlaying("atackC"))
			{
				state = State.Idle;
				attackWait = IdleWaitTime;	// 待ち時間をセット
				bossAnimation.Play("idle");
			}
			break;
		case State.StartClaw:
			state = State.StartClaw;
			
			// 座標を確定
			groundLock(gpos);
			
			// プレイヤーの位置
			Vector3 pPos = Player.playerTransform.position ;
			
			// A player left of the boss selects the right arm, using bShooter01 and atackAR;
			// otherwise the left arm fires with bShooter02 and atackAL. ClawRight and ClawLeft
			// wait for those animations to end before going to Idle.
			if(pPos.x < pos.x){
				state = State.ClawRight;
				bossAnimation.Play("atackAR");
				attackHands(new IShooter[]{bShooter01});
			}else{
				state = State.ClawLeft;
				bossAnimation.Play("atackAL");
				attackHands(new IShooter[]{bShooter02});
			}
			break;
		case State.ClawRight:
			// 座標を確定
			groundLock(gpos);
			
			if(!bossAnimation.IsPlaying("atackAR"))
			{
				state = State.Idle;
				attackWait = IdleWaitTime;
				bossAnimation.Play("idle");
			}
			break;
		case State.ClawLeft:
			// 座標を確定
			groundLock(gpos);
			
			if(!bossAnimation.IsPlaying("atackAL"))
			{
				state = State.Idle;
				attackWait = IdleWaitTime;
				bossAnimation.Play("idle");
			}
			break;
		case State.MoveRight:
			// angle falls by 0.5 per unit of tp and is clamped at -40, so with tp 1 a swing takes
			// 80 calls. On reaching the limit the state returns to Idle, but the boss is still
			// placed on this frame.
			angle -= 0.5f*tp;
			if(angle < -40.0f)
			{
				angle = -40.0f;
				state = State.Idle;
				attackWait = IdleWaitTime;
				bossAnimation.Play("idle");
			}
			
			Vector2 offsetRight = new Vector2(rotPos.x - rotCenterPos.x, rotPos.y - rotCenterPos.y);
			// Rotates the captured offset by angle degrees about the pivot. For example, offset
			// (0, 25) at -40 degrees gives about (16.1, 19.2), so x increases and the boss moves
			// right.
			Vector2 pa = new Vector2(offsetRight.x * Mathf.Cos(angle/180.0f * Mathf.PI)
			                - offsetRight.y * Mathf.Sin(angle/180.0f * Mathf.PI)
			                , offsetRight.x * Mathf.Sin(angle/180.0f * Mathf.PI)
			                + offsetRight.y * Mathf.Cos(angle/180.0f * Mathf.PI));
			gpos.x = pa.x + rotCenterPos.x;
			gpos.z = pa.y + rotCenterPos.y;
			
			// 座標を確定
			groundLock(gpos);
			break;
		case State.MoveLeft:
			// Mirror of MoveRight: angle rises to +40, which rotates the offset toward negative x.
			angle += 0.5f*tp;
			if(angle > 40.0f)
			{
				angle = 40.0f;
				state = State.Idle;
				attackWait = IdleWaitTime;
				bossAnimation.Play("idle");
			}
			
			Vector2 offsetLeft = new Vector2(rotPos.x - rotCenterPos.x, rotPos.y - rotCenterPos.y);
			Vector2 pb = new Vector2(offsetLeft.x * Mathf.Cos(angle/180.0f * Mathf.PI)
			                - offsetLeft.y * Mathf.Sin(angle/180.0f * Mathf.PI)
			                , offsetLeft.x * Mathf.Sin(angle/180.0f * Mathf.PI)
			                + offsetLeft.y * Mathf.Cos(angle/180.0f * Mathf.PI));
			gpos.x = pb.x + rotCenterPos.x;
			gpos.z = pb.y + rotCenterPos.y;
			
			// 座標を確定
			groundLock(gpos);
			break;

		case State.Attack:
			// 座標を確定
			groundLock(gpos);

			attackWait -= tp;
			if(attackWait<=0)
			{
				// Refills the timer from AttackPauseTime on expiry; this state never changes to another
				// state.
				attackWait = AttackPauseTime;
			}
			break;
		default:
			// 座標を確定
			groundLock(gpos);
			break;
		}
	}
}
