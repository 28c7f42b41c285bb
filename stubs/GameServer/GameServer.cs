// Stands in for the game server: listens on 127.0.0.1, reads the client's frames and hands each request to the
// handler registered for its protocol id (one dispatch table). Handlers run one at a time under Lock, so they
// may read and change World freely.
//
// Extension point: SetHandler(protocolId, handler) adds or replaces the handler of a request (a select handler sets
// Session.CharacterId, which the other handlers use as "my character").
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ServerStandIn
{
	public delegate void Handler(Session session, FrameReader request);

	public class GameServer
	{
		private readonly Dictionary<int, Handler> m_handlers = new Dictionary<int, Handler>();
		private readonly List<Session> m_sessions = new List<Session>();
		private TcpListener m_listener;
		private Thread m_acceptThread;
		private volatile bool m_running;

		// every handler runs inside lock (Lock)
		public readonly object Lock = new object();
		public World World { get; private set; }
		public int Port { get; private set; }
		public Web Web { get; private set; }

		// where the server writes what it receives and sends (null: nowhere)
		public TextWriter Log = Console.Out;

		public GameServer()
		{
			LoginHandlers.Register(this);
			CharacterHandlers.Register(this);
			EntryHandlers.Register(this);
			ItemHandlers.Register(this);
			JobHandlers.Register(this);
			GachaHandlers.Register(this);
			RecruitHandlers.Register(this);
			StatusHandlers.Register(this);
			SkillHandlers.Register(this);
			StatHandlers.Register(this);
			PartyHandlers.Register(this);
			PlayerHandlers.Register(this);
			ChatTradeHandlers.Register(this);
			MapHandlers.Register(this);
		}

		// the dispatch table: one handler a request id
		public void SetHandler(int protocolId, Handler handler)
		{
			lock (m_handlers)
			{
				m_handlers[protocolId] = handler;
			}
		}

		// loads the world and listens on 127.0.0.1:port (0: a free port; Port tells which), and the web on webPort
		// (0: a free one; Web.Port tells which)
		public void Start(int port, string worldPath, int webPort = 0)
		{
			if (webPort == 0)
			{
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				webPort = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			Web = new Web(this);
			Web.Start(webPort);
			World = World.Load(worldPath);
			m_listener = new TcpListener(IPAddress.Loopback, port);
			m_listener.Start();
			Port = ((IPEndPoint)m_listener.LocalEndpoint).Port;
			m_running = true;
			m_acceptThread = new Thread(acceptLoop);
			m_acceptThread.IsBackground = true;
			m_acceptThread.Name = "GameServer accept";
			m_acceptThread.Start();
			Trace("listening on 127.0.0.1:" + Port + ", world " + worldPath);
		}

		public void Stop()
		{
			if (!m_running)
			{
				return;
			}
			m_running = false;
			Web.Stop();
			m_listener.Stop();
			m_acceptThread.Join();
			foreach (Session s in Sessions())
			{
				s.Close();
			}
			Trace("stopped");
		}

		public List<Session> Sessions()
		{
			lock (m_sessions)
			{
				return new List<Session>(m_sessions);
			}
		}

		// sends to every logged-in session whose character is characterId
		public void SendToCharacter(int characterId, int protocolId, FrameWriter body)
		{
			foreach (Session s in Sessions())
			{
				if (s.LoggedIn && s.CharacterId == characterId)
				{
					s.Send(protocolId, body);
				}
			}
		}

		public void Trace(string text)
		{
			TextWriter log = Log;
			if (log != null)
			{
				lock (log)
				{
					log.WriteLine("[GameServer] " + text);
					log.Flush();
				}
			}
		}

		private void acceptLoop()
		{
			while (m_running)
			{
				TcpClient client;
				try
				{
					client = m_listener.AcceptTcpClient();
				}
				catch (Exception)
				{
					break;		// stopped
				}
				Session s = new Session(this, client);
				lock (m_sessions)
				{
					m_sessions.Add(s);
				}
				Thread t = new Thread(s.Run);
				t.IsBackground = true;
				t.Name = "GameServer session " + s.No;
				t.Start();
			}
		}

		internal void Remove(Session s)
		{
			lock (m_sessions)
			{
				m_sessions.Remove(s);
			}
		}

		// one request: its handler, under Lock. A request before the log-in, other than the log-in, is dropped.
		internal void Dispatch(Session s, int protocolId, byte[] frame, int offset, int length)
		{
			Handler h;
			lock (m_handlers)
			{
				m_handlers.TryGetValue(protocolId, out h);
			}
			if (h == null)
			{
				Trace("#" + s.No + " no handler for " + protocolId + " (" + length + " bytes), ignored");
				return;
			}
			if (!s.LoggedIn && protocolId != Protocol.CL_LOGIN_REQUEST)
			{
				Trace("#" + s.No + " " + protocolId + " before the log-in, ignored");
				return;
			}
			lock (Lock)
			{
				try
				{
					h(s, new FrameReader(frame, offset, length));
				}
				catch (Exception e)
				{
					Trace("#" + s.No + " handler of " + protocolId + " failed: " + e.Message);
				}
			}
		}
	}

	/// <summary>One client connection.</summary>
	public class Session
	{
		private static int s_no;

		private readonly TcpClient m_client;
		private readonly NetworkStream m_stream;
		private readonly object m_writeLock = new object();

		public readonly GameServer Server;
		public readonly int No;
		public bool LoggedIn;
		public int CharacterId;			// my character (set at the log-in to the account's last one)

		// item lists sent to this client: list type -> sync session id and send count
		public readonly Dictionary<int, ItemSyncState> ItemSync = new Dictionary<int, ItemSyncState>();

		public Session(GameServer server, TcpClient client)
		{
			Server = server;
			m_client = client;
			m_client.NoDelay = true;
			m_stream = client.GetStream();
			No = Interlocked.Increment(ref s_no);
		}

		public World World { get { return Server.World; } }

		public Character Character { get { return Server.World.FindCharacter(CharacterId); } }

		public void Send(int protocolId, FrameWriter body)
		{
			byte[] frame = body.Frame(protocolId);
			lock (m_writeLock)
			{
				try
				{
					m_stream.Write(frame, 0, frame.Length);
				}
				catch (Exception e)
				{
					Server.Trace("#" + No + " send " + protocolId + " failed: " + e.Message);
					return;
				}
			}
			Server.Trace("#" + No + " sent " + protocolId + " (" + (frame.Length - 8) + " bytes)");
		}

		public void Close()
		{
			m_client.Close();
		}

		internal void Run()
		{
			Server.Trace("#" + No + " connected");
			byte[] head = new byte[4];
			try
			{
				while (readFully(head, 4))
				{
					int len = new FrameReader(head, 0, 4).I32();
					if (len < 4)
					{
						Server.Trace("#" + No + " bad frame length " + len);
						break;
					}
					byte[] frame = new byte[len];
					if (!readFully(frame, len))
					{
						break;
					}
					int id = new FrameReader(frame, 0, 4).I32();
					Server.Trace("#" + No + " got " + id + " (" + (len - 4) + " bytes)");
					Server.Dispatch(this, id, frame, 4, len - 4);
				}
			}
			catch (Exception)
			{
				// closed
			}
			m_client.Close();
			Server.Remove(this);
			Server.Trace("#" + No + " disconnected");
		}

		private bool readFully(byte[] buf, int size)
		{
			int got = 0;
			while (got < size)
			{
				int n = m_stream.Read(buf, got, size - got);
				if (n <= 0)
				{
					return false;
				}
				got += n;
			}
			return true;
		}
	}
}
