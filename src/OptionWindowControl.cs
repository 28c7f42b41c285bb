/*
 * Front end for the option window: each Inspector-wired UI event method forwards to one
 * OptionWindowListener set through SetListener, and does nothing while none is set. It also fills
 * item slots under Frame/ItemGroup/Item{n} by attaching a value object at the slot's Attach child
 * and writing its Label. It builds page number plates from one prefab per digit and toggles the
 * explain message frame.
 */
using UnityEngine;

// オプションウィンドウコントロール
public class OptionWindowControl : MonoBehaviour, OptionWindowListener {
	//表示できるリストの最大値
	public const int MAX_ITEM_NUM = 4;
	//ページ番号表示用の数字プレートのプレハブ
	[SerializeField]  private GameObject[] m_prefabOptionNumPlate;

	//リスナーは定義しておく。（内容は入れないのでオプション側から呼び出す）
	private OptionWindowListener m_listener = null;
	/// <summary>
	/// Rises by one per object attached in SetItem and falls by one per direct child that SetItem
	/// removes from an attach point, including children placed there by other code.
	/// </summary>
	private int m_itemCount = 0;

	void Awake () {
		m_itemCount = 0;
		// UIリンク（ここの動作が怪しい。PRFでやっているのと初期が同じだったので残している）
		// 内容としては、字幕ビューがUIサイズが乱れていたので調整するための裏処理
		GameObject objRoot = GameObject.Find ("UI Root");
		// Only runs when an object named "UI Root" exists; the Guide child's four anchors are then
		// retargeted to it and recomputed, which requires Guide to carry a UIWidget.
		if (objRoot != null) {
			//Find機能を使う準備
			Transform widget = null;
			//オブジェクト候補の決定
			string tplate = "Guide";
			UIWidget sample = null;
			widget = gameObject.transform.FindChild (tplate);
			//そのオブジェクトが入っているのなら中身を取り出す行為に入る
			if (widget != null) {
				//取得中身の1つを指定し、コンポーネントを取り出して内容を適切な物に置き換えて調整する
				sample = widget.gameObject.GetComponent<UIWidget> ();
				sample.leftAnchor.target = objRoot.transform;
				sample.rightAnchor.target = objRoot.transform;
				sample.topAnchor.target = objRoot.transform;
				sample.bottomAnchor.target = objRoot.transform;
				sample.ResetAnchors ();
				sample.UpdateAnchors ();
			}
		}
	}
	
	// リスナーを突っ込む（ここで中身を入れ替える）
	public void SetListener(OptionWindowListener h) {
		m_listener = h;
	}
	
	// リスナーを取得する。
	public OptionWindowListener GetListener() {
		return m_listener;
	}

	//templates set OnClick
	public void OnClickArrowLeft(){
		// Like every forwarding method here, this is a no-op until SetListener has supplied a
		// listener.
		if (m_listener != null)
			m_listener.OnClickArrowLeft ();
	}
	//templates set OnClick
	public void OnClickArrowRight(){
		if (m_listener != null)
			m_listener.OnClickArrowRight ();
	}
	//templates set OnClick
	public void OnClickBack(){
		if (m_listener != null)
			m_listener.OnClickBack ();
	}
	//templates set OnClick
	public void OnClickClose(){
		if (m_listener != null)
			m_listener.OnClickClose ();
	}
	//設定項目１
	//templates set OnClick
	public void OnClickItem0(){
		if (m_listener != null)
			m_listener.OnClickItem0 ();
	}
	//設定項目２
	//templates set OnClick
	public void OnClickItem1(){
		if (m_listener != null)
			m_listener.OnClickItem1 ();
	}
	//設定項目３
	//templates set OnClick
	public void OnClickItem2(){
		if (m_listener != null)
			m_listener.OnClickItem2 ();
	}
	//設定項目４
	//templates set OnClick
	public void OnClickItem3(){
		if (m_listener != null)
			m_listener.OnClickItem3 ();
	}

	//設定項目１
	//templates set OnClick
	public void OnChangeItem0(){
		if (m_listener != null)
			m_listener.OnChangeItem0 ();
	}
	//設定項目２
	//templates set OnClick
	public void OnChangeItem1(){
		if (m_listener != null)
			m_listener.OnChangeItem1 ();
	}
	//設定項目３
	//templates set OnClick
	public void OnChangeItem2(){
		if (m_listener != null)
			m_listener.OnChangeItem2 ();
	}
	//設定項目４
	//templates set OnClick
	public void OnChangeItem3(){
		if (m_listener != null)
			m_listener.OnChangeItem3 ();
	}

