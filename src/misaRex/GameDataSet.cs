/*
 * Declares one part of the partial class GameDataSet: a long table of integer constants plus the
 * mutable fields that the rest of the class reads and writes. The constants form small
 * enumerations grouped by name prefix. Some are sequential ids closed by a MAX or NUM count;
 * others are single-bit flags meant to be combined with | and tested with &. A few groups are
 * built from others, such as the class bit masks made by shifting class ids. Many fields are
 * initialized to one of these constants, so a new instance starts in the NONE, NORMAL or FREE
 * state of each group; static fields are shared by every instance.
 */
namespace misaRex
{
	//データ共有クラス。

	public partial class GameDataSet
	{
		/// <summary>
		/// 20 * 60 * 1000 = 1,200,000 ms. The product is computed in int and then widened to long,
		/// which is fine because it is far below int.MaxValue.
		/// </summary>
		public const long SUSPEND_INTERVAL						= 20 * 60 * 1000;						// 中断で処理しないインターバル(20分)
		/// <summary>
		/// 60 * 60 * 1000 = 3,600,000 ms, three times SUSPEND_INTERVAL. Both are long so they can
		/// be compared with millisecond clock values without a cast.
		/// </summary>
		public const long APP_START_LOG_INTERVAL				= 60 * 60 * 1000;						// アプリ起動ログの送信インターバル。

		/// <summary>
		/// Unlike the two intervals above, this value is in seconds, so it must be multiplied by
		/// 1000 before it is compared with a millisecond timestamp such as those held in long
		/// fields below.
		/// </summary>
		public const int ZONE_SPECIALERR_WAITTIME				= 30;									// Suspend状態からresumeした時の再接続待ち時間(s)

		/// <summary>
		/// コースフラグ（無料ユーザー）
		/// </summary>
		public const int COURSE_FLAG_FREE						= 0;
		/// <summary>
		/// コースフラグ（315円）
		/// </summary>
		public const int COURSE_FLAG_315						= 1;
		/// <summary>
		/// コースフラグ（525円）
		/// </summary>
		public const int COURSE_FLAG_525						= 2;
		/// <summary>
		/// コースフラグ（1050円）
		/// </summary>
		public const int COURSE_FLAG_1050						= 4;

		/// <summary>
		/// These three values are mutually exclusive states, not bit flags: 1 and 2 are never meant
		/// to be ORed together. NONE is 0, so an int left at its default reads as not coming from
		/// the web.
		/// </summary>
		public const int	FROM_WEB_NONE								= 0;					// WEBから指定されたVIEW以外
		public const int	FROM_WEB_NORMAL								= 1;					// WEBから指定されたVIEW
		public const int	FROM_WEB_CHALLENGE_MAP						= 2;					// WEBから指定されたチャレンジ用マップ

		/// <summary>
		/// デリボックフラグ：0
		/// </summary>
		public const int	DELIVERY_DUKIT_FLAG_NONE				= 0x00;
		/// <summary>
		/// デリボックフラグ：コンプキット0000
		/// </summary>
		public const int	DELIVERY_DUKIT_FLAG_COMP				= 0x01;
		/// <summary>
		/// デリボックフラグ：セパキット0000
		/// </summary>
		public const int	DELIVERY_DUKIT_FLAG_SEP					= 0x02;

		/// <summary>
		/// テスト用ゾーンフラグ
		/// </summary>
		public const int	MAPTYPE_FLAG_TEMPORARY1					= 0x00000001;
		/// <summary>
		/// 街ゾーンフラグ
		/// </summary>
		public const int	MAPTYPE_FLAG_TOWN						= 0x00000002;
		/// <summary>
		/// 空が無いフラグ
		/// </summary>
		public const int	MAPTYPE_FLAG_NO_SKY						= 0x00000004;
		/// <summary>
		/// チュートリアルゾーンフラグ
		/// </summary>
		public const int	MAPTYPE_FLAG_TUTORIAL					= 0x00000008;
		/// <summary>
		/// 体験版ゾーンフラグ
		/// </summary>
		public const int	MAPTYPE_FLAG_TRIAL						= 0x00000010;
		/// <summary>
		/// 自動パーティ参加無しゾーンフラグ
		/// </summary>
		public const int	MAPTYPE_FLAG_NO_AUTO_PARTY				= 0x00000020;
		/// <summary>
		/// 自動パーティ参加メッセージ有りゾーンフラグ
		/// </summary>
		public const int	MAPTYPE_FLAG_NO_AUTO_PARTY_DIALOG		= 0x00000040;
		/// <summary>
		/// ボス討伐ゾーンフラグ
		/// </summary>
		public const int	MAPTYPE_FLAG_RAIDBOSS					= 0x00000080;
		/// <summary>
		/// キャラ名前表示フラグ
		/// </summary>
		public const int	MAPTYPE_FLAG_NEAR_NAME_RANGE			= 0x00000100;
		/// <summary>
		/// ゾーン情報保存なしフラグ
		/// </summary>
		public const int	MAPTYPE_FLAG_NO_ZONE_SAVE				= 0x00000200;
		/// <summary>
		/// デコレーションシステムフラグ
		/// </summary>
		public const int	MAPTYPE_FLAG_WE_ZONE					= 0x00000400;
		/// <summary>
		/// 戦闘ゾーンフラグ(BGM)
		/// </summary>
		public const int	MAPTYPE_FLAG_NOT_PLAY_BATTLE_BGM		= 0x00004000;
		/// <summary>
		/// 秋津ゾーンフラグ
		/// </summary>
		public const int	MAPTYPE_FLAG_AKITSU_ZONE				= 0x00010000;
		/// <summary>
		/// ワープメニュー無効ゾーンフラグ
		/// </summary>
		public const int	MAPTYPE_FLAG_DISABLE_WARP_MENU			= 0x00002000;
		/// <summary>
		/// ドラゴンタワーメニュー無効ゾーンフラグ
		/// </summary>
		public const int	MAPTYPE_FLAG_DISABLE_DRAGON_TOWER_MENU	= 0x00100000;

		// cmn.smalにあわせる
		/// <summary>
		/// 上キー
		/// </summary>
		public const int INPUTMYCHARACTERCONTROL_KEY_UP				= 0;
		/// <summary>
		/// 下キー
		/// </summary>
		public const int INPUTMYCHARACTERCONTROL_KEY_DOWN			= 1;
		/// <summary>
		/// 左キー
		/// </summary>
		public const int INPUTMYCHARACTERCONTROL_KEY_LEFT			= 2;
		/// <summary>
		/// 右キー
		/// </summary>
		public const int INPUTMYCHARACTERCONTROL_KEY_RIGHT			= 3;
		/// <summary>
		/// 長押し上
		/// </summary>
		public const int INPUTMYCHARACTERCONTROL_KEY_LONG_UP		= 4;
		/// <summary>
		/// 長押し下
		/// </summary>
		public const int INPUTMYCHARACTERCONTROL_KEY_LONG_DOWN		= 5;
		/// <summary>
		/// 長押し左
		/// </summary>
		public const int INPUTMYCHARACTERCONTROL_KEY_LONG_LEFT		= 6;
		/// <summary>
		/// 長押し右
		/// </summary>
		public const int INPUTMYCHARACTERCONTROL_KEY_LONG_RIGHT		= 7;
		/// <summary>
		/// １度押し上
		/// </summary>
		public const int INPUTMYCHARACTERCONTROL_KEY_LONG_ONE_UP	= 8;
		/// <summary>
		/// １度押し下
		/// </summary>
		public const int INPUTMYCHARACTERCONTROL_KEY_LONG_ONE_DOWN	= 9;
		/// <summary>
		/// １度押し左
		/// </summary>
		public const int INPUTMYCHARACTERCONTROL_KEY_LONG_ONE_LEFT	= 10;
		/// <summary>
		/// １度押し右
		/// </summary>
		public const int INPUTMYCHARACTERCONTROL_KEY_LONG_ONE_RIGHT	= 11;
		/// <summary>
		/// 連打上
		/// </summary>
		public const int INPUTMYCHARACTERCONTROL_KEY_DBLCLK_UP		= 12;
		/// <summary>
		/// 連打下
		/// </summary>
		public const int INPUTMYCHARACTERCONTROL_KEY_DBLCLK_DOWN	= 13;
		/// <summary>
		/// 連打左
		/// </summary>
		public const int INPUTMYCHARACTERCONTROL_KEY_DBLCLK_LEFT	= 14;
		/// <summary>
		/// 連打右
		/// </summary>
		public const int INPUTMYCHARACTERCONTROL_KEY_DBLCLK_RIGHT	= 15;
		/// <summary>
		/// 決定ボタン
		/// </summary>
		public const int INPUTMYCHARACTERCONTROL_KEY_PUSH_SELECT		= 16;
		/// <summary>
		/// オートランボタン
		/// </summary>
		public const int INPUTMYCHARACTERCONTROL_KEY_PUSH_AUTORUN		= 17;
		/// <summary>
		/// キャンセルボタン
		/// </summary>
		public const int INPUTMYCHARACTERCONTROL_KEY_PUSH_TARGET_CLEAR	= 18;
		/// <summary>
		/// ショートカット1ボタン
		/// </summary>
		public const int INPUTMYCHARACTERCONTROL_KEY_PUSH_SHORTCUT_1	= 19;
		/// <summary>
		/// ショートカット2ボタン
		/// </summary>
		public const int INPUTMYCHARACTERCONTROL_KEY_PUSH_SHORTCUT_2	= 20;
		/// <summary>
		/// ショートカット3ボタン
		/// </summary>
		public const int INPUTMYCHARACTERCONTROL_KEY_PUSH_SHORTCUT_3	= 21;
		/// <summary>
		/// ショートカット4ボタン
		/// </summary>
		public const int INPUTMYCHARACTERCONTROL_KEY_PUSH_SHORTCUT_4	= 22;
		/// <summary>
		/// ショートカット5ボタン
		/// </summary>
		public const int INPUTMYCHARACTERCONTROL_KEY_PUSH_SHORTCUT_5	= 23;
		/// <summary>
		/// ショートカット6ボタン
		/// </summary>
		public const int INPUTMYCHARACTERCONTROL_KEY_PUSH_SHORTCUT_6	= 24;
		/// <summary>
		/// ショートカット7ボタン
		/// </summary>
		public const int INPUTMYCHARACTERCONTROL_KEY_PUSH_SHORTCUT_7	= 25;
		/// <summary>
		/// ショートカット8ボタン
		/// </summary>
		public const int INPUTMYCHARACTERCONTROL_KEY_PUSH_SHORTCUT_8	= 26;
		/// <summary>
		/// 左アナログスティック
		/// </summary>
		public const int INPUTMYCHARACTERCONTROL_KEY_SIDE_L		= 27;
		/// <summary>
		/// 右アナログスティック
		/// </summary>
		public const int INPUTMYCHARACTERCONTROL_KEY_SIDE_R		= 28;
		/// <summary>
		/// The key codes above run contiguously from 0 to 28, so 29 is their count and can size a
		/// per-key array. Any new key code has to take the value 29 and move this constant up by
		/// one; otherwise the array index goes out of range.
		/// </summary>
		public const int INPUTMYCHARACTERCONTROL_KEY_MAX		= 29;

		// ----------------------
		// オブジェクトグループ定数定義

		public const int OBJECT_GROUP_PC						= 0x0001;				// PC
		/// <summary>
		/// The group values are single bits (0x0001, 0x0002, 0x0010, 0x0020, 0x0040), so several
		/// can be ORed into one mask and tested with &amp;. For example, OBJECT_GROUP_PC |
		/// OBJECT_GROUP_MYSELF = 0x0021. Bits 0x0004 and 0x0008 are not assigned here.
		/// </summary>
		public const int OBJECT_GROUP_CPU						= 0x0002;				// CPU
		public const int OBJECT_GROUP_MONSTER					= 0x0010;				// Monster
		public const int OBJECT_GROUP_MYSELF					= 0x0020;				// 自キャラ
		public const int OBJECT_GROUP_NPC						= 0x0040;				// NPC

		/// <summary>
		/// Zero is reserved for "no NPC". Because it equals the default value of an int, a freshly
		/// created int field reads as invalid until a real id is stored.
		/// </summary>
		public const int INVALID_NPC_ID							= 0;					// 無効なNPCのID

		// スキル対象タイプ
		public const int SKILLTGT_TYPE_FREE						= 0;					// 自由(装備のみのスキルはこっち)
		/// <summary>
		/// Sequential target kinds from 0 to 5, compared by equality rather than as flags. FREE is
		/// 0, so an unset target type falls into the free case.
		/// </summary>
		public const int SKILLTGT_TYPE_PC						= 1;					// 生きてるPC
		public const int SKILLTGT_TYPE_MONSTER					= 2;					// モンスター
		public const int SKILLTGT_TYPE_SELF						= 3;					// 自分
		public const int SKILLTGT_TYPE_DEAD_PC					= 4;					// 死んでるPC
		public const int SKILLTGT_TYPE_OTHER_PC					= 5;					// 自分以外のPC

		// 副対象選択タイプ
		public const int SKILLSUBTGT_TYPE_SELECT_ON				= 0;					// 選択できる
		/// <summary>
		/// SELECT_ON is 0 and is therefore the value an unset int holds. The three values are
		/// exclusive choices, not bits.
		/// </summary>
		public const int SKILLSUBTGT_TYPE_SELECT_OPTIONAL		= 1;					// 選んでも、選ばなくてもどちらでも可能
		public const int SKILLSUBTGT_TYPE_SELECT_OFF			= 2;					// 選択できない

		/// <summary>
		/// m_challengeMapZoneType further down starts at CHALLENGE_MAP_ZONE_TYPE_NONE, so 0 means
		/// the current zone is not a challenge map until one of the typed values is stored.
		/// </summary>
		public const int	CHALLENGE_MAP_ZONE_TYPE_NONE		= 0;					// チャレンジマップではない。
		public const int	CHALLENGE_MAP_ZONE_TYPE_LW			= 1;					// チャレンジマップ。（LW）
		public const int	CHALLENGE_MAP_ZONE_TYPE_BA			= 2;					// チャレンジマップ。（BA）

		/// <summary>
		/// NGSから受信する画面ガイドの効果指定
		/// </summary>
		public const int INSTRUCTION_INFO_TYPE_NONE = 0;
		/// <summary>
		/// The guide effect codes continue in one sequence from 0 to 6. The two entries below that
		/// lack the INFO_TYPE prefix still share this numbering, so a new code has to take 7 to
		/// avoid colliding with them.
		/// </summary>
		public const int INSTRUCTION_INFO_TYPE_COMPLETE_QUEST = 1;
		public const int INSTRUCTION_INFO_TYPE_PROGRESS_QUEST = 2;
		public const int INSTRUCTION_INFO_TYPE_BACK_ATTACK = 3;							// 条件：被攻撃を受けて、プレイヤーのHPが95%以下になった瞬間から15秒以内に、続けて5秒以内（攻撃を受けた時刻から20秒以内）に敵を攻撃
		public const int INSTRUCTION_INFO_TYPE_PARTY_BATTLE_START = 4;					// 仲間が敵と戦闘している場合
		public const int INSTRUCTION_REPAIR_PROGRESS_MESSAGE = 5;
		public const int INSTRUCTION_REPAIR_BONUS_MESSAGE = 6;

		// キャラクター作成数上限
		public const int CREATE_CHARA_NUM_MIN = 6;
		/// <summary>
		/// The limits rise in tiers: MIN 6, MAX 32, SMARTPHONE_MAX 100 and NOLIMIT_MAX 500. All of
		/// them exceed OLD_CHARACTER_SLOTMAX (4), which is declared further down.
		/// </summary>
		public const int CREATE_CHARA_NUM_MAX = 32;
		public const int CREATE_CHARA_NUM_SMARTPHONE_MAX = 100;
		public const int CREATE_CHARA_NUM_NOLIMIT_MAX = 500;

		// コマンド入力ウィンドウ高さ
		public const int DARW_HEIGHT_MESSAGE_WND = 44;
		public const int DARW_HEIGHT_EXP_GAUGE = 36;

		// 最終利用状況区分
		public const int LAST_GAME_STATE_TYPE_NONE    = 0;	// 不明
		/// <summary>
		/// NONE is 0, so an unset state reads as unknown rather than as connected or logged out.
		/// </summary>
		public const int LAST_GAME_STATE_TYPE_PLAY    = 1;	// 接続中
		public const int LAST_GAME_STATE_TYPE_LOGOUT  = 2;	// 切断中

		/// <summary>
		/// All three durability markers are negative, so a test for value &lt; 0 separates them
		/// from a counted durability. INFINITY (-1) is the largest marker and INVALID (-3) the
		/// smallest.
		/// </summary>
		public const int ITEM_DURABILITY_INVALID        = -3;							// 耐久値（未設定データ）

		public const int ITEM_DURABILITY_LEGACY			= -2;							// 耐久値（旧データ仕様：クエスト報酬等）

		public const int ITEM_DURABILITY_INFINITY		= -1;							// 耐久値（破壊対象外データ）

		/// <summary>
		/// The broken flags are bits: an item marked both ways carries BROKEN_FLAG_NORMAL |
		/// BROKEN_FLAG_DRESS_UP = 0x03. A value of 0x00 means no bit is set.
		/// </summary>
		public const int BROKEN_FLAG_NONE				= 0x00;							// 壊れていない
		public const int BROKEN_FLAG_NORMAL				= 0x01;							// ランダム鍛錬（通常）
	    public const int BROKEN_FLAG_DRESS_UP			= 0x02;							// ランダム鍛錬（ドレスアップ）

		/// <summary>
		/// 選択モード（アイテム欄）
		/// </summary>
		public const int ITEM_SELECT_MODE_NONE					= 0;
		/// <summary>
		/// The selection modes are exclusive values from 0 to 5; the numbers 1 to 5 are not meant
		/// to be combined.
		/// </summary>
		public const int ITEM_SELECT_MODE_DU_AUTO				= 1;
		public const int ITEM_SELECT_MODE_DU_COMP				= 2;
		public const int ITEM_SELECT_MODE_DU_SEP				= 3;
		public const int ITEM_SELECT_MODE_REPAIR_KIT			= 4;
		public const int ITEM_SELECT_MODE_REPAIR_DU_KIT			= 5;

		/// <summary>
		/// 鍛練進行度無効値
		/// </summary>
		public const int FORGE_EXP_PROGRESS_INVALID = -1;

		/// <summary>
		/// キャラクターIdの無効値
		/// </summary>
		public const int INVALID_CHARACTER_ID				= -1;
		/// <summary>
		/// The legacy slot limit of 4 is below CREATE_CHARA_NUM_MIN (6), so the character-count
		/// constants above already exceed the older layout.
		/// </summary>
		public const int OLD_CHARACTER_SLOTMAX				= 4;									// 従来のスロット上限値

		// 霧の色
		public const int FOG_COLOR = 0x00058476;

		/// <summary>
		/// These are indices into a numeric register bank. Current/max pairs sit next to each other
		/// (0/1 HP, 2/3 stamina, 4/5 mana), indices 8 to 15 are unassigned here, and target values
		/// start again at 16.
		/// </summary>
		public const int GLOBALDIALOG_NUMREG_NOWHP = 0;
		public const int GLOBALDIALOG_NUMREG_MAXHP = 1;
		public const int GLOBALDIALOG_NUMREG_NOWSTAMINA = 2;
		public const int GLOBALDIALOG_NUMREG_MAXSTAMINA = 3;
		public const int GLOBALDIALOG_NUMREG_NOWMANA = 4;
		public const int GLOBALDIALOG_NUMREG_MAXMANA = 5;
		public const int GLOBALDIALOG_NUMREG_POSX = 6;
		public const int GLOBALDIALOG_NUMREG_POSZ = 7;
		/// <summary>
		/// Index 16 is also GLOBALDIALOG_TEXTREG_TARGETNAME; that one addresses the text registers,
		/// so the same number refers to a different slot.
		/// </summary>
		public const int GLOBALDIALOG_NUMREG_TARGETNOWHP = 16;
		public const int GLOBALDIALOG_NUMREG_TARGETMAXHP = 17;
		public const int TUTORIAL_VIRTUALPAD_ON_TIME = 4000;

