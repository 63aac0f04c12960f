using UnityEngine;

/// <summary>
/// Attaching this script to a camera and specifying the top-left and bottom-right corners makes the camera fit its viewport to the area between them.
/// This script also supports 2D resolution-independent cropping. For example a camera could display a 4:3 aspect ratio on any device.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	void Start ()
	{
		mCam = GetComponent<Camera>();
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			// Screen Y grows upward, so bottomRight supplies the rect's bottom edge. With a
			// 1000-pixel-high screen, tl.y 800 and br.y 200 give y 0.2 and height 0.6.
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);
			Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y)/Screen.height);
			// The orthographic size scales with the cropped height, so content keeps its on-screen
			// scale.
			float size = fullSize*rect.height;
                                      
			// Assign only on change so nothing is rewritten every frame.
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
