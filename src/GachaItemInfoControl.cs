/*
 * Shows one gacha prize either as status text or as a 3D character preview, and tries the prize on
 * that preview. Init stores the item data and fills the labels; Start then looks up the data set
 * and item gacha manager, attaches the manager's getViewModelMine model to the renderer, restores
 * the view mode and zoom kept in static fields, and equips the item when its category is equip.
 * Equip changes reach m_owner through SendMessage as a pair of equip and release ids, so a prize
 * list can sync its checked state. ResetStaticSetting returns the shared mode and zoom to their
 * defaults.
 */
using UnityEngine;
using System.Collections.Generic;

public class GachaItemInfoControl : MonoBehaviour
{
	public enum ReceiveType
	{
		DERIVERY_BOX,
		BONUS
	}

	public enum ViewMode
	{
		STATUS,
		CHARA3D
	}
	public GameObject m_owner;

	[SerializeField]
	private int m_id;
	[SerializeField]
	private int m_itemSrcId;
	[SerializeField]
	private string m_itemName;
	[SerializeField]
	private string m_description;
	[SerializeField]
	private int m_sexBit;
	[SerializeField]
	private int m_sexLimitBit;
	[SerializeField]
	private int m_iconNo;
	[SerializeField]
	private UILabel m_labelName;
	[SerializeField]
	private UILabel m_labelStatus;
	[SerializeField]
	private GameObject m_statusView;
	[SerializeField]
	private GameObject m_charaView;
	[SerializeField]
	private UIButton m_btnChangeView;
	[SerializeField]
	private UILabel m_labelChangeView;
	[SerializeField]
	private CharaViewControl m_charaViewControl;
	[SerializeField]
	private CharaViewRender m_charaViewRender;
	[SerializeField]
	private bool m_statusOnly;
	[SerializeField]
	private string m_gachaItemId = string.Empty;
	[SerializeField]
	private UISprite m_loadingIndicator;
	[SerializeField]
	private ReceiveType m_receiveType;
	[SerializeField]
	private ViewMode m_viewMode;
	[SerializeField]
	private ralleBex.ItemGachaManager.GachaType m_gachaType = ralleBex.ItemGachaManager.GachaType.NONE;
	[SerializeField]
	private bool m_equipped;

	private misaRex.InstanceManager m_im = misaRex.InstanceManager.getInstance();
	private misaRex.GameDataSet m_iGDS = null;
	private ralleBex.ItemGachaManager m_itemGachaMan = null;

	// Use this for initialization
	void Start()
	{
		// SetupEko must run before Setup, because Setup returns early while m_itemGachaMan is
		// still null.
		SetupEko();
		Setup();
		// ChangeViewMode overwrites ms_lastViewMode, so the saved mode is copied out before
		// forcing STATUS and written back after.
		ViewMode viewMode = ms_lastViewMode;
		ChangeViewMode(ViewMode.STATUS);
		ms_lastViewMode = viewMode;
		ResetCharaViewPosition(ms_lastZoom);

		// This relies on Init having set m_id and m_gachaType first; with m_id 0 ChangeEquip
		// returns at once.
		ChangeEquip(true);
		m_firstRest = true;
	}

	private bool m_firstRest = true;

	// Update is called once per frame
	void Update()
	{
		if(m_loadingIndicator != null)
		{
			bool active = false;
			if(m_charaViewControl != null)
			{
				CharaViewRender render = m_charaViewControl.getCharaViewRender();
				if(render != null)
				{
					if(render.getViewModel() != null)
					{
						// The indicator is on only while a render and view model exist and the
						// model or texture is not yet created; any missing piece turns it off.
						if(render.getViewModel().isModelAndTextureCreated() == false)
						{
							active = true;
						}
					}
				}
			}

			WLUITools.SetObjActive(m_loadingIndicator, active);
		}

		// 一回だけ
		if(m_firstRest == true)
		{
			// Applying the saved mode on the first frame lets it override the STATUS that Start
			// forced.
			ChangeViewMode(ms_lastViewMode);
			m_firstRest = false;
		}
	}

