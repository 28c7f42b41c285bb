/*
 * Fades every material of a renderer from opaque to transparent once SetParam supplies the
 * renderer and a duration; until then Update does nothing.
 */
using UnityEngine;

namespace zalbeRo
{
  //==============================================================
  // マテリアル全体を徐々に薄くする
  public class AutoFadeAllMaterials : MonoBehaviour
  {
    private Renderer m_render;
    private float m_alpha;
    private float m_decAlpha;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
      if (m_decAlpha > 0) {
        // Alpha drops by deltaTime/time, reaching 0 after time seconds; a time of 2 lowers it by
        // 0.5 per second.
        m_alpha -= Time.deltaTime / m_decAlpha;
        if (m_alpha <= 0) {
          m_alpha = 0;
          m_decAlpha = 0;
        }

        foreach (var m in m_render.materials) {
          var c = m.color;
          c.a = m_alpha;
          m.color = c;
        }
      }
    }

    public void SetParam(Renderer ren, float time)
    {
      m_render = ren;
      m_alpha = 1;
      m_decAlpha = time;
    }
  }
}
