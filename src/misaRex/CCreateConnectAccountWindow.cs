/*
 * Runs a modal account-creation flow as a state machine that advances once per keyEventProceed
 * call. openLayer picks the first scene from its mode argument, and each later call moves the
 * static scene field forward, posting HTTP forms through Util and polling for the reply on
 * following calls. A successful create stores the returned session id and encoded credentials
 * natively and in GameDataSet, then links an auth token when one is available before ending.
 * setDialog and showConnectInfo manage the two dialogs that draw renders, and closeLayer tears
 * both down. initialize must run before openLayer, which reads the session id from the GameDataSet
 * that initialize caches.
 */
using System.Collections;
using System.IO;
using drawLib;
using UnityEngine;
using util;
using belmelin;
using miveVan;
using Mem = miveVan.Mem;
using String = wrap.String;

namespace misaRex
{
	public class CCreateConnectAccountWindow
		: IExclusiveLayer
	{
		private const int ACCOUNT_DATAT_RANSFER_WINDOW_INPUT_TEXT_ID = 1280;
		private const int INPUT_CHAT_TEXT_MAX = 32;
		private InstanceManager m_im;
		private GameDataSet		m_iGDS;
		private SendMessage m_sendMessage;
		/// <summary>
		/// True from openLayer until closeLayer; it gates key handling, proceed and draw, and
		/// setDialog also sets it.
		/// </summary>
		private bool					m_bOpenFlag;
		
		#region window
		/// <summary>
		/// Selectable dialog whose selected index drives scene changes; setDialog creates it lazily
		/// and reuses it, and closeLayer nulls it.
		/// </summary>
		private UI_MessageDialog m_accoutDataTransferDialog;
		/// <summary>
		/// Wait message shown while a request is pending; setDialog closes it before showing the
		/// selectable dialog.
		/// </summary>
		private UI_MessageDialog m_infoDiag;
		#endregion
		
		#region enum
		/// <summary>
		/// Cast from openLayer's int argument; only AUTO_CREATE_ACCOUNT changes behaviour, skipping
		/// the selection dialog.
		/// </summary>
		public enum MODE
		{
			START_UP,
			CHARACTER_SELECT,
			AUTO_CREATE_ACCOUNT,
		}
		
		/// <summary>
		/// The ordinal indexes urls, so this order must match that array, e.g. CREATE_ACCOUNT = 2
		/// selects the third path and ASSOCIATE = 6 the seventh.
		/// </summary>
		public enum CONNECT_TYPE
		{
			MAIL_CHECK,/** メール登録確認処理 */
			SET_MAIL,  /** メールアドレス設定*/
			CREATE_ACCOUNT,/** アカウント作成リクエスト*/
			GET_ID,/** ID取得*/
			FROM_SMART_PHONE,/**スマフォからデータ移行*/
			FROM_FUTURE_PHONE,/**ガラケーからデータ移行*/
			ASSOCIATE,/**連携完了*/
			OPEN_WEB,
		}
		
		private enum INPUT_TYPE
		{
			MAIL,
			ID,
		}
		
		/// <summary>
		/// States stored in the static scene field and advanced by keyEventProceed; the ERR and
		/// WAIT states wait for button 0 before moving on.
		/// </summary>
		public enum SCENE_IDX
		{
			SELECT_INIT,
			SELECT,

			CREATE_ACCOUNT,
			CREATE_ACCOUNT_WAIT,
			CREATE_ACCOUNT_ERR,
			
			ASSOCIATE_INIT,
			ASSOCIATE_WAIT,
			ACCOCIATE_ERR,
			ACCOCIATE_ERR_WAIT,
			
			DESCRIPTION_POINT,
			DESCRIPTION_POINT_WAIT,
			
			SCREEN_SHOT,
			SCREEN_SHOT_WAIT,
			SCREEN_SHOT_ERROR,
			
			END,
			
			INPUT_WAIT_MAIL,
			INPUT_WAIT_ID,
		}
		#endregion
		
		#region static_member
		/// <summary>
		/// Static, so mode and scene are shared by every instance; openLayer resets both.
		/// </summary>
		private static MODE mode;
		private static SCENE_IDX scene;
		
		private static bool isMock = false;
		private static bool isThroughMail = false;
		private static bool isMailDebug = false;
		private static bool isErrorDebug = false;
		
		private static bool isMailGetDebug = false;
		private static bool isMailSetDebug = false;
		
		private static INPUT_TYPE inputType;
		/// <summary>
		/// Cleared when the END scene is reached.
		/// </summary>
		public static bool isProcess;
		
		private static bool isError;
		
		public static bool isReStart;
		public static bool isStartWeb;
		public static string startWebUrl;
		
		public static bool isEndConnect;
		public static bool isParseError;
		public static bool isALLError = false;
		public static int siteErrorType;
		
		#region edit box
		private static string mail;
		private static string id;
		/// <summary>
		/// Message and up to three button labels of the current dialog; setDialog copies them into
		/// oldDialogStr before overwriting.
		/// </summary>
		private static string[] nowDialogStr = new string[4];
		private static string[] oldDialogStr = new string[4];
		#endregion
		#endregion
		
		
		#region unity
		/// <summary>
		/// Read in openLayer, then sent in each form and appended to the connect URLs.
		/// </summary>
		public string appId;
		/// <summary>
		/// Both halves of one GUID generated in the CREATE_ACCOUNT scene, later substituted into
		/// message 2097.
		/// </summary>
		public string genConnectID = string.Empty;
		public string genConnectPW = string.Empty;
		public string sessionId;
		public string token;
		/// <summary>
		/// Indexed by (int)CONNECT_TYPE and appended after a domain chosen by build type.
		/// </summary>
		public String[] urls =
		{
			new String("/index_api.php?branchId=ConnectApi&leafId=GetProfile"),
			new String("/index_api.php?branchId=ConnectApi&leafId=EditProfile"),
			new String("/index.php?branchId=Relay&leafId=ManualRegisterFromApplication"),
			new String("/index_api.php?branchId=ConnectApi&leafId=CreateMigrationKey"),
			new String("/index_api.php?branchId=ConnectApi&leafId=GetMigrationData"),
			new String("/index_rpgk.php?branchId=SiteApi&leafId=Migration"),
			new String("/index_api.php?branchId=ConnectApi&leafId=Associate"),
			new String("/index_rpgk.php?branchId=Location&leafId=ToInquiry&app=1"),
		};
		/// <summary>
		/// The URL getters read index 0 for BUILD_CONNECT_REAL and index 2 for every other build.
		/// </summary>
		public String[] connectApiDomains = new String[]
		{
			new String("https://api1.service.example"),//本番
			new String(string.Empty),
			new String("http://dev.service.example/connect_api"),//開発
		};
		public String[] connectRelayApiDomains = new String[]
		{
			new String("https://service.example/ja"),//本番
			new String(string.Empty),
			new String("http://dev.service.example/connect/ja"),//開発
		};
		public String[] ekoApiDomains = new String[]
		{
			new String("http://game.service.example/rpgk/ja"),
			new String(string.Empty),
			new String("http://game-dev.service.example/rpgk/ja"),
		};
		#endregion
		
		
		public CCreateConnectAccountWindow()
		{
		}
		
		/// <summary>
		/// Caches GameDataSet and SendMessage from the instance manager and rewrites the index 2
		/// domains through EKO_url.toWebServer.
		/// </summary>
		public void initialize()
		{
			m_im = InstanceManager.getInstance();
			m_iGDS = (GameDataSet)m_im.getInstance(INSTANCEID.GAMEDATASET);
			m_sendMessage = (SendMessage)m_im.getInstance(INSTANCEID.SENDMESSAGE);
			// 開発用 (Unity 単体) の接続先は設定 (Resources/web.json) のサーバー
			connectApiDomains[2] = EKO_url.toWebServer(connectApiDomains[2]);
			connectRelayApiDomains[2] = EKO_url.toWebServer(connectRelayApiDomains[2]);
			ekoApiDomains[2] = EKO_url.toWebServer(ekoApiDomains[2]);
		}
		
		public int getType()
		{
			return 57;
		}
		
		public String getTypeName()
		{
			return new String("AccountDataTransferWindow");
		}
		
		public bool isOpenLayer()
		{
			return m_bOpenFlag;
		}

		/// <summary>
		/// Returns false without touching state if already open; the token is cleared so one from
		/// an earlier run is not sent again.
		/// </summary>
		public bool openLayer(int param)
		{
			if (m_bOpenFlag) {
				return false;
			}
			Utilwl3d.log( 2, "userAgent=" +  wrap.JavaNativeInterface.getUserAgent().getstring());
			appId = CooperationConnect.getConnectAppIdJNI();
			sessionId = m_iGDS.m_connectSessionId;
			token = string.Empty;
			Utilwl3d.log( 2, "appId=" + appId );
			
			// A missing session id is only logged; the flow still continues.
			if(sessionId == null || sessionId.Equals(string.Empty))
			{
				Utilwl3d.log(3, "sessionIdが設定されていません");
			}
			
			// AUTO_CREATE_ACCOUNT starts at CREATE_ACCOUNT, which sends its request on the first
			// key call; any other mode shows message 2094 with buttons 2095 and 2096, where option
			// 0 creates and option 1 ends.
			mode = (MODE)param;
			if (mode == MODE.AUTO_CREATE_ACCOUNT){
				scene = SCENE_IDX.CREATE_ACCOUNT;
			} else {
				scene = SCENE_IDX.SELECT;
				setDialog(Util.getGameMessage(2094).getstring(), Util.getGameMessage(2095).getstring(), Util.getGameMessage(2096).getstring(), string.Empty);
			}
			m_bOpenFlag = true;
			
			return m_bOpenFlag;
		}

		/// <summary>
		/// Both dialogs are closed and nulled, so the next setDialog or showConnectInfo builds
		/// fresh ones; the invite result menu flag is also cleared.
		/// </summary>
		public void closeLayer()
		{
			if(!m_bOpenFlag) {
				return;
			}
			
			if(m_accoutDataTransferDialog!= null) {
				m_accoutDataTransferDialog.Close();
				m_accoutDataTransferDialog = null;
			}
			
			if(m_infoDiag != null) {
				m_infoDiag.Close();
				m_infoDiag = null;
			}
			
			m_bOpenFlag = false;
			m_iGDS.m_PartyManageInfo.setInviteResultMenu(false);
		}

		public void exitLayer()
		{
		}

		/// <summary>
		/// Input goes to the dialog first, so the index read just after reflects this call's key
		/// press.
		/// </summary>
		public bool keyEventProceed(util.MultiKeyInput mkeyInput)
		{
			if (!m_bOpenFlag)
				return false;
			
			#region dialog
			if (m_accoutDataTransferDialog != null)
			{
				m_accoutDataTransferDialog.KeyInput(mkeyInput);
			}
			#endregion
			
			// -9 means no open dialog; it matches none of the index tests, so a closed dialog
			// never triggers a transition.
			int optionIndex = -9;
			if (m_accoutDataTransferDialog != null && m_accoutDataTransferDialog.IsOpen()) {
				optionIndex = m_accoutDataTransferDialog.GetSelectIndex();
			}
			
			switch(scene){
			#region Select	
			case SCENE_IDX.SELECT_INIT:
				scene = SCENE_IDX.SELECT;
				break;
			case SCENE_IDX.SELECT:
				if(optionIndex == 0){
					scene = SCENE_IDX.CREATE_ACCOUNT;
				}else if(optionIndex == 1){
					scene = SCENE_IDX.END;
				}
				break;
			#endregion
			#region アカウント保存
			// The "N" GUID format gives 32 hex digits; e.g. "0123456789abcdef fedcba9876543210"
			// without the space yields ID "0123456789abcdef" and password "fedcba9876543210".
			case SCENE_IDX.CREATE_ACCOUNT:
			{
				System.Guid guid = System.Guid.NewGuid();
				genConnectID = guid.ToString("N").Substring(0, 16);
				genConnectPW = guid.ToString("N").Substring(16, 16);
				
				String url = getConnectWebUrl(CONNECT_TYPE.CREATE_ACCOUNT);
				WWWForm form = new WWWForm();
				form.AddField("connect_app_id", appId);
				form.AddField("account_id", genConnectID);
				form.AddField("account_pw", genConnectPW);
				// The request runs in the background; CREATE_ACCOUNT_WAIT polls it on later calls
				// while the wait dialog is shown.
				Util.httpRequestAccess(url, form);
				
				scene = SCENE_IDX.CREATE_ACCOUNT_WAIT;
				showConnectInfo(true);
				Utilwl3d.log( 2, "SCENE_IDX.CREATE_ACCOUNT");
				Utilwl3d.log( 2, "generate accountID=" + genConnectID);
				break;
			}
			case SCENE_IDX.CREATE_ACCOUNT_WAIT:
				// The error is checked before completion, so a failed request goes to the error
				// dialog even if a state is reported.
				if(!string.IsNullOrEmpty(Util.httpRequestError())){
					scene = SCENE_IDX.CREATE_ACCOUNT_ERR;
					setDialog(Util.getGameMessage(2024).getstring(), Util.getGameMessage(2025).getstring(), string.Empty, string.Empty);
				}else if(Util.httpRequestState()){
					String recvStr = new String(Util.httpRequestByte());
					
					String bigKey = new String("bigkey");
					// The reply is nested under a fixed key so jsonFindKey and jsonGetValue2 can
					// reach its top-level fields; e.g. {"a":1} becomes {"bigkey":{"a":1}}. A reply
					// without a "true" key under it counts as a parse error.
					String jsonObject = wrapJsonObject(bigKey, recvStr);
					isParseError = !Util.jsonFindKey(jsonObject, bigKey, new String("true"));
					if(!isParseError){
						String newSessionId = Util.jsonGetValue2(jsonObject, bigKey, new String("sessionId"));
						String encId = Util.jsonGetValue2(jsonObject, bigKey, new String("encId"));
						String encPw = Util.jsonGetValue2(jsonObject, bigKey, new String("encPw"));
						// The new session id is kept natively, on this object and in GameDataSet,
						// so the ASSOCIATE form and later openLayer calls use it; the encoded
						// credentials are URL-encoded before the native save.
						saveConnectSessionId(newSessionId);
						this.sessionId = newSessionId.getstring();
						m_iGDS.m_connectSessionId = this.sessionId;
						saveConnectAccount(Util.urlStringEncode(encId), Util.urlStringEncode(encPw));
						//sessionIdを保存
						saveConnectSessionId(newSessionId);
						
						Utilwl3d.log(2, "new encId=" + encId);
						
						// Reported by isCreateNewAccount; only a transport error during
						// association clears it again.
						m_createNewAccount = true;
					}
					if(isParseError){
						scene = SCENE_IDX.CREATE_ACCOUNT_ERR;
						setDialog(Util.getGameMessage(2024).getstring(), Util.getGameMessage(2025).getstring(), string.Empty, string.Empty);
					} else {
						// A non-empty auth token from the native interface leads to association;
						// without one the flow goes straight to DESCRIPTION_POINT.
						bool useAssociate=false;
						{
							String authToken = wrap.JavaNativeInterface.getGoogleAuthToken();
							if(authToken != null && !authToken.equals(string.Empty)){
								this.token = authToken.getstring();
								useAssociate = true;
							}
						}
						Utilwl3d.log(2, "useAssociate=" + useAssociate);
						if(useAssociate) {
							scene = SCENE_IDX.ASSOCIATE_INIT;
						}
						else {
							scene = SCENE_IDX.DESCRIPTION_POINT;
						}
					}
				}
				
				break;
			case SCENE_IDX.CREATE_ACCOUNT_ERR:
				if(optionIndex == 0){
					scene = SCENE_IDX.END;
				}
				break;
			#endregion
			#region アカウント連携
			case SCENE_IDX.ASSOCIATE_INIT:
			{
				// Association uses the connect API domain through getUrl, while account creation
				// used the relay domain through getConnectWebUrl.
				String url = getUrl(CONNECT_TYPE.ASSOCIATE);
				WWWForm form = new WWWForm();
				form.AddField("connect_session_id", sessionId);
				form.AddField("connect_app_id", appId);
				form.AddField("token", token);
				Util.httpRequestAccess(url, form);
				
				showConnectInfo(true);
				scene = SCENE_IDX.ASSOCIATE_WAIT;
				break;
			}
			case SCENE_IDX.ASSOCIATE_WAIT:
				// A transport error leads to ACCOCIATE_ERR, which shows its dialog on the next
				// call; a reply without "true" is only logged, and the flow still goes on to
				// DESCRIPTION_POINT.
				if(!string.IsNullOrEmpty(Util.httpRequestError())){
					m_createNewAccount = false;
					scene = SCENE_IDX.ACCOCIATE_ERR;
				}else if(Util.httpRequestState()){
					String recvStr = new String(Util.httpRequestByte());
					Utilwl3d.log( 2, "recvStr=" + recvStr );
					
					String bigKey = new String("bigkey");
					String jsonObject = wrapJsonObject(bigKey, recvStr);
					isParseError = !Util.jsonFindKey(jsonObject, bigKey, new String("true"));
					if(isParseError){
						String code = Util.jsonGetValue2(jsonObject, bigKey, new String("code"));
						Utilwl3d.log(2, "google Associate Error. code=" + code);
					}
					scene = SCENE_IDX.DESCRIPTION_POINT;
				}
				break;
			case SCENE_IDX.ACCOCIATE_ERR:
				setDialog(Util.getGameMessage(2024).getstring(), Util.getGameMessage(2025).getstring(), string.Empty, string.Empty);
				scene = SCENE_IDX.ACCOCIATE_ERR_WAIT;
				break;
			case SCENE_IDX.ACCOCIATE_ERR_WAIT:
				if(optionIndex == 0){
					scene = SCENE_IDX.END;
				}
				break;
			#endregion
			#region アカウント説明
			case SCENE_IDX.DESCRIPTION_POINT:
			{
				// Puts the generated ID and password into message 2097; message 2098 is appended
				// only when pointName is not null. The scene then goes straight to END.
				String message = Utilwl3d.replaceString(	Util.getGameMessage(2097), 
																							miveVan.Mem.String.alloc("<CONNECT_ID>"), 
																							miveVan.Mem.String.alloc(genConnectID));
				message = Utilwl3d.replaceString(	message, 
																		miveVan.Mem.String.alloc("<CONNECT_PW>"), 
																		miveVan.Mem.String.alloc(genConnectPW));
				
				string originalMessage = message.getstring();
				
				wrap.String pointName = null;
				string descriptionMessage = originalMessage;
				if(pointName != null)
				{
					string appendMessage = Utilwl3d.replaceString(Util.getGameMessage(2098), Mem.String.alloc("<POINT_NAME>"), pointName).getstring();
					descriptionMessage += "@n@n" + appendMessage;
				}
				
				scene = SCENE_IDX.END;
				break;
			}
			// Button 0 starts the screenshot coroutine; SCREEN_SHOT then polls screenshotFinished
			// and stays put while it is 1.
			case SCENE_IDX.DESCRIPTION_POINT_WAIT:
				if(optionIndex == 0)
				{
					screenshot();
					scene = SCENE_IDX.SCREEN_SHOT;
				}
				break;
			case SCENE_IDX.SCREEN_SHOT:
				// 2 means the picture was saved and -1 means it failed; each shows its own message
				// with button 2099.
				if(screenshotFinished == 2){
					setDialog(Util.getGameMessage(2037).getstring(), Util.getGameMessage(2099).getstring(), string.Empty, string.Empty);
					scene = SCENE_IDX.SCREEN_SHOT_WAIT;
				}else if(screenshotFinished == -1){
					setDialog(Util.getGameMessage(2048).getstring(), Util.getGameMessage(2099).getstring(), string.Empty, string.Empty);
					scene = SCENE_IDX.SCREEN_SHOT_ERROR;
				}
				break;
			case SCENE_IDX.SCREEN_SHOT_WAIT:
				if(optionIndex == 0){
					scene = SCENE_IDX.END;
				}
				break;
			case SCENE_IDX.SCREEN_SHOT_ERROR:
				if(optionIndex == 0){
					scene = SCENE_IDX.END;
				}
				break;
			#endregion
			// closeLayer clears m_bOpenFlag, so this call returns false and the owner can see the
			// flow has ended.
			case SCENE_IDX.END:
				isProcess = false;
				closeLayer();
				break;
			default:
				break;
			}
			
			return m_bOpenFlag;
		}

		/// <summary>
		/// Does no per-frame work; it only reports whether the layer is open.
		/// </summary>
		public bool proceed(float flameTime)
		{
			if (!m_bOpenFlag) {
				return false;
			}
			
			return m_bOpenFlag;
		}
		
		/// <summary>
		/// Closes the wait dialog and rebuilds the selectable one with index 0 selected. button2
		/// counts only when non-empty, and button3 only when button2 also does; e.g.
		/// ("msg","OK","","") gives one button. The frame height follows the widest label in
		/// FONT_TINY.
		/// </summary>
		private void setDialog(string message, string button1, string button2, string button3)
		{
			for (int i = 0; i < oldDialogStr.Length; i++)
			{
				oldDialogStr[i] = nowDialogStr[i];
			}
			
			nowDialogStr[0] = message;
			nowDialogStr[1] = button1;
			nowDialogStr[2] = button2;
			nowDialogStr[3] = button3;

			showConnectInfo(false);

			if (m_accoutDataTransferDialog == null)
				m_accoutDataTransferDialog = new UI_MessageDialog();

			m_accoutDataTransferDialog.Clear(13);
			m_accoutDataTransferDialog.SetCustomSelect(true);
			m_accoutDataTransferDialog.SetSelectIndex(0);

			drawLib.Font fnt = Utilwl3d.FONT_TINY;
			int stringMaxLength = 0;
			stringMaxLength = fnt.getBBoxWidth(button1);
			int labelNum = 1;
			if (button2 != null && !string.Empty.Equals(button2))
			{
				int buttonLength = fnt.getBBoxWidth(button2);
				if (buttonLength > stringMaxLength)
				{
					stringMaxLength = buttonLength;
				}
				labelNum++;

				if (button3 != null && !string.Empty.Equals(button3))
				{
					buttonLength = fnt.getBBoxWidth(button3);
					if (buttonLength > stringMaxLength)
					{
						stringMaxLength = buttonLength;
					}
					labelNum++;
				}
			}

			m_accoutDataTransferDialog.SetButtonNum(labelNum);
			m_accoutDataTransferDialog.SetString(message);
			m_accoutDataTransferDialog.SetButtonText(0, button1);
			if (labelNum >= 2)
				m_accoutDataTransferDialog.SetButtonText(1, button2);
			if (labelNum >= 3)
				m_accoutDataTransferDialog.SetButtonText(2, button3);
			
			m_accoutDataTransferDialog.SetFrameY(stringMaxLength);
			
			m_accoutDataTransferDialog.SetCenteringMode(true);
			m_accoutDataTransferDialog.SetCalcSize((String) null, 0, 0);
			m_accoutDataTransferDialog.setCenterPos();

			m_accoutDataTransferDialog.Open();
			
			// Marks the layer open, since this is how the dialog becomes visible.
			m_bOpenFlag = true;
		}
		
		/// <summary>
		/// Draws nothing before initialize, without a Graphics object, or while closed; the
		/// selectable dialog takes priority over the wait dialog.
		/// </summary>
		public void draw(drawLib.Graphics g)
		{
			if (m_iGDS == null) {
				return;
			}
			
			if (g == null) {
				return;
			}
			
			if (!m_bOpenFlag){
				return;
			}

			if (m_accoutDataTransferDialog != null && m_accoutDataTransferDialog.IsOpen())
			{
				m_accoutDataTransferDialog.Draw(g, false, Utilwl3d.DISPLAY_COFS_X, Utilwl3d.DISPLAY_COFS_Y);
			}
			else if(m_infoDiag != null && m_infoDiag.IsOpen())
			{
				m_infoDiag.Draw(g, false, Utilwl3d.DISPLAY_COFS_X, Utilwl3d.DISPLAY_COFS_Y);
			}
		}

		public bool isReturnMenu()
		{
			return false;
		}
		
		/// <summary>
		/// Recomputes the size and centre of each existing dialog after a screen rotation.
		/// </summary>
		public void rotateSetting()
		{
			if (m_accoutDataTransferDialog != null)
			{
				m_accoutDataTransferDialog.rotateSetting(0,0,false);
				m_accoutDataTransferDialog.SetCalcSize((String) null, 0, 0);
				m_accoutDataTransferDialog.setCenterPos();
			}
			
			if(m_infoDiag != null)
			{
				m_infoDiag.rotateSetting(0,0,false);
				m_infoDiag.SetCalcSize((String) null, 0, 0);
				m_infoDiag.setCenterPos();
			}
		}
		
		/// <summary>
		/// Real builds use index 0 and all others, including the Unity dev build, use index 2; e.g.
		/// ASSOCIATE gives domain + urls[6] + "&amp;connect_app_id=" + appId. '&amp;' works because
		/// each path already has a query.
		/// </summary>
		public String getUrl(CONNECT_TYPE index)
		{
			String url = null; 
			if (AppInfo.buildSetting != AppInfo.BUILD_TYPE.BUILD_UNITY_DEV) {
				if(AppInfo.buildSetting == AppInfo.BUILD_TYPE.BUILD_CONNECT_REAL) {
					url = new String(connectApiDomains[0]);
				} else  {
					url = new String(connectApiDomains[2]);
				}
			} else {
				url = new String(connectApiDomains[2]);
			}
			url += new String(urls[(int)index]);
			url += new String("&connect_app_id=" + appId);

			return url;
		}
		
		/// <summary>
		/// Same selection as getUrl, but over the relay domains.
		/// </summary>
		public String getConnectWebUrl(CONNECT_TYPE index)
		{
			String url = null;
			if (AppInfo.buildSetting != AppInfo.BUILD_TYPE.BUILD_UNITY_DEV) {
				if(AppInfo.buildSetting == AppInfo.BUILD_TYPE.BUILD_CONNECT_REAL) {
					url = new String(connectRelayApiDomains[0]);
				} else  {
					url = new String(connectRelayApiDomains[2]);
				}
			} else {
				url = new String(connectRelayApiDomains[2]);
			}
			url += new String(urls[(int)index]);
			url += new String("&connect_app_id=" + appId);

			return url;
		}
		
		/// <summary>
		/// Same build selection over ekoApiDomains, but without the app id parameter.
		/// </summary>
		public String getLocalURL(CONNECT_TYPE index)
		{
			String url = null;
			if (AppInfo.buildSetting != AppInfo.BUILD_TYPE.BUILD_UNITY_DEV) {
				if (AppInfo.buildSetting == AppInfo.BUILD_TYPE.BUILD_CONNECT_REAL) {
					url = new String(ekoApiDomains[0]);
				} else {
					url = new String(ekoApiDomains[2]);
				}
			} else {
				url = new String(ekoApiDomains[2]);
			}
			url += new String(urls[(int)index]);
			
			return url;
		}
		
		/// <summary>
		/// Builds {"&lt;bigKey&gt;":&lt;jsonObject&gt;} by plain concatenation, so the input must
		/// already be a valid JSON value.
		/// </summary>
		public wrap.String wrapJsonObject(wrap.String bigKey, wrap.String jsonObject)
		{
			wrap.String preString = new wrap.String("{\"") + bigKey + new wrap.String("\":");
			wrap.String postString = new wrap.String("}");
			
			wrap.String str = preString + jsonObject + postString;
			
			return str;
		}
		
		public void saveConnectAccount(wrap.String encId, wrap.String encPw)
		{
			wrap.JavaNativeInterface.saveTransferAccountData(encId, encPw);
		}
		
		public void saveConnectSessionId(wrap.String sessionId)
		{
			wrap.JavaNativeInterface.setAppInfoCookie(sessionId);
		}
		
		/// <summary>
		/// false only closes the wait dialog and keeps the object; true reuses an open one, or else
		/// builds message 1782 opaque and centred with no wait mark.
		/// </summary>
		private void showConnectInfo(bool show)
		{
			if(!show)
			{
				if(m_infoDiag != null)
				{
					m_infoDiag.Close();
				}
				return;
			}
			
			if(m_infoDiag != null && m_infoDiag.IsOpen())
			{
				return;
			}
			
			if(m_infoDiag == null)
			{
				m_infoDiag = new UI_MessageDialog();
			}
			
			m_infoDiag.Clear(1);
			m_infoDiag.SetNoDrawWaitMarkMode(true);
			m_infoDiag.SetCenteringMode(true);
			m_infoDiag.SetBackAlpha(255);
			m_infoDiag.SetString(Util.getGameMessage(1782));

			m_infoDiag.SetCalcSize((String) null, 0, 0);
			m_infoDiag.setCenterPos();

			m_infoDiag.Open();
		}
		
		/// <summary>
		/// 0 before any capture, 1 while pending, 2 when saved, -1 on failure; SCREEN_SHOT polls
		/// it.
		/// </summary>
		private int screenshotFinished;
		private void screenshot()
		{
			GameLoop.startCoroutine(new GameLoop.CoroutineFunc(screenshotEnumerator));
		}
		
		/// <summary>
		/// Waiting for the end of the frame lets ReadPixels copy a fully drawn frame rather than a
		/// partial one.
		/// </summary>
		private IEnumerator screenshotEnumerator()
		{
			screenshotFinished = 1;
			yield return new WaitForEndOfFrame();
			screenshot_sub();
		}
		
		private void screenshot_sub()
		{
			int width = wrap.Display.getWidth();
			int height = wrap.Display.getHeight();
			
			Texture2D screenShotImage = new Texture2D(width, height, TextureFormat.RGB24, false);
			Rect screenShotRect = new Rect(0, 0, width, height);
			screenShotImage.ReadPixels(screenShotRect, 0, 0);
			screenShotImage.Apply();
			
			// Four bytes per pixel (R, G, B, alpha 255), each channel scaled from 0..1 to 0..255;
			// e.g. a 2×2 screen gives 16 bytes, and red 0.5 becomes 127.
			byte[] pixelBytes = new byte[width*height*4];
			Color[] colors = screenShotImage.GetPixels(0);
			for (int i = 0; i < width*height; i++) {
				pixelBytes[i * 4] = (byte)(colors[i].r * 255);
				pixelBytes[i * 4 + 1] = (byte)(colors[i].g * 255);
				pixelBytes[i * 4 + 2] = (byte)(colors[i].b * 255);
				pixelBytes[i * 4 + 3] = 255;
			}

			colors = null;
			// The texture is destroyed once its pixels are copied, so only the byte array is kept.
			UnityEngine.Object.DestroyObject(screenShotImage);
			
			string savePath;
			// Mobile players write to the temporary cache, while other platforms write one folder
			// above the data path.
			if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
				savePath = Application.temporaryCachePath + "/snapdata";
			} else {
				savePath = Application.dataPath + "/../snapdata";
			}

			// -1 is set before savePicture, so a false return reads as failure; any exception also
			// gives -1.
			try {
				File.WriteAllBytes(savePath, pixelBytes);
				screenshotFinished = -1;
				Debug.Log("ScreenShot : " + savePath);

				if(ScreenShot.savePicture(savePath, width, height)){
					screenshotFinished = 2;
				}
			} catch(System.Exception e) {
				Utilwl3d.log(4, "CCreateConnectAccountWindow.screenshot_sub: e=" + e.ToString());
				screenshotFinished = -1;
			}
		}

		private bool m_requestInputKey;
		private int m_inputChannelId;
		private wrap.String m_inputText;
		private bool m_createNewAccount = false;
		/// <summary>
		/// True after a successful create reply, unless association later failed at the transport
		/// level.
		/// </summary>
		public bool isCreateNewAccount(){ return m_createNewAccount; }
	}
}
