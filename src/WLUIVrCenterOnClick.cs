/*
 * On click, centres the enclosing scroll list on this entry. A WLUIVrCenterOnChild parent handles
 * it when present, and only while enabled; otherwise a clipping parent panel is sprung towards the
 * entry.
 */
using UnityEngine;

/// <summary>
/// 仅用来给WLUIVrScrollView加居中选取功能，
/// 如果需要居中选中模式（选中一项，其它项居中），
/// 请在选中一项的OnSelect事件回调中调用WLUIVrScrollView.CenterItem(Transform item)
/// 如果需要正常的拖拽，可以挂载本脚本
/// </summary>
[AddComponentMenu("WLUI/Interaction/Center VR Scroll View on Click")]
public class WLUIVrCenterOnClick : MonoBehaviour
{
	void OnClick ()
	{
		WLUIVrCenterOnChild centerOnChild =
			NGUITools.FindInParents<WLUIVrCenterOnChild>(gameObject);
		UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
		
		if (centerOnChild != null)
		{
			if (centerOnChild.enabled) centerOnChild.CenterOn(transform);
		}
		else if (panel != null && panel.clipping != UIDrawCall.Clipping.None)
		{
			WLUIVrScrollView so = panel.GetComponent<WLUIVrScrollView>();
			// Negating the entry's position in panel space gives the panel's target, so an entry
			// at (0, -120) gives (0, 120); an axis the scroll view can't move keeps the panel's
			// current coordinate.
			Vector3 dp = -panel.cachedTransform.InverseTransformPoint(transform.position);
			if (!so.canMoveHorizontally) dp.x = panel.cachedTransform.localPosition.x;
			if (!so.canMoveVertically) dp.y = panel.cachedTransform.localPosition.y;
			SpringPanel.Begin(panel.cachedGameObject, dp, 6f);
		}
	}
}
