/*
 * Runs a boss with two leg guns found under an "all1/" root. It enters, starts a Lissajous drift,
 * then alternates a randomly chosen attack with a fixed pause. Each attack fires in a single tick,
 * sets attackWait to AttackWaitTime and hands control to Idle, which counts down and picks again.
 */
using UnityEngine;

public class EnemyBoss08 : EnemyBoss
{
    enum State
    {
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
    private readonly Vector2 enterMove = new Vector2(0.0f, -0.3f);
    private readonly float enemyPosY = 640.0f;
    /// <summary>
    /// Pause between attacks in tp units; with tp at 1 per tick, that is 120 ticks from one attack
    /// to the next pick.
    /// </summary>
    protected readonly int AttackWaitTime = 120;

    private GameObject bullet01;
    private GameObject bullet02;
    private EnemyGun bShooter01;
    private EnemyGun bShooter02;
    /// <summary>
    /// Starts at the horizontal center on createField.yMax and links the left and right leg guns,
    /// each taking the boss's generation value.
    /// </summary>
    public EnemyBoss08(GameObject obj, GameObject objm, float de) : base(obj, objm, de)
    {
        set(Stage.createField.center.x, Stage.createField.yMax);
        setMove(0.75f, 0f, 4, 0);
        setSpriteInfo("enemyBossFlight");
		
        hasLazerShooter = true;
        hasGeneration = true;
        state = State.EnterTheStage;
        hasGeneration = true;
        if (hasGeneration){
            generation = Stage.getGeneration();
        }
        hasLazerShooter = true;

        if ((bullet01 = getObject("leg_l_01_3/leg_l_01_4/gunL/bullet01")) != null) {
            bullet01.active = true;
            bShooter01 = bullet01.GetComponent<EnemyGun>();
            bShooter01.hasGeneration = true;
            bShooter01.generation = generation;
            bShooter01.hasLazerShooter = true;
        }
        if ((bullet02 = getObject("leg_r_01_3/leg_r_01_4/gunR/bullet02")) != null) {
            bullet02.active = true;
            bShooter02 = bullet02.GetComponent<EnemyGun>();
            bShooter02.hasGeneration = true;
            bShooter02.generation = generation;
            bShooter02.hasLazerShooter = true;
        }
    }
    protected override void onDeath()
    {
        bShooter01?.clearShooter();
        bShooter02?.clearShooter();
        base.onDeath();
    }
    /// <summary>
    /// Looks paths up under "all1/"; a missing path yields null and leaves that gun unset.
    /// </summary>
    private GameObject getObject(string name)
    {
        Transform tr = enemyFighterTransform.Find("all1/" + name);
        if (tr != null) {
            return tr.gameObject;
        }
        return null;
    }
    
    public override void move(float tp)
    {
        if (!status) {
            return;
        }
        
        Vector3 gpos = enemyFighterTransform.position;
        
        base.move(tp);

        if (healthMode == Enemy.Condition.Death) {
            return;
        }
        switch (state)
        {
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
        // Of the three picks, Attack1 and Attack2 both fire missiles, so missiles come up two
        // times in three and the circle attack one time in three.
        case State.StartBattle:
            ready = false;
            addLissajousMove(0, float.PositiveInfinity, 0.01f, 0.7f, 4.0f, 0);
            state = (State)Random.Range((int)State.Attack, (int)State.Attack2 + 1);
            break;
        // idle is started only when neither the atack clip nor idle is playing, so a missile clip
        // finishes first.
        case State.Idle:
            attackWait -= tp;
            if (!bossAnimation.IsPlaying("atack") && !bossAnimation.IsPlaying("idle")) {
                bossAnimation.Play("idle");
            }
            if (attackWait <= 0) {
                state = (State)Random.Range((int)State.Attack, (int)State.Attack2 + 1);
            }
            break;
        // The circle attack fires from the boss itself and plays no clip, so Idle starts idle on
        // its next tick if nothing is playing.
        case State.Attack:
            attackWait = AttackWaitTime;
            attackCircle(new IShooter[] { this});
            state = State.Idle;
            break;
        case State.Attack1:
            attackWait = AttackWaitTime;
            bossAnimation.Play("atack");
            attackMissile(new IShooter[] { bShooter01, bShooter02 });
            state = State.Idle;
            break;
        case State.Attack2:
            attackWait = AttackWaitTime;
            bossAnimation.Play("atack");
            attackMissile(new IShooter[] { bShooter01, bShooter02 });
            state = State.Idle;
            break;
        default:
			break;
		}
    }
}
