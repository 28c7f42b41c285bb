namespace ralleBex {
//==============================================================================
/**
 * アイテムガシャのアクションログ.
 */
public class ItemGachaActionLog {
	//==========================================================================
	/**
	 * アクションタイプ.
	 */
	public enum ActionType {
		MENU_NEW_DRESSUP_GACHA		= 1,	//!< メニュー - New着せ替えガシャ
		MENU_GACHA_LIST				= 2,	//!< メニュー - ガシャ
		MENU_SPECIAL_GACHA			= 3,	//!< メニュー - スペシャルガチャ
		MENU_RARE_LOTTERY			= 4,	//!< メニュー - レアガシャ
		MENU_LOTTERY				= 5,	//!< メニュー - ラッキーガシャ
		MENU_SPECIAL_SHOP			= 6,	//!< メニュー - スペシャルショップ
		MENU_ELENAI_SHOP			= 7,	//!< メニュー - そのままショップ
		MENU_ELEMEDAL_EXCHANGE		= 8,	//!< メニュー - エレメダルこうかん
		BTN_POINT_BUY				= 9,	//!< ポイント加算ボタンタップ
		CONFIRM_POINT_BUY			= 10,	//!< ポイント加算OKタップ
		BANNER_CLICK				= 11,	//!< ガシャリスト画面 - バナータップ
		BTN_GACHA_PLAY_ONE			= 12,	//!< 抽選オーバーレイ - ガシャ1回
		BTN_GACHA_PLAY_POINT_ONE	= 13,	//!< 抽選オーバーレイ - ガシャポイントガシャ1回
		BTN_GACHA_PLAY_BULK11		= 14,	//!< 抽選オーバーレイ - バルクガシャ1回
		BTN_GACHA_PLAY_POINT_BULK11	= 15,	//!< 抽選オーバーレイ - ガシャポイントバルクガシャ1回
		BTN_GACHA_PLAY_BULK10		= 16,	//!< 抽選オーバーレイ - 10回ガシャ1回
		BTN_GACHA_PLAY_POINT_BULK10	= 17,	//!< 抽選オーバーレイ - ガシャポイント10回ガシャ1回
		BTN_GACHA_PLAY_FREE			= 18,	//!< 抽選オーバーレイ - ●無料でガシャ
		BTN_GACHA_PLAY_FIRST_FREE	= 19,	//!< 抽選オーバーレイ - 初回無料でガシャ
		BTN_GACHA_PLAY_RARE_LOTTERY	= 20,	//!< 抽選オーバーレイ - レアガシャ回す
		BTN_GACHA_PLAY_LOTTERY		= 21,	//!< 抽選オーバーレイ - ラッキーガシャ回す
		ENABLE_GACHA_PLAY_RESULT	= 22,	//!< ガシャプレイ結果画面
		ENABLE_BONUS_GET_ITEM_RESULT	= 23,	//!< ボーナス衣装交換結果画面
		LINEUP_PRIZE_CLICK			= 24,	//!< ラインナップ画面 - アイテムタップ
		OPEN_ITEM_INFO_DLG			= 25,	//!< ダイレクトオープンタップ
		BTN_GACHA_PLAY_SECOND_HALF	= 26,	//!< 抽選オーバーレイ - ●前半無料でガシャ
		BTN_GACHA_PLAY_POINT_SECOND_HALF	= 27,	//!< 抽選オーバーレイ - ガシャポイントガシャ1回(前半無料でガシャ表記)
		BTN_GACHA_PLAY_GACHA_POINT	= 28,	//!< 抽選オーバーレイ - ●ガシャポイントでガシャ
		BTN_GACHA_PLAY_POINT_GACHA_POINT	= 29,	//!< 抽選オーバーレイ - ガシャポイントガシャ1回(ガシャポイントでガシャ表記)
	}
}
} // namespace	