		// PCの名前
		public const int GLOBALDIALOG_TEXTREG_TARGETNAME = 16;

		// ダイアログタイトル
		public const int DIALOG_TITLE = 4097;

		// 武器種別
		public const int WEAPON_TYPE_NONE		= -2;				// 武器というより、未装備の状態。lastEquipWeaponTypeのデフォルト値。
		public const int WEAPON_TYPE_NOT_WEAPON = -1;				// 武器じゃない。装備品をはずした時にセットされる。
		/// <summary>
		/// BEGIN and END bound an inclusive range: 0 to 14 gives 15 weapon kinds. BEGIN shares its
		/// value with WEAPON_TYPE_SWORD.
		/// </summary>
		public const int WEAPON_TYPE_BEGIN		= 0;
		public const int WEAPON_TYPE_SWORD		= 0;
        public const int WEAPON_TYPE_DAGGER		= 1;
        public const int WEAPON_TYPE_MACE		= 2;				// メイス
        public const int WEAPON_TYPE_STAFF		= 3;				// スタッフ
        public const int WEAPON_TYPE_HALBERD	= 4;				// ハルバード
        public const int WEAPON_TYPE_CLAW		= 5;				// 格闘
        public const int WEAPON_TYPE_WAND		= 6;				// ワンド
        public const int WEAPON_TYPE_BIBLE		= 7;				// バイブル
        public const int WEAPON_TYPE_RAPIER		= 8;				// ライトブレード
        public const int WEAPON_TYPE_GLOVE		= 9;				// 投擲グローブ
        public const int WEAPON_TYPE_GUN		= 10;				// ガンナー
        public const int WEAPON_TYPE_LANCE		= 11;				// ランス
        public const int WEAPON_TYPE_SICKLE		= 12;				// サイス
        public const int WEAPON_TYPE_KUNAI		= 13;				// クナイ
        public const int WEAPON_TYPE_KATANA		= 14;				// カタナ
        /// <summary>
        /// END equals WEAPON_TYPE_KATANA, so the range is inclusive: a loop must use &lt;= END. A
        /// new weapon kind would need a value of 15 and an updated END.
        /// </summary>
        public const int WEAPON_TYPE_END		= 14;
		/// <summary>
		/// At 100 the shield lies outside the BEGIN..END range, so range loops over weapon kinds
		/// never include it; it has to be checked separately.
		/// </summary>
		public const int WEAPON_TYPE_SHIELD		= 100;				// 楯。楯だけ特別な番号。 

		/// <summary>
		/// サブターゲットの概念を持つコマンドの現在の状態
		/// </summary>
		public const int SUBTGT_MODE_NONE		= 0;			// サブターゲットなんて使ってない
		/// <summary>
		/// m_subTargetMode further down defaults to 0, which is SUBTGT_MODE_NONE, so no sub-target
		/// mode is active until one of these values is stored.
		/// </summary>
		public const int SUBTGT_MODE_SKILL		= 1;			// スキルのサブターゲットモード中
		public const int SUBTGT_MODE_ITEM		= 2;			// アイテムのサブターゲットモード中
		public const int SUBTGT_MODE_COMMAND	= 3;			// パーティ関係のサブターゲットモード中

		//  モンスターのロック状態

		public const int MONSTER_LOCK_STATE_FREE				= 0;		// ロックされてない
		/// <summary>
		/// The lock states are exclusive values from 0 to 7, compared by equality. FREE is 0, so an
		/// unset state means unlocked.
		/// </summary>
		public const int MONSTER_LOCK_STATE_LOCKED				= 1;		// 自分がロックしてる
		public const int MONSTER_LOCK_STATE_OTHER_LOCKED		= 2;		// 人にロックされてる
		public const int MONSTER_LOCK_STATE_RELEASED			= 3;		// 人にロック解除された
		public const int MONSTER_LOCK_STATE_OVER_LOCKED			= 4;		// ロック数オーバー
		public const int MONSTER_LOCK_STATE_OPENED				= 5;		// ロック解除した
		public const int MONSTER_LOCK_STATE_FULL_OPENED			= 6;		// ロック全解除した
		public const int MONSTER_LOCK_STATE_OTHER_LOCKED_FOR_RAID	= 7;	// レイドボス討伐ゾーンでロックされてる

		/// <summary>
		/// Despite the m_ prefix this is a compile-time constant. m_errMessageStartTime uses it in
		/// its initializer, so changing it also moves that starting value.
		/// </summary>
		public const long	m_errMessageKeepTime = 5000;																	// エラーメッセージ表示時間

		// ソフトキーラベルのインデックス番号
		public const int SOFTKEY_LABEL_MENU					= 0;
		/// <summary>
		/// The labels run without gaps from 0 to 39, and SOFTKEY_LABEL_MAX (40) is their count. A
		/// new label has to take 40 and raise MAX to 41, or a label array sized by MAX will be too
		/// short.
		/// </summary>
		public const int SOFTKEY_LABEL_RETURN 				= 1;
		public const int SOFTKEY_LABEL_CLOSE 				= 2;
		public const int SOFTKEY_LABEL_APPEXIT				= 3;
		public const int SOFTKEY_LABEL_SOUNDON				= 4;
		public const int SOFTKEY_LABEL_SOUNDOFF				= 5;
		public const int SOFTKEY_LABEL_TOTITLE				= 6;
		public const int SOFTKEY_LABEL_RESEARCH				= 7;
		public const int SOFTKEY_LABEL_LOOK					= 8;
		public const int SOFTKEY_LABEL_TALK					= 9;
		public const int SOFTKEY_LABEL_SELECT				= 10;
		public const int SOFTKEY_LABEL_DETAIL				= 11;
		public const int SOFTKEY_LABEL_CANCEL 				= 12;
		public const int SOFTKEY_LABEL_CLEAR 				= 13;
		public const int SOFTKEY_LABEL_LIST 				= 14;
		public const int SOFTKEY_LABEL_MAP 					= 15;
		public const int SOFTKEY_LABEL_NEXTPAGE 			= 16;
		public const int SOFTKEY_LABEL_CHANGE 				= 17;
		public const int SOFTKEY_LABEL_SERVERDETAIL 		= 18;
		public const int SOFTKEY_LABEL_MAP_NPC_SEARCH_ON 	= 19;
		public const int SOFTKEY_LABEL_TO_SITE				= 20;
		public const int SOFTKEY_LABEL_NAME					= 21;
		public const int SOFTKEY_LABEL_FIXED_CHAT			= 22;
		public const int SOFTKEY_LABEL_BULKSELL				= 23;
		public const int SOFTKEY_LABEL_BULKDELI				= 24;
		public const int SOFTKEY_LABEL_ABANDONMENT			= 25;
		public const int SOFTKEY_LABEL_TAKEOUT				= 26;
		public const int SOFTKEY_LABEL_DEPOSIT				= 27;
		public const int SOFTKEY_LABEL_SETTING				= 28;
		public const int SOFTKEY_LABEL_SKILL				= 29;
		public const int SOFTKEY_LABEL_SEL_SERVER			= 30;
		public const int SOFTKEY_LABEL_PREVPAGE				= 31;
		public const int SOFTKEY_LABEL_REGIST_MEMBER		= 32;
		public const int SOFTKEY_LABEL_MINI_MAIL			= 33;
		public const int SOFTKEY_LABEL_SCREENSHOT			= 34;
		public const int SOFTKEY_LABEL_BULK_REPAIR			= 35;
		public const int SOFTKEY_LABEL_NEXT					= 36;
		public const int SOFTKEY_LABEL_STOP_ATTACK			= 37;
		public const int SOFTKEY_LABEL_TRACKING_QUEST		= 38;
		public const int SOFTKEY_LABEL_STOP_TRACKING_QUEST	= 39;
		// フッター礼式上限値
		public const int SOFTKEY_LABEL_MAX					= 40;

		//クイックログアウト判定時間
		private const int QUICK_LOGOUT_TIME_OUT_MS			= 30000;

		//アイテム使用確認タイムアウト 2分
		private const int CHECK_USE_ITEM_TIME_OUT_MS		= 2 * 60 * 1000;
		//アイテム使用結果リトライ間隔 20秒
		private const int CHECK_USE_ITEM_RESULT_RETRY_TIME_OUT_MS = 20 * 1000;
		//アイテム使用結果リトライ回数
		private const int CHECK_USE_ITEM_RESULT_RETRY_MAX = 3;

		// 属性チャージ量（1.0）
		public const int ELEMENTAL_CHARGE_ONE = 10000;

		/// <summary>
		/// Private codes, visible only inside GameDataSet, for the kind of zone data being handled:
		/// 0, 1 and 2.
		/// </summary>
		private const int	ZONE_DATA_TYPE_BOOK			= 0;
		private const int	ZONE_DATA_TYPE_VEFFECT		= 1;
		private const int	ZONE_DATA_TYPE_VEFFECT_ID	= 2;

		/// <summary>
		/// The vertical base offsets of the six camera styles, in the same order as the
		/// CameraConfig fields m_myCameraCfgFpv through m_myCameraCfgEvent. Mapped onto the view
		/// modes: LOCK 40, BEHIND 35, FPV 35, FREE 30, EVENT 30.
		/// </summary>
		private const int CAMERA_BASEOFS_Y_FPV		= 35;
		private const int CAMERA_BASEOFS_Y_BACK		= 35;
		private const int CAMERA_BASEOFS_Y_LOCK		= 40;
		private const int CAMERA_BASEOFS_Y_FREE		= 30;
		/// <summary>
		/// The battle camera has the largest offset, 50, which is 20 above the FREE and EVENT
		/// cameras.
		/// </summary>
		private const int CAMERA_BASEOFS_Y_BTL		= 50;
		private const int CAMERA_BASEOFS_Y_EVENT	= 30;

		/// <summary>
		/// クライアント画面状態：0。通常通りField画面で表示。
		/// </summary>
		public const int GMSS_MODE_NONE							= 0;
		/// <summary>
		/// クライアント画面状態：1。自キャラUI有通常表示
		/// </summary>
		public const int GMSS_MODE_UI							= 1;
		/// <summary>
		/// クライアント画面状態：2。自キャラUI無通常表示
		/// </summary>
		public const int GMSS_MODE_NOUI							= 2;
		/// <summary>
		/// クライアント画面状態：3。自キャラUI有キャラ非表示
		/// </summary>
		public const int GMSS_MODE_UI_NOMYCHARA					= 3;
		/// <summary>
		/// クライアント画面状態：4。自キャラUI無キャラ非表示
		/// </summary>
		public const int GMSS_MODE_NOUI_NOMAYCHARA				= 4;
		/// <summary>
		/// クライアント画面状態：5。動画再生モード UI有他キャラ非表示
		/// </summary>
		public const int GMSS_MODE_MOVIE						= 5;
		/// <summary>
		/// クライアント画面状態：6。動画再生モード UI有他キャラ表示
		/// </summary>
		public const int GMSS_MODE_MOVIE_WITH_NAME				= 6;
		/// <summary>
		/// クライアント画面状態：7。自キャラ非表示
		/// </summary>
		public const int GMSS_MODE_NO_MYCHARA					= 7;
		/// <summary>
		/// クライアント画面状態：8。動画再生モード UI有他キャラ非表示 名前無し
		/// </summary>
		public const int GMSS_MODE_MOVIE_PCNONAME				= 8;
		/// <summary>
		/// クライアント画面状態：9。動画再生モード 自キャラ非表示 他キャラ非表示 名前無し
		/// </summary>
		public const int GMSS_MODE_MOVIE_NO_MYCHARA_PCNONAME	= 9;

		// ＧＭフラグ値
		public const int GMFLAG_TAG					= 0x00000001;							// タグ発動中
		/// <summary>
		/// Each GM flag is a separate bit from 0x01 to 0x80, so a status word can hold any mix. For
		/// example, GMFLAG_TAG | GMFLAG_HIDE = 0x03, and m_myGMStatusFlags &amp; GMFLAG_INVINCIBLE
		/// is non-zero when that bit is set.
		/// </summary>
		public const int GMFLAG_HIDE				= 0x00000002;							// 非表示
		public const int GMFLAG_INVINCIBLE			= 0x00000004;							// 無敵
		public const int GMFLAG_MOVIE				= 0x00000008;							// 動画発動中
		public const int GMFLAG_IFSHOW				= 0x00000010;							// フィールド表示制御(非表示中のキャラも表示する)
		public const int GMFLAG_NOTAGSHOW			= 0x00000020;							// タグ非表示制御(タグは非表示、キャラの名前は見える)
		/// <summary>
		/// This bit and the next form a pair: 0x40 carries the request to set unbreakable equipment
		/// and 0x80 carries the result of that decision. They are independent bits and can be read
		/// separately.
		/// </summary>
		public const int GMFLAG_SET_UNBREAKABLE_EQUIPITEM	= 0x00000040;					// 装備品の耐久力を無限にするかタグ
		public const int GMFLAG_UNBREAKABLE_EQUIPITEM		= 0x00000080;					// 装備品の耐久力を無限にするかしないか判定

		// 王国関連
		private const int RPGKINGDOWM_SESSION_TIME_OUT = 295000;   	// 5 分経過。

		// 操作キー入力のタイムアウト。
		public const int KEYTIMEOUT_NORMAL = 30 * 60 * 1000;	// 通常時。
		public const int KEYTIMEOUT_MAPINITIALIZE = 30 * 60 * 1000;	// マップイニシャライズ時だけ時間を延ばす。（送信データの合成に時間がかかるため）

		// ビューイングモード
		public const int VIEWMODE_LOCK = 0;
		/// <summary>
		/// The view modes from 0 to 4 line up with the camera offsets above: LOCK uses
		/// CAMERA_BASEOFS_Y_LOCK (40), BEHIND uses _BACK (35), FPV uses _FPV (35), FREE uses _FREE
		/// (30) and EVENT uses _EVENT (30).
		/// </summary>
		public const int VIEWMODE_BEHIND = 1;
		public const int VIEWMODE_FPV = 2;
		public const int VIEWMODE_FREE = 3;
		public const int VIEWMODE_EVENT = 4;

		// event camera type
		public const int EVENTCAMERA_TYPE_APPROACH1 = 1;
		/// <summary>
		/// The event camera types start at 1, not 0. m_eventCameraType is therefore initialized
		/// explicitly to EVENTCAMERA_TYPE_APPROACH1 rather than left at 0, which no type uses.
		/// </summary>
		public const int EVENTCAMERA_TYPE_APPROACH2 = 2;
		public const int EVENTCAMERA_TYPE_ZOOM = 3;
		public const int EVENTCAMERA_TYPE_AROUND_ME = 4;
		public const int EVENTCAMERA_TYPE_APPROACH3 = 5;
		public const int EVENTCAMERA_TYPE_EQUIP = 6;
		public const int EVENTCAMERA_TYPE_TUTORIAL_MONSTER = 7;

		// event camera
		public const int EVENTCAMERA_FORCE_CLEAR = -1;
		/// <summary>
		/// FORCE_CLEAR (-1) lies below the id range, so it cannot be mistaken for a real camera id.
		/// NONE is 0, and m_eventCameraId starts there.
		/// </summary>
		public const int EVENTCAMERA_ID_NONE = 0;
		public const int EVENTCAMERA_ID_NONE_FROM_TARGETCHANGED = 1;
		public const int EVENTCAMERA_ID_NPC_TALK = 2;
		public const int EVENTCAMERA_ID_PC_LOOK_STATUS = 3;
		public const int EVENTCAMERA_ID_PC_LOOK = 4;
		public const int EVENTCAMERA_ID_PC_LOOK_PRESENT = 5;
		public const int EVENTCAMERA_ID_MY_EQUIP = 6;
		public const int EVENTCAMERA_ID_AUTO_EQUIP = 7;
		public const int EVENTCAMERA_ID_TREASURE_BOX = 8;

		// ムーブモード
		public const int	MOVEBACK_MODE_CAMERA_ROTATE = 0;
		/// <summary>
		/// The two move-back modes are exclusive. m_moveBackMode starts at CAMERA_ROTATE (0).
		/// </summary>
		public const int	MOVEBACK_MODE_CHARACTER_ROTATE = 1;

		// 移動モード
		public const int	MOVEMODE_NORMAL			= 0;
		/// <summary>
		/// The movement modes from 0 to 3 are exclusive values. m_moveMode starts at
		/// MOVEMODE_NORMAL.
		/// </summary>
		public const int	MOVEMODE_TARGETLOCK		= 1;
		public const int	MOVEMODE_ASSAULT		= 2;
		public const int	MOVEMODE_APPROACH		= 3;

		// オートランモード
		public const int	AUTORUNMODE_NONE			= 0;
		/// <summary>
		/// The auto-run modes from 0 to 6 are exclusive values. m_autoRunMode starts at
		/// AUTORUNMODE_NONE, and ASSAULT2 was appended at 6 rather than placed next to ASSAULT (2).
		/// </summary>
		public const int	AUTORUNMODE_RUN				= 1;
		public const int	AUTORUNMODE_ASSAULT			= 2;
		public const int	AUTORUNMODE_BACKRUN			= 3;
		public const int	AUTORUNMODE_TAPMOVE			= 4;
		public const int	AUTORUNMODE_APPROACH		= 5;
		public const int	AUTORUNMODE_ASSAULT2		= 6;	// 攻め：追従しない

		/// <summary>
		/// The two walk speeds differ by a ratio of 170 / 100 = 1.7.
		/// </summary>
		public const int walkSpeedNew = 170;
		public const int walkSpeedDef = 100;

		// 所持金の最大値
		public const int MONEY_MAX = 999999;

		// 職業
		public const int CLASS_FIGHTER		= 0;
		/// <summary>
		/// Each class id is the previous one plus 1, so FIGHTER is 0 and NINJA is 15. Inserting a
		/// class in the middle would shift every later id and, through the shifts below, every
		/// later bit mask.
		/// </summary>
		public const int CLASS_WIZARD		= CLASS_FIGHTER + 1;
		public const int CLASS_CLERIC		= CLASS_WIZARD + 1;
		public const int CLASS_ENCHANTER	= CLASS_CLERIC + 1;
		public const int CLASS_THIEF		= CLASS_ENCHANTER + 1;
		public const int CLASS_GUARDIAN		= CLASS_THIEF + 1;
		public const int CLASS_ASSASSIN		= CLASS_GUARDIAN + 1;
		public const int CLASS_BISHOP		= CLASS_ASSASSIN + 1;
		public const int CLASS_WARLOCK		= CLASS_BISHOP + 1;
		public const int CLASS_MAGICKNIGHT	= CLASS_WARLOCK + 1;
		public const int CLASS_MONK			= CLASS_MAGICKNIGHT + 1;
		public const int CLASS_DGBUSTER		= CLASS_MONK + 1;
		public const int CLASS_DGLANCER		= CLASS_DGBUSTER + 1;
		public const int CLASS_DGSABER		= CLASS_DGLANCER + 1;
		public const int CLASS_SAMURAI		= CLASS_DGSABER + 1;
		public const int CLASS_NINJA		= CLASS_SAMURAI + 1;
		/// <summary>
		/// CLASS_MAX = CLASS_NINJA + 1 = 16, the count of class ids from 0 to 15, usable as an
		/// array size or an exclusive loop bound.
		/// </summary>
		public const int CLASS_MAX			= CLASS_NINJA + 1;
		/// <summary>
		/// -1 lies outside 0..CLASS_MAX-1. It must not be used as a shift count: C# keeps only the
		/// low five bits of an int shift count, so 1 &lt;&lt; -1 yields 1 &lt;&lt; 31 rather than
		/// 0.
		/// </summary>
		public const int CLASS_INVALID		= -1;

