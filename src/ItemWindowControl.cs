/*
 * Drives an item window made of list, info, header, footer and filter panels, plus popup windows
 * that it creates itself: shortcut registration, quantity selection, character rendering, a plain
 * dialog and a scrolling dialog. Most click callbacks go straight on to a listener set by the
 * owner, and they are dropped when no listener is set. Selling is handled here in three steps.
 * OnClickSell builds a confirmation from the selected list rows, OnConfirmResult checks the money
 * cap and any warnings, and sendItemSell sends one bulk trade-sell request. The popups exist only
 * after Start has run loadPrefab, so their accessors return null before then.
 */
using UnityEngine;
using misaRex;
using belmelin;
using CharacterAttribute;
using System.Collections.Generic;
using System;
using miveVan;
using messageFilter;

/// <summary>
/// Implements the simple-window click listener so list rows and popups can call this object, while
/// m_listener receives the forwarded events.
/// </summary>
public class ItemWindowControl : MonoBehaviour, CItemSimpleWindow.ItemSimpleClickListener
{
    [SerializeField] private UILabel m_windowTitleLabel;        // ウィンドウタイトル
    [SerializeField] private VrItemListControl m_vrItemListControl; // アイテム一覧
    [SerializeField] private ItemFooterControl m_itemFooterControl; // フッターコントロール
    [SerializeField] private ItemHeaderControl m_itemHeaderControl; // ヘッダーコントロール
    [SerializeField] private ItemInfoControl m_itemInfoControl;
    [SerializeField] private ItemFilterControl m_itemFilterControl;
    [SerializeField] private GameObject m_itemListObj;
    [SerializeField] private GameObject m_itemInfoObj;
    [SerializeField] private UILabel m_sellLabel;               // 売るボタンのラベル
    [SerializeField] private GameObject m_loadingObj;
    [SerializeField] private GameObject m_shortcutPrefab;
    [SerializeField] private GameObject m_dialogPrefab;
    [SerializeField] private GameObject m_dialogScrollPrefab;
    [SerializeField] private GameObject m_numSelectPrefab;
    [SerializeField] private GameObject m_charaRenderPrefab;
    GameObject m_shortcutObj;
    ShortcutRegistWindow m_shortcutRegistWindow;
    GameObject m_numSelectObj;
    NumSelectWindow m_numSelectWindow;
    GameObject m_charaRenderObj;
    CharaRenderWindow m_charaRenderWindow;
    GameObject m_dialogObj;
    DialogWindow m_dialogWindow;
    GameObject m_dialogScrollObj;
    DialogScrollWindow m_dialogScrollWindow;
    /// <summary>
    /// Item id saved by OnClickCheckBox so that the later numSelectFinished callback, which
    /// receives only a count, knows which row to update.
    /// </summary>
    long m_selectItemId;

    CItemSimpleWindow.ItemSimpleClickListener m_listener;

    void Awake()
    {
        // The window starts with the list shown and the info panel hidden.
        setActiveItemList();
    }

    void Start()
    {
        // Popups are created in Start, not Awake, so numSelectWindow, dialogWindow and the other
        // popup accessors must not be used before Start has run.
        loadPrefab();
    }

    public void release()
    {
        // Each popup object is destroyed and set to null, so a later loadPrefab call would create
        // it again. The character render object itself is not destroyed here; only its window's
        // release is called.
        if (m_shortcutObj != null)
        {
            Destroy(m_shortcutObj);
            m_shortcutObj = null;
        }
        if (m_numSelectObj != null)
        {
            Destroy(m_numSelectObj);
            m_numSelectObj = null;
        }
        if (m_dialogObj != null)
        {
            Destroy(m_dialogObj);
            m_dialogObj = null;
        }
        if (m_dialogScrollObj != null)
        {
            Destroy(m_dialogScrollObj);
            m_dialogScrollObj = null;
        }
        // The list control is released on every call, whatever state the popups are in.
        m_vrItemListControl.release();
        if (m_charaRenderWindow != null)
        {
            m_charaRenderWindow.release();
        }
    }

