/*
 * Builds a score post and hands it to SocialConector for LINE or Twitter, and opens a store page.
 * The text is the Japanese or English prefix chosen by GlobalParam.langage, then
 * GlobalParam.finalScore, then the hashtag, with postURL passed separately.
 */
using UnityEngine;

public class SocialController : MonoBehaviour {
	
	private string postTextJp			= "【ゾンビと機関銃】 スコア: ";
	private string postTextEn			= "[Gun&Zombie] Score. ";
	private string postHush				= " #Gun&Zombie ";
	private string postURL 				= "https://game.example/";
	private string reviewURLiOS 		= "https://store.example/app/id000000000";
	private string reviewURLAndroid 	= "https://store.example/apps/details?id=com.example.game";


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	/// <summary>
	/// For example, English with finalScore 1200 sends "[Gun&amp;Zombie] Score. 1200
	/// #Gun&amp;Zombie " plus postURL.
	/// </summary>
	public void PostLine(){
		if(GlobalParam.langage == 0){
			string tmpText = postTextJp + GlobalParam.finalScore + postHush;
			
			SocialConector.PostMessage (SocialConector.ServiceType.LINE, tmpText ,postURL);
			
		}else{
			
			string tmpText = postTextEn + GlobalParam.finalScore + postHush;
			
			SocialConector.PostMessage (SocialConector.ServiceType.LINE, tmpText ,postURL);
		}


	}

	public void PostTwitter(){
		if(GlobalParam.langage == 0){
			string tmpText = postTextJp + GlobalParam.finalScore + postHush;
			
			SocialConector.PostMessage (SocialConector.ServiceType.Twitter, tmpText ,postURL);

		}else{

			string tmpText = postTextEn + GlobalParam.finalScore + postHush;

			SocialConector.PostMessage (SocialConector.ServiceType.Twitter, tmpText ,postURL);
		}
	}

	/// <summary>
	/// Opens the Android store page whatever the platform.
	/// </summary>
	public void ReviewWebJump(){
		Application.OpenURL(reviewURLAndroid);
	}
}
