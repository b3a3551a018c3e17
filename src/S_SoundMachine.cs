/*
 * A persistent audio object survives scene loads, builds three child audio sources from one prefab
 * and follows the object named "Main Camera" every LateUpdate. One source is for looping music,
 * one for jingles and one for effects. PlayBGM remembers the main track in pBGM, so RetrieveBGM
 * can bring it back after a sub track, a mute or a low-passed jingle. pState drives a fade in
 * Update that ends in StopBGM. Global pause and volume follow the ValueHolder's toggleSound and
 * soundVolume, applied in Start and again in ToggleMute.
 */
using UnityEngine;

[System.Serializable]
public class S_SoundMachine : MonoBehaviour {

	public GameObject Pf_AudioSource_box;

	AudioListener pAudioListener;
	/// <summary>
	/// Main and sub music share this source; the other two carry jingles and one-shot effects.
	/// </summary>
	GameObject pAudioSourceBox_BGM;
	GameObject pAudioSourceBox_Jingle;
	GameObject pAudioSourceBox_SE;

	/// <summary>
	/// Only "FADEOUT" changes anything in Update; "NOTHING" and the initial null leave the music
	/// alone.
	/// </summary>
	[HideInInspector]public string pState;
	/// <summary>
	/// This is the main track to return to; PlaySubBGM changes the source's clip but never this
	/// field.
	/// </summary>
	[HideInInspector]public AudioClip pBGM;

	S_ValueHolder gValueHolder;



//----------------------------------------------------------------
	public void Awake () {

		// シーン切り替え時に消さない
		DontDestroyOnLoad( transform.gameObject );

		// リスナー取得：オーディオリスナーはカメラに在る。
		pAudioListener = this.GetComponent (typeof(AudioListener)) as AudioListener;

#region// アタッチすべきゲームオブジェクトの生成

		// GameObject.Instantiate：プレファブをゲームオブジェクトとしてワールドにコピーする。
		pAudioSourceBox_BGM = (GameObject)GameObject.Instantiate ( Pf_AudioSource_box, new Vector3(0, 0, 0), Quaternion.identity );

		// トランスフォーム：位置調整
		pAudioSourceBox_BGM.transform.parent = this.transform; // 親子設定：必ずカメラを子にすること。
		pAudioSourceBox_BGM.transform.localPosition = new Vector3(0, 0, 0);

		// ゲームオブジェクト初期化
		pAudioSourceBox_BGM.audio.playOnAwake = false;
		// A doppler level of 0 keeps pitch steady while the sources move with the camera.
		pAudioSourceBox_BGM.audio.dopplerLevel = 0;
		pAudioSourceBox_BGM.audio.loop = true;
		pAudioSourceBox_BGM.audio.Stop ();



		// GameObject.Instantiate：プレファブをゲームオブジェクトとしてワールドにコピーする。
		pAudioSourceBox_Jingle = (GameObject)GameObject.Instantiate ( Pf_AudioSource_box, new Vector3(0, 0, 0), Quaternion.identity );

		// トランスフォーム：位置調整
		pAudioSourceBox_Jingle.transform.parent = this.transform; // 親子設定：必ずカメラを子にすること。
		pAudioSourceBox_Jingle.transform.localPosition = new Vector3(0, 0, 0);

		// ゲームオブジェクト初期化
		pAudioSourceBox_Jingle.audio.playOnAwake = false;
		pAudioSourceBox_Jingle.audio.dopplerLevel = 0;
		pAudioSourceBox_Jingle.audio.loop = false;
		pAudioSourceBox_Jingle.audio.Stop ();

 

		// GameObject.Instantiate：プレファブをゲームオブジェクトとしてワールドにコピーする。
		pAudioSourceBox_SE = (GameObject)GameObject.Instantiate ( Pf_AudioSource_box, new Vector3(0, 0, 0), Quaternion.identity );

		// トランスフォーム：位置調整
		pAudioSourceBox_SE.transform.parent = this.transform; // 親子設定：必ずカメラを子にすること。
		pAudioSourceBox_SE.transform.localPosition = new Vector3(0, 0, 0);

		// ゲームオブジェクト初期化
		pAudioSourceBox_SE.audio.playOnAwake = false;
		pAudioSourceBox_SE.audio.dopplerLevel = 0;
		pAudioSourceBox_SE.audio.loop = false;
		pAudioSourceBox_SE.audio.Stop ();
#endregion

	}




