/*
 * Controls a three-tab degree window, where each tab has its own grid and scroll view. Items load
 * in two phases. loadItem instantiates a prefab under the tab's grid and queues its data in
 * m_listData. addItem then configures each queued DegreeItemControl, destroys failures, and lays
 * out all grids. Start must run before loadItem because it creates the queue. While the
 * confirmation dialog exists, button clicks are not forwarded to the listener. An OK result
 * forwards a confirm and then destroys the dialog. startAnim enables a colour tween, and Update
 * stops every name tween about one second later.
 */
using UnityEngine;
using Transform = UnityEngine.Transform;
using wrap;

/// <summary>
///		degree画面の制御クラスです。
/// </summary>
public class DegreeWindowControl : MonoBehaviour, DegreeClickListener
{
	// ------------------------------------------------------------
	// public
	// ------------------------------------------------------------
	
	// 表示するメッセージ用ラベルオブジェクト
	[SerializeField] UILabel		m_infoMessageLabel;
	
	// 通信中表示アニメーション
	[SerializeField] GameObject		m_degreeLoadingAnim;

	// 名称切り替えタグ用オブジェクト
	[SerializeField] GameObject[]	m_tagObject = new GameObject[3];
		
	// 名称表示用オブジェクト
	[SerializeField] GameObject[]	m_nameObject = new GameObject[3];

	// アイテム表示リスト
	[SerializeField] UIGrid[]		m_listGrid = new UIGrid[3];

	// リストスクロールビュー
	[SerializeField] UIScrollView[]	m_scrollView = new UIScrollView[3];
	
	// 登録確認ダイアログプレハブ
	[SerializeField] GameObject		m_dialogPrefab;
	
	/// <summary>
	/// Non-null exactly while the confirmation dialog is open. It blocks every click forward except
	/// confirm, and OnConfirmResult clears it.
	/// </summary>
	GameObject						m_dialogObject;

	/// <summary>
	/// Matches the three-slot arrays; the layout loop in addItem indexes every grid and scroll view
	/// from 0 to 2.
	/// </summary>
	const int						TAG_MAX				= 3;


	// ------------------------------------------------------------
	// protected
	// ------------------------------------------------------------
	
	// リスナー
	DegreeClickListener				m_listener;

	// リスト表示用データ
	class ListData
	{
		/// <summary>
		/// Holds a queued item: the tag picks the grid, m_obj is the instantiated prefab, and the
		/// rest is passed to DegreeItemControl.addItem.
		/// </summary>
		public int					m_tagNo;
		public int					m_listNo;
		public GameObject			m_obj;
		public string				m_text;
		public bool					m_newFlag;

		public ListData(int tagNo, int listNo, GameObject obj, string text, bool newFlag)
		{
			m_tagNo				= tagNo;
			m_listNo			= listNo;
			m_obj				= obj;
			m_text				= text;
			m_newFlag			= newFlag;
		}
	};
	/// <summary>
	/// Holds the queue of ListData filled by loadItem. Start creates it, and release sets it to
	/// null, after which loadItem cannot add to it.
	/// </summary>
	Vector											m_listData;

	// 名称表示アニメ用タイマー
	float m_timer								= -1;
	

	// ------------------------------------------------------------
	// MonoBehaviour
	// ------------------------------------------------------------
	void Start()
	{
		// A negative timer means no name animation is running; the queue is emptied so stale
		// entries are not processed.
		m_timer = -1;
		if(m_listData == null){
			m_listData = new Vector();
		}
		m_listData.removeAllElements();
	}
	
	void Update ()
	{
		// 名称表示アニメ用タイマー処理
		if (m_timer >= 0){
			// Accumulates frame time after startAnim sets 0; once past 1.0 second, stopAnim puts
			// it back to -1.
			m_timer += Time.deltaTime;
			if(m_timer > 1.0f){
				// 名称表示アニメ停止
				stopAnim();
			}
		}
	}

	
	// ------------------------------------------------------------
	// public
	// ------------------------------------------------------------
	
	// 解放
	public void				release()
	{
		// リスト登録用データの解放
		if (m_listData != null) {
			// Clears and drops the queue; the instantiated item objects themselves are not
			// destroyed here.
			m_listData.removeAllElements();
			m_listData = null;
		}
	}