	//UIDragScrollViewでオプションリストを延々とめくるときのイベントに参加
	public void OnFlick(GameObject objFrom, int direction){
		if (m_listener != null)
			m_listener.OnFlick (objFrom, direction);
	}

	//最大項目数を返す
	public static int GetItemMax(){
		return MAX_ITEM_NUM;
	}

	//項目を表示、非表示にする
	// @parama	index		項目番号
	// @parama active	表示/非表示
	public void SetActiveItem(int index, bool active){
		//フレームイン
		string tplate = "Frame/ItemGroup/Item{0}";
		//オブジェクトをセットする
		Transform tr = gameObject.transform.FindChild (string.Format(tplate, index));
		// A slot index with no matching Item child is ignored.
		if (tr != null) {
			tr.gameObject.SetActive(active);	//アクティブであるかを判定してやる条件
		}
	}

	//項目に値を設定する
	// @parama	index			項目番号
	// @parama	name			値
	// @parama objectValue	セットするオブジェクト
	public void SetItem(int index, string name, GameObject objectValue){
		//表示オブジェクトの取り出し
		GameObject attach = GetItemAttachPoint (index);
		// Without an Attach child for the slot nothing changes, and the label is not written
		// either.
		if (attach != null) {
			//子オブジェクト全部を取得する
			Transform[] children = attach.transform.GetComponentsInChildren<Transform> (true);
			if (children != null) {
				//一つずつ項目を消していく（削除する命令のほか、このスクリプトにあるカウント機能を差っ引きする処理）
				foreach (Transform child in children) {
					//一部不要な項目もとれるので
					if (child.parent == attach.transform) {
						// GetComponentsInChildren also returns the attach point itself and deeper
						// descendants, so only direct children are removed and counted. Detaching
						// before Destroy takes the child out of the hierarchy at once, because
						// Destroy only takes effect later in the frame, so GetItemObject then sees
						// the new object at index 0.
						child.parent = null;
						Destroy (child.gameObject);
						--m_itemCount;
					}
				}
			}

			//更新処理（渡されたオブジェクトをアタッチポイントに付ける。項目にラベルテキストが入っていれば反映する）
			GameObject n_objectValue = objectValue;
			// objectValue must be non-null; it is reparented and reset to zero local position and
			// unit scale inside the slot.
			n_objectValue.transform.parent = attach.transform;
			n_objectValue.transform.localPosition = new Vector3(0,0,0);
			n_objectValue.transform.localScale = new Vector3(1,1,1);
			++m_itemCount;
			SetItemLabelText (index, name);
		}
	}

	/**
		項目に値(テキスト)を設定する
		@parama	index	項目番号
		@parama	text		値(テキスト)
	*/
	public void SetItemLabelText(int index, string text){
		//オブジェクトの取り出し
		string tplate = "Frame/ItemGroup/Item{0}/Label";
		Transform label = gameObject.transform.FindChild (string.Format(tplate, index));
		if (label != null) {
			SetUILabelText(label.gameObject, text);	//取り出したオブジェクトの値を与える
		}
	}


	//項目のアタッチポイントを取得する
	// @parama index	項目番号
	private GameObject GetItemAttachPoint(int index){
		//検索キーワード
		string tplate = "Frame/ItemGroup/Item{0}/Attach";
		Transform attach = gameObject.transform.FindChild (string.Format(tplate, index));
		if (attach != null) {
			return attach.gameObject;
		}
		//それが見つからんかった時はnull
		return null;
	}



	/**
		ページ番号を設定する。
		画像を生成する

		@parama pageNo 何ページ目の数字を表示するデータであるかを渡しています。表示数は2桁固定です。
	*/
	public void SetPageNo(int pageNo, int pageTotal) {
		// The page number goes under GridPageNo and the total under GridPageTotal, each as at most
		// two digit plates.
		string attachpoint = "Frame/PageInfo/GridPageNo";
		string attachpoint2 = "Frame/PageInfo/GridPageTotal";
		SetPageNo (attachpoint, pageNo);
		SetPageNo (attachpoint2, pageTotal);
	}

