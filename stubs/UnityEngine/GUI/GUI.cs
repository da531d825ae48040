// Stand-in for the engine's GUI, written from the scripts' calls: nothing is drawn; labels, buttons and boxes are recorded (GUIRecorder), buttons answer no click, sliders return their value.
namespace UnityEngine
{
public static class GUI
{
	static GUISkin s_Skin;
	static string s_NextControlName;

	// The name given to GUI.FocusControl; it keeps the focus from frame to frame until changed.
	internal static string focusedControlName;

	public static Color color = new Color(1f, 1f, 1f, 1f);
	public static int depth;
	public static string tooltip = "";

	// Assigning null (a skin asset that did not load) means the default skin.
	public static GUISkin skin
	{
		get {
			if (s_Skin == null) {
				s_Skin = GUIRecorder.DefaultSkin;
			}
			return s_Skin;
		}
		set { s_Skin = value; }
	}

	// The state a new OnGUI pass starts from.
	internal static void ResetPass()
	{
		s_Skin = null;
		s_NextControlName = null;
		color = new Color(1f, 1f, 1f, 1f);
		depth = 0;
		tooltip = "";
	}

	// The name set by SetNextControlName goes to the next control drawn.
	internal static string TakeControlName()
	{
		string name = s_NextControlName;
		s_NextControlName = null;
		return name;
	}

	public static void SetNextControlName(string name)
	{
		s_NextControlName = name;
	}

	public static void FocusControl(string name)
	{
		focusedControlName = string.IsNullOrEmpty(name) ? null : name;
	}

	public static void Label(Rect position, string text)
	{
		GUIRecorder.Record(text, skin.label);
	}

	public static void Label(Rect position, Texture image)
	{
		TakeControlName();
	}

	public static void Label(Rect position, GUIContent content)
	{
		GUIRecorder.Record(content.text, skin.label);
	}

	public static void Box(Rect position, string text)
	{
		GUIRecorder.Record(text, skin.box);
	}

	public static void Box(Rect position, string text, GUIStyle style)
	{
		GUIRecorder.Record(text, style);
	}

	public static bool Button(Rect position, string text)
	{
		GUIRecorder.Record(text, skin.button);
		return false;
	}

	public static bool Button(Rect position, GUIContent content)
	{
		GUIRecorder.Record(content.text, skin.button);
		return false;
	}

	public static bool Button(Rect position, GUIContent content, GUIStyle style)
	{
		GUIRecorder.Record(content.text, style);
		return false;
	}

	public static void DrawTexture(Rect position, Texture image)
	{
	}

	public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
	{
	}

	public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
	{
		TakeControlName();
		return value;
	}

	public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
	{
		return scrollPosition;
	}

	public static void EndScrollView()
	{
	}
}
}
