/*
 * Fetches the server list over HTTP and turns the JSON reply into ServerInfo objects, polled once
 * per frame. request starts the GET and sets the REQUEST state. proceed does nothing outside that
 * state; on each call it checks for an error, then for completion, then parses. The parsed array
 * replaces the previous one only after every entry has been read, so an error or a bad reply
 * leaves the last good list in place for the lookup methods.
 */
using LitJson;
using util;

using String = wrap.String;

namespace misaRex
{
	/// <summary>
	/// サーバー一覧 (サーバーごとの状態と混み具合) の取得。Web の EKO_url.ACCESS_INDEX.SERVER_STATE に GET で問い合わせ、
	/// 返ってきた JSON を ServerInfo の一覧にする:
	///   {"servers":[{"id":"1","name":"サーバー1","state":1,"ppct":40,"worldId":1}, ...]}
	///   (state は ServerController.SERVER_STATE の値、ppct は混み具合 0～100、worldId は接続するワールドID)
	/// request で問い合わせを始め、proceed (毎フレーム) で返事を待つ。一覧は次の request まで持ち続ける。
	/// </summary>
	public class ServerStateGetter
	{
		/// <summary>サーバー 1つ</summary>
		public class ServerInfo
		{
			public String	m_serverId;		// サーバーID
			public String	m_serverName;	// 表示名
			public int		m_state;		// ServerController.SERVER_STATE
			public int		m_ppct;			// 混み具合 (0～100)
			public int		m_worldId;		// 接続するワールドID
		}

		private enum STATE
		{
			NONE,
			REQUEST,	// 返事待ち
			LOADED,
			ERROR,
		}

		private Util.WWWConnect m_connect = new Util.WWWConnect();
		private STATE m_state = STATE.NONE;
		/// <summary>
		/// Starts as an empty array rather than null, so the lookups and getRecommendServer find
		/// nothing before the first successful load.
		/// </summary>
		private ServerInfo[] m_serverList = new ServerInfo[0];

		// 一覧を問い合わせる
		public void request()
		{
			m_connect.httpRequestAccess(EKO_url.getAccess(EKO_url.ACCESS_INDEX.SERVER_STATE), null);
			m_state = STATE.REQUEST;
		}

		// 毎フレーム: 返事が来たら一覧にする
		public void proceed()
		{
			if (m_state != STATE.REQUEST)
			{
				return;
			}
			string error = m_connect.httpRequestError();
			// The error check comes before the completion check, so a failed request ends in ERROR
			// instead of being read as a reply.
			if (error != null)
			{
				belmelin.Utilwl3d.log(3, "ServerStateGetter: " + error);
				m_state = STATE.ERROR;
				m_connect.Dispose();
				return;
			}
			if (!m_connect.httpRequestState())
			{
				return;
			}
			string text = m_connect.httpRequestByte();
			m_connect.Dispose();
			try
			{
				// A missing key or a value of the wrong type throws here or in the loop and lands
				// in the catch, which sets ERROR without touching m_serverList.
				JsonData servers = JsonMapper.ToObject(text)["servers"];
				ServerInfo[] list = new ServerInfo[servers.Count];
				for (int i = 0; i < list.Length; i++)
				{
					JsonData one = servers[i];
					list[i] = new ServerInfo();
					list[i].m_serverId = new String(one["id"].ToString());
					list[i].m_serverName = new String((string)one["name"]);
					list[i].m_state = (int)one["state"];
					list[i].m_ppct = (int)one["ppct"];
					list[i].m_worldId = (int)one["worldId"];
				}
				m_serverList = list;
				m_state = STATE.LOADED;
			}
			catch (System.Exception e)
			{
				belmelin.Utilwl3d.log(3, "ServerStateGetter: bad reply: " + e.Message);
				m_state = STATE.ERROR;
			}
		}

		public bool isRequesting()
		{
			return m_state == STATE.REQUEST;
		}

		public bool isLoaded()
		{
			return m_state == STATE.LOADED;
		}

		public bool isError()
		{
			return m_state == STATE.ERROR;
		}

		public ServerInfo[] getServerList()
		{
			return m_serverList;
		}

		// IDのサーバー (無ければ null)
		public ServerInfo findServer(String serverId)
		{
			if (serverId == null)
			{
				return null;
			}
			for (int i = 0; i < m_serverList.Length; i++)
			{
				if (m_serverList[i].m_serverId.equals(serverId))
				{
					return m_serverList[i];
				}
			}
			return null;
		}

		// ワールドIDのサーバー (無ければ null)
		public ServerInfo findServerByWorldId(int worldId)
		{
			for (int i = 0; i < m_serverList.Length; i++)
			{
				if (m_serverList[i].m_worldId == worldId)
				{
					return m_serverList[i];
				}
			}
			return null;
		}

		// おすすめのサーバー: 一番空いているもの (一覧が無ければ null)
		public ServerInfo getRecommendServer()
		{
			ServerInfo best = null;
			for (int i = 0; i < m_serverList.Length; i++)
			{
				// Strict less-than keeps the earliest of tied servers, so ppct values 40, 20, 20
				// pick the second entry. The server state is not considered here.
				if (best == null || m_serverList[i].m_ppct < best.m_ppct)
				{
					best = m_serverList[i];
				}
			}
			return best;
		}
	}
}
