/// <summary>
/// The level table. Worlds 0-4 are normal, world 5 is the extra world (it replays world 0's scene).
/// Level 0 is the tutorial, 1000 is endless mode.
/// </summary>
public static class LevelSetting {
	public const int ENDLESS_LEVEL = 1000;

	static int[] worldStartLevelIds = { 0, 7, 12, 17, 22, 27, 30 };
	static int[] normalModeLevelCounts = { 7, 5, 5, 5, 5, 7 };

	// Per world. Environment sound index -1: none.
	static int[] environmentAudioIndexes = { -1, 0, 1, 2, 0, -1 };
	static float[] environmentAudioVolumes = { 0f, 0.6f, 0.8f, 0.5f, 0.6f, 0f };
	static float[] environmentAudioPitches = { 1f, 1f, 0.9f, 1f, 1.2f, 1f };
	static bool[] characterDrawModes = { true, true, false, true, true, true };

	static int WorldOf(int levelId) {
		int world = 0;
		while(world < 5 && levelId >= worldStartLevelIds[world + 1]) {
			world++;
		}
		return world;
	}

	/// <summary>
	/// World 6 gives the end of the table (30).
	/// </summary>
	public static int GetWorldStartLevelId(int worldId) {
		return worldStartLevelIds[worldId];
	}

	public static int GetNormalModeLevelCountOfTheWorld(int worldId) {
		return normalModeLevelCounts[worldId];
	}

	public static string GetSceneName(int levelId) {
		if(levelId == ENDLESS_LEVEL) {
			return "WorldMap";
		}
		return "Stage" + (WorldOf(levelId) % 5 + 1);
	}

	public static bool IsTutorialLevel(int levelId) {
		return levelId == 0;
	}

	/// <summary>
	/// Every normal level needs tutorial 0; -1 for the rest.
	/// </summary>
	public static int RelatedTutorialId(int levelId) {
		return (levelId > 0 && levelId < worldStartLevelIds[5]) ? 0 : -1;
	}

	public static int GetFinalLevel() {
		return worldStartLevelIds[6] - 1;
	}

	public static int GetEnvironmentAudioIndex(int levelId) {
		if(levelId == ENDLESS_LEVEL) {
			return -1;
		}
		return environmentAudioIndexes[WorldOf(levelId)];
	}

	public static float GetEnvironmentAudioVolume(int levelId) {
		return environmentAudioVolumes[WorldOf(levelId)];
	}

	public static float GetEnvironmentAudioPitch(int levelId) {
		return environmentAudioPitches[WorldOf(levelId)];
	}

	public static bool GetCharacterDrawMode(int levelId) {
		return characterDrawModes[WorldOf(levelId)];
	}
}
