/*
 * Provides the daemon's single structured log channel. Each public method stands for one kind of
 * log event, with a fixed numeric ID, a severity level and a message template, and passes its
 * arguments to the shared WriteEvent. Callers reach it through the static Log instance. Methods
 * marked NonEvent take richer inputs such as exceptions, HTTP responses or HTTP methods, reduce
 * them to strings and numbers, and then call a private event method of the same name. Exceptions
 * go through LogException, which unwraps wrapper types, logs the message once through the chosen
 * event and can then emit one stack-trace event for each level of the inner-exception chain.
 * WriteEvent sends each event either to the base EventSource or, while InertEventSource.Active is
 * set, to ConfiguredEventListener.Dispatch.
 */
using Welrotec.PatchPublisher.Daemon.Serialization;
using Microsoft.UpdateServices.Administration;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Tracing;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text.RegularExpressions;
using Welrotec.PatchPublisher.Logging.Events;

namespace Welrotec.PatchPublisher.Daemon
{
    /// <summary>
    /// The name given here identifies the source to listeners and trace sessions that enable these
    /// events. The Name property returns it, and WriteEvent passes that Name to
    /// ConfiguredEventListener.Dispatch.
    /// </summary>
    [EventSource(Name = "Welrotec-SVM-Patch-Daemon")]
    public sealed class DaemonLogger : EventSource, Welrotec.PatchPublisher.Logging.ILog
    {
        /// <summary>
        /// Shared instance used by callers. ResetLogFile replaces it, so code that copied this
        /// reference into its own field keeps the instance it copied.
        /// </summary>
        public static DaemonLogger Log = new DaemonLogger();

        /// <summary>
        /// The constructor is private, so every instance is made inside this class. Passing true
        /// asks the base EventSource to throw exceptions when an event cannot be written.
        /// </summary>
        private DaemonLogger() : base(true) { }

        /// <summary>
        /// Maps each event ID to its Event attribute. It is built on the first dispatch while
        /// InertEventSource.Active is set and kept afterwards. Because it is static, every instance
        /// shares it, including instances created by ResetLogFile.
        /// </summary>
        private static Dictionary<int, EventAttribute> eventAttributes;

        /// <summary>
        /// Every event method below writes through here.
        /// </summary>
        [NonEvent]
        private new void WriteEvent(int eventId, params object[] args)
        {
            // This method is declared in the derived class, and its params form fits every call.
            // C# overload resolution therefore picks it over the typed base WriteEvent overloads,
            // so this branch applies to every event. When inert mode is off, the ID and boxed
            // arguments go straight to the standard EventSource path.
            if (!InertEventSource.Active)
            {
                base.WriteEvent(eventId, args);
                return;
            }

            // Lazy fill: the attribute scan of this type runs once, on the first event written
            // while inert mode is on.
            if (eventAttributes == null)
                eventAttributes = InertEventSource.Attributes(typeof(DaemonLogger));

            // TryGetValue leaves attribute null when the ID has no entry. In that case the event
            // is still dispatched, with Informational level and a null template.
            eventAttributes.TryGetValue(eventId, out var attribute);
            ConfiguredEventListener.Dispatch(Name, eventId, attribute?.Level ?? EventLevel.Informational, attribute?.Message, args);
        }

        /// <summary>
        /// Replaces the shared Log with a new instance. References already taken to the old
        /// instance are not changed, and the static attribute map is kept.
        /// </summary>
        public void ResetLogFile()
        {
            Log = new DaemonLogger();
        }

        #region Base Logging

        /// <summary>
        /// Info and Debug are both Verbose. Only the ID and the prefix in the template tell them
        /// apart, so a level filter lets both through or neither.
        /// </summary>
        [Event(151, Level = EventLevel.Verbose, Message = "INFO: {0}") ]
        public void Info(string message)
        {
            WriteEvent(151, message);
        }

        /// <summary>
        /// Events 208 and 217 use the same template text. Only the ID shows which of the three
        /// methods produced a status line.
        /// </summary>
        [Event(152, Level = EventLevel.Verbose, Message = "Response {0}: {1}")]
        public void Response(int statusCode, string response)
        {
            WriteEvent(152, statusCode, response);
        }

        [Event(153, Level = EventLevel.Verbose, Message = "DEBUG: {0}")]
        public void Debug(string message)
        {
            WriteEvent(153, message);
        }

