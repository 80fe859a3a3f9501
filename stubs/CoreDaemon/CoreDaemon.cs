// Stand-in for the daemon's Core web service, so that ClientCore can be run and tested here.
// A console program on HttpListener (loopback port), state in memory; each route answers from
// what was sent to it or from the state that earlier calls left. Arguments (name=value):
//   port=8088 user=admin password=secret   sign-in; without user, no call is checked
//   db=<Npgsql connection string>          database of Maintenance/Query and DbInfos
//   nf525=<folder>                         NF525 archives (<NUR>_<year>.zip) and logs (<NUR>.log)
//   guid=<guid>                            the key that SharedKeyProof accepts
//   queue=<n>                              replication operations 1..n waiting to be replayed
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Npgsql;
using ApiPolaris.Core.Models;
using ApiPolaris.Core.Service;
using RepDaemon.Replication.Api.Models;
using RepDaemon.WebService2.CoreAPI.Health;
using ralrifen_Systeme.Utilitaire;
using WebPush;

namespace CoreDaemon
{
	/// <summary>
	/// Answers HTTP requests on a loopback HttpListener, serving each accepted request on its own
	/// task, so Start must run before any call and Stop closes the listener, whose failing accept
	/// then ends the loop. Serve turns the method and trimmed path into a route key and checks the
	/// Bearer token against the in-memory sessions, except on POST Service/Login or when no user
	/// argument is given, where the session is null. Route then answers that key from the request
	/// and the shared state. All shared lists, the queue and the counters are read and changed
	/// under _Lock, and AddJob also posts a notification. An HttpError becomes its own status, and
	/// any other exception becomes 500, both as plain text.
	/// </summary>
	public class Daemon
	{
		class HttpError : Exception
		{
			public readonly int Status;
			public HttpError(int status, string message) : base(message) { Status = status; }
		}

		class LogEntry
		{
			public string SessionId;
			public string Text;
		}

		readonly Dictionary<string, string> _Args;
		readonly HttpListener _Listener = new HttpListener();
		readonly object _Lock = new object();
		readonly DateTime _StartTime = DateTime.Now;
		readonly Dictionary<string, SessionInfo> _Sessions = new Dictionary<string, SessionInfo>();
		readonly List<LogEntry> _Logs = new List<LogEntry>();
		readonly List<JobTaskInfo> _Jobs = new List<JobTaskInfo>();
		readonly List<Notification> _Notifications = new List<Notification>();
		readonly List<CronTaskDefinition> _CronTasks = new List<CronTaskDefinition>();
		readonly List<PushSubscription> _Subscriptions = new List<PushSubscription>();
		readonly SortedSet<ulong> _Queue = new SortedSet<ulong>();
		BackupInfo _CurrentBackup;
		int _NextSessionId, _NextBackupId, _Replayed;
		long _NextJobId, _NextNotificationId;

		public Daemon(Dictionary<string, string> args)
		{
			_Args = args;
			for(ulong op = 1; op <= ulong.Parse(Arg("queue") ?? "0"); op++)
				_Queue.Add(op);
		}

		public static void Main(string[] args)
		{
			var daemon = new Daemon(args.Select(a => a.Split(new[] { '=' }, 2)).ToDictionary(a => a[0], a => a.Length > 1 ? a[1] : ""));
			daemon.Start();
			Console.WriteLine("CoreDaemon listening on " + daemon._Listener.Prefixes.First());
			Thread.Sleep(Timeout.Infinite);
		}

		string Arg(string name)
		{
			string value;
			return _Args.TryGetValue(name, out value) ? value : null;
		}

		public void Start()
		{
			_Listener.Prefixes.Add("http://127.0.0.1:" + (Arg("port") ?? "8088") + "/");
			_Listener.Start();
			Task.Run(async () =>
			{
				while(_Listener.IsListening)
				{
					HttpListenerContext ctx;
					try { ctx = await _Listener.GetContextAsync(); }
					catch(Exception) { return; }
					var _ = Task.Run(() => Serve(ctx));
				}
			});
		}

