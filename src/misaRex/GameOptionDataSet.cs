/*
 * Holds the player's options in memory and persists them through UnityEngine.PlayerPrefs under
 * keys made of the "GameOption." prefix plus the field name. The constructor first sets defaults,
 * then loads each key using the current value as its fallback, then applies the stored screen
 * orientation. Setters change only memory; the exception is setScreenSetting, which also applies
 * the rotation at once. save() writes every field, flushes PlayerPrefs and then calls
 * optionUpdated on each registered observer. Booleans are stored as 1 or 0 ints, and the HTTP
 * change time is stored as a string.
 */
using System.Collections.Generic;
using UnityEngine;
using observer;

namespace misaRex
{
	/// <summary>
	/// ゲームオプション。作った時に UnityEngine.PlayerPrefs から読み、save() で書いて観察者 (IGameOptionObserver) に知らせる。
	/// reset() は既定値、setLightweight() は軽量設定。画面の向きの設定は画面 (WLResolutionSettings の回転オプション) に渡す。
	/// </summary>
	public class GameOptionDataSet
	{
		// オートスキルの種類 (getAutoSkillType の値)
		public enum Autoskill
		{
			ALL		= 0,	// すべて自動
			ACTION	= 1,	// アクションのみ自動
			COMMAND	= 2,	// 自動なし (コマンド入力)
		}

		/// <summary>
		/// Every stored key is this prefix plus a name, for example "GameOption.bgmVolume". load()
		/// and save() must use identical names, or a value saved under one name is never read back.
		/// </summary>
		private const string KEY = "GameOption.";

		// サウンド
		private bool	m_enableBgm;
		/// <summary>
		/// Defaults to 80; neither the setter nor load() limits the range.
		/// </summary>
		private int		m_bgmVolume;
		private bool	m_seEnable;
		private int		m_seVolume;
		private bool	m_enableVibration;
		// 表示
		private bool	m_dispNamePC;
		private bool	m_dispNameMonster;
		private bool	m_dispNameNPC;
		private bool	m_dispNamePartyMember;
		private bool	m_dispNameTracking;
		private bool	m_dispNameId;
		private bool	m_dispMapPos;
		private bool	m_miniMapOnInBattle;
		private bool	m_dispSystemMessage;
		private bool	m_openingEnable;
		private bool	m_animation;
		// グラフィック
		private int		m_charaCreateMax;
		private int		m_skillEffectTarget;
		/// <summary>
		/// 1 maps to Landscape, 2 maps to Portrait, and any other value maps to AutoRotate (see
		/// applyScreenSetting).
		/// </summary>
		private int		m_screenSetting;
		private bool	m_dispEquipOther;
		private bool	m_drawShadow;
		private bool	m_dispSilhouette;
		private bool	m_simpleMap;
		private bool	m_weatherEffect;
		private bool	m_thumbnail;
		private bool	m_guiScaleMode;
		private bool	m_dynamicFontRealSize;
		private bool	m_enableHiResoTexture;
		private bool	m_enableTextureFilter;
		private bool	m_pcHeadSmallSize;
		private bool	m_humanRefineModel;
		// 通知
		private bool	m_autoEquipEnable;
		private bool	m_autoPartyEnable;
		private bool	m_autoPartyLoginPopupEnable;
		private bool	m_adventureNoteNotice;
		private bool	m_autoPepEffect;
		private bool	m_appAlarmEnable;
		// 操作
		private bool	m_enableAutoTargetPlayer;
		private bool	m_enableTouchPlayerPopupMenu;
		private bool	m_actionAssultMode;
		/// <summary>
		/// Holds an Autoskill value as int; the setter does not check that the value is a member of
		/// the enum.
		/// </summary>
		private int		m_autoSkillType;
		/// <summary>
		/// Stored through PlayerPrefs as int and cast back to byte on load.
		/// </summary>
		private byte	m_operationTallType;
		private byte	m_operationWideType;
		private bool	m_cameraSetting;
		private int		m_moveBackMode;
		private bool	m_useSwipeAdjustForDPI;
		private int		m_swipeConvertSpeed;
		// チャット
		private bool	m_officialGuildLogEnable;
		private bool	m_myGuildLogEnable;
		private bool	m_eraseLog;
		private int		m_autoLogDispPosType;
		private bool	m_oneLineLog;
		private bool	m_showChatBalloon;
		private int		m_sendBalloonShowSec;
		private int		m_balloonShowExtendSec;
		private int		m_balloonShowTopListSec;
		// 通信
		private bool	m_connectionType;		// true: TCP, false: HTTP
		private long	m_httpChangeTime;		// HTTP に切り替えた時刻 (ms, 0 はなし)
		// その他
		private bool	m_enablePlayed;			// 一度でも遊んだか
		private string	m_lastServerSelected;	// 最後に選んだサーバー

