/*
 * Steps the camera distance through five preset values on each tap, and resets the view on another
 * tap. Each change shows the selected step as a sprite, which fades out after a delay. CheckInit
 * fetches the game data and control data from an instance manager on first use and registers this
 * object for touch checks. After either tap, touchCheck reports true for the next two frames. On
 * its first frame, the index is matched to the preset nearest the current camera distance, and
 * each zoom change or reset is written to the user action log.
 */
using UnityEngine;

//  カメラの切り替え処理
//
public class CameraSwitch : MonoBehaviour, zalbeRo.ITouchCheckMessage {

	//------------ private --------------

	GameObject		m_arrow;

	/// <summary>
	/// Also acts as the init flag: it stays null until CheckInit finds the game data, and each
	/// public method retries the lookup while it is null.
	/// </summary>
	misaRex.GameDataSet				m_iGDS;
	zalbeRo.PlayerControlData			m_pcd;
	gameMainParts.MyCharacterController	m_mcc;

	/// <summary>
	/// Index into zoomList: 0 selects 600 and 4 selects 116.
	/// </summary>
	int				m_zoomRate;
	/// <summary>
	/// Number of frames touchCheck still reports true; taps set it to 2 and Update counts it down
	/// to 0.
	/// </summary>
	int				m_waitTouchCheck;

	float[]			zoomList = new float[] {600.0f, 438.66666f, 358.0f, 237f, 116.0f};
	/// <summary>
	/// Seconds left before the indicator starts fading; 0 means no fade is pending.
	/// </summary>
	float			m_zoomDisplayTime;

	bool			m_isFirst = true;

	const float		ZOOM_DISPLAY_TIME = 1.0f;

	//------------ public  --------------

	[SerializeField] private Transform	m_transZoomRate;


	//----------------------- MonoBehaviour -----------------------

	// Use this for initialization
	void Start () {
		CheckInit();
		m_waitTouchCheck = 0;
		m_zoomDisplayTime = ZOOM_DISPLAY_TIME;
	}
	
	// Update is called once per frame
	void Update () {
		// Runs only on the first frame: it matches the index to the live camera distance, then
		// shows the indicator, which also adds one log entry.
		if (m_isFirst) {
			AdjustZoomRate();
			UpdateZoomRate();
			m_isFirst = false;
		}

		if (m_waitTouchCheck > 0) {
			m_waitTouchCheck--;
		}

		if (m_zoomDisplayTime > 0.0f) {
			m_zoomDisplayTime -= Time.deltaTime;
			// Clamping to 0 makes the fade below start once; the parent then fades to alpha 0 over
			// ZOOM_DISPLAY_TIME.
			if (m_zoomDisplayTime <= 0.0f) {
				m_zoomDisplayTime = 0.0f;
				if (m_transZoomRate != null && m_transZoomRate.parent != null) {
					TweenAlpha.Begin(m_transZoomRate.parent.gameObject, ZOOM_DISPLAY_TIME, 0);
				}
			}
		}
	}


	//----------------------- public Method -----------------------

	// Property
	public int ZoomRate {
		get { return m_zoomRate; }
	}

	// 指定された処理の時、ちょっと時間を空けてタッチをキャンセルするか?
	public bool touchCheck() {
		// After a tap this is true during the next two Update calls, and false once
		// m_waitTouchCheck reaches 0.
		return m_waitTouchCheck > 0;
	}

	//--------------- private Method -------------

	// 初期化処理
	bool CheckInit() {
		// Registration happens only on the first successful lookup; a failed lookup returns false,
		// so callers return early and try again next time.
		if (m_iGDS == null) {
			misaRex.InstanceManager p_im = misaRex.InstanceManager.getInstance();
			m_iGDS = (misaRex.GameDataSet)p_im.getInstance(misaRex.INSTANCEID.GAMEDATASET);
			if (m_iGDS != null) {
				m_mcc = (gameMainParts.MyCharacterController)p_im.getInstance(misaRex.INSTANCEID.GAMEMODE_GAMEMAIN_MYCHARACTERMOVE);
				m_pcd = m_mcc.controlData;
				m_pcd.addTouchCheckMessage(this);
				return true;
			} else {
				return false;
			}
		}
		return true;
	}

