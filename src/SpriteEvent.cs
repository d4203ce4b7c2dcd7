/*
 * Makes an exSprite touchable. transformRect projects the sprite's anchored, scaled quad through
 * Main.uICamera into a screen-space touchFrame, and hitTest checks points against it. The sprite
 * registers with TouchEventManager either when activeEvent is set or, in onBecameVisibleMode, when
 * it becomes visible, and unregisters in the matching cases. The OnTouch methods forward to the
 * subscribed events only while activeEvent_ is true, and they scale the sprite to 1.2 during a
 * press. Awake caches the transform that all of this uses.
 */
using UnityEngine;

[AddComponentMenu( "ex2D Sprite/Sprite Event" )]
[RequireComponent( typeof( MeshFilter ) )]
[RequireComponent( typeof( MeshRenderer ) )]
[ExecuteInEditMode]
public class SpriteEvent : exSprite, ITouchEvent
{
#region プロパティ	
	// カメラはUICameraを使うこと。World静止カメラだとだめよん。
	
	private Transform ltransform;
	/// <summary>
	/// Screen-space bounds in pixels from WorldToScreenPoint; transformRect rebuilds them.
	/// </summary>
	[SerializeField]	protected Rect touchFrame_;		// 画面上を走査している範囲
	[SerializeField]	protected bool hidden_;
	[SerializeField]	protected bool onBecameVisibleMode_;		// マウス領域内に来たときだけ、登録するモード
	[SerializeField]	protected bool activeEvent_;	// イベントをアクティブにするか否か
	[SerializeField]	protected int generation_;	// 表示順。同じownerのw
	[SerializeField]	protected float depth_;	// dpth 
	[SerializeField]	protected bool hoveredOver_ = true;		// マウス領域内にあるか
	[SerializeField]	protected bool highlighted_ = true;	
	
	public string name { get { return gameObject.name; } }
	public Rect	touchFrame {
		get { return touchFrame_; }	
		set { touchFrame_ = value; }
	}
	
	/// <summary>
	/// Also toggles the renderer, so a hidden sprite stays registered for touch but is not drawn.
	/// </summary>
	public bool	hidden {
		get { return hidden_;	}	
		set {
			hidden_ = value;
			if(gameObject.renderer != null) {
				gameObject.renderer.enabled = !hidden_;
			}
		}
	}
	
	public bool hoveredOver {
		get { return hoveredOver_; }
		set { hoveredOver_ = value; }
	}
	
	
	public bool highlighted {
		get { return highlighted_; }
		set { highlighted_ = value; }
	}
	
	public bool onBecameVisibleMode {
		get { return onBecameVisibleMode_; }	
		set { onBecameVisibleMode_ = value; }
	}
	
	public bool activeEvent {
		get { return activeEvent_; }
		set { 
			// Outside onBecameVisibleMode the flag registers or unregisters directly. In that mode
			// registration follows visibility, and a false flag only mutes the OnTouch forwarding.
			activeEvent_ = value;
			if(activeEvent_) {
				if(!onBecameVisibleMode_) {
					addEventManager();
				}
			}
			else {
				if(!onBecameVisibleMode_) {
					removeEventManager();
				}
			}
		}
	}
	
	public int generation {
		get { return generation_; }	
		set { generation_ = value; }
	}
	
	public float depth {
		get { return depth_; }	
		set { depth_ = value; }
	}	
	
	public event System.Action onTouchInit;		
	public event System.Action<Touch,Vector2> onTouchBegan;
	public event System.Action<Touch,Vector2> onTouchMoved;
	public event System.Action<Touch,Vector2,bool> onTouchEnded;
#endregion
	
	
	
	//領域判定
	public bool	hitTest(Vector2 pos) {
		// Edges count as inside, so a point exactly at x + width still hits.
		if( pos.x >= touchFrame_.x && pos.y >= touchFrame_.y && 
		    pos.x <= touchFrame_.x+touchFrame_.width && pos.y <= touchFrame_.y+touchFrame_.height )
			return true;
		else
			return false;
	}
	