		// 職業ビットマスク
		public const int CLASS_BIT_FIGHTER			= (1<<CLASS_FIGHTER);
		/// <summary>
		/// Each mask is 1 shifted by its class id, so CLASS_BIT_NINJA = 1 &lt;&lt; 15 = 0x8000. The
		/// masks are listed in a different order from the ids: CLASS_BIT_CLERIC is 1 &lt;&lt; 2 =
		/// 0x4 and CLASS_BIT_ENCHANTER is 1 &lt;&lt; 3 = 0x8.
		/// </summary>
		public const int CLASS_BIT_WIZARD			= (1<<CLASS_WIZARD);
		public const int CLASS_BIT_ENCHANTER		= (1<<CLASS_ENCHANTER);
		public const int CLASS_BIT_CLERIC			= (1<<CLASS_CLERIC);
		public const int CLASS_BIT_THIEF			= (1<<CLASS_THIEF);
		public const int CLASS_BIT_GUARDIAN			= (1<<CLASS_GUARDIAN);
		public const int CLASS_BIT_ASSASSIN			= (1<<CLASS_ASSASSIN);
		public const int CLASS_BIT_BISHOP			= (1<<CLASS_BISHOP);
		public const int CLASS_BIT_WARLOCK			= (1<<CLASS_WARLOCK);
		public const int CLASS_BIT_MAGICKNIGHT		= (1<<CLASS_MAGICKNIGHT);
		public const int CLASS_BIT_MONK				= (1<<CLASS_MONK);
		public const int CLASS_BIT_DGBUSTER			= (1<<CLASS_DGBUSTER);
		public const int CLASS_BIT_DGLANCER			= (1<<CLASS_DGLANCER);
		public const int CLASS_BIT_DGSABER			= (1<<CLASS_DGSABER);
		public const int CLASS_BIT_SAMURAI			= (1<<CLASS_SAMURAI);
		public const int CLASS_BIT_NINJA			= (1<<CLASS_NINJA);
		/// <summary>
		/// 0x0000FFFF sets bits 0 through 15, exactly one bit for each class id from FIGHTER (0) to
		/// NINJA (15).
		/// </summary>
		public const int CLASS_BIT_ALL				= 0x0000FFFF;
		/// <summary>
		/// 0x1F sets bits 0 to 4, which covers FIGHTER, WIZARD, CLERIC, ENCHANTER and THIEF.
		/// </summary>
		public const int CLASS_BIT_BASE_CLASS		= 0x0000001F;
		/// <summary>
		/// 0xFFE0 sets bits 5 to 15, GUARDIAN through NINJA. BASE_CLASS | HI_CLASS equals
		/// CLASS_BIT_ALL and BASE_CLASS &amp; HI_CLASS is 0, so every class lands in exactly one of
		/// the two groups.
		/// </summary>
		public const int CLASS_BIT_HI_CLASS			= 0x0000FFE0;

		// 性別
		public const int SEX_TYPE_MALE = 0;
		/// <summary>
		/// The sex types are plain ids; the matching bit is 1 shifted by the id: MALE 0 → 0x1 and
		/// FEMALE 1 → 0x2.
		/// </summary>
		public const int SEX_TYPE_FEMALE = 1;

		// 性別フラグ定義
		public const int SEX_BIT_MALE = 0x00000001;
		/// <summary>
		/// SEX_BIT_ALL (0x3) is SEX_BIT_MALE | SEX_BIT_FEMALE, so a mask test against either sex
		/// succeeds.
		/// </summary>
		public const int SEX_BIT_FEMALE = 0x00000002;
		public const int SEX_BIT_ALL = 0x00000003;
		
		// キャラクターコンディション（ビットフラグ）
		public const int CHARA_COND_DEAD = 0x00000001;												// 生死区別用ビット
		/// <summary>
		/// The two condition bits are far apart (0x1 and 0x4000) and can be set together, so each
		/// has to be tested with &amp; rather than by comparing the whole value.
		/// </summary>
		public const int CHARA_COND_FEIGN_DEATH = 0x00004000;												// 猫だまビット
		// ミニマップ
		public const int	MINIMAP_MODE_NONE						= 0;							// 非表示
		/// <summary>
		/// NONE, LARGE and FULLSCREEN are 0 to 2, and MINIMAP_MODE_MAX (3) is their count.
		/// m_miniMapMode starts at LARGE, while m_miniMapModeOfQuest starts at NONE.
		/// </summary>
		public const int	MINIMAP_MODE_LARGE						= 1;							// 大
		public const int	MINIMAP_MODE_FULLSCREEN					= 2;							// 全画面
		public const int	MINIMAP_MODE_MAX						= 3;
    				
		public const int	MAPCELL_SIZE							= 200;							// マップセルサイズ

		// コントロール
		// コントロールのモード

		public const int	CTRLMODE_NORMAL						= 0;	
		/// <summary>
		/// m_controlMode starts at CTRLMODE_NORMAL (0), and m_miniMapBeforeCtrl also holds one of
		/// these values. The numbering mostly rises by one; 64 is not assigned.
		/// </summary>
		public const int	CTRLMODE_MENU						= 1;	// メニュー
		public const int	CTRLMODE_HELP						= 2;	// ヘルプ
		public const int	CTRLMODE_PT_WINDOW					= 3;	// パーティウィンドウ
		public const int	CTRLMODE_ST_WINDOW					= 4;	// ステータスウィンドウ
		public const int	CTRLMODE_PLDEAD						= 5;	// 死亡してゾンビ状態
		public const int	CTRLMODE_PL_REVIVE					= 6;	// 蘇生ウィンドウ
		public const int	CTRLMODE_ITEM_WINDOW				= 7;	// アイテムウィンドウ
		public const int	CTRLMODE_BOOK_WINDOW				= 8;	// ブックウィンドウ
		public const int	CTRLMODE_AREAWARP					= 9;	// エリアワープ
		public const int	CTRLMODE_PLSEARCH					= 10;	// キャラ検索
		public const int	CTRLMODE_PT_REMOVE					= 11;	// パーティ除名
		public const int	CTRLMODE_NPC_EVENT					= 12;	// ＮＰＣ選択
		public const int	CTRLMODE_VIEWSELECT					= 13;	// ビューイングの切り替え
		public const int	CTRLMODE_FIXEDCHAT_WINDOW			= 14;	// 定型チャットウィンドウ
		public const int	CTRLMODE_LOGOUT						= 15;	// ログアウト
		public const int	CTRLMODE_VENDOR_WINDOW				= 16;	// ベンダーウィンドウ
		public const int	CTRLMODE_SUBTARGET_WINDOW			= 17;	// サブターゲットウィンドウ
		public const int	CTRLMODE_OP_WINDOW					= 18;	// オープニングウインドウ
		public const int	CTRLMODE_POPUPWINDOW				= 19;	// ポップアップウインドウ
		public const int	CTRLMODE_FREETRIALWINDOW			= 20;	// 体験版ウィンドウ
		public const int	CTRMODE_PARTY_JOIN_INQUIRY			= 21;	// 共闘問い合わせダイアログ
		public const int	CTRLMODE_MINIMAP					= 22;	// ミニマップ
		public const int	CTRLMODE_FRIEND_LIST_WINDOW			= 23;	// フレンドリスト
		public const int	CTRLMODE_QUEST_WINDOW				= 24;	// クエストウィンドウ
		public const int	CTRLMODE_FIXEDCHAT_WINDOW2			= 25;	// 定型チャットウィンドウ2
		public const int	CTRLMODE_JOIN_FIXEDCHAT_WINDOW		= 26;	// 定型チャット参加ウィンドウ
		public const int	CTRLMODE_SUCCESSION_SKILL_WINDOW	= 27;	// 恩恵スキル
		public const int	CTRLMODE_MAPESCAPE_WINDOW			= 28;	// マップ脱出ウィンドウ
		public const int	CTRLMODE_ITEMSHOPCONFIRM_WINDOW		= 29;	// アイテムショップ確認ウィンドウ
		public const int	CTRLMODE_DELIVERYBOX_WINDOW			= 30;	// デリバリーボックス
		public const int	CTRLMODE_BUFF_DETAILS_WINDOW		= 31;	// バフ詳細リスト
		public const int	CTRLMODE_ITEMSHORTCUT_WINDOW		= 32;	// アイテムショートカット
		public const int	CTRLMODE_ADVENTURE_NOTE_WINDOW		= 33;	// 冒険の書
		public const int	CTRLMODE_STORAGE_WINDOW				= 34;	// お留守番ボックス
		public const int	CTRLMODE_SKILLSHORTCUT_WINDOW		= 35;	// スキルショートカット
		public const int	CTRLMODE_JOB_CHANGE_WINDOW			= 36;	// 職業選択
		public const int	CTRLMODE_INDUCE_WINDOW				= 37;	// 紹介文ウィンドウ
		public const int	CTRLMODE_PRESENT_WINDOW				= 38;	// 贈り物ウィンドウ
		public const int	CTRLMODE_REPAIRWINDOW				= 39;	// 修理ウィンドウ
		public const int	CTRLMODE_CHECKFREEPOINTWINDOW		= 40;	// 修練未実施確認ウィンドウ
		public const int	CTRLMODE_SUPPORT_GET_WINDOW			= 41;	// 育成援助受け取りウィンドウ
		public const int	CTRLMODE_PARTY_INVITE_WINDOW		= 42;	// パーティー募集の誘い受けウィンドウ
		public const int	CTRLMODE_AUTO_SKILL_CONFIRM_WINDOW	= 43;	// 自動スキル調整確認ウィンドウ
		public const int	CTRLMODE_AUTO_PARTY_CONFIRM_WINDOW	= 44;	// 自動PT参加確認ウィンドウ
		public const int	CTRLMODE_PLDEAD_POINT_WINDOW		= 45;	// 蘇生ポイント説明ウィンドウ
		public const int	CTRLMODE_PLDEAD_POINT_BUY			= 46;	// 蘇生ポイント購入ウィンドウ
		public const int	CTRLMODE_PLDEAD_POINT_ERROR			= 47;	// 蘇生ポイント購入結果表示ウィンドウ
		public const int	CTRLMODE_MENU_NAVI					= 48;	// メニューナビゲーター
		public const int	CTRLMODE_QUEST_NAVI_UI				= 49;	// クエストナビゲーターUI
		public const int	CTRLMODE_NOTIFY_LV30_WINDOW			= 50;	// レベル30通知ウィンドウ
		public const int	CTRLMODE_BOSS_APPEARANCE_WINDOW		= 51;	// ボス出現通知メッセージ
		public const int	CTRLMODE_BOSS_REQ_COOP_WINDOW		= 52;	// ボスキャラバトル協力ウィンドウ
		public const int	CTRLMODE_ITEM_STRENGTHENING_WINDOW	= 53;	// 装備品強化ウィンドウ
		public const int	CTRLMODE_CDISCIPLINE_WINDOW			= 54;	// 鍛錬ウィンドウ
		public const int	CTRLMODE_AUTO_SELECT_ITEM_CONFIRM_WINDOW = 55;	// アイテム自動選択確認ダイアログ
		public const int	CTRLMODE_GUILD_LIST_WINDOW				= 56;	// ギルド
		public const int	CTRLMODE_ACCOUNT_DATA_TRANSFER_WINDOW	= 57;	// アカウント引継進捗
		public const int	CTRLMODE_DEFENSIVE_WAR_WINDOW			= 58;	// 砦の防衛戦ウィンドウ
		public const int	CTRLMODE_SKILL_LIST_WINDOW				= 59;	// スキル一覧
		public const int	CTRLMODE_TRADE_WINDOW					= 60;	// 交換所
		public const int	CTRLMODE_DEGREE_WINDOW					= 61;	// 称号
		public const int	CTRLMODE_FINDER_WINDOW					= 62;	// ファインダー（レイドボス）
		public const int	CTRLMODE_DRESSUP_GACHA_WINDOW			= 63;	// デリバリーガチャ
		public const int	CTRLMODE_BUYSHAREDSTORAGESLOTWINDOW		= 65;	// アカウント共有ストレージスロット増設ウィンドウ
		public const int	CTRLMODE_CHARA_MAKE_WINDOW				= 66;	// キャラメイクウィンドウ
		public const int	CTRLMODE_PLDEAD_CONFIRM					= 67;	// 蘇生確認ウィンドウ
		public const int	CTRLMODE_ITEM_SIMPLE_WINDOW				= 68;	// アイテムウィンドウ（簡易モード）
		public const int	CTRLMODE_CHAT_MODE_WINDOW				= 69;	// チャットモード調整
		public const int	CTRLMODE_PARTY_RECRUIT_LIST_WINDOW		= 70;	// パーティー募集リスト
		public const int	CTRLMODE_PARTY_RECRUIT_INFO_WINDOW		= 71;	// パーティー募集情報&申請
		public const int	CTRLMODE_PARTY_RECRUIT_REQUEST_WAIT_WINDOW		= 71;	// パーティー招待待ち
		public const int	CTRLMODE_OPERATION_NAVI_WINDOW			= 73;	// 操作ナビ
		public const int	CTRLMODE_SKILL_TREE_WINDOW				= 74;	// スキルツリーウィンドウ
		public const int	CTRLMODE_STAT_ALLOCATION				= 75;	// ステータス配分ウィンドウ
		public const int	CTRLMODE_ACHIEVEMENT_WINDOW				= 76;	// チャレンジウィンドウ
		public const int	CTRLMODE_PASSIVE_SKILL_WINDOW			= 77;	// 恩恵ウィンドウ
		public const int	CTRLMODE_SPECIAL_SHOP_EFFECT			= 78;	// ショップ限定販売演出
		public const int	CTRLMODE_GACHA_JEWEL_GET_EFFECT			= 79;	// ガチャジュエル獲得演出
		public const int	CTRLMODE_3D_WORLD_MAP					= 80;	// 3D調査モード

		// 詳細ダイアログのＩＤ
		public const int INFODLGID_NETINFODIALOG					= 1000;
		/// <summary>
		/// The detail dialog ids are spaced in steps of 1000 (1000, 2000, 3000, 4000), leaving room
		/// between them.
		/// </summary>
		public const int INFODLGID_OTHERPLAYERINFO_NOTARGET			= 2000;
		public const int INFODLGID_CHECKPLAYERSTATUS				= 3000;
		public const int INFODLGID_CHECKCOORPPLAY					= 4000;
		
		// 疎通で"connection_type"に対応...他はunknawon想定。
		public const int CONNECTIONTYPE_UNKNOWN						= 0;
		/// <summary>
		/// UNKNOWN is 0, so an int that was never set reads as unknown, and only 1 and 2 name a
		/// concrete transport.
		/// </summary>
		public const int CONNECTIONTYPE_TCP							= 1;
		public const int CONNECTIONTYPE_HTTP						= 2;

		/// <summary>
		/// -1 lies outside the valid port range of 0 to 65535, so it cannot be confused with a real
		/// port.
		/// </summary>
		public const int PORT_INVALID = -1;				// ポート番号の無効値
		
