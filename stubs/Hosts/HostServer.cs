// Stand-in hosts: the shared part. HostServer is one HttpListener on 127.0.0.1:port that routes by
// method and path; StubHosts starts every host of the program (in this process or from Program.Main)
// and stops them again. DataStore holds a host's collections: seeded from data/<host>/*.json, kept
// in memory, optionally written to a save folder after each change.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;
using ICSharpCode.SharpZipLib.BZip2;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Welrotec.PatchPublisher.Stubs.Hosts
{
    /// <summary>Ports and folders for <see cref="HostServer.Start"/>. Port 0 picks a free port; a negative port leaves that host out.</summary>
    public sealed class HostOptions
    {
        public int SvmPort { get; set; }
        /// <summary>The AdminStudio catalog calls name port 8086 in their address, so that is the default.</summary>
        public int AdminStudioPort { get; set; } = 8086;
        /// <summary>Workspace ONE UEM REST API (009's plug-in); 0 picks a free port.</summary>
        public int WorkspaceOnePort { get; set; }
        /// <summary>BigFix REST API (018's plug-in); 0 picks a free port.</summary>
        public int BigFixPort { get; set; }
        /// <summary>ConfigMgr AdminService (013's plug-in); 0 picks a free port.</summary>
        public int ConfigMgrPort { get; set; }
        /// <summary>Tanium REST API (019's plug-in); 0 picks a free port.</summary>
        public int TaniumPort { get; set; }
        /// <summary>Intune: Microsoft login and Graph (021's and the Intune plug-in); 0 picks a free port.</summary>
        public int IntunePort { get; set; }
        /// <summary>Seed folder; default: data/ beside Hosts.exe.</summary>
        public string DataDir { get; set; }
        /// <summary>When set, state is read from here at start (if present) and written here after each change.</summary>
        public string SaveDir { get; set; }
        /// <summary>Print one line per request on standard output.</summary>
        public bool Verbose { get; set; }
        /// <summary>
        /// Workspace ONE and Tanium answer on https (their desktop controls address https://host, port 443),
        /// with a self-signed certificate for 127.0.0.1 that <see cref="TrustedCertificate"/> makes and trusts.
        /// </summary>
        public bool Https { get; set; }
    }

    /// <summary>The running hosts: their ports and state. Dispose or Stop ends them.</summary>
    public sealed class StubHosts : IDisposable
    {
        private readonly List<HostServer> servers = new List<HostServer>();
        public SvmHost Svm { get; internal set; }
        public AdminStudioHost AdminStudio { get; internal set; }
        public int SvmPort { get; internal set; } = -1;
        public int AdminStudioPort { get; internal set; } = -1;
        public WorkspaceOneHost WorkspaceOne { get; internal set; }
        public int WorkspaceOnePort { get; internal set; } = -1;
        /// <summary>The Workspace ONE server address as a connection holds it.</summary>
        public Uri WorkspaceOneUri => WorkspaceOnePort > 0 ? new Uri($"{WorkspaceOneScheme}://127.0.0.1:{WorkspaceOnePort}/") : null;
        internal string WorkspaceOneScheme = "http";
        public BigFixHost BigFix { get; internal set; }
        public int BigFixPort { get; internal set; } = -1;
        /// <summary>The BigFix server address as a connection holds it.</summary>
        public Uri BigFixUri => BigFixPort > 0 ? new Uri($"http://127.0.0.1:{BigFixPort}/") : null;
        public ConfigMgrHost ConfigMgr { get; internal set; }
        public int ConfigMgrPort { get; internal set; } = -1;
        /// <summary>The AdminService server as a ConfigMgr connection holds it (server_id, used without https).</summary>
        public string ConfigMgrServer => ConfigMgrPort > 0 ? $"127.0.0.1:{ConfigMgrPort}" : null;
        /// <summary>The SVM server address as the tool's settings hold it (ends in a slash).</summary>
        public Uri SvmUri => SvmPort > 0 ? new Uri($"http://127.0.0.1:{SvmPort}/") : null;
        public TaniumHost Tanium { get; internal set; }
        public int TaniumPort { get; internal set; } = -1;
        /// <summary>The Tanium server address as a connection holds it.</summary>
        public Uri TaniumUri => TaniumPort > 0 ? new Uri($"{TaniumScheme}://127.0.0.1:{TaniumPort}/") : null;
        internal string TaniumScheme = "http";
        public IntuneHost Intune { get; internal set; }
        public int IntunePort { get; internal set; } = -1;
        /// <summary>The Intune host's address: Graph under beta/ and v1.0/, the login as {tenant}/oauth2/token.</summary>
        public Uri IntuneUri => IntunePort > 0 ? new Uri($"http://127.0.0.1:{IntunePort}/") : null;
        public IReadOnlyList<HostServer> Servers => servers;
        internal void Add(HostServer server) => servers.Add(server);
        public void Stop() { foreach (var s in servers) s.Dispose(); servers.Clear(); }
        public void Dispose() => Stop();
    }

    public sealed class HostServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly List<Route> routes = new List<Route>();
        private Thread loop;
        public string Name { get; }
        public int Port { get; }
        public string Prefix => listener.Prefixes.First();
        public bool Verbose { get; set; }

        public HostServer(string name, int port, bool https = false)
        {
            Name = name;
            Port = port > 0 ? port : FreePort();
            if (https)
                TrustedCertificate.Install(Port);
            listener.Prefixes.Add($"{(https ? "https" : "http")}://127.0.0.1:{Port}/");
        }

        /// <summary>Starts every host the options ask for and returns them running.</summary>
        public static StubHosts Start(HostOptions options = null)
        {
            options = options ?? new HostOptions();
            var dataDir = options.DataDir ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
            var hosts = new StubHosts();
            try
            {
                var adminStudio = options.AdminStudioPort >= 0 || options.SvmPort >= 0
                    ? new AdminStudioHost(new DataStore(dataDir, options.SaveDir, "adminstudio")) : null;
                hosts.AdminStudio = adminStudio;
                // Starts one host on its port (0: a free one) with the routes that map adds, and gives the port.
                int Serve(string name, int port, Action<HostServer> map, bool https = false)
                {
                    var server = new HostServer(name, port, https) { Verbose = options.Verbose };
                    map(server);
                    server.Start();
                    hosts.Add(server);
                    return server.Port;
                }
                DataStore Store(string name) => new DataStore(dataDir, options.SaveDir, name);

                if (options.SvmPort >= 0)
                {
                    hosts.Svm = new SvmHost(Store("svm"));
                    // 007's AdminStudioClient sends its monitored-directory REST calls to the SVM address.
                    hosts.SvmPort = Serve("svm", options.SvmPort, server => { hosts.Svm.Map(server); adminStudio.MapRest(server); });
                }
                if (options.AdminStudioPort >= 0)
                    hosts.AdminStudioPort = Serve("adminstudio", options.AdminStudioPort, server => { adminStudio.Map(server); adminStudio.MapRest(server); });
                if (options.WorkspaceOnePort >= 0)
                {
                    hosts.WorkspaceOne = new WorkspaceOneHost(Store("workspaceone"), options.SaveDir);
                    hosts.WorkspaceOnePort = Serve("workspaceone", options.WorkspaceOnePort, hosts.WorkspaceOne.Map, options.Https);
                    if (options.Https) hosts.WorkspaceOneScheme = "https";
                }
                if (options.BigFixPort >= 0)
                {
                    hosts.BigFix = new BigFixHost(Store("bigfix"), options.SaveDir);
                    hosts.BigFixPort = Serve("bigfix", options.BigFixPort, hosts.BigFix.Map);
                }
                if (options.ConfigMgrPort >= 0)
                {
                    hosts.ConfigMgr = new ConfigMgrHost(Store("configmgr"));
                    hosts.ConfigMgrPort = Serve("configmgr", options.ConfigMgrPort, hosts.ConfigMgr.Map);
                }
                if (options.TaniumPort >= 0)
                {
                    hosts.Tanium = new TaniumHost(Store("tanium"), options.SaveDir);
                    hosts.TaniumPort = Serve("tanium", options.TaniumPort, hosts.Tanium.Map, options.Https);
                    if (options.Https) hosts.TaniumScheme = "https";
                }
                if (options.IntunePort >= 0)
                {
                    hosts.Intune = new IntuneHost(Store("intune"));
                    hosts.IntunePort = Serve("intune", options.IntunePort, hosts.Intune.Map);
                }
                return hosts;
            }
            catch
            {
                hosts.Dispose();
                throw;
            }
        }

        public static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            var port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>
        /// Adds a route. Method "*" takes any method. The pattern is a path whose "{name}" segments
        /// capture a value and whose trailing "*" matches the rest; paths are compared after
        /// collapsing repeated slashes and dropping a trailing one.
        /// </summary>
        public void Map(string method, string pattern, Func<HostRequest, HostResponse> handler)
        {
            routes.Add(new Route(method, NormalizePath(pattern), handler));
        }

        public void Start()
        {
            listener.Start();
            loop = new Thread(Loop) { IsBackground = true, Name = "host " + Name };
            loop.Start();
        }

        private void Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch { break; }
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            HostResponse response;
            HostRequest request = null;
            try
            {
                request = new HostRequest(context.Request, Port);
                response = Dispatch(request);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine($"[{Name}] {ex}");
                response = HostResponse.Json(new JObject { ["success"] = false, ["message"] = ex.Message }, 500);
            }
            try
            {
                Write(context.Response, response);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine($"[{Name}] writing the answer: {ex.Message}");
            }
            if (Verbose)
                Console.WriteLine($"[{Name}] {context.Request.HttpMethod} {context.Request.RawUrl} -> {response.StatusCode}");
        }

        private HostResponse Dispatch(HostRequest request)
        {
            foreach (var route in routes)
            {
                if (route.Method != "*" && !string.Equals(route.Method, request.Method, StringComparison.OrdinalIgnoreCase))
                    continue;
                var values = route.Match(request.Path);
                if (values == null)
                    continue;
                request.RouteValues = values;
                return route.Handler(request) ?? HostResponse.Status(204);
            }
            return HostResponse.Json(new JObject { ["success"] = false, ["message"] = $"No route for {request.Method} {request.Path}" }, 404);
        }

        private static void Write(HttpListenerResponse target, HostResponse response)
        {
            target.StatusCode = response.StatusCode;
            if (!string.IsNullOrEmpty(response.Reason))
                target.StatusDescription = response.Reason;
            foreach (var header in response.Headers)
                target.AddHeader(header.Key, header.Value);
            if (response.Cookie != null)
                target.AppendCookie(response.Cookie);
            var body = response.Body ?? new byte[0];
            if (response.ContentType != null)
                target.ContentType = response.ContentType;
            target.ContentLength64 = body.Length;
            if (body.Length > 0)
                target.OutputStream.Write(body, 0, body.Length);
            target.OutputStream.Close();
        }

        internal static string NormalizePath(string path)
        {
            var collapsed = "/" + string.Join("/", (path ?? "").Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries));
            return collapsed;
        }

        public void Dispose()
        {
            try { if (listener.IsListening) listener.Stop(); listener.Close(); } catch { }
        }

        private sealed class Route
        {
            public readonly string Method;
            public readonly Func<HostRequest, HostResponse> Handler;
            private readonly string[] segments;
            private readonly bool rest;

            public Route(string method, string pattern, Func<HostRequest, HostResponse> handler)
            {
                Method = method;
                Handler = handler;
                var parts = pattern.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                if (parts.Count > 0 && parts[parts.Count - 1] == "*")
                {
                    rest = true;
                    parts.RemoveAt(parts.Count - 1);
                }
                segments = parts.ToArray();
            }

            public Dictionary<string, string> Match(string path)
            {
                var parts = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length < segments.Length || (!rest && parts.Length != segments.Length))
                    return null;
                var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                for (var i = 0; i < segments.Length; i++)
                {
                    var s = segments[i];
                    if (s.StartsWith("{") && s.EndsWith("}"))
                        values[s.Substring(1, s.Length - 2)] = Uri.UnescapeDataString(parts[i]);
                    else if (!string.Equals(s, parts[i], StringComparison.OrdinalIgnoreCase))
                        return null;
                }
                if (rest)
                    values["*"] = string.Join("/", parts.Skip(segments.Length));
                return values;
            }
        }
    }

    /// <summary>One request, read whole: query (last value of a repeated key wins), headers, and a body already undone from the compression its Content-Encoding names.</summary>
    public sealed class HostRequest
    {
        private JToken json;
        private bool jsonParsed;
        private Dictionary<string, string> form;

        public string Method { get; }
        public string RawUrl { get; }
        public string Path { get; }
        public List<KeyValuePair<string, string>> QueryPairs { get; } = new List<KeyValuePair<string, string>>();
        public Dictionary<string, string> Query { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public NameValueCollection Headers { get; }
        public CookieCollection Cookies { get; }
        public string ContentType { get; }
        public byte[] Body { get; }
        public string BodyText { get; }
        public int LocalPort { get; }
        public Dictionary<string, string> RouteValues { get; set; }
        /// <summary>This host's own address, for links it hands out (ends in a slash).</summary>
        public string BaseUrl => $"http://127.0.0.1:{LocalPort}/";

        internal HostRequest(HttpListenerRequest request, int port)
        {
            Method = request.HttpMethod;
            RawUrl = request.RawUrl ?? "/";
            LocalPort = port;
            Headers = request.Headers;
            Cookies = request.Cookies;
            ContentType = request.ContentType;
            var raw = RawUrl;
            if (raw.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || raw.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                var slash = raw.IndexOf('/', raw.IndexOf("://", StringComparison.Ordinal) + 3);
                raw = slash < 0 ? "/" : raw.Substring(slash);
            }
            var q = raw.IndexOf('?');
            Path = HostServer.NormalizePath(Uri.UnescapeDataString(q < 0 ? raw : raw.Substring(0, q)));
            if (q >= 0)
            {
                foreach (var pair in raw.Substring(q + 1).Split('&'))
                {
                    if (pair.Length == 0) continue;
                    var eq = pair.IndexOf('=');
                    var key = HttpUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
                    var value = eq < 0 ? "" : HttpUtility.UrlDecode(pair.Substring(eq + 1));
                    QueryPairs.Add(new KeyValuePair<string, string>(key, value));
                    // A repeated key keeps its last non-empty value (the template list sends "limit=&limit=25000").
                    if (!Query.ContainsKey(key) || value.Length > 0)
                        Query[key] = value;
                }
            }
            using (var ms = new MemoryStream())
            {
                if (request.HasEntityBody)
                    request.InputStream.CopyTo(ms);
                Body = Decode(ms.ToArray(), request.Headers["Content-Encoding"]);
            }
            BodyText = Encoding.UTF8.GetString(Body);
        }

        public string Q(string key) => Query.TryGetValue(key, out var v) ? v : null;

        public string Header(string name) => Headers?[name];

        /// <summary>The body as JSON, or null when it is not JSON.</summary>
        public JToken Json
        {
            get
            {
                if (!jsonParsed)
                {
                    jsonParsed = true;
                    var text = BodyText.Trim();
                    if (text.Length > 0 && (text[0] == '{' || text[0] == '[' || text[0] == '"' || char.IsDigit(text[0])))
                    {
                        try { json = JToken.Parse(text); } catch (JsonException) { json = null; }
                    }
                }
                return json;
            }
        }

        /// <summary>The body as an HTML form (application/x-www-form-urlencoded).</summary>
        public Dictionary<string, string> Form
        {
            get
            {
                if (form == null)
                {
                    form = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    if (Json == null)
                    {
                        foreach (var pair in BodyText.Split('&'))
                        {
                            if (pair.Length == 0) continue;
                            var eq = pair.IndexOf('=');
                            form[HttpUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq))] = eq < 0 ? "" : HttpUtility.UrlDecode(pair.Substring(eq + 1));
                        }
                    }
                }
                return form;
            }
        }

        /// <summary>Undoes the compression that the request's Content-Encoding names (gzip, bzip2, deflate).</summary>
        internal static byte[] Decode(byte[] data, string contentEncoding)
        {
            var enc = (contentEncoding ?? "").ToLowerInvariant();
            if (data.Length == 0) return data;
            if (enc.Contains("gzip")) return Inflate(new GZipStream(new MemoryStream(data), CompressionMode.Decompress));
            if (enc.Contains("bz")) return Inflate(new BZip2InputStream(new MemoryStream(data)));
            if (enc.Contains("deflate")) return Inflate(new DeflateStream(new MemoryStream(data), CompressionMode.Decompress));
            return data;
        }

        private static byte[] Inflate(Stream s)
        {
            using (s)
            using (var ms = new MemoryStream())
            {
                s.CopyTo(ms);
                return ms.ToArray();
            }
        }
    }

    public sealed class HostResponse
    {
        public int StatusCode { get; set; } = 200;
        public string Reason { get; set; }
        public string ContentType { get; set; }
        public byte[] Body { get; set; }
        public Dictionary<string, string> Headers { get; } = new Dictionary<string, string>();
        public Cookie Cookie { get; set; }

        public static HostResponse Json(JToken body, int status = 200) =>
            Text(body.ToString(Formatting.None), status, "application/json; charset=utf-8");

        public static HostResponse Xml(string body, int status = 200) => Text(body, status, "application/xml; charset=utf-8");

        public static HostResponse Text(string body, int status = 200, string contentType = "text/plain; charset=utf-8") =>
            new HostResponse { StatusCode = status, ContentType = contentType, Body = Encoding.UTF8.GetBytes(body ?? "") };

        public static HostResponse File(byte[] content, string fileName)
        {
            var r = new HostResponse { ContentType = "application/octet-stream", Body = content };
            r.Headers["Content-Disposition"] = $"attachment; filename=\"{fileName}\"";
            return r;
        }

        public static HostResponse Status(int status, string reason = null) => new HostResponse { StatusCode = status, Reason = reason, Body = new byte[0] };
    }

    /// <summary>
    /// A host's named collections (JSON). Read from the save folder when it holds the name, else from
    /// the seed folder, else empty; written to the save folder (if any) by <see cref="Save"/>.
    /// </summary>
    public sealed class DataStore
    {
        private readonly string seedDir;
        private readonly string saveDir;
        /// <summary>This host's seed folder (data/&lt;host&gt;).</summary>
        public string SeedDir => seedDir;
        private readonly Dictionary<string, JToken> items = new Dictionary<string, JToken>();

        public DataStore(string dataDir, string saveDir, string host)
        {
            seedDir = Path.Combine(dataDir ?? "", host);
            this.saveDir = string.IsNullOrEmpty(saveDir) ? null : Path.Combine(saveDir, host);
        }

        public JArray Array(string name) => (JArray)Get(name, () => new JArray());
        public JObject Object(string name) => (JObject)Get(name, () => new JObject());

        private JToken Get(string name, Func<JToken> empty)
        {
            if (items.TryGetValue(name, out var token))
                return token;
            token = Read(saveDir, name) ?? Read(seedDir, name) ?? empty();
            items[name] = token;
            return token;
        }

        private static JToken Read(string dir, string name)
        {
            if (dir == null) return null;
            var file = Path.Combine(dir, name + ".json");
            return System.IO.File.Exists(file) ? JToken.Parse(System.IO.File.ReadAllText(file)) : null;
        }

        /// <summary>Writes the named collections to the save folder; without one, state stays in memory only.</summary>
        public void Save(params string[] names)
        {
            if (saveDir == null) return;
            Directory.CreateDirectory(saveDir);
            foreach (var name in names.Length > 0 ? names : items.Keys.ToArray())
                if (items.TryGetValue(name, out var token))
                    System.IO.File.WriteAllText(Path.Combine(saveDir, name + ".json"), token.ToString(Formatting.Indented));
        }
    }

    /// <summary>Small helpers for reading loosely typed JSON records.</summary>
    internal static class J
    {
        public static string S(this JToken t, string name)
        {
            var v = t?[name];
            return v == null || v.Type == JTokenType.Null || (v is JValue jv && jv.Value == null) ? null : v.ToString();
        }
        public static int I(this JToken t, string name, int fallback = 0) => int.TryParse(t.S(name), out var v) ? v : fallback;
        public static bool B(this JToken t, string name)
        {
            var v = t.S(name);
            return v != null && (v == "1" || v.Equals("true", StringComparison.OrdinalIgnoreCase));
        }
        public static string Now() => DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss");
        public static bool Flag(string value) => value == "1" || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);
    }
}
