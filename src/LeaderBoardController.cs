/*
 * Connects the game to Google Play Games leaderboards. Start sets the dialog labels and signs in
 * silently if the Sinin key exists. The button methods open a leaderboard, or sign in first when
 * GlobalParam.singInFlg is false, and ScorePost reports GlobalParam.finalScore to the board for
 * the current mode. Every button does nothing while GlobalParam.popShow is true.
 */
using UnityEngine;
using GooglePlayGames;

public class LeaderBoardController : MonoBehaviour {

	private string reviewURL 			= "https://store.example/apps/developer?id=sample.developer";

	public string decideLabel 				= "OK";
	public string cancelLabel 				= "CANCEL";
	public string closeLabel 				= "CLOSE";
	private string rederBordID				= "";
	public string rederBordID1				= "";
	public string rederBordID2				= "";
	private string tmpTime					= "";
	
	// Use this for initialization
	void Start () {
		DialogManager.Instance.SetLabel(decideLabel, cancelLabel, closeLabel);
		if(PlayerPrefs.HasKey("Sinin")){
			GoogleSignIn();
		}
	}

	public void ShowRanking(){

		if(GlobalParam.popShow){

		}else{
			if(!GlobalParam.singInFlg){
				
				// A tap while signed out only starts sign-in, and the leaderboard opens on a later
				// tap.
				GoogleSignIn();
				
			}else if(GlobalParam.singInFlg){
				
				((PlayGamesPlatform)Social.Active).ShowLeaderboardUI();
				
			}
		}
	}

	public void ShowRankingMode(){
		
		if(GlobalParam.popShow){
			
		}else{

			if(!GlobalParam.singInFlg){
				
				GoogleSignIn();
				
			}else if(GlobalParam.singInFlg){
				
				// Mode 0 uses rederBordID1, and any other mode uses rederBordID2.
				if(GlobalParam.gamemode == 0){
					
					((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(rederBordID1);
					
				}else {
					
					((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(rederBordID2);
					
				}
				
			}
		}
	}


	
	
	void ScorePost(){
		if(GlobalParam.singInFlg){
			long score = 0;
			if(GlobalParam.gamemode == 0){
				rederBordID = rederBordID1;
			}else{
				rederBordID = rederBordID2;
			}
			score = GlobalParam.finalScore;
			// A failed report is neither retried nor shown to the player.
			Social.ReportScore(score,rederBordID,((bool success) => {
				if(success){

				}
			}));
		}
	}
	
	
	
	/// <summary>
	/// Activate makes Play Games the Social.Active platform, which the PlayGamesPlatform casts in
	/// the ranking methods depend on.
	/// </summary>
	void GoogleSignIn(){
		
		
		PlayGamesPlatform.Activate();
		Social.localUser.Authenticate(
			(bool success) => {
			Debug.Log("login: " + success);
			
			if(success){
				// The key is written on the first success so that Start signs in automatically on
				// later launches.
				if(!PlayerPrefs.HasKey("Sinin")){
					PlayerPrefs.SetInt("Sinin",1);
					PlayerPrefs.Save();
				}
				GlobalParam.singInFlg = true;
			}else{
				
				// The message language follows the device setting, and the dialog's callback
				// ignores its result.
				if(Application.systemLanguage.ToString() == "Japanese"){
					DialogManager.Instance.ShowSubmitDialog("Google Play", 
					                                        "Google Playにサインインできませんでした",
					                                        (bool result) =>
					                                        {
					});

				}else{
					DialogManager.Instance.ShowSubmitDialog("Google Play", 
					                                        "Player was unable to sign in to Google Play",
					                                        (bool result) =>
					                                        {
					});
				}
			}
		});
	}

	public void MoreGame(){

		if(GlobalParam.popShow){
			
		}else{

			// Language 0 is Japanese, as set in StateController, and asks the GameFeat object by
			// SendMessage; other languages open reviewURL.
			if(GlobalParam.langage == 0){
				GameObject.Find("GameFeat").SendMessage("loadGF");
			}else{
				Application.OpenURL(reviewURL);
			}
		}
		
	}
}
