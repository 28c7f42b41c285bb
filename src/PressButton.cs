/*
 * Repeats an action while its UIButton is held, and changes the interval by m_accel after each
 * repeat, kept within 0 to 1 second.
 */
using UnityEngine;

[RequireComponent(typeof(UIButton))]
public class PressButton : MonoBehaviour {
	[SerializeField]
    private float m_startInterval = 0.1f;
	/// <summary>
	/// Negative values speed up the repeat: a start of 0.1 with accel -0.02 gives gaps of 0.08,
	/// 0.06 and so on, down to 0.
	/// </summary>
	[SerializeField]
	private float m_accel = 0f;

    private float m_interval = 0.1f;
    private float m_timer = 0f;
    private System.Action m_action = null;

    private const float MIN_INTERVAL = 0f;
    private const float MAX_INTERVAL = 1f;

    void Awake()
    {
        m_timer = 0f;
        m_action = null;
    }

	void Update ( )
    {
        if ( !this.pressed || m_action == null ) 
        {
            return;
        }
        m_timer += Time.deltaTime;
        if ( m_timer >= m_interval ) 
        {
            m_timer = 0f;
            m_interval = Mathf.Clamp( m_interval + m_accel, MIN_INTERVAL, MAX_INTERVAL );
            m_action();
        }
    }

    /// <summary>
    /// リセット
    /// </summary>
    public void reset() 
    {
        this.pressed = false;
    }

    public System.Action actionFunc 
    {
		set { m_action = value; }
    }

    public bool pressed { get; private set; }

    /// <summary>
    /// ボタンが押されたときのイベント。
    /// </summary>
    private void OnPress( bool pressed )
    {
        this.pressed = pressed;
        m_interval = Mathf.Clamp( m_startInterval, MIN_INTERVAL, MAX_INTERVAL );
        // Starting the timer at the interval fires the action on the first held frame.
        m_timer = m_interval;
    }

}
