using UnityEngine;

/// <summary>
/// UIViewport is typically used with full-screen background images, such as the game's background.
/// The difference between this script and just anchoring the UI is that UIViewport will scale its
/// background to always match the specified target.
/// </summary>

[AddComponentMenu("NGUI/UI/Viewport Camera")]
[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	void Start () { mCam = camera; if (sourceCamera == null) sourceCamera = Camera.main; }

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Normalized viewport rect spanning the two anchors; e.g. tl.x 200 on a
			// 1000-pixel-wide screen gives x 0.2.
			Rect rect = new Rect(tl.x / Screen.width,
				br.y / Screen.height,
				(br.x - tl.x) / Screen.width,
				(tl.y - br.y) / Screen.height);

			// Size scales with the viewport's share of screen height; e.g. fullSize 1 and height
			// 0.5 give 0.5.
			float size = fullSize * rect.height;

			// Writes only on change, not every frame.
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
