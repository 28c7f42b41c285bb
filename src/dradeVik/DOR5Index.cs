/*
 * Defines fixed byte offsets and sizes for a packed binary drawing buffer, so that fields can be
 * read and written by position. Offsets are layered. DORA_ values count from the start of one
 * 22-byte attach entry, DORB_ from one 4-byte buff entry, DORC_ from one 1626-byte character
 * record, and DOR_ from the start of the whole buffer. The buffer holds a 244-byte own-character
 * section at 0, a 44-byte control section at 244, and a character section at 288: a 20-byte head
 * followed by 108 records, 175916 bytes in all. An absolute position is the sum of the nested
 * offsets, for example record start plus field offset.
 */
namespace dradeVik
{

	/** DOR5のINDEX定数 */
	public class DOR5Index
	{
		/// <summary>
		/// Each length counts the terminating null and equals the byte width of its field further
		/// down, e.g. 82 for DORC_OFS_NAME (33 to 115) and DORC_OFS_TITLE (115 to 197). The field
		/// offsets are written as literals, not derived from these lengths, so changing a length
		/// here moves no later offset; both must be edited together.
		/// </summary>
		public const int	CHARACTER_NAME_LENGTH	= 82;		// キャラクタ名(bteprc_client_define.hppと数値一致必要)
		public const int	CHARACTER_TITLE_LENGTH	= 82;		// 身分(bteprc_client_define.hppと数値一致必要)
		/// <summary>
		/// Matches the gap from DORC_OFS_EXTDATA_NAMEID at extension offset 29 to
		/// DORC_OFS_EXTDATA_DEAD_DELETE_TIME at 39.
		/// </summary>
		public const int	CHARACTER_NAMEID_LENGTH	= 10;		// 置換キャラクタ名ID(bteprc_client_define.hppと数値一致必要)
		/// <summary>
		/// Used as the width of DORC_OFS_EXTDATA_EXPARAMSTR (extension 57 to 139) and
		/// DOR_OFS_MYDATA_EXPARAMSTR (118 to 200).
		/// </summary>
		public const int	EXPARAMSTR_LENGTH		= 82;		// 拡張パラメータ文字列長
		/// <summary>
		/// Matches the span from DORC_OFS_EXTDATA_CHATLOG_MSG at 185 to CHATLOG_COLOR at 443.
		/// </summary>
		public const int	CHATLOG_MSG_LENGTH		= 258;		// チャットログメッセージ最大長(bteprc_client_define.hppと数値一致必要)
		/// <summary>
		/// Matches the span from CHATLOG_GUILD_ID at 447 to CHATLOG_GUILD_NAME at 513; the guild
		/// name length of 130 likewise runs from 513 to 643.
		/// </summary>
		public const int	GUILD_ID_LENGTH			= 66;		// ギルドID(bteprc_client_define.hppと数値一致必要)
		public const int	GUILD_NAME_LENGTH		= 130;		// ギルド名(bteprc_client_define.hppと数値一致必要)
		/// <summary>
		/// Matches the span from DORC_OFS_PARTY_RECRUIT_INFO at 666 to DORC_OFS_MOVE_GOAL_X at 764.
		/// </summary>
		public const int	PARTY_RECRUIT_INFO_LENGTH	= 98;	// パーティ募集時告知メッセージ最大長(bteprc_client_define.hppと数値一致必要)

		// -------- ここから、DRAW_ONE_ATTACH 構造体 --------
		public const int	DORA_OFS_TOP				= 0;							// 装備装着情報 開始位置
		/// <summary>
		/// Offsets within one attach entry. Entry i of a record begins at DORC_OFS_ATTACH_TOP + i *
		/// DORA_ONE_SIZE, e.g. 221 + 2 * 22 = 265 for i = 2.
		/// </summary>
		public const int	DORA_OFS_EQUIP_POINT		= DORA_OFS_TOP + 0;				// 装着箇所 (2Byte)
		public const int	DORA_OFS_MODEL_ID			= DORA_OFS_TOP + 2;				// モデルID(2Byte)
		public const int	DORA_OFS_TEXTURE_ID			= DORA_OFS_TOP + 4;				// テクスチャID(2Byte)
		public const int	DORA_OFS_WEAPON_TYPE		= DORA_OFS_TOP + 6;				// 武器タイプ(2Byte)
		public const int	DORA_OFS_RESERVED1			= DORA_OFS_TOP + 8;				// 予約の中身(2Byte)
		/// <summary>
		/// Widths change from 2 to 4 bytes here, so RESERVED2 to RESERVED4 start at 10, 14 and 18,
		/// and the entry ends at 22.
		/// </summary>
		public const int	DORA_OFS_RESERVED2			= DORA_OFS_TOP + 10;			// 予約の中身(4Byte)
		public const int	DORA_OFS_RESERVED3			= DORA_OFS_TOP + 14;			// 予約の中身(4Byte)
		public const int	DORA_OFS_RESERVED4			= DORA_OFS_TOP + 18;			// 予約の中身(4Byte)

		public const int	DORA_OFS_END				= DORA_OFS_TOP + 22;			// 装備装着情報 終了位置
		/// <summary>
		/// Five 2-byte fields plus three 4-byte fields give 22. Moving DORA_OFS_END resizes the
		/// attach area of every record through DORC_OFS_ATTACH_END, and with it every later record
		/// offset.
		/// </summary>
		public const int	DORA_ONE_SIZE				= DORA_OFS_END - DORA_OFS_TOP;	// 装備装着情報 データ長

