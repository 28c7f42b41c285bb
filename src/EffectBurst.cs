/*
 * Shows a skill-name banner with particles and a short camera shake. start sets the name, places
 * the slide tween by screen orientation, and replays the position and alpha tweens. The banner is
 * hidden by OnAnimFinsh, or by Update after five seconds. The shake runs for its first 0.2 seconds
 * while the label is active. Both initialize and start return the normal camera to its origin
 * first, so a new burst does not start from an offset camera.
 */
using UnityEngine;
using miveVan;

public class EffectBurst : MonoBehaviour
{
    [SerializeField]
    private UILabel m_skillNameLabel;

    [SerializeField]
    private TweenPosition m_tweenPosition;

    [SerializeField]
    private TweenAlpha m_tweenAlpha;

    [SerializeField]
    private GameObject m_particleObj;

    [SerializeField]
    private UIWidget m_screenWidget;

    /// <summary>
    /// Seconds the banner has been visible. Once past 5 it is hidden, as a fallback in case the
    /// finish callback never arrives.
    /// </summary>
    private float m_timer;
    /// <summary>
    /// Remaining shake time. It counts down only while the label is active and a normal camera
    /// exists.
    /// </summary>
    private float m_shakeTimer;

    private const float SHAKE_TIME = 0.2f;
    private const float SHAKE_RANGE_W = 4.0f;
    private const float SHAKE_RANGE_H = 16.0f;


    // Use this for initialization
    void Awake()
    {
        initialize();
    }

    // Update is called once per frame
    void Update()
    {
        if(m_skillNameLabel.gameObject.activeSelf){
            m_timer += Time.deltaTime;
            if(m_timer > 5.0f)
            {
                initialize();
            }
        }
        updateCameraShake();
    }

    public void initialize()
    {
        m_skillNameLabel.gameObject.SetActive(false);
        m_particleObj.SetActive(false);
        m_timer = 0.0f;
        initCameraShake();
    }

    public void start(string skillName)
    {
        m_skillNameLabel.text = skillName;
        m_timer = 0.0f;
        initCameraShake();
        m_skillNameLabel.gameObject.SetActive(true);
        m_particleObj.SetActive(true);
        // A portrait screen (taller than wide) slides the banner in 150 units above centre. A
        // landscape screen keeps it vertically centred.
        if(m_screenWidget.height > m_screenWidget.width)
        {
            m_tweenPosition.to.y = 150.0f;
            m_tweenPosition.from.y = 150.0f;
        }
        else
        {
            m_tweenPosition.to.y = 0.0f;
            m_tweenPosition.from.y = 0.0f;
        }
        // The slide ends at the left edge. A width of 1280 gives x = -640, and an odd width rounds
        // down through integer division (1281 gives -640).
        m_tweenPosition.to.x = -(m_screenWidget.width / 2);
        m_tweenPosition.ResetToBeginning();
        m_tweenPosition.PlayForward();
        m_tweenAlpha.ResetToBeginning();
        m_tweenAlpha.PlayForward();
    }

    /// <summary>
    /// アニメ終了のコールバック
    /// </summary>
    public void OnAnimFinsh()
    {
        initialize();
    }

    /// <summary>
    /// カメラ振動の初期化
    /// </summary>
    private void initCameraShake()
    {
        var normalCamera = MainCameraUtil.getNormalCameraObject();
        if (normalCamera != null)
        {
            normalCamera.transform.localPosition = Vector3.zero;
        }
        m_shakeTimer = SHAKE_TIME;
    }

    /// <summary>
    /// カメラ振動
    /// </summary>
    private void updateCameraShake()
    {
        if(!m_skillNameLabel.gameObject.activeSelf || m_shakeTimer <= 0.0f)
        {
            return;
        }

        var normalCamera = MainCameraUtil.getNormalCameraObject();
        if (normalCamera == null)
        {
            return;
        }

        m_shakeTimer -= Time.deltaTime;
        // When the timer passes zero, the camera snaps back to its origin and the shake stops.
        if (m_shakeTimer < 0.0f)
        {
            m_shakeTimer = 0.0f;
            normalCamera.transform.localPosition = Vector3.zero;
        }
        else
        {
            // The current millisecond (0 to 999) is fed to sin and cos as radians. This gives a
            // jittery offset of up to ±4 horizontally and ±16 vertically each frame.
            long time = wrap.JavaSystem.currentTimeMillisStatic() % 1000;
            float x = Mathf.Sin((float)time) * SHAKE_RANGE_W;
            float y = Mathf.Cos((float)time) * SHAKE_RANGE_H;
            normalCamera.transform.localPosition = new Vector3(x, y, 0.0f);
        }
    }
}
