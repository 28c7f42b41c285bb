/*
 * Runs the client side of item gacha separately for each gacha type. Each type index from 0 to 3
 * has its own data set, load, play and bonus states and last result code in parallel arrays.
 * Requests go out through SendMessage and set a waiting state. Replies come back through
 * recvMessage, which dispatches on the protocol, parses the payload into fresh data objects and
 * moves the matching state forward from answer to response. cleanup has to run first, because it
 * fetches the GameDataSet and SendMessage instances that the load, play, badge, model and receive
 * paths use. The class also builds preview character models, forwards banner images to
 * GachaImageCache, refreshes badge info each frame in main mode, and stores tutorial and point
 * notifications in GameDataSet.
 */
namespace ralleBex {
using System;
using System.Collections.Generic;
using UnityEngine;
using misaRex;
using observer;
using util;
using eko3DEngine;

//==============================================================================
/**
 * アイテムガシャの管理.
 * ガシャ種別ごとにガシャ情報(ItemGachaDataSet)の読み込み、プレイ、ボーナス交換の状態を持ち、
 * サーバの応答を解析してデータセットを更新する. 他にバナー画像のキャッシュ、
 * ラインナップ試着用のビューモデル、メニューバッジ情報、チュートリアル状態の通知を受け持つ.
 *
 * 受信メッセージ (ビッグエンディアン. str = readString, 日時は "yyyy/MM/dd HH:mm:ss" の文字列, 空なら未設定)
 *  SV_ITEM_GACHA_INFO_REQUEST_ANSWER : i8 gachaType, i32 result(GachaPlayResult), OKなら続けてガシャ情報
 *      ガシャ情報 = str gachaId, str gachaName, str giftText, str publicTo, str lImagePath, str sImagePath,
 *        str appImagePath, str siteDetailPageUrl, i32 price, i32 ticketRatePoint, i8 enableStar,
 *        i8 canFreePlayFlag, str canFreePlayDateTo, i8 canSecondHalfFlag, str canSecondHalfDateTo,
 *        i16 n {i32 amount, i32 discountPrice}, i16 n {str dataText, str imagePath, str description},
 *        ユーザー情報,
 *        i16 n {i32 payItemId, str gachaItemId, i8 PrizeItemType, str name, str description},
 *        ラインナップ各項目のアイテム (SyncItemManager.analyzeSyncItemDataStream の形式. 1項目に1レコード, 無しはNOP)
 *      ユーザー情報 = i8 FreePlayStatus, str freePlayExpireDate, i32 canBonusExchange, i32 silverStarNum,
 *        i32 goldStarNum, i32 grandTotal, i16 n {str gachaItemId(取得済み)},
 *        i16 n {i8 TicketType, i32 ticketNum, str expireDate}
 *  SV_ITEM_GACHA_LIST_REQUEST_ANSWER : i32 result, OKなら i16 n {i8 gachaType, str gachaId, str gachaName,
 *        str publicTo, str lImagePath, str sImagePath, str appImagePath, i32 price, i8 canGachaBonus,
 *        i32 sliverStarNum, i32 canBonusExchange, i16 n {i32 generalTicketId}}
 *  SV_ITEM_GACHA_PLAY_REQUEST_ANSWER : i8 gachaType, i32 result
 *  SV_ITEM_GACHA_PLAY_RESPONSE : i8 gachaType, ユーザー情報, i16 n {i32 payItemId, str name, str description}
 *  SV_ITEM_GACHA_BONUS_GET_ITEM_REQUEST_ANSWER : i8 gachaType, i32 result
 *  SV_ITEM_GACHA_BONUS_GET_ITEM_RESPONSE : i8 gachaType, ユーザー情報, i32 payItemId, str name, str description
 *  SV_ITEM_GACHA_BADGE_INFO_NOTIFY : str freePlayGachaId, str freePlayDateTo, i32 freeTicketNum, str freeTicketExpire,
 *        i32 premiumFreeTicketNum, str premiumFreeTicketExpire, i32 specialFreeTicketNum, str specialFreeTicketExpire,
 *        i32 lotteryPlayCount, i32 minimumNeedGachaPoint, i32 rareLotteryPlayCount,
 *        i16 n {i32 ticketId, i8 IXSAVIOTicketType, i32 ticketNum, str expire},
 *        i16 n {i8 gachaType, str gachaId, str expire, i8 isNewest} (初回無料),
 *        i16 n {i8 gachaType, str gachaId, str expire, i8 isNewest} (前半無料)
 *  SV_GACHA_TUTORIAL_STATUS_NOTIFY : i8 GachaTutorialStatus.State
 *  SV_ACCOUNT_POINT_NOTIFY / SV_ACCOUNT_POINT_REQUEST_NOTIFY : i32 アカウントポイント (プレイの代金. 減った時と要求の答え)
 *  SV_GACHA_POINT_NOTIFY / SV_GACHA_POINT_REQUEST_NOTIFY : i32 ガチャポイント (ガチャポイントでのプレイの代金. 同じく)
 */
public class ItemGachaManager : PROTOCOL_ID, IRecvMessageObserver {
	//==========================================================================
	/**
	 * ガシャの種類. 通信ではこの値のバイト.
	 */
	public enum GachaType {
		NONE		= 0,
		DRESSUP		= 1,	//!< 着せ替えガシャ
		SPECIAL		= 2,	//!< スペシャルガシャ
		LOTTERY		= 3,	//!< くじ(レアくじ)
	}

	/**
	 * プレイモード. 通信ではこの値を送る.
	 */
	public enum PlayMode {
		/// <summary>
		/// Sent as an int with the play request. BULK, POINT_BULK and LOTTERY also change the play
		/// count that playStart sends with it.
		/// </summary>
		NONE				= 0,
		ONE					= 1,	//!< 1回
		POINT_ONE			= 2,	//!< 1回(ポイント不足表示)
		BULK				= 3,	//!< まとめて
		POINT_BULK			= 4,	//!< まとめて(ポイント不足表示)
		SECOND_HALF			= 5,	//!< 半額1回
		POINT_SECOND_HALF	= 6,	//!< 半額1回(ポイント不足表示)
		FREE				= 7,	//!< 無料(チケット)
		FIRST_FREE			= 8,	//!< 初回無料
		GACHA_POINT			= 9,	//!< ガシャポイント
		POINT_GACHA_POINT	= 10,	//!< ガシャポイント(不足表示)
		LOTTERY				= 11,	//!< くじ
	}

	/**
	 * サーバの結果コード.
	 */
	public enum GachaPlayResult {
		/// <summary>
		/// Compared with the int result read from answers. Only OK moves a state forward.
		/// MAINTENANCE maps to the MAINTENANCE states, and every other code maps to ERROR.
		/// </summary>
		OK					= 0,
		ERROR_BOSS			= 1,	//!< ボス戦中
		ERROR_AREAWARP		= 2,	//!< エリア移動中
		ERROR_DEAD			= 3,	//!< 戦闘不能中
		ERROR_POINT			= 4,	//!< ポイント不足
		ERROR_TICKET		= 5,	//!< チケット不足
		ERROR_PLAYED		= 6,	//!< プレイ済み
		ERROR_PROCESSING	= 7,	//!< 処理中
		ERROR_ENDED			= 8,	//!< 終了したガシャ
		ERROR_STAR			= 9,	//!< スター不足
		MAINTENANCE			= 10,	//!< メンテナンス中
	}

