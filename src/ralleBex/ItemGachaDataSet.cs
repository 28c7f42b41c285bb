/*
 * Models one item gacha on the client: its lineup, bulk pricing, banner paths, free-play windows,
 * the player's state for this gacha, the latest play and bonus-exchange results, and a cached list
 * of other gachas. Nested classes hold the parsed pieces. The outer class answers UI questions by
 * combining its own flags and date windows with the UserData it owns; for example, isFreePlay
 * checks the free-play flag against the current time and then defers to UserData.isFreePlay.
 * AppExtData entries must be analyzed before their model, face, hair, id-list or title getters
 * mean anything, because analyze fills those from the raw data and description text. Every expiry
 * string comes from the static getExpireDateText, which UserData and GachaListInfoData also call.
 */
namespace ralleBex {
using System;
using System.Collections.Generic;

//==============================================================================
/**
 * EKOアイテムガシャ情報のデータセット.
 */
public class ItemGachaDataSet {
	//==========================================================================
	/**
	 * ラインナップアイテムリスト用のアイテムデータ.
	 */
	[System.Serializable]
	public class PrizeData {
		public int					m_payItemId = 0;			//!< アイテムID
		public string				m_gachaItemId = "";			//!< ガシャアイテムID
		public ItemGachaDataSet.PrizeItemType	m_type = ItemGachaDataSet.PrizeItemType.UNKNOWN;	//!< アイテム種別
		public string				m_name = "";				//!< アイテム名
		public string				m_description = "";			//!< アイテム説明
		public string				m_appExtText = "";			//!< AppEXT
		public int					m_itemCount = 0;			//!< アイテム数量
		public int					m_sortOrder = 0;			//!< ソート順序
		/// <summary>
		/// Item data for this prize; while it is null, getItemSrcId returns 0 and getIconNo returns
		/// its fixed fallback number.
		/// </summary>
		public misaRex.ItemDataSet	m_item = null;				//!< アイテムデータセット
		public bool					m_existFlag = false;		//!< 取得済みフラグ
		public int					m_rareLevel = 0;			//!< レアレベル
		public int					m_transformPayItemId = 0;	//!< スター交換アイテムID
		public misaRex.ItemDataSet	m_transformItem = null;		//!< スター交換アイテムデータセット
		
		public PrizeData() {
		}
		
		//! アイテムデータのアイテムソースIDを取得.
		public int getItemSrcId() {
			// Without item data the source id is 0, and GetItemData.getItemSrcId passes that 0
			// through unchanged.
			if (m_item == null) {
				return 0;
			}
			return m_item.nItemSrcId;
		}
		
		//! アイテムデータのアイコンリソース番号を取得.
		public int getIconNo(misaRex.GameDataSet iGDS) {
			// If either argument is null, the result is the fixed fallback icon number 430000, the
			// same one GetItemData.getIconNo returns when it has no prize data. Otherwise the
			// number comes from the drawing utility and is cast to int.
			if (iGDS == null || m_item == null) {
				return 430000;
			}
			return (int)drawLib.DrawItemUtility.getItemIconNo(iGDS, m_item, false, true);
		}
    }
	
	//==========================================================================
	/**
	 * フリーチケットデータ.
	 */
	public class FreeTicketData {
		public TicketType		m_type = ItemGachaDataSet.TicketType.NONE;	//!< チケット種類
		public int				m_masterId = 0;								//!< 識別ID
		public int				m_ticketNum = 0;							//!< チケット数量
		/// <summary>
		/// Kept as raw text. The earliest-expiry scans parse it with DateTime.TryParse and skip any
		/// ticket whose text does not parse.
		/// </summary>
		public string			m_expireDate;								//!< チケット有効期限日時(yyyy/MM/dd HH:mm:ss)
    }
	
	//==========================================================================
	/**
	 * バルク購入用のデータ.
	 */
	public class BulkBuyData {
		public int				m_amount = 0;					//!< 購入数量
		/// <summary>
		/// getBulkPrice subtracts this from price times m_amount; for example, price 300, amount 11
		/// and discount 300 give 3000.
		/// </summary>
		public int				m_discountPrice = 0;			//!< 割引金額
    }

	//==========================================================================
	/**
	 * アプリ拡張用のデータ.
	 */
	public class AppExtData {
		public string			m_dataText = "";				//!< データテキスト
		public string			m_imagePath = "";				//!< 画像ファイルのパス
		public string			m_description = "";				//!< 説明テキスト

		/// <summary>
		/// Set at the end of analyze. While it is true, analyze(false) returns at once, so changes
		/// to m_dataText or m_description need analyze(true) to take effect.
		/// </summary>
		private bool			m_analyzed = false;				//!< データテキストの解析済みフラグ
		/// <summary>
		/// -1 means no model was given. It stays -1 until analyze sees an "s:" or "model:" token,
		/// so isModel is false and the outer class's model counts skip unanalyzed entries.
		/// </summary>
		private int				m_modelType = -1;				//!< モデルタイプ
		private int				m_faceNo = 0;					//!< 表情番号
		private int				m_hairType = 0;					//!< 髪型
		private int				m_hairColor = 0;				//!< 髪カラー
		/// <summary>
		/// Stays null rather than empty when no "i:" token parsed, so callers must check for null.
		/// </summary>
		private int[]			m_payItemIdList = null;			//!< 複数アイテム指定のアイテムID配列
		private int[]			m_transformPayItemIdList = null;//!< 複数アイテム指定のスター交換アイテムID配列
		private string			m_title = "";					//!< 説明のタイトル
		private string			m_desc2 = "";					//!< 説明の残り
		
		public AppExtData() {
		}
		
		//! モデル指定が有効かを返す.
		public bool isModel() {
			return (m_modelType >= 0);
		}
		
		//! モデルタイプを返す. 負の値=無効
		public int getModelType() {
			return m_modelType;
		}

		//! 表情番号を返す.
		public int getFaceNo() {
			return m_faceNo;
		}
		
		//! 髪型を返す.
		public int getHairType() {
			return m_hairType;
		}
		
		//! 髪カラーを返す.
		public int getHairColor() {
			return m_hairColor;
		}

		//! 複数アイテム指定のアイテムID配列を返す.
		public int[] getPayItemIdList() {
			return m_payItemIdList;
		}
		
