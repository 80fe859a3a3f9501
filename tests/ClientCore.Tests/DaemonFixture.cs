using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using solsaVex.ClientApi.Core;

namespace ClientCoreTests
{
	/// <summary>
	/// Starts the stand-in daemon on a free loopback port for the tests of this assembly.
	/// </summary>
	public static class DaemonFixture
	{
		public static string Start(params string[] args)
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			var port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			var arguments = new Dictionary<string, string>() { { "port", port.ToString() } };
			foreach(var arg in args)
				arguments[arg.Split('=')[0]] = arg.Substring(arg.IndexOf('=') + 1);
			new CoreDaemon.Daemon(arguments).Start();
			return "http://127.0.0.1:" + port + "/";
		}

		public static readonly string Url = Start("user=admin", "password=secret");

		public static ClientCore Client()
		{
			return new ClientCore(Url, "admin", "secret");
		}
	}
}
