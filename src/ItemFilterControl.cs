/*
 * Drives a popup grid of filter icons. setIcon configures each child ItemFilterIcon by its grid
 * index and routes its clicks to OnClickIcon, and dispCursor highlights the icon whose filterId
 * matches. A click on an icon or on the decide button hides the popup, then passes the chosen id
 * to ClickCallbackFunc. ClickCallbackFunc must be set beforehand, or the popup closes and only
 * logs an error.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * @class	ItemFilterControl
 * @brief	アイテム一覧画面背景用フィルタ
 */
public class ItemFilterControl : MonoBehaviour {
	
	[SerializeField]
	private UILabel m_titleLabel = null;
	[SerializeField]
	private UIGrid m_grid = null;
	
	public System.Action<int> ClickCallbackFunc{
		get;
		set;
	}
	
	/// <summary>
	/// Holds the id last picked through OnClickIcon, which OnClickDecide reports. It is 0, the int
	/// default, until an icon has been clicked.
	/// </summary>
	private int selectFilterId{
		get;
		set;
	}
	
	/**
	 * @brief	表示制御
	 */
	public bool dispEnable {
		set {
			this.gameObject.SetActive(value);
		}
	}
	
	/// <summary>
	/// index is a position in the grid's child list, so it must be below the child count. The child
	/// at that index must carry an ItemFilterIcon.
	/// </summary>
	public void setIcon(int index,int id,string label,int batchNum,bool disp){
		List<Transform> list = m_grid.GetChildList();
		GameObject iconObj = list[index].gameObject;
		ItemFilterIcon icon = iconObj.GetComponent<ItemFilterIcon>();
		icon.filterId = id;
		icon.iconLabel = label;
		icon.batchNum = batchNum;
		icon.dispEnable = disp;
		icon.ClickCallbackFunc = OnClickIcon;
	}
	
	/**
	 * @brief	ヘッダタイトル
	 */
	public string titleLabel {
		set {
			m_titleLabel.text = value;
		}
	}
	
	public void dispCursor(int filterId){
		List<Transform> list = m_grid.GetChildList();
		foreach( Transform trans in list ){
			GameObject obj = trans.gameObject;
			ItemFilterIcon icon = obj.GetComponent<ItemFilterIcon>();
			
			icon.dispCursor = ( icon.filterId == filterId )?true:false;
		}
	}
	
	public void OnClickCancel(){
		this.gameObject.SetActive(false);
	}
	public void OnClickDecide(){
		this.gameObject.SetActive(false);
		if( ClickCallbackFunc == null ){
			Debug.LogError("[error]ItemFilterControl:ClickCallbackFunc 未設定");
			return;
		}
		ClickCallbackFunc(selectFilterId);
	}
	
	public void OnClickIcon(int filterId){
		selectFilterId = filterId;
		dispCursor(filterId);
		this.gameObject.SetActive(false);
		if( ClickCallbackFunc == null ){
			Debug.LogError("[error]ItemFilterControl:ClickCallbackFunc 未設定");
			return;
		}
		ClickCallbackFunc(selectFilterId);
	}
}
