/*
 * Two sets of constants give byte positions and sizes in one fixed-size packed buffer. Each set
 * describes a different layout of that buffer. Each buffer holds, in order, an own-character
 * section, a 40-byte control section, a 20-byte list header and a block of 108 fixed-size
 * character records. Each record holds 20 equipment attachment slots of 22 bytes. Attachment
 * offsets count from the start of a slot, record offsets from the start of a record, and section
 * offsets from the start of the buffer. The two classes share field names but not all positions,
 * so every constant used on one buffer must come from the same class.
 */
namespace dradeVik
{
	/// <summary>
	/// This layout uses 832-byte records and a 90148-byte buffer. Fields are packed end to end with
	/// no alignment padding, so a 4-byte field can start at an odd offset, as the character ID at 7
	/// does. Each field's width is the gap to the next constant.
	/// </summary>
	public class DOR3Index
	{
		/// <summary>
		/// Name is 82 bytes, the span from DORC_OFS_NAME (33) to DORC_OFS_TITLE (115). Title is
		/// likewise 115 to 197. Changing a length without moving the later offsets would overlap
		/// the next field.
		/// </summary>
		public const int CHARACTER_NAME_LENGTH = 82;
		public const int CHARACTER_TITLE_LENGTH = 82;
		/// <summary>
		/// Width of the NAMEID field in a record, from 690 to 700.
		/// </summary>
		public const int CHARACTER_NAMEID_LENGTH = 10;
		/// <summary>
		/// Width of both battle parameter strings: 718 to 800 in a record and 118 to 200 in the
		/// own-character section.
		/// </summary>
		public const int EXPARAMSTR_LENGTH = 82;

		// エクイップアタッチメントデータのオフセット
		public const int DORA_OFS_TOP = 0;
		/// <summary>
		/// Within one 22-byte slot, four 2-byte fields run from 0 to 8. A 2-byte reserve follows at
		/// 8, then three 4-byte reserves at 10, 14 and 18.
		/// </summary>
		public const int DORA_OFS_EQUIP_POINT = 0; // 装備部位
		public const int DORA_OFS_MODEL_ID = 2; // 装着モデルID
		public const int DORA_OFS_TEXTURE_ID = 4; // テクスチャID
		public const int DORA_OFS_WEAPON_TYPE = 6; // 武器の形状
		public const int DORA_OFS_RESERVED1 = 8; // 予備
		public const int DORA_OFS_RESERVED2 = 10; // 予備
		public const int DORA_OFS_RESERVED3 = 14; // 予備
		public const int DORA_OFS_RESERVED4 = 18; // 予備
		public const int DORA_OFS_END = 22;
		/// <summary>
		/// Slot n of a record starts at DORC_OFS_ATTACH_TOP + n * 22, for example slot 3 at 221 +
		/// 66 = 287.
		/// </summary>
		public const int DORA_ONE_SIZE = 22;
		/// <summary>
		/// The 16 attachment slots plus 4 reserved give 20 slots, and 20 * 22 = 440 is exactly the
		/// span from 221 to 661. Changing either count or DORA_ONE_SIZE therefore moves every
		/// extension offset below.
		/// </summary>
		public const int DORA_ATTACH_MAX = 16; // アタッチ装備数
		public const int DORA_ATTACH_NUM_RESERVED = 4;

		// キャラクター情報データのフォーマットのオフセット
		public const int DORC_OFS_TOP = 0;
		/// <summary>
		/// Record i begins at DOR_OFS_CHARA_BLOCK_TOP + i * DORC_ONE_SIZE, so field F of record 2
		/// sits at 292 + 1664 + F. The sequence number takes bytes 0 to 3, the list index bytes 4
		/// and 5.
		/// </summary>
		public const int DORC_OFS_SEQNO = 0; // シーケンス番号
		public const int DORC_OFS_LIST_IDX = 4; // クライアント専用

