/*
 * Client for the SVM server's daemon API: it logs in with stored tokens, fetches pending tasks,
 * posts task results and signing notices, and sends connection details. Every request passes
 * through RetrySendAsync, which retries with a doubling random backoff, logs in again once on a
 * 401, drops GZip once on a 400, and records poll overrides in the shared settings, which it
 * saves. The HttpClient built in the constructor carries the server base address, and the
 * Authorization header set by AuthenticateAsync is sent by every later call. A check-in error of
 * -2 blocks further check-ins.
 */
using Welrotec.PatchPublisher.Core.Infra.Signing;
using Welrotec.PatchPublisher.Core.Infra;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Contexts.Svm;
using Welrotec.PatchPublisher.Core.Extensions;
using Welrotec.PatchPublisher.Core.Model.Enum;
using Welrotec.PatchPublisher.Core.Responses;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Daemon.Model;
using Welrotec.PatchPublisher.Daemon.Serialization;
using System.DirectoryServices.AccountManagement;
using Welrotec.PatchPublisher.Daemon.Extensions;
using Welrotec.PatchPublisher.Daemon.HttpClientExtensions;

namespace Welrotec.PatchPublisher.Daemon.Svm
{
    public class SvmApi : ISvmApi, IDisposable
    {
        /// <summary>
        /// One static generator picks the backoff delays for every instance.
        /// </summary>
        private static readonly Random _random = new Random();
        private readonly IPatchPublisherSettings _settings;

        /// <summary>
        /// Win32 success code for NetGetJoinInformation; it is also the status logged when login
        /// fails for lack of tokens.
        /// </summary>
        private const int ErrorSuccess = 0;

        private HttpClient _client;
        private readonly IServiceProvider _services;
        private readonly CancellationToken _cancelToken;

        /// <summary>
        /// Values follow the Win32 NETSETUP_JOIN_STATUS order returned by NetGetJoinInformation,
        /// starting at zero.
        /// </summary>
        public enum NetJoinStatus
        {
            NetSetupUnknownStatus = 0,
            NetSetupUnjoined,
            NetSetupWorkgroupName,
            NetSetupDomainName
        }

        /// <summary>
        /// These are the bounds for the first wait. RetrySendAsync doubles both after each wait.
        /// </summary>
        public int MinBackoffMS { get; set; } = 350; // time between retries
        public int MaxBackoffMS { get; set; } = 650; // time between retries
        /// <summary>
        /// Counts all attempts, the first one included.
        /// </summary>
        public int MaxRetryCount { get; set; } = 8;
        /// <summary>
        /// Read only in the constructor, so a later change does not affect the client's timeout.
        /// </summary>
        public double TimeOut { get; set; } = 15 * 60d; // seconds

        /// <summary>
        /// Keys passed to OverrideSvmPoll. RetryTag tracks server 5xx failures, and
        /// DaemonDisabledTag tracks a login the server rejected.
        /// </summary>
        public const string RetryTag = "Server5xx";
        public const string DaemonDisabledTag = "ServerDisabled";

