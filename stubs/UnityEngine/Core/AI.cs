// Stand-in for Unity's UnityEngine.AI namespace, written from the scripts' calls (one `using`, nothing used).
namespace UnityEngine.AI
{
	internal static class NavMeshNamespace { }
}