	/** 読み込みの状態. */
	public enum LoadState {
		/// <summary>
		/// Per type. loadStart sets LOAD_WAITING, or ERROR when the send fails. recvInfoAnswer sets
		/// LOADED, ERROR or MAINTENANCE. clearErrorStatus returns the error states to NONE, and
		/// only NONE lets a load without reload proceed.
		/// </summary>
		NONE,
		LOAD_WAITING,	//!< 応答待ち
		LOADED,
		ERROR,
		MAINTENANCE,
	}

	/** プレイの状態. */
	public enum PlayState {
		/// <summary>
		/// Cycle: playStart sets REQUESTING, an OK answer sets RESULT_WAITING, and the response
		/// sets RESULT. A failed answer gives ERROR or MAINTENANCE. Only REQUESTING and
		/// RESULT_WAITING count as busy.
		/// </summary>
		NONE,
		REQUESTING,		//!< 要求の受付待ち
		RESULT_WAITING,	//!< 結果待ち
		RESULT,			//!< 結果を受け取った
		ERROR,
		MAINTENANCE,
	}

	/** ボーナス交換の状態. */
	public enum BonusState {
		/// <summary>
		/// Same cycle as PlayState, driven by bonusGetItemStart, recvBonusAnswer and
		/// recvBonusResponse. Both share isBusy, so a pending play blocks a bonus exchange of the
		/// same type and the reverse.
		/// </summary>
		NONE,
		REQUESTING,
		RESULT_WAITING,
		RESULT,
		ERROR,
		MAINTENANCE,
	}

	/** プリセットのビューモデルの情報. */
	public class ViewModelInfo {
		/// <summary>
		/// Filled by createViewModel from one app extension entry each. The model is owned here and
		/// destroyed by destroyPresetModels.
		/// </summary>
		public string				m_title = "";		//!< 表示タイトル
		public EKOPlayerCharacter	m_model = null;		//!< モデル
	}

	/// <summary>
	/// Length of every per-type array. The arrays are indexed by (int)GachaType, with NONE at index
	/// 0.
	/// </summary>
	private const int TYPE_NUM = 4;		// GachaTypeの数

	/// <summary>
	/// These three are null until cleanup fetches them. Most paths check for null and skip or fail
	/// the request.
	/// </summary>
	private InstanceManager		m_im;
	private GameDataSet			m_iGDS;
	private SendMessage			m_sm;

	/// <summary>
	/// Parallel per-type arrays: index ti holds that type's last data set, its three states and the
	/// last result code from an answer.
	/// </summary>
	private ItemGachaDataSet[]	m_dataSets			= new ItemGachaDataSet[TYPE_NUM];
	private LoadState[]			m_loadStates		= new LoadState[TYPE_NUM];
	private PlayState[]			m_playStates		= new PlayState[TYPE_NUM];
	private BonusState[]		m_bonusStates		= new BonusState[TYPE_NUM];
	/// <summary>
	/// The raw result of the last info, play or bonus answer. Play and bonus start calls reset it
	/// to 0 (OK).
	/// </summary>
	private int[]				m_lastResultCodes	= new int[TYPE_NUM];
	/// <summary>
	/// Overwritten by every loadStart from its debug argument, so it applies to all types until the
	/// next load.
	/// </summary>
	private bool				m_debugLog			= false;
	/// <summary>
	/// Chooses the data set whose preset models createViewModel builds.
	/// </summary>
	private GachaType			m_currentType		= GachaType.DRESSUP;	// 最後に読み込みを始めた種類

	// バナー画像
	private GachaImageCache		m_imageCache		= new GachaImageCache();

	// ビューモデル
	private bool					m_createdViewModel	= false;
	/// <summary>
	/// Passed to createHumanModel for every model built, the own model included.
	/// </summary>
	private string					m_viewModelLabel	= "";
	/// <summary>
	/// Kept across recreateViewModel so that holders of the reference stay valid. Only
	/// destroyViewModel destroys it.
	/// </summary>
	private EKOPlayerCharacter		m_viewModelMine		= null;
	private List<ViewModelInfo>		m_viewModelList		= new List<ViewModelInfo>();
	private int						m_currentViewModelIndex = 0;
	/// <summary>
	/// One list per type, in wearing order. changeViewModelMineEquip keeps at most one entry per
	/// attach position.
	/// </summary>
	private List<int>[]				m_mineEquipLists	= new List<int>[TYPE_NUM];	// 試着中のpayItemId
	/// <summary>
	/// Only this type's list is worn by the own model. It switches to the type of the latest try-on
	/// call.
	/// </summary>
	private GachaType				m_mineEquipType		= GachaType.DRESSUP;

	// バッジ
	private bool					m_badgeRequested	= false;
	/// <summary>
	/// m_badgeRequested becomes true after the first successful request. m_badgeExpired holds the
	/// previous frame's expiry result, so proceed reacts only when expiry turns on.
	/// </summary>
	private bool					m_badgeExpired		= false;

	/// <summary>
	/// Every per-type try-on list is created here once and later only cleared, so none is ever
	/// null.
	/// </summary>
	public ItemGachaManager() {
		for (int i = 0; i < TYPE_NUM; i++) {
			m_mineEquipLists[i] = new List<int>();
		}
	}

	//==========================================================================
	// 初期化

	//! 状態をすべて初期化する.
	public void cleanup() {
		// Must run before loading, playing, building models or receiving, because those paths read
		// these references.
		m_im	= InstanceManager.getInstance();
		m_iGDS	= (GameDataSet)m_im.getInstance(INSTANCEID.GAMEDATASET);
		m_sm	= (SendMessage)m_im.getInstance(INSTANCEID.SENDMESSAGE);

		// Models are destroyed before the states are reset, so no preview built from an old data
		// set survives.
		destroyViewModel();
		for (int i = 0; i < TYPE_NUM; i++) {
			m_dataSets[i]			= null;
			m_loadStates[i]			= LoadState.NONE;
			m_playStates[i]			= PlayState.NONE;
			m_bonusStates[i]		= BonusState.NONE;
			m_lastResultCodes[i]	= 0;
			m_mineEquipLists[i].Clear();
		}
		m_imageCache.clearAllCache();
		m_badgeRequested	= false;
		m_badgeExpired		= false;
	}

