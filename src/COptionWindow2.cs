/*
 * Builds and drives the option window shown as an exclusive layer, both in the main game and
 * outside it. cleanup loads the window prefab and fetches the shared services from
 * InstanceManager, so it must run before openLayer, which returns false while m_iGDS is null.
 * openLayer instantiates the prefab and wires its OptionWindowControl2 callbacks. The window then
 * calls registerMenu to fill its rows from GameOptionDataSet and GameDataSet, updateOptionValue
 * for each change, and checkEnableOption to gate some rows. OnCloseOption applies the deferred
 * screen and texture settings and saves, and closeLayer destroys the window and restores the
 * surrounding UI state.
 */
using misaRex;
using zalbeRo;
using gameMainParts;
using drawLib;
using mainMode;
using mldUtil;
using dradeVik;
using observer;
using UnityEngine;
using belmelin;
using miveVan;
using util;
using wrap;
using StringBuilder = System.Text.StringBuilder;
// =================
// オプションウィンドウコントローラ
// =================
public class COptionWindow2 : IExclusiveLayer, IGameOptionObserver
{
	/// <summary>
	/// Resource path of the window prefab, loaded once per cleanup call with Resources.Load and
	/// instantiated on every openLayer.
	/// </summary>
	private const string OPTION_PREFAB = "prefabs/ekoNGUI/Option/OptionWindow2";
	/// <summary>
	/// Sub-mode values sent with command 3145728 through clientActionCommandNotifyNetOnly, one for
	/// each server-held flag changed in updateOptionValue.
	/// </summary>
	private const int ALWAYS_MLOPEN_MODE = 1;
	private const int AUTO_TRACKING_QUEST = 2;
	private const int FRIEND_INVITE_PERMITTION = 3;

	/// <summary>
	/// Service references taken from InstanceManager. cleanup refetches all of them; optionUpdated
	/// refetches only a few, and only when they are null.
	/// </summary>
	private InstanceManager m_im;
	private GameOptionDataSet m_iGOP;
	private GameDataSet m_iGDS;
	private DrawObjectManager m_DrawObMan;
	private AttackKeepAndEffect m_attackKeep;
	private SendMessage m_sendMessage;
	
	private MusicManager m_mm;
	private MyCharacterController m_mcc;
	private CSEManager m_seman;
	private UI_MessageDialog m_msDialog;
	private UI_ResourceManager m_urm;
	/// <summary>
	/// True between openLayer and closeLayer. It keeps a second open from rebuilding the window and
	/// a second close from repeating the teardown.
	/// </summary>
	private bool m_bOpenFlag;
	/// <summary>
	/// Set by OnEventReturn, cleared on each open and exposed through isReturnMenu.
	/// </summary>
	private bool m_bReturn;
	/// <summary>
	/// Set by initMenu and cleared by cleanup. It gates the server-held options, which only exist
	/// in the main game, and the options that may change only outside it.
	/// </summary>
	private bool m_isGameMain;
	/// <summary>
	/// Window state taken from the control on close and handed back to it on the next open. It
	/// survives cleanup because cleanup does not clear it.
	/// </summary>
	private OptionWindowControl2.LastSetting m_lastSetting;
	private GameObject m_optionWindowPrefab;
	private GameObject m_optionWindow;
	/// <summary>
	/// Operation-type snapshots taken at open. closeLayer compares them with the values after
	/// editing to decide whether to re-register navigation.
	/// </summary>
	private byte m_traConPortrait = 1;
	private byte m_traConLandscape = 1;
	/// <summary>
	/// Maps a radio index to a character count. Index 2 stores 12, and a stored 12 shows as index 2
	/// through getNumTableIndex. The entries must stay ascending for that lookup to work.
	/// </summary>
	private int[] m_shownCharaNumTbl = new int[]{6, 8, 12, 16, 24, 32};
	/// <summary>
	/// Human refine model flag as it was at open. In character select a difference at close forces
	/// a game mode change.
	/// </summary>
	private bool m_humanModelType;
	#region IT_MANAGER
	/// <summary>
	/// Refreshes m_iGDS on every call. It refetches the option set, music, SE and draw managers
	/// only while they are null, and returns at the first one still missing, which leaves the later
	/// references unset.
	/// </summary>
	public void optionUpdated()
	{
		m_im = InstanceManager.getInstance();
		m_iGDS = (GameDataSet) m_im.getInstance(INSTANCEID.GAMEDATASET);
		
		if (m_iGOP == null) {
			m_iGOP = (GameOptionDataSet) m_im.getInstance(INSTANCEID.GAMEOPTIONDATASET);
			if (m_iGOP == null) {
				return;
			}
		}
		
		if (m_mm == null) {
			m_mm = (MusicManager) m_im.getInstance(INSTANCEID.MUSIC_MANAGER);
			if (m_mm == null) {
				return;
			}
		}
		if (m_seman == null) {
			m_seman = (CSEManager) m_im.getInstance(INSTANCEID.SE_MANAGER);
			if (m_seman == null) {
				return;

			}
		}
		if (m_DrawObMan == null) {
			m_DrawObMan = (DrawObjectManager) m_im.getInstance(INSTANCEID.DRAWOBJECT_MANAGER);
			if (m_DrawObMan == null) {
				return;
			}
		}
	}
	#endregion
	
	#region FUNCTION
	/// <summary>
	/// Refetches every service, reloads the prefab and clears the game-main and open flags. Call
	/// initMenu after this, because this resets m_isGameMain to false.
	/// </summary>
	public void cleanup()
	{
		m_im = InstanceManager.getInstance();
		m_iGDS = (GameDataSet) m_im.getInstance(INSTANCEID.GAMEDATASET);
		m_iGOP = (GameOptionDataSet) m_im.getInstance(INSTANCEID.GAMEOPTIONDATASET);
		m_mm = (MusicManager) m_im.getInstance(INSTANCEID.MUSIC_MANAGER);
		m_seman = (CSEManager) m_im.getInstance(INSTANCEID.SE_MANAGER);
		m_DrawObMan = (DrawObjectManager) m_im.getInstance(INSTANCEID.DRAWOBJECT_MANAGER);
		m_attackKeep = (AttackKeepAndEffect) m_im.getInstance(INSTANCEID.GAMEMODE_GAMEMAIN_ATTACKKEEPANDEFFECT);
		m_sendMessage = (SendMessage)m_im.getInstance(INSTANCEID.SENDMESSAGE);
		m_urm = (UI_ResourceManager) m_im.getInstance(INSTANCEID.UI_RESOURCEMANAGER);
		m_mcc = (MyCharacterController)m_im.getInstance(INSTANCEID.GAMEMODE_GAMEMAIN_MYCHARACTERMOVE);

		
		m_isGameMain = false;

		m_optionWindowPrefab = (GameObject)Resources.Load(OPTION_PREFAB);

		m_bOpenFlag = false;
	}
	
	
	/// <summary>
	/// Must be called after cleanup and before openLayer so that registerMenu and the guards in
	/// updateOptionValue see the right mode.
	/// </summary>
	public void initMenu(bool isGameMain) { m_isGameMain = isGameMain; }

