/*
 * Queues tutorial guidance steps in registration order and treats the first queued step as the one
 * currently shown. The register methods append a step through addAction. delAction removes a step,
 * records it in a static set shared by every instance, and for the operation guide runs the stored
 * callback. The shared set stays filled until initalize clears it. Until then, a finished step
 * other than the operation guide is not queued again.
 */
using System.Collections.Generic;

namespace drawLib
{
	/// <summary>
	/// メニューナビ(チュートリアルで押すボタンを順に案内する)。
	/// 案内(Mode)を登録順に持ち、先頭が今案内しているもの。案内が済んだら delAction で外す。
	/// 一度済んだ案内は、キャラクター選択に戻る(initalize)までは再び登録しない。
	/// </summary>
	public class MenuNavi
	{
		public enum Mode
		{
			Normal,				// 案内なし
			SkillButton,		// スキルボタン
			ItemButton,			// アイテムボタン
			AutoRunButton,		// オートランボタン
			StatAllocation,		// ステータス振り分け
			PartyRecruit,		// パーティ募集
			TraConOperation,	// 操作方法の案内
		}

		// 済んだ案内(セッション中)
		private static HashSet<Mode> s_finished = new HashSet<Mode>();

		private List<Mode> m_actionList = new List<Mode>();
		/// <summary>
		/// Callback for the operation guide. A second registration replaces the first one.
		/// </summary>
		private System.Action m_traConFinished;

		/// <summary>済んだ案内の記録を消す(キャラクター選択に戻ったとき)</summary>
		public static void initalize()
		{
			s_finished.Clear();
		}

		/// <summary>今案内しているもの</summary>
		public Mode mode
		{
			get { return (m_actionList.Count > 0) ? m_actionList[0] : Mode.Normal; }
		}

		/// <summary>案内中</summary>
		public bool enable
		{
			get { return m_actionList.Count > 0; }
		}

		/// <summary>
		/// 操作方法の案内を登録する。済んだときにfinishedを呼ぶ。
		/// dispModeは案内する範囲で、案内の表示(TraConNaviControl)側が決めるのでここでは持たない。
		/// </summary>
		public void registerTraConOperation(TraConNaviControl.DispMode dispMode, System.Action finished)
		{
			m_traConFinished = finished;
			addAction(Mode.TraConOperation);
		}

		/// <summary>スキルボタンの案内を登録する</summary>
		public void registerSkillButtonNavi()
		{
			addAction(Mode.SkillButton);
		}

		/// <summary>案内を外す(済んだものとする)</summary>
		public void delAction(Mode action)
		{
			// A step that is not queued is not recorded as finished and triggers no callback.
			if (!m_actionList.Remove(action))
			{
				return;
			}
			s_finished.Add(action);
			if (action == Mode.TraConOperation && m_traConFinished != null)
			{
				// The field is cleared before the callback runs, so a callback that re-enters
				// delAction or registers again cannot run the old callback a second time.
				System.Action finished = m_traConFinished;
				m_traConFinished = null;
				finished();
			}
		}

		public bool containsAction(Mode action)
		{
			return m_actionList.Contains(action);
		}

		private void addAction(Mode action)
		{
			// 操作方法の案内は設定変更のたびに出し直せる
			if (action != Mode.TraConOperation && s_finished.Contains(action))
			{
				return;
			}
			// Duplicates are never queued, so each step appears at most once in the list.
			if (!m_actionList.Contains(action))
			{
				m_actionList.Add(action);
			}
		}
	}
}
