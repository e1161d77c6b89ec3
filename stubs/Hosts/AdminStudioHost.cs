// Stand-in for AdminStudio: the catalog and test center calls of 010's AdminStudioClient and
// SvmClient (plain HTTP on port 8086, XML envelopes: <response><headers>..</headers><data>..</data></response>)
// and the monitored-directory REST calls of 007's AdminStudioClient (/api/v1/adminstudio/..., JSON),
// which 007 sends to the SVM server address, so those routes are served on the SVM port as well.
// Package requests, their status and monitored directories are kept in data/adminstudio.
using System;
using System.Linq;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;

namespace Welrotec.PatchPublisher.Stubs.Hosts
{
    public sealed class AdminStudioHost
    {
        /// <summary>The reason phrase 010's SvmClient looks for when a request is already in the backlog.</summary>
        public const string DuplicatePackageRequest = "Package request not added. A request for this application already exists in the AdminStudio Backlog.";

        private readonly DataStore store;
        private readonly object gate = new object();

        public AdminStudioHost(DataStore store)
        {
            this.store = store;
        }

        private JObject Config => store.Object("config");
        private JArray Directories => store.Array("monitored_directories");
        private JArray Requests => store.Array("package_requests");
        private JArray Tests => store.Array("tests");
        private JArray Workflows => store.Array("workflows");

        public JToken Snapshot(string name)
        {
            lock (gate) return store.Array(name).DeepClone();
        }

        public void Map(HostServer server)
        {
            server.Map("GET", "/testcenter/tests/{test}/details", Locked(TestDetails));
            server.Map("POST", "/catalog/packagerequest", Locked(PackageRequest));
            server.Map("GET", "/catalog/ASBacklogPackageRequestStatus", Locked(PackageStatus));
            server.Map("POST", "/catalog/AddASMonitoredDirectory", Locked(r => CatalogSave(r, true)));
            server.Map("POST", "/catalog/ASMonitoredDirectory", Locked(r => CatalogSave(r, false)));
            server.Map("GET", "/catalog/ASMonitoredDirectory", Locked(r => Get(r.Q("MonitoredDirectoryId"))));
            server.Map("DELETE", "/catalog/RemoveASMonitoredDirectory", Locked(r => Delete(r.Q("MonitoredDirectoryId"))));
            // The package automation workflows the desktop program's Service Connections view lists: one data element each.
            server.Map("GET", "/catalog/PackageAutomationWorkflows", Locked(r => Envelope(Workflows.OfType<JObject>()
                .Select(w => new XElement("data", new XElement("WorkflowId", w.S("id")), new XElement("WorkflowName", w.S("name")))).ToArray())));
        }

        public void MapRest(HostServer server)
        {
            server.Map("GET", "/api/v1/adminstudio/health", r => HostResponse.Json(new JObject { ["status"] = "ok", ["directories"] = Directories.Count }));
            server.Map("GET", "/api/v1/adminstudio/monitored-directories", Locked(Authorized(r => HostResponse.Json(new JObject
            {
                ["success"] = true,
                ["data"] = new JArray(Directories.OfType<JObject>().Select(Public))
            }))));
            server.Map("POST", "/api/v1/adminstudio/monitored-directories", Locked(Authorized(r => RestSave(r, null))));
            server.Map("PUT", "/api/v1/adminstudio/monitored-directories/{id}", Locked(Authorized(r => RestSave(r, r.RouteValues["id"]))));
            server.Map("GET", "/api/v1/adminstudio/monitored-directories/{id}", Locked(Authorized(r => Get(r.RouteValues["id"]))));
            server.Map("DELETE", "/api/v1/adminstudio/monitored-directories/{id}", Locked(Authorized(r => Delete(r.RouteValues["id"]))));
        }

        private Func<HostRequest, HostResponse> Locked(Func<HostRequest, HostResponse> handler) => r => { lock (gate) return handler(r); };

        private static Func<HostRequest, HostResponse> Authorized(Func<HostRequest, HostResponse> handler) => r =>
        {
            // Any credential passes this check as long as some text follows the first space in the
            // Authorization header, so "Bearer x" is let through while a missing header, "Bearer"
            // or "Bearer " gives 401; the token itself is never checked, unlike a real server,
            // which checks the credential it is given.
            var auth = r.Header("Authorization") ?? "";
            var space = auth.IndexOf(' ');
            return space > 0 && auth.Substring(space + 1).Trim().Length > 0
                ? handler(r)
                : HostResponse.Json(new JObject { ["success"] = false, ["message"] = "Authorization required." }, 401);
        };