		/// <summary>
		/// The attach area of a record is sized for DORA_ATTACH_MAX plus DORA_ATTACH_NUM_RESERVED,
		/// 20 entries, whatever counts are stored at DORC_OFS_ATTACH_MAX and DORC_OFS_ATTACH_NUM.
		/// </summary>
		public const int	DORA_ATTACH_MAX				= 16;							// 装備装着情報 アプリ最大数
		public const int	DORA_ATTACH_NUM_RESERVED	= 4;							// 予約用装着数

		// -------- ここから、DRAW_ONE_BUFF 構造体 --------
		public const int	DORB_OFS_TOP			= 0;									// バフ情報格納 開始位置
		/// <summary>
		/// Offsets within one buff entry of a record's buff list.
		/// </summary>
		public const int	DORB_OFS_ICON_NO		= DORB_OFS_TOP + 0;						// アイコン番号(2Byte)
		public const int	DORB_OFS_RESERVED1		= DORB_OFS_TOP + 2;						// 予約の中身(2Byte)

		public const int	DORB_OFS_END			= DORB_OFS_TOP + 4;						// バフ情報格納 終了位置
		/// <summary>
		/// 4 bytes per entry; with DORB_LIST_MAX at 32 the list takes 128 bytes of each record.
		/// </summary>
		public const int	DORB_ONE_SIZE			= DORB_OFS_END - DORB_OFS_TOP;			// バフ情報格納 データ長

		public const int	DORB_LIST_MAX			= 32;									// バフ情報 リスト最大数

		// -------- ここから、DRAW_ONE_CHARA_BASE 構造体 --------
		public const int	DORC_OFS_TOP			= 0;									// キャラ１つ情報格納 開始位置
		/// <summary>
		/// Offsets within one character record. Record j starts at DOR_OFS_CHARA_BLOCK_TOP + j *
		/// DORC_ONE_SIZE, e.g. 308 + 1626 = 1934 for j = 1, so SEQNO of that record is at absolute
		/// 1934.
		/// </summary>
		public const int	DORC_OFS_SEQNO			= DORC_OFS_TOP + 0;						// シーケンス No (4Byte)
		public const int	DORC_OFS_LIST_IDX		= DORC_OFS_TOP + 4;						// S:配置リストインデックス(2Byte)
		public const int	DORC_OFS_GROUP_ID		= DORC_OFS_TOP + 6;						// グループID 長時間不変 (1Byte)
		/// <summary>
		/// Fields are packed with no padding, so 4-byte values such as this one at 7 and POS_X at
		/// 203 start on odd offsets; reading or writing them must cope with unaligned positions.
		/// </summary>
		public const int	DORC_OFS_CHARACTER_ID	= DORC_OFS_TOP + 7;						// キャラクタID 長時間不変 (SとC で対応不整合発生しうる) 0はない意味 (4Byte)
		public const int	DORC_OFS_MODEL_ID		= DORC_OFS_TOP + 11;					// モデルID(4Byte)
		public const int	DORC_OFS_MODEL_SCALE	= DORC_OFS_TOP + 15;					// モデルスケール x100 倍いる(2byte)
		public const int	DORC_OFS_NAME_HEIGHT	= DORC_OFS_TOP + 17;					// キャラ名表示高さ cm(2Byte)
		public const int	DORC_OFS_MODEL_RADIUS_XZ = DORC_OFS_TOP + 19;					// モデル半径 cm(2Byte)
		public const int	DORC_OFS_MODEL_SIZE_X	= DORC_OFS_TOP + 21;					// モデルXサイズ cm(2byte)
		public const int	DORC_OFS_MODEL_SIZE_Y	= DORC_OFS_TOP + 23;					// モデルYサイズ cm(2byte)
		public const int	DORC_OFS_MODEL_SIZE_Z	= DORC_OFS_TOP + 25;					// モデルZサイズ cm(2byte)
		public const int	DORC_OFS_MODEL_CENTER_X	= DORC_OFS_TOP + 27;					// モデル中心位置X cm(2Byte)
		public const int	DORC_OFS_MODEL_CENTER_Y	= DORC_OFS_TOP + 29;					// モデル中心位置Y cm(2Byte)
		public const int	DORC_OFS_MODEL_CENTER_Z	= DORC_OFS_TOP + 31;					// モデル中心位置Z cm(2Byte)
		public const int	DORC_OFS_NAME			= DORC_OFS_TOP + 33;					// キャラ名(81文字＋Null1文字) (82Byte)
		public const int	DORC_OFS_TITLE			= DORC_OFS_TOP + 115;					// 身分(81文字＋Null1文字) (82Byte)
		public const int	DORC_OFS_FACE			= DORC_OFS_TOP + 197;					// 顔No (1Byte)
		public const int	DORC_OFS_HAIR_TYPE		= DORC_OFS_TOP + 198;					// 髪タイプNo (1Byte)
		public const int	DORC_OFS_HAIR_COLOR		= DORC_OFS_TOP + 199;					// 髪の色No (1Byte)
		public const int	DORC_OFS_CONDITION		= DORC_OFS_TOP + 200;					// 装備/属性による状態 (2Byte)
		public const int	DORC_OFS_LEVEL			= DORC_OFS_TOP + 202;					// 冒険者レベル(1Byte)
		/// <summary>
		/// POS_X, POS_Y and POS_Z are three 4-byte values back to back: 203, 207 and 211, ending at
		/// SPEED at 215.
		/// </summary>
		public const int	DORC_OFS_POS_X			= DORC_OFS_TOP + 203;					// 向き含む位置X(4Byte)
		public const int	DORC_OFS_POS_Y			= DORC_OFS_TOP + 207;					// 向き含む位置Y(4Byte)
		public const int	DORC_OFS_POS_Z			= DORC_OFS_TOP + 211;					// 向き含む位置Z(4Byte)
		public const int	DORC_OFS_SPEED			= DORC_OFS_TOP + 215;					// スピード(2Byte)
		public const int	DORC_OFS_ROTATE			= DORC_OFS_TOP + 217;					// Y軸角度(2Byte)
		public const int	DORC_OFS_ATTACH_MAX		= DORC_OFS_TOP + 219;					// S:装備装着情報スロット数(武器分込み)(1Byte)
		public const int	DORC_OFS_ATTACH_NUM		= DORC_OFS_TOP + 220;					// S:装備装着情報件数(1Byte)
		/// <summary>
		/// Attach entries run from 221 up to DORC_OFS_ATTACH_END; entry i begins at 221 + 22 * i.
		/// </summary>
		public const int	DORC_OFS_ATTACH_TOP		= DORC_OFS_TOP + 221;					// S:装備装着情報 開始位置

