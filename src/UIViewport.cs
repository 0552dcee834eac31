using UnityEngine;

/// <summary>
/// Attaching this script to a camera with a transparent background allows you to specify a visible area
/// behind its parent panel in pixels. If the area ends up becoming partially visible due to parent panel's
/// size, it will end up getting clamped.
/// </summary>

[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	private Camera mCam;

	/// <summary>
	/// Cache the camera.
	/// </summary>

	void Start ()
	{
		mCam = camera;
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	/// <summary>
	/// Update the camera's rect using the source camera.
	/// </summary>

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);
			float w = Screen.width;
			float h = Screen.height;
			// Viewport rect in 0-1 screen fractions, with y measured from the bottom. On 800x600,
			// tl (100,500) and br (300,200) give x 0.125, y 0.333, width 0.25, height 0.5.
			Rect rect = new Rect(tl.x / w, br.y / h, (br.x - tl.x) / w, (tl.y - br.y) / h);
			// Orthographic size follows the rect height, so a half-height viewport gets half of
			// fullSize.
			float size = fullSize * rect.height;

			// Assign only on change, since this runs every frame.
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