        [Event(154, Level = EventLevel.Error, Message = "ERROR: {0}")]
        public void Error(string message)
        {
            WriteEvent(154, message);
        }

        /// <summary>
        /// Sends the exception through IgnoredException, so it appears as warning event 122
        /// followed by stack-trace events.
        /// </summary>
        [NonEvent]
        public void LogException(Exception ex)
        {
            IgnoredException(ex);
        }

        /// <summary>
        /// Conditional drops calls to Trace, arguments included, from any calling build that does
        /// not define the TRACE symbol. Those arguments are then never evaluated.
        /// </summary>
        [Conditional("TRACE")]
        [Event(12, Level = EventLevel.Verbose, Message = "TRACE: {0}")]
        public void Trace(string message)
        {
            WriteEvent(12, message);
        }
        #endregion

        [Event(101, Message = "Welrotec Patch Publisher Daemon {0}: Initializing")]
        public void ConfigStart(string version)
        {
            WriteEvent(101, version);
        }

        [Event(102, Message = "Welrotec Patch Publisher Daemon {0}: Terminating")]
        public void ConfigEnd(string version)
        {
            WriteEvent(102, version);
        }

        /// <summary>
        /// Events 101 to 109 cover start, stop, configuration problems and service commands. Each
        /// carries only strings, numbers or nothing.
        /// </summary>
        [Event(103, Level = EventLevel.Error, Message = "Configuration Error: {0}")]
        public void ConfigError(string message)
        {
            WriteEvent(103, message);
        }

        /// <summary>
        /// All three values are strings, so one event can report parameters of any type.
        /// </summary>
        [Event(104, Level = EventLevel.Warning, Message = "Configuration parameter {0} value '{1}': out of range. Using {2} instead.")]
        public void ConfigOutOfRange(string name, string requestedValue, string actualValue)
        {
            WriteEvent(104, name, requestedValue, actualValue);
        }

        [Event(105, Message = "Logging enabled by service command.")]
        public void ServiceLoggingEnabled()
        {
            WriteEvent(105);
        }

        [Event(106, Message = "Logging disabled by service command.")]
        public void ServiceLoggingDisabled()
        {
            WriteEvent(106);
        }

        [Event(107, Level = EventLevel.Error, Message = "Couldn't load {0} value '{1}' as {2}")]
        public void ConfigLoadError(string propName, string propValue, string propType)
        {
            WriteEvent(107, propName, propValue, propType);
        }

        /// <summary>
        /// Same report as event 107, with the default that was used instead passed as a fourth
        /// argument.
        /// </summary>
        [Event(108, Level = EventLevel.Error, Message = "Couldn't load {0} value '{1}' as {2}; using default '{3}' instead.")]
        public void ConfigLoadWarning(string propName, string propValue, string propType, string propDefault)
        {
            WriteEvent(108, propName, propValue, propType, propDefault);
        }

        [Event(109, Message = "Upgraded from version {0} to {1}. Returning to poll period {2}.")]
        public void UpgradedVersion(string oldVersion, string newVersion, string pollPeriod)
        {
            WriteEvent(109, oldVersion, newVersion, pollPeriod);
        }

        [Event(113, Level = EventLevel.Verbose, Message = "Loaded file cache with {0} files ({1} missing)")]
        public void LoadedFileCache(int count, int missing)
        {
            WriteEvent(113, count, missing);
        }

        /// <summary>
        /// Reports at Critical level as event 114. Unless logStackTrace is false, it then emits one
        /// stack-trace event for each exception in the inner chain.
        /// </summary>
        [NonEvent]
        public void UnhandledException(Exception ex, bool logStackTrace = true)
        {
            // The lambda picks the private string overload. LogException decides how many times it
            // runs and with which message.
            LogException(ex, (message) => UnhandledException(message), logStackTrace);
        }

        [Event(114, Level = EventLevel.Critical, Message = "Unhandled exception: {0}")]
        private void UnhandledException(string message)
        {
            WriteEvent(114, message);
        }

        /// <summary>
        /// Emitted once for each exception in the chain. nestingLevel starts at 0 for the outermost
        /// exception and counts up, so a listener can rebuild the chain in order.
        /// </summary>
        [Event(115, Level = EventLevel.Verbose, Message = "--- Stack Trace Begins ({0}) ---\n"
                                                        + "{1}: {2}\n"
                                                        + "{3}\n"
                                                        + "--- Stack Trace Ends ---")]