		/// <summary>
		/// Observers are notified only from save(); changing a field through a setter alone
		/// notifies no one.
		/// </summary>
		private List<IGameOptionObserver> m_observers = new List<IGameOptionObserver>();

		public GameOptionDataSet()
		{
			// reset() runs first so every load call below has a default to fall back on. The three
			// fields that reset() leaves alone are then initialised by hand.
			reset();
			m_enablePlayed = false;
			m_lastServerSelected = string.Empty;
			m_httpChangeTime = 0L;
			load();
			// Runs after load(), so the orientation stored on the device takes effect at startup.
			applyScreenSetting();
		}

		public void addObserver(IGameOptionObserver obs)
		{
			// An observer that is already in the list is not added again, so it gets only one
			// optionUpdated per save().
			if (!m_observers.Contains(obs))
			{
				m_observers.Add(obs);
			}
		}

		// 画面の向き (0: 自動, 1: 横, 2: 縦) を画面の回転オプションにする
		private void applyScreenSetting()
		{
			WLResolutionSettings reso = WLUITools.FindResolutionSettings();
			if (reso == null)
			{
				// Without resolution settings the field keeps its value, and it is applied on the
				// next call to this method.
				return;
			}
			// For example, 1 gives Landscape, 2 gives Portrait, and 0 or an unexpected value such
			// as 5 gives AutoRotate.
			reso.rotateOption = m_screenSetting == 1 ? WLResolutionSettings.RotateOption.Landscape
				: m_screenSetting == 2 ? WLResolutionSettings.RotateOption.Portrait : WLResolutionSettings.RotateOption.AutoRotate;
			belmelin.Utilwl3d.log(2, "GameOptionDataSet: screenSetting=" + m_screenSetting + " rotateOption=" + reso.rotateOption);
		}

		// 既定値に戻す (遊んだ記録・サーバー・接続方式の変更時刻は残す)
		public void reset()
		{
			// Only changes memory; nothing is written or notified until save() is called.
			m_enableBgm = true;
			m_bgmVolume = 80;
			m_seEnable = true;
			m_seVolume = 80;
			m_enableVibration = true;

			m_dispNamePC = true;
			m_dispNameMonster = true;
			m_dispNameNPC = true;
			m_dispNamePartyMember = true;
			m_dispNameTracking = true;
			m_dispNameId = false;
			m_dispMapPos = true;
			m_miniMapOnInBattle = true;
			m_dispSystemMessage = true;
			m_openingEnable = true;
			m_animation = true;

			// The lightweight setting lowers this to 6.
			m_charaCreateMax = 16;
			m_skillEffectTarget = 0;
			m_screenSetting = 0;
			m_dispEquipOther = true;
			m_drawShadow = true;
			m_dispSilhouette = true;
			m_simpleMap = false;
			m_weatherEffect = true;
			m_thumbnail = true;
			m_guiScaleMode = false;
			m_dynamicFontRealSize = false;
			m_enableHiResoTexture = false;
			m_enableTextureFilter = true;
			m_pcHeadSmallSize = false;
			m_humanRefineModel = false;

			m_autoEquipEnable = true;
			m_autoPartyEnable = true;
			m_autoPartyLoginPopupEnable = true;
			m_adventureNoteNotice = true;
			m_autoPepEffect = true;
			m_appAlarmEnable = true;

			m_enableAutoTargetPlayer = false;
			m_enableTouchPlayerPopupMenu = true;
			m_actionAssultMode = false;
			m_autoSkillType = (int)Autoskill.ALL;
			// Both operation types default to 1, and a value above 255 cannot survive the byte
			// cast in load().
			m_operationTallType = 1;
			m_operationWideType = 1;
			m_cameraSetting = false;
			m_moveBackMode = 0;
			m_useSwipeAdjustForDPI = true;
			// Swipe conversion speed defaults to 100, and the DPI adjustment is on.
			m_swipeConvertSpeed = 100;

			m_officialGuildLogEnable = true;
			m_myGuildLogEnable = true;
			m_eraseLog = false;
			m_autoLogDispPosType = 0;
			m_oneLineLog = false;
			m_showChatBalloon = true;
			// Chat balloon timings in seconds: 30 for sent balloons, 0 extra, and 5 for the top
			// list.
			m_sendBalloonShowSec = 30;
			m_balloonShowExtendSec = 0;
			m_balloonShowTopListSec = 5;

			// True selects TCP, as the field comment above describes.
			m_connectionType = true;
		}