		/// <summary>
		/// Group ID is a single byte at 6. The character ID after it is 4 bytes, from 7 to 10.
		/// </summary>
		public const int DORC_OFS_GROUP_ID = 6; // グループID
		public const int DORC_OFS_CHARACTER_ID = 7; // キャラクターID
		public const int DORC_OFS_MODEL_ID = 11; // モデルID
		/// <summary>
		/// Scale, name height, radius and the three size and three center values are 2 bytes each,
		/// running from 15 up to 33.
		/// </summary>
		public const int DORC_OFS_MODEL_SCALE = 15; // スケール
		public const int DORC_OFS_NAME_HEIGHT = 17; // 名前の高さ
		public const int DORC_OFS_MODEL_RADIUS_XZ = 19; // 当たり動的半径
		public const int DORC_OFS_MODEL_SIZE_X = 21; // 当たり動的範囲
		public const int DORC_OFS_MODEL_SIZE_Y = 23;
		public const int DORC_OFS_MODEL_SIZE_Z = 25;
		public const int DORC_OFS_MODEL_CENTER_X = 27; // 当たり動的中心座標
		public const int DORC_OFS_MODEL_CENTER_Y = 29;
		public const int DORC_OFS_MODEL_CENTER_Z = 31;
		public const int DORC_OFS_NAME = 33; // 名前文字列
		public const int DORC_OFS_TITLE = 115; // 称号文字列
		/// <summary>
		/// Face, hair type and hair colour are one byte each. Condition is 2 bytes and level is 1
		/// byte.
		/// </summary>
		public const int DORC_OFS_FACE = 197; // 顔のID
		public const int DORC_OFS_HAIR_TYPE = 198; // 髪のID
		public const int DORC_OFS_HAIR_COLOR = 199; // 髪の色のID
		public const int DORC_OFS_CONDITION = 200; // コンディション
		public const int DORC_OFS_LEVEL = 202; // レベル
		/// <summary>
		/// The three positions are 4 bytes each, from 203 to 215. Speed and rotation are 2 bytes
		/// each.
		/// </summary>
		public const int DORC_OFS_POS_X = 203; // PosX
		public const int DORC_OFS_POS_Y = 207; // PosY
		public const int DORC_OFS_POS_Z = 211; // PosZ
		public const int DORC_OFS_SPEED = 215; // 移動速度
		public const int DORC_OFS_ROTATE = 217; // 向き
		/// <summary>
		/// Attach max and attach num are one byte each and lead straight into the slot area at 221.
		/// </summary>
		public const int DORC_OFS_ATTACH_MAX = 219;
		public const int DORC_OFS_ATTACH_NUM = 220;
		public const int DORC_OFS_ATTACH_TOP = 221;
		public const int DORC_OFS_ATTACH_END = 661;

		// 拡張用データのオフセット定義ここから
		public const int DORC_OFS_EXTDATA_TOP = 661;
		/// <summary>
		/// HP, max HP and the hate target ID are 4 bytes each.
		/// </summary>
		public const int DORC_OFS_EXTDATA_HP = 665; // ヒットポイント
		public const int DORC_OFS_EXTDATA_HPMAX = 669; // ヒットポイント最大値
		public const int DORC_OFS_EXTDATA_HATE_ID = 673; // 現ターゲットのキャラID
		/// <summary>
		/// Four 1-byte values sit at 677 to 680, followed by 4-byte flags at 681.
		/// </summary>
		public const int DORC_OFS_EXTDATA_SMALLEMOTION = 677;
		public const int DORC_OFS_EXTDATA_ATTACKMODE = 678;
		public const int DORC_OFS_EXTDATA_AIMODE = 679;
		public const int DORC_OFS_EXTDATA_AITYPE = 680;
		public const int DORC_OFS_EXTDATA_CLIENTGMSTATUSFLAGS = 681;
		/// <summary>
		/// Five 1-byte values sit at 685 to 689, before the 10-byte NAMEID at 690.
		/// </summary>
		public const int DORC_OFS_EXTDATA_LOCKMODE = 685;
		public const int DORC_OFS_EXTDATA_PARTYSTATE = 686;
		public const int DORC_OFS_EXTDATA_BATTLE_BGM = 687; // BattleBGM
		public const int DORC_OFS_EXTDATA_QUEST_ICON = 688; // クエストアイコン
		public const int DORC_OFS_EXTDATA_JUMP_COUNTER = 689;
		public const int DORC_OFS_EXTDATA_NAMEID = 690;
		public const int DORC_OFS_EXTDATA_DEAD_DELETE_TIME = 700; // 消滅までの数値
		public const int DORC_OFS_EXTDATA_STATE_FLAGS = 702; // 状態
		/// <summary>
		/// The target group ID is 4 bytes, while the group ID at 6 is 1 byte, so a copy between
		/// them changes width.
		/// </summary>
		public const int DORC_OFS_EXTDATA_TARGET_GROUP_ID = 706; // 追尾対象のグループID
		public const int DORC_OFS_EXTDATA_TARGET_CHARACTER_ID = 710; // 追尾対象のキャラクターID
		/// <summary>
		/// Both burst combo times are 2 bytes and end at 718, where the 82-byte string begins.
		/// </summary>
		public const int DORC_OFS_EXTDATA_BURST_COMBO_LEFT_SEC = 714; // バーストコンボ持続残り時間
		public const int DORC_OFS_EXTDATA_BURST_COMBO_LIMIT_SEC = 716; // バーストコンボ持続時間
		public const int DORC_OFS_EXTDATA_EXPARAMSTR = 718;//バトルパラメータ文字列
		/// <summary>
		/// The two ranges are 2 bytes each. Target num and ranking are 4 bytes each, and condition
		/// turns is 2 bytes.
		/// </summary>
		public const int DORC_OFS_EXTDATA_ACTIVE_RANGE = 800; // アクティブ範囲
		public const int DORC_OFS_EXTDATA_LINK_RANGE = 802; // リンク範囲
		public const int DORC_OFS_EXTDATA_HATE_TARGET_NUM = 804; // ターゲット数
		public const int DORC_OFS_EXTDATA_HATE_RANKING = 808; // ヘイト順位次第でターゲットを変える処理
		public const int DORC_OFS_EXTDATA_CONDITION_HI = 812; // コンディション（状態異常）の残りターン
		/// <summary>
		/// In this layout, effect radius, hit radius and friend state sit at 814, 816 and 818.
		/// DOR4Index puts chat log data from 816, so there the hit radius moves to 1316 and friend
		/// state to 1315.
		/// </summary>
		public const int DORC_OFS_MODEL_EFFECT_R_XZ = 814; // モデルエフェクト半径
		public const int DORC_OFS_MODEL_ADD_BTL_R_XZ = 816; // 当たり表示半径
		public const int DORC_OFS_EXTDATA_FRIEND_STATE = 818; // フレンド状態
		/// <summary>
		/// One reserve byte at 819 is followed by three 4-byte reserves up to 832.
		/// </summary>
		public const int DORC_OFS_EXTDATA_RESERVED5 = 819; // 予備
		public const int DORC_OFS_EXTDATA_RESERVED6 = 820; // 予備
		public const int DORC_OFS_EXTDATA_RESERVED7 = 824; // 予備
		public const int DORC_OFS_EXTDATA_RESERVED8 = 828; // 予備
		public const int DORC_OFS_EXTDATA_END = 832;

