// Stand-in for Microsoft Intune as the Intune plug-ins reach it: the Microsoft login's token endpoint
// (client credentials; app registrations from data/intune/apps.json, a wrong secret refused as the
// login refuses it), Microsoft Graph (beta and v1.0: mobileApps create/get/update/delete, assignments,
// categories $ref, contentVersions, content files that become ready for upload and then committed
// after a moment, the groups list with $filter/$top and paging), and the Azure blob that a content
// file's SAS address names (Put Block, Put Block List). A commit checks the uploaded blob as Intune
// does: HMAC over IV and cipher text, decryption with the committed key, SHA-256 of the plain file.
// Groups and app categories come from data/intune; apps, assignments, content and blobs are kept.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;

namespace Welrotec.PatchPublisher.Stubs.Hosts
{
    public sealed class IntuneHost
    {
        /// <summary>How long a new content file waits for its storage address, and a commit for its check.</summary>
        public static TimeSpan ProcessingDelay { get; set; } = TimeSpan.FromMilliseconds(300);

        private readonly DataStore store;
        private readonly object sync = new object();
        private readonly Dictionary<string, JObject> tokens = new Dictionary<string, JObject>();
        private readonly Dictionary<string, Dictionary<string, byte[]>> blocks = new Dictionary<string, Dictionary<string, byte[]>>();

        public IntuneHost(DataStore store)
        {
            this.store = store;
        }

        /// <summary>App registrations: { tenantId, clientId, clientSecret, displayName, roles: [...] }.</summary>
        public JArray Apps => store.Array("apps");
        /// <summary>Directory groups: { id, displayName, description }.</summary>
        public JArray Groups => store.Array("groups");
        /// <summary>App categories: { id, displayName }.</summary>
        public JArray Categories => store.Array("mobileAppCategories");
        /// <summary>The mobile apps as created and updated, plus id, createdDateTime, lastModifiedDateTime, categoryIds.</summary>
        public JArray MobileApps => store.Array("mobileApps");
        /// <summary>The assignments as sent, plus id and mobileAppId.</summary>
        public JArray Assignments => store.Array("assignments");
        /// <summary>Content versions { id, mobileAppId, files: [ content file records ] }.</summary>
        public JArray ContentVersions => store.Array("contentVersions");
        /// <summary>Committed blobs (Put Block List) by content file id.</summary>
        public ConcurrentDictionary<string, byte[]> Blobs { get; } = new ConcurrentDictionary<string, byte[]>();

        public void Map(HostServer server)
        {
            server.Map("POST", "/{tenant}/oauth2/token", Token);
            server.Map("POST", "/{tenant}/oauth2/v2.0/token", Token);
            foreach (var version in new[] { "/beta", "/v1.0" })
            {
                var apps = version + "/deviceAppManagement/mobileApps";
                server.Map("GET", apps, r => Graph(r, "DeviceManagementApps.Read", ListApps));
                server.Map("POST", apps, r => Graph(r, "DeviceManagementApps.ReadWrite", CreateApp));
                server.Map("GET", apps + "/{id}", r => Graph(r, "DeviceManagementApps.Read", GetApp));
                server.Map("PATCH", apps + "/{id}", r => Graph(r, "DeviceManagementApps.ReadWrite", UpdateApp));
                server.Map("DELETE", apps + "/{id}", r => Graph(r, "DeviceManagementApps.ReadWrite", DeleteApp));
                server.Map("GET", apps + "/{id}/assignments", r => Graph(r, "DeviceManagementApps.Read", ListAssignments));
                server.Map("POST", apps + "/{id}/assignments", r => Graph(r, "DeviceManagementApps.ReadWrite", AddAssignment));
                server.Map("POST", apps + "/{id}/categories/$ref", r => Graph(r, "DeviceManagementApps.ReadWrite", AddCategory));
                server.Map("POST", apps + "/{id}/{type}/contentVersions", r => Graph(r, "DeviceManagementApps.ReadWrite", CreateContentVersion));
                server.Map("POST", apps + "/{id}/{type}/contentVersions/{cv}/files", r => Graph(r, "DeviceManagementApps.ReadWrite", CreateFile));
                server.Map("GET", apps + "/{id}/{type}/contentVersions/{cv}/files/{file}", r => Graph(r, "DeviceManagementApps.Read", GetFile));
                server.Map("POST", apps + "/{id}/{type}/contentVersions/{cv}/files/{file}/commit", r => Graph(r, "DeviceManagementApps.ReadWrite", CommitFile));
                server.Map("GET", version + "/deviceAppManagement/mobileAppCategories", r => Graph(r, "DeviceManagementApps.Read", _ => Collection(r, Categories)));
                server.Map("GET", version + "/deviceAppManagement/mobileAppCategories/{id}", r => Graph(r, "DeviceManagementApps.Read", GetCategory));
                server.Map("GET", version + "/groups", r => Graph(r, "Group.Read", ListGroups));
            }
            server.Map("PUT", "/blob/{file}", PutBlob);
        }

