/*
 * Drives every screen of the game's sprite-based UI from one static class. Initialize looks up the
 * scene objects under GUIGroup2 once, caches them in static fields, and leaves only the Start
 * panel showing. Callers then switch whole screens with SetActive, which also refreshes the
 * contents of some screens, and call per-screen Open, Close and Update methods. These play named
 * legacy animations and write localized text from GameString and values from Data into
 * exSpriteFont labels. Matching IsMove* and IsFade queries report whether those animations are
 * still playing, so callers can wait for a transition before the next step. Shared state such as
 * the animated face counters, the boss gauge fill and the current dialog mode lives in static
 * fields between calls, so Initialize must run first and each Open call sets up the state its
 * Update and Close counterparts read.
 */
using UnityEngine;
using System;

/// <summary>
/// All members are static, so the cached objects and counters are shared by the whole program and
/// keep their values until a method reassigns them.
/// </summary>
public static class GUIManager
{
	/// <summary>
	/// Screen identifiers accepted by SetActive. NONE is 0 and NUM follows SCORE, so NUM equals the
	/// count of entries before it, NONE included.
	/// </summary>
	public enum KIND
	{
		NONE = 0,
		START,
		FACE,
		TITLE,
		SETUP,
		SETUP_ACCOUNT,
		HELP,
		CONFIG,
		SHOP,
		DIALOG,
		RESULT,
		INFO,
		SCORE,
		NUM
	}

	/// <summary>
	/// Layout chosen by OpenDialog and rebuilt by CloseDialog. It decides which label receives the
	/// caller's text and which sub-panels are shown: the switches, the item panel or the continue
	/// panel.
	/// </summary>
	public enum DIALOG_MODE
	{
		SELECT,
		CHECK,
		ITEM,
		CONTINUE,
		CLEAER_BONUS,
		NON_MEDAL,
		NUM
	}

	/// <summary>
	/// Dialog purposes, each with its own note. NONE is 0 and NUM follows the last entry.
	/// </summary>
	public enum DIALOG_KIND
	{
		NONE = 0,
		COMMON_MSG,		//!< 汎用ダイアログ
		TEST00,			//!< テスト
		DAILY_PRESENT,	//!< デイリープレゼント取得
		REVAIVAL_CHECK,	//!< 全てのステージの復活コイン使用確認
		RECOVERY_CHECK,	//!< HP回復の確認
		POWERUP_CHECK,	//!< パワーアップの確認
		TYPE_UNLOCK,	//!< タイプのロック解除
		CLEAR_BONUS,	//!< ハニー達成ボーナス
		NON_MEDAL,		//!< 復活コインが足りない
		NUM
	}

	/// <summary>
	/// Number of help pages, named Page0Panel to Page4Panel. ApplyHelpPage hides indices 1 to
	/// HelpMax-1, and IsMoveHelpPage and the tutorial textures cover indices 0 to HelpMax-1.
	/// </summary>
	public	const	int	HelpMax	=	5;

	/// <summary>
	/// Shared text colour for the account panel's normal state. Red replaces it for the max-level
	/// caption and for the cost of -1.
	/// </summary>
	static Color				m_UIBrownColor		=	new Color(0.419f ,0.305f ,0.211f ,1.0f);				//!< 茶色
	/// <summary>
	/// Fill of the active boss bar as it is currently drawn, kept within 0 to 1 on screen.
	/// UpdateBossGauge moves it a little toward the real HP ratio on each call, so the bar eases
	/// instead of jumping.
	/// </summary>
	static float				m_NowBossGauge		=	0.0f;	//!< ボスゲージ量

	/// <summary>
	/// Main component on the scene object named "main". In this class it is only read for type
	/// prices in UpdateSetupType.
	/// </summary>
	static Main					m_Main				=	null;	//!< メイン
	/// <summary>
	/// Root of the UI hierarchy, and every screen is looked up as its direct child. If it is
	/// absent, Initialize returns early and every other field stays null.
	/// </summary>
	static GameObject			m_GUIGroup			=	null;	//!< ゲームオジェクト

	// GUI 被せ系 //////////////////////////////////////////////////////////
	static GameObject			m_GUIFace			=	null;	//!< フェイス
	static GameObject			m_GUIFaceScore		=	null;	//!< フェイススコア
	static GameObject			m_GUIFaceHoney		=	null;	//!< フェイスハニー
	static GameObject			m_GUIFaceKumaStock	=	null;	//!< フェイスクマストック
	static GameObject			m_GUIFaceMedalStock	=	null;	//!< フェイスメダルストック
	static GameObject			m_GUIFaceBomb		=	null;	//!< フェイスボム
	static GameObject			m_GUIFaceBombBTN	=	null;	//!< フェイスボムボタン
	static GameObject			m_GUIFacePauseBTN	=	null;	//!< フェイスポーズボタン
	static GameObject			m_GUIFaceTutorial	=	null;	//!< フェイスチュートリアル
	static GameObject			m_GUIFacePauseBG	=	null;	//!< フェイスポーズ中のGUIに被せる黒パネル
	static GameObject			m_GUITitle			=	null;	//!< タイトル
	static GameObject			m_GUITitlePush		=	null;	//!< タイトルプッシュ
	static GameObject			m_GUITitleLogo		=	null;	//!< タイトルロゴ
	static GameObject			m_GUITitleButton	=	null;	//!< タイトルボタン
	/// <summary>
	/// Fade overlays. Initialize turns their renderers off and deactivates them, and after that
	/// FadeIn and FadeOut only change which of the two is active.
	/// </summary>
	static GameObject			m_GUIFadeIn			=	null;
	static GameObject			m_GUIFadeOut		=	null;
	static GameObject			m_GUISetup			=	null;
	static GameObject			m_GUISetupTypeA		=	null;
	static GameObject			m_GUISetupTypeB		=	null;
	static GameObject			m_GUISetupTypeC		=	null;
	static GameObject			m_GUISetupStage		=	null;
	static GameObject			m_GUISetupKumaStock	=	null;
	static GameObject			m_GUISetupTime		=	null;
	static GameObject			m_GUISetupHoney		=	null;
	/// <summary>
	/// The account panel and its labels sit under Setup, so hiding Setup recursively hides them as
	/// well. SETUP_ACCOUNT toggles only this panel.
	/// </summary>
	static GameObject			m_GUISetupAccount	=	null;
	static GameObject			m_GUISetupAccountNowLevel	=	null;
	static GameObject			m_GUISetupAccountNextLevel	=	null;
	static GameObject			m_GUISetupAccountCost		=	null;
	static GameObject			m_GUISetupCoinNum			=	null;
	static GameObject			m_GUISetupStart		=	null;
	static GameObject			m_GUISetupKumaMsg	=	null;
	static GameObject			m_GUISetupCloseButton	=	null;
	static GameObject			m_GUIHelp			=	null;
	static GameObject			m_GUIHelpBackFont	=	null;
	static GameObject			m_GUIHelpBgFont		=	null;
	static GameObject			m_GUIConfig			=	null;
	static GameObject			m_GUIShop			=	null;
	static GameObject			m_GUIShopDaily		=	null;
	static GameObject			m_GUIShopDailyFont	=	null;
	static GameObject			m_GUIShopHoney		=	null;
	static GameObject			m_GUIShopBomb		=	null;
	static GameObject			m_GUIShopCoin		=	null;
	static GameObject			m_GUIPlayerControl	=	null;
	static GameObject			m_GUIPlayerMoveArea	=	null;
	/// <summary>
	/// Three boss HP bars. UpdateBossGauge fills only the one that matches m_BossNowIndex (index 0
	/// uses bar 2, index 1 uses bar 1, index 2 uses bar 0) and collapses the others to zero scale.
	/// </summary>
	static GameObject			m_GUIBossBar0		=	null;
	static GameObject			m_GUIBossBar1		=	null;
	static GameObject			m_GUIBossBar2		=	null;
	static GameObject			m_GUIDialog			=	null;
	static GameObject			m_GUIDialogMedalCount	=	null;
	static GameObject			m_GUIResult			=	null;
	static GameObject			m_GUIResultBG		=	null;
	static GameObject			m_GUIResultTitle	=	null;
	static GameObject			m_GUIResultScore	=	null;
	static GameObject			m_GUIResultHoney	=	null;
	static GameObject			m_GUIResultShotDown	=	null;
	static GameObject			m_GUIResultBomb		=	null;
	static GameObject			m_GUIResultDead		=	null;
	static GameObject			m_GUIResultFaceBook	=	null;
	static GameObject			m_GUIResultTwitter	=	null;
	/// <summary>
	/// Panel named Start in the hierarchy. It is the only screen Initialize leaves active, and
	/// PlayMovieFadeIn animates its WhitePlane child.
	/// </summary>
	static GameObject			m_GUIMovieFadeIn	=	null;
	static GameObject			m_GUIInfo			=	null;
	static GameObject			m_GUIScore			=	null;

	/// <summary>
	/// Fighter models inside each setup type card. UpdateSetupType tints them according to lock and
	/// selection state.
	/// </summary>
	static GameObject	m_GUIPlayerA		=	null;
	static GameObject	m_GUIPlayerB		=	null;
	static GameObject	m_GUIPlayerC		=	null;

	/// <summary>
	/// Boss HP values the gauge is aiming at. While the gauge switches between boss parts,
	/// m_BossNowHP is held at 0 so the old bar empties before the new part's values are adopted.
	/// </summary>
	static int			m_BossMaxHP			=	0;
	static int			m_BossNowHP			=	0;
	/// <summary>
	/// Two-stage latch for button commands. SetButtonPress writes the temporary slot,
	/// ClearButtonPress moves it into m_ButtonPress, and GetButtonPress reads only the moved value.
	/// </summary>
	static string		m_TempButtonPress	=	string.Empty;
	static string		m_ButtonPress		=	string.Empty;

	/// <summary>
	/// Mode of the last OpenDialog call. CloseDialog reads it to rebuild the same panel layout
	/// before playing its close animation.
	/// </summary>
	static DIALOG_MODE	m_DialogMode		=	DIALOG_MODE.SELECT;

	/// <summary>
	/// Set by OpenBossGauge and cleared by OpenFace. CloseBossGauge plays the gauge close animation
	/// only while it is true.
	/// </summary>
	static bool			m_BossGaugeFlag		=	false;
	/// <summary>
	/// Boss part whose bar is shown. It is -1 before any gauge opens, OpenBossGauge resets it to 0,
	/// and it moves to Main.GetBossScoreIndex() once the previous bar has drained.
	/// </summary>
	static int			m_BossNowIndex		=	-1;

	/// <summary>
	/// Values currently shown on the face. UpdateFace steps them toward the real score and honey on
	/// each call, and OpenFace resets both to 0 so each stage counts up from zero.
	/// </summary>
	static int			m_FaceNowHoney		=	0;
	static int			m_FaceNowScore		=	0;

	// Tutorial
	static Texture2D	m_TexTutorial01		=	null;
	/// <summary>
	/// Help page textures. TutorialLoad loads them when the help screen is shown and
	/// TutorialRelease unloads them when it is hidden, so they are held only while that screen is
	/// visible.
	/// </summary>
	static Texture2D	m_TexTutorial02		=	null;
	static Texture2D	m_TexTutorial03		=	null;
	static Texture2D	m_TexTutorial04		=	null;
	static Texture2D	m_TexTutorial05		=	null;

