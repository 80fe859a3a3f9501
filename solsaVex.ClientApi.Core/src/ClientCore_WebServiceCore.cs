/*
 * Wraps REST routes under App and Maintenance in method pairs, one blocking and one async, that
 * each build an HttpWebRequest, send it and turn the reply into a result or an error. Every method
 * follows the same path. It composes the URL from a route and optional query arguments,
 * authenticates first when _AuthRequestInfo is set, applies the instance defaults, lets apiArgs
 * override them and attaches the _AuthInfo header. POST methods write their body before asking for
 * the response. A response goes to FillTransferInfo, then to HandleHttpResponse or
 * HandleHttpErrors. A WebException goes to the error handler and is then rethrown.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Threading;
using System.Threading.Tasks;
using WebPush;
using ApiPolaris.Core.Models;

namespace solsaVex.ClientApi.Core
{
    public partial class ClientCore : RepClient.Api.IApiClient
    {

        /// <summary>
        /// Fetches App/CurrentEndpointInfo with GET and turns the reply into a CurrentEndpointInfo
        /// through HandleHttpResponse. When apiArgs is null, only the instance defaults shape the
        /// request and no transfer info is filled.
        /// </summary>
        public CurrentEndpointInfo AppGetCurrentEndpointInfo(CancellationToken ct = default, TemplateObjet.API.RestJsonApiArgs apiArgs = null)
        {
            var url = GetCompleteURL("App/CurrentEndpointInfo");

            // Authentication runs before the request is built, so the _AuthInfo read further down
            // reflects whatever this call left there rather than an earlier value.
            if (this._AuthRequestInfo != null)
                Authenticate(ct);


            var request = WebRequest.CreateHttp(url);

            request.Method = "GET";
            // KeepAlive lets the underlying connection be reused by later calls to the same host
            // instead of being closed after this reply.
            request.KeepAlive = true;
            // Both timeouts are in milliseconds. ReadWriteTimeout copies the default so stream
            // reads and writes share the same limit until apiArgs replaces both.
            request.Timeout = this._DefaultTimeout;
            request.ReadWriteTimeout = request.Timeout;
            // A ContinueTimeout of zero means no time is spent waiting for a 100-Continue reply
            // from the server.
            request.ContinueTimeout = 0;
            request.UserAgent = this._UserAgent;
            request.Accept = "application/json";
            // With automatic redirects off, a 3xx status comes back to this code as the response
            // instead of being followed to another URL.
            request.AllowAutoRedirect = false;

            // The custom callback replaces the library's certificate check for this request only,
            // and only when _CustomCertValidation is set on the instance.
            if (this._CustomCertValidation)
                request.ServerCertificateValidationCallback = CustomCertificateValidation;



            // Each apiArgs setting applies only when it has a value. For example, a default of
            // 100000 with apiArgs.Timeout of 5000 leaves Timeout and ReadWriteTimeout both at
            // 5000. Unset buffering flags keep HttpWebRequest's own defaults.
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

            // The field is read once into a local, so the null checks and the header added below
            // all see the same object.
            var authInfo = this._AuthInfo;
            // When there is no auth info or its value is null, no header is added and the request
            // goes out without one.
            if (authInfo != null && authInfo.Value != null)
                request.Headers.Add(authInfo.Header, authInfo.Value);



            try
            {
                // HttpWebRequest throws a WebException for error statuses, so this block only sees
                // replies the library did not treat as failures. The using disposes the response,
                // which frees its connection for reuse.
                using (var response = request.GetResponse() as HttpWebResponse)
                {
                    // Transfer info is filled before the body is handled, so it is recorded even
                    // when the handling step throws.
                    if (apiArgs != null && apiArgs.XferInfo != null)
					{
						FillTransferInfo(apiArgs.XferInfo, response);
					}

					return HandleHttpResponse<CurrentEndpointInfo>(response, apiArgs);
                }
            }
            catch (WebException ex)
            {
                // When the connection itself fails, the exception carries no response and this
                // argument is null. After the handler returns, the bare throw rethrows the
                // original exception with its stack trace intact.
                HandleHttpErrors(ex.Response as HttpWebResponse);

                throw;
            }
        }

        /// <summary>
        /// Async twin of AppGetCurrentEndpointInfo with the same setup. Every await uses
        /// ConfigureAwait(false), so continuations do not resume on the caller's synchronization
        /// context.
        /// </summary>
        public async Task<CurrentEndpointInfo> AppGetCurrentEndpointInfoAsync(CancellationToken ct = default, TemplateObjet.API.RestJsonApiArgs apiArgs = null)
        {
            var url = GetCompleteURL("App/CurrentEndpointInfo");

            // As in the blocking path, authentication is awaited to completion before the request
            // object exists.
            if (this._AuthRequestInfo != null)
                await AuthenticateAsync(ct).ConfigureAwait(false);

            var request = WebRequest.CreateHttp(url);

            request.Method = "GET";
            request.KeepAlive = true;
            request.Timeout = this._DefaultTimeout;
            request.ReadWriteTimeout = request.Timeout;
            request.ContinueTimeout = 0;
            request.UserAgent = this._UserAgent;
            request.Accept = "application/json";
            request.AllowAutoRedirect = false;

            if (this._CustomCertValidation)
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



            var authInfo = this._AuthInfo;
            if (authInfo != null && authInfo.Value != null)
                request.Headers.Add(authInfo.Header, authInfo.Value);


            try
            {
                // GetResponseAsync faults with the same kind of WebException as the blocking call,
                // so the catch below covers both status errors and connection failures.
                var webResponse = await request.GetResponseAsync().ConfigureAwait(false);
                using (var response = webResponse as HttpWebResponse)
                {
                    if (apiArgs != null && apiArgs.XferInfo != null)
					{
						FillTransferInfo(apiArgs.XferInfo, response);
					}

					// The handler is awaited inside the using, so the response is disposed only
					// after its body has been read.
					return await HandleHttpResponseAsync<CurrentEndpointInfo>(response, apiArgs).ConfigureAwait(false);
                }
            }
            catch (WebException ex)
            {
                // The error handler is awaited before the rethrow, so its work finishes before the
                // exception leaves this method.
                await HandleHttpErrorsAsync(ex.Response as HttpWebResponse).ConfigureAwait(false);

                throw;
            }
        }

        /// <summary>
        /// Runs the same GET sequence as AppGetCurrentEndpointInfo against App/Notifications, with
        /// the body handled as a list of Notification objects.
        /// </summary>
        public List<Notification> AppGetNotifications(CancellationToken ct = default, TemplateObjet.API.RestJsonApiArgs apiArgs = null)
        {
            var url = GetCompleteURL("App/Notifications");

            if (this._AuthRequestInfo != null)
                Authenticate(ct);


            var request = WebRequest.CreateHttp(url);

            request.Method = "GET";
            request.KeepAlive = true;
            request.Timeout = this._DefaultTimeout;
            request.ReadWriteTimeout = request.Timeout;
            request.ContinueTimeout = 0;
            request.UserAgent = this._UserAgent;
            request.Accept = "application/json";
            request.AllowAutoRedirect = false;

            if (this._CustomCertValidation)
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

            var authInfo = this._AuthInfo;
            if (authInfo != null && authInfo.Value != null)
                request.Headers.Add(authInfo.Header, authInfo.Value);



            try
            {
                using (var response = request.GetResponse() as HttpWebResponse)
                {
                    if (apiArgs != null && apiArgs.XferInfo != null)
					{
						FillTransferInfo(apiArgs.XferInfo, response);
					}

					// The type argument given to HandleHttpResponse decides the shape the JSON
					// body is read into; here it is a List of Notification.
					return HandleHttpResponse<List<Notification>>(response, apiArgs);
                }
            }
            catch (WebException ex)
            {
                HandleHttpErrors(ex.Response as HttpWebResponse);

                throw;
            }
        }

        /// <summary>
        /// Async twin of AppGetNotifications, built step for step the same way and awaiting each
        /// network and handler call.
        /// </summary>
        public async Task<List<Notification>> AppGetNotificationsAsync(CancellationToken ct = default, TemplateObjet.API.RestJsonApiArgs apiArgs = null)
        {
            var url = GetCompleteURL("App/Notifications");

            if (this._AuthRequestInfo != null)
                await AuthenticateAsync(ct).ConfigureAwait(false);

            var request = WebRequest.CreateHttp(url);

            request.Method = "GET";
            request.KeepAlive = true;
            request.Timeout = this._DefaultTimeout;
            request.ReadWriteTimeout = request.Timeout;
            request.ContinueTimeout = 0;
            request.UserAgent = this._UserAgent;
            request.Accept = "application/json";
            request.AllowAutoRedirect = false;

            if (this._CustomCertValidation)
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



            var authInfo = this._AuthInfo;
            if (authInfo != null && authInfo.Value != null)
                request.Headers.Add(authInfo.Header, authInfo.Value);


            try
            {
                var webResponse = await request.GetResponseAsync().ConfigureAwait(false);
                using (var response = webResponse as HttpWebResponse)
                {
                    if (apiArgs != null && apiArgs.XferInfo != null)
					{
						FillTransferInfo(apiArgs.XferInfo, response);
					}

					// The list is produced by the awaited handler while the response is still open
					// inside the using.
					return await HandleHttpResponseAsync<List<Notification>>(response, apiArgs).ConfigureAwait(false);
                }
            }
            catch (WebException ex)
            {
                await HandleHttpErrorsAsync(ex.Response as HttpWebResponse).ConfigureAwait(false);

                throw;
            }
        }

        /// <summary>
        /// Posts a PushSubscription to App/PushSubscription and returns nothing. The outcome is
        /// decided only by HandleHttpErrors and by any exception raised along the way.
        /// </summary>
        public void AppPostPushSubscription(PushSubscription subscription, CancellationToken ct = default, TemplateObjet.API.RestJsonApiArgs apiArgs = null)
        {
            var url = GetCompleteURL("App/PushSubscription");

            if (this._AuthRequestInfo != null)
                Authenticate(ct);


            var request = WebRequest.CreateHttp(url);

            request.Method = "POST";
            request.KeepAlive = true;
            request.Timeout = this._DefaultTimeout;
            request.ReadWriteTimeout = request.Timeout;
            request.ContinueTimeout = 0;
            request.UserAgent = this._UserAgent;
            request.Accept = "application/json";
            request.AllowAutoRedirect = false;

            if (this._CustomCertValidation)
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

            var authInfo = this._AuthInfo;
            if (authInfo != null && authInfo.Value != null)
                request.Headers.Add(authInfo.Header, authInfo.Value);

            // Turning off Expect: 100-continue sends the body straight after the headers instead
            // of waiting for a 100 reply. The ServicePoint is shared by requests to the same host,
            // so the setting carries over to them as well.
            request.ServicePoint.Expect100Continue = false;

            // The body is written after every header setting, because HttpWebRequest rejects
            // header changes once its request stream is open. It is written before GetResponse,
            // which completes the exchange.
            SendRequestBody(request, subscription);



            try
            {
                using (var response = request.GetResponse() as HttpWebResponse)
                {
                    if (apiArgs != null && apiArgs.XferInfo != null)
					{
						FillTransferInfo(apiArgs.XferInfo, response);
					}

					// With no result to read, the response only goes to HandleHttpErrors before it
					// is disposed.
					HandleHttpErrors(response);
                }
            }
            catch (WebException ex)
            {
                // Failures while writing the body happen before this try block, so they reach the
                // caller without passing through HandleHttpErrors.
                HandleHttpErrors(ex.Response as HttpWebResponse);

                throw;
            }
        }

        /// <summary>
        /// Async twin of AppPostPushSubscription, following the same order: authenticate,
        /// configure, write the body, then request the response.
        /// </summary>
        public async Task AppPostPushSubscriptionAsync(PushSubscription subscription, CancellationToken ct = default, TemplateObjet.API.RestJsonApiArgs apiArgs = null)
        {
            var url = GetCompleteURL("App/PushSubscription");

            if (this._AuthRequestInfo != null)
                await AuthenticateAsync(ct).ConfigureAwait(false);

            var request = WebRequest.CreateHttp(url);

            request.Method = "POST";
            request.KeepAlive = true;
            request.Timeout = this._DefaultTimeout;
            request.ReadWriteTimeout = request.Timeout;
            request.ContinueTimeout = 0;
            request.UserAgent = this._UserAgent;
            request.Accept = "application/json";
            request.AllowAutoRedirect = false;

            if (this._CustomCertValidation)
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



            var authInfo = this._AuthInfo;
            if (authInfo != null && authInfo.Value != null)
                request.Headers.Add(authInfo.Header, authInfo.Value);


            request.ServicePoint.Expect100Continue = false;

            // The body write is awaited to completion before the response is requested.
            await SendRequestBodyAsync(request, subscription).ConfigureAwait(false);



            try
            {
                var webResponse = await request.GetResponseAsync().ConfigureAwait(false);
                using (var response = webResponse as HttpWebResponse)
                {
                    if (apiArgs != null && apiArgs.XferInfo != null)
					{
						FillTransferInfo(apiArgs.XferInfo, response);
					}

					await HandleHttpErrorsAsync(response).ConfigureAwait(false);
                    // The explicit return leaves the using block, which disposes the response once
                    // the awaited handler has finished.
                    return;
                }
            }
            catch (WebException ex)
            {
                await HandleHttpErrorsAsync(ex.Response as HttpWebResponse).ConfigureAwait(false);

                throw;
            }
        }

        /// <summary>
        /// Issues a GET to App/SharedKeyProof with guid as a query argument. Nothing is returned to
        /// the caller beyond status handling and any transfer info written into apiArgs.XferInfo.
        /// </summary>
        public void AppGetSharedKeyProof(string guid, CancellationToken ct = default, TemplateObjet.API.RestJsonApiArgs apiArgs = null)
        {

            // The query arguments are collected first, so they are already part of the URL the
            // request is created with.
            var urlArgs = new[] {
                new QueryArg(){ Name = "guid", Value = guid},
            };


            var url = GetCompleteURL("App/SharedKeyProof", urlArgs);

            if (this._AuthRequestInfo != null)
                Authenticate(ct);


            var request = WebRequest.CreateHttp(url);

            request.Method = "GET";
            request.KeepAlive = true;
            request.Timeout = this._DefaultTimeout;
            request.ReadWriteTimeout = request.Timeout;
            request.ContinueTimeout = 0;
            request.UserAgent = this._UserAgent;
            request.Accept = "application/json";
            request.AllowAutoRedirect = false;

            if (this._CustomCertValidation)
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

            var authInfo = this._AuthInfo;
            if (authInfo != null && authInfo.Value != null)
                request.Headers.Add(authInfo.Header, authInfo.Value);



            try
            {
                using (var response = request.GetResponse() as HttpWebResponse)
                {
                    if (apiArgs != null && apiArgs.XferInfo != null)
					{
						FillTransferInfo(apiArgs.XferInfo, response);
					}

					// This GET has no body and no result is read, so the response only passes
					// through HandleHttpErrors.
					HandleHttpErrors(response);
                }
            }
            catch (WebException ex)
            {
                HandleHttpErrors(ex.Response as HttpWebResponse);

                throw;
            }
        }

        /// <summary>
        /// Async twin of AppGetSharedKeyProof, with the same guid query argument and the same empty
        /// result.
        /// </summary>
        public async Task AppGetSharedKeyProofAsync(string guid, CancellationToken ct = default, TemplateObjet.API.RestJsonApiArgs apiArgs = null)
        {

            var urlArgs = new[] {
                new QueryArg(){ Name = "guid", Value = guid},
            };


            var url = GetCompleteURL("App/SharedKeyProof", urlArgs);

            if (this._AuthRequestInfo != null)
                await AuthenticateAsync(ct).ConfigureAwait(false);

            var request = WebRequest.CreateHttp(url);

            request.Method = "GET";
            request.KeepAlive = true;
            request.Timeout = this._DefaultTimeout;
            request.ReadWriteTimeout = request.Timeout;
            request.ContinueTimeout = 0;
            request.UserAgent = this._UserAgent;
            request.Accept = "application/json";
            request.AllowAutoRedirect = false;

            if (this._CustomCertValidation)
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



            var authInfo = this._AuthInfo;
            if (authInfo != null && authInfo.Value != null)
                request.Headers.Add(authInfo.Header, authInfo.Value);


            try
            {
                var webResponse = await request.GetResponseAsync().ConfigureAwait(false);
                using (var response = webResponse as HttpWebResponse)
                {
                    if (apiArgs != null && apiArgs.XferInfo != null)
					{
						FillTransferInfo(apiArgs.XferInfo, response);
					}

					// The awaited handler runs while the response is still open, and the following
					// return disposes it.
					await HandleHttpErrorsAsync(response).ConfigureAwait(false);
                    return;
                }
            }
            catch (WebException ex)
            {
                await HandleHttpErrorsAsync(ex.Response as HttpWebResponse).ConfigureAwait(false);

                throw;
            }
        }

        /// <summary>
        /// Posts a string body to Maintenance/PhotoRepair, with size as a query argument that
        /// defaults to PhotoSize.Thumbnail when the caller leaves it out.
        /// </summary>
        public void MaintenancePostPhotoRepair(string body, PhotoSize size = PhotoSize.Thumbnail, CancellationToken ct = default, TemplateObjet.API.RestJsonApiArgs apiArgs = null)
        {

            // The enum value itself is stored in the query argument, and GetCompleteURL receives
            // it in that form.
            var urlArgs = new[] {
                new QueryArg(){ Name = "size", Value = size},
            };


            var url = GetCompleteURL("Maintenance/PhotoRepair", urlArgs);

            if (this._AuthRequestInfo != null)
                Authenticate(ct);


            var request = WebRequest.CreateHttp(url);

            request.Method = "POST";
            request.KeepAlive = true;
            request.Timeout = this._DefaultTimeout;
            request.ReadWriteTimeout = request.Timeout;
            request.ContinueTimeout = 0;
            request.UserAgent = this._UserAgent;
            request.Accept = "application/json";
            request.AllowAutoRedirect = false;

            if (this._CustomCertValidation)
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

            var authInfo = this._AuthInfo;
            if (authInfo != null && authInfo.Value != null)
                request.Headers.Add(authInfo.Header, authInfo.Value);

            // As in the subscription post, the body follows the headers without waiting for a 100
            // reply, and the setting applies to the shared ServicePoint for this host.
            request.ServicePoint.Expect100Continue = false;

            // The string goes through the same SendRequestBody used for the subscription object,
            // after all headers are set and before the response is requested.
            SendRequestBody(request, body);



            try
            {
                using (var response = request.GetResponse() as HttpWebResponse)
                {
                    if (apiArgs != null && apiArgs.XferInfo != null)
					{
						FillTransferInfo(apiArgs.XferInfo, response);
					}

					// There is no result type here, so HandleHttpErrors is the only step applied
					// to the response.
					HandleHttpErrors(response);
                }
            }
            catch (WebException ex)
            {
                HandleHttpErrors(ex.Response as HttpWebResponse);

                throw;
            }
        }

        /// <summary>
        /// Async twin of MaintenancePostPhotoRepair, with the same size default and the same
        /// request order.
        /// </summary>
        public async Task MaintenancePostPhotoRepairAsync(string body, PhotoSize size = PhotoSize.Thumbnail, CancellationToken ct = default, TemplateObjet.API.RestJsonApiArgs apiArgs = null)
        {

            var urlArgs = new[] {
                new QueryArg(){ Name = "size", Value = size},
            };


            var url = GetCompleteURL("Maintenance/PhotoRepair", urlArgs);

            if (this._AuthRequestInfo != null)
                await AuthenticateAsync(ct).ConfigureAwait(false);

            var request = WebRequest.CreateHttp(url);

            request.Method = "POST";
            request.KeepAlive = true;
            request.Timeout = this._DefaultTimeout;
            request.ReadWriteTimeout = request.Timeout;
            request.ContinueTimeout = 0;
            request.UserAgent = this._UserAgent;
            request.Accept = "application/json";
            request.AllowAutoRedirect = false;

            if (this._CustomCertValidation)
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



            var authInfo = this._AuthInfo;
            if (authInfo != null && authInfo.Value != null)
                request.Headers.Add(authInfo.Header, authInfo.Value);

            request.ServicePoint.Expect100Continue = false;

            // The body send is awaited before the response is requested. An exception here is
            // raised outside the try and skips HandleHttpErrorsAsync.
            await SendRequestBodyAsync(request, body).ConfigureAwait(false);


            try
            {
                var webResponse = await request.GetResponseAsync().ConfigureAwait(false);
                using (var response = webResponse as HttpWebResponse)
                {
                    if (apiArgs != null && apiArgs.XferInfo != null)
					{
						FillTransferInfo(apiArgs.XferInfo, response);
					}

					await HandleHttpErrorsAsync(response).ConfigureAwait(false);
                    return;
                }
            }
            catch (WebException ex)
            {
                await HandleHttpErrorsAsync(ex.Response as HttpWebResponse).ConfigureAwait(false);

                throw;
            }
        }

        /// <summary>
        /// Posts to Maintenance/Query with jobOptions in the query string and a body produced by
        /// the caller's scriptStreamSender callback. Nothing is returned.
        /// </summary>
        public void MaintenancePostQuery(SendStreamCallback scriptStreamSender, MaintenanceJobOptions jobOptions, CancellationToken ct = default, TemplateObjet.API.RestJsonApiArgs apiArgs = null)
        {

            // jobOptions travels as a query argument, leaving the request body entirely to the
            // callback's stream.
            var urlArgs = new[] {
                new QueryArg(){ Name = "jobOptions", Value = jobOptions},
            };


            var url = GetCompleteURL("Maintenance/Query", urlArgs);

            if (this._AuthRequestInfo != null)
                Authenticate(ct);


            var request = WebRequest.CreateHttp(url);

            request.Method = "POST";
            request.KeepAlive = true;
            request.Timeout = this._DefaultTimeout;
            request.ReadWriteTimeout = request.Timeout;
            request.ContinueTimeout = 0;
            request.UserAgent = this._UserAgent;
            request.Accept = "application/json";
            request.AllowAutoRedirect = false;

            if (this._CustomCertValidation)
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

            var authInfo = this._AuthInfo;
            if (authInfo != null && authInfo.Value != null)
                request.Headers.Add(authInfo.Header, authInfo.Value);

            // Set before the body is streamed, since header-related settings cannot change once
            // writing has begun.
            request.ServicePoint.Expect100Continue = false;

            // SendRequestStream uses scriptStreamSender to produce the body. It runs before the
            // try, so an exception from the callback reaches the caller directly without passing
            // through HandleHttpErrors.
            SendRequestStream(request, scriptStreamSender);



            try
            {
                using (var response = request.GetResponse() as HttpWebResponse)
                {
                    if (apiArgs != null && apiArgs.XferInfo != null)
					{
						FillTransferInfo(apiArgs.XferInfo, response);
					}

					// Once the streamed body has been sent, only the reply's status handling
					// remains.
					HandleHttpErrors(response);
                }
            }
            catch (WebException ex)
            {
                HandleHttpErrors(ex.Response as HttpWebResponse);

                throw;
            }
        }

        /// <summary>
        /// Async twin of MaintenancePostQuery. It takes a SendStreamAsyncCallback, so the body
        /// writer can itself be asynchronous and is awaited.
        /// </summary>
        public async Task MaintenancePostQueryAsync(SendStreamAsyncCallback scriptStreamSender, MaintenanceJobOptions jobOptions, CancellationToken ct = default, TemplateObjet.API.RestJsonApiArgs apiArgs = null)
        {

            var urlArgs = new[] {
                new QueryArg(){ Name = "jobOptions", Value = jobOptions},
            };


            var url = GetCompleteURL("Maintenance/Query", urlArgs);

            if (this._AuthRequestInfo != null)
                await AuthenticateAsync(ct).ConfigureAwait(false);

            var request = WebRequest.CreateHttp(url);

            request.Method = "POST";
            request.KeepAlive = true;
            request.Timeout = this._DefaultTimeout;
            request.ReadWriteTimeout = request.Timeout;
            request.ContinueTimeout = 0;
            request.UserAgent = this._UserAgent;
            request.Accept = "application/json";
            request.AllowAutoRedirect = false;

            if (this._CustomCertValidation)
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



            var authInfo = this._AuthInfo;
            if (authInfo != null && authInfo.Value != null)
                request.Headers.Add(authInfo.Header, authInfo.Value);


            request.ServicePoint.Expect100Continue = false;

            // The streamed body is fully awaited before GetResponseAsync is called, which keeps
            // the write and read phases in order.
            await SendRequestStreamAsync(request, scriptStreamSender).ConfigureAwait(false);


            try
            {
                var webResponse = await request.GetResponseAsync().ConfigureAwait(false);
                using (var response = webResponse as HttpWebResponse)
                {
                    if (apiArgs != null && apiArgs.XferInfo != null)
					{
						FillTransferInfo(apiArgs.XferInfo, response);
					}

					await HandleHttpErrorsAsync(response).ConfigureAwait(false);
                    return;
                }
            }
            catch (WebException ex)
            {
                await HandleHttpErrorsAsync(ex.Response as HttpWebResponse).ConfigureAwait(false);

                throw;
            }
        }

        /// <summary>
        /// Runs a GET on Maintenance/Query, the same route MaintenancePostQuery posts to. The SQL
        /// text and paging values go in the query, and the reply is read as
        /// MaintenanceQueryResults.
        /// </summary>
        public MaintenanceQueryResults MaintenanceGetQuery(string sqlQuery, int page = 1, int nbPerPage = 100, CancellationToken ct = default, TemplateObjet.API.RestJsonApiArgs apiArgs = null)
        {

            // page defaults to 1 and nbPerPage to 100, and this method passes them on as given.
            // For example, page 3 with nbPerPage 50 sends exactly those two values alongside
            // sqlQuery.
            var urlArgs = new[] {
                new QueryArg(){ Name = "sqlQuery", Value = sqlQuery},
                new QueryArg(){ Name = "page", Value = page},
                new QueryArg(){ Name = "nbPerPage", Value = nbPerPage},
            };


            var url = GetCompleteURL("Maintenance/Query", urlArgs);

            if (this._AuthRequestInfo != null)
                Authenticate(ct);


            var request = WebRequest.CreateHttp(url);

            request.Method = "GET";
            request.KeepAlive = true;
            request.Timeout = this._DefaultTimeout;
            request.ReadWriteTimeout = request.Timeout;
            request.ContinueTimeout = 0;
            request.UserAgent = this._UserAgent;
            request.Accept = "application/json";
            request.AllowAutoRedirect = false;

            if (this._CustomCertValidation)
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

            var authInfo = this._AuthInfo;
            if (authInfo != null && authInfo.Value != null)
                request.Headers.Add(authInfo.Header, authInfo.Value);



            try
            {
                using (var response = request.GetResponse() as HttpWebResponse)
                {
                    if (apiArgs != null && apiArgs.XferInfo != null)
					{
						FillTransferInfo(apiArgs.XferInfo, response);
					}

					// Transfer info is filled first, and then the body is read into
					// MaintenanceQueryResults while the response is still open.
					return HandleHttpResponse<MaintenanceQueryResults>(response, apiArgs);
                }
            }
            catch (WebException ex)
            {
                // A null response from a connection failure reaches the handler the same way as in
                // the other methods, and the original exception is rethrown afterwards.
                HandleHttpErrors(ex.Response as HttpWebResponse);

                throw;
            }
        }
    }
}
