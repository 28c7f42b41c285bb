/*
 * Drives the transfer dialog as a state machine that advances once per frame. Button handlers move
 * m_mode out of Select, and Update polls the shared account-transfer window until an input, an
 * HTTP request or a timer completes. A successful run goes from Execution through CreateAccount
 * (only when no session exists), then TakeoverRequest, TakeoverResponse and TakeoverLog to Exit,
 * while failures go to Error. Error and Exit hide the main object and record the result in
 * m_status, which callers read through getStatus and getErrorMessage after calling initialize. The
 * password label also holds the value that gets sent.
 */
using UnityEngine;

//---------------------------------------------------------------------------------
/**
 * @brief   取得ダイアログ
 */
//---------------------------------------------------------------------------------
public class TransferExecDialog : MonoBehaviour
{
	//---------------------------------------------------------------------------------
	/**
	 * @brief   コード
	 */
	//---------------------------------------------------------------------------------
	public enum Mode
	{
		/// <summary>
		/// Idle mode; OnClickKeyInput, OnClickPasswordInput and OnClickForget do nothing unless the
		/// dialog is in this mode.
		/// </summary>
		Select,				///< 選択
		Web,				///< WEB起動待ち
		InputKey,			///< 移行コード入力
		InputPassword,		///< パスワード入力
		CreateAccount,		///< 連携アカウント登録
		Execution,			///< 実行
		/// <summary>
		/// TakeoverRequest finishes in a single frame: Update sends the request and moves straight
		/// on to TakeoverResponse.
		/// </summary>
		TakeoverRequest,	///< 受取要求の送信
		TakeoverResponse,	///< 受取要求の返答
		TakeoverLog,		///< 受取終了ログの送信
		/// <summary>
		/// Error and Exit have no way out in Update, which re-applies them every frame until
		/// initialize resets m_mode to Select.
		/// </summary>
		Error,				///< エラー
		Exit,				///< 終了
	};

	//---------------------------------------------------------------------------------
	/**
	 * @brief   モード
	 */
	//---------------------------------------------------------------------------------
	public enum Status
	{
		/// <summary>
		/// Exec means the flow is still running; only initialize sets it, and only the Error and
		/// Exit modes replace it.
		/// </summary>
		Exec,				///< 実行
		Finish,				///< 終了
		Error,				///< エラー
	};

	[SerializeField] private GameObject m_mainObj;
	/// <summary>
	/// Loading indicator, shown while the web jump or an HTTP request is pending and hidden when
	/// the flow returns to Select or goes to Error.
	/// </summary>
	[SerializeField] private GameObject m_loadingObj;
	[SerializeField] private UILabel    m_keyLabel;
	[SerializeField] private UILabel    m_passwordLabel;
	/// <summary>
	/// Shows the missing-key message from OnClickExecution; it is cleared whenever the key label is
	/// set or reset.
	/// </summary>
	[SerializeField] private UILabel    m_warningKeyLabel;
	/// <summary>
	/// Non-empty text here makes OnClickExecution return early; setPasswordLabel fills it from the
	/// password check.
	/// </summary>
	[SerializeField] private UILabel	m_warningPasswordLabel;

	private Mode  m_mode;		///< 状態
	/// <summary>
	/// Seconds left before the web jump; OnClickForget sets 2.0 and the Web mode subtracts
	/// Time.deltaTime each frame.
	/// </summary>
	private float m_waitTimer;	///< 待ち時間計測
	/// <summary>
	/// Set from getErrorMessage(int) only when the takeover response is judged an error; the other
	/// paths into Error leave it empty.
	/// </summary>
	private string m_errorMessage = string.Empty; ///< エラーメッセージ
	private Status m_status;	///< 終了ステータス

	//---------------------------------------------------------------------------------
	/**
	 * @brief	    ダイアログの初期化
	 * @param[out]  なし
	 * @retval      なし
	 */
	//---------------------------------------------------------------------------------
	public void initialize(){

		// Resets every field so the component can be reused for another run, including putting the
		// password label back to its placeholder.
		m_loadingObj.SetActive(false);
		m_waitTimer = 0.0f;
		m_errorMessage = string.Empty;
		m_mode = Mode.Select;
		m_status = Status.Exec;

		initKeyLabel();
		initPasswordLabel();

		// Shown last, after both labels have been reset, so the dialog never appears with values
		// from the last run.
		disp = true;
	}