		/// <summary>
		/// 221 + (16 + 4) * 22 = 661. Changing either attach count or DORA_ONE_SIZE shifts every
		/// extension field and the record size.
		/// </summary>
		public const int	DORC_OFS_ATTACH_END		= DORC_OFS_ATTACH_TOP + ( DORA_ATTACH_MAX + DORA_ATTACH_NUM_RESERVED ) * DORA_ONE_SIZE;	// S:装備装着情報 終了位置
		/// <summary>
		/// Extension offsets below count from this base of 661 inside the record, e.g.
		/// DORC_OFS_EXTDATA_HP sits at 661 + 4 = 665.
		/// </summary>
		public const int	DORC_OFS_EXTDATA_TOP	= DORC_OFS_ATTACH_END;				// S:拡張データ 開始位置

		/// <summary>
		/// Named extension fields begin at +4, so the first four bytes of the extension area (661
		/// to 664) have no named offset in this class.
		/// </summary>
		public const int	DORC_OFS_EXTDATA_HP		= DORC_OFS_EXTDATA_TOP + 4;			// HP(Sは上限,Cは1%単位算出)(4Byte)
		public const int	DORC_OFS_EXTDATA_HPMAX	= DORC_OFS_EXTDATA_TOP + 8;			// HP100%指定分母(4Byte)
		public const int	DORC_OFS_EXTDATA_HATE_ID = DORC_OFS_EXTDATA_TOP + 12;		// S:最も敵対関係の高いキャラクターのCharacter_ID(0xFFFFFFFFなら存在しない意味)(4Byte)
		public const int	DORC_OFS_EXTDATA_SMALLEMOTION	= DORC_OFS_EXTDATA_TOP + 16;// 対応する小エモーションNo(1Byte)
		public const int	DORC_OFS_EXTDATA_ATTACKMODE		= DORC_OFS_EXTDATA_TOP + 17;// S:攻撃モード(1Byte)
		public const int	DORC_OFS_EXTDATA_AIMODE			= DORC_OFS_EXTDATA_TOP + 18;// AIモード(1Byte)
		public const int	DORC_OFS_EXTDATA_AITYPE			= DORC_OFS_EXTDATA_TOP + 19;// AIタイプ(0は敵ではない)(1Byte)
		public const int	DORC_OFS_EXTDATA_CLIENTGMSTATUSFLAGS = DORC_OFS_EXTDATA_TOP + 20;// クライアント側に伝えておくGMステータスの指定フラグ(GmModeType)(4Byte)
		public const int	DORC_OFS_EXTDATA_LOCKMODE		= DORC_OFS_EXTDATA_TOP + 24;// ロック状態フラグ(0はロックされていない 1はロック)※他者に見えるロックON/OFF状態(1Byte)
		public const int	DORC_OFS_EXTDATA_PARTYSTATE		= DORC_OFS_EXTDATA_TOP + 25;// パーティ状態(1Byte)
		public const int	DORC_OFS_EXTDATA_BATTLE_BGM		= DORC_OFS_EXTDATA_TOP + 26;// 戦闘BGM指定(1Byte)
		public const int	DORC_OFS_EXTDATA_QUEST_ICON		= DORC_OFS_EXTDATA_TOP + 27;// クエスト時のアイコン(1Byte)
		public const int	DORC_OFS_EXTDATA_JUMP_COUNTER	= DORC_OFS_EXTDATA_TOP + 28;// ジャンプカウンタ(デクリメント)(1Byte)
		public const int	DORC_OFS_EXTDATA_NAMEID			= DORC_OFS_EXTDATA_TOP + 29;// 置換文字列ID(10Byte)
		public const int	DORC_OFS_EXTDATA_DEAD_DELETE_TIME = DORC_OFS_EXTDATA_TOP + 39;// S:死亡後削除までの時間 (sec)(2Byte)
		public const int	DORC_OFS_EXTDATA_STATE_FLAGS	= DORC_OFS_EXTDATA_TOP + 41;// S:状態フラグ(DRAW_STATE_FLAG_*参照)(4Byte)
		public const int	DORC_OFS_EXTDATA_TARGET_GROUP_ID	= DORC_OFS_EXTDATA_TOP + 45;// S:指定キャラクタのグループID(4Byte)
		public const int	DORC_OFS_EXTDATA_TARGET_CHARACTER_ID = DORC_OFS_EXTDATA_TOP + 49;// S:指定キャラクタのキャラクタID(4Byte)
		public const int	DORC_OFS_EXTDATA_BURST_COMBO_LEFT_SEC = DORC_OFS_EXTDATA_TOP + 53;// S:集中コンボの残り秒数(sec)　0なら集中コンボ中ではない意味(2Byte)
		public const int	DORC_OFS_EXTDATA_BURST_COMBO_LIMIT_SEC = DORC_OFS_EXTDATA_TOP + 55;// S:集中コンボの制約時間(sec)(2Byte)
		/// <summary>
		/// 82 bytes from 57, so the next field, ACTIVE_RANGE, starts at 139.
		/// </summary>
		public const int	DORC_OFS_EXTDATA_EXPARAMSTR		= DORC_OFS_EXTDATA_TOP + 57;// S:拡張用パラメータ文字列(82Byte)