	/// <summary>
	/// Resolves each message index to its text and registers a two-choice radio row, with true
	/// selecting choice 1.
	/// </summary>
	private void RegisterRadio2(OptionWindowControl2 optWin, OptionWindowControl2.Category category, OPID id, int titleMesIdx, int infoMesIdx, int label0MesIdx, int label1MesIdx, bool value)
	{
		optWin.RegisterOptionRadio2((int)id, category, Util.getGameMessage(titleMesIdx).ToString(), Util.getGameMessage(infoMesIdx).ToString(), Util.getGameMessage(label0MesIdx).ToString(), Util.getGameMessage(label1MesIdx).ToString(), value ? 1 : 0);
	}
	
	/// <summary>
	/// Passes the integer straight through as the selected choice, for options stored as numbers.
	/// </summary>
	private void RegisterRadio2(OptionWindowControl2 optWin, OptionWindowControl2.Category category, OPID id, int titleMesIdx, int infoMesIdx, int label0MesIdx, int label1MesIdx, int value)
	{
		optWin.RegisterOptionRadio2((int)id, category, Util.getGameMessage(titleMesIdx).ToString(), Util.getGameMessage(infoMesIdx).ToString(), Util.getGameMessage(label0MesIdx).ToString(), Util.getGameMessage(label1MesIdx).ToString(), value);
	}
	
	/// <summary>
	/// Same as RegisterRadio2 with a third label. Callers pass values already run through
	/// Convert3State.
	/// </summary>
	private void RegisterRadio3(OptionWindowControl2 optWin, OptionWindowControl2.Category category, OPID id, int titleMesIdx, int infoMesIdx, int label0MesIdx, int label1MesIdx, int label2MesIdx, int value)
	{
		optWin.RegisterOptionRadio3((int)id, category, Util.getGameMessage(titleMesIdx).ToString(), Util.getGameMessage(infoMesIdx).ToString(), Util.getGameMessage(label0MesIdx).ToString(), Util.getGameMessage(label1MesIdx).ToString(), Util.getGameMessage(label2MesIdx).ToString(), value);
	}
	
	/// <summary>
	/// value is a table index, not the stored count. See the CHAR_SHOWNUM row.
	/// </summary>
	private void RegisterStrnum(OptionWindowControl2 optWin, OptionWindowControl2.Category category, OPID id, int titleMesIdx, int infoMesIdx, int value)
	{
		optWin.RegisterOptionStrnum((int)id, category, Util.getGameMessage(titleMesIdx).ToString(), Util.getGameMessage(infoMesIdx).ToString(), value);
	}
	
	/// <summary>
	/// The min and max labels come from message indices. formatThumb carries a "{0}" placeholder
	/// for the value.
	/// </summary>
	private void RegisterGauge(OptionWindowControl2 optWin, OptionWindowControl2.Category category, OPID id, int titleMesIdx, int infoMesIdx, int minMesIdx, int maxMesIdx, string formatThumb, int min, int max, int steps, int value)
	{
		optWin.RegisterOptionGauge((int)id, category, Util.getGameMessage(titleMesIdx).ToString(), Util.getGameMessage(infoMesIdx).ToString(), Util.getGameMessage(minMesIdx).ToString(), Util.getGameMessage(maxMesIdx).ToString(), formatThumb, min, max, steps, value);
	}

	/// <summary>
	/// Overload for gauges whose min and max labels are literal strings, such as the chat balloon
	/// timings.
	/// </summary>
	private void RegisterGauge(OptionWindowControl2 optWin, OptionWindowControl2.Category category, OPID id, int titleMesIdx, int infoMesIdx, string minString, string maxString, string formatThumb, int min, int max, int steps, int value)
	{
		optWin.RegisterOptionGauge((int)id, category, Util.getGameMessage(titleMesIdx).ToString(), Util.getGameMessage(infoMesIdx).ToString(), minString, maxString, formatThumb, min, max, steps, value);
	}

	/// <summary>
	/// The button's action comes from btnType through the window's onDefaultOption or
	/// onLightWeightOption callback, not from updateOptionValue.
	/// </summary>
	private void RegisterButton(OptionWindowControl2 optWin, OptionWindowControl2.Category category, OPID id, int titleMesIdx, int infoMesIdx, int buttonMesIdx, OptionWindowControl2.ButtonType btnType)
	{
		optWin.RegisterOptionButton((int)id, category, Util.getGameMessage(titleMesIdx).ToString(), Util.getGameMessage(infoMesIdx).ToString(), Util.getGameMessage(buttonMesIdx).ToString(), btnType);
	}

	/// <summary>
	/// Swaps 0 and 1 and leaves every other value as it is, so it converts both ways. A stored 0
	/// shows as choice 1, a stored 1 as choice 0, and 2 stays 2. updateOptionValue and
	/// OnCloseOption apply the same swap to map choices back.
	/// </summary>
	private int Convert3State(int value)
	{
		switch (value)
		{
		case 0:
			value = 1;
			break;
		case 1:
			value = 0;
			break;
		}
		return value;
	}

