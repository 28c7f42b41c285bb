/*
 * Builds and refreshes a scrolling quest list. addItem copies quest data sets into m_listData, and
 * ResetContents then creates only enough row prefabs to cover the visible area and hands them to
 * the wrap content, which calls OnUpdateItem on a row through its onUpdateItem event. OnUpdateItem
 * sets the row's name, icon, level, time and status, and decides whether warp or party-recruit
 * buttons appear. Clicks come back as indexes into m_listData: plain clicks go to ClickItemNotice,
 * warp clicks go to the quest window, and recruit clicks open a confirmation dialog whose answer
 * OnConfirmResult_Recruit handles.
 */
using UnityEngine;
using belmelin;
using miveVan;
using wrap;
using util;
using misaRex;

//		VRクエストアイテム管理
public class VrQuestItemControl : MonoBehaviour
{
	//	**	Inspector設定項目	**
	[SerializeField]	private QuestWindowControl	m_questWindowControl	= null;		//	クエストウインドウ
	[SerializeField]	private GameObject			m_grid					= null;		//	VrQuestWindowGrid
	[SerializeField]	private GameObject			m_itemPrefab			= null;		//	VrQuestItemプレハブ
	[SerializeField]	private WLUIVrScrollView	m_vrScrollView			= null;		//	VrScrollView
	[SerializeField]	private WLUIVrWrapContent	m_vrWrapContent			= null;		//	VrWrapContent
	[SerializeField]	private GameObject			m_scrollBarObj			= null;		//	VrScrollBar
	[SerializeField]	private GameObject			m_recruitConfirmDlgPrefab = null;	// パーティ編成メンバー募集確認ダイアログ

	//	**	表示リスト関連   	***************
	public Vector			m_listData;

	//	**	カウンター関連		***************
	private int			m_itemNum		= 0;	//	表示リスト項目数
	/// <summary>
	/// Holds the item count at the last rebuild; Update rebuilds whenever this differs from
	/// m_itemNum.
	/// </summary>
	private int			m_lastItemNum	= 0;	//	前回数 
	/// <summary>
	/// Set to 2 after each rebuild. Update spends it to refresh the scroll bars and position on the
	/// next two frames that see no count change.
	/// </summary>
	private int			m_updateCount	= 0;	//	更新カウント


	// クエストケース番号通知
	public System.Action<int> ClickItemNotice { get; set; }

	private void Awake()
	{
		reset();
	}

	/// <summary>
	/// m_itemNum is written only in addItem and ResetContents, so editing m_listData from outside
	/// does not by itself cause a rebuild here.
	/// </summary>
	private void Update()
	{
		//	表示リスト数に変化があるなら
		if( m_lastItemNum != m_itemNum )
		{
			ResetContents();
		}

		//	更新遅延カウンタが０以外なら
		else if( m_updateCount > 0 )
		{
			m_updateCount--;
			m_vrScrollView.UpdateScrollbars( true );
			m_vrScrollView.ResetPosition();
		}
	}

	//
	//	データ解放
	//
	public void release()
	{
		if( null != m_listData )
		{
			m_listData.removeAllElements();
			m_listData = null;
		}
	}
	

	//
	//	初期化
	//
	public void reset()
	{
		if( null == m_listData ) m_listData = new wrap.Vector();
		m_listData.removeAllElements();

		//	VrWrapContent の子供ゲームオブジェクト全て破棄をすると、
		//	（AddItem⇒DestroyAllChild⇒ResetContents）となるので、
		//	AddItemの前処理として呼び出す。
		if( null != m_vrWrapContent )
		{
			m_vrWrapContent.DestroyAllChild( );
		}
		m_itemNum		= 0;
		m_lastItemNum	= 0;
	}


	/**
	 * データの格納
	 * 
	 * @vec データアイテム
	 */
	public void addItem( Vector vec, bool navigationFlag )
	{
		reset();

		// This is the number of whole 90-unit rows that fit the clip height. A height of 400 gives
		// 4, so navigation mode lists at most 4 quests.
		int dispNum = (int)( m_vrScrollView.panel.baseClipRegion.w / 90.0f );
		for (int i = 0; i < vec.size(); i++)
		{
			// ナビゲーションモード時は、
			// スクロールをせずに見れる数までしか表示しない
			if( navigationFlag )
			{
				if( dispNum <= i ) break;
			}

			// Each element must be a CAdventureNoteWindow.IDataSet, because the cast fails on any
			// other type.
			CAdventureNoteWindow.IDataSet data = (CAdventureNoteWindow.IDataSet)vec.elementAt( i );
			m_listData.addElement( data );
		}
		m_itemNum = m_listData.Count;

		ResetContents();
	}


