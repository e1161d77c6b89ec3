// Stand-in for the Tanium server's REST API, as far as 019 TaniumPlugin calls it: session validate and
// management rights, Deploy temp files (POST with the size, then PUTs of base64 chunks), content sets
// (by name, create), software packages (validateOnly, create, get) and deployments. Every call needs a
// known API token in the "session" header. Users and computer groups come from
// data/tanium/{users,computer_groups}.json; content sets, temp files (their bytes under a folder of
// their own), software packages and deployments are kept.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Newtonsoft.Json.Linq;

namespace Welrotec.PatchPublisher.Stubs.Hosts
{
    public sealed class TaniumHost
    {
        private const string Deploy = "/plugin/products/deploy/v1";
        private static readonly string[] OperationTypes = { "install", "update", "uninstall" };
        private static readonly string[] DeploymentOperations = { "install", "update", "installOrUpdate", "uninstall" };
        private readonly DataStore store;
        private readonly string fileDir;
        private readonly object sync = new object();

        /// <param name="saveDir">The hosts' save folder: uploaded bytes are kept under its tanium/files; without one, under a new temp folder.</param>
        public TaniumHost(DataStore store, string saveDir = null)
        {
            this.store = store;
            fileDir = string.IsNullOrEmpty(saveDir)
                ? Path.Combine(Path.GetTempPath(), "tanium-host-" + Guid.NewGuid().ToString("N"))
                : Path.Combine(saveDir, "tanium", "files");
        }

        /// <summary>Where the uploaded bytes are kept, one file per temp file id.</summary>
        public string FileDir => fileDir;
        /// <summary>Records { id, name, token, computer_group_ids: [ids the user may target] }.</summary>
        public JArray Users => store.Array("users");
        /// <summary>Records { id, name }.</summary>
        public JArray ComputerGroups => store.Array("computer_groups");
        /// <summary>Records { id, name, description }.</summary>
        public JArray ContentSets => store.Array("content_sets");
        /// <summary>Records { id, size, receivedSize, chunks: [decoded sizes, in order], sha256 (once complete), created }.</summary>
        public JArray TempFiles => store.Array("tempfiles");
        /// <summary>The package bodies as sent, plus id, allFilesCachedOnTaniumServer, createdBy, created.</summary>
        public JArray SoftwarePackages => store.Array("software_packages");
        /// <summary>The deployment bodies as sent, plus id, createdBy, created.</summary>
        public JArray Deployments => store.Array("deployments");

        public void Map(HostServer server)
        {
            server.Map("POST", "/api/v2/session/validate", Validate);
            server.Map("GET", "/api/v2/session/management_rights", r => Authorized(r, u => ManagementRights(u)));
            server.Map("GET", "/api/v2/content_sets/by-name/{name}", r => Authorized(r, u => ContentSetByName(r)));
            server.Map("POST", "/api/v2/content_sets", r => Authorized(r, u => CreateContentSet(r)));
            server.Map("POST", Deploy + "/tempfiles", r => Authorized(r, u => CreateTempFile(r)));
            server.Map("PUT", Deploy + "/tempfiles/{id}", r => Authorized(r, u => UploadChunk(r)));
            server.Map("POST", Deploy + "/software-packages", r => Authorized(r, u => CreateSoftwarePackage(r, u)));
            server.Map("GET", Deploy + "/software-packages/{id}", r => Authorized(r, u => SoftwarePackage(r)));
            server.Map("POST", Deploy + "/deployments", r => Authorized(r, u => CreateDeployment(r, u)));
        }

        /// <summary>
        /// Tokens here are matched against the users file and never expire, unlike a real Tanium
        /// server, where API tokens and session tokens lapse after a set time.
        /// </summary>
        private JToken User(string token) =>
            string.IsNullOrEmpty(token) ? null : Users.FirstOrDefault(u => u.S("token") == token);