	/// <summary>
	/// Caches every UI object once. All other methods read these fields, and most skip their work
	/// when a field is null. Each screen is a direct child of GUIGroup2; in non-release builds a
	/// screen that is not found logs a warning and the method carries on.
	/// </summary>
	public static void	Initialize()
	{
		// GameObject.Find only returns active objects, so "main" must exist and be active when
		// this runs.
		m_Main		=	GameObject.Find("main").GetComponent<Main>();
		// The warning is logged only in non-release builds, but the early return below happens in
		// every build.
		m_GUIGroup	=	GameObject.Find("GUIGroup2");
		if (!Property.release)
		{
			if (m_GUIGroup == null)
			{
				Debug.LogWarning("GUIGroup2 Error");
			}
		}
		if (m_GUIGroup == null)
		{
			return;
		}

		Transform	tmp	=	null;

		// フェイス
		tmp	=	m_GUIGroup.transform.FindChild("Face");
		// Face children are collected only when Face itself was found; otherwise every face field
		// stays null.
		if (tmp != null)
		{
		 	m_GUIFace			=	tmp.gameObject;
		}
		if (m_GUIFace != null)
		{
			// These children are read through .gameObject without a check, so Face must contain
			// playerControl, playerMoveArea, tutorial, pauseBG and bossGauge with its three bars.
			m_GUIPlayerControl	=	m_GUIFace.transform.FindChild("playerControl").gameObject;
			m_GUIPlayerMoveArea	=	m_GUIFace.transform.FindChild("playerMoveArea").gameObject;
			m_GUIFaceTutorial	=	m_GUIFace.transform.FindChild("tutorial").gameObject;
			m_GUIFacePauseBG	=	m_GUIFace.transform.FindChild("pauseBG").gameObject;
			
			// bossBar0 to bossBar2 live under bossGauge. OpenBossGauge resets their scale and
			// UpdateBossGauge sets it.
			Transform	parent	=	m_GUIFace.transform.FindChild("bossGauge");
			m_GUIBossBar0			=	parent.transform.FindChild("bossBar0").gameObject;
			m_GUIBossBar1			=	parent.transform.FindChild("bossBar1").gameObject;
			m_GUIBossBar2			=	parent.transform.FindChild("bossBar2").gameObject;

			// The score number sits two levels down, at scorePlate/scoreFont/score. OpenFace
			// writes a caption into the outer scoreFont, while this inner object shows the number.
			Transform	score	=	m_GUIFace.transform.FindChild("scorePlate");
			if (score != null)
			{
		 		tmp	=	score.FindChild("scoreFont");
				m_GUIFaceScore	=	tmp.FindChild("score").gameObject;
			}
			
			Transform	stock	=	m_GUIFace.transform.FindChild("kumaStock");
			if (stock != null)
			{
				m_GUIFaceKumaStock	=	stock.transform.FindChild("count").gameObject;
			}
			
			Transform	medalstock	=	m_GUIFace.transform.FindChild("medalStock");
			if (medalstock != null)
			{
				m_GUIFaceMedalStock	=	medalstock.transform.FindChild("count").gameObject;
			}
			
			Transform	honey	=	m_GUIFace.transform.FindChild("honeyPlate");
			if (honey != null)
			{
				m_GUIFaceHoney	=	honey.transform.FindChild("count").gameObject;
			}
			
			// The bomb count label is a child of the bomb button itself.
			m_GUIFaceBombBTN	=	m_GUIFace.transform.FindChild("bombBTN").gameObject;
			if (m_GUIFaceBombBTN != null)
			{
				m_GUIFaceBomb	=	m_GUIFaceBombBTN.transform.FindChild("bombNum").gameObject;
			}
		}
		if (!Property.release)
		{
			if (m_GUIFace == null)
			{
				Debug.LogWarning("Face Error");
			}
		}

		// タイトル
		tmp	=	m_GUIGroup.transform.FindChild("Title");
		if (tmp != null)
		{
		 	m_GUITitle		=	tmp.gameObject;
			m_GUITitlePush	=	m_GUITitle.transform.FindChild("PushPanel").gameObject;
			m_GUITitleLogo	=	m_GUITitle.transform.FindChild("LogoPanel").gameObject;
			m_GUITitleButton	=	m_GUITitle.transform.FindChild("ButtonPanel").gameObject;
		}
		if (!Property.release)
		{
			if (m_GUITitle == null)
			{
				Debug.LogWarning("Title Error");
			}
		}

		// フェイドイン
		tmp	=	m_GUIGroup.transform.FindChild("FadeIn");
		if (tmp != null)
		{
		 	m_GUIFadeIn			=	tmp.gameObject;
			// Fades start hidden with their renderer off. Later calls only switch their active
			// state.
			m_GUIFadeIn.renderer.enabled	=	false;
			m_GUIFadeIn.SetActiveRecursively(false);
		}
		if (!Property.release)
		{
			if (m_GUIFadeIn == null)
			{
				Debug.LogWarning("FadeIn Error");
			}
		}

		// フェイドアウト
		tmp	=	m_GUIGroup.transform.FindChild("FadeOut");
		if (tmp != null)
		{
		 	m_GUIFadeOut	=	tmp.gameObject;
			m_GUIFadeOut.renderer.enabled	=	false;
			m_GUIFadeOut.SetActiveRecursively(false);
		}
		if (!Property.release)
		{
			if (m_GUIFadeOut == null)
			{
				Debug.LogWarning("FadeOut Error");
			}
		}

		// セットアップ
		tmp	=	m_GUIGroup.transform.FindChild("Setup");
		if (tmp != null)
		{
		 	m_GUISetup	=	tmp.gameObject;
			// These paths start with '/', so Transform.Find resolves them from the scene root
			// rather than from Setup. Renaming GUIGroup2 or Setup therefore breaks every one of
			// them.
			m_GUISetupTypeA				=	m_GUISetup.transform.Find("/GUIGroup2/Setup/SetupSelectA").gameObject;
			m_GUISetupTypeB				=	m_GUISetup.transform.Find("/GUIGroup2/Setup/SetupSelectB").gameObject;
			m_GUISetupTypeC				=	m_GUISetup.transform.Find("/GUIGroup2/Setup/SetupSelectC").gameObject;
			m_GUISetupStage				=	m_GUISetup.transform.Find("/GUIGroup2/Setup/StagePanel/BgFont/StageFont").gameObject;
			m_GUISetupKumaStock			=	m_GUISetup.transform.Find("/GUIGroup2/Setup/KumaPanel/StockFont").gameObject;
			m_GUISetupTime				=	m_GUISetup.transform.Find("/GUIGroup2/Setup/KumaPanel/TimeFont").gameObject;
			m_GUISetupHoney				=	m_GUISetup.transform.Find("/GUIGroup2/Setup/HoneyPanel/HoneyPot/HoneyFont").gameObject;

			m_GUIPlayerA				=	m_GUISetup.transform.Find("/GUIGroup2/Setup/SetupSelectA/typeFighter/fighter").gameObject;
			m_GUIPlayerB				=	m_GUISetup.transform.Find("/GUIGroup2/Setup/SetupSelectB/typeFighter/fighter").gameObject;
			m_GUIPlayerC				=	m_GUISetup.transform.Find("/GUIGroup2/Setup/SetupSelectC/typeFighter/fighter").gameObject;

			// The account panel's labels are cached here, and the Update methods for the account
			// panel write into them.
			m_GUISetupAccount			=	m_GUISetup.transform.Find("/GUIGroup2/Setup/Account").gameObject;
			m_GUISetupAccountNowLevel	=	m_GUISetup.transform.Find("/GUIGroup2/Setup/Account/NowLevel/Font").gameObject;
			m_GUISetupAccountNextLevel	=	m_GUISetup.transform.Find("/GUIGroup2/Setup/Account/NextLevel").gameObject;
			m_GUISetupAccountCost		=	m_GUISetup.transform.Find("/GUIGroup2/Setup/Account/HoneyPot/HoneyFont").gameObject;
			m_GUISetupCoinNum			=	m_GUISetup.transform.Find("/GUIGroup2/Setup/KumaPanel/MsgPanel/Font").gameObject;
			m_GUISetupStart				=	m_GUISetup.transform.Find("/GUIGroup2/Setup/StartPanel").gameObject;
			m_GUISetupKumaMsg			=	m_GUISetup.transform.Find("/GUIGroup2/Setup/KumaPanel/MsgPanel").gameObject;
			m_GUISetupCloseButton		=	m_GUISetup.transform.Find("/GUIGroup2/Setup/CloseButton").gameObject;
		}
		if (!Property.release)
		{
			if (m_GUISetup == null)
			{
				Debug.LogWarning("Setup Error");
			}
		}

		// コンフィグ
		tmp	=	m_GUIGroup.transform.FindChild("Config");
		if (tmp != null)
		{
		 	m_GUIConfig			=	tmp.gameObject;
		}
		if (!Property.release)
		{
			if (m_GUIConfig == null)
			{
				Debug.LogWarning("Config Error");
			}
		}

		// ショップ
		tmp	=	m_GUIGroup.transform.FindChild("Shop");
		if (tmp != null)
		{
		 	m_GUIShop			=	tmp.gameObject;
			m_GUIShopDaily		=	m_GUIShop.transform.FindChild("DailyPanel").gameObject;
			m_GUIShopDailyFont	=	m_GUIShopDaily.transform.FindChild("DailyFont").gameObject;
			// Shop counters are also found by absolute path from the scene root.
			m_GUIShopHoney		=	m_GUIShop.transform.Find("/GUIGroup2/Shop/LinePanel1/HoneyIcon/Font").gameObject;
			m_GUIShopBomb		=	m_GUIShop.transform.Find("/GUIGroup2/Shop/LinePanel1/BombIcon/Font").gameObject;
			m_GUIShopCoin		=	m_GUIShop.transform.Find("/GUIGroup2/Shop/LinePanel1/MedalIcon/Font").gameObject;
		}
		if (!Property.release)
		{
			if (m_GUIShop == null)
			{
				Debug.LogWarning("Shop Error");
			}
		}

		// ヘルプ
		tmp	=	m_GUIGroup.transform.FindChild("Help");
		if (tmp != null)
		{
		 	m_GUIHelp			=	tmp.gameObject;
			m_GUIHelpBackFont	=	m_GUIHelp.transform.FindChild("BackPanel").gameObject;
			m_GUIHelpBgFont		=	m_GUIHelp.transform.FindChild("BgPanel").gameObject;
		}
		if (m_GUIHelp == null && !Property.release)
		{
			Debug.LogWarning("Help Error");
		}

		// ダイアログ
		tmp	=	m_GUIGroup.transform.FindChild("Dialog");
		if (tmp != null)
		{
		 	m_GUIDialog	=	tmp.gameObject;
			if (m_GUIDialog != null)
			{
				// This path starts with '/', so it is resolved from the scene root and does not
				// depend on which transform Find is called on.
				m_GUIDialogMedalCount	=	m_GUIShop.transform.Find("/GUIGroup2/Dialog/Continue/MedalIcon/CountFont").gameObject;
			}
		}
		if (!Property.release)
		{
			if (m_GUIDialog == null)
			{
				Debug.LogWarning("Dialog Error");
			}
		}

		// リザルト
		tmp	=	m_GUIGroup.transform.FindChild("Result");
		if (tmp != null)
		{
		 	m_GUIResult				=	tmp.gameObject;
			if (m_GUIResult != null)
			{
			 	m_GUIResultBG			=	m_GUIResult.transform.FindChild("DarkPlane").gameObject;
			 	m_GUIResultTitle		=	m_GUIResult.transform.FindChild("BgFont").gameObject;
			 	m_GUIResultScore		=	m_GUIResult.transform.FindChild("ScoreFont").gameObject;
			 	m_GUIResultHoney		=	m_GUIResult.transform.FindChild("HoneyFont").gameObject;
			 	m_GUIResultShotDown		=	m_GUIResult.transform.FindChild("ShotDownFont").gameObject;
				m_GUIResultBomb			=	m_GUIResult.transform.FindChild("BombFont").gameObject;
			 	m_GUIResultDead			=	m_GUIResult.transform.FindChild("DeadFont").gameObject;
				m_GUIResultFaceBook		=	m_GUIResult.transform.FindChild("FacePanel").gameObject;
				m_GUIResultTwitter		=	m_GUIResult.transform.FindChild("TwitterPanel").gameObject;

				// Dims the result backdrop to half-transparent black. Reading renderer.material
				// gives this renderer its own material instance, so other objects that share the
				// material are not changed.
				m_GUIResultBG.renderer.material.color	=	new Color(0.0f, 0.0f, 0.0f, 0.5f);
			}
		}
		if (!Property.release)
		{
			if (m_GUIResult == null)
			{
				Debug.LogWarning("Result Error");
			}
		}

		// スタート
		tmp	=	m_GUIGroup.transform.FindChild("Start");
		if (tmp != null)
		{
		 	m_GUIMovieFadeIn		=	tmp.gameObject;
		}
		if (!Property.release)
		{
			if (m_GUIMovieFadeIn == null)
			{
				Debug.LogWarning("Start Error");
			}
		}

		// インフォ
		tmp	=	m_GUIGroup.transform.FindChild("Info");
		if (tmp != null)
		{
		 	m_GUIInfo		=	tmp.gameObject;
		}
		if (!Property.release)
		{
			if (m_GUIInfo == null)
			{
				Debug.LogWarning("Info Error");
			}
		}
		// スコア
		tmp	=	m_GUIGroup.transform.FindChild("Score");
		if (tmp != null)
		{
		 	m_GUIScore		=	tmp.gameObject;
		}
		if (!Property.release)
		{
			if (m_GUIScore == null)
			{
				Debug.LogWarning("Score Error");
			}
		}
		// Initial screen state: only START is shown. SETUP_ACCOUNT is not listed because it sits
		// inside Setup and is hidden along with it. Hiding HELP here also runs TutorialRelease,
		// which has nothing loaded to unload on this first call.
		SetActive(GUIManager.KIND.START, true);
		SetActive(GUIManager.KIND.FACE, false);
		SetActive(GUIManager.KIND.TITLE, false);
		SetActive(GUIManager.KIND.SETUP, false);
		SetActive(GUIManager.KIND.CONFIG, false);
		SetActive(GUIManager.KIND.SHOP, false);
		SetActive(GUIManager.KIND.HELP, false);
		SetActive(GUIManager.KIND.DIALOG, false);
		SetActive(GUIManager.KIND.RESULT, false);
		SetActive(GUIManager.KIND.INFO, false);
		SetActive(GUIManager.KIND.SCORE, false);
	}

	public static GameObject GetFacePauseBTN()
	{
		return m_GUIFacePauseBTN;
	}
	public static GameObject GetFaceBombBTN()
	{
		return m_GUIFaceBombBTN;
	}
	/// <summary>
	/// These return the cached face objects directly, so each is null until Initialize has found
	/// Face.
	/// </summary>
	public static GameObject GetPlayerControl()
	{
		return m_GUIPlayerControl;
	}
	public static GameObject GetPlayerMoveArea()
	{
		return m_GUIPlayerMoveArea;
	}

	// タイトル削除
	public static void		DestroyTitle()
	{
		// Destroy takes effect at the end of the frame, so the fields are cleared at once. After
		// that, TitleMove* and SetActive(TITLE) see null and do nothing.
		if (m_GUITitle != null)
		{
			GameObject.Destroy(m_GUITitle);
			m_GUITitle			=	null;
			m_GUITitlePush		=	null;
			m_GUITitleLogo		=	null;
			m_GUITitleButton	=	null;
		}
	}
	// 有効状態セット
	public static void	SetActive(GUIManager.KIND kind, bool act)
	{
		// Shows or hides one screen, and for some screens also refreshes or resets its contents.
		// NONE and NUM have no case and do nothing.
		switch(kind)
		{
		case GUIManager.KIND.START:
			if (m_GUIMovieFadeIn != null)	m_GUIMovieFadeIn.SetActiveRecursively(act);
			break;
		case GUIManager.KIND.FACE:
			// When the face is shown, the touch areas stay invisible with their renderers off, and
			// the tutorial and pause overlays start hidden. OpenFaceTutorial and SetPauseBG bring
			// those overlays back.
			if (m_GUIFace != null)
			{
				m_GUIFace.SetActiveRecursively(act);
				m_GUIPlayerControl.renderer.enabled		=	false;
				m_GUIPlayerMoveArea.renderer.enabled	=	false;
				// チュートリアル
				m_GUIFaceTutorial.SetActiveRecursively(false);
				// ポーズ中のGUI被せパネル
				m_GUIFacePauseBG.SetActiveRecursively(false);
			}
			break;
		case GUIManager.KIND.TITLE:
			// The three title sub-panels are switched off here, even when showing, so the caller
			// turns them on one at a time with TitleMovePush, TitleMoveLogo and TitleMoveButton.
			if (m_GUITitle != null)			m_GUITitle.SetActiveRecursively(act);
			TitleMovePush(false);
			TitleMoveLogo(false);
			TitleMoveButton(false);
			break;
		case GUIManager.KIND.SETUP:
			if (m_GUISetup != null)
			{
				m_GUISetup.SetActiveRecursively(act);
				// Type cards are refreshed only when Setup is shown, using current Data and
				// prices.
				if (act)
				{
					UpdateSetupType(m_GUIPlayerA, m_GUISetupTypeA, Main.TYPE.A);
					UpdateSetupType(m_GUIPlayerB, m_GUISetupTypeB, Main.TYPE.B);
					UpdateSetupType(m_GUIPlayerC, m_GUISetupTypeC, Main.TYPE.C);
				}
			}
			break;
		case GUIManager.KIND.SETUP_ACCOUNT:
			if (m_GUISetupAccount != null)	m_GUISetupAccount.SetActiveRecursively(act);
			break;
		case GUIManager.KIND.CONFIG:
			if (m_GUIConfig != null)		m_GUIConfig.SetActiveRecursively(act);
			break;
		case GUIManager.KIND.HELP:
			if (m_GUIHelp != null)			m_GUIHelp.SetActiveRecursively(act);
			// Help page textures follow the screen's visibility: TutorialLoad runs on show and
			// TutorialRelease on hide.
			if (act)
			{
				TutorialLoad();
			}
			else
			{
				TutorialRelease();
			}
			break;
		case GUIManager.KIND.SHOP:
			if (m_GUIShop != null)			m_GUIShop.SetActiveRecursively(act);
			// Shop labels and counts are rewritten each time the shop is shown.
			if (act)	UpdateShop();
			break;
		case GUIManager.KIND.DIALOG:
			if (m_GUIDialog != null)		m_GUIDialog.SetActiveRecursively(act);
			break;
		case GUIManager.KIND.RESULT:
			if (m_GUIResult != null)		m_GUIResult.SetActiveRecursively(act);
			break;
		case GUIManager.KIND.INFO:
			if (m_GUIInfo != null)
			{
				m_GUIInfo.SetActiveRecursively(act);
				if (act)
				{
					// Info labels are written only when the panel exists and is being shown.
					UodateInfo();
				}
			}
			break;
		case GUIManager.KIND.SCORE:
			if (m_GUIScore != null)		m_GUIScore.SetActiveRecursively(act);
			break;
		}
	}
	// フェードイン
	public static void	FadeIn()
	{
		// Deactivates fade-out before activating fade-in, so only one overlay is active
		// afterwards. FadeOut does the same in the other direction.
		if (m_GUIFadeOut != null)		m_GUIFadeOut.SetActiveRecursively(false);
		if (m_GUIFadeIn != null)		m_GUIFadeIn.SetActiveRecursively(true);
	}
	// フェードアウト
	public static void	FadeOut()
	{
		if (m_GUIFadeIn != null)		m_GUIFadeIn.SetActiveRecursively(false);
		if (m_GUIFadeOut != null)		m_GUIFadeOut.SetActiveRecursively(true);
	}
	// フェード中かチェック
	public static bool	IsFade()
	{
		// Returns true while the active fade overlay still has an animation playing. An overlay
		// that is inactive or was never found counts as finished.
		if (m_GUIFadeIn != null)
		{
			if (m_GUIFadeIn.active)
			{
				// GUIがアクティブ状態
				if (m_GUIFadeIn.animation.isPlaying)
				{
					// アニメ中
					return	true;
				}
			}
		}
		if (m_GUIFadeOut != null)
		{
			if (m_GUIFadeOut.active)
			{
				// GUIがアクティブ状態
				if (m_GUIFadeOut.animation.isPlaying)
				{
					// アニメ中
					return	true;
				}
			}
		}
		return	false;
	}

