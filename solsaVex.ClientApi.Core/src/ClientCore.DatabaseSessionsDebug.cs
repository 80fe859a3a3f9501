/*
 * Sends HTTP requests for service endpoints covering database backup and maintenance, benchmarks,
 * session closing, connected users, debug control and database information, each in a blocking
 * form and an awaited form. Every method follows the same order: build the URL with any query
 * arguments, authenticate when _AuthRequestInfo is set, create a fresh HttpWebRequest and apply
 * the shared defaults (_DefaultTimeout, _UserAgent, _CustomCertValidation), let apiArgs override
 * them, then attach the _AuthInfo header. POST methods next disable Expect: 100-continue and write
 * their body. Finally the response is awaited or read, XferInfo is filled if requested, and the
 * response is either parsed into a typed result or only checked. Any WebException goes through the
 * error handler and is then rethrown.
 */
using System;
using RepClient.Api;
using TemplateObjet.API;

namespace solsaVex.ClientApi.Core
{
  using System.Net;

  /// <summary>
  /// API Core Client
  /// </summary>
  public partial class ClientCore : IApiClient, IDisposable
  {
    // ===============================================================
    /// <summary>
    /// Gets the information of the current database backup
    /// </summary>
    /// <param name="ct">A cancellation token which can be used to cancel the request.</param>
    /// <param name="apiArgs">Api transaction args.</param>
    /// <returns>A <see cref="Task"/> representing the asynchronous operation.</returns>
    /// <exception cref="T:ApiPolaris.RestApi.ApiException">A server side error occurred.</exception>
    public async System.Threading.Tasks.Task<ApiPolaris.Core.Models.BackupInfo> ServiceGetBddCurrentBackupAsync(System.Threading.CancellationToken ct = default(System.Threading.CancellationToken), TemplateObjet.API.RestJsonApiArgs apiArgs = default(TemplateObjet.API.RestJsonApiArgs))
    {
    // No query arguments are passed here, unlike the benchmark, session and debug calls, which
    // hand GetCompleteURL a QueryArg array.
    var uri = GetCompleteURL("Service/BddCurrentBackup");
    // Authentication runs only when _AuthRequestInfo is set. It runs before _AuthInfo is read
    // below, so the header attached to this request reflects whatever state that step leaves. The
    // cancellation token is handed only to this step, not to the HTTP exchange.
    if (_AuthRequestInfo != null)
      await AuthenticateAsync(ct).ConfigureAwait(false);

    // CreateHttp builds a new HttpWebRequest on every call, so no settings carry over from a
    // previous request object. KeepAlive still lets the underlying connection be pooled.
    var Req = System.Net.HttpWebRequest.CreateHttp(uri);

    Req.Method = "GET";
    Req.KeepAlive = true;
    // HttpWebRequest takes _DefaultTimeout in milliseconds. Copying it into ReadWriteTimeout makes
    // the same limit cover stream reads and writes. For example, a default of 30000 gives 30000
    // for both, unless apiArgs.Timeout replaces them.
    Req.Timeout = _DefaultTimeout;
    Req.ReadWriteTimeout = Req.Timeout;
    // A ContinueTimeout of 0 means the request never pauses waiting for a 100-Continue reply
    // before sending a body.
    Req.ContinueTimeout = 0;
    Req.UserAgent = _UserAgent;
    Req.Accept = "application/json";
    // Redirects are not followed automatically, so a 3xx status reaches the handling below instead
    // of being replaced by the redirect target's response.
    Req.AllowAutoRedirect = false;

    // The custom validation callback is attached to this request only when _CustomCertValidation
    // is on. Otherwise the default certificate checks apply.
    if (_CustomCertValidation)
      Req.ServerCertificateValidationCallback = CustomCertificateValidation;

    // apiArgs is optional, and null keeps every default set above. Each override applies only when
    // its nullable field has a value, so an args object with only XferInfo set changes no request
    // settings.
    if (apiArgs != null)
    {
      if (apiArgs.Timeout.HasValue)
      {
        // A per-call timeout replaces both limits together. For example, Timeout = 5000 gives 5
        // seconds for the response wait and for each stream read or write, whatever
        // _DefaultTimeout holds.
        Req.Timeout = apiArgs.Timeout.Value;
        Req.ReadWriteTimeout = apiArgs.Timeout.Value;
      }

      if (apiArgs.AllowReadStreamBuffering.HasValue)
        Req.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;

      if (apiArgs.AllowWriteStreamBuffering.HasValue)
        Req.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
    }
    // The field is read once into a local, so the null checks and the Header/Value pair all come
    // from the same object even if _AuthInfo is replaced on another thread in between. The header
    // is added only when both the object and its Value are non-null.
    var auth = _AuthInfo;
    if (auth != null && auth.Value != null)
      Req.Headers.Add(auth.Header, auth.Value);

    try
    {
      // await binds tighter than as, so it is the awaited WebResponse that is cast. The using
      // block disposes the response, and with it its stream, once the result has been produced.
      using (var response = await Req.GetResponseAsync().ConfigureAwait(false) as HttpWebResponse)
      {
        // Transfer details are recorded before the response content is handled, so XferInfo is
        // filled even when the typed handling afterwards throws.
        if (apiArgs != null &&
            apiArgs.XferInfo != null)
        {
          FillTransferInfo(apiArgs.XferInfo, response);
        }

        // The await sits inside the using block, so the response stays open until
        // HandleHttpResponseAsync has finished with it. That method also receives apiArgs.
        return await HandleHttpResponseAsync<ApiPolaris.Core.Models.BackupInfo>(response, apiArgs).ConfigureAwait(false);
      }
    }
    catch (WebException e)
    {
      // GetResponseAsync throws WebException for 4xx and 5xx statuses and for failures with no
      // reply at all, such as a timeout or refused connection. In that last case e.Response is
      // null, and null is what the handler receives.
      await HandleHttpErrorsAsync(e.Response as HttpWebResponse).ConfigureAwait(false);
      // If the error handler returns instead of throwing, the original WebException is rethrown
      // with its stack trace intact. A failed call therefore never completes normally on this
      // path.
      throw;
    }
    }

