namespace misaRex
{
	/// <summary>
	/// パーティ参加要請の状態: 要請を受けているか (m_inviteRequest、受信側が入れる)。
	/// </summary>
	public class CPartyManageInfo
	{
		public bool		m_inviteRequest = false;		// 参加要請を受けている

		public bool isInviteRequest()
		{
			return m_inviteRequest;
		}

		/// <summary>回答メニューを出す/閉じる。閉じたら要請は済み</summary>
		public void setInviteResultMenu(bool flag)
		{
			if (!flag)
			{
				m_inviteRequest = false;
			}
		}
	}
}
