using UnityEngine;

/// <summary>
/// Carries the chosen world and level from the menu into the level scene. Kept across scenes.
/// </summary>
public class GlobalManager : MonoBehaviour {
	static GlobalManager _instance;
	public static GlobalManager instance {
		get {
			if(_instance == null) {
				_instance = FindObjectOfType(typeof(GlobalManager)) as GlobalManager;
				if(_instance == null) {
					_instance = new GameObject("GlobalManager").AddComponent<GlobalManager>();
				}
			}
			return _instance;
		}
	}

	static GameObject obj;

	public int worldId;
	public int levelId = -1;
	public bool isExtraMode;

	void Awake() {
		// The first one survives scene loads; later copies destroy themselves.
		if(!obj) {
			obj = gameObject;
			_instance = this;
			DontDestroyOnLoad(gameObject);
		} else if(gameObject != obj) {
			Destroy(gameObject);
		}
	}
}
