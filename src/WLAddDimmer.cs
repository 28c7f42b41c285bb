/*
 * Opens a dimmer prefab under this object's parent on start and links the dimmer's WLDimmer back
 * to this object. The dimmer goes below this object by its own depth span, or at a fixed depth.
 * When color is enabled, the dimmer's button colors are set to m_dimmerColor. A click on the
 * dimmer reaches OnClick_Dimmer through WLDimmer and can close the dialog through WLDialogResult.
 * The dimmer is destroyed together with this component.
 */
using UnityEngine;

[AddComponentMenu("WLUI/Interaction/Add Dimmer")]
public class WLAddDimmer : MonoBehaviour {
	[SerializeField] private GameObject m_dimmerPrefab;
	[SerializeField] private GameObject m_dimmerColorPrefab;
	[SerializeField] private bool m_useDimmerDepth;
	[SerializeField] private int m_dimmerDepth;

	[SerializeField] private bool m_enableDimmerColor;
	[SerializeField] private Color m_dimmerColor = new Color(1f, 1f, 1f);

	public bool m_touchToDlgClose;

	private GameObject m_dimmer;

	void Start() {
		GameObject dimmerPrefab = null;
		// With color enabled, the color prefab is preferred, and the plain prefab is used when no
		// color prefab is assigned.
		if (m_enableDimmerColor) {
			dimmerPrefab = m_dimmerColorPrefab;
			if (dimmerPrefab == null) {
				dimmerPrefab = m_dimmerPrefab;
			}
		}
		else {
			dimmerPrefab = m_dimmerPrefab;
		}
		if (dimmerPrefab != null) {
			GameObject parent = this.gameObject.transform.parent.gameObject;
			m_dimmer = WLUITools.OpenPrefab(parent, dimmerPrefab, false, false, 0);
			WLDimmer dimmer = m_dimmer.GetComponent<WLDimmer>();
			if (dimmer != null) {
				dimmer.m_owner = this.gameObject;
			}
			// Without a fixed depth, the dimmer is placed below this object by its own max depth,
			// and at least 1 below it. For example, a dialog at depth 10 and a dimmer with max
			// depth 3 give depth 7.
			if (!m_useDimmerDepth) {
				int depth = WLUITools.GetMaxDepth(m_dimmer);
				if (depth <= 0) {
					depth = 1;
				}
				WLUITools.SetDepth(m_dimmer, WLUITools.GetDepth(this.gameObject) - depth);
			}
			else {
				WLUITools.SetDepth(m_dimmer, m_dimmerDepth);
			}

			// 暗幕の色を設定する。
			if (m_enableDimmerColor) {
				// The same color goes into the normal, hover and pressed states, so the dimmer
				// keeps one look while it is touched.
				UIButton button = m_dimmer.GetComponentInChildren<UIButton>() as UIButton;
				if (button != null) {
					button.defaultColor = m_dimmerColor;
					button.hover = m_dimmerColor;
					button.pressed = m_dimmerColor;
				}
			}
		}
	}

	void OnDestroy() {
		if (m_dimmer != null) {
			GameObject.Destroy(m_dimmer);
			m_dimmer = null;
		}
	}

	public GameObject dimmer {
		get { return m_dimmer; }
	}

	/// <summary>
	/// The color flag and color are only read in Start, so these calls only matter if they come
	/// before Start runs.
	/// </summary>
	public void UseDimmerColor() {
		m_enableDimmerColor = true;
	}

	public void UseDimmerColor(Color color) {
		m_enableDimmerColor = true;
		m_dimmerColor = color;
	}

	public void NouseDimmerColor() {
		m_enableDimmerColor = false;
	}
	
	/// <summary>
	/// Called through WLDimmer's SendMessage. It closes only when m_touchToDlgClose is set and a
	/// WLDialogResult sits on this same object.
	/// </summary>
	public void OnClick_Dimmer() {
		if (m_touchToDlgClose) {
			WLDialogResult dr = this.gameObject.GetComponent<WLDialogResult>();
			if (dr != null) {
				dr.CloseDialog();
			}
		}
	}
}
