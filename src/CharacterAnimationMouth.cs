/*
 * Animates talking by toggling one material's horizontal texture offset between 0 and 0.5 at a
 * fixed interval for a set duration. startSpeak arms the timers and LateUpdate advances them. Once
 * the duration is exceeded, stopSpeak resets everything and zeroes the offset.
 */
using UnityEngine;

/*
	キャラクターしゃべりアニメーションコンポーネント
*/
public class CharacterAnimationMouth : MonoBehaviour {
	const string TEXTURE_NAME = "_MainTex";

	public Material m_material;// マテリアル

	public int m_characterId;// CharaKind(KindDefine)定義

	// しゃべりステータス
	private enum SpeakStatus {
		Open,
		Close,
	}
	private SpeakStatus m_speakStatus;// しゃべりステータス	
	private bool m_speakFlag;// しゃべりフラグ	
	
	// しゃべり間隔タイマー
	private float m_speakTimer;
	
	// しゃべり間隔
	private float m_speakWait;
	
	// しゃべり継続タイマー
	private float m_timer;
	
	// しゃべり継続時間
	private float m_durationTime;

	void Awake() {
		reset();
	}

	void LateUpdate() {
		updateSpeak();
	}

	// しゃべりアニメーションを処理する
	void updateSpeak() {
		if(m_material == null || !m_speakFlag) { return; }

		m_timer += Time.deltaTime;
		// The duration is checked before any toggle, so the frame that passes it only stops.
		if(m_timer > m_durationTime) {
			stopSpeak();
			return;
		}

		m_speakTimer += Time.deltaTime;
		if(m_speakTimer < m_speakWait) { return; }
		
		m_speakTimer = 0f;
		// Starting from Open, the first toggle after speed seconds closes the mouth; for example,
		// duration 1 and speed 0.1 give about ten toggles.
		m_speakStatus = m_speakStatus == SpeakStatus.Open ? SpeakStatus.Close : SpeakStatus.Open;
		
		Vector2 offset = new Vector2(m_speakStatus ==SpeakStatus.Close ? 0.5f : 0f, 0f);
		m_material.SetTextureOffset(TEXTURE_NAME, offset);
	}
	
	// リセット
	void reset() {
		m_speakStatus	= SpeakStatus.Open;
		m_speakFlag		= false;
		m_speakTimer	= 0f;
		m_speakWait		= 0f;
		m_timer			= 0f;
		m_durationTime	= 0f;
	}
	
	// しゃべりスタート
	public void startSpeak(float durationTime, float speed) {
		m_speakStatus	= SpeakStatus.Open;
		m_speakFlag		= true;
		m_speakTimer	= 0f;
		m_speakWait		= speed;
		m_timer			= 0f;
		m_durationTime	= durationTime;
	}
	
	// しゃべり停止
	public void stopSpeak() {
		reset();
		if(m_material != null) {
			m_material.SetTextureOffset(TEXTURE_NAME, new Vector2(0f, 0f));
		}
	}
}
