/*
 * Compile-time byte offsets and sizes for three packed binary layouts: a 22-byte attachment
 * record, a 547-byte character record, and a 22059-byte whole buffer. The whole buffer holds a
 * 142-byte own-character section, a 36-byte control section, a one-byte character count and forty
 * character records. Every offset is the previous offset plus the byte size of the previous field,
 * so a field's width is the sizeof on the line after it. No alignment padding is added except the
 * named pad byte. The layouts nest by position: character record n starts at
 * DOR_OFS_CHARA_BLOCK_TOP + n * DORC_ONE_SIZE, and its attachment slot k starts at
 * DORC_OFS_ATTACH_TOP + k * DORA_ONE_SIZE inside that record.
 */
using UnityEngine;

namespace dradeVik
{
	// ------------------------------------------
	//
	// public define members.
	//
	// ------------------------------------------
		
	public class DOR2Index
	{
		// 名前の長さ
		public const int	CHARACTER_NAME_LENGTH		= 82;
		// 称号の長さ
		public const int	CHARACTER_TITLE_LENGTH		= 82;
		// 名前IDを格納するバッファのバイト数
		public const int	CHARACTER_NAMEID_LENGTH		= 10;

		// ------------------------------------------
		//
		// 【DORAファイル】 INDEX
		//
		// ------------------------------------------

		// ブロック先頭オフセット
		public const int	DORA_OFS_TOP				= 0;

		// 装着ポイント
		public const int	DORA_OFS_EQUIP_POINT		= DORA_OFS_TOP + 0; 
		// モデルID
		public const int	DORA_OFS_MODEL_ID			= DORA_OFS_EQUIP_POINT + sizeof(ushort); 
		// テクスチャID
		public const int	DORA_OFS_TEXTURE_ID			= DORA_OFS_MODEL_ID + sizeof(ushort); 
		// 武器タイプ
		public const int	DORA_OFS_WEAPON_TYPE		= DORA_OFS_TEXTURE_ID + sizeof(ushort);
		// 予約1
		public const int	DORA_OFS_RESERVED1			= DORA_OFS_WEAPON_TYPE + sizeof(ushort);
		// 予約2
		public const int	DORA_OFS_RESERVED2			= DORA_OFS_RESERVED1 + sizeof(ushort); 
		// 予約3
		public const int	DORA_OFS_RESERVED3			= DORA_OFS_RESERVED2 + sizeof(uint); 
		// 予約4
		public const int	DORA_OFS_RESERVED4			= DORA_OFS_RESERVED3 + sizeof(uint); 

		// DORA総バイトサイズ
		public const int	DORA_OFS_END				= DORA_OFS_RESERVED4 + sizeof(uint); 

		/// <summary>
		/// Comes to 22 bytes. Equip point, model ID, texture ID, weapon type and reserved1 are two
		/// bytes each and fill offsets 0 to 9. The three four-byte reserved fields then sit at 10,
		/// 14 and 18. Inserting or widening a field here changes this size, and with it every
		/// attachment slot position and every DORC extension offset.
		/// </summary>
		public const int	DORA_ONE_SIZE				= DORA_OFS_END; 
		/// <summary>
		/// Seven usable attachment slots. Together with the four reserved slots, eleven slots of 22
		/// bytes take 242 bytes, running from 220 to 462 in a character record. That space is set
		/// aside whatever count is stored at DORC_OFS_ATTACH_NUM.
		/// </summary>
		public const int	DORA_ATTACH_MAX				= 7; 		// 配列数
		/// <summary>
		/// The reserved slots count toward the attachment space but are not part of
		/// DORA_ATTACH_MAX. Raising either count moves DORC_OFS_EXTDATA_TOP and all later
		/// character-record fields by 22 bytes per slot.
		/// </summary>
		public const int	DORA_ATTACH_NUM_RESERVED	= 4; 		// 予約分

		// ------------------------------------------
		//
		// 【DORCファイル】 INDEX
		//
		// ------------------------------------------

