// Stand-in for Unity's WWW and AssetBundle, written from the scripts' calls.
// No downloads and no asset bundles here: a request is done at once with its error set.
using System;

namespace UnityEngine
{
	public sealed class WWW : IDisposable
	{
		public WWW(string url)
		{
			error = "WWW is not available: " + url;
		}

		public string error { get; private set; }
		public AssetBundle assetBundle { get { return null; } }
		public Texture2D texture { get { return null; } }

		public void Dispose() { }

		public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }
	}

	public sealed class AssetBundle : Object
	{
		AssetBundle() { }

		public Object mainAsset { get { return null; } }

		public void Unload(bool unloadAllLoadedObjects) { Object.Destroy(this); }
	}
}
