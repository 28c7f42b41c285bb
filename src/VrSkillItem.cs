/*
 * Displays one recycled row of the skill list for the list index its WLUIVrItem currently holds.
 * init resets the row and fills its name, icon, charge markers, shortcut marker and bar color.
 * Update then calls updateStatus and updateBar every frame to track the queued-next label, the
 * restriction message and the cooldown slider. The owning window sets SkillInfoNotice and
 * OnClickRegistNotice, which the row calls on press and on its register button.
 */
using System;
using UnityEngine;

public class VrSkillItem : MonoBehaviour {
    [SerializeField]
    private WLUIVrItem m_vrItem;//WrapContentのアイテムクラス
    [SerializeField]
    private UILabel m_nameLabel;//名前ラベル
    [SerializeField]
    private UISprite m_iconSprite;//アイコンスプライト
    [SerializeField]
    private UILabel m_nextLabel = null;//連鎖予約中ラベル
    [SerializeField]
    private UISprite m_registSprite;//登録
    [SerializeField]
    private UISprite[] m_registNum = new UISprite[2];//登録先
    [SerializeField]
    private UILabel m_infoLabel;//理由説明のラベル
    [SerializeField]
    private UISlider m_slider;//クールタイムバー・スキルバー
    [SerializeField]
    private UISprite m_barSprite;//バーの色
    [SerializeField]
    private GameObject[] m_burstObj = new GameObject[5];//ゲージ爆発リヒト溜まり表示用オブジェクト
    private bool m_press = false;//押下
    /// <summary>
    /// Caches the last restriction text so the labels are rewritten only when it changes. init
    /// clears it together with the label.
    /// </summary>
    private string m_infoMsg = string.Empty;//情報ラベルの文字列

    void Awake() {
        m_infoMsg = string.Empty;
    }
    void Update() {
        //更新可能かどうかのチェック
        updateStatus();
        //バー更新
        updateBar();
    }

