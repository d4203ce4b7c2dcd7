/*
 * Places one of several player gun objects and fires from it according to Main.shotNum, whose
 * value mod 15 picks a mode (normal, wide, lazer/homing) and whose value mod 5 picks a level. When
 * Main.shotNum changes, Update reconfigures the gun from the static tables, which are indexed as
 * [level, gunNum] or by gunNum alone, and releases any held lazerSlot. On each active frame it
 * advances the frame counters and converts the muzzle position and the gun's local up axis through
 * Main.p2gMatrix. It then asks ShotManager for a shot, homing shot or lazer once the counter
 * passes that mode's interval. Angles handed on are in turns, that is degrees divided by 360.
 */
using UnityEngine;

public class AGun : Gun {
	/// <summary>
	/// Column index into every gun table; the normal tables have only 7 columns, so higher numbers
	/// are switched off there, while the wide and lazer position tables have 13.
	/// </summary>
	[SerializeField] private  int gunNum;	//どっち？
	[SerializeField] private bool sactive;	//ショットを撃つ時かどうか

	private const SpriteManager.SpriteSet W1 = SpriteManager.SpriteSet.shotW1;
	private const SpriteManager.SpriteSet W2 = SpriteManager.SpriteSet.shotW2;
	private const SpriteManager.LazerSet L1 = SpriteManager.LazerSet.lazer00Mid;
	private const SpriteManager.LazerSet L2 = SpriteManager.LazerSet.lazer01Mid;

	/// <summary>
	/// Starts at -1 so that a first Main.shotNum of 0 or more is seen as a change.
	/// </summary>
	private int shotNum = -1;	//前回のショットの種類

	//通常弾
	private static bool[,] normalGunEnable = new bool[,] {
		{	false,	true,	true,	false,	false,	false,	false},
		{	false,	true,	true,	false,	false,	false,	false},
		{	true,	true,	true,	false,	false,	false,	false},
		{	true,	true,	true,	true,	true,	false,	false},
		{	true,	true,	true,	true,	true,	true,	true},
	};
	/// <summary>
	/// Normal-mode sprite per gunNum: guns 0 to 2 use shotP1, guns 3 to 6 use shotP2.
	/// </summary>
	private static SpriteManager.SpriteSet[] normalGunSprite = new SpriteManager.SpriteSet[] {SpriteManager.SpriteSet.shotP1,SpriteManager.SpriteSet.shotP1,SpriteManager.SpriteSet.shotP1,SpriteManager.SpriteSet.shotP2,SpriteManager.SpriteSet.shotP2,SpriteManager.SpriteSet.shotP2,SpriteManager.SpriteSet.shotP2};
	private static Vector3[] normalGunPos = new Vector3[] {new Vector3(0f,57f,180f),new Vector3(-80f,57f,180f),new Vector3(80f,57f,180f),new Vector3(-160f,57f,180f),new Vector3(160f,57f,180f),new Vector3(-240f,57f,180f),new Vector3(240f,57f,180f)};
	/// <summary>
	/// Indexed by level, not by gun: level 0 fires every 4 frame units, higher levels every 2.
	/// </summary>
	private static float[] normalShotFrame = new float[] {4f,2f,2f,2f,2f};	//ショット間隔