	public void Start(){

		// If no ValueHolder is found, only a message is printed and the sound settings wait for
		// ToggleMute, which looks the holder up again.
		GameObject vh = GameObject.FindWithTag( "ValueHolder" );
		if (vh == null) print( "SoundMachine:バリューホルダが見つからないよ！" );
		else gValueHolder = vh.GetComponent(typeof(S_ValueHolder)) as S_ValueHolder;
		if (gValueHolder == null) return;

		// With sound off, the listener is paused and its volume is 0; with sound on, the volume is
		// soundVolume.
		AudioListener.pause = !gValueHolder.toggleSound;
		if( gValueHolder.toggleSound )AudioListener.volume = gValueHolder.soundVolume;
		else AudioListener.volume = 0;
	}






	public void Update () {

		switch (pState) {

				case "FADEOUT": // フェードアウト

					// Volume falls by 0.5 per second of scaled time, so from 1.0 it reaches 0
					// after about 2 seconds.
					pAudioSourceBox_BGM.audio.volume -= Time.deltaTime * 0.5f;

					if( pAudioSourceBox_BGM.audio.volume <= 0 ) {
						// StopBGM also clears pBGM, so a faded track can no longer be retrieved.
						StopBGM();
						pState = "NOTHING";
					}

					break;
 
		}

	}



	public void LateUpdate () {

		// The camera is found by name on every frame, and its pose is copied so that the child
		// sources sound from the camera's position.
		GameObject mainCamera = GameObject.Find( "Main Camera");
	 
		if(mainCamera){

			Transform theTransform = mainCamera.transform;

			this.transform.position = theTransform.position;
			this.transform.rotation = theTransform.rotation;

		} else {
			print ("SoundMachine:Main Cameraがいない！");
		}

	}






