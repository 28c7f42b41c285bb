/*
 * Builds a before/after comparison panel for changing one equipment slot and sends the chosen
 * change to the server. makeInfo clones the m_itemMaster template twice under the grid, once for
 * the current item and once for the candidate. It fills in names, status and cost, sets the decide
 * button and the flick arrows, and records the item id to send and whether the change is a
 * removal. OnClickDecide then sends either an item EQUIP command or, for dress-up, a link-set
 * request, sets a bit-flag net state and opens a waiting dialog. The receive handlers add result
 * bits and a message, Update closes the wait once the state is complete, and the dialog callback
 * resets the state. Either m_equipWindowControl or m_equipDressupWindowControl acts as the owner,
 * and the first is checked first everywhere.
 */
using System.Collections.Generic;
using UnityEngine;
using Transform = UnityEngine.Transform;
using wrap;
using belmelin;
using misaRex;
using util;

/// <summary>
/// 装備の着脱確認
/// </summary>
public class EquipInfoControl : MonoBehaviour
{
    // NET状態
    public const int NET_STATUS_STOP = 0;
    /// <summary>
    /// Net state is a bit set built with OR. A plain equip needs START|ITEM_LIST|ITEM_COMMAND
    /// (1|2|4 = 7) to finish, while START|ERROR (1|8 = 9) finishes at once. STOP (0) means no
    /// request is pending and unlocks paging.
    /// </summary>
    public const int NET_STATUS_START = 1 << 0;
    public const int NET_STATUS_ITEM_LIST = 1 << 1;
    public const int NET_STATUS_ITEM_COMMAND = 1 << 2;
    public const int NET_STATUS_ERROR = 1 << 3;

    /// <summary>
    /// Owner when used from the plain equipment screen; when set, it is preferred over the dress-up
    /// owner for dialogs and model updates.
    /// </summary>
    [SerializeField]
    private EquipWindowControl m_equipWindowControl;

    /// <summary>
    /// Owner for the dress-up screen; its selection fields (main or sub, add, selected items)
    /// decide what the link request and the result messages use.
    /// </summary>
    [SerializeField]
    private EquipDressupWindowControl m_equipDressupWindowControl;

    /// <summary>
    /// Source of the candidate list; makeInfo reads its count to enable flicking, and setNextPage
    /// steps through it.
    /// </summary>
    [SerializeField]
    private EquipSelectControl m_equipSelectControl;

    /// <summary>
    /// Supplies the link set's current total cost and capacity for the dress-up cost line; when
    /// absent, the cost is taken as zero.
    /// </summary>
    [SerializeField]
    private EquipLinkSetEditControl m_equipLinkSetEditControl;

    /// <summary>
    /// Template row cloned by setItem; it stays under the grid but is hidden and skipped by
    /// resetItem.
    /// </summary>
    [SerializeField]
    private EquipInfoItem m_itemMaster;

    [SerializeField]
    private UIGrid m_grid;

    [SerializeField]
    private UIButton m_button;

    [SerializeField]
    private UILabel m_buttonLabel;

    [SerializeField]
    private GameObject m_statusObject;
    [SerializeField]
    private UILabel[] m_statusLabel = new UILabel[4];  // 作成時に定義した位置

    [SerializeField]
    private UILabel m_jobLabel;
    [SerializeField]
    private UILabel m_levelLabel;

    /// <summary>
    /// Index 0 is the left arrow (previous item) and index 1 the right arrow (next item); their
    /// active state also gates OnFlick.
    /// </summary>
    [SerializeField]
    private TweenPosition[] m_cursorAnim = new TweenPosition[2];  // 作成時に定義した位置
    [SerializeField]
    private GameObject m_flickObj;

    /// <summary>
    /// Id sent on decide: the candidate's id, or the current item's id when removing; -1 means
    /// there is nothing to send and OnClickDecide returns.
    /// </summary>
    private long m_lItemId = -1;
    [SerializeField]
    private UILabel m_totalCostLabel;

    private int m_jobId = 0;
    /// <summary>
    /// Slot passed to makeInfo; used as the replace slot when equipping, and kept so setNextPage
    /// can rebuild the panel.
    /// </summary>
    private int m_slot = 0;
    private bool m_dressUpFlag = false;
    /// <summary>
    /// True when the candidate side is empty but a current item exists, meaning decide removes that
    /// item; it also picks the success message and the link request case.
    /// </summary>
    private bool m_removeFlag = false;
    private int m_netStatus = NET_STATUS_STOP;
    /// <summary>
    /// Result text built by the receive handlers and handed to the waiting dialog by Update;
    /// cleared by resetNetStatus.
    /// </summary>
    private string m_netResultMsg = string.Empty;

    public bool IsRemove { get { return m_removeFlag; } }

    void Awake()
    {
        // initialize also clears cloned rows through resetItem, which reads the template, so the
        // template must be assigned before Awake runs.
        initialize();

        // The template is hidden so only the clones made by setItem appear; setItem activates each
        // clone.
        m_itemMaster.gameObject.SetActive(false);

        // 再配置
        m_grid.Reposition();
    }