		//! 複数アイテム指定のスター交換アイテムID配列を返す.
		public int[] getTransformPayItemIdList() {
			return m_transformPayItemIdList;
		}
		
		//! 説明のタイトルを返す.
		public string getTitle() {
			return m_title;
		}
		
		//! 説明の残りを返す.
		public string getDesc2() {
			return m_desc2;
		}
		
		//! テキストを解析.
		public void analyze(bool force) {
			if (!force && m_analyzed)  {
				return;
			}
			// Only the model type, the id lists and the description parts are reset here. Face,
			// hair type and hair colour keep their earlier values on a forced re-analysis unless a
			// token sets them again.
			m_modelType = -1;
			m_payItemIdList = null;
			m_transformPayItemIdList = null;
			m_title = "";
			m_desc2 = "";

			// 説明のタイトルと残りを抽出
			if (!String.IsNullOrEmpty(m_description)) {
				char[] delimitChars = {'\r', '\n'};
				// The first token becomes the title and the rest are joined with a newline; for
				// example, tokens [T, A, B] give title T and remaining text "A\nB". A single token
				// leaves m_desc2 empty.
				wrap.String[] descTokens = belmelin.Utilwl3d.splitString(new wrap.String(m_description), delimitChars, false);
				if (descTokens != null && descTokens.Length > 0) {
					m_title = descTokens[0].ToString();
					for (int di = 1; di < descTokens.Length; di++) {
						// The separator goes before every token after the second, so no leading or
						// trailing newline is added.
						if (di > 1) {
							m_desc2 += "\n";
						}
						m_desc2 += descTokens[di].ToString();
					}
				}
			}

			// 特殊アイテム指定データを抽出. 複数のデータは空白文字か改行で区切る.
			if (!String.IsNullOrEmpty(m_dataText)) {
				char[] delimitChars = {' ', '\t', '\r', '\n'};
				wrap.String[] tokens = belmelin.Utilwl3d.splitString(new wrap.String(m_dataText), delimitChars, true);
				if (tokens != null) {
					List<int> payItemIdList = new List<int>();
					List<int> transformPayItemIdList = new List<int>();
					// Tokens are matched by prefix in this order. Scalar settings take the last
					// valid token, so "s:1 model:2" ends with model type 2, while "i:" and "t:"
					// values accumulate in input order. Tokens with any other prefix are ignored.
					for (int ti = 0; ti < tokens.Length; ti++) {
						wrap.String tok = tokens[ti];
						// The value is everything after the two-character prefix, parsed as base
						// 10. A parse failure is logged at level 4 and the earlier value is kept.
						if (tok.startsWith("s:")) {       // モデルタイプ(短い書式). "s:" + モデルタイプ
							try {
								m_modelType = wrap.Integer.parseInt(tok.substring(2), 10);
							} catch (Exception e) {
								belmelin.Utilwl3d.log(4, "analyze[sex]: e=" + e.ToString() + " data=" + tok);
							}
						} else if (tok.startsWith("model:")) {    // モデルタイプ. "model:" + モデルタイプ
							try {
								m_modelType = wrap.Integer.parseInt(tok.substring(6), 10);
							} catch (Exception e) {
								belmelin.Utilwl3d.log(4, "analyze[model]: e=" + e.ToString() + " data=" + tok);
							}
						} else if (tok.startsWith("face:")) {     // 表情番号. "face:" + 番号
							try {
								m_faceNo = wrap.Integer.parseInt(tok.substring(5), 10);
							} catch (Exception e) {
								belmelin.Utilwl3d.log(4, "analyze[faceNo]: e=" + e.ToString() + " data=" + tok);
							}
						} else if (tok.startsWith("hair:")) {      // 髪型. "hair:100"
							try {
								m_hairType = wrap.Integer.parseInt(tok.substring(5), 10);
							} catch (Exception e) {
								belmelin.Utilwl3d.log(4, "analyze[hairType]: e=" + e.ToString() + " data=" + tok);
							}
						} else if (tok.startsWith("hairColor:")) { // 髪カラー. "hairColor:0"
							try {
								// substring(10) drops the ten characters of "hairColor:".
								m_hairColor = wrap.Integer.parseInt(tok.substring(10), 10);
							} catch (Exception e) {
								belmelin.Utilwl3d.log(4, "analyze[hairColor]: e=" + e.ToString() + " data=" + tok);
							}
						} else if (tok.startsWith("i:")) {        // アイテムID. "i:<payItemId>"
							try {
								// A token that fails to parse is logged with its index and
								// skipped, so the list can be shorter than the number of "i:"
								// tokens.
								int payItemId = wrap.Integer.parseInt(tok.substring(2), 10);
								payItemIdList.Add(payItemId);
							} catch (Exception e) {
								belmelin.Utilwl3d.log(4, "analyze[payItemId]: e=" + e.ToString() + " index=" + ti + " data=" + tok);
							}
						} else if (tok.startsWith("t:")) {        // スター交換アイテムID. "t:<payItemId>"
							try {
								int payItemId = wrap.Integer.parseInt(tok.substring(2), 10);
								transformPayItemIdList.Add(payItemId);
							} catch (Exception e) {
								belmelin.Utilwl3d.log(4, "analyze[transformPayItemId]: e=" + e.ToString() + " index=" + ti + " data=" + tok);
							}
						}
					}
					// Arrays are created only when at least one id parsed; otherwise the getters
					// return null.
					if (payItemIdList.Count > 0) {
						m_payItemIdList = payItemIdList.ToArray();
					}
					if (transformPayItemIdList.Count > 0) {
						m_transformPayItemIdList = transformPayItemIdList.ToArray();
					}
				}
			}
			
			// Set even when both texts are empty, so the defaults reset above count as analyzed.
			m_analyzed = true;
		}
	}

	//==========================================================================
	/**
	 * 表示する残り時間の表示書式タイプ.
	 */
	public enum DispExpireDateTimeType {
		/// <summary>
		/// getExpireDateText reads this value to decide whether the real hour and minute or the
		/// fixed " 23:59" text follow the date.
		/// </summary>
		DISP_NONE = 0,		// 時間を表示しない
		DISP_TIME = 1,		// 時間を常に表示
		DISP_AUTO = 2,		// 23:59の時間設定なら時間を表示しない
	}