		// EKOプレイステータス
		public const int SV_PLSTATUS_HP = 0;				// ＨＰ
		/// <summary>
		/// These are index codes for player status items, not values. Most fields from 33 to 42
		/// carry the fractional part (_PS) of an integer field listed earlier, for example MAXHP 7
		/// with MAXHP_PS 33 and DEX 25 with DEX_PS 42.
		/// </summary>
		public const int SV_PLSTATUS_MANA = 1;				// ＭＰ
		public const int SV_PLSTATUS_STAMINA = 2;			// 疲労度
		public const int SV_PLSTATUS_LEVEL = 3;				// レベル
		public const int SV_PLSTATUS_EXP = 4;				// 経験値
		public const int SV_PLSTATUS_CONDITION = 5;			// 状態
		public const int SV_PLSTATUS_MONEY = 6;				// 所持金
		public const int SV_PLSTATUS_MAXHP = 7;				// HP最大値
		public const int SV_PLSTATUS_MAXMANA = 8;			// MP最大
		public const int SV_PLSTATUS_MAXSTAMINA = 9;		// 疲労度最大値
		public const int SV_PLSTATUS_NEXTEXP = 10;			// 次のレベルアップに必要な経験値
		public const int SV_PLSTATUS_NAME = 11;				// 名前
		public const int SV_PLSTATUS_CLASS = 12;			// クラス
		public const int SV_PLSTATUS_ATTACK = 13;			// 基本ATK
		public const int SV_PLSTATUS_DEFENSE = 14;			// 基本DEF
		public const int SV_PLSTATUS_SEX = 15;				// 性別
		public const int SV_PLSTATUS_FACE = 16;				// 顔
		public const int SV_PLSTATUS_HAIRTYPE = 17;			// 髪型
		public const int SV_PLSTATUS_HAIRCOLOR = 18;		// 髪カラー
		public const int SV_PLSTATUS_NOWEXP = 19;			// 今までの経験値
		public const int SV_PLSTATUS_STR = 20;				// ＳＴＲ
		public const int SV_PLSTATUS_VIT = 21;				// ＶＩＴ
		public const int SV_PLSTATUS_AGI = 22;				// ＡＧＩ
		public const int SV_PLSTATUS_INT = 23;				// ＩＮＴ
		public const int SV_PLSTATUS_MND = 24;				// ＭＮＤ
		public const int SV_PLSTATUS_DEX = 25;				// ＤＥＸ
		public const int SV_PLSTATUS_EQUIP = 26;			// 装備状態
		public const int SV_PLSTATUS_MYPAGE_NICKNAME = 27;	// マイページニックネーム
		public const int SV_PLSTATUS_MYPAGE_COMMENT = 28;	// マイページコメント
		public const int SV_PLSTATUS_MYPAGE_SEX = 29;		// マイページ性別情報
		public const int SV_PLSTATUS_MYPAGE_AVATAR_IMG_URL = 30;	// マイページアバター画像URL
		public const int SV_PLSTATUS_MYPAGE_MYPAGE_URL = 31;	// マイページURL
		public const int SV_PLSTATUS_BUFFDETAIL = 32;		// バフ詳細リスト
		/// <summary>
		/// The _PS entries from 33 to 42 follow the order MAXHP, MAXMP, ATK, DEF, STR, VIT, AGI,
		/// INT, MND, DEX, which matches their integer counterparts at 7, 8, 13, 14 and 20 to 25.
		/// </summary>
		public const int SV_PLSTATUS_MAXHP_PS = 33;			// HP最大値（小数） 
		public const int SV_PLSTATUS_MAXMP_PS = 34;			// MP最大値（小数）
		public const int SV_PLSTATUS_ATK_PS = 35;			// 基本ATK（小数）
		public const int SV_PLSTATUS_DEF_PS = 36;			// 基本DEF（小数）
		public const int SV_PLSTATUS_STR_PS = 37;			// STR（小数）
		public const int SV_PLSTATUS_VIT_PS = 38;			// VIT（小数）
		public const int SV_PLSTATUS_AGI_PS = 39;			// AGI（小数）
		public const int SV_PLSTATUS_INT_PS = 40;			// INT（小数）
		public const int SV_PLSTATUS_MND_PS = 41;			// MND（小数）
		public const int SV_PLSTATUS_DEX_PS = 42;			// DEX（小数）
		public const int SV_PLSTATUS_DESIGNATION = 43;		// 称号ID
		public const int SV_PLSTATUS_NAME_ID = 44;			// ユーザー名（ローマ字）
		public const int SV_PLSTATUS_POS_X = 45;			// X座標
		public const int SV_PLSTATUS_POS_Y = 46;			// Y座標
		public const int SV_PLSTATUS_POS_Z = 47;			// Z座標
		/// <summary>
		/// Here the integer code 48 and its fractional code 49 sit next to each other, unlike the
		/// earlier pairs.
		/// </summary>
		public const int SV_PLSTATUS_ATK_R_DLY = 48;		// ディレイ
		public const int SV_PLSTATUS_ATK_R_DLY_PS = 49;		// ディレイ（小数）
		public const int SV_PLSTATUS_APP_PLATFORM_TYPE = 50;		// クライアント基盤種別
		public const int SV_PLSTATUS_ELEMENTAL_POWER = 51;			// 属性力
		public const int SV_PLSTATUS_ELEMENTAL_POWER_EFFECT = 52;	// 属性力反映値（深さ算出用）
		public const int SV_PLSTATUS_ADDITIONAL_ATTACH_ITEM = 53;	// 付加効果種別
		public const int SV_PLSTATUS_MATK = 54;												// 魔法攻撃力
		public const int SV_PLSTATUS_MDEF = 55;												// 魔法防御力
		public const int SV_PLSTATUS_CASTING_SPD = 56;	// 詠唱・射撃速度
		public const int SV_PLSTATUS_TRACKING_QUEST_ID = 57;			// 追跡クエestID
		public const int SV_PLSTATUS_TRACKING_TARGET_GROUP_ID = 58;		// 追跡対象者CharaGroupID
		public const int SV_PLSTATUS_TRACKING_TARGET_CHARACTER_ID = 59;	// 追跡対象者CharaId
		public const int SV_PLSTATUS_TRACKING_TARGET_POS = 60;			// 追跡対象者対象位置
		public const int SV_PLSTATUS_SKILLLEVEL = 61;			// スキルレベル
		public const int SV_PLSTATUS_SKILLEXP = 62;				// スキル経験値
		public const int SV_PLSTATUS_NOWSKILLEXP = 63;			// 今までのスキル経験値（暫定仕様で登録してるだけの値）
		public const int SV_PLSTATUS_NEXTSKILLEXP = 64;			// 次のスキルレベルアップに必要なスキル経験値（暫定仕様で登録してるだけの値）
		public const int	SV_PLSTATUS_MENU_LEVEL				= 65;   // メニュー解放レベル
		public const int	SV_PLSTATUS_MAX_LEVEL				= 66;	// レベル上限値
		public const int	SV_PLSTATUS_TRACKING_MENU_AREA_WARP_ID = 67;	// 追跡者追跡場所エリアワープテーブルID
		public const int    SV_PLSTATUS_NUM_DELI_DRCOMPKIT		= 68;	// デリバリーボックスアイテム数	（ドレスアップコンプレックスキット）
		public const int    SV_PLSTATUS_NUM_DELI_DRSEPKIT		= 69;	// デリバリーボックスアイテム数	（ドレスアップセパレートキット）
		public const int    SV_PLSTATUS_NUM_DELI_DRREPAIRKIT	= 70;	// デリバリーボックスアイテム数	（ドレスアップ修理キット）
		public const int	SV_PLSTATUS_POTENTIAL_SKILL			= 71;	// ポテンシャル効果反映スキルID
		public const int SV_PLSTATUS_GACHA_LEVEL				= 72;	// デリバリーガチャレベル
		public const int SV_PLSTATUS_AVOID						= 73;	// 回避率
		public const int SV_PLSTATUS_HIT						= 74;	// 命中率
		public const int SV_PLSTATUS_HEAL						= 75;	// 回復量
		public const int SV_PLSTATUS_PCRIT_RATE					= 76;	// 物理ｸﾘﾃｨｶﾙ発生率
		public const int SV_PLSTATUS_MCRIT_RATE					= 77;	// 魔法ｸﾘﾃｨｶﾙ発生率
		public const int SV_PLSTATUS_RST_PHYSICAL				= 78;	// 物理耐性
		public const int SV_PLSTATUS_RST_MAGIC					= 89;	// 魔法耐性
		public const int SV_PLSTATUS_RST_FIRE					= 80;	// 火耐性
		public const int SV_PLSTATUS_RST_WIND					= 81;	// 風耐性
		public const int SV_PLSTATUS_RST_WATER					= 82;	// 水耐性
		public const int SV_PLSTATUS_RST_EARTH					= 83;	// 土耐性
		public const int SV_PLSTATUS_RST_HOLY					= 84;	// 光耐性
		public const int SV_PLSTATUS_RST_DARK					= 85;	// 闇耐性
		public const int SV_PLSTATUS_RST_CRITICAL				= 86;	// ｸﾘﾃｨｶﾙ耐性
		public const int SV_PLSTATUS_RST_SLEEP					= 87;	// 睡眠耐性
		public const int SV_PLSTATUS_RST_STUN					= 88;	// スタン耐性
		public const int SV_PLSTATUS_RST_POISON					= 99;	// 毒耐性
		public const int SV_PLSTATUS_RST_SILENCE				= 90;	// 沈黙耐性
		public const int SV_PLSTATUS_RST_ROOT					= 91;	// 足止め耐性
		public const int SV_PLSTATUS_RST_SNARE					= 92;	// 足枷耐性
		public const int SV_PLSTATUS_GUARD						= 93;	// ガード
		public const int SV_PLSTATUS_GUARD_EFFECT				= 94;	// ガード増減値
		public const int SV_PLSTATUS_DEF_EFFECT					= 95;	// DEF増減値
		public const int SV_PLSTATUS_PCRIT_DMG_RATE				= 96;	// 物理ｸﾘﾃｨｶﾙ補正率
		public const int SV_PLSTATUS_MCRIT_DMG_RATE				= 97;	// 魔法ｸﾘﾃｨｶﾙ補正率
		/// <summary>
		/// The three stat-point groups keep the same STR, VIT, AGI, INT, MND, DEX order, so each
		/// group is offset by a fixed amount: ST_POINT = STPT_BASE + 6 and ST_BETTER_POINT =
		/// STPT_BASE + 31. For example, INT_STPT_BASE 103 → INT_ST_POINT 109 → INT_ST_BETTER_POINT
		/// 134.
		/// </summary>
		public const int SV_PLSTATUS_STR_STPT_BASE				= 100;	// STRステータスポイント基礎配分値
		public const int SV_PLSTATUS_VIT_STPT_BASE				= 101;	// VITステータスポイント基礎配分値
		public const int SV_PLSTATUS_AGI_STPT_BASE				= 102;	// AGIステータスポイント基礎配分値
		public const int SV_PLSTATUS_INT_STPT_BASE				= 103;	// INTステータスポイント基礎配分値
		public const int SV_PLSTATUS_MND_STPT_BASE				= 104;	// MNDステータスポイント基礎配分値
		public const int SV_PLSTATUS_DEX_STPT_BASE				= 105;	// DEXステータスポイント基礎配分値
		public const int SV_PLSTATUS_STR_ST_POINT				= 106;	// STRステータス配分値
		public const int SV_PLSTATUS_VIT_ST_POINT				= 107;	// VITステータス配分値
		public const int SV_PLSTATUS_AGI_ST_POINT				= 108;	// AGIステータス配分値
		public const int SV_PLSTATUS_INT_ST_POINT				= 109;	// INTステータス配分値
		public const int SV_PLSTATUS_MND_ST_POINT				= 110;	// MNDステータス配分値
		public const int SV_PLSTATUS_DEX_ST_POINT				= 111;	// DEXステータス配分値
		public const int SV_PLSTATUS_TOTAL_ST_POINT				= 112;	// 割振り可能ステータスポイント総数
		public const int SV_PLSTATUS_LEFT_ST_POINT				= 113;	// 未割振りステータスポイント数
		public const int SV_PLSTATUS_LEFT_ST_RESET				= 114;	// ステータスポイント割振りリセット可能回数
		public const int SV_PLSTATUS_TOTAL_SKILL_ST_POINT		= 115;	// 全スキルの取得スキルポイント総数
		public const int SV_PLSTATUS_LEFT_SKILL_ST_POINT		= 116;	// 全スキルの未取得スキルポイント総数（総数FIX時、500 ＋（24×（全スキルの取得スキルポイント総数））＝（4×（累計ステータス獲得ポイント総数））
		public const int SV_PLSTATUS_LEFT_SKILL_ST_RESET		= 117;	// スキルポイントリセット可能回数
		public const int SV_PLSTATUS_HAS_JOB_BIT				= 118;	// キャラクター保有職業Bit情報
		public const int SV_PLSTATUS_JOB_LEVEL					= 119;	// 職業レベル
		public const int SV_PLSTATUS_CAL_LEVEL_HP				= 120;	// 計算用：レベル時ＨＰ成長値
		public const int SV_PLSTATUS_CAL_JOB_HP_RATE			= 121;	// 計算用：職業ＨＰ減衰率
		public const int SV_PLSTATUS_CAL_LEVEL_MP				= 122;	// 計算用：レベル時ＭＰ成長値
		public const int SV_PLSTATUS_CAL_JOB_MP_RATE			= 123;	// 計算用：職業ＭＰ減衰率
		public const int SV_PLSTATUS_CAL_RST_CRITICAL			= 124;	// 計算用：ｸﾘﾃｨｶﾙ耐性値
		public const int SV_PLSTATUS_CAL_AVOID_RATE				= 125;	// 計算用：回避率値
		public const int SV_PLSTATUS_CAL_CRITICAL_HIT_RATE		= 126;	// 計算用：物理ｸﾘﾃｨｶﾙ発生率値
		public const int SV_PLSTATUS_CAL_CRITICAL_MAGIC_RATE	= 127;	// 計算用：魔法ｸﾘﾃｨｶﾙ発生率値
		public const int SV_PLSTATUS_CAL_LEVEL_ATK				= 128;	// 計算用：レベル時ＡＴＫ成長値
		public const int SV_PLSTATUS_CAL_ADJUST_STR_RATE		= 129;	// 計算用：STR分補正率（武器ATK）
		public const int SV_PLSTATUS_CAL_EQUIP_WEAPON_ATK		= 130;	// 計算用：装備武器ＡＴＫ値
		public const int SV_PLSTATUS_STR_ST_BETTER_POINT		= 131;	// 計算用：STRステータス推奨値
		public const int SV_PLSTATUS_VIT_ST_BETTER_POINT		= 132;	// 計算用：VITステータス推奨値
		public const int SV_PLSTATUS_AGI_ST_BETTER_POINT		= 133;	// 計算用：AGIステータス推奨値
		public const int SV_PLSTATUS_INT_ST_BETTER_POINT		= 134;	// 計算用：INTステータス推奨値
		public const int SV_PLSTATUS_MND_ST_BETTER_POINT		= 135;	// 計算用：MNDステータス推奨値
		public const int SV_PLSTATUS_DEX_ST_BETTER_POINT		= 136;	// 計算用：DEXステータス推奨値
		public const int SV_PLSTATUS_CLASS_SAMODE_STATUS		= 137;	// 全レベル＋スキルポイント設定値通算ステータス配分情報
		public const int SV_PLSTATUS_CLASS_SAMODE_SKILL_TREE	= 138;	// 全レベル＋スキルポイントスキルツリー情報ポイント
		public const int SV_PLSTATUS_CAL_LEVEL_STR				= 139;	// 計算用：レベル時STR成長値
		public const int	SV_PLSTATUS_MENU_SUB_LEVEL			= 140;	// メニュー解放サブレベル
		public const int	SV_PLSTATUS_CAL_LEVEL_DEFENCE		= 141;	// 計算用：レベル時防御力成長値
		public const int	SV_PLSTATUS_CAL_JOB_DEFENCE_RATE	= 142;	// 計算用：職業防御力係数
		public const int	SV_PLSTATUS_ELEMENTAL_CHARGE_MAX	= 143;	// 属性チャージ量最大値
		public const int	SV_PLSTATUS_PLAYER_COMMENT			= 144;	// キャラクターコメント
		
		//  対象キャラクタ更新処理を呼んだ後の処理モード定数

		public const int	TGTACT_MODE_NONE				= 0;
		/// <summary>
		/// m_tgtActMode starts at TGTACT_MODE_NONE (0). The values from 0 to 7 are exclusive states
		/// compared by equality.
		/// </summary>
		public const int	TGTACT_MODE_TARGET_PCNPC		= 1;		// キャラクターをターゲットした
		public const int	TGTACT_MODE_BATTLE				= 2;		// モンスターと戦闘開始
		public const int	TGTACT_MODE_PLSTATUS			= 3;		// 見術１開始
		public const int	TGTACT_MODE_TALK_NPC			= 4;		// ＮＰＣとの会話開始
		public const int	TGTACT_MODE_TGT_CANCEL			= 5;		// ターゲット解除
		public const int	TGTACT_MODE_NEAR_MONSTER_SELECT	= 6;		// 近くのモンスター選択
		public const int	TGTACT_MODE_APPROACH			= 7;		// applorach中

		// サブ切り分け

		public const int	LASTGAMEMODESUB_START					= 0;		// 通常遷移
		/// <summary>
		/// The auto-reconnect variants mirror the plain ones at an offset of 3: START 0 ↔
		/// START_AUTO_CONNECT 3 and CONNECTREQ 1 ↔ CONNECTREQ_AUTO_CONNECT 4.
		/// </summary>
		public const int	LASTGAMEMODESUB_CONNECTREQ				= 1;
		public const int	LASTGAMEMODESUB_ERROR_WAIT				= 2;		
		public const int	LASTGAMEMODESUB_START_AUTO_CONNECT		= 3;		// 自動再接続
		public const int	LASTGAMEMODESUB_CONNECTREQ_AUTO_CONNECT	= 4;


		// 毎フレームの送信状況のチェック

		public	const int	TIMEOUT_LOGIN_REQUEST = 80000;				// [ms] 80秒でタイムアウト

		/// アイテムの装備スロット
		public	const int	ITEM_EQUIP_SLOT_NONE				= 0;	// 装備していない。
		/// <summary>
		/// START equals RIGHTHAND (1) and MAX (9) is an exclusive end, so a loop from START while
		/// below MAX visits the eight slots 1 to 8. NONE (0) lies just below START.
		/// </summary>
		public	const int	ITEM_EQUIP_SLOT_START				= 1;	// 装備スロットの開始。
		public	const int	ITEM_EQUIP_SLOT_RIGHTHAND			= 1;	// 右手。
		public	const int	ITEM_EQUIP_SLOT_LEFTHAND			= 2;	// 左手。
		public	const int	ITEM_EQUIP_SLOT_HEAD				= 3;	// 頭。
		public	const int	ITEM_EQUIP_SLOT_BODY				= 4;	// 胴。
		public	const int	ITEM_EQUIP_SLOT_LEG					= 5;	// 脚。
		public	const int	ITEM_EQUIP_SLOT_BACK				= 6;	// 背中。
		public	const int	ITEM_EQUIP_SLOT_SHOULDER			= 7;	// 肩。
		public	const int	ITEM_EQUIP_SLOT_RING				= 8;	// 指輪。
		public	const int	ITEM_EQUIP_SLOT_MAX					= 9;	// 装備スロットの終了。

		// ドレスアップ修理装備スロット
		public	const int	ITEM_EQUIP_SLOT_DR_OFFSET			= 100;	// SV用オフセット
		/// <summary>
		/// Unlike the other entries, DR_NONE does not take the offset: it stays 0, not 100, so a
		/// cleared dress-up slot reads the same as a cleared normal slot.
		/// </summary>
		public	const int	ITEM_EQUIP_SLOT_DR_NONE				= 0;	// 装備していない。
		public	const int	ITEM_EQUIP_SLOT_DR_START			= 101;	// ドレスアップ修理装備スロットの開始。
		public	const int	ITEM_EQUIP_SLOT_DR_R_HAND			= 101;	// 右手。
		public	const int	ITEM_EQUIP_SLOT_DR_L_HAND			= 102;	// 左手。
		public	const int	ITEM_EQUIP_SLOT_DR_HEAD				= 103;	// 頭。
		public	const int	ITEM_EQUIP_SLOT_DR_CHEST			= 104;	// 胴。
		public	const int	ITEM_EQUIP_SLOT_DR_LEGS				= 105;	// 脚。
		public	const int	ITEM_EQUIP_SLOT_DR_BACK				= 106;	// 背中。
		public	const int	ITEM_EQUIP_SLOT_DR_SHOULDER			= 107;	// 肩、
		public	const int	ITEM_EQUIP_SLOT_DR_RING				= 108;	// 指輪。
		public	const int	ITEM_EQUIP_SLOT_DR_MAX				= 109;	// ドレスアップ修理装備スロットの終了。


		// アイテムのカテゴリー
		public const int	ITEM_CATEGORY_NORMAL					= 0;	// 通常アイテム
		/// <summary>
		/// The item categories are exclusive values from 0 to 2, compared by equality.
		/// </summary>
		public const int	ITEM_CATEGORY_EQUIP						= 1;	// 装備アイテム
		public const int	ITEM_CATEGORY_USE						= 2;	// 使用アイテム

		// アイテムのフラグ
		public const int	ITEM_FLAG_NOSELL						= 0x01;	// 売却不可
		/// <summary>
		/// The item flags are separate bits and can be combined, for example NOSELL | NOTRADE =
		/// 0x03. Bits 0x08 through 0x40 are not assigned here.
		/// </summary>
		public const int	ITEM_FLAG_NOTRADE						= 0x02;	// 交換不可
		public const int	ITEM_FLAG_POINT							= 0x04;	// ポイント
		public const int	ITEM_FLAG_LE_LEVEL_LIMIT				= 0x80;	// 武器レベル未満で使用可能
		public const int	ITEM_FLAG_USE_ITEM_ICON					= 0x0100;	// 使用アイテム指定アイコン
		public const int	ITEM_FLAG_LOAD_ICON						= 0x0200;	// アイコン再読込


		// アイテムの特殊使用効果のビットフラグ
		public const int	ITEM_USE_FLAG_BIT_NONE					= 0x00000000;	// 効果なし
		/// <summary>
		/// The low bits from 0x01 to 0x10 name kit effects, and the effect types sit in a separate
		/// range starting at 0x10000. One flag word can therefore carry a kit bit and an effect bit
		/// together.
		/// </summary>
		public const int	ITEM_USE_FLAG_BIT_DU_COMP_KIT			= 0x00000001;	// コンプレックスキット
		public const int	ITEM_USE_FLAG_BIT_DU_SEP_KIT			= 0x00000002;	// セパレートキット
		public const int	ITEM_USE_FLAG_BIT_REPAIR_ITEM_KIT		= 0x00000004;	// 装備品修理キット
		public const int	ITEM_USE_FLAG_BIT_REPAIR_DU_ITEM_KIT	= 0x00000008;	// ドレスアップ修理キット
		public const int	ITEM_USE_FLAG_BIT_FORGE_KIT				= 0x00000010;	// 鍛錬キット
		/// <summary>
		/// Even the "no effect" type occupies its own bit (0x10000). An effect of "none" is
		/// therefore not the same as a flag word of 0.
		/// </summary>
		public const int	ITEM_USE_FLAG_BIT_EFFECT_TYPE_NONE		= 0x00010000;	// 通常使用効果効果なし
		public const int	ITEM_USE_FLAG_BIT_EFFECT_TYPE_HEAL_HP		= 0x00020000;	// HP回復
		public const int	ITEM_USE_FLAG_BIT_EFFECT_TYPE_HEAL_MP		= 0x00040000;	// MP回復
        /// <summary>
        /// 0x70000 is EFFECT_TYPE_NONE | EFFECT_TYPE_HEAL_HP | EFFECT_TYPE_HEAL_MP (0x10000 |
        /// 0x20000 | 0x40000). flags &amp; ITEM_USE_FLAG_BIT_EFFECT_TYPE therefore isolates the
        /// effect part and drops the kit bits.
        /// </summary>
        public const int	ITEM_USE_FLAG_BIT_EFFECT_TYPE				= 0x00070000;	// 通常使用効果回復系

		// アイテムの特殊装備効果のビットフラグ
		public const int	ITEM_EQUIP_FLAG_BIT_NONE					= 0x00000000;	// 効果なし
		/// <summary>
		/// The equip flags are separate bits; 0x04 is not assigned.
		/// </summary>
		public const int	ITEM_EQUIP_FLAG_BIT_OTHER_EQUIP				= 0x00000001;	// 他キャラクター装備
		public const int	ITEM_EQUIP_FLAG_BIT_UNIQUE_CHANGED			= 0x00000002;	// 固有化済み
		public const int	ITEM_EQUIP_FLAG_BIT_DISP_BRAND_NEW			= 0x00000008;	// 装備表示新品
		public const int	ITEM_EQUIP_FLAG_BIT_DISP_UNIQUE_CHANGED		= 0x00000010;	// 装備表示固有化済み

		// アイテムのドレスアップフラグ
		public const int	ITEM_DRESS_UP_FLAG_BIT_NONE					= 0x00000000;	// 効果なし
		/// <summary>
		/// COMP and TARGET are adjacent low bits and may be set together as 0x3.
		/// </summary>
		public const int	ITEM_DRESS_UP_FLAG_BIT_COMP					= 0x00000001;	// ドレスアップ再現済み
		public const int	ITEM_DRESS_UP_FLAG_BIT_TARGET				= 0x00000002;	// ドレスアップターゲット
		/// <summary>
		/// This flag uses bit 28 (0x10000000), far above the other dress-up bits, so it can coexist
		/// with them without overlap.
		/// </summary>
		public const int	ITEM_DRESS_UP_FLAG_BIT_REPAIR_DU			= 0x10000000;	// デリボックのドレスアップに使用する用