    /// <summary>
    /// Maintenance bdd
    /// </summary>
    /// <param name="opts">BddMaintenanceOptions</param>
    /// <param name="ct">A cancellation token which can be used to cancel the request.</param>
    /// <param name="apiArgs">Api transaction args.</param>
    /// <exception cref="T:ApiPolaris.RestApi.ApiException">A server side error occurred.</exception>
    public void ServicePostBddMaintenance(ApiPolaris.Core.Models.BddMaintenanceOptions opts, System.Threading.CancellationToken ct = default(System.Threading.CancellationToken), TemplateObjet.API.RestJsonApiArgs apiArgs = default(TemplateObjet.API.RestJsonApiArgs))
    {
    // This is the blocking twin of ServicePostBddMaintenanceAsync below. It uses the same
    // endpoint, headers and settings, but each network step holds the calling thread.
    var uri = GetCompleteURL("Service/BddMaintenance");
    if (_AuthRequestInfo != null)
      Authenticate(ct);

    var Req = System.Net.HttpWebRequest.CreateHttp(uri);

    Req.Method = "POST";
    Req.KeepAlive = true;
    Req.Timeout = _DefaultTimeout;
    Req.ReadWriteTimeout = Req.Timeout;
    Req.ContinueTimeout = 0;
    Req.UserAgent = _UserAgent;
    Req.Accept = "application/json";
    Req.AllowAutoRedirect = false;

    if (_CustomCertValidation)
      Req.ServerCertificateValidationCallback = CustomCertificateValidation;

    if (apiArgs != null)
    {
      // One value drives both limits, so a caller cannot lengthen the wait for the response
      // without also lengthening each body write and read.
      if (apiArgs.Timeout.HasValue)
      {
        Req.Timeout = apiArgs.Timeout.Value;
        Req.ReadWriteTimeout = apiArgs.Timeout.Value;
      }

      if (apiArgs.AllowReadStreamBuffering.HasValue)
        Req.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;

      // Write buffering matters here because a body is sent. When it is turned off, HttpWebRequest
      // needs a content length or chunked mode set before the body is written.
      if (apiArgs.AllowWriteStreamBuffering.HasValue)
        Req.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
    }
    var auth = _AuthInfo;
    if (auth != null && auth.Value != null)
      Req.Headers.Add(auth.Header, auth.Value);

    // This must be set before the body is written, because the Expect header is decided when the
    // request stream is opened. It is set on the ServicePoint, which is shared by requests to the
    // same host, so other requests through that endpoint are affected too.
    Req.ServicePoint.Expect100Continue = false;

    // opts becomes the request body. The write happens outside the try block, so an exception
    // while opening or writing the request stream propagates directly, without passing through
    // HandleHttpErrors.
    SendRequestBody(Req, opts);

    try
    {
      // GetResponse blocks until the response headers arrive or Timeout expires. A 4xx or 5xx
      // status surfaces as a WebException caught below rather than as a response here.
      using (var response = Req.GetResponse() as HttpWebResponse)
      {
        if (apiArgs != null &&
            apiArgs.XferInfo != null)
        {
          FillTransferInfo(apiArgs.XferInfo, response);
        }

        // No response content is read for this call. HandleHttpErrors is the only check applied to
        // a response that GetResponse returned without throwing, such as a 3xx status left
        // unfollowed.
        HandleHttpErrors(response);
        return;
      }
    }
    catch (WebException e)
    {
      // The blocking error path mirrors the awaited one. The handler sees the error response, or
      // null when no reply arrived, and the original exception is rethrown if the handler returns.
      HandleHttpErrors(e.Response as HttpWebResponse);
      throw;
    }
    }

