/*
 * Runs an intro scene as a per-frame state machine. It waits 0.5 s and loads background music if
 * that setting is on. It then lets the object's own animation play until it ends, or until Fire1
 * is pressed while Data.GetFirstMovie() holds. Next it activates the fade-out object and waits for
 * that object's animation to stop. Finally, after 0.3 s more, it saves Data and loads the
 * "danmaku" scene. m_WaitTime is shared by the first and last waits and is reset to zero between
 * them.
 */
using UnityEngine;

public class MovieManager : MonoBehaviour {
	public enum STATE{
		INIT,
		START,
		SKIP,
		MOVE,
		NUM,
	};
	
	// "/MoveGUIGroup/FadeOut"
	private GameObject m_FadeOut;
	/// <summary>
	/// Starts at INIT, the enum's zero value, so the first Update runs ExecInit.
	/// </summary>
	private STATE      m_State;
	private float      m_WaitTime;	
	
	/**
	 * Awake
	 */
	void Awake(){
		// Hidden until a later state activates it. ExecSkip then waits on its animation. If the
		// path finds nothing, the next line throws.
		m_FadeOut = GameObject.Find( "/MoveGUIGroup/FadeOut" );
		m_FadeOut.SetActiveRecursively( false );
	}
	
	/**
	 * Start
	 */
	void Start () {
		if( Data.GetScreenLockEnable() ){
			// The native screen-lock mode mirrors the stored setting in both branches.
			Native.setScreenLockMode( true );
		}
		else{
			Native.setScreenLockMode( false );
		}
	}
	
	/*
	 * Update
	 */
	void Update () {
		switch( m_State ){
		case STATE.INIT:
			ExecInit();
			break;
		case STATE.START:
			ExecStart();
			break;
		case STATE.SKIP:
			ExecSkip();
			break;
		case STATE.MOVE:
			ExecMove();
			break;
		}
	}
	
	/**
	 * 初期化
	 */
	private void ExecInit(){
		m_WaitTime += Time.deltaTime;
		// Accumulated from zero, so at 60 fps this passes on the 30th frame.
		if( m_WaitTime >= 0.5f ){
			if( Data.GetBgmEnable() ){
				SoundManager.loadBGM( new string[]{ "BGM_003" } );
			}
			m_State = STATE.START;
		}
	}
	
	/*
	 * 開始
	 */
	private void ExecStart(){
		// When the animation ends on its own, the progress bar is shown here as well as in
		// ExecSkip.
		if( !animation.isPlaying ){
			Native.SetProgressBar( true );
			m_FadeOut.SetActiveRecursively( true );
			this.m_State = STATE.SKIP;
			return;
		}
		// [fire1] 押下でスキップ
        if( Input.GetButtonDown("Fire1") &&
			Data.GetFirstMovie() ){
			m_FadeOut.SetActiveRecursively( true );
			this.m_State = STATE.SKIP;
			return;
		}
	}
	
	/**
	 * スキップ
	 */
	private void ExecSkip(){
		if( !m_FadeOut.animation.isPlaying ){
			// Cleared so that the 0.3 s wait in ExecMove counts from this frame.
			m_WaitTime = 0f;
			Native.SetProgressBar( true );
			this.m_State = STATE.MOVE;
		}
	}
	
	/*
	 * 移動
	 */
	private void ExecMove(){
		m_WaitTime += Time.deltaTime;
		if( m_WaitTime >= 0.3f ){
			// Saved before the scene change, since LoadLevel replaces this scene.
			Data.Save();
			Application.LoadLevel( "danmaku" );
		}
	}
}
