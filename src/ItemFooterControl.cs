/*
 * Configures a footer row of category icons, kept as UIGrid children and addressed by index. The
 * last child is the filter button: dispFilter shows or hides it, and setFilterLabel sets its
 * label. dispCursor walks every icon. A categorised icon with a zero count is greyed and skipped,
 * the matching category gets the select sprite and the others the base sprite. Icons without a
 * category (-1) get one of two sprites depending on the id passed in.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * @class	ItemFooterControl
 * @brief	アイテム一覧カテゴリ用フッター
 */
public class ItemFooterControl : MonoBehaviour {
	
	[SerializeField]
	private UIGrid m_grid = null;
	[SerializeField]
	private UILabel m_filterTitleLabel = null;
	
	/**
	 * @brief	表示制御
	 */
	public bool dispEnable {
		set {
			this.gameObject.SetActive(value);
		}
	}
	
	/**
	 * @brief	背景ボタンの有効フラグ
	 */
	public bool filterButtonTouchEnable {
		get {
			return dispFilter;
		}
	}
	
	/**
	 * @brief	アイコン設定
	 * @param index		アイコン番号
	 * @param id		アイコンID
	 * @param label		アイコンラベル
	 * @param batchNum	バッジ数(-1:バッジ表示無し)
	 * @param callbackFunc	アイコンタッチ時コールバック
	 */
	public void setIcon(int index,int id,string label,int batchNum,System.Action<int> callbackFunc){
		List<Transform> list = m_grid.GetChildList();
		GameObject obj = list[index].gameObject.gameObject;
		ItemFooterIcon icon = obj.GetComponent<ItemFooterIcon>();
		icon.setIcon(id,label);
		// -1 leaves the badge untouched, so the icon keeps its previous count.
		if( batchNum != -1 ){
			icon.batchNum = batchNum;
		}
		icon.ClickCallbackFunc = callbackFunc;
	}
	
	public void setBatch(int index,int num){
		List<Transform> list = m_grid.GetChildList();
		GameObject obj = list[index].gameObject.gameObject;
		ItemFooterIcon icon = obj.GetComponent<ItemFooterIcon>();
		icon.batchNum = num;
	}
	
	public void setFilterLabel(string title,string name){
		List<Transform> list = m_grid.GetChildList();
		GameObject obj = list[list.Count-1].gameObject.gameObject;
		ItemFooterIcon icon = obj.GetComponent<ItemFooterIcon>();
		icon.iconLabel = name;
		m_filterTitleLabel.text = title;
	}

	public bool dispFilter {
		get {
			List<Transform> list = m_grid.GetChildList();
			// Always reads the last grid child. An empty grid gives index -1, and the indexer
			// throws.
			return list[list.Count-1].gameObject.activeSelf;
		}
		set {
			List<Transform> list = m_grid.GetChildList();
			list[list.Count-1].gameObject.SetActive(value);
		}
	}
	
	/**
	 * @brief	表示カテゴリカーソル設定
	 * @param	categoryId	対象カテゴリID
	 */
	public void dispCursor(int categoryId){
		List<Transform> list = m_grid.GetChildList();
		foreach( Transform trans in list ){
			GameObject obj = trans.gameObject;
			ItemFooterIcon icon = obj.GetComponent<ItemFooterIcon>();
			string sprite = string.Empty;
			// Uncategorised icons are never greyed or selected. Only the three listed ids give
			// them the button sprite.
			if( icon.categoryId == -1 ){
				if( categoryId == 256
				   || categoryId == 511
				   || categoryId == 3584 ){
					sprite = "COMMON_BUTTON";
				}else{
					sprite = "CHECKBOX_DISABLE";
				}
			} else {
				if( icon.batchNum == 0 ){
					icon.setTouchDisable();
					continue;
				}
				sprite = ( icon.categoryId == categoryId )?"ItemFooterSelect":"ItemFooterBase";
			}
			icon.iconSprite = sprite;
		}
	}
}
