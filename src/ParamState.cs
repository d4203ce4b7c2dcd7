/*
 * Holds global screen and play-field values as statics. init() keeps the logical height fixed at
 * 800 and derives the logical width from the screen's aspect ratio. From these it computes the
 * touch-to-logical ratios, the virtual-to-logical scale vSize, the pixel size gWidth by gHeight,
 * and the screenArea and guardBand rectangles. The depth fields are later overwritten by
 * Player.setPlayerPosition.
 */
using UnityEngine;

public static class ParamState {
	public static float       gHeight                  ;
	public static float       gWidth                   ;
	public static Vector2     vSize                    ;
	
	/// <summary>
	/// Height stays 800, while width is recomputed by init. For example, on a 1080×1920 screen
	/// width = 1080/1920×800 = 450.
	/// </summary>
	public static float       height           = 800f  ;
	public static float       width            = 480f  ;
	public static float       vHeight          = 1000f ;
	public static float       vWidth           = 600f  ;
	
	public static float       borderSize       = 40    ;
	public static float       guardBandBorderSize = 100 ;
	
	public static Rect        moveArea                 ;
	public static float       touchHeightRatio         ;
	public static float       touchWidthRatio          ;
	/// <summary>
	/// Set by init to a rect centred on the origin, such as (-225, -400, 450, 800) for the example
	/// screen. Shot uses it to drop hits that land off screen.
	/// </summary>
	public static Rect        screenArea               ;
	/// <summary>
	/// Set by init from the origin minus 100 on each axis, spanning vWidth+200 by vHeight+200,
	/// which is 800×1200 with the defaults.
	/// </summary>
	public static Rect        guardBand                ;
	
	// 前後の描画順・・・
	public static float       playerDepth              = 30.0f   ;
	/// <summary>
	/// Overwritten, together with playerDepth and enemyDepth, by Player.setPlayerPosition with
	/// projected z values.
	/// </summary>
	public static float       bulletDepth              = 30.5f   ;
	// 仮
	public static int         bulletMaxNum             = 1200;
	public static int         eLazerMaxNum             = 400 ;
	public static int         enemyMaxNum              = 120;
	public static float       enemyDepth               = 30.0f;
	public static float       shotDepth                = 30.0f   ;
	public static int         shotMaxNum               = 250 ;
	public static int         lazerMaxNum              = 50;
	public static int         homingMaxNum             = 100 ;
	
	/// <summary>
	/// 画面サイズから各パラメータを初期化する
	/// </summary>
	public static void init(){
		// 縦は固定
        width  = (float)Screen.width / (float)Screen.height * height;
		
		// Because width is derived from the same aspect ratio, the two ratios are equal. For
		// 1080×1920 both are 800/1920 ≈ 0.4167.
		touchHeightRatio = height / Screen.height;
		touchWidthRatio  = width / Screen.width;
		
		
		// For the 450 example, vSize is (600/450, 1000/800) = (1.333, 1.25).
		vSize.x = vWidth  / width;
		vSize.y = vHeight / height;
		
		gHeight = Screen.height;
		// Screen.height / height is float division, so gWidth = 450 × 2.4 = 1080, which is
		// Screen.width.
		gWidth  = width * ( Screen.height / height );
		
		//for 移動範囲
		screenArea.Set( -1 * width / 2, -1 * height / 2, width, height );
		
		//for 判定拡張領域
		guardBand.Set( -1 * guardBandBorderSize, -1 * guardBandBorderSize, vWidth + guardBandBorderSize * 2, vHeight + guardBandBorderSize * 2 );
	}
}