		// 軽量設定: 描画の重い項目を切る
		public void setLightweight()
		{
			// Changes only the graphics and animation fields listed here and leaves all others as
			// they are. It does not save, so the change is lost unless save() follows.
			m_charaCreateMax = 6;
			m_skillEffectTarget = 1;
			m_dispEquipOther = false;
			m_drawShadow = false;
			m_dispSilhouette = false;
			m_simpleMap = true;
			m_weatherEffect = false;
			m_thumbnail = false;
			m_enableHiResoTexture = false;
			m_enableTextureFilter = false;
			m_humanRefineModel = false;
			m_animation = false;
		}

		private void load()
		{
			// Each loadBool and GetInt call falls back to the field's current value, which is the
			// reset() default. A key that was never saved therefore keeps its default.
			m_enableBgm = loadBool("enableBgm", m_enableBgm);
			m_bgmVolume = PlayerPrefs.GetInt(KEY + "bgmVolume", m_bgmVolume);
			m_seEnable = loadBool("seEnable", m_seEnable);
			m_seVolume = PlayerPrefs.GetInt(KEY + "seVolume", m_seVolume);
			m_enableVibration = loadBool("enableVibration", m_enableVibration);
			m_dispNamePC = loadBool("dispNamePC", m_dispNamePC);
			m_dispNameMonster = loadBool("dispNameMonster", m_dispNameMonster);
			m_dispNameNPC = loadBool("dispNameNPC", m_dispNameNPC);
			m_dispNamePartyMember = loadBool("dispNamePartyMember", m_dispNamePartyMember);
			m_dispNameTracking = loadBool("dispNameTracking", m_dispNameTracking);
			m_dispNameId = loadBool("dispNameId", m_dispNameId);
			m_dispMapPos = loadBool("dispMapPos", m_dispMapPos);
			m_miniMapOnInBattle = loadBool("miniMapOnInBattle", m_miniMapOnInBattle);
			m_dispSystemMessage = loadBool("dispSystemMessage", m_dispSystemMessage);
			m_openingEnable = loadBool("openingEnable", m_openingEnable);
			m_animation = loadBool("animation", m_animation);
			m_charaCreateMax = PlayerPrefs.GetInt(KEY + "charaCreateMax", m_charaCreateMax);
			m_skillEffectTarget = PlayerPrefs.GetInt(KEY + "skillEffectTarget", m_skillEffectTarget);
			// Only loaded here; the rotation is applied by the constructor after load() returns.
			m_screenSetting = PlayerPrefs.GetInt(KEY + "screenSetting", m_screenSetting);
			m_dispEquipOther = loadBool("dispEquipOther", m_dispEquipOther);
			m_drawShadow = loadBool("drawShadow", m_drawShadow);
			m_dispSilhouette = loadBool("dispSilhouette", m_dispSilhouette);
			m_simpleMap = loadBool("simpleMap", m_simpleMap);
			m_weatherEffect = loadBool("weatherEffect", m_weatherEffect);
			m_thumbnail = loadBool("thumbnail", m_thumbnail);
			m_guiScaleMode = loadBool("guiScaleMode", m_guiScaleMode);
			m_dynamicFontRealSize = loadBool("dynamicFontRealSize", m_dynamicFontRealSize);
			m_enableHiResoTexture = loadBool("enableHiResoTexture", m_enableHiResoTexture);
			m_enableTextureFilter = loadBool("enableTextureFilter", m_enableTextureFilter);
			m_pcHeadSmallSize = loadBool("pcHeadSmallSize", m_pcHeadSmallSize);
			m_humanRefineModel = loadBool("humanRefineModel", m_humanRefineModel);
			m_autoEquipEnable = loadBool("autoEquipEnable", m_autoEquipEnable);
			m_autoPartyEnable = loadBool("autoPartyEnable", m_autoPartyEnable);
			m_autoPartyLoginPopupEnable = loadBool("autoPartyLoginPopupEnable", m_autoPartyLoginPopupEnable);
			m_adventureNoteNotice = loadBool("adventureNoteNotice", m_adventureNoteNotice);
			m_autoPepEffect = loadBool("autoPepEffect", m_autoPepEffect);
			m_appAlarmEnable = loadBool("appAlarmEnable", m_appAlarmEnable);
			m_enableAutoTargetPlayer = loadBool("enableAutoTargetPlayer", m_enableAutoTargetPlayer);
			m_enableTouchPlayerPopupMenu = loadBool("enableTouchPlayerPopupMenu", m_enableTouchPlayerPopupMenu);
			m_actionAssultMode = loadBool("actionAssultMode", m_actionAssultMode);
			m_autoSkillType = PlayerPrefs.GetInt(KEY + "autoSkillType", m_autoSkillType);
			// The stored int is truncated to a byte, so a stored 257 becomes 1.
			m_operationTallType = (byte)PlayerPrefs.GetInt(KEY + "operationTallType", m_operationTallType);
			m_operationWideType = (byte)PlayerPrefs.GetInt(KEY + "operationWideType", m_operationWideType);
			m_cameraSetting = loadBool("cameraSetting", m_cameraSetting);
			m_moveBackMode = PlayerPrefs.GetInt(KEY + "moveBackMode", m_moveBackMode);
			m_useSwipeAdjustForDPI = loadBool("useSwipeAdjustForDPI", m_useSwipeAdjustForDPI);
			m_swipeConvertSpeed = PlayerPrefs.GetInt(KEY + "swipeConvertSpeed", m_swipeConvertSpeed);
			m_officialGuildLogEnable = loadBool("officialGuildLogEnable", m_officialGuildLogEnable);
			m_myGuildLogEnable = loadBool("myGuildLogEnable", m_myGuildLogEnable);
			m_eraseLog = loadBool("eraseLog", m_eraseLog);
			m_autoLogDispPosType = PlayerPrefs.GetInt(KEY + "autoLogDispPosType", m_autoLogDispPosType);
			m_oneLineLog = loadBool("oneLineLog", m_oneLineLog);
			m_showChatBalloon = loadBool("showChatBalloon", m_showChatBalloon);
			m_sendBalloonShowSec = PlayerPrefs.GetInt(KEY + "sendBalloonShowSec", m_sendBalloonShowSec);
			m_balloonShowExtendSec = PlayerPrefs.GetInt(KEY + "balloonShowExtendSec", m_balloonShowExtendSec);
			m_balloonShowTopListSec = PlayerPrefs.GetInt(KEY + "balloonShowTopListSec", m_balloonShowTopListSec);
			m_connectionType = loadBool("connectionType", m_connectionType);
			// The fallback is the current value as text. long.TryParse sets the value to 0 when
			// the stored text does not parse, so "abc" yields 0, which the field treats as no
			// change time.
			long.TryParse(PlayerPrefs.GetString(KEY + "httpChangeTime", m_httpChangeTime.ToString()), out m_httpChangeTime);
			m_enablePlayed = loadBool("enablePlayed", m_enablePlayed);
			// Falls back to the empty string set in the constructor when no server has been saved.
			m_lastServerSelected = PlayerPrefs.GetString(KEY + "lastServerSelected", m_lastServerSelected);
		}