	/// <summary>
	/// Invoked by the window through onLoadOption. Each call pairs an OPID with message indices for
	/// the title, info and choice labels and with the current stored value. The ids must match the
	/// cases in updateOptionValue or changes only get logged as unknown.
	/// </summary>
	private void registerMenu(OptionWindowControl2 ow)
	{
		// サウンド設定
		RegisterRadio2(ow, OptionWindowControl2.Category.Sound, OPID.BGM_ENABLE, 1084, 1032, 1085, 1086, m_iGOP.isEnableBgm());
		RegisterGauge(ow, OptionWindowControl2.Category.Sound, OPID.BGM_VOLUME, 1087, 1034, 1088, 1089, Util.getGameMessage(1115).ToString() + "{0}", 0, 100, 5, m_iGOP.getBgmVolume());
		RegisterRadio2(ow, OptionWindowControl2.Category.Sound, OPID.SE_ENABLE, 1090, 1036, 1085, 1086, m_iGOP.isSeEnable());
		RegisterGauge(ow, OptionWindowControl2.Category.Sound, OPID.SE_VOLUME, 1212, 1224, 1088, 1089, Util.getGameMessage(1115).ToString() + "{0}", 0, 100, 5, m_iGOP.getSeVolume());
		RegisterRadio2(ow, OptionWindowControl2.Category.Sound, OPID.VIBRATION_ENABLE, 1104, 1056, 1085, 1086, m_iGOP.isEnableVibration());
		// 表示設定
		RegisterRadio2(ow, OptionWindowControl2.Category.Display, OPID.PL_NAMESHOW, 1091, 1038, 1092, 1093, m_iGOP.isDispNamePC());
		RegisterRadio2(ow, OptionWindowControl2.Category.Display, OPID.MO_NAMESHOW, 1094, 1040, 1092, 1093, m_iGOP.isDispNameMonster());
		RegisterRadio2(ow, OptionWindowControl2.Category.Display, OPID.NPC_NAMESHOW, 1095, 1042, 1092, 1093, m_iGOP.isDispNameNPC());
		RegisterRadio2(ow, OptionWindowControl2.Category.Display, OPID.PARTYMEMBER_ALWAYS_NAMESHOW, 1185, 1186, 1092, 1093, m_iGOP.isDispNamePartyMember());
		RegisterRadio2(ow, OptionWindowControl2.Category.Display, OPID.TRACKING_TARGET_ALWAYS_NAMESHOW, 1208, 1209, 1092, 1093, m_iGOP.isDispNameTracking());
		RegisterRadio2(ow, OptionWindowControl2.Category.Display, OPID.DISPNAMEID, 1063, 1064, 1092, 1093, m_iGOP.isDispNameId());
		RegisterRadio2(ow, OptionWindowControl2.Category.Display, OPID.DISPMAPPOS, 1059, 1060, 1092, 1093, m_iGOP.isDispMapPos());
		RegisterRadio2(ow, OptionWindowControl2.Category.Display, OPID.MINIMAPON_INBATTLE_ENABLE, 1071, 1072, 1092, 1093, m_iGOP.isMiniMapOnInBattle());
		RegisterRadio2(ow, OptionWindowControl2.Category.Display, OPID.DISPSYSTEMMESSAGE, 1067, 1068, 1092, 1093, m_iGOP.isDispSystemMessage());
		RegisterRadio2(ow, OptionWindowControl2.Category.Display, OPID.OPENING_ENABLE, 1065, 1066, 1085, 1086, m_iGOP.isOpeningEnable());
		RegisterRadio2(ow, OptionWindowControl2.Category.Display, OPID.ANIMATION, 1047, 1048, 1085, 1086, m_iGOP.isAnimation());
		// The stored count is turned into a table index. For example a stored 10 becomes index 2,
		// and saving that index writes 12, so any value not in the table rounds up.
		RegisterStrnum(ow, OptionWindowControl2.Category.Graphics, OPID.CHAR_SHOWNUM, 1043, 1044, getNumTableIndex(m_shownCharaNumTbl, m_iGOP.getCharaCreateMax()));
		// Both three-state rows are shown through Convert3State. SCREEN_SETTING is written back
		// only in OnCloseOption.
		RegisterRadio3(ow, OptionWindowControl2.Category.Graphics, OPID.SHOW_EFFECT_TARGET, 1207, 1201, 1202, 1203, 1204, Convert3State(m_iGOP.getSkillEffectTarget()));
		RegisterRadio3(ow, OptionWindowControl2.Category.Graphics, OPID.SCREEN_SETTING, 1119, 1153, 1120, 1121, 1122, Convert3State(m_iGOP.getScreenSetting()));
		RegisterRadio2(ow, OptionWindowControl2.Category.Graphics, OPID.DISPEQUIP_OTHER, 1045, 1046, 1092, 1093, m_iGOP.isDispEquipOther());
		RegisterRadio2(ow, OptionWindowControl2.Category.Graphics, OPID.SHADOW_ENABLE, 1127, 1149, 1092, 1093, m_iGOP.isDrawShadow());
		RegisterRadio2(ow, OptionWindowControl2.Category.Graphics, OPID.DISP_SILHOUETTE, 1189, 1190, 1092, 1093, m_iGOP.isDispSilhouette());
		RegisterRadio2(ow, OptionWindowControl2.Category.Graphics, OPID.SIMPLE_MAP, 1053, 1054, 1102, 1103, m_iGOP.isSimpleMap());
		RegisterRadio2(ow, OptionWindowControl2.Category.Graphics, OPID.WEATHER_EFFECT_ENABLE, 1183, 1184, 1085, 1086, m_iGOP.isWeatherEffect());
		RegisterRadio2(ow, OptionWindowControl2.Category.Graphics, OPID.THUMBNAIL_ENABLE, 1139, 1150, 1092, 1093, m_iGOP.isThumbnail());
		RegisterRadio2(ow, OptionWindowControl2.Category.Graphics, OPID.GUI_SCALE_MODE, 1145, 1156, 1147, 1146, m_iGOP.getGUIScaleMode());
		RegisterRadio2(ow, OptionWindowControl2.Category.Graphics, OPID.DYNAMIC_FONT_REAL_SIZE, 1179, 1180, 1181, 1182, m_iGOP.isDynamicFontRealSize());
		RegisterRadio2(ow, OptionWindowControl2.Category.Graphics, OPID.ENABLE_HI_RESO_TEXTURE, 1193, 1194, 1181, 1182, m_iGOP.isEnableHiResoTexture());
		RegisterRadio2(ow, OptionWindowControl2.Category.Graphics, OPID.ENABLE_TEXTURE_FILTER, 1195, 1196, 1181, 1182, m_iGOP.isEnableTextureFilter());
		RegisterRadio2(ow, OptionWindowControl2.Category.Graphics, OPID.PC_HEAD_SMALL_SIZE, 1197, 1198, 1199, 1200, m_iGOP.isPcHeadSmallSize());
		RegisterRadio2(ow, OptionWindowControl2.Category.Graphics, OPID.HUMAN_REFINE_MODEL, 1229, 1230, 1231, 1232, m_iGOP.isHumanRefineModel());

		// 通知設定
		RegisterRadio2(ow, OptionWindowControl2.Category.Notification, OPID.AUTO_EQUIP_ENABLE, 1077, 1078, 1105, 1106, m_iGOP.isAutoEquipEnable());
		RegisterRadio2(ow, OptionWindowControl2.Category.Notification, OPID.AUTO_PARTY_ENABLE, 1130, 1151, 1105, 1106, m_iGOP.isAutoPartyEnable());
		RegisterRadio2(ow, OptionWindowControl2.Category.Notification, OPID.AUTO_PARTY_LOGIN_POPUP_ENABLE, 1135, 1152, 1105, 1106, m_iGOP.isAutoPartyLoginPopupEnable());
		RegisterRadio2(ow, OptionWindowControl2.Category.Notification, OPID.DISPADVENTURENOTE, 1057, 1058, 1105, 1137, m_iGOP.getAdventureNoteNotice());
		RegisterRadio2(ow, OptionWindowControl2.Category.Notification, OPID.AUTO_PEP_EFFECT, 1136, 1158, 1085, 1086, m_iGOP.isAutoPepEffect());
		RegisterRadio2(ow, OptionWindowControl2.Category.Notification, OPID.APP_ALARM, 1148, 1157, 1085, 1086, m_iGOP.isAppAlarmEnable());

		// 操作設定
		if (m_isGameMain)
		{
			// These four flags live on GameDataSet rather than the option set, and they are
			// registered only in the main game, where updateOptionValue also sends them to the
			// server.
			RegisterRadio2(ow, OptionWindowControl2.Category.Operation, OPID.ALWAYS_MLOPEN, 1049, 1050, 1098, 1099, m_iGDS.m_svoptAlwaysMonsterLockOpen);
			RegisterRadio2(ow, OptionWindowControl2.Category.Operation, OPID.PARTY_INVITE, 1075, 1076, 1110, 1111, m_iGDS.m_svoptPartyAutoJoin);
			RegisterRadio2(ow, OptionWindowControl2.Category.Operation, OPID.FRIEND_INVITE, 1187, 1188, 1110, 1111, m_iGDS.m_svoptFriendInvitePermission);
			RegisterRadio2(ow, OptionWindowControl2.Category.Operation, OPID.AUTO_TRACKING_QUEST, 1117, 1118, 1098, 1099, m_iGDS.m_svoptAutoTrackingQuest);
		}
		RegisterRadio2(ow, OptionWindowControl2.Category.Operation, OPID.ENABLE_AUTO_TARGET_PLAYER, 1191, 1192, 1085, 1086, m_iGOP.isEnableAutoTargetPlayer());
		RegisterRadio2(ow, OptionWindowControl2.Category.Operation, OPID.ENABLE_TOUCH_PLAYER_POPUP, 1210, 1211, 1085, 1086, m_iGOP.isEnableTouchPlayerPopupMenu());
		RegisterRadio2(ow, OptionWindowControl2.Category.Operation, OPID.ACTION_ASSULT_MODE, 1225, 1226, 1227, 1228, m_iGOP.isActionAssultMode());
		RegisterRadio3(ow, OptionWindowControl2.Category.Operation, OPID.AUTO_SKILL_TYPE, 1079, 1080, 1167, 1168, 1169, Convert3State(m_iGOP.getAutoSkillType()));
		RegisterRadio3(ow, OptionWindowControl2.Category.Operation, OPID.OPERATION_TALL_TYPE, 1123, 1154, 1125, 1124, 1128, Convert3State(m_iGOP.isOperationTallType()));
		RegisterRadio3(ow, OptionWindowControl2.Category.Operation, OPID.OPERATION_WIDE_TYPE, 1126, 1154, 1125, 1124, 1128, Convert3State(m_iGOP.isOperationWideType()));
		RegisterRadio2(ow, OptionWindowControl2.Category.Operation, OPID.CAMERA_SETTING, 1081, 1082, 1112, 1113, m_iGOP.isCameraSetting());
		// Any nonzero move-back mode shows as choice 1.
		RegisterRadio2(ow, OptionWindowControl2.Category.Operation, OPID.MOVEBACK_MODE, 1073, 1074, 1108, 1109, m_iGOP.getMoveBackMode() != 0);
		RegisterRadio2(ow, OptionWindowControl2.Category.Operation, OPID.ADJUST_SWIPE_DPI, 1140, 1141, 1085, 1086, m_iGOP.useSwipeAdjustForDPI());
		// Stored as a percentage from 70 to 150 in steps of 10. updateOptionValue hands the
		// controller the value divided by 100, so 120 becomes 1.2.
		RegisterGauge(ow, OptionWindowControl2.Category.Operation, OPID.SWIPE_CONVERT_SPEED, 1142, 1143, 1088, 1089, Util.getGameMessage(1144).ToString() + "{0} %", 70, 150, 10, m_iGOP.getSwipeConvertSpeed());

		// チャット設定
		RegisterRadio2(ow, OptionWindowControl2.Category.Chat, OPID.OFFICIAL_GUILD_LOG_ENABLE, 1163, 1164, 1092, 1093, m_iGOP.isOfficialGuildLogEnable());
		RegisterRadio2(ow, OptionWindowControl2.Category.Chat, OPID.MY_GUILD_LOG_ENABLE, 1165, 1166, 1092, 1093, m_iGOP.isMyGuildLogEnable());
		RegisterRadio2(ow, OptionWindowControl2.Category.Chat, OPID.ERASELOG_ENABLE, 1069, 1070, 1105, 1106, m_iGOP.isEraseLog());
		RegisterRadio2(ow, OptionWindowControl2.Category.Chat, OPID.AUTO_LOG_DISP_POS_TYPE, 1159, 1162, 1161, 1160, m_iGOP.getAutoLogDispPosType());
		RegisterRadio2(ow, OptionWindowControl2.Category.Chat, OPID.ONELINELOG_ENABLE, 1061, 1062, 1092, 1093, m_iGOP.isOneLineLog());
		RegisterRadio2(ow, OptionWindowControl2.Category.Chat, OPID.SHOW_CHAT_BALLOON, 1170, 1171, 1092, 1093, m_iGOP.isShowChatBalloon());
		// Balloon timings in seconds. The literal min and max labels must be kept in step with the
		// min and max arguments by hand.
		RegisterGauge(ow, OptionWindowControl2.Category.Chat, OPID.SEND_BALLOON_SHOW_SEC, 1172, 1173, "MIN:10", "180:MAX", "{0}" + Util.getGameMessage(1176).ToString(), 10, 180, 5, m_iGOP.getSendBalloonShowSec());
		RegisterGauge(ow, OptionWindowControl2.Category.Chat, OPID.BALLOON_SHOW_EXTEND_SEC, 1174, 1175, "MIN:0", "180:MAX", "{0}" + Util.getGameMessage(1176).ToString(), 0, 180, 5, m_iGOP.getBalloonShowExtendSec());
		RegisterGauge(ow, OptionWindowControl2.Category.Chat, OPID.BALLOON_SHOW_TOP_LIST_SEC, 1177, 1178, "MIN:0", "30:MAX", "{0}" + Util.getGameMessage(1176).ToString(), 0, 30, 5, m_iGOP.getBalloonShowTopListSec());

		// 通信設定
		RegisterRadio2(ow, OptionWindowControl2.Category.Net, OPID.CONNECTION_TYPE, 1131, 1155, 1133, 1132, m_iGOP.isConnectionType());


		// 復元
		RegisterButton(ow, OptionWindowControl2.Category.Reset, OPID.DEFAULT, 1223, 1220, 1219, OptionWindowControl2.ButtonType.Default);
		// The two reset buttons run ResetOption and ResetOptionLightweight through the callbacks
		// wired in openLayer.
		RegisterButton(ow, OptionWindowControl2.Category.Reset, OPID.LIGHTWEIGHT, 1205, 1222, 1221, OptionWindowControl2.ButtonType.LightWeight);
	}
	
