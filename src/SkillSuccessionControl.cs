/*
 * Shows a scrollable list of skills, an info label and an optional dialog. The list is filled by
 * calling reset, then addList for each entry, then updateList; reset is what creates the backing
 * list, so addList depends on it. ResetContents builds only enough row objects to fill the visible
 * area and gives the full count to the wrap content, and OnUpdateItem fills a row from the list by
 * its ItemIndex. Row clicks and the close and back buttons all report through OnClickCallback as a
 * ClickType plus an index.
 */
using System;
using UnityEngine;

public class SkillSuccessionControl : MonoBehaviour
{
	[SerializeField]
	private GameObject m_grid;
	[SerializeField]
	private WLUIVrScrollView m_vrScrollView;
	[SerializeField]
	private WLUIVrWrapContent m_vrWrapContent;
	[SerializeField]
	private GameObject m_scrollBarObj;
	[SerializeField]
	private GameObject m_itemPrefab;
	[SerializeField]
	private UILabel m_infoLabel;
	[SerializeField]
	private GameObject m_loadAnimObj;
	[SerializeField]
	private GameObject m_dialogPrefab;
	[SerializeField]
	private WindowAnimation m_windowAnimation;

	private int m_itemNum;
	private int m_lastItemNum;
	private wrap.Vector m_listData;
	private GameObject m_dialogObj;
	private DialogWindow m_dialogWindow;

	private void Awake()
	{
		loadFlag = false;
	}

	/// <summary>
	/// Rebuilds only when a nonzero item count differs from the count of the last build.
	/// </summary>
	private void Update()
	{
		if (m_itemNum == 0)
		{
			return;
		}
		if (m_lastItemNum != m_itemNum)
		{
			ResetContents();
		}
	}

	public bool loadFlag
	{
		set { m_loadAnimObj.SetActive(value); }
	}

	public WindowAnimation windowAnimation
	{
		get { return m_windowAnimation; }
	}

	/// <summary>
	/// After release the list is null, so reset must run again before addList.
	/// </summary>
	public void release()
	{
		if (m_listData != null)
		{
			m_listData.removeAllElements();
			m_listData = null;
		}
		if (m_dialogObj != null)
		{
			Destroy(m_dialogObj);
			m_dialogObj = null;
		}
	}

	private string infoMessage
	{
		set
		{
			string message = value;
			// Null or empty text shows game message 1447 instead, which is what reset leaves on
			// screen.
			if (message == null || message.Length == 0)
			{
				message = util.Util.getGameMessage(1447).ToString();
			}
			m_infoLabel.text = message;
		}
	}

	public DialogWindow dialogWindow
	{
		get { return m_dialogWindow; }
	}

	/// <summary>
	/// Opens the dialog prefab only once; on failure it logs and leaves dialogWindow unset.
	/// </summary>
	public void loadPrefab()
	{
		if (m_dialogObj == null)
		{
			m_dialogObj = WLUITools.OpenPrefab(gameObject, m_dialogPrefab, true, true, 100);
			if (m_dialogObj == null)
			{
				belmelin.Utilwl3d.log(4, m_dialogPrefab.name + " load error!");
				return;
			}
			m_dialogWindow = m_dialogObj.GetComponent<DialogWindow>();
			m_dialogWindow.fonstSize = 22;
		}
	}

	public void reset()
	{
		if (m_listData == null)
		{
			m_listData = new wrap.Vector();
		}
		m_listData.removeAllElements();
		if (m_vrWrapContent != null)
		{
			m_vrWrapContent.DestroyAllChild();
		}
		m_itemNum = 0;
		m_lastItemNum = 0;
		infoMessage = string.Empty;
	}

	public void addList(misaRex.SkillDataSet skillDataSet, bool equipFlag)
	{
		// A null data set or one with id -1 still adds a row with the ItemData defaults, so row
		// indexes stay in step with the calls.
		ItemData itemData = new ItemData();
		if (skillDataSet != null && skillDataSet.getId() != -1)
		{
			itemData.m_id = skillDataSet.getId();
			itemData.m_skillName = skillDataSet.getName().ToString();
			// Icon ids are 1-based and shifted onto a block starting at 210000: id 5 gives 210004,
			// and 0 or below clamps to 210000.
			int iconIndex = skillDataSet.getIconId() - 1;
			if (iconIndex < 0)
			{
				iconIndex = 0;
			}
			iconIndex = 210000 + iconIndex;
			itemData.m_iconName = GuiImage.getItemIconSpriteName(iconIndex);
			itemData.m_equipFlag = equipFlag;
			itemData.m_info = itemData.m_skillName + "\n" + skillDataSet.getSkillInfo().ToString();
		}
		m_listData.addElement(itemData);
	}

	public void updateList()
	{
		ResetContents();
	}