		public void save()
		{
			// Writes every field, including the three that reset() does not touch, so the stored
			// set matches what load() reads.
			saveBool("enableBgm", m_enableBgm);
			PlayerPrefs.SetInt(KEY + "bgmVolume", m_bgmVolume);
			saveBool("seEnable", m_seEnable);
			PlayerPrefs.SetInt(KEY + "seVolume", m_seVolume);
			saveBool("enableVibration", m_enableVibration);
			saveBool("dispNamePC", m_dispNamePC);
			saveBool("dispNameMonster", m_dispNameMonster);
			saveBool("dispNameNPC", m_dispNameNPC);
			saveBool("dispNamePartyMember", m_dispNamePartyMember);
			saveBool("dispNameTracking", m_dispNameTracking);
			saveBool("dispNameId", m_dispNameId);
			saveBool("dispMapPos", m_dispMapPos);
			saveBool("miniMapOnInBattle", m_miniMapOnInBattle);
			saveBool("dispSystemMessage", m_dispSystemMessage);
			saveBool("openingEnable", m_openingEnable);
			saveBool("animation", m_animation);
			PlayerPrefs.SetInt(KEY + "charaCreateMax", m_charaCreateMax);
			PlayerPrefs.SetInt(KEY + "skillEffectTarget", m_skillEffectTarget);
			PlayerPrefs.SetInt(KEY + "screenSetting", m_screenSetting);
			saveBool("dispEquipOther", m_dispEquipOther);
			saveBool("drawShadow", m_drawShadow);
			saveBool("dispSilhouette", m_dispSilhouette);
			saveBool("simpleMap", m_simpleMap);
			saveBool("weatherEffect", m_weatherEffect);
			saveBool("thumbnail", m_thumbnail);
			saveBool("guiScaleMode", m_guiScaleMode);
			saveBool("dynamicFontRealSize", m_dynamicFontRealSize);
			saveBool("enableHiResoTexture", m_enableHiResoTexture);
			saveBool("enableTextureFilter", m_enableTextureFilter);
			saveBool("pcHeadSmallSize", m_pcHeadSmallSize);
			saveBool("humanRefineModel", m_humanRefineModel);
			saveBool("autoEquipEnable", m_autoEquipEnable);
			saveBool("autoPartyEnable", m_autoPartyEnable);
			saveBool("autoPartyLoginPopupEnable", m_autoPartyLoginPopupEnable);
			saveBool("adventureNoteNotice", m_adventureNoteNotice);
			saveBool("autoPepEffect", m_autoPepEffect);
			saveBool("appAlarmEnable", m_appAlarmEnable);
			saveBool("enableAutoTargetPlayer", m_enableAutoTargetPlayer);
			saveBool("enableTouchPlayerPopupMenu", m_enableTouchPlayerPopupMenu);
			saveBool("actionAssultMode", m_actionAssultMode);
			PlayerPrefs.SetInt(KEY + "autoSkillType", m_autoSkillType);
			// The byte is widened to int for storage; load() casts it back.
			PlayerPrefs.SetInt(KEY + "operationTallType", m_operationTallType);
			PlayerPrefs.SetInt(KEY + "operationWideType", m_operationWideType);
			saveBool("cameraSetting", m_cameraSetting);
			PlayerPrefs.SetInt(KEY + "moveBackMode", m_moveBackMode);
			saveBool("useSwipeAdjustForDPI", m_useSwipeAdjustForDPI);
			PlayerPrefs.SetInt(KEY + "swipeConvertSpeed", m_swipeConvertSpeed);
			saveBool("officialGuildLogEnable", m_officialGuildLogEnable);
			saveBool("myGuildLogEnable", m_myGuildLogEnable);
			saveBool("eraseLog", m_eraseLog);
			PlayerPrefs.SetInt(KEY + "autoLogDispPosType", m_autoLogDispPosType);
			saveBool("oneLineLog", m_oneLineLog);
			saveBool("showChatBalloon", m_showChatBalloon);
			PlayerPrefs.SetInt(KEY + "sendBalloonShowSec", m_sendBalloonShowSec);
			PlayerPrefs.SetInt(KEY + "balloonShowExtendSec", m_balloonShowExtendSec);
			PlayerPrefs.SetInt(KEY + "balloonShowTopListSec", m_balloonShowTopListSec);
			saveBool("connectionType", m_connectionType);
			// Stored as text, because PlayerPrefs here is used with int and string values only,
			// and load() parses it back.
			PlayerPrefs.SetString(KEY + "httpChangeTime", m_httpChangeTime.ToString());
			saveBool("enablePlayed", m_enablePlayed);
			PlayerPrefs.SetString(KEY + "lastServerSelected", m_lastServerSelected);
			// Writes pending PlayerPrefs changes to storage before any observer is told.
			PlayerPrefs.Save();
			// The list is copied to an array first, so an observer that calls addObserver during
			// optionUpdated does not change the list while it is being enumerated.
			foreach (IGameOptionObserver obs in m_observers.ToArray())
			{
				obs.optionUpdated();
			}
		}