        // ---- sign-in -------------------------------------------------------------------------

        private HostResponse Token(HostRequest r)
        {
            lock (sync)
            {
                var tenant = r.RouteValues["tenant"];
                var form = r.Form;
                // Only grant_type, client_id and client_secret are read from the form. The scope
                // parameter that the v2.0 endpoint requires is ignored, and a client_assertion
                // (certificate credential), which the Microsoft login accepts, is never taken.
                form.TryGetValue("client_id", out var clientId);
                form.TryGetValue("client_secret", out var secret);
                form.TryGetValue("grant_type", out var grant);
                if (grant != "client_credentials")
                    return AuthError(400, "unsupported_grant_type", 70003, "The app requested an unsupported grant type.");
                if (!Apps.Any(a => string.Equals(a.S("tenantId"), tenant, StringComparison.OrdinalIgnoreCase)))
                    return AuthError(400, "invalid_tenant", 90002, $"Tenant '{tenant}' not found.");
                if (!Guid.TryParse(clientId, out _))
                    return AuthError(400, "client_id_must_be_guid", 700038, "Client id must be a GUID.");
                var app = Apps.FirstOrDefault(a => string.Equals(a.S("tenantId"), tenant, StringComparison.OrdinalIgnoreCase)
                                                   && string.Equals(a.S("clientId"), clientId, StringComparison.OrdinalIgnoreCase));
                if (app == null)
                    return AuthError(400, "unauthorized_client", 700016, $"Application with identifier '{clientId}' was not found in the directory '{tenant}'.");
                if (app.S("clientSecret") != secret)
                    return AuthError(401, "invalid_client", 7000215, "Invalid client secret provided.");

                // The access token is an opaque random string that is kept in the tokens table. It
                // is not a signed JWT as the Microsoft identity platform issues, so a client
                // cannot read roles or expiry from it, and Graph calls are checked only by looking
                // the string up here.
                var token = "stand-in." + Convert.ToBase64String(Guid.NewGuid().ToByteArray()).TrimEnd('=').Replace('+', '-').Replace('/', '_');
                tokens[token] = new JObject { ["clientId"] = clientId, ["tenantId"] = tenant, ["roles"] = app["roles"]?.DeepClone() ?? new JArray(), ["expires"] = DateTime.UtcNow.AddHours(1) };
                return HostResponse.Json(new JObject
                {
                    ["token_type"] = "Bearer",
                    ["expires_in"] = 3599,
                    ["resource"] = form.TryGetValue("resource", out var resource) ? resource : "https://graph.microsoft.com",
                    ["access_token"] = token
                });
            }
        }

        private static HostResponse AuthError(int status, string error, int code, string text) =>
            HostResponse.Json(new JObject
            {
                ["error"] = error,
                ["error_description"] = $"AADSTS{code}: {text}",
                ["error_codes"] = new JArray(code),
                ["timestamp"] = J.Now()
            }, status);

