// Stand-in for Unity's ParticleSystem and the legacy ParticleEmitter, written from the scripts' calls: they hold their values and play state; nothing is simulated.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public float startLifetime = 5f;
		public float startSize = 1f;
		public float startSpeed = 5f;
		public float emissionRate = 10f;

		bool playing;

		public bool isPlaying { get { return playing; } }

		public void Play()
		{
			playing = true;
		}

		public void Stop()
		{
			playing = false;
		}

		// A burst of count particles; no particles are simulated here.
		public void Emit(int count)
		{
		}
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}
}
