/*
 * Gives typed methods for a remote JSON HTTP service's maintenance, application-log and
 * database-backup endpoints, all built on one HttpWebRequest pattern. A method turns a relative
 * path and optional query arguments into a URL with GetCompleteURL, runs the authentication step
 * when _AuthRequestInfo is set, then configures the request from the instance fields
 * _DefaultTimeout, _UserAgent, _CustomCertValidation and _AuthInfo, with per-call overrides taken
 * from RestJsonApiArgs. POST methods write their body before asking for the response. A response
 * goes to FillTransferInfo when the caller wants transfer details and then to a handler that
 * yields the result, while a WebException's response goes to the error handler before the
 * exception is rethrown. Synchronous and Async forms differ in calling the blocking or the awaited
 * version of each helper.
 */
using System;
using System.Threading.Tasks;
using System.Threading;

using System.Net;
using System.Net.Security;
using System.IO.Compression;
using Newtonsoft.Json;
using System.Web;

using RepClient.Api;
using TemplateObjet.API;

using ApiPolaris.Core.Models;

namespace solsaVex.ClientApi.Core
{
	public partial class ClientCore:IApiClient
	{
		/// <summary>
		/// Sends sqlQuery as a query-string argument to Maintenance/Query with GET and turns the
		/// JSON reply into MaintenanceQueryResults. page and nbPerPage are passed through without
		/// any range check, so 0 or negative values reach the URL as given.
		/// </summary>
		public async Task<MaintenanceQueryResults> MaintenanceGetQueryAsync(
			string sqlQuery,
			int page = 1,
			int nbPerPage = 100,
			CancellationToken ct = default(CancellationToken),
			RestJsonApiArgs apiArgs = null
		)
		{
			// Names are passed as written, so they must match the endpoint's parameter names
			// exactly; the values are boxed into QueryArg.Value and converted to text by
			// GetCompleteURL.
			var queryArgs = new QueryArg[] {
				new QueryArg() { Name="sqlQuery", Value=sqlQuery },
				new QueryArg() { Name="page", Value=page },
				new QueryArg() { Name="nbPerPage", Value=nbPerPage },
			};
			var uri = GetCompleteURL("Maintenance/Query", queryArgs);
			// Authentication runs before the request is built and before _AuthInfo is read further
			// down, so credentials it stores there can be in this request's header. When
			// _AuthRequestInfo is null the step is skipped and whatever _AuthInfo already holds is
			// used.
			if(_AuthRequestInfo!=null)
				await AuthenticateAsync(ct).ConfigureAwait(false);
			// CreateHttp builds a fresh request on each call, so the settings below belong to this
			// request only.
			var request = WebRequest.CreateHttp(uri);
			request.Method = "GET";
			request.KeepAlive = true;
			// Timeout bounds the wait for the response and ReadWriteTimeout bounds each stream
			// read or write, both in milliseconds; the second copies the first so one default
			// covers both phases.
			request.Timeout = _DefaultTimeout;
			request.ReadWriteTimeout = request.Timeout;
			// A ContinueTimeout of 0 means no wait for a 100-Continue reply before a body is sent.
			request.ContinueTimeout = 0;
			request.UserAgent = _UserAgent;
			request.Accept = "application/json";
			// Redirects are not followed, so a 3xx reply is handed to the response handlers rather
			// than leading to a request elsewhere.
			request.AllowAutoRedirect = false;
			// Only when _CustomCertValidation is set does the instance's
			// CustomCertificateValidation method decide on the server certificate; otherwise the
			// framework's default validation applies.
			if(_CustomCertValidation)
				request.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(CustomCertificateValidation);
			// Each override applies only when the caller gave a value. Example: a default of
			// 100000 with apiArgs.Timeout of 5000 leaves both timeouts at 5000; a null apiArgs, or
			// a null Timeout, keeps both at the default.
			if(apiArgs!=null)
			{
				if(apiArgs.Timeout.HasValue)
				{
					request.Timeout = apiArgs.Timeout.Value;
					request.ReadWriteTimeout = apiArgs.Timeout.Value;
				}
				if(apiArgs.AllowReadStreamBuffering.HasValue)
					request.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
				if(apiArgs.AllowWriteStreamBuffering.HasValue)
					request.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
			}
			// Reading _AuthInfo once into a local keeps the null checks and the header name and
			// value on one object even if the field is replaced meanwhile. No header is added when
			// the object or its Value is null.
			var auth = _AuthInfo;
			if(auth!=null && auth.Value!=null)
				request.Headers.Add(auth.Header, auth.Value);
			try
			{
				// For HTTP error statuses the framework throws WebException instead of returning,
				// so those replies reach the catch below, not the handler in the using block.
				var webresp = await request.GetResponseAsync().ConfigureAwait(false);

				// The response is disposed when the block ends, so the body must be fully read by
				// the handler inside it; the cast yields null if the response is not an
				// HttpWebResponse.
				using(var response = webresp as HttpWebResponse)
				{
					// Transfer details are filled only when the caller supplied an XferInfo object
					// to receive them, and before the body is handled.
					if(apiArgs!=null && apiArgs.XferInfo!=null)
						FillTransferInfo(apiArgs.XferInfo, response);
					// The typed result is produced while the response is still open; returning
					// from inside the using disposes the response only after the awaited handler
					// completes.
					return await HandleHttpResponseAsync<MaintenanceQueryResults>(response, apiArgs).ConfigureAwait(false);
				}
			}
			catch(WebException ex)
			{
				// ex.Response is null when no HTTP reply arrived, such as on a timeout or a
				// connection failure, and that null is passed on as is. If the handler returns
				// normally, the bare throw rethrows the original WebException with its stack
				// trace.
				await HandleHttpErrorsAsync(ex.Response as HttpWebResponse).ConfigureAwait(false);
				throw;
			}
		}