        /// <summary>The XML envelope: inner Content-Type header and a data element (text or child elements).</summary>
        private static HostResponse Envelope(object data, string innerContentType = "application/xml", int status = 200)
        {
            var doc = new XElement("response",
                new XElement("headers",
                    new XElement("httpHeaders", new XElement("Content-Type", innerContentType)),
                    new XElement("status", status)),
                new XElement("data", data));
            return HostResponse.Xml(doc.ToString(SaveOptions.DisableFormatting), status);
        }

        private static HostResponse Error(int status, string message) => HostResponse.Text(message, status);

        private HostResponse TestDetails(HostRequest r)
        {
            var name = r.RouteValues["test"];
            var test = Tests.OfType<JObject>().FirstOrDefault(t => string.Equals(t.S("name"), name, StringComparison.OrdinalIgnoreCase));
            if (test == null)
                return Error(404, $"No test {name}.");
            return Envelope(new object[]
            {
                new XElement("Name", test.S("name")),
                new XElement("Description", test.S("description")),
                new XElement("Enabled", test.S("enabled") ?? "true"),
                new XElement("Version", Config.S("version"))
            });
        }

        private static string Param(HostRequest r, string query, string json) => r.Q(query) ?? (r.Json as JObject)?.S(json);

        private HostResponse PackageRequest(HostRequest r)
        {
            var product = Param(r, "Product", "product");
            var vendor = Param(r, "Vendor", "vendor");
            var version = Param(r, "Version", "version");
            if (string.IsNullOrWhiteSpace(product) || string.IsNullOrWhiteSpace(vendor) || string.IsNullOrWhiteSpace(version))
                return Error(400, "Product, Vendor and Version are required.");
            var workflow = Param(r, "WorkflowId", "workflow_id");
            if (!string.IsNullOrEmpty(workflow) && Workflows.Count > 0 && Workflows.OfType<JObject>().All(w => w.S("id") != workflow))
                return Error(400, $"No workflow {workflow}.");
            var open = Requests.OfType<JObject>().FirstOrDefault(q =>
                string.Equals(q.S("ProductName"), product, StringComparison.OrdinalIgnoreCase) &&
                string.Equals(q.S("ProductVendor"), vendor, StringComparison.OrdinalIgnoreCase) &&
                string.Equals(q.S("ProductVersion"), version, StringComparison.OrdinalIgnoreCase) &&
                Status(q) != "Completed" && Status(q) != "Rejected");
            if (open != null)
                return HostResponse.Status(409, DuplicatePackageRequest);
            var id = (Requests.OfType<JObject>().Select(q => q.I("PackageRequestId")).DefaultIfEmpty(0).Max() + 1).ToString();
            Requests.Add(new JObject
            {
                ["PackageRequestId"] = id,
                ["ProductName"] = product,
                ["ProductVendor"] = vendor,
                ["ProductVersion"] = version,
                ["Priority"] = Param(r, "Priority", "priority") ?? "Medium",
                ["Source"] = Param(r, "Source", "source"),
                ["WorkflowId"] = workflow,
                ["Subscribe"] = Param(r, "Subscribe", "subscribe"),
                ["PackageFeedId"] = Param(r, "PackageFeedId", "package_feed_id"),
                ["CatalogPackageId"] = (r.Json as JObject)?.S("catalog_package_id"),
                ["Created"] = DateTime.UtcNow.ToString("o")
            });
            store.Save("package_requests");
            return Envelope("PackageRequestId:" + id, "application/json", 201);
        }

        /// <summary>A request's status follows its age through the steps in config.json (Requested, In Progress, Completed).</summary>
        private string Status(JObject request)
        {
            if (request.S("Status") != null) return request.S("Status");
            // A stored Status field wins; otherwise the status comes only from the time since
            // Created, matched against config.json's status_steps, so a request moves on by itself
            // with no packaging work behind it, unlike a real backlog. Steps at 0 s Requested, 60
            // s In Progress and 300 s Completed give In Progress at 90 s, because the last step
            // whose after_seconds the age has reached is the one kept. A Created value that does
            // not parse counts as age 0.
            var age = DateTime.TryParse(request.S("Created"), null, System.Globalization.DateTimeStyles.RoundtripKind, out var created)
                ? (DateTime.UtcNow - created.ToUniversalTime()).TotalSeconds : 0;
            var status = "Requested";
            foreach (var step in (Config["status_steps"] as JArray ?? new JArray()).OfType<JObject>())
                if (age >= step.I("after_seconds")) status = step.S("status");
            return status;
        }

        private HostResponse PackageStatus(HostRequest r)
        {
            var request = Requests.OfType<JObject>().FirstOrDefault(q => q.S("PackageRequestId") == r.Q("PackageRequestId"));
            if (request == null)
                return Error(404, $"No package request {r.Q("PackageRequestId")}.");
            string[] fields = { "PackageRequestId", "ProductName", "ProductVendor", "ProductVersion", "Priority", "Source", "WorkflowId", "Subscribe", "CatalogPackageId", "PackageFeedId" };
            var elements = fields.Where(f => request.S(f) != null).Select(f => new XElement(f, request.S(f))).ToList();
            elements.Add(new XElement("Status", Status(request)));
            return Envelope(elements.ToArray());
        }

