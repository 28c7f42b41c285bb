/*
 * Runs the startup step that asks the native side whether the app may log in, lets the user choose
 * or create a linked account, and then hands over to the news game mode. cleanUp fetches the
 * shared game data, graphics and background objects, and it must run before proceed does anything,
 * because proceed returns while the game data is null. proceed advances a per-frame state machine
 * held in m_mode. keyEventProceed and draw read the same mode to send input and drawing to the
 * account data transfer or to the error dialog. Every failure path opens a dialog through
 * setError, and closing that dialog quits the application.
 */
using System;
using UnityEngine;
using wrap;
using AppDriver.Android;
using misaRex;
using util;
using belmelin;
using miveVan;

namespace mainMode
{
	public class ModeConnectAccount : IMainMode
	{
		InstanceManager m_im = InstanceManager.getInstance();
		
		/// <summary>
		/// These are the values of m_mode, and proceed, keyEventProceed and draw each switch on
		/// them. ERR_MODE below is the state that setError enters.
		/// </summary>
		private const int MODE_START = 0;
		private const int MODE_WAIT_NATIVE_LOGIN = 1;
		private const int MODE_SELECT = 2;
		private const int MODE_EXIT = 3;
		private const int MODE_LOGO = 4;
		private const int MODE_CONNECT_ACCOUNT = 5;	// 連携アカウントの作成を待つ
		
		private const int ERR_MODE = -1;

		private const int ERR_TYPE_DEFAULT = 0;
		private const int ERR_TYPE_GOSITE = 1;

		// ログイン可否
		private const int LOGIN_STATUS_OK = 1;
		/// <summary>
		/// These are compared against the native login check result. In MODE_START, any value other
		/// than OK or UNKNOWN leads to the error dialog. In MODE_SELECT, only NG does, and any
		/// other value keeps waiting.
		/// </summary>
		private const int LOGIN_STATUS_UNKNOWN = 0;
		private const int LOGIN_STATUS_NG = -1;

		/// <summary>
		/// These message ids are passed to util.Util.getGameMessage to build the dialog texts.
		/// </summary>
		private const int GMM_GOSITE = 1778;
		private const int GMM_CONFIRM_CONNECT_ACCOUNT = 1779;
		private const int GMM_OK = 1784;

		private int m_mode = 0;
		/// <summary>
		/// setError stores this so that the ERR_MODE step knows, once the dialog closes, whether to
		/// open the web index before quitting.
		/// </summary>
		private int m_errType = 0;

		private GameDataSet m_iGDS;
		private drawLib.Graphics m_iGraphics;
		private drawLib.UI_MessageDialog m_dialog;

		private GameStartBackgroundDraw m_gsbd = null;
		private bool m_loginPossible = false;
		/// <summary>
		/// This is set the first time the create-account window is offered. Nothing in this class
		/// clears it, so a second missing-credentials result goes straight to the error dialog.
		/// </summary>
		private bool m_connectAccountAsked = false;

		private drawLib.ImageHolder m_logoImage;
		private drawLib.ImageHolder[] m_ratingImage;
		/// <summary>
		/// Start time in milliseconds for the logo step. The step ends once more than 3000 ms have
		/// passed.
		/// </summary>
		private long m_logoTimer = 0;

		// 引き継ぎデータ転送クラス
		private FirstAccountDataTransfer m_firstAccountDataTransfer;
		
		// マルチタッチ用
		private util.MultiKeyInput m_multiKeyInput = new util.MultiKeyInput();

		public ModeConnectAccount()
		{
			initialize ();
		}
		
		// create時、または再開時に１回だけ呼ばれます
		public void initialize()
		{
			m_mode = MODE_START;
		}

		// SessionCleari時にCOREから１回だけ呼ばれます
		public void cleanUp()
		{
			// The shared objects are cached here, not in the constructor, and proceed and setError
			// depend on m_iGDS and m_gsbd being set by this call.
			m_iGDS = (GameDataSet)m_im.getInstance(INSTANCEID.GAMEDATASET);
			m_iGraphics = (drawLib.Graphics)m_im.getInstance(INSTANCEID.GRAPHICS);
			m_gsbd = (GameStartBackgroundDraw)m_im.getInstance(INSTANCEID.GAMESTART_BACKGROUND_DRAW);

			m_gsbd.cleanUp();
			// setError undoes this by passing false when an error dialog opens.
			m_gsbd.showConnectInfo(true);

			m_loginPossible = false;

			m_mode = MODE_START;

			// Tracker registration runs once per session clear. Its failures are logged inside and
			// do not stop startup.
			setAppDriver();
		}

