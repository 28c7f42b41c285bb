/*
 * Drives a scrolling skill list whose rows are recycled by a wrap-content component. makeList
 * rebuilds the rows and opens the shortcut-registration window once. ResetContents creates only
 * enough row objects to cover the panel while telling the wrap content the full item count. Each
 * row is wired through OnUpdateItem to SkillInfoNotice and OnClickRegistNotice, and registration
 * results return through OnClickRegistFinished, which stores the shortcut and refreshes every
 * active row. Button presses and row selection go out through OnClickNotice, and each handler
 * reads skill data from the GameDataSet instance by list index.
 */
using System;
using System.Linq;
using UnityEngine;

public class SkillWindowControl : MonoBehaviour {
    public enum ClickType {
        None = -1,
        Close,
        Back,
        Select,
        Skilltree,
    }
    /// <summary>
    /// Receives every button and selection event. The int is the row index for Select and -1 for
    /// Close, Back and Skilltree; when unset, these events are dropped.
    /// </summary>
    public Action<ClickType, int> OnClickNotice { get; set; }

    [SerializeField]
    private GameObject m_grid;//テーブル
    [SerializeField]
    private WLUIVrScrollView m_vrScrollView = null;//スクロールビュー
    [SerializeField]
    private WLUIVrWrapContent m_vrWrapContent = null;//WrapContent
    [SerializeField]
    private GameObject m_scrollBarObj;//スクロールバー
    [SerializeField]
    private GameObject m_skillItemPrefab;//スキルアイテムのプレハブ
    [SerializeField]
    private UILabel m_infoLabel;//説明のラベル
    [SerializeField]
    private GameObject m_shortcutPrefab;//忍法登録のウィンドウプレハブ
    [SerializeField]
    private GameObject m_dialogPrefab;//ダイアログのウィンドウプレハブ
    [SerializeField]
    private GameObject m_skilltreeButton;//伝承ボタン
    private GameObject m_shortcutObj = null;//忍法登録のウィンドウのインスタンス
    private ShortcutRegistWindow m_shortcutRegistWindow = null;//登録ウィンドウ
    private GameObject m_dialogObj = null;//ダイアログのウィンドウのインスタンス
    private DialogWindow m_dialogWindow = null;//ダイアログウィンドウ

    /// <summary>
    /// Count from getSkillListViewNum, refreshed on each ResetContents; 0 means there is nothing to
    /// show.
    /// </summary>
    private int m_itemNum = 0;//アイテムの数
    /// <summary>
    /// Count the rows were built for, written only at the end of a full ResetContents.
    /// </summary>
    private int m_lastItemNum = 0;//最終更新時のアイテムの数

    void Start() {
        //伝承
        misaRex.InstanceManager manager = misaRex.InstanceManager.getInstance();
        misaRex.GameDataSet gameDataSet = (misaRex.GameDataSet)manager.getInstance(misaRex.INSTANCEID.GAMEDATASET);
        // Checked once at Start, so the skill tree button's visibility does not follow later
        // changes.
        m_skilltreeButton.SetActive(gameDataSet.isEnableSkillTree());
    }
    void Update() {
        //リスト更新
        if (m_itemNum == 0) {
            return;
        }
        if (m_lastItemNum != m_itemNum) {
            ResetContents();
        }
    }

    /// <summary>
    /// Destroys both child windows and clears the references, so the next makeList or openDialog
    /// creates fresh ones.
    /// </summary>
    public void release() {
        if (m_shortcutObj != null) {
            GameObject.Destroy(m_shortcutObj);
            m_shortcutObj = null;
        }
        if (m_dialogObj != null) {
            GameObject.Destroy(m_dialogObj);
            m_dialogObj = null;
        }
    }

