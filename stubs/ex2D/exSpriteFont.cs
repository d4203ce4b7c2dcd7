// Stands in for the ex2D sprite plugin's exSpriteFont: text and gradient colours, held as state.
using UnityEngine;

public class exSpriteFont : exPlane {
	/// <summary>
	/// Null is accepted and kept (GameString.GetString returns null for unknown ids).
	/// </summary>
	public string text { get; set; }
	public Color topColor { get; set; }
	public Color botColor { get; set; }
}