	//==========================================================================
	/**
	 * ユーザー情報.
	 */
	public class UserData {
		public string			m_gachaId = "";							//!< ガシャID
		public System.DateTime	m_getDate;								//!< 取得日時
		public System.DateTime	m_cacheExpireDate;						//!< キャッシュ有効期限
		/// <summary>
		/// isFreePlay and isSecondHalfPlay read this status. The default NORMAL grants neither kind
		/// of free play.
		/// </summary>
		public FreePlayStatus	m_freePlayStatus = FreePlayStatus.NORMAL;	//!< 無料1回減算フラグ
		public System.DateTime	m_freePlayExpireDate;					//!< 無料1回有効期限
		public int				m_canBonusExchange = 0;					//!< ガシャベルトで入手したスター数
		public int				m_silverStarNum = 0;					//!< シルバースター所持数
		public int				m_goldStarNum = 0;						//!< ゴールドスター所持数
		/// <summary>
		/// isCollected searches this list and getCollectionNum counts it; null counts as nothing
		/// collected.
		/// </summary>
		public string[]			m_gotItemGachaIdList;					//!< コンプリートしたガシャIDリスト
		public PrizeData[]		m_starItemList;							//!< 所持しているスター交換可能の衣装リスト
		public FreeTicketData[]	m_freeTicketList;						//!< フリーチケット情報
		/// <summary>
		/// Any value above 0 makes isFreePlay true on its own, and getLotteryPlayCount caps this
		/// value at 10.
		/// </summary>
		public int				m_grandTotal = 0;						//!< 全種別のチケット合計数
		
		public UserData() {
		}
		
		//! 衣装を取得済みかを返す.
		public bool isCollected(string gachaItemId) {
			if (m_gotItemGachaIdList == null) {
				return false;
			}
			// Linear search that returns on the first id equal by string.Equals, which is
			// case-sensitive.
			for (int i = 0 ; i < m_gotItemGachaIdList.Length ; i++) {
				if (m_gotItemGachaIdList[i].Equals(gachaItemId)) {
					return true;
				}
			}
			return false;
		}
		
		//! 取得済み衣装数を返す.
		public int getCollectionNum() {
			if (m_gotItemGachaIdList == null) {
				return 0;
			}
			return m_gotItemGachaIdList.Length;
		}

		//! 1回無料抽選が可能か判定.
		public bool isFreePlay(bool canFreePlayFlag) {
			// A first-free status counts only when the caller's flag allows it. A positive ticket
			// total returns true regardless of the flag, so isFreePlay(false) is still true while
			// tickets are held.
			if (m_freePlayStatus == FreePlayStatus.FIRST_FREE && canFreePlayFlag) {
				return true;
			}
			if (m_grandTotal > 0) {
				return true;
			}
			return false;
		}

		//! 追加1回無料抽選が可能か判定.
		public bool isSecondHalfPlay(bool canSecondHalfFlag) {
			// Unlike isFreePlay, the ticket total plays no part here.
			if (m_freePlayStatus == FreePlayStatus.SECOND_HALF && canSecondHalfFlag) {
				return true;
			}
			return false;
		}

		//! 汎用フリーチケットを所持しているか判定.
		public bool isGeneralFreeTicket() {
			if (m_freeTicketList == null || m_freeTicketList.Length == 0) {
				return false;
			}
			foreach (FreeTicketData ft in m_freeTicketList) {
				if (ft.m_type == TicketType.GENERAL) {
					return true;
				}
			}
			return false;
		}
		
		//! 汎用フリーチケットの所持数を取得.
		public int getGeneralFreeTicketCount() {
			if (m_freeTicketList == null || m_freeTicketList.Length == 0) {
				return 0;
			}
			int gftTotal = 0;
			// Sums m_ticketNum over every GENERAL entry; for example, entries of 2 and 3 general
			// tickets plus 5 of another type give 5.
			foreach (FreeTicketData ft in m_freeTicketList) {
				if (ft.m_type == TicketType.GENERAL) {
					gftTotal += ft.m_ticketNum;
				}
			}
			return gftTotal;
		}

		//! 最も早く無効になるチケットの種類を返す.
		public TicketType getFastExpireTicketType() {
			if (m_freeTicketList == null || m_freeTicketList.Length == 0) {
				return TicketType.NONE;
			}
			TicketType fetType = TicketType.NONE;
			System.DateTime fetDateTime = System.DateTime.MinValue;
			foreach (FreeTicketData ft in m_freeTicketList) {
				System.DateTime dt;
				// Tickets whose expiry text does not parse are ignored. The strict < keeps the
				// first of tied earliest entries, and if none parse the result stays NONE.
				if (System.DateTime.TryParse(ft.m_expireDate, out dt)) {
					if (fetType == TicketType.NONE || dt < fetDateTime) {
						fetType = ft.m_type;
						fetDateTime = dt;
					}
				}
			}
			return fetType;
		}

		//! 最も早く無効になるチケットの日時を返す.
		public string getFastExpireTicketDate() {
			if (m_freeTicketList == null || m_freeTicketList.Length == 0) {
				return "";
			}
			string fetDate = "";
			System.DateTime fetDateTime = System.DateTime.MinValue;
			foreach (FreeTicketData ft in m_freeTicketList) {
				System.DateTime dt;
				if (System.DateTime.TryParse(ft.m_expireDate, out dt)) {
					// The empty-string check takes the first parsable ticket; later tickets
					// replace it only when strictly earlier.
					if (String.IsNullOrEmpty(fetDate) || dt < fetDateTime) {
						fetDate = ft.m_expireDate;
						fetDateTime = dt;
					}
				}
			}
			// An empty result means no ticket had a parsable date.
			if (String.IsNullOrEmpty(fetDate)) {
				return fetDate;
			}
			// A parsed value equal to DateTime.MinValue is returned as raw text. Any other value
			// is formatted with the year under DISP_NONE, which appends " 23:59".
			if (fetDateTime != System.DateTime.MinValue) {
				return ItemGachaDataSet.getExpireDateText(fetDateTime, true, DispExpireDateTimeType.DISP_NONE);
			} else {
				return fetDate;
			}
		}
	}

