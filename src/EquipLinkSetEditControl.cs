/*
 * Builds the link set editing view for one equipment slot of the job chosen in the job list.
 * makeList shows the main item with its icon, name, elemental gauge and cost. It then lists each
 * box item registered to that job's link set on the same slot, sums their costs against the main
 * item's capacity, and merges all effect parameters by type into m_equipParamList for the effect
 * list. The tap handlers pass button presses to EquipDressupWindowControl or EquipTopControl,
 * using the slot and main item that makeList last stored. getEquipList and GetElementalPower only
 * read item data and change no UI.
 */
using UnityEngine;
using Transform = UnityEngine.Transform;
using System.Collections.Generic;

using misaRex;

using wrap;

public class EquipLinkSetEditControl : MonoBehaviour
{
    private const string EQUIP_PARAM_LIST_ITEM_PREFAB = "prefabs/ekoNGUI/Equip/EffectName";
    private const string EQUIP_SUB_LINK_ITEM_PREFAB = "prefabs/ekoNGUI/Equip/SubLinkItem";

    [SerializeField]EquipDressupWindowControl m_equipDressupWindowControl = null;

    [SerializeField] EquipTopControl m_equipTopControl = null;

    [SerializeField] Transform m_rootLinkList = null;
    [SerializeField] EquipThumbnail m_mainIcon = null;
    [SerializeField] UILabel m_nameMain = null;
    [SerializeField] GameObject m_equipMarkMain = null;
    [SerializeField] UISlider m_elementalSliderMain = null;
    [SerializeField] UILabel m_costMain = null;
    [SerializeField] GameObject m_infoButtonMain = null;

    [SerializeField] UILabel m_costTotal = null;

    [SerializeField] EquipJobListControl m_equipJobListControl = null;

    [SerializeField] UIGrid m_grid = null;

    [SerializeField] UIScrollView m_equipParamListView = null;
    [SerializeField] Transform m_rootEquipParamList = null;

    /// <summary>
    /// Effect totals keyed by effect type, summed from the main item and its listed sub items;
    /// makeList clears and refills it on every call.
    /// </summary>
    public Dictionary<int, ItemDataSet.DispEquipEffectParam> m_equipParamList = new Dictionary<int, ItemDataSet.DispEquipEffectParam>();
    public Dictionary<int, ItemDataSet> m_subItemList = new Dictionary<int, ItemDataSet>();

    /// <summary>
    /// Per-slot candidates from getEquipList, indexed like ITEM_EQUIP_SLOT_TBL; set by makeList.
    /// </summary>
    ItemDataSet[] m_equipList = null;

    /// <summary>
    /// Link set of the selected job, read in makeList; a box item is listed as a sub item only when
    /// it is registered to this link set.
    /// </summary>
    private int m_linkSetId = 0;
    public int m_slotId = 0;
    public int m_jobId = 0;
    public ItemDataSet m_selectedItemDataSet = null;

    /// <summary>
    /// Sum of the sub costs of the main item and the listed sub items; m_costCapacity is the main
    /// item's main cost, or 0 when there is no main item.
    /// </summary>
    private int m_totalCost = 0;
    public int TotalCost { get { return m_totalCost; } }
    private int m_costCapacity = 0;
    public int CostCapacity { get { return m_costCapacity; } }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void TapChangeButtonMain()
    {
        // Uses the top control's current attach index rather than m_slotId.
        m_equipTopControl.OnClickItem(m_equipTopControl.SelectedAttachIndex);
    }

    public void TapInfoButtonMain()
    {
        // 装備ステータス表示
        if (m_selectedItemDataSet != null && m_equipDressupWindowControl != null)
        {
            // リンクセット変更モード
            m_equipDressupWindowControl.m_setLinkMode = true;

            // The mode flags are set on the window before OnClickSelect is called with the slot
            // and main item stored by makeList.
            m_equipDressupWindowControl.m_selectItemIsMain = true;
            m_equipDressupWindowControl.OnClickSelect(m_slotId, m_selectedItemDataSet, null);
        }
    }
    public void TapChangeButtonSub(long itemId)
    {
        m_equipDressupWindowControl.OnClickSub(itemId);
    }
    public void TapInfoButtonSub(long itemId)
    {
        // 装備ステータス表示
        if (m_equipDressupWindowControl != null)
        {
            // Looks the sub item up by id in the dress-up box; nothing happens if it is not found.
            ItemDataSet selItemDataSet = m_equipDressupWindowControl.GetDressupItemOnefromBox(itemId);
            if (selItemDataSet != null)
            {
                m_equipDressupWindowControl.m_selectItemIsMain = false;
                m_equipDressupWindowControl.m_selectItemIsAdd = (selItemDataSet == null) ? true : false;
                m_equipDressupWindowControl.m_selectedSubItem = selItemDataSet;

                // リンクセット変更モード
                m_equipDressupWindowControl.m_setLinkMode = true;

                m_equipDressupWindowControl.OnClickSelect(m_slotId, selItemDataSet, null);
            }
        }
    }

