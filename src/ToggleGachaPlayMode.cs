/*
 * Keeps a play-mode toggle label in sync with a GachaPlayButton's mode and flips that mode between
 * single and bulk play. Update polls the button every frame and relabels only when its mode
 * differs from the cached one. Free, first-free, second-half and lottery modes ignore the toggle.
 */
using UnityEngine;

public class ToggleGachaPlayMode : MonoBehaviour {
	
	[SerializeField] private GachaPlayButton m_btnPlay;
	[SerializeField] private UILabel m_label;
	
	private ralleBex.ItemGachaManager.PlayMode m_playMode;
	
	void Start() {
		changePlayMode(ralleBex.ItemGachaManager.PlayMode.ONE);
	}
	
	void Update() {
		if (m_btnPlay != null) {
			updatePlayMode(m_btnPlay.mode);
		}
	}
	
	public void OnTogglePlayMode() {
		if (m_btnPlay == null) {
			return;
		}
		if (m_btnPlay.mode == ralleBex.ItemGachaManager.PlayMode.FREE ||
				m_btnPlay.mode == ralleBex.ItemGachaManager.PlayMode.FIRST_FREE ||
				m_btnPlay.mode == ralleBex.ItemGachaManager.PlayMode.SECOND_HALF ||
				m_btnPlay.mode == ralleBex.ItemGachaManager.PlayMode.LOTTERY) {
			return;
		}
		// Point modes map onto the plain modes: POINT_ONE switches to BULK and POINT_BULK to ONE,
		// so the point variant is not kept.
		if (m_btnPlay.mode == ralleBex.ItemGachaManager.PlayMode.ONE ||
			m_btnPlay.mode == ralleBex.ItemGachaManager.PlayMode.POINT_ONE) {
			m_btnPlay.mode = ralleBex.ItemGachaManager.PlayMode.BULK;
			changePlayMode(ralleBex.ItemGachaManager.PlayMode.BULK);
		} else if (m_btnPlay.mode == ralleBex.ItemGachaManager.PlayMode.BULK ||
				m_btnPlay.mode == ralleBex.ItemGachaManager.PlayMode.POINT_BULK) {
			m_btnPlay.mode = ralleBex.ItemGachaManager.PlayMode.ONE;
			changePlayMode(ralleBex.ItemGachaManager.PlayMode.ONE);
		}
	}
	
	void updatePlayMode(ralleBex.ItemGachaManager.PlayMode playMode) {
		if (m_playMode != playMode) {
			changePlayMode(playMode);
		}
	}
	
	void changePlayMode(ralleBex.ItemGachaManager.PlayMode playMode) {
		m_playMode = playMode;
		// Only ONE and BULK set text; other modes are cached but leave the previous label text in
		// place.
		if (playMode == ralleBex.ItemGachaManager.PlayMode.ONE) {
			SetLabel("11連\nに切替");
		} else if (playMode == ralleBex.ItemGachaManager.PlayMode.BULK) {
			SetLabel("1回\nに切替");
		}
	}
	
	private void SetLabel(string text) {
		if (m_label != null) {
			m_label.text = text;
		}
	}
	
}
