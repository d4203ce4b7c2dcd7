/*
 * Checks that a middle-anchored sprite's touch frame, computed on a temporary orthographic UI
 * camera, is centred on its screen point and scaled to pixels.
 */
using UnityEngine;
using Xunit;

// A sprite's touch area in screen pixels, worked out on the UI camera as TouchEventManager hit-tests it.
public class TouchAreaTests
{
	[Fact]
	public void AMiddleAnchoredSpritesAreaIsCentredOnIt()
	{
		Camera ui = new GameObject("ui camera").AddComponent<Camera>();
		ui.orthographic = true;
		ui.orthographicSize = 400;
		ui.transform.position = new Vector3(0, 0, -100);
		Camera before = Main.uICamera;
		Main.uICamera = ui;
		SpriteEvent button = new GameObject("button").AddComponent<SpriteEvent>();
		button.transform.position = new Vector3(100, 50, 0);
		Scenes.Set(button, "anchor_", exPlane.Anchor.MiddleCenter);
		Scenes.Set(button, "width_", 60f);
		Scenes.Set(button, "height_", 40f);
		try {
			button.transformRect();
			Vector3 centre = ui.WorldToScreenPoint(button.transform.position);
			Assert.Equal(centre.x, button.touchFrame.center.x, 2);
			Assert.Equal(centre.y, button.touchFrame.center.y, 2);
			// Size 400 shows 800 world units over a screen height of 1280 pixels, so height 40
			// becomes 64 pixels.
			Assert.Equal(40f * 1280 / 800, button.touchFrame.height, 2);
		} finally {
			// Main.uICamera is static, so it is restored for other tests.
			Main.uICamera = before;
			Object.DestroyImmediate(ui.gameObject);
			Object.DestroyImmediate(button.gameObject);
		}
	}
}