	//広範囲弾
	private static bool[,] wideGunEnable = new bool[,] {
		{true,false,false	,false,false	,true,true	,false,false, false,false, false,false},
		{false,true,true	,false,false	,true,true	,false,false, false,false, false,false},
		{true,true,true		,false,false	,true,true	,false,false, false,false, false,false},
		{false,true,true	,true,true		,true,true	,true,true	, false,false, false,false},
		{true,true,true		,true,true		,true,true	,true,true	,	true,true, true,true},
	};
	/// <summary>
	/// Wide sprite per [level, gunNum]; an entry is only used when wideGunEnable allows that gun,
	/// because Update returns early for inactive guns.
	/// </summary>
	private static SpriteManager.SpriteSet[,] wideGunSprite = new SpriteManager.SpriteSet[,] {
		{W1,W1,W1,W1,W1,W1,W1,W1,W1,W1,W1, W2,W2},
		{W1,W1,W1,W1,W1,W2,W2,W1,W1,W1,W1, W2,W2},
		{W2,W1,W1,W1,W1,W2,W2,W1,W1,W1,W1, W2,W2},
		{W2,W2,W2,W1,W1,W2,W2,W2,W2,W1,W1, W2,W2},
		{W2,W2,W2,W1,W1,W2,W2,W2,W2,W2,W2, W2,W2},
	};
	private static Vector3[] wideGunPos = new Vector3[] {
		new Vector3(0,57,180),new Vector3(-80,57,180),new Vector3(80,57,180)
		,new Vector3(-120,57,180),new Vector3(120,57,180)
		,new Vector3(-140,57,180),new Vector3(140,57,180)
		,new Vector3(-160,57,180),new Vector3(160,57,180)
		,new Vector3(-180,57,180),new Vector3(180,57,180)
		,new Vector3(-200,57,180),new Vector3(200,57,180)
	};
	/// <summary>
	/// Pitch and yaw in degrees for the wide spread; the yaw widens from 0 to 35 as gunNum grows,
	/// and each negative x position gets the negative yaw.
	/// </summary>
	private static Vector2[] wideGunRot = new Vector2[] {
		new Vector2(90,0),new Vector2(90,0),new Vector2(90,0)
		,new Vector2(90,-10),new Vector2(90,10)
		,new Vector2(90,-20),new Vector2(90,20)
		,new Vector2(90,-25),new Vector2(90,25)
		,new Vector2(90,-30),new Vector2(90,30)
		,new Vector2(90,-35),new Vector2(90,35)
	};
	/// <summary>
	/// Frame units accumulated since the last reconfiguration; it drives the orbit of the outer
	/// normal guns.
	/// </summary>
	private float move = 0;
	/// <summary>
	/// Table position saved at setup; its x serves as the orbit radius and its z is kept while
	/// orbiting.
	/// </summary>
	private Vector3 firstPos;
	
	//バルカン弾
	private static bool[,] lazerGunEnable = new bool[,] {
		{true,false,false},
		{true,false,false},
		{true,true,true},
		{false,false,false},
		{true,true,true},
	};
	private static SpriteManager.LazerSet[,] lazerGunSprite = new SpriteManager.LazerSet[,] {
		{L1,L1,L1},
		{L2,L2,L2},
		{L2,L1,L1},
		{L2,L2,L2},
		{L2,L1,L1},
	};
	/// <summary>
	/// Guns 0 to 2 are the lazer muzzles; guns 3 to 12 are homing muzzles set at z -200 in a row
	/// from x -90 to 90.
	/// </summary>
	private static Vector3[] lazerGunPos = new Vector3[] {
		new Vector3(0,57,180),new Vector3(-160,57,180),new Vector3(160,57,180)
		,new Vector3(-90,57,-200),new Vector3(-70,57,-200),new Vector3(-50,57,-200),new Vector3(-30,57,-200),new Vector3(-10,57,-200)
			,new Vector3(10,57,-200),new Vector3(30,57,-200),new Vector3(50,57,-200),new Vector3(70,57,-200),new Vector3(90,57,-200),
	};
	/// <summary>
	/// Homing yaws step by 10 degrees from 225 down to 135 across guns 3 to 12, fanning the homing
	/// shots.
	/// </summary>
	private static Vector2[] lazerGunRot = new Vector2[] {
		new Vector2(90,0),new Vector2(90,0),new Vector2(90,0)
		,new Vector2(90,270-45),new Vector2(90,270-55),new Vector2(90,270-65),new Vector2(90,270-75),new Vector2(90,270-85)
		,new Vector2(90,270-95),new Vector2(90,270-105),new Vector2(90,270-115),new Vector2(90,270-125),new Vector2(90,270-135),
	};
	private static Vector2[] lazerGunRot2 = new Vector2[] {
		new Vector2(90,-10),new Vector2(90,10),
	};
	private SpriteManager.LazerSet lazer;