		// ブロック先頭オフセット
		public const int	DORC_OFS_TOP				= 0;

		// SEQ番号
		public const int	DORC_OFS_SEQNO				= DORC_OFS_TOP + 0; 
		// リストインデックス
		public const int	DORC_OFS_LIST_IDX			= DORC_OFS_SEQNO + sizeof(int); 
		// グループID
		public const int	DORC_OFS_GROUP_ID			= DORC_OFS_LIST_IDX + sizeof(ushort);
		// キャラクターID
		public const int	DORC_OFS_CHARACTER_ID		= DORC_OFS_GROUP_ID + sizeof(byte);
		// モデルID
		public const int	DORC_OFS_MODEL_ID			= DORC_OFS_CHARACTER_ID + sizeof(uint); 
		// モデルスケール
		public const int	DORC_OFS_MODEL_SCALE		= DORC_OFS_MODEL_ID + sizeof(uint); 
		// 名前表示の高さ
		public const int	DORC_OFS_NAME_HEIGHT		= DORC_OFS_MODEL_SCALE + sizeof(ushort); 
		// モデル半径(XZ)
		public const int	DORC_OFS_MODEL_RADIUS_XZ	= DORC_OFS_NAME_HEIGHT + sizeof(ushort); 
		// モデルXサイズ
		public const int	DORC_OFS_MODEL_SIZE_X		= DORC_OFS_MODEL_RADIUS_XZ + sizeof(ushort); 
		// モデルYサイズ
		public const int	DORC_OFS_MODEL_SIZE_Y		= DORC_OFS_MODEL_SIZE_X + sizeof(ushort); 
		// モデルZサイズ
		public const int	DORC_OFS_MODEL_SIZE_Z		= DORC_OFS_MODEL_SIZE_Y + sizeof(ushort); 
		// モデルX中心オフセット
		public const int	DORC_OFS_MODEL_CENTER_X		= DORC_OFS_MODEL_SIZE_Z + sizeof(ushort); 
		// モデルY中心オフセット
		public const int	DORC_OFS_MODEL_CENTER_Y		= DORC_OFS_MODEL_CENTER_X + sizeof(ushort); 
		// モデルZ中心オフセット
		public const int	DORC_OFS_MODEL_CENTER_Z		= DORC_OFS_MODEL_CENTER_Y + sizeof(ushort); 
		// 名前
		public const int	DORC_OFS_NAME				= DORC_OFS_MODEL_CENTER_Z + sizeof(ushort);
		// 称号
		public const int	DORC_OFS_TITLE				= DORC_OFS_NAME + CHARACTER_NAME_LENGTH;
		// 顔指定
		public const int	DORC_OFS_FACE				= DORC_OFS_TITLE + CHARACTER_TITLE_LENGTH;
		// 髪の種類
		public const int	DORC_OFS_HAIR_TYPE			= DORC_OFS_FACE + sizeof(byte);
		// 髪の色
		public const int	DORC_OFS_HAIR_COLOR			= DORC_OFS_HAIR_TYPE + sizeof(byte);
		// ステータスコンディション情報
		public const int	DORC_OFS_CONDITION			= DORC_OFS_HAIR_COLOR + sizeof(byte);
		// レベル情報
		public const int	DORC_OFS_LEVEL				= DORC_OFS_CONDITION + sizeof(ushort);
		// 絶対位置X
		public const int	DORC_OFS_POS_X				= DORC_OFS_LEVEL + sizeof(byte);
		// 絶対位置Y
		public const int	DORC_OFS_POS_Y				= DORC_OFS_POS_X + sizeof(int);
		// 絶対位置Z
		public const int	DORC_OFS_POS_Z				= DORC_OFS_POS_Y + sizeof(int);
		// 速度
		public const int	DORC_OFS_SPEED				= DORC_OFS_POS_Z + sizeof(int);
		// 回転
		public const int	DORC_OFS_ROTATE				= DORC_OFS_SPEED + sizeof(ushort);
		// アタッチ数
		public const int	DORC_OFS_ATTACH_NUM			= DORC_OFS_ROTATE + sizeof(ushort);
		// アタッチ先頭
		public const int	DORC_OFS_ATTACH_TOP			= DORC_OFS_ATTACH_NUM + sizeof(byte);
		// アタッチ終端(予約分を含む)
		public const int	DORC_OFS_ATTACH_END			= DORC_OFS_ATTACH_TOP + (DORA_ONE_SIZE * (DORA_ATTACH_MAX + DORA_ATTACH_NUM_RESERVED));