		// 拡張用データのオフセット定義ここまで

		public const int DORC_OFS_END = 832; // モンスターchr情報EXからエクセルへ変更したので832バイトになった
		/// <summary>
		/// The record block is 108 records * 832 bytes = 89856, which is DOR_CHARA_BLOCK_SIZE.
		/// </summary>
		public const int DORC_ONE_SIZE = 832; // モンスターchr情報EXからエクセルへ変更したので832バイトになった
		public const int DORC_CHARA_SMALL_MAX = 40;
		public const int DORC_CHARA_MAX = 108;

		// DOR全体のオフセット
		public const int DOR_OFS_TOP = 0;

		// 自キャラデータのオフセット
		public const int DOR_OFS_MYCHARA_TOP = 0;

		// 自キャラ情報
		public const int DOR_OFS_MYDATA_DATA_SIZE = 0; // データサイズ
		/// <summary>
		/// The own-character section starts at byte 0 of the buffer. It opens with a 4-byte size,
		/// 4-byte flags and the 82-byte title from 8 to 90.
		/// </summary>
		public const int DOR_OFS_MYDATA_CLIENTGMSTATUSFLAGS = 4; // クライアントGM状態
		public const int DOR_OFS_MYDATA_TITLE = 8; // 称号文字列
		/// <summary>
		/// Model ID is 4 bytes, followed by nine 2-byte values from 94 to 112.
		/// </summary>
		public const int DOR_OFS_MYDATA_MODEL_ID = 90; // モデルID
		public const int DOR_OFS_MYDATA_MODEL_SCALE = 94; // スケール
		public const int DOR_OFS_MYDATA_NAME_HEIGHT = 96;
		public const int DOR_OFS_MYDATA_MODEL_RADIUS_XZ = 98; // 当たり動的半径
		public const int DOR_OFS_MYDATA_MODEL_SIZE_X = 100; // 当たり動的範囲
		public const int DOR_OFS_MYDATA_MODEL_SIZE_Y = 102;
		public const int DOR_OFS_MYDATA_MODEL_SIZE_Z = 104;
		public const int DOR_OFS_MYDATA_MODEL_CENTER_X = 106; // 当たり動的中心座標
		public const int DOR_OFS_MYDATA_MODEL_CENTER_Y = 108;
		public const int DOR_OFS_MYDATA_MODEL_CENTER_Z = 110;
		/// <summary>
		/// Jump counter and pad are one byte each, which keeps the move speed rate at 114.
		/// </summary>
		public const int DOR_OFS_MYDATA_JUMP_COUNTER = 112;
		public const int DOR_OFS_MYDATA_PAD1 = 113;
		public const int DOR_OFS_MYDATA_MOVE_SPEED_RATE = 114; // 移動速度倍率 HPからCHRDATAへ移動
		public const int DOR_OFS_MYDATA_MODEL_EFFECT_R_XZ = 116; // モデルエフェクト半径
		public const int DOR_OFS_MYDATA_EXPARAMSTR = 118;//バトルパラメータ文字列
		/// <summary>
		/// Zone effect is 4 bytes and hit radius is 2 bytes at 204. Reserve 2 takes 2 bytes, so
		/// reserves 3 to 8 are 4 bytes each from 208 to 232.
		/// </summary>
		public const int DOR_OFS_MYDATA_ZONE_EFFECT_ID = 200; // ゾーンエフェクトID
		public const int DOR_OFS_MYDATA_MODEL_ADD_BTL_R_XZ = 204; // 当たり判定半径
		public const int DOR_OFS_MYDATA_RESERVED2 = 206; // 予備
		public const int DOR_OFS_MYDATA_RESERVED3 = 208; // 予備
		public const int DOR_OFS_MYDATA_RESERVED4 = 212; // 予備
		public const int DOR_OFS_MYDATA_RESERVED5 = 216; // 予備
		public const int DOR_OFS_MYDATA_RESERVED6 = 220; // 予備
		public const int DOR_OFS_MYDATA_RESERVED7 = 224; // 予備
		public const int DOR_OFS_MYDATA_RESERVED8 = 228; // 予備

