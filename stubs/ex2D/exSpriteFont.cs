// Stands in for the ex2D sprite plugin's exSpriteFont: text and gradient colours, held as state.
using UnityEngine;

public class exSpriteFont : exPlane {
	[SerializeField]	protected string text_ = "";
	[SerializeField]	protected Color topColor_ = Color.white;
	[SerializeField]	protected Color botColor_ = Color.white;

	/// <summary>
	/// Null is accepted and kept (GameString.GetString returns null for unknown ids).
	/// </summary>
	public string text {
		get { return text_; }
		set {
			if (text_ != value) {
				text_ = value;
				updateFlags |= UpdateFlags.Vertex;
			}
		}
	}

	public Color topColor {
		get { return topColor_; }
		set {
			if (topColor_ != value) {
				topColor_ = value;
				updateFlags |= UpdateFlags.Color;
			}
		}
	}

	public Color botColor {
		get { return botColor_; }
		set {
			if (botColor_ != value) {
				botColor_ = value;
				updateFlags |= UpdateFlags.Color;
			}
		}
	}
}