    /// <summary>
    /// Unlike setActiveItemList and setActiveItemInfo, these setters switch one panel without
    /// touching the other.
    /// </summary>
    public bool dispItemList { set { m_itemListObj.SetActive(value); } }
    public bool dispItemInfo
    {
        get
        {
            return m_itemInfoObj.activeSelf;
        }
        set { m_itemInfoObj.SetActive(value); }
    }
    public void setActiveItemList()
    {
        m_itemListObj.SetActive(true);
        m_itemInfoObj.SetActive(false);
    }
    public void setActiveItemInfo()
    {
        m_itemListObj.SetActive(false);
        m_itemInfoObj.SetActive(true);
    }

    // ウィンドウタイトル設定
    public string windowTitle { set { m_windowTitleLabel.text = value; } }

    public bool setLoading { set { m_loadingObj.SetActive(value); } }
    public ItemFooterControl itemFooterControl { get { return m_itemFooterControl; } }
    public ItemHeaderControl itemHeaderControl { get { return m_itemHeaderControl; } }
    public VrItemListControl vrItemListControl { get { return m_vrItemListControl; } }
    public ItemInfoControl itemInfoControl { get { return m_itemInfoControl; ; } }
    public ItemFilterControl itemFilterControl { get { return m_itemFilterControl; ; } }
    public NumSelectWindow numSelectWindow { get { return m_numSelectWindow; ; } }
    public DialogWindow dialogWindow { get { return m_dialogWindow; ; } }
    public DialogScrollWindow dialogScrollWindow { get { return m_dialogScrollWindow; ; } }

    public ShortcutRegistWindow shortcutRegistWindow { get { return m_shortcutRegistWindow; ; } }
    /// <summary>
    /// Reorders its arguments for init, which takes parent, switch number, registration id,
    /// description and title. Completion comes back through OnClickRegistFinished, which loadPrefab
    /// wires up.
    /// </summary>
    public void openShortcutRegistWindow(int switchNo, GameObject parent, int registId, string title)
    {
        // 説明はゲームメッセージ
        String message = util.Util.getGameMessage(2243).ToString();
        shortcutRegistWindow.init(parent, switchNo, registId, message, title);
    }
    public CharaRenderWindow charaRenderWindow { get { return m_charaRenderWindow; } }
    public void charaRenderPosition()
    {
        // The character window is placed relative to the title label's grandparent object, at
        // offset 380, 140.
        GameObject parent = m_windowTitleLabel.gameObject.transform.parent.gameObject.transform.parent.gameObject;
        m_charaRenderWindow.setPostion(parent, 380, 140);
    }

