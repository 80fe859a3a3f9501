/*
 * Adds synchronous and asynchronous calls on the client for a set of "Service/..." endpoints of
 * the daemon web service. Every method follows the same sequence. It builds the URL with
 * GetCompleteURL and optional query arguments, and authenticates first when _AuthRequestInfo is
 * set. It then configures an HttpWebRequest from the client's defaults and any RestJsonApiArgs
 * overrides, adds the header held in _AuthInfo, and sends the request. Download methods pass the
 * response to a caller callback through HandleHttpResponseStream(Async), and the others
 * deserialize a typed result through HandleHttpResponse(Async)<T>. A WebException goes to
 * HandleHttpErrors(Async) and is rethrown if that handler returns.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using ApiPolaris.Core.Models;
using RepDaemon.WebService2.CoreAPI.Health;
using TemplateObjet.API;

namespace solsaVex.ClientApi.Core
{
	/// <summary>
	/// Api RestJson du ws core du daemon.
	/// </summary>
	public partial class ClientCore : RepClient.Api.IApiClient, IDisposable 
	{ 
		/// <summary>
		/// Downloads application logs as a stream handed to callback. gz, filter and sessionId
		/// become query arguments. ct is used only by the authentication step; the HTTP request
		/// itself is not tied to the token. A WebException is first given to HandleHttpErrors and
		/// then rethrown unchanged.
		/// </summary>
		public void ServiceGetDownloadAppLogs(ReceiveStreamCallback callback, bool gz = true, LogFilter filter = null, string sessionId = null, CancellationToken ct = default, RestJsonApiArgs apiArgs = null)
		{
			// All three arguments are always added, even when null. How a null value, the bool or
			// the filter object is written into the URL is decided by GetCompleteURL.
			var query = new QueryArg[] {
				new QueryArg { Name = "gz", Value = gz },
				new QueryArg { Name = "filter", Value = filter },
				new QueryArg { Name = "sessionId", Value = sessionId },
			};
			// The relative path is resolved by GetCompleteURL, so the base address and the query
			// encoding come from this client's configuration and not from this method.
			var uri = GetCompleteURL("Service/DownloadAppLogs", query);

			// Authentication runs before the request is created. The _AuthInfo header read further
			// down therefore reflects whatever state this call leaves behind.
			if (_AuthRequestInfo != null)
			{
				Authenticate(ct);
			}
			// A new HttpWebRequest is built for every call. No request object is reused between
			// calls, only the shared client fields.
			var req = System.Net.WebRequest.CreateHttp(uri);
			req.Method = "GET";
			req.KeepAlive = true;
			// The client-wide default timeout applies to both connecting and getting the response.
			req.Timeout = _DefaultTimeout;
			// The stream read/write timeout is copied from Timeout, so a slow download is bounded
			// by the same limit as the initial response.
			req.ReadWriteTimeout = req.Timeout;
			// A zero ContinueTimeout means the request does not wait for a 100-Continue reply
			// before proceeding.
			req.ContinueTimeout = 0;
			req.UserAgent = this._UserAgent;
			req.Accept = "application/json";
			// Redirects are not followed automatically, so a redirecting server does not silently
			// move the call to another address.
			req.AllowAutoRedirect = false;
			// The custom certificate callback is attached per request, and only when the client
			// flag is set. Otherwise the platform's default validation applies.
			if (this._CustomCertValidation)
			{
				req.ServerCertificateValidationCallback = CustomCertificateValidation;
			}
			// When apiArgs or any of its nullable fields is null, the matching defaults set above
			// are kept. A Timeout override replaces both timeouts together.
			if (apiArgs != null)
			{
				if (apiArgs.Timeout != null)
				{
					req.Timeout = apiArgs.Timeout.Value;
					req.ReadWriteTimeout = apiArgs.Timeout.Value;
				}
				if (apiArgs.AllowReadStreamBuffering != null)
					req.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
				if (apiArgs.AllowWriteStreamBuffering != null)
					req.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
			}
			// The field is read once into a local. The null checks and the header value then come
			// from the same AuthInfo instance even if the field is replaced concurrently.
			var auth = this._AuthInfo;
			if (auth != null)
			{
				// No header is added when the AuthInfo exists but its Value is null, so the
				// request goes out unauthenticated in that case.
				if (auth.Value != null)
				{
					req.Headers.Add(auth.Header, auth.Value);
				}
			}
			try
			{
				// The response is disposed when the using block ends, which is right after
				// HandleHttpResponseStream returns. The "as" cast yields null if the response is
				// not an HttpWebResponse.
				using (System.Net.HttpWebResponse response = req.GetResponse() as System.Net.HttpWebResponse)
				{
					// Transfer information is filled from the response headers before the body is
					// read, and only when the caller supplied an XferInfo target.
					if (apiArgs != null && apiArgs.XferInfo != null) { FillTransferInfo(apiArgs.XferInfo, response); }
					HandleHttpResponseStream(response, callback, apiArgs);
				}
			}
			catch (System.Net.WebException webEx)
			{
				// WebException.Response can be null, for example when no connection was made, so
				// HandleHttpErrors may receive null. The bare throw keeps the original stack
				// trace.
				HandleHttpErrors(webEx.Response as System.Net.HttpWebResponse);
				// If an error is not handled, we throw :
				throw;
			}
		}

		/// <summary>
		/// Asynchronous form of ServiceGetDownloadAppLogs, with the same query arguments, request
		/// setup and error handling. Every await uses ConfigureAwait(false), so continuations do
		/// not resume on a captured synchronization context.
		/// </summary>
		public async Task ServiceGetDownloadAppLogsAsync(ReceiveStreamAsyncCallback callback, bool gz = true, LogFilter filter = null, string sessionId = null, CancellationToken ct = default, RestJsonApiArgs apiArgs = null)
		{
			var query = new QueryArg[] {
				new QueryArg { Name = "gz", Value = gz },
				new QueryArg { Name = "filter", Value = filter },
				new QueryArg { Name = "sessionId", Value = sessionId },
			};
			var uri = GetCompleteURL("Service/DownloadAppLogs", query);

			if (_AuthRequestInfo != null)
			{
				// Only this authentication step observes ct. GetResponseAsync below has no
				// cancellation token, so cancelling after this point does not stop the HTTP
				// request.
				await AuthenticateAsync(ct).ConfigureAwait(false);
			}
			var req = System.Net.WebRequest.CreateHttp(uri);
			req.Method = "GET";
			req.KeepAlive = true;
			req.Timeout = _DefaultTimeout;
			req.ReadWriteTimeout = req.Timeout;
			req.ContinueTimeout = 0;
			req.UserAgent = this._UserAgent;
			req.Accept = "application/json";
			req.AllowAutoRedirect = false;
			if (this._CustomCertValidation)
			{
				req.ServerCertificateValidationCallback = CustomCertificateValidation;
			}
			if (apiArgs != null)
			{
				if (apiArgs.Timeout != null)
				{
					req.Timeout = apiArgs.Timeout.Value;
					req.ReadWriteTimeout = apiArgs.Timeout.Value;
				}
				if (apiArgs.AllowReadStreamBuffering != null)
					req.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
				if (apiArgs.AllowWriteStreamBuffering != null)
					req.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
			}
			var auth = this._AuthInfo;
			if (auth != null)
			{
				if (auth.Value != null)
				{
					req.Headers.Add(auth.Header, auth.Value);
				}
			}
			try
			{
				// The awaited response stays open until the asynchronous stream handler completes,
				// and is disposed after that.
				using (System.Net.HttpWebResponse response = await req.GetResponseAsync().ConfigureAwait(false) as System.Net.HttpWebResponse)
				{
					if (apiArgs != null && apiArgs.XferInfo != null) { FillTransferInfo(apiArgs.XferInfo, response); }
					await HandleHttpResponseStreamAsync(response, callback, apiArgs).ConfigureAwait(false);
				}
			}
			catch (System.Net.WebException webEx)
			{
				// Error handling is awaited before rethrowing, so any exception raised by
				// HandleHttpErrorsAsync replaces the original WebException.
				await HandleHttpErrorsAsync(webEx.Response as System.Net.HttpWebResponse).ConfigureAwait(false);
				// If an error is not handled, we throw :
				throw;
			}
		}

		/// <summary>
		/// Downloads archives as a stream given to callback. NUR defaults to -1, and Years defaults
		/// to null, in which case the list is passed as a null query value. Setup, authentication
		/// and error handling are the same as the log download.
		/// </summary>
		public void ServiceGetDownloadNF525Archives(ReceiveStreamCallback callback, int NUR = -1, List<int> Years = null, string sessionId = null, CancellationToken ct = default, RestJsonApiArgs apiArgs = null)
		{
			// The Years list is passed as one query value, and its expansion into the URL is left
			// to GetCompleteURL. An empty list and null are both forwarded as given.
			var query = new QueryArg[] {
				new QueryArg { Name = "NUR", Value = NUR },
				new QueryArg { Name = "Years", Value = Years },
				new QueryArg { Name = "sessionId", Value = sessionId },
			};
			var uri = GetCompleteURL("Service/DownloadNF525Archives", query);

			if (_AuthRequestInfo != null)
			{
				Authenticate(ct);
			}
			var req = System.Net.WebRequest.CreateHttp(uri);
			req.Method = "GET";
			req.KeepAlive = true;
			req.Timeout = _DefaultTimeout;
			req.ReadWriteTimeout = req.Timeout;
			req.ContinueTimeout = 0;
			req.UserAgent = this._UserAgent;
			req.Accept = "application/json";
			req.AllowAutoRedirect = false;
			if (this._CustomCertValidation)
			{
				req.ServerCertificateValidationCallback = CustomCertificateValidation;
			}
			if (apiArgs != null)
			{
				if (apiArgs.Timeout != null)
				{
					req.Timeout = apiArgs.Timeout.Value;
					req.ReadWriteTimeout = apiArgs.Timeout.Value;
				}
				if (apiArgs.AllowReadStreamBuffering != null)
					req.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
				if (apiArgs.AllowWriteStreamBuffering != null)
					req.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
			}
			var auth = this._AuthInfo;
			if (auth != null)
			{
				if (auth.Value != null)
				{
					req.Headers.Add(auth.Header, auth.Value);
				}
			}
			try
			{
				// As with the other downloads, the response lives only for the duration of
				// HandleHttpResponseStream.
				using (System.Net.HttpWebResponse response = req.GetResponse() as System.Net.HttpWebResponse)
				{
					if (apiArgs != null && apiArgs.XferInfo != null) { FillTransferInfo(apiArgs.XferInfo, response); }
					HandleHttpResponseStream(response, callback, apiArgs);
				}
			}
			catch (System.Net.WebException webEx)
			{
				// Errors take the same path as the other methods: HandleHttpErrors first, then a
				// rethrow if it returns normally.
				HandleHttpErrors(webEx.Response as System.Net.HttpWebResponse);
				// If an error is not handled, we throw :
				throw;
			}
		}

		/// <summary>
		/// Asynchronous counterpart of ServiceGetDownloadNF525Archives, with the same NUR default
		/// of -1. ct again reaches only AuthenticateAsync.
		/// </summary>
		public async Task ServiceGetDownloadNF525ArchivesAsync(ReceiveStreamAsyncCallback callback, int NUR = -1, List<int> Years = null, string sessionId = null, CancellationToken ct = default, RestJsonApiArgs apiArgs = null)
		{
			var query = new QueryArg[] {
				new QueryArg { Name = "NUR", Value = NUR },
				new QueryArg { Name = "Years", Value = Years },
				new QueryArg { Name = "sessionId", Value = sessionId },
			};
			var uri = GetCompleteURL("Service/DownloadNF525Archives", query);

			if (_AuthRequestInfo != null)
			{
				await AuthenticateAsync(ct).ConfigureAwait(false);
			}
			var req = System.Net.WebRequest.CreateHttp(uri);
			req.Method = "GET";
			req.KeepAlive = true;
			req.Timeout = _DefaultTimeout;
			req.ReadWriteTimeout = req.Timeout;
			req.ContinueTimeout = 0;
			req.UserAgent = this._UserAgent;
			req.Accept = "application/json";
			req.AllowAutoRedirect = false;
			if (this._CustomCertValidation)
			{
				req.ServerCertificateValidationCallback = CustomCertificateValidation;
			}
			if (apiArgs != null)
			{
				if (apiArgs.Timeout != null)
				{
					req.Timeout = apiArgs.Timeout.Value;
					req.ReadWriteTimeout = apiArgs.Timeout.Value;
				}
				if (apiArgs.AllowReadStreamBuffering != null)
					req.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
				if (apiArgs.AllowWriteStreamBuffering != null)
					req.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
			}
			var auth = this._AuthInfo;
			if (auth != null)
			{
				if (auth.Value != null)
				{
					req.Headers.Add(auth.Header, auth.Value);
				}
			}
			try
			{
				// The response is awaited without a token, so this call ends only by completing,
				// by the request timeout, or by a WebException.
				using (System.Net.HttpWebResponse response = await req.GetResponseAsync().ConfigureAwait(false) as System.Net.HttpWebResponse)
				{
					if (apiArgs != null && apiArgs.XferInfo != null) { FillTransferInfo(apiArgs.XferInfo, response); }
					await HandleHttpResponseStreamAsync(response, callback, apiArgs).ConfigureAwait(false);
				}
			}
			catch (System.Net.WebException webEx)
			{
				await HandleHttpErrorsAsync(webEx.Response as System.Net.HttpWebResponse).ConfigureAwait(false);
				// If an error is not handled, we throw :
				throw;
			}
		}

		/// <summary>
		/// Streams logs filtered by an NF525LogFilter, with gz defaulting to true. Aside from the
		/// path and the filter type, it builds the request exactly like ServiceGetDownloadAppLogs.
		/// </summary>
		public void ServiceGetDownloadNF525Logs(ReceiveStreamCallback callback, bool gz = true, NF525LogFilter filter = null, string sessionId = null, CancellationToken ct = default, RestJsonApiArgs apiArgs = null)
		{
			// The filter object is handed to GetCompleteURL as it is; no serialization happens in
			// this method.
			var query = new QueryArg[] {
				new QueryArg { Name = "gz", Value = gz },
				new QueryArg { Name = "filter", Value = filter },
				new QueryArg { Name = "sessionId", Value = sessionId },
			};
			var uri = GetCompleteURL("Service/DownloadNF525Logs", query);

			if (_AuthRequestInfo != null)
			{
				Authenticate(ct);
			}
			var req = System.Net.WebRequest.CreateHttp(uri);
			req.Method = "GET";
			req.KeepAlive = true;
			req.Timeout = _DefaultTimeout;
			req.ReadWriteTimeout = req.Timeout;
			req.ContinueTimeout = 0;
			req.UserAgent = this._UserAgent;
			req.Accept = "application/json";
			req.AllowAutoRedirect = false;
			if (this._CustomCertValidation)
			{
				req.ServerCertificateValidationCallback = CustomCertificateValidation;
			}
			if (apiArgs != null)
			{
				if (apiArgs.Timeout != null)
				{
					req.Timeout = apiArgs.Timeout.Value;
					req.ReadWriteTimeout = apiArgs.Timeout.Value;
				}
				if (apiArgs.AllowReadStreamBuffering != null)
					req.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
				if (apiArgs.AllowWriteStreamBuffering != null)
					req.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
			}
			var auth = this._AuthInfo;
			if (auth != null)
			{
				if (auth.Value != null)
				{
					req.Headers.Add(auth.Header, auth.Value);
				}
			}
			try
			{
				using (System.Net.HttpWebResponse response = req.GetResponse() as System.Net.HttpWebResponse)
				{
					if (apiArgs != null && apiArgs.XferInfo != null) { FillTransferInfo(apiArgs.XferInfo, response); }
					HandleHttpResponseStream(response, callback, apiArgs);
				}
			}
			catch (System.Net.WebException webEx)
			{
				HandleHttpErrors(webEx.Response as System.Net.HttpWebResponse);
				// If an error is not handled, we throw :
				throw;
			}
		}

		/// <summary>
		/// Asynchronous counterpart of ServiceGetDownloadNF525Logs; each step matches the
		/// synchronous version, awaited with ConfigureAwait(false).
		/// </summary>
		public async Task ServiceGetDownloadNF525LogsAsync(ReceiveStreamAsyncCallback callback, bool gz = true, NF525LogFilter filter = null, string sessionId = null, CancellationToken ct = default, RestJsonApiArgs apiArgs = null)
		{
			var query = new QueryArg[] {
				new QueryArg { Name = "gz", Value = gz },
				new QueryArg { Name = "filter", Value = filter },
				new QueryArg { Name = "sessionId", Value = sessionId },
			};
			var uri = GetCompleteURL("Service/DownloadNF525Logs", query);

			if (_AuthRequestInfo != null)
			{
				await AuthenticateAsync(ct).ConfigureAwait(false);
			}
			var req = System.Net.WebRequest.CreateHttp(uri);
			req.Method = "GET";
			req.KeepAlive = true;
			req.Timeout = _DefaultTimeout;
			req.ReadWriteTimeout = req.Timeout;
			req.ContinueTimeout = 0;
			req.UserAgent = this._UserAgent;
			req.Accept = "application/json";
			req.AllowAutoRedirect = false;
			if (this._CustomCertValidation)
			{
				req.ServerCertificateValidationCallback = CustomCertificateValidation;
			}
			if (apiArgs != null)
			{
				if (apiArgs.Timeout != null)
				{
					req.Timeout = apiArgs.Timeout.Value;
					req.ReadWriteTimeout = apiArgs.Timeout.Value;
				}
				if (apiArgs.AllowReadStreamBuffering != null)
					req.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
				if (apiArgs.AllowWriteStreamBuffering != null)
					req.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
			}
			var auth = this._AuthInfo;
			if (auth != null)
			{
				if (auth.Value != null)
				{
					req.Headers.Add(auth.Header, auth.Value);
				}
			}
			try
			{
				using (System.Net.HttpWebResponse response = await req.GetResponseAsync().ConfigureAwait(false) as System.Net.HttpWebResponse)
				{
					if (apiArgs != null && apiArgs.XferInfo != null) { FillTransferInfo(apiArgs.XferInfo, response); }
					await HandleHttpResponseStreamAsync(response, callback, apiArgs).ConfigureAwait(false);
				}
			}
			catch (System.Net.WebException webEx)
			{
				await HandleHttpErrorsAsync(webEx.Response as System.Net.HttpWebResponse).ConfigureAwait(false);
				// If an error is not handled, we throw :
				throw;
			}
		}

		/// <summary>
		/// Fetches the service identity and returns it deserialized as ServiceIdentity. The Accept
		/// header asks for JSON.
		/// </summary>
		public ServiceIdentity ServiceGetIdentity(CancellationToken ct = default, RestJsonApiArgs apiArgs = null)
		{
			// This endpoint takes no query arguments, so null is passed in place of an argument
			// array.
			var uri = GetCompleteURL("Service/Identity", null);

			if (_AuthRequestInfo != null)
			{
				Authenticate(ct);
			}
			var req = System.Net.WebRequest.CreateHttp(uri);
			req.Method = "GET";
			req.KeepAlive = true;
			req.Timeout = _DefaultTimeout;
			req.ReadWriteTimeout = req.Timeout;
			req.ContinueTimeout = 0;
			req.UserAgent = this._UserAgent;
			req.Accept = "application/json";
			req.AllowAutoRedirect = false;
			if (this._CustomCertValidation)
			{
				req.ServerCertificateValidationCallback = CustomCertificateValidation;
			}
			if (apiArgs != null)
			{
				if (apiArgs.Timeout != null)
				{
					req.Timeout = apiArgs.Timeout.Value;
					req.ReadWriteTimeout = apiArgs.Timeout.Value;
				}
				if (apiArgs.AllowReadStreamBuffering != null)
					req.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
				if (apiArgs.AllowWriteStreamBuffering != null)
					req.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
			}
			var auth = this._AuthInfo;
			if (auth != null)
			{
				if (auth.Value != null)
				{
					req.Headers.Add(auth.Header, auth.Value);
				}
			}
			try
			{
				using (System.Net.HttpWebResponse response = req.GetResponse() as System.Net.HttpWebResponse)
				{
					if (apiArgs != null && apiArgs.XferInfo != null) { FillTransferInfo(apiArgs.XferInfo, response); }
					// Returning from inside the using block disposes the response after
					// HandleHttpResponse has produced the value.
					return HandleHttpResponse<ServiceIdentity>(response, apiArgs);
				}
			}
			catch (System.Net.WebException webEx)
			{
				HandleHttpErrors(webEx.Response as System.Net.HttpWebResponse);
				// If an error is not handled, we throw :
				throw;
			}
		}

		/// <summary>
		/// Asynchronous counterpart of ServiceGetIdentity, returning the ServiceIdentity produced
		/// by HandleHttpResponseAsync.
		/// </summary>
		public async Task<ServiceIdentity> ServiceGetIdentityAsync(CancellationToken ct = default, RestJsonApiArgs apiArgs = null)
		{
			var uri = GetCompleteURL("Service/Identity", null);

			if (_AuthRequestInfo != null)
			{
				await AuthenticateAsync(ct).ConfigureAwait(false);
			}
			var req = System.Net.WebRequest.CreateHttp(uri);
			req.Method = "GET";
			req.KeepAlive = true;
			req.Timeout = _DefaultTimeout;
			req.ReadWriteTimeout = req.Timeout;
			req.ContinueTimeout = 0;
			req.UserAgent = this._UserAgent;
			req.Accept = "application/json";
			req.AllowAutoRedirect = false;
			if (this._CustomCertValidation)
			{
				req.ServerCertificateValidationCallback = CustomCertificateValidation;
			}
			if (apiArgs != null)
			{
				if (apiArgs.Timeout != null)
				{
					req.Timeout = apiArgs.Timeout.Value;
					req.ReadWriteTimeout = apiArgs.Timeout.Value;
				}
				if (apiArgs.AllowReadStreamBuffering != null)
					req.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
				if (apiArgs.AllowWriteStreamBuffering != null)
					req.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
			}
			var auth = this._AuthInfo;
			if (auth != null)
			{
				if (auth.Value != null)
				{
					req.Headers.Add(auth.Header, auth.Value);
				}
			}
			try
			{
				using (System.Net.HttpWebResponse response = await req.GetResponseAsync().ConfigureAwait(false) as System.Net.HttpWebResponse)
				{
					if (apiArgs != null && apiArgs.XferInfo != null) { FillTransferInfo(apiArgs.XferInfo, response); }
					// The result is awaited inside the using block, so deserialization finishes
					// before the response is disposed.
					return await HandleHttpResponseAsync<ServiceIdentity>(response, apiArgs).ConfigureAwait(false);
				}
			}
			catch (System.Net.WebException webEx)
			{
				await HandleHttpErrorsAsync(webEx.Response as System.Net.HttpWebResponse).ConfigureAwait(false);
				// If an error is not handled, we throw :
				throw;
			}
		}

		/// <summary>
		/// Retrieves job information as a List&lt;JobTaskInfo&gt; from the service. It has no query
		/// arguments and uses the same GET setup as the other calls.
		/// </summary>
		public List<JobTaskInfo> ServiceGetJobInfos(CancellationToken ct = default, RestJsonApiArgs apiArgs = null)
		{
			var uri = GetCompleteURL("Service/JobInfos", null);

			if (_AuthRequestInfo != null)
			{
				Authenticate(ct);
			}
			var req = System.Net.WebRequest.CreateHttp(uri);
			req.Method = "GET";
			req.KeepAlive = true;
			req.Timeout = _DefaultTimeout;
			req.ReadWriteTimeout = req.Timeout;
			req.ContinueTimeout = 0;
			req.UserAgent = this._UserAgent;
			req.Accept = "application/json";
			req.AllowAutoRedirect = false;
			if (this._CustomCertValidation)
			{
				req.ServerCertificateValidationCallback = CustomCertificateValidation;
			}
			if (apiArgs != null)
			{
				if (apiArgs.Timeout != null)
				{
					req.Timeout = apiArgs.Timeout.Value;
					req.ReadWriteTimeout = apiArgs.Timeout.Value;
				}
				if (apiArgs.AllowReadStreamBuffering != null)
					req.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
				if (apiArgs.AllowWriteStreamBuffering != null)
					req.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
			}
			var auth = this._AuthInfo;
			if (auth != null)
			{
				if (auth.Value != null)
				{
					req.Headers.Add(auth.Header, auth.Value);
				}
			}
			try
			{
				using (System.Net.HttpWebResponse response = req.GetResponse() as System.Net.HttpWebResponse)
				{
					if (apiArgs != null && apiArgs.XferInfo != null) { FillTransferInfo(apiArgs.XferInfo, response); }
					// The element type given to HandleHttpResponse sets the shape the JSON body is
					// deserialized into.
					return HandleHttpResponse<List<JobTaskInfo>>(response, apiArgs);
				}
			}
			catch (System.Net.WebException webEx)
			{
				HandleHttpErrors(webEx.Response as System.Net.HttpWebResponse);
				// If an error is not handled, we throw :
				throw;
			}
		}

		/// <summary>
		/// Asynchronous counterpart of ServiceGetJobInfos. ct applies only to the optional
		/// authentication step.
		/// </summary>
		public async Task<List<JobTaskInfo>> ServiceGetJobInfosAsync(CancellationToken ct = default, RestJsonApiArgs apiArgs = null)
		{
			var uri = GetCompleteURL("Service/JobInfos", null);

			if (_AuthRequestInfo != null)
			{
				await AuthenticateAsync(ct).ConfigureAwait(false);
			}
			var req = System.Net.WebRequest.CreateHttp(uri);
			req.Method = "GET";
			req.KeepAlive = true;
			req.Timeout = _DefaultTimeout;
			req.ReadWriteTimeout = req.Timeout;
			req.ContinueTimeout = 0;
			req.UserAgent = this._UserAgent;
			req.Accept = "application/json";
			req.AllowAutoRedirect = false;
			if (this._CustomCertValidation)
			{
				req.ServerCertificateValidationCallback = CustomCertificateValidation;
			}
			if (apiArgs != null)
			{
				if (apiArgs.Timeout != null)
				{
					req.Timeout = apiArgs.Timeout.Value;
					req.ReadWriteTimeout = apiArgs.Timeout.Value;
				}
				if (apiArgs.AllowReadStreamBuffering != null)
					req.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
				if (apiArgs.AllowWriteStreamBuffering != null)
					req.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
			}
			var auth = this._AuthInfo;
			if (auth != null)
			{
				if (auth.Value != null)
				{
					req.Headers.Add(auth.Header, auth.Value);
				}
			}
			try
			{
				using (System.Net.HttpWebResponse response = await req.GetResponseAsync().ConfigureAwait(false) as System.Net.HttpWebResponse)
				{
					if (apiArgs != null && apiArgs.XferInfo != null) { FillTransferInfo(apiArgs.XferInfo, response); }
					return await HandleHttpResponseAsync<List<JobTaskInfo>>(response, apiArgs).ConfigureAwait(false);
				}
			}
			catch (System.Net.WebException webEx)
			{
				await HandleHttpErrorsAsync(webEx.Response as System.Net.HttpWebResponse).ConfigureAwait(false);
				// If an error is not handled, we throw :
				throw;
			}
		}

		/// <summary>
		/// Lists archives as a List&lt;ArchiveNF525&gt;. The download methods take a NUR and Years
		/// to choose what to fetch.
		/// </summary>
		public List<ArchiveNF525> ServiceGetListNF525Archives(CancellationToken ct = default, RestJsonApiArgs apiArgs = null)
		{
			var uri = GetCompleteURL("Service/ListNF525Archives", null);

			if (_AuthRequestInfo != null)
			{
				Authenticate(ct);
			}
			var req = System.Net.WebRequest.CreateHttp(uri);
			req.Method = "GET";
			req.KeepAlive = true;
			req.Timeout = _DefaultTimeout;
			req.ReadWriteTimeout = req.Timeout;
			req.ContinueTimeout = 0;
			req.UserAgent = this._UserAgent;
			req.Accept = "application/json";
			req.AllowAutoRedirect = false;
			if (this._CustomCertValidation)
			{
				req.ServerCertificateValidationCallback = CustomCertificateValidation;
			}
			if (apiArgs != null)
			{
				if (apiArgs.Timeout != null)
				{
					req.Timeout = apiArgs.Timeout.Value;
					req.ReadWriteTimeout = apiArgs.Timeout.Value;
				}
				if (apiArgs.AllowReadStreamBuffering != null)
					req.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
				if (apiArgs.AllowWriteStreamBuffering != null)
					req.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
			}
			var auth = this._AuthInfo;
			if (auth != null)
			{
				if (auth.Value != null)
				{
					req.Headers.Add(auth.Header, auth.Value);
				}
			}
			try
			{
				using (System.Net.HttpWebResponse response = req.GetResponse() as System.Net.HttpWebResponse)
				{
					if (apiArgs != null && apiArgs.XferInfo != null) { FillTransferInfo(apiArgs.XferInfo, response); }
					// The deserialized list is returned directly, and its contents depend on
					// HandleHttpResponse.
					return HandleHttpResponse<List<ArchiveNF525>>(response, apiArgs);
				}
			}
			catch (System.Net.WebException webEx)
			{
				HandleHttpErrors(webEx.Response as System.Net.HttpWebResponse);
				// If an error is not handled, we throw :
				throw;
			}
		}

		/// <summary>
		/// Asynchronous counterpart of ServiceGetListNF525Archives, with the same request
		/// configuration and error routing.
		/// </summary>
		public async Task<List<ArchiveNF525>> ServiceGetListNF525ArchivesAsync(CancellationToken ct = default, RestJsonApiArgs apiArgs = null)
		{
			var uri = GetCompleteURL("Service/ListNF525Archives", null);

			if (_AuthRequestInfo != null)
			{
				await AuthenticateAsync(ct).ConfigureAwait(false);
			}
			var req = System.Net.WebRequest.CreateHttp(uri);
			req.Method = "GET";
			req.KeepAlive = true;
			req.Timeout = _DefaultTimeout;
			req.ReadWriteTimeout = req.Timeout;
			req.ContinueTimeout = 0;
			req.UserAgent = this._UserAgent;
			req.Accept = "application/json";
			req.AllowAutoRedirect = false;
			if (this._CustomCertValidation)
			{
				req.ServerCertificateValidationCallback = CustomCertificateValidation;
			}
			if (apiArgs != null)
			{
				if (apiArgs.Timeout != null)
				{
					req.Timeout = apiArgs.Timeout.Value;
					req.ReadWriteTimeout = apiArgs.Timeout.Value;
				}
				if (apiArgs.AllowReadStreamBuffering != null)
					req.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
				if (apiArgs.AllowWriteStreamBuffering != null)
					req.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
			}
			var auth = this._AuthInfo;
			if (auth != null)
			{
				if (auth.Value != null)
				{
					req.Headers.Add(auth.Header, auth.Value);
				}
			}
			try
			{
				using (System.Net.HttpWebResponse response = await req.GetResponseAsync().ConfigureAwait(false) as System.Net.HttpWebResponse)
				{
					if (apiArgs != null && apiArgs.XferInfo != null) { FillTransferInfo(apiArgs.XferInfo, response); }
					return await HandleHttpResponseAsync<List<ArchiveNF525>>(response, apiArgs).ConfigureAwait(false);
				}
			}
			catch (System.Net.WebException webEx)
			{
				await HandleHttpErrorsAsync(webEx.Response as System.Net.HttpWebResponse).ConfigureAwait(false);
				// If an error is not handled, we throw :
				throw;
			}
		}

		/// <summary>
		/// Posts loginRequest as the request body and returns the ConnectedUserInfos deserialized
		/// from the reply. The preceding authentication step still runs when _AuthRequestInfo is
		/// set, and the existing _AuthInfo header is still attached.
		/// </summary>
		public ConnectedUserInfos ServicePostLogin(LoginRequest loginRequest, CancellationToken ct = default, RestJsonApiArgs apiArgs = null)
		{
			var uri = GetCompleteURL("Service/Login", null);

			if (_AuthRequestInfo != null)
			{
				Authenticate(ct);
			}
			var req = System.Net.WebRequest.CreateHttp(uri);
			// This is the only method here that uses POST, because it is the only one that sends a
			// body.
			req.Method = "POST";
			req.KeepAlive = true;
			req.Timeout = _DefaultTimeout;
			req.ReadWriteTimeout = req.Timeout;
			req.ContinueTimeout = 0;
			req.UserAgent = this._UserAgent;
			req.Accept = "application/json";
			req.AllowAutoRedirect = false;
			if (this._CustomCertValidation)
			{
				req.ServerCertificateValidationCallback = CustomCertificateValidation;
			}
			if (apiArgs != null)
			{
				if (apiArgs.Timeout != null)
				{
					req.Timeout = apiArgs.Timeout.Value;
					req.ReadWriteTimeout = apiArgs.Timeout.Value;
				}
				if (apiArgs.AllowReadStreamBuffering != null)
					req.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
				if (apiArgs.AllowWriteStreamBuffering != null)
					req.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
			}
			var auth = this._AuthInfo;
			if (auth != null)
			{
				if (auth.Value != null)
				{
					req.Headers.Add(auth.Header, auth.Value);
				}
			}
			// Expect100Continue is set on the ServicePoint, which is shared by requests to the
			// same host, so the setting also affects later requests through that ServicePoint. The
			// body is then sent without waiting for a 100-Continue reply.
			req.ServicePoint.Expect100Continue = false;
			// The body is written before GetResponse. This call sits outside the try, so a
			// WebException raised while sending is not passed to HandleHttpErrors.
			SendRequestBody(req, loginRequest);
			try
			{
				using (System.Net.HttpWebResponse response = req.GetResponse() as System.Net.HttpWebResponse)
				{
					if (apiArgs != null && apiArgs.XferInfo != null) { FillTransferInfo(apiArgs.XferInfo, response); }
					// The login result is only deserialized and returned here; nothing in this
					// method stores it on the client.
					return HandleHttpResponse<ConnectedUserInfos>(response, apiArgs);
				}
			}
			catch (System.Net.WebException webEx)
			{
				HandleHttpErrors(webEx.Response as System.Net.HttpWebResponse);
				// If an error is not handled, we throw :
				throw;
			}
		}
	}
}
