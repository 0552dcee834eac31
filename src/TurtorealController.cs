/*
 * Pages through tutorial images on one UITexture, using the Japanese or English array by
 * GlobalParam.langage. trutorealCount is the page index. Update shows the back button except on
 * page 0 and swaps the next button for the start button on the last page, while NextPage and
 * BackPage move the index and play a slide animation. GameStart requests GAMESTANDBY, hides the
 * tutorial and saves the key that makes StateController skip it next time.
 */
using UnityEngine;

public class TurtorealController : MonoBehaviour {

	public GameObject nextButton;
	public GameObject backButton;
	public GameObject texture;
	public GameObject GameStartButton;
	public Texture[] turtorealTexture;
	public Texture[] turtorealTextureEn;

	private int trutorealSize;
	private int trutorealCount = 0;
	// Use this for initialization
	void Start () {
		texture.SetActive(true);
		if(GlobalParam.langage == 0){
			// The chosen array must hold at least one texture, since element 0 is read at once.
			trutorealSize = turtorealTexture.Length;
			texture.GetComponent<UITexture>().mainTexture = turtorealTexture[0];
		}else{
			trutorealSize = turtorealTextureEn.Length;
			texture.GetComponent<UITexture>().mainTexture = turtorealTextureEn[0];
		}		
	}
	
	// Update is called once per frame
	void Update () {
		//戻る
		if(trutorealCount == 0){
			backButton.SetActive(false);
		}else{
			backButton.SetActive(true);
		}

		//進む
		if(trutorealCount == trutorealSize - 1){
			// With a one-page array, the start button appears immediately.
			nextButton.SetActive(false);
			GameStartButton.SetActive(true);
		}else{
			nextButton.SetActive(true);
			GameStartButton.SetActive(false);
		}
	}

	/// <summary>
	/// The index is not range-checked; it stays valid only because Update hides the next button on
	/// the last page.
	/// </summary>
	public void NextPage(){
		trutorealCount ++;
		if(GlobalParam.langage == 0){
			texture.GetComponent<UITexture>().mainTexture = turtorealTexture[trutorealCount];
		}else{
			texture.GetComponent<UITexture>().mainTexture = turtorealTextureEn[trutorealCount];	
		}
		texture.GetComponent<Animation>().Play("NextAnimation");
	}

	/// <summary>
	/// This stays above zero only because Update hides the back button on page 0.
	/// </summary>
	public void BackPage(){
		trutorealCount --;
		if(GlobalParam.langage == 0){
			texture.GetComponent<UITexture>().mainTexture = turtorealTexture[trutorealCount];
		}else{
			texture.GetComponent<UITexture>().mainTexture = turtorealTextureEn[trutorealCount];	
		}
		texture.GetComponent<Animation>().Play("BackAnimation");
	}

	public void GameStart(){
		GlobalParam.nextStep = GlobalParam.STEP.GAMESTANDBY;
		this.gameObject.SetActive(false);

		if(!PlayerPrefs.HasKey("trutreal")){
			PlayerPrefs.SetString("trutreal","END");
			PlayerPrefs.Save();
		}
	}
}