    void Update()
    {
        // Polled each frame: once a request is running and either an error or both the list and
        // command results have arrived, the waiting dialog is switched to the result text and the
        // state goes back to STOP.
        if ((m_netStatus & NET_STATUS_START) != 0 
        && isNetStatusComplete()) 
        {
            // ダイアログの表示を変更
            if(m_equipWindowControl != null)
            {
                m_equipWindowControl.dialogWindow.resetLoadingWait(m_netResultMsg);
            }
            else if(m_equipDressupWindowControl != null)
            {
                m_equipDressupWindowControl.dialogWindow.resetLoadingWait(m_netResultMsg);
            }

            // NET状態管理をリセット
            resetNetStatus();
        }
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public void initialize() {
        // 必要な変数のクリア
        m_lItemId = -1;
        m_jobId = 0;
        m_slot = 0;
        m_dressUpFlag = false;
        m_removeFlag = false;

        // 情報クリア
        resetItem();

        // NET状態管理をリセット
        resetNetStatus();
    }

    /// <summary>
    /// 情報表示リセット
    /// </summary>
    public void resetItem()
    {
        // The template is also a child of the grid, so it is skipped; every other row is a clone
        // made by setItem.
        foreach (Transform child in m_grid.GetChildList()) {
            if (child.gameObject != m_itemMaster.gameObject) {
                // Detaching first takes the row out of the grid at once, because the destroy only
                // takes effect at the end of the frame and the following Reposition would
                // otherwise still lay it out.
                child.transform.parent = null;
                DestroyObject(child.gameObject);
            }
        }
    }

    private void setButton(string name, bool enable) {
        // ボタン使用可能かどうか
        m_button.isEnabled = enable;

        // 文字色の変更
        m_buttonLabel.text = name;
        // Label text and colour follow the enable flag, so a disabled button reads gray.
        m_buttonLabel.color = enable ? Color.white : Color.gray;
    }
    
    /// <summary>
    /// 情報作成開始
    /// </summary>
    public void makeInfo(int jobId, int slot, ItemDataSet baseItem, ItemDataSet changeItem, bool isDressUp) {
        GameDataSet gameDataSet = (GameDataSet) InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);

        // 必要な変数のセット
        m_jobId = jobId;
        m_dressUpFlag = isDressUp;
        m_slot = slot;
        // Old rows are removed before the new ones are cloned, so the grid holds only the two rows
        // made below plus the hidden template.
        resetItem();
        m_lItemId = -1;
        m_removeFlag = false;

        // 現在のアイテム
        EquipInfoItem baseInfo = setItem(baseItem, isDressUp, true);

        // 切り替え先(Touch)のアイテム
        EquipInfoItem changeInfo = setItem(changeItem, isDressUp, false);

        // setItem sets dispInfo on each row when that side has a displayable name; the two flags
        // select one of three cases below.
        int totalCost = 0;
        // Case one: the candidate is displayable, so the panel compares it with the current item,
        // and decide equips it.
        if (changeInfo.dispInfo == true) {
            // The current row gets plain stats with no comparison item and a cost of 0; the
            // candidate row is then compared against the current item.
            if (baseInfo.dispInfo == true) {
                baseInfo.setStatus(m_jobId, baseItem, null, isDressUp,  (m_equipDressupWindowControl != null)?m_equipDressupWindowControl.m_selectItemIsMain:false, 0);
            }
            else {
                // When nothing is equipped, the current row keeps the empty-slot message, the same
                // one setItem uses for a base item.
                baseInfo.setMessage(Util.getGameMessage(348).ToString());
            }
            baseInfo.dispCursor = true;
            if (m_equipLinkSetEditControl != null) {
                // The link-set total swaps the current item's sub cost for the candidate's: for
                // example, a total of 30, a current sub cost of 5 and a candidate sub cost of 8
                // give 33.
                totalCost = m_equipLinkSetEditControl.TotalCost
                                  - ((baseItem == null) ? 0 : gameDataSet.m_dressUpReinforceWindow.getReinforceSettingSubCost(baseItem))
                                  + gameDataSet.m_dressUpReinforceWindow.getReinforceSettingSubCost(changeItem);
            }
            else {
                totalCost = 0;
            }
            changeInfo.setStatus(m_jobId, changeItem, baseItem, isDressUp, (m_equipDressupWindowControl != null)?m_equipDressupWindowControl.m_selectItemIsMain:false, totalCost);
            changeInfo.dispCursor = false;
            // changeItem is non-null here because setItem only marks a row displayable when it has
            // an item; the equip limit check on job level, sex and class decides whether decide
            // can be pressed.
            bool canEquip = changeItem.checkEquipLimit(gameDataSet.m_myStatus.GetJobLevel(m_jobId), gameDataSet.m_myStatus.GetSexBit(), gameDataSet.getClassBit(m_jobId));
            setButton(Util.getGameMessage(939).ToString(), canEquip);

            // キャラクタのモデル更新
            if (m_equipWindowControl != null) {
                m_equipWindowControl.charaRenderWindow.setViewModel(m_jobId, changeItem);
            }
            else if (m_equipDressupWindowControl != null) {
                // In dress-up, only a main selection previews the candidate on the model; a sub
                // selection clears the preview.
                if (m_equipDressupWindowControl.m_selectItemIsMain == true) {
                    m_equipDressupWindowControl.charaRenderWindow.setViewModel(m_jobId, changeItem);
                }
                else {
                    m_equipDressupWindowControl.charaRenderWindow.setViewModel(m_jobId, null);
                }
            }

            // ItemID
            m_lItemId = changeItem.getItemId();

            // 一つ以上アイテムが残っていればリストを動かす
            if (m_equipSelectControl.getListNum() >= 2) {
                // With at least two candidates, both arrows and flicking are enabled; with one or
                // none there is nothing to step to.
                setFlick(true, true);
            }
            else {
                setFlick(false, false);
            }
        }
        else {
            // 非表示
            if (baseInfo.dispInfo == true) {
                // Case two: there is no candidate but there is a current item, so decide removes
                // the current item.
                baseInfo.dispCursor = true;
                if (m_equipLinkSetEditControl != null) {
                    // The total drops by the current item's sub cost, since that item leaves the
                    // set.
                    totalCost = m_equipLinkSetEditControl.TotalCost
                                      - ((baseItem == null) ? 0 : gameDataSet.m_dressUpReinforceWindow.getReinforceSettingSubCost(baseItem));
                }
                else {
                    totalCost = 0;
                }
                baseInfo.setStatus(m_jobId, baseItem, null, isDressUp, (m_equipDressupWindowControl != null) ? m_equipDressupWindowControl.m_selectItemIsMain : false, totalCost);
                changeInfo.setMessage(Util.getGameMessage(345).ToString());
                // The removal button is enabled here without conditions; in dress-up the cost
                // check below can still disable it.
                setButton(Util.getGameMessage(579).ToString(), true);

                // キャラクタのモデル更新
                if (m_equipWindowControl != null) {
                    m_equipWindowControl.charaRenderWindow.setViewModel(m_jobId, null);
                }
                else if (m_equipDressupWindowControl != null) {
                    m_equipDressupWindowControl.charaRenderWindow.setViewModel(m_jobId, null);
                }

                // ItemID
                m_lItemId = baseItem.getItemId();
                // baseItem is non-null because its row is displayable; its id becomes the id sent,
                // and the remove flag switches decide to the removal path.
                m_removeFlag = true;

                setFlick(false, false);
            }
            else {
                // Case three: neither side has a displayable item, so both rows are hidden and
                // m_lItemId stays -1, which makes decide do nothing.
                baseInfo.gameObject.SetActive(false);
                changeInfo.gameObject.SetActive(false);

                // キャラクタのモデル更新
                if (m_equipWindowControl != null) {
                    m_equipWindowControl.charaRenderWindow.setViewModel(m_jobId, null);
                }
                else if (m_equipDressupWindowControl != null) {
                    m_equipDressupWindowControl.charaRenderWindow.setViewModel(m_jobId, null);
                }

                setFlick(false, false);
            }
        }
        // Dress-up adds the cost line and a capacity check on top of the button state set above.
        if (isDressUp) {
            if (m_totalCostLabel != null) {
                // Capacity normally comes from the link set; when there is no current item, the
                // candidate's own main cost is used as the capacity instead.
                int totalCostCapa = m_equipLinkSetEditControl.CostCapacity;
                if (baseInfo.dispInfo == false) {
                    // 練成値があったとしても体装備で練成値が影響していない（実際には反映されているため注意）
                    totalCostCapa = gameDataSet.m_dressUpReinforceWindow.getReinforceSettingMainCost(changeItem);
                }
                // Over capacity, the total takes the first colour tag; otherwise it keeps the
                // prefix colour. For example, 33 against a capacity of 32 uses the first tag and
                // disables the button.
                string strColor = (totalCost > totalCostCapa) ? "[ff0000]" : "[00ffff]";
                m_totalCostLabel.text = "[00ffff]Total Cost  " + strColor + totalCost + "[-]/" + totalCostCapa; ;
                // &= keeps an earlier disable from the equip limit and adds the cost limit, so
                // either one failing leaves the button disabled.
                m_button.isEnabled &= (totalCost <= totalCostCapa);
                m_buttonLabel.color = (m_button.isEnabled) ? Color.white : Color.gray;

                // 装備解除は常に押下可能
                if (m_removeFlag == true 
                && m_button.isEnabled == false 
                && m_equipDressupWindowControl != null 
                && m_equipDressupWindowControl.m_selectItemIsMain == true) {
                    // A main-item removal is enabled again even when over capacity, keeping the
                    // current label text.
                    setButton(m_buttonLabel.text, true);
                }
            }
            else {
                // Without a cost label, the button is forced on, overriding the equip-limit result
                // from above.
                m_button.isEnabled = true;
                m_buttonLabel.color = Color.white;
            }
        }

        // 再配置
        m_grid.Reposition();

        // ステータスの作成
        setStatus(gameDataSet.m_myStatus);

        // ジョブ
        m_jobLabel.text = Util.getGameMessage(GameDataSet.classNameFull[m_jobId]).ToString();

        // Lv
        m_levelLabel.text = gameDataSet.m_myStatus.GetJobLevel(m_jobId).ToString();
    }
        
