/*
 * Describes the byte layout of a player-status packet. The class holds only integer constants and
 * has no code that reads or writes data. A fixed header holds the character ID at 0 and a TBUF
 * size at 4, and the TBUF itself starts at byte 8. PLS_TBUF_POS_* values are offsets inside TBUF.
 * Each nested block (element effects, equipment, attached items, buff details, potential skills)
 * is a common header followed by MAX fixed-size _UN records, and _UN offsets are relative to one
 * record. Each block size feeds the TBUF offset of the next field, so changing any width shifts
 * every later offset up to PLS_TBUF_POS_END.
 */
using System;

namespace misaRex {
	/// <summary>
	/// プレイヤーステータスPacketClass
	/// </summary>
	public class PLS8 {
		// NI2品名に記載されている数値を定義すること
		// 名前の制約：
		// PLS_NAME_XXXX_LENGTH	：名前系の長さを直接表す定義
		// PLS_POS_XXXX			：TOPからの位置
		// PLS_TBUF_POS_XXXX	：スタート位置からの位置
		// PLS_SIZE				：文字列サイズ＋１
		
		// 名前系の長さを直接表す定義
		public const int PLS_NAME_LENGTH					=  82;
		/// <summary>
		/// Equals the gap from EQUIP_UN_ITEM_NAME (1) to EQUIP_UN_ITEM_SRC_ID (123) inside one
		/// equipment record. Changing it requires moving every later offset in that record and its
		/// size, which then moves the equip block size and every TBUF position after
		/// PLS_TBUF_POS_EQUIP.
		/// </summary>
		public const int PLS_EQUIP_ITEM_NAME_LENGTH			= 122;
		/// <summary>
		/// Matches the span of ELEMENT_PW_EFT_UN_NAME: the name starts at 0 and RATE follows at 82,
		/// so the name takes bytes 0 to 81.
		/// </summary>
		public const int PLS_ELEMENT_PW_EFT_NAME_LENGTH		=  82;
		/// <summary>
		/// The nickname runs from TBUF 178 to 259, so the 82 bytes here place MYPAGE_SEX at 260.
		/// </summary>
		public const int PLS_MYPAGE_NICKNAME_LENGTH			=  82;
		/// <summary>
		/// The field runs from TBUF 260 to 341, which puts the avatar URL at 342.
		/// </summary>
		public const int PLS_MYPAGE_SEX_LENGTH				=  82;
		/// <summary>
		/// Both URL fields use this width: the avatar URL spans 342 to 599 and the mypage URL spans
		/// 600 to 857 (the following field's constant is defined just below this one).
		/// </summary>
		public const int PLS_MYPAGE_AVATAR_IMG_URL_LENGTH	= 258;
		public const int PLS_MYPAGE_MYPAGE_URL_LENGTH		= 258;
		/// <summary>
		/// The designation spans TBUF 898 to 979, and PLS_TBUF_POS_NAME_ID follows at 980.
		/// </summary>
		public const int PLS_DESIGNATION_LENGTH				=  82;
		/// <summary>
		/// NAME_ID spans TBUF 980 to 989, which is why POS_X starts at 990.
		/// </summary>
		public const int PLS_NAME_ID_LENGTH					=  10;
		/// <summary>
		/// Matches the record span from POTENTIALSKILL_UN_SKILL_NAME (4) to SKILL_EXPOSITION (46):
		/// 46 − 4 = 42.
		/// </summary>
		public const int PLS_POTENTIAL_SKILL_NAME_LENGTH	=  42;
		/// <summary>
		/// The exposition runs from record offset 46 to 175, and SKILL_ICON_ID starts at 176: 176 −
		/// 46 = 130.
		/// </summary>
		public const int PLS_POTENTIAL_SKILL_EXPOSITION_LENGTH	= 130;
		/// <summary>
		/// Matches the job-level area from TBUF 27978 to 27997, which ends where
		/// PLS_TBUF_POS_CAL_LEVEL_HP begins (27998).
		/// </summary>
		public const int PLS_JOB_LEVEL_DATA_SIZE			= 20;
		/// <summary>
		/// The rank name spans TBUF 28066 to 28147, and ADV_RANK_ICON_NO follows at 28148.
		/// </summary>
		public const int PLS_ADV_RANK_NAME_LENGTH			= 82;
		/// <summary>
		/// The comment spans TBUF 28180 to 28341 and is the last sized field before the reserved
		/// slots at 28342.
		/// </summary>
		public const int PLS_PLAYER_COMMENT_LENGTH			= 162;

		/// <summary>
		/// These header offsets are measured from the start of the whole packet, not from TBUF.
		/// </summary>
		public const int PLS_POS_TOP							=   0;
		/// <summary>
		/// The character ID shares offset 0 with PLS_POS_TOP and occupies bytes 0 to 3, up to the
		/// TBUF size field.
		/// </summary>
		public const int PLS_POS_CHARACTER_ID					=   0;
		/// <summary>
		/// The size field fills bytes 4 to 7, and TBUF begins right after it.
		/// </summary>
		public const int PLS_POS_TBUF_SIZE						=   4;
		/// <summary>
		/// Adding this to any PLS_TBUF_POS_* value gives the offset from the packet start. For
		/// example, HP is at 8 + 4 = 12, and a TBUF of PLS_TBUF_POS_SIZE bytes ends at 8 + 28410 =
		/// 28418.
		/// </summary>
		public const int PLS_POS_TBUF_START						=   8;
		//----------------------------------------------
		// 構造体 PLS_TBUF_OFS_ELEMENT_PW_EFT_UN
		//----------------------------------------------
		// Offset
		public const int PLS_TBUF_OFS_ELEMENT_PW_EFT_UN_TOP			=   0;
		/// <summary>
		/// The name starts the record at 0 with the width of PLS_ELEMENT_PW_EFT_NAME_LENGTH.
		/// </summary>
		public const int PLS_TBUF_OFS_ELEMENT_PW_EFT_UN_NAME		=   0;
		/// <summary>
		/// RATE is a single byte at 82. PAD3 then fills 83 to 85 so that the reserved slots begin
		/// on a 4-byte boundary at 86.
		/// </summary>
		public const int PLS_TBUF_OFS_ELEMENT_PW_EFT_UN_RATE		=  82;
		public const int PLS_TBUF_OFS_ELEMENT_PW_EFT_UN_PAD3		=  83;
		/// <summary>
		/// Eight reserved 4-byte slots fill 86 to 117, closing the record at 118.
		/// </summary>
		public const int PLS_TBUF_OFS_ELEMENT_PW_EFT_UN_RESERVED1	=  86;
		public const int PLS_TBUF_OFS_ELEMENT_PW_EFT_UN_RESERVED2	=  90;
		public const int PLS_TBUF_OFS_ELEMENT_PW_EFT_UN_RESERVED3	=  94;
		public const int PLS_TBUF_OFS_ELEMENT_PW_EFT_UN_RESERVED4	=  98;
		public const int PLS_TBUF_OFS_ELEMENT_PW_EFT_UN_RESERVED5	= 102;
		public const int PLS_TBUF_OFS_ELEMENT_PW_EFT_UN_RESERVED6	= 106;
		public const int PLS_TBUF_OFS_ELEMENT_PW_EFT_UN_RESERVED7	= 110;
		public const int PLS_TBUF_OFS_ELEMENT_PW_EFT_UN_RESERVED8	= 114;
		/// <summary>
		/// END equals the record SIZE, so record n sits at block offset E_TOP + n × 118. For
		/// example, record 2 starts at 36 + 236 = 272 in the block, which is TBUF 1011 + 272 =
		/// 1283.
		/// </summary>
		public const int PLS_TBUF_OFS_ELEMENT_PW_EFT_UN_END			= 118;
		// Size
		public const int PLS_TBUF_OFS_ELEMENT_PW_EFT_UN_SIZE		= 118;
		// Max
		public const int PLS_TBUF_OFS_ELEMENT_PW_EFT_UN_MAX			=   8;