	// デグリー名称の設定
	public bool				setDegreeName(string left, string center, string right)
	{
		// All three name labels are required, because the layout below positions them as a group.
		if (m_nameObject == null || m_nameObject[0] == null || m_nameObject[1] == null || m_nameObject[2] == null) {
			return false;
		}
		
		UILabel		nmll_0	= m_nameObject[0].GetComponent<UILabel>();
		if (nmll_0 == null) {
			return false;
		}
		
		UILabel		nmll_1	= m_nameObject[1].GetComponent<UILabel>();
		if (nmll_1 == null) {
			return false;
		}

		UILabel		nmll_2	= m_nameObject[2].gameObject.GetComponent<UILabel>();
		if (nmll_2 == null) {
			return false;
		}
		
		nmll_0.text			= left;
		nmll_1.text			= center;
		nmll_2.text			= right;

		// An empty part counts as zero width, so the remaining parts stay centred.
		int			width0	= (left.Length == 0)	? 0 : nmll_0.width;
		int			width1	= (center.Length == 0)	? 0 : nmll_1.width;
		int			width2	= (right.Length == 0)	? 0 : nmll_2.width;

		// Lays the three labels end to end centred on x = 0 and keeps y and z. For example, widths
		// 100, 60 and 40 give a total of 200, so pos0 = -100. The left label's centre is then -50,
		// pos0 becomes 0, the centre label's centre is 30, pos0 becomes 60, and the right label's
		// centre is 80.
		int			pos0	= -((width0 + width1 + width2) >> 1);
		m_nameObject[0].transform.localPosition		= new Vector3(pos0 + (width0 >> 1), m_nameObject[0].transform.localPosition.y, m_nameObject[0].transform.localPosition.z);
		pos0												+= width0;
		m_nameObject[1].transform.localPosition		= new Vector3(pos0 + (width1 >> 1), m_nameObject[1].transform.localPosition.y, m_nameObject[1].transform.localPosition.z);
		pos0												+= width1;
		m_nameObject[2].transform.localPosition		= new Vector3(pos0 + (width2 >> 1), m_nameObject[2].transform.localPosition.y, m_nameObject[2].transform.localPosition.z);

		return true;
	}

	// デグリー名称アニメの開始
	public bool				startAnim(int index)
	{
		// Only the chosen label's tween is enabled, but stopAnim later stops all three. A repeat
		// call restarts the one-second window.
		if(m_nameObject == null || m_nameObject[index] == null){
			return false;
		}

		// 名称表示アニメTweenオブジェクトの取得
		TweenColor tweenColor = m_nameObject[index].GetComponent<TweenColor>();
		if(tweenColor == null){
			return false;
		}

		// 名称表示アニメ開始
		tweenColor.enabled = true;

		// 名称表示アニメ用タイマーの再始動
		m_timer = 0;
		return true;
	}

	// デグリー名称アニメの停止
	private bool			stopAnim()
	{
		// Disables every name tween and forces each label back to white, whatever colour the tween
		// left it at.
		if(m_nameObject == null){
			return false;
		}

		// 全ての名称オブジェクトのアニメーションを停止して色を戻す
		foreach (GameObject nameObj in m_nameObject){
			if(nameObj == null){
				continue;
			}

			// 名称表示アニメTweenオブジェクトの取得
			TweenColor tweenColor = nameObj.GetComponent<TweenColor>();
			if(tweenColor == null){
				continue;
			}

			// 名称表示アニメ停止
			tweenColor.enabled = false;
			
			// 名称オブジェクトの取得
			UILabel	nmll = nameObj.GetComponent<UILabel>();

			// 名称オブジェクトの色を戻す
			nmll.color = Color.white;
		}

		// タイマを止める
		m_timer = -1;

		return true;
	}

	// 表示するメッセージの設定
	public bool				setInfoMessage(string text)
	{
		// ラベルオブジェクトの設定
		if (m_infoMessageLabel == null) {
			return false;
		}

		m_infoMessageLabel.text = text;
		
		return true;
	}

	// タグ名の設定
	public bool				setTagName(int tagNo, string text)
	{
		// tagNo indexes the tag array directly, with no range check in this method.
		if (m_tagObject[tagNo] == null) {
			return false;
		}

		UILabel		label	= m_tagObject[tagNo].GetComponent<UILabel>();
		if (label == null) {
			return false;
		}
		
		label.text = text;

		// タグのアニメ
		TweenAlpha		anim = m_tagObject[tagNo].GetComponent<TweenAlpha>();
		if (anim != null) {
			// Rewinds the tween before enabling it, so each rename replays the alpha animation
			// from the start.
			anim.ResetToBeginning();
			anim.enabled = true;
		}

		return true;
	}