	//---------------------------------------------------------------------------------
	/**
	 * @brief	    表示フラグ
	 * @param[in]   なし
	 * @retval      なし
	 */
	//---------------------------------------------------------------------------------
	public bool disp
	{
		// Write-only property: there is no getter, so visibility cannot be read back through it.
		set{
			m_mainObj.SetActive(value);
		}
	}

	//---------------------------------------------------------------------------------
	/**
	 * @brief	    更新
	 * @param[out]  なし
	 * @retval      なし
	 */
	//---------------------------------------------------------------------------------
	void Update(){

		// Looked up every frame rather than cached; each mode below that talks to the transfer
		// window uses this instance.
		misaRex.GameDataSet gameData = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance( misaRex.INSTANCEID.GAMEDATASET );

		switch( m_mode ){

			//---------------------------------------------------------------------------------
			//	操作入力待ち
			//---------------------------------------------------------------------------------
			case Mode.Select:
				// Nothing to poll here; leaving Select happens in the click handlers.
				break;

			//---------------------------------------------------------------------------------
			//	WEB起動
			//---------------------------------------------------------------------------------
			case Mode.Web:
				// Counts down the 2.0 seconds set by OnClickForget; at 60 frames per second the
				// jump fires after about 120 frames.
				m_waitTimer -= Time.deltaTime;

				//	待ち時間が経過したら起動する
				if( m_waitTimer <= 0.0f){
					gameData.m_accountDataTransferWindow.jumpForgetWeb();
					m_loadingObj.SetActive( false );
					m_mode = Mode.Select;
				}
				break;

			//---------------------------------------------------------------------------------
			//	移行コード入力完了待ち
			//---------------------------------------------------------------------------------
			case Mode.InputKey:
			{
				// Any status other than Finish or Cancel keeps the dialog in InputKey, and the
				// same status is checked again next frame.
				misaRex.CAccountDataTransferWindow.InputStatus status = gameData.m_accountDataTransferWindow.getInputKeyStatus();
				//	入力完了
				if( status == misaRex.CAccountDataTransferWindow.InputStatus.Finish ){
					setKeyLabel( gameData.m_accountDataTransferWindow.getInputKey() );
					m_mode = Mode.Select;

				//	入力キャンセル
				}else if( status == misaRex.CAccountDataTransferWindow.InputStatus.Cancel ){
					// Cancel empties the shown key, so a later OnClickExecution will show the
					// missing-key warning instead of proceeding.
					setKeyLabel( string.Empty );
					m_mode = Mode.Select;
				}
			}
			break;

			//---------------------------------------------------------------------------------
			//	パスワード入力完了待ち
			//---------------------------------------------------------------------------------
			case Mode.InputPassword:
			{
				misaRex.CAccountDataTransferWindow.InputStatus status = gameData.m_accountDataTransferWindow.getInputPasswordStatus();
				//	入力完了
				if( status == misaRex.CAccountDataTransferWindow.InputStatus.Finish ){
					setPasswordLabel( gameData.m_accountDataTransferWindow.getInputPassword() );
					m_mode = Mode.Select;

				//	入力キャンセル
				}else if( status == misaRex.CAccountDataTransferWindow.InputStatus.Cancel ){
					// Cancel puts an empty string in the label; setPasswordLabel still runs the
					// password check on it, so the colour and warning depend on what checkPassword
					// returns for empty input.
					setPasswordLabel( string.Empty );
					m_mode = Mode.Select;
				}
			}
			break;

			//---------------------------------------------------------------------------------
			//	実行操作完了待ち
			//---------------------------------------------------------------------------------
			case Mode.Execution:
			{
				// Reads the same key input status as InputKey; Finish continues the transfer,
				// Cancel returns to Select, and anything else keeps waiting.
				misaRex.CAccountDataTransferWindow.InputStatus status = gameData.m_accountDataTransferWindow.getInputKeyStatus();
				//	実行操作終了
				if( status == misaRex.CAccountDataTransferWindow.InputStatus.Finish ){
					//	セッションあり
					string sessionId = gameData.m_accountDataTransferWindow.getSessionId();
					// A stored session skips account registration; with an empty id the
					// create-account request is sent and CreateAccount waits for its reply.
					if( sessionId.Length > 0 ){
						m_mode = Mode.TakeoverRequest;
					//	セッションなし
					}else{
						gameData.m_accountDataTransferWindow.sendCreateAccountHttpRequest();
						m_loadingObj.SetActive( true );
						m_mode = Mode.CreateAccount;
					}
				//	実行操作キャンセル
				}else if( status == misaRex.CAccountDataTransferWindow.InputStatus.Cancel ){
					m_mode = Mode.Select;
				}
			}
			break;

			//---------------------------------------------------------------------------------
			//	連携アカウント登録待ち
			//---------------------------------------------------------------------------------
			case Mode.CreateAccount:
			{
				misaRex.CAccountDataTransferWindow.HttpConnectStatus status = gameData.m_accountDataTransferWindow.getHttpConnectStatus();
				//	エラー
				if( status == misaRex.CAccountDataTransferWindow.HttpConnectStatus.Error ){
					m_loadingObj.SetActive( false );
					m_mode = Mode.Error;
				}
				//	終了
				else if( status == misaRex.CAccountDataTransferWindow.HttpConnectStatus.Finish ){
					// The reply counts as success only when findHttpConnectResponseKey finds
					// "true"; otherwise Error is entered without setting m_errorMessage.
					bool  bError      = ( gameData.m_accountDataTransferWindow.findHttpConnectResponseKey("true") == false );
					if( bError == true ){
						m_loadingObj.SetActive( false );
						m_mode = Mode.Error;
					}else{
						string sessionId = gameData.m_accountDataTransferWindow.getHttpConnectResponseCode("sessionId");
						string encId     = gameData.m_accountDataTransferWindow.getHttpConnectResponseCode("encId");
						string encPw     = gameData.m_accountDataTransferWindow.getHttpConnectResponseCode("encPw");
						// Saves the returned sessionId, encId and encPw through the transfer
						// window, then the next frame moves on to TakeoverRequest.
						gameData.m_accountDataTransferWindow.saveConnectSession( sessionId, encId, encPw );

						m_mode = Mode.TakeoverRequest;
					}
				}
			}
			break;

			//---------------------------------------------------------------------------------
			//	受取解除の要求を送信
			//---------------------------------------------------------------------------------
			case Mode.TakeoverRequest:
				// Sends the password shown in the label, or an empty string while the placeholder
				// is displayed (see getPasswordLabel).
				gameData.m_accountDataTransferWindow.sendTakeoverConnectHttpRequest(getPasswordLabel());
				m_loadingObj.SetActive( true );
				m_mode = Mode.TakeoverResponse;
				break;

			//---------------------------------------------------------------------------------
			//	受取解除の要求の返答待ち
			//---------------------------------------------------------------------------------
			case Mode.TakeoverResponse:
			{
				misaRex.CAccountDataTransferWindow.HttpConnectStatus status = gameData.m_accountDataTransferWindow.getHttpConnectStatus();
				//	エラー
				if( status == misaRex.CAccountDataTransferWindow.HttpConnectStatus.Error ){
					m_loadingObj.SetActive( false );
					m_mode = Mode.Error;
				}
				//	終了
				else if( status == misaRex.CAccountDataTransferWindow.HttpConnectStatus.Finish ){
					// Starts as an error with status 0, so every path below that does not clear
					// bError ends in Error with the message chosen for status 0.
					bool bError = true;
					int	 errorStatus = 0;

					//	フューチャーフォンの場合
					if( gameData.m_accountDataTransferWindow.isSmartPhoneKey() == false ){
						//	レスポンス
						int responseStatus = 9;
						// responseStatus starts at 9 and keeps that value when response_status is
						// empty or fails to parse; the exception is only logged, so both cases
						// fall through with bError still true.
						string respStr = gameData.m_accountDataTransferWindow.getHttpConnectResponseCode("response_status");
						if( respStr.Length > 0 ){
							try{
								responseStatus = wrap.Integer.parseInt( new wrap.String( respStr ) );
								belmelin.Utilwl3d.log( 2, "parse success! responseStatus=" + responseStatus );
							//	エラー
							}catch( System.Exception e ){
								belmelin.Utilwl3d.log( 2, "parse error! e=" + e );
							}
						}

						//	成功
						if( responseStatus != 9 ){
							// Reached when responseStatus is anything but 9; the status field
							// becomes errorStatus, which picks both the branch below and the error
							// message.
							string es = gameData.m_accountDataTransferWindow.getHttpConnectResponseCode("status");
							errorStatus = wrap.Integer.valueOf( new wrap.String( es ) ).intValue();
							belmelin.Utilwl3d.log( 2, "errorStatus=" + errorStatus );

							//	まだ受取可能な場合
							if( errorStatus == 0 || errorStatus == 21 ){
								// Status 0 or 21 saves the feature-phone connection and counts as
								// success.
								gameData.m_accountDataTransferWindow.saveConnectFuturePhone();
								bError = false;

							//	期限切れ
							}else if( errorStatus == 4 ){
								//	移行キーを再送
								string migY = gameData.m_accountDataTransferWindow.getHttpConnectResponseCode("migration_key");
								// With status 4, a non-empty migration_key replaces the input key
								// and clears bError; an empty one leaves bError true, so the Error
								// branch runs with errorStatus 4 and gets the default message.
								if( migY.Length > 0 ){
									gameData.m_accountDataTransferWindow.setInputKey( migY );
									bError = false;
								}
							}
						}

					//	スマートフォンの場合
					}else{
						// Uses the same "true" check as CreateAccount; errorStatus stays 0 here,
						// so a failed smartphone reply shows the message for status 0.
						bError = ( gameData.m_accountDataTransferWindow.findHttpConnectResponseKey("true") == false );
						if( bError == false ){
							string sessionId = gameData.m_accountDataTransferWindow.getHttpConnectResponseCode("sessionId");
							string encId     = gameData.m_accountDataTransferWindow.getHttpConnectResponseCode("encId");
							string encPw     = gameData.m_accountDataTransferWindow.getHttpConnectResponseCode("encPw");
							gameData.m_accountDataTransferWindow.saveConnectSmartPhone( sessionId, encId, encPw );
							
						}
					}

					//	エラー
					if( bError == true ){
						// Trace: feature phone, response_status "1", status "14". errorStatus 14
						// matches no success case, so bError stays true, and getErrorMessage(14)
						// selects message 2044.
						m_errorMessage = getErrorMessage( errorStatus );
						m_mode = Mode.Error;
						gameData.m_accountDataTransferWindow.clientAccountActionNotify(misaRex.CAccountDataTransferWindow.AccountDataTransferAccountLogType.MIGRATION_FAILED);
					//	本データ移行期限切れ
					}else if( errorStatus == 4 ){
						// Status 4 with a new migration key loops back: the next frame sends the
						// takeover request again after setInputKey, the loading indicator stays
						// on, and this attempt is logged as MIGRATION_FAILED.
						m_mode = Mode.TakeoverRequest;
						gameData.m_accountDataTransferWindow.clientAccountActionNotify(misaRex.CAccountDataTransferWindow.AccountDataTransferAccountLogType.MIGRATION_FAILED);
					//	移行成功
					}else{
						// The log request is sent before the success notification, and TakeoverLog
						// waits for it to complete.
						gameData.m_accountDataTransferWindow.sendTakeoverLogHttpRequest();
						m_mode = Mode.TakeoverLog;
						gameData.m_accountDataTransferWindow.clientAccountActionNotify(misaRex.CAccountDataTransferWindow.AccountDataTransferAccountLogType.MIGRATION_SUCCESS);
					}
				}
			}
			break;

			//---------------------------------------------------------------------------------
			//	ログ送信完了待ち
			//---------------------------------------------------------------------------------
			case Mode.TakeoverLog:
			{
				misaRex.CAccountDataTransferWindow.HttpConnectStatus status = gameData.m_accountDataTransferWindow.getHttpConnectStatus();
				//	エラー
				if( status == misaRex.CAccountDataTransferWindow.HttpConnectStatus.Error ){
					// Either outcome of the log request ends in Exit, so a failed log send still
					// reports Finish.
					m_mode = Mode.Exit;
				}
				//	終了
				else if( status == misaRex.CAccountDataTransferWindow.HttpConnectStatus.Finish ){
					m_mode = Mode.Exit;
				}
			}
			break;

			//---------------------------------------------------------------------------------
			//	エラー終了
			//---------------------------------------------------------------------------------
			case Mode.Error:
				// Runs every frame while in Error; m_status stays Error until initialize is called
				// again.
				disp = false;
				m_status = Status.Error;
				break;

			//---------------------------------------------------------------------------------
			//	終了
			//---------------------------------------------------------------------------------
			case Mode.Exit:
				disp = false;
				m_status = Status.Finish;
				break;
		}
	}


