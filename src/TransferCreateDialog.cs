/*
 * Runs a dialog that issues a transfer code through a small state machine stepped each frame in
 * Update. The button handlers act only in Select (or Created for OK) and move m_mode forward,
 * while Update polls the shared CAccountDataTransferWindow for password input and HTTP results. If
 * the window has no session id, an account is created first and its session saved before the code
 * is requested; otherwise the request is sent directly. getStatus reports Exec until Update
 * reaches Error or Exit, and release aborts any pending connection. initialize must run first to
 * reset the mode, status and panels.
 */
using UnityEngine;

//---------------------------------------------------------------------------------
/**
 * @brief   引き継ぎ準備(移行コードの発行)ダイアログ
 *          パスワードを入力して発行を押すと、連携アカウントが無ければ先に登録し、
 *          移行コードの発行を要求する。発行された移行コードを表示し、OKで終了する。
 */
//---------------------------------------------------------------------------------
public class TransferCreateDialog : MonoBehaviour
{
	//---------------------------------------------------------------------------------
	/**
	 * @brief   状態
	 */
	//---------------------------------------------------------------------------------
	private enum Mode
	{
		Select,				///< 操作入力待ち
		InputPassword,		///< パスワード入力
		CreateAccount,		///< 連携アカウント登録の返答待ち
		CreateRequest,		///< 移行コード発行の要求
		CreateResponse,		///< 移行コード発行の返答待ち
		Created,			///< 移行コード表示中
		Error,				///< エラー
		Exit,				///< 終了
	};

	//---------------------------------------------------------------------------------
	/**
	 * @brief   終了ステータス
	 */
	//---------------------------------------------------------------------------------
	public enum Status
	{
		Exec,				///< 実行中
		Finish,				///< 終了
		Error,				///< エラー
	};

	[SerializeField] private GameObject m_mainObj;
	[SerializeField] private GameObject m_loadingObj;
	[SerializeField] private GameObject m_inputObj;				///< パスワード入力と発行ボタン
	[SerializeField] private GameObject m_resultObj;			///< 発行結果とOKボタン
	[SerializeField] private UILabel    m_keyLabel;				///< 発行された移行コード
	[SerializeField] private UILabel    m_passwordLabel;
	[SerializeField] private UILabel    m_warningPasswordLabel;

	/// <summary>
	/// Select and Created only wait for button handlers; Update does the work for every other
	/// state.
	/// </summary>
	private Mode   m_mode;			///< 状態
	/// <summary>
	/// Stays Exec until the Error or Exit state is reached in Update; callers poll it through
	/// getStatus.
	/// </summary>
	private Status m_status;		///< 終了ステータス

	//---------------------------------------------------------------------------------
	/**
	 * @brief	    ダイアログの初期化
	 */
	//---------------------------------------------------------------------------------
	public void initialize()
	{
		m_mode = Mode.Select;
		m_status = Status.Exec;
		m_loadingObj.SetActive(false);
		m_inputObj.SetActive(true);
		m_resultObj.SetActive(false);
		m_keyLabel.text = string.Empty;
		m_passwordLabel.text = string.Empty;
		m_passwordLabel.color = Color.black;
		m_warningPasswordLabel.text = string.Empty;

		// Error and Exit turn the main object off again through the same setter.
		disp = true;
	}

	//---------------------------------------------------------------------------------
	/**
	 * @brief	    表示フラグ
	 */
	//---------------------------------------------------------------------------------
	public bool disp
	{
		set{
			m_mainObj.SetActive(value);
		}
	}

	//---------------------------------------------------------------------------------
	/**
	 * @brief	    解放。通信待ちなら通信を打ち切る
	 */
	//---------------------------------------------------------------------------------
	public void release()
	{
		// Only these two states have a request outstanding on the window's connection, so only
		// they need it disposed.
		if (m_mode == Mode.CreateAccount || m_mode == Mode.CreateResponse)
		{
			transferWindow().m_wwwConnect.Dispose();
		}
		// The next Update then hides the dialog and reports Finish, even if no code was issued.
		m_mode = Mode.Exit;
		m_loadingObj.SetActive(false);
	}

	//---------------------------------------------------------------------------------
	/**
	 * @brief	    結果取得
	 */
	//---------------------------------------------------------------------------------
	public Status getStatus()
	{
		return m_status;
	}