		public void restart()
		{
			// Does nothing until cleanUp has cached the game data. After that, it resets the state
			// machine and re-enters the connect-account game mode.
			if (m_iGDS != null)
			{
				initialize();
				
				m_iGDS.openWebIndex(6);
				m_iGDS.setGameMode(GameDataSet.GAMEMODE.CONNECT_ACCOUNT, "GameMain.initialize()");

			}
		}
		
		// SessionClear時にCOREから１回だけ呼ばれます
		public void exitDraw(misaRex.GameDataSet.GAMEMODE nextGameMode)
		{
		}

		// SessionClear2時にCOREから１回だけラストで呼ばれます
		public void exit()
		{
			// Releases the dialog, the input and the images, and nulls each field so a repeated
			// exit skips them. setError creates the input object again if it is needed.
			if (m_dialog != null)
			{
				m_dialog.exit();
				m_dialog = null;
			}
			
			if ( m_multiKeyInput != null )
			{
				m_multiKeyInput.cleanup();
				m_multiKeyInput = null;
			}

			if ( m_ratingImage != null )
			{
				for (int idx = 0; idx < m_ratingImage.Length; idx++)
				{
					if (m_ratingImage[idx] != null)
					{
						m_ratingImage[idx].dispose();
						m_ratingImage[idx] = null;
					}
				}
				
				m_ratingImage = null;
			}

			if ( m_logoImage != null )
			{
				m_logoImage.dispose();
				m_logoImage = null;
			}

		}

		// 再開
		public void start()
		{
			// Hides the start background object of the GameLoop scene object when it is present
			// and active. Each lookup is null-checked, so a missing object or component is
			// ignored.
			GameObject gameLoop = GameObject.Find("GameLoop");
			if ( gameLoop != null )
			{
				GameLoop gl = gameLoop.GetComponent<GameLoop>();
				if ( gl != null )
				{
					if ( gl.m_startBackground != null )
					{
						if ( gl.m_startBackground.activeSelf )
						{
							gl.m_startBackground.SetActive(false);
						}
					}
				}
			}
		}		