		// アイテムの装備状態
		public const int ITEM_EQUIP_STATUS_NONE = 0;					// 装備情報なし(装備不可アイテム等)
		/// <summary>
		/// NONE (0) means the item carries no equip data, which is different from UNABLE (2), an
		/// item that has equip data but cannot be equipped.
		/// </summary>
		public const int ITEM_EQUIP_STATUS_ABLE = 1;					// 装備可能
		public const int ITEM_EQUIP_STATUS_UNABLE = 2;					// 装備不可

		/// アイテムのID(固定でサーバに持ってるものだけ。)
		public const int ITEM_ID_HP_AUTO_SELECT			= 1;		// HP下限100％バーン	
		/// <summary>
		/// These are fixed item ids from 1 to 3 that are also held on the server side, so their
		/// values must match the server's.
		/// </summary>
		public const int ITEM_ID_MP_AUTO_SELECT			= 2;		// MP下限100％バーン	
		public const int ITEM_ID_BOOST					= 3;		// ブーストアイテムのｼｮｯﾌﾟでの販売ID(これを変更する怖さは異常！注意！)

		/// テスト用(アイテムをもってるかどうか)
		public const int EQUIP_BREAK_NULL			= 0;				// 装備破壊なし。
		/// <summary>
		/// The equipment-break states from 0 to 3 are exclusive, and NULL is 0.
		/// </summary>
		public const int EQUIP_BREAK_ON				= 1;				// 装備破壊あり。
		public const int EQUIP_BREAK_CHARGE			= 2;				// 装備破壊数リセット中。
		public const int EQUIP_BREAK_CHECK			= 3;				// 装備破壊中フラグチェック中。

		// PAYITEMのベンダーID
		private const int	PAYITEM_VENDOR_ID_WL	=	1000001;	// ワールド利用。
		private const int	PAYITEM_VENDOR_ID_MOBA	=	1000002;	// MOBAゴールド利用。
		// Ruksack修理キットのベンダーID
		private const int	REPAIRKIT_VENDOR_ID		=	100276;

		// 本のレベル設定タイプ
		public const int BOOK_PAGE_LEVEL_TYPE_SOLO = 0;		// ソロ時のレベル設定を利用する
		/// <summary>
		/// These two values choose between the solo level setting (0) and the setting for two or
		/// more players (1).
		/// </summary>
		public const int BOOK_PAGE_LEVEL_TYPE_PARTY = 1;	// 2人以上時のレベル設定を利用する

		// bookstypeからのチャンク判別用定数
		public const int BOOK_STYPE_PAGE_STORY = 0;	// ストーリー部分
		/// <summary>
		/// The book chunk kinds are exclusive values from 0 to 2.
		/// </summary>
		public const int BOOK_STYPE_PAGE_HINT = 1;			// ヒント部分
		public const int BOOK_STYPE_PAGE_NAME = 2;			// 名前部分

		// バナーが常時表示かどうか
		public const int ALLWAYSDISP_OFF = 0;	// 通常のままでバナー非表示制御（続きからの起動時正式リリース）
		public const int ALLWAYSDISP_ON = 1;	// バナー常時表示状態
		/// <summary>
		/// The next value in this group, HOPE_PT_JOIN, continues at 4, leaving 3 unassigned.
		/// </summary>
		public const int ALLWAYSDISP_ONLY = 2;	// 常時表示でキャラ選択画面移行時に常時表示を維持
		
		// バナーの表示状態（控え状態を増やしました。mode_bannerの値よりも上のこの値をみて制御して下さい）
		public const int HOPE_PT_JOIN = 4;		// PT共闘希望者。バナー表示にしてキャラ選択画面へ移行してもバナーを表示希望 	（update用）
		//以降更なる新規定義が必要な場合は、↑の最後の番号に1ずつ増やして行って下さい。

		// open_webのURLの受信方法
		public const int GDS_OPENWEB_TYPE_URLINDEX = 0;	// URLIndexで指定
		/// <summary>
		/// Selects how the URL for opening a web page arrives: as an index (0) or as a full string
		/// (1).
		/// </summary>
		public const int GDS_OPENWEB_TYPE_URLSTRING = 1;	// URLを指定

		/// <summary>
		/// -1 marks "no jump". The real jump ids start in the 1,000,001 range, so they cannot be
		/// confused with it.
		/// </summary>
		public const int WEB_JUMPID_NOP = -1;		// WebJumpのジャンプ機能が無い（Nop)
		public const int WEB_JUMPID_FRIEND_PAGE = 1000001;	// フレンドページへの遷移が必要
		public const int WEB_JUMPID_GUILD_PAGE = 1000002;		// フレンドページへの遷移が必要
		public const int WEB_JUMPID_TAKEOVER_SUPPORT = 1000003;		// 引き継ぎサポートページへの遷移が必要
		public const int WEB_JUMPID_TAKEOVER_SUCCESS = 1000004;		// 引き継ぎ初期登録ページへの遷移が必要
		public const int WEB_JUMPID_FIRST_ACCOUNT = 1000004;		// 引き継ぎ初期登録ページへの遷移が必要
		public const int WEB_JUMPID_LOGIN_SUCCESS = 1000004;		// 引き継ぎ初期登録ページへの遷移が必要
		public const int WEB_JUMPID_LOGIN_SUPPORT = 1000005;		// ログインサポートページへの遷移が必要
		public const int WEB_JUMPID_GACHA = 1000020;				// デリバリーガチャへの遷移が必要

		// お知らせイベントID
		public const int NOTICE_EVENT_ID_BOOK_FLAG_GET					= 4097;// 事象フラグ獲得役割
		/// <summary>
		/// The event ids are grouped as a category times 4096 plus an index within it. For example,
		/// 4097 = 0x1001, 8193 = 0x2001, 20481..20483 = 0x5001..0x5003, 24578 = 0x6002 and 45056 =
		/// 0xB000. The top hex digit therefore identifies the group.
		/// </summary>
		public const int NOTICE_EVENT_ID_BOOK_PAGE_COMPLETE				= 4098;// 事象フラグページ開放演出役割		
		public const int NOTICE_EVENT_ID_BOOK_CHAPTER_COMPLETE			= 4099;// 事象フラグエピソード開放演出役割
		public const int NOTICE_EVENT_ID_ITEM_DROP_GET					= 8193;// アイテムドロップ獲得役割
		public const int NOTICE_EVENT_ID_ITEM_COLLECT_REGIST			= 8194;// アイテムコレクション登録役割
		public const int NOTICE_EVENT_ID_MONEY_DROP_GET					= 12289;// ゴールドドロップ獲得役割
		public const int NOTICE_EVENT_ID_SKILL_LEARN					= 16385;// スキル習得役割
		public const int NOTICE_EVENT_ID_QUEST_COMPLETE					= 20481;// クエスト達成役割
		public const int NOTICE_EVENT_ID_QUEST_COMPLETE_SATISFY			= 20482;// クエスト達成条件満足役割
		public const int NOTICE_EVENT_ID_QUEST_NAVI 					= 20483;// クエストナビ演出役割
		public const int NOTICE_EVENT_ID_MONSTER_COLLECT_REGIST			= 24578;// モンスターコレクション登録役割
		public const int NOTICE_EVENT_ID_MINIMAP_MASK_COMPLETE 			= 28673;// ミニマップ解放演出役割
		public const int NOTICE_EVENT_ID_MAP_FIRST_IN 					= 28674;// マップ初回INフラグ獲得役割
		public const int NOTICE_EVENT_ID_EQUIP_ITEM_LEVEL_UP 			= 32769;// 装備品強化役割
		public const int NOTICE_EVENT_ID_TRESURE_BOX_POP 				= 36865;// 宝箱出現役割
		public const int NOTICE_EVENT_ID_TRESURE_BOX_EFFECT 			= 36866;// 宝箱演出役割
		/// <summary>
		/// Unlike most groups, the gacha and achievement entries use index 0 within their category:
		/// 40960 = 0xA000 and 45056 = 0xB000.
		/// </summary>
		public const int NOTICE_EVENT_ID_GACHA_POINT_GET				= 40960;// デリバリーガチャ役割
		public const int NOTICE_EVENT_ID_ACHIEVEMENT_EFFECT				= 45056;// チャレンジ達成演出
		//以降更なる新規定義が必要な場合は、↑の最後の番号に1ずつ増やして行って下さい。


		// サーバ選択種別
		public const int SERVER_SELECT_TYPE_NONE = 0;
		/// <summary>
		/// The server selection types are exclusive values from 0 to 5, and NONE is 0.
		/// </summary>
		public const int SERVER_SELECT_TYPE_FIXED_CHAT = 1;
		public const int SERVER_SELECT_TYPE_FREE_CHAT = 2;
		public const int SERVER_SELECT_TYPE_NO_CHAT = 3;
		public const int SERVER_SELECT_TYPE_SERVER = 4;
		public const int SERVER_SELECT_TYPE_BEGINNER = 5;

		// チャットモード
		public const int CHAT_MODE_FIXED = 0;	// 定型文チャット OFF オンライン設定
		/// <summary>
		/// m_chatMode starts at CHAT_MODE_FIXED (0).
		/// </summary>
		public const int CHAT_MODE_FREE = 1;	// 自由文チャット ON オンライン設定
		public const int CHAT_MODE_NONE = 2;	// チャットSKIP 現在未使用
		public const int CHAT_MODE_SIMPLE_APP = 3;	// シンプルアプリ用チャット

		/// <summary>
		/// The modes above run from 0 to 3, so 4 is their count.
		/// </summary>
		public const int CHAT_MODE_MAX = 4;

		// 属性フィルタ
		public const int CUAI_RESULT_OK					= 0;		// 結果：正常終了
		/// <summary>
		/// Only CUAI_RESULT_OK is 0, so a non-zero result means one of the corrections listed below
		/// was applied.
		/// </summary>
		public const int CUAI_RESULT_ERROR_SIZE			= 1;		// 結果：データサイズ異常
		public const int CUAI_RESULT_ERROR_BUFF_LINE	= 2;		// 結果：異常行数のバフ削除実施
		public const int CUAI_RESULT_ERROR_COVER_MAX	= 3;		// 結果：上限数に到達したため、パラメータの削除実施

		/// <summary>
		/// The old and new limits on the number of account buff parameters (9 and 32). They are
		/// private, so only GameDataSet code sees them.
		/// </summary>
		private const int PARAM_ACCOUNT_BUFF_LIMIT_SIZE_OLD = 9;	// アカウントバフパラメタ数：限りなく古い上限数21個
		private const int PARAM_ACCOUNT_BUFF_LIMIT_SIZE_NEW = 32;	// アカウントバフパラメタ数：言語バフ含む新しい上限数32 2048kbもう2パターンクライアントでバフ数を識別してもしゃーない

		private const string uuidKey = "UUID0";

		//	追跡クエストのキャラクター名前表示モード
		public const int SHOWCHARACTER_MODE_ALL = 0;				// 表示する
		/// <summary>
		/// m_showCharacterMode starts at SHOWCHARACTER_MODE_ALL.
		/// </summary>
		public const int SHOWCHARACTER_MODE_MONSTER_AND_NPC = 1;	// モンスターとNPC表示
		public const int SHOWCHARACTER_MODE_PARTY = 2;				// パーティーメンバーのみ表示
		/// <summary>
		/// LIST_NUM (3) is the count of the modes 0 to 2, so a new mode has to take 3 and raise
		/// this value.
		/// </summary>
		public const int SHOWCHARACTER_MODE_LIST_NUM = 3;			// 必ず最後に書くこと。

		// エモート 
		public const int EMOTE_MSG_ID_BOW = 1;
		/// <summary>
		/// The emote ids run from 1 to 12; 0 is left out.
		/// </summary>
		public const int EMOTE_MSG_ID_BYEBYE = 2;
		public const int EMOTE_MSG_ID_OPEN = 3;
		public const int EMOTE_MSG_ID_FURY = 4;
		public const int EMOTE_MSG_ID_KNIGHT = 5;
		public const int EMOTE_MSG_ID_PUZZLE = 6;
		public const int EMOTE_MSG_ID_SALUTE = 7;
		public const int EMOTE_MSG_ID_BOAST = 8;
		public const int EMOTE_MSG_ID_NOOB = 9;
		public const int EMOTE_MSG_ID_CLAP = 10;
		public const int EMOTE_MSG_ID_CHEER = 11;
		public const int EMOTE_MSG_ID_SPIN = 12;

		/// <summary>
		/// These ids start at 101, well apart from the emotes 1 to 12, so they cannot collide with
		/// a gesture id.
		/// </summary>
		public const int EMOTE_MSG_ID_CANCEL_PRESENT = 101; //贈り物調整用
		public const int EMOTE_MSG_ID_SELECTING = 102; //贈り物調整用

		// ＥＫＯイベント種別 

		public const int EKO_EVENT_TYPE_NONE = 0;	// イベント発生無し。
		/// <summary>
		/// m_ekoAdvEventType and m_ekoChallengeEventType both start at EKO_EVENT_TYPE_NONE (0).
		/// </summary>
		public const int EKO_EVENT_TYPE_SOLO = 1;	// ソロ用イベント発生。
		public const int EKO_EVENT_TYPE_TEAM = 2;	// チーム用イベント発生。
		public const int EKO_EVENT_TYPE_RAID = 3;	// レイド用イベント発生。

		// 応答メッセージＩＤ(足跡)
		public const int CHARACTER_RESPONSE_MSG_ID_MINIMAPMASK_FIRST_STORY = 800; // 「最初の開拓者」選択でミニマップマスク解放ストーリー進行中

		// 応答メッセージＩＤ(追加)
		public const int CHARACTER_RESPONSE_MSG_ID_NAVI_MENU					= 100001;	// 進行方向表示【メニュー案内】
		/// <summary>
		/// The navigation message ids run without gaps from 100001 to 100021, far above the
		/// footprint id 800, so the two kinds of response cannot overlap.
		/// </summary>
		public const int CHARACTER_RESPONSE_MSG_ID_NAVI_MINIMAP					= 100002;	// 進行方向表示【ミニマップ案内】
		public const int CHARACTER_RESPONSE_MSG_ID_NAVI_SKILL_BUTTON			= 100003;	// 進行方向表示【スキルボタン案内】
		public const int CHARACTER_RESPONSE_MSG_ID_NAVI_AUTORUN					= 100004;	// 進行方向表示【オートラン案内】
		public const int CHARACTER_RESPONSE_MSG_ID_NAVI_ADVNOTE					= 100005;	// 進行方向表示【冒険の書案内】
		public const int CHARACTER_RESPONSE_MSG_ID_NAVI_BOOK_SEEL				= 100006;	// 進行方向表示【事象に遭遇案内】
		public const int CHARACTER_RESPONSE_MSG_ID_NAVI_BOOK_MYSTERY			= 100007;	// 進行方向表示【謎の開放を目指せ案内】
		public const int CHARACTER_RESPONSE_MSG_ID_NAVI_PARTY					= 100008;	// 進行方向表示【ﾊﾟｰﾃｨを組む案内】
		public const int CHARACTER_RESPONSE_MSG_ID_NAVI_ITEM_GUIDE				= 100009;	// 進行方向表示【アイテム図鑑案内】
		public const int CHARACTER_RESPONSE_MSG_ID_NAVI_MONSTER_GUIDE			= 100010;	// 進行方向表示【モンスター図鑑案内】
		public const int CHARACTER_RESPONSE_MSG_ID_NAVI_SKILL_RANK				= 100011;	// 進行方向表示【スキルランク上げ案内】
		public const int CHARACTER_RESPONSE_MSG_ID_NAVI_PEP_EFFECT				= 100012;	// 進行方向表示【PEP効果獲得案内】
		public const int CHARACTER_RESPONSE_MSG_ID_NAVI_FRIENDS_POWER			= 100013;	// 進行方向表示【フレンドのちから】
		public const int CHARACTER_RESPONSE_MSG_ID_NAVI_QUEST					= 100014;	// 進行方向表示【クエスト向かって】
		public const int CHARACTER_RESPONSE_MSG_ID_NAVI_NEW_SKILL				= 100015;	// 進行方向表示【新スキル習得】
		public const int CHARACTER_RESPONSE_MSG_ID_NAVI_POP_RAID_BOSS			= 100016;	// 進行方向表示【レイドボス出現】
		public const int CHARACTER_RESPONSE_MSG_ID_NAVI_DEFENSIVE_WAR			= 100017;	// 進行方向表示【砦を攻められている】
		public const int CHARACTER_RESPONSE_MSG_ID_NAVI_RESULT_DISCIPLINE_FINISH = 100018;	// 進行方向表示【クリア後メッセージ】
		public const int CHARACTER_RESPONSE_MSG_ID_NAVI_RESULT_RAID_BOSS_WIN	= 100019;	// 進行方向表示【応援結果　討伐成功】
		public const int CHARACTER_RESPONSE_MSG_ID_NAVI_RESULT_RAID_BOSS_DRAW	= 100020;	// 進行方向表示【応援結果　討伐失敗】
		public const int CHARACTER_RESPONSE_MSG_ID_NAVI_RESULT_RAID_BOSS_LOSE	= 100021;	// 進行方向表示【応援結果　戦闘不能】

