// Stand-in for Unity's Resources and TextAsset, written from the scripts' calls.
// Assets are files under <build output>/Resources: .txt/.bytes/.resources are TextAssets, .prefab and .asset JSON.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;

		internal TextAsset(byte[] bytes) { m_Bytes = bytes; }

		public byte[] bytes { get { return (byte[])m_Bytes.Clone(); } }

		public string text
		{
			get
			{
				string s = Encoding.UTF8.GetString(m_Bytes);
				return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
			}
		}

		public override string ToString() { return text; }
	}

	public static class Resources
	{
		static readonly string[] s_Extensions = { ".prefab", ".asset", ".txt", ".bytes", ".resources" };
		// By file: the same object for repeated loads of the same path.
		static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

		internal static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			foreach (string ext in s_Extensions)
			{
				Object o = LoadFile(Path.Combine(Root, path + ext));
				if (o != null && systemTypeInstance.IsInstanceOfType(o)) return o;
			}
			return null;
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			List<T> found = new List<T>();
			string dir = Path.Combine(Root, path);
			// A path that names a single asset rather than a folder gives an empty array here,
			// unlike Unity, which returns that asset.
			if (!Directory.Exists(dir)) return found.ToArray();
			List<string> files = new List<string>(Directory.GetFiles(dir, "*", SearchOption.AllDirectories));
			files.Sort(StringComparer.Ordinal);
			foreach (string file in files)
			{
				if (Array.IndexOf(s_Extensions, Path.GetExtension(file)) < 0) continue;
				T o = LoadFile(file) as T;
				if (o != null) found.Add(o);
			}
			return found.ToArray();
		}

		// Scene objects of that type, inactive ones too.
		public static T[] FindObjectsOfTypeAll<T>() where T : Object
		{
			// Unity's version also returns loaded assets such as prefabs and materials; this stub
			// returns only what Engine.FindObjects gives for the type.
			List<Object> found = Engine.FindObjects(typeof(T), true);
			T[] arr = new T[found.Count];
			for (int i = 0; i < arr.Length; i++) arr[i] = (T)found[i];
			return arr;
		}

		static Object LoadFile(string file)
		{
			Object o;
			if (s_Cache.TryGetValue(file, out o))
			{
				if (o == null) s_Cache.Remove(file);
				else return o;
			}
			if (!File.Exists(file)) return null;
			string name = Path.GetFileNameWithoutExtension(file);
			switch (Path.GetExtension(file))
			{
				case ".prefab":
					o = PrefabReader.ReadPrefab(File.ReadAllText(file), name, go => s_Cache[file] = go);
					break;
				case ".asset":
					o = PrefabReader.ReadAsset(File.ReadAllText(file), name, so => s_Cache[file] = so);
					break;
				default:
					o = new TextAsset(File.ReadAllBytes(file));
					o.name = name;
					break;
			}
			s_Cache[file] = o;
			return o;
		}

		internal static void Reset() { s_Cache.Clear(); }
	}
}