        private void StackTrace(int nestingLevel, string exceptionType, string message, string stackTrace)
        {
            WriteEvent(115, nestingLevel, exceptionType, message, stackTrace);
        }

        [Event(116, Message = "Poll interval set to {0} seconds")]
        internal void PollIntervalUpdated(int newInterval)
        {
            WriteEvent(116, newInterval);
        }

        [Event(117, Message = "Immediate poll requested")]
        public void ServicePollTasksNow()
        {
            WriteEvent(117);
        }

        [Event(118, Message = "Configuration reload requested")]
        public void ServiceReloadConfig()
        {
            WriteEvent(118);
        }

        /// <summary>
        /// The version fills both the opening and the closing marker, so the two lines of one dump
        /// can be matched.
        /// </summary>
        [Event(119, Level = EventLevel.Verbose, Message = "--- Configuration Begins - {0} ---\n"
                                                         + "{1}\n"
                                                         + "--- Configuration Ends - {0} ---")]
        public void DumpConfiguration(string version, string config)
        {
            WriteEvent(119, version, config);
        }

        [Event(120, Message = "File cache clear requested")]
        public void ServiceClearCache()
        {
            WriteEvent(120);
        }

        [Event(121, Message = "Response queue flush requested")]
        public void ServiceFlushTasks()
        {
            WriteEvent(121);
        }

        /// <summary>
        /// Same flow as UnhandledException, but it reports as warning event 122 instead of critical
        /// event 114.
        /// </summary>
        [NonEvent]
        public void IgnoredException(Exception ex, bool logStackTrace = true)
        {
            LogException(ex, (message) => IgnoredException(message), logStackTrace);
        }

        [Event(122, Level = EventLevel.Warning, Message = "Ignored exception: {0}")]
        private void IgnoredException(string message)
        {
            WriteEvent(122, message);
        }

        [Event(201, Message = "Authenticated with API. Daemon ID {0}")]
        public void ApiAuthenticated(string daemonId)
        {
            WriteEvent(201, daemonId);
        }

        /// <summary>
        /// The status code and reason phrase are passed as separate simple values because
        /// EventSource payloads accept only simple types.
        /// </summary>
        [Event(202, Level = EventLevel.Critical, Message = "Failure authenticating with server.\n"
                                                         + "HTTP Status: {0}\n"
                                                         + "Message: {1}")]
        public void ApiAuthenticationFailed(int statusCode, string reasonPhrase)
        {
            WriteEvent(202, statusCode, reasonPhrase);
        }

        /// <summary>
        /// Only one of the two inputs is used. A non-null exception takes precedence and goes out
        /// as event 210 with stack traces. Otherwise response must be non-null, because its status
        /// code is read for event 203. For example, status 503 on /tasks with backoffMs 2000 logs
        /// "Server returned status 503 for request /tasks. Will retry in 2000 ms."
        /// </summary>
        [NonEvent]
        public void ApiFailedRetry(HttpResponseMessage response, Exception ex, string absolutePath, int backoffMs)
        {
            if (ex != null)
            {
                LogException(ex, message => ApiExceptionRetry(backoffMs, absolutePath, message));
            }
            else
            {
                ApiFailedRetry((int) response.StatusCode, absolutePath, backoffMs);
            }
        }

        [Event(203, Level = EventLevel.Warning, Message = "Server returned status {0} for request {1}. Will retry in {2} ms.")]
        private void ApiFailedRetry(int status, string absolutePath, int backoffMs)
        {
            WriteEvent(203, status, absolutePath, backoffMs);
        }

        /// <summary>
        /// Same choice as ApiFailedRetry, for the final attempt: an exception becomes event 211,
        /// otherwise the status code becomes event 204. Both are Critical.
        /// </summary>
        [NonEvent]
        public void ApiFailedLastRetry(HttpResponseMessage response, Exception ex, string absolutePath)
        {
            if (ex != null)
            {
                LogException(ex, message => ApiExceptionLastRetry(message, absolutePath));
            }
            else
            {
                ApiFailedLastRetry((int) response.StatusCode, absolutePath);
            }
        }

        [Event(204, Level = EventLevel.Critical, Message = "Server returned status {0} for request {1}. No more retries.")]
        private void ApiFailedLastRetry(int status, string absolutePath)
        {
            WriteEvent(204, status, absolutePath);
        }

