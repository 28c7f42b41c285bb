/*
 * Fills an item thumbnail: it shows a downloadable icon, a trade mark, a rarity sprite, and the
 * on/off frame for the thumbnail option. setIcon picks the icon number and source id from the item
 * and the game data. SetAddItemIcon and HideMark switch off the marks when the slot is used for
 * another purpose.
 */
using UnityEngine;

public class EquipThumbnail : MonoBehaviour
{	
	[SerializeField]
	private DownloadItemIcon	m_downloadItemIcon;
	
	[SerializeField]
	private GameObject		m_thumbnailOff;
	[SerializeField]
	private GameObject		m_thumbnailOn;
	[SerializeField]
	private GameObject		m_tradeMarkObj;
	
	[SerializeField]
	private UISprite		m_rareMarkSprite;

	public void setIcon(misaRex.ItemDataSet itemDataSet, bool isDressUp)
	{
		misaRex.GameDataSet gameData = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET);
		misaRex.GameOptionDataSet gameOption = (misaRex.GameOptionDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEOPTIONDATASET);
		// A null item only hides the icon. The marks and frames keep whatever state they had
		// before.
		if (itemDataSet == null)
		{
			m_downloadItemIcon.gameObject.SetActive(false);
			return;
		}
		
		m_downloadItemIcon.gameObject.SetActive(true);
		// The mode flag is inverted, so dress-up mode passes false.
		uint itemIconNo = drawLib.DrawItemUtility.getItemIconNo(gameData, itemDataSet, !isDressUp, gameOption.isThumbnail());
		
		m_tradeMarkObj.SetActive(itemDataSet.isPresentable());
		
		string	rareSpriteName = drawLib.DrawItemUtility.getRareSpriteName(itemDataSet.nRareId);
		// An empty rarity sprite name means no rarity mark is shown.
		if (rareSpriteName.Length == 0)
		{
			m_rareMarkSprite.gameObject.SetActive(false);
		}
		else
		{
			m_rareMarkSprite.spriteName = rareSpriteName;
			m_rareMarkSprite.gameObject.SetActive(true);
		}
		
		m_thumbnailOff.SetActive(!gameOption.isThumbnail());
		m_thumbnailOn.SetActive(gameOption.isThumbnail());

		uint itemSrcId = (uint)itemDataSet.getItemSrcId();

		// For icon number 430001, a non-zero dress-up source id replaces the item's own source id
		// when the icon is loaded.
		if (itemIconNo == 430001)
		{
			if (itemDataSet.nDressUpItemSrcId != 0)
			{
				itemSrcId = (uint)itemDataSet.nDressUpItemSrcId;
			}
			
		}
			
		// アイコンは絶対からくるのでPCバージョンも本体のままでＯＫ
		m_downloadItemIcon.SetItemSrcId((int)itemSrcId, gameData.m_myStatus.GetSexBit(), itemDataSet.getEquipLimitSexBit(), (int)itemIconNo);
	}

	public void SetAddItemIcon(bool f)
	{
		// Passing false hides both marks. Passing true leaves them as setIcon set them.
		if (!f)
		{
			m_tradeMarkObj.SetActive (f);
			m_rareMarkSprite.gameObject.SetActive(f);
		}

		m_downloadItemIcon.SetAddItemMode(f);
	}

	public void HideMark()
	{
		m_tradeMarkObj.SetActive (false);
		m_rareMarkSprite.gameObject.SetActive(false);
	}
}