	//! 受信するメッセージを登録する. キャラ選択中とゲーム中のどちらでもガシャを開ける.
	public void registerRecvMessage(RecvMessage rm) {
		// Each of the twelve protocols is added once per mode, and all of them route to this
		// object's recvMessage under the same tag.
		GameDataSet.GAMEMODE[] modes = { GameDataSet.GAMEMODE.CHARASEL2, GameDataSet.GAMEMODE.MAIN };
		foreach (GameDataSet.GAMEMODE gm in modes) {
			rm.addRecvProcMap(SV_ITEM_GACHA_INFO_REQUEST_ANSWER, this, gm, "ItemGachaManager");
			rm.addRecvProcMap(SV_ITEM_GACHA_LIST_REQUEST_ANSWER, this, gm, "ItemGachaManager");
			rm.addRecvProcMap(SV_ITEM_GACHA_PLAY_REQUEST_ANSWER, this, gm, "ItemGachaManager");
			rm.addRecvProcMap(SV_ITEM_GACHA_PLAY_RESPONSE, this, gm, "ItemGachaManager");
			rm.addRecvProcMap(SV_ITEM_GACHA_BONUS_GET_ITEM_REQUEST_ANSWER, this, gm, "ItemGachaManager");
			rm.addRecvProcMap(SV_ITEM_GACHA_BONUS_GET_ITEM_RESPONSE, this, gm, "ItemGachaManager");
			rm.addRecvProcMap(SV_ITEM_GACHA_BADGE_INFO_NOTIFY, this, gm, "ItemGachaManager");
			rm.addRecvProcMap(SV_GACHA_TUTORIAL_STATUS_NOTIFY, this, gm, "ItemGachaManager");
			rm.addRecvProcMap(SV_ACCOUNT_POINT_NOTIFY, this, gm, "ItemGachaManager");
			rm.addRecvProcMap(SV_ACCOUNT_POINT_REQUEST_NOTIFY, this, gm, "ItemGachaManager");
			rm.addRecvProcMap(SV_GACHA_POINT_NOTIFY, this, gm, "ItemGachaManager");
			rm.addRecvProcMap(SV_GACHA_POINT_REQUEST_NOTIFY, this, gm, "ItemGachaManager");
		}
	}

	//! 毎フレームの処理. 画像キャッシュとメニューバッジの更新.
	public void proceed(float deltaTime) {
		// The image cache advances in every mode, while the badge logic below runs only in MAIN.
		m_imageCache.proceed();

		if (m_iGDS == null || m_iGDS.getGameMode() != GameDataSet.GAMEMODE.MAIN) {
			return;
		}
		ItemGachaBadgeInfo badge = m_iGDS.m_gachaBadgeInfo;
		// While a badge request is in flight (m_loading), nothing is requested again.
		if (badge == null || badge.m_loading) {
			return;
		}
		// 最初と、バッジの期限が切れた時に取り直す
		bool expired = badge.expiration();
		// Requests on the first eligible frame, then only on a frame where expiry turns from false
		// to true. For example, expired false, false, true, true requests once, on the third
		// frame. A failed send leaves m_badgeRequested false, so the next frame tries again.
		if (!m_badgeRequested || (expired && !m_badgeExpired)) {
			requestBadgeInfo();
		}
		m_badgeExpired = expired;
	}

	//==========================================================================
	// 読み込み

	//! ガシャ情報の読み込みを始める. gachaIdが空なら種類の既定のガシャ.
	//! reload=falseなら、まだ読み込んでいない(エラー解除後も含む)時だけ始める. debugなら経過をログに出す.
	public void loadStart(GachaType type, string gachaId, bool reload, bool debug) {
		// ti indexes the per-type arrays, so (int)type must be below TYPE_NUM.
		int ti = (int)type;
		// Without reload, any state other than NONE (waiting, loaded, error or maintenance) blocks
		// a new load.
		if (!reload && m_loadStates[ti] != LoadState.NONE) {
			return;
		}
		m_debugLog		= debug;
		m_currentType	= type;
		// A new load discards pending play and bonus states, so this type is no longer busy.
		m_playStates[ti]	= PlayState.NONE;
		m_bonusStates[ti]	= BonusState.NONE;
		m_loadStates[ti]	= LoadState.LOAD_WAITING;
		if (m_debugLog) {
			belmelin.Utilwl3d.log(2, "ItemGachaManager.loadStart: type=" + type + " gachaId=" + gachaId);
		}
		// A missing sender or a failed send marks ERROR at once, and the list request that follows
		// is then skipped.
		if (m_sm == null || !m_sm.clientItemGachaInfoRequest(ti, new wrap.String(gachaId))) {
			m_loadStates[ti] = LoadState.ERROR;
			return;
		}
		// 他のガシャのリスト(着せ替えガシャのデータセットに持つ)
		m_sm.clientItemGachaListRequest();
	}

	public LoadState getLoadState(GachaType type) {
		return m_loadStates[(int)type];
	}

	public ItemGachaDataSet getItemGachaDataSet(GachaType type) {
		return m_dataSets[(int)type];
	}

	/// <summary>
	/// 0 until an answer arrives, and reset by the play and bonus start calls, so a nonzero value
	/// comes from the latest answer.
	/// </summary>
	public int getLastResultCode(GachaType type) {
		return m_lastResultCodes[(int)type];
	}

	//! エラー状態を解除する.
	public void clearErrorStatus(GachaType type) {
		int ti = (int)type;
		// Only ERROR and MAINTENANCE are reset. Waiting, loaded and result states are left alone,
		// so a request in flight is not lost.
		if (m_loadStates[ti] == LoadState.ERROR || m_loadStates[ti] == LoadState.MAINTENANCE) {
			m_loadStates[ti] = LoadState.NONE;
		}
		if (m_playStates[ti] == PlayState.ERROR || m_playStates[ti] == PlayState.MAINTENANCE) {
			m_playStates[ti] = PlayState.NONE;
		}
		if (m_bonusStates[ti] == BonusState.ERROR || m_bonusStates[ti] == BonusState.MAINTENANCE) {
			m_bonusStates[ti] = BonusState.NONE;
		}
	}

	//==========================================================================
	// プレイ

	//! プレイできるか. 読み込み済みで、プレイとボーナス交換の要求中でない.
	public bool isEnablePlayGacha(GachaType type) {
		int ti = (int)type;
		// A LOADED state without a data set is refused as well.
		if (m_loadStates[ti] != LoadState.LOADED || m_dataSets[ti] == null) {
			return false;
		}
		return !isBusy(ti);
	}

	//! プレイを要求する.
	public bool playStart(GachaType type, PlayMode playMode) {
		if (!isEnablePlayGacha(type) || m_sm == null) {
			return false;
		}
		int ti = (int)type;
		ItemGachaDataSet ds = m_dataSets[ti];
		// Single-play modes send a count of 1. The bulk modes send the data set's bulk count, and
		// LOTTERY sends its lottery play count.
		int playCount = 1;
		switch (playMode) {
		case PlayMode.BULK:
		case PlayMode.POINT_BULK:
			playCount = ds.getBulkCount();
			break;
		case PlayMode.LOTTERY:
			playCount = ds.getLotteryPlayCount();
			break;
		}
		// The state changes only after a successful send, so a failed send leaves the type idle
		// and returns false.
		if (!m_sm.clientItemGachaPlayRequest(ti, new wrap.String(ds.m_gachaId), (int)playMode, playCount)) {
			return false;
		}
		m_playStates[ti]		= PlayState.REQUESTING;
		// Reset to OK so that an old error code is not read while the answer is pending.
		m_lastResultCodes[ti]	= 0;
		return true;
	}

	public PlayState getPlayState(GachaType type) {
		return m_playStates[(int)type];
	}

	//==========================================================================
	// ボーナス交換

	public bool isEnableBonusGetItem(GachaType type) {
		// The same conditions as play: loaded, with a data set, and not busy with either request.
		return isEnablePlayGacha(type);
	}

