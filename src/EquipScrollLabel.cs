/*
 * Scrolls a label to the left as a marquee when its text is wider than the panel's view; otherwise
 * the text is shown still. startAnim sets the text and colour and chooses the mode, and Update
 * then moves the label each frame while m_animFlag is set.
 */
using UnityEngine;

using misaRex;

public class EquipScrollLabel : MonoBehaviour
{
    [SerializeField] private UILabel m_msgLabel = null;

    [SerializeField] private UIScrollView m_scrollView = null;
    [SerializeField] private UIPanel m_panel = null;
    [SerializeField] private float m_scrollSpeed = 30f;

    private bool m_animFlag = false;    // アニメーションフラグ
    private int m_textLength = 0;
    private float m_startXpos = 0;

    void Awake()
    {
        m_animFlag = false;
        m_textLength = 0;
        m_startXpos = 0f;
    }

    void Update()
    {
        if (!m_animFlag) return;
        float xPos = this.m_msgLabel.transform.localPosition.x - m_scrollSpeed * Time.deltaTime;

        // Once the label has moved a full text length left of the start, it jumps back by that
        // length and keeps the overshoot: a length of 200, a start of 50 and an x of -151 give 49.
        if (xPos - m_startXpos < -m_textLength)
        {
            float remainLength = m_textLength + (xPos - m_startXpos);
            xPos = m_startXpos + remainLength;
        }

        m_msgLabel.transform.localPosition = new Vector3(xPos, 0, 0);
    }

    public void startAnim(string msg, Color color)
    {
        m_msgLabel.text = msg;
        m_msgLabel.color = color;

        if (m_msgLabel.width > m_panel.GetViewSize().x)
        {
            // The width of the text plus two spaces is one scroll period, and doubling the text
            // fills the gap as the first copy scrolls out.
            m_msgLabel.text = msg + "  ";
            m_textLength = m_msgLabel.width;
            m_msgLabel.text += m_msgLabel.text;
            m_startXpos = (m_textLength + "  ".Length - m_panel.GetViewSize().x) / 2;
            m_animFlag = true;
        }
        else
        {
            m_msgLabel.transform.localPosition = Vector3.zero;
            m_startXpos = 0f;
            m_animFlag = false;
        }
        m_msgLabel.transform.localPosition = new Vector3(m_startXpos, 0, 0);
        m_scrollView.ResetPosition();
    }
}