    /// <summary>
    /// Maintenance bdd
    /// </summary>
    /// <param name="opts">BddMaintenanceOptions</param>
    /// <param name="ct">A cancellation token which can be used to cancel the request.</param>
    /// <param name="apiArgs">Api transaction args.</param>
    /// <returns>A <see cref="Task"/> representing the asynchronous operation.</returns>
    /// <exception cref="T:ApiPolaris.RestApi.ApiException">A server side error occurred.</exception>
    public async System.Threading.Tasks.Task ServicePostBddMaintenanceAsync(ApiPolaris.Core.Models.BddMaintenanceOptions opts, System.Threading.CancellationToken ct = default(System.Threading.CancellationToken), TemplateObjet.API.RestJsonApiArgs apiArgs = default(TemplateObjet.API.RestJsonApiArgs))
    {
    // This targets the same endpoint as ServicePostBddMaintenance above.
    var uri = GetCompleteURL("Service/BddMaintenance");
    if (_AuthRequestInfo != null)
      await AuthenticateAsync(ct).ConfigureAwait(false);

    var request = System.Net.HttpWebRequest.CreateHttp(uri);

    request.Method = "POST";
    request.KeepAlive = true;
    request.Timeout = _DefaultTimeout;
    request.ReadWriteTimeout = request.Timeout;
    request.ContinueTimeout = 0;
    request.UserAgent = _UserAgent;
    request.Accept = "application/json";
    request.AllowAutoRedirect = false;

    if (_CustomCertValidation)
      request.ServerCertificateValidationCallback = CustomCertificateValidation;

    if (apiArgs != null)
    {
      if (apiArgs.Timeout.HasValue)
      {
        request.Timeout = apiArgs.Timeout.Value;
        request.ReadWriteTimeout = apiArgs.Timeout.Value;
      }

      if (apiArgs.AllowReadStreamBuffering.HasValue)
        request.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;

      if (apiArgs.AllowWriteStreamBuffering.HasValue)
        request.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
    }
    var auth = _AuthInfo; 
	if (auth != null && auth.Value != null) 
		request.Headers.Add(auth.Header, auth.Value); 

    // As in the blocking version, this must come before the request stream is opened by the body
    // write below.
    request.ServicePoint.Expect100Continue = false;

    // The body write is awaited to completion before GetResponseAsync starts, because the request
    // is submitted only after its stream has been written. It also sits outside the try block, so
    // failures here skip HandleHttpErrorsAsync.
    await SendRequestBodyAsync(request, opts).ConfigureAwait(false);

    try
    {
      using (var response = await request.GetResponseAsync().ConfigureAwait(false) as HttpWebResponse)
      {
        if (apiArgs != null &&
            apiArgs.XferInfo != null)
        {
          FillTransferInfo(apiArgs.XferInfo, response);
        }

        // The task completes without a value. Success means this check returned without throwing.
        await HandleHttpErrorsAsync(response).ConfigureAwait(false);
        return;
      }
    }
    catch (WebException e)
    {
      // When e.Response is null, for example after a connection failure, the handler gets null and
      // the WebException is rethrown afterwards.
      await HandleHttpErrorsAsync(e.Response as HttpWebResponse).ConfigureAwait(false);
      throw;
    }
    }

    /// <summary>
    /// Execute benchmark script
    /// </summary>
    /// <param name="nbUsers">Number of users to open</param>
    /// <param name="testDuration">Time in seconds between benchmark execution (0 = end benchmark)</param>
    /// <param name="ct">A cancellation token which can be used to cancel the request.</param>
    /// <param name="apiArgs">Api transaction args.</param>
    /// <exception cref="T:ApiPolaris.RestApi.ApiException">A server side error occurred.</exception>
    public ApiPolaris.Core.Service.BenchmarkResult ServiceGetBenchmark(System.Int32 nbUsers = 10, System.Int32 testDuration = 20, System.Threading.CancellationToken ct = default(System.Threading.CancellationToken), TemplateObjet.API.RestJsonApiArgs apiArgs = default(TemplateObjet.API.RestJsonApiArgs))
    {
    // Both query arguments are always sent, including the defaults. A call with no arguments puts
    // nbUsers 10 and testDuration 20 into the URL built below. The array length must match the
    // number of entries assigned.
    var __args = new QueryArg[2];
    __args[0] = new QueryArg { Name = "nbUsers", Value = nbUsers };
    __args[1] = new QueryArg { Name = "testDuration", Value = testDuration };
    // GetCompleteURL receives the path and the argument array together. How the names and values
    // are written into the query string is decided there.
    var uri = GetCompleteURL("Service/Benchmark", __args);
    if (_AuthRequestInfo != null)
      Authenticate(ct);

    var Req = System.Net.HttpWebRequest.CreateHttp(uri);

    // This is a GET with no body. Unlike the POST calls, it makes no Expect100Continue change and
    // has no body-sending step.
    Req.Method = "GET";
    Req.KeepAlive = true;
    Req.Timeout = _DefaultTimeout;
    Req.ReadWriteTimeout = Req.Timeout;
    Req.ContinueTimeout = 0;
    Req.UserAgent = _UserAgent;
    Req.Accept = "application/json";
    Req.AllowAutoRedirect = false;

    if (_CustomCertValidation)
      Req.ServerCertificateValidationCallback = CustomCertificateValidation;

    if (apiArgs != null)
    {
      // The default Timeout also bounds this call. A longer limit for a benchmark run can come
      // only through apiArgs.Timeout.
      if (apiArgs.Timeout.HasValue)
      {
        Req.Timeout = apiArgs.Timeout.Value;
        Req.ReadWriteTimeout = apiArgs.Timeout.Value;
      }

      if (apiArgs.AllowReadStreamBuffering.HasValue)
        Req.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;

      if (apiArgs.AllowWriteStreamBuffering.HasValue)
        Req.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
    }
    var auth = _AuthInfo;
    if (auth != null && auth.Value != null)
      Req.Headers.Add(auth.Header, auth.Value);

    try
    {
      // This blocks on the same Timeout as the other synchronous calls. A WebException for an
      // error status leaves this block at once, and the response is not disposed here.
      using (var response = Req.GetResponse() as HttpWebResponse)
      {
        if (apiArgs != null &&
            apiArgs.XferInfo != null)
        {
          FillTransferInfo(apiArgs.XferInfo, response);
        }

        // HandleHttpResponse is the blocking typed reader. Note that the result type,
        // BenchmarkResult, comes from the Service namespace, whereas the other results come from
        // Models.
        return HandleHttpResponse<ApiPolaris.Core.Service.BenchmarkResult>(response, apiArgs);
      }
    }
    catch (WebException e)
    {
      // The blocking handler sees the error response, or null, before the WebException is rethrown
      // unchanged.
      HandleHttpErrors(e.Response as HttpWebResponse);
      throw;
    }
    }

