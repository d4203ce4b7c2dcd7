/*
 * Owns a fixed pool of enemy bullets, created once by init and reused afterwards, so init must run
 * before any other call. Spawns search the pool round-robin from lookNum, the slot after the last
 * one handed out, take the first inactive bullet and raise Main.bulletCount. When every slot is
 * busy they return false and nothing appears. Bullets carry a generation tag so that one enemy's
 * shots can be cleared together, and addHoney turns a honey amount into a spread of chip bullets.
 */
using UnityEngine;

public static class BulletManager {
	private static Bullet[] bullets = null; 
	private static int lookNum;
	
	public static void init(GameObject parent,GameObject obj)
	{
		bullets = new Bullet[ParamState.bulletMaxNum];
		Transform trans = parent.transform;
		
		for(int k=0; k<ParamState.bulletMaxNum; k++){
			bullets[k] = new Bullet(obj,ParamState.bulletDepth);
			if((trans)!=null){
				bullets[k].gameObject.transform.parent = trans;
			}
		}
	}
	
	public static void clear()
	{
		for(int k=0; k<ParamState.bulletMaxNum; k++){
			bullets[k].off();
		}
		// Set to 0 directly instead of relying on the decrements made by each off call.
		Main.bulletCount = 0;
	}
	
	public static void update(float tp)
	{
		for(int k=0; k<ParamState.bulletMaxNum; k++){
			bullets[k].move(tp);
		}
		
	}
	public static bool add(SpriteManager.SpriteSet sp,float x,float y,float angle,float angleRate,float speed,float speedRate)
	{
		// The enum member's name becomes the sprite name; generation -1 ties the bullet to no
		// enemy.
		return add(System.Enum.GetName(typeof(SpriteManager.SpriteSet),(int)sp), -1, x,y,angle,angleRate,speed,speedRate);
	}
	private static bool addHoneySub(string bulletName,float honey,
		                                int chipCount,float radius,
		                                float x, float y, float speed)
	{
		// Scatter grows with the chip count: 10 chips give (10 - 1) / 40 = 0.225 of radius on each
		// axis, and a single chip lands exactly on the spot.
		float nRadius = (chipCount - 1) / 40.0f;
		x += Random.Range ( -(radius * nRadius), radius * nRadius);
		y += Random.Range ( -(radius * nRadius), radius * nRadius);
		
		for (int k = 0; k < ParamState.bulletMaxNum; k++) {
			int num = (k + lookNum) % ParamState.bulletMaxNum;	//大体2回で見つかるかな
			
			if (!bullets [num].status) {
				bullets [num].generation = -1;
				bullets [num].setSpriteInfo (bulletName);
				// Fixed angle of 0.75 turns, with the speed jittered by plus or minus 20 percent.
				bullets [num].setAttribute (0.75f, speed*Random.Range(0.8f,1.2f));
				bullets [num].set (Sprite.Behavior.None, x, y, ParamState.bulletDepth, 0, 0);
				// The chip's honey value travels in rotationSpeed and is added to Main.honey when
				// the player collects it.
				bullets [num].rotationSpeed = honey;
				
				lookNum = (num + 1) % ParamState.bulletMaxNum;
				Main.bulletCount++;
				return true;
			}
		}
		return false;
		
	}
	
	/// <summary>
	/// Splits honey into chips worth 10, 40, 160, 640, 2560 and 10240, using each base-4 digit
	/// above the units as a chip count and the last quotient as the 10240 count. Example: 1234
	/// gives raw 4 and counts 3, 2, 3, 1, 0, 0, so 4 + 30 + 80 + 480 + 640 = 1234 in 10 chips.
	/// </summary>
	public static void addHoney(int honey,float x, float y, float radius){
		float speed = 2f;
		int count = 0;
		int raw;
		// The remainder becomes one raw chip when there is any; the other remainders are never
		// negative for non-negative honey, so their tests pass.
		if((raw = honey%10) > 0){
			count++;
		}
		honey /= 10;
		int c0;
		if((c0 = honey%4) >= 0){
			count+= c0;
		}
		honey /= 4;
		int c1;
		if((c1 = honey%4) >= 0){
			count+= c1;
		}
		honey /= 4;
		int c2;
		if((c2 = honey%4) >= 0){
			count+= c2;
		}
		honey /= 4;
		int c3;
		if((c3 = honey%4) >= 0){
			count+= c3;
		}
		honey /= 4;
		int c4;
		if((c4 = honey%4) >= 0){
			count+= c4;
		}
		honey /= 4;
		int c5 = honey;
		count += c5;

		// Largest chips are placed first, so if the pool fills up, the smaller chips are the ones
		// that get no slot.
		for(int k=0;k<c5;k++){
			addHoneySub("honeyChip5",10240f,count,radius,x,y,speed);
		}
		for(int k=0;k<c4;k++){
			addHoneySub("honeyChip4",2560f,count,radius,x,y,speed);
		}
		for(int k=0;k<c3;k++){
			addHoneySub("honeyChip3",640f,count,radius,x,y,speed);
		}
		for(int k=0;k<c2;k++){
			addHoneySub("honeyChip2",160f,count,radius,x,y,speed);
		}
		for(int k=0;k<c1;k++){
			addHoneySub("honeyChip1",40f,count,radius,x,y,speed);
		}
		for(int k=0;k<c0;k++){
			addHoneySub("honeyChip0",10f,count,radius,x,y,speed);
		}
		if(raw > 0){
			addHoneySub("honeyChip0",raw,count,radius,x,y,speed);
		}
	}
	
	public static bool add(string bulletName,int generation, float x,float y,float angle,float angleRate,float speed,float speedRate)
	{
		for(int k=0; k<ParamState.bulletMaxNum; k++){
			int num = (k+lookNum)%ParamState.bulletMaxNum;	//大体2回で見つかるかな
			
			if(!bullets[num].status){
				bullets[num].generation = generation;
				bullets[num].setSpriteInfo(bulletName);
				bullets[num].setAttribute(angle,speed);
				bullets[num].set(Sprite.Behavior.None, x,y ,ParamState.bulletDepth,0,0);
				
				lookNum = (num+1)%ParamState.bulletMaxNum;
				Main.bulletCount++;
				return true;
			}
		}
		return false;
	}
	public static bool add(IEnemy eobj,bool advanceAngleFlag,string bulletName,int generation, float x,float y,float angle,float angleRate,float speed,float speedRate)
	{
		// Names that animaControl knows become plain bullets; any other name goes to
		// ShotManager.addLazer along with the enemy.
		if(SpriteManager.animaControl.ContainsKey(bulletName))
			return add(bulletName,generation,x,y,angle,angleRate,speed,speedRate);
		else
			return ShotManager.addLazer(eobj,advanceAngleFlag,bulletName,generation,x,y,ParamState.bulletDepth,angle,angleRate,
			                            speed,speedRate);
	}
	public static void killAll()
	{
		for(int k=0; k<ParamState.bulletMaxNum; k++){
			// Honey chips survive a full clear; every other bullet loses its generation and starts
			// its disappear sprite without leaving the pool.
			if(bullets[k].behavior != Sprite.Behavior.HoneyChip){
				bullets[k].generation = -1;
				bullets[k].disappear();
			}
		}
	}
	public static void killGeneration(int generation)
	{
		for(int k=0; k<ParamState.bulletMaxNum; k++){
			// Passing -1 also matches every untagged bullet, including honey chips.
			if(bullets[k].generation == generation){
				bullets[k].generation = -1;
				bullets[k].disappear();
			}
		}
	}
}
