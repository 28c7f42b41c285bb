/*
 * Records that a party invitation is pending and forwards its message text to the party window.
 * Every message registered here sets the flag. setInviteResultMenu(false) clears it once the
 * answer menu closes, and setInviteResultMenu(true) leaves it unchanged.
 */
using util;
using observer;

namespace misaRex
{
	/// <summary>
	/// パーティ参加要請の状態: 要請を受けているか (m_inviteRequest)。
	/// SV_PARTY_INVITE_REQUEST (string 要請のメッセージ) を受けると要請を受けている状態にし、メッセージを
	/// パーティ画面 (GameDataSet.m_partyWindow) に渡す。パーティ画面を開くと参加確認のダイアログが出る。
	/// </summary>
	public class CPartyManageInfo : PROTOCOL_ID, IRecvMessageObserver
	{
		public bool		m_inviteRequest = false;		// 参加要請を受けている

		public void registerRecvMessage(RecvMessage rm)
		{
			rm.addRecvProcMap(SV_PARTY_INVITE_REQUEST, this, GameDataSet.GAMEMODE.MAIN, "CPartyManageInfo");
		}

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

		public void recvMessage(int protocolType, BinaryAdapter binAdp)
		{
			// The party window must already exist in GameDataSet when the invitation arrives. The
			// text is passed there before the flag is set.
			GameDataSet gds = (GameDataSet)InstanceManager.getInstance().getInstance(INSTANCEID.GAMEDATASET);
			gds.m_partyWindow.setInviteRequest(binAdp.readString());
			m_inviteRequest = true;
		}

		public void recvMessage(int protocolType, byte[] data, int dataLength)
		{
			recvMessage(protocolType, new BinaryAdapter(data, 0, dataLength));
		}

		public void recvError(int protocolType, long requestId)
		{
		}

		public bool recvMessage(wrap.String resourceId, miveVan.IDownloadResource dlRes)
		{
			return false;
		}
	}
}
