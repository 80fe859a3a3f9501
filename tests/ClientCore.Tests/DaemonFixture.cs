using System;
using System.Collections.Generic;
using System.IO;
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
			// Port 0 lets the OS pick a free port; the listener is stopped at once so the daemon
			// can bind that port itself.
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

		/// <summary>
		/// Must stay declared above Url, because static fields initialize in text order and Url
		/// reads this folder.
		/// </summary>
		public static readonly string Nf525Folder = MakeNf525Folder();

		public static readonly string Url = Start("user=admin", "password=secret", "db=" + Db, "nf525=" + Nf525Folder, "guid=" + Guid, "queue=3");

		public const string Guid = "3f2c8a51-0d6e-4b7a-9c1e-5a2b7d9e4f10";

		public static string Db
		{
			get { return Environment.GetEnvironmentVariable("BACKEND_DB") ?? "Host=localhost;Username=backend;Password=backend;Database=backend"; }
		}

		static string MakeNf525Folder()
		{
			var folder = Path.Combine(Path.GetTempPath(), "nf525-" + System.Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			// The names follow number_year, and the files hold plain text rather than real
			// archives.
			foreach(var archive in new[] { "7_2024", "7_2025", "9_2025" })
				File.WriteAllText(Path.Combine(folder, archive + ".zip"), "archive " + archive);
			File.WriteAllLines(Path.Combine(folder, "7.log"), new[] { "7 ticket 1 signed", "7 closing 2025" });
			File.WriteAllLines(Path.Combine(folder, "9.log"), new[] { "9 ticket 1 signed" });
			return folder;
		}

		public static ClientCore Client()
		{
			return new ClientCore(Url, "admin", "secret");
		}
	}
}
