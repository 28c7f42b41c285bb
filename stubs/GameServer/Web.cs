// Stands in for the game's web server (the HTTP pages and APIs that the client reaches through Util.WWWConnect):
// an HTTP listener on 127.0.0.1 that answers from the same world. Requests it doesn't know get 404.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace ServerStandIn
{
	public delegate string WebHandler(HttpListenerRequest request);

	public class Web
	{
		private readonly GameServer m_server;
		private readonly HttpListener m_listener = new HttpListener();
		private readonly Dictionary<string, WebHandler> m_handlers = new Dictionary<string, WebHandler>();
		private Thread m_thread;
		public int Port { get; private set; }

		public Web(GameServer server)
		{
			m_server = server;
			// the leafId of the request's query names the API
			m_handlers["GetServerState"] = serverState;
		}

		public void Start(int port)
		{
			Port = port;
			m_listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			m_listener.Start();
			m_thread = new Thread(loop) { IsBackground = true, Name = "GameServer web" };
			m_thread.Start();
			m_server.Trace("web on 127.0.0.1:" + port);
		}

		public void Stop()
		{
			m_listener.Close();
		}

		private void loop()
		{
			while (m_listener.IsListening)
			{
				HttpListenerContext ctx;
				try { ctx = m_listener.GetContext(); }
				catch (Exception) { return; }
				string leaf = ctx.Request.QueryString["leafId"] ?? "";
				WebHandler handler;
				byte[] body;
				if (m_handlers.TryGetValue(leaf, out handler))
				{
					lock (m_server.Lock)
					{
						body = Encoding.UTF8.GetBytes(handler(ctx.Request));
					}
					ctx.Response.ContentType = "application/json";
				}
				else
				{
					ctx.Response.StatusCode = 404;
					body = new byte[0];
				}
				m_server.Trace("web " + ctx.Request.Url.PathAndQuery + " -> " + ctx.Response.StatusCode);
				ctx.Response.OutputStream.Write(body, 0, body.Length);
				ctx.Response.Close();
			}
		}

		// GetServerState: {"servers":[{"id", "name", "state" (0 setting up, 1 playable, 2 full), "ppct", "worldId"}]}
		private string serverState(HttpListenerRequest request)
		{
			List<object> list = new List<object>();
			foreach (GameServerInfo s in m_server.World.Servers)
			{
				list.Add(new Dictionary<string, object> { { "id", s.Id }, { "name", s.Name }, { "state", s.State }, { "ppct", s.Ppct }, { "worldId", s.WorldId } });
			}
			return JsonSerializer.Serialize(new Dictionary<string, object> { { "servers", list } });
		}
	}
}
