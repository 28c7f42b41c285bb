/*
 * Fills one row of an equipment detail panel from an ItemDataSet, in one of two layouts chosen by
 * setStatus's isDressUp flag. For regular equipment it writes repair or ring rate, attack,
 * defense, delay, guard, job limits, effects, forge progress, level and trade state. Each compared
 * stat is coloured against an optional base item: red when the base is higher, green when it is
 * lower, white otherwise. For dress-up items it shows either the main or the sub status block,
 * fills only that block's labels and reads costs from the dress-up reinforce window. Player state
 * comes from the GameDataSet held by InstanceManager, and dispInfo switches between the detail
 * view and a message label set by setMessage.
 */
using System;
using UnityEngine;
using misaRex;
using wrap;

public class EquipInfoItem : MonoBehaviour
{

    #region メンバ変数

    [SerializeField]
    private UILabel m_name;

    [SerializeField]
    private GameObject m_cursorObj;

    /// <summary>
    /// Slot 0 follows setItemName's isEquipMark flag and slot 1 its isEquipOtherMark flag; both are
    /// dereferenced, so both slots must be assigned in the inspector.
    /// </summary>
    [SerializeField]
    private GameObject[] m_equipMark = new GameObject[2];

    /// <summary>
    /// The repair, ring rate, exp and elemental labels are shown or hidden through their parent
    /// object, so each needs a parent that is the whole row to toggle.
    /// </summary>
    [SerializeField]
    private UILabel m_repairLabel;

    [SerializeField]
    private UILabel m_ringRateLabel;

    [SerializeField]
    private UILabel m_attackLabel;

    [SerializeField]
    private UILabel m_defenseLabel;

    [SerializeField]
    private UILabel m_delayLabel;

    [SerializeField]
    private EquipScrollLabel m_jobScrollLabel;

    [SerializeField]
    private UILabel m_elementalLabel;

    [SerializeField]
    private EquipScrollLabel m_equipScrollLabel;

    [SerializeField]
    private EquipScrollLabel m_reinforceScrollLabel;

    [SerializeField]
    private UILabel m_expLabel;

    [SerializeField]
    private UILabel m_expLabelSub;

    [SerializeField]
    private UILabel m_levelLabel;

    [SerializeField]
    private UILabel m_guardLabel;

    [SerializeField]
    private UILabel m_tradeLabel;

    [SerializeField]
    private UILabel m_tradeLabelSub;

    [SerializeField]
    private GameObject m_equipObj;

    [SerializeField]
    private UILabel m_noEquipLabel;

    [SerializeField]
    private UILabel m_sexLabel;

    [SerializeField]
    private UILabel m_costLabel;

    [SerializeField]
    private UILabel m_repairLabelSub;

    [SerializeField]
    private UILabel m_sexLabelSub;

    /// <summary>
    /// In dress-up mode only one of the main and sub status blocks is active; setStatus picks
    /// between them with selectIsMain.
    /// </summary>
    [SerializeField]
    private GameObject m_statusMainObj;

    [SerializeField]
    private UILabel m_costLabelSub;

    [SerializeField]
    private GameObject m_statusSubObj;

    [SerializeField]
    private EquipScrollLabel m_equipScrollLabelSub;

    #endregion メンバ変数

    #region プロパティ

    /**
   * カーソル
   */
    public bool dispCursor
    {

        set
        {
            m_cursorObj.SetActive(value);
        }
    }

    /**
   * 情報
   */
    public bool dispInfo
    {

        // Reports whether the detail view is showing, read from m_equipObj's own active flag
        // rather than its hierarchy state.
        get
        {
            return m_equipObj.activeSelf;
        }
        // Setting true shows the details and hides the no-equip message, and false does the
        // opposite, so exactly one of the two is active.
        set
        {
            m_equipObj.SetActive(value);
            m_noEquipLabel.gameObject.SetActive(!value);
        }
    }

    #endregion プロパティ

    #region メンバ関数

    /// <summary>
    /// The text is visible only while dispInfo is false, since the dispInfo setter hides this label
    /// otherwise.
    /// </summary>
    public void setMessage(string msg)
    {
        m_noEquipLabel.text = msg;
    }