	//---------------------------------------------------------------------------------
	/**
	 * @brief	    結果取得
	 * @param[in]   なし
	 * @retval      終了ステータスを返します
	 */
	//---------------------------------------------------------------------------------
	public Status getStatus()
	{
		// Exec while the flow is running; Finish or Error once Update has reached Exit or Error.
		return m_status;
	}


	//---------------------------------------------------------------------------------
	/**
	 * @brief	    結果のメッセージ取得
	 * @param[in]   なし
	 * @retval      エラーメッセージを返します
	 */
	//---------------------------------------------------------------------------------
	public string getErrorMessage()
	{
		// Non-empty only after a failed takeover response, so an Error status can come with an
		// empty message.
		return m_errorMessage;
	}


	//---------------------------------------------------------------------------------
	/**
	 * @brief   移行コード入力
	 */
	//---------------------------------------------------------------------------------
	public void OnClickKeyInput()
	{
		// Ignored unless idle, so a second press cannot restart input while another step is
		// pending.
		if( m_mode == Mode.Select){

			misaRex.GameDataSet gameData = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance( misaRex.INSTANCEID.GAMEDATASET );
			gameData.m_accountDataTransferWindow.startInputKey();

			m_mode = Mode.InputKey;
		}
	}


	//---------------------------------------------------------------------------------
	/**
	 * @brief   移行コードをクリア
	 */
	//---------------------------------------------------------------------------------
	private void initKeyLabel()
	{
		m_keyLabel.text = string.Empty;
		m_warningKeyLabel.text = string.Empty;
	}

	
	//---------------------------------------------------------------------------------
	/**
	 * @brief   移行コードをセット
	 */
	//---------------------------------------------------------------------------------
	private void setKeyLabel( string str )
	{
		// Setting any key, even the empty one after a cancel, clears the missing-key warning.
		m_keyLabel.text = str;

		//	移行コードの確認
		m_warningKeyLabel.text = string.Empty;
	}


