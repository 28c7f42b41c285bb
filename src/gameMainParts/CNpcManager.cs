namespace gameMainParts
{
	/// <summary>
	/// NPC管理: NPCのイベント(会話など)が起動しているかを持つ
	/// </summary>
	public class CNpcManager
	{
		private int m_activeEventNpcId = -1;	// イベント起動中のNPCのキャラクターID (-1:無し)

		public bool isActiveEvent()
		{
			return m_activeEventNpcId >= 0;
		}
	}
}
