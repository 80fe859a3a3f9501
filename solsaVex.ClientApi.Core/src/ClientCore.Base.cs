/*
 * A JSON-over-HTTP client built on HttpWebRequest. A path and QueryArg list become a full URL, and
 * a body goes out as UTF-8 JSON or as a raw stream. The reply comes back as text, as an object
 * read by Json.NET, or as a stream passed to a callback. Error statuses become ApiException before
 * any body is read. When a login is given, the first sign-in posts it once to Service/Login and
 * keeps the token as a Bearer header, with _AuthLock making concurrent first callers wait. Each
 * helper has a blocking and an awaitable twin that behave alike.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using Newtonsoft.Json;

using RepClient.Api;
using TemplateObjet.API;
using ApiPolaris.Core.Models;
using ApiPolaris.RestApi;

namespace solsaVex.ClientApi.Core
{
	/// <summary>
	/// Constructor, fields and request helpers shared by every endpoint of the client.
	/// </summary>
	public partial class ClientCore : IApiClient, IDisposable
	{
		/// <summary>
		/// One argument of the query string.
		/// </summary>
		public class QueryArg
		{
			public string Name { get; set; }
			/// <summary>
			/// May be null (the argument is then left out), a single value, or any non-string
			/// collection, which repeats the argument once for each non-null item.
			/// </summary>
			public object Value { get; set; }
		}

		/// <summary>
		/// The header that authenticates the calls once signed in.
		/// </summary>
		public class AuthInfo
		{
			public string Header { get; set; }
			public string Value { get; set; }
		}

		/// <summary>
		/// The helpers dispose the stream as soon as the callback, or its task, ends, so a callback
		/// must finish with it before it returns.
		/// </summary>
		public delegate void SendStreamCallback(Stream requestStream);
		public delegate Task SendStreamAsyncCallback(Stream requestStream);
		public delegate void ReceiveStreamCallback(Stream responseStream);
		public delegate Task ReceiveStreamAsyncCallback(Stream responseStream);

		private readonly string _BaseUrl;
		private readonly LoginRequest _AuthRequestInfo;
		private AuthInfo _AuthInfo;
		/// <summary>
		/// In milliseconds, so 100 s, applied to the whole request and to each read or write.
		/// </summary>
		private readonly int _DefaultTimeout = 100000;
		private readonly string _UserAgent = "solsaVex.ClientApi.Core";
		private readonly bool _CustomCertValidation;
		private readonly string _CertThumbprint;
		/// <summary>
		/// Initial and maximum count of 1, so it works as a mutex that can also be awaited.
		/// </summary>
		private readonly SemaphoreSlim _AuthLock = new SemaphoreSlim(1, 1);

		/// <summary>
		/// baseUrl is the service's address (http://host:port/). With a login, every call signs in
		/// first (once). With a certificate thumbprint, that certificate is accepted even when the
		/// system does not trust it.
		/// </summary>
		public ClientCore(string baseUrl, string login = null, string password = null, string certThumbprint = null)
		{
			_BaseUrl = baseUrl.EndsWith("/") ? baseUrl : baseUrl + "/";
			if(login!=null)
				_AuthRequestInfo = new LoginRequest() { Login = login, Password = password };
			_CertThumbprint = certThumbprint;
			// The custom callback is installed only when a thumbprint exists, which is why
			// CustomCertificateValidation can call Replace on it.
			_CustomCertValidation = certThumbprint!=null;
		}

		/// <summary>
		/// Base address plus path, then each argument encoded: a null is left out, an enum goes by
		/// name, a date in ISO 8601, a list as one argument per item, another object as JSON.
		/// </summary>
		private string GetCompleteURL(string path, QueryArg[] args = null)
		{
			var url = new StringBuilder(_BaseUrl).Append(path);
			// The first pair written gets '?' and every later one gets '&', so skipped nulls never
			// leave a stray separator.
			var sep = '?';
			if(args!=null)
			{
				foreach(var arg in args)
				{
					// A string is itself an IEnumerable of char, so it is excluded here to keep it
					// from being sent one character at a time. Name "ids" with new[]{1,2} gives
					// "?ids=1&ids=2".
					var values = arg.Value is IEnumerable && !(arg.Value is string) ? (IEnumerable)arg.Value : new[] { arg.Value };
					foreach(var value in values)
					{
						if(value==null)
							continue;
						url.Append(sep).Append(HttpUtility.UrlEncode(arg.Name)).Append('=').Append(HttpUtility.UrlEncode(FormatQueryValue(value)));
						sep = '&';
					}
				}
			}
			return url.ToString();
		}

		private static string FormatQueryValue(object value)
		{
			// Checks run in order and the first match wins. Enum and DateTime are also
			// IConvertible, so they are caught first to get the member name and the round-trip "o"
			// format.
			if(value is string || value is Enum)
				return value.ToString();
			// Convert.ToString(true) would give "True", so lowercase is written out explicitly.
			if(value is bool)
				return (bool)value ? "true" : "false";
			if(value is DateTime)
				return ((DateTime)value).ToString("o", CultureInfo.InvariantCulture);
			if(value is DateTimeOffset)
				return ((DateTimeOffset)value).ToString("o", CultureInfo.InvariantCulture);
			// The invariant culture keeps the dot: 1.5m gives "1.5" even under a French culture.
			if(value is IConvertible)
				return Convert.ToString(value, CultureInfo.InvariantCulture);
			return JsonConvert.SerializeObject(value);
		}

		/// <summary>
		/// Signs in with the constructor's credentials unless already signed in, and keeps the
		/// header that authenticates the following calls.
		/// </summary>
		private void Authenticate(CancellationToken ct)
		{
			// The wait sits before the try, so a cancelled wait throws without releasing a slot it
			// never took.
			_AuthLock.Wait(ct);
			try
			{
				// This is checked again inside the lock, so callers queued behind the first
				// sign-in return without logging in again. A failed sign-in leaves the value null,
				// and the next call retries.
				if(_AuthInfo!=null)
					return;
				var request = CreateLoginRequest();
				SendRequestBody(request, _AuthRequestInfo);
				try
				{
					using(var response = request.GetResponse() as HttpWebResponse)
						KeepAuthInfo(HandleHttpResponse<ConnectedUserInfos>(response, null));
				}
				catch(WebException ex)
				{
					// Error statuses arrive as WebException. When the exception carries a response
					// of 400 or above, that response becomes an ApiException; otherwise, as with a
					// network failure that has no response, the WebException is rethrown.
					HandleHttpErrors(ex.Response as HttpWebResponse);
					throw;
				}
			}
			finally
			{
				_AuthLock.Release();
			}
		}

		private async Task AuthenticateAsync(CancellationToken ct)
		{
			await _AuthLock.WaitAsync(ct).ConfigureAwait(false);
			try
			{
				if(_AuthInfo!=null)
					return;
				var request = CreateLoginRequest();
				await SendRequestBodyAsync(request, _AuthRequestInfo).ConfigureAwait(false);
				try
				{
					using(var response = await request.GetResponseAsync().ConfigureAwait(false) as HttpWebResponse)
						KeepAuthInfo(await HandleHttpResponseAsync<ConnectedUserInfos>(response, null).ConfigureAwait(false));
				}
				catch(WebException ex)
				{
					await HandleHttpErrorsAsync(ex.Response as HttpWebResponse).ConfigureAwait(false);
					throw;
				}
			}
			finally
			{
				_AuthLock.Release();
			}
		}

		private HttpWebRequest CreateLoginRequest()
		{
			var request = WebRequest.CreateHttp(GetCompleteURL("Service/Login"));
			request.Method = "POST";
			request.Timeout = _DefaultTimeout;
			request.ReadWriteTimeout = request.Timeout;
			request.UserAgent = _UserAgent;
			request.Accept = "application/json";
			// Redirects are not followed. A 3xx status is below 400, so it passes HandleHttpErrors
			// and its body is read as the login reply.
			request.AllowAutoRedirect = false;
			if(_CustomCertValidation)
				request.ServerCertificateValidationCallback = CustomCertificateValidation;
			// The body is sent at once rather than after a 100-Continue reply. This setting
			// belongs to the ServicePoint that all requests to the same host share.
			request.ServicePoint.Expect100Continue = false;
			return request;
		}

		private void KeepAuthInfo(ConnectedUserInfos user)
		{
			_AuthInfo = new AuthInfo() { Header = "Authorization", Value = "Bearer " + user.Token };
		}

		/// <summary>
		/// A certificate the system trusts is accepted, and so is the one whose thumbprint was given
		/// to the constructor.
		/// </summary>
		private bool CustomCertificateValidation(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
		{
			// A certificate with no policy errors passes. Otherwise only a thumbprint match is
			// accepted, whatever the error, with spaces dropped and case ignored, so "ab cd 12"
			// matches "ABCD12".
			if(sslPolicyErrors==SslPolicyErrors.None)
				return true;
			return certificate!=null && string.Equals(new X509Certificate2(certificate).Thumbprint, _CertThumbprint.Replace(" ", ""), StringComparison.OrdinalIgnoreCase);
		}

		private void FillTransferInfo(RestJsonXferInfo xferInfo, HttpWebResponse response)
		{
			if(response==null)
				return;
			xferInfo.StatusCode = (int)response.StatusCode;
			xferInfo.ContentType = response.ContentType;
			xferInfo.ContentLength = response.ContentLength;
			xferInfo.ResponseUri = response.ResponseUri;
		}

		private T HandleHttpResponse<T>(HttpWebResponse response, RestJsonApiArgs apiArgs)
		{
			var body = HandleHttpResponseString(response, apiArgs);
			// The body is null only when there was no response; otherwise the JSON text is
			// deserialised into T.
			return body==null ? default(T) : JsonConvert.DeserializeObject<T>(body);
		}

		private async Task<T> HandleHttpResponseAsync<T>(HttpWebResponse response, RestJsonApiArgs apiArgs)
		{
			var body = await HandleHttpResponseStringAsync(response, apiArgs).ConfigureAwait(false);
			return body==null ? default(T) : JsonConvert.DeserializeObject<T>(body);
		}

		private string HandleHttpResponseString(HttpWebResponse response, RestJsonApiArgs apiArgs)
		{
			HandleHttpErrors(response);
			if(response==null)
				return null;
			using(var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
				return reader.ReadToEnd();
		}

		private async Task<string> HandleHttpResponseStringAsync(HttpWebResponse response, RestJsonApiArgs apiArgs)
		{
			await HandleHttpErrorsAsync(response).ConfigureAwait(false);
			if(response==null)
				return null;
			using(var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
				return await reader.ReadToEndAsync().ConfigureAwait(false);
		}

		private void HandleHttpResponseStream(HttpWebResponse response, ReceiveStreamCallback callback, RestJsonApiArgs apiArgs)
		{
			HandleHttpErrors(response);
			if(response==null)
				return;
			using(var stream = response.GetResponseStream())
				callback(stream);
		}

		private async Task HandleHttpResponseStreamAsync(HttpWebResponse response, ReceiveStreamAsyncCallback callback, RestJsonApiArgs apiArgs)
		{
			await HandleHttpErrorsAsync(response).ConfigureAwait(false);
			if(response==null)
				return;
			using(var stream = response.GetResponseStream())
				await callback(stream).ConfigureAwait(false);
		}

		/// <summary>
		/// An error status (400 and above) becomes an ApiException with the server's message. A
		/// missing response is left to the caller, which rethrows its WebException.
		/// </summary>
		private void HandleHttpErrors(HttpWebResponse response)
		{
			// Statuses below 400 return quietly; a 404, for example, throws ApiException(404,
			// body).
			if(response==null || (int)response.StatusCode<400)
				return;
			using(var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
				throw new ApiException((int)response.StatusCode, reader.ReadToEnd());
		}

		private async Task HandleHttpErrorsAsync(HttpWebResponse response)
		{
			if(response==null || (int)response.StatusCode<400)
				return;
			using(var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
				throw new ApiException((int)response.StatusCode, await reader.ReadToEndAsync().ConfigureAwait(false));
		}

		/// <summary>
		/// A string body goes as given, any other body as JSON.
		/// </summary>
		private void SendRequestBody(HttpWebRequest request, object body)
		{
			var bytes = EncodeBody(request, body);
			using(var stream = request.GetRequestStream())
				stream.Write(bytes, 0, bytes.Length);
		}

		private async Task SendRequestBodyAsync(HttpWebRequest request, object body)
		{
			var bytes = EncodeBody(request, body);
			using(var stream = await request.GetRequestStreamAsync().ConfigureAwait(false))
				await stream.WriteAsync(bytes, 0, bytes.Length).ConfigureAwait(false);
		}

		private static byte[] EncodeBody(HttpWebRequest request, object body)
		{
			// A string is taken as ready-made JSON and sent unchanged. A null body is not a
			// string, so it serialises to the text "null".
			var bytes = Encoding.UTF8.GetBytes(body as string ?? JsonConvert.SerializeObject(body));
			request.ContentType = "application/json; charset=utf-8";
			// The length is counted in bytes, not characters ("é" counts 2), and it must be set
			// before GetRequestStream is called.
			request.ContentLength = bytes.Length;
			return bytes;
		}

		private void SendRequestStream(HttpWebRequest request, SendStreamCallback callback)
		{
			request.ContentType = "application/octet-stream";
			using(var stream = request.GetRequestStream())
				callback(stream);
		}

		private async Task SendRequestStreamAsync(HttpWebRequest request, SendStreamAsyncCallback callback)
		{
			request.ContentType = "application/octet-stream";
			using(var stream = await request.GetRequestStreamAsync().ConfigureAwait(false))
				await callback(stream).ConfigureAwait(false);
		}

		public void Dispose()
		{
			// The semaphore is disposed here, so any later sign-in attempt throws
			// ObjectDisposedException.
			_AuthInfo = null;
			_AuthLock.Dispose();
		}
	}
}