		/// <summary>
		/// Blocking POST to Maintenance/ReinitDb with body as the request content; nothing is
		/// returned, so the outcome shows only through exceptions.
		/// </summary>
		public void MaintenancePostReinitDb(
			string body,
			CancellationToken ct = default(CancellationToken),
			RestJsonApiArgs apiArgs = null
		)
		{
			// A null argument list means the URL carries no query string arguments from this
			// method.
			var uri = GetCompleteURL("Maintenance/ReinitDb", null);
			if(_AuthRequestInfo!=null)
				Authenticate(ct);
			var request = WebRequest.CreateHttp(uri);
			request.Method = "POST";
			request.KeepAlive = true;
			request.Timeout = _DefaultTimeout;
			request.ReadWriteTimeout = request.Timeout;
			request.ContinueTimeout = 0;
			request.UserAgent = _UserAgent;
			request.Accept = "application/json";
			request.AllowAutoRedirect = false;
			if(_CustomCertValidation)
				request.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(CustomCertificateValidation);
			if(apiArgs!=null)
			{
				if(apiArgs.Timeout.HasValue)
				{
					request.Timeout = apiArgs.Timeout.Value;
					request.ReadWriteTimeout = apiArgs.Timeout.Value;
				}
				if(apiArgs.AllowReadStreamBuffering.HasValue)
					request.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
				if(apiArgs.AllowWriteStreamBuffering.HasValue)
					request.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
			}
			var auth = _AuthInfo;
			if(auth!=null && auth.Value!=null)
				request.Headers.Add(auth.Header, auth.Value);
			// Expect100Continue is set on the ServicePoint, which is shared by requests to the
			// same host, and makes the body go out at once; it has to be set before the body is
			// written below.
			request.ServicePoint.Expect100Continue = false;
			// The body is written before GetResponse and outside the try, so an exception while
			// writing is not routed through HandleHttpErrors.
			SendRequestBody(request, body);
			try
			{
				// Blocks the calling thread until the reply headers arrive or request.Timeout
				// expires.
				var resp = request.GetResponse();

				using(var response = resp as HttpWebResponse)
				{
					if(apiArgs!=null && apiArgs.XferInfo!=null)
						FillTransferInfo(apiArgs.XferInfo, response);
					// With no payload to return, the successful response still goes through
					// HandleHttpErrors, the same handler used for failures.
					HandleHttpErrors(response);
				}
			}
			catch(WebException ex)
			{
				HandleHttpErrors(ex.Response as HttpWebResponse);
				throw;
			}
		}

