/*
 * Holds a display mask on the horizontal and vertical gacha background frames while enabled, and
 * notifies the owner with OnEnablePlayRequestControl from Start and from each later enable.
 * CreateMagicCircle replaces any earlier magic circle with a fresh instance of the prefab,
 * initialized with the given type. Disabling the control destroys that instance and releases the
 * masks.
 */
using UnityEngine;
using wrap;

public class DressUpGachaPlayRequestControl : DressUpGachaBaseControl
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
    /// ガシャ発生演出の魔方陣プレハブ.
    /// </summary>
    [SerializeField] private GameObject m_prefabMagicCircle;
    [SerializeField] private GachaMagicCircleControl.MagicCircleType m_magicCircleType;

    private bool m_started = false;
    /// <summary>
    /// Keeps each AddDispMask on enable matched by exactly one ReleaseDispMask on disable, even if
    /// one of these callbacks runs again without its partner.
    /// </summary>
    private bool m_masked = false;

    /// <summary>
    /// 魔方陣のゲームオブジェクト.
    /// </summary>
    private GameObject m_magicCircle = null;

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
            m_owner.SendMessage("OnEnablePlayRequestControl", this, SendMessageOptions.DontRequireReceiver);
        }
    }

    private void OnDisable()
    {
        // Disabling the control also removes any magic circle it created, before the masks are
        // released.
        DestroyMagicCircle();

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

    private void Start()
    {
        if (m_owner != null)
        {
            m_owner.SendMessage("OnEnablePlayRequestControl", this, SendMessageOptions.DontRequireReceiver);
        }
        m_started = true;
    }

    /// <summary>
    /// 魔方陣を削除する.
    /// </summary>
    private void DestroyMagicCircle()
    {
        if (m_magicCircle != null)
        {
            Destroy(m_magicCircle);
            m_magicCircle = null;
        }
    }

    /// <summary>
    /// 魔方陣を作成する.
    /// </summary>
    /// <param name="magicCircleType">魔方陣のキャラタイプ</param>
    public void CreateMagicCircle(GachaMagicCircleControl.MagicCircleType magicCircleType)
    {
        // The argument replaces the serialized default type, and the new circle is initialized
        // with it.
        m_magicCircleType = magicCircleType;

        DestroyMagicCircle();

        // Without a prefab nothing is opened, and m_magicCircle stays null after the destroy
        // above.
        if (m_prefabMagicCircle == null)
        {
            return;
        }

        m_magicCircle = WLUITools.OpenPrefab(null, m_prefabMagicCircle);
        GachaMagicCircleControl magicCircle = m_magicCircle.GetComponent<GachaMagicCircleControl>();
        // If the opened prefab has no GachaMagicCircleControl, the object stays on screen without
        // Init.
        if (magicCircle != null)
        {
            magicCircle.Init(m_magicCircleType);
        }
    }
}
