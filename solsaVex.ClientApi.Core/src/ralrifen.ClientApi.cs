/*
 * Client-side wrappers for one group of "Service/..." endpoints: redirect-to-SSL lookup, replaying
 * all or one operation, replication statistics, running an existing or new cron task, and listing
 * sessions. Each endpoint has a blocking method and an async twin, and both follow the same
 * pipeline: build the URL with GetCompleteURL, authenticate if _AuthRequestInfo is set, configure
 * an HttpWebRequest from the instance defaults and optional RestJsonApiArgs, attach the header
 * held in _AuthInfo, write any POST body, then read the response. Successful responses go to
 * FillTransferInfo and then to a decoding handler. Errors that surface as a WebException go to
 * HandleHttpErrors and are then rethrown.
 */
namespace solsaVex.ClientApi.Core
{
    using RepClient.Api;
    using System;
    using System.Net;
    using System.Threading;
    using System.Threading.Tasks;

    public partial class ClientCore : IApiClient, IDisposable
    {
        /// <summary>
        /// Blocking GET of Service/RedirectToSSL that returns the response body as a raw string
        /// rather than a decoded object. The onlyGetAddress flag is the only endpoint-specific
        /// input and travels in the query string. ct is consulted only by the Authenticate step.
        /// The request itself runs under the configured timeouts, not the token.
        /// </summary>
        public string ServiceGetRedirectToSSL(bool onlyGetAddress = false, CancellationToken ct = new CancellationToken(), TemplateObjet.API.RestJsonApiArgs apiArgs = null)
        {
            // A one-element array is built because GetCompleteURL takes a list of name/value
            // pairs. The flag is stored as a boxed bool, and how it is rendered into the URL is
            // left to GetCompleteURL.
            ClientCore.QueryArg[] queryArgsArray = new ClientCore.QueryArg[1]
            {
                new ClientCore.QueryArg()
                {
                    Name = "onlyGetAddress",
                    Value = onlyGetAddress
                }
            };
            // The relative path is combined with the client's base address and query arguments.
            // The other endpoints pass null here because they have no query parameters.
            string completeUrl = this.GetCompleteURL("Service/RedirectToSSL", queryArgsArray);
            // Authentication runs before the request object exists and before _AuthInfo is read
            // below. That way any header value the step produces is in place when the headers are
            // attached. When _AuthRequestInfo is null, the step is skipped and whatever _AuthInfo
            // already holds is used.
            if (this._AuthRequestInfo != null)
                this.Authenticate(ct);
            // A fresh HttpWebRequest is created per call, and a request object can only be sent
            // once. Connections can still be reused across calls through KeepAlive and the
            // framework's connection pooling.
            HttpWebRequest webRequest = WebRequest.CreateHttp(completeUrl);
            webRequest.Method = "GET";
            // Keep-alive lets consecutive calls to the same host reuse a pooled connection instead
            // of opening a new TCP or TLS session each time.
            webRequest.KeepAlive = true;
            // Both timeouts are in milliseconds. ReadWriteTimeout is copied from Timeout so that
            // stalls while streaming the body get the same limit as waiting for the response
            // headers.
            webRequest.Timeout = this._DefaultTimeout;
            webRequest.ReadWriteTimeout = webRequest.Timeout;
            // A ContinueTimeout of zero means no wait for an interim 100-Continue reply. For this
            // GET there is no body, so it only keeps the setup identical across every method.
            webRequest.ContinueTimeout = 0;
            webRequest.UserAgent = this._UserAgent;
            webRequest.Accept = "application/json";
            // With redirects disabled, a 3xx reply is handed back as the response instead of being
            // followed. Any redirect target reaches the response handler for the caller to see.
            webRequest.AllowAutoRedirect = false;
            // When _CustomCertValidation is on, the TLS handshake for this request calls
            // CustomCertificateValidation instead of relying only on the default certificate
            // check. The callback is attached per request, not process-wide.
            if (this._CustomCertValidation)
                webRequest.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(this.CustomCertificateValidation);
            // Per-call arguments are applied after the instance defaults, so any value set here
            // wins. Properties left null keep the defaults set above.
            if (apiArgs != null)
            {
                // The override sets both limits together. For example, with _DefaultTimeout at
                // 30000 and apiArgs.Timeout at 5000, Timeout and ReadWriteTimeout both end up at
                // 5000 for this call only.
                if (apiArgs.Timeout.HasValue)
                {
                    webRequest.Timeout = apiArgs.Timeout.Value;
                    webRequest.ReadWriteTimeout = apiArgs.Timeout.Value;
                }
                // The buffering flags are touched only when a value is supplied. Otherwise
                // HttpWebRequest keeps its own defaults for read and write stream buffering.
                if (apiArgs.AllowReadStreamBuffering.HasValue)
                    webRequest.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
                if (apiArgs.AllowWriteStreamBuffering.HasValue)
                    webRequest.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
            }
            // The field is read once into a local, so the null checks and the header that is added
            // all see the same AuthInfo instance even if the field is replaced concurrently. The
            // header is skipped when either the object or its Value is null.
            ClientCore.AuthInfo authInfo = this._AuthInfo;
            if (authInfo != null && authInfo.Value != null)
                webRequest.Headers.Add(authInfo.Header, authInfo.Value);
            try
            {
                // The cast uses "as", so any non-HTTP WebResponse becomes null. The using block
                // disposes the response after the handler has returned, so the handler can still
                // read the body stream.
                using (HttpWebResponse response = webRequest.GetResponse() as HttpWebResponse)
                {
                    // Transfer details are recorded before the body is decoded, so the caller's
                    // XferInfo is filled even if decoding later throws. It is not filled on the
                    // WebException path.
                    if (apiArgs != null && apiArgs.XferInfo != null)
                        this.FillTransferInfo(apiArgs.XferInfo, response);
                    // The string variant of the response handler is used here. Every other
                    // value-returning endpoint in this file decodes into a typed result through
                    // HandleHttpResponse<T>.
                    return this.HandleHttpResponseString(response, apiArgs);
                }
            }
            catch (WebException ex)
            {
                // ex.Response is null when no HTTP reply arrived, for example on a timeout or a
                // connection failure. The "as" cast then passes null on to HandleHttpErrors.
                this.HandleHttpErrors(ex.Response as HttpWebResponse);
                // A bare throw rethrows the original WebException with its stack trace intact
                // whenever HandleHttpErrors returns without throwing. The method therefore never
                // returns normally from this path.
                throw;
            }
        }

