/*
 * One row of the character select list, drawn either as an empty slot inviting creation or as an
 * existing character with name, class icon, class name and level. Both SetParam overloads also
 * handle selection: a selected bar uses the selected name colours and base sprite, shows a flash
 * and slides right, and deselecting slides it back. Tapping the bar reports its fixed m_menuIndex
 * to the assigned CharacterSelectControl.
 */
using UnityEngine;

public class CharaSlotBar : MonoBehaviour
{
    /// <summary>
    /// Base sprites for the bar's button in the normal and selected states; they are assigned as
    /// the UIButton normal sprite so that state changes keep them.
    /// </summary>
    private const string BASE_SPRITE_SLOT = "characterbarblack";
    private const string BASE_SPRITE_SELECTED = "characterbarred";

    [SerializeField] private UIButton m_baseSpriteButton;

    [SerializeField] private UILabel m_name;
    [SerializeField] private UISprite m_classIcon;
    [SerializeField] private UILabel m_className;
    [SerializeField] private UILabel m_classLevel;
    [SerializeField] private UILabel m_createMessage;

    /// <summary>
    /// Slot index reported on tap; set per bar in the inspector.
    /// </summary>
    [SerializeField] private int m_menuIndex;
    [SerializeField] private CharacterSelectControl m_csControl;

    [SerializeField] private GameObject m_flash;

    private misaRex.GameDataSet m_iGDS;

    /// <summary>
    /// Indexed directly by class id, so ids must run from 0 to the last entry; any larger id
    /// throws.
    /// </summary>
    private string[] ClassIconSpriteName = new string[] {"JOB_ICON_FIGHTER",
                                                               "JOB_ICON_WIZARD",
                                                               "JOB_ICON_CLERIC",
	                                                           "JOB_ICON_ENCHANTER",
	                                                           "JOB_ICON_SHEAF",
                                                               "JOB_ICON_GUARDIAN",
                                                               "JOB_ICON_ASSASIN",
                                                               "JOB_ICON_BISHOP",
                                                               "JOB_ICON_WARLOCK",
                                                               "JOB_ICON_MAGICNIGHT",
                                                               "JOB_ICON_MONK",
                                                               "JOB_ICON_DRAGBUSTER",
                                                               "JOB_ICON_DRAGLANCER",
                                                               "JOB_ICON_DRAGSAVER",
                                                               "JOB_ICON_SAMURAI",
                                                               "JOB_ICON_NINJA",
                                                               "JOB_ICON_MAX"};
           
    /// <summary>
    /// Name label colours for an unselected character: gradient top, gradient bottom and outline.
    /// </summary>
    private UnityEngine.Color COLOR_CHARACTER_G_TOP = new UnityEngine.Color( 1f, 1f, 1f);
    private UnityEngine.Color COLOR_CHARACTER_G_BOTTOM = new UnityEngine.Color( 239f / 255f, 217f / 255f, 141f / 255f);
    private UnityEngine.Color COLOR_CHARACTER_OUTLINE = new UnityEngine.Color( 101f / 255f, 63f / 255f, 9f / 255f);

    /// <summary>
    /// Selected colours, shared by both filled and empty slots.
    /// </summary>
    private UnityEngine.Color COLOR_SELECTED_G_TOP = new UnityEngine.Color( 251f / 255f, 251f / 255f, 178f / 255f);
    private UnityEngine.Color COLOR_SELECTED_G_BOTTOM = new UnityEngine.Color( 234f / 255f, 215f / 255f, 9f / 255f);
    private UnityEngine.Color COLOR_SELECTED_OUTLINE = new UnityEngine.Color( 63f / 255f, 28f / 255f, 7f / 255f);

    /// <summary>
    /// Grey text and black outline for an unselected empty slot, which is drawn without a gradient.
    /// </summary>
    private UnityEngine.Color COLOR_NONE = new UnityEngine.Color( 125f / 255f, 125f / 255f, 125f / 255f);
    private UnityEngine.Color COLOR_NONE_OUTLINE = new UnityEngine.Color( 0, 0, 0);