		public void Stop()
		{
			_Listener.Close();
		}

		void Serve(HttpListenerContext ctx)
		{
			try
			{
				var route = ctx.Request.HttpMethod + " " + ctx.Request.Url.AbsolutePath.Trim('/');
				var session = route == "POST Service/Login" ? null : CheckAuth(ctx.Request);
				Route(ctx, route, session);
			}
			catch(HttpError e)
			{
				Reply(ctx, e.Status, e.Message, "text/plain");
			}
			catch(Exception e)
			{
				Reply(ctx, 500, e.Message, "text/plain");
			}
		}

		SessionInfo CheckAuth(HttpListenerRequest request)
		{
			if(Arg("user") == null)
				return null;
			var header = request.Headers["Authorization"] ?? "";
			lock(_Lock)
			{
				SessionInfo session;
				if(header.StartsWith("Bearer ") && _Sessions.TryGetValue(header.Substring(7), out session))
					return session;
			}
			throw new HttpError(401, "Authentication required");
		}

		void Route(HttpListenerContext ctx, string route, SessionInfo session)
		{
			var request = ctx.Request;
			switch(route)
			{
				case "POST Service/Login":
					Json(ctx, Login(Body<LoginRequest>(request)));
					break;
				case "GET Service/ConnectedUser":
					if(session == null)
						throw new HttpError(404, "No user is connected");
					lock(_Lock)
						Json(ctx, new ConnectedUserInfos() { Login = session.Login, SessionId = session.SessionId, Token = _Sessions.First(s => s.Value == session).Key });
					break;
				case "GET Service/Sessions":
					lock(_Lock)
						Json(ctx, _Sessions.Values.OrderBy(s => s.SessionId).ToList());
					break;
				case "POST Service/CloseSession":
					var sessionId = int.Parse(request.QueryString["sessionId"]);
					lock(_Lock)
					{
						var token = _Sessions.Where(s => s.Value.SessionId == sessionId).Select(s => s.Key).FirstOrDefault();
						if(token == null)
							throw new HttpError(404, "Unknown session " + sessionId);
						_Sessions.Remove(token);
					}
					Reply(ctx, 204, "", null);
					break;
				case "GET Service/Identity":
					Json(ctx, new ServiceIdentity() { Name = "CoreDaemon", Version = typeof(Daemon).Assembly.GetName().Version.ToString(), MachineName = Environment.MachineName, StartTime = _StartTime });
					break;
				case "GET App/CurrentEndpointInfo":
					Json(ctx, new CurrentEndpointInfo() { Method = request.HttpMethod, Url = request.Url.ToString(), RemoteAddress = request.RemoteEndPoint.Address.ToString(), UserAgent = request.UserAgent });
					break;
				case "POST Service/AppLogPropagate":
					var lines = ReadText(request).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
					lock(_Lock)
					{
						_Logs.AddRange(lines.Select(l => new LogEntry() { SessionId = session == null ? null : session.SessionId.ToString(), Text = l }));
						Reply(ctx, 200, _Logs.Count.ToString(), "text/plain");
					}
					break;
				case "GET Service/AppLogRetrievePosition":
					lock(_Lock)
						Reply(ctx, 200, _Logs.Count.ToString(), "text/plain");
					break;
				case "GET Service/AppLogs":
					var page = int.Parse(request.QueryString["page"] ?? "1");
					var pageSize = int.Parse(request.QueryString["pageSize"] ?? "1000");
					var found = FilterLogs(Query<LogFilter>(request, "filter"), null);
					Json(ctx, new PagedLogsResults() { Page = page, PageSize = pageSize, TotalCount = found.Count, Logs = found.Skip((page - 1) * pageSize).Take(pageSize).ToList() });
					break;
				case "GET Service/DownloadAppLogs":
					SendLines(ctx, FilterLogs(Query<LogFilter>(request, "filter"), request.QueryString["sessionId"]), request.QueryString["gz"] != "false");
					break;
				case "POST Service/BddBackup":
					var options = Body<BackupOptions>(request);
					lock(_Lock)
					{
						_CurrentBackup = new BackupInfo() { Id = ++_NextBackupId, FileName = options.FileName, Started = DateTime.Now };
						Json(ctx, _CurrentBackup);
					}
					break;
				case "GET Service/BddCurrentBackup":
					lock(_Lock)
					{
						if(_CurrentBackup == null)
							throw new HttpError(404, "No backup was started");
						Json(ctx, _CurrentBackup);
					}
					break;
				case "POST Service/BddMaintenance":
					var maintenance = Body<BddMaintenanceOptions>(request);
					AddJob(string.Format("BddMaintenance vacuum={0} reindex={1}", maintenance.Vacuum, maintenance.Reindex));
					Reply(ctx, 204, "", null);
					break;
				case "GET Service/DbInfos":
					using(var connection = OpenDb())
					using(var command = new NpgsqlCommand("select current_database(), version()", connection))
					using(var reader = command.ExecuteReader())
					{
						reader.Read();
						Json(ctx, new DbInfo() { Name = reader.GetString(0), Version = reader.GetString(1) });
					}
					break;
				case "POST Maintenance/ReinitDb":
					lock(_Lock)
					{
						_Logs.Clear(); _Jobs.Clear(); _Notifications.Clear(); _Subscriptions.Clear();
						_CurrentBackup = null;
					}
					Reply(ctx, 204, "", null);
					break;
				case "GET Maintenance/Query":
					Json(ctx, RunQuery(request.QueryString["sqlQuery"], int.Parse(request.QueryString["page"] ?? "1"), int.Parse(request.QueryString["nbPerPage"] ?? "100")));
					break;
				case "POST Maintenance/Query":
					var jobOptions = Query<MaintenanceJobOptions>(request, "jobOptions");
					var script = ReadText(request);
					AddJob(string.Format("Query {0}: {1} characters", jobOptions == null ? null : jobOptions.Name, script.Length));
					Reply(ctx, 204, "", null);
					break;
				case "POST Maintenance/PhotoRepair":
					AddJob(string.Format("PhotoRepair {0}: {1}", request.QueryString["size"], ReadText(request)));
					Reply(ctx, 204, "", null);
					break;
				case "GET Service/Benchmark":
					Json(ctx, Benchmark(int.Parse(request.QueryString["nbUsers"]), int.Parse(request.QueryString["testDuration"])));
					break;
				case "POST Service/ControlDebug":
					AddJob(string.Format("Debug {0} {1} until {2}", ReadText(request), request.QueryString["modeDebug"] == "true" ? "on" : "off", request.QueryString["endDate"] ?? "stopped"));
					Reply(ctx, 204, "", null);
					break;
				case "GET Service/JobInfos":
					lock(_Lock)
						Json(ctx, _Jobs.ToList());
					break;
				case "POST Service/RunCronTask":
					var noTask = Body<long>(request);
					CronTaskDefinition task;
					lock(_Lock)
						task = noTask >= 1 && noTask <= _CronTasks.Count ? _CronTasks[(int)noTask - 1] : null;
					if(task == null)
						throw new HttpError(404, "Unknown cron task " + noTask);
					AddJob("Cron " + noTask + " " + task.Name);
					Reply(ctx, 204, "", null);
					break;
				case "POST Service/RunNewCronTask":
					var definition = Body<CronTaskDefinition>(request);
					int number;
					lock(_Lock)
					{
						_CronTasks.Add(definition);
						number = _CronTasks.Count;
					}
					AddJob("Cron " + number + " " + definition.Name);
					Reply(ctx, 204, "", null);
					break;
				case "GET Service/ListNF525Archives":
					Json(ctx, Archives(-1, null));
					break;
				case "GET Service/DownloadNF525Archives":
					var years = (request.QueryString.GetValues("Years") ?? new string[0]).Select(int.Parse).ToList();
					ctx.Response.ContentType = "application/zip";
					using(var zip = new ZipArchive(ctx.Response.OutputStream, ZipArchiveMode.Create))
						foreach(var archive in Archives(int.Parse(request.QueryString["NUR"] ?? "-1"), years))
							zip.CreateEntryFromFile(Path.Combine(Arg("nf525"), archive.FileName), archive.FileName);
					ctx.Response.Close();
					break;
				case "GET Service/DownloadNF525Logs":
					var nf525Filter = Query<NF525LogFilter>(request, "filter") ?? new NF525LogFilter();
					var logs = Directory.GetFiles(Arg("nf525"), "*.log").OrderBy(f => f)
						.Where(f => nf525Filter.NUR == null || Path.GetFileNameWithoutExtension(f) == nf525Filter.NUR.ToString())
						.SelectMany(File.ReadAllLines)
						.Where(l => nf525Filter.Contains == null || l.Contains(nf525Filter.Contains)).ToList();
					SendLines(ctx, logs, request.QueryString["gz"] != "false");
					break;
				case "GET Service/RedirectToSSL":
					var address = "https://" + request.Url.Host + "/";
					if(request.QueryString["onlyGetAddress"] != "true")
						ctx.Response.RedirectLocation = address;
					Reply(ctx, request.QueryString["onlyGetAddress"] == "true" ? 200 : 302, address, "text/plain");
					break;
				case "POST Service/ReplayAll":
					lock(_Lock)
					{
						var replayed = _Queue.Count;
						_Replayed += replayed;
						_Queue.Clear();
						Json(ctx, replayed > 0);
					}
					break;
				case "POST Service/ReplayOperation":
					var operationId = Body<ulong>(request);
					lock(_Lock)
					{
						var replayed = _Queue.Remove(operationId);
						if(replayed)
							_Replayed++;
						Json(ctx, replayed);
					}
					break;
				case "GET Service/ReplicationStats":
					lock(_Lock)
						Json(ctx, new RepInfos() { Pending = _Queue.Count, Replayed = _Replayed });
					break;
				case "GET App/Notifications":
					lock(_Lock)
						Json(ctx, _Notifications.ToList());
					break;
				case "POST App/PushSubscription":
					var subscription = Body<PushSubscription>(request);
					lock(_Lock)
						_Subscriptions.Add(subscription);
					Notify("Push subscription " + subscription.Endpoint);
					Reply(ctx, 204, "", null);
					break;
				case "GET App/SharedKeyProof":
					if(Arg("guid") == null || !string.Equals(request.QueryString["guid"], Arg("guid"), StringComparison.OrdinalIgnoreCase))
						throw new HttpError(403, "Shared key refused");
					Reply(ctx, 204, "", null);
					break;
				default:
					throw new HttpError(404, "No route " + route);
			}
		}