        /// <summary>
        /// Async twin of ServiceGetRedirectToSSL with the same URL, headers, overrides and error
        /// flow. Each await uses ConfigureAwait(false), so continuations do not try to resume on a
        /// captured synchronization context such as a UI thread.
        /// </summary>
        public async Task<string> ServiceGetRedirectToSSLAsync(bool onlyGetAddress = false, CancellationToken ct = new CancellationToken(), TemplateObjet.API.RestJsonApiArgs apiArgs = null)
        {
            ClientCore.QueryArg[] queryArgsArray = new ClientCore.QueryArg[1]
            {
                new ClientCore.QueryArg()
                {
                    Name = "onlyGetAddress",
                    Value = onlyGetAddress
                }
            };
            string uri = this.GetCompleteURL("Service/RedirectToSSL", queryArgsArray);
            // The awaited authentication finishes before the request is built, which keeps the
            // same order as the blocking version. The token again reaches only this step.
            if (this._AuthRequestInfo != null)
                await this.AuthenticateAsync(ct).ConfigureAwait(false);
            HttpWebRequest request = WebRequest.CreateHttp(uri);
            request.Method = "GET";
            request.KeepAlive = true;
            request.Timeout = this._DefaultTimeout;
            request.ReadWriteTimeout = request.Timeout;
            request.ContinueTimeout = 0;
            request.UserAgent = this._UserAgent;
            request.Accept = "application/json";
            request.AllowAutoRedirect = false;
            if (this._CustomCertValidation)
                request.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(this.CustomCertificateValidation);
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
            ClientCore.AuthInfo authInfo = this._AuthInfo;
            if (authInfo != null && authInfo.Value != null)
                request.Headers.Add(authInfo.Header, authInfo.Value);
            try
            {
                // GetResponseAsync is awaited outside the using block. The response is wrapped
                // only once it exists, and an awaited failure surfaces here as a WebException
                // caught below.
                WebResponse webResponse = await request.GetResponseAsync().ConfigureAwait(false);
                // The decoding await sits inside the using block, so the response and its stream
                // stay open until HandleHttpResponseStringAsync has finished reading them.
                using (HttpWebResponse response = webResponse as HttpWebResponse)
                {
                    if (apiArgs != null && apiArgs.XferInfo != null)
                        this.FillTransferInfo(apiArgs.XferInfo, response);
                    // Awaiting the handler, rather than returning its task, is what keeps the
                    // using block from disposing the response too early.
                    return await this.HandleHttpResponseStringAsync(response, apiArgs).ConfigureAwait(false);
                }
            }
            catch (WebException ex)
            {
                // The async error handler gets the same possibly-null HttpWebResponse as the
                // blocking path. The rethrow follows only after it completes.
                await this.HandleHttpErrorsAsync(ex.Response as HttpWebResponse).ConfigureAwait(false);
                throw;
            }
        }

