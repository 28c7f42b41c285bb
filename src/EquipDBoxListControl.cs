/*
 * Builds a recycled scrolling list of dress-up box items. makeList collects the dress-up items
 * from the dress-up window into m_listData. ResetContents then creates only enough rows to fill
 * the panel plus a margin, and gives the full count to the wrap content. Each row is filled by
 * OnUpdateItem from the list element at the row's ItemIndex. Update rebuilds the rows when the
 * stored count differs from the count of the last build, and refreshes the scrollbars for two
 * frames after each build. Row clicks are wired to a handler that does nothing.
 */
using UnityEngine;
using wrap;
using misaRex;
using gameMainParts;
using belmelin;


/// <summary>
/// ドレスアップボックス　アイテム一覧リスト制御
/// </summary>
public class EquipDBoxListControl : MonoBehaviour
{
    /// <summary>
    /// Prefix for slots without a stored name. It is followed by the slot id, for example "Set 3".
    /// </summary>
    private const string DEFAULT_SLOTNAME = "Set ";

    [SerializeField]
    private EquipDressupWindowControl m_equipDressupWindowControl;

    [SerializeField]
    private EquipTopControl m_equipTopControl;

    [SerializeField]
    private WLUIVrScrollView m_vrScrollView;

    [SerializeField]
    private WLUIVrWrapContent m_vrWrapContent;

    [SerializeField]
    private GameObject m_grid;

    [SerializeField]
    private GameObject m_itemPrefab;

    /// <summary>
    /// Item count of the current build. Update compares it with m_lastItemNum and rebuilds when
    /// they differ.
    /// </summary>
    private int m_itemNum = 0;

    private int m_lastItemNum = 0;

    /// <summary>
    /// Frames left in which Update refreshes the scrollbars. ResetContents sets it to 2.
    /// </summary>
    private int m_updateCount = 0;

    private int m_selectIndex = 0;

    /// <summary>
    /// ItemDataSet entries in the order the dress-up window returned them. The row with ItemIndex i
    /// shows element i.
    /// </summary>
    private Vector m_listData = new Vector();

    // Use this for initialization
    void Awake()
    {
        initialize();
    }

    // Update is called once per frame
    void Update()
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

    /// <summary>
    /// 初期化
    /// </summary>
    public void initialize()
    {
        m_selectIndex = 0;
        release();
    }

    /// <summary>
    /// 解放
    /// </summary>
    public void release()
    {
        m_listData.removeAllElements();
    }

    /// <summary>
    /// リスト作成
    /// </summary>
    public void makeList()
    {
        setListItem();

        // リスト作成
        ResetContents();
    }

    /// <summary>
    /// 名称を取得する
    /// </summary>
    /// <param name="itemDataSet"></param>
    /// <returns></returns>
    public string getName(ItemDataSet itemDataSet)
    {
        // A dress-up target gives its dress-up item name, and a plain dress-up item gives its own
        // name. Null input or any other item returns null.
        string name = null;

        if (itemDataSet != null)
        {
            if (itemDataSet.isDressUpFlagTarget())
            {
                name = itemDataSet.getDressUpItemName().ToString();
            }
            else if (itemDataSet.isDressUpFlag())
            {
                name = itemDataSet.getName().ToString();
            }
        }

        return name;
    }

    /// <summary>
    /// リストをリセット及び削除
    /// </summary>
    public void reset()
    {
        m_listData.removeAllElements();
        if (m_vrWrapContent != null)
        {
            m_vrWrapContent.DestroyAllChild();
        }
        m_itemNum = 0;
        m_lastItemNum = 0;
    }

    /// <summary>
    /// リストの構築
    /// </summary>
    private void setListItem()
    {
        // Clears the old data and rows first, so repeated calls do not append duplicates.
        reset();

        Vector vSortType = new Vector();
        vSortType.removeAllElements();

        var list = m_equipDressupWindowControl.GetDressupBoxItemList();
        if (list != null)
        {
            foreach (var item in list)
            {
                if (item == null)
                {
                    continue;
                }

                //本来のアイテムは表示しない
                if(item.isDressUpFlagTarget())
                {
                    continue;
                }

                // Targets were already skipped, so this keeps only items with the dress-up flag.
                if (item.isDressUpFlagTarget() || item.isDressUpFlag())
                {
                    m_listData.addElement(item);
                }
            }
        }
    }

