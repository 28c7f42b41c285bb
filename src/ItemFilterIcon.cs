/*
 * A single filter button. It holds a filterId and a click callback, shows a label and a numeric
 * badge, and swaps the sprite on its label's parent between the base, select and disable images.
 * The badge label text also serves as the stored count, read back with int.Parse. A count of zero
 * greys the button and stops OnClickIcon from calling back.
 */
using UnityEngine;

/**
 * @class	ItemFilterIcon
 * @brief	アイテム一覧カテゴリ用フッターアイコン
 */
public class ItemFilterIcon : MonoBehaviour {
	
	public enum Status{
		Enable,			//	表示
		Disable,		//	非表示
		Select,			//	選択
	};
	
	[SerializeField]
	private UILabel m_iconLabel = null;
	[SerializeField]
	private UISprite m_iconSprite = null;
	
	[SerializeField]
	private UILabel m_batchLabel = null;
	
	public int filterId{
		get;
		set;
	}
	
	public System.Action<int> ClickCallbackFunc{
		get;
		set;
	}
	
	
	void Awake(){
		// Stays -1 until the owning control assigns an id.
		filterId = -1;
	}
	
	/**
	 * @brief	表示制御
	 */
	public bool dispEnable {
		set {
			this.gameObject.SetActive(value);
		}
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
		set {
			m_iconSprite.spriteName = value;
		}
	}
	
	private string getIconSpriteName(Status status){
		string sprite = string.Empty;
		switch( status ){
		case Status.Disable:
			sprite = "ItemFooterDisable";
			break;
		case Status.Enable:
			sprite = "ItemFooterBase";
			break;
		case Status.Select:
			sprite = "ItemFooterSelect";
			break;
		}
		return sprite;
	}
	
	private string getBatchSpriteName(Status status){
		if( status == Status.Enable ){
			return "ItemBadgeRed";
		} else {
			return "ItemBadgeGray";
		}
	}
	
	private void setTouchDisable(){
		// The background is the label's parent object, so the label must sit directly under a
		// GameObject that has a UISprite.
		GameObject obj = m_iconLabel.gameObject.transform.parent.gameObject;
		UISprite sprite = obj.GetComponent<UISprite>();
		sprite.spriteName = getIconSpriteName(Status.Disable);
		m_iconLabel.color = Color.gray;
	}
	
	/**
	 * @brief	バッジ数
	 */
	public int batchNum {
		get {
			// The count is parsed from the label text, so it only holds after the setter has run.
			// An empty or non-numeric label makes int.Parse throw.
			return int.Parse(m_batchLabel.text);
		}
		set {
			m_batchLabel.text = value.ToString();
			GameObject batchBack = m_batchLabel.gameObject.transform.parent.gameObject;
			UISprite sprite = batchBack.GetComponent<UISprite>();
			// Zero greys the background and turns the badge gray. Any other value, negatives
			// included, uses the red badge.
			if( value == 0 ){
				setTouchDisable();
				sprite.spriteName = getBatchSpriteName(Status.Disable);
			} else {
				sprite.spriteName = getBatchSpriteName(Status.Enable);
			}
		}
	}
	
	/**
	 * @brief	カーソル表示制御
	 */
	public bool dispCursor {
		set {
			GameObject back = m_iconLabel.gameObject.transform.parent.gameObject;
			UISprite backSprite = back.GetComponent<UISprite>();
			if( value ){
				backSprite.spriteName = getIconSpriteName(Status.Select);
				m_iconLabel.color = Color.white;
			} else {
				// With no icon sprite assigned, an unselected button shows the checkbox sprite
				// whatever its count.
				if( m_iconSprite == null ){
					backSprite.spriteName = "CHECKBOX_ON";
					m_iconLabel.color = Color.white;
				}
				else if( batchNum == 0 ){
					setTouchDisable();
				} else {
					backSprite.spriteName = getIconSpriteName(Status.Enable);
					m_iconLabel.color = Color.white;
				}
			}
			// Copying the chosen sprite into normalSprite makes the button's state changes return
			// to this image.
			UIButton btn = back.GetComponent<UIButton>();
			if( btn != null ){
				btn.normalSprite = backSprite.spriteName;
			}
		}
	}
	
	public void OnClickIcon(){
		if( ClickCallbackFunc == null ){
			Debug.LogError("[error]ItemFilterIcon:ClickCallbackFunc 未設定");
			return;
		}
		if( batchNum != 0 ){
			ClickCallbackFunc(filterId);
		}
	}
}
