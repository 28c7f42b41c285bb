/*
 * Shows the detail panel for one item, identified by itemId, which is -1 while none is set. The
 * panel holds text, experience and elemental sliders, an equip icon, action buttons, a checkbox
 * with a count, and left/right flick arrows. Handlers check the id, look the item up again in the
 * game data set and delegate to ItemWindowControl. That control also provides the confirm dialog,
 * the count window and the list used for paging. Using an item goes through a yes/no dialog, with
 * the item's existence checked both before the dialog opens and after it answers.
 */
using UnityEngine;
using misaRex;

/**
 * @class	ItemInfoControl
 * @brief	アイテム一覧情報
 */
public class ItemInfoControl : MonoBehaviour {
	
	[SerializeField]
	private ItemWindowControl m_itemWindowControl = null;
	
	//->[SP側供給] ----------

	[SerializeField]
	private UILabel m_itemName = null;
	[SerializeField]
	private UILabel m_itemInfo = null;
	[SerializeField]
	private UILabel m_itemComment = null;
	
	[SerializeField]
	private UISprite m_equipIconSprite = null;
	
	[SerializeField]
	private GameObject m_useButtonObj = null;
	[SerializeField]
	private GameObject m_equipButtonObj = null;
	[SerializeField]
	private GameObject m_compButtonObj = null;
	[SerializeField]
	private GameObject m_compReleaseButtonObj = null;
	
	[SerializeField]
	private UISlider m_expSlider = null;
	[SerializeField]
	private UISlider m_elementalSlider = null;

	[SerializeField]
	private GameObject m_checkBox = null;
	[SerializeField]
	private UILabel m_checkBoxLabel = null;
	
	[SerializeField]
	private GameObject m_flickObj = null;
	[SerializeField]
	private TweenPosition[] m_cursorAnim = new TweenPosition[2];
	
	/// <summary>
	/// -1 means no item. The button and checkbox click handlers do nothing while it holds.
	/// </summary>
	private long m_itemId = -1;
	
	public long itemId {
		get {
			return m_itemId;
		}
		set {
			m_itemId = value;
		}
	}

	/**
	 * @brief	アイテム名
	 */
	public string itemName {
		set {
			m_itemName.text = value;
		}
	}

	/**
	 * @brief	アイテム情報
	 */
	public string itemInfo {
		set {
			m_itemInfo.text = value;
		}
	}
	
//	->[SP追加] 素材表記周り変更による追加 ----------
	// 経験値スライダー表示
	public bool dispExpSlider {
		set {
			m_expSlider.transform.parent.gameObject.SetActive( value );
		}
	}
	
	// 経験値スライダー設定
	public float expSliderBar {
		set {
			m_expSlider.value = value;
		}
	}
//	<-[SP追加] ----------

	// 属性補正スライダー表示
	public bool dispElementalSlider {
		set {
			m_elementalSlider.transform.parent.gameObject.SetActive( value );
		}
	}
	
	// 属性補正スライダー設定
	public float elementalSliderBar {
		set {
			m_elementalSlider.value = value;
		}
	}
		
	/**
	 * @brief	装備アイコンの表示
	 */
	public bool dispEquipIcon {
		set {
			m_equipIconSprite.gameObject.SetActive( value );
		}
	}
	
	/**
	 * @brief	装備アイコンの画像
	 */
	public string equipIconSprite {
		set {
			m_equipIconSprite.spriteName = value;
		}
	}
	
	/**
	 * @brief	CheckBoxの表示
	 */
	public bool dispCheckBox {
		set {
			m_checkBox.transform.parent.gameObject.SetActive( value );
		}
	}
	/**
	 * @brief	CheckBoxの設定
	 */
	public bool isCheckBox {
		get {
			return m_checkBox.activeSelf;
		}
		set {
			m_checkBox.SetActive( value );
		}
	}
	public int checkBoxNum {
		get {
			// Drops the leading "x" written by the setter before parsing. Text of any other form
			// makes Substring or int.Parse throw.
			return int.Parse( m_checkBoxLabel.text.Substring(1) );
		}
		set {
			m_checkBoxLabel.text = "x" + value.ToString();
		}
	}
	
	/**
	 * @brief	アイテムコメント
	 */
	public string itemComment {
		set {
			m_itemComment.text = value;
		}
	}
	
