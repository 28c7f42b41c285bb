/*
 * Fits this camera's viewport to the screen area between two world markers, as seen by a source
 * camera that defaults to the main camera. Each late update projects both markers and turns them
 * into a normalized rect and an orthographic size. The camera is switched off while the top-left
 * marker is inactive.
 */
using UnityEngine;

/// <summary>
/// Attaching this script to an FPS camera allows you to convert it into a viewport by specifying two transforms.
/// </summary>

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	/// <summary>
	/// Viewport's source camera.
	/// </summary>

	public Camera sourceCamera;

	/// <summary>
	/// Transform denoting the viewport's top-left corner.
	/// </summary>

	public Transform topLeft;

	/// <summary>
	/// Transform denoting the viewport's bottom-right corner.
	/// </summary>

	public Transform bottomRight;

	/// <summary>
	/// Transform offset used to adjust size of the viewport in world coordinates.
	/// </summary>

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
			if (topLeft.gameObject.activeInHierarchy)
			{
				Vector3 v0 = sourceCamera.WorldToScreenPoint(topLeft.position);
				Vector3 v1 = sourceCamera.WorldToScreenPoint(bottomRight.position);

				// Screen y grows upward, so the bottom edge comes from bottomRight. For example,
				// on a 1000x500 screen with the markers at (200,400) and (600,100), the rect is
				// (0.2, 0.2, 0.4, 0.6).
				Rect rect = new Rect(
					v0.x / Screen.width,
					v1.y / Screen.height,
					(v1.x - v0.x) / Screen.width,
					(v0.y - v1.y) / Screen.height);

				// The orthographic size follows the rect's height, so a taller viewport shows more
				// of the scene.
				float scale = fullSize * rect.height;

				if (rect != mCam.rect) mCam.rect = rect;
				if (mCam.orthographicSize != scale) mCam.orthographicSize = scale;
				mCam.enabled = true;
			}
			else
			{
				mCam.enabled = false;
			}
		}
	}
}