    /// <summary>
    /// Each popup is created under this object only while its object field is still null, so
    /// repeated calls add nothing. If a load fails, the error is logged and that popup's component
    /// field is not assigned.
    /// </summary>
    void loadPrefab()
    {
        GameObject parent = m_windowTitleLabel.gameObject.transform.parent.gameObject.transform.parent.gameObject;

        // ショートカット登録画面
        if (m_shortcutObj == null)
        {
            m_shortcutObj = WLUITools.OpenPrefab(this.gameObject, m_shortcutPrefab, true, true, 100);
            if (m_shortcutObj != null)
            {
                m_shortcutRegistWindow = m_shortcutObj.GetComponent<ShortcutRegistWindow>();
                // Shortcut completion is routed through OnClickRegistFinished, which forwards it
                // to the listener.
                m_shortcutRegistWindow.finishedFunc = OnClickRegistFinished;
            }
            else
            {
                belmelin.Utilwl3d.log(4, m_shortcutPrefab.name + " load error!");
            }
        }

        // 数量指定画面
        if (m_numSelectObj == null)
        {
            m_numSelectObj = WLUITools.OpenPrefab(this.gameObject, m_numSelectPrefab, true, true, 100);
            if (m_numSelectObj != null)
            {
                m_numSelectWindow = m_numSelectObj.GetComponent<NumSelectWindow>();
            }
            else
            {
                belmelin.Utilwl3d.log(4, m_numSelectPrefab.name + " load error!");
            }
        }

        // キャラ描画用画面
        if (m_charaRenderObj == null)
        {
            // The character render popup is opened with 80 as the last argument, where the other
            // popups pass 100, and is initialized with 0 right away.
            m_charaRenderObj = WLUITools.OpenPrefab(this.gameObject, m_charaRenderPrefab, true, true, 80);
            if (m_charaRenderObj != null)
            {
                m_charaRenderWindow = m_charaRenderObj.GetComponent<CharaRenderWindow>();
                m_charaRenderWindow.initialize(0.0f);
            }
            else
            {
                belmelin.Utilwl3d.log(4, m_charaRenderPrefab.name + " load error!");
            }
        }

        // ダイアログ用
        if (m_dialogObj == null)
        {
            m_dialogObj = WLUITools.OpenPrefab(this.gameObject, m_dialogPrefab, true, true, 100);
            if (m_dialogObj != null)
            {
                m_dialogWindow = m_dialogObj.GetComponent<DialogWindow>();
            }
            else
            {
                belmelin.Utilwl3d.log(4, m_dialogPrefab.name + " load error!");
            }
        }

        // スクロールダイアログ用
        if (m_dialogScrollObj == null)
        {
            m_dialogScrollObj = WLUITools.OpenPrefab(this.gameObject, m_dialogScrollPrefab, true, true, 100);
            if (m_dialogScrollObj != null)
            {
                m_dialogScrollWindow = m_dialogScrollObj.GetComponent<DialogScrollWindow>();
            }
            else
            {
                belmelin.Utilwl3d.log(4, m_dialogScrollPrefab.name + " load error!");
            }
        }
    }

    // 売るボタンを表示するかどうか
    public bool dispSellButton
    {
        // The sell button is the parent of m_sellLabel, so both this setter and
        // sellButtonTouchEnable act on that parent object.
        set { m_sellLabel.transform.parent.gameObject.SetActive(value); }
    }
    // 売るボタンが押せるかどうか
    public bool sellButtonTouchEnable
    {
        set
        {
            UISprite sellButtonSprite = m_sellLabel.transform.parent.gameObject.GetComponent<UISprite>();
            UIButton sellButtonButton = m_sellLabel.transform.parent.gameObject.transform.GetComponent<UIButton>();
            // Does nothing unless the parent has both a UISprite and a UIButton. The button's
            // normal sprite is copied from the sprite so that both show the same enabled or
            // disabled look.
            if (sellButtonSprite != null && sellButtonButton != null)
            {
                sellButtonSprite.spriteName = (value == true) ? "CHECKBOX_ON" : "CHECKBOX_DISABLE";
                sellButtonButton.normalSprite = sellButtonSprite.spriteName;
                sellButtonButton.isEnabled = value;
            }
        }
    }

    // リスナー
    public CItemSimpleWindow.ItemSimpleClickListener listener { set { m_listener = value; } }

    // クリックイベント処理
    public void OnClickBack()
    {
        if (m_listener != null)
        {
            m_listener.OnClickBack();
        }
    }
    public void OnClickClose()
    {
        if (m_listener != null)
        {
            m_listener.OnClickClose();
        }
    }
    public void OnClickSell()
    {
        // 売るボタンのクリック処理
        // ゲームデータセット
        GameDataSet gds = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);