	// デバック用ボタンコマンドセット
	public static void	SetButtonPress(string btn)
	{
		// Keeps only the first command before the next ClearButtonPress and drops later ones.
		// Example: SetButtonPress("A") followed by SetButtonPress("B") leaves "A" waiting.
		if (m_TempButtonPress == string.Empty)
		{
			m_TempButtonPress	=	btn;
			if (!Property.release)	Debug.Log("SetButtonPress " + btn);
		}
	}
	// デバック用ボタンコマンドクリア
	public static void	ClearButtonPress()
	{
		// Publishes the waiting command for one cycle. After "A" was set, the first call makes
		// GetButtonPress return "A", and the next call, with nothing waiting, resets it to empty.
		if (m_TempButtonPress != string.Empty)
		{
			m_ButtonPress		=	m_TempButtonPress;
			m_TempButtonPress	=	string.Empty;
		}
		else
		{
			m_ButtonPress		=	string.Empty;
		}
	}
	// デバック用ボタンコマンド取得
	public static string	GetButtonPress()
	{
		return m_ButtonPress;
	}

	// インフォ更新
	public static void	UodateInfo()
	{
		// Writes localized captions into each Info sub-panel. Every lookup is null-checked, so a
		// panel or label that is not in the hierarchy is skipped.
		exSpriteFont	font	=	null;
		Transform		parent			=	null;
		Transform		child			=	null;
		if (m_GUIInfo == null)		return;
		parent			=	m_GUIInfo.transform.FindChild("BgPanel");
		if (parent != null)
		{
			// タイトル
			child	=	parent.FindChild("BgFont");
			if (child != null)
			{
				font	=	child.GetComponent<exSpriteFont>();
				if (font != null)	font.text	=	GameString.GetString("UI_CONFIG_INFO");
			}
		}
		parent			=	m_GUIInfo.transform.FindChild("BackPanel");
		if (parent != null)
		{
			// 戻る
			child	=	parent.FindChild("BgFont");
			if (child != null)
			{
				font	=	child.GetComponent<exSpriteFont>();
				if (font != null)	font.text	=	GameString.GetString("BUTTON_BACK");
			}
		}
		parent			=	m_GUIInfo.transform.FindChild("HelpPanel");
		if (parent != null)
		{
			// ヘルプ
			child	=	parent.FindChild("BgFont");
			if (child != null)
			{
				font	=	child.GetComponent<exSpriteFont>();
				if (font != null)	font.text	=	GameString.GetString("UI_CONFIG_HELP");
			}
		}
		parent			=	m_GUIInfo.transform.FindChild("MoreGamesPanel");
		if (parent != null)
		{
			// The more-games panel is hidden on every refresh, though its label text is still set.
			parent.gameObject.SetActiveRecursively(false);
			// モアゲーム
			child	=	parent.FindChild("BgFont");
			if (child != null)
			{
				font	=	child.GetComponent<exSpriteFont>();
				if (font != null)	font.text	=	GameString.GetString("UI_INFO_MORE_GAMES");
			}
		}
		parent			=	m_GUIInfo.transform.FindChild("ScorePanel");
		if (parent != null)
		{
			// Zコブチンガー戦績
			child	=	parent.FindChild("BgFont");
			if (child != null)
			{
				font	=	child.GetComponent<exSpriteFont>();
				if (font != null)	font.text	=	GameString.GetString("UI_CONFIG_SCORE");
			}
		}
	}

	// コンフィグ更新
	public static void	UpdateConfig()
	{
		// Rebuilds the config screen from Data. For each setting plate it shows one of SwitchOn or
		// SwitchOff to match the stored flag, then writes the plate's localized caption.
		exSpriteFont	font	=	null;
		Transform		parent			=	null;
		Transform		child			=	null;
		if (m_GUIConfig == null)		return;
		parent			=	m_GUIConfig.transform.FindChild("BgPanel");
		if (parent != null)
		{
			// タイトル
			child	=	parent.FindChild("BgFont");
			if (child != null)
			{
				font	=	child.GetComponent<exSpriteFont>();
				if (font != null)	font.text	=	GameString.GetString("UI_CONFIG_TITLE");
			}
		}
		parent			=	m_GUIConfig.transform.FindChild("BackPanel");
		if (parent != null)
		{
			// 戻る
			child	=	parent.FindChild("BgFont");
			if (child != null)
			{
				font	=	child.GetComponent<exSpriteFont>();
				if (font != null)	font.text	=	GameString.GetString("BUTTON_BACK");
			}
		}

		parent			=	m_GUIConfig.transform.FindChild("bgmPlate");
		if (parent != null)
		{
			// SwitchOn and SwitchOff are used without null checks, so each plate that exists must
			// have both children.
			Transform		sw_on	=	parent.FindChild("SwitchOn");
			Transform		sw_of	=	parent.FindChild("SwitchOff");
			child					=	parent.FindChild("BgFont");
			if (Data.GetBgmEnable())
			{
				sw_on.gameObject.SetActiveRecursively(true);
				sw_of.gameObject.SetActiveRecursively(false);
			}
			else
			{
				sw_on.gameObject.SetActiveRecursively(false);
				sw_of.gameObject.SetActiveRecursively(true);
			}
			if (child != null)
			{
				font	=	child.GetComponent<exSpriteFont>();
				if (font != null)	font.text	=	GameString.GetString("UI_CONFIG_BGM");
			}
		}
		parent			=	m_GUIConfig.transform.FindChild("sePlate");
		if (parent != null)
		{
			Transform		sw_on	=	parent.FindChild("SwitchOn");
			Transform		sw_of	=	parent.FindChild("SwitchOff");
			child					=	parent.FindChild("BgFont");
			if (Data.GetSEEnable())
			{
				sw_on.gameObject.SetActiveRecursively(true);
				sw_of.gameObject.SetActiveRecursively(false);
			}
			else
			{
				sw_on.gameObject.SetActiveRecursively(false);
				sw_of.gameObject.SetActiveRecursively(true);
			}
			if (child != null)
			{
				font	=	child.GetComponent<exSpriteFont>();
				if (font != null)	font.text	=	GameString.GetString("UI_CONFIG_SE");
			}
		}
		parent			=	m_GUIConfig.transform.FindChild("VibPlate");
		if (parent != null)
		{
			Transform		sw_on	=	parent.FindChild("SwitchOn");
			Transform		sw_of	=	parent.FindChild("SwitchOff");
			child					=	parent.FindChild("BgFont");
			if (Data.GetVibrateEnable())
			{
				sw_on.gameObject.SetActiveRecursively(true);
				sw_of.gameObject.SetActiveRecursively(false);
			}
			else
			{
				sw_on.gameObject.SetActiveRecursively(false);
				sw_of.gameObject.SetActiveRecursively(true);
			}
			if (child != null)
			{
				font	=	child.GetComponent<exSpriteFont>();
				if (font != null)	font.text	=	GameString.GetString("UI_CONFIG_VIB");
			}
		}
		parent			=	m_GUIConfig.transform.FindChild("SleepPlate");
		if (parent != null)
		{
			Transform		sw_on	=	parent.FindChild("SwitchOn");
			Transform		sw_of	=	parent.FindChild("SwitchOff");
			child					=	parent.FindChild("BgFont");
			if (Data.GetScreenLockEnable())
			{
				sw_on.gameObject.SetActiveRecursively(true);
				sw_of.gameObject.SetActiveRecursively(false);
			}
			else
			{
				sw_on.gameObject.SetActiveRecursively(false);
				sw_of.gameObject.SetActiveRecursively(true);
			}
			if (child != null)
			{
				font	=	child.GetComponent<exSpriteFont>();
				if (font != null)	font.text	=	GameString.GetString("UI_CONFIG_SLEEP");
			}
		}
	}
	
	public static void	HideConfigSleep()
	{
		// Hides the sleep plate together with all of its children.
		Transform		parent			=	null;
		if (m_GUIConfig == null)		return;
		parent			=	m_GUIConfig.transform.FindChild("SleepPlate");
		if (parent != null)
		{
			parent.gameObject.SetActiveRecursively(false);
		}
	}

	// GUIが被ってる部分を開く
	public static void	OpenFace(int stage)
	{
		// Starts a stage's face. It resets the counters and the boss flag, plays every plate's
		// open animation, and writes the score caption, the stage number and the tutorial text.
		exSpriteFont	font		=	null;
		Transform		parent		=	null;
		Transform		child		=	null;
		if (m_GUIFace == null)		return;
		// With the counters reset, UpdateFace counts up from 0 again. Clearing the flag stops
		// CloseFace from closing a boss gauge this stage never opened.
		m_BossGaugeFlag		=	false;
		m_FaceNowHoney		=	0;
		m_FaceNowScore		=	0;
		parent				=	m_GUIFace.transform.FindChild("bombBTN");
		if (parent != null)		parent.animation.Play("FaceBombOpen");
		parent				=	m_GUIFace.transform.FindChild("honeyPlate");
		if (parent != null)		parent.animation.Play("FaceHoneyOpen");
		parent				=	m_GUIFace.transform.FindChild("kumaStock");
		if (parent != null)		parent.animation.Play("FaceKumaStockOpen");
		parent				=	m_GUIFace.transform.FindChild("medalStock");
		if (parent != null)		parent.animation.Play("FaceMedalStockOpen");
		parent				=	m_GUIFace.transform.FindChild("pauseBTN");
		if (parent != null)		parent.animation.Play("FacePauseOpen");
		parent				=	m_GUIFace.transform.FindChild("scorePlate");
		if (parent != null)
		{
			parent.animation.Play("FaceScoreOpen");
			child			=	parent.FindChild("scoreFont");
			if (child != null)
			{
				font		=	child.GetComponent<exSpriteFont>();
				if (font != null)	font.text	=	GameString.GetString("UI_CONFIG_SCORE");
			}
		}
		parent				=	m_GUIFace.transform.FindChild("stagePlate");
		if (parent != null)
		{
			parent.animation.Play("FaceStageOpen");
			parent		=	parent.FindChild("stageNumber");
			font		=	parent.GetComponent<exSpriteFont>();
			// stage is zero-based: stage 0 is shown as "1".
			if (font != null)	font.text	=	""+(stage + 1);
		}
		if (m_GUIFaceTutorial != null)
		{
			Transform	parent_tmp	=	m_GUIFaceTutorial.transform.FindChild("msg");
			Transform	text		=	null;
			if (parent_tmp != null)
			{
				text	=	parent_tmp.FindChild("text");
			}
			if (text != null)
			{
				font	=	text.GetComponent<exSpriteFont>();
			}
			if (font != null)	font.text	=	GameString.GetString("UI_FACE_TUTORIAL_MSG");
		}
	}
	// GUIが被ってる部分を閉じる
	public static void	CloseFace()
	{
		// Plays the close animation of each face plate, then closes the boss gauge only if one was
		// opened since the last OpenFace.
		Transform		parent			=	null;
		if (m_GUIFace == null)		return;
		parent				=	m_GUIFace.transform.FindChild("bombBTN");
		if (parent != null)		parent.animation.Play("FaceBombClose");
		parent				=	m_GUIFace.transform.FindChild("honeyPlate");
		if (parent != null)		parent.animation.Play("FaceHoneyClose");
		parent				=	m_GUIFace.transform.FindChild("kumaStock");
		if (parent != null)		parent.animation.Play("FaceKumaStockClose");
		parent				=	m_GUIFace.transform.FindChild("medalStock");
		if (parent != null)		parent.animation.Play("FaceMedalStockClose");
		parent				=	m_GUIFace.transform.FindChild("pauseBTN");
		if (parent != null)		parent.animation.Play("FacePauseClose");
		parent				=	m_GUIFace.transform.FindChild("scorePlate");
		if (parent != null)		parent.animation.Play("FaceScoreClose");
		parent				=	m_GUIFace.transform.FindChild("stagePlate");
		if (parent != null)		parent.animation.Play("FaceStageClose");
		
		CloseBossGauge();
	}
	// GUIが被ってる部分が動いているか
	public static bool	IsMoveFace()
	{
		Transform		parent			=	null;
		// Only the bomb button's animation is checked, so animations on the other plates do not
		// change the result.
		if (m_GUIFace == null)		return	false;
		parent				=	m_GUIFace.transform.FindChild("bombBTN");
		if (parent != null)
		{
			if (parent.animation.isPlaying)		return	true;
		}
		return	false;
	}

	// チュートリアルを開く
	public static void	OpenFaceTutorial()
	{
		// Activates the tutorial overlay first, because SetActive(FACE) always leaves it hidden,
		// and then plays its open animation.
		if (m_GUIFaceTutorial == null)		return;
		m_GUIFaceTutorial.SetActiveRecursively(true);
		m_GUIFaceTutorial.animation.Play("FaceTutorialOpen");
	}
	// チュートリアルを閉じる
	public static void	CloseFaceTutorial()
	{
		// Only plays the close animation; the overlay itself stays active.
		if (m_GUIFaceTutorial == null)		return;
		m_GUIFaceTutorial.animation.Play("FaceTutorialClose");
	}
	// ポーズ中のGUI黒幕パネル設定
	public static void	SetPauseBG(bool act)
	{
		if (m_GUIFacePauseBG != null)		m_GUIFacePauseBG.SetActiveRecursively(act);
	}
	// チュートリアルが動いてるか
	public static bool	IsMoveFaceTutorial()
	{
		if (m_GUIFaceTutorial == null)		return	false;
		if (m_GUIFaceTutorial.animation.isPlaying)		return	true;
		return	false;
	}

