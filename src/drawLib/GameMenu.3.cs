/*
 * GameMenu の残りの部分: 入れ子の型(メニュー項目、メニューの積み上げ、予約スキル、アクションボタンの種類、
 * カーソル演出)と、GameMenu.cs / GameMenu.2.cs と HUD の部品が呼ぶメソッド。
 * ショートカットメニューのアイコンから各画面を開き、スキルウィンドウの選択結果を毎フレーム(proceed)処理する。
 * スプライトやレイアウトの節は描画系の代役(GuiManager)に渡すだけで、ここでは何も描かない。
 */
using UnityEngine;
using miveVan;

namespace drawLib
{
public partial class GameMenu
{
	/// <summary>メニューを1段降りるときに積む、元の階層の状態</summary>
	public class MenuPushData
	{
		public int m_menuRoot;		// 表示していた階層
		public int m_cursor;		// 選んでいた項目
		public int m_dispTop;		// 先頭に表示していた項目

		public MenuPushData(int menuRoot, int cursor, int dispTop)
		{
			m_menuRoot = menuRoot;
			m_cursor = cursor;
			m_dispTop = dispTop;
		}
	}

	/// <summary>メニュー項目1つ分</summary>
	public class MenuData
	{
		public int		m_id;			// 項目ID
		public string	m_name;			// 表示名
		public int		m_parentId;		// 親の項目ID(-1なら最上位)
		public int		m_type;			// 0:コマンド 1:下の階層を持つ
		public int		m_commandId;	// 実行するコマンド(ショートカットID)
		public int		m_class;		// 使える職業(CLASS_ALLなら全職業)
		public int		m_limitLevel;	// 使えるレベル(-1なら制限なし)
		public int		m_flag;			// 表示の設定
		public string	m_exposition;	// 説明
		public int		m_imageNo;		// アイコン画像(GuiImageIndex.IMAGE_NO、-1なら無し)
		public string	m_param;		// コマンドに渡す値

		public MenuData(int id, string name, int parentId, int type, int commandId, int classId, int limitLevel,
						int flag, string exposition, int imageNo, string param)
		{
			m_id = id;
			m_name = name;
			m_parentId = parentId;
			m_type = type;
			m_commandId = commandId;
			m_class = classId;
			m_limitLevel = limitLevel;
			m_flag = flag;
			m_exposition = exposition;
			m_imageNo = imageNo;
			m_param = param;
		}
	}

	/// <summary>詠唱中に次に使うよう予約されたスキル</summary>
	public class SkillStackData
	{
		public int m_skillId = -1;		// 予約されたスキルのID(-1なら予約なし)
	}

	/// <summary>アクションボタンの種類(ActionButtonType.ButtonTypeと同じ並び)</summary>
	public enum ActionButtonType
	{
		NORMAL,				// 通常
		ELEMENTAL_BURST,	// エレメンタルバースト
		AUTO_SKILL,			// 自動スキル
		ACTION,				// アクション攻撃
		NO_ANIMATION,		// アニメーション無し
		DISABLE,			// 非表示
	}

	/// <summary>指差しカーソルの上下の揺れ(updateCursorAnimInfoが進める)</summary>
	public class CursorAnimInfo
	{
		public float	m_animCnt = 0.0f;	// 0～-20
		public int		m_animDir = -1;		// 1:下へ -1:上へ 0:止める
	}

	/// <summary>ショートカットメニューの開閉ボタンが送るID(開閉アイコンのショートカットIDと同じ)</summary>
	public enum MESSAGE_ID
	{
		MSG_SHORTCUTMENU_OPEN	= SHORTCUT_ID_ICONOPEN,
		MSG_SHORTCUTMENU_CLOSE	= SHORTCUT_ID_ICONCLOSE,
	}

	// キー(KeyMapperの番号)
	private const int KEY_SELECT = 20;
	// スキル使用のアクションコマンド
	private const int ACTION_COMMAND_SKILL = 65542;

	//======================================================= メニューの項目