	//==========================================================================
	/**
	 * 取得アイテムデータ.
	 */
	public class GetItemData {
		public int				m_payItemId = 0;				//!< アイテムID
		public string			m_gachaItemId = "";				//!< ガシャアイテムID
		public string			m_name = "";					//!< アイテム名
		public string			m_description = "";				//!< アイテム説明
		public string			m_appExtText = "";				//!< AppEXT
		public int				m_itemCount = 0;				//!< 数量
		public bool				m_isNewItem = false;			//!< 新規取得アイテムかのフラグ
		/// <summary>
		/// Null unless the item came from the lineup; the getters below then fall back to 0,
		/// UNKNOWN or the fixed icon number.
		/// </summary>
		public PrizeData		m_prizeData = null;				//!< アイテム情報. ラインナップ取得の場合のみ取得可能

		public GetItemData() {
		}

		//! アイテムIDを返す.
		public int getPayItemId() {
			return m_payItemId;
		}
		
		//! アイテムソースIDを返す.
		public int getItemSrcId() {
			if (m_prizeData == null) {
				return 0;
			}
			return m_prizeData.getItemSrcId();
		}
		
		//! レアレベルを返す.
		public int getRareLevel() {
			if (m_prizeData == null) {
				return 0;
			}
			return m_prizeData.m_rareLevel;
		}
		
		//! アイテム種別を返す.
		public PrizeItemType getItemType() {
			if (m_prizeData == null) {
				return PrizeItemType.UNKNOWN;
			}
			return m_prizeData.m_type;
		}

		//! アイテムのアイコンリソース番号を返す.
		public int getIconNo(misaRex.GameDataSet iGDS) {
			if (m_prizeData == null) {
				return 430000;
			}
			return m_prizeData.getIconNo(iGDS);
		}
    }

	//==========================================================================
	/**
	 * プレイ結果のデータ.
	 */
	public class PlayResultData {
		public string			m_gachaId = "";					//!< ガシャID
		public string			m_gachaName = "";				//!< ガシャ名
		public int				m_resultCode = 0;				//!< ガシャ結果コード
		public string			m_resultMessage = "";			//!< ガシャ結果メッセージ
		public int				m_point = 0;					//!< 使用したガシャポイント
		public System.DateTime	m_getDate;						//!< 取得日時
		public System.DateTime	m_publicFrom;					//!< ガシャ開始日時
		public System.DateTime	m_publicTo;						//!< ガシャ終了日時
		public bool				m_isComplete = false;			//!< リストのコンプリートフラグ
		public bool				m_isNewItem = false;			//!< 新規取得アイテムかのフラグ
		public int				m_rareLevel = 0;				//!< 取得したなかで一番高いレアレベル
		public GetItemData[]	m_getItemList;					//!< 取得アイテムリスト
		public UserData			m_userData;						//!< ガシャユーザー情報
		public string			m_giftText = "";				//!< デコメ本文
		
		public PlayResultData() {
		}
		
		//! 新規取得したシルバースター数を返す.
		public int getNewSilverStarNum() {
			// Relies on m_prevSliverStarNum holding the count from before the play. If it is left
			// at its default 0, the result is the whole current count.
			return m_userData.m_silverStarNum - m_prevSliverStarNum;
		}

		//! 新規取得したゴールドスター数を返す.
		public int getNewGoldStarNum() {
			return m_userData.m_goldStarNum - m_prevGoldStarNum;
		}
		
		//! ゴールドスターを新規取得したか、シルバースターが10個に達したかを返す.
		public bool isCompleteStar() {
			// A gold gain alone is enough. Otherwise silver must reach 10 during this play: 8
			// before and 10 after gives true, but 10 before and 12 after gives false.
			if (getNewGoldStarNum() > 0) {
				return true;
			}
			return (m_userData.m_silverStarNum >= 10 && m_prevSliverStarNum < 10);
		}

		/// <summary>
		/// Snapshots that getNewSilverStarNum, getNewGoldStarNum and isCompleteStar subtract from,
		/// or compare with, the current counts in m_userData.
		/// </summary>
		public int		m_prevSliverStarNum = 0;		//!< プレイ前に所有していたシルバースター数
		public int		m_prevGoldStarNum = 0;			//!< プレイ前に所有していたゴールドスター数
	}
	
	//==========================================================================
	/**
	 * ボーナス交換結果のデータ.
	 */
	public class BonusGetItemResultData {
		public string			m_gachaId = "";					//!< ガシャID
		public string			m_gachaName = "";				//!< ガシャ名
		public int				m_resultCode = 0;				//!< ガシャ結果コード
		public string			m_resultMessage = "";			//!< ガシャ結果メッセージ
		public System.DateTime	m_getDate;						//!< 取得日時
		public System.DateTime	m_publicFrom;					//!< ガシャ開始日時
		public System.DateTime	m_publicTo;						//!< ガシャ終了日時
		public GetItemData		m_getItem;						//!< ボーナス交換で取得したアイテム
		public UserData			m_userData;						//!< ガシャユーザー情報
		
		public BonusGetItemResultData() {
		}
	}

	//==========================================================================
	/**
	 * ガシャリスト情報.
	 */
	public class GachaListInfoData {
		public ItemGachaManager.GachaType	m_gachaType = ItemGachaManager.GachaType.NONE;	//!< ガシャの種類
		public string			m_gachaId = "";					//!< ガシャID
		public string			m_gachaName = "";				//!< ガシャ名
		public string			m_gachaDescription = "";		//!< ガシャ説明テキスト
		public string			m_gachaAppExtText = "";			//!< AppEXT
		public System.DateTime	m_publicFrom;					//!< ガシャ開始日時
		public System.DateTime	m_publicTo;						//!< ガシャ終了日時
		public string			m_lImagePath = "";				//!< ラージバナー画像のパス
		public string			m_mImagePath = "";				//!< ミディアムバナー画像のパス
		public string			m_sImagePath = "";				//!< スモールバナー画像のパス
		public string			m_aImagePath = "";				//!< アプリ追加バナー画像のパス
		public string			m_appImagePath = "";			//!< アプリバナー画像のパス
		public string			m_siteDetailPageUrl = "";		//!< サイト詳細URL
		public int				m_price = 0;					//!< ガシャ価格
		public bool				m_canGachaBonus = false;		//!< ガシャボーナスを交換可
		public int				m_sliverStarNum = 0;			//!< ガシャボーナス交換に必要なシルバースター数
		public int				m_canBonusExchange = 0;			//!< ガシャベルトで入手したスター数
		public int				m_ticketRatePoint = 0;			//!< 使用可能チケット率ガシャポイント
		/// <summary>
		/// Starts as an empty array, not null.
		/// </summary>
		public int[]			m_generalTicketIdList = new int[0];	//!< フリーチケットマスタID配列
		
