/*
 * Keeps fixed pools of Shot and Lazer objects and hands out free slots on request instead of
 * creating objects at run time. init builds both pools and must run before any other method,
 * because every method indexes into the arrays it fills. Each spawn method scans its pool
 * round-robin from a saved cursor and takes the first inactive slot. It then sets the sprite or
 * lazer data, the angle and speed, the behavior and the position, and moves the cursor past that
 * slot. Spawns add to Main.shotCount or Main.lazerCount, while update moves only the active
 * objects and clear switches everything off and zeroes both counters.
 */
using UnityEngine;

public static class ShotManager {

	/// <summary>
	/// Null until init runs.
	/// </summary>
	static Shot[] shots = null;
	/// <summary>
	/// Slot index where the next free-slot search starts; it is left one past the last slot handed
	/// out, so searches rotate through the pool rather than always reusing the lowest index.
	/// </summary>
	static int lookShotNum = 0;
	static int lookLazerNum;
	static Lazer[] lazers;
	
	/// <summary>
	/// Builds every Shot and Lazer up front from the given prototype objects, all at
	/// ParamState.shotDepth, and parents them under parent's transform so they sit together in the
	/// hierarchy.
	/// </summary>
	public static void init(GameObject parent, GameObject sobj, GameObject lobj){
		shots = new Shot[ParamState.shotMaxNum];
		lazers = new Lazer[ParamState.lazerMaxNum];
		Transform ptr = parent.transform;
		for (int i=0; i<ParamState.shotMaxNum; i++){
			shots[i] = new Shot(sobj, ParamState.shotDepth);
			if (ptr!=null){
				shots[i].gameObject.transform.parent = ptr;
			}
		}
		for (int i=0; i<ParamState.lazerMaxNum; i++){
			lazers[i] = new Lazer(lobj, ParamState.shotDepth);
			if (ptr!=null){
				lazers[i].gameObject.transform.parent = ptr;
			}
		}
	}
	
	
	/// <summary>
	/// Turns every pooled object off and zeroes the counters in Main, which the spawn methods
	/// otherwise only increment.
	/// </summary>
	public static void clear(){
		for (int i=0; i<ParamState.shotMaxNum; i++){
			shots[i].off();
		}
		Main.shotCount = 0;
		for (int i=0; i<ParamState.lazerMaxNum; i++){
			lazers[i].off();
		}
		Main.lazerCount = 0;
	}
	

	/// <summary>
	/// Advances only active objects, passing the frame step tp to each move.
	/// </summary>
	public static void update(float tp){
		for (int i=0; i<ParamState.shotMaxNum; i++){
			if (shots[i].status_) shots[i].move(tp);
		}
		for (int i=0; i<ParamState.lazerMaxNum; i++){
			if (lazers[i].state) lazers[i].move(tp);
		}
	}
	
	public static bool shot(SpriteManager.SpriteSet sp, float x, float y, float z, float angle, float speed){
		for (int i=0; i<ParamState.shotMaxNum; i++){
			// The search wraps around the pool: with shotMaxNum 4, lookShotNum 3, slot 3 busy and
			// slot 0 free, i=0 gives k=3 (busy), i=1 gives k=(1+3)%4=0, and the cursor becomes 1.
			int k = (i+lookShotNum)%ParamState.shotMaxNum;
			if (! shots[k].status_){
				shots[k].setSprite(sp);
				shots[k].setAttribute(angle, speed);
				shots[k].set(Sprite.Behavior.LookFirst, x, y, z);
				lookShotNum = (k+1)%ParamState.shotMaxNum;
				Main.shotCount++;
				return true;
			}
		} // for
		// Every slot is in use, so nothing is spawned and the caller gets false.
		return false;
	}

	/// <summary>
	/// Same search as shot, but the shot starts with the SlowLookEnemyAndGo behavior.
	/// </summary>
	public static bool homing(SpriteManager.SpriteSet sp, float x, float y, float z, float angle, float speed){
		for (int i=0; i<ParamState.shotMaxNum; i++){
			int k = (i+lookShotNum)%ParamState.shotMaxNum;
			if (! shots[k].status_){
				shots[k].setSprite(sp);
				shots[k].setAttribute(angle, speed);
				shots[k].set(Sprite.Behavior.SlowLookEnemyAndGo, x, y, z);
				lookShotNum = (k+1)%ParamState.shotMaxNum;
				Main.shotCount++;
				return true;
			}
		} // for
		return false;
	}


