/*
 * Drives a boss that flies in from beyond the top edge of the field and then runs scripted attack
 * chains. The constructor places it, finds up to seven gun objects under the model and copies the
 * boss's generation value into each. move is called every tick with the elapsed amount tp and
 * advances a state machine by at most one step per call. Each chain plays an opening clip, fires
 * when that clip ends, holds while attackWait counts down, plays a closing clip and hands off to
 * the next chain, until Idle picks a new random opening. onDeath clears the guns before the base
 * death handling runs.
 */
using UnityEngine;

public class EnemyBoss05 : EnemyBoss
{
    /// <summary>
    /// States fall into two kinds. Pass-through steps only set the next state, so each costs one
    /// tick. Waiting steps poll an animation clip or count attackWait down. Keep AttackA, AttackB
    /// and AttackC adjacent and in this order, because the random picks cast the range between them
    /// to ints.
    /// </summary>
    private enum State
    {
        None,
        EnterTheStage,
        EnterMove,
        StartBattle,
        AttackWait,
        Idle,
        AttackA,
        AttackB,
        AttackC,
        AttackA0,
        AttackB0,
        AttackC0,
        AttackA1,
        AttackB1,
        AttackC1,
        Guard01,
        Guard02,
        Guard03,
        Guard11,
        Guard12,
        Guard13,
        AAttackA,
        AAttackB,
        AAttackB0,
        AAttackC,
        AAttackD,
        
        AAttackA1,
        AAttackB1,
        AAttackB01,
        AAttackC1,
        AAttackA2,
        AAttackB2,
        AAttackB02,
        AAttackC2,
        AAttackA3,
        AAttackB3,
        AAttackB03,
        AAttackC3,
        AAttackA00,
        AAttackA100,
        AAttackA200,
        AAttackA300,
        End
    }
    private State state = State.EnterTheStage;
    /// <summary>
    /// Per-tick offsets applied in EnterMove to a local copy of the position; the y component of
    /// this vector feeds the z axis.
    /// </summary>
    private readonly Vector2 enterMove = new Vector2(0.0f, -0.3f);
    /// <summary>
    /// Height that pos.y must fall to or below for the entry to end and the battle to start.
    /// </summary>
    private readonly float enemyPosY = 640.0f;
    /// <summary>
    /// Gun holders found in the model by getObject; each stays null if its path is not found, and
    /// its EnemyGun then stays null too.
    /// </summary>
    private GameObject ballet01;
    private GameObject ballet02;
    private GameObject ballet03;
    private GameObject ballet04;
    private GameObject ballet05;
    private GameObject ballet06;
    private GameObject lazer01;
    
