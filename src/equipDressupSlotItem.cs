/*
 * A dress-up slot row whose name can be edited in place. TapChangeNameButton toggles editing
 * (m_isAction): it focuses the input and saves the current name in m_tempString. OnSumbitName cuts
 * the input to 20 characters, shows it, and reports a non-empty name to EquipTopControl. While
 * editing, Update tints the input when focused. Once focus is lost, it keeps a submitted name
 * (m_isEnter) or restores the saved one, then ends editing.
 */
using UnityEngine;
using wlCommon;
using System;
using belmelin;
using gameMainParts;
using miveVan;

public class EquipDressupSlotItem : MonoBehaviour {
    /// <summary>
    /// Limit used both as the input's character limit and when cutting submitted text.
    /// </summary>
    private const int NumberOfCharacters = 20;

    [SerializeField]
    private EquipTopControl m_equipTopControl;
    [SerializeField]
    private EquipDressupWindowControl m_equipDressupWindowControl;
    [SerializeField]
    private UILabel m_nameLabel;
    [SerializeField]
    private GameObject m_flash;

    [SerializeField]
    private UIInput m_inputfield;
    
    public int m_id;

    /// <summary>
    /// Set after a name is submitted, so Update keeps the label text instead of restoring
    /// m_tempString.
    /// </summary>
    private bool m_isEnter = false;
    private bool m_isInit = false;

    /// <summary>
    /// The name to restore if editing ends without a submit.
    /// </summary>
    private string m_tempString;
    private bool   m_isAction;
	// Use this for initialization
	void Start () {
        m_isInit = true;
        m_isEnter = false;
        m_inputfield.value = m_nameLabel.text;
        m_tempString = m_nameLabel.text;
        m_isAction = false;
        m_inputfield.defaultText = "(10文字以内)";

    }
	
	// Update is called once per frame
	void Update () {
        // Nothing is done until initialised and while not editing.
        if (!m_isInit || !m_isAction)
        {
            return;
        }
        if (m_inputfield.isSelected)
        {
            m_inputfield.activeTextColor = new Color(0.5f, 1f, 1f);
        }
        else 
        {
            m_nameLabel.color = new Color(1f, 1f, 1f);
            // After focus is lost, a submitted name becomes the new saved name; otherwise the
            // label goes back to the saved name.
            if (m_isEnter)
            {
                m_tempString = m_nameLabel.text;
            }
            else
            {
                m_nameLabel.text = m_tempString;
                m_isEnter = false;
            }
            m_isAction = false;
        }
	}

    public void SetParam(int id,String name,bool flash,EquipTopControl etc,EquipDressupWindowControl edwc)
    {
        m_flash.SetActive(flash);
        m_nameLabel.text = name;
        m_inputfield.value = name;
        m_tempString = name;
        m_id = id;
        m_isInit = true;
        m_isEnter = false;
        m_equipTopControl = etc;
        m_equipDressupWindowControl = edwc;
    }

    public void SetFlash(bool f)
    {
        m_flash.SetActive(f);
    }

    public void TapButton()
    {
        m_equipTopControl.TapChangeDressupSlotButton(m_id);
    }

    public void TapChangeNameButton()
    {
        // A second tap while editing keeps the current label as the name and drops focus without
        // reporting it.
        if (m_isAction)
        {
            m_tempString = m_nameLabel.text;
            m_isEnter = false;
            m_isAction = false;
            m_inputfield.isSelected = false;
            m_inputfield.RemoveFocus();
        }
        else
        {
            m_inputfield.characterLimit = NumberOfCharacters;
            m_inputfield.value = m_nameLabel.text;
            m_tempString = m_inputfield.value;
            m_inputfield.isSelected = true;
            m_isEnter = false;
            m_isAction = true;
        }
    }

    public void OnChangeName()
    {
    }

    public void OnSumbitName()
    {
        String oldTxt = m_nameLabel.text;
        String newTxt = Utilwl3d.cutTextForInputText(new wrap.String(m_inputfield.value), NumberOfCharacters).ToString();
        // If the current label is empty, the saved name is put back instead of the typed text.
        if (oldTxt.Length == 0)
        {
            m_nameLabel.text = m_tempString;
            m_inputfield.value = m_tempString;
        }
        else
        {
            m_nameLabel.text = newTxt;
            m_inputfield.value = newTxt;
            // If the cut name is shorter than the previous label, the field stays focused with all
            // text selected and nothing is reported. For example, "Casual" changed to "Gym" stays
            // in editing.
            if (newTxt.Length < oldTxt.Length)
            {
                m_inputfield.selectAllTextOnFocus = true;
                m_inputfield.isSelected = true;
            }
            else
            {
                if(newTxt.Length > 0)
                {
                    // The label pops to 1.2 scale at once and eases back to 1.0 over 0.3 seconds.
                    TweenScale.Begin(m_nameLabel.gameObject, 0, Vector3.one * 1.2f);
                    TweenScale.Begin(m_nameLabel.gameObject, 0.3f, Vector3.one * 1.0f);
                    m_equipTopControl.ChangeNameDressupSlot(m_id, newTxt);
                }
                m_inputfield.RemoveFocus();
                // Editing stays on with the entered flag set, so the next Update keeps the new
                // name once focus is gone.
                m_isEnter = true;
                m_isAction = true;
            }
        }
    }

}