        private HostResponse Authorized(HostRequest r, Func<JToken, HostResponse> handler)
        {
            lock (sync)
            {
                var user = User(r.Header("session"));
                return user == null ? Text("Not authorized: unknown or missing session token.", 403) : handler(user);
            }
        }

        /// <summary>The body's session (and the header's) must be a known token.</summary>
        private HostResponse Validate(HostRequest r)
        {
            lock (sync)
            {
                var token = r.Json?.S("session");
                var user = User(token);
                if (user == null || r.Header("session") != token)
                    return Text("Not authorized: the session is not valid.", 403);
                return Data(new JObject { ["session"] = token, ["user"] = new JObject { ["id"] = user["id"], ["name"] = user["name"] } });
            }
        }

        /// <summary>The computer groups the user may target.</summary>
        private HostResponse ManagementRights(JToken user)
        {
            var allowed = new HashSet<int>((user["computer_group_ids"] as JArray ?? new JArray()).Select(i => (int)i));
            return Data(new JArray(ComputerGroups.Where(g => allowed.Contains(g.I("id"))).Select(g => g.DeepClone())));
        }

        private HostResponse ContentSetByName(HostRequest r)
        {
            var name = r.RouteValues["name"];
            var set = ContentSets.FirstOrDefault(c => string.Equals(c.S("name"), name, StringComparison.OrdinalIgnoreCase));
            return set == null ? Text($"Content set \"{name}\" not found.", 404) : Data(set.DeepClone());
        }

        private HostResponse CreateContentSet(HostRequest r)
        {
            var name = r.Json?.S("name");
            if (string.IsNullOrWhiteSpace(name))
                return Text("A content set needs a name.", 400);
            if (ContentSets.Any(c => string.Equals(c.S("name"), name, StringComparison.OrdinalIgnoreCase)))
                return Text($"Content set \"{name}\" already exists.", 409);
            var set = new JObject { ["id"] = NextId(ContentSets), ["name"] = name, ["description"] = r.Json.S("description") ?? "" };
            ContentSets.Add(set);
            store.Save("content_sets");
            return Data(set.DeepClone());
        }

        /// <summary>Body { size }: announces a file whose bytes follow in PUTs.</summary>
        private HostResponse CreateTempFile(HostRequest r)
        {
            var size = r.Json?["size"];
            if (size == null || size.Type != JTokenType.Integer || (long)size < 0)
                return Errors("A temp file needs a size in bytes.");
            var file = new JObject
            {
                ["id"] = Guid.NewGuid().ToString("N"),
                ["size"] = (long)size,
                ["receivedSize"] = 0L,
                ["chunks"] = new JArray(),
                ["created"] = J.Now(),
            };
            TempFiles.Add(file);
            store.Save("tempfiles");
            return Data(Progress(file));
        }

        /// <summary>A text body of base64: the next bytes of the file, appended to what came before.</summary>
        private HostResponse UploadChunk(HostRequest r)
        {
            var file = TempFiles.FirstOrDefault(f => f.S("id") == r.RouteValues["id"]);
            if (file == null)
                return Errors($"Temp file {r.RouteValues["id"]} not found.", 404);
            byte[] bytes;
            try { bytes = Convert.FromBase64String(r.BodyText.Trim()); }
            catch (FormatException) { return Errors("The chunk is not base64 text."); }
            var size = (long)file["size"];
            var received = (long)file["receivedSize"];
            if (received + bytes.Length > size)
                return Errors($"The chunk of {bytes.Length} bytes runs past the announced size ({received} of {size} received).");
            Directory.CreateDirectory(fileDir);
            var path = Path.Combine(fileDir, file.S("id"));
            using (var stream = new FileStream(path, FileMode.Append, FileAccess.Write))
                stream.Write(bytes, 0, bytes.Length);
            file["receivedSize"] = received + bytes.Length;
            ((JArray)file["chunks"]).Add(bytes.Length);
            if (received + bytes.Length == size)
                using (var sha = SHA256.Create())
                using (var stream = File.OpenRead(path))
                    file["sha256"] = BitConverter.ToString(sha.ComputeHash(stream)).Replace("-", "").ToLowerInvariant();
            store.Save("tempfiles");
            return Data(Progress(file));
        }

