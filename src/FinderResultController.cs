/*
 * Matching-in-progress screen for the finder. setFinderInfo fills the map picture, name and
 * message of the chosen entry, and Update shows the time elapsed since the matching start held in
 * GameDataSet. Cancelling asks for confirmation, sends a cancel request through the finder window
 * and shows a spinner box while a timer runs. If CloseCancel does not come within TIMEOUT seconds,
 * the box turns into an error whose callback closes it. Callers poll isClose and isBack.
 */
using UnityEngine;

public class FinderResultController : MonoBehaviour {
	private const string DEFAULT_BG = "map2d/map_7005";
	private const float TIMEOUT = 30.0f;	// キャンセル応答のタイムアウト秒数
	/// <summary>
	/// Caps elapsed seconds at 359999, which formats as 99'59"59 and keeps the hours at two digits.
	/// </summary>
	private const long MATCHING_TIME_LIMIT = 359999;
	private bool m_isClose = false;
	private bool m_isBack = false;
	public GameObject BtnCancel;
	public GameObject ContentsInfo;
	public UILabel m_waitLabel;
	private UIScrollView sview;
	private misaRex.FinderInfo fi = new misaRex.FinderInfo();
	private int selectId;
	private MessageBox2 m_mbDefault = null;
	misaRex.GameDataSet gds;

	// キャンセルエラー
	private MessageBox4 m_mbCancel = null;
	/// <summary>
	/// Seconds since the cancel wait began; -1 means no timer is running.
	/// </summary>
	private float m_time = -1f;

	/// <summary>
	/// Init runs first because the sview reference used below is fetched there.
	/// </summary>
	public void setFinderInfo(misaRex.FinderInfo f){

		Init ();

		// 情報を取得
		fi.setInfo(f);

		// 画像設定
		UITexture tex = ContentsInfo.transform.Find ("Parts/Texture").GetComponent<UITexture> ();
		// A missing map texture falls back to DEFAULT_BG.
		tex.mainTexture = (Texture)Resources.Load ("map2d/map_" + fi.mapid) as Texture2D;
		if(tex.mainTexture == null){
			tex.mainTexture = (Texture)Resources.Load (DEFAULT_BG) as Texture2D;
		}

		// 表示情報を変更
		ContentsInfo.transform.FindChild("Parts/NameFrame/NameLabel").GetComponent<UILabel>().text = fi.name;
		ContentsInfo.transform.FindChild("Parts/Scroll View/InfoText").GetComponent<UILabel>().text = fi.message;
		// Top pivot plus reset makes the info text start scrolled to its beginning.
		sview.contentPivot = UIWidget.Pivot.Top;
		sview.ResetPosition();

		// Re-enables the cancel button for the new entry.
		BtnCancel.GetComponent<UIButton> ().isEnabled = true;
	}

	// Use this for initialization
	void Start () {
		misaRex.InstanceManager im = misaRex.InstanceManager.getInstance();
		gds = (misaRex.GameDataSet)im.getInstance(misaRex.INSTANCEID.GAMEDATASET);

		Init ();
	}

	private void Init(){
		selectId = -1;

		// テキスト変更
		BtnCancel.transform.Find("Label").GetComponent<UILabel>().text = util.Util.getGameMessage(2155).ToString();
		this.transform.FindChild ("Matching/TitleFrame/Label").GetComponent<UILabel> ().text = util.Util.getGameMessage (2148).ToString ();
		// スクロールビューを取得しておく
		sview = ContentsInfo.transform.FindChild("Parts/Scroll View").GetComponent<UIScrollView>();

		// マッチング中ラベル
		ContentsInfo.transform.FindChild("Parts/MatchingFrame/MatchingLabel").GetComponent<UILabel>().text = 
			util.Util.getGameMessage(2154).ToString() + "\n00'00\"00";

		// 順番を待ちましょう
		m_waitLabel.text = util.Util.getGameMessage (2165).ToString ();
	}

	// Update is called once per frame
	void Update () {
		// 現在時刻を取得
		long currTime = (wrap.JavaSystem.currentTimeMillisStatic () - gds.m_finderMatchingElapsedTime) / 1000;

		// マッチング時刻をセット
		if (currTime > MATCHING_TIME_LIMIT) {
			currTime = MATCHING_TIME_LIMIT;
		}

		// Example: 3725 elapsed seconds give h=1, m=2, s=5 and the suffix 01'02"05 on a new line;
		// each part is zero-padded to two digits.
		long h = currTime / 3600;
		string t = "\n" + (h < 10 ? "0" : string.Empty) + (int)h;
		currTime %= 3600;
		long m = currTime / 60;
		t += "'" + (m < 10 ? "0" : string.Empty) + (int)m;
		long s = currTime % 60;
		t += "\"" + (s < 10 ? "0" : string.Empty) + (int)s;

		// マッチング中ラベル
		ContentsInfo.transform.FindChild("Parts/MatchingFrame/MatchingLabel").GetComponent<UILabel>().text = 
			util.Util.getGameMessage(2154).ToString() + t;

		// キャンセル応答待ちのタイムアウト
		if (m_time >= 0f) {
			// Counts only after ShowCancel sets m_time to 0; reaching TIMEOUT before CloseCancel
			// switches the box to the error state once.
			m_time += Time.deltaTime;
			if (m_time >= TIMEOUT) {
				m_time = -1f;
				// キャンセルエラー表示
				ShowCancelError ();
			}
		}
	}

