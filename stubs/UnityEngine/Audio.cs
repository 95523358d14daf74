// Stand-in for Unity's audio: nothing is heard; an AudioSource plays for its clip's length
// (forever when looping) in game time.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		float startTime = float.NaN;

		public bool isPlaying
		{
			get { return !float.IsNaN(startTime) && clip != null && (loop || Time.time - startTime < clip.length); }
		}

		public void Play()
		{
			startTime = clip != null ? Time.time : float.NaN;
		}

		public void Stop()
		{
			startTime = float.NaN;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
		{
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
	}
}
