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
			m_handlers["ManualRegisterFromApplication"] = registerAccount;
			m_handlers["CreateMigrationKey"] = createMigrationKey;
			m_handlers["GetMigrationData"] = getMigrationData;
			m_handlers["SetMigration"] = setMigration;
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
				int[] image;
				if (m_server.World.Images.TryGetValue(ctx.Request.Url.AbsolutePath.TrimStart('/'), out image))
				{
					body = png(image[0], image[1]);
					ctx.Response.ContentType = "image/png";
				}
				else if (m_handlers.TryGetValue(leaf, out handler))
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
				// a client that went away (a player that ended) takes no answer
				try
				{
					ctx.Response.OutputStream.Write(body, 0, body.Length);
					ctx.Response.Close();
				}
				catch (HttpListenerException)
				{
				}
			}
		}

		// a blank picture of that size: a PNG's signature and its IHDR chunk (what a reader takes the size from)
		private static byte[] png(int width, int height)
		{
			byte[] b = { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R',
				0, 0, 0, 0, 0, 0, 0, 0, 8, 6, 0, 0, 0 };
			for (int i = 0; i < 4; i++)
			{
				b[16 + i] = (byte)(width >> (24 - 8 * i));
				b[20 + i] = (byte)(height >> (24 - 8 * i));
			}
			return b;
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

		// The sign-in and migration APIs take a form and answer an object that has the key "true" when they succeed,
		// else {"code": n} (11 a field missing, 14 no such migration code, 19 no such session, 20 a wrong password).
		private static System.Collections.Specialized.NameValueCollection form(HttpListenerRequest request)
		{
			using (System.IO.StreamReader r = new System.IO.StreamReader(request.InputStream, Encoding.UTF8))
			{
				return System.Web.HttpUtility.ParseQueryString(r.ReadToEnd());
			}
		}

		private static string error(int code)
		{
			return JsonSerializer.Serialize(new Dictionary<string, object> { { "code", code } });
		}

		private static string signedIn(ConnectAccount a)
		{
			return JsonSerializer.Serialize(new Dictionary<string, object> { { "true", 1 }, { "sessionId", a.SessionId }, { "encId", a.AccountId }, { "encPw", a.Password } });
		}

		// ManualRegisterFromApplication (account_id, account_pw): makes a sign-in account with a new session
		private string registerAccount(HttpListenerRequest request)
		{
			System.Collections.Specialized.NameValueCollection f = form(request);
			if (string.IsNullOrEmpty(f["account_id"]) || string.IsNullOrEmpty(f["account_pw"])) return error(11);
			ConnectAccount a = new ConnectAccount { AccountId = f["account_id"], Password = f["account_pw"], SessionId = Guid.NewGuid().ToString("N") };
			m_server.World.ConnectAccounts.Add(a);
			m_server.Trace("web: connect account " + a.AccountId);
			return signedIn(a);
		}

		// CreateMigrationKey (connectSessionId, password): issues a migration code for the session's account
		private string createMigrationKey(HttpListenerRequest request)
		{
			System.Collections.Specialized.NameValueCollection f = form(request);
			ConnectAccount a = m_server.World.ConnectAccounts.Find(c => c.SessionId == f["connectSessionId"]);
			if (a == null) return error(19);
			// a code of a smartphone account holds '@' (the client tells the two kinds apart by it)
			string n = Guid.NewGuid().ToString("N").ToUpperInvariant();
			MigrationCode code = new MigrationCode { Key = n.Substring(0, 6) + "@" + n.Substring(6, 4), Password = f["password"] ?? "", SessionId = a.SessionId };
			m_server.World.MigrationCodes.Add(code);
			m_server.Trace("web: migration code " + code.Key);
			return JsonSerializer.Serialize(new Dictionary<string, object> { { "true", 1 }, { "migrationKey", code.Key } });
		}

		// GetMigrationData (migrationKey, password): the code's account, once (the code is then taken); the code's password
		// must match
		private string getMigrationData(HttpListenerRequest request)
		{
			System.Collections.Specialized.NameValueCollection f = form(request);
			MigrationCode code = m_server.World.MigrationCodes.Find(c => c.Key == f["migrationKey"] && !c.Taken);
			if (code == null) return error(14);
			if (code.Password != (f["password"] ?? "")) return error(20);
			ConnectAccount a = m_server.World.ConnectAccounts.Find(c => c.SessionId == code.SessionId);
			if (a == null) return error(19);
			code.Taken = true;
			m_server.Trace("web: migrated " + code.Key);
			return signedIn(a);
		}

		// SetMigration (mig_key and mig_account_id in the query; the old account, the match id and game_uid in the form):
		// the client's record of a finished migration: the taken code of that key is recorded; any other key: code 14
		private string setMigration(HttpListenerRequest request)
		{
			string key = request.QueryString["mig_key"] ?? "";
			MigrationCode code = m_server.World.MigrationCodes.Find(c => c.Key == key && c.Taken);
			m_server.Trace("web: migration record " + key + (code != null ? "" : ": no such taken code"));
			if (code == null) return error(14);
			code.Recorded = true;
			return JsonSerializer.Serialize(new Dictionary<string, object> { { "true", 1 } });
		}
	}
}