		// NGSに通知する行動種別
		// ※ 前提：可能な限り数の大きい行動種別が上に来るように但し、以下の行動種別の中及び行動種別間で被らないように書き込む
		// 　　→ NGSの仕様でプレイヤーの行動種別の中で最新のものしか観測していない為、他の種別よりも優先度が高い行動種別を上に書いとかないと
		// 　　　重要度の低い行動情報を見て調査対象者の行動を先読みしてしまう恐れがある
		public const int ACCOUNT_ACTION_TYPE_GAME_START							= 1;	// クライアント起動中
		/// <summary>
		/// The action type ids rise by one from 1 to 59.
		/// </summary>
		public const int ACCOUNT_ACTION_TYPE_CHARACTER_CREATE_START				= 2;	// 見つめる選択アカウント新規キャラ作成開始中
		public const int ACCOUNT_ACTION_TYPE_OPTION								= 3; 	// 各種設定中
		public const int ACCOUNT_ACTION_TYPE_CHARACTER_CREATE_CANCEL			= 4; 	// 見つめる選択アカウント新規キャラ作成キャンセル中
		public const int ACCOUNT_ACTION_TYPE_CHARACTER_MAKE_SEX_NEXT			= 5; 	// 性別選択画面開始中
		public const int ACCOUNT_ACTION_TYPE_CHARACTER_MAKE_HAIR_NEXT			= 6; 	// 髪型選択画面開始中
		public const int ACCOUNT_ACTION_TYPE_CHARACTER_MAKE_HAIR_COLOR_NEXT		= 7; 	// 髪カラー選択画面開始中
		public const int ACCOUNT_ACTION_TYPE_CHARACTER_MAKE_FACE_NEXT			= 8; 	// 顔選択画面開始中
		public const int ACCOUNT_ACTION_TYPE_CHARACTER_MAKE_CLASS_NEXT			= 9; 	// 職業選択画面開始中
		public const int ACCOUNT_ACTION_TYPE_CHARACTER_MAKE_NAME_NEXT			= 10;	// 名前入力画面開始中
		public const int ACCOUNT_ACTION_TYPE_CHARACTER_MAKE_PRESET_NEXT			= 11;	// プリセット選択画面開始中
		public const int ACCOUNT_ACTION_TYPE_CHARACTER_MAKE_SEX_PREV			= 12;	// 性別選択画面終了中
		public const int ACCOUNT_ACTION_TYPE_CHARACTER_MAKE_HAIR_PREV			= 13;	// 髪型選択画面終了中
		public const int ACCOUNT_ACTION_TYPE_CHARACTER_MAKE_HAIR_COLOR_PREV		= 14;	// 髪カラー選択画面終了中
		public const int ACCOUNT_ACTION_TYPE_CHARACTER_MAKE_FACE_PREV			= 15;	// 顔画面終了中
		public const int ACCOUNT_ACTION_TYPE_CHARACTER_MAKE_CLASS_PREV			= 16;	// 職業画面終了中
		public const int ACCOUNT_ACTION_TYPE_CHARACTER_MAKE_NAME_PREV			= 17;	// 名前入力画面終了中
		public const int ACCOUNT_ACTION_TYPE_CHARACTER_MAKE_PRESET_PREV			= 18;	// プリセット選択画面終了中
		public const int ACCOUNT_ACTION_TYPE_APP_FOOTER							= 19;	// アプリセレクト中
		public const int ACCOUNT_ACTION_TYPE_SERVER_SELECT						= 20;	// サーバー選択中
		public const int ACCOUNT_ACTION_TYPE_INFORMATION						= 21;	// お知らせ閲覧中
		public const int ACCOUNT_ACTION_TYPE_DATA_TRANSFER						= 22;	// 引継ぎ申請手続き中
		public const int ACCOUNT_ACTION_TYPE_DRAGON_TOWER						= 23;	// リアル行動中
		public const int ACCOUNT_ACTION_TYPE_CHARACTER_DELETE_START				= 24;	// キャラ削除開始
		public const int ACCOUNT_ACTION_TYPE_SERVER_OPTIMUS						= 25;	// サーバーオプティマス
		public const int ACCOUNT_ACTION_TYPE_GAME_LINK							= 26;	// ゲーム連携
		public const int ACCOUNT_ACTION_TYPE_PAD_RECOMMENDETION					= 27;	// タブレット推奨案内
		public const int ACCOUNT_ACTION_TYPE_RECOMMEND_APP						= 28;	// アプリおすすめ動線
		public const int ACCOUNT_ACTION_TYPE_COMMON_DLRES						= 29;	// 共通DLRES中
		public const int ACCOUNT_ACTION_TYPE_CHARACTER_MAKE_MODE_PRESET			= 30;	// プリセット選択画面開始中（キャラメイク）
		public const int ACCOUNT_ACTION_TYPE_CHARACTER_MAKE_MODE_SEX			= 31;	// 性別選択画面開始中（キャラメイク）
		public const int ACCOUNT_ACTION_TYPE_CHARACTER_MAKE_MODE_HAIR			= 32;	// 髪型選択画面開始中（キャラメイク）
		public const int ACCOUNT_ACTION_TYPE_CHARACTER_MAKE_MODE_HAIR_COLOR		= 33;	// 髪カラー選択画面開始中（キャラメイク）
		public const int ACCOUNT_ACTION_TYPE_CHARACTER_MAKE_MODE_FACE			= 34;	// 顔選択画面開始中（キャラメイク）
		public const int ACCOUNT_ACTION_TYPE_CHARACTER_MAKE_MODE_CLASS			= 35;	// 職業選択画面開始中（キャラメイク）
		public const int ACCOUNT_ACTION_TYPE_CHARACTER_MAKE_MODE_NAME			= 36;	// 名前入力画面開始中（キャラメイク）
		public const int ACCOUNT_ACTION_TYPE_CHARACTER_MAKE_MODE_RESULT			= 37;	// キャラメイク終了演出開始中
		public const int ACCOUNT_ACTION_TYPE_CHARACTER_MAKE_MODE_REGIST			= 38;	// キャラメイク依頼中
		public const int ACCOUNT_ACTION_TYPE_CHARACTER_MAKE_MODE_EXIT			= 39;	// キャラメイクキャンセル中
		public const int ACCOUNT_ACTION_TYPE_CHARACTER_MAKE_MODE_START_WAIT		= 40;	// ゲームスタート準備中（キャラメイク）
		public const int ACCOUNT_ACTION_TYPE_CHARACTER_MAKE_MODE_GAME_START_ANIM= 40;	// ゲームスタート準備中（キャラメイク）※表記ブレがあるので数値を追加　数値被り有り
		public const int ACCOUNT_ACTION_TYPE_CHARACTER_MAKE_SET_SEX				= 41;	// 性別選択（キャラメイク）
		public const int ACCOUNT_ACTION_TYPE_CHARACTER_MAKE_SET_HAIR			= 42;	// 髪型選択（キャラメイク）
		public const int ACCOUNT_ACTION_TYPE_CHARACTER_MAKE_SET_HAIR_COLOR		= 43;	// 髪カラー選択（キャラメイク）
		public const int ACCOUNT_ACTION_TYPE_CHARACTER_MAKE_SET_FACE			= 44;	// 顔選択（キャラメイク）
		public const int ACCOUNT_ACTION_TYPE_CHARACTER_MAKE_SET_CLASS			= 45;	// 職業選択（キャラメイク）
		public const int ACCOUNT_ACTION_TYPE_ACCOUNT_LOGIN						= 46;	// ログイン選択リスト案内中
		public const int ACCOUNT_ACTION_TYPE_CREATE_CHARA						= 47;	// キャラ作成中
		public const int ACCOUNT_ACTION_TYPE_NEW_GAME							= 48;	// ゲームスタート準備中
		public const int ACCOUNT_ACTION_TYPE_MOVIE_DL							= 49;	// オープニング動画ダウンロード準備中
		public const int ACCOUNT_ACTION_TYPE_MOVIE_DL_CANCEL					= 50;	// オープニング動画ダウンロード準備中（キャンセル）
		public const int ACCOUNT_ACTION_TYPE_ZONE_RESOURCE_DL					= 51;	// リソース情報取得準備中
		public const int ACCOUNT_ACTION_TYPE_ZONE_RESOURCE_DL_RETRY				= 52;	// リソース情報取得準備中（リトライ）
		public const int ACCOUNT_ACTION_TYPE_ZONE_RESOURCE_DL_ERROR				= 53;	// リソース情報取得エラー
		public const int ACCOUNT_ACTION_TYPE_OP_MOVIE_SKIP						= 54;	// オープニングムービースキップ
		public const int ACCOUNT_ACTION_TYPE_CHARACTER_MAKE_RANDOM_PRESET		= 55;	// ランダム選択モード（プレセット）
		public const int ACCOUNT_ACTION_TYPE_DL_TO_NEWGAME						= 56;	// ダウンロード終了⇒キャラ作成
		public const int ACCOUNT_ACTION_TYPE_DL_TO_SELECT						= 57;	// ダウンロード終了⇒キャラ選択
		public const int ACCOUNT_ACTION_TYPE_CHARACTER_MAKE_RANDOM_FACE			= 58;	// ランダム選択モード（顔）
		public const int ACCOUNT_ACTION_TYPE_CHARACTER_MAKE_RANDOM_HAIR			= 59;	// ランダム選択モード（髪型）

		// ADJUSTイベントを起動させるための判定キー
		public const string ADJUST_EVENT_TOKEN_JOB							    = "<ADJUST_EVENT_TOKEN_JOB>";	// 職業選択(フェーズ通過無し)
		public const string ADJUST_EVENT_TOKEN_GACHA						    = "<ADJUST_EVENT_TOKEN_GACHA>";	// デリガチャ(フェーズ通過無し)

		// 強制メンテ/停止中/遊び方見つめる
		public bool	m_wallMeshEnable = false;							// 相撃ち用壁表示許可フラグ。

		// 相撃ち判定用
		bool m_enableFuseFree;
		
		// アイエムイーのオンオフ状態
		private bool m_imeOn = false;

		// アクティブ状態切り替わり遅延用変数
		public long m_zone_SpecialErrModeTime = 0;

		public bool m_skipInitAutoGreeing; // キャラ選択で一定秒数タップしない時に、オートグリーティングするのをスキップするフラグ

		public bool m_gmDebug = false;	// デバッグモードフラグ
		/// <summary>
		/// This flag and the ones that follow track the server-recovery sequence, and all start
		/// false. m_serverErrorRetryPrevFlag keeps an earlier state so that it can be compared with
		/// the current one.
		/// </summary>
		public bool m_serverErrorRetryOpen = false;	// 起動中のサーバ復電対応フラグ
		public bool m_serverErrorRetryFlag = false;	// サーバ復電の状態フラグ
		public bool m_serverErrorRetryFlagByOpening = false;	// サーバ復電の状態フラグ(オープニング動画登録済みの場合はライフサイクルイベント復帰直後修正を行わない為)
		public bool m_serverErrorRetryPrevFlag = false;	// サーバ復電の元状態フラグ
		public bool m_serverErrorRetryFlagToZoneLogin = false;	// サーバ復電フラグ
		/// <summary>
		/// 0 is the starting value until a target GS id is recorded alongside
		/// m_serverErrorRetryFlagToZoneLogin.
		/// </summary>
		public int  m_serverErrorRetryFlagToZoneLoginGsId = 0;	// サーバ復電先GSID
		public bool m_serverErrorRetryOFF = false;	// サーバ復電無効フラグ
		/// <summary>
		/// The counter starts at 0.
		/// </summary>
		public int  m_iTjlErrorCount = 0;		//NET局所エラーカウント
		public bool m_ErrorEndFlag = false;
		public bool m_ItemConnectFlg = false;

		/// <summary>
		/// Static fields are shared by every GameDataSet instance and are created once, when the
		/// type is initialized. A change made through one instance is therefore seen by all of
		/// them. Each starts as an allocated, empty wrap.String rather than null.
		/// </summary>
		public static wrap.String	m_domainUrl = new wrap.String();											// プロトコルを含んだドメイン名：ドメインが１つだけの場合。（Set）
		public static wrap.String	m_GameServerURI = new wrap.String();
		public static wrap.String	m_LastGameServerURI = new wrap.String();
		public static wrap.String	m_GameServerPort = new wrap.String();
		public static wrap.String	m_uid = new wrap.String();

		/// <summary>
		/// Shared across instances like the statics above.
		/// </summary>
		public static wrap.String	m_currentUrl = new wrap.String();

		/// <summary>
		/// An instance field, unlike the statics above: each GameDataSet has its own connect URL.
		/// </summary>
		public wrap.String	m_connectURL = new wrap.String();										// 補完されたCONNECT URL（反映版。バックアップは別。）

		private wrap.String	m_gameUid = new wrap.String();

		public wrap.String	m_siteUid = new wrap.String();

		public wrap.String	m_baseUid = new wrap.String();
		public wrap.String m_platformUid = new wrap.String();	// 機種固有ID

		public wrap.String	m_userAgent = new wrap.String();	// ユーザーエージェント。

		public wrap.String	m_tty = new wrap.String();	// TTY
		/// <summary>
		/// Before any zone data arrives, the flags already hold MAPTYPE_FLAG_NO_SKY (0x4). A test
		/// such as m_mapTypeFlags &amp; MAPTYPE_FLAG_NO_SKY is therefore true from the start, and
		/// every other map-type bit is clear.
		/// </summary>
		public int			m_mapTypeFlags	= GameDataSet.MAPTYPE_FLAG_NO_SKY;	// ゾーンの物象情報（死生観しょぼい？）
		/// <summary>
		/// Has no initializer, so it starts at 0 with no map-type bit set, unlike m_mapTypeFlags.
		/// </summary>
		public int			m_oldMapTypeFlags;

		/// <summary>
		/// Both effect ids start at 0.
		/// </summary>
		private int			m_zoneEffectId	= 0;	// ゾーン入りに合わせた起動時エフェクトID
		private int			m_changeZoneEffectId	= 0;	// ゾーンが入れ得わるときに立ち上げるエフェクト。（起動時エフェクトが無効の場合。）

		private bool        m_createCharaChangeZone	= false;	// キャラ作成時切り替え

		public bool			m_zoneHalt = false;			// ギミックなどにかかわるゾーンの停止。
		public int			m_zoneInitializeCacheRetry = 0;		// ゾーンイニシャライズ時のキャッシュデータ取得リトライ
		/// <summary>
		/// Starts at 1 rather than at the int default of 0.
		/// </summary>
		private int			m_trialMemberType = 1;		// 体験版会員タイプ
		public int			m_trialLimitExp = 0;		// 体験版会員体験上限経験値

		/// <summary>
		/// The paid course values 1, 2 and 4 are separate bits, so each can be tested with &amp;.
		/// COURSE_FLAG_FREE is 0 and cannot be tested that way: a free user is recognized by
		/// equality, that is, by having no course bit set.
		/// </summary>
		private int			m_courseFlags = GameDataSet.COURSE_FLAG_FREE;

		/// <summary>
		/// The request count starts at 0 and the end-of-block flag at false.
		/// </summary>
		public int m_onMapReqCount = 0;				// OnMapReqリクエスト回数
		public bool m_onMapBlockEnd = false;		// onmap送信インターバル判定なし

		public bool m_lastGameState_First = false;	// 「最後の利用状況」初回送信フラグ

		public int			m_tokken			= 0;			// 疎通に必要な情報を取得するのに必要。

		private bool		m_errorGameEnd		= false;		// エラー終了判定。

		public bool			shortcutMoveFlag	= false;		// ショートカット移動中

		public bool			m_shortcutEndFlag	= false;		// ショートカット移動終了

		/// <summary>
		/// Starts at -1, a value no millisecond timestamp takes, so it can be told apart from a
		/// recorded start time.
		/// </summary>
		public long			m_startTimer		= -1;			// update高速化計測用

		/// <summary>
		/// Uses the same -1 starting value as m_startTimer.
		/// </summary>
		public long			m_startDeliveryIconTimer = -1;		// 毎フレームアイテム画面遷移表示チェック用タイマー

		public bool m_deathShopFlag = false;	// デスショップ起動フラグ。

		public miveVan.PhoneInfo	m_phoneInfo = null;		// 端末情報。

		public string m_stLocale;

		public int m_specialSubParam;				// 前回ウィンドウから引き継ぐ特殊パラメータ

		public bool m_questClearEffect;				// クエストクリアエフェクト中

		public bool m_checkResume;					// アプリ中断復帰の確認

		public bool m_shownQuestNaviUI;				// クエストナビUI表示中

		/// <summary>
		/// Holds a time in milliseconds; it has no initializer, so it starts at 0.
		/// </summary>
		public long m_openAdventureNoteQuestDetailsRequestStartTime; // 冒険の書から個別クエストダウンロードを発行した時刻をmsで保持

		public gameMainParts.CWeatherManager	m_weather	= null;

		/// <summary>
		/// Both link lines start null and are only present once they have been assigned.
		/// </summary>
		public CHateLine			m_linkLine				= null;
		public CHateLine			m_myLinkLine			= null;
		public bool					m_versionCheckStatus;	// バージョンチェック処理中

		private string androidMarketURL;

		public GameDataSet.CUpdateData m_updateData = null;

		// ------------------------------------------------
		// メンバ変数

		public static bool m_enableInputMyCharacterControl = true;
		/// <summary>
		/// Shared and starting at true, like the field above. Keeping the earlier value makes it
		/// possible to compare it with the current one.
		/// </summary>
		public static bool m_prevInputMyCharacterControl = true;
		/// <summary>
		/// Unlike the static strings above, this one starts null instead of as an empty
		/// wrap.String, so it has to be checked for null before use.
		/// </summary>
		public static wrap.String	m_originalURL				= null;			// どっから呼ばれたかを記録しておく。test用。

		private int					m_musicGameMainNormal;

		private bool	m_playBattleBGM;			// 戦闘用BGMを再生中かのフラグ
		
		private drawLib.LogController m_systemLog;
		private drawLib.LogController m_chatLog;

		// キャラクタの表示関連情報
		private int		m_myCharSlotMax = 0;			// スロット数
		private int		m_myCharNum;					// 所持キャラ数
		/// <summary>
		/// The id array is not allocated here and stays null until it is assigned.
		/// </summary>
		public int[]	m_myCharIdList;					// 所持キャラIDリスト
        private int		m_myCharacterNum;				// 作成するアカウントのキャラクター数

		/// <summary>
		/// The current, next and pending game modes all start at GAMEMODE.INIT.
		/// </summary>
		private GameDataSet.GAMEMODE	m_nowGameMode	= GAMEMODE.INIT;
		private GameDataSet.GAMEMODE	m_nextGameMode	= GAMEMODE.INIT;
		/// <summary>
		/// A third mode field with the same INIT start value, kept separately from m_nextGameMode.
		/// </summary>
		private GameDataSet.GAMEMODE	m_gameModeNext	= GAMEMODE.INIT;		//	次のゲームモード

		// １画面処理ルーチン
		// GameCanvasMainから転記

		private bool	m_fullScreenMode					= false;
		private int		m_fullScreenModeCnt					= 0;
		private bool	m_fullScreenModeReset				= false;

		// フレームカウント関連
		public	float		m_oneFlameSpeed				= 0;		// 想定ゲーム速度
	    public	float		m_realOneFrameSpeed			= 0;		// 実クライアント速度
		public	long		m_lastProcessTimeMS			= 0;		// 最後にプロセッシングした時間
		public  long		m_lastDrawTimeMS			= 0;		// 最後に表示した時間

		//　ポップアップ関連
		private wrap.String	m_strPopupURL				= null;		//	外部URL
		public  int			m_iPopupInterval			= 0;		//	ゲーム起動時に取りに行く時間の間隔（小時）
		public  wrap.String	m_strPopupVersion			= null;		//	バージョン
		public  wrap.String	m_strPopupUpdateDate		= null;		//	更新日
		public  wrap.String	m_strPopupVersionOnFile		= null;		//	ファイルに記録しているバージョン
		public  wrap.String	m_strPopupLastDateOnFile	= null;		//	本日表示済みフラグ情報を記録している日付
		public  wrap.String	m_strPopupUpdateDateOnFile	= null;		//	ファイルに記録している更新日
		public bool			m_fPopupDisplayed			= false;	//	ＰＯＰＵＰ表示したかどうか
		
		/// <summary>
		/// セール会場へのリンク
		/// </summary>
		public wrap.String	m_saleShopURL				= null;	

		/// <summary>
		/// セール情報の保持時間
		/// </summary>
		public float		m_saleShopTimer				= 0;

		/// <summary>
		/// These URLs are private and start null.
		/// </summary>
		private wrap.String	m_strMigrationURL			= null;		//	引継ぎURL
		private wrap.String	m_strRecommendAppURL		= null;		//	おすすめアプリURL
		private wrap.String	m_strAuGuidanceURL			= null;		//	au案内URL
		private wrap.String	m_strStampBookURL			= null;		//	スタンプ帳URL

		/// <summary>
		/// Neither flag has an initializer, so both start false.
		/// </summary>
		private bool	m_tutorialAutoRunFlag;								// オートランチュートリアルの表示済みフラグ
		private bool	m_tutorialSkillFlag;								// スキルチュートリアルの表示済みフラグ

		// マイキャラ
		public	eko3DEngine.EKOPlayerCharacter	m_myCharacter;
		public	eko3DEngine.EKOPlayerCharacter	m_targetCircle;
		private int	m_targetCircleTexNo;													// ターゲットサークル用テクスチャー番号

		/// <summary>
		/// The world transforms, the focus matrix and the camera parameters all start null.
		/// </summary>
		public wrap.Transform				m_myWorld;
		public wrap.Transform				m_cameraWorld;
		public belmelin.Matrix				m_myFocus;
		public CameraParam			m_myCamera;
		/// <summary>
		/// One CameraConfig per camera style, in the order of the CAMERA_BASEOFS_Y constants (FPV,
		/// BACK, LOCK, FREE, BTL, EVENT).
		/// </summary>
		public CameraConfig			m_myCameraCfgFpv;		// FPV
		public CameraConfig			m_myCameraCfgBack;		// Behind
		public CameraConfig			m_myCameraCfgLock;		// Lock
		public CameraConfig			m_myCameraCfgFree;		// Free
		public CameraConfig			m_myCameraCfgBtl;		// Battle
		public CameraConfig			m_myCameraCfgEvent;		// Event

		/// <summary>
		/// Starts at 0.
		/// </summary>
		public int			m_myPlayerId = 0;		// プレイヤーのID

		// Targetの情報
		public int			m_nowTargetGroup = 0;				// ターゲットのグループ
		/// <summary>
		/// Every current-target field starts at 0 or false.
		/// </summary>
		public int			m_nowTargetId = 0;					// ターゲットのID
		public bool			m_nowTargetUserSelect = false;		// ユーザーが選択しているかどうか
		public bool			m_nowTargetEnableActionRange = false;	// 行動可能範囲のキャラ
		public bool			m_nowTargetEnableAttack = false;	// 攻撃可能なキャラクターか。
		public int			m_nowTargetMaxHP = 0;				// MaxHP
		public int			m_nowTargetNowHP = 0;				// NowHP
		public int			m_nowTargetLevel = 0;				// Level			
		public int			m_nowTargetSmallEmotionIconId = 0;	// 小アイコンのID
		public int			m_nowTargetQuestIconId = 0;			// クエストアイコンのID
		public int			m_nowTargetHateTargetNum = 0;		// 追っている敵の数
		public int			m_nowTargetHateRanking = 0;			// 敵視ランキング

