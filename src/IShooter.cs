/*
 * Contract for a bullet emitter with a label. Named bullets are set up with angles, speeds, waits
 * and repeat counts, and can be cleared or given attributes and an animation. The shooter is
 * awakened with a generation flag and hitpoint, point and honey values.
 */
using UnityEngine;

public interface IShooter {
    string labelName { get; set; }
    void clearShooter();
    void setLookRangeBullet(string bulletName, float firstPosition, float shotAngleRange, float shotSpeed,
        float setSpeedRate, float firstWait, float waveWait,
        int rangeCount, int setCount, int waveCount);
    void setRangeBullet(string bulletName, float firstPosition, float shotAngle, float shotAngleRange,
        float shotSpeed, float setSpeedRate, float firstWait, float waveWait,
        int rangeCount, int setCount, int waveCount);
    /// <summary>
    /// Takes cycleWait and cycleCount in place of the setSpeedRate and setCount used by the range
    /// forms.
    /// </summary>
    void setAroundBullet(string bulletName, float firstPosition,
        float shotAngle, float shotAngleRate, float shotSpeed,
        float firstWait, float cycleWait, float waveWait,
        int rangeCount, int cycleCount, int waveCount);
    /// <summary>
    /// With only a name given, the defaults ask for one bullet per range, set, cycle and wave, at
    /// angle 0 and speed 10, with no angle or speed change and an infinite cycleWait.
    /// </summary>
    void setBullet(string bulletName,
        float firstPosition = 0f, bool lookForward = false,
        float shotAngle = 0f, float shotAngleRange = 1f, float shotAngleRate = 0f,
        float shotSpeed = 10f, float shotSpeedRate = 0f, float setSpeedRate = 0f,
        float firstWait = 0f, float cycleWait = Mathf.Infinity, float waveWait = 1f,
        int rangeCount = 1, int setCount = 1, int cycleCount = 1, int waveCount = 1);
    void setAttribute(float angle, float angleRate, float speed, float speedRate);
    void setAnima(string animation); 
    bool awake(bool hasGeneration, int hitpoint, int point, int honey);
}
