/*
 * Drives a scrolling party-recruitment list: it polls a PartyRecruitManager found through
 * InstanceManager, rebuilds a wrap-content list of element prefabs whenever a load finishes, and
 * opens register, edit, search, name-search, detail, wait and error dialogs from button events.
 * Loading is a small state machine stepped in Update: the search and start-response handlers set
 * LOADING or NEXT_LOAD, and Update turns a finished load into a fresh list through InitList.
 * Sorting rebuilds m_dataList from the manager's array and sorts it with a chosen comparison
 * before the rows are recreated. Manager events are subscribed once and released on destroy, and
 * requests to open the edit or detail window are queued by flag and carried out on the next
 * Update.
 */
using System;
using System.Collections.Generic;
using misaRex;
using ekoParty;

/// <summary>
/// Prefab and widget fields are assigned in the Inspector; the dialog openers and the Update path
/// check only some of them for null before use.
/// </summary>
public class PartyRecruitListControl : UnityEngine.MonoBehaviour {
	[UnityEngine.SerializeField]
	private UnityEngine.GameObject m_prefabElement;
	[UnityEngine.SerializeField]
	private UnityEngine.GameObject m_prefabRegister;
	[UnityEngine.SerializeField]
	private UnityEngine.GameObject m_prefabSearch;
	[UnityEngine.SerializeField]
	private UnityEngine.GameObject m_prefabDetail;
	[UnityEngine.SerializeField]
	private UnityEngine.GameObject m_prefabInputBox;
	[UnityEngine.SerializeField]
	private UnityEngine.GameObject m_prefabMsgBox;
	[UnityEngine.SerializeField]
	private UnityEngine.GameObject m_prefabWaitDlg;
	[UnityEngine.SerializeField]
	private UnityEngine.GameObject m_owner;
	[UnityEngine.SerializeField]
	private WLUIVrWrapContent m_wrapContent;
	[UnityEngine.SerializeField]
	private TweenScale m_openTweenScale;
	[UnityEngine.SerializeField]
	private UnityEngine.GameObject m_loadingIndicator;
	[UnityEngine.SerializeField]
	private UIButton m_btnRegister;
	[UnityEngine.SerializeField]
	private UIButton m_btnEdit;
	[UnityEngine.SerializeField]
	private UILabel m_labelEdit;
	[UnityEngine.SerializeField]
	private UILabel m_labelMessage;
	[UnityEngine.SerializeField]
	private WLUIWrapText m_wrapTextSeachCondition;
	// EKO.
	private GameDataSet								m_iGDS							= null;
	/// <summary>
	/// Set only by SetupEko; while it is null, Update and UpdateButton do nothing at all.
	/// </summary>
	private PartyRecruitManager						m_partyRecruitMan				= null;
	// 内部データ.
	private Data[]									m_dataList						= null;
	private UnityEngine.GameObject					m_waitDialog					= null;
	private UnityEngine.GameObject					m_detailWindow					= null;
	/// <summary>
	/// Stays NONE until Start sets LOADING; after that Update moves LOADING to LOADED once the
	/// manager stops loading, and NEXT_LOAD back to LOADING once a new list request is accepted.
	/// </summary>
	private State									m_state							= State.NONE;
	/// <summary>
	/// Guards SetupCallback and ReleaseCallback so the manager's events are added and removed at
	/// most once each.
	/// </summary>
	private bool									m_callbackSetup					= false;
	/// <summary>
	/// Pending open requests set from outside by StartOpenEdit and StartOpenDetail; Update consumes
	/// them. A detail id of 0 means nothing is pending.
	/// </summary>
	private bool									m_startOpenEdit					= false;
	private int										m_startOpenDetail				= 0;
	/// <summary>
	/// Direction toggles for the three two-way sorts, each flipped independently on its own button;
	/// true means the descending comparison is used.
	/// </summary>
	private bool									m_sortDirIndex					= false;
	private bool									m_sortDirMember					= false;
	private bool									m_sortDirLevel					= false;
	/// <summary>
	/// Cycles 0, 1, 2 for the three condition sorts; see SortDataByCondition for which comparison
	/// each value picks.
	/// </summary>
	private int										m_sortDirCondition				= 0;
	// イベント.
	public OnEventReturn							onEventReturn					= null;
	/// <summary>
	/// Raised by OnEventSimpleDestroy and OnEventSimpleDestroyReturn; either may be left null.
	/// </summary>
	public OnEventDestroy							onEventDestroy					= null;
	//-------------------------------------------------------
	private class Data{
		/// <summary>
		/// Position of the entry in the manager's m_recruitList as built by MakeList; it survives
		/// sorting, so the index sort restores the server order and the row shows this value plus
		/// one.
		/// </summary>
		public int									m_number							= 0;
		public PartyRecruitManager.RecruitListInfo	m_info								= null;