	//! シルバースターでのボーナスアイテム交換を要求する.
	public bool bonusGetItemStart(GachaType type, string gachaItemId) {
		if (!isEnableBonusGetItem(type) || m_sm == null) {
			return false;
		}
		int ti = (int)type;
		// Uses the loaded data set's gachaId. The check above ensures that data set is not null.
		if (!m_sm.clientItemGachaBonusGetItemRequest(ti, new wrap.String(m_dataSets[ti].m_gachaId), new wrap.String(gachaItemId))) {
			return false;
		}
		m_bonusStates[ti]		= BonusState.REQUESTING;
		m_lastResultCodes[ti]	= 0;
		return true;
	}

	public BonusState getBonusState(GachaType type) {
		return m_bonusStates[(int)type];
	}

	/// <summary>
	/// Busy means a play or bonus request or its result is still outstanding for this type. RESULT,
	/// ERROR and MAINTENANCE do not block.
	/// </summary>
	private bool isBusy(int ti) {
		return m_playStates[ti] == PlayState.REQUESTING || m_playStates[ti] == PlayState.RESULT_WAITING
			|| m_bonusStates[ti] == BonusState.REQUESTING || m_bonusStates[ti] == BonusState.RESULT_WAITING;
	}

	//==========================================================================
	// バナー画像

	public bool requestImage(string imagePath, FilterMode filterMode) {
		// These four wrap GachaImageCache, keyed by image path. The cache's proceed is called from
		// this class's proceed every frame.
		return m_imageCache.loadImage(imagePath, filterMode, false, false);
	}

	public Texture getImage(string imagePath) {
		return m_imageCache.findTexture(imagePath);
	}

	public GachaImageCache.LoadState getImageLoadState(string imagePath) {
		return m_imageCache.getLoadState(imagePath);
	}

	public void cancelImage(string imagePath) {
		m_imageCache.cancelImage(imagePath);
	}

	//==========================================================================
	// ビューモデル

	//! 自分のモデルと、読み込み中のガシャのプリセットモデルを作る.
	public void createViewModel(string label) {
		// The label is stored first because setupModel reads it for every model built below.
		m_viewModelLabel = label;
		// The own model is created only once. Later calls rebuild its look on the same instance.
		if (m_viewModelMine == null) {
			m_viewModelMine = new EKOPlayerCharacter();
			m_viewModelMine.setSaveCache(true);
		}
		buildViewModelMine();

		// The list is cleared without destroying its entries. recreateViewModel destroys the old
		// models before calling here.
		m_viewModelList.Clear();
		// Presets come from the data set of m_currentType, the type last passed to loadStart, with
		// one model per app extension entry.
		ItemGachaDataSet ds = m_dataSets[(int)m_currentType];
		if (ds != null && m_iGDS != null) {
			int num = ds.getAppExtModelDataCount();
			for (int i = 0; i < num; i++) {
				ItemGachaDataSet.AppExtData ext = ds.getAppExtModelData(i);
				ViewModelInfo info = new ViewModelInfo();
				info.m_title = ext.getTitle();
				info.m_model = buildPresetModel(ds, ext);
				m_viewModelList.Add(info);
			}
		}
		// The index restarts at 0 even when the list is empty. getCurrentViewModel then returns
		// null.
		m_currentViewModelIndex	= 0;
		m_createdViewModel		= true;
	}

	//! 作り直す. 自分のモデルは同じインスタンスを作り直す(表示側の参照を保つため).
	public void recreateViewModel(string label) {
		// Only the presets are destroyed. The own model instance survives and is rebuilt in
		// createViewModel.
		destroyPresetModels();
		createViewModel(label);
	}

	//! 作ったモデルを作り直す.
	public void reloadViewModel() {
		// Does nothing until createViewModel has run, and reuses the label from that call.
		if (m_createdViewModel) {
			recreateViewModel(m_viewModelLabel);
		}
	}

	public void destroyViewModel() {
		destroyPresetModels();
		if (m_viewModelMine != null) {
			m_viewModelMine.destroy();
			m_viewModelMine = null;
		}
		m_createdViewModel = false;
	}

	public void hideViewModelAll() {
		// Models are only hidden, not destroyed, and stay usable.
		if (m_viewModelMine != null) {
			m_viewModelMine.setVisible(false);
		}
		foreach (ViewModelInfo info in m_viewModelList) {
			if (info.m_model != null) {
				info.m_model.setVisible(false);
			}
		}
	}

	public bool isCreatedViewModel() {
		return m_createdViewModel;
	}

	public bool isCreatedViewModelMine() {
		return m_viewModelMine != null;
	}

	public EKOPlayerCharacter getViewModelMine() {
		return m_viewModelMine;
	}

	public int getViewModelCount() {
		return m_viewModelList.Count;
	}

	public ViewModelInfo getViewModelInfo(int index) {
		// An out-of-range index returns null instead of throwing.
		if (index < 0 || index >= m_viewModelList.Count) {
			return null;
		}
		return m_viewModelList[index];
	}

	public int getCurrentViewModelIndex() {
		return m_currentViewModelIndex;
	}

	public void setCurrentViewModelIndex(int index) {
		// Out-of-range values are ignored, so the index stays valid for the current list.
		if (index >= 0 && index < m_viewModelList.Count) {
			m_currentViewModelIndex = index;
		}
	}

	public EKOPlayerCharacter getCurrentViewModel() {
		ViewModelInfo info = getViewModelInfo(m_currentViewModelIndex);
		return (info != null) ? info.m_model : null;
	}

	//! 自分のモデルにラインナップのアイテムを試着/解除する. 同じ装着位置で外れたアイテムのIDを返す(無ければ0).
	public int changeViewModelMineEquip(int payItemId, bool equip, GachaType type) {
		// Returns 0 with no change when the type has no data set, or when the payItemId has no
		// lineup entry with item data.
		ItemGachaDataSet ds = m_dataSets[(int)type];
		if (ds == null) {
			return 0;
		}
		ItemGachaDataSet.PrizeData pd = ds.findPrizeDataFromPayItemId(payItemId);
		if (pd == null || pd.m_item == null) {
			return 0;
		}
		List<int> list = m_mineEquipLists[(int)type];
		int unequipId = 0;
		// Removing first makes equip idempotent and lets equip=false simply take the item off.
		list.Remove(payItemId);
		if (equip) {
			int attachId = pd.m_item.getAttachId();
			// Only the first worn item on the same attach position is swapped out. For example,
			// list [101, 102], where 102 shares an attach id with the new 103, becomes [101, 103]
			// and returns 102.
			for (int i = 0; i < list.Count; i++) {
				ItemGachaDataSet.PrizeData other = ds.findPrizeDataFromPayItemId(list[i]);
				if (other != null && other.m_item != null && other.m_item.getAttachId() == attachId) {
					unequipId = list[i];
					list.RemoveAt(i);
					break;
				}
			}
			list.Add(payItemId);
		}
		belmelin.Utilwl3d.log(2, "ItemGachaManager: the own model tries on [" + string.Join(",", list) + "]" + ((unequipId != 0) ? " in place of " + unequipId : ""));
		// The own model now shows this type's list. Lists of other types are kept but not worn.
		m_mineEquipType = type;
		// Without an own model the list is still updated, and it is applied when the model is next
		// built.
		if (m_viewModelMine != null) {
			buildViewModelMine();
		}
		return unequipId;
	}

