/*
 * Scales this object each frame so it keeps a roughly constant size on screen. The scale is kept
 * within a set range and then multiplied by the resolution scale from WLResolutionSettings. The
 * camera is the assigned one, else the one found in Start, else Camera.main. OnWillRenderObject
 * rescales the object for the camera currently rendering.
 */
using UnityEngine;

[AddComponentMenu("WLUI/Interaction/Limit Scale Billboard")]
public class WLLimitScaleBillboard : MonoBehaviour {
	public bool m_showFixedSize;
	public float m_baseScale = 1.0f;
	public float m_limitMinScale = 0.1f;
	public float m_limitMaxScale = 0.6f;
	public Camera m_targetCamera;
	private Camera m_lastCamera;
	private WLResolutionSettings m_resoSettings;

	void Start() {
		m_resoSettings = WLUITools.FindResolutionSettings();

		if (this.gameObject.GetComponent<MeshRenderer>() == null
		&& this.gameObject.GetComponent<SkinnedMeshRenderer>() == null) {
			this.gameObject.AddComponent<MeshRenderer>();
		}
		
		if (m_targetCamera == null) {
			m_targetCamera = WLUITools.FindNGUI3DCamera();
		}
	}

	// Update is called once per frame
	void Update() {
		m_lastCamera = m_targetCamera;
		if (m_lastCamera == null) {
			m_lastCamera = Camera.main;
		}
		adjustScale(m_lastCamera);
	}

	private void adjustScale(Camera camera) {
		Vector3 pos1 = this.gameObject.transform.position;
		Vector3 pos2 = this.gameObject.transform.position;
		pos2 += camera.transform.up * 20.0f;

		Vector3 scr1 = camera.WorldToScreenPoint(pos1);
		Vector3 scr2 = camera.WorldToScreenPoint(pos2);

		// 1pixelが何ユニットか。
		float pixel = ((scr2.y - scr1.y) / 20f);
		// When both points fall on the same screen row the value stays 0 and skips the clamp, so
		// the final scale is 0.
		if (pixel != 0) {
			pixel = 1f / pixel;
			pixel = Mathf.Clamp(pixel, m_limitMinScale, m_limitMaxScale);
		}
		// Unless a fixed size is asked for, the scale is also capped at m_baseScale, so the object
		// stops growing as it moves farther away.
		if (!m_showFixedSize && pixel > m_baseScale) {
			pixel = m_baseScale;
		}
		pixel *= m_resoSettings.GetScale(WLResolutionSettings.ScaleType.RESO_SCALE);
		if (pixel != this.gameObject.transform.localScale.x) {
			this.gameObject.transform.localScale = new Vector3(pixel, pixel, pixel);
		}
	}

	void OnWillRenderObject() {
		if (Camera.current == null || Camera.current.transform == null) {
			return;
		}
		if (Camera.current == m_lastCamera) {
			adjustScale(m_lastCamera);
			return;
		}
		
		adjustScale(Camera.current);
	}
}