		// -----------  ExtData block --------------

		// ブロック先頭
		public const int	DORC_OFS_EXTDATA_TOP				= DORC_OFS_ATTACH_END;
		// DORC_OFS_ATTACH_END+4
		public const int	DORC_OFS_EXTDATA_HP					= DORC_OFS_EXTDATA_TOP + sizeof(int);
		// DORC_OFS_ATTACH_END+8
		public const int	DORC_OFS_EXTDATA_HPMAX				= DORC_OFS_EXTDATA_HP					+ sizeof(int);
		// DORC_OFS_ATTACH_END+12
		public const int	DORC_OFS_EXTDATA_HATE_ID			= DORC_OFS_EXTDATA_HPMAX				+ sizeof(int);
		// DORC_OFS_ATTACH_END+16
		public const int	DORC_OFS_EXTDATA_SMALLEMOTION		= DORC_OFS_EXTDATA_HATE_ID				+ sizeof(int);
		// DORC_OFS_ATTACH_END+17
		public const int	DORC_OFS_EXTDATA_ATTACKMODE			= DORC_OFS_EXTDATA_SMALLEMOTION			+ sizeof(byte);
		// DORC_OFS_ATTACH_END+18
		public const int	DORC_OFS_EXTDATA_AIMODE				= DORC_OFS_EXTDATA_ATTACKMODE			+ sizeof(byte);
		// DORC_OFS_ATTACH_END+19
		public const int	DORC_OFS_EXTDATA_AITYPE				= DORC_OFS_EXTDATA_AIMODE				+ sizeof(byte);
		// DORC_OFS_ATTACH_END+20
		//  (pg4.0以降は未使用 DOR_OFS_MYDATA_CLIENTGMSTATUSFLAGS(DOR_OFS_MYCHARA_TOP)に移行)
		public const int DORC_OFS_EXTDATA_CLIENTGMSTATUSFLAGS = DORC_OFS_EXTDATA_AITYPE + sizeof(byte);
		// DORC_OFS_ATTACH_END+24
		public const int	DORC_OFS_EXTDATA_LOCKMODE			= DORC_OFS_EXTDATA_CLIENTGMSTATUSFLAGS	+ sizeof(int);
		// DORC_OFS_ATTACH_END+25
		public const int	DORC_OFS_EXTDATA_PARTYSTATE			= DORC_OFS_EXTDATA_LOCKMODE				+ sizeof(byte);
		// DORC_OFS_ATTACH_END+26
		public const int	DORC_OFS_EXTDATA_BATTLE_BGM			= DORC_OFS_EXTDATA_PARTYSTATE			+ sizeof(byte);
		// DORC_OFS_ATTACH_END+27
		public const int	DORC_OFS_EXTDATA_QUEST_ICON			= DORC_OFS_EXTDATA_BATTLE_BGM			+ sizeof(byte);		// クエストアイコン(Offset : +0x1B)
		// DORC_OFS_ATTACH_END+28
		public const int	DORC_OFS_EXTDATA_JUMP_COUNTER		= DORC_OFS_EXTDATA_QUEST_ICON			+ sizeof(byte);
		// DORC_OFS_ATTACH_END+29
		public const int	DORC_OFS_EXTDATA_NAMEID				= DORC_OFS_EXTDATA_JUMP_COUNTER			+ sizeof(byte);
		// DORC_OFS_ATTACH_END+39
		public const int	DORC_OFS_EXTDATA_DEAD_DELETE_TIME	= DORC_OFS_EXTDATA_NAMEID				+ CHARACTER_NAMEID_LENGTH;
		// DORC_OFS_ATTACH_END+41
		public const int	DORC_OFS_EXTDATA_STATE_FLAGS		= DORC_OFS_EXTDATA_DEAD_DELETE_TIME		+ sizeof(ushort); 	// 各種ステータスフラグ
		// DORC_OFS_ATTACH_END+45
		public const int	DORC_OFS_EXTDATA_TARGET_GROUP_ID	= DORC_OFS_EXTDATA_STATE_FLAGS			+ sizeof(int);		// ターゲットのグループID
		// DORC_OFS_ATTACH_END+49
		public const int	DORC_OFS_EXTDATA_TARGET_CHARACTER_ID= DORC_OFS_EXTDATA_TARGET_GROUP_ID		+ sizeof(int);		// ターゲットのキャラクタID
		// DORC_OFS_ATTACH_END+53
		public const int	DORC_OFS_EXTDATA_BURST_COMBO_LEFT_SEC= DORC_OFS_EXTDATA_TARGET_CHARACTER_ID	+ sizeof(int);		// 猶予時間

