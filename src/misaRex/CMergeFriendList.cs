/*
 * Holds the game friend list and the SNS friend list as two separate lists, each replaced in full
 * by its own notification. recvMessage routes both protocols to readList, passing the target list
 * and the SNS flag. findDataFromCharacterId searches game friends first, so a character in both
 * lists is returned as the game entry.
 */
using System.Collections.Generic;
using util;
using observer;

namespace misaRex
{
	/// <summary>
	/// フレンド一覧 (GameDataSet.m_mergeFriendList): ゲーム内のフレンドと SNS のフレンドを合わせたもの。
	/// 受信 (ビッグエンディアン、どちらも同じ形でその一覧を置き換える):
	///   SV_FRIENDLIST2_NOTIFY (ゲーム内) / SV_SNS_FRIEND_LIST_NOTIFY (SNS):
	///     int32 件数, 件数分 {int32 キャラクターID, string 名前, string ID名}
	/// registerRecvMessage はゲーム本編 (MAIN) に入るときに呼ぶ。
	/// </summary>
	public class CMergeFriendList : PROTOCOL_ID, IRecvMessageObserver
	{
		/// <summary>フレンド 1人</summary>
		public class FriendData
		{
			public int			m_characterId;
			public wrap.String	m_name;
			public wrap.String	m_nameId;
			/// <summary>
			/// Set from the list the entry was read into, not from any field in the message.
			/// </summary>
			public bool			m_sns;			// SNS のフレンド
		}

		private List<FriendData> m_gameFriendList = new List<FriendData>();
		private List<FriendData> m_snsFriendList = new List<FriendData>();

		public void registerRecvMessage(RecvMessage rm)
		{
			rm.addRecvProcMap(SV_FRIENDLIST2_NOTIFY, this, GameDataSet.GAMEMODE.MAIN, "CMergeFriendList");
			rm.addRecvProcMap(SV_SNS_FRIEND_LIST_NOTIFY, this, GameDataSet.GAMEMODE.MAIN, "CMergeFriendList");
		}

		/// <summary>キャラクターIDでフレンドを探す (ゲーム内を先に)。フレンドでなければ null</summary>
		public FriendData findDataFromCharacterId(int characterId)
		{
			foreach (FriendData d in m_gameFriendList)
			{
				if (d.m_characterId == characterId)
				{
					return d;
				}
			}
			foreach (FriendData d in m_snsFriendList)
			{
				if (d.m_characterId == characterId)
				{
					return d;
				}
			}
			return null;
		}

		public void recvMessage(int protocolType, BinaryAdapter binAdp)
		{
			switch (protocolType)
			{
			case SV_FRIENDLIST2_NOTIFY:
				readList(binAdp, m_gameFriendList, false);
				break;
			case SV_SNS_FRIEND_LIST_NOTIFY:
				readList(binAdp, m_snsFriendList, true);
				break;
			}
		}

		private static void readList(BinaryAdapter ba, List<FriendData> list, bool sns)
		{
			// Clearing first makes each notification a full replacement, and a count of 0 empties
			// that list.
			list.Clear();
			int num = ba.readInt32();
			for (int i = 0; i < num; i++)
			{
				FriendData d = new FriendData();
				d.m_characterId = ba.readInt32();
				d.m_name = ba.readString();
				d.m_nameId = ba.readString();
				d.m_sns = sns;
				list.Add(d);
			}
		}

		public void recvMessage(int protocolType, byte[] data, int dataLength)
		{
			// The byte form wraps the buffer and reuses the same parsing path.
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
