/*
 * Shows a modal dialog with a message, up to three buttons and an optional loading indicator with
 * a 30-second timeout. open stores the callback, sets the buttons, and either shows a plain
 * message or starts loading through setLoadingWait, which records the start time. Update compares
 * the clock against that time and, once TIMEOUT is exceeded, closes and reports Timeout.
 * resetLoadingWait ends loading and shows the buttons again. Every handler closes the dialog
 * before it reports.
 */
using UnityEngine;
using wrap;
using belmelin;

/// <summary>
///		ダイアログ画面の制御クラスです。
/// </summary>
public class DialogWindow : MonoBehaviour
{
	// ------------------------------------------------------------
	// public
	// ------------------------------------------------------------
	
	// ボタンの結果コード
	public		enum		Status
	{
		ClickButtonLeft,
		ClickButtonCenter,
		ClickButtonRight,
		Timeout,
		Close,
		Abnormal,
	};

	// メッセージラベルオブジェクト
	[SerializeField] UILabel				m_messageLabel;

	// インジケータ
	[SerializeField] GameObject				m_loadingObj;

	// 幅変更用ウィジェット
	[SerializeField] UIWidget				m_windowWidget;

	// ボタン
	[SerializeField] UILabel[]				m_buttonLabel = new UILabel[3];

	// ダイアログの深さ
	[SerializeField] int					m_depth = 100;

	#region Event型

	// ボタンでStatusを返すCallBack関数
	private System.Action<Status>			finished{ get; set; }

	#endregion

	// インジケータ表示タイムアウト時間(ミリ秒)
	private readonly int					TIMEOUT		= 30000; // 30秒


	// ------------------------------------------------------------
	// protected
	// ------------------------------------------------------------

	// タイムアウト用
	private long					m_waitTime	= -1;

	
	// ------------------------------------------------------------
	// MonoBehaviour
	// ------------------------------------------------------------
	void			Awake()
	{
		// 表示階層の設定
		UIPanel		panel = gameObject.GetComponent<UIPanel>();
		// The dialog object needs a UIPanel, and it takes the inspector depth.
		panel.depth = m_depth;
		
		// 非表示設定
		close();
	}
	
	void Update()
	{
		// 処理タイムアウトの確認
		if (m_waitTime != -1 && wrap.JavaSystem.currentTimeMillisStatic() - m_waitTime > TIMEOUT) {
			// A value of -1 means no timeout is pending. For example, a start at 10,000 ms reaches
			// the timeout at 40,001 ms, where the difference of 30,001 exceeds 30,000. The value
			// is reset first so the timeout fires once.
			m_waitTime = -1;
			close();

			if (finished != null) {
				finished(Status.Timeout);
			}
			else {
				Utilwl3d.log(4, "DialogWindow: finishedFunc error!");
			}
		}
	}
	
	// ------------------------------------------------------------
	// public
	// ------------------------------------------------------------

	// ボタン無し
	public void		open(System.Action<Status> callbackFunc, string msg, bool isLoading)
	{
		// Absent buttons are passed as null and hidden by setButtonLabel.
		open(callbackFunc, msg, null, null, null, isLoading);
	}

	// ボタン1つ
	public void		open(System.Action<Status> callbackFunc, string msg, string buttonCenter, bool isLoading)
	{
		open(callbackFunc, msg, null , buttonCenter, null, isLoading);
	}

	// ボタン2つ
	public void		open(System.Action<Status> callbackFunc, string msg, string buttonLeft, string buttonRight, bool isLoading)
	{
		open(callbackFunc, msg, buttonLeft, null, buttonRight, isLoading);
	}