	// フェイス更新
	public static void	UpdateFace(int score, int honey, int down, int bomb, int stock, int medal, bool force)
	{
		// スコア表示
		if (m_GUIFaceScore != null)
		{
			// Moves the shown score toward the target by a step sized to the gap: it adds 1 within
			// 10, 11 within 100, 51 within 500, and 111 beyond that. Example: shown 0 and target
			// 1000 adds 111 per call; shown 990 and target 1000 adds 1 per call.
			if (score <= m_FaceNowScore + 10)			m_FaceNowScore		+=	1;
			else if (score <= m_FaceNowScore + 100)		m_FaceNowScore		+=	11;
			else if (score <= m_FaceNowScore + 500)		m_FaceNowScore		+=	51;
			else										m_FaceNowScore		+=	111;
			// An overshoot snaps to the target, so a falling score shows at once. Example: shown
			// 50 and target 20 first adds 1, then snaps to 20. force skips the counting and shows
			// the target immediately.
			if (score < m_FaceNowScore || force)		m_FaceNowScore		=	score;
			exSpriteFont	font	=	m_GUIFaceScore.GetComponent<exSpriteFont>();
			if (font != null)	font.text	=	""+m_FaceNowScore;
		}
		// クマ残機表示
		if (m_GUIFaceKumaStock != null)
		{
			// Stock, medal and bomb counts are shown exactly as passed, with no counting
			// animation.
			exSpriteFont	font	=	m_GUIFaceKumaStock.GetComponent<exSpriteFont>();
			if (font != null)	font.text	=	""+stock;
		}
		// コイン残機表示
		if (m_GUIFaceMedalStock != null)
		{
			exSpriteFont	font	=	m_GUIFaceMedalStock.GetComponent<exSpriteFont>();
			if (font != null)	font.text	=	""+medal;
		}
		// ボム数表示
		if (m_GUIFaceBomb != null)
		{
			exSpriteFont	font	=	m_GUIFaceBomb.GetComponent<exSpriteFont>();
			if (font != null)	font.text	=	""+bomb;
		}
		// ハニー数表示
		if (m_GUIFaceHoney != null)
		{
			// Honey uses the same stepped count-up and snap as the score.
			if (honey <= m_FaceNowHoney + 10)			m_FaceNowHoney		+=	1;
			else if (honey <= m_FaceNowHoney + 100)		m_FaceNowHoney		+=	11;
			else if (honey <= m_FaceNowHoney + 500)		m_FaceNowHoney		+=	51;
			else										m_FaceNowHoney		+=	111;
			if (honey < m_FaceNowHoney || force)		m_FaceNowHoney		=	honey;
			exSpriteFont	font	=	m_GUIFaceHoney.GetComponent<exSpriteFont>();
			if (font != null)	font.text	=	""+m_FaceNowHoney;
		}
	}

	// ボスのゲージを開く
	public static void	OpenBossGauge(int maxHP)
	{
		// Starts the boss display. It plays the gauge open animation, sets all three bars to full
		// width, clears Main's boss score index, and begins tracking part 0 with its HP capped at
		// the maximum.
		Transform		gauge			=	null;
		if (m_GUIFace == null)		return;
		gauge				=	m_GUIFace.transform.FindChild("bossGauge");
		if (gauge != null)
		{
			gauge.animation.Play("FaceBossGaugeOpen");
		}
		m_GUIBossBar0.transform.localScale	=	new Vector3(1.0f, 1.0f, 0.0f);
		m_GUIBossBar1.transform.localScale	=	new Vector3(1.0f, 1.0f, 0.0f);
		m_GUIBossBar2.transform.localScale	=	new Vector3(1.0f, 1.0f, 0.0f);
		Main.ClearBossScoreIndex();
		m_BossGaugeFlag			=	true;
		m_NowBossGauge			=	1.0f;
		m_BossNowIndex			=	0;
		m_BossNowHP				=	Main.getBossHealthCount(-1);
		m_BossMaxHP				=	Main.getBossHealthCountMax(-1);
		// The cap keeps the first ratio computed in UpdateBossGauge from going above 1.
		if (m_BossNowHP > m_BossMaxHP)
			m_BossNowHP	=	m_BossMaxHP;
	}
	// ボスのゲージを閉じる
	public static void	CloseBossGauge()
	{
		Transform		gauge			=	null;
		if (m_GUIFace == null)		return;
		if (m_BossGaugeFlag)
		{
			gauge				=	m_GUIFace.transform.FindChild("bossGauge");
			if (gauge != null)
			{
				gauge.animation.Play("FaceBossGaugeClose");
			}
		}
	}
	
	// ボスゲージを更新
	public static void	UpdateBossGauge()
	{
		Vector3		scl0			=	Vector3.zero;
		Vector3		scl1			=	Vector3.zero;
		Vector3		scl2			=	Vector3.zero;
		int			nowHP			=	Main.getBossHealthCount(-1);
		int			maxHP			=	Main.getBossHealthCountMax(-1);
		int			index			=	Main.GetBossScoreIndex();
		// When Main reports a new boss part, the old bar drains first: the target HP is forced to
		// 0 until m_NowBossGauge reaches 0, and only then are the new index and HP adopted.
		// Example: the gauge is at 0.3 when the index goes from 0 to 1. It eases down to 0 over
		// the next calls, then bar 1 fills from 0 toward the new part's ratio.
		if (m_BossNowIndex != index)
		{
			// 最終本体じゃない
			if (m_NowBossGauge <= 0.0f)
			{
				m_BossNowIndex			=	index;
				m_BossNowHP				=	nowHP;
				m_BossMaxHP				=	maxHP;
			}
			else
			{
				m_BossNowHP				=	0;
			}
		}
		else
		{
			m_BossNowHP		=	nowHP;
			m_BossMaxHP		=	maxHP;
		}
		
		// Each step is 0.001 plus 5% of the remaining gap, so the bar moves fast at first and
		// slows near the target. Example: gauge 1.0 and ratio 0.6 give a gap of 0.4 and a speed of
		// 0.021, so the gauge becomes 0.979. Near the target, the fixed 0.001 finishes the move.
		float	speed	=	0.001f;
		float	now		=	(float)m_BossNowHP / (float)m_BossMaxHP;
		float	sabun	=	Mathf.Abs(m_NowBossGauge-now);
		if (sabun > 0.0f)
		{
			speed	+=	sabun * 0.05f;
		}
		// Clamping on either side stops the gauge from overshooting the target in either
		// direction.
		if (m_NowBossGauge > now)
		{
			m_NowBossGauge	-=	speed;
			if (m_NowBossGauge <= now)
			{
				m_NowBossGauge	=	now;
			}
		}
		else
		{
			m_NowBossGauge	+=	speed;
			if (m_NowBossGauge >= now)
			{
				m_NowBossGauge	=	now;
			}
		}
		// Only the bar for the current index gets the fill, clamped to 0..1 with y scale 1. The
		// other bars keep zero x and y scale and vanish.
		if (m_BossNowIndex == 2)
		{
			scl0.x	=	m_NowBossGauge;
			scl0.y	=	1.0f;
			if (scl0.x <= 0.0f)		scl0.x	=	0.0f;
			if (scl0.x >= 1.0f)		scl0.x	=	1.0f;
		}
		else
		{
			scl0.x	=	0.0f;
		}
		if (m_BossNowIndex == 1)
		{
			scl1.x	=	m_NowBossGauge;
			scl1.y	=	1.0f;
			if (scl1.x <= 0.0f)		scl1.x	=	0.0f;
			if (scl1.x >= 1.0f)		scl1.x	=	1.0f;
		}
		else
		{
			scl1.x	=	0.0f;
		}
		if (m_BossNowIndex == 0)
		{
			scl2.x	=	m_NowBossGauge;
			scl2.y	=	1.0f;
			if (scl2.x <= 0.0f)		scl2.x	=	0.0f;
			if (scl2.x >= 1.0f)		scl2.x	=	1.0f;
		}
		else
		{
			scl2.x	=	0.0f;
		}

		m_GUIBossBar0.transform.localScale	=	scl0;
		m_GUIBossBar1.transform.localScale	=	scl1;
		m_GUIBossBar2.transform.localScale	=	scl2;
	}

	// ダイアログを開く
	public static void	OpenDialog(string text, DIALOG_MODE mode)
	{
		// Builds and opens a dialog for the given mode. It hides the item and continue panels and
		// clears four labels. Each mode then picks which label, held in parent2, receives the text
		// and which panels to show. The chosen label is activated and given the text last.
		exSpriteFont	font		=	null;
		Transform		dlg			=	null;
		Transform		parent		=	null;
		Transform		parent2		=	null;
		if (m_GUIDialog == null)		return;
		m_DialogMode			=	mode;
		// Activating the dialog recursively turns every sub-panel on, so the lines below hide the
		// ones this mode should not show. In SELECT mode the left and right switches stay visible
		// because of this activation.
		SetActive(GUIManager.KIND.DIALOG, true);
		m_GUIDialog.animation.Play("DialogOpen");
		dlg				=	m_GUIDialog.transform.FindChild("ItemGet");
		dlg.gameObject.SetActiveRecursively(false);
		dlg				=	m_GUIDialog.transform.FindChild("Continue");
		dlg.gameObject.SetActiveRecursively(false);

		// Clearing every label stops text from an earlier dialog from lingering in a label the new
		// mode does not use.
		dlg		=	m_GUIDialog.transform.FindChild("BgFont1");
		if (dlg != null)
		{
			font		=	dlg.GetComponent<exSpriteFont>();
			if (font != null)		font.text	=	string.Empty;
		}
		dlg		=	m_GUIDialog.transform.FindChild("BgFont2");
		if (dlg != null)
		{
			font		=	dlg.GetComponent<exSpriteFont>();
			if (font != null)		font.text	=	string.Empty;
		}
		dlg		=	m_GUIDialog.transform.FindChild("BgFont3");
		if (dlg != null)
		{
			font		=	dlg.GetComponent<exSpriteFont>();
			if (font != null)		font.text	=	string.Empty;
		}
		dlg		=	m_GUIDialog.transform.FindChild("MsgFont1");
		if (dlg != null)
		{
			font		=	dlg.GetComponent<exSpriteFont>();
			if (font != null)		font.text	=	string.Empty;
		}

		// BgFont2 is the default label; SELECT mode keeps it and changes nothing else.
		parent2					=	m_GUIDialog.transform.FindChild("BgFont2");
		// NON_MEDAL writes its own message into MsgFont1 and puts the caller's text into BgFont3.
		if (m_DialogMode == DIALOG_MODE.NON_MEDAL)
		{
			parent2				=	m_GUIDialog.transform.FindChild("BgFont3");
			dlg					=	m_GUIDialog.transform.FindChild("MsgFont1");
			if (dlg != null)
			{
				font		=	dlg.GetComponent<exSpriteFont>();
				if (font != null)		font.text		=	GameString.GetString("UI_DIALOG_NON_MEDAL_MSG");
			}
		}
		// CHECK uses BgFont1 and hides both switches.
		if (m_DialogMode == DIALOG_MODE.CHECK)
		{
			parent2					=	m_GUIDialog.transform.FindChild("BgFont1");
			dlg						=	m_GUIDialog.transform.FindChild("LeftSwitch");
			dlg.gameObject.SetActiveRecursively(false);
			dlg						=	m_GUIDialog.transform.FindChild("RightSwitch");
			dlg.gameObject.SetActiveRecursively(false);
		}
		// ITEM shows the item panel with the bomb icon and hides the medal icon. The caller's text
		// becomes the count, followed by the UI_DIALOG_ITEMGET_COUNT string, and is then emptied,
		// so the main label ends up blank. Example: text "3" appears only beside the icon.
		if (m_DialogMode == DIALOG_MODE.ITEM)
		{
			parent2					=	m_GUIDialog.transform.FindChild("BgFont2");
			dlg						=	m_GUIDialog.transform.FindChild("LeftSwitch");
			dlg.gameObject.SetActiveRecursively(false);
			dlg						=	m_GUIDialog.transform.FindChild("RightSwitch");
			dlg.gameObject.SetActiveRecursively(false);
			dlg						=	m_GUIDialog.transform.FindChild("ItemGet");
			dlg.gameObject.SetActiveRecursively(true);
			if (dlg != null)
			{
				parent					=	dlg.FindChild("GetMsg");
				if (parent != null)		font	=	parent.GetComponent<exSpriteFont>();
				if (font != null)		font.text	=	GameString.GetString("UI_DIALOG_ITEMGET");
			}
			if (dlg != null)
			{
				parent					=	dlg.FindChild("ItemName");
				if (parent != null)		font	=	parent.GetComponent<exSpriteFont>();
				if (font != null)		font.text	=	GameString.GetString("DAILY_PRESENT_0");
			}
			if (dlg != null)
			{
				parent					=	dlg.FindChild("MedalIcon");
				if (parent != null)
				{
					parent.gameObject.SetActiveRecursively(false);
				}
				parent					=	dlg.FindChild("BombIcon");
				dlg						=	parent.FindChild("CountFont");
				if (dlg != null)		font	=	dlg.GetComponent<exSpriteFont>();
				if (font != null)
				{
					font.text	=	text + GameString.GetString("UI_DIALOG_ITEMGET_COUNT");
					text		=	string.Empty;
				}
			}
		}
		// Mirrors ITEM, but names the clear bonus and puts the count beside the medal icon, hiding
		// the bomb icon instead.
		if (m_DialogMode == DIALOG_MODE.CLEAER_BONUS)
		{
			parent2					=	m_GUIDialog.transform.FindChild("BgFont2");
			dlg						=	m_GUIDialog.transform.FindChild("LeftSwitch");
			dlg.gameObject.SetActiveRecursively(false);
			dlg						=	m_GUIDialog.transform.FindChild("RightSwitch");
			dlg.gameObject.SetActiveRecursively(false);
			dlg						=	m_GUIDialog.transform.FindChild("ItemGet");
			dlg.gameObject.SetActiveRecursively(true);
			if (dlg != null)
			{
				parent					=	dlg.FindChild("GetMsg");
				if (parent != null)		font	=	parent.GetComponent<exSpriteFont>();
				if (font != null)		font.text	=	GameString.GetString("UI_DIALOG_ITEMGET");
			}
			if (dlg != null)
			{
				parent					=	dlg.FindChild("ItemName");
				if (parent != null)		font	=	parent.GetComponent<exSpriteFont>();
				if (font != null)		font.text	=	GameString.GetString("UI_DIALOG_CLEAR_BONUS");
			}
			if (dlg != null)
			{
				parent					=	dlg.FindChild("BombIcon");
				if (parent != null)
				{
					parent.gameObject.SetActiveRecursively(false);
				}
				parent					=	dlg.FindChild("MedalIcon");
				dlg						=	parent.FindChild("CountFont");
				if (dlg != null)		font	=	dlg.GetComponent<exSpriteFont>();
				if (font != null)
				{
					font.text	=	text + GameString.GetString("UI_DIALOG_ITEMGET_COUNT");
					text		=	string.Empty;
				}
			}
		}
		// CONTINUE shows the continue panel with its title and message. UpdateDialog fills the
		// medal count inside it.
		if (m_DialogMode == DIALOG_MODE.CONTINUE)
		{
			parent2					=	m_GUIDialog.transform.FindChild("BgFont2");
			dlg						=	m_GUIDialog.transform.FindChild("Continue");
			dlg.gameObject.SetActiveRecursively(true);
			if (dlg != null)
			{
				parent					=	dlg.FindChild("Msg");
				if (parent != null)		font		=	parent.GetComponent<exSpriteFont>();
				if (font != null)		font.text	=	GameString.GetString("UI_DIALOG_CONTINUE");
			}
			if (dlg != null)
			{
				parent					=	dlg.FindChild("TitleName");
				if (parent != null)		font	=	parent.GetComponent<exSpriteFont>();
				if (font != null)		font.text	=	GameString.GetString("UI_DIALOG_CONTINUE_TITLE");
			}
		}
		// The chosen label is reactivated and given the remaining text, which is empty for ITEM
		// and CLEAER_BONUS.
		if (parent2 != null)
		{
			parent2.gameObject.SetActiveRecursively(true);
			font		=	parent2.GetComponent<exSpriteFont>();
			if (font != null)	font.text	=	text;
		}
	}
	// ダイアログを閉じる
	public static void	CloseDialog()
	{
		// Rebuilds the layout of the mode stored by OpenDialog, hiding and showing the same
		// sub-panels, and then plays the close animation. The dialog object itself stays active
		// here.
		Transform		dlg			=	null;
		Transform		parent		=	null;
		if (m_GUIDialog == null)		return;
		SetActive(GUIManager.KIND.DIALOG, true);
		dlg				=	m_GUIDialog.transform.FindChild("ItemGet");
		dlg.gameObject.SetActiveRecursively(false);
		dlg				=	m_GUIDialog.transform.FindChild("Continue");
		dlg.gameObject.SetActiveRecursively(false);

		if (m_DialogMode == DIALOG_MODE.CHECK)
		{
			dlg					=	m_GUIDialog.transform.FindChild("LeftSwitch");
			dlg.gameObject.SetActiveRecursively(false);
			dlg					=	m_GUIDialog.transform.FindChild("RightSwitch");
			dlg.gameObject.SetActiveRecursively(false);
		}
		if (m_DialogMode == DIALOG_MODE.ITEM)
		{
			dlg					=	m_GUIDialog.transform.FindChild("LeftSwitch");
			dlg.gameObject.SetActiveRecursively(false);
			dlg					=	m_GUIDialog.transform.FindChild("RightSwitch");
			dlg.gameObject.SetActiveRecursively(false);
			dlg					=	m_GUIDialog.transform.FindChild("ItemGet");
			dlg.gameObject.SetActiveRecursively(true);
			parent				=	dlg.FindChild("MedalIcon");
			if (parent != null)
			{
				parent.gameObject.SetActiveRecursively(false);
			}
		}
		if (m_DialogMode == DIALOG_MODE.CLEAER_BONUS)
		{
			dlg					=	m_GUIDialog.transform.FindChild("LeftSwitch");
			dlg.gameObject.SetActiveRecursively(false);
			dlg					=	m_GUIDialog.transform.FindChild("RightSwitch");
			dlg.gameObject.SetActiveRecursively(false);
			dlg					=	m_GUIDialog.transform.FindChild("ItemGet");
			dlg.gameObject.SetActiveRecursively(true);
			parent				=	dlg.FindChild("BombIcon");
			if (parent != null)
			{
				parent.gameObject.SetActiveRecursively(false);
			}
		}
		if (m_DialogMode == DIALOG_MODE.CONTINUE)
		{
			dlg					=	m_GUIDialog.transform.FindChild("Continue");
			dlg.gameObject.SetActiveRecursively(true);
		}
		m_GUIDialog.animation.Play("DialogClose");
	}
	// ダイアログが動いてるか
	public static bool	IsMoveDialog()
	{
		// True while the open or close animation plays, so a caller can poll it to wait for either
		// transition.
		if (m_GUIDialog == null)		return	false;
		if (m_GUIDialog.animation.isPlaying)		return	true;
		return	false;
	}

