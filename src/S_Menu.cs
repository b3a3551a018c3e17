/*
 * Draws a persistent menu layer with the immediate-mode GUI: a coin counter, a menu button with a
 * sound toggle, a pause panel with settings sliders and links, and the overlays for the no-ad
 * notice, the add-coins notice and the coin shop. Nearly all state lives in the shared value
 * holder found in Start: open flags, coins, language, platform, layout offsets and the Hi_w/Hi_h
 * scale factors. OnGUI reads those flags each frame and writes them back on button presses.
 * ToggleMenu and OpenShop open the panels and set pause, time scale and background music through
 * the sound machine. SetEJ reloads the language textures whenever the language changes.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class S_Menu : MonoBehaviour
{
	/// <summary>
	/// Skin that supplies the "btn_0" style used by every invisible button drawn below.
	/// </summary>
	public GUISkin			GUISkin_menu;
	public Texture			bt_menu_base;
	public Texture			bt_menu_snd_off;
	public Texture			menu_base;
	public Texture			menu_thumb;
	public Texture			cutin_board_shop;
	public Texture			cutin_board_general;
	/// <summary>
	/// Digit textures for the coin counter; Awake stores them in pNumArray_24x40 so that each index
	/// equals its digit.
	/// </summary>
	public Texture			num_24x40_0;
	public Texture			num_24x40_1;
	public Texture			num_24x40_2;
	public Texture			num_24x40_3;
	public Texture			num_24x40_4;
	public Texture			num_24x40_5;
	public Texture			num_24x40_6;
	public Texture			num_24x40_7;
	public Texture			num_24x40_8;
	public Texture			num_24x40_9;
	public Texture			num_24x48_0;
	public Texture			num_24x48_1;
	public Texture			num_24x48_2;
	public Texture			num_24x48_3;
	public Texture			num_24x48_4;
	public Texture			num_24x48_5;
	public Texture			num_24x48_6;
	public Texture			num_24x48_7;
	public Texture			num_24x48_8;
	public Texture			num_24x48_9;
	public Texture			dsp_coins;
	public AudioClip					If_select;
	public AudioClip					If_open;
	public AudioClip					If_close;
	public AudioClip					If_addMoney;
	public AudioClip					Jingle_pause;

	/// <summary>
	/// Language-specific textures; SetEJ loads them from Resources into the English "e" or Japanese
	/// "j" folder variants.
	/// </summary>
	private Texture menu_text;
	private Texture cutin_text_noad;
	private Texture cutin_text_addcoins;
	private Texture cutin_text_shop_title;
	private Texture cutin_text_shop_btn;
	private Texture cutin_text_shop_btn_restore;
	private Texture cutin_text_shop_coin020;
	private Texture cutin_text_shop_coin030;
	private Texture cutin_text_shop_coin050;
	private Texture cutin_text_shop_coin100;
	private Texture cutin_text_shop_removead;
	private Texture cutin_text_shop_restore;

  	/// <summary>
  	/// Index n holds the texture for digit n, so a value from remaining % 10 can index it directly.
  	/// </summary>
  	private UnityScript.Lang.Array pNumArray_24x40;
  	
  	private UnityScript.Lang.Array pNumArray_24x48;

  	//------------------------------------------------------
  	// ＯＢＪＥＣＴ
  	//------------------------------------------------------
		[System.NonSerialized]
		private S_ValueHolder gValueHolder;

		/// <summary>
		/// Found by tag in Start; every SE, mute, low-pass and BGM change goes through it.
		/// </summary>
		[System.NonSerialized]
		private S_SoundMachine gSoundMachine;

		[System.NonSerialized]
		private S_OnScreenCatalog gOnScreenCatalog;


  /// <summary>
  /// Runs before Start and before any OnGUI call, so the digit arrays exist before the first draw.
  /// </summary>
  public void Awake() {
    // Keeps this menu alive across scene loads; the scene-name checks below adjust its behaviour
    // per scene.
    DontDestroyOnLoad(transform.gameObject);
    
    pNumArray_24x40 = new UnityScript.Lang.Array();
    pNumArray_24x40.Push(num_24x40_0);
	pNumArray_24x40.Push(num_24x40_1);
	pNumArray_24x40.Push(num_24x40_2);
	pNumArray_24x40.Push(num_24x40_3);
	pNumArray_24x40.Push(num_24x40_4);
	pNumArray_24x40.Push(num_24x40_5);
	pNumArray_24x40.Push(num_24x40_6);
	pNumArray_24x40.Push(num_24x40_7);
	pNumArray_24x40.Push(num_24x40_8);
	pNumArray_24x40.Push(num_24x40_9);
  
  	pNumArray_24x48 = new UnityScript.Lang.Array();
    pNumArray_24x48.Push(num_24x48_0);
	pNumArray_24x48.Push(num_24x48_1);
	pNumArray_24x48.Push(num_24x48_2);
	pNumArray_24x48.Push(num_24x48_3);
	pNumArray_24x48.Push(num_24x48_4);
	pNumArray_24x48.Push(num_24x48_5);
	pNumArray_24x48.Push(num_24x48_6);
	pNumArray_24x48.Push(num_24x48_7);
	pNumArray_24x48.Push(num_24x48_8);
	pNumArray_24x48.Push(num_24x48_9);
  }

  /// <summary>
  /// Resolves the three shared objects by tag and logs a message for any that is missing. SetEJ and
  /// OnGUI use gValueHolder with no null check, so the ValueHolder object must exist when this
  /// runs.
  /// </summary>
  public void Start() {
    GameObject pGO_ValueHolder = GameObject.FindWithTag("ValueHolder");
    
    if(pGO_ValueHolder==null)print("Menu:バリューホルダが見つからないよ！");
		else gValueHolder=pGO_ValueHolder.GetComponent<S_ValueHolder>();
		
		
		
		GameObject pGO_SoundMachine = GameObject.FindWithTag("SoundMachine");
		if(pGO_SoundMachine==null)print("Menu:サウンドマシーンが見つからないよ！");
		else gSoundMachine=pGO_SoundMachine.GetComponent<S_SoundMachine>();



		GameObject pGO_OnScreenCatalog = GameObject.FindWithTag("OnScreenCatalog");
		if(pGO_OnScreenCatalog==null)print("Menu:オンスクリーンカタログが見つからないよ！");
		else gOnScreenCatalog=pGO_OnScreenCatalog.GetComponent<S_OnScreenCatalog>();
		
		
		
		// Called last so that gValueHolder.language is already available.
		SetEJ();
	}
	
	
	/// <summary>
	/// Releases the current language textures, then loads the set for gValueHolder.language: 0
	/// selects the "e" paths and any other value selects the "j" paths. It runs at Start and again
	/// from the language button, together with the catalog's and game manager's own SetEJ.
	/// </summary>
	public void SetEJ()
	{
		//load from Resources using <Resources.Load>
		Resources.UnloadAsset(menu_text);
		Resources.UnloadAsset(cutin_text_noad);
		Resources.UnloadAsset(cutin_text_addcoins);
		Resources.UnloadAsset(cutin_text_shop_title);
		Resources.UnloadAsset(cutin_text_shop_btn);
		Resources.UnloadAsset(cutin_text_shop_btn_restore);
		Resources.UnloadAsset(cutin_text_shop_coin020);
		Resources.UnloadAsset(cutin_text_shop_coin030);
		Resources.UnloadAsset(cutin_text_shop_coin050);
		Resources.UnloadAsset(cutin_text_shop_coin100);
		Resources.UnloadAsset(cutin_text_shop_removead);
		Resources.UnloadAsset(cutin_text_shop_restore);
		
		
		// Only 0 is English; 1 and every other value fall through to the Japanese set.
		if(gValueHolder.language==0){
			menu_text = Resources.Load("GUI/menu/e/menu_text") as Texture;
			cutin_text_noad = Resources.Load("GUI/ctin/e/cutin_text_noad") as Texture;
			cutin_text_addcoins = Resources.Load("GUI/ctin/e/cutin_text_addcoins") as Texture;
			cutin_text_shop_title = Resources.Load("GUI/ctin/e/cutin_text_shop_title") as Texture;
			cutin_text_shop_btn = Resources.Load("GUI/ctin/e/cutin_text_shop_btn") as Texture;
			cutin_text_shop_btn_restore = Resources.Load("GUI/ctin/e/cutin_text_shop_btn_restore") as Texture;
			cutin_text_shop_coin020 = Resources.Load("GUI/ctin/e/cutin_text_shop_coin020") as Texture;
			cutin_text_shop_coin030 = Resources.Load("GUI/ctin/e/cutin_text_shop_coin030") as Texture;
			cutin_text_shop_coin050 = Resources.Load("GUI/ctin/e/cutin_text_shop_coin050") as Texture;
			cutin_text_shop_coin100 = Resources.Load("GUI/ctin/e/cutin_text_shop_coin100") as Texture;
			cutin_text_shop_removead = Resources.Load("GUI/ctin/e/cutin_text_shop_removead") as Texture;
			cutin_text_shop_restore = Resources.Load("GUI/ctin/e/cutin_text_shop_restore") as Texture;
		}
		else{
			menu_text = Resources.Load("GUI/menu/j/menu_text") as Texture;
			cutin_text_noad = Resources.Load("GUI/ctin/j/cutin_text_noad") as Texture;
			cutin_text_addcoins = Resources.Load("GUI/ctin/j/cutin_text_addcoins") as Texture;
			cutin_text_shop_title = Resources.Load("GUI/ctin/j/cutin_text_shop_title") as Texture;
			cutin_text_shop_btn = Resources.Load("GUI/ctin/j/cutin_text_shop_btn") as Texture;
			cutin_text_shop_btn_restore = Resources.Load("GUI/ctin/j/cutin_text_shop_btn_restore") as Texture;
			cutin_text_shop_coin020 = Resources.Load("GUI/ctin/j/cutin_text_shop_coin020") as Texture;
			cutin_text_shop_coin030 = Resources.Load("GUI/ctin/j/cutin_text_shop_coin030") as Texture;
			cutin_text_shop_coin050 = Resources.Load("GUI/ctin/j/cutin_text_shop_coin050") as Texture;
			cutin_text_shop_coin100 = Resources.Load("GUI/ctin/j/cutin_text_shop_coin100") as Texture;
			cutin_text_shop_removead = Resources.Load("GUI/ctin/j/cutin_text_shop_removead") as Texture;
			cutin_text_shop_restore = Resources.Load("GUI/ctin/j/cutin_text_shop_restore") as Texture;
		}
	}

  /// <summary>
  /// Called by Unity several times per frame, once for layout and once per input event. Buttons
  /// therefore act on the event pass, and the flags they change take effect on the next pass.
  /// </summary>
  public void OnGUI()
  {
    // The menu, coin counter and pause panel are skipped while the loading scene is active; the
    // cut-in and shop overlays further down are still drawn there.
    if (Application.loadedLevelName != "SceneLoad")
    {
      int i;

      int remaining;
      int digit;

      float w;
      float h;
      float buttonX;
      Texture t;

      GameObject camera_object;
      AudioListener audioListener;
      
      
      float digitY;
      int digitRightX;
      float digitW;
      float digitH;
      
      

      //## UI ##
      GUI.depth=0;
      // The skin must be set before any GUI.Button call that names the "btn_0" style.
      GUI.skin = GUISkin_menu;
  
      //## UI ##
      GUI.depth=1;
      
      
      // DSP:COIN
      GUI.BeginGroup (new Rect (gValueHolder.offsetX+384*gValueHolder.Hi_w,gValueHolder.offsetY, 256*gValueHolder.Hi_w,80*gValueHolder.Hi_h));
      	// Coin counter panel: a 256x80 base area scaled by Hi_w/Hi_h, placed 384 base units right
      	// of offsetX.
      	t = dsp_coins;
		GUI.DrawTexture(new Rect(0,0,256*gValueHolder.Hi_w,80*gValueHolder.Hi_h), t);
			// Digits are drawn right to left starting at base x 216, each one 24 units further
			// left. For coins = 305: 5 at 216, then (305-5)/10 = 30 gives 0 at 192, then 3 at 168,
			// then remaining is 0 and the loop stops.
			remaining=gValueHolder.coins;
			digitRightX=216;
			digitY = 10 *gValueHolder.Hi_h;
			digitW = 24 *gValueHolder.Hi_w;
			digitH = 40 *gValueHolder.Hi_h;
			
			
			// At most 8 digits are drawn, so 123456789 shows as 23456789. A value of 0 still draws
			// a single "0" because the break comes after the first draw.
			for(i=0;i!=8;i++)
			{
				digit=remaining%10;
				t = pNumArray_24x40[digit] as Texture;
				GUI.DrawTexture(new Rect((digitRightX-i*24)*gValueHolder.Hi_w,digitY,digitW,digitH), t);
				remaining -= digit;
				remaining /= 10;
				if(remaining<=0)break;
			}
      GUI.EndGroup();
      
      
      // The menu button is hidden while the shop, catalog, details, any cut-in or the how-to view
      // is open. open_cutIn_bonus and open_howTo are numeric and count as open when above 0.
      bool hide_bt_menu=false;
      if(gValueHolder.open_shopping)hide_bt_menu=true;
      else if(gValueHolder.open_catalog)hide_bt_menu=true;
      else if(gValueHolder.open_details)hide_bt_menu=true;
      else if(gValueHolder.open_cutIn_money)hide_bt_menu=true;
      else if(gValueHolder.open_cutIn_noad)hide_bt_menu=true;
      else if(gValueHolder.open_cutIn_addcoins)hide_bt_menu=true;
      else if(0<gValueHolder.open_cutIn_bonus)hide_bt_menu=true;
      else if(0<gValueHolder.open_howTo)hide_bt_menu=true;
      
      
      
      //## MENU ##
      if(!hide_bt_menu)
      {
		// Base graphic of the menu corner, anchored to bottomLine so it stays at the bottom edge.
		GUI.DrawTexture(new Rect(gValueHolder.offsetX+464*gValueHolder.Hi_w,gValueHolder.bottomLine-272*gValueHolder.Hi_h,176*gValueHolder.Hi_w,272*gValueHolder.Hi_h), bt_menu_base);

	      GUI.BeginGroup (new Rect (gValueHolder.offsetX+552*gValueHolder.Hi_w,gValueHolder.bottomLine-224*gValueHolder.Hi_h, 80*gValueHolder.Hi_w,80*gValueHolder.Hi_h));
		    // The sound-off overlay is drawn only while sound is disabled; the base graphic
		    // already shows the "on" state.
		    if(!gValueHolder.toggleSound)
		    {
			  GUI.DrawTexture(new Rect(0,0,80*gValueHolder.Hi_w,80*gValueHolder.Hi_h), bt_menu_snd_off);
		    }
		    
		    // Transparent button laid over the sound icon in the same group rect.
		    if (GUI.Button (new Rect (0,0,80*gValueHolder.Hi_w,80*gValueHolder.Hi_h), "" , "btn_0") )
		    {
		      gValueHolder.toggleSound=!gValueHolder.toggleSound;
		      // Persists the new toggle value before the sound machine mutes or unmutes.
		      gValueHolder.SetPlayerPrefs("toggleSound");
		      
		      gSoundMachine.ToggleMute();
		    }
	      GUI.EndGroup();
		  
		    // Larger corner button that opens or closes the pause panel through ToggleMenu.
		    if (GUI.Button (new Rect (gValueHolder.offsetX+520*gValueHolder.Hi_w,gValueHolder.bottomLine-128*gValueHolder.Hi_h, 112*gValueHolder.Hi_w,112*gValueHolder.Hi_h), "" , "btn_0") )ToggleMenu();
		}
	    
	    
	    
		  
		  
	    // Pause panel, 568x560 base units. The left column starts at buttonX 20 and the right
	    // column at 292; both reuse w and h for their button sizes.
	    if(gValueHolder.open_menu_pause)
	    {
		  
	      w=256*gValueHolder.Hi_w;
	      h=80*gValueHolder.Hi_h;
	      buttonX=20*gValueHolder.Hi_w;
		  
		  
		  
		  
	      GUI.BeginGroup (new Rect (gValueHolder.offsetX+36*gValueHolder.Hi_w,gValueHolder.offsetY+68*gValueHolder.Hi_h, 568*gValueHolder.Hi_w,560*gValueHolder.Hi_h));
	      GUI.DrawTexture(new Rect(0*gValueHolder.Hi_w,0*gValueHolder.Hi_h,568*gValueHolder.Hi_w,560*gValueHolder.Hi_h), menu_base);
	      GUI.DrawTexture(new Rect(28*gValueHolder.Hi_w,28*gValueHolder.Hi_h,512*gValueHolder.Hi_w,504*gValueHolder.Hi_h), menu_text);
			
				
		  // Close button in the panel's top-right corner, same effect as the corner menu button.
		  if (GUI.Button (new Rect (468*gValueHolder.Hi_w,0,100*gValueHolder.Hi_w,100*gValueHolder.Hi_h), "" , "btn_0") )ToggleMenu();

		  
		  // Opens the catalog at the most recently won prize.
		  if (GUI.Button (new Rect (buttonX,108*gValueHolder.Hi_h, w,h), "" , "btn_0") )gOnScreenCatalog.ShowCatalog(gValueHolder.latestPrizeID);


		  if (GUI.Button (new Rect (buttonX,196*gValueHolder.Hi_h, w,h), "" , "btn_0") )
		  {
		    gSoundMachine.PlaySE(If_select);
		    // Sets instcount to 4 and saves everything before leaving the app for the how-to page
		    // in the current language.
		    gValueHolder.instcount=4;
		    gValueHolder.SetPlayerPrefs("instcount");
		    gValueHolder.SaveEverything();
		    
		    
		    
		    
		    if(gValueHolder.language==0)		Application.OpenURL("http://www.game-studio.example/prize/howtoe.html");
		    else								Application.OpenURL("http://www.game-studio.example/prize/howtoj.html");
		  }




		  // Invisible slider for master volume in the range 0 to 1; the visible thumb is drawn
		  // separately below.
		  float v=GUI.HorizontalSlider (new Rect (56*gValueHolder.Hi_w, 284*gValueHolder.Hi_h, 180*gValueHolder.Hi_w, h), gValueHolder.soundVolume, 0, 1);

		  if(v!=gValueHolder.soundVolume)
		  {
		    gValueHolder.soundVolume=v;
		    
		    
		    // The new volume reaches AudioListener only while sound is on; otherwise it is stored
		    // and takes effect when sound is turned back on.
		    if(gValueHolder.toggleSound)
		    {
		      camera_object = GameObject.Find("Main Camera"); 
		      audioListener = camera_object.GetComponent<AudioListener>();
		      AudioListener.volume=gValueHolder.soundVolume;
		    }
		  }
		  // Centers the 96-wide thumb on the slider value: the track starts at 56 and is 180 wide,
		  // and 48 is half the thumb. For v = 0.5, (56+90-48) = 98 base units.
		  float thumbX=(56+180*v-48)*gValueHolder.Hi_w;
		  GUI.DrawTexture(new Rect(thumbX,276*gValueHolder.Hi_h,96*gValueHolder.Hi_w, 96*gValueHolder.Hi_h), menu_thumb);
		  
		  
		  
		  
		  // Camera speed slider; SetCameraSpeed applies the new coefficient only when it changes.
		  v=GUI.HorizontalSlider (new Rect (56*gValueHolder.Hi_w, 372*gValueHolder.Hi_h, 180*gValueHolder.Hi_w, h), gValueHolder.cameraSpdCoefficient, 0, 1);
		  
		  if(v!=gValueHolder.cameraSpdCoefficient)
		  {
		    gValueHolder.cameraSpdCoefficient=v;
		    gValueHolder.SetCameraSpeed();
		  }
		  
		  thumbX=(56+180*v-48)*gValueHolder.Hi_w;
		  GUI.DrawTexture(new Rect(thumbX,364*gValueHolder.Hi_h,96*gValueHolder.Hi_w, 96*gValueHolder.Hi_h), menu_thumb);



		  GameObject titleManagerObject;
		  S_TitleManager titleManager;
		  // Return-to-title button. It first closes the pause state, restores the stored time
		  // scale and persists the volume.
		  if (GUI.Button (new Rect (buttonX,460*gValueHolder.Hi_h, w,h), "" , "btn_0") )
		  {
		    gValueHolder.open_menu_pause=false;
		    gValueHolder.togglePause=gValueHolder.open_menu_pause;
		    Time.timeScale=gValueHolder.timeScale;
		    gValueHolder.SetPlayerPrefs("soundVolume");

		    // In the play scene, progress is saved and OffLineStart is called before the scene
		    // change below.
		    if(Application.loadedLevelName=="ScenePlay")
		    {
		      gValueHolder.SaveEverything();
		      gValueHolder.OffLineStart();
		    }
		    // On the title screen no scene is loaded; the title manager's pState is reset to 0 if
		    // the object and component exist. Every other scene, the play scene included, takes
		    // the else branch and goes to the loading scene with SceneTitle as the target.
		    if(Application.loadedLevelName=="SceneTitle")
		    {
		      titleManagerObject = GameObject.Find("gTitleManager"); 
	  		  if(titleManagerObject != null){
	  		  	gSoundMachine.PlaySE(If_close);
	  		  	titleManager = titleManagerObject.GetComponent<S_TitleManager>();
	  		  	if (titleManager != null)titleManager.pState=0;
	  		  }
		    }
		    else
		    {
		    	gSoundMachine.PlaySE(If_select);
		    	gValueHolder.loadingSceneName="SceneTitle";
		    	Application.LoadLevel("SceneLoad");
		    }
		  }
		  
		  
		  // Switches to the right column; the following buttons reuse this x.
		  buttonX=292*gValueHolder.Hi_w;
		  // Opens the shop only if it isn't already open; the pause panel stays open under it.
		  if (GUI.Button (new Rect (buttonX,108*gValueHolder.Hi_h, w,h), "" , "btn_0") )if(!gValueHolder.open_shopping)OpenShop();


		  if (GUI.Button (new Rect (buttonX,196*gValueHolder.Hi_h, w,h), "" , "btn_0") )
		  {
		    gSoundMachine.PlaySE(If_select);
		    gValueHolder.SaveEverything();
		    // Saves everything, then opens the apps page for the language and platform; an unknown
		    // platform gets the general index page.
		    if(gValueHolder.language==0)
		    {
		      if(gValueHolder.platform=="android")	Application.OpenURL("http://www.game-studio.example/apps/android_e.html");
		      else if(gValueHolder.platform=="ios")	Application.OpenURL("http://www.game-studio.example/apps/ios_e.html");
		      else if(gValueHolder.platform=="amazon")Application.OpenURL("http://www.game-studio.example/apps/amazon_e.html");
		      else 									Application.OpenURL("http://www.game-studio.example/apps/indexe.html");
		    }
		    else
		    {
		      if(gValueHolder.platform=="android")	Application.OpenURL("http://www.game-studio.example/apps/android_j.html");
		      else if(gValueHolder.platform=="ios")	Application.OpenURL("http://www.game-studio.example/apps/ios_j.html");
		      else if(gValueHolder.platform=="amazon")Application.OpenURL("http://www.game-studio.example/apps/amazon_j.html");
		      else 									Application.OpenURL("http://www.game-studio.example/apps/index.html");
		    }
		  }



		GameObject GO_gGameManager;
		  if (GUI.Button (new Rect (buttonX,284*gValueHolder.Hi_h, w,h), "" , "btn_0") )
		  {
		    gSoundMachine.PlaySE(If_select);
		    
		    // Flips between 0 and 1 and persists the choice, then reloads textures here, in the
		    // catalog and, in the play scene, in the game manager so that all of them show the
		    // same language.
		    if(gValueHolder.language==0)gValueHolder.language=1;
		    else gValueHolder.language=0;
			gValueHolder.SetPlayerPrefs("language");
			
			SetEJ();
			gOnScreenCatalog.SetEJ();
			
			
			if(Application.loadedLevelName=="ScenePlay")
			{
				GO_gGameManager = GameObject.Find ("GameManager");
			  	// Logs when the game manager isn't found in the play scene.
			  	if(GO_gGameManager==null) print ("gGameManagerが見つからない！:Menu");
				GO_gGameManager.GetComponent<S_GameManager>().SetEJ();
			}
		  }




		  // Game speed slider; SetTimeScale receives the new coefficient when it changes.
		  v=GUI.HorizontalSlider (new Rect (328*gValueHolder.Hi_w,372*gValueHolder.Hi_h, 180*gValueHolder.Hi_w,h), gValueHolder.timeScaleCoefficient, 0, 1);

		  if(v!=gValueHolder.timeScaleCoefficient)
		  {
		    gValueHolder.timeScaleCoefficient=v;
		    gValueHolder.SetTimeScale();
		  }
		  // Same thumb centering as the left column, but the track starts at 328.
		  thumbX=(328+180*v-48)*gValueHolder.Hi_w;
		  GUI.DrawTexture(new Rect(thumbX,364*gValueHolder.Hi_h,96*gValueHolder.Hi_w, 96*gValueHolder.Hi_h), menu_thumb);
		  
		  
		  
		    // Quit button appears only on the android and amazon platforms; it saves before
		    // quitting.
		    if (gValueHolder.platform=="android" || gValueHolder.platform=="amazon")
		    {
			  if (GUI.Button (new Rect (buttonX,460*gValueHolder.Hi_h, w,h), "" , "btn_0") )
		      {
		      	gSoundMachine.PlaySE(If_select);
		        gValueHolder.SaveEverything();
		        Application.Quit();
		      }
		    }
		  
		  GUI.EndGroup();
	    }
    }
    

	//+ CUTIN
	if (gValueHolder.open_cutIn_noad)
	{
	  // Runs even in the loading scene. The cut-ins and the shop form one if/else chain, so at
	  // most one is drawn per pass: no-ad first, then add-coins, then the shop.
	  GUI.BeginGroup (new Rect (gValueHolder.offsetX+96*gValueHolder.Hi_w,gValueHolder.offsetY+64*gValueHolder.Hi_h, 448*gValueHolder.Hi_w,336*gValueHolder.Hi_h));
		Texture t = cutin_board_general;
		GUI.DrawTexture(new Rect(4*gValueHolder.Hi_w,4*gValueHolder.Hi_h,440*gValueHolder.Hi_w,328*gValueHolder.Hi_h), t);
		
		
		t = cutin_text_noad;
		GUI.DrawTexture(new Rect(24*gValueHolder.Hi_w,32*gValueHolder.Hi_h,400*gValueHolder.Hi_w,272*gValueHolder.Hi_h), t);
		
		

	    // Close button shared in position by all three overlays: 104 units square at the board's
	    // top-right.
	    if (GUI.Button (new Rect (336*gValueHolder.Hi_w,8*gValueHolder.Hi_h,104*gValueHolder.Hi_w,104*gValueHolder.Hi_h), "" , "btn_0") )
		{
		  gValueHolder.open_cutIn_noad = false;
		  gSoundMachine.PlaySE(If_close);
		}
		GUI.EndGroup();

	}
	else
	if (gValueHolder.open_cutIn_addcoins)
	{
	  GUI.BeginGroup (new Rect (gValueHolder.offsetX+96*gValueHolder.Hi_w,gValueHolder.offsetY+64*gValueHolder.Hi_h, 448*gValueHolder.Hi_w,336*gValueHolder.Hi_h));
		Texture t = cutin_board_general;
		GUI.DrawTexture(new Rect(4*gValueHolder.Hi_w,4*gValueHolder.Hi_h,440*gValueHolder.Hi_w,328*gValueHolder.Hi_h), t);
		
		
		t = cutin_text_addcoins;
		GUI.DrawTexture(new Rect(24*gValueHolder.Hi_w,32*gValueHolder.Hi_h,400*gValueHolder.Hi_w,272*gValueHolder.Hi_h), t);
		
		

	    if (GUI.Button (new Rect (336*gValueHolder.Hi_w,8*gValueHolder.Hi_h,104*gValueHolder.Hi_w,104*gValueHolder.Hi_h), "" , "btn_0") )
		{
		  gValueHolder.open_cutIn_addcoins = false;
		  gSoundMachine.PlaySE(If_close);
		}
		GUI.EndGroup();

	}
	else
	if (gValueHolder.open_shopping)
	{
		// Depth 0 draws the shop in front of the panels drawn at depth 1.
		GUI.depth=0;
		float w=128*gValueHolder.Hi_w;
		float h=96*gValueHolder.Hi_h;
		
		
		
		
		GUI.BeginGroup (new Rect (gValueHolder.offsetX+96*gValueHolder.Hi_w,gValueHolder.offsetY+64*gValueHolder.Hi_h, 448*gValueHolder.Hi_w,696*gValueHolder.Hi_h));
			Texture t = cutin_board_shop;
			GUI.DrawTexture(new Rect(4*gValueHolder.Hi_w,4*gValueHolder.Hi_h,440*gValueHolder.Hi_w,688*gValueHolder.Hi_h), t);
			
			
			t = cutin_text_shop_title;
			GUI.DrawTexture(new Rect(32*gValueHolder.Hi_w,32*gValueHolder.Hi_h, 304*gValueHolder.Hi_w,72*gValueHolder.Hi_h), t);
			
			
			if (GUI.Button (new Rect (336*gValueHolder.Hi_w,8*gValueHolder.Hi_h,104*gValueHolder.Hi_w,104*gValueHolder.Hi_h), "" , "btn_0") )
			{
			  gSoundMachine.StopSubBGM();
			  gSoundMachine.PlaySE(If_close);
			  gValueHolder.open_shopping = false;
			  // The time scale is restored only when the pause menu isn't also open; otherwise the
			  // menu keeps the game paused until it closes.
			  if(!gValueHolder.open_menu_pause)Time.timeScale=gValueHolder.timeScale;
			  gSoundMachine.RetrieveBGM();
			}



			// Each purchase row is 376x96 and placed 112 units below the last. The price text is
			// drawn at the left, and a buy-button texture sits under a transparent button at x
			// 232.
			GUI.BeginGroup (new Rect (40*gValueHolder.Hi_w,120*gValueHolder.Hi_h, 376*gValueHolder.Hi_w,96*gValueHolder.Hi_h));
				t = cutin_text_shop_coin020;
				GUI.DrawTexture(new Rect(0, 8*gValueHolder.Hi_h, 224*gValueHolder.Hi_w,80*gValueHolder.Hi_h), t);

		        t = cutin_text_shop_btn;
		        GUI.DrawTexture(new Rect(232*gValueHolder.Hi_w, 0, w,h), t);

				if (GUI.Button (new Rect (232*gValueHolder.Hi_w,0, w,h), "" , "btn_0") )
				{
				  gSoundMachine.PlaySE(If_select);
				  // Purchase index 0 is shown with the coin020 text, index 1 with coin050 and
				  // index 2 with coin100.
				  gValueHolder.BuyItem(0);
				}
			GUI.EndGroup();



			GUI.BeginGroup (new Rect (40*gValueHolder.Hi_w,232*gValueHolder.Hi_h, 376*gValueHolder.Hi_w,96*gValueHolder.Hi_h));
				t = cutin_text_shop_coin050;
				GUI.DrawTexture(new Rect(0, 8*gValueHolder.Hi_h, 224*gValueHolder.Hi_w,80*gValueHolder.Hi_h), t);

		        t = cutin_text_shop_btn;
		        GUI.DrawTexture(new Rect(232*gValueHolder.Hi_w, 0, w,h), t);

			    if (GUI.Button (new Rect (232*gValueHolder.Hi_w,0, w,h), "" , "btn_0") )
				{
				  gSoundMachine.PlaySE(If_select);
				  gValueHolder.BuyItem(1);
				}
			GUI.EndGroup();



			GUI.BeginGroup (new Rect (40*gValueHolder.Hi_w,344*gValueHolder.Hi_h, 376*gValueHolder.Hi_w,96*gValueHolder.Hi_h));
				t = cutin_text_shop_coin100;
				GUI.DrawTexture(new Rect(0, 8*gValueHolder.Hi_h, 224*gValueHolder.Hi_w,80*gValueHolder.Hi_h), t);

		        t = cutin_text_shop_btn;
		        GUI.DrawTexture(new Rect(232*gValueHolder.Hi_w, 0, w,h), t);

				if (GUI.Button (new Rect (232*gValueHolder.Hi_w,0, w,h), "" , "btn_0") )
				{
				  gSoundMachine.PlaySE(If_select);
				  gValueHolder.BuyItem(2);
				}
			GUI.EndGroup();




			// The remove-ad row, and the restore row beneath it, appear only while gValueHolder.ad
			// is true.
			if(gValueHolder.ad)
			{
				GUI.BeginGroup (new Rect (40*gValueHolder.Hi_w,456*gValueHolder.Hi_h, 376*gValueHolder.Hi_w,96*gValueHolder.Hi_h));
					t = cutin_text_shop_removead;
					GUI.DrawTexture(new Rect(0, 8*gValueHolder.Hi_h, 224*gValueHolder.Hi_w,80*gValueHolder.Hi_h), t);

			        t = cutin_text_shop_btn;
			        GUI.DrawTexture(new Rect(232*gValueHolder.Hi_w, 0, w,h), t);

					if (GUI.Button (new Rect (232*gValueHolder.Hi_w,0, w,h), "" , "btn_0") )
					{
					  gSoundMachine.PlaySE(If_select);
					  gValueHolder.BuyItem(3);
					}
				GUI.EndGroup();
				

				// The restore row appears only on iOS and calls RestorePurchase instead of
				// BuyItem.
				if(gValueHolder.platform=="ios")
				{
					GUI.BeginGroup (new Rect (40*gValueHolder.Hi_w,568*gValueHolder.Hi_h, 376*gValueHolder.Hi_w,96*gValueHolder.Hi_h));
						t = cutin_text_shop_restore;
						GUI.DrawTexture(new Rect(0, 8*gValueHolder.Hi_h, 224*gValueHolder.Hi_w,80*gValueHolder.Hi_h), t);

				        t = cutin_text_shop_btn_restore;
				        GUI.DrawTexture(new Rect(232*gValueHolder.Hi_w, 0, w,h), t);

						if (GUI.Button (new Rect (232*gValueHolder.Hi_w,0, w,h), "" , "btn_0") )
						{
						  gSoundMachine.PlaySE(If_select);
						  gValueHolder.RestorePurchase();
						}
					GUI.EndGroup();
				}
			}

		GUI.EndGroup();
	}
  }//OnGUI





	/// <summary>
	/// Opening sets the time scale to 0, plays the pause jingle and low-passes the BGM on the title
	/// screen or mutes it elsewhere. Closing restores the stored time scale, persists the volume
	/// and restores the BGM. Either way the new pause state is then broadcast.
	/// </summary>
	public void ToggleMenu()
	{
    if(gValueHolder.open_menu_pause)
    {
      gValueHolder.open_menu_pause = false;
      Time.timeScale=gValueHolder.timeScale;
      // Volume changes made with the slider are persisted here on close rather than on every
      // slider change.
      gValueHolder.SetPlayerPrefs("soundVolume");
      
      gSoundMachine.PlaySE(If_close);
      
      gSoundMachine.RetrieveBGM();
    }
    else
    {
      gValueHolder.open_menu_pause = true;
      Time.timeScale=0;

      gSoundMachine.PlaySE(Jingle_pause);
      
      if(Application.loadedLevelName=="SceneTitle")gSoundMachine.SetLowPass();
      else gSoundMachine.MuteBGM();
    }


    // Keeps togglePause equal to the menu flag so the broadcast below carries the current state.
    gValueHolder.togglePause=gValueHolder.open_menu_pause;
    
    // Sends OnTogglePause with the pause flag to every active GameObject in the scene.
    // DontRequireReceiver lets objects without that method ignore it without an error.
    GameObject[] gos = UnityEngine.Object.FindObjectsOfType<GameObject>();
    for(int i=0; i<gos.Length;++i)
    {
    	gos[i].SendMessage("OnTogglePause",gValueHolder.togglePause,SendMessageOptions.DontRequireReceiver);
    }

  }



	/// <summary>
	/// Plays the open sound, then dampens the BGM (low-pass on the title screen, mute elsewhere)
	/// and sets the flag that makes OnGUI draw the shop. It doesn't change the time scale; the
	/// shop's close button handles BGM and time scale on exit.
	/// </summary>
	public void OpenShop()
	{
    gSoundMachine.PlaySE(If_open);
	if(Application.loadedLevelName=="SceneTitle")gSoundMachine.SetLowPass();
	else gSoundMachine.MuteBGM();
	gValueHolder.open_shopping = true;
  }
}