	/// <summary>
	/// Window callback that decides whether a row can be edited. Connection type and the human
	/// refine model are editable only outside the main game, which matches the guards in
	/// updateOptionValue.
	/// </summary>
	private bool checkEnableOption(int id)
	{
		OPID chkid = (OPID)id;
		switch (chkid)
		{
		case OPID.CONNECTION_TYPE:
		case OPID.HUMAN_REFINE_MODEL:
			return !m_isGameMain;
		default:
			return true;
		}
	}
	
	/// <summary>
	/// Called by the window for each changed value. For two-choice rows newValue 1 means on. Most
	/// cases write the option set first and then push the value, read back from the option set, to
	/// the live subsystem. allUpdate being true suppresses the preview sound and vibration, which
	/// play only on a single user change.
	/// </summary>
	private void updateOptionValue(int id, int newValue, int initValue, bool allUpdate)
	{
		OPID opid = (OPID)id;
		bool bValue = (newValue == 1);
		
        switch (opid)
        {
        default:
			// An id with no case is only logged, so the new value is not stored.
			Utilwl3d.log(4, "updateOptionValue: unknown id=" + id + " opid=" + opid + " newValue=" + newValue);
			break;
        
        case OPID.BGM_VOLUME:
        	m_iGOP.setBgmVolume(newValue);
	        // The value pushed to the music manager is the one read back after the set, not
	        // newValue.
	        m_mm.SetVolume(m_iGOP.getBgmVolume());
	        break;
        
        case OPID.BGM_ENABLE:
        	m_iGOP.setEnableBgm(bValue);
	        m_mm.SetFlag(m_iGOP.isEnableBgm());
	        break;
        
        case OPID.SE_ENABLE:
        	m_iGOP.setSeEnable(bValue);
	        m_seman.SetFlag(m_iGOP.isSeEnable());
	        // Plays a sample only when the user turns SE on, so turning it off stays silent.
	        if (!allUpdate && bValue) {
				m_seman.SetSound(1, 14);
				m_seman.PlaySE(1);
			}
	        break;
        
        case OPID.SE_VOLUME:
	        m_iGOP.setSeVolume(newValue);
	        m_seman.SetVolume((int)m_iGOP.getSeVolume());
	        
	        // The volume preview plays only while SE is enabled.
	        if (!allUpdate && m_seman.GetFlag()) {
	        	m_seman.SetSound(1, 10);
				m_seman.PlaySE(1);
	        }
	        break;
        
        case OPID.CHAR_SHOWNUM:
        	// newValue indexes m_shownCharaNumTbl directly. An index outside 0 to 5 throws.
        	int showChars = m_shownCharaNumTbl[newValue];
			m_iGOP.setCharaCreateMax(showChars);
			m_DrawObMan.setCharaCreateMax(m_iGOP.getCharaCreateMax());
			break;
			
		case OPID.ANIMATION:
			m_iGOP.setAnimation(bValue);
			break;

		// Sent only in the main game and only when the flag actually changes, so repeated or equal
		// values send nothing to the server.
		case OPID.ALWAYS_MLOPEN:
			if (m_isGameMain && m_iGDS.m_svoptAlwaysMonsterLockOpen != bValue)
			{
				m_iGDS.m_svoptAlwaysMonsterLockOpen = bValue;
				
				// オプション変更通知
				m_sendMessage.clientActionCommandNotifyNetOnly(
					m_iGDS.m_myPos, m_iGDS.getJumpCounter(),
					3145728,
					ALWAYS_MLOPEN_MODE, m_iGDS.m_svoptAlwaysMonsterLockOpen ? 1 : 0, -1, -1);
			}
			break;
			
		// Same change-only, game-main-only pattern, with the AUTO_TRACKING_QUEST sub-mode.
		case OPID.AUTO_TRACKING_QUEST:
			if (m_isGameMain && m_iGDS.m_svoptAutoTrackingQuest != bValue)
			{
				m_iGDS.m_svoptAutoTrackingQuest = bValue;
				
				// オプション変更通知
				m_sendMessage.clientActionCommandNotifyNetOnly(
					m_iGDS.m_myPos, m_iGDS.getJumpCounter(),
					3145728,
					AUTO_TRACKING_QUEST, m_iGDS.m_svoptAutoTrackingQuest ? 1 : 0, -1, -1);
			}
			break;
		
		// Same pattern again, using the FRIEND_INVITE_PERMITTION sub-mode.
		case OPID.FRIEND_INVITE:
			if (m_isGameMain && m_iGDS.m_svoptFriendInvitePermission != bValue)
			{
				m_iGDS.m_svoptFriendInvitePermission = bValue;
				
				//オプション変更通知
				m_sendMessage.clientActionCommandNotifyNetOnly(
					m_iGDS.m_myPos, m_iGDS.getJumpCounter(),
					3145728,
					FRIEND_INVITE_PERMITTION, m_iGDS.m_svoptFriendInvitePermission ? 1 : 0, -1, -1);
			}
			break;
		
		// The name visibility flags are also pushed to m_attackKeep, which cleanup fetches. If
		// cleanup has not run, m_attackKeep is null here.
		case OPID.PL_NAMESHOW:
        	m_iGOP.setDispNamePC(bValue);
        	m_attackKeep.setUpdateDispNamePC(m_iGOP.isDispNamePC());
			break;
			
		case OPID.MO_NAMESHOW:
        	m_iGOP.setDispNameMonster(bValue);
        	m_attackKeep.setUpdateDispNameMonster(m_iGOP.isDispNameMonster());
			break;

		case OPID.NPC_NAMESHOW:
        	m_iGOP.setDispNameNPC(bValue);
        	m_attackKeep.setUpdateDispNameNPC(m_iGOP.isDispNameNPC());
        	break;
		
		case OPID.PARTYMEMBER_ALWAYS_NAMESHOW:
        	m_iGOP.setDispNamePartyMember(bValue);
        	break;

		case OPID.TRACKING_TARGET_ALWAYS_NAMESHOW:
        	m_iGOP.setDispNameTracking(bValue);
        	break;

		case OPID.SIMPLE_MAP:
        	m_iGOP.setSimpleMap(bValue);
        	break;
			
		case OPID.CAMERA_SETTING:
        	m_iGOP.setCameraSetting(bValue);
        	break;
        
        case OPID.VIBRATION_ENABLE:
        	m_iGOP.setEnableVibration(bValue);
        	// The vibration controller is fetched on every change. The 300 argument is passed only
        	// for a user change, as feedback.
        	CVibration vib = (CVibration)m_im.getInstance(INSTANCEID.VIBRATION_CTR);
        	vib.setEnable(m_iGOP.isEnableVibration());
        	if (!allUpdate) {
				// ユーザ操作時
				vib.startVibration(300);
			}
			break;

		case OPID.DISPEQUIP_OTHER:
        	m_iGOP.setDispEquipOther(bValue);
        	m_DrawObMan.setDispEquipOther(bValue);
			break;
		
		case OPID.DISPADVENTURENOTE:
        	m_iGOP.setAdventureNoteNotice(bValue);
			break;
		
		case OPID.AUTO_PEP_EFFECT:
        	m_iGOP.setAutoPepEffect(bValue);
			break;

		case OPID.DISPMAPPOS:
        	m_iGOP.setDispMapPos(bValue);
			break;
		
		case OPID.DISPSYSTEMMESSAGE:
        	m_iGOP.setDispSystemMessage(bValue);
			break;
		
		case OPID.DISPNAMEID:
        	m_iGOP.setDispNameId(bValue);
			break;

		case OPID.OPENING_ENABLE:
        	m_iGOP.setOpeningEnable(bValue);
			break;
		
		case OPID.ONELINELOG_ENABLE:
        	m_iGOP.setOneLineLog(bValue);
			break;
		
		case OPID.OFFICIAL_GUILD_LOG_ENABLE:
			m_iGOP.setOfficialGuildLogEnable(bValue);
			break;
			
		case OPID.MY_GUILD_LOG_ENABLE:
			m_iGOP.setMyGuildLogEnable(bValue);
			break;

		case OPID.ERASELOG_ENABLE:
        	m_iGOP.setEraseLog(bValue);
        	break;
			
		// The boolean choice is stored as the integer 1 or 0.
		case OPID.AUTO_LOG_DISP_POS_TYPE:
			m_iGOP.setAutoLogDispPosType(bValue ? 1 : 0);
			break;
			
		case OPID.MINIMAPON_INBATTLE_ENABLE:
        	m_iGOP.setMiniMapOffInBattle(bValue);
        	break;
		
		// The old value is read before the write, so the camera reset runs only on an actual
		// change, only in the main game, and only when the camera controller exists.
		case OPID.MOVEBACK_MODE:
        	int oldMoveBackMode = m_iGOP.getMoveBackMode();
		    int newMoveBackMode = bValue ? 1 : 0;
        	m_iGOP.setMoveBackMode(newMoveBackMode);
        	m_iGDS.setMoveBackMode(m_iGOP.getMoveBackMode());
        	if (oldMoveBackMode != newMoveBackMode && m_isGameMain)
        	{
				CameraController cmove = (CameraController) m_im.getInstance(INSTANCEID.GAMEMODE_GAMEMAIN_CAMERAMOVE);
				if(cmove != null)	{ cmove.cameraReset(); }
        	}
        	break;
		
        case OPID.SHADOW_ENABLE:
			m_iGOP.setDrawShadow(bValue);
			m_DrawObMan.setShowShadow(bValue);
			break;
        
        case OPID.DISP_SILHOUETTE:
        	m_iGOP.setDispSilhouette(bValue);
        	m_DrawObMan.setDispSilhouette(bValue);
			break;

        case OPID.THUMBNAIL_ENABLE:
			m_iGOP.setThumbnail(bValue);
			break;
		
		// Intentionally left empty: the screen setting is applied once in OnCloseOption, where the
		// rotation also happens.
		case OPID.SCREEN_SETTING:
			break;
		
		case OPID.ENABLE_AUTO_TARGET_PLAYER:
			m_iGOP.setEnableAutoTargetPlayer(bValue);
			m_iGDS.m_enableAutoTargetPlayer = bValue;
			break;
		
		case OPID.ENABLE_TOUCH_PLAYER_POPUP:
			m_iGOP.setEnableTouchPlayerPopupMenu(bValue);
			break;
		
		// Choices map back as in Convert3State (0 and 1 swap, 2 stays 2) and are stored as a byte.
		case OPID.OPERATION_TALL_TYPE:
			int val = newValue;
			switch (newValue) 
			{
			case 0:
				val = 1;
				break;
			case 1:
				val = 0;
				break;
			case 2:
				val = 2;
				break;
			}
			m_iGOP.setOperationTallType((byte)val);
			break;
		
		case OPID.OPERATION_WIDE_TYPE:
			int val2 = newValue;
			switch (newValue) 
			{
			case 0:
				val2 = 1;
				break;
			case 1:
				val2 = 0;
				break;
			case 2:
				val2 = 2;
				break;
			}
			m_iGOP.setOperationWideType((byte)val2);
			break;
		
		case OPID.AUTO_EQUIP_ENABLE:
			m_iGOP.setAutoEquipEnable(bValue);
			break;
			
		// Same inverse swap as Convert3State. Values other than 0 and 1 pass through unchanged.
		case OPID.AUTO_SKILL_TYPE:
			int val3 = newValue;
			switch (newValue) 
			{
			case 0:
				val3 = 1;
				break;
			case 1:
				val3 = 0;
				break;
			}
			m_iGOP.setAutoSkillType(val3);
			break;
			
		case OPID.AUTO_PARTY_ENABLE:
			m_iGOP.setAutoPartyEnable(bValue);
			break;
		
		case OPID.AUTO_PARTY_LOGIN_POPUP_ENABLE:
			m_iGOP.setAutoPartyLoginPopupEnable(bValue);
			break;
		
		// Uses command 1048592 instead of the option notify, with mode 2 when auto-join is on and
		// 1 when it is off.
		case OPID.PARTY_INVITE:
			if (m_isGameMain && m_iGDS.m_svoptPartyAutoJoin != bValue)
			{
				m_iGDS.m_svoptPartyAutoJoin = bValue;
				
				int mode = m_iGDS.m_svoptPartyAutoJoin ? 2 : 1;
				m_sendMessage.clientActionCommandNotifyNetOnly(
					m_iGDS.m_myPos, m_iGDS.getJumpCounter(),
					1048592, mode, 0, -1, -1);
			}
			break;

		// Outside the main game this updates the option set and GameDataSet, records 1 or 2 in
		// m_conChangeFlg according to the new value, and resets the HTTP change time to 0.
		case OPID.CONNECTION_TYPE:
			// タイトル中のみ
			if (!m_isGameMain)
			{
				bool newValue2 = bValue;
				m_iGOP.setConnectionType(newValue2);
				m_iGDS.setNetConnectionType(newValue2);
				m_iGDS.m_conChangeFlg = newValue2 ? 1 : 2;
				
				m_iGOP.setHttpChangeTime(0);
			}
			break;
		
		case OPID.ADJUST_SWIPE_DPI:
			m_iGOP.setUseSwipeAdjustForDPI(bValue);
        	// The swipe settings are copied into the character controller's control data so they
        	// take effect at once. This needs m_mcc from cleanup.
        	m_mcc.controlData.UseSwipeAdjustForDPI = m_iGOP.useSwipeAdjustForDPI();
			break;
		
		case OPID.SWIPE_CONVERT_SPEED:
			m_iGOP.setSwipeConvertSpeed(newValue);
        	m_mcc.controlData.SwipeConvertSpeed = m_iGOP.getSwipeConvertSpeed() / 100f;
			break;

        case OPID.GUI_SCALE_MODE:
			m_iGOP.setGUIScaleMode(bValue);
			break;

		case OPID.APP_ALARM:
			m_iGOP.setAppAlarmEnable(bValue);
			break;

		case OPID.SHOW_CHAT_BALLOON:
			m_iGOP.setShowChatBalloon(bValue);
			break;
			
		case OPID.SEND_BALLOON_SHOW_SEC:
			m_iGOP.setSendBalloonShowSec(newValue);
			break;
		
		case OPID.BALLOON_SHOW_EXTEND_SEC:
			m_iGOP.setBalloonShowExtendSec(newValue);
			break;
		
		case OPID.BALLOON_SHOW_TOP_LIST_SEC:
			m_iGOP.setBalloonShowToListSec(newValue);
			break;
		
		case OPID.DYNAMIC_FONT_REAL_SIZE:
			m_iGOP.setDynamicFontRealSize(bValue);
			miveVan.Text.DynamicFontRealSize = m_iGOP.isDynamicFontRealSize();
			break;

		// The old value is kept so the weather is reset only when turning off and restarted only
		// when turning on. Nothing happens when the value is unchanged or m_weather is null.
		case OPID.WEATHER_EFFECT_ENABLE:
			bool bOld = m_iGOP.isWeatherEffect();
			m_iGOP.setWeatherEffect(bValue);
			if (!m_iGOP.isWeatherEffect() && m_iGDS.m_weather != null && bOld)
			{
				// オフに
				m_iGDS.m_weather.initialize();
			}
			else if (m_iGOP.isWeatherEffect() && m_iGDS.m_weather != null && !bOld)
			{
				// オンに
				m_iGDS.m_weather.changeWeather();
			}
			break;

		// Deferred to OnCloseOption, which also reloads the character models.
		case OPID.ENABLE_HI_RESO_TEXTURE:
			break;
		
		// The texture filter mode is reapplied only when the stored flag actually changes.
		case OPID.ENABLE_TEXTURE_FILTER:
			bool oldFilte = m_iGOP.isEnableTextureFilter();
			m_iGOP.setEnableTextureFilter(bValue);
			if (oldFilte != m_iGOP.isEnableTextureFilter())
			{
				FilterMode mode = m_iGOP.isEnableTextureFilter() ? GameDataSet.textureFilterMode_HiQuarity() : GameDataSet.textureFilterMode_Standard();
				m_iGDS.changeTextureFilter(mode);
			}
			break;
		
		case OPID.PC_HEAD_SMALL_SIZE:
			m_iGDS.setHeadModelScaling(bValue);
			m_iGOP.setPcHeadSmallSize(bValue);
			break;

		// Applied only outside the main game. closeLayer compares the result with
		// m_humanModelType.
		case OPID.HUMAN_REFINE_MODEL:
			if (!m_isGameMain)
			{
				m_iGOP.setHumanRefineModel(bValue);
			}
			break;
			
		case OPID.SHOW_EFFECT_TARGET:
			int val5 = newValue;
			switch (newValue) 
			{
			case 0:
				val5 = 1;
				break;
			case 1:
				val5 = 0;
				break;
			}
			m_iGOP.setSkillEffectTarget(val5);
			break;

		case OPID.ACTION_ASSULT_MODE:
        	m_iGOP.setActionAssultMode(bValue);
        	break;
		}
	}
	
