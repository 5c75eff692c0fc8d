using UnityEngine;

/// <summary>
/// Plays BGM, sound effects and the environment sound. Kept across scenes; the first one wins.
/// </summary>
public class AudioManager : MonoBehaviour {
	static AudioManager _instance;
	public static AudioManager instance {
		get {
			if(_instance == null) {
				_instance = FindObjectOfType(typeof(AudioManager)) as AudioManager;
			}
			return _instance;
		}
	}

	public enum SeName { BUBL = 16 }

	public AudioClip[] bgmClips;
	public AudioClip[] seClips;
	public AudioClip[] environmentClips;

	/// <summary>
	/// Index of the BGM playing, -1 none.
	/// </summary>
	public int currentBgm = -1;

	AudioSource bgmSource;
	AudioSource seSource;
	AudioSource environmentSource;
	int lastBgm = -1;
	float lastBgmVolume = 1f;
	float lastBgmPitch = 1f;
	bool fadingOut;

	static GameObject obj;

	void Awake() {
		if(!obj) {
			obj = gameObject;
			_instance = this;
			DontDestroyOnLoad(gameObject);
		} else if(gameObject != obj) {
			Destroy(gameObject);
			return;
		}
		bgmSource = gameObject.AddComponent<AudioSource>();
		bgmSource.loop = true;
		seSource = gameObject.AddComponent<AudioSource>();
		environmentSource = gameObject.AddComponent<AudioSource>();
		environmentSource.loop = true;
	}

	void Update() {
		if(!fadingOut) {
			return;
		}
		// Down from the BGM's volume to 0 in 1 s.
		bgmSource.volume = Mathf.MoveTowards(bgmSource.volume, 0f, lastBgmVolume * Time.deltaTime);
		if(bgmSource.volume <= 0f) {
			StopBgm();
		}
	}

	/// <summary>
	/// Returns false (nothing played) when there is no clip at index.
	/// </summary>
	bool Play(AudioSource source, AudioClip[] clips, int index, float volume, float pitch) {
		if(clips == null || index < 0 || index >= clips.Length) {
			return false;
		}
		source.clip = clips[index];
		source.volume = volume;
		source.pitch = pitch;
		source.Play();
		return true;
	}

	public void PlayBgm(int index, float volume = 1f, float pitch = 1f) {
		fadingOut = false;
		if(Play(bgmSource, bgmClips, index, volume, pitch)) {
			currentBgm = lastBgm = index;
			lastBgmVolume = volume;
			lastBgmPitch = pitch;
		}
	}

	public void PlaySE(int index) {
		PlaySE(index, 0, 1f, 1f);
	}

	/// <summary>
	/// The second argument is not used (0 at every call).
	/// </summary>
	public void PlaySE(int index, int unused, float volume, float pitch) {
		if(seClips == null || index < 0 || index >= seClips.Length) {
			return;
		}
		seSource.pitch = pitch;
		seSource.PlayOneShot(seClips[index], volume);
	}

	public void PlaySE(SeName name) {
		PlaySE((int)name);
	}

	public void PlayEnvironmentSound(int index, float volume, float pitch) {
		Play(environmentSource, environmentClips, index, volume, pitch);
	}

	public void StopBgm() {
		fadingOut = false;
		bgmSource.Stop();
		currentBgm = -1;
	}

	/// <summary>
	/// Plays the last BGM again.
	/// </summary>
	public void RestartBgm() {
		PlayBgm(lastBgm, lastBgmVolume, lastBgmPitch);
	}

	public void StopWindSound() {
		environmentSource.Stop();
	}

	public void StopAllSound() {
		StopBgm();
		StopWindSound();
		seSource.Stop();
	}

	public void FadeoutBGM() {
		fadingOut = true;
	}
}