	// ダイアログ更新
	public static void	UpdateDialog()
	{
		// Refreshes the continue panel's counter from Data.GetRetryTicketCount(). Nothing happens
		// if the counter was not found.
		if (m_GUIDialogMedalCount != null)
		{
			exSpriteFont	font	=	m_GUIDialogMedalCount.GetComponent<exSpriteFont>();
			if (font != null)	font.text	=	""+Data.GetRetryTicketCount();
		}
	}

	// リザルト
	public static void	ClearResult()
	{
		// Sets all five result counters to 0 before the rows are revealed.
		SetResultHoney(0);
		SetResultScore(0);
		SetResultShotDown(0);
		SetResultBomb(0);
		SetResultDead(0);
	}

	// リザルト更新
	public static void	UpdateResult()
	{
		// Writes the result screen's localized captions. The numbers live in CountFont children
		// and are written separately by the SetResult* methods.
		Transform		bg				=	null;
		exSpriteFont	font			=	null;
		if (m_GUIResult == null)		return;
		if (m_GUIResultTitle != null)
		{
			font		=	m_GUIResultTitle.GetComponent<exSpriteFont>();
			if (font != null)	font.text	=	GameString.GetString("UI_CONFIG_RESULT");
		}
		if (m_GUIResultScore != null)
		{
			font		=	m_GUIResultScore.GetComponent<exSpriteFont>();
			if (font != null)	font.text	=	GameString.GetString("UI_RESULT_SCORE");
		}
		if (m_GUIResultHoney != null)
		{
			font		=	m_GUIResultHoney.GetComponent<exSpriteFont>();
			if (font != null)	font.text	=	GameString.GetString("UI_RESULT_HONEY");
		}
		if (m_GUIResultShotDown != null)
		{
			font		=	m_GUIResultShotDown.GetComponent<exSpriteFont>();
			if (font != null)	font.text	=	GameString.GetString("UI_RESULT_SHOTDOWN");
		}
		if (m_GUIResultBomb != null)
		{
			font		=	m_GUIResultBomb.GetComponent<exSpriteFont>();
			if (font != null)	font.text	=	GameString.GetString("UI_RESULT_BOMB");
		}
		if (m_GUIResultDead != null)
		{
			font		=	m_GUIResultDead.GetComponent<exSpriteFont>();
			if (font != null)	font.text	=	GameString.GetString("UI_RESULT_DEAD");
		}
		if (m_GUIResultTwitter != null)
		{
			bg			=	m_GUIResultTwitter.transform.FindChild("BgFont");
			if (bg != null)
			{
				font		=	bg.GetComponent<exSpriteFont>();
				if (font != null)	font.text	=	GameString.GetString("POST_PANEL");
			}
		}
		if (m_GUIResultFaceBook != null)
		{
			bg			=	m_GUIResultFaceBook.transform.FindChild("BgFont");
			if (bg != null)
			{
				font		=	bg.GetComponent<exSpriteFont>();
				if (font != null)	font.text	=	GameString.GetString("POST_PANEL");
			}
		}
	}
	// リザルトが動いてるか
	public static bool	IsMoveResult()
	{
		// True while the backdrop or any of the five count rows animates. The title and share
		// panels give false whether or not they are animating.
		if (m_GUIResultBG.animation.isPlaying)		return	true;
		if (m_GUIResultHoney.animation.isPlaying)	return	true;
		if (m_GUIResultScore.animation.isPlaying)	return	true;
		if (m_GUIResultShotDown.animation.isPlaying)	return	true;
		if (m_GUIResultBomb.animation.isPlaying)	return	true;
		if (m_GUIResultDead.animation.isPlaying)	return	true;
		if (m_GUIResultTitle.animation.isPlaying)	return	false;
		if (m_GUIResultFaceBook.animation.isPlaying)	return	false;
		if (m_GUIResultTwitter.animation.isPlaying)	return	false;
		return	false;
	}

	// ムービー用フェードインを開く
	public static void	PlayMovieFadeIn()
	{
		// Plays the white-plane fade inside the Start panel; IsMovieFadeIn reports when it ends.
		Transform		bg		=	m_GUIMovieFadeIn.transform.FindChild("WhitePlane");
		if (bg != null)
		{
			bg.animation.Play("MovieFadeIn");
		}
	}
	// ムービー用フェードインがアニメってるか
	public static bool	IsMovieFadeIn()
	{
		Transform		bg		=	m_GUIMovieFadeIn.transform.FindChild("WhitePlane");
		if (bg != null)
		{
			if (bg.animation.isPlaying)		return	true;
		}
		return	false;
	}

	// リザルトお披露目会を開く
	public static void	OpenResult(bool gameover, int score, int honey, int shotdown)
	{
		// Shows the result screen and writes its captions, then replaces the title with the
		// game-over or clear heading. It then starts the backdrop and title animations and zeroes
		// the counters. The count rows are revealed afterwards with the OpenResult* calls and
		// filled with SetResult*.
		exSpriteFont	font		=	null;
		if (m_GUIResult == null)		return;
		SetActive(GUIManager.KIND.RESULT, true);
		UpdateResult();
		font		=	m_GUIResultTitle.GetComponent<exSpriteFont>();
		if (font != null)
		{
			// gameover true selects UI_RESULT_TITLE_1; false selects UI_RESULT_TITLE_0.
			if (gameover)	font.text	=	GameString.GetString("UI_RESULT_TITLE_1");
			else			font.text	=	GameString.GetString("UI_RESULT_TITLE_0");
		}
		m_GUIResultBG.animation.Play("ResultOpen");
		m_GUIResultTitle.animation.Play("ResultBgOpen");
		ClearResult();
	}
	// リザルトお披露目会を閉じる
	public static void	CloseResult(bool clearFlag)
	{
		// Plays the close animation of every result part. The two share panels are closed only
		// when clearFlag is true.
		if (m_GUIResult == null)		return;
		m_GUIResultBG.animation.Play("ResultClose");
		m_GUIResultTitle.animation.Play("ResultBgClose");
		CloseResultScore();
		CloseResultHoney();
		CloseResultShotDown();
		CloseResultBomb();
		CloseResultDead();
		if (clearFlag)
		{
			CloseResultFaceBook();
			CloseResultTwitter();
		}
	}
	// リザルトお披露目会　スコアを設定
	public static void	SetResultScore(int score)
	{
		// Writes the number into the row's CountFont child. The caption on the row itself comes
		// from UpdateResult.
		exSpriteFont	font			=	null;
		Transform		child			=	m_GUIResultScore.transform.FindChild("CountFont");
		if (child != null)	font	=	child.GetComponent<exSpriteFont>();
		if (font != null)	font.text		=	""+score;
	}

	// リザルトお披露目会　ハニーを設定
	public static void	SetResultHoney(int honey)
	{
		exSpriteFont	font			=	null;
		Transform		child			=	m_GUIResultHoney.transform.FindChild("CountFont");
		if (child != null)	font	=	child.GetComponent<exSpriteFont>();
		if (font != null)	font.text		=	""+honey;
	}

	// リザルトお披露目会　撃墜数を設定
	public static void	SetResultShotDown(int shotdown)
	{
		exSpriteFont	font			=	null;
		Transform		child			=	m_GUIResultShotDown.transform.FindChild("CountFont");
		if (child != null)	font	=	child.GetComponent<exSpriteFont>();
		if (font != null)	font.text		=	""+shotdown;
	}

	// リザルトお披露目会　ボム数を設定
	public static void	SetResultBomb(int bomb)
	{
		exSpriteFont	font			=	null;
		Transform		child			=	m_GUIResultBomb.transform.FindChild("CountFont");
		if (child != null)	font	=	child.GetComponent<exSpriteFont>();
		if (font != null)	font.text		=	""+bomb;
	}

	// リザルトお披露目会　倒した敵の数を設定
	public static void	SetResultDead(int dead)
	{
		exSpriteFont	font			=	null;
		Transform		child			=	m_GUIResultDead.transform.FindChild("CountFont");
		if (child != null)	font	=	child.GetComponent<exSpriteFont>();
		if (font != null)	font.text		=	""+dead;
	}

	// リザルトお披露目会 スコアの開幕を開く
	public static void	OpenResultScore()
	{
		// Each row has its own open and close clip, so rows can be revealed one after another with
		// IsMoveResult polled between them.
		if (m_GUIResultScore == null)		return;
		m_GUIResultScore.animation.Play("ResultScoreOpen");
	}
	// リザルトお披露目会 ハニーの開幕を開く
	public static void	OpenResultHoney()
	{
		if (m_GUIResultHoney == null)		return;
		m_GUIResultHoney.animation.Play("ResultHoneyOpen");
	}
	// リザルトお披露目会 撃墜数の開幕を開く
	public static void	OpenResultShotDown()
	{
		if (m_GUIResultShotDown == null)		return;
		m_GUIResultShotDown.animation.Play("ResultShotDownOpen");
	}
	// リザルトお披露目会 ボムの開幕を開く
	public static void	OpenResultBomb()
	{
		if (m_GUIResultBomb == null)		return;
		m_GUIResultBomb.animation.Play("ResultBombOpen");
	}
	// リザルトお披露目会 敵討伐数の開幕を開く
	public static void	OpenResultDead()
	{
		if (m_GUIResultDead == null)		return;
		m_GUIResultDead.animation.Play("ResultDeadOpen");
	}
	// リザルトお披露目会 スコアの開幕を閉じる
	public static void	CloseResultScore()
	{
		if (m_GUIResultScore == null)		return;
		m_GUIResultScore.animation.Play("ResultScoreClose");
	}
	// リザルトお披露目会 ハニーの開幕を閉じる
	public static void	CloseResultHoney()
	{
		if (m_GUIResultHoney == null)		return;
		m_GUIResultHoney.animation.Play("ResultHoneyClose");
	}
	// リザルトお披露目会 撃墜数の開幕を閉じる
	public static void	CloseResultShotDown()
	{
		if (m_GUIResultShotDown == null)		return;
		m_GUIResultShotDown.animation.Play("ResultShotDownClose");
	}
	public static void	CloseResultBomb()
	{
		if (m_GUIResultBomb == null)		return;
		m_GUIResultBomb.animation.Play("ResultBombClose");
	}
	public static void	CloseResultDead()
	{
		if (m_GUIResultDead == null)		return;
		m_GUIResultDead.animation.Play("ResultDeadClose");
	}

