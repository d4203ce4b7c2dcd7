/*
 * Holds trail settings that SpriteManager.Awake copies into a TailControl.
 */
using UnityEngine;

[AddComponentMenu("D Sprite/Sprite Tail Controller")]
[ExecuteInEditMode]
public class SpriteTail : MonoBehaviour {
	public float time = 1f;
	public float startWidth = 8f;
	public float endWidth = 1f;
	public Material material;
}
