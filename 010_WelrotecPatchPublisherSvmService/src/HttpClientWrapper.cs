/*
 * Sends requests to the SVM server through one configured HttpClient and keeps its token login
 * current. RetryGetAsync and RetryPostAsync each build a send delegate and hand it to
 * RetrySendAsync. RetrySendAsync retries 5xx statuses and transport errors with growing random
 * delays, reauthenticates once on a 401, resends once without gzip on a 400, and records poll
 * overrides in the settings. AuthenticateAsync posts through RetryPostAsync and stores the
 * returned tokens both in the settings and in the client's default Authorization header, which
 * every later request shares. DownloadAsync sends without retries, and MakePostRequest only builds
 * a message.
 */
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Extensions;
using Welrotec.PatchPublisher.Core.Model.Enum;
using Welrotec.PatchPublisher.Core.Responses;
using Welrotec.PatchPublisher.Core.Settings;
using static Welrotec.PatchPublisher.Logging.Logging;
using Welrotec.PatchPublisher.SvmService.Constants;
using Welrotec.PatchPublisher.SvmService.Extensions;
using Newtonsoft.Json;
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Linq;
using System.Net.Security;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Welrotec.PatchPublisher.SvmService
{
    internal sealed class HttpClientWrapper
    {
        /// <summary>
        /// Shared by every instance and used only to pick the jittered retry delay.
        /// </summary>
        private static readonly Random _random = new Random();
        /// <summary>
        /// Created once in InitializeClient; AuthenticateAsync later changes its default
        /// Authorization header, which then applies to every request sent through this instance.
        /// </summary>
        private HttpClient client;
        private readonly IPatchPublisherSettings settings;

        /// <summary>
        /// This field is public and holds the token passed to the constructor.
        /// </summary>
        public CancellationToken cancellationToken;

        /// <summary>
        /// Together with MaxBackoffMS, this sets the range for the first retry delay, and each
        /// later delay doubles both bounds.
        /// </summary>
        public int MinBackoffMS { get; set; } = 350;
        public int MaxBackoffMS { get; set; } = 650;
        /// <summary>
        /// Counts total attempts, not extra ones: with the default of 2, a failing request is sent
        /// twice, with one wait between the attempts.
        /// </summary>
        public int MaxRetryCount { get; set; } = 2;
        /// <summary>
        /// Given in seconds and read only while InitializeClient runs inside the constructor, so
        /// setting it after construction does not change the client's timeout.
        /// </summary>
        public double TimeOut { get; set; } = 900;

        public HttpClientWrapper(IPatchPublisherSettings settings, CancellationToken cancellationToken)
        {
            this.settings = settings;
            this.cancellationToken = cancellationToken;
            InitializeClient();
        }

        private void InitializeClient()
        {
            var handler = GetHttpMessageHandler();

            client = handler != null ? new HttpClient(handler) : new HttpClient();

            client.BaseAddress = settings.SvmServer;
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            // Asks for gzip first at quality 1, with any other encoding acceptable at quality 0.5.
            client.DefaultRequestHeaders.AcceptEncoding.Add(new StringWithQualityHeaderValue("gzip", 1));
            client.DefaultRequestHeaders.AcceptEncoding.Add(new StringWithQualityHeaderValue("*", 0.5));
            client.DefaultRequestHeaders.Add("User-Agent", SvmServiceConstants.UserAgent);
            client.Timeout = TimeSpan.FromSeconds(TimeOut);
        }

        /// <summary>
        /// Sends a GET with retries. A non-empty dn is added as a request header named dn, which
        /// needs a hand-built message because GetAsync takes no per-request headers.
        /// </summary>
        public async Task<HttpResponseMessage> RetryGetAsync(string url, string dn)
        {
            Logger.Info("HttpRequest - Url: " + url + ", Method: Get");

            try
            {
                // A new request message is built for every send.
                if (!string.IsNullOrEmpty(dn))
                {
                    return await RetrySendAsync(url, u =>
                    {
                        var requestMessage = new HttpRequestMessage(HttpMethod.Get, u);
                        requestMessage.Headers.Add("dn", dn);
                        return client.SendAsync(requestMessage, cancellationToken);
                    });
                }

                return await RetrySendAsync(url, u => client.GetAsync(u, cancellationToken));
            }
            catch (HttpRequestException ex)
            {
                // Only HttpRequestException is wrapped, with the original kept as the inner
                // exception; cancellation and other exceptions pass through unchanged.
                throw new Exception("Error during GET", ex);
            }
        }

        /// <summary>
        /// True whenever SvmToken is non-empty, even if it holds only whitespace; this gates the
        /// 401 reauthentication in RetrySendAsync.
        /// </summary>
        public bool IsAuthenticated => !string.IsNullOrEmpty(settings.SvmToken);

        /// <summary>
        /// Passing GZip lets RetrySendAsync fall back to uncompressed content when the server
        /// answers 400.
        /// </summary>
        public async Task<HttpResponseMessage> RetryPostAsync<T>(string url, T data, DataCompression compress = DataCompression.None)
        {
            string serializedData;

            try
            {
                var content = new JsonContent(data, compress);
                // This first content object only produces the logged text and is never sent.
                serializedData = content.ToString();

                Logger.Info($"HttpRequest - Url: {url}, Method: Post, Data: {serializedData}");

                // A new content object is built for every send.
                return await RetrySendAsync(url, u => client.PostAsync(u, new JsonContent(data, compress), cancellationToken), compress);
            }
            catch (HttpRequestException ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Runs up to MaxRetryCount attempts and returns the last response. A non-5xx status ends
        /// the loop at once, while a 5xx status or an HttpRequestException leads to a delay and
        /// another attempt.
        /// </summary>
        private async Task<HttpResponseMessage> RetrySendAsync(string url,
            Func<string, Task<HttpResponseMessage>> sendAsync, DataCompression? compress = null)
        {
            var retryFactor = 1;
            HttpResponseMessage response = null;

            for (var tries = 1; tries <= MaxRetryCount; tries++)
            {
                HttpRequestException requestException = null;

                try
                {
                    response = await sendAsync(url);

                    // The AuthApi check prevents recursion: AuthenticateAsync posts to that URL
                    // through this method, so a 401 from it is returned instead of starting
                    // another login. After a successful login, the request is resent once.
                    if (response.StatusCode == HttpStatusCode.Unauthorized &&
                        IsAuthenticated && url != UriConstants.AuthApi)
                    {
                        Logger.Debug("ApiAuthenticationExpired");
                        await AuthenticateAsync();
                        response = await sendAsync(url);
                    }

                    // Only posts that asked for GZip reach this branch, since GETs pass no
                    // compression. The flag is static on JsonContent, so it stays set for later
                    // posts, and this branch is skipped while it does.
                    if (response.StatusCode == HttpStatusCode.BadRequest && compress == DataCompression.GZip &&
                        !JsonContent.DisableCompression)
                    {
                        Logger.Info("Disabling GZip compression");
                        JsonContent.DisableCompression = true;
                        response = await sendAsync(url);
                    }

                    // A 410 status saves an override built from the service version and the
                    // maximum poll period. Because 410 is below 500, the loop then also ends in
                    // the branch below.
                    if (response.StatusCode == HttpStatusCode.Gone)
                    {
                        settings.OverrideSvmPoll(SvmServiceConstants.Version, SvmServiceConstants.SvmMaxPeriod);
                        await settings.Save();
                    }

                    var statusCode = (int)response.StatusCode;
                    // Any status outside 500–599 is final: a 404 stops here with no retry, while a
                    // 503 goes on to the delay.
                    if (statusCode < 500 || statusCode >= 600)
                    {
                        // On success the daemon-disabled override is applied first. Every final
                        // status, successful or not, then applies the retry-tag override, and both
                        // are saved together.
                        if (response.IsSuccessStatusCode)
                        {
                            settings.OverrideSvmPoll(SvmServiceConstants.DaemonDisabledTag);
                        }

                        settings.OverrideSvmPoll(SvmServiceConstants.RetryTag);
                        await settings.Save();

                        break; // just exit the loop at this point
                    }
                }
                catch (HttpRequestException ex)
                {
                    requestException = ex;
                }
                catch (Exception ex)
                {
                    // Any exception other than HttpRequestException, including a cancellation or a
                    // failed reauthentication, is logged here and the last response is returned.
                    // When no response exists yet, the exception is thrown again.
                    Logger.LogException(ex);
                    if (response == null)
                        throw;
                    return response;
                }

                // retry delays
                if (tries < MaxRetryCount)
                {
                    // The lower bound is inclusive and the upper exclusive, so the first wait is
                    // 350 to 649 ms with the defaults. With MaxRetryCount 3, the doubled factor
                    // would make the second wait 700 to 1299 ms.
                    var delayMS = _random.Next(MinBackoffMS * retryFactor, MaxBackoffMS * retryFactor);
                    retryFactor *= 2;

                    var msg = string.Format("Server returned status {0} for request {1}. Will retry in {2} ms.",
                        response != null ? response.StatusCode.ToString() : requestException.Message,
                        url, delayMS);

                    Logger.Error(msg);

                    // This delay sits outside the try block, so a cancellation during the wait
                    // throws straight out of the method.
                    await Task.Delay(delayMS, cancellationToken);
                }
                else
                {
                    var msg = "Exception during request " +
                              (response != null ? response.StatusCode.ToString() : requestException.Message) +
                              " (no more retries): " + requestException?.Message;

                    Logger.Info(msg);

                    // On the last attempt a 5xx poll-delay override is applied, without a save
                    // here. If a response exists, the loop ends and that response is returned.
                    settings.OverrideSvmPoll(SvmServiceConstants.RetryTag, SvmServiceConstants.Svm5xxPollDelay);

                    // With no response at all, the transport error from the final attempt is
                    // thrown to the caller.
                    if (response == null)
                        throw requestException;
                }

                requestException = null;
            }

            // Reached through the break or after the final attempt; response is non-null in both
            // cases.
            Logger.Info($"Response {response.StatusCode}: {response.ReasonPhrase}");

            return response;
        }

        /// <summary>
        /// Logs in with the stored or the given tokens and switches the client to the temporary
        /// token returned by the server. Throws AuthenticationException when no token is available,
        /// when the server rejects the request, or when the reply lacks either token.
        /// </summary>
        public async Task<AuthResponse> AuthenticateAsync(string overrideAccountToken = null, string overrideRefreshToken = null)
        {
            cancellationToken.ThrowIfCancellationRequested();

            var accountToken = overrideAccountToken ?? settings.SvmToken;
            var refreshToken = overrideRefreshToken ?? settings.RefreshToken;

            // At least one token must be present. Whitespace is treated as missing here and below.
            if (string.IsNullOrWhiteSpace(accountToken) && string.IsNullOrWhiteSpace(refreshToken))
            {
                Logger.Info("No RefreshToken or AccountAuthToken");
                throw new AuthenticationException("No RefreshToken or AccountAuthToken");
            }

            // The refresh token wins when both tokens exist. For example, refresh "   " with an
            // account token set sends the account token.
            client.DefaultRequestHeaders.Authorization =
                new AuthenticationHeaderValue("Token", string.IsNullOrWhiteSpace(refreshToken) ? accountToken : refreshToken);

            // Sent without compression, so transport errors and 5xx statuses are retried as for
            // any post; a 401 is not reauthenticated because the URL is AuthApi.
            using var response = await RetryPostAsync(UriConstants.AuthApi,
                new AuthRequest(settings.MachineGuid, settings.DaemonName));

            if (!response.IsSuccessStatusCode)
            {
                Logger.Info($"{(int)response.StatusCode}{response.ReasonPhrase}");
                // Only a 401 applies the daemon-disabled override with its delay bounds; other
                // failures just throw.
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                    settings.OverrideSvmPoll(SvmServiceConstants.DaemonDisabledTag, SvmServiceConstants.SvmDisabledPollDelay,
                        SvmServiceConstants.SvmDisabledPollDelayMax);
                throw new AuthenticationException(response.ReasonPhrase);
            }

            var authResponse = await response.ReadObjectAsync<AuthResponse>();

            // Both tokens are required; DaemonId is not checked and may be null, which the log
            // line below shows as "unspecified".
            if (string.IsNullOrWhiteSpace(authResponse.RefreshToken) ||
                string.IsNullOrWhiteSpace(authResponse.TempToken))
            {
                Logger.Info($"Missing Tokens {(int)response.StatusCode}");
                throw new AuthenticationException("Missing Tokens");
            }

            // The tokens are saved to settings before the header is switched to the temporary
            // token for all later requests.
            settings.RefreshToken = authResponse.RefreshToken;
            settings.TempToken = authResponse.TempToken;
            settings.DaemonId = authResponse.DaemonId;

            await settings.Save();
            Logger.Info($"{settings.DaemonId ?? "unspecified"}");
            client.DefaultRequestHeaders.Authorization =
                new AuthenticationHeaderValue("Token", authResponse.TempToken);

            return authResponse;
        }

        /// <summary>
        /// Holds one certificate loaded from the configured file and compares server certificates
        /// against it during TLS validation.
        /// </summary>
        private class AcceptThisCertificate
        {
            private readonly X509Certificate certificate;

            public AcceptThisCertificate(X509Certificate certificate)
            {
                this.certificate = certificate;
            }

            public bool VerifyServerCertificate(object sender, X509Certificate x509Certificate,
                X509Chain chain, SslPolicyErrors sslErrors)
            {
                // A certificate that passes normal validation is also accepted, so the file adds
                // one accepted certificate rather than replacing normal validation.
                if (sslErrors == SslPolicyErrors.None)
                    return true;

                // Otherwise the server certificate is accepted only if its raw bytes equal those
                // of the loaded certificate, whatever the chain or name errors.
                return x509Certificate.GetRawCertData().SequenceEqual(certificate.GetRawCertData());
            }
        }

        private HttpClientHandler GetHttpMessageHandler()
        {
            // Cookies are turned off, so no cookie state carries over between requests.
            var handler = new WebRequestHandler { UseCookies = false };

            handler.Proxy = PublisherProxy.GetWebProxy(settings);

            var serverCertificateFile = settings.ServerCertificateFile;

            if (!string.IsNullOrWhiteSpace(serverCertificateFile))
            {
                // The file is read once, when the wrapper is built, so a later change to the file
                // does not affect this instance.
                var acceptCertificate = new AcceptThisCertificate(new X509Certificate(serverCertificateFile));
                handler.ServerCertificateValidationCallback = acceptCertificate.VerifyServerCertificate;
            }

            return handler;
        }

        /// <summary>
        /// Starts a GET without retries and returns as soon as the headers arrive, so the body is
        /// still streaming and the caller must read and dispose the response.
        /// </summary>
        public async Task<HttpResponseMessage> DownloadAsync(Uri uri)
        {
            Logger.Info("HttpRequest - Url: " + uri.AbsoluteUri + ", Method: Get");

            try
            {
                return await client.GetAsync(uri, HttpCompletionOption.ResponseHeadersRead, cancellationToken);
            }
            catch (HttpRequestException ex)
            {
                throw new Exception("Error during GET", ex);
            }
        }

        /// <summary>
        /// Builds, but does not send, a form-encoded POST message.
        /// </summary>
        public HttpRequestMessage MakePostRequest(string api, string data)
        {
            var message = new HttpRequestMessage(HttpMethod.Post, api);
            message.Content = new StringContent(data, Encoding.UTF8, "application/x-www-form-urlencoded");
            // StringContent adds a charset parameter to Content-Type; removing and re-adding the
            // header leaves the bare form-encoded value.
            message.Content.Headers.Remove("Content-Type");
            message.Content.Headers.Add("Content-Type", "application/x-www-form-urlencoded");

            return message;
        }
    }
}