		/// <summary>
		/// Awaitable form of MaintenancePostReinitDb; ConfigureAwait(false) on each await lets
		/// continuations run without returning to the caller's synchronization context.
		/// </summary>
		public async Task MaintenancePostReinitDbAsync(
			string body,
			CancellationToken ct = default(CancellationToken),
			RestJsonApiArgs apiArgs = null
		)
		{
			var uri = GetCompleteURL("Maintenance/ReinitDb", null);
			if(_AuthRequestInfo!=null)
				await AuthenticateAsync(ct).ConfigureAwait(false);
			var request = WebRequest.CreateHttp(uri);
			request.Method = "POST";
			request.KeepAlive = true;
			request.Timeout = _DefaultTimeout;
			request.ReadWriteTimeout = request.Timeout;
			request.ContinueTimeout = 0;
			request.UserAgent = _UserAgent;
			request.Accept = "application/json";
			request.AllowAutoRedirect = false;
			if(_CustomCertValidation)
				request.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(CustomCertificateValidation);
			if(apiArgs!=null)
			{
				if(apiArgs.Timeout.HasValue)
				{
					request.Timeout = apiArgs.Timeout.Value;
					request.ReadWriteTimeout = apiArgs.Timeout.Value;
				}
				if(apiArgs.AllowReadStreamBuffering.HasValue)
					request.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
				if(apiArgs.AllowWriteStreamBuffering.HasValue)
					request.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
			}
			var auth = _AuthInfo;
			if(auth!=null && auth.Value!=null)
				request.Headers.Add(auth.Header, auth.Value);
			request.ServicePoint.Expect100Continue = false;
			// The awaited write completes before the response is requested, so the server has the
			// whole body by then.
			await SendRequestBodyAsync(request, body).ConfigureAwait(false);
			try
			{
				var webresp = await request.GetResponseAsync().ConfigureAwait(false);

				using(var response = webresp as HttpWebResponse)
				{
					if(apiArgs!=null && apiArgs.XferInfo!=null)
						FillTransferInfo(apiArgs.XferInfo, response);
					// Success path of the void method: the response status goes through
					// HandleHttpErrorsAsync since there is nothing to read into a result.
					await HandleHttpErrorsAsync(response).ConfigureAwait(false);
				}
			}
			catch(WebException ex)
			{
				await HandleHttpErrorsAsync(ex.Response as HttpWebResponse).ConfigureAwait(false);
				throw;
			}
		}

