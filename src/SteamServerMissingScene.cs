using UnityEngine;

public class SteamServerMissingScene : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{	
		// Any key press quits. Application.Quit does nothing inside the editor.
		if (Input.anyKeyDown) {
			Application.Quit();
		}
	}
}
