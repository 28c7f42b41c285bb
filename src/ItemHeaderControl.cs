/*
 * Fills the item list header with several displays. They are the owned currency and item count,
 * each with an orange caption from game messages, the sell total panel, and the delivery button
 * and badge. A refining-item registration area shows either a caption sprite or two number
 * sprites. Its button handlers forward directly to ItemWindowControl. Awake picks the caption
 * sprite for the locale, hides the sell and registration panels and zeroes the sell count.
 */
using UnityEngine;
using misaRex;

/**
 * @class	ItemHeaderControl
 * @brief	アイテム一覧ヘッダ
 */
public class ItemHeaderControl : MonoBehaviour {
	
	[SerializeField]
	private ItemWindowControl m_itemWindowControl = null;

	[SerializeField]
	private UILabel m_rondLabel = null;
	[SerializeField]
	private UILabel m_itemLabel = null;

	[SerializeField]
	private UILabel m_sellRondLabel = null;

	[SerializeField]
	private UISprite m_strengItemRegistSprite = null;

	[SerializeField]
	private GameObject m_deliveryObj = null;
	[SerializeField]
	private GameObject m_deliveryBadge = null;

	/// <summary>
	/// Only this class's setter and Awake write this counter. Nothing here ties it to the sell
	/// total label.
	/// </summary>
	private int m_sellTotalNum = 0;

	[SerializeField]
	private UISprite[] m_strengItemRegistNum = new UISprite[2];
	
	void Awake(){
		setLanguage();
		dispSellRond = false;
		dispStrengItemRegist = false;
		sellTotalNum = 0;
	}
	
	/**
	 * @brief	表示制御
	 */
	public bool dispEnable {
		set {
			this.gameObject.SetActive(value);
		}
	}
	
	//
	// 所持ロンド
	//
	public int rond {
		set {
			m_rondLabel.text = util.Util.getGameMessage( 1928 ).ToString();
			// The caption read back from the label is wrapped in NGUI colour markup, so only the
			// caption is tinted. The amount follows after a space.
			m_rondLabel.text = "[FF8000]"+m_rondLabel.text+"[-] " + value.ToString();
		}
	}
	
	//
	// 所持アイテム数
	//
	public void setItemNum(int num,int max) {
		string countString = util.Util.getGameMessage( 442 ).ToString();
		m_itemLabel.text = "[FF8000]"+countString+"[-] " + num.ToString() + " / " + max.ToString();
	}
	
	//
	// 精錬アイテム選択表示
	//
	public bool dispStrengItemRegist {
		set {
			// The toggled object sits two levels above the caption sprite, so the hierarchy must
			// keep that depth.
			m_strengItemRegistSprite.transform.parent.gameObject.transform.parent.gameObject.SetActive(value);
		}
	}
	
	// 精錬アイテム選択表示内容初期化
	public void resetStrengItemRegist() {
		m_strengItemRegistSprite.transform.gameObject.SetActive(true);
		m_strengItemRegistNum[0].transform.parent.gameObject.SetActive(false);
	}

	// 精錬アイテム選択表示内容設定
	public void setStrengItemRegist(int switchNo,int no) {
		m_strengItemRegistNum[0].transform.parent.gameObject.SetActive(true);
		// Both inputs are zero-based and displayed one-based. For example, switchNo 0 and no 2
		// select the sprites ending in _1 and _3, and the caption sprite is hidden in their place.
		m_strengItemRegistNum[0].spriteName = "SHORTCUT_REGISTER_NUM_" + (switchNo+1).ToString();
		m_strengItemRegistNum[1].spriteName = "SHORTCUT_REGISTER_NUM_" + (no+1).ToString();
		m_strengItemRegistSprite.transform.gameObject.SetActive(false);
	}
	
	public GameObject strengItemRegistObj{
		get {
			return m_strengItemRegistSprite.gameObject.transform.parent.gameObject;
		}
	}
	
	//
	// お届け物
	//
	public bool dispDelivery {
		set {
			m_deliveryObj.SetActive(value);
		}
	}
	
	//
	// お届け物バッジ表示
	//
	public bool dispDeliveryBadge {
		set {
			m_deliveryBadge.SetActive(value);
		}
	}
	
	//
	// 売るロンド表示
	public bool dispSellRond {
		set {
			m_sellRondLabel.transform.parent.gameObject.SetActive(value);
		}
	}
	
	
	//
	//	売却金額総数
	//
	public int sellTotalRond {
		get{
			// Parsed from the label, so it is only valid after the setter has written a number.
			// Awake does not set it.
			return int.Parse(m_sellRondLabel.text);
		}
		set {
			m_sellRondLabel.text = value.ToString();
		}
	}
	public int sellTotalNum {
		get{
			return m_sellTotalNum;
		}
		set {
			m_sellTotalNum = value;
		}
	}
	
	
	/**
	 * @brief	お届け物コールバック関数
	 */
	public void OnClickDelivery(){
		m_itemWindowControl.OnClickDelivery();
	}
	
	/**
	 * @brief	精錬アイテム選択コールバック関数
	 */
	public void OnClickStrengItem(){
		m_itemWindowControl.OnClickStrengItem();
	}
	
	/**
	 * @brief	精錬アイテム選択コールバック関数
	 */
	public void OnClickStrengItemRegist(){
		m_itemWindowControl.OnClickStrengItemRegist();
	}

	private void setLanguage(){
		GameDataSet dataSet = (GameDataSet)InstanceManager.getInstance().getInstance( INSTANCEID.GAMEDATASET );
		// Without a game data set, the caption sprite keeps whatever it had in the scene.
		if( dataSet == null ){
			return;
		}
		string sprite = "SHORTCUT_FONT_REGISTER_SEL";
		// Any locale other than STRING_LANGUAGE[1] gets the _EN variant of the caption.
		if( dataSet.m_stLocale != miveVan.PhoneInfo.STRING_LANGUAGE[1] ){
			sprite += "_EN";
		}
		m_strengItemRegistSprite.spriteName = sprite;
	}
}