    /// <summary>
    /// コンテンツのリセット
    /// </summary>
    private void ResetContents()
    {
        m_itemNum = m_listData.Count;
        m_vrWrapContent.DestroyAllChild();

        // Rows are a fixed 80 units tall. Dragging is enabled only when all rows together are
        // taller than the clip region.
        const int itemHeight = 80;
        float panelHeight = m_vrScrollView.panel.baseClipRegion.w;
        bool dragOk = (m_itemNum * itemHeight) > panelHeight;
        int limitItemSize = (int)(panelHeight / itemHeight);
        if (dragOk)
        {
            // Example: a 500-unit panel with 20 items is draggable (1600 > 500) and gets (500 +
            // 79) / 80 = 7, plus 2, for 9 rows. With 5 items it is not draggable: the limit is 6,
            // capped to 5 below.
            limitItemSize = (int)((panelHeight + itemHeight - 1) / itemHeight) + 2;
        }
        if (limitItemSize >= m_itemNum)
        {
            limitItemSize = m_itemNum;
        }
        // Clip offset and position are zeroed before ResetPosition, so the rebuilt list starts at
        // the top.
        m_vrScrollView.panel.clipOffset = new Vector2(0f, 0f);
        m_vrScrollView.gameObject.transform.localPosition = new Vector3(0, 0, 0);
        m_vrScrollView.disableDragMove = !dragOk;
        m_vrScrollView.ResetPosition();

        int y = 0;
        // Rows stack downward from y = 0, each 80 units lower, at a depth 10 above this object.
        int depth = WLUITools.GetDepth(this.gameObject) + 10;
        for (int i = 0; i < limitItemSize; i++)
        {
            var item = WLUITools.OpenPrefab(m_grid, m_itemPrefab, false, true, 1);
            item.transform.localPosition = new Vector3(0f, y, 0f);
            WLUITools.SetDepth(item, depth);
            item.name = "item " + i;
            var itemTemp = item.GetComponent<WLUIVrItem>();
            if (itemTemp != null)
            {
                itemTemp.ItemIndex = i;
                // The row object is bound as the delegate parameter, so the callbacks know which
                // row fired.
                EventDelegate eventUpdate = new EventDelegate(this, "OnUpdateItem");
                eventUpdate.parameters[0].obj = item;
                itemTemp.onUpdateItem.Add(eventUpdate);
                EventDelegate eventClick = new EventDelegate(this, "OnClickItem");
                eventClick.parameters[0].obj = item;
                itemTemp.onClickItem.Add(eventClick);
            }
            // Each row is filled right away instead of waiting for a wrap-content callback.
            OnUpdateItem(item);
            y = y - itemHeight;
        }
        m_vrWrapContent.itemSize = itemHeight;
        // The wrap content gets the full count and index range so the few rows can cover every
        // index. An empty list gives no rows and a maxIndex of -1.
        m_vrWrapContent.ItemNum = m_itemNum;
        m_vrWrapContent.maxIndex = m_itemNum - 1;
        m_vrWrapContent.minIndex = 0;
        m_vrWrapContent.ItemTopIndex = 0;
        m_vrWrapContent.ResetScrollBounds();
        m_vrWrapContent.SortBasedOnScrollMovement();
        m_vrScrollView.UpdateScrollbars(true);
        m_vrScrollView.ResetScrollbars(dragOk);

        m_lastItemNum = m_itemNum;
        m_updateCount = 2;
    }

    /// <summary>
    /// アイテム表示設定
    /// </summary>
    /// <param name="obj"></param>
    private void OnUpdateItem(GameObject obj)
    {
        var gameDataSet = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
        var itemScript = obj.GetComponent<WLUIVrItem>();
        var boxItem = obj.GetComponent<VrDBoxItem>();
        // The entry is looked up by the row's current ItemIndex rather than by the order the rows
        // were created.
        var listTemp = (ItemDataSet)m_listData.elementAt(itemScript.ItemIndex);
        if (listTemp == null || boxItem == null)
        {
            return;
        }

        bool setName = true;

        string dressupSlotName = string.Empty;
        // The slot label comes from the first main link id, or else the first sub link id. The
        // stored slot name is used if present, otherwise "Set " plus the id, with " ほか" added when
        // more ids follow. For example, main ids [3, 5] with no stored name give "Set 3 ほか".
        if (listTemp.nDressUpLinkMainList != null && 0 < listTemp.nDressUpLinkMainList.Length)
        {
            dressupSlotName = gameDataSet.m_dressupSlotNameList.ContainsKey(listTemp.nDressUpLinkMainList[0]) ? gameDataSet.m_dressupSlotNameList[listTemp.nDressUpLinkMainList[0]] : string.Empty;
            if (0 == dressupSlotName.Length)
            {
                dressupSlotName = DEFAULT_SLOTNAME + listTemp.nDressUpLinkMainList[0];
            }
            if (1 < listTemp.nDressUpLinkMainList.Length)
            {
                dressupSlotName += " ほか";
            }
        }
        else if (listTemp.nDressUpLinkSubList != null && 0 < listTemp.nDressUpLinkSubList.Length)
        {
            dressupSlotName = gameDataSet.m_dressupSlotNameList.ContainsKey(listTemp.nDressUpLinkSubList[0]) ? gameDataSet.m_dressupSlotNameList[listTemp.nDressUpLinkSubList[0]] : string.Empty;
            if (0 == dressupSlotName.Length)
            {
                dressupSlotName = DEFAULT_SLOTNAME + listTemp.nDressUpLinkSubList[0];
            }
            if (1 < listTemp.nDressUpLinkSubList.Length)
            {
                dressupSlotName += " ほか";
            }
        }
        boxItem.setItemName(getName(listTemp), dressupSlotName, setName);
        boxItem.setThumbnailIcon(listTemp, true);
    }

    /// <summary>
    /// リスト数の取得
    /// </summary>
    /// <returns></returns>
    public int getListNum()
    {
        // Returns 0 when the list is null, otherwise its current element count.
        if (m_listData == null)
        {
            return 0;
        }

        return m_listData.Count;
    }

    /// <summary>
    /// アイテムのクリック時のコールバック
    /// </summary>
    /// <param name="obj"></param>
    void OnClickItem(GameObject obj)
    {
    }
}