		//----------------------------------------------
		// 構造体 PLS_TBUF_OFS_ELEMENT_PW_EFT
		//----------------------------------------------
		// Offset
		public const int PLS_TBUF_OFS_ELEMENT_PW_EFT_TOP			=   0;
		// Common
		public const int PLS_TBUF_OFS_ELEMENT_PW_EFT_COMMON_TOP		=   0;
		/// <summary>
		/// NUM is one byte at 0. PAD3 covers 1 to 3 so the eight 4-byte reserved slots start at 4.
		/// </summary>
		public const int PLS_TBUF_OFS_ELEMENT_PW_EFT_COMMON_NUM		=   0;
		public const int PLS_TBUF_OFS_ELEMENT_PW_EFT_COMMON_PAD3	=   1;
		public const int PLS_TBUF_OFS_ELEMENT_PW_EFT_COMMON_RESERVED1=   4;
		public const int PLS_TBUF_OFS_ELEMENT_PW_EFT_COMMON_RESERVED2=   8;
		public const int PLS_TBUF_OFS_ELEMENT_PW_EFT_COMMON_RESERVED3=  12;
		public const int PLS_TBUF_OFS_ELEMENT_PW_EFT_COMMON_RESERVED4=  16;
		public const int PLS_TBUF_OFS_ELEMENT_PW_EFT_COMMON_RESERVED5=  20;
		public const int PLS_TBUF_OFS_ELEMENT_PW_EFT_COMMON_RESERVED6=  24;
		public const int PLS_TBUF_OFS_ELEMENT_PW_EFT_COMMON_RESERVED7=  28;
		public const int PLS_TBUF_OFS_ELEMENT_PW_EFT_COMMON_RESERVED8=  32;
		/// <summary>
		/// The common header is 36 bytes, and the element records begin right after it at E_TOP.
		/// </summary>
		public const int PLS_TBUF_OFS_ELEMENT_PW_EFT_COMMON_END		=  36;
		// Element
		public const int PLS_TBUF_OFS_ELEMENT_PW_EFT_E_TOP			=  36;
		/// <summary>
		/// 36 + 118 × 8 (record size × MAX) = 980, which equals the block's END and SIZE. In TBUF
		/// the block spans 1011 to 1990.
		/// </summary>
		public const int PLS_TBUF_OFS_ELEMENT_PW_EFT_E_END			= 980;
		// Total
		public const int PLS_TBUF_OFS_ELEMENT_PW_EFT_END			= 980;
		// Size
		public const int PLS_TBUF_OFS_ELEMENT_PW_EFT_SIZE			= 980;
		//----------------------------------------------
		// 構造体 PLS_TBUF_OFS_EQUIP_UN
		//----------------------------------------------
		// Offset
		public const int PLS_TBUF_OFS_EQUIP_UN_TOP					=   0;
		/// <summary>
		/// EQUIP_POINT is a single byte, so ITEM_NAME starts at offset 1 and the later 4-byte
		/// fields sit at odd offsets within the record.
		/// </summary>
		public const int PLS_TBUF_OFS_EQUIP_UN_EQUIP_POINT			=   0;
		public const int PLS_TBUF_OFS_EQUIP_UN_ITEM_NAME			=   1;
		/// <summary>
		/// SRC_ID takes 123 to 126 and FLAGS takes 127 to 130, each 4 bytes wide.
		/// </summary>
		public const int PLS_TBUF_OFS_EQUIP_UN_ITEM_SRC_ID			= 123;
		public const int PLS_TBUF_OFS_EQUIP_UN_FLAGS				= 127;
		/// <summary>
		/// ATTACH_ID is one byte at 131. MODEL_ID takes 4 bytes (132 to 135) and TEXTURE_ID takes 2
		/// bytes (136 to 137).
		/// </summary>
		public const int PLS_TBUF_OFS_EQUIP_UN_ATTACH_ID			= 131;
		public const int PLS_TBUF_OFS_EQUIP_UN_EQUIP_DISP_MODEL_ID	= 132;
		public const int PLS_TBUF_OFS_EQUIP_UN_EQUIP_DISP_TEXTURE_ID	= 136;
		/// <summary>
		/// DU_ITEM_NAME spans from 138 up to DU_ITEM_SRC_ID at 276.
		/// </summary>
		public const int PLS_TBUF_OFS_EQUIP_UN_DU_ITEM_NAME			= 138;
		public const int PLS_TBUF_OFS_EQUIP_UN_DU_ITEM_SRC_ID		= 276;
		/// <summary>
		/// WEAPON_TYPE takes 2 bytes (280 to 281) and DU_FLAGS one byte at 282. PAD1 at 283 brings
		/// the reserved slots to 284.
		/// </summary>
		public const int PLS_TBUF_OFS_EQUIP_UN_WEAPON_TYPE			= 280;
		public const int PLS_TBUF_OFS_EQUIP_UN_DU_FLAGS				= 282;
		public const int PLS_TBUF_OFS_EQUIP_UN_PAD1					= 283;
		public const int PLS_TBUF_OFS_EQUIP_UN_RESERVED1			= 284;
		public const int PLS_TBUF_OFS_EQUIP_UN_RESERVED2			= 288;
		public const int PLS_TBUF_OFS_EQUIP_UN_RESERVED3			= 292;
		public const int PLS_TBUF_OFS_EQUIP_UN_RESERVED4			= 296;
		public const int PLS_TBUF_OFS_EQUIP_UN_RESERVED5			= 300;
		public const int PLS_TBUF_OFS_EQUIP_UN_RESERVED6			= 304;
		public const int PLS_TBUF_OFS_EQUIP_UN_RESERVED7			= 308;
		public const int PLS_TBUF_OFS_EQUIP_UN_RESERVED8			= 312;
		/// <summary>
		/// Eight reserved 4-byte slots end the record at 316. The last of the 16 records starts at
		/// block offset 36 + 15 × 316 = 4776.
		/// </summary>
		public const int PLS_TBUF_OFS_EQUIP_UN_END					= 316;
		// Size
		public const int PLS_TBUF_OFS_EQUIP_UN_SIZE					= 316;
		// Max
		public const int PLS_TBUF_OFS_EQUIP_UN_MAX					=  16;
		//----------------------------------------------
		// 構造体 PLS_TBUF_OFS_EQUIP
		//----------------------------------------------
		// Offset
		public const int PLS_TBUF_OFS_EQUIP_TOP						=   0;
		// Common
		public const int PLS_TBUF_OFS_EQUIP_COMMON_TOP				=   0;
		/// <summary>
		/// NUM here spans 4 bytes (0 to 3), unlike the one-byte counts in the element-effect and
		/// attached-item headers. The header still ends at 36.
		/// </summary>
		public const int PLS_TBUF_OFS_EQUIP_COMMON_NUM				=   0;
		public const int PLS_TBUF_OFS_EQUIP_COMMON_RESERVED1		=   4;
		public const int PLS_TBUF_OFS_EQUIP_COMMON_RESERVED2		=   8;
		public const int PLS_TBUF_OFS_EQUIP_COMMON_RESERVED3		=  12;
		public const int PLS_TBUF_OFS_EQUIP_COMMON_RESERVED4		=  16;
		public const int PLS_TBUF_OFS_EQUIP_COMMON_RESERVED5		=  20;
		public const int PLS_TBUF_OFS_EQUIP_COMMON_RESERVED6		=  24;
		public const int PLS_TBUF_OFS_EQUIP_COMMON_RESERVED7		=  28;
		public const int PLS_TBUF_OFS_EQUIP_COMMON_RESERVED8		=  32;
		public const int PLS_TBUF_OFS_EQUIP_COMMON_END				=  36;
		// Element
		public const int PLS_TBUF_OFS_EQUIP_E_TOP					=  36;
		/// <summary>
		/// 36 + 316 × 16 = 5092. The equipment block fills TBUF 1991 to 7082.
		/// </summary>
		public const int PLS_TBUF_OFS_EQUIP_E_END					= 5092;
		// Total
		public const int PLS_TBUF_OFS_EQUIP_END						= 5092;
		// Size
		public const int PLS_TBUF_OFS_EQUIP_SIZE					= 5092;
		//----------------------------------------------
		// 構造体 PLS_TBUF_OFS_ADD_ATTACH_ITEM_UN
		//----------------------------------------------
		// Offset
		public const int PLS_TBUF_OFS_ADD_ATTACH_ITEM_UN_TOP				=   0;
		/// <summary>
		/// ATTACH_ID is 1 byte, MODEL_ID takes 1 to 4, TEX_ID takes 5 to 6 and WEAPON_TYPE takes 7
		/// to 8. Nothing pads between them, so the reserved slots start at the odd offset 9.
		/// </summary>
		public const int PLS_TBUF_OFS_ADD_ATTACH_ITEM_UN_ATTACH_ID			=   0;
		public const int PLS_TBUF_OFS_ADD_ATTACH_ITEM_UN_EQUIP_DISP_MODEL_ID=   1;
		public const int PLS_TBUF_OFS_ADD_ATTACH_ITEM_UN_EQUIP_DISP_TEX_ID	=   5;
		public const int PLS_TBUF_OFS_ADD_ATTACH_ITEM_UN_WEAPON_TYPE		=   7;
		public const int PLS_TBUF_OFS_ADD_ATTACH_ITEM_UN_RESERVED1			=   9;
		public const int PLS_TBUF_OFS_ADD_ATTACH_ITEM_UN_RESERVED2			=  13;
		public const int PLS_TBUF_OFS_ADD_ATTACH_ITEM_UN_RESERVED3			=  17;
		public const int PLS_TBUF_OFS_ADD_ATTACH_ITEM_UN_RESERVED4			=  21;
		public const int PLS_TBUF_OFS_ADD_ATTACH_ITEM_UN_RESERVED5			=  25;
		public const int PLS_TBUF_OFS_ADD_ATTACH_ITEM_UN_RESERVED6			=  29;
		public const int PLS_TBUF_OFS_ADD_ATTACH_ITEM_UN_RESERVED7			=  33;
		public const int PLS_TBUF_OFS_ADD_ATTACH_ITEM_UN_RESERVED8			=  37;
		/// <summary>
		/// The 41-byte record has no trailing pad, so consecutive records start at odd block
		/// offsets. For example, record 1 starts at 36 + 41 = 77.
		/// </summary>
		public const int PLS_TBUF_OFS_ADD_ATTACH_ITEM_UN_END				=  41;
		// Size
		public const int PLS_TBUF_OFS_ADD_ATTACH_ITEM_UN_SIZE				=  41;
		// Max
		public const int PLS_TBUF_OFS_ADD_ATTACH_ITEM_UN_MAX				=  32;
		//----------------------------------------------
		// 構造体 PLS_TBUF_OFS_ADD_ATTACH_ITEM
		//----------------------------------------------
		// Offset
		public const int PLS_TBUF_OFS_ADD_ATTACH_ITEM_TOP					=   0;
		// Common
		public const int PLS_TBUF_OFS_ADD_ATTACH_ITEM_COMMON_TOP			=   0;
		/// <summary>
		/// Three one-byte fields sit at 0, 1 and 2, and PAD1 at 3 aligns the reserved slots to 4.
		/// </summary>
		public const int PLS_TBUF_OFS_ADD_ATTACH_ITEM_COMMON_ITEM_NUM		=   0;
		public const int PLS_TBUF_OFS_ADD_ATTACH_ITEM_COMMON_LONG_RANGE_ATTACK=  1;
		public const int PLS_TBUF_OFS_ADD_ATTACH_ITEM_COMMON_UNEXPECTED_TWIST_ATTACK=2;
		public const int PLS_TBUF_OFS_ADD_ATTACH_ITEM_COMMON_PAD1			=   3;
		public const int PLS_TBUF_OFS_ADD_ATTACH_ITEM_COMMON_RESERVED1		=   4;
		public const int PLS_TBUF_OFS_ADD_ATTACH_ITEM_COMMON_RESERVED2		=   8;
		public const int PLS_TBUF_OFS_ADD_ATTACH_ITEM_COMMON_RESERVED3		=  12;
		public const int PLS_TBUF_OFS_ADD_ATTACH_ITEM_COMMON_RESERVED4		=  16;
		public const int PLS_TBUF_OFS_ADD_ATTACH_ITEM_COMMON_RESERVED5		=  20;
		public const int PLS_TBUF_OFS_ADD_ATTACH_ITEM_COMMON_RESERVED6		=  24;
		public const int PLS_TBUF_OFS_ADD_ATTACH_ITEM_COMMON_RESERVED7		=  28;
		public const int PLS_TBUF_OFS_ADD_ATTACH_ITEM_COMMON_RESERVED8		=  32;
		public const int PLS_TBUF_OFS_ADD_ATTACH_ITEM_COMMON_END			=  36;
		// Element
		public const int PLS_TBUF_OFS_ADD_ATTACH_ITEM_I_TOP					=  36;
		/// <summary>
		/// 36 + 41 × 32 = 1348. The block fills TBUF 7083 to 8430.
		/// </summary>
		public const int PLS_TBUF_OFS_ADD_ATTACH_ITEM_I_END					=1348;
		// Total
		public const int PLS_TBUF_OFS_ADD_ATTACH_ITEM_END					=1348;
		// Size
		public const int PLS_TBUF_OFS_ADD_ATTACH_ITEM_SIZE					=1348;
		//----------------------------------------------
		// 構造体 PLS_TBUF_OFS_BUFFDETAIL_UN
		//----------------------------------------------
		// Offset
		public const int PLS_TBUF_OFS_BUFFDETAIL_UN_TOP						=   0;
		/// <summary>
		/// BUFF_ID, SKILL_ID and FLAGS are 4 bytes each (0 to 11). INCON_INDEX is 2 bytes at 12,
		/// which shifts COVER_SKILL_GROUP_ID to 14 and BUFF_LINE to 18.
		/// </summary>
		public const int PLS_TBUF_OFS_BUFFDETAIL_UN_BUFF_ID					=   0;
		public const int PLS_TBUF_OFS_BUFFDETAIL_UN_SKILL_ID				=   4;
		public const int PLS_TBUF_OFS_BUFFDETAIL_UN_FLAGS					=   8;
		public const int PLS_TBUF_OFS_BUFFDETAIL_UN_INCON_INDEX				=  12;
		public const int PLS_TBUF_OFS_BUFFDETAIL_UN_COVER_SKILL_GROUP_ID	=  14;
		public const int PLS_TBUF_OFS_BUFFDETAIL_UN_BUFF_LINE				=  18;
		public const int PLS_TBUF_OFS_BUFFDETAIL_UN_RESERVED1				=  22;
		public const int PLS_TBUF_OFS_BUFFDETAIL_UN_RESERVED2				=  26;
		public const int PLS_TBUF_OFS_BUFFDETAIL_UN_RESERVED3				=  30;
		public const int PLS_TBUF_OFS_BUFFDETAIL_UN_RESERVED4				=  34;
		public const int PLS_TBUF_OFS_BUFFDETAIL_UN_RESERVED5				=  38;
		public const int PLS_TBUF_OFS_BUFFDETAIL_UN_RESERVED6				=  42;
		public const int PLS_TBUF_OFS_BUFFDETAIL_UN_RESERVED7				=  46;
		public const int PLS_TBUF_OFS_BUFFDETAIL_UN_RESERVED8				=  50;
		/// <summary>
		/// Eight 4-byte reserved slots from 22 bring the record to 54 bytes.
		/// </summary>
		public const int PLS_TBUF_OFS_BUFFDETAIL_UN_END						=  54;
		// Size
		public const int PLS_TBUF_OFS_BUFFDETAIL_UN_SIZE					=  54;
		// Max
		public const int PLS_TBUF_OFS_BUFFDETAIL_UN_MAX						=  64;
		//----------------------------------------------
		// 構造体 PLS_TBUF_OFS_BUFFDETAIL
		//----------------------------------------------
		// Offset
		public const int PLS_TBUF_OFS_BUFFDETAIL_TOP						=   0;
		// Common
		public const int PLS_TBUF_OFS_BUFFDETAIL_COMMON_TOP					=   0;
		/// <summary>
		/// As in the equipment header, NUM spans 4 bytes before the reserved slots.
		/// </summary>
		public const int PLS_TBUF_OFS_BUFFDETAIL_COMMON_NUM					=   0;
		public const int PLS_TBUF_OFS_BUFFDETAIL_COMMON_RESERVED1			=   4;
		public const int PLS_TBUF_OFS_BUFFDETAIL_COMMON_RESERVED2			=   8;
		public const int PLS_TBUF_OFS_BUFFDETAIL_COMMON_RESERVED3			=  12;
		public const int PLS_TBUF_OFS_BUFFDETAIL_COMMON_RESERVED4			=  16;
		public const int PLS_TBUF_OFS_BUFFDETAIL_COMMON_RESERVED5			=  20;
		public const int PLS_TBUF_OFS_BUFFDETAIL_COMMON_RESERVED6			=  24;
		public const int PLS_TBUF_OFS_BUFFDETAIL_COMMON_RESERVED7			=  28;
		public const int PLS_TBUF_OFS_BUFFDETAIL_COMMON_RESERVED8			=  32;
		public const int PLS_TBUF_OFS_BUFFDETAIL_COMMON_END					=  36;
		// Element
		public const int PLS_TBUF_OFS_BUFFDETAIL_B_TOP						=  36;
		/// <summary>
		/// 36 + 54 × 64 = 3492. The block fills TBUF 8431 to 11922, so MATK begins at 11923.
		/// </summary>
		public const int PLS_TBUF_OFS_BUFFDETAIL_B_END						=3492;
		// Total
		public const int PLS_TBUF_OFS_BUFFDETAIL_END						=3492;
		// Size
		public const int PLS_TBUF_OFS_BUFFDETAIL_SIZE						=3492;

