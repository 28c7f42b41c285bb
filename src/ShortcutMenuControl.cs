/*
 * Maintains the shortcut menu, a grid with one icon for each enabled menu id. Other code enables
 * or disables ids through updateList, which marks the list dirty. Update hides the window in
 * battle, on the world map, during menu navigation, in event control mode or while a message is
 * visible. Otherwise it rebuilds the grid when the list is dirty or the wide-view state has
 * changed, then applies dispFlag. makeList recreates ShortcutMenuIcon objects, one line of them
 * unless the wide view is open, and each icon reads quest and badge state from this control every
 * frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using misaRex;
using drawLib;

public class ShortcutMenuControl : MonoBehaviour
{

	[SerializeField]
	UIWidget m_windowWidget;

	[SerializeField]
	UIButton m_switchSprite;

	[SerializeField]
	UIGrid m_grid;

	[SerializeField]
	GameObject m_shortcutMenuIconPrefab;

	/// <summary>
	/// initialize fills both references from the InstanceManager before Update or makeList use
	/// them.
	/// </summary>
	GameDataSet m_iGDS;
	gameMainParts.StageAdapter m_stageAdapter;
	/// <summary>
	/// Set when updateList changes m_list; makeList skips its rebuild unless this flag or its
	/// forced argument is true.
	/// </summary>
	private bool m_updateFlag;
	/// <summary>
	/// Wide-view state seen at the last rebuild; Update compares it with the current state to force
	/// a rebuild when the view is toggled.
	/// </summary>
	private bool m_shortCutCtlWiedViewFlag;
	/// <summary>
	/// Enabled menu ids in display order; updateList never stores an id twice, and listSort
	/// reorders the list in place during each rebuild.
	/// </summary>
	private List<int> m_list = new List<int>();

	private string m_questInfo = string.Empty;
	private GameDataSet.QuestProgressInfoType m_questInfoType;

	/// <summary>
	/// Written by updateGachaBadge and read each frame by the id-0 icon: 0 hides the badge, 1 shows
	/// m_gachBadgeNum as a number, and other ids show m_gachBadgeSpriteName.
	/// </summary>
	private int m_gachBadgeId;
	private int m_gachBadgeNum;
	private string m_gachBadgeSpriteName = string.Empty;

	/// <summary>
	/// Awake and Start both call initialize; the lookups are skipped once filled, but the list is
	/// cleared and the grid is rebuilt each time.
	/// </summary>
	void Awake(){
		initialize();
	}

	void Start () {
		initialize();
	}

	private void initialize(){
		if(m_iGDS == null){
			m_iGDS = (GameDataSet) InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
		}
		if( m_stageAdapter == null ){
			m_stageAdapter = (gameMainParts.StageAdapter)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEMODE_GAMEMAIN_STAGEADAPTER);
		}
		m_switchSprite.gameObject.SetActive(false);

		m_list.Clear();
		m_updateFlag = false;
		makeList(true);

		rotateSetting();
	}

	void Update(){
		// While any of these modes is active the window is hidden and no rebuild happens, so list
		// changes wait until the window can show again.
		if(m_iGDS.isBattleMode()==true
			|| m_stageAdapter.isWorldMapOpened() == true
			|| m_iGDS.m_gameMenu.m_menuNavi.enable == true
			|| m_iGDS.getControlMode() == (int)GameDataSet.ControlMode.EVENTSTATE
			|| m_iGDS.m_MessageUI.getVisibleMode()==GuiMessage.MODE_VISIBLE.VISIBLE
			)
		{
			disp = false;
			return ;
		}

		// A toggle of the wide view forces a full rebuild even when the list is unchanged, because
		// the number of icons and the switch sprite depend on the view.
		if( m_shortCutCtlWiedViewFlag != m_iGDS.m_gameMenu.IsGuiShortCutCtlWiedView() ){
			makeList( true );
		}else{
			makeList( false );
		}
		// dispFlag is set from outside and only takes effect on frames that are not suppressed
		// above.
		disp = dispFlag;
	}

	public bool dispFlag{
		get; set;
	}

	private bool disp{
		set{
			this.m_windowWidget.gameObject.SetActive( value );
		}
	}

	/// <summary>
	/// Ids whose first table image is NOSUBSTANCE_START have no icon and are ignored. Adding an id
	/// that is already present, or removing one that is absent, changes nothing and leaves the
	/// dirty flag alone.
	/// </summary>
	public void updateList( int id, bool enable ){
		if( GameMenu.SHORTCUT_MENU_ICON_TBL[id][0] == GuiImageIndex.IMAGE_NO.NOSUBSTANCE_START ){
			return;
		}
		int index = m_list.IndexOf( id );
		if( index == -1 ){
			if(enable==true){
				m_list.Add(id);
				m_updateFlag = true;
			}
		}else{
			if(enable==false){
				m_list.Remove(id);
				m_updateFlag = true;
			}
		}
	}
	
	public void makeList( bool forced=false ){
		if( false == m_updateFlag && forced == false ){
			return;
		}
		m_updateFlag = false;

		// Every existing icon, including inactive ones, is detached and destroyed. Detaching first
		// keeps the old icons out of the grid's Reposition, because Destroy only takes effect at
		// the end of the frame.
		ShortcutMenuIcon[] items = m_grid.GetComponentsInChildren<ShortcutMenuIcon>( true );
		foreach(ShortcutMenuIcon i in items){
			i.gameObject.transform.parent = null;
			Destroy( i.gameObject );
		}
		// Up to four ids fit one line of four with no switch button. Five or more use lines of
		// three, show the switch button and shift the grid 70 units left.
		if( m_list.Count <= 4 ){
			this.m_grid.maxPerLine = 4;
			this.m_switchSprite.gameObject.SetActive(false);
			this.m_grid.transform.localPosition = Vector3.zero;
		}else{
			this.m_grid.maxPerLine = 3;
			this.m_switchSprite.gameObject.SetActive(true);
			this.m_grid.transform.localPosition = new Vector3( -70.0f, 0, 0 );
		}

		int maxPerLine = this.m_grid.maxPerLine;
		this.m_shortCutCtlWiedViewFlag = m_iGDS.m_gameMenu.IsGuiShortCutCtlWiedView();
		// With the wide view open, every id gets an icon and the grid lays them out maxPerLine to
		// a line; otherwise creation stops after one line. The switch shows the close sprite in
		// wide view and the end sprite otherwise.
		if( m_iGDS.m_gameMenu.IsGuiShortCutCtlWiedView() == true ){
			maxPerLine = m_list.Count;
			this.m_switchSprite.normalSprite = "MENU_ICON_ICONCLOSE";
		}else{
			this.m_switchSprite.normalSprite = "MENU_ICON_END";
		}

		// The switch state above is set even for an empty list, which leaves the grid with no
		// icons.
		if( m_list.Count == 0 ){
			return;
		}

		listSort();

		int disp = 0;

		for(int i = 0; i < this.m_list.Count;i++){
			int id = this.m_list[i];

			// Each table row holds the icon image followed by up to two name images; a missing or
			// NOSUBSTANCE_START entry gives an empty name sprite.
			string name  = GuiImage.getItemIconSpriteName( (int)GameMenu.SHORTCUT_MENU_ICON_TBL[id][0] );

			GuiImageIndex.IMAGE_NO noName1 = GuiImageIndex.IMAGE_NO.NOSUBSTANCE_START;
			if(GameMenu.SHORTCUT_MENU_ICON_TBL[id].Length >= 2 ){
				noName1 = GameMenu.SHORTCUT_MENU_ICON_TBL[id][1];
			}
			string name1 = noName1==GuiImageIndex.IMAGE_NO.NOSUBSTANCE_START ? string.Empty : GuiImage.getLanguageIconSpriteName( (int)noName1 );

			GuiImageIndex.IMAGE_NO noName2 = GuiImageIndex.IMAGE_NO.NOSUBSTANCE_START;
			if(GameMenu.SHORTCUT_MENU_ICON_TBL[id].Length >= 3 ){
				noName2 = GameMenu.SHORTCUT_MENU_ICON_TBL[id][2];
			}
			string name2 = noName2==GuiImageIndex.IMAGE_NO.NOSUBSTANCE_START ? string.Empty : GuiImage.getLanguageIconSpriteName( (int)noName2 );

			// Ids whose icon sprite name is empty are skipped and do not count toward the line
			// limit.
			if( name.Length == 0 ){
				continue;
			}

			GameObject prefab = NGUITools.AddChild(this.m_grid.gameObject, this.m_shortcutMenuIconPrefab);
			if( prefab == null ){
				continue;
			}
			
			// The new child is reparented and its transform reset so that Reposition places it
			// from a clean origin; its name is the id as text.
			prefab.transform.parent = this.m_grid.transform;
			prefab.transform.localScale = new Vector3(1,1,1);
			prefab.transform.rotation = Quaternion.identity;
			prefab.transform.position = Vector3.zero;
			prefab.transform.localPosition = new Vector3(0, 0, 0);
			prefab.name = id.ToString();
			ShortcutMenuIcon si = prefab.GetComponent<ShortcutMenuIcon>();
			si.makeIcon( id, name, name1, name2 );
			disp++;
			if( disp >= maxPerLine ){
				break;
			}
		}
		this.m_grid.Reposition();

	}

	/// <summary>
	/// Reorders m_list so ids 0, 19 and 26 fall within the first visible line. If all ids fit in
	/// one line, id 0 simply moves to the end. Otherwise the special ids that are present are
	/// pulled out, the first maxPerLine minus their count remaining ids stay in front, and 19, 26
	/// and 0 follow in that order, then the rest. Example with maxPerLine 3 and [5,0,6,19,8]:
	/// removing 0 and 19 gives count 2, temp takes [5], then 19 and 0 are added, then [6,8], giving
	/// [5,19,0,6,8].
	/// </summary>
	private void listSort(){

		if( this.m_list.Count <= this.m_grid.maxPerLine ){
			int index = this.m_list.IndexOf( 0 );
			if( index != -1 ){
				this.m_list.RemoveAt( index );
				this.m_list.Add(0);
			}
			return;
		}

		int count = 0;
		int conectIndex = this.m_list.IndexOf( 0 );
		if( conectIndex != -1 ){
			this.m_list.RemoveAt( conectIndex );
			count++;
		}

		int toyBoxIndex = this.m_list.IndexOf( 19 );
		if( toyBoxIndex != -1 ){
			this.m_list.RemoveAt( toyBoxIndex );
			count++;
		}
		
		int salesShopIndex = this.m_list.IndexOf( 26 );
		if( salesShopIndex != -1 ){
			this.m_list.RemoveAt( salesShopIndex );
			count++;
		}
		
		if( count == 0 ){
			return;
		}
		
		List<int> temp = new List<int>();

		// From makeList this path needs five or more ids and maxPerLine 3, and count is at most 3,
		// so the loop runs zero to two times and enough entries remain.
		for(int i = 0; i < this.m_grid.maxPerLine - count; i++ ){
			temp.Add( m_list[0] );
			m_list.RemoveAt(0);
		}

		if( toyBoxIndex != -1 ){
			temp.Add( 19 );
		}
		
		if( salesShopIndex != -1 ){
			temp.Add( 26 );
		}
		
		if( conectIndex != -1 ){
			temp.Add( 0 );
		}
		
		temp.AddRange( m_list );
		m_list = temp;
	}

	/// <summary>
	/// Stores quest progress text for the id-2 icon, which copies questInfo into its label every
	/// frame.
	/// </summary>
	public void updateQuestInfo( string infoList, GameDataSet.QuestProgressInfoType infoType ){
		this.m_questInfoType = infoType;
		this.m_questInfo = infoList;
	}

	public string questInfo{
		get{
			return m_questInfo;
		}
	}


	/// <summary>
	/// Badge ids 2, 3 and 4 get a sprite: the first name when the locale equals STRING_LANGUAGE[1],
	/// the second otherwise. Id 1 keeps an empty sprite name because that badge shows the number.
	/// Any other id is reset to 0, which hides the badge.
	/// </summary>
	public void updateGachaBadge( int badgeId, int badgeNum ){
		m_gachBadgeId = badgeId;
		m_gachBadgeSpriteName = string.Empty;
		m_gachBadgeNum = badgeNum;
		bool isJp = m_iGDS.m_stLocale == miveVan.PhoneInfo.STRING_LANGUAGE[1];
		switch( badgeId ){
		case 2 :
			m_gachBadgeSpriteName = ( isJp ? "FooterBadgeFreeJp" : "FooterBadgeFree" );
			break;
		case 3 :
			m_gachBadgeSpriteName = ( isJp ? "FooterBadgeFreeOneJp" : "FooterBadgeFree" );
			break;
		case 4 :
			m_gachBadgeSpriteName = ( isJp ? "FooterBadgeGachaP" : "FooterBadgeGachaP_en" );
			break;
		case 1 :
			break;
		default :
			m_gachBadgeId = 0;
			break;
		}
	}

	public int gachBadgeId{
		get{
			return m_gachBadgeId;
		}
	}

	public int gachBadgeNum{
		get{
			return m_gachBadgeNum;
		}
	}

	public string gachBadgeSpriteName{
		get{
			return m_gachBadgeSpriteName;
		}
	}



	/// <summary>
	/// After resetting the character controller event, sends the close message when the wide view
	/// is open and the open message otherwise.
	/// </summary>
	public void OnClickSwitch(){
		m_iGDS.m_gameMenu.resetCharacterControllerEvent();

		int msgId = (int)(m_iGDS.m_gameMenu.IsGuiShortCutCtlWiedView() ? GameMenu.MESSAGE_ID.MSG_SHORTCUTMENU_CLOSE : GameMenu.MESSAGE_ID.MSG_SHORTCUTMENU_OPEN);
		m_iGDS.m_gameMenu.OnClickShortcutMenu( msgId );
	}



	/// <summary>
	/// Positions the window by screen rotation. In normal rotation both horizontal anchors are
	/// relative 1 with offsets -74 and -4, a strip 70 units wide; otherwise they are relative 0
	/// with offsets -70 and -4, 66 units wide, and the vertical offsets change as well.
	/// </summary>
	public void rotateSetting(){

		if( miveVan.ResolutionSetting.RotateScreenNormal()) {
			m_windowWidget.leftAnchor.absolute = -74;
			m_windowWidget.rightAnchor.absolute = -4;
			m_windowWidget.bottomAnchor.absolute = -94;
			m_windowWidget.topAnchor.absolute = -4;
			m_windowWidget.leftAnchor.relative = 1;
			m_windowWidget.rightAnchor.relative = 1;
		}
		else {
			m_windowWidget.leftAnchor.absolute = -70;
			m_windowWidget.rightAnchor.absolute = -4;
			m_windowWidget.bottomAnchor.absolute = 20;
			m_windowWidget.topAnchor.absolute = 110;
			m_windowWidget.leftAnchor.relative = 0;
			m_windowWidget.rightAnchor.relative = 0;
		}
		m_windowWidget.UpdateAnchors();

	}	
	
}


/// <summary>
/// One icon in the shortcut grid. makeIcon sets its id and sprites, Update refreshes the content
/// for that id every frame, and OnClickIcon forwards the id to the game menu.
/// </summary>
public class ShortcutMenuIcon : MonoBehaviour
{
	/// <summary>
	/// Index 0 shows the first name image from the table row and index 1 the second.
	/// </summary>
	[SerializeField]
	UISprite[] m_nameSprite = new UISprite[ 2 ];
	[SerializeField]
	UIAtlas[] m_atlas = new UIAtlas[ 2 ];

	[SerializeField]
	UISprite m_iconSprite;

	[SerializeField]
	UILabel m_timerLabel;

	[SerializeField]
	UILabel m_infoLabel;

	[SerializeField]
	GameObject m_naviCursorObj;

	[SerializeField]
	UISprite m_gachBadgeSprite;
	
	[SerializeField]
	UILabel m_numBadgeLabel;

	GameDataSet m_iGDS;

	/// <summary>
	/// Stays -1 until makeIcon runs; while it is -1, Update does nothing and OnClickIcon ignores
	/// clicks.
	/// </summary>
	int m_id = -1;

	/// <summary>
	/// Last boss challenge status seen, so the id-7 icon only swaps sprites when the status
	/// changes.
	/// </summary>
	int m_bossChallengeStatus = 0;


	void Awake(){
		// initialize must run first because the locale check reads m_iGDS. Every name sprite gets
		// atlas 0 when the locale equals STRING_LANGUAGE[1] and atlas 1 otherwise.
		initialize();
		int id = 0;
		if( m_iGDS.m_stLocale != miveVan.PhoneInfo.STRING_LANGUAGE[1] ){
			id = 1;
		}

		foreach(UISprite sprite in m_nameSprite){
			sprite.atlas = m_atlas[id];
		}
	}

	void Start () {
		initialize();
	}

	private void initialize(){

		if( m_iGDS == null ){
			m_iGDS = (GameDataSet) InstanceManager.getInstance().getInstance( INSTANCEID.GAMEDATASET );
		}

	}

	void Update() {
		switch( m_id ){
		case 7:
			updateTimer( m_iGDS.m_bossAppearanceTimeLeft );
			if( m_bossChallengeStatus != m_iGDS.m_myStatus.GetBossChallengeStatus() ){
				m_bossChallengeStatus = m_iGDS.m_myStatus.GetBossChallengeStatus();
				GuiImageIndex.IMAGE_NO iconName, noName1, noName2;
				// Id 7 shows table row 8 once the boss challenge is WON and row 7 otherwise, and
				// it clears the second name sprite.
				if( m_bossChallengeStatus == (int)GameDataSet.BossChallengeStatus.WON ){
					iconName = GameMenu.SHORTCUT_MENU_ICON_TBL[8][0];
					noName1 = GameMenu.SHORTCUT_MENU_ICON_TBL[8][1];
					noName2 = GuiImageIndex.IMAGE_NO.NOSUBSTANCE_START;
				}else{
					iconName = GameMenu.SHORTCUT_MENU_ICON_TBL[7][0];
					noName1 = GameMenu.SHORTCUT_MENU_ICON_TBL[7][1];
					noName2 = GuiImageIndex.IMAGE_NO.NOSUBSTANCE_START;
				}
				m_iconSprite.spriteName = GuiImage.getItemIconSpriteName( (int)iconName );
				m_nameSprite[0].spriteName = noName1==GuiImageIndex.IMAGE_NO.NOSUBSTANCE_START ? string.Empty : GuiImage.getLanguageIconSpriteName( (int)noName1 );
				m_nameSprite[1].spriteName = noName2==GuiImageIndex.IMAGE_NO.NOSUBSTANCE_START ? string.Empty : GuiImage.getLanguageIconSpriteName( (int)noName2 );
			}
			break;
		case 9:
			updateTimer( m_iGDS.m_defensiveWarTimeLeft01 );
			break;
		case 10:
			updateTimer( m_iGDS.m_defensiveWarTimeLeft02 );
			break;
		case 23:
			updateTimer( m_iGDS.m_partyRecruitManager.getWarpOKLeftTime() );
			break;
		case 26:
			updateTimer( m_iGDS.m_saleShopTimer );
			break;
		case 2:
			m_infoLabel.text = m_iGDS.m_gameMenu.m_shortcutMenuControl.questInfo;
			m_naviCursorObj.SetActive( m_iGDS.showQuestProgressInfoCursor() && m_iGDS.getControlMode() != (int)GameDataSet.ControlMode.CONF_MAP );
			break;
		case 0:
			// Mirrors updateGachaBadge: 0 hides both badge parts, 1 shows the count label, and any
			// other id shows the sprite badge.
			if( m_iGDS.m_gameMenu.m_shortcutMenuControl.gachBadgeId == 0 ){
				m_gachBadgeSprite.gameObject.SetActive(false);
				m_numBadgeLabel.transform.parent.gameObject.SetActive(false);
			}else if( m_iGDS.m_gameMenu.m_shortcutMenuControl.gachBadgeId == 1 ){
				m_gachBadgeSprite.gameObject.SetActive(false);
				m_numBadgeLabel.transform.parent.gameObject.SetActive(true);
				m_numBadgeLabel.text = m_iGDS.m_gameMenu.m_shortcutMenuControl.gachBadgeNum.ToString();
			}else{
				m_numBadgeLabel.transform.parent.gameObject.SetActive(false);
				m_gachBadgeSprite.gameObject.SetActive(true);
				m_gachBadgeSprite.spriteName = m_iGDS.m_gameMenu.m_shortcutMenuControl.gachBadgeSpriteName;
			}
			m_naviCursorObj.SetActive( m_iGDS.getGachaTutorialState() == ralleBex.GachaTutorialStatus.State.WAIT );
			break;
		default:
			break;
		}
	}


	public void makeIcon( int id, string iconName, string name1, string name2 ){
		m_id = id;
		m_iconSprite.spriteName = iconName;
		m_nameSprite[0].spriteName = name1;
		m_nameSprite[1].spriteName = name2;

		// Timer ids 7, 9, 10, 23 and 26 start from their remaining time and show the timer window
		// with the matching frame sprite. For every other id, time stays 0, so updateTimer hides
		// the window.
		float time = 0.0f;
		string spriteName = "BOSS_TIMER_WINDOW";
		switch( id ){
		case 7:
			time = m_iGDS.m_bossAppearanceTimeLeft;
			m_bossChallengeStatus = m_iGDS.m_myStatus.GetBossChallengeStatus();
			this.m_timerLabel.transform.parent.gameObject.SetActive( true );
			spriteName = "BOSS_TIMER_WINDOW";
			break;
		case 9:
			time = m_iGDS.m_defensiveWarTimeLeft01;
			this.m_timerLabel.transform.parent.gameObject.SetActive( true );
			spriteName = "WAR_TIMER_WINDOW";
			break;
		case 10:
			time = m_iGDS.m_defensiveWarTimeLeft02;
			this.m_timerLabel.transform.parent.gameObject.SetActive( true );
			spriteName = "WAR_TIMER_WINDOW";
			break;
		case 23:
			time = m_iGDS.m_partyRecruitManager.getWarpOKLeftTime();
			this.m_timerLabel.transform.parent.gameObject.SetActive( true );
			spriteName = "BOSS_TIMER_WINDOW";
			break;
		case 26:
			time = m_iGDS.m_saleShopTimer;
			this.m_timerLabel.transform.parent.gameObject.SetActive( true );
			spriteName = "BOSS_TIMER_WINDOW";
			break;
		default:
			break;
		}

		if( spriteName.Length > 0 ){
			UISprite sp = this.m_timerLabel.transform.parent.gameObject.GetComponent<UISprite>();
			if( sp != null ){
				sp.spriteName = spriteName;
			}
		}
		updateTimer( time );

		// Id 25 shows two game messages on separate lines; every other icon starts with an empty
		// info label.
		if( id == 25 ){
			string text = util.Util.getGameMessage( 2714 ).ToString();
			text = text + "\n" + util.Util.getGameMessage( 2715 ).ToString();
			this.m_infoLabel.text = text;
		}else{
			this.m_infoLabel.text = string.Empty;
		}
		// Badges and the navigation cursor start hidden; Update turns them on as needed for ids 0
		// and 2.
		this.m_gachBadgeSprite.gameObject.SetActive( false );
		this.m_numBadgeLabel.transform.parent.gameObject.SetActive( false );
		this.m_naviCursorObj.SetActive( false );
	}


	/// <summary>
	/// Formats seconds as mm:ss with minutes capped at 99, and hides the timer window when the
	/// value is exactly 0. For 125.7 seconds, millisec is 125700, sec 125, min 2 and sec 5, giving
	/// 02:05 with a black outline; below 60 seconds the outline is red. For 6000 seconds, min is
	/// 100 and is clamped to 99, giving 99:00.
	/// </summary>
	private void updateTimer( float timer ){
		if( timer == 0 ){
			this.m_timerLabel.transform.parent.gameObject.SetActive( false );
			return;
		}

		long millisec = (long)(timer*1000);
		int sec = (int)(millisec / 1000);

		int min = sec / 60;
		sec -= min * 60;
		
		min = Mathf.Clamp( min, 0, 99 );
		
		if( millisec < 60000 ){
			this.m_timerLabel.color = Color.white;
			this.m_timerLabel.effectColor = Color.red;
		}else{
			this.m_timerLabel.color = Color.white;
			this.m_timerLabel.effectColor = Color.black;
		}
		string text = min.ToString("D2") + ":" + sec.ToString("D2");
		m_timerLabel.text = text;

	}



	/// <summary>
	/// Before the id is forwarded, the game menu's controller event and wide view are reset.
	/// </summary>
	public void OnClickIcon(){
		if( m_id != -1 ){
			m_iGDS.m_gameMenu.resetCharacterControllerEvent();
			m_iGDS.m_gameMenu.resetShortCutCtlWiedView();
			m_iGDS.m_gameMenu.OnClickShortcutMenu( m_id );
		}
	}
}
