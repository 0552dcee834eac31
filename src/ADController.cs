/*
 * Shows or hides the nend and adMob ads according to GlobalParam.nowStep, checked each frame and
 * sent by SendMessage. Ads are hidden on the title, tutorial and standby steps, and shown at game
 * end. Each action is guarded by a flag that nothing here resets, so each runs at most once per
 * instance of this component.
 */
using UnityEngine;

public class ADController : MonoBehaviour {

	public GameObject gameFeat;
	public GameObject adMob;
	public GameObject nend;
	
	bool ShowAdFlg 						= false;
	bool HideAdFlg						= false;
	bool PopFlg						    = false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		switch(GlobalParam.nowStep){
		case GlobalParam.STEP.TITLE:
			if(!PopFlg){
				nend.SendMessage("Hide");
				PopFlg = true;
			}
			break;
		case GlobalParam.STEP.TURTREAL:
			if(!HideAdFlg){
				
				nend.SendMessage("Hide");
				adMob.SendMessage ("HideBanner");
				HideAdFlg = true;
			}

			break;
		case GlobalParam.STEP.GAMESTANDBY:
			// This case shares HideAdFlg with the tutorial case, so if ads were already hidden
			// there, this does nothing.
			if(!HideAdFlg){
				
				nend.SendMessage("Hide");
				adMob.SendMessage ("HideBanner");
				HideAdFlg = true;
			}
			break;
		case GlobalParam.STEP.GAMEEND:
			if(!ShowAdFlg){
				
				nend.SendMessage("Show");
				adMob.SendMessage ("ShowBanner");
				InterStatiol();
				ShowAdFlg = true;
			}
			break;
		}
	}



	/// <summary>
	/// Keeps a game-end counter in PlayerPrefs under ADCount, starting at 0 when the key is absent.
	/// For example, calls 1–5 store 1–5, call 6 sees 5 &gt; 4, shows the interstitial and stores 1,
	/// and after that every fifth call shows it.
	/// </summary>
	void InterStatiol(){
		int adCount = 0;
		if(PlayerPrefs.HasKey("ADCount")){
			adCount = PlayerPrefs.GetInt("ADCount");
		}
		if(adCount > 4){
			adMob.SendMessage("ShowInterstitialBanner");
			adCount = 0;
		}
		adCount ++;
		PlayerPrefs.SetInt("ADCount",adCount);
	}
}