        /// <summary>
        /// Blocking POST to Service/ReplayAll that sends the caller's string as the request body
        /// and decodes the reply as a bool. Apart from the body, the setup matches the GET methods
        /// above.
        /// </summary>
        public bool ServicePostReplayAll(string body, CancellationToken ct = new CancellationToken(), TemplateObjet.API.RestJsonApiArgs apiArgs = null)
        {
            string completeUrl = this.GetCompleteURL("Service/ReplayAll", null);
            if (this._AuthRequestInfo != null)
                this.Authenticate(ct);
            HttpWebRequest webRequest = WebRequest.CreateHttp(completeUrl);
            webRequest.Method = "POST";
            webRequest.KeepAlive = true;
            webRequest.Timeout = this._DefaultTimeout;
            webRequest.ReadWriteTimeout = webRequest.Timeout;
            webRequest.ContinueTimeout = 0;
            webRequest.UserAgent = this._UserAgent;
            webRequest.Accept = "application/json";
            webRequest.AllowAutoRedirect = false;
            if (this._CustomCertValidation)
                webRequest.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(this.CustomCertificateValidation);
            if (apiArgs != null)
            {
                if (apiArgs.Timeout.HasValue)
                {
                    webRequest.Timeout = apiArgs.Timeout.Value;
                    webRequest.ReadWriteTimeout = apiArgs.Timeout.Value;
                }
                if (apiArgs.AllowReadStreamBuffering.HasValue)
                    webRequest.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
                if (apiArgs.AllowWriteStreamBuffering.HasValue)
                    webRequest.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
            }
            ClientCore.AuthInfo authInfo = this._AuthInfo;
            if (authInfo != null && authInfo.Value != null)
                webRequest.Headers.Add(authInfo.Header, authInfo.Value);
            // Expect100Continue is set on the ServicePoint, which is shared by requests to the
            // same host, so the setting also applies to later requests there. With it off, the
            // body is sent straight away instead of first waiting for a 100-Continue reply.
            webRequest.ServicePoint.Expect100Continue = false;
            // The body is written before the try block begins. A WebException raised while
            // connecting or writing therefore propagates to the caller without passing through
            // HandleHttpErrors, and it does not touch XferInfo. The serialization used for the
            // string is up to SendRequestBody.
            this.SendRequestBody(webRequest, body);
            try
            {
                using (HttpWebResponse response = webRequest.GetResponse() as HttpWebResponse)
                {
                    if (apiArgs != null && apiArgs.XferInfo != null)
                        this.FillTransferInfo(apiArgs.XferInfo, response);
                    // The reply body is decoded into a bool by the generic handler. The value is
                    // whatever the server sent back, not just a flag that the HTTP call succeeded.
                    return this.HandleHttpResponse<bool>(response, apiArgs);
                }
            }
            catch (WebException ex)
            {
                this.HandleHttpErrors(ex.Response as HttpWebResponse);
                throw;
            }
        }

        /// <summary>
        /// Async twin of ServicePostReplayAll. The body write and the response read are each
        /// awaited in turn, so the request stream is complete before the response is requested.
        /// </summary>
        public async Task<bool> ServicePostReplayAllAsync(string body, CancellationToken ct = new CancellationToken(), TemplateObjet.API.RestJsonApiArgs apiArgs = null)
        {
            string uri = this.GetCompleteURL("Service/ReplayAll", null);
            if (this._AuthRequestInfo != null)
                await this.AuthenticateAsync(ct).ConfigureAwait(false);
            HttpWebRequest request = WebRequest.CreateHttp(uri);
            request.Method = "POST";
            request.KeepAlive = true;
            request.Timeout = this._DefaultTimeout;
            request.ReadWriteTimeout = request.Timeout;
            request.ContinueTimeout = 0;
            request.UserAgent = this._UserAgent;
            request.Accept = "application/json";
            request.AllowAutoRedirect = false;
            if (this._CustomCertValidation)
                request.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(this.CustomCertificateValidation);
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
            ClientCore.AuthInfo authInfo = this._AuthInfo;
            if (authInfo != null && authInfo.Value != null)
                request.Headers.Add(authInfo.Header, authInfo.Value);
            request.ServicePoint.Expect100Continue = false;
            // The asynchronous body write has to finish before GetResponseAsync is called. Sending
            // the request before the body was complete would leave the POST unfinished.
            await this.SendRequestBodyAsync(request, body).ConfigureAwait(false);
            try
            {
                WebResponse webResponse = await request.GetResponseAsync().ConfigureAwait(false);
                using (HttpWebResponse response = webResponse as HttpWebResponse)
                {
                    if (apiArgs != null && apiArgs.XferInfo != null)
                        this.FillTransferInfo(apiArgs.XferInfo, response);
                    return await this.HandleHttpResponseAsync<bool>(response, apiArgs).ConfigureAwait(false);
                }
            }
            catch (WebException ex)
            {
                await this.HandleHttpErrorsAsync(ex.Response as HttpWebResponse).ConfigureAwait(false);
                throw;
            }
        }

