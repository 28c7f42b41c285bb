/*
 * Shows the potential skill list in a recycling scroll view. addItem stores the data, and
 * ResetContents builds only as many cells as the visible area needs. The wrap content then reuses
 * those cells across all indices, with OnUpdateItem filling each one from m_listData. Update
 * rebuilds when the stored item count differs from the last built one, and for two frames after a
 * rebuild it refreshes the scrollbars.
 */
using misaRex;
using UnityEngine;

/// <summary>
/// プレイヤーステータス ポテンシャルリスト
/// </summary>
public class PlayerStatusPotentialControl : MonoBehaviour
{
	[SerializeField]
	private GameObject m_grid;
	[SerializeField]
	private GameObject m_itemPrefab;
	[SerializeField]
	private WLUIVrScrollView m_vrScrollView;
	[SerializeField]
	private WLUIVrWrapContent m_vrWrapContent;

	private PlayerDataSet.PotentialSkillData[] m_listData;
	private int m_itemNum = 0;
	/// <summary>
	/// Item count the current cells were built for; Update rebuilds when it differs from m_itemNum.
	/// Both start at 0, so nothing is built before addItem supplies data.
	/// </summary>
	private int m_lastItemNum = 0;
	/// <summary>
	/// Frames left in which Update refreshes the scrollbars; each rebuild sets it to 2.
	/// </summary>
	private int m_updateCount = 0;

	public bool disp { set { this.gameObject.SetActive(value); } }

	/// <summary>
	/// 毎フレーム更新
	/// </summary>
	private void Update()
	{
		if (m_lastItemNum != m_itemNum)
		{
			ResetContents();
		}
		else if (m_updateCount > 0)
		{
			m_updateCount--;
			m_vrScrollView.UpdateScrollbars(true);
		}
	}

	public void addItem(PlayerDataSet.PotentialSkillData[] vec)
	{
		if (m_vrWrapContent != null)
		{
			m_vrWrapContent.DestroyAllChild();
		}
		m_listData = vec;
		ResetContents();
	}

	/// <summary>
	/// リスト再生成
	/// </summary>
	private void ResetContents()
	{
		m_itemNum = m_listData.Length;
		// An empty list leaves the cells cleared by addItem and skips the rest of the setup.
		if (m_itemNum == 0) { return; }
		m_vrWrapContent.DestroyAllChild();
		int itemCellHeight = 70;
		float clipRegionHeight = m_vrScrollView.panel.baseClipRegion.w;
		// Example with a clip height of 300 and 70-pixel cells: 10 items need 700 pixels, so
		// dragging is enabled and (300 + 69) / 70 = 5, plus 2, gives 7 cells. With 3 items, 210
		// pixels fit, so dragging stays off and 300 / 70 = 4 is capped to 3.
		bool enableDragMove = ((m_itemNum * itemCellHeight) > clipRegionHeight);
		int itemCoutOnScreen = (int)(clipRegionHeight / itemCellHeight);
		if (enableDragMove)
		{
			itemCoutOnScreen = (int)((clipRegionHeight + itemCellHeight - 1) / itemCellHeight) + 2;
		}
		if (itemCoutOnScreen >= m_itemNum)
		{
			itemCoutOnScreen = m_itemNum;
		}
		m_vrScrollView.panel.clipOffset = new Vector2(0.0f, 0.0f);
		m_vrScrollView.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		m_vrScrollView.disableDragMove = !enableDragMove;
		m_vrScrollView.ResetPosition();
		int height = 0;
		// Cells are drawn 10 depth levels above this object and stacked downward from y 0 in steps
		// of 70.
		int depth = WLUITools.GetDepth(this.gameObject) + 10;
		for (int i = 0; i < itemCoutOnScreen; ++i)
		{
			GameObject item = WLUITools.OpenPrefab(m_grid, m_itemPrefab, false, true, 1);
			item.transform.localPosition = new Vector3(0.0f, height, 0.0f);
			WLUITools.SetDepth(item, depth);
			item.name = "item " + i;
			WLUIVrItem cellItem = item.GetComponent<WLUIVrItem>();
			if (cellItem != null)
			{
				// Delegateに自身を代入しておく
				cellItem.ItemIndex = i;
				// Delegates are bound by method name with the cell itself as the argument, so the
				// wrap content can refill or report the cell it moves.
				EventDelegate deleOnUpdate = new EventDelegate(this, "OnUpdateItem");
				deleOnUpdate.parameters[0].obj = item;
				cellItem.onUpdateItem.Add(deleOnUpdate);
				EventDelegate deleOnClick = new EventDelegate(this, "OnClickItem");
				deleOnClick.parameters[0].obj = item;
				cellItem.onClickItem.Add(deleOnClick);
			}
			// Fills the cell right away, since its ItemIndex is already set.
			OnUpdateItem(item);
			height -= itemCellHeight;
		}
		m_vrWrapContent.itemSize = itemCellHeight;
		// The wrap content spans all item indices from 0 to count - 1, even though fewer cells
		// exist.
		m_vrWrapContent.ItemNum = m_itemNum;
		m_vrWrapContent.maxIndex = m_itemNum - 1;
		m_vrWrapContent.minIndex = 0;
		m_vrWrapContent.ItemTopIndex = 0;
		m_vrWrapContent.ResetScrollBounds();
		m_vrWrapContent.SortBasedOnScrollMovement();
		m_vrScrollView.UpdateScrollbars(true);
		m_vrScrollView.ResetScrollbars(enableDragMove);
		m_lastItemNum = m_itemNum;
		m_updateCount = 2;
	}

	/// <summary>
	/// リスト要素更新
	/// </summary>
	/// <param name="obj"></param>
	private void OnUpdateItem(GameObject obj)
	{
		WLUIVrItem vrItem = obj.GetComponent<WLUIVrItem>();
		// A null entry at the cell's index logs the list length and index and leaves the cell as
		// it was.
		PlayerDataSet.PotentialSkillData data = m_listData[vrItem.ItemIndex];
		if (data == null)
		{
			UnityEngine.Debug.LogError("potential OnUpdateItem()::length=" + m_listData.Length + "::index=" + vrItem.ItemIndex);
			return;
		}
		VrPotentialItem item = obj.GetComponent<VrPotentialItem>();
		// The icon id is m_iconId - 1, clamped at 0 and offset by 210000, so 1 gives 210000 and 5
		// gives 210004.
		int iconId = data.m_iconId - 1;
		if (iconId < 0) { iconId = 0; }
		iconId = 210000 + iconId;
		string comment = string.Empty;
		if (data.m_skillExposition != null)
		{
			// A present explanation is wrapped in an NGUI color tag closed by [-]; otherwise the
			// comment stays empty.
			comment = "[ff8040]" + data.m_skillExposition.ToString() + "[-]";
		}
		item.setItem(data.m_skillName.ToString(), comment,
			GuiImage.getItemIconSpriteName(iconId), data.m_lineId);
	}

	/// <summary>
	/// リスト要素クリック
	/// </summary>
	/// <param name="obj"></param>
	private void OnClickItem(GameObject obj)
	{
	}
}
