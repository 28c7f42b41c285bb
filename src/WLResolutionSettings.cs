/*
 * Keeps a per-frame picture of the screen's orientation and size and turns it into a virtual
 * resolution and scale factors for a portrait or landscape layout. Start waits until the platform
 * reports a usable orientation, applies the rotate option, takes snapshots of the screen and
 * notifies listeners; after that, Update either follows rotation or holds the layout while a
 * freeze delegate reports true. Changing the rotate option first forces a fixed orientation that
 * matches the device, then waits a counted number of frames before enabling auto-rotation flags.
 * The requested orientation, the auto-rotate flags and the rotate option are kept in static
 * fields, so the next instance picks them up.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 解像度設定.
/// 解像度設定については ResolutionReference.txt を参照のこと.
/// </summary>
[ExecuteInEditMode]
public class WLResolutionSettings : MonoBehaviour
{
	/// <summary>
	/// 向き変更通知デリゲート.
	/// </summary>
	public delegate void ChangedScreenOrientation();
	/// <summary>
	/// 画面回転固定チェックデリゲート.
	/// </summary>
	public delegate bool CheckRotateFreezeDelegate();
	/// <summary>
	/// 向きチェック結果デリゲート.
	/// </summary>
	/// <param name="orientation">向いている方向.</param>
	public delegate void CheckedOrientationDelegate( ScreenOrientation orientation );

	/// <summary>
	/// 設定読み込みデリゲート.
	/// </summary>
	public delegate void LoadConfigDelegate( WLResolutionSettings resoSetting );

	/// <summary>
	/// Serialized layout parameters: one virtual resolution and main scale per layout, plus a
	/// reference DPI that ScreenDpiRate divides by.
	/// </summary>
	[System.Serializable]
	public class Config
	{
		public float m_portraitMainScale = 1.0f;
		public float m_landscapeMainScale = 0.85f;
		public int m_portaiteResoWidth = 480;
		public int m_portaiteResoHeight = 800;
		public int m_landscapeResoWidth = 800;
		public int m_landscapeResoHeight = 480;
		/// <summary>
		/// Reference DPI; ScreenDpi may overwrite it with the measured value when the two differ by
		/// less than 0.0001.
		/// </summary>
		public float m_screenDpiOrg = 235.3703f;
	}

	// スケール設定.
	[SerializeField]
	private float	m_mainScale = 1.0f;
	/// <summary>
	/// Smaller of the two screen-to-virtual-resolution ratios, recomputed by InitScale and
	/// OnChangedOrientaion.
	/// </summary>
	[SerializeField]
	private float	m_resoScale = 1.0f;
	/// <summary>
	/// A negative value means "not yet computed": ScreenDpiRate fills it on first read and caches
	/// it. A non-negative value that was serialized is returned as it is.
	/// </summary>
	[SerializeField]
	private float   m_screenDpiRate = -1.0f;
	/// <summary>
	/// Cached result of ScreenDpi, computed lazily; -1 means not read yet.
	/// </summary>
	[SerializeField]
	private float   m_screenDpi = -1.0f;

	[SerializeField]
	private Config				m_config = new Config();

	// _ScreenOrientation.
	[SerializeField]
	private ScreenOrientation	m_screenOrientation = ScreenOrientation.LandscapeLeft;
	/// <summary>
	/// Device orientation from the last Update; on desktop it is derived from the aspect ratio by
	/// getDeviceOrientation.
	/// </summary>
	[SerializeField]
	private DeviceOrientation	m_deviceOrientation = DeviceOrientation.LandscapeLeft;

	/// <summary>
	/// Which orientations the game allows; Unknown is used only by the static copy, to mean that no
	/// instance has chosen an option yet.
	/// </summary>
	public enum RotateOption
	{
		Unknown = -1,
		Portrait = 0,
		Landscape,
		AutoRotate,
	}

	[SerializeField]
	private RotateOption		m_rotateOption = RotateOption.Landscape;

	/// <summary>
	/// Caches the last requested orientation and auto-rotate flags, so Screen is written only when
	/// a value actually changes.
	/// </summary>
	[SerializeField]
	private ScreenRotationSetting	m_screenRotateSetting = new ScreenRotationSetting();

	/// <summary>
	/// The orientation and size the layout was last computed for; OnChangedOrientaion writes it.
	/// </summary>
	[SerializeField]
	private ScreenRecord		m_nowScreen;
	/// <summary>
	/// The raw screen state last seen by CheckScreenSize, compared each frame to detect a rotation
	/// or resize.
	/// </summary>
	[SerializeField]
	private ScreenRecord		m_checkScreen;
	private bool				m_changedScreenEvent = false;
	/// <summary>
	/// Set by the rotateOption setter and cleared by AutoRotationSetting, so a new option is
	/// applied on the next Update or later in Start.
	/// </summary>
	private bool				m_updateRotateOption = false;

	/// <summary>
	/// Fallback orientation when the platform reports Unknown, and the axis that
	/// AdjustFreezingOrientation uses under AutoRotate.
	/// </summary>
	private static ScreenOrientation	m_startOrientation = ScreenOrientation.LandscapeLeft;
	/// <summary>
	/// Number of frames Start yields before reading orientation, used only while the static rotate
	/// option is still Unknown, i.e. for the first instance.
	/// </summary>
	public int m_startWaitCount = 0;
	/// <summary>
	/// Survives instance destruction; a later instance's Start adopts it instead of its own
	/// serialized option and skips the wait frames.
	/// </summary>
	private static RotateOption	m_staticRotateOption = RotateOption.Unknown;
	/// <summary>
	/// Called once at the end of Start's setup; it may change rotateOption, and Start then
	/// reapplies it.
	/// </summary>
	public static LoadConfigDelegate	m_loadStartConfing = null;

	private int m_virtualScreenWidth = 800;
	private int m_virtualScreenHeight = 480;

	/// <summary>
	/// Frames left before AutoRotationSetting is retried after forcing a fixed orientation; Update
	/// decrements it and retries when it reaches zero.
	/// </summary>
	private int m_delayAutoRotateSettingCount = 0;
	private bool m_freezeRotated = false;
	/// <summary>
	/// True while the frozen axis restriction is applied, so FreezeRotateSetting changes the flags
	/// only once on entering the freeze and once on leaving it.
	/// </summary>
	private bool m_freezeSetting = false;

	/// <summary>
	/// Set by AdjustAutoRotate while a forced rotation is pending, and cleared at the end of
	/// AutoRotationSetting, to stop repeated forcing.
	/// </summary>
	private bool m_rotating = false;
	private bool m_syncDirectRotationSetting = false;

	private bool m_started = false;

	/// <summary>
	/// Static multicast; every instance asks it each frame whether rotation must be held.
	/// </summary>
	public static CheckRotateFreezeDelegate m_checkRotateFreeze = null;

	public static CheckedOrientationDelegate	m_checkedOrientation = null;

	/// <summary>
	/// Static; fires after every layout recompute in OnChangedOrientaion, including the one at
	/// start.
	/// </summary>
	public static ChangedScreenOrientation	m_changedScreenOrientation = null;

	//----------------------------
	public float MainScale {
		get {
			return m_mainScale;
		}
	}

	public float ResoScale {
		get {
			return m_resoScale;
		}
	}

	/// <summary>
	/// Ratio of the measured DPI to the reference DPI, computed once. For example, a device
	/// reporting 326 gives 326 / 235.3703 ≈ 1.385. Equal values, including a 0 DPI replaced by the
	/// reference, give exactly 1.
	/// </summary>
	public float ScreenDpiRate {
		get {
			if (m_screenDpiRate < 0.0f) {
				float nowDpi = ScreenDpi;
				float orgDpi = ScreenDpiOrg;
				m_screenDpiRate = nowDpi / orgDpi;
				if (m_screenDpi == 0.0f) {
					m_screenDpiRate = 1.0f;
				} else if (nowDpi == orgDpi) {
					m_screenDpiRate = 1.0f;
				}
			}
			return m_screenDpiRate;
		}
	}

	/// <summary>
	/// Reads Screen.dpi once. A 0 reading is replaced by the reference DPI. A reading within
	/// ±0.0001 of the reference becomes the new reference, so ScreenDpiRate sees the two as equal
	/// and returns 1.
	/// </summary>
	public float ScreenDpi {
		get {
			if (m_screenDpi < 0.0f) {
				m_screenDpi = Screen.dpi;
				if (m_screenDpi == 0.0f) {
					m_screenDpi = m_config.m_screenDpiOrg;
				} else if (m_screenDpi > m_config.m_screenDpiOrg - 0.0001f && m_screenDpi < m_config.m_screenDpiOrg + 0.0001f) {
					// ほとんど誤差を無視して元のDPI値としておく.
					m_config.m_screenDpiOrg = m_screenDpi;
				}
			}
			return m_screenDpi;
		}
	}

	public float ScreenDpiOrg {
		get {
			return m_config.m_screenDpiOrg;
		}
	}

	public enum ScaleType
	{
        LOCAL,
        MAIN_SCALE,
        RESO_SCALE,
	}

	/// <summary>
	/// LOCAL and any value outside the enum give 1, so callers can multiply by the result without a
	/// special case.
	/// </summary>
	public float GetScale( ScaleType scaleType )
	{
        switch (scaleType)
        {
		case ScaleType.LOCAL:
			return 1.0f;
		case ScaleType.MAIN_SCALE:
			return	MainScale;
		case ScaleType.RESO_SCALE:
			return ResoScale;
		default:
			return 1.0f;
		}
	}

	public static ScreenOrientation	StartOrientation {
		get {
			return	m_startOrientation;
		}

	}

	/// <summary>
	/// Orientation of the current layout, not the live Screen value; it lags Screen until a change
	/// is detected.
	/// </summary>
	public ScreenOrientation NowOrientation {
		get {
			return	m_nowScreen.orientation;
		}
	}

	/// <summary>
	/// On iOS and Android this reads and writes Screen.orientation directly. Elsewhere it only
	/// keeps a field, and setting AutoRotation resolves it from the aspect: 1280x720 becomes
	/// LandscapeLeft, 720x1280 becomes Portrait.
	/// </summary>
	public ScreenOrientation screenOrientation {
		get {
			if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
				return Screen.orientation;
			}
			return m_screenOrientation;
		}
		set {
			if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android ) {
				Screen.orientation = value;
			} else {
				if (value != ScreenOrientation.AutoRotation) {
					m_screenOrientation = value;
				} else {
					if (Screen.width > Screen.height) {
						m_screenOrientation = ScreenOrientation.LandscapeLeft;
					} else {
						m_screenOrientation = ScreenOrientation.Portrait;
					}
				}
			}
		}
	}

	public RotateOption rotateOption {
		get {
			return	m_rotateOption;
		}
		// Also writes the static copy so later instances inherit the option, and raises the update
		// flag so that Update (or Start) calls AutoRotationSetting on the next pass.
		set {
			m_rotateOption = value;
			m_staticRotateOption = value;
			m_updateRotateOption = true;
		}
	}

	/// <summary>
	/// True while a forced fixed orientation is waiting for the frame count before auto-rotation is
	/// enabled again.
	/// </summary>
	public bool isDelayAutoRotateSetting {
		get {
			return	m_delayAutoRotateSettingCount > 0;
		}
	}

	public int NowScreenWidth {
		get {
			return m_nowScreen.width;
		}
	}

	public int NowScreenHeight {
		get {
			return m_nowScreen.height;
		}
	}

	public int NowVirtualScreenWidth {
		get {
			return m_virtualScreenWidth;
		}
	}

	public int NowVirtualScreenHeight {
		get {
			return m_virtualScreenHeight;
		}
	}

	public bool started {
		get {
			return	m_started;
		}
	}
	//----------------------------
	/// <summary>
	/// デバイスの向きを取得.
	/// </summary>
	/// <returns>The device orientation.</returns>
	private DeviceOrientation getDeviceOrientation()
	{
		// On iOS and Android the sensor value is returned as is, including FaceUp, FaceDown and
		// Unknown.
		DeviceOrientation deviceOrientation = Input.deviceOrientation;
		if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android) {
			// スマートデバイス以外では画面サイズから向きを決める.
			if (Screen.width > Screen.height) {
				deviceOrientation = DeviceOrientation.LandscapeLeft;
			} else {
				deviceOrientation = DeviceOrientation.Portrait;
			}
		}
		return	deviceOrientation;
	}

	void OnDestroy()
	{
		// Saves the requested orientation and flags to the static copy, so the next instance's
		// Start restores them instead of starting from the defaults.
		m_static_screenRotateSetting.CopyFrom( m_screenRotateSetting );
	}

	/// <summary>
	/// AdjustAutoRotate.
	/// </summary>
	private void AdjustAutoRotate()
	{
		/* UnityEngineのバグ： autorotateを設定すると、orientationも設定されてしまう回避策として、autorotateを設定しても向きが自動で変更されない向きにしても更に向きを設定する
		 * すると、さらに回転することがある。
		 * 対処として回転している間は、回転が終わるまで待つ.
		 */
		// AdjustAutoRotateを判定する条件：autorotateを行う設定になっていて、要求中の向きがautorotateになっていない場合.
		if (!m_rotating && m_rotateOption == RotateOption.AutoRotate && !m_screenRotateSetting.IsAutoRotate()) {
			// フレームから向きを取得しているので、Unityの処理結果が反映されるのに余裕をもって2フレーム(m_delayAutoRotateSettingCount)、待つ
			// m_delayAutoRotateSettingCountが０なら、２フレーム回転を設定して待たせる.
			if (m_delayAutoRotateSettingCount == 0) {
				// Runs only when no forced rotation is pending. AutoRotationSetting may force the
				// orientation that matches the device and set the counter to 2.
				belmelin.Utilwl3d.log( 2, "reqOri:" + m_screenRotateSetting.GetRequestOrientation() );
				AutoRotationSetting( m_rotateOption );
			}
			// A positive counter means a forced rotation is in progress; m_rotating blocks this
			// method until AutoRotationSetting runs again and clears it.
			if (m_delayAutoRotateSettingCount > 0) {
				m_rotating = true;
			}
		}
	}

	/// <summary>
	/// Checks the screen size.
	/// </summary>
	private bool CheckScreenSizeChanged()
	{
		// iOS: any known Screen.orientation that differs from the stored one counts as a change
		// and is adopted at once; without one, auto-rotation is re-checked.
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			if (Screen.orientation != ScreenOrientation.Unknown && Screen.orientation != m_screenOrientation) {
				m_screenOrientation = Screen.orientation;
				return true;
			}
			AdjustAutoRotate();
		} else if (Application.platform == RuntimePlatform.Android) {
			// Android: a size change always counts. With the same size, a new orientation counts
			// only when the aspect agrees with it; for example, Portrait with 720x1280 returns
			// true, but Portrait while still 1280x720 waits.
			if (Screen.width != m_checkScreen.width || Screen.height != m_checkScreen.height) {
				if (Screen.orientation != ScreenOrientation.Unknown && Screen.orientation != m_screenOrientation) {
					m_screenOrientation = Screen.orientation;
				}
				return true;
			} else {
				// サイズが同一でも向きが不正だったら回転する.
				if (Screen.orientation != m_checkScreen.orientation) {
					switch (Screen.orientation) {
					case ScreenOrientation.PortraitUpsideDown:
					case ScreenOrientation.Portrait:
						if (Screen.width < Screen.height) {
							return true;
						}
						break;
					case ScreenOrientation.LandscapeLeft:
					case ScreenOrientation.LandscapeRight:
						if (Screen.width > Screen.height) {
							return true;
						}
						break;
					default:	// ここに来ないはず.
						break;
					}
				}
			}
			AdjustAutoRotate();
		} else {
			// Desktop and editor: the device orientation is mapped to a screen orientation.
			// FaceUp, FaceDown and Unknown keep the current layout orientation, falling back to
			// the start orientation if that is Unknown as well.
			ScreenOrientation checkOr = m_nowScreen.orientation;
			switch (m_deviceOrientation) {
			case DeviceOrientation.LandscapeLeft:
				checkOr = ScreenOrientation.LandscapeLeft;
				break;
			case DeviceOrientation.LandscapeRight:
				checkOr = ScreenOrientation.LandscapeRight;
				break;
			case DeviceOrientation.Portrait:
				checkOr = ScreenOrientation.Portrait;
				break;
			case DeviceOrientation.PortraitUpsideDown:
				checkOr = ScreenOrientation.PortraitUpsideDown;
				break;
			case DeviceOrientation.FaceUp:
			case DeviceOrientation.FaceDown:
			case DeviceOrientation.Unknown:
			default:
				if (checkOr == ScreenOrientation.Unknown) {
					checkOr = m_startOrientation;
				}
				break;
			}
		
			// Stores the derived orientation before comparing, so screenOrientation and later
			// snapshots reflect it.
			if (checkOr != m_screenOrientation) {
				updateScreenOrientation(checkOr);
			}
			if (checkOr != m_nowScreen.orientation) {
				return true;
			}
			// デバイスの向きで回転しなければ、Screenの回転する.
			if (Screen.width != m_checkScreen.width || Screen.height != m_checkScreen.height) {
				// 画面サイズが変化した場合、スクリーンの回転.
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// 画面サイズ変化のチェック.
	/// </summary>
	private void CheckScreenSize()
	{
		// After a detected change, the new screen state is recorded first, so the same change is
		// not seen again on the next frame. Then the rotate option is reapplied and the layout and
		// listeners are updated.
		bool bChanged = CheckScreenSizeChanged();
		if (bChanged) {
			m_checkScreen.SetFromScreen( this );
			m_changedScreenEvent = true;
			AutoRotationSetting( m_rotateOption );
			OnChangedOrientaion( screenOrientation, Screen.width, Screen.height );
        }
	}

	// Use this for initialization
	IEnumerator Start()
	{
		// Desktop has no reliable Screen.orientation, so the first orientation comes from the
		// aspect ratio.
		if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android) {
			if (Screen.width > Screen.height) {
				m_screenOrientation = ScreenOrientation.LandscapeLeft;
			} else {
				m_screenOrientation = ScreenOrientation.Portrait;
			}
		} else {
			m_screenOrientation = Screen.orientation;
		}

		wlInfoLog("WLResolutionSetting: start screen=" + screenOrientation + " device=" + Input.deviceOrientation);

		// Restores the requested orientation and the cached flags saved by a destroyed instance;
		// on first run these are the ScreenRotationSetting defaults.
		m_screenRotateSetting.CopyFrom( m_static_screenRotateSetting );
		if (m_staticRotateOption == RotateOption.Unknown) {
			// たまに最初のフレームで Input.deviceOrientation や Screen.orientation が
			// Unknown となっていることがあるので、起動時だけフレーム待つ。暫定対応.
			int waitCount = m_startWaitCount;
			while ((waitCount--) > 0) {
				yield return null;
			}
		}

		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
			// Blocks setup until the sensor reports something other than Unknown, so
			// getDeviceOrientation below has a real value.
			while (Input.deviceOrientation == DeviceOrientation.Unknown) {
				yield return null;
			}
		}

		if (Screen.orientation == ScreenOrientation.Unknown) {
			// Computes scales from the aspect ratio alone, so the values can be read while the
			// coroutine keeps yielding for a known orientation.
			InitScale();
			while ( Screen.orientation == ScreenOrientation.Unknown) {
				yield return null;
			}
		}

		wlInfoLog("WLResolutionSetting: start fix screen=" + screenOrientation + " device=" + Input.deviceOrientation + " size(" + Screen.width + ", " + Screen.height + ")");

		// A later instance takes the option chosen earlier; the first instance publishes its
		// serialized option instead, and applies it only if the setter was already called.
		if (m_staticRotateOption != RotateOption.Unknown) {
			m_rotateOption = m_staticRotateOption;
			AutoRotationSetting( m_rotateOption );
		} else {
			m_staticRotateOption = m_rotateOption;
			if (m_updateRotateOption) {
				AutoRotationSetting( m_rotateOption );
			}
		}

		m_deviceOrientation = getDeviceOrientation();
		// Both snapshots start equal to the live screen, so the first CheckScreenSize reports no
		// spurious change.
		m_nowScreen.SetFromScreen( this );
		m_checkScreen.SetFromScreen( this );

		OnChangedOrientaion( screenOrientation, Screen.width, Screen.height );

		// 起動時設定読み込み.
		if (m_loadStartConfing != null) {
			m_loadStartConfing( this );
			wlInfoLog("WLResolutionSetting: after loadStartConfig screen=" + screenOrientation + " device=" + Input.deviceOrientation + " size(" + Screen.width + ", " + Screen.height + ")");
		}

		// Re-applies the option if the start-config callback used the rotateOption setter.
		if (m_updateRotateOption) {
			AutoRotationSetting( m_rotateOption );
		}

		// When rotation starts frozen, mobile adopts the live orientation (or the start
		// orientation for Unknown). Desktop picks one within the allowed axis. In both cases the
		// flags are then restricted to the current axis.
		if (CheckRotateFreeze()) {
			if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
				wlInfoLog("WLResolutionSetting: start changedOrientation(Fz:Smartphone) " + Screen.orientation + " width=" + Screen.width + " height=" + Screen.height + " m_changedScreenOrientation=" + (m_changedScreenOrientation != null ? "ok" : "null") );
				m_screenOrientation = Screen.orientation;
				if (m_screenOrientation == ScreenOrientation.Unknown) {
					m_screenOrientation = m_startOrientation;
				}
				OnChangedOrientaion( m_screenOrientation, Screen.width, Screen.height );
			} else {
				wlInfoLog("WLResolutionSetting: start changedOrientation(Fz) " + Screen.orientation + " width=" + Screen.width + " height=" + Screen.height + " m_changedScreenOrientation=" + (m_changedScreenOrientation != null ? "ok" : "null") );
				m_screenOrientation = Screen.orientation;
				if (m_screenOrientation == ScreenOrientation.Unknown) {
					m_screenOrientation = m_startOrientation;
				}
				AdjustFreezingOrientation();
			}
			FreezeRotateSetting( true );
		} else {
			wlInfoLog("WLResolutionSetting: start changedOrientation() " + Screen.orientation + " width=" + Screen.width + " height=" + Screen.height + " m_changedScreenOrientation=" + (m_changedScreenOrientation != null ? "ok" : "null") + " deviceOri=" + m_deviceOrientation + " device(U)=" + Input.deviceOrientation );
			FreezeRotateSetting( false );
			CheckOrientaion();
		}

		// Update does nothing but logging until this is set, so rotation handling never runs
		// before the setup above has finished.
		m_started = true;
	}

	// Update is called once per frame
	void Update()
	{
		if (m_deviceOrientation != Input.deviceOrientation && Input.deviceOrientation != DeviceOrientation.Unknown) {
			wlInfoLog("device: " + m_deviceOrientation + " -> " + Input.deviceOrientation + " nowOrientation:" + m_nowScreen.orientation + " screen: " + Screen.orientation + " flags(" + Screen.autorotateToPortrait + "," + Screen.autorotateToPortraitUpsideDown + ", " + Screen.autorotateToLandscapeLeft + ", " + Screen.autorotateToLandscapeRight + ")");
		}
		// Refreshed every frame, including before start, so AdjustFreezingOrientation and
		// CheckScreenSizeChanged see the current device orientation.
		m_deviceOrientation = getDeviceOrientation();
		if (m_checkScreen.orientation != screenOrientation ) {
			wlInfoLog("screen: " + screenOrientation + " -> " + Screen.orientation + " nowOrientation:" + m_nowScreen.orientation + " device:" + Input.deviceOrientation + " rotateOption:" + m_rotateOption + " check(" + m_checkScreen.orientation + " " + m_checkScreen.width + " " + m_checkScreen.height + ")");
		}
		if (m_checkScreen.IsChangedSize()) {
			wlInfoLog("size: " + Screen.width + ", " + Screen.height + " Screen: " + Screen.orientation + " nowOrientation:" + m_nowScreen.orientation + " device:" + Input.deviceOrientation + " check(" + m_checkScreen.orientation + " " + m_checkScreen.width + " " + m_checkScreen.height + ")");
		}

		if (!m_started) {
			return;
		}

        // Counts down the delay set by a forced rotation; at zero, AutoRotationSetting runs again
        // and, if the orientation now matches, enables the auto-rotate flags. A pending option
        // change skips the wait.
        if (m_delayAutoRotateSettingCount > 0 || m_updateRotateOption)
        {
            // Unityで、回転方向を変更するとorientationとautorotationフラグが連動して回転してしまう回避策
            if ((m_delayAutoRotateSettingCount -= 1) == 0 || m_updateRotateOption) {
                AutoRotationSetting(m_rotateOption);
			}
		}
		// While frozen, mobile still follows any size or orientation change that the system makes,
		// so the layout matches what is on screen. Desktop re-picks an orientation every frame and
		// so notifies listeners every frame.
		if (CheckRotateFreeze()) {
			// 自転回転固定の中 -> 回転固定時は向きは動かないとして扱う.
			if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
				if (m_nowScreen.IsChangedSize() || m_nowScreen.IsChangedOrientation( screenOrientation )) {
					wlInfoLog("changedOrientation(Fz): " + m_screenOrientation + " -> " + Screen.orientation);
					m_screenOrientation = Screen.orientation;
					if (m_screenOrientation == ScreenOrientation.Unknown) {
						m_screenOrientation = m_startOrientation;
					}
					OnChangedOrientaion( m_screenOrientation, Screen.width, Screen.height );
				}
			} else {
				m_screenOrientation = Screen.orientation;
				if (m_screenOrientation == ScreenOrientation.Unknown) {
					m_screenOrientation = m_startOrientation;
				}
				AdjustFreezingOrientation();
			}
			FreezeRotateSetting( true );
		} else {
			FreezeRotateSetting( false );
			CheckOrientaion();
		}
	}

	/// <summary>
	/// On mobile, true when the live Screen orientation and aspect agree with both the device
	/// orientation and the rotate option. Example: device Portrait, option Landscape gives false
	/// until the device turns. Desktop is always true.
	/// </summary>
	public bool isRotateCompleted {
		get {
			if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
				switch (getDeviceOrientation()) {
				case DeviceOrientation.PortraitUpsideDown:
				case DeviceOrientation.Portrait:
					switch (m_rotateOption) {
					case RotateOption.Portrait:
					case RotateOption.AutoRotate:
						if (Screen.orientation == ScreenOrientation.Portrait || Screen.orientation == ScreenOrientation.PortraitUpsideDown) {
							if (Screen.width <= Screen.height) {
								return true;
							}
						}
						break;
					}
					break;
				case DeviceOrientation.LandscapeLeft:
				case DeviceOrientation.LandscapeRight:
					switch (m_rotateOption) {
					case RotateOption.Landscape:
					case RotateOption.AutoRotate:
						if (Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight) {
							if (Screen.width >= Screen.height) {
								return true;
							}
						}
						break;
					}
					break;
				// FaceUp, FaceDown and Unknown are judged by the option alone, with AutoRotate
				// expected to be landscape.
				default:
					switch (m_rotateOption) {
					case RotateOption.Portrait:
						if (Screen.orientation == ScreenOrientation.Portrait || Screen.orientation == ScreenOrientation.PortraitUpsideDown) {
							if (Screen.width <= Screen.height) {
								return true;
							}
						}
						break;
					case RotateOption.Landscape:
					case RotateOption.AutoRotate:
						if (Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight) {
							if (Screen.width >= Screen.height) {
								return true;
							}
						}
						break;
					}
					break;
				}
				return false;
			}
			return true;
		}
	}

	/// <summary>
	/// Entering a freeze limits auto-rotation to the axis of the current layout (both portrait or
	/// both landscape directions). Leaving it reapplies the rotate option; m_freezeSetting makes
	/// each transition happen once.
	/// </summary>
	private void FreezeRotateSetting( bool freeze )
	{
		if (freeze) {
			// 回転固定.
			if (!m_freezeSetting) {
				switch (m_nowScreen.orientation) {
				case ScreenOrientation.Portrait:
				case ScreenOrientation.PortraitUpsideDown:
					// Called directly rather than through AutoRotationSetting, because that method
					// returns early while frozen.
					m_screenRotateSetting.AutoRotatePortrait( this );
					break;
				case ScreenOrientation.LandscapeLeft:
				case ScreenOrientation.LandscapeRight:
					m_screenRotateSetting.AutoRotateLandscape( this );
					break;
				}
				m_freezeSetting = true;
			}
		} else {
			// 回転固定方向を戻す.
			if (m_freezeSetting) {
				m_freezeSetting = false;
				SyncAutoRotationSetting();
			}
		}
	}

	/// <summary>
	/// UnityEngineのバグに対する回避策簡易回転できるように状態を復元する.
	/// </summary>
	public void SyncAutoRotationSetting()
	{
		AutoRotationSetting( m_rotateOption );
	}

	/// <summary>
	/// 画面の向きを設定する.
	/// </summary>
	/// <param name='rotateOption'>
	/// 回転オプション.
	/// </param>
	private void AutoRotationSetting( RotateOption rotateOption )
	{
		// Clears the pending-option flag first, so a frozen early return does not leave it set;
		// the counter of 1 then drives the retry.
		m_updateRotateOption = false;
		DeviceOrientation deviceOrientation = getDeviceOrientation();
		if (CheckRotateFreeze()) {
			if (!m_freezeSetting) {
				wlInfoLog( "AutoRotationSetting: now rotate freezing: " + rotateOption );
			}
			// 回転中は連動処理復帰できるように遅延カウンタを１だけ再設定.
			m_delayAutoRotateSettingCount = 1;
			return;
		}
		wlInfoLog("AutoRotationSetting: " + rotateOption + " device=" + deviceOrientation);
		// Each option first makes sure Screen shows an orientation the device can accept. If not,
		// it forces that fixed orientation and sets a 2-frame delay; only when no force was needed
		// are the auto-rotation flags set. Example: option Landscape, device LandscapeRight,
		// Screen LandscapeLeft gives ForceLandscapeRight and a counter of 2; two Updates later it
		// runs again, finds a match and calls AutoRotateLandscape.
		switch (rotateOption) {
		case RotateOption.Portrait:
			m_delayAutoRotateSettingCount = 0;
			if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
				switch (deviceOrientation) {
				case DeviceOrientation.Portrait:
					if (Screen.orientation != ScreenOrientation.Portrait) {
						wlInfoLog("AutoRotationSetting: force Portrait device=" + deviceOrientation);
						m_screenRotateSetting.ForcePortrait( this );
						m_delayAutoRotateSettingCount = 2;
					}
					break;
				case DeviceOrientation.PortraitUpsideDown:
					if (Screen.orientation != ScreenOrientation.PortraitUpsideDown) {
						wlInfoLog("AutoRotationSetting: force PortraitUpsideDown device=" + deviceOrientation);
						m_screenRotateSetting.ForcePortraitUpsideDown( this );
						m_delayAutoRotateSettingCount = 2;
					}
					break;
				// Any device pose other than the two portrait ones accepts either portrait
				// direction, forcing Portrait only if the screen is landscape.
				default:
					if (Screen.orientation != ScreenOrientation.Portrait && Screen.orientation != ScreenOrientation.PortraitUpsideDown) {
						wlInfoLog("AutoRotationSetting: force Portrait(other) device=" + deviceOrientation);
						m_screenRotateSetting.ForcePortrait( this );
						m_delayAutoRotateSettingCount = 2;
					}
					break;
				}
			}
			// 遅延させなくて良い場合に設定.	
			if (m_delayAutoRotateSettingCount == 0) {
				wlInfoLog("AutoRotationSetting: autorotate setting " + rotateOption + " device=" + deviceOrientation);
				m_screenRotateSetting.AutoRotatePortrait( this );
			}
			break;
		case RotateOption.Landscape:
			m_delayAutoRotateSettingCount = 0;
			if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
				switch (deviceOrientation) {
				// Flat, unknown or portrait poses accept either landscape direction, forcing
				// LandscapeLeft only if the screen is portrait.
				default:  // Landscape以外 -> LandscapeLeft.
					if (Screen.orientation != ScreenOrientation.LandscapeLeft && Screen.orientation != ScreenOrientation.LandscapeRight) {
						wlInfoLog("AutoRotationSetting: force LandscapeLeft(other) device=" + deviceOrientation);
						m_screenRotateSetting.ForceLandscapeLeft( this );
						m_delayAutoRotateSettingCount = 2;
					}
					break;
				case DeviceOrientation.LandscapeLeft:
					if (Screen.orientation != ScreenOrientation.LandscapeLeft) {
						wlInfoLog("AutoRotationSetting: force LandscapeLeft device=" + deviceOrientation);
						m_screenRotateSetting.ForceLandscapeLeft( this );
						m_delayAutoRotateSettingCount = 2;
					}
					break;
				case DeviceOrientation.LandscapeRight:
					if (Screen.orientation != ScreenOrientation.LandscapeRight) {
						wlInfoLog("AutoRotationSetting: force LandscapeRight device=" + deviceOrientation);
						m_screenRotateSetting.ForceLandscapeRight( this );
						m_delayAutoRotateSettingCount = 2;
					}
					break;
				}
			}
			if (m_delayAutoRotateSettingCount == 0) {
				wlInfoLog("AutoRotationSetting: autorotate setting " + rotateOption + " device=" + deviceOrientation);
				m_screenRotateSetting.AutoRotateLandscape( this );
			}
			break;
		case RotateOption.AutoRotate:
			m_delayAutoRotateSettingCount = 0;
			if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
				// FaceUp, FaceDown and Unknown force nothing, so auto-rotation of all four
				// directions is enabled at once.
				switch (deviceOrientation) {
				case DeviceOrientation.Portrait:
					if (Screen.orientation != ScreenOrientation.Portrait) {
						wlInfoLog("AutoRotationSetting: force autorotation Portrait");
						m_screenRotateSetting.ForcePortrait( this );
						m_delayAutoRotateSettingCount = 2;
					}
					break;
				case DeviceOrientation.PortraitUpsideDown:
					if (Screen.orientation != ScreenOrientation.PortraitUpsideDown) {
						wlInfoLog("AutoRotationSetting: force autorotation PortraitUpsideDown");
						m_screenRotateSetting.ForcePortraitUpsideDown( this );
						m_delayAutoRotateSettingCount = 2;
					}
					break;
				case DeviceOrientation.LandscapeLeft:
					if (Screen.orientation != ScreenOrientation.LandscapeLeft) {
						wlInfoLog("AutoRotationSetting: force autorotation LandscapeLeft");
						m_screenRotateSetting.ForceLandscapeLeft( this );
						m_delayAutoRotateSettingCount = 2;
					}
					break;
				case DeviceOrientation.LandscapeRight:
					if (Screen.orientation != ScreenOrientation.LandscapeRight) {
						wlInfoLog("AutoRotationSetting: force autorotation LandscapeRight");
						m_screenRotateSetting.ForceLandscapeRight( this );
						m_delayAutoRotateSettingCount = 2;
					}
					break;
				}
			}
			if (m_delayAutoRotateSettingCount == 0) {
				wlInfoLog("AutoRotationSetting: autorotate setting " + rotateOption + " device=" + deviceOrientation);
				m_screenRotateSetting.AutoRotateAll( this );
			}
			break;
		}
        wlInfoLog("AutoRotationSetting: orientation=" + Screen.orientation + " " + Screen.width + ", " + Screen.height + " device=" + deviceOrientation + " delayAutoRotateSettingCount=" + m_delayAutoRotateSettingCount);
		// Clears the guard that AdjustAutoRotate set, allowing a later check to force again if
		// needed.
		m_rotating = false;
	}

	private void updateScreenOrientation( ScreenOrientation orientation )
	{
		// Mobile orientation is always read live from Screen, so the stored field is only
		// maintained on desktop.
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
			// Orientation値はシステム値から取得するため、フレーム単位で更新してはならない.
			return;
		}
		if (m_screenOrientation != orientation) {
			m_screenOrientation = orientation;
		}
	}

	/// <summary>
	/// 自転固定時の向きは継続するものとして回転固定の向きを探す.
	/// </summary>
	private void AdjustFreezingOrientation()
	{
		wlInfoLog("AdjustFreezingOrientation: orientation=" + Screen.orientation + " " + Screen.width + ", " + Screen.height + " device=" + getDeviceOrientation() );
		ScreenOrientation newOri = ScreenOrientation.Unknown;
		// Portrait and Landscape pick the device's direction within the allowed axis, defaulting
		// to Portrait or LandscapeLeft; AutoRotate keeps the axis of the start orientation.
		// Example: option Landscape with device LandscapeRight gives LandscapeRight; with device
		// Portrait it gives LandscapeLeft.
		switch (m_rotateOption) {
		case RotateOption.Portrait:
			if (m_deviceOrientation == DeviceOrientation.PortraitUpsideDown) {
				newOri = ScreenOrientation.PortraitUpsideDown;
			} else {
				newOri = ScreenOrientation.Portrait;
			}
			break;
		case RotateOption.Landscape:
			if (m_deviceOrientation == DeviceOrientation.LandscapeRight) {
				newOri = ScreenOrientation.LandscapeRight;
			} else {
				newOri = ScreenOrientation.LandscapeLeft;
			}
			
			break;
		default:
			if (m_startOrientation == ScreenOrientation.LandscapeLeft || m_startOrientation == ScreenOrientation.LandscapeRight) {
				if (m_deviceOrientation == DeviceOrientation.LandscapeRight) {
					newOri = ScreenOrientation.LandscapeRight;
				} else {
					newOri = ScreenOrientation.LandscapeLeft;
				}
			} else {
				if (m_deviceOrientation == DeviceOrientation.PortraitUpsideDown) {
					newOri = ScreenOrientation.PortraitUpsideDown;
				} else {
					newOri = ScreenOrientation.Portrait;
				}
			}
			break;
		}

		if (newOri != ScreenOrientation.Unknown) {
			updateScreenOrientation( newOri );
			OnChangedOrientaion( newOri, Screen.width, Screen.height );
		}
	}

	/// <summary>
	/// Check画面回転固定かどうか.
	/// </summary>
	/// <returns><c>true</c>, if rotate freeze was checked, <c>false</c> otherwise.</returns>
	bool CheckRotateFreeze()
	{
		// Each handler in the invocation list is called separately, because invoking a multicast
		// delegate directly returns only the last result. The first true stops the loop, so later
		// handlers are not called.
		if (m_checkRotateFreeze != null) {
			System.Delegate[] fdeles = m_checkRotateFreeze.GetInvocationList();
			foreach (CheckRotateFreezeDelegate fdele in fdeles) {
				if (fdele()) {
					m_freezeRotated = true;
					return	true;
				}
			}
		}
		return false;
	}
	/// <summary>
	/// 向きチェック(Update内で呼ぶ).
	/// </summary>
	void CheckOrientaion()
	{
		// The change detection and layout update must run before the checked event, so listeners
		// receive the orientation that was just applied.
		CheckScreenSize();
        OnCheckedOrientation();
	}
	/// <summary>
	/// 縦横の比率から、縦横画面タイプを決定し、解像度スケール等を決定する.
	/// 
	/// </summary>
	public void InitScale()
	{
		// A square screen counts as landscape. Example: 1080x1920 gives scaleX 1080/480 = 2.25 and
		// scaleY 1920/800 = 2.4, so the resolution scale is 2.25 and the main scale is 1.0.
		bool bTypePortrate = false;
        if (Screen.width < Screen.height) {
			bTypePortrate = true;
		}

		if (bTypePortrate ) {
			m_virtualScreenWidth = m_config.m_portaiteResoWidth;
			m_virtualScreenHeight = m_config.m_portaiteResoHeight;
			m_mainScale = m_config.m_portraitMainScale;
			float scaleX = (float)Screen.width / (float)m_config.m_portaiteResoWidth;
			float scaleY = (float)Screen.height / (float)m_config.m_portaiteResoHeight;
			m_resoScale = Mathf.Min(scaleX, scaleY);
		} else {
			m_virtualScreenWidth = m_config.m_landscapeResoWidth;
			m_virtualScreenHeight = m_config.m_landscapeResoHeight;
			m_mainScale = m_config.m_landscapeMainScale;
			float scaleX = (float)Screen.width / (float)m_config.m_landscapeResoWidth;
			float scaleY = (float)Screen.height / (float)m_config.m_landscapeResoHeight;
			m_resoScale = Mathf.Min( scaleX, scaleY );
		}
	}
	/// <summary>
	/// 対象メニューの向きを変更する.
	/// </summary>
	/// <param name="newOrientaion">New orientaion.</param>
	public void OnChangedOrientaion( ScreenOrientation newOrientaion, int screenW, int screenH)
	{
		if (!m_freezeSetting) {
			wlInfoLog("WLResolutionSettings.OnChangedOrientation: " + newOrientaion );
		}
		// The layout is computed from the passed size, not from Screen, so a caller may supply
		// values that differ from the live screen.
		m_nowScreen.Set( newOrientaion, screenW, screenH );

		// Example: LandscapeLeft at 1920x1080 gives 1920/800 = 2.4 and 1080/480 = 2.25, so the
		// resolution scale is 2.25 and the main scale is 0.85. Unknown or AutoRotation leave the
		// scales unchanged, but listeners are still notified.
		switch (m_nowScreen.orientation) {
		case ScreenOrientation.LandscapeLeft:
		case ScreenOrientation.LandscapeRight:
			// landscape用解像度.
			m_virtualScreenWidth = m_config.m_landscapeResoWidth;
			m_virtualScreenHeight = m_config.m_landscapeResoHeight;
			m_mainScale = m_config.m_landscapeMainScale;
			float scaleX = (float)m_nowScreen.width / (float)m_config.m_landscapeResoWidth;
			float scaleY = (float)m_nowScreen.height / (float)m_config.m_landscapeResoHeight;
			m_resoScale = Mathf.Min(scaleX, scaleY);
			break;
		case ScreenOrientation.Portrait:
		case ScreenOrientation.PortraitUpsideDown:
			// PORTRAIT用解像度.
			m_virtualScreenWidth = m_config.m_portaiteResoWidth;
			m_virtualScreenHeight = m_config.m_portaiteResoHeight;
			m_mainScale = m_config.m_portraitMainScale;
			float scaleX2 = (float)m_nowScreen.width / (float)m_config.m_portaiteResoWidth;
			float scaleY2 = (float)m_nowScreen.height / (float)m_config.m_portaiteResoHeight;
			m_resoScale = Mathf.Min(scaleX2, scaleY2);
			break;
		}

		if (m_changedScreenOrientation != null) {
			m_changedScreenOrientation();
		}
	}

	/// <summary>
	/// Raises the checked orientation event.
	/// </summary>
	void OnCheckedOrientation()
	{
		// Fires on every non-frozen Update with the current layout orientation, whether or not it
		// changed.
		if (m_checkedOrientation != null) {
			m_checkedOrientation( m_nowScreen.orientation );
		}
	}

	public void ChangeOrientation( ScreenOrientation newOrientation)
	{

	}

	public bool IsPortrait {
		get {
			// Any orientation that is not landscape, including Unknown, is treated as portrait.
			switch (m_nowScreen.orientation) {
			case ScreenOrientation.LandscapeLeft:
			case ScreenOrientation.LandscapeRight:
				return false;
            }
            return true;
        }
	}

	private void wlInfoLog( string text )
	{
	}

	/// <summary>
	/// Orientation and size at a moment in time, used both as the applied layout and as the last
	/// observed screen state.
	/// </summary>
	[System.Serializable]
	private class ScreenRecord
	{
		public ScreenOrientation orientation;
		public int width;
		public int height;

		public void Set( ScreenOrientation ori, int w, int h )
		{
			orientation = ori;
			width = w;
			height = h;
		}

		/// <summary>
		/// Reads orientation through the owner's property, so mobile stores the live Screen value
		/// and desktop stores the tracked field.
		/// </summary>
		public void SetFromScreen( WLResolutionSettings wlReso )
		{
			orientation = wlReso.screenOrientation;
			width = Screen.width;
			height = Screen.height;
		}

		public bool IsChangedSize()
		{
			if (width != Screen.width || height != Screen.height) {
				return true;
			}
			return false;
		}

		public bool IsChangedSize( int w, int h )
		{
			if (width != w || height != h) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// 向き状態が変化したかどうか.
		/// </summary>
		/// <returns><c>true</c>, if changed orientation was ised, <c>false</c> otherwise.</returns>
		/// <param name="ori">Ori.</param>
		public bool IsChangedOrientation( ScreenOrientation ori )
		{
			if (orientation != ori) {
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// Mirrors the values last written to Screen, so that repeated calls write nothing when the
	/// state is unchanged.
	/// </summary>
	[System.Serializable]
	private class ScreenRotationSetting
	{
		private ScreenOrientation	m_requestOrientation;

		// 向きの要求状態を保存する.
		public void CopyFrom( ScreenRotationSetting src)
		{
			m_requestOrientation = src.m_requestOrientation;
			m_autorotateToPortrait = src.m_autorotateToPortrait;
			m_autorotateToPortraitUpsideDown= src.m_autorotateToPortraitUpsideDown;
			m_autorotateToLandscapeRight = src.m_autorotateToLandscapeRight;
			m_autorotateToLandscapeLeft = src.m_autorotateToLandscapeLeft;
		}

		public bool IsAutoRotate()
		{
			return m_requestOrientation == ScreenOrientation.AutoRotation;
		}

		public ScreenOrientation GetRequestOrientation()
		{
			return m_requestOrientation;
		}

		public void SetRequestOrientation( WLResolutionSettings wlReso, ScreenOrientation orientation)
		{
			// Writes when either the cache or the live orientation differs, so an orientation
			// changed elsewhere is requested again.
			if (m_requestOrientation != orientation || wlReso.screenOrientation != orientation) {
				wlReso.screenOrientation = orientation;
				m_requestOrientation = orientation;
            }
        }

		public void SetAutoRotateToPortrait( bool enable )
		{
			// Screen is written only when the cached flag differs. With the defaults (portrait
			// false, landscape true), the first call that asks for those same values does not
			// write Screen.
			if (m_autorotateToPortrait != enable) {
				Screen.autorotateToPortrait = enable;
				m_autorotateToPortrait = enable;
			}
		}

		public void SetAutoRotateToPortraitUpsideDown( bool enable )
		{
			if (m_autorotateToPortraitUpsideDown != enable) {
				Screen.autorotateToPortraitUpsideDown = enable;
				m_autorotateToPortraitUpsideDown = enable;
			}
		}

		public void SetAutoRotateToLandscapeRight( bool enable )
		{
			if (m_autorotateToLandscapeRight != enable) {
				Screen.autorotateToLandscapeRight = enable;
				m_autorotateToLandscapeRight = enable;
			}
		}


		public void SetAutoRotateToLandscapeLeft( bool enable )
		{
			if (m_autorotateToLandscapeLeft != enable) {
				Screen.autorotateToLandscapeLeft = enable;
				m_autorotateToLandscapeLeft = enable;
			}
		}

		public void ForcePortrait( WLResolutionSettings wlReso )
		{
			SetRequestOrientation( wlReso, ScreenOrientation.Portrait );
		}

		public void ForcePortraitUpsideDown( WLResolutionSettings wlReso )
		{
			SetRequestOrientation( wlReso, ScreenOrientation.PortraitUpsideDown );
		}

		public void ForceLandscapeRight( WLResolutionSettings wlReso )
		{
			SetRequestOrientation( wlReso, ScreenOrientation.LandscapeRight );
		}

		public void ForceLandscapeLeft( WLResolutionSettings wlReso )
		{
			SetRequestOrientation( wlReso, ScreenOrientation.LandscapeLeft );
		}

		/// <summary>
		/// The orientation is set to AutoRotation before the flags, so the flags decide which
		/// directions the system may rotate to.
		/// </summary>
		public void AutoRotateAll( WLResolutionSettings wlReso )
		{
			SetRequestOrientation( wlReso, ScreenOrientation.AutoRotation );
			SetAutoRotateToPortrait( true );
			SetAutoRotateToPortraitUpsideDown( true );
			SetAutoRotateToLandscapeRight( true );
			SetAutoRotateToLandscapeLeft( true );
		}

		public void AutoRotatePortrait( WLResolutionSettings wlReso )
		{
			SetRequestOrientation( wlReso, ScreenOrientation.AutoRotation );
			SetAutoRotateToPortrait( true );
			SetAutoRotateToPortraitUpsideDown( true );
			SetAutoRotateToLandscapeRight( false );
			SetAutoRotateToLandscapeLeft( false );
		}

		public void AutoRotateLandscape( WLResolutionSettings wlReso )
		{
			SetRequestOrientation( wlReso, ScreenOrientation.AutoRotation );
			SetAutoRotateToPortrait( false );
			SetAutoRotateToPortraitUpsideDown( false );
			SetAutoRotateToLandscapeRight( true );
			SetAutoRotateToLandscapeLeft( true );
		}

		private bool m_autorotateToPortraitUpsideDown = false;
		private bool m_autorotateToPortrait = false;
		private bool m_autorotateToLandscapeRight = true;
		private bool m_autorotateToLandscapeLeft = true;
	}

	/// <summary>
	/// Shared across instances; OnDestroy writes it and Start reads it back.
	/// </summary>
	static private ScreenRotationSetting	m_static_screenRotateSetting = new ScreenRotationSetting();
}