		/// <summary>
		/// POSTs to Service/AppLogPropagate with content written by bodyStreamSender rather than a
		/// prepared object, and returns the reply body as a string.
		/// </summary>
		public string ServicePostAppLogPropagate(
			SendStreamCallback bodyStreamSender,
			CancellationToken ct = default(CancellationToken),
			RestJsonApiArgs apiArgs = null
		)
		{
			var uri = GetCompleteURL("Service/AppLogPropagate", null);
			if(_AuthRequestInfo!=null)
				Authenticate(ct);
			var request = WebRequest.CreateHttp(uri);
			request.Method = "POST";
			request.KeepAlive = true;
			request.Timeout = _DefaultTimeout;
			request.ReadWriteTimeout = request.Timeout;
			request.ContinueTimeout = 0;
			request.UserAgent = _UserAgent;
			request.Accept = "application/json";
			request.AllowAutoRedirect = false;
			if(_CustomCertValidation)
				request.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(CustomCertificateValidation);
			if(apiArgs!=null)
			{
				if(apiArgs.Timeout.HasValue)
				{
					request.Timeout = apiArgs.Timeout.Value;
					request.ReadWriteTimeout = apiArgs.Timeout.Value;
				}
				if(apiArgs.AllowReadStreamBuffering.HasValue)
					request.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
				if(apiArgs.AllowWriteStreamBuffering.HasValue)
					request.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
			}
			var auth = _AuthInfo;
			if(auth!=null && auth.Value!=null)
				request.Headers.Add(auth.Header, auth.Value);
			request.ServicePoint.Expect100Continue = false;
			// SendRequestStream hands the request to the callback so the caller writes the
			// content; this runs before the try, like the other body writers.
			SendRequestStream(request, bodyStreamSender);
			try
			{
				var resp = request.GetResponse();

				using(var response = resp as HttpWebResponse)
				{
					if(apiArgs!=null && apiArgs.XferInfo!=null)
						FillTransferInfo(apiArgs.XferInfo, response);
					// HandleHttpResponseString yields the reply as text instead of a deserialized
					// object.
					return HandleHttpResponseString(response, apiArgs);
				}
			}
			catch(WebException ex)
			{
				HandleHttpErrors(ex.Response as HttpWebResponse);
				throw;
			}
		}

		/// <summary>
		/// Awaitable form of ServicePostAppLogPropagate; the callback type is the async variant, so
		/// the caller's writing can itself be awaited.
		/// </summary>
		public async Task<string> ServicePostAppLogPropagateAsync(
			SendStreamAsyncCallback bodyStreamSender,
			CancellationToken ct = default(CancellationToken),
			RestJsonApiArgs apiArgs = null
		)
		{
			var uri = GetCompleteURL("Service/AppLogPropagate", null);
			if(_AuthRequestInfo!=null)
				await AuthenticateAsync(ct).ConfigureAwait(false);
			var request = WebRequest.CreateHttp(uri);
			request.Method = "POST";
			request.KeepAlive = true;
			request.Timeout = _DefaultTimeout;
			request.ReadWriteTimeout = request.Timeout;
			request.ContinueTimeout = 0;
			request.UserAgent = _UserAgent;
			request.Accept = "application/json";
			request.AllowAutoRedirect = false;
			if(_CustomCertValidation)
				request.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(CustomCertificateValidation);
			if(apiArgs!=null)
			{
				if(apiArgs.Timeout.HasValue)
				{
					request.Timeout = apiArgs.Timeout.Value;
					request.ReadWriteTimeout = apiArgs.Timeout.Value;
				}
				if(apiArgs.AllowReadStreamBuffering.HasValue)
					request.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
				if(apiArgs.AllowWriteStreamBuffering.HasValue)
					request.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
			}
			var auth = _AuthInfo;
			if(auth!=null && auth.Value!=null)
				request.Headers.Add(auth.Header, auth.Value);
			request.ServicePoint.Expect100Continue = false;
			// The callback's awaited writing must finish before the response is requested.
			await SendRequestStreamAsync(request, bodyStreamSender).ConfigureAwait(false);
			try
			{
				var webresp = await request.GetResponseAsync().ConfigureAwait(false);

				using(var response = webresp as HttpWebResponse)
				{
					if(apiArgs!=null && apiArgs.XferInfo!=null)
						FillTransferInfo(apiArgs.XferInfo, response);
					return await HandleHttpResponseStringAsync(response, apiArgs).ConfigureAwait(false);
				}
			}
			catch(WebException ex)
			{
				await HandleHttpErrorsAsync(ex.Response as HttpWebResponse).ConfigureAwait(false);
				throw;
			}
		}