		public const int	DORC_OFS_EXTDATA_ACTIVE_RANGE	= DORC_OFS_EXTDATA_TOP + 139;	// S:アクティブ範囲(cm)(2Byte)
		public const int	DORC_OFS_EXTDATA_LINK_RANGE		= DORC_OFS_EXTDATA_TOP + 141;	// S:リンク範囲(cm)(2Byte)
		public const int	DORC_OFS_EXTDATA_HATE_TARGET_NUM = DORC_OFS_EXTDATA_TOP + 143;	// S:敵対行動対象リスト数 敵対行動対象とするリスト数を指定(4Byte)
		public const int	DORC_OFS_EXTDATA_HATE_RANKING	= DORC_OFS_EXTDATA_TOP + 147;	// S:敵対ランキング(4Byte)
		public const int	DORC_OFS_EXTDATA_CONDITION_HI	= DORC_OFS_EXTDATA_TOP + 151;	// S:装備/属性による状態 上位フラグ(2Byte)
		/// <summary>
		/// Although the EXTDATA part is missing from its name, this offset still counts from
		/// DORC_OFS_EXTDATA_TOP: 661 + 153 = 814 within the record. The same holds for the later
		/// MODEL_, PARTY_RECRUIT_, MOVE_GOAL_ and FIRST_ATTACK_ offsets.
		/// </summary>
		public const int	DORC_OFS_MODEL_EFFECT_R_XZ		= DORC_OFS_EXTDATA_TOP + 153;	// 補助エフェクト半径(X/Z片方) cm(2Byte)
		public const int	DORC_OFS_EXTDATA_CHATLOG_DATATYPE = DORC_OFS_EXTDATA_TOP + 155;	// チャットログ関連 ChatLogDataType(2Byte)
		public const int	DORC_OFS_EXTDATA_CHATLOG_ID		= DORC_OFS_EXTDATA_TOP + 157;	// チャットログ表記用ID(0は無効) (4Byte)
		public const int	DORC_OFS_EXTDATA_CHATLOG_MSGTYPE = DORC_OFS_EXTDATA_TOP + 161;	// ChatMsgUiType(2Byte)
		public const int	DORC_OFS_EXTDATA_CHATLOG_MSGCAT	= DORC_OFS_EXTDATA_TOP + 163;	// ChatMessageCategoryType(2Byte)
		public const int	DORC_OFS_EXTDATA_CHATLOG_ALLWAYSDISP = DORC_OFS_EXTDATA_TOP + 165;	// チャットログ常時表示フラグ(2Byte)
		public const int	DORC_OFS_EXTDATA_CHATLOG_TARGETDISP = DORC_OFS_EXTDATA_TOP + 167;	// チャットログ対象キャラ表示フラグ(2Byte)
		public const int	DORC_OFS_EXTDATA_CHATLOG_BALLOON_TYPE = DORC_OFS_EXTDATA_TOP + 169;	// チャットログ関連 DispBaloonType(4Byte)
		public const int	DORC_OFS_EXTDATA_CHATLOG_SHOW_SEC	= DORC_OFS_EXTDATA_TOP + 173;// 表示秒数(2Byte)
		public const int	DORC_OFS_EXTDATA_CHATLOG_POS_X	= DORC_OFS_EXTDATA_TOP + 175;	// 吹き出し座標 (2Byte)
		public const int	DORC_OFS_EXTDATA_CHATLOG_POS_Z	= DORC_OFS_EXTDATA_TOP + 177;	// 吹き出し座標　(2Byte)
		public const int	DORC_OFS_EXTDATA_CHATLOG_RANGE	= DORC_OFS_EXTDATA_TOP + 179;	// 吹き出し範囲　(2Byte)
		public const int	DORC_OFS_EXTDATA_CHATLOG_TIME	= DORC_OFS_EXTDATA_TOP + 181;	// チャットメッセージ発動時間(4Byte)
		/// <summary>
		/// 258 bytes from 185 end at 443, where CHATLOG_COLOR begins; the guild ID and name strings
		/// follow with the same back-to-back packing.
		/// </summary>
		public const int	DORC_OFS_EXTDATA_CHATLOG_MSG	= DORC_OFS_EXTDATA_TOP + 185;	// チャットログ用メッセージ(258Byte)
		public const int	DORC_OFS_EXTDATA_CHATLOG_COLOR	= DORC_OFS_EXTDATA_TOP + 443;	// チャットログ色(4Byte)
		public const int	DORC_OFS_EXTDATA_CHATLOG_GUILD_ID = DORC_OFS_EXTDATA_TOP + 447;	// ギルドID(66Byte)
		public const int	DORC_OFS_EXTDATA_CHATLOG_GUILD_NAME = DORC_OFS_EXTDATA_TOP + 513;// ギルド名(130Byte)
		public const int	DORC_OFS_EXTDATA_CHATLOG_MSG_ID	= DORC_OFS_EXTDATA_TOP + 643;	// メッセージID(4Byte)
		public const int	DORC_OFS_EXTDATA_CHATLOG_SUB_COLOR = DORC_OFS_EXTDATA_TOP + 647;// 追加色(4Byte)
		public const int	DORC_OFS_MODEL_HIT_EFFECT_HEIGHT = DORC_OFS_EXTDATA_TOP + 651;	// モデルヒットエフェクト用高さ cm(2Byte)
		public const int	DORC_OFS_EXTDATA_MINIMAP_ICON_ID = DORC_OFS_EXTDATA_TOP + 653;	// ミニマップ表示の種類ID(1Byte)
		public const int	DORC_OFS_EXTDATA_FRIEND_STATE	= DORC_OFS_EXTDATA_TOP + 654;	// S:プレイヤー3Dモデル上表示フレンド状態通知(FriendStatus)(1Byte)
		public const int	DORC_OFS_MODEL_ADD_BTL_R_XZ		= DORC_OFS_EXTDATA_TOP + 655;	// 戦闘時追加半径(X/Z)cm(2Byte)
		public const int	DORC_OFS_PARTY_RECRUIT_ID		= DORC_OFS_EXTDATA_TOP + 657;	// パーティ募集用ID(4Byte)
		public const int	DORC_OFS_PARTY_RECRUIT_TYPE		= DORC_OFS_EXTDATA_TOP + 661;	// パーティ募集主体種別(PartyRecruitMasterType)(1Byte)
		public const int	DORC_OFS_PARTY_RECRUIT_PARAM_ID	= DORC_OFS_EXTDATA_TOP + 662;	// パーティ募集用種別ID(4Byte)
		/// <summary>
		/// 98 bytes from 666 end at 764, where the three 4-byte move goal coordinates begin.
		/// </summary>
		public const int	DORC_OFS_PARTY_RECRUIT_INFO		= DORC_OFS_EXTDATA_TOP + 666;	// パーティ募集時告知メッセージ(Nullターミネート付き)(98Byte)
		public const int	DORC_OFS_MOVE_GOAL_X		= DORC_OFS_EXTDATA_TOP + 764;		// 移動ゴール座標X(4Byte)
		public const int	DORC_OFS_MOVE_GOAL_Y		= DORC_OFS_EXTDATA_TOP + 768;		// 移動ゴール座標Y(4Byte)
		public const int	DORC_OFS_MOVE_GOAL_Z		= DORC_OFS_EXTDATA_TOP + 772;		// 移動ゴール座標Z(4Byte)

