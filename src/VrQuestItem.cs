/*
 * Drives the display of one quest row. Each write-only property pushes its value straight into an
 * NGUI widget, and the list owner sets them whenever the row is filled for a quest. The level,
 * time and status properties hide their label on null or empty input and show it otherwise. The
 * warp and matching buttons each have a plain show/hide property plus state setters that change
 * the sprite, the button's normal sprite and the label color together. Button clicks read the
 * row's index from its WLUIVrItem and pass it to whichever Action was assigned.
 */
using UnityEngine;
using misaRex;

public class VrQuestItem : MonoBehaviour
{
	[SerializeField]	private UILabel  m_nameLabel;
	public string nameLabel{ set{ m_nameLabel.text = value; }}

	
	[SerializeField]	private UISprite m_iconSprite;
	public string iconSprite{ set{ m_iconSprite.spriteName = value; }}
	
	[SerializeField]	private GameObject m_tracking;
	public bool dispTracking{ set{ m_tracking.SetActive( value ); } }


	[SerializeField]	private UILabel  m_levelLabel;
	public string levelLabel{
		set{
			if( null == value || value.Length == 0)	m_levelLabel.gameObject.SetActive(false);
			else {
				m_levelLabel.gameObject.SetActive(true);
				m_levelLabel.text = value;
			}
		}
	}


	[SerializeField]	private UILabel  m_timeLabel;
	public string timeLabel{
		set{
			if( null == value || value.Length == 0)	m_timeLabel.gameObject.SetActive(false);
			else {
				m_timeLabel.gameObject.SetActive(true);
				m_timeLabel.text = value;
			}
		}
	}

	
	[SerializeField]	private UILabel  m_statusLabel;
	/// <summary>
	/// Besides hiding on empty input, it sizes the label leftward from its text: width = length ×
	/// (spacingX + fontSize) + 24, capped at 160, and the left anchor is set to minus that width.
	/// Example: 5 characters, spacing 0 and font size 20 give 124, so the anchor becomes -124; 8
	/// characters give 184, which is capped to 160.
	/// </summary>
	public string statusLabel{
		set{
			if( null == value || value.Length == 0) {
				m_statusLabel.gameObject.SetActive(false);
			}
			else {
				m_statusLabel.gameObject.SetActive(true);
				m_statusLabel.text = value;
				// 本文の長さがアンカー範囲内に収まるように調整する
				int lbAnchorRight = value.Length * (m_statusLabel.spacingX + m_statusLabel.fontSize)
				+ 24
				;
				if( lbAnchorRight > 160) lbAnchorRight = 160; // 右アンカー位置を超えないようにする
				m_statusLabel.text = value;
				m_statusLabel.leftAnchor.absolute = -lbAnchorRight;
			}
		}
	}
	public void setStatusLabelColor( float r, float g, float b)
	{
		m_statusLabel.color = new Color( r, g, b );
	}


	[SerializeField]	private UISprite  m_warpSprite;
	public System.Action<int> ClickWarpNotice { get; set; }
	/// <summary>
	/// The getter reads activeSelf on the sprite object, so the owner can check afterwards whether
	/// any warp state setter below has shown the button.
	/// </summary>
	public bool dispWarp {
		set{
			m_warpSprite.gameObject.SetActive(value);
		}
		get{
			return( m_warpSprite.gameObject.activeSelf );
		}
	}
	/// <summary>
	/// The assigned value is ignored, and any assignment shows the button. The sprite is also
	/// copied to the UIButton's normalSprite so that the button's normal state uses it too.
	/// </summary>
	public bool dispCompleteWarp {
		set{
			dispWarp = true;
			m_warpSprite.spriteName = "QuestWarpComp";
			UIButton btn = m_warpSprite.gameObject.GetComponent<UIButton>();
			btn.normalSprite = m_warpSprite.spriteName;
			m_warpLabel.color = new Color(0.00f, 0.25f, 0.5f);
		}
	}
	public bool dispReceiveWarp {
		set{
			dispWarp = true;
			m_warpSprite.spriteName = "QuestWarp";
			UIButton btn = m_warpSprite.gameObject.GetComponent<UIButton>();
			btn.normalSprite = m_warpSprite.spriteName;
			m_warpLabel.color = new Color(0.00f, 0.25f, 0.5f);
		}
	}
	public bool dispInvalidWarp {
		set{
			dispWarp = true;
			m_warpSprite.spriteName = "QuestWarpInvalid";
			UIButton btn = m_warpSprite.gameObject.GetComponent<UIButton>();
			btn.normalSprite = m_warpSprite.spriteName;
			m_warpLabel.color = new Color(0.25f, 0.25f, 0.25f);
		}
	}
	[SerializeField]	private UILabel  m_warpLabel;
	/// <summary>
	/// Takes effect only when the label carries a WLUILocaleText; otherwise the value is dropped.
	/// </summary>
	public string warpLabelMessageId {
		set{
			WLUILocaleText localeText = m_warpLabel.gameObject.GetComponent<WLUILocaleText>();
			if(localeText != null) localeText.messageId = value;
		}
	}
	/// <summary>
	/// Does nothing unless a callback is set. The reported index is the ItemIndex of the WLUIVrItem
	/// on this same object.
	/// </summary>
	public void OnClickWarp()
	{
		if( null != ClickWarpNotice )
		{
			WLUIVrItem vrItem = gameObject.GetComponent<WLUIVrItem>();
			ClickWarpNotice.Invoke( vrItem.ItemIndex );
		}
	}

	
	[SerializeField]	private UISprite  m_matchingSprite;
	public System.Action<int> ClickMatchingNotice { get; set; }
	public bool dispMatching {
		set{
			m_matchingSprite.gameObject.SetActive(value);
		}
	}
	/// <summary>
	/// Unlike the warp setters, the matching setters also enable or disable the recruit badge along
	/// with the sprite and the label color.
	/// </summary>
	public bool dispNormalMatching {
		set{
			dispMatching = true;
			m_matchingSprite.spriteName = "QuestMatching";
			UIButton btn = m_matchingSprite.gameObject.GetComponent<UIButton>();
			btn.normalSprite = m_matchingSprite.spriteName;
			m_matchingLabel.color = new Color(0.00f, 0.25f, 0.5f);
			m_matchingBadge.isEnabled = true;
		}
	}
	public bool dispInvalidMatching {
		set{
			dispMatching = true;
			m_matchingSprite.spriteName = "QuestWarpInvalid";
			UIButton btn = m_matchingSprite.gameObject.GetComponent<UIButton>();
			btn.normalSprite = m_matchingSprite.spriteName;
			m_matchingLabel.color = new Color(0.25f, 0.25f, 0.25f);
			m_matchingBadge.isEnabled = false;
		}
	}
	[SerializeField]	private UILabel  m_matchingLabel;
	[SerializeField]	private PartyRecruitBadgeContorl  m_matchingBadge;
	public int matchingBadgeParamId {
		set{
			m_matchingBadge.paramId = value;
		}
		get{
			return( m_matchingBadge.paramId );
		}
	}
	public void OnClickMatching()
	{
		if( null != ClickMatchingNotice )
		{
			WLUIVrItem vrItem = gameObject.GetComponent<WLUIVrItem>();
			ClickMatchingNotice.Invoke( vrItem.ItemIndex );
		}
	}
}
