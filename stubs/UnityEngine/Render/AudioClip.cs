// Stand-in for Unity's AudioClip, written from the scripts' calls: a clip with a length and a sample rate; no sound data.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		float clipLength;
		int clipFrequency;

		// The blank placeholder for a missing sound: the art is not in the repository.
		internal AudioClip(string name, float length, int frequency = 44100)
		{
			this.name = name;
			clipLength = length;
			clipFrequency = frequency;
		}

		public float length { get { return clipLength; } }

		public int frequency { get { return clipFrequency; } }

		public int samples { get { return (int)(clipLength * clipFrequency); } }
	}
}