	///////////////////
	// 更新
	///////////////////
		// フレーム内で１回だけ呼ばれます
		public void proceed()
		{
			// Nothing advances until cleanUp has set the game data and the resume phase is back at
			// INIT.
			if (m_iGDS == null || m_iGDS.getResumePhase() != GameDataSet.ResumePhase.INIT) return;
			
			/**	モード毎の処理	**/
			switch (m_mode)
			{
			case MODE_LOGO:
				// Example: with m_logoTimer at 10000 and now at 13001, diff is 3001, so the mode
				// returns to MODE_START (0).
				long now = JavaSystem.currentTimeMillisStatic();
				long diff = now - m_logoTimer;
				if (diff > 3000) m_mode = 0;
				break;

			case MODE_START:
				Utilwl3d.log(Utilwl3d.LOG_THROUGH, "ModeConnectAccount.proceed()::MODE_START");
				
				int loginPossible = checkLoginPossible();
				
				if (loginPossible == LOGIN_STATUS_OK)
				{
					// ログイン可能
					m_mode = MODE_EXIT;
				}
				else if (loginPossible == LOGIN_STATUS_UNKNOWN) 
				{
					// selectConnectAccount starts the native account chooser. In the dev Unity
					// build it returns true without a native call, so the flow still moves on to
					// waiting.
					if (!selectConnectAccount())
					{
						setError(ERR_TYPE_DEFAULT);
						return;
					}
					m_mode = MODE_WAIT_NATIVE_LOGIN;	//アカウント切り替え選択処理へ
				}
				else
				{
					setError(ERR_TYPE_DEFAULT);
				}

				break;

			// This is polled every frame until the native side reports that the login phase has
			// finished. The transfer object is fetched and reset only when the transfer feature is
			// on, and the later steps use it only under the same check.
			case MODE_WAIT_NATIVE_LOGIN:
				//選択したカウント情報取得処理へ
				if(JavaNativeInterface.isFinishedNativeLoginPhase() > 0)
				{
					m_mode = MODE_SELECT;

					if ( CAccountDataTransferWindow.useAccountDataTransfer() )
					{
						m_firstAccountDataTransfer = FirstAccountDataTransfer.getInstance();
						m_firstAccountDataTransfer.cleanUp();
					}
				}

				break;
				
			case MODE_SELECT:

				// end stays true when the transfer feature is off, so the login check runs on the
				// first frame of this step.
				bool end = true;
				if ( CAccountDataTransferWindow.useAccountDataTransfer() )
				{
					end = m_firstAccountDataTransfer.isFinish();
				}

				if (end)
				{
					// An UNKNOWN result leaves the mode unchanged, so the check repeats on the
					// next frame.
					loginPossible = checkLoginPossible();
					if ( loginPossible == LOGIN_STATUS_OK )
					{
						//ログイン可能だったら
						if (CAccountDataTransferWindow.useAccountDataTransfer() )
						{
							m_firstAccountDataTransfer.delete();
						}
						m_mode = MODE_EXIT;
					}
					else if ( loginPossible == LOGIN_STATUS_NG )
					{
						// 起動条件に満たない
						setError(ERR_TYPE_DEFAULT);
					}
				}

				break;
				
			case MODE_EXIT:
				// Outside the dev Unity build, the session id and the login credentials are read
				// from the native side before checkLoginData validates them.
				if ( util.AppInfo.buildSetting != util.AppInfo.BUILD_TYPE.BUILD_UNITY_DEV )
				{
					belmelin.Utilwl3d.log(belmelin.Utilwl3d.LOG_THROUGH, "ModeConnectAccount.resumeEventProceed()");
					
					m_iGDS.m_connectSessionId = CooperationConnect.getConnectSessionIdJNI();
					util.AppInfo.LoginInfo.loginId = JavaNativeInterface.getLoginId();
					util.AppInfo.LoginInfo.loginPassword = JavaNativeInterface.getLoginPassword();
					
					belmelin.Utilwl3d.log(belmelin.Utilwl3d.LOG_THROUGH, "ModeConnectAccount.proceed()::2@loginId = " + util.AppInfo.LoginInfo.loginId + ":loginPassword = ****");
				}
					
				if (!checkLoginData())
				{
					// 連携アカウントがない: 作るか聞いて、作ったらもう一度確かめる
					if (!m_connectAccountAsked && m_iGDS.openCreateConnectAccountWindow(CCreateConnectAccountWindow.MODE.START_UP))
					{
						// After the window closes, MODE_CONNECT_ACCOUNT returns here to read and
						// check the data again. Because the flag is now set, a second failure
						// opens the error dialog.
						m_connectAccountAsked = true;
						m_mode = MODE_CONNECT_ACCOUNT;
						return;
					}
					setError(ERR_TYPE_DEFAULT);
					return;
				}

				belmelin.Utilwl3d.log(belmelin.Utilwl3d.LOG_THROUGH, "migrationId=" + belmelin.Utilwl3d.getMigrationId());
				belmelin.Utilwl3d.log(belmelin.Utilwl3d.LOG_THROUGH, "smartphoneMigrationId=" + belmelin.Utilwl3d.getSmartphoneMigrationId());
					
					//外部アプリの情報設定
				if (!setAppInfo())
				{
					// A failed market lookup also ends in the error dialog instead of continuing
					// to NEWS.
					setError(ERR_TYPE_DEFAULT);
					return;
				}
					
				util.AppInfo.log();

				// This is the only place where the flow leaves this mode, and the next game mode
				// is NEWS.
				m_iGDS.setGameMode(GameDataSet.GAMEMODE.NEWS, "ModeConnectAccount.MODE_EXIT");
				
				break;
					
			case MODE_CONNECT_ACCOUNT:
				// Waits for the create-account window opened in MODE_EXIT to close, whatever its
				// outcome, and then checks the login data again.
				if (!m_iGDS.m_createConnectAccountWindow.isOpenLayer())
				{
					m_mode = MODE_EXIT;
				}
				break;

			case ERR_MODE:
				// Once the dialog has been closed by input, the application quits. For
				// ERR_TYPE_GOSITE, the web index is opened first.
				if ( m_dialog != null && !m_dialog.IsOpen() )
				{
					if ( m_errType == ERR_TYPE_GOSITE )
					{
						m_iGDS.openWebIndex(6);
					}
					
					util.Util.ApplicationQuit(true);
				}
				break;
			}
		}