    /// <summary>
    /// 情報作成
    /// </summary>
    private EquipInfoItem setItem(ItemDataSet itemDataSet, bool isDressUp, bool isBaseItem) {
        // Each call clones the template under the grid and resets its transform to unit scale, no
        // rotation and the grid origin, so the grid can place it.
        EquipInfoItem itemInfo = Object.Instantiate(m_itemMaster) as EquipInfoItem;
        itemInfo.gameObject.transform.parent = m_grid.transform;
        itemInfo.gameObject.transform.localScale = new Vector3(1, 1, 1);
        itemInfo.gameObject.transform.rotation = Quaternion.identity;
        itemInfo.gameObject.transform.position = Vector3.zero;
        itemInfo.gameObject.transform.localPosition = new Vector3(0, 0, 0);
        itemInfo.gameObject.SetActive(true);

        // カーソルリセット
        itemInfo.dispCursor = false;

        GameDataSet gameDataSet = (GameDataSet) InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);

        // itemName stays null when the item should not be shown in this mode, and null selects the
        // empty-row branch below.
        string itemName = null;
        if (itemDataSet != null) {
            // Outside dress-up, an item is named if it is a dress-up target or has no dress-up
            // flag; an item that carries only the dress-up flag is hidden.
            if (isDressUp == false) {
                if (itemDataSet.isDressUpFlagTarget() == true || itemDataSet.isDressUpFlag() == false) {
                    // 通常表示
                    itemName = itemDataSet.getName().ToString();
                }
            }
            else {
                // In dress-up, a target item shows its dress-up name, an item with only the flag
                // shows its normal name, and any other item is hidden.
                if (itemDataSet.isDressUpFlagTarget() == true) {
                    // 通常表示
                    itemName = itemDataSet.getDressUpItemName().ToString();
                }
                else if (itemDataSet.isDressUpFlag() == true) {
                    // ドレスアップ表示
                    itemName = itemDataSet.getName().ToString();
                }
            }
        }