		private static bool loadBool(string name, bool def)
		{
			// Any nonzero stored int reads as true, so 2 gives true. A missing key falls back to
			// def as 1 or 0.
			return PlayerPrefs.GetInt(KEY + name, def ? 1 : 0) != 0;
		}

		private static void saveBool(string name, bool value)
		{
			// Always writes exactly 1 or 0.
			PlayerPrefs.SetInt(KEY + name, value ? 1 : 0);
		}

		// サウンド
		public bool isEnableBgm()							{ return m_enableBgm; }
		/// <summary>
		/// Sound setters only change memory; the new value is stored and observers are told only
		/// when save() runs.
		/// </summary>
		public void setEnableBgm(bool b)					{ m_enableBgm = b; }
		public int getBgmVolume()							{ return m_bgmVolume; }
		/// <summary>
		/// The volume is stored as given, with no clamping.
		/// </summary>
		public void setBgmVolume(int v)						{ m_bgmVolume = v; }
		public bool isSeEnable()							{ return m_seEnable; }
		public void setSeEnable(bool b)						{ m_seEnable = b; }
		public int getSeVolume()							{ return m_seVolume; }
		public void setSeVolume(int v)						{ m_seVolume = v; }
		public bool isEnableVibration()						{ return m_enableVibration; }
		public void setEnableVibration(bool b)				{ m_enableVibration = b; }

