// Stand-in for a Workspace ONE UEM server's REST API, as far as the Workspace ONE plug-in (009)
// calls it: system info, organization groups, smart (assignment) groups, the application search,
// blob upload, begin-install, update and delete of internal applications, and assignment rules.
// Each request is checked against data/workspaceone/accounts.json: the aw-tenant-code header and
// either basic authorization (user name and password) or a certificate signature ("CMSURL`1 " and
// a detached CMS signature of the request path, made with an account's certificate). Organization
// and smart groups are seeded (groups.json, smartgroups.json); applications and blobs are what the
// client sends, kept in memory and written to the save folder when there is one.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Text;
using Newtonsoft.Json.Linq;

namespace Welrotec.PatchPublisher.Stubs.Hosts
{
    public sealed class WorkspaceOneHost
    {
        private readonly DataStore store;
        private readonly string blobDir;
        private readonly object gate = new object();
        private readonly ConcurrentDictionary<string, byte[]> blobs = new ConcurrentDictionary<string, byte[]>();

        public WorkspaceOneHost(DataStore store, string saveDir = null)
        {
            this.store = store;
            blobDir = string.IsNullOrEmpty(saveDir) ? null : Path.Combine(saveDir, "workspaceone", "blobs");
        }

        /// <summary>The applications created so far (begin-install), as stored.</summary>
        public JArray Apps => store.Array("apps");

        /// <summary>The bytes of an uploaded blob, or null.</summary>
        public byte[] Blob(string id)
        {
            if (blobs.TryGetValue(id ?? "", out var data)) return data;
            var file = blobDir == null ? null : Path.Combine(blobDir, id);
            return file != null && File.Exists(file) ? File.ReadAllBytes(file) : null;
        }

        public void Map(HostServer server)
        {
            server.Map("GET", "/api/system/info", Auth(SystemInfo));
            server.Map("GET", "/api/system/groups/search", Auth(SearchOrganizationGroups));
            server.Map("GET", "/api/mdm/groups/{og}/assignmentgroups", Auth(AssignmentGroups));
            server.Map("GET", "/api/mam/apps/search", Auth(SearchApps));
            server.Map("POST", "/api/mam/blobs/uploadblob", Auth(UploadBlob));
            server.Map("POST", "/api/mam/apps/internal/begininstall", Auth(BeginInstall));
            server.Map("GET", "/api/mam/apps/internal/{id}", Auth(r => Locked(() => FindApp(r.RouteValues["id"]) is JObject app ? HostResponse.Json(app) : NotFound("Application", r.RouteValues["id"]))));
            server.Map("PUT", "/api/mam/apps/internal/{id}", Auth(UpdateApp));
            server.Map("DELETE", "/api/mam/apps/internal/{id}", Auth(DeleteApp));
            server.Map("PUT", "/api/mam/apps/{id}/assignment-rule", Auth(AssignmentRule));
        }

        private HostResponse Locked(Func<HostResponse> f) { lock (gate) return f(); }

        // ---- authorization ----

        private Func<HostRequest, HostResponse> Auth(Func<HostRequest, HostResponse> handler) => request =>
        {
            var tenant = request.Header("aw-tenant-code");
            var authorization = request.Header("Authorization") ?? "";
            var accounts = store.Array("accounts").Where(a => a.S("tenant_code") == tenant).ToList();
            if (string.IsNullOrEmpty(tenant) || accounts.Count == 0)
                return Error(401, 1013, "The tenant code (aw-tenant-code) is not valid.");
            if (authorization.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
            {
                string user, password;
                try
                {
                    var pair = Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Substring(6).Trim()));
                    var colon = pair.IndexOf(':');
                    user = colon < 0 ? pair : pair.Substring(0, colon);
                    password = colon < 0 ? "" : pair.Substring(colon + 1);
                }
                catch (FormatException) { return Error(401, 1005, "The authorization header is not valid."); }
                if (!accounts.Any(a => string.Equals(a.S("username"), user, StringComparison.OrdinalIgnoreCase) && a.S("password") == password))
                    return Error(401, 1005, "User credentials are invalid.");
            }
            else if (authorization.StartsWith("CMSURL`1 ", StringComparison.Ordinal))
            {
                var signer = SignerThumbprint(authorization.Substring(9).Trim(), RawPath(request));
                if (signer == null || !accounts.Any(a => string.Equals(a.S("thumbprint"), signer, StringComparison.OrdinalIgnoreCase)))
                    return Error(401, 1005, "The certificate signature is not valid for this tenant.");
            }
            else
                return Error(401, 1005, "Authorization is missing.");
            return handler(request);
        };

        private static string RawPath(HostRequest request)
        {
            var raw = request.RawUrl;
            var q = raw.IndexOf('?');
            return q < 0 ? raw : raw.Substring(0, q);
        }

