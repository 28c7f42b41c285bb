/*
 * Shows a list of gacha banners filtered by a mode of ALL, PREMIUM or NORMAL. Each tab handler
 * sets the mode, refocuses the tabs to match it and sends
 * OnEnableDressUpGachaOtherGachaListControl to the owner, passing itself so the receiver can use
 * GetPriceFilter and GetGachaInfoBannerList. Start sends the first notification and sets tab
 * focus. OnEnable repeats the notification only on later enables, and OnDisable clears the
 * banners.
 */
using eqGachaMission;
using UnityEngine;
using wrap;

public class DressUpGachaOtherGachaListControl : DressUpGachaBaseControl
{
    public enum FilterMode
    {
        ALL,
        PREMIUM,
        NORMAL,
    }

    [SerializeField] private GachaInfoBannerList m_infoBannerList;
    [SerializeField] private GachaTabElement m_tabPremium;
    [SerializeField] private GachaTabElement m_tabNormal;

    /// <summary>
    /// Defaults to PREMIUM, so the first Start focuses only the premium tab and GetPriceFilter
    /// returns 300 until a tab handler changes the mode.
    /// </summary>
    public FilterMode m_filterMode = FilterMode.PREMIUM;
    
    /// <summary>
    /// Set at the end of Start. Unity runs OnEnable before Start on first activation, so this flag
    /// stops OnEnable from sending the owner a second notification then.
    /// </summary>
    private bool m_started = false;

    /// <summary>
    /// リストを再読み込みさせます.
    /// </summary>
    private void ReloadList()
    {
        if (m_owner != null)
        {
            m_owner.SendMessage("OnEnableDressUpGachaOtherGachaListControl", this, SendMessageOptions.DontRequireReceiver);
        }
    }

    private void OnEnable()
    {
        if (m_started && m_owner != null)
        {
            m_owner.SendMessage("OnEnableDressUpGachaOtherGachaListControl", this, SendMessageOptions.DontRequireReceiver);
        }
    }

    private void OnDisable()
    {
        // The banner list is emptied on every disable and is not rebuilt by this class.
        if (m_infoBannerList != null)
            m_infoBannerList.ClearBannerList();
    }

    private void Start()
    {
        if (m_owner != null)
        {
            m_owner.SendMessage("OnEnableDressUpGachaOtherGachaListControl", this, SendMessageOptions.DontRequireReceiver);
        }

        SetTabFocus();
        m_started = true;
    }

    /// <summary>
    /// ガシャバナーのリストを取得します.
    /// </summary>
    public GachaInfoBannerList GetGachaInfoBannerList
    {
        get { return m_infoBannerList; }
    }

    /// <summary>
    /// 全てのガシャを表示する.
    /// </summary>
    public void OnShowListAll()
    {
        m_filterMode = FilterMode.ALL;
        SetTabFocus();
        ReloadList();
    }

    /// <summary>
    /// プレミアムガシャだけを表示する.
    /// </summary>
    public void OnShowListPremimum()
    {
        m_filterMode = FilterMode.PREMIUM;
        SetTabFocus();
        ReloadList();
    }

    /// <summary>
    /// 通常ガシャだけを表示する.
    /// </summary>
    public void OnShowListNormal()
    {
        m_filterMode = FilterMode.NORMAL;
        SetTabFocus();
        ReloadList();
    }

    /// <summary>
    /// 現在の表示モードに応じた価格フィルターをを取得する.
    /// </summary>
    /// <returns>価格フィルター</returns>
    public int GetPriceFilter()
    {
        // Maps the mode to a price value: PREMIUM gives 300, NORMAL gives 100, and ALL or any
        // other value gives 0.
        switch (m_filterMode)
        {
            case FilterMode.PREMIUM:
                return 300;
            case FilterMode.NORMAL:
                return 100;
            default:
                return 0;
        }
    }

    public void SetTabFocus()
    {
        bool focusPremium = true;
        bool focusNormal = true;

        // ALL leaves both flags true, so both tabs get focus; PREMIUM and NORMAL each turn off
        // only the other tab's focus.
        switch (m_filterMode)
        {
            case FilterMode.PREMIUM:
                focusNormal = false;
                break;
            case FilterMode.NORMAL:
                focusPremium = false;
                break;
            default:
                break;
        }

        if (m_tabPremium != null)
        {
            m_tabPremium.SetFocus(focusPremium);
        }
        if (m_tabNormal != null)
        {
            m_tabNormal.SetFocus(focusNormal);
        }
    }
}