	/// <summary>
	/// Window close callback. It keeps the last window state, rebuilds local notifications only
	/// when the app alarm is on, refreshes the game menu, applies the deferred screen and hi-res
	/// settings, saves, and only then rotates the controls.
	/// </summary>
	private void OnCloseOption(OptionWindowControl2 ow)
	{
		m_lastSetting = ow.GetLastSetting();

		// ローカル通知の解除
		LocalNotify.clearAll();
		Utilwl3d.log(2, "localNotify enable:" + m_iGOP.isAppAlarmEnable());
		
		if (m_iGOP.isAppAlarmEnable())
		{
			// ローカル通知を設定
			int notifyCount = LocalNotify.setLocalNotifyAll();
			Utilwl3d.log(2, "localNotify count:" + notifyCount);
		}

		if (m_iGDS.m_gameMenu != null)
		{
			m_iGDS.m_gameMenu.UpdateMenuWindow();
		}
		
		bool bScreenSetting = false;
		// A result of int.MinValue is treated as no new value for the row, and the stored setting
		// is left untouched.
		int newValue = ow.GetOptionNewValue((int)OPID.SCREEN_SETTING);
		if (newValue != int.MinValue)
		{
			int val = newValue;
			switch (newValue)
			{
			case 0:
				val = 1;
				break;
			case 1:
				val = 0;
				break;
			}
			// For example, a stored 0 with choice 1 maps back to 0, so nothing changes and no
			// rotation is done.
			bScreenSetting = (m_iGOP.getScreenSetting() != val);
			
			if (bScreenSetting)
			{
				m_iGOP.setScreenSetting(val);
			}
		}

		int newValue2 = ow.GetOptionNewValue((int)OPID.ENABLE_HI_RESO_TEXTURE);
		if (newValue2 != int.MinValue)
		{
			bool newEnable = (newValue2 == 1);
			bool old = m_iGOP.isEnableHiResoTexture();
			m_iGOP.setEnableHiResoTexture(newEnable);
			// The static hi-res mode is set even when unchanged. Models are rebuilt only on
			// change: in the main game, or in character select.
			misaRex.GameDataSet.setUseHiResoMode(m_iGOP.isEnableHiResoTexture());
			// モデルの再ロード
			if (old != m_iGOP.isEnableHiResoTexture())
			{
				if (m_isGameMain)
				{
					ModeGameMain gameMain = (ModeGameMain) m_im.getInstance(INSTANCEID.GAMEMODE_GAMEMAIN);
					gameMain.renewAllCharacterModel();
				}
				else if (m_iGDS.getGameMode() == GameDataSet.GAMEMODE.CHARASEL2)
				{
					ModeCharaSel2 charaSel = (ModeCharaSel2) m_im.getInstance(INSTANCEID.GAMEMODE_CHARASEL2);
					charaSel.renewAllCharacterModel();
				}
			}
		}
		
		// Saved after the deferred values are set so they persist. The rotation below uses the
		// already-saved setting.
		m_iGOP.save();
        
		// Rotates the camera, the auto-run position and the input pad to the current orientation,
		// only in the main game and only when the screen setting changed.
		if (m_isGameMain && bScreenSetting)
		{
			// カメラのスクリーン縦横の入れ替え
			m_mcc.rotated();
			// オートランを起動していたらポジションを回転する
			m_mcc.ResetAutorunPosition(bScreenSetting);
			// パッドも
			InputController inputController = (InputController)m_im.getInstance(INSTANCEID.GAMEMODE_GAMEMAIN_INPUTCONTROLLER);
			inputController.Rotated(ResolutionSetting.sNowOrientation);
		}
	}
	#endregion
	