	/// <summary>
	/// A null clip does nothing; the same clip restarts only if it has stopped, is fading or a sub
	/// BGM has taken the source, so repeat calls don't cut in.
	/// </summary>
	public void PlayBGM( AudioClip theBGM ){		//	BGMを再生する 

		if(theBGM != null){ 
			// Trace: PlayBGM(A) plays A; a second PlayBGM(A) while A plays does nothing; after
			// PlaySubBGM(B) the source holds B, not A, so PlayBGM(A) restarts A.
			bool willPlay = false;

			if(pBGM == null) { //　BGMが未設定なら
				pBGM = theBGM;
				willPlay = true;
			}else{ 

				if(theBGM!=pBGM) {//　前のBGMと違ったら
		 
					pBGM = theBGM;
					willPlay = true; 
				} else { // 同じBGMだったら、
					if( !pAudioSourceBox_BGM.audio.isPlaying ) willPlay = true; // 止まっていたら
					else if(pState == "FADEOUT") willPlay = true; // フェードアウト中だったら
					else if(pAudioSourceBox_BGM.audio.clip != pBGM) willPlay = true; // サブBGMが流れていたら
				}

			}

			if(willPlay){
				pState = "NOTHING";
				// Starting music cuts off any jingle, such as the title music.
				pAudioSourceBox_Jingle.audio.Stop (); // リセット
				pAudioSourceBox_BGM.audio.clip = pBGM;
				pAudioSourceBox_BGM.audio.loop = true; 
				// Resetting to full volume undoes a MuteBGM or a fade that was cut short.
				pAudioSourceBox_BGM.audio.volume = 1.0f;
				pAudioSourceBox_BGM.audio.Play (); // spm
			}
	 

		}
	}




	
	public void StopBGM () { // BGMを止める
		pAudioSourceBox_BGM.audio.Stop ();
		// With pBGM cleared, the next PlayBGM always starts and RetrieveBGM only prints.
		pAudioSourceBox_BGM.audio.clip = null;
		pBGM = null;
	}





	
	public void PauseBGM () { // BGMを一時停止する
		pAudioSourceBox_BGM.audio.Pause ();
	}



	
	public void RetrieveBGM () { // BGMを再開する
		// This clears any fade, lifts the jingle low-pass and restarts pBGM at full volume.
		pState = "NOTHING";
		AudioLowPassFilter filter = pAudioSourceBox_Jingle.GetComponent<AudioLowPassFilter>();
		if(filter != null) filter.enabled = false;
		if(pBGM != null ){
			pAudioSourceBox_BGM.audio.clip = pBGM;
			pAudioSourceBox_BGM.audio.loop = true; 
			pAudioSourceBox_BGM.audio.volume = 1.0f;
			pAudioSourceBox_BGM.audio.Play (); // spm	 
		}else{
			print( "リトリーブできない。pBGMは" + pBGM );
		}
	}




	
	/// <summary>
	/// The title's music plays on the jingle source; it goes on behind a low-pass filter until
	/// RetrieveBGM lifts it.
	/// </summary>
	public void SetLowPass () { // ジングルにローパスをかける
		AudioLowPassFilter filter = pAudioSourceBox_Jingle.GetComponent<AudioLowPassFilter>();
		// The filter is added on first use and reused after that.
		if(filter == null) filter = pAudioSourceBox_Jingle.AddComponent<AudioLowPassFilter>();
		filter.enabled = true;
	}




	
	public void MuteBGM () { // BGMを消音する（RetrieveBGMで戻る）
		pAudioSourceBox_BGM.audio.volume = 0;
	}




	
	public void FadeBGM () { // BGMをフェードアウトさせて止める 
        // The fade starts from the current volume; PlayBGM with the same clip during a fade
        // restarts it at full volume.
        pState = "FADEOUT";
	}




	
	public void PlaySubBGM( AudioClip theBGM ){		//	サブBGMを再生する 

		if(theBGM != null){ 
			// The sub track takes over the BGM source and leaves pBGM alone, so RetrieveBGM or
			// PlayBGM can return to the main track.
			pState = "NOTHING";
			pAudioSourceBox_Jingle.audio.Stop (); // リセット
			pAudioSourceBox_BGM.audio.clip = theBGM;
			pAudioSourceBox_BGM.audio.loop = true; 
			pAudioSourceBox_BGM.audio.volume = 1.0f;
			pAudioSourceBox_BGM.audio.Play (); // spm
		}
	}




	
	public void StopSubBGM () { // セカンドBGMを止める
		pAudioSourceBox_BGM.audio.Stop ();
		// pBGM stays set, so RetrieveBGM can still restore the main track.
		pAudioSourceBox_BGM.audio.clip = null;
	}




	
	public void PlayJingle( AudioClip theAudioClip ) {		//	ジングルを再生する 
		pAudioSourceBox_Jingle.audio.Stop ();
		pAudioSourceBox_Jingle.audio.PlayOneShot (theAudioClip); // ジングルを流して
	}



	
	public void StopJingle () {// ジングルを止める
		pAudioSourceBox_Jingle.audio.Stop ();
	}



	
	public void PlaySE ( AudioClip theAudioClip ) {// SEを出す
        // PlayOneShot lets several effects overlap on the one source.
        pAudioSourceBox_SE.audio.PlayOneShot ( theAudioClip);
        pAudioSourceBox_SE.audio.loop = false;
	}





	public void ToggleMute(){// サウンドトグルボタンが入ると
		// This needs an object tagged ValueHolder, since there is no null check on the lookup.
		if (gValueHolder == null) gValueHolder = GameObject.FindWithTag( "ValueHolder" ).GetComponent(typeof(S_ValueHolder)) as S_ValueHolder;
		AudioListener.pause = !gValueHolder.toggleSound;
		if( gValueHolder.toggleSound )AudioListener.volume = gValueHolder.soundVolume;
		else AudioListener.volume = 0;
	}

}