		//----------------------------------------------
		// 構造体 PLS_TBUF_OFS_POTENTIALSKILL_UN
		//----------------------------------------------
		// Offset
		public const int PLS_TBUF_OFS_POTENTIALSKILL_UN_TOP					=   0;
		/// <summary>
		/// LINE_ID takes 0 to 3, the name 4 to 45 and the exposition 46 to 175. ICON_ID takes 176
		/// to 179, and two reserved slots close the record at 188.
		/// </summary>
		public const int PLS_TBUF_OFS_POTENTIALSKILL_UN_LINE_ID				=   0;
		public const int PLS_TBUF_OFS_POTENTIALSKILL_UN_SKILL_NAME			=   4;
		public const int PLS_TBUF_OFS_POTENTIALSKILL_UN_SKILL_EXPOSITION	=  46;
		public const int PLS_TBUF_OFS_POTENTIALSKILL_UN_SKILL_ICON_ID		= 176;
		public const int PLS_TBUF_OFS_POTENTIALSKILL_UN_RESERVED1			= 180;
		public const int PLS_TBUF_OFS_POTENTIALSKILL_UN_RESERVED2			= 184;
		public const int PLS_TBUF_OFS_POTENTIALSKILL_UN_END					= 188;
		// Size
		public const int PLS_TBUF_OFS_POTENTIALSKILL_UN_SIZE				= 188;
		// Max
		public const int PLS_TBUF_OFS_POTENTIALSKILL_UN_MAX					=  84;
		//----------------------------------------------
		// 構造体 PLS_TBUF_OFS_POTENTIALSKILL
		//----------------------------------------------
		// Offset
		public const int PLS_TBUF_OFS_POTENTIALSKILL_TOP					=   0;
		// Common
		public const int PLS_TBUF_OFS_POTENTIALSKILL_COMMON_TOP				=   0;
		/// <summary>
		/// NUM is 2 bytes and only two reserved slots follow, so this header is 10 bytes rather
		/// than the 36 used by the other blocks.
		/// </summary>
		public const int PLS_TBUF_OFS_POTENTIALSKILL_COMMON_NUM				=   0;
		public const int PLS_TBUF_OFS_POTENTIALSKILL_COMMON_RESERVED1		=   2;
		public const int PLS_TBUF_OFS_POTENTIALSKILL_COMMON_RESERVED2		=   6;
		public const int PLS_TBUF_OFS_POTENTIALSKILL_COMMON_END				=  10;
		// Element
		public const int PLS_TBUF_OFS_POTENTIALSKILL_E_TOP					=  10;
		/// <summary>
		/// 10 + 188 × 84 = 15802, the largest block. It fills TBUF 11995 to 27796.
		/// </summary>
		public const int PLS_TBUF_OFS_POTENTIALSKILL_E_END					=15802;
		// Total
		public const int PLS_TBUF_OFS_POTENTIALSKILL_END					=15802;
		// Size
		public const int PLS_TBUF_OFS_POTENTIALSKILL_SIZE					=15802;