	// アイテムの読み込み
	public GameObject		loadItem(int tagNo, int listNo, GameObject pref, string text, bool newFlag)
	{
		// 追加する親オブジェクトを取得
		UIGrid	grid = m_listGrid[tagNo];
		
		// プレハブを追加
		GameObject	obj = NGUITools.AddChild(grid.gameObject, pref);
		// The item is only created and queued here; its label, sprite and numbers are applied
		// later by addItem.
		if ( obj != null ) {
			// 親の子オブジェクトに追加した場合は親の子になる
			obj.transform.parent	= grid.transform;
			
			// サイズ、回転、位置はデフォルトのまま
			obj.transform.localScale		= new Vector3(1.0f, 1.0f, 1.0f);
			obj.transform.rotation			= Quaternion.identity;
			obj.transform.position			= Vector3.zero;
			obj.transform.localPosition		= new Vector3(0.0f, 0.0f, 0.0f);
			
			// ゲームオブジェクトの名前を設定
			obj.name = "addItem";
			
			// リスト作成
			ListData	list = new ListData(tagNo, listNo, obj, text, newFlag);
			// The queued object is the one addItem later configures or destroys.
			m_listData.addElement(list);
		}
		
		// Returns null when instantiation failed, and in that case nothing is queued.
		return obj;
	}
	
	// アイテムの設定
	public void				addItem()
	{
		// リスト作成
		if (m_listData == null || m_listData.size() == 0) {
			return;
		}
		
		// The queue is not cleared after processing, so another call handles the same entries
		// again.
		foreach (ListData list in m_listData) {
			if (list.m_obj == null) {
				continue;
			}
			
			// アイテムを追加する親オブジェクトを取得
			UIGrid	grid = m_listGrid[list.m_tagNo];
			// An item whose tab has no grid is destroyed instead of left unlaid.
			if (grid == null) {
				// 読み込んだアイテムを破棄する
				GameObject.Destroy(list.m_obj);
				continue;
			}
			
			// アイテムを追加を行う
			DegreeItemControl	item = list.m_obj.GetComponent<DegreeItemControl>();
			if (item == null) {
				// 読み込んだアイテムを破棄する
				GameObject.Destroy(list.m_obj);
				continue;
			}
			// DegreeItemControl.addItem fails when the item has no label, and the object is then
			// destroyed.
			if (! item.addItem(list.m_tagNo, list.m_listNo, list.m_text, list.m_newFlag)) {
				// 読み込んだアイテムを破棄する
				GameObject.Destroy(list.m_obj);
				continue;
			}
		}
		
		// 表示を更新
		for (int i = 0; i < TAG_MAX; i++) {
			// Repositions every grid after all items are set up, then scrolls each view back to
			// its start and refreshes its scrollbars.
			UIGrid		grid = m_listGrid[i];
			grid.Reposition();
			
			if (m_scrollView[i] != null) {
				m_scrollView[i].ResetPosition();
				m_scrollView[i].UpdateScrollbars();
			}
		}
	}
	
	// アイテムの表示テキストを設定
	public void				setItemLabel(int tagNo, int listNo, string text)
	{
		if (m_listGrid[tagNo] == null) {
			return;
		}
		
		// listNo is used as a child index of the grid, so it matches the list number only when the
		// children are in that order.
		Transform		trsf = m_listGrid[tagNo].GetChild(listNo);
		if (trsf == null) {
			return;
		}
		
		DegreeItemControl		item = trsf.gameObject.GetComponent<DegreeItemControl>();
		// The child is expected to carry DegreeItemControl; setLabel's result is ignored.
		item.setLabel(text);
	}

	// 通信中アニメーションの表示
	public void				startLoadingAnim()
	{
		setLoadingAnim(true);
	}

	// 通信中アニメーションの非表示
	public void				stopLoadingAnim()
	{
		setLoadingAnim(false);
	}

	// 通信中アニメーションの設定
	private void			setLoadingAnim(bool flag)
	{
		// With no loading object assigned, both start and stop do nothing.
		if (m_degreeLoadingAnim == null) {
			return;
		}
		m_degreeLoadingAnim.SetActive(flag);
	}
	
