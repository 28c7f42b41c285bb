/*
 * Radio button group. Awake collects up to ten ButtonN children, each with a normal object and a
 * Checked object, and SetCheck shows the Checked object for one list entry and the normal object
 * for all others. A click on one of the collected UIButtons checks that entry and then runs the
 * single callback chosen through SetOnChangeCallback.
 */
using UnityEngine;
using System.Collections.Generic;


//2015-05-12 2014モデル オプションのラジオボタン用に作成
//同様のものを既存に作成したくないので、2014のものを作成しておきます。

// ラジオボタンコントロール
public class OptionRadioButtonControl : MonoBehaviour {

	//ボタン用
	private class RadioButtonData{
		/// <summary>
		/// Taken from the number in the child's name; it matches the list position only while every
		/// scanned button had its Checked child.
		/// </summary>
		public int m_index;// ボタンリストのインデックス
		public GameObject m_ObjButton;// ボタン離れている状態のオブジェクト
		public GameObject m_ObjChecked;// ボタンが押された状態のオブジェクト
		public GameObject m_ObjLabel;// ボタンのテキスト
		public UIButton m_UIButton;// ボタンコンポーネント取得用
	}

	//ボタンが押したさいの処理。
	delegate void OnCahngeCallback();
	
	//上のオブジェクトをリストにして型を作成
	private List<RadioButtonData> m_ButtonList = new List<RadioButtonData>();
	
	// 初期値入力用  0〜(オブジェクトの数-1)番目を入れる。
	public int indexChecked;
	
	//関数を入れるためのもの　
	private OnCahngeCallback callback = null;
	
	// Awake
	void Awake () {
		//↓の文字リテラル名に一致するオブジェクトをListにして保持する

		string TmpButton = "Button{0}/Button{1}";// ボタンの名前入力用
		string TmpChecked = "Button{0}/Checked";// チェックボックスの名前入力用
		string TmpName = "Button{0}/Label";// ボタンに書いているテキストのオブジェクト名

		// 10個分調べる
		for (int i = 0; i < 10; ++i) {
			// ボタンの名前を取得して確認する
			string tgName = string.Format (TmpButton, i, i);
			// The scan stops at the first missing Button{i}/Button{i}, so a gap ends the group; a
			// button without a Checked child is skipped, but the scan goes on.
			Transform n_tgButton = gameObject.transform.FindChild (tgName);
			if (n_tgButton != null) {
				// チェックボックスの名前を取得して確認する
				tgName = string.Format (TmpChecked, i);
				Transform n_tgChecked = gameObject.transform.FindChild (tgName);
				if (n_tgChecked != null) {
					//格納用を作成する
					RadioButtonData rbd = new RadioButtonData();
					rbd.m_index = i;
					rbd.m_ObjButton = n_tgButton.gameObject;
					rbd.m_ObjChecked = n_tgChecked.gameObject;
					rbd.m_UIButton = n_tgButton.gameObject.GetComponent<UIButton>();// コンポーネントを取得
					//Nameがある場合は取得を仕掛ける
					tgName = string.Format (TmpName, i);
					Transform n_tgName = gameObject.transform.FindChild (tgName);
					// The label is optional; SetText ignores entries without one.
					if (n_tgName != null) {
						rbd.m_ObjLabel = n_tgName.gameObject;
					}
					//格納用をリストに突っ込む
					m_ButtonList.Add(rbd);
				}
			//もしボタンの名前がなかったときはout。もうないよ　　ﾍ（'へ＜）　ﾍ(＜'ヘ)ｩワーク
			} else {
				break;
			}
		}
	}
	
	// Use this for initialization
	void Start () {
		//初期化時のチェック分
		SetCheck (indexChecked);	
	}
	
	// ボタンが押されたさいチェックボックスも動くように関数を呼び出してる
	public void OnClick() {
		// Matches the clicked UIButton against the collected ones, and a click from any other
		// button does nothing; the callback runs only here, never from a SetCheck call.
		if (UIButton.current != null) {
			foreach(RadioButtonData key in m_ButtonList){
				if (UIButton.current == key.m_UIButton) {
					//ここでリストのインデックスを呼び出し、押したボタンがわかってる
					SetCheck (key.m_index);
					//設定されたコールバックを呼び出す
					if (callback != null)
						callback ();
					break;
				}
			} 
		}
	}
	
	//文字を入れる @parama index 文字を入れるテキストのインデックス	@parama text 入れるテキストの文字
	public void SetText(int index, string text) {
		if (index >= 0 && index < m_ButtonList.Count && m_ButtonList[index].m_ObjLabel != null) {
			OptionWindowControl.SetUILabelText(m_ButtonList[index].m_ObjLabel, text);
		}
	}
	
	// チェックボックスを動かす @param index 何番目のチェックマークを指定するか
	// 0〜オブジェクト名の最大数-1を引数に入れる
	public void SetCheck(int index){
		indexChecked = index;
		
		//Listで保持しているオブジェクトのactiveをすべてtrueにして、チェックボックスはすべてfalseにする
		foreach (RadioButtonData key in m_ButtonList){
			// Every entry is reset first, so at most one Checked object is visible; an index
			// outside the list leaves all entries unchecked.
			key.m_ObjButton.SetActive(true);
			key.m_ObjChecked.SetActive(false);
		}
		
		//もしListの個数範囲内の引数ならば引数のインデックスのactiveだけ方向転換させる 
		if (index >= 0 && index < m_ButtonList.Count) {
			m_ButtonList[index].m_ObjButton.SetActive(false);
			m_ButtonList[index].m_ObjChecked.SetActive(true);
		}
	}
	
	// チェックしている番号を取る
    //戻り値	チェックしているチェックボックスのインデックス
	public int GetCheck() {
		return	indexChecked;
	}
	
	// IDからデリゲートの設定 @parama index チェックコールバック用のIDを引数にして、指定できるようにしてる @parama listener アクション先を指定できる
	public void SetOnChangeCallback(int index,OptionWindowListener listener){
		//ラジオボタンを押したらSetCheckを呼んでくれるコールバック専用の処理。コールバック出来るように均等に分けた
		if (listener != null) {
			// Indexes 0 to 3 bind the listener's matching OnChangeItem method; any other index, or
			// a null listener, keeps the previous callback.
			switch(index) {
			case 0:
				callback = new OnCahngeCallback(listener.OnChangeItem0);
				break;
			case 1:
				callback = new OnCahngeCallback(listener.OnChangeItem1);
				break;
			case 2:
				callback = new OnCahngeCallback(listener.OnChangeItem2);
				break;
			case 3:
				callback = new OnCahngeCallback(listener.OnChangeItem3);
				break;
			}
		}
	}

}
