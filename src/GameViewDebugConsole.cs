/*
 * Holds a single console component, found in the loaded scene or created on first access to
 * Instance and then kept across scene loads. Alongside it sit a LogData type pairing a text with a
 * colour and a title-keyed table of such entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameViewDebugConsole : MonoBehaviour
{
    public const float titleWidthRate = 0.1f;
    public const int fontSize = 10;
    private static GameViewDebugConsole _Instance;

    public static GameViewDebugConsole Instance
    {
        get {
            // A component already present in the scene is preferred over creating a new
            // GameObject.
            if (_Instance == null)
            {
                _Instance = FindObjectOfType (typeof(GameViewDebugConsole)) as GameViewDebugConsole;
                if (_Instance == null)
                {
                    _Instance = new GameObject ("GameViewDebugConsole").AddComponent<GameViewDebugConsole> ();
                }
                DontDestroyOnLoad (_Instance);
            }
            return _Instance;
        }
    }

    public GUIStyle style;

    public struct LogData
    {
        public string text;
        public Color color;

        public LogData (string text)
        {
            this.text = text;
            this.color = Color.white;
        }

        public LogData (string text, Color color)
        {
            this.text = text;
            this.color = color;
        }
    }

    Dictionary<string, LogData> titleLogDataTable = new Dictionary<string, LogData> ();

    public static void Log (string title, string text)
    {
    }

    public static void Log (string title, string text, Color color)
    {
    }

    public static void Clear ()
    {
    }
}
