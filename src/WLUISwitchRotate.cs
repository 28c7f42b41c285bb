/*
 * Keeps one of two panels active: the portrait panel while the resolution settings report
 * portrait, and the landscape panel otherwise. Awake looks up the settings, Start applies the
 * choice at once, and Update checks it again every frame so the panels swap as the device turns.
 */
using UnityEngine;

/// <summary>
/// 旋转面板时显示横版面板和竖版面板
/// 要使用此脚本需要依赖WLResolutionSettings
/// </summary>
[AddComponentMenu("WLUI/Interaction/Switch Rotate")]
public class WLUISwitchRotate : MonoBehaviour
{
	//横版面板
	[SerializeField]
	GameObject m_showLandscape = null;
	//竖版面板
	[SerializeField]
	GameObject m_showPortrait = null;
	
	WLResolutionSettings m_wlResoSetting = null;
	
	void Awake()
	{
		m_wlResoSetting = WLUITools.FindResolutionSettings();
		
		if (this.GetComponent<WLAddDepth>() != null)
		{
			//为了使WLAddDepth脚本正确加深各面板，这里手动将面板打开
			if (m_showLandscape != null && !m_showLandscape.activeSelf)
				m_showLandscape.SetActive(true);
			
			if (m_showPortrait != null && !m_showPortrait.activeSelf)
				m_showPortrait.SetActive(true);
		}
		
	}
	
	void Start()
	{
		Update();
	}
	
	void Update()
	{
		// Each panel is toggled only when its state differs, and a null panel is skipped, so only
		// one of the two needs to be assigned.
		if (m_wlResoSetting.IsPortrait)
		{
			//显示竖版，隐藏横版
			if (m_showLandscape != null && m_showLandscape.activeSelf)
				m_showLandscape.SetActive(false);
			
			if (m_showPortrait != null && !m_showPortrait.activeSelf)
				m_showPortrait.SetActive(true);
		}
		else
		{
			//显示横版，隐藏竖版
			if (m_showPortrait != null && m_showPortrait.activeSelf)
				m_showPortrait.SetActive(false);
			
			if (m_showLandscape != null && !m_showLandscape.activeSelf)
				m_showLandscape.SetActive(true);
		}
	}
}
