/*
 * Runs a VR achievement list window. initialize builds the child views once: a dialog, a detail
 * view, a reward view and a category header. makeItem then fills a list from the shared game data
 * for the active category, with achieved entries ahead of in-progress ones. The list is drawn
 * through a wrap-content scroll view that creates only enough item objects to cover the panel.
 * Tapping an achieved entry stores its id and shows its detail; confirming sends a reward request.
 * recvAchievementRewardResult handles the reply and sets a reload flag, which OnRewardFinished or
 * OnClickBack use to rebuild the list. Update rebuilds when the item count changes and refreshes
 * the scrollbars for two frames after each rebuild.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using misaRex;
using util;
using belmelin;

/// <summary> 実績ウィンドウコントロールクラス (For VR) </summary>
public class AchievementWindowControl : MonoBehaviour
{
		// 返却値
	private const int COMMAND_RESULT_OK					= 0;	// 成功
	/// <summary>
	/// Only OK and the two REQUEST_OVER codes are checked by value in recvAchievementRewardResult.
	/// Every other nonzero reply code, including the ones below, gets the generic retry message.
	/// </summary>
	private const int COMMAND_RESULT_ERROR				= -1;	// 一般エラー
	private const int COMMAND_RESULT_STATUS_ERROR		= -2;	// 実績ステータスエラー
	private const int COMMAND_RESULT_ITEM_ERROR			= -3;	// 実績アイテムエラー
	private const int COMMAND_RESULT_POINT_REQUEST_OVER	= -4;	// 実績ポイント取得数オーバー
	private const int COMMAND_RESULT_ITEM_REQUEST_OVER	= -5;	// 実績アイテム取得数オーバー
	
	[SerializeField] private GameObject			m_itemListObj;					// 一覧表示用オブジェクト
	[SerializeField] private GameObject			m_itemPrefab;					// アイテムプレハブ
	[SerializeField] private GameObject			m_grid;							// ドラッグ用領域
	[SerializeField] private WLUIVrWrapContent	m_vrWrapContent;				// コンテンツラップクラス
	[SerializeField] private WLUIVrScrollView	m_vrScrollView;					// スクロールビュー
	[SerializeField] private GameObject			m_scrollBarObj;					// スクロールバー
	[SerializeField] private GameObject			m_dialogPrefab;					// ダイアログプレハブ
	[SerializeField] private GameObject			m_achievementHeaderPrefab;		// 実績一覧ヘッダプレハブ
	[SerializeField] private GameObject			m_achievementInfoPrefab;		// 実績情報プレハブ
	[SerializeField] private GameObject			m_achievementRewardPrefab;		// 実績受取情報プレハブ
	[SerializeField] private GameObject			m_windowObj;					// 子Window用親オブジェクト
	[SerializeField] private GameObject			m_commonHelpWindowPrefab;		// ヘルプ画面
	[SerializeField] private UILabel			m_infoMsgLabel;					// 説明文
	/// <summary>
	/// Update compares this with m_lastItemNum; ResetContents makes them equal after a non-empty
	/// rebuild, and reset sets both to 0.
	/// </summary>
	private int									m_itemNum;						// アイテム数
	private int									m_lastItemNum;					// 最後に取得したアイテム数
	/// <summary>
	/// -1 means nothing is selected, so getAchievementData returns null for it.
	/// </summary>
	private int									m_rewardAchievementId = -1;		// 報酬を受け取る実績ID
	/// <summary>
	/// Counts down once per frame in Update, which refreshes the scrollbars each time.
	/// </summary>
	private int									m_updateCount;					// 残り更新タイミング
	private List<CAchievementWindow.AchievementData>	m_achievementDataList = new List<CAchievementWindow.AchievementData>();	// 実績一覧表示用リスト
	private GameObject							m_dialogObj;					// 報酬受け取り確認ダイアログ
	private DialogWindow						m_dialogWindow;					// 報酬受け取り確認ダイアログクラス
	private GameObject							m_commonHelpObj;				// ヘルプ画面
	private CommonHelpWindowControl				m_commonHelpWindow;				// 実績画面ヘルプ
	private GameObject							m_achievementInfoObj;			// 実績情報
	private AchievementInfo						m_achievementInfo;				// 実績情報クラス
	private GameObject							m_achievementRewardObj;			// 実績受取情報
	private AchievementReward					m_achievementReward;			// 実績受取情報クラス
	private GameObject							m_achievementHeaderObj;			// 実績一覧ヘッダ
	private AchievementHeader					m_achievementHeader;			// 実績一覧ヘッダクラス
	/// <summary>
	/// Its int value is compared with each entry's m_category and is also the badge index passed to
	/// the header.
	/// </summary>
	private AchievementHeader.Category			m_activeCategory = AchievementHeader.Category.Daily;	// 表示中の実績リスト
	private int									m_acceptRewardNum;				// 受け取った実績の数
	/// <summary>
	/// Set true only on a successful reward reply; OnRewardFinished or OnClickBack clears it after
	/// rebuilding the list.
	/// </summary>
	private bool								m_reLoadFlag;					// 一覧再読み込みフラグ

	/// <summary> 更新 </summary>
	private void Update()
	{
		// アイテムの数が増減したときだけ再設定する
		if(m_lastItemNum != m_itemNum){
			// ResetContents reads m_itemNum again from the list and copies it to m_lastItemNum, so
			// the rebuild runs once per change.
			ResetContents();
		}
		// 残りタイミングがある場合
		else if(m_updateCount > 0){
			m_updateCount--;
			
			// ScrollBar更新(最終位置を合わせる為に大き目に取っている)
			m_vrScrollView.UpdateScrollbars(true);
		}
	}

	/// <summary> 初期化 </summary>
	/// <param name="isTutorial"> チュートリアル中かのフラグ </param>
	public void initialize(bool isTutorial)
	{
		// ダイアログクラスの生成
		if(m_dialogObj == null){
			// Each child view is created only while its field is null. Repeated initialize calls
			// reuse the existing objects until release destroys them and nulls the fields.
			m_dialogObj = WLUITools.OpenPrefab(this.gameObject, m_dialogPrefab, true, true, 100);
			if(m_dialogObj != null){
				m_dialogWindow = m_dialogObj.GetComponent<DialogWindow>();
			}else{
				Utilwl3d.log(4, m_dialogPrefab.name + " load error!");
			}
		}

		// 実績情報クラスの生成
		if(m_achievementInfoObj == null){
			m_achievementInfoObj = WLUITools.OpenPrefab(m_windowObj, m_achievementInfoPrefab, true, true, 100);
			if(m_achievementInfoObj != null){
				m_achievementInfo = m_achievementInfoObj.GetComponent<AchievementInfo>();
				// The detail view stays hidden until an item is tapped.
				m_achievementInfo.gameObject.SetActive(false);
			}else{
				Utilwl3d.log(4, m_achievementInfoPrefab.name + " load error!");
			}
		}

		// 実績受取情報クラスの生成
		if(m_achievementRewardObj == null){
			m_achievementRewardObj = WLUITools.OpenPrefab(m_windowObj, m_achievementRewardPrefab, true, true, 100);
			if(m_achievementRewardObj != null){
				m_achievementReward = m_achievementRewardObj.GetComponent<AchievementReward>();
				// The reward view is initialized once here and then hidden; setRewardInfo fills it
				// after each successful claim.
				m_achievementReward.initialize();
				m_achievementReward.gameObject.SetActive(false);
			}else{
				Utilwl3d.log(4, m_achievementRewardPrefab.name + " load error!");
			}
		}
		
		// 初期表示カテゴリの設定(チュートリアルの場合は実績)
		m_activeCategory = (isTutorial == true) ? AchievementHeader.Category.Achievement : AchievementHeader.Category.Daily;

		// 一覧ヘッダクラスの生成
		if(m_achievementHeaderObj == null){
			m_achievementHeaderObj = WLUITools.OpenPrefab(m_windowObj, m_achievementHeaderPrefab, true, true, 100);
			if(m_achievementHeaderObj != null){
				// The header sits 200 units above the window's centre.
				m_achievementHeaderObj.transform.localPosition = new Vector3(0f, 200f, 0f);
				m_achievementHeader = m_achievementHeaderObj.GetComponent<AchievementHeader>();
				// setActiveCategory below also calls the header, so header creation must have
				// succeeded before that call.
				m_achievementHeader.setActiveCategory(m_activeCategory);
			}else{
				Utilwl3d.log(4, m_achievementHeaderPrefab.name + " load error!");
			}
		}
		
		// アチーブメントレイヤー内の状態設定
		setActiveCategory(m_activeCategory);

		// 初期化
		reset();

		// 受け取った実績の数の初期化
		m_acceptRewardNum = 0;
	}

	/// <summary> 解放 </summary>
	public void release()
	{
		// ダイアログクラスの解放
		if(m_dialogObj != null){
			Destroy(m_dialogObj);
			m_dialogObj = null;
		}

		// 共通ヘルプクラスの解放
		if(m_commonHelpObj != null){
			Destroy(m_commonHelpObj);
			m_commonHelpObj = null;
		}

		// 実績情報クラスの解放
		if(m_achievementInfoObj != null){
			Destroy(m_achievementInfoObj);
			m_achievementInfoObj = null;
		}

		// 実績受取情報クラスの解放
		if(m_achievementRewardObj != null){
			Destroy(m_achievementRewardObj);
			m_achievementRewardObj = null;
		}

		// 一覧ヘッダクラスの解放
		if(m_achievementHeaderObj != null){
			Destroy(m_achievementHeaderObj);
			m_achievementHeaderObj = null;
		}
		
		// 初期化
		reset();
	}

	/// <summary> 初期化 </summary>
	public void reset()
	{
		// 子要素の破棄
		if(m_vrWrapContent != null){
			// Destroys the pooled item objects, so a later ResetContents starts with no children.
			m_vrWrapContent.DestroyAllChild();
		}
		
		// 初期化
		m_achievementDataList.Clear();
		m_itemNum = 0;
		m_lastItemNum = 0;
		m_rewardAchievementId = -1;
	}
	
	/// <summary> 現在セットされているカテゴリを取得 </summary>
	/// <returns> 現在セットされているカテゴリ </returns>
	public int getActiveCategory()
	{
		// makeItem compares this value directly with AchievementData.m_category.
		return (int)m_activeCategory;
	}

	/// <summary> カテゴリをセット </summary>
	public void setActiveCategory(AchievementHeader.Category category)
	{
		// カテゴリと状態の設定
		m_activeCategory = category;
		// Only records the category; makeItem must run afterwards for the list to show it.
		m_achievementHeader.setActiveCategory(m_activeCategory);
	}

	/// <summary> アイテム生成 </summary>
	public void makeItem()
	{
		// 変数宣言
		GameDataSet gameDataSet = (GameDataSet) InstanceManager.getInstance().getInstance( INSTANCEID.GAMEDATASET );
		// Two buckets let makeItem put achieved entries ahead of in-progress ones without sorting.
		List<CAchievementWindow.AchievementData> activeList = new List<CAchievementWindow.AchievementData>();		// チャレンジ中の実績リスト
		List<CAchievementWindow.AchievementData> achieveList = new List<CAchievementWindow.AchievementData>();		// 達成済み実績リスト
		
		// 初期化
		reset();
		
		// 現在の達成数を取得
		int[] currentAchieveNum = new int[3];
		// Entries added to m_achievementDataList in this loop are cleared right after it. Only the
		// two buckets survive, so entries whose status is neither ACTIVE nor ACHIEVE never appear.
		foreach(CAchievementWindow.AchievementData achieveData in gameDataSet.m_achievementWindow.m_achievementDataList){
			if(achieveData.m_status == CAchievementWindow.AchievementStatus.ACHIEVE){
				// Achieved entries are counted for every category, not just the active one, so
				// every tab's badge stays current. A category outside 0–2 would overrun this
				// three-slot array.
				currentAchieveNum[achieveData.m_category]++;
			}

			// 指定カテゴリではない場合は以下処理しない
			if(achieveData.m_category != getActiveCategory()) continue;

			// 進行中の実績
			if(achieveData.m_status == CAchievementWindow.AchievementStatus.ACTIVE){
				// チャレンジ中の実績として実績リストに設定
				activeList.Add(achieveData);
			}
			// 達成済み(報酬受け取り待ち)の実績
			else if(achieveData.m_status == CAchievementWindow.AchievementStatus.ACHIEVE){
				// 達成済み実績リストに設定
				achieveList.Add(achieveData);
			}
			// リストに全実績を設定しておく
			m_achievementDataList.Add(achieveData);
		}
		
		// 実績情報をactiveListとachieveListに分けたので、
		// リストのクリア
		m_achievementDataList.Clear();
		// 実績達成済みの報酬受取り待ちの機能を先頭に持ってくる
		m_achievementDataList.AddRange(achieveList);
		// 実績進行中&未達成の機能を次に追加する
		m_achievementDataList.AddRange(activeList);
		
		// 一覧が0件だったら該当カテゴリの説明を表示する
		if (m_achievementDataList.Count == 0) {
			// The empty-list text depends on the category: message 2711 for Daily, 2712 for any
			// other.
			m_infoMsgLabel.gameObject.SetActive(true);
			if (m_activeCategory == AchievementHeader.Category.Daily) {
				m_infoMsgLabel.text = Util.getGameMessage( 2711 ).ToString();
			}
			else {
				m_infoMsgLabel.text = Util.getGameMessage( 2712 ).ToString();
			}
		}
		else {
			m_infoMsgLabel.gameObject.SetActive(false);
		}
		
		// バッジの設定
		for(int i = 0; i < currentAchieveNum.Length; i++){
			// Each array slot is cast back to a category, so slot i is the badge count for
			// category i.
			m_achievementHeader.setBadge( (AchievementHeader.Category)i, currentAchieveNum[i]);
		}

		// 再設定
		ResetContents();
	}

	/// <summary> アイテムを再設定 </summary>
	private void ResetContents()
	{
		// アイテム数の取得
		m_itemNum = m_achievementDataList.Count;
		// With an empty list the scrollbar is hidden and dragging is disabled. It returns before
		// m_lastItemNum is updated; makeItem's reset has already set both counts to 0.
		if(m_itemNum == 0){
			m_scrollBarObj.SetActive(false);
			m_vrScrollView.disableDragMove = true;
			return;
		}
		// 表示されているアイテムを削除
		m_vrWrapContent.DestroyAllChild();
		
		// Row height in panel units; it also sets the y step between items and the wrap item size.
		int itemHeight = 90;						// アイテムの高さ
		float panelHeight = m_vrScrollView.panel.baseClipRegion.w;
		// Scrolling is needed only when the total row height exceeds the clip height. For example,
		// a 400-high panel with 5 items gives 450 > 400.
		bool isNeedMove = (m_itemNum * itemHeight > panelHeight);				// 物理移動の有無
		
		int childNum = (int)(panelHeight / itemHeight);							// 生成数
		if(isNeedMove){
			// When scrolling, enough rows to cover the panel plus two spare are created for
			// wrapping. For 400: (400+89)/90 = 5, plus 2 gives 7.
			childNum = (int)((panelHeight + itemHeight - 1) / itemHeight) + 2;	// 生成数
		}
		
		// 生成数がアイテム数を超える場合はアイテム数で指定
		if(childNum >= m_itemNum){
			// This caps the object count at the item count. For example, 6 items against a
			// computed 7 gives 6. Without scrolling the floor result is already at least the item
			// count, so the count always ends at m_itemNum.
			childNum = m_itemNum;
		}

		// スクロール位置調整
		m_vrScrollView.panel.clipOffset = new Vector2(0f, 0f);						// 表示位置
		m_vrScrollView.gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);// 座標
		m_vrScrollView.disableDragMove	= !isNeedMove;								// ドラッグ移動の可否
		m_vrScrollView.ResetPosition();

		// 表示分のアイテムを追加
		int addHeight = 0;		// 高さオフセット
		// Items are drawn 10 depth levels above this window.
		int depth = WLUITools.GetDepth(this.gameObject) + 10;
		for(int i = 0; i < childNum; i++)
		{
			// アイテム生成
			GameObject itemObj = WLUITools.OpenPrefab(m_grid, m_itemPrefab, false, true, 1);
			// Rows stack downward: item i sits at y = -90·i because addHeight drops by itemHeight
			// each loop.
			itemObj.transform.localPosition = new Vector3(0f, (float)addHeight, 0f);
			WLUITools.SetDepth(itemObj, depth);
			
			// インデックスの設定
			itemObj.name = "item " + i;
			WLUIVrItem item = itemObj.GetComponent<WLUIVrItem>();
			if(item != null){
				item.ItemIndex = i;
				// The delegate finds the method by name, so renaming OnUpdateItem or OnClickItem
				// breaks the binding. Parameter 0 carries the item object so the handler knows
				// which row fired.
				EventDelegate ed = new EventDelegate(this, "OnUpdateItem");
				ed.parameters[0].obj = itemObj;
				item.onUpdateItem.Add(ed);
				
				ed = new EventDelegate(this, "OnClickItem");
				ed.parameters[0].obj = itemObj;
				item.onClickItem.Add(ed);
			}
			// データ設定
			OnUpdateItem(itemObj);
			addHeight -= itemHeight;
		}

		// ラップ機能の設定
		m_vrWrapContent.itemSize		= itemHeight;	// 項目高さ
		m_vrWrapContent.ItemNum			= m_itemNum;	// 項目の数
		// Wrap indices run 0 to m_itemNum-1 and are positions in m_achievementDataList.
		m_vrWrapContent.maxIndex		= (m_itemNum - 1);
		m_vrWrapContent.minIndex		= 0;
		m_vrWrapContent.ItemTopIndex	= 0;
		
		// ラップ機能のボタンサイズを再計算
		m_vrWrapContent.ResetScrollBounds();

		// 子項目を表示数に応じて並び替える
		m_vrWrapContent.SortBasedOnScrollMovement();

		// ScrollBar更新(最終位置を合わせる為に大き目に取っている)
		m_vrScrollView.UpdateScrollbars(true);
		// ScrollBar設定
		m_vrScrollView.ResetScrollbars(isNeedMove);
		
		// 最後のアイテム数を保存しておく
		m_lastItemNum = m_itemNum;
		// ScrollBarの表示の有無を設定
		m_scrollBarObj.SetActive(isNeedMove);
		// アイテム数が変化した場合は数フレームの間ScrollBarを更新するタイミングを入れておく
		// Clickしたイベントが実行順番の関係で上手く表示されないことがあるための対応
		m_updateCount = 2;
	}

	/// <summary> アイテムのUI更新時イベント </summary>
	/// <param name="obj"> 更新対象 </param>
	private void OnUpdateItem(GameObject obj)
	{
		// 情報の生成
		WLUIVrItem item = obj.GetComponent<WLUIVrItem>();
		// The row's ItemIndex indexes the list directly. An index outside the list throws before
		// this check, which only catches a null entry.
		var achievementData = m_achievementDataList[item.ItemIndex];
		if(achievementData == null){
			Debug.LogError("[AchievementWindowControl::OnUpdateItem] length=" + m_achievementDataList.Count + "::index=" + item.ItemIndex);
			return;
		}
		VrAchievementItem achievementItem = obj.GetComponent<VrAchievementItem>();
		// Only the VrAchievementItem component is filled; it gets the whole data record.
		achievementItem.setItem(achievementData);
	}

	/// <summary> アイテムのクリック時イベント </summary>
	/// <param name="obj"> クリック対象 </param>
	private void OnClickItem(GameObject obj)
	{
		// 情報の生成
		WLUIVrItem item = obj.GetComponent<WLUIVrItem>();
		// Uses the same index lookup as OnUpdateItem, so ItemIndex must stay within the current
		// list.
		var achievementData = m_achievementDataList[item.ItemIndex];
		if(achievementData == null){
			Debug.LogError("[AchievementWindowControl::OnClickItem] length=" + m_achievementDataList.Count + "::index=" + item.ItemIndex);
			return;
		}
		
		// チャレンジ中の実績のタップ
		if(achievementData.m_status == CAchievementWindow.AchievementStatus.ACTIVE){
			// An in-progress entry only shows its detail and hides the list; no request is sent.
			// Entries with other statuses do nothing.
			m_achievementInfo.initialize(achievementData);
			m_achievementInfo.gameObject.SetActive(true);
			m_itemListObj.SetActive(false);
		}
		// 達成済み実績のタップ
		else if(achievementData.m_status == CAchievementWindow.AchievementStatus.ACHIEVE){
			// ダイアログを開く
			openRewardConfirmDialog(achievementData.m_achievementId);
		}
	}

	/// <summary> 報酬受け取り確認ダイアログ </summary>
	/// <param name="achievementId"> 実績ID </param>
	public void openRewardConfirmDialog(int achievementId)
	{
		// データ取得
		CAchievementWindow.AchievementData achievementData = getAchievementData(achievementId);
		// The lookup covers only the currently shown category's list, so an id that is not there,
		// or -1, does nothing.
		if(achievementData == null){
			return;
		}
		
		// もう一度最新の情報を再表示してから再度報酬受取りの確認を行う
		m_rewardAchievementId = achievementId;
		// The stored id is what sendAchievementRewardRequest later sends, so it must be set before
		// that call.
		m_achievementInfo.initialize(achievementData);
		m_achievementInfo.gameObject.SetActive(true);
		m_itemListObj.SetActive(false);
	}

	/// <summary> 受取り確認ダイアログを閉じた際の処理 </summary>
	/// <param name="status"> ダイアログの閉じ方によるステータス </param>
	public void OnRewardConfirmFinished(DialogWindow.Status status)
	{
		// Only a close by the right button sends the request; any other close status drops it.
		if(status != DialogWindow.Status.ClickButtonRight){
			return;
		}
		
		// 報酬受取りのリクエストを送信
		sendAchievementRewardRequest();
	}

	/// <summary> 報酬受取リクエストを送信 </summary>
	public void sendAchievementRewardRequest()
	{
		// 実績情報を閉じて一覧を表示
		m_achievementInfo.gameObject.SetActive(false);
		// The list is shown again before the request, so the reward or error reply appears over
		// the list.
		m_itemListObj.SetActive(true);

		// 実績の報酬受取リクエストを送信
		SendMessage sendmessage = (SendMessage) InstanceManager.getInstance().getInstance(INSTANCEID.SENDMESSAGE);
		// The loading dialog closes with OnRewardFinished, which rebuilds the list only if the
		// reply set the reload flag.
		sendmessage.clientAchievementRewardRequest(m_rewardAchievementId);
		
		// 読み込み中ウィンドウを表示
		m_dialogWindow.open( new Action<DialogWindow.Status>(OnRewardFinished),
								Util.getGameMessage( 2695 ).ToString(),
								Util.getGameMessage( 20 ).ToString(),
								true );
	}

	/// <summary> 報酬取得結果受信処理 </summary>
	/// <param name="binAdp"> 受信データ </param>
	public void recvAchievementRewardResult(BinaryAdapter binAdp)
	{
		// 変数宣言
		int commandResult = binAdp.readInt32();
		// The reply is read as two int32 values in order: the result code, then the achievement
		// id.
		int achievementId = binAdp.readInt32();
		
		// 成功時
		if(commandResult == COMMAND_RESULT_OK){
			// 再読み込み
			m_reLoadFlag = true;
			// 読み込み中ダイアログを閉じる
			m_dialogWindow.close();
			
			// 受け取った実績情報からリワード画面を開く
			var achieveData = getAchievementData(achievementId);
			// The id from the reply is looked up in the list. The list has not been rebuilt yet,
			// so the entry can still be found; if it is missing, no reward view opens and the
			// count does not change.
			if(achieveData != null){
				m_achievementReward.gameObject.SetActive(true);
				m_achievementReward.setRewardInfo(achieveData);
				m_itemListObj.SetActive(false);
				
				m_acceptRewardNum++;
			}
		}
		// エラー
		else{
			string retryMessage = string.Empty;
			
			// 取得数オーバー
			if(commandResult == COMMAND_RESULT_POINT_REQUEST_OVER || commandResult == COMMAND_RESULT_ITEM_REQUEST_OVER){
				// Both request-over codes give message 2697. Any other failure code gives 2696.
				retryMessage = Util.getGameMessage( 2697 ).ToString();	// すでに報酬受け取り済み通知
			}
			// エラーコード表示
			else{
				retryMessage = Util.getGameMessage( 2696 ).ToString();	// リトライ文言
			}
			// The raw code is added to the message; for example, -4 gives the 2697 text followed
			// by "(-4)".
			retryMessage += "(" + commandResult + ")";
			
			// 再読み込みフラグ
			m_reLoadFlag = false;

			// エラー通信のダイアログを表示
			m_dialogWindow.resetLoadingWait(retryMessage);
		}
	}

	/// <summary> 報酬受取りリクエスト結果のダイアログを閉じた際の処理 </summary>
	/// <param name="status"> ダイアログの閉じ方によるステータス </param>
	public void OnRewardFinished(DialogWindow.Status status)
	{
		// Rebuilds at most once per successful claim, then clears the flag so OnClickBack does not
		// rebuild again.
		if(m_reLoadFlag == true){
			makeItem();
			m_reLoadFlag = false;
		}
	}

	/// <summary> 取得した実績情報を取得する </summary>
	/// <param name="achievementId"> 実績ID </param>
	/// <returns> 実績情報 </returns>
	private CAchievementWindow.AchievementData getAchievementData(int achievementId)
	{
		// 選択中のアイテムは存在しない
		if(achievementId == -1){
			// -1 is the "no selection" value set by reset and the field's initial value.
			return null;
		}
		
		// 実績情報の取得
		foreach(CAchievementWindow.AchievementData achieveData in m_achievementDataList){
			if(achieveData.m_achievementId == achievementId){
				return achieveData;
			}
		}
		
		return null;
	}

	/// <summary> 受け取った実績の数 </summary>
	public int acceptRewardNum {
		get {
			// The count grows only in recvAchievementRewardResult and is set back to 0 by
			// initialize.
			return m_acceptRewardNum;
		}
	}

	#region ボタンイベント
	/// <summary> 戻るボタン(左上) </summary>
	public void OnClickBack()
	{
		// 実績一覧表示時
		if(m_itemListObj.activeSelf == true){
			// With the list showing, Back closes the whole layer and marks that the menu should
			// come next.
			GameDataSet gameDataSet = (GameDataSet) InstanceManager.getInstance().getInstance( INSTANCEID.GAMEDATASET ) ;
			gameDataSet.m_achievementWindow.m_isReturnMenu = true;
			gameDataSet.m_achievementWindow.closeLayer();
		}
		// 実績情報表示時
		else{
			// With a detail or reward view showing, Back hides both and returns to the list. It
			// rebuilds the list if a claim succeeded.
			m_achievementInfo.gameObject.SetActive(false);
			m_achievementReward.gameObject.SetActive(false);
			m_itemListObj.SetActive(true);
			
			// 再読み込み要求が発生している場合は再度表示
			if(m_reLoadFlag == true){
				makeItem();
				m_reLoadFlag = false;
			}
		}
	}

	/// <summary> 閉じるボタン </summary>
	public void OnClickClose()
	{
		GameDataSet gameDataSet = (GameDataSet) InstanceManager.getInstance().getInstance( INSTANCEID.GAMEDATASET ) ;
		// Close also closes the layer, but with m_isReturnMenu false, unlike Back from the list.
		gameDataSet.m_achievementWindow.m_isReturnMenu = false;
		gameDataSet.m_achievementWindow.closeLayer();
	}

	/// <summary> ヘルプボタン </summary>
	public void OnClickHelp(){		
		// ウィンドウ生成
		if(m_commonHelpObj == null){
			// The help window is created on first use and reused on later clicks. If loading
			// fails, Open is skipped.
			m_commonHelpObj = WLUITools.OpenPrefab(this.gameObject, m_commonHelpWindowPrefab, true, true, 100);
			if(m_commonHelpObj != null){
				m_commonHelpWindow = m_commonHelpObj.GetComponent<CommonHelpWindowControl>();
			}else{
				Utilwl3d.log(4, m_commonHelpWindowPrefab.name + " load error!");
				return;
			}
		}
		// ヘルプウィンドウにデータを渡す
		m_commonHelpWindow.Open(Util.getGameMessage( 2667 ).ToString(),
								Util.getGameMessage( 2693 ).ToString(),
								Util.getGameMessage( 2713 ).ToString(),
								CommonHelpWindowControl.Transition.Scale,
								true);
	}
	#endregion
}