		ConnectedUserInfos Login(LoginRequest login)
		{
			if(Arg("user") != null && (login.Login != Arg("user") || login.Password != Arg("password")))
				throw new HttpError(401, "Invalid login or password");
			var token = Guid.NewGuid().ToString("N");
			lock(_Lock)
			{
				var session = new SessionInfo() { SessionId = ++_NextSessionId, Login = login.Login, Opened = DateTime.Now };
				_Sessions.Add(token, session);
				return new ConnectedUserInfos() { Login = session.Login, SessionId = session.SessionId, Token = token };
			}
		}

		List<string> FilterLogs(LogFilter filter, string sessionId)
		{
			lock(_Lock)
				return _Logs.Where(l => (filter == null || filter.Contains == null || l.Text.Contains(filter.Contains)) && (sessionId == null || l.SessionId == sessionId))
					.Select(l => l.Text).ToList();
		}

		List<ArchiveNF525> Archives(int nur, List<int> years)
		{
			return Directory.GetFiles(Arg("nf525"), "*_*.zip").OrderBy(f => f)
				.Select(f => new { File = new FileInfo(f), Parts = Path.GetFileNameWithoutExtension(f).Split('_') })
				.Select(a => new ArchiveNF525() { FileName = a.File.Name, NUR = int.Parse(a.Parts[0]), Year = int.Parse(a.Parts[1]), Size = a.File.Length })
				.Where(a => (nur == -1 || a.NUR == nur) && (years == null || years.Count == 0 || years.Contains(a.Year))).ToList();
		}

