/*
 * Opens or toggles UI prefabs through WLUITools, using this component's once, relay-depth and
 * depth settings, so UI events only need to pass the prefabs. The VH variants choose a portrait or
 * landscape prefab from WLResolutionSettings.IsPortrait, and the 2 variants take an explicit
 * parent in place of null. Toggling closes an open instance through its WLToggleClose, and opens a
 * new one only when no open instance is found.
 */
using UnityEngine;

[AddComponentMenu("WLUI/Interaction/Open UI Prefab")]
public class WLOpenUIPrefab : MonoBehaviour {
	[SerializeField] private bool m_once = true;
	[SerializeField] private int m_depth;
	[SerializeField] private bool m_relayDepth;

	private WLResolutionSettings m_wlResoSetting;

	/// <summary>
	/// The settings are looked up here, so the VH methods depend on Start having run first.
	/// </summary>
	void Start() {
		m_wlResoSetting = WLUITools.FindResolutionSettings();
	}

	void Update() {
	}

	public void OpenPrefab(GameObject prefab) {
		WLUITools.OpenPrefab(null, prefab, m_once, m_relayDepth, m_depth);
	}

	public void OpenPrefab2(GameObject parent, GameObject prefab) {
		WLUITools.OpenPrefab(parent, prefab, m_once, m_relayDepth, m_depth);
	}

	public void OpenPrefabVH(GameObject prefabV, GameObject prefabH) {
		if (m_wlResoSetting.IsPortrait) {
			WLUITools.OpenPrefab(null, prefabV, m_once, m_relayDepth, m_depth);
		}
		else {
			WLUITools.OpenPrefab(null, prefabH, m_once, m_relayDepth, m_depth);
		}
	}

	public void OpenPrefabVH2(GameObject parent, GameObject prefabV, GameObject prefabH) {
		if (m_wlResoSetting.IsPortrait) {
			WLUITools.OpenPrefab(parent, prefabV, m_once, m_relayDepth, m_depth);
		}
		else {
			WLUITools.OpenPrefab(parent, prefabH, m_once, m_relayDepth, m_depth);
		}
	}

	/// <summary>
	/// If an instance is open but has no WLToggleClose, nothing happens: it is neither closed nor
	/// opened again.
	/// </summary>
	public void TogglePrefab(GameObject prefab) {
		GameObject open = WLUITools.GetOpenedPrefab(null, prefab);
		if (open != null) {
			WLToggleClose toggleClose = open.GetComponent<WLToggleClose>();
			if (toggleClose != null) {
				toggleClose.OnCloseButton();
			}
		}
		else {
			WLUITools.OpenPrefab(null, prefab, m_once, m_relayDepth, m_depth);
		}
	}

	public void TogglePrefab2(GameObject parent, GameObject prefab) {
		GameObject open = WLUITools.GetOpenedPrefab(parent, prefab);
		if (open != null) {
			WLToggleClose toggleClose = open.GetComponent<WLToggleClose>();
			if (toggleClose != null) {
				toggleClose.OnCloseButton();
			}
		}
		else {
			WLUITools.OpenPrefab(parent, prefab, m_once, m_relayDepth, m_depth);
		}
	}

	/// <summary>
	/// Only the prefab for the current orientation is checked. An open instance of the other
	/// orientation stays open while a new one is opened.
	/// </summary>
	public void TogglePrefabVH(GameObject prefabV, GameObject prefabH) {
		if (m_wlResoSetting.IsPortrait) {
			GameObject open = WLUITools.GetOpenedPrefab(null, prefabV);
			if (open != null) {
				WLToggleClose toggleClose = open.GetComponent<WLToggleClose>();
				if (toggleClose != null) {
					toggleClose.OnCloseButton();
				}
			}
			else {
				WLUITools.OpenPrefab(null, prefabV, m_once, m_relayDepth, m_depth);
			}
	}
		else {
			GameObject open = WLUITools.GetOpenedPrefab(null, prefabH);
			if (open != null) {
				WLToggleClose toggleClose = open.GetComponent<WLToggleClose>();
				if (toggleClose != null) {
					toggleClose.OnCloseButton();
				}
			}
			else {
				WLUITools.OpenPrefab(null, prefabH, m_once, m_relayDepth, m_depth);
			}
		}
	}

	public void TogglePrefabVH2(GameObject parent, GameObject prefabV, GameObject prefabH) {
		if (m_wlResoSetting.IsPortrait) {
			GameObject open = WLUITools.GetOpenedPrefab(parent, prefabV);
			if (open != null) {
				WLToggleClose toggleClose = open.GetComponent<WLToggleClose>();
				if (toggleClose != null) {
					toggleClose.OnCloseButton();
				}
			}
			else {
				WLUITools.OpenPrefab(parent, prefabV, m_once, m_relayDepth, m_depth);
			}
		}
		else {
			GameObject open = WLUITools.GetOpenedPrefab(parent, prefabH);
			if (open != null) {
				WLToggleClose toggleClose = open.GetComponent<WLToggleClose>();
				if (toggleClose != null) {
					toggleClose.OnCloseButton();
				}
			}
			else {
				WLUITools.OpenPrefab(parent, prefabH, m_once, m_relayDepth, m_depth);
			}
		}
	}
}