		// フレーム内でキー入力毎に呼ばれます
		public void keyEventProceed()
		{
			// Input goes to the transfer screen in MODE_SELECT and to the open error dialog in
			// ERR_MODE. Every other mode ignores it.
			switch (m_mode)
			{
			case MODE_SELECT:
				//アカウントデータ転送クラスに通知
				if ( CAccountDataTransferWindow.useAccountDataTransfer() )
				{
					m_firstAccountDataTransfer.keyEventProceed(m_multiKeyInput);
				}
				break;
				
			case ERR_MODE:
				if ( m_dialog != null && m_dialog.IsOpen() )
				{
					m_dialog.KeyInput(m_multiKeyInput);
				}
				break;
			}
		}

		public void draw()
		{			
			// The shared start background is drawn in every mode except the logo, which paints its
			// own white screen.
			if (m_mode != MODE_LOGO)
			{
				m_gsbd.draw(GetType().Name);
			}
			
			// WL3GUIシステムの変数をPush、新たな変数を登録
			GuiManPushData pushLayer = GuiManager.pushSetting(
				"drawLib",
				3500,
				(LayoutObject)null
			);
			
			drawLib.Graphics g = (drawLib.Graphics)m_im.getInstance(INSTANCEID.GRAPHICS);
			
			switch(m_mode)
			{
			case MODE_LOGO:
				GuiManager.setColor(drawLib.Graphics.getColorOfRGB(255, 255, 255));
				GuiManager.fillRectDirect(0, 0, LayoutObject.ScreenWidth, LayoutObject.ScreenHeight, 0);
				
				if ( m_logoImage != null )
				{
					// The logo image is centered horizontally at the top. The corporate logo is
					// drawn only together with it, centered near the bottom above the menu space.
					GuiManager.drawImage(m_logoImage.getImage(), (int)LayoutObject.getCenterPositionX(m_logoImage.getImage().getWidth(), false), 0, 1);
					GuiManager.drawImageCenter(GuiImageIndex.IMAGE_NO.TITMENU_CORP_LOGO, LayoutObject.VirtualScrWidth>>1, LayoutObject.VirtualScrHeight - 30 - ResolutionSetting.menuSpaceH(), 10);
				}
				
				int wx = 0;
				if ( m_ratingImage != null )
				{
					for (int idx = 0; idx < m_ratingImage.Length; idx++)
					{
						if (m_ratingImage[idx] != null)
						{
							wrap.Image image = m_ratingImage[idx].getImage();
							if ( image != null )
							{
								GuiManager.drawImage(image, 20 + idx*wx, 20, 10);
								
								wx += (int)LayoutObject.getAdjustPositionX(image.getWidth()+5);
							}
						}
					}
				}
				
				break;
				
			case MODE_SELECT:
				if ( CAccountDataTransferWindow.useAccountDataTransfer() )
				{
					// The transfer screen is drawn only until it reports finished, which is the
					// same point at which proceed runs the login check.
					if ( !m_firstAccountDataTransfer.isFinish() )
					{
						m_firstAccountDataTransfer.draw();
					}
				}
				break;
			
			case ERR_MODE:
				if ( m_dialog.IsOpen() )
				{
					m_dialog.Draw(g, false, Utilwl3d.DISPLAY_COFS_X, Utilwl3d.DISPLAY_COFS_Y);
				}
				break;
			}
			
			// WL3GUIシステムの変数をPop、元の変数に戻す
			GuiManager.popSetting(pushLayer);
		}
		
		public void resumeEventProceed()
		{
			
		}

		public void rotateSetting()
		{
			// Forwards orientation changes to whichever of the background and transfer objects
			// exist. The background is null until cleanUp runs, and the transfer object stays null
			// until the native login phase ends with the feature on.
			if ( m_gsbd != null )
			{
				m_gsbd.rotateSetting();
			}
			
			if ( m_firstAccountDataTransfer != null )
			{
				m_firstAccountDataTransfer.rotateSetting();
			}
		}
		
