/*
 * Runs a dress-up equipment window by switching among a top slot view, an item select list, an
 * item info panel, a link-set editor, a storage box list and a character preview, in response to
 * button callbacks. setMode shows and hides these panels and records m_mode, and OnClickBack steps
 * back through the same modes. Update drives a small scene machine: Communication waits for the
 * shared GameDataSet flag m_dressupApiCommunication to clear, then shows an error code or goes
 * back to Normal. Dialog waits for the help window to close. The item lookups read the dress-up
 * link storage box list from the sync item manager.
 */
using System;
using System.Collections.Generic;
using misaRex;
using UnityEngine;
using util;
using belmelin;

public class EquipDressupWindowControl : MonoBehaviour
{
	[SerializeField]
	private EquipTopControl m_equipTopControl;

	[SerializeField]
	private EquipSelectControl m_equipSelectControl;

	[SerializeField]
	private EquipInfoControl m_equipInfoControl;

	[SerializeField]
	private EquipLinkSetEditControl m_equipLinkSetEditControl;

	[SerializeField]
	private EquipDBoxListControl m_equipDBoxListControl;

	[SerializeField]
	private GameObject m_windowObj;

	[SerializeField]
	private GameObject m_charaRenderPrefab;

	[SerializeField]
	private GameObject m_dialogPrefab;

	[SerializeField]
	private GameObject m_communication;

	[SerializeField]
	private GameObject m_errorDialog;

	[SerializeField]
	private UILabel m_errorCodeLabel;

	[SerializeField]
	private CommonHelpWindowControl m_helpWindowControl;

	private GameObject m_dialogObj;

	private DialogWindow m_dialogWindow;

	private GameObject m_charaRenderObj;

	private CharaRenderWindow m_charaRenderWindow;

	public EquipDressupWindowControl.Mode m_mode;

	private EquipDressupWindowControl.SendType m_sendType;

	private Transform m_uiRoot;

	private EquipDressupWindowControl.Scene m_scene;

	private GameDataSet m_gds;

	public int m_dressupSlotId;

	public ItemDataSet m_selectedMainItem;

	public ItemDataSet m_selectedSubItem;

	public bool m_setLinkMode;

	public bool m_selectItemIsMain;

	public bool m_selectItemIsAdd;

	public int m_attachSlot;

	public Dictionary<int, ItemDataSet> m_linkSubList = new Dictionary<int, ItemDataSet>();

	/// <summary>
	/// Stretches the communication overlay and the error dialog over UI Root using relative anchors
	/// from 0 to 1. It then shows the name of the current link set. An empty name falls back to
	/// "Set " plus the id, so id 2 gives "Set 2", and an id missing from the name list gives "no
	/// name".
	/// </summary>
	private void Start()
	{
		m_gds = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
		m_uiRoot = GameObject.Find("UI Root").transform;
		UIWidget component = m_communication.GetComponent<UIWidget>();
		component.SetAnchor(m_uiRoot.gameObject, 0f, 0f, 1f, 1f);
		component = m_errorDialog.GetComponent<UIWidget>();
		component.SetAnchor(m_uiRoot.gameObject, 0f, 0f, 1f, 1f);
		if (m_gds.m_dressupSlotNameList.ContainsKey(m_gds.m_myStatus.GetLinkSetId()))
		{
			string text = m_gds.m_dressupSlotNameList[m_gds.m_myStatus.GetLinkSetId()];
			if (text.Length == 0)
			{
				text = "Set " + m_gds.m_myStatus.GetLinkSetId();
			}
			m_equipTopControl.SetCurrentSlotName(text);
		}
		else
		{
			m_equipTopControl.SetCurrentSlotName("no name");
		}
		m_scene = EquipDressupWindowControl.Scene.Normal;
	}

