// Stands in for the social posting service: nothing is posted; each call prints what was asked.
using System;

public static class SocialManager {
	public static void PostFeedFaceBook(string title, string msg) {
		Console.WriteLine("[SocialManager] PostFeedFaceBook " + title + ": " + msg);
	}

	public static void PostFeedTwitter(string msg) {
		Console.WriteLine("[SocialManager] PostFeedTwitter " + msg);
	}
}