		public Data( int no, PartyRecruitManager.RecruitListInfo info ){
			m_number							= no;
			m_info								= info;
		}
	};
	//-------------------------------------------------------
	public delegate void OnEventDestroy();
	public delegate void OnEventReturn();
	private delegate void SortDataDelegate();
	//-------------------------------------------------------
	private enum State{
		NONE								= 0,
		LOADING								= 1,	// ロード中.
		LOADED								= 2,	// ロード完了.
		NEXT_LOAD							= 3,	// 次のロード.
	};
	//-------------------------------------------------------
	private void SetupEko(){
		// Runs the lookup only while m_iGDS is still null, so once the game data set is found it
		// is never fetched again, even if its recruit manager was null at that time.
		if( m_iGDS == null ){
			m_iGDS = (GameDataSet )InstanceManager.getInstance().getInstance( INSTANCEID.GAMEDATASET );
			if ( m_iGDS != null ){
				m_partyRecruitMan = m_iGDS.m_partyRecruitManager;
				// Callbacks are hooked only when a manager exists; SetupCallback dereferences it
				// without a check.
				if ( m_partyRecruitMan != null ){
					SetupCallback();
				}
			}
		}
	}
	//-------------------------------------------------------
	public void ReleaseViewModel(){
		// 掲示物の詳細ウインドウ.
		if(m_detailWindow){
			// The detail window's own view model is released before the window is destroyed, both
			// here and in OnDestroy.
			PartyRecruitDetailWindowControl tmpDetail = m_detailWindow.GetComponentInChildren<PartyRecruitDetailWindowControl>();
			if(tmpDetail != null){
				tmpDetail.ReleaseViewModel();
			}
		}
	}
	//-------------------------------------------------------
	void OnDestroy(){
		// 掲示物の詳細ウインドウ.
		ReleaseViewModel();
		// The detail window and the wait dialog are opened with a null parent in OpenDetail and
		// OpenWaitDialog, so they are destroyed here explicitly along with this component.
		if(m_detailWindow)
		{
			UnityEngine.Object.Destroy(m_detailWindow);
			m_detailWindow = null;
		}
		if(m_waitDialog)
		{
			UnityEngine.Object.Destroy(m_waitDialog);
		}
		// Removes the handlers so the manager stops calling into this component after it is gone.
		ReleaseCallback();
	}
	//-------------------------------------------------------
	private void SetupCallback(){
		if( m_callbackSetup == true ){
			return;
		}
		// Edit errors are routed to the same handler as start errors, so both show messages from
		// the same result table.
		m_partyRecruitMan.onRecruitStartResponsed					+= OnRecruitStartResponsed;
		m_partyRecruitMan.onRecruitStartError						+= OnRecruitStartError;
		m_partyRecruitMan.onRecruitEditError						+= OnRecruitStartError;
		m_partyRecruitMan.onRecruitInfoNotify						+= OnRecruitInfoNotify;
		//
		m_callbackSetup												= true;
	}
	//-------------------------------------------------------
	private void ReleaseCallback(){
		if( m_callbackSetup == false ){
			return;
		}
		// Removed in the reverse order of SetupCallback; the guard flag makes a second call a
		// no-op.
		m_partyRecruitMan.onRecruitInfoNotify						-= OnRecruitInfoNotify;
		m_partyRecruitMan.onRecruitEditError						-= OnRecruitStartError;
		m_partyRecruitMan.onRecruitStartError						-= OnRecruitStartError;
		m_partyRecruitMan.onRecruitStartResponsed					-= OnRecruitStartResponsed;
		//
		m_callbackSetup												= false;
	}
	//-------------------------------------------------------
	void Start(){
		SetupEko();
		// Forces an initial LOADING pass, so the first Update either shows the loading indicator
		// or builds the list from whatever the manager already holds.
		m_state														= State.LOADING;
		WLUITools.SetObjActive( m_loadingIndicator, false );
		WLUITools.SetLabel( m_labelMessage, string.Empty );
		if ( m_wrapTextSeachCondition != null ){
			m_wrapTextSeachCondition.SetMessage( string.Empty );
		}
	}
	//-------------------------------------------------------
	void Update(){
		// EKO.
		if ( m_partyRecruitMan == null ){
			return;
		}

		// While loading, the search-condition text is rebuilt every frame so it follows the
		// manager's current filter.
		if ( m_state == State.LOADING ){
			WLUITools.SetLabel( m_labelMessage, string.Empty );
			if ( m_wrapTextSeachCondition != null ){
				m_wrapTextSeachCondition.SetMessage( MakeSearchConditionText() );
			}
			// ローディング状態.
			if ( m_partyRecruitMan.isListLoading() == true ){
				// ロード中.
				WLUITools.SetObjActive( m_loadingIndicator, true );
			}
			else
			{
				// 終了後処理.
				WLUITools.SetObjActive( m_loadingIndicator, false );
				// LOADED is set before checking the outcome, so an error or timeout is only logged
				// and the old rows stay on screen; only a clean load calls InitList.
				m_state													= State.LOADED;
				// 募集の掲示物リストのロードが終了したので、そのリスト情報を復元する.
				if ( m_partyRecruitMan.isListError() == true ){
					belmelin.Utilwl3d.log( belmelin.Utilwl3d.DEBUG_LEVEL.DL_ERROR, "パーティ募集リストロードエラー:" + m_partyRecruitMan.getListErrorNo() );
				} else if ( m_partyRecruitMan.isListTimeout() == true ){
					belmelin.Utilwl3d.log( belmelin.Utilwl3d.DEBUG_LEVEL.DL_ERROR, "パーティ募集リストロードタイムアウト" );
				} else {
					InitList( null );
				}
			}
		} else if ( m_state == State.NEXT_LOAD ){
			// 次のロード.
			belmelin.Utilwl3d.log( belmelin.Utilwl3d.DEBUG_LEVEL.DL_DEBUG, "パーティ募集リストNEXT_LOAD" );
			// If the manager refuses the request the state stays NEXT_LOAD and the request is
			// retried on the next frame.
			if ( m_partyRecruitMan.recruitListRequest( null, false ) == true ){
				m_state													= State.LOADING;
			}
		}

		//　募集の編集.
		if(m_startOpenEdit)
		{
			// The flag is cleared before opening the dialog so the edit dialog opens only once per
			// StartOpenEdit call.
			m_startOpenEdit	= false;
			OnOpenEdit();
		}
		//　募集の詳細.
		if(0 != m_startOpenDetail)
		{
			// The id is copied and cleared first, so an id that finds no info is dropped rather
			// than retried.
			int rid	= m_startOpenDetail;
			m_startOpenDetail	= 0;

			if(null != m_partyRecruitMan)
			{
				// The manager's own-recruit info is preferred when the id matches its own recruit,
				// since that info is held apart from the list; any other id is looked up in the
				// loaded list.
				if(null != m_partyRecruitMan.m_myRecruitInfo && m_partyRecruitMan.m_myRecruitId == rid)
				{
					OpenDetail(m_partyRecruitMan.m_myRecruitInfo);
				}
				else
				{
					PartyRecruitManager.RecruitListInfo info	= m_partyRecruitMan.findRecruitListInfo(rid);
					if(null != info)
					{
						OpenDetail(info); 
					}
				}
			}
		}

		// Runs every frame after the state step so the register and edit buttons follow party and
		// request state changes.
		UpdateButton();
	}
	// ------------------------------------------------------
	private void UpdateButton(){
		if( this.m_partyRecruitMan == null ){
			return;
		}

		// A character in a party who is not its leader may neither create nor edit a recruitment;
		// a character outside any party, or the leader, may.
		bool canCreate												= true;
		// パーティ状態チェック (自分がパーティメンバーであり、リーダーでなければ新規作成ができない).
		if ( m_iGDS.isPartyMember( m_iGDS.m_myCharacterId ) == true &&
		 	 m_iGDS.m_partyLeaderId != m_iGDS.m_myCharacterId ){
			canCreate												= false;
		}

		// A nonzero own-recruit id means a recruitment already exists, so Edit is shown in place
		// of Register; the two buttons are never active together.
		if( m_partyRecruitMan.m_myRecruitId != 0 ){
			WLUITools.SetObjActive( m_btnRegister, false );
			WLUITools.SetObjActive( m_btnEdit, true );
			if ( m_btnEdit != null ){
				// Edit is enabled only when creation is allowed, no edit request is in flight, the
				// own-recruit info is loaded and this character is its leader.
				m_btnEdit.isEnabled = ( canCreate == true ) && 
									  ( m_partyRecruitMan.isEditRequesting() == false ) &&
									  ( m_partyRecruitMan.m_myRecruitInfo != null ) &&
									  ( m_partyRecruitMan.m_myRecruitInfo.m_leaderId == m_iGDS.m_myCharacterId );
				if ( m_labelEdit != null ){
					if( m_partyRecruitMan.m_myRecruitInfo != null ){
						// The edit label uses message 2477 when the recruitment is in the
						// REQUESTED state or its info is not yet loaded, and 2478 otherwise.
						if( m_partyRecruitMan.m_myRecruitInfo.m_recruitState == PartyRecruitManager.RecruitState.RECRUIT_STATE_REQUESTED ){
							wrap.String str			= util.Util.getGameMessage( 2477 ); 	// TXT取得
							string str0				= str.ToString();
							WLUITools.SetLabel( m_labelEdit, str0 );
						}else{
							// 立ち上げていない募集.
							wrap.String str			= util.Util.getGameMessage( 2478 ); 	// TXT取得
							string str0				= str.ToString();
							WLUITools.SetLabel( m_labelEdit, str0 );
						}
					}else{
						wrap.String str				= util.Util.getGameMessage( 2477 ); 	// TXT取得
						string str0				= str.ToString();
						WLUITools.SetLabel( m_labelEdit, str0 );
					}
				}
			}
		}else{
			WLUITools.SetObjActive( m_btnEdit, false );
			WLUITools.SetObjActive( m_btnRegister, true );
			if ( m_btnRegister != null ){
				// Register is disabled while a start request is in flight, which keeps a second
				// start from being sent before the first is answered.
				m_btnRegister.isEnabled = ( canCreate == true ) && 
										  ( m_partyRecruitMan.isStartRequesting() == false );
			}
		}
	}
	// ------------------------------------------------------
	public void ClearList (){
		// Clears the model before touching the view so no later item update can read stale rows.
		m_dataList													= null;
			
		if ( m_wrapContent == null ){
			return;
		}
		m_wrapContent.DestroyAllChild();
	}
	//-------------------------------------------------------
	private void MakeList( SortDataDelegate sortDelegate ){
		// Cleared first so every early return below leaves m_dataList null rather than holding an
		// older list.
		m_dataList													= null;

		if ( m_partyRecruitMan == null ){
			return;
		}
		if ( m_partyRecruitMan.m_recruitList == null ){
			return;
		}
		List<Data> list												= new List<Data>();
		int num														= 0;
		// Entries are copied in the manager's order, so m_number equals the array index; for three
		// entries the numbers are 0, 1 and 2.
		for ( int i = 0; i < m_partyRecruitMan.m_recruitList.Length; ++i ){
			list.Add( new Data( num, m_partyRecruitMan.m_recruitList[i] ) );
			++num;
		}
		m_dataList													= list.ToArray();
		// The sort runs after m_dataList is assigned because the sort delegates capture the field,
		// not a local array.
		if ( sortDelegate != null ){
			sortDelegate();
		}
	}
	//-------------------------------------------------------
	private static int CompareByIndexAsc( Data l, Data r ){
		// Orders by original list position; Array.Sort with this gives the server order, and the
		// Desc wrapper reverses it.
		if ( l.m_number < r.m_number ){
			return -1;
		}
		if ( l.m_number > r.m_number ){
			return 1;
		}
		return 0;
	}
	//-------------------------------------------------------
	private static int CompareByIndexDesc( Data l, Data r ){
		// Negating the ascending result flips the order; ties stay 0 either way.
		return -CompareByIndexAsc( l, r );
	}
	//-------------------------------------------------------
	private static int CompareByMemberAsc( Data l, Data r ){
		// Orders by current member count.
		if ( l.m_info.m_memberNum < r.m_info.m_memberNum ){
			return -1;
		}
		if ( l.m_info.m_memberNum > r.m_info.m_memberNum ){
			return 1;
		}
		return 0;
	}
	//-------------------------------------------------------
	private static int CompareByMemberDesc( Data l, Data r ){
		return -CompareByMemberAsc( l, r );
	}
	//-------------------------------------------------------
	private static int CompareByLevelAsc( Data l, Data r ){
		// Orders by the lower bound of the level filter only; the upper bound is not compared.
		if ( l.m_info.m_lvFilterMin < r.m_info.m_lvFilterMin ){
			return -1;
		}
		if ( l.m_info.m_lvFilterMin > r.m_info.m_lvFilterMin ){
			return 1;
		}
		return 0;
	}
	//-------------------------------------------------------
	private static int CompareByLevelDesc( Data l, Data r ){
		return -CompareByLevelAsc( l, r );
	}
	//-------------------------------------------------------
	private static int CompareByConditionSub( Data l, Data r, int shift ){
		// RECRUIT_TYPE_ALL	=0,
		// RECRUIT_TYPE_ZONE,
		// RECRUIT_TYPE_QUEST,
		// RECRUIT_TYPE_TOWER
		int tl											= ( int )	l.m_info.m_recruitType - 1;
		int tr											= ( int )	r.m_info.m_recruitType - 1;
		tl												= ( tl + shift ) % 3;
		tr												= ( tr + shift ) % 3;
		tl												= tl + 1;
		tr												= tr + 1;
		// Different type groups are decided by rank alone; the finer keys below only order entries
		// of the same type.
		if ( tl < tr ){
			return -1;
		}
		if ( tl > tr ){
			return 1;
		}
		// Within a type group, entries are ordered by the id matching that type, and a type not
		// listed in the switch skips straight to the flag comparison.
		switch ( l.m_info.m_recruitType ){
			case	PartyRecruitManager.RecruitType.RECRUIT_TYPE_ZONE:				// ゾーン.
			{
				if ( l.m_info.m_zoneId < r.m_info.m_zoneId ){
					return -1;
				}
				if ( l.m_info.m_zoneId > r.m_info.m_zoneId ){
					return 1;
				}
				break;
			}
			case	PartyRecruitManager.RecruitType.RECRUIT_TYPE_QUEST:				// クエスト.
			{
				if ( l.m_info.m_questId < r.m_info.m_questId ){
					return -1;
				}
				if ( l.m_info.m_questId > r.m_info.m_questId ){
					return 1;
				}
				break;
			}
			case	PartyRecruitManager.RecruitType.RECRUIT_TYPE_TOWER:				// 神の塔.
			{
				if ( l.m_info.m_towerId < r.m_info.m_towerId ){
					return -1;
				}
				if ( l.m_info.m_towerId > r.m_info.m_towerId ){
					return 1;
				}
				break;
			}
		}
		// Last tie-break is the raw condition-flag value compared as a number, then 0 for a full
		// tie.
		if ( l.m_info.m_recruitConditionFlags < r.m_info.m_recruitConditionFlags ){
			return -1;
		}
		if ( l.m_info.m_recruitConditionFlags > r.m_info.m_recruitConditionFlags ){
			return 1;
		}
		return 0;
	}
	//-------------------------------------------------------
	private static int CompareByConditionZone( Data l, Data r ){
		// Each wrapper fixes the shift so one type group comes first; SortDataByCondition chooses
		// among them.
		return CompareByConditionSub( l, r, 0 );
	}
	//-------------------------------------------------------
	private static int CompareByConditionQuest( Data l, Data r ){
		return CompareByConditionSub( l, r, 2 );
	}
	//-------------------------------------------------------
	private static int CompareByConditionTower( Data l, Data r ){
		return CompareByConditionSub( l, r, 1 );
	}
	//-------------------------------------------------------
	public void SortDataByIndex(){
		// With no rows or a single row there is nothing to order, so the direction toggle is not
		// flipped either.
		if ( m_dataList == null || m_dataList.Length <= 1 ){
			return;
		}
		// The first press sets the flag to true and so sorts descending; the next press sorts
		// ascending.
		m_sortDirIndex												= !m_sortDirIndex;
		if ( m_sortDirIndex == true ){
			// The sort is passed as a delegate so InitList can rebuild m_dataList from the manager
			// before sorting and then recreate the rows.
			InitList( delegate {
				Array.Sort( m_dataList, CompareByIndexDesc );
			});
		}else{
			InitList( delegate {
				Array.Sort( m_dataList, CompareByIndexAsc );
			});
		}
	}
	//-------------------------------------------------------
	public void SortDataByMember(){
		if ( m_dataList == null || m_dataList.Length <= 1 ){
			return;
		}
		// Member-count sort, toggled the same way as the index sort.
		m_sortDirMember												= !m_sortDirMember;
		if ( m_sortDirMember == true ){
			InitList( delegate {
				Array.Sort( m_dataList, CompareByMemberDesc );
			});
		}else{
			InitList( delegate {
				Array.Sort( m_dataList, CompareByMemberAsc );
			});
		}
	}
	//-------------------------------------------------------
	public void SortDataByLevel(){
		if ( m_dataList == null || m_dataList.Length <= 1 ){
			return;
		}
		// Level sort, toggled the same way as the index sort.
		m_sortDirLevel												= !m_sortDirLevel;
		if ( m_sortDirLevel == true ){
			InitList( delegate {
				Array.Sort( m_dataList, CompareByLevelDesc );
			});
		}else{
			InitList( delegate {
				Array.Sort( m_dataList, CompareByLevelAsc );
			});
		}

	}
	//-------------------------------------------------------
	public void SortDataByCondition(){
		if ( m_dataList == null || m_dataList.Length <= 1 ){
			return;
		}
		// The counter starts at 0 and is incremented before use, so the first press picks 1 (quest
		// comparison), then 2 (tower), then wraps to 0 (zone).
		if ( ++m_sortDirCondition >= 3 ){
			m_sortDirCondition											= 0;
		}
		switch ( m_sortDirCondition ){
			case 0:InitList( delegate {
				Array.Sort( m_dataList, CompareByConditionZone );
				} );
				break;
			case 1:InitList( delegate {
				Array.Sort( m_dataList, CompareByConditionQuest );
				} );
				break;
			case 2:InitList( delegate {
				Array.Sort( m_dataList, CompareByConditionTower );
				} );
				break;
		}
	}
	//-------------------------------------------------------
	private void InitList( SortDataDelegate sortDelegate ){
		// Always rebuilds the model from the manager first, so sorts and reloads start from the
		// server's order.
		MakeList( sortDelegate );
			
		if ( m_wrapContent == null ){
			return;
		}
		// Existing rows are destroyed before the new ones are created; with no manager list the
		// view is left empty.
		m_wrapContent.DestroyAllChild();

		//----
		// EKO.
		if ( m_partyRecruitMan == null ){
			return;
		}
		if ( m_partyRecruitMan.m_recruitList == null ){
			return;
		}

		int length													= m_dataList.Length;
		int itemSize												= m_wrapContent.itemSize;
		bool pivot0;
		// The wrap content returns how many item objects to create for length rows and item size,
		// and reports a pivot flag that must be passed back to SetupItemEnd.
		int itemCount												= m_wrapContent.SetupItemBegin( length, itemSize, out pivot0 );
		int py														= 0;

		// Rows are drawn ten depth levels above the wrap content so they sit over its background.
		int prefabDepth												= WLUITools.GetDepth( m_wrapContent.gameObject ) + 10;

		for ( int i = 0; i < itemCount; ++i ){
			UnityEngine.GameObject gobj								= WLUITools.OpenPrefab( m_wrapContent.gameObject, m_prefabElement, false, true, 1 );
			// Rows stack downward from y = 0; with an item size of 80, rows 0, 1 and 2 sit at 0,
			// -80 and -160.
			gobj.transform.localPosition							= new UnityEngine.Vector3( 0.0f, ( float )py, 0.0f );
			WLUITools.SetDepth( gobj, prefabDepth );
			gobj.name												= "item " + i;
			// アクションイベントコール.
			WLUIVrItem item											= gobj.GetComponent<WLUIVrItem>();
			if( item != null ){
				item.ItemIndex										= i;
				// The delegates name OnUpdateItem and OnClickItem by string, with the row object
				// as the bound first parameter, so those two methods must stay public and keep
				// their names and single GameObject parameter.
				EventDelegate info									= new EventDelegate( this, "OnUpdateItem" );
				EventDelegate.Parameter param						= info.parameters[0];
				param.obj											= gobj;
				item.onUpdateItem.Add( info );
				
				EventDelegate info0									= new EventDelegate( this, "OnClickItem" );
				EventDelegate.Parameter param0						= info0.parameters[0];
				param0.obj											= gobj;
				item.onClickItem.Add( info0 );
			}
			// Filled once immediately so the row shows data before the wrap content fires its own
			// update.
			OnUpdateItem( gobj );
			py															-= itemSize;
		}
		m_wrapContent.SetupItemEnd( length, itemSize, pivot0 );
			
		// An empty result still sets up the wrap content, then shows the empty-list message in
		// place of rows.
		if(0 == length){
			// ゲームメッセージ追加 ver1.46 2014/3/31.
			SetEmptyListMessage();
		}
	}
	//-------------------------------------------------------
	private void SetEmptyListMessage(){
		// ゲームメッセージ追加 ver1.46 2014/3/31.
		wrap.String str				= util.Util.getGameMessage( 2479 ); 	// TXT取得
		// Fills the message label with text 2479; Update clears it again on the next loading pass.
		string str0					= str.ToString();
		WLUITools.SetLabel( m_labelMessage, str0 );
	}
	//-------------------------------------------------------
	private string MakeSearchConditionText(){
		if ( m_partyRecruitMan == null ){
			return string.Empty;
		}
		// Builds the text shown above the list: a fixed message when no filter is set, the name
		// text when a name filter is set, or otherwise a header followed by type, level and
		// condition parts.
		PartyRecruitManager.PartyRecruitFilterInfo listFilter		= m_partyRecruitMan.m_listFilter;
		if ( listFilter == null ){
			// ゲームメッセージ追加 ver1.46 2014/3/31.
			wrap.String str			= util.Util.getGameMessage( 2480 ); 	// TXT取得
			string str0				= str.ToString();
			return str0;
		}
		string listString;
		// A name filter replaces the whole description; the other filter fields are not shown in
		// that case.
		if ( !wrap.String.IsNullOrEmpty( listFilter.m_recruitName ) ){
			// ゲームメッセージ追加 ver1.46 2014/3/31.
			wrap.String str			= util.Util.getGameMessage( 2481 );
			// Substitutes the filter name for the <NAME> tag in message 2481.
			str						= belmelin.Utilwl3d.replaceString(str, "<NAME>", listFilter.m_recruitName);
			listString				= str.ToString();
		}else{
			// ゲームメッセージ追加 ver1.46 2014/3/31.
			wrap.String str			= util.Util.getGameMessage( 2482 ); 	// TXT取得
			listString				= str.ToString();
			List<string> list		= new List<string>();
			// With the all-type filter, a part is added only when no condition flags are set; the
			// level range is added only for a specific type.
			if ( listFilter.m_recruitType == PartyRecruitManager.RecruitType.RECRUIT_TYPE_ALL ){
				if ( listFilter.m_recruitConditionFlags == 0 ){
					// ゲームメッセージ追加 ver1.46 2014/3/31.
					str					= util.Util.getGameMessage( 2483 ); 	// TXT取得
					list.Add( str.ToString() );
				}
			}else if ( listFilter.m_recruitType == PartyRecruitManager.RecruitType.RECRUIT_TYPE_ZONE ){
				// A zone filter is described by its map label, any other specific type by its type
				// label.
				list.Add( PartyRecruitManager.LabelHelper.labelMap( listFilter.m_recruitType, listFilter.m_zoneName, listFilter.m_towerName ) );
			}else{
				list.Add( PartyRecruitManager.LabelHelper.labelType( listFilter.m_recruitType, listFilter.m_questName, listFilter.m_zoneName, listFilter.m_towerName ) );
			}
			if ( listFilter.m_recruitType != PartyRecruitManager.RecruitType.RECRUIT_TYPE_ALL ){
				list.Add( PartyRecruitManager.LabelHelper.labelLevel( listFilter.m_lvFilterMin, listFilter.m_lvFilterMax ) );
			}
			List<string> conditions	= PartyRecruitManager.LabelHelper.makeConditionList( listFilter.m_recruitConditionFlags );
			foreach ( string nm in conditions ){
				list.Add( nm );
			}

			// ゲームメッセージ追加 ver1.46 2014/3/31.
			str						= util.Util.getGameMessage( 2484 ); 	// TXT取得
			string combineString	= str.ToString();

			// Parts are joined with separator 2484 and appended straight after the header with no
			// separator before the first part; a zone filter with two conditions gives header +
			// map + sep + level + sep + cond1 + sep + cond2.
			for ( int i = 0; i < list.Count; ++i ){
				if ( i > 0 ){
					listString		+= combineString;
				}
				listString			+= list[i];
			}
		}
		return listString;
	}
	//-------------------------------------------------------
	// Event.
	public void OnUpdateItem( UnityEngine.GameObject obj ){
		// Called by name from the wrap item and once from InitList; ItemIndex must lie within
		// m_dataList.
		WLUIVrItem item						= obj.GetComponent<WLUIVrItem>();
		PartyRecruitManager.RecruitListInfo info	= m_dataList[item.ItemIndex].m_info;
		// 外観を直接最新化.
		PartyRecruitListElement listElement	= obj.GetComponent<PartyRecruitListElement>();
		if ( listElement == null ){
			return;
		}
		// Shows the original list position counted from 1, so it stays the same however the rows
		// are sorted.
		string number						= ( m_dataList[item.ItemIndex].m_number + 1 ).ToString();
		string name							= PartyRecruitManager.LabelHelper.labelName( info.m_recruitName, info.m_recruitNumber, info.m_ownerName );
		string member						= PartyRecruitManager.LabelHelper.labelMemberNumOnly( info.m_memberNum );
		string level						= PartyRecruitManager.LabelHelper.labelLevel( info.m_lvFilterMin, info.m_lvFilterMax );
		string map							= PartyRecruitManager.LabelHelper.labelMap( info.m_recruitType, info.m_zoneName, info.m_towerName );
		string type							= PartyRecruitManager.LabelHelper.labelType( info.m_recruitType, info.m_questName, info.m_zoneName, info.m_towerName );
		List<string> conditions				= PartyRecruitManager.LabelHelper.makeConditionList( info.m_recruitConditionFlags );
		string comment						= PartyRecruitManager.LabelHelper.labelComment( info.m_comment );
		bool isPassword						= PartyRecruitManager.LabelHelper.isPassword( info.m_password );

		// The element receives the same item index as the wrap item, along with the formatted
		// labels.
		listElement.Init( item.ItemIndex, number, name, member, level, map, type, conditions, comment, isPassword );
	}
	//-------------------------------------------------------
	// Event.
	public void OnClickItem( UnityEngine.GameObject obj ){
		WLUIVrItem item						= obj.GetComponent<WLUIVrItem>();
		PartyRecruitManager.RecruitListInfo info	= m_dataList[item.ItemIndex].m_info;
		// When the clicked row is the player's own recruitment and its own info is loaded, the
		// detail window is opened from that info instead of the list entry.
		if(info.m_recruitId == m_partyRecruitMan.m_myRecruitId && null != m_partyRecruitMan.m_myRecruitInfo){
			OpenDetail(m_partyRecruitMan.m_myRecruitInfo);
		}
		else{
			OpenDetail(info);
		}
	}
	//-------------------------------------------------------
	private void OpenDetail( PartyRecruitManager.RecruitListInfo data ){
		// The detail window opens only if the manager accepts the detail request; otherwise the
		// click has no visible effect.
		if( m_partyRecruitMan.recruitDetailRequest( data.m_recruitId ) == false ){
			return;
		}

		// Only one detail window exists at a time; opening another replaces it.
		if(m_detailWindow)
		{
			UnityEngine.Object.Destroy(m_detailWindow);
			m_detailWindow = null;
		}

		// Opened with a null parent at depth 100, so it is not a child of this list.
		UnityEngine.GameObject gobj					= WLUITools.OpenPrefab( null, m_prefabDetail, false, true, 100 );
		m_detailWindow = gobj;
		PartyRecruitDetailWindowControl ctl			= gobj.GetComponentInChildren<PartyRecruitDetailWindowControl>();
		if ( ctl == null ){
			return;
		}
		string number								= PartyRecruitManager.LabelHelper.labelNumber( data.m_recruitNumber );
		string name									= PartyRecruitManager.LabelHelper.labelDetailName( data.m_recruitName, data.m_recruitNumber, data.m_ownerName );
		string member								= PartyRecruitManager.LabelHelper.labelMemberNum( data.m_memberNum );
		string level								= PartyRecruitManager.LabelHelper.labelLevelDetail( data.m_lvFilterMin, data.m_lvFilterMax );
		string map									= PartyRecruitManager.LabelHelper.labelMapDetail( data.m_recruitType, data.m_zoneName, data.m_towerName );
		string type									= PartyRecruitManager.LabelHelper.labelType( data.m_recruitType, data.m_questName, data.m_zoneName, data.m_towerName );
		List<string> conditions						= PartyRecruitManager.LabelHelper.makeConditionList( data.m_recruitConditionFlags );
		string comment								= PartyRecruitManager.LabelHelper.labelComment( data.m_comment );
		bool isPassword								= PartyRecruitManager.LabelHelper.isPassword( data.m_password );
		// SetupFromList is called before Init on the detail control.
		ctl.SetupFromList();
		ctl.Init( data.m_recruitId, data.m_recruitType, name, number, level, map, type, conditions, comment, isPassword );

		//　壁紙ウィンドウの戻りボタン処置.
		WLSimpleDestroy sd	= gobj.GetComponent<WLSimpleDestroy>();
		// The owner is handed to the window's WLSimpleDestroy as m_returnEnableObj and then
		// hidden, so the list is out of view while the detail is open; if no detail control is
		// found, the method returns before this and the owner stays visible.
		sd.m_returnEnableObj = m_owner;
		m_owner.SetActive(false);
		
	}

