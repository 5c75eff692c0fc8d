using UnityEngine;

/// <summary>
/// One world's map: its level stars and the lines leading to them.
/// </summary>
public class CommonWorld : MonoBehaviour {
	/// <summary>
	/// Index: level id - the world's first level id.
	/// </summary>
	public GameObject[] levelStars;

	/// <summary>
	/// linkLines[i] leads to levelStars[i]; may be shorter or hold nulls.
	/// </summary>
	public GameObject[] linkLines;

	int startLevelId;

	/// <summary>
	/// Shows the stars of the levels below nextOpenLevel, and that level too unless a clear
	/// production will open it.
	/// </summary>
	public void DisplayPlayableLevel(int world, bool needClearProduction, bool calledFromCoroutine) {
		startLevelId = LevelSetting.GetWorldStartLevelId(world);
		int next = SaveManager.nextOpenLevel();
		for(int i = 0; i < levelStars.Length; i++) {
			int level = startLevelId + i;
			bool show = level < next || (level == next && !needClearProduction && !calledFromCoroutine);
			levelStars[i].SetActive(show);
			ShowLinkLine(i, show);
		}
	}

	void ShowLinkLine(int i, bool show) {
		if(i < linkLines.Length && linkLines[i] != null) {
			linkLines[i].SetActive(show);
		}
	}

	public void OpenNewLevelEffect(int levelId) {
		int i = levelId - startLevelId;
		if(i >= 0 && i < levelStars.Length) {
			levelStars[i].GetComponent<ParticleSystem>().Play();
		}
	}

	public void OpenNewLevel(int levelId, bool needLinkLine) {
		int i = levelId - startLevelId;
		if(i >= 0 && i < levelStars.Length) {
			levelStars[i].SetActive(true);
			if(needLinkLine) {
				ShowLinkLine(i, true);
			}
		}
	}
}