	//ホーミング弾
	private SpriteManager.SpriteSet sprite = SpriteManager.SpriteSet.shotP1;
	/// <summary>
	/// Frame units between shots; homing guns wait five times this.
	/// </summary>
	private float shotFrame = 2f;
	/// <summary>
	/// Frame units between new lazers, also loaded into deltaFrame at setup so the first lazer
	/// leaves as soon as deltaFrame grows past it.
	/// </summary>
	private float lazerShotFrame = 10f;

	// Use this for initialization
	void Start () {
		lazerSlot = null;
	}
	// Update is called once per frame
	void Update () {
		//撃っているかどうか
		if(!Main.shooting){
			// The held slot is handed the last muzzle position and angle with true before the gun
			// forgets it.
			if(lazerSlot != null){
				lazerSlot(true,oGunPosition,gunRot*Mathf.Rad2Deg/360f);
			}
			lazerSlot = null;
			return;
		}
		
		// Example: shotNum 12 gives t = 12 / 5 = 2 (lazer/homing) and num = 2; shotNum 17 gives t
		// = 2 / 5 = 0 (normal) and num = 2.
		int t = Main.shotNum%15/5;
		int num = Main.shotNum%5;
		if(shotNum != Main.shotNum){
			//ロケーションロックのリセット
			if(lazerSlot != null){
				lazerSlot(true,oGunPosition,gunRot*Mathf.Rad2Deg/360f);
			}
			lazerSlot = null;


			if(t == 0){// normal
				// The normal tables have 7 columns, so guns 7 and up stay silent in this mode.
				if(7 > gunNum){
					sactive = normalGunEnable[num,gunNum];
					gameObject.transform.localPosition = normalGunPos[gunNum];
					firstPos = normalGunPos[gunNum];
					Quaternion q = Quaternion.identity;
					q.eulerAngles = new Vector3(90f,0,0);
					gameObject.transform.localRotation = q;
					sprite = normalGunSprite[gunNum];
					shotFrame = normalShotFrame[num];
					// Preloading deltaFrame with the interval lets the first shot leave on the
					// next active frame instead of after a full wait.
					deltaFrame = shotFrame;
					move = 0;

				}else{
					sactive = false;
				}
			}else if(t==1){//wide
				sactive = wideGunEnable[num,gunNum];
				gameObject.transform.localPosition = wideGunPos[gunNum];
				firstPos = wideGunPos[gunNum];
				Quaternion q = Quaternion.identity;
				q.eulerAngles = new Vector3(wideGunRot[gunNum].x,wideGunRot[gunNum].y,0f);
				gameObject.transform.localRotation = q;
				sprite = wideGunSprite[num,gunNum];

				shotFrame = 2f;
				deltaFrame = shotFrame;
				move = 0;
				
			}else if(t==2){//lazer or homing
				shotFrame = 4;
				// Staggers the homing guns: gunNum 3 starts at 0 and gunNum 12 at 36, against a
				// homing interval of 20, so they do not all fire together. For lazer guns this
				// value is overwritten below.
				deltaFrame = shotFrame*(gunNum-3);
				gameObject.transform.localPosition = lazerGunPos[gunNum];
				firstPos = lazerGunPos[gunNum];
				Quaternion q = Quaternion.identity;
				q.eulerAngles = new Vector3(lazerGunRot[gunNum].x,lazerGunRot[gunNum].y,0f);
				gameObject.transform.localRotation = q;
				move = 0;
				
				if(3 > gunNum){//lazer
				
					sactive = lazerGunEnable[num,gunNum];
					lazer  = lazerGunSprite[num,gunNum];
					deltaFrame = lazerShotFrame;
					
					// At level 4 the two side lazers replace their table rotation with yaw -10 or
					// 10 from lazerGunRot2, indexed by gunNum - 1.
					if(num > 3 && gunNum<3 && gunNum>0){
						Quaternion qq = Quaternion.identity;
						qq.eulerAngles = new Vector3(lazerGunRot2[gunNum-1].x,lazerGunRot2[gunNum-1].y,0f);
						gameObject.transform.localRotation = qq;
					}
				}else{
					sprite = SpriteManager.SpriteSet.shotL1;
					// Homing guns fire only at levels 3 and 4; at level 3 lazerGunEnable turns all
					// three lazer guns off.
					if(num > 2){
						sactive = true;
					}else{
						sactive = false;
					}
				}
			}
			
		}
		// Recorded after the setup so the setup only runs when the number changes.
		shotNum = Main.shotNum;
		if(!sactive) return;

		//とりあえず弾を打ち出すまでの処理を並列に走らせます
		deltaFrame += Main.deltaFrameCount;
		move += Main.deltaFrameCount;

		//バルカンは回転
		if(t==0 && gunNum > 2){
			// Guns 3 to 6 orbit in the x-y plane at 10 degrees per frame unit; a negative
			// firstPos.x starts on the opposite side, e.g. gun 3 at move 9 sits at (0, -160).
			transform.localPosition = new Vector3(Mathf.Cos(Mathf.Deg2Rad*move*10f) *firstPos.x, Mathf.Sin(Mathf.Deg2Rad*move*10f) *firstPos.x,firstPos.z);
		}

		//北を0度角(右真ん中0&右画面上1),東を90度角とする(下真ん中-1&左0)
		//その角度方向に飛ばす

		//銃口座標
		Vector3 p = this.transform.position;
		// w = 1 marks a point so the matrix translation applies; dividing by w afterwards removes
		// any projective scale.
		pGunPosition = new Vector4(p.x,p.y,p.z, 1);
		oGunPosition = Main.p2gMatrix * pGunPosition;
		oGunPosition *= 1.0f / oGunPosition.w;
		
		//座標から向きベクトルを計算
		gunVector = Vector3.up;
		// Column 1 of localToWorldMatrix is the gun's local up axis in world space, which is the
		// firing direction.
		gunVector.x = this.transform.localToWorldMatrix.m01;
		gunVector.y = this.transform.localToWorldMatrix.m11;
		gunVector.z = this.transform.localToWorldMatrix.m21;	//点ならw
		// w = 0 makes the matrix treat the vector as a direction and ignore translation.
		gunVector.w = 0;
		gunVector = Main.p2gMatrix * gunVector;
		gunVectorN = gunVector.normalized;
		// Radians from atan2; every call below converts them to turns, e.g. pi / 2 becomes 90 /
		// 360 = 0.25.
		gunRot = Mathf.Atan2(gunVectorN.y, gunVectorN.x);

		if(t == 2){
			if(gunNum<3){
				if(lazerSlot != null){

					// While a slot is held, the gun feeds it the current muzzle position and angle
					// with false instead of creating another lazer.
					lazerSlot(false,oGunPosition,gunRot*Mathf.Rad2Deg/360f);
					
				}else if(deltaFrame > lazerShotFrame){

					deltaFrame -= lazerShotFrame;
					ShotManager.lazer(this,lazer,oGunPosition.x,oGunPosition.y,oGunPosition.z,gunRot*Mathf.Rad2Deg/360f,48f);

				}
			}else if(deltaFrame > shotFrame*5f){
				
				deltaFrame -= shotFrame*5f;
				ShotManager.homing(sprite,oGunPosition.x,oGunPosition.y,oGunPosition.z,gunRot*Mathf.Rad2Deg/360f,24f);
				
			}
		}else if(deltaFrame > shotFrame){
			
			// At most one shot per frame; subtracting the interval instead of zeroing carries
			// leftover time into the next shot.
			deltaFrame -= shotFrame;
			ShotManager.shot(sprite,oGunPosition.x,oGunPosition.y,oGunPosition.z,gunRot*Mathf.Rad2Deg/360f,24f);
			
		}
	}

}
