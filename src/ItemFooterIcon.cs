/*
 * A single footer category button. setIcon stores its category id and label, and the badge count
 * lives in the badge label text, which batchNum parses back. Setting iconSprite changes the image
 * and, for categorised icons, also updates the UIButton's normal sprite. A click reaches
 * ClickCallbackFunc when the icon has no category (-1) or a non-zero count.
 */
using UnityEngine;

/**
 * @class	ItemFooterIcon
 * @brief	アイテム一覧カテゴリ用フッターアイコン
 */
public class ItemFooterIcon : MonoBehaviour {

	public enum Status{
		Enable,			//	表示
		Disable,		//	非表示
		Select,			//	選択
	};

	[SerializeField]
	private UILabel m_batchLabel = null;

	[SerializeField]
	private UISprite m_iconSprite = null;
	[SerializeField]
	private UILabel m_iconLabel = null;

	public System.Action<int> ClickCallbackFunc{
		get;
		set;
	}

	public int categoryId{
		get;
		set;
	}

	void Awake(){
		categoryId = -1;
	}
	
	public void setIcon(int id,string label){
		categoryId = id;
		iconLabel = label;
	}
	
	/**
	 * @brief	アイコン名
	 */
	public string iconLabel {
		set {
			m_iconLabel.text = value;
		}
	}

	/**
	 * @brief	アイコン情報
	 */
	public string iconSprite {
		get {
			return m_iconSprite.spriteName;
		}
		set {
			m_iconSprite.spriteName = value;
			m_iconLabel.color = Color.white;
			// Uncategorised icons skip this, so they need no UIButton. Categorised ones must have
			// one on the sprite's object, or the assignment hits a null.
			if( categoryId != -1 ){
				UIButton btn = m_iconSprite.gameObject.GetComponent<UIButton>();
				btn.normalSprite = value;
			}
		}
	}

	public void setTouchDisable(){
		m_iconSprite.spriteName = "ItemFooterDisable";
		m_iconLabel.color = Color.gray;
	}

	private string getBatchSpriteName(Status status){
		if( status == Status.Enable ){
			return "ItemBadgeRed";
		} else {
			return "ItemBadgeGray";
		}
	}

	/**
	 * @brief	バッジ数
	 */
	public int batchNum {
		get {
			return int.Parse(m_batchLabel.text);
		}
		set {
			m_batchLabel.text = value.ToString();
			GameObject batchBack = m_batchLabel.gameObject.transform.parent.gameObject;
			UISprite sprite = batchBack.GetComponent<UISprite>();
			if( value == 0 ){
				setTouchDisable();
				sprite.spriteName = getBatchSpriteName(Status.Disable);
			} else {
				sprite.spriteName = getBatchSpriteName(Status.Enable);
			}
		}
	}

	public void OnClickIcon(){
		if( ClickCallbackFunc == null ){
			Debug.LogError("[error]ItemFooterIcon:ClickCallbackFunc 未設定");
			return;
		}
		// Because of short-circuit evaluation, a -1 icon calls back without batchNum ever being
		// parsed, even if its badge text is empty.
		if( categoryId == -1 || batchNum != 0 ){
			ClickCallbackFunc(categoryId);
		}
	}
}
