/*
 * Owns sound effects and background music. Start restores the On/Off choice saved under the Sound
 * key, which defaults to On and is saved, and applies it to this object's AudioSource, the
 * camera's BGM source and the camera's AudioListener. SoundSwich toggles and saves the same state,
 * and StateController drives SoundPlay, BGMPlay and BGMStop by SendMessage. GlobalParam.audioFlg
 * is the shared on/off state, and Update repaints the sound button from it every frame.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {
	
	public AudioClip[] audioSoce;
	public GameObject mainCamera;
	public GameObject soundButton;
	private UISprite splite;
	private AudioListener lisner;
	private AudioSource mainCameraAudio;
	private AudioSource audio ;

	private bool bgmChangeFlg = false;
	private float fadeSpeed = 1.0f;

	
	// Use this for initialization
	void Start () {
		this.lisner			 		= mainCamera.GetComponent("AudioListener") as AudioListener;
		this.mainCameraAudio 		= mainCamera.GetComponent("AudioSource") as AudioSource;
		this.audio 					= gameObject.GetComponent("AudioSource") as AudioSource;
		//SEの初期化
		if(PlayerPrefs.HasKey("Sound")){
			// Any stored value other than "On" counts as off.
			if(PlayerPrefs.GetString("Sound") == "On"){
				GlobalParam.audioFlg = true;
				this.audio.mute = false;
				this.mainCameraAudio.mute = false;
				soundButton.GetComponent<UISprite>().spriteName = "Icon_BW_0044";
			}else{
				GlobalParam.audioFlg = false;
				this.audio.mute = true;
				this.mainCameraAudio.mute = true;
				this.lisner.enabled = false;
				soundButton.GetComponent<UISprite>().spriteName = "Icon_BW_0045";
			}
		}else{
			PlayerPrefs.SetString("Sound","On");
			GlobalParam.audioFlg = true;
			this.audio.mute = false;
			this.mainCameraAudio.mute = false;
			this.lisner.enabled = true;
			// On first launch the icon is set here only on the title step, but Update sets it
			// every frame anyway.
			if(GlobalParam.nowStep == GlobalParam.STEP.TITLE){
				soundButton.GetComponent<UISprite>().spriteName = "Icon_BW_0044";
			}
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		
		//フェードアウト処理
		if(bgmChangeFlg){
			// BGM fade: volume drops by deltaTime × fadeSpeed per frame, taking about one second
			// from full at fadeSpeed 1. Nothing here raises the volume again, so a later BGMPlay
			// plays at whatever level remains.
			float a = Mathf.Clamp01(Time.deltaTime * fadeSpeed);
			this.mainCameraAudio.volume -= a;
			if(this.mainCameraAudio.volume <= 0){
				bgmChangeFlg = false;
			}
		}
		
		// Runs every frame, so the icon tracks audioFlg even if it is changed elsewhere.
		if(GlobalParam.audioFlg){
			soundButton.GetComponent<UISprite>().spriteName = "Icon_BW_0044";
		}else{
			soundButton.GetComponent<UISprite>().spriteName = "Icon_BW_0045";
		}

	}
	
	/*音声のスイッチ*/
	public void SoundSwich(){
		if(GlobalParam.audioFlg){
			GlobalParam.audioFlg = false;
			this.audio.mute = true;
			this.mainCameraAudio.mute = true;
			this.lisner.enabled = false;
			PlayerPrefs.SetString("Sound","Off");
			soundButton.GetComponent<UISprite>().spriteName = "Icon_BW_0045";
		}else{
			GlobalParam.audioFlg = true;
			this.audio.mute = false;
			this.mainCameraAudio.mute = false;
			this.lisner.enabled = true;
			PlayerPrefs.SetString("Sound","On");
			soundButton.GetComponent<UISprite>().spriteName = "Icon_BW_0044";
		}	
	}

	void SoundPlay(int audioNum){
		if(GlobalParam.audioFlg){
			// audioNum indexes audioSoce, and nothing plays while sound is off.
			this.audio.PlayOneShot(audioSoce[audioNum]);
		}
	}

	/*BGMのスイッチ*/
	void BGMController(bool swich){
		// true restarts the BGM at once; false does not stop it but starts the fade in Update.
		if(swich){
			this.mainCameraAudio.Play();
		}else{
			bgmChangeFlg = true;
		}	
	}

	void BGMPlay(){
		this.mainCameraAudio.Play();
	}

	void BGMStop(){
		this.mainCameraAudio.Stop();
	}
	
}
