/*
 * Plays this object's wing animation to follow the sleep state of the StandOffDispenserScript
 * beside it: forward when it wakes, rewound when it sleeps; isWingOpen flips as each coroutine
 * starts, so later frames don't start it again.
 */
using UnityEngine;
using System.Collections;

public class DWS49WingAnime : Common {

	bool isWingOpen = false;
	StandOffDispenserScript script;
	// Use this for initialization
	void Start () {
		script = GetComponent<StandOffDispenserScript>();
	}
	
	// Update is called once per frame
	void Update () {
		// Runs only when the event-scene flag matches whether the object sits on the event layer.
		if (((EventSceneMode == false) && (gameObject.layer != EventLayerID)) || ((EventSceneMode == true) && (gameObject.layer == EventLayerID))) 
		{
			if (Time.timeScale == 0.0f) // ポーズ中 
				return;
			if (isWingOpen) 
			{
				if (script.IsSleeping) 
				{
					CoroutineManager.Start (WingClose());
				}
			}
			
			else {
				if (!script.IsSleeping) 
				{
					CoroutineManager.Start (WingOpen());
				}
			}
		}
	}
	
	IEnumerator WingOpen()
	{
		isWingOpen = true;
		GetComponent<Animation>().Play();
		yield return new WaitForSeconds(0.5f);
	}
		
	IEnumerator WingClose()
	{
		AnimationState state = GetComponent<Animation>()["DWS49WingAnime"];
		// A large negative speed runs the clip backward almost at once; the speed returns to 1
		// after the wait, so the next opening plays forward.
		state.speed = -100.0f;
		isWingOpen = false;
		GetComponent<Animation>().Play();
		yield return new WaitForSeconds(FieldScale);
		state.speed = 1.0f;
	}
}
