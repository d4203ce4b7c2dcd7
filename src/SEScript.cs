/*
 * Plays the clip from the object's AudioSource once and destroys the object after the clip's
 * length has elapsed.
 */
using System;
using UnityEngine;

public class SEScript : MonoBehaviour {
	private float mLength;
	private float mSeconds;
	
	public AudioClip SE;

	void Start () {
		SE       = gameObject.audio.clip;
		mLength  = SE.length;
		mSeconds = 0f;
		audio.PlayOneShot(SE);
	}

	void Update ()
	{
		// The check runs before adding deltaTime, so destruction happens one frame after the
		// length is reached.
		if (mSeconds >= mLength) {
			UnityEngine.Object.Destroy(gameObject);
		}
		mSeconds += Time.deltaTime;
	}
}
