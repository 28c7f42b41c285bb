/*
 * Drives one entry in an equipment list. It shows a name and either a sprite icon or a thumbnail,
 * one progress bar chosen by equip type, a new badge and a coloured message, and it forwards taps
 * to EquipTopControl with the index it was given. setBaseEquip and setDressUpEquip show the icon
 * and hide the thumbnail, while setThumbnailIcon does the reverse, so the last of these calls
 * decides which one is visible.
 */
using UnityEngine;
using misaRex;
using wrap;

public class EquipItem : MonoBehaviour
{

    #region メンバ変数

    [SerializeField]
    private EquipTopControl m_equipTopControl;

    [SerializeField]
    private UILabel m_name;

    [SerializeField]
    private UISprite m_icon;

    [SerializeField]
    private UISlider m_expSlider;

    [SerializeField]
    private UISlider m_elementalSlider;

    [SerializeField]
    private UILabel m_message;

    [SerializeField]
    private EquipThumbnail m_equipThumbnail;

    [SerializeField]
    private GameObject m_newBadge;

    /// <summary>
    /// -1 means no entry has been set, and OnClickItem ignores taps in that state.
    /// </summary>
    private int m_index = -1;

    #endregion メンバ変数

    #region メンバ関数

    void Awake()
    {
        m_index = -1;
    }

    public void setBaseEquip(int index, string name, string iconName, float expBar, bool newbadge)
    {

        m_index = index;

        m_name.text = name;
        m_icon.spriteName = iconName;
        m_icon.gameObject.SetActive(true);

        // An expBar of exactly -1 hides the bar row; any other value goes straight to the slider.
        // The elemental row is always hidden in this layout.
        if (expBar == -1)
        {
            m_expSlider.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            m_expSlider.transform.parent.gameObject.SetActive(true);
            m_expSlider.value = expBar;
        }

        m_elementalSlider.transform.parent.gameObject.SetActive(false);

        m_equipThumbnail.gameObject.SetActive(false);

        m_newBadge.SetActive(newbadge);
    }

    public void setDressUpEquip(int index, string name, string iconName, float elementalBar, bool newbadge)
    {

        m_index = index;

        m_name.text = name;
        m_icon.spriteName = iconName;
        m_icon.gameObject.SetActive(true);
        m_equipThumbnail.gameObject.SetActive(false);

        // The dress-up layout mirrors setBaseEquip: an elementalBar of exactly -1 hides the
        // elemental row, and the exp row is always hidden.
        if (elementalBar == -1)
        {
            m_elementalSlider.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            m_elementalSlider.transform.parent.gameObject.SetActive(true);
            m_elementalSlider.value = elementalBar;
        }

        m_expSlider.transform.parent.gameObject.SetActive(false);

        m_newBadge.SetActive(newbadge);
    }

    public void setMessage(string msg, int color = 0)
    {

        m_message.text = msg;

        // color packs 0xRRGGBB, and each byte is scaled to 0..1. For example, 0xFF8000 gives red
        // 1.0, green 128/255 ≈ 0.50 and blue 0. The default of 0 gives black, and the
        // three-argument Color sets alpha to 1.
        float colR = (color >> 16) & 0xff;
        if (colR != 0)
        {
            colR = colR / 255.0f;
        }
        float colG = (color >> 8) & 0xff;
        if (colG != 0)
        {
            colG = colG / 255.0f;
        }
        float colB = color & 0xff;
        if (colB != 0)
        {
            colB = colB / 255.0f;
        }
        m_message.color = new Color(colR, colG, colB);
    }

    public void setThumbnailIcon(ItemDataSet itemDataSet, bool isDressUp)
    {
        m_equipThumbnail.setIcon(itemDataSet, isDressUp);

        m_equipThumbnail.gameObject.SetActive(true);

        m_icon.gameObject.SetActive(false);
    }

    public void OnClickItem()
    {
        if (m_index != -1)
        {
            m_equipTopControl.OnClickItem(m_index);
        }
    }

    public void SetAddItemIcon(bool f)
    {
        m_equipThumbnail.SetAddItemIcon(f);
    }
    #endregion メンバ関数
}
