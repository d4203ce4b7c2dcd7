/*
 * Runs a boss enemy with three health phases on top of EnemyShooter. scoreCount holds the phase,
 * and each phase starts from its own pool (healthCount0, 1, 2). onDeath turns each phase end into
 * a timed death sequence. moveOne plays that sequence out, then either revives the boss on the
 * next pool or calls Main.gameClear after the third. move publishes current and per-phase health
 * to static fields on Main on each call, while moveOne damps the boss's speed while it is alive so
 * it settles inside a box around centerPos. A level fixed in the constructor picks one of six rows
 * from every attack table, and each attack method passes that row to setBullet on the shooters it
 * is given.
 */
using UnityEngine;

/// <summary>
/// State is spread over scoreCount (-1 before the first move, 0 to 2 while fighting, 3 after the
/// final death), healthMode (Death during each death sequence) and the inherited dTimer. moveOne
/// reads dTimer to decide when a death sequence ends.
/// </summary>
public class EnemyBoss : EnemyShooter {

	/// <summary>
	/// Loaded into dTimer when the first phase ends and by setDeathState; the two later phase ends
	/// in onDeath load 180 instead. moveOne ends the sequence once dTimer is at or below 30. If
	/// dTimer is lowered by tp per step, this leaves 60 time units of explosions after the first
	/// phase and 150 after the others.
	/// </summary>
	protected const float BOSSDEATHTIME = 90.0f;
	/// <summary>
	/// The constructor takes the stage quotient modulo MaxLevel + 1 = 24, so level lies in 0 to 23
	/// for a non-negative stage number. atackLV then maps that to 0 to 5, matching the six rows
	/// every attack table holds.
	/// </summary>
	protected readonly int MaxLevel = 23;
	protected readonly int AttackPauseTime = 90;
	protected readonly int IdleWaitTime = 90;

	/// <summary>
	/// Fixed at construction; in this class only atackLV reads it.
	/// </summary>
	protected int level;
	/// <summary>
	/// Countdown lowered by tp in move. Once it drops below zero it is parked at positive infinity,
	/// so it counts down only once per boss and never reads negative after that move call returns.
	/// </summary>
	protected float startBGMCount = 300f;
	/// <summary>
	/// Phase counter and index. The value -1 means no health pool has been loaded yet. move then
	/// switches it to 0, each onDeath adds one, and values 0 to 2 index the three per-phase slots
	/// in Main.
	/// </summary>
	protected int scoreCount = -1;
	protected float attackWait;
	protected int attackCycle;
	/// <summary>
	/// Starting health of the three phases, loaded into healthCount at phase start: pool 0 by the
	/// first move, pools 1 and 2 by onDeath as the earlier phase ends.
	/// </summary>
	private float healthCount0_ = 2f;
	private float healthCount1_ = 2f;
	private float healthCount2_ = 2f;
	
	/// <summary>
	/// Middle of the virtual screen, with y moved by an eighth of its height. For example, with
	/// vHeight 640 the y value is 320 + 80 = 400. moveOne measures the boss's offset from this
	/// point.
	/// </summary>
	protected Vector2 centerPos = new Vector2(ParamState.vWidth * 0.5f, ParamState.vHeight * 0.5f + ParamState.vHeight * 0.125f);
	/// <summary>
	/// Only the halves and quarters of these sizes are used, as the divisors that normalise the
	/// offset from centerPos in moveOne.
	/// </summary>
	protected Vector2 screenSize = new Vector2(ParamState.vWidth, ParamState.vHeight);

	/// <summary>
	/// setDeathState calls Stop on this, so the fighter object needs an Animation component for
	/// that call to work.
	/// </summary>
	protected Animation bossAnimation;
	
	public EnemyBoss (GameObject obj, GameObject objm, float de) : base(obj, objm, de) {
		this.bossAnimation = this.enemyFighter.GetComponent<Animation>();
		// Overrides the field initialiser, so a boss built here starts its countdown from 180, not
		// 300.
		this.startBGMCount = 180f;
		// Keeps the -1 sentinel so that the first move call loads healthCount0 and publishes phase
		// index 0.
		this.scoreCount = -1;
		// Integer division then modulo. For example, stageNum 37 with StageCount 6 gives 37 / 6 =
		// 6, then 6 % 24 = 6, so level 6 and atackLV 1.
		this.level = Main.stageNum /Main.StageCount %(MaxLevel+1);
	}
	/// <summary>
	/// The setters let setup code change a pool before it is read. Pool 0 is read on the first move
	/// and pools 1 and 2 inside onDeath. Writing a pool after it has been loaded does not change
	/// the health of the phase already running.
	/// </summary>
	public float healthCount0 {
		get {return this.healthCount0_;}
		set {this.healthCount0_ = value;}
	}
	public float healthCount1 {
		get {return this.healthCount1_;}
		set {this.healthCount1_ = value;}
	}
	public float healthCount2 {
		get {return this.healthCount2_;}
		set {this.healthCount2_ = value;}
	}
	/// <summary>
	/// Time gathered during a death sequence. moveOne uses it to space out the explosion effects
	/// and resets it each time one fires; every onDeath branch and setDeathState zero it too.
	/// </summary>
	private float deathcount = 0f;
	
	/// <summary>
	/// Branches on scoreCount to decide which phase ended. The first two branches start a death
	/// sequence, load the next phase's pool and ask Main for a boss break, but do not call
	/// base.onDeath. Only the third branch runs base.onDeath and leaves scoreCount at 3, which
	/// moveOne later turns into Main.gameClear.
	/// </summary>
	protected override void onDeath() {
		// Runs before the phase test, so every phase end starts its death sequence with zero
		// speed.
		this.spd.x = this.spd.y = 0f;
		this.clearShooter();
		// Also catches -1, the state before the first move. In that case the counter goes to 0,
		// not 1, and the pool loaded is healthCount1. move's first-call block is then skipped
		// because scoreCount is no longer negative.
		if(this.scoreCount<1) {
			// The kill calls for this enemy's bullets and lasers are made only when generation is
			// zero or more; a negative generation skips them.
			if(this.generation>=0) {
				BulletManager.killGeneration(this.generation);
				ShotManager.killGenerationLazer(this.generation);
			}
			// First phase end: a 90-unit death sequence, versus 180 for the later ones.
			this.dTimer = BOSSDEATHTIME;
			this.deathcount = 0f;
			SoundManager.PlaySE("SE_034");
			// Passing true here is paired with passing false in moveOne's revive branch, which
			// ends the sequence.
			this.enemyFighterScript.onDeath(true);
			this.healthMode = Enemy.Condition.Death;
			// Reloads health for the next phase now. The boss is not Healthy again until moveOne
			// revives it, so the new pool is in place before damage can apply.
			this.healthCount = this.healthCount1;
			// Set here and cleared by moveOne when the boss revives.
			this.ready = true;
			// The increment comes before SetBossScoreIndex, so Main receives the new phase. For
			// example, 0 becomes 1 and index 1 is published.
			this.scoreCount++;
			Main.SetBossScoreIndex(this.scoreCount);
			// Requested only for the two phase ends between phases, not for the final death.
			Main.ReqBossBreak();
		}else if(this.scoreCount<2) {
			if(this.generation>=0) {
				BulletManager.killGeneration(this.generation);
				ShotManager.killGenerationLazer(this.generation);
			}
			// Second phase end: a longer 180-unit death sequence before the revive.
			this.dTimer = 180.0f;
			this.deathcount = 0f;
			SoundManager.PlaySE("SE_034");
			this.enemyFighterScript.onDeath(true);
			this.healthMode = Enemy.Condition.Death;
			// Loads the third and last pool, which moveOne uses once dTimer reaches 30.
			this.healthCount = this.healthCount2;
			this.ready = true;
			this.scoreCount++;
			Main.SetBossScoreIndex(this.scoreCount);
			Main.ReqBossBreak();
		}else {
			// Final phase only: vibrate, flag the boss death on Main, then hand over to
			// base.onDeath before the shared cleanup runs.
			Common.Vibrate();
			Main.bossDeathNow = true;
			// The only branch that runs the base class's death handling.
			base.onDeath();
			if(this.generation>=0) {
				BulletManager.killGeneration(this.generation);
				ShotManager.killGenerationLazer(this.generation);
			}
			// No health pool is loaded here. moveOne sees scoreCount at 3 and calls Main.gameClear
			// instead of reviving.
			this.dTimer = 180.0f;
			this.deathcount = 0f;
			SoundManager.PlaySE("SE_034");
			this.enemyFighterScript.onDeath(true);
			this.healthMode = Enemy.Condition.Death;
			this.ready = true;
			// Leaves scoreCount at 3. move then stops writing Main's per-phase slots and moveOne
			// stops playing the explosion sounds. Unlike the earlier branches, no
			// SetBossScoreIndex or ReqBossBreak follows.
			this.scoreCount++;
		}
	}
	/// <summary>
	/// Publishes boss health to Main, then runs the base movement and the one-shot countdown.
	/// </summary>
	public override void move(float tp) {
		// Runs once, on the first call while the -1 sentinel is still set, and loads phase 0's
		// pool.
		if(this.scoreCount<0) {
			this.healthCount = healthCount0;
			this.scoreCount = 0;
			Main.SetBossScoreIndex(this.scoreCount);
		}
		// The cast truncates, so for example 12.7 is published as 12.
		Main.bossHealthCountNow = (int)this.healthCount;
		// Guards the per-phase arrays. After the final death scoreCount is 3, and only indices 0
		// to 2 are written.
		if(this.scoreCount<3) {
			Main.bossHealthCountMaxNow = Main.bossHealthCountMax[this.scoreCount];
			// Saves the current phase's remaining health in its slot, so earlier phases keep the
			// value they had when they ended.
			Main.bossHealthCount[this.scoreCount] = (int)this.healthCount;
		}
		// The health published above was read before base.move runs on this call.
		base.move(tp);
		this.startBGMCount -= tp;
		// Pinning the value at infinity stops the countdown from ever going below zero again.
		if(this.startBGMCount<0f) {
			this.startBGMCount = float.PositiveInfinity;
		}
	}
	/// <summary>
	/// Places the 3D fighter model at position, then projects that position through Main.p2gMatrix
	/// to get the 2D play-plane point of the logical object. The fighter and its hit position
	/// therefore stay together.
	/// </summary>
	protected void groundLock(Vector3 position) {
		enemyFighterTransform.position = position;
		// w is 1 so the matrix's translation applies to the point.
		Vector4 v = new Vector4(position.x, position.y, position.z, 1f);
		v = Main.p2gMatrix*v;
		// Perspective divide. For example, a result of (4, 2, z, 2) becomes (2, 1, z/2, 1).
		v *= 1.0f/v.w;
		// Only x and y are replaced; the object's existing z is kept.
		Vector3 gp = gameObjectTransform.position;
		gp.x = v.x;
		gp.y = v.y;
		gameObjectTransform.position = gp;
		// Keeps pos equal to the projected point, since moveOne's bounding and the explosion
		// offsets read pos.
		this.pos = (Vector2)gp;
	}
	
	/// <summary>
	/// Starts the same 90-unit timer, counter reset and sound as onDeath's first branch, and stops
	/// the boss animation. It does not change healthMode, health or scoreCount.
	/// </summary>
	protected override void setDeathState() {
		this.dTimer = BOSSDEATHTIME;
		this.deathcount = 0f;
		SoundManager.PlaySE("SE_034");
		this.bossAnimation.Stop();
	}

