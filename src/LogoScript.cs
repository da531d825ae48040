/*
 * Draws the logo texture at a left, center or right screen anchor on each GUI pass. Its alpha
 * rises from 0 to 1 between fadeInStartTime and fadeInEndTime, counted in seconds since the level
 * loaded.
 */
using UnityEngine;

public class LogoScript :Common {
	
	public Texture logo;
	public float size;
	public Vector2 spase;

	public LogoBasePosEnum LogoBasePos = LogoBasePosEnum.Right;

	public enum LogoBasePosEnum{Left,Center,Right};

	public float fadeInStartTime = 1.0f;
	public float fadeInEndTime = 3.0f;
	
	void OnGUI () {
		// Example: with a start of 1, an end of 3 and 2 s after load, the alpha is (2-1)/(3-1) =
		// 0.5. Clamp01 holds it at 0 before the start and at 1 after the end.
		GUI.color = new Color(1.0f,1.0f,1.0f,Mathf.Clamp01((Time.timeSinceLevelLoad-fadeInStartTime)/(fadeInEndTime-fadeInStartTime)));

		if(LogoBasePos == LogoBasePosEnum.Right){
			GUI.Label(RectRightUp(size+spase.x,spase.y,size,size),logo);
		}else if(LogoBasePos == LogoBasePosEnum.Left){
			GUI.Label(RectLeftUp(size+spase.x,spase.y,size,size),logo);
		}else if(LogoBasePos == LogoBasePosEnum.Center){
			GUI.Label(RectCenter(size+spase.x,spase.y,size,size),logo);
		}
	}
}
