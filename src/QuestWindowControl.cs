/*
 * Controls the quest menu window. Each frame Update reads the shared game data set and hides the
 * window while another quest or book layer is open, the mode is not START, or a story quest is
 * reloading. It also switches the back and recruit buttons and counts down the tutorial message.
 * loadPrefab creates the dialog and the footer once, and release destroys them. Clicks are
 * forwarded to the assigned listener or the adventure note window.
 */
using UnityEngine;
using wlCSharp;
using belmelin;
using misaRex;
using eqEngine3D;
using misaRex.network;
using misaRex.chara;
using misaRex.quest;
using misaRex.utility;
using util;
using misaRex.quest.event_msg;
using misaRex.quest.book;
using misaRex.quest.script;
using misaRex.quest.reward;

public class QuestWindowControl : MonoBehaviour, CAdventureNoteWindow.QuestClickListener
{
	[SerializeField]
	private VrQuestItemControl	m_vrQuestItemControl;
	
	[SerializeField]
	private GameObject		m_windowObj;
	
	[SerializeField]
	private GameObject		m_viewListObj;

	[SerializeField]
	private GameObject		m_loadAnimObj;

	[SerializeField]
	private UILabel			m_tutorialInfoLabel;

	[SerializeField]
	private GameObject			m_navigationObj;
	
	[SerializeField]
	private UILabel			m_navigationLabel;
	
	[SerializeField]
	private TweenPosition	m_navigationTweenPos;

	[SerializeField]
	private GameObject      m_dialogPrefab;

	[SerializeField]
	private GameObject		m_btnBack;
	
	[SerializeField]
	private GameObject		m_btnRecruitList;
	
	[SerializeField]
	private GameObject		m_btnRecruitListLarge;
	
	[SerializeField]
	private WindowAnimation	m_windowAnimation;

	[SerializeField]
	private GameObject		m_footerPrefab;

	private CAdventureNoteWindow.QuestClickListener	m_listener;

	private GameObject			m_dialogObj;
	private DialogWindow		m_dialogWindow;

	private GameObject			m_footerObj;	
	private QuestFooterControl	m_questFooterControl;	
	
	private float				m_tutorialTimer;

	void Awake()
	{
		// The setters run their side effects here: the tutorial label's parent is hidden and the
		// navigation object is turned off.
		tutorialInfoLabel = null;
		enableNavigation = false;
	}
	
	// Update is called once per frame
	void Update () {

		GameDataSet gds = (GameDataSet)InstanceManager.getInstance().getInstance( INSTANCEID.GAMEDATASET );
		if( gds == null ){
			return;
		}

		//クエスト開始演出時には非表示
		if( gds.m_QuestWindow.isOpenLayer() ||
			gds.m_BookWindow.isOpenLayer() ||
			gds.m_adventureNoteWindow.getQuestWindowMode() != QuestWindowMode.START ||
			(gds.m_adventureNoteWindow.isStoryQuestMode() && gds.m_adventureNoteWindow.isReload()) )
		{
			if( m_windowObj.activeSelf ){
				m_windowObj.SetActive( false );
			}
		}
		else{
			if( m_windowObj.activeSelf == false ){
				m_windowObj.SetActive( true );
			}
		}
	
		// SetShowPartyRecruitButton below sets the same button again later in this frame, so its
		// choice is the one that stands.
		if(! (gds.isEnablePartyRecruit() && gds.isPartyOperation()) )
		{
			WLUITools.SetObjActive( m_btnRecruitList, false );
		}else{
			WLUITools.SetObjActive( m_btnRecruitList, true );
		}
		
		//戻るボタンと募集のボタンの表示切り替え
		if(gds.m_adventureNoteWindow.isShowBackButton())
		{
			//戻る
			WLUITools.SetObjActive( m_btnBack, true );
			//募集切り替え
			SetShowPartyRecruitButton( true );
		}else
		{
			//戻る
			WLUITools.SetObjActive( m_btnBack, false );
			//募集切り替え
			SetShowPartyRecruitButton( false );
		}

		if( m_tutorialTimer > 0 )
		{
			m_tutorialTimer -= Time.deltaTime;
			// The label clears once the 2-second timer set by tutorialInfoLabel runs out. A timer
			// of 0 means no countdown.
			if( 0 >= m_tutorialTimer )
			{
				tutorialInfoLabel = null;
			}
		}
	}

	private void SetShowPartyRecruitButton( bool showBackButton )
	{
		GameDataSet gds = (GameDataSet)InstanceManager.getInstance().getInstance( INSTANCEID.GAMEDATASET );
		
		//パッチ受け取り済みかチェック
		if( !(gds.isEnablePartyRecruit() && gds.isPartyOperation()) || gds.isMenuLimit( 1048576 ))
		{
			//募集リスト非表示
			WLUITools.SetObjActive( m_btnRecruitList, false );
			
			//募集リスト非表示
			WLUITools.SetObjActive( m_btnRecruitListLarge, false );
		}else if( showBackButton )
		{
			//募集リストを戻るボタンの横に表示
			WLUITools.SetObjActive( m_btnRecruitList, true );
			
			//募集リスト非表示
			WLUITools.SetObjActive( m_btnRecruitListLarge, false );
		}else
		{
			//募集リスト非表示
			WLUITools.SetObjActive( m_btnRecruitList, false );
			
			//募集リストを大きく表示
			WLUITools.SetObjActive( m_btnRecruitListLarge, true );
		}
	}