    /// <summary>
    /// Execute benchmark script
    /// </summary>
    /// <param name="nbUsers">Number of users to open</param>
    /// <param name="testDuration">Time in seconds between benchmark execution (0 = end benchmark)</param>
    /// <param name="ct">A cancellation token which can be used to cancel the request.</param>
    /// <param name="apiArgs">Api transaction args.</param>
    /// <returns>A <see cref="Task"/> representing the asynchronous operation.</returns>
    /// <exception cref="T:ApiPolaris.RestApi.ApiException">A server side error occurred.</exception>
    public async System.Threading.Tasks.Task<ApiPolaris.Core.Service.BenchmarkResult> ServiceGetBenchmarkAsync(System.Int32 nbUsers = 10, System.Int32 testDuration = 20, System.Threading.CancellationToken ct = default(System.Threading.CancellationToken), TemplateObjet.API.RestJsonApiArgs apiArgs = default(TemplateObjet.API.RestJsonApiArgs))
    {
    // The arguments are built in the same order as in ServiceGetBenchmark, nbUsers then
    // testDuration, so both variants produce the same URL for the same inputs.
    var __args = new QueryArg[2];
    __args[0] = new QueryArg { Name = "nbUsers", Value = nbUsers };
    __args[1] = new QueryArg { Name = "testDuration", Value = testDuration };
    var uri = GetCompleteURL("Service/Benchmark", __args);
    // Authentication is awaited before the request exists, so cancelling ct at this point stops
    // the call before any benchmark request is sent.
    if (_AuthRequestInfo != null)
      await AuthenticateAsync(ct).ConfigureAwait(false);

    var Req = System.Net.HttpWebRequest.CreateHttp(uri);

    Req.Method = "GET";
    Req.KeepAlive = true;
    Req.Timeout = _DefaultTimeout;
    Req.ReadWriteTimeout = Req.Timeout;
    Req.ContinueTimeout = 0;
    Req.UserAgent = _UserAgent;
    Req.Accept = "application/json";
    Req.AllowAutoRedirect = false;

    if (_CustomCertValidation)
      Req.ServerCertificateValidationCallback = CustomCertificateValidation;

    if (apiArgs != null)
    {
      if (apiArgs.Timeout.HasValue)
      {
        Req.Timeout = apiArgs.Timeout.Value;
        Req.ReadWriteTimeout = apiArgs.Timeout.Value;
      }

      if (apiArgs.AllowReadStreamBuffering.HasValue)
        Req.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;

      if (apiArgs.AllowWriteStreamBuffering.HasValue)
        Req.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
    }
    var auth = _AuthInfo;
    if (auth != null && auth.Value != null)
      Req.Headers.Add(auth.Header, auth.Value);

    try
    {
      // This awaits the same benchmark GET as the blocking variant. The cast and disposal follow
      // the pattern of the backup call.
      using (var response = await Req.GetResponseAsync().ConfigureAwait(false) as HttpWebResponse)
      {
        if (apiArgs != null &&
            apiArgs.XferInfo != null)
        {
          FillTransferInfo(apiArgs.XferInfo, response);
        }

        // The typed result is produced before the using block disposes the response.
        return await HandleHttpResponseAsync<ApiPolaris.Core.Service.BenchmarkResult>(response, apiArgs).ConfigureAwait(false);
      }
    }
    catch (WebException e)
    {
      // Failures rethrow the original WebException after the handler runs, as in the other awaited
      // methods.
      await HandleHttpErrorsAsync(e.Response as HttpWebResponse).ConfigureAwait(false);
      throw;
    }
    }

    /// <summary>
    /// CloseSession
    /// </summary>
    /// <param name="body"></param>
    /// <param name="sessionId"></param>
    /// <param name="legacySession"></param>
    /// <param name="ct">A cancellation token which can be used to cancel the request.</param>
    /// <param name="apiArgs">Api transaction args.</param>
    /// <exception cref="T:ApiPolaris.RestApi.ApiException">A server side error occurred.</exception>
    public void ServicePostCloseSession(System.String body, System.Int32 sessionId, System.Boolean legacySession = false, System.Threading.CancellationToken ct = default(System.Threading.CancellationToken), TemplateObjet.API.RestJsonApiArgs apiArgs = default(TemplateObjet.API.RestJsonApiArgs))
    {
    // sessionId and legacySession travel in the query string, while the string body is sent as the
    // request content. legacySession is sent even when it is left at false.
    var __args = new QueryArg[2];
    __args[0] = new QueryArg { Name = "sessionId", Value = sessionId };
    __args[1] = new QueryArg { Name = "legacySession", Value = legacySession };
    var uri = GetCompleteURL("Service/CloseSession", __args);
    if (_AuthRequestInfo != null)
      Authenticate(ct);

    var Req = System.Net.HttpWebRequest.CreateHttp(uri);

    Req.Method = "POST";
    Req.KeepAlive = true;
    Req.Timeout = _DefaultTimeout;
    Req.ReadWriteTimeout = Req.Timeout;
    Req.ContinueTimeout = 0;
    Req.UserAgent = _UserAgent;
    Req.Accept = "application/json";
    Req.AllowAutoRedirect = false;

    if (_CustomCertValidation)
      Req.ServerCertificateValidationCallback = CustomCertificateValidation;

    if (apiArgs != null)
    {
      if (apiArgs.Timeout.HasValue)
      {
        Req.Timeout = apiArgs.Timeout.Value;
        Req.ReadWriteTimeout = apiArgs.Timeout.Value;
      }

      if (apiArgs.AllowReadStreamBuffering.HasValue)
        Req.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;

      if (apiArgs.AllowWriteStreamBuffering.HasValue)
        Req.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
    }
    var auth = _AuthInfo;
    if (auth != null && auth.Value != null)
      Req.Headers.Add(auth.Header, auth.Value);

    // This is disabled before the body is written, as in the other POST calls.
    Req.ServicePoint.Expect100Continue = false;

    // The string is passed as is to SendRequestBody, which decides its encoding and content type.
    // It runs outside the try block.
    SendRequestBody(Req, body);

    try
    {
      using (var response = Req.GetResponse() as HttpWebResponse)
      {
        if (apiArgs != null &&
            apiArgs.XferInfo != null)
        {
          FillTransferInfo(apiArgs.XferInfo, response);
        }

        // Nothing is returned on success, and no response content is read. The only outcome is
        // whether HandleHttpErrors throws.
        HandleHttpErrors(response);
        return;
      }
    }
    catch (WebException e)
    {
      // The error response, or null when none arrived, goes to the handler first. Then the caught
      // WebException is rethrown.
      HandleHttpErrors(e.Response as HttpWebResponse);
      throw;
    }
    }