	// リザルトのFaceBookパネルを開く
	public static void	OpenResultFaceBook()
	{
		if (m_GUIResultFaceBook == null)		return;
		m_GUIResultFaceBook.animation.Play("ResultFBOpen");
	}
	// リザルトのFaceBookパネルを閉じる
	public static void	CloseResultFaceBook()
	{
		if (m_GUIResultFaceBook == null)		return;
		m_GUIResultFaceBook.animation.Play("ResultFBClose");
	}

	// リザルトのTwitterパネルを開く
	public static void	OpenResultTwitter()
	{
		if (m_GUIResultTwitter == null)		return;
		m_GUIResultTwitter.animation.Play("ResultTwOpen");
	}
	// リザルトのTwitterパネルを閉じる
	public static void	CloseResultTwitter()
	{
		if (m_GUIResultTwitter == null)		return;
		m_GUIResultTwitter.animation.Play("ResultTwClose");
	}
	
	// デイリープレゼントテキストの設定
	public static void	SetDailyPresentText(string str, int mode)
	{
		// Sets the daily present text and its look. Any mode other than -1 shows the bomb icon and
		// white text; -1 hides the icon and greys the text. The colour changes only when the
		// BombIcon child exists.
		Transform		child			=	null;
		if (m_GUIShopDailyFont == null)		return;
		exSpriteFont	font			=	m_GUIShopDailyFont.GetComponent<exSpriteFont>();
		if (font != null)			font.text	=	str;	// テキスト
		child	=	m_GUIShopDailyFont.transform.FindChild("BombIcon");
		if (child != null)
		{
			if (mode != -1)
			{
				child.gameObject.SetActiveRecursively(true);
				font.topColor		=	Color.white;	// カラー設定
				font.botColor		=	Color.white;	// カラー設定
			}
			else
			{
				child.gameObject.SetActiveRecursively(false);
				font.topColor		=	Color.grey;	// カラー設定
				font.botColor		=	Color.grey;	// カラー設定
			}
		}
	}

	// ショップ更新
	public static void	UpdateShop()
	{
		// Rewrites every shop caption, then the current honey, bomb and retry ticket counts from
		// Data. It runs on every SetActive(SHOP, true).
		exSpriteFont		font		=	null;
		Transform			parent		=	null;
		Transform			label		=	null;
		Transform			number		=	null;
		parent					=	m_GUIShop.transform.FindChild("BgPanel");
		if (parent != null)
		{
			label					=	parent.transform.FindChild("BgFont");
			if (label != null)
			{
				font					=	label.GetComponent<exSpriteFont>();
				if (font != null)		font.text						=	GameString.GetString("UI_CONFIG_SHOP");
			}
		}
		parent					=	m_GUIShop.transform.FindChild("BackPanel");
		if (parent != null)
		{
			label					=	parent.transform.FindChild("BgFont");
			if (label != null)
			{
				font					=	label.GetComponent<exSpriteFont>();
				if (font != null)		font.text						=	GameString.GetString("BUTTON_BACK");
			}
		}
		parent					=	m_GUIShop.transform.FindChild("LinePanel2");
		if (parent != null)
		{
			label					=	parent.transform.FindChild("RetryFont");
			if (label != null)
			{
				font					=	label.GetComponent<exSpriteFont>();
				if (font != null)		font.text						=	GameString.GetString("UI_SHOP_MSG_RETRY");
			}
		}
		parent					=	m_GUIShop.transform.FindChild("LinePanel3");
		if (parent != null)
		{
			label					=	parent.transform.FindChild("BombFont");
			if (label != null)
			{
				font					=	label.GetComponent<exSpriteFont>();
				if (font != null)		font.text						=	GameString.GetString("UI_SHOP_MSG_BOMB");
			}
		}
		parent					=	m_GUIShop.transform.FindChild("LinePanel4");
		if (parent != null)
		{
			label					=	parent.transform.FindChild("AdFont");
			if (label != null)
			{
				font					=	label.GetComponent<exSpriteFont>();
				if (font != null)		font.text						=	GameString.GetString("UI_SHOP_MSG_AD");
			}
			label					=	parent.transform.FindChild("AdPanel");
			if (label != null)
			{
				number					=	label.transform.FindChild("ItemFont");
				if (number != null)
				{
					font					=	number.GetComponent<exSpriteFont>();
					if (font != null)		font.text						=	GameString.GetString("UI_SHOP_MSG_AD_1");
				}
			}
		}
		label					=	m_GUIShop.transform.FindChild("PowerUpFont");
		if (label != null)
		{
			font					=	label.GetComponent<exSpriteFont>();
			if (font != null)		font.text						=	GameString.GetString("UI_SHOP_MSG_POWER");
		}
		// Whether a daily present is available picks mode 0 (white, with icon) or -1 (grey, no
		// icon).
		if (Data.IsDailyPresent())
		{
			SetDailyPresentText(GameString.GetString("DAILY_PRESENT_0"), 0);
		}
		else
		{
			SetDailyPresentText(GameString.GetString("DAILY_PRESENT_0"), -1);
		}
		font		=	m_GUIShopHoney.GetComponent<exSpriteFont>();
		if (font != null)	font.text	=	""+Data.GetHoneyCount();
		font		=	m_GUIShopBomb.GetComponent<exSpriteFont>();
		if (font != null)	font.text	=	""+Data.GetBombCount();
		font		=	m_GUIShopCoin.GetComponent<exSpriteFont>();
		if (font != null)	font.text	=	""+Data.GetRetryTicketCount();
	}

	public static void	TitleMovePush(bool act)
	{
		// Each title sub-panel is toggled on its own; SetActive(TITLE) leaves all three hidden.
		if (m_GUITitlePush == null)		return;
		m_GUITitlePush.SetActiveRecursively(act);
	}
	
	public static void	TitleMoveLogo(bool act)
	{
		if (m_GUITitleLogo == null)		return;
		m_GUITitleLogo.SetActiveRecursively(act);
	}
	
	public static void	TitleMoveButton(bool act)
	{
		if (m_GUITitleButton == null)		return;
		m_GUITitleButton.SetActiveRecursively(act);
	}
	
	public static bool	IsTitleMoveLogo()
	{
		// True while the logo animates; false when it is missing or done, like the other IsMove methods.
		if (m_GUITitleLogo == null)		return	false;
		if (m_GUITitleLogo.animation.isPlaying)	return	true;
		return	false;
	}

	public static void	UpdateSetup(int stage, int stock, DateTime time, int honey)
	{
		// Refreshes the setup screen from the arguments and from Data. It writes the captions,
		// stage number, stock, recovery timer and honey, then enables or greys out the start and
		// medal panels based on continue and retry ticket counts, and finally sets the retry coin
		// count.
		exSpriteFont	font		=	null;
		exSprite		sprite		=	null;
		Transform		parent		=	null;
		Transform		child		=	null;
		parent					=	m_GUISetup.transform.FindChild("BgPanel");
		if (parent != null)
		{
			child					=	parent.FindChild("BgFont");
			if (child != null)
			{
				font					=	child.GetComponent<exSpriteFont>();
				if (font != null)		font.text						=	GameString.GetString("UI_CONFIG_SETUP");
			}
		}
		parent					=	m_GUISetup.transform.FindChild("BackPanel");
		if (parent != null)
		{
			child					=	parent.transform.FindChild("BgFont");
			if (child != null)
			{
				font					=	child.GetComponent<exSpriteFont>();
				if (font != null)		font.text						=	GameString.GetString("BUTTON_BACK");
			}
		}
		parent					=	m_GUISetup.transform.FindChild("ConfigPanel");
		if (parent != null)
		{
			child					=	parent.FindChild("ConfigFont");
			if (child != null)
			{
				font					=	child.GetComponent<exSpriteFont>();
				if (font != null)		font.text						=	GameString.GetString("UI_CONFIG_TITLE");
			}
		}
		parent					=	m_GUISetup.transform.FindChild("InfoPanel");
		if (parent != null)
		{
			child					=	parent.FindChild("InfoFont");
			if (child != null)
			{
				font					=	child.GetComponent<exSpriteFont>();
				if (font != null)		font.text						=	GameString.GetString("UI_SETUP_INFO");
			}
		}
		parent					=	m_GUISetup.transform.FindChild("MoreGamesPanel");
		if (parent != null)
		{
			parent.gameObject.SetActiveRecursively(false);
			child					=	parent.FindChild("MoreGamesFont");
			if (child != null)
			{
				font					=	child.GetComponent<exSpriteFont>();
				if (font != null)		font.text						=	GameString.GetString("UI_SETUP_MOREGAMES");
			}
		}
		parent					=	m_GUISetup.transform.FindChild("ShopPanel");
		if (parent != null)
		{
			child					=	parent.FindChild("ShopFont");
			if (child != null)
			{
				font					=	child.GetComponent<exSpriteFont>();
				if (font != null)		font.text						=	GameString.GetString("UI_CONFIG_SHOP");
			}
			// The daily call badge is shown only while a daily present is available.
			child					=	parent.FindChild("DailyCall");
			if (Data.IsDailyPresent())
			{
				child.gameObject.SetActiveRecursively(true);
			}
			else
			{
				child.gameObject.SetActiveRecursively(false);
			}
		}
		parent					=	m_GUISetup.transform.FindChild("StagePanel");
		if (parent != null)
		{
			child					=	parent.FindChild("BgFont");
			if (child != null)
			{
				font					=	child.GetComponent<exSpriteFont>();
				if (font != null)		font.text						=	GameString.GetString("UI_SETUP_STAGE");
			}
		}
		parent					=	m_GUISetup.transform.FindChild("StartPanel");
		if (parent != null)
		{
			child					=	parent.FindChild("StartFont");
			if (child != null)
			{
				font					=	child.GetComponent<exSpriteFont>();
				if (font != null)		font.text						=	GameString.GetString("UI_SETUP_START");
			}
		}
		if (m_GUISetupStage != null)
		{
			font		=	m_GUISetupStage.GetComponent<exSpriteFont>();
			// stage is zero-based: stage 0 is shown as "1".
			if (font != null)	font.text		=	(string.Empty + (stage+1));
		}
		if (m_GUISetupKumaStock != null)
		{
			font		=	m_GUISetupKumaStock.GetComponent<exSpriteFont>();
			if (font != null)	font.text		=	""+stock;
		}
		if (m_GUISetupTime != null)
		{
			font		=	m_GUISetupTime.GetComponent<exSpriteFont>();
			if (font != null)
			{
				// The timer counts down from 04:59 using only the Minutes and Seconds parts of the
				// time since Data.GetLastTime(). Example: 1 min 20 s elapsed shows 03:39.
				TimeSpan	sa	=	System.DateTime.Now - Data.GetLastTime();
				// スタート場所１位以外はハニー回復時間経過前か確認
				if (Data.GetContinueCount() < Main.ContinueMax)			font.text	=	GameString.GetString("RECOVERY_TIME")+string.Format("{0:D2}", (4-sa.Minutes)) + ":" + string.Format ("{0:D2}", (59-sa.Seconds ));
				// スタート場所1位の場合
				else										font.text	=	GameString.GetString("RECOVERY_TIME")+"00"+":"+"00";
			}
		}
		if (m_GUISetupHoney != null)
		{
			font		=	m_GUISetupHoney.GetComponent<exSpriteFont>();
			if (font != null)	font.text		=	""+honey;
		}
		if (m_GUISetupStart != null)
		{
			sprite		=	m_GUISetupStart.GetComponent<exSprite>();
			// The start panel is usable, drawn white with its collider on, only while
			// GetContinueCount() is above 0. Otherwise it is grey and its collider is off, so
			// touches cannot hit it.
			if (sprite != null)
			{
				// ハニー１位
				if (Data.GetContinueCount() > 0)
				{
					sprite.color		=	Color.white;
					m_GUISetupStart.collider.enabled		=	true;
				}
				else
				{
					sprite.color		=	Color.grey;
					m_GUISetupStart.collider.enabled		=	false;
				}
			}
			parent			=	m_GUISetupStart.transform.FindChild("StartFont");
			if (parent != null)
			{
				font	=	parent.GetComponent<exSpriteFont>();
				if (Data.GetContinueCount() > 0)
				{
					font.botColor		=	Color.white;
					font.topColor		=	Color.white;
				}
				else
				{
					font.botColor		=	Color.grey;
					font.topColor		=	Color.grey;
				}
			}
		}
		if (m_GUISetupKumaMsg != null)
		{
			sprite		=	m_GUISetupKumaMsg.GetComponent<exSprite>();
			if (sprite != null)
			{
				// The medal message panel is usable when at least one retry ticket is held or no
				// continues remain. Example: 0 tickets and 2 continues greys it out.
				if (Data.GetRetryTicketCount() > 0 || Data.GetContinueCount() <= 0)
				{
					sprite.color		=	Color.white;
					m_GUISetupKumaMsg.collider.enabled		=	true;
				}
				else
				{
					sprite.color		=	Color.grey;
					m_GUISetupKumaMsg.collider.enabled		=	false;
				}
			}
			parent			=	m_GUISetupKumaMsg.transform.FindChild("Font");
			if (parent != null)
			{
				font	=	parent.GetComponent<exSpriteFont>();
				if (Data.GetRetryTicketCount() > 0 || Data.GetContinueCount() <= 0)
				{
					font.botColor		=	Color.white;
					font.topColor		=	Color.white;
				}
				else
				{
					font.botColor		=	Color.grey;
					font.topColor		=	Color.grey;
				}
			}
			// The loop animation runs only while no continues remain and is stopped otherwise.
			if (Data.GetContinueCount() <= 0)
			{
				m_GUISetupKumaMsg.animation.Play("SetupMedalLoop");
			}
			else
			{
				m_GUISetupKumaMsg.animation.Stop("SetupMedalLoop");
			}
		}
		UpdateRetryCoin(Data.GetRetryTicketCount());
	}
	
