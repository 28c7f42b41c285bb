/*
 * Pulses the sprite's scale every frame on unscaled time, so the pulse keeps running while the
 * time scale is zero.
 */
using UnityEngine;
using wlCommon;

public class BadgeAnimScale : MonoBehaviour
{
    [SerializeField]
    UISprite m_sprite;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (m_sprite != null)
        {
            float rate = Time.unscaledTime % 2.0f;
            if (rate > 1.0f)
            {
                rate = 1.0f - (rate - 1.0f);
            }
            // rate goes 0 to 1 and back over two seconds, so scale moves between 0.8 and about
            // 1.22 (sin 1 ≈ 0.84).
            float scale = Mathf.Sin(rate) / 2.0f + 0.8f;
            m_sprite.transform.localScale = Vector3.one * scale;
        }
    }
}
