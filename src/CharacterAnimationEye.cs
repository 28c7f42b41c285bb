/*
 * Makes a character blink by shifting the vertical texture offset of two eye materials together.
 * Awake starts blinking, and LateUpdate advances a timer that, each time the current wait elapses,
 * picks the next state and writes the matching offset to both materials. stopBlink clears the flag
 * and returns both offsets to zero; startBlink must be called to resume.
 */
using UnityEngine;

/*
	キャラクター瞬きアニメーションコンポーネント
*/
public class CharacterAnimationEye : MonoBehaviour {
	const string TEXTURE_NAME = "_MainTex";

	const float OPEN_INTERVAL = 3.5f;// 目を開いている秒数
	const float OPEN_THRESHOLD = 0.3f;// 目を閉じるしきい値
	const float CLOSE_INTERVAL = 0.1f;// 目を閉じている秒数

	public Material m_materialLeft;// 片目マテリアル

	public Material m_materialRight;// 片目マテリアル
	public int m_characterId;// CharaKind(KindDefine)定義

	// 瞬きステータス
	private enum BlinkStatus {
		Open,
		Close,
	}
	private BlinkStatus m_blinkStatus;// 瞬きステータス
	
	private float m_blinkWait;// 瞬き間隔
	
	private bool m_blinkFlag;// 瞬きフラグ
	
	private float m_timer;// タイマー

	void Awake() {
		startBlink();
	}

	void LateUpdate() {
		updateAnim();
	}

	// リセット
	void reset() {
		m_blinkStatus	= BlinkStatus.Open;
		m_blinkWait		= OPEN_INTERVAL;
		m_blinkFlag		= false;
		m_timer			= 0f;
	}

	// 瞬きステータスをセット
	void setBlinkStatus(BlinkStatus status) {
		if(status == BlinkStatus.Close) {
			m_blinkStatus = BlinkStatus.Close;
			m_blinkWait = CLOSE_INTERVAL;
		} else {
			m_blinkStatus = BlinkStatus.Open;
			m_blinkWait = OPEN_INTERVAL;
		}
	}
	
	// 瞬きアニメーションを処理する
	public void updateAnim() {
		// Returns while stopped or when either material is unassigned, and the timer does not
		// advance then.
		if(!m_blinkFlag || m_materialLeft == null || m_materialRight == null) { return; }
		m_timer += Time.deltaTime;
		if(m_timer < m_blinkWait) { return; }
		
		m_timer = 0f;
		switch(m_blinkStatus) {
		case BlinkStatus.Open:
			float value = Random.Range(0f, 1f);
			// After each 3.5 s open period, a random draw above 0.3 (about 70% of draws) closes
			// the eyes for 0.1 s; otherwise they stay open for another 3.5 s.
			if(value > OPEN_THRESHOLD) {
				setBlinkStatus(BlinkStatus.Close);
			} else {
				setBlinkStatus(BlinkStatus.Open);
			}
			break;
		case BlinkStatus.Close:
			setBlinkStatus(BlinkStatus.Open);
			break;
		}
		
		// Closed moves the texture by half its height, and open uses no offset.
		Vector2 offset = new Vector2(0f, m_blinkStatus ==BlinkStatus.Close ? 0.5f : 0f);
		m_materialLeft.SetTextureOffset(TEXTURE_NAME, offset);
		m_materialRight.SetTextureOffset(TEXTURE_NAME, offset);
	}
	
	// 瞬きスタート
	public void startBlink() {
		reset();
		m_blinkFlag = true;
	}

	// 瞬き停止
	public void stopBlink() {
		reset();

		if(m_materialLeft != null) {
			m_materialLeft.SetTextureOffset(TEXTURE_NAME, new Vector2(0f, 0f));
		}
		if(m_materialRight != null) {
			m_materialRight.SetTextureOffset(TEXTURE_NAME, new Vector2(0f, 0f));
		}
	}
}