	#region IEXCLUSIVELAYER
	/// <summary>
	/// Returns false only while m_iGDS is null. A second call while already open returns true
	/// without rebuilding. In character select it sends an account action with 1 and hides the
	/// footer; closeLayer sends 0 and shows it again.
	/// </summary>
	public bool openLayer(int param)
	{
		if (m_iGDS == null) {
			return false;
		}
		if (!m_bOpenFlag) {
			m_bOpenFlag = true;
			m_bReturn = false;
			
			if (m_iGDS.getGameMode() == GameDataSet.GAMEMODE.CHARASEL2)
			{
				SendMessage sendMessage = (SendMessage) m_im.getInstance(INSTANCEID.SENDMESSAGE);
				// アカウント情報通知
				sendMessage.clientAccountActionNotify(3, -1, new String(), 1, 0, 0, new String(), new String());
				GameMain.getInstance().setAppFooter(false);
			}

			// If the window or its control is missing, no callbacks are wired, but the layer still
			// counts as open. proceed then closes it on the next frame once the window is gone.
			m_optionWindow = WLUITools.OpenPrefab(null, m_optionWindowPrefab, false, false, 100);
			if (m_optionWindow != null)
			{
				OptionWindowControl2 ow = m_optionWindow.GetComponentInChildren<OptionWindowControl2>();
				if (ow != null)
				{
					ow.onLoadOption = registerMenu; 
					ow.onCloseOption = OnCloseOption;
					ow.onUpdateOptionValue = updateOptionValue;
					ow.onDefaultOption = ResetOption;
					ow.onLightWeightOption = ResetOptionLightweight;
					ow.onCheckEnableOption = checkEnableOption;
					ow.onEventReturn = OnEventReturn;
					ow.onEventDestroy = OnEventClose;
					ow.SetEnableOpenTweenScale(m_iGOP.isAnimation());
					ow.SetLastSetting(m_lastSetting);
				}
				
				WLButtonContainer bC = m_optionWindow.GetComponent<WLButtonContainer>();
				// Bit 0 of param keeps the container buttons active. For example, param 2 has that
				// bit clear, so the buttons are deactivated.
				if (bC != null && (param & 1) == 0)
				{
					bC.SetButtonActive(false);
				}
			}

			// Snapshots taken after the window opens, for closeLayer to compare against.
			m_traConPortrait = m_iGOP.isOperationTallType();
			m_traConLandscape = m_iGOP.isOperationWideType();
			m_humanModelType = m_iGOP.isHumanRefineModel();
		}
		return true;
	}
	