        /// <summary>
        /// Any exception, including an AggregateException of several failures, is reported as one
        /// or more error events 205.
        /// </summary>
        [NonEvent]
        public void ApiFailedDuringTasks(Exception ex)
        {
            LogException(ex, message => ApiFailedDuringTasks(message));
        }

        [Event(205, Level = EventLevel.Error, Message = "SVM API failed while processing tasks: {0}")]
        private void ApiFailedDuringTasks(string message)
        {
            WriteEvent(205, message);
        }

        [Event(206, Level = EventLevel.Verbose, Message = "SVM API returned status 401; attempting to reauthenticate.")]
        public void ApiAuthenticationExpired()
        {
            WriteEvent(206);
        }

        /// <summary>
        /// HttpMethod is reduced to its text form, such as GET, because the event payload takes
        /// strings.
        /// </summary>
        [NonEvent]
        public void HttpRequest(string url, HttpMethod method)
        {
            HttpRequest(method.ToString(), url);
        }

        /// <summary>
        /// Emits two events in order: the request line as event 207, then the data serialized to
        /// JSON with Json.NET as event 212, tagged with the method name.
        /// </summary>
        [NonEvent]
        public void HttpRequestData<T>(string url, HttpMethod method, T data)
        {
            HttpRequest(method.ToString(), url);
            HttpContent(JsonConvert.SerializeObject(data), method);
        }

        [Event(207, Level = EventLevel.Verbose, Message = "Request [{0}]: {1}")]
        private void HttpRequest(string method, string url)
        {
            WriteEvent(207, method, url);
        }

        /// <summary>
        /// Passes the numeric status code and the reason phrase from the response on to event 208.
        /// </summary>
        [NonEvent]
        public void HttpResponse(HttpResponseMessage response)
        {
            HttpResponse((int)response.StatusCode, response.ReasonPhrase);
        }

        [Event(208, Level = EventLevel.Verbose, Message = "Response {0}: {1}")]
        private void HttpResponse(int statusCode, string reason)
        {
            WriteEvent(208, statusCode, reason);
        }

        [NonEvent]
        public void HttpException(Exception ex, bool stackTrace = true)
        {
            LogException(ex, (message) => HttpException(message), stackTrace);
        }

        [Event(209, Level = EventLevel.Error, Message = "Exception during http request: {0}")]
        private void HttpException(string message)
        {
            WriteEvent(209, message);
        }

        /// <summary>
        /// The template prints the path ({1}) before the backoff ({0}), so the parameter order
        /// differs from the message order. Both must change together or the text is scrambled.
        /// </summary>
        [Event(210, Level = EventLevel.Warning, Message = "Exception during request {1} (retry in {0} ms): {2}")]
        private void ApiExceptionRetry(int backoffMs, string absolutePath, string exception)
        {
            WriteEvent(210, backoffMs, absolutePath, exception);
        }

        [Event(211, Level = EventLevel.Critical, Message = "Exception during request {0} (no more retries): {1}")]
        private void ApiExceptionLastRetry(string absolutePath, string exception)
        {
            WriteEvent(211, absolutePath, exception);
        }

        /// <summary>
        /// A null method marks the data as a response body and tags it "response". Otherwise the
        /// tag is the request method, as HttpRequestData passes it.
        /// </summary>
        [NonEvent]
        public void HttpContent(string data, HttpMethod method = null)
        {
            HttpContent(method == null? "response" : method.ToString(), data);
        }

        [Event(212, Level = EventLevel.Verbose, Message = "[{0} data]: {1}")]
        private void HttpContent(string tag, string data)
        {
            WriteEvent(212, tag, data);
        }

        [Event(213, Level = EventLevel.Error, Message = "This daemon is obsolete. Install at least version {0} to resume operations.")]
        public void DaemonObsolete(string needVersion)
        {
            WriteEvent(213, needVersion);
        }

        /// <summary>
        /// The template shows the package as id,revision. For example, abc and 3 on server S give
        /// "Package abc,3 not found on server S."
        /// </summary>
        [Event(214, Level = EventLevel.Warning, Message = "Package {1},{2} not found on server {0}.")]
        internal void PackageNotFound(string serverName, string packageId, int packageRevision)
        {
            WriteEvent(214, serverName, packageId, packageRevision);
        }

        [Event(215, Message = "Deleted old package : {0} ({1})")]
        public void DeletedOldPackage(string packageTitle, string packageId)
        {
            WriteEvent(215, packageTitle, packageId);
        }

