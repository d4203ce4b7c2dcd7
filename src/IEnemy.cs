/*
 * Contract for an enemy with position, angle and collider flags, methods to move, fire and take
 * damage, an optional generation count, a lazer shooter flag and a lazerSlot event.
 */
using UnityEngine;
using System;

public interface IEnemy {
    bool colliderF { get; set; }
    bool ready { get; set; }
    bool status { get; set; }
    float spCollider { get; set; }
    Vector2 pos { get; set; }
    float getAngle();
    bool off();
    void move(float tp);
    void bullet(float tp);
    bool onDamage(float d);
    bool hasLazerShooter { get; set; }
    event Action<bool, Vector3, float> lazerSlot;
    bool hasGeneration { get; set; }
    int generation { get; set; }
}
