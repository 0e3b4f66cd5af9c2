using UnityEngine;

/// <summary>
/// Add this script to a child camera if you want to have it limit its viewing area to be only within the specified
/// top-left and bottom-right transforms. This is needed in order to show 3D objects in NGUI panels with scroll views.
/// </summary>

[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[RequireComponent(typeof(Camera))]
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
			Vector3 topLeftPos = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 bottomRightPos = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Normalized viewport rect. Screen y grows upward, so the bottom-right y is the rect's
			// bottom. On a 1000x1000 screen, corners at (100,500) and (300,200) give (0.1, 0.2,
			// 0.2, 0.3).
			Rect rect = new Rect(
				topLeftPos.x / Screen.width,
				bottomRightPos.y / Screen.height,
				(bottomRightPos.x - topLeftPos.x)/ Screen.width,
				(topLeftPos.y - bottomRightPos.y) / Screen.height);

			// Scaling with the rect height keeps objects at the same on-screen size that fullSize
			// gives at full height.
			float size = fullSize * rect.height;

			// Assign only on change, so unchanged frames leave the camera untouched.
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
