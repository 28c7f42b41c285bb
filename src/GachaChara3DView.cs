/*
 * Drives the idle behaviour of the 3D character view and shows a loading indicator while the view
 * model exists but its model or texture is not yet created. The model auto-rotates once no swipe
 * has come for m_noSwipeSec seconds. The owner is sent ChangeNextModel every
 * m_changeModelIntervalSec seconds once no model-change input has come for m_noChangeModelSec
 * seconds. The On...Notify methods stamp those times and end the start delay early.
 */
using UnityEngine;

//----------------------------------------------
//
//	GachaChara3DView
//
//----------------------------------------------
public class GachaChara3DView : MonoBehaviour
{
	[SerializeField]
	private GameObject			m_owner;
	[SerializeField]
	private CharaViewControl	m_charaViewControl;
	[SerializeField]
	private UISprite			m_loadingIndicator;

	/// <summary>
	/// Zero means no input yet, which counts as idle at once; otherwise the value is a
	/// realtimeSinceStartup stamp.
	/// </summary>
	private float	m_lastSwipeTime;
	private float	m_lastChangeModelBtn;
	private float	m_lastAutoChangeModelTime;

	private float	m_startInterval;

	[SerializeField]
	private float			m_noSwipeSec = 60.0f;
	[SerializeField]
	private float			m_autoRotateSpeed = 45.0f;

	[SerializeField]
	private float			m_noChangeModelSec = 300.0f;		// ボタン押していない時間
	[SerializeField]
	private float			m_changeModelIntervalSec = 6.0f;	// モデルの自動変えるまでの間隔

	[SerializeField]
	private float			m_startDelay = 3.0f;

	/// <summary>
	/// Each enable restarts the start delay.
	/// </summary>
	void OnEnable()
	{
		m_startInterval = m_startDelay;
	}

	// Update is called once per frame
	void Update () 
	{
		if(m_loadingIndicator != null)
		{
			bool loading = false;
			if(m_charaViewControl != null)
			{
				CharaViewRender render = m_charaViewControl.getCharaViewRender();
				if(render != null)
				{
					if((render.getViewModel() != null) && ! render.getViewModel().isModelAndTextureCreated())
					{
						loading = true;
					}
				}
			}
			WLUITools.SetObjActive(m_loadingIndicator, loading);
		}

		// During the delay, auto-rotate is on but the auto-change clock keeps resetting to now.
		// With a 3 second delay and a 6 second interval, the first automatic change comes about 9
		// seconds after enable.
		if(m_startInterval > 0.0f)
		{
			m_startInterval -= Time.deltaTime;
			if(m_startInterval < 0.0f)
			{
				m_startInterval = 0.0f;
			}
			m_lastSwipeTime = 0.0f;
			m_lastChangeModelBtn = 0.0f;
			m_lastAutoChangeModelTime = Time.realtimeSinceStartup;
		}

		AutoModelRotate();
		AutoModelChange();
	}

	public void Init()
	{
		m_startInterval = m_startDelay;
	}

	private void AutoModelRotate()
	{
		if(m_charaViewControl != null
		&& m_charaViewControl.gameObject.activeSelf)
		{
			// A zero stamp rotates at once; otherwise rotation waits for m_noSwipeSec seconds of
			// no swipe and stops as soon as a swipe is stamped.
			if(m_lastSwipeTime == 0.0f||
				Time.realtimeSinceStartup - m_lastSwipeTime >= m_noSwipeSec)
			{
				m_charaViewControl.SetAutoRotateSpeed(m_autoRotateSpeed);
			}
			else
			{
				m_charaViewControl.SetAutoRotateSpeed(0.0f);
			}
		}
	}
	
	private void AutoModelChange()
	{
		if(m_charaViewControl != null
		&& m_charaViewControl.gameObject.activeSelf)
		{
			if(m_lastChangeModelBtn == 0.0f ||
				Time.realtimeSinceStartup - m_lastChangeModelBtn >= m_noChangeModelSec)
			{
				// The interval is measured from the last automatic change, or from the end of the
				// start delay.
				if(Time.realtimeSinceStartup - m_lastAutoChangeModelTime >= m_changeModelIntervalSec)
				{
					ChangeNextModel();
					m_lastAutoChangeModelTime = Time.realtimeSinceStartup;
				}
			}
		}
	}

	private void ChangeNextModel()
	{
		if(m_owner != null)
		{
			m_owner.SendMessage("ChangeNextModel", SendMessageOptions.DontRequireReceiver);
		}
	}
	/// <summary>
	/// A manual change also suppresses automatic changes for m_noChangeModelSec seconds.
	/// </summary>
	public void OnChangeNextModel()
	{
		ChangeNextModel();
		m_lastChangeModelBtn = Time.realtimeSinceStartup;
		m_startInterval = 0.0f;
	}

	public void OnSwipeNotify()
	{
		m_lastSwipeTime = Time.realtimeSinceStartup;
		m_startInterval = 0.0f;
	}
	public void OnTouchNotify()
	{
		m_lastChangeModelBtn = Time.realtimeSinceStartup;
		m_startInterval = 0.0f;
	}
	public void OnPressedNotify()
	{
		m_lastSwipeTime = Time.realtimeSinceStartup;
		m_startInterval = 0.0f;
	}
	public void OnZoomValueChangedNotify()
	{
		m_lastChangeModelBtn = Time.realtimeSinceStartup;
		m_startInterval = 0.0f;
	}

	public void EnableCharaView(bool enable)
	{
		WLUITools.SetObjActive(m_charaViewControl, enable);
	}

	public void ResetCharaViewPosition()
	{
		if (m_charaViewControl != null)
		{
			m_charaViewControl.ResetPosition();
		}
	}
}