    /// <summary>
    /// The six bShooter guns fire together in the missile and full-laser attacks, while lShooter01
    /// alone fires the fast laser.
    /// </summary>
    private EnemyGun bShooter01;
    private EnemyGun bShooter02;
    private EnemyGun bShooter03;
    private EnemyGun bShooter04;
    private EnemyGun bShooter05;
    private EnemyGun bShooter06;
    private EnemyGun lShooter01;
    /// <summary>
    /// Places the boss at the field's horizontal center, 180 units past createField.yMax. It
    /// applies the movement settings, reads generation, then wires up the guns. generation must be
    /// read before the guns are found, because each gun copies it as it is found.
    /// </summary>
    public EnemyBoss05(GameObject obj,GameObject objm, float de) : base(obj,objm,de)
    {
        set(Stage.createField.center.x, Stage.createField.yMax + 180.0f);
        setMove(0.75f, 0f, 3, 0);
        setSpriteInfo("enemyBossFlight");
		
        hasLazerShooter = true;
        hasGeneration = true;
        state = State.EnterTheStage;
        hasGeneration = true;
        // generation is read once here and copied into every gun found below, so the boss and its
        // guns carry the same value.
        if (hasGeneration){
            generation = Stage.getGeneration();
        }
        hasLazerShooter = true;

        // getObject prefixes the path with "all/", so this looks up all/p_all/P04/bullet01 under
        // the model. Each gun found is activated and marked with the same flags the boss sets on
        // itself.
        if ((ballet01 = getObject("p_all/P04/bullet01")) != null) {
            ballet01.active = true;
            bShooter01 = ballet01.GetComponent<EnemyGun>();
            bShooter01.hasGeneration = true;
            bShooter01.generation = generation;
            bShooter01.hasLazerShooter = true;
        }
        if ((ballet02 = getObject("p_all/P06/bullet02")) != null) {
            ballet02.active = true;
            bShooter02 = ballet02.GetComponent<EnemyGun>();
            bShooter02.hasGeneration = true;
            bShooter02.generation = generation;
            bShooter02.hasLazerShooter = true;
        }
        if ((ballet03 = getObject("p_all/P03/bullet03")) != null) {
            ballet03.active = true;
            bShooter03 = ballet03.GetComponent<EnemyGun>();
            bShooter03.hasGeneration = true;
            bShooter03.generation = generation;
            bShooter03.hasLazerShooter = true;
        }
        if ((ballet04 = getObject("p_all/P05/bullet04")) != null) {
            ballet04.active = true;
            bShooter04 = ballet04.GetComponent<EnemyGun>();
            bShooter04.hasGeneration = true;
            bShooter04.generation = generation;
            bShooter04.hasLazerShooter = true;
        }
        if ((ballet05 = getObject("p_all/P02/bullet05")) != null) {
            ballet05.active = true;
            bShooter05 = ballet05.GetComponent<EnemyGun>();
            bShooter05.hasGeneration = true;
            bShooter05.generation = generation;
            bShooter05.hasLazerShooter = true;
        }
        if ((ballet06 = getObject("p_all/P01/bullet06")) != null) {
            ballet06.active = true;
            bShooter06 = ballet06.GetComponent<EnemyGun>();
            bShooter06.hasGeneration = true;
            bShooter06.generation = generation;
            bShooter06.hasLazerShooter = true;
        }

        // The laser gun sits directly under p_all rather than in a numbered part, and it is the
        // only shooter used by the fast-laser attack.
        if ((lazer01 = getObject("p_all/laser01")) != null) {
            lazer01.active = true;
            lShooter01 = lazer01.GetComponent<EnemyGun>();
            lShooter01.hasGeneration = true;
            lShooter01.generation = generation;
            lShooter01.hasLazerShooter = true;
        }
    }
    protected override void onDeath()
    {
        // The guns are cleared before base.onDeath, so their shots are gone by the time the base
        // death handling runs. A gun the model lacks stays unset and is skipped.
        bShooter01?.clearShooter();
        bShooter02?.clearShooter();
        bShooter03?.clearShooter();
        bShooter04?.clearShooter();
        bShooter05?.clearShooter();
        bShooter06?.clearShooter();
        lShooter01?.clearShooter();
        base.onDeath();
    }
    /// <summary>
    /// Searches enemyFighterTransform for the path under "all/" and returns null when nothing
    /// matches, which lets the constructor skip guns the model lacks.
    /// </summary>
    private GameObject getObject(string name)
    {
        Transform tr = enemyFighterTransform.Find("all/" + name);
        if (tr != null) {
            return tr.gameObject;
        }
        return null;
    }
	
