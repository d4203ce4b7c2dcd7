/*
 * Drives one enemy sprite through its life: spawning a paired 3D model, steering it each frame,
 * taking hits, playing a timed death and removing itself. Each move call first advances the damage
 * or death countdown, then notifies laser listeners, then lets moveOne run the attached move
 * controllers and turn angle and speed into a velocity before the base sprite moves. The ready
 * flag stays true until setAttribute clears it, and while true it blocks damage and removal by
 * off. Damage and death share the dTimer countdown, so only one of those states runs at a time.
 * The move controllers are nested classes that each add their own change to the shared angle or
 * speed, so several can act on one enemy together.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using ex2D;
using ex2D.Detail;

public class Enemy : Sprite, IEnemy
{
    /// <summary>
    /// Frames, in the same units as tp, for which the enemy blinks after a non-lethal hit.
    /// </summary>
    protected const float DAMAGETIME = 15f;
    /// <summary>
    /// Frames, in tp units, that the death sprite and the falling 3D model play before off is
    /// called.
    /// </summary>
    protected const float DEATHTIME = 20f;

    /// <summary>
    /// None marks an enemy whose death has finished; bullet and the move controllers skip both None
    /// and Death.
    /// </summary>
    public enum Condition {None,Healthy, Damage, Death };

    private bool hasLazerShooter_;
    private bool hasGeneration_;

    protected float angleRate, speedRate;
    public GameObject enemyFighter;
    public Transform enemyFighterTransform;
    public EnemyFighter enemyFighterScript;
    protected Condition healthMode;
    /// <summary>
    /// Shared countdown for the Damage and Death states, reduced by tp in damageState or
    /// deathState.
    /// </summary>
    protected float dTimer;
    public DateTime dateTime, createTime;


    /// <summary>
    /// Every controller here runs each frame in insertion order; setMove and setSpeed append to it,
    /// and only clearMove empties it.
    /// </summary>
    private List<IMoveControler> moveControler;

    //------------値-------------
    //ready
    private bool ready_ = true;
    //generation
    private int generation_ = -1;
    //healthCount
    private float healthCount_ = 2f;
    //point
    private float point_ = 2f;
    //honeyPoint
    private float honeyPoint_ = 10;
    //------------値-------------

    //this works as a bool flag which present being lazered or not
    public event Action<bool, Vector3, float> lazerSlot;

    /// <summary>
    /// Spawns the given boss prefab as the 3D model and also publishes that instance through
    /// Main.bossInstantiate.
    /// </summary>
    public Enemy(GameObject obj,GameObject boss, float de) : base(true, obj, de)
    {
        moveControler = new List<IMoveControler>();

        ready = true;
        dateTime = createTime = DateTime.Now;
        colliderF = true;
        healthMode = Condition.Healthy;
        // The model starts at offPoint on both axes and is moved onto the sprite's projected
        // position by moveOne.
        Main.bossInstantiate = enemyFighter = GameObject.Instantiate(boss, new Vector3(offPoint, offPoint, ParamState.bulletDepth), Quaternion.identity) as GameObject;
        enemyFighterTransform = enemyFighter.transform;
        enemyFighterScript = enemyFighter.GetComponent<EnemyFighter>();
    }
    /// <summary>
    /// Looks up the model prefab by name in EnemyManager.enemyModel, so the name must be a key
    /// there.
    /// </summary>
    public Enemy(GameObject obj,string ename, float de) : base(true, obj, de)
    {
        moveControler = new List<IMoveControler>();

        ready = true;
        dateTime = createTime = DateTime.Now;
        colliderF = true;
        healthMode = Condition.Healthy;
        enemyFighter = GameObject.Instantiate(EnemyManager.enemyModel[ename], new Vector3(offPoint, offPoint, ParamState.bulletDepth), Quaternion.identity)as GameObject;
        enemyFighterTransform = enemyFighter.transform;
        enemyFighterScript = enemyFighter.GetComponent<EnemyFighter>();
    }
    /// <summary>
    /// Picks the model by cycling through the EnemyModels enum: with 3 models and totalEnemyCount
    /// 7, 7 % 3 = 1 selects the second enum name.
    /// </summary>
    public Enemy(GameObject obj,float de) : base(true, obj, de)
    {
        moveControler = new List<IMoveControler>();

        ready = true;
        dateTime = createTime = DateTime.Now;
        colliderF = true;
        healthMode = Condition.Healthy;
        // Only works if the enum's values run from 0 and each name is a key in enemyModel.
        string e=Enum.GetName(typeof(EnemyManager.EnemyModels), EnemyManager.totalEnemyCount % EnemyManager.enemyModel.Count);
        enemyFighter = GameObject.Instantiate(EnemyManager.enemyModel[e], new Vector3(offPoint, offPoint, ParamState.bulletDepth), Quaternion.identity)as GameObject;
        enemyFighterTransform = enemyFighter.transform;
        enemyFighterScript = enemyFighter.GetComponent<EnemyFighter>();
    }

    public bool ready
    {
        get { return ready_; }
        set { ready_ = value; }
    }
    public bool hasLazerShooter
    {
        get { return hasLazerShooter_; }
        set { hasLazerShooter_ = value; }
    }
    public bool hasGeneration
    {
        get { return hasGeneration_; }
        set { hasGeneration_ = value; }
    }

    public int generation
    {
        get { return generation_; }
        set { generation_ = value; }
    }
    public float healthCount
    {
        get { return healthCount_; }
        set { healthCount_ = value; }
    }
    public float point
    {
        get { return point_; }
        set { point_ = value; }
    }
    public float honeyPoint
    {
        get { return honeyPoint_; }
        set { honeyPoint_ = value; }
    }
    

    /// <summary>
    /// Bullets fire only while the enemy is Healthy or Damage; a dying or finished enemy stops
    /// shooting.
    /// </summary>
    public void bullet(float tp)
    {
        if (healthMode != Condition.Death && healthMode != Condition.None)
            bulletControl(tp);
    }
    /// <summary>
    /// Empty hook; subclasses put their firing pattern here.
    /// </summary>
    protected virtual void bulletControl(float tp){}

    /// <summary>
    /// Swaps to the disappear sprites and starts the DEATHTIME countdown that deathState uses to
    /// finish the death.
    /// </summary>
    protected virtual void setDeathState()
    {
        setSprite(disappearSpriteSet);
        dTimer = DEATHTIME;
        SoundManager.PlaySE("SE_032");
        EffectManager.play("FireSA", new Vector3(pos.x, pos.y, depth));
    }

    /// <summary>
    /// Stops the sprite and disables collisions before anything else, so later hits return false
    /// from onDamage.
    /// </summary>
    protected virtual void onDeath()
    {
        spd.x = spd.y = 0f;

        healthCount_ = 0;
        healthMode = Condition.Death;
        colliderF = false;
        setDeathState();
        Main.killEnemys++;
        // point is truncated to int, so a point of 2.9 scores 2.
        Main.score += (int)point;

        //敵は消滅したときハチミツを落とす
        BulletManager.addHoney((int)honeyPoint, pos.x, pos.y, spCollider_ * 4f);

        if (enemyFighterScript != null)
            enemyFighterScript.onDeath(true);
    }

    /// <summary>
    /// Returns false only when collisions are off, and true otherwise even when no damage is taken.
    /// Damage applies only to a non-ready Healthy enemy, so hits during the blink are ignored: with
    /// healthCount 2 and damage 1, the first hit blinks and a second hit after the blink kills.
    /// </summary>
    public bool onDamage(float damage = 1f)
    {
        if (!colliderF)
            return false;

        else if (!ready && healthMode == Condition.Healthy)
        {
            SoundManager.PlaySE("SE_031");
            if ((healthCount_ -= damage) <= 0)
                onDeath();
            else
            {
                healthMode = Condition.Damage;
                dTimer = DAMAGETIME;
            }
        }
        return true;
    }

    /// <summary>
    /// Blinks the model by toggling its damage look every 3 tp units: dTimer 14 gives 14/3 = 4,
    /// even, so on; dTimer 11 gives 3, odd, so off. When the timer runs out it returns to Healthy
    /// and clears the look.
    /// </summary>
    void damageState(float tp)
    {
        if ((dTimer -= tp) <= 0)
        {
            dTimer = 0;
            healthMode = Condition.Healthy;
            enemyFighterScript.onDamage(false);
        }else if ((int)(dTimer / 3) % 2 == 0)
        {
            enemyFighterScript.onDamage(true);
        }else enemyFighterScript.onDamage(false);
    }
    /// <summary>
    /// Once DEATHTIME has run out the enemy becomes None and is removed through off.
    /// </summary>
    void deathState(float tp)
    {
        if ((dTimer -= tp) <= 0)
        {
            dTimer = 0;
            healthMode = Condition.None;
            off();
        }
    }

    /// <summary>
    /// Order matters: the state timers advance before moveOne, so the death animation reads the
    /// already reduced dTimer.
    /// </summary>
    public override void move(float tp)
    {
        if (!status) return;

        //Healthy?
        if (healthMode == Condition.Damage)
        {
            damageState(tp);
        }
        else if (healthMode == Condition.Death)
            deathState(tp);

        //lazer
        if (lazerSlot != null)
        {
            if (healthMode == Condition.Death)
                lazerSlot(true, pos, getAngle());
            else lazerSlot(false, pos, getAngle());
        }        

        moveOne(tp);
        base.move(tp);

        if (!colliderF || ready)
            return;
    }

    /// <summary>
    /// Places the 3D model by projecting the sprite's position with Main.g2pMatrix and dividing by
    /// w, the usual perspective divide.
    /// </summary>
    protected virtual void moveOne(float tp)
    {
        //for 3d model
        if (enemyFighter != null)
        {
            if (healthMode == Condition.Death)
            {
                Vector3 ep = gameObjectTransform.position;
                // The shifted position is written back to the sprite, so the push in z adds up:
                // with tp 1 the steps are 1, 2, 3 and so on, and the model falls away faster each
                // frame.
                Vector4 t = new Vector4(ep.x, ep.y, ep.z + 1 * (DEATHTIME - dTimer), 1f);
                gameObjectTransform.position = t;

                t = Main.g2pMatrix * t;
                t *= 1.0f / t.w;
                enemyFighterTransform.position = t;
                enemyFighterTransform.Rotate(Vector3.up, 20 * tp);
                enemyFighterTransform.Rotate(Vector3.left, 10 * tp);
            }
            else
            {
                Vector3 ep0 = gameObjectTransform.position;
                // Projects at the player's depth, not the sprite's own z, so the model stays in
                // the player's plane.
                Vector4 ep = new Vector4(ep0.x, ep0.y, ParamState.playerDepth, 1);
                //行列計算
                Vector4 ep00 = (Main.g2pMatrix * ep);
                ep00 *= 1f / ep00.w;
                // Ground bosses are held at y 0 so they stay on the ground.
                if(this.behavior==Behavior.GroundBoss)ep00.y = 0;
                enemyFighterTransform.position = ep00;  

                 //回転角の計算
                Vector3 es = (gameObjectTransform.localToWorldMatrix * (gameObjectTransform.localPosition + Vector3.up * 10000));
                Vector4 esw = (Main.g2pMatrix * new Vector4(es.x, es.y, es.z, 1));
                esw *= 1f / esw.w;
                if (this.behavior == Behavior.GroundBoss) esw.y = 0;
                enemyFighterTransform.LookAt(esw, Vector3.up);
            }
        }

        if (healthMode != Condition.Death && healthMode != Condition.None)
        {
            // Controllers change angle and speed first, and velocity is rebuilt from them straight
            // after. angle is in turns: 0.25 gives cos 0 and sin 1, so spd becomes (0, speed)
            // before the x mirror.
            moveControler.ForEach(e => { e.moveOne(this, tp); });

            //大きさを調整
            spd.x = speed * Mathf.Cos(angle * Mathf.PI * 2f) * Main.mirror;
            spd.y = speed * Mathf.Sin(angle * Mathf.PI * 2f);
        }
    }

    //画面外に出たら戻っていいよ
    public override bool off()
    {
        // A ready enemy can't be removed; EnemyManager cleanup and the enemy count run only when
        // base.off reports the sprite went off.
        if (ready) return false;
        bool f;
        if (f = base.off())
        {
            Main.enemyCount--;
            UnityEngine.Object.Destroy(gameObject);
            //ゲームオブジェクトを削除
            EnemyManager.remove(this);
            if (enemyFighter != null)
            {
                UnityEngine.Object.Destroy(enemyFighter);
                enemyFighter = null;
            }
        }
        return f;
    }

    //パラメータ
    public void set(float tx, float ty)
    {
        // Keeps the current depth and starts with zero angle and speed and no behavior.
        base.set(Behavior.None, tx, ty, depth, 0f, 0f);
    }

    /// <summary>
    /// Restarts the clocks of the controllers already attached, then adds a SimpleMove that never
    /// ends. Each call adds one more, so rates from earlier calls keep adding up until clearMove.
    /// </summary>
    public void setMove(float tangle, float tangleRate, float tspeed, float tspeedRate)
    {
        moveControler.ForEach(e => { e.timeReset(); });
        // Calls the two-argument base overload, not the four-argument method below, so ready stays
        // as it is.
        setAttribute(tangle, tspeed);
        addSimpleMove(0f, float.PositiveInfinity, tangleRate, tspeedRate);
        status = true;
        renderer.enabled = true;
    }

    public void clearMove()
    {
        moveControler = new List<IMoveControler>();
    }

    /// <summary>
    /// Like setMove but keeps the angle and adds only a speed rate.
    /// </summary>
    public void setSpeed( float tspeed, float tspeedRate)
    {
        setSpeed(tspeed);
        addSimpleMove(0f, float.PositiveInfinity, 0, tspeedRate);
        status = true;
        renderer.enabled = true;
    }

    /// <summary>
    /// The usual way to launch an enemy: unlike setMove it clears ready, which lets the enemy take
    /// damage and be removed.
    /// </summary>
    public void setAttribute(float tangle, float tangleRate, float tspeed, float tspeedRate)
    {
        setMove(tangle, tangleRate, tspeed, tspeedRate);        
        ready = false;
    }

    // パラメーター変更系のCoreメソッド---------------------------------------

    //new Move Style

    private class LissajousMove : IMoveControler
    {
        private float angleRate_, speedRate_;

        public float angleRate { get { return angleRate_; } }
        public float speedRate { get { return speedRate_; } }

        float now, startTime, endTime;
        float innerAngle;
        float delta;
        float freq;
        float width;
        float offset;
        public LissajousMove(float startTime, float endTime, float delta, float freq, float width, float offset)
        {
            now = 0;
            setLissajousMove(startTime, endTime, delta, freq, width, offset);
        }

        public void timeReset()
        {
            now = 0;
        }
        public void moveOne(Enemy self, float tp)
        {
            now += tp;
            // Active only while startTime <= now <= endTime, measured from the last timeReset.
            if (now < startTime || now > endTime) return;

            // Heading, in turns, of the vector (cos of the base phase, width times cos of the
            // freq-scaled phase); offset is a phase in turns.
            float expectAngle = Mathf.Atan2(Mathf.Cos((now * Mathf.PI * delta * freq) + offset * Mathf.PI * 2) * width, (Mathf.Cos((now * Mathf.PI * delta) + offset * Mathf.PI * 2))) / Mathf.PI / 2;
            float dAngle = expectAngle - innerAngle;

            // innerAngle starts at 0 and is not cleared by timeReset, so the first active frame
            // adds the whole target heading.
            innerAngle = expectAngle;
            self.angle += dAngle;
        }

        public void setLissajousMove(float startTime, float endTime, float delta, float freq, float width, float offset)
        {
            this.startTime = startTime;
            this.endTime = endTime;
            this.delta = delta;
            this.freq = freq;
            this.width = width;
            this.offset = offset;
            innerAngle = 0;
        }
    }

    /// <summary>
    /// Sways the heading like a sine wave by adding the change in atan(width * cos(phase)) turned
    /// into turns, which stays within plus or minus 0.25. With width 1 and phase 0 the target is
    /// atan(1) = pi/4, that is 0.125 turn.
    /// </summary>
    private class SinMove : IMoveControler
    {
        private float angleRate_, speedRate_;

        public float angleRate { get { return angleRate_; } }
        public float speedRate { get { return speedRate_; } }

        float now, startTime, endTime;
        float innerAngle;
        float delta;
        float width;
        float offset;
        public SinMove(float startTime, float endTime, float delta, float width, float offset)
        {
            now = 0;
            setSinMove(startTime, endTime, delta, width, offset);
        }

        public void timeReset()
        {
            now = 0;
        }
        public void moveOne(Enemy self, float tp)
        {
            now += tp;
            if (now < startTime || now > endTime) return;

            float expectAngle = Mathf.Atan(Mathf.Cos((now * Mathf.PI * delta) + offset * Mathf.PI * 2)   * width)/Mathf.PI/2;
            float dAngle = expectAngle - innerAngle;
            
            innerAngle = expectAngle;
            self.angle += dAngle;
        }

        public void setSinMove(float startTime, float endTime, float delta, float width, float offset)
        {
            this.startTime = startTime;
            this.endTime = endTime;
            this.delta = delta;
            this.width = width;
            this.offset = offset;
            innerAngle = 0;
        }
    }

    /// <summary>
    /// Heading follows a trochoid-shaped curve. The x term, phase minus 2 sin(phase), keeps
    /// growing, so the swing gets smaller as time passes.
    /// </summary>
    private class TrochoidMove : IMoveControler
    {
        private float angleRate_, speedRate_;

        public float angleRate { get { return angleRate_; } }
        public float speedRate { get { return speedRate_; } }

        float now, startTime, endTime;
        float innerAngle;
        float delta;
        float width;
        float offset;
        public TrochoidMove( float startTime, float endTime, float delta, float width, float offset)
        {
            now = 0;
            setTrochoidMove(startTime, endTime, delta, width, offset);
        }

        public void timeReset()
        {
            now = 0;
        }
        public void moveOne(Enemy self, float tp)
        {
            now += tp;
            if (now < startTime || now > endTime) return;

            float expectAngle = Mathf.Atan2(Mathf.Cos(now * Mathf.PI * delta) * width, (now*Mathf.PI*delta) + offset * Mathf.PI * 2- 2*Mathf.Sin(now*Mathf.PI*delta + offset * Mathf.PI * 2))/ Mathf.PI / 2;
            float dAngle = expectAngle - innerAngle;

            innerAngle = expectAngle;
            self.angle += dAngle;
        }

        public void setTrochoidMove(float startTime,float endTime,float delta,float width,float offset)
        {
            this.startTime = startTime;
            this.endTime = endTime;
            this.delta = delta;
            this.width = width;
            this.offset = offset;
            innerAngle = 0;
        }
    }

    /// <summary>
    /// Changes angle and speed at a steady rate per tp unit inside its window. With an endTime of
    /// positive infinity it never stops, as in setMove.
    /// </summary>
    private class SimpleMove : IMoveControler
    {
        private float angleRate_, speedRate_;

        public float angleRate { get { return angleRate_; } }
        public float speedRate { get { return speedRate_; } }

        float now, startTime,endTime;
        public SimpleMove(float startTime, float endTime,float angleRate,float speedRate)
        {
            now = 0;
            setSimpleMove(startTime, endTime, angleRate, speedRate);
        }

        public void timeReset()
        {
            now = 0;
        }
        public void moveOne(Enemy self,float tp)
        {
            now += tp;
            if (now < startTime || now > endTime) return;
            self.angle += angleRate_ * tp;
            self.speed += speedRate_ * tp;
        }

        public void setSimpleMove(float startTime,float endTime,float angleRate,float speedRate)
        {
            this.startTime = startTime;
            this.endTime = endTime;
            this.angleRate_ = angleRate;
            this.speedRate_ = speedRate;
        }
    }

    /// <summary>
    /// Timing for every add method runs from the controller's own clock, counted from when it is
    /// added or last reset.
    /// </summary>
    public void addLissajousMove(float startTime, float endTime, float delta, float freq, float width, float offset)
    {
        moveControler.Add(new LissajousMove(startTime, endTime, delta, freq, width, offset));
    }
    public void addSinMove(float startTime, float endTime, float delta, float width, float offset)
    {
        moveControler.Add(new SinMove(startTime, endTime, delta, width, offset));
    }
    public void addTrochoidMove(float startTime, float endTime, float delta, float width, float offset)
    {
        moveControler.Add(new TrochoidMove(startTime, endTime, delta, width, offset));
    }
    public void addSimpleMove(float startTime,float endTime,float angleRate,float speedRate)
    {
        moveControler.Add(new SimpleMove(startTime, endTime, angleRate, speedRate));
    }

    
    /// <summary>
    /// The explicit IEnemy members below pass straight through to the inherited Sprite members.
    /// </summary>
    float IEnemy.getAngle()
    {
        return getAngle();
    }
    bool IEnemy.colliderF
    {
        get { return colliderF; }
        set { colliderF = value; }
    }

    bool IEnemy.status
    {
        get { return status; }
        set { status = value; }
    }

    float IEnemy.spCollider
    {
        get { return spCollider; }
        set { spCollider = value; }
    }

    Vector2 IEnemy.pos
    {
        get { return pos; }
        set { pos = value; }
    }

    /// <summary>
    /// Contract for the move controllers: moveOne gets the enemy and the frame step and changes its
    /// angle or speed, and timeReset restarts the controller's own clock.
    /// </summary>
    private interface IMoveControler
    {
        float angleRate { get; }
        float speedRate { get; }
        void timeReset();
        void moveOne(Enemy self,float tp);
    }
}