	// クリック
	public void TapSwitch() {
		if (!CheckInit()) {
			return;
		}
		// Passing true measures from the stored default distance rather than the live one, so
		// stepping continues from the last preset even if the camera has moved.
		AdjustZoomRate(true);

		m_zoomRate++;
		// Wraps around: from index 4 the next tap goes to 0, the farthest preset.
		if (m_zoomRate > zoomList.Length - 1) {
			m_zoomRate = 0;
		}

		m_pcd.cameraData.SetRotateXCamera(30, false); // ズームしたら見下げるのをリセット
		m_iGDS.m_myCameraCfgBack.m_defaultDistance		= zoomList[m_zoomRate];
		m_iGDS.m_myCameraCfgBack.m_defaultDistanceAim	= zoomList[m_zoomRate];
		m_iGDS.m_myCameraCfgBack.m_defaultDistanceCfg	= zoomList[m_zoomRate];
		// All three default fields get the same preset, which is then applied immediately.
		m_pcd.onZoomImmediate(m_iGDS.m_myCameraCfgBack.m_defaultDistance);
		m_waitTouchCheck = 2;

		UpdateZoomRate();
	}

	// ズーム率の変更を反映させる
	public void UpdateZoomRate() {
		if (m_transZoomRate != null) {
			UISprite zoomRateText = m_transZoomRate.gameObject.GetComponent<UISprite>();
			if (zoomRateText != null) {
				// The sprite names run "1" to "5" for indices 0 to 4.
				zoomRateText.spriteName = (m_zoomRate + 1).ToString();
				TweenAlpha.Begin(m_transZoomRate.parent.gameObject, 0, 1); //まずは見せる
				// Restarting the countdown keeps the indicator visible while the taps continue.
				m_zoomDisplayTime = ZOOM_DISPLAY_TIME;
			}
		}

		// ログを取っておく
		misaRex.GameDataSet p_gameDataSet = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET);
		if (p_gameDataSet != null) {
			// ズームボタン
			p_gameDataSet.m_userActionLog.addUserActionLog(misaRex.UserActionLog.ActionType.EASY_LOUPE_BTN, m_zoomRate, 0, 0, "loupe zoom");
		}
	}

	// ズーム率を調整する
	public void AdjustZoomRate() {
		AdjustZoomRate(false);
	}

	// ズーム率を調整する(引数でfixedRateを指定すれば、例えフリックしていても、ズームする前の状態を反映して計算する)
	public void AdjustZoomRate(bool fixedRate) {
		if (m_iGDS == null) {
			CheckInit();
		}
		if (m_iGDS != null) {
			float curLen;
			if (fixedRate) {
				// defaultが指定されていたらそのdefaultを採用
				curLen = m_iGDS.m_myCameraCfgBack.m_defaultDistance;
			} else {
				// 現在の位置を採用
				curLen = m_pcd.cameraData.GetDistance();
			}
			// Example: a distance of 400 gives differences 200, 38.67, 42, 163 and 284, so index 1
			// is chosen.
			float[] tmp = new float[zoomList.Length];
			for (int i = 0; i < zoomList.Length; i++) {
				tmp[i] = Mathf.Abs(curLen - zoomList[i]);
			}
			m_zoomRate = 0;
			for (int i = 1; i < zoomList.Length; i++) {
				// The strict comparison keeps the lower index when two presets are equally close.
				if (tmp[m_zoomRate] > tmp[i]) {
					m_zoomRate = i;
				}
			}
		}
	}

	// クリック:目線のリセット
	public void TapResetCamera() {
		if (!CheckInit()) {
			return;
		}
		m_pcd.ResetCameraSwitch();
		m_waitTouchCheck = 2;

		// ログを取っておく
		misaRex.GameDataSet p_gameDataSet = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET);
		if (p_gameDataSet != null) {
			// リセットボタン
			p_gameDataSet.m_userActionLog.addUserActionLog(misaRex.UserActionLog.ActionType.EASY_CAMERA_BTN, 0, 0, 0, "reset");
		}
	}
}
