/*
 * Runs a gacha screen as a mode state machine in which each Mode value owns one view object, and
 * ChangeMode leaves only that view active. Every frame, Update lazily resolves the game data set
 * and the ItemGachaManager, then calls AdjustState, which polls the manager's load, play and bonus
 * states and advances LOADING to TOP, PLAY_REQUEST_WAIT to PLAY_RESULT_PRODUCTION, and
 * BONUS_REQUEST_WAIT to BONUS_RESULT. Failures go through OpenErrorDialog, which stores in
 * m_errorFinishedNextMode what should happen once the dialog closes. Play and bonus buttons open
 * confirmation dialogs that name their callback by string; the Yes branch calls playStart or
 * bonusGetItemStart and then switches to a wait mode. The OnEnable* methods take a child control
 * and fill it from the current ItemGachaDataSet. m_lineupItemStatusList holds the check state
 * shared by list rebuilds, click handlers and row refreshes of the virtual list.
 */
using UnityEngine;
using System.Collections.Generic;

using misaRex;
using mainMode;
using wrap;
using ralleBex;

public class DressUpGachaControl : MonoBehaviour 
{
	// ----------declaration of class------------
	public enum Mode{
		LOADING			=	0,
		TOP				=	1,
		LINEUP			=	2,
		PLAY_REQUEST_WAIT=	3,
		PLAY_RESULT_PRODUCTION	=	4,
		PLAY_RESULT		=	5,
		BONUS_REQUEST_WAIT	=	6,
		BONUS_RESULT	=	7,
		OTHER_GACHA_LIST	=	8,
		ERROR			=	9,
		END				=	10,
		EXIT			=	11,
	};
	/// <summary>
	/// Any value other than NONE disables the gacha menus, the close buttons and the back button of
	/// the play confirmation dialog. MEEAGSE3 is the one stage at which OnCancelGachaTutorial does
	/// nothing.
	/// </summary>
	public enum TutorialMode{
		NONE		=	0,	// 通常
		START		=	10,	// ガチャ開始
		MESSAGE1	=	20,	// 説明１
		MESSAGE2	=	30,	// 説明２
		MEEAGSE3	=	40,	// 説明３
	}

	/// <summary>
	/// Invoked by OnEventSimpleDestroy when assigned; a null delegate makes the call a no-op.
	/// </summary>
	public delegate void OnEventDestroy();
	/// <summary>
	/// Invoked by both OnEventSimpleReturn and OnEventSimpleDestroyReturn when assigned; a null
	/// delegate makes the call a no-op.
	/// </summary>
	public delegate void OnEventReturn();
	
	[System.Serializable]
	public class LineupItemStatus{
		public int		m_index;
		public string	m_gachaItemId;
		public int		m_payItemId;
		public bool		m_check;
		public ItemGachaDataSet.PrizeData m_prizeData;

		public LineupItemStatus(int index,string gachaItemId,int payItemId,bool check,ItemGachaDataSet.PrizeData prizeData){
			m_index		= index;
			m_gachaItemId	= gachaItemId;
			m_payItemId		= payItemId;
			m_check		= check;
			m_prizeData	= prizeData;
		}
	}


	// ----------member of class------------
	public	bool				m_useDebug = false;
	/// <summary>
	/// Selects which gacha data set every manager call reads. ChangeDressUpGacha,
	/// ChangeSpecialGacha and ChangeLotteryGacha reassign it after starting the new load.
	/// </summary>
	public	ItemGachaManager.GachaType	m_type	=	ItemGachaManager.GachaType.DRESSUP;
	/// <summary>
	/// Resolved in the field initializer, so the singleton is fetched when the component is
	/// constructed, before Awake.
	/// </summary>
	private	InstanceManager		m_im	= InstanceManager.getInstance() ;
	/// <summary>
	/// Filled by SetupEko. Most methods dereference it without a check, so SetupEko must run before
	/// them; Start calls it first for that reason.
	/// </summary>
	private GameDataSet			m_iGDS	=	null;
	private	ItemGachaManager	m_itemGachaMan= null;

	/// <summary>
	/// Becomes true only when Setup gets past its guards; after that, Update stops running the
	/// readiness checks.
	/// </summary>
	private	bool		m_setuped	= false;
	/// <summary>
	/// Set by ChangeMode on entering PLAY_RESULT or BONUS_RESULT and cleared in Start. OnDestroy
	/// reads it to decide whether to flag delivery items.
	/// </summary>
	private	bool		m_played	= false;
	/// <summary>
	/// Makes the first Update repeat the menu and close-button refresh done in Start.
	/// </summary>
	private	bool		m_update1st	= true;
	/// <summary>
	/// Handed to play buttons through OnSetupGachaPlayButtonPlayMode. The confirm callbacks update
	/// it after a successful playStart, and switching gacha resets it.
	/// </summary>
	private	ItemGachaManager.PlayMode	m_lastPlayMode	= ItemGachaManager.PlayMode.ONE;
	/// <summary>
	/// Read only by OnConfirmResult_ErrorDialog. EXIT and END lead to teardown or staying in ERROR,
	/// TOP leads to Reload, and any other mode is entered directly.
	/// </summary>
	private	Mode		m_errorFinishedNextMode	= Mode.END;
	
	public	OnEventReturn	m_onEventReturn	= null;
	public	OnEventDestroy	m_onEventDestroy= null;

	/// <summary>
	/// Serialized so the current state shows in the inspector. It starts in LOADING, so the first
	/// AdjustState waits for the load result.
	/// </summary>
	[SerializeField] private	Mode				m_mode		= Mode.LOADING;
	/// <summary>
	/// Used to tear down the screen when an error dialog closes with EXIT, or with END during a
	/// tutorial.
	/// </summary>
	[SerializeField] private	WLSimpleDestroy		m_simpleDestroy = null;
	/// <summary>
	/// Touched only by SetEnableOpenTweenScale, which can stop this tween and reset its scale.
	/// </summary>
	[SerializeField] private	TweenScale			m_openTweenScale= null;
	// PrefabReference
	[SerializeField] private	GameObject	m_prefabMsgBox		= null;
	[SerializeField] private	GameObject	m_prefabErrorMsgBox	= null;
	[SerializeField] private	GameObject	m_prefabInfoMsgBox	= null;
	[SerializeField] private	GameObject	m_prefabBonusSelectWindow	= null;
	[SerializeField] private	GameObject	m_prefabItemInfoWindow		= null;

	// ObjectReference
	[SerializeField] private	GameObject	m_londingView		= null;
	[SerializeField] private	GameObject	m_topView			= null;
	[SerializeField] private	GameObject	m_lineupView		= null;
	[SerializeField] private	GameObject	m_playRequestWaitView	= null;
	[SerializeField] private	GameObject	m_playResultProductionView	= null;
	[SerializeField] private	GameObject	m_playResultView	= null;
	[SerializeField] private	GameObject	m_bonusRequestWaitView	= null;
	[SerializeField] private	GameObject	m_bonusResultView	= null;
	[SerializeField] private	GameObject	m_otherGachaListView= null;
	[SerializeField] private	GameObject	m_errorView			= null;

	[SerializeField] private	CharaViewRender	m_charaViewRender	= null;

	/// <summary>
	/// m_prefabLineupElement is instantiated only by InitPrizeList. Several other list builders
	/// only test it for null before building.
	/// </summary>
	[SerializeField] private	GameObject	m_prefabLineupElement	= null;
	[SerializeField] private	GameObject	m_prefabBonusPrizeElement	= null;
	[SerializeField] private	GameObject	m_prefabBannerElement	= null;
	[SerializeField] private	GameObject	m_prefabGetItemElement	= null;
	[SerializeField] private	GameObject	m_prefabGachaInfoElement= null;
	[SerializeField] private	GameObject	m_prefabCollectionElement= null;
	
	/// <summary>
	/// Horizontal menu set. Every menu method updates it in step with the vertical set that starts
	/// at m_vMenuGrid.
	/// </summary>
	[SerializeField] private	UIGrid				m_hMenuGrid		 = null;
	[SerializeField] private	UIScrollView		m_hMenuScrollView = null;
	[SerializeField] private	GachaMenuButton			m_hMenuBtnNewDressUpGacha			= null;
	[SerializeField] private	GachaMenuButton		m_hMenuBtnGachaList			 = null;
	[SerializeField] private	GachaMenuButton		m_hMenuBtnSpecialGacha			= null;
	[SerializeField] private	GachaMenuButton		m_hMenuBtnRareLotteryGacha		= null;
	[SerializeField] private	GachaMenuButton		m_hMenuBtnLotteryGacha			= null;
	[SerializeField] private	GachaMenuButton		m_hMenuBtnSpecialShop			= null;
	[SerializeField] private	GachaMenuButton		m_hMenuBtnEleNaiShop			= null;
	[SerializeField] private	GachaMenuButton		m_hMenuBtnEleMedalExchange		= null;
	[SerializeField] private	UIButton			m_hCloseBtn		= null;

	[SerializeField] private	UIGrid				m_vMenuGrid		 = null;
	[SerializeField] private	UIScrollView		m_vMenuScrollView = null;
	[SerializeField] private	GachaMenuButton			m_vMenuBtnNewDressUpGacha			= null;
	[SerializeField] private	GachaMenuButton		m_vMenuBtnGachaList			 = null;
	[SerializeField] private	GachaMenuButton		m_vMenuBtnSpecialGacha			= null;
	[SerializeField] private	GachaMenuButton		m_vMenuBtnRareLotteryGacha		= null;
	[SerializeField] private	GachaMenuButton		m_vMenuBtnLotteryGacha			= null;
	[SerializeField] private	GachaMenuButton		m_vMenuBtnSpecialShop			= null;
	[SerializeField] private	GachaMenuButton		m_vMenuBtnEleNaiShop			= null;
	[SerializeField] private	GachaMenuButton		m_vMenuBtnEleMedalExchange		= null;
	[SerializeField] private	UIButton			m_vCloseBtn		= null;

	/// <summary>
	/// Read by GachaMenuEnable, GachaCloseBtnEnable, the play dialog and the error dialog close
	/// path; changed through InitTutorialMode and SetTutorialMode.
	/// </summary>
	[SerializeField] private	TutorialMode		m_tutorialMode	= TutorialMode.NONE;
	/// <summary>
	/// Both navigator close buttons are toggled together by OnMenuNaviCloseBtn and hidden in Start.
	/// </summary>
	[SerializeField] private	GameObject			m_menuNaviCloseBtnH		= null;
	[SerializeField] private	GameObject			m_menuNaviCloseBtnV		= null;


	/// <summary>
	/// Set to null and rebuilt by both InitPrizeList and InitBonusPrizeList, so whichever list was
	/// opened last owns it. The click handlers and OnUpdateLineupItem read and write check flags
	/// here so that checks survive row reuse.
	/// </summary>
	[SerializeField] private	LineupItemStatus[]	m_lineupItemStatusList	= null;										    // ライナップアイテム表示状態
	
	// Debug
	[SerializeField] private GachaGetStarControl.StarType	m_debugStarType		=	GachaGetStarControl.StarType.SILVER_STAR1;
	[SerializeField] private bool							m_debugCompleteStar	=	false;