	//---------------------------------------------------------------------------------
	/**
	 * @brief   パスワードクリア
	 * @param[in]   なし
	 * @retval      なし
	 */
	//---------------------------------------------------------------------------------
	private void initPasswordLabel()
	{
		// The placeholder text from message 2054 also marks "no password" for getPasswordLabel,
		// and the gray colour sets it apart from a real value.
		m_passwordLabel.text = util.Util.getGameMessage(2054).getstring(); // 未登録
		m_passwordLabel.color = Color.gray;
		m_warningPasswordLabel.text = string.Empty;
	}


	//---------------------------------------------------------------------------------
	/**
	 * @brief   パスワード取得
	 * @param[in]   なし
	 * @retval      なし
	 */
	//---------------------------------------------------------------------------------
	private string getPasswordLabel()
	{
		// Compares against the current text of message 2054, so the placeholder is never returned
		// as a password; typed text equal to that message would also come back empty.
		if (m_passwordLabel.text.Equals( util.Util.getGameMessage(2054).getstring()) ) // 未登録
		{
			return string.Empty;
		}
		return m_passwordLabel.text;
	}


	//---------------------------------------------------------------------------------
	/**
	 * @brief   パスワードをセット
	 * @param[in]   なし
	 * @retval      なし
	 */
	//---------------------------------------------------------------------------------
	private void setPasswordLabel( string str)
	{
		m_passwordLabel.text = str;

		// チェック
		misaRex.GameDataSet gameData = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance( misaRex.INSTANCEID.GAMEDATASET );
		// Checks the value through getPasswordLabel, so the placeholder reaches checkPassword as
		// an empty string.
		misaRex.CAccountDataTransferWindow.PasswordErrorCode code = gameData.m_accountDataTransferWindow.checkPassword( getPasswordLabel() );
		string msg = gameData.m_accountDataTransferWindow.getPasswordErrorMessage( code );
		// CodeError and MaxError turn the text red and fill the warning, which then blocks
		// OnClickExecution; every other code, including unlisted ones, gives black text and an
		// empty warning.
		switch( code )
		{
		case misaRex.CAccountDataTransferWindow.PasswordErrorCode.CodeError: //	4文字ではない
			m_passwordLabel.color = Color.red;
			m_warningPasswordLabel.text = msg;
			break;
		case misaRex.CAccountDataTransferWindow.PasswordErrorCode.MaxError: //	最大操作数
			m_passwordLabel.color = Color.red;
			m_warningPasswordLabel.text = msg;
			break;
		case misaRex.CAccountDataTransferWindow.PasswordErrorCode.Non:
		default:
			m_passwordLabel.color = Color.black;
			m_warningPasswordLabel.text = string.Empty;
			break;
		}
	}