	//イベントメソッドを持っているか
	public bool		haveTouchBegan() {
		if(onTouchBegan != null)
			return true;
		return false;
	}
	public bool		haveTouchMoved() {
		if(onTouchMoved != null)
			return true;
		return false;
	}
	public bool		haveTouchEnded() {
		if(onTouchEnded != null)
			return true;
		return false;
	}
	
	
	//スクリーン位置変更	
	public void		transformRect() {
		//生成時などの配置時はUICameraが読み込まれてないので
		if( Main.uICamera != null ) {
			//ワールド座標-＞スクリーン座標変換
			depth = ltransform.position.z;
			
			// World size is width_ and height_ scaled by scale_ and ppfScale_; width 100 at scale
			// 1 with MiddleCenter gives x0 = -50 and x1 = 50.
			Vector2 tmps = new Vector2(scale_.x*ppfScale_.x,scale_.y*ppfScale_.y);
			float	x0 = 0;
			float	y0 = 0;
			float	x1 = 0+width_ * tmps.x;
			float	y1 = 0+height_ * tmps.y;
			float	hx = x1*0.5f;
			float	hy = y1*0.5f;
			
			// アンカーだけ合わせる。
			switch (anchor_) {
			// Horizontally, left anchors keep 0 to width, center anchors shift by half and right
			// anchors by the full width. Vertically, Upper anchors keep 0 to height and all others
			// shift by half.
			case exPlane.Anchor.MiddleLeft:
				x0 += 0;
				x1 += 0;
				y0 += -hy;
				y1 += -hy;
				break;
			case exPlane.Anchor.MiddleCenter:
				x0 += -hx;
				x1 += -hx;
				y0 += -hy;
				y1 += -hy;
				break;
			case exPlane.Anchor.MiddleRight:
				x0 += -x1;
				x1 += -x1;
				y0 += -hy;
				y1 += -hy;
				break;
			case exPlane.Anchor.BottomLeft:
				x0 += 0;
				x1 += 0;
				y0 += -hy;
				y1 += -hy;
				break;
			case exPlane.Anchor.BottomCenter:
				x0 += -hx;
				x1 += -hx;
				y0 += -hy;
				y1 += -hy;
				break;
			case exPlane.Anchor.BottomRight:
				x0 += -x1;
				x1 += -x1;
				y0 += -hy;
				y1 += -hy;
				break;
			case exPlane.Anchor.UpperLeft:
				x0 += 0;
				x1 += 0;
				y0 += 0;
				y1 += 0;
				break;
			case exPlane.Anchor.UpperCenter:
				x0 += -hx;
				x1 += -hx;
				y0 += 0;
				y1 += 0;
				break;
			case exPlane.Anchor.UpperRight:
				x0 += -x1;
				x1 += -x1;
				y0 += 0;
				y1 += 0;
				break;
			default:
				x0 += -hx;
				x1 += -hx;
				y0 += -hy;
				y1 += -hy;
				break;
			}
			x0 += offset_.x;
			x1 += offset_.x;
			y0 -= offset_.y;
			y1 -= offset_.y;
			
			
			Vector3	corner0 = new Vector3(x0+ltransform.position.x,y0+ltransform.position.y,0);
			Vector3	corner1 = new Vector3(x1+ltransform.position.x,y1+ltransform.position.y,0);
			
			// Both corners go through the UI camera, so touchFrame is in the same screen pixels as
			// Touch.position.
			corner0 = Main.uICamera.WorldToScreenPoint(corner0);
			corner1 = Main.uICamera.WorldToScreenPoint(corner1);
			
			//座標を整理して、 touchFrame!
			//  	左下	frame.x,frame.y
			//	右上	frame.x + frame.width	frame.y + frame.width
			touchFrame_.x = Mathf.Min(corner0.x,corner1.x);
			touchFrame_.y = Mathf.Min(corner0.y,corner1.y);
			touchFrame_.width = Mathf.Max(corner0.x,corner1.x) - touchFrame_.x;
			touchFrame_.height = Mathf.Max(corner0.y,corner1.y) - touchFrame_.y;
		}

	}
	
	
	//イベント追加	
	private void	addEventManager() {
		// The frame is refreshed right before registering, so hit tests use the current position.
		transformRect();
		TouchEventManager.addToTouchables( this );
	}
	
	//イベント削除	
	private void 	removeEventManager() {
		TouchEventManager.removeFromTouchables( this );
	}
	
	
	
	// マウス領域内に来たときだけ登録。
	private void	OnBecameVisible() {
		// Unity calls these when the renderer's visibility changes; they act only in
		// onBecameVisibleMode.
		if(onBecameVisibleMode_) {
			addEventManager();
		}
	}
	private void	OnBecameInvisible() {
		if(onBecameVisibleMode_) {
			removeEventManager();
		}
	}
	
	
	//イベントコール処理
	public void	OnTouchInit(){
		if(onTouchInit != null) {
			onTouchInit();
		}
	}
	public void OnTouchBegan( Touch touch, Vector2 pos )
	{
		if(activeEvent_) {

			// Press feedback: enlarges the sprite to 1.2 until OnTouchEnded restores a scale of 1.
			ltransform.localScale = new Vector3(1.2f,1.2f,1f);
			
			if(onTouchBegan != null) {
				onTouchBegan( touch, pos );
			}
		}
	}
	public void OnTouchMoved( Touch touch, Vector2 pos )
	{
		if(activeEvent_) {
			if(onTouchMoved != null) {
				onTouchMoved( touch, pos );
			}
		}
	}
	public void OnTouchEnded( Touch touch, Vector2 pos, bool onSprite )
	{
		if(activeEvent_) {
			ltransform.localScale = new Vector3(1f,1f,1f);
			
			if(onTouchEnded != null) {
				onTouchEnded( touch, pos, onSprite );
			}
		}
	}
	
	
	//初期化	
	
#region	プロパティ
	
	public void Awake(){
		// Cached before Start because transformRect and the touch handlers read ltransform.
		ltransform = gameObject.transform;
	}
	
	// Use this for initialization
	public void Start () {
		// Computes the first touchFrame; if Main.uICamera isn't set yet, the frame stays unchanged
		// until registration recomputes it.
		transformRect();
	}
	
	// Update is called once per frame
	public void Update () {
	}
#endregion	
}
