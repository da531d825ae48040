// Stand-in for the engine's GUILayout and GUILayoutOption, written from the scripts' calls: no layout is done; labels and buttons are recorded like GUI's.
namespace UnityEngine
{
public sealed class GUILayoutOption
{
	internal GUILayoutOption()
	{
	}
}

public static class GUILayout
{
	public static GUILayoutOption Width(float width)
	{
		return new GUILayoutOption();
	}

	public static void BeginHorizontal(params GUILayoutOption[] options)
	{
	}

	public static void EndHorizontal()
	{
	}

	public static void BeginVertical(params GUILayoutOption[] options)
	{
	}

	public static void EndVertical()
	{
	}

	public static void Space(float pixels)
	{
	}

	public static void Label(string text, params GUILayoutOption[] options)
	{
		GUIRecorder.Record(text, GUI.skin.label);
	}

	public static bool Button(string text, params GUILayoutOption[] options)
	{
		GUIRecorder.Record(text, GUI.skin.button);
		// This is never true here, whereas Unity returns true in the frame the button is clicked.
		return false;
	}

	public static int Toolbar(int selected, string[] texts, params GUILayoutOption[] options)
	{
		GUI.TakeControlName();
		return selected;
	}

	public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options)
	{
		GUI.TakeControlName();
		return value;
	}

	public static string TextField(string text, params GUILayoutOption[] options)
	{
		GUI.TakeControlName();
		// This returns the text unchanged, whereas Unity returns it with the user's edits.
		return text;
	}
}
}