        /// <summary>
        /// Blocking POST to Service/ReplayOperation. The operationId is sent as the request body
        /// rather than in the URL or query string, and the bool the server returns is passed back.
        /// </summary>
        public bool ServicePostReplayOperation(ulong operationId, CancellationToken ct = new CancellationToken(), TemplateObjet.API.RestJsonApiArgs apiArgs = null)
        {
            // No query arguments are passed. The operation identifier reaches the server only
            // through the body written below.
            string completeUrl = this.GetCompleteURL("Service/ReplayOperation", null);
            if (this._AuthRequestInfo != null)
                this.Authenticate(ct);
            HttpWebRequest webRequest = WebRequest.CreateHttp(completeUrl);
            webRequest.Method = "POST";
            webRequest.KeepAlive = true;
            webRequest.Timeout = this._DefaultTimeout;
            webRequest.ReadWriteTimeout = webRequest.Timeout;
            webRequest.ContinueTimeout = 0;
            webRequest.UserAgent = this._UserAgent;
            webRequest.Accept = "application/json";
            webRequest.AllowAutoRedirect = false;
            if (this._CustomCertValidation)
                webRequest.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(this.CustomCertificateValidation);
            if (apiArgs != null)
            {
                if (apiArgs.Timeout.HasValue)
                {
                    webRequest.Timeout = apiArgs.Timeout.Value;
                    webRequest.ReadWriteTimeout = apiArgs.Timeout.Value;
                }
                if (apiArgs.AllowReadStreamBuffering.HasValue)
                    webRequest.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
                if (apiArgs.AllowWriteStreamBuffering.HasValue)
                    webRequest.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
            }
            ClientCore.AuthInfo authInfo = this._AuthInfo;
            if (authInfo != null && authInfo.Value != null)
                webRequest.Headers.Add(authInfo.Header, authInfo.Value);
            webRequest.ServicePoint.Expect100Continue = false;
            // The same SendRequestBody call used for strings also receives a ulong here, and the
            // way a numeric value is encoded into the body is left to that helper.
            this.SendRequestBody(webRequest, operationId);
            try
            {
                using (HttpWebResponse response = webRequest.GetResponse() as HttpWebResponse)
                {
                    if (apiArgs != null && apiArgs.XferInfo != null)
                        this.FillTransferInfo(apiArgs.XferInfo, response);
                    return this.HandleHttpResponse<bool>(response, apiArgs);
                }
            }
            catch (WebException ex)
            {
                this.HandleHttpErrors(ex.Response as HttpWebResponse);
                throw;
            }
        }

