/*
 * Shows announcement text on a UILabel with two chained animations. Each show call plays
 * startAnimation, then 1.2 s later PlayAnimation plays StartAnimation2, and 0.5 s after that
 * HideText deactivates the object. ShowClearText sets notHideFlg, which blocks both the second
 * animation and the hiding from then on.
 */
using UnityEngine;

public class StartAnimation : MonoBehaviour {

	public string[] weaponText;
	public Color[] weapomTopColor;
	public Color[] weapomButtomColor;
	private bool notHideFlg;
	// Use this for initialization
	void Start () {
	}
	
	void ShowStartText(){
		// Mode 1 replaces the label text and uses colour slot 3.
		if(GlobalParam.gamemode == 1){

			GetComponent<UILabel>().text = "Welcome to Hell!";
			GetComponent<UILabel>().gradientTop = weapomTopColor[3];
			GetComponent<UILabel>().gradientBottom = weapomButtomColor[3];

		}
		GetComponent<Animation>().Play("startAnimation");
		Invoke("PlayAnimation",1.2f);
	}
	
	void PlayAnimation(){
		if(!notHideFlg){
			GetComponent<Animation>().Play("StartAnimation2");
			Invoke("HideText",0.5f);
		}
	}

	void ShowClearText(){
		GetComponent<Animation>().Stop();
		GetComponent<Animation>().Play("startAnimation");
		GetComponent<UILabel>().text = "You survived!";
		GetComponent<UILabel>().gradientTop = weapomTopColor[0];
		GetComponent<UILabel>().gradientBottom = weapomButtomColor[0];
		Invoke("PlayAnimation",1.2f);
		// Set after the Invoke but before it fires, so the pending PlayAnimation already sees it.
		notHideFlg = true;
	}


	/// <summary>
	/// Text is read at num - 1 but colours at num, so num must be at least 1; for example, num 1
	/// uses weaponText[0] with colour slot 1.
	/// </summary>
	void SetNum(int num){
		

		GetComponent<Animation>().Play("startAnimation");
		GetComponent<UILabel>().text = weaponText[num - 1];
		GetComponent<UILabel>().gradientTop = weapomTopColor[num];
		GetComponent<UILabel>().gradientBottom = weapomButtomColor[num];
		Invoke("PlayAnimation",1.2f);


	}

	void HideText(){
		if(!notHideFlg){
			this.gameObject.SetActive(false);
		}
	}
}