        /// <summary>The thumbprint of the certificate whose detached signature of the path this is; null when it does not verify.</summary>
        private static string SignerThumbprint(string base64, string path)
        {
            try
            {
                var cms = new SignedCms(new ContentInfo(Encoding.UTF8.GetBytes(path)), true);
                cms.Decode(Convert.FromBase64String(base64));
                cms.CheckSignature(true);
                return cms.SignerInfos.Count > 0 ? cms.SignerInfos[0].Certificate?.Thumbprint : null;
            }
            catch (Exception ex) when (ex is CryptographicException || ex is FormatException || ex is NotImplementedException)
            {
                return null;
            }
        }

        // ---- system and groups ----

        private HostResponse SystemInfo(HostRequest request)
        {
            var info = (JObject)store.Object("system").DeepClone();
            info["ServerTime"] = DateTime.UtcNow.ToString("s");
            return HostResponse.Json(info);
        }

        private HostResponse SearchOrganizationGroups(HostRequest request)
        {
            var name = request.Q("name");
            var groupId = request.Q("groupid");
            var all = store.Array("groups").Where(g =>
                (string.IsNullOrEmpty(name) || (g.S("Name") ?? "").IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0) &&
                (string.IsNullOrEmpty(groupId) || string.Equals(g.S("GroupId"), groupId, StringComparison.OrdinalIgnoreCase))).ToList();
            var page = Math.Max(0, request.Q("page") is string p && int.TryParse(p, out var pv) ? pv : 0);
            var size = request.Q("pagesize") is string s && int.TryParse(s, out var sv) && sv > 0 ? sv : 500;
            return HostResponse.Json(new JObject
            {
                ["LocationGroups"] = new JArray(all.Skip(page * size).Take(size).Select(g => g.DeepClone())),
                ["Page"] = page,
                ["PageSize"] = size,
                ["Total"] = all.Count
            });
        }

        private JToken Group(string id) => store.Array("groups").FirstOrDefault(g => g["Id"]?.S("Value") == id);

        /// <summary>Smart groups managed by the organization group or one of its parents, filtered by name; a bare array.</summary>
        private HostResponse AssignmentGroups(HostRequest request)
        {
            var og = request.RouteValues["og"];
            var group = Group(og);
            if (group == null)
                return NotFound("Organization group", og);
            var chain = new HashSet<string>();
            for (var g = group; g != null && chain.Add(g["Id"].S("Value")); g = Group(g.S("ParentId"))) { }
            var name = request.Q("name");
            var result = store.Array("smartgroups").Where(sg => chain.Contains(sg.S("managedByOrganizationGroupId")) &&
                (string.IsNullOrEmpty(name) || (sg.S("name") ?? "").IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0));
            return HostResponse.Json(new JArray(result.Select(sg => sg.DeepClone())));
        }

        // ---- applications ----

        private JObject FindApp(string idOrUuid) =>
            Apps.OfType<JObject>().FirstOrDefault(a => a["Id"].S("Value") == idOrUuid || string.Equals(a.S("Uuid"), idOrUuid, StringComparison.OrdinalIgnoreCase));

        /// <summary>Applications by bundle id (and organization group when asked); 204 with no body when none match.</summary>
        private HostResponse SearchApps(HostRequest request) => Locked(() =>
        {
            var bundleId = request.Q("bundleid");
            var og = request.Q("locationgroupid");
            var name = request.Q("applicationname");
            var found = Apps.Where(a =>
                (string.IsNullOrEmpty(bundleId) || string.Equals(a.S("BundleId"), bundleId, StringComparison.OrdinalIgnoreCase)) &&
                (string.IsNullOrEmpty(og) || a.S("LocationGroupId") == og) &&
                (string.IsNullOrEmpty(name) || (a.S("ApplicationName") ?? "").IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0)).ToList();
            if (found.Count == 0)
                return HostResponse.Status(204);
            return HostResponse.Json(new JObject
            {
                ["Application"] = new JArray(found.Select(a => a.DeepClone())),
                ["Page"] = 0,
                ["PageSize"] = found.Count,
                ["Total"] = found.Count
            });
        });

        private HostResponse UploadBlob(HostRequest request) => Locked(() =>
        {
            var fileName = request.Q("filename");
            var og = request.Q("organizationgroupid");
            if (string.IsNullOrEmpty(fileName))
                return Error(400, 400, "The file name is required.");
            if (Group(og) == null)
                return NotFound("Organization group", og);
            if (request.Body.Length == 0)
                return Error(400, 400, "The blob is empty.");
            var records = store.Array("blobs");
            var id = (records.Select(b => b.I("Value")).DefaultIfEmpty(0).Max() + 1).ToString();
            blobs[id] = request.Body;
            if (blobDir != null)
            {
                Directory.CreateDirectory(blobDir);
                File.WriteAllBytes(Path.Combine(blobDir, id), request.Body);
            }
            string sha256;
            using (var sha = SHA256.Create())
                sha256 = BitConverter.ToString(sha.ComputeHash(request.Body)).Replace("-", "");
            var record = new JObject
            {
                ["Value"] = int.Parse(id),
                ["FileName"] = fileName,
                ["OrganizationGroupId"] = og,
                ["ModuleType"] = request.Q("moduleType"),
                ["Size"] = request.Body.Length,
                ["Sha256"] = sha256,
                ["UploadedOn"] = J.Now()
            };
            records.Add(record);
            store.Save("blobs");
            return HostResponse.Json(record);
        });