        [Event(216, Message = "Distinguished Name is {0}")]
        public void DistinguishedName(string distinguishedName)
        {
			WriteEvent(216, distinguishedName);
		}

        /// <summary>
        /// Counterpart of HttpResponse for HttpWebResponse. It reads StatusDescription instead of
        /// ReasonPhrase and logs as its own event 217.
        /// </summary>
        [NonEvent]
        public void HttpWebResponse(System.Net.HttpWebResponse response)
        {
            HttpWebResponse((int)response.StatusCode, response.StatusDescription);
        }

        [Event(217, Level = EventLevel.Verbose, Message = "Response {0}: {1}")]
        private void HttpWebResponse(int statusCode, string reason)
        {
            WriteEvent(217, statusCode, reason);
        }

        [Event(301, Level = EventLevel.Verbose, Message = "Fetched {0} tasks.")]
        public void TaskFetched(int count)
        {
            WriteEvent(301, count);
        }

        /// <summary>
        /// As in events 303 and 304, the template puts the second argument first, so the task ID
        /// shows at the end in parentheses.
        /// </summary>
        [Event(302, Level = EventLevel.Warning, Message = "Response type {1} unknown. (id: {0})")]
        public void TaskUnknown(string taskId, string taskType)
        {
            WriteEvent(302, taskId, taskType);
        }

        /// <summary>
        /// TaskType is an enum, and EventSource payloads accept enums directly. The same holds for
        /// DaemonTaskStatus below.
        /// </summary>
        [Event(303, Level = EventLevel.Verbose, Message = "Running task of type {1}. (id: {0})")]
        public void TaskExecuting(string taskId, TaskType taskType)
        {
            WriteEvent(303, taskId, taskType);
        }

        [Event(304, Level = EventLevel.Verbose, Message = "Completed task with status {1}. (id: {0})")]
        public void TaskComplete(string taskId, DaemonTaskStatus status)
        {
            WriteEvent(304, taskId, status);
        }

        /// <summary>
        /// Failed (event 305, Warning) and faulted (event 306, Critical) take the same inputs and
        /// differ only in ID and level.
        /// </summary>
        [NonEvent]
        public void TaskFailed(string taskId, Exception ex)
        {
            LogException(ex, (message) => TaskFailed(taskId, message));
        }

        [Event(305, Level = EventLevel.Warning, Message = "Response execution failed (id: {0}): {1}")]
        private void TaskFailed(string taskId, string message)
        {
            WriteEvent(305, taskId, message);
        }

        [NonEvent]
        public void TaskFaulted(string taskId, Exception ex)
        {
            LogException(ex, (message) => TaskFaulted(taskId, message));
        }

        [Event(306, Level = EventLevel.Critical, Message = "Response execution faulted (id: {0}): {1}")]
        private void TaskFaulted(string taskId, string message)
        {
            WriteEvent(306, taskId, message);
        }

        /// <summary>
        /// The string overload of TaskGarbled is public, unlike the private overloads behind the
        /// other exception wrappers. Callers can therefore log a plain message as event 307 without
        /// an exception.
        /// </summary>
        [NonEvent]
        public void TaskGarbled(string taskId, Exception ex)
        {
            LogException(ex, (message) => TaskGarbled(taskId, message));
        }

        [Event(307, Level = EventLevel.Error, Message = "Response invalid (id: {0}): {1}")]
        public void TaskGarbled(string taskId, string message)
        {
            WriteEvent(307, taskId, message);
        }

        [Event(308, Level = EventLevel.Verbose, Message = "Building SPS package '{0}'.")]
        public void SpsBuilding(string path)
        {
            WriteEvent(308, path);
        }

        /// <summary>
        /// filesize is a long, so sizes above int's 2,147,483,647 bytes log without overflow.
        /// </summary>
        [Event(401, Level = EventLevel.Verbose, Message = "Downloading {0} (size {1}) from {2}")]
        public void FileDownloadBegins(string filename, long filesize, string url)
        {
            WriteEvent(401, filename, filesize, url);
        }

        [Event(402, Level = EventLevel.Error, Message = "Error {0} downloading from {1}")]
        public void FileDownloadError(int statusCode, string url)
        {
            WriteEvent(402, statusCode, url);
        }

        [Event(403, Level = EventLevel.Verbose, Message = "Finished Downloading {0} from {1}")]
        public void FileDownloadComplete(string filename, string url)
        {
            WriteEvent(403, filename, url);
        }

