/*
 * Keeps at most one timed emotion for each pair of type and character id. addEmotion overwrites or
 * creates the entry and sets its end time to the current millisecond clock plus the display time,
 * and getEmotionOne reads it back. Both go through find, which first drops expired entries, so
 * expiry only happens during these calls.
 */
using System.Collections.Generic;

namespace gameMainParts
{
	/// <summary>
	/// キャラクターの頭上に出る感情(エモーション)とエフェクトの管理。
	/// 表示中のものを種類・キャラクター毎に持ち、表示時間が過ぎたら消す (描画は無い)。
	/// 感情IDは CharacterNameBB の m_emotionSpriteData の番号 (0 は無し)。
	/// </summary>
	public class CDrawPopEmotion
	{
		private class PopEmotion
		{
			public int	m_type;				// 種類 (キャラクターのグループID)
			public int	m_characterId;
			public int	m_emotionId;
			public long	m_endTime;			// 表示終了時刻(ms)
		}

		private List<PopEmotion> m_popList = new List<PopEmotion>();

		/// <summary>
		/// 感情を表示する (同じ種類・キャラクターの表示中のものは置き換える)。種類はキャラクターのグループID (1:PC)
		/// </summary>
		public void addEmotion(int type, int characterId, int emotionId, long dispTime)
		{
			PopEmotion pop = find(type, characterId);
			if (pop == null)
			{
				pop = new PopEmotion();
				pop.m_type = type;
				pop.m_characterId = characterId;
				m_popList.Add(pop);
			}
			pop.m_emotionId = emotionId;
			// With a dispTime of 0 or less, the end time is at or before now, so the next find
			// removes the entry.
			pop.m_endTime = wrap.JavaSystem.currentTimeMillisStatic() + dispTime;
		}

		/// <summary>
		/// キャラクターに表示中の、指定の種類の感情IDを返す (無ければ 0)
		/// </summary>
		public int getEmotionOne(int type, int characterId)
		{
			PopEmotion pop = find(type, characterId);
			if (pop == null)
			{
				return 0;
			}
			return pop.m_emotionId;
		}

		private PopEmotion find(int type, int characterId)
		{
			long now = wrap.JavaSystem.currentTimeMillisStatic();
			// Expired entries are removed before the search so they are never returned. The check
			// uses <=, so an entry ending exactly now counts as expired.
			m_popList.RemoveAll(p => p.m_endTime <= now);
			foreach (PopEmotion p in m_popList)
			{
				if (p.m_type == type && p.m_characterId == characterId)
				{
					return p;
				}
			}
			return null;
		}
	}
}