		// DORC_OFS_ATTACH_END+55
		public const int	DORC_OFS_EXTDATA_BURST_COMBO_LIMIT_SEC= DORC_OFS_EXTDATA_BURST_COMBO_LEFT_SEC	+ sizeof(ushort);	// コンボ可能時間

		// DORC_OFS_ATTACH_END+57
		public const int	DORC_OFS_EXTDATA_ACTIVE_RANGE		= DORC_OFS_EXTDATA_BURST_COMBO_LIMIT_SEC+ sizeof(ushort);		// 探知領域

		// DORC_OFS_ATTACH_END+59
		public const int	DORC_OFS_EXTDATA_LINK_RANGE			= DORC_OFS_EXTDATA_ACTIVE_RANGE			+ sizeof(ushort);		// 索敵交換領域

		// DORC_OFS_ATTACH_END+61
		public const int	DORC_OFS_EXTDATA_HATE_TARGET_NUM	= DORC_OFS_EXTDATA_LINK_RANGE			+ sizeof(ushort);		// ﾍｲﾄ対象の最大数

		// DORC_OFS_ATTACH_END+65
		public const int	DORC_OFS_EXTDATA_HATE_RANKING		= DORC_OFS_EXTDATA_HATE_TARGET_NUM		+ sizeof(int);			// ﾍｲﾄランキング(№1から)

		// DORC_OFS_ATTACH_END+69
		public const int	DORC_OFS_EXTDATA_CONDITION_HI		= DORC_OFS_EXTDATA_HATE_RANKING		+ sizeof(int);		// コンディション情報  上位16bit
		// DORC_OFS_ATTACH_END+71
		public const int	DORC_OFS_MODEL_EFFECT_R_XZ			= DORC_OFS_EXTDATA_CONDITION_HI			+ sizeof(ushort);		// エフェクト半径 (XZ)
		// DORC_OFS_ATTACH_END+73
		public const int	DORC_OFS_MODEL_ADD_BTL_R_XZ			= DORC_OFS_MODEL_EFFECT_R_XZ			+ sizeof(ushort);		// 追加戦闘半径 (XZ)
		// DORC_OFS_ATTACH_END+75
		public const int	DORC_OFS_EXTDATA_FRIEND_STATE		= DORC_OFS_MODEL_ADD_BTL_R_XZ			+ sizeof(ushort);		// フレンド情報ビット
		// DORC_OFS_ATTACH_END+76
		public const int	DORC_OFS_EXTDATA_RESERVED6			= DORC_OFS_EXTDATA_FRIEND_STATE			+ sizeof(byte);
		// DORC_OFS_ATTACH_END+77
		public const int	DORC_OFS_EXTDATA_RESERVED7			= DORC_OFS_EXTDATA_RESERVED6			+ sizeof(byte);
		// DORC_OFS_ATTACH_END+81
		public const int	DORC_OFS_EXTDATA_RESERVED8			= DORC_OFS_EXTDATA_RESERVED7			+ sizeof(int);
		// DORC_OFS_ATTACH_END+85
		public const int	DORC_OFS_EXTDATA_END				= DORC_OFS_EXTDATA_RESERVED8			+ sizeof(uint);		