    public void init() {
        m_infoMsg = string.Empty;
        m_nameLabel.color = Color.white;
        m_infoLabel.text = string.Empty;
        m_press = false;
        //スキルIDの取得
        misaRex.GameDataSet gameDataSet = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET);
        misaRex.SkillDataSet skillDataSet = gameDataSet.m_skillShortCutWindow.getSkillDataSet(m_vrItem.ItemIndex);
        if (skillDataSet == null) {
            this.gameObject.SetActive(false);
            return;
        }
        //名前
        m_nameLabel.text = skillDataSet.getName().ToString();
        //アイコン
        int icon = skillDataSet.m_iconId - 1;
        // Same icon mapping as the cast bar minus its upper range check: m_iconId 1 or less gives
        // 210000, and 5 gives 210004.
        if (icon < 0) {
            icon = 0;
        }
        icon = 210000 + icon;
        m_iconSprite.spriteName = GuiImage.getItemIconSpriteName(icon);
        //ゲージ爆発リヒト溜まり表示
        if (gameDataSet.isEnableBurstSkill() && skillDataSet.isElementalCharge() && skillDataSet.m_needEp >= 10000) {
            m_burstObj[0].transform.parent.gameObject.SetActive(true);
            // One marker per full 10000 of m_needEp: 25000 lights markers 0 and 1, and 50000 or
            // more lights all five. The markers' shared parent is toggled as a group.
            int burstNum = skillDataSet.m_needEp / 10000;
            for (int index = 0; index < m_burstObj.Length; index ++) {
                m_burstObj[index].SetActive(burstNum > index);
            }
        } else {
            m_burstObj[0].transform.parent.gameObject.SetActive(false);
        }
        //初期化
        dispShortcutRegist = true;
        //登録先
        int[] shortCutArry = gameDataSet.m_MainUI.m_shortcutManager2.getShortcutSkill(skillDataSet.m_id);
        // A null result means the skill is unregistered; otherwise element 0 is the page and
        // element 1 is the slot.
        if (shortCutArry == null) {
            resetShortcutRegist();
        } else {
            setShortcutRegist(shortCutArry[0], shortCutArry[1]);
        }
        //スライダーを消す
        m_slider.gameObject.SetActive(false);
        //バーの色を変更
        int color = gameDataSet.m_gameMenu.getSkillRecastBarColor(skillDataSet);
        // The color is packed as 0xRRGGBB and split into 0 to 1 channels. For example, 0xFF8000
        // gives r 1, g 128 / 255 and b 0; a zero channel stays 0.
        float r = (color >> 16) & 0xff;
        if (r != 0) {
            r = r / 255;
        }
        float g = (color >> 8) & 0xff;
        if (g != 0) {
            g = g / 255;
        }
        float b = (color & 0xff);
        if (b != 0) {
            b = b / 255;
        }
        m_barSprite.color = new Color(r, g, b);
        //次の更新
        updateStatus();
        updateBar();
    }

    private void updateStatus() {
        misaRex.GameDataSet gameDataSet = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET);
        //IDの取得
        misaRex.SkillDataSet resultDataSet = gameDataSet.m_skillShortCutWindow.getSkillDataSet(m_vrItem.ItemIndex);
        if (resultDataSet == null) {
            return;
        }

        //連鎖予約中
        if (gameDataSet.m_gameMenu.getSkillStackId() == resultDataSet.getId()) {
            // The label is toggled only when its state differs, so SetActive is not repeated every
            // frame.
            if (!m_nextLabel.gameObject.activeSelf) {
                m_nextLabel.gameObject.SetActive(true);
            }
        } else {
            if (m_nextLabel.gameObject.activeSelf) {
                m_nextLabel.gameObject.SetActive(false);
            }
        }
        //制限じょうたい
        string limit = gameDataSet.m_gameMenu.updateSkillStatus(m_vrItem.ItemIndex);
        // A non-empty restriction greys the name and shows the text, and an empty one restores
        // white. Both happen only when the text differs from m_infoMsg.
        if (!limit.Equals(m_infoMsg)) {
            m_infoMsg = limit;
            if (limit.Length != 0) {
                /*色を変更、文章を出力*/
                m_nameLabel.color = Color.gray;
                m_infoLabel.text = limit;
            } else {
                m_nameLabel.color = Color.white;
                m_infoLabel.text = string.Empty;
            }
        }
    }

    private void updateBar() {
        misaRex.GameDataSet gameDataSet = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET);
        WLUIVrItem vrItem = this.gameObject.GetComponent<WLUIVrItem>();
        //IDの取得
        misaRex.SkillDataSet result = gameDataSet.m_skillShortCutWindow.getSkillDataSet(vrItem.ItemIndex);
        // A buff line of 0, or no status set for it, hides the slider.
        if (result == null || result.getBuffLine() == 0) {
            //マナが足りないなど
            m_slider.gameObject.SetActive(false);
            return;
        }
        //データの取得
        misaRex.SkillStatusSet data = gameDataSet.getSkillStatusSet(result.getBuffLine());
        if (data == null) {
            //マナが足りないなど
            m_slider.gameObject.SetActive(false);
            return;
        }

        //クールタイム
        int tmp = data.getUpdateTime();
        // Elapsed share of the cooldown in whole percent. For example, base 3000 and update time
        // 1200 gives 100 - 40 = 60, so the slider shows 0.6. Cool stays 100 unless all three times
        // are positive, and the slider shows only while the update time is positive and cool is
        // between 1 and 100.
        int cool = 100;
        if (data.getDownTime() > 0 && data.getBaseDownTime() > 0 && data.getUpdateTime() > 0) {
            cool = 100 - data.getUpdateTime() * 100 / data.getBaseDownTime();
        }
        if (tmp > 0 && cool > 0 && cool <= 100) {
            m_slider.value = cool / 100.0f;
            if (!m_slider.gameObject.activeSelf) {
                m_slider.gameObject.SetActive(true);
            }
        } else {
            if (m_slider.gameObject.activeSelf) {
                m_slider.gameObject.SetActive(false);
            }
        }
    }

    // ---------------------------------------------------------
    public int getIndex() {
        return m_vrItem.ItemIndex;
    }
    /// <summary>
    /// 忍法登録表示を設定
    /// </summary>
    public bool dispShortcutRegist {
        set {
            // Toggles the whole registration marker group; resetShortcutRegist and
            // setShortcutRegist choose which child inside it is visible.
            m_registSprite.transform.parent.gameObject.SetActive(value);
        }
    }
    /// <summary>
    /// 忍法登録表示をリセット
    /// </summary>
    public void resetShortcutRegist() {
        // Shows the unregistered sprite and hides the page and slot pair.
        m_registSprite.transform.gameObject.SetActive(true);
        m_registNum[0].transform.parent.gameObject.SetActive(false);
    }
    /// <summary>
    /// 忍法登録表示を設定
    /// </summary>
    public void setShortcutRegist(int switchNo, int no) {
        m_registNum[0].transform.parent.gameObject.SetActive(true);
        // Sprite names are 1-based: switchNo 0 and no 2 select the _1 and _3 sprites.
        m_registNum[0].spriteName = "SHORTCUT_REGISTER_NUM_" + (switchNo + 1);
        m_registNum[1].spriteName = "SHORTCUT_REGISTER_NUM_" + (no + 1);
        m_registSprite.transform.gameObject.SetActive(false);
    }

    public Action<int, GameObject> OnClickRegistNotice { get; set; }
    public void OnClickRegist() {
        if (OnClickRegistNotice != null) {
            // The widget parent of the registration sprite becomes the parent argument that the
            // window forwards to the registration window.
            OnClickRegistNotice(m_vrItem.ItemIndex, m_registSprite.parent.gameObject);
        }
    }
    /// <summary>
    /// スキル説明情報を生成
    /// </summary>
    public Action<int> SkillInfoNotice { get; set; }
    /// <summary>
    /// Fires SkillInfoNotice only on the released-to-pressed edge, so holding the press does not
    /// repeat the call.
    /// </summary>
    void OnPress(bool pressed) {
        //スキル説明を出力
        if (pressed && !m_press) {
            if (SkillInfoNotice != null) {
                SkillInfoNotice(m_vrItem.ItemIndex);
            }
        }
        m_press = pressed;
    }
}
