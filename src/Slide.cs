//
// スライドショー表示機能
//
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Plays slideList pages in order from startSlideNum, each for its term seconds with optional
/// fades; after the last page it fades out the BGM, saves and loads the Title scene.
/// </summary>
public class SlideManager: Common
{
	
	//.
	// Sound
	//
	public AudioClip bgm;
	
	//
	// Skin
	//
	public GUISkin skin;
	public GUIStyle style;
	
	//
	// Variables
	//
	protected float slideTotalTime;
	protected float nowtime;
	private bool exiting = false;
	public bool    pageSkipByInput = false;
	public bool    speedUpByInput  = false;
	
	//
	// ページ
	// Page
	//
	public int     startSlideNum   = 0;
	protected int  nowSlideNum     = 0;
	protected  SlideManager.Slide prevSlide = null;
	protected  SlideManager.Slide nowSlide  = null;
	protected  SlideManager.Slide nextSlide = null;
	
	[System.SerializableAttribute]
	public class SlideContent
	{
		public int sortNum;
		public Texture graphic ;
		public string text   ;
		/// <summary>
		/// position and size are in a 640x480 reference space that OnGUI scales to the screen.
		/// </summary>
		public Vector2 position = new Vector2(0,0);
		public Vector2 size     = new Vector2(240,320);
		
		public float fontsize = 10;
	}
	
	[System.SerializableAttribute]
	public class Slide
	{
		public GUISkin skin;
		public List<SlideManager.SlideContent> slideContentsList ;
		
		/// <summary>
		/// Seconds a page stays up; fade-in and fade-out both happen inside this time.
		/// </summary>
		public float term    = 3.0f;
		public bool  fadeIn  = true ;
		public bool  fadeOut = true ;
		public float fadeInTime  = 0.3f ;
		public float fadeOutTime = 0.3f ;
	}
	
	public List<SlideManager.Slide> slideList;
	
	// Setup the needed variables
	void Start ()
	{
		// Load save data
		LoadSaveData();
		SortContent();
		if(slideList != null){
			if( slideList.Count <= 0){
				Debug.LogError("SlideList has no Slide.");
			}else{
				nowSlideNum = startSlideNum;
				nowSlide    = slideList[nowSlideNum];
			}
		}
		if(bgm!=null){
			SystemManager.PlayBGM(bgm);
		}
		
		// A new GUIStyle replaces any inspector value; OnGUI sets its font size and alignment per
		// content item.
		style = new GUIStyle();
	}
	
	void Update ()
	{
		if(nowSlide == null){
			Debug.LogError("No Slide is here.");
			return ;
		}
		
		// Go to next page
		nowtime += Time.deltaTime;
		// Once nowtime passes term the page closes; on the last page this repeats every frame,
		// which the exiting flag in Exit absorbs.
		if(nowtime > nowSlide.term){
			CloseNowPage();
		}
		if( pageSkipByInput ){
			if( Controller.MissileKey() ){
				CloseNowPage();
			}
		}
	}
	
	// GUI init
	void OnGUI ()
	{
		if(nowSlide == null){
			Debug.LogError("nowSlide is null!");
			return ;
		}
		if(nowSlide.skin != null){
			GUI.skin = nowSlide.skin ;
		}else{
			GUI.skin = this.skin ;
		}
		
		// Fade-out starts fadeOutTime before term ends: with term 3 and 0.3 it starts at 2.7 s and
		// is half done at 2.85 s. It subtracts white, darkening colour and alpha, while fade-in
		// lowers only alpha.
		float fadeOutTm = nowSlide.term-nowSlide.fadeOutTime ;
		if(nowSlide.fadeIn){
			GUI.color = Color.white
				- Color.black * Mathf.Clamp01((nowSlide.fadeInTime-nowtime)/nowSlide.fadeInTime);
		}
		if((nowtime > fadeOutTm) && (nowSlide.fadeOut)){
			GUI.color = Color.white
				- Color.white * Mathf.Clamp01((nowtime-fadeOutTm)/nowSlide.fadeOutTime);
		}

		// At 1280x720, rateX is 2 and rateY 1.5, so content at (100,50) sized 240x320 is drawn at
		// (200,75) sized 480x480.
		float rateY = Screen.height/480f;
		float rateX = Screen.width/640f;

		if(nowSlide.slideContentsList != null){
			for(int i=0; i < nowSlide.slideContentsList.Count; i++){
				
				SlideManager.SlideContent sc = nowSlide.slideContentsList[i] ;
				if(sc.graphic != null){
					GUI.DrawTexture(new Rect(sc.position.x*rateX, sc.position.y*rateY, sc.size.x*rateX, sc.size.y*rateY), sc.graphic);
				}
				style.fontSize = (int)(sc.fontsize*rateY);
				style.alignment = TextAnchor.MiddleCenter;
				if(sc.text != null){
					GUI.Box(new Rect(sc.position.x*rateX, sc.position.y*rateY, sc.size.x*rateX, sc.size.y*rateY), sc.text, style);
				}
			}
		}
	}
	
	
	//.
	// CloseNowPage
	//
	bool CloseNowPage(){
		if( (nowSlideNum+1 ) < slideList.Count){
			SetUpNextPage();
		}else if( (nowSlideNum+1 ) >= slideList.Count ){
			Exit();
		}else{
			Debug.LogError("Slide page is wrong.");
		}
		return true;
	}
	
	//.
	// SetupNextPage
	//
	void SetUpNextPage(){
		nowSlideNum++;
		// nowtime restarts so the new page's fades and term count from zero.
		nowtime = 0;
		nowSlide = slideList[nowSlideNum];
		return ;
	}
	
	bool LoadSaveData()
	{
		return false;
	}
	

	bool SortContent(){
		
		return true;
	}
	
	void Exit()
	{
		// Ensures the exit coroutine starts only once.
		if(exiting){
			return ;
		}
		exiting = true;
		StartCoroutine(ExitRoutine());
	}
	
	IEnumerator ExitRoutine()
	{
		// Start the quit
		
		// Fade out bgm
		SystemManager.FadeOutBGM();
		
		// Wait 2 seconds
		yield return new WaitForSeconds(2);
		
		print("Slide::Exit()");
		SaveLoad.Save();
		Application.LoadLevel("Title");
	}
}
