/*
 * Runs a crane game with two boards, chosen by gValueHolder.gameType (0 or 1), and drives it
 * through an integer gameState machine. Awake caches the shared components, sizes the main and
 * panel camera viewports and places the camera; Start then sets up the active board through
 * SetUpGame. Update reads touches, turns hits on the panel buttons into per-button press states,
 * advances the player-driven states 10 to 50, and orbits or zooms the camera with the remaining
 * fingers. FixedUpdate advances the timed states, runs the daily bonus check and slides the camera
 * between boards, while SetGameState runs each state's entry actions. OnGUI draws the board-switch
 * button, the coin and bonus cut-ins and the instruction text over the scene.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class S_GameManager : MonoBehaviour {
	//*************************************************************************

	public GUISkin GUISkin_menu		;		//*< UIスキン

	/// <summary>
	/// Layer mask for the raycast that Update fires from the sub camera; only colliders on these
	/// layers can register a button hit.
	/// </summary>
	public LayerMask OnlyConpaneMask;	//*< コンパネレイヤー

	public GUIText DebugMessage		;		//*< デバグ用テキスト

	/// <summary>
	/// Rotated about y for the horizontal orbit (clamped to about ±100 degrees). Its world x is
	/// also slid between +30 and -30 when the board changes.
	/// </summary>
	public GameObject camera_root_h	;		//*< カメラ水平回転親
	/// <summary>
	/// Rotated about x for the vertical tilt. Awake starts it at 15 degrees and Update keeps it
	/// between -5 and 30 degrees.
	/// </summary>
	public GameObject camera_root_v	;		//*< カメラ垂直回転親
	/// <summary>
	/// Its local z holds the negated viewing distance, which pinch zoom changes and SetKyoriGakaku
	/// reads to pick the field of view.
	/// </summary>
	public GameObject gCamera		;		//*< メインカメラ
	/// <summary>
	/// Renders the control-panel strip under the main view. Update raycasts through it to find
	/// button hits and slides its x toward the subcamera_posx target.
	/// </summary>
	public GameObject gSubCamera	;		//*< サブカメラ(コン・パネ他)

	/// <summary>
	/// SetUpGame enables every collider under one of these two objects and disables every collider
	/// under the other, based on gameType.
	/// </summary>
	public GameObject kyoutai_L		;		//*< 景品やそのはこぼれ防止用当たり判定シート(左)
	public GameObject kyoutai_R		;		//*< 景品やそのはこぼれ防止用当たり判定シート(右)
	public GameObject kyoutai_futa	;		//*< 本体の蓋

	/// <summary>
	/// SetUpGame moves its x to 47.5 for gameType 0 and to -47.5 for gameType 1, together with
	/// OutletBarrier.
	/// </summary>
	public GameObject goal			;		//*< ココに到達したら景品ゲット

	/// <summary>
	/// Its colliders are switched off on entering state 10 and in Reload, and switched back on in
	/// Reset after the crane is repositioned.
	/// </summary>
	public GameObject OutletBarrier	;		//*< アームの講演に設置してあるバリア
	/// <summary>
	/// Its colliders are switched off on entering state 10 and in Reset, and switched back on in
	/// Reload after the crane is repositioned.
	/// </summary>
	public GameObject OutletBarrier2;		//*< アームの退路をふさぐバリア

	/// <summary>
	/// SetUpGame places it at z = Crane.min_z, with x = -Crane.max_x for gameType 0 and
	/// +Crane.max_x for gameType 1.
	/// </summary>
	public GameObject Crane_dummy	;		//*< クレーンではない取得物リスト用ダミー


	/// <summary>
	/// Buttons of gameType 0. SetGameType copies this set or the _1 set into the private bt_*
	/// fields that the rest of the class uses.
	/// </summary>
	public GameObject bt_start_0	;		//*< スタートボタン
	public GameObject bt_reset_0	;		//*< リロードボタン
	public GameObject bt_H_0		;		//*< 水平アームストップボタン
	public GameObject bt_V_0		;		//*< 垂直アームストップボタン
	public GameObject bt_FF_0		;		//*< FFボタン

	/// <summary>
	/// Buttons of gameType 1. Only the start and reset buttons here get the language texture from
	/// SetEJ.
	/// </summary>
	public GameObject bt_start_1	;		//*< スタートボタン
	public GameObject bt_reset_1	;		//*< リロードボタン
	public GameObject bt_H_1		;		//*< 水平アームストップボタン
	public GameObject bt_V_1		;		//*< 垂直アームストップボタン
	public GameObject bt_FF_1		;		//*< FFボタン


	/// <summary>
	/// Drawn by OnGUI as a strip 16 units high, centred on pConPaneY, across the top edge of the
	/// panel.
	/// </summary>
	public Texture boundary			;
	public Texture cutin_board_nocoin;
	public Texture cutin_board_general;
	/// <summary>
	/// Awake pushes these in digit order, so the array index equals the digit that DspNumber draws.
	/// </summary>
	public Texture num_16x24_0		;
	public Texture num_16x24_1		;
	public Texture num_16x24_2		;
	public Texture num_16x24_3		;
	public Texture num_16x24_4		;
	public Texture num_16x24_5		;
	public Texture num_16x24_6		;
	public Texture num_16x24_7		;
	public Texture num_16x24_8		;
	public Texture num_16x24_9		;


	public AudioClip If_error		;	//*< エラー音
	public AudioClip If_close		;	//*< ポップアップ閉じる音
	public AudioClip If_purchase	;	//*< 購入（加算）音
	public AudioClip If_start		;	//*< スタート（減算）音

	/// <summary>
	/// jgl_reset plays as a jingle on entering states 0 and 200. jgl_idol plays as a sound effect
	/// on entering state 10.
	/// </summary>
	public AudioClip jgl_reset		;	//*< リザルト・リロードジングル１
	public AudioClip jgl_idol		;	//*< ボタン誘い２

	/// <summary>
	/// Starting camera distance. Awake multiplies it once by the viewport height ratio before it
	/// places the camera.
	/// </summary>
	public float camera_dst_ini		;
	/// <summary>
	/// Distance limits for pinch zoom. Together they also form the range that SetKyoriGakaku maps
	/// onto the field of view, so max must differ from min.
	/// </summary>
	public float camera_dst_max		;
	public float camera_dst_min		;
	/// <summary>
	/// Field-of-view range: camera_gkk_min applies at camera_dst_min and camera_gkk_max at
	/// camera_dst_max, with linear interpolation between them.
	/// </summary>
	public float camera_gkk_max		;
	public float camera_gkk_min		;

	/// <summary>
	/// Sub camera x targets for gameType 0: A while pConPaneState is 0, B while it is 1. The _1
	/// pair below serves gameType 1 in the same way.
	/// </summary>
	public float subcamera_posx_A_0	;
	public float subcamera_posx_B_0	;

	public float subcamera_posx_A_1	;
	public float subcamera_posx_B_1	;

	/// <summary>
	/// Loaded by SetGameTypeEJ for the current language and gameType, and drawn behind the
	/// board-switch button in OnGUI.
	/// </summary>
	private Texture bt_switch		;
	/// <summary>
	/// Loaded by SetEJ by language, and applied to every material of both boards' start and reset
	/// buttons.
	/// </summary>
	private Texture tex_btns_A		;

	/// <summary>
	/// Point to the current board's buttons. They stay null until SetGameType first runs from
	/// SetUpGame, so Update depends on Start having run.
	/// </summary>
	private GameObject bt_start		;
	private GameObject bt_reset		;
	private GameObject bt_H			;
	private GameObject bt_V			;
	private GameObject bt_FF		;

	/// <summary>
	/// Loaded from Resources by SetEJ by language; each is unloaded before the replacement is
	/// loaded.
	/// </summary>
	private Texture mes_setPrize		;
	private Texture cutin_text_nocoin	;
	private Texture cutin_text_daily	;
	private Texture cutin_text_bonus	;
	private Texture cutin_text_reset	;
	private Texture cutin_text_gotall	;

	/// <summary>
	/// inst_0 is drawn whenever the instructions show; one of inst_1 to inst_4 blinks below it,
	/// depending on gameState.
	/// </summary>
	private Texture inst_0		;	//*< 「遊ぶには、コインが必要です。」
	private Texture inst_1		;	//*< 「コインより上のボタンで始めよう！」
	private Texture inst_2		;	//*< 「左右に動かしながら止めてごらん。」
	private Texture inst_3		;	//*< 「前後に動かしながら止めてごらん。」
	private Texture inst_4		;	//*< 「もう一度、挑戦しよう！」


	/// <summary>
	/// Per-gameType music, loaded in SetGameType and started with PlayBGM on entering states 20, 30
	/// and 60.
	/// </summary>
	private AudioClip bgm_ready		;
	private AudioClip bgm_go		;
	private AudioClip bgm_catch		;

	//============================================================================

	[HideInInspector]
	public int gameState		=	0		;	//*< ゲームステート
	/// <summary>
	/// Each button state follows Update's cycle: 0 untouched, 1 for exactly one frame after a
	/// press, 2 while held. Game logic acts on 1 so that each press fires once.
	/// </summary>
	[HideInInspector]
	public int bt_start_state	=	0		;	//*< スタートボタン状態
	[HideInInspector]
	public int bt_reset_state	=	0		;	//*< リロードボタン状態
	[HideInInspector]
	public int bt_H_state		=	0		;	//*< 水平アームストップボタン状態
	[HideInInspector]
	public int bt_V_state		=	0		;	//*< 垂直アームストップボタン状態
	[HideInInspector]
	public int bt_FF_state		=	0		;	//*< FFボタン状態

	/// <summary>
	/// Found by tag once in Awake and used for the rest of the object's life.
	/// </summary>
	private S_ValueHolder		gValueHolder	;	//*< S_ValueHolder格納用
	private S_SoundMachine		gSoundMachine	;	//*< サウンドマシン格納用
	private S_Menu				gMenu			;	//*< ゲームメニュー格納用
	private S_OnScreenCatalog	gOnScreenCatalog;	//*< オンスクリーン景品カタログ格納用
	private S_PrizeManager		gPrizeManager	;	//*< プライズマネージャー格納用

	/// <summary>
	/// Found by the object name "Crane_root" rather than by tag. SetGameState drives it through
	/// SetOperation strings.
	/// </summary>
	private S_Crane				Crane			;	//*< クレーン格納用


	/// <summary>
	/// Cleared by every SetGameState call and advanced in FixedUpdate, so timed states measure game
	/// seconds since entry. OnGUI also uses it as the blink clock.
	/// </summary>
	private float pTimer			=	0		;		//*< タイマー
	/// <summary>
	/// Counts down only in state 10 while no popup is open. At zero it runs CheckBonus and restarts
	/// at 1; entering state 10 sets it to 0.5.
	/// </summary>
	private float pBonusCheckTimer	=	0		;		//*< ボーナスチェック用タイマー
	/// <summary>
	/// Accumulates only in state 10. Every 10 game seconds it forces gPrizeManager.CheckColliders;
	/// SetUpGame clears it.
	/// </summary>
	private float pCollisionCheckTimer = 0		;		//*< 当り判定強制実施用タイマー

	/// <summary>
	/// Degrees added to the root angles each frame. One-finger drags set them, and they decay to
	/// zero once no camera finger remains.
	/// </summary>
	private float pCameraVelocityRotH	= 0		;		//*< カメラ水平回転回転速度
	private float pCameraVelocityRotV	= 0		;		//*< カメラ垂直回転回転速度

	/// <summary>
	/// Low-pass filtered finger movement, normalised by the screen size. Each frame blends half the
	/// old value with half the new one.
	/// </summary>
	private float pLowPassX			=	0		;		//*< 指の横の動き
	private float pLowPassY			=	0		;		//*< 指の縦の動き
	private float pLowPassZoom		=	0		;		//*< 指の距離の動き

	/// <summary>
	/// Panel boundary in top-down GUI coordinates. Screen-space code converts it with Screen.height
	/// - pConPaneY.
	/// </summary>
	private int pConPaneY			=	0		;		//*< コンパネ下限Y座標
	/// <summary>
	/// Set to 0 on entering states 0 and 10 and to 1 on entering state 20. OnGUI shows the
	/// board-switch button only while it is 0.
	/// </summary>
	private int pConPaneState		=	0		;		//*< コンパネサブカメラ位置用
														//		0:画面下、撮影用
														//		1:画面中、操作用

	private bool pControlable				;		//*< マウス・指による操作の可否

	/// <summary>
	/// Ten digit textures indexed 0 to 9, passed to DspNumber.
	/// </summary>
	private UnityScript.Lang.Array	pNumArray_16x24		;		//*< 16x24数字

	//************************************************************
	//* 起動時処理
	//************************************************************
	public virtual void Awake(){
		//-------------------------------------------------
		//* 数字配列
		//-------------------------------------------------
		pNumArray_16x24 = new UnityScript.Lang.Array();
		// Push order fixes the index-to-digit mapping; reordering these lines would draw the wrong
		// digits.
		pNumArray_16x24.Push(num_16x24_0);
		pNumArray_16x24.Push(num_16x24_1);
		pNumArray_16x24.Push(num_16x24_2);
		pNumArray_16x24.Push(num_16x24_3);
		pNumArray_16x24.Push(num_16x24_4);
		pNumArray_16x24.Push(num_16x24_5);
		pNumArray_16x24.Push(num_16x24_6);
		pNumArray_16x24.Push(num_16x24_7);
		pNumArray_16x24.Push(num_16x24_8);
		pNumArray_16x24.Push(num_16x24_9);

		//-------------------------------------------------
		//* S_ValueHolderをゲット
		//-------------------------------------------------
		GameObject valueHolderObject = null;
		// Each service is looked up by tag and its component cast directly. GetComponent runs on
		// the result whether or not the warning printed.
		valueHolderObject = GameObject.FindWithTag("ValueHolder");
		if(valueHolderObject == null ){
			print("WARNING:GameManager CANNOT find ValueHolder!!!!!");
		}
		gValueHolder = (S_ValueHolder)valueHolderObject.GetComponent(typeof(S_ValueHolder));

		//-------------------------------------------------
		//* SoundMachineをゲット
		//-------------------------------------------------
		GameObject soundMachineObject = null;
		soundMachineObject = GameObject.FindWithTag("SoundMachine");
		if(soundMachineObject == null ){
			print("WARNING:GameManager CANNOT find SoundMachine!!!!!");
		}
		gSoundMachine = (S_SoundMachine)soundMachineObject.GetComponent(typeof(S_SoundMachine));

		//-------------------------------------------------
		//* Menuをゲット
		//-------------------------------------------------
		GameObject menuObject = null;
		menuObject = GameObject.FindWithTag("Menu");
		if(menuObject == null ){
			print("WARNING:GameManager CANNOT find Menu!!!!!");
		}
		gMenu = (S_Menu)menuObject.GetComponent(typeof(S_Menu));
	
		//-------------------------------------------------
		//* OnScreenCatalogをゲット
		//-------------------------------------------------
		GameObject onScreenCatalogObject = null;
		onScreenCatalogObject = GameObject.FindWithTag("OnScreenCatalog");
		if(onScreenCatalogObject == null ){
			print("OnScreenCatalogが見つからない！:GameManager");
		}
		gOnScreenCatalog = (S_OnScreenCatalog)onScreenCatalogObject.GetComponent(typeof(S_OnScreenCatalog));

		GameObject prizeManagerObject = null;
		prizeManagerObject = GameObject.FindWithTag("PrizeManager");
		// This lookup calls GetComponent only when the object was found; otherwise gPrizeManager
		// stays null, and Start calls GameInit on it next.
		if(prizeManagerObject) gPrizeManager = (S_PrizeManager)prizeManagerObject.GetComponent(typeof(S_PrizeManager));
		else print("gPrizeManagerの取得に失敗したぞよ");

		//-------------------------------------------------
		//* クレーンをゲット
		//-------------------------------------------------
		GameObject crane_root = null;
		// Crane_root is found by name, so renaming that object in the scene breaks this lookup.
		crane_root = GameObject.Find("Crane_root");
		if(crane_root == null ){
			print("WARNING*GameManager CANNOT find Crane!!!!");
		}
		Crane = (S_Crane)crane_root.GetComponent(typeof(S_Crane));

		//-------------------------------------------------
		//* コンパネ下部座標
		//-------------------------------------------------
		pConPaneY = (int)(gValueHolder.bottomLine - 160 * gValueHolder.Hi_h);	//* コンパネの下部Ｙ座標

		//-------------------------------------------------
		//* メインカメラの描画画角
		//-------------------------------------------------
		Camera pCamera = null;
		pCamera = (Camera)gCamera.GetComponent(typeof(Camera));
		// Camera.pixelRect counts y from the bottom, hence Screen.height - pConPaneY. Example:
		// Screen.height 1136, pConPaneY 976, offsetY 0 gives a rect from y 160 with height 976.
		pCamera.pixelRect = new Rect(gValueHolder.offsetX, Screen.height - pConPaneY, Screen.width - (gValueHolder.offsetX * 2), pConPaneY - gValueHolder.offsetY );

		// Ratio of the real viewport height to the logical one at this Hi_h. A viewport 10% taller
		// than logicalH - 160 scaled gives 1.1, pushing the start distance out by 10%.
		float kyori_tate = (gValueHolder.bottomLine - 160 * gValueHolder.Hi_h - gValueHolder.offsetY) / ((gValueHolder.logicalH - 160) * gValueHolder.Hi_h);
		// camera_dst_ini is scaled in place, so the Inspector value is multiplied only once per
		// Awake.
		camera_dst_ini *= kyori_tate;

		//-------------------------------------------------
		//* カメラ関連
		//-------------------------------------------------
		pCameraVelocityRotH	=	0			;
		pCameraVelocityRotV	=	0			;

		pLowPassX			=	0			;
		pLowPassY			=	0			;
		pLowPassZoom		=	0			;

		// Initial vertical tilt, within the 355-to-30 degree range that Update enforces.
		int kaku_tateMuki = 15;
		Vector3 rootAngles = camera_root_v.transform.localEulerAngles;
		rootAngles.x = kaku_tateMuki;
		camera_root_v.transform.localEulerAngles = rootAngles;
		Vector3 cameraPos = gCamera.transform.position;
		// Writes world z, while zoom and SetKyoriGakaku work on local z; the two agree only if the
		// camera's parents leave z unchanged.
		cameraPos.z = -camera_dst_ini;
		gCamera.transform.position = cameraPos;

		// Must follow the distance assignment, because SetKyoriGakaku derives the field of view
		// from the camera's current z.
		SetKyoriGakaku();

		//-------------------------------------------------
		//* サブカメラの描画画角
		//-------------------------------------------------
		pCamera = (Camera)gSubCamera.GetComponent(typeof(Camera));
		// Starts at Screen.height - bottomLine and is 160*Hi_h tall, so its top edge equals the
		// main view's bottom edge (Screen.height - pConPaneY) and the two viewports abut.
		pCamera.pixelRect = new Rect(gValueHolder.offsetX, Screen.height - gValueHolder.bottomLine, Screen.width - (gValueHolder.offsetX * 2), 160 * gValueHolder.Hi_h );

		pConPaneState = 0;	//* コンパネは撮影用の手前にセット

		//-------------------------------------------------
		//* デバッグ用メッセージオブジェクトが残ってたら除去
		//-------------------------------------------------
		if(DebugMessage != null && gValueHolder.debug == false){
			// Destroying the component and nulling the field makes the debug text writes in Update
			// skip when debug is off.
			Destroy(DebugMessage);
			DebugMessage = null;
		}

	}

	//************************************************************
	//* 最初だけ処理
	//************************************************************
	public virtual void Start () {
		//-------------------------------------------------
		//* 現在進行中のゲーム内で必要な初期化
		//-------------------------------------------------
		gPrizeManager.GameInit();

		//-------------------------------------------------
		//* セットアップ
		//-------------------------------------------------
		SetUpGame();
	}

	//************************************************************
	//* 毎フレームの処理
	//************************************************************
	public virtual void Update() {
		//-------------------------------------------------
		//* 操作可能か
		//-------------------------------------------------
		pControlable = true;
		// Any open popup or cut-in blocks all touch handling for the frame, so the button states
		// keep their last values until the popup closes.
		if(		gValueHolder.open_menu_pause				){		pControlable  = false;
		}else if( gValueHolder.open_catalog 				){		pControlable  = false;
		}else if( gValueHolder.open_details					){		pControlable = false;
		}else if( gValueHolder.open_shopping				){		pControlable  = false;
		}else if( gValueHolder.open_cutIn_money				){		pControlable  = false;
		}else if( gValueHolder.open_cutIn_noad				){		pControlable  = false;
		}else if( gValueHolder.open_cutIn_addcoins			){		pControlable  = false;
		}else if( 0 < gValueHolder.open_cutIn_bonus			){		pControlable  = false;
		}

		//-------------------------------------------------
		//* ゲームの操作
		//-------------------------------------------------
		if(pControlable == true){

			//-------------------------------------------------
			//* マルチタッチへの対応
			//-------------------------------------------------

			int i						;	//*< タッチするための数値
			// Indices into Input.touches for the first two camera fingers; they are assigned only
			// in the two-finger branch.
			int f1fin					;	//*< 指本１番目で有効な指の番号を格納
			int f2fin					;	//*< 指本２番目で有効な指の番号を格納

			float deltax				;	//*< 指１番目の移動量
			float deltay				;	//*< 指１番目の移動量

			float powdx					;	//*< 指１番目の移動量
			float powdy					;	//*< 指１番目の移動量

			float angleH				;	//*< 水平回転角
			float angleV				;	//*< 垂直回転角

			// Per-frame summary for each button: 0 no touch, 1 a touch began on it, 2 a touch is
			// moving or resting on it. Began cannot lower a 2, and Ended and Canceled touches
			// leave the value unchanged.
			int startQty	=	0		;	//*< スタートボタンに触れているポインタの状態
			int resetQty	=	0		;	//*< リロードボタンに触れているポインタの状態
			int hQty		=	0		;	//*< 水平アームストップボタンに触れているポインタの状態
			int vQty		=	0		;	//*< 垂直アームストップボタンに触れているポインタの状態
			int ffQty		=	0		;	//*< FFボタンに触れているポインタの状態
			string message				;	//*< デバッグ用メッセージ

			message = "";
			// Indices of touches inside the play area but above the panel; its length chooses
			// between inertia, one-finger rotation and pinch.
			UnityScript.Lang.Array activeFinger = new UnityScript.Lang.Array();	//* 有効な指リストの初期化

			for(i = 0; i < Input.touchCount; i++){
				// Touch positions count y from the bottom, so each top-down GUI bound is converted
				// with Screen.height minus it. Touches outside this box are ignored entirely.
				if(Input.touches[i].position.x >= gValueHolder.offsetX		){	//*< 左オフセットより右
				  	if(Input.touches[i].position.x <= gValueHolder.rightLine		){	//*< 右ラインより左
				    	if(Input.touches[i].position.y <= Screen.height - gValueHolder.offsetY ){	//*< 下オフセットより上
						    if(Input.touches[i].position.y >= Screen.height - gValueHolder.bottomLine ){	//*< 下ラインより上

				  				//-------------------------------------------------
				  				//* ボタン用当り判定に重なっていないかをチェック
				  				//-------------------------------------------------
								if(Input.touches[i].position.y <= Screen.height - pConPaneY ){
									//* 操作用カメラは移動できるので、コン・パネが映っている可能性がある
									//* 撮影用カメラが動かないので、撮影用カメラにとっては映ることはない。
									//* なので、Y位置による条件分岐を挟む。
									Camera pCamera = null;
									// The sub camera is used because its viewport is the panel
									// strip; the main camera would not map panel touches onto the
									// buttons.
									pCamera = (Camera)gSubCamera.GetComponent(typeof(Camera));
									// Cast at most 200 units against OnlyConpaneMask only, so
									// scene geometry in front of a button cannot block the hit.
									Ray pRay = pCamera.ScreenPointToRay(Input.touches[i].position);
									RaycastHit pHit  = new RaycastHit();
									if(Physics.Raycast( pRay, out pHit, 200, OnlyConpaneMask )){
										// Compared with the bt_* fields, so only the current
										// board's buttons can register.
										if(pHit.transform.gameObject == bt_start){
											switch(Input.touches[i].phase){
											case TouchPhase.Began:
												// A touch that began this frame raises the count
												// only to 1; another touch already resting on the
												// button keeps it at 2.
												if(1 > startQty) startQty = 1;
												break;
											case TouchPhase.Moved:
											case TouchPhase.Stationary:
												startQty = 2;
												break;
											}
										}
										if(pHit.transform.gameObject == bt_reset){
											switch(Input.touches[i].phase){
											case TouchPhase.Began:
												if(1 > resetQty) resetQty = 1;
												break;
											case TouchPhase.Moved:
											case TouchPhase.Stationary:
												resetQty = 2;
												break;
											}
										}
										if(pHit.transform.gameObject == bt_H){
											switch(Input.touches[i].phase){
											case TouchPhase.Began:
												if(1 > hQty) hQty = 1;
												break;
											case TouchPhase.Moved:
											case TouchPhase.Stationary:
												hQty = 2;
												break;
											}
										}
										if(pHit.transform.gameObject == bt_V){
											switch(Input.touches[i].phase){
											case TouchPhase.Began:
												if(1 > vQty) vQty = 1;
												break;
											case TouchPhase.Moved:
											case TouchPhase.Stationary:
												vQty = 2;
												break;
											}
										}
										if(pHit.transform.gameObject == bt_FF){
											switch(Input.touches[i].phase){
											case TouchPhase.Began:
												if(1 > ffQty) ffQty = 1;
												break;
											case TouchPhase.Moved:
											case TouchPhase.Stationary:
												ffQty = 2;
												break;
											}
										}
			  						}
							  	}else{
								  	// Touches above the panel line never reach the raycast; they
								  	// steer the camera instead.
								  	activeFinger.Push(i);	//* 有効な指リストに追加
							  	}

						    }	//* 下ラインより上
				    	}	//* 下オフセットより上
				  	}	//* 右ラインより左
				}	//* 左オフセットより右
			}	//***** for(i = 0; i < Input.touchCount; i++){ End *****

			//-------------------------------------------------
			//* 当り判定の履歴を更新
			//-------------------------------------------------
			////* bt_start
			if(bt_start_state == 0){
				// Only a touch that began on the button starts a press. A finger sliding onto it
				// gives a count of 2 and does not trigger.
				if(startQty == 1) bt_start_state = 1;				//*< 未接触 -> 接触、当たれ状態
			}else if(bt_start_state == 1){
				// State 1 lasts exactly one frame: the next frame moves it to 2 while the button
				// is still touched, or back to 0.
				if(0 < startQty) bt_start_state = 2;				//*< 接触、当たれ -> 接触、当たり中
				else	bt_start_state = 0;							//*< 接触、当たれ -> 未接触
			}else if(bt_start_state == 2){
				if(startQty == 0) bt_start_state = 0;				//*< 接触、当たり中 -> 未接触
			}

			////* bt_reset
			if(bt_reset_state == 0){
				if(resetQty == 1) bt_reset_state = 1;				//*< 未接触 -> 接触、当たれ状態
			}else if(bt_reset_state == 1){
				if(0 < resetQty) bt_reset_state = 2;				//*< 接触、当たれ -> 接触、当たり中
				else	bt_reset_state = 0;							//*< 接触、当たれ -> 未接触
			}else if(bt_reset_state == 2){
				if(resetQty == 0) bt_reset_state = 0;				//*< 接触、当たり中 -> 未接触
			}

			////* bt_H
			if(bt_H_state == 0){
				if(hQty == 1) bt_H_state = 1;					//*< 未接触 -> 接触、当たれ状態
			}else if(bt_H_state == 1){
				if(0 < hQty) bt_H_state = 2;					//*< 接触、当たれ -> 接触、当たり中
				else	bt_H_state = 0;								//*< 接触、当たれ -> 未接触
			}else if(bt_H_state == 2){
				if(hQty == 0) bt_H_state = 0;					//*< 接触、当たり中 -> 未接触
			}

			////* bt_V
			if(bt_V_state == 0){
				if(vQty == 1) bt_V_state = 1;					//*< 未接触 -> 接触、当たれ状態
			}else if(bt_V_state == 1){
				if(0 < vQty) bt_V_state = 2;					//*< 接触、当たれ -> 接触、当たり中
				else	bt_V_state = 0;								//*< 接触、当たれ -> 未接触
			}else if(bt_V_state == 2){
				if(vQty == 0) bt_V_state = 0;					//*< 接触、当たり中 -> 未接触
			}

			////* bt_FF
			if(bt_FF_state == 0){
				// Unlike the other buttons, FF also starts a press when a finger slides onto it
				// (count 2).
				if(0 < ffQty) bt_FF_state = 1;					//*< 未接触 -> 接触、当たれ状態
			}else if(bt_FF_state == 1){
				if(0 < ffQty) bt_FF_state = 2;				//*< 接触、当たれ -> 接触、当たり中
				else	bt_FF_state = 0;							//*< 接触、当たれ -> 未接触
			}else if(bt_FF_state == 2){
				if(ffQty == 0) bt_FF_state = 0;				//*< 接触、当たり中 -> 未接触
			}

			//-------------------------------------------------
			//* ボタンのモデル位置の更新
			//-------------------------------------------------
			if(0 < bt_start_state){
				// Sets world y to -0.3 while pressed and back to 0 when released; the y position
				// is absolute, not an offset from the model's rest height.
				Vector3 btPos = bt_start.transform.position;
				btPos.y = -0.3f;
				bt_start.transform.position = btPos;
			}else{
				Vector3 btPos = bt_start.transform.position;
				btPos.y = 0;
				bt_start.transform.position = btPos;
			}

			if(0 < bt_reset_state){
				Vector3 btPos = bt_reset.transform.position;
				btPos.y = -0.3f;
				bt_reset.transform.position = btPos;
			}else{
				Vector3 btPos = bt_reset.transform.position;
				btPos.y = 0;
				bt_reset.transform.position = btPos;
			}

			if(0 < bt_H_state){
				Vector3 btPos = bt_H.transform.position;
				btPos.y = -0.3f;
				bt_H.transform.position = btPos;
			}else{
				Vector3 btPos = bt_H.transform.position;
				btPos.y = 0;
				bt_H.transform.position = btPos;
			}

			if(0 < bt_V_state){
				Vector3 btPos = bt_V.transform.position;
				btPos.y = -0.3f;
				bt_V.transform.position = btPos;
			}else{
				Vector3 btPos = bt_V.transform.position;
				btPos.y = 0;
				bt_V.transform.position = btPos;
			}

			if(0 < bt_FF_state){
				Vector3 btPos = bt_FF.transform.position;
				btPos.y = -0.3f;
				bt_FF.transform.position = btPos;
			}else{
				Vector3 btPos = bt_FF.transform.position;
				btPos.y = 0;
				bt_FF.transform.position = btPos;
			}

			// Only states 10 to 50 react to buttons here. FixedUpdate times 0 to 11 and 60, while
			// neither method here advances 70 to 100.
			switch(gameState){
			case 10:	//* REAADY 1
				// The fee depends on the board. Because the check is bt_start_state == 1, a held
				// finger pays only once.
				if(bt_start_state == 1 ){
					int fee;
					if(gValueHolder.gameType == 0){
						fee = gValueHolder.fee_play_0;
					}else{
						fee = gValueHolder.fee_play_1;
					}
					// With too few coins (fee 3, coins 2) the error sounds, the no-coin cut-in
					// opens and the state stays at 10.
					if(fee > gValueHolder.coins){
						gSoundMachine.PlaySE(If_error);
						gValueHolder.open_cutIn_money = true;
					}else{
						// Pays, counts the play for this board and saves before locking the start
						// button, so the counters persist even if the round never finishes.
						gValueHolder.SubCoins(fee);
						gSoundMachine.PlaySE(If_start);
						if(gValueHolder.gameType == 0){
							gValueHolder.playcount_0++;
							gValueHolder.SetPlayerPrefs("playcount_0");
						}else{
							gValueHolder.playcount_1++;
							gValueHolder.SetPlayerPrefs("playcount_1");
						}

						// instcount stops at 0; OnGUI shows the instructions only while it is
						// positive.
						if(0 < gValueHolder.instcount){
							gValueHolder.instcount--;
							gValueHolder.SetPlayerPrefs("instcount");
						}

						// Counts plays without a catch; PrizeGoaled sets it back to 0.
						gValueHolder.playcount_noprize++;
						gValueHolder.SetPlayerPrefs("playcount_noprize");

						gValueHolder.SaveEverything();
						// State 11 keeps the start button unusable for 2 game seconds before
						// FixedUpdate moves to state 20.
						SetGameState(11);
					}
				}else if(bt_reset_state == 1){
					// The reload button charges its own fee and calls Reset, which rebuilds the
					// prizes and goes to state 0.
					int fee;
					if(gValueHolder.gameType == 0){
						fee = gValueHolder.fee_reload_0;
					}else{
						fee = gValueHolder.fee_reload_1;
					}
					if(fee > gValueHolder.coins){
						gSoundMachine.PlaySE(If_error);
						gValueHolder.open_cutIn_money = true;
					}else{
						gValueHolder.SubCoins(fee);
						gSoundMachine.PlaySE(If_start);
						Reset();
					}
				}
				break;
			case 20:	//* REAADY 2
				// Pressing H starts the horizontal move (30). Releasing it (bt_H_state back to 0)
				// stops the move (40), so the arm travels only while H is held.
				if(bt_H_state == 1) SetGameState(30);
				break;
			case 30:	//* REAADY 3
				// Waits for every touch to leave H; the one-frame state 1 becomes 2 first, and
				// only a full release gives 0.
				if(bt_H_state == 0) SetGameState(40);
				break;
			case 40:	//* REAADY 4
				// Same press-and-release pattern for V: 40 to 50 on press, 50 to 60 on release,
				// and the release starts the catch.
				if(bt_V_state == 1) SetGameState(50);
				break;
			case 50:	//* REAADY 5
				if(bt_V_state == 0) SetGameState(60);
				break;
			}


			//-------------------------------------------------
			//* 指による操作
			//-------------------------------------------------
			////* 指が1本以下の時の慣性
			if(activeFinger.length == 0){
				////* 水平回転の慣性
				float deceleration = 0;
				// Friction scales with frame time. Example: speed 2, cameraRsst_h 4, deltaTime
				// 0.02 removes 0.08 per frame, so the spin stops after 25 frames.
				deceleration = gValueHolder.cameraRsst_h * Time.deltaTime;
				//* 減速 -->
					if(0 <= pCameraVelocityRotH){		//* 指を離した時点で、カメラが正方向に回転している
						// A step that crosses zero lands below 0.0001 and is snapped to exactly 0,
						// so the spin never reverses.
						pCameraVelocityRotH	-=	deceleration ;
						if(pCameraVelocityRotH < 0.0001f ) pCameraVelocityRotH = 0 ;
					}else{						//* 指を離した時点で、カメラが負方向に回転している
						pCameraVelocityRotH	+=	deceleration ;
						if(-0.0001f < pCameraVelocityRotH ) pCameraVelocityRotH = 0 ;
					}
				//* 減速 <--

				//* カメラを回転
				angleH = 0 ;
				if(0 < Mathf.Abs(pCameraVelocityRotH)  ){			//* カメラが回転するならば
					// Euler angles read back in 0 to 360, so the left limit appears as 260 rather
					// than -100.
					angleH = (camera_root_h.transform.localEulerAngles).y ;
					angleH += pCameraVelocityRotH;

    				// Clamps yaw to -100..+100 degrees across the wrap. Example: 95 + 8 = 103
    				// becomes 100, and 262 - 5 = 257 becomes 260.
    				if( (100 < angleH) && (angleH < 180) ) angleH = 100;
    				else if( (180 < angleH) && (angleH < 260) ) angleH = 260;

    				Vector3 eulerH = camera_root_h.transform.localEulerAngles;
    				eulerH.y = angleH;
    				camera_root_h.transform.localEulerAngles = eulerH;
				}

				////* 垂直回転の慣性
				deceleration = gValueHolder.cameraRsst_v * Time.deltaTime;
				//* 減速 -->
					if(0 <= pCameraVelocityRotV){		//* 指を離した時点で、カメラが正方向に回転している
						pCameraVelocityRotV	-=	deceleration ;
						if(pCameraVelocityRotV < 0.0001f ) pCameraVelocityRotV = 0 ;
					}else{						//* 指を離した時点で、カメラが負方向に回転している
						pCameraVelocityRotV	+=	deceleration ;
						if(-0.0001f < pCameraVelocityRotV ) pCameraVelocityRotV = 0 ;
					}
				//* 減速 <--

				//* カメラを回転
				angleV = 0 ;
				if(0 < Mathf.Abs(pCameraVelocityRotV)  ){			//* カメラが回転するならば
					angleV = (camera_root_v.transform.localEulerAngles).x ;
					// Subtracted, so a positive (upward) drag lowers the x tilt.
					angleV -= pCameraVelocityRotV;

    				// Keeps pitch between -5 and 30 degrees. Example: 28 + 4 = 32 becomes 30, and
    				// 357 - 4 = 353 becomes 355.
    				if( (30 < angleV) && (angleV < 180) ) angleV = 30;
    				else if( (180 < angleV) && (angleV < 355) ) angleV = 355;

    				Vector3 eulerV = camera_root_v.transform.localEulerAngles;
    				eulerV.x = angleV;
    				camera_root_v.transform.localEulerAngles = eulerV;
				}
			////* 指が１本の時の操作
			}else if(activeFinger.length == 1){
				////* 指の移動量に反応
				//* 毎フレーム累積や続投ができるので、前に動いた分と今の動作を足したやつ
				deltax = Input.touches[(int)activeFinger[0]].deltaPosition.x ;
				deltay = Input.touches[(int)activeFinger[0]].deltaPosition.y ;

				//* 画面の縦横サイズで正規
				deltax = deltax / Screen.width ;
				deltay = deltay / Screen.height ;

				//* 前に動いた分と今の動作の重み付け
				pLowPassX = (pLowPassX * 0.5f) + (deltax * 0.5f ) ;
				pLowPassY = (pLowPassY * 0.5f) + (deltay * 0.5f ) ;

				//* 強弱の表現。指のわずかな移動でも少し動くのはiPhoneっぽいのでダーメ、動かない感じを表現したい。
				float obitenSign = 1;	//正負記憶用
				if(pLowPassX >= 0) obitenSign = 1;	else obitenSign = -1;
				powdx = Mathf.Abs(pLowPassX) ;
				// Any platform string other than the three listed uses the same exponents as
				// "ios".
				if(gValueHolder.platform == "android" ) powdx = Mathf.Pow(powdx, 1.2f);
				else if(gValueHolder.platform == "ios") powdx = Mathf.Pow(powdx, 1.4f);
				else if(gValueHolder.platform == "amazon") powdx = Mathf.Pow(powdx, 1.2f);
				else powdx = Mathf.Pow(powdx, 1.4f);
				powdx = powdx * obitenSign;

				if(pLowPassY >= 0) obitenSign = 1;	else obitenSign = -1;
				powdy = Mathf.Abs(pLowPassY) ;
				if(gValueHolder.platform == "android" ) powdy = Mathf.Pow(powdy, 1.1f);
				else if(gValueHolder.platform == "ios") powdy = Mathf.Pow(powdy, 1.2f);
				else if(gValueHolder.platform == "amazon") powdy = Mathf.Pow(powdy, 1.1f);
				else powdy = Mathf.Pow(powdy, 1.2f);
				powdy = powdy * obitenSign;

				// Speeds are kept in fields so that the inertia branch continues the spin after
				// the finger lifts.
				pCameraVelocityRotH = powdx * gValueHolder.cameraSpd_h;
				pCameraVelocityRotV = powdy * gValueHolder.cameraSpd_v;

				//* 水平回転
				angleH = (camera_root_h.transform.localEulerAngles).y ;
				angleH += pCameraVelocityRotH;

    			if( (100 < angleH) && (angleH < 180) ) angleH = 100;
    			else if( (180 < angleH) && (angleH < 260) ) angleH = 260;

    			Vector3 eulerH = camera_root_h.transform.localEulerAngles;
    			eulerH.y = angleH;
    			camera_root_h.transform.localEulerAngles = eulerH;

				//* 垂直回転
				angleV = (camera_root_v.transform.localEulerAngles).x ;
				angleV -= pCameraVelocityRotV;

    			if( (30 < angleV) && (angleV < 180) ) angleV = 30;
    			else if( (180 < angleV) && (angleV < 355) ) angleV = 355;
	    
    			Vector3 eulerV = camera_root_v.transform.localEulerAngles;
    			eulerV.x = angleV;
    			camera_root_v.transform.localEulerAngles = eulerV;

				// Clears the pinch filter so an old zoom trend cannot resume when a second finger
				// lands.
				pLowPassZoom = 0;
			////* 指が２本の時の操作
			}else if(activeFinger.length == 2){
				// Zoom runs only when both fingers report Moved in the same frame; a resting
				// finger pauses it.
				f1fin = (int)activeFinger[0]	;
				f2fin = (int)activeFinger[1]	;

				////* 指が２本の時にやりたいこと、回転からピンチへ切替
				if(Input.GetTouch(f1fin).phase == TouchPhase.Moved){
					if(Input.GetTouch(f2fin).phase == TouchPhase.Moved){
						//f1をf2で割ってminimumのベクトルを出す。
						//f1からminimumのベクトルを引いたベクトルをf1Rとして
						//f1をForwardし、f1とf2のベクトルをRight、Upで定義する。
						//RightとUpの外積（cross）をとり、Forwardとの内積（dot）をとると
						//f1を＋ベクトル方向に動かすと＋の値が取れるはずだ。
						Vector2 vRd1ToRd2 = (Input.GetTouch(f1fin).position - Input.GetTouch(f2fin).position);
						Vector2 vRd1R = ( Input.GetTouch(f1fin).position - Input.GetTouch(f1fin).deltaPosition) - (Input.GetTouch(f2fin).position - Input.GetTouch(f2fin).deltaPosition);
						// Positive when the fingers spread apart, negative when they pinch
						// together.
						float mag2 = vRd1ToRd2.magnitude - vRd1R.magnitude ;

						//* 反応を大きくする処理と、正規化 -->
						mag2 = mag2 / Screen.width;

						if( -1 > mag2 ){
							mag2 = -1;
						}else if(mag2 >= 1){
							mag2 = 1;
						}

						//* ローパス・・・処理、スパスパ切り替える（１と0）ことでモーションでのあそびの狭さを表現
						pLowPassZoom = (pLowPassZoom * 0.5f) + (mag2 * 0.5f ) ;

						//* 動く時、止まる時
						mag2 = Mathf.Abs(pLowPassZoom ) ;
						// Same dead-zone curve as rotation: the filtered magnitude is raised to
						// the power 1.4 and its sign is decided below.
						mag2 = Mathf.Pow(mag2,1.4f);

						// A negative trend (pinching together) moves the camera back up to
						// camera_dst_max. Spreading moves it closer down to camera_dst_min, and
						// each move refreshes the field of view.
						if(pLowPassZoom < 0){
							Vector3 zoomPos = gCamera.transform.localPosition;
							zoomPos.z = gCamera.transform.localPosition.z - (gValueHolder.cameraSpd_pinchiOut * 10 * mag2);
							gCamera.transform.localPosition = zoomPos;
							// Applies the move first and then snaps an overshoot to the limit, so
							// z never goes past -camera_dst_max.
							if(gCamera.transform.localPosition.z <= -camera_dst_max ){
								zoomPos.z = -camera_dst_max ;
								gCamera.transform.localPosition = zoomPos;
							}
							SetKyoriGakaku();
						}else if(0 < pLowPassZoom){
							Vector3 zoomPos = gCamera.transform.localPosition;
							// Moving toward the board raises z; if it reaches -camera_dst_min or
							// higher, it is pinned there.
							zoomPos.z = gCamera.transform.localPosition.z + (gValueHolder.cameraSpd_pinchiIn * 10 * mag2);
							gCamera.transform.localPosition = zoomPos;
							if(-camera_dst_min <= gCamera.transform.localPosition.z ){
								zoomPos.z = -camera_dst_min ;
								gCamera.transform.localPosition = zoomPos;
							}
							SetKyoriGakaku();
						}
					}
				}

				//* 指が２本の時は他のずりが入る余地を無くす。
				pLowPassX = 0;
				pLowPassY = 0;
			}else{
				//* 指が3本以上のときは全ての効果量を0
				pLowPassX = 0;
				pLowPassY = 0;
				pLowPassZoom = 0;
			}
			//***** マルチタッチへの対応　End *****

			message = message + "\ncameraZ:" + gCamera.transform.localPosition.z;
			if(DebugMessage != null ) DebugMessage.text = message;

		}	//***** if(pControlable == true){ End *****

		//-------------------------------------------------
		//* コンパネ撮影操作切り替え
		//-------------------------------------------------
		float subcamera_posx = 0;
		// Runs even while popups block input, so the panel camera keeps gliding to its target.
		if(gValueHolder.gameType == 0){
			if(pConPaneState == 0){
				subcamera_posx = subcamera_posx_A_0 ;
			}else{
				subcamera_posx = subcamera_posx_B_0;
			}
		}else{
			if(pConPaneState == 0){
				subcamera_posx = subcamera_posx_A_1 ;
			}else{
				subcamera_posx = subcamera_posx_B_1;
			}
		}

		// Moves 10 units per second without overshoot. Example: from x 0 to a target of 3 at
		// deltaTime 0.02 steps 0.2 per frame, arriving after 15 frames.
		if(gSubCamera.transform.position.x < subcamera_posx){
			Vector3 subPos = gSubCamera.transform.position;
			subPos.x += 10 * Time.deltaTime;
			if(subPos.x > subcamera_posx){
				subPos.x = subcamera_posx;
			}
			gSubCamera.transform.position = subPos;
		}else if(gSubCamera.transform.position.x > subcamera_posx){
			Vector3 subPos = gSubCamera.transform.position;
			subPos.x -= 10 * Time.deltaTime;
			if(subPos.x < subcamera_posx){
				subPos.x = subcamera_posx;
			}
			gSubCamera.transform.position = subPos;
		}

	}


	//************************************************************
	//* カメラとコンパネ間との距離に応じた必要な広角
	//************************************************************
	public virtual void SetKyoriGakaku(){
		// Turns -z into a 0..1 fraction of the zoom range. Example: min 10, max 30, z -20 gives
		// 0.5.
		float mag = gCamera.transform.localPosition.z * -1 - camera_dst_min;
		float magd = camera_dst_max - camera_dst_min;
		mag = mag / magd;

		// Interpolates the field of view; with gkk 40..60 the example gives 50. Distances outside
		// the range are not clamped and extrapolate.
		magd = camera_gkk_max - camera_gkk_min;
		magd = magd * mag;
		magd = magd + camera_gkk_min;

		// Only the field of view changes; the viewport set in Awake is left alone.
		Camera pCamera = (Camera)gCamera.GetComponent(typeof(Camera));
		pCamera.fieldOfView = magd;

	}

	//************************************************************
	//* 物理演算用処理
	//************************************************************
	public virtual void FixedUpdate(){
		// Advances in game time, so a larger Time.timeScale shortens every wait below in real
		// time.
		pTimer += Time.fixedDeltaTime;
		switch(gameState){
		case 0:	//* RESET 1
			// State 0 waits more than 10 game seconds and then jumps straight to 7.
			if(pTimer > 10) SetGameState(7);
			break;
		case 1:	//* RESET 2
		case 2:	//* RESET 3
		case 3:	//* RESET 4
		case 4:	//* RESET 5
		case 5:	//* RESET 6
		case 6:	//* RESET 7
			// States 1 to 6 each step to the next after 2 seconds, with 6 leading to 7.
			if(pTimer > 2) SetGameState(gameState + 1);
			break;
		case 7:	//* GAME TYPE CHANGE 2
			// Entering 7 doubles timeScale, so with a base of 1 these 3 game seconds last 1.5 real
			// seconds.
			if(pTimer > 3) SetGameState(8);
			break;
		case 8:	//* GAME TYPE CHANGE 3
			// After Reset the full path is 0 (10 s), 7 (3 s), 8 (2 s), then 10; Reload starts at
			// 7, for about 5 game seconds.
			if(pTimer > 2) {
				gPrizeManager.RestrainPrizes(gValueHolder.gameType);
				gPrizeManager.CheckColliders();
				SetGameState(10);
			}
			break;
		case 10:	//* REAADY 1
			// Unlike Update's check, this list includes open_howTo, so the How-to screen pauses
			// the bonus check without blocking touches.
			bool isShowingPopup = false;
			     if(gValueHolder.open_shopping)				isShowingPopup = true;
			else if(gValueHolder.open_menu_pause)			isShowingPopup = true;
			else if(gValueHolder.open_catalog)				isShowingPopup = true;
			else if(gValueHolder.open_details)				isShowingPopup = true;
			else if(gValueHolder.open_cutIn_money)			isShowingPopup = true;
			else if(gValueHolder.open_cutIn_noad)			isShowingPopup = true;
			else if(gValueHolder.open_cutIn_addcoins)		isShowingPopup = true;
			else if(gValueHolder.open_cutIn_bonus > 0)		isShowingPopup = true;
			else if(gValueHolder.open_howTo > 0)			isShowingPopup = true;

			if(!isShowingPopup){
				// The bonus check runs once per game second of idle time in state 10, starting 0.5
				// seconds after entry.
				pBonusCheckTimer -= Time.fixedDeltaTime;
				if(pBonusCheckTimer <= 0){
					pBonusCheckTimer = 1;
					CheckBonus();
				}
			}

			break;
		case 11:	//* PLAY BUTTON LOCK
			// 2 game seconds after the fee is paid, play moves to state 20.
			if(pTimer > 2) SetGameState(20);
			break;
		case 20:	//* REAADY 2
		case 30:	//* REAADY 3
		case 40:	//* REAADY 4
		case 50:	//* REAADY 5
			break;
		case 60:	//* CATCH 1
			// The catch sequence gives the crane 12 game seconds in state 60 before switching to
			// 70.
			if(pTimer >= 12) SetGameState(70);
			break;
		case 70:	//* CATCH 2
		case 80:	//* CATCH 3
		case 90:	//* CATCH 4
		case 100:	//* CATCH 5
			break;
		case 200:	//* GAME TYPE CHANGE 1
			// At 30 units per game second, the root moves from +30 to -30 in about 2 seconds.
			float moveSpd = 30;
			float camera_root_h_x;
			Vector3 camera_root_h_pos;
			//-------------------------------------------------
			//* -|-<>->
			//-------------------------------------------------
			if(gValueHolder.gameType == 0){
				camera_root_h_x = (camera_root_h.transform.position).x - moveSpd * Time.fixedDeltaTime;
				camera_root_h_pos = camera_root_h.transform.position;
				camera_root_h_pos.x = camera_root_h_x;
				camera_root_h.transform.position = camera_root_h_pos;

				//-------------------------------------------------
				//* フィールド端でキャメラが目いっぱいのところで切断して、担当台処理へ飛ぶ。
				//-------------------------------------------------
				if(camera_root_h.transform.position.x <= -30){
					gValueHolder.gameType = 1;
					SetUpGame();
				}
			//-------------------------------------------------
			//* <-|-<>->
			//-------------------------------------------------
			}else{
				camera_root_h_x = (camera_root_h.transform.position).x + moveSpd * Time.fixedDeltaTime;
				camera_root_h_pos = camera_root_h.transform.position;
				camera_root_h_pos.x = camera_root_h_x;
				camera_root_h.transform.position = camera_root_h_pos;

				//-------------------------------------------------
				//* フィールド端でキャメラが目いっぱいのところで切断して、担当台処理へ飛ぶ。
				//-------------------------------------------------
				if(camera_root_h.transform.position.x >= 30){
					gValueHolder.gameType = 0;
					SetUpGame();
				}
			}
			break;
		default:
			break;
		}

		////* ゲームオーバー後、当り判定を強制ゲットで行う間隔
		if(gameState == 10 ){
			pCollisionCheckTimer += Time.fixedDeltaTime;

			//-------------------------------------------------
			//* 落下中でもGoal判定を行います
			//-------------------------------------------------
			if(pCollisionCheckTimer >= 10 ){
				pCollisionCheckTimer = 0;
				gPrizeManager.CheckColliders();
			}
		}
	}

	//************************************************************
	//* ゲーム内容変更用関数
	//************************************************************
	public virtual void SetGameState(int theState){
		//-------------------------------------------------
		//* 原則何かボタンを押したら引数に次の番号を格納してこの関数へ飛ばそう。
		//-------------------------------------------------
		pTimer = 0;
		// Clears the timer on every call, including a repeat of the current state, so each timed
		// wait counts from entry.
		gameState = theState;

		// Blinker values are passed as numbers to S_Blinker; this class never reads them back.
		S_Blinker dmyBlinker;
		switch(gameState){
		//*************************************
		case 0:	//* RESET 1
			//-------------------------------------------------
			//* リセット音
			//-------------------------------------------------
			gSoundMachine.StopJingle();
			gSoundMachine.PlayJingle(jgl_reset);

			//-------------------------------------------------
			//* コンパネ撮影用手前処理
			//-------------------------------------------------
			pConPaneState = 0;

			//-------------------------------------------------
			//* ボタン点滅状態の更新
			//-------------------------------------------------
			dmyBlinker = (S_Blinker)bt_start.GetComponent(typeof(S_Blinker));
			// Entering state 0 dims every button except reset, which gets 3.
			dmyBlinker.SetState(0);

			dmyBlinker = (S_Blinker)bt_reset.GetComponent(typeof(S_Blinker));
			dmyBlinker.SetState(3);

			dmyBlinker = (S_Blinker)bt_H.GetComponent(typeof(S_Blinker));
			dmyBlinker.SetState(0);

			dmyBlinker = (S_Blinker)bt_V.GetComponent(typeof(S_Blinker));
			dmyBlinker.SetState(0);

			dmyBlinker = (S_Blinker)bt_FF.GetComponent(typeof(S_Blinker));
			dmyBlinker.SetState(0);

			break;
		case 1:	//* RESET 2
		case 2:	//* RESET 3
		case 3:	//* RESET 4
		case 4:	//* RESET 5
		case 5:	//* RESET 6
		case 6:	//* RESET 7
			//-------------------------------------------------
			//* 一定時間、取得物の動きを止める。
			//-------------------------------------------------
			gPrizeManager.RestrainPrizes(gValueHolder.gameType);

			break;
		case 7:	//* GAME TYPE CHANGE 2
			//-------------------------------------------------
			//* ゲームタイプチェンジ時はタイムスケールを高速化
			//-------------------------------------------------
			Time.timeScale = gValueHolder.timeScale * 2;
			break;
		case 8:	//* GAME TYPE CHANGE 3
			//-------------------------------------------------
			//* 取得物の動きを再開
			//-------------------------------------------------
			gPrizeManager.ReleasePrizes(gValueHolder.gameType);
			gPrizeManager.RestrainPrizes(gValueHolder.gameType);
			break;
		//*************************************
		case 10:	//* REAADY 1
			//-------------------------------------------------
			//* ゲームタイプチェンジインから通常に戻る時はタイムスケールを戻す。
			//-------------------------------------------------
			Time.timeScale = gValueHolder.timeScale;

			//-------------------------------------------------
			//* Game Over SE、BGM止める
			//-------------------------------------------------
			gSoundMachine.StopBGM();

			//-------------------------------------------------
			//* プレイボタン待ち状態ジングル
			//-------------------------------------------------
			gSoundMachine.PlaySE(jgl_idol);

			//-------------------------------------------------
			//* アーム演算を、プレイ準備中用演算に切り替える。
			//-------------------------------------------------
			Crane.SetOperation("idol");

			//-------------------------------------------------
			//* コンパネ撮影用手前処理
			//-------------------------------------------------
			pConPaneState = 0;

			//-------------------------------------------------
			//* はこぼれ取得防止バリアを、無効化する。
			//-------------------------------------------------
			UnityScript.Lang.Array ColliderArray = null;
			Collider prmCol = null;

			// GetComponentsInChildren also returns the object's own colliders, but skips those on
			// inactive children.
			ColliderArray = (UnityScript.Lang.Array)(System.Array)OutletBarrier.gameObject.GetComponentsInChildren(typeof(Collider));
			// On entering state 10, the colliders under OutletBarrier, OutletBarrier2 and
			// kyoutai_futa are all off.
			for (int ii = 0; ii < ColliderArray.length; ii += 1) {
				prmCol = (Collider)ColliderArray[ii];
				prmCol.enabled = false;
			}

			ColliderArray = (UnityScript.Lang.Array)(System.Array)OutletBarrier2.gameObject.GetComponentsInChildren(typeof(Collider));
			for (int ii = 0; ii < ColliderArray.length; ii += 1) {
				prmCol = (Collider)ColliderArray[ii];
				prmCol.enabled = false;
			}

			ColliderArray = (UnityScript.Lang.Array)(System.Array)kyoutai_futa.gameObject.GetComponentsInChildren(typeof(Collider));
			for (int ii = 0; ii < ColliderArray.length; ii += 1) {
				prmCol = (Collider)ColliderArray[ii];
				prmCol.enabled = false;
			}

			//-------------------------------------------------
			//* ボタン点滅状態の更新
			//-------------------------------------------------
			dmyBlinker = (S_Blinker)bt_reset.GetComponent(typeof(S_Blinker));
			// Reset and start both blink with 1 while play is awaited.
			dmyBlinker.SetState(1);

			dmyBlinker = (S_Blinker)bt_start.GetComponent(typeof(S_Blinker));
			dmyBlinker.SetState(1);

			//-------------------------------------------------
			//* コイン増加通知のタイマー延命
			//-------------------------------------------------
			pBonusCheckTimer = 0.5f;

			break;
		case 11:	//* PLAY BUTTON LOCK
			//-------------------------------------------------
			//* スタートボタンをくらくする
			//-------------------------------------------------
			dmyBlinker = (S_Blinker)bt_start.GetComponent(typeof(S_Blinker));
			// The start button gets 3, the value the reset button gets in state 0, during the
			// 2-second lock.
			dmyBlinker.SetState(3);

			//-------------------------------------------------
			//* コリジョン当り判定を強制取得判定で行う。
			//-------------------------------------------------
			gPrizeManager.CheckColliders();

			break;
		case 20:	//* REAADY 2
			//-------------------------------------------------
			//* Ready BGMループ
			//-------------------------------------------------
			gSoundMachine.PlayBGM(bgm_ready);

			//-------------------------------------------------
			//* コンパネ撮影用奥側処理
			//-------------------------------------------------
			pConPaneState = 1;

			//-------------------------------------------------
			//* 水平アーム移動準備演算にする。
			//-------------------------------------------------
			Crane.SetOperation("ready");

			//-------------------------------------------------
			//* ボタン点滅状態の更新
			//-------------------------------------------------
			dmyBlinker = (S_Blinker)bt_start.GetComponent(typeof(S_Blinker));
			dmyBlinker.SetState(0);

			dmyBlinker = (S_Blinker)bt_reset.GetComponent(typeof(S_Blinker));
			dmyBlinker.SetState(0);

			dmyBlinker = (S_Blinker)bt_H.GetComponent(typeof(S_Blinker));
			// H gets 2 while its press is awaited, 4 while its arm moves (state 30) and 0 after; V
			// follows the same pattern in states 40 to 60.
			dmyBlinker.SetState(2);

			dmyBlinker = (S_Blinker)bt_V.GetComponent(typeof(S_Blinker));
			dmyBlinker.SetState(0);

			dmyBlinker = (S_Blinker)bt_FF.GetComponent(typeof(S_Blinker));
			dmyBlinker.SetState(0);
			break;
		case 30:	//* REAADY 3
			//-------------------------------------------------
			//* horizontalMove SE ループ
			//-------------------------------------------------
			gSoundMachine.PlayBGM(bgm_go);

			//-------------------------------------------------
			//* 水平アーム移動演算にする。
			//-------------------------------------------------
			Crane.SetOperation("goX");
			dmyBlinker = (S_Blinker)bt_H.GetComponent(typeof(S_Blinker));
			// The horizontal arm moves while H is held; state 40 stops it when H is released.
			dmyBlinker.SetState(4);
			break;
		case 40:	//* REAADY 4
			//-------------------------------------------------
			//* 水平アーム移動停止演算にする。
			//-------------------------------------------------
			Crane.SetOperation("stopX");
			dmyBlinker = (S_Blinker)bt_H.GetComponent(typeof(S_Blinker));
			dmyBlinker.SetState(0);
			dmyBlinker = (S_Blinker)bt_V.GetComponent(typeof(S_Blinker));
			dmyBlinker.SetState(2);
			break;
		case 50:	//* REAADY 5
			//-------------------------------------------------
			//* 垂直アーム移動演算にする。
			//-------------------------------------------------
			Crane.SetOperation("goZ");
			dmyBlinker = (S_Blinker)bt_V.GetComponent(typeof(S_Blinker));
			dmyBlinker.SetState(4);
			break;
		case 60:	//* CATCH 1
			//-------------------------------------------------
			//* QuietSE 鳴らす
			//-------------------------------------------------
			gSoundMachine.PlayBGM(bgm_catch);

			//-------------------------------------------------
			//* 垂直アーム操作を落下演算に切り替える
			//-------------------------------------------------
			Crane.SetOperation("down");
			dmyBlinker = (S_Blinker)bt_V.GetComponent(typeof(S_Blinker));
			dmyBlinker.SetState(0);

			break;
		case 70:	//* CATCH 2
			//-------------------------------------------------
			//* 爪キャッチ演算にする。
			//-------------------------------------------------
			Crane.SetOperation("catch");

			break;
		case 80:	//* CATCH 3
			//-------------------------------------------------
			//* 垂直アーム移動演算にする。
			//-------------------------------------------------
			Crane.SetOperation("up");
			// FF gets blinker state 1 here, when the arm starts rising.
			dmyBlinker = (S_Blinker)bt_FF.GetComponent(typeof(S_Blinker));
			dmyBlinker.SetState(1);
			break;
		case 90:	//* CATCH 4
			//-------------------------------------------------
			//* 水平方向移動演算にする。
			//-------------------------------------------------
			Crane.SetOperation("return");
			break;
		case 100:	//* CATCH 5
			//-------------------------------------------------
			//* 爪開く演送にする。
			//-------------------------------------------------
			Crane.SetOperation("open");

			break;
		// Reached from the OnGUI switch button and from the no-coin cut-in on gameType 1.
		// FixedUpdate then slides the camera, and SetUpGame rebuilds the other board.
		case 200:	//* GAME TYPE CHANGE 1
			//-------------------------------------------------
			//* 設定値を記憶
			//-------------------------------------------------
			gValueHolder.SaveEverything();

			//-------------------------------------------------
			//* Play BGM止める
			//-------------------------------------------------
			gSoundMachine.StopBGM();

			//-------------------------------------------------
			//* ゲーム切り替えジングル
			//-------------------------------------------------
			gSoundMachine.PlayJingle(jgl_reset);
			break;
		default:
			break;
		}
	}

	//************************************************************
	//* 初期化
	//************************************************************
	public virtual void SetUpGame(){
		int i ;
		//-------------------------------------------------
		//* 台変更に係るゲームオブジェクトのオンオフ
		//-------------------------------------------------
		UnityScript.Lang.Array ColliderArray = null;
		Collider prmCol = null;

		GameObject repNowKyoutaiObject = null;	//* 現在の台
		GameObject repNextKyoutaiObject = null;	//* これから移動する台

		// For gameType 0 the colliders under kyoutai_R are enabled and those under kyoutai_L
		// disabled; gameType 1 mirrors this.
		if(gValueHolder.gameType == 0){
		    repNowKyoutaiObject = kyoutai_R;
		    repNextKyoutaiObject = kyoutai_L;
		}else{
		    repNowKyoutaiObject = kyoutai_L;
		    repNextKyoutaiObject = kyoutai_R;
		}

		// Every collider under the object, including the root's own, is switched; colliders on
		// inactive children are not found.
		ColliderArray = (UnityScript.Lang.Array)(System.Array)repNowKyoutaiObject.gameObject.GetComponentsInChildren(typeof(Collider));
		for (i = 0; i < ColliderArray.length; i += 1) {
		  	prmCol = (Collider)ColliderArray[i];
	      	prmCol.enabled = true;
		}

		ColliderArray = (UnityScript.Lang.Array)(System.Array)repNextKyoutaiObject.gameObject.GetComponentsInChildren(typeof(Collider));
		for (i = 0; i < ColliderArray.length; i += 1) {
		  	prmCol = (Collider)ColliderArray[i];
	      	prmCol.enabled = false; //* 移動する台の当り判定は無効
		}

		Vector3 repPos;
		// gameType 0 places the camera root at x 30 and the goal and OutletBarrier at 47.5;
		// gameType 1 uses -30 and -47.5.
		if(gValueHolder.gameType == 0){
			repPos = camera_root_h.transform.position;
			repPos.x = 30;
			camera_root_h.transform.position = repPos;
			repPos = goal.transform.position;
			repPos.x = 47.5f;
			goal.transform.position = repPos;
			repPos = OutletBarrier.transform.position;
			repPos.x = 47.5f;
			OutletBarrier.transform.position = repPos;
			repPos = Crane_dummy.transform.position;
			// Crane_dummy's x has the opposite sign to the goal's: -max_x when the goal is at
			// +47.5.
			repPos.x = Crane.max_x * -1;
			Crane_dummy.transform.position = repPos;
			repPos = Crane_dummy.transform.position;
			repPos.z = Crane.min_z;
			Crane_dummy.transform.position = repPos;
		}else{
			repPos = camera_root_h.transform.position;
			repPos.x = -30;
			camera_root_h.transform.position = repPos;
			repPos = goal.transform.position;
			repPos.x = -47.5f;
			goal.transform.position = repPos;
			repPos = OutletBarrier.transform.position;
			repPos.x = -47.5f;
			OutletBarrier.transform.position = repPos;
			repPos = Crane_dummy.transform.position;
			repPos.x = Crane.max_x;
			Crane_dummy.transform.position = repPos;
			repPos = Crane_dummy.transform.position;
			repPos.z = Crane.min_z;
			Crane_dummy.transform.position = repPos;
		}

		// SetEJ retextures both boards' buttons and loads the language assets; it must come before
		// SetGameType, which switches the bt_* fields.
		SetEJ();
		// Must run before Reset or Reload, because their SetGameState calls use the bt_* fields
		// that SetGameType assigns.
		SetGameType();

		//-------------------------------------------------
		//* 初回リロード
		//-------------------------------------------------
		bool needReset = false;

		// A board is rebuilt with Reset only when it has no prizes and has never been played.
		// Example: first launch with playcount_0 0 and an empty prizeArray_0 gives Reset; after
		// one play it gives Reload.
		if(gValueHolder.gameType == 0){
			if(gPrizeManager.prizeArray_0.length <= 0
			&& gValueHolder.playcount_0 == 0){
				needReset = true;
			}
		}else{
			if(gPrizeManager.prizeArray_1.length <= 0
			&& gValueHolder.playcount_1 == 0){
				needReset = true;
			}
		}

		// Reset enters state 0 (about 15 game seconds to READY); Reload enters 7 (about 5
		// seconds).
		if(needReset){
			Reset();
		}else{
			Reload();
		}

		//-------------------------------------------------
		//* 当り判定タイマーの初期化
		//-------------------------------------------------
		pCollisionCheckTimer = 0;
	}

	//************************************************************
	//* ゲームオーバー時のくみなおし
	//************************************************************
	public virtual void Reload(){
		int i ;

		UnityScript.Lang.Array ColliderArray = null;
		Collider prmCol = null;

		////* はこぼれ取得防止バリアを、無効化する。
		ColliderArray = (UnityScript.Lang.Array)(System.Array)OutletBarrier.gameObject.GetComponentsInChildren(typeof(Collider));
		for (i = 0; i < ColliderArray.length; i += 1) {
		  	prmCol = (Collider)ColliderArray[i];
	      	prmCol.enabled = false;
		}
		ColliderArray = (UnityScript.Lang.Array)(System.Array)OutletBarrier2.gameObject.GetComponentsInChildren(typeof(Collider));
		for (i = 0; i < ColliderArray.length; i += 1) {
		  	prmCol = (Collider)ColliderArray[i];
	      	prmCol.enabled = false;
		}

		// Runs between the disable and enable passes; moving it after the enable passes would
		// reposition the crane with the barriers on.
		Crane.Reset();	//* クレーン位置の更新

		// Reload re-enables OutletBarrier2 and leaves OutletBarrier off; Reset does the opposite.
		ColliderArray = (UnityScript.Lang.Array)(System.Array)OutletBarrier2.gameObject.GetComponentsInChildren(typeof(Collider));
		for (i = 0; i < ColliderArray.length; i += 1) {
		  	prmCol = (Collider)ColliderArray[i];
	      	prmCol.enabled = true;
		}
		ColliderArray = (UnityScript.Lang.Array)(System.Array)kyoutai_futa.gameObject.GetComponentsInChildren(typeof(Collider));
		for (i = 0; i < ColliderArray.length; i += 1) {
		  	prmCol = (Collider)ColliderArray[i];
	      	prmCol.enabled = true;
		}

		gPrizeManager.Reload();

		// Skips state 0's 10-second wait, so a reload returns to play faster than a reset.
		SetGameState(7);	//* GAME TYPE CHANGE 2
	}

	//************************************************************
	//* ゲーム立ち上げ・台変更時の組みなおし
	//************************************************************
	public virtual void Reset(){
		int i ;

		UnityScript.Lang.Array ColliderArray = null;
		Collider prmCol = null;

		////* はこぼれ取得防止バリアを、無効化する。
		ColliderArray = (UnityScript.Lang.Array)(System.Array)OutletBarrier.gameObject.GetComponentsInChildren(typeof(Collider));
		// Same sequence as Reload: both barriers off, crane reset, then selected colliders back
		// on.
		for (i = 0; i < ColliderArray.length; i += 1) {
		  	prmCol = (Collider)ColliderArray[i];
	      	prmCol.enabled = false;
		}
		ColliderArray = (UnityScript.Lang.Array)(System.Array)OutletBarrier2.gameObject.GetComponentsInChildren(typeof(Collider));
		for (i = 0; i < ColliderArray.length; i += 1) {
		  	prmCol = (Collider)ColliderArray[i];
	      	prmCol.enabled = false;
		}

		// Repositions the crane while both barriers are disabled.
		Crane.Reset();	//* クレーン位置の更新

		// Reset turns OutletBarrier back on, leaving OutletBarrier2 off until a Reload or state
		// 10.
		ColliderArray = (UnityScript.Lang.Array)(System.Array)OutletBarrier.gameObject.GetComponentsInChildren(typeof(Collider));
		for (i = 0; i < ColliderArray.length; i += 1) {
		  	prmCol = (Collider)ColliderArray[i];
	      	prmCol.enabled = true;
		}
		ColliderArray = (UnityScript.Lang.Array)(System.Array)kyoutai_futa.gameObject.GetComponentsInChildren(typeof(Collider));
		for (i = 0; i < ColliderArray.length; i += 1) {
		  	prmCol = (Collider)ColliderArray[i];
	      	prmCol.enabled = true;
		}

		////* 取得物の情報を作る。ドロップの設置も
		gPrizeManager.Reset();

		////* 馴染むまで待たせる。ゲーム開始ボタンが押せない状態
		SetGameState(0);	//* RESET 1
	}

	//************************************************************
	//* 景品確保時処理
	//************************************************************
	public virtual void PrizeGoaled( int theType , int theHashIndex , int theSize ){
		//-------------------------------------------------
		//* 台の種類、テーブルのインデックス、サイズ
		//-------------------------------------------------
		int num;
		float sizeThreshold;

		////* テーブルの生成
		switch(theType){
			// Only type 0 is handled; any other theType leaves every value and popup untouched.
			case 0:	//* assets.kind
				////* ハッシュテーブルの中に展開する。
				Hashtable prizeData = (Hashtable)gValueHolder.prizeTable[theHashIndex];

				////* ゲットが初回かどうか判定し、判定後はゲット回数を足す前にカタログの景品名表示分ける用の情報を作る！
				////* カタログ表示分け用の番号だから、優先度を間違えないに。
				int status = 10;
				// status starts at 10 and the first matching check wins: 11 for a first catch, 12
				// for a new maximum size, 13 for a new minimum. crown is this catch's award: 0, 1
				// or 2.
				int crown = 0;

				////* 取得済みか判定（今回取ったら1）
				num = Convert.ToInt32(prizeData["own"]);
				// A stored "own" of 0 marks the first catch of this kind, and ownKindNum counts
				// distinct kinds owned.
				if(num == 0){
					status = 11;

				//* 取得する度にセットプラス処理
					gValueHolder.ownKindNum++;
				}
				// Incremented on every catch, so "own" is the total catch count.
				num++;
				prizeData["own"] = num;

				////* 最大経験値に達しているか判定
				num = Convert.ToInt32(prizeData["size_max"]);
				// The record updates even on a first catch, but status stays 11. Example: size_max
				// 0 and theSize 50 store 50 and keep 11.
				if(num < theSize){
					prizeData["size_max"] = theSize;
					if(status == 10) status = 12;
				}

				////* 最小経験値に達しているか判定
				num = Convert.ToInt32(prizeData["size_min"]);
				if(theSize < num){
					prizeData["size_min"] = theSize;
					if(status == 10) status = 13;
				}

				////* 差ゲットで、金表彰に値するか判定
				num = Convert.ToInt32(prizeData["size"]);
				// Big award: with size 100 and big_gold 1.2 the threshold is 120, so theSize 125
				// sets crown_max to 2.
				sizeThreshold = num * gValueHolder.big_gold;
				if(sizeThreshold <= theSize ){
					prizeData["crown_max"] = 2;
					crown = 2;
				}else{
					////* 差ゲットで、銀表彰に値するか判定
					sizeThreshold = num * gValueHolder.big_silver;
					if(sizeThreshold <= theSize ){
						num = Convert.ToInt32(prizeData["crown_max"]);
						// Silver writes 1 only when the stored crown is 0 or 1, so a gold 2 is
						// never lowered.
						if( num <= 1){
							prizeData["crown_max"] = 1;
						}
						crown = 1;
					}
				}

				////* 差ゲットで、金表彰に値するか判定
				num = Convert.ToInt32(prizeData["size"]);
				// Small award; a gold here sets crown to 2 even if the big check gave 1.
				sizeThreshold = num * gValueHolder.small_gold;
				if(theSize <= sizeThreshold ){
					prizeData["crown_min"] = 2;
					crown = 2;
				}else{
					////* 差ゲットで、銀表彰に値するか判定
					sizeThreshold = num * gValueHolder.small_silver;
					if(theSize <= sizeThreshold ){
						num = Convert.ToInt32(prizeData["crown_min"]);
						if( num <= 1){
							prizeData["crown_min"] = 1;
						}
						// A small silver raises crown only when neither big check awarded
						// anything.
						if( crown < 1){
							crown = 1;
						}
					}
				}

				////* 最後に取得した景品のハッシュ番号を更新
				gValueHolder.latestPrizeID = theHashIndex;
				// prizeData is the Hashtable held in prizeTable, not a copy, so the edits above
				// are what this save writes.
				gValueHolder.SetPlayerPrefs("prizeTable");

				////* 取得物無しカウントを初期化
				gValueHolder.playcount_noprize = 0;
				gValueHolder.SetPlayerPrefs("playcount_noprize");

				////* 景品カタログのポップアップを開く。
				gOnScreenCatalog.ShowDetails(theHashIndex, status, theSize, crown);

			break;
		}
	}

	//************************************************************
	//* ボーナス判定
	//************************************************************
	public virtual void CheckBonus(){
		//-------------------------------------------------
		//* 日付の判定
		//-------------------------------------------------
		int nowday = DateTime.Now.Year;
		// The key is (year mod 100) * 1000 + day of year; days stay below 1000, so a later day
		// within a century always gives a larger key.
		nowday %= 100;
		int dayOfYear = DateTime.Now.DayOfYear;
		nowday *= 1000;
		nowday += dayOfYear;

		////* セーブデータにある情報と比較対象 -->
			////* セーブデータにある情報より先の日付ならボーナスコイン増配
			//* 初期化
			if(gValueHolder.lastDay_bonusCoin == 0
			){
				// Zero means nothing has been stored yet: today is recorded and no bonus is given.
				gValueHolder.lastDay_bonusCoin = nowday;
				gValueHolder.SetPlayerPrefs("lastDay_bonusCoin");

			//* 日付が変わった
			}else if(gValueHolder.lastDay_bonusCoin < nowday
			){
				// A later day stores the key and queues the coin bonus (1); if the clock is set
				// back, nothing is awarded until it passes the stored key again.
				gValueHolder.lastDay_bonusCoin = nowday;
				gValueHolder.SetPlayerPrefs("lastDay_bonusCoin");

				gValueHolder.open_cutIn_bonus = 1;
			}

			////* セーブデータにある情報より先の日付ならボーナス
			if(gValueHolder.gameType == 1){	//* 十字キー台
				//* 初期化
				if(gValueHolder.lastDay_bonusPrize == 0
				){
					// The prize bonus exists only for gameType 1, with the same first-run rule.
					gValueHolder.lastDay_bonusPrize = nowday;
					gValueHolder.SetPlayerPrefs("lastDay_bonusPrize");

				//* 先の日付
				}else if(gValueHolder.lastDay_bonusPrize < nowday
				){
					gValueHolder.lastDay_bonusPrize = nowday;
					gValueHolder.SetPlayerPrefs("lastDay_bonusPrize");

					// Combines with a coin bonus on the same day: 3 means both, 2 means only the
					// prize reset.
					if(gValueHolder.open_cutIn_bonus == 1){
						gValueHolder.open_cutIn_bonus = 3;
					}else{
						gValueHolder.open_cutIn_bonus = 2;
					}
				}
			}
		////* セーブデータにある情報と比較対象 <--

		//-------------------------------------------------
		//* 全部取ったよ
		//-------------------------------------------------
		if(gValueHolder.open_cutIn_bonus == 0){
			// "Got all" (4) is queued only when no daily cut-in is pending, this board has been
			// played and its prize list is empty.
			if(gValueHolder.gameType == 0){
				if(gValueHolder.playcount_0 > 0
				&&	gPrizeManager.prizeArray_0.length <= 0 ){
					gValueHolder.open_cutIn_bonus = 4;
				}
			}else{
				if(gValueHolder.playcount_1 > 0
				&&	gPrizeManager.prizeArray_1.length <= 0 ){
					gValueHolder.open_cutIn_bonus = 4;
				}
			}
		}

	}


	/// <summary>
	/// Unity calls OnGUI several times per frame, for layout and repaint events, so GUI.Button
	/// actions run only on the event that completes the click.
	/// </summary>
	public virtual void OnGUI(){
		int num_hash;

		// A higher GUI.depth draws behind OnGUI scripts with lower depths, so other GUI layers
		// cover these elements.
		GUI.depth = 999	;
		GUI.skin = GUISkin_menu	;

		////* コンパネ
		GUI.DrawTexture( new Rect(gValueHolder.offsetX , pConPaneY - 8 * gValueHolder.Hi_h , 640 * gValueHolder.Hi_w , 16 * gValueHolder.Hi_h)	, boundary	);

	  	// The switch button appears only at READY 1, with the panel camera at its 0 position and
	  	// no popup blocking input.
	  	if(pConPaneState == 0){	//* コンパネ撮影用手前処理
	  		if(pControlable){	//* 操作可能時
	    		if(gameState == 10){	//* REAADY 1
					int buttonXOffset;
					// Logical x offsets 500 and 4 are scaled by Hi_w like every other GUI
					// coordinate here.
					if(gValueHolder.gameType == 1){	//* 十字キー台
						buttonXOffset = 500;
					}else{							//* UFOキャッチャー台
						buttonXOffset = 4;
					}

					// Rects inside BeginGroup are relative to the group's corner; the matching
					// EndGroup must run every time.
					GUI.BeginGroup (new Rect(gValueHolder.offsetX + buttonXOffset * gValueHolder.Hi_w, pConPaneY - 200 * gValueHolder.Hi_h, 136 * gValueHolder.Hi_w, 112 * gValueHolder.Hi_h)	)	;
						GUI.DrawTexture(	new Rect(0, 0 ,(136 * gValueHolder.Hi_w), (112 * gValueHolder.Hi_h))	, bt_switch	)	;

			  			if(GUI.Button( new Rect(8 * gValueHolder.Hi_w, 16 * gValueHolder.Hi_h	,
			  							120 * gValueHolder.Hi_w , 72 * gValueHolder.Hi_h ), "" , "btn_cl" ) ){
			  				gSoundMachine.PlaySE(If_start);
			  				// Starts the board change; FixedUpdate then slides the camera to the
			  				// other side.
			  				SetGameState(200);
			  			}

			  		GUI.EndGroup ();
				}	//***** if(gameState == 10){	//* REAADY 1 End *****
			}	//***** if(pControlable){	//* 操作可能時 End *****
	  	}	//***** if(pConPaneState == 0){	//* コンパネ撮影用手前処理 End *****




		////* ポップアップは表示中に足りない用に描画
		////* ポップアップは優先度を注意
		////* Money Value -->
		if(gValueHolder.open_cutIn_money == true
		&& gValueHolder.open_cutIn_noad == false
		&& gValueHolder.open_cutIn_addcoins == false
	  	){
		  	// The no-coin cut-in draws only when the no-ad and add-coins cut-ins are closed, which
		  	// lets those take priority.
		  	GUI.BeginGroup (new Rect( gValueHolder.offsetX + 96 * gValueHolder.Hi_w, gValueHolder.offsetY + 64 * gValueHolder.Hi_h, 448 * gValueHolder.Hi_w, 640 * gValueHolder.Hi_h)	)	;
				GUI.DrawTexture(	new Rect(4 * gValueHolder.Hi_w, 4 * gValueHolder.Hi_h , 440 * gValueHolder.Hi_w, 632 * gValueHolder.Hi_h)	, cutin_board_nocoin	)	;
				GUI.DrawTexture(	new Rect(32 * gValueHolder.Hi_w, 32 * gValueHolder.Hi_h , 384 * gValueHolder.Hi_w, 576 * gValueHolder.Hi_h)	, cutin_text_nocoin	)	;

		  		// Closing restores the base timeScale; the catalog and shop buttons close it
		  		// without doing so.
		  		if(GUI.Button( new Rect(336 * gValueHolder.Hi_w, 8 * gValueHolder.Hi_h	, 104 * gValueHolder.Hi_w	, 104 * gValueHolder.Hi_h	),	""	, "btn_0"	)){
		  			gValueHolder.open_cutIn_money = false;
		  			gSoundMachine.PlaySE(If_close);
		  			Time.timeScale = gValueHolder.timeScale;
		  		}

		  		// Closes the cut-in and opens the catalog on the last caught prize.
		  		if(GUI.Button( new Rect(280 * gValueHolder.Hi_w, 320 * gValueHolder.Hi_h	, 136 * gValueHolder.Hi_w	, 80 * gValueHolder.Hi_h	),	""	, "btn_0"	)){
		  			gValueHolder.open_cutIn_money = false;
		  			gOnScreenCatalog.ShowCatalog(gValueHolder.latestPrizeID);
		  		}

		  		if(GUI.Button( new Rect(280 * gValueHolder.Hi_w, 416 * gValueHolder.Hi_h	, 136 * gValueHolder.Hi_w	, 80 * gValueHolder.Hi_h	),	""	, "btn_0"	)){
		  			gValueHolder.open_cutIn_money = false;
		  			gMenu.OpenShop();
		  		}

		  		// Closes the cut-in; the board changes only from gameType 1, while on gameType 0
		  		// the button just closes it.
		  		if(GUI.Button( new Rect(280 * gValueHolder.Hi_w, 512 * gValueHolder.Hi_h	, 136 * gValueHolder.Hi_w	, 80 * gValueHolder.Hi_h	),	""	, "btn_0"	)){
		  			gValueHolder.open_cutIn_money = false;
		  			
		  			if(gValueHolder.gameType == 1){
		  				SetGameState(200);
		  			}
		  		}

		  	GUI.EndGroup ();

			// Digit positions depend on the language's text layout: 2 digits for the daily amount
			// and 3 for the cap.
			if(gValueHolder.language == 0){
				DspNumber(154, 219, 16,24, 2, gValueHolder.bonus_daily, pNumArray_16x24, false);
				DspNumber(295, 241, 16,24, 3, gValueHolder.bonus_daily_max, pNumArray_16x24, false);
			}else{
				DspNumber(195, 219, 16,24, 2, gValueHolder.bonus_daily, pNumArray_16x24, false);
				DspNumber(329, 242, 16,24, 3, gValueHolder.bonus_daily_max, pNumArray_16x24, false);
			}

		}
		////* Money Value <--
		////* Bonus Value -->
		if(gValueHolder.open_cutIn_bonus > 0
		&& gValueHolder.open_cutIn_noad == false
		&& gValueHolder.open_cutIn_addcoins == false
	  	){
		  	// Same priority rule as the no-coin cut-in, with a shorter board.
		  	GUI.BeginGroup (new Rect( gValueHolder.offsetX + 96 * gValueHolder.Hi_w, gValueHolder.offsetY + 64 * gValueHolder.Hi_h, 448 * gValueHolder.Hi_w, 336 * gValueHolder.Hi_h)	)	;
				GUI.DrawTexture(	new Rect(4 * gValueHolder.Hi_w, 4 * gValueHolder.Hi_h , 440 * gValueHolder.Hi_w, 328 * gValueHolder.Hi_h)	, cutin_board_general	)	;
				// Values 1 to 3 show the daily header; 4 uses the full-height "got all" text
				// instead.
				if(gValueHolder.open_cutIn_bonus <= 3 ){
					GUI.DrawTexture(	new Rect(24 * gValueHolder.Hi_w, 32 * gValueHolder.Hi_h , 320 * gValueHolder.Hi_w, 80 * gValueHolder.Hi_h)	, cutin_text_daily	)	;
				}

				// Value 3 stacks both the coin and reset texts.
				switch(gValueHolder.open_cutIn_bonus){
				case 1	:	GUI.DrawTexture(	new Rect(24 * gValueHolder.Hi_w, 112 * gValueHolder.Hi_h , 400 * gValueHolder.Hi_w, 96 * gValueHolder.Hi_h)	, cutin_text_bonus	)	;	break;
				case 2	:	GUI.DrawTexture(	new Rect(24 * gValueHolder.Hi_w, 112 * gValueHolder.Hi_h , 400 * gValueHolder.Hi_w, 96 * gValueHolder.Hi_h)	, cutin_text_reset	)	;	break;
				case 3	:
							GUI.DrawTexture(	new Rect(24 * gValueHolder.Hi_w, 112 * gValueHolder.Hi_h , 400 * gValueHolder.Hi_w, 96 * gValueHolder.Hi_h)	, cutin_text_bonus	)	;
							GUI.DrawTexture(	new Rect(24 * gValueHolder.Hi_w, 208 * gValueHolder.Hi_h , 400 * gValueHolder.Hi_w, 96 * gValueHolder.Hi_h)	, cutin_text_reset	)	;
				break;
				case 4	:	GUI.DrawTexture(	new Rect(24 * gValueHolder.Hi_w, 24 * gValueHolder.Hi_h , 400 * gValueHolder.Hi_w, 280 * gValueHolder.Hi_h)	, cutin_text_gotall	)	;	break;
				}

		  		if(GUI.Button( new Rect(336 * gValueHolder.Hi_w, 8 * gValueHolder.Hi_h	, 104 * gValueHolder.Hi_w	, 104 * gValueHolder.Hi_h	),	""	, "btn_0"	)){
		  			gSoundMachine.PlaySE(If_close);
		  			Time.timeScale = gValueHolder.timeScale;
					switch(gValueHolder.open_cutIn_bonus){
					case 1	:
						// Grants min(bonus_daily, bonus_daily_max - coins). Example: daily 10, cap
						// 100, coins 95 gives 5; at 100 coins nothing is added, but the purchase
						// sound still plays.
						num_hash = gValueHolder.bonus_daily_max - gValueHolder.coins;
						if(gValueHolder.bonus_daily <= num_hash) num_hash = gValueHolder.bonus_daily;
						if(0 < num_hash){
							gValueHolder.AddCoins(num_hash);
						}
						gSoundMachine.PlaySE(If_purchase);
						break;
					case 2	:
			  			// 2 rebuilds the prizes, 3 pays coins then rebuilds, and 4 pays the
			  			// got-all amount then rebuilds; each rebuild goes to state 0.
			  			Reset();
			  			break;
					case 3	:
						num_hash = gValueHolder.bonus_daily_max - gValueHolder.coins;
						if(gValueHolder.bonus_daily <= num_hash) num_hash = gValueHolder.bonus_daily;
						if(0 < num_hash){
							gValueHolder.AddCoins(num_hash);
						}
						gSoundMachine.PlaySE(If_purchase);
			  			Reset();
			  			break;
					case 4	:
						if(gValueHolder.gameType == 0){
							gValueHolder.AddCoins(gValueHolder.bonus_gotall_0);
						}else{
							gValueHolder.AddCoins(gValueHolder.bonus_gotall_1);
						}
						gSoundMachine.PlaySE(If_purchase);
			  			Reset();
			  			break;
					}
		  			// Cleared after the action, so the number drawn below is skipped for the rest
		  			// of this pass.
		  			gValueHolder.open_cutIn_bonus = 0;
		  		}

		  	GUI.EndGroup ();

		  	// Only the got-all value is drawn here, as 2 digits, at a position that depends on the
		  	// language.
		  	if(gValueHolder.open_cutIn_bonus == 4){
		  		if(gValueHolder.gameType == 0){
		  			num_hash = gValueHolder.bonus_gotall_0;
		  		}else{
		  			num_hash = gValueHolder.bonus_gotall_1;
		  		}

				if(gValueHolder.language == 0){
					DspNumber(240, 198, 16,24, 2, num_hash, pNumArray_16x24, false);
				}else{
					DspNumber(151, 235, 16,24, 2, num_hash, pNumArray_16x24, false);
				}
			}
		}
		////* Bonus Value <--

		////* セットメッセージ・・・スムーズステート以下に表示
		if(gameState < 7){
			// Blink clock: round(pTimer*5) mod 10 below 5 shows the text, so it is visible 1
			// second in every 2. Example: pTimer 0.8 gives 4 (shown), 1.2 gives 6 (hidden).
			num_hash = (int)Mathf.Round(pTimer * 5);
			num_hash %= 10;

			// pTimer restarts on each state change, so the blink phase restarts too.
			if(num_hash < 5 ){
				GUI.DrawTexture(	new Rect(
					gValueHolder.offsetX + 142 * gValueHolder.Hi_w,
					gValueHolder.offsetY + 280 * gValueHolder.Hi_h,
					352 * gValueHolder.Hi_w,
					80 * gValueHolder.Hi_h)	,
					mes_setPrize)	;
			}
		}

		////* 説明表示
		if(gValueHolder.instcount > 0 ){	//* 初プレイ済みかどうか
			// Unlike FixedUpdate's list, open_howTo does not hide the instructions.
			bool isShowingPopup=false;
			     if(gValueHolder.open_menu_pause)			isShowingPopup = true;
			else if(gValueHolder.open_shopping)				isShowingPopup = true;
			else if(gValueHolder.open_catalog)				isShowingPopup = true;
			else if(gValueHolder.open_details)				isShowingPopup = true;
			else if(gValueHolder.open_cutIn_money)			isShowingPopup = true;
			else if(gValueHolder.open_cutIn_noad)			isShowingPopup = true;
			else if(gValueHolder.open_cutIn_addcoins)		isShowingPopup = true;
			else if(gValueHolder.open_cutIn_bonus > 0)		isShowingPopup = true;
			if(isShowingPopup == false){	//* 説明ウィンドウを阻害するポップアップが開いていないかどうか
		  		// The first instruction line shows steadily; only the per-state line below it
		  		// blinks.
		  		GUI.DrawTexture(	new Rect(
		  			gValueHolder.offsetX + 4 * gValueHolder.Hi_w,
		  			gValueHolder.offsetY + 4 * gValueHolder.Hi_h,
		  			456 * gValueHolder.Hi_w,
		  			136 * gValueHolder.Hi_h)	,
		  			inst_0)	;

				num_hash = (int)Mathf.Round(pTimer * 5);	//* 暇だから同じの使っちゃえ
				num_hash %= 10;

				if(num_hash < 5 ){
			      	Texture repTex = null;
					// States without a case here (0 to 11 except 10, 60 to 80, and 200) show only
					// the first line.
					switch(gameState){
					case 10:	//* REAADY 1
						repTex = inst_1;	//* 「コインより上のボタンで始めよう！」
						break;
					case 20:	//* REAADY 2
					case 30:	//* REAADY 3
						repTex = inst_2;	//* 「左右に動かしながら止めてごらん。」
						break;
					case 40:	//* REAADY 4
					case 50:	//* REAADY 5
						repTex = inst_3;	//* 「前後に動かしながら止めてごらん。」
						break;
					case 90:	//* CATCH 4
					case 100:	//* CATCH 5						
						repTex = inst_4;	//* 「もう一度、挑戦しよう！」
						break;
					}

					// repTex stays null for unlisted states, and then nothing is drawn.
					if(repTex != null){
				  		GUI.DrawTexture(	new Rect(
				  			gValueHolder.offsetX + 25 * gValueHolder.Hi_w,
				  			pConPaneY - 128 * gValueHolder.Hi_h,
				  			568 * gValueHolder.Hi_w,
				  			160 * gValueHolder.Hi_h)	,
				  			repTex)	;
				  	}
		  		}	//***** if(num_hash < 5 ){ End *****
		  	}	//***** if(isShowingPopup == false){ End *****
		}

	}



	//************************************************************
	//* 限界言語対応処理
	//************************************************************
	public virtual void SetEJ(){
		//-------------------------------------------------
		//* 文言系テクスチャ
		//-------------------------------------------------
		Resources.UnloadAsset(mes_setPrize);
		// Each text texture is unloaded before the language's replacement loads; the two branches
		// differ only in the e or j folder.
		Resources.UnloadAsset(cutin_text_nocoin);
		Resources.UnloadAsset(cutin_text_daily);
		Resources.UnloadAsset(cutin_text_bonus);
		Resources.UnloadAsset(cutin_text_reset);

		// Language 0 uses the e folders; any other value uses j.
		if(gValueHolder.language == 0){
			mes_setPrize = (Texture)Resources.Load("GUI/mes/e/setPrize");
			cutin_text_nocoin = (Texture)Resources.Load("GUI/ctin/e/cutin_text_nocoin");
			cutin_text_daily = (Texture)Resources.Load("GUI/ctin/e/cutin_text_daily");
			cutin_text_bonus = (Texture)Resources.Load("GUI/ctin/e/cutin_text_bonus");
			cutin_text_reset = (Texture)Resources.Load("GUI/ctin/e/cutin_text_reset");
			cutin_text_gotall = (Texture)Resources.Load("GUI/ctin/e/cutin_text_gotall");

			inst_0 = (Texture)Resources.Load("GUI/inst/e/inst_0");
			inst_1 = (Texture)Resources.Load("GUI/inst/e/inst_1");
			inst_2 = (Texture)Resources.Load("GUI/inst/e/inst_2");
			inst_3 = (Texture)Resources.Load("GUI/inst/e/inst_3");
			inst_4 = (Texture)Resources.Load("GUI/inst/e/inst_4");
		}else{
			mes_setPrize = (Texture)Resources.Load("GUI/mes/j/setPrize");
			cutin_text_nocoin = (Texture)Resources.Load("GUI/ctin/j/cutin_text_nocoin");
			cutin_text_daily = (Texture)Resources.Load("GUI/ctin/j/cutin_text_daily");
			cutin_text_bonus = (Texture)Resources.Load("GUI/ctin/j/cutin_text_bonus");
			cutin_text_reset = (Texture)Resources.Load("GUI/ctin/j/cutin_text_reset");
			cutin_text_gotall = (Texture)Resources.Load("GUI/ctin/j/cutin_text_gotall");

			inst_0 = (Texture)Resources.Load("GUI/inst/j/inst_0");
			inst_1 = (Texture)Resources.Load("GUI/inst/j/inst_1");
			inst_2 = (Texture)Resources.Load("GUI/inst/j/inst_2");
			inst_3 = (Texture)Resources.Load("GUI/inst/j/inst_3");
			inst_4 = (Texture)Resources.Load("GUI/inst/j/inst_4");
		}

		//-------------------------------------------------
		//* 操作ボタン
		//-------------------------------------------------
		//* ←の基本テクスチャに置換えてから限定テクスチャを読むので処理を入れる
		StripTexture(bt_start_0);
		StripTexture(bt_reset_0);
		StripTexture(bt_start_1);
		StripTexture(bt_reset_1);

		// The old button texture is unloaded only after every material has released it.
		if(tex_btns_A != null){
			Resources.UnloadAsset(tex_btns_A);
			tex_btns_A = null;
		}

		if(gValueHolder.language == 0){
			tex_btns_A = (Texture)Resources.Load("Texture/btns_A_e");
		}else{
			tex_btns_A = (Texture)Resources.Load("Texture/btns_A_j");
		}

		// Both boards' start and reset buttons get the texture, not just the current board's.
		SetTexture(bt_start_0, tex_btns_A);
		SetTexture(bt_reset_0, tex_btns_A);
		SetTexture(bt_start_1, tex_btns_A);
		SetTexture(bt_reset_1, tex_btns_A);

		// Also refreshes bt_switch for the new language.
		SetGameTypeEJ();
	}

	//************************************************************
	//* テクスチャを剥きます
	//************************************************************
	public virtual void StripTexture(GameObject theObject){
		// Clears every material slot, not just the first.
		for(int i = 0; i < theObject.renderer.materials.Length; i++){
			Material tex_m;
			tex_m = theObject.renderer.materials[i];
            tex_m.mainTexture = null;
		}
	}

	//************************************************************
	//* （剥かれた）テクスチャに貼り直します
	//************************************************************
	public virtual void SetTexture( GameObject theObject , Texture theTexture){
		// Assigns the same texture to every material slot of the object.
		for(int i = 0; i < theObject.renderer.materials.Length; i++){
			Material tex_m;
			tex_m = theObject.renderer.materials[i];
            tex_m.mainTexture = theTexture;
		}
	}

	//************************************************************
	//* ゲーム立ち上げ用処理
	//************************************************************
	public virtual void SetGameType(){

		//-------------------------------------------------
		//* ゲームタイプによって変化する処理
		//-------------------------------------------------
		////* BGM
		Resources.UnloadAsset(bgm_ready);
		// The previous board's clips are unloaded before the current board's are loaded.
		Resources.UnloadAsset(bgm_go);
		Resources.UnloadAsset(bgm_catch);

  		// The clips end in _0 or _1 to match gameType.
  		if(gValueHolder.gameType == 0){
  			bgm_ready		= (AudioClip)Resources.Load("snd/BGM/ready_0");
  			bgm_go			= (AudioClip)Resources.Load("snd/BGM/go_0");
  			bgm_catch		= (AudioClip)Resources.Load("snd/BGM/catch_0");
  		}else{
  			bgm_ready		= (AudioClip)Resources.Load("snd/BGM/ready_1");
  			bgm_go			= (AudioClip)Resources.Load("snd/BGM/go_1");
  			bgm_catch		= (AudioClip)Resources.Load("snd/BGM/catch_1");
  		}

		////* ボタン参照
  		if(bt_start != null){
			S_Blinker dmyBlinker;
			dmyBlinker = (S_Blinker)bt_start.GetComponent(typeof(S_Blinker));
			dmyBlinker.SetState(0);

			dmyBlinker = (S_Blinker)bt_reset.GetComponent(typeof(S_Blinker));
			dmyBlinker.SetState(0);

			dmyBlinker = (S_Blinker)bt_H.GetComponent(typeof(S_Blinker));
			dmyBlinker.SetState(0);

			dmyBlinker = (S_Blinker)bt_V.GetComponent(typeof(S_Blinker));
			dmyBlinker.SetState(0);

			dmyBlinker = (S_Blinker)bt_FF.GetComponent(typeof(S_Blinker));
			dmyBlinker.SetState(0);
  		}

		////* ボタン参照
  		if(gValueHolder.gameType == 0){
  			// From here on, Update, SetGameState and the raycast use only this board's buttons.
  			bt_start = bt_start_0;
  			bt_reset = bt_reset_0;
  			bt_H = bt_H_0;
  			bt_V = bt_V_0;
  			bt_FF = bt_FF_0;
  		}else{
  			bt_start = bt_start_1;
  			bt_reset = bt_reset_1;
  			bt_H = bt_H_1;
  			bt_V = bt_V_1;
  			bt_FF = bt_FF_1;
  		}

		////* 各種ステータス
		bt_start_state	=	0		;
		// All press states restart at 0, so a press held on the old board does not carry over to
		// the new one.
		bt_reset_state	=	0		;
		bt_H_state		=	0		;
		bt_V_state		=	0		;
		bt_FF_state		=	0		;

		// Runs again here because gameType may have changed since SetEJ called it.
		SetGameTypeEJ();
	}

	//************************************************************
	//* 限定言語系処理
	//************************************************************
	public virtual void SetGameTypeEJ(){
		// The loaded file's digit is the opposite of gameType: gameType 0 loads bt_switch1, and 1
		// loads bt_switch0.
		Resources.UnloadAsset(bt_switch);
		if(gValueHolder.language == 0){
			if(gValueHolder.gameType == 0){
				// A gameType other than 0 or 1 loads nothing, and bt_switch keeps the reference to
				// the unloaded asset.
				bt_switch = (Texture)Resources.Load("GUI/cpane/e/bt_switch1");
			}else if(gValueHolder.gameType == 1){
				bt_switch = (Texture)Resources.Load("GUI/cpane/e/bt_switch0");
			}	//***** if(gValueHolder.gameType == 0){ ~ else ~ *****
		}else{
			if(gValueHolder.gameType == 0){
				bt_switch = (Texture)Resources.Load("GUI/cpane/j/bt_switch1");
			}else if(gValueHolder.gameType == 1){
				bt_switch = (Texture)Resources.Load("GUI/cpane/j/bt_switch0");
			}	//***** if(gValueHolder.gameType == 0){ ~ else ~ *****
		}
	}

	//************************************************************
	//* メモリ解放
	//************************************************************
	public virtual void OnDestroy () {
		// Unloads the assets this class loaded from Resources, then drops the references so the
		// destroyed component no longer holds them.
		Resources.UnloadAsset(bt_switch);

		Resources.UnloadAsset(tex_btns_A);
		Resources.UnloadAsset(mes_setPrize);
		Resources.UnloadAsset(cutin_text_nocoin);
		Resources.UnloadAsset(cutin_text_daily);
		Resources.UnloadAsset(cutin_text_bonus);
		Resources.UnloadAsset(cutin_text_reset);

		Resources.UnloadAsset(inst_0);
		Resources.UnloadAsset(inst_1);
		Resources.UnloadAsset(inst_2);
		Resources.UnloadAsset(inst_3);
		Resources.UnloadAsset(inst_4);

		Resources.UnloadAsset(bgm_ready);
		Resources.UnloadAsset(bgm_go);
		Resources.UnloadAsset(bgm_catch);

		// Inspector-assigned fields are nulled below as well, but those objects are not unloaded.
		bt_switch = null;

		tex_btns_A = null;
		mes_setPrize = null;
		cutin_text_nocoin = null;
		cutin_text_daily = null;
		cutin_text_bonus = null;
		cutin_text_reset = null;

		inst_0 = null;
		inst_1 = null;
		inst_2 = null;
		inst_3 = null;
		inst_4 = null;

		bgm_ready = null;
		bgm_go = null;
		bgm_catch = null;

		DebugMessage = null;

		camera_root_h = null;
		gCamera = null;
		gSubCamera = null;

		kyoutai_L = null;
		kyoutai_R = null;
		kyoutai_futa = null;
		goal = null;
		OutletBarrier = null;
		OutletBarrier2 = null;

		Crane_dummy = null;


		bt_start_0 = null;
		bt_reset_0 = null;
		bt_H_0 = null;
		bt_V_0 = null;
		bt_FF_0 = null;

		bt_start_1 = null;
		bt_reset_1 = null;
		bt_H_1 = null;
		bt_start_0 = null;
		bt_FF_1 = null;

		boundary = null;
		cutin_board_nocoin = null;
		cutin_board_general = null;
		num_16x24_0 = null;
		num_16x24_1 = null;
		num_16x24_2 = null;
		num_16x24_3 = null;
		num_16x24_4 = null;
		num_16x24_5 = null;
		num_16x24_6 = null;
		num_16x24_7 = null;
		num_16x24_8 = null;
		num_16x24_9 = null;

		If_error = null;
		If_close = null;
		If_purchase = null;
		If_start = null;

		jgl_reset = null;
		jgl_idol = null;
	}

	//************************************************************
	//* 横数値描画
	//************************************************************
	public virtual void DspNumber(int theX, int theY, int theW, int theH, int theKeta, int theNum, UnityScript.Lang.Array theNumArray, bool phillZero) {
		// The group is theKeta digits wide and is positioned in logical units scaled by Hi_w and
		// Hi_h.
		GUI.BeginGroup (new Rect(gValueHolder.offsetX + theX * gValueHolder.Hi_w, gValueHolder.offsetY + theY * gValueHolder.Hi_h, theW * theKeta * gValueHolder.Hi_w, theH * gValueHolder.Hi_h));
			int digit;
			Texture digitTexture;
			// Digits are drawn from the right, least significant first. Example: 105 with 3 digits
			// draws 5, 0, 1; 7 draws only "7" in the rightmost slot; 0 still draws one "0".
			for( int i = 0 ; i < theKeta ; i++ ){
				digit = theNum % 10;
				// Subtracting the digit before dividing equals integer division for non-negative
				// values. A number wider than theKeta loses its top digits: 1234 in 3 digits shows
				// 234.
				theNum -= digit;
				theNum /= 10;
		      	digitTexture= (Texture)theNumArray[digit];
				GUI.DrawTexture(	new Rect((theKeta - 1 - i) * theW * gValueHolder.Hi_w, 0, theW * gValueHolder.Hi_w, theH * gValueHolder.Hi_h)	, digitTexture	);
				// Stops after the highest digit unless phillZero is true, in which case the
				// remaining slots are filled with zeros.
				if(theNum <= 0){
					if(phillZero == false){
						break;
					}
				}
			}
		GUI.EndGroup ();
	}

	public virtual void Main() {}
}
