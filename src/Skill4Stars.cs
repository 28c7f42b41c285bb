/*
 * Draws a skill level as a row of star sprites and, once a level is set, keeps the lit stars
 * cycling through numbered shine frames. The public SetStars turns a level into per-star flags for
 * the private SetStars. The private SetStars swaps sprite names, records the flags in m_isEnable
 * and can pulse the highest lit star with a ping-pong TweenScale. Update then replays the stored
 * flags every frame, with a frame number taken from the clock.
 */
using UnityEngine;

/// <summary>
/// スキルのレベルを星4つで表現
/// </summary>
public class Skill4Stars : MonoBehaviour
{
    private const string BASE_STAR = "baseStar";
    private const string SHINE_STAR = "aStar";

    [SerializeField] private UISprite[] m_stars;
    [SerializeField] private bool[] m_isEnable;

    private bool m_isActive = false;
    private bool m_isScale = false;
    /// <summary>
    /// Set by the public SetStars and -1 until then; the private SetStars pulses only the star at
    /// index m_lv - 2.
    /// </summary>
    private int m_lv = -1;

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        if (m_isActive)
        {
            // Position in a 3-second cycle: frame 1 until 2.6 s, then frames 2 to 5 for 0.1 s
            // each. For example, unscaledTime 8.75 plus a 0.016 delta gives 2.766, which is frame
            // 3.
            float curTime = Time.unscaledTime % 3.0f;
            curTime += Time.deltaTime;
            if (curTime > 3.0f)
            {
                curTime = 0;
                SetStars(m_isEnable, 1, m_isScale);
            } else if (curTime > 2.9f)
            {
                SetStars(m_isEnable, 5, m_isScale);
            } else if (curTime > 2.8f)
            {
                SetStars(m_isEnable, 4, m_isScale);
            }
            else if (curTime > 2.7f)
            {
                SetStars(m_isEnable, 3, m_isScale);
            }
            else if (curTime > 2.6f)
            {
                SetStars(m_isEnable, 2, m_isScale);
            }
            else
            {
                SetStars(m_isEnable, 1, m_isScale);
            }
        }
	}

    public void SetStars(int lv, bool isScaleAnim)
    {
        m_lv = lv;
        bool[] b = new bool[4];
        for (int index = 0; index < 4; index++)
        {
            // Lights the first lv - 1 stars: lv 3 lights indexes 0 and 1, and lv 1 or less lights
            // none.
            b[index] = index < lv - 1;
        }

        SetStars(b, 1, isScaleAnim);
        m_isScale = isScaleAnim;
    }

    private void SetStars(bool[] flags, int animeID, bool scale)
    {
        // On a length mismatch nothing changes and m_isActive keeps its value, so Update cannot
        // start from this call.
        if (m_stars.Length != flags.Length) {
            return;
        }

        for (int index = 0; index < m_stars.Length; index++)
        {
            m_stars[index].spriteName = flags[index] ? SHINE_STAR + "0" + animeID : BASE_STAR;
            m_isEnable[index] = flags[index];
            UITweener t = m_stars[index].gameObject.GetComponent<TweenScale>();
            if (flags[index])
            {
                // Only the highest lit star pulses. Because Update calls this every frame, an
                // existing tween is restarted only when it is not active and enabled; otherwise it
                // would restart each frame.
                if (scale && index == m_lv - 2)
                {
                    if (t == null) {
                        t = TweenScale.Begin(m_stars[index].gameObject, 1, new Vector3(1.5f, 1.5f, 1.5f));
                        t.style = UITweener.Style.PingPong;
                    }
                    else if(t != null && !t.isActiveAndEnabled){
                        t.PlayForward();
                    }
                } else {
                    if (t != null)
                    {
                        t.enabled = false;
                    }
                    m_stars[index].transform.localScale = Vector3.one;
                }
            } else {
                if (t != null)
                {
                    t.enabled = false;
                }
                m_stars[index].transform.localScale = Vector3.one;
            }
        }

        m_isActive = true;
    }
}