	//	再表示
	void ResetContents( )
	{
		m_itemNum = m_listData.Count;
		// With no items, the scroll bar is hidden, dragging is disabled and no prefab is created.
		if( 0 == m_itemNum )
		{
			m_scrollBarObj.SetActive( false );
			m_vrScrollView.disableDragMove = true;
			return;
		}
		m_vrWrapContent.DestroyAllChild( );

		int itemHeight = 90;

		float areaHeight		= m_vrScrollView.panel.baseClipRegion.w;
		bool isScroll			= m_itemNum * itemHeight > areaHeight;
		int createNum			= (int)(areaHeight / itemHeight);
		// Only rows covering the visible area are created. When the list scrolls, the count rounds
		// up for a partly visible row and adds 2 spares for wrapping. With a clip height of 400, 3
		// items (270) do not scroll: 4 rows fit, capped to 3. With 10 items (900) the list
		// scrolls: (400+89)/90 = 5, plus 2 gives 7 rows.
		if( isScroll )	createNum = (int)((areaHeight + itemHeight -1.0f) / itemHeight) + 2;
		if( createNum >= m_itemNum ) createNum = m_itemNum;
		
		//	ScrollView初期化	
		m_vrScrollView.panel.clipOffset	= new UnityEngine.Vector2(0.0f, 0.0f);
		m_vrScrollView.gameObject.transform.localPosition = new UnityEngine.Vector3(0.0f, 0.0f, 0.0f);

		m_vrScrollView.disableDragMove = !isScroll;
		m_vrScrollView.ResetPosition( );

		//	ItemPrefab生成	
		int posY = 0;
		int baseDepth = WLUITools.GetDepth( gameObject ) + 10;
		for ( int i = 0 ; i < createNum ; ++i )
		{
			GameObject obj = WLUITools.OpenPrefab( m_grid, m_itemPrefab, false, true, 1 );
			obj.transform.localPosition = new UnityEngine.Vector3( 0.0f, posY, 0.0f );
			WLUITools.SetDepth( obj , baseDepth );
			obj.name = "item " + i;

			WLUIVrItem vrItem = obj.GetComponent< WLUIVrItem >();
			if( vrItem != null )
			{
				vrItem.ItemIndex = i;
				// These delegates bind to methods by name, so renaming OnUpdateItem or OnClickItem
				// breaks them without a compile error. Parameter 0 carries the row object itself.
				EventDelegate del_onUpdateItem = new EventDelegate( this, "OnUpdateItem" );
				del_onUpdateItem.parameters[0].obj = obj;
				vrItem.onUpdateItem.Add( del_onUpdateItem );

				EventDelegate del_onClickItem = new EventDelegate( this, "OnClickItem" );
				del_onClickItem.parameters[0].obj = obj;
				vrItem.onClickItem.Add( del_onClickItem );
			}
			
			// Fills the row once for index i when it is created; later refills come through the
			// onUpdateItem event.
			OnUpdateItem( obj );

			posY -= itemHeight;
		}
		m_vrWrapContent.itemSize  = itemHeight;
		m_vrWrapContent.ItemNum   = m_itemNum;
		// The wrap content gets the full item count and index range even though only createNum
		// rows exist, so rows can map onto any index from 0 to m_itemNum - 1.
		m_vrWrapContent.maxIndex  = m_itemNum - 1;
		m_vrWrapContent.minIndex  = 0;
		m_vrWrapContent.ItemTopIndex = 0;
		m_vrWrapContent.ResetScrollBounds( );
		m_vrWrapContent.SortBasedOnScrollMovement( );

		m_vrScrollView.UpdateScrollbars( true );
		m_vrScrollView.ResetScrollbars( isScroll );

		m_lastItemNum		= m_itemNum;
		m_scrollBarObj.SetActive( isScroll );
		
		m_updateCount = 2;
	}

