/*
 * Shows a modal window with a message, a scrolling text and up to three buttons. Awake sets the
 * panel depths and hides the window. open stores the callback, or the no-op dialogResult when none
 * is given, fills the labels, shows the window, resets the scroll view and sizes the text collider
 * to the text. Each button handler closes the window before reporting its Status. OnClick reports
 * Close only when no button is visible.
 */
using UnityEngine;
using belmelin;

/// <summary>
///		ライセンス規約確認画面の制御クラスです。
/// </summary>
public class DialogScrollWindow : MonoBehaviour
{
	// ------------------------------------------------------------
	// public
	// ------------------------------------------------------------
	
	// ボタンの結果コード
	public		enum		Status
	{
		/// <summary>
		/// The left, centre, right and Close results are reported by the click handlers below.
		/// </summary>
		ClickButtonLeft,
		ClickButtonCenter,
		ClickButtonRight,
		Close,
		Abnormal,
	};

	// メッセージラベルオブジェクト
	[SerializeField] UILabel				m_messageLabel;

	// 幅変更用ウィジェット
	[SerializeField] UIWidget				m_windowWidget;

	// ライセンス規約テキスト
	[SerializeField] UILabel				m_scrollTextLabel; 

	// スクロールビューオブジェクト
	[SerializeField] UIScrollView			m_scrollView;

	// ボタン
	[SerializeField] UILabel[]				m_buttonLabel = new UILabel[3];

	// ダイアログの深さ
	[SerializeField] int					m_depth = 100;

	#region Event型

	// ボタンでStatusを返すCallBack関数
	private System.Action<Status>			finished{ get; set; }

	#endregion

	// ------------------------------------------------------------
	// MonoBehaviour
	// ------------------------------------------------------------
	void			Awake()
	{
		// 表示階層の設定
		UIPanel		g_panel = gameObject.GetComponent<UIPanel>();
		// The object needs a UIPanel, and it takes the inspector depth.
		g_panel.depth = m_depth;
		
		// The scroll text's parent panel gets a depth 20 higher, so with the default of 100 it
		// becomes 120 and draws above the base panel.
		UIPanel		w_panel = m_scrollTextLabel.gameObject.transform.parent.gameObject.GetComponent<UIPanel>();
		w_panel.depth = m_depth + 20;
		
		// 非表示設定
		close();
	}
	
	void Update()
	{
	}
	
	// ------------------------------------------------------------
	// public
	// ------------------------------------------------------------

	// ボタン無し
	public void		open(System.Action<Status> callbackFunc, string msg, string scrollText)
	{
		// Each overload passes null for absent buttons, and setButtonLabel hides those.
		open(callbackFunc, msg, scrollText, null, null, null);
	}

	// ボタン1つ
	public void		open(System.Action<Status> callbackFunc, string msg, string scrollText, string buttonCenter)
	{
		open(callbackFunc, msg, scrollText, null , buttonCenter, null);
	}

	// ボタン2つ
	public void		open(System.Action<Status> callbackFunc, string msg, string scrollText, string buttonLeft, string buttonRight)
	{
		open(callbackFunc, msg, scrollText, buttonLeft, null, buttonRight);
	}

	// ボタン3つ
	public void		open(System.Action<Status> callbackFunc, string msg, string scrollText, string buttonLeft, string buttonCenter, string buttonRight)
	{
		// 戻り値受取用Delegateの設定
		finishedFunc = (callbackFunc == null) ? dialogResult : callbackFunc;
		
		// ボタンラベルの設定
		setButtonLabel(buttonLeft, buttonCenter, buttonRight);

		// メッセージの設定
		m_messageLabel.text = (msg == null || msg.Length == 0) ? string.Empty : msg;

		// スクロールテキストの設定
		m_scrollTextLabel.text = (scrollText == null || scrollText.Length == 0) ? string.Empty : scrollText;
		
		// 表示
		dispEnable = true;
		
		// スクロールビューの更新
		m_scrollView.ResetPosition();
		// Resets the view to its start for the new text and refreshes the scrollbars.
		m_scrollView.UpdateScrollbars();

		// コライダーをテキストの高さに合わせる
		BoxCollider collider = m_scrollTextLabel.gameObject.GetComponent<BoxCollider>();
		// Keeps the collider width but sets its height to the label's, so the draggable area
		// covers the whole text.
		collider.size = new Vector3(collider.size.x, m_scrollTextLabel.height, 0.0f);
	}

	/// <summary>
	/// setButtonLabel ends by showing the button container, so hiding the container must come after
	/// it, and deactivating the object comes last.
	/// </summary>
	private void	close()
	{
		// ボタンラベルの再設定
		setButtonLabel(null, null, null);

		// ボタン表示off
		dispButton = false;

		// 非表示
		dispEnable = false;
	}

	// 戻り値受取用Delegateの設定
	private System.Action<Status>			finishedFunc
	{
		// Write-only, so the click handlers read the stored callback through finished.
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
		// Sizes below the minimum are raised, so a width of 300 becomes 360.
		if (width < MIN_WIDTH) {
			width = MIN_WIDTH;
		}
		if (height < MIN_HEIGHT) {
			height = MIN_HEIGHT;
		}
		
		// 背景ウィジェット部分のサイズ調整
		m_windowWidget.width	= width;
		m_windowWidget.height	= height;
		
		// メッセージアンカーの位置を左右50%より20ピクセル（余白）、上下140ピクセル（ボタン、余白）に調整
		width -= 40;
		// Leaves 20 px margins at the sides and 140 px vertically, split evenly around the centre.
		// For example, 400 × 300 becomes 360 × 160, giving left -180, right 180, bottom -80 and
		// top 80.
		height -= 140;

		m_messageLabel.leftAnchor.relative		= 0.5f;
		m_messageLabel.leftAnchor.absolute		= -(width >> 1);
		m_messageLabel.rightAnchor.relative 	= 0.5f;
		m_messageLabel.rightAnchor.absolute 	= width >> 1;
		m_messageLabel.bottomAnchor.relative	= 0.5f;
		m_messageLabel.bottomAnchor.absolute	= -(height / 2);
		m_messageLabel.topAnchor.relative		= 0.5f;
		m_messageLabel.topAnchor.absolute		= height / 2;
		m_messageLabel.ResetAnchors();
		m_messageLabel.UpdateAnchors();
	}

	// ダイアログの表示切り替え
	public bool		dispEnable
	{
		set {
			// Activation is the whole object, so a closed window also receives no clicks.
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
			// True only when the shared container (the label's grandparent) is active and at least
			// one individual button is active.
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
			// Toggles only the container and leaves each button's own state as it was.
			m_buttonLabel[0].gameObject.transform.parent.gameObject.transform.parent.gameObject.SetActive(value);
		}
	}
	
	// 中央ボタンがタッチされた場合
	public void		OnClickCenter()
	{
		// The window closes before the callback runs, so a callback that calls open again is not
		// undone.
		close();
		if (finished != null) {
			finished(Status.ClickButtonCenter);
		}
		else {
			Utilwl3d.log(4, "DialogScrollWindow: finishedFunc error!");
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
			Utilwl3d.log(4, "DialogScrollWindow: finishedFunc error!");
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
			Utilwl3d.log(4, "DialogScrollWindow: finishedFunc error!");
		}
	}
	
	// ボタンが表示されていない状態でタッチされた場合
	public void			OnClick()
	{
		// Taps are ignored while any button is visible. Unlike the button handlers, a missing
		// callback is not logged here.
		if (! dispButton) {
			close();
			if (finished != null) {
				finished(Status.Close);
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
