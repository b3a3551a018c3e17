using UnityEngine;
using System.Collections;
using UnityScript.Lang;

/// <summary>
/// Settings, screen layout, counters and the prize table that every script reads. It sits on the
/// Pf_ValueHolder prefab (tag ValueHolder), which S_LoadManager makes once, and survives scene loads.
/// </summary>
[System.Serializable]
public class S_ValueHolder : MonoBehaviour
{
	public string	title				= "zoo";		// zoo, cat, sweets or dog
	public string	platform			= "android";	// android, ios or amazon
	public bool		debug				= false;
	public string	loadingSceneName	= "SceneTitle";	// the scene SceneLoad goes on to

	// Half sizes of the cabinet room and of the deposit corner; the crane runs x 9..51 around 30 and z -21..27.
	public float	range_room_x		= 30;
	public float	range_room_y		= 60;
	public float	range_room_z		= 30;
	public float	range_deposit_x		= 15;
	public float	range_deposit_z		= 15;

	// Prize scale bands: normal below small_border, small up to big_border, big up to scale_max.
	public float	scale_min			= 0.6f;
	public float	small_border		= 0.9f;
	public float	big_border			= 1.2f;
	public float	scale_max			= 1.6f;

	// Size ratios to the table size that earn a crown.
	public float	big_gold			= 1.4f;
	public float	big_silver			= 1.25f;
	public float	small_gold			= 0.7f;
	public float	small_silver		= 0.8f;

	public int		fee_play_0			= 2;
	public int		fee_play_1			= 1;
	public int		fee_reload_0		= 5;
	public int		fee_reload_1		= 3;

	public int		bonus_daily			= 10;
	public int		bonus_daily_max		= 100;
	public int		bonus_gotall_0		= 50;
	public int		bonus_gotall_1		= 30;

	// Camera speeds at the middle speed setting; SetCameraSpeed scales them.
	public float	cameraSpd_h			= 200;
	public float	cameraSpd_v			= 100;
	public float	cameraRsst_h		= 20;
	public float	cameraRsst_v		= 10;
	public float	cameraSpd_pinchiIn	= 5;
	public float	cameraSpd_pinchiOut	= 5;

	// Layout of the 640x960 design grid on the screen.
	[HideInInspector] public float	Hi_w;
	[HideInInspector] public float	Hi_h;
	[HideInInspector] public float	offsetX;
	[HideInInspector] public float	offsetY;
	[HideInInspector] public float	rightLine;
	[HideInInspector] public float	bottomLine;
	[HideInInspector] public int	logicalH;
	[HideInInspector] public float	adHeight;

	// Saved values, as a new player starts.
	[HideInInspector] public int	coins					= 30;
	[HideInInspector] public int	instcount				= 4;
	[HideInInspector] public bool	toggleSound				= true;
	[HideInInspector] public float	soundVolume				= 1;
	[HideInInspector] public float	timeScaleCoefficient	= 0.5f;
	[HideInInspector] public float	cameraSpdCoefficient	= 0.5f;
	[HideInInspector] public bool	ad						= true;
	[HideInInspector] public int	language				= 0;	// 0 English, 1 Japanese
	[HideInInspector] public int	playcount_0				= 0;
	[HideInInspector] public int	playcount_1				= 0;
	[HideInInspector] public int	playcount_noprize		= 0;
	[HideInInspector] public int	counter_interAd			= 0;
	[HideInInspector] public int	runCount				= 0;
	[HideInInspector] public int	latestPrizeID			= 0;
	[HideInInspector] public int	lastDay_bonusCoin		= 0;
	[HideInInspector] public int	lastDay_bonusPrize		= 0;
	[HideInInspector] public Array	prizeTable;				// Hashtable per prize, in table order

	// Values of this run.
	[HideInInspector] public float	timeScale				= 1;
	[HideInInspector] public int	gameType				= 0;	// cabinet in play: 0 or 1
	[HideInInspector] public int	ownKindNum				= 0;	// prizes owned at least once
	[HideInInspector] public bool	open_menu_pause;
	[HideInInspector] public bool	togglePause;
	[HideInInspector] public bool	open_catalog;
	[HideInInspector] public bool	open_details;
	[HideInInspector] public bool	open_shopping;
	[HideInInspector] public bool	open_cutIn_money;
	[HideInInspector] public bool	open_cutIn_noad;
	[HideInInspector] public bool	open_cutIn_addcoins;
	[HideInInspector] public int	open_cutIn_bonus;		// 1 coins, 2 prize reset, 3 both, 4 got all
	[HideInInspector] public int	open_howTo;

	// The prize table's columns that change in play, in the order they are saved.
	static readonly string[] savedColumns = { "own", "size_max", "size_min", "crown_max", "crown_min" };

