/*
 * Keeps a label's text rewrapped from a stored source string: SetMessage and Start mark it dirty,
 * and Update runs WLUITools.ConvertWrapText every frame while it is dirty. A changed result is
 * written and restarts a two-frame countdown, so the flag clears only after two consecutive frames
 * produce no change.
 */
using WLUI;
using UnityEngine;

[AddComponentMenu("WLUI/Interaction/Wrap Text")]
public class WLUIWrapText : MonoBehaviour {
    [SerializeField] private UILabel m_messageLabel = null;
    public UILabel messageLabel { set { m_messageLabel = value; } }
    [TextAreaAttribute(3, 10)]
    [SerializeField] private string m_messageText = string.Empty;
    [SerializeField] private          bool   m_updateWrapText = false;
    private       int    m_updateWrapTextCnt = 0;

    public void SetMessage(string text)
    {
        m_messageText = text;
        m_updateWrapText = true;

        if(!m_messageLabel) return;
        m_messageLabel.text = text;
    }

    void Awake()
    {
        // Falls back to a UILabel on the same object.
        if(m_messageLabel == null)
            m_messageLabel = gameObject.GetComponent<UILabel>();
    }

    void Start () {
        m_updateWrapText = true;
        // The label's existing text becomes the source to rewrap.
        if(m_messageLabel) m_messageText = m_messageLabel.text;
    }

    void Update () {
        if(m_updateWrapText && m_messageLabel) {
            string tmptxt = WLUITools.ConvertWrapText(m_messageLabel, m_messageText);

            if(m_messageLabel.text != tmptxt) {
                m_messageLabel.text = tmptxt;
                m_updateWrapTextCnt = 2;
            }
            else {
                if(m_updateWrapTextCnt>0) m_updateWrapTextCnt--;
                if(m_updateWrapTextCnt==0) m_updateWrapText = false;
            }
        }
    }
}
