/*
 * Letterboxes the camera at Awake so the view keeps the beseHightScarl:beseWidthScarl aspect,
 * 1136:640 by default. A screen relatively wider than that gets bars left and right, and a
 * relatively taller one gets bars top and bottom.
 */
using UnityEngine;

public class TargetCamera : MonoBehaviour {

	//ベースサイズ
	public float beseHightScarl = 1136;
	public float beseWidthScarl = 640;
	
	// Use this for initialization
	void Start () {
	
	}
	
	void Awake() {  
		Camera mainCamera = this.gameObject.GetComponent<Camera>();
		
		float adjustBase = beseHightScarl/beseWidthScarl; 
		float adjustTarget = (float)Screen.height/(float)Screen.width; 
		float adjust;
		
		if (adjustBase > adjustTarget) {
			// For example, a 768×1024 screen gives a target of 1.333 against a base of 1.775, so
			// adjust is 0.751 and the viewport is 0.751 wide starting at x 0.124.
			adjust = adjustTarget / adjustBase;
			mainCamera.rect = new Rect((1.0f-adjust)*0.5f,0.0f,adjust,1.0f);
		} else {
			adjust = adjustBase / adjustTarget;
			mainCamera.rect = new Rect(0.0f, (1.0f-adjust)*0.5f, 1.0f, adjust);
		}
	}  
	
	// Update is called once per frame
	void Update () {
	
	}
}