        // ---- Graph ---------------------------------------------------------------------------

        /// <summary>A known, unexpired bearer token whose app holds a role starting with the one asked for.</summary>
        private HostResponse Graph(HostRequest r, string role, Func<HostRequest, HostResponse> handler)
        {
            lock (sync)
            {
                var header = r.Header("Authorization") ?? "";
                var token = header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? header.Substring(7).Trim() : "";
                if (!tokens.TryGetValue(token, out var grant) || (DateTime)grant["expires"] < DateTime.UtcNow)
                    return GraphError(401, "InvalidAuthenticationToken", token.Length == 0 ? "Access token is empty." : "Access token validation failure. Invalid audience.");
                // Roles are matched by prefix, so DeviceManagementApps.ReadWrite.All also passes a
                // Read check, as in Graph. A token holding only Directory.Read.All is refused on
                // /groups here, although Graph lets that permission list groups.
                if (!grant["roles"].Any(g => ((string)g).StartsWith(role, StringComparison.OrdinalIgnoreCase)))
                    return GraphError(403, "Forbidden", $"Application is not authorized to perform this operation. Application must have one of the following scopes: {role}.All");
                return handler(r);
            }
        }

        private static HostResponse GraphError(int status, string code, string message) =>
            HostResponse.Json(new JObject { ["error"] = new JObject { ["code"] = code, ["message"] = message, ["innerError"] = new JObject { ["date"] = J.Now(), ["request-id"] = Guid.NewGuid().ToString() } } }, status);

        private static HostResponse NotFound(string what) => GraphError(404, "ResourceNotFound", $"{what} was not found.");

        /// <summary>A collection answer with $top and $skiptoken paging (an @odata.nextLink while more remain).</summary>
        private static HostResponse Collection(HostRequest r, IEnumerable<JToken> items)
        {
            var all = items.ToList();
            // The $skiptoken is a plain row offset that this host writes into @odata.nextLink
            // itself, where Graph's skip tokens are opaque. A client must follow nextLink rather
            // than build one.
            var skip = int.TryParse(r.Q("$skiptoken"), out var s) ? s : 0;
            var top = int.TryParse(r.Q("$top"), out var t) && t > 0 ? t : 100;
            var page = all.Skip(skip).Take(top).Select(i => i.DeepClone());
            var body = new JObject { ["@odata.context"] = r.BaseUrl + r.Path.Split('/')[1] + "/$metadata", ["value"] = new JArray(page) };
            if (skip + top < all.Count)
            {
                var query = string.Join("&", r.QueryPairs.Where(p => p.Key != "$skiptoken").Select(p => $"{Uri.EscapeDataString(p.Key)}={Uri.EscapeDataString(p.Value)}"));
                body["@odata.nextLink"] = $"{r.BaseUrl.TrimEnd('/')}{r.Path}?{query}{(query.Length > 0 ? "&" : "")}$skiptoken={skip + top}";
            }
            return HostResponse.Json(body);
        }

        private JToken App(HostRequest r) => MobileApps.FirstOrDefault(a => a.S("id") == r.RouteValues["id"]);

        private HostResponse ListApps(HostRequest r) => Collection(r, MobileApps);

        private HostResponse GetApp(HostRequest r)
        {
            var app = App(r);
            return app == null ? NotFound("mobileApp " + r.RouteValues["id"]) : HostResponse.Json(app.DeepClone());
        }