	public int[] getViewModelMineEquipPayItemIdList(GachaType type) {
		// Returns a copy, so callers cannot change the try-on list through it.
		return m_mineEquipLists[(int)type].ToArray();
	}

	//! 試着をすべて外す.
	public void releaseAllEquipViewModelMine() {
		for (int i = 0; i < TYPE_NUM; i++) {
			m_mineEquipLists[i].Clear();
		}
		if (m_viewModelMine != null) {
			buildViewModelMine();
		}
	}

	/// <summary>
	/// Destroys every preset model and resets the index. The own model is not touched.
	/// </summary>
	private void destroyPresetModels() {
		foreach (ViewModelInfo info in m_viewModelList) {
			if (info.m_model != null) {
				info.m_model.destroy();
			}
		}
		m_viewModelList.Clear();
		m_currentViewModelIndex = 0;
	}

	// 自分の外見と装備に試着中のアイテムを重ねてモデルを作る.
	private void buildViewModelMine() {
		if (m_iGDS == null) {
			return;
		}
		PlayerDataSet my = m_iGDS.m_myStatus;
		// Starts from a fresh equip table that GameDataSet.makeEquipInfo fills from the player's
		// items and status. The try-on items are laid over it, so they take over any shared attach
		// position.
		EKOPlayerCharacter.EquipItemInfo[] table = EKOPlayerCharacter.createEquipItemInfoTable();
		ItemDataSet[] mergeList = m_iGDS.mergeDressUpLinkItemDataSet(m_iGDS.m_itemList);
		m_iGDS.makeEquipInfo(table, mergeList, my, false, false, true);

		// Uses the data set of m_mineEquipType. If that type is not loaded, the model shows only
		// the player's real gear.
		ItemGachaDataSet ds = m_dataSets[(int)m_mineEquipType];
		if (ds != null) {
			foreach (int payItemId in m_mineEquipLists[(int)m_mineEquipType]) {
				ItemGachaDataSet.PrizeData pd = ds.findPrizeDataFromPayItemId(payItemId);
				if (pd != null && pd.m_item != null) {
					putEquipInfo(table, pd.m_item);
				}
			}
		}
		int modelId = (my.GetSexIndex() == 0) ? 50000 : 50001;
		setupModel(m_viewModelMine, modelId, my.GetFace(), my.GetHairType(), my.GetHairColor(), table);
	}

	// アプリ拡張データ(model:/face:/hair:/hairColor:/i:)からプリセットのモデルを作る.
	private EKOPlayerCharacter buildPresetModel(ItemGachaDataSet ds, ItemGachaDataSet.AppExtData ext) {
		EKOPlayerCharacter.EquipItemInfo[] table = EKOPlayerCharacter.createEquipItemInfoTable();
		// Items missing from the lineup or lacking item data are skipped, so a preset can show
		// fewer items than it lists.
		int[] payItemIds = ext.getPayItemIdList();
		if (payItemIds != null) {
			foreach (int payItemId in payItemIds) {
				ItemGachaDataSet.PrizeData pd = ds.findPrizeDataFromPayItemId(payItemId);
				if (pd != null && pd.m_item != null) {
					putEquipInfo(table, pd.m_item);
				}
			}
		}
		EKOPlayerCharacter model = new EKOPlayerCharacter();
		setupModel(model, ext.getModelType(), ext.getFaceNo(), ext.getHairType(), ext.getHairColor(), table);
		return model;
	}

	// 装着位置が同じものを置き換え、無ければ空きに入れる.
	private static void putEquipInfo(EKOPlayerCharacter.EquipItemInfo[] table, ItemDataSet item) {
		// A fresh info object is built from the item's display data on each call, so table entries
		// are never shared.
		EKOPlayerCharacter.EquipItemInfo info = EKOPlayerCharacter.createEquipItemInfo();
		info.m_attachId		= item.getAttachId();
		info.m_modelId		= item.getEquipDispModelId();
		info.m_texId		= item.getEquipDispTextureId();
		info.m_weaponType	= item.getWeaponType();
		info.m_equipType	= item.getEquipType();
		info.m_label		= item.getNameWithDU();
		// One pass finds both a matching attach id and the first empty slot. A match is replaced
		// in place; otherwise the item goes into the first null slot, and on a full table it is
		// dropped. For example, [A(1), null, B(2)] with a new C(2) gives [A, null, C], and with
		// C(3) gives [A, C, B].
		int empty = -1;
		for (int i = 0; i < table.Length; i++) {
			if (table[i] == null) {
				if (empty < 0) {
					empty = i;
				}
			} else if (table[i].m_attachId == info.m_attachId) {
				table[i] = info;
				return;
			}
		}
		if (empty >= 0) {
			table[empty] = info;
		}
	}

	/// <summary>
	/// Every model, own or preset, goes through this sequence. The base texture always comes from
	/// the player's class, even for presets that have their own face and hair.
	/// </summary>
	private void setupModel(EKOPlayerCharacter model, int modelId, int face, int hairType, int hairColor, EKOPlayerCharacter.EquipItemInfo[] table) {
		model.setAsync(true);
		model.setAsyncNoWait(true);
		model.create();
		m_iGDS.createHumanModel(model, modelId, null, GameDataSet.isUseHiResoMode(), new wrap.String(m_viewModelLabel), 1.0f, 1.0f);
		model.setFace(face);
		model.setHair(hairType, hairColor);
		int texid = GameDataSet.getClassTextureNo(m_iGDS.m_myStatus.GetClassID());
		model.setBaseTexture(texid, texid);
		foreach (EKOPlayerCharacter.EquipItemInfo info in table) {
			if (info != null) {
				model.setAttachItem(info.m_attachId, info.m_modelId, info.m_texId, info.m_weaponType, info.m_equipType, info.m_label);
			}
		}
		// The arrow check runs only when no type-10 weapon is attached, so at most one of staff
		// and arrow is true.
		bool staff = model.findWeaponType(10);
		bool arrow = false;
		if (!staff) {
			arrow = model.findWeaponType(13);
		}
		model.setActionForm(false, false, true, false, false, false, false, staff, false, arrow);
		model.proceed(65536.0f, 500, wrap.JavaSystem.currentTimeMillisStatic(), true);
	}

	//==========================================================================
	// バッジ

	private void requestBadgeInfo() {
		// Only a successful send marks the badge as loading, which makes proceed wait until
		// recvBadgeInfo clears the flag.
		if (m_sm == null) {
			return;
		}
		if (m_sm.clientItemGachaBadgeInfoRequest()) {
			m_iGDS.m_gachaBadgeInfo.m_loading = true;
			m_badgeRequested = true;
		}
	}

	//==========================================================================
	// 受信

