/*
 * Shows at most one badge sprite from a fixed set, including one- and two-digit number badges with
 * a label, and greys every badge when disabled. SetBadge(Badge) records the badge and passes true
 * to SetObjActive only for the matching sprite; SetBadge(int) picks NUMBER1 or NUMBER2 from the
 * count and skips repeat updates. Start sets OFF, so a badge set before Start runs is replaced.
 */
using UnityEngine;

public class GachaMenuIconBadge : MonoBehaviour
{
	public enum Badge
	{
		OFF,
		NEW,
		ALERT,
		EVENT,
		FEVER,
		UPDATE,
		FREE,
		FREE_JP,
		FREE_ONE,
		FREE_ONE_JP,
		NUMBER1,
		NUMBER2,
		HALF_SALE,
	}
	[SerializeField]
	private UISprite m_badgeNew;
	[SerializeField]
	private UISprite m_badgeAlert;
	[SerializeField]
	private UISprite m_badgeEvent;
	[SerializeField]
	private UISprite m_badgeFever;
	[SerializeField]
	private UISprite m_badgeUpdate;
	[SerializeField]
	private UISprite m_badgeFree;
	[SerializeField]
	private UISprite m_badgeFreeJp;
	[SerializeField]
	private UISprite m_badgeFreeOne;
	[SerializeField]
	private UISprite m_badgeFreeOneJp;
	[SerializeField]
	private UISprite m_badgeHalfSale;
	[SerializeField]
	private UISprite m_badgeNumber1;
	[SerializeField]
	private UILabel m_badgeNumber1Label;
	[SerializeField]
	private UISprite m_badgeNumber2;
	[SerializeField]
	private UILabel m_badgeNumber2Label;
	[SerializeField]
	private Badge m_badge;
	[SerializeField]
	private int m_number;

	private bool m_isEnabled = true;
	/// <summary>
	/// Enabled badges use m_normalColor and disabled ones m_disabledColor; the isEnabled setter
	/// recolors every sprite and both number labels.
	/// </summary>
	public Color m_normalColor = new Color(1, 1, 1);
	public Color m_disabledColor = new Color(0.5f, 0.5f, 0.5f);

	public bool isEnabled
	{
		get { return m_isEnabled; }
		set
		{
			m_isEnabled = value;
			this.SetBadgeColor(m_isEnabled ? m_normalColor : m_disabledColor);
		}
	}

	void Start()
	{
		SetBadge(Badge.OFF);
	}

	private void SetBadgeActive(Badge badge)
	{
		WLUITools.SetObjActive(m_badgeNew, (badge == Badge.NEW));
		WLUITools.SetObjActive(m_badgeAlert, (badge == Badge.ALERT));
		WLUITools.SetObjActive(m_badgeEvent, (badge == Badge.EVENT));
		WLUITools.SetObjActive(m_badgeFever, (badge == Badge.FEVER));
		WLUITools.SetObjActive(m_badgeUpdate, (badge == Badge.UPDATE));
		WLUITools.SetObjActive(m_badgeFree, (badge == Badge.FREE));
		WLUITools.SetObjActive(m_badgeFreeJp, (badge == Badge.FREE_JP));
		WLUITools.SetObjActive(m_badgeFreeOne, (badge == Badge.FREE_ONE));
		WLUITools.SetObjActive(m_badgeFreeOneJp, (badge == Badge.FREE_ONE_JP));
		WLUITools.SetObjActive(m_badgeHalfSale, (badge == Badge.HALF_SALE));
		WLUITools.SetObjActive(m_badgeNumber1, (badge == Badge.NUMBER1));
		WLUITools.SetObjActive(m_badgeNumber2, (badge == Badge.NUMBER2));
	}

	public void SetBadge(int number)
	{
		// Zero or negative counts turn every badge off; the number is stored as given.
		if(number <= 0)
		{
			m_number = number;
			SetBadge(Badge.OFF);
			return;
		}

		Badge badge = Badge.OFF;
		// Counts 1 to 9 use NUMBER1 and 10 or more use NUMBER2, with 100 and up shown as 99; 7
		// gives NUMBER1 "7" and 150 gives NUMBER2 "99".
		if(10 <= number)
		{
			badge = Badge.NUMBER2;
			if(100 <= number)
			{
				number = 99;//数表示側で対応予定だが保険でここで対応。
			}
		}
		else
		{
			badge = Badge.NUMBER1;
		}

		// The badge is refreshed only when the clamped number changed or the badge is OFF; 150
		// then 120 both clamp to 99, so the second call changes nothing.
		if(m_number != number || m_badge == Badge.OFF)
		{
			m_number = number;
			SetBadge(badge);
		}
	}

	public void SetBadge(Badge badge)
	{
		m_badge = badge;
		switch(m_badge)
		{
		default:
			SetBadgeActive(m_badge);
			break;
		case Badge.NUMBER1:
		case Badge.NUMBER2:
			SetBadgeActive(m_badge);
			UILabel label = null;
			// NUMBER2 writes to its own label and NUMBER1 to the other, and the text is assigned
			// only when it differs.
			if(m_badge == Badge.NUMBER2)
			{
				label = m_badgeNumber2Label;
			}
			else
			{
				label = m_badgeNumber1Label;
			}
			if(label != null)
			{
				string text = "" + m_number;
				if(label.text != text)
				{
					label.text = text;
				}
			}
			break;
		}
	}

	private void SetSpriteColor(UISprite spr, Color color)
	{
		if(spr != null)
			spr.color = color;
	}
	private void SetLabelColor(UILabel label, Color color)
	{
		if(label != null)
			label.color = color;
	}
	public void SetBadgeColor(Color color)
	{
		this.SetSpriteColor(m_badgeNew, color);
		this.SetSpriteColor(m_badgeAlert, color);
		this.SetSpriteColor(m_badgeEvent, color);
		this.SetSpriteColor(m_badgeFever, color);
		this.SetSpriteColor(m_badgeUpdate, color);
		this.SetSpriteColor(m_badgeFree, color);
		this.SetSpriteColor(m_badgeFreeJp, color);
		this.SetSpriteColor(m_badgeFreeOne, color);
		this.SetSpriteColor(m_badgeFreeOneJp, color);
		this.SetSpriteColor(m_badgeHalfSale, color);
		this.SetSpriteColor(m_badgeNumber1, color);
		this.SetSpriteColor(m_badgeNumber2, color);
		this.SetLabelColor(m_badgeNumber1Label, color);
		this.SetLabelColor(m_badgeNumber2Label, color);
	}
}