        // 表示するかどうか
        if (itemName != null) {
            // The same equip limit check as in makeInfo is passed to the row along with the name.
            bool canEquip = itemDataSet.checkEquipLimit(gameDataSet.m_myStatus.GetJobLevel(m_jobId), gameDataSet.m_myStatus.GetSexBit(), gameDataSet.getClassBit(m_jobId));
            bool dispUndershirt = false;
            bool undershirt = false;
            // Items with no equipped-class bits skip this. Otherwise the two flags are opposites:
            // dispUndershirt is set when the item's equipped class includes the job's class bit,
            // and undershirt is set when it does not.
            if (itemDataSet.getEquipedClassBit() != 0) {
                dispUndershirt = itemDataSet.isEquipedClass(gameDataSet.getClassBit(m_jobId));
                if (dispUndershirt == false) {
                    undershirt = true;
                }
            }
            itemInfo.setItemName(itemName, dispUndershirt, undershirt, canEquip);

            itemInfo.dispInfo = true;
        }
        else {
            // Empty rows get a message that depends on the side; makeInfo reuses the same two
            // messages for the same sides.
            itemInfo.dispInfo = false;
            if (isBaseItem == true) {
                itemInfo.setMessage(Util.getGameMessage(348).ToString());
            }
            else {
                itemInfo.setMessage(Util.getGameMessage(345).ToString());
            }
        }