		/// <summary>
		/// The first-attack fields run from 776 to 800: 4 + 1 + 1 + 4 + 4 + 4 + 2 + 4 bytes, ending
		/// where BUFF_LIST_MAX begins.
		/// </summary>
		public const int	DORC_OFS_FIRST_ATTACK_DAMAGE = DORC_OFS_EXTDATA_TOP + 776;	// 最初の攻撃判定ダメージ(4Byte)
		public const int	DORC_OFS_FIRST_ATTACK_DAMAGE_TYPE	= DORC_OFS_EXTDATA_TOP + 780;	// 攻撃判定タイプ（AttackDamageType）(1Byte)
		public const int	DORC_OFS_FIRST_ATTACK_DAMAGE_EFFECT_TYPE	= DORC_OFS_EXTDATA_TOP + 781;	// 攻撃判定エフェクトタイプ（AttackDamageEffectType）(1Byte)
		public const int	DORC_OFS_FIRST_ATTACK_DAMAGE_SOUND_ID	= DORC_OFS_EXTDATA_TOP + 782;	// 攻撃判定効果音ID(4Byte)
		public const int	DORC_OFS_FIRST_ATTACK_MOTION_ID	= DORC_OFS_EXTDATA_TOP + 786;		// モーションID(4Byte)
		public const int	DORC_OFS_FIRST_ATTACK_WEAPON_VEFFECT_ID = DORC_OFS_EXTDATA_TOP + 790;// 武器エフェクトID(4Byte)
		public const int	DORC_OFS_FIRST_ATTACK_WEAPON_VEFFECT_SCALE = DORC_OFS_EXTDATA_TOP + 794;// 武器エフェクトスケール(2Byte)
		public const int	DORC_OFS_FIRST_ATTACK_DAMAGE_MOTION_ID	= DORC_OFS_EXTDATA_TOP + 796;// 攻撃が当たった時の動作(4Byte)

		/// <summary>
		/// BUFF_LIST_MAX and BUFF_LIST_NUM are counts stored in the record; the list area itself is
		/// sized by the constant DORB_LIST_MAX, not by these stored values.
		/// </summary>
		public const int	DORC_OFS_BUFF_LIST_MAX		= DORC_OFS_EXTDATA_TOP + 800;		// バフリスト最大数(2Byte)
		public const int	DORC_OFS_BUFF_LIST_NUM			= DORC_OFS_EXTDATA_TOP + 802;	// バフリスト件数(2Byte)
		/// <summary>
		/// Buff entry k of a record is at 661 + 804 + k * DORB_ONE_SIZE, that is 1465 + 4k, e.g.
		/// 1477 for k = 3.
		/// </summary>
		public const int	DORC_OFS_BUFF_LIST_TOP			= DORC_OFS_EXTDATA_TOP + 804;	// バフリスト 開始位置

