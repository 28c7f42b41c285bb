/*
 * Shows one group of objects, chosen by a state index, and hides every other group. It then passes
 * the same index to each sprite switcher and uses it to pick a label effect color.
 */
using UnityEngine;

// 状態によって、オブジェクトを切り替えるコンポーネント
[AddComponentMenu("WLUI/Interaction/Switch Objects")]
public class WLSwitchObjects : MonoBehaviour
{
	[System.Serializable]
	private class ObjectSet
	{
		public GameObject[] m_list = null;
	}

	[SerializeField]
	private ObjectSet[] m_sets = null;

	[SerializeField]
	private WLUISwitchSpriteName[] m_switchSpriteNames = null;

	[SerializeField]
	private UILabel[] m_labels = null;

	[SerializeField]
	private Color[] m_labelEffectColors = null;

	public void ChangeState(int state)
	{
		if (m_sets != null) {
			for (int i = 0; i < m_sets.Length; i++) {
				if (m_sets[i].m_list == null) continue;
				// Only the set at index state is activated; a state beyond the last set, such as 5
				// with three sets, deactivates every set.
				bool flag = (i == state);
				foreach (GameObject obj in m_sets[i].m_list) {
					WLUITools.SetObjActive(obj, flag);
				}
			}
		}
		if (m_switchSpriteNames != null) {
			foreach (WLUISwitchSpriteName obj in m_switchSpriteNames) {
				if (obj != null) {
					obj.ChangeState(state);
				}
			}
		}
		// The color step runs only when state is below the color array length; for example, with
		// two colors, state 2 leaves the labels unchanged.
		if (m_labels != null && m_labelEffectColors != null && state < m_labelEffectColors.Length) {
			foreach (UILabel label in m_labels) {
				if (label != null) {
					label.effectColor = m_labelEffectColors[state];
				}
			}
		}
	}
}
