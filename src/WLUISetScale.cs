/*
 * Scales this object uniformly to the resolution settings' scale for m_scaleType times
 * m_localScale. Start looks up the settings and applies the scale once, and screen-resize events
 * and re-enabling apply it again only after Start has run.
 */
using UnityEngine;

/// <summary>
/// 把WLUIScaleGameObject拷贝过来，做了微小改动
/// </summary>
[AddComponentMenu("WLUI/Interaction/Set Scale")]
[ExecuteInEditMode]
public class WLUISetScale : MonoBehaviour
{
	[SerializeField]
	WLResolutionSettings.ScaleType m_scaleType = WLResolutionSettings.ScaleType.MAIN_SCALE;
	[SerializeField]
	float m_localScale = 1.0f;
	
	WLResolutionSettings		m_wlResoSettings;
	bool 						m_started = false;
	
	void Awake()
	{
		UICamera.onScreenResize += ScreenSizeChanged;
	}
	
	void OnDestroy()
	{
		UICamera.onScreenResize -= ScreenSizeChanged;
	}

	void ScreenSizeChanged()
	{
		if (m_started)
			Update();
	}
	
	void OnEnable()
	{
		if (m_started)
			Update();
	}
	
	void Start()
	{
		m_wlResoSettings = WLUITools.FindResolutionSettings();
		Update();
		m_started = true;
	}
	
	void Update()
	{
		if (!m_wlResoSettings)
			m_wlResoSettings = WLUITools.FindResolutionSettings();
	
		float scale = m_wlResoSettings.GetScale(m_scaleType) * m_localScale;
		
		if (this.gameObject.transform.localScale.x != scale)
			this.gameObject.transform.localScale = new Vector3(scale, scale, scale);
		
		// In play mode the component switches itself off after one pass, so it does not poll every
		// frame; resizes still apply the scale because the handler calls Update directly.
		if (Application.isPlaying)
		{
			if (this.enabled)
				this.enabled = false;
		}
	}
	
}