	//-------------------------------------------------------
	private void OpenDetail( PartyRecruitManager.RecruitDetailInfo data ){

		// 再読み込みをおこなう.
		if( m_partyRecruitMan.recruitDetailRequest( data.m_recruitId ) == false ){
		}
		// Unlike the list-entry overload, this one opens the window whatever the detail request
		// returns.
		if(m_detailWindow)
		{
			UnityEngine.Object.Destroy(m_detailWindow);
			m_detailWindow = null;
		}

		UnityEngine.GameObject gobj					= WLUITools.OpenPrefab( null, m_prefabDetail, false, true, 100 );
		m_detailWindow = gobj;
		PartyRecruitDetailWindowControl ctl			= gobj.GetComponentInChildren<PartyRecruitDetailWindowControl>();
		if ( ctl == null ){
			return;
		}
		ctl.SetupFromList();
		// Takes the full detail record in one call instead of preformatted labels.
		ctl.InitData( data );

		// 壁紙ウィンドウの戻りボタン処置.
		WLSimpleDestroy sd	= gobj.GetComponent<WLSimpleDestroy>();
		// Hides the owner behind the detail window in the same way as the list-entry overload.
		sd.m_returnEnableObj = m_owner;
		m_owner.SetActive(false);
	}
	//-------------------------------------------------------
	private void OpenWaitDialog( string message ){
		// Any open wait dialog is closed first, so at most one exists.
		CloseWaitDialog();
		// Depth 200 places it above the detail and dialog windows opened at 100.
		m_waitDialog												= WLUITools.OpenPrefab( null, m_prefabWaitDlg, false, true, 200 );
		WLDialogResult ctl											= m_waitDialog.GetComponent<WLDialogResult>();
		ctl.SetMessage( message );
		// Adds an animated trail of dots to the message.
		ctl.AddWaitTextAnimation( '.' );
		WLUITools.SetDimmerColor( m_waitDialog );
		WLUITools.AddOpenDialogScaleTween( m_waitDialog );
	}
	//-------------------------------------------------------
	private void CloseWaitDialog(){
		if ( m_waitDialog != null ){
			UnityEngine.Object.Destroy( m_waitDialog );
			m_waitDialog											= null;
		}
	}
	//-------------------------------------------------------
	// Event.
	public void OnOpenRegister(){
		// The dialog reports its result through OnConfirmResult_Register, named here by string, so
		// that method's name must not change.
		if ( m_prefabRegister == null ){
			return;
		}
		UnityEngine.GameObject gobj									= WLUITools.OpenDialog( gameObject, m_prefabRegister, 100, this, "OnConfirmResult_Register" );
		WLUITools.AddOpenDialogScaleTween( gobj );
	}
	//-------------------------------------------------------
	private void OnConfirmResult_Register( UnityEngine.GameObject dlg ){
		// Only Yes starts a recruitment; every other result simply lets the dialog close.
		WLDialogResult.ResultCode result							= dlg.GetComponent<WLDialogResult>().Result;
		switch ( result ){
			case WLDialogResult.ResultCode.Yes:
			{
				belmelin.Utilwl3d.log( belmelin.Utilwl3d.DEBUG_LEVEL.DL_DEBUG, "OnConfirmResult_Register.Yes" );
				PartyRecruitRegisterControl ctl		= dlg.GetComponentInChildren<PartyRecruitRegisterControl>();
				// 「立ち上げ中です。しばらくお待ちください。」.
				if ( m_iGDS.m_partyRecruitManager.recruitStartRequest( ctl.value ) == false ){
					break;
				}
				// EKO.
				// ゲームメッセージ追加 ver1.46 2014/3/31.
				wrap.String str								= util.Util.getGameMessage( 2501 );
				string message								= str.ToString();
				OpenWaitDialog( message );
				break;
			}
			default:
				break;
		}
	}
	//-------------------------------------------------------
	// Event.
	public void OnOpenEdit(){
		if ( m_prefabRegister == null ){
			return;
		}
		// Reuses the register prefab and switches its control to EDIT mode.
		UnityEngine.GameObject gobj									= WLUITools.OpenDialog( gameObject, m_prefabRegister, 100, this, "OnConfirmResult_Edit" );
		PartyRecruitRegisterControl ctl								= gobj.GetComponentInChildren<PartyRecruitRegisterControl>();
		ctl.m_mode													= PartyRecruitRegisterControl.Mode.EDIT;
		WLUITools.AddOpenDialogScaleTween( gobj );
	}
	//-------------------------------------------------------
	private void OnConfirmResult_Edit( UnityEngine.GameObject dlg ){
		WLDialogResult.ResultCode result							= dlg.GetComponent<WLDialogResult>().Result;
		switch ( result ){
			case WLDialogResult.ResultCode.Yes:
			{
				belmelin.Utilwl3d.log( belmelin.Utilwl3d.DEBUG_LEVEL.DL_DEBUG, "OnConfirmResult_Edit.Yes" );
				PartyRecruitRegisterControl ctl		= dlg.GetComponentInChildren<PartyRecruitRegisterControl>();
				// 「更新中です。しばらくお待ちください。」.
				if ( m_iGDS.m_partyRecruitManager.recruitEditRequest( ctl.value ) == false ){
					break;
				}
				break;
			}
			default:
				break;
		}
	}
	//-------------------------------------------------------
	public void OnOpenSearch(){
		if ( m_prefabSearch == null ){
			return;
		}
		// Results arrive in OnConfirmResult_Search, named by string.
		UnityEngine.GameObject gobj									= WLUITools.OpenDialog( gameObject, m_prefabSearch, 100, this, "OnConfirmResult_Search" );
		WLUITools.AddOpenDialogScaleTween( gobj );
	}
	//-------------------------------------------------------
	private void OnConfirmResult_Search( UnityEngine.GameObject dlg ){
		WLDialogResult.ResultCode result							= dlg.GetComponent<WLDialogResult>().Result;
		switch ( result ){
			case WLDialogResult.ResultCode.Yes:
			{
				belmelin.Utilwl3d.log( belmelin.Utilwl3d.DEBUG_LEVEL.DL_DEBUG, "OnConfirmResult_Search.Yes" );
				PartyRecruitSearchControl ctl		= dlg.GetComponentInChildren<PartyRecruitSearchControl>();
				// Starts a filtered list load; LOADING is set whatever the request returns, so if
				// nothing starts loading the next Update rebuilds from the list already held.
				m_iGDS.m_partyRecruitManager.recruitListRequest( ctl.value, false );
				m_state												= State.LOADING;
				break;
			}
			case WLDialogResult.ResultCode.No:		// 「名称検索へ」のボタン判定.
			{
				belmelin.Utilwl3d.log( belmelin.Utilwl3d.DEBUG_LEVEL.DL_DEBUG, "OnConfirmResult_Search.No" );
				PartyRecruitSearchControl ctl		= dlg.GetComponentInChildren<PartyRecruitSearchControl>();
				// The No button moves on to the name search, prefilled with the name held in the
				// search dialog.
				OpenSearchName( ctl.value.m_recruitName.ToString() );
				break;
			}
			default:
				break;
		}
	}
	//-------------------------------------------------------
	private void OpenSearchName( string name ){
		if ( m_prefabInputBox == null ){
			return;
		}
		// Opened at depth 200 so it sits above the search dialog at 100.
		UnityEngine.GameObject gobj									= WLUITools.OpenDialog( gameObject, m_prefabInputBox, 200, this, "OnConfirmResult_SearchName" );
		WLUITools.AddOpenDialogScaleTween( gobj );
		WLDialogResult dlgResult									= gobj.GetComponent<WLDialogResult>();
		// ゲームメッセージ追加 ver1.46 2014/3/31.
		wrap.String msg				= util.Util.getGameMessage( 2469 ); 	// TXT取得
		string msg0					= msg.ToString();
		// ゲームメッセージ追加 ver1.46 2014/3/31.
		wrap.String text			= util.Util.getGameMessage( 2470 ); 	// TXT取得
		string text0				= text.ToString();
		dlgResult.SetMessage( msg0 );
		dlgResult.SetButtonLabel( 0, text0 );
		WLLabelContainer lbl										= gobj.GetComponent<WLLabelContainer>();
		WLInputContainer inp										= gobj.GetComponent<WLInputContainer>();
		// Prefills both the display label and the input value with the given name.
		lbl.values[0].text											= name;
		inp.values[0].value											= name;
	}
	//-------------------------------------------------------
	private void OnConfirmResult_SearchName( UnityEngine.GameObject dlg ){
		WLDialogResult.ResultCode result							= dlg.GetComponent<WLDialogResult>().Result;
		switch ( result ){
			case WLDialogResult.ResultCode.Yes:
			{
				belmelin.Utilwl3d.log( belmelin.Utilwl3d.DEBUG_LEVEL.DL_DEBUG, "OnConfirmResult_SearchName.Yes" );
				WLInputContainer cont								= dlg.GetComponent<WLInputContainer>();
				// A fresh filter carrying only the typed name, so any type, level or condition
				// filter from the search dialog is dropped.
				PartyRecruitManager.PartyRecruitFilterInfo listFilter	= new PartyRecruitManager.PartyRecruitFilterInfo();
				listFilter.m_recruitName							= new wrap.String( cont.values[0].label.text );
				// The name is read from the input's label text, and the request is sent with its
				// second argument set to true.
				m_iGDS.m_partyRecruitManager.recruitListRequest( listFilter, true );
				// EKO.
				m_state												= State.LOADING;
				break;
			}
			default:
				break;
		}
	}
	//-------------------------------------------------------
	// EKO:
	private void OnRecruitStartResponsed( PartyRecruitManager.StartRecruitResult result ){
		belmelin.Utilwl3d.log( belmelin.Utilwl3d.DEBUG_LEVEL.DL_DEBUG, "OnRecruitStartResponsed" );
		// Closes the wait dialog opened by OnConfirmResult_Register and asks Update to reload the
		// list so the new recruitment shows up.
		CloseWaitDialog();

		// 募集開始.
		m_state												= State.NEXT_LOAD;
	}
	//-------------------------------------------------------
	// EKO:
	private void OnRecruitStartError( PartyRecruitManager.StartRecruitResult result ){
		belmelin.Utilwl3d.log( belmelin.Utilwl3d.DEBUG_LEVEL.DL_DEBUG, "OnRecruitStartError: " + result );
		// Each listed result maps to one game message; any other result leaves message null and no
		// error dialog is shown.
		string message										= null;
		switch ( result ){
			case PartyRecruitManager.StartRecruitResult.SRR_ERROR:					// エラー.
				// ゲームメッセージ追加 ver1.46 2014/3/31.
				wrap.String ret01						= util.Util.getGameMessage( 2488 ); 	// TXT取得
				message									= ret01.ToString();
				break;
			case PartyRecruitManager.StartRecruitResult.SRR_NG_BADMOJI_NAME:		// NG文字あり(名称).
				// ゲームメッセージ追加 ver1.46 2014/3/31.
				wrap.String ret02						= util.Util.getGameMessage( 2489 ); 	// TXT取得
				message									= ret02.ToString();
				break;
			case PartyRecruitManager.StartRecruitResult.SRR_NG_BADMOJI_COMMENT:		// NG文字あり(コメント).
				// ゲームメッセージ追加 ver1.46 2014/3/31.
				wrap.String ret03						= util.Util.getGameMessage( 2490 ); 	// TXT取得
				message									= ret03.ToString();
				break;
			case PartyRecruitManager.StartRecruitResult.SRR_NG_BADMOJI_PASSWORD:	// NG文字あり(パスワード).
				// ゲームメッセージ追加 ver1.46 2014/3/31.
				wrap.String ret04						= util.Util.getGameMessage( 2491 ); 	// TXT取得
				message									= ret04.ToString();
				break;
			case PartyRecruitManager.StartRecruitResult.SRR_NG_BADWORD_NAME:		// NGワードあり(名称).
				// ゲームメッセージ追加 ver1.46 2014/3/31.
				wrap.String ret05						= util.Util.getGameMessage( 2492 ); 	// TXT取得
				message									= ret05.ToString();
				break;
			case PartyRecruitManager.StartRecruitResult.SRR_NG_BADWORD_COMMENT:		// NGワードあり(コメント).
				// ゲームメッセージ追加 ver1.46 2014/3/31.
				wrap.String ret06						= util.Util.getGameMessage( 2493 ); 	// TXT取得
				message									= ret06.ToString();
				break;
			case PartyRecruitManager.StartRecruitResult.SRR_NG_BADWORD_PASSWORD:	// NGワードあり(パスワード).
				// ゲームメッセージ追加 ver1.46 2014/3/31.
				wrap.String ret07						= util.Util.getGameMessage( 2494 ); 	// TXT取得
				message									= ret07.ToString();
				break;
			case PartyRecruitManager.StartRecruitResult.SRR_NG_MIN_LENGTH_NAME:		// 文字数不足(名前).
				// ゲームメッセージ追加 ver1.46 2014/3/31.
				wrap.String ret08						= util.Util.getGameMessage( 2495 ); 	// TXT取得
				message									= ret08.ToString();
				break;
			case PartyRecruitManager.StartRecruitResult.SRR_NG_MAX_LENGTH_NAME:		// 文字数オーバ(名前).
				// ゲームメッセージ追加 ver1.46 2014/3/31.
				wrap.String ret09						= util.Util.getGameMessage( 2496 ); 	// TXT取得
				message									= ret09.ToString();
				break;
			case PartyRecruitManager.StartRecruitResult.SRR_NG_MAX_LENGTH_COMMENT:	// 文字数オーバ(コメント).
				// ゲームメッセージ追加 ver1.46 2014/3/31.
				wrap.String ret10						= util.Util.getGameMessage( 2497 ); 	// TXT取得
				message									= ret10.ToString();
				break;
			case PartyRecruitManager.StartRecruitResult.SRR_NG_MIN_LENGTH_PASSWORD:	// 文字数不足(パスワード).
				// ゲームメッセージ追加 ver1.46 2014/3/31.
				wrap.String ret11						= util.Util.getGameMessage( 2498 ); 	// TXT取得
				message									= ret11.ToString();
				break;
			case PartyRecruitManager.StartRecruitResult.SRR_NG_MAX_LENGTH_PASSWORD:	// 文字数オーバ(パスワード).
				// ゲームメッセージ追加 ver1.46 2014/3/31.
				wrap.String ret12						= util.Util.getGameMessage( 2499 ); 	// TXT取得
				message									= ret12.ToString();
				break;
			case PartyRecruitManager.StartRecruitResult.SRR_NG_BOSS_COOP:	// 神の塔・ボス撃破後の周回不可.
				// ゲームメッセージ追加 ver1.46 2014/3/31.
				wrap.String ret13						= util.Util.getGameMessage( 2500 ); 	// TXT取得
				message									= ret13.ToString();
				break;
		}
		// Returns without a dialog when no message was chosen.
		if ( string.IsNullOrEmpty( message ) == true ){
			return;
		}
		OpenErrorDialog( message );
	}
	//-------------------------------------------------------
	// EKO:
	private void OnRecruitInfoNotify( PartyRecruitManager.RecruitInfoResult result, PartyRecruitManager.RecruitDetailInfo info, bool myInfo1st ){
		// 自分が所属なら外部呼び出しで詳細を出す.
		if(myInfo1st && result == 0 && false == m_detailWindow)
		{
			OpenDetail(info);
		}

	}
	//-------------------------------------------------------
	private void OpenErrorDialog( string message ){
		// Closes the wait dialog first so the error is not hidden behind it.
		CloseWaitDialog();
		if ( m_prefabMsgBox == null ){
			return;
		}
		// Results go to OnConfirmResult_ErrorDialog, named by string, which takes no action on
		// them.
		UnityEngine.GameObject gobj									= WLUITools.OpenDialog( gameObject, m_prefabMsgBox, 100, this, "OnConfirmResult_ErrorDialog" );
		WLDialogResult dlgResult									= gobj.GetComponent<WLDialogResult>();
		dlgResult.SetMessage( message );
		WLUITools.AddOpenDialogScaleTween( gobj );
	}
	//-------------------------------------------------------
	// Event.
	private void OnConfirmResult_ErrorDialog( UnityEngine.GameObject dlg ){
	}
	//-------------------------------------------------------
	// Event.
	public void OnEventSimpleDestroy(){
		// Forwards the destroy event to the registered listener, if any.
		if ( onEventDestroy != null ){
			onEventDestroy();
		}
	}
	//-------------------------------------------------------
	// Event.
	public void OnEventSimpleDestroyReturn(){
		// Forwards the return event to the registered listener, if any.
		if ( onEventReturn != null ){
			onEventReturn();
		}
	}
	//-------------------------------------------------------
	public void SetEnableOpenTweenScale( bool enable ){
		// Only disabling has an effect: the open tween stops and the scale snaps to one so the
		// list appears at full size; passing true does nothing.
		if ( m_openTweenScale != null ){
			if ( enable == false ){
				m_openTweenScale.enabled						= enable;
				m_openTweenScale.gameObject.transform.localScale	= UnityEngine.Vector3.one;
			}
		}
	}
	//-------------------------------------------------------
	public void StartOpenEdit()
	{
		
		// Deferred to Update so the edit dialog opens after this component has found the manager.
		m_startOpenEdit	= true;
	}
	//-------------------------------------------------------
	public void StartOpenDetail(int partyRecruitId)
	{
		
		// Deferred to Update; passing 0 clears nothing and opens nothing.
		m_startOpenDetail = partyRecruitId;
	}
	//-------------------------------------------------------
	public void SetLoading()
	{
		// Makes Update rebuild the list once the manager reports that loading has finished.
		m_state		= State.LOADING;
	}
}
