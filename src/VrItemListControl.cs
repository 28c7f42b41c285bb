/*
 * Drives a scrolling item list that keeps one ListData per item in m_listData but builds only
 * enough row objects to fill the view plus two. Each row is bound to an index and filled from the
 * data in OnUpdateItem. Callers clear with reset, add entries with addItem(itemId, checkBoxFlag)
 * and then call addItem() to build the rows. A separate selection list holds the entries checked
 * for sale with their counts. It survives reset, so re-added items keep their counts, and every
 * change to it recomputes the sale totals in the item window header.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class VrItemListControl : MonoBehaviour
{
    /// <summary>
    /// Per-item state kept apart from the row objects, so it survives rows being rebuilt or
    /// rebound.
    /// </summary>
    public class ListData
    {
        public long m_itemId;
        public bool m_checkBoxFlag;
        /// <summary>
        /// Count chosen for sale; 0 means unchecked.
        /// </summary>
        public int m_checkBoxNum;
        /// <summary>
        /// Lock state as toggled in this list; getLockList compares it with the stored lock state.
        /// </summary>
        public bool isLock { get; set; }

        public ListData(long itemId, bool checkBoxFlag)
        {
            m_itemId = itemId;
            m_checkBoxFlag = checkBoxFlag;
            isLock = false;
            m_checkBoxNum = 0;
        }
    }
    
    [SerializeField] private ItemWindowControl m_itemWindowControl;
    [SerializeField] private GameObject m_grid;
    [SerializeField] private GameObject m_itemPrefab;
    [SerializeField] private WLUIVrScrollView m_vrScrollView;
    [SerializeField] private WLUIVrWrapContent m_vrWrapContent;
    
    /// <summary>
    /// All entries in display order; a row's ItemIndex indexes into this list.
    /// </summary>
    private wrap.Vector    m_listData = null;
    
    /// <summary>
    /// Holds the ListData instances passed to addSelListData, not copies, so changes to those
    /// instances show here too.
    /// </summary>
    private List<ListData> m_selListData = null;
    
    /// <summary>
    /// Entry count at the last build request and at the last completed build; Update rebuilds when
    /// they differ.
    /// </summary>
    private int     m_itemNum = 0;
    private int     m_lastItemNum = 0;
    
    void Awake()
    {
        // reset creates m_listData; the selection list is created separately because reset leaves
        // it untouched.
        reset();
        
        if(m_selListData == null){
            m_selListData = new List<ListData>();
        }
        resetSelListData();
    }

    void Update()
    {
        if(m_lastItemNum != m_itemNum)
        {
            ResetContents();
        }
    }

    public void release()
    {
        // release leaves both lists null; a later reset recreates only m_listData.
        if(m_listData != null){
            m_listData.removeAllElements();
            m_listData = null;
        }
        
        if(m_selListData != null){
            resetSelListData();
            m_selListData = null;
        }
    }

    public void reset()
    {
        if(m_listData == null){
            m_listData = new wrap.Vector();
        }
        
        m_listData.removeAllElements();
    
        if(m_vrWrapContent != null){
            m_vrWrapContent.DestroyAllChild();
        }
        
        m_itemNum = 0;
        m_lastItemNum = 0;
    }
    
    public void addItem(long itemId, bool checkBoxFlag)
    {
        misaRex.GameDataSet gds = ((misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET));
        VrItemListControl.ListData data = new VrItemListControl.ListData(itemId, checkBoxFlag);
        misaRex.ItemDataSet ids = gds.findItemDataSet(data.m_itemId);
        // Only CATEGORY_ITEM entries take their initial lock from the data set; everything else,
        // including ids not found, starts unlocked, so getLockList reports no change until a lock
        // is toggled.
        if(ids != null && ids.getCategory() == misaRex.Def.CATEGORY.CATEGORY_ITEM){
            data.isLock = (ids.nLockState == misaRex.Def.LOCK) ? true : false;
        }
        else{
            data.isLock = false;
        }
        
        // In checkbox mode, a count chosen before a reset is restored from the selection list by
        // item id.
        if(checkBoxFlag){
            foreach(var selData in m_selListData){
                if(selData.m_itemId == itemId){
                    data.m_checkBoxNum = selData.m_checkBoxNum;
                }
            }
        }
        
        m_listData.addElement(data);
    }
    
    public void addItem()
    {
        // Must follow the per-item addItem calls; it builds rows for everything added so far.
        m_itemNum = m_listData.Count;
        ResetContents();
    }
    
    private void ResetContents()
    {
        m_itemNum = m_listData.Count;
        // An empty list returns before the old rows are destroyed or m_lastItemNum is updated.
        if(m_itemNum == 0){
            return;
        }
        
        
        m_vrWrapContent.DestroyAllChild();
        
        // Rows are 80 units tall; viewRect.w is the clip region height.
        int orgITemHeight = 80;
        var viewRect = m_vrScrollView.panel.baseClipRegion;
        // Dragging is needed only when the rows cannot all fit: 20 items need 1600 units against a
        // 500-high view, so dragFlag is true.
        bool dragFlag = ((m_itemNum * orgITemHeight) > viewRect.w) ? true : false;
        
        // Without dragging, floor(500 / 80) is 6 and the cap below trims it to the item count, for
        // example 5. With dragging, the ceiling (500 + 79) / 80 is 7, plus 2 spare rows gives 9.
        int itemNum = (int)(viewRect.w / orgITemHeight);
        if(dragFlag){
            itemNum = (int)((viewRect.w + orgITemHeight - 1)/ orgITemHeight) + 2;
        }
        if(itemNum >= m_itemNum){
            itemNum = m_itemNum;
        }

        
        
        // The scroll position returns to the top before rebuilding, and dragging is disabled when
        // everything fits.
        m_vrScrollView.panel.clipOffset = new Vector2(0.0f, 0.0f);
        m_vrScrollView.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        m_vrScrollView.disableDragMove = !(dragFlag);
        m_vrScrollView.ResetPosition();
        
        int curY = 0;
        // Rows take a depth 10 above this object's own.
        int baseDepth = WLUITools.GetDepth(this.gameObject) + 10;
        for(int i = 0; i < itemNum; i++)
        {
            GameObject obj = WLUITools.OpenPrefab(m_grid, m_itemPrefab, false, true);
            // Rows are laid out downward at y = 0, -80, -160 and so on.
            obj.transform.localPosition = new Vector3(0.0f, curY, 0.0f);
            WLUITools.SetDepth(obj, baseDepth);
            obj.name = "item " + i;
            WLUIVrItem item = obj.GetComponent<WLUIVrItem>();
            if (item != null) {
                item.ItemIndex = i;
                // The delegates bind by method name, so renaming OnUpdateItem or OnClickItem
                // breaks them without a compile error; parameters[0] carries the row itself.
                EventDelegate updateEvent = new EventDelegate(this, "OnUpdateItem");
            	updateEvent.parameters[0].obj = obj;
                item.onUpdateItem.Add(updateEvent);
                
            	EventDelegate clickEvent = new EventDelegate(this, "OnClickItem");
            	clickEvent.parameters[0].obj = obj;
                item.onClickItem.Add(clickEvent);
                
            }
            
            // Each row is filled once here; later refills come through the onUpdateItem delegate.
            OnUpdateItem(obj);
            
            curY -= orgITemHeight;
        }
        
        
        
        
        m_vrWrapContent.itemSize = orgITemHeight;
        // The wrap content is given the full item count and the index range 0 to m_itemNum - 1,
        // while only itemNum rows exist.
        m_vrWrapContent.ItemNum = m_itemNum;
        
        m_vrWrapContent.maxIndex = m_itemNum - 1;
        m_vrWrapContent.minIndex = 0;
        
        m_vrWrapContent.ItemTopIndex = 0;
        
        
        m_vrWrapContent.ResetScrollBounds();
        m_vrWrapContent.SortBasedOnScrollMovement();
        
        
        m_vrScrollView.UpdateScrollbars(true);
        m_vrScrollView.ResetScrollbars(dragFlag);
        
        m_lastItemNum = m_itemNum;
    }
    
    private void OnUpdateItem(GameObject obj)
    {
        WLUIVrItem item = obj.GetComponent<WLUIVrItem>();
        // The row's ItemIndex selects the entry; a null result is only logged and the row is left
        // unchanged.
        VrItemListControl.ListData data = m_listData.elementAt(item.ItemIndex) as VrItemListControl.ListData;
        if(data == null){
            Debug.LogError("OnUpdateItem()::length=" + m_listData.Count + "::index=" + item.ItemIndex);
        }
        else{
            var list = obj.GetComponent<VrItemList>();
            
            misaRex.GameDataSet gds = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET);
            
            list.itemId = data.m_itemId;
            list.clickLockEvent = new Action<int, long, bool>(clickLockEvent);
            list.clickRegistEvent = new System.Action<long, GameObject>(clickRegistEvent);
            list.clickCheckBoxEvent = new System.Action<int, long, bool>(clickCheckBoxEvent);
            // Every display flag is cleared first, so a row rebound to another entry keeps nothing
            // from its previous one.
            list.dispMaxNum = false;
            list.dispNum = false;
            list.dispCompItem = false;
            list.dispShortcutRegist = false;
            list.dispCheckBox = false;
            list.dispLock = false;
            list.dispEquipMark = false;
            list.dispEquipOtherMark = false;
            list.isCheckBox = false;
            list.checkBoxNum = 0;
            
            // An id of -1 marks an unset entry: the icon is hidden and nothing else is filled.
            if(data.m_itemId == -1){
                list.dispIcon = false;
                Debug.LogError("OnUpdateItem()::itemId未設定");
            }
            else
            {
                misaRex.ItemDataSet ids = null;
                // Coin and balls-tidy ids are not looked up in the data set; they are built here
                // as use-category ItemDataSet objects with a message-table name and both
                // do-not-sell flags.
                if(data.m_itemId == misaRex.Def.COIN_ITEM_ID){
                    ids = new misaRex.ItemDataSet();
                    ids.nCategory = misaRex.Def.CATEGORY.CATEGORY_USE;
                    ids.setName(util.Util.getGameMessage(918));
                    ids.lItemId = misaRex.Def.COIN_ITEM_ID;
                    ids.nItemSrcId = misaRex.Def.SC_ID_ITEM_COIN;
                    ids.nFlag = misaRex.Def.FLAG_DONT_SELL | misaRex.Def.FLAG_DONT_SELL_BY_SYSTEM;
                }
                else if(data.m_itemId == misaRex.Def.BALLS_TIDY_ITEM_ID){
                    ids = new misaRex.ItemDataSet();
                    ids.nCategory = misaRex.Def.CATEGORY.CATEGORY_USE;
                    ids.setName(util.Util.getGameMessage(919));
                    ids.lItemId = misaRex.Def.BALLS_TIDY_ITEM_ID;
                    ids.nItemSrcId = misaRex.Def.SC_ID_ITEM_BALLS_TIDY;
                    ids.nFlag = misaRex.Def.FLAG_DONT_SELL | misaRex.Def.FLAG_DONT_SELL_BY_SYSTEM;
                }
                else{
                    ids = gds.findItemDataSet(data.m_itemId);
                }
                
                if(ids != null && list != null)
                {
                    list.nameLabel = ids.getName().ToString();
                    
                    // Counts show only when nStackCnt is positive, as nStackCnt * nItemNum
                    // followed by the unit text, so 3 stacks of 5 show 15.
                    if(ids.nStackCnt > 0){
                        string strNum = util.Util.getGameMessage(misaRex.Def.GM_ID_NUM).ToString();
                        // Stackable items show their maximum only in checkbox mode; single-stack
                        // equipment that is a dress-up target shows the dress-up item name
                        // instead.
                        if(ids.nMaxStackCnt > 1){
                            if(data.m_checkBoxFlag == true){
                                list.dispMaxNum = true;
                                list.maxNumLabel = "[MAX " + ids.nMaxStackCnt + strNum + "]";
                            }
                        }
                        else{
                            if(ids.isCategoryEquip() && ids.isDressUpFlagTarget()){
                                list.dispCompItem = true;
                                list.compItemLabel = ids.getDressUpItemName().ToString();
                            }
                        }
                        list.dispNum = true;
                        list.numLabel = (ids.nStackCnt * ids.nItemNum) + strNum;
                    }
                    
                    // Checkbox mode overwrites maxNumLabel with the sell price followed by the
                    // currency name in NGUI green markup, so the MAX text set above never shows in
                    // that mode.
                    if(data.m_checkBoxFlag == true) {
                        list.dispCheckBox = true;
                        list.dispMaxNum = true;
                        list.checkBoxNum = data.m_checkBoxNum;
                        list.isCheckBox = (data.m_checkBoxNum == 0) ? false : true;
                        string strRond = util.Util.getGameMessage(misaRex.Def.MI_ID_ROND).ToString();
                        list.maxNumLabel = ids.getSellPrice() + " [00FF00]" + strRond + "[-] ";
                    }
                    else
                    {
                        // Outside checkbox mode, use-category items other than dress-up, repair
                        // and forge kits get shortcut registration, and CATEGORY_ITEM items get
                        // the lock toggle.
                        if(ids.getCategory () == misaRex.Def.CATEGORY.CATEGORY_USE && ids.isDressUpKit() == false &&  ids.isRepairKit() == false && ids.isForgeKit() == false){
                            list.dispShortcutRegist = true;
                            var src = gds.m_MainUI.m_shortcutManager2.getShortcutItem(ids.nItemSrcId);
                            if(src == null){
                                list.resetShortcutRegist();
                            }
                            else{
                                list.setShortcutRegist(src[0], src[1]);
                            }
                        }
                        else if(ids.getCategory () == misaRex.Def.CATEGORY.CATEGORY_ITEM){
                            list.dispLock = true;
                            list.isLock = data.isLock;
                        }
                    }
                    
                    list.dispEquipMark = false;
                    list.dispEquipOtherMark = false;
                    // An item equipped here takes precedence over one equipped by another class.
                    if(ids.nEquipPoint != 0){
                        list.dispEquipMark = true;
                    }
                    else if(ids.isOtherClassEquiped()){
                        list.dispEquipOtherMark = true;
                    }
                    
                    string rareSpr = drawLib.DrawItemUtility.getRareSpriteName(ids.nRareId);
                    misaRex.GameOptionDataSet gos = (misaRex.GameOptionDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEOPTIONDATASET);
                    GuiImageIndex.IMAGE_NO imageNo = (GuiImageIndex.IMAGE_NO)drawLib.DrawItemUtility.getItemIconNo(gds, ids, false, gos.isThumbnail());

                    list.setIcon((int)imageNo, rareSpr, ids.isPresentable(), gos.isThumbnail());
                }
            }
        }
    }
    
    private void OnClickItem(GameObject obj)
    {
        var list = obj.GetComponent<VrItemList>();
        m_itemWindowControl.OnClickList(list.itemId);
    }

    public void clickLockEvent(int itemIndex, long itemId, bool isLock)
    {
        // The click is applied only when the index still points to an entry with the same item id;
        // otherwise it is logged and dropped.
        VrItemListControl.ListData data = m_listData.elementAt(itemIndex) as VrItemListControl.ListData;
        if(data == null){
            Debug.LogError("VrItemListControl.clickLockEvent::length=" + m_listData.Count + "::index=" + itemIndex);
            return;
        }
        if(data.m_itemId != itemId){
            Debug.LogError("VrItemListControl.clickLockEvent::itemId=" + data.m_itemId + "::itemId=" + itemId);
            return;
        }

        // Only the local flag changes here; getLockList later collects every item whose flag
        // differs from its stored state.
        data.isLock = isLock;
        
        m_itemWindowControl.OnClickLock(itemId, isLock);
    }
    
    public List<long> getLockList()
    {
        misaRex.GameDataSet gds = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET);
        List<long> itemIdList = new List<long>();
        foreach(ListData listData in m_listData){
            if(listData.m_itemId == -1){
                continue;
            }
            misaRex.ItemDataSet ids = gds.findItemDataSet(listData.m_itemId);
            if(ids == null){
                continue;
            }
            if(ids.getCategory() == misaRex.Def.CATEGORY.CATEGORY_ITEM){
                // An item is listed when its local flag and stored state disagree: stored LOCK
                // with isLock false gives NONE, which differs, so the id is added.
                int state = ((listData.isLock == true) ? misaRex.Def.LOCK : misaRex.Def.NONE);
                if(ids.nLockState == state){
                    continue;
                }
                else{
                    itemIdList.Add(listData.m_itemId);
                }
            }
        }
        
        return itemIdList;
    }

    public void clickRegistEvent(long itemId, GameObject obj)
    {
        m_itemWindowControl.OnClickRegist(itemId, obj);
    }
    
    public void updateRegist()
    {
        misaRex.GameDataSet gds = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET);
        // Refreshes shortcut marks on the rows that currently exist, not on every entry in
        // m_listData.
        VrItemList[] itemList = m_grid.GetComponentsInChildren<VrItemList>();
        foreach(var list in itemList){
            if(list.itemId == -1){
                continue;
            }

            int itemSrcId = -1;
            // Coin and balls-tidy rows are not looked up; their item id is used as the source id.
            if (list.itemId == misaRex.Def.COIN_ITEM_ID || list.itemId == misaRex.Def.BALLS_TIDY_ITEM_ID) {
                itemSrcId = (int)list.itemId;
            }
            else {
                misaRex.ItemDataSet ids = gds.findItemDataSet(list.itemId);
                
                if(ids != null){
                    itemSrcId = ids.nItemSrcId;
                }
            }

            // A source id of -1 means no data was found, and the row's registration is cleared.
            if(itemSrcId == -1){
                list.resetShortcutRegist();
            }
            else{
                var src = gds.m_MainUI.m_shortcutManager2.getShortcutItem(itemSrcId);
                if(src == null){
                    list.resetShortcutRegist();
                }
                else{
                    list.setShortcutRegist(src[0], src[1]);
                }
            }
        }
    }

    public void clickCheckBoxEvent(int itemIndex, long itemId, bool check)
    {
        m_itemWindowControl.OnClickCheckBox(itemIndex, itemId, check);
    }
    
    public void setCheckBoxFlag(long itemId, bool flag, int num)
    {
        // Every existing row showing this item is updated; rows bound to other items are skipped.
        VrItemList[] itemList = m_grid.GetComponentsInChildren<VrItemList>();
        foreach(var list in itemList){
            if(list.itemId != itemId){
                continue;
            }
            
            list.checkBoxNum = num;
            list.isCheckBox = flag;
        }
        foreach(ListData data in m_listData){
            if(data.m_itemId == itemId){
                // Unchecking stores 0, which addSelListData treats as removal.
                data.m_checkBoxNum = (flag == true) ? num : 0;
                
                
                // Only the first entry with this id is changed and logged, because of the break
                // below; the log gets an empty name and source id 0 if the item is not found.
                var gds = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET);
                string itemName = string.Empty;
                int itemSrcId = 0;
                misaRex.ItemDataSet ids = gds.findItemDataSet(data.m_itemId);
                if(ids != null){
                    itemName = ids.getName().ToString();
                    itemSrcId = ids.getItemSrcId();
                }
                
                //log
                gds.m_userActionLog.addUserActionLog(misaRex.UserActionLog.ActionType.SELL_CHECK_BOX_OP, itemSrcId, (flag == true) ? num : 0, itemId, itemName);
                
                addSelListData(data);
                
                break;
            }
        }
        updateSellTotalRond();
    }

    public void resetSelListData()
    {
        m_selListData.Clear();
    }

    public void addSelListData(ListData data)
    {
        // Any existing entry for the id is removed first, so each item appears at most once; the
        // break must follow Remove, since continuing a foreach over a modified List throws.
        foreach(var oldData in m_selListData){
            if(oldData.m_itemId == data.m_itemId){
                m_selListData.Remove(oldData);
                break;
            }
        }
        
        // The entry is re-added only with a positive count, so a count of 0 removes the item from
        // the selection.
        if(data.m_checkBoxNum > 0){
            m_selListData.Add(data);
        }
    }
    
    public List<ListData> selListData
    {
        get{ return m_selListData; }
    }
    
    public int getSelCheckBoxNum(long itemId)
    {
        // Returns the chosen count, or 0 for an item that is not selected.
        foreach(var data in m_selListData){
            if(data.m_itemId == itemId){
                return data.m_checkBoxNum;
            }
        }
        
        return 0;
    }
    
    public bool getSellCheckBoxFlag(long itemId)
    {
        foreach(var data in m_selListData){
            if(data.m_itemId == itemId){
                return (data.m_checkBoxNum == 0) ? false : true;
            }
        }
        return false;
    }
    
    
    public int listLength
    {
        get{ return m_listData.Count; }
    }
    
    public int getListIndex(long itemId)
    {
        // Linear search returning the first matching index, or -1 when the id is absent.
        for(int ii = 0; ii < m_listData.Count; ii++){
            ListData data = m_listData.elementAt(ii) as ListData;
            if(data.m_itemId == itemId){
                return ii;
            }
        }
        
        return -1;
    }

    public long getItemId(int index)
    {
        ListData data = m_listData.elementAt(index) as ListData;
        return data.m_itemId;
    }
    
    
    public void updateCheckBox()
    {
        misaRex.GameDataSet gds = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET);
        VrItemList[] itemList = m_grid.GetComponentsInChildren<VrItemList>();
        foreach(var list in itemList){
            list.isCheckBox = false;
            foreach(var data in m_selListData){
                // A selected item missing from the data set has its count zeroed, so its row shows
                // unchecked.
                if(gds.findItemDataSet(data.m_itemId) == null){
                    data.m_checkBoxNum = 0;
                }
                if(data.m_itemId == list.itemId){
                    list.isCheckBox = (data.m_checkBoxNum == 0) ? false : true;
                    list.checkBoxNum = data.m_checkBoxNum;
                    break;
                }
            }
        }
        
        
        // Iterating backwards keeps RemoveAt from shifting entries not yet visited; entries with
        // no count or no data are dropped even when no rows exist.
        for(int ii = m_selListData.Count - 1; ii >= 0; ii--)
        {
            if(m_selListData[ii].m_checkBoxNum <= 0 || gds.findItemDataSet(m_selListData[ii].m_itemId) == null){
                m_selListData.RemoveAt(ii);
            }
        }
        
        updateSellTotalRond();
    }
    
    private void updateSellTotalRond()
    {
        misaRex.GameDataSet gds = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET);
        int totalRond = 0;
        int totalNum = 0;
        foreach(var data in m_selListData){
            misaRex.ItemDataSet ids = gds.findItemDataSet(data.m_itemId);
            if(ids == null){
                continue;
            }
            // Totals skip items missing from the data set: prices 100 x 3 and 50 x 2 give 400 for
            // 5 items.
            totalRond += ids.getSellPrice() * data.m_checkBoxNum;
            totalNum += data.m_checkBoxNum;
        }
        m_itemWindowControl.itemHeaderControl.sellTotalRond = totalRond;
        m_itemWindowControl.itemHeaderControl.sellTotalNum = totalNum;
        // The sell button is enabled exactly when at least one item is selected.
        m_itemWindowControl.sellButtonTouchEnable = (m_selListData.Count == 0) ? false : true;
    }
    
}