        [Event(404, Level = EventLevel.Error, Message = "Download {0} too large ({1} bytes)")]
        public void FileDownloadTooLarge(string url, long filesize)
        {
            WriteEvent(404, url, filesize);
        }

        /// <summary>
        /// The file and hash are passed as strings. Events 420 and 421 are the same reports without
        /// the signature field.
        /// </summary>
        [Event(405, Message = "Cached download {0} at {1}; file is {2}; hash {3}")]
        public void FileDownloadCached(string originalName, string localPath, string signed, string sha1Hash)
        {
            WriteEvent(405, originalName, localPath, signed, sha1Hash);
        }

        [Event(406, Message = "Cached new {0} at {1}; file is {2}; hash {3}")]
        public void FileCreateCached(string originalName, string localPath, string signed, string sha1Hash)
        {
            WriteEvent(406, originalName, localPath, signed, sha1Hash);
        }

        [Event(407, Message = "Retrying download in {0} seconds: {1}")]
        public void FileDownloadRetry(int totalSeconds, string uri)
        {
            WriteEvent(407, totalSeconds, uri);
        }

        [Event(408, Message = "File '{0}' signature is not trusted: {1}")]
        public void FileSignatureUntrusted(string localPath, string reason)
        {
            WriteEvent(408, localPath, reason);
        }

        [Event(409, Level = EventLevel.Error, Message = "Cannot download '{0}'; source url not provided.")]
        public void FileSourceNotSpecified(string identifier)
        {
            WriteEvent(409, identifier);
        }

        [Event(410, Level = EventLevel.Error, Message = "Local path '{0}' disallowed; it is not under '{1}'.")]
        public void FileSourceNotAllowed(string localPath, string finalCabDir)
        {
            WriteEvent(410, localPath, finalCabDir);
        }

        [Event(411, Level = EventLevel.Error, Message = "Local path '{0}' disallowed; it is not signed and trusted.")]
        public void FileSourceNotSigned(string localPath)
        {
            WriteEvent(411, localPath);
        }

        [Event(412, Level = EventLevel.Warning, Message = "Ignoring unsigned or untrusted file '{0}' for now; assuming it is still being copied")]
        public void IgnoringUntrustedSignedFile(string name)
        {
            WriteEvent(412, name);
        }

        [Event(413, Level = EventLevel.Warning, Message = "Ignoring unrecognized signed file '{0}'.")]
        public void UnexpectedSignedFile(string name)
        {
            WriteEvent(413, name);
        }

        [Event(414, Level = EventLevel.Verbose, Message = "File '{0}' is missing content file '{1}'.")]
        public void SignedFileContentsAlteredMissing(string archive, string expectedName)
        {
            WriteEvent(414, archive, expectedName);
        }

        [Event(415, Level = EventLevel.Verbose, Message = "File '{0}' has altered content file '{1}'; expected hash {2}.")]
        public void SignedFileContentsAlteredHash(string archive, string fileName, string expectedHash)
        {
            WriteEvent(415, archive, fileName, expectedHash);
        }

        [Event(416, Level = EventLevel.Error, Message = "Ignoring signed file '{0}' due to altered contents.")]
        public void SignedFileContentsAltered(string name)
        {
            WriteEvent(416, name);
        }

        [Event(417, Level = EventLevel.Verbose, Message = "File '{0}' has extra content files.")]
        public void SignedFileContentsExtra(string name)
        {
            WriteEvent(417, name);
        }

        /// <summary>
        /// Defaults to no stack trace, unlike most wrappers here. A verification failure logs only
        /// its message event unless the caller passes true.
        /// </summary>
        [NonEvent]
        public void SignedFileException(string name, Exception ex, bool stackTrace = false)
        {
            LogException(ex, (message) => SignedFileException(name, message), stackTrace);
        }

        [Event(418, Level = EventLevel.Error, Message = "Exception verifying file '{0}': {1}")]
        private void SignedFileException(string name, string message)
        {
            WriteEvent(418, name, message);
        }

        [Event(419, Level = EventLevel.Warning, Message = "No pending file to sign for '{0}'")]
        public void NoPendingFileToSign(string packageId)
        {
            WriteEvent(419, packageId);
        }

