/*
 * Displays one row of the item list: the name, counts, lock, checkbox, shortcut marks, equip marks
 * and a downloaded icon. An item id of -1 marks an empty row. Awake resets the id to -1, and
 * setIcon and the register and checkbox clicks return early on it. Clicks do not change game data
 * themselves. Instead they report the row index from the WLUIVrItem component and the item id
 * through the three Action properties, which must be assigned before any click arrives. Awake also
 * picks equip mark sprites that depend on the locale.
 */
using System;
using CharacterAttribute;
using misaRex;
using UnityEngine;
using miveVan;

public class VrItemList : MonoBehaviour
{
    [SerializeField] private UILabel m_nameLabel;            // アイテム名
    [SerializeField] private UILabel m_numLabel;             // アイテム数
    [SerializeField] private UILabel m_maxNumLabel;          // アイテム数最大値
    [SerializeField] private UILabel m_compItemLabel;        // コンプ済みアイテム
    [SerializeField] private UISprite m_registSprite;        // ショートカット登録済みマーク
    /// <summary>
    /// Index 0 shows the switch number and index 1 the slot number. Their shared parent is shown or
    /// hidden as one group.
    /// </summary>
    [SerializeField] private UISprite[] m_registNum = new UISprite[2];      // ショートカット登録位置
    [SerializeField] private GameObject m_lockOn;            // ロックボタンOn
    [SerializeField] private GameObject m_lockOff;           // ロックボタンOff
    [SerializeField] private GameObject m_checkBox;          // チェックボックス
    [SerializeField] private UILabel m_checkBoxLabel;        // チェックボックスラベル
    [SerializeField] private GameObject m_equipMarkObj;      // 装備中マーク
    [SerializeField] private GameObject m_equipOtherMarkObj; // 他で装備中マーク
    [SerializeField] private DownloadItemIcon m_downloadItemIcon; // アイコン
    [SerializeField] private GameObject m_thumbnailOff;
    [SerializeField] private GameObject m_thumbnailOn;
    /// <summary>
    /// -1 means no item is bound to this row.
    /// </summary>
    private long m_itemId = -1; // アイテムID

    // ロックボタンを押したときに渡す情報
    public Action<int, long, bool> clickLockEvent { get; set; }
    // ショートカットボタンを押したときに渡す情報
    public Action<long, GameObject> clickRegistEvent { get; set; }
    // チェックボックスボタンを押したときに渡す情報
    public Action<int, long, bool> clickCheckBoxEvent { get; set; }

    void Awake()
    {
        m_itemId = -1;
        setLanguage();
    }

    // アイテムIDの書き込み
    public long itemId
    {
        get
        {
            return m_itemId;
        }
        set
        {
            m_itemId = value;
        }
    }
    // アイテム名の書き込み
    public string nameLabel { set { m_nameLabel.text = value; } }

    // アイテムMAX数を表示するかどうか
    public bool dispMaxNum
    {
        set
        {
            m_maxNumLabel.gameObject.SetActive(value);
        }
    }
    public string maxNumLabel { set { m_maxNumLabel.text = value; } }
    // アイテム数を表示するかどうか
    public bool dispNum
    {
        set
        {
            m_numLabel.gameObject.SetActive(value);
        }
    }
    // アイテム数の書き込み
    public string numLabel { set { m_numLabel.text = value; } }

    // コンプ済みアイテムを表示するかどうか
    public bool dispCompItem
    {
        set
        {
            // Switches the label's parent, so any frame around the label appears or disappears
            // with it.
            m_compItemLabel.gameObject.transform.parent.gameObject.SetActive(value);
        }
    }
    public string compItemLabel
    {
        set
        {
            // The text is wrapped in yellow colour markup.
            m_compItemLabel.text = "[FFFF00]" + value + "[-]";
        }
    }

    // ショートカット登録済みマークを表示するかどうか
    public bool dispShortcutRegist
    {
        set
        {
            // Shows or hides the container that holds the registration mark, not only the mark
            // itself.
            m_registSprite.transform.parent.gameObject.SetActive(value);
        }
    }
    // ショートカット未登録
    public void resetShortcutRegist()
    {
        // Unregistered state: the plain mark is shown and the number group hidden, the reverse of
        // setShortcutRegist.
        m_registSprite.transform.gameObject.SetActive(true);
        m_registNum[0].transform.parent.gameObject.SetActive(false);
    }
    // ショートカット登録済みに書き換え
    public void setShortcutRegist(int switchNo, int no)
    {
        m_registNum[0].transform.parent.gameObject.SetActive(true);
        // Sprite names are one-based: switchNo 0 and no 2 select SHORTCUT_REGISTER_NUM_1 and
        // SHORTCUT_REGISTER_NUM_3.
        m_registNum[0].spriteName = "SHORTCUT_REGISTER_NUM_" + (switchNo + 1);
        m_registNum[1].spriteName = "SHORTCUT_REGISTER_NUM_" + (no + 1);
        m_registSprite.transform.gameObject.SetActive(false);
    }

    // ロックボタンを表示するかどうか
    public bool dispLock
    {
        get
        {
            return m_lockOn.transform.parent.gameObject.activeSelf;
        }
        set
        {
            // Hides the lock button container, which holds both the on and off objects.
            m_lockOn.transform.parent.gameObject.SetActive(value);
        }
    }
    public bool isLock
    {
        get
        {
            return m_lockOn.activeSelf;
        }
        set
        {
            // The on and off objects are always set opposite to each other, and the getter reads
            // only the on object.
            m_lockOn.SetActive(value);
            m_lockOff.SetActive(!value);
        }
    }
    // チェックボックスボタンを表示するかどうか
    public bool dispCheckBox
    {
        set
        {
            m_checkBox.transform.parent.gameObject.SetActive(value);
        }
    }
    public bool isCheckBox
    {
        get
        {
            return m_checkBox.activeSelf;
        }
        set
        {
            m_checkBox.SetActive(value);
        }
    }
    public int checkBoxNum
    {
        get
        {
            // Drops the leading "x" written by the setter, so "x12" parses to 12; text in any
            // other form makes int.Parse throw.
            return int.Parse(m_checkBoxLabel.text.Substring(1, m_checkBoxLabel.text.Length -1));
        }
        set
        {
            m_checkBoxLabel.text = "x" + value;
        }

    }