    void Start ()
    {
        m_iGDS = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET);

    }

    void Update ()
    {

    }

    public void SetParam(bool selected)
    {
        // Empty-slot text comes from game message 1717 rather than from a character name.
        m_name.text = util.Util.getGameMessage(1717).ToString();
        if( selected )
        {
            m_name.applyGradient = true;
            m_name.gradientTop = COLOR_SELECTED_G_TOP;
            m_name.gradientBottom = COLOR_SELECTED_G_BOTTOM;
            m_name.effectColor = COLOR_SELECTED_OUTLINE;
            m_name.color = Color.white;
        }
        else
        {
            m_name.applyGradient = false;
            m_name.color = COLOR_NONE;
            m_name.effectColor = COLOR_NONE_OUTLINE;
        }

        // The flash's active state records the previous selection. The bar tweens to x 54 over 0.1
        // s only when it becomes selected, and back to x 0 only when it becomes unselected.
        // Otherwise it stays put, and y is always kept.
        if( !m_flash.activeSelf && selected )
        {
            TweenPosition.Begin(gameObject, 0.1f, new Vector3(54, transform.localPosition.y, 0));
            // Scale is reset so that any earlier scaling of the flash does not carry over when it
            // appears.
            m_flash.transform.localScale = Vector3.one;
        }
        else if( m_flash.activeSelf && !selected )
        {
            TweenPosition.Begin(gameObject, 0.1f, new Vector3(0, transform.localPosition.y, 0));
        }
        m_flash.SetActive(selected);

        // An empty slot shows only the create message; the class icon, class name and the level's
        // parent object are hidden.
        m_createMessage.gameObject.SetActive(true);
        m_classIcon.gameObject.SetActive(false);
        m_className.gameObject.SetActive(false);
        m_classLevel.transform.parent.gameObject.SetActive(false);

        m_baseSpriteButton.normalSprite = selected ? BASE_SPRITE_SELECTED : BASE_SPRITE_SLOT;

    }

    public void SetParam(string name, int classId, int level, bool selected )
    {
        m_name.text = name;
        // Filled slots always use a gradient on a white base colour; only the gradient and outline
        // colours depend on selection.
        m_name.applyGradient = true;
        m_name.color = Color.white;
        if( selected )
        {
            m_name.gradientTop = COLOR_SELECTED_G_TOP;
            m_name.gradientBottom = COLOR_SELECTED_G_BOTTOM;
            m_name.effectColor = COLOR_SELECTED_OUTLINE;
        }
        else
        {
            m_name.gradientTop = COLOR_CHARACTER_G_TOP;
            m_name.gradientBottom = COLOR_CHARACTER_G_BOTTOM;
            m_name.effectColor = COLOR_CHARACTER_OUTLINE;
        }

        if( !m_flash.activeSelf && selected )
        {
            TweenPosition.Begin(gameObject, 0.1f, new Vector3(54, transform.localPosition.y, 0));
            m_flash.transform.localScale = Vector3.one;
        }
        else if( m_flash.activeSelf && !selected )
        {
            TweenPosition.Begin(gameObject, 0.1f, new Vector3(0, transform.localPosition.y, 0));
        }
        m_flash.SetActive(selected);

        m_createMessage.gameObject.SetActive(false);
        m_classIcon.gameObject.SetActive(true);
        // Class id -1 blanks the icon and class name while still showing both objects.
        m_classIcon.spriteName = (classId != -1) ? ClassIconSpriteName[classId] : string.Empty;
        m_className.gameObject.SetActive(true);
        m_className.text = (classId != -1) ? util.KanaConv.ConvertToZenkaku(misaRex.GameDataSet.getClassName(classId, true)).ToString() : string.Empty;
        // The level group is hidden at level 0, but the label text is still set, for example to
        // "0".
        m_classLevel.transform.parent.gameObject.SetActive(level != 0);
        m_classLevel.text = (string.Empty + level);

        m_baseSpriteButton.normalSprite = selected ? BASE_SPRITE_SELECTED : BASE_SPRITE_SLOT;
    }

    public void TapButton()
    {
        // The tap is ignored when no CharacterSelectControl is linked.
        if (m_csControl != null)
        {
            m_csControl.TapCharacterSlotBar(m_menuIndex);
        }
    }
    
}