	public void recvMessage(int protocolType, BinaryAdapter binAdp) {
		// Any exception while reading or applying a message is caught, logged with the protocol
		// and not rethrown. Fields assigned before the throw keep their new values.
		try {
			switch (protocolType) {
			case SV_ITEM_GACHA_INFO_REQUEST_ANSWER:
				recvInfoAnswer(binAdp);
				break;
			case SV_ITEM_GACHA_LIST_REQUEST_ANSWER:
				recvListAnswer(binAdp);
				break;
			case SV_ITEM_GACHA_PLAY_REQUEST_ANSWER:
				recvPlayAnswer(binAdp);
				break;
			case SV_ITEM_GACHA_PLAY_RESPONSE:
				recvPlayResponse(binAdp);
				break;
			case SV_ITEM_GACHA_BONUS_GET_ITEM_REQUEST_ANSWER:
				recvBonusAnswer(binAdp);
				break;
			case SV_ITEM_GACHA_BONUS_GET_ITEM_RESPONSE:
				recvBonusResponse(binAdp);
				break;
			case SV_ITEM_GACHA_BADGE_INFO_NOTIFY:
				recvBadgeInfo(binAdp);
				break;
			case SV_GACHA_TUTORIAL_STATUS_NOTIFY:
				if (m_iGDS != null) {
					m_iGDS.changeGachaTutorialStatus((GachaTutorialStatus.State)binAdp.readInt8());
				}
				break;
			// The notify and the request reply both overwrite the same field with the latest
			// value.
			case SV_ACCOUNT_POINT_NOTIFY:
			case SV_ACCOUNT_POINT_REQUEST_NOTIFY:
				if (m_iGDS != null) {
					m_iGDS.m_myStatus.m_accountPoint = binAdp.readInt32();
				}
				break;
			case SV_GACHA_POINT_NOTIFY:
			case SV_GACHA_POINT_REQUEST_NOTIFY:
				if (m_iGDS != null) {
					m_iGDS.m_myStatus.m_gachaPoint = binAdp.readInt32();
				}
				break;
			}
		} catch (Exception e) {
			belmelin.Utilwl3d.log(4, "ItemGachaManager.recvMessage: protocol=" + protocolType + " e=" + e);
		}
	}

	/// <summary>
	/// The raw-bytes, error and download callbacks do nothing here, and the download one reports
	/// false.
	/// </summary>
	public void recvMessage(int protocolType, byte[] data, int dataLength) {
	}

	public void recvError(int protocolType, long requestId) {
	}

	public bool recvMessage(wrap.String resourceId, miveVan.IDownloadResource dlRes) {
		return false;
	}

	// 結果コードから状態を決める. OK以外はエラーかメンテナンス.
	private static bool isMaintenance(int result) {
		// Only MAINTENANCE is singled out. The callers turn any other non-OK code into ERROR.
		return result == (int)GachaPlayResult.MAINTENANCE;
	}

	private void recvInfoAnswer(BinaryAdapter binAdp) {
		// The type byte from the message picks the slot directly, independent of m_currentType.
		int ti		= binAdp.readInt8();
		int result	= binAdp.readInt32();
		// The code is kept even on failure, so getLastResultCode can report it.
		m_lastResultCodes[ti] = result;
		if (result != (int)GachaPlayResult.OK) {
			m_loadStates[ti] = isMaintenance(result) ? LoadState.MAINTENANCE : LoadState.ERROR;
			return;
		}
		// A fresh data set is filled and swapped in only at the end, so readers keep seeing the
		// old one until parsing completes.
		ItemGachaDataSet ds = new ItemGachaDataSet();
		ds.m_gachaId			= readStr(binAdp);
		ds.m_gachaName			= readStr(binAdp);
		ds.m_giftText			= readStr(binAdp);
		// Dates go through readDate, where an empty or malformed string becomes DateTime.MinValue.
		ds.m_publicTo			= readDate(binAdp);
		ds.m_lImagePath			= readStr(binAdp);
		ds.m_sImagePath			= readStr(binAdp);
		ds.m_appImagePath		= readStr(binAdp);
		ds.m_siteDetailPageUrl	= readStr(binAdp);
		ds.m_price				= binAdp.readInt32();
		ds.m_ticketRatePoint	= binAdp.readInt32();
		ds.m_enableStar			= binAdp.readInt8() != 0;
		ds.m_canFreePlayFlag	= binAdp.readInt8() != 0;
		ds.m_canFreePlayDateTo	= readDate(binAdp);
		ds.m_canSecondHalfFlag	= binAdp.readInt8() != 0;
		ds.m_canSecondHalfDateTo = readDate(binAdp);

		// Each list is a 16-bit count followed by that many records. Arrays are sized from the
		// count, so a count of 0 gives an empty array, not null.
		int bulkNum = binAdp.readInt16();
		ds.m_bulkBuyDataList = new ItemGachaDataSet.BulkBuyData[bulkNum];
		for (int i = 0; i < bulkNum; i++) {
			ItemGachaDataSet.BulkBuyData bulk = new ItemGachaDataSet.BulkBuyData();
			bulk.m_amount			= binAdp.readInt32();
			bulk.m_discountPrice	= binAdp.readInt32();
			ds.m_bulkBuyDataList[i] = bulk;
		}

		int extNum = binAdp.readInt16();
		ds.m_appExtDataList = new ItemGachaDataSet.AppExtData[extNum];
		for (int i = 0; i < extNum; i++) {
			ItemGachaDataSet.AppExtData ext = new ItemGachaDataSet.AppExtData();
			ext.m_dataText		= readStr(binAdp);
			ext.m_imagePath		= readStr(binAdp);
			ext.m_description	= readStr(binAdp);
			ext.analyze(true);
			ds.m_appExtDataList[i] = ext;
		}

		// The user data sits between the extension list and the lineup, and is tagged with this
		// gacha's id.
		ds.m_userData = readUserData(binAdp, ds.m_gachaId);

		int prizeNum = binAdp.readInt16();
		ds.m_lineupItemList = new ItemGachaDataSet.PrizeData[prizeNum];
		for (int i = 0; i < prizeNum; i++) {
			ItemGachaDataSet.PrizeData pd = new ItemGachaDataSet.PrizeData();
			pd.m_payItemId		= binAdp.readInt32();
			pd.m_gachaItemId	= readStr(binAdp);
			pd.m_type			= (ItemGachaDataSet.PrizeItemType)binAdp.readInt8();
			pd.m_name			= readStr(binAdp);
			pd.m_description	= readStr(binAdp);
			ds.m_lineupItemList[i] = pd;
		}
		// ラインナップのアイテムデータ (項目と同じ順)
		if (prizeNum > 0 && binAdp.leftSize() > 0 && m_iGDS != null) {
			wrap.Vector items = new wrap.Vector();
			m_iGDS.m_syncItemManager.analyzeSyncItemDataStream(items, binAdp);
			for (int i = 0; i < prizeNum && i < items.size(); i++) {
				ds.m_lineupItemList[i].m_item = (ItemDataSet)items.elementAt(i);
			}
		}

		// 他のガシャのリストは前のデータセットから引き継ぐ
		ItemGachaDataSet prev = m_dataSets[ti];
		if (prev != null) {
			ds.m_otherGachaInfoList = prev.m_otherGachaInfoList;
		}
		m_dataSets[ti]	= ds;
		m_loadStates[ti] = LoadState.LOADED;
		if (m_debugLog) {
			belmelin.Utilwl3d.log(2, "ItemGachaManager: loaded type=" + (GachaType)ti + " gachaId=" + ds.m_gachaId + " lineup=" + prizeNum);
		}
	}

