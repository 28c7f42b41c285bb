/*
 * Defines the byte layout of a fixed-size DOR buffer as compile-time constants. The buffer holds
 * an own-character block, then a 4-byte control sequence number, then a 1-byte character count,
 * then 40 character records of 307 bytes each. Each record ends in seven 6-byte equipment slots
 * and an extended data block. Each offset is the previous one plus that field's width, so fields
 * are packed with no padding, and widening any field moves every later offset and the total size.
 */
namespace dradeVik
{
	// データ位置
	public class DORIndex
	{
		// 共通定義
		public const int CHARACTER_NAME_LENGTH = 81 + 1;     // 名前長（UTF-8 81バイト+終端 1バイト)
		/// <summary>
		/// This title width is used both in the character record and in the own-character block, so
		/// changing it shifts offsets in both.
		/// </summary>
		public const int CHARACTER_TITLE_LENGTH = 81 + 1;    // 称号長（UTF-8 81バイト+終端 1バイト)
		/// <summary>
		/// The 10-byte name ID sits inside the extended block and pushes the dead-delete time from
		/// 291 to 301.
		/// </summary>
		public const int CHARACTER_NAMEID_LENGTH = 9 + 1;    // 名前ID長（UTF-8 9バイト+終端 1バイト）

		// 装備情報定義
		public const int DORA_OFS_TOP = 0;
		/// <summary>
		/// Offsets here are relative to the start of one equipment entry. DORA_OFS_END and
		/// DORA_ONE_SIZE are both 6 and must stay equal for consecutive entries to tile without
		/// gaps.
		/// </summary>
		public const int DORA_OFS_EQUIP_POINT = 0 + 0;   // 2byte
		public const int DORA_OFS_MODEL_ID = 0 + 2;      // 2byte
		public const int DORA_OFS_TEXTURE_ID = 0 + 4;    // 2byte
		public const int DORA_OFS_END = 0 + 6;
		public const int DORA_ONE_SIZE = 6;
		/// <summary>
		/// Room for all 7 entries (42 bytes) is reserved whatever count is stored at
		/// DORC_OFS_ATTACH_NUM, so entry n starts at DORC_OFS_ATTACH_TOP + n * 6; entry 3, for
		/// example, starts at 220 + 18 = 238.
		/// </summary>
		public const int DORA_ATTACH_MAX = 7;            // 装備品の最大値