		NpgsqlConnection OpenDb()
		{
			if(Arg("db") == null)
				throw new HttpError(503, "No database given to the daemon");
			var connection = new NpgsqlConnection(Arg("db"));
			connection.Open();
			return connection;
		}

		MaintenanceQueryResults RunQuery(string sql, int page, int nbPerPage)
		{
			var result = new MaintenanceQueryResults() { Page = page, NbPerPage = nbPerPage, Columns = new List<string>(), Rows = new List<List<object>>() };
			using(var connection = OpenDb())
			using(var command = new NpgsqlCommand(sql, connection))
			using(var reader = command.ExecuteReader())
			{
				for(int i = 0; i < reader.FieldCount; i++)
					result.Columns.Add(reader.GetName(i));
				while(reader.Read())
				{
					if(result.TotalRows++ / nbPerPage != page - 1)
						continue;
					var row = new object[reader.FieldCount];
					reader.GetValues(row);
					result.Rows.Add(row.Select(v => v is DBNull ? null : v).ToList());
				}
			}
			return result;
		}

		BenchmarkResult Benchmark(int nbUsers, int testDuration)
		{
			long requests = 0;
			var watch = Stopwatch.StartNew();
			var workers = Enumerable.Range(0, nbUsers).Select(u => Task.Run(() =>
			{
				while(watch.Elapsed.TotalSeconds < testDuration)
				{
					lock(_Lock)
						JsonConvert.SerializeObject(_Sessions.Values);
					Interlocked.Increment(ref requests);
				}
			})).ToArray();
			Task.WaitAll(workers);
			return new BenchmarkResult() { NbUsers = nbUsers, TestDuration = testDuration, NbRequests = requests };
		}

