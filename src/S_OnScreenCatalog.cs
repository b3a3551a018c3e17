/*
 * Shows the prize catalog and a single-prize detail view as a paused overlay, using a GUITexture
 * backdrop, a dedicated camera, light and animated object, plus immediate-mode OnGUI drawing.
 * ShowCatalog and ShowDetails set the open_catalog or open_details flag on the shared value
 * holder, freeze game time, dim the ambient light and call SetWindow to lay out the view. Update
 * and OnGUI then branch on those same flags: Update drives the page slide and the looping material
 * animation on real time, and OnGUI draws pages, counts and buttons. Paging relies on the page
 * index table that Start builds once from prizeTable. Hide(true) undoes all of this, while
 * Hide(false) only clears the flags so one view can switch straight to the other.
 */
using UnityEngine;
using System;
using System.Collections;
using Array = UnityScript.Lang.Array;

/// <summary>
/// カタログのGUI画面を表示します。
/// </summary>
[Serializable]
public class S_OnScreenCatalog : MonoBehaviour
{
    public GUISkin GUISkin_menu;
    public Texture base_catalog_navi;
    public Texture base_catalog_back;
    public Texture base_catalog_front;
    public Texture base_detail_back;
    public Texture base_detail_front;
    public Texture detail_bt_modoru;
    public Texture detail_bt_susumu;
    public Texture detail_dsp_number;
    public Texture detail_dsp_size;
    public Texture tex_x;
    public Texture crown_s;
    public Texture crown_g;

    public Texture num_24x32_0;
    public Texture num_24x32_1;
    public Texture num_24x32_2;
    public Texture num_24x32_3;
    public Texture num_24x32_4;
    public Texture num_24x32_5;
    public Texture num_24x32_6;
    public Texture num_24x32_7;
    public Texture num_24x32_8;
    public Texture num_24x32_9;

    public Texture num_24x48_0;
    public Texture num_24x48_1;
    public Texture num_24x48_2;
    public Texture num_24x48_3;
    public Texture num_24x48_4;
    public Texture num_24x48_5;
    public Texture num_24x48_6;
    public Texture num_24x48_7;
    public Texture num_24x48_8;
    public Texture num_24x48_9;

    public AudioClip If_select;
    public AudioClip If_error;
    public AudioClip If_open;
    public AudioClip If_close;
    public AudioClip If_purchase;

    public AudioClip jgl_prizeGet;

    /// <summary>
    /// Found by child name in Start and kept visible to other scripts but hidden in the Inspector;
    /// holds the catalog or detail background texture set by SetWindow.
    /// </summary>
    [HideInInspector]
    public GUITexture pGUITexture;
    [HideInInspector]
    public Camera pCamera;
    [HideInInspector]
    public Light pLight;
    [HideInInspector]
    public Transform pAnimeTransform;

    /// <summary>
    /// Shared state found by tag in Start: the prize table, flags, layout scale and offsets,
    /// language and coins all come from this holder.
    /// </summary>
    private S_ValueHolder gValueHolder;
    private S_PrizeManager gPrizeManager;
    private S_SoundMachine gSoundMachine;

    /// <summary>
    /// Digit textures indexed by their value, so pNumArray_24x32[7] is the 7 glyph; every 24x32
    /// number drawn in OnGUI is looked up here.
    /// </summary>
    private Array pNumArray_24x32;
    /// <summary>
    /// Current page number, a zero-based index into pPageIndexArray.
    /// </summary>
    private int pPage;
    /// <summary>
    /// Sorted prizeTable indices where each page begins; page k covers entries from element k up
    /// to, but not including, element k+1, or up to the end of prizeTable for the last page.
    /// </summary>
    private Array pPageIndexArray;
    /// <summary>
    /// Hashtables of the prizes on the current page, in display order, rebuilt by SetPage and read
    /// by OnGUI for the grid cells.
    /// </summary>
    private Array pDspHashArray;

    /// <summary>
    /// True while a page slide is running; Update moves pMasterX and pSlaveX and OnGUI draws both
    /// panels at those offsets until SetPage ends the slide.
    /// </summary>
    private bool pTransition;
    private float pMasterX;
    private float pSlaveX;
    private float pSpeed;
    /// <summary>
    /// Real-time stamp of the last animation or slide step; real time is used because
    /// Time.timeScale is 0 while the catalog is shown.
    /// </summary>
    private float pRealtimeSinceStarup;

    private string pAnimationName;
    /// <summary>
    /// Set once the scene's ambient colour has been saved in pAmbientColor and dimmed, so switching
    /// between catalog and details does not save the dimmed colour over the original.
    /// </summary>
    private bool pAmbientBuffered;
    private Color pAmbientColor;

    private Texture bt_lt_detail;
    private Texture detail_tex_l;
    private Texture detail_tex_r;
    private Texture mes_gotprize;
    private Texture mes_newprize;
    private Texture mes_sizemax;
    private Texture mes_sizemin;

    /// <summary>
    /// Kind label texture for the current page, loaded from Resources in SetPage and unloaded
    /// before the next one is loaded.
    /// </summary>
    private Texture pLtKd;
    /// <summary>
    /// Catalog BGM clip; non-null means it is already loaded and playing, which stops ShowCatalog
    /// from restarting it when coming back from details.
    /// </summary>
    private AudioClip pBGM;

    /// <summary>
    /// prizeTable index shown in the detail view; also used by ShowCatalog to choose which page to
    /// open.
    /// </summary>
    private int pDetailedHashIndex;
    /// <summary>
    /// Detail mode: 0 is browsing with previous/next buttons and the number; any other value shows
    /// the size and crown arguments, and 10 to 13 also choose a message overlay in OnGUI.
    /// </summary>
    private int pDetailedState;
    private int pDetailedSize;
    private int pDetailedCrown;

    /// <summary>
    /// Keeps this object across scene loads, so Start and its page table run only once, and builds
    /// the digit lookup used by OnGUI.
    /// </summary>
    public virtual void Awake()
    {
        DontDestroyOnLoad(transform.gameObject);

        this.pNumArray_24x32 = new Array();
        this.pNumArray_24x32.Push(this.num_24x32_0);
        this.pNumArray_24x32.Push(this.num_24x32_1);
        this.pNumArray_24x32.Push(this.num_24x32_2);
        this.pNumArray_24x32.Push(this.num_24x32_3);
        this.pNumArray_24x32.Push(this.num_24x32_4);
        this.pNumArray_24x32.Push(this.num_24x32_5);
        this.pNumArray_24x32.Push(this.num_24x32_6);
        this.pNumArray_24x32.Push(this.num_24x32_7);
        this.pNumArray_24x32.Push(this.num_24x32_8);
        this.pNumArray_24x32.Push(this.num_24x32_9);
    }

