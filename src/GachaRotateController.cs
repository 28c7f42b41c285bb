/*
 * Swaps between horizontal and vertical frames and moves the main frame to the matching serialized
 * offset when the orientation reported by the resolution settings changes; Start applies the
 * layout unconditionally and each Update re-checks.
 */
using UnityEngine;

public class GachaRotateController : MonoBehaviour {

	[SerializeField] private GameObject m_frameH;
	[SerializeField] private GameObject m_frameV;
	[SerializeField] private GameObject m_mainFrame;
	[SerializeField] private Vector2 m_mainFrameOfsH;
	[SerializeField] private Vector2 m_mainFrameOfsV;

	private WLResolutionSettings m_resoSetting;
	private bool m_isPortrait;

	// Use this for initialization
	void Start () {
		m_resoSetting = WLUITools.FindResolutionSettings();
		ChangeRotate(true);
	}
	
	// Update is called once per frame
	void Update () {
		ChangeRotate(false);
	}

	private void ChangeRotate(bool force) {
		// force bypasses the cached comparison because m_isPortrait starts false, and a landscape
		// start would otherwise return before any frame is set.
		if (!force && m_isPortrait == m_resoSetting.IsPortrait) return;

		m_isPortrait = m_resoSetting.IsPortrait;
		if (m_isPortrait) {
			m_frameH.SetActive(false);
			m_frameV.SetActive(true);
			m_mainFrame.transform.localPosition = new Vector3(m_mainFrameOfsV.x, m_mainFrameOfsV.y, 0.0f);
		}
		else {
			m_frameH.SetActive(true);
			m_frameV.SetActive(false);
			m_mainFrame.transform.localPosition = new Vector3(m_mainFrameOfsH.x, m_mainFrameOfsH.y, 0.0f);
		}
	}
}