	/// <summary>
	/// メニューの元データを作る(一度だけ)。最上位の「メニュー」の下に、ショートカットメニューの
	/// 各機能を並べる。作れればtrue。
	/// </summary>
	private bool loadBaseMenuData()
	{
		if (m_menuBaseData != null)
		{
			return true;
		}
		System.Collections.Generic.List<GameMenu.MenuData> list = new System.Collections.Generic.List<GameMenu.MenuData>();
		list.Add(new GameMenu.MenuData(0, "ﾒﾆｭｰ", -1, 1, -1, CLASS_ALL, -1, 0, string.Empty, -1, string.Empty));
		for (int id = 0; id < SHORTCUT_ID_END; id++)
		{
			GuiImageIndex.IMAGE_NO icon = SHORTCUT_MENU_ICON_TBL[id][0];
			// 開閉アイコンはメニュー項目ではない
			if (id == SHORTCUT_ID_ICONOPEN || id == SHORTCUT_ID_ICONCLOSE || icon == GuiImageIndex.IMAGE_NO.MENU_ICON_END)
			{
				continue;
			}
			list.Add(new GameMenu.MenuData(id + 1, string.Empty, 0, 0, id, CLASS_ALL, -1, 0, string.Empty, (int)icon, string.Empty));
		}
		m_menuBaseData = list.ToArray();
		return m_menuBaseData.Length > 0;
	}

	/// <summary>今の階層(m_topMenuRoot)の、今の職業で使える項目を並べ直す</summary>
	private void buildMenu()
	{
		m_menuList.removeAllElements();
		for (int i = 0; i < m_menuBaseData.Length; i++)
		{
			GameMenu.MenuData data = m_menuBaseData[i];
			if (data.m_parentId != m_topMenuRoot)
			{
				continue;
			}
			if (data.m_class != CLASS_ALL && data.m_class != m_currentClass)
			{
				continue;
			}
			m_menuList.addElement(data);
		}
		m_menuData = new GameMenu.MenuData[m_menuList.size()];
		m_menuEnable = new bool[m_menuData.Length];
		for (int i = 0; i < m_menuData.Length; i++)
		{
			m_menuData[i] = (GameMenu.MenuData)m_menuList.elementAt(i);
			m_menuEnable[i] = true;
		}
		m_nowMenuRoot = m_topMenuRoot;
		m_nowCursorSelectMenu = 0;
		m_dispTopPos = 0;
	}

	/// <summary>メニュー一覧の土台をステータスバーの下に置く</summary>
	private void menuListPosition()
	{
		m_menuListBase.parent = m_guiBase;
		m_menuListBase.setPosition(MENU_BUTTON_X, MENU_BUTTON_Y + GuiImage.getH(GuiImageIndex.IMAGE_NO.PLAYER_STATUS_BAR_RECT));
	}

	//======================================================= 予約スキル

	/// <summary>予約スキルを消す</summary>
	public void initSkillStackData()
	{
		m_skillStackData = new GameMenu.SkillStackData();
	}

	/// <summary>予約スキルのID(無ければ-1)</summary>
	public int getSkillStackId()
	{
		return (m_skillStackData == null) ? -1 : m_skillStackData.m_skillId;
	}

	//======================================================= アクションボタン

	private ActionButtonControl getActionButton()
	{
		return m_actionButtonControl;
	}

	/// <summary>アクションボタンを出すか</summary>
	public bool isActionButtonDisp()
	{
		return getActionButton() != null && m_guiAttackButtonType != ActionButtonType.DISABLE;
	}

	/// <summary>アクションボタンは決定キーと同じ入力として、キャラクター操作へ渡す</summary>
	public void OnClickActionButton()
	{
		if (!isActionButtonDisp() || m_keyInput == null)
		{
			return;
		}
		long now = wrap.JavaSystem.currentTimeMillisStatic();
		m_keyInput.keyEvent(0, KEY_SELECT, now);
		m_keyInput.keyEvent(1, KEY_SELECT, now);
	}

	//======================================================= キャラクター操作への入力

	/// <summary>HUDのボタンを押したタッチを、キャラクター操作(移動・ターゲット)に使わせない</summary>
	public static void characterController_touchEventclear()
	{
		new util.MultiKeyInput().cleanup();
		miveVan.InputUnity.Reset();
	}

	/// <summary>characterController_touchEventclearと同じ(インスタンスから呼ぶ形)</summary>
	public void resetCharacterControllerEvent()
	{
		characterController_touchEventclear();
	}

	//======================================================= チュートリアル

	public bool IsTutorrialEnable()
	{
		return m_flagTutorialEnable;
	}

