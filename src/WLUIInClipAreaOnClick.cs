/*
 * On click, scrolls the enclosing view toward this object. It uses UICenterOnChild when one is
 * found among the parents; otherwise it springs a clipped panel to a computed position.
 */
using UnityEngine;

[AddComponentMenu("WLUI/Interaction/In ClipArea Scroll View on Click")]
// スクロール範囲内Button
public class WLUIInClipAreaOnClick : MonoBehaviour
{
	public enum Type
	{
		First = 0,
		Center,
		Last,
	};

	[SerializeField] private Type	m_type = Type.Center;

	void OnClick()
	{
		UICenterOnChild center = NGUITools.FindInParents<UICenterOnChild>(gameObject);
		UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
		
		if (center != null) {
			// Click参照は基本のNGUIコンポーネントスクリプトのように一応条件分岐させておく
			if (m_type == Type.Center && center.enabled) {
				center.CenterOn(transform);
			}
		}
		else if (panel != null && panel.clipping != UIDrawCall.Clipping.None) {
			UIScrollView sv = panel.GetComponent<UIScrollView>();

			// Clickされた場所の移動差分を求める
			Vector3 offset = -panel.cachedTransform.InverseTransformPoint(transform.position);
			
			// その余りの動きを止めてるっぽい設定
			if (!sv.canMoveHorizontally) offset.x = panel.cachedTransform.localPosition.x;
			if (!sv.canMoveVertically) offset.y = panel.cachedTransform.localPosition.y;

			// Targets go half the momentum amount further; a momentum of 10 puts First at -5 on
			// each axis that can move.
			float adjust = sv.momentumAmount * 0.5f;

			// Center keeps the negated local position, which brings this object to the panel's
			// origin.
			switch (m_type) {
			case Type.First:
				// 始めなので、そこから逆に-
				// 横方向移動可能なら
				if (sv.canMoveHorizontally) offset.x = -adjust;
				// 縦方向移動可能なら
				if (sv.canMoveVertically) offset.y = -adjust;
				break;

				
			case Type.Last:
				// スクロールバーのサイズ
				float w = sv.bounds.extents.x * 2f;
				// For Last, the far end of the content meets the clip edge: content 1000 wide in a
				// 400-wide clip gives x = -600 - adjust.
				float h = sv.bounds.extents.y * 2f;

				// 表示範囲
				float clipW = panel.baseClipRegion.z;
				float clipH = panel.baseClipRegion.w;
				
				// 横方向移動可能なら、スクロール全体長[Max]からWindow長[Defヲ]を引いた差分[-]
				if (sv.canMoveHorizontally) offset.x = -w + clipW - adjust;
				// 縦方向移動可能なら、スクロール全体長[Max]からWindow長[Defヲ]を引いた差分[-]
				if (sv.canMoveVertically) offset.y = -h + clipH - adjust;

				break;
			}
			
			// 速度はここで止められないので、ここで減速が終わるように無理やりしてる
			SpringPanel.Begin(panel.cachedGameObject, offset, 6f);
		}
	}
}
