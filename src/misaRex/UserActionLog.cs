using System.Collections.Generic;

namespace misaRex
{
	/// <summary>
	/// ユーザーの操作の記録。操作ごとに種類・値・文言と時刻を残し (新しい方から MAX_LOG 件)、ログにも出す。
	/// </summary>
	public class UserActionLog
	{
		// 操作の種類
		public enum ActionType
		{
			EASY_CAMERA_BTN = 1,	// かんたんカメラ (ドラッグ開始・終了・リセット)
			EASY_LOUPE_BTN,			// ルーペ (ズーム)
			OPERATION_NAVI,			// 操作ナビの表示
			SELL_CHECK_BOX_OP,		// 売却のチェックボックス操作
			ITEM_GACHA,				// アイテムガシャの操作 (値1 は ralleBex.ItemGachaActionLog.ActionType)
		}

		// 1件の記録
		public class Entry
		{
			public ActionType	m_type;
			public int			m_param1;
			public int			m_param2;
			public long			m_param3;
			public wrap.String	m_text;
			public long			m_time;
		}

		private const int MAX_LOG = 100;

		private List<Entry> m_logs = new List<Entry>();

		public void addUserActionLog(ActionType type, int param1, int param2, long param3, wrap.String text)
		{
			Entry e = new Entry();
			e.m_type = type;
			e.m_param1 = param1;
			e.m_param2 = param2;
			e.m_param3 = param3;
			e.m_text = text;
			e.m_time = wrap.JavaSystem.currentTimeMillisStatic();
			if (m_logs.Count >= MAX_LOG)
			{
				m_logs.RemoveAt(0);
			}
			m_logs.Add(e);
			belmelin.Utilwl3d.log(1, "UserActionLog: " + type + " " + param1 + " " + param2 + " " + param3 + " " + text);
		}
	}
}
