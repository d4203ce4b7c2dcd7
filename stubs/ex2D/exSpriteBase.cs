// Stands in for the ex2D sprite plugin's exSpriteBase: scale, pixel scale, shear and mesh bounds.
using UnityEngine;

public class exSpriteBase : exPlane {
	[SerializeField]	protected Vector2 scale_ = new Vector2(1.0f, 1.0f);
	[SerializeField]	protected Vector2 ppfScale_ = new Vector2(1.0f, 1.0f);
	[SerializeField]	protected Vector2 shear_;

	public Vector2 scale {
		get { return scale_; }
		set {
			scale_ = value;
			updateFlags |= UpdateFlags.Vertex;
		}
	}

	/// <summary>
	/// Bounds of the rectangle from (offsetX, offsetY) spanning width by height; either size may be
	/// negative (a mesh that grows left or down).
	/// </summary>
	protected Bounds GetMeshBounds(float offsetX, float offsetY, float width, float height) {
		return new Bounds(
			new Vector3(offsetX + width * 0.5f, offsetY + height * 0.5f, 0.0f),
			new Vector3(Mathf.Abs(width), Mathf.Abs(height), 0.0f));
	}
}
