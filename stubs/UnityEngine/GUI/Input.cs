// Stand-in for the engine's Input, written from the scripts' calls: a per-frame key, mouse and named-axis state and the plugged-in pads, set by the driver.
using System.Collections.Generic;

namespace UnityEngine
{
public static class Input
{
	const int MouseButtonCount = 20;

	// What the driver holds now; the frame loop takes a snapshot of it at the start of each frame.
	static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();
	static readonly bool[] heldMouse = new bool[MouseButtonCount];
	static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
	static string[] joystickNames = new string[0];

	// This frame's state.
	static readonly HashSet<KeyCode> frameKeys = new HashSet<KeyCode>();
	static readonly HashSet<KeyCode> downKeys = new HashSet<KeyCode>();
	static readonly HashSet<KeyCode> upKeys = new HashSet<KeyCode>();
	static readonly bool[] frameMouse = new bool[MouseButtonCount];
	static readonly bool[] downMouse = new bool[MouseButtonCount];
	static readonly bool[] upMouse = new bool[MouseButtonCount];
	static readonly Dictionary<string, float> frameAxes = new Dictionary<string, float>();

	// The held state seen by the last frame, against which the next frame's down and up are found.
	// ResetInputAxes leaves it alone, so a key still held after a reset does not go down again.
	static readonly HashSet<KeyCode> lastKeys = new HashSet<KeyCode>();
	static readonly bool[] lastMouse = new bool[MouseButtonCount];

	public static Vector3 mousePosition { get; set; }

	internal static void BeginFrame()
	{
		frameKeys.Clear();
		frameKeys.UnionWith(heldKeys);
		downKeys.Clear();
		upKeys.Clear();
		foreach (KeyCode key in frameKeys) {
			if (!lastKeys.Contains(key)) {
				downKeys.Add(key);
			}
		}
		foreach (KeyCode key in lastKeys) {
			if (!frameKeys.Contains(key)) {
				upKeys.Add(key);
			}
		}
		lastKeys.Clear();
		lastKeys.UnionWith(frameKeys);

		for (int i = 0; i < MouseButtonCount; i++) {
			frameMouse[i] = heldMouse[i];
			downMouse[i] = heldMouse[i] && !lastMouse[i];
			upMouse[i] = !heldMouse[i] && lastMouse[i];
			lastMouse[i] = heldMouse[i];
		}

		frameAxes.Clear();
		foreach (KeyValuePair<string, float> axis in axes) {
			frameAxes[axis.Key] = axis.Value;
		}
	}

	public static void SetKey(KeyCode key, bool held)
	{
		if (held) {
			heldKeys.Add(key);
		} else {
			heldKeys.Remove(key);
		}
	}

	public static void SetMouseButton(int button, bool held)
	{
		heldMouse[button] = held;
	}

	public static void SetAxis(string name, float value)
	{
		axes[name] = value;
	}

	// The pads the driver has plugged in, by name, in the order they are numbered.
	public static void SetJoystickNames(params string[] names)
	{
		joystickNames = (string[])names.Clone();
	}

	public static void Reset()
	{
		joystickNames = new string[0];
		heldKeys.Clear();
		frameKeys.Clear();
		downKeys.Clear();
		upKeys.Clear();
		lastKeys.Clear();
		System.Array.Clear(heldMouse, 0, MouseButtonCount);
		System.Array.Clear(frameMouse, 0, MouseButtonCount);
		System.Array.Clear(downMouse, 0, MouseButtonCount);
		System.Array.Clear(upMouse, 0, MouseButtonCount);
		System.Array.Clear(lastMouse, 0, MouseButtonCount);
		axes.Clear();
		frameAxes.Clear();
		mousePosition = Vector3.zero;
	}

	public static bool GetKey(KeyCode key)
	{
		return frameKeys.Contains(key);
	}

	public static bool GetKeyDown(KeyCode key)
	{
		return downKeys.Contains(key);
	}

	public static bool GetKeyUp(KeyCode key)
	{
		return upKeys.Contains(key);
	}

	public static bool GetMouseButton(int button)
	{
		return button >= 0 && button < MouseButtonCount && frameMouse[button];
	}

	public static bool GetMouseButtonDown(int button)
	{
		return button >= 0 && button < MouseButtonCount && downMouse[button];
	}

	public static bool GetMouseButtonUp(int button)
	{
		return button >= 0 && button < MouseButtonCount && upMouse[button];
	}

	// Axes not set by the driver read 0.
	public static float GetAxis(string axisName)
	{
		float value;
		return frameAxes.TryGetValue(axisName, out value) ? value : 0f;
	}

	public static float GetAxisRaw(string axisName)
	{
		return GetAxis(axisName);
	}

	public static string[] GetJoystickNames()
	{
		return (string[])joystickNames.Clone();
	}

	public static bool anyKeyDown
	{
		get { return downKeys.Count > 0 || System.Array.IndexOf(downMouse, true) >= 0; }
	}

	// Everything reads as released and every axis as 0 for the rest of this frame.
	public static void ResetInputAxes()
	{
		frameKeys.Clear();
		downKeys.Clear();
		upKeys.Clear();
		System.Array.Clear(frameMouse, 0, MouseButtonCount);
		System.Array.Clear(downMouse, 0, MouseButtonCount);
		System.Array.Clear(upMouse, 0, MouseButtonCount);
		frameAxes.Clear();
	}
}
}
