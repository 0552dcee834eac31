/*
 * Starts dancing mode when the global gauge reaches 1000 and drains the gauge while dancing,
 * ending the mode at zero. It also caps the gauge at 1000.
 */
using UnityEngine;

public class DancingButton : MonoBehaviour {

	//ダンス時間加算のタイム
	float dancingAddTime;
	float dancingTime;
	bool buttonOnFlg = false;
	// Use this for initialization
	void Start () {
		
	}
	
	
	void Update () {
		if(GlobalParam.danceingGuage >= 1000 && !buttonOnFlg ){
			StartDancing();
			buttonOnFlg = true;
		}

		if(GlobalParam.dancingFlg){
			// gein gains 0.15 per frame and first reaches 1 on the seventh frame (1.05), so the
			// gauge drops by 10 every seven frames; a full gauge lasts about 700 frames.
			gein += 0.15f;
			if(gein >= 1){
				GlobalParam.danceingGuage -= ( (int) gein) * 10;
				gein = 0;
			}
			
			if(GlobalParam.danceingGuage <= 0 ){
				GlobalParam.dancingFlg = false;
				GlobalParam.danceingGuage = 0;
				// Clearing buttonOnFlg lets the next full gauge start dancing again.
				buttonOnFlg = false;
			}
		}

		if(GlobalParam.danceingGuage> 1000){
			GlobalParam.danceingGuage = 1000;
		}
	}
	
	
	public void StartDancing(){
		if(GlobalParam.nowStep == GlobalParam.STEP.GAME){
			GlobalParam.dancingFlg = true;
		}
	}
	
	float gein = 0f;
}
