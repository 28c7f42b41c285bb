/*
 * Shows a balloon with the text being composed in the input method. Each Update reads the game
 * data set. If the balloon UI is enabled and the input-method status is 1, it takes the input
 * text, cuts it to 32 units, shows the balloon and sets the wrapped label. Otherwise it hides the
 * balloon.
 */
using UnityEngine;
using misaRex;

public class ChatMenuBalloon : MonoBehaviour
{

    [SerializeField] private UIWidget m_widget;
    [SerializeField] private GameObject m_balloonObj;
    [SerializeField] private UISprite m_sprite;
    [SerializeField] private UILabel m_label;

    /// <summary>
    /// Line width passed to insertCR when wrapping the label.
    /// </summary>
    private readonly int MAX_WIDTH = 140;

    private void Awake()
    {
        disp = false;
    }


    private void Update()
    {
        var gameDataSet = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);

        if (gameDataSet == null)
        {
            return;
        }

        wrap.String text = null;

        if (gameDataSet.isEnableChatBalloonUI())
        {
            var gameMain = GameMain.getInstance();
            if (gameMain.imeGetInfo() == 1/*変換中*/)
            {
                text = gameMain.imeGetInputText();
            }
        }

        if (text == null)
        {
            disp = false;
            return;
        }

        int textLength = belmelin.Utilwl3d.countTextLengthForInputText(text);

        // Texts longer than 32, as counted by countTextLengthForInputText, are cut to that length.
        if (textLength > 32)
        {
            text = belmelin.Utilwl3d.cutTextForInputText(text, 32);
        }

        disp = true;
        inputText = text.ToString();
    }

    /// <summary>
    /// Write-only; it calls SetActive only when the state actually changes.
    /// </summary>
    public bool disp
    {
        set
        {
            if (m_balloonObj.activeSelf != value)
            {
                m_balloonObj.SetActive(value);
            }        
        }
    }

    public void setAnchor(GameObject parent)
    {
        m_widget.leftAnchor.target = parent.transform;
        m_widget.rightAnchor.target = parent.transform;
        m_widget.topAnchor.target = parent.transform;
        m_widget.bottomAnchor.target = parent.transform;
        m_widget.ResetAnchors();
        m_widget.UpdateAnchors();
    }

    public string inputText
    {
        set
        {
            var text = belmelin.Utilwl3d.FONT_TINY.insertCR(value, MAX_WIDTH);

            // The label is reassigned only when the wrapped text differs.
            if (!m_label.text.Equals(text))
            {
                m_label.text = text;
            }
        }
    }

    public int balloonColor
    {
        set
        {
            // Unpacks 0xRRGGBB into 0..1 channels. For example, 0xFF8000 gives r=1, g about 0.502
            // and b=0; alpha defaults to 1.
            float r = (value >> 16) & 0xff;
            if (r != 0)
            {
                r /= 255f;
            }

            float g = (value >> 8) & 0xff;
            if (g != 0)
            {
                g /= 255f;
            }

            float b = (value >> 0) & 0xff;
            if (b != 0)
            {
                b /= 255f;
            }

            m_sprite.color = new Color(r, g, b);
        }
    }
}
