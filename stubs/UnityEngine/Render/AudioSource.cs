// Stand-in for Unity's AudioSource, written from the scripts' calls: holds its values and keeps the play position on the simulated clock.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool playOnAwake = true;
		public float maxDistance = 500f;
		public float dopplerLevel = 1f;
		public int priority = 128;

		bool playing;
		float startTime;
		float oneShotEnd = float.NegativeInfinity;

		// Audio runs on the unscaled clock: a paused game (timeScale 0) does not stop sounds.
		static float Now { get { return Time.realtimeSinceStartup; } }

		public void Play()
		{
			PlayDelayed(0f);
		}

		public void PlayDelayed(float delay)
		{
			playing = true;
			startTime = Now + delay;
		}

		public void Stop()
		{
			playing = false;
			oneShotEnd = float.NegativeInfinity;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip == null)
				return;
			oneShotEnd = Mathf.Max(oneShotEnd, Now + clip.length / Mathf.Abs(pitch));
		}

		// True from Play until Stop; a clip that does not loop ends by itself once its length has played.
		public bool isPlaying
		{
			get
			{
				if (Now < oneShotEnd)
					return true;
				if (!playing)
					return false;
				if (clip != null && !loop && Now >= startTime + clip.length / Mathf.Abs(pitch))
					playing = false;
				return playing;
			}
		}

		// The play position in seconds of the clip, wrapping for a looping clip.
		float position
		{
			get
			{
				if (!isPlaying || clip == null || clip.length <= 0f)
					return 0f;
				float t = Mathf.Max(0f, Now - startTime) * Mathf.Abs(pitch);
				return loop ? t % clip.length : Mathf.Min(t, clip.length);
			}
		}

		public int timeSamples
		{
			get { return clip == null ? 0 : (int)(position * clip.frequency); }
		}

		// A temporary object that plays the clip at a point and is destroyed when it has played.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource source = go.AddComponent<AudioSource>();
			source.clip = clip;
			source.Play();
			Object.Destroy(go, clip != null ? clip.length : 0f);
		}
	}
}