		/// <summary>
		/// The section ends at 232, equal to its size because it starts at 0. The control section
		/// follows with no gap.
		/// </summary>
		public const int DOR_OFS_MYCHARA_END = 232;
		public const int DOR_MYCHARA_SIZE = 232;

		// コントロールデータのオフセット
		public const int DOR_OFS_CONTROL_TOP = 232;

		/// <summary>
		/// The control section holds ten 4-byte fields from 232 to 272.
		/// </summary>
		public const int DOR_OFS_CONTROL_DATA_SIZE = 232; // 10進5桁0埋め
		public const int DOR_OFS_CONTROL_SEQNO = 236; // 10進5桁0埋め
		public const int DOR_OFS_CONTROL_RESERVED1 = 240; // 予備
		public const int DOR_OFS_CONTROL_RESERVED2 = 244; // 予備
		public const int DOR_OFS_CONTROL_RESERVED3 = 248; // 予備
		public const int DOR_OFS_CONTROL_RESERVED4 = 252; // 予備
		public const int DOR_OFS_CONTROL_RESERVED5 = 256; // 予備
		public const int DOR_OFS_CONTROL_RESERVED6 = 260; // 予備
		public const int DOR_OFS_CONTROL_RESERVED7 = 264; // 予備
		public const int DOR_OFS_CONTROL_RESERVED8 = 268; // 予備

		public const int DOR_OFS_CONTROL_END = 272;
		/// <summary>
		/// Control size is 272 - 232 = 40.
		/// </summary>
		public const int DOR_CONTROL_SIZE = 40;

		// キャラクターリストのオフセット
		public const int DOR_OFS_CHARA_TOP = 272;

		/// <summary>
		/// The list header holds five 4-byte fields from 272 to 292, giving DOR_CHARA_HEAD_SIZE of
		/// 20.
		/// </summary>
		public const int DOR_OFS_CHARA_DATA_HEAD_SIZE = 272;
		public const int DOR_OFS_CHARA_DATA_BLOCK_SIZE = 276;
		public const int DOR_OFS_CHARA_DATA_ONE_SIZE = 280;
		public const int DOR_OFS_CHARA_MAX = 284;
		public const int DOR_OFS_CHARA_NUM = 288;
		/// <summary>
		/// The last record, i = 107, starts at 292 + 89024 = 89316 and ends at 90148. That is both
		/// the block end and the whole buffer size.
		/// </summary>
		public const int DOR_OFS_CHARA_BLOCK_TOP = 292;
		public const int DOR_OFS_CHARA_BLOCK_END = 90148;
		public const int DOR_OFS_CHARA_END = 90148;
		public const int DOR_OFS_END = 90148;
		public const int DOR_CHARA_HEAD_SIZE = 20;
		public const int DOR_CHARA_BLOCK_SIZE = 89856;
		public const int DOR_SIZE = 90148;
	}