	/// <summary>
	/// Polls the scene machine once per frame. The Normal scene does nothing.
	/// </summary>
	private void Update()
	{
		switch (m_scene)
		{
		case EquipDressupWindowControl.Scene.Normal:
			break;
		// The overlay stays up while the shared flag is set. Once it clears, a negative result
		// such as -3 shows "code:-3" and moves to Dialog. Any other result goes back to Normal,
		// and a ChangeSlot send also re-runs changeJob on the selected job.
		case EquipDressupWindowControl.Scene.Communication:
			if (!m_gds.m_dressupApiCommunication)
			{
				m_communication.SetActive(false);
				if (m_gds.m_dressupApiResult < 0)
				{
					m_errorDialog.SetActive(true);
					m_errorCodeLabel.text = "code:" + m_gds.m_dressupApiResult;
					m_scene = EquipDressupWindowControl.Scene.Dialog;
				}
				else
				{
					m_scene = EquipDressupWindowControl.Scene.Normal;
					if (m_sendType == EquipDressupWindowControl.SendType.ChangeSlot)
					{
						m_equipTopControl.changeJob(m_equipTopControl.getSelectJob(), true);
					}
				}
			}
			break;
		// Leaves Dialog only when the help window exists, is active and reports IsClose.
		case EquipDressupWindowControl.Scene.Dialog:
			if (m_helpWindowControl != null && m_helpWindowControl.gameObject.activeSelf && m_helpWindowControl.IsClose)
			{
				m_helpWindowControl.gameObject.SetActive(false);
				m_scene = EquipDressupWindowControl.Scene.Normal;
			}
			break;
		}
	}

	/// <summary>
	/// Releases the render window and destroys the dialog object. Only the dialog reference is
	/// cleared here, so the next initialize reopens the dialog prefab but reuses the render object.
	/// </summary>
	public void release()
	{
		if (m_charaRenderWindow != null)
		{
			m_charaRenderWindow.release();
		}
		if (m_dialogObj != null)
		{
			UnityEngine.Object.Destroy(m_dialogObj);
			m_dialogObj = null;
		}
	}

	/// <summary>
	/// Clears the slot item children, then opens the dialog and render prefabs. The null checks
	/// mean repeated calls open each prefab at most once. It reads the link set id for the current
	/// class and resets to Top mode.
	/// </summary>
	public void initialize()
	{
		m_helpWindowControl.gameObject.SetActive(false);
		NGUITools.DestroyChildren(m_equipTopControl.RootDressupSlotItem);
		if (m_dialogObj == null)
		{
			m_dialogObj = WLUITools.OpenPrefab(base.gameObject, m_dialogPrefab, true, true, 100);
			if (m_dialogObj != null)
			{
				m_dialogWindow = m_dialogObj.GetComponent<DialogWindow>();
			}
			else
			{
				Utilwl3d.log(4, m_dialogPrefab.name + " load error!");
			}
		}
		if (m_charaRenderObj == null)
		{
			m_charaRenderObj = WLUITools.OpenPrefab(base.gameObject, m_charaRenderPrefab, true, true, 80);
			if (m_charaRenderObj != null)
			{
				m_charaRenderWindow = m_charaRenderObj.GetComponent<CharaRenderWindow>();
				m_charaRenderWindow.initialize(0f);
				// The preview is scaled to 85 percent and placed at (438, 168) relative to the
				// window. It stays hidden until Info mode enables it.
				m_charaRenderWindow.gameObject.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
				m_charaRenderWindow.setPostion(m_windowObj, 438, 168);
				charaRenderWindow.dispEnable = false;
			}
			else
			{
				Utilwl3d.log(4, m_charaRenderPrefab.name + " load error!");
			}
		}
		m_gds = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
		m_dressupSlotId = m_gds.m_myStatus.GetLinkSetId(m_gds.m_myClass);
		setMode(EquipDressupWindowControl.Mode.Top, true);
	}

	public DialogWindow dialogWindow
	{
		get
		{
			return m_dialogWindow;
		}
	}

	public CharaRenderWindow charaRenderWindow
	{
		get
		{
			return m_charaRenderWindow;
		}
	}

