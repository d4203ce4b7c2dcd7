/*
 * Inspector component holding per-sprite animation settings: collider radius, steering behavior,
 * end-of-cycle command, per-mesh time, lifetime (infinite by default), rotation speed, and the
 * follow-up and disappear sprite sets, both disappear00 by default.
 */
using UnityEngine;

[AddComponentMenu( "D Sprite/Sprite Animation Controller" )]
[ExecuteInEditMode]
public class SpriteAnimation : MonoBehaviour
{
	[System.Flags]
	public enum AnimaCommand{
		None,
		Loop,
		Next,
		End,
		Finish,
	}
	public float	spCollider;
	public Sprite.Behavior	spriteBehavior;
	public AnimaCommand animaMode = AnimaCommand.Loop;
	public float animaTimeRatio	=	1.0f;
	public float lifeTime = Mathf.Infinity;
	public float rotationSpeed = 20.0f;
	
	public SpriteManager.SpriteSet nextSpriteSet = SpriteManager.SpriteSet.disappear00;
	public SpriteManager.SpriteSet disappearSpriteSet = SpriteManager.SpriteSet.disappear00;
}
