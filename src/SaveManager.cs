/*
 * Static properties read and write PlayerPrefs on each access, each with a default for an absent
 * key, and booleans kept as 1 or 0. Hearts draw down from heartMax; spending from a full stock
 * starts the refill clock, and IncreaseHeart pushes that clock one hour later per heart. Level
 * progress is the single number playableLevelId, from which open and cleared states follow.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Save data. Each property reads and writes PlayerPrefs directly.
/// </summary>
public class SaveManager : MonoBehaviour {
	public enum GameFlag { EndlessModeOpen, ExtraStateOpen }

	public const int heartMax = 5;

	/// <summary>
	/// Level id -> medals gained there.
	/// </summary>
	public static Dictionary<int, int> gainedMedalDict = new Dictionary<int, int>();

	/// <summary>
	/// Only a stored 1 reads as true; an absent key gives false.
	/// </summary>
	static bool GetBool(string key) { return PlayerPrefs.GetInt(key, 0) == 1; }
	static void SetBool(string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }

	public static int heart {
		get { return PlayerPrefs.GetInt("heart", heartMax); }
		set { PlayerPrefs.SetInt("heart", value); }
	}

	/// <summary>
	/// Refill counts whole hours from here; it starts when a full stock is spent.
	/// </summary>
	public static DateTime recoveryStartTime {
		// An absent key gives the current time, so before any heart is spent the refill clock
		// reads as starting now; the value is stored as tick-count text.
		get { return new DateTime(long.Parse(PlayerPrefs.GetString("recoveryStartTime", DateTime.Now.Ticks.ToString()))); }
		set { PlayerPrefs.SetString("recoveryStartTime", value.Ticks.ToString()); }
	}

	public static void DecreaseHeart(int n) {
		// Only a spend from a full stock resets the clock, so a refill already counting keeps its
		// start.
		if(heart >= heartMax) {
			recoveryStartTime = DateTime.Now;
		}
		heart -= n;
	}

	public static void IncreaseHeart(int n) {
		// Capped at heartMax, but the clock still moves n hours when the cap cuts the gain: heart
		// 4 plus 2 stores 5 and shifts the start by 2 hours.
		heart = Mathf.Min(heart + n, heartMax);
		recoveryStartTime = recoveryStartTime.AddHours(n);
	}

	public static void MaxHeart() {
		heart = heartMax;
	}

	public static int playCount {
		get { return PlayerPrefs.GetInt("playCount", 0); }
		set { PlayerPrefs.SetInt("playCount", value); }
	}

	public static bool purchased {
		get { return GetBool("purchased"); }
	}

	public static void SavePurchase() {
		SetBool("purchased", true);
	}

	public static int endlessModeBestScore {
		get { return PlayerPrefs.GetInt("endlessModeBestScore", 0); }
		set { PlayerPrefs.SetInt("endlessModeBestScore", value); }
	}

	/// <summary>
	/// The furthest level open; the levels below it are cleared.
	/// </summary>
	public static int playableLevelId {
		get { return PlayerPrefs.GetInt("playableLevelId", 1); }
		set { PlayerPrefs.SetInt("playableLevelId", value); }
	}

	public static int nextOpenLevel() {
		return playableLevelId;
	}

	public static bool isCleared(int level) {
		// With playableLevelId 8, levels 0 to 7 count as cleared and 8 is the one open.
		return level < playableLevelId;
	}

	public static int playableWorldId {
		get { return PlayerPrefs.GetInt("playableWorldId", 0); }
		set { PlayerPrefs.SetInt("playableWorldId", value); }
	}

	public static int completeTutorialLevel {
		get { return PlayerPrefs.GetInt("completeTutorialLevel", -1); }
		set { PlayerPrefs.SetInt("completeTutorialLevel", value); }
	}

	public static bool GetGameFlag(GameFlag flag) {
		return GetBool(flag.ToString());
	}

	public static void SetGameFlag(GameFlag flag) {
		SetBool(flag.ToString(), true);
	}

	public static bool requestedReview {
		get { return GetBool("requestedReview"); }
		set { SetBool("requestedReview", value); }
	}

	/// <summary>
	/// 0 low, 1 middle, 2 high.
	/// </summary>
	public static int graphicsQualty {
		get { return PlayerPrefs.GetInt("graphicsQualty", 2); }
		set { PlayerPrefs.SetInt("graphicsQualty", value); }
	}

	public static void SwitchGraphicsQualty() {
		// Cycles 2 to 0 to 1 to 2 and applies the new level at once.
		graphicsQualty = (graphicsQualty + 1) % 3;
		QualitySettings.SetQualityLevel(graphicsQualty);
	}

	public static bool autoSignIn {
		get { return GetBool("autoSignIn"); }
		set { SetBool("autoSignIn", value); }
	}

	/// <summary>
	/// Progress back to a new game's (debug window).
	/// </summary>
	public void levelReset() {
		// Deleting the keys lets each getter fall back to its default: level 1, world 0, tutorial
		// -1, flags false.
		foreach(string key in new string[] { "playableLevelId", "playableWorldId", "completeTutorialLevel", GameFlag.EndlessModeOpen.ToString(), GameFlag.ExtraStateOpen.ToString() }) {
			PlayerPrefs.DeleteKey(key);
		}
	}

	/// <summary>
	/// Every level and world playable (debug window).
	/// </summary>
	public void allLevelOpen() {
		playableLevelId = LevelSetting.GetFinalLevel();
		playableWorldId = 5;
		completeTutorialLevel = 0;
	}
}
