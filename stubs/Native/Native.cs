// Stands in for the phone's platform plugins (store, analytics, review, developer site, screen lock,
// progress bar). Nothing happens on the device side: each call prints what was asked on one line.
using System;
using UnityEngine;

public static class Native {
	// The time the process started, read once.
	static readonly DateTime bootTime = System.Diagnostics.Process.GetCurrentProcess().StartTime;

	// Product suffixes by store index (Main.ExecShop01); ItemShop.buyItem credits all but "noads".
	static readonly string[] products = {
		"bomb3", "bomb9", "bomb18",
		"honey10000", "honey30000", "honey90000", "honey180000",
		"retryck3", "retryck9", "retryck18",
		"noads",
	};

	// The store answers unpaid unless a test's own call switches it.
	static bool storePaid = false;

	/// <summary>
	/// For tests only: when paid, a purchase comes back through ItemShop.buyItem as the store's does.
	/// </summary>
	public static void SetStorePaidForTest(bool paid) {
		storePaid = paid;
	}

	static void print(string s) {
		Console.WriteLine("[Native] " + s);
	}

	public static int getSoundResume() {
		return 0;	// 0 = sound on
	}

	public static DateTime GetApplicationBootTime() {
		return bootTime;
	}

	public static void TrackPageView(string page)		{ print("TrackPageView " + page); }
	public static void SetProgressBar(bool flag)		{ print("SetProgressBar " + flag); }
	public static void goReview()						{ print("goReview"); }
	public static void goDeveloperSite()				{ print("goDeveloperSite"); }
	public static void setScreenLockMode(bool flag)	{ print("setScreenLockMode " + flag); }
	public static void SetShopMenuButton(bool flag)	{ print("SetShopMenuButton " + flag); }

	public static void RequestPurchase(int index) {
		if (index < 0 || index >= products.Length) {
			print("RequestPurchase " + index + " (unknown product)");
			return;
		}
		string productId = Property.BundleIdentifier + "." + products[index];
		print("RequestPurchase " + index + " " + productId + (storePaid ? " (paid)" : " (unpaid)"));
		if (!storePaid) {
			return;
		}
		GameObject shop = GameObject.Find("ItemShop");
		if (shop == null) {
			print("RequestPurchase " + productId + ": no ItemShop");
			return;
		}
		shop.SendMessage("buyItem", productId);
	}
}