	/// <summary>
	/// Leaving Top disables the job icon scroll view. m_mode is assigned last so this check
	/// compares against the old mode. Each case activates its own panel and hides some of the
	/// others. When isReset is true the target panel is re-initialized; when it is false the panel
	/// keeps its contents, and Top instead re-applies its current sub mode. Not every case touches
	/// every panel: Top leaves the preview as it was, and Select and Info leave the box list as it
	/// was.
	/// </summary>
	private void setMode(EquipDressupWindowControl.Mode mode, bool isReset)
	{
		if (m_mode == EquipDressupWindowControl.Mode.Top && m_mode != mode)
		{
			m_equipTopControl.DisableJobIconScrollView();
		}
		switch (mode)
		{
		case EquipDressupWindowControl.Mode.Top:
			m_equipLinkSetEditControl.gameObject.SetActive(false);
			m_equipTopControl.disp = true;
			if (isReset)
			{
				m_equipTopControl.initialize();
			}
			else
			{
				m_equipTopControl.setMode(m_equipTopControl.getMode(), true);
			}
			m_equipSelectControl.gameObject.SetActive(false);
			m_equipInfoControl.gameObject.SetActive(false);
			m_equipDBoxListControl.gameObject.SetActive(false);
			break;
		case EquipDressupWindowControl.Mode.Select:
			m_equipLinkSetEditControl.gameObject.SetActive(false);
			m_equipSelectControl.gameObject.SetActive(true);
			if (isReset)
			{
				m_equipSelectControl.initialize();
			}
			charaRenderWindow.dispEnable = false;
			m_equipTopControl.disp = false;
			m_equipInfoControl.gameObject.SetActive(false);
			break;
		case EquipDressupWindowControl.Mode.Info:
			m_equipLinkSetEditControl.gameObject.SetActive(false);
			m_equipInfoControl.gameObject.SetActive(true);
			charaRenderWindow.dispEnable = true;
			m_equipTopControl.disp = false;
			m_equipSelectControl.gameObject.SetActive(false);
			break;
		case EquipDressupWindowControl.Mode.SetLink:
			charaRenderWindow.dispEnable = false;
			m_equipTopControl.disp = false;
			m_equipInfoControl.gameObject.SetActive(false);
			m_equipLinkSetEditControl.gameObject.SetActive(true);
			m_equipSelectControl.gameObject.SetActive(false);
			break;
		case EquipDressupWindowControl.Mode.DBox:
			charaRenderWindow.dispEnable = false;
			m_equipTopControl.disp = false;
			m_equipInfoControl.gameObject.SetActive(false);
			m_equipSelectControl.gameObject.SetActive(false);
			m_equipDBoxListControl.gameObject.SetActive(true);
			if (isReset)
			{
				m_equipDBoxListControl.initialize();
				m_equipDBoxListControl.makeList();
			}
			break;
		}
		m_mode = mode;
	}

	public void OnClickChangeMode()
	{
		m_gds.m_ItemWindow.ChangeEquipMode(1);
	}

	/// <summary>
	/// Walks the mode graph backwards without resetting panel contents. Top closes the item window
	/// layer and asks to return to the menu. Info goes back to SetLink or Select depending on
	/// m_setLinkMode.
	/// </summary>
	public void OnClickBack()
	{
		switch (m_mode)
		{
		case EquipDressupWindowControl.Mode.Top:
			m_gds.m_ItemWindow.m_isReturnMenu = true;
			m_gds.m_ItemWindow.closeLayer();
			break;
		case EquipDressupWindowControl.Mode.Select:
			setMode(EquipDressupWindowControl.Mode.SetLink, false);
			break;
		case EquipDressupWindowControl.Mode.Info:
			if (m_setLinkMode)
			{
				setMode(EquipDressupWindowControl.Mode.SetLink, false);
			}
			else
			{
				setMode(EquipDressupWindowControl.Mode.Select, false);
			}
			break;
		case EquipDressupWindowControl.Mode.SetLink:
			setMode(EquipDressupWindowControl.Mode.Top, false);
			break;
		case EquipDressupWindowControl.Mode.DBox:
			setMode(EquipDressupWindowControl.Mode.Top, false);
			break;
		}
	}

	/// <summary>
	/// Closes the layer without returning to the menu and resets the simple item window's return
	/// work first.
	/// </summary>
	public void OnClickClose()
	{
		m_gds.m_ItemWindow.m_isReturnMenu = false;
		m_gds.m_itemSimpleWindow.resetReturnWork();
		m_gds.m_ItemWindow.closeLayer();
	}