    /// <summary>
    /// Finds the shared managers by tag, hides every display child until a view is opened, loads
    /// language textures and builds the page index table.
    /// </summary>
    public virtual void Start()
    {
        //参照探し
        this.gPrizeManager = (S_PrizeManager)GameObject.FindWithTag("PrizeManager").GetComponent(typeof(S_PrizeManager));
        // These lookups assume the tagged objects exist when Start runs; a missing tag makes the
        // chained GetComponent call fail.
        this.gValueHolder = (S_ValueHolder)GameObject.FindWithTag("ValueHolder").GetComponent(typeof(S_ValueHolder));
        this.gSoundMachine = (S_SoundMachine)GameObject.FindWithTag("SoundMachine").GetComponent(typeof(S_SoundMachine));

        //メインテクスチャ
        this.pGUITexture = (GUITexture)transform.Find("pGUITexture").GetComponent(typeof(GUITexture));
        // Only the z of the backdrop's local position is changed, keeping its x and y.
        Vector3 vec3 = this.pGUITexture.transform.localPosition;
        vec3.z = 10000000;
        this.pGUITexture.transform.localPosition = vec3;
        this.pGUITexture.gameObject.SetActive(false);

        this.pCamera = (Camera)transform.Find("pCamera").GetComponent(typeof(Camera));
        this.pCamera.gameObject.SetActive(false);

        this.pLight = (Light)transform.Find("pLight").GetComponent(typeof(Light));
        this.pLight.gameObject.SetActive(false);

        this.pAnimeTransform = transform.Find("pAnimeObject");
        // SetActiveRecursively deactivates the children as well before the object itself is
        // switched off.
        this.pAnimeTransform.gameObject.SetActiveRecursively(false);
        this.pAnimeTransform.gameObject.SetActive(false);

        this.pAnimationName = "Ac_catalog00";
        // The literal is replaced at once by the clip assigned to the Animation component, so
        // ForceAnimation has a valid state name even before any view sets one.
        this.pAnimationName = ((Animation)this.pAnimeTransform.gameObject.GetComponent(typeof(Animation))).clip.name;

        //言語設定
        this.SetEJ();

        //ページインデックス表を作成します
        int i; //ローカル変数でよい

        // A new page starts on every sixth entry of the same kind or when the kind changes; e.g.
        // kinds [1,1,1,2,2,2,2,2,2,2] give starts [0,3,9]: 3 starts a page for the new kind, and 9
        // is the seventh entry of kind 2 so the counter wraps to 1.
        this.pPageIndexArray = new Array();
        int n = 0;
        int kind0 = 0;
        // Because the counter is 1 on the first pass, index 0 always starts a page even if its
        // kind equals the initial kind0 of 0.
        for (i = 0; i < this.gValueHolder.prizeTable.length; i++)
        {
            bool pushFlag = false;

            n++;
            // The counter runs 1..6; on reaching 7 it wraps to 1, which forces a page break after
            // six entries.
            if (6 < n) n -= 6;

            Hashtable p = (Hashtable)this.gValueHolder.prizeTable[i];
            int kind1 = (int)p["kind"];

            if (n == 1)  pushFlag = true;      //カウンターが0/n に戻ったらマーク委 
            if (kind1 != kind0) pushFlag = true;   //種類が違えばマーク

            if (pushFlag)
            {
                this.pPageIndexArray.Push(i);  //ページ開始位置を格納
                // Resetting the counter here makes a kind change start a fresh run of six.
                n = 1;
                kind0 = kind1;
            }
        }

        // The ambient colour has not been saved yet.
        this.pAmbientBuffered = false;
    }

    /// <summary>
    /// Runs only while a view is open; the slide and the animation advance on real time because the
    /// views set Time.timeScale to 0.
    /// </summary>
    public virtual void Update()
    {
        if (this.gValueHolder.open_catalog)
        {
            if (this.pTransition)
            {
                // Real seconds since the previous step, then the stamp is moved on so each frame
                // adds only its own share.
                float t = Time.realtimeSinceStartup - this.pRealtimeSinceStarup;
                this.pRealtimeSinceStarup = Time.realtimeSinceStartup;

                this.pMasterX += this.pSpeed * t;
                this.pSlaveX += this.pSpeed * t;

                // The slide ends when the incoming panel reaches x=0 from either side; e.g. moving
                // forward, pSlaveX starts at 640 with speed -1800, so SetPage runs after about
                // 0.36 s.
                if (0 <= this.pSpeed)
                {
                    if (0 <= this.pSlaveX) this.SetPage(this.pPage);
                }
                else
                {
                    if (this.pSlaveX <= 0) this.SetPage(this.pPage);
                }
            }
            else
            {
                // The material animation is only stepped when no slide is running.
                this.ForceAnimation();
            }
        }
        else if (this.gValueHolder.open_details)
        {
            this.ForceAnimation();
        }
    }

    /// <summary>
    /// Steps the current clip by real elapsed time and samples it by hand, since with time scale 0
    /// it would not advance by itself.
    /// </summary>
    public virtual void ForceAnimation()
    {
        float t = Time.realtimeSinceStartup - this.pRealtimeSinceStarup;
        this.pRealtimeSinceStarup = Time.realtimeSinceStartup;

        Animation anime = (Animation)this.pAnimeTransform.gameObject.GetComponent(typeof(Animation));
        AnimationState animeState = anime[this.pAnimationName];

        float t_anime = animeState.time;
        t_anime += t;

        // On passing the end, the overshoot is kept and a random clip among the three is chosen;
        // e.g. length 2.0, time 1.95 and step 0.1 give 2.05, so the new clip starts at 0.05.
        if (animeState.length < t_anime)
        {
            t_anime -= animeState.length;

            float r = UnityEngine.Random.value;

            //オフセットを揃えて書ける
            if (r < 0.33f) this.pAnimationName = "Ac_catalog00";
            else if (r < 0.66f) this.pAnimationName = "Ac_catalog01";
            else this.pAnimationName = "Ac_catalog02";

            anime.Play(this.pAnimationName);
        }

        // The time is set on the state of the current name, which is the newly chosen clip after a
        // wrap.
        anime[this.pAnimationName].time = t_anime;
        anime.Sample();
    }