		// ------------

		// DORC終端
		public const int	DORC_OFS_END				= (DORC_OFS_EXTDATA_END);
		/// <summary>
		/// Comes to 547 bytes. IDs and model geometry fill 0 to 33, the 82-byte name sits at 33 and
		/// the title at 115. Face, hair, condition and level run from 197 to 203, position X, Y and
		/// Z are ints at 203, 207 and 211, speed is at 215, rotate at 217 and the attach count at
		/// 219. The attachment area runs from 220 to 462 and the extension block from 462 to 547.
		/// Many fields sit at odd offsets, such as CHARACTER_ID at 7 and MODEL_ID at 11, so fields
		/// cannot be assumed aligned to their size.
		/// </summary>
		public const int	DORC_ONE_SIZE				= (DORC_OFS_END);
		/// <summary>
		/// The character block always spans 40 records, 40 * 547 = 21880 bytes, whatever count is
		/// stored in the one-byte field at DOR_OFS_CHARA_NUM. Valid record indices are 0 to 39.
		/// </summary>
		public const int	DORC_CHARA_MAX				= 40;

		// ------------------------------------------
		//
		// 【DORIファイル】 INDEX
		//
		// ------------------------------------------

		// ブロック先頭オフセット
		public const int	DOR_OFS_TOP					= 0;