    /// <summary>
    /// Rebuilds the whole view for a main item and slot. A null ids hides the main item widgets,
    /// shows no sub items and leaves the effect list empty. Grid rows and effect rows are destroyed
    /// before new ones are added, so repeated calls don't stack rows.
    /// </summary>
    public void makeList(ItemDataSet ids, int slot)
    {
        GameDataSet gameDataSet = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);

        m_slotId = slot;
        m_jobId = m_equipJobListControl.getSelectJob();
        // The link set follows the selected job, so switching jobs changes which sub items are
        // listed.
        m_linkSetId = gameDataSet.m_myStatus.m_jobLinkSetId[m_jobId];

        m_selectedItemDataSet = ids;
        m_totalCost = 0;

        if (ids == null)
        {
            //mainアイテムなし
            m_mainIcon.SetAddItemIcon(false);
            m_nameMain.gameObject.SetActive(false);
            m_elementalSliderMain.transform.parent.gameObject.SetActive(false);
            m_costMain.gameObject.SetActive(false);
            m_infoButtonMain.SetActive(false);
            m_costTotal.text = "0 / 0";    // (コストが増える)/(キャパシティ)
        }
        else
        {
            //mainアイテムあり
            m_mainIcon.SetAddItemIcon(true);
            m_mainIcon.setIcon(m_selectedItemDataSet, true);

            m_nameMain.gameObject.SetActive(true);
            m_nameMain.text = m_selectedItemDataSet.getName().ToString();
            m_elementalSliderMain.transform.parent.gameObject.SetActive(true);
            m_elementalSliderMain.value = GetElementalPower(m_selectedItemDataSet);
            m_costMain.gameObject.SetActive(true);
            // At this point the total holds only the main item's sub cost, and that is the value
            // shown as the main item's own cost.
            m_totalCost += gameDataSet.m_dressUpReinforceWindow.getReinforceSettingSubCost(m_selectedItemDataSet);
            m_costMain.text = "Cost " + m_totalCost;
            m_infoButtonMain.SetActive(true);
        }

        m_equipList = getEquipList(gameDataSet.getClassBit(m_jobId));

        NGUITools.DestroyChildren(m_grid.transform);