	/// <summary>
	/// Refreshes m_dressupSlotId from the selected job's link set id before acting. From Top, it
	/// remembers the main item and slot and opens the link-set editor. From SetLink, it opens the
	/// select list for the main slot, where a null item means adding rather than replacing. Taps in
	/// other modes only refresh the id.
	/// </summary>
	public void OnClickTop(int slot, ItemDataSet itemDataSet)
	{
		m_dressupSlotId = m_gds.m_myStatus.m_jobLinkSetId[m_equipTopControl.getSelectJob()];
		switch (m_mode)
		{
		case EquipDressupWindowControl.Mode.Top:
			m_selectedMainItem = itemDataSet;
			m_attachSlot = slot;
			setMode(EquipDressupWindowControl.Mode.SetLink, true);
			m_equipLinkSetEditControl.makeList(itemDataSet, slot);
			break;
		case EquipDressupWindowControl.Mode.SetLink:
			m_selectItemIsMain = true;
			m_selectItemIsAdd = (itemDataSet == null);
			m_selectedMainItem = itemDataSet;
			setMode(EquipDressupWindowControl.Mode.Select, true);
			m_equipSelectControl.makeList(m_equipTopControl.getSelectJob(), slot, itemDataSet, m_equipTopControl.isDressUp);
			break;
		}
	}

	public void OnClickSelect(int slot, ItemDataSet baseItem, ItemDataSet changeItem)
	{
		setMode(EquipDressupWindowControl.Mode.Info, true);
		m_equipInfoControl.makeInfo(m_equipTopControl.getSelectJob(), slot, baseItem, changeItem, m_equipTopControl.isDressUp);
	}

	/// <summary>
	/// Looks up the sub item by id in the box list, and a miss switches to add mode with a null
	/// item. The slot comes from ITEM_EQUIP_SLOT_TBL at the top panel's SelectedAttachIndex, and
	/// the dress-up flag is always passed as true.
	/// </summary>
	public void OnClickSub(long itemId)
	{
		List<ItemDataSet> dressupBoxItemList = GetDressupBoxItemList();
		ItemDataSet itemDataSet = null;
		foreach (ItemDataSet current in dressupBoxItemList)
		{
			if (current.getItemId() == itemId)
			{
				itemDataSet = current;
				break;
			}
		}
		m_selectItemIsMain = false;
		m_selectItemIsAdd = (itemDataSet == null);
		m_selectedSubItem = itemDataSet;
		setMode(EquipDressupWindowControl.Mode.Select, true);
		m_equipSelectControl.makeList(m_equipTopControl.getSelectJob(), m_gds.ITEM_EQUIP_SLOT_TBL[m_equipTopControl.SelectedAttachIndex], itemDataSet, true);
	}

	/// <summary>
	/// If the main item was removed, it returns to a fresh Top. Otherwise it re-finds the main item
	/// in the box so the editor shows current data. An item matches when its main link equip point
	/// for the current slot id, minus 100, equals m_attachSlot: point 103 matches slot 3, and 0
	/// means not linked. With no match, the previous reference is kept.
	/// </summary>
	public void OnCloseInfo()
	{
		if (m_selectItemIsMain && m_equipInfoControl.IsRemove)
		{
			m_equipTopControl.UpdateEquipList();
			setMode(EquipDressupWindowControl.Mode.Top, true);
		}
		else
		{
			m_equipTopControl.UpdateEquipList();
			if (m_selectedMainItem != null)
			{
				List<ItemDataSet> dressupBoxItemList = GetDressupBoxItemList();
				foreach (ItemDataSet current in dressupBoxItemList)
				{
					if (current != null)
					{
						int mainLinkEquipPoint = current.getMainLinkEquipPoint(m_dressupSlotId);
						if (mainLinkEquipPoint != 0)
						{
							mainLinkEquipPoint -= 100;
							if (mainLinkEquipPoint == m_attachSlot)
							{
								m_selectedMainItem = current;
								break;
							}
						}
					}
				}
			}
			setMode(EquipDressupWindowControl.Mode.SetLink, true);
			m_equipLinkSetEditControl.makeList(m_selectedMainItem, m_attachSlot);
		}
	}

	public void OnClickDBox()
	{
		// Uses the selected job's link set id, as OnClickTop does, before opening the box list.
		m_dressupSlotId = m_gds.m_myStatus.m_jobLinkSetId[m_equipTopControl.getSelectJob()];
		setMode(EquipDressupWindowControl.Mode.DBox, true);
	}

