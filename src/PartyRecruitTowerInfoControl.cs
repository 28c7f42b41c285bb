/*
 * Fills a tower info panel with a name, wrapped info text and a background loaded by tower id,
 * falling back to DEFAULT_BG when that resource cannot be loaded as a texture.
 */
using UnityEngine;

public class PartyRecruitTowerInfoControl : MonoBehaviour {
	private const string DEFAULT_BG = "map2d/map_7005";

	[SerializeField] private UILabel		m_labelName;
	[SerializeField] private WLUIWrapText	m_wrapText;
	[SerializeField] private UITexture		m_texBG;

	public void InitData(string name, string info, int towerId)
	{
		WLUITools.SetLabel(m_labelName, name);

		if(m_wrapText != null){
			m_wrapText.SetMessage(info);
		}

		if(m_texBG != null){
			m_texBG.mainTexture = Resources.Load("map2d/map_" + towerId) as Texture2D;
			if(m_texBG.mainTexture == null){
				m_texBG.mainTexture = Resources.Load(DEFAULT_BG) as Texture2D;
			}
		}
	}
}