        return itemInfo;
    }

    /// <summary>
    /// ステータス作成
    /// </summary>
    public void setStatus(PlayerDataSet playerDataSet) {

        GameDataSet gameDataSet = (GameDataSet) InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);        
        // The panel is shown only on the dress-up screen, and only when the player's current class
        // is the job being edited, because the values read come from the player's present status.
        if (m_equipDressupWindowControl == null 
            || gameDataSet.m_myStatus.GetClassID() != m_jobId) {
            m_statusObject.SetActive(false);
            return;
        }

        m_statusObject.SetActive(true);

        // 3属性のみ
        for(int i = 0, len = 3 ; i < len ; ++i)
        {
            // Entries 0 and 1 get the rate followed by a suffix message, and the last of the three
            // (index 2) shows only the rate; a missing effect entry reads as 0%.
            ElementalPowerEffect.Data elementalPowerEffectData = gameDataSet.m_myStatus.GetElementalPowerEffectDataFromIndex(i);
            int effectRate = (elementalPowerEffectData!=null)?elementalPowerEffectData.m_effectRate:0;
            if(i >= len-1)
            {
                m_statusLabel[i].text = effectRate.ToString() + "%";
            }
            else
            {
                string[] effect = new string[2];
                effect[0] = effectRate.ToString() + "%";
                effect[0] += Util.getGameMessage(2571).ToString();
                m_statusLabel[i].text = effect[0];
            }
        }

        // Label 3 shows the overall elemental power rather than a rate.
        m_statusLabel[3].text = gameDataSet.m_myStatus.GetElementalPower().ToString();
    }

    /// <summary>
    /// [ボタン：決定]
    /// </summary>
    public void OnClickDecide() {
        // -1 means makeInfo found nothing to equip or remove.
        if (m_lItemId == -1) {
            return;
        }

        GameDataSet gameDataSet = (GameDataSet) InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
        SendMessage sendMessage = (SendMessage) InstanceManager.getInstance().getInstance(INSTANCEID.SENDMESSAGE);

        // コマンド要求番号作成とコマンドNoに追加
        int commandReqNo = gameDataSet.generateItemCommandReqNo();

        // On removal the plain equip command is sent with slot 0; otherwise the row's slot is
        // used, with 100 added in dress-up mode.
        int replaceSlot = m_slot;
        if (m_removeFlag == true) {
            replaceSlot = (m_dressUpFlag == false) ? 0 : 0;
        }
        else {
            if (m_dressUpFlag == true) {
                replaceSlot += 100;
            }
        }

        // 状態管理を初期化
        resetNetStatus();

        // 行動停止中(データ保持なし)
        if (gameDataSet.isMyDead()) {
            // While dead, nothing is sent and the state stays at STOP, which resetNetStatus has
            // just set.
            return;
        }

        // ドレスアップだった場合はドレスアップリンクコマンドを使用
        if (m_dressUpFlag == true) {
            // Dress-up goes through the link-set request instead, which sets its own net state and
            // opens its own dialog.
            clientDressUpLinkCommandRequest();
            return;
        }

        // 外す場合もアイテム装備変更にする
        if (sendMessage.clientItemCommandNotify((int)misaRex.SendMessage.ITEM_COMMAND_TYPE.EQUIP, m_lItemId, replaceSlot, m_jobId, commandReqNo)) {
            // 送信したのを登録
            gameDataSet.setSendedItemCommandReqNo(commandReqNo);

            // 状態管理を始め
            setNetStatus(NET_STATUS_START);

            // 通信待ちを開始
            if (m_equipWindowControl != null) {
                // OnNetConfirmResult receives the dialog's status; if the send returned false, no
                // state is set and no dialog opens.
                m_equipWindowControl.dialogWindow.open(OnNetConfirmResult,
                                                        Util.getGameMessage(2572).ToString(),
                                                        Util.getGameMessage(20).ToString(), true);
            }
            else if (m_equipDressupWindowControl != null) {
                m_equipDressupWindowControl.dialogWindow.open(OnNetConfirmResult,
                                                                Util.getGameMessage(2572).ToString(),
                                                                Util.getGameMessage(20).ToString(), true);
            }
        }
    }

    /// <summary>
    /// Builds the link-set entry for one equipment index and sends it; only the dress-up owner
    /// supports this.
    /// </summary>
    public void clientDressUpLinkCommandRequest() {
        if (m_equipDressupWindowControl == null) {
            return;
        }

        GameDataSet gameDataSet = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
        SendMessage sendMessage = (SendMessage)InstanceManager.getInstance().getInstance(INSTANCEID.SENDMESSAGE);
        GameOptionDataSet gameOptionDataSet = (GameOptionDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEOPTIONDATASET);
        OneSecMessageKeeper oneSecMessageKeeper = (OneSecMessageKeeper)InstanceManager.getInstance().getInstance(INSTANCEID.ONESECMESSAGEKEEPER);

        //本人の状態が行動不能ならば何もしない
        if (!gameDataSet.m_myStatus.isActable()) {
            //システムメッセージログ出力設定が有効かどうか
            if (gameOptionDataSet.isDispSystemMessage()) {
                // A player who cannot act gets a red message, sent to the one-second keeper or to
                // the message window depending on the system-message option, and no request is
                // made.
                oneSecMessageKeeper.add(Util.getGameMessage(1524), 255, 0, 0);
            }
            else {
                gameDataSet.addSystemMessageToMessageWindow(Util.getGameMessage(1524), 255, 0, 0);
            }
            return;
        }

        // The selected id is looked up among the link items; an unknown id sends nothing and
        // leaves the net state at STOP.
        ItemDataSet itemDataSet = gameDataSet.findLinkItemDataSet(m_lItemId);
        if (itemDataSet == null) {
            return;
        }

        // The equip point is 1-based, so 1 becomes index 0; GetDressupBoxItemList uses the same
        // conversion, so the indices match.
        int index = itemDataSet.convEquipPoint(itemDataSet.getSrcEquipPointBit()) - 1;
        int linkSetId = gameDataSet.m_myStatus.GetLinkSetId(m_jobId);
        // Appearance and special skill are sent as 0 and the sub list starts empty, which is what
        // a new main item sends unchanged.
        SendMessage.LinkSetItem linkSetItem = new SendMessage.LinkSetItem();
        linkSetItem.m_appearanceItemId = 0;
        linkSetItem.m_specialSkillId = 0;
        linkSetItem.m_subItemList.Clear();

        linkSetItem.m_equipIndex = index;
        // There are six cases, by main or sub selection and by remove, add or change; removal is
        // tested before add on each side, so a removal is never sent as an add.
        if (m_equipDressupWindowControl.m_selectItemIsMain == true
        && m_removeFlag == true) {
            // 見た目装備解除
            linkSetItem.m_mainItemId = 0;
        }
        else if (m_equipDressupWindowControl.m_selectItemIsMain == true
        && m_equipDressupWindowControl.m_selectItemIsAdd == true) {
            // 見た目装備新規
            linkSetItem.m_mainItemId = m_lItemId;
            // The owner's selected main or sub item is updated before sending, so the result
            // handler can name the item.
            m_equipDressupWindowControl.m_selectedMainItem = m_equipDressupWindowControl.GetDressupItemFromAll(m_lItemId);
        }
        else if (m_equipDressupWindowControl.m_selectItemIsMain == true
        && m_equipDressupWindowControl.m_selectItemIsAdd == false) {
            // 見た目装備変更
            linkSetItem.m_mainItemId = m_lItemId;
            m_equipDressupWindowControl.m_selectedMainItem = m_equipDressupWindowControl.GetDressupItemFromAll(m_lItemId);
            // Changing the main item keeps the sub items already linked at this index.
            linkSetItem.m_subItemList = GetDressupBoxItemList(linkSetId, index, false);
        }
        else if (m_equipDressupWindowControl.m_selectItemIsMain == false
        && m_removeFlag == true) {
            // 従装備解除
            linkSetItem.m_mainItemId = m_equipDressupWindowControl.m_selectedMainItem.getItemId();
            // Sub changes keep the selected main item and rebuild the sub list from the box:
            // removal drops the selected sub, add appends the new id, and change swaps one for the
            // other.
            linkSetItem.m_subItemList = GetDressupBoxItemList(linkSetId, index, false);
            linkSetItem.m_subItemList.Remove(m_equipDressupWindowControl.m_selectedSubItem.getItemId());
        }
        else if (m_equipDressupWindowControl.m_selectItemIsMain == false
        && m_equipDressupWindowControl.m_selectItemIsAdd == true) {
            // 従装備新規
            linkSetItem.m_mainItemId = m_equipDressupWindowControl.m_selectedMainItem.getItemId();
            linkSetItem.m_subItemList = GetDressupBoxItemList(linkSetId, index, false);
            linkSetItem.m_subItemList.addElement(m_lItemId);
            m_equipDressupWindowControl.m_selectedSubItem = m_equipDressupWindowControl.GetDressupItemFromAll(m_lItemId);
        }
        else if (m_equipDressupWindowControl.m_selectItemIsMain == false
        && m_equipDressupWindowControl.m_selectItemIsAdd == false) {
            // 従装備変更
            linkSetItem.m_mainItemId = m_equipDressupWindowControl.m_selectedMainItem.getItemId();
            linkSetItem.m_subItemList = GetDressupBoxItemList(linkSetId, index, false);
            linkSetItem.m_subItemList.Remove(m_equipDressupWindowControl.m_selectedSubItem.getItemId());
            linkSetItem.m_subItemList.Add(m_lItemId);
            m_equipDressupWindowControl.m_selectedSubItem = m_equipDressupWindowControl.GetDressupItemFromAll(m_lItemId);
        }
   
        // The wait state and the dialog follow the send directly.
        sendMessage.clientDressUpLinkCommandRequest(linkSetId, linkSetItem);

        // 状態管理を始め
        setNetStatus(NET_STATUS_START);

        // ネット待ちを表示
        m_equipDressupWindowControl.dialogWindow.open(OnNetConfirmResult,
                                                        Util.getGameMessage(2572).ToString(),
                                                        Util.getGameMessage(20).ToString(), true);
    }

    /// <summary>
    /// Collects the ids of dress-up box items at equipment index idx that belong to linkSetId, as a
    /// main item when isMain is true or as a sub item otherwise; an empty box gives an empty list.
    /// </summary>
    public wrap.Vector GetDressupBoxItemList(int linkSetId, int idx, bool isMain) {
        wrap.Vector rtn = new wrap.Vector();
        List<ItemDataSet> dressupBoxList = m_equipDressupWindowControl.GetDressupBoxItemList();

        foreach (ItemDataSet itemDataSet in dressupBoxList) {
            int itemIndex = itemDataSet.convEquipPoint(itemDataSet.getSrcEquipPointBit()) - 1;
            if (isMain == true) {
                if (itemDataSet.findMainLinkSetId(linkSetId) == true && idx == itemIndex) {
                    rtn.addElement(itemDataSet.getItemId());
                }
            }
            else {
                if (itemDataSet.findSubLinkSetId(linkSetId) == true && idx == itemIndex) {
                    rtn.addElement(itemDataSet.getItemId());
                }
            }
        }
        return rtn;
    }

    /// <summary>
    /// NET確認[OK]
    /// </summary>
    public void OnNetConfirmResult(DialogWindow.Status status) {
        // Timeout only shows an error dialog with no callback; any other status closes the info
        // panel through its owner. In both cases the state returns to STOP, so a later list or
        // equip result is ignored, because those handlers require START.
        if (status == DialogWindow.Status.Timeout) {
            // 通信エラーを表示するだけ
            if(m_equipWindowControl != null)
            {
                m_equipWindowControl.dialogWindow.open(null,  Util.getGameMessage(1781).ToString(), Util.getGameMessage(20).ToString(), false);
            }
            else if(m_equipDressupWindowControl != null)
            {
                m_equipDressupWindowControl.dialogWindow.open(null,  Util.getGameMessage(1781).ToString(), Util.getGameMessage(20).ToString(), false);
            }
        }
        else {
            if(m_equipWindowControl != null)
            {
                m_equipWindowControl.OnCloseInfo();
            }
            else if(m_equipDressupWindowControl != null)
            {
                m_equipDressupWindowControl.OnCloseInfo();
            }
        }

        // NET状態管理をリセット
        resetNetStatus();
    }

    /// <summary>
    /// [アイテムリスト通知]
    /// 受信
    /// m_eventMessageReceiver
    /// </summary>
    public void syncItemListNotify() {
        // ウィンドウが閉じている状態か
        if (m_equipWindowControl != null) {
            // Results that arrive while a request is running but the waiting dialog is already
            // closed are dropped.
            if (m_equipWindowControl.dialogWindow.gameObject.activeSelf == false 
            && (m_netStatus & NET_STATUS_START) != 0) {
                return;
            }
        }
        else if (m_equipDressupWindowControl != null) {
            if (m_equipDressupWindowControl.dialogWindow.gameObject.activeSelf == false 
            && (m_netStatus & NET_STATUS_START) != 0) {
                return;
            }
        }

        // Nothing is recorded unless this panel started a request.
        if ((m_netStatus & NET_STATUS_START) == 0) {
            return;
        }

        // 装備変更を受信済み
        setNetStatus(NET_STATUS_ITEM_LIST);
    }

    /// <summary>
    /// [コマンド実行結果通知]
    /// 受信
    /// m_eventMessageReceiver
    /// </summary>
    public void recvItemCommandResult(int itemCommand, CItemWindow.ItemCommandResult result) {
        // ウィンドウが閉じている状態か
        if (m_equipWindowControl != null) {
            if (m_equipWindowControl.dialogWindow.gameObject.activeSelf == false
            && (m_netStatus & NET_STATUS_START) != 0) {
                return;
            }
        }else if (m_equipDressupWindowControl != null) {
            if (m_equipDressupWindowControl.dialogWindow.gameObject.activeSelf == false
            && (m_netStatus & NET_STATUS_START) != 0) {
                return;
            }
        }

        if ((m_netStatus & NET_STATUS_START) == 0) {
            return;
        }

        // 他のコマンドと競合した場合は結果を入れない
        if (itemCommand != (int)(misaRex.SendMessage.ITEM_COMMAND_TYPE.EQUIP)
        && itemCommand != (int)(misaRex.SendMessage.ITEM_COMMAND_TYPE.LINK)) {
            // Results for other item command types belong to other requests and leave the state
            // unchanged.
            return;
        }

        GameDataSet gameDataSet = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
        ItemDataSet itemDataSet = null;
        if (m_equipDressupWindowControl != null) {
            // In dress-up, the item name comes from the selection stored before sending; otherwise
            // the sent id is looked up, and a missing item leaves the name empty.
            itemDataSet = m_equipDressupWindowControl.m_selectItemIsMain ? m_equipDressupWindowControl.m_selectedMainItem : m_equipDressupWindowControl.m_selectedSubItem;
        }
        else {
            itemDataSet = gameDataSet.findItemDataSet(m_lItemId);
        }
        // アイテム名を取る
        string itemName = string.Empty;
        if (itemDataSet != null) {
            itemName = itemDataSet.getName().ToString();
        }

        // 作成する文字列
        String strMsg = new String(string.Empty);

        // エラーと成功で変更
        if (((int)result) < 0) {
            // エラー
            strMsg = Util.getGameMessage(1781);
            // Negative results are errors: the error text gets the code appended in parentheses,
            // and ERROR completes the state at once.
            strMsg += new String("(" + result + ")");

            // NET状態管理
            setNetStatus(NET_STATUS_ERROR);
        }
        else {
            // アイテム名を取得
            if (m_removeFlag == true) {
                // Success uses one message for a removal and another for an equip; the equip
                // command still needs the list notify before Update treats it as complete.
                strMsg = Util.getGameMessage(900);
            }
            else {
                strMsg = Util.getGameMessage(901);
            }

            // NET状態管理
            setNetStatus(NET_STATUS_ITEM_COMMAND);
        }

        // 名称を置き換え
        string replaceString = Utilwl3d.replaceString(strMsg, "<ITEM_NAME>", "[ff8040]" + itemName + "[-]").ToString();
        // The <ITEM_NAME> placeholder is replaced by the name wrapped in a colour tag; with no
        // item, the tag wraps an empty string.
        m_netResultMsg = replaceString;
    }

    /// <summary>
    /// [ドレスアップリンクコマンド実行結果通知]
    /// 受信
    /// </summary>
    public void recvDressUpLinkCommandResult(int result) {
        // Unlike the item command result, this handler does not check the dialog or the START bit;
        // Update still reacts only while START is set.
        ItemDataSet itemDataSet = null;
        if (m_equipDressupWindowControl.m_selectItemIsMain == true) {
            itemDataSet = m_equipDressupWindowControl.m_selectedMainItem;
        }
        else {
            itemDataSet = m_equipDressupWindowControl.m_selectedSubItem;
        }

        // アイテム名を取る
        string itemName = string.Empty;
        if (itemDataSet != null) {
            itemName = itemDataSet.getName().ToString();
        }

        // 作成する文字列
        String strMsg = new String(string.Empty);

        // エラーと成功で変更
        if (result < 0) {
            // The link-set item error gets its own message with no code; other negative results
            // append the code.
            if (result == (int)CDressupBoxWindow.Error.LinkSetItemId) {
                // アイテム無し
                strMsg = Util.getGameMessage(2575);
            }
            else {
                // その他エラー
                strMsg = Util.getGameMessage(2574);
                strMsg += new String("(" + result + ")");
            }

            // NET状態管理
            setNetStatus(NET_STATUS_ERROR);
        }
        else {
            // アイテム名を取得
            if (m_removeFlag == true) {
                // Success sets the command and list bits together, so this single result completes
                // the state: 1|4|2 = 7.
                strMsg = Util.getGameMessage(900);
            }
            else {
                strMsg = Util.getGameMessage(901);
            }

            // NET状態管理
            setNetStatus(NET_STATUS_ITEM_COMMAND | NET_STATUS_ITEM_LIST);
        }

        // 名称を置き換え
        string replaceString = Utilwl3d.replaceString(strMsg, "<ITEM_NAME>", "[ff8040]" + itemName + "[-]").ToString();
        m_netResultMsg = replaceString;
    }

    /// <summary>
    /// NET状態管理をリセット
    /// </summary>
    private void resetNetStatus() {
        // Clears every bit and the pending message; callers use this both before a new request and
        // after one finishes.
        m_netStatus = NET_STATUS_STOP;
        m_netResultMsg = string.Empty;
    }

    private void setNetStatus(int status) {
        // OR-ing 0 would change nothing, so STOP is ignored; bits are only added here and are
        // removed only by resetNetStatus.
        if (status == NET_STATUS_STOP) {
            return;
        }
        m_netStatus |= status;
    }

    private bool isNetStatusComplete() {
        bool isComplete = false;
        // An error completes the state whatever the other bits are; otherwise both ITEM_LIST and
        // ITEM_COMMAND are required, so 1|2 = 3 is still waiting while 1|2|4 = 7 is complete.
        if ((m_netStatus & NET_STATUS_ERROR) != 0) {
            isComplete = true;
        }
        else if ((m_netStatus & NET_STATUS_ITEM_LIST) != 0
        && (m_netStatus & NET_STATUS_ITEM_COMMAND) != 0) {
            isComplete = true;
        }
        return isComplete;
    }

    /// <summary>
    /// Flickの位置セット
    /// </summary>
    private void setFlick(bool cursorLeft, bool cursorRight) {
        // 表示変更
        m_cursorAnim[0].gameObject.SetActive(cursorLeft);
        m_cursorAnim[1].gameObject.SetActive(cursorRight);

        // リセット
        m_cursorAnim[0].ResetToBeginning();
        // Restarts both arrow tweens, so a shown arrow animates from its start.
        m_cursorAnim[1].ResetToBeginning();

        // With both arrows off, the flick area is disabled; otherwise it is enabled and the flick
        // handlers in its children are pointed at OnFlick.
        if (cursorLeft == false && cursorRight == false) {
            // Flick禁止
            m_flickObj.SetActive(false);
        }
        else {
            // Flick許可
            m_flickObj.SetActive(true);

            // 割り込ませ
            OptionHorizontalFlick.SetOnFlickInChildren(m_flickObj, OnFlick);
        }
    }
    public void OnFlick(GameObject from, int direction) {
        // A positive direction moves to the previous item and a negative one to the next, each
        // only when the matching arrow is shown.
        if (direction > 0 && m_cursorAnim[0].gameObject.activeSelf == true) {
            // 左へ
            OnCursorLeft();
        }
        else if (direction < 0 && m_cursorAnim[1].gameObject.activeSelf == true) {
            // 右へ
            OnCursorRight();
        }
    }
    public void OnCursorLeft() {
        setNextPage(-1);
    }

    public void OnCursorRight() {
        setNextPage(1);
    }

    /// <summary>
    /// Steps the candidate list by addIndex (-1 or 1 from the arrows) and rebuilds the panel; it is
    /// blocked while any net state is set, so the shown item cannot change during a request.
    /// </summary>
    public void setNextPage(int addIndex) {
        // ネット通信中は押させない
        if (m_netStatus != NET_STATUS_STOP) {
            return;
        }

        // 次を調べる
        ItemDataSet itemDataSet = m_equipSelectControl.setNextItem(addIndex);
        ItemDataSet baseItemDataSet = m_equipSelectControl.getBaseItemDataSet();

        // 切り替え先(Touch)のアイテム
        if (itemDataSet != null) {
            // If the step yields no item, the panel is left as it is.
            makeInfo(m_jobId, m_slot, baseItemDataSet, itemDataSet, m_dressUpFlag);
        }
    }
}
