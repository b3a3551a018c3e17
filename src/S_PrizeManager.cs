/*
 * Spawns, tracks, saves and restores prize objects for two numbered groups, 0 and 1, plus a
 * separate catalog of display prizes. Awake must run first, since it fetches the value holder that
 * supplies room sizes, the prize table, game type and title to every other method. GeneratePrizes
 * picks a scale list and prize-table indices, then calls MakePrize, which resolves a prefab
 * through SelectPrefab, instantiates it and registers it with AddToPrizeArray so each S_Prize
 * knows its slot. SavePrizes writes each group to PlayerPrefs as underscore-joined strings, and
 * LoadPrizes clears the group and rebuilds it through MakePrize. Reset and Reload use the game
 * type to decide which group is generated or loaded as real and which as dummies.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class S_PrizeManager : MonoBehaviour
{
	/// <summary>
	/// Prefab that SelectPrefab returns for type 5; types 0 load from Resources instead.
	/// </summary>
	public GameObject	Pf_Hatena;
	
	/// <summary>
	/// Found by tag in Awake; supplies room and deposit ranges, scale borders, the prize table,
	/// title, game type and play counts.
	/// </summary>
	private S_ValueHolder gValueHolder;								//S_ValueHolderへの参照

	private S_GameManager gGameManager;									// S_GameManagerへの参照
	
	
	
	[HideInInspector]
	public Array 	prizeArray_0;										//プライズの参照を入れる配列
    [HideInInspector]
	public Array	prizeArray_1;
    [HideInInspector]
	public Array	prizeArray_catalog;									//ディスプレイプライズを入れる配列

	[HideInInspector] //専用のScorManagerから書き換えるのでちゃんとかいておく。
	public float[]	kindScale;											//プライズに取り付けられたスクリプトに入れてやる変数の配列。スケールの幅取り用
	
	
	/// <summary>
	/// minX and maxX are set in CheckColliders per game type; minZ and maxZ are set once in Awake,
	/// e.g. range_room_z 100 gives -100 and 100.
	/// </summary>
	[HideInInspector] // 衝突判定用座標
	public int		minX;
	[HideInInspector]
	public int		maxX;
	[HideInInspector]
	public int		minZ;
	[HideInInspector]
	public int		maxZ;
	
	/// <summary>
	/// The X deposit bounds come from CheckColliders; maxZ_deposit comes from Awake, e.g.
	/// range_room_z 100 and range_deposit_z 30 give -100 + 30 + 1 = -69.
	/// </summary>
	[HideInInspector]
	public int		minX_deposit;
	[HideInInspector]
	public int		maxX_deposit;
	[HideInInspector]
	public int		maxZ_deposit;


	/// <summary>
	/// Set to 20 in Awake and subtracted from the room ranges in GeneratePrizes so spawn points
	/// keep that distance from the walls.
	/// </summary>
	private float	margin;												//プライズ等配置時の壁からの距離
	

	public void		Awake()
	{
		// Keeps this manager, and the prize references in its arrays, alive across scene loads.
		DontDestroyOnLoad(transform.gameObject);
		
		// ヴァリューホルダーへの参照を確保
		GameObject valueHolder = GameObject.FindWithTag("ValueHolder");
		if (valueHolder == null)
			print ("バリューホルダがないよ！　プライズマネージャより");
		gValueHolder = (S_ValueHolder)valueHolder.GetComponent(typeof(S_ValueHolder));
		

		// Arrays exist from the start so AddToPrizeArray and DisplayPrize can push before any
		// generation.
		prizeArray_0 = new Array();
		prizeArray_1 = new Array();
		prizeArray_catalog = new Array();
		margin = 20;
		
		
		// Z bounds do not depend on game type, so they are fixed here; X bounds are worked out
		// later in CheckColliders.
		maxZ = (int)gValueHolder.range_room_z;
		minZ = (int)(-gValueHolder.range_room_z);
		maxZ_deposit = (int)(minZ + gValueHolder.range_deposit_z + 1);
		
		// プライズのサイズに変化をつける特殊処理。
		// KindNumは種類の数だけあるので配列のサイズで判定していいはず
		if(gValueHolder.title == "zoo")	kindScale = new float[10] 	{1f, 1f, 1.1f, 0.7f, 0.9f, 0.8f, 0.9f, 1.1f, 0.95f, 0.95f};
		if(gValueHolder.title == "cat")	kindScale = new float[11] 	{0.85f, 0.85f, 0.95f, 0.9f, 0.9f, 0.95f, 0.87f, 0.85f, 0.92f, 
																	0.85f, 0.95f};
		if(gValueHolder.title == "sweets")	kindScale = new float[16]	{1f, 1f, 0.95f, 0.9f, 1.1f, 1f, 1f, 1.03f, 1f, 0.8f,
																		0.9f, 0.95f, 0.95f, 1f, 0.9f, 1.4f};
		if(gValueHolder.title == "dog")	kindScale = new float[10] 	{0.7f, 0.65f, 0.62f, 0.64f, 0.7f, 0.63f, 0.85f, 0.65f, 0.66f, 0.62f};
	}
	
	
	public void		Start () {
			
	}	
	
	public void		Update () {
		
		
	} // アップデート終了
	
	
	
	//start実行不可のため、GameManagerのスタートで
	public virtual void GameInit()
	{
		// GameManagerへの参照を確保
		
		GameObject gameManagerObject = null;
		gGameManager = null;
		
		// Looked up by object name rather than tag.
		gameManagerObject = GameObject.Find("GameManager");
		if (gameManagerObject == null)
			print ("gGameManagerが見つからない！:CoinManager");
		gGameManager = (S_GameManager)gameManagerObject.GetComponent(typeof(S_GameManager));
	}
	
	
	
	
	
	
	/*
	 *	挿入処理。theTypeに入れられた数字によって、引くプレハブのフォルダを変える。
	 *	あと、Inspectorでやっかいそうなプレハブはここで用意する。
	 */
	public virtual GameObject SelectPrefab(int theType, string thePrefabName	)
	{
		
		GameObject prefab = null;
		// Type 0 loads the named prefab from the Resources folder Pf/Prize; type 5 uses the
		// Inspector prefab; any other type returns null, which MakePrize passes straight to
		// Instantiate.
		switch(theType)
		{
			case 0:
				prefab = (GameObject)Resources.Load("Pf/Prize/" + thePrefabName, typeof(GameObject));
				break;
			case 5:
				prefab = Pf_Hatena;
				break;
		}
		return prefab;
	}
	
	/* 
	 *	プライズを生み出す関数。内容は
	 *	配列に格納
	 *	プレハブをインスタンス
	 *	インスタンスのS_Prize取得
	 *	S_Prizeに設定
	 *	# ディスプレイプライズの場合はDisplayPrizeを使う
	 */
	public virtual void MakePrize (	int theArrayNum, 
						int theType, 
						int theHashIndex, 
						float theScale, 
						Vector3 thePosition, 
						Quaternion theRotation,
						bool	theReal
	)
	{
		
		// theHashIndex indexes the prize table, whose entries are Hashtables whose "prefab" value
		// names the resource to load.
		Hashtable hashEntry = (Hashtable)gValueHolder.prizeTable[theHashIndex];	
		string prefabName = (string)hashEntry["prefab"];
		// The prefab is resolved and instantiated, the clone is pushed into the numbered group so
		// its returned index can go to InitAsRealPrize, and only then may it be turned into a
		// dummy.
		GameObject prefab = SelectPrefab(theType, prefabName);
		
		
		// イメージを生成
		GameObject CloneObject = (GameObject)Instantiate(	prefab,
															thePosition,
															theRotation);
		
		
		
		//2.シーンチェンジを挟むので初期化の部分を変更する。        	
		int index = this.AddToPrizeArray(theArrayNum, CloneObject);//まず参照を配列に追加
		
		((S_Prize)CloneObject.GetComponent(typeof(S_Prize))).InitAsRealPrize(
															theArrayNum, 
															index, 
															theType, 
															theHashIndex, 
															theScale
															);
		// Non-real prizes, as loaded by LoadPrizes with theReal false, still take a slot in the
		// group, so the loops in SavePrizes, RestrainPrizes and CheckColliders visit them too.
		if(!theReal)//ディスプレイ用のアイテム達。
		{
			((S_Prize)CloneObject.GetComponent(typeof(S_Prize))).BecomeDummy();
		}
	}
	
	/// <summary>
	/// Unlike MakePrize, uses identity rotation, takes no scale or group and initialises through
	/// InitAsDisplayPrize.
	/// </summary>
	public virtual void DisplayPrize(	int theType, 
					int	theHashIndex, 
					Vector3 thePosition
	)
	{
		
		Hashtable hashEntry = (Hashtable)gValueHolder.prizeTable[theHashIndex];	
		string prefabName = (string)hashEntry["prefab"];
		GameObject prefab = SelectPrefab(theType, prefabName);
		
		// イメージを生成
		GameObject CloneObject = (GameObject)Instantiate(	prefab,
															thePosition,
															Quaternion.identity);
															
		// Registered in the catalog so ClearCatalogPrizes can erase it later.
		prizeArray_catalog.Push(CloneObject);
															
		((S_Prize)CloneObject.GetComponent(typeof(S_Prize))).InitAsDisplayPrize(	
															theType, 
															theHashIndex
															);
															
	}
	
	
	/*
		プライズの生成。候補選択、大きさ選択、ごっそり生み出す所まで、
		候補の選択と大きさの判定は仕様が大きく変わったのですこしこみいってる
	*/	
	public virtual void GeneratePrizes(int theArrayNum)
	{
		//ゲームの時は配列を空にする。
		if (theArrayNum == 0)
		{
			// ClearRealPrizes leaves the array null, so a fresh Array is always assigned
			// afterwards; for a number other than 0 or 1 nothing is cleared.
			if (prizeArray_0 != null)
			{
				if (0 < prizeArray_0.length)
					ClearRealPrizes(0);
			}
			prizeArray_0 = null;
			prizeArray_0 = new Array();
		}
		else if(theArrayNum == 1)
		{
			if (prizeArray_1 != null)
			{
				if (0 < prizeArray_1.length)
					ClearRealPrizes(1);
			}
			prizeArray_1 = null;
			prizeArray_1 = new Array();
		}			
		
		
		// あらかじめ宣言
		int clms;
		int rows;
		Hashtable prizeEntry = null;
		Array prizeList1 = null, prizeList2 = null;
		int listRand, candidateNum, selectedNum;
		float rnd, newScale;
		float scaleRange;
		int	listLength, own, rarelity;
		Array prizeIndexList2 = null, prizeScaleList = null;
		int bigNum, smallNum, normalNum;
		float posX = 0, posY, posZ = 0;
		
		
		// Random.value can return exactly 1, which is clamped so the last band is reached with a
		// value below 1.
		rnd = Random.value;
		if(rnd == 1f)	rnd = 0.999f;
		// Early plays (under 50 in master, under 40 otherwise) scale rnd by 0.8, pushing it into
		// lower bands; e.g. 0.95 becomes 0.76, which lands in the under-0.8 band.
		if(gValueHolder.gameType == 0)	//master
		{
			if(gValueHolder.playcount_0 < 50)		rnd *= 0.8f;
		}
		else										// deposit と同数プレイで不公平にならないよう
		{
			if(gValueHolder.playcount_1 < 40)		rnd *= 0.8f;
		}
		
		
		//ヲイコラゾーとｽｲｰﾂとドグで出現率を調節
		if(gValueHolder.title == "sweets")
		{
			// The three counts per band add up to the number of prizes made, from 9 to 15 here;
			// lower bands give more big and small prizes.
			if(rnd < 0.1f)			{bigNum = 9;	smallNum = 0;	normalNum = 0;}
			else if(rnd < 0.2f)	{bigNum = 4;	smallNum = 6;	normalNum = 0;}
			else if(rnd < 0.4f)	{bigNum = 1;	smallNum = 9;	normalNum = 0;}
			else if(rnd < 0.5f)	{bigNum = 0;	smallNum = 10;	normalNum = 0;}
			else if(rnd < 0.6f)	{bigNum = 1;	smallNum = 8;	normalNum = 1;}
			else if(rnd < 0.7f)	{bigNum = 3;	smallNum = 3;	normalNum = 3;}
			else if(rnd < 0.8f)	{bigNum = 5;	smallNum = 0;	normalNum = 6;}
			else if(rnd < 0.9f)	{bigNum = 1;	smallNum = 0;	normalNum = 12;}
			else					{bigNum = 0;	smallNum = 0;	normalNum = 15;}
		}
		else
		{
			// Same banding with totals of 5 to 7; e.g. rnd 0.35 gives 1 big and 4 small, five
			// prizes.
			if(rnd < 0.1f)			{bigNum = 5;	smallNum = 0;	normalNum = 0;}
			else if(rnd < 0.2f)	{bigNum = 2;	smallNum = 3;	normalNum = 0;}
			else if(rnd < 0.4f)	{bigNum = 1;	smallNum = 4;	normalNum = 0;}
			else if(rnd < 0.5f)	{bigNum = 0;	smallNum = 6;	normalNum = 0;}
			else if(rnd < 0.6f)	{bigNum = 1;	smallNum = 4;	normalNum = 1;}
			else if(rnd < 0.7f)	{bigNum = 2;	smallNum = 2;	normalNum = 2;}
			else if(rnd < 0.8f)	{bigNum = 3;	smallNum = 0;	normalNum = 3;}
			else if(rnd < 0.9f)	{bigNum = 1;	smallNum = 0;	normalNum = 5;}
			else					{bigNum = 0;	smallNum = 0;	normalNum = 7;}
		}


		// プライズのスケールサイズ候補を格納
		prizeScaleList = new Array();
		// Multiplying two uniform values skews rnd toward 0, so big scales cluster near
		// big_border; e.g. big_border 1.2, scale_max 2.0 and rnd 0.25 give 0.8 * 0.25 + 1.2 = 1.4.
		scaleRange = gValueHolder.scale_max - gValueHolder.big_border;
		for(clms =0; clms < bigNum; clms ++)
		{
			rnd = Random.value * Random.value;
			newScale = (scaleRange * rnd + gValueHolder.big_border);
			prizeScaleList.Push(newScale);
		}
		
		
		// Small scales fall between small_border and big_border.
		scaleRange = gValueHolder.big_border - gValueHolder.small_border;
		for(clms =0; clms < smallNum; clms ++)
		{
			rnd = Random.value * Random.value;
			// Maps rnd into [0.5, 1], so small scales sit in the upper half of their band; e.g.
			// borders 0.6 and 1.2 with rnd 0 give 0.3 * 0.5 + 0.6 = 0.9.
			rnd = rnd / 2 + 0.5f;						// 極小表示だとサイズの判断が難しいから多くしない。
			
			newScale = (scaleRange * rnd + gValueHolder.small_border);
			prizeScaleList.Push(newScale);
		}
		
		
		// Normal scales are measured downward from small_border toward scale_min, clustering near
		// small_border because of the skewed rnd.
		scaleRange = gValueHolder.small_border - gValueHolder.scale_min;
		for(clms =0; clms < normalNum; clms ++)
		{
			rnd = Random.value * Random.value;
			newScale = (gValueHolder.small_border - scaleRange * rnd);
			prizeScaleList.Push(newScale);
		}



		// プライズ候補を選んだあと候補から除外し、残り候補から再度選ぶ。
		prizeIndexList2 = new Array();
		
		int ownNum;
		int selectNum;
		int excludeNum;
		
		// Master mode has no forced slots; excludeNum 1 lets every unowned entry with rarity 1 or
		// more be a candidate.
		if(gValueHolder.gameType == 0)
		{
			ownNum = 0;
			selectNum = 0;
			excludeNum = 1;
		}
		else
		{
			// ownKindNum is a count of owned kinds. Dividing by the table length gives progress
			// as a fraction; for example, 3 owned out of 60 gives 0.05, which is the first band.
			rnd = UnityBuiltins.parseFloat(gValueHolder.ownKindNum);
			rnd /= gValueHolder.prizeTable.length;						//進捗判定のためにアイテム数で割る
			if(rnd <= 0.05f)
			{
				// Round of a value in [0,1] gives 0 or 1, so ownNum is 2 or 3; Floor of value * 4
				// is 0 to 3 once the rare 4 is clamped, so selectNum ends up 3 to 6.
				ownNum = (int)Mathf.Round(Random.value) + 2;		// 確定枠,2-3
				selectNum = (int)Mathf.Floor(Random.value * 4);		//3-6
				if(selectNum == 4)	selectNum = 3;
				selectNum += 3;
				excludeNum = 5;
			}
			else if(rnd <= 0.3f)
			{
				ownNum = (int)Mathf.Round(Random.value) + 1;		// 確定枠、1-2
				selectNum = (int)Mathf.Floor(Random.value * 3);		//3-5
				if(selectNum == 3)	selectNum = 2;
				selectNum += 3;
				excludeNum = 4;
			}
			else if(rnd <= 0.7f)
			{
				if(Random.value < 0.25f)	ownNum = 2;
				else						ownNum = 1;			// 確定枠1-2
				selectNum = (int)Mathf.Floor(Random.value * 3);	//2-4
				if(selectNum == 3)	selectNum = 2;
				selectNum += 2;
				excludeNum = 2;
			}
			else if(rnd < 1)
			{
				ownNum = 1;											// 確定枠1
				// Round gives 0 or 1, so selectNum is 1 or 2.
				selectNum = (int)(Mathf.Round(Random.value) + 1);	//1-2
				excludeNum = 1;
			}
			else	// 完遂！
			{
				ownNum = 0;
				selectNum = 0;
				excludeNum = 1;
			}
			// Neither count may exceed the number of scales, since each chosen index fills one
			// scale slot.
			if(prizeScaleList.length < ownNum)	ownNum = prizeScaleList.length;
			if(prizeScaleList.length < selectNum)	selectNum = prizeScaleList.length;
		}
		
		
		prizeList1 = new Array();
		prizeList2 = new Array();
		
		
		//own or not-ownに分ける
		for(clms = 0; clms < gValueHolder.prizeTable.length; clms ++)
		{
			// Unowned entries at or above excludeNum go into list 1, owned entries into list 2,
			// each pushed once per rarity point; e.g. rarity 3 puts its index in three times,
			// tripling its draw weight.
			prizeEntry = (Hashtable)gValueHolder.prizeTable[clms];
			own = System.Convert.ToInt32(prizeEntry["own"]);
			rarelity = System.Convert.ToInt32(prizeEntry["rarelity"]);
				
			if(own == 0)
			{
				if(excludeNum <= rarelity)
				{
					for(rows = 0; rows < rarelity; rows ++)
						prizeList1.Push(clms);
				}
			}
			else
			{
				for(rows = 0; rows < rarelity; rows ++)
					prizeList2.Push(clms);
			}
		}
		
		// Lengths count weighted copies; an empty list 1 forces both counts to 0.
		if(prizeList1.length < ownNum)	ownNum = prizeList1.length;
		if(prizeList1.length < selectNum)	selectNum = prizeList1.length;
		
		//ownnum選択&選択後リストから除外
		for(clms = 0; clms < ownNum; clms ++)
		{
			// Floor can reach the length when Random.value is 1, hence the decrement; removing one
			// copy of a weighted index still leaves its other copies drawable, and the last
			// element is never removed.
			selectedNum = (int)Mathf.Floor(Random.value * prizeList1.length);
			if(selectedNum == prizeList1.length)	selectedNum --;
			prizeIndexList2.Push(prizeList1[selectedNum]);
			if(1 < prizeList1.length)	prizeList1.RemoveAt(selectedNum);
		}
		
		// 残りの確定枠分に候補を再度分けとく
		listLength = selectNum - ownNum;
		prizeList1 = new Array();
		for(clms = 0; clms < listLength; clms ++)
		{
			selectedNum = (int)Mathf.Floor(Random.value * prizeIndexList2.length);
			if(selectedNum == prizeIndexList2.length)	selectedNum --;
			prizeList1.Push(prizeIndexList2[selectedNum]);
		}
		
		//prizeIndexList2（出す候補のインデックス）を確定枠分も追加してから判定
		prizeIndexList2 = prizeIndexList2.Concat(prizeList1);
		selectNum = prizeScaleList.length - prizeIndexList2.length;
		if(selectNum < 0)		print ("種類判定のプログラムがめちゃおかしい");
		
		// How many owned kinds feed the remaining slots: 1, 2 or 3 with chances of 20, 20 and 60
		// percent, or 0 when nothing is owned.
		rnd = Random.value;
		if(prizeList2.length == 0)	listLength = 0;
		else if(rnd < 0.2f)		listLength = 1;
		else if(rnd < 0.4f)		listLength = 2;
		else						listLength = 3;
		

		// 常時選択modeはまとめられなかった
		prizeList1 = new Array();
		// With nothing owned, master mode falls back to a fixed table index per title, and the
		// other mode to the first index already chosen.
		if(prizeList2.length == 0)	// zero be captured for null
		{
			if(gValueHolder.gameType == 0)				// やつ皿はshell-0
			{
				if		(gValueHolder.title == "zoo")	prizeList1.Push(2);	// ゾウ人形
				else if	(gValueHolder.title == "cat")	prizeList1.Push(38);	// 猫の毛糸玉
				else if	(gValueHolder.title == "sweets")prizeList1.Push(60);	// チョコの泡
				else if	(gValueHolder.title == "dog")	prizeList1.Push(5);	// ガイジンからもらったボール
			}
			else	// 大皿は、
				prizeList1.Push(prizeIndexList2[0]);
		}
		else
		{
			// Owned kinds are drawn without replacement, except that the last remaining one stays
			// in the list.
			for(clms = 0; clms < listLength; clms ++)
			{
				selectedNum = (int)Mathf.Floor(Random.value * prizeList2.length);
				if(selectedNum == prizeList2.length)	selectedNum --;
				prizeList1.Push(prizeList2[selectedNum]);
				if(1 < prizeList2.length)	prizeList2.RemoveAt(selectedNum);
			}
		}
		
		
		// Remaining slots sample with replacement from that short list, so the same kind can
		// appear several times.
		for(clms = 0; clms < selectNum; clms ++)
		{
			selectedNum = (int)Mathf.Floor(Random.value * prizeList1.length);
			if(selectedNum == prizeList1.length)	selectedNum --;
			prizeIndexList2.Push(prizeList1[selectedNum]);
		}
		
		
		
		// Each scale slot takes a random remaining index and removes it, shuffling which kind
		// receives which scale.
		if(prizeIndexList2.length != prizeScaleList.length)	print ("候補選択がすごくおかしい");
		for(clms = 0; clms < prizeScaleList.length; clms ++)
		{
			listRand = (int)Mathf.Floor(Random.value * prizeIndexList2.length);		// 候補から一つ選んで、
			if(listRand == prizeIndexList2.length)	listRand --;
			candidateNum = (int)prizeIndexList2[listRand];
			prizeIndexList2.RemoveAt(listRand);			// 配列から削除しとく。
			
			newScale = (float)prizeScaleList[clms];
					
			// 初期位置をランダムで設定、ガタつくタイプは初手ぐらいはもっと奥へ。壁際ならpositionが壁に埋まるからもうすこし離す			
			bool foundOpenSpot = false;
			// Up to 100 tries pick X and Z in [0, 2 * (range - margin)], rejecting points where
			// both fall inside the deposit ranges at the low corner.
			for(rows = 0; rows < 100; rows ++)	// restart to opened space
			{
				posX = (gValueHolder.range_room_x - margin) * 2 * Random.value;
				posZ = (gValueHolder.range_room_z - margin) * 2 * Random.value;
				if(posX <= gValueHolder.range_deposit_x && posZ <= gValueHolder.range_deposit_z)	continue;					// retry
				foundOpenSpot = true;
				break;
			}
			// After 100 rejections X is moved into the upper half of its span, and the last Z is
			// kept.
			if(!foundOpenSpot)	// open space with infinit loop-disaster-avoid... 
				posX = (gValueHolder.range_room_x - margin) * Random.value + gValueHolder.range_room_x - margin;
			
			// Converts to room-centred coordinates and shifts 30 toward negative X; e.g.
			// range_room_x 100 and a sample of 0 give 0 + 20 - 100 - 30 = -110, which group 0
			// mirrors to 110.
			posX += margin;
			posZ += margin;
			posX -= gValueHolder.range_room_x;
			posZ -= gValueHolder.range_room_z;
			posX -= 30;
			if(theArrayNum == 0)	posX *= -1;
			// Height lies between margin and range_room_y - margin.
			posY = (gValueHolder.range_room_y - margin * 2) * Random.value + margin;
			
			// Type 0 means a Resources prefab; the prize is registered in the group numbered by
			// gameType, while theArrayNum only chose which group was cleared and which side of X
			// is used.
			this.MakePrize(	gValueHolder.gameType,
							0,
							candidateNum,
							newScale,
							new Vector3(posX, posY, posZ),
							Random.rotation,
							true
			);
		} // forが終わり

	}
	
	
	
	//プライズ配列に参照を追加する関数。
	public virtual int AddToPrizeArray(int theArrayNum, GameObject thePrize)
	{
		
		// Any number other than 0 selects group 1; the target array must not be null, as
		// ClearRealPrizes leaves it.
		Array prizeArray;
		if(theArrayNum == 0)
			prizeArray = prizeArray_0;
		else
			prizeArray = prizeArray_1;
		
		prizeArray.Push(thePrize);
		// The index is the new element's position, e.g. the third prize pushed gets 2.
		return (prizeArray.length -1);
	}
	
	//プライズ配列から参照を削除する関数
	public virtual void RemoveFromPrizeArray(int theArrayNum, int theIndex)
	{
		Array prizeArray;
		if(theArrayNum == 0)
			prizeArray = prizeArray_0;
		else
			prizeArray = prizeArray_1;
		
		// RemoveAt shifts later elements down by one; e.g. removing index 1 of four moves the
		// prizes at 2 and 3 to 1 and 2.
		prizeArray.RemoveAt(theIndex);
		
		//配列から指定した要素の削除。削除によって詰められた要素のインデックスを変更。
		int rows;
		// Each shifted prize is told its new position through ReNumber so its stored index still
		// matches the array.
		for(rows = theIndex; rows < prizeArray.length; rows ++)
		{
			GameObject prize = (GameObject)prizeArray[rows];
			S_Prize prizeScript = (S_Prize)prize.GetComponent(typeof(S_Prize));
			prizeScript.ReNumber(rows);			
		}
	}
	
	// 全てのリアルプライズを削除する
	public virtual void ClearRealPrizes(int theArrayNum)
	{
		int rows;
		GameObject prize=null;
		if(theArrayNum==0)
		{
			if(prizeArray_0 != null)
			{	
				if(0 < prizeArray_0.length)
				{
					// Runs from the end downward, skips null entries and calls Erase on each
					// prize's S_Prize.
					for(rows=prizeArray_0.length-1; 0 <= rows;rows--)
					{
						prize = (GameObject)prizeArray_0[rows];
						if(prize!=null)
						{
							((S_Prize)prize.GetComponent(typeof(S_Prize))).Erase();
						}
					}
				
				}
				
				// The group is left null rather than empty, so callers must assign a new Array
				// before adding to it.
				prizeArray_0=null;
			}
		}
		else if(theArrayNum==1)
		{
			if(prizeArray_1 != null)
			{	
				if(0 < prizeArray_1.length)
				{
					for(rows=prizeArray_1.length-1; rows>=0;rows--)
					{
						prize = (GameObject)prizeArray_1[rows];
						
						if(prize!=null)
						{
							((S_Prize)prize.GetComponent(typeof(S_Prize))).Erase();
						}
					}
				}
				prizeArray_1=null;
			}
		}
		
		// プライズのリフレクションマテリアル生成数も抑えましょう
		Resources.UnloadUnusedAssets();
	}
	
	
	// カタログのプライズを削除する
	public virtual void ClearCatalogPrizes()
	{
		int rows;
		GameObject prize;
		
		// Walking backward means RemoveAt never shifts an element not yet visited; the catalog
		// ends empty but not null, so DisplayPrize can push again.
		for(rows= prizeArray_catalog.length -1; rows >= 0; rows --)
		{
			prize = (GameObject)prizeArray_catalog[rows];
			((S_Prize)prize.GetComponent(typeof(S_Prize))).Erase();
			prizeArray_catalog.RemoveAt(rows);
		}
		
		Resources.UnloadUnusedAssets();
	}
	

	/******************************
	
	
		↓以下リザルト関連	
		
		
	*******************************/	
	
	

	
	// ゴール時の、次のプレイ準備と、ボーナスした時用に新しく生成
	public virtual void Reset()
	{
		// Master regenerates group 0 and rebuilds group 1 from saved data as dummies; the other
		// mode regenerates group 1 and rebuilds group 0 as dummies.
		if(gValueHolder.gameType == 0)
		{
			// type-masterするとき（次回master1)をshell-0に生成（_1から読み込んじゃってるけど、気にしない）
			this.GeneratePrizes(0);
			this.LoadPrizes(1,false);	//_1を保持
		}
		else
		{
			// type-deposit（今回はdeposit1になっってる）するときdeposit0を保持
			this.GeneratePrizes(1);
			this.LoadPrizes(0,false);	//_0を保持
		}
	}
	
	
	public virtual void Reload()
	{
		// Rebuilds both groups from PlayerPrefs: the group matching gameType as real prizes, the
		// other as dummies.
		if(gValueHolder.gameType == 0)
		{
			this.LoadPrizes(0,true);
			this.LoadPrizes(1,false);
		}
		else
		{
			this.LoadPrizes(1,true);
			this.LoadPrizes(0,false);
		}
	}

	
	
	// リザルト表示の演出前に、何か邪魔なので止める
	public virtual void RestrainPrizes(int theArrayNum)
	{
		// Calls StopRotation on every prize in the chosen group; the group must not be null.
		Array prizeArray;
		
		if(theArrayNum==0)
			prizeArray=prizeArray_0;
		else
			prizeArray=prizeArray_1;
		
		int rows;
		for(rows=0;rows<prizeArray.length;rows++)
		{
			GameObject tmpPrize;
			tmpPrize=(GameObject)prizeArray[rows];
			(((S_Prize)tmpPrize.GetComponent(typeof(S_Prize)))).StopRotation();
		}
	}
	
	
	//リザルト表示の演出前に、回転を止める
	public virtual void ReleasePrizes(int theArrayNum)
	{
		// Same loop as RestrainPrizes, also calling SetMass(false) on each prize.
		Array prizeArray;
		
		if(theArrayNum==0)
			prizeArray=prizeArray_0;
		else
			prizeArray=prizeArray_1;
		int rows;
		for(rows=0;rows<prizeArray.length;rows++)
		{
			GameObject tmpPrize;
			tmpPrize=(GameObject)prizeArray[rows];
			(((S_Prize)tmpPrize.GetComponent(typeof(S_Prize)))).StopRotation();
			(((S_Prize)tmpPrize.GetComponent(typeof(S_Prize)))).SetMass(false);
		}
	}
		
	

	
	
	
	
	// リザルト表示用のプライズをセーブする
	// 要素ごとにすべて変換・保存するよ（遅い。）
	public virtual void SavePrizes(int theArrayNum)
	{
		// Keys are "prizes0" or "prizes1" plus a field suffix, e.g. "prizes0_posX", and LoadPrizes
		// reads the same keys.
		Array prizeArray;
		string strKey;
		
		if(theArrayNum == 0)
		{
			prizeArray = prizeArray_0;
			strKey = "prizes0";
		}
		else
		{
			prizeArray = prizeArray_1;
			strKey = "prizes1";
		}
		
		
		// Ten parallel strings, one per field; entry n of each belongs to the same prize.
		string typeStr = string.Empty;
		string hashIndexStr = string.Empty;
		string scaleStr = string.Empty;
		string posXStr = string.Empty;
		string posYStr = string.Empty;
		string posZStr = string.Empty;
		string rotXStr = string.Empty;
		string rotYStr = string.Empty;
		string rotZStr = string.Empty;
		string rotWStr = string.Empty;
		
		int rows;
		for(rows=0;rows<prizeArray.length;rows++)
		{
			GameObject tmpPrize;
			tmpPrize=(GameObject)prizeArray[rows];
			
			if(tmpPrize!=null)
			{
				// The separator is added for every index above 0 even when earlier entries were
				// null, so a null first entry yields an empty first field that LoadPrizes skips.
				if(0 < rows)
				{
					typeStr += "_";
					hashIndexStr+="_";
					scaleStr+="_";
					posXStr+="_";
					posYStr+="_";
					posZStr+="_";
					rotXStr+="_";
					rotYStr+="_";
					rotZStr+="_";
					rotWStr+="_";
				}
				S_Prize prizeData;
				Transform prizeTransform;
				prizeData=(S_Prize)tmpPrize.GetComponent(typeof(S_Prize));
				prizeTransform=tmpPrize.transform;
				
				// Type, table index and scale come from the S_Prize; position and rotation from
				// the transform, e.g. two prizes at x 1.5 and -3 give posX "1.5_-3".
				typeStr+=prizeData.pType;
				hashIndexStr+=prizeData.pHashIndex;
				scaleStr+=prizeData.pScale;
				posXStr+=prizeTransform.position.x;
				posYStr+=prizeTransform.position.y;
				posZStr+=prizeTransform.position.z;
				rotXStr+=prizeTransform.rotation.x;
				rotYStr+=prizeTransform.rotation.y;
				rotZStr+=prizeTransform.rotation.z;
				rotWStr+=prizeTransform.rotation.w;
				
			}
		}
		// Each field string overwrites the previous save under its key.
		PlayerPrefs.SetString(strKey+"_type",typeStr);
		PlayerPrefs.SetString(strKey+"_hashIndex",hashIndexStr);
		PlayerPrefs.SetString(strKey+"_scale",scaleStr);
		
		PlayerPrefs.SetString(strKey+"_posX",posXStr);
		PlayerPrefs.SetString(strKey+"_posY",posYStr);
		PlayerPrefs.SetString(strKey+"_posZ",posZStr);
		PlayerPrefs.SetString(strKey+"_rotX",rotXStr);
		PlayerPrefs.SetString(strKey+"_rotY",rotYStr);
		PlayerPrefs.SetString(strKey+"_rotZ",rotZStr);
		PlayerPrefs.SetString(strKey+"_rotW",rotWStr);
		
	}
	
	
	
	//リザルト表示用のプライズをロードする
	public virtual void LoadPrizes(int theArrayNum, bool theReal)
	{
		string strKey;
		
		// The group is cleared and replaced with a fresh array before reading, so it ends empty
		// when nothing is saved.
		if(theArrayNum == 0)
		{
			ClearRealPrizes(0);
			prizeArray_0 = new Array();
			strKey="prizes0";
		}
		else
		{
			ClearRealPrizes(1);
			prizeArray_1 = new Array();
			strKey="prizes1";
		}


		// An empty type string means no save exists, and no prizes are created.
		string prizeType = PlayerPrefs.GetString(strKey+"_type",string.Empty);
		
		//dataが空でなければ（初期起動ではから）
		if(prizeType != string.Empty)
		{
			
			string prizeHashIndex = PlayerPrefs.GetString(strKey+"_hashIndex",string.Empty);
			string prizeScale = PlayerPrefs.GetString(strKey+"_scale",string.Empty);
			string prizeX = PlayerPrefs.GetString(strKey+"_posX",string.Empty);
			string prizeY = PlayerPrefs.GetString(strKey+"_posY",string.Empty);
			string prizeZ = PlayerPrefs.GetString(strKey+"_posZ",string.Empty);
			string rotX = PlayerPrefs.GetString(strKey+"_rotX",string.Empty);
			string rotY = PlayerPrefs.GetString(strKey+"_rotY",string.Empty);
			string rotZ = PlayerPrefs.GetString(strKey+"_rotZ",string.Empty);
			string rotW = PlayerPrefs.GetString(strKey+"_rotW",string.Empty);
			
			
			Array typeArray;
			Array hashArray;
			Array scaleArray;
			Array posXArray;
			Array posYArray;
			Array posZArray;
			Array rotXArray;
			Array rotYArray;
			Array rotZArray;
			Array rotWArray;
			
			
			// "_"[0] is the underscore character, the separator SavePrizes writes.
			typeArray = prizeType.Split("_"[0]);
			hashArray = prizeHashIndex.Split("_"[0]);
			scaleArray = prizeScale.Split("_"[0]);
			posXArray = prizeX.Split("_"[0]);
			posYArray = prizeY.Split("_"[0]);
			posZArray = prizeZ.Split("_"[0]);
			rotXArray = rotX.Split("_"[0]);
			rotYArray = rotY.Split("_"[0]);
			rotZArray = rotZ.Split("_"[0]);
			rotWArray = rotW.Split("_"[0]);
			

			
			int rows;
			// The type list sets the count; the same position is read from every other list, and
			// entries with an empty X string are skipped.
			for(rows=0;rows<typeArray.length;rows++)
			{
				string tmpPosX = (string)posXArray[rows];
				string tmpPosY = (string)posYArray[rows];
				string tmpPosZ = (string)posZArray[rows];
				if(0 < tmpPosX.Length)
				{
					
					Vector3 tmpPos = new Vector3(
											UnityBuiltins.parseFloat(tmpPosX),
											UnityBuiltins.parseFloat(tmpPosY),
											UnityBuiltins.parseFloat(tmpPosZ)
					);
					string tmpRotX = (string)rotXArray[rows];
					string tmpRotY = (string)rotYArray[rows];
					string tmpRotZ = (string)rotZArray[rows];
					string tmpRotW = (string)rotWArray[rows];
					Quaternion tmpRot = new Quaternion(
											UnityBuiltins.parseFloat(tmpRotX),
											UnityBuiltins.parseFloat(tmpRotY),
											UnityBuiltins.parseFloat(tmpRotZ),
											UnityBuiltins.parseFloat(tmpRotW)
					);
					
					string tmpType = (string)typeArray[rows];	
					string tmpHashIndex = (string)hashArray[rows];
					string tmpScale = (string)scaleArray[rows];
					
					
					
					// The saved type picks the prefab source through SelectPrefab, and prizes get
					// fresh indices 0, 1, 2 in saved order.
					MakePrize(	theArrayNum,
								UnityBuiltins.parseInt(tmpType),					
								UnityBuiltins.parseInt(tmpHashIndex),
								UnityBuiltins.parseFloat(tmpScale),
								tmpPos,
								tmpRot,
								theReal
					);
				}
			}
		}
		 
	}
	
	
	
	//壁をはみ出したか判定し、はみ出ていたら部屋内に目視できないように戻す戻す
	public virtual void CheckColliders()
	{
		Array prizeArray;
		
		// Master uses X from 0 to twice range_room_x with the deposit strip at the high end; e.g.
		// range_room_x 100 and range_deposit_x 30 give maxX 200 and minX_deposit 169.
		if (gValueHolder.gameType == 0)
		{
			minX = 0;
			maxX = (int)(gValueHolder.range_room_x * 2);
			minX_deposit = (int)(maxX - gValueHolder.range_deposit_x - 1);
			maxX_deposit = maxX;
			prizeArray = prizeArray_0;
		}
		else
		{
			// The other mode mirrors this to negative X; with the same numbers minX is -200 and
			// maxX_deposit is -169.
			minX = (int)(-gValueHolder.range_room_x * 2);
			maxX = 0;
			minX_deposit = minX;
			maxX_deposit = (int)(minX + gValueHolder.range_deposit_x + 1);
			prizeArray = prizeArray_1;
		}

		int rows;
		// The bounds are set before each prize in the active group runs its own CheckColliders.
		for(rows =0; rows < prizeArray.length; rows ++)
		{
			GameObject tmpPrize;
			tmpPrize=(GameObject)prizeArray[rows];
			((S_Prize)tmpPrize.GetComponent(typeof(S_Prize))).CheckColliders();
		}
	}

}