        /// <summary>Creates an internal application from an uploaded blob and the sent application data.</summary>
        private HostResponse BeginInstall(HostRequest request) => Locked(() =>
        {
            if (!(request.Json is JObject body))
                return Error(400, 400, "The application data is not JSON.");
            var missing = new[] { "BlobId", "ApplicationName", "AppVersion", "BundleId", "LocationGroupId" }.Where(n => string.IsNullOrEmpty(body.S(n))).ToList();
            if (missing.Count > 0)
                return Error(400, 400, "Required fields are missing: " + string.Join(", ", missing));
            var blob = store.Array("blobs").FirstOrDefault(b => b.S("Value") == body.S("BlobId"));
            if (blob == null)
                return NotFound("Blob", body.S("BlobId"));
            if (Group(body.S("LocationGroupId")) == null)
                return NotFound("Organization group", body.S("LocationGroupId"));
            if (Apps.Any(a => string.Equals(a.S("BundleId"), body.S("BundleId"), StringComparison.OrdinalIgnoreCase)
                              && a.S("AppVersion") == body.S("AppVersion") && a.S("LocationGroupId") == body.S("LocationGroupId")))
                return Error(400, 1001, $"An application with bundle id {body.S("BundleId")} and version {body.S("AppVersion")} already exists.");
            var app = (JObject)body.DeepClone();
            app["Id"] = new JObject { ["Value"] = Apps.Select(a => a["Id"].I("Value")).DefaultIfEmpty(0).Max() + 1 };
            app["Uuid"] = Guid.NewGuid().ToString();
            app["FileName"] = blob.S("FileName");
            app["Status"] = "Active";
            app["AssignmentStatus"] = "Not Assigned";
            app["Platform"] = 12;
            app["CreatedOn"] = J.Now();
            Apps.Add(app);
            store.Save("apps");
            return HostResponse.Json(app);
        });

        /// <summary>Replaces the sent application details; the id, uuid, file, status and assignments stay.</summary>
        private HostResponse UpdateApp(HostRequest request) => Locked(() =>
        {
            var app = FindApp(request.RouteValues["id"]);
            if (app == null)
                return NotFound("Application", request.RouteValues["id"]);
            if (!(request.Json is JObject body))
                return Error(400, 400, "The application data is not JSON.");
            var keep = new[] { "Id", "Uuid", "FileName", "Status", "AssignmentStatus", "Assignments", "CreatedOn", "BlobId" };
            foreach (var property in body.Properties().Where(p => !keep.Contains(p.Name)))
                app[property.Name] = property.Value.DeepClone();
            app["ModifiedOn"] = J.Now();
            store.Save("apps");
            return HostResponse.Json(app);
        });

        private HostResponse DeleteApp(HostRequest request) => Locked(() =>
        {
            var app = FindApp(request.RouteValues["id"]);
            if (app == null)
                return NotFound("Application", request.RouteValues["id"]);
            app.Remove();
            store.Save("apps");
            return HostResponse.Status(204);
        });

        /// <summary>Sets the application's assignments; every smart group named must exist. 202 with no body.</summary>
        private HostResponse AssignmentRule(HostRequest request) => Locked(() =>
        {
            var app = FindApp(request.RouteValues["id"]);
            if (app == null)
                return NotFound("Application", request.RouteValues["id"]);
            if (!(request.Json?["assignments"] is JArray assignments))
                return Error(400, 400, "The assignments are missing.");
            var known = new HashSet<string>(store.Array("smartgroups").Select(sg => sg.S("smartGroupUuid")), StringComparer.OrdinalIgnoreCase);
            var groups = assignments.SelectMany(a => (a["distribution"]?["smart_groups"] as JArray ?? new JArray()).Select(g => g.ToString())).ToList();
            var unknown = groups.Where(g => !known.Contains(g)).ToList();
            if (unknown.Count > 0)
                return Error(400, 1002, "Unknown smart groups: " + string.Join(", ", unknown));
            app["Assignments"] = assignments.DeepClone();
            app["AssignmentStatus"] = groups.Count > 0 ? "Assigned" : "Not Assigned";
            app["ModifiedOn"] = J.Now();
            store.Save("apps");
            return HostResponse.Status(202);
        });

        private static HostResponse NotFound(string what, string id) => Error(404, 404, $"{what} {id} was not found.");

        private static HostResponse Error(int status, int code, string message) =>
            HostResponse.Json(new JObject { ["errorCode"] = code, ["message"] = message, ["activityId"] = Guid.NewGuid().ToString() }, status);
    }
}
