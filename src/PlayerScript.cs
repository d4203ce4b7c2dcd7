/*
 * Plays a named animation through the assigned sprite's spanim component.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour {
    public exSprite character;

    private void PlaySpriteAnim(string _name) {
        character.spanim.Play(_name);
    }
}