    /// <summary>
    /// CloseSession
    /// </summary>
    /// <param name="body"></param>
    /// <param name="sessionId"></param>
    /// <param name="legacySession"></param>
    /// <param name="ct">A cancellation token which can be used to cancel the request.</param>
    /// <param name="apiArgs">Api transaction args.</param>
    /// <returns>A <see cref="Task"/> representing the asynchronous operation.</returns>
    /// <exception cref="T:ApiPolaris.RestApi.ApiException">A server side error occurred.</exception>
    public async System.Threading.Tasks.Task ServicePostCloseSessionAsync(System.String body, System.Int32 sessionId, System.Boolean legacySession = false, System.Threading.CancellationToken ct = default(System.Threading.CancellationToken), TemplateObjet.API.RestJsonApiArgs apiArgs = default(TemplateObjet.API.RestJsonApiArgs))
    {
    // The query arguments match ServicePostCloseSession, so the blocking and awaited calls hit the
    // same URL for the same sessionId and legacySession.
    var __args = new QueryArg[2];
    __args[0] = new QueryArg { Name = "sessionId", Value = sessionId };
    __args[1] = new QueryArg { Name = "legacySession", Value = legacySession };
    var uri = GetCompleteURL("Service/CloseSession", __args);
    if (_AuthRequestInfo != null)
      await AuthenticateAsync(ct).ConfigureAwait(false);

    var request = System.Net.HttpWebRequest.CreateHttp(uri);

    request.Method = "POST";
    request.KeepAlive = true;
    request.Timeout = _DefaultTimeout;
    request.ReadWriteTimeout = request.Timeout;
    request.ContinueTimeout = 0;
    request.UserAgent = _UserAgent;
    request.Accept = "application/json";
    request.AllowAutoRedirect = false;

    if (_CustomCertValidation)
      request.ServerCertificateValidationCallback = CustomCertificateValidation;

    if (apiArgs != null)
    {
      if (apiArgs.Timeout.HasValue)
      {
        request.Timeout = apiArgs.Timeout.Value;
        request.ReadWriteTimeout = apiArgs.Timeout.Value;
      }

      if (apiArgs.AllowReadStreamBuffering.HasValue)
        request.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;

      if (apiArgs.AllowWriteStreamBuffering.HasValue)
        request.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
    }
    var auth = _AuthInfo; 
	if (auth != null && auth.Value != null) 
		request.Headers.Add(auth.Header, auth.Value); 

    request.ServicePoint.Expect100Continue = false;

    // The awaited body write finishes before the response is requested. An exception from it
    // propagates without passing through HandleHttpErrorsAsync.
    await SendRequestBodyAsync(request, body).ConfigureAwait(false);

    try
    {
      using (var response = await request.GetResponseAsync().ConfigureAwait(false) as HttpWebResponse)
      {
        if (apiArgs != null &&
            apiArgs.XferInfo != null)
        {
          FillTransferInfo(apiArgs.XferInfo, response);
        }

        // The response is checked and then discarded, because the task carries no value.
        await HandleHttpErrorsAsync(response).ConfigureAwait(false);
        return;
      }
    }
    catch (WebException e)
    {
      // This mirrors the other awaited POST methods: the handler runs first, then the original
      // exception is rethrown.
      await HandleHttpErrorsAsync(e.Response as HttpWebResponse).ConfigureAwait(false);
      throw;
    }
    }