	//	ItemPrefab更新 
	void OnUpdateItem( GameObject obj )
	{
		WLUIVrItem vrItem = obj.GetComponent< WLUIVrItem >();
		// The row's current ItemIndex selects the data set, so this serves both the first fill and
		// any later refill for another index.
		CAdventureNoteWindow.IDataSet data = (CAdventureNoteWindow.IDataSet)m_listData.elementAt( vrItem.ItemIndex );
		if( null == data )
		{
			Debug.LogError("quest OnUpdateItem()::length=" + m_listData.Count + "::index=" + vrItem.ItemIndex);
			return;
		}

		VrQuestItem item = obj.GetComponent< VrQuestItem >();

		GameDataSet	gameDataSet = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
		bool tracking = false;
		// Quest ID 0 is never treated as tracked, even when the tracking ID is also 0.
		if( data.getQuestId() != 0 && data.getQuestId() == gameDataSet.m_myStatus.GetTrackingQuestId() ) tracking = true;
		item.dispTracking = tracking;

		bool disabled = false;
		// A row counts as disabled when the quest is inactive, names a condition quest and passes
		// isQCSFlagNoCondition. Its name and level label then get the same color tag.
		if( !data.isActive() && ( data.getConditionQuestTitle() != null && data.getConditionQuestTitle().Length() != 0 )
		   && QuestCommonState.isQCSFlagNoCondition( data.getQuestStateFlags() ) )
		{
			disabled = true;
		}
		string name = data.getTitle().ToString();
		if( disabled )
		{
			name = "[808080]" + name + "[-]";
		}
		item.nameLabel = name;

		
		// The first match wins. List type 1 always gets the book icon whatever its flags; the
		// other types are checked for important, daily, event and non-once in that order.
		if( data.getListType() == 1 )
		{
			item.iconSprite = "ADV_ICON_BOOK";
		}
		else if( QuestCommonState.isQCSFlagImportant( data.getQuestStateFlags() ) )
		{
			item.iconSprite = "ADV_ICON_IMPORTANT";
		}
		else if( QuestCommonState.isQCSFlagDailyQuest( data.getQuestStateFlags() ) )
		{
			item.iconSprite = "ADV_ICON_DAILY";
		}
		else if( QuestCommonState.isQCSFlagEventQuest( data.getQuestStateFlags() ) )
		{
			item.iconSprite = "ADV_ICON_EVENT";
		}
		else if( QuestCommonState.isQCSFlagOnce( data.getQuestStateFlags() ) == false )
		{
			item.iconSprite = "ADV_ICON_REPEAT";
		}
		else
		{
			item.iconSprite = "ADV_ICON_QUEST";
		}
		

		bool activeComplete = ( data.isActiveComplete() || data.isActiveCompleteRepeat() );
		string levelLabel = null;
		string timeLabel = null;
		bool acceptedWarp = false;
		bool startWarp = false;
		// Level and time are filled only for list type 0 quests that are not complete. Otherwise
		// both stay null and their labels are hidden.
		if( data.getListType() == 0 && ( false == activeComplete ) )
		{
			// 推奨レベル
			if( 1 <= data.getRecommendLevelMin() )
			{
				int playerLevel = gameDataSet.m_myStatus.GetLevel();
				levelLabel = Utilwl3d.replaceString( Util.getGameMessage( 777 ), Mem.String.alloc( "<MIN>" ), new wrap.String( string.Empty+data.getRecommendLevelMin() ) ).ToString();
				// The disabled color takes precedence over the below-minimum-level color.
				if( disabled )
				{
					levelLabel = "[808080]" + levelLabel + "[-]";
				}
				else if( playerLevel < data.getRecommendLevelMin() )
				{
					levelLabel = "[d0682d]" + levelLabel + "[-]";
				}
			}

			// 所要時間
			if( QuestCommonState.isQCSFlagTimeRequiredShort( data.getQuestStateFlags() ) )
			{
				// 短い
				timeLabel = Util.getGameMessage( 779 ).ToString();
			}
			else if( QuestCommonState.isQCSFlagTimeRequiredLong( data.getQuestStateFlags() ) )
			{
				// 長い
				timeLabel = Util.getGameMessage( 781 ).ToString();
			}
			else 
			{
				timeLabel = string.Empty;
			}
		}
		
		string statusLabel = null;
		// デフォルトの色
		int statusColor = 0xFF8080;
		// Only active list type 0 quests get one of these four texts, checked in order, so a quest
		// matching several conditions shows the first. Only the satisfied state can enable the
		// accepted warp, and only the in-progress state changes the color.
		if( data.getListType() == 0 && data.isActive() )
		{
			if( data.isActiveComplete() )
			{
				// クリア連絡を促す
				statusLabel = Util.getGameMessage( 729 ).ToString();
			}
			else if( data.isActiveCompleteRepeat() )
			{
				// 続けて挑戦しよう
				statusLabel = Util.getGameMessage( 739 ).ToString();
			}
			else if( data.isActiveSatisfy() )
			{
				// 達成状態
				// 条件が満たされている時は、クエストの達成状態
				statusLabel = Util.getGameMessage( 771 ).ToString();
				if( QuestCommonState.isQCSFlagSatisfyWarp( data.getQuestStateFlags() ) )
				{
					acceptedWarp = true;
				}
			}
			else
			{
				// 進行中
				if( tracking )
				{
					statusLabel = Util.getGameMessage( 786 ).ToString();
				}
				else
				{
					statusLabel = Util.getGameMessage( 772 ).ToString();
				}
				
				// 進行中の色
				statusColor = 0xA8EBB6;
			}
		}
		// For list type 1, a completed entry shows one of two texts, chosen by isActiveAccepted.
		if( data.getListType() == 1 && data.isActiveComplete() )
		{
			if( false == data.isActiveAccepted() )
			{
				// 未読
				statusLabel = Util.getGameMessage( 269 ).ToString();
			}
			else
			{
				// 既読
				statusLabel = Util.getGameMessage( 325 ).ToString();
			}
		}
		// The start warp is offered only to list type 0 quests that were left without any status
		// text above.
		if( null == statusLabel && data.getListType() == 0 )
		{
			if( QuestCommonState.isQCSFlagStartWarp( data.getQuestStateFlags() ) )
			{
				startWarp = true;
			}
		}
		// パーティ編成依頼優先
		if( null == statusLabel && data.isParty() )
		{
			// The party text fills in only when no status was chosen above, so every earlier
			// status outranks it.
			statusLabel = Util.getGameMessage(770).ToString();
		}
		item.statusLabel = statusLabel;
		// Each byte of statusColor becomes a 0–1 channel: 0xFF8080 gives r = 255/255 = 1 and g = b
		// = 128/255 ≈ 0.502.
		float r = (statusColor>>16)&0xFF; if(r != 0)r=r/255;
		float g = (statusColor>> 8)&0xFF; if(g != 0)g=g/255;
		float b = (statusColor    )&0xFF; if(b != 0)b=b/255;
		item.setStatusLabelColor(r, g, b);


		item.levelLabel	= levelLabel;
		item.timeLabel	= timeLabel;
		
		// Every branch sets warp and matching visibility, including hiding them, because the same
		// row object is refilled for other quests and would otherwise keep the previous quest's
		// buttons.
		if( 0 == data.getListType() )
		{
			if(acceptedWarp)
			{
				item.warpLabelMessageId = "MES_INDEX_SP_00028";
			}
			else if(startWarp)
			{
				item.warpLabelMessageId = "MES_INDEX_SP_00027";
			}
			
			// An unmet start condition shows the invalid warp before isNoWarp is checked. Every
			// shown warp, including the invalid look, still reports its clicks to ClickWarpNotice.
			if(!data.isStartCondition() && ( acceptedWarp || startWarp ) )
			{
				item.dispInvalidWarp = true;
				item.ClickWarpNotice = ClickWarpNotice;
			}
			else if(acceptedWarp)
			{
				if(data.isNoWarp())
				{
					item.dispInvalidWarp = true;
					item.ClickWarpNotice = ClickWarpNotice;
				}
				else
				{
					item.dispCompleteWarp = true;
					item.ClickWarpNotice = ClickWarpNotice;
				}
			}
			else if(startWarp)
			{
				if(data.isNoWarp())
				{
					item.dispInvalidWarp = true;
					item.ClickWarpNotice = ClickWarpNotice;
				}
				else
				{
					item.dispReceiveWarp = true;
					item.ClickWarpNotice = ClickWarpNotice;
				}
			}
			else
			{
				item.dispWarp = false;
			}

			// dispWarp reads back the state just set, so a row with any warp button never shows
			// the recruit button.
			if( item.dispWarp ) {	// ワープ可能なクエストの場合はパーティ募集を強制的に非表示とする
				item.dispMatching = false;
			}
			else if( gameDataSet.isEnablePartyRecruit() && !data.isNoRecruit() && data.isActive()
					&& !data.isActiveSatisfy() && !data.isActiveComplete()
					&& !gameDataSet.isMenuLimit( 0x100000 ) )
			{
				// With no recruitment running, the button looks usable only during a party
				// operation or when this quest is already being recruited. While a recruitment is
				// running, only the player's own quest recruitment for this quest looks usable.
				if( !(gameDataSet.m_partyRecruitManager.isRecruitProcessing()) ) {
					if( !gameDataSet.isPartyOperation() && !gameDataSet.m_partyRecruitManager.isRecruitingQuest(data.getQuestId()) ) {
						item.dispInvalidMatching = true;
					}
					else {
						item.dispNormalMatching = true;
					}
				}
				else {
					ekoParty.PartyRecruitManager.RecruitDetailInfo myRecruit = gameDataSet.m_partyRecruitManager.m_myRecruitInfo;
					if( null != myRecruit && ekoParty.PartyRecruitManager.RecruitType.RECRUIT_TYPE_QUEST == myRecruit.m_recruitType
					   && data.getQuestId() == myRecruit.m_questId ) {
						item.dispNormalMatching = true;
					}
					else {
						item.dispInvalidMatching = true;
					}
				}

				// The badge is keyed by quest ID, and the click callback is bound only when the
				// recruit button is shown.
				item.matchingBadgeParamId = data.getQuestId();
				item.ClickMatchingNotice = ClickMatchingNotice;
			}
			else
			{
				item.dispMatching = false;
			}
		}
		else {
			item.dispWarp = false;
			item.dispMatching = false;
		}
	}


