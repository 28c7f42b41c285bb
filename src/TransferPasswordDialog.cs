/*
 * Runs a small password-entry dialog for a given key. initialize shows the key and clears the
 * password and warning, OnClickInput starts input on the shared transfer window, and Update polls
 * that input until it finishes or is cancelled. The result of checkPassword sets the label colour
 * and the warning text, and a non-empty warning blocks OnClickExecution. Once a password is
 * accepted the dialog hides itself and isFinish reports true; the class has no getter for the
 * password.
 */
using UnityEngine;

//---------------------------------------------------------------------------------
/**
 * @brief   取得ダイアログ
 */
//---------------------------------------------------------------------------------
public class TransferPasswordDialog : MonoBehaviour 
{
	//---------------------------------------------------------------------------------
	/**
	 * @brief   コード
	 */
	//---------------------------------------------------------------------------------
	public enum Mode
	{
		/// <summary>
		/// Idle mode; OnClickInput and OnClickExecution act only here.
		/// </summary>
		Main,			///< 本体
		Input,			///< 入力中
		/// <summary>
		/// Reached only through OnClickExecution, and left only through initialize; Update does
		/// nothing in it.
		/// </summary>
		Exit,			///< 終了
	};

	[SerializeField] private GameObject m_dialogObj;
	[SerializeField] private UILabel    m_keyLabel;
	[SerializeField] private UILabel    m_passwordLabel;
	/// <summary>
	/// Non-empty text blocks OnClickExecution; it is filled from the password check, or with
	/// message 2056 on cancel or empty input.
	/// </summary>
	[SerializeField] private UILabel    m_warningLabel;

	private Mode m_mode;		///< 状態

	//---------------------------------------------------------------------------------
	/**
	 * @brief	    ダイアログの初期化
	 * @param[out]  なし
	 * @retval      なし
	 */
	//---------------------------------------------------------------------------------
	public void initialize( string key ){

		// Resets the dialog for a new key and returns it to Main, so isFinish is false again until
		// the next successful execution.
		m_keyLabel.text = key;
		setPasswordLabel( string.Empty, Color.black );
		setWarningLabel( string.Empty );
		m_mode = Mode.Main;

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
		set{
			m_dialogObj.SetActive(value);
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

		misaRex.GameDataSet gameData = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance( misaRex.INSTANCEID.GAMEDATASET );

		switch( m_mode ){

			//---------------------------------------------------------------------------------
			//	操作入力待ち
			//---------------------------------------------------------------------------------
			case Mode.Main:
				break;

			//---------------------------------------------------------------------------------
			//	入力完了待ち
			//---------------------------------------------------------------------------------
			case Mode.Input:
				//	入力完了
				if( gameData.m_accountDataTransferWindow.getInputPasswordStatus() == misaRex.CAccountDataTransferWindow.InputStatus.Finish ){

					// getPasswordErrorMessage is called for every code, so the warning label holds
					// whatever it returns, and any non-empty message blocks OnClickExecution.
					string password = gameData.m_accountDataTransferWindow.getInputPassword();
					
					misaRex.CAccountDataTransferWindow.PasswordErrorCode code = gameData.m_accountDataTransferWindow.checkPassword(password);
					// EnptyError and Non keep the text black, CodeError and MaxError turn it red,
					// and unlisted codes fall to the black default.
					switch( code )
					{
					case misaRex.CAccountDataTransferWindow.PasswordErrorCode.EnptyError: //	未入力
						setPasswordLabel( password, Color.black );
						break;
					case misaRex.CAccountDataTransferWindow.PasswordErrorCode.CodeError: //	4文字ではない
						setPasswordLabel( password, Color.red );
						break;
					case misaRex.CAccountDataTransferWindow.PasswordErrorCode.MaxError: //	最大操作数
						setPasswordLabel( password, Color.red );
						break;
					case misaRex.CAccountDataTransferWindow.PasswordErrorCode.Non:
					default:
						setPasswordLabel( password, Color.black );
						break;
					}
					
					setWarningLabel( gameData.m_accountDataTransferWindow.getPasswordErrorMessage(code) );

					m_mode = Mode.Main;

				//	入力キャンセル
				}else if( gameData.m_accountDataTransferWindow.getInputPasswordStatus() == misaRex.CAccountDataTransferWindow.InputStatus.Cancel ){
					// 未入力扱い
					setPasswordLabel( string.Empty, Color.black );
					// Cancel empties the password and sets message 2056, so execution stays
					// blocked until a later input clears the warning.
					setWarningLabel( util.Util.getGameMessage(2056).ToString() );

					m_mode = Mode.Main;
				}
				break;
		}
	}

	//---------------------------------------------------------------------------------
	/**
	 * @brief   終了確認
	 */
	//---------------------------------------------------------------------------------
	public bool isFinish()
	{
		// True only after OnClickExecution has accepted a password; initialize sets it back to
		// false.
		return ( m_mode == Mode.Exit );
	}

	//---------------------------------------------------------------------------------
	/**
	 * @brief   パスワードセット
	 */
	//---------------------------------------------------------------------------------
	public void setPasswordLabel( string password, Color color )
	{
		m_passwordLabel.text = password;
		m_passwordLabel.color = color;
	}

	//---------------------------------------------------------------------------------
	/**
	 * @brief   ダイアログメッセージセット
	 */
	//---------------------------------------------------------------------------------
	public void setWarningLabel( string msg )
	{
		m_warningLabel.text = msg;
	}


	//---------------------------------------------------------------------------------
	/**
	 * @brief   入力ボタン
	 */
	//---------------------------------------------------------------------------------
	public void OnClickInput()
	{
		if( m_mode == Mode.Main)
		{
			// The mode changes before startInputPassword is called, so the next Update already
			// polls the new input.
			m_mode = Mode.Input;

			misaRex.GameDataSet gameData = (misaRex.GameDataSet)misaRex.InstanceManager.getInstance().getInstance( misaRex.INSTANCEID.GAMEDATASET );
			gameData.m_accountDataTransferWindow.startInputPassword();
		}
	}

	//---------------------------------------------------------------------------------
	/**
	 * @brief   受取解除ボタン
	 */
	//---------------------------------------------------------------------------------
	public void OnClickExecution()
	{
		if( m_mode == Mode.Main){

			// Any warning, including one left over from a cancel, makes the press do nothing.
			if( m_warningLabel.text.Length > 0 )
			{
				return;
			}

			// 未入力
			if( m_passwordLabel.text.Length == 0 )
			{
				// Empty password with no warning, for example right after initialize: sets message
				// 2056, which also blocks later presses until a new input replaces it.
				setWarningLabel( util.Util.getGameMessage(2056).ToString() );
			}
			else
			{
				// Accepts the password, hides the dialog and makes isFinish return true.
				m_mode = Mode.Exit;
				disp = false;
			}
		}
	}
}