    /// <summary>
    /// Get connected Users
    /// </summary>
    /// <param name="ct">A cancellation token which can be used to cancel the request.</param>
    /// <param name="apiArgs">Api transaction args.</param>
    /// <exception cref="T:ApiPolaris.RestApi.ApiException">A server side error occurred.</exception>
    public ApiPolaris.Core.Models.ConnectedUserInfos ServiceGetConnectedUser(System.Threading.CancellationToken ct = default(System.Threading.CancellationToken), TemplateObjet.API.RestJsonApiArgs apiArgs = default(TemplateObjet.API.RestJsonApiArgs))
    {
    // This GET takes no query arguments and returns ConnectedUserInfos parsed from the response.
    var uri = GetCompleteURL("Service/ConnectedUser");
    if (_AuthRequestInfo != null)
      Authenticate(ct);

    var Req = System.Net.HttpWebRequest.CreateHttp(uri);

    Req.Method = "GET";
    Req.KeepAlive = true;
    Req.Timeout = _DefaultTimeout;
    Req.ReadWriteTimeout = Req.Timeout;
    Req.ContinueTimeout = 0;
    Req.UserAgent = _UserAgent;
    Req.Accept = "application/json";
    Req.AllowAutoRedirect = false;

    if (_CustomCertValidation)
      Req.ServerCertificateValidationCallback = CustomCertificateValidation;

    if (apiArgs != null)
    {
      if (apiArgs.Timeout.HasValue)
      {
        Req.Timeout = apiArgs.Timeout.Value;
        Req.ReadWriteTimeout = apiArgs.Timeout.Value;
      }

      if (apiArgs.AllowReadStreamBuffering.HasValue)
        Req.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;

      if (apiArgs.AllowWriteStreamBuffering.HasValue)
        Req.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
    }
    var auth = _AuthInfo;
    if (auth != null && auth.Value != null)
      Req.Headers.Add(auth.Header, auth.Value);

    try
    {
      // This blocks until the server answers or Timeout elapses. Error statuses jump to the catch
      // block below.
      using (var response = Req.GetResponse() as HttpWebResponse)
      {
        if (apiArgs != null &&
            apiArgs.XferInfo != null)
        {
          FillTransferInfo(apiArgs.XferInfo, response);
        }

        // XferInfo has already been filled above, so transfer details are available even if the
        // typed read throws.
        return HandleHttpResponse<ApiPolaris.Core.Models.ConnectedUserInfos>(response, apiArgs);
      }
    }
    catch (WebException e)
    {
      // The caught exception is rethrown after the handler, whatever the handler does with a null
      // response.
      HandleHttpErrors(e.Response as HttpWebResponse);
      throw;
    }
    }

    /// <summary>
    /// Get connected Users
    /// </summary>
    /// <param name="ct">A cancellation token which can be used to cancel the request.</param>
    /// <param name="apiArgs">Api transaction args.</param>
    /// <returns>A <see cref="Task"/> representing the asynchronous operation.</returns>
    /// <exception cref="T:ApiPolaris.RestApi.ApiException">A server side error occurred.</exception>
    public async System.Threading.Tasks.Task<ApiPolaris.Core.Models.ConnectedUserInfos> ServiceGetConnectedUserAsync(System.Threading.CancellationToken ct = default(System.Threading.CancellationToken), TemplateObjet.API.RestJsonApiArgs apiArgs = default(TemplateObjet.API.RestJsonApiArgs))
    {
    // This is the awaited form of ServiceGetConnectedUser, with identical URL, headers and
    // overrides.
    var uri = GetCompleteURL("Service/ConnectedUser");
    if (_AuthRequestInfo != null)
      await AuthenticateAsync(ct).ConfigureAwait(false);

    var Req = System.Net.HttpWebRequest.CreateHttp(uri);

    Req.Method = "GET";
    Req.KeepAlive = true;
    Req.Timeout = _DefaultTimeout;
    Req.ReadWriteTimeout = Req.Timeout;
    Req.ContinueTimeout = 0;
    Req.UserAgent = _UserAgent;
    Req.Accept = "application/json";
    Req.AllowAutoRedirect = false;

    if (_CustomCertValidation)
      Req.ServerCertificateValidationCallback = CustomCertificateValidation;

    if (apiArgs != null)
    {
      if (apiArgs.Timeout.HasValue)
      {
        Req.Timeout = apiArgs.Timeout.Value;
        Req.ReadWriteTimeout = apiArgs.Timeout.Value;
      }

      if (apiArgs.AllowReadStreamBuffering.HasValue)
        Req.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;

      if (apiArgs.AllowWriteStreamBuffering.HasValue)
        Req.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
    }
    var auth = _AuthInfo;
    if (auth != null && auth.Value != null)
      Req.Headers.Add(auth.Header, auth.Value);

    try
    {
      // This awaits the response without blocking a thread. The using block closes it after the
      // typed read below.
      using (var response = await Req.GetResponseAsync().ConfigureAwait(false) as HttpWebResponse)
      {
        if (apiArgs != null &&
            apiArgs.XferInfo != null)
        {
          FillTransferInfo(apiArgs.XferInfo, response);
        }

        // The result is read inside the using block, so the response stream is still open for
        // HandleHttpResponseAsync.
        return await HandleHttpResponseAsync<ApiPolaris.Core.Models.ConnectedUserInfos>(response, apiArgs).ConfigureAwait(false);
      }
    }
    catch (WebException e)
    {
      await HandleHttpErrorsAsync(e.Response as HttpWebResponse).ConfigureAwait(false);
      throw;
    }
    }