		/// <summary>
		/// GET with no query arguments and no body; the reply is returned as a raw string from
		/// HandleHttpResponseString.
		/// </summary>
		public string ServiceGetAppLogRetrievePosition(
			CancellationToken ct = default(CancellationToken),
			RestJsonApiArgs apiArgs = null
		)
		{
			var uri = GetCompleteURL("Service/AppLogRetrievePosition", null);
			if(_AuthRequestInfo!=null)
				Authenticate(ct);
			var request = WebRequest.CreateHttp(uri);
			request.Method = "GET";
			request.KeepAlive = true;
			request.Timeout = _DefaultTimeout;
			request.ReadWriteTimeout = request.Timeout;
			request.ContinueTimeout = 0;
			request.UserAgent = _UserAgent;
			request.Accept = "application/json";
			request.AllowAutoRedirect = false;
			if(_CustomCertValidation)
				request.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(CustomCertificateValidation);
			if(apiArgs!=null)
			{
				if(apiArgs.Timeout.HasValue)
				{
					request.Timeout = apiArgs.Timeout.Value;
					request.ReadWriteTimeout = apiArgs.Timeout.Value;
				}
				if(apiArgs.AllowReadStreamBuffering.HasValue)
					request.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
				if(apiArgs.AllowWriteStreamBuffering.HasValue)
					request.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
			}
			var auth = _AuthInfo;
			if(auth!=null && auth.Value!=null)
				request.Headers.Add(auth.Header, auth.Value);
			try
			{
				// Any error status thrown here is passed to HandleHttpErrors in the catch, so the
				// string result comes only from a non-error reply.
				var resp = request.GetResponse();

				using(var response = resp as HttpWebResponse)
				{
					if(apiArgs!=null && apiArgs.XferInfo!=null)
						FillTransferInfo(apiArgs.XferInfo, response);
					return HandleHttpResponseString(response, apiArgs);
				}
			}
			catch(WebException ex)
			{
				HandleHttpErrors(ex.Response as HttpWebResponse);
				throw;
			}
		}

		/// <summary>
		/// Awaitable form of ServiceGetAppLogRetrievePosition with the same URL, headers and string
		/// result.
		/// </summary>
		public async Task<string> ServiceGetAppLogRetrievePositionAsync(
			CancellationToken ct = default(CancellationToken),
			RestJsonApiArgs apiArgs = null
		)
		{
			var uri = GetCompleteURL("Service/AppLogRetrievePosition", null);
			if(_AuthRequestInfo!=null)
				await AuthenticateAsync(ct).ConfigureAwait(false);
			var request = WebRequest.CreateHttp(uri);
			request.Method = "GET";
			request.KeepAlive = true;
			request.Timeout = _DefaultTimeout;
			request.ReadWriteTimeout = request.Timeout;
			request.ContinueTimeout = 0;
			request.UserAgent = _UserAgent;
			request.Accept = "application/json";
			request.AllowAutoRedirect = false;
			if(_CustomCertValidation)
				request.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(CustomCertificateValidation);
			if(apiArgs!=null)
			{
				if(apiArgs.Timeout.HasValue)
				{
					request.Timeout = apiArgs.Timeout.Value;
					request.ReadWriteTimeout = apiArgs.Timeout.Value;
				}
				if(apiArgs.AllowReadStreamBuffering.HasValue)
					request.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
				if(apiArgs.AllowWriteStreamBuffering.HasValue)
					request.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
			}
			var auth = _AuthInfo;
			if(auth!=null && auth.Value!=null)
				request.Headers.Add(auth.Header, auth.Value);
			try
			{
				var webresp = await request.GetResponseAsync().ConfigureAwait(false);

				using(var response = webresp as HttpWebResponse)
				{
					if(apiArgs!=null && apiArgs.XferInfo!=null)
						FillTransferInfo(apiArgs.XferInfo, response);
					return await HandleHttpResponseStringAsync(response, apiArgs).ConfigureAwait(false);
				}
			}
			catch(WebException ex)
			{
				await HandleHttpErrorsAsync(ex.Response as HttpWebResponse).ConfigureAwait(false);
				throw;
			}
		}