		// サブターゲット情報
		public int			m_subTargetGroup = 0;				// グループ
		/// <summary>
		/// Every sub-target field starts at 0 or false.
		/// </summary>
		public int			m_subTargetId = 0;					// ID
		public int			m_subTargetMaxHP = 0;				// MaxHP
		public int			m_subTargetNowHP = 0;				// NowHP
		public int			m_subTargetLevel = 0;				// Level
		public int			m_subTargetSmallEmotionIconId = 0;	// 小アイコンのID
		public bool			m_subTargetShowNextCursor = false;	// 次のサブターゲットカーソルを表示するか。
		/// <summary>
		/// Its 0 default equals SUBTGT_MODE_NONE; the other SUBTGT_MODE values name the skill, item
		/// and command cases.
		/// </summary>
		public int			m_subTargetMode = 0;				// スキル系か。アイテム系か。
		/// <summary>
		/// The animation sequence number starts at 0 and the animation time at 0.
		/// </summary>
		public int			m_subTargetAnimSeqNo = 0;			// アニメーションシーケンスの状態
		public float		m_subTargetAnimTime = 0;			// 最初のアニメーション再生時間
		public int			m_subTargetHateTargetNum = 0;		// 追っている敵の数
		public int			m_subTargetHateRanking = 0;			// 敵視ランキング
		
		/// <summary>
		/// -(m_errMessageKeepTime + 1) = -(5000 + 1) = -5001. Measured from time 0, the 5000 ms
		/// display window has therefore already passed by 1 ms, so no message counts as on screen
		/// at start.
		/// </summary>
		public long			m_errMessageStartTime	= -(m_errMessageKeepTime + 1);						// メッセージ表示開始時間
		/// <summary>
		/// Allocated empty, so it is never null, unlike the popup strings.
		/// </summary>
		public wrap.String			m_errMessage1			= new wrap.String();										// エラーメッセージ
		public bool			m_errMessageNoWaitMode	= false;									// メッセージ表示遅延なし

		/// <summary>
		/// Starts at 0.
		/// </summary>
		public long			m_preServerCheckTime			= 0;			// 毎フレーム送られてくる命令を調べる処理に関連する

		public bool launchReq = false;

		/// <summary>
		/// The last gesture group and id both start at 0.
		/// </summary>
		public int			m_lastGestureGroupId			= 0;
		public int			m_lastGestureId					= 0;

		// メンバー情報
		public int[]		m_partyMemberId		= new int[WLDefine.PARTY_MEMBER_SLOT_MAX];
		
		/// <summary>
		/// 受け取るアイテムの有無
		/// </summary>
		private bool m_confirmDeliveryBoxFlag = false;

		/// <summary>
		/// 育成援助資金受け取り確認ウィンドウ表示フラグ		
		/// </summary>
		public bool m_confirmSupportGetFlag = false;
		
		/// <summary>
		/// 育成援助資金受け取り確認フラグ[エラーのウィンドウ表示待ち中まで表示]		
		/// </summary>
		public bool m_confirmSupportGetNextLoginFlag = false;

		/// <summary>
		/// 育成援助資金受け取りの最大所持金オーバー確認ウィンドウ表示フラグ
		/// </summary>
		public bool m_confirmSupportGetMoneyMaxOnlyFlag = false;
		
		/// <summary>
		/// 自動PEP出しカウント
		/// </summary>
		public  int m_requestedAutoPepEffectCount = 0;

		/// <summary>
		/// 修練未実施確認キャラクターID		
		/// </summary>
		public int m_checkFreePoint;

		/// <summary>
		/// 修練未実施確認フラグ		
		/// </summary>
		public bool m_popupedCheckFreePointWindow = false;

		/// <summary>
		/// モンスター・アイテム対象のアプリコレ更新回数
		/// </summary>
		private int m_updateCollectCount_Item = 0;
		/// <summary>
		/// This count and m_updateCollectCount_Item are kept separately, one for monsters and one
		/// for items, and both start at 0.
		/// </summary>
		private int m_updateCollectCount_Monster = 0;

		/// <summary>
		/// 新規に壊れたアイテムの個数
		/// </summary>
		private int m_brokenItemCount = 0;

		/// <summary>
		/// ゲーム再開時に既に壊れていたアイテムの個数
		/// </summary>
		private int m_alreadyBrokenItemCount = 0;

		/// <summary>
		/// 新規にデリボックアイテムの個数
		/// </summary>
		private int m_brokenItemCountDU = 0;

		/// <summary>
		/// ゲーム再開時にデリボアイテムの個数
		/// </summary>
		private int m_alreadyBrokenItemCountDU = 0;

		/// <summary>
		/// クイックログアウトタイマー
		/// </summary>
		private long m_quickLogoutTimer = 0;

		/// <summary>
		/// クイックログアウト中にキャラクター情報ウィンドウの「ログアウト」メニューを押下していた
		/// </summary>
		private bool m_quickLogoutUserLogout = false;

		/// <summary>
		/// メインモードインターフェイス変数
		/// </summary>
		private mainMode.IMainMode iMainMode;

		/// <summary>
		/// メインパート開始中かどうか
		/// </summary>
		private bool iMainModeStarted = false;

		/// <summary>
		/// 現在の属性チャージ量
		/// </summary>
		private int m_elementalCharge = 0;
		/// <summary>
		/// 属性チャージ量の減算間隔タイマー
		/// </summary>
		private int m_elementalChargeTimer = 0;
		/// <summary>
		/// 属性チャージ量の減算間隔
		/// </summary>
		private int m_elementalChargeTimerMax = 0;

		/// <summary>
		/// チャレンジ用マップに居るかどうか
		/// </summary>
		private bool m_challengeMapMode = false;

		/// <summary>
		/// チャレンジマップのゾーン名種別
		/// </summary>
		private int m_challengeMapZoneType = GameDataSet.CHALLENGE_MAP_ZONE_TYPE_NONE;

		/// <summary>
		/// 装備した状態の耐久値を表示するデバッグフラグ
		/// </summary>
		private bool m_debugDispEquipItemDurability = false;

		/// <summary>
		/// パーティー情報に仲間のHPやHP割合を表示するデバッグフラグ
		/// </summary>
		private bool m_debugDispPartyInfo = false;

		/// <summary>
		/// 最後にコマンドを送ったリクエスト番号
		/// </summary>
		private int m_sendedItemCommandReqNo = 0;

		/// <summary>
		/// DressUp API通信中
		/// </summary>
		public bool m_dressupApiCommunication = false;
		/// <summary>
		/// DressUpAPI結果
		/// </summary>
		public int m_dressupApiResult = (int)CDressup.DRESSUP_ERROR.NONE;

		/// <summary>
		/// 使用アイテム使用リクエスト送信時間
		/// </summary>
		private long m_useItemTimer = -1;
		/// <summary>
		/// 使用アイテム使用リクエストクライアント時間
		/// </summary>
		private int m_useItemClientTime = 0;

		/// <summary>
		/// アイテム使用結果獲得リトライ判定タイマー
		/// </summary>
		private long m_useItemResultRetryTimer = 0;
		/// <summary>
		/// アイテム使用結果取得リトライ回数
		/// </summary>
		private int m_useItemResultRetryCnt = 0;

		/// <summary>ミニメール未読数</summary>
		private int m_miniMailRecvNum;

		/// <summary>
		/// チュートリアル用のチャレンジ取得状態データの受信フラグ
		/// </summary>
		public bool m_tutorialAchievementFlag = false;

		// エラーメッセージ
		public wrap.String			m_errMessage2			= new wrap.String();										// エラーメッセージ

		/// <summary>
		/// Starts at 0.
		/// </summary>
		public int			m_mySelectedCharacterLevel		= 0;					// キャラクター選択画面でのカーソルがあっているキャラクターのレベル

		/// <summary>
		/// ムビキャラ用モーション
		/// </summary>
		public bool			m_myAttackMotionGo					= false;
		/// <summary>
		/// 攻撃モーションの乗っている数
		/// </summary>
		public int			m_myMotionNum						= 0;

		/// <summary>
		/// 魔法系アクション判定
		/// </summary>
		private bool		m_nowCasting						= false;
		/// <summary>
		/// 前回のスキルタイプ魔法系
		/// </summary>
		public int			m_nowCastSkillType					= -1;

		/// <summary>
		/// 属性バーストエフェクト開始時刻
		/// </summary>
		private long		m_castStartTime						= 0;
		/// <summary>
		/// 属性バーストエフェクト開始遅延時間
		/// </summary>
		private long		m_castEffectTime					= 0;

		/// <summary>
		/// マイキャラ用見た目情報
		/// </summary>
		public int			m_myClass						= 0;			// 職業
		/// <summary>
		/// With their 0 defaults the appearance fields begin at CLASS_FIGHTER for m_myClass and
		/// SEX_TYPE_MALE for m_mySex.
		/// </summary>
		public int			m_mySex							= 0;			// 性別
		public int			m_myFace						= 0;			// 顔
		public int			m_myHairType					= 0;			// ヘアータイプ
		public int			m_myHairColor					= 0;			// ヘアーカラー
		
		/// <summary>
		/// Starts false.
		/// </summary>
		private bool		m_isDeliveryItem		= false;						// デリボックアイテムを所持しているかどうか
		/// <summary>
		/// Holds DELIVERY_DUKIT_FLAG bits: COMP is 0x01 and SEP is 0x02, so having both kits gives
		/// 0x03. It starts at NONE (0x00).
		/// </summary>
		private int			m_deliveryItemDUKitFlags = GameDataSet.DELIVERY_DUKIT_FLAG_NONE;	// デリボックのドレスアップキットを所持しているかどうかのフラグ

		/// <summary>
		/// 初回デリボチェックポップアップ表示
		/// </summary>
		private bool m_isExistPopupCheckDeliveryItem = false;

		/// <summary>
		/// Starts false, like m_isMinimap below.
		/// </summary>
		private bool m_isPartyOperation = false;

		private bool m_isMinimap = false;

		/// <summary>
		/// 職業変更のダイアログを表示できるかどうか。
		/// </summary>
		private bool m_isJobChange = true;

		/// <summary>
		/// 自キャラの移動速度倍率。(%)
		/// </summary>
		private int m_myMoveSpeedRate = 100;

		/// <summary>
		/// ミニマップ向きデータ。
		/// </summary>
		public float m_myMinimapRotate = 0f;

		/// <summary>
		/// 支給額
		/// </summary>
		public int		m_supportMoney = 0;

		/// <summary>
		/// 履歴件数
		/// </summary>
		public int		m_supportedCount = 0;

		/// <summary>
		/// 最終履歴ユーザ名
		/// </summary>
		public wrap.String m_supportedUserName = new wrap.String();

		/// <summary>
		/// 人数
		/// </summary>
		public int		m_supportedUserCount = 0;

		//////////////////////// サーバオプション フラグ群 ////////////////////////
		/// <summary>
		/// パーティ参加ユーザー自動受諾 フラグ
		/// </summary>
		public bool m_svoptPartyAutoJoin = false;
		/// <summary>
		/// モンスターターゲットロック全解除 フラグ
		/// </summary>
		public bool m_svoptAlwaysMonsterLockOpen = false;

		/// <summary>
		/// クライアント画面状態(GMSS_MODE)
		/// </summary>
		public int m_GmSSMode = GMSS_MODE_NONE;

		/// <summary>
		/// 自キャラのＧＭフラグ
		/// </summary>
		public int m_myGMStatusFlags = 0;

		/// <summary>
		/// 王国にログイン時のセッションID
		/// </summary>
		private wrap.String	m_rpgKingdomSessionId = null;
		/// <summary>
		/// 生成したセッションIDの経過時刻(ms)
		/// </summary>
		private long m_rpgKingdomSessionIdTime = 0;

		/// <summary>
		/// ミニマップ表示モードのデータ
		/// </summary>
		public int m_miniMapMode = GameDataSet.MINIMAP_MODE_LARGE;

		/// <summary>
		/// ミニマップ表示モードのデータ(クエスト用)
		/// </summary>
		public int m_miniMapModeOfQuest = GameDataSet.MINIMAP_MODE_NONE;

		/// <summary>
		/// ミニマップでの開く前の状態
		/// </summary>
		public int m_miniMapBeforeCtrl = GameDataSet.CTRLMODE_NORMAL;

		/// <summary>
		/// ミニマで詳細モードが開いているか
		/// </summary>
		public bool m_miniMapDetail = false;

		/// <summary>
		/// ミニマでNPCサーチモードかどうか
		/// </summary>
		public bool m_miniMapNpcSearch = false;

		/// <summary>
		/// 最終キー押し時間
		/// </summary>
		private long m_lastKeyTouch = 0;
		/// <summary>
		/// Has no initializer, so it starts false; it is paired with m_lastKeyTouch above.
		/// </summary>
		private bool m_resetLastKeyTouch;				// 最終キー押し時間リセットフラグ

		/// <summary>
		/// エミュレータ判定 着せ替えガシャのデバッグ情報表示
		/// </summary>
		public bool m_emuratorFlag = false;

		/// <summary>
		/// デバックゲームメインフラグ
		/// </summary>
		public bool m_debugGameMain = false;


		// -----------------------------
		// マイキャラ設定確認用の変数。


		/// <summary>
		/// マイキャラのモデルID。
		/// </summary>
		public int			m_myModelId				= -1;

		/// <summary>
		/// マイキャラの頭上高さ。ネームが表示される高さの基準。
		/// </summary>
		public int			m_myNameHeight			= 0;

		/// <summary>
		/// マイキャラのヒットエフェクトの高さ。
		/// </summary>
		public int			m_myHitEffectHeight		= 0;

		/// <summary>
		/// マイキャラの半径XZ：モデルデータ。
		/// </summary>
		public int			m_myModelRadiusXZ		= 0;

		/// <summary>
		/// マイキャラの半径XZ：エフェクトデータ。
		/// </summary>
		public int			m_myModelEffectRadiusXZ	= 0;

		/// <summary>
		/// マイキャラのバトル追加半径XZ。
		/// </summary>
		public int			m_myModelAddBattleRadiusXZ	= 0;

		/// <summary>
		/// マイキャラのヒット半径XZ。
		/// </summary>
		public int			m_myModelHitRadiusXZ	= 0;

		/// <summary>
		/// マイキャラのバトルヒット半径XZ。
		/// </summary>
		public int			m_myModelBattleHitRadiusXZ	= 0;

		/// <summary>
		/// イベントカメラタイプ
		/// </summary>
		private int			m_eventCameraType = EVENTCAMERA_TYPE_APPROACH1;
		
		/// <summary>
		/// イベントカメラＩＤ
		/// </summary>
		public int			m_eventCameraId = EVENTCAMERA_ID_NONE;

		/// <summary>
		/// Backモーションのときに動かす回転（カメラかキャラクターそのもの）
		/// </summary>
		private int			m_moveBackMode = MOVEBACK_MODE_CAMERA_ROTATE;

		/// <summary>
		/// Starts at MOVEMODE_NORMAL (0).
		/// </summary>
		private int			m_moveMode = MOVEMODE_NORMAL;

		/// <summary>
		/// Starts at AUTORUNMODE_NONE (0).
		/// </summary>
		private int			m_autoRunMode = AUTORUNMODE_NONE;

		/// <summary>
		/// ＮＰＣとの会話が終了した時の時間。（時間が経つまでは再実行させないため。）
		/// </summary>
		public long			m_lastTalkNpcEndTime = 0;

		/// <summary>
		/// Starts at 0.
		/// </summary>
		public int			m_myJumpCounter = 0;
		/// <summary>
		/// 現在の走行速度
		/// </summary>
		public bool isChangeSpeed = false;

		/// <summary>
		/// Not allocated here; stays null until assigned.
		/// </summary>
		public util.ResourceIdDataSet	[]m_loginResourceIdDataSet;

		/// <summary>
		/// -1 means no zone image id has been set. It is kept apart from m_toZoneImageId, which
		/// belongs to the next zone.
		/// </summary>
		public int					m_zoneImageId			= -1;		// 現在のゾーンにあったリソース。

		public util.ResourceIdDataSet	[]m_resourceIdDataSet;			// 現在のゾーンに関係するもの。

		/// <summary>
		/// Starts at -1 like m_zoneImageId, so until a next-zone image id is stored both read as
		/// unset.
		/// </summary>
		public int				m_toZoneImageId			= -1;		// 次のゾーンにあったリソース。

		//////////////////////////////////////////////
		// 挨拶に使う情報を入れてイベントクリア 。

		public wrap.String				m_greetingCharaName;
		/// <summary>
		/// None of the greeting fields has an initializer: the strings start null, the ints 0 and
		/// the bools false.
		/// </summary>
		public wrap.String				m_greetingCharaNameId;
		public int				m_greetingCharaLevel;
		public int				m_greetingCharaClassId;
		public wrap.String				m_greetingCharaClassName;

		// マイページ用の挨拶パラメーター
		public wrap.String				m_greetingNickname;
		/// <summary>
		/// The string fields start null and the bool fields false.
		/// </summary>
		public wrap.String				m_greetingComment;
		public bool				m_greetingFriendInvite;
		public wrap.String				m_greetingKey;
		public bool				m_greetingPeople;
		public wrap.String				m_greetingInfo;

		/// <summary>
		/// Private and starting false, unlike the public start time below.
		/// </summary>
		private bool			m_deadProc	= false;			// 死亡から復活の過程。（プレイステータスで取得する。）
		/// <summary>
		/// -1 means no death time has been recorded.
		/// </summary>
		public long				m_deadStartTime	= -1;			// 死んだ時間。残り何秒かの情報に使う。

		/// <summary>
		/// Starts at 0.
		/// </summary>
		public int				m_continueLeftSec = 0;			// コンティニューまでの残り秒数。

		private bool			m_updateDeadMenu = false;

		public long m_LastNPCEvent = 0;

		/// <summary>
		/// Starts at CTRLMODE_NORMAL (0); m_scMenu starts false.
		/// </summary>
		private int			m_controlMode = CTRLMODE_NORMAL;
		public bool			m_scMenu = false;

		// ファインダーUIに経過時間を表示するための変数
		public long m_finderMatchingElapsedTime = 0;

		// オープニング用のオブジェクト
		public IOpenning	m_opening							= null;
		public wrap.String			m_docomoUid							= null;						// FOMA副久間認証用的な何か。unity再インストールの判定のための何か。
		/// <summary>
		/// Starts null, like m_docomoUid above.
		/// </summary>
		public wrap.String	m_connectionTCPDomain				= null;						// TCP接続先候補ドメイン

		// ------------------------------------------------
		// NGS受送へのポインタ

		public belmelin.NgsTransBuf	m_myStatusTransBuf				= null;
		/// <summary>
		/// Both transfer buffers start null.
		/// </summary>
		public belmelin.NgsTransBuf	m_partyStatusTransBuf			= null;
		
		// ------------------------------------------------
		// 定数定義

		public	bool	m_started						= false;			// 開始済み。

		// メニュー関連
		public drawLib.GameMenu			m_gameMenu					= null;	// メニュー用のGCanvasBase

		/// <summary>
		/// Starts false, and the game menu object above starts null.
		/// </summary>
		public bool						m_menu						= false;

		/// <summary>
		/// Starts false.
		/// </summary>
		private bool					m_battleMode						= false;			// B:戦闘姿勢中。
		/// <summary>
		/// Unsigned, unlike the long timers elsewhere, and starts at 0.
		/// </summary>
		private uint					m_firstAutoAttakTime				= 0;				// その瞬間にwl3dGetStateによって毎秒取得した時刻
		/// <summary>
		/// -1 means no group has been recorded yet, and the result flag below starts false.
		/// </summary>
		private int					m_firstAutoAttackCharacterGroupId	= -1;				// 初自動攻撃対象キャラGroup_Type
		private bool					m_firstAutoAttacked					= false;			// 初自動攻撃判定の結果
		