    /// <summary>
    /// To Control the debug mode for a specific importation.
    /// </summary>
    /// <param name="traitmentId">Traitment ID</param>
    /// <param name="modeDebug">Specify if the debug mode is activated or not.</param>
    /// <param name="endDate">Specify when debug must be ended</param>
    /// <param name="ct">A cancellation token which can be used to cancel the request.</param>
    /// <param name="apiArgs">Api transaction args.</param>
    /// <exception cref="T:ApiPolaris.RestApi.ApiException">A server side error occurred.</exception>
    public void ServicePostControlDebug(System.UInt64 traitmentId, System.Boolean modeDebug, System.DateTime? endDate = default(System.DateTime?), System.Threading.CancellationToken ct = default(System.Threading.CancellationToken), TemplateObjet.API.RestJsonApiArgs apiArgs = default(TemplateObjet.API.RestJsonApiArgs))
    {
    // Only modeDebug and endDate are query arguments. traitmentId is not in the URL; it is sent as
    // the request body below. endDate is nullable and is placed in the array even when it has no
    // value, leaving GetCompleteURL to decide how an empty value is written.
    var __args = new QueryArg[2];
    __args[0] = new QueryArg { Name = "modeDebug", Value = modeDebug };
    __args[1] = new QueryArg { Name = "endDate", Value = endDate };
    // The URL is fixed once here. The later authentication does not change it.
    var uri = GetCompleteURL("Service/ControlDebug", __args);
    if (_AuthRequestInfo != null)
      Authenticate(ct);

    var Req = System.Net.HttpWebRequest.CreateHttp(uri);

    Req.Method = "POST";
    Req.KeepAlive = true;
    Req.Timeout = _DefaultTimeout;
    Req.ReadWriteTimeout = Req.Timeout;
    Req.ContinueTimeout = 0;
    Req.UserAgent = _UserAgent;
    Req.Accept = "application/json";
    Req.AllowAutoRedirect = false;

    if (_CustomCertValidation)
      Req.ServerCertificateValidationCallback = CustomCertificateValidation;

    if (apiArgs != null)
    {
      if (apiArgs.Timeout.HasValue)
      {
        Req.Timeout = apiArgs.Timeout.Value;
        Req.ReadWriteTimeout = apiArgs.Timeout.Value;
      }

      if (apiArgs.AllowReadStreamBuffering.HasValue)
        Req.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;

      if (apiArgs.AllowWriteStreamBuffering.HasValue)
        Req.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
    }
    var auth = _AuthInfo;
    if (auth != null && auth.Value != null)
      Req.Headers.Add(auth.Header, auth.Value);

    // This is set before SendRequestBody opens the request stream, since afterwards the Expect
    // header can no longer change.
    Req.ServicePoint.Expect100Continue = false;

    // The UInt64 traitmentId is the whole request body. Its serialization is left to
    // SendRequestBody.
    SendRequestBody(Req, traitmentId);

    try
    {
      using (var response = Req.GetResponse() as HttpWebResponse)
      {
        if (apiArgs != null &&
            apiArgs.XferInfo != null)
        {
          FillTransferInfo(apiArgs.XferInfo, response);
        }

        // Success is signalled only by this check returning. No response content is read.
        HandleHttpErrors(response);
        return;
      }
    }
    catch (WebException e)
    {
      // This is the blocking error path, followed by a rethrow of the caught WebException.
      HandleHttpErrors(e.Response as HttpWebResponse);
      throw;
    }
    }

    /// <summary>
    /// To Control the debug mode for a specific importation.
    /// </summary>
    /// <param name="traitmentId">Traitment ID</param>
    /// <param name="modeDebug">Specify if the debug mode is activated or not.</param>
    /// <param name="endDate">Specify when debug must be ended</param>
    /// <param name="ct">A cancellation token which can be used to cancel the request.</param>
    /// <param name="apiArgs">Api transaction args.</param>
    /// <returns>A <see cref="Task"/> representing the asynchronous operation.</returns>
    /// <exception cref="T:ApiPolaris.RestApi.ApiException">A server side error occurred.</exception>
    public async System.Threading.Tasks.Task ServicePostControlDebugAsync(System.UInt64 traitmentId, System.Boolean modeDebug, System.DateTime? endDate = default(System.DateTime?), System.Threading.CancellationToken ct = default(System.Threading.CancellationToken), TemplateObjet.API.RestJsonApiArgs apiArgs = default(TemplateObjet.API.RestJsonApiArgs))
    {
    // The arguments are built as in the blocking version, so modeDebug and endDate go in the query
    // string and traitmentId goes in the body.
    var __args = new QueryArg[2];
    __args[0] = new QueryArg { Name = "modeDebug", Value = modeDebug };
    __args[1] = new QueryArg { Name = "endDate", Value = endDate };
    var uri = GetCompleteURL("Service/ControlDebug", __args);
    if (_AuthRequestInfo != null)
      await AuthenticateAsync(ct).ConfigureAwait(false);

    var request = System.Net.HttpWebRequest.CreateHttp(uri);

    request.Method = "POST";
    request.KeepAlive = true;
    request.Timeout = _DefaultTimeout;
    request.ReadWriteTimeout = request.Timeout;
    request.ContinueTimeout = 0;
    request.UserAgent = _UserAgent;
    request.Accept = "application/json";
    request.AllowAutoRedirect = false;

    if (_CustomCertValidation)
      request.ServerCertificateValidationCallback = CustomCertificateValidation;

    if (apiArgs != null)
    {
      if (apiArgs.Timeout.HasValue)
      {
        request.Timeout = apiArgs.Timeout.Value;
        request.ReadWriteTimeout = apiArgs.Timeout.Value;
      }

      if (apiArgs.AllowReadStreamBuffering.HasValue)
        request.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;

      if (apiArgs.AllowWriteStreamBuffering.HasValue)
        request.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
    }
    var auth = _AuthInfo; 
	if (auth != null && auth.Value != null) 
		request.Headers.Add(auth.Header, auth.Value); 

    request.ServicePoint.Expect100Continue = false;

    // traitmentId is written as the body and awaited before the response is requested.
    await SendRequestBodyAsync(request, traitmentId).ConfigureAwait(false);

    try
    {
      using (var response = await request.GetResponseAsync().ConfigureAwait(false) as HttpWebResponse)
      {
        if (apiArgs != null &&
            apiArgs.XferInfo != null)
        {
          FillTransferInfo(apiArgs.XferInfo, response);
        }

        // The response is checked for errors and then disposed. The task completes without a
        // value.
        await HandleHttpErrorsAsync(response).ConfigureAwait(false);
        return;
      }
    }
    catch (WebException e)
    {
      // The awaited handler runs before the original WebException is rethrown.
      await HandleHttpErrorsAsync(e.Response as HttpWebResponse).ConfigureAwait(false);
      throw;
    }
    }

