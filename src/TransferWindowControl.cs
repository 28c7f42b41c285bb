/*
 * Runs the account transfer window as a state machine. setMode opens or reuses the dialog for a
 * Mode and swaps the close and back buttons, and Update polls that dialog's status each frame to
 * pick the next mode. initialize must run first: it creates the shared DialogWindow that setMode,
 * openDialog and updateAssociate all use, then enters TopMenu. Associate runs a second state
 * machine in m_subMode, advanced partly by updateAssociate and partly by DialogWindow callbacks.
 * It ends in Finish, whose message callback tells the account data transfer window to finish and
 * close.
 */
using System;
using UnityEngine;

/// <summary>
/// 引き継ぎ設定画面の制御
/// </summary>
public class TransferWindowControl : MonoBehaviour
{
	/// <summary>
	/// Top-level phases, held in m_mode. Error opens nothing itself: openDialog is called just
	/// before entering it, and that dialog's callback returns to TopMenu.
	/// </summary>
	public enum Mode
	{
		TopMenu = 0,						//トップメニュー表示
		Create,								//アカウント作成
		Execution,							//アカウント引き継ぎ
		Associate,							//アカウント紐付け
		Finish,								//終了画面表示
		Error,								//エラー画面表示
	};

	/// <summary>
	/// Sub-states of Associate, kept in m_subMode. updateAssociate advances INIT, REQUEST and
	/// RESPONSE, while SELECT and ERROR wait for a DialogWindow callback to set the next value.
	/// FINISH makes updateAssociate return false.
	/// </summary>
	private const int MODE_ASSOCIATE_INIT  		 = 0;					//紐付け準備開始
	private const int MODE_ASSOCIATE_SELECT  	 = 1;					//アカウント選択待ち
	private const int MODE_ASSOCIATE_REQUEST 	 = 2;					//HttpRequest開始
	private const int MODE_ASSOCIATE_RESPONSE	 = 3;					//HttpRequest待ち
	private const int MODE_ASSOCIATE_ERROR 		 = 4;					//エラー
	private const int MODE_ASSOCIATE_FINISH 	 = 5;					//処理終了

	[SerializeField] private GameObject m_topMenuDialogPrefab;         		//トップメニューダイアログの PREFAB
	[SerializeField] private GameObject m_transferCreateDialogPrefab;     	//アカウント作成ダイアログの PREFAB
	[SerializeField] private GameObject m_transferExecDialogPrefab;     	//アカウント引き継ぎダイアログの PREFAB

	[SerializeField] private GameObject m_windowObj;	            		//ウィンドウ本体
	[SerializeField] private GameObject m_closeButtonObj;      				//閉じるボタン
	[SerializeField] private GameObject m_backButtonObj;            		//戻るボタン
	[SerializeField] private GameObject m_loadingObj;						//ロード表示
	[SerializeField] private GameObject m_dialogPrefab;            		    //ダイアログウィンドウのPREFAB

	/// <summary>
	/// Each sub-dialog is created the first time it is opened and kept for reuse until release
	/// destroys it.
	/// </summary>
	private GameObject 			m_topMenuDialogObj = null;					//トップメニュー表示オブジェクト
	private TransferTopMenuDialog m_topMenuDialog = null;					//トップメニュー表示 Behavior

	private GameObject 			m_transferCreateDialogObj = null;			//作成画面表示オブジェクト
	private TransferCreateDialog m_transferCreateDialog = null;				//作成画面表示 Behavior

	private GameObject 			m_transferExecDialogObj = null;				//引き継ぎ画面表示オブジェクト
	private TransferExecDialog	m_transferExecDialog = null;				//引き継ぎ画面表示 Behavior

	/// <summary>
	/// This is the single DialogWindow, used for error, confirmation, loading and finish messages;
	/// it exists only after initialize has run.
	/// </summary>
	private GameObject 			m_dialogObj		= null;						//エラー画面表示オブジェクト
	private DialogWindow		m_dialogWindow	= null;						//エラー画面表示 Behavior

	private Mode				m_mode		= Mode.TopMenu;					//進行モード
	private int					m_subMode	= 0;							//進行サブモード
	/// <summary>
	/// When set, the top menu is hidden and Update jumps straight to Execution on the first frame.
	/// </summary>
	private bool				m_newGameFlag	= false;					//NewGame時立ち上げフラグ