		// 自分のキャラタグ情報内のオフセット
		public const int	DOR_OFS_MYCHARA_TOP				= DOR_OFS_TOP;
		/// <summary>
		/// Offset 0, four bytes wide, because the title offset adds sizeof(int).
		/// </summary>
		public const int	DOR_OFS_MYDATA_CLIENTGMSTATUSFLAGS = DOR_OFS_MYCHARA_TOP + 0; 	// ゲームマスター情報フラグ(pg3.3までは同じ値がExtDataブロックにもあったので名前が重なりますが、pg4.0以降は未使用値となっています)
		/// <summary>
		/// The title runs from 4 to 86. It uses the same CHARACTER_TITLE_LENGTH as the DORC title,
		/// so changing that constant shifts fields in both layouts.
		/// </summary>
		public const int	DOR_OFS_MYDATA_TITLE			= DOR_OFS_MYDATA_CLIENTGMSTATUSFLAGS + sizeof(int); 	// タイトル情報
		/// <summary>
		/// Offset 86. It is four bytes here (int), while DORC keeps its model ID as a four-byte
		/// uint and DORA's is two bytes.
		/// </summary>
		public const int	DOR_OFS_MYDATA_MODEL_ID			= DOR_OFS_MYDATA_TITLE + DOR2Index.CHARACTER_TITLE_LENGTH; 			// モデルID
		/// <summary>
		/// Offset 90. From here through the model Z center, fields share the order and two-byte
		/// widths of DORC_OFS_MODEL_SCALE through DORC_OFS_MODEL_CENTER_Z, 75 bytes further along.
		/// The run is 18 bytes in both layouts.
		/// </summary>
		public const int	DOR_OFS_MYDATA_MODEL_SCALE		= DOR_OFS_MYDATA_MODEL_ID + sizeof(int); 		// モデルの大きさ拡大率
		public const int	DOR_OFS_MYDATA_NAME_HEIGHT		= DOR_OFS_MYDATA_MODEL_SCALE + sizeof(ushort); 		// 名前表示高さ
		public const int	DOR_OFS_MYDATA_MODEL_RADIUS_XZ	= DOR_OFS_MYDATA_NAME_HEIGHT + sizeof(ushort); 		// モデル半径(XZ)
		/// <summary>
		/// Model sizes X, Y and Z sit at 96, 98 and 100.
		/// </summary>
		public const int	DOR_OFS_MYDATA_MODEL_SIZE_X		= DOR_OFS_MYDATA_MODEL_RADIUS_XZ + sizeof(ushort); 	// モデルX
		public const int	DOR_OFS_MYDATA_MODEL_SIZE_Y		= DOR_OFS_MYDATA_MODEL_SIZE_X + sizeof(ushort); 	// モデルY
		public const int	DOR_OFS_MYDATA_MODEL_SIZE_Z		= DOR_OFS_MYDATA_MODEL_SIZE_Y + sizeof(ushort); 	// モデルZ
		/// <summary>
		/// Model centers X, Y and Z sit at 102, 104 and 106, ending at 108.
		/// </summary>
		public const int	DOR_OFS_MYDATA_MODEL_CENTER_X	= DOR_OFS_MYDATA_MODEL_SIZE_Z + sizeof(ushort); 	// モデルX中心
		public const int	DOR_OFS_MYDATA_MODEL_CENTER_Y	= DOR_OFS_MYDATA_MODEL_CENTER_X + sizeof(ushort); 	// モデルY中心
		public const int	DOR_OFS_MYDATA_MODEL_CENTER_Z	= DOR_OFS_MYDATA_MODEL_CENTER_Y + sizeof(ushort); 	// モデルZ中心
		/// <summary>
		/// One byte at 108. The DORC extension block also stores a one-byte jump counter, at record
		/// offset 490.
		/// </summary>
		public const int	DOR_OFS_MYDATA_JUMP_COUNTER		= DOR_OFS_MYDATA_MODEL_CENTER_Z + sizeof(ushort); 	// ジャンプ可能数
		/// <summary>
		/// A single byte at 109 that carries no named value. Its only effect is to start the move
		/// speed at 110.
		/// </summary>
		public const int	DOR_OFS_MYDATA_PAD1				= DOR_OFS_MYDATA_JUMP_COUNTER + sizeof(byte); 		// パディング (4byte alignment)
		/// <summary>
		/// Two bytes, 110 to 112.
		/// </summary>
		public const int	DOR_OFS_MYDATA_MOVE_SPEED_RATE	= DOR_OFS_MYDATA_PAD1 + sizeof(byte); 				// 移動速度
		/// <summary>
		/// Two bytes at 112. The character-record counterpart is DORC_OFS_MODEL_EFFECT_R_XZ at 533.
		/// </summary>
		public const int	DOR_OFS_MYDATA_MODEL_EFFECT_R_XZ= DOR_OFS_MYDATA_MOVE_SPEED_RATE + sizeof(ushort); 	// エフェクト半径(XZ)
		/// <summary>
		/// Four bytes at 114, ending at 118.
		/// </summary>
		public const int	DOR_OFS_MYDATA_ZONE_EFFECT_ID	= DOR_OFS_MYDATA_MODEL_EFFECT_R_XZ + sizeof(ushort); // 所持しているゾーンエフェクトID
		/// <summary>
		/// Two bytes at 118. The character-record counterpart is DORC_OFS_MODEL_ADD_BTL_R_XZ at
		/// 535.
		/// </summary>
		public const int	DOR_OFS_MYDATA_MODEL_ADD_BTL_R_XZ= DOR_OFS_MYDATA_ZONE_EFFECT_ID + sizeof(int); 		// 追加戦闘半径(XZ)
		/// <summary>
		/// Reserved3 is two bytes at 120. Reserved4 through reserved8 are four bytes each at 122,
		/// 126, 130, 134 and 138, so the own-character section ends at 142.
		/// </summary>
		public const int	DOR_OFS_MYDATA_RESERVED3		= DOR_OFS_MYDATA_MODEL_ADD_BTL_R_XZ + sizeof(ushort);
		public const int	DOR_OFS_MYDATA_RESERVED4		= DOR_OFS_MYDATA_RESERVED3 + sizeof(ushort);
		public const int	DOR_OFS_MYDATA_RESERVED5		= DOR_OFS_MYDATA_RESERVED4 + sizeof(uint);
		public const int	DOR_OFS_MYDATA_RESERVED6		= DOR_OFS_MYDATA_RESERVED5 + sizeof(uint);
		public const int	DOR_OFS_MYDATA_RESERVED7		= DOR_OFS_MYDATA_RESERVED6 + sizeof(uint);
		public const int	DOR_OFS_MYDATA_RESERVED8		= DOR_OFS_MYDATA_RESERVED7 + sizeof(uint);
		// MyChara情報の終了オフセット
		public const int	DOR_OFS_MYCHARA_END				= DOR_OFS_MYDATA_RESERVED8 + sizeof(uint);

