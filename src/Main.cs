/*
 * Drives the whole game from one Unity component through a frame-by-frame state machine. Update
 * runs one handler for the current STATE, then steps a separate dialog sub-machine, then clears
 * the pressed GUI button. Handlers move between screens (title, setup, config, info, shop, help,
 * play, result, revival) through ReqState, or through ReqNextState, which fades out first. Most
 * data is static: the pending state, the saved return state, dialog results, per-run counters and
 * stage objects, so handlers on later frames and static callbacks share it. LateUpdate advances
 * the enemy, shot and bullet managers only while the state is GAME and play is not paused.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;

//-------------------------------------------------------------------------------------------------
//!	@brief	メインルーチン.
//-------------------------------------------------------------------------------------------------
public class Main : MonoBehaviour
{

	#region define

	/// <summary>
	/// Player fighter types. NONE is -1, so A, B and C map to 0, 1 and 2 and can be used directly
	/// as array indices or multipliers.
	/// </summary>
	public enum TYPE : int
	{
		NONE = -1,
		A,
		B,
		C,
		NUM,
	}

	/// <summary>
	/// Fighter upgrade levels, L1 = 0 up to L5 = 4; GetLevelUpCost treats L5 as the last level.
	/// </summary>
	public enum LEVEL : int
	{
		L1,
		L2,
		L3,
		L4,
		L5,
		NUM,
	}

	/// <summary>
	/// One unlock price per fighter type, filled in the inspector; the selection code in
	/// ExecSetup01 indexes the array by (int)TYPE, so entries must be stored in A, B, C order.
	/// </summary>
	[System.Serializable]
	public class TypePriceParameter
	{
		public TYPE type;
		public int price;
	}

	/// <summary>
	/// One upgrade row per type and level; GetLevelUpCost searches these rows for the type's next
	/// level and reads priceHoney.
	/// </summary>
	[System.Serializable]
	public class TypeParameter
	{
		public TYPE type;
		public LEVEL level;
		public int priceHoney;
		public int bulletPower;
	}

	private enum Boss : int
	{
		enemyBoss01 = 0,
		enemyBoss02,
		enemyBoss03,
		enemyBoss04,
		enemyBoss05,
		enemyBoss06,
		enemyBoss07,
		enemyBoss08,
		enemyBoss09,
	}

	#endregion

	/// <summary>
	/// Both values are passed to Data.UpdateContinueCount. ContinueMax is also the number of
	/// continues granted by a retry ticket, and ReqMedalStart offers a ticket only while continues
	/// are below it.
	/// </summary>
	public const int ContinueMinutes	= 5;
	public const int ContinueMax		= 5;
	/// <summary>
	/// Each type owns a block of this many shot patterns in setPlayerFighterLevel, which is why
	/// that method multiplies the type by 5.
	/// </summary>
	public const int ShotLevelMax		= 5;
	/// <summary>
	/// Stages come in groups of this size: stageNum / StageCount picks the difficulty block and
	/// stageNum % StageCount picks the stage data file.
	/// </summary>
	public const int StageCount			= 5;

	/// <summary>
	/// Inspector-filled tables that the setup screen reads for unlock prices and upgrade costs.
	/// </summary>
	public TypePriceParameter[] TypePriceParam;
	public TypeParameter[]		TypeParam;

	public	Material	m_dAtlasMat;
	public	Material	m_LocalizeMat;
	public	Material	m_TitleMat;
	public	Material	m_UIAtlas00Mat;
	public	Material	m_UIAtlas01Mat;


	private static int score_ = 0;

	public	static int honey_ = 0;
	public	static int killEnemys_ = 0;

	private	static Main	m_This = null;

	/// <summary>
	/// Current state, read once per frame by Update. Because ReqState writes it immediately, the
	/// next handler starts on the following frame.
	/// </summary>
	private static STATE m_State = STATE.INIT;
	/// <summary>
	/// Target state of a deferred transition: ReqNextState stores it, and ExecReqNext switches to
	/// it once the fade-out has finished.
	/// </summary>
	private static STATE m_NextState = STATE.NONE;

	public	enum STATE : int
	{
		NONE = 0,
		INIT = 1,
		START,
		TITLE00,
		TITLE01,
		TITLE02,
		GOTO_PREV,
		SETUP_READY,
		SETUP_START00,
		SETUP_START01,
		SETUP_START02,
		SETUP01,
		SETUP02,
		SETUP_UNLOCK_DIALOG,
		SETUP_UNLOCK_NO_MONEY_DIALOG,
		SETUP_SELECT_00,
		SETUP_SELECT_01,
		SETUP_SELECT_02,
		SETUP_SELECT_03,
		SETUP_LEVEL_00,
		SETUP_LEVEL_NO_MONEY_DIALOG,
		CONFIG00,
		CONFIG01,
		CONFIG02,
		INFO00,
		INFO01,
		SCORE00,
		SCORE01,
		HELP00,
		HELP01,
		HELP02,
		SHOP00,
		SHOP01,
		SHOP02,
		REQ_NEXT,
		GAME_READY00,
		GAME_READY01,
		GAME_TUTORIAL00,
		GAME_TUTORIAL01,
		GAME_TUTORIAL02,
		GAME_TUTORIAL03,
		GAME_TUTORIAL04,
		GAME,
		GAME_OVER,
		RESULT00,
		RESULT01,
		RESULT02,
		RESULT03,
		RESULT04,
		RESULT05,
		RESULT_COUNT_UP,
		RESULT09,
		RESULT_CLEAR_BONUS,
		RESULT10,
		RESULT11,
		RESULT13,
		CLEAR,
		REVIVAL_CHECK00,
		REVIVAL_CHECK01,
		REVIVAL_CHECK02,
		MEDAL00,
		MEDAL01,
		NON_MEDAL00,
		NON_MEDAL01,
		NON_MEDAL02,
		NUM,
	}

	public	enum DIALOG_STATE : int
	{
		READY = 0,
		DIALOG00,
		DIALOG01,
		NUM,
	}

	private static DIALOG_STATE m_DialogState = DIALOG_STATE.READY;
	private static GUIManager.DIALOG_MODE	m_DialogMode = GUIManager.DIALOG_MODE.SELECT;
	/// <summary>
	/// Result of the last dialog: -1 while open or when closed by Fire1, 0 for the left switch, 1
	/// for the right switch. Callers treat 0 as yes.
	/// </summary>
	private static int	m_DialogSelect = -1;
	//---------------------------------------------------------------------

	private static GUIManager.KIND m_NonActGUIKind = GUIManager.KIND.NONE;

	/// <summary>
	/// The m_Result* fields hold the final values for the result screen, and the m_ResultNow*
	/// fields hold the values currently shown while they count up. ReqResult sets both groups.
	/// </summary>
	private static float m_ResultWaitTime = 0;
	private static int m_ResultScore = 0;
	private static int m_ResultHoney = 0;
	private static int m_ResultShotDown = 0;
	private static int m_ResultBomb = 0;
	private static int m_ResultDead = 0;
	private static int m_ResultNowScore = 0;
	private static int m_ResultNowHoney = 0;
	private static int m_ResultNowShotDown = 0;
	private static int m_ResultNowBomb = 0;
	private static int m_ResultNowDead = 0;
	private static bool m_GUIGameOverFlag = false;
	private static bool m_GameClearFlag = false;
	private static bool m_BossBreakFlag = false;
	/// <summary>
	/// Cycles 0, 1, 2, 0 each time ReqBossBreak is called.
	/// </summary>
	private static int m_BossScoreIndex = 0;

	private static int m_UseBombCount = 0;
	private static int m_DeadCount = 0;

	private static GameObject	m_SetupPlayer = null;
	private static string m_SetupPlayerPreFix = string.Empty;
	private static TYPE m_PlayerType = TYPE.NONE;
	private static int m_TypePrice = 0;

	private static int m_HelpPageIndex = 0;

	private static bool m_TutorialFlag = false;

	/// <summary>
	/// State that GOTO_PREV returns to after config, info or shop. ReqConfigStart, ReqInfoStart,
	/// ReqShopStart, ReqGameStart and ReqMedalStart set it, and ExecGotoPrev reads it and then
	/// resets it to NONE.
	/// </summary>
	private static STATE m_PrevStartState = STATE.NONE;

	//---------------------------------------------------------------------

	private static ItemShop m_ItemShop = null;

	/// <summary>
	/// Retry tickets granted by the clear bonus dialog; set by ExecResult09 before the dialog opens
	/// and added in ExecResultClearBonus.
	/// </summary>
	private static int m_PresentRetryCoin = 1;
	//---------------------------------------------------------------------

	private static string[] effectsNames = System.Enum.GetNames(typeof(Main.Effects));
	/// <summary>
	/// Effect prefabs in Effects enum order. Awake loads each one from "Effect/" plus the enum
	/// name, so a new enum member needs a matching resource.
	/// </summary>
	public	static GameObject[] effects = new GameObject[effectsNames.Length];
	public	enum Effects : int
	{
		fireMech = 0,
		fireMissile,
		kirakira0,
	}

	//	ステージ管理
	private static List<string>	stageAnimationClip;
	/// <summary>
	/// Animation component on "/cameraPath" that plays the stage clips named in stageAnimationClip.
	/// clearStage sets both to null.
	/// </summary>
	private static Animation	stageAnimation;
	public static GameObject	stageMap;
	public static Transform		stageMapTransform;
	public static GameObject	boss;
	private static AnimationClip[]	stageAnimations;

	//	ボス情報
	public static int	bossHealthCountMaxNow;
	public static int	bossHealthCountNow;
	public static bool	bossDeathNow;

	public static GameObject bossInstantiate = null;


	public static int stageNum	= 0;
	public static int[] bossHealthCountMax	= new int[3];
	public static int[] bossHealthCount		= new int[3];

	public static int bulletCount = 0;
	public static int enemyCount = 0;	//ゲーム内で生成した敵の数
	public static int shotCount = 0;
	public static int lazerCount = 0;
	public static int	shotTiming = 0;
	public static int	mainTiming = 0;	//ゲーム内で何フレーム経過したかの数

	/// <summary>
	/// At 60 fps this is 1/60 * 30 = 0.5; LateUpdate sets it to 0 while paused, so anything scaled
	/// by it stops.
	/// </summary>
	public static float	deltaFrameCount = 0.0f;	// 前のフレームから1/30秒に経過したフレーム数

	public static bool shooting = false;


	//	カメラ行列管理
	public static GameObject persCameraObject = null;
	public static GameObject gameCameraObject = null;
	public static GameObject uICameraObject = null;
	public static Camera persCamera = null;
	public static Camera gameCamera = null;
	public static Camera uICamera = null;
	//   ゲーム画面用から射影用への変換行列

	public static Matrix4x4	p2gMatrix;

	//   射影用からゲーム画面用への変換行列
	public static Matrix4x4	g2pMatrix;

	//	UICamera->gameCamera
	public static	Matrix4x4	u2gMatrix;

	//	gameCamera->UICamera
	public static	Matrix4x4	g2uMatrix;

	//   射影用からUI用への変換行列
	public static Matrix4x4	uICameraWorldToScreen;

	private static bool	gamePauseFlag	= false;

	public	GameObject bullet;
	public	GameObject shot;
	public	GameObject lazer;

	/// <summary>
	/// Index of the current shot pattern; setPlayerFighterLevel derives it and shotChange
	/// increments it.
	/// </summary>
	public static int shotNum = 0;

	public static float mirror = 1.0f;

	//---------------------------------------------------------------------

	ITouchEvent pauseBTN;

	public static int score {
		get	{ return score_; }
		set	{ score_ = value; }
	}

	public static int honey {
		get	{ return honey_; }
		set	{ honey_ = value; }
	}

	public static int killEnemys {
		get	{ return killEnemys_; }
		set	{ killEnemys_ = value; }
	}

	//---------------------------------------------------------------------

	private static float[,] intensifyRatio = new float[24,4] {
		{ 0.50f, 0.80f, 1.00f, 1.00f },
		{ 1.50f, 1.00f, 1.10f, 1.10f },
		{ 1.25f, 1.00f, 1.10f, 1.10f },
		{ 1.25f, 1.00f, 1.05f, 1.10f },
		{ 1.30f, 1.00f, 1.05f, 1.10f },
		{ 1.30f, 1.00f, 1.05f, 1.10f },
		{ 1.30f, 1.00f, 1.20f, 1.10f },
		{ 1.05f, 1.00f, 1.20f, 1.10f },
		{ 1.05f, 1.00f, 1.20f, 1.10f },
		{ 1.05f, 1.00f, 1.10f, 1.10f },
		{ 1.05f, 1.00f, 1.10f, 1.10f },
		{ 1.35f, 1.00f, 1.10f, 1.10f },
		{ 1.35f, 1.00f, 1.20f, 1.10f },
		{ 1.30f, 1.00f, 1.20f, 1.10f },
		{ 1.30f, 1.00f, 1.20f, 1.10f },
		{ 1.03f, 1.00f, 1.30f, 1.10f },
		{ 1.03f, 1.00f, 1.30f, 1.10f },
		{ 1.03f, 1.00f, 1.30f, 1.10f },
		{ 1.03f, 1.00f, 1.20f, 1.10f },
		{ 1.30f, 1.00f, 1.20f, 1.10f },
		{ 1.30f, 1.00f, 1.20f, 1.10f },
		{ 1.30f, 1.00f, 1.30f, 1.10f },
		{ 1.30f, 1.00f, 1.30f, 1.10f },
		{ 1.30f, 1.00f, 1.30f, 1.10f },
	};

	public static StreamWriter streamWriter = null;

	/// <summary>
	/// Difficulty multipliers recomputed by gameStart from intensifyRatio for the current
	/// five-stage block.
	/// </summary>
	public static float	hitpointRatio  = 1.0f;
	public static float	bulletspeedRatio = 1.0f;
	public static float	honeyRatio = 1.0f;
	public static float	scorepointRatio = 1.0f;

	private Texture2D	m_TitleTex = null;
	private Texture2D	m_UIAtlas00Tex = null;
	private Texture2D	m_UIAtlas01Tex = null;

	public static DateTime stageTime;

	/// <summary>
	/// For example type B (1) at L3 (2) gives 1*5 + 2 = 7, and type C at L5 gives 14. The modulo
	/// keeps values from 0 to 14 for valid types and levels.
	/// </summary>
	public static void setPlayerFighterLevel(TYPE	type, LEVEL level) {
		shotNum = ((int)type*5 + (int)level) % 15;
	}

	/// <summary>
	/// A negative count returns the live value. Otherwise the index is capped at 2, so count 5
	/// reads element 2 of the three-slot array.
	/// </summary>
	public static int getBossHealthCountMax(int count)
	{
		if (count < 0) {
			return bossHealthCountMaxNow;
		}
		return bossHealthCountMax[Mathf.Min(2, count)];
	}

	/// <summary>
	/// Same lookup rule as getBossHealthCountMax, applied to the current-health array.
	/// </summary>
	public static int getBossHealthCount(int count)
	{
		if (count < 0) {
			return bossHealthCountNow;
		}
		return bossHealthCount[Mathf.Min(2, count)];
	}
	
	public static bool getBossDeath()
	{
		return bossDeathNow;
	}

	// Use this for initialization
	void Awake() {
		// The static instance lets static callbacks such as gamePauseBTN and ReqGameClear reach
		// instance methods. The manager inits run before the cameras are looked up.
		m_This = this;
		ParamState.init();
		GUIManager.Initialize();

		mainTiming = shotTiming = 0;

		Application.targetFrameRate = 60;
		BulletManager.init(this.gameObject, bullet);
		ShotManager.init(this.gameObject, shot, lazer);
		EnemyManager.init();
		EffectManager.init();

		int	i = 0;
		foreach (string key in effectsNames) {
			effects[i++] = Resources.Load("Effect/"+ key) as GameObject;
		}

		// Cameras are found by exact GameObject name. UpdateMatrix needs all three, so the names
		// in the scene must match these strings.
		Camera[] cameras = Camera.allCameras;
		foreach (Camera camera in cameras) {
			if (string.Compare(camera.name, "game Camera") == 0) {
				gameCameraObject = camera.gameObject;
				gameCamera = camera;
			} else
			if (string.Compare(camera.name, "3D camera") == 0) {
				persCameraObject = camera.gameObject;
				persCamera = camera;
			} else
			if (string.Compare(camera.name, "GUIGroup2") == 0) {
				uICameraObject = camera.gameObject;
				uICamera = camera;
				uICameraWorldToScreen =  uICamera.projectionMatrix * uICamera.worldToCameraMatrix;
			}
		}
		//---------------------------------------

		//定数化したものを入力

		gameCamera.transform.localPosition = new Vector3(ParamState.vWidth / 2f, ParamState.vHeight / 2f, -50);//カメラの初期位置を設定
		// The orthographic size is half the logical height, so the game camera shows exactly
		// ParamState.height units vertically, with its centre at the middle of the virtual screen.
		gameCamera.orthographicSize = ParamState.height / 2f;//オルソグラフィックサイズを設定

		UpdateMatrix();
	}

	/// <summary>
	/// When the app is sent to the background, OnApplicationQuit runs, so progress is saved even if
	/// the process is later killed without a quit event.
	/// </summary>
	private void OnApplicationPause(bool iPause)
	{
		if (iPause) {
			OnApplicationQuit();
		}
	}

	/// <summary>
	/// Saves, then reports a page view built from the 1-based stage and a paying or non-paying
	/// suffix. For example, stageNum 4 for a paying user gives "/S/5/P".
	/// </summary>
	private void OnApplicationQuit()
	{
		Data.Save();
		string screen_name = string.Empty;
		if (Data.GetPayUser()) {
			screen_name = "/S/"+ (stageNum+1) + "/P";
			Native.TrackPageView(screen_name);
		} else {
			screen_name = "/S/"+ (stageNum+1) + "/N";
			Native.TrackPageView(screen_name);
		}
	}

	/// <summary>
	/// Touch callback that moves to the next shot pattern and restarts the shot timing; the touch
	/// arguments are ignored.
	/// </summary>
	public static void shotChange(Touch touch, Vector2 pos, bool flag) {
		shotNum++;
		shotTiming = 0;
	}

	/// <summary>
	/// Builds a stage from scratch. It clears the previous one, derives difficulty ratios, reads
	/// the stage text asset, instantiates the map, loads BGM and the boss prefab, attaches the
	/// camera-path clips, then resets timers and the player. The touch arguments are not used, so
	/// callers pass a default Touch.
	/// </summary>
	public void gameStart(Touch touch, Vector2 pos, bool flag) {
		clearStage();

		int	count = stageNum / StageCount;

		float	sbulletspeed = 1.0f;
		float	sscorepoint= 1.0f;
		float	shoney= 1.0f;
		float	shitpoint = 1.0f;

		scorepointRatio	= sscorepoint;
		honeyRatio	= shoney;
		bulletspeedRatio = sbulletspeed;
		hitpointRatio	= shitpoint;
		// Each five-stage block multiplies in one more row of intensifyRatio; the columns are
		// hitpoint, bullet speed, honey and score. For example, stageNum 7 gives count 1, so rows
		// 0 and 1 give hitpoint 0.50*1.50 = 0.75, bullet speed 0.80, honey 1.10 and score 1.10.
		for (int add = 0; add <= count; add++) {
			// Beyond the table's 24 rows, each further block only raises hitpoint by 4% and bullet
			// speed by 2%; honey and score stay as the table left them.
			if (add >= intensifyRatio.GetLength(0)) {
				hitpointRatio *= 1.04f;
				bulletspeedRatio *= 1.02f;

			} else {
				int	arrayno = add % intensifyRatio.GetLength(0);
				hitpointRatio	*= intensifyRatio[arrayno,0];
				bulletspeedRatio*= intensifyRatio[arrayno,1];
				honeyRatio		*= intensifyRatio[arrayno,2];
				scorepointRatio	*= intensifyRatio[arrayno,3];
			}
		}

		// The file name is zero-padded to three digits, so stageno 2 loads "Stage/stage002".
		int		stageno = stageNum % StageCount;
		TextAsset stageData = Resources.Load("Stage/stage"+ stageno.ToString("D3")) as TextAsset;

		string[] stageParam = stageData.text.Split('\n');
		string[] mapParam = stageParam[0].Split(',');	//	,で分割する

		stageMap = GameObject.Instantiate(Resources.Load("Maps/"+mapParam[0]) as GameObject) as GameObject;
		stageMapTransform = stageMap.transform;

		if ((stageAnimationClip != null) && (stageAnimation != null)) {
			stageAnimation.Stop();
			foreach(string key in stageAnimationClip) {
				stageAnimation.RemoveClip(key);
			}
		}
		if (mapParam.Length > 3) {
			SoundManager.loadBGM(new string[] { 
				mapParam[1],
				mapParam[2],
				mapParam[3]
			});
		}
		// An empty boss line leaves the static boss reference unchanged.
		if (stageParam[1].Length > 0) {
			boss =  Resources.Load("Enemys/Bosss/"+ stageParam[1]) as GameObject; 
		}
		stageAnimation = GameObject.Find("/cameraPath").GetComponent<Animation>();
		stageAnimationClip = new List<string>();
		// Each clip goes on its own layer (the line index j) and blends at full weight, so clips
		// listed later in the file play together with earlier ones rather than replacing them.
		// Names that fail to load are skipped and are not recorded in stageAnimationClip.
		for (int	j = 2; j < stageParam.Length; j++) {
			AnimationClip stageAnimationClipItem = Resources.Load("Animation/"+ stageParam[j]) as AnimationClip;
			if (stageAnimationClipItem != null) {
				stageAnimationClip.Add( stageParam[j] );
				stageAnimation.AddClip( stageAnimationClipItem, stageParam[j]);
				stageAnimation[stageParam[j]].layer = j;
				stageAnimation[stageParam[j]].blendMode = AnimationBlendMode.Blend;
				stageAnimation[stageParam[j]].weight = 1.0f;
				stageAnimation.Play(stageParam[j]);
			}
		}

		Common.GarbageCollection();

		//	ボスは後で出現させる。

		mainTiming = shotTiming = 0;

		//	プレイヤー初期状態に戻す
		Player.initPlayerPosition();

		SoundManager.playBGM(0, true);

		initControlBTN();
	}

	/// <summary>
	/// The subscription is guarded by haveTouchBegan so that repeated game starts do not add
	/// shootBomb to the bomb button more than once.
	/// </summary>
	public static void initControlBTN() {
		ITouchEvent	touch = GameObject.Find("/GUIGroup2/Face/bombBTN").GetComponent<SpriteEvent>();
		touch.activeEvent = true;
		if (!touch.haveTouchBegan()) {
			touch.onTouchBegan += shootBomb;
		}
	}

	/// <summary>
	/// Static touch handler: pausing is allowed only while the state is GAME.
	/// </summary>
	public static void gamePauseBTN(Touch touch, Vector2 pos) {
		if (IsGame()) {
			m_This.UsePause();
		}
	}
	
	public static void shootBomb(Touch touch, Vector2 pos) {
		UseBomb();
	}

	/// <summary>
	/// Restarts the current stage without reloading it: it resets timers and the player position
	/// and replays the recorded camera-path clips.
	/// </summary>
	public void retryGame() {
		Common.GarbageCollection();

		mainTiming = shotTiming = 0;

		//	プレイヤー初期状態に戻す
		Player.initPlayerPosition();

		if ((stageAnimationClip != null) && (stageAnimation != null)) {
			stageAnimation.Stop();
			foreach (string clip in stageAnimationClip) {
				stageAnimation.Play(clip);
			}
		}
		SoundManager.playBGM(0, true);

	}

	//	ステージに登場したオブジェクトを破棄する
	protected static void clearStage()
	{
		// DestroyImmediate is called with allowDestroyingAssets set to true, so the map and boss
		// are gone before the same frame continues. The managers are cleared last, after the scene
		// objects are removed.
		if (stageMap != null) {
			GameObject.DestroyImmediate(stageMap, true);
		}
		stageMap = null;
		if (bossInstantiate != null) {
			GameObject.DestroyImmediate(bossInstantiate, true);
		}
		bossInstantiate = null;

		if ((stageAnimationClip != null) && (stageAnimation != null)) {
			stageAnimation.Stop();
			foreach (string clip in stageAnimationClip) {
				stageAnimation.RemoveClip(clip);
			}
		}
		stageAnimationClip = null;
		stageAnimation = null;

		EnemyManager.clear();
		ShotManager.clear();
		BulletManager.clear();
	}

	/// <summary>
	/// Reloads the stage index from saved data before rebuilding. UnloadUnusedAssets runs after
	/// clearStage so the destroyed stage's assets can be released before gameStart loads the next
	/// ones.
	/// </summary>
	public void nextGame(Touch touch, Vector2 pos, bool flag) {
		stageNum = Data.GetStageNumber();

		//	データクリアー
		clearStage();

		stageMap = null;
		boss =  null;

		Resources.UnloadUnusedAssets();
		gameStart(touch, pos, flag);
	}

	/// <summary>
	/// Pauses or resumes the stage animation, map and boss, and turns the control pad and face bomb
	/// button input off or on to match. shooting is cleared in both cases, so a held fire input
	/// does not carry over a pause change.
	/// </summary>
	public void gamePause(Touch touch, Vector2 pos, bool flag) {
		gamePauseFlag = flag;

		if (stageAnimation != null) {
			Util.pauseAnimations(stageAnimation, gamePauseFlag);
		}
		if (stageMap != null) {
			Util.pauseAnimations(stageMap, gamePauseFlag);
		}
		if (bossInstantiate != null) {
			Util.pauseAnimations(bossInstantiate, gamePauseFlag);
		}
		if (gamePauseFlag) {
			GameObject	control = GUIManager.GetPlayerControl();	//	操作器
			control.GetComponent<SpriteEvent>().activeEvent = false;
			GameObject	faceBombBtn = GUIManager.GetFaceBombBTN();	//	顔のボムボタン
			faceBombBtn.GetComponent<SpriteEvent>().activeEvent = false;
			shooting = false;
		} else {
			GameObject	control = GUIManager.GetPlayerControl();	//	操作器
			control.GetComponent<SpriteEvent>().activeEvent = true;
			GameObject	faceBombBtn = GUIManager.GetFaceBombBTN();	//	顔のボムボタン
			faceBombBtn.GetComponent<SpriteEvent>().activeEvent = true;
			shooting = false;
		}
	}

	public static void SetPlayerControl(bool act)
	{
		GameObject	control = GUIManager.GetPlayerControl();	//	操作器
		control.GetComponent<SpriteEvent>().activeEvent = act;
	}

	/// <summary>
	/// Tears down the stage and then tells the Stage component on "/cameraPath" that the stage is
	/// cleared, when both exist.
	/// </summary>
	public static void stageClear() {

		//	データクリアー
		clearStage();
		//	ステージの移動を破棄する
		GameObject	stageOBJ = GameObject.Find("/cameraPath");
		if (stageOBJ != null) {
			Stage	stage = stageOBJ.GetComponent<Stage>();
			if (stage != null) {
				stage.stageClear();
			}
		}
	}

	/// <summary>
	/// Stops the camera-path animation and opens the results as a clear (gameover false) with the
	/// current run totals.
	/// </summary>
	public static void ReqGameClear() {
		Util.switchAnimations(GameObject.Find("/cameraPath"), false);
		m_This.ReqResult(false, score_, honey_, killEnemys_, m_UseBombCount, m_DeadCount);
	}

	/// <summary>
	/// UpdateMatrix runs again here because Awake may run before other objects have finished
	/// setting up their cameras. Turning START off and then on leaves it active after a full off/on
	/// cycle.
	/// </summary>
	void Start() {
		GameObject itemShopObject = GameObject.Find("ItemShop");
		if (itemShopObject != null) {
			m_ItemShop = itemShopObject.GetComponent<ItemShop>();
		}

		UpdateMatrix();
		GUIManager.SetActive(GUIManager.KIND.START, false);
		GUIManager.SetActive(GUIManager.KIND.START, true);
	}

	/// <summary>
	/// Sets the boss-break flag and moves to the next of three boss score slots.
	/// </summary>
	public static void ReqBossBreak() {
		m_BossBreakFlag = true;
		m_BossScoreIndex++;
		if (m_BossScoreIndex > 2) {
			m_BossScoreIndex = 0;
		}
	}

	public static void SetBossScoreIndex(int index) {
	}

	public static void ClearBossScoreIndex() {
		m_BossScoreIndex = 0;
	}

	public static int GetBossScoreIndex() {
		return m_BossScoreIndex;
	}

	/// <summary>
	/// Time since play began, used by ExecGame to open the face panel once after one second;
	/// m_FaceFlag marks that this has happened. Both are reset on the result and clear screens.
	/// </summary>
	private float m_FaceOpenTime = 0.0f;
	private bool m_FaceFlag = false;

	// Update is called once per frame
	void Update() {
		//この関数内でしか使わない変数はキャッシュに記録しても速くなく、メモリ消費が増える
		//GetComponentもキャッシュしない方が速い場合がある。何で速くなるか考えてから使いましょう
		if (Native.getSoundResume() == 0) {
			//サウンド音量（BGM、SE）を再開する
			AudioListener.pause = false;
			// A sound-resume value of 0 from the native layer unmutes all audio; any other value
			// pauses and mutes it.
			AudioListener.volume = 1.0f;
		} else {
			//サウンド音量（BGM、SE）を一時停止する
			AudioListener.pause = true;
			AudioListener.volume = 0.0f;
		}

		// Exactly one handler runs per frame. A handler that calls ReqState only takes effect on
		// the next frame, so each state's code runs at least once before the next state begins.
		// States not listed, such as NONE, do nothing.
		switch (m_State) {
		case STATE.INIT:
			ExecInit();
			break;
			//	スタート------------------------------------
		case STATE.START:
			ExecStart();
			break;
		case STATE.TITLE00:
			ExecTitle00();
			break;
		case STATE.TITLE01:
			ExecTitle01();
			break;
		case STATE.TITLE02:
			ExecTitle02();
			break;
			//	共通->前のステートへ戻る
		case STATE.GOTO_PREV:
			ExecGotoPrev();
			break;
			//	設定準備
		case STATE.SETUP_READY:
			ExecSetupReady();
			break;
			//	設定---------------------------------------
		case STATE.SETUP_START00:
			ExecSetupStart00();
			break;
		case STATE.SETUP_START01:
			ExecSetupStart01();
			break;
		case STATE.SETUP_START02:
			ExecSetupStart02();
			break;
		case STATE.SETUP01:
			ExecSetup01();
			break;
		case STATE.SETUP02:
			ExecSetup02();
			break;
		//	プレイヤー選択解除ダイアログ
		case STATE.SETUP_UNLOCK_DIALOG:
			ExecSetupUnLockDialog();
			break;
		case STATE.SETUP_UNLOCK_NO_MONEY_DIALOG:
			ExecSetUnLockNoMoney();
			break;
		//	プレイヤー選択
		case STATE.SETUP_SELECT_00:
			ExecSetupSelect00();
			break;
		case STATE.SETUP_SELECT_01:
			ExecSetupSelect01();
			break;
		case STATE.SETUP_SELECT_02:
			ExecSetupSelect02();
			break;
		case STATE.SETUP_SELECT_03:
			ExecSetupSelect03();
			break;
		//	レベルアップ確認ダイアログ
		case STATE.SETUP_LEVEL_00:
			ExecSetupLevel00();
			break;
		case STATE.SETUP_LEVEL_NO_MONEY_DIALOG:
			ExecSetLevelNoMoney();
			break;
			//	コンフィグ-----------------------------------
		case STATE.CONFIG00:
			ExecConfig00();
			break;
		case STATE.CONFIG01:
			ExecConfig01();
			break;
		case STATE.CONFIG02:
			ExecConfig02();
			break;
			//	インフォ-------------------------------------
		case STATE.INFO00:
			ExecInfo00();
			break;
		case STATE.INFO01:
			ExecInfo01();
			break;
		case STATE.SCORE00:
			ExecScore00();
			break;
		case STATE.SCORE01:
			ExecScore01();
			break;
			//	ショップ-------------------------------------
		case STATE.SHOP00:
			ExecShop00();
			break;
		case STATE.SHOP01:
			ExecShop01();
			break;
		case STATE.SHOP02:
			ExecShop02();
			break;
			//	Help-------------------------------------
		case STATE.HELP00:
			ExecHelp00();
			break;
		case STATE.HELP01:
			ExecHelp01();
			break;
		case STATE.HELP02:
			ExecHelp02();
			break;
			//	共通-----------------------------------------
		case STATE.REQ_NEXT:
			ExecReqNext();
			break;
			//	ゲーム前-------------------------------------
		case STATE.GAME_READY00:
			ExecGameReady00();
			break;
		case STATE.GAME_READY01:
			ExecGameReady01();
			break;
		case STATE.GAME_TUTORIAL00:
			ExecGameTutorial00();
			break;
		case STATE.GAME_TUTORIAL01:
			ExecGameTutorial01();
			break;
		case STATE.GAME_TUTORIAL02:
			ExecGameTutorial02();
			break;
		case STATE.GAME_TUTORIAL03:
			ExecGameTutorial03();
			break;
		case STATE.GAME_TUTORIAL04:
			ExecGameTutorial04();
			break;
			//	ゲーム---------------------------------------
		case STATE.GAME:
			ExecGame();
			break;
		case STATE.GAME_OVER:
			ExecGameOver();
			break;
			//	リザルト-------------------------------------
		case STATE.RESULT00:
			ExecResult00();
			break;
		case STATE.RESULT01:
			ExecResult01();
			break;
		case STATE.RESULT02:
			ExecResult02();
			break;
		case STATE.RESULT03:
			ExecResult03();
			break;
		case STATE.RESULT04:
			ExecResult04();
			break;
		case STATE.RESULT05:
			ExecResult05();
			break;
		case STATE.RESULT_COUNT_UP:
			ExecResultCountUp();
			break;
		case STATE.RESULT_CLEAR_BONUS:
			ExecResultClearBonus();
			break;
		case STATE.RESULT09:
			ExecResult09();
			break;
		case STATE.RESULT10:
			ExecResult10();
			break;
		case STATE.RESULT11:
			ExecResult11();
			break;
		case STATE.RESULT13:
			ExecResult13();
			break;
			//	クリア-----------------------------------
		case STATE.CLEAR:
			ExecClear();
			break;
			//	復活メダル-----------------------------------
		case STATE.REVIVAL_CHECK00:
			ExecRevival00();
			break;
		case STATE.REVIVAL_CHECK01:
			ExecRevival01();
			break;
		case STATE.REVIVAL_CHECK02:
			ExecRevival02();
			break;
		case STATE.MEDAL00:
			ExecMedal00();
			break;
		case STATE.MEDAL01:
			ExecMedal01();
			break;
		case STATE.NON_MEDAL00:
			ExecNonMedal00();
			break;
		case STATE.NON_MEDAL01:
			ExecNonMedal01();
			break;
		case STATE.NON_MEDAL02:
			ExecNonMedal02();
			break;
		}

		// The dialog sub-machine runs after the main handler, so a dialog requested this frame is
		// already stepped this frame. Button presses are cleared last, so both machines see the
		// same press.
		ExexDialog();

		GUIManager.ClearButtonPress();
	}

	//	LateUpdate
	void LateUpdate() {
		// During play the UI camera is put back at x = 0, undoing the -1000 offset that ExecClear
		// applies.
		if (IsGame()) {
			setUICamera(0);
		}


		// 前のフレームから1/30秒に経過したフレーム数
		deltaFrameCount =  Time.deltaTime * 30.0f;

		// The frame counters advance only in the GAME state, once per rendered frame whatever the
		// frame rate.
		if (IsGame()) {
			++shotTiming;	//	時間管理用
			++mainTiming;	//	時間管理用

		}	//	ゲーム中のみカウントする

		// The pause check comes before the GAME check, so the managers do not advance while
		// paused. Sample applies the stopped animation pose at once.
		if (gamePauseFlag) {
			// アニメーション止める
			if (stageAnimation) {
				Util.pauseAnimations(stageAnimation, true);
				stageAnimation.Sample();			//再生を更新させる
			}

			deltaFrameCount = 0.0f;
		} else 
		if (IsGame()) {
			EnemyManager.update(deltaFrameCount);			//エネミーマネージャー更新
			ShotManager.update(deltaFrameCount);
			BulletManager.update(deltaFrameCount);
		}

	}

	/// <summary>
	/// Moves the UI camera horizontally and keeps its y and z.
	/// </summary>
	private static void setUICamera(float	xp) {
		Vector3	pos = uICameraObject.transform.position;
		pos.x = xp;
		uICameraObject.transform.position = pos;
	}

	//	カメラ情報の更新
	public static void UpdateMatrix() {
		//――――――――――――――――――――――――――――――――――――――
		//   ゲーム画面用から射影用への変換行列
		p2gMatrix = gameCamera.cameraToWorldMatrix;
		// Read right to left, p2gMatrix takes a world point into the 3D camera's clip space and
		// then back out through the inverse of the game camera's projection into the game camera's
		// world. A point thus lands where it appears on screen. The other three matrices repeat
		// this pattern for the reverse direction and for the UI camera, and all four must be
		// rebuilt whenever a camera moves or changes projection.
		p2gMatrix *= Matrix4x4.Inverse(gameCamera.projectionMatrix);
		p2gMatrix *= persCamera.projectionMatrix;
		p2gMatrix *= persCamera.worldToCameraMatrix;

		//   射影用からゲーム画面用への変換行列
		g2pMatrix = persCamera.cameraToWorldMatrix;
		// The inverse of p2gMatrix's chain: from the game camera's world through its projection to
		// the 3D camera's world.
		g2pMatrix *= Matrix4x4.Inverse(persCamera.projectionMatrix);
		g2pMatrix *= gameCamera.projectionMatrix;
		g2pMatrix *= gameCamera.worldToCameraMatrix;

		// From the UI camera's world to the game camera's world.
		u2gMatrix = gameCamera.cameraToWorldMatrix;
		u2gMatrix *= Matrix4x4.Inverse(gameCamera.projectionMatrix);
		u2gMatrix *= uICamera.projectionMatrix;
		u2gMatrix *= uICamera.worldToCameraMatrix;

		// From the game camera's world to the UI camera's world.
		g2uMatrix = uICamera.cameraToWorldMatrix;
		g2uMatrix *= Matrix4x4.Inverse(uICamera.projectionMatrix);
		g2uMatrix *= gameCamera.projectionMatrix;
		g2uMatrix *= gameCamera.worldToCameraMatrix;

	}

	/// <summary>
	/// Linear search over TypePriceParam; a type with no entry costs 0.
	/// </summary>
	public int GetTypePrice(TYPE type) {
		for (int i = 0; i < TypePriceParam.Length; ++i) {
			if (TypePriceParam[i].type == type) {
				return TypePriceParam[i].price;
			}
		}
		return 0;
	}
	//---------------------------------------------------------------------

	public static void gameClear() {
		// Only sets a flag; ExecGame checks it on its next frame and opens the result screen.
		m_GameClearFlag = true;
	}

	//---------------------------------------------------------------------

	private void ExecInit() {
		// Runs once per launch. On first run, save data is reset to the starting values: stage 0,
		// full continues, 3 bombs, type A unlocked and selected. Debug builds with debugMax get 99
		// tickets and maximum honey.
		if (Data.GetGameInitialize()) {
			Data.Clear();
			Data.SetFirstMovie();
			Data.SetLastTime(System.DateTime.Now);
			Data.SetStageNumber(0);
			Data.SetContinueCount(ContinueMax);
			Data.SetBombCount(3);
			Data.SetHoneyCount(0);
			Data.SetRetryTicketCount(0);
			Data.UnLockType(TYPE.A);
			Data.SetSelectType(TYPE.A);
			if (Property.debugMax) {
				Data.SetRetryTicketCount(99);
				Data.SetHoneyCount(Data.MaxHoney);
			}
			Data.SetGameInitialize();
		}

		Data.UpdateDailyPresentStatus();

		stageNum = Data.GetStageNumber();
		// Continues are refilled from the elapsed time before the title appears, so the setup
		// screen shows current values.
		Data.UpdateContinueCount(ContinueMinutes, ContinueMax);
		ReqState(STATE.START);
	}

	private void ExecStart() {
		// Loads the title atlas and BGM and starts the fade-in; TITLE00 waits for it.
		Native.SetProgressBar(false);
		TitleLoad();
		GUIManager.SetActive(GUIManager.KIND.TITLE, true);
		SoundManager.loadBGM(new string[] { "BGM_001" });
		SoundManager.playBGM("BGM_001", false);
		GUIManager.PlayMovieFadeIn();
		ReqState(STATE.TITLE00);
	}

	private void ExecTitle00() {
		// Each title step waits for the previous GUI motion to finish, in order: movie fade-in,
		// then logo move, then push prompt and button.
		if (GUIManager.IsMovieFadeIn()) {
			return;
		}
		GUIManager.TitleMoveLogo(true);
		ReqState(STATE.TITLE01);
	}

	private void ExecTitle01() {
		if (GUIManager.IsTitleMoveLogo()) {
			return;
		}
		GUIManager.SetActive(GUIManager.KIND.START, false);
		GUIManager.TitleMovePush(true);
		GUIManager.TitleMoveButton(true);
		ReqState(STATE.TITLE02);
	}

	private void ExecTitle02() {
		// Any Fire1 press leaves the title. Going through ReqNextState fades out and then
		// deactivates the TITLE GUI before SETUP_START00.
		if (Input.GetButtonDown("Fire1")) {
			SoundManager.PlaySE("SE_015");
			ReqNextState(STATE.SETUP_START00, GUIManager.KIND.TITLE);
		}
	}

	//---------------------------------------------------------------------

	private void ExecGotoPrev() {
		// Translates the saved return state. Both setup states rebuild the setup screen from
		// SETUP_START00. Returning to REVIVAL_CHECK00 goes through REVIVAL_CHECK01, which fades in
		// before reopening the revival dialog. Returning to NON_MEDAL00 first releases the menu
		// atlas that the shop loaded.
		if (m_PrevStartState == STATE.SETUP01) {
			ReqState(STATE.SETUP_START00);
		}
		else if (m_PrevStartState == STATE.SETUP_SELECT_02) {
			ReqState(STATE.SETUP_START00);
		}
		else if (m_PrevStartState == STATE.REVIVAL_CHECK00) {
			ReqState(STATE.REVIVAL_CHECK01);
		} else if (m_PrevStartState == STATE.NON_MEDAL00) {
			MenuRelease();
			ReqState(STATE.NON_MEDAL01);
		} else {
			ReqState(m_PrevStartState);
		}
		m_PrevStartState = STATE.NONE;
	}

	private void ExecSetupReady() {
		// Entry point after the result screen: it restarts the menu BGM and rebuilds the setup
		// screen.
		SoundManager.loadBGM(new string[] { "BGM_001" });
		SoundManager.playBGM("BGM_001", false);
		ReqState(STATE.SETUP_START00);
	}

	private void ExecSetupStart00() {
		// The title atlas is released before the menu atlas is loaded, so the two textures are
		// never loaded together.
		GUIManager.DestroyTitle();
		TitleRelease();

		MenuLoad();

		GUIManager.SetActive(GUIManager.KIND.SETUP, true);

		GUIManager.SetActive(GUIManager.KIND.SETUP_ACCOUNT, false);
		GUIManager.CloseSetupType(m_SetupPlayer, m_SetupPlayerPreFix, Data.GetTypeLevel(m_PlayerType));
		OpenSetupList(m_SetupPlayer, m_PlayerType);
		GUIManager.OpenSetupTypeA();
		GUIManager.OpenSetupTypeB();
		GUIManager.OpenSetupTypeC();
		GUIManager.CloseSetupClsBtn();
		m_PrevStartState = STATE.NONE;
		ReqState(STATE.SETUP_START01);
	}

	private void ExecSetupStart01() {
		// Waits for the type panels to finish moving before the screen takes input.
		if (GUIManager.IsMoveSetupType()) {
			return;
		}
		GUIManager.BackSetupTypeA();
		GUIManager.BackSetupTypeB();
		GUIManager.BackSetupTypeC();
		GUIManager.FadeIn();
		// The review prompt is requested at most once, after stage index 5 is reached, and the
		// flag is saved first so it is not shown again.
		if ((stageNum >= 5)
		&&  (!Data.GetReView()) ) {
			Data.SetReView();
			Native.goReview();
		}

		ReqState(STATE.SETUP01);
	}

	private void ExecSetupStart02() {
		// Opens setup with the account panel shown and goes straight to SETUP_SELECT_02, the state
		// where a type is already selected.
		GUIManager.DestroyTitle();

		GUIManager.SetActive(GUIManager.KIND.SETUP, true);
		GUIManager.SetActive(GUIManager.KIND.SETUP_ACCOUNT, true);
		GUIManager.FadeIn();
		m_PrevStartState = STATE.NONE;
		ReqState(STATE.SETUP_SELECT_02);
	}

	/// <summary>
	/// Starting needs at least one continue. The caller's state is saved as the return state, and
	/// SETUP02 waits for the fade-out before leaving setup.
	/// </summary>
	private void ReqGameStart(STATE state) {
		if (Data.GetContinueCount() > 0) {
			m_PrevStartState = state;
			SoundManager.PlaySE("SE_015");
			GUIManager.FadeOut();
			ReqState(STATE.SETUP02);
		} else {
			SoundManager.PlaySE("SE_016");
		}
	}

	/// <summary>
	/// The current setup state is saved so GOTO_PREV can return to it when config closes;
	/// ReqInfoStart and ReqShopStart below work the same way.
	/// </summary>
	private void ReqConfigStart() {
		SoundManager.PlaySE("SE_015");
		m_PrevStartState = m_State;
		ReqNextState(STATE.CONFIG00, GUIManager.KIND.SETUP);
	}

	private void ReqInfoStart() {
		SoundManager.PlaySE("SE_015");
		m_PrevStartState = m_State;
		ReqNextState(STATE.INFO00, GUIManager.KIND.SETUP);
	}

	private void ReqShopStart() {
		SoundManager.PlaySE("SE_015");
		m_PrevStartState = m_State;
		ReqNextState(STATE.SHOP00, GUIManager.KIND.SETUP);
	}

	/// <summary>
	/// A ticket can be spent only when one is owned and continues are below ContinueMax. With no
	/// continues left, the shop opens instead. Otherwise an error sound plays; for example, 0
	/// tickets and 3 continues gives only the sound.
	/// </summary>
	private void ReqMedalStart() {
		if ((Data.GetRetryTicketCount() > 0) && (Data.GetContinueCount() < ContinueMax)) {
			SoundManager.PlaySE("SE_015");
			m_PrevStartState = m_State;
			ReqDialog(GUIManager.DIALOG_KIND.RECOVERY_CHECK, GameString.GetString("SETUP_USE_COIN"));	//	はい、いいえで応答する
			ReqState(STATE.MEDAL00);
		}
		else if (Data.GetContinueCount() <= 0) {	
			ReqShopStart();
		} else {
			SoundManager.PlaySE("SE_016");
		}
	}

	//---------------------------------------------------------------------

	//	ゲーム設定
	private void ExecSetup01() {
		// Continue count and labels are refreshed every frame, before the fade and motion checks,
		// so the timer display keeps running during transitions.
		Data.UpdateContinueCount(ContinueMinutes, ContinueMax);

		GUIManager.UpdateSetup(Data.GetStageNumber(), Data.GetContinueCount(), Data.GetLastTime(), Data.GetHoneyCount());
		if (GUIManager.IsFade()) {
			return;
		}
		if (GUIManager.IsMoveSetupType()) {
			return;
		}

		// For type selection, a locked type opens either a not-enough-honey message or a purchase
		// confirmation, depending on its price. An unlocked type is saved as selected and its
		// panel is expanded through SETUP_SELECT_00. The three branches differ only in which panel
		// moves and which two close.
		string btn = GUIManager.GetButtonPress();
		if (btn == "StartPanel") {
			ReqGameStart(m_State);
			return;
		} else if (btn == "ConfigPanel") {
			ReqConfigStart();
			return;
		} else if (btn == "InfoPanel") {
			ReqInfoStart();
			return;
		} else if (btn == "ShopPanel") {
			ReqShopStart();
			return;
		} else if (btn == "MsgPanel") {
			ReqMedalStart();
			return;
		}  else if (btn == "MoreGamesPanel") {
			if (Property.language == Property.targetLanguage) {
				Native.goDeveloperSite();
			}
			return;
		//プレイヤーA選択
		} else if (btn == "selectA") {
			SoundManager.PlaySE("SE_015");
			m_SetupPlayer = GUIManager.GetSetupTypeA();
			m_SetupPlayerPreFix = "A";
			m_PlayerType = TYPE.A;
			// Reads the price by array position, not through GetTypePrice.
			m_TypePrice = TypePriceParam[(int)m_PlayerType].price;
			if (!Data.CheckUnLockType(m_PlayerType)) {
				if (Data.GetHoneyCount() < m_TypePrice) {
					ReqDialog(GUIManager.DIALOG_KIND.COMMON_MSG, GameString.GetString("NON_HONEY"));
					ReqState(STATE.SETUP_UNLOCK_NO_MONEY_DIALOG);
				} else {
					ReqDialog(GUIManager.DIALOG_KIND.TYPE_UNLOCK, GameString.GetString("HONEY_PLAYER_BUY"));
					ReqState(STATE.SETUP_UNLOCK_DIALOG);
				}
			} else {
				Data.SetSelectType(m_PlayerType);
				GUIManager.MoveSetupTypeA();
				GUIManager.CloseSetupTypeB();
				GUIManager.CloseSetupTypeC();
				GUIManager.UpdateSetupType();
				GUIManager.CloseSetupFighter(m_SetupPlayer);
				GUIManager.CloseSetupStatus(m_SetupPlayer);
				ReqState(STATE.SETUP_SELECT_00);
			}
			return;
		//プレイヤーB選択
		} else if (btn == "selectB") {
			SoundManager.PlaySE("SE_015");
			m_SetupPlayer = GUIManager.GetSetupTypeB();
			m_SetupPlayerPreFix = "B";
			m_PlayerType = TYPE.B;
			m_TypePrice = TypePriceParam[(int)m_PlayerType].price;
			if (!Data.CheckUnLockType(m_PlayerType)) {
				if (Data.GetHoneyCount() < m_TypePrice) {
					ReqDialog(GUIManager.DIALOG_KIND.COMMON_MSG, GameString.GetString("NON_HONEY"));
					ReqState(STATE.SETUP_UNLOCK_NO_MONEY_DIALOG);
				} else {
					ReqDialog(GUIManager.DIALOG_KIND.TYPE_UNLOCK, GameString.GetString("HONEY_PLAYER_BUY"));
					ReqState(STATE.SETUP_UNLOCK_DIALOG);
				}
			} else {
				Data.SetSelectType(m_PlayerType);
				GUIManager.MoveSetupTypeB();
				GUIManager.CloseSetupTypeA();
				GUIManager.CloseSetupTypeC();
				GUIManager.UpdateSetupType();
				GUIManager.CloseSetupFighter(m_SetupPlayer);
				GUIManager.CloseSetupStatus(m_SetupPlayer);
				ReqState(STATE.SETUP_SELECT_00);
			}
			return;
		//プレイヤーC選択
		} else if (btn == "selectC") {
			SoundManager.PlaySE("SE_015");
			m_SetupPlayer = GUIManager.GetSetupTypeC();
			m_SetupPlayerPreFix = "C";
			m_PlayerType = TYPE.C;
			m_TypePrice = TypePriceParam[(int)m_PlayerType].price;
			if (!Data.CheckUnLockType(m_PlayerType)) {
				if (Data.GetHoneyCount() < m_TypePrice) {
					ReqDialog(GUIManager.DIALOG_KIND.COMMON_MSG, GameString.GetString("NON_HONEY"));
					ReqState(STATE.SETUP_UNLOCK_NO_MONEY_DIALOG);
				} else {
					ReqDialog(GUIManager.DIALOG_KIND.TYPE_UNLOCK, GameString.GetString("HONEY_PLAYER_BUY"));
					ReqState(STATE.SETUP_UNLOCK_DIALOG);
				}
			} else {
				Data.SetSelectType(m_PlayerType);
				GUIManager.MoveSetupTypeC();
				GUIManager.CloseSetupTypeA();
				GUIManager.CloseSetupTypeB();
				GUIManager.UpdateSetupType();
				GUIManager.CloseSetupFighter(m_SetupPlayer);
				GUIManager.CloseSetupStatus(m_SetupPlayer);
				ReqState(STATE.SETUP_SELECT_00);
			}
			return;
		}
	}

	/// <summary>
	/// After the not-enough-honey message closes, the setup screen returns without changes.
	/// </summary>
	private void ExecSetUnLockNoMoney() {
		if (IsDialogEnd()) {
			ReqState(STATE.SETUP01);
		}
	}

	/// <summary>
	/// Choice 0 (the left switch) buys the type: it subtracts the price, unlocks the type and
	/// selects it. Any other choice, including -1, cancels.
	/// </summary>
	private void ExecSetupUnLockDialog() {
		if (IsDialogEnd()) {
			if (GetDialogSelect() == 0) {
				SoundManager.PlaySE("SE_020");
				Data.AddHoneyCount(-m_TypePrice);
				Data.UnLockType(m_PlayerType);
				Data.SetSelectType(m_PlayerType);
				GUIManager.UpdateSetupType();
				ReqState(STATE.SETUP01);
			} else {
				ReqState(STATE.SETUP01);
			}
		}
	}

	//	ロビー
	private void ExecSetup02() {
		//	ロビー画面では集計用データ以外は変更しない

		GUIManager.UpdateSetup(Data.GetStageNumber(), Data.GetContinueCount(), Data.GetLastTime(), Data.GetHoneyCount());
		// Deactivates the setup GUI only after the fade-out started in ReqGameStart has finished.
		if (GUIManager.IsFade()) {
			return;
		}
		GUIManager.SetActive(GUIManager.KIND.SETUP, false);
		// On the first game the help pages run in tutorial mode before play; the tutorial flag is
		// saved so this happens only once.
		if (Data.GetTutorial()) {
			m_TutorialFlag = true;
			Data.SetTutorial();
			ReqState(STATE.HELP00);
		} else {
			ReqState(STATE.GAME_READY00);
		}
	}

	//	プレイヤー選択
	private void ExecSetupSelect00() {
		// Opens the selected type's detail and account panels once its move has stopped, showing
		// the next level-up cost.
		if (GUIManager.IsMoveSetupType()) {
			return;
		}
		GUIManager.OpenSetupType(m_SetupPlayer, m_SetupPlayerPreFix, Data.GetTypeLevel(m_PlayerType));
		GUIManager.OpenSetupAccount(m_PlayerType, GetLevelUpCost(m_PlayerType));
		ReqState(STATE.SETUP_SELECT_01);
	}

	/// <summary>
	/// Waits until the type panel reports it has finished opening.
	/// </summary>
	private void ExecSetupSelect01() {
		if (GUIManager.IsSetupType(m_SetupPlayer, m_SetupPlayerPreFix)) {
			return;
		}
		ReqState(STATE.SETUP_SELECT_02);
	}

	//	次のレベルへの費用(最大レベルなら-1)
	public int GetLevelUpCost(TYPE type) {
		// Returns -1 at L5 or when no row matches. Otherwise it returns the price of the row for
		// the same type at the next level; for example, type A at L2 looks for the (A, L3) row.
		LEVEL level = Data.GetTypeLevel(type);
		if (level == LEVEL.L5) {
			return -1;
		}
		for (int i = 0; i < TypeParam.Length; ++i) {
			if ((TypeParam[i].type == type) && ((int)TypeParam[i].level == (int)level + 1)) {
				return TypeParam[i].priceHoney;
			}
		}
		return -1;
	}

	/// <summary>
	/// Setup with a type expanded: it offers the same menu buttons as SETUP01 plus LevelUp, and
	/// pressing any type button collapses the selection.
	/// </summary>
	private void ExecSetupSelect02() {
		Data.UpdateContinueCount(ContinueMinutes, ContinueMax);

		GUIManager.UpdateSetup(Data.GetStageNumber(), Data.GetContinueCount(), Data.GetLastTime(), Data.GetHoneyCount());

		string btn = GUIManager.GetButtonPress();
		if (btn == "StartPanel") {
			ReqGameStart(m_State);
			return;
		} else if (btn == "ConfigPanel") {
			ReqConfigStart();
			return;
		} else if (btn == "InfoPanel") {
			ReqInfoStart();
			return;
		} else if (btn == "ShopPanel") {
			ReqShopStart();
			return;
		} else if (btn == "MsgPanel") {
			ReqMedalStart();
			return;
		} else if (btn == "MoreGamesPanel") {
			if (Property.language == Property.targetLanguage) {
				Native.goDeveloperSite();
			}
			return;
		} else if (btn == "LevelUp") {
			// The level-up cost is checked against the current honey before the dialog opens.
			// ExecSetupLevel00 works out the cost again once the dialog closes.
			int cost = GetLevelUpCost(Data.GetSelectType());
			if (cost == -1) {
				SoundManager.PlaySE("SE_016");
			} else {
				SoundManager.PlaySE("SE_015");
				if (Data.GetHoneyCount() >= cost) {
					ReqDialog(GUIManager.DIALOG_KIND.POWERUP_CHECK, GameString.GetString("HONEY_LEVEL_UP"));
					ReqState(STATE.SETUP_LEVEL_00);
				} else {
					ReqDialog(GUIManager.DIALOG_KIND.COMMON_MSG, GameString.GetString("NON_HONEY"));
					ReqState(STATE.SETUP_LEVEL_NO_MONEY_DIALOG);
				}
			}
			return;
		} else if ((btn == "selectA") || (btn == "selectB") || (btn == "selectC")) {
			SoundManager.PlaySE("SE_016");
			GUIManager.CloseSetupType(m_SetupPlayer, m_SetupPlayerPreFix, Data.GetTypeLevel(m_PlayerType));
			GUIManager.CloseSetupAccount();
			ReqState(STATE.SETUP_SELECT_03);
			return;
		}
	}

	private void ExecSetLevelNoMoney() {
		if (IsDialogEnd()) {
			ReqState(STATE.SETUP_SELECT_02);
		}
	}

	/// <summary>
	/// Refreshes the type list and opens the fighter and status panels, then sends the given type's
	/// panel back and the other two forward; TYPE.NONE moves none of them.
	/// </summary>
	private void OpenSetupList(GameObject obj, TYPE type) {
		GUIManager.UpdateSetupType();
		GUIManager.OpenSetupFighter(obj);
		GUIManager.OpenSetupStatus(obj);
		if (type == TYPE.A) {
			GUIManager.BackSetupTypeA();
			GUIManager.OpenSetupTypeB();
			GUIManager.OpenSetupTypeC();
		}
		if (type == TYPE.B) {
			GUIManager.BackSetupTypeB();
			GUIManager.OpenSetupTypeA();
			GUIManager.OpenSetupTypeC();
		}
		if (type == TYPE.C) {
			GUIManager.BackSetupTypeC();
			GUIManager.OpenSetupTypeA();
			GUIManager.OpenSetupTypeB();
		}
	}

	/// <summary>
	/// Waits for the collapse to finish before rebuilding the list.
	/// </summary>
	private void ExecSetupSelect03() {
		if (GUIManager.IsSetupType(m_SetupPlayer, m_SetupPlayerPreFix)) {
			return;
		}
		OpenSetupList(m_SetupPlayer, m_PlayerType);
		ReqState(STATE.SETUP01);
	}

	//	レベルアップ確認ダイアログ
	private void ExecSetupLevel00() {
		// On confirmation it pays the cost and raises the level by one. The account panel then
		// shows the next cost, which is -1 once L5 is reached, and the shot display shows the new
		// level and the level after it.
		if (IsDialogEnd()) {
			int cost = GetLevelUpCost(m_PlayerType);
			LEVEL level = Data.GetTypeLevel(m_PlayerType);
			if (GetDialogSelect() == 0) {
				SoundManager.PlaySE("SE_019");
				Data.AddHoneyCount(-cost);
				Data.SetTypeLevel(m_PlayerType, level + 1);
				GUIManager.UpdateAccountLevel(m_PlayerType, GetLevelUpCost(m_PlayerType));
				GUIManager.UpdateSetupShot(m_SetupPlayer, level + 1, level + 2);
			}
			ReqState(STATE.SETUP_SELECT_02);
		}
	}

	//	GAME
	private void ExecGameReady00() {

		// The menu atlas is released before play and garbage is collected before the stage loads.
		MenuRelease();

		Common.GarbageCollection();
		SoundManager.loadBGM(new string[] { "BGM_001" });
		SoundManager.playBGM("BGM_001", false);
		ReqState(STATE.GAME_READY01);
	}

	private void ExecGameReady01() {
		GUIManager.SetActive(GUIManager.KIND.FACE, true);

		TYPE type = Data.GetSelectType();
		// The shot pattern is set from the saved type and level before gameStart builds the stage.
		setPlayerFighterLevel(type, Data.GetTypeLevel(type));

		Touch	touch;
		touch = new Touch();
		gameStart(touch, Vector2.zero, false);

		// Per-run flags and counters are reset after gameStart, so nothing from the previous run
		// carries into this one.
		m_GameClearFlag = false;
		m_BossBreakFlag = false;

		m_UseBombCount = 0;
		m_DeadCount = 0 ;


		GUIManager.FadeIn();
		// The first game disables the control pad and runs the tutorial states; otherwise play is
		// unpaused, which also enables the controls, and the state goes straight to GAME.
		if (Data.GetTutorialGame()) {
			SetPlayerControl(false);
			ReqState(STATE.GAME_TUTORIAL00);
		} else {
			gamePause(touch, Vector2.zero, false);
			ReqState(STATE.GAME);
		}

	}

	//---------------------------------------------------------------------

	private void ExecReqNext() {
		// Second half of ReqNextState: once the fade-out is done, the previous GUI kind is
		// deactivated, garbage is collected, and the state changes to the stored target.
		if (GUIManager.IsFade()) {
			return;
		}
		GUIManager.SetActive(m_NonActGUIKind, false);
		Common.GarbageCollection();
		ReqState(m_NextState);
	}

	//---------------------------------------------------------------------

	private void ExecGameTutorial00() {
		// Tutorial sequence: wait for the fade, open the face panel, wait for it, mute BGM and
		// show the tutorial panel, pause, wait for Fire1, close the panel, then unpause and unmute
		// in GAME_TUTORIAL04.
		if (GUIManager.IsFade()) {
			return;
		}
		GUIManager.UpdateFace(score_, honey_, killEnemys_, Data.GetBombCount(), Data.GetContinueCount(), Data.GetRetryTicketCount(), false);
		GUIManager.OpenFace(Main.stageNum);
		ReqState(STATE.GAME_TUTORIAL01);
	}

	private void ExecGameTutorial01() {
		if (GUIManager.IsMoveFace()) {
			return;
		}
		SoundManager.muteBGM = true;
		SoundManager.PlaySE("SE_020");
		GUIManager.OpenFaceTutorial();
		ReqState(STATE.GAME_TUTORIAL02);
	}

	private void ExecGameTutorial02() {
		if (GUIManager.IsMoveFaceTutorial()) {
			return;
		}
		// Pausing here stops the stage while the tutorial panel is shown; GAME_TUTORIAL04 resumes
		// it.
		gamePause(new Touch(), Vector2.zero, true);
		ReqState(STATE.GAME_TUTORIAL03);
	}

	private void ExecGameTutorial03() {
		if (Input.GetButtonDown("Fire1")) {
			SoundManager.PlaySE("SE_015");
			GUIManager.CloseFaceTutorial();
			ReqState(STATE.GAME_TUTORIAL04);
		}
	}

	private void ExecGameTutorial04() {
		if (GUIManager.IsMoveFaceTutorial()) {
			return;
		}
		gamePause(new Touch(), Vector2.zero, false);
		SoundManager.muteBGM = false;
		ReqState(STATE.GAME);
	}

	//---------------------------------------------------------------------

	//	Game
	private void ExecGame() {
		// Runs every play frame: it updates the face display, opens the face panel once, checks
		// for clear before death so a clear wins when both happen on the same frame, and handles
		// the pause button.
		GUIManager.UpdateFace(score_, honey_, killEnemys_, Data.GetBombCount(), Data.GetContinueCount(), Data.GetRetryTicketCount(), false);

		GUIManager.UpdateBossGauge();

		m_FaceOpenTime += Time.deltaTime;
		if ((m_FaceOpenTime >= 1.0f) && !m_FaceFlag) {
			// In the tutorial run the face panel was already opened by GAME_TUTORIAL00, so this
			// step only records that the tutorial game is done.
			if (Data.GetTutorialGame()) {
				Data.SetTutorialGame();
			} else {
				GUIManager.OpenFace(Main.stageNum);
			}
			m_FaceFlag = true;
		}

		if (m_GameClearFlag) {
			GUIManager.UpdateFace(score_, honey_, killEnemys_, Data.GetBombCount(), Data.GetContinueCount(), Data.GetRetryTicketCount(), true);
			ReqGameClear();
			return;
		}
		// Each death costs one continue. While any remain the player respawns; at 0 the game
		// pauses and the retry-ticket dialog decides. For example, 1 continue left goes to 0 and
		// opens that dialog.
		if (Player.IsDeath()) {
			Native.TrackPageView("/D/"+ (stageNum+1) );
			m_DeadCount++;
			Data.AddContinueCount(-1);
			if (Data.GetContinueCount() > 0) {
				Player.respawn();
			} else {
				gamePause(new Touch(), Vector2.zero, true);
				CheckRetryTicket();
				GUIManager.UpdateFace(score_, honey_, killEnemys_, Data.GetBombCount(), Data.GetContinueCount(), Data.GetRetryTicketCount(), true);
				return;
			}
		}

		string	btn = GUIManager.GetButtonPress();
		if (btn == "pauseBTN") {
			UsePause();
		}

	}

	/// <summary>
	/// With no tickets the no-ticket dialog offers the shop; otherwise the revival dialog offers to
	/// spend one.
	/// </summary>
	private void CheckRetryTicket() {
		if (Data.GetRetryTicketCount() <= 0) {
			ReqDialog(GUIManager.DIALOG_KIND.NON_MEDAL, GameString.GetString("UI_DIALOG_NON_MEDAL"));
			ReqState(STATE.NON_MEDAL00);
		} else {
			ReqDialog(GUIManager.DIALOG_KIND.REVAIVAL_CHECK, string.Empty);	//	はい、いいえで応答する
			ReqState(STATE.REVIVAL_CHECK00);
		}
	}

	/// <summary>
	/// Toggles pause together with the pause background and BGM mute; the sound played reflects the
	/// direction of the toggle.
	/// </summary>
	public void UsePause() {

		Touch	touch;
		touch = new Touch();
		//	ポーズボタン
		if (gamePauseFlag) {
			SoundManager.PlaySE("SE_016");
			GUIManager.SetPauseBG(false);
			gamePause(touch, Vector2.zero, false);
			SoundManager.muteBGM = false;
		} else {
			SoundManager.PlaySE("SE_015");
			GUIManager.SetPauseBG(true);
			gamePause(touch, Vector2.zero, true);
			SoundManager.muteBGM = true;
		}
	}

	public static void UseBomb() {
		//プレイ画面or詳しく操作画面のときに使えない
		if ((Data.GetBombCount() > 0) && !gamePauseFlag) {
			// A bomb is used only when one is owned, the game is not paused and no bomb effect is
			// still playing. The use is counted for the result screen before a bomb is removed
			// from saved data.
			if (!EffectManager.isPlayBomb()) {
				m_UseBombCount++;
				SoundManager.PlaySE("SE_015");
				Player.onBomb(20.0f);
				Data.AddBombCount(-1);
			} else {
				SoundManager.PlaySE("SE_016");
			}
		} else {
			SoundManager.PlaySE("SE_016");
		}
	}

	/// <summary>
	/// Called every frame in GAME_OVER, but ReqResult leaves the state at RESULT00, so the results
	/// open only once.
	/// </summary>
	private	void ExecGameOver() {
		ReqResult(true, score_, honey_, killEnemys_, m_UseBombCount, m_DeadCount);
	}
	//---------------------------------------------------------------------

	//	Result
	private void ExecResult00() {
		// Runs after the result panel has opened. Totals, honey and stage progress are committed
		// and saved here, before the count-up, so leaving the app partway through the results
		// keeps them.
		if (GUIManager.IsMoveResult()) {
			return;
		}
		Data.AddTotalScore(score_);
		Data.AddTotalHoney(honey_);
		Data.AddTotalShotDown(killEnemys_);
		Data.AddTotalBomb(m_UseBombCount);
		Data.AddTotalDead(m_DeadCount);
		Data.AddHoneyCount(honey_);
		if (m_GameClearFlag) {
			Data.AddStageNumber(1);
		}
		Data.Save();
		m_FaceFlag = false;
		m_FaceOpenTime = 0.0f;
		GUIManager.OpenResultScore();
		GUIManager.CloseFace();
		ReqState(STATE.RESULT01);
	}

	/// <summary>
	/// RESULT01 to RESULT04 each wait for the previous row's motion before opening the next row:
	/// honey, shot down, bomb, dead.
	/// </summary>
	private void ExecResult01() {
		if (GUIManager.IsMoveResult()) {
			return;
		}
		GUIManager.OpenResultHoney();
		ReqState(STATE.RESULT02);
	}

	private void ExecResult02() {
		if (GUIManager.IsMoveResult()) {
			return;
		}
		GUIManager.OpenResultShotDown();
		ReqState(STATE.RESULT03);
	}

	private void ExecResult03() {
		if (GUIManager.IsMoveResult()) {
			return;
		}
		GUIManager.OpenResultBomb();
		ReqState(STATE.RESULT04);
	}

	private void ExecResult04() {
		if (GUIManager.IsMoveResult()) {
			return;
		}
		GUIManager.OpenResultDead();
		ReqState(STATE.RESULT05);
	}

	private void ExecResult05() {
		if (GUIManager.IsMoveResult()) {
			return;
		}
		// The share buttons appear only after a clear.
		if (m_GameClearFlag) {
			GUIManager.OpenResultFaceBook();
			GUIManager.OpenResultTwitter();
		}
		ReqState(STATE.RESULT_COUNT_UP);
	}

	private void ExecResultCountUp() {
		// Every 0.05 s each shown value n becomes 2n + 1, capped at its target. For a target of
		// 100 the steps are 1, 3, 7, 15, 31, 63, 100, so any total finishes within a few dozen
		// ticks.
		if (GUIManager.IsMoveResult()) {
			return;
		}
		m_ResultWaitTime += Time.deltaTime;
		if (m_ResultWaitTime >= 0.05f) {
			m_ResultNowScore += m_ResultNowScore + 1;
			m_ResultNowHoney += m_ResultNowHoney + 1;
			m_ResultNowShotDown += m_ResultNowShotDown + 1;
			m_ResultNowBomb += m_ResultNowBomb + 1;
			m_ResultNowDead += m_ResultNowDead + 1;
			if (m_ResultNowScore > m_ResultScore) {
				m_ResultNowScore = m_ResultScore;
			}
			if (m_ResultNowHoney > m_ResultHoney) {
				m_ResultNowHoney = m_ResultHoney;
			}
			if (m_ResultNowShotDown > m_ResultShotDown) {
				m_ResultNowShotDown = m_ResultShotDown;
			}
			if (m_ResultNowBomb > m_ResultBomb) {
				m_ResultNowBomb = m_ResultBomb;
			}
			if (m_ResultNowDead > m_ResultDead) {
				m_ResultNowDead = m_ResultDead;
			}
			GUIManager.SetResultScore(m_ResultNowScore);
			GUIManager.SetResultHoney(m_ResultNowHoney);
			GUIManager.SetResultShotDown(m_ResultNowShotDown);
			GUIManager.SetResultBomb(m_ResultNowBomb);
			GUIManager.SetResultDead(m_ResultNowDead);
			SoundManager.PlaySE("SE_021");
			m_ResultWaitTime = 0.0f;
		}
		// Moves on once every value has reached its target. When all targets are 0 this holds on
		// the first frame, before any tick.
		if ((m_ResultNowScore >= m_ResultScore)
		&&	(m_ResultNowHoney >= m_ResultHoney)
		&&	(m_ResultNowShotDown >= m_ResultShotDown)
		&&	(m_ResultNowBomb >= m_ResultBomb)
		&&	(m_ResultNowDead >= m_ResultDead)) {
			GUIManager.SetResultScore(m_ResultNowScore);
			GUIManager.SetResultHoney(m_ResultNowHoney);
			GUIManager.SetResultShotDown(m_ResultNowShotDown);
			GUIManager.SetResultBomb(m_ResultNowBomb);
			GUIManager.SetResultDead(m_ResultNowDead);
			ReqState(STATE.RESULT09);
		}
	}

	private void ExecResult09() {
		// stageNum still holds the stage just played here, because it is only reloaded in
		// RESULT13. Clearing stage 0 gives 3 tickets, and clearing the last stage of each group of
		// five up to index 49 gives 1; for example, index 9 gives 1 and index 54 gives none.
		if (GUIManager.IsMoveResult()) {
			return;
		}
		if (m_GameClearFlag) {
			if (stageNum == 0) {
				m_PresentRetryCoin = 3;
				ReqDialog(GUIManager.DIALOG_KIND.CLEAR_BONUS, GameString.GetString("UI_DIALOG_ITEMGET3"));
				ReqState(STATE.RESULT_CLEAR_BONUS);
			} else if (((stageNum % StageCount) == 4) && (stageNum <= 49)) {	//	50エリアまでクリアしたらアイテムを上げない
				m_PresentRetryCoin = 1;
				ReqDialog(GUIManager.DIALOG_KIND.CLEAR_BONUS, GameString.GetString("UI_DIALOG_ITEMGET1"));
				ReqState(STATE.RESULT_CLEAR_BONUS);
			} else {
				ReqState(STATE.RESULT10);
			}
		} else {
			ReqState(STATE.RESULT10);
		}
	}

	/// <summary>
	/// The bonus tickets are granted only once the dialog has fully closed.
	/// </summary>
	private void ExecResultClearBonus() {
		if (IsDialogEnd()) {
			Data.AddRetryTicketCount(m_PresentRetryCoin);
			ReqState(STATE.RESULT10);
		}
	}

	private void ExecResult10() {
		if (GUIManager.IsMoveResult()) {
			return;
		}
		ReqState(STATE.RESULT11);
	}

	/// <summary>
	/// Share posts use this run's numbers and happen only after a clear. Tapping the dark plane
	/// resets the per-run counters, after the share buttons have had their chance to use them, and
	/// leaves the results.
	/// </summary>
	private void ExecResult11() {
		string btn = GUIManager.GetButtonPress();
		if (btn == "FacePanel") {
			if (m_GameClearFlag) {
				DoFaceBook(stageNum, score_, honey_, m_UseBombCount, killEnemys_, m_DeadCount);
			}
		} else if (btn == "TwitterPanel") {
			if (m_GameClearFlag) {
				DoTwitter(stageNum, score_, honey_, m_UseBombCount, killEnemys_, m_DeadCount);
			}
		} else if (btn == "DarkPlane") {
			score_ = 0;
			honey_ = 0;
			killEnemys_ = 0;
			m_UseBombCount = 0;
			m_DeadCount = 0;

			SoundManager.PlaySE("SE_015");
			GUIManager.CloseResult(m_GameClearFlag);
			GUIManager.FadeOut();
			ReqState(STATE.RESULT13);
		}
	}

	/// <summary>
	/// Waits for both the fade and the result panel to close, then tears down the stage. After a
	/// clear, stageNum takes the incremented value saved in RESULT00.
	/// </summary>
	private void ExecResult13() {
		if (GUIManager.IsFade()) {
			return;
		}
		if (GUIManager.IsMoveResult()) {
			return;
		}
		GUIManager.SetActive(GUIManager.KIND.RESULT, false);
		GUIManager.SetActive(GUIManager.KIND.FACE, false);

		stageClear();						//それぞれのresetではフィールドを残す
		if (m_GameClearFlag) {
			stageNum = Data.GetStageNumber();
			m_GameClearFlag = false;
		}
		ReqState(STATE.SETUP_READY);
	}

	//---------------------------------------------------------------------

	private void ExecClear() {
		// The state stays here, moving the UI camera off to x = -1000 each frame; LateUpdate would
		// only move it back in GAME.
		m_FaceFlag = false;
		m_FaceOpenTime = 0.0f;
		setUICamera(-1000);
	}

	//---------------------------------------------------------------------

	private void ExecRevival00() {
		// Yes with a ticket spends it, unpauses, grants ContinueMax continues, respawns and
		// resumes. Yes without a ticket opens the shop, which saves REVIVAL_CHECK00 as the return
		// state. No ends the run.
		if (IsDialogEnd()) {
			if (GetDialogSelect() == 0) {
				if (Data.GetRetryTicketCount() > 0) {
					gamePause(new Touch(), Vector2.zero, false);
					Data.AddRetryTicketCount(-1);
					Data.AddContinueCount(Main.ContinueMax);
					Player.respawn();
					ReqState(STATE.GAME);
				} else {
					ReqShopStart();	//	店へ
				}
			} else {
				ReqState(STATE.GAME_OVER);
			}
		}
	}

	/// <summary>
	/// Reached through GOTO_PREV after the shop; it fades back in and then opens the revival dialog
	/// again.
	/// </summary>
	private void ExecRevival01() {
		GUIManager.FadeIn();
		ReqState(STATE.REVIVAL_CHECK02);
	}

	private void ExecRevival02() {
		if (GUIManager.IsFade()) {
			return;
		}
		ReqDialog(GUIManager.DIALOG_KIND.REVAIVAL_CHECK, string.Empty);
		ReqState(STATE.REVIVAL_CHECK00);
	}

	/// <summary>
	/// Yes spends one ticket for ContinueMax continues. In either case the state returns directly
	/// to the saved setup state, not through GOTO_PREV.
	/// </summary>
	private void ExecMedal00() {
		if (IsDialogEnd()) {
			if (GetDialogSelect() == 0) {
				Data.AddContinueCount(ContinueMax);
				Data.AddRetryTicketCount(-1);
				SoundManager.PlaySE("SE_015");
			} else {
				SoundManager.PlaySE("SE_016");
			}
			ReqState(m_PrevStartState);
			return;
		}
	}

	private void ExecMedal01() {
		return;
	}

	/// <summary>
	/// Yes opens the shop with NON_MEDAL00 as the return state; no ends the run.
	/// </summary>
	private void ExecNonMedal00() {
		if (IsDialogEnd()) {
			if (GetDialogSelect() == 0) {
				ReqShopStart();	//	店へ
			} else {
				ReqState(STATE.GAME_OVER);
			}
		}
	}

	private void ExecNonMedal01() {
		GUIManager.FadeIn();
		ReqState(STATE.NON_MEDAL02);
	}

	/// <summary>
	/// After returning from the shop, the ticket check runs again, so a ticket bought there leads
	/// to the revival dialog.
	/// </summary>
	private void ExecNonMedal02() {
		if (GUIManager.IsFade()) {
			return;
		}
		CheckRetryTicket();
	}

	//---------------------------------------------------------------------

	private void ExecConfig00() {
		// Goes straight to CONFIG02; CONFIG01 only forwards there.
		GUIManager.SetActive(GUIManager.KIND.CONFIG, true);
		GUIManager.UpdateConfig();
		GUIManager.FadeIn();
		ReqState(STATE.CONFIG02);
	}

	private void ExecConfig01() {
		ReqState(STATE.CONFIG02);
	}
	private void ExecConfig02() {
		if (GUIManager.IsFade()) {
			return;
		}

		string btn = GUIManager.GetButtonPress();
		// Each setting is stored as 1 or 0 and flipped on each press. The GUI is then refreshed so
		// it shows the new value.
		if (btn == "bgmPlate") {
			SoundManager.PlaySE("SE_015");
			if (Data.GetBgmEnable())
				Data.SetBgmEnable(0);
			else
				Data.SetBgmEnable(1);

			GUIManager.UpdateConfig();
			return;
		} else if (btn == "sePlate") {
			SoundManager.PlaySE("SE_015");
			if (Data.GetSEEnable())
				Data.SetSEEnable(0);
			else
				Data.SetSEEnable(1);

			GUIManager.UpdateConfig();
			return;
		} else if (btn == "VibPlate") {
			SoundManager.PlaySE("SE_015");
			if (Data.GetVibrateEnable())
				Data.SetVibrateEnable(0);
			else
				Data.SetVibrateEnable(1);

			GUIManager.UpdateConfig();
			return;
		} else if (btn == "SleepPlate") {
			SoundManager.PlaySE("SE_015");
			if (Data.GetScreenLockEnable())
				Data.SetScreenLockEnable(0);
			else
				Data.SetScreenLockEnable(1);

			// The screen-lock setting is also applied to the native layer at once, not only saved.
			if (Data.GetScreenLockEnable())
				Native.setScreenLockMode(true);
			else
				Native.setScreenLockMode(false);

			GUIManager.UpdateConfig();
			return;
		} else if ((btn == "BackPanel")
		|| (Input.GetKeyDown(KeyCode.Escape))) {
			SoundManager.PlaySE("SE_016");
			ReqNextState(STATE.GOTO_PREV, GUIManager.KIND.CONFIG);
			return;
		}
	}

	//---------------------------------------------------------------------

	private void ExecShop00() {
		// The menu atlas is loaded here because the shop can also open from the revival and
		// no-ticket dialogs after ExecGameReady00 has released it.
		MenuLoad();
		GUIManager.SetActive(GUIManager.KIND.SHOP, true);
		GUIManager.FadeIn();
		Native.SetShopMenuButton(true);
		ReqState(STATE.SHOP01);
	}

	/// <summary>
	/// Non-release builds grant items through ItemShop with the amount as a string. Release builds
	/// send a purchase request by index to the native layer.
	/// </summary>
	private void ExecShop01() {
		GUIManager.UpdateShop();
		if (GUIManager.IsFade()) {
			return;
		}

		string btn = GUIManager.GetButtonPress();
		// The daily present is marked taken and its 3 bombs added as soon as the dialog opens;
		// SHOP02 only waits for the dialog to close.
		if (btn == "DailyPanel") {
			if (Data.IsDailyPresent()) {
				Native.TrackPageView("/PRE");
				SoundManager.PlaySE("SE_015");
				ReqDialog(GUIManager.DIALOG_KIND.DAILY_PRESENT, GameString.GetString("UI_DIALOG_ITEMGET3"));
				Data.SetDailyPresentStatus();
				Data.AddBombCount(3);
				Data.SetDailyPrenset(false);
				ReqState(STATE.SHOP02);
			} else {
				SoundManager.PlaySE("SE_016");
			}
		} else if (btn == "HoneyPanel1") {
			if (!Property.release) {
				m_ItemShop.buyHoney("10000");
			} else {
				Native.RequestPurchase(3);	//	生のハニー
			}
		} else if (btn == "HoneyPanel2") {
			if (!Property.release) {
				m_ItemShop.buyHoney("30000");
			} else {
				Native.RequestPurchase(4);	//	生のハニー
			}
		} else if (btn == "HoneyPanel3") {
			if (!Property.release) {
				m_ItemShop.buyHoney("90000");
			} else {
				Native.RequestPurchase(5);	//	生のハニー
			}
		} else if (btn == "HoneyPanel4") {
			if (!Property.release) {
				m_ItemShop.buyHoney("180000");
			} else {
				Native.RequestPurchase(6);	//	生のハニー
			}
		} else if (btn == "RetryCoinPanel1") {
			if (!Property.release) {
				m_ItemShop.buyRetryCoin("3");
			} else {
				Native.RequestPurchase(7);	//	生の復活コイン
			}
		} else if (btn == "RetryCoinPanel2") {
			if (!Property.release) {
				m_ItemShop.buyRetryCoin("9");
			} else {
				Native.RequestPurchase(8);	//	生の復活コイン
			}
		} else if (btn == "RetryCoinPanel3") {
			if (!Property.release) {
				m_ItemShop.buyRetryCoin("18");
			} else {
				Native.RequestPurchase(9);	//	生の復活コイン
			}
		} else if (btn == "BombPanel1") {
			if (!Property.release) {
				m_ItemShop.buyBomb("3");
			} else {
				Native.RequestPurchase(0);	//	生のボム
			}
		} else if (btn == "BombPanel2") {
			if (!Property.release) {
				m_ItemShop.buyBomb("9");
			} else {
				Native.RequestPurchase(1);	//	生のボム
			}
		} else if (btn == "BombPanel3") {
			if (!Property.release) {
				m_ItemShop.buyBomb("18");
			} else {
				Native.RequestPurchase(2);	//	生のボム
			}
		} else if (btn == "AdPanel") {
			// This panel does something only in release builds.
			if (Property.release) {
				Native.RequestPurchase(10);	//	生の広告削除
			}
		} else if ((btn == "BackPanel")
		|| (Input.GetKeyDown(KeyCode.Escape))) {
			SoundManager.PlaySE("SE_016");
			Native.SetShopMenuButton(false);
			ReqNextState(STATE.GOTO_PREV, GUIManager.KIND.SHOP);
			return;
		}
	}

	/// <summary>
	/// Refreshes the shop once the present dialog has closed, so the new bomb count shows.
	/// </summary>
	private void ExecShop02() {
		if (IsDialogEnd()) {
			GUIManager.UpdateShop();
			ReqState(STATE.SHOP01);
			return;
		}
	}

	//---------------------------------------------------------------------

	private void ExecInfo00() {
		// The info screen opens here, and its back button returns through GOTO_PREV to the screen
		// saved when it was entered.
		GUIManager.SetActive(GUIManager.KIND.INFO, true);
		GUIManager.FadeIn();
		ReqState(STATE.INFO01);
	}

	//	info
	private void ExecInfo01() {
		if (GUIManager.IsFade()) {
			return;
		}
		string btn = GUIManager.GetButtonPress();
		if (btn == "HelpPanel") {
			SoundManager.PlaySE("SE_015");
			ReqNextState(STATE.HELP00, GUIManager.KIND.INFO);
		} else if (btn == "ScorePanel") {
			SoundManager.PlaySE("SE_015");
			ReqNextState(STATE.SCORE00, GUIManager.KIND.INFO);
		} else if (btn == "MoreGamesPanel") {
			// This button only acts when the language matches the target language.
			if (Property.language == Property.targetLanguage) {
				SoundManager.PlaySE("SE_015");
				Native.goDeveloperSite();
			}
		} else if ((btn == "BackPanel") || (Input.GetKeyDown(KeyCode.Escape))) {
			SoundManager.PlaySE("SE_016");
			ReqNextState(STATE.GOTO_PREV, GUIManager.KIND.INFO);
		}
	}

	/// <summary>
	/// Shows the lifetime score totals; SCORE01 waits for the fade before taking input.
	/// </summary>
	private void ExecScore00() {
		GUIManager.SetActive(GUIManager.KIND.SCORE, true);
		GUIManager.UpdateScore();
		GUIManager.FadeIn();
		ReqState(STATE.SCORE01);
	}

	/// <summary>
	/// Shares lifetime totals from saved data; the stage is shown 1-based.
	/// </summary>
	private void DoFaceBook() {
		string msg = GameString.GetString("FB_MSG_0") + " " +GameString.GetString("FB_NOW_STAGE")+":"+(Data.GetStageNumber()+1) + " "+GameString.GetString("UI_SCORE_TOTAL_SCORE")+":"+Data.GetTotalScore()+ " "+GameString.GetString("UI_SCORE_TOTAL_HONEY")+":"+Data.GetTotalHoney() + " "+GameString.GetString("UI_SCORE_TOTAL_BOMB")+":"+Data.GetTotalBomb() + " "+GameString.GetString("UI_SCORE_TOTAL_SHOTDOWN")+":"+Data.GetTotalShotDown() + " "+GameString.GetString("UI_SCORE_TOTAL_DEAD")+":"+Data.GetTotalDead();
		SocialManager.PostFeedFaceBook(GameString.GetString("GAME_TITLE"), msg);
	}

	/// <summary>
	/// Shares one run's numbers; the stage is shown 1-based.
	/// </summary>
	private void DoFaceBook(int stage, int score, int honey, int bomb, int shotdown, int dead) {
		string msg = GameString.GetString("FB_MSG_1")+(stage+1) + " "+GameString.GetString("FB_MSG_2")+" "+GameString.GetString("UI_RESULT_SCORE")+":"+score+ " "+GameString.GetString("UI_RESULT_HONEY")+":"+honey + " "+GameString.GetString("UI_RESULT_BOMB")+":"+bomb + " "+GameString.GetString("UI_RESULT_SHOTDOWN")+":"+shotdown + " "+GameString.GetString("UI_RESULT_DEAD")+":"+dead;
		SocialManager.PostFeedFaceBook(GameString.GetString("GAME_TITLE"), msg);
	}

	/// <summary>
	/// Shorter variant: only the current stage, total score and total honey go into the message.
	/// </summary>
	private void DoTwitter() {
		string msg = GameString.GetString("DEVELOPER_HP")+":http://developer.example/ " + GameString.GetString("GAME_TITLE")+ " "+GameString.GetString("FB_MSG_0") + " "+GameString.GetString("FB_NOW_STAGE")+":"+(Data.GetStageNumber()+1) + " "+GameString.GetString("UI_SCORE_TOTAL_SCORE")+":"+Data.GetTotalScore()+ " "+GameString.GetString("UI_SCORE_TOTAL_HONEY")+":"+Data.GetTotalHoney() + " ";
		SocialManager.PostFeedTwitter(msg);
	}

	/// <summary>
	/// Only the stage, score and honey are put into the message; the other arguments are not used.
	/// </summary>
	private void DoTwitter(int stage, int score, int honey, int bomb, int shotdown, int dead) {
		string msg = GameString.GetString("DEVELOPER_HP")+":http://developer.example/ " + GameString.GetString("GAME_TITLE")+ " "+GameString.GetString("FB_MSG_1")+(stage+1) + " "+GameString.GetString("FB_MSG_2")+" "+GameString.GetString("UI_RESULT_SCORE")+":"+score+ " "+GameString.GetString("UI_RESULT_HONEY")+":"+honey + " ";
		SocialManager.PostFeedTwitter(msg);
	}

	/// <summary>
	/// Closing returns to the info screen through a fade.
	/// </summary>
	private void ExecScore01() {
		if (GUIManager.IsFade()) {
			return;
		}
		string btn = GUIManager.GetButtonPress();
		if (btn == "FacePanel") {
			DoFaceBook();
		} else if (btn == "TwitterPanel") {
			DoTwitter();
		} else if ((btn == "BackPanel") || (Input.GetKeyDown(KeyCode.Escape))) {
			SoundManager.PlaySE("SE_016");
			ReqNextState(STATE.INFO00, GUIManager.KIND.SCORE);	//	三つ前に戻る
		}
	}

	private void ExecHelp00() {
		// Always starts at page 0. The tutorial passes 1 to ApplyHelpPage and normal help passes
		// 0, then HELP02 waits for any page motion.
		m_HelpPageIndex = 0;
		GUIManager.SetActive(GUIManager.KIND.HELP, true);

		if (m_TutorialFlag) {
			GUIManager.ApplyHelpPage(1);
		} else {
			GUIManager.ApplyHelpPage(0);
		}
		GUIManager.FadeIn();
		ReqState(STATE.HELP02);
	}
	
	private void ExecHelp01() {
		// Five pages, indexed 0 to 4, wrap around: outside the tutorial, back from page 0 goes to
		// 4 and next from page 4 goes to 0.
		if (GUIManager.IsFade()) {
			return;
		}
		int currentHelpPageIndex = m_HelpPageIndex;

		string btn = GUIManager.GetButtonPress();
		if (btn == "TutBackPanel") {
			// In the tutorial, going back from the first page is refused.
			if (m_TutorialFlag
			&& (m_HelpPageIndex <= 0)) {	//	1枚目以下ではめくれない
				SoundManager.PlaySE("SE_016");
			} else {
				SoundManager.PlaySE("SE_015");
				m_HelpPageIndex = currentHelpPageIndex - 1;
				if (m_HelpPageIndex < 0) {
					m_HelpPageIndex = 4;
				}
				GUIManager.LeftHelpPage(currentHelpPageIndex, m_HelpPageIndex);
				ReqState(STATE.HELP02);
			}
		} else if (btn == "TutNextPanel") {
			// In the tutorial, next on the last page ends the tutorial and starts the game.
			if (m_TutorialFlag
			&& (m_HelpPageIndex == 4)) {	//	5枚目の場合
				m_TutorialFlag = false;
				SoundManager.PlaySE("SE_015");
				ReqNextState(STATE.GAME_READY00, GUIManager.KIND.HELP);	//	次はゲームへ
			} else {
				SoundManager.PlaySE("SE_015");
				m_HelpPageIndex = currentHelpPageIndex + 1;
				if (m_HelpPageIndex >= 5) {
					m_HelpPageIndex = 0;
				}
				GUIManager.RightHelpPage(currentHelpPageIndex, m_HelpPageIndex);
				ReqState(STATE.HELP02);
			}
		} else
		if (m_TutorialFlag) {
			// In the tutorial, BackPanel skips straight to the game and Escape is ignored; outside
			// it, either one returns to the info screen.
			if (btn == "BackPanel") {
				SoundManager.PlaySE("SE_015");
				ReqNextState(STATE.GAME_READY00, GUIManager.KIND.HELP);	//	次はゲームへ
				m_TutorialFlag = false;
			}
		} else if ((btn == "BackPanel")
		|| (Input.GetKeyDown(KeyCode.Escape))) {
			SoundManager.PlaySE("SE_016");
			ReqNextState(STATE.INFO00, GUIManager.KIND.HELP);	//	二つ前
		}
}

	/// <summary>
	/// Waits for the page turn to finish before taking the next input.
	/// </summary>
	private void ExecHelp02() {
		if (GUIManager.IsMoveHelpPage()) {
			return;
		}
		ReqState(STATE.HELP01);
	}

	//---------------------------------------------------------------------

	public static void ReqState(STATE state) {
		// Takes effect immediately; Update runs the new state's handler on the next frame.
		m_State = state;
	}

	/// <summary>
	/// Two-phase transition: the fade-out starts now, and ExecReqNext deactivates the given GUI
	/// kind and enters the target state once the fade has finished.
	/// </summary>
	private void ReqNextState(STATE state, GUIManager.KIND kind) {
		GUIManager.FadeOut();
		m_NextState = state;
		m_NonActGUIKind = kind;
		ReqState(STATE.REQ_NEXT);
	}

	//	リザルト要求
	private bool ReqResult(bool gameover, int score, int honey, int shotdown, int bomb, int dead) {
		// Returns false and changes nothing in the listed result states, so repeated requests
		// while the results are running are ignored. Otherwise it stores the targets, resets the
		// count-up, opens the panel, pauses the game and switches to the result BGM.
		if ((m_State == STATE.RESULT00)
		||	(m_State == STATE.RESULT01)
		||	(m_State == STATE.RESULT02)
		||	(m_State == STATE.RESULT03)
		||	(m_State == STATE.RESULT04)
		||	(m_State == STATE.RESULT_COUNT_UP)
		||	(m_State == STATE.RESULT10)
		||	(m_State == STATE.RESULT11)
		||	(m_State == STATE.RESULT13)) {
			return false;
		}
		m_GUIGameOverFlag = gameover;
		m_ResultScore = score;
		m_ResultHoney = honey;
		m_ResultShotDown = shotdown;
		m_ResultBomb= bomb;
		m_ResultDead= dead;
		m_ResultNowScore = 0;
		m_ResultNowHoney = 0;
		m_ResultNowShotDown = 0;
		m_ResultNowBomb = 0;
		m_ResultNowDead = 0;
		m_ResultWaitTime = 0.0f;
		GUIManager.OpenResult(m_GUIGameOverFlag, score, honey, shotdown);
		gamePause(new Touch(), Vector2.zero, true);			//一応ポーズで止める。
		SoundManager.loadBGM(new string[] { "BGM_002" });
		SoundManager.playBGM("BGM_002", false);
		ReqState(STATE.RESULT00);
		return true;
	}

	//---------------------------------------------------------------------

	public static bool IsGame() {
		// True only in the GAME state; pause does not change the state, so this stays true while
		// paused.
		if (m_State != STATE.GAME) {
			return false;
		}
		return true;
	}

	//---------------------------------------------------------------------

	public static int GetDialogSelect() {
		// Meaningful only after IsDialogEnd turns true again.
		return m_DialogSelect;
	}

	public static GUIManager.DIALOG_MODE GetDialogMode() {
		return m_DialogMode;
	}

	public static bool IsDialogEnd() {
		// True once the dialog machine is back at READY, which happens only after the close motion
		// has finished.
		if (m_DialogState != DIALOG_STATE.READY) {
			return false;
		}
		return true;
	}

	//	ダイアログ要求
	private bool ReqDialog(GUIManager.DIALOG_KIND kind, string str) {
		// Refuses while another dialog is open, returning false. The selection is reset to -1 so
		// an old answer cannot be read. Each kind maps to a GUI mode; revival and unknown kinds
		// open with empty text.
		if (!IsDialogEnd()) {
			return false;
		}
		m_DialogSelect = -1;
		if (kind == GUIManager.DIALOG_KIND.DAILY_PRESENT) {
			m_DialogMode = GUIManager.DIALOG_MODE.ITEM;
			GUIManager.OpenDialog(str, m_DialogMode);
		} else if (kind == GUIManager.DIALOG_KIND.REVAIVAL_CHECK) {
			m_DialogMode = GUIManager.DIALOG_MODE.CONTINUE;
			GUIManager.OpenDialog(string.Empty, m_DialogMode);
		} else if (kind == GUIManager.DIALOG_KIND.CLEAR_BONUS) {
			m_DialogMode = GUIManager.DIALOG_MODE.CLEAER_BONUS;
			GUIManager.OpenDialog(str, m_DialogMode);
		} else if (kind == GUIManager.DIALOG_KIND.POWERUP_CHECK) {
			m_DialogMode = GUIManager.DIALOG_MODE.SELECT;
			GUIManager.OpenDialog(str, m_DialogMode);
		} else if (kind == GUIManager.DIALOG_KIND.TYPE_UNLOCK) {
			m_DialogMode = GUIManager.DIALOG_MODE.SELECT;
			GUIManager.OpenDialog(str, m_DialogMode);
		} else if (kind == GUIManager.DIALOG_KIND.NON_MEDAL) {
			m_DialogMode = GUIManager.DIALOG_MODE.NON_MEDAL;
			GUIManager.OpenDialog(str, m_DialogMode);
		} else if (kind == GUIManager.DIALOG_KIND.COMMON_MSG) {
			m_DialogMode = GUIManager.DIALOG_MODE.CHECK;
			GUIManager.OpenDialog(str, m_DialogMode);
		} else if (kind == GUIManager.DIALOG_KIND.RECOVERY_CHECK) {
			m_DialogMode = GUIManager.DIALOG_MODE.SELECT;
			GUIManager.OpenDialog(str, m_DialogMode);
		} else {
			m_DialogMode = GUIManager.DIALOG_MODE.SELECT;
			GUIManager.OpenDialog(string.Empty, m_DialogMode);
		}
		m_DialogState = DIALOG_STATE.DIALOG00;
		return true;
	}

	private void ExexDialog() {
		// READY does nothing; DIALOG00 waits for input and DIALOG01 waits for the close motion.
		switch (m_DialogState) {
		case DIALOG_STATE.READY:
			break;
		case DIALOG_STATE.DIALOG00:
			ExecDialog00();
			break;
		case DIALOG_STATE.DIALOG01:
			ExecDialog01();
			break;
		}
	}

	private void ExecDialog00() {
		// Input is read only after the open motion has finished. The message-style modes close on
		// Fire1 release, leaving the selection at -1, while every mode accepts the left (0) and
		// right (1) switches.
		GUIManager.UpdateDialog();
		if (GUIManager.IsMoveDialog()) {
			return;
		}

		string btn = GUIManager.GetButtonPress();
		if (m_DialogMode == GUIManager.DIALOG_MODE.CHECK
		||	m_DialogMode == GUIManager.DIALOG_MODE.CLEAER_BONUS
		||	m_DialogMode == GUIManager.DIALOG_MODE.ITEM) {
			if (Input.GetButtonUp("Fire1")) {
				SoundManager.PlaySE("SE_015");
				GUIManager.CloseDialog();
				m_DialogState = DIALOG_STATE.DIALOG01;
				return;
			}
		}
		if (btn == "LeftSwitch") {
			SoundManager.PlaySE("SE_015");
			m_DialogSelect = 0;
			GUIManager.CloseDialog();
			m_DialogState = DIALOG_STATE.DIALOG01;
		} else if (btn == "RightSwitch") {
			SoundManager.PlaySE("SE_016");
			m_DialogSelect = 1;
			GUIManager.CloseDialog();
			m_DialogState = DIALOG_STATE.DIALOG01;
		}
	}

	private void ExecDialog01() {
		// Deactivates the dialog GUI and returns to READY only after the close motion is done,
		// which is when IsDialogEnd becomes true.
		if (GUIManager.IsMoveDialog()) {
			return;
		}
		GUIManager.SetActive(GUIManager.KIND.DIALOG, false);
		m_DialogState = DIALOG_STATE.READY;
	}

	private void TitleLoad() {
		// Loaded only once: the texture is cached and assigned to the title material. TitleRelease
		// undoes this.
		if(m_TitleTex == null) {
			m_TitleTex = (Texture2D)Resources.Load( "UI/TitleAtlas",typeof(Texture2D));
			
			if(m_TitleTex != null) {
				m_TitleMat.mainTexture = m_TitleTex;
			}
		}
	}

		
	private void TitleRelease() {
		// Unloads the cached texture and clears the material, so the next TitleLoad reads it
		// again.
		if(m_TitleTex != null) {
			Resources.UnloadAsset( m_TitleTex );
			m_TitleTex = null;
		}
		m_TitleMat.mainTexture = null;
	}


	//---------------------------------------------------------------------

	private void MenuLoad() {
		// Same lazy pattern as TitleLoad, for the menu atlas; the SETUP_START00 and SHOP00
		// handlers call it.
		if(m_UIAtlas01Tex == null) {
			m_UIAtlas01Tex = (Texture2D)Resources.Load( "UI/UIAtlas01",typeof(Texture2D));
			
			if(m_UIAtlas01Tex != null) {
				m_UIAtlas01Mat.mainTexture = m_UIAtlas01Tex;
			}
		}
	}

		
	private void MenuRelease() {
		// Called before play and when returning from the shop to the no-ticket flow, so the menu
		// atlas is not held during the game.
		if(m_UIAtlas01Tex != null) {
			Resources.UnloadAsset( m_UIAtlas01Tex );
			m_UIAtlas01Tex = null;
		}
		m_UIAtlas01Mat.mainTexture = null;
	}

}