	/// <summary>
	/// ウィンドウのセットアップ
	/// </summary>
	public void initialize(bool isNewGame)
	{
		// The shared dialog is created once, so calling initialize again reuses the existing one.
		if(m_dialogObj == null)
		{
			m_dialogObj = WLUITools.OpenPrefab(gameObject, m_dialogPrefab, true, true, 100);
			if(m_dialogObj != null)
			{
				m_dialogWindow = m_dialogObj.GetComponent<DialogWindow>();
			}
			else
			{
				// Only logs here, leaving m_dialogWindow unset.
				belmelin.Utilwl3d.log(4, m_dialogPrefab.name + " load error!");
			}
		}
		// Set before setMode so that openTopMenuDialog already sees the new-game flag and hides
		// the menu.
		m_newGameFlag = isNewGame;
		setMode(Mode.TopMenu);
		m_loadingObj.SetActive(false);
	}

	/// <summary>
	/// サブウィンドー表示モードの変更
	/// </summary>
	/// <param name="mode">変更モード</param>
	public void setMode(Mode mode)
	{
		switch(mode)
		{
			case Mode.TopMenu:
				openTopMenuDialog();					//トップメニューダイアログ表示
				break;

			case Mode.Create:
				openCreateDialog();						//アカウント作成ダイアログ表示
				break;

			case Mode.Execution:
				openExecDialog();						//アカウント引き継ぎダイアログ表示
				break;

			case Mode.Associate:						//アカウントの紐付け処理
				initAssociate();
				break;

			// Hides the main window and shows the success message; OnFinished runs when that
			// message closes.
			case Mode.Finish:							//終了時表示
				m_windowObj.SetActive(false);
				m_dialogWindow.open(OnFinished, util.Util.getGameMessage((int)Define.STB_MESSAGE.ID.SUCCEED).getstring(),
									util.Util.getGameMessage((int)Define.STB_MESSAGE.ID.TAKEOVER_FINISH).getstring(),false);
				break;

			case Mode.Error:							//エラー処理
				break;
		}

		// Only TopMenu shows the close button; every other mode, including Finish and Error, shows
		// the back button instead.
		if(mode == Mode.TopMenu)
		{
			enableCloseButton();
		}
		else
		{
			enableBackButton();
		}
		// Stored after the dialog opens, so the next Update polls the new mode's dialog.
		m_mode = mode;
	}

	/// <summary>
	/// 更新
	/// </summary>
	void Update()
	{
		// Fetched from InstanceManager on every frame; the cast assumes the GAMEDATASET entry is a
		// misaRex.GameDataSet.
		misaRex.GameDataSet gds = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance (misaRex.INSTANCEID.GAMEDATASET);
		switch(m_mode)
		{
			case Mode.TopMenu:							//トップメニュー表示中
				// In a new game the menu choice is skipped, and no button action is notified on
				// this path.
				if(m_newGameFlag)
				{
					setMode(Mode.Execution);
				}
				else if(m_topMenuDialog.getStatus() == TransferTopMenuDialog.Select.Execution)
				{
					// The chosen button is reported to the transfer window before the mode
					// changes.
					gds.m_accountDataTransferWindow.clientAccountActionNotify(misaRex.CAccountDataTransferWindow.AccountDataTransferAccountLogType.BTN_DO_TRANSFER);
					setMode(Mode.Execution);
				}
				else if(m_topMenuDialog.getStatus() == TransferTopMenuDialog.Select.Create)
				{
					gds.m_accountDataTransferWindow.clientAccountActionNotify(misaRex.CAccountDataTransferWindow.AccountDataTransferAccountLogType.BTN_PREPARATION);
					setMode(Mode.Create);
				}
				break;

			case Mode.Create:							//アカウント作成入力中
				TransferCreateDialog.Status createStatus;
				// Finish returns to TopMenu, which reopens the menu. Error shows the connection
				// error message and waits in Error mode.
				createStatus = m_transferCreateDialog.getStatus();
				if(createStatus == TransferCreateDialog.Status.Finish)
				{
					setMode(Mode.TopMenu);
				}
				else if(createStatus == TransferCreateDialog.Status.Error)
				{
					// Each "@n" marker in the message is replaced with a real newline before
					// display.
					wrap.String str2 = belmelin.Utilwl3d.replaceString(util.Util.getGameMessage((int)Define.STB_MESSAGE.ID.ACCOUNT_CONN_ERROR), miveVan.Mem.String.alloc("@n"), new wrap.String("\n"));
					
					string errorMsg = str2.ToString();
					openDialog(errorMsg);
					setMode(Mode.Error);
				}
				break;

			case Mode.Execution:						//アカウント引き継ぎ入力中
				TransferExecDialog.Status execStatus = m_transferExecDialog.getStatus();
				if(execStatus == TransferExecDialog.Status.Finish)
				{
					// After a successful transfer, the connection object held by the transfer
					// window is disposed before association begins.
					gds.m_accountDataTransferWindow.m_wwwConnect.Dispose();
					setMode(Mode.Associate);
				}
				else if(execStatus == TransferExecDialog.Status.Error)
				{
					String errorMsg = m_transferExecDialog.getErrorMessage();										//処理中のエラー取得＝サーバ由来
					if(0 == errorMsg.Length)		//エラーメッセージがサーバから空っぽの場合→準備中のエラーメッセージを出してもらう
					{
						errorMsg = util.Util.getGameMessage((int)Define.STB_MESSAGE.ID.ACCOUNT_CONN_ERROR).ToString();
					}
					
					// The same "@n" to newline conversion applies to both the server text and the
					// fallback text.
					wrap.String str2 = belmelin.Utilwl3d.replaceString(new wrap.String(errorMsg), miveVan.Mem.String.alloc("@n"), new wrap.String("\n"));
					
					errorMsg = str2.ToString();
					openDialog(errorMsg);
					setMode(Mode.Error);
				}
				break;

			case Mode.Associate:						//紐付け処理
				// updateAssociate returns false only once FINISH is reached. That happens when no
				// association is needed, when the user declines, on success, or after an error
				// dialog closes, and each of these leads to the Finish mode.
				if(!updateAssociate())
				{
					setMode(Mode.Finish);
				}
				break;

			case Mode.Finish:							//終了
				break;
		}
	}