	/// <summary>
	/// This layout has the same structure as DOR3Index but uses 1340-byte records. Its
	/// own-character section is 4 bytes longer, so every later section starts 4 bytes later. The
	/// total buffer is 145016 bytes.
	/// </summary>
	public class DOR4Index
	{
		// 共通定数
		public const int CHARACTER_NAME_LENGTH = 82;
		public const int CHARACTER_TITLE_LENGTH = 82;
		public const int CHARACTER_NAMEID_LENGTH = 10;
		public const int EXPARAMSTR_LENGTH = 82;
		/// <summary>
		/// Chat message is 258 bytes, from 846 to 1104. Guild ID is 66 bytes, from 1108 to 1174.
		/// Guild name is 130 bytes, from 1174 to 1304.
		/// </summary>
		public const int CHATLOG_MSG_LENGTH = 258;
		public const int GUILD_ID_LENGTH = 66;
		public const int GUILD_NAME_LENGTH = 130;


		// エクイップアタッチメントデータのオフセット
		public const int DORA_OFS_TOP = 0;
		public const int DORA_OFS_EQUIP_POINT = 0; // 装備部位
		public const int DORA_OFS_MODEL_ID = 2; // 装着モデルID
		public const int DORA_OFS_TEXTURE_ID = 4; // テクスチャID
		public const int DORA_OFS_WEAPON_TYPE = 6; // 武器の形状
		public const int DORA_OFS_RESERVED1 = 8; // 予備
		public const int DORA_OFS_RESERVED2 = 10; // 予備
		public const int DORA_OFS_RESERVED3 = 14; // 予備
		public const int DORA_OFS_RESERVED4 = 18; // 予備
		public const int DORA_OFS_END = 22;
		public const int DORA_ONE_SIZE = 22;
		/// <summary>
		/// As in DOR3Index, 20 slots * 22 = 440 fill 221 to 661.
		/// </summary>
		public const int DORA_ATTACH_MAX = 16; // アタッチ装備数
		public const int DORA_ATTACH_NUM_RESERVED = 4;

		// キャラクター情報データのフォーマットのオフセット
		public const int DORC_OFS_TOP = 0;
		/// <summary>
		/// Record offsets up to 814 match DOR3Index byte for byte. The two layouts differ from 816
		/// on.
		/// </summary>
		public const int DORC_OFS_SEQNO = 0; // シーケンス番号
		public const int DORC_OFS_LIST_IDX = 4; // クライアント専用

		public const int DORC_OFS_GROUP_ID = 6; // グループID
		public const int DORC_OFS_CHARACTER_ID = 7; // キャラクターID
		public const int DORC_OFS_MODEL_ID = 11; // モデルID
		public const int DORC_OFS_MODEL_SCALE = 15; // スケール
		public const int DORC_OFS_NAME_HEIGHT = 17; // 名前の高さ
		public const int DORC_OFS_MODEL_RADIUS_XZ = 19; // 当たり動的半径
		public const int DORC_OFS_MODEL_SIZE_X = 21; // 当たり動的範囲
		public const int DORC_OFS_MODEL_SIZE_Y = 23;
		public const int DORC_OFS_MODEL_SIZE_Z = 25;
		public const int DORC_OFS_MODEL_CENTER_X = 27; // 当たり動的中心座標
		public const int DORC_OFS_MODEL_CENTER_Y = 29;
		public const int DORC_OFS_MODEL_CENTER_Z = 31;
		public const int DORC_OFS_NAME = 33; // 名前文字列
		public const int DORC_OFS_TITLE = 115; // 称号文字列
		public const int DORC_OFS_FACE = 197; // 顔のID
		public const int DORC_OFS_HAIR_TYPE = 198; // 髪のID
		public const int DORC_OFS_HAIR_COLOR = 199; // 髪の色のID
		public const int DORC_OFS_CONDITION = 200; // コンディション
		public const int DORC_OFS_LEVEL = 202; // レベル
		public const int DORC_OFS_POS_X = 203; // PosX
		public const int DORC_OFS_POS_Y = 207; // PosY
		public const int DORC_OFS_POS_Z = 211; // PosZ
		public const int DORC_OFS_SPEED = 215; // 移動速度
		public const int DORC_OFS_ROTATE = 217; // 向き
		public const int DORC_OFS_ATTACH_MAX = 219;
		public const int DORC_OFS_ATTACH_NUM = 220;
		public const int DORC_OFS_ATTACH_TOP = 221;
		public const int DORC_OFS_ATTACH_END = 661;

