using System;
using System.Diagnostics;
using System.IO;

namespace Game.Tests
{
	/// <summary>
	/// Runs the program as a player would: the Unity player's stand-in in a process of its own, reading a command
	/// script, with its data in a fresh folder; optionally against the server stand-in, started here on a free
	/// loopback port with a copy of the example world, the client's settings pointing at it.
	/// </summary>
	public sealed class PlayerRun : IDisposable
	{
		static readonly string Bin = AppContext.BaseDirectory;
		public readonly string Dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		public ServerStandIn.GameServer Server;
		public string Log;

		public PlayerRun(bool withServer)
		{
			string resources = Path.Combine(Dir, "Resources");
			Directory.CreateDirectory(resources);
			string shipped = Path.Combine(Bin, "Resources");
			foreach (string f in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
			{
				string to = Path.Combine(resources, Path.GetRelativePath(shipped, f));
				Directory.CreateDirectory(Path.GetDirectoryName(to));
				File.Copy(f, to);
			}
			if (!withServer) return;
			Server = new ServerStandIn.GameServer { Log = null };
			Server.Start(0, Path.Combine(Bin, "world.json"));
			File.WriteAllText(Path.Combine(resources, "settings.json"), "{\"host\": \"127.0.0.1\", \"port\": " + Server.Port + "}");
			File.WriteAllText(Path.Combine(resources, "web.json"), "{\"web\": \"http://127.0.0.1:" + Server.Web.Port + "\"}");
		}

		/// <summary>Runs the commands (one a line) and keeps what the player printed and what the scripts logged.</summary>
		public string Run(string commands)
		{
			string script = Path.Combine(Dir, "commands.txt"), log = Path.Combine(Dir, "player.log");
			File.WriteAllText(script, commands + "\nquit\n");
			ProcessStartInfo psi = new ProcessStartInfo("dotnet")
			{
				RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false,
			};
			foreach (string a in new[] { Path.Combine(Bin, "Player.dll"), "--data", Path.Combine(Dir, "data"),
				"--resources", Path.Combine(Dir, "Resources"), "--log", log, script })
				psi.ArgumentList.Add(a);
			string output;
			using (Process p = Process.Start(psi))
			{
				output = p.StandardOutput.ReadToEnd();
				p.StandardError.ReadToEnd();
				if (!p.WaitForExit(120000)) p.Kill();
			}
			Log = File.Exists(log) ? File.ReadAllText(log) : "";
			return output;
		}

		public void Dispose()
		{
			if (Server != null) Server.Stop();
			try { Directory.Delete(Dir, true); } catch (IOException) { }
		}
	}
}