    public override bool off ()
    {
        return base.off ();
    }
    /// <summary>
    /// Runs one tick. Base movement runs first whenever status is set, and the boss's own states
    /// run only outside the death condition, so a dying boss keeps moving but stops attacking.
    /// </summary>
    public override void move (float tp)
    {
        if (!status) {
            return;
        }
        
        // Captured before base.move, so it holds the position from the start of this tick.
        Vector3 gpos = enemyFighterTransform.position;
        
        base.move (tp);

        if (healthMode == Enemy.Condition.Death) {
            return;
        }
        switch (state)
        {
        // The first call only switches to EnterMove, so the entry check starts on the second tick.
        case State.EnterTheStage:
            state = State.EnterMove;
            break;
        case State.EnterMove:
            if (enemyFighterTransform != null) {
                gpos.x += enterMove.x * tp;
                gpos.y = 0;
                gpos.z += enterMove.y * tp;
                // Entry ends on this.pos.y reaching enemyPosY, not on the local gpos, so the base
                // movement set up by setMove decides when battle starts.
                if (this.pos.y <= enemyPosY) {
                    state = State.StartBattle;
                }
            }
            break;
        // Starts an endless Lissajous drift (infinite duration) and picks the first chain.
        // Random.Range with ints excludes its upper bound, hence the + 1, giving AttackA, AttackB
        // or AttackC at one chance in three each.
        case State.StartBattle:
            ready = false;
            addLissajousMove(0, float.PositiveInfinity, 0.01f, 0.6f, 3.0f, 0);
            state = (State) Random.Range((int)State.AttackA, (int)State.AttackC + 1);
            break;
        // Reached at the end of every chain. The countdown uses the 150 each chain leaves in
        // attackWait, so with tp at 1 per tick the boss pauses 150 ticks before the next random
        // pick.
        case State.Idle:
            attackWait -= tp;
            if (attackWait <= 0) {
                state = (State)Random.Range((int)State.AttackA, (int)State.AttackC + 1);
            }
            break;
        // Chain A runs a guard animation with one bee attack, then the fast laser (AAttackC), then
        // the whip (AttackA1), then Idle.
        case State.AttackA:
            bossAnimation.Play("gurd01");
			state = State.Guard01;
            break;
        // Waits for gurd01 to finish, then fires and holds gurd02 for 150 units of tp.
        case State.Guard01:
            if (!bossAnimation.IsPlaying("gurd01")) {
                attackWait = 150;
                attackBee(new IShooter[] { this });

                bossAnimation.Play("gurd02");
                state = State.Guard02;
            }
            break;
        case State.Guard02:
            attackWait -= tp;
            if (attackWait <= 0) {
                bossAnimation.Play("gurd03");
                state = State.Guard03;
            }
            break;
        case State.Guard03:
            if (!bossAnimation.IsPlaying("gurd03")) {
                attackWait = IdleWaitTime;
                bossAnimation.Play("idle");
                state = State.AttackA0;
            }
            break;

        // Chain B counts down whatever attackWait holds on entry, with no reset here. It then
        // fires the KakuKaku attack and moves on to the full laser (AAttackA) and the flower
        // attack (AttackB1).
        case State.AttackB:
            attackWait -= tp;
            if (attackWait <= 0) {
                attackWait = 150;
                state = State.AttackB0;
                attackKakuKaku(new IShooter[] { this });
            }
            break;

        // Chain C mirrors chain A's guard but fires the bee attack twice. It then continues to the
        // front missiles (AAttackA00) and the full laser from AAttackB before Idle.
        case State.AttackC:
            bossAnimation.Play("gurd01");
            state = State.Guard11;
            break;
        case State.Guard11:
            if (!bossAnimation.IsPlaying("gurd01")) {
                attackWait = 150;
                attackBee(new IShooter[] { this });
                attackBee(new IShooter[] { this });

                bossAnimation.Play("gurd02");
                state = State.Guard12;
            }
            break;
        case State.Guard12:
            attackWait -= tp;
            if (attackWait <= 0) {
                bossAnimation.Play("gurd03");
                state = State.Guard13;
            }
            break;
        case State.Guard13:
            if (!bossAnimation.IsPlaying("gurd03")) {
                attackWait = IdleWaitTime;
                bossAnimation.Play("idle");
                state = State.AttackC0;
            }
            break;
        // These pass-through states link the chains: A0 leads to the fast laser, B0 to the full
        // laser through AAttackA, C0 to the front missiles, and C1 to the full laser through
        // AAttackB.
        case State.AttackA0:
            state = State.AAttackC;
            break;
        case State.AttackC1:
            state = State.AAttackB;
            break;
        case State.AttackB0:
            state = State.AAttackA;
            break;
        case State.AttackC0:
            state = State.AAttackA00;
            break;

        case State.AAttackA00:
            bossAnimation.Play("atackA01");
            state = State.AAttackA100;
            break;
        // Polling IsPlaying makes the shots wait for the whole opening clip; the six bShooter guns
        // then fire the front missiles together.
        case State.AAttackA100:
            if (!bossAnimation.IsPlaying("atackA01")) {
                // AttackPauseTime sets how long atackA02 is held while the missiles fly.
                attackWait = AttackPauseTime;
                attackMissileFront(new IShooter[] { bShooter01, bShooter02, bShooter03, bShooter04, bShooter05, bShooter06 });
                bossAnimation.Play("atackA02");
                state = State.AAttackA200;
            }
            break;
        case State.AAttackA200:
            attackWait -= tp;
            if (attackWait <= 0) {
                bossAnimation.Play("atackA03");
                state = State.AAttackA300;
            }
            break;
        // Leads to AttackC1, which hands off to the second half of chain C.
        case State.AAttackA300:
            if (!bossAnimation.IsPlaying("atackA03")) {
                attackWait = IdleWaitTime;
                bossAnimation.Play("idle");
                state = State.AttackC1;
            }
            break;

        // Finishes chain A: counts down the 150 set in AAttackC3, fires the whip, and re-arms 150
        // for Idle.
        case State.AttackA1:
            attackWait -= tp;
            if (attackWait <= 0) {
                attackWait = 150;
                state = State.Idle;
                attackWhip4(new IShooter[] { this });
            }
            break;
        // Finishes chain B: counts down the IdleWaitTime set in AAttackA3, then fires the flower
        // attack and re-arms 150 for Idle.
        case State.AttackB1:
            attackWait -= tp;
            if (attackWait <= 0) {
                attackWait = 150;
                state = State.Idle;
                attackFlower4(new IShooter[] { this });
            }
            break;


        case State.AAttackA:
            bossAnimation.Play("atackA01");
            state = State.AAttackA1;
            break;
        // Follows the same shape as the other laser steps: fire when the opening clip ends, hold
        // atackA02 for AttackPauseTime, then play the closing clip.
        case State.AAttackA1:
            if (!bossAnimation.IsPlaying("atackA01")) {
                attackWait = AttackPauseTime;
                attackFullLazer(new IShooter[] { bShooter01, bShooter02, bShooter03, bShooter04, bShooter05, bShooter06 });
                bossAnimation.Play("atackA02");
                state = State.AAttackA2;
            }
            break;
        case State.AAttackA2:
            attackWait -= tp;
            if (attackWait <= 0) {
                bossAnimation.Play("atackA03");
                state = State.AAttackA3;
            }
            break;
        case State.AAttackA3:
            if (!bossAnimation.IsPlaying("atackA03")) {
                attackWait = IdleWaitTime;
                bossAnimation.Play("idle");
                state = State.AttackB1;
            }
            break;

        case State.AAttackB:
            bossAnimation.Play("atackB01");
            state = State.AAttackB1;
            break;
        case State.AAttackB1:
            if (!bossAnimation.IsPlaying("atackB01")) {
                attackWait = AttackPauseTime;
                attackFullLazer(new IShooter[] { bShooter01, bShooter02, bShooter03, bShooter04, bShooter05, bShooter06 });
                bossAnimation.Play("atackB02");
                state = State.AAttackB2;
            }
            break;
        case State.AAttackB2:
            attackWait -= tp;
            if (attackWait <= 0) {
                bossAnimation.Play("atackB03");
                state = State.AAttackB3;
            }
            break;
        // Ends chain C; unlike the other closings, it goes straight to Idle with 150 already set.
        case State.AAttackB3:
            if (!bossAnimation.IsPlaying("atackB03")) {
                attackWait = 150;
                bossAnimation.Play("idle");
                state = State.Idle;
            }
            break;

        case State.AAttackB0:
            bossAnimation.Play("atackB01");
            state = State.AAttackB01;
            break;
        case State.AAttackB01:
            if (!bossAnimation.IsPlaying("atackB01")) {
                attackWait = AttackPauseTime;
                attackMissile(new IShooter[] { bShooter01, bShooter02, bShooter03, bShooter04, bShooter05, bShooter06 });
                bossAnimation.Play("atackB02");
                state = State.AAttackB02;
            }
            break;
        case State.AAttackB02:
            attackWait -= tp;
            if (attackWait <= 0) {
                bossAnimation.Play("atackB03");
                state = State.AAttackB03;
            }
            break;
        case State.AAttackB03:
            if (!bossAnimation.IsPlaying("atackB03")) {
                attackWait = 150;
                bossAnimation.Play("idle");
                state = State.AttackC1;
            }
            break;

        case State.AAttackC:
            bossAnimation.Play("atackC01");
            state = State.AAttackC1;
            break;
        // Only lShooter01 fires here, in contrast to the six guns used by the other laser and
        // missile steps.
        case State.AAttackC1:
            if (!bossAnimation.IsPlaying("atackC01")) {
                attackWait = AttackPauseTime;
                attackFastLazer(new IShooter[] { lShooter01 });
                bossAnimation.Play("atackC02");
                state = State.AAttackC2;
            }
            break;
        case State.AAttackC2:
            attackWait -= tp;
            if (attackWait <= 0) {
                bossAnimation.Play("atackC03");
                state = State.AAttackC3;
            }
            break;
        case State.AAttackC3:
            if (!bossAnimation.IsPlaying("atackC03")) {
                attackWait = 150;
                bossAnimation.Play("idle");
                state = State.AttackA1;
            }
            break;

        // Unlisted states such as None, AttackWait and End do nothing here, so the boss would stay
        // in them.
        default:
			break;
		}
		
    }
}