        /// <summary>
        /// Async twin of ServicePostReplayOperation, with the same ordering of authentication,
        /// header setup, body write and response decoding.
        /// </summary>
        public async Task<bool> ServicePostReplayOperationAsync(ulong operationId, CancellationToken ct = new CancellationToken(), TemplateObjet.API.RestJsonApiArgs apiArgs = null)
        {
            string uri = this.GetCompleteURL("Service/ReplayOperation", null);
            if (this._AuthRequestInfo != null)
                await this.AuthenticateAsync(ct).ConfigureAwait(false);
            HttpWebRequest request = WebRequest.CreateHttp(uri);
            request.Method = "POST";
            request.KeepAlive = true;
            request.Timeout = this._DefaultTimeout;
            request.ReadWriteTimeout = request.Timeout;
            request.ContinueTimeout = 0;
            request.UserAgent = this._UserAgent;
            request.Accept = "application/json";
            request.AllowAutoRedirect = false;
            if (this._CustomCertValidation)
                request.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(this.CustomCertificateValidation);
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
            ClientCore.AuthInfo authInfo = this._AuthInfo;
            if (authInfo != null && authInfo.Value != null)
                request.Headers.Add(authInfo.Header, authInfo.Value);
            request.ServicePoint.Expect100Continue = false;
            // The await ensures the identifier has been fully written before the response is
            // requested.
            await this.SendRequestBodyAsync(request, operationId).ConfigureAwait(false);
            try
            {
                WebResponse webResponse = await request.GetResponseAsync().ConfigureAwait(false);
                using (HttpWebResponse response = webResponse as HttpWebResponse)
                {
                    if (apiArgs != null && apiArgs.XferInfo != null)
                        this.FillTransferInfo(apiArgs.XferInfo, response);
                    return await this.HandleHttpResponseAsync<bool>(response, apiArgs).ConfigureAwait(false);
                }
            }
            catch (WebException ex)
            {
                await this.HandleHttpErrorsAsync(ex.Response as HttpWebResponse).ConfigureAwait(false);
                throw;
            }
        }

        /// <summary>
        /// Blocking GET of Service/ReplicationStats with no parameters, returning the response
        /// decoded into a RepInfos model.
        /// </summary>
        public RepDaemon.Replication.Api.Models.RepInfos ServiceGetReplicationStats(CancellationToken ct = new CancellationToken(), TemplateObjet.API.RestJsonApiArgs apiArgs = null)
        {
            string completeUrl = this.GetCompleteURL("Service/ReplicationStats", null);
            if (this._AuthRequestInfo != null)
                this.Authenticate(ct);
            HttpWebRequest webRequest = WebRequest.CreateHttp(completeUrl);
            webRequest.Method = "GET";
            webRequest.KeepAlive = true;
            webRequest.Timeout = this._DefaultTimeout;
            webRequest.ReadWriteTimeout = webRequest.Timeout;
            webRequest.ContinueTimeout = 0;
            webRequest.UserAgent = this._UserAgent;
            webRequest.Accept = "application/json";
            webRequest.AllowAutoRedirect = false;
            if (this._CustomCertValidation)
                webRequest.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(this.CustomCertificateValidation);
            if (apiArgs != null)
            {
                if (apiArgs.Timeout.HasValue)
                {
                    webRequest.Timeout = apiArgs.Timeout.Value;
                    webRequest.ReadWriteTimeout = apiArgs.Timeout.Value;
                }
                if (apiArgs.AllowReadStreamBuffering.HasValue)
                    webRequest.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
                if (apiArgs.AllowWriteStreamBuffering.HasValue)
                    webRequest.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
            }
            ClientCore.AuthInfo authInfo = this._AuthInfo;
            if (authInfo != null && authInfo.Value != null)
                webRequest.Headers.Add(authInfo.Header, authInfo.Value);
            try
            {
                using (HttpWebResponse response = webRequest.GetResponse() as HttpWebResponse)
                {
                    if (apiArgs != null && apiArgs.XferInfo != null)
                        this.FillTransferInfo(apiArgs.XferInfo, response);
                    // Only the type argument differs from the bool endpoints. The reply is
                    // deserialized into RepInfos by the same generic handler.
                    return this.HandleHttpResponse<RepDaemon.Replication.Api.Models.RepInfos>(response, apiArgs);
                }
            }
            catch (WebException ex)
            {
                this.HandleHttpErrors(ex.Response as HttpWebResponse);
                throw;
            }
        }