	private void recvListAnswer(BinaryAdapter binAdp) {
		// A non-OK result is ignored without changing any state.
		int result = binAdp.readInt32();
		if (result != (int)GachaPlayResult.OK) {
			return;
		}
		int num = binAdp.readInt16();
		ItemGachaDataSet.GachaListInfoData[] list = new ItemGachaDataSet.GachaListInfoData[num];
		for (int i = 0; i < num; i++) {
			ItemGachaDataSet.GachaListInfoData info = new ItemGachaDataSet.GachaListInfoData();
			info.m_gachaType		= (GachaType)binAdp.readInt8();
			info.m_gachaId			= readStr(binAdp);
			info.m_gachaName		= readStr(binAdp);
			info.m_publicTo			= readDate(binAdp);
			info.m_lImagePath		= readStr(binAdp);
			info.m_sImagePath		= readStr(binAdp);
			info.m_appImagePath		= readStr(binAdp);
			info.m_price			= binAdp.readInt32();
			info.m_canGachaBonus	= binAdp.readInt8() != 0;
			info.m_sliverStarNum	= binAdp.readInt32();
			info.m_canBonusExchange	= binAdp.readInt32();
			int ticketNum = binAdp.readInt16();
			info.m_generalTicketIdList = new int[ticketNum];
			for (int j = 0; j < ticketNum; j++) {
				info.m_generalTicketIdList[j] = binAdp.readInt32();
			}
			list[i] = info;
		}
		// The list is always stored on the DRESSUP data set, and an empty one is created if none
		// has loaded. recvInfoAnswer carries it over, so the list survives whichever answer
		// arrives first.
		int di = (int)GachaType.DRESSUP;
		if (m_dataSets[di] == null) {
			m_dataSets[di] = new ItemGachaDataSet();
		}
		m_dataSets[di].m_otherGachaInfoList = list;
	}

	private void recvPlayAnswer(BinaryAdapter binAdp) {
		int ti		= binAdp.readInt8();
		int result	= binAdp.readInt32();
		m_lastResultCodes[ti] = result;
		// The result code is stored first, but the state moves only while a play request is
		// pending, so a late or duplicate answer leaves it alone.
		if (m_playStates[ti] != PlayState.REQUESTING) {
			return;
		}
		if (result == (int)GachaPlayResult.OK) {
			m_playStates[ti] = PlayState.RESULT_WAITING;
		} else {
			m_playStates[ti] = isMaintenance(result) ? PlayState.MAINTENANCE : PlayState.ERROR;
		}
	}

	/// <summary>
	/// The message is parsed fully and clientItemGachaPlayResponseAnswer is sent even when the type
	/// has no data set. The results are stored only when a data set exists.
	/// </summary>
	private void recvPlayResponse(BinaryAdapter binAdp) {
		int ti = binAdp.readInt8();
		ItemGachaDataSet ds = m_dataSets[ti];
		ItemGachaDataSet.PlayResultData result = new ItemGachaDataSet.PlayResultData();
		result.m_userData = readUserData(binAdp, (ds != null) ? ds.m_gachaId : "");
		int num = binAdp.readInt16();
		result.m_getItemList = new ItemGachaDataSet.GetItemData[num];
		for (int i = 0; i < num; i++) {
			result.m_getItemList[i] = readGetItem(binAdp, ds);
		}
		if (m_sm != null) {
			m_sm.clientItemGachaPlayResponseAnswer();
		}
		if (ds == null) {
			return;
		}
		result.m_gachaId			= ds.m_gachaId;
		result.m_gachaName			= ds.m_gachaName;
		result.m_resultCode			= m_lastResultCodes[ti];
		// The star counts before this play are copied from the data set's user data before the
		// response's user data replaces it.
		result.m_prevSliverStarNum	= ds.m_userData.m_silverStarNum;
		result.m_prevGoldStarNum	= ds.m_userData.m_goldStarNum;
		ds.m_playResultData	= result;
		ds.m_userData		= result.m_userData;
		m_playStates[ti]	= PlayState.RESULT;
		requestBadgeInfo();
	}

	/// <summary>
	/// Mirrors recvPlayAnswer for the bonus state.
	/// </summary>
	private void recvBonusAnswer(BinaryAdapter binAdp) {
		int ti		= binAdp.readInt8();
		int result	= binAdp.readInt32();
		m_lastResultCodes[ti] = result;
		if (m_bonusStates[ti] != BonusState.REQUESTING) {
			return;
		}
		if (result == (int)GachaPlayResult.OK) {
			m_bonusStates[ti] = BonusState.RESULT_WAITING;
		} else {
			m_bonusStates[ti] = isMaintenance(result) ? BonusState.MAINTENANCE : BonusState.ERROR;
		}
	}

	/// <summary>
	/// Same flow as recvPlayResponse, but with a single item, no badge request and no previous star
	/// counts.
	/// </summary>
	private void recvBonusResponse(BinaryAdapter binAdp) {
		int ti = binAdp.readInt8();
		ItemGachaDataSet ds = m_dataSets[ti];
		ItemGachaDataSet.BonusGetItemResultData result = new ItemGachaDataSet.BonusGetItemResultData();
		result.m_userData	= readUserData(binAdp, (ds != null) ? ds.m_gachaId : "");
		result.m_getItem	= readGetItem(binAdp, ds);
		if (m_sm != null) {
			m_sm.clientItemGachaBonusGetItemResponseAnswer();
		}
		if (ds == null) {
			return;
		}
		result.m_gachaId	= ds.m_gachaId;
		result.m_gachaName	= ds.m_gachaName;
		result.m_resultCode	= m_lastResultCodes[ti];
		ds.m_bonusGetItemResultData	= result;
		ds.m_userData				= result.m_userData;
		m_bonusStates[ti]			= BonusState.RESULT;
	}

