/*
 * Shows an NGUI text input inside a window that callers open with OpenInput and then poll through
 * IsSubmit and InputText. Awake shows the window and Start hides it again and clears the text.
 * Read InputText after OnSubmit, because CloseInput clears the text before marking it submitted.
 */
using UnityEngine;

public class InputTextWindow : MonoBehaviour
{
	[SerializeField]
	private UIInput		m_uiInput;
	[SerializeField]
	private GameObject	m_window;

	private bool		m_isSubmit;

	void Awake ()
	{
		if( m_window != null ) {
			m_window.SetActive(true);
		}
	}

	void Start ()
	{
		if( m_uiInput != null ) {
			m_uiInput.value = string.Empty;
		}

		if( m_window != null ) {
			m_window.SetActive(false);
		}
	}
	
	void Update ()
	{

	}

	public void OpenInput (string text, bool multiline, bool password)
	{
		if( m_window != null ) {
			m_window.SetActive(true);
		}

		// Opening resets the submit flag, so IsSubmit reports false until OnSubmit or CloseInput
		// runs.
		m_isSubmit = false;

		if( m_uiInput != null ) {
			m_uiInput.value = text;
			m_uiInput.isSelected = true;

			if( multiline ) {
				m_uiInput.onReturnKey = UIInput.OnReturnKey.NewLine;
			} else {
				m_uiInput.onReturnKey = UIInput.OnReturnKey.Default;
			}

			if( password ) {
				m_uiInput.inputType = UIInput.InputType.Password;
			} else {
				m_uiInput.inputType	= UIInput.InputType.Standard;
			}
		}
	}

	public void CloseInput ()
	{
		if( m_uiInput != null ) {
			m_uiInput.value = string.Empty;
		}

		if( m_window != null ) {
			m_window.SetActive(false);
		}

		m_isSubmit = true;
	}

	public string InputText
	{
		get	{
			if( m_uiInput != null ) {
				return m_uiInput.value;
			}
			return string.Empty;
		}
	}

	public bool IsSubmit
	{
		get {
			return m_isSubmit;
		}
	}

	public void OnSubmit ()
	{
		m_isSubmit = true;

		if( m_window != null ) {
			m_window.SetActive(false);
		}
	}
}