        /// <summary>
        /// Async twin of ServiceGetReplicationStats. Like the other GET twins, it has no body step
        /// between the header setup and the response.
        /// </summary>
        public async Task<RepDaemon.Replication.Api.Models.RepInfos> ServiceGetReplicationStatsAsync(CancellationToken ct = new CancellationToken(), TemplateObjet.API.RestJsonApiArgs apiArgs = null)
        {
            string uri = this.GetCompleteURL("Service/ReplicationStats", null);
            if (this._AuthRequestInfo != null)
                await this.AuthenticateAsync(ct).ConfigureAwait(false);
            HttpWebRequest request = WebRequest.CreateHttp(uri);
            request.Method = "GET";
            request.KeepAlive = true;
            request.Timeout = this._DefaultTimeout;
            request.ReadWriteTimeout = request.Timeout;
            request.ContinueTimeout = 0;
            request.UserAgent = this._UserAgent;
            request.Accept = "application/json";
            request.AllowAutoRedirect = false;
            if (this._CustomCertValidation)
                request.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(this.CustomCertificateValidation);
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
            ClientCore.AuthInfo authInfo = this._AuthInfo;
            if (authInfo != null && authInfo.Value != null)
                request.Headers.Add(authInfo.Header, authInfo.Value);
            try
            {
                WebResponse webResponse = await request.GetResponseAsync().ConfigureAwait(false);
                using (HttpWebResponse response = webResponse as HttpWebResponse)
                {
                    if (apiArgs != null && apiArgs.XferInfo != null)
                        this.FillTransferInfo(apiArgs.XferInfo, response);
                    // Decoding is awaited inside the using block, so the RepInfos result is fully
                    // built before the response is disposed.
                    return await this.HandleHttpResponseAsync<RepDaemon.Replication.Api.Models.RepInfos>(response, apiArgs).ConfigureAwait(false);
                }
            }
            catch (WebException ex)
            {
                await this.HandleHttpErrorsAsync(ex.Response as HttpWebResponse).ConfigureAwait(false);
                throw;
            }
        }

        /// <summary>
        /// Blocking POST to Service/RunCronTask that sends the task number as the body and returns
        /// nothing. A call that returns without an exception is the only outcome the caller sees.
        /// </summary>
        public void ServicePostRunCronTask(long noTask, CancellationToken ct = new CancellationToken(), TemplateObjet.API.RestJsonApiArgs apiArgs = null)
        {
            string completeUrl = this.GetCompleteURL("Service/RunCronTask", null);
            if (this._AuthRequestInfo != null)
                this.Authenticate(ct);
            HttpWebRequest webRequest = WebRequest.CreateHttp(completeUrl);
            webRequest.Method = "POST";
            webRequest.KeepAlive = true;
            webRequest.Timeout = this._DefaultTimeout;
            webRequest.ReadWriteTimeout = webRequest.Timeout;
            webRequest.ContinueTimeout = 0;
            webRequest.UserAgent = this._UserAgent;
            webRequest.Accept = "application/json";
            webRequest.AllowAutoRedirect = false;
            if (this._CustomCertValidation)
                webRequest.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(this.CustomCertificateValidation);
            if (apiArgs != null)
            {
                if (apiArgs.Timeout.HasValue)
                {
                    webRequest.Timeout = apiArgs.Timeout.Value;
                    webRequest.ReadWriteTimeout = apiArgs.Timeout.Value;
                }
                if (apiArgs.AllowReadStreamBuffering.HasValue)
                    webRequest.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
                if (apiArgs.AllowWriteStreamBuffering.HasValue)
                    webRequest.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
            }
            ClientCore.AuthInfo authInfo = this._AuthInfo;
            if (authInfo != null && authInfo.Value != null)
                webRequest.Headers.Add(authInfo.Header, authInfo.Value);
            webRequest.ServicePoint.Expect100Continue = false;
            // The long task number is written as the whole body through SendRequestBody, before
            // the try block, just like the other POST bodies.
            this.SendRequestBody(webRequest, noTask);
            try
            {
                using (HttpWebResponse response = webRequest.GetResponse() as HttpWebResponse)
                {
                    if (apiArgs != null && apiArgs.XferInfo != null)
                        this.FillTransferInfo(apiArgs.XferInfo, response);
                    // With no result to decode, a normal response is passed to HandleHttpErrors,
                    // the same routine the catch block uses. Any reaction to the status of a
                    // completed reply comes from that call.
                    this.HandleHttpErrors(response);
                }
            }
            catch (WebException ex)
            {
                this.HandleHttpErrors(ex.Response as HttpWebResponse);
                throw;
            }
        }