		/// <summary>
		/// Fetches one page of logs as PagedLogsResults using page, pageSize and an optional
		/// filter.
		/// </summary>
		public PagedLogsResults ServiceGetAppLogs(
			int page = 1,
			int pageSize = 1000,
			LogFilter filter = null,
			CancellationToken ct = default(CancellationToken),
			RestJsonApiArgs apiArgs = null
		)
		{
			// filter is stored as an object, and a null filter is still in the list; whether it is
			// left out or how it is written into the URL is up to GetCompleteURL.
			var queryArgs = new QueryArg[] {
				new QueryArg() { Name="page", Value=page },
				new QueryArg() { Name="pageSize", Value=pageSize },
				new QueryArg() { Name="filter", Value=filter },
			};
			var uri = GetCompleteURL("Service/AppLogs", queryArgs);
			if(_AuthRequestInfo!=null)
				Authenticate(ct);
			var request = WebRequest.CreateHttp(uri);
			request.Method = "GET";
			request.KeepAlive = true;
			request.Timeout = _DefaultTimeout;
			request.ReadWriteTimeout = request.Timeout;
			request.ContinueTimeout = 0;
			request.UserAgent = _UserAgent;
			request.Accept = "application/json";
			request.AllowAutoRedirect = false;
			if(_CustomCertValidation)
				request.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(CustomCertificateValidation);
			if(apiArgs!=null)
			{
				if(apiArgs.Timeout.HasValue)
				{
					request.Timeout = apiArgs.Timeout.Value;
					request.ReadWriteTimeout = apiArgs.Timeout.Value;
				}
				if(apiArgs.AllowReadStreamBuffering.HasValue)
					request.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
				if(apiArgs.AllowWriteStreamBuffering.HasValue)
					request.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
			}
			var auth = _AuthInfo;
			if(auth!=null && auth.Value!=null)
				request.Headers.Add(auth.Header, auth.Value);
			try
			{
				var resp = request.GetResponse();

				using(var response = resp as HttpWebResponse)
				{
					if(apiArgs!=null && apiArgs.XferInfo!=null)
						FillTransferInfo(apiArgs.XferInfo, response);
					// HandleHttpResponse<T> produces the typed result from the open response,
					// before the using block disposes it.
					return HandleHttpResponse<PagedLogsResults>(response, apiArgs);
				}
			}
			catch(WebException ex)
			{
				HandleHttpErrors(ex.Response as HttpWebResponse);
				throw;
			}
		}

		/// <summary>
		/// Awaitable form of ServiceGetAppLogs; the same three query arguments and defaults are
		/// used.
		/// </summary>
		public async Task<PagedLogsResults> ServiceGetAppLogsAsync(
			int page = 1,
			int pageSize = 1000,
			LogFilter filter = null,
			CancellationToken ct = default(CancellationToken),
			RestJsonApiArgs apiArgs = null
		)
		{
			var queryArgs = new QueryArg[] {
				new QueryArg() { Name="page", Value=page },
				new QueryArg() { Name="pageSize", Value=pageSize },
				new QueryArg() { Name="filter", Value=filter },
			};
			var uri = GetCompleteURL("Service/AppLogs", queryArgs);
			if(_AuthRequestInfo!=null)
				await AuthenticateAsync(ct).ConfigureAwait(false);
			var request = WebRequest.CreateHttp(uri);
			request.Method = "GET";
			request.KeepAlive = true;
			request.Timeout = _DefaultTimeout;
			request.ReadWriteTimeout = request.Timeout;
			request.ContinueTimeout = 0;
			request.UserAgent = _UserAgent;
			request.Accept = "application/json";
			request.AllowAutoRedirect = false;
			if(_CustomCertValidation)
				request.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(CustomCertificateValidation);
			if(apiArgs!=null)
			{
				if(apiArgs.Timeout.HasValue)
				{
					request.Timeout = apiArgs.Timeout.Value;
					request.ReadWriteTimeout = apiArgs.Timeout.Value;
				}
				if(apiArgs.AllowReadStreamBuffering.HasValue)
					request.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
				if(apiArgs.AllowWriteStreamBuffering.HasValue)
					request.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
			}
			var auth = _AuthInfo;
			if(auth!=null && auth.Value!=null)
				request.Headers.Add(auth.Header, auth.Value);
			try
			{
				var webresp = await request.GetResponseAsync().ConfigureAwait(false);

				using(var response = webresp as HttpWebResponse)
				{
					if(apiArgs!=null && apiArgs.XferInfo!=null)
						FillTransferInfo(apiArgs.XferInfo, response);
					// The awaited handler reads the page before the response is disposed at the
					// end of the using block.
					return await HandleHttpResponseAsync<PagedLogsResults>(response, apiArgs).ConfigureAwait(false);
				}
			}
			catch(WebException ex)
			{
				await HandleHttpErrorsAsync(ex.Response as HttpWebResponse).ConfigureAwait(false);
				throw;
			}
		}

