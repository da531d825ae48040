namespace Gettext.VS {
    using System;
    using System.Linq;
    using System.Resources;
    using System.Runtime.CompilerServices;

    /// Strongly typed resource class for looking up localized strings.
    public class Strings {
        public const string ResourceName = "Strings";
        public const string ResourcePath = "System/Languages/";
        private static System.Collections.Generic.Dictionary<string, string> _dictionary;

        public Strings() {
        }

        public static bool LoadLanguage(string langname) {
            if (langname == null) {
                // LoadLanguage should not been called with null, but when loading process in game-start-up there may be such situation.
                UnityEngine.Debug.Log("[TextManager] loading default language.");
                return false;
            }
            UnityEngine.Debug.Log("Lang = " + langname);
            // The path is relative to a Resources folder, for example "System/Languages/" +
            // langname + "/Strings", with no file extension.
            string Lang_path = ResourcePath + langname + "/" + ResourceName;
            UnityEngine.Object obj = UnityEngine.Resources.Load(Lang_path);
            UnityEngine.TextAsset text = obj as UnityEngine.TextAsset;
            var stream = new System.IO.MemoryStream(text.bytes);
            var reader = new ResourceReader(stream);
            // Each resource entry's key and value go through ToString; a repeated key makes
            // Dictionary.Add throw, and the previous dictionary stays in place.
            _dictionary = reader.Cast<System.Collections.DictionaryEntry>().Aggregate(new System.Collections.Generic.Dictionary<string, string>(), (d, e) => { d.Add(e.Key.ToString(), e.Value.ToString()); return d; });
            reader.Close();
            return true;
        }

        public static string T(string key) {
            // To see resource in .po or .cs files, use T("key") instead of Strings.key .
               // This function returns resource value from resource key.  If resource are not specified in po, po.cs, return original key as fallback.
            string value = key;
            // Before any language has loaded, every key comes back unchanged and no warning is
            // logged.
            if (_dictionary != null) {
                if (_dictionary.ContainsKey(key)) {
                    _dictionary.TryGetValue(key, out value);
                }
                else {
                    UnityEngine.Debug.LogWarning("Gettext key not found:" + key + "");
                }
            }
            // An entry that exists but holds an empty value falls back to the key as well, so
            // callers never receive an empty string.
            if (String.IsNullOrEmpty(value)) {
                return key;
            }
            return value;
        }
    }
}
