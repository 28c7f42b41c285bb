/*
 * Shows a help window with a title, a heading and body text, and closes it on a button tap. The
 * window either scales in or opens instantly. Open clears m_isClose and TapCloseButton sets it;
 * callers read it through IsClose. When closing with an animation, the window stays active while
 * it shrinks, so the caller has to hide it afterwards. The transition type chosen at Open is
 * stored, so the close animation shrinks back to the same closed scale it opened from.
 */
using UnityEngine;

/// <summary>
/// 共通ヘルプウィンドウ。タイトル・見出し・本文を表示し、閉じるボタンで閉じる。
/// 呼び出し側はIsCloseを見て、閉じ終わったら非表示にする。
/// </summary>
public class CommonHelpWindowControl : MonoBehaviour
{
	// 開閉演出の種類
	public enum Transition
	{
		Scale,		// 縦横に拡大・縮小
		VScale,		// 縦方向だけ拡大・縮小
	}

	[SerializeField] private GameObject		m_mask;			// 背景マスク
	[SerializeField] private GameObject		m_window;		// ウィンドウ本体
	[SerializeField] private UILabel		m_titleLabel;	// タイトル
	[SerializeField] private UILabel		m_headLabel;	// 見出し
	[SerializeField] private UILabel		m_textLabel;	// 本文
	[SerializeField] private UIScrollView	m_scrollView;	// 本文のスクロール

	private const float OPEN_TIME	= 0.2f;
	private const float CLOSE_TIME	= 0.1f;

	/// <summary>
	/// Saved at Open so that TapCloseButton animates the same way.
	/// </summary>
	private Transition	m_transition = Transition.Scale;
	private bool		m_isTransition = true;
	/// <summary>
	/// Starts as true, so IsClose reports closed before the first Open.
	/// </summary>
	private bool		m_isClose = true;

	/// <summary>閉じるボタンが押された</summary>
	public bool IsClose
	{
		get { return m_isClose; }
	}

	/// <summary>
	/// 開く。titleとheadはnullなら空にする。transitionがfalseなら演出なしで開く。
	/// </summary>
	public void Open(string title, string head, string text, Transition type, bool transition)
	{
		m_transition = type;
		m_isTransition = transition;
		m_isClose = false;

		setLabel(m_titleLabel, title);
		setLabel(m_headLabel, head);
		setLabel(m_textLabel, text);

		m_mask.SetActive(true);
		m_window.SetActive(true);
		if (m_scrollView != null)
		{
			// Resetting the scroll position makes every opening start at the top of the body text.
			m_scrollView.ResetPosition();
		}

		if (transition)
		{
			// The closed scale is set before the tween so the animation grows from it, for example
			// from (1,0,1) for VScale.
			m_window.transform.localScale = closedScale();
			TweenScale.Begin(m_window, OPEN_TIME, Vector3.one);
		}
		else
		{
			m_window.transform.localScale = Vector3.one;
		}
	}

	/// <summary>閉じるボタン</summary>
	public void TapCloseButton()
	{
		// Taps after the first one are ignored.
		if (m_isClose)
		{
			return;
		}
		m_isClose = true;
		m_mask.SetActive(false);
		if (m_isTransition)
		{
			// With an animation, the window stays active at the closed scale; without one, it is
			// switched off at once.
			TweenScale.Begin(m_window, CLOSE_TIME, closedScale());
		}
		else
		{
			m_window.SetActive(false);
		}
	}

	private Vector3 closedScale()
	{
		return (m_transition == Transition.VScale) ? new Vector3(1f, 0f, 1f) : Vector3.zero;
	}

	private static void setLabel(UILabel label, string text)
	{
		if (label == null)
		{
			return;
		}
		// A null text hides the label, while an empty string keeps it shown but blank.
		label.text = (text == null) ? string.Empty : text;
		label.gameObject.SetActive(text != null);
	}
}
