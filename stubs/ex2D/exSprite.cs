// Stands in for the ex2D sprite plugin's exSprite: size, colour and the sprite animation. Drawing is
// inert: ForceUpdateMesh only records the quad's bounds.
using UnityEngine;

public class exSprite : exSpriteBase {
	[SerializeField]	protected float width_;
	[SerializeField]	protected float height_;

	protected exSpriteAnimation spanim_;

	public float width {
		get { return width_; }
	}

	public float height {
		get { return height_; }
	}

	public Color color { get; set; } = Color.white;

	/// <summary>
	/// The exSpriteAnimation on this object, looked up on first use; null when there is none.
	/// </summary>
	public exSpriteAnimation spanim {
		get {
			if (spanim_ == null) {
				spanim_ = GetComponent<exSpriteAnimation>();
			}
			return spanim_;
		}
	}

	/// <summary>
	/// Builds no vertices; sets the mesh bounds to the scaled quad around offset_.
	/// </summary>
	public void ForceUpdateMesh(Mesh _mesh) {
		if (_mesh == null) {
			return;
		}
		float w = width_ * scale_.x * ppfScale_.x;
		float h = height_ * scale_.y * ppfScale_.y;
		_mesh.bounds = GetMeshBounds(offset_.x - w * 0.5f, offset_.y - h * 0.5f, w, h);
	}
}
