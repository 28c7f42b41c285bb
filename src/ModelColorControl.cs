/*
 * Fades the color of every Renderer under this object toward a target color, which is the goal
 * color multiplied channel by channel by the ambient color. Start sets the target and a
 * per-channel speed and applies the starting color. Each frame, Update then moves the color by
 * speed times frame time. Changing the ambient color or the goal alpha recomputes the target and
 * the speed from the current color.
 */
using UnityEngine;

public class ModelColorControl : MonoBehaviour
{
    /// <summary>
    /// Upper limit for SetGoalAlpha, captured in Start before any call can lower the goal alpha.
    /// </summary>
    private float m_startGoalAlpha; //!< このスクリプトコンポーネントがアタッチされた時点でのゴールカラーのアルファ値

    [SerializeField]
    private Color m_color = Color.white; //!< 現在の色。
    [SerializeField]
    private Color m_goalColor = Color.white; //!< 目標色。
    [SerializeField]
    private Color m_ambientColor = Color.white; //!< 周辺光の色。
    [SerializeField]
    private Color m_lastColor = Color.white; //!< 最終色。
    [SerializeField]
    private float m_timeSpan = 1.0f;
    private Color m_colorSpeed = Color.white; //!< 色変化の速度。

    //-----------

    void Start()
    {
        m_startGoalAlpha = m_goalColor.a;
        // Colors multiply per channel, so goal (1,1,1,1) under ambient (0.5,0.5,0.5,1) gives a
        // target of (0.5,0.5,0.5,1).
        m_lastColor = m_goalColor * m_ambientColor;
        CalcColorSpeed();
        UpdateColor(m_color);
    }

    //-----------

    void Update()
    {
        if (m_color != m_lastColor)
        {
            Color subColor = m_lastColor - m_color;

            subColor.r = Mathf.Abs(subColor.r);
            subColor.g = Mathf.Abs(subColor.g);
            subColor.b = Mathf.Abs(subColor.b);
            subColor.a = Mathf.Abs(subColor.a);

            if (Mathf.Abs(m_colorSpeed.r) < 0.0f || Mathf.Abs(m_colorSpeed.g) < 0.0f
            || Mathf.Abs(m_colorSpeed.b) < 0.0f || Mathf.Abs(m_colorSpeed.a) < 0.0f)
            {
                CalcColorSpeed();    // 色変化の速度を計算する
            }

            // 現在の色を更新する

            Color addColor = m_colorSpeed * Time.deltaTime;

            // A channel within 0.1 of the target snaps to it exactly, which lets the current color
            // equal the target so the outer check stops further updates.
            if (subColor.r < 0.1f)
            {
                m_color.r = m_lastColor.r;
            }
            else
            {
                m_color.r += addColor.r;
            }

            if (subColor.g < 0.1f)
            {
                m_color.g = m_lastColor.g;
            }
            else
            {
                m_color.g += addColor.g;
            }

            if (subColor.b < 0.1f)
            {
                m_color.b = m_lastColor.b;
            }
            else
            {
                m_color.b += addColor.b;
            }

            if (subColor.a < 0.1f)
            {
                m_color.a = m_lastColor.a;
            }
            else
            {
                m_color.a += addColor.a;
            }

            UpdateColor(m_color);
        }
    }

    //-----------

    private float AdjustMinSpeed(float speed)
    {
        // Raises any speed below 0.1 in magnitude to 0.1 with the same sign, and zero to +0.1. For
        // example, a 0.05 change over one second still moves at 0.1 per second.
        if (speed > 0.0f && speed < 0.1f)
        {
            speed = 0.1f;
        }
        else if (speed < 0.0f && speed > -0.1f)
        {
            speed = -0.1f;
        }
        else if (speed == 0.0f)
        {
            speed = 0.1f;
        }
        return speed;
    }
    
    //-----------

    /// <summary>
    /// 色変化の速度を計算する。
    /// </summary>
    private void CalcColorSpeed()
    {
        if (m_timeSpan == 0.0f)
        {
            m_colorSpeed = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        }
        else
        {
            // Speed is the remaining difference divided by m_timeSpan. For example, r going from
            // 1.0 to 0.5 over 1 second gives -0.5 per second, which comes within 0.1 after about
            // 0.8 seconds and then snaps.
            m_colorSpeed.r = AdjustMinSpeed((m_lastColor.r - m_color.r) / m_timeSpan);
            m_colorSpeed.g = AdjustMinSpeed((m_lastColor.g - m_color.g) / m_timeSpan);
            m_colorSpeed.b = AdjustMinSpeed((m_lastColor.b - m_color.b) / m_timeSpan);
            m_colorSpeed.a = AdjustMinSpeed((m_lastColor.a - m_color.a) / m_timeSpan);
        }
    }

    //-----------

    private void UpdateColor(Color color)
    {
        Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>();
        // One block sets _Color on all renderers, including one on this object, and replaces
        // whatever property block each renderer had.
        MaterialPropertyBlock block = new MaterialPropertyBlock();
        block.SetColor("_Color", color);
        foreach(var renderer in renderers)
        {
            renderer.SetPropertyBlock(block);
        }
    }

    //-----------

    /// <summary>
    /// 周辺光に変更があった場合に外部から呼び出される。
    /// </summary>
    /// <param name="ambient">周辺光</param>
    private void OnChangedAmbientColor(Color ambient)
    {
        m_ambientColor = ambient;
        m_lastColor = m_goalColor * m_ambientColor;
        CalcColorSpeed();
    }

    //-----------

    public void SetGoalAlpha(float alpha)
    {
        // Alpha is capped at the value captured in Start, and an unchanged alpha returns early
        // without recomputing the speed.
        if (alpha > m_startGoalAlpha)
        {
            alpha = m_startGoalAlpha;
        }

        if (m_goalColor.a == alpha)
        {
            return;
        }
        m_goalColor.a = alpha;
        m_lastColor = m_goalColor * m_ambientColor;
        CalcColorSpeed();
    }
}
