/*
 * Extends the NGUI scroll view with a stored drag-blocking flag, where setting it true also stops
 * any running spring motion. It adds a helper that puts both scroll bars back to 0 and shows or
 * hides them.
 */
using UnityEngine;

/// <summary>
/// WLUIVrWrapContentと組み合わせて使うスクロールビュー。
/// 項目が表示域に収まるときはドラッグで動かさない(disableDragMove)。
/// </summary>
[AddComponentMenu("WLUI/Interaction/VR Scroll View")]
public class WLUIVrScrollView : UIScrollView
{
	private bool m_disableDragMove = false;

	/// <summary>trueの間はドラッグ操作で中身を動かさない</summary>
	public bool disableDragMove
	{
		get { return m_disableDragMove; }
		set
		{
			m_disableDragMove = value;
			if (value)
			{
				// 動かさないので、動いている途中のバネ移動も止める
				DisableSpring();
			}
		}
	}

	/// <summary>
	/// スクロールバーを先頭(アンカー位置)に戻す。visibleがfalseならバーを隠す。
	/// </summary>
	public void ResetScrollbars(bool visible)
	{
		resetBar(verticalScrollBar, visible);
		resetBar(horizontalScrollBar, visible);
	}

	private static void resetBar(UIProgressBar bar, bool visible)
	{
		if (bar == null)
		{
			return;
		}
		bar.value = 0f;
		// SetActive is called only when the bar's own active state differs from the request, so a
		// bar that already matches is left as is.
		if (bar.gameObject.activeSelf != visible)
		{
			bar.gameObject.SetActive(visible);
		}
	}
}