	public static void OpenSetupTypeA()
	{
		// Open, Close, Move and Back each play one named clip on a single type card. Open and
		// Close share a clip name across the cards, while the Move and Back clips have a name per
		// card.
		if (m_GUISetupTypeA == null)		return;
		m_GUISetupTypeA.animation.Play("SetupTypeOpen");
	}
	public static void OpenSetupTypeB()
	{
		if (m_GUISetupTypeB == null)	return;
		m_GUISetupTypeB.animation.Play("SetupTypeOpen");
	}
	public static void OpenSetupTypeC()
	{
		if (m_GUISetupTypeC == null)		return;
		m_GUISetupTypeC.animation.Play("SetupTypeOpen");
	}
	public static void CloseSetupTypeA()
	{
		if (m_GUISetupTypeA == null)		return;
		m_GUISetupTypeA.animation.Play("SetupTypeClose");
	}
	public static void CloseSetupTypeB()
	{
		if (m_GUISetupTypeB == null)	return;
		m_GUISetupTypeB.animation.Play("SetupTypeClose");
	}
	public static void CloseSetupTypeC()
	{
		if (m_GUISetupTypeC == null)		return;
		m_GUISetupTypeC.animation.Play("SetupTypeClose");
	}
	public static void MoveSetupTypeA()
	{
		if (m_GUISetupTypeA == null)		return;
		m_GUISetupTypeA.animation.Play("SetupTypeAMove");
	}
	public static void MoveSetupTypeB()
	{
		if (m_GUISetupTypeB == null)	return;
		m_GUISetupTypeB.animation.Play("SetupTypeBMove");
	}
	public static void MoveSetupTypeC()
	{
		if (m_GUISetupTypeC == null)		return;
		m_GUISetupTypeC.animation.Play("SetupTypeCMove");
	}
	public static void BackSetupTypeA()
	{
		if (m_GUISetupTypeA == null)		return;
		m_GUISetupTypeA.animation.Play("SetupTypeABack");
	}
	public static void BackSetupTypeB()
	{
		if (m_GUISetupTypeB == null)	return;
		m_GUISetupTypeB.animation.Play("SetupTypeBBack");
	}
	public static void BackSetupTypeC()
	{
		if (m_GUISetupTypeC == null)		return;
		m_GUISetupTypeC.animation.Play("SetupTypeCBack");
	}
	
	public static bool IsMoveSetupType()
	{
		// True while any of the three cards animates. It reads all three card fields without
		// checks, so all three must have been found.
		if (m_GUISetupTypeA.animation.isPlaying)	return	true;
		if (m_GUISetupTypeB.animation.isPlaying)	return	true;
		if (m_GUISetupTypeC.animation.isPlaying)	return	true;
		return	false;
	}

	public static void OpenSetupAccount(Main.TYPE type, int cost)
	{
		// Activates the account panel, plays the open animations of the panel and its close
		// button, and then fills it for the given type and cost.
		if (m_GUISetupAccount == null)	return;
		m_GUISetupAccount.SetActiveRecursively(true);
		m_GUISetupAccount.animation.Play("SetupAccountOpen");
		m_GUISetupCloseButton.animation.Play("SetupClsBtnOpen");
		UpdateAccountLevel(type, cost);
	}
	
	public static void UpdateAccountLevel(Main.TYPE type, int cost)
	{
		// Fills the account panel's labels, then switches its layout between the level-up view and
		// the max-level view.
		Transform		child		=	null;
		Transform		child2		=	null;
		exSpriteFont	font		=	null;
		UpdateAccountNowLevel(type);
		UpdateAccountNextLevel(type);
		UpdateAccountCost(type, cost);
		child			=	m_GUISetupAccount.transform.FindChild("BeforeAfter");
		if (child != null)
		{
			// 復活までの残ハニー等
			font		=	child.GetComponent<exSpriteFont>();
			if (font != null)
			{
				font.text	=	GameString.GetString("UI_SETUP_ACCOUNT_BEFORE");
			}
		}
		child			=	m_GUISetupAccount.transform.FindChild("LevelMaxMsg");
		if (child != null)
		{
			// 復活までの残ハニー等
			font		=	child.GetComponent<exSpriteFont>();
			if (font != null)
			{
				font.text	=	GameString.GetString("UI_SETUP_ACCOUNT_LVMAX");
			}
		}
		child			=	m_GUISetupAccount.transform.FindChild("LevelUp");
		if (child != null)
		{
			child2		=	child.FindChild("Font");
			if (child2 != null)
			{
				// レベルアップボタンのテキスト
				font		=	child2.GetComponent<exSpriteFont>();
				if (font != null)
				{
					font.text	=	GameString.GetString("UI_SETUP_ACCOUNT_LVUP");
				}
			}
		}
		child			=	m_GUISetupAccount.transform.FindChild("NowLevel");
		if (child != null)
		{
			// Now設定
			font		=	child.GetComponent<exSpriteFont>();
			if (font != null)
			{
				font.text	=	GameString.GetString("UI_SETUP_ACCOUNT_NOWLV");
			}
		}
		// At L5 or above, the cost, level-up button, arrow and before/after text are hidden and
		// the max-level message is shown; below L5 it is the other way round.
		if (Data.GetTypeLevel(type) >= Main.LEVEL.L5)
		{
			child		=	m_GUISetupAccount.transform.FindChild("HoneyPot");
			child.gameObject.SetActiveRecursively(false);
			child		=	m_GUISetupAccount.transform.FindChild("LevelUp");
			child.gameObject.SetActiveRecursively(false);
			child		=	m_GUISetupAccount.transform.FindChild("Arrow");
			child.gameObject.SetActiveRecursively(false);
			child		=	m_GUISetupAccount.transform.FindChild("BeforeAfter");
			child.gameObject.SetActiveRecursively(false);
			child		=	m_GUISetupAccount.transform.FindChild("LevelMaxMsg");
			child.gameObject.SetActiveRecursively(true);
		}
		else
		{
			child		=	m_GUISetupAccount.transform.FindChild("HoneyPot");
			child.gameObject.SetActiveRecursively(true);
			child		=	m_GUISetupAccount.transform.FindChild("LevelUp");
			child.gameObject.SetActiveRecursively(true);
			child		=	m_GUISetupAccount.transform.FindChild("Arrow");
			child.gameObject.SetActiveRecursively(true);
			child		=	m_GUISetupAccount.transform.FindChild("BeforeAfter");
			child.gameObject.SetActiveRecursively(true);
			child		=	m_GUISetupAccount.transform.FindChild("LevelMaxMsg");
			child.gameObject.SetActiveRecursively(false);
		}
	}

	public static void UpdateAccountNowLevel(Main.TYPE type)
	{
		exSpriteFont	font		=	null;
		font			=	m_GUISetupAccountNowLevel.GetComponent<exSpriteFont>();
		if (font != null)
		{
			// The level is shown one-based: an enum value of 0 gives "Lv.1".
			font.text	=	"Lv." + ((int)Data.GetTypeLevel(type) + 1);
		}
	}

	public static void UpdateAccountNextLevel(Main.TYPE type)
	{
		exSpriteFont	font		=	null;
		font			=	m_GUISetupAccountNextLevel.GetComponent<exSpriteFont>();
		if (font != null)
		{
			// Only a level of exactly L5 shows the max text in red; every other level shows the
			// next-level caption in m_UIBrownColor.
			if (Data.GetTypeLevel(type) != Main.LEVEL.L5)
			{
				font.text	=	GameString.GetString("UI_SETUP_ACCOUNT_NEXTLV");
				font.botColor	=	m_UIBrownColor;
				font.topColor	=	m_UIBrownColor;
			}
			else
			{
				font.text	=	GameString.GetString("LV_MAX_0");
				font.botColor	=	Color.red;
				font.topColor	=	Color.red;
			}
		}
	}
	
	public static void UpdateAccountCost(Main.TYPE type, int cost)
	{
		exSpriteFont	font		=	null;
		font			=	m_GUISetupAccountCost.GetComponent<exSpriteFont>();
		if (font != null)
		{
			// A cost of -1 prints a row of dashes in red instead of a number; any other value is
			// printed as is.
			if (cost == -1)
			{
				font.text	=	"--------------------";
				font.botColor	=	Color.red;
				font.topColor	=	Color.red;
			}
			else
			{
				font.text	=	string.Empty + cost;
				font.botColor	=	m_UIBrownColor;
				font.topColor	=	m_UIBrownColor;
			}
		}
	}
	/// <summary>
	/// Writes the count into the font of the setup screen's medal message panel.
	/// </summary>
	public static void UpdateRetryCoin(int count)
	{
		exSpriteFont	font		=	null;
		font			=	m_GUISetupCoinNum.GetComponent<exSpriteFont>();
		if (font != null)
		{
			font.text	=	string.Empty + count;
		}
	}
	
	/// <summary>
	/// Plays close animations only; the panel stays active, and IsMoveSetupAccount reports when the
	/// animation is done.
	/// </summary>
	public static void CloseSetupAccount()
	{
		if (m_GUISetupAccount == null)		return;
		m_GUISetupAccount.animation.Play("SetupAccountClose");
		m_GUISetupCloseButton.animation.Play("SetupClsBtnClose");
	}
	
	/// <summary>
	/// Closes only the close button and leaves the account panel as it is.
	/// </summary>
	public static void CloseSetupClsBtn()
	{
		m_GUISetupCloseButton.animation.Play("SetupClsBtnClose");
	}
	
	public static bool IsMoveSetupAccount()
	{
		if (m_GUISetupAccount == null)			return	false;
		if (m_GUISetupAccount.animation.isPlaying)	return	true;
		return	false;
	}
	
	public static GameObject GetSetupTypeA()
	{
		return	m_GUISetupTypeA;
	}
	public static GameObject GetSetupTypeB()
	{
		return	m_GUISetupTypeB;
	}
	public static GameObject GetSetupTypeC()
	{
		return	m_GUISetupTypeC;
	}
	
	public static void OpenSetupFighter(GameObject obj)
	{
		// The fighter, status and type helpers act on whatever card object is passed and look up
		// the named child inside it. A null card or a child that is not found does nothing.
		if (obj == null)			return;
		Transform		child			=	null;
		child				=	obj.transform.FindChild("typeFighter");
		if (child != null)
		{
			child.animation.Play("SetupTypePlayerOpen");
		}
	}
	public static void CloseSetupFighter(GameObject obj)
	{
		if (obj == null)			return;
		Transform		child			=	null;
		child				=	obj.transform.FindChild("typeFighter");
		if (child != null)
		{
			child.animation.Play("SetupTypePlayerClose");
		}
	}
	public static void OpenSetupStatus(GameObject obj)
	{
		if (obj == null)			return;
		Transform		child			=	null;
		child				=	obj.transform.FindChild("status");
		if (child != null)
		{
			child.animation.Play("SetupStatusOpen");
		}
	}
	public static void CloseSetupStatus(GameObject obj)
	{
		if (obj == null)			return;
		Transform		child			=	null;
		child				=	obj.transform.FindChild("status");
		if (child != null)
		{
			child.animation.Play("SetupStatusClose");
		}
	}
	
	public static void OpenSetupType(GameObject obj, string str, Main.LEVEL level)
	{
		if (obj == null)			return;
		Transform		child			=	null;
		// Plays the fill clip on the child named "select" plus str, then the frame and bottom
		// clips, then the shot preview for the level.
		child				=	obj.transform.FindChild("select"+str);
		if (child != null)
		{
			child.animation.Play("SetupTypeOpenFill");
		}
		child				=	obj.transform.FindChild("type01");
		if (child != null)
		{
			child.animation.Play("SetupTypeOpenFrame");
		}
		child				=	obj.transform.FindChild("type02");
		if (child != null)
		{
			child.animation.Play("SetupTypeOpenBottom");
		}
		// The shot preview index is (int)level + 1, capped at 4. Example: a level value of 2 opens
		// shot3, and 4 or more opens shot4.
		int disp	=	(int)level + 1;
		if (disp >= 5)	disp = 4;
		child				=	obj.transform.FindChild("shot"+disp);
		if (child != null)
		{
			child.animation.Play("SetupTypeShotOpen");
		}
	}
	public static void CloseSetupType(GameObject obj, string str, Main.LEVEL level)
	{
		if (obj == null)			return;
		Transform		child			=	null;
		child				=	obj.transform.FindChild("select"+str);
		if (child != null)
		{
			child.animation.Play("SetupTypeCloseFill");
		}
		child				=	obj.transform.FindChild("type01");
		if (child != null)
		{
			child.animation.Play("SetupTypeCloseFrame");
		}
		child				=	obj.transform.FindChild("type02");
		if (child != null)
		{
			child.animation.Play("SetupTypeCloseBottom");
		}
		int disp	=	(int)level + 1;
		if (disp >= 5)	disp = 4;
		child				=	obj.transform.FindChild("shot"+disp);
		if (child != null)
		{
			child.animation.Play("SetupTypeShotClose");
		}
	}
	
	public static void UpdateSetupShot(GameObject obj, Main.LEVEL now, Main.LEVEL next)
	{
		if (obj == null)			return;
		Transform		child			=	null;
		// Levels above L5 are treated as L5. When both end up equal, nothing is played, so the
		// same preview is not closed and reopened. The preview child is "shot" plus the level's
		// int value.
		if (now >= Main.LEVEL.L5)		now	=	Main.LEVEL.L5;
		if (next >= Main.LEVEL.L5)		next	=	Main.LEVEL.L5;
		if (now == next)		return;
		child				=	obj.transform.FindChild("shot"+(int)now);
		if (child != null)
		{
			child.animation.Play("SetupTypeShotClose");
		}
		child				=	obj.transform.FindChild("shot"+(int)next);
		if (child != null)
		{
			child.animation.Play("SetupTypeShotOpen");
		}
	}
	
	public static bool IsSetupType(GameObject obj, string str)
	{
		// True while the select, frame or bottom part of the card animates; the shot preview is
		// not checked.
		if (obj == null)			return false;
		Transform		child			=	null;
		child				=	obj.transform.FindChild("select"+str);
		if (child != null)
		{
			if (child.animation.isPlaying)				return true;
		}
		child				=	obj.transform.FindChild("type01");
		if (child != null)
		{
			if (child.animation.isPlaying)				return true;
		}
		child				=	obj.transform.FindChild("type02");
		if (child != null)
		{
			if (child.animation.isPlaying)				return true;
		}
		return	false;
	}
	
	/// <summary>
	/// Refreshes all three type cards with their fighter models.
	/// </summary>
	public static void UpdateSetupType()
	{
		UpdateSetupType(m_GUIPlayerA, m_GUISetupTypeA, Main.TYPE.A);
		UpdateSetupType(m_GUIPlayerB, m_GUISetupTypeB, Main.TYPE.B);
		UpdateSetupType(m_GUIPlayerC, m_GUISetupTypeC, Main.TYPE.C);
	}
	