		// 拡張用データのオフセット定義ここから
		public const int DORC_OFS_EXTDATA_TOP = 661;
		public const int DORC_OFS_EXTDATA_HP = 665; // ヒットポイント
		public const int DORC_OFS_EXTDATA_HPMAX = 669; // ヒットポイント最大値
		public const int DORC_OFS_EXTDATA_HATE_ID = 673; // 現ターゲットのキャラID
		public const int DORC_OFS_EXTDATA_SMALLEMOTION = 677;
		public const int DORC_OFS_EXTDATA_ATTACKMODE = 678;
		public const int DORC_OFS_EXTDATA_AIMODE = 679;
		public const int DORC_OFS_EXTDATA_AITYPE = 680;
		public const int DORC_OFS_EXTDATA_CLIENTGMSTATUSFLAGS = 681;
		public const int DORC_OFS_EXTDATA_LOCKMODE = 685;
		public const int DORC_OFS_EXTDATA_PARTYSTATE = 686;
		public const int DORC_OFS_EXTDATA_BATTLE_BGM = 687; // BattleBGM
		public const int DORC_OFS_EXTDATA_QUEST_ICON = 688; // クエストアイコン
		public const int DORC_OFS_EXTDATA_JUMP_COUNTER = 689;
		public const int DORC_OFS_EXTDATA_NAMEID = 690;
		public const int DORC_OFS_EXTDATA_DEAD_DELETE_TIME = 700; // 消滅までの数値
		public const int DORC_OFS_EXTDATA_STATE_FLAGS = 702; // 状態
		public const int DORC_OFS_EXTDATA_TARGET_GROUP_ID = 706; // 追尾対象のグループID
		public const int DORC_OFS_EXTDATA_TARGET_CHARACTER_ID = 710; // 追尾対象のキャラクターID
		public const int DORC_OFS_EXTDATA_BURST_COMBO_LEFT_SEC = 714; // バーストコンボ持続残り時間
		public const int DORC_OFS_EXTDATA_BURST_COMBO_LIMIT_SEC = 716; // バーストコンボ持続時間
		public const int DORC_OFS_EXTDATA_EXPARAMSTR = 718;//バトルパラメータ文字列
		public const int DORC_OFS_EXTDATA_ACTIVE_RANGE = 800; // アクティブ範囲
		public const int DORC_OFS_EXTDATA_LINK_RANGE = 802; // リンク範囲
		public const int DORC_OFS_EXTDATA_HATE_TARGET_NUM = 804; // ターゲット数
		public const int DORC_OFS_EXTDATA_HATE_RANKING = 808; // ヘイト順位次第でターゲットを変える処理
		public const int DORC_OFS_EXTDATA_CONDITION_HI = 812; // コンディション（状態異常）の残りターン
		public const int DORC_OFS_MODEL_EFFECT_R_XZ = 814; // モデルエフェクト半径
		/// <summary>
		/// The chat block starts with a 2-byte type and a 4-byte ID at 818. Four 2-byte values
		/// follow from 822 to 830, then a 4-byte balloon type. Show time, X, Z and range are 2
		/// bytes each, from 834 to 842.
		/// </summary>
		public const int DORC_OFS_EXTDATA_CHATLOG_DATATYPE = 816; // チャットログデータ種別
		public const int DORC_OFS_EXTDATA_CHATLOG_ID = 818; // チャットログＩＤ
		public const int DORC_OFS_EXTDATA_CHATLOG_MSGTYPE = 822; // 発言メッセージ種別
		public const int DORC_OFS_EXTDATA_CHATLOG_MSGCAT = 824; // 発言メッセージカテゴリ
		public const int DORC_OFS_EXTDATA_CHATLOG_ALLWAYSDISP = 826; // 常に表示するかどうか
		public const int DORC_OFS_EXTDATA_CHATLOG_TARGETDISP = 828; // ターゲットのみ表示するかどうか
		public const int DORC_OFS_EXTDATA_CHATLOG_BALLOON_TYPE = 830; // 吹き出し種別
		public const int DORC_OFS_EXTDATA_CHATLOG_SHOW_SEC = 834; // 表示時間
		public const int DORC_OFS_EXTDATA_CHATLOG_POS_X = 836; // 発言位置X
		public const int DORC_OFS_EXTDATA_CHATLOG_POS_Z = 838; // 発言位置Z
		public const int DORC_OFS_EXTDATA_CHATLOG_RANGE = 840; // 発言可能範囲
		/// <summary>
		/// Time is 4 bytes at 842, followed by the 258-byte message up to 1104.
		/// </summary>
		public const int DORC_OFS_EXTDATA_CHATLOG_TIME = 842; // 発言日時
		public const int DORC_OFS_EXTDATA_CHATLOG_MSG = 846; // 発言メッセージ
		/// <summary>
		/// Colour is 4 bytes, followed by the guild ID and guild name strings up to 1304.
		/// </summary>
		public const int DORC_OFS_EXTDATA_CHATLOG_COLOR = 1104; // チャット文字列描画色
		public const int DORC_OFS_EXTDATA_CHATLOG_GUILD_ID = 1108; // チャットログ発言者のギルドID
		public const int DORC_OFS_EXTDATA_CHATLOG_GUILD_NAME = 1174; // チャットログ発言者のギルド名
		/// <summary>
		/// Message ID and sub colour are 4 bytes each, up to 1312.
		/// </summary>
		public const int DORC_OFS_EXTDATA_CHATLOG_MSG_ID = 1304; // メッセージ固有ID
		public const int DORC_OFS_EXTDATA_CHATLOG_SUB_COLOR = 1308; // チャット描画差し色
		/// <summary>
		/// Hit effect height is 2 bytes. Minimap icon and friend state are one byte each, followed
		/// by the 2-byte hit radius at 1316.
		/// </summary>
		public const int DORC_OFS_MODEL_HIT_EFFECT_HEIGHT = 1312;   // 当たりエフェクトの高さ
		public const int DORC_OFS_EXTDATA_MINIMAP_ICON_ID = 1314; // ミニマップアイコンID
		public const int DORC_OFS_EXTDATA_FRIEND_STATE = 1315; // フレンド状態
		public const int DORC_OFS_MODEL_ADD_BTL_R_XZ = 1316; // 当たり判定半径
		/// <summary>
		/// A 2-byte reserve sits at 1318, then five 4-byte reserves run from 1320 to 1340.
		/// </summary>
		public const int DORC_OFS_EXTDATA_RESERVED3 = 1318; // 予備
		public const int DORC_OFS_EXTDATA_RESERVED4 = 1320; // 予備
		public const int DORC_OFS_EXTDATA_RESERVED5 = 1324; // 予備
		public const int DORC_OFS_EXTDATA_RESERVED6 = 1328; // 予備
		public const int DORC_OFS_EXTDATA_RESERVED7 = 1332; // 予備
		public const int DORC_OFS_EXTDATA_RESERVED8 = 1336; // 予備