	//	ItemPrefabタッチイベント
	void OnClickItem( GameObject obj )
	{
		WLUIVrItem vrItem = obj.GetComponent< WLUIVrItem >();
		// A null element is logged and the click dropped, so ClickItemNotice only hears about
		// indexes that hold data.
		CAdventureNoteWindow.IDataSet data = (CAdventureNoteWindow.IDataSet)m_listData.elementAt( vrItem.ItemIndex );
		if( null == data )
		{
			Debug.LogError("quest OnClickItem()::length=" + m_listData.Count + "::index=" + vrItem.ItemIndex);
			return;
		}

		if( null != ClickItemNotice )
		{
			ClickItemNotice.Invoke( vrItem.ItemIndex );
		}
	}


	// ワープ通知
	public void ClickWarpNotice( int index )
	{
		CAdventureNoteWindow.IDataSet data = (CAdventureNoteWindow.IDataSet)m_listData.elementAt( index );
		if( null == data )
		{
			Debug.LogError("quest ClickWarpNotice()::length=" + m_listData.Count + "::index=" + index);
			return;
		}
		
		m_questWindowControl.OnClickWarp( index );
	}

	
	// パーティ編成通知
	public void ClickMatchingNotice( int index )
	{
		CAdventureNoteWindow.IDataSet data = (CAdventureNoteWindow.IDataSet)m_listData.elementAt( index );
		if( null == data )
		{
			Debug.LogError("quest ClickMatchingNotice()::length=" + m_listData.Count + "::index=" + index);
			return;
		}

		// Each guard returns silently: no dialog prefab, no game data set, navigation mode, or
		// party recruit disabled.
		if( null == m_recruitConfirmDlgPrefab ) return;
		
		GameDataSet gameDataSet = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
		if( null == gameDataSet ) return;

		if( gameDataSet.m_adventureNoteWindow.isNavigationMode() ) return;
		
		if( !gameDataSet.isEnablePartyRecruit() ) return;

		int questId = data.getQuestId();
		// While a recruitment is running, tapping the quest being recruited opens the recruit info
		// window. Any other quest shows a message that depends on whether the player leads the
		// recruitment.
		if( gameDataSet.m_partyRecruitManager.isRecruitProcessing() ) {			// メンバー募集中
			ekoParty.PartyRecruitManager.RecruitDetailInfo myRecruit = gameDataSet.m_partyRecruitManager.m_myRecruitInfo;

			// 依頼しているクエストの確認ウインドウを開く
			if( null != myRecruit && ekoParty.PartyRecruitManager.RecruitType.RECRUIT_TYPE_QUEST == myRecruit.m_recruitType
			   && questId == myRecruit.m_questId )
			{
				gameDataSet.changeExclusiveLayer( gameDataSet.m_partyRecruitInfoWindow, gameDataSet.m_partyRecruitInfoWindow.getType(), true );
				return;
			}

			string strMessage;
			if( gameDataSet.m_partyRecruitManager.isRecruitLeader() )
				strMessage = Util.getGameMessage(2552).ToString();
			else
				strMessage = Util.getGameMessage(2553).ToString();
			m_questWindowControl.dialogWindow.open(null, strMessage, Util.getGameMessage(20).ToString(), false);
			return;
		}

		// パーティ編成はクエストの募集はできないようにする
		if( !gameDataSet.isPartyOperation() && !gameDataSet.m_partyRecruitManager.isRecruitingQuest(questId) )
		{
			// This is the same condition that gives the invalid recruit look in OnUpdateItem.
			string strMessage = Util.getGameMessage(2554).ToString();
			m_questWindowControl.dialogWindow.open(null, strMessage, Util.getGameMessage(20).ToString(), false);
			return;
		}
		
		string questTitle = data.getTitle().ToString();

		// メンバー募集確認ダイアログを開く
		GameObject goDlg = WLUITools.OpenDialog( null, m_recruitConfirmDlgPrefab, 100, this, "OnConfirmResult_Recruit" );
		WLDialogResult vrDlg = goDlg.GetComponent<WLDialogResult>();
		
		wrap.String strConfirmMessage = Util.getGameMessage( 2548 );
		strConfirmMessage = Utilwl3d.replaceString( strConfirmMessage, "<QUEST>", questTitle );
		string strDlgMessage = strConfirmMessage.ToString();
		string strTitle = Util.getGameMessage( 2549 ).ToString();
		string strText = Util.getGameMessage( 2550 ).ToString();
		
		vrDlg.SetMessage( strDlgMessage );
		vrDlg.SetButtonLabel( 0, strTitle );
		vrDlg.SetButtonLabel( 1, strText );
		vrDlg.SetUserData( data );
		WLUITools.AddOpenDialogScaleTween( goDlg );
	}


