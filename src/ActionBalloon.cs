/*
 * Shows a short-lived action balloon. Init fills the action text, sizes and colours the backing
 * sprite to fit it, and lays out the prefix and character name labels from its left edge. Start
 * schedules the object's destruction, and SetShowName can hide or show the name label afterwards.
 */
using UnityEngine;
using belmelin;


public class ActionBalloon : MonoBehaviour
{
  [SerializeField]
  private UISprite m_baseBalloon = null;

  [SerializeField]
  private UILabel m_labelPrefix = null;

  [SerializeField]
  private UILabel m_labelCharaName = null;

  [SerializeField]
  private UILabel m_labelActionText = null;

  private float m_time = 0;

  // 攻撃側のバルーンの色
  public Color m_colorFrom = new Color32(255, 176, 77, 255);

  // 防御側のバルーンの色
  public Color m_colorTo = new Color32(176, 255, 77, 255);


  // 移動スピード
  private float m_speed = 80;

  // 移動する時間
  private float m_moveTime = 0.25f;

  // 表示し続け時間
  private float m_dispTime = 1.5f;

  // Use this for initialization
  void Start()
  {
    // With the default m_dispTime of 1.5, the balloon is removed 1.5 seconds after its first
    // frame.
    GameObject.Destroy(gameObject, m_dispTime);
  }

  // Update is called once per frame
  void Update()
  {

  }

  public void Init(string actionName, string prefix, string charaName, bool typeFrom, int effectType)
  {
    float baseBalloonWidth = 0;
    if (m_labelActionText != null) {
      m_labelActionText.text = actionName;
      if (m_baseBalloon != null) {
        var inW = m_labelActionText.printedSize.x;
        // Width is the text's printed width plus 40, floored at 60: 12 gives 60, 100 gives 140. If
        // the action label or the sprite is missing, the width stays 0 and both labels below sit
        // at x = 0.
        baseBalloonWidth = (inW + 40);
        if (baseBalloonWidth < 60) {
          baseBalloonWidth = 60;
        }
        m_baseBalloon.width = (int) baseBalloonWidth;
        if (typeFrom) {
          m_baseBalloon.color = m_colorFrom;
        }
        else {
          m_baseBalloon.color = m_colorTo;
        }
      }
    }

    float prefixWidth = 0;
    if (m_labelPrefix != null) {
      m_labelPrefix.text = prefix;

      prefixWidth = m_labelPrefix.printedSize.x;
      var p = m_labelPrefix.transform.localPosition;
      p.x = -baseBalloonWidth * 0.5f;
      m_labelPrefix.transform.localPosition = p;
    }

    if (m_labelCharaName != null) {
      m_labelCharaName.text = charaName;

      var p = m_labelPrefix.transform.localPosition;
      // Starts after the prefix with an 8-unit gap: width 140 and prefix width 30 give -70 + 30 +
      // 8 = -32.
      p.x = -baseBalloonWidth * 0.5f + prefixWidth + 8f;
      m_labelCharaName.transform.localPosition = p;
    }
  }

  public void SetShowName(bool showName)
  {
    if (m_labelCharaName != null && m_labelCharaName.enabled != showName) {
      m_labelCharaName.enabled = showName;
    }

  }
}