	/// <summary>
	/// 終了処理
	/// </summary>
	public void release()
	{
		// Destroyed objects are nulled so a later loadPrefab creates them again.
		m_vrQuestItemControl.release();
		
		if( m_dialogObj != null ){
			GameObject.Destroy( m_dialogObj );
			m_dialogObj = null;
		}

		if( m_footerObj != null ){
			GameObject.Destroy( m_footerObj );
			m_footerObj = null;
		}
	}
	
	public VrQuestItemControl questItemControl
	{
		get{ return m_vrQuestItemControl; }
	}

	public QuestFooterControl questFooterControl
	{
		get{ return m_questFooterControl; }
	}

	public WindowAnimation windowAnimation
	{
		get{ return m_windowAnimation; }
	}

	public string tutorialInfoLabel
	{
		set {
			// A null or empty string hides the label and stops the timer. Any other text is shown
			// for 2 seconds.
			if( value == null || value.Length == 0 ){
				m_tutorialInfoLabel.transform.parent.gameObject.SetActive(false);
				m_tutorialTimer = 0;
			}else{
				m_tutorialInfoLabel.transform.parent.gameObject.SetActive(true);
				m_tutorialInfoLabel.text = value;
				m_tutorialTimer = 2;
			}
		}
	}
	
	//ナビゲーション
	public bool enableNavigation
	{
		set {
			m_navigationObj.SetActive(value);
			// The tween always spans 10 units on y. It starts at x 0 for quest navigation and at x
			// -170 otherwise.
			if( value ) {
				GameDataSet gds = (GameDataSet)InstanceManager.getInstance().getInstance( INSTANCEID.GAMEDATASET );
				if( gds.m_adventureNoteWindow.m_navigationType == CAdventureNoteWindow.NavigationType.QUEST ){
					m_navigationTweenPos.from = new Vector3( 0, 0, 0 );
					m_navigationTweenPos.to = new Vector3( 0, 10, 0 );
				}else{
					m_navigationTweenPos.from = new Vector3( -170, 0, 0 );
					m_navigationTweenPos.to = new Vector3( -170, 10, 0 );
				}
			}
		}
	}
	
	public string navigationLabel
	{
		set { m_navigationLabel.text = value; }
	}

	public CAdventureNoteWindow.QuestClickListener listener{
		set{ m_listener = value; }
	}

	public bool loadFlag
	{
		set {
			// The load animation and the list view are always shown in opposite states.
			m_loadAnimObj.SetActive( value );
			m_viewListObj.SetActive( !value );
		}
	}

	public void loadPrefab()
	{
		//------ ダイアログ
		if( m_dialogObj == null )
		{
			// The dialog is created only once. If it fails to load, the method returns before the
			// footer is attempted.
			m_dialogObj = WLUITools.OpenPrefab( gameObject, m_dialogPrefab, true, true, 100 );
			if( m_dialogObj == null )
			{
				Utilwl3d.log( 4, m_dialogPrefab.name + " load error!");
				return;
			}
			
			m_dialogWindow = m_dialogObj.GetComponent<DialogWindow>();
			m_dialogWindow.fonstSize = 22;
		}

		if( m_footerObj == null ){
			// The footer is attached under the "window/Footer" child. If that path is missing,
			// m_footerObj stays null and the error below is logged.
			Transform tr = gameObject.transform.FindChild("window/Footer");
			if( tr != null ){
				m_footerObj = WLUITools.OpenPrefab( tr.gameObject, m_footerPrefab, true, true, 10 );
			}
		}
		
		if( m_footerObj != null )
		{
			m_questFooterControl = m_footerObj.GetComponent<QuestFooterControl>();
		}else{
			Utilwl3d.log( 4, m_footerPrefab.name + " load error!");
			return;
		}
	}
	
	public DialogWindow dialogWindow
	{
		get{ return m_dialogWindow; }
	}

	public void OnClickWarp( int index )
	{
		// Each forwarding handler does nothing until a listener has been assigned.
		if( m_listener != null ){
			m_listener.OnClickWarp( index );
		}
	}
	
	public void OnClickMatching( int index )
	{
		if( m_listener != null ){
			m_listener.OnClickMatching( index );
		}
	}
	
	public void OnClickBack()
	{
		OnClickClose();
	}

	public void OnClickClose()
	{
		GameDataSet gds = (GameDataSet)InstanceManager.getInstance().getInstance( INSTANCEID.GAMEDATASET );
		gds.m_adventureNoteWindow.closeQuestMenu();
	}
	
	public void OnClickRecruitList()
	{
		if( m_listener != null ){
			m_listener.OnClickRecruitList();
		}
	}
}