		/// <summary>
		/// The three posture flags are separate bools, all starting false.
		/// </summary>
		private bool					m_isSitting							= false;			// A:sit姿勢中。
		private bool					m_isBow								= false;			// B:bow姿勢中。
		private bool					m_isByebye							= false;			// B:bye姿勢中。

		/// <summary>
		/// Starts at 0.
		/// </summary>
		public int					m_oneLoopMotionFlag					= 0;				// 1ループモーション中なら！

		/// <summary>
		/// Starts at TGTACT_MODE_NONE (0).
		/// </summary>
		private int					m_tgtActMode						= TGTACT_MODE_NONE;	//　対象キャラクタ更新処理を呼んだ後の処理モードZ

		/// <summary>
		/// Starts at 0.
		/// </summary>
		public long				m_loginReuqestStartTime				= 0;					// ログインリクエスト開始時間
		
		// -------------------------------------------------------------------
		// ボスキャラ自動攻撃協力誘い出し番号
		public int m_reqCoopCharaId						= -1;
		// ボスキャラ出現タイマー
		public float m_bossAppearanceTimeLeft		= -1.0f;
		// ボスキャラ出現前フラグ（綺麗にRebindしてくれないのでNGSからフラグ取る事にした）
		public float m_bossAppearanceFlag			= -1.0f;
		// ボスキャラ経験値（今）
		public int m_bossExpNow = 0;
		// ボスキャラ経験値（最大）
		public int m_bossExpMax = 1;
		// ボスキャラとの戦闘に負けた
		public bool m_bossBattleLose = false;
		// ボスキャラの所有者フラグ（綺麗にRebindしてくれないのでNGSからフラグ取る事にした）
		public bool m_bossBattleOwnerFlag = true;
		// ボスキャラの出現エフェクトのダイアログ表示メッセージ
		public wrap.String m_bossAppearanceDialogMessage;
		// ボスキャラの出現エフェクト出現メッセージ
		public wrap.String m_bossAppearanceAppearanceMessage;
		// ボスキャラの名前
		public wrap.String m_bossAppearanceBossName;
		// ------
		// 砦防衛戦の残り作戦時間
		public float m_defensiveWarTimeLeft01			= -1.0f;
		// 砦防衛戦の残り作戦時間
		public float m_defensiveWarTimeLeft02			= -1.0f;
		// 砦防衛戦の近況
		public wrap.String m_defensiveWarMessage		= "";
		// 砦防衛戦の近況ダイアログ表示メッセージ
		public wrap.String m_defensiveWarDialogMessage	= "";
			
		// ------------------------------------------------
		// 後でデータセットクラスを作る
		public System.Collections.Generic.Dictionary<SkillDataSet, int> m_passiveSkillList;

		/// <summary>
		/// ドレスアップキットリスト（解析用自前構成）(packets)
		/// </summary>
		private RepairKitDataSet[] m_repairKitDataSetList;


		/// <summary>
		/// PTメンバーの情報
		/// </summary>
		public PlayerDataSet[] 	m_partyMemberInfo;

		/// <summary>
		/// アイテムリスト
		/// </summary>
		public ItemDataSet[] 	m_itemList;
		/// <summary>
		/// Has no initializer, so it starts at 0.
		/// </summary>
		private int 			m_itemSlotMax;
		/// <summary>
		/// -1 means no count has been captured yet.
		/// </summary>
		private int				m_itemUsedSlotNum						= -1;						//  アイテム使用リクエスト送信時の装備一覧中の見た目使用数（受け損ね対策）

		/// <summary>
		/// Starts null.
		/// </summary>
		private belmelin.NgsTransBuf m_ilnTransBuf							= null;						//  アイテム欄一覧データ受信情報参照ポインタ（受け損ね対策）

		/// <summary>
		/// Both kit counts start at 0.
		/// </summary>
		private int				m_itemDressUpCompKitCount				= 0;						// コンプレックスキット数
		private int				m_itemDressUpSepKitCount				= 0;						// セパレートキット数

		/// <summary>
		/// 恩恵リスト
		/// </summary>
		public SkillDataSet[] m_succesionSkillList;

		/// <summary>
		/// アプリコレ用の本のデータ
		/// </summary>
		public BookDataSet[]		m_bookList;

		// クエスト位置情報
		public QuestDataSet[]		m_QuestList;
		
		/// <summary>
		/// エリアワープデータ
		/// </summary>
		private AreaWarpData[] 		m_areaWarpDataList;
		/// <summary>
		/// Has no initializer, so it starts at 0.
		/// </summary>
		private long 				m_areaWarpStartTime;						// エリアワープ開始時刻
		/// <summary>
		/// -1 means no area-warp request is outstanding.
		/// </summary>
		private int					m_areaWarpRequestAreaWarpId = -1;			// エリアワーのリクエストを行ったエリアワープID

		/// <summary>
		/// スキルデータ
		/// </summary>
		private SkillDataSet[]		m_skillListAll;
		/// <summary>
		/// The skill arrays are not allocated here and start null.
		/// </summary>
		private SkillDataSet[]		m_skillListView;
		/// <summary>
		/// An int array, unlike the SkillDataSet arrays around it; it also starts null.
		/// </summary>
		private int[]				m_inheritedSkillList;
		private SkillDataSet[]		m_skillListPassive;
		/// <summary>
		/// Public, unlike the private skill lists above, and starts null.
		/// </summary>
		public SkillStatusSet[]		m_skillStatus;

		/// <summary>
		/// 属性チャージ量の変更分タイマー
		/// </summary>
		private int m_elementalChargeInterval = 0;
		/// <summary>
		/// 属性チャージ量のダウンタイマー
		/// </summary>
		private int m_elementalChargeDownCount = 0;
		/// <summary>
		/// 属性チャージ量の減算間隔タイマーをセット
		/// </summary>
		private int m_elementalChargeDecreaseTimer = 0;
		/// <summary>
		/// 属性チャージ量の減算量
		/// </summary>
		private int m_elementalChargeDecrease = 0;
		/// <summary>
		/// 属性チャージバーの開始値
		/// </summary>
		private float m_elementalChargeBarAnimStart = 0f;
		/// <summary>
		/// 属性チャージバーの終了値
		/// </summary>
		private float m_elementalChargeBarAnimEnd = 0f;
		/// <summary>
		/// 属性チャージバーアニメーション値
		/// </summary>
		private float m_elementalChargeBarAnim = 0f;
		/// <summary>
		/// 属性チャージバーアニメーションタイマー
		/// </summary>
		private float m_elementalChargeBarAnimTimer =0f;

		/// <summary>
		/// ゾーンバーコード一覧データのハッシュテーブル。
		/// </summary>
		private wrap.Hashtable m_GM_zoneNameDataList;

		/// <summary>
		/// エリアワープデータの配列。
		/// </summary>
		private GMAreaWarpData[] m_GM_areaWarpDataList;

		/// <summary>
		/// 取りこぼした入力キーのイベントを後で破棄させるかどうかを制御する。
		/// </summary>
		public bool m_flushKeyEvent;
		/// <summary>
		/// クイックログインで接続に失敗した時、強制ゲームオーバーを許可するかどうかを制御する。
		/// </summary>
		private bool m_interruptProcessEvent;

		/// <summary>
		/// ブースト画面
		/// </summary>
		private IExclusiveLayer m_exclusiveLayer;

		/// <summary>
		/// スキル詠唱ID(NGSから受け取ったキャストタイプを一時 Gc.processkeyに移植)
		/// </summary>
		public int m_skillCastId = 0;

		/// <summary>
		/// スキル詠唱望遠カメラ用タイミング
		/// </summary>
		public long m_skillCastAnimTimer = 0;

		/// <summary>
		/// スキル詠唱中
		/// </summary>
		public bool m_skillCastFlag = false;

		/// <summary>
		/// スキル詠唱時間
		/// </summary>
		public int m_skillCastTime = 0;

		// 中断からの復帰処理
		private GameDataSet.ResumePhase m_resumePhase;				// 復旧シーケンス
		/// <summary>
		/// Has no initializer, so it starts at 0, like the phase above, which starts at the default
		/// value of its type.
		/// </summary>
		private long m_resumeRequestTime;							// 開始時刻


		/// <summary>
		/// プレイヤーの状態チェック用(直前に達成を行った本ページID)
		/// </summary>
		public int m_lastCompletePageId = -1;
		
		/// <summary>
		/// テストのチャットモードデータ
		/// </summary>
		private int m_chatMode = CHAT_MODE_FIXED;

		/// <summary>
		/// タイトルに②→①で遷移した時などにログアウトをしないで中断するフラグ
		/// </summary>
		private bool m_continueGame = false;

		/// <summary>
		/// オープニング移行後にゲーム継続する
		/// </summary>
		private bool m_continueGameByOpening = false;

		/// <summary>
		/// サブターゲットに対して自動視点をする為のフラグ
		/// </summary>
		private bool m_lookAtTargetFromSubTarget = false;

		/// <summary>
		/// 表示キャラクタモード
		/// </summary>
		private int m_showCharacterMode = GameDataSet.SHOWCHARACTER_MODE_ALL;

		/// <summary>
		/// ターゲットのロックを外すモード判定
		/// </summary>
		private bool m_targetClearMode = false;

		/// <summary>
		/// Eko Events type.
		/// </summary>
		private int m_ekoAdvEventType = EKO_EVENT_TYPE_NONE;		// 冒険系のイベントに使用するタイプ。
		/// <summary>
		/// Starts at EKO_EVENT_TYPE_NONE like m_ekoAdvEventType, but holds a separate value for
		/// challenge events.
		/// </summary>
		private int m_ekoChallengeEventType = EKO_EVENT_TYPE_NONE;	// チャレンジ系のイベントに使用するタイプ。

		/// <summary>
		/// チュートリアルがクリアされたかどうか。
		/// </summary>
		private bool m_myTutorialCleared = false;


		// ------------------------------------------------
		// 実験的に作ってみるクラス

		public BoostItemInfo m_boostItemInfo = null;	// ブースト情報

		/// <summary>
		/// たまたまＨＰを回復させなかった時に嬉しいのでフラグをとっておく。
		/// </summary>
		public int hpHealItemSrcId = 0;
		/// <summary>
		/// たまたまＭＰを回復させなかった時に嬉しいのでフラグをとっておく。
		/// </summary>
		public int mpHealItemSrcId = 0;

		/// <summary>
		/// 万一、NGSの対象キャラクタが無くてもヘイト状態チェックが出来る（落ちない）ように参照キャラを作っておく。
		/// </summary>
		public bool m_myHateIsEffect = false;										// ヘイトしてるかどうか
		/// <summary>
		/// Starts at 0f.
		/// </summary>
		public float m_myHateEffectAnime = 0f;									// ヘイトのエフェクトの時間を測る。m_myHateIsEffectがfalseで初期化。

		/// <summary>
		/// Static, so one shared instance serves every GameDataSet. It is set once to (-1, -1, -1)
		/// when the type is initialized.
		/// </summary>
		private static UnityEngine.Vector3 m_tmpTapPosition = new UnityEngine.Vector3( -1, -1, -1 );

		/// <summary>ローディング画面中に送る処理が重なり、送信できないデータ一覧。</summary>
		private ServerStateGetter m_serverStateGetter;

		/// <summary>QuickLogin時に中断から起動または直接接続情報を直DLする指示(ゾーン入場時サーバ設置ステートURLにて使用)[CLT-177,178]</summary>
		private bool m_enableDirectQuickLogin;

		/// <summary>クエスト情報クリア処理だけ遅らせるフラグ</summary>
		private bool m_enablePartyInviteTrackingQuest = false;

		/// <summary>PC画面モード</summary>
		private NaviPathData m_naviPathData;


		/// <summary>
		/// Has no initializer, so it starts false.
		/// </summary>
		private bool m_errLogReqStart;							// エラーログ送信送信処理中
		/// <summary>
		/// Has no initializer, so it starts at the default value of GAMEMODE.
		/// </summary>
		private GAMEMODE m_errLogReqGameMode;							// エラーログ送信前のゲームモードの中
		/// <summary>
		/// The int error-log fields here have no initializers and start at 0; the bool fields start
		/// false.
		/// </summary>
		public int m_errLogCharacterId;						// エラーログ送信前のキャラクターID（キャラ作成未完了限界症候群）
		public bool m_errLogMapIn;								// エラーログ送信前にWillMapIn電文を受信したかどうか
		public int m_errLogFromZoneId;						// 移動させる直前元ゾーンID
		public int m_errLogToZoneId;							// 移動させる直前移動先ゾーンID
		public int m_errLogAreaWarpId;						// 移動させる直前エリアワープID
		public int m_errLogGsId;								// 移動させる直前接続中GSCID
		public int m_errLogRecvAreaWarpResultCode;				// 最後に受信したAREAWARP_RES電文に含まれるResultCode
		public bool m_errLogRecvLogoutChangeZone;				// AREAWARP_RESでLOGOUT_CHANGE_ZONE化チェック
		public int m_errLogGsConnect;                       	 // Quick時にGSIDがどこに移動したか
		public int m_errLogQuickLoginResult;            	 // Quick時にGSIDを取得したところから戻ったResult
		public int m_errLogLogoutRequestOnReason;    // LogoutRequestOnが呼ばれた理由
		public GAMEMODE m_errLogLogoutRequestOnReasonAtMode;// LogoutRequestOnが呼ばれたときのゲームモード
		public int m_errLogNetLastState;						// Net局所エラー時の状態
		/// <summary>
		/// Starts at ERROR_REASON.NONE.
		/// </summary>
		public TJL.ITJLState.ERROR_REASON m_errLogNetLastErrorReason = TJL.ITJLState.ERROR_REASON.NONE;	// Net局所エラー発生理由
		public int m_errLogNetLastGameMode_sub;				// Net局所エラー時のゲームのモード
		public GAMEMODE m_errLogNetLastGameMode;				// Net局所エラー時のゲームのモード
		public int m_errLogZoneInitializeLoadErrorCount;   // ゾーン読込でどのダウンロードが失敗したか
		/// <summary>
		/// These three fields start at 0.
		/// </summary>
		public int m_errLogZoneInitializeErrorMap;			// m_bErrorInitZoneMap
		public int m_errLogZoneInitializeErrorModel;			// m_bErrorInitZoneModel 
		public int m_errLogZoneInitializeErrorZD;				// m_bErrorInitZoneZD
		
		/// <summary>
		/// Starts false; the count below starts at 0.
		/// </summary>
		public bool m_errLogOnMapRequest;						// OnMapRequestを送ったかどうか
		public int m_errLogOnMapRequestCnt;					// OnMapRequestをリクエストした回数なんてもの。（ローカルOnly）
		/// <summary>
		/// All message strings here are private and start null.
		/// </summary>
		private wrap.String m_playerDeadMessage;							// 死亡した際に黄色メッセージで通知するメッセージ
		private wrap.String m_playerContinueLeftSecMessage;					// 死亡から復帰残り秒の通知するメッセージ
		private wrap.String m_playerReviveDlgMessage;						// 蘇生ダイアログで表示するメッセージ
		private wrap.String m_playerReviveDlgBtnText1;						// 蘇生ダイアログの非課金蘇生ボタンに表示する文言
		private wrap.String m_playerReviveDlgBtnText2;						// 蘇生ダイアログの課金蘇生ボタンに表示する文言
		private wrap.String m_playerReviveDlgHintSub1;				// 蘇生ダイアログのヒント文言１
		private wrap.String m_playerReviveDlgHintSub2;						// 蘇生ダイアログのヒント文言２
		private wrap.String m_playerReviveDlgHintSubNoRing;			// 蘇生ダイアログのヒント文言(特別リング未所持状態)
		private wrap.String m_playerReviveStartMessage;						// 蘇生開始時に黄色メッセージで通知するメッセージ
		private wrap.String m_playerReviveConfirmDlgMessage;				// 蘇生確認ダイアログで表示するメッセージ


		// OP_BOOT_PARAMの交換所ON/OFFbit
		private bool m_enableTrade = false;

		// OP_BOOT_PARAMのログイン画面の◆交換所ボタンON/OFFbit
		private bool m_enableTradeUI = false;

		// OP_BOOT_PARAMのアイテム情報アイコンイノベーションON/OFFbit
		private bool m_enableItemIconDetail = false;

		//OP_BOOT_PARAMのゲーム画面中でお留守番ボックスの呼び出し可否bit
		// ナビゲーターのパスを考慮して、ダミーとして追加したパラメーター(m_isPartyOperationと合わせて、ナビゲーター側で見る)
		private bool m_enablePhyllisView = false;

		// OP_BOOT_PARAMで、クエストキャンセルテスト用にUI表示できるように、他キャラのダミーとして
		private bool m_enableBulkDeli = false;

		// OP_BOOT_PARAMで、クエストナビUIの下にミニマップマスク表示機能の有無を取得するためのダミー。
		private bool m_showMinimapMaskGrid = false;

		// OP_BOOT_PARAMで、チャットバルーンUIの場所が出てきたけど、その表示制御
		private bool m_enableChatBalloonUI = false;

		// OP_BOOT_PARAMで、
		private bool m_enableItemGachaDressUp = false;
		/// <summary>
		/// The gacha switches are separate bools, all starting false.
		/// </summary>
		private bool m_enableItemGachaSpecial = false;
		private bool m_enableItemGachaLottery = false;
		private bool m_enableItemGachaRareLottery = false;
		/// <summary>
		/// Public and starting at 10, unlike the false-initialized switches above.
		/// </summary>
		public int m_debugitemGacha_RareItemNotify = 10;

		// OP_BOOT_PARAMで、死んだ後の喋った時の動きをするって返ってきたけど、やはりそれを聞くダミー
		private bool m_enableDeadChat = false;

		// OP_BOOT_PARAMで、実は頭を大きくしたり、小さくしたりできるようです！　の時のダミー変数
		private bool m_headModelScaling = false;


		/// <summary>利用規約の「同意する」for iOS</summary>
		private bool m_userPolicyAgree;
		/// <summary>再生機能確定ユーザー</summary>
		private bool m_reproForceRecordingUser;

		/// <summary>スキルシネマティックエフェクトモード</summary>
		private DispSkillEffectMode m_dispSkillEffectMode = DispSkillEffectMode.OFF;	// Defaultは保留中
		/// <summary>パーティー募集リスト使用可能</summary>
		private bool m_enablePartyRecruit = false;

		/// <summary>オートターゲットロック使用可能</summary>
		private bool m_enableFirstAutoAttack = true;
		/// <summary>スキルツリー認識可能</summary>
		private bool m_enableSkillTree = false;
		/// <summary>スキルツリKDL情報</summary>
		public SkillTreeDataSet m_skillTreeData;
		/// <summary>スキルツリープレイヤーの状態</summary>
		public SkillTreeStatus m_skillTreeStatus;
		/// <summary>解放済みスキルツリー</summary>
		public int m_skillTreeLastUnlockSkillId;
		/// <summary>スキルツリー開放処理の結果</summary>
		public int m_skillTreeResult;
		/// <summary>最後にコマンドを送ったリクエスト番号</summary>
		private int m_sendedSkillTreeCommandReqNo = 0;
		/// <summary>ステータス配分ウィンドウ使用可能</summary>
		private bool m_enableStatAllocation = false;
		/// <summary>最後にコマンドを送ったリクエスト番号</summary>
		private int m_sendedStatAllocationCommandReqNo = 0;

		/// <summary>&lt;TUTORIAL&gt;フラグの有無</summary>
		private bool m_tutorialCoreTimeFlag = false;

		/// <summary>クエスト進行度情報</summary>
		private QuestProgressInfo m_questProgressInfo;

		/// <summary>自分に対して表示している疎通状態インジケータをON/OFFにする。</summary>
		public bool m_showNetState = false;
		/// <summary>クライアント→サーバーのPing値</summary>
		public int m_clLastPingTime;
		/// <summary>直近のサーバー→クライアントのPing値</summary>
		public int m_svLastPingTime;
		/// <summary>サーバー→クライアント平均のPing値</summary>
		public int m_svAvePingTime;
		/// <summary>PING送信時刻(ms)</summary>
		private long m_lastSendPingTime = 0;

		/// <summary>ダウンロード中インジケータをON/OFFにする。</summary>
		public bool m_showResourceDLState = false;
	}
}
