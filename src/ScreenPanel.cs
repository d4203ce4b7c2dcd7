/*
 * Unity calls these when a renderer on this object enters any camera's view or leaves all of them;
 * each call passes true or false to Util's two switches, then calls Common.GarbageCollection.
 */
using UnityEngine;

/// <summary>
/// まさにスクリーン！！
/// Panelクラス見たいなやつ
/// </summary>		
public class ScreenPanel : MonoBehaviour
{
    void OnBecameVisible()
    {
        Util.switchChildCompornents(gameObject, true);
        Util.switchAnimations(gameObject, true);
        Common.GarbageCollection();
    }

    void OnBecameInvisible()
    {
        Util.switchChildCompornents(gameObject, false);
        Util.switchAnimations(gameObject, false);
        Common.GarbageCollection();
    }
}