	// 登録確認ダイアログの表示
	public bool				setDialog(string btnLabel, string msg, bool waitFlag)
	{
		// ダイアログプレハブが登録されていない場合は表示を行わない
		if (m_dialogPrefab == null) {
			return false;
		}
		
		// ダイアログが表示されていなければ作成をして表示する
		if (m_dialogObject == null) {
			// プレハブの生成 + WindowManagerへ登録
			m_dialogObject = WLUITools.OpenDialog(gameObject, m_dialogPrefab, 100, this, "OnConfirmResult");
			// Only the first call creates the dialog and registers OnConfirmResult by name as its
			// result handler; later calls reuse it.
			if (m_dialogObject == null) {
				return false;
			}
		}
		
		// 設定値でダイアログ設定
		if (! setDialogWaitFlag(waitFlag, btnLabel, msg)) {
			return false;
		}
		
		return true;
	}
	
	// 通信中かどうかのフラグを設定
	public bool				setDialogWaitFlag(bool flag, string btnLabel, string msg)
	{
		// Returns false if no dialog is open, so setDialog must create one first.
		if (m_dialogObject == null) {
			return false;
		}
		
		// 表示部分の切り替え
		Transform		trsf;
		
		// A true flag hides the message and the first button and shows the spinner child; false
		// does the reverse. The text is updated either way.
		trsf = m_dialogObject.transform.FindChild("Message");
		if (trsf != null) {
			trsf.gameObject.SetActive(! flag);
		}
		
		trsf = m_dialogObject.transform.FindChild("Button0");
		if (trsf != null) {
			trsf.gameObject.SetActive(! flag);
		}
		
		trsf = m_dialogObject.transform.FindChild("KuruKuru");
		if (trsf != null) {
			trsf.gameObject.SetActive(flag);
		}
		
		WLDialogResult		dlgr = m_dialogObject.GetComponent<WLDialogResult>();
		if (dlgr != null) {
			dlgr.SetMessage(msg);
			dlgr.SetButtonLabel(0, btnLabel);
		}
		
		return true;
	}

	/// <summary>
	/// Only an Ok result forwards a confirm. m_dialogObject is still set while the listener handles
	/// it, and the dialog is destroyed afterwards for every result.
	/// </summary>
	public void OnConfirmResult(GameObject dlg)
	{
		// コールバックの結果コード
		WLDialogResult.ResultCode	code = dlg.GetComponent<WLDialogResult>().Result;
		
		// OKボタンをタッチした場合の処理
		if (code == WLDialogResult.ResultCode.Ok) {
			OnClickConfirm();
		}
		
		// ダイアログの削除
		if (m_dialogObject != null) {
			GameObject.Destroy(m_dialogObject);
			m_dialogObject = null;
		}
	}

	
	// ------------------------------------------------------------
	// ボタンタッチ用メンバ
	// ------------------------------------------------------------

	#region DegreeClickListener メンバ
	
	public DegreeClickListener		listener
	{
		get {
			return m_listener;
		}
		set {
			m_listener = value;
		}
	}
	
	public void				OnClickBack()
	{
		// Back, close, tag and decide clicks are all ignored while the dialog is open.
		if (m_dialogObject != null) {
			return;
		}
		
		if (m_listener != null) {
			m_listener.OnClickBack();
		}
	}
	
	public void				OnClickClose()
	{
		if (m_dialogObject != null) {
			return;
		}
		
		if (m_listener != null) {
			m_listener.OnClickClose();
		}
	}

	public void				OnClickTag00()
	{
		// These three fixed entry points map each tag button to index 0, 1 or 2.
		OnClickTag(0);
	}

	public void				OnClickTag01()
	{
		OnClickTag(1);
	}

	public void				OnClickTag02()
	{
		OnClickTag(2);
	}

	public void				OnClickTag(int tagNo)
	{
		if (m_dialogObject != null) {
			return;
		}
		
		if (m_listener != null) {
			m_listener.OnClickTag(tagNo);
		}
	}

	public void				OnClickDecide()
	{
		if (m_dialogObject != null) {
			return;
		}
		
		if (m_listener != null) {
			m_listener.OnClickDecide();
		}
	}

	public void				OnClickConfirm()
	{
		// Confirm is not gated on the dialog, because it is called from the dialog's own result.
		if (m_listener != null) {
			m_listener.OnClickConfirm();
		}
	}
	
	#endregion
}
