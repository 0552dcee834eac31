/*
 * Switches the background music between BGM and the fever clip BGM2, following the global dancing
 * flag. On the first dancing frame it plays the fever sound, shows the banner for 1.5 seconds and
 * sets bgmChangeFlg, so Update fades the volume out before swapping clips. When dancing ends it
 * fades out again and goes back to BGM. Outside fades, the volume follows the global audio flag.
 */
using UnityEngine;

public class BGMController : MonoBehaviour {

	private AudioSource audio;

	public AudioClip BGM;
	public AudioClip BGM2;

	public GameObject soundController;

	private bool bgmChangeFlg = false;

	private bool feverFlg;

	public float fadeSpeed;
	private float vol;

	//フィーバーモードオブジェクト
	public GameObject dengerModeObj;

	public int feverAoudio;
	// Use this for initialization
	void Start () {
		audio = GetComponent<AudioSource>();
		audio.clip = BGM;
		// vol is the level restored after every fade.
		vol = audio.volume;
	}
	
	// Update is called once per frame
	void Update () {
		if(GlobalParam.dancingFlg){
			//始めだけに実行する
			if(!feverFlg){
				//サウンド
				soundController.SendMessage("SoundPlay",feverAoudio);
				//BGM
				BgmModeChange();
				// feverFlg makes the sound and banner fire once per dancing period and is cleared
				// only after the closing fade.
				feverFlg = true;
			}
			//BGM切り替え時フェードアウト
			if(bgmChangeFlg){
				// With fadeSpeed 0.5 and a 0.02 s frame, volume drops 0.01 per frame, so a volume
				// of 1 reaches 0 after 100 frames.
				float speed = Mathf.Clamp01(Time.deltaTime * fadeSpeed);
				audio.volume -= speed;
				if(audio.volume <= 0){
					//BGM切替
					audio.clip = BGM2;
					audio.volume = vol;
					audio.Play();
					bgmChangeFlg = false;
				}
			}else if(!GlobalParam.audioFlg){
				audio.volume = 0;
			}else{
				audio.volume = vol;
			}
		}else{
			//feverの後終了時だけ一度だけ実行する
			if(feverFlg){
				//フェードアウト
				float speed = Mathf.Clamp01(Time.deltaTime * fadeSpeed);
				audio.volume -= speed;
				if(audio.volume <= 0){
					//BGM切替
					audio.clip = BGM;
					audio.volume = vol;
					audio.Play();
					feverFlg = false;
				}
			}else if(!GlobalParam.audioFlg){
				audio.volume = 0;
			}else{
				audio.volume = vol;
			}
		}
	}

	//フィーバー時のタイトル
	void BgmModeChange(){
		dengerModeObj.SetActive(true);
		// The method is invoked by name, so renaming HidedengerModeObj would leave the banner
		// shown.
		Invoke("HidedengerModeObj",1.5f);
		bgmChangeFlg = true;
	}

	//隠す
	void HidedengerModeObj(){
		dengerModeObj.SetActive(false);
	}


}
