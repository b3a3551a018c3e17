/*
 * Handles prizes reaching the goal trigger. OnTriggerEnter searches the hit collider's object and
 * its parents for an S_Prize, and ignores anything unknown or already goaled. It then erases the
 * prize and reports its type, hash index and size to the game manager. Awake caches the game
 * manager, so it must run before any trigger event.
 */
using UnityEngine;

[System.Serializable]
public class S_Goal : MonoBehaviour
{
	private S_PrizeManager gPrizeManager ;

	private S_GameManager gGameManager ;
	
	public virtual void  Awake (){
		
		gPrizeManager = (S_PrizeManager) GameObject.FindWithTag( "PrizeManager").GetComponent(typeof(S_PrizeManager));
		
		var managerobj = GameObject.Find("GameManager");
		if( managerobj == null) 
			print("ゲームマネージャが見つからないおかしい：ゴールより");
		gGameManager = (S_GameManager)managerobj.GetComponent(typeof(S_GameManager));

	}
	
	
	public virtual void  Start (){
		
	}
	
	
	public virtual void  Update (){
		
	}
	
	public virtual void  OnTriggerEnter ( Collider  other  ) {
		//もうあがっているかチェック
		S_Prize prize = null;
		Transform pobj = null;

		pobj = other.gameObject.transform;
		// The search checks the hit object and up to four ancestors, and pobj holds the last
		// transform checked; once a parent is null, every later check is skipped.
		if( pobj!= null) prize = (S_Prize)pobj.GetComponent(typeof(S_Prize));
		if( prize == null && pobj != null ){
			//親のpriobjectをチェック
			pobj = pobj.parent;
			if( pobj!= null) prize = (S_Prize)pobj.GetComponent(typeof(S_Prize));
		}
		if( prize == null && pobj != null ){
			//その親のpriobjectをチェック
			pobj = pobj.parent;
			if( pobj!= null) prize = (S_Prize)pobj.GetComponent(typeof(S_Prize));
		}
		if( prize == null && pobj != null ){
			//その親のpriobjectをチェック
			pobj = pobj.parent;
			if( pobj!= null) prize = (S_Prize)pobj.GetComponent(typeof(S_Prize));
		}
		if( prize == null && pobj != null ){
			//その親のpriobjectをチェック
			pobj = pobj.parent;
			if( pobj!= null) prize = (S_Prize)pobj.GetComponent(typeof(S_Prize));
		}

		
		if( prize == null  ){
			print("ゴール：なんだか不明のものとヒットした"); 
			return;
		}
		// A prize with several colliders can enter more than once, and this flag makes only the
		// first entry count.
		if(  prize.pGoaled ) {
			print("ゴール：チェック済みの景品がまたヒットしてますわ"); 
			return;
		}
		
		
		//ここで確定だので最後の処理をすすめる
		int		pType = prize.pType;
		int		pHashIndex	= prize.pHashIndex;
		int		pSize	= prize.pSize;

		// Type, hash index and size were read into locals before this call, so the report below
		// uses the values from before the erase.
		prize.Erase();			//プライズを削除するが、GoaleFlagは立つ
		
		gGameManager.PrizeGoaled( pType,  pHashIndex ,  pSize);
	}
}