	/// <summary>
	/// Splits on healthMode. In Death it plays the death sequence and ends it from dTimer.
	/// Otherwise it moves normally and scales down any speed that carries the boss away from
	/// centerPos.
	/// </summary>
	protected override void moveOne(float tp) {
		if(healthMode==Enemy.Condition.Death) {
			// base.moveOne runs with healthMode reading None. Death is restored right after, so
			// the code below and later steps still see the death state.
			healthMode = Enemy.Condition.None;
			base.moveOne(tp);
			healthMode = Enemy.Condition.Death;
			// Explosions fire on the first step where more than 10 units have built up. With tp of
			// 1 per step, that is every 11 steps, because the counter resets to 0 rather than
			// keeping the excess.
			deathcount += tp;
			if(deathcount>10f) {
				deathcount = 0f;
				// Random point in a square of half-width twice the collider radius around pos. For
				// example, spCollider_ 20 gives offsets between -40 and 40 on each axis.
				Vector2 p = new Vector2(pos.x+Random.Range(-spCollider_*2f, spCollider_*2f), pos.y+Random.Range(-spCollider_*2f, spCollider_*2f));
				EffectManager.play("FireLA", new Vector3(p.x, p.y, ParamState.bulletDepth));
				// The two sounds play only during the phase-end sequences. After the final death
				// scoreCount is 3 and the explosions are silent.
				if(scoreCount<3) {
					SoundManager.PlaySE("SE_033");
					SoundManager.PlaySE("SE_032");
				}
			}
			// dTimer is not lowered in this method; the sequence ends once it reaches 30 or less.
			if(dTimer<=30f) {
				if(scoreCount<3) {
					// Revives the boss with the pool onDeath has already loaded. The false call
					// and ready = false reverse what onDeath set.
					healthMode = Enemy.Condition.Healthy;
					enemyFighterScript.onDeath(false);
					this.ready = false;
				}else {
					// Reached only after the final phase, while the state stays Death.
					Main.gameClear();
				}
			}
		}else {
			// Base movement runs first, so the speed scaling below takes effect on later steps.
			base.moveOne(tp);
			float dp0x = pos.x-centerPos.x;
			float dp0y = pos.y-centerPos.y;
			// Normalises the offsets so that ±1 marks the edge of the allowed box. That box is
			// half the screen width to each side and a quarter of its height above and below
			// centerPos. For example, with width 480, pos.x 360 and center 240, dp0x = 120 / 240 =
			// 0.5.
			dp0x /= screenSize.x/2f;
			dp0y /= screenSize.y/4f;
			// Only motion away from the centre is scaled; motion back toward it is left alone.
			// Beyond ±1, outward speed on that axis is set to zero.
			if(spd.y>0f && dp0y>0f) {
				if(dp0y>1f) {
					spd.y = 0f;
				}else {
					// Scales by 1 minus the distance. With dp0y 0.5, spd.y 4 becomes 2, and
					// because this repeats every step, outward speed decays quickly near the edge.
					spd.y *= (1f-dp0y);
				}
			}else if(spd.y<0f && dp0y<0f) {
				if(dp0y<-1f) {
					spd.y = 0f;
				}else {
					// dp0y is negative here, so dp0y + 1 equals 1 minus its size. For example,
					// -0.25 scales the speed by 0.75.
					spd.y *= (dp0y+1);
				}
			}
			// Same rule on the horizontal axis, using the half-width normalisation.
			if(spd.x>0f && dp0x>0f) {
				if(dp0x>1f) {
					spd.x = 0f;
				}else {
					spd.x *= (1f-dp0x);
				}
			}else if(spd.x<0f && dp0x<0f) {
				if(dp0x<-1f) {
					spd.x = 0f;
				}else {
					// For example, dp0x -0.8 leaves 20 % of the leftward speed.
					spd.x *= (dp0x+1f);
				}
			}
		}
	}
	/// <summary>
	/// Maps level 0 to 23 onto a table row. Levels 0 to 3 give 0, 4 to 7 give 1, and 20 to 23 give
	/// 5. The Min caps the row at 5.
	/// </summary>
	private int atackLV() {
		return Mathf.Min(this.level/4, 5);
	}
	/// <summary>
	/// Each attack method below follows one pattern: build tables of six rows, pick the row for
	/// atackLV, and call setBullet on every shooter given. An empty argument list makes no calls.
	/// Angles are turned from degrees into fractions of a turn by dividing by 360, and timing
	/// values held in seconds are multiplied by 1000.
	/// </summary>
	protected void attackWhip2(params IShooter[] shooter) {
		// The rows differ only in cycleCount, which grows from 60 to 110 in steps of 10. The angle
		// rate of -7 degrees here and +10 in the second table turn the two streams opposite ways.
		var tables00 = new[] {
			new{bullet="bulletLook0", shotAngleRate=-7f, shotSpeed=10f, setSpeedRate=0.8f, cycleWait=0.1f, waveWait=2f, cycleCount=60},
			new{bullet="bulletLook0", shotAngleRate=-7f, shotSpeed=10f, setSpeedRate=0.8f, cycleWait=0.1f, waveWait=2f, cycleCount=70},
			new{bullet="bulletLook0", shotAngleRate=-7f, shotSpeed=10f, setSpeedRate=0.8f, cycleWait=0.1f, waveWait=2f, cycleCount=80},
			new{bullet="bulletLook0", shotAngleRate=-7f, shotSpeed=10f, setSpeedRate=0.8f, cycleWait=0.1f, waveWait=2f, cycleCount=90},
			new{bullet="bulletLook0", shotAngleRate=-7f, shotSpeed=10f, setSpeedRate=0.8f, cycleWait=0.1f, waveWait=2f, cycleCount=100},
			new{bullet="bulletLook0", shotAngleRate=-7f, shotSpeed=10f, setSpeedRate=0.8f, cycleWait=0.1f, waveWait=2f, cycleCount=110},
		};
		var tables01 = new[] {
			new{bullet="bulletLook0", shotAngleRate= 10f, shotSpeed=7f, setSpeedRate=0.8f, cycleWait=0.1f, waveWait=2f, cycleCount=60},
			new{bullet="bulletLook0", shotAngleRate= 10f, shotSpeed=7f, setSpeedRate=0.8f, cycleWait=0.1f, waveWait=2f, cycleCount=70},
			new{bullet="bulletLook0", shotAngleRate= 10f, shotSpeed=7f, setSpeedRate=0.8f, cycleWait=0.1f, waveWait=2f, cycleCount=80},
			new{bullet="bulletLook0", shotAngleRate= 10f, shotSpeed=7f, setSpeedRate=0.8f, cycleWait=0.1f, waveWait=2f, cycleCount=90},
			new{bullet="bulletLook0", shotAngleRate= 10f, shotSpeed=7f, setSpeedRate=0.8f, cycleWait=0.1f, waveWait=2f, cycleCount=100},
			new{bullet="bulletLook0", shotAngleRate= 10f, shotSpeed=7f, setSpeedRate=0.8f, cycleWait=0.1f, waveWait=2f, cycleCount=110},
		};
		// Both tables are indexed with the same lv, so the two streams scale together.
		int lv = this.atackLV();
		foreach(IShooter item in shooter) {
			// Angle 0 and a range of 1, which is one full turn. The rate -7/360 is about -0.0194
			// of a turn. cycleWait 0.1 s becomes 100 and waveWait 2 s becomes 2000.
			item.setBullet(tables00[lv].bullet, 40f, false, 0f, 1f,
				tables00[lv].shotAngleRate/360f, tables00[lv].shotSpeed, 0f, tables00[lv].setSpeedRate, 0f,
				tables00[lv].cycleWait*1000, tables00[lv].waveWait*1000, 1, 1, tables00[lv].cycleCount, 1);
			// Issued to the same shooter right after the first call, with the slower speed of 7
			// and the positive rate.
			item.setBullet(tables01[lv].bullet, 40f, false, 0f, 1f,
				tables01[lv].shotAngleRate/360f, tables01[lv].shotSpeed, 0f, tables01[lv].setSpeedRate, 0f,
				tables01[lv].cycleWait*1000, tables01[lv].waveWait*1000, 1, 1, tables01[lv].cycleCount, 1);
		}
	}
	/// <summary>
	/// Three tables at angle rates of 0, 2 and 4 degrees. The second table has 35 per range instead
	/// of 36 and the third a speed of 3, so the layers do not line up. In each table all six rows
	/// are the same, so the level does not change this pattern.
	/// </summary>
	protected void attackFlower(params IShooter[] shooter) {
		var tables00 = new[] {
			new{bullet="bulletLook0", shotAngleRate=0f, shotSpeed=2f, setSpeedRate=0.8f, waveWait=2f, rangeCount=36, waveCount=2},
			new{bullet="bulletLook0", shotAngleRate=0f, shotSpeed=2f, setSpeedRate=0.8f, waveWait=2f, rangeCount=36, waveCount=2},
			new{bullet="bulletLook0", shotAngleRate=0f, shotSpeed=2f, setSpeedRate=0.8f, waveWait=2f, rangeCount=36, waveCount=2},
			new{bullet="bulletLook0", shotAngleRate=0f, shotSpeed=2f, setSpeedRate=0.8f, waveWait=2f, rangeCount=36, waveCount=2},
			new{bullet="bulletLook0", shotAngleRate=0f, shotSpeed=2f, setSpeedRate=0.8f, waveWait=2f, rangeCount=36, waveCount=2},
			new{bullet="bulletLook0", shotAngleRate=0f, shotSpeed=2f, setSpeedRate=0.8f, waveWait=2f, rangeCount=36, waveCount=2},
		};
		var tables01 = new[] {
			new{bullet="bulletLook0", shotAngleRate=2f, shotSpeed=2f, setSpeedRate=0.8f, waveWait=2f, rangeCount=35, waveCount=2},
			new{bullet="bulletLook0", shotAngleRate=2f, shotSpeed=2f, setSpeedRate=0.8f, waveWait=2f, rangeCount=35, waveCount=2},
			new{bullet="bulletLook0", shotAngleRate=2f, shotSpeed=2f, setSpeedRate=0.8f, waveWait=2f, rangeCount=35, waveCount=2},
			new{bullet="bulletLook0", shotAngleRate=2f, shotSpeed=2f, setSpeedRate=0.8f, waveWait=2f, rangeCount=35, waveCount=2},
			new{bullet="bulletLook0", shotAngleRate=2f, shotSpeed=2f, setSpeedRate=0.8f, waveWait=2f, rangeCount=35, waveCount=2},
			new{bullet="bulletLook0", shotAngleRate=2f, shotSpeed=2f, setSpeedRate=0.8f, waveWait=2f, rangeCount=35, waveCount=2},
		};
		var tables02 = new[] {
			new{bullet="bulletLook0", shotAngleRate=4f, shotSpeed=3f, setSpeedRate=0.8f, waveWait=2f, rangeCount=36, waveCount=2},
			new{bullet="bulletLook0", shotAngleRate=4f, shotSpeed=3f, setSpeedRate=0.8f, waveWait=2f, rangeCount=36, waveCount=2},
			new{bullet="bulletLook0", shotAngleRate=4f, shotSpeed=3f, setSpeedRate=0.8f, waveWait=2f, rangeCount=36, waveCount=2},
			new{bullet="bulletLook0", shotAngleRate=4f, shotSpeed=3f, setSpeedRate=0.8f, waveWait=2f, rangeCount=36, waveCount=2},
			new{bullet="bulletLook0", shotAngleRate=4f, shotSpeed=3f, setSpeedRate=0.8f, waveWait=2f, rangeCount=36, waveCount=2},
			new{bullet="bulletLook0", shotAngleRate=4f, shotSpeed=3f, setSpeedRate=0.8f, waveWait=2f, rangeCount=36, waveCount=2},
		};
		// Indexes all three tables with one row, though their rows do not vary.
		int lv = this.atackLV();
		foreach(IShooter item in shooter) {
			// An infinite cycleWait combined with waveCount 2 and a waveWait of 2000. Each shooter
			// gets table 00 in this pass before any shooter gets table 01.
			item.setBullet(tables00[lv].bullet, 60f, false, 0.000f, 1f,
				tables00[lv].shotAngleRate/360f, tables00[lv].shotSpeed, 0.00f, tables00[lv].setSpeedRate, 0f,
				float.PositiveInfinity, tables00[lv].waveWait*1000, tables00[lv].rangeCount, 1, 1, tables00[lv].waveCount);
		}
		foreach(IShooter item in shooter) {
			// Second pass over all shooters, using the offset table.
			item.setBullet(tables01[lv].bullet, 60f, false, 0f, 1f,
				tables01[lv].shotAngleRate/360f, tables01[lv].shotSpeed, 0f, tables01[lv].setSpeedRate, 0f,
				float.PositiveInfinity, tables01[lv].waveWait*1000, tables01[lv].rangeCount, 1, 1, tables01[lv].waveCount);
		}
		foreach(IShooter item in shooter) {
			// Third pass, with the faster speed of 3 and the 4-degree rate.
			item.setBullet(tables02[lv].bullet, 60f, false, 0f, 1f,
				tables02[lv].shotAngleRate/360f, tables02[lv].shotSpeed, 0f, tables02[lv].setSpeedRate, 0f,
				float.PositiveInfinity, tables02[lv].waveWait*1000, tables02[lv].rangeCount, 1, 1, tables02[lv].waveCount);
		}
	}
	/// <summary>
	/// The count per range rises by two per level, from 32 to 42, and setCount stays at 10.
	/// waveWait 100000 is multiplied by 1000 in the call.
	/// </summary>
	protected void attackLine(params IShooter[] shooter) {
		var tables00 = new[] {
			new{bullet="bulletLook0", setSpeedRate=0.8f, waveWait=100000f, rangeCount=32, setCount=10},
			new{bullet="bulletLook0", setSpeedRate=0.8f, waveWait=100000f, rangeCount=34, setCount=10},
			new{bullet="bulletLook0", setSpeedRate=0.8f, waveWait=100000f, rangeCount=36, setCount=10},
			new{bullet="bulletLook0", setSpeedRate=0.8f, waveWait=100000f, rangeCount=38, setCount=10},
			new{bullet="bulletLook0", setSpeedRate=0.8f, waveWait=100000f, rangeCount=40, setCount=10},
			new{bullet="bulletLook0", setSpeedRate=0.8f, waveWait=100000f, rangeCount=42, setCount=10},
		};
		int lv = this.atackLV();
		foreach(IShooter item in shooter) {
			// Speed is fixed at 10 and the angle rate at 0 in the call, so only the count and set
			// values come from the table.
			item.setBullet(tables00[lv].bullet, 40f, false, 0f, 1f, 0f, 10f, 0f, tables00[lv].setSpeedRate, 0f, float.PositiveInfinity,
			tables00[lv].waveWait*1000, tables00[lv].rangeCount, tables00[lv].setCount, 1, 1);
		}
	}
	/// <summary>
	/// Two streams with different bullet looks aimed at 0.75 of a turn (270 degrees). The arc
	/// widens from 90 to 100 degrees and the count grows from 6 to 11. cycleWait is stored here in
	/// units the call passes unscaled: 500, 400, 300.
	/// </summary>
	protected void attackForward(params IShooter[] shooter) {
		var tables00 = new[] {
			new{bullet="bulletLook0", shotAgleRange=90f, shotSpeed=6f, cycleWait=500f, rangeCount=6},
			new{bullet="bulletLook0", shotAgleRange=92f, shotSpeed=6.5f, cycleWait=500f, rangeCount=7},
			new{bullet="bulletLook0", shotAgleRange=94f, shotSpeed=7f, cycleWait=400f, rangeCount=8},
			new{bullet="bulletLook0", shotAgleRange=96f, shotSpeed=7.5f, cycleWait=400f, rangeCount=9},
			new{bullet="bulletLook0", shotAgleRange=98f, shotSpeed=8f, cycleWait=300f, rangeCount=10},
			new{bullet="bulletLook0", shotAgleRange=100f, shotSpeed=8.5f, cycleWait=300f, rangeCount=11},
		};
		// The speeds of the second table run 7, 7.5, 8, 8.5, then 8 and 8.5 for the top two rows,
		// so at lv 4 it fires at the same speed as the first table.
		var tables01 = new[] {
			new{bullet="bulletLook1", shotAgleRange=90f, shotSpeed=7f, cycleWait=500f, rangeCount=6},
			new{bullet="bulletLook1", shotAgleRange=92f, shotSpeed=7.5f, cycleWait=500f, rangeCount=7},
			new{bullet="bulletLook1", shotAgleRange=94f, shotSpeed=8f, cycleWait=400f, rangeCount=8},
			new{bullet="bulletLook1", shotAgleRange=96f, shotSpeed=8.5f, cycleWait=400f, rangeCount=9},
			new{bullet="bulletLook1", shotAgleRange=98f, shotSpeed=8f, cycleWait=300f, rangeCount=10},
			new{bullet="bulletLook1", shotAgleRange=100f, shotSpeed=8.5f, cycleWait=300f, rangeCount=11},
		};
		int lv = this.atackLV();
		foreach(IShooter item in shooter) {
			// For example, at lv 2 the arc is 94/360 ≈ 0.261 of a turn, with 8 bullets at speed 7
			// every 400.
			item.setBullet(tables00[lv].bullet, 10f, false, 0.75f, tables00[lv].shotAgleRange/360f, 0f, tables00[lv].shotSpeed, 0f,
				0f, 0f, tables00[lv].cycleWait, 1f, tables00[lv].rangeCount, 1, 1, 1);
			item.setBullet(tables01[lv].bullet, 10f, false, 0.75f, tables01[lv].shotAgleRange/360f, 0f, tables01[lv].shotSpeed, 0f,
				0f, 0f, tables01[lv].cycleWait, 1f, tables01[lv].rangeCount, 1, 1, 1);
		}
	}
	/// <summary>
	/// Two streams of 240-degree fans (≈ 0.667 of a turn) aimed at 0.75 of a turn. The count grows
	/// from 15 to 20 and the wait drops from 500 to 300 as the level rises.
	/// </summary>
	protected void attackKakuKaku(params IShooter[] shooter) {
		var tables00 = new[] {
			new{bullet="eHomingThunder0", shotAgleRange=240f, shotSpeed=5f, cycleWait=500f, rangeCount=15},
			new{bullet="eHomingThunder0", shotAgleRange=240f, shotSpeed=5f, cycleWait=500f, rangeCount=16},
			new{bullet="eHomingThunder0", shotAgleRange=240f, shotSpeed=5f, cycleWait=400f, rangeCount=17},
			new{bullet="eHomingThunder0", shotAgleRange=240f, shotSpeed=5f, cycleWait=400f, rangeCount=18},
			new{bullet="eHomingThunder0", shotAgleRange=240f, shotSpeed=5f, cycleWait=300f, rangeCount=19},
			new{bullet="eHomingThunder0", shotAgleRange=240f, shotSpeed=5f, cycleWait=300f, rangeCount=20},
		};
		var tables01 = new[] {
			new{bullet="eHomingThunder2", shotAgleRange=240f, shotSpeed=5f, cycleWait=500f, rangeCount=15},
			new{bullet="eHomingThunder2", shotAgleRange=240f, shotSpeed=5f, cycleWait=500f, rangeCount=16},
			new{bullet="eHomingThunder2", shotAgleRange=240f, shotSpeed=5f, cycleWait=400f, rangeCount=17},
			new{bullet="eHomingThunder2", shotAgleRange=240f, shotSpeed=5f, cycleWait=400f, rangeCount=18},
			new{bullet="eHomingThunder2", shotAgleRange=240f, shotSpeed=5f, cycleWait=300f, rangeCount=19},
			new{bullet="eHomingThunder2", shotAgleRange=240f, shotSpeed=5f, cycleWait=300f, rangeCount=20},
		};
		int lv = this.atackLV();
		foreach(IShooter item in shooter) {
			// The second argument here is 100, against 10 in attackForward and attackKakuKakuFast,
			// which use the same argument layout.
			item.setBullet(tables00[lv].bullet, 100f, false, 0.75f, tables00[lv].shotAgleRange/360f, 0f, tables00[lv].shotSpeed, 0f,
				0f, 0f, tables00[lv].cycleWait, 1f, tables00[lv].rangeCount, 1, 1, 1);
			item.setBullet(tables01[lv].bullet, 100f, false, 0.75f, tables01[lv].shotAgleRange/360f, 0f, tables01[lv].shotSpeed, 0f,
				0f, 0f, tables01[lv].cycleWait, 1f, tables01[lv].rangeCount, 1, 1, 1);
		}
	}
	/// <summary>
	/// A narrower 90-degree fan at 0.75 of a turn. Both tables use the same bullet look, but the
	/// second is one speed unit faster per row, for example 5 and 6 at lv 0.
	/// </summary>
	protected void attackKakuKakuFast(params IShooter[] shooter) {
		var tables00 = new[] {
			new{bullet="eHomingThunder0", shotAgleRange=90f, shotSpeed=5f, cycleWait=500f, rangeCount=16},
			new{bullet="eHomingThunder0", shotAgleRange=90f, shotSpeed=5.25f, cycleWait=500f, rangeCount=17},
			new{bullet="eHomingThunder0", shotAgleRange=90f, shotSpeed=5.5f, cycleWait=400f, rangeCount=18},
			new{bullet="eHomingThunder0", shotAgleRange=90f, shotSpeed=5.75f, cycleWait=400f, rangeCount=19},
			new{bullet="eHomingThunder0", shotAgleRange=90f, shotSpeed=6f, cycleWait=300f, rangeCount=20},
			new{bullet="eHomingThunder0", shotAgleRange=90f, shotSpeed=6.25f, cycleWait=300f, rangeCount=21},
		};
		var tables01 = new[] {
			new{bullet="eHomingThunder0", shotAgleRange=90f, shotSpeed=6f, cycleWait=500f, rangeCount=16},
			new{bullet="eHomingThunder0", shotAgleRange=90f, shotSpeed=6.25f, cycleWait=500f, rangeCount=17},
			new{bullet="eHomingThunder0", shotAgleRange=90f, shotSpeed=6.5f, cycleWait=400f, rangeCount=18},
			new{bullet="eHomingThunder0", shotAgleRange=90f, shotSpeed=6.75f, cycleWait=400f, rangeCount=19},
			new{bullet="eHomingThunder0", shotAgleRange=90f, shotSpeed=7f, cycleWait=300f, rangeCount=20},
			new{bullet="eHomingThunder0", shotAgleRange=90f, shotSpeed=7.25f, cycleWait=300f, rangeCount=21},
		};
		// The count rises from 16 to 21 and the wait from 500 to 300 across the six rows.
		int lv = this.atackLV();
		foreach(IShooter item in shooter) {
			item.setBullet(tables00[lv].bullet, 10f, false, 0.75f, tables00[lv].shotAgleRange/360f, 0f, tables00[lv].shotSpeed, 0f,
				0f, 0f, tables00[lv].cycleWait, 1f, tables00[lv].rangeCount, 1, 1, 1);
			item.setBullet(tables01[lv].bullet, 10f, false, 0.75f, tables01[lv].shotAgleRange/360f, 0f, tables01[lv].shotSpeed, 0f,
				0f, 0f, tables01[lv].cycleWait, 1f, tables01[lv].rangeCount, 1, 1, 1);
		}
	}
	/// <summary>
	/// The third argument is true here, unlike most patterns. The arc is 300/360 ≈ 0.833 of a turn
	/// and the angle advances by 60/360 per cycle. The speed of 3 is fixed in the call, while count
	/// and cycles scale with level.
	/// </summary>
	protected void attackCircle(params IShooter[] shooter) {
		var tables00 = new[] {
			new{bullet="bulletLook3", shotAgleRange=300f, shotAngleRate=60f, cycleWait=800f, cycleCount=20, rangeCount=4},
			new{bullet="bulletLook3", shotAgleRange=300f, shotAngleRate=60f, cycleWait=800f, cycleCount=25, rangeCount=4},
			new{bullet="bulletLook3", shotAgleRange=300f, shotAngleRate=60f, cycleWait=700f, cycleCount=30, rangeCount=6},
			new{bullet="bulletLook3", shotAgleRange=300f, shotAngleRate=60f, cycleWait=700f, cycleCount=35, rangeCount=6},
			new{bullet="bulletLook3", shotAgleRange=300f, shotAngleRate=60f, cycleWait=600f, cycleCount=40, rangeCount=8},
			new{bullet="bulletLook3", shotAgleRange=300f, shotAngleRate=60f, cycleWait=600f, cycleCount=45, rangeCount=8},
		};
		// For example, lv 4 gives 8 bullets per range, 40 cycles and a wait of 600.
		int lv = atackLV();
		foreach(IShooter item in shooter) {
			item.setBullet(tables00[lv].bullet, 40f, true, 0f, tables00[lv].shotAgleRange/360f, tables00[lv].shotAngleRate/360f,
				3f, 0f, 0f, 0f, tables00[lv].cycleWait, 1f, tables00[lv].rangeCount, 1, tables00[lv].cycleCount, 1);
		}
	}
	/// <summary>
	/// Level also swaps the bullet name, from bulletHopping5 at lv 0 and 1 up to bulletHopping9 at
	/// lv 5. The arc and the rate stay at 60 degrees, the speed is fixed at 5 in the call, and
	/// setCount goes 1, 1, 2, 2, 3, 3.
	/// </summary>
	protected void attackHopping(params IShooter[] shooter) {
		var tables00 = new[] {
			new{bullet="bulletHopping5", shotAgleRange=60f, shotAngleRate=60f, setSpeedRate=1f, cycleWait=800f, rangeCount=3, setCount=1, cycleCount=6},
			new{bullet="bulletHopping5", shotAgleRange=60f, shotAngleRate=60f, setSpeedRate=1f, cycleWait=800f, rangeCount=4, setCount=1, cycleCount=6},
			new{bullet="bulletHopping6", shotAgleRange=60f, shotAngleRate=60f, setSpeedRate=1f, cycleWait=600f, rangeCount=5, setCount=2, cycleCount=6},
			new{bullet="bulletHopping7", shotAgleRange=60f, shotAngleRate=60f, setSpeedRate=1f, cycleWait=600f, rangeCount=6, setCount=2, cycleCount=6},
			new{bullet="bulletHopping8", shotAgleRange=60f, shotAngleRate=60f, setSpeedRate=1f, cycleWait=400f, rangeCount=7, setCount=3, cycleCount=6},
			new{bullet="bulletHopping9", shotAgleRange=60f, shotAngleRate=60f, setSpeedRate=1f, cycleWait=400f, rangeCount=8, setCount=3, cycleCount=6},
		};
		// For example, lv 3 uses bulletHopping7 with 6 per range, 2 sets, 6 cycles and a wait of
		// 600.
		int lv = atackLV();
		foreach(IShooter item in shooter) {
			item.setBullet(tables00[lv].bullet, 40f, true, 0f, tables00[lv].shotAgleRange/360f, tables00[lv].shotAngleRate/360f,
				5f, 0f, tables00[lv].setSpeedRate, 0f, tables00[lv].cycleWait, 1f, tables00[lv].rangeCount, tables00[lv].setCount, tables00[lv].cycleCount, 1);
		}
	}
	/// <summary>
	/// Homing shots whose bullet name steps from eHoming00 to eHoming02 with level. The arc widens
	/// by 10 degrees per row, from 80 to 130, with speed from 4 to 5 and cycles from 2 to 4.
	/// </summary>
	protected void attackMissile(params IShooter[] shooter) {
		var tables00 = new[] {
			new{bullet="eHoming00", shotAgleRange=80f, shotSpeed=4f, cycleWait=700f, rangeCount=3, cycleCount=2},
			new{bullet="eHoming00", shotAgleRange=90f, shotSpeed=4.2f, cycleWait=700f, rangeCount=3, cycleCount=2},
			new{bullet="eHoming01", shotAgleRange=100f, shotSpeed=4.4f, cycleWait=500f, rangeCount=4, cycleCount=3},
			new{bullet="eHoming01", shotAgleRange=110f, shotSpeed=4.6f, cycleWait=500f, rangeCount=4, cycleCount=3},
			new{bullet="eHoming01", shotAgleRange=120f, shotSpeed=4.8f, cycleWait=400f, rangeCount=5, cycleCount=4},
			new{bullet="eHoming02", shotAgleRange=130f, shotSpeed=5f, cycleWait=400f, rangeCount=5, cycleCount=4},
		};
		int lv = atackLV();
		foreach(IShooter item in shooter) {
			// Passes true and angle 0 here. attackMissileFront uses the same table but passes
			// false and 0.75.
			item.setBullet(tables00[lv].bullet, 30f, true, 0f, tables00[lv].shotAgleRange/360f, 0f,
				tables00[lv].shotSpeed, 0f, 0f, 0f, tables00[lv].cycleWait, 1f, tables00[lv].rangeCount, 1, tables00[lv].cycleCount, 1);
		}
	}
	/// <summary>
	/// Same table as attackMissile. Only the flag and the fixed 0.75-turn angle differ in the call.
	/// </summary>
	protected void attackMissileFront(params IShooter[] shooter) {
		var tables00 = new[] {
			new{bullet="eHoming00", shotAgleRange=80f, shotSpeed=4f, cycleWait=700f, rangeCount=3, cycleCount=2},
			new{bullet="eHoming00", shotAgleRange=90f, shotSpeed=4.2f, cycleWait=700f, rangeCount=3, cycleCount=2},
			new{bullet="eHoming01", shotAgleRange=100f, shotSpeed=4.4f, cycleWait=500f, rangeCount=4, cycleCount=3},
			new{bullet="eHoming01", shotAgleRange=110f, shotSpeed=4.6f, cycleWait=500f, rangeCount=4, cycleCount=3},
			new{bullet="eHoming01", shotAgleRange=120f, shotSpeed=4.8f, cycleWait=400f, rangeCount=5, cycleCount=4},
			new{bullet="eHoming02", shotAgleRange=130f, shotSpeed=5f, cycleWait=400f, rangeCount=5, cycleCount=4},
		};
		int lv = atackLV();
		foreach(IShooter item in shooter) {
			item.setBullet(tables00[lv].bullet, 30f, false, 0.75f, tables00[lv].shotAgleRange/360f, 0f,
				tables00[lv].shotSpeed, 0f, 0.00f, 0f, tables00[lv].cycleWait, 1f, tables00[lv].rangeCount, 1, tables00[lv].cycleCount, 1);
		}
	}
	/// <summary>
	/// The count grows from 18 to 36 and the speed from 5 to 6. The call fixes the tenth argument
	/// at 800, setCount at 2 and waveWait at 1, with an infinite cycleWait.
	/// </summary>
	protected void attackHands(params IShooter[] shooter) {
		var tables00 = new[] {
			new{bullet="bulletLook2", shotSpeed=5f, setSpeedRate=1f, rangeCount=18},
			new{bullet="bulletLook2", shotSpeed=5.2f, setSpeedRate=1f, rangeCount=22},
			new{bullet="bulletLook2", shotSpeed=5.4f, setSpeedRate=1f, rangeCount=26},
			new{bullet="bulletLook2", shotSpeed=5.6f, setSpeedRate=1f, rangeCount=29},
			new{bullet="bulletLook2", shotSpeed=5.8f, setSpeedRate=1f, rangeCount=33},
			new{bullet="bulletLook2", shotSpeed=6f, setSpeedRate=1f, rangeCount=36},
		};
		int lv = atackLV();
		foreach(IShooter item in shooter) {
			// For example, lv 5 gives 36 bullets over a full turn at speed 6.
			item.setBullet(tables00[lv].bullet, 60f, false, 0f, 1f, 0f, tables00[lv].shotSpeed, 0f, tables00[lv].setSpeedRate, 800f,
				float.PositiveInfinity, 1f, tables00[lv].rangeCount, 2, 1, 1);
		}
	}
	/// <summary>
	/// A single laser. All six rows are the same, so level has no effect. The call passes a second
	/// argument of 0, the flag true, zero range and rate, and an infinite cycleWait.
	/// </summary>
	protected void attackTailLazer(params IShooter[] shooter) {
		var tables00 = new[] {
			new{bullet="boss03Lazer", shotAgleRange=0f, shotSpeed=10f, rangeCount=1},
			new{bullet="boss03Lazer", shotAgleRange=0f, shotSpeed=10f, rangeCount=1},
			new{bullet="boss03Lazer", shotAgleRange=0f, shotSpeed=10f, rangeCount=1},
			new{bullet="boss03Lazer", shotAgleRange=0f, shotSpeed=10f, rangeCount=1},
			new{bullet="boss03Lazer", shotAgleRange=0f, shotSpeed=10f, rangeCount=1},
			new{bullet="boss03Lazer", shotAgleRange=0f, shotSpeed=10f, rangeCount=1},
		};
		int lv = atackLV();
		foreach(IShooter item in shooter) {
			item.setBullet(tables00[lv].bullet, 0f, true, 0f, tables00[lv].shotAgleRange/360f, 0f, tables00[lv].shotSpeed, 0f, 0f, 0f,
				float.PositiveInfinity, 1f, tables00[lv].rangeCount, 1, 1, 1);
		}
	}
	/// <summary>
	/// One laser aimed at 0.75 of a turn, its arc widening from 22 to 40 degrees. setSpeedRate is 0
	/// for rows 0 to 2 and 1 from row 3 on.
	/// </summary>
	protected void attackFullLazer(params IShooter[] shooter) {
		var tables00 = new[] {
			new{bullet="boss05Lazer", shotSpeed=20f, shotAgleRange=22f, setSpeedRate=0f, waveWait=0.333f, rangeCount=1, setCount=1, waveCount=1},
			new{bullet="boss05Lazer", shotSpeed=20f, shotAgleRange=24f, setSpeedRate=0f, waveWait=0.333f, rangeCount=1, setCount=1, waveCount=1},
			new{bullet="boss05Lazer", shotSpeed=20f, shotAgleRange=28f, setSpeedRate=0f, waveWait=0.333f, rangeCount=1, setCount=1, waveCount=1},
			new{bullet="boss05Lazer", shotSpeed=20f, shotAgleRange=32f, setSpeedRate=1f, waveWait=0.333f, rangeCount=1, setCount=1, waveCount=1},
			new{bullet="boss05Lazer", shotSpeed=20f, shotAgleRange=36f, setSpeedRate=1f, waveWait=0.333f, rangeCount=1, setCount=1, waveCount=1},
			new{bullet="boss05Lazer", shotSpeed=20f, shotAgleRange=40f, setSpeedRate=1f, waveWait=0.333f, rangeCount=1, setCount=1, waveCount=1},
		};
		int lv = atackLV();
		foreach(IShooter item in shooter) {
			// waveWait 0.333 s becomes 333 in the call.
			item.setBullet(tables00[lv].bullet, 0f, false, 0.75f, tables00[lv].shotAgleRange/360f, 0f, tables00[lv].shotSpeed, 0f,
				tables00[lv].setSpeedRate, 0f, float.PositiveInfinity, tables00[lv].waveWait*1000f, tables00[lv].rangeCount, tables00[lv].setCount, 1, tables00[lv].waveCount);
		}
	}
	/// <summary>
	/// Laser with a fixed speed of 20. Only the arc changes, from 100 to 200 degrees in 20-degree
	/// steps. The last row is 200/360 ≈ 0.556 of a turn.
	/// </summary>
	protected void attackFastLazer(params IShooter[] shooter) {
		var tables00 = new[] {
			new{bullet="boss05Lazer", shotSpeed=20f, shotAgleRange=100f},
			new{bullet="boss05Lazer", shotSpeed=20f, shotAgleRange=120f},
			new{bullet="boss05Lazer", shotSpeed=20f, shotAgleRange=140f},
			new{bullet="boss05Lazer", shotSpeed=20f, shotAgleRange=160f},
			new{bullet="boss05Lazer", shotSpeed=20f, shotAgleRange=180f},
			new{bullet="boss05Lazer", shotSpeed=20f, shotAgleRange=200f},
		};
		int lv = atackLV();
		foreach(IShooter item in shooter) {
			// Range, set, cycle and wave counts are all fixed at 1 in the call.
			item.setBullet(tables00[lv].bullet, 0f, false, 0.75f, tables00[lv].shotAgleRange/360f, 0f, tables00[lv].shotSpeed, 0f,
				0f, 0f, float.PositiveInfinity, 1f, 1, 1, 1, 1);
		}
	}
	/// <summary>
	/// Each level uses its own eHomingGoAndBack bullet. Higher rows fire slower (20 down to 10) but
	/// more often (11 up to 18 cycles), with a faster cycle (0.2 s down to 0.1 s) and a wider angle
	/// step (5 to 8 degrees).
	/// </summary>
	protected void attackBee(params IShooter[] shooter) {
		var tables00 = new[] {
			new{bullet="eHomingGoAndBack0", shotAngleRate=5f, shotSpeed=20f, cycleWait=0.2f, waveCount=1, cycleCount=11, setCount=1},
			new{bullet="eHomingGoAndBack1", shotAngleRate=5.5f, shotSpeed=18f, cycleWait=0.2f, waveCount=1, cycleCount=12, setCount=1},
			new{bullet="eHomingGoAndBack2", shotAngleRate=6.5f, shotSpeed=16f, cycleWait=0.15f, waveCount=1, cycleCount=13, setCount=1},
			new{bullet="eHomingGoAndBack3", shotAngleRate=7f, shotSpeed=14f, cycleWait=0.15f, waveCount=1, cycleCount=14, setCount=1},
			new{bullet="eHomingGoAndBack4", shotAngleRate=7.5f, shotSpeed=12f, cycleWait=0.1f, waveCount=1, cycleCount=15, setCount=1},
			new{bullet="eHomingGoAndBack5", shotAngleRate=8f, shotSpeed=10f, cycleWait=0.1f, waveCount=1, cycleCount=18, setCount=1},
		};
		int lv = atackLV();
		foreach(IShooter item in shooter) {
			// For example, lv 2 gives a rate of 6.5/360 ≈ 0.018 of a turn, 13 cycles every 150 and
			// speed 16.
			item.setBullet(tables00[lv].bullet, 40f, false, 0f, 1f, tables00[lv].shotAngleRate/360f,
				tables00[lv].shotSpeed, 0f, 0f, 0f, tables00[lv].cycleWait*1000, 1f, 1, 1, tables00[lv].cycleCount, tables00[lv].waveCount);
		}
	}
	/// <summary>
	/// A full-turn ring of 35 at speed 2. With each level it turns faster (2 to 7 degrees), adds a
	/// wave (3 up to 8) and shortens the wave gap (2 s, 1 s, 0.5 s).
	/// </summary>
	protected void attackAround(params IShooter[] shooter){
		var tables00 = new[] {
			new{bullet="bulletLook0", shotAngleRate=2f, setSpeedRate=0.8f, waveWait=2f, rangeCount=35, waveCount=3},
			new{bullet="bulletLook0", shotAngleRate=3f, setSpeedRate=0.8f, waveWait=2f, rangeCount=35, waveCount=4},
			new{bullet="bulletLook0", shotAngleRate=4f, setSpeedRate=0.8f, waveWait=1f, rangeCount=35, waveCount=5},
			new{bullet="bulletLook0", shotAngleRate=5f, setSpeedRate=0.8f, waveWait=1f, rangeCount=35, waveCount=6},
			new{bullet="bulletLook0", shotAngleRate=6f, setSpeedRate=0.8f, waveWait=0.5f, rangeCount=35, waveCount=7},
			new{bullet="bulletLook0", shotAngleRate=7f, setSpeedRate=0.8f, waveWait=0.5f, rangeCount=35, waveCount=8},
		};
		int lv = atackLV();
		foreach(IShooter item in shooter) {
			// The tenth argument is 1 here, where most patterns pass 0.
			item.setBullet(tables00[lv].bullet, 60f, false, 0f, 1f, tables00[lv].shotAngleRate/360f, 2f, 0f, tables00[lv].setSpeedRate, 1f,
				float.PositiveInfinity, tables00[lv].waveWait*1000f, tables00[lv].rangeCount, 1, 1, tables00[lv].waveCount);
		}
	}
	/// <summary>
	/// All six rows are the same. The call fixes the speed at 10 and passes 0 in the setSpeedRate
	/// slot.
	/// </summary>
	protected void attackFan(params IShooter[] shooter) {
		var tables00 = new[] {
			new{bullet="bulletLook0", setSpeedRate=0.8f, waveWait=100000f, rangeCount=36, setCount=10},
			new{bullet="bulletLook0", setSpeedRate=0.8f, waveWait=100000f, rangeCount=36, setCount=10},
			new{bullet="bulletLook0", setSpeedRate=0.8f, waveWait=100000f, rangeCount=36, setCount=10},
			new{bullet="bulletLook0", setSpeedRate=0.8f, waveWait=100000f, rangeCount=36, setCount=10},
			new{bullet="bulletLook0", setSpeedRate=0.8f, waveWait=100000f, rangeCount=36, setCount=10},
			new{bullet="bulletLook0", setSpeedRate=0.8f, waveWait=100000f, rangeCount=36, setCount=10},
		};
		int lv = atackLV();
		foreach(IShooter item in shooter) {
			// waveWait is passed as stored, without the × 1000 the sibling patterns apply.
			item.setBullet(tables00[lv].bullet, 0f, false, 0f, 1f, 0f, 10f, 0f, 0f, 0f, float.PositiveInfinity, tables00[lv].waveWait, tables00[lv].rangeCount, tables00[lv].setCount, 1, 1);
		}
	}
	/// <summary>
	/// A 30-degree fan centred near 250 degrees (≈ 0.694 of a turn) at speed 7. The count per range
	/// grows from 10 to 20 and setCount stays at 5.
	/// </summary>
	protected void attackSmallRight(params IShooter[] shooter) {
		var tables00 = new[] {
			new{bullet="bulletLook0", shotAngle=250f, shotAngleRange=30f, shotSpeed=7f, setSpeedRate=0.8f, waveWait=100000f, rangeCount=10, setCount=5},
			new{bullet="bulletLook0", shotAngle=250f, shotAngleRange=30f, shotSpeed=7f, setSpeedRate=0.8f, waveWait=100000f, rangeCount=12, setCount=5},
			new{bullet="bulletLook0", shotAngle=250f, shotAngleRange=30f, shotSpeed=7f, setSpeedRate=0.8f, waveWait=100000f, rangeCount=14, setCount=5},
			new{bullet="bulletLook0", shotAngle=250f, shotAngleRange=30f, shotSpeed=7f, setSpeedRate=0.8f, waveWait=100000f, rangeCount=16, setCount=5},
			new{bullet="bulletLook0", shotAngle=250f, shotAngleRange=30f, shotSpeed=7f, setSpeedRate=0.8f, waveWait=100000f, rangeCount=18, setCount=5},
			new{bullet="bulletLook0", shotAngle=250f, shotAngleRange=30f, shotSpeed=7f, setSpeedRate=0.8f, waveWait=100000f, rangeCount=20, setCount=5},
		};
		int lv = atackLV();
		foreach(IShooter item in shooter) {
			item.setBullet(tables00[lv].bullet, 60f, false, tables00[lv].shotAngle/360f, tables00[lv].shotAngleRange/360f, 0f, tables00[lv].shotSpeed, 0f, tables00[lv].setSpeedRate, 0f, float.PositiveInfinity,
				tables00[lv].waveWait*1000f, tables00[lv].rangeCount, tables00[lv].setCount, 1, 1);
		}
	}
	/// <summary>
	/// Mirror of attackSmallRight with the centre at 290 degrees (≈ 0.806 of a turn). All other
	/// values are the same.
	/// </summary>
	protected void attackSmallLeft(params IShooter[] shooter) {
		var tables00 = new[] {
			new{bullet="bulletLook0", shotAngle=290f, shotAngleRange=30f, shotSpeed=7f, setSpeedRate=0.8f, waveWait=100000f, rangeCount=10, setCount=5},
			new{bullet="bulletLook0", shotAngle=290f, shotAngleRange=30f, shotSpeed=7f, setSpeedRate=0.8f, waveWait=100000f, rangeCount=12, setCount=5},
			new{bullet="bulletLook0", shotAngle=290f, shotAngleRange=30f, shotSpeed=7f, setSpeedRate=0.8f, waveWait=100000f, rangeCount=14, setCount=5},
			new{bullet="bulletLook0", shotAngle=290f, shotAngleRange=30f, shotSpeed=7f, setSpeedRate=0.8f, waveWait=100000f, rangeCount=16, setCount=5},
			new{bullet="bulletLook0", shotAngle=290f, shotAngleRange=30f, shotSpeed=7f, setSpeedRate=0.8f, waveWait=100000f, rangeCount=18, setCount=5},
			new{bullet="bulletLook0", shotAngle=290f, shotAngleRange=30f, shotSpeed=7f, setSpeedRate=0.8f, waveWait=100000f, rangeCount=20, setCount=5},
		};
		int lv = atackLV();
		foreach(IShooter item in shooter) {
			item.setBullet(tables00[lv].bullet, 60f, false, tables00[lv].shotAngle/360f, tables00[lv].shotAngleRange/360f, 0f, tables00[lv].shotSpeed, 0f, tables00[lv].setSpeedRate, 0f, float.PositiveInfinity,
				tables00[lv].waveWait*1000f, tables00[lv].rangeCount, tables00[lv].setCount, 1, 1);
		}
	}
	/// <summary>
	/// A homing version centred at 260 degrees. The arc widens from 60 to 85 degrees, setCount goes
	/// 2, 2, 3, 3, 4, 4, and the bullet name steps up with level as in attackMissile.
	/// </summary>
	protected void attackSmallRightHoming(params IShooter[] shooter) {
		var tables00 = new[] {
			new{bullet="eHoming00", shotAngle=260f, shotAngleRange=60f, shotSpeed=3f, setSpeedRate=0.8f, waveWait=100000f, rangeCount=10, setCount=2},
			new{bullet="eHoming00", shotAngle=260f, shotAngleRange=65f, shotSpeed=3f, setSpeedRate=0.8f, waveWait=100000f, rangeCount=12, setCount=2},
			new{bullet="eHoming01", shotAngle=260f, shotAngleRange=70f, shotSpeed=3f, setSpeedRate=0.8f, waveWait=100000f, rangeCount=14, setCount=3},
			new{bullet="eHoming01", shotAngle=260f, shotAngleRange=75f, shotSpeed=3f, setSpeedRate=0.8f, waveWait=100000f, rangeCount=16, setCount=3},
			new{bullet="eHoming01", shotAngle=260f, shotAngleRange=80f, shotSpeed=3f, setSpeedRate=0.8f, waveWait=100000f, rangeCount=18, setCount=4},
			new{bullet="eHoming02", shotAngle=260f, shotAngleRange=85f, shotSpeed=3f, setSpeedRate=0.8f, waveWait=100000f, rangeCount=20, setCount=4},
		};
		int lv = atackLV();
		foreach(IShooter item in shooter) {
			item.setBullet(tables00[lv].bullet, 60f, false, tables00[lv].shotAngle/360f, tables00[lv].shotAngleRange/360f, 0f, tables00[lv].shotSpeed, 0f, tables00[lv].setSpeedRate, 0f, float.PositiveInfinity,
				tables00[lv].waveWait*1000f, tables00[lv].rangeCount, tables00[lv].setCount, 1, 1);
		}
	}
	/// <summary>
	/// Mirror of attackSmallRightHoming at 280 degrees, with the same arc, counts and bullet names.
	/// </summary>
	protected void attackSmallLeftHoming(params IShooter[] shooter) {
		var tables00 = new[] {
			new{bullet="eHoming00", shotAngle=280f, shotAngleRange=60f, shotSpeed=3f, setSpeedRate=0.8f, waveWait=100000f, rangeCount=10, setCount=2},
			new{bullet="eHoming00", shotAngle=280f, shotAngleRange=65f, shotSpeed=3f, setSpeedRate=0.8f, waveWait=100000f, rangeCount=12, setCount=2},
			new{bullet="eHoming01", shotAngle=280f, shotAngleRange=70f, shotSpeed=3f, setSpeedRate=0.8f, waveWait=100000f, rangeCount=14, setCount=3},
			new{bullet="eHoming01", shotAngle=280f, shotAngleRange=75f, shotSpeed=3f, setSpeedRate=0.8f, waveWait=100000f, rangeCount=16, setCount=3},
			new{bullet="eHoming01", shotAngle=280f, shotAngleRange=80f, shotSpeed=3f, setSpeedRate=0.8f, waveWait=100000f, rangeCount=18, setCount=4},
			new{bullet="eHoming02", shotAngle=280f, shotAngleRange=85f, shotSpeed=3f, setSpeedRate=0.8f, waveWait=100000f, rangeCount=20, setCount=4},
		};
		int lv = atackLV();
		foreach(IShooter item in shooter) {
			item.setBullet(tables00[lv].bullet, 60f, false, tables00[lv].shotAngle/360f, tables00[lv].shotAngleRange/360f, 0f, tables00[lv].shotSpeed, 0f, tables00[lv].setSpeedRate, 0f, float.PositiveInfinity,
				tables00[lv].waveWait*1000f, tables00[lv].rangeCount, tables00[lv].setCount, 1, 1);
		}
	}
	/// <summary>
	/// Three tables aimed at 120, 240 and 0 degrees, giving three arms a third of a turn apart. The
	/// rows add 5 degrees of rate per level (40 to 65) and two cycles per level (20 to 30).
	/// </summary>
	protected void attackElectricFan3(params IShooter[] shooter) {
		var tables00 = new[] {
			new{bullet="bulletLook2", shotAngle=120f, shotAngleRate=40f, cycleWait=5f, shotSpeed=7f, setSpeedRate=0.8f, waveWait=0.1f, shotAngleRange=100000f, rangeCount=10, cycleCount=20},
			new{bullet="bulletLook2", shotAngle=120f, shotAngleRate=45f, cycleWait=5f, shotSpeed=7f, setSpeedRate=0.8f, waveWait=0.1f, shotAngleRange=100000f, rangeCount=10, cycleCount=22},
			new{bullet="bulletLook2", shotAngle=120f, shotAngleRate=50f, cycleWait=5f, shotSpeed=7f, setSpeedRate=0.8f, waveWait=0.1f, shotAngleRange=100000f, rangeCount=10, cycleCount=24},
			new{bullet="bulletLook2", shotAngle=120f, shotAngleRate=55f, cycleWait=5f, shotSpeed=7f, setSpeedRate=0.8f, waveWait=0.1f, shotAngleRange=100000f, rangeCount=10, cycleCount=26},
			new{bullet="bulletLook2", shotAngle=120f, shotAngleRate=60f, cycleWait=5f, shotSpeed=7f, setSpeedRate=0.8f, waveWait=0.1f, shotAngleRange=100000f, rangeCount=10, cycleCount=28},
			new{bullet="bulletLook2", shotAngle=120f, shotAngleRate=65f, cycleWait=5f, shotSpeed=7f, setSpeedRate=0.8f, waveWait=0.1f, shotAngleRange=100000f, rangeCount=10, cycleCount=30},
		};
		var tables01 = new[] {
			new{bullet="bulletLook2", shotAngle=240f, shotAngleRate=40f, cycleWait=5f, shotSpeed=7f, setSpeedRate=0.8f, waveWait=0.1f, shotAngleRange=100000f, rangeCount=10, cycleCount=20},
			new{bullet="bulletLook2", shotAngle=240f, shotAngleRate=45f, cycleWait=5f, shotSpeed=7f, setSpeedRate=0.8f, waveWait=0.1f, shotAngleRange=100000f, rangeCount=10, cycleCount=22},
			new{bullet="bulletLook2", shotAngle=240f, shotAngleRate=50f, cycleWait=5f, shotSpeed=7f, setSpeedRate=0.8f, waveWait=0.1f, shotAngleRange=100000f, rangeCount=10, cycleCount=24},
			new{bullet="bulletLook2", shotAngle=240f, shotAngleRate=55f, cycleWait=5f, shotSpeed=7f, setSpeedRate=0.8f, waveWait=0.1f, shotAngleRange=100000f, rangeCount=10, cycleCount=26},
			new{bullet="bulletLook2", shotAngle=240f, shotAngleRate=60f, cycleWait=5f, shotSpeed=7f, setSpeedRate=0.8f, waveWait=0.1f, shotAngleRange=100000f, rangeCount=10, cycleCount=28},
			new{bullet="bulletLook2", shotAngle=240f, shotAngleRate=65f, cycleWait=5f, shotSpeed=7f, setSpeedRate=0.8f, waveWait=0.1f, shotAngleRange=100000f, rangeCount=10, cycleCount=30},
		};
		var tables02 = new[] {
			new{bullet="bulletLook2", shotAngle=0f, shotAngleRate=40f, cycleWait=5f, shotSpeed=7f, setSpeedRate=0.8f, waveWait=0.1f, shotAngleRange=100000f, rangeCount=10, cycleCount=20},
			new{bullet="bulletLook2", shotAngle=0f, shotAngleRate=45f, cycleWait=5f, shotSpeed=7f, setSpeedRate=0.8f, waveWait=0.1f, shotAngleRange=100000f, rangeCount=10, cycleCount=22},
			new{bullet="bulletLook2", shotAngle=0f, shotAngleRate=50f, cycleWait=5f, shotSpeed=7f, setSpeedRate=0.8f, waveWait=0.1f, shotAngleRange=100000f, rangeCount=10, cycleCount=24},
			new{bullet="bulletLook2", shotAngle=0f, shotAngleRate=55f, cycleWait=5f, shotSpeed=7f, setSpeedRate=0.8f, waveWait=0.1f, shotAngleRange=100000f, rangeCount=10, cycleCount=26},
			new{bullet="bulletLook2", shotAngle=0f, shotAngleRate=60f, cycleWait=5f, shotSpeed=7f, setSpeedRate=0.8f, waveWait=0.1f, shotAngleRange=100000f, rangeCount=10, cycleCount=28},
			new{bullet="bulletLook2", shotAngle=0f, shotAngleRate=65f, cycleWait=5f, shotSpeed=7f, setSpeedRate=0.8f, waveWait=0.1f, shotAngleRange=100000f, rangeCount=10, cycleCount=30},
		};
		// cycleWait 5 s becomes 5000 and waveWait 0.1 s becomes 100 in each call below.
		int lv = atackLV();
		foreach(IShooter item in shooter) {
			// For example, lv 1 gives a start of 120/360 ≈ 0.333, a rate of 45/360 = 0.125 and 22
			// cycles.
			item.setBullet(tables00[lv].bullet, 60f, false, tables00[lv].shotAngle/360f, tables00[lv].shotAngleRange/360f, tables00[lv].shotAngleRate/360f,
				tables00[lv].shotSpeed, 0f, tables00[lv].setSpeedRate, 0f, tables00[lv].cycleWait*1000, tables00[lv].waveWait*1000, tables00[lv].rangeCount, 1, tables00[lv].cycleCount, 1);
		}
		// Second pass over all shooters, for the arm at 240 degrees.
		foreach(IShooter item in shooter) {
			item.setBullet(tables01[lv].bullet, 60f, false, tables01[lv].shotAngle/360f, tables01[lv].shotAngleRange/360f, tables01[lv].shotAngleRate/360f,
				tables01[lv].shotSpeed, 0f, tables01[lv].setSpeedRate, 0f, tables01[lv].cycleWait*1000, tables01[lv].waveWait*1000, tables01[lv].rangeCount, 1, tables01[lv].cycleCount, 1);
		}
		// Third pass, for the arm at 0 degrees.
		foreach(IShooter item in shooter) {
			item.setBullet(tables02[lv].bullet, 60f, false, tables02[lv].shotAngle/360f, tables02[lv].shotAngleRange/360f, tables02[lv].shotAngleRate/360f,
				tables02[lv].shotSpeed, 0f, tables02[lv].setSpeedRate, 0f, tables02[lv].cycleWait*1000, tables02[lv].waveWait*1000, tables02[lv].rangeCount, 1, tables02[lv].cycleCount, 1);
		}
	}
	/// <summary>
	/// Four tables whose start angles fall by 72 degrees each: 144, 72, 0 and -72. The rows differ
	/// only in cycleCount, from 10 to 20.
	/// </summary>
	protected void attackLine4(params IShooter[] shooter) {
		var tables00 = new[] {
			new{bullet="bulletLook2", shotAngle=144f, shotSpeed=7f, cycleWait=0.8f, waveWait=0.1f, setSpeedRate=0.5f, rangeCount=1, setCount=3, cycleCount=10},
			new{bullet="bulletLook2", shotAngle=144f, shotSpeed=7f, cycleWait=0.8f, waveWait=0.1f, setSpeedRate=0.5f, rangeCount=1, setCount=3, cycleCount=12},
			new{bullet="bulletLook2", shotAngle=144f, shotSpeed=7f, cycleWait=0.8f, waveWait=0.1f, setSpeedRate=0.5f, rangeCount=1, setCount=3, cycleCount=14},
			new{bullet="bulletLook2", shotAngle=144f, shotSpeed=7f, cycleWait=0.8f, waveWait=0.1f, setSpeedRate=0.5f, rangeCount=1, setCount=3, cycleCount=16},
			new{bullet="bulletLook2", shotAngle=144f, shotSpeed=7f, cycleWait=0.8f, waveWait=0.1f, setSpeedRate=0.5f, rangeCount=1, setCount=3, cycleCount=18},
			new{bullet="bulletLook2", shotAngle=144f, shotSpeed=7f, cycleWait=0.8f, waveWait=0.1f, setSpeedRate=0.5f, rangeCount=1, setCount=3, cycleCount=20},
		};
		var tables01 = new[] {
			new{bullet="bulletLook2", shotAngle=72f, shotSpeed=7f, cycleWait=0.8f, waveWait=0.1f, setSpeedRate=0.5f, rangeCount=1, setCount=3, cycleCount=10},
			new{bullet="bulletLook2", shotAngle=72f, shotSpeed=7f, cycleWait=0.8f, waveWait=0.1f, setSpeedRate=0.5f, rangeCount=1, setCount=3, cycleCount=12},
			new{bullet="bulletLook2", shotAngle=72f, shotSpeed=7f, cycleWait=0.8f, waveWait=0.1f, setSpeedRate=0.5f, rangeCount=1, setCount=3, cycleCount=14},
			new{bullet="bulletLook2", shotAngle=72f, shotSpeed=7f, cycleWait=0.8f, waveWait=0.1f, setSpeedRate=0.5f, rangeCount=1, setCount=3, cycleCount=16},
			new{bullet="bulletLook2", shotAngle=72f, shotSpeed=7f, cycleWait=0.8f, waveWait=0.1f, setSpeedRate=0.5f, rangeCount=1, setCount=3, cycleCount=18},
			new{bullet="bulletLook2", shotAngle=72f, shotSpeed=7f, cycleWait=0.8f, waveWait=0.1f, setSpeedRate=0.5f, rangeCount=1, setCount=3, cycleCount=20},
		};
		var tables02 = new[] {
			new{bullet="bulletLook2", shotAngle=0f, shotSpeed=7f, cycleWait=0.8f, waveWait=0.1f, setSpeedRate=0.5f, rangeCount=1, setCount=3, cycleCount=10},
			new{bullet="bulletLook2", shotAngle=0f, shotSpeed=7f, cycleWait=0.8f, waveWait=0.1f, setSpeedRate=0.5f, rangeCount=1, setCount=3, cycleCount=12},
			new{bullet="bulletLook2", shotAngle=0f, shotSpeed=7f, cycleWait=0.8f, waveWait=0.1f, setSpeedRate=0.5f, rangeCount=1, setCount=3, cycleCount=14},
			new{bullet="bulletLook2", shotAngle=0f, shotSpeed=7f, cycleWait=0.8f, waveWait=0.1f, setSpeedRate=0.5f, rangeCount=1, setCount=3, cycleCount=16},
			new{bullet="bulletLook2", shotAngle=0f, shotSpeed=7f, cycleWait=0.8f, waveWait=0.1f, setSpeedRate=0.5f, rangeCount=1, setCount=3, cycleCount=18},
			new{bullet="bulletLook2", shotAngle=0f, shotSpeed=7f, cycleWait=0.8f, waveWait=0.1f, setSpeedRate=0.5f, rangeCount=1, setCount=3, cycleCount=20},
		};
		var tables03 = new[] {
			new{bullet="bulletLook2", shotAngle=-72f, shotSpeed=7f, cycleWait=0.8f, waveWait=0.1f, setSpeedRate=0.5f, rangeCount=1, setCount=3, cycleCount=10},
			new{bullet="bulletLook2", shotAngle=-72f, shotSpeed=7f, cycleWait=0.8f, waveWait=0.1f, setSpeedRate=0.5f, rangeCount=1, setCount=3, cycleCount=12},
			new{bullet="bulletLook2", shotAngle=-72f, shotSpeed=7f, cycleWait=0.8f, waveWait=0.1f, setSpeedRate=0.5f, rangeCount=1, setCount=3, cycleCount=14},
			new{bullet="bulletLook2", shotAngle=-72f, shotSpeed=7f, cycleWait=0.8f, waveWait=0.1f, setSpeedRate=0.5f, rangeCount=1, setCount=3, cycleCount=16},
			new{bullet="bulletLook2", shotAngle=-72f, shotSpeed=7f, cycleWait=0.8f, waveWait=0.1f, setSpeedRate=0.5f, rangeCount=1, setCount=3, cycleCount=18},
			new{bullet="bulletLook2", shotAngle=-72f, shotSpeed=7f, cycleWait=0.8f, waveWait=0.1f, setSpeedRate=0.5f, rangeCount=1, setCount=3, cycleCount=20},
		};
		// cycleWait 0.8 s becomes 800 and waveWait 0.1 s becomes 100, with setCount 3 in every
		// call.
		int lv = atackLV();
		foreach(IShooter item in shooter) {
			// The rate 0.013888889 equals 5/360, the same turn-fraction unit the other calls get
			// by dividing degrees.
			item.setBullet(tables00[lv].bullet, 60f, false, tables00[lv].shotAngle/360f, 1f, 0.013888889f, tables00[lv].shotSpeed, 0f,
				tables00[lv].setSpeedRate, 0f, tables00[lv].cycleWait*1000, tables00[lv].waveWait*1000, tables00[lv].rangeCount, tables00[lv].setCount, tables00[lv].cycleCount, 1);
		}
		foreach(IShooter item in shooter) {
			// Second pass, starting at 72/360 = 0.2 of a turn.
			item.setBullet(tables01[lv].bullet, 60f, false, tables01[lv].shotAngle/360f, 1f, 0.013888889f, tables01[lv].shotSpeed, 0f,
				tables01[lv].setSpeedRate, 0f, tables01[lv].cycleWait*1000, tables01[lv].waveWait*1000, tables01[lv].rangeCount, tables01[lv].setCount, tables01[lv].cycleCount, 1);
		}
		foreach(IShooter item in shooter) {
			// Third pass, starting at 0.
			item.setBullet(tables02[lv].bullet, 60f, false, tables02[lv].shotAngle/360f, 1f, 0.013888889f, tables02[lv].shotSpeed, 0f,
				tables02[lv].setSpeedRate, 0f, tables02[lv].cycleWait*1000, tables02[lv].waveWait*1000, tables02[lv].rangeCount, tables02[lv].setCount, tables02[lv].cycleCount, 1);
		}
		foreach(IShooter item in shooter) {
			// Fourth pass, starting at -72/360 = -0.2 of a turn.
			item.setBullet(tables03[lv].bullet, 60f, false, tables03[lv].shotAngle/360f, 1f, 0.013888889f, tables03[lv].shotSpeed, 0f,
				tables03[lv].setSpeedRate, 0f, tables03[lv].cycleWait*1000, tables03[lv].waveWait*1000, tables03[lv].rangeCount, tables03[lv].setCount, tables03[lv].cycleCount, 1);
		}
	}
	/// <summary>
	/// All six rows are the same, so level has no effect. The full-turn ring of 18 rotates 5
	/// degrees per cycle over 5 cycles, in 3 sets.
	/// </summary>
	protected void attackLineRotation(params IShooter[] shooter) {
		var tables00 = new[] {
			new{bullet="bulletLook2", shotAngleRate=5f, shotSpeed=7f, cycleWait=0.8f, setSpeedRate=0.5f, waveWait=100000f, rangeCount=18, setCount=3, cycleCount=5},
			new{bullet="bulletLook2", shotAngleRate=5f, shotSpeed=7f, cycleWait=0.8f, setSpeedRate=0.5f, waveWait=100000f, rangeCount=18, setCount=3, cycleCount=5},
			new{bullet="bulletLook2", shotAngleRate=5f, shotSpeed=7f, cycleWait=0.8f, setSpeedRate=0.5f, waveWait=100000f, rangeCount=18, setCount=3, cycleCount=5},
			new{bullet="bulletLook2", shotAngleRate=5f, shotSpeed=7f, cycleWait=0.8f, setSpeedRate=0.5f, waveWait=100000f, rangeCount=18, setCount=3, cycleCount=5},
			new{bullet="bulletLook2", shotAngleRate=5f, shotSpeed=7f, cycleWait=0.8f, setSpeedRate=0.5f, waveWait=100000f, rangeCount=18, setCount=3, cycleCount=5},
			new{bullet="bulletLook2", shotAngleRate=5f, shotSpeed=7f, cycleWait=0.8f, setSpeedRate=0.5f, waveWait=100000f, rangeCount=18, setCount=3, cycleCount=5},
		};
		int lv = atackLV();
		foreach(IShooter item in shooter) {
			// cycleWait 0.8 s becomes 800 and waveWait 100000 is multiplied by 1000.
			item.setBullet(tables00[lv].bullet, 60f, false, 0f, 1f, tables00[lv].shotAngleRate/360f, tables00[lv].shotSpeed, 0f, tables00[lv].setSpeedRate, 0f,
				tables00[lv].cycleWait*1000, tables00[lv].waveWait*1000, tables00[lv].rangeCount, tables00[lv].setCount, tables00[lv].cycleCount, 1);
		}
	}
	/// <summary>
	/// Rows 0 to 3 fire 2 waves and rows 4 and 5 fire 3. Everything else is the same at every
	/// level.
	/// </summary>
	protected void attackLine3(params IShooter[] shooter) {
		var tables00 = new[] {
			new{bullet="bulletLook0", shotAngleRate=2f, shotSpeed=2f, setSpeedRate=0.6f, waveWait=1f, rangeCount=31, setCount=10, waveCount=2},
			new{bullet="bulletLook0", shotAngleRate=2f, shotSpeed=2f, setSpeedRate=0.6f, waveWait=1f, rangeCount=31, setCount=10, waveCount=2},
			new{bullet="bulletLook0", shotAngleRate=2f, shotSpeed=2f, setSpeedRate=0.6f, waveWait=1f, rangeCount=31, setCount=10, waveCount=2},
			new{bullet="bulletLook0", shotAngleRate=2f, shotSpeed=2f, setSpeedRate=0.6f, waveWait=1f, rangeCount=31, setCount=10, waveCount=2},
			new{bullet="bulletLook0", shotAngleRate=2f, shotSpeed=2f, setSpeedRate=0.6f, waveWait=1f, rangeCount=31, setCount=10, waveCount=3},
			new{bullet="bulletLook0", shotAngleRate=2f, shotSpeed=2f, setSpeedRate=0.6f, waveWait=1f, rangeCount=31, setCount=10, waveCount=3},
		};
		int lv = atackLV();
		foreach(IShooter item in shooter) {
			// A full-turn ring of 31 at speed 2 with a 2-degree rate and 10 sets, repeated
			// waveCount times 1000 apart.
			item.setBullet(tables00[lv].bullet, 60f, false, 0f, 1f, tables00[lv].shotAngleRate/360f, tables00[lv].shotSpeed, 0f,
				tables00[lv].setSpeedRate, 0f, float.PositiveInfinity, tables00[lv].waveWait*1000, tables00[lv].rangeCount, tables00[lv].setCount, 1, tables00[lv].waveCount);
		}
	}
	/// <summary>
	/// Two single-bullet streams started at 240 and 60 degrees, half a turn apart. All rows are the
	/// same, with 100 cycles at speed 15, and setSpeedRate is 10 here, above the 0.5 to 1 used
	/// elsewhere.
	/// </summary>
	protected void attackFireworks(params IShooter[] shooter) {
		var tables00 = new[] {
			new{bullet="bulletLook0", shotAngle=240f, shotSpeed=15f, cycleWait=5f, shotAngleRate=0.6f, setSpeedRate=10.0f, waveWait=0.01f, rangeCount=1, cycleCount=100},
			new{bullet="bulletLook0", shotAngle=240f, shotSpeed=15f, cycleWait=5f, shotAngleRate=0.6f, setSpeedRate=10.0f, waveWait=0.01f, rangeCount=1, cycleCount=100},
			new{bullet="bulletLook0", shotAngle=240f, shotSpeed=15f, cycleWait=5f, shotAngleRate=0.6f, setSpeedRate=10.0f, waveWait=0.01f, rangeCount=1, cycleCount=100},
			new{bullet="bulletLook0", shotAngle=240f, shotSpeed=15f, cycleWait=5f, shotAngleRate=0.6f, setSpeedRate=10.0f, waveWait=0.01f, rangeCount=1, cycleCount=100},
			new{bullet="bulletLook0", shotAngle=240f, shotSpeed=15f, cycleWait=5f, shotAngleRate=0.6f, setSpeedRate=10.0f, waveWait=0.01f, rangeCount=1, cycleCount=100},
			new{bullet="bulletLook0", shotAngle=240f, shotSpeed=15f, cycleWait=5f, shotAngleRate=0.6f, setSpeedRate=10.0f, waveWait=0.01f, rangeCount=1, cycleCount=100},
		};
		var tables01 = new[] {
			new{bullet="bulletLook0", shotAngle=60f, shotSpeed=15f, cycleWait=5f, shotAngleRate=0.6f, setSpeedRate=10.0f, waveWait=0.01f, rangeCount=1, cycleCount=100},
			new{bullet="bulletLook0", shotAngle=60f, shotSpeed=15f, cycleWait=5f, shotAngleRate=0.6f, setSpeedRate=10.0f, waveWait=0.01f, rangeCount=1, cycleCount=100},
			new{bullet="bulletLook0", shotAngle=60f, shotSpeed=15f, cycleWait=5f, shotAngleRate=0.6f, setSpeedRate=10.0f, waveWait=0.01f, rangeCount=1, cycleCount=100},
			new{bullet="bulletLook0", shotAngle=60f, shotSpeed=15f, cycleWait=5f, shotAngleRate=0.6f, setSpeedRate=10.0f, waveWait=0.01f, rangeCount=1, cycleCount=100},
			new{bullet="bulletLook0", shotAngle=60f, shotSpeed=15f, cycleWait=5f, shotAngleRate=0.6f, setSpeedRate=10.0f, waveWait=0.01f, rangeCount=1, cycleCount=100},
			new{bullet="bulletLook0", shotAngle=60f, shotSpeed=15f, cycleWait=5f, shotAngleRate=0.6f, setSpeedRate=10.0f, waveWait=0.01f, rangeCount=1, cycleCount=100},
		};
		int lv = atackLV();
		foreach(IShooter item in shooter) {
			// cycleWait and waveWait are passed as stored, without the × 1000 applied in most
			// other patterns.
			item.setBullet(tables00[lv].bullet, 40f, false, tables00[lv].shotAngle/360f, 1f, tables00[lv].shotAngleRate/360f, tables00[lv].shotSpeed, 0f,
				tables00[lv].setSpeedRate, 0f, tables00[lv].cycleWait, tables00[lv].waveWait, tables00[lv].rangeCount, 1, tables00[lv].cycleCount, 1);
			// Second stream for the same shooter, issued right after the first, at 60/360 ≈ 0.167
			// of a turn.
			item.setBullet(tables01[lv].bullet, 40f, false, tables01[lv].shotAngle/360f, 1f, tables01[lv].shotAngleRate/360f, tables01[lv].shotSpeed, 0f,
				tables01[lv].setSpeedRate, 0f, tables01[lv].cycleWait, tables01[lv].waveWait, tables01[lv].rangeCount, 1, tables01[lv].cycleCount, 1);
		}
	}
	/// <summary>
	/// All rows are the same: 12 per range in 5 sets, aimed at 270 degrees.
	/// </summary>
	protected void attackLimitationLine(params IShooter[] shooter) {
		var tables00 = new[] {
			new{bullet="bulletLook0", shotAngle=270f, setSpeedRate=0.8f, waveWait=100000f, rangeCount=12, setCount=5},
			new{bullet="bulletLook0", shotAngle=270f, setSpeedRate=0.8f, waveWait=100000f, rangeCount=12, setCount=5},
			new{bullet="bulletLook0", shotAngle=270f, setSpeedRate=0.8f, waveWait=100000f, rangeCount=12, setCount=5},
			new{bullet="bulletLook0", shotAngle=270f, setSpeedRate=0.8f, waveWait=100000f, rangeCount=12, setCount=5},
			new{bullet="bulletLook0", shotAngle=270f, setSpeedRate=0.8f, waveWait=100000f, rangeCount=12, setCount=5},
			new{bullet="bulletLook0", shotAngle=270f, setSpeedRate=0.8f, waveWait=100000f, rangeCount=12, setCount=5},
		};
		int lv = atackLV();
		foreach(IShooter item in shooter) {
			// The range 0.22222222 equals 80/360. With the start of 270/360 = 0.75, this gives an
			// 80-degree fan, and the speed is fixed at 10.
			item.setBullet(tables00[lv].bullet, 40f, false, tables00[lv].shotAngle/360f, 0.22222222f, 0f, 10f, 0f, tables00[lv].setSpeedRate, 0f, float.PositiveInfinity,
			tables00[lv].waveWait*1000, tables00[lv].rangeCount, tables00[lv].setCount, 1, 1);
		}
	}
	/// <summary>
	/// Four tables form two pairs. One pair starts at 270 degrees and the other at 225, and within
	/// each pair the streams turn 7 degrees per cycle in opposite directions. Cycles grow from 60
	/// to 110 with level.
	/// </summary>
	protected void attackWhip4(params IShooter[] shooter) {
		var tables00 = new[] {
			new{bullet="bulletLook0", shotAngle=270f, shotAngleRate=7f, setSpeedRate=0.8f, cycleWait=0.2f, waveWait=2f, cycleCount=60},
			new{bullet="bulletLook0", shotAngle=270f, shotAngleRate=7f, setSpeedRate=0.8f, cycleWait=0.2f, waveWait=2f, cycleCount=70},
			new{bullet="bulletLook0", shotAngle=270f, shotAngleRate=7f, setSpeedRate=0.8f, cycleWait=0.2f, waveWait=2f, cycleCount=80},
			new{bullet="bulletLook0", shotAngle=270f, shotAngleRate=7f, setSpeedRate=0.8f, cycleWait=0.2f, waveWait=2f, cycleCount=90},
			new{bullet="bulletLook0", shotAngle=270f, shotAngleRate=7f, setSpeedRate=0.8f, cycleWait=0.2f, waveWait=2f, cycleCount=100},
			new{bullet="bulletLook0", shotAngle=270f, shotAngleRate=7f, setSpeedRate=0.8f, cycleWait=0.2f, waveWait=2f, cycleCount=110},
		};
		var tables01 = new[] {
			new{bullet="bulletLook0", shotAngle=270f, shotAngleRate=-7f, setSpeedRate=0.8f, cycleWait=0.2f, waveWait=2f, cycleCount=60},
			new{bullet="bulletLook0", shotAngle=270f, shotAngleRate=-7f, setSpeedRate=0.8f, cycleWait=0.2f, waveWait=2f, cycleCount=70},
			new{bullet="bulletLook0", shotAngle=270f, shotAngleRate=-7f, setSpeedRate=0.8f, cycleWait=0.2f, waveWait=2f, cycleCount=80},
			new{bullet="bulletLook0", shotAngle=270f, shotAngleRate=-7f, setSpeedRate=0.8f, cycleWait=0.2f, waveWait=2f, cycleCount=90},
			new{bullet="bulletLook0", shotAngle=270f, shotAngleRate=-7f, setSpeedRate=0.8f, cycleWait=0.2f, waveWait=2f, cycleCount=100},
			new{bullet="bulletLook0", shotAngle=270f, shotAngleRate=-7f, setSpeedRate=0.8f, cycleWait=0.2f, waveWait=2f, cycleCount=110},
		};
		var tables02 = new[] {
			new{bullet="bulletLook0", shotAngle=225f, shotAngleRate=7f, setSpeedRate=0.8f, cycleWait=0.2f, waveWait=2f, cycleCount=60},
			new{bullet="bulletLook0", shotAngle=225f, shotAngleRate=7f, setSpeedRate=0.8f, cycleWait=0.2f, waveWait=2f, cycleCount=70},
			new{bullet="bulletLook0", shotAngle=225f, shotAngleRate=7f, setSpeedRate=0.8f, cycleWait=0.2f, waveWait=2f, cycleCount=80},
			new{bullet="bulletLook0", shotAngle=225f, shotAngleRate=7f, setSpeedRate=0.8f, cycleWait=0.2f, waveWait=2f, cycleCount=90},
			new{bullet="bulletLook0", shotAngle=225f, shotAngleRate=7f, setSpeedRate=0.8f, cycleWait=0.2f, waveWait=2f, cycleCount=100},
			new{bullet="bulletLook0", shotAngle=225f, shotAngleRate=7f, setSpeedRate=0.8f, cycleWait=0.2f, waveWait=2f, cycleCount=110},
		};
		var tables03 = new[] {
			new{bullet="bulletLook0", shotAngle=225f, shotAngleRate=-7f, setSpeedRate=0.8f, cycleWait=0.2f, waveWait=2f, cycleCount=60},
			new{bullet="bulletLook0", shotAngle=225f, shotAngleRate=-7f, setSpeedRate=0.8f, cycleWait=0.2f, waveWait=2f, cycleCount=70},
			new{bullet="bulletLook0", shotAngle=225f, shotAngleRate=-7f, setSpeedRate=0.8f, cycleWait=0.2f, waveWait=2f, cycleCount=80},
			new{bullet="bulletLook0", shotAngle=225f, shotAngleRate=-7f, setSpeedRate=0.8f, cycleWait=0.2f, waveWait=2f, cycleCount=90},
			new{bullet="bulletLook0", shotAngle=225f, shotAngleRate=-7f, setSpeedRate=0.8f, cycleWait=0.2f, waveWait=2f, cycleCount=100},
			new{bullet="bulletLook0", shotAngle=225f, shotAngleRate=-7f, setSpeedRate=0.8f, cycleWait=0.2f, waveWait=2f, cycleCount=110},
		};
		// cycleWait 0.2 s becomes 200 and waveWait 2 s becomes 2000 in every call.
		int lv = atackLV();
		foreach(IShooter item in shooter) {
			// 270/360 = 0.75 at +7/360 per cycle.
			item.setBullet(tables00[lv].bullet, 40f, false, tables00[lv].shotAngle/360f, 1f, tables00[lv].shotAngleRate/360f,
				10f, 0f, tables00[lv].setSpeedRate, 0f, tables00[lv].cycleWait*1000, tables00[lv].waveWait*1000, 1, 1, tables00[lv].cycleCount, 1);
		}
		foreach(IShooter item in shooter) {
			// Same start with -7/360, turning the other way.
			item.setBullet(tables01[lv].bullet, 40f, false, tables01[lv].shotAngle/360f, 1f, tables01[lv].shotAngleRate/360f,
				10f, 0f, tables01[lv].setSpeedRate, 0f, tables01[lv].cycleWait*1000, tables01[lv].waveWait*1000, 1, 1, tables01[lv].cycleCount, 1);
		}
		foreach(IShooter item in shooter) {
			// 225/360 = 0.625 at +7/360.
			item.setBullet(tables02[lv].bullet, 40f, false, tables02[lv].shotAngle/360f, 1f, tables02[lv].shotAngleRate/360f,
				10f, 0f, tables02[lv].setSpeedRate, 0f, tables02[lv].cycleWait*1000, tables02[lv].waveWait*1000, 1, 1, tables02[lv].cycleCount, 1);
		}
		foreach(IShooter item in shooter) {
			// 225/360 = 0.625 at -7/360.
			item.setBullet(tables03[lv].bullet, 40f, false, tables03[lv].shotAngle/360f, 1f, tables03[lv].shotAngleRate/360f,
				10f, 0f, tables03[lv].setSpeedRate, 0f, tables03[lv].cycleWait*1000, tables03[lv].waveWait*1000, 1, 1, tables03[lv].cycleCount, 1);
		}
	}
	/// <summary>
	/// Same three layers as attackFlower (rates 0, 2 and 4 degrees, 36 then 35 then 36 per range).
	/// Waves are 1 s apart instead of 2, and waveCount grows with level: 4, 5, 5, 6, 6, 7.
	/// </summary>
	protected void attackFlower4(params IShooter[] shooter) {
		var tables00 = new[] {
			new{bullet="bulletLook0", shotAngleRate=0f, shotSpeed=2f, setSpeedRate=0.8f, waveWait=1f, rangeCount=36, waveCount=4},
			new{bullet="bulletLook0", shotAngleRate=0f, shotSpeed=2f, setSpeedRate=0.8f, waveWait=1f, rangeCount=36, waveCount=5},
			new{bullet="bulletLook0", shotAngleRate=0f, shotSpeed=2f, setSpeedRate=0.8f, waveWait=1f, rangeCount=36, waveCount=5},
			new{bullet="bulletLook0", shotAngleRate=0f, shotSpeed=2f, setSpeedRate=0.8f, waveWait=1f, rangeCount=36, waveCount=6},
			new{bullet="bulletLook0", shotAngleRate=0f, shotSpeed=2f, setSpeedRate=0.8f, waveWait=1f, rangeCount=36, waveCount=6},
			new{bullet="bulletLook0", shotAngleRate=0f, shotSpeed=2f, setSpeedRate=0.8f, waveWait=1f, rangeCount=36, waveCount=7},
		};
		var tables01 = new[] {
			new{bullet="bulletLook0", shotAngleRate=2f, shotSpeed=2f, setSpeedRate=0.8f, waveWait=1f, rangeCount=35, waveCount=4},
			new{bullet="bulletLook0", shotAngleRate=2f, shotSpeed=2f, setSpeedRate=0.8f, waveWait=1f, rangeCount=35, waveCount=5},
			new{bullet="bulletLook0", shotAngleRate=2f, shotSpeed=2f, setSpeedRate=0.8f, waveWait=1f, rangeCount=35, waveCount=5},
			new{bullet="bulletLook0", shotAngleRate=2f, shotSpeed=2f, setSpeedRate=0.8f, waveWait=1f, rangeCount=35, waveCount=6},
			new{bullet="bulletLook0", shotAngleRate=2f, shotSpeed=2f, setSpeedRate=0.8f, waveWait=1f, rangeCount=35, waveCount=6},
			new{bullet="bulletLook0", shotAngleRate=2f, shotSpeed=2f, setSpeedRate=0.8f, waveWait=1f, rangeCount=35, waveCount=7},
		};
		var tables02 = new[] {
			new{bullet="bulletLook0", shotAngleRate=4f, shotSpeed=3f, setSpeedRate=0.8f, waveWait=1f, rangeCount=36, waveCount=4},
			new{bullet="bulletLook0", shotAngleRate=4f, shotSpeed=3f, setSpeedRate=0.8f, waveWait=1f, rangeCount=36, waveCount=5},
			new{bullet="bulletLook0", shotAngleRate=4f, shotSpeed=3f, setSpeedRate=0.8f, waveWait=1f, rangeCount=36, waveCount=5},
			new{bullet="bulletLook0", shotAngleRate=4f, shotSpeed=3f, setSpeedRate=0.8f, waveWait=1f, rangeCount=36, waveCount=6},
			new{bullet="bulletLook0", shotAngleRate=4f, shotSpeed=3f, setSpeedRate=0.8f, waveWait=1f, rangeCount=36, waveCount=6},
			new{bullet="bulletLook0", shotAngleRate=4f, shotSpeed=3f, setSpeedRate=0.8f, waveWait=1f, rangeCount=36, waveCount=7},
		};
		// All three tables share this row index, so the layers always fire the same number of
		// waves.
		int lv = atackLV();
		foreach(IShooter item in shooter) {
			// waveWait 1 s becomes 1000, with an infinite cycleWait.
			item.setBullet(tables00[lv].bullet, 60f, false, 0.000f, 1f, tables00[lv].shotAngleRate/360f, tables00[lv].shotSpeed, 0.00f, tables00[lv].setSpeedRate, 0f,
				float.PositiveInfinity, tables00[lv].waveWait*1000f, tables00[lv].rangeCount, 1, 1, tables00[lv].waveCount);
		}
		foreach(IShooter item in shooter) {
			// Second pass, with the 2-degree rate and 35 per range.
			item.setBullet(tables01[lv].bullet, 60f, false, 0f, 1f, tables01[lv].shotAngleRate/360f, tables01[lv].shotSpeed, 0f, tables01[lv].setSpeedRate, 0f,
				float.PositiveInfinity, tables01[lv].waveWait*1000f, tables01[lv].rangeCount, 1, 1, tables01[lv].waveCount);
		}
		foreach(IShooter item in shooter) {
			// Third pass, at speed 3 with the 4-degree rate.
			item.setBullet(tables02[lv].bullet, 60f, false, 0f, 1f, tables02[lv].shotAngleRate/360f, tables02[lv].shotSpeed, 0f, tables02[lv].setSpeedRate, 0f,
				float.PositiveInfinity, tables02[lv].waveWait*1000f, tables02[lv].rangeCount, 1, 1, tables02[lv].waveCount);
		}
	}
}
