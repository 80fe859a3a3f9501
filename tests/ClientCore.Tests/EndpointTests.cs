using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using ApiPolaris.Core.Models;
using ApiPolaris.RestApi;
using ralrifen_Systeme.Utilitaire;
using solsaVex.ClientApi.Core;
using TemplateObjet.API;
using WebPush;
using Xunit;

namespace ClientCoreTests
{
	public class EndpointTests
	{
		static void Write(Stream stream, string text)
		{
			var bytes = Encoding.UTF8.GetBytes(text);
			stream.Write(bytes, 0, bytes.Length);
		}

		static string Read(Stream stream, bool gz)
		{
			// Disposing the reader also disposes the stream it reads, and the optional GZipStream
			// decompresses a packed download.
			using(var reader = new StreamReader(gz ? new GZipStream(stream, CompressionMode.Decompress) : stream))
				return reader.ReadToEnd();
		}

		[Fact]
		public async Task AppLogsArePropagatedCountedPagedAndDownloaded()
		{
			using(var client = new ClientCore(DaemonFixture.Start()))
			{
				// On a fresh daemon the call is expected to return the running line count: two
				// lines here, then three after "B\n".
				Assert.Equal("2", client.ServicePostAppLogPropagate(s => Write(s, "start A\nstop A\n")));
				Assert.Equal("3", await client.ServicePostAppLogPropagateAsync(s => s.WriteAsync(new byte[] { (byte)'B', (byte)'\n' }, 0, 2)));
				Assert.Equal("3", client.ServiceGetAppLogRetrievePosition());
				// Two of the three lines contain "A", so TotalCount is 2; with arguments 2 and 1
				// the page is expected to hold only the second match.
				var page = client.ServiceGetAppLogs(2, 1, new LogFilter() { Contains = "A" });
				Assert.Equal(2, page.TotalCount);
				Assert.Equal(new[] { "stop A" }, page.Logs);
				string plain = null, packed = null;
				client.ServiceGetDownloadAppLogs(s => plain = Read(s, false), false, new LogFilter() { Contains = "start" });
				// The callback yields before reading, so the stream must stay readable across an
				// await; called with no filter, the download comes back gzip-packed with all three
				// lines.
				await client.ServiceGetDownloadAppLogsAsync(async s => { await Task.Yield(); packed = Read(s, true); });
				Assert.Equal("start A\n", plain);
				Assert.Equal("start A\nstop A\nB\n", packed);
			}
		}

		[Fact]
		public void DownloadedAppLogsFollowTheSessionThatPostedThem()
		{
			using(var client = DaemonFixture.Client())
			{
				var sessionId = client.ServiceGetConnectedUser().SessionId.ToString();
				client.ServicePostAppLogPropagate(s => Write(s, "posted by " + sessionId + "\n"));
				string mine = null, none = null;
				// The shared daemon holds other tests' lines, so filtering by this session
				// isolates the one line posted here, and the unknown id "-1" yields an empty file.
				client.ServiceGetDownloadAppLogs(s => mine = Read(s, true), sessionId: sessionId);
				client.ServiceGetDownloadAppLogs(s => none = Read(s, true), sessionId: "-1");
				Assert.Equal("posted by " + sessionId + "\n", mine);
				Assert.Equal("", none);
			}
		}

		[Fact]
		public async Task BackupMaintenanceDbInfosAndReinit()
		{
			using(var client = new ClientCore(DaemonFixture.Start("db=" + DaemonFixture.Db)))
			{
				Assert.Equal(404, Assert.Throws<ApiException>(() => client.ServiceGetBddCurrentBackup()).StatusCode);
				var backup = client.ServicePostBddBackup(new BackupOptions() { FileName = "backend.dump" });
				var current = await client.ServiceGetBddCurrentBackupAsync();
				Assert.Equal(backup.Id, current.Id);
				Assert.Equal("backend.dump", current.FileName);
				client.ServicePostBddMaintenance(new BddMaintenanceOptions() { Vacuum = true });
				Assert.Contains(client.ServiceGetJobInfos(), j => j.Name == "BddMaintenance vacuum=True reindex=False");
				Assert.Equal("backend", client.ServiceGetDbInfos().Name);
				// Reinit is expected to clear both the job list and the current backup, which is
				// why this test runs on a private daemon.
				client.MaintenancePostReinitDb("");
				Assert.Empty(client.ServiceGetJobInfos());
				Assert.Equal(404, Assert.Throws<ApiException>(() => client.ServiceGetBddCurrentBackup()).StatusCode);
			}
		}