    /// <summary>
    /// Opens the catalog on the page holding prize theIndex, pausing the game, dimming the ambient
    /// light and starting the catalog BGM if it is not already playing.
    /// </summary>
    public virtual void ShowCatalog(int theIndex)
    {
        this.gValueHolder.open_catalog = true;
        Time.timeScale = 0;

        //環境光を下げます
        if (!this.pAmbientBuffered)
        {
            // The original colour is saved only once; Hide(true) restores it and clears the flag.
            this.pAmbientColor = RenderSettings.ambientLight;
            print("アンビエントを変更:" + this.pAmbientColor);
            RenderSettings.ambientLight = new Color(0.2F, 0.2F, 0.2F, 1.0F);
            this.pAmbientBuffered = true;
        }


        this.SetWindow(0);
        // Stored so the details button can return to the same page and so the page search below
        // has its target.
        this.pDetailedHashIndex = theIndex;

        // Finds the page whose range holds the index; with starts [0,3,9], index 5 is on page 1
        // and index 9 on page 2, where 99999 stands in for the missing next start. If nothing
        // matches, page 0 is used.
        int page = 0;
        for (int i = 0; i < this.pPageIndexArray.length; i++)
        {
            int n = (int)this.pPageIndexArray[i];
            int n_1 = 99999;  //nは、i 番目のページ開始インデックス
            if (i + 1 < this.pPageIndexArray.length) n_1 = (int)this.pPageIndexArray[i + 1]; //n_1 は、i+1 番目のページ開始インデックス
            if (n <= this.pDetailedHashIndex && this.pDetailedHashIndex < n_1)
            {
                page = i;
                break;
            }
        }
        this.SetPage(page);

        this.gSoundMachine.PlaySE(If_open);

        //BGM
        if (this.pBGM == null)
        {
            // Loaded only when pBGM is null, so returning from details keeps the current BGM.
            this.pBGM = (AudioClip)Resources.Load("snd/BGM/catalog");
            this.gSoundMachine.PlaySubBGM(this.pBGM);
        }

        // SetPage already clears this; it is set again so the view opens without a slide.
        this.pTransition = false;
    }

    /*詳細を表示します
     */
    public virtual void ShowDetails(int theHashIndex, int theState, int theSize, int theCrown)
    {
        // Opens the detail view for one prize; theState, theSize and theCrown are kept for OnGUI,
        // and a non-zero state plays the prize jingle.
        this.gValueHolder.open_details = true;

        //環境光を下げます
        if (!this.pAmbientBuffered)
        {
            this.pAmbientColor = RenderSettings.ambientLight;
            print("アンビエントを変更:" + this.pAmbientColor);
            RenderSettings.ambientLight = new Color(0.2F, 0.2F, 0.2F, 1.0F);
            this.pAmbientBuffered = true;
        }

        // The backdrop is switched on here because SetWindow only sets its texture and inset.
        this.pGUITexture.gameObject.active = true;
        this.SetWindow(1);


        this.pDetailedHashIndex = theHashIndex;
        this.pDetailedState = theState;
        this.pDetailedSize = theSize;
        this.pDetailedCrown = theCrown;
        this.SetDetailedPrize(this.pDetailedHashIndex);

        // Time is frozen after the prize is set up; Hide(true) restores it from the value holder.
        Time.timeScale = 0;

        //twTheState連動　　　プリズムをブロックに当てて獲得 または　新規獲得 
        if (0 < this.pDetailedState)
        {
            // The main BGM is paused so the jingle plays alone; Hide(true) resumes it with
            // RetrieveBGM.
            this.gSoundMachine.PauseBGM(); //ジングルへ移行
            this.gSoundMachine.PlayJingle(this.jgl_prizeGet);
        }
    }

    /*画面を用意します
     */
    private void SetWindow(int theType)
    {
        //サイズ設定がめんどいんで、とりあえずコードで設定していますが、
        //できればインスペクタからの値指定がいいです。

        //BG
        if (theType == 0)
            this.pGUITexture.texture = this.base_catalog_back;
        else
            this.pGUITexture.texture = this.base_detail_back;


        // Only the main camera's pixel height is used, to turn top-down layout positions into the
        // bottom-up pixel inset of the GUITexture.
        GameObject mainCameraObject = GameObject.FindWithTag("MainCamera");
        Camera mainCamera = (Camera)mainCameraObject.GetComponent(typeof(Camera));

        // x and y are the top-left corner in base layout units, with y counted down from the top;
        // iw and ih are the width and height.
        float x, iw, y, ih;
        if (theType == 0)
        {
            x = 24;
            y = 688;
            iw = 592;
            ih = 472;
        }
        else
        {
            x = 128;
            y = 480;
            iw = 288;
            ih = 360;
        }
        // In the ScenePlay scene the backdrop is placed without the value holder's offsets; in
        // other scenes offsetX and offsetY are added.
        if (Application.loadedLevelName == "ScenePlay")
            this.pGUITexture.pixelInset = new Rect(x * this.gValueHolder.Hi_w, mainCamera.pixelRect.height - y * this.gValueHolder.Hi_h, iw * this.gValueHolder.Hi_w, ih * this.gValueHolder.Hi_h);
        else
            this.pGUITexture.pixelInset = new Rect(this.gValueHolder.offsetX + x * this.gValueHolder.Hi_w, mainCamera.pixelRect.height - this.gValueHolder.offsetY - y * this.gValueHolder.Hi_h, iw * this.gValueHolder.Hi_w, ih * this.gValueHolder.Hi_h);

        // The camera's pixel rect uses Screen.height and always adds the offsets, unlike the
        // backdrop above.
        this.pCamera.gameObject.active = true;
        if (theType == 0)
        {
            x = 8;
            y = 784;
            iw = 640;
            ih = 715;
        }
        else
        {
            x = 128;
            y = 480;
            iw = 288;
            ih = 360;
        }
        this.pCamera.pixelRect = new Rect(this.gValueHolder.offsetX + x * this.gValueHolder.Hi_w, Screen.height - (this.gValueHolder.offsetY + y * this.gValueHolder.Hi_h), iw * this.gValueHolder.Hi_w, ih * this.gValueHolder.Hi_h);
        if (theType == 0)
            this.pCamera.orthographicSize = 50;
        else
            this.pCamera.orthographicSize = 12.804878f;

        //catalog マテリアルアニメ
        this.pAnimeTransform.gameObject.active = true;
        // The stamp is reset so the first ForceAnimation step does not include time from before
        // the view was opened.
        this.pRealtimeSinceStarup = Time.realtimeSinceStartup;
        Animation anime = (Animation)this.pAnimeTransform.gameObject.GetComponent(typeof(Animation));
        // The catalog picks one of three clips; the detail view only picks between the second and
        // third.
        float r = UnityEngine.Random.value;
        if ((theType == 0))
        {
            //鍵あり、鍵無し等..可変とオフセット
            if (r < 0.33f) this.pAnimationName = "Ac_catalog00";
            else if (r < 0.66f) this.pAnimationName = "Ac_catalog01";
            else this.pAnimationName = "Ac_catalog02";
        }
        else
        {
            //鍵あり、鍵無しの2種類だけ
            if (r < 0.5f) this.pAnimationName = "Ac_catalog01";
            else this.pAnimationName = "Ac_catalog02";
        }

        anime.Play(this.pAnimationName);

        //カタログ用の光源
        this.pLight.gameObject.active = true;
    }