        /// <summary>
        /// Async twin of ServicePostRunCronTask. The returned Task completes once the response has
        /// been handed to HandleHttpErrorsAsync and disposed.
        /// </summary>
        public async Task ServicePostRunCronTaskAsync(long noTask, CancellationToken ct = new CancellationToken(), TemplateObjet.API.RestJsonApiArgs apiArgs = null)
        {
            string uri = this.GetCompleteURL("Service/RunCronTask", null);
            if (this._AuthRequestInfo != null)
                await this.AuthenticateAsync(ct).ConfigureAwait(false);
            HttpWebRequest request = WebRequest.CreateHttp(uri);
            request.Method = "POST";
            request.KeepAlive = true;
            request.Timeout = this._DefaultTimeout;
            request.ReadWriteTimeout = request.Timeout;
            request.ContinueTimeout = 0;
            request.UserAgent = this._UserAgent;
            request.Accept = "application/json";
            request.AllowAutoRedirect = false;
            if (this._CustomCertValidation)
                request.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(this.CustomCertificateValidation);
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
            ClientCore.AuthInfo authInfo = this._AuthInfo;
            if (authInfo != null && authInfo.Value != null)
                request.Headers.Add(authInfo.Header, authInfo.Value);
            request.ServicePoint.Expect100Continue = false;
            await this.SendRequestBodyAsync(request, noTask).ConfigureAwait(false);
            try
            {
                WebResponse webResponse = await request.GetResponseAsync().ConfigureAwait(false);
                using (HttpWebResponse response = webResponse as HttpWebResponse)
                {
                    if (apiArgs != null && apiArgs.XferInfo != null)
                        this.FillTransferInfo(apiArgs.XferInfo, response);
                    // The normal-path response goes through the async error handler inside the
                    // using block, so the response is still open while that handler runs.
                    await this.HandleHttpErrorsAsync(response).ConfigureAwait(false);
                }
            }
            catch (WebException ex)
            {
                await this.HandleHttpErrorsAsync(ex.Response as HttpWebResponse).ConfigureAwait(false);
                throw;
            }
        }

        /// <summary>
        /// Blocking POST to Service/RunNewCronTask that sends a full CronTaskDefinition object as
        /// the body instead of a task number. Like RunCronTask, it returns nothing.
        /// </summary>
        public void ServicePostRunNewCronTask(ralrifen_Systeme.Utilitaire.CronTaskDefinition definition, CancellationToken ct = new CancellationToken(), TemplateObjet.API.RestJsonApiArgs apiArgs = null)
        {
            string completeUrl = this.GetCompleteURL("Service/RunNewCronTask", null);
            if (this._AuthRequestInfo != null)
                this.Authenticate(ct);
            HttpWebRequest webRequest = WebRequest.CreateHttp(completeUrl);
            webRequest.Method = "POST";
            webRequest.KeepAlive = true;
            webRequest.Timeout = this._DefaultTimeout;
            webRequest.ReadWriteTimeout = webRequest.Timeout;
            webRequest.ContinueTimeout = 0;
            webRequest.UserAgent = this._UserAgent;
            webRequest.Accept = "application/json";
            webRequest.AllowAutoRedirect = false;
            if (this._CustomCertValidation)
                webRequest.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(this.CustomCertificateValidation);
            if (apiArgs != null)
            {
                if (apiArgs.Timeout.HasValue)
                {
                    webRequest.Timeout = apiArgs.Timeout.Value;
                    webRequest.ReadWriteTimeout = apiArgs.Timeout.Value;
                }
                if (apiArgs.AllowReadStreamBuffering.HasValue)
                    webRequest.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
                if (apiArgs.AllowWriteStreamBuffering.HasValue)
                    webRequest.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
            }
            ClientCore.AuthInfo authInfo = this._AuthInfo;
            if (authInfo != null && authInfo.Value != null)
                webRequest.Headers.Add(authInfo.Header, authInfo.Value);
            webRequest.ServicePoint.Expect100Continue = false;
            // The definition object is handed to SendRequestBody, which takes care of turning it
            // into the request payload before the response is requested.
            this.SendRequestBody(webRequest, definition);
            try
            {
                using (HttpWebResponse response = webRequest.GetResponse() as HttpWebResponse)
                {
                    if (apiArgs != null && apiArgs.XferInfo != null)
                        this.FillTransferInfo(apiArgs.XferInfo, response);
                    // As in RunCronTask, HandleHttpErrors is the only step after FillTransferInfo
                    // on the normal path, since nothing is returned.
                    this.HandleHttpErrors(response);
                }
            }
            catch (WebException ex)
            {
                this.HandleHttpErrors(ex.Response as HttpWebResponse);
                throw;
            }
        }