		// -----------------------------------------
		// 操作情報

		// Control ブロック先頭オフセット
		public const int DOR_OFS_CONTROL_TOP		= DOR_OFS_MYCHARA_END;

		// 操作情報のシーケンス番号
		public const int DOR_OFS_CONTROL_SEQNO		= DOR_OFS_CONTROL_TOP;
		// 前のブロックへのサイズここから
		public const int DOR_OFS_CONTROL_RESERVED1	= DOR_OFS_CONTROL_SEQNO + sizeof(int);
		/// <summary>
		/// Reserved control ints 2 to 8 sit at 150, 154, 158, 162, 166, 170 and 174, four bytes
		/// apart.
		/// </summary>
		public const int DOR_OFS_CONTROL_RESERVED2	= DOR_OFS_CONTROL_RESERVED1 + sizeof(int);
		public const int DOR_OFS_CONTROL_RESERVED3	= DOR_OFS_CONTROL_RESERVED2 + sizeof(int);
		public const int DOR_OFS_CONTROL_RESERVED4	= DOR_OFS_CONTROL_RESERVED3 + sizeof(int);
		public const int DOR_OFS_CONTROL_RESERVED5	= DOR_OFS_CONTROL_RESERVED4 + sizeof(int);
		public const int DOR_OFS_CONTROL_RESERVED6	= DOR_OFS_CONTROL_RESERVED5 + sizeof(int);
		public const int DOR_OFS_CONTROL_RESERVED7	= DOR_OFS_CONTROL_RESERVED6 + sizeof(int);
		/// <summary>
		/// The last reserved int ends at 178, so the control block is 36 bytes: a sequence number
		/// at 142 plus eight reserved ints. The character count byte then follows at 178 and the
		/// first character record at 179.
		/// </summary>
		public const int DOR_OFS_CONTROL_RESERVED8	= DOR_OFS_CONTROL_RESERVED7 + sizeof(int);

		// Control ブロック終了オフセット
		public const int DOR_OFS_CONTROL_END		= DOR_OFS_CONTROL_RESERVED8 + sizeof(int);

		// キャラクター情報の先頭オフセット
		public const int DOR_OFS_CHARA_TOP	= DOR_OFS_CONTROL_END;

		// -----------------------------------------
		// キャラクター情報(Group数分の構造体)

		// キャラクター個数
		public const int DOR_OFS_CHARA_NUM	= DOR_OFS_CHARA_TOP;

		// Chara ブロック先頭オフセット
		public const int DOR_OFS_CHARA_BLOCK_TOP	= DOR_OFS_CHARA_NUM + sizeof(byte);
		// Chara ブロック終了オフセット
		public const int DOR_OFS_CHARA_BLOCK_END	= DOR_OFS_CHARA_BLOCK_TOP + (DOR2Index.DORC_ONE_SIZE * DOR2Index.DORC_CHARA_MAX);

		// キャラクター情報の終了オフセット
		public const int DOR_OFS_CHARA_END		= DOR_OFS_CHARA_BLOCK_END;

		// ------------------------

		// DOR全データの終了オフセット
		public const int DOR_OFS_END	= DOR_OFS_CHARA_END;


		// ファイル格納バッファサイズ
		public const int DOR_SIZE		= (DOR_OFS_END);
	};	// class DOR2Index
} // namespace dradeVik
