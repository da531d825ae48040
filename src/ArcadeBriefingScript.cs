/*
 * Waits each fixed step until the menu disables itself on a choice, then loads nextSceneName
 * through LoadSceneHanger.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Arcadeイントロ（選択）
/// </summary>
public class ArcadeBriefingScript : ScriptFunction {
	public string nextSceneName;
	public ArcadeBriefingMenu menu;

	public override IEnumerator main(){
		menu = GetComponent<ArcadeBriefingMenu>();
		
		//メニュー選択
		while(menu.enabled){
			yield return new WaitForFixedUpdate ();
		}
		StartCoroutine(LoadSceneHanger("", nextSceneName));
		yield return new WaitForFixedUpdate ();
	}
}
