/*
 * Shows one row of a condition checklist. SetParam marks it OK in green or NG in amber, with a
 * matching box sprite and text colors, and toggles the help button. TapHelpButton alternately
 * grows and collapses m_fukidashi with a 0.12 s scale tween.
 */
using UnityEngine;

public class SkillConditionItem : MonoBehaviour {
    [SerializeField]
    private UISprite m_boxSprite;
    [SerializeField]
    private UILabel m_boxText;
    [SerializeField]
    private UILabel m_conditionText;
    [SerializeField]
    private UIButton m_helpButton;
    [SerializeField]
    private GameObject m_fukidashi;

    /// <summary>
    /// Starts at 0, so the first tap opens m_fukidashi. It holds 1 after opening and -1 after
    /// closing.
    /// </summary>
    private int m_deltaFukidashi;

    public SkillConditionItem() { }
    public void SetParam(bool isOK, string condition, bool helpBtn = false){
        m_helpButton.gameObject.SetActive(helpBtn);
        if(isOK){
            m_boxSprite.spriteName = "CHAT_BTN_FRAME_PARTY";
            m_boxText.text = "OK";
            m_boxText.color = new Color(0.0f, 1.0f, 0.0f);
            m_conditionText.color = new Color(1.0f, 1.0f, 1.0f);
        }else{
            m_boxSprite.spriteName = "CHAT_BTN_FRAME_NEAR";
            m_boxText.text = "NG";
            m_boxText.color = new Color(1.0f, 0.75f, 0.0f);
            m_conditionText.color = new Color(1.0f, 0.75f, 0.0f);
        }
        m_conditionText.text = condition;
    }

    public void TapHelpButton(){
        if(m_deltaFukidashi < 1){
            TweenScale.Begin(m_fukidashi, 0.12f, Vector3.one);
            m_deltaFukidashi = 1;
        }else{
            // Closing scales x and y to zero while keeping z at 1.
            TweenScale.Begin(m_fukidashi, 0.12f, new Vector3(0.0f, 0.0f, 1.0f));
            m_deltaFukidashi = -1;
        }
    }
}
