/*
 * Runs one enemy's firing pattern as nested timers: after firstWait a wave begins, each wave fires
 * cycleCount volleys cycleWait apart, and waves repeat waveWait apart until waveCount reaches 0.
 * setBullet loads the pattern, then bulletControl is called every frame with the elapsed tp. Each
 * volley fans bullets through BulletManager.add, tagged with the parent's generation. A stage is
 * held idle by setting its threshold to positive infinity, which no elapsed time can reach.
 */
using UnityEngine;

public class EShooter
{
	private string bulletName = "bullet00";
	private float firstPosition = 20f;
	private float shotAngle = 0.75f;	//90°(真上)を0°とする360°ベースの角度が何周するか
	private float shotAngleRange;
	private float shotSpeed = 10f;
	
	private float waveWait = 0.5f;
	private float waveWaitCount = 0.5f;
	
	private float cycleWait = 0.5f;
	private float cycleWaitCount = 0.5f;
	
	private float shotAngleRate = 0.0f;
	private float shotSpeedRate = 0.0f;
	private float setSpeedRate = 1.0f;
	private float firstWait = 0f;
	
	private int waveCount = 1;
	private int cycle = 1;
	private int cycleCount = 1;

	private int rangeCount = 1;
	private int setCount = 1;

	private bool advanceAngleFlag = true;
	
	private float totalTime;
	private float cycleTime;
	private float createTime;
	private float waveTime;
	
	private float sAngle;
	private float sSpeed;
	
	public EShooter()
	{
		cycleTime = createTime = 0.0f;
		totalTime = 0.0f;
	}
	
	public void bulletControl(IEnemy parent, float tp)
	{
		shot(parent,tp);
	}
	
	public void setBullet(string bulletName,float firstPosition = 0f,bool lookForward = false,
	                      float shotAngle = 0f,float shotAngleRange = 1f, float shotAngleRate = 0f,
	                      float shotSpeed = 10f, float shotSpeedRate = 0f, float setSpeedRate = 0f,float firstWait = 0.0f,
	                      float cycleWait = float.PositiveInfinity, float waveWait = 1f,int rangeCount = 1,int setCount = 1,int cycleCount=1,int waveCount=1)
	{
		// Early stages thin the pattern: setCount 4 becomes (int)(4 * 0.5) + 1 = 3 before stage 5
		// and (int)3.2 + 1 = 4 before stage 10; the fan width is capped at 4 and 6.
		if(Main.stageNum < 5){
			setCount = (int)(setCount*0.5f) + 1;
			if(rangeCount > 4) rangeCount = 4;
		}else if(Main.stageNum < 10){
			setCount = (int)(setCount*0.8f) + 1;
			if(rangeCount > 6) rangeCount = 6;
		}
		
		this.bulletName = bulletName;
		this.firstPosition = firstPosition;
		this.advanceAngleFlag = lookForward;
		
		this.shotAngle = shotAngle;
		this.shotAngleRange = shotAngleRange;
		this.shotAngleRate = shotAngleRate;
		this.shotSpeed = shotSpeed * Main.bulletspeedRatio;
		
		this.shotSpeedRate = shotSpeedRate;
		this.setSpeedRate = setSpeedRate;
		this.firstWait = firstWait;
		this.cycleWait = cycleWait;
		this.waveWait = waveWait;
		this.rangeCount = rangeCount;
		this.setCount = setCount;
		this.cycleCount = cycleCount;
		this.waveCount = waveCount;
		
		// Both stages stay idle until shot sees totalTime reach firstWait; totalTime counts from
		// construction and is not reset here.
		cycleWaitCount = float.PositiveInfinity;
		waveWaitCount = float.PositiveInfinity;
		
		createTime = 0.0f;
	}
	
	private void singleShot(IEnemy parent,float angle,float speed){
		float pSpeed = speed;
		float pAngle = angle;
		float deltaAngle = 0.0f;
		int rc = rangeCount;
		if(rangeCount > 1){
			// The fan is centred on angle: 5 bullets over 0.5 turns start at angle - 0.25 with
			// steps of 0.125.
			pAngle = angle - shotAngleRange * 0.5f;
			deltaAngle = shotAngleRange/(rangeCount-1);
			// Near a full circle the last bullet would land on the first; e.g. range 1 with 8
			// bullets gives a step of 1/7 and rc = (int)6.98 + 1 = 7.
			if(shotAngleRange > 0.997f){
				rc = (int)(0.997f/deltaAngle) + 1;
			}
		}
		for(int sc = 0; sc < setCount; sc ++){
			for(int rc2 = 0; rc2 < rc; rc2 ++){
				float angle2 = pAngle + deltaAngle * rc2;
				// Angles are turns, so multiplying by 2 pi gives radians; bullets start
				// firstPosition away from the parent along their own direction.
				float x = Mathf.Cos(angle2 * 2 * Mathf.PI) * firstPosition + parent.pos.x;
				float y = Mathf.Sin(angle2 * 2 * Mathf.PI) * firstPosition + parent.pos.y;
				
				
				if(parent.hasLazerShooter){
					BulletManager.add(parent,advanceAngleFlag,bulletName,parent.generation,
					                  x , y, angle2,0,pSpeed,0);
				}else{
					BulletManager.add(null,advanceAngleFlag,bulletName,parent.generation,
					                  x , y, angle2,0,pSpeed,0);
				}
				
			}
			// Each repeated set is the same fan, faster by setSpeedRate.
			pSpeed += setSpeedRate;
		}
		
	}
	
	private void shot(IEnemy parent,float tp)
	{
		if(waveCount <= 0) return;
		
		// tp is scaled by 1000/30 into the units of every wait field.
		totalTime += tp * 1000.0f/30.0f;
		
		if(totalTime >= firstWait){
			waveTime = totalTime;
			waveWaitCount = 0.0f;
			cycleWaitCount = float.PositiveInfinity;
			// Setting firstWait to infinity makes this branch run only once.
			firstWait = float.PositiveInfinity;
		}
		
		float Wtime = totalTime - waveTime;
		
		if(Wtime >= waveWaitCount){
			waveWaitCount = float.PositiveInfinity;
			cycleTime = totalTime;
			// Starting a wave resets the volley counter, angle and speed; with lookForward the
			// parent's current angle is added once, at the start of the wave.
			cycle = cycleCount;
			cycleWaitCount = 0.0f;
			sAngle = shotAngle;
			if(advanceAngleFlag){
				sAngle += parent.getAngle(); 
			}
			sSpeed = shotSpeed;
		}
		
		float ctime = totalTime - cycleTime;

		if(ctime >= cycleWaitCount){
			cycleWaitCount = cycleWait;
			cycleTime = totalTime;

			// The volley that ends a wave still fires below, and the next wave is timed from this
			// moment.
			if(--cycle <= 0){	//waveチェック
				waveWaitCount = waveWait;
				waveCount--;
				waveTime = totalTime;
				cycleWaitCount = float.PositiveInfinity;
			}
			
			singleShot(parent,sAngle,sSpeed);
			
			sSpeed += shotSpeedRate;
			// The angle wraps modulo 1 turn; a negative sum stays negative because % keeps the
			// sign.
			sAngle = (sAngle + shotAngleRate)%1.0f;
			
			
		}
	}
}