    /// <summary>
    /// Starts a slide to the page theDirection away, wrapping at both ends; e.g. on page 0 with
    /// direction -1, the last page is shown.
    /// </summary>
    public virtual void StartTransition(int theDirection)
    {
        bool actError = false;

        //ゼロチェック
        int newPage = this.pPage + theDirection;

        if (newPage < 0)
            newPage = this.pPageIndexArray.length - 1;
        else if (this.pPageIndexArray.length <= newPage)
            newPage = 0;


        if (actError)
        {
            this.gSoundMachine.PlaySE(If_error);
            return;
        }
        else
        {
            // The page number changes at once, but SetPage, which loads its prizes, runs only when
            // Update finishes the slide.
            this.pPage = newPage;

            // The backdrop is hidden during the slide while OnGUI draws both panels.
            this.pGUITexture.gameObject.active = false;
            this.pRealtimeSinceStarup = Time.realtimeSinceStartup;

            // Forward (1) moves the panels left at 1800 base units per second with the new panel
            // starting at +640; backward starts it at -640 and moves right.
            this.pSpeed = -1800 * theDirection;
            this.pMasterX = 0;
            if (theDirection < 0)
                this.pSlaveX = -640;
            else
                this.pSlaveX = 640;

            this.pTransition = true;
            // Prizes on display are removed before the slide starts.
            this.gPrizeManager.ClearCatalogPrizes();
        }
    }

    /// <summary>
    /// Ends any slide and fills the grid with up to six prizes from the given page, then loads the
    /// kind label for that page.
    /// </summary>
    public virtual void SetPage(int thePage)
    {
        this.pPage = thePage;

        //トランジション終了 
        this.pTransition = false;
        this.pGUITexture.gameObject.active = true;
        this.gPrizeManager.ClearCatalogPrizes();

        //カタログ表示済みタグ
        if (this.pLtKd != null)
        {
            // The previous label is unloaded before a new one is loaded.
            Resources.UnloadAsset(this.pLtKd); //テクスチャキャッシュ削除
            this.pLtKd = null;
        }
        bool anyOwned = false;

        int i;
        int n, n_1;
        // The range end is the next page's start, or prizeTable.length for the last page, so the
        // last page does not read past pPageIndexArray.
        n = (int)this.pPageIndexArray[thePage];

        if (this.pPageIndexArray.length <= thePage + 1)
            n_1 = this.gValueHolder.prizeTable.length;  //オーバーフロー回避
        else
            n_1 = (int)this.pPageIndexArray[thePage + 1];

        int cnt = 0;
        int kind = 0;
        this.pDspHashArray = new Array();
        // Cells are numbered 0..5: cnt%3 gives the column (0 left at -29.21, 1 centre at 0, 2
        // right at +29.21) and cnt of 3 or more puts it on the lower row; e.g. cnt 4 lands at (0,
        // -23.03).
        for (i = n; i < n_1; i++)
        {
            float cellX = 0;
            if (cnt % 3 == 0) cellX = -29.213484f;
            else if (cnt % 3 == 2) cellX = 29.213484f;

            float cellY = 16.292135f;
            if (3 <= cnt) cellY = -23.033709f;

            cnt++;
            Hashtable p = (Hashtable)this.gValueHolder.prizeTable[i];
            this.pDspHashArray.Push(p); //保持しておく

            int type;
            int own = (int)p["own"];
            // Unowned prizes are shown with type 5 and owned ones with type 0; the same rule is
            // used in SetDetailedPrize.
            if (own <= 0)
            {
                type = 5;  //0個なら隠す ...?	;
            }
            else
            {
                type = 0;
                anyOwned = true;

                // Owned prizes are shifted down by an amount that depends on the game's title
                // string.
                if (this.gValueHolder.title == "cat") cellY -= 3.0F; //ちょっと下に移動 ちょい眠そうになります　..クリック時に開ける
                else if (this.gValueHolder.title == "dog") cellY -= 4.0F; //ちょっと犬向けの設定
            }

            //チェック用
            kind = (int)p["kind"];

            this.gPrizeManager.DisplayPrize(type, i, new Vector3(cellX, cellY, 0));
        }

        //カタログ表示済みタグ
        string path;
        // With at least one owned prize the label is the kind in the current language, padded to
        // two digits; e.g. English with kind 7 gives GUI/catalog/kind/e/07. With none owned, the
        // hatena label is used.
        if (anyOwned)
        {
            path = "GUI/catalog/kind/";
            if (this.gValueHolder.language == 0) path += "e/";
            else path += "j/";
            if (kind < 10) path += "0";
            path += kind;
        }
        else
        {
            path = "GUI/catalog/kind/hatena";
        }
        this.pLtKd = (Texture)Resources.Load(path, typeof(Texture));
    }

    /*
		PROPERTIES:
			(int)theIndex
				prizeTable の番号						
				
		SUMMARY: 
			与えたIndex番目のプリズム情報を表示 
	*/
    private void SetDetailedPrize(int theIndex)
    {
        // Removes the displayed prizes and shows only the prize at theIndex in the centre, as type
        // 5 when none are owned.
        this.gPrizeManager.ClearCatalogPrizes();  //すべて削除

        //プリズムイメージ
        int type = 0;
        Hashtable p = (Hashtable)this.gValueHolder.prizeTable[theIndex];
        int own = (int)p["own"];
        if (own == 0) type = 5;
        this.gPrizeManager.DisplayPrize(type, theIndex, new Vector3(0, 0, 0));
    }

