// Stand-in for Microsoft.Graph.Core 2.x, the client core that the served Microsoft.Graph 4.54.0 is
// built on (NuGet serves only Core 3.x here, a different API). It holds what Graph 4.54.0 calls and
// what this code base calls: the client and its HTTP provider, requests and request builders, the
// System.Text.Json serializer with Graph's @odata.type handling, collection pages, errors. Requests
// really go out over HTTP; nothing is answered here.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;

namespace Microsoft.Graph
{
    public delegate Task AuthenticateRequestAsyncDelegate(HttpRequestMessage request);

    public interface IAuthenticationProvider
    {
        Task AuthenticateRequestAsync(HttpRequestMessage request);
    }

    /// <summary>Authenticates each request through the given delegate (e.g. adds a bearer token).</summary>
    public class DelegateAuthenticationProvider : IAuthenticationProvider
    {
        public DelegateAuthenticationProvider(AuthenticateRequestAsyncDelegate authenticateRequestAsyncDelegate)
        {
            AuthenticateRequestAsyncDelegate = authenticateRequestAsyncDelegate;
        }

        public AuthenticateRequestAsyncDelegate AuthenticateRequestAsyncDelegate { get; set; }

        /// <summary>
        /// A null delegate gives a completed task and the request goes out unauthenticated, unlike
        /// Graph.Core, which calls the delegate directly and so throws when it is null.
        /// </summary>
        public Task AuthenticateRequestAsync(HttpRequestMessage request) =>
            AuthenticateRequestAsyncDelegate?.Invoke(request) ?? Task.FromResult(0);
    }

    public interface ISerializer
    {
        T DeserializeObject<T>(Stream stream);
        T DeserializeObject<T>(string inputString);
        string SerializeObject(object serializeableObject);
    }

    /// <summary>System.Text.Json with Graph's conventions: nulls left out, enums as camelCase strings.</summary>
    public class Serializer : ISerializer
    {
        private readonly JsonSerializerOptions options;

        public Serializer() : this(null)
        {
        }

        public Serializer(JsonSerializerOptions options)
        {
            this.options = options ?? new JsonSerializerOptions
            {
                DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
                PropertyNameCaseInsensitive = true,
                Converters = { new JsonStringEnumConverter(JsonNamingPolicy.CamelCase) }
            };
        }

        public T DeserializeObject<T>(Stream stream)
        {
            if (stream == null) return default(T);
            using (var reader = new StreamReader(stream))
                return DeserializeObject<T>(reader.ReadToEnd());
        }

        public T DeserializeObject<T>(string inputString) =>
            string.IsNullOrWhiteSpace(inputString) ? default(T) : JsonSerializer.Deserialize<T>(inputString, options);

        public string SerializeObject(object serializeableObject)
        {
            if (serializeableObject == null) return null;
            if (serializeableObject is string text) return text;
            return JsonSerializer.Serialize(serializeableObject, serializeableObject.GetType(), options);
        }
    }