		/// <summary>
		/// Fails only outside the dev Unity build, and only when the login id or password is
		/// missing and the connect session id is also empty. Example: an empty login id with a
		/// non-empty session id passes, because either credentials or a session id are enough.
		/// </summary>
		private bool checkLoginData()
		{
			if ( util.AppInfo.buildSetting != util.AppInfo.BUILD_TYPE.BUILD_UNITY_DEV )
			{
				if (util.AppInfo.LoginInfo.loginId == null || util.AppInfo.LoginInfo.loginId.length == 0 ||
				    util.AppInfo.LoginInfo.loginPassword == null || util.AppInfo.LoginInfo.loginPassword.length == 0 )
				{
					if ( m_iGDS.m_connectSessionId == null || m_iGDS.m_connectSessionId.Length == 0 )
					{
						belmelin.Utilwl3d.log(belmelin.Utilwl3d.LOG_ERROR, "ModeConnectAccount.checkLoginData():coonectId error");
						return false;
					}
				}
			}
			
			return true;
		}
		
		/// <summary>
		/// Returns LOGIN_STATUS_OK directly in the dev Unity build. Otherwise it passes the native
		/// result through unchanged, and callers compare it against the three LOGIN_STATUS
		/// constants.
		/// </summary>
		private int checkLoginPossible()
		{
			int ret = LOGIN_STATUS_OK;
			
			//Unityビルドだったら無条件で起動
			if ( util.AppInfo.buildSetting == util.AppInfo.BUILD_TYPE.BUILD_UNITY_DEV )
			{
				return ret;
			}

			//アプリの起動チェック処理を呼び出す
			ret = JavaNativeInterface.getLoginPossible();
			
			return ret;
		}
		
		//アカウント切り替え呼出処理
		private bool selectConnectAccount()
		{
			bool ret = true;
			
			//Unityビルドだったら無条件で起動
			if ( util.AppInfo.buildSetting != util.AppInfo.BUILD_TYPE.BUILD_UNITY_DEV )
			{
				ret = JavaNativeInterface.startActivityAppli();
			}

			return ret;
		}

		/// <summary>
		/// Resets the input state and creates the dialog if needed, hides the connection notice on
		/// the background, fills the dialog for the given type and switches to ERR_MODE. Any type
		/// other than ERR_TYPE_GOSITE gets the default dialog with a message only.
		/// </summary>
		private void setError(int type)
		{
			if ( m_multiKeyInput == null )
			{
				m_multiKeyInput = new util.MultiKeyInput();
			}
			m_multiKeyInput.cleanup();
			
			if ( m_dialog == null )
			{
				m_dialog = new drawLib.UI_MessageDialog();
			}
			
			m_gsbd.showConnectInfo(false);
			
			switch(type)
			{
			case ERR_TYPE_GOSITE:
				m_dialog.Clear(13);
				
				// The site dialog gets one centered button with the OK text, and index 0 is
				// preselected.
				m_dialog.SetCustomSelect(true);
				m_dialog.SetButtonNum(1);
				m_dialog.SetButtonText(0, util.Util.getGameMessage(GMM_OK));
				
				m_dialog.SetString(util.Util.getGameMessage(GMM_GOSITE));
				m_dialog.SetCenteringMode(true);
				m_dialog.SetCalcSize((wrap.String)null, 0, 0);
				m_dialog.setCenterPos();
				m_dialog.Open();
				
				m_dialog.SetSelectIndex(0);
				
				break;

			case ERR_TYPE_DEFAULT:
			default:
				m_dialog.Clear(13);
				
				m_dialog.SetString(util.Util.getGameMessage(GMM_CONFIRM_CONNECT_ACCOUNT));
				m_dialog.SetCalcSize((wrap.String)null, 0, 0);
				m_dialog.setCenterPos();
				m_dialog.Open();
				
				break;
			}
			
			m_mode = ERR_MODE;
			m_errType = type;
		}