	//<-[SP追加]
	/**
	 * @brief	使用ボタンの表示
	 */
	public bool useButton{
		set {
			m_useButtonObj.SetActive( value );
		}
	}
	
	/**
	 * @brief	装備ボタンの表示
	 */
	public bool equipButton{
		set {
			m_equipButtonObj.SetActive( value );
		}
	}
	
	/**
	 * @brief	合成ボタンの表示
	 */
	public bool compButton{
		set {
			m_compButtonObj.SetActive( value );
		}
	}
	
	/**
	 * @brief	合成解除ボタンの表示
	 */
	public bool compReleaseButton{
		set {
			m_compReleaseButtonObj.SetActive( value );
		}
	}
	//<-[SP追加] ----------
	
	//
	// コールバック関数
	//
	/**
	 * @brief	使用ボタンが押されると呼ばれるコールバック関数
	 * @returns	-
	 */
	public void OnClickItemUse(){
		if( m_itemId == -1 ){
			return;
		}
		
		if( findItemDataSet() == false ){
			m_itemWindowControl.notFoundItemError();
			return;
		}
		
		string no = util.Util.getGameMessage( 689 ).ToString();
		string yes = util.Util.getGameMessage( 688 ).ToString();
		wrap.String msg = util.Util.getGameMessage( 587 );
		// The displayed item name replaces the <ITEM_NAME> placeholder in the message.
		msg = belmelin.Utilwl3d.replaceString( msg, "<ITEM_NAME>", m_itemName.text.ToString() );
		// The no label is passed first and yes second. OnConfirmResult acts only on
		// ClickButtonRight.
		m_itemWindowControl.dialogWindow.open(OnConfirmResult
		                                         ,msg.ToString(),no,yes,false);
	}
	
	/**
	 * @brief	確認ウィンドウ確認結果
	 */
	public void OnConfirmResult(DialogWindow.Status status){
		// The item is checked again because it may be gone by the time the dialog answers. The
		// error shows whichever button was pressed.
		if( findItemDataSet() == false ){
			m_itemWindowControl.notFoundItemError();
			return;
		}
		if( status == DialogWindow.Status.ClickButtonRight ){
			m_itemWindowControl.OnClickItemUse(m_itemId);
		}
	}
	
	/**
	 * @brief	装備ボタンが押されると呼ばれるコールバック関数
	 * @returns	-
	 */
	public void OnClickEquip(){
	    if( m_itemId != -1 ) {
			m_itemWindowControl.OnClickEquip( m_itemId );
		}
	}
	
	/**
	 * @brief	合成ボタンが押されると呼ばれるコールバック関数
	 * @returns	-
	 */
	public void OnClickComp(){
	    if( m_itemId != -1 ) {
			m_itemWindowControl.OnClickComp( m_itemId );
		}
	}
	
	/**
	 * @brief	合成解除ボタンが押されると呼ばれるコールバック関数
	 * @returns	-
	 */
	public void OnClickCompRelease(){
	    if( m_itemId != -1 ) {
			m_itemWindowControl.OnClickCompRelease( m_itemId );
		}
	}
	
	/**
	 * @brief	CheckBoxが押されると呼ばれるコールバック関数
	 */
	public void OnClickCheckBox() {
	    if( m_itemId == -1 ) {
			return;
		}
		
		GameDataSet gameDataSet = (GameDataSet)InstanceManager.getInstance().getInstance( INSTANCEID.GAMEDATASET );
		ItemDataSet itemDataSet = gameDataSet.findItemDataSet( m_itemId );
		if( itemDataSet == null ){
			m_itemWindowControl.notFoundItemError();
			return;
		}
		
		// The total is the product of the two counts. For example, 3 and 5 give 15, which is what
		// the count window receives.
		int num = itemDataSet.getStackCnt() * itemDataSet.getItemNum();
		
		//	選択可能に変更時、個数2以上なら個数選択ウィンドウ表示
		if( isCheckBox == false && num > 1 ){
			m_itemWindowControl.numSelectWindow.init( num,1,numSelectFinished );
		} else {
			numSelectFinished(1,!isCheckBox);
		}
	}
	
	/// <summary>
	/// Callback for the count window. A chosen count always leaves the box checked.
	/// </summary>
	public void numSelectFinished(int num){
		numSelectFinished( num, true );
	}
	