	void OnDisable()
	{
		if(m_charaViewControl != null)
		{
			// Saving the zoom on disable lets the next instance's Start reset the chara view to
			// the same zoom.
			ms_lastZoom = m_charaViewControl.getZoomValue();
		}
	}

	public string GetGachaItemId()
	{
		return m_gachaItemId;
	}

	public string GetItemName()
	{
		return m_itemName;
	}

	public ReceiveType GetReceiveType()
	{
		return m_receiveType;
	}

	/// <summary>
	/// Static, so the chosen mode and zoom carry from one instance to the next until
	/// ResetStaticSetting.
	/// </summary>
	private static ViewMode ms_lastViewMode = ViewMode.STATUS;
	private static float ms_lastZoom = 0.75f;

	public static void ResetStaticSetting()
	{
		ms_lastViewMode = GachaItemInfoControl.ViewMode.STATUS;
		ms_lastZoom = 0.75f;
	}

	public void Init(ReceiveType receiveType, string gachaItemId, string itemName, string description, int id, int itemSrcId, int sexBit, int sexLimitBit, int iconNo, bool statusOnly, ralleBex.ItemGachaManager.GachaType gachaType)
	{
		m_receiveType = receiveType;
		m_gachaType = gachaType;
		if(m_charaViewControl != null)
		{
			m_charaViewControl.SetCharaViewRender(m_charaViewRender);
		}
		m_statusOnly = statusOnly;
		m_gachaItemId = gachaItemId;
		m_id = id;
		m_itemSrcId = itemSrcId;
		m_itemName = itemName;
		m_description = description;
		m_sexBit = sexBit;
		m_sexLimitBit = sexLimitBit;
		m_iconNo = iconNo;
		DownloadItemIcon downloadItemIcon = base.GetComponent<DownloadItemIcon>();
		if(downloadItemIcon != null)
		{
			downloadItemIcon.SetItemSrcId(itemSrcId, sexBit, sexLimitBit, iconNo);
		}

		if(m_labelName != null)
		{
			m_labelName.text = m_itemName;
		}
		if(m_labelStatus != null)
		{
			m_labelStatus.text = m_description;
		}
	}

    public void ChangeViewMode(ViewMode viewMode)
	{
		// A status-only item stays in STATUS whatever mode is requested, and its change button is
		// disabled below.
		if(m_statusOnly == true)
		{
			m_viewMode = ViewMode.STATUS;
		}
		else
		{
			m_viewMode = viewMode;
		}

		WLUITools.SetObjActive(m_statusView, (m_viewMode == ViewMode.STATUS));
		WLUITools.SetObjActive(m_charaView, (m_viewMode == ViewMode.CHARA3D));

		if(m_labelChangeView != null)
		{
			wrap.String nextViewModeStr = new wrap.String();
			// STATUS shows the GACHA_STATUS_CHECK message and CHARA3D the GACHA_CHARA_CHECK
			// message on the button label.
			switch(m_viewMode)
			{
			case ViewMode.STATUS:
				nextViewModeStr = util.Util.getGameMessage(util.MESSAGE_ID.GACHA_STATUS_CHECK);
				break;
			case ViewMode.CHARA3D:
				nextViewModeStr = util.Util.getGameMessage(util.MESSAGE_ID.GACHA_CHARA_CHECK);
				break;
			}
			
			m_labelChangeView.text = nextViewModeStr.ToString();
		}

		if(m_btnChangeView != null)
		{
			m_btnChangeView.isEnabled = !m_statusOnly;
		}

		ms_lastViewMode = m_viewMode;
	}

	public void OnChangeViewMode()
	{
		if(m_statusOnly == true)
		{
			m_viewMode = ViewMode.STATUS;
		}
		else
		{
			// Toggles between the two modes; ChangeViewMode applies the status-only rule again.
			if(m_viewMode == ViewMode.STATUS)
			{
				m_viewMode = ViewMode.CHARA3D;
			}
			else
			{
				m_viewMode = ViewMode.STATUS;
			}
		}

		ChangeViewMode(m_viewMode);
	}

