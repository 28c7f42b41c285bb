/*
 * Reshapes this widget into a strip 2 units thick along the scroll axis, sized from the wrap
 * content's computed bounds.
 */
using UnityEngine;

/// <summary>
/// WLUIVrWrapContentと同じオブジェクトに付ける、スクロール範囲用の見えないウィジェット。
/// 生成されている子は表示分だけなので、全項目分の大きさをこのウィジェットで表し、
/// スクロールビューの移動範囲(子ウィジェットの外接矩形)を全項目分に広げる。
/// </summary>
[AddComponentMenu("WLUI/Interaction/VR Scroll Bounds")]
public class WLUIVrScrollBounds : UIWidget
{
	/// <summary>項目数と項目サイズから範囲を計算し直す</summary>
	public void Reset()
	{
		WLUIVrWrapContent wrap = GetComponent<WLUIVrWrapContent>();
		if (wrap == null)
		{
			return;
		}
		Vector2 size = wrap.CalcScrollBounds();
		// 先頭項目は原点を中心に置かれるので、先頭側の半分は項目自身が受け持つ
		float half = wrap.itemSize * 0.5f;
		if (wrap.IsHorizontal)
		{
			pivot = Pivot.Left;
			// For example, a bounds size of 1000 with an itemSize of 100 gives a width of 950,
			// starting at the left pivot.
			width = Mathf.RoundToInt(size.x - half);
			height = 2;
		}
		else
		{
			pivot = Pivot.Top;
			width = 2;
			height = Mathf.RoundToInt(size.y - half);
		}
	}
}
