/*
 * Draws a phone-style status bar: clock, battery, signal strength and a connection-type tag.
 * Update refreshes the clock every frame and applies visibility from bShow, then clears it. A
 * caller must therefore call Show(true) again before each Update to keep the bar visible. Update
 * also fetches the game data set lazily and moves the battery sprite when the connection type
 * changes. The Set methods are called from outside with the current battery and signal readings.
 */
using UnityEngine;

public class PhoneInfoNGUI : MonoBehaviour {

	public enum SignalType{
		None = 0,
		ThreeG,
		Wifi,
	};

	[SerializeField]
	private GameObject m_rootGameObject;
	
	[SerializeField]
	private UILabel		m_labelTimeHour;
	[SerializeField]
	private UILabel		m_labelTimeColon;
	[SerializeField]
	private UILabel		m_labelTimeMinute;
	
	[SerializeField]
	private UILabel 	m_labelBattery;
	[SerializeField]
	private UISprite	m_sprBattery;
	[SerializeField]
	private UISprite	m_sprBatteryBar;
	[SerializeField]
	private UISprite	m_sprCharge;
	
	[SerializeField]
	private UISprite	m_sprSignal;
	[SerializeField]
	private UISprite	m_sprSignalBar;
	
	[SerializeField]
	private UISprite	m_sprBG;
	
	[SerializeField]
	private UISprite	m_sprTCPHTTP;
	[SerializeField]
	private UILabel		m_labelTCPHTTP;
	
	[SerializeField]
	private Transform	m_transPos1;
	[SerializeField]
	private Transform	m_transPos2;
	
	/// <summary>
	/// Consumed and cleared by Update. It records whether Show(true) was called since the last
	/// frame.
	/// </summary>
	private bool bShow;

	private static string TCP_FRAME_SPRITE = "CHAT_BTN_FRAME_TELL";
	private static string HTTP_FRAME_SPRITE = "CHAT_BTN_FRAME_NEAR";
	private misaRex.GameDataSet	m_iGDS;
	/// <summary>
	/// Captured in Start, so the layout for the starting connection type is not applied. Only later
	/// changes move the battery.
	/// </summary>
	private int	m_oldConnectionType;
	
	// Use this for initialization
	void Start () 
	{
		m_iGDS = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance( misaRex.INSTANCEID.GAMEDATASET );
		if( m_iGDS != null )
		{
			m_oldConnectionType = m_iGDS.m_connectionType;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		int hour = System.DateTime.Now.Hour;
		int minit = System.DateTime.Now.Minute;
		int msec = System.DateTime.Now.Millisecond;
		
		// The hour and minute are zero-padded, so 7 shows as "07". The colon shows only for
		// milliseconds 0 to 500, which makes it blink once a second.
		m_labelTimeHour.text = (hour < 10 ? "0" : string.Empty )+hour;
		m_labelTimeMinute.text = (minit < 10 ? "0" : string.Empty )+ minit;
		m_labelTimeColon.text = (msec <= 500 ? ":" : " ");
		
		// Reapplies the last requested visibility, then clears it. Without another Show(true)
		// before the next frame, the alpha drops to 0.
		Show(bShow);
		bShow = false;
		
		if( m_iGDS == null )
		{
			m_iGDS = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance( misaRex.INSTANCEID.GAMEDATASET );
		}
		
		if( m_iGDS != null && m_iGDS.m_connectionType != m_oldConnectionType )
		{
			// Type 1 hides the tag and parents the battery at m_transPos1. Any other value shows
			// the HTTP frame and label and uses m_transPos2.
			if( m_iGDS.m_connectionType == 1 )
			{
				m_sprTCPHTTP.gameObject.SetActive(false);
				m_sprBattery.transform.parent = m_transPos1;
				m_sprBattery.transform.localPosition = Vector3.zero;
			}else
			{
				m_sprTCPHTTP.gameObject.SetActive(true);
				m_sprTCPHTTP.spriteName = HTTP_FRAME_SPRITE;
				m_labelTCPHTTP.text = "HTTP";
				m_sprBattery.transform.parent = m_transPos2;
				m_sprBattery.transform.localPosition = Vector3.zero;
			}
			m_oldConnectionType = m_iGDS.m_connectionType;
		}
	}
	
	public void Show( bool f )
	{
		// Visibility uses the root widget's alpha rather than deactivation, so Update keeps
		// running.
		m_rootGameObject.GetComponent<UIWidget>().alpha = f?1:0;
		bShow = f;
	}
	
	public void ShowTime(bool f)
	{
		m_labelTimeColon.gameObject.transform.parent.gameObject.SetActive(f);
		// Hiding the time narrows the background from 256 to 176 pixels.
		m_sprBG.width = f?256:176;
	}
	
	public void SetBattery(bool bCharge, int percent)
	{
		m_sprCharge.gameObject.SetActive(bCharge);
		
		// Charging takes priority over the level, and 30 percent or less turns the bar red.
		if(bCharge)
		{
			m_sprBatteryBar.spriteName = "batteryYellow";
		}else if( percent <= 30)
		{
			m_sprBatteryBar.spriteName = "batteryRed";
		}else
		{
			m_sprBatteryBar.spriteName = "batteryGreen";
		}
		
		// Integer math on a 22-pixel bar: 50 percent gives 11, 100 gives 22 and 33 gives 7.
		m_sprBatteryBar.width = 22*percent/100;
		m_labelBattery.text = string.Empty + percent +" %";
	}

	public void SetSignal(SignalType type, int value)
	{
		UIWidget we = m_rootGameObject.GetComponent<UIWidget>();

		if(type == SignalType.None){
			m_sprSignal.gameObject.SetActive(false);
			m_sprSignalBar.gameObject.SetActive(false);

			// Each signal type sets its own left anchor offset: -50, -22 or 0.
			we.leftAnchor.absolute = -50;

		}else if(type == SignalType.ThreeG){
			m_sprSignal.gameObject.SetActive(false);
			m_sprSignalBar.gameObject.SetActive(true);

			we.leftAnchor.absolute = -22;

			// For 3G, a non-zero level is raised by one before clamping: 1 becomes "signal2", 3
			// and above becomes "signal4", and 0 stays "signal0".
			if(value > 0){value+=1;}
			value = Mathf.Clamp(value,0,4);

			m_sprSignalBar.spriteName = ("signal"+value);
		}else{
			m_sprSignal.gameObject.SetActive(true);
			m_sprSignalBar.gameObject.SetActive(true);

			we.leftAnchor.absolute = 0;

			m_sprSignal.spriteName = "wifi";

			// Wi-Fi levels are only clamped to 0..4, so 6 selects "signalw4".
			value = Mathf.Clamp(value,0,4);
			
			m_sprSignalBar.spriteName = ("signalw"+value);
		}
	}
}
