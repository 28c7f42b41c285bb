/*
 * Scrolls the enclosing WLUIVrScrollView so the target sits at the centre of the panel's clip
 * region, by starting a SpringPanel toward the panel position minus the target's offset.
 * onFinished is passed to the spring.
 */
using UnityEngine;

/// <summary>
/// WLUIVrScrollViewの中の項目を、ビューの中心へバネ移動させる。
/// WLUIVrCenterOnClickから呼ばれる。
/// </summary>
[AddComponentMenu("WLUI/Interaction/Center VR Scroll View on Child")]
public class WLUIVrCenterOnChild : MonoBehaviour
{
	public float springStrength = 8f;
	public SpringPanel.OnFinished onFinished;

	/// <summary>targetが中心に来るようにスクロールする</summary>
	public void CenterOn(Transform target)
	{
		WLUIVrScrollView sv = NGUITools.FindInParents<WLUIVrScrollView>(gameObject);
		if (target == null || sv == null || sv.panel == null)
		{
			return;
		}
		Transform panelTrans = sv.panel.cachedTransform;
		Vector4 clip = sv.panel.finalClipRegion;
		// 項目のパネル座標とビュー中心との差だけ動かす
		Vector3 local = panelTrans.InverseTransformPoint(target.position);
		// clip.x and clip.y give the clip centre: a target at local x = 120 with the clip centred
		// at x = 20 gives an offset of 100, and the panel moves 100 to the left.
		Vector3 offset = new Vector3(local.x - clip.x, local.y - clip.y, 0f);
		// Axes the view cannot scroll are zeroed, so centring moves only along the scrollable
		// directions.
		if (!sv.canMoveHorizontally) offset.x = 0f;
		if (!sv.canMoveVertically) offset.y = 0f;

		SpringPanel sp = SpringPanel.Begin(sv.panel.cachedGameObject, panelTrans.localPosition - offset, springStrength);
		sp.onFinished = onFinished;
	}
}