    public void setItemName(string itemName, bool isEquipMark, bool isEquipOtherMark, bool enable)
    {

        m_name.text = itemName;

        // Disabled items show their name in red and enabled ones in white.
        m_name.color = enable ? Color.white : Color.red;

        m_equipMark[0].SetActive(isEquipMark);
        m_equipMark[1].SetActive(isEquipOtherMark);
    }

    /// <summary>
    /// isDressUp picks the layout. A null baseItemDataSet leaves every compared stat white.
    /// selectIsMain and totalCost are read only on the dress-up path.
    /// </summary>
    public void setStatus(int jobId, ItemDataSet itemDataSet, ItemDataSet baseItemDataSet, bool isDressUp,
      bool selectIsMain = false, int totalCost = 0)
    {

        // gds supplies the player's status for the job level and sex checks, and it supplies the
        // reinforce windows.
        GameDataSet gds = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);

        if (!isDressUp)
        {
            //修繕
            if (itemDataSet.isRing())
            {
                // Rings show their break rate as a percentage in place of the repair bonus and
                // hide the repair row; non-rings do the reverse, so only one of the two rows is
                // active.
                m_ringRateLabel.text = itemDataSet.nBrokenRate + "%";
                m_ringRateLabel.transform.parent.gameObject.SetActive(true);
                m_repairLabel.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                // A repair bonus whose Length() is zero shows "--"; otherwise its string form is
                // shown.
                m_repairLabel.text = 0 < itemDataSet.getRepairBonus().Length() ? itemDataSet.getRepairBonus().ToString() : "--";
                m_repairLabel.transform.parent.gameObject.SetActive(true);
                m_ringRateLabel.transform.parent.gameObject.SetActive(false);
            }

            //攻撃力
            m_attackLabel.text = itemDataSet.nEquipWeaponDmg.ToString();
            // The colour is reset to white first so that a colour from the previous item does not
            // carry over. A higher base value then turns it red and a lower one green. Example:
            // base 50 and item 42 gives red; base 30 and item 42 gives green; equal values stay
            // white.
            m_attackLabel.color = Color.white;
            if (baseItemDataSet != null && baseItemDataSet.nEquipWeaponDmg > itemDataSet.nEquipWeaponDmg)
            {
                m_attackLabel.color = Color.red;
            }
            if (baseItemDataSet != null && baseItemDataSet.nEquipWeaponDmg < itemDataSet.nEquipWeaponDmg)
            {
                m_attackLabel.color = Color.green;
            }

            //防御力
            m_defenseLabel.text = itemDataSet.nEquipArmorDef.ToString();
            m_defenseLabel.color = Color.white;
            if (baseItemDataSet != null && baseItemDataSet.nEquipArmorDef > itemDataSet.nEquipArmorDef)
            {
                m_defenseLabel.color = Color.red;
            }
            if (baseItemDataSet != null && baseItemDataSet.nEquipArmorDef < itemDataSet.nEquipArmorDef)
            {
                m_defenseLabel.color = Color.green;
            }

            //ディレイ
            m_delayLabel.text = itemDataSet.nEquipWeaponDelay.ToString();
            // Delay follows the same rule as attack and defense: an item delay above the base
            // shows green, and one below the base shows red.
            m_delayLabel.color = Color.white;
            if (baseItemDataSet != null && baseItemDataSet.nEquipWeaponDelay > itemDataSet.nEquipWeaponDelay)
            {
                m_delayLabel.color = Color.red;
            }
            if (baseItemDataSet != null && baseItemDataSet.nEquipWeaponDelay < itemDataSet.nEquipWeaponDelay)
            {
                m_delayLabel.color = Color.green;
            }

            //装備職業
            string strJob = string.Empty;
            // getLimitClassStrList fills values with the job names for the item's class bits. Each
            // name is joined with a trailing space, so two names give "A B ".
            Vector values = new Vector();
            itemDataSet.getLimitClassStrList(values, itemDataSet.nEquipLimitClassBit, 3);
            for (int i = 0; i < values.size(); i++)
            {
                strJob += ((wrap.String)values.elementAt(i)).ToString() + " ";
            }
            Color colorJob;
            // The label is white when the item's class bits include the given job. Example: jobId
            // 3 tests mask 1 << 3 = 8, so bits 10 (0b1010) pass and bits 2 (0b0010) fail, giving
            // red.
            if ((itemDataSet.nEquipLimitClassBit & (1 << jobId)) != 0)
            {
                colorJob = Color.white;
            }
            else
            {
                colorJob = Color.red;
            }
            m_jobScrollLabel.startAnim(strJob, colorJob);

            //Yの特殊効果
            if (itemDataSet.isEquipEffectStr())
            {
                m_equipScrollLabel.gameObject.SetActive(true);
                m_equipScrollLabel.startAnim(itemDataSet.getEquipEffectStr().ToString(), Color.white);
            }
            else
            {
                m_equipScrollLabel.gameObject.SetActive(false);
            }

            // Potential info is shown only while a reinforce window exists on the GameDataSet.
            // strJob is reused to hold it, and a null or empty result hides the scroll label.
            if (gds.m_reinforceWindow != null)
            {
                strJob = itemDataSet.getPotentialInfo();
                if (strJob != null && strJob.Length != 0)
                {
                    m_reinforceScrollLabel.gameObject.SetActive(true);
                    m_reinforceScrollLabel.startAnim(strJob, Color.white);
                }
                else
                {
                    m_reinforceScrollLabel.gameObject.SetActive(false);
                }
            }
            else
            {
                m_reinforceScrollLabel.gameObject.SetActive(false);
            }

            //合成経験値パーセント
            if (itemDataSet.getForgeExpProgress() > -1)
            {
                // The row shows only when progress is above -1. Exactly 100 shows game message 888
                // in place of a number, and any other value shows as a percentage, for example 45
                // becomes "45%".
                string str = "--";
                if (itemDataSet.getForgeExpProgress() == 100)
                {
                    str = util.Util.getGameMessage(888).ToString();
                }
                else
                {
                    str = itemDataSet.getForgeExpProgress() + "%";
                }
                m_expLabel.transform.parent.gameObject.SetActive(true);
                m_expLabel.text = str;
            }
            else
            {
                m_expLabel.transform.parent.gameObject.SetActive(false);
            }

            //装備レベル
            m_levelLabel.text = itemDataSet.nEquipLimitLevel.ToString();
            // Red when the player's level in the given job is below the item's required level; for
            // example, level 12 against a limit of 15 is red.
            m_levelLabel.color = (gds.m_myStatus.GetJobLevel(jobId) < itemDataSet.nEquipLimitLevel) ? Color.red : Color.white;
            //ガード
            m_guardLabel.text = itemDataSet.nEquipGuard.ToString();
            // Guard uses the same base comparison as attack: red when the base is higher, green
            // when it is lower.
            m_guardLabel.color = Color.white;
            if (baseItemDataSet != null && baseItemDataSet.nEquipGuard > itemDataSet.nEquipGuard)
            {
                m_guardLabel.color = Color.red;
            }
            if (baseItemDataSet != null && baseItemDataSet.nEquipGuard < itemDataSet.nEquipGuard)
            {
                m_guardLabel.color = Color.green;
            }
            //取引状態
            m_tradeLabel.text = drawLib.UI_ItemInfoPanel.getTradeStateString(itemDataSet).ToString();
        }
        else
        {
            // Only one status block is visible in dress-up mode, so the labels filled below belong
            // to whichever block is active.
            m_statusMainObj.SetActive(selectIsMain);
            m_statusSubObj.SetActive(!selectIsMain);

            // The main block carries attack, defense, elemental and cost details; the sub block in
            // the else branch omits attack, defense and elemental and writes to its own labels.
            if (selectIsMain)
            {
                //合成回数
                m_repairLabel.text = 0 < itemDataSet.nDressUpReinforceLv ? itemDataSet.nDressUpReinforceLv.ToString() : "--";
                // Here the repair label holds the reinforce level, and a level of 0 or less shows
                // "--".
                m_repairLabel.transform.parent.gameObject.SetActive(true);

                //攻撃力
                m_attackLabel.text = itemDataSet.nEquipWeaponDmg.ToString();
                m_attackLabel.color = Color.white;
                if (baseItemDataSet != null && baseItemDataSet.nEquipWeaponDmg > itemDataSet.nEquipWeaponDmg)
                {
                    m_attackLabel.color = Color.red;
                }
                if (baseItemDataSet != null && baseItemDataSet.nEquipWeaponDmg < itemDataSet.nEquipWeaponDmg)
                {
                    m_attackLabel.color = Color.green;
                }

                //防御力
                m_defenseLabel.text = itemDataSet.nEquipArmorDef.ToString();
                m_defenseLabel.color = Color.white;
                if (baseItemDataSet != null && baseItemDataSet.nEquipArmorDef > itemDataSet.nEquipArmorDef)
                {
                    m_defenseLabel.color = Color.red;
                }
                if (baseItemDataSet != null && baseItemDataSet.nEquipArmorDef < itemDataSet.nEquipArmorDef)
                {
                    m_defenseLabel.color = Color.green;
                }

                //属性値
                if (itemDataSet.isDispElementalPower())
                {
                    // The elemental row shows only when isDispElementalPower reports true.
                    m_elementalLabel.transform.parent.gameObject.SetActive(true);
                    m_elementalLabel.text = itemDataSet.getDispElementalPower().ToString();
                }
                else
                {
                    m_elementalLabel.transform.parent.gameObject.SetActive(false);
                }

                //Yの特殊効果
                if (itemDataSet.isEquipEffectStr())
                {
                    m_equipScrollLabel.gameObject.SetActive(true);
                    m_equipScrollLabel.startAnim(itemDataSet.getEquipEffectStr().ToString(), Color.white);
                }
                else
                {
                    m_equipScrollLabel.gameObject.SetActive(false);
                }

                //熟練度
                m_expLabel.text = itemDataSet.getDressUpExpProgress() + "%";

                //取引状態
                m_tradeLabel.text = drawLib.UI_ItemInfoPanel.getTradeStateString(itemDataSet).ToString();

                //装備可否性別
                m_sexLabel.text = itemDataSet.getLimitSexStr(itemDataSet.nUseLimitSexBit).ToString();
                // Red when the player's sex bit shares no bit with the item's allowed-sex bits.
                // Example: player bit 1 against item bits 2 gives 1 & 2 = 0, so the label is red.
                m_sexLabel.color = ((gds.m_myStatus.GetSexBit() & itemDataSet.nUseLimitSexBit) == 0) ? Color.red : Color.white;

                // The label shows the sub cost, but its colour compares the main cost with
                // totalCost. It is red when totalCost exceeds mainCost, for example mainCost 10
                // with totalCost 12.
                int subCost = gds.m_dressUpReinforceWindow.getReinforceSettingSubCost(itemDataSet);
                m_costLabel.text = string.Empty + subCost;
                int mainCost = gds.m_dressUpReinforceWindow.getReinforceSettingMainCost(itemDataSet);
                m_costLabel.color = (mainCost < totalCost) ? Color.red : Color.white;
            }
            else
            {
                //合成回数
                m_repairLabelSub.text = 0 < itemDataSet.nDressUpReinforceLv ? itemDataSet.nDressUpReinforceLv.ToString() : "--";
                // The sub block repeats the main block's reinforce level, effect, proficiency,
                // trade, sex and cost rules on its own labels.
                m_repairLabelSub.transform.parent.gameObject.SetActive(true);

                //Yの特殊効果
                if (itemDataSet.isEquipEffectStr())
                {
                    m_equipScrollLabelSub.gameObject.SetActive(true);
                    m_equipScrollLabelSub.startAnim(itemDataSet.getEquipEffectStr().ToString(), Color.white);
                }
                else
                {
                    m_equipScrollLabelSub.gameObject.SetActive(false);
                }

                //熟練度
                m_expLabelSub.text = itemDataSet.getDressUpExpProgress() + "%";

                //取引状態
                m_tradeLabelSub.text = drawLib.UI_ItemInfoPanel.getTradeStateString(itemDataSet).ToString();

                //装備可否性別
                m_sexLabelSub.text = itemDataSet.getLimitSexStr(itemDataSet.nUseLimitSexBit).ToString();
                m_sexLabelSub.color = ((gds.m_myStatus.GetSexBit() & itemDataSet.nUseLimitSexBit) == 0) ? Color.red : Color.white;

                // The same cost rule as the main block: the sub cost is shown, and the label turns
                // red when totalCost exceeds the main cost.
                int subCost = gds.m_dressUpReinforceWindow.getReinforceSettingSubCost(itemDataSet);
                m_costLabelSub.text = string.Empty + subCost;
                int mainCost = gds.m_dressUpReinforceWindow.getReinforceSettingMainCost(itemDataSet);
                m_costLabelSub.color = (mainCost < totalCost) ? Color.red : Color.white;
            }
        }
    }

    #endregion メンバ関数
}