	public void ResetCharaViewPosition(float zoom)
	{
		if(m_charaViewControl != null)
		{
			m_charaViewControl.ResetPosition(zoom);
		}
	}

	public void ResetCharaViewPosition()
	{
		ResetCharaViewPosition(0.75f);
	}

	public void ResetViewMode()
	{
		m_viewMode = ViewMode.STATUS;
		ChangeViewMode(m_viewMode);
	}

	private void Setup()
	{
		if(m_itemGachaMan == null)
		{
			return;
		}

		if(m_itemGachaMan.isCreatedViewModel() == false)
		{
			m_itemGachaMan.createViewModel("DressUpGachaTopContorl.Setup");
		}

		changeViewModelMine();
	}

	private void changeViewModelMine()
	{
	    if (m_itemGachaMan == null)
	    {
	        return;
	    }

		if(m_itemGachaMan.isCreatedViewModel() == false)
		{
		    return;
		}

		// The model is attached only when the renderer holds a different one, so repeated calls do
		// not reattach it.
		if(m_charaViewRender != null && m_charaViewRender.getViewModel() != m_itemGachaMan.getViewModelMine())
		{
			m_charaViewRender.AttachModel(m_itemGachaMan.getViewModelMine());
		}
	}

	private void SetupEko()
	{
		// The lookup runs once; later calls keep the first data set and manager.
		if(m_iGDS == null)
		{
			m_iGDS = (misaRex.GameDataSet)m_im.getInstance(misaRex.INSTANCEID.GAMEDATASET);
			// In the scene named TestDravovia the manager comes from GachaDummyContorl instead of
			// the instance manager.
			if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "TestDravovia")
			{
				m_itemGachaMan = GachaDummyContorl.InstanceItemGachaManager;
			}
			else
			{
				m_itemGachaMan = (ralleBex.ItemGachaManager)m_im.getInstance(misaRex.INSTANCEID.ITEMGACHA_MANAGER);
			}
		}
	}

	private void ChangeEquip(bool equip)
	{
		if(m_id == 0)
		{
			return;
		}

		if(m_itemGachaMan == null)
		{
			return;
		}

		ralleBex.ItemGachaDataSet itemGachaDataSet = m_itemGachaMan.getItemGachaDataSet(m_gachaType);
		if(itemGachaDataSet == null)
		{
			return;
		}

		// The prize is found by m_id, and only items whose category is equip are tried on.
		ralleBex.ItemGachaDataSet.PrizeData prizeData = itemGachaDataSet.findPrizeDataFromPayItemId(m_id);
		if(prizeData == null || prizeData.m_item == null)
		{
			return;
		}

		if(prizeData.m_item.isCategoryEquip() == false)
		{
			return;
		}

		// The returned id is reported as released: with equip true the owner gets (m_id, that id),
		// with equip false it gets (0, m_id); if the call returns 3 for item 5, the pair is (5,
		// 3).
		int releaseId = m_itemGachaMan.changeViewModelMineEquip(m_id, equip, m_gachaType);

		m_equipped = equip;
		if(m_equipped == true)
		{
			SyncPrizeListChecked(m_id, releaseId);
		}
		else
		{
			SyncPrizeListChecked(0, m_id);
		}
	}

	public void ToggleEquip()
	{
		ChangeEquip(!m_equipped);
	}

	public void OnReleaseAllEquip()
	{
		// This clears only the local flag and notifies the owner; no model change is made here.
		m_equipped = false;
		if (this.m_owner != null)
		{
			this.m_owner.SendMessage("OnReleaseAllEquip", SendMessageOptions.DontRequireReceiver);
		}
	}

	private void SyncPrizeListChecked(int equipId, int releaseId)
	{
		if (m_owner != null)
		{
			m_owner.SendMessage("SyncPrizeListChecked", new KeyValuePair<int, int>(equipId, releaseId), SendMessageOptions.DontRequireReceiver);
		}
	}
}
