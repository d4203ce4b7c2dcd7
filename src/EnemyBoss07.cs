/*
 * Controls a boss that enters the field, starts a Lissajous drift, then alternates randomly chosen
 * single-tick attacks with an Idle pause. The constructor finds up to three guns under the model's
 * "all/" node and copies the boss's generation value into each. move runs base movement each tick,
 * then one step of the state machine.
 */
using UnityEngine;

public class EnemyBoss07 : EnemyBoss {
    enum State {
        None,
        EnterTheStage,
        EnterMove,
        StartBattle,
        AttackWait,
        Idle,
        Attack,
        Attack1,
        Attack2,
        End
    }
    private State state = State.EnterTheStage;
    private readonly Vector2 enterMove = new Vector2(0.0f, -0.2f);
    private readonly float enemyPosY = 640.0f;

    private GameObject bullet01;
    private GameObject bullet02;
    private GameObject bullet03;
    private EnemyGun bShooter01;
    private EnemyGun bShooter02;
    private EnemyGun bShooter03;
    
    /// <summary>
    /// Spawns at createField.yMax at the horizontal center, with no extra offset, and links the
    /// body gun and the two leg guns.
    /// </summary>
    public EnemyBoss07(GameObject obj, GameObject objm, float de) : base(obj,objm,de) {
        set(Stage.createField.center.x, Stage.createField.yMax);
        setMove(0.75f, 0f, 4, 0);
        setSpriteInfo("enemyBossFlight");
        
        hasLazerShooter = true;
        hasGeneration = true;
        state = State.EnterTheStage;
        hasGeneration = true;
        if (hasGeneration) {
            generation = Stage.getGeneration();
        }
        hasLazerShooter = true;

        // bullet01 sits directly under all/, while the other two sit on the left and right leg
        // guns.
        if ((bullet01 = getObject("bullet01")) != null) {
            bullet01.active = true;
            bShooter01 = bullet01.GetComponent<EnemyGun>();
            bShooter01.hasGeneration = true;
            bShooter01.generation = generation;
            bShooter01.hasLazerShooter = true;
        }
        if ((bullet02 = getObject("leg_l_01_2/leg_l_01_02/gun01/bullet02")) != null) {
            bullet02.active = true;
            bShooter02 = bullet02.GetComponent<EnemyGun>();
            bShooter02.hasGeneration = true;
            bShooter02.generation = generation;
            bShooter02.hasLazerShooter = true;
        }
        if ((bullet03 = getObject("leg_r_01_2/leg_r_01_02/gun02/bullet03")) != null) {
            bullet03.active = true;
            bShooter03 = bullet03.GetComponent<EnemyGun>();
            bShooter03.hasGeneration = true;
            bShooter03.generation = generation;
            bShooter03.hasLazerShooter = true;
        }
    }
    /// <summary>
    /// Clears all three guns before base death handling, skipping any that were not found.
    /// </summary>
    protected override void onDeath() {
        bShooter01?.clearShooter();
        bShooter02?.clearShooter();
        bShooter03?.clearShooter();
        base.onDeath();
    }
    private GameObject getObject(string name) {
        Transform tr = enemyFighterTransform.Find("all/" + name);
        if (tr != null) {
            return tr.gameObject;
        }
        return null;
    }
    /// <summary>
    /// Base movement runs first; during the death condition the states freeze while base.move still
    /// runs.
    /// </summary>
    public override void move(float tp) {
        if (!status) {
            return;
        }
        
        Vector3 gpos = enemyFighterTransform.position;
        
        base.move (tp);

        if (healthMode == Enemy.Condition.Death) {
            return;
        }
        switch (state) {
			case State.EnterTheStage:
				state = State.EnterMove;
				break;
			case State.EnterMove:
				if (enemyFighterTransform != null) {
					gpos.x += enterMove.x * tp;
					gpos.y = 0;
					gpos.z += enterMove.y * tp;
					if (this.pos.y <= enemyPosY) {
						state = State.StartBattle;
					}
				}
				break;
			// Random.Range excludes its int upper bound, so the + 1 lets it pick Attack, Attack1
			// or Attack2. Attack1 and Attack2 run the same code, so the leg-gun forward shot comes
			// up two times in three.
			case State.StartBattle:
				ready = false;
				addLissajousMove(0, float.PositiveInfinity, 0.01f, 0.7f, 4.0f, 0);
				state = (State) Random.Range((int)State.Attack, (int)State.Attack2 + 1);
				break;
			// The idle clip starts only when neither atack01 nor idle is playing. An attack clip
			// therefore plays out before idle takes over, and idle is not restarted every tick.
			case State.Idle:
				attackWait -= tp;
				if (!bossAnimation.IsPlaying("atack01") && !bossAnimation.IsPlaying("idle")) {
					bossAnimation.Play("idle");
				}
				// AttackPauseTime is set by the attack that led here, so it is the pause before the next
				// random pick.
				if (attackWait <= 0) {
					state = (State)Random.Range((int)State.Attack, (int)State.Attack2 + 1);
				}
				break;
			// Each attack fires within this single tick and sets the pause; only the hopping
			// attack leaves the current animation alone.
			case State.Attack:
				attackWait = AttackPauseTime;
				attackHopping(new IShooter[] { bShooter01 });
				state = State.Idle;
				break;
			case State.Attack1:
				attackWait = AttackPauseTime;
				bossAnimation.Play("atack01");
				attackForward(new IShooter[] { bShooter02, bShooter03 });
				state = State.Idle;
				break;
			case State.Attack2:
				attackWait = AttackPauseTime;
				bossAnimation.Play("atack01");
				attackForward(new IShooter[] { bShooter02, bShooter03 });
				state = State.Idle;
				break;
			default:
			break;
		}
	}
}
