/*
 * Runs the in-game menu's on-screen parts. It loads and tears down the skill window prefab, turns
 * its clicks into menu state, and returns the reason a shortcut skill cannot fire.
 * CreateMenuWindow builds the base layout object and the status bar, then CreateGUIShortCutIcon
 * builds the 27 shortcut sprites and attaches timer, quest text, badge or achievement children to
 * chosen indices, and Rotated then positions everything. UpdateMenuWindow and every screen turn
 * run Rotated again. The later updaters find those children again by their name or fromName
 * strings, so the strings used at creation and at update must stay identical.
 */
using System;
using UnityEngine;


namespace drawLib
{
public partial class GameMenu: miveVan.IRotatedScreen
{
	/// <summary>
	/// スキル発動ボタンをスキルウィンドウボタンに切りかえる.
	/// </summary>
	/// <returns></returns>
	private bool loadSkillPrefab()
	{
		// 既に読み込まれているなら終了
		if(m_skillWindowObj != null)
		{
			// Calling this repeatedly is harmless: the window is built once and later calls report
			// success without loading again.
			return true;
		}
		
		// UIRootのキャッシュ
		GameObject uiRoot = GameObject.Find("UI Root");
		// Without the root there is nothing to parent the window to, so it stops before loading
		// the prefab and returns false for the caller to handle.
		if(uiRoot == null)
		{
			belmelin.Utilwl3d.log(belmelin.Utilwl3d.LOG_LEVEL.ERROR, "UI Root Not Found!");
			return false;
		}
		
		// prefabを取得
		GameObject prefab = (GameObject)Resources.Load(PREFAB_SKILL_WINDOW);
		if(prefab == null)
		{
			belmelin.Utilwl3d.log(belmelin.Utilwl3d.LOG_LEVEL.ERROR, PREFAB_SKILL_WINDOW + " load error!");
			return false;
		}
		
		// prefabをUIRootの子として配置
		m_skillWindowObj = (GameObject)GameObject.Instantiate(prefab);
		// Reparenting keeps the old world transform, so local position, rotation and scale are
		// reset right after; otherwise the window would not sit at the root's origin at scale 1.
		m_skillWindowObj.transform.parent = uiRoot.transform;
		m_skillWindowObj.transform.localPosition = Vector3.zero;
		m_skillWindowObj.transform.localRotation = Quaternion.identity;
		m_skillWindowObj.transform.localScale = new Vector3(1f,1f,1f);
		
		// コントールクラスをキャッシュ
		m_skillWindowControl = m_skillWindowObj.GetComponent<SkillWindowControl>();
		// Clicks inside the window come back through OnSkillClickNotice, and the click type is
		// reset so that no stale value from an earlier window stays behind.
		m_skillWindowControl.OnClickNotice = this.OnSkillClickNotice;
		m_skillClickType = SkillWindowControl.ClickType.None;
		
		// 指示ダイアログ表示
		if(m_menuNavi.mode == MenuNavi.Mode.SkillButton)
		{
			// The guide dialog opens only while the menu navigation is in its skill-button step.
			m_skillWindowControl.openDialog(util.Util.getGameMessage(683).ToString(),
											util.Util.getGameMessage(713).ToString());
		}
		
		return true;
	}
	
	/// <summary>
	/// Converts a skill window click into m_nowCursorSelectMenu values: -1 or -2 close the window
	/// (-2 when shortcutMoveFlag is set), and -3 moves to the skill tree. m_skillClickType records
	/// the click only when a case completes, so a refused Select leaves it unchanged.
	/// </summary>
	public void OnSkillClickNotice(SkillWindowControl.ClickType type, int index)
	{
		switch(type)
		{
		case SkillWindowControl.ClickType.Select:
			// An empty string means the skill can be used, so only then is the index stored as the
			// chosen command.
			string disabledMessage = updateSkillStatus(index);
			if(disabledMessage.Length == 0)
			{
				m_selectCommand = index;
				
				// ウィンドウを閉じる
				m_nowCursorSelectMenu = (m_iGDS.shortcutMoveFlag ? -2:-1);
			}
			else
			{
				// スキルの発動が不可ならウィンドウを閉じない
				return;
			}
			break;
		case SkillWindowControl.ClickType.Back:
			// 戻るのでウィンドウを閉じる
			m_nowCursorSelectMenu = (m_iGDS.shortcutMoveFlag ? -2:-1);
			break;
		case SkillWindowControl.ClickType.Close:
			// 閉じるので、選択情報を送らずウィンドウを閉じる
			m_nowCursorSelectMenu = -2;
			break;
		case SkillWindowControl.ClickType.Skilltree:
			// スキルツリー画面に遷移する
			m_nowCursorSelectMenu = -3;
			break;
		default:
			// 何もしない
			return;
		}
		
		// クリック情報更新
		m_skillClickType = type;
	}
	
	// スキルの発動状態のメッセージを返す。発動可能の場合は空文字を返す
	public string updateSkillStatus(int index)
	{
		// Returns the message for the first failing check, or an empty string when the skill can
		// be used. An empty shortcut slot (null SkillDataSet) also returns empty, so the caller
		// treats it as usable.
		string msg = string.Empty;
		misaRex.GameDataSet iGDS = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET);
		dradeVik.DrawObjectManager Odm = (dradeVik.DrawObjectManager)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.DRAWOBJECT_MANAGER);

		
		misaRex.SkillDataSet sds = iGDS.m_skillShortCutWindow.getSkillDataSet(index);
		
		if(sds == null)
		{
			return msg;
		}
        bool bCanUse = true;
        // The target and distance check runs only when m_targetType is not 3, m_subTargetType is
        // not 0 and m_targetRange is not negative. It fails when nothing is selected, when the
        // selected object rejects the target type, or when the distance is out of range.
        if (sds.m_targetType != 3 && sds.m_subTargetType != 0) // 特別対応
        {
            if (sds.m_targetRange >= 0)
            {
                dradeVik.DrawObjectManagerObject pdme = Odm.getSelect();
                if (pdme == null)
                {
                    bCanUse = false;
                }
                else
                {
                    if (pdme.okTargetType(sds.m_targetType) == false)
                    {
                        bCanUse = false;
                    }
                    else
                    {
                        float cdist = pdme.calcAttackDist(iGDS.m_myPos, iGDS.m_myModelAddBattleRadiusXZ);
                        // The distance is truncated before the comparison. With range 5, a
                        // distance of 5.7 becomes 5 and passes, while 6.2 becomes 6 and fails.
                        if ((int)cdist > sds.m_targetRange)
                        {
                            bCanUse = false;
                        }
                    }
                }
            }
        }
		if(!bCanUse)
		{
			msg = util.Util.getGameMessage(1527).ToString();
		}
		
