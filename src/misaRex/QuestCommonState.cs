/*
 * Tests single bits of a quest state flag word. Each constant is a distinct bit, and each
 * isQCSFlag method masks the given word with one constant. Any mix of flags can therefore be set
 * at once, and each test ignores all the other bits.
 */
namespace misaRex
{
	/// <summary>
	/// クエストの状態フラグ (CAdventureNoteWindow.IDataSet.getQuestStateFlags) の判定。
	/// </summary>
	public static class QuestCommonState
	{
		public const int QCS_FLAG_NO_CONDITION			= 0x0001;	// 受注条件なし
		public const int QCS_FLAG_IMPORTANT				= 0x0002;	// 重要クエスト
		public const int QCS_FLAG_DAILY_QUEST			= 0x0004;	// デイリークエスト
		public const int QCS_FLAG_EVENT_QUEST			= 0x0008;	// イベントクエスト
		public const int QCS_FLAG_ONCE					= 0x0010;	// 一度だけ受けられる
		public const int QCS_FLAG_START_WARP			= 0x0020;	// 開始地点へワープできる
		public const int QCS_FLAG_SATISFY_WARP			= 0x0040;	// 達成条件の場所へワープできる
		/// <summary>
		/// Short and long required time are separate bits, and nothing here keeps them exclusive. A
		/// word can carry both (0x0180) or neither, so a caller that shows a duration has to handle
		/// those cases.
		/// </summary>
		public const int QCS_FLAG_TIME_REQUIRED_SHORT	= 0x0080;	// 所要時間: 短い
		public const int QCS_FLAG_TIME_REQUIRED_LONG	= 0x0100;	// 所要時間: 長い

		/// <summary>
		/// Example: flags 0x0006 has bits 0x0002 and 0x0004 set. That makes the important and daily
		/// tests true, and every other test false.
		/// </summary>
		public static bool isQCSFlagNoCondition(int flags)			{ return (flags & QCS_FLAG_NO_CONDITION) != 0; }
		public static bool isQCSFlagImportant(int flags)			{ return (flags & QCS_FLAG_IMPORTANT) != 0; }
		public static bool isQCSFlagDailyQuest(int flags)			{ return (flags & QCS_FLAG_DAILY_QUEST) != 0; }
		public static bool isQCSFlagEventQuest(int flags)			{ return (flags & QCS_FLAG_EVENT_QUEST) != 0; }
		public static bool isQCSFlagOnce(int flags)					{ return (flags & QCS_FLAG_ONCE) != 0; }
		public static bool isQCSFlagStartWarp(int flags)			{ return (flags & QCS_FLAG_START_WARP) != 0; }
		public static bool isQCSFlagSatisfyWarp(int flags)			{ return (flags & QCS_FLAG_SATISFY_WARP) != 0; }
		public static bool isQCSFlagTimeRequiredShort(int flags)	{ return (flags & QCS_FLAG_TIME_REQUIRED_SHORT) != 0; }
		public static bool isQCSFlagTimeRequiredLong(int flags)		{ return (flags & QCS_FLAG_TIME_REQUIRED_LONG) != 0; }
	}
}
