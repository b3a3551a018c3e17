/*
 * Acts as a pass-through loading step. Awake finds or creates the value holder and finds the sound
 * machine, so that Start can stop the BGM, unload unused assets and load the scene named by
 * loadingSceneName.
 */
using UnityEngine;

[System.Serializable]
public class S_LoadManager : MonoBehaviour
{
	public GameObject Pf_ValueHolder;

	private S_ValueHolder	 gValueHolder;
	private S_SoundMachine gSoundMachine;
	
	public virtual void  Awake (){
		//valueholderがないとき作成
		var holderobj = GameObject.FindWithTag("ValueHolder");
		// A new holder is created only when no ValueHolder-tagged object exists, so an existing
		// one keeps its loadingSceneName.
		if(holderobj==null){
			holderobj = (GameObject)Instantiate(Pf_ValueHolder,new Vector3(0,0,0), Quaternion.identity);
		}
		gValueHolder =  (S_ValueHolder)holderobj.GetComponent(typeof(S_ValueHolder));
	
		var gobj = GameObject.FindWithTag("SoundMachine");
		if(gobj==null)	print("WARNING!!!! LoadManager CANNOT find SoundMachine");
		gSoundMachine = 	(S_SoundMachine)gobj.GetComponent(typeof(S_SoundMachine));
	}
	
	
	public virtual void  Start (){
		
		//sceneからbgmを切る
		gSoundMachine.StopBGM();
		
		//使われていないリソースを取り除く
		Resources.UnloadUnusedAssets();
		
		//次のシーンを読み込む
		Application.LoadLevel(gValueHolder.loadingSceneName);
		
	}
	
	
	public virtual void  Update (){
		
	}
	
	public virtual void  OnDestroy (){
		Pf_ValueHolder = null;
		
	}
}