		/**	マーケット情報の設定	**/
		private bool setAppInfo()
		{
			// Maps the application id to the global market setting, and unmatched ids fall back to
			// NO_MARKET. It returns false only when an exception is thrown during the mapping, and
			// MODE_EXIT turns that into the error dialog.
			bool isSetAppInfo = true;
			try {
				switch(util.AppInfo.appId) {
				case util.AppInfo.FLW_APPLICATION_ID.EQUESTA_GOOGLE_PLAY_STORE_APPLICATION_ID:
				case util.AppInfo.FLW_APPLICATION_ID.MY_ISLAND_GOOGLE_PLAY_STORE_APPLICATION_ID:
				case util.AppInfo.FLW_APPLICATION_ID.ANDROID_WL2D3D_WOOLE_0_CLEAR:
				case util.AppInfo.FLW_APPLICATION_ID.ANDROID_WL2D3D_AUDIBLE:
				case util.AppInfo.FLW_APPLICATION_ID.ANDROID_WL2D3D_GOOGLE_PLAY:
					util.AppInfo.market = util.AppInfo.MARKET.GOOGLE_PLAY;
					break;
				case util.AppInfo.FLW_APPLICATION_ID.EQUESTA_SMART_PASS_ROMKIYA_APPLICATION_ID:
					util.AppInfo.market = util.AppInfo.MARKET.AU_SMART;
					break;
				case util.AppInfo.FLW_APPLICATION_ID.EQUESTA_D_MENU_APPLICATION_ID:
					util.AppInfo.market = util.AppInfo.MARKET.D_MENU;
					break;
				case util.AppInfo.FLW_APPLICATION_ID.EQUESTA_APP_STORE_APPLICATION_ID:
				case util.AppInfo.FLW_APPLICATION_ID.MY_ISLAND_APP_STORE_APPLICATION_ID:
				case util.AppInfo.FLW_APPLICATION_ID.ANDROID_WL2D3D_KINDLE_FIRE_NEW_FLORIA:
					util.AppInfo.market = util.AppInfo.MARKET.APPLE_STORE;
					break;
				case util.AppInfo.FLW_APPLICATION_ID.EQUESTA_T_STORE_APPLICATION_ID:
				case util.AppInfo.FLW_APPLICATION_ID.WOOLE_T_STORE_APPLICATION_ID:
					util.AppInfo.market = util.AppInfo.MARKET.T_STORE;
					break;
				case util.AppInfo.FLW_APPLICATION_ID.EQUESTA_NOMARKET_STORE_APPLICATION_ID:
					util.AppInfo.market = util.AppInfo.MARKET.N_STORE;
					break;
				case util.AppInfo.FLW_APPLICATION_ID.EQUESTA_TWM_STORE_APPLICATION_ID:
					util.AppInfo.market = util.AppInfo.MARKET.TWM;
					break;
				default:
					util.AppInfo.market = util.AppInfo.MARKET.NO_MARKET;
					break;
				}
			} catch (Exception e) {
				Utilwl3d.log( Utilwl3d.LOG_ERROR, "ModeConnectAccount.setAppInfo() error=" + e.ToString());
				isSetAppInfo = false;
			}

			return isSetAppInfo;
		}

		/**	AppDriverして起動はここだけに集約する	**/
		public void setAppDriver() {
			// Registers with the AppDriver tracker once the native side supplies a site id and
			// key. A site id of -1 or an empty key skips registration, and development builds
			// switch the tracker to test mode. Any exception is logged and swallowed, so cleanUp
			// still finishes.
			try {
				int siteId = JavaNativeInterface.getAppDriverSiteId();
				string siteKey = JavaNativeInterface.getAppDriverSiteKey().ToString();
				if (siteId == -1 || siteKey == null || siteKey.Length <= 0) {
					return;
				}
				if ((int)util.AppInfo.buildSetting == (int)util.AppInfo.BUILD_TYPE.BUILD_DEVELOPMENT) {
					AppDriverTracker.setTestMode(true);
				}
				var uid = JavaNativeInterface.getAndroidId();
				belmelin.Utilwl3d.log(belmelin.Utilwl3d.LOG_THROUGH, "setAppDriver() siteId=" + siteId + "::siteKey=****::uid=" + uid);

				AppDriverTracker.requestAppDriver(siteId, siteKey, AppDriverTracker.PROMTION_MODE);
				belmelin.Utilwl3d.log(belmelin.Utilwl3d.LOG_THROUGH, "setAppDriver() AppDriver Success!");
			}
			catch (Exception e) {
				belmelin.Utilwl3d.log(belmelin.Utilwl3d.LOG_ERROR, "setAppDriver() error:" + e.ToString());
			}

		}
	}
}