		/// <summary>
		/// 1465 + 32 * 4 = 1593.
		/// </summary>
		public const int	DORC_OFS_BUFF_LIST_END			= DORC_OFS_BUFF_LIST_TOP + ( DORB_LIST_MAX * DORB_ONE_SIZE );	// バフリスト 終了位置

		/// <summary>
		/// Fields after the buff list count from the list's end, not from DORC_OFS_EXTDATA_TOP, so
		/// they move whenever DORB_LIST_MAX or DORB_ONE_SIZE changes; this one sits at 1593.
		/// </summary>
		public const int	DORC_OFS_EXTDATA_HATE_GROUP_ID = DORC_OFS_BUFF_LIST_END;	// S:最も敵対関係の高いキャラクターのGroup_ID(4Byte)
		public const int	DORC_OFS_EXTDATA_ATTACK_MOVE_MIN = DORC_OFS_EXTDATA_HATE_GROUP_ID + 4;	// S:攻撃移動範囲 最小(2Byte)
		public const int	DORC_OFS_EXTDATA_ATTACK_MOVE_MAX = DORC_OFS_EXTDATA_HATE_GROUP_ID + 6;	// S:攻撃移動範囲 最大(2Byte)
		public const int	DORC_OFS_EXTDATA_NON_INTERVAL_MOVE_MODE = DORC_OFS_EXTDATA_HATE_GROUP_ID + 8;// S:非インターバルでの移動モード(NonIntervalMoveMode)(1Byte)
		/// <summary>
		/// Sits at +9 after the 4-byte group ID, the two 2-byte move bounds and the 1-byte move
		/// mode; the five reserved 4-byte slots follow from +13.
		/// </summary>
		public const int	DORC_OFS_EXTDATA_STATE_FLAGS2 = DORC_OFS_EXTDATA_HATE_GROUP_ID + 9;	// S:状態フラグ2(DRAW_STATE_FLAG2_*参照)(4Byte)
		public const int	DORC_OFS_EXTDATA_RESERVED4 = DORC_OFS_EXTDATA_HATE_GROUP_ID + 13;	// S:予約4(4Byte)
		public const int	DORC_OFS_EXTDATA_RESERVED5 = DORC_OFS_EXTDATA_HATE_GROUP_ID + 17;	// S:予約5(4Byte)
		public const int	DORC_OFS_EXTDATA_RESERVED6 = DORC_OFS_EXTDATA_HATE_GROUP_ID + 21;	// S:予約6(4Byte)
		public const int	DORC_OFS_EXTDATA_RESERVED7 = DORC_OFS_EXTDATA_HATE_GROUP_ID + 25;	// S:予約7(4Byte)
		public const int	DORC_OFS_EXTDATA_RESERVED8 = DORC_OFS_EXTDATA_HATE_GROUP_ID + 29;	// S:予約8(4Byte)

		/// <summary>
		/// RESERVED8 at +29 plus 4 bytes gives +33, so the extension area ends at 1593 + 33 = 1626.
		/// </summary>
		public const int	DORC_OFS_EXTDATA_END		= DORC_OFS_EXTDATA_HATE_GROUP_ID + 33;	// S:拡張データ 終了位置

		public const int	DORC_OFS_END				= DORC_OFS_EXTDATA_END;							// キャラ１つ情報格納 終了位置
		/// <summary>
		/// 1626 bytes per record. This value is multiplied by DORC_CHARA_MAX in
		/// DOR_OFS_CHARA_BLOCK_END, so one byte added to a record grows the buffer by 108 bytes.
		/// </summary>
		public const int	DORC_ONE_SIZE				= DORC_OFS_END - DORC_OFS_TOP;					// キャラ１つ情報格納 データ長
		// -------- ここまで、DRAW_ONE_CHARA_BASE 構造体 --------

		public const int	DORC_CHARA_SMALL_MAX		= 40;			// 簡易登録用キャラ配置情報数
		/// <summary>
		/// Sets how many records the character block of DRAW_BUF is sized for.
		/// </summary>
		public const int	DORC_CHARA_MAX				= 108;			// キャラ配置情報数

		// -------- ここから、DRAW_BUF 構造体 --------
		public const int	DOR_OFS_TOP					= 0;											// 描画情報格納 開始位置

