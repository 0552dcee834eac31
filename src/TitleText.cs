using UnityEngine;

public class TitleText : MonoBehaviour {

	public GameObject suvaivalText;
	public GameObject rushText;
	public string suvaival;
	public string rush;

	// Use this for initialization
	void Start () {
		// Only Japanese systems replace the labels. Other systems keep the labels' existing text.
		if(Application.systemLanguage.ToString() == "Japanese"){
			suvaivalText.GetComponent<UILabel>().text = suvaival;
			rushText.GetComponent<UILabel>().text = rush;
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
