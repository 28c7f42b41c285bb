/*
 * Plays an audio source once per particle burst. While the particle system has live particles, a
 * countdown of m_delayTime runs and the sound plays when it expires; the fired flag resets only
 * when the particle count drops to zero. Volume follows the SE option every frame.
 */
using misaRex;
using UnityEngine;


public class AttachParticleSE : MonoBehaviour
{
  // バッファ再生するSE
  public AudioSource m_clip;

  public float m_delayTime;

  private float m_time;
  private bool m_isFire;

  private GameOptionDataSet m_iGOP = null;

  private ParticleSystem m_ps;

  private InstanceManager m_im = InstanceManager.getInstance();


  // Use this for initialization
  void Start()
  {
    m_iGOP = (GameOptionDataSet)m_im.getInstance(INSTANCEID.GAMEOPTIONDATASET);
    m_ps = gameObject.GetComponent<ParticleSystem>();

    m_time = m_delayTime;
  }

  // Update is called once per frame
  void Update()
  {
    if (m_clip == null) {
      return;
    }

    // 再生停止状態
    if (m_ps.particleCount == 0) {
      m_isFire = false;
    }

    // 再生中状態
    if (!m_isFire && m_ps.particleCount > 0) {
      m_time -= Time.deltaTime;
      if (m_time <= 0) {
        m_time = m_delayTime;
        m_isFire = true;

        m_clip.Play();
      }
    }

    if (m_iGOP != null) {
      m_clip.volume = m_iGOP.isSeEnable() ? 1f : 0f;
    }
  }
}