		// -------- ここから、DRAW_MYCHARA_BASE 構造体 --------
		public const int	DOR_OFS_MYCHARA_TOP			= DOR_OFS_TOP;									// 自分キャラ格納 開始位置
		/// <summary>
		/// This section starts at 0, so these offsets are absolute positions in the buffer.
		/// </summary>
		public const int	DOR_OFS_MYDATA_DATA_SIZE	= DOR_OFS_MYCHARA_TOP + 0;						// データサイズ(4Byte)
		public const int	DOR_OFS_MYDATA_CLIENTGMSTATUSFLAGS = DOR_OFS_MYCHARA_TOP + 4;			// クライアント側に伝えておくGMステータスの指定フラグ(GmModeType)(4Byte)
		/// <summary>
		/// 82 bytes from 8 end at 90, where the 4-byte MODEL_ID begins.
		/// </summary>
		public const int	DOR_OFS_MYDATA_TITLE		= DOR_OFS_MYCHARA_TOP + 8;						// 身分(81文字＋Null1文字) (82Byte)
		public const int	DOR_OFS_MYDATA_MODEL_ID		= DOR_OFS_MYCHARA_TOP + 90;						// モデルID(4Byte)
		public const int	DOR_OFS_MYDATA_MODEL_SCALE	= DOR_OFS_MYCHARA_TOP + 94;						// モデルスケール x100 倍いる(2byte)
		public const int	DOR_OFS_MYDATA_NAME_HEIGHT	= DOR_OFS_MYCHARA_TOP + 96;						// キャラ名表示高さ cm(2Byte)
		public const int	DOR_OFS_MYDATA_MODEL_RADIUS_XZ = DOR_OFS_MYCHARA_TOP + 98;					// モデル半径 cm(2Byte)
		public const int	DOR_OFS_MYDATA_MODEL_SIZE_X	= DOR_OFS_MYCHARA_TOP + 100;					// モデルXサイズ cm(2byte)
		public const int	DOR_OFS_MYDATA_MODEL_SIZE_Y	= DOR_OFS_MYCHARA_TOP + 102;					// モデルYサイズ cm(2byte)
		public const int	DOR_OFS_MYDATA_MODEL_SIZE_Z	= DOR_OFS_MYCHARA_TOP + 104;					// モデルZサイズ cm(2byte)
		public const int	DOR_OFS_MYDATA_MODEL_CENTER_X	= DOR_OFS_MYCHARA_TOP + 106;				// モデル中心位置X cm(2Byte)
		public const int	DOR_OFS_MYDATA_MODEL_CENTER_Y	= DOR_OFS_MYCHARA_TOP + 108;				// モデル中心位置Y cm(2Byte)
		public const int	DOR_OFS_MYDATA_MODEL_CENTER_Z	= DOR_OFS_MYCHARA_TOP + 110;				// モデル中心位置Z cm(2Byte)
		public const int	DOR_OFS_MYDATA_JUMP_COUNTER		= DOR_OFS_MYCHARA_TOP + 112;				// ジャンプカウンタ(デクリメント)(1Byte)
		/// <summary>
		/// This byte follows the 1-byte jump counter at 112 and places MOVE_SPEED_RATE at 114.
		/// </summary>
		public const int	DOR_OFS_MYDATA_PAD1			= DOR_OFS_MYCHARA_TOP + 113;					// パディング(1Byte)
		public const int	DOR_OFS_MYDATA_MOVE_SPEED_RATE	= DOR_OFS_MYCHARA_TOP + 114;				// 移動スピード％(2Byte)
		public const int	DOR_OFS_MYDATA_MODEL_EFFECT_R_XZ = DOR_OFS_MYCHARA_TOP + 116;				// 補助エフェクト半径(X/Z片方) cm(2Byte)

		/// <summary>
		/// 82 bytes from 118 end at 200, where ZONE_EFFECT_ID begins.
		/// </summary>
		public const int	DOR_OFS_MYDATA_EXPARAMSTR	= DOR_OFS_MYCHARA_TOP + 118;					// S:拡張用パラメータ文字列(82Byte)
		public const int	DOR_OFS_MYDATA_ZONE_EFFECT_ID	= DOR_OFS_MYCHARA_TOP + 200;				// S:ゾーン演出上実行すべきエフェクトID(4Byte)
		public const int	DOR_OFS_MYDATA_FLAG1		= DOR_OFS_MYCHARA_TOP + 204;					// フラグ１(4Byte)
		public const int	DOR_OFS_MYDATA_MODEL_HIT_EFFECT_HEIGHT = DOR_OFS_MYCHARA_TOP + 208;			// モデルヒットエフェクト用高さ cm(2Byte)
		public const int	DOR_OFS_MYDATA_MODEL_ADD_BTL_R_XZ = DOR_OFS_MYCHARA_TOP + 210;				// 戦闘時追加半径(X/Z)cm(2Byte)
		public const int	DOR_OFS_MYDATA_RESERVED1 = DOR_OFS_MYCHARA_TOP + 212;						// 予約(4Byte)
		public const int	DOR_OFS_MYDATA_RESERVED2 = DOR_OFS_MYCHARA_TOP + 216;						// 予約(4Byte)
		public const int	DOR_OFS_MYDATA_RESERVED3 = DOR_OFS_MYCHARA_TOP + 220;						// 予約(4Byte)
		public const int	DOR_OFS_MYDATA_RESERVED4 = DOR_OFS_MYCHARA_TOP + 224;						// 予約(4Byte)
		public const int	DOR_OFS_MYDATA_RESERVED5 = DOR_OFS_MYCHARA_TOP + 228;						// 予約(4Byte)
		public const int	DOR_OFS_MYDATA_RESERVED6 = DOR_OFS_MYCHARA_TOP + 232;						// 予約(4Byte)
		public const int	DOR_OFS_MYDATA_RESERVED7 = DOR_OFS_MYCHARA_TOP + 236;						// 予約(4Byte)
		public const int	DOR_OFS_MYDATA_RESERVED8 = DOR_OFS_MYCHARA_TOP + 240;						// 予約(4Byte)

		/// <summary>
		/// Eight 4-byte reserved slots from 212 end at 244, which is the section size and the start
		/// of the control section.
		/// </summary>
		public const int	DOR_OFS_MYCHARA_END			= DOR_OFS_MYCHARA_TOP + 244;					// 自分キャラ格納 終了位置
		public const int	DOR_MYCHARA_SIZE			= DOR_OFS_MYCHARA_END - DOR_OFS_MYCHARA_TOP;	// 自分キャラ格納 データ長
			// -------- ここまで、DRAW_MYCHARA_BASE 構造体 --------

		// -------- DRAW_CONTROL_BASE 構造体 --------
		public const int	DOR_OFS_CONTROL_TOP			= DOR_OFS_MYCHARA_END;							// 描画情報制御 開始位置