	public static void UpdateSetupType(GameObject obj, GameObject uiObj, Main.TYPE type)
	{
		Transform		child			=	null;
		Transform		parent			=	null;
		Transform		level			=	null;
		Transform		price			=	null;
		Transform		buypanel		=	null;
		Transform		selectpanel		=	null;
		Transform		lvuppanel		=	null;
		Transform		name			=	null;
		exSpriteFont	font			=	null;
		// Writes the card's captions, level and price, then picks one of three states. Selected
		// means full colour, plus the level-up button below L5. Locked means a black fighter and
		// the buy button with price, with no level shown. Unlocked means a grey fighter and the
		// select button. Nothing happens when obj is null.
		if (obj != null)
		{
			parent				=	uiObj.transform.FindChild("status");
			if (parent != null)
			{
				level			=	parent.transform.FindChild("typeLevel");
				price			=	parent.transform.FindChild("typePrice");
				buypanel		=	parent.transform.FindChild("BuyPanel");
				selectpanel		=	parent.transform.FindChild("SelectPanel");
				lvuppanel		=	parent.transform.FindChild("LvUpPanel");
				name			=	parent.transform.FindChild("typeName");
				if (buypanel != null)
				{
					child				=	buypanel.transform.FindChild("Font");
					if (child != null)
					{
						font	=	child.GetComponent<exSpriteFont>();
						if (font != null)	font.text	=	GameString.GetString("UI_SETUP_SELECT_GET");
					}
				}
				if (lvuppanel != null)
				{
					child				=	lvuppanel.transform.FindChild("Font");
					if (child != null)
					{
						font	=	child.GetComponent<exSpriteFont>();
						if (font != null)	font.text	=	GameString.GetString("UI_SETUP_SELECT_LVUP");
					}
				}
				if (selectpanel != null)
				{
					child				=	selectpanel.transform.FindChild("Font");
					if (child != null)
					{
						font	=	child.GetComponent<exSpriteFont>();
						if (font != null)	font.text	=	GameString.GetString("UI_SETUP_SELECT_SELECT");
					}
				}
				if (name != null)
				{
					font			=	name.GetComponent<exSpriteFont>();
					if (font != null)
					{
						// Starts from the A name, and each type then replaces it with its own.
						font.text		=	GameString.GetString("UI_SETUP_SELECT_NAME_A");
						if (type == Main.TYPE.A)	font.text	=	GameString.GetString("UI_SETUP_SELECT_NAME_A");
						if (type == Main.TYPE.B)	font.text	=	GameString.GetString("UI_SETUP_SELECT_NAME_B");
						if (type == Main.TYPE.C)	font.text	=	GameString.GetString("UI_SETUP_SELECT_NAME_C");
					}
				}
			}
			// Level and price are turned on first, and each state below hides the ones it does not
			// use.
			level.gameObject.SetActiveRecursively(true);
			font						=	level.GetComponent<exSpriteFont>();
			if (font != null)
			{
				// Shown one-based: a level value of 3 gives "Lv.4".
				font.text				=	"Lv."+(int)(Data.GetTypeLevel(type)+1);
			}
			price.gameObject.SetActiveRecursively(true);
			child						=	price.FindChild("HoneyFont");
			if (child != null)
			{
				font					=	child.GetComponent<exSpriteFont>();
				if (font != null)
				{
					font.text			=	string.Empty + m_Main.GetTypePrice(type);
				}
			}
			if (Data.GetSelectType() == type)
			{
				// 選択中のメカ
				Util.setColor(obj, new Color(1.0f, 1.0f, 1.0f, 1.0f));
				price.gameObject.SetActiveRecursively(false);
				buypanel.gameObject.SetActiveRecursively(false);
				selectpanel.gameObject.SetActiveRecursively(false);
				if (Data.GetTypeLevel(type) >= Main.LEVEL.L5)
				{
					lvuppanel.gameObject.SetActiveRecursively(false);
				}
				else
				{
					lvuppanel.gameObject.SetActiveRecursively(true);
				}
			}
			else if (!Data.CheckUnLockType(type))
			{
				// ロック中のメカ
				Util.setColor(obj, new Color(0.0f, 0.0f, 0.0f, 1.0f));
				level.gameObject.SetActiveRecursively(false);
				buypanel.gameObject.SetActiveRecursively(true);
				lvuppanel.gameObject.SetActiveRecursively(false);
				selectpanel.gameObject.SetActiveRecursively(false);
			}
			else
			{
				// アンロック中のメカ
				Util.setColor(obj, new Color(0.5f, 0.5f, 0.5f, 1.0f));
				price.gameObject.SetActiveRecursively(false);
				buypanel.gameObject.SetActiveRecursively(false);
				lvuppanel.gameObject.SetActiveRecursively(false);
				selectpanel.gameObject.SetActiveRecursively(true);
			}
		}
	}

	// 説明ページを適用
	public static void	ApplyHelpPage(int mode)
	{
		// Prepares the help screen for a visit. It hides pages 1 to HelpMax-1, writes the
		// captions, and plays the open animation on Page0. Mode 0 uses the Back button and the
		// Help title; any other mode uses Skip and Tutorial.
		Transform		page		=	null;
		Transform		child		=	null;
		exSpriteFont	font		=	null;
		// The loop starts at 1 because Page0 is the first page shown and gets its own open
		// animation below.
		for (int i =  1; i < HelpMax; i++)
		{
			page		=	m_GUIHelp.transform.FindChild("Page"+i+"Panel");
			if (page != null)		page.gameObject.SetActiveRecursively(false);
		}
		page			=	m_GUIHelp.transform.FindChild("BgPanel");
		if (page != null)
		{
			child		=	page.transform.FindChild("BgFont");
			font		=	child.GetComponent<exSpriteFont>();
			if (font != null)	font.text	=	GameString.GetString("UI_CONFIG_HELP");
		}
		page			=	m_GUIHelpBackFont.transform.FindChild("BgFont");
		if (page != null)	font		=	page.GetComponent<exSpriteFont>();
		if (font != null)
		{
			if (mode == 0)		font.text	=	GameString.GetString("BUTTON_BACK");
			else				font.text	=	GameString.GetString("BUTTON_SKIP");
		}
		page			=	m_GUIHelpBgFont.transform.FindChild("BgFont");
		if (page != null)	font		=	page.GetComponent<exSpriteFont>();
		if (font != null)
		{
			if (mode == 0)		font.text	=	GameString.GetString("MENU_HELP");
			else				font.text	=	GameString.GetString("MENU_TUTORIAL");
		}
		page			=	m_GUIHelp.transform.FindChild("Page0Panel");
		if (page != null)
		{
			page.animation.Play("HelpMoveOpen");
		}
	}
	// 説明ページ 右へ
	public static void	RightHelpPage(int nowIndex, int nextIndex)
	{
		// Activates both pages and plays the close and open clips with the 1 suffix; LeftHelpPage
		// uses the clips without it. An index outside 0 to HelpMax-1 finds no page, and that half
		// of the transition is skipped.
		Transform		page		=	null;
		Transform		page2		=	null;
		page			=	m_GUIHelp.transform.FindChild("Page"+nowIndex+"Panel");
		page2			=	m_GUIHelp.transform.FindChild("Page"+nextIndex+"Panel");
		if (page != null)
		{
			page.gameObject.SetActiveRecursively(true);
			page.animation.Play("HelpMoveClose1");
		}
		if (page2 != null)
		{
			page2.gameObject.SetActiveRecursively(true);
			page2.animation.Play("HelpMoveOpen1");
		}
	}
	// 説明ページ 左へ
	public static void	LeftHelpPage(int nowIndex, int nextIndex)
	{
		Transform		page		=	null;
		Transform		page2		=	null;
		page			=	m_GUIHelp.transform.FindChild("Page"+nowIndex+"Panel");
		page2			=	m_GUIHelp.transform.FindChild("Page"+nextIndex+"Panel");
		if (page != null)
		{
			page.gameObject.SetActiveRecursively(true);
			page.animation.Play("HelpMoveClose");
		}
		if (page2 != null)
		{
			page2.gameObject.SetActiveRecursively(true);
			page2.animation.Play("HelpMoveOpen");
		}
	}
	// 説明ページが動いてるか
	public static bool	IsMoveHelpPage()
	{
		Transform		page		=	null;
		// Every page is checked, because a transition animates two pages at once.
		for (int i =  0; i < HelpMax; i++)
		{
			page		=	m_GUIHelp.transform.FindChild("Page"+i+"Panel");
			if (page != null)
			{
				if (page.animation.isPlaying)	return	true;
			}
		}
		return	false;
	}

	// スコア画面更新
	public static void	UpdateScore()
	{
		// Writes captions and lifetime totals from Data into the score screen. Each total row
		// holds its caption on the row itself and its number in a Font child.
		exSpriteFont	font		=	null;
		Transform		parent		=	null;
		Transform		child		=	null;
		Transform		child2		=	null;
		if (m_GUIScore == null)		return;
		parent				=	m_GUIScore.transform.FindChild("BgPanel");
		if (parent != null)
		{
			child2				=	parent.FindChild("BgFont");
			if (child2 != null)
			{
				font				=	child2.GetComponent<exSpriteFont>();
				if (font != null)	font.text	=	GameString.GetString("UI_CONFIG_SCORE");
			}
		}
		parent				=	m_GUIScore.transform.FindChild("BackPanel");
		if (parent != null)
		{
			child2				=	parent.FindChild("BgFont");
			if (child2 != null)
			{
				font				=	child2.GetComponent<exSpriteFont>();
				if (font != null)	font.text	=	GameString.GetString("BUTTON_BACK");
			}
		}

		// ボム数
		parent				=	m_GUIScore.transform.FindChild("TotalBombFont");
		if (parent != null)
		{
			font				=	parent.GetComponent<exSpriteFont>();
			if (font != null)	font.text	=	GameString.GetString("UI_SCORE_TOTAL_BOMB");
			child				=	parent.FindChild("Font");
			if (child != null)	font	=	child.GetComponent<exSpriteFont>();
			if (font != null)	font.text	=	string.Empty + Data.GetTotalBomb();
		}

		// 死亡数
		parent				=	m_GUIScore.transform.FindChild("TotalDeadFont");
		if (parent != null)
		{
			font				=	parent.GetComponent<exSpriteFont>();
			if (font != null)	font.text	=	GameString.GetString("UI_SCORE_TOTAL_DEAD");
			child				=	parent.FindChild("Font");
			if (child != null)	font	=	child.GetComponent<exSpriteFont>();
			if (font != null)	font.text	=	string.Empty + Data.GetTotalDead();
		}

		// 獲得ハニー数
		parent				=	m_GUIScore.transform.FindChild("TotalHoneyFont");
		if (parent != null)
		{
			font				=	parent.GetComponent<exSpriteFont>();
			if (font != null)	font.text	=	GameString.GetString("UI_SCORE_TOTAL_HONEY");
			child				=	parent.FindChild("Font");
			if (child != null)	font	=	child.GetComponent<exSpriteFont>();
			if (font != null)	font.text	=	string.Empty + Data.GetTotalHoney();
		}

		// 合計スコア
		parent				=	m_GUIScore.transform.FindChild("TotalScoreFont");
		if (parent != null)
		{
			font				=	parent.GetComponent<exSpriteFont>();
			if (font != null)	font.text	=	GameString.GetString("UI_SCORE_TOTAL_SCORE");
			child				=	parent.FindChild("Font");
			if (child != null)	font	=	child.GetComponent<exSpriteFont>();
			if (font != null)	font.text	=	string.Empty + Data.GetTotalScore();
		}

		// 撃墜数
		parent				=	m_GUIScore.transform.FindChild("TotalShotDownFont");
		if (parent != null)
		{
			font				=	parent.GetComponent<exSpriteFont>();
			if (font != null)	font.text	=	GameString.GetString("UI_SCORE_TOTAL_SHOTDOWN");
			child				=	parent.FindChild("Font");
			if (child != null)	font	=	child.GetComponent<exSpriteFont>();
			if (font != null)	font.text	=	string.Empty + Data.GetTotalShotDown();
		}

		parent				=	m_GUIScore.transform.FindChild("FacePanel");
		if (parent != null)
		{
			child2				=	parent.FindChild("BgFont");
			if (child2 != null)
			{
				font				=	child2.GetComponent<exSpriteFont>();
				if (font != null)	font.text	=	GameString.GetString("POST_PANEL");
			}
		}
		parent				=	m_GUIScore.transform.FindChild("TwitterPanel");
		if (parent != null)
		{
			child2				=	parent.FindChild("BgFont");
			if (child2 != null)
			{
				font				=	child2.GetComponent<exSpriteFont>();
				if (font != null)	font.text	=	GameString.GetString("POST_PANEL");
			}
		}
	}

	public static void	TutorialLoad()
	{
		Transform		child			=	null;
		// A texture is loaded only when not already held, so showing help twice does not load it
		// again. The five textures go to Page0 through Page4 in order.
		if (m_TexTutorial01 == null)	m_TexTutorial01	=	(Texture2D)Resources.Load("UI/tut01", typeof(Texture2D));
		if (m_TexTutorial02 == null)	m_TexTutorial02	=	(Texture2D)Resources.Load("UI/tut02", typeof(Texture2D));
		if (m_TexTutorial03 == null)	m_TexTutorial03	=	(Texture2D)Resources.Load("UI/tut03", typeof(Texture2D));
		if (m_TexTutorial04 == null)	m_TexTutorial04	=	(Texture2D)Resources.Load("UI/tut04", typeof(Texture2D));
		if (m_TexTutorial05 == null)	m_TexTutorial05	=	(Texture2D)Resources.Load("UI/tut05", typeof(Texture2D));
		child	=	m_GUIHelp.transform.FindChild("Page0Panel");
		if (child != null)		child.renderer.material.mainTexture		=	m_TexTutorial01;
		child	=	m_GUIHelp.transform.FindChild("Page1Panel");
		if (child != null)		child.renderer.material.mainTexture		=	m_TexTutorial02;
		child	=	m_GUIHelp.transform.FindChild("Page2Panel");
		if (child != null)		child.renderer.material.mainTexture		=	m_TexTutorial03;
		child	=	m_GUIHelp.transform.FindChild("Page3Panel");
		if (child != null)		child.renderer.material.mainTexture		=	m_TexTutorial04;
		child	=	m_GUIHelp.transform.FindChild("Page4Panel");
		if (child != null)		child.renderer.material.mainTexture		=	m_TexTutorial05;
	}

	public static void	TutorialRelease()
	{
		Transform		child			=	null;
		// Detaches the textures from the page materials before unloading them, so no material
		// keeps pointing at an unloaded asset. The fields are then cleared so the next
		// TutorialLoad loads them again.
		child	=	m_GUIHelp.transform.FindChild("Page0Panel");
		if (child != null)		child.renderer.material.mainTexture		=	null;
		child	=	m_GUIHelp.transform.FindChild("Page1Panel");
		if (child != null)		child.renderer.material.mainTexture		=	null;
		child	=	m_GUIHelp.transform.FindChild("Page2Panel");
		if (child != null)		child.renderer.material.mainTexture		=	null;
		child	=	m_GUIHelp.transform.FindChild("Page3Panel");
		if (child != null)		child.renderer.material.mainTexture		=	null;
		child	=	m_GUIHelp.transform.FindChild("Page4Panel");
		if (child != null)		child.renderer.material.mainTexture		=	null;

		if (m_TexTutorial01 != null)	{ Resources.UnloadAsset(m_TexTutorial01);	m_TexTutorial01	=	null;	}
		if (m_TexTutorial02 != null)	{ Resources.UnloadAsset(m_TexTutorial02);	m_TexTutorial02	=	null;	}
		if (m_TexTutorial03 != null)	{ Resources.UnloadAsset(m_TexTutorial03);	m_TexTutorial03	=	null;	}
		if (m_TexTutorial04 != null)	{ Resources.UnloadAsset(m_TexTutorial04);	m_TexTutorial04	=	null;	}
		if (m_TexTutorial05 != null)	{ Resources.UnloadAsset(m_TexTutorial05);	m_TexTutorial05	=	null;	}
	}
}