	// --------------------------------
	void SetupEko()
	{
		// Runs only while m_iGDS is null, so the lookups happen once after they succeed. If the
		// game data set is still missing, the manager is looked up again on the next call.
		if ( m_iGDS == null ){
			m_iGDS = (GameDataSet)m_im.getInstance (INSTANCEID.GAMEDATASET);
			// A scene with this exact name gets its manager from GachaDummyContorl instead of the
			// instance registry.
			if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "TestKagami") {
				m_itemGachaMan = GachaDummyContorl.InstanceItemGachaManager;
			} else {
				m_itemGachaMan = (ItemGachaManager)m_im.getInstance (INSTANCEID.ITEMGACHA_MANAGER);
			}
		}
	}

	/// <summary>
	/// Thin wrapper so each view toggle goes through WLUITools.SetObjActive.
	/// </summary>
	private void SetViewActive( GameObject gmobj , bool isActive )
	{
		WLUITools.SetObjActive(gmobj, isActive);
	}

	/// <summary>
	/// Turns on the single view that matches the mode and turns off the other nine. Passing END or
	/// EXIT turns all ten off.
	/// </summary>
	private void SetViewActive( Mode mode )
	{
		SetViewActive( m_londingView		, mode == Mode.LOADING );
		SetViewActive( m_topView			, mode == Mode.TOP );
		SetViewActive( m_lineupView			, mode == Mode.LINEUP );
		SetViewActive( m_playRequestWaitView, mode == Mode.PLAY_REQUEST_WAIT );
		SetViewActive( m_playResultProductionView, mode == Mode.PLAY_RESULT_PRODUCTION );
		SetViewActive( m_playResultView		, mode == Mode.PLAY_RESULT );
		SetViewActive( m_bonusRequestWaitView, mode == Mode.BONUS_REQUEST_WAIT );
		SetViewActive( m_bonusResultView	, mode == Mode.BONUS_RESULT );
		SetViewActive( m_otherGachaListView	, mode == Mode.OTHER_GACHA_LIST );
		SetViewActive( m_errorView			, mode == Mode.ERROR );
	}

	/// <summary>
	/// Returns the first non-null active view in Mode order, or null when none is active. If
	/// several are active, as right after Awake, the earliest in the list wins; for example, the
	/// loading view beats the top view.
	/// </summary>
	private GameObject getCurrentView()
	{
		GameObject[] gmobjList = new GameObject[] {
			m_londingView
			,m_topView
			,m_lineupView
			,m_playRequestWaitView
			,m_playResultProductionView
			,m_playResultView
			,m_bonusRequestWaitView
			,m_bonusResultView
			,m_otherGachaListView
			,m_errorView
		};
		// Missing references and inactive views are skipped rather than treated as errors.
		foreach ( GameObject gmobj  in gmobjList ){
			if ( gmobj == null ){
				continue;
			}
			if ( gmobj.activeSelf == false ){
				continue;
			}
			return gmobj;
		}
		return null;
	}
		
	// unity からのイベントメソッド
	/// <summary>
	/// 初期化-1
	/// </summary>
	void Awake () 
	{
		// Turns eight views on; m_playResultProductionView and m_errorView are left as they are.
		// Start then calls ChangeMode, which leaves only one view active.
		SetViewActive( m_londingView			, true );
		SetViewActive( m_topView				, true );
		SetViewActive( m_lineupView				, true );
		SetViewActive( m_playRequestWaitView	, true );
		SetViewActive( m_bonusRequestWaitView	, true );
		SetViewActive( m_playResultView			, true );
		SetViewActive( m_bonusResultView		, true );
		SetViewActive( m_otherGachaListView		, true );
	}
	/// <summary>
	/// 初期化-2
	/// </summary>
	void Start () 
	{
		// SetupEko must come first, because GachaMenuDisp dereferences m_iGDS without a null
		// check.
		SetupEko();
		// The navigator close buttons start hidden; only OnMenuNaviCloseBtn shows them again.
		OnMenuNaviCloseBtn (false);
		GachaMenuDisp();
		GachaMenuEnable();
		GachaCloseBtnEnable ();
		// Clears GachaItemInfoControl's static settings so that values from an earlier screen do
		// not carry over.
		GachaItemInfoControl.ResetStaticSetting ();
		
		// If this gacha type has already finished loading, the loading view is skipped. Otherwise
		// AdjustState moves to TOP once the manager reports LOADED.
		if ( (m_itemGachaMan != null) && (m_itemGachaMan.getLoadState( m_type ) == ItemGachaManager.LoadState.LOADED) )
		{
			ChangeMode( Mode.TOP );
		}
		else{	
			ChangeMode( Mode.LOADING );
		}
		// A fresh screen counts as not played until a result mode is entered.
		m_played = false;
	}

	/// <summary>
	/// 毎フレームの更新
	/// </summary>
	void Update () 
	{
		// Repeated every frame; after the first successful lookup it returns at once.
		SetupEko();
		// Repeats the Start menu refresh once, so that m_tutorialMode or visibility flags changed
		// between Start and the first frame take effect.
		if ( m_update1st ){
			GachaMenuDisp();
			GachaMenuEnable();
			GachaCloseBtnEnable();
			m_update1st = false;
		}
		// State polling runs every frame regardless of m_setuped, so mode transitions never depend
		// on Setup.
		AdjustState();
		if ( m_setuped == false ){
			// 準備完了確認
			if ( m_iGDS != null ){
					// Readiness depends on the game mode. Any mode other than CHARASEL2 or MAIN
					// leaves isReady false, and the check repeats next frame.
					bool isReady = false;
					// In character select, the screen is ready only once that mode reports SELECT,
					// and a load of m_type with an empty gacha id is started.
					if (m_iGDS.getGameMode() == GameDataSet.GAMEMODE.CHARASEL2)
					{
						ModeCharaSel2 ms = (ModeCharaSel2)m_im.getInstance (INSTANCEID.GAMEMODE_CHARASEL2);
						if (ms.getModeChrsel () == ModeCharaSel2.CHRSEL_MODE.SELECT)
						{
							isReady = true;
							if ( m_itemGachaMan != null ){
								// Setup refuses to mark itself done while m_mode is LOADING. Until
								// AdjustState leaves LOADING, each frame in SELECT therefore
								// reaches this loadStart call again.
								m_itemGachaMan.loadStart( m_type , string.Empty, false , m_useDebug );
							}
						}
					}
					else if ( m_iGDS.getGameMode() == GameDataSet.GAMEMODE.MAIN )
					{
						// In the main game mode the screen is ready without starting a load here.
						isReady = true;
					}
					// 準備完了時の処理
					if ( isReady ){
						// Sets m_setuped only when a manager exists and the mode has left LOADING;
						// otherwise the checks run again next frame.
						Setup();
					}
				}
		}else{
		}
	}
	
	/// <summary>
	/// 無効化時
	/// </summary>
	public void OnDisable ()
	{
		// Releases the manager's view model whenever this component is disabled, not only when it
		// is destroyed.
		if ( m_itemGachaMan != null ){
			m_itemGachaMan.destroyViewModel();
		}
	}
	
	/// <summary>
	/// 破棄時（シーンの移動も含む）
	/// </summary>
	public void OnDestroy ()
	{
		// Delivery items are flagged only when a play or bonus result was actually shown during
		// this screen's life.
		if ( m_played ){
			m_iGDS.setDeliveryItem (true);
		}
	}
	
	/// <summary>
	/// ビュー変更
	/// 以前のビューを返す
	/// </summary>
	private GameObject ChangeMode( Mode mode )
	{
		// The active view is read before switching so it can be returned; callers in this class
		// ignore the return value.
		GameObject	prevView = getCurrentView();
		
		m_mode = mode;
		SetViewActive( m_mode );
		

		// Only the two result modes mark the screen as played. Leaving them later does not clear
		// the flag.
		switch( m_mode ){
		case Mode.PLAY_RESULT:
			m_played = true;
			break;
		case Mode.BONUS_RESULT:
			m_played = true;
			break;
		}
		return prevView;
	}
	// Mode.ERRORに変更する
	public void ChangeErrorMode()
	{ ChangeMode(Mode.ERROR);}
	
	/// <summary>
	/// ガチャメニュー有効状態の設定
	/// </summary>
	private void SetMenuEnable( GachaMenuButton menuBtn , bool enable )
	{
		// Skips menu slots that are not wired in the inspector.
		if ( menuBtn != null ){
			menuBtn.setMenuEnable( enable );
		}
	}
	/// <summary>
	/// ガチャメニューの有効状態を設定する
	/// </summary>
	public void GachaMenuEnable()
	{
		// All sixteen menu buttons share one flag: enabled only when m_tutorialMode is NONE.
		bool enable = (m_tutorialMode == TutorialMode.NONE);		// チュートリアルの場合は操作できないようにする;
		
		SetMenuEnable( m_hMenuBtnNewDressUpGacha		, enable );
		SetMenuEnable( m_hMenuBtnGachaList				, enable );
		SetMenuEnable( m_hMenuBtnSpecialGacha			, enable );
		SetMenuEnable( m_hMenuBtnRareLotteryGacha		, enable );
		SetMenuEnable( m_hMenuBtnLotteryGacha			, enable );
		SetMenuEnable( m_hMenuBtnSpecialShop			, enable);
		SetMenuEnable( m_hMenuBtnEleNaiShop				, enable);
		SetMenuEnable( m_hMenuBtnEleMedalExchange		, enable);
		
		SetMenuEnable( m_vMenuBtnNewDressUpGacha		, enable );
		SetMenuEnable( m_vMenuBtnGachaList				, enable );
		SetMenuEnable( m_vMenuBtnSpecialGacha			, enable );
		SetMenuEnable( m_vMenuBtnRareLotteryGacha		, enable );
		SetMenuEnable( m_vMenuBtnLotteryGacha			, enable );
		SetMenuEnable( m_vMenuBtnSpecialShop			, enable);
		SetMenuEnable( m_vMenuBtnEleNaiShop				, enable);
		SetMenuEnable( m_vMenuBtnEleMedalExchange		, enable);
	}
	
	/// <summary>
	/// Null-safe, so an unassigned close button is skipped.
	/// </summary>
	private void SetButtonEnable( UIButton btn , bool enable )
	{
		if ( btn != null ){
			btn.isEnabled	=	enable;
		}
	}

	/// <summary>
	/// ガチャの閉じるボタンの有効状態を設定する
	/// </summary>
	public void GachaCloseBtnEnable()
	{
		// Both close buttons follow the same tutorial rule as the menus.
		bool enable = (m_tutorialMode == TutorialMode.NONE);		// チュートリアルの場合は操作できないようにする;
		SetButtonEnable( m_hCloseBtn , enable );
		SetButtonEnable( m_vCloseBtn , enable );
	}
	/// <summary>
	/// ガチャ選択メニューの表示を行う
	/// </summary>
	public void GachaMenuDisp()
	{
		// The first five buttons of each set are shown or hidden from the game data set's enable
		// flags, with the new dress-up and gacha list buttons both following the dress-up flag.
		// The three shop and exchange buttons are not touched here.
		WLUITools.SetObjActive(m_hMenuBtnNewDressUpGacha , m_iGDS.isEnableItemGachaDressUp() );
		WLUITools.SetObjActive(m_hMenuBtnGachaList , m_iGDS.isEnableItemGachaDressUp() );
		WLUITools.SetObjActive(m_hMenuBtnSpecialGacha , m_iGDS.isEnableItemGachaSpecial() );
		WLUITools.SetObjActive(m_hMenuBtnRareLotteryGacha , m_iGDS.isEnableItemGachaRareLottery() );
		WLUITools.SetObjActive(m_hMenuBtnLotteryGacha , m_iGDS.isEnableItemGachaLottery() );
		
		// After buttons are hidden or shown, the grid is repositioned and the scroll view reset so
		// the visible buttons close up from the start.
		if ( m_hMenuGrid != null ){
			m_hMenuGrid.Reposition();
		}
		if ( m_hMenuScrollView != null ){
			m_hMenuScrollView.ResetPosition();
		}
		
		WLUITools.SetObjActive(m_vMenuBtnNewDressUpGacha , m_iGDS.isEnableItemGachaDressUp() );
		WLUITools.SetObjActive(m_vMenuBtnGachaList , m_iGDS.isEnableItemGachaDressUp() );
		WLUITools.SetObjActive(m_vMenuBtnSpecialGacha , m_iGDS.isEnableItemGachaSpecial() );
		WLUITools.SetObjActive(m_vMenuBtnRareLotteryGacha , m_iGDS.isEnableItemGachaRareLottery() );
		WLUITools.SetObjActive(m_vMenuBtnLotteryGacha , m_iGDS.isEnableItemGachaLottery() );
		
		// Same relayout for the vertical menu set.
		if ( m_vMenuGrid != null ){
			m_vMenuGrid.Reposition();
		}
		if ( m_vMenuScrollView != null ){
			m_vMenuScrollView.ResetPosition();
		}
	}


	/// <summary>
	/// ガチャをプレイするボタン押下
	/// </summary>
	public void OnPlayButton( GameObject gmobj )
	{
		// Builds a confirmation dialog for the pressed play button. It picks the price, the play
		// count, the message, the button label and the name of the callback to run, and it logs
		// the action. Play count 0 or too few points lead to an error or purchase dialog instead.
		belmelin.Utilwl3d.log( 2 , "OnPlayButton" );
		
		// Objects without a GachaPlayButton component are ignored.
		GachaPlayButton btn = gmobj.GetComponent<GachaPlayButton>();
		if ( btn != null ){
			ItemGachaDataSet	itemGachaDataSet = null;
			if ( m_itemGachaMan != null ){
				// With no manager, itemGachaDataSet stays null, yet every case below reads it.
				itemGachaDataSet = m_itemGachaMan.getItemGachaDataSet( m_type );
			}
			// The account point balance is read once and reused in messages and in the payment
			// check further down.
			int		nowPoint		=	m_iGDS.m_myStatus.GetAccountPoint();
			string	pointName		=	m_iGDS.getAccountPointName().ToString();
			string	pointUnitName	=	m_iGDS.getAccountPointUnitName().ToString();
			int		paymentNum		=	0;
			int		playNum			=	0;			// 開始できる回数
			
			wrap.String	message	=	null;		// メッセージボックスに表示するメッセージ
			string		confirm	=	null;		// dlgResultのCallback名
			
			wrap.String buttonLabel	=	new wrap.String( "プレイする" );
			
			// Each case fills paymentNum, playNum, message, buttonLabel and confirm. The confirm
			// string is the name of the method the dialog calls back with itself as argument.
			switch( btn.mode ){
			case ItemGachaManager.PlayMode.ONE:
			case ItemGachaManager.PlayMode.POINT_ONE:
				// The AFTER_POINT value in the message is a plain subtraction. For example, a
				// price of 300 with 1000 points shows 700. With 200 points it would show -100, but
				// the check further down opens the purchase dialog first.
				paymentNum = itemGachaDataSet.m_price;
				playNum	= 1;
				int paymentAfterPoint = nowPoint - paymentNum;
				wrap.String	mes = util.Util.getGameMessage( 2313 );
				mes = belmelin.Utilwl3d.replaceString( mes , "<PRICE>" , string.Empty + paymentNum );
				mes = belmelin.Utilwl3d.replaceString( mes , "<UNIT>" , pointUnitName );
				mes = belmelin.Utilwl3d.replaceString( mes , "<POINT>" , string.Empty + nowPoint );
				mes = belmelin.Utilwl3d.replaceString( mes , "<AFTER_POINT>" , string.Empty + paymentAfterPoint );
				message = mes;
				buttonLabel = util.Util.getGameMessage( 2314 );
				confirm = "OnConfirmResult_ModeOnePlay";
				// The POINT_ variant and the plain variant log different action codes but build
				// the same message and confirm callback.
				m_iGDS.m_userActionLog.addUserActionLog( misaRex.UserActionLog.ActionType.ITEM_GACHA , btn.mode == ItemGachaManager.PlayMode.POINT_ONE ? 13 : 12 , paymentNum , nowPoint , itemGachaDataSet.m_gachaId + ": " + itemGachaDataSet.m_gachaName );
				break;
			case ItemGachaManager.PlayMode.BULK:
			case ItemGachaManager.PlayMode.POINT_BULK:
				// Price and count both come from the data set's bulk settings. The bulk-10 flag
				// only changes the message and the log codes, not the callback.
				paymentNum	= itemGachaDataSet.getBulkPrice();
				playNum		= itemGachaDataSet.getBulkCount();
				int paymentAfterBulkPoint = nowPoint - paymentNum;
				wrap.String	bulkMes;
				if ( itemGachaDataSet.isBulk10Mode() ){
					bulkMes = util.Util.getGameMessage( 2316 );
				}
				else{
					bulkMes = util.Util.getGameMessage( 2315 );
				}
				bulkMes = belmelin.Utilwl3d.replaceString( bulkMes , "<COUNT>" , string.Empty + playNum );
				bulkMes = belmelin.Utilwl3d.replaceString( bulkMes , "<PRICE>" , string.Empty + paymentNum );
				bulkMes = belmelin.Utilwl3d.replaceString( bulkMes , "<UNIT>" , pointUnitName );
				bulkMes = belmelin.Utilwl3d.replaceString( bulkMes , "<POINT>" , string.Empty + nowPoint );
				bulkMes = belmelin.Utilwl3d.replaceString( bulkMes , "<AFTER_POINT>" , string.Empty + paymentAfterBulkPoint );
				message = bulkMes;
				buttonLabel = util.Util.getGameMessage( 2317 );
				confirm = "OnConfirmResult_ModeBulkPlay";
				if ( itemGachaDataSet.isBulk10Mode() ){
					m_iGDS.m_userActionLog.addUserActionLog( misaRex.UserActionLog.ActionType.ITEM_GACHA , btn.mode == ItemGachaManager.PlayMode.POINT_BULK ? 17 : 16 , paymentNum , nowPoint , itemGachaDataSet.m_gachaId + ": " + itemGachaDataSet.m_gachaName );
				}else{
					m_iGDS.m_userActionLog.addUserActionLog( misaRex.UserActionLog.ActionType.ITEM_GACHA , btn.mode == ItemGachaManager.PlayMode.POINT_BULK ? 15 : 14 , paymentNum , nowPoint , itemGachaDataSet.m_gachaId + ": " + itemGachaDataSet.m_gachaName );
				}
				break;
			case ItemGachaManager.PlayMode.SECOND_HALF:
			case ItemGachaManager.PlayMode.POINT_SECOND_HALF:
				// Integer division halves the price, rounding down: a price of 301 charges 150.
				paymentNum	= itemGachaDataSet.m_price / 2;
				playNum	= 1;
				int paymentAfterSecondHalfPoint = nowPoint - paymentNum;
				wrap.String	secondHalfMes = util.Util.getGameMessage( 2313 );
				secondHalfMes = belmelin.Utilwl3d.replaceString( secondHalfMes , "<PRICE>" , string.Empty + paymentNum );
				secondHalfMes = belmelin.Utilwl3d.replaceString( secondHalfMes , "<UNIT>" , pointUnitName );
				secondHalfMes = belmelin.Utilwl3d.replaceString( secondHalfMes , "<POINT>" , string.Empty + nowPoint );
				secondHalfMes = belmelin.Utilwl3d.replaceString( secondHalfMes , "<AFTER_POINT>" , string.Empty + paymentAfterSecondHalfPoint );
				message = secondHalfMes;
				buttonLabel = util.Util.getGameMessage( 2314 );
				confirm = "OnConfirmResult_ModeOnePlay_SecondHalf";
				m_iGDS.m_userActionLog.addUserActionLog( misaRex.UserActionLog.ActionType.ITEM_GACHA , btn.mode == ItemGachaManager.PlayMode.POINT_SECOND_HALF ? 27 : 26 , paymentNum , nowPoint , itemGachaDataSet.m_gachaId + ": " + itemGachaDataSet.m_gachaName );
				break;
			// paymentNum stays 0 for free play, so the point check further down is skipped.
			case ItemGachaManager.PlayMode.FREE:
				playNum = 1;
				wrap.String	freeMes = util.Util.getGameMessage( 2318 );
				freeMes = belmelin.Utilwl3d.replaceString( freeMes , "<UNIT>" , pointUnitName );
				message = freeMes;
				buttonLabel = util.Util.getGameMessage( 2319 );
				confirm = "OnConfirmResult_ModeFreePlay";
				m_iGDS.m_userActionLog.addUserActionLog( misaRex.UserActionLog.ActionType.ITEM_GACHA , 18 , itemGachaDataSet.isGeneralFreeTicket() ? 1 : 0 , 0 , itemGachaDataSet.m_gachaId + ": " + itemGachaDataSet.m_gachaName );
				break;
			case ItemGachaManager.PlayMode.FIRST_FREE:
				playNum = 1;
				wrap.String	firstFreeMes = util.Util.getGameMessage( 2320 );
				firstFreeMes = belmelin.Utilwl3d.replaceString( firstFreeMes , "<UNIT>" , pointUnitName );
				message = firstFreeMes;
				buttonLabel = util.Util.getGameMessage( 2321 );
				confirm = "OnConfirmResult_ModeFirstFreePlay";
				m_iGDS.m_userActionLog.addUserActionLog( misaRex.UserActionLog.ActionType.ITEM_GACHA , 19 , 0 , 0 , itemGachaDataSet.m_gachaId + ": " + itemGachaDataSet.m_gachaName );
				break;
			case ItemGachaManager.PlayMode.GACHA_POINT:
			case ItemGachaManager.PlayMode.POINT_GACHA_POINT:
				// The play count is how many plays the gacha-point balance affords. For example,
				// 25 points at a price of 10 gives 2 plays, and 5 points gives 0, which triggers
				// the shortage dialog. A price of 0 gives 0 plays instead of dividing by zero.
				paymentNum	= itemGachaDataSet.getGachaPointPrice();
				int nowGachaPoint = m_iGDS.m_myStatus.GetGachaPoint();
				playNum	= paymentNum == 0 ? 0 : nowGachaPoint / paymentNum;
				int paymentAfterGachaPoint = nowGachaPoint - paymentNum;
				wrap.String	gachaUnitName = util.Util.getGameMessage( 2367 );	// 秘石
				wrap.String	gachaPointMes = util.Util.getGameMessage( 2325 );	// ガチャを引きます。(<PRICE><UNIT>消費されます）
				gachaPointMes = belmelin.Utilwl3d.replaceString( gachaPointMes , "<PRICE>" , string.Empty + paymentNum );
				gachaPointMes = belmelin.Utilwl3d.replaceString( gachaPointMes , "<UNIT>" , gachaUnitName );
				gachaPointMes = belmelin.Utilwl3d.replaceString( gachaPointMes , "<POINT>" , string.Empty + nowGachaPoint );
				gachaPointMes = belmelin.Utilwl3d.replaceString( gachaPointMes , "<AFTER_POINT>" , string.Empty + paymentAfterGachaPoint );
				message = gachaPointMes;
				buttonLabel = util.Util.getGameMessage( 2314 );
				confirm = "OnConfirmResult_ModeGachaPointPlay";
				m_iGDS.m_userActionLog.addUserActionLog( misaRex.UserActionLog.ActionType.ITEM_GACHA , btn.mode == ItemGachaManager.PlayMode.POINT_GACHA_POINT ? 29 : 28 , paymentNum , nowGachaPoint  , itemGachaDataSet.m_gachaId + ": " + itemGachaDataSet.m_gachaName );
				break;
			// Lottery plays cost no points; the count of available plays comes from the data set,
			// and rare or normal lottery only changes the name inserted into the texts.
			case ItemGachaManager.PlayMode.LOTTERY:
				paymentNum	=	0;
				playNum	= itemGachaDataSet.getLotteryPlayCount();
				wrap.String	lotteryName;
				if ( itemGachaDataSet.isRareLottery() ){
					lotteryName = util.Util.getGameMessage( 2288 );
				}
				else{
					lotteryName = util.Util.getGameMessage( 2287 );
				}
				wrap.String	lotteryMes = util.Util.getGameMessage( 2322 );
				lotteryMes = belmelin.Utilwl3d.replaceString( lotteryMes , "<NAME>" , lotteryName );
				lotteryMes = belmelin.Utilwl3d.replaceString( lotteryMes , "<COUNT>" , string.Empty + playNum );
				message = lotteryMes;
				buttonLabel = util.Util.getGameMessage( 2323 );
				buttonLabel = belmelin.Utilwl3d.replaceString( buttonLabel , "<NAME>" , lotteryName );
				confirm = "OnConfirmResult_ModeLotteryPlay";
				m_iGDS.m_userActionLog.addUserActionLog( misaRex.UserActionLog.ActionType.ITEM_GACHA , itemGachaDataSet.isRareLottery() ? 20 : 21 , 0 , 0 , itemGachaDataSet.m_gachaId + ": " + itemGachaDataSet.m_gachaName );
				break;
			}
			// Play modes not handled by the switch leave message null, and the press is ignored.
			if ( message == null ){
				return;		// 取得できなかったら、終了
			}
			// 回数が0の場合はエラーを表示して終了
			if ( playNum == 0 ){
				if ( m_type == ItemGachaManager.GachaType.LOTTERY ){
					wrap.String	kuji;
					if ( itemGachaDataSet.isRareLottery() ){
						kuji = util.Util.getGameMessage( 2329 );	// レアくじ
					}
					else{
						kuji = util.Util.getGameMessage( 2328 );	// くじ
					}
					wrap.String	noMoreMsg = util.Util.getGameMessage( 2324 );
					noMoreMsg = belmelin.Utilwl3d.replaceString( noMoreMsg , "<ITEM>" , kuji );
					message = noMoreMsg;
					confirm = "OnConfirmResult_ErrorOk";
					// エラーメッセージボックスを開く
					GameObject	goDialog = WLUITools.OpenDialog( gameObject, m_prefabErrorMsgBox , 100 , this , confirm);
					WLDialogResult result = goDialog.GetComponent<WLDialogResult>();
					result.SetMessage( message.ToString() );
					WLUITools.SetDimmerColor( goDialog );
					WLUITools.AddOpenDialogScaleTween( goDialog );
				}
				else if ( btn.mode == ItemGachaManager.PlayMode.POINT_GACHA_POINT || btn.mode == ItemGachaManager.PlayMode.GACHA_POINT ){
					// The shortfall shown is price minus balance: a price of 10 with 4 points
					// shows 6.
					int need = itemGachaDataSet.getGachaPointPrice() - m_iGDS.m_myStatus.GetGachaPoint();
					wrap.String	gachaUnitName = util.Util.getGameMessage( 2367 );	// 秘石
					wrap.String	gachaPointMes = util.Util.getGameMessage( 2327 );	// <UNIT>が足りません。（<POINT><UNIT>不足しています。）
					gachaPointMes = belmelin.Utilwl3d.replaceString( gachaPointMes , "<UNIT>" , gachaUnitName );
					gachaPointMes = belmelin.Utilwl3d.replaceString( gachaPointMes , "<POINT>" , string.Empty + need );
					message = gachaPointMes;
					confirm = "OnConfirmResult_ErrorOk";
					// エラーメッセージボックスを開く
					GameObject	goDialog = WLUITools.OpenDialog( gameObject, m_prefabErrorMsgBox , 100 , this , confirm);
					WLDialogResult result = goDialog.GetComponent<WLDialogResult>();
					result.SetMessage( message.ToString() );
					WLUITools.SetDimmerColor( goDialog );
					WLUITools.AddOpenDialogScaleTween( goDialog );
				}
				return;
			}
			// ポイントチェックを行う
			if (paymentNum > 0 ) {
				if ( paymentNum > nowPoint && btn.mode != ItemGachaManager.PlayMode.GACHA_POINT && btn.mode != ItemGachaManager.PlayMode.POINT_GACHA_POINT ){
				  // 購入ポイントダイアログ
				  int buyPoint = paymentNum - nowPoint;
				  wrap.String	buyPointMes = util.Util.getGameMessage( 2330 );		// [<POINT_NAME>が足りません。...まだ<UNIT>使いたい場合は、<UNIT>を購入してください。..買い物をすると（<POINT><UNIT>増加） ]
				  buyPointMes = belmelin.Utilwl3d.replaceString( buyPointMes , "<POINT_NAME>" , pointName );
				  buyPointMes = belmelin.Utilwl3d.replaceString( buyPointMes , "<UNIT>" , pointUnitName );
				  buyPointMes = belmelin.Utilwl3d.replaceString( buyPointMes , "<POINT>" , string.Empty + buyPoint );
				  message = buyPointMes;
				  confirm = "OnConfirmResult_BuyPoint";
				  // メッセージボックスを開く
				  GameObject	goDialog = WLUITools.OpenDialog( gameObject, m_prefabMsgBox , 100 , this , confirm);
				  WLDialogResult result = goDialog.GetComponent<WLDialogResult>();
				  	// # ユーザー選択肢
					wrap.String	yedMes = util.Util.getGameMessage( 2331 );		// ポイントを購入
					wrap.String	noMes  = util.Util.getGameMessage( 2312 );		// 戻る
					result.SetMessage( message.ToString() );
					result.SetButtonLabel( 0 , yedMes.ToString() );
					result.SetButtonLabel( 1 , noMes.ToString() );
				  WLUITools.SetDimmerColor( goDialog );
				  WLUITools.AddOpenDialogScaleTween( goDialog );
				  return;
				}
			}
			
			// メッセージボックスを開く
			GameObject	goDialog2 = WLUITools.OpenDialog( gameObject, m_prefabMsgBox , 100 , this , confirm);
			WLDialogResult result2 = goDialog2.GetComponent<WLDialogResult>();
			// # ユーザー選択肢
			wrap.String	noMes2 = util.Util.getGameMessage( 2312 );		// 戻る
			result2.SetMessage( message.ToString() );
			result2.SetButtonLabel( 0 , buttonLabel.ToString() );
			result2.SetButtonLabel( 1 , noMes2.ToString() );
			// During a tutorial, the back button is disabled so the player has to confirm.
			if (m_tutorialMode != TutorialMode.NONE) {
				//やり直し不可
				result2.SetButtonEnable (1, false);								// 戻るボタンは無効化
			}
			
			WLUITools.SetDimmerColor( goDialog2 );
			WLUITools.AddOpenDialogScaleTween( goDialog2 );
		}
	}

	//エラーメッセージボックス[はい]
	private void OnConfirmResult_ErrorOk( GameObject dlg )
	{
	}
	/// <summary>
	/// モード1プレイ
	/// </summary>
	public void OnMode11Play()
	{
	}

	/// <summary>
	/// 連続プレイ
	/// </summary>
	public void OnConfirmResult_ModeBulkPlay( GameObject dlg )
	{
		// Confirm callback for the BULK and POINT_BULK buttons; playStart receives BULK in both
		// cases. Only a successful playStart records the mode and enters PLAY_REQUEST_WAIT, where
		// AdjustState polls for the result.
		WLDialogResult.ResultCode	answer = dlg.GetComponent<WLDialogResult>().Result;
		if ( answer == WLDialogResult.ResultCode.Yes ){
			belmelin.Utilwl3d.log( 2 , "OnConfirmResult_ModeBulkPlay.Yes" );
			if ( m_itemGachaMan != null ){
				if ( ! m_itemGachaMan.isEnablePlayGacha( m_type ) ){
					return;
				}
				if ( ! m_itemGachaMan.playStart( m_type , ItemGachaManager.PlayMode.BULK ) ){
					return;
				}
				// Recorded only after the manager accepted the request, so a refused start keeps
				// the previous mode on the play buttons.
				m_lastPlayMode	= ItemGachaManager.PlayMode.BULK;
				ChangeMode( Mode.PLAY_REQUEST_WAIT );
			}
		}
	}
	
	/// <summary>
	/// 抽選プレイ
	/// </summary>
	public void OnConfirmResult_ModeLotteryPlay( GameObject dlg )
	{
		// Same flow as the bulk callback with LOTTERY. Like the bulk callback, it does not require
		// m_playResultView.
		WLDialogResult.ResultCode	answer = dlg.GetComponent<WLDialogResult>().Result;
		if ( answer == WLDialogResult.ResultCode.Yes ){
			belmelin.Utilwl3d.log( 2 , "OnConfirmResult_ModeLotteryPlay.Yes" );
			if ( m_itemGachaMan != null ){
				if ( ! m_itemGachaMan.isEnablePlayGacha( m_type ) ){
					return;
				}
				if ( ! m_itemGachaMan.playStart( m_type , ItemGachaManager.PlayMode.LOTTERY ) ){
					return;
				}
				m_lastPlayMode	= ItemGachaManager.PlayMode.LOTTERY;
				ChangeMode( Mode.PLAY_REQUEST_WAIT );
			}
		}
	}
	
	/// <summary>
	/// 1回プレイ
	/// </summary>
	public void OnModeOnePlay()
	{
	}
	
	/// <summary>
	/// 1回プレイ
	/// </summary>
	public void OnConfirmResult_ModeOnePlay( GameObject dlg )
	{
		// Shared by the ONE and POINT_ONE buttons; playStart receives ONE in both cases. It also
		// requires m_playResultView to be assigned.
		WLDialogResult.ResultCode	answer = dlg.GetComponent<WLDialogResult>().Result;
		if ( answer == WLDialogResult.ResultCode.Yes ){
			belmelin.Utilwl3d.log( 2 , "OnConfirmResult_ModeOnePlay.Yes" );
			if ( (m_playResultView != null) && (m_itemGachaMan != null) ){
				if ( ! m_itemGachaMan.isEnablePlayGacha( m_type ) ){
					return;
				}
				if ( ! m_itemGachaMan.playStart( m_type , ItemGachaManager.PlayMode.ONE ) ){
					return;
				}
				m_lastPlayMode	= ItemGachaManager.PlayMode.ONE;
				ChangeMode( Mode.PLAY_REQUEST_WAIT );
			}
		}
	}
	
	/// <summary>
	/// 1回プレイ半分
	/// </summary>
	public void OnConfirmResult_ModeOnePlay_SecondHalf( GameObject dlg )
	{
		// Shared by both half-price buttons; playStart receives SECOND_HALF, and the same mode is
		// recorded for the play buttons.
		WLDialogResult.ResultCode	answer = dlg.GetComponent<WLDialogResult>().Result;
		if ( answer == WLDialogResult.ResultCode.Yes ){
			belmelin.Utilwl3d.log( 2 , "OnConfirmResult_ModeOnePlay_SecondHalf.Yes" );
			if ( (m_playResultView != null) && (m_itemGachaMan != null) ){
				if ( ! m_itemGachaMan.isEnablePlayGacha( m_type ) ){
					return;
				}
				if ( ! m_itemGachaMan.playStart( m_type , ItemGachaManager.PlayMode.SECOND_HALF ) ){
					return;
				}
				
				m_lastPlayMode	= ItemGachaManager.PlayMode.SECOND_HALF;
				ChangeMode( Mode.PLAY_REQUEST_WAIT );
			}
		}
	}
	
	/// <summary>
	/// ガチャポイント１回プレイ
	/// </summary>
	public void OnConfirmResult_ModeGachaPointPlay( GameObject dlg )
	{
		// Shared by both gacha-point buttons; playStart receives GACHA_POINT.
		WLDialogResult.ResultCode	answer = dlg.GetComponent<WLDialogResult>().Result;
		if ( answer == WLDialogResult.ResultCode.Yes ){
			belmelin.Utilwl3d.log( 2 , "OnConfirmResult_ModeGachaPointPlay.Yes" );
			if ( (m_playResultView != null) && (m_itemGachaMan != null) ){
				if ( ! m_itemGachaMan.isEnablePlayGacha( m_type ) ){
					return;
				}
				if ( ! m_itemGachaMan.playStart( m_type , ItemGachaManager.PlayMode.GACHA_POINT ) ){
					return;
				}
				m_lastPlayMode	= ItemGachaManager.PlayMode.GACHA_POINT;
				ChangeMode( Mode.PLAY_REQUEST_WAIT );
			}
		}
	}
	/// <summary>
	/// Moves the tutorial from WAIT to PLAYED, both on the server through SendMessage and in the
	/// local game data set; in any other state it does nothing.
	/// </summary>
	private void sendTutorialPlayState(){
		if ( m_iGDS.getGachaTutorialState() == GachaTutorialStatus.State.WAIT ){
			misaRex.SendMessage sendMessage = (misaRex.SendMessage)misaRex.InstanceManager.getInstance ().getInstance (misaRex.INSTANCEID.SENDMESSAGE);
			sendMessage.clientGachaTutorilStatusResponse (GachaTutorialStatus.State.PLAYED);
			m_iGDS.changeGachaTutorialStatus (GachaTutorialStatus.State.PLAYED);
		}
	}
	/// <summary>
	/// Moves the tutorial from PLAYED to GACHA_ERROR, on the server and locally; in any other state
	/// it does nothing. Because it requires PLAYED, it only has an effect after
	/// sendTutorialPlayState has run.
	/// </summary>
	private void sendTutorialGachaError(){
		if ( m_iGDS.getGachaTutorialState() == GachaTutorialStatus.State.PLAYED ){
			misaRex.SendMessage sendMessage = (misaRex.SendMessage)misaRex.InstanceManager.getInstance ().getInstance (misaRex.INSTANCEID.SENDMESSAGE);
			sendMessage.clientGachaTutorilStatusResponse (GachaTutorialStatus.State.GACHA_ERROR);
			m_iGDS.changeGachaTutorialStatus (GachaTutorialStatus.State.GACHA_ERROR);
		}
	}
	/// <summary>
	/// 無料プレイ
	/// </summary>
	public void OnConfirmResult_ModeFreePlay( GameObject dlg )
	{
		// Marks the tutorial as PLAYED before starting the free play and rolls it to GACHA_ERROR
		// if playStart refuses. AdjustState also calls the error step when the request later
		// fails.
		WLDialogResult.ResultCode	answer = dlg.GetComponent<WLDialogResult>().Result;
		if ( answer == WLDialogResult.ResultCode.Yes ){
			belmelin.Utilwl3d.log( 2 , "OnConfirmResult_ModeFreePlay.Yes" );
			if ( (m_playResultView != null) && (m_itemGachaMan != null) ){
				if ( ! m_itemGachaMan.isEnablePlayGacha( m_type ) ){
					return;
				}
				sendTutorialPlayState();
				if ( ! m_itemGachaMan.playStart( m_type , ItemGachaManager.PlayMode.FREE ) ){
					sendTutorialGachaError();
					return;
				}
				// Free plays record ONE rather than FREE, so the play buttons show the single-play
				// mode afterwards.
				m_lastPlayMode	= ItemGachaManager.PlayMode.ONE;
				ChangeMode( Mode.PLAY_REQUEST_WAIT );
			}
		}
	}
	
	/// <summary>
	/// 初回無料プレイ
	/// </summary>
	public void OnConfirmResult_ModeFirstFreePlay( GameObject dlg )
	{
		// Same tutorial handling as free play, with FIRST_FREE passed to playStart and ONE
		// recorded for the buttons.
		WLDialogResult.ResultCode	answer = dlg.GetComponent<WLDialogResult>().Result;
		if ( answer == WLDialogResult.ResultCode.Yes ){
			belmelin.Utilwl3d.log( 2 , "OnConfirmResult_ModeFirstFreePlay.Yes" );
			if ( (m_playResultView != null) && (m_itemGachaMan != null) ){
				if ( ! m_itemGachaMan.isEnablePlayGacha( m_type ) ){
					return;
				}
				sendTutorialPlayState();
				if ( ! m_itemGachaMan.playStart( m_type , ItemGachaManager.PlayMode.FIRST_FREE ) ){
					sendTutorialGachaError();
					return;
				}
				m_lastPlayMode	= ItemGachaManager.PlayMode.ONE;
				ChangeMode( Mode.PLAY_REQUEST_WAIT );
			}
		}
	}

	public void OnConfirmResult_BuyPoint( GameObject dlg )
	{
		// Only Yes acts: the choice is logged and the point purchase page opens through
		// openWebPointSite.
		WLDialogResult.ResultCode	answer = dlg.GetComponent<WLDialogResult>().Result;
		if ( answer == WLDialogResult.ResultCode.Yes ){
			belmelin.Utilwl3d.log( 2 , "OnConfirmResult_BuyPoint.Yes" );
			m_iGDS.m_userActionLog.addUserActionLog(misaRex.UserActionLog.ActionType.ITEM_GACHA , 10 , 0 , 0 , new wrap.String( string.Empty ) );
			openWebPointSite();
		}
	}

	// 特典選択開始
	public void OnBonusSelectButton(GameObject gmobj)
	{
		// Opens the bonus selection window at depth 650 and names it so it can be identified among
		// the children. Its owner is set to this object so its events return here.
		belmelin.Utilwl3d.log( 2 , "OnBonusSelectButton" );
		GameObject	goDialog = WLUITools.OpenDialog( gameObject, m_prefabBonusSelectWindow , 650 , this , "OnBunusSelectClose" );
		goDialog.name = "BonusSelectWindow";
		WLDialogResult result = goDialog.GetComponent<WLDialogResult>();
		
		GachaBonusSelectControl bonusSelectControl = goDialog.GetComponent<GachaBonusSelectControl>();
		if ( bonusSelectControl != null ){
			bonusSelectControl.m_owner	=	gameObject;
		}
		WLUITools.AddOpenDialogScaleTween( goDialog );
	}

	// 特典選択終了
	public void OnBunusSelectClose(GameObject dlg)
	{
	}

	// 特典アイテム選択のポップアップ選択イベント
	public void OnBonusSelectPopupPrizeClick( GachaPrizeElement elm )
	{
		// A newly checked bonus prize becomes the only checked entry in its list, and the item
		// info window opens with the BONUS receive type and its get button enabled. Unchecking
		// does nothing.
		belmelin.Utilwl3d.log( 2 , "OnPopupPrizeClick!: gachaItemId=" + elm.m_gachaItemId + " isChecked=" + elm.Checked );
		
		if ( elm.GetPopupPrizeList() != null ){
			if ( elm.Checked ){
				// アイテム獲得の表示情報
				elm.GetPopupPrizeList().SingelCheckedElement( elm.m_gachaItemId , true);
				// elm is itself a GachaPrizeElement, so this lookup on its own object yields the
				// same component.
				GachaPrizeElement prizeElm = elm.gameObject.GetComponent<GachaPrizeElement>();
				if ( prizeElm != null ){
					OpenItemInfoWindow(prizeElm.gameObject , GachaItemInfoControl.ReceiveType.BONUS , prizeElm.m_gachaItemId ,
		                               prizeElm.m_itemName , prizeElm.m_description , prizeElm.m_id , prizeElm.m_itemSrcId , prizeElm.m_sexBit , prizeElm.m_sexLimitBit , prizeElm.m_iconNo , true , !prizeElm.m_isCategoryEquip );
				}
			}
		}
	}

	// 特典アイテムリストの初回表示
	public void OnEnableBonusSelectPrizeItemList( GachaPopupPrizeList ppl )
	{
		// Rebuilds the bonus prize list each time the list reports it was enabled.
		InitBonusPrizeList( ppl.gameObject );
	}

	// 特典アイテム一覧を初期化
	private void InitBonusPrizeList( GameObject gmobj )
	{
		// Cleared first, so every early return below leaves no stale status list from an earlier
		// screen.
		m_lineupItemStatusList	=	null;
		
		UIGrid grid = gmobj.GetComponentInChildren<UIGrid>();
		if (grid == null){
			return;
		}
		// Old rows are destroyed and the grid repositioned before any guard, so even a failed
		// rebuild shows an empty list.
		WLUITools.DestroyAllChild( grid.gameObject, false );
		grid.Reposition();
		if ( m_itemGachaMan == null ){
			return;
		}
		if ( m_prefabBonusPrizeElement == null ){
			return;
		}
		
		ItemGachaDataSet itemGachaDataSet = m_itemGachaMan.getItemGachaDataSet( m_type );
		if ( itemGachaDataSet == null ){
			return;
		}
		if ( itemGachaDataSet.m_lineupItemList != null ){
			// Two passes over the lineup: the first counts the STAR_REL entries with a non-empty
			// gacha item id, and the second fills an array of exactly that size. For example, six
			// entries of which two qualify give a length of 2.
			int	normalCount = 0;
			for( int i = 0 ; i < itemGachaDataSet.m_lineupItemList.Length ; i++ ){
				ItemGachaDataSet.PrizeData pd = itemGachaDataSet.m_lineupItemList[i];
				if ( pd.m_type != ItemGachaDataSet.PrizeItemType.STAR_REL ){
					continue;
				}
				if ( pd.m_gachaItemId.Length == 0 ){
					continue;
				}
				normalCount++;
			}
			m_lineupItemStatusList	=	new LineupItemStatus[ normalCount ];
			
			int statusIndex = 0;
			for( int i = 0 ; i < itemGachaDataSet.m_lineupItemList.Length ; i++ ){
				ItemGachaDataSet.PrizeData pd = itemGachaDataSet.m_lineupItemList[i];
				if ( pd.m_type != ItemGachaDataSet.PrizeItemType.STAR_REL ){
					continue;
				}
				if ( pd.m_gachaItemId.Length == 0 ){
					continue;
				}
				// statusIndex advances only for qualifying entries, so m_index matches the array
				// position.
				m_lineupItemStatusList[statusIndex] = new LineupItemStatus( statusIndex , pd.m_gachaItemId , pd.m_payItemId , false , pd );
				statusIndex++;
			}

			// A third pass with the same filter creates one element per status entry, named Prize
			// 001, Prize 002 and so on, since index starts at 1.
			int index = 1;
			foreach( ItemGachaDataSet.PrizeData pd in itemGachaDataSet.m_lineupItemList ){
				if ( pd.m_type != ItemGachaDataSet.PrizeItemType.STAR_REL ){
					continue;
				}
				if ( pd.m_gachaItemId.Length == 0 ){
					continue;
				}
				GameObject	newObj = GameObject.Instantiate( m_prefabBonusPrizeElement );
				if ( newObj == null ){
					continue;
				}
				newObj.transform.parent			= grid.gameObject.transform;
				newObj.transform.localPosition	= new Vector3( 0 , 0 , 0 );
				newObj.transform.localScale		= new Vector3( 1f , 1f , 1f );
				GachaPrizeElement	element		= newObj.GetComponent<GachaPrizeElement>();
				if ( element != null ){
					element.name = "Prize " + string.Format( "{0:D3}" , index );
					// When the prize has no item, the sex limit defaults to 3 and the item is
					// treated as not in the equip category.
					element.Init( pd.m_gachaItemId , pd.m_name , pd.m_description , pd.m_payItemId , pd.getItemSrcId() , m_iGDS.m_myStatus.GetSexBit() , (pd.m_item != null ? pd.m_item.getEquipLimitSexBit() : 3) , pd.getIconNo( m_iGDS ) , (pd.m_item != null ? pd.m_item.isCategoryEquip() : false) );
				}
				
				index++;
			}
		}

		// Relayout and scroll reset after the rows are added, so the list starts at its first row.
		grid.Reposition();
		UIScrollView	scrollView = gmobj.GetComponent<UIScrollView>();
		if ( scrollView != null ){
			scrollView.ResetPosition();
		}
	}

	public void OnBonusSelectResult( GameObject dlg )
	{
		// Only Yes acts: it requests the selected bonus item, then closes the bonus select window
		// whether or not the request started.
		WLDialogResult.ResultCode	answer = dlg.GetComponent<WLDialogResult>().Result;
		if ( answer == WLDialogResult.ResultCode.Yes ){
			belmelin.Utilwl3d.log( 2 , "OnBonusSelectResult.Yes" );
			if ( (m_bonusResultView != null) && (m_itemGachaMan != null) ){
				StartBonusGetItem( dlg );
			}

			// 獲得情報ウィンドウを破棄する
			GachaBonusSelectControl	selectControl	=	gameObject.GetComponentInChildren<GachaBonusSelectControl>();
			if ( selectControl != null ){
				WLDialogResult result = selectControl.gameObject.GetComponent<WLDialogResult>();
				if ( result != null ){ 
					result.CloseDialog();
				}
			}
		}
	}

	// 選択された特典アイテムの取得を開始する
	private void StartBonusGetItem( GameObject dlg )
	{
		// Stops when the manager refuses bonus acquisition for this type, when the data set is
		// missing, or when the dialog carries no item id.
		if ( ! m_itemGachaMan.isEnableBonusGetItem( m_type ) ){
			return;
		}
		
		ItemGachaDataSet	itemGachaDataSet = m_itemGachaMan.getItemGachaDataSet( m_type );
		if ( itemGachaDataSet == null ){
			return;
		}
		
		// The id comes from the GachaGetBonusInfo that OnItemInfoDlgResult attached to this
		// confirmation dialog.
		GachaGetBonusInfo selectInfo = dlg.GetComponent<GachaGetBonusInfo>();
		if ( selectInfo == null ){
			return;
		}
		
		string gachaItemId = selectInfo.m_gachaItemId;
		if ( gachaItemId.Length == 0 ){
			return;
		}
		
		if ( ! m_itemGachaMan.bonusGetItemStart( m_type , gachaItemId ) ){
			return;
		}
		
		// Entered only after bonusGetItemStart accepted the request; AdjustState then polls the
		// bonus state.
		ChangeMode( Mode.BONUS_REQUEST_WAIT );
	}

	/// <summary>
	/// アイテム情報ウインドウを開く
	/// </summary>
	public void OpenItemInfoWindow( GameObject gmobj , GachaItemInfoControl.ReceiveType receiveType , string gachaItemId , string itemName , string description , int id , int itemSrcId , int sex , int sexLimitBit , int iconNo , bool enableGetBtn , bool statusOnly )
	{
		// Logs the view with the gacha type and item id, then opens the info window at depth 700,
		// whose result goes to OnItemInfoDlgResult.
		if ( m_itemGachaMan != null ){
			ItemGachaDataSet itemGachaDataSet = m_itemGachaMan.getItemGachaDataSet( m_type );
			if ( itemGachaDataSet != null ){
				m_iGDS.m_userActionLog.addUserActionLog(misaRex.UserActionLog.ActionType.ITEM_GACHA , 25 , (int)m_type , id , itemGachaDataSet.m_gachaId + " " + itemGachaDataSet.m_gachaName );
			}
		}
		GameObject	goDialog = WLUITools.OpenDialog( gameObject, m_prefabItemInfoWindow , 700 , this , "OnItemInfoDlgResult");
		WLDialogResult result = goDialog.GetComponent<WLDialogResult>();
		wrap.String	receiveBtnLabel;
		// The text of button 0 depends on the receive type, and enableGetBtn decides whether it
		// can be pressed.
		if ( receiveType == GachaItemInfoControl.ReceiveType.BONUS ){
			receiveBtnLabel	= util.Util.getGameMessage( 2311 );
		}
		else{
			receiveBtnLabel	= util.Util.getGameMessage( 2310 );
		}
		result.SetButtonLabel( 0, receiveBtnLabel.ToString() );
		result.SetButtonEnable( 0 , enableGetBtn );
		
		// The control keeps this object as owner and receives m_type with the item fields.
		GachaItemInfoControl control = goDialog.GetComponent<GachaItemInfoControl>();
		if ( control != null ){
			control.m_owner	=	gameObject;
			control.Init( receiveType , gachaItemId , itemName , description ,
                          id , itemSrcId , sex , sexLimitBit , iconNo , statusOnly , m_type );
		}
		WLUITools.AddOpenDialogScaleTween( goDialog );
	}

	// 獲得情報ウインドウからの返答
	public void OnItemInfoDlgResult( GameObject dlg )
	{
		// Only Yes acts. BONUS opens a confirmation that leads to OnBonusSelectResult, and
		// DERIVERY_BOX opens one that leads to OnConfirmResult_OpenDeliveryBox.
		WLDialogResult.ResultCode	answer = dlg.GetComponent<WLDialogResult>().Result;
		if ( answer == WLDialogResult.ResultCode.Yes ){
			belmelin.Utilwl3d.log( 2 , "OnItemInfoDlgResult.Yes" );
			GachaItemInfoControl control = dlg.GetComponent<GachaItemInfoControl>();
			if ( control != null ){
				switch( control.GetReceiveType() ){
				case GachaItemInfoControl.ReceiveType.BONUS:
					// Depth 800 places this confirmation above the info window opened at 700.
					GameObject	goDialog = WLUITools.OpenDialog( gameObject, m_prefabMsgBox , 800 , this , "OnBonusSelectResult");
					WLDialogResult result = goDialog.GetComponent<WLDialogResult>();
					wrap.String	message = util.Util.getGameMessage( 2332 );
					message = belmelin.Utilwl3d.replaceString( message , "<NAME>" , control.GetItemName() );
					wrap.String	yes		= util.Util.getGameMessage( 2333 );			// 交換します
					wrap.String	no		= util.Util.getGameMessage( 2334 );			// 戻る
					result.SetMessage( message.ToString() );
					result.SetButtonLabel( 0 , yes.ToString() );
					result.SetButtonLabel( 1 , no.ToString() );
					
					// The chosen item travels on the dialog object itself, so StartBonusGetItem
					// can read it from the dlg passed to the callback.
					GachaGetBonusInfo info = goDialog.AddComponent<GachaGetBonusInfo>();
					info.m_gachaItemId	= control.GetGachaItemId();
					info.m_itemName		= control.GetItemName();
					WLUITools.SetDimmerColor( goDialog );
					WLUITools.AddOpenDialogScaleTween( goDialog );
					break;
				case GachaItemInfoControl.ReceiveType.DERIVERY_BOX:
					GameObject	goMessageDialog = WLUITools.OpenDialog( gameObject, m_prefabMsgBox , 800 , this , "OnConfirmResult_OpenDeliveryBox");
					WLDialogResult resultMessage = goMessageDialog.GetComponent<WLDialogResult>();
					wrap.String	messageYse   = util.Util.getGameMessage( 2335 );
					wrap.String	messageOK = util.Util.getGameMessage( 2336 );
					wrap.String	messageCancel = util.Util.getGameMessage( 2337 );
					resultMessage.SetMessage( messageYse.ToString() );
					resultMessage.SetButtonLabel( 0 , messageOK.ToString() );
					resultMessage.SetButtonLabel( 1 , messageCancel.ToString() );
					WLUITools.SetDimmerColor( goMessageDialog );
					WLUITools.AddOpenDialogScaleTween( goMessageDialog );
					break;
				}
			}
		}
	}
	/// <summary>
	/// 受取ボックスを開くと表示
	/// </summary>
	public void OnConfirmResult_OpenDeliveryBox( GameObject dlg )
	{
		// Only Yes opens the delivery box window, and only when the game data set is present.
		WLDialogResult.ResultCode	answer = dlg.GetComponent<WLDialogResult>().Result;
		if ( answer == WLDialogResult.ResultCode.Yes ){
			belmelin.Utilwl3d.log( 2 , "OnConfirmResult_OpenDeliveryBox.Yes" );
			if ( m_iGDS != null ){
				m_iGDS.openDeliveryBoxWindow();
			}
		}
	}

	// コレクションのイベント
	public void OnClick_Collection( GachaCollectionElement gce )
	{
		// The get button is enabled only for items already collected; no gacha item id is passed.
		belmelin.Utilwl3d.log( 2 , "OnClick_Collection" );
		OpenItemInfoWindow( gce.gameObject , GachaItemInfoControl.ReceiveType.DERIVERY_BOX , string.Empty , gce.m_itemName , gce.m_description , gce.m_id , gce.m_itemSrcId , gce.m_sexBit , gce.m_sexLimitBit , gce.m_iconNo , gce.m_isCollected , !gce.m_isCategoryEquip );
	}

	// ガチャ結果アイテムのイベント
	public void OnClick_GetItem( GachaGetItemElement ggie )
	{
		// Items from a play result always get an enabled button.
		belmelin.Utilwl3d.log( 2 , "OnClick_GetItem" );
		OpenItemInfoWindow( ggie.gameObject , GachaItemInfoControl.ReceiveType.DERIVERY_BOX , string.Empty , ggie.m_itemName , ggie.m_infoDescription , ggie.m_id , ggie.m_itemSrcId , ggie.m_sexBit , ggie.m_sexLimitBit , ggie.m_iconNo , true , !ggie.m_isCategoryEquip );
	}

	// ラインナップ一覧を開く
	public void OnOpenPrizeList()
	{
		// The top view is hidden and registered as the lineup view's return target before the
		// switch, so returning from the lineup re-enables the top view.
		if ( m_lineupView != null ){
			WLSimpleReturn wlSimpleReturn = m_lineupView.GetComponent<WLSimpleReturn>();
			if ( (wlSimpleReturn != null) && (m_topView != null) ){
				wlSimpleReturn.m_returnEnableObj = m_topView;
				m_topView.SetActive( false );
			}
			ChangeMode( Mode.LINEUP );
		}
	}

	// 特別バナーのポップアップ選択イベント
	public void OnPopupBannerClick( int id )
	{
		// Only logs the banner id; no other action is taken.
		belmelin.Utilwl3d.log( 2 , "OnPopupBannerClick!: " + id );
	}

	// 特別バナー一覧の初回表示
	public void OnEnablePopupBannerList( GachaPopupBannerList pbl )
	{
		belmelin.Utilwl3d.log( 2 , "OnEnablePopupBannerList!" );
		// Rebuilds the banner list each time the list reports it was enabled.
		InitBannerList( pbl.gameObject );
	}

	public void InitBannerList( GameObject gmobj )
	{
		// Clears the grid first, then creates one banner element for each extension entry with an
		// image path.
		UIGrid grid = gmobj.GetComponentInChildren<UIGrid>();
		if (grid == null){
			return;
		}
		WLUITools.DestroyAllChild( grid.gameObject, false );
		grid.Reposition();
		if ( m_itemGachaMan == null ){
			return;
		}
		if ( m_prefabLineupElement == null ){
			return;
		}
		
		ItemGachaDataSet itemGachaDataSet = m_itemGachaMan.getItemGachaDataSet( m_type );
		if ( itemGachaDataSet == null ){
			return;
		}
		if ( itemGachaDataSet.m_appExtDataList != null ){
			// index counts every entry from 1, skipped ones included, while m_id counts the model
			// banners seen before this one. For example, entries [model, no path, model] produce
			// elements with (m_id 0, index 1) and (m_id 1, index 3).
			int modelBannerCount	= 0;
			int index = 1;
			foreach( ItemGachaDataSet.AppExtData bannerData in itemGachaDataSet.m_appExtDataList ){
				if ( bannerData.m_imagePath.Length == 0 ){
					// バナーの画像パスが入ってなかったらダメ
					index++;
					continue;
				}
				GameObject	newObj = GameObject.Instantiate( m_prefabBannerElement );
				if ( newObj == null ){
					index++;
					continue;
				}
				
				newObj.transform.parent			= grid.gameObject.transform;
				newObj.transform.localPosition	= new Vector3( 0 , 0 , 0 );
				newObj.transform.localScale		= new Vector3( 1f , 1f , 1f );
				GachaBannerElement	element		= newObj.GetComponent<GachaBannerElement>();
				if ( element != null ){
					element.m_id	= modelBannerCount;
					element.m_index	= index;
				}
				GachaBannerControl divCtrl = newObj.GetComponent<GachaBannerControl>();
				if ( divCtrl != null ){
					divCtrl.m_owner = gmobj;
					divCtrl.SetImagePath( bannerData.m_imagePath , m_type );
				}
				// The model counter advances after m_id is assigned, so the first model banner
				// gets 0.
				if (bannerData.isModel()){
					modelBannerCount++;
				}
				index++;
			}
		}
		
		grid.Reposition();
		UIScrollView	scrollView = gmobj.GetComponent<UIScrollView>();
		if ( scrollView != null ){
			scrollView.ResetPosition();
		}
	}

	// プライズリストのポップアップ選択イベント
	public void OnPopupPrizeClick( GachaPrizeElement elm )
	{
		// Handles a check change in the prize list and keeps m_lineupItemStatusList in step with
		// it. For non-special gacha, equip-category items change the view-model equipment, and
		// other items behave as single-choice among non-equip items. For special gacha, only one
		// item can be checked.
		belmelin.Utilwl3d.log( 2 , "OnPopupPrizeClick!: gachaItemId=" + elm.m_gachaItemId + " id=" + elm.m_id + " isChecked=" + elm.Checked );
		
		if ( m_itemGachaMan != null ){
			if ( m_type != ItemGachaManager.GachaType.SPECIAL ){
				ItemGachaDataSet.PrizeData prizeData = null;
				ItemGachaDataSet itemGachaDataSet = m_itemGachaMan.getItemGachaDataSet( m_type );
				if ( itemGachaDataSet != null ){
					// The prize is found by pay item id. When it is missing or has no item, only
					// the log is written and no check state changes.
					prizeData = itemGachaDataSet.findPrizeDataFromPayItemId( elm.m_id );
					m_iGDS.m_userActionLog.addUserActionLog(misaRex.UserActionLog.ActionType.ITEM_GACHA , 24 , (int)m_type , elm.m_id , itemGachaDataSet.m_gachaId + " " + itemGachaDataSet.m_gachaName + " checked=" + elm.Checked );
				}
				if ( prizeData != null ){
					if ( prizeData.m_item != null ){
						if ( prizeData.m_item.isCategoryEquip() ){
							// エキュップアイテム
							int unequipItemId = m_itemGachaMan.changeViewModelMineEquip( elm.m_id , elm.Checked , m_type );
							// プライズの外れるアイテムを外す
							if ( unequipItemId != 0 ){
								if ( elm.GetPopupPrizeList() != null ){
									elm.GetPopupPrizeList().CheckedElement( unequipItemId , false );
								}
							}
							// ラインナップアイテム表示状態も更新する
							if ( m_lineupItemStatusList != null ){
								// The displaced item is unchecked and the clicked item takes the
								// element's new check state. Both are matched by pay item id.
								foreach ( LineupItemStatus status in m_lineupItemStatusList ){
									if ( status.m_payItemId == unequipItemId ){
										status.m_check = false;
									}
									if ( status.m_payItemId == elm.m_id ){
										status.m_check = elm.Checked;
									}
								}
							}
						}
						else{
							// ラインナップアイテム表示状態も更新する
							if ( m_lineupItemStatusList != null ){
								// The clicked entry copies the element's state, and every other
								// entry with a non-equip item is unchecked in both the status list
								// and the popup. Equip items keep their checks.
								foreach ( LineupItemStatus status in m_lineupItemStatusList ){
									if ( status.m_payItemId == elm.m_id ){
										status.m_check = elm.Checked;
									}
									else if ( (status.m_prizeData.m_item != null) && (status.m_prizeData.m_item.isCategoryEquip() == false) ){
										// チェックされているエキュップアイテム以外のアイテムを
										// 一つしかチェック出来ないアイテムと見なす
										// 前回チェックしたアイテムを外す
										status.m_check = false;
										if ( elm.GetPopupPrizeList() != null ){
											elm.GetPopupPrizeList().CheckedElement( status.m_payItemId , false );
										}
									}
								}
							}
						}
					}
				}
			}
			else{
				// スペシャルガチャのアイテム変更
				ItemGachaDataSet itemGachaDataSet = m_itemGachaMan.getItemGachaDataSet( m_type );
				if ( itemGachaDataSet != null ){
					m_iGDS.m_userActionLog.addUserActionLog(misaRex.UserActionLog.ActionType.ITEM_GACHA , 24 , (int)m_type , elm.m_id , itemGachaDataSet.m_gachaId + " " + itemGachaDataSet.m_gachaName + " checked=" + elm.Checked );
				}
				
				if ( elm.GetPopupPrizeList() != null ){
					elm.GetPopupPrizeList().SingelCheckedElement( elm.m_gachaItemId , elm.Checked );
				}
				if ( m_lineupItemStatusList != null ){
					foreach ( LineupItemStatus status in m_lineupItemStatusList ){
						if ( status.m_gachaItemId == elm.m_gachaItemId ){
							status.m_check = elm.Checked;
						}
						else{
							status.m_check = false;
						}
					}
				}
			}
		}
	}
	
	// プライズアイテムリストの初回表示
	public void OnEnablePopupPrizeList( GachaPopupPrizeList ppl )
	{
		// Rebuilds the list, clears every check, then re-checks the pay item ids the manager's
		// view model currently equips, mirroring them into the status list.
		belmelin.Utilwl3d.log( 2 , "OnEnablePopupPrizeList!" );
		InitPrizeList( ppl.gameObject );

		ppl.ClearCheckedElementAll();

		if ( m_itemGachaMan != null ){
			int[] payItemIdList = m_itemGachaMan.getViewModelMineEquipPayItemIdList( m_type );
			if ( payItemIdList != null ){
				foreach( int payItemId in payItemIdList ){
					// The popup and the status list are both updated, so rows recycled later still
					// show the check.
					ppl.CheckedElement( payItemId , true );
					
					// ラインナップアイテム表示状態も更新する
					if ( m_lineupItemStatusList != null ){
						foreach ( LineupItemStatus status in m_lineupItemStatusList ){
							if ( status.m_payItemId == payItemId ){
								status.m_check = true;
							}
						}
					}
				}
			}
		}
		
		// With at least one entry, the first item is checked and the virtual scroll view is reset
		// to its start.
		if ( m_lineupItemStatusList != null ){
			if ( m_lineupItemStatusList.Length > 0 ){
				ppl.SetCheckFirstItem();
				WLUIVrWrapContent wrapContent = ppl.gameObject.GetComponentInChildren<WLUIVrWrapContent>();
				if ( wrapContent != null ){
					WLUIVrScrollView	vrScrollView = wrapContent.GetScrollView();
					if ( vrScrollView != null ){
						vrScrollView.ResetPosition();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// ライナップアイテム表示状態取得
	/// </summary>
	private LineupItemStatus GetLineupItemStatus( int index )
	{
		// Returns null for a missing list or an index outside [0, Length); for example, index 5
		// with five entries gives null.
		if ( m_lineupItemStatusList == null ){
			return null;
		}
		
		if ( index < 0 || index >= m_lineupItemStatusList.Length ){
			return null;
		}
		
		return m_lineupItemStatusList[ index ];
	}
	
	/// <summary>
	/// プライズアイテムリスト初期化
	/// </summary>
	private void InitPrizeList( GameObject gmobj )
	{
		// Like InitBonusPrizeList, it clears the shared status list first, but this one admits
		// NORMAL, COMPLETE and STAR_REL prizes with a non-empty gacha item id.
		m_lineupItemStatusList	= null;
		
		WLUIVrWrapContent wrapContent = gmobj.GetComponentInChildren<WLUIVrWrapContent>();
		if ( wrapContent == null ){
			return;
		}
		// Rows are destroyed before the guards, so an early return leaves an empty list.
		wrapContent.DestroyAllChild();
		if ( m_itemGachaMan == null ){
			return;
		}
		if ( m_prefabLineupElement == null ){
			return;
		}
		WLUIVrScrollView	vrScrollView = wrapContent.GetScrollView();
		if ( vrScrollView == null ){
			return;
		}
	
		ItemGachaDataSet itemGachaDataSet = m_itemGachaMan.getItemGachaDataSet( m_type );
		if ( itemGachaDataSet == null ){
			return;
		}
		if ( itemGachaDataSet.m_lineupItemList != null ){
			int	normalCount = 0;
			for( int i = 0 ; i < itemGachaDataSet.m_lineupItemList.Length ; i++ ){
				ItemGachaDataSet.PrizeData pd = itemGachaDataSet.m_lineupItemList[i];
				if ( pd.m_type != ItemGachaDataSet.PrizeItemType.NORMAL && pd.m_type != ItemGachaDataSet.PrizeItemType.COMPLETE && pd.m_type != ItemGachaDataSet.PrizeItemType.STAR_REL ){
					continue;
				}
				if ( pd.m_gachaItemId.Length == 0 ){
					continue;
				}
				normalCount++;
			}
			m_lineupItemStatusList	= new LineupItemStatus[ normalCount ];
			
			int statusIndex = 0;
			for( int i = 0 ; i < itemGachaDataSet.m_lineupItemList.Length ; i++ ){
				ItemGachaDataSet.PrizeData pd = itemGachaDataSet.m_lineupItemList[i];
				if ( pd.m_type != ItemGachaDataSet.PrizeItemType.NORMAL && pd.m_type != ItemGachaDataSet.PrizeItemType.COMPLETE && pd.m_type != ItemGachaDataSet.PrizeItemType.STAR_REL ){
					continue;
				}
				if ( pd.m_gachaItemId.Length == 0 ){
					continue;
				}
				m_lineupItemStatusList[statusIndex] = new LineupItemStatus( statusIndex , pd.m_gachaItemId , pd.m_payItemId , false , pd );
				statusIndex++;
			}

			// itemNum is the number of logical entries and itemHei the row height taken from the
			// wrap content. SetupItemBegin returns the number of row objects to create and the
			// dynamicCreate flag that SetupItemEnd expects back.
			int itemNum = m_lineupItemStatusList.Length;
			int itemHei	= wrapContent.itemSize;

			// アイテムのセットアップ
			bool dynamicCreate;
			int childNum = wrapContent.SetupItemBegin( itemNum , itemHei , out dynamicCreate );

			// アイテムの作成
			int posY = 0;
			// Rows are drawn 10 depth steps above the wrap content.
			int depth = WLUITools.GetDepth( wrapContent.gameObject ) + 10;
			for ( int i = 0; i < childNum; i++ ){
				GameObject gmobjItem = WLUITools.OpenPrefab( wrapContent.gameObject, m_prefabLineupElement , false, true );
				// Rows are stacked downward: y = 0, -itemHei, -2*itemHei and so on.
				gmobjItem.transform.localPosition = new Vector3( 0f, (float)posY );
				WLUITools.SetDepth( gmobjItem, depth);
				gmobjItem.name = "item " + i;
				WLUIVrItem vrItem = gmobjItem.GetComponent<WLUIVrItem>();
				if ( vrItem != null ){
					// ItemIndex ties the row to a status entry; OnUpdateLineupItem reads it to
					// choose which entry to show.
					vrItem.ItemIndex	=	i;
					// Each delegate's first parameter is the row object, so OnUpdateLineupItem and
					// OnClickLineupItem receive the row they belong to.
					EventDelegate ed = new EventDelegate( this, "OnUpdateLineupItem" ); ed.parameters[0].obj = gmobjItem; vrItem.onUpdateItem.Add( ed );
					ed = new EventDelegate( this, "OnClickLineupItem" ); ed.parameters[0].obj = gmobjItem; vrItem.onClickItem.Add( ed );
				}
				// Each row is filled at once rather than waiting for the first update event.
				OnUpdateLineupItem( gmobjItem );
				posY -= itemHei;
			}

			// Called with the same count, height and flag returned by SetupItemBegin.
			wrapContent.SetupItemEnd( itemNum , itemHei , dynamicCreate );
		}
	}
	
	/// <summary>
	/// ラインナップアイテムリストのアイテム更新
	/// </summary>
	private void OnUpdateLineupItem( GameObject obj )
	{
		// Shows the status entry at the row's ItemIndex. An out-of-range index leaves the element
		// as it was. The check flag comes from the status list, not from the element.
		WLUIVrItem vrItem = obj.GetComponent<WLUIVrItem>();
		
		GachaPrizeElement element = obj.GetComponent<GachaPrizeElement>();
		LineupItemStatus itemStatus = GetLineupItemStatus( vrItem.ItemIndex );
		if ( itemStatus != null ){
			ItemGachaDataSet.PrizeData pd = itemStatus.m_prizeData;
			element.Init( pd.m_gachaItemId, pd.m_name, pd.m_description, pd.m_payItemId, pd.getItemSrcId(), m_iGDS.m_myStatus.GetSexBit(), (pd.m_item != null ? pd.m_item.getEquipLimitSexBit() : 3) , pd.getIconNo( m_iGDS ) , (pd.m_item != null ? pd.m_item.isCategoryEquip() : false ) );
			element.Checked = itemStatus.m_check;
		}
	}
	
	/// <summary>
	/// ラインナップアイテムリストのアイテムクリック
	/// </summary>
	private void OnClickLineupItem( GameObject obj )
	{
	}

	// 現在のアイテムを外す
	public void OnReleaseAllPrizeEquip( GachaPopupPrizeList ppl )
	{
		// Clears the popup's checks and takes all equipment off the manager's view model.
		ppl.ClearCheckedElementAll();
		if ( m_itemGachaMan != null ){
			m_itemGachaMan.releaseAllEquipViewModelMine();
		}
	}

	// 現在のアイテムを外す（すべてのガチャ対象）
	public void OnReleaseAllEquip()
	{
		// いったんラインアップを変更&再取得
		// Topも
		if ( m_mode == Mode.TOP ){
			if ( m_topView != null ){
				DressUpGachaTopControl	ctrl = m_topView.GetComponentInChildren<DressUpGachaTopControl>();
				if ( ctrl != null ){
					ctrl.gameObject.SendMessage( "OnReleaseAllEquipFromControl" , SendMessageOptions.DontRequireReceiver );
				}
			}
		}

		// 実体を戻す
		if ( m_itemGachaMan != null ){
			m_itemGachaMan.releaseAllEquipViewModelMine();
		}
	}

	// ラインナップアイテムリストのデータ同期
	public void SyncPrizeListChecked( KeyValuePair<int,int> data )
	{
		// ラインアップアイテムとデータを合わせる
		if ( m_mode == Mode.TOP ){
			if ( m_topView != null ){
				DressUpGachaTopControl	ctrl = m_topView.GetComponentInChildren<DressUpGachaTopControl>();
				if ( ctrl != null ){
					ctrl.gameObject.SendMessage( "SyncPrizeListCheckedFromControl" , data , SendMessageOptions.DontRequireReceiver );
				}
			}
		}
	}

	/// <summary>
	/// ポイント値テキストの作成
	/// </summary>
	private string makePointText()
	{
		// Produces the account points followed by a space and the unit name; for example, 1200
		// becomes "1200 " plus the unit.
		string str = string.Empty;
		int achievePoint = 0;
		if ( m_iGDS != null ){
			achievePoint = m_iGDS.m_myStatus.GetAccountPoint();
		}
		str += achievePoint;
		str += (" " + m_iGDS.getAccountPointUnitName().ToString() );
		
		return str;
	}
	/// <summary>
	/// ガチャポイント値テキストの作成
	/// </summary>
	private string makeGachaPointText()
	{
		// Produces just the gacha-point number, with no unit, or "0" without a game data set.
		string str = string.Empty;
		int achievePoint = 0;
		if ( m_iGDS != null ){
			achievePoint = m_iGDS.m_myStatus.GetGachaPoint();
		}
		str += achievePoint;
		return str;
	}
	/// <summary>
	/// タイムリミットまでテキストの作成
	/// </summary>
	private string makeExpireDateText( ItemGachaDataSet itemGachaDataSet , ItemGachaManager.GachaType type )
	{
		// Inserts the data set's expiry text into the message template in place of <EXPIRE>.
		string dateStr = itemGachaDataSet.getExpireDateText();
		
		wrap.String	text = util.Util.getGameMessage( 2290 );
		text = belmelin.Utilwl3d.replaceString( text , "<EXPIRE>" , dateStr );
		return text.ToString();
	}
	/// <summary>
	/// コレクション数のテキスト作成
	/// </summary>
	private string makeCollectionText( int num , int max )
	{
		// Fills <COUNT> and <COUNT_MAX>; for example, 3 of 20 gives a template with 3 and 20.
		wrap.String	text = util.Util.getGameMessage( 2297 );
		text = belmelin.Utilwl3d.replaceString( text , "<COUNT>" , string.Empty + num );
		text = belmelin.Utilwl3d.replaceString( text , "<COUNT_MAX>" , string.Empty + max );
		return text.ToString();
	}

	/// <summary>
	/// ガチャTopコントロールの表示設定
	/// </summary>
	private void OnEnableDressUpGachaTopControl( DressUpGachaTopControl ctrl )
	{
		// Fills the top control from the current data set. The lottery type hides the info panels
		// and shows only the main banner, while other types show gift, stars, points, expiry and
		// collection, and choose the view mode.
		belmelin.Utilwl3d.log( 2 , "OnEnableDressUpGachaTopControl" );
		
		if ( m_itemGachaMan == null ){
			return;
		}
		ItemGachaDataSet itemGachaDataSet = m_itemGachaMan.getItemGachaDataSet( m_type );
		
		if ( itemGachaDataSet == null ){
			return;
		}
		
		ctrl.SetGachaType(m_type);

		// タイトル
		ctrl.SetGachaTitle( itemGachaDataSet.m_gachaName );
		// For lottery, gift, stars, points, gacha points, expiry, collection and down arrow are
		// all hidden, and only the main banner view mode is offered.
		if ( m_type == ItemGachaManager.GachaType.LOTTERY ){
			// プレゼント１
			ctrl.SetDisableGift();
			// 獲得報酬
			ctrl.SetDisableSliverStar();
			// contents9 ピース
			ctrl.SetDisablePoint();
			// contents10 ガチャポイント
			ctrl.SetDisableGachaPoint();
			// contents11 有効期間
			ctrl.SetDisableExpire();
			// contents12 コレクション
			ctrl.SetDisableCollection();
			// ダウン矢印セットアップ
			ctrl.SetDisableDownArrow();
			// 表示モード切替（図鑑を除く）
			ctrl.SetupViewModeList( DressUpGachaTopControl.ViewMode.MainBanner , false );
			// 表示モード切替
			ctrl.ChangeViewMode( DressUpGachaTopControl.ViewMode.MainBanner , true );
		}
		else{
			// プレゼント１
			ctrl.SetEnableDownArrow();
			// A null or empty gift text hides the gift panel.
			if ( (itemGachaDataSet.m_giftText == null) || (itemGachaDataSet.m_giftText.Length == 0) ){
				ctrl.SetDisableGift();
			}
			else{
				ctrl.SetGiftText( itemGachaDataSet.m_giftText );
			}
			// 獲得報酬
			if ( ! itemGachaDataSet.isEnableStar() ){
				ctrl.SetDisableSliverStar();
			}
			else{
				ctrl.SetSilverStarNum( itemGachaDataSet.m_userData.m_silverStarNum, itemGachaDataSet.m_userData.m_canBonusExchange);
			}
			// contents9 ピース
			ctrl.SetPoint( makePointText() );
			// contents10 ガチャポイント
			if ( itemGachaDataSet.isEnableGachaPoint() ){
				ctrl.SetGachaPoint( makeGachaPointText()  );
			}
			else{
				ctrl.SetDisableGachaPoint( );
			}
			// contents11 有効期間
			ctrl.SetExpireText( makeExpireDateText( itemGachaDataSet , m_type ) );
			// contents12 コレクション
			ctrl.SetEnableCollection();
			SetCollection( ctrl.CollectionControl );
			ctrl.SetCollectionText( makeCollectionText(itemGachaDataSet.m_userData.getCollectionNum() , itemGachaDataSet.getCollectionMax())  );
			// 表示モード切替
			bool enableModelData = ( ! (m_type == ItemGachaManager.GachaType.SPECIAL ));
			if ( enableModelData ){
				enableModelData = itemGachaDataSet.CountPreviewModelData() > 0;
			}
			ctrl.SetupViewModeList( DressUpGachaTopControl.ViewMode.MainBanner , enableModelData);
			// スペシャルガチャはキャラビュー推奨
			if ( m_type == ItemGachaManager.GachaType.SPECIAL ){
				ctrl.ChangeViewMode( DressUpGachaTopControl.ViewMode.MainBanner , true );
			}
			else{
				ctrl.ChangeViewMode( DressUpGachaTopControl.ViewMode.CharaView , true );
			}
		}
		
		// プレーボタンモードをセットアップ
		ctrl.SetupPlayButton( itemGachaDataSet.isFreePlay() , itemGachaDataSet.isSecondHalfPlay() , itemGachaDataSet.isEnablePlayModeBulk() , itemGachaDataSet.isEnableGachaPoint() , (m_type == ItemGachaManager.GachaType.LOTTERY));

		ctrl.ResizeScrollWidget();
		
		ctrl.ResetCharaView();
	}

	/// <summary>
	/// プライズリストコントロールの表示設定
	/// </summary>
	private void OnEnableDressUpGachaPrizeListControl( DressUpGachaPrizeListControl ctrl )
	{
		// Same rules as the top control without collection or view modes. Unlike the top control,
		// this one always sets the gift text and star count, even when they are empty or disabled.
		belmelin.Utilwl3d.log( 2 , "OnEnableDressUpGachaPrizeListControl" );

		if ( m_itemGachaMan == null ){
			return;
		}
		ItemGachaDataSet itemGachaDataSet = m_itemGachaMan.getItemGachaDataSet( m_type );
		
		if ( itemGachaDataSet == null ){
			return;
		}

		// タイトル
		ctrl.SetGachaTitle( itemGachaDataSet.m_gachaName );
		if ( m_type == ItemGachaManager.GachaType.LOTTERY ){
			// プレゼント１
			ctrl.SetDisableGift();
			// 獲得報酬
			ctrl.SetDisableSliverStar();
			// contents9 ピース
			ctrl.SetDisablePoint();
			// contents10 ガチャポイント
			ctrl.SetDisableGachaPoint();
			// contents11 有効期間
			ctrl.SetDisableExpire();
		}
		else{
			// プレゼント１
			ctrl.SetGiftText( itemGachaDataSet.m_giftText );
			// 獲得報酬
			ctrl.SetSilverStarNum( itemGachaDataSet.m_userData.m_silverStarNum, itemGachaDataSet.m_userData.m_canBonusExchange);
			// contents9 ピース
			ctrl.SetPoint( makePointText() );
			// contents10 ガチャポイント
			if ( itemGachaDataSet.isEnableGachaPoint() ){
				ctrl.SetGachaPoint( makeGachaPointText()  );
			}
			else{
				ctrl.SetDisableGachaPoint( );
			}
			// contents11 有効期間
			ctrl.SetExpireText( makeExpireDateText( itemGachaDataSet , m_type ) );
		}
	}

	/// <summary>
	/// ガチャプライズビューコントロールの表示設定
	/// </summary>
	private void OnEnableGachaPrizeListViewControl( GachaPrizeListViewControl viewCtrl )
	{
		// Sets the gacha type and switches the prize list view to STATUS.
		belmelin.Utilwl3d.log( 2 , "OnEnableGachaPrizeListViewControl" );
		viewCtrl.SetGachaType( m_type );
		viewCtrl.ChangeViewMode( GachaPrizeListViewControl.ViewMode.STATUS );
	}
	/// <summary>
	/// プレイリクエストコントロールの表示設定
	/// </summary>
	private void OnEnablePlayRequestControl( DressUpGachaPlayRequestControl ctrl )
	{
		// Chooses the magic circle from the gacha type, with lottery split by the rare flag. Types
		// not listed keep the DRESSUP circle.
		belmelin.Utilwl3d.log( 2 , "OnEnablePlayRequestControl" );
		
		if ( m_itemGachaMan == null ){
			return;
		}
		ItemGachaDataSet itemGachaDataSet = m_itemGachaMan.getItemGachaDataSet( m_type );
		
		if ( itemGachaDataSet == null ){
			return;
		}

		GachaMagicCircleControl.MagicCircleType	magicType = GachaMagicCircleControl.MagicCircleType.DRESSUP;
		switch ( m_type ){
		case ItemGachaManager.GachaType.DRESSUP:
			magicType = GachaMagicCircleControl.MagicCircleType.DRESSUP;
			break;
		case ItemGachaManager.GachaType.SPECIAL:
			magicType = GachaMagicCircleControl.MagicCircleType.SPECIAL;
			break;
		case ItemGachaManager.GachaType.LOTTERY:
			if ( itemGachaDataSet.isRareLottery() ){
				magicType = GachaMagicCircleControl.MagicCircleType.RARE_LOTTERY;
			}else{
				magicType = GachaMagicCircleControl.MagicCircleType.LOTTERY;
			}
			break;
		}
		ctrl.CreateMagicCircle( magicType );
	}

	/// <summary>
	/// ガチャプレイリザルト演出コントロールの表示設定
	/// </summary>
	private void OnEnableDressUpGachaPlayResultProductionControl( DressUpGachaPlayResultProductionControl ctrl )
	{
		// Passes the star counts and completion flag from the play result to the production
		// control, and names the callback to run when its animation ends.
		belmelin.Utilwl3d.log( 2 , "OnEnableDressUpGachaPlayResultProductionControl" );
		
		if ( m_itemGachaMan == null ){
			return;
		}
		ItemGachaDataSet itemGachaDataSet = m_itemGachaMan.getItemGachaDataSet( m_type );
		
		if ( itemGachaDataSet == null ){
			return;
		}
		
		int addSilverStarNum = itemGachaDataSet.m_playResultData.getNewSilverStarNum();
		int addGoldStarNum   = itemGachaDataSet.m_playResultData.getNewGoldStarNum();
		bool completeStar    = itemGachaDataSet.m_playResultData.isCompleteStar();
		
		// デバッグ演出
		if ( m_iGDS.m_debugitemGacha_RareItemNotify > 0 ){
			completeStar = true;
		}
		// Debug star override applies only when the real result gave no silver stars. A debug
		// value of 1 gives one gold star; a value of n > 1 gives n-1 silver stars, so 3 gives 2.
		if ( (addSilverStarNum == 0) && (m_iGDS.m_debugItemGacha_Star > 0) ){
			if ( m_iGDS.m_debugItemGacha_Star == 1 ){
				addGoldStarNum	= 1;
			}
			else{
				addSilverStarNum = m_iGDS.m_debugItemGacha_Star - 1;
			}
		}
		
		// The callback is given by name; when it fires,
		// OnGachaPlayResultProductionStarAnimationEnd moves on to PLAY_RESULT.
		ctrl.Init( addSilverStarNum , addGoldStarNum , completeStar , this , "OnGachaPlayResultProductionStarAnimationEnd" );
	}
	// ガチャ結果の演出終了
	private void OnGachaPlayResultProductionStarAnimationEnd()
	{
		belmelin.Utilwl3d.log( 2 , "OnGachaPlayResultProductionStarAnimationEnd" );
		
		// PLAY_RESULT_PRODUCTION has no branch in AdjustState, so this callback is the only way
		// the screen leaves it.
		ChangeMode( Mode.PLAY_RESULT );
	}

	/// <summary>
	/// ガチャリザルトコントロールの表示設定
	/// </summary>
	private void OnEnableDressUpGachaResultControl( DressUpGachaResultControl ctrl )
	{
		// Fills the result control, builds the list of items won, sets up the play buttons and
		// logs the view. Without a play result, it stops after the title.
		belmelin.Utilwl3d.log( 2 , "OnEnableDressUpGachaResultControl" );
		
		if ( m_itemGachaMan == null ){
			return;
		}
		ItemGachaDataSet itemGachaDataSet = m_itemGachaMan.getItemGachaDataSet( m_type );
		
		if ( itemGachaDataSet == null ){
			return;
		}

		// タイトル
		ctrl.SetGachaTitle( itemGachaDataSet.m_gachaName );
		
		ItemGachaDataSet.PlayResultData	playResult = itemGachaDataSet.m_playResultData;
		if ( playResult == null ){
			return;
		}

		if ( m_type == ItemGachaManager.GachaType.LOTTERY ){
			// プレゼント１
			ctrl.SetDisableGift();
			// 獲得報酬
			ctrl.SetDisableSliverStar();
			// contents9 ピース
			ctrl.SetDisablePoint();
			// contents10 ガチャポイント
			ctrl.SetDisableGachaPoint();
			// contents11 有効期間
			ctrl.SetDisableExpire();
			// contents12 コレクション
			ctrl.SetDisableCollection();
			// ダウン矢印セットアップ
			ctrl.SetDisableDownArrow();
			// ランダムバナーのセットアップ
			ItemGachaDataSet	dressUpGachaDataSet = m_itemGachaMan.getItemGachaDataSet( ItemGachaManager.GachaType.DRESSUP );
			ItemGachaDataSet.GachaListInfoData randomBanner = null;
			if ( dressUpGachaDataSet != null ){
				randomBanner = dressUpGachaDataSet.getRandomGachaInfo();
			}
			if ( randomBanner == null ){
				ctrl.SetDisableRandomBanner();
			}
			else{
				string imgPath = randomBanner.getSmallImagePath();
				ctrl.SetRandomBanner( randomBanner.m_gachaType , randomBanner.m_gachaId , randomBanner.m_gachaName , randomBanner.getSmallImagePath() , "おすすめガチャ！" );
			}
		}
		else{
			// プレゼント１
			ctrl.SetEnableDownArrow();
			if ( (itemGachaDataSet.m_giftText == null) || (itemGachaDataSet.m_giftText.Length == 0) ){
				ctrl.SetDisableGift();
			}
			else{
				ctrl.SetGiftText( itemGachaDataSet.m_giftText );
			}
			// 獲得報酬
			if ( ! itemGachaDataSet.isEnableStar() ){
				ctrl.SetDisableSliverStar();
			}
			else{
				// The star count comes from the play result's user data rather than the data set's
				// own m_userData.
				ctrl.SetSilverStarNum( playResult.m_userData.m_silverStarNum, playResult.m_userData.m_canBonusExchange);

				// ガチャ先での演出で、シルバー数が更新（デバック演出を含む）
				bool completeStar    = itemGachaDataSet.m_playResultData.isCompleteStar();
				if ( m_iGDS.m_debugitemGacha_RareItemNotify > 0 ){
					completeStar = true;
				}
				if ( m_iGDS.m_debugItemGacha_Star == 1 ){
					completeStar = true;
				}
				if ( completeStar == true ){
					ctrl.OpenRareItemGetChanceDialog();
				}
			}
			// ランダムバナー（無効化しておく）
			ctrl.SetDisableRandomBanner();
			// contents9 ポイント
			ctrl.SetPoint( makePointText() );
			// contents10 ガチャポイント
			if ( itemGachaDataSet.isEnableGachaPoint() ){
				ctrl.SetGachaPoint( makeGachaPointText()  );
			}
			else{
				ctrl.SetDisableGachaPoint( );
			}
			// contents11 有効期間
			ctrl.SetExpireText( makeExpireDateText( itemGachaDataSet , m_type ) );
			// contents12 コレクション
			ctrl.SetEnableCollection();
			SetCollection( ctrl.CollectionControl );
			ctrl.SetCollectionText( makeCollectionText(itemGachaDataSet.m_userData.getCollectionNum() , itemGachaDataSet.getCollectionMax() )  );
		}
		
		// 取得アイテムのリスト派生
		if ( ctrl.GetItemList != null ){
			InitGetItemList( ctrl.GetItemList.gameObject );
		}
		
		// プレーボタンモードをセットアップ
		ctrl.SetupPlayButton( itemGachaDataSet.isFreePlay() , itemGachaDataSet.isSecondHalfPlay() , itemGachaDataSet.isEnablePlayModeBulk() , itemGachaDataSet.isEnableGachaPoint() , (m_type == ItemGachaManager.GachaType.LOTTERY) );
		
		ctrl.ResizeScrollWidget();
		
		// Logged once each time the result control is filled.
		m_iGDS.m_userActionLog.addUserActionLog(misaRex.UserActionLog.ActionType.ITEM_GACHA , 22 , (int)m_type , 0 , itemGachaDataSet.m_gachaId + " " + itemGachaDataSet.m_gachaName );
	}

	// プレイ結果アイテムリストの初回表示
	private void InitGetItemList( GameObject gmobj )
	{
		// Builds one element for each item won of type NORMAL, STAR_REL or COMPLETE; other types
		// are skipped and do not advance index.
		UIGrid grid = gmobj.GetComponentInChildren<UIGrid>();
		if (grid == null){
			return;
		}
		WLUITools.DestroyAllChild( grid.gameObject, false );
		grid.Reposition();
		if ( m_itemGachaMan == null ){
			return;
		}
		if ( m_prefabLineupElement == null ){
			return;
		}
		ItemGachaDataSet itemGachaDataSet = m_itemGachaMan.getItemGachaDataSet( m_type );
		if ( itemGachaDataSet == null ){
			return;
		}
		if ( itemGachaDataSet.m_playResultData == null ){
			return;
		}
		if ( itemGachaDataSet.m_playResultData.m_getItemList != null ){
			int index = 1;
			foreach( ItemGachaDataSet.GetItemData gid in itemGachaDataSet.m_playResultData.m_getItemList ){
				switch( gid.getItemType() ){
				case ItemGachaDataSet.PrizeItemType.NORMAL:
				case ItemGachaDataSet.PrizeItemType.STAR_REL:
				case ItemGachaDataSet.PrizeItemType.COMPLETE:
					break;
				default:
					continue;
				}
				GameObject	newObj = GameObject.Instantiate( m_prefabGetItemElement );
				if ( newObj == null ){
					continue;
				}
				newObj.transform.parent			= grid.gameObject.transform;
				newObj.transform.localPosition	= new Vector3( 0 , 0 , 0 );
				newObj.transform.localScale		= new Vector3( 1f , 1f , 1f );
				GachaGetItemElement	element		= newObj.GetComponent<GachaGetItemElement>();
				if ( element != null ){
					bool isCategoryEquip = false;
					
					// The lineup entry is looked up by pay item id to get the equip category, the
					// sex limit and a second description. When no entry is found, these default to
					// false, 3 and an empty string.
					ItemGachaDataSet.PrizeData pd = itemGachaDataSet.findPrizeDataFromPayItemId( gid.getPayItemId() );
					if ( pd != null ){
						if ( pd.m_item != null ){
							isCategoryEquip = pd.m_item.isCategoryEquip();
						}
					}

					element.name = "Item " + string.Format( "{0:D3}" , index );
					element.Init( gid.m_name , gid.m_description , (pd != null ? pd.m_description : string.Empty) , gid.getPayItemId() , gid.getItemSrcId() , m_iGDS.m_myStatus.GetSexBit() , ((pd != null && pd.m_item != null) ? pd.m_item.getEquipLimitSexBit() : 3) ,
					             gid.getIconNo( m_iGDS ) , isCategoryEquip);
					element.m_owner	=	gameObject;
				}
				index++;
			}
		}
		grid.Reposition();
		UIScrollView	scrollView = gmobj.GetComponent<UIScrollView>();
		if ( scrollView != null ){
			scrollView.ResetPosition();
		}
	}

	/// <summary>
	/// ガチャボーナスリクエストコントロールの表示設定
	/// </summary>
	private void OnEnableGachaBonusGetItemRequestControl( DressUpGachaBonusGetItemRequestControl ctrl )
	{
		// Only shows the BONUS magic circle, and only when a data set exists for m_type.
		belmelin.Utilwl3d.log( 2 , "OnEnableGachaBonusGetItemRequestControl" );
		
		if ( m_itemGachaMan == null ){
			return;
		}
		ItemGachaDataSet itemGachaDataSet = m_itemGachaMan.getItemGachaDataSet( m_type );
		
		if ( itemGachaDataSet == null ){
			return;
		}
		ctrl.CreateMagicCircle( GachaMagicCircleControl.MagicCircleType.BONUS );
	}

	/// <summary>
	/// ガチャボーナスリザルトコントロールの表示設定
	/// </summary>
	private void OnEnableDressUpGachaBonusGetItemResultControl( DressUpGachaBonusGetItemResultControl ctrl )
	{
		// Fills the bonus result control. Without a bonus result, it stops after the title;
		// otherwise the gift panel is always hidden and the stars come from the bonus result's
		// user data.
		belmelin.Utilwl3d.log( 2 , "OnEnableDressUpGachaBonusGetItemResultControl" );
		
		if ( m_itemGachaMan == null ){
			return;
		}
		ItemGachaDataSet itemGachaDataSet = m_itemGachaMan.getItemGachaDataSet( m_type );
		
		if ( itemGachaDataSet == null ){
			return;
		}
		
		// タイトル
		ctrl.SetGachaTitle( itemGachaDataSet.m_gachaName );
		
		ItemGachaDataSet.BonusGetItemResultData bonusGetItemResult = itemGachaDataSet.m_bonusGetItemResultData;
		if ( bonusGetItemResult == null ){
			return;
		}
		
		// プレゼント１
		ctrl.SetEnableDownArrow();
		ctrl.SetDisableGift();
		// 獲得報酬
		ctrl.SetSilverStarNum( bonusGetItemResult.m_userData.m_silverStarNum, bonusGetItemResult.m_userData.m_canBonusExchange);
		// contents9 ポイント
		ctrl.SetPoint( makePointText() );
		// contents10 ガチャポイント
		if ( itemGachaDataSet.isEnableGachaPoint() ){
			ctrl.SetGachaPoint( makeGachaPointText()  );
		}
		else{
			ctrl.SetDisableGachaPoint( );
		}
		
		// アイテム取得リスト（のインスタンス）を初期化
		if ( ctrl.GetItemList != null ){
			InitBonusGetItemList( ctrl.GetItemList.gameObject );
		}
		
		// コレクション
		ctrl.SetEnableCollection();
		SetCollection( ctrl.CollectionControl );
		ctrl.SetCollectionText( makeCollectionText(itemGachaDataSet.m_userData.getCollectionNum() , itemGachaDataSet.getCollectionMax()) );
		
		// プレーボタンモードをセットアップ
		ctrl.SetupPlayButton( itemGachaDataSet.isFreePlay() , itemGachaDataSet.isSecondHalfPlay() , itemGachaDataSet.isEnablePlayModeBulk() , itemGachaDataSet.isEnableGachaPoint(), (m_type == ItemGachaManager.GachaType.LOTTERY));
		
		ctrl.ResizeScrollWidget();
		
		// Logged once each time the bonus result control is filled.
		m_iGDS.m_userActionLog.addUserActionLog(misaRex.UserActionLog.ActionType.ITEM_GACHA , 23 , (int)m_type , 0 , itemGachaDataSet.m_gachaId +" "+ itemGachaDataSet.m_gachaName );
	}

	// ボーナスアイテム取得リストの初回表示
	private void InitBonusGetItemList( GameObject gmobj )
	{
		// Shows the single item gained from a bonus, named Item 001; nothing is added when the
		// result has no item.
		UIGrid grid = gmobj.GetComponentInChildren<UIGrid>();
		if ( grid == null ){
			return;
		}
		WLUITools.DestroyAllChild( grid.gameObject, false );
		grid.Reposition();
		if ( m_itemGachaMan == null ){
			return;
		}
		if ( m_prefabLineupElement == null ){
			return;
		}
		ItemGachaDataSet itemGachaDataSet = m_itemGachaMan.getItemGachaDataSet( m_type );
		if ( itemGachaDataSet == null ){
			return;
		}
		if ( itemGachaDataSet.m_bonusGetItemResultData == null ){
			return;
		}
		if ( itemGachaDataSet.m_bonusGetItemResultData.m_getItem != null ){
			int index = 1;
			ItemGachaDataSet.GetItemData gid = itemGachaDataSet.m_bonusGetItemResultData.m_getItem;
			
			GameObject	newObj = GameObject.Instantiate( m_prefabGetItemElement );
			if ( newObj == null ){
				return;
			}
			newObj.transform.parent			= grid.gameObject.transform;
			newObj.transform.localPosition	= new Vector3( 0 , 0 , 0 );
			newObj.transform.localScale		= new Vector3( 1f , 1f , 1f );
			GachaGetItemElement	element		= newObj.GetComponent<GachaGetItemElement>();
			if ( element != null ){
				bool isCategoryEquip = false;

				// The same lineup lookup as for play results supplies the equip category and sex
				// limit.
				ItemGachaDataSet.PrizeData pd = itemGachaDataSet.findPrizeDataFromPayItemId( gid.getPayItemId() );
				if ( pd != null ){
					if ( pd.m_item != null ){
						isCategoryEquip = pd.m_item.isCategoryEquip();
					}
				}
				
				element.name = "Item " + string.Format( "{0:D3}" , index );
				element.Init( gid.m_name , gid.m_description , (pd != null ? pd.m_description : string.Empty) , gid.getPayItemId() , gid.getItemSrcId() , m_iGDS.m_myStatus.GetSexBit() , ((pd != null && pd.m_item != null) ? pd.m_item.getEquipLimitSexBit() : 3) ,
				             gid.getIconNo( m_iGDS ) , isCategoryEquip);
				element.m_owner	=	gameObject;
			}
		}
		grid.Reposition();
		UIScrollView	scrollView = gmobj.GetComponent<UIScrollView>();
		if ( scrollView != null ){
			scrollView.ResetPosition();
		}
	}

	/// <summary>
	/// ガチャバナーのレイアウトを更新
	/// </summary>
	private void OnEnableGachaBannerControl( GachaBannerControl bc )
	{
		// Sets a banner's image from the data set of m_type. The banner's own gacha type is
		// replaced by m_type whenever the two differ.
		if ( m_itemGachaMan == null ){
			return;
		}
		ItemGachaManager.GachaType type = bc.m_gachaType;
		if ( type != m_type ){
			type = m_type;
		}
		ItemGachaDataSet itemGachaDataSet = m_itemGachaMan.getItemGachaDataSet( type );
		if ( itemGachaDataSet == null ){
			return;
		}

		// The banner kind is chosen by the exact text of m_typeName. A small banner with an empty
		// path falls back to the main banner image, and any other name leaves the image unchanged.
		if ( bc.m_typeName.Equals( "MainBanner" ) ){
			string	mainImgPath	= itemGachaDataSet.getMainBannerImagePath( bc.m_gachaId );
			bc.SetImagePath( mainImgPath , type );
		}
		else if ( bc.m_typeName.Equals( "SmallBanner" ) ){
			string	smallImgPath	= itemGachaDataSet.getSmallBannerImagePath( bc.m_gachaId );
			if ( smallImgPath.Length == 0 ){
				smallImgPath	= itemGachaDataSet.getMainBannerImagePath( bc.m_gachaId );
			}
			bc.SetImagePath( smallImgPath , type );
		}
	}

	public void OnOpenOtherGachaList()
	{
		// The view active at this point is hidden and stored as the return target, so leaving the
		// list goes back to whatever was on screen.
		if ( m_otherGachaListView != null ){
			GameObject currentView = getCurrentView();
			WLSimpleReturn wlSimpleReturn = m_otherGachaListView.GetComponent<WLSimpleReturn>();
			if ( (wlSimpleReturn != null) && (currentView != null) ){
				wlSimpleReturn.m_returnEnableObj = currentView;
				currentView.SetActive( false );
			}
			ChangeMode( Mode.OTHER_GACHA_LIST );
		}
	}

	private void OnEnableDressUpGachaOtherGachaListControl( DressUpGachaOtherGachaListControl ctrl )
	{
		belmelin.Utilwl3d.log( 2 , "OnEnableDressUpGachaOtherGachaListControl" );
		// The list always comes from the DRESSUP data set's list of other gacha, whatever m_type
		// is.
		string	excludeGachaId	= string.Empty;
		if ( m_itemGachaMan == null ){
			return;
		}
		ItemGachaDataSet currentItemGachaDataSet = m_itemGachaMan.getItemGachaDataSet( m_type );
		if ( currentItemGachaDataSet != null ){
			excludeGachaId	= currentItemGachaDataSet.m_gachaId;
		}

		// A positive filter keeps only gacha at exactly that price; 0 or less keeps every price.
		int priceFilter = ctrl.GetPriceFilter();
		
		ItemGachaManager.GachaType dressUpGachaType = ItemGachaManager.GachaType.DRESSUP;
		ItemGachaDataSet itemGachaDataSet = m_itemGachaMan.getItemGachaDataSet( dressUpGachaType );
		if ( itemGachaDataSet == null ){
			return;
		}
		if ( itemGachaDataSet.m_otherGachaInfoList == null ){
			return;
		}
		
		if ( ctrl.GetGachaInfoBannerList != null ){
			InitOtherGachaBannarList( itemGachaDataSet , ctrl.GetGachaInfoBannerList.gameObject , excludeGachaId , priceFilter );
		}
		
		ctrl.SetTabFocus();
	}

	/// <summary>
	/// Clears the grid and creates one info element per listed gacha, skipping special gacha and
	/// prices that fail the filter.
	/// </summary>
	private void InitOtherGachaBannarList( ItemGachaDataSet itemGachaDataSet , GameObject gmobj , string excludeGachaId , int priceFilter )
	{
		UIGrid grid = gmobj.GetComponentInChildren<UIGrid>();
		if (grid == null){
			return;
		}
		WLUITools.DestroyAllChild( grid.gameObject, false );
		grid.Reposition();
		if ( m_prefabGachaInfoElement == null ){
			return;
		}
		if ( itemGachaDataSet.m_otherGachaInfoList == null ){
			return;
		}

		int index = 1;
		for ( int i = 0 ; i < itemGachaDataSet.m_otherGachaInfoList.Length ; i++ ){
			ItemGachaDataSet.GachaListInfoData listInfo = itemGachaDataSet.m_otherGachaInfoList[i];
			if ( listInfo.m_gachaType == ItemGachaManager.GachaType.SPECIAL ){
				continue;	// スペシャルガチャは表示対象外
			}
			// For example, a filter of 300 keeps only entries priced 300.
			if (( priceFilter > 0 ) && ( listInfo.m_price != priceFilter )){
				continue;
			}
			GameObject	newObj = GameObject.Instantiate( m_prefabGachaInfoElement );
			if ( newObj == null ){
				// A failed instantiate ends the method here, before the grid relayout at the end.
				return;
			}
			newObj.transform.parent			= grid.gameObject.transform;
			newObj.transform.localPosition	= new Vector3( 0 , 0 , 0 );
			newObj.transform.localScale		= new Vector3( 1f , 1f , 1f );
			GachaInfoElement	element		= newObj.GetComponent<GachaInfoElement>();
			if ( element != null ){
				element.m_owner		=	gameObject;
				element.m_type		= 	listInfo.m_gachaType;
				element.m_gachaId	=	listInfo.m_gachaId;
				
				element.name = "Item " + string.Format( "{0:D3}" , index );
				string endDateStr = listInfo.getExpireDateText();
				// The suffix is added only when an expiry text exists, so gacha without an expiry
				// show no date.
				if ( endDateStr.Length > 0 ){
					endDateStr = endDateStr + "まで!";
				}
				element.Init( listInfo.m_gachaName , endDateStr , false );
				// The second flag is true for prices above 100, and the third when this entry's id
				// matches the badge info's free-play gacha id.
				element.SetBadgeType( true , listInfo.m_price > 100 , m_iGDS.m_gachaBadgeInfo.m_freePlayGachaId.ToString() == listInfo.m_gachaId , listInfo.m_generalTicketIdList );
				// The star marker shows when the gacha can grant a bonus, has silver stars, or can
				// exchange a bonus.
				element.SetGachaStar( listInfo.m_canGachaBonus || listInfo.m_sliverStarNum > 0 || listInfo.m_canBonusExchange > 0, listInfo.m_sliverStarNum , listInfo.m_canBonusExchange > 0);
			}
			
			GachaBannerControl divCtrl = newObj.GetComponent<GachaBannerControl>();
			if ( divCtrl != null ){
				divCtrl.m_owner		=	gameObject;
				divCtrl.m_gachaId	=	listInfo.m_gachaId;
				divCtrl.m_gachaType	=	listInfo.m_gachaType;
				string imgPath = listInfo.getSmallImagePath();
				
				// The image is set with m_type rather than the entry's own type.
				divCtrl.SetImagePath( imgPath , m_type );
			}

			index++;
		}

		grid.Reposition();
		UIScrollView	scrollView = gmobj.GetComponent<UIScrollView>();
		if ( scrollView != null ){
			scrollView.ResetPosition();
		}
	}

	// リミテッドガチャのイベント
	public void OnGachaInfoBannerClick( GachaInfoElement elm )
	{
		// Switches to the clicked gacha. Dress-up and special ids must parse to a positive int; a
		// parse failure leaves 0 and the click is ignored. Lottery maps "free_ticket_1" to 1 and
		// every other id to 0.
		belmelin.Utilwl3d.log( 2 , "OnGachaInfoBannerClick: gachaType=" + elm.m_type + " gachaId=" + elm.m_gachaId );
		if ( m_iGDS != null ){
			switch( elm.m_type ){
			case ItemGachaManager.GachaType.DRESSUP:
				int dressUpGachaId = 0;
				try{
					dressUpGachaId = int.Parse( elm.m_gachaId );
				}
				catch( System.Exception ){
				}
				if ( dressUpGachaId > 0 ){
					m_iGDS.m_userActionLog.addUserActionLog(misaRex.UserActionLog.ActionType.ITEM_GACHA , 11 , dressUpGachaId , (int)m_type , elm.m_byRandomBanner ? "from RandomBanner" : string.Empty );
					ChangeDressUpGacha( dressUpGachaId );
				}
				break;
			case ItemGachaManager.GachaType.SPECIAL:
				int specialGachaId = 0;
				try{
					specialGachaId = int.Parse( elm.m_gachaId );
				}
				catch( System.Exception ){
				}
				if ( specialGachaId > 0 ){
					m_iGDS.m_userActionLog.addUserActionLog(misaRex.UserActionLog.ActionType.ITEM_GACHA , 11 , specialGachaId , (int)m_type , new wrap.String( string.Empty ) );
					ChangeSpecialGacha( specialGachaId );
				}
				break;
			case ItemGachaManager.GachaType.LOTTERY:
				int lotteryGachaId = 0;
				// Only this exact id selects the rare lottery; any other lottery id loads the
				// normal one.
				if ( elm.m_gachaId.Equals( "free_ticket_1" ) ){
					lotteryGachaId	= 1;
				}
				m_iGDS.m_userActionLog.addUserActionLog(misaRex.UserActionLog.ActionType.ITEM_GACHA , 11 , lotteryGachaId , (int)m_type , new wrap.String( string.Empty ) );
				ChangeLotteryGacha( lotteryGachaId );
				break;
			}
		}
	}

	/// <summary>
	/// コレクションのエレメント追加
	/// </summary>
	private void AddCollectionElement( int idx , GameObject parent , ItemGachaDataSet.PrizeData prize , bool isCollected , float x , float y , bool bonus )
	{
		// Instantiates a collection cell under parent at (x, y) with unit scale and names it from
		// idx.
		GameObject	element = GameObject.Instantiate( m_prefabCollectionElement );
		if ( element == null ){
			return;
		}
		
		element.transform.parent			= parent.transform;
		element.transform.localPosition		= new Vector3( x , y , 0f );
		element.transform.localScale		= new Vector3( 1f , 1f , 1f );
		element.name = "Collection " + string.Format( "{0:D3}" , idx );
		GachaCollectionElement	ce		= element.GetComponent<GachaCollectionElement>();
		if ( ce != null ){
			// A prize without an item gets sex limit 3 and non-equip category.
			ce.Init( prize.m_name , prize.m_description , prize.m_payItemId , prize.getItemSrcId() , m_iGDS.m_myStatus.GetSexBit() , (prize.m_item != null ? prize.m_item.getEquipLimitSexBit() : 3) ,
			          prize.getIconNo( m_iGDS ) , (prize.m_item != null ? prize.m_item.isCategoryEquip() : false) , isCollected , bonus);
			ce.m_owner	=	gameObject;
		}
	}

	/// <summary>
	/// コレクションの表示内容の作成
	/// </summary>
	private void SetCollection( GachaCollectionControl ctrl )
	{
		// Lays out the collection as a grid whose column count fits the panel width. The panel's
		// clip height is resized to the row count, and normal prizes are placed first, then star
		// prizes.
		if ( ctrl == null ){
			return;
		}
		GameObject ctrlObj = ctrl.gameObject;
		UIGrid grid = ctrlObj.GetComponentInChildren<UIGrid>();
		if ( grid == null ){
			return;
		}
		
		// テーブルのレイアウト情報
		int cellWidth	= (int)grid.cellWidth;
		int cellHeight	= (int)grid.cellHeight;
		if ( cellWidth <= 0 ){
			cellWidth = 1;
		}
		if ( cellHeight <= 0 ){
			cellHeight = 1;
		}
		Vector3	topPos	= grid.transform.localPosition;

		UIPanel	parentPanel = NGUITools.FindInParents<UIPanel>( ctrlObj );
		if ( parentPanel == null ){
			return;
		}
		// The panel is positioned from the control's stored top position, not from its current
		// one, so repeated calls do not keep shifting it.
		Vector3 panelDefaultPos = ctrl.TopPos;
		
		WLUITools.DestroyAllChild( grid.gameObject, false);
		grid.Reposition();
		if ( m_itemGachaMan == null ){
			return;
		}
		if ( m_prefabCollectionElement == null ){
			return;
		}
		ItemGachaDataSet itemGachaDataSet = m_itemGachaMan.getItemGachaDataSet( m_type );
		if ( itemGachaDataSet == null ){
			return;
		}
		if ( itemGachaDataSet.m_lineupItemList == null ){
			return;
		}
		int	index = 1;
		
		// Only NORMAL and STAR_REL prizes are shown; COMPLETE and other types are left out.
		List<ItemGachaDataSet.PrizeData>	starPrizeList	= new List<ItemGachaDataSet.PrizeData>();
		List<ItemGachaDataSet.PrizeData>	prizeList		= new List<ItemGachaDataSet.PrizeData>();
		for ( int prizeIdx = 0 ; prizeIdx < itemGachaDataSet.m_lineupItemList.Length ; prizeIdx++ ){
			ItemGachaDataSet.PrizeData prizeData = itemGachaDataSet.m_lineupItemList[ prizeIdx ];
			if ( prizeData.m_type == ItemGachaDataSet.PrizeItemType.NORMAL ){
				prizeList.Add( prizeData );
			}
			else if ( prizeData.m_type == ItemGachaDataSet.PrizeItemType.STAR_REL ){
				starPrizeList.Add( prizeData );
			}
		}
		
		// アイテム数から表示の調整を行う
		int	totalNum		 = prizeList.Count + starPrizeList.Count;
		int	defaultColumnNum = 5;
		int columnNum	= defaultColumnNum;			// default
		int rowNum		= 1;
		if ( totalNum > 0 ){
			// Columns are the clip width divided by the cell width, at least 1. For example, width
			// 500 with cells of 100 gives 5 columns; 12 items then give (12+4)/5 = 3 rows and a
			// height of 300.
			columnNum	= (int)( parentPanel.baseClipRegion.z / cellWidth );
			if ( columnNum <= 0 ){
				columnNum = 1;
			}
			rowNum		= ( totalNum + columnNum - 1 ) / columnNum;
			if ( rowNum <= 0 ){
				rowNum = 1;
			}
			// パネルスクロールビューの表示サイズを調整する
			int	height	=	(int)(cellHeight * rowNum);
			// Only the clip height changes; x, y and width are kept.
			parentPanel.baseClipRegion = new Vector4( parentPanel.baseClipRegion.x , parentPanel.baseClipRegion.y , parentPanel.baseClipRegion.z , (float)height );
			// パネルスクロールビューの表示位置を整える
			Vector3 panelPos = new Vector3( panelDefaultPos.x , panelDefaultPos.y - height / 2 , 0 );
			parentPanel.transform.localPosition	= panelPos;
			// テーブルの表示位置を整える
			Vector3 tablePos = new Vector3( topPos.x , (int)( height / 2 ) - cellHeight / 2 , 0 );
			grid.transform.localPosition	= tablePos;
		}
		
		int	x = 0;
		int y = 0;
		// 通常アイテム
		for ( int prizeIdx = 0 ; prizeIdx < prizeList.Count ; prizeIdx++ ){
			ItemGachaDataSet.PrizeData prizeData = prizeList[ prizeIdx ];
			// index starts at 1, so with 5 columns the first four items fill columns 1 to 4 of row
			// 0, and the fifth (index 5) goes to column 0 of row 1.
			x = (int)( ( index % columnNum ) * cellWidth + ( cellWidth / 2 ) );
			y = -( int )( ( index / columnNum ) * cellHeight );
			AddCollectionElement( index , grid.gameObject , prizeData , itemGachaDataSet.m_userData.isCollected( prizeData.m_gachaItemId ) , x , y , false );
			index++;
		}

		// ボーナスアイテム
		for ( int prizeIdx = 0 ; prizeIdx < starPrizeList.Count ; prizeIdx++ ){
			ItemGachaDataSet.PrizeData prizeData = starPrizeList[ prizeIdx ];
			x = (int)( ( index % columnNum ) * cellWidth + ( cellWidth / 2 ) );
			y = -( int )( ( index / columnNum ) * cellHeight );
			AddCollectionElement( index , grid.gameObject , prizeData , itemGachaDataSet.m_userData.isCollected( prizeData.m_gachaItemId ) , x , y , true );
			index++;
		}
		
		grid.Reposition();
	}

	// セットアップ
	private	void Setup(){
		// Marks the screen as set up only when a manager exists and the mode has left LOADING;
		// otherwise Update tries again next frame.
		if ( m_itemGachaMan == null ){
			return;
		}
		if ( m_mode == Mode.LOADING){
			return;
		}
		belmelin.Utilwl3d.log( 2 , "DressUpGachaContorl.Setup!: Mode=" + m_mode );
		m_setuped = true;
	}

	public void OnReload()
	{
		// Reloads the view model only while the top view is showing.
		if ( m_mode == Mode.TOP ){
			if ( m_itemGachaMan != null ){
				m_itemGachaMan.reloadViewModel();
			}
		}
	}

	public void OnEventSimpleReturn()
	{
		if (m_onEventReturn != null)
		{
			m_onEventReturn();
		}
	}
	
	/// <summary>
	/// 破棄イベント
	/// </summary>
	public void OnEventSimpleDestroy()
	{
		if (m_onEventDestroy != null)
		{
			m_onEventDestroy();
		}
	}

	public void OnEventSimpleDestroyReturn()
	{
		if (m_onEventReturn != null) {
			m_onEventReturn ();
		}
	}

	public void OnSetupGachaType( GameObject gmobj )
	{
		// Sends the current gacha type to gmobj by message. Missing receivers are allowed.
		gmobj.SendMessage( "OnSetGachaType" , m_type , SendMessageOptions.DontRequireReceiver );
	}

	public void OnSetupWindowTitleLabel( GachaTitleBGContorl ttl )
	{
		// This default label stays for types other than the three listed.
		wrap.String	label = new wrap.String( "ガチャ" );
		switch( m_type ){
		case ItemGachaManager.GachaType.DRESSUP:
			label = util.Util.getGameMessage( 2298 );		// 着せ替えガチャ
			break;
		case ItemGachaManager.GachaType.SPECIAL:
			label = util.Util.getGameMessage( 2299 );		// スペシャルガチャ
			break;
		case ItemGachaManager.GachaType.LOTTERY:
			label = util.Util.getGameMessage( 2300 );		// くじ
			if ( m_itemGachaMan != null ){
				ItemGachaDataSet itemGachaDataSet = m_itemGachaMan.getItemGachaDataSet( m_type );
				// Lottery labels switch to the rare lottery message when the data set is a rare
				// lottery.
				if ( itemGachaDataSet.isRareLottery() ){
					label = util.Util.getGameMessage( 2301 );		// レアくじ
				}
			}
			break;
		}
		
		ttl.SetLabel( label.ToString() );
	}

	public void OnSetupGachaPlayButtonPlayMode( GachaPlayButton plyBtn )
	{
		// Play buttons show the mode of the last successful start, or the mode set when the gacha
		// was switched.
		plyBtn.SetPlayMode( m_lastPlayMode );
	}

	/// <summary>
	/// Opens the gacha's detail page URL; a missing data set, an empty URL or a missing game data
	/// set does nothing.
	/// </summary>
	public void OnSiteDetail()
	{
		if ( m_itemGachaMan == null ){
			return;
		}
		ItemGachaDataSet itemGachaDataSet = m_itemGachaMan.getItemGachaDataSet( m_type );
		if ( itemGachaDataSet == null ){
			return;
		}
		string url = itemGachaDataSet.m_siteDetailPageUrl;
		if ( url.Length == 0 ){
			return;
		}
		if ( m_iGDS == null ){
			return;
		}
		m_iGDS.openWebString(new wrap.String (url), 1000020);
	}

	private void openWebPointSite()
	{
		if ( m_iGDS != null ){
			// Both the purchase dialog and OnPointGet reach the point page through this index.
			m_iGDS.openWebIndex( 23 );
		}
	}

	public void OnPointGet()
	{
		// Logs the press before opening the point page.
		m_iGDS.m_userActionLog.addUserActionLog( misaRex.UserActionLog.ActionType.ITEM_GACHA , 9 , 0 , 0 , new wrap.String( string.Empty ) );
		openWebPointSite();
	}

	/// <summary>
	/// Called every frame from Update. It advances the mode from the manager's state for m_type,
	/// opens the error dialog on failures, and drops back to LOADING when a new load is waiting.
	/// </summary>
	private void AdjustState()
	{
		if ( m_itemGachaMan == null ){
			return;
		}
		if ( m_mode == Mode.LOADING ){
			// ガチャトップの読み込みが済んでいるかどうか
			if ( m_itemGachaMan.getLoadState( m_type ) == ItemGachaManager.LoadState.LOADED ){
				ChangeMode( Mode.TOP );
			}
			else if ( m_itemGachaMan.getLoadState( m_type ) == ItemGachaManager.LoadState.ERROR ){
				// エラーなので現在の表示を閉じる
				wrap.String	message = util.Util.getGameMessage( 2338 );		// 情報の取得に失敗したので閉じます。
				// A load failure ends the screen after the dialog; m_errorFinishedNextMode becomes
				// END.
				OpenErrorDialog( message.ToString() , Mode.END );
			}
			else if ( m_itemGachaMan.getLoadState( m_type ) == ItemGachaManager.LoadState.MAINTENANCE ){
				// メンテナンス中
				wrap.String	message = util.Util.getGameMessage( 2339 );		// ただいまメンテナンス中なので閉じます。
				OpenErrorDialog( message.ToString() , Mode.END );
			}
		}
		else if ( m_mode == Mode.PLAY_REQUEST_WAIT ){
			if ( m_itemGachaMan.getPlayState( m_type ) == ItemGachaManager.PlayState.RESULT ){
				// 結果を受けとった
				if ( m_playResultView != null ){
					// The result view's return target is set to the top view, so leaving the
					// result goes back to the top.
					WLSimpleReturn wlSimpleReturn = m_playResultView.GetComponent<WLSimpleReturn>();
					if ( (wlSimpleReturn != null) && (m_topView != null) ){
						wlSimpleReturn.m_returnEnableObj = m_topView;
					}
				}
				ChangeMode( Mode.PLAY_RESULT_PRODUCTION );
			}
			else if ( m_itemGachaMan.getPlayState( m_type ) == ItemGachaManager.PlayState.RESULT_WAITING ){
				// 結果待ち
			}
			else if ( m_itemGachaMan.getPlayState( m_type ) == ItemGachaManager.PlayState.REQUESTING ){
				// リクエスト中
			}
			else if ( m_itemGachaMan.getPlayState( m_type ) == ItemGachaManager.PlayState.ERROR ){
				// エラーメッセージボックスを開き、エラーコードをもとにしたメッセージを表示する
				string message = getPlayErrorMessageFromResultCode( m_itemGachaMan.getLastResultCode( m_type ) );
				OpenErrorDialog( message , Mode.TOP );
				// チュートリアルガチャ終了エラーの永続化
				sendTutorialGachaError();
			}
			else if ( m_itemGachaMan.getPlayState( m_type ) == ItemGachaManager.PlayState.MAINTENANCE ){
				// エラーメッセージボックスを開く
				wrap.String	message = util.Util.getGameMessage( 2339 );		// ただいまメンテナンス中なので閉じます。
				OpenErrorDialog( message.ToString() , Mode.END );
				// チュートリアルガチャ終了エラーの永続化
				sendTutorialGachaError();
			}
			else{
				// ガチャトップに戻る
				ChangeMode( Mode.TOP );
			}
		}
		else if ( m_mode == Mode.PLAY_RESULT_PRODUCTION ){
		}
		else if ( m_mode == Mode.BONUS_REQUEST_WAIT ){
			if ( m_itemGachaMan.getBonusState( m_type ) == ItemGachaManager.BonusState.RESULT ){
				// 結果を受けとった
				if ( m_bonusResultView != null ){
					// The bonus result view also returns to the top view.
					WLSimpleReturn wlSimpleReturn = m_bonusResultView.GetComponent<WLSimpleReturn>();
					if ( (wlSimpleReturn != null) && (m_topView != null) ){
						wlSimpleReturn.m_returnEnableObj = m_topView;
					}
				}
				ChangeMode( Mode.BONUS_RESULT );
			}
			else if ( m_itemGachaMan.getBonusState( m_type ) == ItemGachaManager.BonusState.RESULT_WAITING ){
				// 結果待ち
			}
			else if ( m_itemGachaMan.getBonusState( m_type ) == ItemGachaManager.BonusState.REQUESTING ){
				// リクエスト中
			}
			else if ( m_itemGachaMan.getBonusState( m_type ) == ItemGachaManager.BonusState.ERROR ){
				// エラーメッセージボックスを開き、エラーコードをもとにしたメッセージを表示する
				string message = getBonusGetItemErrorMessageFromResultCode( m_itemGachaMan.getLastResultCode( m_type ) );
				// Bonus errors use their own message table and also reload the top after the
				// dialog.
				OpenErrorDialog( message , Mode.TOP );
			}
			else if ( m_itemGachaMan.getBonusState( m_type ) == ItemGachaManager.BonusState.MAINTENANCE ){
				// エラーメッセージボックスを開く
				wrap.String	message = util.Util.getGameMessage( 2339 );		// ただいまメンテナンス中なので閉じます。
				OpenErrorDialog( message.ToString() , Mode.END );
			}
			else{
				// ガチャトップに戻る
				ChangeMode( Mode.TOP );
			}
		}
		else{
			// 次回ガチャの読み込み開始
			if ( m_itemGachaMan.getLoadState( m_type ) == ItemGachaManager.LoadState.LOAD_WAITING ){
				ChangeMode( Mode.LOADING );
			}
		}
	}
	
	private void OpenErrorDialog( string message , Mode errorFinishedNextMode )
	{
		// Switching to ERROR first hides every other view. The next mode is stored for the close
		// callback.
		ChangeMode( Mode.ERROR );
		m_errorFinishedNextMode	= errorFinishedNextMode;
		
		GameObject	goDialog = WLUITools.OpenDialog( gameObject, m_prefabErrorMsgBox , 100 , this , "OnConfirmResult_ErrorDialog");
		WLDialogResult result = goDialog.GetComponent<WLDialogResult>();
		result.SetMessage( message );
		// The error dialog has a single button, labeled with message 20.
		string cancelText = util.Util.getGameMessage( 20 ).ToString();
		result.SetButtonLabel( 0 , cancelText );
		WLUITools.SetDimmerColor( goDialog );
		WLUITools.AddOpenDialogScaleTween( goDialog );
	}

	private void OnConfirmResult_ErrorDialog( GameObject dlg )
	{
		// The dialog's answer is read but does not change the outcome. Every close clears the
		// manager's error status and then follows m_errorFinishedNextMode.
		WLDialogResult.ResultCode	answer = dlg.GetComponent<WLDialogResult>().Result;
		if ( m_itemGachaMan != null ){
			m_itemGachaMan.clearErrorStatus( m_type );
		}
		// EXIT tears the screen down through m_simpleDestroy when it is assigned; otherwise the
		// screen stays in ERROR.
		if ( m_errorFinishedNextMode == Mode.EXIT ){
			if ( m_simpleDestroy != null ){
				m_simpleDestroy.OnSimpleDestroy();
			}else{
				ChangeMode( Mode.ERROR );
			}
		}
		else if ( m_errorFinishedNextMode == Mode.END ){
			// END tears the screen down only during a tutorial; outside a tutorial the screen
			// stays in the ERROR view.
			if ( m_tutorialMode != TutorialMode.NONE ){
				if ( m_simpleDestroy != null ){
					m_simpleDestroy.OnSimpleDestroy();
				}else{
					ChangeMode( Mode.ERROR );
				}
			}else{
				ChangeMode( Mode.ERROR );
			}
		}
		else if ( m_errorFinishedNextMode == Mode.TOP ){
			// TOP restarts the current gacha's load through Reload rather than switching views
			// directly.
			Reload();
		}
		else{
			ChangeMode( m_errorFinishedNextMode );
		}
	}
	
	string getPlayErrorMessageFromResultCode( int resultCode )
	{
		// Starts from a default message and replaces it for the listed result codes. Any code not
		// listed keeps the default, and <CODE> is always replaced with the number; for example,
		// code 7 puts 7 into the text.
		wrap.String	returnMessage = util.Util.getGameMessage( 2340 );
		
		switch( (ItemGachaManager.GachaPlayResult)resultCode ){
		case ItemGachaManager.GachaPlayResult.ERROR_BOSS:
			returnMessage = util.Util.getGameMessage( 2341 );
			break;
		case ItemGachaManager.GachaPlayResult.ERROR_AREAWARP:
			returnMessage = util.Util.getGameMessage( 2342 );
			break;
		case ItemGachaManager.GachaPlayResult.ERROR_DEAD:
			returnMessage = util.Util.getGameMessage( 2343 );
			break;
		case ItemGachaManager.GachaPlayResult.ERROR_POINT:
			returnMessage = util.Util.getGameMessage( 2344 );
			break;
		case ItemGachaManager.GachaPlayResult.ERROR_TICKET:
			returnMessage = util.Util.getGameMessage( 2345 );
			break;
		case ItemGachaManager.GachaPlayResult.ERROR_PLAYED:
			returnMessage = util.Util.getGameMessage( 2346 );
			break;
		case ItemGachaManager.GachaPlayResult.ERROR_PROCESSING:
			returnMessage = util.Util.getGameMessage( 2347 );
			break;
		case ItemGachaManager.GachaPlayResult.ERROR_ENDED:
			returnMessage = util.Util.getGameMessage( 2348 );
			break;
		}
		returnMessage = belmelin.Utilwl3d.replaceString( returnMessage , "<CODE>" , string.Empty + resultCode );
		
		return returnMessage.ToString();
	}
	
	string getBonusGetItemErrorMessageFromResultCode( int resultCode )
	{
		// Same scheme as the play error messages with a separate message range. ERROR_STAR is
		// listed here instead of the point and ticket errors.
		wrap.String	returnMessage = util.Util.getGameMessage( 2349 );
		
		switch( (ItemGachaManager.GachaPlayResult)resultCode ){
		case ItemGachaManager.GachaPlayResult.ERROR_BOSS:
			returnMessage = util.Util.getGameMessage( 2350 );
			break;
		case ItemGachaManager.GachaPlayResult.ERROR_AREAWARP:
			returnMessage = util.Util.getGameMessage( 2351 );
			break;
		case ItemGachaManager.GachaPlayResult.ERROR_DEAD:
			returnMessage = util.Util.getGameMessage( 2352 );
			break;
		case ItemGachaManager.GachaPlayResult.ERROR_STAR:
			returnMessage = util.Util.getGameMessage( 2353 );
			break;
		case ItemGachaManager.GachaPlayResult.ERROR_PLAYED:
			returnMessage = util.Util.getGameMessage( 2354 );
			break;
		case ItemGachaManager.GachaPlayResult.ERROR_PROCESSING:
			returnMessage = util.Util.getGameMessage( 2355 );
			break;
		case ItemGachaManager.GachaPlayResult.ERROR_ENDED:
			returnMessage = util.Util.getGameMessage( 2356 );
			break;
		}
		returnMessage = belmelin.Utilwl3d.replaceString( returnMessage , "<CODE>" , string.Empty + resultCode );
		
		return returnMessage.ToString();
	}
	// 着せ替えガチャへ
	private void ChangeDressUpGacha( int nGachaId )
	{
		// A positive id becomes its decimal string; 0 or less becomes an empty id.
		string	gachaId = string.Empty;
		if ( nGachaId > 0 ){
			gachaId = string.Empty + nGachaId;
		}
		
		// The load starts before m_type changes. The top view is hidden and the mode set to
		// LOADING, so AdjustState waits for this load.
		m_itemGachaMan.loadStart( ItemGachaManager.GachaType.DRESSUP , gachaId , true , m_useDebug );
		m_type	= ItemGachaManager.GachaType.DRESSUP;
		// Switching gacha always resets the play buttons to single play.
		m_lastPlayMode = ItemGachaManager.PlayMode.ONE;	// ガチャを切り替えたら「１ガチャる」に戻す
		SetViewActive( m_topView , false );
		ChangeMode( Mode.LOADING );
	}

	private void ChangeSpecialGacha( int nGachaId )
	{
		string	gachaId = string.Empty;
		if ( nGachaId > 0 ){
			gachaId = string.Empty + nGachaId;
		}
		
		// Same sequence as ChangeDressUpGacha, but for the special gacha type.
		m_itemGachaMan.loadStart( ItemGachaManager.GachaType.SPECIAL , gachaId , true , m_useDebug );
		m_type	= ItemGachaManager.GachaType.SPECIAL;
		m_lastPlayMode = ItemGachaManager.PlayMode.ONE;	// ガチャを切り替えたら「１ガチャる」に戻す
		SetViewActive( m_topView , false );
		ChangeMode( Mode.LOADING );
	}
	
	private void ChangeLotteryGacha( int nGachaId )
	{
		string	gachaId;
		// Any positive id loads the "free_ticket_1" lottery, and 0 or less loads "free_ticket_0".
		if ( nGachaId > 0 ){
			gachaId = "free_ticket_1";
		}
		else{
			gachaId = "free_ticket_0";
		}
		
		m_itemGachaMan.loadStart( ItemGachaManager.GachaType.LOTTERY , gachaId , true , m_useDebug );
		m_type	= ItemGachaManager.GachaType.LOTTERY;
		// Lottery switches reset the play buttons to LOTTERY rather than ONE.
		m_lastPlayMode = ItemGachaManager.PlayMode.LOTTERY;	// ガチャを切り替えたら「くじる」に戻す
		SetViewActive( m_topView , false );
		ChangeMode( Mode.LOADING );
	}
	
	public void OnClick_NewDressUpGacha()
	{
		belmelin.Utilwl3d.log( 2 , "OnClick_NewDressUpGacha" );
		// Each menu handler logs its own action code before switching; this one starts the
		// dress-up gacha with id 0.
		m_iGDS.m_userActionLog.addUserActionLog(misaRex.UserActionLog.ActionType.ITEM_GACHA , 1 , 0 , 0 , new wrap.String( string.Empty ) );
		ChangeDressUpGacha(0);
	}
	public void OnClick_GachaList()
	{
		belmelin.Utilwl3d.log( 2 , "OnClick_GachaList" );
		// Opens the other-gacha list over whatever view is showing.
		m_iGDS.m_userActionLog.addUserActionLog(misaRex.UserActionLog.ActionType.ITEM_GACHA , 2 , 0 , 0 , new wrap.String( string.Empty ) );
		OnOpenOtherGachaList();
	}
	public void OnClick_SpecialGacha()
	{
		belmelin.Utilwl3d.log( 2 , "OnClick_SpecialGacha" );
		m_iGDS.m_userActionLog.addUserActionLog(misaRex.UserActionLog.ActionType.ITEM_GACHA , 3 , 0 , 0 , new wrap.String( string.Empty ) );
		// Switches to special gacha with id 0, which becomes an empty id.
		ChangeSpecialGacha( 0 );
	}
	public void OnClick_LotteryGacha()
	{
		belmelin.Utilwl3d.log( 2 , "OnClick_LotteryGacha" );
		m_iGDS.m_userActionLog.addUserActionLog(misaRex.UserActionLog.ActionType.ITEM_GACHA , 5 , 0 , 0 , new wrap.String( string.Empty ) );
		// Normal lottery is requested with 0 and rare lottery, below, with 1.
		ChangeLotteryGacha( 0 );
	}
	public void OnClick_RareLotteryGacha()
	{
		belmelin.Utilwl3d.log( 2 , "OnClick_RareLotteryGacha" );
		m_iGDS.m_userActionLog.addUserActionLog(misaRex.UserActionLog.ActionType.ITEM_GACHA , 4 , 0 , 0 , new wrap.String( string.Empty ) );
		ChangeLotteryGacha( 1 );
	}
	/// <summary>
	/// エレメンタルメダル交換所へ
	/// </summary>
	public void OnClick_EleMedalExchange()
	{
		belmelin.Utilwl3d.log( 2 , "OnClick_EleMedalExchange" );
		// Without the game data set, the press is ignored and nothing is logged.
		if ( m_iGDS == null ){
			return;
		}
		m_iGDS.m_userActionLog.addUserActionLog(misaRex.UserActionLog.ActionType.ITEM_GACHA , 8 , 0 , 0 , new wrap.String( string.Empty ) );
		// Logs the press and opens the web page with index 44.
		m_iGDS.openWebIndex( 44 );
	}
	/// <summary>
	/// エレないSHOPへ
	/// </summary>
	public void OnClick_EleNaiShop()
	{
		belmelin.Utilwl3d.log( 2 , "OnClick_EleNaiShop" );
		if ( m_iGDS == null ){
			return;
		}
		m_iGDS.m_userActionLog.addUserActionLog(misaRex.UserActionLog.ActionType.ITEM_GACHA , 7 , 0 , 0 , new wrap.String( string.Empty ) );
		// Logs the press and opens the web page with index 0.
		m_iGDS.openWebIndex( 0 );
	}
	/// <summary>
	/// SPECIALSHOPへ
	/// </summary>
	public void OnClick_SpecialShop()
	{
		belmelin.Utilwl3d.log( 2 , "OnClick_SpecialShop" );
		if ( m_iGDS == null ){
			return;
		}
		m_iGDS.m_userActionLog.addUserActionLog(misaRex.UserActionLog.ActionType.ITEM_GACHA , 6 , 0 , 0 , new wrap.String( string.Empty ) );
		// 特別SHOPに切り替え
		m_iGDS.openPayItemVendorWindow( true );
	}

	// Webシート表示の復帰イベント
	public void ResumeOpenWeb()
	{
		belmelin.Utilwl3d.log( 2 , "ResumeOpenWeb" );
		// Returning from a web page reloads the current gacha.
		Reload();
	}
	// ガチャページをもう一度読み込む
	private void Reload(){
		// Reloads the gacha that is showing by calling the matching Change method with its current
		// id. A dress-up or special id that fails to parse becomes 0 and is sent as an empty id.
		if ( m_itemGachaMan == null ){
			return;
		}
		ItemGachaDataSet itemGachaDataSet = m_itemGachaMan.getItemGachaDataSet( m_type );
		if ( itemGachaDataSet == null ){
			return;
		}

		switch( m_type ){
		case ItemGachaManager.GachaType.DRESSUP:
			int dressUpGachaId = 0;
			try{
				dressUpGachaId = int.Parse( itemGachaDataSet.m_gachaId );
			}
			catch( System.Exception ){
			}
			ChangeDressUpGacha( dressUpGachaId );
			break;
		case ItemGachaManager.GachaType.SPECIAL:
			int specialGachaId = 0;
			try{
				specialGachaId = int.Parse( itemGachaDataSet.m_gachaId );
			}
			catch( System.Exception ){
			}
			ChangeSpecialGacha( specialGachaId );
			break;
		case ItemGachaManager.GachaType.LOTTERY:
			int lotteryGachaId = 0;
			// A rare lottery reloads as 1 and a normal one as 0, matching ChangeLotteryGacha.
			if ( itemGachaDataSet.isRareLottery() ){
				lotteryGachaId	= 1;
			}
			ChangeLotteryGacha( lotteryGachaId );
			break;
		}
	}

	/// <summary>
	/// チュートリアルモードの開始時に設定する
	/// </summary>
	public void InitTutorialMode( bool tutorial ){
		// true starts the tutorial at START, and false clears it to NONE. The menus do not change
		// until GachaMenuEnable and GachaCloseBtnEnable run again.
		if ( tutorial ){
			m_tutorialMode		= TutorialMode.START;
		}
		else{
			m_tutorialMode		= TutorialMode.NONE;
		}
	}
	public TutorialMode GetTutorialMode()
	{
		return m_tutorialMode;
	}
	public void SetTutorialMode( TutorialMode tutorialMode )
	{
		// Sets the stage without refreshing the menu or button enable states.
		m_tutorialMode	= tutorialMode;
	}
	// チュートリアル終了時に行う
	private void OnFinishedGachaTutorial()
	{
		// Re-applies the enable rules, which re-enable menus and close buttons only if
		// m_tutorialMode was set to NONE first.
		GachaMenuEnable();
		GachaCloseBtnEnable();
	}
	// メニュー切替ナビゲーターの表示切替
	public void OnMenuNaviCloseBtn(bool enable)
	{
		// Both navigator close buttons are shown or hidden together.
		WLUITools.SetObjActive(m_menuNaviCloseBtnH , enable);
		WLUITools.SetObjActive(m_menuNaviCloseBtnV , enable);
	}
	// チュートリアル終了時のキャンセル時に行う
	public void OnCancelGachaTutorial()
	{
		// Outside a tutorial, or at stage MEEAGSE3, nothing happens. At any other stage, an error
		// dialog opens whose close tears the screen down through the EXIT path.
		if ( m_tutorialMode == TutorialMode.NONE ){
			return;
		}
		// 強制終了時はスキップ処理に行く
		if ( m_tutorialMode == TutorialMode.MEEAGSE3 ){
			return;
		}
		wrap.String	message = util.Util.getGameMessage( 2373 );		// チュートリアルを完了してください。
		OpenErrorDialog( message.ToString() , Mode.EXIT );
	}

	public void SetEnableOpenTweenScale( bool enable )
	{
		// Only a request to disable acts: it stops the tween and resets the target's scale to one.
		// Passing true does nothing.
		if ( (m_openTweenScale != null) && (enable == false) ){
			m_openTweenScale.enabled					= enable;
			m_openTweenScale.gameObject.transform.localScale	= Vector3.one;
		}
	}

	// ガチャポイント表示の更新
	public void UpdateGachaPoint()
	{
		// プレイボタンの更新
		GachaPlayButton[] plyBtnList = gameObject.GetComponentsInChildren<GachaPlayButton>();
		foreach ( GachaPlayButton plyBtn  in plyBtnList ){
			plyBtn.UpdateGachaPoint();
		}
		
		// 表示中のビューの更新
		GameObject currentView = getCurrentView();
		if ( currentView != null ){
			// Only the view that getCurrentView finds receives the new gacha-point text, and only
			// if it has a DressUpGachaBaseControl.
			DressUpGachaBaseControl baseCtrl = currentView.GetComponentInChildren<DressUpGachaBaseControl>();
			if ( baseCtrl != null ){
				string gachaPointText = makeGachaPointText();
				baseCtrl.UpdateGachaPoint( gachaPointText );
			}
		}
	}
}