		/// <summary>
		/// Control offsets are absolute because the section starts right after the own-character
		/// section, so this field is at 244 and SEQNO is at 248.
		/// </summary>
		public const int	DOR_OFS_CONTROL_DATA_SIZE	= DOR_OFS_CONTROL_TOP + 0;						// データサイズ(4Byte)
		public const int	DOR_OFS_CONTROL_SEQNO		= DOR_OFS_CONTROL_TOP + 4;						// シーケンスNo(4Byte)
		public const int	DOR_OFS_CONTROL_SERVER_TIME	= DOR_OFS_CONTROL_TOP + 8;						// サーバ時刻(4Byte)
		public const int	DOR_OFS_CONTROL_RESERVED1	= DOR_OFS_CONTROL_TOP + 12;						// 予約(4Byte)
		public const int	DOR_OFS_CONTROL_RESERVED2	= DOR_OFS_CONTROL_TOP + 16;						// 予約(4Byte)
		public const int	DOR_OFS_CONTROL_RESERVED3	= DOR_OFS_CONTROL_TOP + 20;						// 予約(4Byte)
		public const int	DOR_OFS_CONTROL_RESERVED4	= DOR_OFS_CONTROL_TOP + 24;						// 予約(4Byte)
		public const int	DOR_OFS_CONTROL_RESERVED5	= DOR_OFS_CONTROL_TOP + 28;						// 予約(4Byte)
		public const int	DOR_OFS_CONTROL_RESERVED6	= DOR_OFS_CONTROL_TOP + 32;						// 予約(4Byte)
		public const int	DOR_OFS_CONTROL_RESERVED7	= DOR_OFS_CONTROL_TOP + 36;						// 予約(4Byte)
		public const int	DOR_OFS_CONTROL_RESERVED8	= DOR_OFS_CONTROL_TOP + 40;						// 予約(4Byte)

		/// <summary>
		/// Eleven 4-byte fields: 244 + 44 = 288, the start of the character section.
		/// </summary>
		public const int	DOR_OFS_CONTROL_END			= DOR_OFS_CONTROL_TOP + 44;						// 描画情報制御 終了位置
		public const int	DOR_CONTROL_SIZE			= DOR_OFS_CONTROL_END - DOR_OFS_CONTROL_TOP;	// 描画情報制御 データ長
		// -------- ここまで、DRAW_CONTROL_BASE 構造体 --------


		// -------- ここから、DRAW_CHARA_BASE 構造体 --------
		public const int	DOR_OFS_CHARA_TOP			= DOR_OFS_CONTROL_END;							// 描画情報キャラ格納 開始位置
		/// <summary>
		/// The character head at 288 holds five 4-byte values that describe the record block
		/// following it.
		/// </summary>
		public const int	DOR_OFS_CHARA_DATA_HEAD_SIZE = DOR_OFS_CHARA_TOP + 0;						// キャラ情報 データ長
		public const int	DOR_OFS_CHARA_DATA_BLOCK_SIZE = DOR_OFS_CHARA_TOP + 4;						// キャラ情報 キャラ配置情報連続の全体データ長
		/// <summary>
		/// Records repeat at this stride; the layout here fixes the stride at DORC_ONE_SIZE, 1626.
		/// </summary>
		public const int	DOR_OFS_CHARA_DATA_ONE_SIZE	= DOR_OFS_CHARA_TOP + 8;						// キャラ 個別データ繰り返し単位(4Byte)
		public const int	DOR_OFS_CHARA_MAX			= DOR_OFS_CHARA_TOP + 12;						// キャラ配置情報最大数(4Byte)
		public const int	DOR_OFS_CHARA_NUM			= DOR_OFS_CHARA_TOP + 16;						// キャラ配置情報数(4Byte)
		/// <summary>
		/// 288 + 20 = 308, where record 0 begins.
		/// </summary>
		public const int	DOR_OFS_CHARA_BLOCK_TOP		= DOR_OFS_CHARA_TOP + 20;						// キャラ配置情報 開始位置
		/// <summary>
		/// 308 + 1626 * 108 = 175916.
		/// </summary>
		public const int	DOR_OFS_CHARA_BLOCK_END		= DOR_OFS_CHARA_BLOCK_TOP + ( DORC_ONE_SIZE * DORC_CHARA_MAX );		// キャラ配置情報 終了位置

		public const int	DOR_OFS_CHARA_END			= DOR_OFS_CHARA_BLOCK_END;						// 描画情報キャラ格納 終了位置

		public const int	DOR_OFS_END					= DOR_OFS_CHARA_END;							// 描画情報格納 終了位置
		/// <summary>
		/// 308 - 288 = 20, the five 4-byte head fields.
		/// </summary>
		public const int	DOR_CHARA_HEAD_SIZE			= DOR_OFS_CHARA_BLOCK_TOP - DOR_OFS_CHARA_TOP;				// キャラ配置情報 Head 部用データ長
		/// <summary>
		/// 175916 - 308 = 175608, that is 108 records of 1626 bytes.
		/// </summary>
		public const int	DOR_CHARA_BLOCK_SIZE		= DOR_OFS_CHARA_END - DOR_OFS_CHARA_BLOCK_TOP;				// キャラ配置情報 Block長
		/// <summary>
		/// DOR_OFS_TOP is 0, so the whole buffer is 175916 bytes: 244 own-character, 44 control, 20
		/// head and 175608 record bytes.
		/// </summary>
		public const int	DOR_SIZE					= DOR_OFS_END - DOR_OFS_TOP;					// 描画情報格納 データ長
		// -------- ここまで、DRAW_BUF 構造体 --------
	}
}
