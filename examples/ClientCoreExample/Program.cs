using System;
using ApiPolaris.RestApi;
using solsaVex.ClientApi.Core;

namespace ClientCoreExample
{
	/// <summary>
	/// Signs in to the Core web service and prints its identity and the connected user.
	/// Usage: ClientCoreExample.exe baseUrl login password
	/// </summary>
	class Program
	{
		static int Main(string[] args)
		{
			using(var client = new ClientCore(args[0], args[1], args[2]))
			{
				try
				{
					var identity = client.ServiceGetIdentity();
					Console.WriteLine("Identity: {0} {1} on {2}, started {3:o}", identity.Name, identity.Version, identity.MachineName, identity.StartTime);
					var user = client.ServiceGetConnectedUserAsync().GetAwaiter().GetResult();
					Console.WriteLine("Connected user: {0} (session {1})", user.Login, user.SessionId);
					return 0;
				}
				catch(ApiException e)
				{
					Console.Error.WriteLine(e.Message);
					return 1;
				}
			}
		}
	}
}