	// ボタン3つ
	public void		open(System.Action<Status> callbackFunc, string msg, string buttonLeft, string buttonCenter, string buttonRight, bool isLoading)
	{
		// 戻り値受取用Delegateの設定
		finishedFunc = (callbackFunc == null) ? dialogResult : callbackFunc;
		
		// ボタンラベルの設定
		setButtonLabel(buttonLeft, buttonCenter, buttonRight);
		
		// ローディング中かどうか
		if (isLoading) {
			// Buttons were just given labels, but loading hides the container; resetLoadingWait
			// shows it again with those same labels.
			setLoadingWait(msg);
		}
		else {
			// A plain message cancels any pending timeout and hides the indicator.
			m_waitTime		= -1;
			message 		= msg;
			m_loadingObj.SetActive(false);
		}
		
		// メッセージラベルのアラインを中央にしておく
		m_messageLabel.alignment = NGUIText.Alignment.Center;
		// 表示
		dispEnable = true;
	}

	/// <summary>
	/// Also clears the timeout and hides the indicator, so Update stops checking once the dialog is
	/// closed.
	/// </summary>
	public void	close()
	{
		// ボタンラベルの再設定
		setButtonLabel(null, null, null);

		// ボタン表示off
		dispButton = false;

		// 非表示
		dispEnable = false;

		// ローディング画像のoff
		m_loadingObj.SetActive(false);

		// タイムアウトオフ
		m_waitTime = -1;
	}

	// 戻り値受取用Delegateの設定
	private System.Action<Status>			finishedFunc
	{
		set {
			finished = value;
		}
	}
	
	// ウィンドウサイズの設定
	public void		windowSize(int width, int height)
	{
		// 最小値のチェック
		const int MIN_WIDTH		= 360;
		const int MIN_HEIGHT	= 200;
		// Sizes below the minimum are raised, so a height of 150 becomes 200.
		if (width < MIN_WIDTH) {
			width = MIN_WIDTH;
		}
		if (height < MIN_HEIGHT) {
			height = MIN_HEIGHT;
		}
		
		// 背景ウィジェット部分のサイズ調整
		m_windowWidget.width	= width;
		m_windowWidget.height	= height;
		
		// メッセージアンカーの位置を上下左右20ピクセルに調整
		width -= 40;
		// The sides keep a 20 px margin, and top and bottom are measured from the top edge. For
		// example, 400 × 300 gives left -180, right 180, top -20 and bottom -(300 - 140 + 20) =
		// -180.
		m_messageLabel.leftAnchor.relative		= 0.5f;
		m_messageLabel.leftAnchor.absolute		= -(width >> 1);
		m_messageLabel.rightAnchor.relative		= 0.5f;
		m_messageLabel.rightAnchor.absolute		= width >> 1;
		m_messageLabel.bottomAnchor.relative	= 1.0f;
		m_messageLabel.bottomAnchor.absolute	= -(height - 140 + 20);	//下辺は高さ - (ボタン高さ+余白80) + 余白20
		m_messageLabel.topAnchor.relative = 1.0f;
		m_messageLabel.topAnchor.absolute = -20;	//上辺は上辺から余白20
		m_messageLabel.ResetAnchors();
		m_messageLabel.UpdateAnchors();
	}
	
	// メッセージ：ローディング状態(ボタン非表示、処理終了時はresetLoadingWaitを呼んでください)
	public void		setLoadingWait(string msg)
	{
		// ボタン非表示
		dispButton = false;

		// ローディング表示
		message			= (msg == null || msg.Length == 0) ? string.Empty : msg;
		// Each call restarts the 30-second window from now.
		m_loadingObj.SetActive(true);
		m_waitTime	= JavaSystem.currentTimeMillisStatic();		// タイムアウト用
	}
	
	// ローディング終了(ボタン表示、setLoadingWaitの後に行ってください)
	public void		resetLoadingWait(string msg)
	{
		// ボタン表示
		dispButton = true;

		// ローディング非表示
		message			= (msg == null || msg.Length == 0) ? string.Empty : msg;
		// Shows the container again. Which buttons appear depends on the last setButtonLabel call.
		m_loadingObj.SetActive(false);
		m_waitTime	= -1;
	}

	// ダイアログの表示切り替え
	public bool		dispEnable
	{
		set {
			gameObject.SetActive(value);
		}
	}
	
	// メッセージの設定
	private string	message
	{
		set {
			m_messageLabel.text = (value == null || value.Length == 0) ? string.Empty : value;
		}
	}