    /// <summary>
    /// 一覧
    /// </summary>
    public void makeList() {
        ResetContents();
        // The registration window is created once and reused across makeList calls until release
        // destroys it.
        if (m_shortcutObj == null) {
            // 忍法登録ウィンドウ
            m_shortcutObj = WLUITools.OpenPrefab(this.gameObject, this.m_shortcutPrefab, true, true, 100);
            if (m_shortcutObj == null) {
                belmelin.Utilwl3d.log(4, m_shortcutPrefab.name + " load error!");
                return;
            }
            m_shortcutRegistWindow = m_shortcutObj.GetComponent<ShortcutRegistWindow>();
            // The window reports the chosen page and slot back through OnClickRegistFinished.
            m_shortcutRegistWindow.finishedFunc = OnClickRegistFinished;
        }
    }

    /// <summary>
    /// リスト再構築
    /// </summary>
    private void ResetContents() {
        misaRex.GameDataSet gameDataSet = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET);
        m_itemNum = gameDataSet.getSkillListViewNum();
        // With zero skills the method returns before destroying the existing rows or touching the
        // scroll view.
        if (m_itemNum == 0) {
            return;
        }

        // 全生成オブジェクトを破棄
        this.m_vrWrapContent.DestroyAllChild();
        // 塗りつぶすのに十分なアイテムの数を作る
        int itemHeight = 86;
        float panelHeight = m_vrScrollView.panel.baseClipRegion.w;
        bool isScrollable = (m_itemNum * itemHeight) > panelHeight;
        // Row objects needed to cover the panel, with 86 units per row. For a 400-high panel and
        // 10 items the list scrolls, giving (int)(485 / 86) + 2 = 7 rows. For 3 items it does not
        // scroll, giving (int)(400 / 86) = 4, which is then capped to 3.
        int fillItemNum = (int)(panelHeight / itemHeight);
        if (isScrollable) {
            fillItemNum = (int)((panelHeight + itemHeight - 1) / itemHeight) + 2; // 切り捨てにならないように、若干多めに作る
        }
        if (fillItemNum >= m_itemNum) {
            fillItemNum = m_itemNum; //データ数以上にはつくらない
        }
        // 生成前にスクロールを初期化
        m_vrScrollView.panel.clipOffset = new Vector2(0, 0);
        m_vrScrollView.gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
        // Dragging is turned off when every item already fits.
        m_vrScrollView.disableDragMove = !isScrollable;
        m_vrScrollView.ResetPosition();

        //初期化
        int fillHeight = 0;//表示開始位置
        // Rows are drawn 10 depth levels above this window and placed downward from y 0, one row
        // height apart.
        int depth = WLUITools.GetDepth(this.gameObject) + 10;//深さを取得
        for (int i = 0; i < fillItemNum; i++) {
            //生成
            GameObject item = WLUITools.OpenPrefab(this.m_grid, this.m_skillItemPrefab, false, true, 1);
            item.transform.localPosition = new Vector3(0, fillHeight, 0);
            WLUITools.SetDepth(item, depth);
            item.name = "item " + i;
            // WrapContentItem設定
            WLUIVrItem wrapItemScript = item.GetComponent<WLUIVrItem>();
            if (wrapItemScript != null) {
                wrapItemScript.ItemIndex = i;
                //更新関数
                EventDelegate cb = new EventDelegate(this, "OnUpdateItem");
                // Both delegates bind by method name, so renaming OnUpdateItem or OnClickItem
                // breaks them. Parameter 0 carries this row's object.
                cb.parameters[0].obj = item;
                wrapItemScript.onUpdateItem.Add(cb);
                //クリック関数
                EventDelegate onClick = new EventDelegate(this, "OnClickItem");
                onClick.parameters[0].obj = item;
                wrapItemScript.onClickItem.Add(onClick);
            }
            // Fills the row at once instead of waiting for the wrap content to request it.
            OnUpdateItem(item);
            fillHeight -= itemHeight;
        }

