/*
 * Vibrates the device only when the stored setting allows it, and unloads unused assets before
 * forcing a garbage collection.
 */
using System;
using UnityEngine;

public static class Common
{
	//プレイヤーが弾に当たった時に振動
	public static void Vibrate()
	{
		if(Data.GetVibrateEnable())
		{
			Handheld.Vibrate();
		}
	}

	public static void GarbageCollection() {

		Resources.UnloadUnusedAssets();
		System.GC.Collect ();
	}
}
