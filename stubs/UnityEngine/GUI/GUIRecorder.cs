// The text screen of the stand-in's IMGUI (no engine counterpart): per frame, the text of each label, button and box drawn, in draw order, with the focused one marked.
using System.Collections.Generic;

namespace UnityEngine
{
public static class GUIRecorder
{
	struct Entry
	{
		public string text;
		public string controlName;
		public bool focusLook;
	}

	static readonly List<Entry> s_Entries = new List<Entry>();
	static GUISkin s_DefaultSkin;
	static readonly Event s_Repaint = new Event { type = EventType.Repaint };

	public static string[] Lines { get; private set; } = new string[0];

	internal static GUISkin DefaultSkin
	{
		get {
			if (s_DefaultSkin == null) {
				s_DefaultSkin = ScriptableObject.CreateInstance<GUISkin>();
			}
			return s_DefaultSkin;
		}
	}

	internal static void BeginFrame()
	{
		s_Entries.Clear();
		GUI.ResetPass();
		Event.current = s_Repaint;
	}

	// A row is marked as focused when it is the control named by GUI.FocusControl (looked up at the
	// end of the frame, since the menus set the focus after drawing), or when it is drawn with a
	// style whose normal look is a focused look (the list menus mark their selected row that way).
	internal static void EndFrame()
	{
		Event.current = null;
		string focused = GUI.focusedControlName;
		string[] lines = new string[s_Entries.Count];
		for (int i = 0; i < lines.Length; i++) {
			Entry entry = s_Entries[i];
			bool mark = entry.focusLook || (focused != null && entry.controlName == focused);
			lines[i] = (mark ? "> " : "  ") + entry.text;
		}
		Lines = lines;
	}

	internal static void Record(string text, GUIStyle style)
	{
		string controlName = GUI.TakeControlName();
		if (string.IsNullOrEmpty(text)) {
			return;
		}
		s_Entries.Add(new Entry {
			text = text,
			controlName = controlName,
			focusLook = style.normal.focusLook
		});
	}

	public static void Reset()
	{
		s_Entries.Clear();
		Lines = new string[0];
		GUI.focusedControlName = null;
		s_DefaultSkin = null;
		GUI.ResetPass();
		Event.current = null;
	}
}
}
