/*
 * A player projectile sprite. After base movement it tests circle overlap against each enemy. A
 * hit that projects outside screenArea ends the check for that frame. Otherwise it deals damage
 * chosen by sprite set, and if the enemy accepts, the shot stops, switches to its disappear sprite
 * and stops colliding. off() decrements Main.shotCount when the base removes it.
 */
using System;
using UnityEngine;

public class Shot : Sprite {
	protected DateTime date;
	
	public Shot( GameObject obj, float de )
		: base( true, obj, de )
	{ }
		
	public override void move( float tp ){
		if( !status_ ){ return; }
		
		base.move( tp );
		
		if( !colliderF_ ){ return; }
		
		float temp;
		foreach( IEnemy ie in EnemyManager.enemys ){
			Vector2 ePos = ie.pos;
			float x = ePos.x - pos_.x;
	        float y = ePos.y - pos_.y;
	        // Squared distance is compared with the squared sum of radii, so no square root is
	        // needed. For radii 5 and 10, a hit needs distance² < 225.
	        float distance = x * x + y * y;
	        float hit = spCollider_ + ie.spCollider;
	        
	        if( distance < hit * hit ){
				// Projected to the UI plane at the enemy depth. A point outside screenArea returns
				// from the method and skips all remaining enemies.
				Vector4 temp2 = Main.g2uMatrix * new Vector4( pos.x, pos.y, ParamState.enemyDepth, 1.0f );
				temp2 *= 1.0f / temp2.w;
				// 水平面内
				// 見切れると当らない
				if( temp2.x < ParamState.screenArea.xMin || temp2.x > ParamState.screenArea.xMax || temp2.y < ParamState.screenArea.yMin || temp2.y > ParamState.screenArea.yMax ){ return; }
				
				// For example, shotW1 deals 4 and any set not listed deals 1.
				switch( spriteSet ){
				case SpriteManager.SpriteSet.shotL1:
					temp = 40;
					break;
				case SpriteManager.SpriteSet.shotP1:
					temp = 2;
					break;
				case SpriteManager.SpriteSet.shotP2:
					temp = 3;
					break;
				case SpriteManager.SpriteSet.shotW1:
					temp = 4;
					break;
				case SpriteManager.SpriteSet.shotW2:
					temp = 3;
					break;
				default:
					temp = 1;
					break;
				}
				// Only an accepted hit stops the shot. Otherwise the loop goes on to the next
				// enemy.
				if( ie.onDamage( temp ) ){
					spd.x = spd.y = 0;
					setSprite( disappearSpriteSet ) ;
					colliderF_ = false;
					return;
				}
			}
		}
	}
		
	public override bool off(){
		bool flag;
		// Assigns and tests in one step, so the count drops only when base.off() returns true.
		if( flag = base.off() ){
			Main.shotCount--;
		}
		
		return flag;
	}
} // end public class