	// メッセージの表示方法を左寄せにする
	public void		setMessageAlignmentLeft()
	{
		// open resets the alignment to centre, so this must be called after open to take effect.
		m_messageLabel.alignment = NGUIText.Alignment.Left;
	}

	// メッセージのフォントサイズ
	public int		fonstSize
	{
		set {
			// Sets the message font size directly and persists across opens.
			m_messageLabel.fontSize = value;
		}
	}
	
	// ボタン1つ
	public void		setButtonLabel(string center)
	{
		setButtonLabel(null, center, null);
	}

	// ボタン2つ
	public void		setButtonLabel(string left, string right)
	{
		setButtonLabel(left, null, right);
	}
	
	// ボタンラベルの設定
	// ボタンが空白の文字列 or nullだった場合は表示しない。
	private void	setButtonLabel(string left, string center, string right)
	{
		// Each non-empty label shows its button's parent object, and every other button is hidden.
		// The shared container is switched on at the end.
		if (center != null && center.Length != 0) {
			m_buttonLabel[1].text = center;
			m_buttonLabel[1].gameObject.transform.parent.gameObject.SetActive(true);
		}
		else {
			m_buttonLabel[1].gameObject.transform.parent.gameObject.SetActive(false);
		}
		if (left != null && left.Length != 0) {
			m_buttonLabel[0].text = left;
			m_buttonLabel[0].gameObject.transform.parent.gameObject.SetActive(true);
		}
		else {
			m_buttonLabel[0].gameObject.transform.parent.gameObject.SetActive(false);
		}
		if (right != null && right.Length != 0) {
			m_buttonLabel[2].text = right;
			m_buttonLabel[2].gameObject.transform.parent.gameObject.SetActive(true);
		}
		else {
			m_buttonLabel[2].gameObject.transform.parent.gameObject.SetActive(false);
		}
		dispButton = true;
	}
	
	// ボタン表示の切り替え
	public bool		dispButton
	{
		get {
			// True only when the shared container is active and at least one individual button is
			// active.
			bool		disp = m_buttonLabel[0].gameObject.transform.parent.gameObject.transform.parent.gameObject.activeSelf;
			if (disp) {
				disp = false;
				foreach (UILabel btnLabel in m_buttonLabel) {
					if (btnLabel.gameObject.transform.parent.gameObject.activeSelf) {
						disp = true;
						break;
					}
				}
			}
			
			return disp;
		}
		set {
			m_buttonLabel[0].gameObject.transform.parent.gameObject.transform.parent.gameObject.SetActive(value);
		}
	}
	
	// 中央ボタンがタッチされた場合
	public void		OnClickCenter()
	{
		// close clears the timeout and hides the indicator before the callback runs.
		close();
		if (finished != null) {
			finished(Status.ClickButtonCenter);
		}
		else {
			Utilwl3d.log(4, "DialogWindow: finishedFunc error!");
		}
	}
	
	// 左ボタンがタッチされた場合
	public void		OnClickLeft()
	{
		close();
		if (finished != null) {
			finished(Status.ClickButtonLeft);
		}
		else {
			Utilwl3d.log(4, "DialogWindow: finishedFunc error!");
		}
	}
	
	// 右ボタンがタッチされた場合
	public void		OnClickRight()
	{
		close();
		if (finished != null) {
			finished(Status.ClickButtonRight);
		}
		else {
			Utilwl3d.log(4, "DialogWindow: finishedFunc error!");
		}
	}
	
	// ボタンが表示されていない状態でタッチされた場合
	public void			OnClick()
	{
		// Taps close the dialog only when no button and no loading indicator is visible, so taps
		// during loading are ignored.
		if (! dispButton && ! m_loadingObj.activeSelf) {
			close();
			if (finished != null) {
				finished(Status.Close);
			}
			else {
				Utilwl3d.log(4, "DialogWindow: finishedFunc error!");
			}
		}
	}

	// finishedFuncのデフォルト値
	public void	dialogResult(Status status)
	{
		// A no-op default, so finished is never null after open.
		return;
	}
}
