/*
 * FortScript subclass whose Start fills the shared EnemyGun.playerTransform if it is not yet set,
 * takes its body from the child body_01, records the names of its animation states, and then
 * deactivates its own object.
 */
using UnityEngine;

public class TagameScript : FortScript
{
    private Transform enemyTransform;

    public override void onDeath()
    {
        Vector3 pos = gameObjectTransform.position;
        // The body's position is taken before base.onDeath runs, and the root is then moved to
        // that position.
        base.onDeath();

        enemyTransform.position = pos;
    }

    public override void Start()
    {
        if (EnemyGun.playerTransform == null)
        {
            EnemyGun.playerTransform =
                GameObject.Find("/player").GetComponent<Transform>();
        }

        enemyTransform = this.gameObject.GetComponent<Transform>();

        gameObjectTransform = enemyTransform.Find("body_01");

        gameObjectAnimation = this.gameObject.GetComponent<Animation>();
        if (gameObjectAnimation != null)
        {
            foreach (AnimationState animationState in gameObjectAnimation)
            {
                animaName.Add(animationState.name);
            }
        }

        this.gameObject.active = false;
    }
}