	public int getTutorialType()
	{
		return m_tutorialType;
	}

	//======================================================= スキルウィンドウ

	/// <summary>スキルウィンドウを開く。スキルボタンの案内中なら、その案内はこれで済む</summary>
	public void openSkillWindow()
	{
		m_nowCursorSelectMenu = 0;
		if (!loadSkillPrefab())
		{
			return;
		}
		if (m_menuNavi.mode == MenuNavi.Mode.SkillButton)
		{
			m_menuNavi.delAction(MenuNavi.Mode.SkillButton);
		}
	}

	//======================================================= ショートカットメニュー

	public bool IsGuiShortCutCtlWiedView()
	{
		return m_GuiShortCutCtlWiedView;
	}

	public int getGuiShortCutControlProcMode()
	{
		return m_GuiShortCutControlProc_Mode;
	}

	/// <summary>ショートカットメニューを閉じた(通常)表示に戻す</summary>
	public void resetShortCutCtlWiedView()
	{
		m_GuiShortCutCtlWiedView = false;
		m_GuiShortCutAnimFlag = false;
		m_GuiShortCutControlProc_Mode = GUISHORTCUTCTL_EFFECTPROC_CHECK;
		RefreshShortcutButton();
	}

	/// <summary>
	/// 旧来のショートカットアイコン(スプライト)の表示を今の状態に合わせる。
	/// メニューを広げている間だけ出し、閉じているときは隠す。
	/// </summary>
	private void RefreshShortcutButton()
	{
		if (m_guiShortcutButton == null)
		{
			return;
		}
		bool disp = m_GuiShortCutlCtlButtonEnable && m_GuiShortCutCtlWiedView;
		for (int i = 0; i < m_guiShortcutButton.Length; i++)
		{
			if (m_guiShortcutButton[i] != null)
			{
				m_guiShortcutButton[i].setDispFlag(0, disp, true);
			}
		}
	}

	/// <summary>ショートカットメニューのアイコン(ショートカットID)か開閉ボタン(MESSAGE_ID)が押された</summary>
	public void OnClickShortcutMenu(int id)
	{
		misaRex.GameDataSet gds = m_iGDS;
		switch (id)
		{
		case (int)MESSAGE_ID.MSG_SHORTCUTMENU_OPEN:
			m_GuiShortCutCtlWiedView = true;
			RefreshShortcutButton();
			break;
		case (int)MESSAGE_ID.MSG_SHORTCUTMENU_CLOSE:
			resetShortCutCtlWiedView();
			break;
		case SHORTCUT_ID_ITEMSHOP:
			gds.openItemVendorWindow();
			break;
		case SHORTCUT_ID_GACHA:
		case SHORTCUT_ID_CHARGE:
		case SHORTCUT_ID_SALE_SHOP:
			gds.openPayItemVendorWindow(true);
			break;
		case SHORTCUT_ID_DELIVERYBOX:
			gds.openDeliveryBoxWindow();
			break;
		case SHORTCUT_ID_ADVNOTE:
		case SHORTCUT_ID_TRACKING_QUEST:
		case SHORTCUT_ID_QUEST_WARP:
			gds.changeExclusiveLayer(gds.m_adventureNoteWindow, gds.m_adventureNoteWindow.getType(), true);
			break;
		case SHORTCUT_ID_BOOK:
			gds.changeExclusiveLayer(gds.m_BookWindow, gds.m_BookWindow.getType(), true);
			break;
		case SHORTCUT_ID_ACHIEVEMENT:
			gds.changeExclusiveLayer(gds.m_achievementWindow, gds.m_achievementWindow.getType(), true, misaRex.CAchievementWindow.ACHIEVEMENT_MODE_NORMAL);
			break;
		case SHORTCUT_ID_PARTY_WANTED:
			gds.changeExclusiveLayer(gds.m_partyRecruitWindow, gds.m_partyRecruitWindow.getType(), true);
			break;
		case SHORTCUT_ID_PARTY_DETAIL:
		case SHORTCUT_ID_PARTY_WARP_OK:
			gds.changeExclusiveLayer(gds.m_partyRecruitInfoWindow, gds.m_partyRecruitInfoWindow.getType(), true);
			break;
		case SHORTCUT_ID_PARTY_MATCHING:
			gds.changeExclusiveLayer(gds.m_partyRecruitRequestWaitWindow, gds.m_partyRecruitRequestWaitWindow.getType(), true);
			break;
		case SHORTCUT_ID_OPERATION_NAVI:
			gds.changeExclusiveLayer(gds.m_operationNaviWindow, gds.m_operationNaviWindow.getType(), true);
			break;
		default:
			// 鍛錬・自動パーティ・ボス・防衛戦・支援確認・称号・ファインダーは、
			// それぞれの通知から開く画面なので、ここでは何も開かない
			belmelin.Utilwl3d.log(2, "GameMenu.OnClickShortcutMenu: no screen for shortcut " + id);
			break;
		}
	}