		public const int DORC_OFS_EXTDATA_END = 1340;
		// 拡張用データのオフセット定義ここまで

		public const int DORC_OFS_END = 1340;
		/// <summary>
		/// The record block is 108 * 1340 = 144720 bytes, which is DOR_CHARA_BLOCK_SIZE.
		/// </summary>
		public const int DORC_ONE_SIZE = 1340;
		public const int DORC_CHARA_SMALL_MAX = 40;
		public const int DORC_CHARA_MAX = 108;

		// DOR全体のオフセット
		public const int DOR_OFS_TOP = 0;

		// 自キャラデータのオフセット
		public const int DOR_OFS_MYCHARA_TOP = 0;

		// 自キャラ情報
		public const int DOR_OFS_MYDATA_DATA_SIZE = 0; // データサイズ
		public const int DOR_OFS_MYDATA_CLIENTGMSTATUSFLAGS = 4; // クライアントGM状態
		public const int DOR_OFS_MYDATA_TITLE = 8; // 称号文字列
		public const int DOR_OFS_MYDATA_MODEL_ID = 90; // モデルID
		public const int DOR_OFS_MYDATA_MODEL_SCALE = 94; // スケール
		public const int DOR_OFS_MYDATA_NAME_HEIGHT = 96;
		public const int DOR_OFS_MYDATA_MODEL_RADIUS_XZ = 98; // 当たり動的半径
		public const int DOR_OFS_MYDATA_MODEL_SIZE_X = 100; // 当たり動的範囲
		public const int DOR_OFS_MYDATA_MODEL_SIZE_Y = 102;
		public const int DOR_OFS_MYDATA_MODEL_SIZE_Z = 104;
		public const int DOR_OFS_MYDATA_MODEL_CENTER_X = 106; // 当たり動的中心座標
		public const int DOR_OFS_MYDATA_MODEL_CENTER_Y = 108;
		public const int DOR_OFS_MYDATA_MODEL_CENTER_Z = 110;
		public const int DOR_OFS_MYDATA_JUMP_COUNTER = 112;
		public const int DOR_OFS_MYDATA_PAD1 = 113;
		public const int DOR_OFS_MYDATA_MOVE_SPEED_RATE = 114; // 移動速度倍率 HPからCHRDATAへ移動
		public const int DOR_OFS_MYDATA_MODEL_EFFECT_R_XZ = 116; // モデルエフェクト半径
		public const int DOR_OFS_MYDATA_EXPARAMSTR = 118;//バトルパラメータ文字列
		public const int DOR_OFS_MYDATA_ZONE_EFFECT_ID = 200; // ゾーンエフェクトID
		/// <summary>
		/// From 204 this section differs from DOR3Index: a 4-byte flag, a 2-byte hit effect height,
		/// then the 2-byte radius at 210 instead of 204. Six 4-byte reserves follow up to 236.
		/// </summary>
		public const int DOR_OFS_MYDATA_FLAG1 = 204;                // フラグ
		public const int DOR_OFS_MYDATA_MODEL_HIT_EFFECT_HEIGHT = 208;  // ダメージ量による当たりエフェクトの高さ
		public const int DOR_OFS_MYDATA_MODEL_ADD_BTL_R_XZ = 210; // 当たり判定半径
		public const int DOR_OFS_MYDATA_RESERVED3 = 212; // 予備
		public const int DOR_OFS_MYDATA_RESERVED4 = 216; // 予備
		public const int DOR_OFS_MYDATA_RESERVED5 = 220; // 予備
		public const int DOR_OFS_MYDATA_RESERVED6 = 224; // 予備
		public const int DOR_OFS_MYDATA_RESERVED7 = 228; // 予備
		public const int DOR_OFS_MYDATA_RESERVED8 = 232; // 予備