        private static readonly string[] Secrets = { "MonitoredDirectoryPassword", "AlternateDirectoryPassword" };

        private static JObject Public(JObject directory)
        {
            var copy = (JObject)directory.DeepClone();
            foreach (var s in Secrets) copy.Remove(s);
            return copy;
        }

        /// <summary>Checks and stores a monitored directory; returns the stored record, or null with an error answer.</summary>
        private JObject Save(JObject body, string id, bool create, out HostResponse error)
        {
            error = null;
            if (body == null)
            {
                error = Error(400, "No monitored directory sent.");
                return null;
            }
            var existing = create ? null : Directories.OfType<JObject>().FirstOrDefault(d => d.S("MonitoredDirectoryId") == (id ?? body.S("MonitoredDirectoryId")));
            if (!create && existing == null)
            {
                error = Error(404, $"No monitored directory {id ?? body.S("MonitoredDirectoryId")}.");
                return null;
            }
            var name = body.S("MonitoredDirectoryName") ?? existing?.S("MonitoredDirectoryName");
            var path = body.S("MonitoredDirectoryPath") ?? existing?.S("MonitoredDirectoryPath");
            if (string.IsNullOrWhiteSpace(name) || string.IsNullOrWhiteSpace(path))
            {
                error = Error(400, "MonitoredDirectoryName and MonitoredDirectoryPath are required.");
                return null;
            }
            if (Directories.OfType<JObject>().Any(d => d != existing && string.Equals(d.S("MonitoredDirectoryName"), name, StringComparison.OrdinalIgnoreCase)))
            {
                error = Error(409, $"A monitored directory named '{name}' already exists.");
                return null;
            }
            var workflow = body.S("WorkflowId");
            if (!string.IsNullOrEmpty(workflow) && Workflows.Count > 0 && Workflows.OfType<JObject>().All(w => w.S("id") != workflow))
            {
                error = Error(400, $"No workflow {workflow}.");
                return null;
            }
            if (existing == null)
            {
                existing = new JObject { ["MonitoredDirectoryId"] = (Directories.OfType<JObject>().Select(d => d.I("MonitoredDirectoryId")).DefaultIfEmpty(0).Max() + 1).ToString() };
                Directories.Add(existing);
            }
            foreach (var p in body.Properties().Where(p => p.Name != "MonitoredDirectoryId" && p.Value.Type != JTokenType.Null))
                existing[p.Name] = p.Value.DeepClone();
            existing["Updated"] = DateTime.UtcNow.ToString("o");
            store.Save("monitored_directories");
            return existing;
        }

        private HostResponse CatalogSave(HostRequest r, bool create)
        {
            var saved = Save(r.Json as JObject, null, create, out var error);
            if (saved == null) return error;
            return create
                ? Envelope("Monitored directory added:" + saved.S("MonitoredDirectoryId"), "application/xml", 201)
                : Envelope("Updated successfully");
        }

        private HostResponse RestSave(HostRequest r, string id)
        {
            var saved = Save(r.Json as JObject, id, id == null, out var error);
            if (saved == null)
                return HostResponse.Json(new JObject { ["success"] = false, ["message"] = System.Text.Encoding.UTF8.GetString(error.Body) }, error.StatusCode);
            return HostResponse.Json(new JObject
            {
                ["success"] = true,
                ["message"] = id == null ? "Monitored directory created." : "Monitored directory updated.",
                ["monitored_directory_id"] = saved.S("MonitoredDirectoryId"),
                ["data"] = Public(saved)
            }, id == null ? 201 : 200);
        }

        private HostResponse Get(string id)
        {
            var directory = Directories.OfType<JObject>().FirstOrDefault(d => d.S("MonitoredDirectoryId") == id);
            if (directory == null)
                return HostResponse.Json(new JObject { ["success"] = false, ["message"] = $"No monitored directory {id}." }, 404);
            return HostResponse.Json(new JObject { ["success"] = true, ["message"] = "", ["monitored_directory_id"] = id, ["data"] = Public(directory) });
        }

        private HostResponse Delete(string id)
        {
            var directory = Directories.OfType<JObject>().FirstOrDefault(d => d.S("MonitoredDirectoryId") == id);
            if (directory == null)
                return HostResponse.Json(new JObject { ["success"] = false, ["message"] = $"No monitored directory {id}." }, 404);
            directory.Remove();
            store.Save("monitored_directories");
            return HostResponse.Json(new JObject { ["success"] = true, ["message"] = $"Monitored directory {id} removed.", ["monitored_directory_id"] = id });
        }
    }
}