        [Event(420, Message = "Cached download {0} at {1}; hash {2}")]
        public void UnsignedFileDownloadCached(string originalName, string localPath, string sha1Hash)
        {
            WriteEvent(420, originalName, localPath, sha1Hash);
        }

        [Event(421, Message = "Cached new {0} at {1}; hash {2}")]
        public void UnsignedFileCreateCached(string originalName, string localPath, string sha1Hash)
        {
            WriteEvent(421, originalName, localPath, sha1Hash);
        }

        /// <summary>
        /// LogAlways passes every level filter, so a listener enabled for this source at any level
        /// receives this event.
        /// </summary>
        [Event(422, Level = EventLevel.LogAlways, Message = "Downloading {0} from source {1} destination {2} (size {3}) of {4}")]
        public void FileDownloadStatus(string filename, string source, string destination, long filesize, string url)
        {
            WriteEvent(422, filename, source, destination, filesize, url);
        }

        /// <summary>
        /// The template orders the values differently from the parameters, with server ({4}) first.
        /// For example, 3, 10, step X, "info" and "srv1" give "srv1 publish progress: Step X
        /// (3/10): info".
        /// </summary>
        [Event(501, Level = EventLevel.Verbose, Message = "{4} publish progress: Step {2} ({0}/{1}): {3}")]
        public void PublisherProgress(long currentProgress, long upperProgressBound, PublishingProcessProgressStep progressStep,
            string progressInfo, string server)
        {
            WriteEvent(501, currentProgress, upperProgressBound, progressStep, progressInfo, server);
        }

        [Event(502, Level = EventLevel.Error, Message = "Failed to publish Agent package to server {0}")]
        public void DeployAgentPublishFailed(string server)
        {
            WriteEvent(502, server);
        }

        [Event(503, Level = EventLevel.Warning, Message = "Failed to approve Agent package on server {0} to the following groups: {1}")]
        public void DeployAgentApproveFailed(string server, string groups)
        {
            WriteEvent(503, server, groups);
        }
        [Event(504, Level = EventLevel.Verbose, Message = "Agent package deployed as if version {0}")]
        internal void DeployAgentUsingDaemonVersion(string version)
        {
            WriteEvent(504, version);
        }
        /// <summary>
        /// Private string overload of event 505. The public Exception overload below calls it with
        /// stack traces turned off.
        /// </summary>
        [Event(505, Level = EventLevel.Error, Message = "Error loading publishing rules file '{0}': {1}")]
        private void ErrorLoadingPublishRulesFile(string rulesFile, string message)
        {
            WriteEvent(505, rulesFile, message);
        }

        [NonEvent]
        public void ErrorLoadingPublishRulesFile(string rulesFile, Exception ex)
        {
            LogException(ex, message => ErrorLoadingPublishRulesFile(rulesFile, message), false);
        }

        [Event(506, Level = EventLevel.Verbose, Message = "Publishing rules file '{0}' not provided.")]
        public void PublishRulesFileUnavailable(string rulesFile)
        {
            WriteEvent(506, rulesFile);
        }

        [Event(507, Level = EventLevel.Verbose, Message = "Loaded extra rules from file '{0}', pattern '{1}', exe '{2}'")]
        public void LoadedPublishRules(string rulesFile, string pattern, string packageName)
        {
            WriteEvent(507, rulesFile, pattern, packageName);
        }

        /// <summary>
        /// Events 508 and 509 are warnings about one path rule. Loading goes on afterwards, as
        /// their templates state.
        /// </summary>
        [Event(508, Level = EventLevel.Warning, Message = "Path data for package '{0}' has both csidl and registry prefixes for path suffix '{1}'. Each prefix will be considered separately.")]
        public void PathWithBothCsidlAndRegsz(string packageName, string pathSuffix)
        {
            WriteEvent(508, packageName, pathSuffix);
        }

        [Event(509, Level = EventLevel.Warning, Message = "Omitting path for package '{0}' using unsupported registry key '{1}': {2}")]
        public void UnsupportedRegszRule(string packageName, string key, string message)
        {
            WriteEvent(509, packageName, key, message);
        }

        /// <summary>
        /// Events 601 to 609 record the Workspace ONE build, upload, create, search, update and
        /// delete steps and their completions.
        /// </summary>
        [Event(601, Message = "Building Workspace ONE application metadata for '{0}'.")]
        public void Ws1AppDetailsBuild(string pkgName)
        {
            WriteEvent(601, pkgName);
        }