    /*シーンを消します
	*/
    public virtual void Hide(bool theEnd)
    {
        // theEnd true closes everything and restores the game; false only clears the flags,
        // removes prizes and plays the close sound so the other view can open without undoing the
        // camera, BGM, time scale or ambient light.
        if (theEnd)
        {
            this.pGUITexture.gameObject.active = false;
            this.pCamera.gameObject.active = false;
            this.pLight.gameObject.active = false;
            this.pAnimeTransform.gameObject.active = false;

            //BGM
            if (this.pBGM != null)
            {
                this.gSoundMachine.StopSubBGM();
                Resources.UnloadAsset(this.pBGM);
                this.pBGM = null;
            }

            // While the pause menu is open, time stays frozen and the BGM is not resumed.
            if (!this.gValueHolder.open_menu_pause)
            {
                Time.timeScale = this.gValueHolder.timeScale;
                this.gSoundMachine.RetrieveBGM();		//戻る
            }

            //環境光を戻す
            if (this.pAmbientBuffered == true)
            {
                RenderSettings.ambientLight = this.pAmbientColor;
                print("カラーを戻したはず");

                this.pAmbientBuffered = false;
            }
        }
        // These run for both values of theEnd.
        this.gPrizeManager.ClearCatalogPrizes();
        this.gValueHolder.open_catalog = false;
        this.gValueHolder.open_details = false;

        this.gSoundMachine.PlaySE(If_close);
    }

    /*カタログの表示言語を設定します
	 */
    public virtual void SetEJ()
    {
        //英語
        //テクスチャキャッシュを削除してから入れ替えます
        Resources.UnloadAsset(this.bt_lt_detail);
        // The current language textures are unloaded before the replacements for language 0 (e
        // folder) or any other value (j folder) are loaded.
        Resources.UnloadAsset(this.detail_tex_l);
        Resources.UnloadAsset(this.detail_tex_r);
        Resources.UnloadAsset(this.mes_gotprize);
        Resources.UnloadAsset(this.mes_newprize);
        Resources.UnloadAsset(this.mes_sizemax);
        Resources.UnloadAsset(this.mes_sizemin);
        if (this.gValueHolder.language == 0)
        {
            this.bt_lt_detail = (Texture)Resources.Load("GUI/catalog/e/bt_detail");
            this.detail_tex_l = (Texture)Resources.Load("GUI/catalog/e/detail_tex_l");
            this.detail_tex_r = (Texture)Resources.Load("GUI/catalog/e/detail_tex_r");
            this.mes_gotprize = (Texture)Resources.Load("GUI/catalog/e/mes_gotprize");
            this.mes_newprize = (Texture)Resources.Load("GUI/catalog/e/mes_newprize");
            this.mes_sizemax = (Texture)Resources.Load("GUI/catalog/e/mes_sizemax");
            this.mes_sizemin = (Texture)Resources.Load("GUI/catalog/e/mes_sizemin");
        }
        //日本語
        else
        {
            this.bt_lt_detail = (Texture)Resources.Load("GUI/catalog/j/bt_detail");
            this.detail_tex_l = (Texture)Resources.Load("GUI/catalog/j/detail_tex_l");
            this.detail_tex_r = (Texture)Resources.Load("GUI/catalog/j/detail_tex_r");
            this.mes_gotprize = (Texture)Resources.Load("GUI/catalog/j/mes_gotprize");
            this.mes_newprize = (Texture)Resources.Load("GUI/catalog/j/mes_newprize");
            this.mes_sizemax = (Texture)Resources.Load("GUI/catalog/j/mes_sizemax");
            this.mes_sizemin = (Texture)Resources.Load("GUI/catalog/j/mes_sizemin");
        }
    }

