using UnityEngine;

/// <summary>
/// Message dialog with a background mask; IsClose turns true when the button is tapped and false
/// again on the next OpenDialog.
/// </summary>
public class SimpleModalDialog : MonoBehaviour
{
	[SerializeField]
	private GameObject m_mask;
	[SerializeField]
	private GameObject m_window;
	[SerializeField]
	private UILabel m_message;
	[SerializeField]
	private UIScrollView m_view;

	private bool m_isClose;
	private bool m_isTransition = true;

	public bool IsClose
	{
		get { return m_isClose; }
	}

	private void Start()
	{
	}

	public void OpenDialog(string message, bool transition)
	{
		m_mask.SetActive(true);
		m_window.SetActive(true);
		// With transition the window grows from 0.1 scale to full over 0.2 seconds; the choice is
		// stored so TapButton closes the same way.
		m_window.transform.localScale = transition ? new Vector3(0.1f, 0.1f, 0.1f) : Vector3.one;
		m_message.text = message;
		m_isTransition = transition;
		m_view.ResetPosition();
		if (transition)
		{
			TweenScale.Begin(m_window.gameObject, 0.2f, Vector3.one);
		}
		m_isClose = false;
	}

	public void TapButton()
	{
		m_isClose = true;
		// The animated close hides only the mask and shrinks the window to zero, leaving this
		// object active; the plain close deactivates the whole object.
		if (m_isTransition)
		{
			m_mask.SetActive(false);
			TweenScale.Begin(m_window.gameObject, 0.1f, Vector3.zero);
		}
		else
		{
			gameObject.SetActive(false);
		}
	}
}
