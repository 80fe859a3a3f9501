/*
 * Checks sign-in, session listing and closing, the identity and request-echo endpoints, and the
 * encoding of query arguments, all against the fixture's shared daemon. Each client signs in on
 * creation and gets its own session, so two clients in one test can act on each other's sessions.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ApiPolaris.Core.Models;
using ApiPolaris.RestApi;
using solsaVex.ClientApi.Core;
using TemplateObjet.API;
using Xunit;

namespace ClientCoreTests
{
	public class SessionTests
	{
		[Fact]
		public void SignInSendsTheHeaderAndAWrongPasswordIsRefused()
		{
			using(var client = DaemonFixture.Client())
				Assert.Equal("admin", client.ServiceGetConnectedUser().Login);
			// With no credentials, no sign-in header is sent and the daemon is expected to answer
			// 401.
			using(var anonymous = new ClientCore(DaemonFixture.Url))
				Assert.Equal(401, Assert.Throws<ApiException>(() => anonymous.ServiceGetIdentity()).StatusCode);
			using(var wrong = new ClientCore(DaemonFixture.Url, "admin", "wrong"))
			{
				var e = Assert.Throws<ApiException>(() => wrong.ServiceGetIdentity());
				Assert.Equal(401, e.StatusCode);
				// The body of the refusal is kept in Response and compared as text.
				Assert.Equal("Invalid login or password", e.Response);
			}
		}

		[Fact]
		public async Task ConnectedUserIsTheSessionSignedIn()
		{
			using(var client = DaemonFixture.Client())
			{
				var user = await client.ServiceGetConnectedUserAsync();
				Assert.Equal("admin", user.Login);
				Assert.Contains(client.ServiceGetSessions(), s => s.SessionId == user.SessionId && s.Login == "admin");
			}
		}

		[Fact]
		public void CloseSessionEndsItAndAnUnknownSessionIsAnError()
		{
			// The second client opens a separate session, so closing it leaves the first client
			// signed in.
			using(var client = DaemonFixture.Client())
			using(var other = DaemonFixture.Client())
			{
				var otherId = other.ServiceGetConnectedUser().SessionId;
				client.ServicePostCloseSession("end of day", otherId);
				Assert.DoesNotContain(client.ServiceGetSessions(), s => s.SessionId == otherId);
				Assert.Equal(401, Assert.Throws<ApiException>(() => other.ServiceGetConnectedUser()).StatusCode);
				// The closed session is now unknown, so closing it again is expected to give 404;
				// the null reason is allowed.
				Assert.Equal(404, Assert.Throws<ApiException>(() => client.ServicePostCloseSession(null, otherId)).StatusCode);
			}
		}

		[Fact]
		public async Task IdentityAndCurrentEndpointDescribeTheServiceAndTheRequest()
		{
			using(var client = DaemonFixture.Client())
			{
				var identity = await client.ServiceGetIdentityAsync();
				Assert.Equal("CoreDaemon", identity.Name);
				Assert.Equal(Environment.MachineName, identity.MachineName);
				var xfer = new RestJsonXferInfo();
				// The XferInfo passed in apiArgs is filled with the status, content type and
				// length of this response.
				var endpoint = client.AppGetCurrentEndpointInfo(apiArgs: new RestJsonApiArgs() { XferInfo = xfer });
				Assert.Equal("GET", endpoint.Method);
				// The daemon echoes the request it received, so the URL must be the fixture base
				// followed by the route.
				Assert.Equal(DaemonFixture.Url + "App/CurrentEndpointInfo", endpoint.Url);
				Assert.Equal("solsaVex.ClientApi.Core", endpoint.UserAgent);
				Assert.Equal(200, xfer.StatusCode);
				Assert.StartsWith("application/json", xfer.ContentType);
				Assert.True(xfer.ContentLength > 0);
			}
		}

		[Fact]
		public void QueryArgumentsReachTheServerIntact()
		{
			using(var client = DaemonFixture.Client())
			{
				var endDate = new DateTime(2026, 12, 31, 23, 59, 0);
				client.ServicePostControlDebug(7, true, endDate);
				client.ServicePostControlDebug(8, false, null);
				var jobs = client.ServiceGetJobInfos().Select(j => j.Name).ToList();
				// The end date is expected to arrive intact in round-trip "o" format, and a null
				// date is expected to read as "until stopped".
				Assert.Contains("Debug 7 on until " + endDate.ToString("o"), jobs);
				Assert.Contains("Debug 8 off until stopped", jobs);
				client.ServicePostAppLogPropagate(s => { var b = System.Text.Encoding.UTF8.GetBytes("caisse ouverte à 8h & café\nautre ligne\n"); s.Write(b, 0, b.Length); });
				// The '&', spaces and accented letters must be encoded in the query string, or the
				// filter would arrive cut short and match nothing.
				var logs = client.ServiceGetAppLogs(filter: new LogFilter() { Contains = "ouverte à 8h & café" });
				Assert.Equal(new[] { "caisse ouverte à 8h & café" }, logs.Logs);
			}
		}
	}
}