	public virtual void Awake()
	{
		DontDestroyOnLoad(transform.gameObject);

		// The design grid is scaled to fit the screen whole and centred on it.
		Hi_w = Screen.width / 640f;
		Hi_h = Screen.height / 960f;
		if (Hi_w < Hi_h) Hi_h = Hi_w;
		else Hi_w = Hi_h;
		logicalH = 960;
		offsetX = (Screen.width - 640 * Hi_w) / 2;
		offsetY = (Screen.height - logicalH * Hi_h) / 2;
		rightLine = offsetX + 640 * Hi_w;
		bottomLine = offsetY + logicalH * Hi_h;
		adHeight = 0;

		// Prize table: a header line, then prefab,kind,color,size,rarelity,price per prize.
		TextAsset data = (TextAsset)Resources.Load("Data/prizeTable_" + title, typeof(TextAsset));
		prizeTable = new Array();
		string[] lines = data.text.Split('\n');
		for (int i = 1; i < lines.Length; i++)
		{
			string[] cell = lines[i].Trim().Split(',');
			if (cell.Length < 6) continue;
			Hashtable entry = new Hashtable();
			entry["index"] = prizeTable.length;
			entry["prefab"] = cell[0];
			entry["kind"] = UnityBuiltins.parseInt(cell[1]);
			entry["color"] = UnityBuiltins.parseInt(cell[2]);
			entry["size"] = UnityBuiltins.parseInt(cell[3]);
			entry["rarelity"] = UnityBuiltins.parseInt(cell[4]);
			entry["price"] = UnityBuiltins.parseInt(cell[5]);
			entry["own"] = 0;
			entry["size_max"] = entry["size"];
			entry["size_min"] = entry["size"];
			entry["crown_max"] = 0;
			entry["crown_min"] = 0;
			prizeTable.Push(entry);
		}

		coins = PlayerPrefs.GetInt("coins", coins);
		instcount = PlayerPrefs.GetInt("instcount", instcount);
		toggleSound = PlayerPrefs.GetInt("toggleSound", toggleSound ? 1 : 0) == 1;
		soundVolume = PlayerPrefs.GetFloat("soundVolume", soundVolume);
		timeScaleCoefficient = PlayerPrefs.GetFloat("timeScaleCoefficient", timeScaleCoefficient);
		cameraSpdCoefficient = PlayerPrefs.GetFloat("cameraSpdCoefficient", cameraSpdCoefficient);
		ad = PlayerPrefs.GetInt("ad", ad ? 1 : 0) == 1;
		language = PlayerPrefs.GetInt("language", language);
		playcount_0 = PlayerPrefs.GetInt("playcount_0", playcount_0);
		playcount_1 = PlayerPrefs.GetInt("playcount_1", playcount_1);
		playcount_noprize = PlayerPrefs.GetInt("playcount_noprize", playcount_noprize);
		counter_interAd = PlayerPrefs.GetInt("counter_interAd", counter_interAd);
		runCount = PlayerPrefs.GetInt("runCount", runCount);
		latestPrizeID = PlayerPrefs.GetInt("latestPrizeID", latestPrizeID);
		lastDay_bonusCoin = PlayerPrefs.GetInt("lastDay_bonusCoin", lastDay_bonusCoin);
		lastDay_bonusPrize = PlayerPrefs.GetInt("lastDay_bonusPrize", lastDay_bonusPrize);

		// Saved columns of the table: rows split by "_", columns by ",".
		string saved = PlayerPrefs.GetString("prizeTable", string.Empty);
		if (saved != string.Empty)
		{
			string[] rows = saved.Split('_');
			for (int i = 0; i < rows.Length && i < prizeTable.length; i++)
			{
				string[] cell = rows[i].Split(',');
				Hashtable entry = (Hashtable)prizeTable[i];
				for (int c = 0; c < savedColumns.Length && c < cell.Length; c++) entry[savedColumns[c]] = UnityBuiltins.parseInt(cell[c]);
			}
		}

		runCount++;
		SetPlayerPrefs("runCount");

		ownKindNum = 0;
		for (int i = 0; i < prizeTable.length; i++)
		{
			if (0 < (int)((Hashtable)prizeTable[i])["own"]) ownKindNum++;
		}

		SetTimeScale();
		SetCameraSpeed();
	}

