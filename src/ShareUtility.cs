/*
 * Builds share links that carry the store link and opens them with Application.OpenURL.
 * Achievement tweets go through the shared Dialog, which is handed this object and the method name
 * TweetAchievement.
 */
using UnityEngine;
using System;

/// <summary>
/// Opens the share pages of Twitter and Facebook.
/// </summary>
public class ShareUtility : MonoBehaviour {
	static ShareUtility _instance;
	public static ShareUtility instance {
		get {
			if(_instance == null) {
				_instance = FindObjectOfType(typeof(ShareUtility)) as ShareUtility;
			}
			return _instance;
		}
	}

	const string STORE_URL = "https://play.google.com/store/apps/details?id=com.example.game";

	// SocialUtility's achievements 0-5: worlds 0-4 cleared, then the medals.
	static string[] achievementNames = { "Sagittarius", "Orion", "Cassiopeia", "Ophiuchus", "Lyra", "Medal Collector" };

	/// <summary>
	/// Carries the id from TweetAchievementDialog to TweetAchievement, so only the latest dialog's
	/// achievement is tweeted.
	/// </summary>
	int achievementId;

	void Tweet(string text) {
		// EscapeDataString encodes the text and the link as one query value, so spaces become %20
		// and the link's ? and = cannot split the query.
		Application.OpenURL("https://twitter.com/intent/tweet?text=" + Uri.EscapeDataString(text + " " + STORE_URL));
	}

	public void ShareTwitter() {
		Tweet("Shooting stars with my bow!");
	}

	public void ShareFacebook() {
		Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=" + Uri.EscapeDataString(STORE_URL));
	}

	/// <summary>
	/// Offers to tweet the achievement; OK tweets it.
	/// </summary>
	public void TweetAchievementDialog(int id) {
		achievementId = id;
		Dialog.instance.singleButton = false;
		Dialog.instance.SetButtonText("Tweet", "Close");
		// The id must be 0 to 5, within achievementNames, or the lookup throws.
		Dialog.instance.Open("Achievement unlocked: " + achievementNames[id] + "!\nTweet it?", gameObject, "TweetAchievement", null, null, "Achievement");
	}

	void TweetAchievement() {
		Tweet("I unlocked the achievement " + achievementNames[achievementId] + "!");
	}
}