		public GachaListInfoData() {
		}
		
		//! 表示の小さい方の画像パスを返す.
		public string getSmallImagePath() {
			// Falls back to the large banner path when the small one is empty, so an empty small
			// path and a large path "L" give "L".
			if (m_sImagePath.Length > 0) {
				return m_sImagePath;
			} else {
				return m_lImagePath;
			}
		}
		
		//! 公開終了日時の表示テキスト.
		public string getExpireDateText() {
			// Shows month and day without the year. The DISP_AUTO rule decides whether the real
			// end time or the fixed 23:59 text follows.
			return ItemGachaDataSet.getExpireDateText(m_publicTo, false, DispExpireDateTimeType.DISP_AUTO);
		}
	}
	
	//==========================================================================
	/**
	 * チケット種類.
	 */
	public enum TicketType {
		NONE		= 0,	// フリーチケット指定なし
		MYCHARA		= 1,	// 1:マイキャラ契約者フリーチケット
		JANNAVI		= 2,	// 2:ジャンナビ契約者フリーチケット
		IXSAVIO			= 3,	// 3:EKO会員限定フリーチケット
		GENERAL		= 6,	// 6:汎用フリーチケット
	}
	
	//==========================================================================
	/**
	 * EKOチケット種類.
	 */
	public enum IXSAVIOTicketType {
		NONE		= 0,	// 指定無し
		ALL			= 1,	// 1:全チケット対象
		PREMIUM		= 2,	// 2:プレミアムチケット対象
		SPECIAL		= 3,	// 3:スペシャルチケット対象
		NORMAL		= 4,	// 4:ノーマルチケット対象
	}

	//==========================================================================
	/**
	 * 無料プレイのステータス.
	 */
	public enum FreePlayStatus {
		/// <summary>
		/// Compared in UserData.isFreePlay and isSecondHalfPlay, and in the outer class's
		/// isFirstFreePlay and isSecondHalfPlay.
		/// </summary>
		FIRST_FREE		= 0,	// 初回無料1回
		SECOND_HALF		= 1,	// 前半無料1回
		NORMAL			= 2,	// 無料回数なし
	}
	
	//==========================================================================
	/**
	 * プライズアイテムの種類.
	 */
	public enum PrizeItemType {
		UNKNOWN		= 0,	//!< 不明
		/// <summary>
		/// NORMAL and STAR_REL are the only two types getCollectionMax counts toward completion.
		/// </summary>
		NORMAL		= 1,	//!< 通常
		COMPLETE	= 2,	//!< コンプリート賞
		GIFT		= 3,	//!< おくり符
		STAR_PROV	= 4,	//!< ごほうびスター
		STAR_REL	= 5,	//!< スター
	}

	public string			m_gachaId = "";							//!< ガシャID
	public string			m_gachaName = "";						//!< ガシャ名
	public string			m_giftText = "";						//!< ガチャおくり符・デコメテキスト
	public string			m_gachaDescription = "";				//!< ガシャ説明
	public string			m_gachaAppExtText = "";					//!< ガシャAppEXT(カンマ区切りで複数指定可)
	public System.DateTime	m_getDate;								//!< 取得日時
	public System.DateTime	m_publicFrom;							//!< 公開開始日時
	public System.DateTime	m_publicTo;								//!< 公開終了日時
	public System.DateTime	m_cacheExpireDate;						//!< キャッシュ有効期限
	public string			m_lImagePath = "";						//!< ラージバナー画像のパス
	public string			m_mImagePath = "";						//!< ミディアムバナー画像のパス
	public string			m_sImagePath = "";						//!< スモールバナー画像のパス
	public string			m_aImagePath = "";						//!< アプリ追加バナー画像のパス
	public string			m_appImagePath = "";					//!< アプリバナー画像のパス
	public string			m_siteDetailPageUrl = "";				//!< サイト詳細URL
	/// <summary>
	/// Searched linearly by both find methods and counted by getCollectionMax; null means there is
	/// no lineup.
	/// </summary>
	public PrizeData[]		m_lineupItemList;						//!< ラインナップのアイテムリスト
	public int				m_price = 0;							//!< ガシャ価格
	/// <summary>
	/// getBulkCount and getBulkPrice use only the first entry with a positive amount.
	/// </summary>
	public BulkBuyData[]	m_bulkBuyDataList;						//!< バルク購入データ
	/// <summary>
	/// Entries answer model queries only after their analyze has run.
	/// </summary>
	public AppExtData[]		m_appExtDataList;						//!< アプリ拡張データリスト
	/// <summary>
	/// Created together with the data set, so the null checks below fail only if this field is
	/// later set to null.
	/// </summary>
	public UserData			m_userData = new UserData();			//!< ユーザー情報
	public bool				m_canFreePlayFlag = false;				//!< 無料1回フラグ
	public bool				m_canSecondHalfFlag = false;			//!< 前半1回無料フラグ
	/// <summary>
	/// The methods here compare only the end dates with the current time; the start dates are not
	/// read by them.
	/// </summary>
	public System.DateTime	m_canFreePlayDateFrom;					//!< 無料開始日時
	public System.DateTime	m_canFreePlayDateTo;					//!< 無料終了日時
	public System.DateTime	m_canSecondHalfDateFrom;				//!< 前半無料開始日時
	public System.DateTime	m_canSecondHalfDateTo;					//!< 前半無料終了日時
	public int				m_ticketRatePoint = 0;					//!< 使用可能チケット率ガシャポイント
	public bool				m_enableStar = false;					//!< ガシャベルト表示
	
	public PlayResultData	m_playResultData;						//!< プレイ結果のデータ
	public BonusGetItemResultData	m_bonusGetItemResultData;		//!< ボーナス交換結果のデータ