        [Event(602, Message = "Uploading package to Workspace ONE. (File: '{0})'")]
        public void Ws1PackageFileUpload(string file)
        {
            WriteEvent(602, file);
        }

        [Event(603, Message = "Creating application in Workspace ONE. (Name: '{0}', Version: '{1}', Bundle Id: '{2}')")]
        public void Ws1ApplicationCreate(string name, string version, string bundleId)
        {
            WriteEvent(603, name, version, bundleId);
        }

        [Event(604, Message = "Deleting application from Workspace ONE. (Id: '{0}')")]
        public void Ws1ApplicationDelete(string id)
        {
            WriteEvent(604, id);
        }

        [Event(605, Message = "Updating application in Workspace ONE. (Id: '{0}', Name: '{1}', Version: '{2}')")]
        public void Ws1ApplicationUpdate(string id, string name, string version)
        {
            WriteEvent(605, id, name, version);
        }

        [Event(606, Message = "Searching for application in Workspace ONE. (Bundle Id: '{0}', Version: '{1}')")]
        public void Ws1ApplicationSearch(string bundleId, string version)
        {
            WriteEvent(606, bundleId, version);
        }

        [Event(607, Message = "Completed publishing package to Workspace ONE. (Application Id: '{0}')")]
        public void Ws1PublishComplete(string id)
        {
            WriteEvent(607, id);
        }

        [Event(608, Message = "Completed updating application in Workspace ONE.")]
        public void Ws1UpdateComplete()
        {
            WriteEvent(608);
        }

        [Event(609, Message ="Completed deleting application from Workspace ONE.")]
        public void Ws1DeleteComplete()
        {
            WriteEvent(609);
        }

        #region Helpers

        /// <summary>
        /// Unwraps containers before logging. Each inner exception of an AggregateException is
        /// logged separately, nested aggregates included, and a TargetInvocationException is
        /// replaced by its InnerException. A null exception, or a wrapper whose inner exception is
        /// null, logs nothing.
        /// </summary>
        [NonEvent]
        private void LogException(Exception ex, Action<string> logMessage, bool logStackTrace = true)
        {
            if (ex is AggregateException aggregate)
            {
                foreach(var innerException in aggregate.InnerExceptions)
                {
                    LogException(innerException, logMessage, logStackTrace);
                }
            }
            else if (ex is TargetInvocationException invocation)
            {
                LogException(invocation.InnerException, logMessage, logStackTrace);
            }
            else if (ex != null)
            {
                // For an exception that is not a wrapper, the message goes out once through the
                // caller's event. Then, if stack traces are wanted, the loop walks InnerException
                // and emits one stack-trace event per level. For example, an IOException wrapping
                // a Win32Exception logs the IOException message, then StackTrace(0, "IOException",
                // …) and StackTrace(1, "Win32Exception", …).
                int nestingLevel = 0;
                logMessage(ex.Message);
                while (logStackTrace && ex != null)
                {
                    // GetType().Name gives the short type name without namespace. Aggregates met
                    // inside this chain are reported as one level, not unwrapped.
                    StackTrace(nestingLevel, ex.GetType().Name, ex.Message, SimplifyStackTrace(ex.StackTrace));
                    ex = ex.InnerException;
                    nestingLevel++;
                }
            }
        }

        /// <summary>
        /// Shortens a stack trace for logging. Null, empty or whitespace input is returned
        /// unchanged.
        /// </summary>
        [NonEvent]
        public static string SimplifyStackTrace(string stackTrace)
        {
            if (string.IsNullOrWhiteSpace(stackTrace))
            {
                return stackTrace;
            }
            // Matches async state-machine frames such as ".<RunAsync>d__12.MoveNext" and keeps
            // only the method name. So "at App.Worker.<RunAsync>d__12.MoveNext()" becomes "at
            // App.Worker.RunAsync()".
            var rx = new Regex(@"\.\<(\w+)\>d__\d+\.MoveNext");
            // Drops task-awaiter frames and the separator lines between async segments. Splitting
            // on '\n' leaves any '\r' at line ends in place, and the join puts the '\n' back.
            var lines = from s in stackTrace.Split('\n')
                      where !s.Contains("System.Runtime.CompilerServices.TaskAwaiter")
            && !s.Contains("--- End of stack trace from previous location where exception was thrown ---") select rx.Replace(s, ".$1");

            return string.Join("\n", lines);
        }
        #endregion
    }
}
