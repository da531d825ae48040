/*
 * Keeps one persistent object that owns the game's system sound effects, two background-music
 * slots and a full-screen fade overlay, all reached through static members so any script can call
 * them. Awake loads the clips and texture if they are unset, builds an intro source and a looping
 * source for each slot plus one source per effect, and starts a coroutine that samples the frame
 * rate. Update then runs whichever mode the static flags select: fading out the current slot,
 * crossfading between slots, or normal playback that chains the intro into the loop and reapplies
 * the volume setting. OnGUI draws the overlay when its alpha is nonzero and an outlined frame-rate
 * label when enabled. The static play calls need Awake to have run first, since the sources are
 * created there.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

public class SystemManager : Common {

	public static AudioClip DecisionSE;
	public static AudioClip SelectSE;
	public static AudioClip CancelSE;
	public static AudioClip ErrorSE;

	public static GameObject DecisionSEMaker;
	public static GameObject SelectSEMaker;
	public static GameObject CancelSEMaker;
	public static GameObject ErrorSEMaker;

	/// <summary>
	/// Slot (0 or 1) treated as current; calls without an explicit id use it, and a finished
	/// crossfade in Update flips it.
	/// </summary>
	public static int CurrentBGMPlayerID = 0;
	/// <summary>
	/// Index i in both arrays forms slot i: the intro source plays once, the loop source repeats.
	/// </summary>
	public static GameObject[] BgmPlayerIntro = new GameObject[2];
	public static GameObject[] BgmPlayerLoop = new GameObject[2];

	public static Texture FadeInOutPlane;
	/// <summary>
	/// OnGUI draws the black overlay with this alpha; at exactly 0 nothing is drawn.
	/// </summary>
	public static float FadeInOutAlpha = 0.0f;
	
	private float currentFPS;
	/// <summary>
	/// With CrossFadeBGMFlag this picks Update's mode, and fade-out is checked first; the PlayBGM
	/// overloads that take a clip clear both flags.
	/// </summary>
	private static bool FadeBGMFlag = false;
	private static bool CrossFadeBGMFlag = false;
	private Stopwatch stopwatch = new Stopwatch();

	/// <summary>
	/// Clip and texture loads are skipped when already set, but the source objects are created anew
	/// on each Awake and replace the static references.
	/// </summary>
	void Awake () {
		DontDestroyOnLoad(gameObject);

		if(FadeInOutPlane == null) {
			FadeInOutPlane = Resources.Load("System/HUDSystem/FadeInOut") as Texture;
		}

		if(DecisionSE == null) {
			DecisionSE = Resources.Load("System/SystemSound/Decision") as AudioClip;
		}
		if(SelectSE == null) {
			SelectSE = Resources.Load("System/SystemSound/Select") as AudioClip;
		}
		if(CancelSE == null) {
			CancelSE = Resources.Load("System/SystemSound/Cancel") as AudioClip;
		}
		if(ErrorSE == null) {
			ErrorSE = Resources.Load("System/SystemSound/Error") as AudioClip;
		}

		for(int i = 0; i < BgmPlayerIntro.Length; i++) {
			BgmPlayerIntro[i] = new GameObject();
			BgmPlayerIntro[i].name = "BGM" + i + " Intro";
			BgmPlayerIntro[i].transform.parent = transform;
			BgmPlayerIntro[i].AddComponent<AudioSource>();
			BgmPlayerIntro[i].GetComponent<AudioSource>().playOnAwake = false;
			BgmPlayerIntro[i].GetComponent<AudioSource>().volume = MyAccount.volumeBGM * MasterVolumeBGM;
			BgmPlayerIntro[i].GetComponent<AudioSource>().loop = false;

			BgmPlayerLoop[i] = new GameObject();
			BgmPlayerLoop[i].name = "BGM" + i + " Loop";
			BgmPlayerLoop[i].transform.parent = transform;
			BgmPlayerLoop[i].AddComponent<AudioSource>();
			BgmPlayerLoop[i].GetComponent<AudioSource>().playOnAwake = false;
			BgmPlayerLoop[i].GetComponent<AudioSource>().volume = MyAccount.volumeBGM * MasterVolumeBGM;
			BgmPlayerLoop[i].GetComponent<AudioSource>().loop = true;
		}
		
		// Each effect source keeps its clip for good, so the PlayXxxSE methods only need to call
		// Play.
		DecisionSEMaker = new GameObject();
		DecisionSEMaker.transform.parent = transform;
		DecisionSEMaker.AddComponent<AudioSource>();
		DecisionSEMaker.GetComponent<AudioSource>().clip = DecisionSE;
		DecisionSEMaker.GetComponent<AudioSource>().volume = MyAccount.volumeSE * MasterVolumeSE;
		
		SelectSEMaker = new GameObject();
		SelectSEMaker.transform.parent = transform;
		SelectSEMaker.AddComponent<AudioSource>();
		SelectSEMaker.GetComponent<AudioSource>().clip = SelectSE;
		SelectSEMaker.GetComponent<AudioSource>().volume = MyAccount.volumeSE * MasterVolumeSE;
		
		CancelSEMaker = new GameObject();
		CancelSEMaker.transform.parent = transform;
		CancelSEMaker.AddComponent<AudioSource>();
		CancelSEMaker.GetComponent<AudioSource>().clip = CancelSE;
		CancelSEMaker.GetComponent<AudioSource>().volume = MyAccount.volumeSE * MasterVolumeSE;
		
		ErrorSEMaker = new GameObject();
		ErrorSEMaker.transform.parent = transform;
		ErrorSEMaker.AddComponent<AudioSource>();
		ErrorSEMaker.GetComponent<AudioSource>().clip = ErrorSE;
		ErrorSEMaker.GetComponent<AudioSource>().volume = MyAccount.volumeSE * MasterVolumeSE;

		StartCoroutine(CheackFPS());
	}
	
	//BGMの毎フレーム再生、SEの音量更新
	void Update () {
		//BGMの毎フレーム再生
		if(FadeBGMFlag) {
			//フェードアウト中
			BgmPlayerIntro[CurrentBGMPlayerID].GetComponent<AudioSource>().volume = Mathf.Lerp(BgmPlayerIntro[CurrentBGMPlayerID].GetComponent<AudioSource>().volume, 0.0f, 0.01f);
			BgmPlayerLoop[CurrentBGMPlayerID].GetComponent<AudioSource>().volume = Mathf.Lerp(BgmPlayerLoop[CurrentBGMPlayerID].GetComponent<AudioSource>().volume, 0.0f, 0.01f);
			//フェードアウト終了
			if(BgmPlayerIntro[CurrentBGMPlayerID].GetComponent<AudioSource>().volume < 0.05f
				|| BgmPlayerLoop[CurrentBGMPlayerID].GetComponent<AudioSource>().volume < 0.05f) {
				FadeBGMFlag = false;
				StopBGM();
			}
		} else if(CrossFadeBGMFlag) {
			// The incoming slot is held at target minus the outgoing volume, so the pair sums to
			// the target: with target 0.8 and outgoing 0.6, incoming is 0.2.
			if(CurrentBGMPlayerID == 0) {
				BgmPlayerIntro[0].GetComponent<AudioSource>().volume = Mathf.Lerp(BgmPlayerIntro[0].GetComponent<AudioSource>().volume, 0.0f, 0.01f);
				BgmPlayerLoop[0].GetComponent<AudioSource>().volume = Mathf.Lerp(BgmPlayerLoop[0].GetComponent<AudioSource>().volume, 0.0f, 0.01f);
				BgmPlayerIntro[1].GetComponent<AudioSource>().volume = MyAccount.volumeBGM * MasterVolumeBGM - BgmPlayerIntro[0].GetComponent<AudioSource>().volume;
				BgmPlayerLoop[1].GetComponent<AudioSource>().volume = MyAccount.volumeBGM * MasterVolumeBGM - BgmPlayerLoop[0].GetComponent<AudioSource>().volume;
			}
			if(CurrentBGMPlayerID == 1) {
				BgmPlayerIntro[1].GetComponent<AudioSource>().volume = Mathf.Lerp(BgmPlayerIntro[1].GetComponent<AudioSource>().volume, 0.0f, 0.01f);
				BgmPlayerLoop[1].GetComponent<AudioSource>().volume = Mathf.Lerp(BgmPlayerLoop[1].GetComponent<AudioSource>().volume, 0.0f, 0.01f);
				BgmPlayerIntro[0].GetComponent<AudioSource>().volume = MyAccount.volumeBGM * MasterVolumeBGM - BgmPlayerIntro[1].GetComponent<AudioSource>().volume;
				BgmPlayerLoop[0].GetComponent<AudioSource>().volume = MyAccount.volumeBGM * MasterVolumeBGM - BgmPlayerLoop[1].GetComponent<AudioSource>().volume;
			}
			//フェードクロス終了
			if(BgmPlayerIntro[CurrentBGMPlayerID].GetComponent<AudioSource>().volume < 0.05f
				|| BgmPlayerLoop[CurrentBGMPlayerID].GetComponent<AudioSource>().volume < 0.05f) {
				CrossFadeBGMFlag = false;
				if(CurrentBGMPlayerID == 0) {
					CurrentBGMPlayerID = 1;
					StopBGM(0);
				}
				else if (CurrentBGMPlayerID == 1) {
					CurrentBGMPlayerID = 0;
					StopBGM(1);
				}
			}
		} else {
			// Chaining needs both clips set, so a slot loaded with only a loop or only an intro
			// skips this.
			if(BgmPlayerIntro[CurrentBGMPlayerID].GetComponent<AudioSource>().clip != null
				&& BgmPlayerLoop[CurrentBGMPlayerID].GetComponent<AudioSource>().clip != null) {
				// Remaining intro samples are divided by 44100 to get a delay in seconds: 22050
				// left gives 0.5 s, and the loop is scheduled only when under one second remains.
				var samples = (float)(BgmPlayerIntro[CurrentBGMPlayerID].GetComponent<AudioSource>().clip.samples - BgmPlayerIntro[CurrentBGMPlayerID].GetComponent<AudioSource>().timeSamples);
				
				if(samples < 44100) {
					BgmPlayerLoop[CurrentBGMPlayerID].GetComponent<AudioSource>().PlayDelayed(samples / 44100.0f);
				}
			}
			
			// Reapplying each frame makes changes to the volume setting take effect on the current
			// slot.
			if(BgmPlayerIntro[CurrentBGMPlayerID].GetComponent<AudioSource>().volume != MyAccount.volumeBGM * MasterVolumeBGM) {
				BgmPlayerIntro[CurrentBGMPlayerID].GetComponent<AudioSource>().volume = MyAccount.volumeBGM * MasterVolumeBGM;
			}
			if(BgmPlayerLoop[CurrentBGMPlayerID].GetComponent<AudioSource>().volume != MyAccount.volumeBGM * MasterVolumeBGM) {
				BgmPlayerLoop[CurrentBGMPlayerID].GetComponent<AudioSource>().volume = MyAccount.volumeBGM * MasterVolumeBGM;
			}
		}
		
		//SEの音量更新
		if(DecisionSEMaker.GetComponent<AudioSource>().volume != MyAccount.volumeSE) {
			DecisionSEMaker.GetComponent<AudioSource>().volume = MyAccount.volumeSE * MasterVolumeSE;
		}
		if(SelectSEMaker.GetComponent<AudioSource>().volume != MyAccount.volumeSE) {
			SelectSEMaker.GetComponent<AudioSource>().volume = MyAccount.volumeSE * MasterVolumeSE;
		}
		if(CancelSEMaker.GetComponent<AudioSource>().volume != MyAccount.volumeSE) {
			CancelSEMaker.GetComponent<AudioSource>().volume = MyAccount.volumeSE * MasterVolumeSE;
		}
	}

	//リソースフォルダ内のAudioClipオブジェクトを再生
	public static void PlayBGM(AudioClip clip) {
		// Passes the clip as the loop with no intro, so it plays looped from the start.
		PlayBGM(null, clip, CurrentBGMPlayerID);
	}
	public static void PlayBGM(AudioClip clip, int id) {
		PlayBGM(null, clip, id);
	}
	public static void PlayBGM(AudioClip clip, bool isLoop) {
		PlayBGM(clip, isLoop, CurrentBGMPlayerID);
	}
	/// <summary>
	/// Unlike the intro/loop overload, this one does not reset the slot's volume.
	/// </summary>
	public static void PlayBGM(AudioClip clip, bool isLoop, int id) {
		FadeBGMFlag = false;
		CrossFadeBGMFlag = false;

		// Both sources are cleared first, so the clip comparisons below always see null and the
		// clip restarts even if it was already playing.
		if(clip != null) {
			BgmPlayerLoop[id].GetComponent<AudioSource>().clip = null;
			BgmPlayerLoop[id].GetComponent<AudioSource>().Stop();
			BgmPlayerIntro[id].GetComponent<AudioSource>().clip = null;
			BgmPlayerIntro[id].GetComponent<AudioSource>().Stop();
		}

		if(clip != null) {
			if(isLoop) {
				BgmPlayerIntro[id].GetComponent<AudioSource>().clip = null;
				BgmPlayerIntro[id].GetComponent<AudioSource>().Stop();

				if(clip != BgmPlayerLoop[id].GetComponent<AudioSource>().clip) {
					BgmPlayerLoop[id].GetComponent<AudioSource>().clip = clip;
					BgmPlayerLoop[id].GetComponent<AudioSource>().Play();
				}
			}
			if(!isLoop) {
				BgmPlayerLoop[id].GetComponent<AudioSource>().clip = null;
				BgmPlayerLoop[id].GetComponent<AudioSource>().Stop();
				
				if(clip != BgmPlayerIntro[id].GetComponent<AudioSource>().clip) {
					BgmPlayerIntro[id].GetComponent<AudioSource>().clip = clip;
					BgmPlayerIntro[id].GetComponent<AudioSource>().Play();
				}
			}
		} else {
			BgmPlayerLoop[id].GetComponent<AudioSource>().clip = null;
			BgmPlayerLoop[id].GetComponent<AudioSource>().Stop();
			BgmPlayerIntro[id].GetComponent<AudioSource>().clip = null;
			BgmPlayerIntro[id].GetComponent<AudioSource>().Stop();
		}
	}
	public static void PlayBGM(AudioClip intro, AudioClip loop) {
		PlayBGM(intro, loop, CurrentBGMPlayerID);
	}
	/// <summary>
	/// Volume is reset to the target first, which also undoes any partial fade on this slot.
	/// </summary>
	public static void PlayBGM(AudioClip intro, AudioClip loop, int id) {
		FadeBGMFlag = false;
		CrossFadeBGMFlag = false;

		BgmPlayerIntro[id].GetComponent<AudioSource>().volume = MyAccount.volumeBGM * MasterVolumeBGM;
		BgmPlayerLoop[id].GetComponent<AudioSource>().volume = MyAccount.volumeBGM * MasterVolumeBGM;

		// Sources are stopped only when both clips differ from what is loaded; if one matches,
		// that one keeps playing and only the other is replaced.
		if(intro != BgmPlayerIntro[id].GetComponent<AudioSource>().clip && loop != BgmPlayerLoop[id].GetComponent<AudioSource>().clip) {
			BgmPlayerLoop[id].GetComponent<AudioSource>().clip = null;
			BgmPlayerLoop[id].GetComponent<AudioSource>().Stop();
			BgmPlayerIntro[id].GetComponent<AudioSource>().clip = null;
			BgmPlayerIntro[id].GetComponent<AudioSource>().Stop();
		}
		
		if(intro != null && intro != BgmPlayerIntro[id].GetComponent<AudioSource>().clip) {
			BgmPlayerIntro[id].GetComponent<AudioSource>().clip = intro;
			BgmPlayerIntro[id].GetComponent<AudioSource>().Play();
		}
		// With an intro, the loop is only assigned here and Update starts it as the intro nears
		// its end; without one it plays at once.
		if(loop != null && loop != BgmPlayerLoop[id].GetComponent<AudioSource>().clip) {
			BgmPlayerLoop[id].GetComponent<AudioSource>().clip = loop;
			if(intro == null) {
				BgmPlayerLoop[id].GetComponent<AudioSource>().Play();
			}
		}
	}
	public static void StopBGM() {
		StopBGM(CurrentBGMPlayerID);
	}
	/// <summary>
	/// Clearing the clips also stops Update's intro-to-loop chaining for this slot, since it needs
	/// both clips.
	/// </summary>
	public static void StopBGM(int id) {
		BgmPlayerIntro[id].GetComponent<AudioSource>().clip = null;
		BgmPlayerLoop[id].GetComponent<AudioSource>().clip = null;

		BgmPlayerIntro[id].GetComponent<AudioSource>().Stop();
		BgmPlayerLoop[id].GetComponent<AudioSource>().Stop();
	}
	/// <summary>
	/// Update performs the fade and calls StopBGM when done; any clip-taking PlayBGM call cancels
	/// it.
	/// </summary>
	public static void FadeOutBGM() {
		FadeBGMFlag = true;
	}
	/// <summary>
	/// Ignored while a crossfade is running. The new music goes to the slot that is not current.
	/// The flag is set after PlayBGM, which clears it.
	/// </summary>
	public static void CrossFadeBGM(AudioClip intro, AudioClip loop) {
		if(!CrossFadeBGMFlag) {
			FadeBGMFlag = false;
			
			if(CurrentBGMPlayerID == 0) {
				// PlayBGM sets the incoming slot to full volume, and the first crossfade frame in
				// Update then brings it down to target minus the outgoing volume.
				PlayBGM(intro, loop, 1);
			}
			if(CurrentBGMPlayerID == 1) {
				PlayBGM(intro, loop, 0);
			}
			CrossFadeBGMFlag = true;
		}
	}

	/// <summary>
	/// AudioSource.Play restarts the clip from the start if it is already playing.
	/// </summary>
	public static void PlayDecisionSE() {
		DecisionSEMaker.GetComponent<AudioSource>().Play();
	}

	public static void PlaySelectSE() {
		SelectSEMaker.GetComponent<AudioSource>().Play();
	}

	public static void PlayCancelSE() {
		CancelSEMaker.GetComponent<AudioSource>().Play();
	}

	public static void PlayErrorSE() {
		ErrorSEMaker.GetComponent<AudioSource>().Play();
	}

	/// <summary>
	/// Times the gap between two successive end-of-frame points, i.e. one frame, and inverts it: 16
	/// ms gives 62.5 FPS; it samples again after a 0.5 s pause.
	/// </summary>
	IEnumerator CheackFPS() {
		while(true) {
			yield return new WaitForEndOfFrame();
			stopwatch.Start();
			
			yield return new WaitForEndOfFrame();
			currentFPS = 1 / ((float)stopwatch.ElapsedMilliseconds * 0.001f);
			stopwatch.Stop();
			stopwatch.Reset();
			
			yield return new WaitForSeconds(0.5f);
		}
	}

	//フレームレートを表示したり、フェードインアウトしたりしている
	void OnGUI () {
		if (FadeInOutAlpha != 0.0f) {
			// Multiplying black by the alpha leaves RGB at zero and sets transparency; the
			// 8000-pixel rect covers the screen around its centre.
			GUI.color = Color.black * FadeInOutAlpha;
			GUI.depth = -100;
			GUI.DrawTexture(RectCenter(-4000, -4000, 8000, 8000), FadeInOutPlane);
		}

		if (MyAccount.showFrameRate) {
			// A lower depth draws on top, so the frame-rate label sits above the fade overlay at
			// -100.
			GUI.depth = -200;
			GUI.color = Color.white;
			GUI.skin.label.alignment = TextAnchor.MiddleCenter;
			// Font size follows screen height against 1080: at 720 px it is 20.
			GUI.skin.label.fontSize = (int)(30 * (float)Screen.height / 1080);
			
			Rect rect = RectRightUp(170, 0, 150, 50);
			
			GUI.skin.label.normal.textColor = Color.black;
			// Draws the text in black shifted one pixel right, left, down and up, then in white at
			// the original spot, giving an outline.
			rect.x++;
			GUI.Label(rect, (int)currentFPS + " FPS");
			rect.x -= 2;
			GUI.Label(rect, (int)currentFPS + " FPS");
			rect.x++;
			rect.y++;
			GUI.Label(rect, (int)currentFPS + " FPS");
			rect.y -= 2;
			GUI.Label(rect, (int)currentFPS + " FPS");
			
			rect.y++;
			GUI.skin.label.normal.textColor = Color.white;
			GUI.Label(rect, (int)currentFPS + " FPS");
		}
		// Restores the default depth for later GUI drawing.
		GUI.depth = 0;
	}
}
