/*
 * Keeps one persistent audio object that owns an AudioListener and a looping background-music
 * source. Awake removes duplicate components, adds the listener and a child music source, and
 * keeps the object across scene loads. PlayBGM only records the requested clip, and Update swaps
 * it in on a later frame. Mute stores the level in NGUITools.soundVolume and copies it to the
 * music source and the global listener volume.
 */
using UnityEngine;

public class AudioController : MonoBehaviour {

	private AudioListener mListener;

	private GameObject _gameObject;
	private Transform _transform;

	private AudioSource bgmAudioSource;
	private bool shouldChangeBGM;
	private AudioClip bgm;

	public static AudioController Instance {
		get {
			return Singleton<AudioController>.Instance;
		}
	}

	/// <summary>
	/// Any nonzero NGUI volume reads as unmuted, while setting forces exactly 0 or 1; the null
	/// checks let it change NGUI even with no controller or source.
	/// </summary>
	public static bool Mute {
		get {

			return NGUITools.soundVolume == 0;
		}
		set {
			if(value) {
				NGUITools.soundVolume = 0;
				if(Instance != null && Instance.bgmAudioSource != null) {
					Instance.bgmAudioSource.volume = 0;
				}
				if(Instance != null && Instance.mListener != null) {
					AudioListener.volume = 0;
				}
			} else {
				NGUITools.soundVolume = 1;
				if(Instance != null && Instance.bgmAudioSource != null) {
					Instance.bgmAudioSource.volume = 1;
				}
				if(Instance != null && Instance.mListener != null) {
					AudioListener.volume = 1;
				}
			}
		}
	}

	public AudioClip BGM {
		get { return bgm; }
		private set {
			// Passing the clip that is already set leaves the flag clear, so the music does not
			// restart.
			if(bgm != value) {
				shouldChangeBGM = true;
				bgm = value;
			}
		}
	}

	void Awake() {
		if (Instance != this)
		{
			Destroy(this);
			return;
		}

		_gameObject = gameObject;
		mListener = _gameObject.AddComponent<AudioListener>();
		DontDestroyOnLoad(_gameObject);

		_transform = transform;

		InitBGMAudioSource();
	}

	private void InitBGMAudioSource() {
		var bgmResource = new GameObject("BGM Source");
		bgmAudioSource = bgmResource.AddComponent<AudioSource>();
		bgmAudioSource.transform.parent = transform;
		bgmAudioSource.loop = true;
		bgmAudioSource.volume = NGUITools.soundVolume;
	}

	public static void SetListenerPosition(Vector3 pos) {
		Instance._transform.position = pos;
	}

	public static void PlayBGM(AudioClip clip) {
		if(Instance.bgmAudioSource != null) {
			Instance.BGM = clip;
		}
	}

	void Update() {
		if(shouldChangeBGM && bgmAudioSource != null) {
			bgmAudioSource.Stop();
			bgmAudioSource.clip = BGM;
			bgmAudioSource.Play();
			shouldChangeBGM = false;
		}
	}
}
