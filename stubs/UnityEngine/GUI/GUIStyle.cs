// Stand-in for the engine's GUIStyle, GUIStyleState and RectOffset, written from the scripts' calls: plain values, nothing is drawn.
namespace UnityEngine
{
public class GUIStyleState
{
	public Color textColor = new Color(0f, 0f, 0f, 1f);

	// True for a style's focused state and for every copy made of it: a control drawn with such a
	// state as its normal look shows as focused (see GUIRecorder.EndFrame).
	internal bool focusLook;

	public GUIStyleState()
	{
	}

	internal GUIStyleState(GUIStyleState other)
	{
		textColor = other.textColor;
		focusLook = other.focusLook;
	}
}

public class RectOffset
{
	public int left;
	public int right;
	public int top;
	public int bottom;

	public RectOffset()
	{
	}

	public RectOffset(int left, int right, int top, int bottom)
	{
		this.left = left;
		this.right = right;
		this.top = top;
		this.bottom = bottom;
	}

	internal RectOffset Copy()
	{
		return new RectOffset(left, right, top, bottom);
	}
}

public class GUIStyle
{
	// The states are held by value: assigning one copies it, so a style never shares a state with
	// another style. A state in a focused slot is a focused look, and so is any copy made of it.
	GUIStyleState m_Normal = new GUIStyleState();
	GUIStyleState m_Hover = new GUIStyleState();
	GUIStyleState m_Active = new GUIStyleState();
	GUIStyleState m_Focused = new GUIStyleState { focusLook = true };
	GUIStyleState m_OnNormal = new GUIStyleState();
	GUIStyleState m_OnHover = new GUIStyleState();
	GUIStyleState m_OnActive = new GUIStyleState();
	GUIStyleState m_OnFocused = new GUIStyleState { focusLook = true };

	public Font font;
	public int fontSize;
	public FontStyle fontStyle;
	public TextAnchor alignment;
	public float fixedWidth;
	public float fixedHeight;
	public RectOffset overflow = new RectOffset();

	public GUIStyle()
	{
	}

	public GUIStyle(GUIStyle other)
	{
		m_Normal = new GUIStyleState(other.m_Normal);
		m_Hover = new GUIStyleState(other.m_Hover);
		m_Active = new GUIStyleState(other.m_Active);
		m_Focused = new GUIStyleState(other.m_Focused);
		m_OnNormal = new GUIStyleState(other.m_OnNormal);
		m_OnHover = new GUIStyleState(other.m_OnHover);
		m_OnActive = new GUIStyleState(other.m_OnActive);
		m_OnFocused = new GUIStyleState(other.m_OnFocused);
		font = other.font;
		fontSize = other.fontSize;
		fontStyle = other.fontStyle;
		alignment = other.alignment;
		fixedWidth = other.fixedWidth;
		fixedHeight = other.fixedHeight;
		overflow = other.overflow.Copy();
	}

	public GUIStyleState normal { get { return m_Normal; } set { m_Normal = new GUIStyleState(value); } }
	public GUIStyleState hover { get { return m_Hover; } set { m_Hover = new GUIStyleState(value); } }
	public GUIStyleState active { get { return m_Active; } set { m_Active = new GUIStyleState(value); } }
	public GUIStyleState focused { get { return m_Focused; } set { m_Focused = new GUIStyleState(value) { focusLook = true }; } }
	public GUIStyleState onNormal { get { return m_OnNormal; } set { m_OnNormal = new GUIStyleState(value); } }
	public GUIStyleState onHover { get { return m_OnHover; } set { m_OnHover = new GUIStyleState(value); } }
	public GUIStyleState onActive { get { return m_OnActive; } set { m_OnActive = new GUIStyleState(value); } }
	public GUIStyleState onFocused { get { return m_OnFocused; } set { m_OnFocused = new GUIStyleState(value) { focusLook = true }; } }
}
}
