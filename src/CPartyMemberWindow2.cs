/*
 * Builds and shows the party member window, or an invite confirmation dialog in its place, as an
 * exclusive layer that the host drives through openLayer, proceed and closeLayer. cleanup must run
 * first: it fetches the shared GameDataSet, the option set and the sender, and loads both prefabs,
 * and most methods either return early or depend on that GameDataSet. When party status arrives,
 * recvMessage stores the bytes in the GameDataSet. Update_PTList then copies its member arrays
 * into PartyMemberData snapshots, publishes them through onUpdatePartyList and, while the window
 * is open, pushes each one into the window's control. Every frame, proceed and keyEventProceed
 * close the layer once its dialog or window object is gone.
 */
using UnityEngine;
using ekoParty;
using eko3DEngine;
using miveVan;
using wrap;
using drawLib;
using util;
using belmelin;
using misaRex;
using objution;
using observer;

/**
 * パーティメンバー
 */
public class CPartyMemberWindow2 :  PROTOCOL_ID,
IExclusiveLayer, IRecvMessageObserver  {

	/// <summary>
	/// Flat per-member snapshot, rebuilt from scratch on every Update_PTList call, so
	/// onUpdatePartyList handlers receive new objects each time.
	/// </summary>
	public class PartyMemberData
	{
		public int			m_characterId;					//キャラクターID
		public String			m_name;							//名前
		public String			m_nameId;							//ID
		public String			m_className;					//クラス名
		public int				m_level;						//レベル
		/// <summary>
		/// Two-element buffer filled by GetHP; only index 1 is passed to the window.
		/// </summary>
		public int[]			m_hp = new int[2];					//HP
		/// <summary>
		/// Filled by GetMana in the same way; only index 1 reaches the window.
		/// </summary>
		public int[]			m_mp = new int[2];					//マナ
		public int				m_atk;							//物攻
		public int				m_def;							//物防
		public int				m_magicAtk;							//魔攻
		public int				m_guard;						//ガード
		/// <summary>
		/// Set only when the member's character ID equals the GameDataSet's party leader ID;
		/// otherwise it keeps the default false.
		/// </summary>
		public bool				m_leader;						//リーダーフラグ
		public bool				m_onmap;							//現在地公開フラグ
		public bool				m_hidePos;							//隠す現在地
		public int				m_zoneId;						//ゾーンID
		public String			m_zoneName;							//ゾーン名
		public int				m_posX;							//現在地X
		public int				m_posZ;							//現在地Z
		public int				m_modelId;			//モデルID
		public int				m_modelScale;		//モデルスケール
		public int				m_faceNo;			//顔
		public int				m_hairType;			//髪型
		public int				m_hairColor;		//髪色
		/// <summary>
		/// Stays null when the member's itemEquip array is null.
		/// </summary>
		public EKOPlayerCharacter.EquipItemInfo[] m_equipItems;	//装備品
	}

	//参加要請の回答種別		
	private enum	INVITE_RESULT {
		INVITE_SUBMIT,										//承諾
		INVITE_REJECT,										//拒否
		INVITE_RESERVE										//保留（ダイアログ表示してない場合の保留）
	};

	/// <summary>
	/// Called with the full rebuilt array, which is an empty array when the party ID list is null.
	/// </summary>
	public delegate void UpdatePartyListDelegate(PartyMemberData[] memberList);/// パーティメンバーリストの更新通知	

	/// <summary>
	/// Resources path loaded once in cleanup.
	/// </summary>
	private readonly string PARTY_WINDOW_PREFAB = "prefabs/ekoNGUI/Party/PartyWindow";
	private readonly string PARTY_INVITE_CONFIRM_PREFAB = "prefabs/ekoNGUI/Party/PartyInviteConfirmDialog";

	private InstanceManager m_im = InstanceManager.getInstance();			///<インスタンスマネージャー
	private GameDataSet	 m_iGDS = null;													///<ゲームデータセット
	private GameOptionDataSet m_iGOP = null;												///<設定情報

	private SendMessage m_sendMessage = null;																///<メッセージ送信用

	/// <summary>
	/// True between a successful openLayer and the next closeLayer; openLayer refuses to reopen
	/// while it is set.
	/// </summary>
	private bool m_bOpenFlag	  = false;											///<オープンフラグ
	/// <summary>
	/// Set by the window's return event and reset on each openLayer; read through isReturnMenu.
	/// </summary>
	private bool m_bReturn	 	  = false;											///<リターン

	/// <summary>
	/// Equals the smaller of the member ID count and the member info count, or zero when either
	/// array is null.
	/// </summary>
	private int m_partyMemberNum = 0;													///<パーティメンバーの人数
	private PartyMemberData[] m_partyMemberData = null;											///<パーティメンバーのデータ

	private GameObject	m_partyWindowPrefab		 =	null;			/// <パーティーウインドウのプレハブ>
	private GameObject	m_inviteConfrimPrefab   =	null;			/// <確認ウインドウのプレハブ>
	private GameObject	m_partyWindow			 =	null;			// パーティーウインドウ
	/// <summary>
	/// Assigned only when the party window, not the invite dialog, is opened, and cleared by
	/// closeLayer.
	/// </summary>
	private PartyWindowControl m_ptwControl = null;// パーティーウインドウにある鍵盤側のスクリプトを戻り値にしている
	/// <summary>
	/// Marks that this open shows the party window, so proceed can tell a window destroyed
	/// elsewhere from one never shown.
	/// </summary>
	private bool m_openPatryWindow = false;// 上記がnullかどうかを判断するためのチェック用フラグ

	private GameObject m_partyInviteConfirmDlg = null;						///<パーティー加入確認ダイアログ
	private WLDialogResult m_partyInviteConfirmDlgResult = null;
	/// <summary>
	/// Plays the same role as m_openPatryWindow, but for the invite confirmation dialog.
	/// </summary>
	private bool       m_openIviteConfirmDlg = false;						/// <パーティー加入確認ダイアログ用フラグ>

	public UpdatePartyListDelegate onUpdatePartyList;/// パーティメンバーリストの更新通知	
	//------------------------------//
	// IMessageObserver
	//------------------------------//
	///
	/// 受信プロトコル 及びそれ以外の不具合の受け口を登録する。
	/// この関数では処理を登録するだけで、実際の関数の内容は recvMessage() 内に記述する。
	/// 受信プロトコルは autogeneraeteディレクトリのファイル内、又はそのファイルをincludeしている公開プロトコルをご覧ください。
	/// recvMessage関数内でのプロトコルに関する条件分岐は３つ前後の項目を目安にしています。
	/// 
	/// @see observer.IRecvMessageObserver
	/// 
	public void registerRecvMessage(misaRex.RecvMessage rm) {
		///**1** ゲームモードを登録しておく
		GameDataSet.GAMEMODE gm = GameDataSet.GAMEMODE.MAIN;
		// All five party status protocols are registered under the MAIN game mode; in recvMessage
		// only NOTIFY6 changes any state, and the others are only logged.
		rm.addRecvProcMap (SV_PARTY_STATUS_NOTIFY3, this, gm, "CPartyMemberWindow2"); // 実際はどの窓から操作したかを判断して処理させる
		rm.addRecvProcMap (SV_PARTY_STATUS_NOTIFY4, this, gm, "CPartyMemberWindow2"); // 立ち位置プロトコル参考にしている
		rm.addRecvProcMap (SV_PARTY_STATUS_NOTIFY5, this, gm, "CPartyMemberWindow2"); // 実際はどの窓から操作したかを判断して処理させる
		rm.addRecvProcMap (SV_PARTY_STATUS_NOTIFY6, this, gm, "CPartyMemberWindow2"); // 実際はどの窓から操作したかを判断して処理させる
		rm.addRecvProcMap (SV_PARTY_STATUS_EXT_NOTIFY, this, gm, "CPartyMemberWindow2"); //メンバー追加を指示 SV_PARTY_STATUS_NOTIFY2Elemは通知用
		
	}
	// see below document
	public bool recvMessage(String resourceId, miveVan.IDownloadResource dlRes){
		///**2** もしメッセージを受け取る処理として待機させるリストにあるのならば、true
		return true;
	}
	
	// see below document
	public void recvMessage( int protocolType,  util.BinaryAdapter binAdp){
		// Forwards the adapter's buffer and its remaining byte count to the byte-array overload.
		this.recvMessage(protocolType, binAdp.getBuff(), binAdp.leftSize());
	}

	/**
	 * サーバからのメッセージを受信
	 * 
	 * @param protocolType
	 *            プロトコルタイプ
	 * @param recvData
	 *            受信データ
	 * @param recvDataLength
	 *            データ長

	*/
	public void recvMessage(int protocolType, byte[] recvData, int recvDataLength) {
		
		switch (protocolType) {
		case SV_PARTY_STATUS_NOTIFY3:
			belmelin.Utilwl3d.log (4, "SV_PARTY_STATUS_NOTIFY3");
			break;
			
		case SV_PARTY_STATUS_NOTIFY4:
			belmelin.Utilwl3d.log (4, "SV_PARTY_STATUS_NOTIFY4");
			break;
		case SV_PARTY_STATUS_NOTIFY5:
			belmelin.Utilwl3d.log (4, "SV_PARTY_STATUS_NOTIFY5");
			break;
		case SV_PARTY_STATUS_NOTIFY6:			
			// The raw packet is stored in the GameDataSet first because Update_PTList reads only
			// the GameDataSet arrays, never the packet. This needs cleanup to have run so that
			// m_iGDS is set.
			m_iGDS.setMemberList(recvData, recvDataLength);
			Update_PTList();
			break;
		case SV_PARTY_STATUS_EXT_NOTIFY://メンバー追加を指示 SV_PARTY_STATUS_NOTIFY2Elemは通知用
			belmelin.Utilwl3d.log (4, "SV_PARTY_STATUS_EXT_NOTIFY");
			break;
		}

	}

	// see below document
	public void recvError(int protocolType, long requestId ){
		
	}	

	/**
	 * 初期化
	 */
	public void cleanup(){
		
		// Until this runs m_iGDS is null, so openLayer returns false and closeLayer does nothing.
		m_iGDS = (GameDataSet)m_im.getInstance(INSTANCEID.GAMEDATASET);
		m_iGOP = (GameOptionDataSet)m_im.getInstance(INSTANCEID.GAMEOPTIONDATASET);
		m_sendMessage = (SendMessage)m_im.getInstance(INSTANCEID.SENDMESSAGE);
		m_partyWindowPrefab		 =	(GameObject) Resources.Load(PARTY_WINDOW_PREFAB);
		m_inviteConfrimPrefab   =	(GameObject)Resources.Load(PARTY_INVITE_CONFIRM_PREFAB);

		m_partyMemberNum = 0;

		// Tears down any window left from an earlier open; on the first call the open flag is
		// still false, so nothing happens.
		closeLayer();
	}

	/**
	 * レイヤー番号を返却する
	 * 
	 * @return レイヤー番号
	 */
	public int getType() {
		return 3;
	}

	/**
	 * 名称を返却する
	 */
	public String getTypeName() {
		return new String("PartyMemberWindow");
	}

	/**
	 * レイヤーを開く
	 */
	public bool openLayer( int param ) {
		if( m_iGDS==null ){
			return false;
		}

		// A second open while already open falls through to return false without touching the UI.
		if (!m_bOpenFlag) {
			m_bOpenFlag	  = true;
			m_bReturn		  = false;

			// 参加要請を受けた場合はパーティー加入確認ダイヤログを開く
			if (m_iGDS.m_PartyManageInfo.isInviteRequest()){
				// 参加要請回答メニュー状態にする
				//ダイヤログを開く。
				m_partyInviteConfirmDlg     = WLUITools.OpenPrefab(null, m_inviteConfrimPrefab, false, false, 100);
				// A pending invite request takes priority: only the confirmation dialog is
				// created, and the party window is not built during this open.
				if ( m_partyInviteConfirmDlg != null ) {
					m_partyInviteConfirmDlgResult = m_partyInviteConfirmDlg.GetComponent<WLDialogResult>();
					if( m_partyInviteConfirmDlgResult != null){
						// 確認ウインドウの作成（UIDialogからの返り値を設置している）
						string m_MsgText=util.FormatTextCodeToNGUICode.ConvertToNGUICode( util.KanaConv.ConvertToZenkaku( m_inviteMsgText));
						// Shows the text saved by setInviteRequest, converted to full-width kana
						// and then to NGUI markup, so setInviteRequest must be called before
						// openLayer for the intended message to appear.
						m_partyInviteConfirmDlgResult.SetMessage(m_MsgText);
						// The Yes or No answer is sent to the server from OnInviteConfirmFinished.
						m_partyInviteConfirmDlgResult.onFinishedCallback =  OnInviteConfirmFinished;
					}
					WLUITools.AddOpenDialogScaleTween(m_partyInviteConfirmDlg);
				}
				// Set even when the prefab failed to open; with no dialog object, the next proceed
				// or keyEventProceed closes the layer again.
				m_openIviteConfirmDlg 	= true;
			}
			else {
				// パーティーウインドウがまだ出ていない場合は表示させる
				m_partyWindow  = WLUITools.OpenPrefab(null, m_partyWindowPrefab, false, false, 100);
				if ( m_partyWindow != null ) {
					// ウインドウ側に置いてあるスクリプトへのアドレスをコンポーネント取得
					m_ptwControl = m_partyWindow.GetComponentInChildren<PartyWindowControl>();
					if (m_ptwControl != null) {
						//ウインドウ側のイベントを受け取れるようにする
						m_ptwControl.onEventDestroy  =  new PartyWindowControl.OnEventDestroy(OnEventClose);
						m_ptwControl.onEventReturn  =  new PartyWindowControl.OnEventReturn(OnEventReturn);
						// Whether the opening scale tween plays follows the option set's animation
						// setting.
						m_ptwControl.SetEnableOpenTweenScale(m_iGOP.isAnimation());
					}
					//メンバーリストをUIに反映する
					Update_PTList();
					//親スクリプト
					WLButtonContainer container = m_partyWindow.GetComponent<WLButtonContainer>();
					//左ボタン有効の指定がなければボタン非アクティブ化
					if (container != null && (param&1)==0) {
						// Bit 0 of param keeps the container's buttons active: param 1 or 3 leaves
						// them on, while 0 or 2 turns them off.
						container.SetButtonActive(false);
					}

				}
				// Set even if the prefab failed to open, so the next frame closes the layer.
				m_openPatryWindow 		= true;
			}
			// Returns true once the layer is marked open, whether or not the prefab objects were
			// created.
			return true;
		}

		return false;
	}

	/**
	 * レイヤーを閉じる
	 */
	public void closeLayer() {

		// Before cleanup nothing can have been opened, so there is nothing to tear down.
		if( m_iGDS==null ){
			return;
		}
		if(m_bOpenFlag) {
			m_bOpenFlag 	  = false;

			// Unity's object truth test also treats an already destroyed dialog as absent, so
			// Destroy is skipped for it.
			if (m_partyInviteConfirmDlg) {
				UnityEngine.Object.Destroy (m_partyInviteConfirmDlg);
			}
			m_partyInviteConfirmDlg		 =		null;
			m_partyInviteConfirmDlgResult=		null;
			
			m_openIviteConfirmDlg = false;

			if (m_partyWindow) {
				// ビューモデルと紐付けを解放する
				if(m_ptwControl != null) {
					// The view model link is released while the control still exists, before its
					// window is destroyed.
					m_ptwControl.ReleaseViewModel();
				}
				UnityEngine.Object.Destroy (m_partyWindow);
			}
			// References and flags are cleared so that the next open starts from an empty state.
			m_partyWindow		 =		null;
			m_ptwControl		 =		null;
			m_openPatryWindow 		= false;
		}
	}

	/**
	 * レイヤーを終了する
	 */
	public void exitLayer(){}

	/**
	 * レイヤーは開いているか
	 * 
	 * @return boolean( true : 開いている )
	 */
	public bool isOpenLayer() {
		return m_bOpenFlag;
	}

	/**
	 * パーティーリストを更新する
	 */
	public void Update_PTList(){
		// A null ID array counts as an empty party: listeners and an open window are told there
		// are zero members, and the method stops.
		if(m_iGDS.m_partyMemberId==null) {
			m_partyMemberNum = 0;
			m_partyMemberData = new PartyMemberData[ 0 ];
			if(m_bOpenFlag && m_ptwControl != null) {
				m_ptwControl.SetMemberNum(0);
			}
			if (onUpdatePartyList != null) {
				onUpdatePartyList (m_partyMemberData);
			}
			return;
		}
		m_partyMemberNum = m_iGDS.m_partyMemberId.Length;

		// The count is clamped to the info array. For example, 4 IDs with 3 info entries builds 3
		// snapshots, and a null info array builds none.
		if(m_iGDS.m_partyMemberInfo==null) {
			m_partyMemberNum = 0;
		} else if(m_partyMemberNum > m_iGDS.m_partyMemberInfo.Length) {
			m_partyMemberNum = m_iGDS.m_partyMemberInfo.Length;
		}

		// パーティーのメンバー情報をClass型の配列に格納
		m_partyMemberData = new PartyMemberData[ m_partyMemberNum ];
		// Only the info array is read per member; the ID array only sets the count.
		for( int i = 0; i < m_partyMemberNum; i++ ) {

			PartyMemberData pmd=new PartyMemberData();
			m_partyMemberData[i]=pmd;
			//キャラクタＩＤ
			pmd.m_characterId =m_iGDS.m_partyMemberInfo[i].GetCharacterID();	
			//名前
			pmd.m_name =m_iGDS.m_partyMemberInfo[i].GetName();		
			//ＩＤ
			pmd.m_nameId =m_iGDS.m_partyMemberInfo[i].GetNameId();	
			//Class
			pmd.m_className =m_iGDS.m_partyMemberInfo[i].GetClassName(true);
			//Ｌｖ
			pmd.m_level =m_iGDS.m_partyMemberInfo[i].GetLevel();		
			//ＨＰ
			m_iGDS.m_partyMemberInfo[i].GetHP(pmd.m_hp);//HP_MAX
			//MP
			m_iGDS.m_partyMemberInfo[i].GetMana(pmd.m_mp);			//Ｍａｎａ

			//物攻
			pmd.m_atk =m_iGDS.m_partyMemberInfo[i].GetAttackPoint();	
			//物防
			pmd.m_def =m_iGDS.m_partyMemberInfo[i].GetDefensePoint();	
			//魔攻
			pmd.m_magicAtk =m_iGDS.m_partyMemberInfo[i].GetMATK();	
			//ガード			
			pmd.m_guard =m_iGDS.m_partyMemberInfo[i].m_guard;	
			//現在地公開
			pmd.m_onmap =m_iGDS.m_partyMemberInfo[i].m_onmap;	
			//現在地非公開
			pmd.m_hidePos =m_iGDS.m_partyMemberInfo[i].m_hidePos;
			//ゾーンＩＤ
			pmd.m_zoneId =m_iGDS.m_partyMemberInfo[i].m_zoneId;	
			//ゾーン名
			pmd.m_zoneName =m_iGDS.m_partyMemberInfo[i].m_zoneName;
			//現在地Ｘ
			pmd.m_posX =m_iGDS.m_partyMemberInfo[i].GetPosX();//現在地上書き前の受け皿				
			//現在地Ｚ
			pmd.m_posZ =m_iGDS.m_partyMemberInfo[i].GetPosZ();

			
			//モデルＩＤ
			pmd.m_modelId =m_iGDS.m_partyMemberInfo[i].m_modelId;	
			//モデルスケール
			pmd.m_modelScale = m_iGDS.m_partyMemberInfo[i].m_modelScale;

			//パーツ番号 顔
			pmd.m_faceNo         =m_iGDS.m_partyMemberInfo[i].GetFace();
			pmd.m_hairType       =m_iGDS.m_partyMemberInfo[i].GetHairType();	//ヘア型
			pmd.m_hairColor      =m_iGDS.m_partyMemberInfo[i].GetHairColor();	//ヘア色	


			//装備品情報
			if( m_iGDS.m_partyMemberInfo[i].itemEquip!=null ){
			// One equipment snapshot per itemEquip slot, each copying the attach position, display
			// model and texture IDs, weapon type and equip type.
			int n_max=m_iGDS.m_partyMemberInfo[i].itemEquip.Length;
				pmd.m_equipItems = new EKOPlayerCharacter.EquipItemInfo[ n_max ];
				for( int j = 0; j < pmd.m_equipItems.Length; j++ ) {
					ItemDataSet pne = m_iGDS.m_partyMemberInfo[i].itemEquip[ j ];
					pmd.m_equipItems[j]=new EKOPlayerCharacter.EquipItemInfo(); 
					EKOPlayerCharacter.EquipItemInfo pni = pmd.m_equipItems[ j ];
					pni.m_attachId =pne.getAttachId();	//装備位置
					pni.m_modelId =pne.getEquipDispModelId();	//モデルＩＤ
					pni.m_texId =pne.getEquipDispTextureId();	//テクスチャＩＤ
					pni.m_weaponType =pne.getWeaponType();	//武器タイプ
					pni.m_equipType =pne.getEquipType();	//装備タイプ
				}
			}
			
			//パーティの親かどうか
			if(pmd.m_characterId==m_iGDS.m_partyLeaderId) {
				pmd.m_leader = true;
			}
		}
		
		// Listeners are notified before the open checks, so they receive every rebuild even while
		// the layer is closed.
		if (onUpdatePartyList != null) {
			onUpdatePartyList (m_partyMemberData);
		}
		
		//開いていないならこの処理は必要ない
		if(!m_bOpenFlag) {
			return;
		}
		//パーティーウインドウがないならこの処理をスルー
		if(!m_partyWindow) {
			return;
		}
		//トラブルですでに準備ができていないなら何もしない
		if(!m_ptwControl) {
			return;
		}
		
		// コンポーネント判定が通っていれば、パーティーウインドウ
		if (m_ptwControl != null) {
			// パーティーメンバーの人数
			m_ptwControl.SetMemberNum(m_partyMemberNum);
			// 自分以外のパーティーメンバーの要素番号
			int	ptMemNo = 1;
			// パーティーメンバーの人数分ループ
			//今回はメンバー情報を受け取る時はここを通る
			for( int i = 0; i < m_partyMemberData.Length; i++ ) {
				// Slots are assigned in list order: the own character goes to slot 0 and each
				// other member takes the next slot from 1. For example, the list [A, self, B] puts
				// self in 0, A in 1 and B in 2. If the own character is absent, slot 0 is not
				// written during this call.
				PartyMemberData pmd=m_partyMemberData[i];
				
				int no;
				if(pmd.m_characterId==m_iGDS.m_myCharacterId) {// 自分のキャラID
					no = 0;									// 項目見本を用意する
				} else {
					no=ptMemNo++;							// 自分以外は1から順に書き込んでいる。
				}
				
				//一覧情報を設定する
				// ウィンドウ側のGetComponent値を使用すること
				m_ptwControl.SetMemberStatus(			// パーティーメンバーステータスをセットする	
				                             no,		// 自分以外のパーティーメンバーの要素番号	
				                             pmd.m_leader,	// リーダーフラグ
				                             pmd.m_characterId,	// キャラクターID
				                             pmd.m_name.ToString(),					// 名前
				                             pmd.m_nameId.ToString(),	// ユーザーID
				                             pmd.m_className.ToString(), // クラス名
				                             PartyRecruitManager.LabelHelper.labelZoneInfo( m_iGDS.m_zoneId, pmd.m_zoneId,pmd.m_zoneName,pmd.m_posX,pmd.m_posZ,pmd.m_onmap,pmd.m_hidePos ),//	現在場所
				                             pmd.m_level,//	レベル
				                             pmd.m_hp[1],//	HP
				                             pmd.m_mp[1],//	MP
				                             pmd.m_atk,//	物攻
				                             pmd.m_def,//	物防
				                             pmd.m_magicAtk,//	魔攻
				                             pmd.m_modelId,// キャラの３Ｄモデル：モデルID
				                             pmd.m_modelScale,// キャラの３Ｄモデル：モデルスケール
				                             pmd.m_faceNo,// キャラの３Ｄモデル：顔
				                             pmd.m_hairType,// キャラの３Ｄモデル：髪型
				                             pmd.m_hairColor,// キャラの３Ｄモデル：髪色
				                             pmd.m_equipItems//	装備アイテム
				                             );
			}
		}
	}

	/**
	 * 描画
	 * 
	 * @param g
	 *            グラフィックスクラス
	 */
	public void draw(Graphics g) {
		
	}

	/**
	 * 強制終了
	 * 
	 */
	public void exit() {
		// A forced exit only closes the layer; exitLayer itself is empty.
		closeLayer();
	}

	/**
	 * キー入力（無視側も判定をする）
	 */
	public bool keyEventProceed(util.MultiKeyInput mkeyInp){// key
		if(!m_bOpenFlag) {
			return false;
		}
		//ダイアログが閉じられていたらレイヤーを閉じる
		if(m_openIviteConfirmDlg && !m_partyInviteConfirmDlg) {
			// Reached when the invite dialog was opened but its object is gone, including when
			// other code destroyed it, which Unity's truth test reports as missing; the layer
			// closes and false is returned.
			closeLayer();
			return false;
		}
		
		if(m_openPatryWindow && !m_partyWindow) {
			closeLayer();
			return false;
		}
		// Returns true while the layer is open and its object is still alive.
		return m_bOpenFlag;
	}

	/**
	 * 描画以外の処理
	 * 
	 * @param flameTime
	 *            １フレームの処理時間
	 */
	public bool proceed(float flameTime){// key
		if(!m_bOpenFlag) {
			return false;
		}
		//ウインドウを閉じない限り処理を続行するボタンを押して戻る処理中
		if(m_openIviteConfirmDlg && (m_partyInviteConfirmDlg == null)) {
			// Runs the same destroyed-object checks as keyEventProceed, but every frame, so the
			// layer closes even when there is no key input.
			closeLayer();
			return false;
		}
		
		if(m_openPatryWindow && (m_partyWindow == null)) {
			closeLayer();
			return false;
		}
		return m_bOpenFlag;
	}

	/**
	 * 召喚されたゲームが戻るキー押下であるか
	 * 
	 * @return 召喚されたゲームが戻るキー押下であるか
	 */
	public bool isReturnMenu() {
		return m_bReturn;
	}

	/**
	 * 回転させた時の設定
	 */
	public void rotateSetting(){}
	
	private void OnInviteConfirmFinished(WLDialogResult.ResultCode resultCode){
		
		// Yes sends 0 and No sends 1 through clientPartyInviteResult, each after clearing the
		// invite result menu state; Cancel sends nothing and leaves that state unchanged.
		switch(resultCode) {
		case WLDialogResult.ResultCode.Yes:
			// 参加要請回答メニュー状態に戻す
			m_iGDS.m_PartyManageInfo.setInviteResultMenu(false);
			// 0：参加要請承諾
			m_sendMessage.clientPartyInviteResult(0);
			break;
		case WLDialogResult.ResultCode.No:
			// 参加要請回答メニュー状態に戻す
			m_iGDS.m_PartyManageInfo.setInviteResultMenu(false);
			// 1：参加要請拒否
			m_sendMessage.clientPartyInviteResult(1);
			break;
		case WLDialogResult.ResultCode.Cancel:
			break;
		}
	}
	
	private void OnEventReturn() {           
		belmelin.Utilwl3d.log(2, "OnEventReturn");
		// Only records the request; isReturnMenu reports it until the next openLayer.
		m_bReturn = true;
	}

	/// <summary>
	/// Only logs; proceed is what closes the layer once the window object is destroyed.
	/// </summary>
	private void OnEventClose() {
		belmelin.Utilwl3d.log(2, "OnEventClose");
	}
	//外部から値を保存するための取得先(CHAT側から受け取る際に必要)
	private	 String			m_inviteMsgText=new String();
	/** 参加要請確認ダイアログの表示
	 * 
	 * @paramn String	メッセージ内容
	 */
	public  void setInviteRequest( wrap.String	msgText ){
		// Only stores the text; it appears the next time openLayer opens the invite dialog.
		m_inviteMsgText=msgText;//設定メッセージを保存する
	}
}
