using UnityEngine;

[System.Serializable]
public class S_TitleManager : MonoBehaviour {

	public GUISkin GUISkin_menu;
	public Texture testTexture;

	public Texture logoBase_e;
	public Texture logoBase_j;

	public Texture logoText_e;
	public Texture logoText_j;

	public Texture copyright;

	public Texture touchscreen_e;
	public Texture touchscreen_j;

	public Texture root_menu_base;
	public Texture root_menu_tex_e;
	public Texture root_menu_tex_j;

	public AudioClip BGM_title;
	public AudioClip IF_select;
	public AudioClip IF_open;
	public AudioClip If_close;

	S_ValueHolder gValueHolder;
	S_SoundMachine gSoundMachine;
	S_Menu gMenu;
	S_OnScreenCatalog gOnScreenCatalog;

	/// <summary>
	/// 0 is the logo screen and 1 is the root menu; only OnGUI buttons change it.
	/// </summary>
	[HideInInspector]public int pState;

	/// <summary>
	/// Kept within 0 to 1; the touch prompt shows during the first half of each cycle.
	/// </summary>
	float pBlinkTimer;
	/// <summary>
	/// Last realtimeSinceStartup reading; real time keeps the blink steady whatever Time.timeScale
	/// is set to.
	/// </summary>
	float pRealtimeSinceStartup;

//--------------------------------------------------------------------------------
	public void Awake () {

		Screen.sleepTimeout = -1; // デバイスがスリープステートにならないようにする

		GameObject vh = GameObject.FindWithTag( "ValueHolder" );
		if (vh == null) print( "WARNING:TitleManager CANNOT find ValueHolder!!!!!" );
		// Only the catalog lookup guards against null; the ValueHolder, SoundMachine and Menu must
		// exist, or GetComponent on the null object throws.
		gValueHolder = vh.GetComponent(typeof(S_ValueHolder)) as S_ValueHolder;

		GameObject sm = GameObject.FindWithTag( "SoundMachine" );
		if (sm == null) print( "WARNING:TitleManager CANNOT find SoundMachine!!!!!" );
		gSoundMachine = sm.GetComponent(typeof(S_SoundMachine)) as S_SoundMachine;

		GameObject gm = GameObject.FindWithTag( "Menu" );
		if (gm == null) print( "WARNING:TitleManager CANNOT find Menu!!!!!" );
		gMenu = gm.GetComponent(typeof(S_Menu)) as S_Menu;

		GameObject osc = GameObject.FindWithTag( "OnScreenCatalog" );
		if (osc == null) print( "TitleManager:オンスクリーンカタログが見つからないよ！" );
		else gOnScreenCatalog = osc.GetComponent(typeof(S_OnScreenCatalog)) as S_OnScreenCatalog;

		pState = 0;
		pBlinkTimer = 0;


		// Seeding the clock here keeps the first Update delta small.
		pRealtimeSinceStartup = Time.realtimeSinceStartup;

		Time.timeScale = gValueHolder.timeScale;
	}

//--------------------------------------------------------------------------------
	public void Start () {

		// The title music plays as a one-shot on the jingle source, so it does not loop;
		// SetLowPass and PlayBGM in the sound machine can muffle or stop it.
		gSoundMachine.PlayJingle(BGM_title);



		GUITexture gt = transform.Find("pGUITexture").GetComponent(typeof(GUITexture)) as GUITexture;
		// Example: with Hi_w and Hi_h at 1.5, the inset is 960×1440 at the screen offset.
		gt.pixelInset = new Rect(gValueHolder.offsetX, gValueHolder.offsetY, 640 * gValueHolder.Hi_w ,960 * gValueHolder.Hi_h);

	}

//--------------------------------------------------------------------------------
	public void Update () {	// 更新 

		// Example: with the timer at 0.9 and a 0.3-second frame, it goes to 1.2 and wraps to 0.2;
		// a value of exactly 1 is kept.
		float _deltaTime = Time.realtimeSinceStartup - pRealtimeSinceStartup;
		pRealtimeSinceStartup = Time.realtimeSinceStartup;

		pBlinkTimer += _deltaTime;
		if(!(pBlinkTimer <= 1)){
			pBlinkTimer -= 1;
		}
 
	}

//--------------------------------------------------------------------------------
	public void OnGUI () {

		// A higher GUI.depth draws behind OnGUI scripts that use a lower depth.
		GUI.depth = 2;
		GUI.skin = GUISkin_menu;

		Texture shownTexture = null;
 

		// The group is anchored 112 reference units above bottomLine, and rects inside it are
		// relative to the group's corner.
		GUI.BeginGroup(new Rect(gValueHolder.offsetX,gValueHolder.bottomLine - 112 * gValueHolder.Hi_h,440 * gValueHolder.Hi_w,112 * gValueHolder.Hi_h));
		GUI.DrawTexture( new Rect( 0, 0, 440 * gValueHolder.Hi_w ,112 * gValueHolder.Hi_h ), copyright);

		if( GUI.Button(new Rect(0,16 * gValueHolder.Hi_h, 400 * gValueHolder.Hi_w, 88 * gValueHolder.Hi_h), string.Empty, "btn_0") ){ 


			gValueHolder.SaveEverything();
			if(gValueHolder.language == 0)Application.OpenURL("http://www.developer.example/indexe.html");
			else Application.OpenURL("http://www.developer.example/");

		}

		GUI.EndGroup();



		if(gValueHolder.open_menu_pause){
		}else{
		if(!(gValueHolder.open_catalog || gValueHolder.open_details || gValueHolder.open_shopping)){

			switch (pState) {
				case 0:

				if( gValueHolder.language == 0 ) shownTexture = logoBase_e;
				else shownTexture = logoBase_j;
				GUI.DrawTexture(new Rect(gValueHolder.offsetX, gValueHolder.offsetY, 640 * gValueHolder.Hi_w, 440 * gValueHolder.Hi_h),shownTexture);		

				if( gValueHolder.language == 0 )shownTexture = logoText_e;
				else shownTexture = logoText_j;

				if(gValueHolder.title == "zoo"){
					GUI.DrawTexture(new Rect(gValueHolder.offsetX + 112 * gValueHolder.Hi_w, gValueHolder.offsetY + 111 * gValueHolder.Hi_h, 400 * gValueHolder.Hi_w, 280 * gValueHolder.Hi_h),shownTexture,ScaleMode.StretchToFill,true);
				} else if(gValueHolder.title == "cat"){
					GUI.DrawTexture(new Rect(gValueHolder.offsetX + 110 * gValueHolder.Hi_w, gValueHolder.offsetY + 107 * gValueHolder.Hi_h, 440 * gValueHolder.Hi_w, 280 * gValueHolder.Hi_h),shownTexture);
				} else if(gValueHolder.title == "sweets"){
					GUI.DrawTexture(new Rect(gValueHolder.offsetX + 110 * gValueHolder.Hi_w, gValueHolder.offsetY + 87 * gValueHolder.Hi_h, 440 * gValueHolder.Hi_w, 296 * gValueHolder.Hi_h),shownTexture );
				} else if(gValueHolder.title == "dog"){
					GUI.DrawTexture(new Rect(gValueHolder.offsetX + 105 * gValueHolder.Hi_w, gValueHolder.offsetY + 71 * gValueHolder.Hi_h, 432 * gValueHolder.Hi_w, 312 * gValueHolder.Hi_h),shownTexture );
				}


				if(!(pBlinkTimer >= 0.5f)){

					if( gValueHolder.language == 0 )shownTexture = touchscreen_e;
					else shownTexture = touchscreen_j;
					GUI.DrawTexture(new Rect(gValueHolder.offsetX + 120 * gValueHolder.Hi_w,gValueHolder.offsetY + 536 * gValueHolder.Hi_h , 400 * gValueHolder.Hi_w,48 * gValueHolder.Hi_h ),shownTexture);
				}



				// Shown only in debug builds; it wipes every PlayerPrefs key.
				if( gValueHolder.debug ){

					if (GUI.Button(new Rect(Screen.width / 4, 240 * gValueHolder.Hi_h - gValueHolder.adHeight, Screen.width / 2, 30 * gValueHolder.Hi_h),"ERASE ALL DATA")){

						gSoundMachine.PlaySE ( IF_select );
						PlayerPrefs.DeleteAll (); 

					}

				}
 
				// The tap area covers the whole screen except the bottom 40 reference units.
				if (GUI.Button(new Rect(0, 0, Screen.width, Screen.height - 40 * gValueHolder.Hi_h ),"","btn_cl")){
					gSoundMachine.PlaySE ( IF_open );
					pState = 1;
				}
			break;

			case 1 :

			// A 560×680 panel; the rects inside it are measured from its top-left corner.
			GUI.BeginGroup(new Rect(gValueHolder.offsetX + 40 * gValueHolder.Hi_w,gValueHolder.offsetY + 72 * gValueHolder.Hi_h,560 * gValueHolder.Hi_w,680 * gValueHolder.Hi_h));
			GUI.DrawTexture(new Rect(0,0,560 * gValueHolder.Hi_w,680 * gValueHolder.Hi_h), root_menu_base);


				if( gValueHolder.language == 0 )shownTexture = root_menu_tex_e;
				else shownTexture = root_menu_tex_j;
				GUI.DrawTexture(new Rect(32 * gValueHolder.Hi_w,32 * gValueHolder.Hi_h,496 * gValueHolder.Hi_w,608 * gValueHolder.Hi_h), shownTexture);

			 
				// The close button at the panel's top right returns to the logo screen.
				if (GUI.Button(new Rect(456 * gValueHolder.Hi_w,16 * gValueHolder.Hi_h,88 * gValueHolder.Hi_w,80 * gValueHolder.Hi_h),string.Empty, "btn_0")){
					gSoundMachine.PlaySE ( If_close );
					pState = 0;
				}

			 
 
				if (GUI.Button(new Rect(40 * gValueHolder.Hi_w,112 * gValueHolder.Hi_h,208 * gValueHolder.Hi_w,80 * gValueHolder.Hi_h),string.Empty, "btn_0")){
					gSoundMachine.PlaySE ( IF_select );
					// An interstitial shows only when runCount is above 1 and counter_interAd is
					// 0.
					if(1 < gValueHolder.runCount && gValueHolder.counter_interAd == 0 ) gValueHolder.ShowInterstitial();

					// The left button sets gameType 1 and the right sets 0; both store "ScenePlay"
					// as the scene to load and then load SceneLoad.
					gValueHolder.gameType = 1;
					gValueHolder.loadingSceneName = "ScenePlay";
					Application.LoadLevel ( "SceneLoad" );
				}
 

				if (GUI.Button(new Rect(312 * gValueHolder.Hi_w,112 * gValueHolder.Hi_h,208 * gValueHolder.Hi_w,80 * gValueHolder.Hi_h),string.Empty, "btn_0")){
					gSoundMachine.PlaySE ( IF_select );
					if(1 < gValueHolder.runCount && gValueHolder.counter_interAd == 0 ) gValueHolder.ShowInterstitial();

					gValueHolder.gameType = 0;
					gValueHolder.loadingSceneName = "ScenePlay";
					Application.LoadLevel ( "SceneLoad" );
				}

			 
				// Unlike the other buttons, this one plays no sound; the catalog opens at
				// latestPrizeID.
				if (GUI.Button(new Rect(40 * gValueHolder.Hi_w,376 * gValueHolder.Hi_h,208 * gValueHolder.Hi_w,80 * gValueHolder.Hi_h),string.Empty,"btn_0"))gOnScreenCatalog.ShowCatalog(gValueHolder.latestPrizeID);


				if (GUI.Button(new Rect(40 * gValueHolder.Hi_w,472 * gValueHolder.Hi_h,208 * gValueHolder.Hi_w,80 * gValueHolder.Hi_h),string.Empty, "btn_0")){
					gSoundMachine.PlaySE ( IF_select );
					gValueHolder.instcount = 4;
					gValueHolder.SetPlayerPrefs("instcount");
					gValueHolder.SaveEverything();

					if(gValueHolder.language == 0)Application.OpenURL("http://developer.example/prize/howtoe.html");
					else Application.OpenURL("http://developer.example/prize/howtoj.html");
				} 


				// The page is picked by language and then by platform string, with a general index
				// page as the fallback.
				if (GUI.Button(new Rect(40 * gValueHolder.Hi_w,568 * gValueHolder.Hi_h,208 * gValueHolder.Hi_w,80 * gValueHolder.Hi_h),string.Empty, "btn_0")){
					gSoundMachine.PlaySE ( IF_select );
					gValueHolder.SaveEverything();

					if(gValueHolder.language == 0){
						if(gValueHolder.platform == "android")Application.OpenURL("http://developer.example/apps/android_e.html");
						else if(gValueHolder.platform == "ios")Application.OpenURL("http://developer.example/apps/ios_e.html");
						else if(gValueHolder.platform == "amazon")Application.OpenURL("http://developer.example/apps/amazon_e.html");
						else Application.OpenURL("http://developer.example/apps/indexe.html");
					}else{
						if(gValueHolder.platform == "android")Application.OpenURL("http://developer.example/apps/android_j.html");
						else if(gValueHolder.platform == "ios")Application.OpenURL("http://developer.example/apps/ios_j.html");
						else if(gValueHolder.platform == "amazon")Application.OpenURL("http://developer.example/apps/amazon_j.html");
						else Application.OpenURL("http://developer.example/apps/index.html");

					}
 
				}


			GUI.EndGroup();
			break;
			}
		}
		}

		// Clearing the skin keeps later OnGUI code from inheriting it.
		GUI.skin = null;

	}

//--------------------------------------------------------------------------------
	public void OnDestroy () {

		// References to textures and clips are dropped when the title manager is destroyed.
		logoBase_e = null;
		logoBase_j = null;

		logoText_e = null;
		logoText_j = null;

		copyright = null;

		touchscreen_e = null;
		touchscreen_j = null;

		root_menu_base = null;
		root_menu_tex_e = null;
		root_menu_tex_j = null;
 

		BGM_title = null;
		IF_select = null;
		If_close = null;

	}

//--------------------------------------------------------------------------------
}
