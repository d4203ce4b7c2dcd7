/*
 * Enemy bullet: each move compares the squared distance to the player with spColliderCal, then
 * either collects a honey chip or kills the player.
 */
using UnityEngine;

public class Bullet : Sprite
{
	public int generation = -1;
	
	public Bullet(GameObject obj,float de):base(true,obj,de)
	{
	}
	
	public override void move(float tp)
	{
		if(!status_) return;
		base.move(tp);
		if(!colliderF_)return;
		float dx = oPlayerPosition.x - pos_.x;
		float dy = oPlayerPosition.y - pos_.y;
		float k2 = dx*dx + dy*dy;
		if(k2 < spColliderCal){
			if(behavior == Behavior.HoneyChip){
				SoundManager.PlaySE ("SE_018");
				EffectManager.playHoney ();
				Main.honey +=  (int)rotationSpeed;
				off ();
			}else{
				disappear();
				if(Player.colliderF){
					Player.playerScript.onDeath();
				}
			}
		}
	}
	public void disappear()
	{
		spd.x = spd.y = 0.0f;
		setSprite(disappearSpriteSet);
		// Clearing the collider flag stops the bullet hitting again while its disappear sprite
		// plays.
		colliderF_ = false;
	}
	
	public override bool off()
	{
		bool flag;
		if(flag = base.off()) Main.bulletCount--;
		return flag;
	}
}
