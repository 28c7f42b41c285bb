/*
 * Keeps the button enabled only while the bonus select control reports a selected item id. It
 * starts disabled and polls each frame, writing isEnabled only when the state changes.
 */
using UnityEngine;

//-------------------------------------
// ガチャボーナス獲得ボタン
//-------------------------------------
public class GachaBonusGetButton : MonoBehaviour
{
	[SerializeField]
	private GachaBonusSelectControl	m_bonusSelectControl;
	[SerializeField]
	private UIButton				m_uiButton;

	// Use this for initialization
	void Start ()
	{
		if(m_uiButton != null)
		{
			m_uiButton.isEnabled = false;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(m_uiButton != null
		&& m_bonusSelectControl != null)
		{
			if(m_bonusSelectControl.GetSelectedGachaItemId().Length > 0)
			{
				if(! m_uiButton.isEnabled)
				{
					m_uiButton.isEnabled = true;
				}
			}
			else
			{
				if(m_uiButton.isEnabled)
				{
					m_uiButton.isEnabled = false;
				}
			}
		}
	}
}