        m_equipParamList.Clear();
        NGUITools.DestroyChildren(m_rootEquipParamList);
        if (m_selectedItemDataSet == null) { m_costCapacity = 0;}
        else
        {
            AddEquipParam(m_selectedItemDataSet);

            GameObject prefab = Resources.Load(EQUIP_SUB_LINK_ITEM_PREFAB) as GameObject;

            int count = 0;
            // サブアイテム配置
            List<ItemDataSet> subLinkItemList = m_equipDressupWindowControl.GetDressupBoxItemList();
            // A box item is listed only if it belongs to the current link set and its source equip
            // point converts to this slot.
            foreach(ItemDataSet idsub in subLinkItemList)
            {
                // nullチェック、リンクセットに登録されているか、登録されているスロットが指定の場所か
                if (idsub == null || !idsub.findSubLinkSetId(m_linkSetId) || idsub.convEquipPoint(idsub.getSrcEquipPointBit()) != m_slotId)
                    continue;

                count++;

                string itname = string.Empty;

                m_totalCost += gameDataSet.m_dressUpReinforceWindow.getReinforceSettingSubCost(idsub);

                AddEquipParam(idsub);

                // Shown name: the dress-up item's name for a dress-up target, the item's own name
                // for a dressed-up item, otherwise empty.
                if (idsub.isDressUpFlagTarget())
                    itname = idsub.getDressUpItemName().ToString();
                else
                    if (idsub.isDressUpFlag())
                        itname = idsub.getName().ToString();

                GameObject subLinkItem = NGUITools.AddChild(m_grid.gameObject, prefab);
                SubLinkItem subLinkItemControl = subLinkItem.GetComponent<SubLinkItem>();

                subLinkItemControl.setItemParam(idsub.getItemId(), gameDataSet.m_dressUpReinforceWindow.getReinforceSettingSubCost(idsub), itname, false, false, true);
                subLinkItemControl.setThumbnailIcon(idsub);

                // Progress is a percentage scaled to 0..1 for the bar, so 45 becomes 0.45; zero or
                // negative values pass through unchanged.
                float exp = idsub.getDressUpExpProgress();
                if (exp > 0)
                    exp = exp / 100f;

                subLinkItemControl.setExp(exp);

                subLinkItemControl.m_equipLinkSetEditControl = this;

                GameOptionDataSet go = (GameOptionDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEOPTIONDATASET);
                if (go.isThumbnail() && idsub.isDressUpFlag())
                {
                    subLinkItemControl.setThumbnailIcon(idsub);
                }
            }

            // Example: a main sub cost of 3 plus two subs costing 4 and 5, with a capacity of 20,
            // shows "12 / 20".
            m_costCapacity = gameDataSet.m_dressUpReinforceWindow.getReinforceSettingMainCost(m_selectedItemDataSet);
            m_costTotal.text = string.Empty + m_totalCost + " / " + m_costCapacity;    // (コストが増える)/(キャパシティ)

            // 空白をいれる
            if (count < 7)
            {
                GameObject subLinkItem = NGUITools.AddChild(m_grid.gameObject, prefab);
                SubLinkItem subLinkItemControl = subLinkItem.GetComponent<SubLinkItem>();

                subLinkItemControl.m_downloadItemIcon.SetAddItemMode(false);
                subLinkItemControl.m_equipLinkSetEditControl = this;
                subLinkItemControl.HideMark();
            }
        }

        // リン能力リスト表示
        GameObject efName = Resources.Load(EQUIP_PARAM_LIST_ITEM_PREFAB) as GameObject;
        if (efName != null)
        {
            // Each effect type yields one row for a nonzero flat value and one row for a nonzero
            // rate with "%". It yields a name-only row when both are zero, so a type that has both
            // a value and a rate gets two rows.
            foreach (KeyValuePair<int, ItemDataSet.DispEquipEffectParam> edp in m_equipParamList)
            {
                if (edp.Value.m_value != 0)
                {
                    GameObject efn = NGUITools.AddChild(m_rootEquipParamList.gameObject, efName);
                    string effn = edp.Value.m_effName.ToString();
                    // NGUI colour tags show positive amounts in blue with a plus sign and negative
                    // ones in red, where the minus comes from the number itself; a value of 5
                    // appends "[44ccff]+5" to the name.
                    effn += (edp.Value.m_value > 0) ? "[44ccff]+" :
                        (edp.Value.m_value < 0) ? "[ff4444]":
                        string.Empty;
                    effn += edp.Value.m_value;
                    efn.GetComponent<UILabel>().text = effn;
                    efn.GetComponent<UIDragScrollView>().scrollView = m_equipParamListView;
                }
                if (edp.Value.m_rate != 0)
                {
                    GameObject efn = NGUITools.AddChild(m_rootEquipParamList.gameObject, efName);
                    string effn = edp.Value.m_effName.ToString();
                    effn += (edp.Value.m_rate > 0) ? "[44ccff]+" :
                        (edp.Value.m_rate < 0) ? "[ff4444]" :
                        string.Empty;
                    effn += edp.Value.m_rate + "%";
                    efn.GetComponent<UILabel>().text = effn;
                    efn.GetComponent<UIDragScrollView>().scrollView = m_equipParamListView;
                }
                if(edp.Value.m_value == 0 && edp.Value.m_rate == 0)
                {
                    GameObject efn = NGUITools.AddChild(m_rootEquipParamList.gameObject, efName);
                    string effn = edp.Value.m_effName.ToString();
                    efn.GetComponent<UILabel>().text = effn;
                    efn.GetComponent<UIDragScrollView>().scrollView = m_equipParamListView;
                }
            }
        }

