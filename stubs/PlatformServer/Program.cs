// Stand-in for the trading platform's servers: the console entry point, and Start for tests.
// Usage: dotnet run --project stubs/PlatformServer -- --port 8800
// Console commands while running: "drop" (drop every session: the program's next request gets
// "sessionLost"), "drop <sessionId>", "config KEY JSON" (a label setting for the next inits), "quit".
using System;
using System.Globalization;
using System.Text.Json.Nodes;
using System.Threading;

namespace PlatformServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int port = 8800;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--port" && i + 1 < args.Length && int.TryParse(args[i + 1], NumberStyles.None, CultureInfo.InvariantCulture, out port))
					i++;
				else
				{
					Console.Error.WriteLine("usage: PlatformServer [--port N]");
					return 2;
				}
			}
			using (PlatformServerHost host = Start(port))
			{
				Console.WriteLine("platform stand-in listening on " + host.BaseUrl + " (init " + host.InitUrl + ", streamer " + host.BaseUrl + "/streamer)");
				ManualResetEvent stop = new ManualResetEvent(false);
				Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
				Thread commands = new Thread(() => ReadCommands(host, stop));
				commands.IsBackground = true;
				commands.Start();
				stop.WaitOne();
			}
			return 0;
		}

		static void ReadCommands(PlatformServerHost host, ManualResetEvent stop)
		{
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
				if (words.Length == 0)
					continue;
				if (words[0] == "quit")
				{
					stop.Set();
					return;
				}
				if (words[0] == "drop")
					Console.WriteLine(host.Platform.DropSessions(words.Length > 1 ? words[1] : null) + " session(s) dropped");
				else if (words[0] == "config" && words.Length == 3)
					host.Platform.SetConfig(words[1], JsonNode.Parse(words[2]));
				else
					Console.WriteLine("commands: drop [sessionId], config KEY JSON, quit");
			}
		}

		/// <summary>Starts the platform on 127.0.0.1:port; dispose the handle to stop it.</summary>
		public static PlatformServerHost Start(int port)
		{
			PlatformServerHost host = new PlatformServerHost(port);
			host.Start();
			return host;
		}
	}
}