    /// <summary>
    /// Draws the open view each GUI event; the catalog branch draws either the slide or the still
    /// page, and the detail branch draws the panel, buttons, numbers and message overlay.
    /// </summary>
    public virtual void OnGUI()
    {
        int i, n, p;
        Hashtable prize = null;
        Texture texture = null;

        if (this.gValueHolder.open_catalog)
        {
            //catalog_navi 画像の読み込みだけ先に
            GUI.DrawTexture(new Rect(this.gValueHolder.offsetX, this.gValueHolder.offsetY + 72 * this.gValueHolder.Hi_h, 640 * this.gValueHolder.Hi_w, 120 * this.gValueHolder.Hi_h), this.base_catalog_navi);

            // During a slide both panels are drawn with pMasterX and pSlaveX added to their x, and
            // no buttons are drawn.
            if (this.pTransition)
            {
                GUI.DrawTexture(new Rect(this.gValueHolder.offsetX + (this.pMasterX + 24) * this.gValueHolder.Hi_w, this.gValueHolder.offsetY + 216 * this.gValueHolder.Hi_h, 592 * this.gValueHolder.Hi_w, 472 * this.gValueHolder.Hi_h), this.base_catalog_back);
                GUI.DrawTexture(new Rect(this.gValueHolder.offsetX + this.pMasterX * this.gValueHolder.Hi_w, this.gValueHolder.offsetY + 192 * this.gValueHolder.Hi_h, 640 * this.gValueHolder.Hi_w, 592 * this.gValueHolder.Hi_h), this.base_catalog_front);
                GUI.DrawTexture(new Rect(this.gValueHolder.offsetX + (this.pSlaveX + 24) * this.gValueHolder.Hi_w, this.gValueHolder.offsetY + 216 * this.gValueHolder.Hi_h, 592 * this.gValueHolder.Hi_w, 472 * this.gValueHolder.Hi_h), this.base_catalog_back);
                GUI.DrawTexture(new Rect(this.gValueHolder.offsetX + this.pSlaveX * this.gValueHolder.Hi_w, this.gValueHolder.offsetY + 192 * this.gValueHolder.Hi_h, 640 * this.gValueHolder.Hi_w, 592 * this.gValueHolder.Hi_h), this.base_catalog_front);
            }
            else
            {
                float x, y, iw, ih;
                // Controls below are placed relative to this group, whose top-left is offsetX and
                // offsetY plus 72 base units down.
                GUI.BeginGroup(new Rect(this.gValueHolder.offsetX + 0 * this.gValueHolder.Hi_w, this.gValueHolder.offsetY + 72 * this.gValueHolder.Hi_h, 640 * this.gValueHolder.Hi_w, 712 * this.gValueHolder.Hi_h));

                GUI.DrawTexture(new Rect(0, 120 * this.gValueHolder.Hi_h, 640 * this.gValueHolder.Hi_w, 592 * this.gValueHolder.Hi_h), this.base_catalog_front);

                GUI.skin = this.GUISkin_menu;
                // Close (Hide(true)), next page (+1) and previous page (-1); the page buttons play
                // the select sound after starting the slide.
                if (GUI.Button(new Rect(536 * this.gValueHolder.Hi_w, 0 * this.gValueHolder.Hi_h, 104 * this.gValueHolder.Hi_w, 120 * this.gValueHolder.Hi_h), string.Empty, "btn_0")) this.Hide(true);
                if (GUI.Button(new Rect(400 * this.gValueHolder.Hi_w, 0 * this.gValueHolder.Hi_h, 128 * this.gValueHolder.Hi_w, 120 * this.gValueHolder.Hi_h), string.Empty, "btn_0"))
                {
                    this.StartTransition(1);
                    this.gSoundMachine.PlaySE(this.If_select);
                }
                if (GUI.Button(new Rect(24 * this.gValueHolder.Hi_w, 0 * this.gValueHolder.Hi_h, 128 * this.gValueHolder.Hi_w, 120 * this.gValueHolder.Hi_h), string.Empty, "btn_0"))
                {
                    this.StartTransition(-1);
                    this.gSoundMachine.PlaySE(this.If_select);
                }


                //ページ数表示
                n = this.pPage + 1;

                y = 40 * this.gValueHolder.Hi_h;
                iw = 24 * this.gValueHolder.Hi_w;
                ih = 48 * this.gValueHolder.Hi_h;
                for (i = 0; i < 2; i++)
                {
                    p = n % 10;
                    if (p == 0) texture = this.num_24x48_0;
                    else if (p == 1) texture = this.num_24x48_1;
                    else if (p == 2) texture = this.num_24x48_2;
                    else if (p == 3) texture = this.num_24x48_3;
                    else if (p == 4) texture = this.num_24x48_4;
                    else if (p == 5) texture = this.num_24x48_5;
                    else if (p == 6) texture = this.num_24x48_6;
                    else if (p == 7) texture = this.num_24x48_7;
                    else if (p == 8) texture = this.num_24x48_8;
                    else if (p == 9) texture = this.num_24x48_9;

                    x = (196 - 24 * i) * this.gValueHolder.Hi_w;
                    GUI.DrawTexture(new Rect(x, y, iw, ih), texture);

                    n -= p;
                    n /= 10;

                    if (n <= 0)
                    {
                        break;
                    }
                }
                if (this.pLtKd != null) GUI.DrawTexture(new Rect(244 * this.gValueHolder.Hi_w, 40 * this.gValueHolder.Hi_h, 136 * this.gValueHolder.Hi_w, 48 * this.gValueHolder.Hi_h), this.pLtKd);

                // Only owned prizes get a cell, laid out in a 3x2 grid of 208x280 cells starting
                // at (8,144).
                for (i = 0; i < this.pDspHashArray.length; i++)
                {
                    prize = (Hashtable)this.pDspHashArray[i];
                    int own = (int)prize["own"];
                    if (0 < own)
                    {
                        x = ((i % 3) * 208);
                        x += 8;
                        x *= this.gValueHolder.Hi_w;
                        y = 144;
                        if (3 <= i) y += 280;
                        y *= this.gValueHolder.Hi_h;
                        iw = 208 * this.gValueHolder.Hi_w;
                        ih = 280 * this.gValueHolder.Hi_h;
                        GUI.BeginGroup(new Rect(x, y, iw, ih));

                        // The owned count is drawn right to left from x=169 in steps of 14, up to
                        // ten digits, with the x mark just left of the highest digit; e.g. 23
                        // draws 3 at 169, 2 at 155 and x at 139.
                        p = own;
                        iw = 24 * this.gValueHolder.Hi_w;
                        ih = 32 * this.gValueHolder.Hi_h;
                        y = 5 * this.gValueHolder.Hi_h;
                        for (int j = 0; j < 10; j++)
                        {
                            n = p % 10;
                            texture = (Texture)this.pNumArray_24x32[n];
                            x = (169 - 14 * j) * this.gValueHolder.Hi_w;
                            GUI.DrawTexture(new Rect(x, y, iw, ih), texture);

                            p -= n;
                            p /= 10;

                            if ((p <= 0) || (j == 9))
                            {
                                x -= 16 * this.gValueHolder.Hi_w;
                                y = 10 * this.gValueHolder.Hi_h;
                                iw = 16 * this.gValueHolder.Hi_w;
                                ih = 16 * this.gValueHolder.Hi_h;
                                GUI.DrawTexture(new Rect(x, y, iw, ih), this.tex_x);
                                break;
                            }
                        }

                        // Crowns: 1 draws the silver texture and any larger value the gold one;
                        // crown_max is drawn above crown_min.
                        p = (int)prize["crown_max"];
                        if (0 < p)
                        {
                            if (p == 1) texture = this.crown_s;
                            else texture = this.crown_g;
                            GUI.DrawTexture(new Rect(21 * this.gValueHolder.Hi_w, 5 * this.gValueHolder.Hi_h, 24 * this.gValueHolder.Hi_w, 24 * this.gValueHolder.Hi_h), texture);
                        }

                        p = (int)prize["crown_min"];
                        if (0 < p)
                        {
                            if (p == 1) texture = this.crown_s;
                            else texture = this.crown_g;
                            GUI.DrawTexture(new Rect(21 * this.gValueHolder.Hi_w, 31 * this.gValueHolder.Hi_h, 24 * this.gValueHolder.Hi_w, 24 * this.gValueHolder.Hi_h), texture);
                        }

                        texture = this.bt_lt_detail; //_jp / _en
                        GUI.DrawTexture(new Rect(24 * this.gValueHolder.Hi_w, 208 * this.gValueHolder.Hi_h, 160 * this.gValueHolder.Hi_w, 48 * this.gValueHolder.Hi_h), texture);
                        if (GUI.Button(new Rect(8 * this.gValueHolder.Hi_w, 192 * this.gValueHolder.Hi_h, 192 * this.gValueHolder.Hi_w, 80 * this.gValueHolder.Hi_h), string.Empty))
                        {
                            // Hide(false) keeps the camera, light and BGM, so the detail view
                            // opens in browse mode for this prize.
                            this.Hide(false);
                            p = (int)prize["index"];
                            this.ShowDetails(p, 0, 0, 0);
                        }
                        GUI.EndGroup();
                    }
                }

                GUI.EndGroup();
            }
        }
        else if (this.gValueHolder.open_details)
        {
            // The prize entry is read again each GUI pass, so changes to own made below show at
            // once.
            prize = (Hashtable)this.gValueHolder.prizeTable[this.pDetailedHashIndex];

            GUI.skin = this.GUISkin_menu;
            GUI.BeginGroup(new Rect(this.gValueHolder.offsetX + 88 * this.gValueHolder.Hi_w, this.gValueHolder.offsetY + 88 * this.gValueHolder.Hi_h, 464 * this.gValueHolder.Hi_w, 520 * this.gValueHolder.Hi_h));
            GUI.DrawTexture(new Rect(4 * this.gValueHolder.Hi_w, 4 * this.gValueHolder.Hi_h, 456 * this.gValueHolder.Hi_w, 512 * this.gValueHolder.Hi_h), this.base_detail_front);

            GUI.DrawTexture(new Rect(16 * this.gValueHolder.Hi_w, 400 * this.gValueHolder.Hi_h, 104 * this.gValueHolder.Hi_w, 104 * this.gValueHolder.Hi_h), this.detail_tex_l);
            GUI.DrawTexture(new Rect(304 * this.gValueHolder.Hi_w, 136 * this.gValueHolder.Hi_h, 144 * this.gValueHolder.Hi_w, 368 * this.gValueHolder.Hi_h), this.detail_tex_r);

            // In browse mode the one-based prize number is drawn with up to three digits, e.g.
            // index 41 shows 42.
            if (this.pDetailedState == 0)
            {
                GUI.DrawTexture(new Rect(132 * this.gValueHolder.Hi_w, 44 * this.gValueHolder.Hi_h, 112 * this.gValueHolder.Hi_w, 56 * this.gValueHolder.Hi_h), this.detail_dsp_number);

                n = (int)prize["index"];
                n++; //0～となっているため1からに

                for (i = 0; i < 3; i++)
                {
                    p = n % 10;
                    texture = (Texture)this.pNumArray_24x32[p];

                    GUI.DrawTexture(new Rect((196 - 24 * i) * this.gValueHolder.Hi_w, 52 * this.gValueHolder.Hi_h, 24 * this.gValueHolder.Hi_w, 32 * this.gValueHolder.Hi_h), texture);

                    n /= 10;

                    if (n == 0)
                    {
                        break;
                    }
                }

                GUI.DrawTexture(new Rect(16 * this.gValueHolder.Hi_w, 16 * this.gValueHolder.Hi_h, 72 * this.gValueHolder.Hi_w, 72 * this.gValueHolder.Hi_h), this.detail_bt_modoru);
                if (GUI.Button(new Rect(8 * this.gValueHolder.Hi_w, 8 * this.gValueHolder.Hi_h, 88 * this.gValueHolder.Hi_w, 88 * this.gValueHolder.Hi_h), string.Empty, "btn_0"))
                {
                    // Previous and next stop at both ends of prizeTable and play the error sound
                    // there instead of wrapping.
                    if (0 < this.pDetailedHashIndex)
                    {
                        this.pDetailedHashIndex = this.pDetailedHashIndex - 1;
                        this.SetDetailedPrize(this.pDetailedHashIndex);
                        this.gSoundMachine.PlaySE(If_select);
                    }
                    else this.gSoundMachine.PlaySE(this.If_error); //error
                }

                GUI.DrawTexture(new Rect(280 * this.gValueHolder.Hi_w, 16 * this.gValueHolder.Hi_h, 72 * this.gValueHolder.Hi_w, 72 * this.gValueHolder.Hi_h), this.detail_bt_susumu);
                if (GUI.Button(new Rect(264 * this.gValueHolder.Hi_w, 8 * this.gValueHolder.Hi_h, 88 * this.gValueHolder.Hi_w, 88 * this.gValueHolder.Hi_h), string.Empty, "btn_0"))
                {
                    if (this.pDetailedHashIndex < this.gValueHolder.prizeTable.length - 1)
                    {
                        this.pDetailedHashIndex = this.pDetailedHashIndex + 1;
                        this.SetDetailedPrize(this.pDetailedHashIndex);
                        this.gSoundMachine.PlaySE(If_select);
                    }
                    else this.gSoundMachine.PlaySE(this.If_error); //error
                }
            }
            else
            {
                GUI.DrawTexture(new Rect(96 * this.gValueHolder.Hi_w, 304 * this.gValueHolder.Hi_h, 184 * this.gValueHolder.Hi_w, 64 * this.gValueHolder.Hi_h), this.detail_dsp_size);

                // The size is drawn right to left with up to four digits, with an extra 8-unit gap
                // left of the units digit; e.g. 1234 puts 4 at 232, 3 at 200, 2 at 176 and 1 at
                // 152.
                p = this.pDetailedSize;

                for (i = 0; i < 4; i++)
                {
                    n = p % 10;
                    texture = (Texture)this.pNumArray_24x32[n];
                    n = 232 - 24 * i;
                    if (0 < i) n = n - 8;
                    GUI.DrawTexture(new Rect(n * this.gValueHolder.Hi_w, 316 * this.gValueHolder.Hi_h, 24 * this.gValueHolder.Hi_w, 32 * this.gValueHolder.Hi_h), texture);

                    p /= 10;

                    if (p == 0)
                    {
                        break;
                    }
                }

                if (0 < this.pDetailedCrown)
                {
                    if (this.pDetailedCrown == 1) texture = this.crown_s; else texture = this.crown_g;
                    GUI.DrawTexture(new Rect(104 * this.gValueHolder.Hi_w, 320 * this.gValueHolder.Hi_h, 24 * this.gValueHolder.Hi_w, 24 * this.gValueHolder.Hi_h), texture);

                }

            }

            // Closes the view fully.
            if (GUI.Button(new Rect(360 * this.gValueHolder.Hi_w, 8 * this.gValueHolder.Hi_h, 96 * this.gValueHolder.Hi_w, 96 * this.gValueHolder.Hi_h), string.Empty, "btn_0")) this.Hide(true);



            // With at least one owned, adds price coins, lowers own by one and saves the prize
            // table; reaching zero shows the prize as unowned and lowers ownKindNum.
            if (GUI.Button(new Rect(296 * this.gValueHolder.Hi_w, 312 * this.gValueHolder.Hi_h, 144 * this.gValueHolder.Hi_w, 88 * this.gValueHolder.Hi_h), string.Empty, "btn_0"))
            {
                p = (int)prize["own"];
                if ((0 < p))
                {
                    n = (int)prize["price"];
                    this.gValueHolder.AddCoins(n);
                    p--;
                    prize["own"] = p;
                    this.gValueHolder.SetPlayerPrefs("prizeTable");	//永続的状態の保存
                    if (p <= 0)
                    {
                        this.SetDetailedPrize(this.pDetailedHashIndex);
                        this.gValueHolder.ownKindNum--;
                    }

                    this.gSoundMachine.PlaySE(If_purchase);
                }
            }

            // Goes back to the catalog on the page holding the current prize, keeping the BGM and
            // dimmed light because Hide(false) does not restore them.
            if (GUI.Button(new Rect(296 * this.gValueHolder.Hi_w, 416 * this.gValueHolder.Hi_h, 144 * this.gValueHolder.Hi_w, 88 * this.gValueHolder.Hi_h), string.Empty, "btn_0"))
            {
                this.Hide(false);
                this.ShowCatalog(this.pDetailedHashIndex);
            }

            // Owned count and price use up to three digits drawn right to left from x=400; the
            // size limits below use the same four-digit layout as the size above.
            p = (int)prize["own"];
            //所有数表示
            for (i = 0; i < 3; i++)
            {
                n = p % 10;
                texture = (Texture)this.pNumArray_24x32[n];

                GUI.DrawTexture(new Rect((400 - 24 * i) * this.gValueHolder.Hi_w, 178 * this.gValueHolder.Hi_h, 24 * this.gValueHolder.Hi_w, 32 * this.gValueHolder.Hi_h), texture);

                p /= 10;

                if (p == 0)
                {
                    break;
                }
            }

            //価格表示
            p = (int)prize["price"];
            for (i = 0; i < 3; i++)
            {
                n = p % 10;
                texture = (Texture)this.pNumArray_24x32[n];

                GUI.DrawTexture(new Rect((400 - 24 * i) * this.gValueHolder.Hi_w, 264 * this.gValueHolder.Hi_h, 24 * this.gValueHolder.Hi_w, 32 * this.gValueHolder.Hi_h), texture);

                p /= 10;

                if (p == 0)
                {
                    break;
                }
            }

            //サイズ上限
            p = (int)prize["size_max"];
            for (i = 0; i < 4; i++)
            {
                n = p % 10;
                texture = (Texture)this.pNumArray_24x32[n];
                n = 248 - 24 * i;
                if (0 < i) n = n - 8;
                GUI.DrawTexture(new Rect(n * this.gValueHolder.Hi_w, 408 * this.gValueHolder.Hi_h, 24 * this.gValueHolder.Hi_w, 32 * this.gValueHolder.Hi_h), texture);

                p /= 10;

                if (p == 0)
                {
                    break;
                }
            }

            //サイズ下限
            p = (int)prize["size_min"];
            for (i = 0; i < 4; i++)
            {
                n = p % 10;
                texture = (Texture)this.pNumArray_24x32[n];
                n = 248 - 24 * i;
                if (0 < i) n = n - 8;
                GUI.DrawTexture(new Rect(n * this.gValueHolder.Hi_w, 456 * this.gValueHolder.Hi_h, 24 * this.gValueHolder.Hi_w, 32 * this.gValueHolder.Hi_h), texture);

                p /= 10;

                if (p == 0)
                {
                    break;
                }
            }

            p = (int)prize["crown_max"];
            if (0 < p)
            {
                if (p == 1) texture = this.crown_s; else texture = this.crown_g;
                GUI.DrawTexture(new Rect(120 * this.gValueHolder.Hi_w, 412 * this.gValueHolder.Hi_h, 24 * this.gValueHolder.Hi_w, 24 * this.gValueHolder.Hi_h), texture);
            }

            p = (int)prize["crown_min"];
            if (0 < p)
            {
                if (p == 1) texture = this.crown_s; else texture = this.crown_g;
                GUI.DrawTexture(new Rect(120 * this.gValueHolder.Hi_w, 460 * this.gValueHolder.Hi_h, 24 * this.gValueHolder.Hi_w, 24 * this.gValueHolder.Hi_h), texture);
            }

            GUI.EndGroup();

            // Message overlays for states 10 to 13 are drawn outside the group, so they use the
            // value holder's offsets directly.
            switch (this.pDetailedState)
            {
                case 0:
                    break;
                case 10:
                    GUI.DrawTexture(new Rect(this.gValueHolder.offsetX + 65 * this.gValueHolder.Hi_w, this.gValueHolder.offsetY + 46 * this.gValueHolder.Hi_h, 384 * this.gValueHolder.Hi_w, 224 * this.gValueHolder.Hi_h), this.mes_gotprize);
                    break;
                case 11:
                    GUI.DrawTexture(new Rect(this.gValueHolder.offsetX + 60 * this.gValueHolder.Hi_w, this.gValueHolder.offsetY + 82 * this.gValueHolder.Hi_h, 384 * this.gValueHolder.Hi_w, 352 * this.gValueHolder.Hi_h), this.mes_newprize);
                    break;
                case 12:
                    GUI.DrawTexture(new Rect(this.gValueHolder.offsetX + 74 * this.gValueHolder.Hi_w, this.gValueHolder.offsetY + 47 * this.gValueHolder.Hi_h, 392 * this.gValueHolder.Hi_w, 296 * this.gValueHolder.Hi_h), this.mes_sizemax);
                    break;
                case 13:
                    GUI.DrawTexture(new Rect(this.gValueHolder.offsetX + 74 * this.gValueHolder.Hi_w, this.gValueHolder.offsetY + 47 * this.gValueHolder.Hi_h, 392 * this.gValueHolder.Hi_w, 296 * this.gValueHolder.Hi_h), this.mes_sizemin);
                    break;
            }
        }
    }
}