    public interface IHttpProvider : IDisposable
    {
        ISerializer Serializer { get; }
        TimeSpan OverallTimeout { get; set; }
        Task<HttpResponseMessage> SendAsync(HttpRequestMessage request);
        Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, HttpCompletionOption completionOption, CancellationToken cancellationToken);
    }

    /// <summary>Sends over an HttpClient; an answer that is not a success becomes a ServiceException.</summary>
    public class HttpProvider : IHttpProvider
    {
        private readonly HttpClient httpClient;
        private readonly bool disposeClient;

        /// <summary>
        /// This client is a bare HttpClient with no Graph middleware, unlike Graph.Core's
        /// HttpProvider, which builds its client through GraphClientFactory with retry, redirect
        /// and compression handlers; here a throttled or redirected answer simply becomes a
        /// ServiceException.
        /// </summary>
        public HttpProvider(ISerializer serializer = null) : this(new HttpClient(), true, serializer)
        {
        }

        public HttpProvider(HttpClient httpClient, bool disposeClient, ISerializer serializer)
        {
            this.httpClient = httpClient;
            this.disposeClient = disposeClient;
            Serializer = serializer ?? new Serializer();
        }

        public ISerializer Serializer { get; }

        public TimeSpan OverallTimeout
        {
            get => httpClient.Timeout;
            set => httpClient.Timeout = value;
        }

        public Task<HttpResponseMessage> SendAsync(HttpRequestMessage request) =>
            SendAsync(request, HttpCompletionOption.ResponseContentRead, CancellationToken.None);

        public async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, HttpCompletionOption completionOption, CancellationToken cancellationToken)
        {
            HttpResponseMessage response;
            try
            {
                response = await httpClient.SendAsync(request, completionOption, cancellationToken).ConfigureAwait(false);
            }
            catch (HttpRequestException ex)
            {
                throw new ServiceException(new Error { Code = ErrorConstants.Codes.GeneralException, Message = ex.Message }, ex);
            }
            if (response.IsSuccessStatusCode)
                return response;

            using (response)
            {
                var body = response.Content == null ? null : await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                Error error = null;
                try { error = Serializer.DeserializeObject<ErrorResponse>(body)?.Error; } catch (JsonException) { }
                error = error ?? new Error { Code = ErrorConstants.Codes.GeneralException, Message = $"{(int)response.StatusCode} {response.ReasonPhrase}" };
                throw new ServiceException(error, response.Headers, response.StatusCode, body);
            }
        }

        public void Dispose()
        {
            if (disposeClient) httpClient.Dispose();
        }
    }

    public interface IBaseClient
    {
        IAuthenticationProvider AuthenticationProvider { get; }
        string BaseUrl { get; }
        IHttpProvider HttpProvider { get; }
    }

    public class BaseClient : IBaseClient
    {
        private string baseUrl;

        public BaseClient(string baseUrl, IAuthenticationProvider authenticationProvider, IHttpProvider httpProvider = null)
        {
            BaseUrl = baseUrl;
            AuthenticationProvider = authenticationProvider;
            HttpProvider = httpProvider ?? new HttpProvider(new Serializer());
        }

        public BaseClient(string baseUrl, HttpClient httpClient)
        {
            BaseUrl = baseUrl;
            HttpProvider = new HttpProvider(httpClient, false, new Serializer());
        }

        public IAuthenticationProvider AuthenticationProvider { get; set; }

        public IHttpProvider HttpProvider { get; }

        public string BaseUrl
        {
            get => baseUrl;
            set
            {
                if (string.IsNullOrEmpty(value))
                    throw new ServiceException(new Error { Code = ErrorConstants.Codes.InvalidRequest, Message = "Base URL cannot be null or empty." });
                baseUrl = value.TrimEnd('/');
            }
        }
    }

    public enum HttpMethods
    {
        GET,
        POST,
        PATCH,
        PUT,
        DELETE,
        HEAD,
        CONNECT,
        OPTIONS,
        TRACE
    }

    public abstract class Option
    {
        protected Option(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }
        public string Value { get; private set; }
    }

    public class QueryOption : Option
    {
        public QueryOption(string name, string value) : base(name, value)
        {
        }
    }

    public class HeaderOption : Option
    {
        public HeaderOption(string name, string value) : base(name, value)
        {
        }
    }

    public interface IBaseRequest
    {
        string ContentType { get; set; }
        IList<HeaderOption> Headers { get; }
        IBaseClient Client { get; }
        HttpMethods Method { get; }
        string RequestUrl { get; }
        IList<QueryOption> QueryOptions { get; }
        HttpRequestMessage GetHttpRequestMessage();
    }

    /// <summary>One request: URL with query options, headers, method; the body is serialized and the answer deserialized.</summary>
    public class BaseRequest : IBaseRequest
    {
        public BaseRequest(string requestUrl, IBaseClient client, IEnumerable<Option> options = null)
        {
            Client = client;
            Headers = new List<HeaderOption>();
            QueryOptions = new List<QueryOption>();
            Method = HttpMethods.GET;
            var query = requestUrl?.IndexOf('?') ?? -1;
            RequestUrl = query < 0 ? requestUrl : requestUrl.Substring(0, query);
            if (query >= 0)
            {
                foreach (var pair in requestUrl.Substring(query + 1).Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    var eq = pair.IndexOf('=');
                    QueryOptions.Add(new QueryOption(Uri.UnescapeDataString(eq < 0 ? pair : pair.Substring(0, eq)), eq < 0 ? "" : Uri.UnescapeDataString(pair.Substring(eq + 1))));
                }
            }
            foreach (var option in options ?? Enumerable.Empty<Option>())
            {
                if (option is HeaderOption header) Headers.Add(header);
                else if (option is QueryOption queryOption) QueryOptions.Add(queryOption);
            }
        }

        public string ContentType { get; set; }
        public IList<HeaderOption> Headers { get; }
        public IBaseClient Client { get; }
        public HttpMethods Method { get; set; }
        public string RequestUrl { get; internal set; }
        public IList<QueryOption> QueryOptions { get; }

        public void AppendSegmentToRequestUrl(string urlSegment) => RequestUrl = $"{RequestUrl}/{urlSegment}";

        public HttpRequestMessage GetHttpRequestMessage()
        {
            var url = QueryOptions.Count == 0 ? RequestUrl
                : RequestUrl + "?" + string.Join("&", QueryOptions.Select(q => $"{Uri.EscapeDataString(q.Name)}={Uri.EscapeDataString(q.Value ?? "")}"));
            var message = new HttpRequestMessage(new HttpMethod(Method.ToString()), url);
            foreach (var header in Headers)
                message.Headers.TryAddWithoutValidation(header.Name, header.Value);
            return message;
        }

        public async Task SendAsync(object serializableObject, CancellationToken cancellationToken, HttpCompletionOption completionOption = HttpCompletionOption.ResponseContentRead)
        {
            using (await SendRequestAsync(serializableObject, cancellationToken, completionOption).ConfigureAwait(false))
            {
            }
        }

        public async Task<T> SendAsync<T>(object serializableObject, CancellationToken cancellationToken, HttpCompletionOption completionOption = HttpCompletionOption.ResponseContentRead)
        {
            using (var response = await SendRequestAsync(serializableObject, cancellationToken, completionOption).ConfigureAwait(false))
                return await ReadAsync<T>(response).ConfigureAwait(false);
        }

        public async Task<GraphResponse<T>> SendAsyncWithGraphResponse<T>(object serializableObject, CancellationToken cancellationToken, HttpCompletionOption completionOption = HttpCompletionOption.ResponseContentRead) =>
            new GraphResponse<T>(this, await SendRequestAsync(serializableObject, cancellationToken, completionOption).ConfigureAwait(false));

        public async Task<GraphResponse> SendAsyncWithGraphResponse(object serializableObject, CancellationToken cancellationToken, HttpCompletionOption completionOption = HttpCompletionOption.ResponseContentRead) =>
            new GraphResponse(this, await SendRequestAsync(serializableObject, cancellationToken, completionOption).ConfigureAwait(false));

        public async Task<T> SendMultiPartAsync<T>(MultipartContent multipartContent, CancellationToken cancellationToken, HttpCompletionOption completionOption = HttpCompletionOption.ResponseContentRead)
        {
            var request = GetHttpRequestMessage();
            request.Content = multipartContent;
            using (var response = await SendAsync(request, cancellationToken, completionOption).ConfigureAwait(false))
                return await ReadAsync<T>(response).ConfigureAwait(false);
        }

        public async Task<Stream> SendStreamRequestAsync(object serializableObject, CancellationToken cancellationToken, HttpCompletionOption completionOption = HttpCompletionOption.ResponseContentRead)
        {
            var response = await SendRequestAsync(serializableObject, cancellationToken, completionOption).ConfigureAwait(false);
            return await response.Content.ReadAsStreamAsync().ConfigureAwait(false);
        }

        private async Task<T> ReadAsync<T>(HttpResponseMessage response)
        {
            if (response.Content == null) return default(T);
            var text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            return Client.HttpProvider.Serializer.DeserializeObject<T>(text);
        }

        private Task<HttpResponseMessage> SendRequestAsync(object serializableObject, CancellationToken cancellationToken, HttpCompletionOption completionOption)
        {
            var request = GetHttpRequestMessage();
            if (serializableObject != null)
            {
                request.Content = serializableObject is Stream stream
                    ? (HttpContent)new StreamContent(stream)
                    : new StringContent(Client.HttpProvider.Serializer.SerializeObject(serializableObject));
                request.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(ContentType ?? "application/json");
            }
            return SendAsync(request, cancellationToken, completionOption);
        }

        private async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken, HttpCompletionOption completionOption)
        {
            if (Client.AuthenticationProvider != null)
                await Client.AuthenticationProvider.AuthenticateRequestAsync(request).ConfigureAwait(false);
            return await Client.HttpProvider.SendAsync(request, completionOption, cancellationToken).ConfigureAwait(false);
        }
    }

    /// <summary>An answer kept whole: status, headers and content, read into T on demand.</summary>
    public class GraphResponse : IDisposable
    {
        public GraphResponse(IBaseRequest baseRequest, HttpResponseMessage httpResponseMessage)
        {
            BaseRequest = baseRequest;
            HttpResponseMessage = httpResponseMessage;
        }

        protected HttpResponseMessage HttpResponseMessage { get; }
        public IBaseRequest BaseRequest { get; }
        public HttpStatusCode StatusCode => HttpResponseMessage.StatusCode;
        public HttpContent Content => HttpResponseMessage.Content;
        public HttpResponseHeaders HttpHeaders => HttpResponseMessage.Headers;
        public HttpResponseMessage ToHttpResponseMessage() => HttpResponseMessage;
        public void Dispose() => HttpResponseMessage.Dispose();
    }

    public class GraphResponse<T> : GraphResponse
    {
        public GraphResponse(IBaseRequest baseRequest, HttpResponseMessage httpResponseMessage) : base(baseRequest, httpResponseMessage)
        {
        }

        public async Task<T> GetResponseObjectAsync()
        {
            var text = Content == null ? null : await Content.ReadAsStringAsync().ConfigureAwait(false);
            return BaseRequest.Client.HttpProvider.Serializer.DeserializeObject<T>(text);
        }
    }

    public interface IBaseRequestBuilder
    {
        IBaseClient Client { get; }
        string RequestUrl { get; }
        string AppendSegmentToRequestUrl(string urlSegment);
    }

    public abstract class BaseRequestBuilder : IBaseRequestBuilder
    {
        protected BaseRequestBuilder(string requestUrl, IBaseClient client)
        {
            Client = client;
            RequestUrl = requestUrl;
        }

        public IBaseClient Client { get; }
        public string RequestUrl { get; internal set; }
        public string AppendSegmentToRequestUrl(string urlSegment) => $"{RequestUrl}/{urlSegment}";
    }

    /// <summary>Builder of an OData action: keeps the parameters that the derived builder puts in the request body.</summary>
    public abstract class BaseActionMethodRequestBuilder<T> : BaseRequestBuilder
    {
        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        protected BaseActionMethodRequestBuilder(string requestUrl, IBaseClient client) : base(requestUrl, client)
        {
        }

        /// <summary>
        /// In Graph.Core this method is abstract, so every action builder must supply it; here a
        /// derived builder that does not override it compiles and throws NotSupportedException only
        /// when Request is called.
        /// </summary>
        protected virtual T CreateRequest(string functionUrl, IEnumerable<Option> options) =>
            throw new NotSupportedException("No request for " + functionUrl);

        public T Request(IEnumerable<Option> options = null) => CreateRequest(RequestUrl, options);

        protected void SetParameter<TParam>(string name, TParam value, bool nullable)
        {
            if (value == null && !nullable)
                throw new ServiceException(new Error { Code = ErrorConstants.Codes.InvalidRequest, Message = $"{name} is a required parameter for this method request." });
            parameters[name] = value;
        }

        protected bool HasParameter(string name) => parameters.ContainsKey(name);

        protected TParam GetParameter<TParam>(string name) => parameters.TryGetValue(name, out var value) ? (TParam)value : default(TParam);
    }

    /// <summary>Builder of an OData function: its parameters go into the URL, e.g. f(a='x',b=1).</summary>
    public abstract class BaseFunctionMethodRequestBuilder<T> : BaseRequestBuilder
    {
        private readonly List<KeyValuePair<string, object>> parameters = new List<KeyValuePair<string, object>>();

        protected BaseFunctionMethodRequestBuilder(string requestUrl, IBaseClient client) : base(requestUrl, client)
        {
        }

        /// <summary>
        /// Graph.Core declares this method abstract; here a function builder without an override
        /// fails at run time with NotSupportedException.
        /// </summary>
        protected virtual T CreateRequest(string functionUrl, IEnumerable<Option> options) =>
            throw new NotSupportedException("No request for " + functionUrl);

        public T Request(IEnumerable<Option> options = null) => CreateRequest(RequestUrl, options);

        protected void SetParameter(string name, object value, bool nullable)
        {
            if (value == null && !nullable)
                throw new ServiceException(new Error { Code = ErrorConstants.Codes.InvalidRequest, Message = $"{name} is a required parameter for this method request." });
            parameters.Add(new KeyValuePair<string, object>(name, value));
        }

        protected void SetFunctionParameters()
        {
            string Literal(object v) => v == null ? "null" : v is string s ? $"'{s.Replace("'", "''")}'" : v is bool b ? (b ? "true" : "false") : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture);
            RequestUrl = $"{RequestUrl}({string.Join(",", parameters.Select(p => $"{p.Key}={Literal(p.Value)}"))})";
        }
    }

    public interface ICollectionPage<T> : IList<T>
    {
        IList<T> CurrentPage { get; }
        IDictionary<string, object> AdditionalData { get; set; }
    }

    /// <summary>One page of a collection answer; the list is the page.</summary>
    public class CollectionPage<T> : ICollectionPage<T>
    {
        public CollectionPage() : this(new List<T>())
        {
        }

        public CollectionPage(IList<T> currentPage)
        {
            CurrentPage = currentPage;
        }

        public IList<T> CurrentPage { get; private set; }
        public IDictionary<string, object> AdditionalData { get; set; }
        public T this[int index] { get => CurrentPage[index]; set => CurrentPage[index] = value; }
        public int Count => CurrentPage.Count;
        public bool IsReadOnly => CurrentPage.IsReadOnly;
        public void Add(T item) => CurrentPage.Add(item);
        public void Clear() => CurrentPage.Clear();
        public bool Contains(T item) => CurrentPage.Contains(item);
        public void CopyTo(T[] array, int arrayIndex) => CurrentPage.CopyTo(array, arrayIndex);
        public IEnumerator<T> GetEnumerator() => CurrentPage.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        public int IndexOf(T item) => CurrentPage.IndexOf(item);
        public void Insert(int index, T item) => CurrentPage.Insert(index, item);
        public bool Remove(T item) => CurrentPage.Remove(item);
        public void RemoveAt(int index) => CurrentPage.RemoveAt(index);
    }

    public class Error
    {
        [JsonPropertyName("code")]
        public string Code { get; set; }

        [JsonPropertyName("message")]
        public string Message { get; set; }

        [JsonPropertyName("target")]
        public string Target { get; set; }

        [JsonPropertyName("innerError")]
        public Error InnerError { get; set; }

        [JsonExtensionData]
        public IDictionary<string, object> AdditionalData { get; set; }

        public override string ToString() => $"Code: {Code}\nMessage: {Message}\n" + (InnerError == null ? "" : "Inner error:\n" + InnerError);
    }

    public class ErrorResponse
    {
        [JsonPropertyName("error")]
        public Error Error { get; set; }

        [JsonExtensionData]
        public IDictionary<string, object> AdditionalData { get; set; }
    }

    public static class ErrorConstants
    {
        public static class Codes
        {
            public const string GeneralException = "generalException";
            public const string InvalidRequest = "invalidRequest";
        }
    }

    public class ServiceException : Exception
    {
        public ServiceException(Error error, Exception innerException = null) : base(error?.ToString(), innerException)
        {
            Error = error;
        }

        public ServiceException(Error error, HttpResponseHeaders responseHeaders, HttpStatusCode statusCode, Exception innerException = null)
            : this(error, innerException)
        {
            ResponseHeaders = responseHeaders;
            StatusCode = statusCode;
        }

        public ServiceException(Error error, HttpResponseHeaders responseHeaders, HttpStatusCode statusCode, string rawResponseBody, Exception innerException = null)
            : this(error, responseHeaders, statusCode, innerException)
        {
            RawResponseBody = rawResponseBody;
        }

        public Error Error { get; }
        public HttpResponseHeaders ResponseHeaders { get; }
        public HttpStatusCode StatusCode { get; }
        public string RawResponseBody { get; }

        public bool IsMatch(string errorCode)
        {
            for (var error = Error; error != null; error = error.InnerError)
                if (string.Equals(error.Code, errorCode, StringComparison.OrdinalIgnoreCase))
                    return true;
            return false;
        }

        public override string ToString() => $"Status Code: {StatusCode}{Environment.NewLine}{base.ToString()}";
    }

    public class ReferenceRequestBody
    {
        [JsonPropertyName("@odata.id")]
        public string ODataId { get; set; }
    }

    public class ODataMethodStringResponse
    {
        [JsonPropertyName("value")]
        public string Value { get; set; }
    }

    public class ODataMethodIntResponse
    {
        [JsonPropertyName("value")]
        public int? Value { get; set; }
    }

    public class ODataMethodBooleanResponse
    {
        [JsonPropertyName("value")]
        public bool? Value { get; set; }
    }

    public static class ExpressionExtractHelper
    {
        /// <summary>The camelCase names of the members that x => x.A or x => new { x.A, x.B } names, comma separated.</summary>
        public static string ExtractMembers<T>(Expression<Func<T, object>> expression, out string error)
        {
            error = null;
            var body = expression.Body is UnaryExpression unary ? unary.Operand : expression.Body;
            IEnumerable<MemberInfo> members;
            if (body is MemberExpression member) members = new[] { member.Member };
            else if (body is NewExpression created && created.Members != null) members = created.Members;
            else
            {
                error = "Anonymous type in lambda expression may only be initialized with direct members of type " + typeof(T).Name;
                return null;
            }
            return string.Join(",", members.Select(m => char.ToLowerInvariant(m.Name[0]) + m.Name.Substring(1)));
        }
    }

    /// <summary>
    /// Reads an entity as the type its "@odata.type" names (searched in T's assembly), so a MobileApp
    /// read from JSON is a MacOSLobApp when the service says so; writes the value's own type.
    /// </summary>
    public class DerivedTypeConverter<T> : JsonConverter<T>
    {
        private static readonly ConcurrentDictionary<string, Type> TypesByName = new ConcurrentDictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
        private static readonly ConcurrentDictionary<Type, JsonMember[]> Members = new ConcurrentDictionary<Type, JsonMember[]>();

        public override bool CanConvert(Type objectType) => typeof(T).IsAssignableFrom(objectType);

        public override T Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            using (var document = JsonDocument.ParseValue(ref reader))
            {
                var root = document.RootElement;
                if (root.ValueKind == JsonValueKind.Null) return default(T);
                var type = typeToConvert;
                if (root.TryGetProperty("@odata.type", out var odataType) && odataType.ValueKind == JsonValueKind.String)
                {
                    var named = FindType(odataType.GetString());
                    if (named != null && typeToConvert.IsAssignableFrom(named)) type = named;
                }
                var instance = Activator.CreateInstance(type);
                var members = MembersOf(type);
                IDictionary<string, object> extra = null;
                foreach (var property in root.EnumerateObject())
                {
                    var member = members.FirstOrDefault(m => !m.IsExtension && string.Equals(m.Name, property.Name, StringComparison.OrdinalIgnoreCase));
                    if (member != null && member.Property.CanWrite)
                        member.Property.SetValue(instance, JsonSerializer.Deserialize(property.Value.GetRawText(), member.Property.PropertyType, member.Options(options)));
                    else if (members.Any(m => m.IsExtension))
                        (extra = extra ?? new Dictionary<string, object>())[property.Name] = property.Value.Clone();
                }
                if (extra != null) members.First(m => m.IsExtension).Property.SetValue(instance, extra);
                return (T)instance;
            }
        }

        public override void Write(Utf8JsonWriter writer, T value, JsonSerializerOptions options)
        {
            writer.WriteStartObject();
            foreach (var member in MembersOf(value.GetType()))
            {
                var item = member.Property.GetValue(value);
                if (item == null) continue;
                if (member.IsExtension)
                {
                    foreach (var pair in (IDictionary<string, object>)item)
                    {
                        writer.WritePropertyName(pair.Key);
                        JsonSerializer.Serialize(writer, pair.Value, pair.Value?.GetType() ?? typeof(object), options);
                    }
                    continue;
                }
                writer.WritePropertyName(member.Name);
                JsonSerializer.Serialize(writer, item, item.GetType(), member.Options(options));
            }
            writer.WriteEndObject();
        }

        private static Type FindType(string odataType)
        {
            var name = odataType.TrimStart('#');
            return TypesByName.GetOrAdd(name, n => typeof(T).Assembly.GetTypes().FirstOrDefault(t => string.Equals(t.FullName, n, StringComparison.OrdinalIgnoreCase)));
        }

        private static JsonMember[] MembersOf(Type type) => Members.GetOrAdd(type, t => t
            .GetProperties(BindingFlags.Public | BindingFlags.Instance)
            .Where(p => p.CanRead && p.GetIndexParameters().Length == 0 && p.GetCustomAttribute<JsonIgnoreAttribute>() == null)
            .Select(p => new JsonMember(p))
            .ToArray());

        private sealed class JsonMember
        {
            private readonly JsonConverterAttribute converter;

            public JsonMember(PropertyInfo property)
            {
                Property = property;
                Name = property.GetCustomAttribute<JsonPropertyNameAttribute>()?.Name ?? char.ToLowerInvariant(property.Name[0]) + property.Name.Substring(1);
                IsExtension = property.GetCustomAttribute<JsonExtensionDataAttribute>() != null;
                converter = property.GetCustomAttribute<JsonConverterAttribute>();
            }

            public PropertyInfo Property { get; }
            public string Name { get; }
            public bool IsExtension { get; }

            public JsonSerializerOptions Options(JsonSerializerOptions options)
            {
                if (converter?.ConverterType == null) return options;
                var own = new JsonSerializerOptions(options);
                own.Converters.Insert(0, (JsonConverter)Activator.CreateInstance(converter.ConverterType));
                return own;
            }
        }
    }

    /// <summary>Placed on an interface: the converter for properties of that interface type.</summary>
    [AttributeUsage(AttributeTargets.Interface, AllowMultiple = false)]
    public class InterfaceConverterAttribute : JsonConverterAttribute
    {
        public InterfaceConverterAttribute(Type converterType) : base(converterType)
        {
        }
    }

    /// <summary>Reads and writes an interface-typed value (a collection page) as the class T.</summary>
    public class InterfaceConverter<T> : JsonConverterFactory
    {
        public override bool CanConvert(Type typeToConvert) => typeToConvert.IsAssignableFrom(typeof(T));

        public override JsonConverter CreateConverter(Type typeToConvert, JsonSerializerOptions options) =>
            (JsonConverter)Activator.CreateInstance(typeof(As<>).MakeGenericType(typeof(T), typeToConvert));

        private sealed class As<TInterface> : JsonConverter<TInterface>
        {
            public override TInterface Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) =>
                (TInterface)(object)JsonSerializer.Deserialize<T>(ref reader, options);

            public override void Write(Utf8JsonWriter writer, TInterface value, JsonSerializerOptions options) =>
                JsonSerializer.Serialize(writer, value, value.GetType(), options);
        }
    }

    /// <summary>The @odata.nextLink of a navigation property: a plain string.</summary>
    public class NextLinkConverter : JsonConverter<string>
    {
        public override string Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) =>
            reader.TokenType == JsonTokenType.Null ? null : reader.GetString();

        public override void Write(Utf8JsonWriter writer, string value, JsonSerializerOptions options) => writer.WriteStringValue(value);
    }

    /// <summary>An Edm.Date, "yyyy-MM-dd" on the wire.</summary>
    [JsonConverter(typeof(DateConverter))]
    public class Date
    {
        public Date(int year, int month, int day)
        {
            DateTime = new DateTime(year, month, day);
        }

        internal DateTime DateTime { get; }
        public int Year => DateTime.Year;
        public int Month => DateTime.Month;
        public int Day => DateTime.Day;
        public override string ToString() => DateTime.ToString("yyyy-MM-dd");
    }

    public class DateConverter : JsonConverter<Date>
    {
        public override Date Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            var d = DateTime.Parse(reader.GetString(), System.Globalization.CultureInfo.InvariantCulture);
            return new Date(d.Year, d.Month, d.Day);
        }

        public override void Write(Utf8JsonWriter writer, Date value, JsonSerializerOptions options) => writer.WriteStringValue(value.ToString());
    }

    /// <summary>An Edm.TimeOfDay, "HH:mm:ss" on the wire.</summary>
    [JsonConverter(typeof(TimeOfDayConverter))]
    public class TimeOfDay
    {
        public TimeOfDay(int hour, int minute, int second)
        {
            Hour = hour;
            Minute = minute;
            Second = second;
        }

        public int Hour { get; }
        public int Minute { get; }
        public int Second { get; }
        public override string ToString() => $"{Hour:00}:{Minute:00}:{Second:00}";
    }

    public class TimeOfDayConverter : JsonConverter<TimeOfDay>
    {
        public override TimeOfDay Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            var t = TimeSpan.Parse(reader.GetString(), System.Globalization.CultureInfo.InvariantCulture);
            return new TimeOfDay(t.Hours, t.Minutes, t.Seconds);
        }

        public override void Write(Utf8JsonWriter writer, TimeOfDay value, JsonSerializerOptions options) => writer.WriteStringValue(value.ToString());
    }

    /// <summary>An Edm.Duration, ISO 8601 ("PT1H30M") on the wire.</summary>
    [JsonConverter(typeof(DurationConverter))]
    public class Duration
    {
        public Duration(TimeSpan timeSpan)
        {
            TimeSpan = timeSpan;
        }

        public Duration(string duration) : this(XmlConvert.ToTimeSpan(duration))
        {
        }

        public TimeSpan TimeSpan { get; set; }
        public override string ToString() => XmlConvert.ToString(TimeSpan);
    }

    public class DurationConverter : JsonConverter<Duration>
    {
        public override Duration Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) => new Duration(reader.GetString());
        public override void Write(Utf8JsonWriter writer, Duration value, JsonSerializerOptions options) => writer.WriteStringValue(value.ToString());
    }

    // Interfaces that Graph 4.54.0's change-notification and upload-session models implement; no
    // member of them is called here.
    public interface IEncryptedContentBearer<T>
    {
    }

    public interface ITokenValidable<T1, T2>
    {
    }

    public interface IDecryptableContent
    {
    }

    public interface IEncryptableSubscription
    {
    }

    /// <summary>
    /// This interface and the four above are empty markers here, unlike Graph.Core, where
    /// IUploadSession declares ExpirationDateTime, NextExpectedRanges and UploadUrl for its
    /// large-file upload task.
    /// </summary>
    public interface IUploadSession
    {
    }
}