		/// <summary>
		/// Sends options as the POST body to Service/BddBackup and returns the BackupInfo read from
		/// the reply.
		/// </summary>
		public BackupInfo ServicePostBddBackup(
			ApiPolaris.Core.Models.BackupOptions options,
			CancellationToken ct = default(CancellationToken),
			RestJsonApiArgs apiArgs = null
		)
		{
			var uri = GetCompleteURL("Service/BddBackup", null);
			if(_AuthRequestInfo!=null)
				Authenticate(ct);
			var request = WebRequest.CreateHttp(uri);
			request.Method = "POST";
			request.KeepAlive = true;
			request.Timeout = _DefaultTimeout;
			request.ReadWriteTimeout = request.Timeout;
			request.ContinueTimeout = 0;
			request.UserAgent = _UserAgent;
			request.Accept = "application/json";
			request.AllowAutoRedirect = false;
			if(_CustomCertValidation)
				request.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(CustomCertificateValidation);
			if(apiArgs!=null)
			{
				if(apiArgs.Timeout.HasValue)
				{
					request.Timeout = apiArgs.Timeout.Value;
					request.ReadWriteTimeout = apiArgs.Timeout.Value;
				}
				if(apiArgs.AllowReadStreamBuffering.HasValue)
					request.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
				if(apiArgs.AllowWriteStreamBuffering.HasValue)
					request.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
			}
			var auth = _AuthInfo;
			if(auth!=null && auth.Value!=null)
				request.Headers.Add(auth.Header, auth.Value);
			request.ServicePoint.Expect100Continue = false;
			// SendRequestBody gets the options object itself; its conversion to request content
			// happens there, before the response is requested.
			SendRequestBody(request, options);
			try
			{
				var resp = request.GetResponse();

				using(var response = resp as HttpWebResponse)
				{
					if(apiArgs!=null && apiArgs.XferInfo!=null)
						FillTransferInfo(apiArgs.XferInfo, response);
					// Only a non-error reply reaches this typed handler; error statuses arrive
					// through the catch below.
					return HandleHttpResponse<BackupInfo>(response, apiArgs);
				}
			}
			catch(WebException ex)
			{
				HandleHttpErrors(ex.Response as HttpWebResponse);
				throw;
			}
		}

