// Stand-in for Unity's AudioListener, written from the scripts' calls: only its enabled flag is used.
namespace UnityEngine
{
	public class AudioListener : Behaviour
	{
	}
}
