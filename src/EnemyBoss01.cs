/*
 * Drives the first ground boss as a per-frame state machine. The constructor places the boss above
 * the field and connects up to four child guns, and move then advances one state per call using
 * the elapsed tp. After the entry and battle-start steps, Idle counts attackWait down and picks
 * one of three attack chains at random. Each chain steps through its stages on 90-unit timers or
 * on animation ends, fires either a child gun or the boss itself, and returns to Idle. Every live
 * branch passes the frame's position to groundLock, and onDeath clears the guns before the base
 * death handling runs.
 */
using UnityEngine;

public class EnemyBoss01 : EnemyBoss {

	// ステージにはいってくるときの動き
	private readonly Vector2 enterMove = new Vector2(0.00f, -0.00f);			// ステージに入ってくるときの動き
	/// <summary>
	/// Entry ends once pos.y is at or below this value, and the boss then switches to StartBattle.
	/// </summary>
	private readonly float enemyPosY = 800.0f;					// ステージに侵入してから止まるY座標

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
		AttackA,
		AttackB,
		AttackC,
		AttackA1,
		AttackB1,
		AttackC1,
		AttackA2,
		AttackB2,
		AttackB20,			// アニメ始まり待ち
		AttackB21,			// アニメ完了待ち
		AttackC2,
	};

	// 攻撃待ち時間
	protected readonly int AttackWaitTime = 120;

	/// <summary>
	/// These are child objects found under "all/" together with the EnemyGun on each. Attack calls
	/// pass the guns as the IShooter that fires, while other stages pass the boss itself.
	/// </summary>
	private GameObject ballet01;
	private GameObject ballet02;
	private GameObject ballet03;
	private  GameObject lazer01;
	private EnemyGun bShooter01;
	private EnemyGun bShooter02;
	private EnemyGun bShooter03;
	private EnemyGun lShooter01;

	// 敵の星人の初期設定
	public EnemyBoss01 (GameObject obj, GameObject objm, float de) : base (obj, objm, de) 
	{
		// 初期設定
		set(Stage.createField.center.x,Stage.createField.yMax + 1000.0f);	// 初期位置
		setMove(0.75f, 0.0f, 0.0f, 0.0f);
		setSpriteInfo("enemyBossGround");
		state = State.EnterTheStage;							// 敵のはじめの状態

		// Each gun is looked up under "all/"; if the child is missing its shooter stays null, and
		// any later attack that uses it will dereference null.
		if((ballet01 = getObject("ballet01")) != null){
			ballet01.SetActive(true);
			bShooter01 = ballet01.GetComponent<EnemyGun>();	// さんだす
			bShooter01.hasGeneration = true;
			bShooter01.generation = generation;
		bShooter01.hasLazerShooter = true;
		}

		if((ballet02 = getObject("ballet02")) != null){
			ballet02.SetActive(true);
			bShooter02 = ballet02.GetComponent<EnemyGun>();	// さんだす
			bShooter02.hasGeneration = true;
			bShooter02.generation = generation;
		bShooter02.hasLazerShooter = true;
		}

		if((ballet03 = getObject("ballet03")) != null){
			ballet03.SetActive(true);
			bShooter03 = ballet03.GetComponent<EnemyGun>();	// さんだす
			bShooter03.hasGeneration = true;
			bShooter03.generation = generation;
		bShooter03.hasLazerShooter = true;
		}

		if((lazer01 = getObject("laser01")) != null){
			lazer01.SetActive(true);
			lShooter01 = lazer01.GetComponent<EnemyGun>();
			lShooter01.hasGeneration = true;
			lShooter01.generation = generation;
		lShooter01.hasLazerShooter = true;
		}
		
	}

	override protected void onDeath(){
		// Each ?. call skips a gun that the constructor did not find, and base death handling runs
		// after all of them.
		bShooter01?.clearShooter();
		bShooter02?.clearShooter();
		bShooter03?.clearShooter();
		lShooter01?.clearShooter();
		
		base.onDeath();
	}

	/// <summary>
	/// Looks the child up by path under "all/" beneath the boss transform and returns null when
	/// Find finds nothing; the constructor checks for that null before using the result.
	/// </summary>
	private GameObject getObject(string name){
		Transform child = enemyFighterTransform.Find("all/"+name);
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
			// gpos was read before base.move, so a dead boss is locked to the position it had at
			// the start of this frame and the state machine is skipped.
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
				// Height is forced to 0 and enterMove.y is applied to z, so entry movement stays
				// on the ground plane.
				gpos.y = 0.0f;
				gpos.z += enterMove.y * tp;
				
				// 座標を確定
				groundLock(gpos);
				
				// 強制停止
				if(pos.y <= enemyPosY)
				{
					state = State.StartBattle;
				}
			}
			break;
		case State.StartBattle:				// ステージに入ったので戦闘開始
			// Clears ready and stops any running animation before the first Idle countdown.
			ready = false;
			
			// 座標を確定
			groundLock(gpos);
			
			if(bossAnimation != null){
				bossAnimation.Stop();
			}
			
			state = State.Idle;	// 他攻撃
			break;
		case State.Idle:
			// 攻撃待機中
			attackWait -= tp;
			if(attackWait <= 0.0f){
				// Random.Range with int bounds excludes the maximum, so the +1 makes AttackA,
				// AttackB and AttackC the three possible picks.
				state = (State)Random.Range((int)State.AttackA, (int)State.AttackC+1);
			}
			
			// 座標を確定
			groundLock(gpos);
			break;
		case State.AttackA:					// 攻撃Aに移行必要であれば移動へ
			// 攻撃待機中
			attackWait -= tp;
			// Idle left attackWait at or below zero, so this branch fires on the first frame in
			// AttackA. The 90 set here then spaces out AttackA1 and AttackA2.
			if(attackWait <= 0.0f){
				bossAnimation.Play("atack01");
				attackWait = 90.0f;
				state = State.AttackA1;
				attackSmallRight(new IShooter[]{bShooter01});
			}
			
			// 座標を確定
			groundLock(gpos);
			break;
		case State.AttackB:					// 攻撃Bに移行必要であれば移動へ
			// 攻撃待機中
			attackWait -= tp;
			if(attackWait <= 0.0f){
				bossAnimation.Play("atack01");
				attackWait = 90.0f;
				state = State.AttackB1;
				attackSmallLeft(new IShooter[]{bShooter02});
			}
			
			// 座標を確定
			groundLock(gpos);
			break;
		case State.AttackC:					// 攻撃Cに移行必要であれば移動へ
			// 攻撃待機中
			attackWait -= tp;
			if(attackWait <= 0.0f){
				bossAnimation.Play("atack02");
				attackWait = 90.0f;
				state = State.AttackC1;
				attackSmallLeft(new IShooter[]{bShooter02});
				attackSmallRight(new IShooter[]{bShooter01});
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
				// Passing this makes the boss itself the shooter for the middle stages of each
				// chain.
				attackLine4(new IShooter[]{this});
			}
			
			// 座標を確定
			groundLock(gpos);
			break;
		case State.AttackB1:
			// 攻撃待機中
			attackWait -= tp;
			if(attackWait <= 0.0f){
				attackWait = 90.0f;
				state = State.AttackB2;
				attackWhip2(new IShooter[]{this});
			}
			
			// 座標を確定
			groundLock(gpos);
			break;
		case State.AttackC1:
			// 攻撃待機中
			attackWait -= tp;
			if(attackWait <= 0.0f){
				attackWait = 90.0f;
				state = State.AttackC2;
				attackFlower(new IShooter[]{this});
			}
			
			// 座標を確定
			groundLock(gpos);
			break;
		case State.AttackA2:
			// 攻撃待機中
			attackWait -= tp;
			if(attackWait <= 0.0f){
				attackWait = 90.0f;
				// Returns to Idle with attackWait at 90, so the next random pick comes after 90
				// units of tp.
				state = State.Idle;
				attackKakuKaku(new IShooter[]{this});
			}
			
			// 座標を確定
			groundLock(gpos);
			break;
		case State.AttackB2:
			// 攻撃待機中
			attackWait -= tp;
			if(attackWait <= 0.0f){
				bossAnimation.Play("atack01");
				// From here chain B waits on the animation instead of the timer. B20 waits for
				// this atack01 play to end and plays it again, and B21 waits for that second play
				// to end before firing the full laser.
				state = State.AttackB20;
			}
			
			// 座標を確定
			groundLock(gpos);
			break;
		case State.AttackB20:
			// アニメまち
			if(!bossAnimation.IsPlaying("atack01")){
				bossAnimation.Play("atack01");
				state = State.AttackB21;
			}
			
			// 座標を確定
			groundLock(gpos);
			break;
		case State.AttackB21:
			// アニメまち
			if(!bossAnimation.IsPlaying("atack01")){
				attackWait = 90.0f;
				state = State.Idle;
				attackFullLazer(new IShooter[]{lShooter01});
			}
			
			// 座標を確定
			groundLock(gpos);
			break;
		case State.AttackC2:
			// 攻撃待機中
			attackWait -= tp;
			if(attackWait <= 0.0f){
				attackWait = 90.0f;
				state = State.Idle;
				attackSmallLeftHoming(new IShooter[]{bShooter01});
				attackSmallRightHoming(new IShooter[]{bShooter02});
			}
			
			// 座標を確定
			groundLock(gpos);
			break;
		default:
			// 座標を確定
			groundLock(gpos);
			break;
		}
	}
}