		// 表示
		public bool isDispNamePC()							{ return m_dispNamePC; }
		public void setDispNamePC(bool b)					{ m_dispNamePC = b; }
		public bool isDispNameMonster()						{ return m_dispNameMonster; }
		public void setDispNameMonster(bool b)				{ m_dispNameMonster = b; }
		public bool isDispNameNPC()							{ return m_dispNameNPC; }
		public void setDispNameNPC(bool b)					{ m_dispNameNPC = b; }
		public bool isDispNamePartyMember()					{ return m_dispNamePartyMember; }
		public void setDispNamePartyMember(bool b)			{ m_dispNamePartyMember = b; }
		public bool isDispNameTracking()					{ return m_dispNameTracking; }
		public void setDispNameTracking(bool b)				{ m_dispNameTracking = b; }
		public bool isDispNameId()							{ return m_dispNameId; }
		public void setDispNameId(bool b)					{ m_dispNameId = b; }
		public bool isDispMapPos()							{ return m_dispMapPos; }
		public void setDispMapPos(bool b)					{ m_dispMapPos = b; }
		public bool isMiniMapOnInBattle()					{ return m_miniMapOnInBattle; }
		// 戦闘中のミニマップ表示 (オプション画面のラジオの値をそのまま受ける: true で表示)
		public void setMiniMapOffInBattle(bool b)			{ m_miniMapOnInBattle = b; }
		public bool isDispSystemMessage()					{ return m_dispSystemMessage; }
		public void setDispSystemMessage(bool b)			{ m_dispSystemMessage = b; }
		public bool isOpeningEnable()						{ return m_openingEnable; }
		public void setOpeningEnable(bool b)				{ m_openingEnable = b; }
		public bool isAnimation()							{ return m_animation; }
		public void setAnimation(bool b)					{ m_animation = b; }