	//======================================================= 毎フレーム

	/// <summary>
	/// 毎フレームの処理。スキルウィンドウで選ばれた結果を実行し、指差しカーソルと
	/// ショートカットの残り時間の表示を進める。
	/// </summary>
	public void proceed()
	{
		if (m_skillClickType != SkillWindowControl.ClickType.None)
		{
			SkillWindowControl.ClickType type = m_skillClickType;
			m_skillClickType = SkillWindowControl.ClickType.None;
			if (type == SkillWindowControl.ClickType.Select)
			{
				useSelectSkill();
			}
			// 選択・戻る・閉じる・スキルツリーのどれでもスキルウィンドウは閉じる
			closeSkillWindow();
			m_iGDS.shortcutMoveFlag = false;
		}

		updateCursorAnimInfo(m_shortcutCursorAnimInfo);
		if (m_guiShortcutButton != null)
		{
			updateTrackingQuestInfoCursor();
			updateSpriteTime();
		}
	}

	// スキルウィンドウで選ばれたスキルを使う
	private void useSelectSkill()
	{
		misaRex.SkillDataSet sds = m_iGDS.m_skillShortCutWindow.getSkillDataSet(m_selectCommand);
		m_selectCommand = -1;
		if (sds == null)
		{
			return;
		}
		misaRex.SendMessage sendMessage = (misaRex.SendMessage)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.SENDMESSAGE);
		sendMessage.clientActionCommandNotify(m_iGDS.m_myPos, m_iGDS.getJumpCounter(), ACTION_COMMAND_SKILL, sds.m_id, sds.m_targetType, sds.m_name);
	}

	/// <summary>
	/// ショートカットアイコンidの残り時間(ミリ秒)を「分:秒」で表示する。
	/// 数字はsetSpriteChildTimerで作った子(名前_time0～3、4はコロン)。1分を切ると赤い数字。
	/// </summary>
	private void updateSpriteTime(int id, long timeMs)
	{
		string name = getSpriteChildTimerName(id);
		if (name == null || m_guiShortcutButton[id] == null)
		{
			return;
		}
		long sec = (timeMs < 0) ? 0 : timeMs / 1000;
		int min = (int)System.Math.Min(sec / 60, 99);
		int[] digits = { min / 10, min % 10, (int)(sec % 60) / 10, (int)(sec % 60) % 10 };
		int red = (sec < 60) ? (int)GuiImageIndex.IMAGE_NO.BOSS_RED_NUM_0 - (int)GuiImageIndex.IMAGE_NO.BOSS_WHITE_NUM_0 : 0;
		for (int i = 0; i < digits.Length; i++)
		{
			SpriteObject digit = (SpriteObject)m_guiShortcutButton[id].GetChild(name + "_time" + i);
			if (digit == null)
			{
				continue;
			}
			GuiImageIndex.IMAGE_NO image = (GuiImageIndex.IMAGE_NO)((int)GuiImageIndex.IMAGE_NO.BOSS_WHITE_NUM_0 + red + digits[i]);
			digit.setUV(GuiImage.getX(image), GuiImage.getY(image));
		}
	}

	// setSpriteChildTimerが付ける子の名前
	private static string getSpriteChildTimerName(int id)
	{
		switch (id)
		{
		case 7:							return "Raidboss";
		case 9:							return "DefensiveWar01";
		case 10:						return "DefensiveWar02";
		case SHORTCUT_ID_PARTY_WARP_OK:	return "PartyWarpOK";
		case SHORTCUT_ID_SALE_SHOP:		return "SaleShop";
		default:						return null;
		}
	}
}
}
