/*
 * Keeps a window from being narrower than 3:2: a checker made at startup survives scene loads and,
 * after each frame, widens a too-narrow window to fit the monitor.
 */
using UnityEngine;

public class ScreenResizeChecker : MonoBehaviour {

	private const float minimunScreenAspectRate = 3f/2f; // 3:2

	public ScreenResizeChecker () {}

	[RuntimeInitializeOnLoadMethod]
	static void Init () {
		// Runs once at load, so no scene needs to hold the checker.
		GameObject gameObject = new GameObject("ScreenResizeChecker", typeof(ScreenResizeChecker));
		DontDestroyOnLoad(gameObject);
	}

	void LateUpdate () {
		if (Screen.fullScreen) {
			return;
		}
		// The float cast avoids integer division; 1000x800 gives 1.25, so the target becomes
		// 1200x800.
		if((float)Screen.width / Screen.height < minimunScreenAspectRate) {
			Vector2 resolution = new Vector2 (Screen.height * minimunScreenAspectRate, Screen.height);
			if (resolution.x > Screen.currentResolution.width) {
				// If 1200 exceeds an 1100-wide monitor, the size becomes 1100x733.
				resolution = new Vector2 (Screen.currentResolution.width, Screen.currentResolution.width / minimunScreenAspectRate);
			} else if (resolution.y > Screen.currentResolution.height) {
				resolution = new Vector2 (Screen.currentResolution.height * minimunScreenAspectRate, Screen.currentResolution.height);
			}
			// Width is rounded up so the result is never a pixel short of 3:2.
			Screen.SetResolution (Mathf.CeilToInt (resolution.x), (int)resolution.y, Screen.fullScreen);
		}
	}

}