        /// <summary>Body: the app with its @odata.type (a mobileApp subtype); display name and publisher are required.</summary>
        private HostResponse CreateApp(HostRequest r)
        {
            if (!(r.Json is JObject app))
                return GraphError(400, "BadRequest", "The request body is not a mobileApp.");
            var type = app.S("@odata.type")?.TrimStart('#');
            if (string.IsNullOrEmpty(type) || !type.StartsWith("microsoft.graph.", StringComparison.Ordinal))
                return GraphError(400, "BadRequest", "An abstract type 'microsoft.graph.mobileApp' cannot be created; give its @odata.type.");
            if (string.IsNullOrWhiteSpace(app.S("displayName")) || string.IsNullOrWhiteSpace(app.S("publisher")))
                return GraphError(400, "BadRequest", "displayName and publisher are required.");
            app["@odata.type"] = "#" + type;
            app["id"] = Guid.NewGuid().ToString();
            app["createdDateTime"] = app["lastModifiedDateTime"] = DateTime.UtcNow.ToString("o");
            app["publishingState"] = "notPublished";
            app["isAssigned"] = false;
            app["committedContentVersion"] = null;
            MobileApps.Add(app);
            store.Save("mobileApps");
            return HostResponse.Json(app.DeepClone(), 201);
        }

        /// <summary>PATCH: the body's fields replace the app's; a committedContentVersion must be a committed one of the app's.</summary>
        private HostResponse UpdateApp(HostRequest r)
        {
            var app = App(r) as JObject;
            if (app == null) return NotFound("mobileApp " + r.RouteValues["id"]);
            if (!(r.Json is JObject patch)) return GraphError(400, "BadRequest", "The request body is not a mobileApp.");
            var committed = patch.S("committedContentVersion");
            if (committed != null)
            {
                var version = ContentVersions.FirstOrDefault(v => v.S("mobileAppId") == app.S("id") && v.S("id") == committed);
                if (version == null || !version["files"].Any() || version["files"].Any(f => !f.B("isCommitted")))
                    return GraphError(400, "BadRequest", $"Content version {committed} has no committed files.");
                app["publishingState"] = "published";
            }
            foreach (var field in patch.Properties().Where(p => p.Name != "@odata.type" && p.Name != "id"))
                app[field.Name] = field.Value.DeepClone();
            app["lastModifiedDateTime"] = DateTime.UtcNow.ToString("o");
            store.Save("mobileApps");
            return HostResponse.Status(204);
        }

        private HostResponse DeleteApp(HostRequest r)
        {
            var app = App(r);
            if (app == null) return NotFound("mobileApp " + r.RouteValues["id"]);
            var id = app.S("id");
            app.Remove();
            foreach (var a in Assignments.Where(a => a.S("mobileAppId") == id).ToList()) a.Remove();
            foreach (var v in ContentVersions.Where(v => v.S("mobileAppId") == id).ToList())
            {
                foreach (var f in v["files"]) { Blobs.TryRemove(f.S("id"), out _); blocks.Remove(f.S("id")); }
                v.Remove();
            }
            store.Save("mobileApps", "assignments", "contentVersions");
            return HostResponse.Status(204);
        }

        private HostResponse ListAssignments(HostRequest r)
        {
            var app = App(r);
            return app == null ? NotFound("mobileApp " + r.RouteValues["id"]) : Collection(r, Assignments.Where(a => a.S("mobileAppId") == app.S("id")));
        }

        /// <summary>Body { intent, target: { groupId } or all users/devices, settings }; the group must exist.</summary>
        private HostResponse AddAssignment(HostRequest r)
        {
            var app = App(r) as JObject;
            if (app == null) return NotFound("mobileApp " + r.RouteValues["id"]);
            if (!(r.Json is JObject assignment) || assignment["target"] == null || string.IsNullOrEmpty(assignment.S("intent")))
                return GraphError(400, "BadRequest", "An assignment needs an intent and a target.");
            var groupId = assignment["target"].S("groupId");
            if (groupId != null && !Groups.Any(g => g.S("id") == groupId))
                return GraphError(400, "BadRequest", $"Group {groupId} does not exist.");
            assignment["id"] = Guid.NewGuid().ToString();
            assignment["mobileAppId"] = app.S("id");
            Assignments.Add(assignment);
            app["isAssigned"] = true;
            store.Save("assignments", "mobileApps");
            return HostResponse.Json(assignment.DeepClone(), 201);
        }