	public void tapCloseButton()
	{
		m_isClose = true;
	}

	public bool isClose()
	{
		return m_isClose;
	}

	/// <summary>
	/// Back also counts as close, so isClose is true whenever isBack is.
	/// </summary>
	public void tapBackButton()
	{
		m_isClose = true;
		m_isBack = true;
	}

	public bool isBack()
	{
		return m_isBack;
	}

	/// <summary>
	/// Opens a yes/no box that is released in its own callback; only YES sends the cancel request
	/// and starts the cancel wait.
	/// </summary>
	public void tapCancelButton(){
		// キャンセルしますか

		m_mbDefault = new MessageBox2 ();
		m_mbDefault.Init();

		string title = string.Empty;
		string decide = string.Empty;
		string message = string.Empty;

		try
		{
			title = util.Util.getGameMessage(704).ToString();
			decide = util.Util.getGameMessage(705).ToString();
			message = util.Util.getGameMessage(2156).ToString();
			message = message.Replace("@n", "\n");
		}
		catch (System.Exception e)
		{
			belmelin.Utilwl3d.log(belmelin.Utilwl3d.ERROR, string.Empty + e);
		}

		m_mbDefault.Show(title, decide, message);
		m_mbDefault.callback = delegate(MessageBox2.RESULT r) {
			m_mbDefault.Release();
			m_mbDefault = null;

			if(r == MessageBox2.RESULT.YES){
				// サーバにキャンセルを送信
				gds.m_finderWindow.sendMatchingCancelRequest();

				// キャンセル中を表示
				ShowCancel ();
			}
		};
	}



	// キャンセル中を表示する
	public void ShowCancel(){
		m_mbCancel = new MessageBox4 ();
		m_mbCancel.Init ();

		string message = string.Empty;

		try
		{
			message = util.Util.getGameMessage(2163).ToString();
			message = message.Replace("@n", "\n");
		}
		catch (System.Exception e)
		{
			belmelin.Utilwl3d.log(belmelin.Utilwl3d.ERROR, string.Empty + e);
		}

		// No callback is set while waiting; the wait ends only through ShowCancelError or
		// CloseCancel.
		m_mbCancel.callback = null;
		m_mbCancel.Show (null, message);

		// くるくる
		m_mbCancel.ShowKuruKuru (true);

		// カウント開始
		m_time = 0f;
	}

	// キャンセルエラー表示
	public void ShowCancelError(){
		// カウント停止
		m_time = -1f;

		string caption = string.Empty;
		string message = string.Empty;
		try
		{
			caption = util.Util.getGameMessage(1590).ToString();	// エラー
			message = util.Util.getGameMessage(2164).ToString();	// もう一度お試しください
			message = message.Replace("@n", "\n");
		}
		catch (System.Exception e)
		{
			belmelin.Utilwl3d.log(belmelin.Utilwl3d.ERROR, string.Empty + e);
		}

		// メッセージ設定
		m_mbCancel.SetParam (caption, message);

		// くるくる停止
		m_mbCancel.ShowKuruKuru (false);

		// コールバックを指定
		m_mbCancel.callback = delegate() {
			// Dismissing the error closes the screen without clearing the finder id.
			CloseCancel(false);
		};
	}

	// キャンセルエラーを閉じる
	public void CloseCancel(bool f){
		// カウント停止
		m_time = -1f;

		// Releases the cancel box and marks the screen closed in every case; with f true, the
		// stored finder id is also reset to -1.
		m_mbCancel.Release ();
		m_mbCancel = null;

		m_isClose = true;
		if (f) {
			misaRex.InstanceManager im = misaRex.InstanceManager.getInstance();
			misaRex.GameDataSet gds = (misaRex.GameDataSet)im.getInstance(misaRex.INSTANCEID.GAMEDATASET);

			// マッチングをキャンセルしたので、キャンセルした際に登録されているfinderIDをクリアしておく
			gds.m_finderInfo.id = -1;
		}
	}
}
