/*
 * Plain data shapes exchanged with the service as JSON. Json.NET writes and fills them through
 * their public get/set properties, matched by name. LoginRequest is the body that ClientCore posts
 * to sign in, and ConnectedUserInfos is the reply whose Token it keeps.
 */
using System;
using System.Collections.Generic;

namespace ApiPolaris.Core.Models
{
	/// <summary>
	/// Serialised as the JSON login body; a null Password is written as a JSON null.
	/// </summary>
	public class LoginRequest
	{
		public string Login { get; set; }
		public string Password { get; set; }
	}

	public class ConnectedUserInfos
	{
		public string Login { get; set; }
		public int SessionId { get; set; }
		/// <summary>
		/// Becomes "Bearer " + Token, which ClientCore sends in the Authorization header on later
		/// calls.
		/// </summary>
		public string Token { get; set; }
	}

	public class SessionInfo
	{
		public int SessionId { get; set; }
		public string Login { get; set; }
		public DateTime Opened { get; set; }
	}

	public class CurrentEndpointInfo
	{
		public string Method { get; set; }
		public string Url { get; set; }
		public string RemoteAddress { get; set; }
		public string UserAgent { get; set; }
	}

	public class LogFilter
	{
		public string Contains { get; set; }
	}

	public class PagedLogsResults
	{
		public int Page { get; set; }
		public int PageSize { get; set; }
		public int TotalCount { get; set; }
		public List<string> Logs { get; set; }
	}

	public class BackupOptions
	{
		public string FileName { get; set; }
	}

	public class BackupInfo
	{
		public int Id { get; set; }
		public string FileName { get; set; }
		public DateTime Started { get; set; }
	}

	public class BddMaintenanceOptions
	{
		public bool Vacuum { get; set; }
		public bool Reindex { get; set; }
	}

	public class DbInfo
	{
		public string Name { get; set; }
		public string Version { get; set; }
	}

	public class MaintenanceQueryResults
	{
		public int Page { get; set; }
		public int NbPerPage { get; set; }
		public int TotalRows { get; set; }
		public List<string> Columns { get; set; }
		/// <summary>
		/// Each inner list is one row, in Columns order. Cells typed as object receive Json.NET's
		/// primitive types, such as long for whole numbers and double for fractional ones.
		/// </summary>
		public List<List<object>> Rows { get; set; }
	}

	public class MaintenanceJobOptions
	{
		public string Name { get; set; }
	}

	public class JobTaskInfo
	{
		public long Id { get; set; }
		public string Name { get; set; }
		public DateTime Started { get; set; }
	}

	public class ArchiveNF525
	{
		public string FileName { get; set; }
		public int NUR { get; set; }
		public int Year { get; set; }
		public long Size { get; set; }
	}

	public class NF525LogFilter
	{
		/// <summary>
		/// Nullable, so a filter can be given without any NUR.
		/// </summary>
		public int? NUR { get; set; }
		public string Contains { get; set; }
	}

	public class Notification
	{
		public long Id { get; set; }
		public string Message { get; set; }
		public DateTime Date { get; set; }
	}

	/// <summary>
	/// Passed as a query argument, an enum goes by its member name, so this is sent as "Thumbnail"
	/// rather than 0.
	/// </summary>
	public enum PhotoSize
	{
		Thumbnail,
	}
}

namespace ApiPolaris.Core.Service
{
	public class BenchmarkResult
	{
		public int NbUsers { get; set; }
		public int TestDuration { get; set; }
		public long NbRequests { get; set; }
	}
}

namespace RepDaemon.WebService2.CoreAPI.Health
{
	public class ServiceIdentity
	{
		public string Name { get; set; }
		public string Version { get; set; }
		public string MachineName { get; set; }
		public DateTime StartTime { get; set; }
	}
}

namespace RepDaemon.Replication.Api.Models
{
	public class RepInfos
	{
		public int Pending { get; set; }
		public int Replayed { get; set; }
	}
}

namespace ralrifen_Systeme.Utilitaire
{
	public class CronTaskDefinition
	{
		public string Name { get; set; }
		public string Cron { get; set; }
	}
}