	public int getType()
	{
		return 18;
	}
	
	public String getTypeName()
	{
		return new String("OPTION_WINDOW");
	}
	
	public bool isOpenLayer()
	{
		return m_bOpenFlag;
	}
	
	/// <summary>
	/// Runs once per open. It destroys the window, then in character select restores the footer and
	/// possibly switches mode, and otherwise checks the operation type. In both cases it then
	/// resets the drag HUD and the move mode.
	/// </summary>
	public void closeLayer()
	{
		if (m_bOpenFlag)
		{
			m_bOpenFlag = false;
			
			if (m_optionWindow) { UnityEngine.Object.DestroyObject(m_optionWindow); }
			m_optionWindow = null;
			
			if (m_iGDS.getGameMode() == GameDataSet.GAMEMODE.CHARASEL2)
			{
				SendMessage sendMessage = (SendMessage) m_im.getInstance(INSTANCEID.SENDMESSAGE);
				// アカウント情報通知
				sendMessage.clientAccountActionNotify(3, -1, new String(), 0, 0, 0, new String(), new String());
				GameMain.getInstance().setAppFooter(true);

				if (m_humanModelType != m_iGOP.isHumanRefineModel())
				{
					// キャラ選択の時はゲームモードを変更して再描画する
					m_iGDS.setGameMode(GameDataSet.GAMEMODE.NEWS, "COptionWindow2");
				}
			}
			else
			{
				// Uses the portrait snapshot when RotateScreenNormal is true, otherwise the
				// landscape one. Navigation is re-registered only when that orientation's type
				// went from nonzero to 0.
				bool fContinue = false;
				if (ResolutionSetting.RotateScreenNormal())
				{
					if (m_iGOP.isOperationTallType() == 0 && m_traConPortrait != 0)	{ fContinue = true; }
				}
				else
				{
					if (m_iGOP.isOperationWideType() == 0 && m_traConLandscape != 0)	{ fContinue = true; }
				}

				if (fContinue)	m_iGDS.m_gameMenu.m_menuNavi.registerTraConOperation(TraConNaviControl.DispMode.All, null);
			}

			// HUD位置初期化
			if (m_iGDS.m_MainUI.m_cameraDrag != null) { m_iGDS.m_MainUI.m_cameraDrag.Reset(); }
			if (m_iGDS.m_MainUI.m_zoomDrag != null) { m_iGDS.m_MainUI.m_zoomDrag.Reset(); }
            // In battle the move mode is set to 0 in easy-pad mode and to 2 otherwise.
            if (m_iGDS.isBattleMode())
            {
                // バトルモード中なら移動モードを設定し直す
                if (PlayerControlData.IsEasyPadMode)
                {
                    m_iGDS.setMoveMode(0);
                }
                else
                {
                    m_iGDS.setMoveMode(2);
                }
            }
		}
	}
	#endregion
	