	private void recvBadgeInfo(BinaryAdapter binAdp) {
		if (m_iGDS == null) {
			return;
		}
		ItemGachaBadgeInfo badge = m_iGDS.m_gachaBadgeInfo;
		// The badge is cleared first and every field rewritten. m_loading goes back to false only
		// after the last list has been read.
		badge.clear();
		badge.m_freePlayGachaId			= binAdp.readString();
		badge.m_freePlayDateTo			= readDate(binAdp);
		badge.m_freeTicketNum			= binAdp.readInt32();
		badge.m_freeTicketExpire		= readDate(binAdp);
		badge.m_premiumFreeTicketNum	= binAdp.readInt32();
		badge.m_premiumFreeTicketExpire	= readDate(binAdp);
		badge.m_specialFreeTicketNum	= binAdp.readInt32();
		badge.m_specialFreeTicketExpire	= readDate(binAdp);
		badge.m_lotteryPlayCount		= binAdp.readInt32();
		badge.m_minimumNeedGachaPoint	= binAdp.readInt32();
		badge.m_rareLotteryPlayCount	= binAdp.readInt32();

		int ticketNum = binAdp.readInt16();
		badge.m_ticketInfoList = new ItemGachaBadgeInfo.TicketInfo[ticketNum];
		for (int i = 0; i < ticketNum; i++) {
			int ticketId = binAdp.readInt32();
			ItemGachaDataSet.IXSAVIOTicketType type = (ItemGachaDataSet.IXSAVIOTicketType)binAdp.readInt8();
			int num = binAdp.readInt32();
			// C# evaluates arguments left to right, so readDate runs after ticketNum, matching the
			// wire order.
			badge.m_ticketInfoList[i] = new ItemGachaBadgeInfo.TicketInfo(ticketId, type, num, readDate(binAdp));
		}
		int firstNum = binAdp.readInt16();
		badge.m_firstFreeInfoList = new ItemGachaBadgeInfo.FirstFreeInfo[firstNum];
		for (int i = 0; i < firstNum; i++) {
			GachaType type = (GachaType)binAdp.readInt8();
			string gachaId = readStr(binAdp);
			DateTime expire = readDate(binAdp);
			// The isNewest byte is read inside the constructor call, after expire, matching the
			// wire order.
			badge.m_firstFreeInfoList[i] = new ItemGachaBadgeInfo.FirstFreeInfo(type, gachaId, expire, binAdp.readInt8() != 0);
		}
		int halfNum = binAdp.readInt16();
		badge.m_secondHalfInfoList = new ItemGachaBadgeInfo.SecondHalfInfo[halfNum];
		for (int i = 0; i < halfNum; i++) {
			GachaType type = (GachaType)binAdp.readInt8();
			string gachaId = readStr(binAdp);
			DateTime expire = readDate(binAdp);
			badge.m_secondHalfInfoList[i] = new ItemGachaBadgeInfo.SecondHalfInfo(type, gachaId, expire, binAdp.readInt8() != 0);
		}
		badge.m_loading = false;
		if (m_iGDS.m_gameMenu != null) {
			m_iGDS.m_gameMenu.updateGachaBadge();
		}
	}

	private ItemGachaDataSet.UserData readUserData(BinaryAdapter binAdp, string gachaId) {
		ItemGachaDataSet.UserData user = new ItemGachaDataSet.UserData();
		// The gachaId comes from the caller and is not read from the stream.
		user.m_gachaId				= gachaId;
		user.m_freePlayStatus		= (ItemGachaDataSet.FreePlayStatus)binAdp.readInt8();
		user.m_freePlayExpireDate	= readDate(binAdp);
		user.m_canBonusExchange		= binAdp.readInt32();
		user.m_silverStarNum		= binAdp.readInt32();
		user.m_goldStarNum			= binAdp.readInt32();
		user.m_grandTotal			= binAdp.readInt32();
		int gotNum = binAdp.readInt16();
		user.m_gotItemGachaIdList = new string[gotNum];
		for (int i = 0; i < gotNum; i++) {
			user.m_gotItemGachaIdList[i] = readStr(binAdp);
		}
		int ticketNum = binAdp.readInt16();
		user.m_freeTicketList = new ItemGachaDataSet.FreeTicketData[ticketNum];
		for (int i = 0; i < ticketNum; i++) {
			ItemGachaDataSet.FreeTicketData ft = new ItemGachaDataSet.FreeTicketData();
			ft.m_type		= (ItemGachaDataSet.TicketType)binAdp.readInt8();
			ft.m_ticketNum	= binAdp.readInt32();
			// Ticket expiry stays a raw string here, unlike the other dates, which go through
			// readDate.
			ft.m_expireDate	= readStr(binAdp);
			user.m_freeTicketList[i] = ft;
		}
		return user;
	}

	private static ItemGachaDataSet.GetItemData readGetItem(BinaryAdapter binAdp, ItemGachaDataSet ds) {
		ItemGachaDataSet.GetItemData item = new ItemGachaDataSet.GetItemData();
		item.m_payItemId	= binAdp.readInt32();
		item.m_name			= readStr(binAdp);
		item.m_description	= readStr(binAdp);
		if (ds != null) {
			// Links the won item to its lineup entry by payItemId when the data set is known. When
			// no entry matches, m_gachaItemId is not assigned.
			item.m_prizeData = ds.findPrizeDataFromPayItemId(item.m_payItemId);
			if (item.m_prizeData != null) {
				item.m_gachaItemId = item.m_prizeData.m_gachaItemId;
			}
		}
		return item;
	}

	private static string readStr(BinaryAdapter binAdp) {
		wrap.String s = binAdp.readString();
		// A null string reads as empty, so callers never receive null.
		return (s != null) ? s.ToString() : "";
	}

	private static DateTime readDate(BinaryAdapter binAdp) {
		string s = readStr(binAdp);
		DateTime dt;
		// Parses only the exact format under the invariant culture. An empty or differently
		// formatted string yields DateTime.MinValue instead of throwing.
		if (DateTime.TryParseExact(s, "yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture,
				System.Globalization.DateTimeStyles.None, out dt)) {
			return dt;
		}
		return DateTime.MinValue;
	}

	//==========================================================================
	// テスト用

	//! 通信なしで画面を確かめるためのデータを全種類に入れて読み込み済みにする.
	public void makeDummyData() {
		// NONE is skipped. Each of the three types gets three prizes with payItemId ti*100+1 to
		// ti*100+3, so SPECIAL gets 201, 202 and 203, and the third prize is STAR_REL.
		GachaType[] types = { GachaType.DRESSUP, GachaType.SPECIAL, GachaType.LOTTERY };
		foreach (GachaType type in types) {
			int ti = (int)type;
			ItemGachaDataSet ds = new ItemGachaDataSet();
			ds.m_gachaId	= (type == GachaType.LOTTERY) ? "free_ticket_0" : ("" + ti);
			ds.m_gachaName	= "DUMMY " + type;
			ds.m_publicTo	= DateTime.Now.AddDays(7);
			ds.m_price		= 300;
			ds.m_enableStar	= (type != GachaType.LOTTERY);
			ds.m_lineupItemList = new ItemGachaDataSet.PrizeData[3];
			for (int i = 0; i < ds.m_lineupItemList.Length; i++) {
				ItemGachaDataSet.PrizeData pd = new ItemGachaDataSet.PrizeData();
				pd.m_payItemId		= ti * 100 + i + 1;
				pd.m_gachaItemId	= ds.m_gachaId + "_" + (i + 1);
				pd.m_type			= (i == 2) ? ItemGachaDataSet.PrizeItemType.STAR_REL : ItemGachaDataSet.PrizeItemType.NORMAL;
				pd.m_name			= "PRIZE " + (i + 1);
				ds.m_lineupItemList[i] = pd;
			}
			ds.m_userData.m_gachaId				= ds.m_gachaId;
			ds.m_userData.m_silverStarNum		= 3;
			ds.m_userData.m_gotItemGachaIdList	= new string[] { ds.m_lineupItemList[0].m_gachaItemId };
			ds.m_userData.m_freeTicketList		= new ItemGachaDataSet.FreeTicketData[0];
			ds.m_userData.m_grandTotal			= (type == GachaType.LOTTERY) ? 2 : 0;
			m_dataSets[ti]	= ds;
			// The state is set straight to LOADED without touching the play or bonus states or the
			// try-on lists.
			m_loadStates[ti] = LoadState.LOADED;
		}
	}
}
} // namespace
