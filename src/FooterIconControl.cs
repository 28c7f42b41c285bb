/*
 * Controls one footer icon: its sprite and label, the enabled state of its button, and its badges.
 * Each flag badge setter returns early if the badge already matches; otherwise it hides every
 * badge, number badges included, before applying the flag. So the flag badges replace one another.
 * An alert badge switches itself off ten seconds after it is turned on, timed in Update. A click
 * with an index set is passed to the listener, which FooterControl.setItem assigns.
 */
using UnityEngine;


public class FooterIconControl : MonoBehaviour , FooterIconClickListener
{
	[SerializeField]
	private UISprite m_iconSprite;

	[SerializeField]
	private UILabel m_iconLabel;

	[SerializeField]
	private GameObject m_badgeNew;

	[SerializeField]
	private GameObject m_badgeAlert;

	[SerializeField]
	private GameObject m_badgeEvent;

	[SerializeField]
	private GameObject m_badgeFever;

	[SerializeField]
	private GameObject m_badgeUpdate;

	[SerializeField]
	private UILabel m_badgeNumber1Label;

	[SerializeField]
	private UILabel m_badgeNumber2Label;

	private FooterIconClickListener m_listener;
	
    [SerializeField]
	private int m_index = -1;

	/// <summary>
	/// -1 means no alert countdown is running; setBadgeAlert(true) starts it at 0.
	/// </summary>
	private float m_animTimer = -1;

	void Awake()
	{
        m_animTimer = -1;
	}

	void Update()
	{
        // The timer only advances while the alert badge is visible. An alert hidden by another
        // badge leaves its timer stopped where it was.
        if( m_badgeAlert.activeSelf )
        {
	        if( m_animTimer >= 0 )
	        {
		        m_animTimer += Time.deltaTime;
		        if( m_animTimer > 10f )
		        {
			        m_animTimer = -1;
			        setBadgeAlert( false );
		        }
	        }
        }
	}

	public void setItem( string spriteName, string label, int spacingX )
	{
		m_iconSprite.spriteName = spriteName;
		m_iconLabel.text        = label;
		m_iconLabel.spacingX    = spacingX;

		UIButton btn = m_iconSprite.gameObject.GetComponent<UIButton>();
		// The button's normal sprite is changed too, so the button shows this sprite in its normal
		// state.
		btn.normalSprite = spriteName;
	}

	public void setDisp( bool flag )
	{
		if( this.gameObject.activeSelf != flag )
		{
			this.gameObject.SetActive( flag );
		}
	}

	public void setEnable( bool enable )
	{
		UIButton btn = m_iconSprite.gameObject.GetComponent<UIButton>();
		if( btn.isEnabled != enable )
		{
			btn.isEnabled = enable;
		}
		if( !enable )
		{
			// Disabling the button also hides the whole badge group, reached as the parent of the
			// new badge.
			m_badgeNew.transform.parent.gameObject.SetActive( false );
		}
		else
		{
			m_badgeNew.transform.parent.gameObject.SetActive( true );
		}
	}

	public void setBadgeHidden()
	{
		m_badgeNew.SetActive( false );
		m_badgeAlert.SetActive( false );
		m_badgeEvent.SetActive( false );
		m_badgeFever.SetActive( false );
		m_badgeUpdate.SetActive( false );
		m_badgeNumber1Label.transform.parent.gameObject.SetActive( false );
		m_badgeNumber2Label.transform.parent.gameObject.SetActive( false );
	}

	public void setBadgeNew( bool flag )
	{
		// Setting false on a badge that is already hidden does nothing, while setting false on a
		// shown badge hides all badges.
		if( m_badgeNew.activeSelf == flag )
		{
			return;
		}
		setBadgeHidden();

		m_badgeNew.SetActive( flag );
	}

	public void setBadgeAlert( bool flag )
	{
		if( m_badgeAlert.activeSelf == flag )
		{
			return;
		}
		setBadgeHidden();

		m_badgeAlert.SetActive( flag );
		if( flag )
		{
			m_animTimer = 0f;
		}
	}
	public void setBadgeEvent( bool flag )
	{
		if( m_badgeEvent.activeSelf == flag )
		{
			return;
		}
		setBadgeHidden();

		m_badgeEvent.SetActive( flag );
	}

	public void setBadgeFever( bool flag )
	{
		if( m_badgeFever.activeSelf == flag )
		{
			return;
		}
		setBadgeHidden();

		m_badgeFever.SetActive( flag );
	}

	public void setBadgeUpdate( bool flag )
	{
		if( m_badgeUpdate.activeSelf == flag )
		{
			return;
		}
		setBadgeHidden();

		m_badgeUpdate.SetActive( flag );
	}

	public void setBadgeNumber( int num )
	{
		if( num <= 0 )
		{
			m_badgeNumber1Label.transform.parent.gameObject.SetActive( false );
			m_badgeNumber2Label.transform.parent.gameObject.SetActive( false );
			return;
		}

		// Single digits use the first label and 10 or more use the second, so 7 shows on label 1
		// and 12 on label 2. Zero or less hides both.
		if( num >= 10 )
		{
			m_badgeNumber2Label.text = num.ToString();
			m_badgeNumber1Label.transform.parent.gameObject.SetActive( false );
			m_badgeNumber2Label.transform.parent.gameObject.SetActive( true );
		}
		else
		{
			m_badgeNumber1Label.text = num.ToString();
			m_badgeNumber1Label.transform.parent.gameObject.SetActive( true );
			m_badgeNumber2Label.transform.parent.gameObject.SetActive( false );
		}
	}

	public void OnClick()
	{
		if( m_index == -1 )
		{
			return;
		}
		OnClickIcon( m_index );
	}

	/// <summary>
	/// listener.
	/// </summary>
	public FooterIconClickListener listener
	{
		get {
            return m_listener;
        }
        set {
            m_listener = value;
        }
	}

	public void OnClickIcon( int index )
	{
		if( m_listener != null )
		{
			m_listener.OnClickIcon( index );
		}
	}
}