	/// <summary>
	/// Command results and sync notices all go to the info panel, which performs the item commands.
	/// </summary>
	public void recvItemCommandResult(int itemCommand, CItemWindow.ItemCommandResult result)
	{
		m_equipInfoControl.recvItemCommandResult(itemCommand, result);
	}

	public void recvDressUpLinkCommandResult(int result)
	{
		m_equipInfoControl.recvDressUpLinkCommandResult(result);
	}

	public void syncItemListNotify()
	{
		m_equipInfoControl.syncItemListNotify();
	}

	/// <summary>
	/// Sets the shared flag and enters Communication, so Update shows the overlay until other code
	/// clears the flag. The send type is remembered because only ChangeSlot triggers a job refresh
	/// after success.
	/// </summary>
	public void ShowCommunication(EquipDressupWindowControl.SendType tp)
	{
		m_sendType = tp;
		m_gds.m_dressupApiCommunication = true;
		m_communication.SetActive(true);
		m_scene = EquipDressupWindowControl.Scene.Communication;
	}

	/// <summary>
	/// Dismissing the error dialog closes the whole window rather than returning to Normal.
	/// </summary>
	public void TapCloseErrorDialog()
	{
		OnClickClose();
	}

	/// <summary>
	/// Resolves m_gds on demand because this can run before Start. It copies only non-null entries
	/// into a new list, so callers get an empty list, never null, when the box has no items.
	/// </summary>
	public List<ItemDataSet> GetDressupBoxItemList()
	{
		List<ItemDataSet> list = new List<ItemDataSet>();
		if (m_gds == null)
		{
			m_gds = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
		}
		SyncItemDataList syncItemDataList = m_gds.m_syncItemManager.getSyncItemDataList(SyncItemManager.ItemListType.ITEM_LIST_STORAGEBOXDRESSUPLINK);
		if (syncItemDataList != null && syncItemDataList.getItemListNum() != 0)
		{
			for (int i = 0; i < syncItemDataList.getItemListNum(); i++)
			{
				ItemDataSet itemDataSet = syncItemDataList.getItemDataSet(i);
				if (itemDataSet != null)
				{
					list.Add(itemDataSet);
				}
			}
		}
		return list;
	}

	/// <summary>
	/// Returns the first box item with the given id, or null.
	/// </summary>
	public ItemDataSet GetDressupItemOnefromBox(long itemId)
	{
		ItemDataSet result = null;
		List<ItemDataSet> dressupBoxItemList = GetDressupBoxItemList();
		foreach (ItemDataSet current in dressupBoxItemList)
		{
			if (current.getItemId() == itemId)
			{
				result = current;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Searches the merged array built from the item list and the dress-up link items, returning
	/// the first id match or null.
	/// </summary>
	public ItemDataSet GetDressupItemFromAll(long itemId)
	{
		ItemDataSet result = null;
		ItemDataSet[] array = m_gds.mergeDressUpLinkItemDataSet(m_gds.m_itemList);
		ItemDataSet[] array2 = array;
		foreach (ItemDataSet itemDataSet in array2)
		{
			if (itemDataSet.getItemId() == itemId)
			{
				result = itemDataSet;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Opens the help window with three game messages and enters Dialog, so Update hides the window
	/// once it reports closed.
	/// </summary>
	public void TapHelpButton()
	{
		if (m_helpWindowControl != null)
		{
			m_helpWindowControl.gameObject.SetActive(true);
			m_helpWindowControl.Open(util.Util.getGameMessage(2667).ToString(), util.Util.getGameMessage(2585).ToString(), util.Util.getGameMessage(2586).ToString(), CommonHelpWindowControl.Transition.VScale, true);
			m_scene = EquipDressupWindowControl.Scene.Dialog;
		}
	}

	/// <summary>
	/// Each mode names the panel that setMode makes active. The values are compared in setMode and
	/// OnClickBack.
	/// </summary>
	public enum Mode
	{
		Top = 0,
		Select = 1,
		Info = 2,
		SetLink = 3,
		DBox = 4
	}

	private enum Scene
	{
		Normal = 0,
		Communication = 1,
		Dialog = 2
	}

	/// <summary>
	/// Only ChangeSlot gets special handling after a successful send.
	/// </summary>
	public enum SendType
	{
		ChangeSlotName = 0,
		ChangeSlot = 1,
		Other = 99
	}
}