        private static JObject Progress(JToken file)
        {
            var size = (long)file["size"];
            var received = (long)file["receivedSize"];
            return new JObject
            {
                ["id"] = file["id"],
                ["size"] = size,
                ["receivedSize"] = received,
                ["uploadProgress"] = size == 0 ? 1.0 : (double)received / size,
            };
        }

        /// <summary>Checks the package; with validateOnly=true answers the checked body, else keeps it under a new id.</summary>
        private HostResponse CreateSoftwarePackage(HostRequest r, JToken user)
        {
            if (!(r.Json is JObject body))
                return Errors("The body is not a JSON object.");
            var problems = new List<string>();
            foreach (var name in new[] { "productName", "productVendor", "productVersion", "platform" })
                if (string.IsNullOrWhiteSpace(body.S(name)))
                    problems.Add($"{name} is required.");
            if (!ContentSets.Any(c => c.I("id") == body.I("contentSetId", -1)))
                problems.Add($"Content set {body.S("contentSetId")} does not exist.");
            var files = body["files"] as JArray;
            if (files == null || files.Count == 0)
                problems.Add("A package needs at least one file.");
            foreach (var f in files ?? new JArray())
                problems.AddRange(CheckFile(f));
            var operations = body["deployOperations"] as JArray;
            if (operations == null || operations.Count == 0)
                problems.Add("A package needs at least one deploy operation.");
            foreach (var op in operations ?? new JArray())
            {
                if (!OperationTypes.Contains(op.S("type")))
                    problems.Add($"Deploy operation \"{op.S("name")}\" has an unknown type \"{op.S("type")}\".");
                var steps = op["steps"] as JArray;
                if (steps == null || steps.Count == 0 || steps.Any(s => string.IsNullOrWhiteSpace(s.S("commandLine"))))
                    problems.Add($"Deploy operation \"{op.S("name")}\" needs steps with a command line.");
            }
            foreach (var rule in new[] { "requiredSoftware", "installVerification", "updateDetection" })
                foreach (var filter in Filters(body[rule]))
                    if (string.IsNullOrWhiteSpace(filter.S("field")) || string.IsNullOrWhiteSpace(filter.S("operator")))
                        problems.Add($"A filter of {rule} needs a field and an operator.");
            if (problems.Count == 0 && SoftwarePackages.Any(p => p.S("productName") == body.S("productName")
                    && p.S("productVersion") == body.S("productVersion") && p.S("platform") == body.S("platform")))
                problems.Add($"A package \"{body.S("productName")}\" {body.S("productVersion")} already exists.");
            if (problems.Count > 0)
                return Errors(problems.ToArray());

            var package = (JObject)body.DeepClone();
            if (string.Equals(r.Q("validateOnly"), "true", StringComparison.OrdinalIgnoreCase))
                return Data(package);
            package["id"] = NextId(SoftwarePackages);
            // Every file is one that was uploaded whole, so the server holds them all.
            package["allFilesCachedOnTaniumServer"] = true;
            package["createdBy"] = user["name"];
            package["created"] = J.Now();
            SoftwarePackages.Add(package);
            store.Save("software_packages");
            return Data(package.DeepClone());
        }

        private IEnumerable<string> CheckFile(JToken f)
        {
            var type = f.S("type");
            if (type != "local-file")
            {
                if (type != "remote-file" && type != "remote-folder")
                    yield return $"File \"{f.S("name")}\" has an unknown type \"{type}\".";
                yield break;
            }
            var temp = TempFiles.FirstOrDefault(t => t.S("id") == f.S("id"));
            if (temp == null)
                yield return $"File \"{f.S("name")}\": temp file {f.S("id")} does not exist.";
            else if (temp.S("sha256") == null)
                yield return $"File \"{f.S("name")}\": temp file {f.S("id")} is not uploaded whole ({temp.S("receivedSize")} of {temp.S("size")} bytes).";
            else if (temp.S("size") != f.S("size") || !string.Equals(temp.S("sha256"), f.S("sha256"), StringComparison.OrdinalIgnoreCase))
                yield return $"File \"{f.S("name")}\": size or sha256 differ from the uploaded temp file.";
        }