	/// <summary>
	/// Saves the one value named by key under that key; "prizeTable" saves the five changing columns
	/// of every prize.
	/// </summary>
	public virtual void SetPlayerPrefs(string key)
	{
		switch (key)
		{
			case "coins":					PlayerPrefs.SetInt(key, coins); break;
			case "instcount":				PlayerPrefs.SetInt(key, instcount); break;
			case "toggleSound":				PlayerPrefs.SetInt(key, toggleSound ? 1 : 0); break;
			case "soundVolume":				PlayerPrefs.SetFloat(key, soundVolume); break;
			case "timeScaleCoefficient":	PlayerPrefs.SetFloat(key, timeScaleCoefficient); break;
			case "cameraSpdCoefficient":	PlayerPrefs.SetFloat(key, cameraSpdCoefficient); break;
			case "ad":						PlayerPrefs.SetInt(key, ad ? 1 : 0); break;
			case "language":				PlayerPrefs.SetInt(key, language); break;
			case "playcount_0":				PlayerPrefs.SetInt(key, playcount_0); break;
			case "playcount_1":				PlayerPrefs.SetInt(key, playcount_1); break;
			case "playcount_noprize":		PlayerPrefs.SetInt(key, playcount_noprize); break;
			case "counter_interAd":			PlayerPrefs.SetInt(key, counter_interAd); break;
			case "runCount":				PlayerPrefs.SetInt(key, runCount); break;
			case "latestPrizeID":			PlayerPrefs.SetInt(key, latestPrizeID); break;
			case "lastDay_bonusCoin":		PlayerPrefs.SetInt(key, lastDay_bonusCoin); break;
			case "lastDay_bonusPrize":		PlayerPrefs.SetInt(key, lastDay_bonusPrize); break;
			case "prizeTable":
				string text = string.Empty;
				for (int i = 0; i < prizeTable.length; i++)
				{
					Hashtable entry = (Hashtable)prizeTable[i];
					if (0 < i) text += "_";
					for (int c = 0; c < savedColumns.Length; c++) text += (0 < c ? "," : string.Empty) + entry[savedColumns[c]];
				}
				PlayerPrefs.SetString(key, text);
				break;
			default:
				print("ValueHolder: no saved value is called " + key);
				break;
		}
	}

	/// <summary>
	/// Saves every saved value and, in the play scene, both cabinets' prize layouts, then writes
	/// PlayerPrefs out.
	/// </summary>
	public virtual void SaveEverything()
	{
		string[] keys = { "coins", "instcount", "toggleSound", "soundVolume", "timeScaleCoefficient", "cameraSpdCoefficient", "ad", "language",
			"playcount_0", "playcount_1", "playcount_noprize", "counter_interAd", "runCount", "latestPrizeID", "lastDay_bonusCoin", "lastDay_bonusPrize", "prizeTable" };
		foreach (string key in keys) SetPlayerPrefs(key);

		if (Application.loadedLevelName == "ScenePlay")
		{
			S_PrizeManager prizeManager = GameObject.FindWithTag("PrizeManager").GetComponent<S_PrizeManager>();
			prizeManager.SavePrizes(0);
			prizeManager.SavePrizes(1);
		}
		PlayerPrefs.Save();
	}

	public virtual void AddCoins(int theCoins)
	{
		coins += theCoins;
		SetPlayerPrefs("coins");
	}

	public virtual void SubCoins(int theCoins)
	{
		coins -= theCoins;
		SetPlayerPrefs("coins");
	}

	/// <summary>
	/// Game speed from its 0..1 setting: 0.5 to 1.5. Time.timeScale is left alone; closing the menu
	/// applies it.
	/// </summary>
	public virtual void SetTimeScale()
	{
		timeScale = 0.5f + timeScaleCoefficient;
		SetPlayerPrefs("timeScaleCoefficient");
	}

	/// <summary>Drag and pinch speeds from their 0..1 setting: half to one and a half of the middle speeds.</summary>
	public virtual void SetCameraSpeed()
	{
		float rate = 0.5f + cameraSpdCoefficient;
		cameraSpd_h = 200 * rate;
		cameraSpd_v = 100 * rate;
		cameraSpd_pinchiIn = 5 * rate;
		cameraSpd_pinchiOut = 5 * rate;
		SetPlayerPrefs("cameraSpdCoefficient");
	}

	/// <summary>
	/// Items 0, 1 and 2 are the shop's 20, 50 and 100 coin packs, item 3 removes ads. Nothing changes
	/// unless the store answers paid.
	/// </summary>
	public virtual void BuyItem(int theItem)
	{
		if (theItem < 3)
		{
			int[] packs = { 20, 50, 100 };
			if (!Billing.Store.Buy("coins" + packs[theItem])) return;
			AddCoins(packs[theItem]);
			open_cutIn_addcoins = true;
		}
		else if (theItem == 3)
		{
			if (!Billing.Store.Buy("removead")) return;
			ad = false;
			SetPlayerPrefs("ad");
			open_cutIn_noad = true;
		}
		PlayerPrefs.Save();
	}

	/// <summary>Restores an earlier ad removal (iOS) when the store answers paid.</summary>
	public virtual void RestorePurchase()
	{
		if (!Billing.Store.Restore("removead")) return;
		ad = false;
		SetPlayerPrefs("ad");
		open_cutIn_noad = true;
		PlayerPrefs.Save();
	}

	public virtual void ShowInterstitial()
	{
		if (ad) Ads.Interstitial.Show();
	}

	/// <summary>
	/// Called when the player leaves the play scene: the counter runs 0, 1, 2, 0, so the title shows
	/// the full-screen ad on every third return.
	/// </summary>
	public virtual void OffLineStart()
	{
		counter_interAd = (counter_interAd + 1) % 3;
		SetPlayerPrefs("counter_interAd");
	}
}
