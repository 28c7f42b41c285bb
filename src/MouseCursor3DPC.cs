/*
 * Turns mouse motion into a 3D cursor placed in front of a camera. Update builds a virtual screen
 * position from the mouse axes and clamps it to the screen. It then places the object at a fixed
 * depth along the camera's forward axis, offset right and up in proportion to how far that
 * position is from the screen centre. The object deactivates itself in Start, so it only moves
 * once something enables it again.
 */
using UnityEngine;
using miveVan;

public class MouseCursor3DPC : MonoBehaviour
{
	public Camera m_targetCamera;
	public bool m_mouseReset;
	public float m_mouseDepth = 4.0f;
	public float m_speedX = 4.0f;
	public float m_speedY = 2.3f;
	public Vector3 m_mousePosition = new Vector3(0.0f, 0.0f, 0.0f);
	public float m_mouseSpeed = 16.0f;
	
	public Vector3 MousePosition
	{
		get
		{
			return m_mousePosition;
		}
	}
	
	void Start()
	{
		this.gameObject.SetActive(false);
	}
	
	void Update()
	{
		if(m_mouseReset == true)
		{
			m_mousePosition = new Vector3((Screen.width * 0.5f), (Screen.height * 0.5f), 0.0f);
			m_mouseReset = false;
		}
		// Each step is cut to whole pixels: an axis value of 0.05 times speed 16 is 0.8, which
		// adds nothing.
		m_mousePosition.x += (int)(Input.GetAxis("Mouse X") * m_mouseSpeed);
		m_mousePosition.y += (int)(Input.GetAxis("Mouse Y") * m_mouseSpeed);
		m_mousePosition.x = Mathf.Clamp(m_mousePosition.x, 0.0f, Screen.width);
		m_mousePosition.y = Mathf.Clamp(m_mousePosition.y, 0.0f, Screen.height);

		if(m_targetCamera == null)
		{
			return;
		}
		// The offsets become fractions of the screen from -0.5 to 0.5; at the right edge x is 0.5,
		// which moves the cursor 0.5 × 4 = 2 units right.
		Vector3 vec = m_mousePosition - new Vector3((Screen.width * 0.5f), (Screen.height * 0.5f), 0.0f);
		vec.x = vec.x / Screen.width;
		vec.y = vec.y / Screen.height;
		Vector3 ret = m_targetCamera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0.0f));
		Vector3 forward = m_targetCamera.transform.forward;
		Vector3 up = m_targetCamera.transform.up;
		Vector3 right = m_targetCamera.transform.right;
		
		ret += (right * vec.x * m_speedX);
		ret += (up * vec.y * m_speedY);
		ret += (forward * m_mouseDepth);
		this.gameObject.transform.localPosition = ret;
	}
	
	public Vector3 Forward
	{
		get
		{
			if(m_targetCamera == null)
			{
				return Vector3.forward;
			}
			return (this.gameObject.transform.position - m_targetCamera.transform.position).normalized;
		}
	}
}