	public void numSelectFinished(int num,bool check) {
		GameDataSet gameDataSet = (GameDataSet)InstanceManager.getInstance().getInstance( INSTANCEID.GAMEDATASET );
		ItemDataSet itemDataSet = gameDataSet.findItemDataSet( m_itemId );
		if( itemDataSet == null ){
			m_itemWindowControl.notFoundItemError();
			return;
		}
		
		// A -1 result leaves the checkbox and list unchanged. The lookup above still runs first,
		// so a vanished item reports its error even then.
		if( num == -1 ){
			return;
		}
		isCheckBox = check;
		checkBoxNum = num;
		
		// Mirrors the checkbox state and count into the list entry, keyed by the data set's item
		// id.
		m_itemWindowControl.vrItemListControl.setCheckBoxFlag( itemDataSet.getItemId(), check, num );
	}
	
	
	/**
	 *	フリック矢印制御
	 *	@param	cursorLeft	左
	 *	@param	cursorRight	右
	 */
	public void setFlick( bool cursorLeft, bool cursorRight ){
		m_cursorAnim[0].gameObject.SetActive( cursorLeft );
		m_cursorAnim[1].gameObject.SetActive( cursorRight );

		// Both tweens restart from the beginning whether or not their arrow is shown.
		m_cursorAnim[0].ResetToBeginning();
		m_cursorAnim[1].ResetToBeginning();

		if( cursorLeft == false && cursorRight == false ){
			m_flickObj.SetActive( false );
		} else {
			m_flickObj.SetActive( true );
			OptionHorizontalFlick.SetOnFlickInChildren(m_flickObj, OnFlick);
		}
	}
	
	/**
	 *	フリック時処理
	 *	@param	from		フリック元
	 *	@param	direction	方向
	 */
	public void OnFlick(GameObject from, int direction){
		// A positive direction pages left and a negative one pages right, each only while that
		// arrow is visible. Zero does nothing.
		if( direction > 0 ){
			if( m_cursorAnim[0].gameObject.activeSelf == true ){
				OnCursorLeft();
			}
		} else if( direction < 0 ){
			if( m_cursorAnim[1].gameObject.activeSelf == true ){
				OnCursorRight();
			}
		}
	}
	
	/**
	 *	左矢印押下
	 */
	public void OnCursorLeft(){
		// Steps back from the current item's list position and wraps from 0 to the last entry. It
		// skips entries whose id is negative or is 1, 2 or 3. For example, with 5 entries at index
		// 0, n goes to 4, then to 3 if entry 4 is skipped.
		int n = m_itemWindowControl.vrItemListControl.getListIndex( itemId );
		while( true ){
			n--;
			if( n < 0 ){
				n = m_itemWindowControl.vrItemListControl.listLength-1;
			}
			long id = m_itemWindowControl.vrItemListControl.getItemId( n );
			if( id < 0 || id == 3 || id == 1 || id == 2 ){
				continue;
			} else {
				break;
			}
		}
		m_itemWindowControl.OnFlickNextPage( n );
	}
	
	/**
	 *	右矢印押下
	 */
	public void OnCursorRight(){
		// Steps forward and wraps past the end to 0, skipping the same ids as OnCursorLeft. For
		// example, with 5 entries at index 4, n becomes 0.
		int n = m_itemWindowControl.vrItemListControl.getListIndex( itemId );
		while( true ){
			n++;
			if( n >= m_itemWindowControl.vrItemListControl.listLength ){
				n = 0;
			}
			long id = m_itemWindowControl.vrItemListControl.getItemId( n );
			if( id < 0 || id == 3 || id == 1 || id == 2 ){
				continue;
			} else {
				break;
			}
		}
		m_itemWindowControl.OnFlickNextPage( n );
	}
	
	/// <summary>
	/// Only reports whether the current id is still in the game data set. Callers show the
	/// not-found error themselves.
	/// </summary>
	private bool findItemDataSet(){
		GameDataSet gameDataSet = (GameDataSet)InstanceManager.getInstance().getInstance( INSTANCEID.GAMEDATASET );
		ItemDataSet itemDataSet = gameDataSet.findItemDataSet( m_itemId );
		if( itemDataSet == null ){
			return false;
		}
		return true;
	}
}