		// グラフィック
		public int getCharaCreateMax()						{ return m_charaCreateMax; }
		public void setCharaCreateMax(int n)				{ m_charaCreateMax = n; }
		public int getSkillEffectTarget()					{ return m_skillEffectTarget; }
		public void setSkillEffectTarget(int v)				{ m_skillEffectTarget = v; }
		public int getScreenSetting()						{ return m_screenSetting; }
		/// <summary>
		/// Unlike the other setters, this applies the rotation immediately; it still needs save()
		/// to persist.
		/// </summary>
		public void setScreenSetting(int v)					{ m_screenSetting = v; applyScreenSetting(); }
		public bool isDispEquipOther()						{ return m_dispEquipOther; }
		public void setDispEquipOther(bool b)				{ m_dispEquipOther = b; }
		public bool isDrawShadow()							{ return m_drawShadow; }
		public void setDrawShadow(bool b)					{ m_drawShadow = b; }
		public bool isDispSilhouette()						{ return m_dispSilhouette; }
		public void setDispSilhouette(bool b)				{ m_dispSilhouette = b; }
		public bool isSimpleMap()							{ return m_simpleMap; }
		public void setSimpleMap(bool b)					{ m_simpleMap = b; }
		public bool isWeatherEffect()						{ return m_weatherEffect; }
		public void setWeatherEffect(bool b)				{ m_weatherEffect = b; }
		public bool isThumbnail()							{ return m_thumbnail; }
		public void setThumbnail(bool b)					{ m_thumbnail = b; }
		public bool getGUIScaleMode()						{ return m_guiScaleMode; }
		public void setGUIScaleMode(bool b)					{ m_guiScaleMode = b; }
		public bool isDynamicFontRealSize()					{ return m_dynamicFontRealSize; }
		public void setDynamicFontRealSize(bool b)			{ m_dynamicFontRealSize = b; }
		public bool isEnableHiResoTexture()					{ return m_enableHiResoTexture; }
		public void setEnableHiResoTexture(bool b)			{ m_enableHiResoTexture = b; }
		public bool isEnableTextureFilter()					{ return m_enableTextureFilter; }
		public void setEnableTextureFilter(bool b)			{ m_enableTextureFilter = b; }
		public bool isPcHeadSmallSize()						{ return m_pcHeadSmallSize; }
		public void setPcHeadSmallSize(bool b)				{ m_pcHeadSmallSize = b; }
		public bool isHumanRefineModel()					{ return m_humanRefineModel; }
		public void setHumanRefineModel(bool b)				{ m_humanRefineModel = b; }

		// 通知
		public bool isAutoEquipEnable()						{ return m_autoEquipEnable; }
		public void setAutoEquipEnable(bool b)				{ m_autoEquipEnable = b; }
		public bool isAutoPartyEnable()						{ return m_autoPartyEnable; }
		public void setAutoPartyEnable(bool b)				{ m_autoPartyEnable = b; }
		public bool isAutoPartyLoginPopupEnable()			{ return m_autoPartyLoginPopupEnable; }
		public void setAutoPartyLoginPopupEnable(bool b)	{ m_autoPartyLoginPopupEnable = b; }
		public bool getAdventureNoteNotice()				{ return m_adventureNoteNotice; }
		public void setAdventureNoteNotice(bool b)			{ m_adventureNoteNotice = b; }
		public bool isAutoPepEffect()						{ return m_autoPepEffect; }
		public void setAutoPepEffect(bool b)				{ m_autoPepEffect = b; }
		public bool isAppAlarmEnable()						{ return m_appAlarmEnable; }
		public void setAppAlarmEnable(bool b)				{ m_appAlarmEnable = b; }

