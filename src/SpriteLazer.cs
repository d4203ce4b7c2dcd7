/*
 * Holds per-prefab beam settings and has no behavior of its own; SpriteManager.Awake copies them
 * into a LazerControl when a SpriteTable prefab carries this component, and bakes lazerLength
 * stretched meshes for each frame.
 */
using UnityEngine;

[AddComponentMenu("D Sprite/Sprite Lazer Controller")]
[ExecuteInEditMode]
public class SpriteLazer : MonoBehaviour {
	public float spCollider;							// スプライト衝突判定値

	// ビーム用
	public int lazerLength;								// レーザーの作成上限
	public float maxLength = float.PositiveInfinity;	// ビームの最長の長さ
	public float startLength;							// ビームの開始時の長さ
	public SpriteAnimation.AnimaCommand animaMode = SpriteAnimation.AnimaCommand.Loop;	// 再生モード
	public float animaTimeRatio = 1f;					// アニメーション時間総数に係る割合（1.0fが総数に係る）
	public Sprite.Behavior spriteBehavior;				// スプライトの動き
	public float rotationSpeed = 20f;					// 回転する際の速度
	public float firstPosition = 0f;					// ビームの始点
	/// <summary>
	/// Left unset it is SpriteSet.empty, the same value SpriteManager uses when a prefab has no
	/// SpriteLazer.
	/// </summary>
	public SpriteManager.SpriteSet countDownSprite;		// カウントダウンの画像セット
	public SpriteManager.SpriteSet hitSprite = SpriteManager.SpriteSet.lazer00Hit;
	public SpriteManager.SpriteSet headSprite = SpriteManager.SpriteSet.lazer00Head;
	public SpriteManager.SpriteSet bottomSprite = SpriteManager.SpriteSet.lazer00Bottom;
}
