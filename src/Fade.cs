/*
 * Draws a full-screen texture whose alpha changes in OnGUI. FadeStart sets alpha to 0 and makes
 * each call raise it, and FadeEnd sets a flag whose branch lowers it, which is reached only while
 * fade is false.
 */
using UnityEngine;

public class Fade : MonoBehaviour {
	
	private float alpha = 1;
	private bool fade = false;
	private bool fadeEnd = false;
	public float fadeSpeed;
	public Texture2D blackTexture; // fade-out texture
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	void OnGUI()
	{
		if (fade) {
			// At 60 fps with fadeSpeed 1, the step is about 0.017, so alpha goes from 0 to 1 in
			// about a second; alpha itself is not clamped.
			float a = Mathf.Clamp01(Time.deltaTime * fadeSpeed);
			alpha += a;
			GUI.color = new Color(255,255,255,alpha);
			GUI.DrawTexture (new Rect(0,0,Screen.width,Screen.height),blackTexture);
		} else if (fadeEnd) {
			float a = Mathf.Clamp01(Time.deltaTime * fadeSpeed);
			alpha -= a;
			GUI.color = new Color(255,255,255,alpha);
			GUI.DrawTexture (new Rect(0,0,Screen.width,Screen.height),blackTexture);
		}
	}

	void FadeStart(){
		fade = true;
		alpha = 0;
	}

	void FadeEnd(){
		fadeEnd = true;
	}
	
}