		// 操作
		public bool isEnableAutoTargetPlayer()				{ return m_enableAutoTargetPlayer; }
		public void setEnableAutoTargetPlayer(bool b)		{ m_enableAutoTargetPlayer = b; }
		public bool isEnableTouchPlayerPopupMenu()			{ return m_enableTouchPlayerPopupMenu; }
		public void setEnableTouchPlayerPopupMenu(bool b)	{ m_enableTouchPlayerPopupMenu = b; }
		public bool isActionAssultMode()					{ return m_actionAssultMode; }
		public void setActionAssultMode(bool b)				{ m_actionAssultMode = b; }
		public int getAutoSkillType()						{ return m_autoSkillType; }
		/// <summary>
		/// Expects an Autoskill value: 0 for ALL, 1 for ACTION, or 2 for COMMAND.
		/// </summary>
		public void setAutoSkillType(int v)					{ m_autoSkillType = v; }
		/// <summary>
		/// Returns the raw byte stored for the tall layout; the wide getter below works the same
		/// way.
		/// </summary>
		public byte isOperationTallType()					{ return m_operationTallType; }
		public void setOperationTallType(byte v)			{ m_operationTallType = v; }
		public byte isOperationWideType()					{ return m_operationWideType; }
		public void setOperationWideType(byte v)			{ m_operationWideType = v; }
		public bool isCameraSetting()						{ return m_cameraSetting; }
		public void setCameraSetting(bool b)				{ m_cameraSetting = b; }
		public int getMoveBackMode()						{ return m_moveBackMode; }
		public void setMoveBackMode(int v)					{ m_moveBackMode = v; }
		public bool useSwipeAdjustForDPI()					{ return m_useSwipeAdjustForDPI; }
		public void setUseSwipeAdjustForDPI(bool b)			{ m_useSwipeAdjustForDPI = b; }
		public int getSwipeConvertSpeed()					{ return m_swipeConvertSpeed; }
		public void setSwipeConvertSpeed(int v)				{ m_swipeConvertSpeed = v; }

		// チャット
		public bool isOfficialGuildLogEnable()				{ return m_officialGuildLogEnable; }
		public void setOfficialGuildLogEnable(bool b)		{ m_officialGuildLogEnable = b; }
		public bool isMyGuildLogEnable()					{ return m_myGuildLogEnable; }
		public void setMyGuildLogEnable(bool b)				{ m_myGuildLogEnable = b; }
		public bool isEraseLog()							{ return m_eraseLog; }
		public void setEraseLog(bool b)						{ m_eraseLog = b; }
		public int getAutoLogDispPosType()					{ return m_autoLogDispPosType; }
		public void setAutoLogDispPosType(int v)			{ m_autoLogDispPosType = v; }
		public bool isOneLineLog()							{ return m_oneLineLog; }
		public void setOneLineLog(bool b)					{ m_oneLineLog = b; }
		public bool isShowChatBalloon()						{ return m_showChatBalloon; }
		public void setShowChatBalloon(bool b)				{ m_showChatBalloon = b; }
		public int getSendBalloonShowSec()					{ return m_sendBalloonShowSec; }
		public void setSendBalloonShowSec(int v)			{ m_sendBalloonShowSec = v; }
		public int getBalloonShowExtendSec()				{ return m_balloonShowExtendSec; }
		public void setBalloonShowExtendSec(int v)			{ m_balloonShowExtendSec = v; }
		public int getBalloonShowTopListSec()				{ return m_balloonShowTopListSec; }
		/// <summary>
		/// Writes the same field that getBalloonShowTopListSec returns.
		/// </summary>
		public void setBalloonShowToListSec(int v)			{ m_balloonShowTopListSec = v; }

		// 通信
		public bool isConnectionType()						{ return m_connectionType; }
		/// <summary>
		/// True selects TCP and false selects HTTP.
		/// </summary>
		public void setConnectionType(bool b)				{ m_connectionType = b; }
		public long isHttpChangeTime()						{ return m_httpChangeTime; }
		/// <summary>
		/// 0 means no change time, and load() also produces 0 for unparsable stored text.
		/// </summary>
		public void setHttpChangeTime(long t)				{ m_httpChangeTime = t; }

		// その他
		public bool isEnablePlayed()						{ return m_enablePlayed; }
		/// <summary>
		/// Persisted with the other fields, but reset() leaves it unchanged.
		/// </summary>
		public void setEnablePlayed(bool b)					{ m_enablePlayed = b; }
		public string getLastServerSeleted()				{ return m_lastServerSelected; }
		/// <summary>
		/// Stores the id as given; it is written to PlayerPrefs on the next save().
		/// </summary>
		public void setLastServerSeleted(string id)			{ m_lastServerSelected = id; }
	}
}
