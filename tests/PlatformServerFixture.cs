using System;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace AssemblyCSharp.Tests
{
	/// <summary>
	/// Starts the platform stand-in (stubs/PlatformServer) once for the whole test run, on a free
	/// port of 127.0.0.1, and points the program's server addresses (ServerSettings) at it. A test
	/// class that talks to the platform joins the "platform" collection and takes this fixture in
	/// its constructor; the server stops when the test process ends.
	/// </summary>
	public class PlatformServerFixture
	{
		static readonly object sLock = new object();
		static PlatformServer.PlatformServerHost sHost;

		public PlatformServerFixture()
		{
			lock (sLock)
			{
				if (sHost == null)
				{
					sHost = PlatformServer.Program.Start(FreePort());
					AppDomain.CurrentDomain.ProcessExit += (sender, e) => sHost.Dispose();
				}
			}
			ServerSettings.PlatformApiEntry = sHost.InitUrl;
			ServerSettings.PriceHistoryUrl = sHost.HistoryUrl;
			ServerSettings.ExceptionLogUrl = sHost.ExceptionLogUrl;
		}

		/// <summary>The running stand-in: its addresses and its platform state (captcha codes, sessions).</summary>
		public PlatformServer.PlatformServerHost Host
		{
			get { return sHost; }
		}

		static int FreePort()
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			return port;
		}
	}

	[CollectionDefinition("platform")]
	public class PlatformServerCollection : ICollectionFixture<PlatformServerFixture>
	{
	}
}