    // 装備中マークを表示するかどうか
    public bool dispEquipMark
    {
        set
        {
            m_equipMarkObj.SetActive(value);
        }
    }

    // 他で装備中マークを表示するかどうか
    public bool dispEquipOtherMark
    {
        set
        {
            m_equipOtherMarkObj.SetActive(value);
        }
    }

    // アイコン表示
    public void setIcon(int iconNo, string rareName, bool isTrade, bool isThumbnail)
    {
        // An empty row hides the icon and returns before any sprite is touched.
        if (m_itemId == -1)
        {
            dispIcon = false;
            return;
        }

        // ゲームデータセット
        GameDataSet gds = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);

        m_downloadItemIcon.gameObject.transform.FindChild("TradeMark").gameObject.SetActive(isTrade);
        UISprite rareSprite = m_downloadItemIcon.gameObject.transform.FindChild("RareMark").gameObject.GetComponent<UISprite>();
        // An empty rare name hides the rare mark instead of setting a sprite.
        if (rareName.Length == 0)
        {
            rareSprite.gameObject.SetActive(false);
        }
        else
        {
            rareSprite.spriteName = rareName;
            rareSprite.gameObject.SetActive(true);
        }

        // アイテム情報セット取得
        ItemDataSet itemDataInfo = null;
        // Ids 1 and 2 get a newly built hand-category ItemDataSet instead of a lookup, with the id
        // and source id set to the same number.
        if (m_itemId == 1)
        {
            // 素手派生用
            itemDataInfo = new ItemDataSet();
            itemDataInfo.nCategory = (int)EqpCategory.Hand;
            itemDataInfo.lItemId = 1;
            itemDataInfo.nItemSrcId = 1;
        }
        else if (m_itemId == 2)
        {
            // キック派生用
            itemDataInfo = new ItemDataSet();
            itemDataInfo.nCategory = (int)EqpCategory.Hand;
            itemDataInfo.lItemId = 2;
            itemDataInfo.nItemSrcId = 2;
        }
        else
        {
            // アイテム情報セット
            itemDataInfo = gds.findItemDataSet(m_itemId);
        }
        // With no item data, the thumbnail objects and the icon source stay as they were, although
        // the trade and rare marks have already been updated.
        if (itemDataInfo == null)
        {
            return;
        }

        m_thumbnailOff.SetActive(!isThumbnail);
        m_thumbnailOn.SetActive(isThumbnail);

        long itemSrcId = itemDataInfo.getItemSrcId();
        // In thumbnail mode with icon number 430001, a nonzero dress-up source id replaces the
        // item's own source id.
        if (isThumbnail && iconNo == 430001)
        {   // サムネに切り替えた上で顔で、ドレスアップ装備だったら
            if (itemDataInfo.nDressUpItemSrcId != 0)
            {   // ドレスアップ装備の情報があったら何かしら表示する
                itemSrcId = itemDataInfo.nDressUpItemSrcId;
            }
        }

        m_downloadItemIcon.SetItemSrcId((int)itemSrcId,
                                        gds.m_myStatus.GetSexBit(),
                                        itemDataInfo.getEquipLimitSexBit(),
                                        iconNo);
    }

    // アイコンを表示するかどうか
    public bool dispIcon
    {
        set
        {
            m_downloadItemIcon.gameObject.SetActive(value);
        }
    }

    public void OnClickLock()
    {
        // The lock state flips first, and the flag reported to clickLockEvent is the new state.
        isLock = !isLock;
        WLUIVrItem item = GetComponent<WLUIVrItem>();
        clickLockEvent(item.ItemIndex, m_itemId, isLock);   // アイテム情報を返す
    }

    public void OnClickRegist()
    {
        if (m_itemId == -1)
        {
            return;
        }
        clickRegistEvent(m_itemId, m_registSprite.parent.gameObject);   // アイテム情報を返す
    }

    public void OnClickCheckBox()
    {
        if (m_itemId == -1)
        {
            return;
        }
        WLUIVrItem item = GetComponent<WLUIVrItem>();
        // Reports the opposite of the current checkbox state without changing the checkbox here.
        clickCheckBoxEvent(item.ItemIndex, m_itemId, !isCheckBox);   // アイテム情報を返す
    }

    /// <summary>
    ///  言語を切り替える関数
    /// </summary>
    void setLanguage()
    {
        GameDataSet gds = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
        if (gds == null)
        {
            return;
        }
        string equipMarkSpriteName = "EQUIP_MINIICON";
        string equipOtherMarkSpriteName = "EQUIP_OTHER_MINIICON";

        // Any locale other than STRING_LANGUAGE[1] uses the sprite names with an "_EN" suffix.
        if (gds.m_stLocale != PhoneInfo.STRING_LANGUAGE[1])
        {
            equipMarkSpriteName += "_EN";
            equipOtherMarkSpriteName += "_EN";
        }
        UISprite equipMarkSprite = m_equipMarkObj.GetComponent<UISprite>();
        equipMarkSprite.spriteName = equipMarkSpriteName;
        equipMarkSprite = m_equipOtherMarkObj.GetComponent<UISprite>();
        equipMarkSprite.spriteName = equipOtherMarkSpriteName;
    }
}
