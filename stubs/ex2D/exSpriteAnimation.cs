// Stands in for the ex2D sprite plugin's exSpriteAnimation: Play only records the clip asked for.
using UnityEngine;

public class exSpriteAnimation : MonoBehaviour {
	/// <summary>
	/// The name last passed to Play; null before any Play.
	/// </summary>
	public string playingName { get; private set; }

	public void Play(string _name) {
		playingName = _name;
	}
}