		void AddJob(string name)
		{
			lock(_Lock)
				_Jobs.Add(new JobTaskInfo() { Id = ++_NextJobId, Name = name, Started = DateTime.Now });
			Notify(name);
		}

		void Notify(string message)
		{
			lock(_Lock)
				_Notifications.Add(new Notification() { Id = ++_NextNotificationId, Message = message, Date = DateTime.Now });
		}

		static string ReadText(HttpListenerRequest request)
		{
			using(var reader = new StreamReader(request.InputStream, Encoding.UTF8))
				return reader.ReadToEnd();
		}

		static T Body<T>(HttpListenerRequest request)
		{
			return JsonConvert.DeserializeObject<T>(ReadText(request));
		}

		static T Query<T>(HttpListenerRequest request, string name)
		{
			var value = request.QueryString[name];
			return value == null ? default(T) : JsonConvert.DeserializeObject<T>(value);
		}

		static void SendLines(HttpListenerContext ctx, List<string> lines, bool gz)
		{
			var bytes = Encoding.UTF8.GetBytes(string.Concat(lines.Select(l => l + "\n")));
			if(gz)
			{
				var packed = new MemoryStream();
				using(var zip = new GZipStream(packed, CompressionMode.Compress))
					zip.Write(bytes, 0, bytes.Length);
				bytes = packed.ToArray();
			}
			Reply(ctx, 200, bytes, gz ? "application/gzip" : "text/plain");
		}

		static void Json(HttpListenerContext ctx, object value)
		{
			Reply(ctx, 200, JsonConvert.SerializeObject(value), "application/json");
		}

		static void Reply(HttpListenerContext ctx, int status, string text, string contentType)
		{
			Reply(ctx, status, Encoding.UTF8.GetBytes(text), contentType);
		}

		static void Reply(HttpListenerContext ctx, int status, byte[] bytes, string contentType)
		{
			ctx.Response.StatusCode = status;
			if(contentType != null)
				ctx.Response.ContentType = contentType;
			ctx.Response.ContentLength64 = bytes.Length;
			ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
			ctx.Response.Close();
		}
	}
}
