namespace gameMainParts
{
	/// <summary>
	/// NPC管理: NPCのイベント(会話など)が起動しているかを持つ
	/// </summary>
	public class CNpcManager
	{
		private int m_activeEventNpcId = -1;	// イベント起動中のNPCのキャラクターID (-1:無し)

		/// <summary>
		/// NPCのイベントが始まった
		/// </summary>
		public void startEvent(int npcCharacterId)
		{
			m_activeEventNpcId = npcCharacterId;
		}

		/// <summary>
		/// NPCのイベントが終わった
		/// </summary>
		public void endEvent()
		{
			m_activeEventNpcId = -1;
		}

		public bool isActiveEvent()
		{
			return m_activeEventNpcId >= 0;
		}
	}
}