	/// <summary>
	/// 解放
	/// </summary>
	public void release()
	{
		// Each existing dialog is destroyed and its reference nulled, so a later open creates it
		// again. Only the create dialog also gets its own release call.
		if(m_topMenuDialogObj != null)
		{
			GameObject.Destroy(m_topMenuDialogObj);
			m_topMenuDialogObj = null;
		}
		if(m_transferCreateDialogObj != null)
		{
			m_transferCreateDialog.release();
			GameObject.Destroy(m_transferCreateDialogObj);
			m_transferCreateDialogObj = null;
		}
		if(m_transferExecDialogObj != null)
		{
			GameObject.Destroy(m_transferExecDialogObj);
			m_transferExecDialogObj = null;
		}
		if(m_dialogObj != null)
		{
			GameObject.Destroy(m_dialogObj);
			m_dialogObj = null;
		}
	}

	/// <summary>
	/// ダイアログウィンドウ
	/// </summary>
	/// <returns>結果</returns>
	public bool openTopMenuDialog()
	{
		// The object is created only once, but the lookup and initialize below run on every open.
		if(m_topMenuDialogObj == null)
		{
			m_topMenuDialogObj = WLUITools.OpenPrefab(m_windowObj, m_topMenuDialogPrefab, true, true, 10);
			if(m_topMenuDialogObj == null)
			{
				belmelin.Utilwl3d.log(4, m_topMenuDialogPrefab.name + " load error!");
				return false;
			}
		}
		// The component is fetched on every open; the other two open methods cache it only when
		// the object is created.
		m_topMenuDialog = m_topMenuDialogObj.GetComponent<TransferTopMenuDialog>();
		m_topMenuDialog.initialize();
		if(m_newGameFlag)
		{
			m_topMenuDialog.disp = false;
		}

		return true;
	}

	/// <summary>
	/// ダイアログウィンドウ
	/// </summary>
	/// <returns>結果</returns>
	public bool openCreateDialog()
	{
		// The component is looked up only at creation; initialize still runs on each reuse.
		if(m_transferCreateDialogObj == null)
		{
			m_transferCreateDialogObj = WLUITools.OpenPrefab(m_windowObj, m_transferCreateDialogPrefab, true, true, 10);
			if(m_transferCreateDialogObj == null)
			{
				belmelin.Utilwl3d.log(4, m_transferCreateDialogPrefab.name + " load error!");
				return false;
			}
			m_transferCreateDialog = m_transferCreateDialogObj.GetComponent<TransferCreateDialog>();
		}
		m_transferCreateDialog.initialize();
		return true;
	}