	public void exitLayer()
	{
	}
	
	/// <summary>
	/// Runs when the Default button is pressed. It only resets the option set; saving happens in
	/// OnCloseOption.
	/// </summary>
	private void ResetOption()
	{
		m_iGOP.reset();
	}

	/// <summary>
	/// Lightweight button handler. It also leaves saving to OnCloseOption.
	/// </summary>
	private void ResetOptionLightweight()
	{
		m_iGOP.setLightweight();
	}

	/// <summary>
	/// Returns the first index whose entry is at least num, or the last index when num exceeds them
	/// all. For example, 20 gives 4 (24) and 40 gives 5. The table must be ascending.
	/// </summary>
	private int getNumTableIndex(int[] tbl, int num)
	{
        for (int i = 0; i < tbl.Length; ++i)
        {
            if (num <= tbl[i])
            {
                return i;
            }
        }

        return (tbl.Length - 1);
	}
	
	/// <summary>
	/// Closes the layer when the window object has been destroyed from elsewhere. It returns true
	/// only while open with a live window.
	/// </summary>
	public bool keyEventProceed(MultiKeyInput mkeyInput)
	{
		if (!m_bOpenFlag) {
			return false;
		}
		
		if (!m_optionWindow)
		{
			closeLayer();
			return false;
		}

		return true;
	}

	public void draw(Graphics g)
	{
	}
	
	public bool IsOpen()
	{
		return m_bOpenFlag;
	}
	
	/// <summary>
	/// Same liveness check as keyEventProceed, run each frame.
	/// </summary>
	public bool proceed(float oneFrameSpeed)
	{
		if (!m_bOpenFlag) {
			return false;
		}

		if (!m_optionWindow)
		{
			closeLayer();
			return false;
		}

		return true;
	}

	/// <summary>
	/// Reports whether the window raised its return event since the last open.
	/// </summary>
	public bool isReturnMenu()
	{
		return m_bReturn;
	}
	
	public void rotateSetting()
	{
	}
	
	/// <summary>
	/// Window return callback. The flag it sets is read through isReturnMenu.
	/// </summary>
	private void OnEventReturn()
	{
		Utilwl3d.log(2, "OnEventReturn");
		m_bReturn = true;
	}
	
	private void OnEventClose()
	{
		Utilwl3d.log(2, "OnEventClose");
	}

	/// <summary>
	/// Option ids. Each is passed to the window as an int and cast back in checkEnableOption,
	/// updateOptionValue and OnCloseOption, so one value must mean the same option in all of those
	/// places.
	/// </summary>
	public enum OPID
    {
		NONE                        = 0,
        BGM_ENABLE                  = 1,
        BGM_VOLUME                  = 2,
        PL_NAMESHOW                 = 3,
        MO_NAMESHOW                 = 4,
        CHAR_SHOWNUM                = 5,
        DISPEQUIP_OTHER             = 6,
        ALWAYS_MLOPEN               = 7,
        ID_USE_SDCARD               = 8,
        DEFAULT                     = 9,
        NPC_NAMESHOW                = 10,
        SIMPLE_MAP                  = 11,
        VIBRATION_ENABLE            = 12,
        DISPADVENTURENOTE           = 13,
        SE_ENABLE                   = 14,
        SE_VOLUME                   = 15,
        DISPMAPPOS                  = 16,
        DISPSYSTEMMESSAGE           = 17,
        DISPNAMEID                  = 18,
        OPENING_ENABLE              = 19,
        ONELINELOG_ENABLE           = 20,
        ERASELOG_ENABLE             = 21,
        MINIMAPON_INBATTLE_ENABLE   = 22,
        PARTY_INVITE                = 23,
        FRIEND_INVITE               = 24,
        MOVEBACK_MODE               = 25,
       	AUTO_EQUIP_ENABLE           = 26,
       	AUTO_SKILL_TYPE             = 27,
       	ANIMATION                   = 28,
       	CAMERA_SETTING              = 29,
		SCREEN_SETTING              = 30,
		AUTO_TRACKING_QUEST			= 31,
		OPERATION_TALL_TYPE			= 32,
		OPERATION_WIDE_TYPE			= 33,
		SHADOW_ENABLE				= 34,
		AUTO_PARTY_ENABLE			= 35,
		AUTO_PARTY_LOGIN_POPUP_ENABLE = 36,
		CONNECTION_TYPE				= 37,
		AUTO_PEP_EFFECT				= 38,
		THUMBNAIL_ENABLE        	= 39,
		ADJUST_SWIPE_DPI                = 40,
		SWIPE_CONVERT_SPEED                = 41,
		GUI_SCALE_MODE				= 42,
		APP_ALARM					= 43,

		AUTO_LOG_DISP_POS_TYPE		= 44,
		OFFICIAL_GUILD_LOG_ENABLE	= 45,
		MY_GUILD_LOG_ENABLE			= 46,
		
		SHOW_CHAT_BALLOON			= 47,
		SEND_BALLOON_SHOW_SEC		= 48,
		BALLOON_SHOW_EXTEND_SEC		= 49,
		BALLOON_SHOW_TOP_LIST_SEC	= 50,
		
		DYNAMIC_FONT_REAL_SIZE		= 51,
		WEATHER_EFFECT_ENABLE		= 52,
		PARTYMEMBER_ALWAYS_NAMESHOW = 53,
		
		DISP_SILHOUETTE 			= 54,
		ENABLE_AUTO_TARGET_PLAYER	= 55,
		ENABLE_HI_RESO_TEXTURE		= 56,	// ハイレゾテクスチャ
		ENABLE_TEXTURE_FILTER		= 57,	// テクスチャフィルター
		PC_HEAD_SMALL_SIZE			= 58,
		SHOW_EFFECT_TARGET			= 59,
		LIGHTWEIGHT					= 60,
		TRACKING_TARGET_ALWAYS_NAMESHOW = 61,
		ENABLE_TOUCH_PLAYER_POPUP	= 62,
		ACTION_ASSULT_MODE			= 63,
		HUMAN_REFINE_MODEL			= 64,
    }
}
