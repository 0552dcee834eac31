/*
 * Keeps NGUI's UIRoot manualHeight fitted to the screen, also in the editor. The base height grows
 * when the screen is relatively taller than manualWidth:manualHeight, so that the base width still
 * fits.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UIRoot_Custom : MonoBehaviour {

	public int	manualWidth 	= 320;
	public int 	manualHeight 	= 240;
	private UIRoot uiRoot_;


	void Awake()
	{
		uiRoot_ = GetComponent<UIRoot>();
	}


	// Update is called once per frame
	void Update () {

		if( uiRoot_ != null && manualWidth > 0 && manualHeight > 0 ) {
			int height;
			height = manualHeight; // 基準とする高さ
			
			// For example, 320×240 on a 1080×1920 screen gives 614400 / 259200 ≈ 2.37, so the
			// height becomes 568.
			float ratio = (float)(Screen.height*manualWidth)/(float)(Screen.width*manualHeight);

			if(ratio > 1){
				height = (int)(height * ratio);	
			}


			if( uiRoot_.manualHeight != height ) {
				uiRoot_.manualHeight = height;   // uirootの書き換え
			}
		}
	}
}