        //生成したアイテムをWrapContentに渡す
        this.m_vrWrapContent.itemSize = itemHeight;
        // The wrap content gets the full count and index range, so the few row objects are
        // re-indexed across all items while scrolling.
        this.m_vrWrapContent.ItemNum = m_itemNum;
        this.m_vrWrapContent.maxIndex = m_itemNum - 1;
        this.m_vrWrapContent.minIndex = 0;
        this.m_vrWrapContent.ItemTopIndex = 0;
        this.m_vrWrapContent.ResetScrollBounds();
        this.m_vrWrapContent.SortBasedOnScrollMovement();
        this.m_vrScrollView.UpdateScrollbars(true);
        this.m_vrScrollView.ResetScrollbars(isScrollable);
        m_lastItemNum = m_itemNum;

        // The scroll bar is shown only when the items overflow the panel.
        m_scrollBarObj.SetActive(isScrollable);
    }

    // --------------------------------------------------------------------

    /// <summary>
    /// アイテムを更新
    /// </summary>
    void OnUpdateItem(GameObject obj) {
        //アイテムを探す
        VrSkillItem item = obj.GetComponent<VrSkillItem>();
        // A row without VrSkillItem is hidden instead of filled.
        if (item == null) {
            obj.SetActive(false);
            return;
        }
        // init reloads the row for its current ItemIndex. The callbacks are assigned rather than
        // added, so repeated updates do not stack them.
        item.init();
        //情報表示を開始する
        item.SkillInfoNotice = SkillInfoNotice;
        //登録表示を開始する
        item.OnClickRegistNotice = OnClickRegistNotice;
    }
    /// <summary>
    /// アイテムをクリック
    /// </summary>
    void OnClickItem(GameObject obj) {
        misaRex.GameDataSet gameDataSet = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET);
        WLUIVrItem wrapItem = obj.GetComponent<WLUIVrItem>();
        //IDの取得
        misaRex.SkillDataSet result = gameDataSet.m_skillShortCutWindow.getSkillDataSet(wrapItem.ItemIndex);
        // Indexes with no skill data are ignored; otherwise the selection is reported with the row
        // index.
        if (result == null) {
            return;
        }

        //確定
        if (OnClickNotice != null) {
            OnClickNotice(ClickType.Select, wrapItem.ItemIndex);
        }
    }

    /// <summary>
    /// スキルの説明を作成
    /// </summary>
    public void SkillInfoNotice(int index) {
        misaRex.GameDataSet gameDataSet = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET);
        //IDの取得
        misaRex.SkillDataSet result = gameDataSet.m_skillShortCutWindow.getSkillDataSet(index);
        if (result == null) {
            return;
        }

        // スキル説明表示
        m_infoLabel.text = result.getName().ToString() + "\n";
        m_infoLabel.text += result.getSkillInfo().ToString();
    }

    /// <summary>
    /// タップされたスキルの登録ウィンドウを開く
    /// </summary>
    public void OnClickRegistNotice(int index, GameObject parent) {
        misaRex.GameDataSet gameDataSet = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET);
        //スキルを取得
        misaRex.SkillDataSet result = gameDataSet.m_skillShortCutWindow.getSkillDataSet(index);
        if (result == null) {
            return;
        }
        
        // 登録済み
        int[] shortCutArry = gameDataSet.m_MainUI.m_shortcutManager2.getShortcutSkill(result.getId());
        // registPage -1 means the skill is not registered. Otherwise element 0 is the page and
        // element 1 is the slot.
        int registPage = shortCutArry == null ? -1 : shortCutArry[0];
        // 説明文章表示
        string msg = util.Util.getGameMessage(2242).ToString();
        string info = "";
        if (registPage == -1) {
            info = util.Util.getGameMessage(2245).ToString();
        } else {
            info = util.Util.getGameMessage(2246).ToString();
            // Page and slot are shown 1-based: an entry of {1, 4} shows page 2, number 5.
            info = belmelin.Utilwl3d.replaceString(new wrap.String(info), "<PAGE>", "" + (shortCutArry[0] + 1)).ToString();
            info = belmelin.Utilwl3d.replaceString(new wrap.String(info), "<NO>", "" + (shortCutArry[1] + 1)).ToString();
        }
        // The skill name is substituted in both the registered and unregistered messages. The
        // window gets the parent, page and list index, and OnClickRegistFinished later reads its
        // registId as a list index as well.
        info = belmelin.Utilwl3d.replaceString(new wrap.String(info), "<NAME>", result.getName()).ToString();
        // ウィンドウを開く
        m_shortcutRegistWindow.init(parent, registPage, index, msg, info);
    }

    /// <summary>
    /// 登録ウィンドウ終了
    /// </summary>
    public void OnClickRegistFinished(int switchNo, int no, int registId) {
        misaRex.GameDataSet gameDataSet = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET);
        // A registId with no skill data leaves the shortcuts untouched.
        misaRex.SkillDataSet result = gameDataSet.m_skillShortCutWindow.getSkillDataSet(registId);
        if (result == null) {
            return;
        }

        // 登録する
        gameDataSet.m_MainUI.m_shortcutManager2.setShortcutSkill(switchNo, no, result);
       
        // 再取得
        VrSkillItem[] setSkillList = m_grid.GetComponentsInChildren<VrSkillItem>();
        // Every active row is refreshed, not just the registered one, so any row whose
        // registration changed shows its new page and slot. Rows on inactive objects are not
        // returned by GetComponentsInChildren by default.
        foreach (VrSkillItem item in setSkillList) {
            if (item == null) {
                continue;
            }
            // スキルを取得
            result = gameDataSet.m_skillShortCutWindow.getSkillDataSet(item.getIndex());
            if (result == null) {
                item.resetShortcutRegist();
                continue;
            }
            // 登録済み
            int[] shortCutArry = gameDataSet.m_MainUI.m_shortcutManager2.getShortcutSkill(result.getId());
            if (shortCutArry == null) {
                item.resetShortcutRegist();
                continue;
            }
            // Registered rows show their page and slot; rows with no data or no registration have
            // their marker reset.
            item.setShortcutRegist(shortCutArry[0], shortCutArry[1]);
        }
    }

    /// <summary>
    /// ダイアログを表示
    /// </summary>
    public bool openDialog(string msg, string btnLabel) {
        // The dialog is created once and returns false only when its prefab cannot be opened. Size
        // and text are applied on every call.
        if (m_dialogObj == null) {
            // ダイアログ
            m_dialogObj = WLUITools.OpenPrefab(this.gameObject, this.m_dialogPrefab, true, true, 100);
            if (m_dialogObj == null) {
                belmelin.Utilwl3d.log(4, m_dialogPrefab.name + " load error!");
                return false;
            }
            m_dialogWindow = m_dialogObj.GetComponent<DialogWindow>();
        }

        // ウィンドウ設定
        m_dialogWindow.windowSize(480, 340);
        m_dialogWindow.open(null, msg, btnLabel, false);
        return true;
    }

    // ---- 押下フック ----
    /// <summary>
    /// ×ボタンが押された
    /// </summary>
    public void OnClickBack() {
        // Close, Back and Skilltree carry no row, so they send -1.
        if (OnClickNotice != null) {
            OnClickNotice(ClickType.Back, -1);
        }
    }
    /// <summary>
    /// 閉じるボタンが押された
    /// </summary>
    public void OnClickClose() {
        if (OnClickNotice != null) {
            OnClickNotice(ClickType.Close, -1);
        }
    }
    /// <summary>
    /// 伝承ボタンが押された
    /// </summary>
    public void OnClickSkilltree() {
        if (OnClickNotice != null) {
            OnClickNotice(ClickType.Skilltree, -1);
        }
    }
}
