using UnityEngine;

/// <summary>
/// DownThisFrame and UpThisFrame last one frame; HeldDown covers the frames between.
/// </summary>
public enum MouseState {
	UpThisFrame,	//클릭을 뗀 프레임
	DownThisFrame,	//처음 클릭한 프레임
	HeldDown		//클릭홀드 상태
};
