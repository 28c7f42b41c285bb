/*
 * One footer tab of the quest screen. The status setter swaps the icon and button sprites to match
 * Enable, Disable or Select. The Story tab ignores status changes entirely. A click forwards this
 * tab's index to the adventure note window unless the tab is disabled. On Start the tab picks its
 * language label and shows a badge with the completed book count.
 */
using UnityEngine;
using misaRex;
using miveVan;

public class QuestFooterIcon : MonoBehaviour
{
	[SerializeField]
	private UISprite		m_iconSprite;
	
	[SerializeField]
	private FooterIndex		m_index;

	[SerializeField]
	private UILabel m_badgeLabel;

	/// <summary>
	/// Starts as Enable, the default enum value. The Story tab keeps that value because its setter
	/// returns early.
	/// </summary>
	private Status m_status;
	
	void Start () {
		init();
	}

	public FooterIndex footerId
	{
		get{ return m_index; }
	}

	private string iconSprite
	{
		get{ return m_iconSprite.spriteName; }
		set {
			m_iconSprite.spriteName = value;
			
			UIButton button = m_iconSprite.gameObject.GetComponent<UIButton>();
			button.normalSprite = value;
			
			// This sets Enable, and the status setter then overwrites it with the requested value.
			m_status = Status.Enable;
		}
	}

	public Status status
	{
		get{ return m_status; }
		set{
			if( m_index == FooterIndex.Story )
			{
				return;
			}
			
			switch( value )
			{
				case Status.Enable:		iconSprite = "ItemFooterBase";		break;
				case Status.Disable:	iconSprite = "ItemFooterDisable";	break;
				case Status.Select:		iconSprite = "ItemFooterSelect";	break;
			}
			m_status = value;
		}
	}

	public enum FooterIndex{
		All,
		Story,
		Repeat,
		Marathon,
		Complete,
		Book,
		Tower,
	};
	
	public enum Status{
		Enable,
		Disable,
		Select,
	};

	public void OnClickIcon()
	{
		if( this.status == Status.Disable )
		{
			return;
		}

		GameDataSet gds = (GameDataSet)InstanceManager.getInstance().getInstance( INSTANCEID.GAMEDATASET );
		gds.m_adventureNoteWindow.OnClickFooter( m_index );
	}

	private void init()
	{
		GameDataSet gds = (GameDataSet)InstanceManager.getInstance().getInstance( INSTANCEID.GAMEDATASET );
		if( gds == null ){
			return;
		}

		// The "Label_ja" child is shown only when the locale equals entry 1 of STRING_LANGUAGE.
		// Otherwise "Label_en" is shown.
		if( gds.m_stLocale == PhoneInfo.STRING_LANGUAGE[1] )
		{
			gameObject.transform.FindChild("Label_ja").gameObject.SetActive(true);
			gameObject.transform.FindChild("Label_en").gameObject.SetActive(false);
		}else
		{
			gameObject.transform.FindChild("Label_ja").gameObject.SetActive(false);
			gameObject.transform.FindChild("Label_en").gameObject.SetActive(true);
		}
		
		int num = gds.GetCompleteBookIdList().Count;
		
		// Only the Book tab shows a count badge, and only when at least one book is complete. The
		// badge background grows 11 pixels per extra digit: 5 gives 28, 42 gives 39 and 150 gives
		// 50.
		if( m_index == FooterIndex.Book && m_badgeLabel != null && num > 0 )
		{
			m_badgeLabel.text = string.Empty + num;
			m_badgeLabel.transform.parent.gameObject.SetActive(true);
			
			int width = 28;
			if( num > 9 ){ width += 11; }
			if( num > 99 ){ width += 11; }
			
			m_badgeLabel.transform.parent.gameObject.GetComponent<UISprite>().width = width;
			
		}else if( m_badgeLabel != null )
		{
			m_badgeLabel.transform.parent.gameObject.SetActive(false);
		}
	}
}