		/// <summary>
		/// The section is 236 bytes, 4 more than DOR3Index's 232. That shifts the control section,
		/// the header and the record block by 4.
		/// </summary>
		public const int DOR_OFS_MYCHARA_END = 236;
		public const int DOR_MYCHARA_SIZE = 236;

		// コントロールデータのオフセット
		public const int DOR_OFS_CONTROL_TOP = 236;

		/// <summary>
		/// The control section holds ten 4-byte fields from 236 to 276.
		/// </summary>
		public const int DOR_OFS_CONTROL_DATA_SIZE = 236; // 10進5桁0埋め
		public const int DOR_OFS_CONTROL_SEQNO = 240; // 10進5桁0埋め
		public const int DOR_OFS_CONTROL_RESERVED1 = 244; // 予備
		public const int DOR_OFS_CONTROL_RESERVED2 = 248; // 予備
		public const int DOR_OFS_CONTROL_RESERVED3 = 252; // 予備
		public const int DOR_OFS_CONTROL_RESERVED4 = 256; // 予備
		public const int DOR_OFS_CONTROL_RESERVED5 = 260; // 予備
		public const int DOR_OFS_CONTROL_RESERVED6 = 264; // 予備
		public const int DOR_OFS_CONTROL_RESERVED7 = 268; // 予備
		public const int DOR_OFS_CONTROL_RESERVED8 = 272; // 予備

		public const int DOR_OFS_CONTROL_END = 276;
		public const int DOR_CONTROL_SIZE = 40;

		// キャラクターリストのオフセット
		public const int DOR_OFS_CHARA_TOP = 276;

		/// <summary>
		/// The list header holds five 4-byte fields from 276 to 296.
		/// </summary>
		public const int DOR_OFS_CHARA_DATA_HEAD_SIZE = 276;
		public const int DOR_OFS_CHARA_DATA_BLOCK_SIZE = 280;
		public const int DOR_OFS_CHARA_DATA_ONE_SIZE = 284;
		public const int DOR_OFS_CHARA_MAX = 288;
		public const int DOR_OFS_CHARA_NUM = 292;
		/// <summary>
		/// The last record, i = 107, starts at 296 + 143380 = 143676 and ends at 145016, the buffer
		/// size.
		/// </summary>
		public const int DOR_OFS_CHARA_BLOCK_TOP = 296;
		public const int DOR_OFS_CHARA_BLOCK_END = 145016;
		public const int DOR_OFS_CHARA_END = 145016;
		public const int DOR_OFS_END = 145016;
		public const int DOR_CHARA_HEAD_SIZE = 20;
		public const int DOR_CHARA_BLOCK_SIZE = 144720;
		public const int DOR_SIZE = 145016;
	}
}
