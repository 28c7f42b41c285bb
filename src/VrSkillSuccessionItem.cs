/*
 * Shows one row of a skill-succession list from a SkillSuccessionControl.ItemData. setItem fills
 * the name, shows the icon frame only when an icon name is given and toggles the equipped marker.
 * It also stores the callback that OnPress calls with the row's index.
 */
using System;
using UnityEngine;

public class VrSkillSuccessionItem : MonoBehaviour {
    [SerializeField]
    private WLUIVrItem m_vrItem;//WrapContentのアイテムクラス
    [SerializeField]
    private UILabel m_nameLabel;//名前ラベル
    [SerializeField]
    private UISprite m_iconSprite;//アイコンスプライト
    [SerializeField]
    private GameObject m_equipObj;//装備チェック
    private bool m_press = false;//押下

    void Start() {
        m_press = false;
    }
    /// <summary>
    /// 表示を設定
    /// </summary>
    public void setItem(SkillSuccessionControl.ItemData item, Action<int> callbackFunc) {
        m_nameLabel.text = item.m_skillName;
        // A null or empty icon name hides the icon's parent object instead of leaving an old
        // sprite showing.
        if (item.m_iconName == null || item.m_iconName.Length == 0) {
            m_iconSprite.gameObject.transform.parent.gameObject.SetActive(false);
        } else {
            m_iconSprite.gameObject.transform.parent.gameObject.SetActive(true);
            m_iconSprite.spriteName = item.m_iconName;
        }
        m_equipObj.SetActive(item.m_equipFlag);
        SkillInfoNotice = callbackFunc;
    }

    public Action<int> SkillInfoNotice { get; set; }
    /// <summary>
    /// Only the released-to-pressed edge fires; m_press holds the previous state.
    /// </summary>
    void OnPress(bool pressed) {
        //情報を出力
        if (pressed && !m_press) {
            if (SkillInfoNotice != null) {
                SkillInfoNotice(m_vrItem.ItemIndex);
            }
        }
        m_press = pressed;
    }
}
