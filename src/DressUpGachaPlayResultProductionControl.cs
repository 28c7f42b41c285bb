/*
 * Shows a star result animation from gold and silver star counts and reports when it is over. Init
 * turns the counts into one StarType, stores the caller's callback, and opens the get-star prefab,
 * which is told to call OnStarEnd by name; OnStarEnd then runs the stored callback once. When
 * there are no stars, Update runs the callback instead. While enabled it holds a display mask on
 * both background frames, and it notifies the owner from Start and from later enables.
 */
using UnityEngine;
using wrap;

public class DressUpGachaPlayResultProductionControl : DressUpGachaBaseControl
{
    /// <summary>
    /// ガシャ背景の表示フレームトゥイーンのスクリプト(横画面用).
    /// </summary>
    [SerializeField] private GachaBGFrameControl m_bgFrameH;
    /// <summary>
    /// ガシャ背景の表示フレームトゥイーンのスクリプト(縦画面用).
    /// </summary>
    [SerializeField] private GachaBGFrameControl m_bgFrameV;

    /// <summary>
    /// ゲットスターのプレハブ.
    /// </summary>
    [SerializeField] private GameObject m_prefabGetStar;
    /// <summary>
    /// 獲得した星の種類.
    /// </summary>
    [SerializeField] private GachaGetStarControl.StarType m_starType = GachaGetStarControl.StarType.SILVER_STAR1;
    /// <summary>
    /// シルバーコンプリートの画像を表示するか.
    /// </summary>
    [SerializeField] private bool m_completeSilverStar = false;

    private bool m_started = false;
    private bool m_masked = false;

    /// <summary>
    /// ゲットスターのゲームオブジェクト.
    /// </summary>
    private GameObject m_getStar = null;
    /// <summary>
    /// ゲットスター終了時コールバック.
    /// </summary>
    private EventDelegate m_onFinshed;

    private void OnEnable()
    {
        if (!m_masked)
        {
            if (m_bgFrameH != null)
            {
                m_bgFrameH.AddDispMask();
            }
            if (m_bgFrameV != null)
            {
                m_bgFrameV.AddDispMask();
            }
            m_masked = true;
        }

        if (m_started && m_owner != null)
        {
            m_owner.SendMessage("OnEnableDressUpGachaPlayResultProductionControl", this, SendMessageOptions.DontRequireReceiver);
        }
    }

    private void OnDisable()
    {
        if (m_masked)
        {
            if (m_bgFrameH != null)
            {
                m_bgFrameH.ReleaseDispMask();
            }
            if (m_bgFrameV != null)
            {
                m_bgFrameV.ReleaseDispMask();
            }
            m_masked = false;
        }
    }

    private void OnDestroy()
    {
        // The get-star object is destroyed only here, not in OnDisable, so it outlives a disable
        // of this control.
        DestroyGetStar();
    }

    private void Start()
    {
        if (m_owner != null)
        {
            m_owner.SendMessage("OnEnableDressUpGachaPlayResultProductionControl", this, SendMessageOptions.DontRequireReceiver);
        }
        m_started = true;
    }

    private void Update()
    {
        // NONE means Init found no stars, so no get-star animation will call OnStarEnd, and the
        // callback runs here on the next frame instead. The serialized default is SILVER_STAR1, so
        // nothing fires before Init.
        if (m_starType == GachaGetStarControl.StarType.NONE)
        {
            if (m_onFinshed != null)
            {
                m_onFinshed.Execute();
                // Clearing the delegate makes the callback run once, whichever path reaches it
                // first, Update or OnStarEnd.
                m_onFinshed = null;
            }
        }
    }

    /// <summary>
    /// ゲットスターを作成する.
    /// </summary>
    /// <param name="silverStarNum">獲得した銀星の数</param>
    /// <param name="goldStarNum">獲得した金星の数</param>
    /// <param name="completeSilverStar">シルバーコンプリートの表示</param>
    /// <param name="script">ゲットスター終了時にコールバックを呼ぶクラス</param>
    /// <param name="methodName">ゲットスター終了時にコールバックするメソッド名</param>
    public void Init(int silverStarNum, int goldStarNum, bool completeSilverStar, MonoBehaviour script, string methodName)
    {
        m_completeSilverStar = completeSilverStar;

        m_onFinshed = new EventDelegate(script, methodName);

        // Gold takes priority over any silver count. Silver counts of 1, 2, and 3 or more map to
        // SILVER_STAR1, SILVER_STAR2 and SILVER_STAR3. Example: gold 0 and silver 5 gives
        // SILVER_STAR3; gold 1 and silver 5 gives GOLDEN_STAR; both 0 gives NONE.
        if (goldStarNum > 0)
        {
            m_starType = GachaGetStarControl.StarType.GOLDEN_STAR;
        }
        else if (silverStarNum > 0)
        {
            m_starType = GachaGetStarControl.StarType.SILVER_STAR1;
            if (silverStarNum > 2)
            {
                m_starType = GachaGetStarControl.StarType.SILVER_STAR3;
            }
            else if (silverStarNum > 1)
            {
                m_starType = GachaGetStarControl.StarType.SILVER_STAR2;
            }
        }
        else
        {
            m_starType = GachaGetStarControl.StarType.NONE;
        }

        if (m_starType != GachaGetStarControl.StarType.NONE)
        {
            // The star control is given this object and the name OnStarEnd, so its finish reaches
            // the caller's delegate through OnStarEnd.
            CreateGetStar(m_starType, this, "OnStarEnd");
        }
    }

    /// <summary>
    /// ゲットスターを削除する.
    /// </summary>
    private void DestroyGetStar()
    {
        if (m_getStar != null)
        {
            Destroy(m_getStar);
            m_getStar = null;
        }
    }

    /// <summary>
    /// ゲットスターを作成する.
    /// </summary>
    /// <param name="starType">獲得した星のタイプ</param>
    private void CreateGetStar(GachaGetStarControl.StarType starType, MonoBehaviour script, string methodName)
    {
        DestroyGetStar();

        m_starType = starType;

        if (m_prefabGetStar == null)
        {
            return;
        }

        // The opened object is kept in m_getStar, so a later CreateGetStar or OnDestroy can remove
        // it.
        m_getStar = WLUITools.OpenPrefab(null, m_prefabGetStar);
        GachaGetStarControl getStar = m_getStar.GetComponent<GachaGetStarControl>();
        if (getStar != null)
        {
            getStar.Init(m_starType, script, methodName);
        }
    }

    /// <summary>
    /// ゲットスター終了時のコールバック.
    /// </summary>
    private void OnStarEnd()
    {
        if (m_onFinshed != null)
        {
            m_onFinshed.Execute();
            m_onFinshed = null;
        }
    }
}
