/*
 * Runs one row of the degree list. addItem sets the label, the tag-specific button sprite and the
 * NEW mark, and stores the tag and list numbers. A later OnClickButton passes those numbers and
 * the label text to the listener that was assigned. Until addItem succeeds, the numbers stay at -1
 * and clicks are ignored.
 */
using UnityEngine;
using Transform = UnityEngine.Transform;
using wrap;
using belmelin;

/// <summary>
/// 	DegreeWindowUIのリストに追加するアイテムオブジェクト
/// </summary>
public class DegreeItemControl : MonoBehaviour, DegreeClickItemListener
{
	// ------------------------------------------------------------
	// public
	// ------------------------------------------------------------
	
	// リスト表示項目ラベル
	[SerializeField] UILabel			m_itemLabel;
	
	// NEWマーク
	[SerializeField] GameObject			m_newMarkObj;

	
	// ------------------------------------------------------------
	// protected
	// ------------------------------------------------------------
	
	// リスナー
	DegreeClickItemListener				m_listener;

	// アイテム識別用番号
	int									m_tagNo = -1;
	/// <summary>
	/// Both numbers stay at -1 until addItem finishes, and OnClickButton treats -1 as not
	/// registered.
	/// </summary>
	int									m_itemListNo = -1;


	// ------------------------------------------------------------
	// MonoBehaviour
	// ------------------------------------------------------------
	void					Awake()
	{
		// ラベルオブジェクトがnullだった場合は取得する
		if (m_itemLabel == null) {
			// Looks up the child by its name only when nothing was assigned in the inspector; a
			// missing child leaves the field null.
			Transform trsf = gameObject.transform.FindChild("Label");
			if (trsf != null) {
				m_itemLabel = trsf.gameObject.GetComponent<UILabel>();
			}
			
			Utilwl3d.log(3, "NGUI Degree Item Label Not Found");
		}

		// NEWマークオブジェクトがnullだった場合は取得する
		if (m_newMarkObj == null) {
			// Same lookup for the NEW mark; if it stays null, addItem skips showing or hiding the
			// mark.
			Transform trsf = gameObject.transform.FindChild("NewMark");
			if (trsf != null) {
				m_newMarkObj = trsf.gameObject;
			}
			
			Utilwl3d.log(3, "NGUI Degree NewMark Not Found");
		}
	}

	
	// ------------------------------------------------------------
	// public
	// ------------------------------------------------------------
	
	// アイテム登録
	public bool				addItem(int tagNo, int itemListNo, string text, bool newFlag)
	{
		// ラベルの登録
		if (setLabel(text) == false) {
			// A missing label aborts before the sprite, mark or numbers are touched, so the
			// numbers remain -1.
			return false;
		}

		// ボタンスプライトの設定
		string spriteKey = "DEGREE_BASE_0" + tagNo;
		// The key is the prefix joined to the decimal tag number, so tag 2 gives "DEGREE_BASE_02"
		// and tag 10 gives "DEGREE_BASE_010".
		UIButton    button = gameObject.GetComponent<UIButton>();

		UISprite    wllogin_base = gameObject.GetComponent<UISprite>();
		// The same key goes to the base sprite and to every button state, but only when both
		// components exist.
		if (wllogin_base != null && button != null) {
			wllogin_base.spriteName			= spriteKey;
			button.normalSprite				= spriteKey;
			button.hoverSprite				= spriteKey;
			button.pressedSprite			= spriteKey;
			button.disabledSprite			= spriteKey;
		}

		// NEWマークの表示
		if (m_newMarkObj != null) {
			m_newMarkObj.SetActive(newFlag);
		}

		// タグ、リスト番号の設定
		m_tagNo = tagNo;
		m_itemListNo = itemListNo;

		return true;
	}
	
	// ラベルの設定
	public bool				setLabel(string text)
	{
		// UILabelコンポーネント取得
		if (m_itemLabel == null) {
			// Returns false without a label, which is the case that makes addItem fail.
			return false;
		}

		UILabel		label = m_itemLabel.gameObject.GetComponent<UILabel>();
		if (label == null) {
			return false;
		}
		
		label.text = text;

		return true;
	}
	
	// ボタン内のタッチ処理
	public void				OnClickButton()
	{
		// Clicks before a successful addItem, or with no label, are dropped.
		if (m_tagNo == -1 || m_itemListNo == -1 || m_itemLabel == null) {
			return;
		}

		OnClickItem(m_tagNo, m_itemListNo, m_itemLabel.text);
	}
	
	
	#region DegreeClickItemListener メンバ
	
	public DegreeClickItemListener			listener
	{
		get {
			return m_listener;
		}
		set {
			m_listener = value;
		}
	}

	public void								OnClickItem(int tagNo, int itemListNo, string text)
	{
		// No listener means the click is discarded silently.
		if (m_listener != null) {
			m_listener.OnClickItem(tagNo, itemListNo, text);
		}
	}
	
	#endregion
}
