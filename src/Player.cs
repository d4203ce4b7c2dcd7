/*
 * Controls the player ship. Awake loads the model prefabs, and Start caches the static references,
 * subscribes touch delegates on a GUI sprite and records the initial UI position and camera
 * position. Each LateUpdate turns the primary finger's pixel delta into movement clamped to
 * moveArea. That movement shifts the game camera, the perspective camera and the UI-plane point
 * uPosition together. uPosition is then projected through Main's matrices into this transform and
 * onto playerFighter. LateUpdate also swaps the model by shot count, runs the death-fall and
 * respawn-blink timers and publishes positions to Sprite and Lazer. Nearly all state is static, so
 * the static methods act on whatever Start cached.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Player : MonoBehaviour {
	
	/// <summary>
	/// Death and Respawn are the modes that LateUpdate runs its timers for.
	/// </summary>
	public enum Condition
    {
		None,
		Healthy,
		Damage,
		Death,
		Respawn,
    }
	
	/// <summary>
	/// Ended is processed for one more LateUpdate and then reset to None.
	/// </summary>
	private enum Phase
	{
		None,
		Began,
		Moved,
		Ended,
	}
	
	/// <summary>
	/// Awake loads these names as prefabs under "Player/". Their order sets the indices 0–2 that
	/// LateUpdate selects by shot count.
	/// </summary>
	public enum PlayerModels
	{
		kuma01,
	    kuma02,
	    kuma03,
	}

	public DateTime 	  dateTime;
	public DateTime 	  createTime;
	
	protected static Condition     healthMode   = Condition.None;
	/// <summary>
	/// Timers count down by Time.deltaTime × 30, so DEATHTIME 20 lasts about 0.67 s and RESPAWNTIME
	/// 60 lasts 2 s.
	/// </summary>
	protected const  float         DAMAGETIME   = 15f        ;
	protected const  float         DEATHTIME    = 20f        ;
	protected const  float         RESPAWNTIME  = 60f        ;
	protected static float         dTimer       = 0f         ;
	/// <summary>
	/// The dTimer value at the last blink toggle during respawn.
	/// </summary>
	protected static float         dTimerBack   = 0f         ;
	protected static bool          respawnFlash = false      ;
	protected static int           respawnSecondFrame = 2    ;
	
	public  static GameObject      player;
	public  static Player          playerScript;
	public  static Transform       playerTransform;
	public  static GameObject      playerFighter;
	public  static Quaternion      pFighterFirstRot;
	
	/// <summary>
	/// A screen-pixel rect copied from the move-area sprite's touchFrame. It clamps the ship's
	/// screen position in playerMove and LateUpdate.
	/// </summary>
	private static Rect            moveArea;
	private static Vector3         firstPos;
	private static Quaternion      firstRot;
	                               
	/// <summary>
	/// Perspective-camera units per pixel of movement, measured in setPlayerPosition.
	/// </summary>
	public  static Vector2         pSize;
	public  static Vector2         vSize;
	/// <summary>
	/// Equals (vSize − 1) / vSize, for example 0.333/1.333 = 0.25 for x and 0.25/1.25 = 0.2 for y.
	/// This is the game-camera shift per pixel moved.
	/// </summary>
	public  static Vector2         tSize;
	                               
	public  static Vector4         gPosition;
	/// <summary>
	/// The ship's point on the UI plane. It is the source that gPosition and pPosition are
	/// projected from each frame.
	/// </summary>
	public  static Vector4         uPosition;
	/// <summary>
	/// Captured in Start after setPlayerPosition has run; initPlayerPosition restores uPosition to
	/// it.
	/// </summary>
	public  static Vector4         firstUPos;
	public  static Vector4         pPosition;
	                               
	public  static Vector2         lastPosition;
	public  static Vector2         touchPosition;
	public  static ITouchEvent     playerControl;
	/// <summary>
	/// The fingerId of the touch that steers. A second finger only has its phase tracked.
	/// </summary>
	private        int             touchID;
	private        Player.Phase    secondTouchPhase;
	private        int             secondTouchID;
	
	                               
	private        static Phase    touchPhase = Phase.None;
	
	protected static bool          DeadFlag        = false        ;
	/// <summary>
	/// Set by the touch handlers, copied to Main.shooting and cleared in each LateUpdate.
	/// Main.shooting is therefore true only in frames that had a began or moved touch.
	/// </summary>
	protected static bool          shooting        = false        ;
	public    static bool          colliderF       = true         ;
	public    static float         spCollider      = 5.0f         ;
	
	/// <summary>
	/// 操作boxの表示/非表示を切り替える
	/// </summary>
	[SerializeField]
	private static bool              showControlRect = false;



	
	/// <summary>
	/// プレイヤーモデル格納配列
	/// </summary>
	public static List<GameObject> playerModel = new List<GameObject>();

	/// <summary>
	/// プレイヤーモデルの名称を取得する
	/// </summary>
	/// <value>The player names.</value>
	public static string[]         playerNames      = Enum.GetNames(typeof(PlayerModels));
	
	/// <summary>
	/// プレイヤーフアイターの熊着ぐるみの数を初期化
	/// </summary>
	public static int              playerFighterNum = -1;
	
	/// <summary>
	/// 現在のプレイヤーフアイター熊着ぐるみ格納オブジェクト
	/// </summary>
	public static GameObject       playerFighterModel = null;



	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake()
   {
		// Only prefabs that load are added, so list indices follow PlayerModels only when all
		// three load.
		foreach (string fn in Enum.GetNames( typeof( PlayerModels ) ))
		{
			GameObject model = Resources.Load( "Player/" + fn ) as GameObject;
			
			if (model != null)
			{
				playerModel.Add(model);
			}
		}
	}
	
	
	public static void initMoveArea(){
		GameObject ref_control = GUIManager.GetPlayerMoveArea();
		// Shows the rect only when showControlRect is set. The sprite's own events are turned off;
		// it serves only as the clamp rect.
		ref_control.GetComponent<MeshRenderer>().enabled = showControlRect;
		
		ITouchEvent pControl = ref_control.GetComponent<SpriteEvent>();
		pControl.activeEvent = false;
		moveArea = pControl.touchFrame;
	}

	
	public static void initControlBTN()
    {
		ITouchEvent bombButton = GameObject.Find( "/GUIGroup2/Face/bombBTN" ).GetComponent<SpriteEvent>();
		// Subscribes Main.shootBomb only when there is no began handler, so repeated calls do not
		// stack handlers.
		if( !bombButton.haveTouchBegan() ){
            bombButton.onTouchBegan += Main.shootBomb;
		}
	}
	
    /// <summary>
    /// 自機の位置を初期化!!
    /// </summary>
	public static void initPlayerPosition(){
		// Restores the UI position and resets both cameras before the zero move below.
		uPosition = firstUPos;
		
		// カメラ
		Main.gameCameraObject.transform.position = firstPos;
		Main.persCameraObject.transform.localPosition = new Vector3( 0, 0, 0 );
		
		// A zero move still runs the clamp. If the restored point lies outside moveArea, it is
		// pulled onto the nearest edge and the cameras shift with it.
		playerMove( new Vector2( 0, 0 ) );
		
		healthMode = Player.Condition.None;
		DeadFlag = false;
		respawnFlash = true;
		respawnSecondFrame = 2;
		
		DeadFlag = false;
		
		// Ends in Respawn so that LateUpdate runs the blink; respawn sets the timer.
		healthMode = Player.Condition.Respawn;
		
		uPosition = firstUPos;
		// UI → game → perspective, with division by w to get the projected point.
		Vector4 temp = Main.g2pMatrix * Main.u2gMatrix * uPosition;
		temp *= 1.0f / temp.w;
		playerFighter.transform.position = temp;
		
		Quaternion quaternion00 = Quaternion.identity;
        quaternion00.eulerAngles = new Vector3(270, 0, 0);
        playerFighter.transform.localRotation = quaternion00;
	}
	
	/// <summary>
	/// 自機の位置の設定
	/// </summary>
	public void setPlayerPosition(){
		// Measures pSize and re-centres the game camera on the ship. It also records the projected
		// depths that ParamState shares with bullets and enemies.
		if( playerFighter == null ){ return; }
		
		// sikaku
		vSize = ParamState.vSize;
		tSize.x = ( 1/vSize.x ) * ( vSize.x - 1 );
		tSize.y = ( 1/vSize.y ) * ( vSize.y - 1 );
		
		// ゲーム平面座標
		//--------------------
		// ビューポート高さ取得
		// 中心を原点(0,0)となるように、ここは左、上が-値
		Vector4 temp = new Vector4( playerFighter.transform.localPosition.x, playerFighter.transform.localPosition.y, playerFighter.transform.localPosition.z, 1.0f );
		// pSize is found by projecting the ship's local position and a point one unit along local
		// x into the game plane. tSize divided by their distance gives the perspective units per
		// pixel.
		temp = Main.p2gMatrix * Main.persCamera.transform.localToWorldMatrix * temp;
		temp *= 1.0f / temp.w;
		
		Vector4 temp2 = new Vector4( playerFighter.transform.localPosition.x + 1.0f, playerFighter.transform.localPosition.y, playerFighter.transform.localPosition.z, 1.0f );
		temp2 = Main.p2gMatrix * Main.persCamera.transform.localToWorldMatrix * temp2;
		temp2 *= 1.0f / temp2.w;
		
		temp -= temp2;
		temp.w = 0;
		
		pSize.x = tSize.x / ( temp.magnitude );
		
		temp   = new Vector4( playerFighter.transform.localPosition.x, playerFighter.transform.localPosition.y, playerFighter.transform.localPosition.z, 1.0f );
		temp   = Main.p2gMatrix * Main.persCamera.transform.localToWorldMatrix * temp;
		temp  *= 1.0f / temp.w;
		
		// The y scale uses a 3.4-unit offset along local z instead of y.
		temp2  = new Vector4( playerFighter.transform.localPosition.x, playerFighter.transform.localPosition.y, playerFighter.transform.localPosition.z + 3.4f, 1.0f );
		temp2  = Main.p2gMatrix * Main.persCamera.transform.localToWorldMatrix * temp2;
		temp2 *= 1.0f / temp2.w;
		
		temp  -= temp2;
		temp.w = 0.0f;
		
		pSize.y = tSize.y / ( temp.magnitude );
		//--------------------

		pPosition = playerFighter.transform.localPosition;
		
		//ゲーム平面
		temp = new Vector4( pPosition.x, pPosition.y, pPosition.z, 1.0f );
		
		temp = Main.p2gMatrix * playerFighter.transform.parent.transform.localToWorldMatrix * temp;
		temp *= 1.0f / temp.w;

		ParamState.playerDepth = temp.z;
		//ゲーム平面中心
		temp2 = new Vector4( 0.0f, 0.0f, pPosition.z, 1.0f );
		
		temp2 = Main.p2gMatrix * playerFighter.transform.parent.transform.localToWorldMatrix * temp2;
		temp2 *= 1.0f / temp2.w;
		
		//差分
		//ゲーム平面上のベクトル
		Vector4 diff = temp - temp2;
		
		//ゲーム平面
		Vector3 v = Main.gameCameraObject.transform.position;
		// Moves the game camera by the ship's offset from the plane centre, scaled by tSize.
		// UpdateMatrix must follow so that the projections below use the new camera.
		v.x += diff.x * tSize.x;
		v.y += diff.y * tSize.y;
		// z位置は変わらず
		Main.gameCameraObject.transform.position = v;
		
		Main.UpdateMatrix();
		
		//自機移動(追従)
		//ローカル
		temp = new Vector4( pPosition.x, pPosition.y, pPosition.z, 1.0f );
		
		temp = Main.p2gMatrix * playerFighter.transform.parent.transform.localToWorldMatrix * temp;
		temp *= 1.0f / temp.w;
		
		transform.position = temp;
		
		// UI平面に変換
		uPosition = new Vector4( temp.x, temp.y, temp.z, 1.0f );
		
		// Stores the re-projected point on the UI plane; Start then captures it as firstUPos.
		uPosition = Main.g2uMatrix * uPosition;
		uPosition *= 1.0f / uPosition.w;
		
		pPosition = playerFighter.transform.position;
		
		//差分
		temp = new Vector4( playerFighter.transform.localPosition.x, playerFighter.transform.localPosition.y, playerFighter.transform.localPosition.z + 5.0f, 1.0f );
		
		temp = Main.p2gMatrix * playerFighter.transform.parent.transform.localToWorldMatrix * temp;
		temp *= 1.0f / temp.w;
		
		// enemyDepth is taken 5 units further along local z, and bulletDepth 10 units the other
		// way.
		ParamState.enemyDepth = temp.z;
		//ゲーム平面中心
		temp = new Vector4( playerFighter.transform.localPosition.x, playerFighter.transform.localPosition.y, playerFighter.transform.localPosition.z - 10.0f, 1.0f );
		
		temp = Main.p2gMatrix * playerFighter.transform.parent.transform.localToWorldMatrix * temp;
		temp *= 1.0f / temp.w;

		ParamState.bulletDepth = temp.z;
	}

    /// <summary>
    /// Start this instance.
    /// </summary>
	private void Start()
    {
        // Order matters here. The statics and delegates are set first, setPlayerPosition sets
        // uPosition and the camera, and only then are firstUPos and firstPos captured for
        // respawns.
        playerFighter = GameObject.Find("/cameraPath/3D camera/playerFighter");
		playerScript = this;
		player = gameObject;
		playerTransform = player.transform;
	
		GameObject ref_control = GUIManager.GetPlayerControl();
		ref_control.GetComponent<MeshRenderer>().enabled = showControlRect;
		playerControl = ref_control.GetComponent<SpriteEvent>();
		playerControl.onTouchInit += touchInit;
		playerControl.onTouchBegan += touchBegan;
		playerControl.onTouchMoved += touchMoved;
		playerControl.onTouchEnded += touchEnded;

		setPlayerPosition();

		pFighterFirstRot = playerTransform.rotation;
				
		// Touch input stays off until respawn enables it.
		playerControl.activeEvent = false;
		
		firstUPos = uPosition;
		firstPos = Main.gameCameraObject.transform.position;
		
		initMoveArea();
	}
	
	/**
	 * touchInit(delegate)
	 */
	private void touchInit(){
		touchPhase = Phase.None;
        touchID    = 0;
	}
	
	/**
	 * touchBegan(delegate)
	 */
	private void touchBegan( Touch touch, Vector2 pos )
    {
		// A finger becomes primary only while no primary touch is active. Any other finger may
		// become the second touch.
		if( touchPhase == Phase.None ||
			touchPhase == Phase.Ended ){
			touchID = touch.fingerId;
			// lastPosition is reset with touchPosition, so the first LateUpdate delta is zero and
			// the ship does not jump to the finger.
			lastPosition = touchPosition = touch.position;
			touchPhase =  Phase.Began;
			shooting = true;
		}
		else if( touchID != touch.fingerId ){
			if( secondTouchPhase == Phase.None || 
				secondTouchPhase == Phase.Ended ){
				secondTouchID    = touch.fingerId;
				secondTouchPhase = Phase.Began;
			}
		}
	}
	
	/**
	 * touchMoved(delegate)
	 */
	private void touchMoved( Touch touch, Vector2 pos )
    {	
		if( touchPhase != Phase.None &&
			touch.fingerId == touchID ){
			 touchPosition = touch.position;
			touchPhase = Phase.Moved;
			
			shooting = true;
		}
		
		// When idle, a moving finger with no registered begin is claimed here as a new primary
		// touch.
		touchBegan( touch, pos );
	}
	
	/**
	 * touchEnded(delegate)
	 */
	private void touchEnded( Touch touch, Vector2 pos, bool flag )
    {
		// Only the primary or second finger changes state; other fingers are ignored.
		if( touchPhase != Phase.None &&
			touch.fingerId == touchID ){
			touchPosition = touch.position;
			touchPhase = Phase.Ended;
		}
		else if( touchID != touch.fingerId &&
				 secondTouchPhase != Phase.None &&
				 touch.fingerId   == secondTouchID ){ 
			secondTouchPhase = Phase.Ended;
		}
	}
	
	/**
	 * 画面端の処理
	 */
	private static void playerMove( Vector2 move ){
		//UI平面へ(UIカメラと同じ位置のとき正投影で移動表現される])
		Vector3 temp = Main.uICamera.WorldToScreenPoint(uPosition);
		Vector2 moveTemp = temp;
		moveTemp.x += move.x;
		moveTemp.y += move.y;
		
		// 移動表現(制限)
		if( moveTemp.x < moveArea.xMin ){
			// Example: with xMin 100, screen x 110 and move.x −30, moveTemp.x is 80, so move.x
			// becomes −10 and the ship lands exactly on 100.
			move.x += ( moveArea.xMin - moveTemp.x );
		}
		else if( moveTemp.x > moveArea.xMax ){
			move.x -= ( moveTemp.x - moveArea.xMax );
		}
		if( moveTemp.y < moveArea.yMin ){
			move.y += ( moveArea.yMin - moveTemp.y );
		}
		else if( moveTemp.y > moveArea.yMax ){
			move.y -= ( moveTemp.y - moveArea.yMax );
		}
		
		Vector4 tempPos;
		
		// ゲーム平面
		tempPos = Main.gameCameraObject.transform.position;
		// The same pixel move shifts the game camera by tSize, the perspective camera by pSize and
		// the UI point by raw pixels.
		tempPos.x += move.x * tSize.x;
		tempPos.y += move.y * tSize.y;
		Main.gameCameraObject.transform.position = tempPos;
		
		// ローカル平面
		tempPos = Main.persCameraObject.transform.localPosition;
		tempPos.x += move.x * pSize.x;
		tempPos.y += move.y * pSize.y;
		Main.persCameraObject.transform.localPosition = tempPos;
		
		// UI平面
		temp.x += move.x;
		temp.y += move.y;
		
		// The z from WorldToScreenPoint is kept, so the UI point returns to the same depth.
		temp = Main.uICamera.ScreenToWorldPoint(temp);
		
		uPosition.x = temp.x;
		uPosition.y = temp.y;
		uPosition.z = temp.z;
		uPosition.w = 1.0f;
	}
	
	
    /// <summary>
	/// LateUpdate is called every frame, if the MonoBehaviour is enabled.
	/// </summary>
	void LateUpdate()
    {
		//ショット数に応じて着ぐるみを切り替える
		int modelIndex = Main.shotNum % 15 / 5;
		
		// modelIndex = shotNum % 15 / 5 cycles 0,1,2 every five shots: 7 gives 1, 14 gives 2, 15 gives
		// 0. The initial -1 forces a build on the first frame.
		if (playerFighterNum != modelIndex)
		{
			//画像更新処理
			playerFighterNum = modelIndex;
			
			//古いプレイヤービジュアルが残っている場合
			if(playerFighterModel!=null)
			{
				// Destroyed immediately rather than at the end of the frame, before its
				// replacement is built.
				DestroyImmediate(playerFighterModel);
			}
			
			playerFighterModel = Instantiate(playerModel[modelIndex]) as GameObject;

			Util.switchAnimations(playerFighterModel, true); //アニメ切り替え
			Vector3 loc = playerFighterModel.transform.localPosition;
			// Reparenting keeps the world position, so the prefab's own local position is saved
			// beforehand and restored afterwards.
			playerFighterModel.transform.parent = playerFighter.transform;
			playerFighterModel.transform.localPosition = loc;
		}
		
		if (healthMode == Condition.Death)
        {
			// Converts seconds into 30-per-second units for the timer.
			float deltaTime = Time.deltaTime * 30f;
			dTimer -= deltaTime;
			
			Vector3 def = playerFighter.transform.position;
			// The drop grows as dTimer runs down and is added to the current position each frame,
			// so the fall speeds up.
			Vector4 eff = new Vector4(def.x, def.y - 0.2f * (DEATHTIME - dTimer), def.z, 1.0f);
			playerFighter.transform.position = eff;
			
			Vector4 projectedPos = Main.g2pMatrix * eff;
			projectedPos *= 1.0f / projectedPos.w;
			playerFighter.transform.Rotate(Vector3.up, 20f * deltaTime );
			playerFighter.transform.Rotate(Vector3.left, 10f * deltaTime );
			
			if( dTimer < 0f ){
				// IsDeath reports true only from this point on, not when onDeath is called.
				DeadFlag = true;
			}
		}
		else if (healthMode == Condition.Respawn)
        {
			float deltaTime = Time.deltaTime * 30f;
			dTimer -= deltaTime;

            // Requires more than one unit since the last toggle. At 60 fps each frame subtracts
            // 0.5, so the renderer toggles every third frame.
            if( dTimerBack - dTimer > 1.0f )
            {
				dTimerBack = dTimer;
			
				if( respawnFlash ){
					Util.setRenderer(playerFighter, respawnFlash); // turn on
					respawnFlash = false;
				}
				else{
					Util.setRenderer(playerFighter, respawnFlash); // turn off
					respawnFlash = true;
				}
			}
			if (dTimer < 0 )
            {
				initMoveArea();
				// Respawn ends with the ship visible, collidable and Healthy, and with moveArea
				// re-read.
				Util.setRenderer(playerFighter, true); // turn on
				healthMode = Condition.Healthy;
				colliderF  = true;
				Util.switchAnimations(playerFighterModel, true); //アニメ切り替え

				// 横スク時の修正。
				if( touchPhase != Player.Phase.None ){
					// Resyncs lastPosition to a finger held through the respawn, so that finger's
					// next delta does not carry over.
					lastPosition = touchPosition;
				}
			}
		}
		
		if (shooting)
        {
			Main.shooting = true;
		}
		else
        {
			Main.shooting = false;
		}
		shooting = false;
		
		// progressの移動、パスの移動を行った時の自機の補正。
		// 自機とパスの差を補正
        gPosition = transform.position;
        gPosition.w = 1f;

        // The ship cannot be steered while dying. An Ended touch is applied once more and then
        // cleared.
        if (touchPhase != Phase.None && healthMode != Condition.Death)
        {
			if (touchPhase == Phase.Ended) {
				touchPhase = Phase.None;
			}
			
			Vector4 tempPos;
            // The pixel delta since the previous LateUpdate.
            Vector2 move = touchPosition - lastPosition;

            lastPosition = touchPosition;
			
			// タッチ中
			//UI上での移動。
			Vector3 temp = Main.uICamera.WorldToScreenPoint(uPosition);
			Vector2 moveTemp = temp;
			moveTemp.x += move.x;
			moveTemp.y += move.y;
			
			// 移動表現(制限)
			if( moveTemp.x < moveArea.xMin ){
				// The same edge clamp as in playerMove.
				move.x += ( moveArea.xMin - moveTemp.x );
			}
			else if( moveTemp.x > moveArea.xMax ){
				move.x -= ( moveTemp.x - moveArea.xMax );
			}
			if( moveTemp.y < moveArea.yMin ){
				move.y += ( moveArea.yMin - moveTemp.y );
			}
			else if( moveTemp.y > moveArea.yMax ){
				move.y -= ( moveTemp.y - moveArea.yMax );
			}
			
			// ゲーム平面
			tempPos  = Main.gameCameraObject.transform.position;
			tempPos.x += move.x * tSize.x;
			tempPos.y += move.y * tSize.y;
			Main.gameCameraObject.transform.position = tempPos;
			
			// ローカル平面
			tempPos = Main.persCameraObject.transform.localPosition;
			tempPos.x += move.x * pSize.x;
			tempPos.y += move.y * pSize.y;
			Main.persCameraObject.transform.localPosition = tempPos;
			
			// UI平面
			temp.x += move.x;
			temp.y += move.y;
			temp = Main.uICamera.ScreenToWorldPoint(temp);
			
			uPosition.x = temp.x;
			uPosition.y = temp.y;
			uPosition.z = temp.z;
			uPosition.w = 1.0f;
			
			//自機を置く(スクロールしてもゲーム平面に配置されたまま)
			//カメラの更新
			Main.UpdateMatrix();
		}
		else {
			// Matrices are refreshed even without touch, so camera movement still reaches the
			// projections below.
			Main.UpdateMatrix();
		}
		
		// This transform tracks the game plane, and playerFighter tracks the perspective space.
		gPosition = Main.u2gMatrix * uPosition;
		gPosition *= 1.0f / gPosition.w;
		transform.position = gPosition;
		
		pPosition = Main.g2pMatrix * gPosition;
		pPosition *= 1.0f / pPosition.w;
		
		// During Death the fall code above owns the fighter's position.
		if( healthMode != Condition.Death ){
			playerFighter.transform.position = pPosition;
		}
		
		// Shares this frame's positions with the static Sprite and Lazer classes.
		Sprite.oPlayerPosition = transform.position;
		Sprite.pPlayerPosition = playerFighter.transform.position;
		Lazer.oPlayerPosition  = transform.position;
		Lazer.pPlayerPosition  = playerFighter.transform.position;
    }

	/**
	 * リスポーン
	 */
	public static void respawn(){
		initPlayerPosition();
		// Both timers start at 60, so the blink measures its first step from the start of the
		// respawn.
		dTimerBack = dTimer = RESPAWNTIME;
		respawnFlash = true;
		
		if( touchPhase != Phase.None ){
			lastPosition = touchPosition;
		}
		
		// Turns on the steering input and the bomb button.
		GUIManager.GetPlayerControl().GetComponent<SpriteEvent>().activeEvent = true;
		
		GUIManager.GetFaceBombBTN().GetComponent<SpriteEvent>().activeEvent = true;
	}
	
	/**
	 * ボム発動
	 */
	public static void onBomb( float damage ){
		Common.Vibrate();
		
		// Bullets are always cleared. Effects and damage follow only when damage is positive, so
		// onDeath's call with 0 just clears bullets.
		BulletManager.killAll();
		if( damage > 0f ){
			EffectManager.playBomb();
			SoundManager.PlaySE( "SE_030" );
			EnemyManager.damageALL( damage );
		}
	}
	
	/**
	 * 死亡
	 */
	public void onDeath(){
		onBomb(0f);
		healthMode = Condition.Death;
		colliderF  = false;
		// LateUpdate counts this down; DeadFlag is set once it drops below zero.
		dTimer     = DEATHTIME;
		SoundManager.PlaySE( "SE_035" );
		
		// The effect is placed at the game-plane position and the bullet depth.
		EffectManager.play( "FireSB", new Vector3( gPosition.x, gPosition.y, ParamState.bulletDepth ) );
	}
	
	public static bool IsDeath(){
		if( DeadFlag ){
			return true;
		}
		
		return false;
	}
		
	private void onDamage( float damage ){}
		
	void OnDrawGizmos() {
		Gizmos.color = Color.white;
		// Draws the collision radius spCollider around the game-plane position.
		Gizmos.DrawWireSphere( transform.position, spCollider );
	}
}