    /// <summary>
    /// Get database informations
    /// </summary>
    /// <param name="ct">A cancellation token which can be used to cancel the request.</param>
    /// <param name="apiArgs">Api transaction args.</param>
    /// <exception cref="T:ApiPolaris.RestApi.ApiException">A server side error occurred.</exception>
    public ApiPolaris.Core.Models.DbInfo ServiceGetDbInfos(System.Threading.CancellationToken ct = default(System.Threading.CancellationToken), TemplateObjet.API.RestJsonApiArgs apiArgs = default(TemplateObjet.API.RestJsonApiArgs))
    {
    // This GET takes no query arguments and returns a DbInfo parsed from the response.
    var uri = GetCompleteURL("Service/DbInfos");
    if (_AuthRequestInfo != null)
      Authenticate(ct);

    var Req = System.Net.HttpWebRequest.CreateHttp(uri);

    Req.Method = "GET";
    Req.KeepAlive = true;
    Req.Timeout = _DefaultTimeout;
    Req.ReadWriteTimeout = Req.Timeout;
    Req.ContinueTimeout = 0;
    Req.UserAgent = _UserAgent;
    Req.Accept = "application/json";
    Req.AllowAutoRedirect = false;

    if (_CustomCertValidation)
      Req.ServerCertificateValidationCallback = CustomCertificateValidation;

    if (apiArgs != null)
    {
      if (apiArgs.Timeout.HasValue)
      {
        Req.Timeout = apiArgs.Timeout.Value;
        Req.ReadWriteTimeout = apiArgs.Timeout.Value;
      }

      if (apiArgs.AllowReadStreamBuffering.HasValue)
        Req.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;

      if (apiArgs.AllowWriteStreamBuffering.HasValue)
        Req.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
    }
    var auth = _AuthInfo;
    if (auth != null && auth.Value != null)
      Req.Headers.Add(auth.Header, auth.Value);

    try
    {
      // The blocking response wait is bounded by Timeout, which is either _DefaultTimeout or the
      // apiArgs override.
      using (var response = Req.GetResponse() as HttpWebResponse)
      {
        if (apiArgs != null &&
            apiArgs.XferInfo != null)
        {
          FillTransferInfo(apiArgs.XferInfo, response);
        }

        // HandleHttpResponse reads the still-open response before the using block disposes it.
        return HandleHttpResponse<ApiPolaris.Core.Models.DbInfo>(response, apiArgs);
      }
    }
    catch (WebException e)
    {
      // The handler receives null when the failure produced no HTTP reply, and the exception is
      // rethrown in every case where the handler returns.
      HandleHttpErrors(e.Response as HttpWebResponse);
      throw;
    }
    }

    /// <summary>
    /// Get database informations
    /// </summary>
    /// <param name="ct">A cancellation token which can be used to cancel the request.</param>
    /// <param name="apiArgs">Api transaction args.</param>
    /// <returns>A <see cref="Task"/> representing the asynchronous operation.</returns>
    /// <exception cref="T:ApiPolaris.RestApi.ApiException">A server side error occurred.</exception>
    public async System.Threading.Tasks.Task<ApiPolaris.Core.Models.DbInfo> ServiceGetDbInfosAsync(System.Threading.CancellationToken ct = default(System.Threading.CancellationToken), TemplateObjet.API.RestJsonApiArgs apiArgs = default(TemplateObjet.API.RestJsonApiArgs))
    {
    // This is the awaited counterpart of ServiceGetDbInfos, with the same path and settings.
    var uri = GetCompleteURL("Service/DbInfos");
    if (_AuthRequestInfo != null)
      await AuthenticateAsync(ct).ConfigureAwait(false);

    var Req = System.Net.HttpWebRequest.CreateHttp(uri);

    Req.Method = "GET";
    Req.KeepAlive = true;
    Req.Timeout = _DefaultTimeout;
    Req.ReadWriteTimeout = Req.Timeout;
    Req.ContinueTimeout = 0;
    Req.UserAgent = _UserAgent;
    Req.Accept = "application/json";
    Req.AllowAutoRedirect = false;

    if (_CustomCertValidation)
      Req.ServerCertificateValidationCallback = CustomCertificateValidation;

    if (apiArgs != null)
    {
      if (apiArgs.Timeout.HasValue)
      {
        Req.Timeout = apiArgs.Timeout.Value;
        Req.ReadWriteTimeout = apiArgs.Timeout.Value;
      }

      if (apiArgs.AllowReadStreamBuffering.HasValue)
        Req.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;

      if (apiArgs.AllowWriteStreamBuffering.HasValue)
        Req.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
    }
    var auth = _AuthInfo;
    if (auth != null && auth.Value != null)
      Req.Headers.Add(auth.Header, auth.Value);

    try
    {
      // The awaited WebResponse is cast to HttpWebResponse so it can be passed to FillTransferInfo
      // and the handlers.
      using (var response = await Req.GetResponseAsync().ConfigureAwait(false) as HttpWebResponse)
      {
        if (apiArgs != null &&
            apiArgs.XferInfo != null)
        {
          FillTransferInfo(apiArgs.XferInfo, response);
        }

        // The typed result is produced inside the using block, before the response is released.
        return await HandleHttpResponseAsync<ApiPolaris.Core.Models.DbInfo>(response, apiArgs).ConfigureAwait(false);
      }
    }
    catch (WebException e)
    {
      // Any WebException passes through HandleHttpErrorsAsync and is then rethrown unchanged.
      await HandleHttpErrorsAsync(e.Response as HttpWebResponse).ConfigureAwait(false);
      throw;
    }
    }

  }
}
