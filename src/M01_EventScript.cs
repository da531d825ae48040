using System.Collections;

using UnityEngine;

public class M01_EventScript : ScriptFunction
{
	/// <summary>
	/// イベントカメラ１
	/// </summary>
	public EventCameraMan eventCamera1;
	
	/// <summary>
	/// カメラ２（アップ）
	/// </summary>
	public EventCameraMan eventCamera2;
	
	/// <summary>
	/// カメラ３（イベント終盤）
	/// </summary>
	public EventCameraMan eventCamera3;
	
	public GameObject enemys;
	
	public VoiceMessagePool voiceData;
	
	/// <summary>
	/// Seconds the first camera holds before the cut to camera 2.
	/// </summary>
	public float sceondComMargine = 4.0f;
	
	public override IEnumerator main ()
	{	
		//インビジブル状態で入場
		FadeIn (0.5f);
		
		yield return StartCoroutine (Common.WaitTime (sceondComMargine));
			
		FadeOut (1.0f);
		yield return StartCoroutine (Common.WaitTime (1.1f));
		FadeIn (0.7f);
		// camera1's parent is destroyed along with it before camera2 takes over.
		Destroy (eventCamera1.parent.gameObject);
		Destroy (eventCamera1.gameObject);
		eventCamera2.gameObject.SetActive (true);
		
		yield return StartCoroutine (Common.WaitTime (0.5f));
		float waitTime = 0.0f;
		// The wait after this line is 0.5 s shorter than the voice, so the next fade starts under
		// its end.
		waitTime = VoiceMessage (voiceData.GetVoiceMessageAtIndex (0));
		//吹き出し表示、音声再生
		yield return StartCoroutine (Common.WaitTime (waitTime - 0.5f));
		
		//イベントシーン2（妖精たち紹介）
		FadeOut (0.5f);
		yield return StartCoroutine (Common.WaitTime (0.5f));
		FadeIn (0.5f);
		enemys.SetActive (true);
		Destroy (eventCamera2.gameObject);
		eventCamera3.gameObject.SetActive (true);
		StartCoroutine (camera3ZoomOut ());
		
		waitTime = VoiceMessage (voiceData.GetVoiceMessageAtIndex (1));
		//吹き出し表示、音声再生
		yield return StartCoroutine (Common.WaitTime (waitTime));
		waitTime = VoiceMessage (voiceData.GetVoiceMessageAtIndex (2));
		//吹き出し表示、音声再生
		yield return StartCoroutine (Common.WaitTime (waitTime));
		
		//ゲーム開始
		
		FadeOut (1.0f);
		yield return StartCoroutine (Common.WaitTime (1.0f));

		ExitEventScene ();
	}
	
	/// <summary>
	/// シーン３ズーム
	/// </summary>
	/// <returns>
	/// The camera3ZoomOut.
	/// </returns>
	IEnumerator camera3ZoomOut ()
	{
		while (true) {
			// Eases length toward 30 by deltaTime * 0.3 of the gap each step; from 10 with
			// deltaTime 0.02 it moves to 10.12. The loop never ends on its own.
			this.eventCamera3.length = Mathf.Lerp (this.eventCamera3.length, 30, Time.deltaTime * 0.3f);
			yield return new WaitForFixedUpdate ();
		}
	}
}