		// 単体キャラクター情報定義 307byte / 1キャラ
		public const int DORC_OFS_TOP = 0;
		/// <summary>
		/// Offsets are relative to one character record and unaligned, so 4-byte fields such as the
		/// character ID start at odd offsets like 7.
		/// </summary>
		public const int DORC_OFS_SEQNO = DORC_OFS_TOP + 0;                       // 4byte
		public const int DORC_OFS_LIST_IDX = DORC_OFS_TOP + 4;                    // 2byte
		public const int DORC_OFS_GROUP_ID = DORC_OFS_TOP + 6;                    // 1byte
		public const int DORC_OFS_CHARACTER_ID = DORC_OFS_TOP + 7;                // 4byte
		public const int DORC_OFS_MODEL_ID = DORC_OFS_TOP + 11;                   // 4byte
		public const int DORC_OFS_MODEL_SCALE = DORC_OFS_TOP + 15;                // 2byte
		public const int DORC_OFS_NAME_HEIGHT = DORC_OFS_TOP + 17;                // 2byte
		public const int DORC_OFS_MODEL_RADIUS_XZ = DORC_OFS_TOP + 19;            // 2byte
		public const int DORC_OFS_MODEL_SIZE_X = DORC_OFS_TOP + 21;               // 2byte
		public const int DORC_OFS_MODEL_SIZE_Y = DORC_OFS_TOP + 23;               // 2byte
		public const int DORC_OFS_MODEL_SIZE_Z = DORC_OFS_TOP + 25;               // 2byte
		public const int DORC_OFS_MODEL_CENTER_X = DORC_OFS_TOP + 27;             // 2byte
		public const int DORC_OFS_MODEL_CENTER_Y = DORC_OFS_TOP + 29;             // 2byte
		public const int DORC_OFS_MODEL_CENTER_Z = DORC_OFS_TOP + 31;             // 2byte
		public const int DORC_OFS_NAME = DORC_OFS_TOP + 33;                       // CHARACTER_NAME_LENGTH
		public const int DORC_OFS_TITLE = DORC_OFS_NAME + CHARACTER_NAME_LENGTH;  // CHARACTER_TITLE_LENGTH
		/// <summary>
		/// Name at 33 plus 82 puts the title at 115, and the title plus 82 puts the face byte at
		/// 197. Later fields are written relative to the face, so position X lands at 197 + 6 =
		/// 203.
		/// </summary>
		public const int DORC_OFS_FACE = DORC_OFS_TITLE + CHARACTER_TITLE_LENGTH; // 1byte
		public const int DORC_OFS_HAIR_TYPE = DORC_OFS_FACE + 1;                  // 1byte
		public const int DORC_OFS_HAIR_COLOR = DORC_OFS_FACE + 2;                 // 1byte
		public const int DORC_OFS_CONDITION = DORC_OFS_FACE + 3;                  // 2byte
		public const int DORC_OFS_LEVEL = DORC_OFS_FACE + 5;                      // 1byte
		public const int DORC_OFS_POS_X = DORC_OFS_FACE + 6;                      // 4byte
		public const int DORC_OFS_POS_Y = DORC_OFS_FACE + 10;                     // 4byte
		public const int DORC_OFS_POS_Z = DORC_OFS_FACE + 14;                     // 4byte
		public const int DORC_OFS_SPEED = DORC_OFS_FACE + 18;                     // 2byte
		public const int DORC_OFS_ROTATE = DORC_OFS_FACE + 20;                    // 2byte
		public const int DORC_OFS_ATTACH_NUM = DORC_OFS_FACE + 22;                // 1byte
		public const int DORC_OFS_ATTACH_TOP = DORC_OFS_FACE + 23;                // DORA_ONE_SIZE * DORA_ATTACH_MAX
		/// <summary>
		/// With the attachment area starting at 220, its end and the extended block both fall at
		/// 262.
		/// </summary>
		public const int DORC_OFS_ATTACH_END = DORC_OFS_ATTACH_TOP + DORA_ONE_SIZE * DORA_ATTACH_MAX;
		public const int DORC_OFS_EXTDATA_TOP = DORC_OFS_ATTACH_END;
		/// <summary>
		/// HP begins 4 bytes into the extended block, at 266. No constant here names the block's
		/// first 4 bytes, but they still take space in the record.
		/// </summary>
		public const int DORC_OFS_EXTDATA_HP = DORC_OFS_EXTDATA_TOP + 4;                   // 4byte
		public const int DORC_OFS_EXTDATA_HPMAX = DORC_OFS_EXTDATA_TOP + 8;                // 4byte
		public const int DORC_OFS_EXTDATA_HATE_ID = DORC_OFS_EXTDATA_TOP + 12;             // 4byte
		public const int DORC_OFS_EXTDATA_SMALLEMOTION = DORC_OFS_EXTDATA_TOP + 16;        // 1byte
		public const int DORC_OFS_EXTDATA_ATTACKMODE = DORC_OFS_EXTDATA_TOP + 17;          // 1byte
		public const int DORC_OFS_EXTDATA_AIMODE = DORC_OFS_EXTDATA_TOP + 18;              // 1byte
		public const int DORC_OFS_EXTDATA_AITYPE = DORC_OFS_EXTDATA_TOP + 19;              // 1byte
		public const int DORC_OFS_EXTDATA_CLIENTGMSTATUSFLAGS = DORC_OFS_EXTDATA_TOP + 20; // 4byte
		public const int DORC_OFS_EXTDATA_LOCKMODE = DORC_OFS_EXTDATA_TOP + 24;            // 1byte
		public const int DORC_OFS_EXTDATA_PARTYSTATE = DORC_OFS_EXTDATA_TOP + 25;          // 1byte
		public const int DORC_OFS_EXTDATA_BATTLE_BGM = DORC_OFS_EXTDATA_TOP + 26;          // 1byte
		public const int DORC_OFS_EXTDATA_QUEST_ICON = DORC_OFS_EXTDATA_TOP + 27;          // 1byte
		public const int DORC_OFS_EXTDATA_JUMP_COUNTER = DORC_OFS_EXTDATA_TOP + 28;        // 1byte
		public const int DORC_OFS_EXTDATA_NAMEID = DORC_OFS_EXTDATA_TOP + 29;              // CHARACTER_NAMEID_LENGTH
		/// <summary>
		/// Offsets now chain off the name ID: 291 + 10 = 301 for the dead-delete time, then 303 for
		/// the state flags and 307 for the block end.
		/// </summary>
		public const int DORC_OFS_EXTDATA_DEAD_DELETE_TIME = DORC_OFS_EXTDATA_NAMEID + CHARACTER_NAMEID_LENGTH; // 2byte
		public const int DORC_OFS_EXTDATA_STATE_FLAGS = DORC_OFS_EXTDATA_DEAD_DELETE_TIME + 2;                  // 4byte
		public const int DORC_OFS_EXTDATA_END = DORC_OFS_EXTDATA_STATE_FLAGS + 4;
		public const int DORC_OFS_END = DORC_OFS_TOP + DORC_OFS_EXTDATA_END;
		/// <summary>
		/// Record size is the end of its last field, 307 bytes, so widening any field grows the
		/// character block by 40 times the change.
		/// </summary>
		public const int DORC_ONE_SIZE = DORC_OFS_END;
		/// <summary>
		/// Record i starts at DOR_OFS_CHARA_BLOCK_TOP + i * DORC_ONE_SIZE, so valid indexes are 0
		/// to 39. Index 2, for example, starts at 114 + 614 = 728, with its name at 761.
		/// </summary>
		public const int DORC_CHARA_MAX = 40;
	