	/// <summary>
	/// getGachaListInfoData looks entries up here, getRandomGachaInfo picks from it, and the banner
	/// path getters use it for other gachas' ids.
	/// </summary>
	public GachaListInfoData[]	m_otherGachaInfoList;				//!< ガシャリスト. (ポイント抽選の交換品取得用)
	public System.DateTime		m_otherGachaInfoCacheExpireDate;	//!< ガシャリストの有効期限
	
	public ItemGachaDataSet() {
	}
	
	//! アイテム情報取得用の出現リストデータを取得.
	public PrizeData findPrizeDataFromPayItemId(int payItemId) {
		if (m_lineupItemList == null) {
			return null;
		}
		// Returns the first lineup entry whose pay item id matches, or null when none does.
		for (int i = 0 ; i < m_lineupItemList.Length ; i++) {
			if (m_lineupItemList[i].m_payItemId == payItemId) {
				return m_lineupItemList[i];
			}
		}
		return null;
	}

	//! スター交換アイテムのアイテム情報を取得用の出現リストデータを取得.
	public PrizeData findPrizeDataFromTransformPayItemId(int payItemId) {
		if (m_lineupItemList == null) {
			return null;
		}
		for (int i = 0 ; i < m_lineupItemList.Length ; i++) {
			// Same search keyed on the star-exchange id, so an id of 0 matches the first entry
			// whose m_transformPayItemId was left at its default.
			if (m_lineupItemList[i].m_transformPayItemId == payItemId) {
				return m_lineupItemList[i];
			}
		}
		return null;
	}

	//! 自分OPモデルの数を取得.
	public int getAppExtModelDataCount() {
		if (m_appExtDataList == null) {
			return 0;
		}
		int num = 0;
		// Counts entries whose model type is non-negative; unanalyzed entries still hold -1 and
		// are not counted.
		for (int i = 0 ; i < m_appExtDataList.Length ; i++) {
			if (m_appExtDataList[i].getModelType() >= 0) {
				num++;
			}
		}
		return num;
	}
	
	//! 自分OPモデル用アプリ拡張データを取得.
	public AppExtData getAppExtModelData(int index) {
		if (m_appExtDataList == null) {
			return null;
		}
		int j = 0;
		// index counts only model entries. With models at array positions 1 and 3, index 0 returns
		// position 1 and index 1 returns position 3; an index past the last model gives null.
		for (int i = 0 ; i < m_appExtDataList.Length ; i++) {
			if (m_appExtDataList[i].getModelType() >= 0) {
				if (j == index) {
					return m_appExtDataList[i];
				}
				j++;
			}
		}
		return null;
	}
	
	//! スター機能が有効かを返す.
	public bool isEnableStar() {
		return m_enableStar;
	}
	
	//! 1回無料可能か
	public bool isFreePlay() {
		if (m_userData == null) {
			return false;
		}
		// The free-play flag is dropped once the local current time passes m_canFreePlayDateTo;
		// the start date is not checked.
		bool enabled = m_canFreePlayFlag;
		if (enabled) {
			if (System.DateTime.Now > m_canFreePlayDateTo) {
				enabled = false;	// 期間外
			}
		}
		// The user data still returns true when it holds any tickets, whatever the flag is.
		return m_userData.isFreePlay(enabled);
	}

	//! 初回無料1回か
	public bool isFirstFreePlay() {
		if (m_userData == null) {
			return false;
		}
		// Unlike isFreePlay, tickets do not count here: the flag, the date and the FIRST_FREE
		// status must all hold.
		if (!m_canFreePlayFlag) {
			return false;
		}
		if (System.DateTime.Now > m_canFreePlayDateTo) {
			return false;	// 指定日数を超えてしまった
		}
		return m_userData.m_freePlayStatus == FreePlayStatus.FIRST_FREE;
	}
	
	//! 追加1回無料可能か
	public bool isSecondHalfPlay() {
		if (m_userData == null) {
			return false;
		}
		// Same pattern with the second-half flag and end date, requiring SECOND_HALF status.
		if (!m_canSecondHalfFlag) {
			return false;
		}
		if (System.DateTime.Now > m_canSecondHalfDateTo) {
			return false;	// 指定日数を超えてしまった
		}
		return (m_userData.m_freePlayStatus == FreePlayStatus.SECOND_HALF);
	}

	// 汎用フリーチケット
	public bool isGeneralFreeTicket() {
		if (m_userData == null) {
			return false;
		}
		return m_userData.isGeneralFreeTicket();
	}
	
	//! バルクプレイモードが利用可能か判定.
	public bool isEnablePlayModeBulk() {
		// Any gacha id containing "free_ticket_" turns bulk play off; isRareLottery matches one
		// such id exactly.
		if (m_gachaId.Contains("free_ticket_")) {
			return false;
		}
		return true;
	}

	//! バルク数を取得する.
	public int getBulkCount() {
		// Uses the default of 10 when the list is null or has no positive amount. Otherwise it
		// takes the first positive amount, so amounts [0, 11] give 11.
		int bulkCount = 10;
		if (m_bulkBuyDataList != null) {
			for (int i = 0 ; i < m_bulkBuyDataList.Length ; i++) {
				if (m_bulkBuyDataList[i].m_amount > 0) {
					bulkCount = m_bulkBuyDataList[i].m_amount;	// 最初に見つかった数量
					break;
				}
			}
		}
		return bulkCount;
	}
	
	//! バルク購入の実際の価格を取得.
	public int getBulkPrice() {
		// Starts as the undiscounted price for the default count, then the first positive-amount
		// entry replaces it with price times amount minus discount. Price 300 with amount 11 and
		// discount 300 gives 3000; with no such entry, 300 × 10 also gives 3000.
		int bulkPrice = m_price * getBulkCount();
		if (m_bulkBuyDataList != null) {
			for (int i = 0 ; i < m_bulkBuyDataList.Length ; i++) {
				if (m_bulkBuyDataList[i].m_amount > 0) {
					bulkPrice = (m_price * m_bulkBuyDataList[i].m_amount) - m_bulkBuyDataList[i].m_discountPrice;
					break;	// 最初に見つかった数量
				}
			}
		}
		return bulkPrice;
	}