		/// <summary>
		/// Awaitable form of ServicePostBddBackup, with the body written by SendRequestBodyAsync.
		/// </summary>
		public async Task<BackupInfo> ServicePostBddBackupAsync(
			ApiPolaris.Core.Models.BackupOptions options,
			CancellationToken ct = default(CancellationToken),
			RestJsonApiArgs apiArgs = null
		)
		{
			var uri = GetCompleteURL("Service/BddBackup", null);
			if(_AuthRequestInfo!=null)
				await AuthenticateAsync(ct).ConfigureAwait(false);
			var request = WebRequest.CreateHttp(uri);
			request.Method = "POST";
			request.KeepAlive = true;
			request.Timeout = _DefaultTimeout;
			request.ReadWriteTimeout = request.Timeout;
			request.ContinueTimeout = 0;
			request.UserAgent = _UserAgent;
			request.Accept = "application/json";
			request.AllowAutoRedirect = false;
			if(_CustomCertValidation)
				request.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(CustomCertificateValidation);
			if(apiArgs!=null)
			{
				if(apiArgs.Timeout.HasValue)
				{
					request.Timeout = apiArgs.Timeout.Value;
					request.ReadWriteTimeout = apiArgs.Timeout.Value;
				}
				if(apiArgs.AllowReadStreamBuffering.HasValue)
					request.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
				if(apiArgs.AllowWriteStreamBuffering.HasValue)
					request.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
			}
			var auth = _AuthInfo;
			if(auth!=null && auth.Value!=null)
				request.Headers.Add(auth.Header, auth.Value);
			request.ServicePoint.Expect100Continue = false;
			// The awaited write finishes before GetResponseAsync, keeping the body-then-response
			// order the request needs.
			await SendRequestBodyAsync(request, options).ConfigureAwait(false);
			try
			{
				var webresp = await request.GetResponseAsync().ConfigureAwait(false);

				using(var response = webresp as HttpWebResponse)
				{
					if(apiArgs!=null && apiArgs.XferInfo!=null)
						FillTransferInfo(apiArgs.XferInfo, response);
					return await HandleHttpResponseAsync<BackupInfo>(response, apiArgs).ConfigureAwait(false);
				}
			}
			catch(WebException ex)
			{
				await HandleHttpErrorsAsync(ex.Response as HttpWebResponse).ConfigureAwait(false);
				throw;
			}
		}

		/// <summary>
		/// Reads BackupInfo from Service/BddCurrentBackup with a GET, sending no body and no query
		/// arguments.
		/// </summary>
		public BackupInfo ServiceGetBddCurrentBackup(
			CancellationToken ct = default(CancellationToken),
			RestJsonApiArgs apiArgs = null
		)
		{
			var uri = GetCompleteURL("Service/BddCurrentBackup", null);
			if(_AuthRequestInfo!=null)
				Authenticate(ct);
			var request = WebRequest.CreateHttp(uri);
			request.Method = "GET";
			request.KeepAlive = true;
			request.Timeout = _DefaultTimeout;
			request.ReadWriteTimeout = request.Timeout;
			request.ContinueTimeout = 0;
			request.UserAgent = _UserAgent;
			request.Accept = "application/json";
			request.AllowAutoRedirect = false;
			if(_CustomCertValidation)
				request.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(CustomCertificateValidation);
			if(apiArgs!=null)
			{
				if(apiArgs.Timeout.HasValue)
				{
					request.Timeout = apiArgs.Timeout.Value;
					request.ReadWriteTimeout = apiArgs.Timeout.Value;
				}
				if(apiArgs.AllowReadStreamBuffering.HasValue)
					request.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
				if(apiArgs.AllowWriteStreamBuffering.HasValue)
					request.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
			}
			var auth = _AuthInfo;
			if(auth!=null && auth.Value!=null)
				request.Headers.Add(auth.Header, auth.Value);
			try
			{
				// Blocking wait bounded by request.Timeout, which apiArgs.Timeout can override for
				// this call.
				var resp = request.GetResponse();

				using(var response = resp as HttpWebResponse)
				{
					if(apiArgs!=null && apiArgs.XferInfo!=null)
						FillTransferInfo(apiArgs.XferInfo, response);
					// The reply is turned into BackupInfo while the response is still open.
					return HandleHttpResponse<BackupInfo>(response, apiArgs);
				}
			}
			catch(WebException ex)
			{
				HandleHttpErrors(ex.Response as HttpWebResponse);
				throw;
			}
		}
	}

}