        // Builds the header text: message 492 with its count placeholder replaced by the header's
        // total sell count and "@n" removed, then message 456, then the total price in green
        // markup followed by message 1928.
        wrap.String message = util.Util.getGameMessage(492);
        wrap.String typeString = Mem.String.alloc("<COLOR><NUM>@cdefault");
        string zahyoString = String.Empty;
        message = belmelin.Utilwl3d.replaceString(message, typeString, new wrap.String(zahyoString + itemHeaderControl.sellTotalNum));
        // @nを取り除く
        message = belmelin.Utilwl3d.replaceString(message, Mem.String.alloc("@n"), new wrap.String((zahyoString)));
        String message1 = message.ToString() + "\n";
        message1 += util.Util.getGameMessage(456).ToString();
        message1 += "  [00FF00]" + itemHeaderControl.sellTotalRond.ToString() + "[-] " + util.Util.getGameMessage(1928).ToString();

        // はいボタン
        string hai = util.Util.getGameMessage(1476).ToString();
        // いいえボタン
        string iie = util.Util.getGameMessage(1474).ToString();
        // アイテム一覧
        String message2 = String.Empty;
        List<VrItemListControl.ListData> selList = vrItemListControl.selListData;
        // listIndex puts a newline before every item entry except the first.
        int listIndex = 0;
        for (int i = 0; i < selList.Count; i++)
        {
            if (listIndex != 0)
            {
                message2 += "\n";
            }
            ItemDataSet itemDataInfo = gds.findItemDataSet(selList[i].m_itemId);
            if (itemDataInfo == null)
            {
                // A single selected row with no item data aborts the whole confirmation, and no
                // dialog is opened.
                notFoundItemError();
                return;
            }
            // The price per row is the unit sell price times the checked count; for example, 50
            // times 3 gives 150.
            int sellPrice = (int)itemDataInfo.getSellPrice() * selList[i].m_checkBoxNum;
            // レアが入っているかどうか
            if (gds.m_reinforceWindow.getRareImageId(itemDataInfo.nRareId) >= CReinforceWindow.RARE_WARNING_INDEX)
            {
                message2 += "[FF8040]" + itemDataInfo.getName().ToString() + "[-]";
            }
            else
            {
                message2 += itemDataInfo.getName().ToString();
            }
            message2 += "  " + "x" + selList[i].m_checkBoxNum;
            message2 += " (" + sellPrice + util.Util.getGameMessage(1928).ToString() + ")";
            listIndex += 1;
        }
        // The player's answer comes back through OnConfirmResult.
        m_dialogScrollWindow.open(OnConfirmResult, message1, message2, hai, iie);
    }
    public void OnConfirmResult(DialogScrollWindow.Status status)
    {
        // ゲームデータセット
        GameDataSet gds = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
        // はい
        if (status == DialogScrollWindow.Status.ClickButtonLeft)
        {
            // ロンド超過しないか判定
            if (itemHeaderControl.sellTotalRond + gds.m_myStatus.GetMoney() > 999999)
            {
                // ロンド上限超過
                m_dialogWindow.open(null, util.Util.getGameMessage(468).ToString(), util.Util.getGameMessage(20).ToString(), false);
                return;
            }

            // メッセージウィンドウチェック
            String message3 = getItemSellWarnMessage();
            // Null and empty both mean there are no warnings, so the request goes out at once.
            // Otherwise a second yes/no dialog must be accepted before the send.
            if (message3 == null || message3.Length == 0)
            {
                // 送信
                sendItemSell();
            }
            else
            {
                // はいボタン
                string hai = util.Util.getGameMessage(1476).ToString();
                // いいえボタン
                string iie = util.Util.getGameMessage(1474).ToString();
                m_dialogWindow.open(OnSellWarnConfirmResult, message3, hai, iie, false);
                // Warning lines are left-aligned because several of them can stack up.
                m_dialogWindow.setMessageAlignmentLeft();
            }
        }
    }

    public void OnSellWarnConfirmResult(DialogWindow.Status status)
    {
        // はい
        if (status == DialogWindow.Status.ClickButtonLeft)
        {
            // 送信
            sendItemSell();
        }
    }

    void sendItemSell()
    {
        // 送信メッセージ
        SendMessage msg = (SendMessage)InstanceManager.getInstance().getInstance(INSTANCEID.SENDMESSAGE);
        // 選択リスト取得
        List<VrItemListControl.ListData> selList = vrItemListControl.selListData;
        // アイテム選択が何も無ければ終了
        if (selList == null || selList.Count == 0)
        {
            return;
        }
        // With no listener set, nothing is sent and no dialog opens.
        if (m_listener != null)
        {
            // Ids and counts are packed into parallel arrays, so index i of each array describes
            // the same row.
            long[] idList = new long[selList.Count];
            int[] numList = new int[selList.Count];

            for (int i = 0; i < selList.Count; i++)
            {
                idList[i] = selList[i].m_itemId;
                numList[i] = selList[i].m_checkBoxNum;
            }
            // アイテム選択して送る
            msg.clientBulkItemCommandNotify((uint)ClientBulkItemCommand.TradeSell, idList, numList);
            // 送信中ウィンドウ
            m_dialogWindow.open(OnSellFinished, util.Util.getGameMessage(1470).ToString(), util.Util.getGameMessage(20).ToString(), true);
        }
    }
    public void OnSellFinished(DialogWindow.Status status)
    {
        if (m_listener != null)
        {
            m_listener.OnSellFinished(status);
        }
    }

    /// <summary>
    /// 売却時にレア以上のアイテムを売ってないか等のメッセージをチェック
    /// </summary>
    /// <returns>レア警告メッセージ</returns>
    public string getItemSellWarnMessage()
    {
        GameDataSet gds = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
        List<VrItemListControl.ListData> selList = vrItemListControl.selListData;
        if (gds == null || gds.m_reinforceWindow == null || selList == null || selList.Count == 0)
        {
            return null;
        }
        String rareWarnMessage = "[ff8040]";
        string message1 = String.Empty;
        string message2 = String.Empty;
        string message3 = String.Empty;
        for (int i = 0; i < selList.Count; i++)
        {
            // アイテム情報セットを取得
            ItemDataSet itemDataInfo = gds.findItemDataSet(selList[i].m_itemId);
            // Unlike OnClickSell, rows without item data are skipped here rather than aborting.
            if (itemDataInfo == null)
            {
                continue;
            }

            // レア画像IDを取得
            int imageId = gds.m_reinforceWindow.getRareImageId(itemDataInfo.nRareId);
            // Each warning line is assigned, not appended, so many rare rows still produce one
            // rare line. The lines always come out in the order rare, dress-up, equip point.
            if (imageId >= CReinforceWindow.RARE_WARNING_INDEX)
            {
                // レアアイテムの警告
                message1 = rareWarnMessage + util.Util.getGameMessage(948).ToString() + "[-]\n";
            }
            // ドレスアップ服なら
            if (itemDataInfo.isDressUpFlagComp())
            {
                // ドレスアップ服の警告
                message2 = rareWarnMessage + util.Util.getGameMessage(949).ToString() + "[-]\n";
            }
            // 装備箇所の判定
            if ((itemDataInfo.nSrcEquipPointBit & itemDataInfo.convEquipPointBit((int)EquipPointReq.Rear)) != 0)
            {
                // 装備箇所の警告
                message3 = rareWarnMessage + util.Util.getGameMessage(950).ToString() + "[-]\n";
            }
        }
        String message4 = message1 + message2 + message3;
        // The closing message 951 is added only when at least one warning line exists.
        if (message4.Length != 0)
        {
            // 確認メッセージ
            message4 += util.Util.getGameMessage(951).ToString();
        }
        return message4;
    }

    // ロックのヘルプダイアログ
    public void lockHelpDialog()
    {
        m_dialogWindow.open(null, util.Util.getGameMessage(938).ToString(), util.Util.getGameMessage(20).ToString(), false);
    }

    public void OnClickList(long itemNo)
    {
        if (m_listener != null)
        {
            m_listener.OnClickList(itemNo);
        }
    }

    public void OnClickRegist(long itemId, GameObject parent)
    {
        if (m_listener != null)
        {
            m_listener.OnClickRegist(itemId, parent);
        }
    }

    public void OnClickItemUse(long itemId)
    {
        if (m_listener != null)
        {
            m_listener.OnClickItemUse(itemId);
        }
    }

    public void OnClickEquip(long itemId)
    {
        if (m_listener != null)
        {
            m_listener.OnClickEquip(itemId);
        }
    }

    public void OnClickComp(long itemId)
    {
        if (m_listener != null)
        {
            m_listener.OnClickComp(itemId);
        }
    }

    public void OnClickCompRelease(long itemId)
    {
        if (m_listener != null)
        {
            m_listener.OnClickCompRelease(itemId);
        }
    }

    public void OnClickDelivery()
    {
        if (m_listener != null)
        {
            m_listener.OnClickDelivery();
        }
    }


    public void OnClickStrengItem()
    {
        if (m_listener != null)
        {
            m_listener.OnClickStrengItem();
        }
    }

    public void OnClickStrengItemRegist()
    {
        if (m_listener != null)
        {
            m_listener.OnClickStrengItemRegist();
        }
    }

    public void OnClickCheckBox(int itemIndex, long itemId, bool check)
    {
        GameDataSet gds = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
        ItemDataSet itemDataInfo = gds.findItemDataSet(itemId);
        if (itemDataInfo == null)
        {
            notFoundItemError();
            return;
        }
        // The quantity is the stack count times the item number; for example, 3 times 4 gives 12,
        // so the selector opens with 12 and 1. Unchecking, or a total of one, skips the selector
        // and applies a count of 1 directly.
        int itemIdNum = itemDataInfo.getStackCnt() * itemDataInfo.getItemNum();
        // Saved before the selector opens, since the selector's callback passes only the chosen
        // count.
        m_selectItemId = itemId;
        if (check && itemIdNum > 1)
        {
            numSelectWindow.init(itemIdNum, 1, numSelectFinished);
        }
        else
        {
            numSelectFinished(1, check);
        }
    }

    public void OnClickLock(long itemId, bool check)
    {
        if (m_listener != null)
        {
            m_listener.OnClickLock(itemId, check);
        }
    }

    // 登録・数量選択の完了処理
    public void OnClickRegistFinished(int switchNo, int no, int registId)
    {
        if (m_listener != null)
        {
            m_listener.OnClickRegistFinished(switchNo, no, registId);
        }
    }

    /// <summary>
    /// Callback for the quantity selector; any chosen count here means the row is being checked.
    /// </summary>
    public void numSelectFinished(int num)
    {
        numSelectFinished(num, true);
    }
    public void numSelectFinished(int num, bool check)
    {
        GameDataSet gds = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
        // The item is looked up again by m_selectItemId, so a row whose data disappeared while the
        // selector was open reports notFoundItemError. This lookup runs before the -1 test.
        ItemDataSet itemDataInfo = gds.findItemDataSet(m_selectItemId);
        if (itemDataInfo == null)
        {
            notFoundItemError();
            return;
        }
        // A count of -1 leaves the list unchanged.
        if (num == -1)
        {
            return;
        }
        // The id passed on comes from the item data, not from the stored field.
        m_vrItemListControl.setCheckBoxFlag(itemDataInfo.getItemId(), check, num);
    }

    public void OnFlickNextPage(int index)
    {
        if (m_listener != null)
        {
            m_listener.OnFlickNextPage(index);
        }
    }
    /// <summary>
    /// Used by the sell and checkbox paths to report a selected id that the game data no longer
    /// knows.
    /// </summary>
    public void notFoundItemError()
    {
        m_listener.notFoundItemError();
    }
}