	//! バルク10種プレイ用のガシャかを判定.
	public bool isBulk10Mode() {
		// True only when the price is exactly 100.
		return (m_price == 100);
	}
	
	//! 使用可能チケット率ガシャポイントの使用可能かを返す.
	public bool isEnableGachaPoint() {
		return (m_ticketRatePoint > 0);
	}

	//! 使用可能チケット率ガシャポイント消費数を返す.
	public int getGachaPointPrice() {
		return m_ticketRatePoint;
	}
	
	//! レアガシャ, ラッキーガシャのプレイ可能回数を取得. 最大10回
	public int getLotteryPlayCount() {
		if (m_userData == null) {
			return 0;
		}
		// Caps the total at 10, so 14 tickets allow 10 plays and 3 tickets allow 3.
		// getLotteryPlayCountMax returns the uncapped total.
		int num = m_userData.m_grandTotal;
		if (num > 10) {
			num = 10;
		}
		return num;
	}

	//! レアガシャ, ラッキーガシャの全チケット所持数を取得.
	public int getLotteryPlayCountMax() {
		if (m_userData == null) {
			return 0;
		}
		int num = m_userData.m_grandTotal;
		return num;
	}
	
	//! レアガシャかを返す.
	public bool isRareLottery() {
		return m_gachaId.Equals("free_ticket_1");
	}
	
	//! 指定IDのガシャインフォを返す.
	public GachaListInfoData getGachaListInfoData(string gachaId) {
		if (m_otherGachaInfoList == null) {
			return null;
		}
		for (int i = 0 ; i < m_otherGachaInfoList.Length ; i++) {
			// The first entry with an equal id wins.
			if (m_otherGachaInfoList[i].m_gachaId.Equals(gachaId)) {
				return m_otherGachaInfoList[i];
			}
		}
		return null;
	}
	
	//! ランダムでガシャ情報を取得. 100円以下のガシャを除く
	public GachaListInfoData getRandomGachaInfo() {
		if (m_otherGachaInfoList == null || m_otherGachaInfoList.Length == 0) {
			return null;
		}
		// The current time in milliseconds is the only source of randomness, so calls within the
		// same millisecond pick the same entry.
		long millisec = wrap.JavaSystem.currentTimeMillisStatic();
		// 100円ガシャは除外
		List<GachaListInfoData> list = new List<GachaListInfoData>();
		for (int i = 0 ; i < m_otherGachaInfoList.Length ; i++) {
			GachaListInfoData spdata = m_otherGachaInfoList[i];
			if (spdata == null) continue;
			// Null entries and entries priced 100 or less are left out of the candidate list.
			if ((spdata.m_price <= 100)) continue;
			list.Add(spdata);
		}
		if (list.Count == 0) {
			// 100円ガシャしか存在しない. なんでもいいので返す
			int index = (int)(millisec % m_otherGachaInfoList.Length);
			return m_otherGachaInfoList[index];
		}
		// For example, 5 candidates and a time ending in 7 give index 7 % 5 = 2.
		int indexInList = (int)(millisec % list.Count);
		return list[indexInList];
	}
	
	//! メインバナー画像のパスを取得する.
	public string getMainBannerImagePath(string gachaId) {
		string imagePath = "";
		// An empty id means this gacha's own banner. Otherwise the matching entry from
		// m_otherGachaInfoList is used, and an unknown id leaves the result empty.
		if (gachaId.Length == 0) {
			if (m_appImagePath.Length > 0) {
				// The app banner is chosen only when it is set and either screen side exceeds 1024
				// pixels; otherwise the large banner is returned.
				if (UnityEngine.Screen.width > 1024 || UnityEngine.Screen.height > 1024) {
					imagePath = m_appImagePath;
					belmelin.Utilwl3d.log(2, "MainBanner: use appImagePath=" + imagePath);
				} else {
					imagePath = m_lImagePath;
					belmelin.Utilwl3d.log(2, "MainBanner: use lImagePath=" + imagePath);
				}
			} else {
				imagePath = m_lImagePath;
				belmelin.Utilwl3d.log(2, "MainBanner: use lImagePath=" + imagePath);
			}
		} else {
			GachaListInfoData spData = getGachaListInfoData(gachaId);
			if (spData != null) {
				if (spData.m_appImagePath.Length > 0) {
					if (UnityEngine.Screen.width > 1024 || UnityEngine.Screen.height > 1024) {
						imagePath = spData.m_appImagePath;
						belmelin.Utilwl3d.log(2, "MainBanner: use appImagePath=" + imagePath);
					} else {
						imagePath = spData.m_lImagePath;
						belmelin.Utilwl3d.log(2, "MainBanner: use lImagePath=" + imagePath);
					}
				} else {
					imagePath = spData.m_lImagePath;
					belmelin.Utilwl3d.log(2, "MainBanner: use lImagePath=" + imagePath);
				}
			}
		}
		return imagePath;
	}

	//! サブバナー画像のパスを取得する.
	public string getSmallBannerImagePath(string gachaId) {
		string imagePath = "";
		// For this gacha the small path is returned as it is, with no large-banner fallback. Other
		// gachas go through getSmallImagePath, which has that fallback.
		if (gachaId.Length == 0) {
			imagePath = m_sImagePath;
		} else {
			GachaListInfoData spData = getGachaListInfoData(gachaId);
			if (spData != null) {
				imagePath = spData.getSmallImagePath();
			}
		}
		belmelin.Utilwl3d.log(2, "SmallBanner: use sImagePath=" + imagePath);
		return imagePath;
	}