		[Fact]
		public async Task MaintenanceQueryPagesTheRowsAndScriptsBecomeJobs()
		{
			using(var client = DaemonFixture.Client())
			{
				// generate_series gives 5 rows; with 2 and 2 the test expects the page holding n =
				// 3 and 4.
				var result = client.MaintenanceGetQuery("select n, 'caisse n° ' || n as libelle from generate_series(1, 5) n", 2, 2);
				Assert.Equal(new[] { "n", "libelle" }, result.Columns);
				Assert.Equal(5, result.TotalRows);
				// 3L is needed because the number comes back as a long, and a boxed int 3 would
				// not equal it.
				Assert.Equal(new object[] { 3L, "caisse n° 3" }, result.Rows[0].ToArray());
				Assert.Equal(2, result.Rows.Count);
				Assert.Equal(500, Assert.Throws<ApiException>(() => client.MaintenanceGetQuery("select * from no_such_table")).StatusCode);
				client.MaintenancePostQuery(s => Write(s, "vacuum;"), new MaintenanceJobOptions() { Name = "nightly" });
				await client.MaintenancePostQueryAsync(s => s.WriteAsync(new byte[] { (byte)';' }, 0, 1), new MaintenanceJobOptions() { Name = "async" });
				client.MaintenancePostPhotoRepair("article 42");
				var jobs = client.ServiceGetJobInfos().Select(j => j.Name).ToList();
				// The expected job names count the characters of each script: "vacuum;" has 7 and
				// ";" has 1.
				Assert.Contains("Query nightly: 7 characters", jobs);
				Assert.Contains("Query async: 1 characters", jobs);
				Assert.Contains("PhotoRepair Thumbnail: article 42", jobs);
				Assert.Contains(client.AppGetNotifications(), n => n.Message == "PhotoRepair Thumbnail: article 42");
			}
		}

		[Fact]
		public void BenchmarkRunsItsWorkersAndAShortTimeoutEndsInWebException()
		{
			using(var client = DaemonFixture.Client())
			{
				var result = client.ServiceGetBenchmark(2, 1);
				Assert.Equal(2, result.NbUsers);
				Assert.True(result.NbRequests > 0);
				// A run with 3 is expected to outlast the client Timeout of 300, which surfaces as
				// a WebException rather than an ApiException.
				Assert.Throws<WebException>(() => client.ServiceGetBenchmark(1, 3, apiArgs: new RestJsonApiArgs() { Timeout = 300 }));
			}
		}

		[Fact]
		public void CronTasksRunByNumberOnceDefined()
		{
			using(var client = new ClientCore(DaemonFixture.Start()))
			{
				// Task 1 does not exist until it is defined, so running it first is expected to
				// give 404.
				Assert.Equal(404, Assert.Throws<ApiException>(() => client.ServicePostRunCronTask(1)).StatusCode);
				client.ServicePostRunNewCronTask(new CronTaskDefinition() { Name = "purge", Cron = "0 3 * * *" });
				client.ServicePostRunCronTask(1);
				// Defining the task runs it once, and running it by number adds a second job with
				// the same name.
				Assert.Equal(new[] { "Cron 1 purge", "Cron 1 purge" }, client.ServiceGetJobInfos().Select(j => j.Name));
			}
		}

		[Fact]
		public void Nf525ArchivesAreListedAndDownloadedByNurAndYear()
		{
			using(var client = DaemonFixture.Client())
			{
				Assert.Equal(new[] { "7_2024.zip", "7_2025.zip", "9_2025.zip" }, client.ServiceGetListNF525Archives().Select(a => a.FileName));
				var entries = new List<string>();
				// Only number 7 and year 2025 are asked for, so the zip is expected to hold just
				// the 7_2025 file with its text.
				client.ServiceGetDownloadNF525Archives(s =>
				{
					using(var zip = new ZipArchive(s, ZipArchiveMode.Read))
						entries.AddRange(zip.Entries.Select(e => e.Name + ":" + new StreamReader(e.Open()).ReadToEnd()));
				}, 7, new List<int>() { 2025 });
				Assert.Equal(new[] { "7_2025.zip:archive 7_2025" }, entries);
				string logs = null;
				// Filtering on NUR 7 and "signed" leaves out 7's closing line and every line of
				// 9.log.
				client.ServiceGetDownloadNF525Logs(s => logs = Read(s, true), true, new NF525LogFilter() { NUR = 7, Contains = "signed" });
				Assert.Equal("7 ticket 1 signed\n", logs);
			}
		}

		[Fact]
		public void RedirectToSslAndReplication()
		{
			using(var client = new ClientCore(DaemonFixture.Start("queue=3")))
			{
				Assert.Equal("https://127.0.0.1/", client.ServiceGetRedirectToSSL(true));
				Assert.Equal("https://127.0.0.1/", client.ServiceGetRedirectToSSL(false));
				// The queue of 3 starts pending; replaying operation 2 succeeds once and is
				// refused the second time.
				Assert.True(client.ServicePostReplayOperation(2));
				Assert.False(client.ServicePostReplayOperation(2));
				var stats = client.ServiceGetReplicationStats();
				Assert.Equal(2, stats.Pending);
				Assert.Equal(1, stats.Replayed);
				// ReplayAll takes the 2 still pending, bringing Replayed to 3, and a second call
				// finds nothing left to replay.
				Assert.True(client.ServicePostReplayAll(""));
				Assert.False(client.ServicePostReplayAll(""));
				Assert.Equal(3, client.ServiceGetReplicationStats().Replayed);
			}
		}

		[Fact]
		public async Task PushSubscriptionIsStoredAndSharedKeyProofChecksTheGuid()
		{
			using(var client = DaemonFixture.Client())
			{
				await client.AppPostPushSubscriptionAsync(new PushSubscription() { Endpoint = "https://push.example/abc", P256DH = "key", Auth = "auth" });
				Assert.Contains(await client.AppGetNotificationsAsync(), n => n.Message == "Push subscription https://push.example/abc");
				client.AppGetSharedKeyProof(DaemonFixture.Guid);
				// Only the guid the daemon was started with is accepted, and any other is expected
				// to give 403.
				Assert.Equal(403, Assert.Throws<ApiException>(() => client.AppGetSharedKeyProof(Guid.NewGuid().ToString())).StatusCode);
			}
		}
	}
}
