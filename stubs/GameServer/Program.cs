// Stands in for the game server: the console program.
//   dotnet run --project stubs/GameServer -- WORLD.json [--port N]
// Listens on 127.0.0.1 at the port of the client's settings (src/Resources/settings.json, copied beside this
// program), or at N; 0 takes a free port; and serves the web at the address of src/Resources/web.json.
// Runs until Ctrl+C.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Threading;

namespace ServerStandIn
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string worldPath = null;
			int port = -1;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--port" && i + 1 < args.Length)
				{
					port = int.Parse(args[++i]);
				}
				else if (worldPath == null && !args[i].StartsWith("--"))
				{
					worldPath = args[i];
				}
				else
				{
					return usage();
				}
			}
			if (worldPath == null)
			{
				return usage();
			}
			if (port < 0)
			{
				string settings = Path.Combine(AppContext.BaseDirectory, "settings.json");
				using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(settings)))
				{
					port = doc.RootElement.GetProperty("port").GetInt32();
				}
			}

			string web = Path.Combine(AppContext.BaseDirectory, "web.json");
			int webPort;
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(web)))
			{
				webPort = new Uri(doc.RootElement.GetProperty("web").GetString()).Port;
			}
			GameServer server = new GameServer();
			server.Start(port, worldPath, webPort);
			ManualResetEvent quit = new ManualResetEvent(false);
			Action<PosixSignalContext> onSignal = ctx =>
			{
				ctx.Cancel = true;
				quit.Set();
			};
			using (PosixSignalRegistration.Create(PosixSignal.SIGINT, onSignal))
			using (PosixSignalRegistration.Create(PosixSignal.SIGTERM, onSignal))
			{
				quit.WaitOne();
			}
			server.Stop();
			return 0;
		}

		private static int usage()
		{
			Console.Error.WriteLine("usage: GameServer WORLD.json [--port N]   (default port: settings.json's \"port\"; 0: a free one)");
			return 2;
		}
	}
}