        // The scroll view and both grids are repositioned after all rows are added, so the new
        // children get laid out.
        m_equipParamListView.UpdatePosition();
        m_rootEquipParamList.gameObject.GetComponent<UIGrid>().Reposition();
        m_grid.Reposition();
    }

    /// <summary>
    /// Returns one entry per slot in ITEM_EQUIP_SLOT_TBL. Each entry is the first equipment item in
    /// the merged box list that the class bit allows, that has the dress-up target or dress-up flag
    /// set, and whose first equip point converts to that slot. Slots with no match stay null.
    /// </summary>
    public ItemDataSet[] getEquipList(int classBit)
    {
        Vector equipItemList = new Vector();
        equipItemList.removeAllElements();

        GameDataSet gameDataSet = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
        ItemDataSet[] itemInBox = gameDataSet.mergeDressUpLinkItemDataSet(gameDataSet.m_itemList);

        if (itemInBox != null && itemInBox.Length != 0)
        {
            foreach (ItemDataSet ids in itemInBox)
            {
                if (ids == null) continue;
                if (!ids.isCategoryEquip()) continue;
                if (ids.isEquipedClass(classBit))
                {
                    if (ids.isDressUpFlagTarget() || ids.isDressUpFlag())
                    {
                        equipItemList.addElement(ids);
                    }
                }
            }
        }

        ItemDataSet[] mainitems = new ItemDataSet[gameDataSet.ITEM_EQUIP_SLOT_TBL.Length];

        for (int i = 0; i < gameDataSet.ITEM_EQUIP_SLOT_TBL.Length; i++)
        {
            mainitems[i] = null;
            for (int j = 0; j < equipItemList.Count; j++)
            {
                ItemDataSet ids = (ItemDataSet)equipItemList.elementAt(j);
                if (ids == null) continue;
                Vector v = ids.getEquipPointBitList();

                if (v != null && v.Count != 0)
                {
                    // Only the first equip point bit of an item is compared, so an item that fits
                    // several slots matches only one of them.
                    int epb = ((Integer)v.elementAt(0)).intValue();
                    if (ids.convEquipPoint(epb) == gameDataSet.ITEM_EQUIP_SLOT_TBL[i])
                    {
                        mainitems[i] = ids;
                        break;
                    }
                }
            }
        }

        return mainitems;
    }

    /// <summary>
    /// Adds an item's effect parameters to m_equipParamList by type, summing value and rate onto an
    /// existing entry. New entries are fresh objects, so later sums never change the item's own
    /// parameter objects.
    /// </summary>
    private void AddEquipParam(ItemDataSet it)
    {
        List<ItemDataSet.DispEquipEffectParam> param = new List<ItemDataSet.DispEquipEffectParam>(it.m_dispEquipEffectParam);
        if (param.Count == 0) return;
        foreach (ItemDataSet.DispEquipEffectParam dep in param)
        {
            if(m_equipParamList.ContainsKey(dep.m_type))
            {
                m_equipParamList[dep.m_type].m_value += dep.m_value;
                m_equipParamList[dep.m_type].m_rate += dep.m_rate;
            }
            else
            {
                m_equipParamList.Add(dep.m_type, new ItemDataSet.DispEquipEffectParam(dep.m_type, dep.m_effName, dep.m_value, dep.m_rate));
            }
        }
    }
    /// <summary>
    /// Returns the elemental gauge fill in 0..1. It returns -1 when the item id is -1, durability
    /// is below -2, maximum durability is 0, or the item has no dress-up flag.
    /// </summary>
    public float GetElementalPower(ItemDataSet itemDataSet)
    {
        float value = -1f;

        if (itemDataSet.getItemId() != -1L && itemDataSet.getDurability() >= -2 && itemDataSet.getDurabilityMax() != 0)
        {
            float num1 = 100f;
            float num2 = 100f;

            if (itemDataSet.isDressUpFlag())
            {
                int durability = itemDataSet.getDurability2();
                int durabilityMax = itemDataSet.getDurabilityMax2();
                // The secondary durability pair is used unless its maximum is zero or less; in
                // that case the primary pair is used.
                if (durabilityMax <= 0)
                {
                    durability = itemDataSet.getDurability();
                    durabilityMax = itemDataSet.getDurabilityMax();
                }
                // Integer division truncates the percentage, so 37 of 50 gives 74 and a result of
                // 0.74. A negative durability leaves 100, which is a full gauge.
                if (durability >= 0)
                    num1 = durability * 100 / durabilityMax;
                num2 = 100f * num1 / 100f;
                value = num2 == 0f ? 0.0f : num2 / 100f;
            }
        }
        return value;
    }
}