	//---------------------------------------------------------------------------------
	/**
	 * @brief	    更新
	 */
	//---------------------------------------------------------------------------------
	void Update()
	{
		misaRex.CAccountDataTransferWindow window = transferWindow();

		switch (m_mode)
		{
			//	パスワード入力完了待ち
			case Mode.InputPassword:
			{
				// Any status other than Finish or Cancel leaves the mode unchanged, so polling
				// repeats next frame.
				misaRex.CAccountDataTransferWindow.InputStatus status = window.getInputPasswordStatus();
				if (status == misaRex.CAccountDataTransferWindow.InputStatus.Finish)
				{
					setPasswordLabel(window.getInputPassword());
					m_mode = Mode.Select;
				}
				else if (status == misaRex.CAccountDataTransferWindow.InputStatus.Cancel)
				{
					// Cancel still runs the password check, on the empty string, so the colour and
					// warning are reset from its result.
					setPasswordLabel(string.Empty);
					m_mode = Mode.Select;
				}
			}
			break;

			//	連携アカウント登録待ち
			case Mode.CreateAccount:
			{
				misaRex.CAccountDataTransferWindow.HttpConnectStatus status = window.getHttpConnectStatus();
				if (status == misaRex.CAccountDataTransferWindow.HttpConnectStatus.Error)
				{
					m_mode = Mode.Error;
				}
				else if (status == misaRex.CAccountDataTransferWindow.HttpConnectStatus.Finish)
				{
					// Success requires the key "true" in the reply; without it the flow ends in
					// Error.
					if (window.findHttpConnectResponseKey("true") == false)
					{
						m_mode = Mode.Error;
					}
					else
					{
						// The three reply values are stored as the session, and the code request
						// is sent on the next frame.
						window.saveConnectSession(window.getHttpConnectResponseCode("sessionId"),
												  window.getHttpConnectResponseCode("encId"),
												  window.getHttpConnectResponseCode("encPw"));
						m_mode = Mode.CreateRequest;
					}
				}
			}
			break;

			//	移行コード発行の要求
			case Mode.CreateRequest:
				// The request is sent once and the mode moves on at once, so it is not repeated on
				// later frames; it carries the password text that passed OnClickCreate's checks.
				window.sendTakeoverHttpRequest(m_passwordLabel.text);
				m_mode = Mode.CreateResponse;
				break;

			//	移行コード発行の返答待ち
			case Mode.CreateResponse:
			{
				misaRex.CAccountDataTransferWindow.HttpConnectStatus status = window.getHttpConnectStatus();
				if (status == misaRex.CAccountDataTransferWindow.HttpConnectStatus.Error)
				{
					m_mode = Mode.Error;
				}
				else if (status == misaRex.CAccountDataTransferWindow.HttpConnectStatus.Finish)
				{
					string key = window.getHttpConnectResponseCode("migrationKey");
					// An empty migrationKey counts as failure even if the reply reports success.
					if (window.findHttpConnectResponseKey("true") == false || key.Length == 0)
					{
						m_mode = Mode.Error;
					}
					else
					{
						m_keyLabel.text = key;
						// The input panel is swapped for the result panel, and the dialog then
						// waits for OnClickOk.
						m_loadingObj.SetActive(false);
						m_inputObj.SetActive(false);
						m_resultObj.SetActive(true);
						m_mode = Mode.Created;
					}
				}
			}
			break;

			//	エラー終了
			case Mode.Error:
				// This state repeats every frame while the component is active; each write gives
				// the same result, so repeating is harmless.
				m_loadingObj.SetActive(false);
				disp = false;
				m_status = Status.Error;
				break;

			//	終了
			case Mode.Exit:
				disp = false;
				m_status = Status.Finish;
				break;
		}
	}

	//---------------------------------------------------------------------------------
	/**
	 * @brief   パスワード入力ボタン
	 */
	//---------------------------------------------------------------------------------
	public void OnClickPasswordInput()
	{
		// Ignored during any other step, so password entry cannot begin while a request is
		// pending.
		if (m_mode == Mode.Select)
		{
			transferWindow().startInputPassword();
			m_mode = Mode.InputPassword;
		}
	}

	//---------------------------------------------------------------------------------
	/**
	 * @brief   発行ボタン
	 */
	//---------------------------------------------------------------------------------
	public void OnClickCreate()
	{
		if (m_mode != Mode.Select)
		{
			return;
		}
		// パスワードに警告がある場合は発行しない
		if (m_warningPasswordLabel.text.Length > 0)
		{
			return;
		}
		// The empty-password warning then also blocks later presses at the check above, until
		// setPasswordLabel clears it with a new password.
		if (m_passwordLabel.text.Length == 0)
		{
			m_warningPasswordLabel.text = util.Util.getGameMessage(2056).getstring();
			return;
		}

		misaRex.CAccountDataTransferWindow window = transferWindow();
		// The loading indicator stays on until the result panel is shown or the Error state turns
		// it off.
		m_loadingObj.SetActive(true);
		// 連携アカウントがあればすぐ発行、無ければ先に登録する
		if (window.getSessionId().Length > 0)
		{
			// With an existing session the account step is skipped, and Update sends the code
			// request on the next frame.
			m_mode = Mode.CreateRequest;
		}
		else
		{
			window.sendCreateAccountHttpRequest();
			m_mode = Mode.CreateAccount;
		}
	}

	//---------------------------------------------------------------------------------
	/**
	 * @brief   発行結果のOKボタン
	 */
	//---------------------------------------------------------------------------------
	public void OnClickOk()
	{
		// OK acts only while a code is shown; a press at any other time is ignored.
		if (m_mode == Mode.Created)
		{
			m_mode = Mode.Exit;
		}
	}

	//---------------------------------------------------------------------------------
	/**
	 * @brief   パスワードをセットして確認
	 */
	//---------------------------------------------------------------------------------
	private void setPasswordLabel(string str)
	{
		m_passwordLabel.text = str;

		misaRex.CAccountDataTransferWindow window = transferWindow();
		// Only CodeError and MaxError mark the password as bad; any other code clears the warning.
		// For example, a too-long password gives MaxError, red text and the window's message, and
		// OnClickCreate then refuses to issue.
		misaRex.CAccountDataTransferWindow.PasswordErrorCode code = window.checkPassword(str);
		switch (code)
		{
		case misaRex.CAccountDataTransferWindow.PasswordErrorCode.CodeError:	//	使えない文字
		case misaRex.CAccountDataTransferWindow.PasswordErrorCode.MaxError:		//	長すぎる
			m_passwordLabel.color = Color.red;
			m_warningPasswordLabel.text = window.getPasswordErrorMessage(code);
			break;
		default:
			m_passwordLabel.color = Color.black;
			m_warningPasswordLabel.text = string.Empty;
			break;
		}
	}

	/// <summary>
	/// Fetches the window from the instance manager on each call; the cast assumes the GAMEDATASET
	/// entry is a GameDataSet.
	/// </summary>
	private static misaRex.CAccountDataTransferWindow transferWindow()
	{
		misaRex.GameDataSet gameData = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance(misaRex.INSTANCEID.GAMEDATASET);
		return gameData.m_accountDataTransferWindow;
	}
}