        private static IEnumerable<JToken> Filters(JToken group)
        {
            if (group == null || group.Type != JTokenType.Object)
                yield break;
            if (group["filter"] is JObject filter)
                yield return filter;
            foreach (var sub in group["subGroups"] as JArray ?? new JArray())
                foreach (var f in Filters(sub))
                    yield return f;
        }

        private HostResponse SoftwarePackage(HostRequest r)
        {
            var package = SoftwarePackages.FirstOrDefault(p => p.S("id") == r.RouteValues["id"]);
            return package == null ? Errors($"Software package {r.RouteValues["id"]} not found.", 404) : Data(package.DeepClone());
        }

        /// <summary>A deployment of a kept package to computer groups the user may target.</summary>
        private HostResponse CreateDeployment(HostRequest r, JToken user)
        {
            if (!(r.Json is JObject body))
                return Errors("The body is not a JSON object.");
            var problems = new List<string>();
            if (string.IsNullOrWhiteSpace(body.S("name")))
                problems.Add("name is required.");
            var package = SoftwarePackages.FirstOrDefault(p => p.I("id") == body.I("softwarePackageId", -1));
            if (package == null)
                problems.Add($"Software package {body.S("softwarePackageId")} does not exist.");
            if (!ContentSets.Any(c => c.I("id") == body.I("contentSetId", -1)))
                problems.Add($"Content set {body.S("contentSetId")} does not exist.");
            if (!DeploymentOperations.Contains(body.S("operation")))
                problems.Add($"Unknown operation \"{body.S("operation")}\".");
            if (body.S("type") != "ongoing" && body.S("type") != "single")
                problems.Add($"Unknown deployment type \"{body.S("type")}\".");
            if (body["startTime"] == null || !DateTime.TryParse(body.S("startTime"), out _))
                problems.Add("startTime is required.");
            var groups = (body["target"]?["computerGroupIds"] as JArray)?.Select(i => (int)i).ToList() ?? new List<int>();
            if (groups.Count == 0)
                problems.Add("A deployment needs at least one computer group.");
            var allowed = (user["computer_group_ids"] as JArray ?? new JArray()).Select(i => (int)i).ToList();
            foreach (var id in groups)
                if (!ComputerGroups.Any(g => g.I("id") == id))
                    problems.Add($"Computer group {id} does not exist.");
                else if (!allowed.Contains(id))
                    problems.Add($"User {user.S("name")} may not target computer group {id}.");
            if (problems.Count > 0)
                return Errors(problems.ToArray());

            var deployment = (JObject)body.DeepClone();
            deployment["id"] = NextId(Deployments);
            deployment["createdBy"] = user["name"];
            deployment["created"] = J.Now();
            Deployments.Add(deployment);
            store.Save("deployments");
            return Data(deployment.DeepClone());
        }

        private static int NextId(JArray records) => records.Count == 0 ? 1 : records.Max(x => x.I("id")) + 1;

        private static HostResponse Data(JToken data) => HostResponse.Json(new JObject { ["data"] = data });

        /// <summary>The core API's error answer.</summary>
        private static HostResponse Text(string text, int status) => HostResponse.Json(new JObject { ["text"] = text }, status);

        /// <summary>The Deploy module's error answer: one record per problem.</summary>
        private static HostResponse Errors(string description, int status = 400) => Errors(new[] { description }, status);

        private static HostResponse Errors(string[] descriptions, int status = 400) =>
            HostResponse.Json(new JObject { ["errors"] = new JArray(descriptions.Select(d => new JObject { ["description"] = d })) }, status);
    }
}