	private void ResetContents()
	{
		m_itemNum = m_listData.Count;
		if (m_itemNum == 0)
		{
			return;
		}

		m_vrWrapContent.DestroyAllChild();

		// Rows are 86 units tall. With clip height 400 and 10 items the list scrolls (860 > 400),
		// so (400 + 85) / 86 = 5 plus 2 spare rows gives 7. With 3 items it does not scroll, 400 /
		// 86 = 4 is clamped to 3.
		int itemHeight = 86;
		float clipHeight = m_vrScrollView.panel.baseClipRegion.w;
		bool scrollable = m_itemNum * itemHeight > clipHeight;
		int createCount = (int)(clipHeight / itemHeight);
		if (scrollable)
		{
			createCount = (int)((clipHeight + itemHeight - 1f) / itemHeight) + 2;
		}
		if (createCount >= m_itemNum)
		{
			createCount = m_itemNum;
		}

		// Scroll state returns to the top before rows are placed, and dragging is disabled when
		// every item fits.
		m_vrScrollView.panel.clipOffset = new Vector2(0f, 0f);
		m_vrScrollView.gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
		m_vrScrollView.disableDragMove = !scrollable;
		m_vrScrollView.ResetPosition();

		int posY = 0;
		int depth = WLUITools.GetDepth(gameObject) + 10;
		for (int i = 0; i < createCount; i++)
		{
			GameObject item = WLUITools.OpenPrefab(m_grid, m_itemPrefab, false, true, 1);
			item.transform.localPosition = new Vector3(0f, posY, 0f);
			WLUITools.SetDepth(item, depth);
			item.name = "item " + i;

			WLUIVrItem vrItem = item.GetComponent<WLUIVrItem>();
			if (vrItem != null)
			{
				vrItem.ItemIndex = i;

				// Both delegates are bound by method name, so renaming OnUpdateItem or OnClickItem
				// breaks them; each carries its own row object as the parameter.
				EventDelegate updateDelegate = new EventDelegate(this, "OnUpdateItem");
				updateDelegate.parameters[0].obj = item;
				vrItem.onUpdateItem.Add(updateDelegate);

				EventDelegate clickDelegate = new EventDelegate(this, "OnClickItem");
				clickDelegate.parameters[0].obj = item;
				vrItem.onClickItem.Add(clickDelegate);
			}

			OnUpdateItem(item);
			posY -= itemHeight;
		}

		// The wrap content receives the full item count and the index range 0 to m_itemNum - 1,
		// while only createCount row objects exist.
		m_vrWrapContent.itemSize = itemHeight;
		m_vrWrapContent.ItemNum = m_itemNum;
		m_vrWrapContent.maxIndex = m_itemNum - 1;
		m_vrWrapContent.minIndex = 0;
		m_vrWrapContent.ItemTopIndex = 0;
		m_vrWrapContent.ResetScrollBounds();
		m_vrWrapContent.SortBasedOnScrollMovement();
		m_vrScrollView.UpdateScrollbars(true);
		m_vrScrollView.ResetScrollbars(scrollable);
		m_lastItemNum = m_itemNum;
		m_scrollBarObj.SetActive(scrollable);
	}

	private void OnUpdateItem(GameObject obj)
	{
		// Rows without VrSkillSuccessionItem are hidden. The row's ItemIndex selects the entry,
		// and SkillInfoNotice is passed so the row can push that entry's info text into the label.
		VrSkillSuccessionItem skillItem = obj.GetComponent<VrSkillSuccessionItem>();
		if (skillItem == null)
		{
			obj.SetActive(false);
			return;
		}
		WLUIVrItem vrItem = obj.GetComponent<WLUIVrItem>();
		ItemData itemData = (ItemData)m_listData.elementAt(vrItem.ItemIndex);
		skillItem.setItem(itemData, new Action<int>(SkillInfoNotice));
	}

	public void SkillInfoNotice(int index)
	{
		ItemData itemData = (ItemData)m_listData.elementAt(index);
		if (itemData != null)
		{
			infoMessage = itemData.m_info;
		}
	}

	public Action<ClickType, int> OnClickCallback { get; set; }

	private void OnClickItem(GameObject obj)
	{
		WLUIVrItem vrItem = obj.GetComponent<WLUIVrItem>();
		if (OnClickCallback != null)
		{
			OnClickCallback(ClickType.Select, vrItem.ItemIndex);
		}
	}

	public void OnClickClose()
	{
		if (OnClickCallback != null)
		{
			OnClickCallback(ClickType.Close, -1);
		}
	}

	public void OnClickBack()
	{
		if (OnClickCallback != null)
		{
			OnClickCallback(ClickType.Back, -1);
		}
	}

	public class ItemData
	{
		public int m_id;
		public string m_skillName;
		public string m_iconName;
		public bool m_equipFlag;
		public string m_info;

		public ItemData()
		{
			// Defaults describe an empty entry: id -1 and a placeholder name from game message
			// 1431.
			m_id = -1;
			m_skillName = util.Util.getGameMessage(1431).ToString();
			m_iconName = string.Empty;
			m_equipFlag = false;
			m_info = string.Empty;
		}
	}

	/// <summary>
	/// Close and Back are sent with index -1; Select carries the row's ItemIndex.
	/// </summary>
	public enum ClickType
	{
		Close = 0,
		Back = 1,
		Select = 2,
	}
}
