/*
 * Runs a two-button on/off toggle made of the child sprites OnSwitch and OffSwitch: a touch on
 * either one sets the state, tints the chosen button white and the other gray, then raises
 * changeSwitch with the new value. The state starts on, and Start paints it before any touch
 * arrives.
 */
using System;
using UnityEngine;

public class ColorOnOffSwich : MonoBehaviour
{

    private SpriteEvent onSwitch;

    private SpriteEvent offSwitch;

    public event Action<bool> changeSwitch;

    private bool state = true;

	// Use this for initialization
	void Start()
	{
        // Both children, each with a SpriteEvent, must exist before Start runs, or this lookup
        // chain throws.
        onSwitch = transform.FindChild("OnSwitch").GetComponent<SpriteEvent>();
        offSwitch = transform.FindChild("OffSwitch").GetComponent<SpriteEvent>();
        onSwitch.onTouchBegan += pushOnSwitch;
        offSwitch.onTouchBegan += pushOffSwitch;

        setSwitch();
	}

    private void pushOnSwitch(Touch touch, Vector2 pos)
    {
        state = true;
        setSwitch();

        if (changeSwitch != null)
        {
            this.changeSwitch(state);
        }
    }

    private void pushOffSwitch(Touch touch, Vector2 pos)
    {
        state = false;
        setSwitch();

        if (changeSwitch != null)
        {
            this.changeSwitch(state);
        }
    }

    private void setSwitch()
    {
        if (state)
        {
            onSwitch.color = Color.white;
            offSwitch.color = Color.gray;
        }
        else
        {
            onSwitch.color = Color.gray;
            offSwitch.color = Color.white;
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