	//---------------------------------------------------------------------------------
	/**
	 * @brief   パスワード入力
	 */
	//---------------------------------------------------------------------------------
	public void OnClickPasswordInput()
	{
		if( m_mode == Mode.Select){

			misaRex.GameDataSet gameData = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance( misaRex.INSTANCEID.GAMEDATASET );
			// Ignored unless idle; Update then polls the password input until it reports Finish or
			// Cancel.
			gameData.m_accountDataTransferWindow.startInputPassword();

			m_mode = Mode.InputPassword;
		}
	}


	//---------------------------------------------------------------------------------
	/**
	 * @brief   実行ボタン
	 */
	//---------------------------------------------------------------------------------
	public void OnClickExecution()
	{
		// パスワードに警告がある場合は実行しない
		if( m_warningPasswordLabel.text.Length > 0)
		{
			return;
		}

		// Only the presence of a key is checked here; a password left at its placeholder passes,
		// because the placeholder itself sets no warning.
		if( m_keyLabel.text.Length > 0){
			m_mode = Mode.Execution;
		//	移行コードが入力されていない
		}else{
			// The mode stays unchanged, so the user can enter a key and press again.
			m_warningKeyLabel.text = util.Util.getGameMessage(2055).getstring();
		}
	}


	//---------------------------------------------------------------------------------
	/**
	 * @brief   暗号をお忘れの方ボタン
	 */
	//---------------------------------------------------------------------------------
	public void OnClickForget()
	{
		if( m_mode == Mode.Select){

			misaRex.GameDataSet gameData = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance( misaRex.INSTANCEID.GAMEDATASET );
			// Logs the help-button action at once; the jump itself happens in Update after
			// m_waitTimer runs out, with the loading indicator shown meanwhile.
			gameData.m_accountDataTransferWindow.clientAccountActionNotify(misaRex.CAccountDataTransferWindow.AccountDataTransferAccountLogType.BTN_HELP);
			m_waitTimer = 2.0f;
			m_loadingObj.SetActive( true );
			m_mode = Mode.Web;
		}
	}

	//--------------------------------------------------------------------------------- 
	/**
	 * @brief   レスポンスステータスからエラーメッセージを取得
	 */
	//---------------------------------------------------------------------------------
	private string getErrorMessage( int errorStatus)
	{
		string errorMsg = string.Empty;
		// Maps the takeover status to a game message; for example 20 gives message 2046, while 0,
		// 4, 10, 11 and any unlisted value share message 2038.
		switch( errorStatus )
		{
		case 12: // response_format 値が不正
			errorMsg = util.Util.getGameMessage(2043).ToString();
			break;
		case 14: // 本データ移行キーが存在しない
			errorMsg = util.Util.getGameMessage(2044).ToString();
			break;
		case 19: // クライアント情報が登録されていない
			errorMsg = util.Util.getGameMessage(2045).ToString();
			break;
		case 20: // 引き継ぎ進捗エラー
			errorMsg = util.Util.getGameMessage(2046).ToString();
			break;
		case 10: // http_mthod 値が不正
		case 11: // コンテンツ部が不正
		case 0:  // いずれのエラー条件にも合致しない場合
		default: // これ以外はすべてトラブル
			errorMsg = util.Util.getGameMessage(2038).ToString();
			break;
		}
		return errorMsg;
	}
}
