/*
 * Represents one job icon in the job carousel. setIcon stores the icon's list index and job id and
 * sets its sprite, current mark, lock state and level text. A tap calls OnClickCallback with the
 * stored index, and the list control later recolours and resizes the icon through iconColor and
 * SetSize.
 */
using System;
using UnityEngine;
using misaRex;
using wrap;

public class EquipJobIcon : MonoBehaviour
{

    #region メンバ変数

    [SerializeField]
    private UISprite m_icon;

    [SerializeField]
    private GameObject m_currentMarkObj;

    [SerializeField]
    private GameObject m_lockObj;

    [SerializeField]
    private UILabel m_levelLabel;
    public UILabel m_jobNameLabel;

    private int m_jobId = -1;

    private int m_index = -1;

    #endregion メンバ変数

    #region メンバ関数

    void Awake()
    {
        m_jobId = -1;
        m_index = -1;
    }

    public void setIcon(int index, int jobId, string iconName, int level, bool isCurrent, bool isChanged)
    {

        m_index = index;
        m_jobId = jobId;

        m_icon.spriteName = iconName;

        m_currentMarkObj.SetActive(isCurrent);

        // The lock mark is shown when isChanged is false, and isLock later reads that mark back.
        isLock = !isChanged;

        // A level of 0 or below hides the label; otherwise game message 970 is prefixed to the
        // number.
        if (level <= 0)
        {
            m_levelLabel.gameObject.SetActive(false);
        }
        else
        {
            m_levelLabel.gameObject.SetActive(true);
            m_levelLabel.text = util.Util.getGameMessage(970).ToString() + level;
        }
    }

    public Color iconColor
    {
        set
        {
            m_icon.color = value;
            // The same colour goes to the sprite, the three button states set here and the level
            // label, so the tint does not change on hover or press. A UIButton must be present on
            // the same object.
            UIButton button = this.gameObject.GetComponent<UIButton>();
            button.defaultColor = value;
            button.hover = value;
            button.pressed = value;

            m_levelLabel.color = value;
        }
    }

    #region GET/SET

    public int getJobId()
    {
        return m_jobId;
    }

    public int getIndex()
    {
        return m_index;

    }

    public bool isLock
    {
        get
        {
            return m_lockObj.activeSelf;
        }
        set
        {
            m_lockObj.SetActive(value);
        }
    }
    #endregion GET/SET

    #region コールバック

    public Action<int> OnClickCallback { get; set; }
    public void OnClickIcon()
    {
        if (OnClickCallback != null)
        {
            OnClickCallback(this.m_index);
        }
    }

    #endregion コールバック

    public void SetSize(bool isCenter)
    {
        // The centred icon is scaled to 1.3 and all others to 0.8.
        m_icon.gameObject.transform.localScale = Vector3.one * (isCenter ? 1.3f : 0.8f);
    }
    #endregion メンバ関数
}