	//! 公開終了日時の表示テキストを返す. ガシャ全体用
	public static string getExpireDateText(System.DateTime publicTo, bool dispYear, DispExpireDateTimeType dispTimeType) {
		// DateTime.ToLocalTime treats an Unspecified value as UTC and leaves a Local one
		// unchanged, so the kind of publicTo decides whether the time shifts.
		System.DateTime publicToLocal = publicTo.ToLocalTime();
		System.DateTime yearLaterTime = System.DateTime.Now.AddYears(1).ToLocalTime();
		// An end time a year or more ahead is treated as open-ended and shown as empty text.
		if (publicToLocal >= yearLaterTime) {
			// 現在日時の1年後以降 -> 表示なし
			return "";
		}
		string text;	// yyyy/mm/dd
		// Month, day and hour are not zero-padded; only the minutes are, through D2, as in 9:05.
		if (dispYear) {
			text = String.Format("{0}/{1}/{2}", publicToLocal.Year, publicToLocal.Month, publicToLocal.Day);
		} else {
			text = String.Format("{0}/{1}", publicToLocal.Month, publicToLocal.Day);
		}

		// DISP_TIME always shows the real time, DISP_NONE never does, and DISP_AUTO shows it
		// unless the end is exactly 23:59.
		bool dispTime = (dispTimeType == DispExpireDateTimeType.DISP_TIME);
		if (dispTimeType == DispExpireDateTimeType.DISP_AUTO) {
			// 23:59の時間設定は時間を表示しない
			dispTime = (publicToLocal.Hour != 23 || publicToLocal.Minute != 59);
		}
		
		// A time always follows the date. With DISP_AUTO and no year, a 23:59 end gives "M/D
		// 23:59" from the fixed text and an 18:05 end gives "M/D 18:05"; DISP_NONE always gives
		// the fixed 23:59.
		if (dispTime) {
			// hh:mm
			text += String.Format(" {0}:{1:D2}", publicToLocal.Hour, publicToLocal.Minute);
		} else {
			// :59
			text += " 23:59";
		}
		return text;
	}
	
	//! 公開終了日時の表示テキストを返す. ガシャ全体用
	public string getExpireDateText(bool dispYear, DispExpireDateTimeType dispTimeType) {
		return getExpireDateText(m_publicTo, dispYear, dispTimeType);
	}

	//! 公開終了日時の表示テキストを返す. ガシャ全体用
	public string getExpireDateText() {
		return getExpireDateText(m_publicTo, false, DispExpireDateTimeType.DISP_AUTO);
	}

	//! 1回無料の公開終了日時の表示テキストを返す.
	public string getFreePlayExpireDateText() {
		if (m_userData == null) {
			return "";
		}
		// Uses the user's own free-play expiry, with the year and the real time.
		return getExpireDateText(m_userData.m_freePlayExpireDate, true, DispExpireDateTimeType.DISP_TIME);
	}
	
	//! 前半1回無料の公開終了日時の表示テキストを返す.
	public string getSecondHalfExpireDateText() {
		if (m_userData == null) {
			return "";
		}
		// Unlike the free-play text, this reads the gacha-level second-half end date, not a user
		// field.
		return getExpireDateText(m_canSecondHalfDateTo, true, DispExpireDateTimeType.DISP_TIME);
	}

	//! 1回無料チケットのチケットのうち、最も早く有効期限が切れる物を返す.
	public string getFreeTicketFastExpireDateText(bool useGeneralFreeTicket) {
		if (m_userData == null) {
			return "";
		}
		if (m_userData.m_freeTicketList == null || m_userData.m_freeTicketList.Length == 0) {
			return "";
		}
		
		// The two branches differ only in the GENERAL type filter. Each picks the earliest
		// parsable expiry and keeps the first one on ties.
		if (useGeneralFreeTicket) {
			// 1. 汎用フリーチケットのみの日付から選抜
			string fetDate = "";
			System.DateTime fetDateTime = System.DateTime.MinValue;
			for (int ti = 0; ti < m_userData.m_freeTicketList.Length; ti++) {
				var ft = m_userData.m_freeTicketList[ti];
				System.DateTime dt;
				if (m_userData.m_freeTicketList[ti].m_type == TicketType.GENERAL && System.DateTime.TryParse(ft.m_expireDate, out dt)) {
					if (String.IsNullOrEmpty(fetDate) || dt < fetDateTime) {
						fetDate = m_userData.m_freeTicketList[ti].m_expireDate;
						fetDateTime = dt;
					}
				}
			}
			if (String.IsNullOrEmpty(fetDate)) {
				return fetDate;
			}
			// A parsed MinValue falls back to the raw text. Otherwise the date is formatted with
			// the year and the fixed DISP_NONE suffix " 23:59".
			if (fetDateTime != System.DateTime.MinValue) {
				return getExpireDateText(fetDateTime, true, DispExpireDateTimeType.DISP_NONE);
			} else {
				return fetDate;
			}
		} else {
			// 2. すべてのフリーチケットの日付から選抜
			string fetDate = "";
			System.DateTime fetDateTime = System.DateTime.MinValue;
			for (int ti = 0; ti < m_userData.m_freeTicketList.Length; ti++) {
				var ft = m_userData.m_freeTicketList[ti];
				System.DateTime dt;
				if (System.DateTime.TryParse(ft.m_expireDate, out dt)) {
					if (String.IsNullOrEmpty(fetDate) || dt < fetDateTime) {
						fetDate = m_userData.m_freeTicketList[ti].m_expireDate;
						fetDateTime = dt;
					}
				}
			}
			if (String.IsNullOrEmpty(fetDate)) {
				return fetDate;
			}
			if (fetDateTime != System.DateTime.MinValue) {
				return getExpireDateText(fetDateTime, true, DispExpireDateTimeType.DISP_NONE);
			} else {
				return fetDate;
			}
		}
    }

	//! コンプリート数を返す.
	public int getCollectionMax() {
		if (m_lineupItemList == null) {
			return 0;
		}
		int num = 0;
		// Counts only NORMAL and STAR_REL entries, so COMPLETE, GIFT and STAR_PROV prizes do not
		// raise the total.
		for (int i = 0 ; i < m_lineupItemList.Length ; i++) {
			if (m_lineupItemList[i].m_type == PrizeItemType.NORMAL) {
				num++;
			} else if (m_lineupItemList[i].m_type == PrizeItemType.STAR_REL) {
				num++;
			}
		}
		return num;
	}

	//! シミュレート可能な衣装数を返す.
	public int CountPreviewModelData() {
		if (m_appExtDataList == null) {
			return 0;
		}
		int ret = 0;
		for (int i = 0; i < m_appExtDataList.Length; i++) {
			// Null entries are skipped here. As in getAppExtModelDataCount, only analyzed entries
			// with a non-negative model type are counted.
			if (m_appExtDataList[i] == null) {
				continue;
			}
			if (m_appExtDataList[i].isModel()) {
				ret++;
			}
		}
		return ret;
	}
}
} // namespace