		// DORファイル定義
		public const int DOR_OFS_TOP = 0;
		/// <summary>
		/// Offsets from here are absolute positions in the buffer. The own-character block has a
		/// title and model fields but no name, and its layout differs from a character record.
		/// </summary>
		public const int DOR_OFS_MYCHARA_TOP = DOR_OFS_TOP;
		public const int DOR_OFS_MYDATA_CLIENTGMSTATUSFLAGS = DOR_OFS_MYCHARA_TOP + 0;  // 4byte
		public const int DOR_OFS_MYDATA_TITLE = DOR_OFS_MYCHARA_TOP + 4;                // CHARACTER_TITLE_LENGTH
		public const int DOR_OFS_MYDATA_MODEL_ID = DOR_OFS_MYDATA_TITLE + CHARACTER_TITLE_LENGTH; // 4byte
		public const int DOR_OFS_MYDATA_MODEL_SCALE = DOR_OFS_MYDATA_MODEL_ID + 4;      // 2byte
		/// <summary>
		/// Model fields after the ID are offset from the ID itself, so scale is at 90 and center Z
		/// at 106.
		/// </summary>
		public const int DOR_OFS_MYDATA_NAME_HEIGHT = DOR_OFS_MYDATA_MODEL_ID + 6;      // 2byte
		public const int DOR_OFS_MYDATA_MODEL_RADIUS_XZ = DOR_OFS_MYDATA_MODEL_ID + 8;  // 2byte
		public const int DOR_OFS_MYDATA_MODEL_SIZE_X = DOR_OFS_MYDATA_MODEL_ID + 10;    // 2byte
		public const int DOR_OFS_MYDATA_MODEL_SIZE_Y = DOR_OFS_MYDATA_MODEL_ID + 12;    // 2byte
		public const int DOR_OFS_MYDATA_MODEL_SIZE_Z = DOR_OFS_MYDATA_MODEL_ID + 14;    // 2byte
		public const int DOR_OFS_MYDATA_MODEL_CENTER_X = DOR_OFS_MYDATA_MODEL_ID + 16;  // 2byte
		public const int DOR_OFS_MYDATA_MODEL_CENTER_Y = DOR_OFS_MYDATA_MODEL_ID + 18;  // 2byte
		public const int DOR_OFS_MYDATA_MODEL_CENTER_Z = DOR_OFS_MYDATA_MODEL_ID + 20;  // 2byte
		public const int DOR_OFS_MYDATA_JUMP_COUNTER = DOR_OFS_MYDATA_MODEL_ID + 22;    // 1byte
		/// <summary>
		/// The block ends at 109, after the jump counter at 108, and the control sequence number
		/// starts there.
		/// </summary>
		public const int DOR_OFS_MYCHARA_END = DOR_OFS_MYDATA_JUMP_COUNTER + 1;
		public const int DOR_OFS_CONTROL_TOP = DOR_OFS_MYCHARA_END;
		public const int DOR_OFS_CONTROL_SEQNO = DOR_OFS_CONTROL_TOP + 0;               // 4byte
		public const int DOR_OFS_CONTROL_END = DOR_OFS_CONTROL_TOP + 4;
		public const int DOR_OFS_CHARA_TOP = DOR_OFS_CONTROL_END;
		public const int DOR_OFS_CHARA_NUM = DOR_OFS_CHARA_TOP + 0;                     // 1byte
		/// <summary>
		/// The count byte is at 113 and the records start right after it at 114, so they are
		/// unaligned.
		/// </summary>
		public const int DOR_OFS_CHARA_BLOCK_TOP = DOR_OFS_CHARA_TOP + 1;               // DORC_ONE_SIZE * DORC_CHARA_MAX
		/// <summary>
		/// The block always spans 40 * 307 = 12280 bytes regardless of the stored count, ending at
		/// 12394.
		/// </summary>
		public const int DOR_OFS_CHARA_BLOCK_END = DOR_OFS_CHARA_BLOCK_TOP + DORC_ONE_SIZE * DORC_CHARA_MAX;
		public const int DOR_OFS_CHARA_END = DOR_OFS_CHARA_BLOCK_END;
		public const int DOR_OFS_END = DOR_OFS_CHARA_END;
		/// <summary>
		/// Total size is 12394 bytes, the end of the last character record.
		/// </summary>
		public const int DOR_SIZE = DOR_OFS_END;  // オリジナルのDORファイルサイズ
	}
}