	/// <summary>
	/// ダイアログウィンドウ
	/// </summary>
	/// <returns>結果</returns>
	public bool openExecDialog()
	{
		if(m_transferExecDialogObj == null)
		{
			m_transferExecDialogObj = WLUITools.OpenPrefab(m_windowObj, m_transferExecDialogPrefab, true, true, 10);
			if(m_transferExecDialogObj == null)
			{
				belmelin.Utilwl3d.log(4, m_transferExecDialogPrefab.name + " load error!");
				return false;
			}
			m_transferExecDialog = m_transferExecDialogObj.GetComponent<TransferExecDialog>();
		}
		m_transferExecDialog.initialize();
		// Explicitly re-activated on every open, which the other two open methods do not do.
		m_transferExecDialogObj.SetActive(true);
		return true;
	}

	/// <summary>
	/// 終了通知
	/// </summary>
	/// <param name="status">ステータス</param>
	public void OnFinished(DialogWindow.Status status)
	{
		// The status is ignored, so closing the finish message in any way finishes the transfer
		// and closes the layer.
		misaRex.GameDataSet gds = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance (misaRex.INSTANCEID.GAMEDATASET);
		gds.m_accountDataTransferWindow.transferFinish();
		gds.m_accountDataTransferWindow.closeLayer();
	}

	/// <summary>
	/// ダイアログウィンドウ
	/// </summary>
	public void openDialog(string msg)
	{
		// Closing this message calls OnDialogFinished, which returns to the top menu.
		m_dialogWindow.open(OnDialogFinished, msg , util.Util.getGameMessage((int)Define.STB_MESSAGE.ID.YESNO_NO).ToString(), false);
	}

	/// <summary>
	/// 終了通知
	/// </summary>
	/// <param name="status">ステータス</param>
	public void OnDialogFinished(DialogWindow.Status status)
	{
		// Reopens the top menu dialog and restores the close button through setMode.
		setMode(Mode.TopMenu);
	}

	/// <summary>
	/// ウィンドウ閉じるボタンの表示
	/// </summary>
	public void enableCloseButton()
	{
		// The close and back buttons are kept mutually exclusive; enableBackButton does the
		// reverse.
		m_closeButtonObj.SetActive(true);
		m_backButtonObj.SetActive(false);
	}

	/// <summary>
	/// ウィンドウ戻るボタンの表示
	/// </summary>
	public void enableBackButton()
	{
		m_backButtonObj.SetActive(true);
		m_closeButtonObj.SetActive(false);
	}

	/// <summary>
	/// ウィンドウ閉じるボタン押下
	/// </summary>
	public void OnClickClose()
	{
		misaRex.GameDataSet gds = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance (misaRex.INSTANCEID.GAMEDATASET);
		gds.m_accountDataTransferWindow.closeLayer();
	}

	/// <summary>
	/// ウィンドウ戻るボタン押下
	/// </summary>
	public void OnClickBack()
	{
		misaRex.GameDataSet gds = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance (misaRex.INSTANCEID.GAMEDATASET);

		// When opened for a new game there is no menu to go back to, so back closes the whole
		// layer.
		if(gds.m_accountDataTransferWindow.getOpenMode() == misaRex.CAccountDataTransferWindow.MODE.NEWGAME)
		{
			gds.m_accountDataTransferWindow.closeLayer();
			return;
		}

		if(m_mode == Mode.TopMenu)
		{
			gds.m_accountDataTransferWindow.closeLayer();
			return;
		}
		// The sub-dialogs are created lazily and may not exist yet, so whichever ones do exist are
		// hidden before the menu is shown again.
		if(m_transferCreateDialog != null)
		{
			m_transferCreateDialog.disp = false;
		}

		if(m_transferExecDialog != null)
		{
			m_transferExecDialog.disp = false;
		}

		setMode(Mode.TopMenu);
	}

	/// <summary>
	/// アカウント紐付け初期化処理
	/// </summary>
	private void initAssociate()
	{
		// The main window stays hidden during association; only DialogWindow messages are shown in
		// the meantime.
		m_windowObj.SetActive(false);
		m_subMode = MODE_ASSOCIATE_INIT;
	}