        /// <summary>
        /// Async twin of ServicePostRunNewCronTask, awaiting the body write, then the response,
        /// then the error handler, in that order.
        /// </summary>
        public async Task ServicePostRunNewCronTaskAsync(ralrifen_Systeme.Utilitaire.CronTaskDefinition definition, CancellationToken ct = new CancellationToken(), TemplateObjet.API.RestJsonApiArgs apiArgs = null)
        {
            string uri = this.GetCompleteURL("Service/RunNewCronTask", null);
            if (this._AuthRequestInfo != null)
                await this.AuthenticateAsync(ct).ConfigureAwait(false);
            HttpWebRequest request = WebRequest.CreateHttp(uri);
            request.Method = "POST";
            request.KeepAlive = true;
            request.Timeout = this._DefaultTimeout;
            request.ReadWriteTimeout = request.Timeout;
            request.ContinueTimeout = 0;
            request.UserAgent = this._UserAgent;
            request.Accept = "application/json";
            request.AllowAutoRedirect = false;
            if (this._CustomCertValidation)
                request.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(this.CustomCertificateValidation);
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
            ClientCore.AuthInfo authInfo = this._AuthInfo;
            if (authInfo != null && authInfo.Value != null)
                request.Headers.Add(authInfo.Header, authInfo.Value);
            request.ServicePoint.Expect100Continue = false;
            // The await keeps the serialized definition ahead of GetResponseAsync, so the server
            // receives the complete object before the reply is read.
            await this.SendRequestBodyAsync(request, definition).ConfigureAwait(false);
            try
            {
                WebResponse webResponse = await request.GetResponseAsync().ConfigureAwait(false);
                using (HttpWebResponse response = webResponse as HttpWebResponse)
                {
                    if (apiArgs != null && apiArgs.XferInfo != null)
                        this.FillTransferInfo(apiArgs.XferInfo, response);
                    await this.HandleHttpErrorsAsync(response).ConfigureAwait(false);
                }
            }
            catch (WebException ex)
            {
                await this.HandleHttpErrorsAsync(ex.Response as HttpWebResponse).ConfigureAwait(false);
                throw;
            }
        }

        /// <summary>
        /// Blocking GET of Service/Sessions that decodes the reply into a list of SessionInfo. It
        /// follows the same flow as ServiceGetReplicationStats.
        /// </summary>
        public System.Collections.Generic.List<ApiPolaris.Core.Models.SessionInfo> ServiceGetSessions(CancellationToken ct = new CancellationToken(), TemplateObjet.API.RestJsonApiArgs apiArgs = null)
        {
            string completeUrl = this.GetCompleteURL("Service/Sessions", null);
            if (this._AuthRequestInfo != null)
                this.Authenticate(ct);
            HttpWebRequest webRequest = WebRequest.CreateHttp(completeUrl);
            webRequest.Method = "GET";
            webRequest.KeepAlive = true;
            webRequest.Timeout = this._DefaultTimeout;
            webRequest.ReadWriteTimeout = webRequest.Timeout;
            webRequest.ContinueTimeout = 0;
            webRequest.UserAgent = this._UserAgent;
            webRequest.Accept = "application/json";
            webRequest.AllowAutoRedirect = false;
            if (this._CustomCertValidation)
                webRequest.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(this.CustomCertificateValidation);
            if (apiArgs != null)
            {
                if (apiArgs.Timeout.HasValue)
                {
                    webRequest.Timeout = apiArgs.Timeout.Value;
                    webRequest.ReadWriteTimeout = apiArgs.Timeout.Value;
                }
                if (apiArgs.AllowReadStreamBuffering.HasValue)
                    webRequest.AllowReadStreamBuffering = apiArgs.AllowReadStreamBuffering.Value;
                if (apiArgs.AllowWriteStreamBuffering.HasValue)
                    webRequest.AllowWriteStreamBuffering = apiArgs.AllowWriteStreamBuffering.Value;
            }
            ClientCore.AuthInfo authInfo = this._AuthInfo;
            if (authInfo != null && authInfo.Value != null)
                webRequest.Headers.Add(authInfo.Header, authInfo.Value);
            try
            {
                using (HttpWebResponse response = webRequest.GetResponse() as HttpWebResponse)
                {
                    if (apiArgs != null && apiArgs.XferInfo != null)
                        this.FillTransferInfo(apiArgs.XferInfo, response);
                    // The generic handler is asked for a List<SessionInfo>. The list's contents
                    // and count are whatever the decoded JSON holds.
                    return this.HandleHttpResponse<System.Collections.Generic.List<ApiPolaris.Core.Models.SessionInfo>>(response, apiArgs);
                }
            }
            catch (WebException ex)
            {
                // Failed session queries take the shared error path: the HTTP reply, or null if
                // there was none, goes to HandleHttpErrors, and the original exception is then
                // rethrown.
                this.HandleHttpErrors(ex.Response as HttpWebResponse);
                throw;
            }
        }
    }
}
