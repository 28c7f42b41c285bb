/*
 * Shows the player's passive skills once a communication result arrives. Start looks up the shared
 * game data set, shows the spinner and hides the list and labels. Update then runs a small scene
 * machine: in Communication it waits for SetCommunicateResult, then builds one list item per skill
 * entry or shows a message, with a timeout message after 30 seconds. TapHelpButton moves to
 * Dialog, where Update waits for the help window to close and returns to Normal. Back and close
 * buttons hand off to the passive window held in the game data set.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using wlCSharp;
using belmelin;
using misaRex;
using misaRex.quest;
using misaRex.chara;
using misaRex.utility;
using misaRex.quest.script;
using util;

public class PassiveWindowControl : MonoBehaviour {
	
	#region variables
	
	[SerializeField]
	private GameObject m_windowObj;
	
	[SerializeField]
	private GameObject m_dialogPrefab;
	
	[SerializeField]
	private WindowAnimation m_windowAnimation;

	[SerializeField]
	private UISprite m_titleSprite;

	[SerializeField]
	private UILabel m_titleLabel;
	

	[SerializeField]
	private CommonHelpWindowControl m_helpWindowControl;
	
	/**
	 *　表示ラベル
	 */
	[SerializeField]
	private UILabel m_nothingMessage;

	/**
	 *　下部メッセージ
	 */
	[SerializeField]
	private UILabel m_footerMessage;

	/**
	 *　くるくる
	 */
	[SerializeField]
	private GameObject m_kurukuru;

	/**
	 *　リスト
	 */
	[SerializeField]
	private GameObject m_list;

	/**
	 *　リストScrollView
	 */
	[SerializeField]
	private UIScrollView m_listView;
	
	/**
	 *　リストGrid
	 */
	[SerializeField]
	private UIGrid m_listGrid;
	
	/*==== 変数 ====*/
	/**
	 *　ダイアログオブジェクト
	 */
	private GameObject m_dialogObj;

	/**
	 *　ダイアログウィンドウ
	 */
	private DialogWindow m_dialogWindow;
	
	/**
	 *　シーン
	 */
	private Scene m_scene;

	/**
	 *　Close設定中か
	 */
	private bool m_isClose = false;

	/**
	 *　一時作業用f
	 */
	private	float	m_workf;

	/// <summary>
	/// Shared game data set, fetched in Start. The click handlers and Update use it without a null
	/// check, and Start closes the window when it is missing.
	/// </summary>
	private	GameDataSet	m_iGDS;

	/// <summary>
	/// Stays -1 until SetCommunicateResult stores the server result. Any negative value leads to
	/// the unknown-result message instead of the list.
	/// </summary>
	private int m_result;
	/// <summary>
	/// True from Start until SetCommunicateResult clears it. Update polls this flag to leave the
	/// waiting state.
	/// </summary>
	private bool m_communicate;

	/// <summary>
	/// Compared against m_workf, which sums Time.deltaTime, so the unit is seconds.
	/// </summary>
	private float SENDMESSAGE_TIMEOUT = 30f;

	#endregion
	
	#region enum
	
	/// <summary>
	/// m_scene is never set in Start, so it begins at Communication, the default value of this
	/// enum.
	/// </summary>
	private enum Scene 
	{
		Communication,
		Normal,
		Dialog
	};
	
	#endregion

	public bool IsClose
	{
		get{ return m_isClose; }
	}

	// Use this for initialization
	void Start () {
		// When no game data set exists, Close deactivates the object and Start returns before any
		// UI is touched.
		m_iGDS = (GameDataSet)InstanceManager.getInstance().getInstance( INSTANCEID.GAMEDATASET );
		if( m_iGDS == null )
		{
			Close();
			return;
		}

		//通信中オン
		m_kurukuru.SetActive(true);
		
		//リストオフ
		m_list.SetActive(false);
						
		//ラベルオフ
		m_nothingMessage.gameObject.SetActive(false);
		
		//Footer
		m_footerMessage.text = Util.getGameMessage(2722).ToString();
		// The footer text is set now but stays hidden until a non-empty list is built.
		m_footerMessage.gameObject.SetActive(false);
					
		m_communicate = true;
		m_result = -1;
		m_workf = 0;
	}
	
	// Update is called once per frame
	void Update () {
		switch ( m_scene ) {
			case Scene.Communication:                //通信中
				// Time keeps adding up after the result arrives, but it is only compared while
				// m_communicate is still true.
				m_workf += Time.deltaTime;
				// The result check comes before the timeout check. A result that arrives after the
				// timeout message is still handled on the next frame.
				if( !m_communicate )
				{
					//通信中オフ
					m_kurukuru.SetActive(false);
					
					// Both a list and a non-negative result are needed. If either is missing, the
					// scene stays Communication and the message text below is rewritten every
					// frame. For example, a result of -2 replaces "##RESULT##" with "-2".
					if( m_iGDS.m_passiveSkillList != null && m_result >= 0 )
					{
						//ノーマルに
						m_scene = Scene.Normal;
						if( m_iGDS.m_passiveSkillList.Count == 0 )
						{
							m_nothingMessage.gameObject.SetActive(true);
							m_nothingMessage.text = Util.getGameMessage(2721).ToString();
						} else
						{
							//リストオン
							m_list.SetActive(true);
	
		        			//リストの作成
							m_footerMessage.gameObject.SetActive(true);
	        				// Each entry becomes one PassiveListItem child of the grid. The skill
	        				// key, its int value and this control are passed to SetParam.
	        				foreach( KeyValuePair<SkillDataSet, int> item_pair in m_iGDS.m_passiveSkillList ) {
								//prefab
								GameObject itemObj = NGUITools.AddChild(m_listGrid.gameObject, Resources.Load("prefabs/ekoNGUI/PassiveWindow/PassiveListItem") as GameObject);
								
								//データセット
								PassiveListItem itemCtrl = itemObj.GetComponent<PassiveListItem>();
								itemCtrl.SetParam( this, item_pair.Key, item_pair.Value );
							}
							// The scroll view and grid are repositioned only after all children
							// exist, so the grid lays out the full set.
							m_listView.UpdatePosition();
							m_listGrid.Reposition();
						}
					} else
					{
						//結果不明表示
						m_nothingMessage.gameObject.SetActive(true);
						m_nothingMessage.text = Util.getGameMessage(2724).ToString().Replace("##RESULT##",String.Empty + m_result);
					}
				} else if( m_workf >= SENDMESSAGE_TIMEOUT )
				{
					//タイムアウト
					//通信中オフ
					m_kurukuru.SetActive(false);
					
					//ラベルオン
					m_nothingMessage.gameObject.SetActive(true);
					// The scene stays Communication after a timeout, so the spinner is hidden
					// while a late result can still replace this text.
					m_nothingMessage.text = Util.getGameMessage(2723).ToString();
				}
				break;
			case Scene.Normal:
				break;
			case Scene.Dialog:
				{
					// The scene returns to Normal only once the help window reports IsClose. Until
					// then Dialog is polled every frame.
					if((m_helpWindowControl != null) && m_helpWindowControl.gameObject.activeSelf)
					{
						if( m_helpWindowControl.IsClose )
						{
							m_helpWindowControl.gameObject.SetActive(false);
							m_scene = Scene.Normal;
						}
						break;
					}
				}
				break;
		}
	}
	
	/// <summary>
	/// Called from outside when communication ends. The next Update in the Communication scene
	/// reads both values.
	/// </summary>
	public void SetCommunicateResult(int result)
	{
		m_communicate = false;
		m_result = result;
	}
	
	/// <summary>
	/// 終了処理
	/// </summary>
	public void Release()
	{
		// Only the dialog created by initialize is destroyed. Nulling the field lets initialize
		// create it again.
		if( m_dialogObj != null )
		{
			Destroy( m_dialogObj );
			m_dialogObj = null;
		}
	}

	/// <summary>
	/// Close
	/// エラー等で強制閉じるための処理
	/// </summary>
	public void Close()
	{
		Release();

		gameObject.SetActive(false);

		// Set after deactivation so callers polling IsClose see the window as finished.
		m_isClose = true;
	}
	
	/// <summary>
	/// 初期化
	/// </summary>
	public void initialize() {
		m_helpWindowControl.gameObject.SetActive( false );

		// The dialog prefab is opened once. If loading fails, m_dialogWindow stays null and the
		// error is logged.
		if( m_dialogObj == null ) {
			m_dialogObj = WLUITools.OpenPrefab( gameObject, m_dialogPrefab, true, true, 100 );
			if( m_dialogObj != null ) {
				m_dialogWindow = m_dialogObj.GetComponent<DialogWindow>();
			} else {
				Utilwl3d.log(4, m_dialogPrefab.name + " load error!" );
			}
		}
	}

	/// <summary>
	/// ダイアログウィンドウ
	/// </summary>
	public DialogWindow dialogWindow
	{
		get{ return m_dialogWindow; }
	}
	
	public void OnClickBack() {
		// The return-menu flag is set before closeLayer so the close can use it. OnClickClose
		// skips this step.
		m_iGDS.m_passiveWindow.SetReturnMenu(true);
		m_iGDS.m_passiveWindow.closeLayer();
	}
	
	public void OnClickClose() {
		m_iGDS.m_passiveWindow.closeLayer();
	}
	
	public void OnClickItem( SkillDataSet sds )
	{
		//説明文表示
		m_footerMessage.text = sds.getSkillInfo().ToString();
	}

	public void recvItemCommandResult( int itemCommand, CItemWindow.ItemCommandResult result ) {
	}
	
	public void TapHelpButton()
	{
		if( m_helpWindowControl != null )
		{
			m_helpWindowControl.gameObject.SetActive( true );
			// Opens the help window with three game messages, and the scene switch below makes
			// Update wait for it to close.
			m_helpWindowControl.Open( Util.getGameMessage(2667).ToString(), Util.getGameMessage(2719).ToString(), Util.getGameMessage(2720).ToString(), CommonHelpWindowControl.Transition.VScale, true);

			m_scene = Scene.Dialog;
		}
	}
}