	/// <summary>
	/// Same round-robin search over the lazer pool with its own cursor, spawning with LookForward
	/// behavior and tied to gun.
	/// </summary>
	public static bool lazer(Gun gun, SpriteManager.LazerSet sp, float x, float y, float z, float angle, float speed){
		for (int i=0; i<ParamState.lazerMaxNum; i++){
			int k = (i+lookLazerNum)%ParamState.lazerMaxNum;
			if (!lazers[k].state){
				lazers[k].setLazer(sp);
				lazers[k].setAttribute(angle, speed);
				lazers[k].set(gun, Sprite.Behavior.LookForward, x, y, z);
				lookLazerNum = (k+1)%ParamState.lazerMaxNum;
				Main.lazerCount++;
				return true;
			} // if
		} // for
		return false;
	}
	
	/// <summary>
	/// Takes the behavior from the caller but always uses the shot00 sprite.
	/// </summary>
	public static bool addShot(Sprite.Behavior bh, float x, float y, float z, float angle, float angleRate, float speed, float speedRate){
		for (int i=0; i<ParamState.shotMaxNum; i++){
			int k = (i+lookShotNum)%ParamState.shotMaxNum;
			if (! shots[k].status_){
				shots[k].setSprite(SpriteManager.SpriteSet.shot00);
				shots[k].setAttribute(angle, speed);
				shots[k].set(bh, x, y, z);
				lookShotNum = (k+1)%ParamState.shotMaxNum;
				Main.shotCount++;
				return true;
			}
		} // for
		return false;
	}
	
	
	/// <summary>
	/// Same as addShot but always uses the shot20 sprite.
	/// </summary>
	public static bool addHoming(Sprite.Behavior bh, float x, float y, float z, float angle, float angleRate, float speed, float speedRate){
		for (int i=0; i<ParamState.shotMaxNum; i++){
			int k = (i+lookShotNum)%ParamState.shotMaxNum;
			if (! shots[k].status_){
				shots[k].setSprite(SpriteManager.SpriteSet.shot20);
				shots[k].setAttribute(angle, speed);
				shots[k].set(bh, x, y, z);
				lookShotNum = (k+1)%ParamState.shotMaxNum;
				Main.shotCount++;
				return true;
			}
		} // for
		return false;
	}

	/// <summary>
	/// Switches off every lazer tagged with generation and resets its tag to -1, so that lazer no
	/// longer matches that generation afterwards.
	/// </summary>
	public static void killGenerationLazer(int generation){
		for (int i=0; i<ParamState.lazerMaxNum; ++i){
			if (lazers[i].generation == generation){
				lazers[i].generation = -1;
				lazers[i].off();
			}
		}
	}

	/// <summary>
	/// Sets the lazer up from a name through setLazerInfo and records generation, so
	/// killGenerationLazer can later switch the whole group off together.
	/// </summary>
	public static bool addLazer(IEnemy eny, bool advanceAngleFlag, string lazerName, int generation, float x, float y, float z, float angle, float angleRate, float speed, float speedRate){
		for (int i=0; i<ParamState.lazerMaxNum; i++){
			int k = (i+lookLazerNum)%ParamState.lazerMaxNum;
			if (!lazers[k].state){
				lazers[k].generation = generation;
				lazers[k].setLazerInfo(lazerName);
				lazers[k].setAttribute(angle, speed);
				lazers[k].set(eny, advanceAngleFlag, Sprite.Behavior.None, x, y, z);
				lookLazerNum = (k+1)%ParamState.lazerMaxNum;
				Main.lazerCount++;
				return true;
			} // if
		} // for
		return false;
	} // addLazer()

	/// <summary>
	/// Overload for lazers fired from a gun, always using the lazer00Mid set.
	/// </summary>
	public static bool addLazer (Gun gun, Sprite.Behavior bh, float x, float y, float z, float angle, float angleRate, float speed, float speedRate){
		for (int i=0; i<ParamState.lazerMaxNum; i++){
			int k = (i+lookLazerNum)%ParamState.lazerMaxNum;
			if (!lazers[k].state){
				lazers[k].setLazer(SpriteManager.LazerSet.lazer00Mid);
				lazers[k].setAttribute(angle, speed);
				lazers[k].set(gun, bh, x, y, z);
				lookLazerNum = (k+1)%ParamState.lazerMaxNum;
				Main.lazerCount++;
				return true;
			} // if
		}
		return false;
	}
}