        /// <summary>
        /// The return value is the Win32 error code, which is compared with ErrorSuccess.
        /// </summary>
        [DllImport("Netapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern int NetGetJoinInformation(
            string server,
            out IntPtr domain,
            out NetJoinStatus status);

        /// <summary>
        /// Releases the domain-name buffer that NetGetJoinInformation allocates.
        /// </summary>
        [DllImport("Netapi32.dll")]
        private static extern int NetApiBufferFree(IntPtr Buffer);

        /// <summary>
        /// RetrySendAsync compares URLs against this value so that a 401 on the login call does not
        /// trigger another login.
        /// </summary>
        public static string AuthApi => "/sccm/api/?action=manuallogin";
        /// <summary>
        /// The _dc value is the current UTC tick count, so each tasks URL differs; latest=1 is
        /// appended only when requested.
        /// </summary>
        public static string TasksApi(string token, string guid, bool latest) =>
            string.Format("/sccm/api/?action=patch_daemon&which=tasks&ui=svmpd&langroup=SCCM&ver={0}&host={1}&uid={2}&guid={3}&_dc={4}",
                DaemonConstants.Version, Environment.MachineName, token, guid, DateTime.UtcNow.Ticks) + (latest ? "&latest=1" : "");
        public static string TaskApi(string token, string taskId, string source) =>
            "/sccm/api/?action=patch_daemon&which=result&task_id=" + taskId + "&uid=" + token + "&src=" + source;
        public static string PackageSignedApi(string token, string taskId) =>
            "/sccm/api/?action=patch_daemon&which=package_signed&task_id=" + taskId + "&uid=" + token;

        /// <summary>
        /// Returns the stored machine GUID, creating and storing one on first use. The save runs on
        /// a background task and is not awaited. Format D gives 32 hex digits in five
        /// hyphen-separated groups.
        /// </summary>
        private string MachineGuid
        {
            get {
                string guid = _settings.MachineGuid;
                if (string.IsNullOrWhiteSpace(guid))
                {
                    guid = Guid.NewGuid().ToString("D");
                    _settings.MachineGuid = guid;
                    Task.Run(()=> DaemonSettings.Save(_settings));
                }
                return guid;
            }
        }

        /// <summary>
        /// Returns the domain name only when Windows reports NetSetupDomainName. It returns null
        /// for a workgroup, an unjoined machine, an unknown status, a nonzero API result or an
        /// exception, and logs each case at trace level.
        /// </summary>
        public static string GetJoinedDomain()
        {
            var status = NetJoinStatus.NetSetupUnknownStatus;
            IntPtr domainPtr = IntPtr.Zero;
            string domain = null;
            try
            {
                var result = NetGetJoinInformation(null, out domainPtr, out status);
                if (result != ErrorSuccess)
                {
                    DaemonLogger.Log.Trace($"Error determining whether computer is in a domain: {result}");
                    return null;
                }

                switch (status)
                {
                    case NetJoinStatus.NetSetupUnjoined:
                    case NetJoinStatus.NetSetupWorkgroupName:
                        DaemonLogger.Log.Trace("Computer is not part of a domain");
                        break;
                    case NetJoinStatus.NetSetupDomainName:
                        // PtrToStringAuto reads the buffer as a Unicode string on Windows, which
                        // matches the import's CharSet.
                        domain = Marshal.PtrToStringAuto(domainPtr);
                        DaemonLogger.Log.Trace("Domain Name is " + domain);
                        break;
                    default:
                        DaemonLogger.Log.Trace("Unable to determine whether computer is in a domain");
                        break;
                }
            }
            catch (Exception e)
            {
                DaemonLogger.Log.Trace("Error determining whether computer is in a domain: " + e.Message);
            }
            finally
            {
                // The buffer is freed whenever a pointer came back, including the workgroup case
                // where its text is not read.
                if (domainPtr != IntPtr.Zero)
                {
                    NetApiBufferFree(domainPtr);
                }
            }

            return domain;
        }

        /// <summary>
        /// Any failure in the domain lookup becomes null, so the request goes out without the dn
        /// header instead of failing.
        /// </summary>
        private string GetComputerDistinguishedName()
        {
            DaemonLogger.Log.Trace("Determining computer distinguished name");

            try
            {
                var domain = GetJoinedDomain();
                if (!string.IsNullOrEmpty(domain))
                {
                    return FindComputerDistinguishedName(domain);
                }
            } catch (Exception)
            {
                // Do nothing 
            }

            return null;
        }

        /// <summary>
        /// Kept apart so that a runtime without System.DirectoryServices.AccountManagement (Mono)
        /// fails here, inside the caller's catch, and only for a machine in a domain.
        /// </summary>
        private static string FindComputerDistinguishedName(string domain)
        {
            // Queries the domain over LDAP port 389 using Negotiate and the process's current
            // credentials, since the user name is null, and finds the computer by its machine
            // name.
            var myComputer = ComputerPrincipal.FindByIdentity(
                new PrincipalContext(ContextType.Domain,
                    domain + ":389", null, ContextOptions.Negotiate), Environment.MachineName);

            if (myComputer != null)
            {
                DaemonLogger.Log.DistinguishedName(myComputer.DistinguishedName);

                return myComputer.DistinguishedName;
            }

            return null;
        }

        /// <summary>
        /// Set when a check-in reports error -2. From then on, GetTasksAsync fails for the rest of
        /// this instance's life without contacting the server.
        /// </summary>
        private bool _obsoleteDaemon { get; set; }

        /// <summary>
        /// Takes the cancellation token, settings and an optional message handler from the service
        /// provider; when no handler is returned, HttpClient's default handler is used.
        /// </summary>
        public SvmApi(IServiceProvider services)
        {
            _services = services;
            _cancelToken = _services.GetService<CancellationToken>();

            _settings = services.GetService<IPatchPublisherSettings>();

            var handler = _services.GetServiceAs<HttpMessageHandler>().GetHttpMessageHandler(_settings);
            _client = handler != null ? new HttpClient(handler) : new HttpClient();
            _client.BaseAddress = _settings.SvmServer;

            _client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            // Gzip is preferred at quality 1, and any other encoding is accepted at 0.5;
            // ReadObjectAsync unpacks gzip bodies itself.
            _client.DefaultRequestHeaders.AcceptEncoding.Add(new StringWithQualityHeaderValue("gzip", 1d));
            _client.DefaultRequestHeaders.AcceptEncoding.Add(new StringWithQualityHeaderValue("*", 0.5));

            _client.DefaultRequestHeaders.Add("User-Agent", DaemonConstants.UserAgent);
            // With the initial TimeOut value this is 900 seconds, or 15 minutes.
            _client.Timeout = TimeSpan.FromSeconds(TimeOut);
        }

        /// <summary>
        /// RetrySendAsync logs in again after a 401 only while this is true.
        /// </summary>
        public bool IsAuthenticated => !string.IsNullOrEmpty(_settings.SvmToken);

        /// <summary>
        /// If every attempt fails with HttpRequestException, the error is wrapped in
        /// SvmApiException. The dn argument may be null.
        /// </summary>
        private async Task<HttpResponseMessage> RetryGetAsync(string url, string dn)
        {
            DaemonLogger.Log.HttpRequest(url, HttpMethod.Get);

            try
            {
                if (!string.IsNullOrEmpty(dn))
                {
                    // A new request message is built for every try, because an
                    // HttpRequestMessage can be sent only once.
                    // The dn header is added only when a distinguished name was found; otherwise a
                    // plain GET is sent.
                    return await RetrySendAsync(url, u =>
                    {
                        var requestMessage = new HttpRequestMessage(HttpMethod.Get, u);
                        requestMessage.Headers.Add("dn", dn);
                        return _client.SendAsync(requestMessage, _cancelToken);
                    }, null);
                }

                return await RetrySendAsync(url, u => _client.GetAsync(u, _cancelToken), null);
            }
            catch (HttpRequestException e)
            {
                throw new SvmApiException("Error during GET", e);
            }
        }

        /// <summary>
        /// A new JsonContent is built for each attempt. Compress is passed on so that a 400 can
        /// switch GZip off.
        /// </summary>
        private async Task<HttpResponseMessage> RetryPostAsync<T>(string url, T data, DataCompression compress = DataCompression.None)
        {
            DaemonLogger.Log.HttpRequestData(url, HttpMethod.Post, data);

            try
            {
                return await RetrySendAsync(url,
                    u => _client.PostAsync(u, new JsonContent(data, compress), _cancelToken), compress);
            }
            catch (HttpRequestException e)
            {
                throw new SvmApiException("Error during POST", e);
            }
        }

        /// <summary>
        /// Sends until a status outside 500-599 arrives or MaxRetryCount attempts are used up.
        /// Within one attempt, the request may be resent after a login on a 401 and again after
        /// compression is dropped on a 400. A 504 takes the last-retry branch, with no wait, and
        /// the loop then goes on to its next attempt.
        /// </summary>
        private async Task<HttpResponseMessage> RetrySendAsync(string url, Func<string, Task<HttpResponseMessage>> sendAsync, DataCompression? compress = null)
        {
            var retryFactor = 1;
            HttpResponseMessage response = null;

            for (var tries = 1; tries <= MaxRetryCount; tries++)
            {
                HttpRequestException lastException=null;
                int statusCode=0;
                try
                {
                    response = await sendAsync(url);

                    // A 401 is handled once per attempt. A second 401 is below 500, so the check
                    // further down ends the loop and returns it.
                    if (response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        if (IsAuthenticated && url != AuthApi)
                        {
                            DaemonLogger.Log.ApiAuthenticationExpired();

                            // Re-authenticate
                            await AuthenticateAsync();

                            // and then retry
                            response = await sendAsync(url);
                        }
                    }

                    // DisableCompression is static on JsonContent. After one 400 on a GZip post,
                    // every later post in the process is sent uncompressed.
                    if (JsonContent.DisableCompression == false && response.StatusCode == HttpStatusCode.BadRequest && compress == DataCompression.GZip)
                    {
                        DaemonLogger.Log.Trace("Disabling GZip compression");
                        JsonContent.DisableCompression = true;
                        response = await sendAsync(url);
                    }

                    // A 410 saves a poll override keyed by the current daemon version with
                    // SvmMaxPeriod.
                    if (response.StatusCode == HttpStatusCode.Gone)
                    {
                        _settings.OverrideSvmPoll(DaemonConstants.Version, DaemonConstants.SvmMaxPeriod);
                        await DaemonSettings.Save(_settings);
                    }

                    statusCode = (int)response.StatusCode;

                    // Any status outside 500-599 ends the loop. OverrideSvmPoll is called with
                    // just the tag: DaemonDisabledTag only on success, and RetryTag for every such
                    // status. The settings are then saved.
                    if (statusCode < 500 || statusCode >= 600)
                    { 
                        if(response.IsSuccessStatusCode)
                        {
                            _settings.OverrideSvmPoll(DaemonDisabledTag);
                        }
                        _settings.OverrideSvmPoll(RetryTag);

                        await DaemonSettings.Save(_settings);
                        break;
                    }
                }
                catch (HttpRequestException e)
                {
                    lastException = e;
                }

                // Each wait uses the current range and then doubles it. With the defaults, the
                // first wait is 350-649 ms, the second 700-1299 ms and the third 1400-2599 ms,
                // because Random.Next excludes its upper bound.
                if (tries < MaxRetryCount && response?.StatusCode != HttpStatusCode.GatewayTimeout)
                {
                    var backoff = _random.Next(MinBackoffMS * retryFactor, MaxBackoffMS * retryFactor);
                    retryFactor *= 2; // on each retry we double the backoff range
                         
                    DaemonLogger.Log.ApiFailedRetry(response, lastException, url, backoff);
                    await Task.Delay(backoff, _cancelToken);
                }
                else
                {
                    DaemonLogger.Log.ApiFailedLastRetry(response, lastException, url);
                    // Settings are fetched again from the service provider here. The RetryTag
                    // override gets Svm5xxPollDelay and a null second value, and it is not saved
                    // in this branch.
                    _services.GetService<IPatchPublisherSettings>().OverrideSvmPoll(RetryTag, DaemonConstants.Svm5xxPollDelay, null);

                    // An exception is rethrown only when no attempt ever got a response. Otherwise
                    // the last response is returned, even a 5xx left by an earlier attempt.
                    if (response == null)
                    {
                        throw lastException;
                    }
                }
            }

            DaemonLogger.Log.HttpResponse(response);

            return response;
        }

        /// <summary>
        /// Logs in with the stored tokens; RetrySendAsync calls this on a 401.
        /// </summary>
        public Task<AuthResponse> AuthenticateAsync()
        {
            return AuthenticateAsync(null, null);
        }

        /// <summary>
        /// Sends the refresh token if there is one, else the account token, under the Token scheme,
        /// and posts the machine GUID and daemon name. On success it stores the returned refresh
        /// token, temp token and daemon id, saves the settings, and switches the header to the temp
        /// token for later calls.
        /// </summary>
        public async Task<AuthResponse> AuthenticateAsync(string overrideAccountToken = null, string overrideRefreshToken = null)
        {
            var log = DaemonLogger.Log;

            _cancelToken.ThrowIfCancellationRequested();

            var token = overrideAccountToken ?? _settings.SvmToken;
            var refreshToken = overrideRefreshToken ?? _settings.RefreshToken;
            if (string.IsNullOrWhiteSpace(token) && string.IsNullOrWhiteSpace(refreshToken))
            {
                log.ApiAuthenticationFailed(ErrorSuccess, "No RefreshToken or AccountAuthToken");
                throw new SvmApiAuthenticationException("No RefreshToken or AccountAuthToken");
            }

            _client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Token", refreshToken ?? token);

            // This post goes through RetrySendAsync, which skips its 401 login step for AuthApi,
            // so a rejected login is not retried that way.
            using (var response = await RetryPostAsync(AuthApi, new AuthRequest(MachineGuid, _settings.DaemonName)))
            {
                if (!response.IsSuccessStatusCode)
                {
                    log.ApiAuthenticationFailed((int)response.StatusCode, response.ReasonPhrase);

                    // A 401 on login sets the disabled-daemon poll override with its delay and
                    // maximum; it is not saved here.
                    if (response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        _settings.OverrideSvmPoll(DaemonDisabledTag, DaemonConstants.SvmDisabledPollDelay, DaemonConstants.SvmDisabledPollDelayMax);
                    }

                    throw new SvmApiAuthenticationException(response.ReasonPhrase);
                }

                var authResponse = await response.ReadObjectAsync<AuthResponse>();

                // Both tokens must be non-blank. DaemonId may be null and is then logged as
                // unspecified.
                if (string.IsNullOrWhiteSpace(authResponse.RefreshToken) || string.IsNullOrWhiteSpace(authResponse.TempToken)) {
                    log.ApiAuthenticationFailed((int)response.StatusCode, "Missing Tokens");
                    throw new SvmApiAuthenticationException("Missing Tokens");
                }

                _settings.RefreshToken = authResponse.RefreshToken;
                _settings.TempToken = authResponse.TempToken;
                _settings.DaemonId = authResponse.DaemonId;
                await DaemonSettings.Save(_settings);

                log.ApiAuthenticated(_settings.DaemonId ?? "unspecified");

                _client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Token", authResponse.TempToken);
                return authResponse;
            }
        }

        /// <summary>
        /// Check-in: throws at once if this instance is marked obsolete. Otherwise it requests
        /// tasks, adding the computer's distinguished name as a header when one is found.
        /// </summary>
        public async Task<TasksResponse> GetTasksAsync()
        {
            _cancelToken.ThrowIfCancellationRequested();

            if (_obsoleteDaemon)
            {
                // Yield makes the returned task complete asynchronously; the task carries the
                // exception either way.
                await Task.Yield();
                throw new SvmApiException(
                    $"This daemon version {DaemonConstants.Version} is not supported, please upgrade to latest version available.");
            }
            
            // The distinguished-name lookup, including the Windows domain call, runs on every
            // check-in.
            var url = TasksApi(_settings.SvmToken, MachineGuid, _settings.LatestPatches);
            using (var response = await RetryGetAsync(url, GetComputerDistinguishedName()))
            {
                // VerifyStatus throws for any non-success status, so only a 2xx body reaches the
                // read below.
                await response.VerifyStatus(url);
                var tasks = await response.ReadObjectAsync<TasksResponse>();

                // A body with Success false throws SvmApiException with the server's error code
                // and message. Code -2 also sets the obsolete flag first.
                if (!tasks.Success)
                {
                    if (tasks.Error == -2)
                    {
                        _obsoleteDaemon = true;
                    }
                    throw new SvmApiException($"Error during CHECK-IN: ({tasks.Error}) {tasks.Message}");
                }
                
                // On success, Tasks must be non-null because its Count is read here.
                DaemonLogger.Log.TaskFetched(tasks.Tasks.Count);

                return tasks;
            }
        }


        /// <summary>
        /// Status-only update: posts a null data payload without compression.
        /// </summary>
        public Task UpdateTaskAsync(TaskResponse task, DaemonTaskStatus status, string reason = null) =>
            UpdateTaskAsync<object>(task, status, null, DataCompression.None, reason);

        /// <summary>
        /// Posts the status, data, reason and task type to the result URL, using GZip by default. A
        /// non-success reply throws through VerifyStatus. The distribution source is read once, so
        /// both URL builds use the same value.
        /// </summary>
        public async Task UpdateTaskAsync<T>(TaskResponse task, DaemonTaskStatus status, T data, DataCompression compress = DataCompression.GZip, string reason = null)
        {
            DaemonLogger.Log.Trace($"UpdateTaskAsync {task.TaskId}, {status}, {data}");
            _cancelToken.ThrowIfCancellationRequested();

            var source = _settings.DistributionSource;

            using (var response = await RetryPostAsync(TaskApi(_settings.SvmToken, task.TaskId, source),
                new TaskUpdateRequest<T>
                {
                    Status = status, 
                    Data = data,
                    Reason = reason,
                    TaskType = task.TaskType
                }, compress))
            {
                await response.VerifyStatus(TaskApi(_settings.SvmToken, task.TaskId, source));
            }
        }

        /// <summary>
        /// Tells the server that a package was signed, then informs the IFileSigner. The signer is
        /// informed only if VerifyStatus did not throw.
        /// </summary>
        public async Task PackageSignedAsync(ISignedFile info)
        {
            var response = await RetryPostAsync(PackageSignedApi(_settings.SvmToken, info.TaskId), 
                new { id = info.Id, path = info.Path});

            await response.VerifyStatus(PackageSignedApi(_settings.SvmToken, info.TaskId));

            _services.GetService<IFileSigner>().ServerNotified(info);
        }

        /// <summary>
        /// Posts connection details and turns the reply into Response&lt;bool&gt;. When the account
        /// has no connection configured yet, it retries once as AddNew with retry set, so the
        /// recursion stops after one extra call.
        /// </summary>
        public async Task<Response<bool>> AddOrEditConnection(ConnectionRequestContext connectionContext, bool retry = false)
        {
            DaemonLogger.Log.Trace("Executing method AddOrEditConnection");

            using (var response = await RetryPostAsync(BuildConnectionUri(connectionContext), connectionContext))
            {
                var result = await response.ReadObjectAsync<SvmConnectionResponse>();
                result.ThrowIfNull(DaemonConstants.SvmResponseError);

                // This code is checked before the HTTP status, so it returns false with the code
                // in Error.Data even on an error reply.
                if (result.ErrorCode == SvmConnectionErrorCode.NotAAdministratorForTheAccount)
                {
                    var data = new List<KeyValuePair<string, object>>
                    {
                        new KeyValuePair<string, object>(DaemonConstants.ErrorCode, SvmConnectionErrorCode.NotAAdministratorForTheAccount)
                    };

                    return new Response<bool>(false)
                    {
                        Error = new Core.Error
                        {
                            Data = new ConcurrentDictionary<string, object>(data)
                        }
                    };
                }

                // A non-success status returns false with the server's message, prefixed with "SVM
                // - ".
                if(!response.IsSuccessStatusCode)
                {
                    DaemonLogger.Log.Trace($"Unable to {result.ErrorCode} connection due to {result.Message}");

                    return new Response<bool>(response.IsSuccessStatusCode)
                    {
                        Error = new Core.Error
                        {
                            Message = "SVM - " + result.Message
                        }
                    };
                }

                if (result.Success)
                {
                    return new Response<bool>(result.Success);
                }
                  
                DaemonLogger.Log.Trace(result.Message);

                // Success is already known to be false here, since a true result returned above.
                if (!result.Success && result.ErrorCode == SvmConnectionErrorCode.NotConfiguredForTheAccount && !retry)
                {
                    DaemonLogger.Log.Trace("Adding connection details to SVM");

                    // The action type is changed on the context passed in before the second post.
                    connectionContext.ActionType = SvmConnectionActionType.AddNew;

                    return await AddOrEditConnection(connectionContext, retry: true);
                }

                return new Response<bool>(result.Success)
                {
                    Error = new Core.Error
                    {
                        Message = "SVM - " + result.Message
                    }
                };
            }
        }

        /// <summary>
        /// Fills the template with the server's absolute URI, the stored machine GUID, the token
        /// and the current UTC tick count. The GUID setting is read directly, so no GUID is created
        /// here.
        /// </summary>
        internal string BuildConnectionUri(ConnectionRequestContext context)
        {
           return string.Format(DaemonConstants.SaveIntuneConnectionToSvmUriTemplate, _settings.SvmServer.AbsoluteUri, _settings.MachineGuid, _settings.SvmToken, DateTime.UtcNow.Ticks);
        }

        /// <summary>
        /// An HttpClient built with a handler disposes that handler too, so this also releases the
        /// handler obtained in the constructor.
        /// </summary>
        public void Dispose()
        {
            _client.Dispose();
        }
    }
}
