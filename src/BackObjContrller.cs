/*
 * Sets the camera background and fog colors. While dancing during the GAME step, it cycles the
 * background through glowColors. Otherwise it holds either the colors captured at Start or
 * hellModeColor, chosen by the global game mode. AnimateColor moves to the next palette entry
 * every four seconds, blends toward it and keeps the blend in the public glowColor field.
 */
using UnityEngine;

public class BackObjContrller : MonoBehaviour {

	public Color[] glowColors = new Color[4];
	public Color[] backColor ;
	private Color defoltColor;
	private Color defoltFogColor;
	
	private float newColorFrequency = 4f; // 4 Second Duration
	private float newColorCounter = 0f;
	
	private Color currentColor;
	private Color previousColor;
	
	private int currentColorIndex;
	
	public Color glowColor;

	public GameObject camera;

	public Color hellModeColor;
	// Use this for initialization
	void Start () {
		currentColor = glowColors[0];

		// These are captured once so the non-dancing branch can restore the scene's own background
		// and fog colors.
		defoltColor = camera.GetComponent<Camera>().backgroundColor;

		defoltFogColor = RenderSettings.fogColor;

	}
	
	// Update is called once per frame
	void Update () {
		//ダンスモードのみ色を動かす
		if(GlobalParam.nowStep == GlobalParam.STEP.GAME && GlobalParam.dancingFlg){
			// The counter advances only while dancing, so the cycle pauses and resumes where it
			// left off.
			newColorCounter += Time.deltaTime;
			AnimateColor();
		}else{
			if(GlobalParam.gamemode == 0){
				camera.GetComponent<Camera>().backgroundColor = defoltColor;
				RenderSettings.fogColor = defoltFogColor; 
			}else{
				camera.GetComponent<Camera>().backgroundColor = hellModeColor;
				RenderSettings.fogColor = hellModeColor; 
			}
		}
	}
	
	void AnimateColor(){
		
		if(newColorCounter >= newColorFrequency){
			newColorCounter = 0f;
			
			// The index wraps modulo the palette length; with four colors it goes 0, 1, 2, 3, 0.
			currentColorIndex = (currentColorIndex + 1) % (glowColors.Length);
			
			previousColor = currentColor;
			currentColor = glowColors[currentColorIndex];
			
		}
		
		// Multiplying by 5 makes the blend finish in a fifth of the period: at 0.4 s the ratio is
		// 0.5, and from 0.8 s it stays at 1 until the next switch.
		float colorRatio = Mathf.Clamp01(newColorCounter / newColorFrequency * 5f);
		
		glowColor = Color.Lerp(previousColor, currentColor, colorRatio);
		
		// Make a "pulsing" color effect.
		Color effectiveBackColor = glowColor * Mathf.Pow(Mathf.Sin(Time.time) * 0.48f + 0.52f, 4f);
		effectiveBackColor = glowColor * 0.95f;

		camera.GetComponent<Camera>().backgroundColor = effectiveBackColor;

		Color InverseColor;
		InverseColor= new Color();

		//全部から引いて、色を反転させる。
		
		InverseColor.r = 1 -glowColor.r;
		InverseColor.g = 1 -glowColor.g;
		InverseColor.b = 1 -glowColor.b;
		
		//どのくらい明るくするか。
		const float reRate = 0.10f;
		
		InverseColor = Color.Lerp(InverseColor, Color.white , reRate);
		
	}


}
