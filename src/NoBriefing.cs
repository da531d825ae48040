using UnityEngine;
using System.Collections;

//ブリーフィングを行わずハンガーに移動する処理を行う
public class NoBriefing : ScriptFunction {
	
	public string nextSceneName;
	
	//Main function. Called from anothor script.
	public override IEnumerator main ()
	{
		StartCoroutine(LoadSceneHanger(string.Empty,nextSceneName));
		yield return new WaitForFixedUpdate();
	}
}