		// These state checks run after the range check and replace its message. Among themselves
		// only the first failing one is reported, in this order: actable, silence, downtime,
		// elemental charge, mana.
		if(!iGDS.m_myStatus.isActable())
		{
			msg = util.Util.getGameMessage(1520).ToString();
		}
		else if(iGDS.m_myStatus.isSilence())
		{
			msg = util.Util.getGameMessage(1521).ToString();
		}
		else if(!iGDS.checkSkillDowntime(sds.getId()))
		{
			msg = util.Util.getGameMessage(1522).ToString();
		}
		else if(!iGDS.checkElementalCharge(sds.getId()))
		{
			msg = util.Util.getGameMessage(1526).ToString();
		}
		else if(iGDS.getMyMana() < sds.m_needMana)
		{
			msg = util.Util.getGameMessage(1528).ToString();
		}
		
		return msg;
	}
	
	/// <summary>
	/// リキャストバーの描画カラーを取得する
	/// </summary>
	/// <returns>The skill recast bar color.</returns>
	/// <param name="sds">Sds.</param>
	public int getSkillRecastBarColor(misaRex.SkillDataSet sds)
	{
		// White is the result for any m_skillEffectType outside 0 to 4. Each of those five values
		// has its own recast bar color.
		int color = Graphics.getColorOfRGB(255,255,255);
		
		// スキルの属性毎に色を変更する
		switch(sds.m_skillEffectType)
		{
		case 0:
			color = Graphics.getColorOfRGB(224,255,249);
			break;
		case 1:
			color = Graphics.getColorOfRGB(101,255,53);
			break;
		case 2:
			color = Graphics.getColorOfRGB(255,150,0);
			break;
		case 3:
			color = Graphics.getColorOfRGB(255,141,221);
			break;
		case 4:
			color = Graphics.getColorOfRGB(63,189,255);
			break;
		}
		
		return color;
	}
	
	// スキルのヘッダー表示を終了する
	public bool closeSkillWindow()
	{
		// Returns true if either the control or the instantiated object existed. Release comes
		// before Destroy, so the control is released while its object is still alive.
		bool isFinish = false;
		
		if(m_skillWindowControl != null)
		{
			m_skillWindowControl.release();
			isFinish = true;
		}
		
		// 完全に終了したらnullにしておく
		if(m_skillWindowObj != null)
		{
			// prefabをインスタンス下したモデルを廃棄
			GameObject.Destroy(m_skillWindowObj);
			// Clearing the field lets loadSkillPrefab build a new window on the next open instead
			// of returning early.
			m_skillWindowObj = null;
			isFinish = true;
		}
		
		return(isFinish);
	}
	
	public void quickPlay_down()
	{
	}
	/**
	*	ドラッグ開始時＋ドラッグ中の1回目実行
	*/
	private void DragObjectSet(wrap.String name)
	{
		// The mouse position is divided by the layout scale to get virtual-screen units. Unity's
		// mouse Y grows upward, so it is flipped against VirtualScrHeight. For example, with
		// AdjustScaleY 2, a mouse y of 400 and a virtual height of 960 the result is 960 - 200 =
		// 760.
		float x = UnityEngine.Input.mousePosition.x / miveVan.LayoutObject.AdjustScaleX;
		float y = UnityEngine.Input.mousePosition.y / miveVan.LayoutObject.AdjustScaleY;
		m_DragObject = new GuiElement(GuiImageIndex.IMAGE_NO.TEST_NEED_SWAP,
										(int)x , miveVan.LayoutObject.VirtualScrHeight - (int)y  , (miveVan.LayoutObject)null);
		// Priority 4000 is above the menu base (3250) and the shortcut icons (3550), so the
		// dragged image is drawn over them.
		m_DragObject.sprite.priority = 4000;
		m_DragObject.sprite.setDispFlag(0,true ,false);	// 1枚目表示
	}
	/**
	*	ドラッグ終了時
	*/
	private void DragObjectInit()
	{
		//遅延消去(DragメソッドのGuiElementのため消去すると落ちる)
		m_DragObject = null;
	}
	
	/// <summary>
	/// Called when the screen turns; CreateMenuWindow registers this object for those calls.
	/// Portrait and upside-down portrait count as the new UI. Any other orientation switches the
	/// shortcut row back to horizontal.
	/// </summary>
	public void Rotated(UnityEngine.ScreenOrientation orientation)
	{
		int sx,sy;

        bool isNewUI = orientation == ScreenOrientation.Portrait || orientation == ScreenOrientation.PortraitUpsideDown;
        var gameMain = misaRex.GameMain.getInstance();
		
		
		if(m_guiBase != null)
		{
            
			//アニメーション停止する。(new LayoutAnimation_Position())
			m_guiBase.ReleaseAnimation(typeof( miveVan.LayoutAnimation_Position));
			//座標を取得			
			sx = GuiImage.getW( GuiImageIndex.IMAGE_NO.PLAYER_STATUS_BAR_RECT )/2+MENU_BUTTON_X;
			// The base is centred on the status bar image plus the MENU_BUTTON offsets, and those
			// values are then scaled to the current resolution.
			sy = GuiImage.getH( GuiImageIndex.IMAGE_NO.PLAYER_STATUS_BAR_RECT )/2+MENU_BUTTON_Y;
			//現在の解像度に合わせて設定
			sx = (int)miveVan.LayoutObject.getAdjustPositionX(sx);
			sy = (int)miveVan.LayoutObject.getAdjustPositionY(sy);
			m_guiBase.setPosition( sx ,sy );
		}
		
		if (m_guiShortcutButton != null)
		{
			// Each shortcut cell is the selected icon's size plus 10 pixels of padding in both
			// directions. The layout is registered again on every turn so that the current HUD
			// scale is used.
			m_shortcutLayoutObj = gameMain.m_baseUILayout.@set(DrawTypeDefine.LAYOUTID_BASEUI.MENU_STATUSBAR_SHORTCUT, DrawTypeDefine.LAYOUT_TYPE.HORIZONTAL,
				(GuiImage.getW(GuiImageIndex.IMAGE_NO.MAINMENU_SHORTCUT_ON_SEL) + 10), (GuiImage.getH(GuiImageIndex.IMAGE_NO.MAINMENU_SHORTCUT_ON_SEL) + 10),
				CBaseUILayout.getAdjustScaleHUD(miveVan.LayoutObject.AdjustBaseScale, 1.0f));
			if (!isNewUI)
			{
				gameMain.m_baseUILayout.changeTypeHorizontal(DrawTypeDefine.LAYOUTID_BASEUI.MENU_STATUSBAR_SHORTCUT);
			}
			
			// A new looping counter is created on each turn, so the shortcut icon animation starts
			// again from the beginning.
			m_shortcutIconAnimeCounter = new animeCounter();
			m_shortcutIconAnimeCounter.setParam(SHORTCUT_ICON_ANIMATION_TIME, 10);
			m_shortcutIconAnimeCounter.setLoopFlag(true);
			m_shortcutIconAnimeCounter.start();
		}

		// This runs even when there are no shortcut buttons, because it only repositions whatever
		// layout is registered under this ID.
		gameMain.m_baseUILayout.setPosition(DrawTypeDefine.LAYOUTID_BASEUI.MENU_STATUSBAR_SHORTCUT);
		
		if (getActionButton() != null) {
			sx = (int)miveVan.LayoutObject.getAdjustPositionX(GuiImage.getW(GuiImageIndex.IMAGE_NO.MAIN_AUTOSKILL_SEL) / 2);
			sy = (int)miveVan.LayoutObject.getAdjustPositionY((GuiImage.getH(GuiImageIndex.IMAGE_NO.MAIN_AUTOSKILL_SEL) / 2) + 10);
			// The attack button's layout is registered in UpdateMenuWindow; this only moves it for
			// the new orientation.
			gameMain.m_baseUILayout.setPosition(DrawTypeDefine.LAYOUTID_BASEUI.MENU_ATTACKBUTTON);
		}	
		
		// The main UI receives the orientation last, after this menu's own parts are placed.
		m_iGDS.m_MainUI.rotated(orientation);
    }
	
	private void CreateMenuWindow()
	{
		/*
		 * メインのウィンドウ
		 */
		//レイアウト設定 (単位:ピクセル, アンカー:左上)
		if(	m_guiBase != null)
		{
			// Releasing the old base with its children first keeps the previous status bar and its
			// children from being left behind when the window is built again.
			m_guiBase.releaseWithChild();
		}

		//ベース（ステータスとメニュー両方を乗せる土台）
		m_guiBase = new miveVan.LayoutObject();
		m_guiBase.setPosition( 0 ,0 );
		// Alpha 0 makes the base invisible; it only carries its children and their positions.
		m_guiBase.priority=3250;
		m_guiBase.alpha = 0;
		// The base is registered with the GUI manager before its children are attached to it.
		GuiManager.instance().addObj( m_guiBase );
		
		//スライド判定Rect
		m_guiWinBtnSlideRect 	= new miveVan.RectObject("GMS");
		m_guiWinBtnSlideRect.setPosition( 0 ,0 );
		// The slide-detection area is a fixed 640 by 80 box at the base's origin.
		m_guiWinBtnSlideRect.setWH( 640 , 80 );
		m_guiWinBtnSlideRect.parent = m_guiBase;
		
		try{
			m_guiWindow = new GuiElement( GuiImageIndex.IMAGE_NO.PLAYER_STATUS_BAR_RECT ,0 , 0 , m_guiBase );
			m_guiWindowButton = new GuiButton( GuiImageIndex.IMAGE_NO.PLAYER_STATUS_BAR_RECT ,
											 GuiImageIndex.IMAGE_NO.PLAYER_STATUS_BAR_RECT,
											 0 ,2 , string.Empty ,  30,false, true ); 
			int w = GuiImage.getW(GuiImageIndex.IMAGE_NO.PLAYER_STATUS_BAR_RECT);
			int h = GuiImage.getH(GuiImageIndex.IMAGE_NO.PLAYER_STATUS_BAR_RECT);
			// The button takes the status bar image's full size, so the whole bar responds to
			// touch.
			m_guiWindowButton.setWH( w,h);
			m_menuListBase = new miveVan.LayoutObject( );
			menuListPosition();
		}catch{
			belmelin.Utilwl3d.log(belmelin.Utilwl3d.LOG_LEVEL.ERROR, "MENUWINDOW_NEW_ERROR");
		}
		// The button is parented to the window sprite, so it moves together with the status bar.
		m_guiWindowButton.parent = m_guiWindow.sprite;
		
		m_guiAttackButtonType = ActionButtonType.NORMAL;
		
		// The shortcut icons must exist before Rotated runs, because Rotated builds their layout.
		CreateGUIShortCutIcon();

		Rotated(miveVan.ResolutionSetting.sNowOrientation);
		// Registration comes last, so later screen turns call Rotated only on a fully built menu.
		GuiManager.instance().addRotateInfoObj(this);
	}
	
	public void UpdateMenuWindow()
	{
        // The attack button layout is registered only when an action button exists. Its height is
        // the image height minus 10.
        if (getActionButton() != null) {
        	misaRex.GameMain gameMain = misaRex.GameMain.getInstance();
            int actionW = GuiImage.getW(GuiImageIndex.IMAGE_NO.MAIN_ACTION);
            int actionH = GuiImage.getH(GuiImageIndex.IMAGE_NO.MAIN_ACTION);
            m_attackButtonLayoutObj = gameMain.m_baseUILayout.@set(DrawTypeDefine.LAYOUTID_BASEUI.MENU_ATTACKBUTTON, DrawTypeDefine.LAYOUT_TYPE.HORIZONTAL, actionW, actionH - 10, CBaseUILayout.getAdjustScaleHUD(miveVan.LayoutObject.AdjustBaseScale, 1.0f));
        }	
		
		//表示位置を設定する
		Rotated(miveVan.ResolutionSetting.sNowOrientation);
		//スキル発動のショートカット
		if(m_sa != null)
		{
			// The skill shortcut cells are rearranged after the menu itself has been placed.
			m_sa.rotateSetting();// 画面回転時にセルの配置を変更する	
		}
	}
	
	private void CreateGUIShortCutIcon()
	{
		if (m_guiShortcutButton != null){
			// Old icons are released before the array is replaced, so a rebuild does not leave the
			// previous 27 sprites registered.
			GuiManager.releaseArray(m_guiShortcutButton, true);
		}
		if (m_GuiShortCutControl != null) {
			m_GuiShortCutControl = null;
		}

		// Icon indices 0 to 26 are fixed. The switch below and the update methods (0 badge, 2
		// quest info, 7/9/10 and the two constants timers, 25 achievement) rely on these same
		// indices.
		m_guiShortcutButton = new miveVan.SpriteObject[27];
		for(int a=0;a<27;a++)
		{		
			m_guiShortcutButton[a] = GuiElement.CreateShortcutIcon(a, 0, 0);
			m_guiShortcutButton[a].priority = 3550;
			//バトル前計算付色選択クラスを追加
			miveVan.LayoutAnimation_HitCheck haneim = new miveVan.LayoutAnimation_HitCheck( 0 );//0は色番号
			// The hit-check animation turns the icon gray (128,128,128) while it is pressed and
			// white otherwise.
			haneim.setPushedColor(Graphics.getColorOfRGB(255, 255, 255),
									Graphics.getColorOfRGB(128, 128, 128),
									Graphics.getColorOfRGB(255, 255, 255));
			m_guiShortcutButton[a].AddAnimation(haneim);
			
			switch(a){
			case 1:
				break;
			case 7:
			case 9:
			case 10:
			case SHORTCUT_ID_PARTY_WARP_OK:
			case SHORTCUT_ID_SALE_SHOP:
				setSpriteChildTimer(a);
				break;
			case 2:
				setSpriteChildInfo(a);
				break;
			case 0:
				setSpriteBadge(a);
				break;
			case 25:
				setShortcutAchievementInfo(a);
				break;
			}
		}
		
		//ショートカットボタン リスト初期化
		m_GuiShortCutControl = new GuiShortCutControl[ GUISHORTCUT_CONTRIOL_MAX ];
		for( int i=0; i<GUISHORTCUT_CONTRIOL_MAX; i++ ){
			m_GuiShortCutControl[ i ] = new GuiShortCutControl();
		}
		
		//初期アイテム
		RefreshShortcutButton();
	}
	
	/// <summary>
	/// シェアドすがた子用のインフォを設定する.
	/// </summary>
	private void setSpriteChildInfo(int id)
	{
		// The name strings "TrackingQuestInfo", "info0", "info1" and "infomapname" are the keys
		// updateSpriteChildInfo uses to find these texts, so they must match there.
		string key = "TrackingQuestInfo";
		
		// 既存ならいったん削除
		miveVan.LayoutObject lobj = m_guiShortcutButton[id].GetChild(key);
		if(lobj != null)
		{
			lobj.releaseWithChild();
		}
		
		// アトラスとインデックス
		miveVan.FontObject font = GuiManager.defaultFont;
		miveVan.LayoutObject parent;
		int x, y;
		
		// 子供を作成
		parent = new miveVan.LayoutObject();
		x = 0;
		// The text group is anchored at half the icon height, and the lines are then placed upward
		// from that point.
		y = m_guiShortcutButton[id].h / 2;
		parent.setPosition(x, y);
		parent.parent = m_guiShortcutButton[id];
		parent.hidden = m_guiShortcutButton[id].hidden;
		parent.fromName = key;
		parent.name = key;
		
		float scale = GUISHORTCUT_CHILD_INFO_SCALE;
		// Line spacing is the scaled font height plus one pixel. For example, a font height of 20
		// at scale 0.5 gives 11, so the info lines sit at -44 and -33 and the map name at -55.
		int fontHeight = (int)(font.getHeight() * scale) + 1;
		int baseY = -fontHeight * 4;
		
		string[] sInit = {"", ""};
		string sMapName = "";

		// 表示文字
		for(int i = 0; i < 2; i ++)
		{
			// The texts start empty, so x is 0 here. updateSpriteChildInfo centres them again when
			// real text arrives.
			x = (int)(-font.getBBoxWidth(sInit[i].ToString()) / 2 * scale);
			y = baseY + fontHeight * i;
			
			miveVan.Text text = new miveVan.Text();
			text.text = sInit[i];
			text.font = font;
			text.setPosition(x, y);
			text.priority = 2;
			text.setScale(scale, scale);
			text.fromName = "info" + i;
			text.name = text.fromName;
			text.parent = parent;
			// Each text copies the icon's hidden state, so it appears and disappears together with
			// its icon.
			text.hidden = parent.hidden;
			text.effectAlpha = 1;
			GuiManager.instance().addObj(text);
		}
		
		// mapnameはちょっと特別
		baseY = baseY - fontHeight;
		x = (int)(-font.getBBoxWidth(sMapName.ToString()) / 2 * scale);
		y = baseY;
		miveVan.Text mapname = new miveVan.Text();
		mapname.text = sMapName;
		mapname.font = font;
		mapname.setPosition(x, y);
		mapname.priority = 2;
		mapname.setScale(scale, scale);
		mapname.fromName = "infomapname";
		mapname.name = mapname.fromName;
		mapname.parent = parent;
		mapname.hidden = parent.hidden;
		mapname.effectAlpha = 1;
		GuiManager.instance().addObj(mapname);
	}
	
	/// <summary>
	/// 進行状況表示タイプ：達成の子情報.
	/// </summary>
	/// <param name="id">Identifier.</param>
	private void setShortcutAchievementInfo(int id)
	{
		string key = "ShortcutAchievementInfo";
		
		// 既存ならいったん削除
		miveVan.LayoutObject lobj = m_guiShortcutButton[id].GetChild(key);
		if(lobj != null)
		{
			lobj.releaseWithChild();
		}
		
		// アトラスとインデックス
		miveVan.FontObject font = GuiManager.defaultFont;
		miveVan.LayoutObject parent;
		int x, y;
		
		// 子供を作成
		parent = new miveVan.LayoutObject();
		x = 0;
		y = m_guiShortcutButton[id].h / 2;
		parent.setPosition(x, y);
		parent.parent = m_guiShortcutButton[id];
		parent.hidden = m_guiShortcutButton[id].hidden;
		parent.fromName = key;
		parent.name = key;
		
		float scale = GUISHORTCUT_CHILD_INFO_SCALE;
		int fontHeight = (int)(font.getHeight() * scale) + 1;
		// Before the loop y is -4 line heights. Adding fontHeight*i gives -4 line heights for the
		// first text and -3 for the second, the same layout as the quest info lines.
		y = -fontHeight * 4;
		
		// These texts are filled in once, when the icon is created, and centred on their own
		// width.
		string[] sInit = {util.Util.getGameMessage(2714).ToString(), util.Util.getGameMessage(2715).ToString()};
		string infoText = "infoText";

		// 表示文字
		for(int i = 0; i < 2; i ++)
		{
			x = (int)(-font.getBBoxWidth(sInit[i].ToString()) / 2 * scale);
			y = y + fontHeight * i;
			
			miveVan.Text text = new miveVan.Text();
			text.text = sInit[i];
			text.font = font;
			text.setPosition(x, y);
			text.priority = 2;
			text.setScale(scale, scale);
			text.fromName = infoText + i;
			text.name = text.fromName;
			text.parent = parent;
			text.hidden = parent.hidden;
			text.effectAlpha = 1;
			text.setColor(1, 1, 1);
			GuiManager.instance().addObj(text);
		}
	}
	
	/// <summary>
	/// シェアドすがたの子供の内容を更新する.
	/// </summary>
	/// <param name="id">Identifier.</param>
	/// <param name="infoList">Info list.</param>
	/// <param name="infoMapName">Info map name.</param>
	/// <param name="infoType">Info type.</param>
	private void updateSpriteChildInfo(int id, wrap.String[] infoList , 
									  wrap.String infoMapName, 
									  misaRex.GameDataSet.QuestProgressInfoType infoType)
	{
		string key = "TrackingQuestInfo";
		
		// 子供を取得
		miveVan.LayoutObject lobj = m_guiShortcutButton[id].GetChild(key);
		// If the quest info child was never created (icon 2 not built), nothing is updated.
		if(lobj == null)
		{
			return;
		}
		
		miveVan.FontObject font = GuiManager.defaultFont;

		// Info
		string infoKey = "info";
		
		for(int i = 0; i < 2; i ++)
		{
			miveVan.Text info = (miveVan.Text)lobj.GetChild(infoKey + i);
			if(info == null)
			{
				// The loop stops at the first missing text child, and any later lines are left
				// unchanged.
				break;
			}
			
			// A null list, a list that is too short or a null entry blanks that line instead of
			// leaving old text on screen.
			if(infoList == null || i >=infoList.Length || infoList[i] == null)
			{
				info.text = "";
				continue;
			}
			
			// サイズ調整
			float scale = GUISHORTCUT_CHILD_INFO_SCALE;
			// The line is centred on the icon by shifting it left by half of its scaled width. For
			// example, a 100-wide string at scale 0.5 gets x = -25.
			int x = (int)(-font.getBBoxWidth(infoList[i].ToString()) / 2 * scale);
			info.x = x;
			info.text = infoList[i].ToString();
			
			// タイプ別カラー
			switch(infoType)
			{
			// QUEST and TRACKING lines are drawn in red (255,64,64); all other types are drawn in
			// white.
			case misaRex.GameDataSet.QuestProgressInfoType.QUEST:
			case misaRex.GameDataSet.QuestProgressInfoType.TRACKING:
				info.setColorRGB(255, 64, 64);
				break;
			default:
				info.setColorRGB(255, 255, 255);
				break;
			}
		}

		string mapnameKey = "infomapname";
		miveVan.Text mapname = (miveVan.Text)lobj.GetChild(mapnameKey);
		if(mapname != null)
		{
			// A null map name blanks the map name line and ends the update.
			if(infoMapName == null)
			{
				mapname.text = "";
				return;
			}

			// サイズ調整
			float scale = GUISHORTCUT_CHILD_INFO_SCALE;
			int x = (int)(-font.getBBoxWidth(infoMapName.ToString()) / 2 * scale);
			mapname.x = x;
			mapname.text = infoMapName.ToString();
		}
	}
	
	/// <summary>
	/// シェアドTrackingQuestInfoの子供の内容を更新する.
	/// </summary>
	/// <param name="infoList">Info list.</param>
	/// <param name="infoMapName">Info map name.</param>
	/// <param name="infoType">Info type.</param>
	public void updateTrackingQuestInfo(wrap.String[] infoList , 
									    wrap.String infoMapName, 
									    misaRex.GameDataSet.QuestProgressInfoType infoType)
	{
		// Index 2 is the icon that received the quest info children in CreateGUIShortCutIcon.
		updateSpriteChildInfo(2, infoList, infoMapName, infoType);
		
		// The pointer cursor is shown only when the game data asks for it and the control mode is
		// not 9.
		bool showCursor = m_iGDS.showQuestProgressInfoCursor() && !(m_iGDS.getControlMode() == 9);
		updateSpriteCursor(2, showCursor, m_shortcutCursorAnimInfo.m_animCnt);
		
		// ShortCutMenuControlクラスの処理
		if(m_shortcutMenuControl != null)
		{
			string qinfo = string.Empty;
			
			if(infoList != null) {
				if( infoList.Length > 0 && infoList[0] != null ) qinfo = infoList[0].ToString();
				if( infoList.Length > 1 && infoList[1] != null) qinfo = qinfo + "\n" + infoList[1].ToString();
			}
			if(infoMapName != null) qinfo = infoMapName.ToString() + "\n" + qinfo;
			
			m_shortcutMenuControl.updateQuestInfo(qinfo , infoType);
		}
	}
	
	/// <summary>
	/// シェアドすがたのカーソル演出だけを有効にする.
	/// </summary>
	private void updateTrackingQuestInfoCursor()
	{
		// Updates only the pointer on icon 2 and leaves the text alone, so it can run each frame
		// with the current animation offset.
		bool showCursor = m_iGDS.showQuestProgressInfoCursor() && !(m_iGDS.getControlMode() == 9);
		updateSpriteCursor(2, showCursor, m_shortcutCursorAnimInfo.m_animCnt);
	}
	
	
	/// <summary>
	/// ガチャ用バッジを設定する.
	/// </summary>
	/// <param name="id">Identifier.</param>
	private void setSpriteBadge(int id)
	{
		// 既存ならいったん削除
		string name = "BadgeBase";
		// This creates only the empty badge container, positioned half an icon height above the
		// icon's origin. updateSpriteBadge fills it later.
		miveVan.LayoutObject lobj = m_guiShortcutButton[id].GetChild(name);
		if(lobj != null)
		{
			lobj.releaseWithChild();
		}

		// 子供を作成
		miveVan.LayoutObject parent = new miveVan.LayoutObject();
		int x = 0;
		int y = -m_guiShortcutButton[id].h / 2;
		parent.setPosition(x, y);
		parent.parent = m_guiShortcutButton[id];
		parent.hidden = m_guiShortcutButton[id].hidden;
		
		parent.fromName = name;
		parent.name = name;
	}
	
	/// <summary>
	/// バッジ用パーツを作成する.
	/// </summary>
	/// <param name="bobj">Badge base.</param>
	/// <returns>The sprite badge.</returns>
	private miveVan.SpriteObject addSpriteBadge(miveVan.LayoutObject bobj)
	{
		// 一重複は不要
		miveVan.SpriteObject badge = (miveVan.SpriteObject)bobj.GetChildByFromName("Badge");
		if(badge == null)
		{
			// スプライト作成
			badge = GuiManager.drawImage(GuiImageIndex.IMAGE_NO.FOOTER_BADGE_UPDATE, 0, 0, 2);
			badge.fromName = "Badge";
			badge.name = "Badge";
			badge.priority = 5;
			badge.parent = bobj;
			// The new badge starts hidden (bit 1 is set). Callers show it only after a sprite
			// image has been applied by setting hidden back to the container's value, so a missing
			// sprite entry leaves it hidden.
			badge.hidden = 1 | bobj.hidden;
			GuiManager.instance().addObj(badge);
		}
		
		return badge;
	}
	
	/// <summary>
	/// バッジを更新する.
	/// </summary>
	/// <param name="id">Identifier.</param>
	/// <param name="badgeId">Badge identifier.</param>
	private void updateSpriteBadge(int id, int badgeId, int badgeNum)
	{
		string key = "BadgeBase";
		miveVan.LayoutObject lobj = m_guiShortcutButton[id].GetChild(key);
		if(lobj == null)
		{
			return;
		}
		
		// 混在がありそうなので毎回すべて削除
		miveVan.LayoutObject remove;
		// All number badges are removed on every call, so switching between badge types or counts
		// never leaves old digits behind.
		while((remove = lobj.GetChildByFromName("NumBadge")) != null)
		{
			remove.parent = null;
			GuiManager.instance().removeObj(remove);
		}

		miveVan.SpriteObject image = (miveVan.SpriteObject)lobj.GetChildByFromName("Badge");
		// Badge type 0 means no badge, so the image is removed and nothing else is drawn.
		if(badgeId == 0)
		{
			// 解除
			if(image != null)
			{
				image.parent = null;
				GuiManager.instance().removeObj(image);
			}
			return;
		}
		
		// バッジに対応した処理
		switch(badgeId)
		{
		case 2:  // 無料の木チケット
		case 3:  // 無料の日替わりガチャ
			if(image == null)
			{
				// スプライト作成
				image = addSpriteBadge(lobj);
				if(image == null)
				{
					return;
				}
			}
			
			wrap.Image freeAtlas = GuiManager.guiManagerInstance().GetUIAtlasImage(GuiManager.AtlasIndex.UI01Atlas);
			if(freeAtlas != null)
			{
				string freeSpriteName;
				// Locale index 1 uses the "Jp" sprites, and type 3 there uses its own "FreeOne"
				// variant. Other locales use one shared free sprite.
				if(m_iGDS.m_stLocale == miveVan.PhoneInfo.STRING_LANGUAGE[1])
				{
					freeSpriteName = badgeId == 3 ? "FooterBadgeFreeOneJp" : "FooterBadgeFreeJp";
				}
				else
				{
					freeSpriteName = "FooterBadgeFree";
				}
				UISpriteData freeSpriteData = GuiManager.guiManagerInstance().GetUISpriteData(
					GuiManager.AtlasIndex.UI01Atlas, 
					freeSpriteName);
				if(freeSpriteData != null)
				{
					GuiManager.SetSpriteObjFromUISpriteData(image, freeSpriteData, freeAtlas);
					// The sprite is moved up by half its height, so it sits just above the
					// container point.
					image.setPosition(0, -freeSpriteData.height / 2);
					image.hidden = lobj.hidden;
				}
			}
			break;
		
		// 数字のバッジ
		case 1:
			// A number badge replaces the image badge, so the image sprite is removed first.
			if(image != null)
			{
				image.parent = null;
				GuiManager.instance().removeObj((miveVan.LayoutObject)image);
			}
			// Counts of 10 or more use the wider badge image. Its half width centres the number;
			// for example, a 40-wide image gives x = -20.
			int w = GuiImage.getW(badgeNum >= 10 ? GuiImageIndex.IMAGE_NO.FOOTER_BADGE_GACHA_10PLUS : GuiImageIndex.IMAGE_NO.FOOTER_BADGE_GACHA_9);
			// Digits are named "NumBadge" so that the next call finds and removes them.
			DrawUtility.drawNumberBadge(badgeNum, -w / 2, 0, 5, lobj, "NumBadge");
			break;
		
		// 通常ガチャ
		case 4:
			if(image == null)
			{
				// スプライト作成
				image = addSpriteBadge(lobj);
				if(image == null)
				{
					return;
				}
			}
			
			wrap.Image gachaAtlas = GuiManager.guiManagerInstance().GetUIAtlasImage(GuiManager.AtlasIndex.UI01Atlas);
			if(gachaAtlas != null)
			{
				string gachaSpriteName = "FooterBadgeGachaP";
				UISpriteData gachaSpriteData = GuiManager.guiManagerInstance().GetUISpriteData(
					GuiManager.AtlasIndex.UI01Atlas, 
					gachaSpriteName);
				if(gachaSpriteData != null)
				{
					GuiManager.SetSpriteObjFromUISpriteData(image, gachaSpriteData, gachaAtlas);
					image.setPosition(0, -gachaSpriteData.height / 2);
					image.hidden = lobj.hidden;
				}
			}
			break;
		
		// Any unknown badge type only removes the image badge.
		default:
			if(image != null)
			{
				image.parent = null;
				GuiManager.instance().removeObj((miveVan.LayoutObject)image);
			}
			break;
		}
	}

	/// <summary>
	/// カーソル演出を制御する.
	/// </summary>
	/// <param name="id">Identifier.  子供につける</param>
	/// <param name="show">If set to <c>true</c> show.</param>
	private void updateSpriteCursor(int id, bool show, float anime)
	{
		// The pointer is attached to the shortcut icon itself. All existing "Cursor" children are
		// removed first, so each call leaves at most one pointer.
		miveVan.LayoutObject parent = m_guiShortcutButton[id];
		if(parent == null)
		{
			return;
		}
		
		miveVan.LayoutObject find;
		while((find = parent.GetChildByFromName("Cursor")) != null)
		{
			find.parent = null;
			GuiManager.instance().removeObj(find);
		}
		
		// When the pointer is not wanted, removing the old one is all that happens.
		if(!show) return;
		
		GuiImageIndex.IMAGE_NO cursorIndex = GuiImageIndex.IMAGE_NO.MENU_NAVI_CURSOR;
		miveVan.SpriteObject cursorImage = new miveVan.SpriteObject("Cursor");
		cursorImage.setUV(GuiImage.getX(cursorIndex), GuiImage.getY(cursorIndex));
		cursorImage.setWH(GuiImage.getW(cursorIndex), GuiImage.getH(cursorIndex));
		cursorImage.renderer = GuiManager.GetUiImage(GuiImage.getImageFileNo(cursorIndex)).renderer;
	    cursorImage.parent = parent;
		// The offset comes from updateCursorAnimInfo, which keeps it between -20 and 0, so the
		// pointer moves between y 28 and 48 relative to the icon.
		cursorImage.setPosition(0,48+anime);
		cursorImage.setScale(0.75f,0.75f);
		cursorImage.priority = 10;
		cursorImage.hidden = parent.hidden;
	    GuiManager.instance().addObj(cursorImage);
	}

	/// <summary>
	/// 指定したコマンド用のカウンターを変更する.
	/// </summary>
	/// <param name="info">Info.</param>
	private void updateCursorAnimInfo(CursorAnimInfo info)
	{
		// The counter moves between -20 and 0 at 30 units per real second, turning round at each
		// end. At 60 frames per second that is 0.5 per frame, about 40 frames each way. A
		// direction of 0 holds the counter at 0.
		if(info.m_animDir > 0)
		{
			info.m_animCnt += RealTime.deltaTime * 30.0f;
			if(info.m_animCnt >= 0)
			{
				info.m_animDir = -1;
				info.m_animCnt = 0.0f;
			}
		}
		else if(info.m_animDir < 0)
		{
			info.m_animCnt -= RealTime.deltaTime * 30.0f;
			if(info.m_animCnt <= -20.0f)
			{
				info.m_animDir = 1;
				info.m_animCnt = -20.0f;
			}
		}
		else
		{
			info.m_animCnt = 0;
		}
	}
	
	/// <summary>
	/// ガチャのバッジ表示を更新する.
	/// </summary>
	public void updateGachaBadge()
	{
		int appliType = 0;  // 適応バッジタイプ
		int appliNum = 0;   // 適応バッジ数
		int canGachaCount = 0;   // ガチャ可能回数
		
		// ポイントガチャの回数計算
		// 挑戦可能数 = 所持ジェム数 / ガチャ価格
		if((m_iGDS.m_gachaBadgeInfo.m_minimumNeedGachaPoint > 0) && 
			(m_iGDS.m_myStatus != null))
		{
			// The number of affordable plays is the points owned divided by the cheapest price,
			// using integer division. For example, 250 points at a price of 100 gives 2. The
			// division is skipped when the price is 0 or the status is missing.
			canGachaCount = m_iGDS.m_myStatus.GetGachaPoint() / m_iGDS.m_gachaBadgeInfo.m_minimumNeedGachaPoint;
		}

		// どの情報を反映するかを判定
		// 新型無料ガチャが 無料　または　回数がすべて揃ってる場合優先
		if(m_iGDS.m_gachaBadgeInfo.isFreePlayFlag() || m_iGDS.m_gachaBadgeInfo.isFirstFreeGacha(ralleBex.ItemGachaManager.GachaType.DRESSUP, false))
		{
			// Priority is fixed: free play (3) first, then the tree ticket (2), then affordable
			// point plays (4), then lottery counts (1). Only type 1 carries a number.
			appliType = 3;
		}
		// 旧無料ガチャ用木チケット
		else if(m_iGDS.m_gachaBadgeInfo.hasFreeTreeTicket())
		{
			appliType = 2;
		}
		// 通常ガチャ
		else if(canGachaCount > 0)
		{
			appliType = 4;
		}
		// 抽選ガチャ
		else if(m_iGDS.m_gachaBadgeInfo.m_lotteryPlayCount > 0 || m_iGDS.m_gachaBadgeInfo.m_rareLotteryPlayCount > 0)
		{
			appliType = 1;
			// The badge number is the sum of both lottery counts; for example, 2 + 1 shows 3.
			appliNum = m_iGDS.m_gachaBadgeInfo.m_lotteryPlayCount + m_iGDS.m_gachaBadgeInfo.m_rareLotteryPlayCount;
		}
		
		// Index 0 is the icon whose badge container was created by setSpriteBadge.
		updateSpriteBadge(0 , appliType, appliNum);
		
		// ポインタアニメの有効化
		bool showCursor = m_iGDS.getGachaTutorialState() == ralleBex.GachaTutorialStatus.State.WAIT;
		// The gacha pointer is shown only while the gacha tutorial is in its WAIT state.
		updateSpriteCursor(0, showCursor, m_shortcutCursorAnimInfo.m_animCnt);
		
		// ShortCutMenuControlクラスの処理
		if(m_shortcutMenuControl != null)
		{
			// The same badge type and count are sent to the shortcut menu control, so both
			// displays agree.
			m_shortcutMenuControl.updateGachaBadge(appliType, appliNum);
		}
	}
	
	/// <summary>
	/// ショートカットすがたのボスの制限時間表示タイマーを設定する.
	/// </summary>
	private void setSpriteChildTimer(int id)
	{
		// id毎のスプライト子供設定
		string name;
		GuiImageIndex.IMAGE_NO frameIndex;
		// Each timer icon gets its own child name and frame image. Any index not listed here
		// returns without creating anything.
		switch(id)
		{
		case 7:
			name = "Raidboss";
			frameIndex = GuiImageIndex.IMAGE_NO.BOSS_TIMER_WINDOW;
			break;
		case 9:
			name = "DefensiveWar01";
			frameIndex = GuiImageIndex.IMAGE_NO.BOSS_TIMER_WINDOW;
			break;
		case 10:
			name = "DefensiveWar02";
			frameIndex = GuiImageIndex.IMAGE_NO.WAR_TIMER_WINDOW;
			break;
		case SHORTCUT_ID_PARTY_WARP_OK:
			name = "PartyWarpOK";
			frameIndex = GuiImageIndex.IMAGE_NO.WAR_TIMER_WINDOW;
			break;
		case SHORTCUT_ID_SALE_SHOP:
			name = "SaleShop";
			frameIndex = GuiImageIndex.IMAGE_NO.BOSS_TIMER_WINDOW;
			break;
			
		default:
			return;
		}
		
		// 既存ならいったん削除
		miveVan.SpriteObject lobj = (miveVan.SpriteObject)m_guiShortcutButton[id].GetChild(name);
		if(lobj != null)
		{
			// Releasing the old frame with its children before drawing a new one avoids a second
			// timer on the same icon when the icons are rebuilt.
			lobj.releaseWithChild();
		}

		// 子供を作成
		int x = -m_guiShortcutButton[id].w;
		int y = -m_guiShortcutButton[id].h;
		
		// 時計枠データの表示
		lobj = GuiManager.drawImage(frameIndex, x, y, 1);
		lobj.parent = m_guiShortcutButton[id];
		lobj.hidden = m_guiShortcutButton[id].hidden;
		lobj.name = name;
		
		// 数字・コロンの情報取得
		GuiImageIndex.IMAGE_NO whiteFontIndex;
		whiteFontIndex = GuiImageIndex.IMAGE_NO.BOSS_WHITE_NUM_0;
		int fontWidth = GuiImage.getW(whiteFontIndex);
		
		// 時刻の表示  'コロン' 秒 '横マイナス' '横プラス '横プラスプラス'
		int[] posXList = {-fontWidth * 2 + 14, -fontWidth + 14, (fontWidth >> 1) + 14, ((fontWidth >> 1)*3) + 14, 14};
		for(int i = 0; i < posXList.Length; i ++)
		{
			string subName = name + "_time" + i;
			// The last entry switches the image to the colon, and the first four use the zero
			// digit as a placeholder until the time is drawn.
			if(i == posXList.Length - 1)
			{
				whiteFontIndex = GuiImageIndex.IMAGE_NO.BOSS_WHITE_COLON;
			}
			
			// リセット
			miveVan.SpriteObject sobj = (miveVan.SpriteObject)m_guiShortcutButton[id].GetChild(subName);
			if(sobj != null)
			{
				sobj.releaseWithChild();
			}
			
			x = posXList[i];
			y = -((GuiImage.getH(GuiImageIndex.IMAGE_NO.BOSS_WHITE_NUM_0) >> 1) + 4);
			sobj = GuiManager.drawImage(whiteFontIndex, x, y, 1);
			// Digits are parented to the frame, so they move and hide together with it.
			sobj.parent = lobj;
			sobj.hidden = lobj.hidden;
			sobj.name = subName;
		}
	}
	
	/// <summary>
	/// ショートカットの時刻表示を更新する.
	/// </summary>
	private void updateSpriteTime()
	{
		// レイドボス
		if(m_iGDS.m_bossAppearanceTimeLeft != 0)
		{
			updateSpriteTime(7, (long)(m_iGDS.m_bossAppearanceTimeLeft * 1000));
		}
		if(m_iGDS.m_defensiveWarTimeLeft01 != 0)
		{
			updateSpriteTime(9, (long)(m_iGDS.m_defensiveWarTimeLeft01 * 1000));
		}
		if(m_iGDS.m_defensiveWarTimeLeft02 != 0)
		{
			updateSpriteTime(10, (long)(m_iGDS.m_defensiveWarTimeLeft02 * 1000));
		}
		// The party warp time is multiplied by 1000 directly, without the cast the other timers
		// use.
		if (m_iGDS.m_partyRecruitManager.getWarpOKLeftTime() != 0) {
			updateSpriteTime(SHORTCUT_ID_PARTY_WARP_OK, m_iGDS.m_partyRecruitManager.getWarpOKLeftTime() * 1000);
		}
		if (m_iGDS.m_saleShopTimer != 0) {
			updateSpriteTime(SHORTCUT_ID_SALE_SHOP, (long)(m_iGDS.m_saleShopTimer * 1000 ));
		}
	}
}
}