        /// <summary>Body { "@odata.id": ".../mobileAppCategories/{id}" } (single quotes taken too).</summary>
        private HostResponse AddCategory(HostRequest r)
        {
            var app = App(r) as JObject;
            if (app == null) return NotFound("mobileApp " + r.RouteValues["id"]);
            var reference = r.Json?.S("@odata.id");
            var categoryId = reference?.TrimEnd('/').Split('/').Last();
            if (categoryId == null || !Categories.Any(c => c.S("id") == categoryId))
                return GraphError(400, "BadRequest", $"No category at {reference}.");
            var ids = app["categoryIds"] as JArray ?? (JArray)(app["categoryIds"] = new JArray());
            if (!ids.Any(i => (string)i == categoryId)) ids.Add(categoryId);
            store.Save("mobileApps");
            return HostResponse.Status(204);
        }

        private HostResponse GetCategory(HostRequest r)
        {
            var category = Categories.FirstOrDefault(c => c.S("id") == r.RouteValues["id"]);
            return category == null ? NotFound("mobileAppCategory " + r.RouteValues["id"]) : HostResponse.Json(category.DeepClone());
        }

        private HostResponse ListGroups(HostRequest r)
        {
            IEnumerable<JToken> groups = Groups;
            var filter = r.Q("$filter");
            if (!string.IsNullOrEmpty(filter))
            {
                // Only a single startswith(displayName,'...') expression is understood. Any other
                // $filter that Graph accepts, such as displayName eq '...' or id eq '...', gets
                // 400 Request_UnsupportedQuery here.
                var m = System.Text.RegularExpressions.Regex.Match(filter, @"^\s*startswith\(\s*displayName\s*,\s*'((?:[^']|'')*)'\s*\)\s*$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                if (!m.Success) return GraphError(400, "Request_UnsupportedQuery", "Unsupported query: " + filter);
                var prefix = m.Groups[1].Value.Replace("''", "'");
                groups = groups.Where(g => (g.S("displayName") ?? "").StartsWith(prefix, StringComparison.OrdinalIgnoreCase));
            }
            return Collection(r, groups.OrderBy(g => g.S("displayName"), StringComparer.OrdinalIgnoreCase));
        }

        // ---- content -------------------------------------------------------------------------

        /// <summary>The app must exist and be of the type the path names.</summary>
        private JToken TypedApp(HostRequest r)
        {
            var app = App(r);
            return app != null && string.Equals(app.S("@odata.type")?.TrimStart('#'), r.RouteValues["type"], StringComparison.OrdinalIgnoreCase) ? app : null;
        }

        private JToken Version(HostRequest r, JToken app) =>
            ContentVersions.FirstOrDefault(v => v.S("mobileAppId") == app.S("id") && v.S("id") == r.RouteValues["cv"]);

        private HostResponse CreateContentVersion(HostRequest r)
        {
            var app = TypedApp(r);
            if (app == null) return NotFound($"{r.RouteValues["type"]} {r.RouteValues["id"]}");
            var id = (ContentVersions.Count(v => v.S("mobileAppId") == app.S("id")) + 1).ToString();
            var version = new JObject { ["id"] = id, ["mobileAppId"] = app.S("id"), ["files"] = new JArray() };
            ContentVersions.Add(version);
            store.Save("contentVersions");
            return HostResponse.Json(new JObject { ["@odata.type"] = "#microsoft.graph.mobileAppContent", ["id"] = id }, 201);
        }

        /// <summary>Body { name, size, sizeEncrypted, manifest }: the file waits a moment for its storage address.</summary>
        private HostResponse CreateFile(HostRequest r)
        {
            var app = TypedApp(r);
            var version = app == null ? null : Version(r, app);
            if (version == null) return NotFound("contentVersion " + r.RouteValues["cv"]);
            var body = r.Json as JObject;
            if (body == null || string.IsNullOrEmpty(body.S("name")) || body["size"] == null || body["sizeEncrypted"] == null)
                return GraphError(400, "BadRequest", "A content file needs name, size and sizeEncrypted.");
            var file = new JObject
            {
                ["@odata.type"] = "#microsoft.graph.mobileAppContentFile",
                ["id"] = Guid.NewGuid().ToString(),
                ["name"] = body.S("name"),
                ["size"] = body["size"],
                ["sizeEncrypted"] = body["sizeEncrypted"],
                ["manifest"] = body["manifest"],
                ["createdDateTime"] = DateTime.UtcNow.ToString("o"),
                ["isCommitted"] = false,
                ["uploadState"] = "azureStorageUriRequestPending",
                ["azureStorageUri"] = null,
                ["readyAt"] = DateTime.UtcNow.Add(ProcessingDelay),
                ["sig"] = Guid.NewGuid().ToString("N")
            };
            ((JArray)version["files"]).Add(file);
            store.Save("contentVersions");
            return HostResponse.Json(Public(file, r), 201);
        }

        private HostResponse GetFile(HostRequest r)
        {
            var app = TypedApp(r);
            var version = app == null ? null : Version(r, app);
            var file = version?["files"].FirstOrDefault(f => f.S("id") == r.RouteValues["file"]) as JObject;
            if (file == null) return NotFound("contentFile " + r.RouteValues["file"]);
            Advance(file, r);
            return HostResponse.Json(Public(file, r));
        }

        /// <summary>Pending states become their outcome once their moment has passed.</summary>
        private void Advance(JObject file, HostRequest r)
        {
            if ((DateTime)file["readyAt"] > DateTime.UtcNow) return;
            switch (file.S("uploadState"))
            {
                case "azureStorageUriRequestPending":
                    file["uploadState"] = "azureStorageUriRequestSuccess";
                    file["azureStorageUri"] = $"{r.BaseUrl}blob/{file.S("id")}?sv=2019-02-02&sr=b&sp=rcw&se={DateTime.UtcNow.AddHours(1):yyyy-MM-ddTHH:mm:ssZ}&sig={file.S("sig")}";
                    file["azureStorageUriExpirationDateTime"] = DateTime.UtcNow.AddHours(1).ToString("o");
                    store.Save("contentVersions");
                    break;
                case "commitFilePending":
                    var failure = file.S("commitFailure");
                    file["uploadState"] = failure == null ? "commitFileSuccess" : "commitFileFailed";
                    file["isCommitted"] = failure == null;
                    store.Save("contentVersions");
                    break;
            }
        }

        private static JObject Public(JObject file, HostRequest r)
        {
            var copy = (JObject)file.DeepClone();
            foreach (var hidden in new[] { "readyAt", "sig", "fileEncryptionInfo", "commitFailure" })
                copy.Remove(hidden);
            return copy;
        }

        /// <summary>Body { fileEncryptionInfo }: the blob is checked against it, the outcome after a moment.</summary>
        private HostResponse CommitFile(HostRequest r)
        {
            var app = TypedApp(r);
            var version = app == null ? null : Version(r, app);
            var file = version?["files"].FirstOrDefault(f => f.S("id") == r.RouteValues["file"]) as JObject;
            if (file == null) return NotFound("contentFile " + r.RouteValues["file"]);
            if (file.S("uploadState") != "azureStorageUriRequestSuccess")
                return GraphError(400, "BadRequest", $"The file is in state {file.S("uploadState")}, not ready to commit.");
            var info = r.Json?["fileEncryptionInfo"] as JObject;
            if (info == null) return GraphError(400, "BadRequest", "fileEncryptionInfo is required.");
            file["fileEncryptionInfo"] = info.DeepClone();
            file["commitFailure"] = CheckBlob(file, info);
            file["uploadState"] = "commitFilePending";
            file["readyAt"] = DateTime.UtcNow.Add(ProcessingDelay);
            store.Save("contentVersions");
            return HostResponse.Status(204);
        }

        /// <summary>Null when the blob is what the encryption info says, else why not.</summary>
        private string CheckBlob(JObject file, JObject info)
        {
            if (!Blobs.TryGetValue(file.S("id"), out var blob)) return "No blob was uploaded.";
            if (blob.Length != (long)file["sizeEncrypted"]) return $"The blob holds {blob.Length} bytes, not {file["sizeEncrypted"]}.";
            try
            {
                byte[] B(string name) => Convert.FromBase64String(info.S(name) ?? "");
                var mac = new HMACSHA256(B("macKey")).ComputeHash(blob, 32, blob.Length - 32);
                if (!mac.SequenceEqual(blob.Take(32)) || !mac.SequenceEqual(B("mac"))) return "The MAC does not match.";
                if (!blob.Skip(32).Take(16).SequenceEqual(B("initializationVector"))) return "The IV does not match.";
                byte[] plain;
                using (var aes = Aes.Create())
                using (var decryptor = aes.CreateDecryptor(B("encryptionKey"), B("initializationVector")))
                    plain = decryptor.TransformFinalBlock(blob, 48, blob.Length - 48);
                if (plain.Length != (long)file["size"]) return $"The content is {plain.Length} bytes, not {file["size"]}.";
                using (var sha = SHA256.Create())
                    if (!sha.ComputeHash(plain).SequenceEqual(B("fileDigest"))) return "The file digest does not match.";
                return null;
            }
            catch (Exception ex) when (ex is CryptographicException || ex is FormatException)
            {
                return "The content does not decrypt: " + ex.Message;
            }
        }

        // ---- blob ----------------------------------------------------------------------------

        /// <summary>Put Block (comp=block&amp;blockid) and Put Block List (comp=blocklist), with the file's SAS signature.</summary>
        private HostResponse PutBlob(HostRequest r)
        {
            lock (sync)
            {
                var id = r.RouteValues["file"];
                var file = ContentVersions.SelectMany(v => v["files"]).FirstOrDefault(f => f.S("id") == id);
                // Only the sig value is compared with the one stored for the file. The se expiry,
                // sp permissions and sv version in the address are not checked, whereas Azure
                // Storage validates the signature over them and refuses an expired SAS.
                if (file == null || r.Q("sig") != file.S("sig"))
                    return HostResponse.Xml("<?xml version=\"1.0\" encoding=\"utf-8\"?><Error><Code>AuthenticationFailed</Code><Message>Signature did not match.</Message></Error>", 403);
                if (!blocks.TryGetValue(id, out var fileBlocks)) blocks[id] = fileBlocks = new Dictionary<string, byte[]>();
                // A PUT with no comp, which Azure Storage takes as a single-shot Put Blob upload,
                // gets 400 here, so uploads must go through Put Block and then Put Block List.
                switch (r.Q("comp"))
                {
                    case "block":
                        // Block ids are kept as sent. There is none of the check Azure makes that
                        // they are valid Base64 and of equal length within one blob.
                        var blockId = r.Q("blockid");
                        if (string.IsNullOrEmpty(blockId)) return HostResponse.Status(400, "Missing blockid");
                        fileBlocks[blockId] = r.Body;
                        return HostResponse.Status(201);
                    case "blocklist":
                        // Every child of the list's root element counts as a block id whatever its
                        // name, so Committed, Uncommitted and Latest are treated alike. Azure
                        // resolves each entry against the block list its element names.
                        var ids = XDocument.Parse(r.BodyText).Root.Elements().Select(e => e.Value).ToList();
                        if (ids.Any(b => !fileBlocks.ContainsKey(b))) return HostResponse.Status(400, "InvalidBlockList");
                        Blobs[id] = ids.SelectMany(b => fileBlocks[b]).ToArray();
                        // All staged blocks of the file are dropped after the commit. A later
                        // block list therefore cannot name the committed blob's blocks, as Azure
                        // allows through Committed or Latest entries; it gets InvalidBlockList
                        // instead.
                        blocks.Remove(id);
                        return HostResponse.Status(201);
                    default:
                        return HostResponse.Status(400, "Unsupported comp");
                }
            }
        }
    }
}