	/// <summary>
	/// アカウント紐付け処理
	/// </summary>
	/// <returns>true:処理中  false:処理終了</returns>
	private bool updateAssociate()
	{
		misaRex.GameDataSet gds = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance (misaRex.INSTANCEID.GAMEDATASET);

		switch(m_subMode)
		{
			case MODE_ASSOCIATE_INIT:				//紐付け準備開始
				// If the transfer window reports that no association is needed, the confirmation
				// is skipped and the flow goes straight to FINISH.
				if(gds.m_accountDataTransferWindow.isAssociate())
				{
					m_dialogWindow.open(OnAssociateConfirmFinished, util.Util.getGameMessage((int)Define.STB_MESSAGE.ID.TAKEOVER_CHK_ASSOCIATE).getstring(),
										util.Util.getGameMessage((int)Define.STB_MESSAGE.ID.YESNO_CANCEL).getstring(),
										util.Util.getGameMessage((int)Define.STB_MESSAGE.ID.YESNO_EXECUTE).getstring(),false);
					// SELECT does nothing itself; OnAssociateConfirmFinished moves on to REQUEST
					// or FINISH.
					m_subMode = MODE_ASSOCIATE_SELECT;
				}
				else
				{
					m_subMode = MODE_ASSOCIATE_FINISH;
				}
				break;

			case MODE_ASSOCIATE_SELECT:				// 紐づけ選択の可否を待つ
				break;

			case MODE_ASSOCIATE_REQUEST:			//HttpRequest開始
				// The request is sent once, then a dialog with no callback and an empty message is
				// shown while waiting for the response.
				gds.m_accountDataTransferWindow.sendTakeoverAssociateHttpRequest();
				m_dialogWindow.open(null,string.Empty,true);
				m_subMode = MODE_ASSOCIATE_RESPONSE;
				break;

			case MODE_ASSOCIATE_RESPONSE:			//HttpRequest待ち
				// Polled every frame. Any status other than Error or Finish keeps the state at
				// RESPONSE.
				misaRex.CAccountDataTransferWindow.HttpConnectStatus associateHttpStatus = gds.m_accountDataTransferWindow.getHttpConnectStatus();
				if(associateHttpStatus == misaRex.CAccountDataTransferWindow.HttpConnectStatus.Error)
				{
					// The waiting dialog is closed before the error dialog opens in its place.
					m_dialogWindow.close();
					m_dialogWindow.open(OnAccountErrorFinished, util.Util.getGameMessage((int)Define.STB_MESSAGE.ID.TAKEOVER_LINKING_FAILED).getstring(),
										util.Util.getGameMessage(2025).getstring(),false);
					m_subMode = MODE_ASSOCIATE_ERROR;
				}
				else if(associateHttpStatus == misaRex.CAccountDataTransferWindow.HttpConnectStatus.Finish)
				{
					m_dialogWindow.close();
					// Success requires the response to contain the key "true". Otherwise the
					// "code" value is appended to the failure text in parentheses, for example
					// failure text + "(" + code + ")".
					bool result = gds.m_accountDataTransferWindow.findHttpConnectResponseKey("true");
					if(result == false)
					{
						string errorCode = gds.m_accountDataTransferWindow.getHttpConnectResponseCode("code");
						m_dialogWindow.open(OnAccountErrorFinished, util.Util.getGameMessage((int)Define.STB_MESSAGE.ID.TAKEOVER_LINKING_FAILED).getstring() + "(" + errorCode + ")",
							util.Util.getGameMessage(2025).getstring(),false);
						m_subMode = MODE_ASSOCIATE_ERROR;
					}
					else
					{
						m_subMode = MODE_ASSOCIATE_FINISH;

					}
				}
				break;

			case MODE_ASSOCIATE_FINISH:				//処理終了
				// This is the only path that returns false, which signals Update to switch to
				// Finish.
				return false;
		}
		return true;
	}

	/// <summary>
	/// 確認終了通知
	/// </summary>
	/// <param name="status">ステータス</param>
	public void OnAssociateConfirmFinished(DialogWindow.Status status)
	{
		misaRex.GameDataSet gds = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance (misaRex.INSTANCEID.GAMEDATASET);
		// The right button, which carries the execute label, starts the request; any other status
		// ends association without linking.
		if(status == DialogWindow.Status.ClickButtonRight)
		{
			//Yesで進む
			m_subMode = MODE_ASSOCIATE_REQUEST;         // HttpRequestの開始
		}
		else
		{
			//Noで進む
			m_subMode = MODE_ASSOCIATE_FINISH;
		}
	}


	/// <summary>
	/// エラー終了通知
	/// </summary>
	/// <param name="status">ステータス</param>
	public void OnAccountErrorFinished(DialogWindow.Status status)
	{
		// Any close of the error dialog moves to FINISH, so the next updateAssociate call returns
		// false.
		m_subMode = MODE_ASSOCIATE_FINISH;
	}

}