	// (サブメソッド)確認ダイアログから返す処理（結果＆コード）
	private void OnConfirmResult_Recruit( GameObject dlg )
	{
		WLDialogResult vrDlg = dlg.GetComponent<WLDialogResult>();
		CAdventureNoteWindow.IDataSet data = (CAdventureNoteWindow.IDataSet)vrDlg.UserData;
		int questId = data.getQuestId();

		GameDataSet gameDataSet = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
		if( null == gameDataSet ) return;

		if( vrDlg.Result == WLDialogResult.ResultCode.Yes )
		{
			// Recruitment state is checked again at answer time, because the earlier check ran
			// when the dialog opened.
			if( gameDataSet.m_partyRecruitManager.isRecruitProcessing() )
			{
				string strMessage = Util.getGameMessage(2555).ToString();
				m_questWindowControl.dialogWindow.open(null, strMessage, Util.getGameMessage(20).ToString(), false);
				return;
			}
												
			if( gameDataSet.m_partyRecruitManager.recruitAutoJoinRequestForAutoQuest( questId ) )
			{
				gameDataSet.changeExclusiveLayer( gameDataSet.m_partyRecruitRequestWaitWindow, gameDataSet.m_partyRecruitRequestWaitWindow.getType(), true );
			}
		}
		else if( vrDlg.Result == WLDialogResult.ResultCode.No )
		{
			// The No answer stores the quest ID and title for editing and opens the recruit
			// window; any other result does nothing.
			gameDataSet.m_partyRecruitManager.setEditQuestRecruitInfo( questId, data.getTitle() );
			gameDataSet.changeExclusiveLayer( gameDataSet.m_partyRecruitWindow, gameDataSet.m_partyRecruitWindow.getType(), true );

		}
	}
}