	//指定したグリッドに数字プレートを並べる
	private void SetPageNo(string attachpoint, int pageNo) {
		// Any exception, such as a digit prefab missing from m_prefabOptionNumPlate, is logged and
		// swallowed, which can leave the grid partly built.
		try{
			Transform obj = gameObject.transform.FindChild (attachpoint);
			if (obj != null) {
				UIGrid grid = obj.gameObject.GetComponent<UIGrid> ();
				if(grid != null) {
					//子アクティブは強制的に反映するガード
					grid.hideInactive = false;
					//既存のプレートを破壊する
					System.Collections.Generic.List<Transform> childList = grid.GetChildList ();
					// Old plates are detached and destroyed before new ones are added, even when
					// the new number is negative and no plate follows.
					foreach (Transform child in childList) {
						child.transform.parent = null;
						Object.DestroyObject (child.gameObject);
					}
					//破壊する条件の登録。
					childList.Clear ();
					
					//プレートの作成（表示用プレート設置。
					//表示対象がマイナスの値の時は問答無用でスキップされます。
					if (pageNo >= 0) {
						// Digits are added lowest first and named from "2" down, and the loop
						// stops once the remaining value is 0. For example, 7 gives one plate "7"
						// named "2"; 12 gives "2" named "2", then "1" named "1"; 123 gives 3 and 2
						// and drops the 1; 0 gives a single "0" plate.
						for (int i = 0, maxt = 2; i < maxt; i++) {//何回処理するか. (2桁分の表記はここで+1にすること)）
							// The plate prefab is chosen by digit value, so the array needs
							// entries 0 through 9.
							GameObject myObj = (GameObject)Instantiate(m_prefabOptionNumPlate[pageNo % 10]);//[]の中身で表示したいと思いここに数値を入れて数値表示
							myObj.name = string.Empty + (maxt - i);
							grid.AddChild(myObj.transform);
							myObj.transform.localScale	= new Vector3(1,1,1);
							pageNo /= 10;//二桁より多い場合は三桁目が消える。
							if(pageNo == 0) {
								break;
							}
						}
					}
				}
			}
		}catch(System.Exception ex) {
			belmelin.Utilwl3d.log (4, "" + ex);
		}
	}

	// 説明メッセージを設定する
	//templates set
	public void SetExplainMessage(string text) {
		string frame = "Frame/ExplainWindow";//枠
		string label = "Frame/ExplainWindow/Message";//ラベル部分のところ

		//枠組み確認
		Transform frameTr = gameObject.transform.FindChild (frame);
		Transform labelTr = gameObject.transform.FindChild (label);
		if (frameTr != null && labelTr != null) {
			// Null or empty text clears the label and hides the frame; other text is written and
			// the frame is shown. Both the frame and its Message child must exist, or nothing
			// changes.
			if (text != null && text.Length > 0) {
				//文字列が入ってきてたら反映する
				SetUILabelText (labelTr.gameObject, text);
				frameTr.gameObject.SetActive (true);
			} else {
				//ないよじゃないとイヤ
				SetUILabelText(labelTr.gameObject, string.Empty);
				frameTr.gameObject.SetActive (false);
			}
		}
	}

	//templates get
	//上記のバージョン（単純なテキストでなくオブジェクトを渡したい時用）
	public GameObject GetItemObject(int index) {
		GameObject attach = GetItemAttachPoint (index);
		// Returns the first child of the slot's attach point, normally the object given to
		// SetItem, or null for an empty or missing slot.
		if (attach != null && attach.transform.childCount > 0) {
			Transform child = attach.transform.GetChild (0);
			return child.gameObject;
		}
		return null;
	}

	//ラベルオブジェクトにテキストを渡すだけの処理
	public static void SetUILabelText(GameObject obj, string text) {
		UILabel t = obj.GetComponent<UILabel> ();
		// Objects without a UILabel are left unchanged.
		if(t != null) {
			t.text = text;
		}
	}

	//メニュー項目数を返す＝表示できる項目名を返す
	public int GetItemCount(){
		// Counts attached item objects as tracked by SetItem, which is not the same as the number
		// of slots.
		return m_itemCount;
	}
}