		// MagicTail
		public const int PLS_TBUF_MAGIC_TAIL						= 0x12345678;   // マジック番号
		// Buffer Position
		public const int PLS_TBUF_POS_TOP							=   0;
		/// <summary>
		/// HP through NEXTEXP are 4-byte fields at steps of 4 from 4 to 39. Bytes 0 to 3 of TBUF
		/// are named only by PLS_TBUF_POS_TOP.
		/// </summary>
		public const int PLS_TBUF_POS_HP							=  4;
		public const int PLS_TBUF_POS_MANA							=  8;
		public const int PLS_TBUF_POS_LEVEL							= 12;
		public const int PLS_TBUF_POS_EXP							= 16;
		public const int PLS_TBUF_POS_CONDITION						= 20;
		public const int PLS_TBUF_POS_MONEY							= 24;
		public const int PLS_TBUF_POS_MAXHP							= 28;
		public const int PLS_TBUF_POS_MAXMANA						= 32;
		public const int PLS_TBUF_POS_NEXTEXP						= 36;
		/// <summary>
		/// NAME starts at 40 with PLS_NAME_LENGTH (82) bytes, so CLASS lands at 122.
		/// </summary>
		public const int PLS_TBUF_POS_NAME							= 40;
		public const int PLS_TBUF_POS_CLASS							= 122;
		public const int PLS_TBUF_POS_ATTACK						= 126;
		public const int PLS_TBUF_POS_DEFENCE						= 130;
		public const int PLS_TBUF_POS_SEX							= 134;
		public const int PLS_TBUF_POS_FACE							= 138;
		public const int PLS_TBUF_POS_HAIRTYPE						= 142;
		public const int PLS_TBUF_POS_HAIRCOLOR						= 146;
		public const int PLS_TBUF_POS_NOWEXP						= 150;
		public const int PLS_TBUF_POS_STR							= 154;
		public const int PLS_TBUF_POS_VIT							= 158;
		public const int PLS_TBUF_POS_AGI							= 162;
		public const int PLS_TBUF_POS_INT							= 166;
		public const int PLS_TBUF_POS_MND							= 170;
		public const int PLS_TBUF_POS_DEX							= 174;
		/// <summary>
		/// The four mypage strings lie back to back from 178 to 857, using the nickname, sex and
		/// URL length constants.
		/// </summary>
		public const int PLS_TBUF_POS_MYPAGE_NICKNAME				= 178;
		public const int PLS_TBUF_POS_MYPAGE_SEX					= 260;
		public const int PLS_TBUF_POS_MYPAGE_AVATAR_IMG_URL			= 342;
		public const int PLS_TBUF_POS_MYPAGE_MYPAGE_URL				= 600;
		/// <summary>
		/// The ten _PS fields are 4 bytes each, filling 858 to 897 before DESIGNATION.
		/// </summary>
		public const int PLS_TBUF_POS_MAXHP_PS						= 858;
		public const int PLS_TBUF_POS_MAXMP_PS						= 862;
		public const int PLS_TBUF_POS_ATK_PS						= 866;
		public const int PLS_TBUF_POS_DEF_PS						= 870;
		public const int PLS_TBUF_POS_STR_PS						= 874;
		public const int PLS_TBUF_POS_VIT_PS						= 878;
		public const int PLS_TBUF_POS_AGI_PS						= 882;
		public const int PLS_TBUF_POS_INT_PS						= 886;
		public const int PLS_TBUF_POS_MND_PS						= 890;
		public const int PLS_TBUF_POS_DEX_PS						= 894;
		public const int PLS_TBUF_POS_DESIGNATION					= 898;
		public const int PLS_TBUF_POS_NAME_ID						= 980;
		/// <summary>
		/// The X, Y and Z positions are 4 bytes each at 990, 994 and 998.
		/// </summary>
		public const int PLS_TBUF_POS_POS_X							= 990;
		public const int PLS_TBUF_POS_POS_Y							= 994;
		public const int PLS_TBUF_POS_POS_Z							= 998;
		public const int PLS_TBUF_POS_ATK_R_DLY_PS					=1002;
		/// <summary>
		/// APP_PLATFORM_TYPE is a single byte at 1006. This is why ELEMENT_PW and every later field
		/// start at odd offsets (1007, 1011, …).
		/// </summary>
		public const int PLS_TBUF_POS_APP_PLATFORM_TYPE				=1006;
		public const int PLS_TBUF_POS_ELEMENT_PW					=1007;	// 1007:プレイヤー属性値 （0番：無属性）
		/// <summary>
		/// The block occupies 1011 through 1990, its size taken from
		/// PLS_TBUF_OFS_ELEMENT_PW_EFT_SIZE.
		/// </summary>
		public const int PLS_TBUF_POS_ELEMENT_PW_EFT				=1011;	// 1011:プレイヤー属性値適応表示用データ（PLS_TBUF_OFS_ELEMENT_PW_EFT_UNx8 980Byte）
		public const int PLS_TBUF_POS_EQUIP							=1991;	// 1991:装備品データ（PLS_TBUF_OFS_EQUIP_UNx16 5092Byte）
		public const int PLS_TBUF_POS_ADD_ATTACH_ITEM				=7083;	// 7083:付着アイテムデータ（PLS_TBUF_OFS_ADD_ATTACH_ITEM_UNx32 1348Byte）
		/// <summary>
		/// The buff-detail block takes PLS_TBUF_OFS_BUFFDETAIL_SIZE (3492) bytes, so 8431 + 3492 =
		/// 11923.
		/// </summary>
		public const int PLS_TBUF_POS_BUFFDETAIL					=8431;	// 8431:バフ詳細
		public const int PLS_TBUF_POS_MATK							=11923;	// 11923:魔法攻撃力
		public const int PLS_TBUF_POS_MDEF							=11927;	// 11927:魔法防御力
		public const int PLS_TBUF_POS_CASTING_SPD					=11931;	// 11931:詠唱速度
		public const int PLS_TBUF_TRACKING_QUEST_ID					=11935;	// 11935:追従クエストＩＤ
		public const int PLS_TBUF_TRACKING_TARGET_GROUP_ID			=11939;	// 11939:追従対象ＧＲＯＵＰＩＤ
		public const int PLS_TBUF_TRACKING_TARGET_CHARACTER_ID		=11943;	// 11943:追従対象キャラクターＩＤ
		/// <summary>
		/// Unlike its 4-byte neighbours, this field spans 8 bytes (11947 to 11954).
		/// </summary>
		public const int PLS_TBUF_TRACKING_TARGET_POS				=11947;	// 11947:追従目標位置
		public const int PLS_TBUF_POS_SKILL_RANK					=11955;	// 11955:プレイヤーのスキルＲＡＮＫ
		public const int PLS_TBUF_POS_SKILL_EXP						=11959;	// 11959:スキル取得熟練度
		public const int PLS_TBUF_POS_NOW_SKILL_EXP					=11963;	// 11963:所持スキル量
		public const int PLS_TBUF_POS_NEXT_SKILL_EXP				=11967;	// 11967:次ランク必要希少（スキル量）
		public const int PLS_TBUF_POS_MENU_LEVEL					=11971;	// 11971:冒険者レベルのメニュー用
		public const int PLS_TBUF_POS_MAX_LEVEL						=11975;	// 11975:プレイヤーの最大ＬＥＶＥＬ
		public const int PLS_TBUF_TRACKING_MENU_AREA_WARP_ID		=11979;	// 11979:エリアワープＩＤ
		public const int PLS_TBUF_POS_NUM_DELI_DRCOMPKIT			=11983;	// 11983:ドラゴンエッセンス保持数（ムーンジャンプユニーク効果）
		public const int PLS_TBUF_POS_NUM_DELI_DRSEPKIT				=11987;	// 11987:ドラゴンエッセンス保持数（スパイラルディフェンスユニーク効果）
		public const int PLS_TBUF_POS_NUM_DELI_DRREPAIRKIT			=11991;	// 11991:メイデンドラゴンの祝福保持数（アイアンポゼッションユニーク効果）
		/// <summary>
		/// The block takes PLS_TBUF_OFS_POTENTIALSKILL_SIZE (15802) bytes, so the next field lands
		/// at 11995 + 15802 = 27797.
		/// </summary>
		public const int PLS_TBUF_POS_POTENTIAL_SKILL				=11995;	// 11995:潜在スキル情報
		public const int PLS_TBUF_POS_GACHA_LEVEL					=27797;	// 27797:プレイヤーガチャＬＥＶＥＬ
		public const int PLS_TBUF_POS_AVOID							=27801;	// 27801:プレイヤー回避（ガッキーティング率）
		public const int PLS_TBUF_POS_HIT							=27805;	// 27805:プレイヤー命中（ガッキーティング命中）
		public const int PLS_TBUF_POS_HEAL							=27809;	// 27809:プレイヤー回復
		public const int PLS_TBUF_POS_PCRIT_RATE					=27813;	// 27813:プレイヤー物理クリティカル率
		public const int PLS_TBUF_POS_MCRIT_RATE					=27817;	// 27817:プレイヤー魔法クリティカル率
		public const int PLS_TBUF_POS_RST_PHYSICAL					=27821;	// 27821:プレイヤー物理抵抗値
		public const int PLS_TBUF_POS_RST_MAGIC						=27825;	// 27825:プレイヤー魔法抵抗値
		public const int PLS_TBUF_POS_RST_FIRE						=27829;	// 27829:プレイヤー火抵抗値
		public const int PLS_TBUF_POS_RST_WIND						=27833;	// 27833:プレイヤー風抵抗値
		public const int PLS_TBUF_POS_RST_WATER						=27837;	// 27837:プレイヤー水抵抗値
		public const int PLS_TBUF_POS_RST_EARTH						=27841;	// 27841:プレイヤー地抵抗値
		public const int PLS_TBUF_POS_RST_HOLY						=27845;	// 27845:プレイヤー（以下アイテムを除外した抵抗値）
		/// <summary>
		/// RST_DARK is 4 bytes like the other resistance fields around it.
		/// </summary>
		public const int PLS_TBUF_POS_RST_DARK						=27849;
		public const int PLS_TBUF_POS_RST_CRITICAL					=27853;	// 27853:プレイヤー致命傷
		public const int PLS_TBUF_POS_RST_SLEEP						=27857;	// 27857:プレイヤー睡眠
		public const int PLS_TBUF_POS_RST_STUN						=27861;	// 27861:プレイヤースタン
		public const int PLS_TBUF_POS_RST_POISON					=27865;	// 27865:プレイヤー毒
		public const int PLS_TBUF_POS_RST_SILENCE					=27869;	// 27869:プレイヤー沈黙
		public const int PLS_TBUF_POS_RST_ROOT						=27873;	// 27873:プレイヤーバインド
		public const int PLS_TBUF_POS_RST_SNARE						=27877;	// 27877:プレイヤースネア
		public const int PLS_TBUF_POS_GUARD							=27881;	// 27881:プレイヤーガード確率
		public const int PLS_TBUF_POS_GUARD_EFFECT					=27885;	// 27885:プレイヤーガード効果率
		public const int PLS_TBUF_POS_DEF_EFFECT					=27889;	// 27889:プレイヤー防御効果率
		public const int PLS_TBUF_POS_PCRIT_DMG_RATE				=27893;	// 27893:プレイヤー物理クリティカル追加ダメージ割合
		public const int PLS_TBUF_POS_MCRIT_DMG_RATE				=27897;	// 27897:プレイヤー魔法クリティカル追加ダメージ割合
		public const int PLS_TBUF_POS_STR_STPT_BASE					=27901;	// 27901:プレイヤーＳＴＲ初期状態ステータスポイント
		public const int PLS_TBUF_POS_VIT_STPT_BASE					=27905;	// 27905:プレイヤーＶＩＴ初期状態ステータスポイント
		public const int PLS_TBUF_POS_AGI_STPT_BASE					=27909;	// 27909:プレイヤーＡＧＩ初期状態ステータスポイント
		public const int PLS_TBUF_POS_INT_STPT_BASE					=27913;	// 27913:プレイヤーＩＮＴ初期状態ステータスポイント
		public const int PLS_TBUF_POS_MND_STPT_BASE					=27917;	// 27917:プレイヤーＭＮＤ初期状態ステータスポイント
		public const int PLS_TBUF_POS_DEX_STPT_BASE					=27921;	// 27921:プレイヤーＤＥＸ初期状態ステータスポイント
		public const int PLS_TBUF_POS_STR_ST_POINT					=27925;	// 27925:プレイヤーＳＴＲ状態ステータスポイント
		public const int PLS_TBUF_POS_VIT_ST_POINT					=27929;	// 27929:プレイヤーＶＩＴ状態ステータスポイント
		public const int PLS_TBUF_POS_AGI_ST_POINT					=27933;	// 27933:プレイヤーＡＧＩ状態ステータスポイント
		public const int PLS_TBUF_POS_INT_ST_POINT					=27937;	// 27937:プレイヤーＩＮＴ状態ステータスポイント
		public const int PLS_TBUF_POS_MND_ST_POINT					=27941;	// 27941:プレイヤーＭＮＤ状態ステータスポイント
		public const int PLS_TBUF_POS_DEX_ST_POINT					=27945;	// 27945:プレイヤーＤＥＸ状態ステータスポイント
		public const int PLS_TBUF_POS_TOTAL_ST_POINT				=27949;	// 27949:プレイヤー累計取得ステータスポイント
		public const int PLS_TBUF_POS_LEFT_ST_POINT					=27953;	// 27953:プレイヤー残りステータスポイント
		public const int PLS_TBUF_POS_LEFT_ST_RESET					=27957;	// 27957:プレイヤー再配分可能回数
		public const int PLS_TBUF_POS_TOTAL_SKILL_ST_POINT			=27961;	// 27961:プレイヤー累計取得スキルポイント
		public const int PLS_TBUF_POS_LEFT_SKILL_ST_POINT			=27965;	// 27965:プレイヤー残りスキルポイント
		public const int PLS_TBUF_POS_LEFT_SKILL_ST_RESET			=27969;	// 27969:プレイヤー再計算可能回数
		public const int PLS_TBUF_POS_HAS_JOB_BIT					=27973;	// 27973:職業所持状態ビット
		/// <summary>
		/// The count is one byte at 27977, and the element area starts right after it at 27978.
		/// </summary>
		public const int PLS_TBUF_POS_JOB_LEVEL_NUM					=27977;	// 27977:職業レベル要素数
		/// <summary>
		/// Spans PLS_JOB_LEVEL_DATA_SIZE (20) bytes, through 27997.
		/// </summary>
		public const int PLS_TBUF_POS_JOB_LEVEL						=27978;	// 27978:職業レベル要素
		public const int PLS_TBUF_POS_CAL_LEVEL_HP					=27998;	// 27998:レベル(+スキル)HP
		public const int PLS_TBUF_POS_CAL_JOB_HP_RATE				=28002;	// 28002:共通スキルよるHP増分割合
		public const int PLS_TBUF_POS_CAL_LEVEL_MP					=28006;	// 28006:レベル(+スキル)MP
		public const int PLS_TBUF_POS_CAL_JOB_MP_RATE				=28010;	// 28010:共通スキルよるMP増分割合
		public const int PLS_TBUF_POS_CAL_RST_CRITICAL				=28014;	// 28014:スキル計算後の致命傷抵抗
		public const int PLS_TBUF_POS_CAL_AVOID_RATE				=28018;	// 28018:スキル計算後の回避率
		public const int PLS_TBUF_POS_CAL_CRITICAL_HIT_RATE			=28022;	// 28022:スキル計算後の物理ｸﾘﾃｨｶﾙ率
		public const int PLS_TBUF_POS_CAL_CRITICAL_MAGIC_RATE		=28026;	// 28026:スキル計算後の魔法ｸﾘﾃｨｶﾙ率
		public const int PLS_TBUF_POS_CAL_LEVEL_ATK					=28030;	// 28030:スキル計算後のレベル＋スキルｻﾎﾟｰﾄ攻撃ｽﾃｰﾀｽ値
		public const int PLS_TBUF_POS_CAL_ADJUST_STR_RATE			=28034;	// 28034:時代調整込みＳＴＲ攻撃補正割合
		public const int PLS_TBUF_POS_CAL_EQUIP_WEAPON_ATK			=28038;	// 28038:マニュアル装備後のプレイヤー物理攻撃力
		public const int PLS_TBUF_POS_STR_ST_BETTER_POINT			=28042;	// 28042:プレイヤーＳＴＲ良化ステータスポイント
		public const int PLS_TBUF_POS_VIT_ST_BETTER_POINT			=28046;	// 28046:プレイヤーＶＩＴ良化ステータスポイント
		public const int PLS_TBUF_POS_AGI_ST_BETTER_POINT			=28050;	// 28050:プレイヤーＡＧＩ良化ステータスポイント
		public const int PLS_TBUF_POS_INT_ST_BETTER_POINT			=28054;	// 28054:プレイヤーＩＮＴ良化ステータスポイント
		public const int PLS_TBUF_POS_MND_ST_BETTER_POINT			=28058;	// 28058:プレイヤーＭＮＤ良化ステータスポイント
		public const int PLS_TBUF_POS_DEX_ST_BETTER_POINT			=28062;	// 28062:プレイヤーＤＥＸ良化ステータスポイント
		/// <summary>
		/// Spans PLS_ADV_RANK_NAME_LENGTH (82) bytes, through 28147.
		/// </summary>
		public const int PLS_TBUF_POS_ADV_RANK_NAME					=28066;	// 28066:プレイヤー冒険者ランク
		public const int PLS_TBUF_POS_ADV_RANK_ICON_NO				=28148;	// 28148:冒険者ランクアイコン番号
		public const int PLS_TBUF_POS_CLASS_SAMODE_STATUS			=28152;	// 28152:プレイヤーのドレスモード
		public const int PLS_TBUF_POS_CLASS_SAMODE_SKILL_TREE		=28156;	// 28156:プレイヤーのスキルモード
		public const int PLS_TBUF_POS_CAL_LEVEL_STR					=28160;	// 28160:レベル＋スキル補正後STR値
		public const int PLS_TBUF_POS_MENU_SUB_LEVEL				=28164;	// 28164:冒険者サブレベルのメニュー用
		public const int PLS_TBUF_POS_CAL_LEVEL_DEFENCE				=28168;	// 28168:レベル＋スキルの物理防御力
		public const int PLS_TBUF_POS_CAL_JOB_DEFENCE_RATE			=28172;	// 28172:プレイヤーの物防増分割合
		public const int PLS_TBUF_POS_ELEMENTAL_CHARGE_MAX			=28176;	// 28176:属性チャージ量の最大
		/// <summary>
		/// Spans PLS_PLAYER_COMMENT_LENGTH (162) bytes, through 28341.
		/// </summary>
		public const int PLS_TBUF_POS_PLAYER_COMMENT				=28180;	// 28180:プレイヤーのひとこと
		/// <summary>
		/// Sixteen reserved 4-byte slots fill 28342 to 28405.
		/// </summary>
		public const int PLS_TBUF_POS_RESERVED1						=28342;	// 28342:予備
		public const int PLS_TBUF_POS_RESERVED2						=28346;
		public const int PLS_TBUF_POS_RESERVED3						=28350;
		public const int PLS_TBUF_POS_RESERVED4						=28354;
		public const int PLS_TBUF_POS_RESERVED5						=28358;
		public const int PLS_TBUF_POS_RESERVED6						=28362;
		public const int PLS_TBUF_POS_RESERVED7						=28366;
		public const int PLS_TBUF_POS_RESERVED8						=28370;
		public const int PLS_TBUF_POS_RESERVED9						=28374;
		public const int PLS_TBUF_POS_RESERVED10					=28378;
		public const int PLS_TBUF_POS_RESERVED11					=28382;
		public const int PLS_TBUF_POS_RESERVED12					=28386;
		public const int PLS_TBUF_POS_RESERVED13					=28390;
		public const int PLS_TBUF_POS_RESERVED14					=28394;
		public const int PLS_TBUF_POS_RESERVED15					=28398;
		public const int PLS_TBUF_POS_RESERVED16					=28402;
		/// <summary>
		/// The last field of TBUF is 4 bytes wide (28406 to 28409).
		/// </summary>
		public const int PLS_TBUF_POS_MAGIC_TAIL					=28406;	// 28406:マジック番号
		/// <summary>
		/// END equals SIZE, the TBUF byte count. Any change to an earlier block size or string
		/// length moves this value and every position after the change.
		/// </summary>
		public const int PLS_TBUF_POS_END							=28410;	// 28410:END
		// Size
		public const int PLS_TBUF_POS_SIZE							=28410;
	}
}
