// Stand-in for ConfigMgr's AdminService (the SMS provider's REST API), as far as 013 ConfigManagerPlugin
// and the 006 SCCM views call it: /AdminService/v1.0/$metadata and the WMI route /AdminService/wmi/<class>
// with OData $filter/$select/$orderby/$skip/$top/$count, behind basic credentials (data/configmgr/users.json).
// The site (SMS_Identification.GetSiteID), collections, distribution points and groups come from
// data/configmgr; applications, deployments, content packages and their distributions are kept from what
// it is sent, with the provider's rules: unique application names, content found at its source path,
// retire before delete, old revisions before the latest, no delete or retire under a deployment.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;

namespace Welrotec.PatchPublisher.Stubs.Hosts
{
    public sealed class ConfigMgrHost
    {
        /// <summary>WMI class -> (store name, key property). Classes without a key are list-only.</summary>
        private static readonly Dictionary<string, (string Store, string Key)> Classes =
            new Dictionary<string, (string, string)>(StringComparer.OrdinalIgnoreCase)
            {
                ["SMS_Application"] = ("applications", "CI_ID"),
                ["SMS_ApplicationAssignment"] = ("assignments", "AssignmentID"),
                ["SMS_ObjectContentInfo"] = ("contentinfo", null),
                ["SMS_ContentPackage"] = ("contentpackages", "PackageID"),
                ["SMS_Collection"] = ("collections", "CollectionID"),
                ["SMS_DistributionPointInfo"] = ("distributionpoints", null),
                ["SMS_DistributionPointGroup"] = ("dpgroups", "GroupID"),
                ["SMS_DistributionPoint"] = ("distributions", null),
                ["SMS_DPGroupContentInfo"] = ("dpgroupcontent", null),
            };

        private readonly DataStore store;
        private readonly object sync = new object();

        public ConfigMgrHost(DataStore store) { this.store = store; }

        /// <summary>{ UserName (DOMAIN\user), Password }.</summary>
        public JArray Users => store.Array("users");
        /// <summary>{ SiteCode, SiteID, SiteName }.</summary>
        public JObject Site => store.Object("site");
        public JArray Applications => store.Array("applications");
        public JArray Assignments => store.Array("assignments");
        public JArray ContentPackages => store.Array("contentpackages");
        /// <summary>Package distributions to points: { PackageID, NALPath, SiteCode }.</summary>
        public JArray Distributions => store.Array("distributions");
        /// <summary>Packages added to groups: { GroupID, PackageID }.</summary>
        public JArray GroupContent => store.Array("dpgroupcontent");

        public void Map(HostServer server)
        {
            server.Map("GET", "/AdminService/v1.0/$metadata", r => Authorized(r, Metadata));
            server.Map("*", "/AdminService/wmi/*", r => Authorized(r, () => Wmi(r)));
        }

        private HostResponse Authorized(HostRequest r, Func<HostResponse> handler)
        {
            var auth = r.Header("Authorization") ?? "";
            if (auth.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
            {
                string pair;
                try { pair = Encoding.UTF8.GetString(Convert.FromBase64String(auth.Substring(6).Trim())); }
                catch (FormatException) { pair = ""; }
                var colon = pair.IndexOf(':');
                var user = colon < 0 ? pair : pair.Substring(0, colon);
                var password = colon < 0 ? "" : pair.Substring(colon + 1);
                lock (sync)
                {
                    if (Users.Any(u => SameUser(u.S("UserName"), user) && u.S("Password") == password))
                        return handler();
                }
            }
            var challenge = HostResponse.Json(Error("Unauthorized"), 401);
            challenge.Headers["WWW-Authenticate"] = "Basic realm=\"AdminService\"";
            return challenge;
        }

        /// <summary>"DOMAIN\user" matches itself, and a user sent without a domain matches its name part.</summary>
        private static bool SameUser(string known, string sent)
        {
            if (known == null || string.IsNullOrEmpty(sent)) return false;
            if (string.Equals(known, sent, StringComparison.OrdinalIgnoreCase)) return true;
            return !sent.Contains("\\") && string.Equals(known.Substring(known.IndexOf('\\') + 1), sent, StringComparison.OrdinalIgnoreCase);
        }

        private HostResponse Metadata()
        {
            XNamespace edmx = "http://docs.oasis-open.org/odata/ns/edmx";
            XNamespace edm = "http://docs.oasis-open.org/odata/ns/edm";
            // The schema built here holds only the entity container, so each EntitySet names an
            // AdminService type that is never declared. The metadata document of a real OData
            // service also declares every EntityType with its key and properties.
            var container = new XElement(edm + "EntityContainer", new XAttribute("Name", "Container"),
                Classes.Keys.Concat(new[] { "SMS_Identification" }).Select(c =>
                    new XElement(edm + "EntitySet", new XAttribute("Name", c), new XAttribute("EntityType", "AdminService." + c))));
            var doc = new XDocument(new XDeclaration("1.0", "utf-8", null), new XElement(edmx + "Edmx", new XAttribute("Version", "4.0"), new XAttribute(XNamespace.Xmlns + "edmx", edmx),
                new XElement(edmx + "DataServices", new XElement(edm + "Schema", new XAttribute("Namespace", "AdminService"), container))));
            return HostResponse.Xml(doc.Declaration + doc.ToString());
        }

        private static JObject Error(string message, int code = 0) =>
            new JObject { ["error"] = new JObject { ["code"] = code.ToString(), ["message"] = message } };

        private static HostResponse Fail(int status, string message) => HostResponse.Json(Error(message, status), status);

        private static JObject WithContext(HostRequest r, string cls, JObject body)
        {
            body.AddFirst(new JProperty("@odata.context", $"{r.BaseUrl}AdminService/wmi/$metadata#{cls}"));
            return body;
        }

        // ---- routing: <Class>[.Function][(key)][/AdminService.Action]

        private static readonly Regex Segment = new Regex(@"^(?<cls>[A-Za-z_]+)(\.(?<fn>\w+))?(\((?<key>.*)\))?$");

        private HostResponse Wmi(HostRequest r)
        {
            var parts = r.RouteValues["*"].Split(new[] { '/' }, 2);
            var m = Segment.Match(parts[0]);
            if (!m.Success) return Fail(404, $"Invalid path {r.Path}");
            var cls = m.Groups["cls"].Value;
            var fn = m.Groups["fn"].Success ? m.Groups["fn"].Value : null;
            var key = m.Groups["key"].Success ? KeyValue(m.Groups["key"].Value) : null;
            var action = parts.Length > 1 ? parts[1] : null;
            if (action != null && action.StartsWith("AdminService.", StringComparison.OrdinalIgnoreCase))
                action = action.Substring("AdminService.".Length);

            lock (sync)
            {
                if (cls.Equals("SMS_Identification", StringComparison.OrdinalIgnoreCase) && "GetSiteID".Equals(fn, StringComparison.OrdinalIgnoreCase))
                    return HostResponse.Json(WithContext(r, "Edm.String", new JObject { ["SiteID"] = Site.S("SiteID") }));
                if (fn != null || !Classes.TryGetValue(cls, out var info))
                    return Fail(404, $"Invalid class or function {parts[0]}");

                if (action != null)
                {
                    if (!r.Method.Equals("POST", StringComparison.OrdinalIgnoreCase) || key == null)
                        return Fail(405, $"{action} needs POST on one instance");
                    if (cls.Equals("SMS_Application", StringComparison.OrdinalIgnoreCase) && action.Equals("SetIsExpired", StringComparison.OrdinalIgnoreCase))
                        return SetIsExpired(key, r.Json);
                    if (cls.Equals("SMS_ContentPackage", StringComparison.OrdinalIgnoreCase) && action.Equals("AddDistributionPoints", StringComparison.OrdinalIgnoreCase))
                        return AddDistributionPoints(key, r.Json);
                    if (cls.Equals("SMS_DistributionPointGroup", StringComparison.OrdinalIgnoreCase) && action.Equals("AddPackages", StringComparison.OrdinalIgnoreCase))
                        return AddPackages(key, r.Json);
                    return Fail(404, $"{cls} has no method {action}");
                }

                var rows = store.Array(info.Store);
                switch (r.Method.ToUpperInvariant())
                {
                    case "GET":
                        if (key == null)
                            return ListRows(r, cls, rows);
                        var one = Find(rows, info.Key, key);
                        return one == null ? Fail(404, $"{cls}({key}) not found")
                            : HostResponse.Json(WithContext(r, cls, new JObject { ["value"] = new JArray(one.DeepClone()) }));
                    case "POST":
                        if (key != null) return Fail(405, "POST goes to the class");
                        if (r.Json is JObject body)
                        {
                            if (cls.Equals("SMS_Application", StringComparison.OrdinalIgnoreCase)) return CreateApplication(r, body);
                            if (cls.Equals("SMS_ApplicationAssignment", StringComparison.OrdinalIgnoreCase)) return CreateAssignment(r, body);
                            return Fail(405, $"{cls} cannot be created here");
                        }
                        return Fail(400, "The body is not a JSON object");
                    case "DELETE":
                        if (key == null) return Fail(405, "DELETE needs one instance");
                        if (cls.Equals("SMS_Application", StringComparison.OrdinalIgnoreCase)) return DeleteApplication(key);
                        if (cls.Equals("SMS_ApplicationAssignment", StringComparison.OrdinalIgnoreCase)) return DeleteAssignment(key);
                        return Fail(405, $"{cls} cannot be deleted here");
                    default:
                        return Fail(405, $"{r.Method} is not supported");
                }
            }
        }

        /// <summary>"5", "PackageID='PS100001'" or "'x'" -> the bare value.</summary>
        private static string KeyValue(string raw)
        {
            var eq = raw.IndexOf('=');
            var v = (eq < 0 ? raw : raw.Substring(eq + 1)).Trim();
            if (v.Length >= 2 && v[0] == '\'' && v[v.Length - 1] == '\'')
                v = v.Substring(1, v.Length - 2).Replace("''", "'");
            return v;
        }

        private static JObject Find(JArray rows, string keyName, string key) =>
            keyName == null ? null : rows.OfType<JObject>().FirstOrDefault(o => string.Equals(o.S(keyName), key, StringComparison.OrdinalIgnoreCase));

        private HostResponse ListRows(HostRequest r, string cls, JArray rows)
        {
            IEnumerable<JObject> result = rows.OfType<JObject>();
            var filter = r.Q("$filter");
            if (!string.IsNullOrWhiteSpace(filter))
            {
                Func<Scope, object> predicate;
                try { predicate = new ODataFilter(filter).Parse(); }
                catch (FormatException ex) { return Fail(400, $"Invalid $filter '{filter}': {ex.Message}"); }
                result = result.Where(o => ODataFilter.Truthy(predicate(new Scope(o))));
            }
            var orderby = r.Q("$orderby");
            if (!string.IsNullOrWhiteSpace(orderby))
            {
                IOrderedEnumerable<JObject> ordered = null;
                foreach (var clause in orderby.Split(','))
                {
                    var bits = clause.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    var prop = bits[0];
                    var desc = bits.Length > 1 && bits[1].Equals("desc", StringComparison.OrdinalIgnoreCase);
                    Func<JObject, object> sel = o => ODataFilter.Plain(o.GetValue(prop, StringComparison.OrdinalIgnoreCase));
                    var cmp = Comparer<object>.Create(ODataFilter.Compare);
                    ordered = ordered == null
                        ? (desc ? result.OrderByDescending(sel, cmp) : result.OrderBy(sel, cmp))
                        : (desc ? ordered.ThenByDescending(sel, cmp) : ordered.ThenBy(sel, cmp));
                }
                result = ordered;
            }
            var list = result.ToList();
            var total = list.Count;
            if (int.TryParse(r.Q("$skip"), out var skip)) list = list.Skip(skip).ToList();
            if (int.TryParse(r.Q("$top"), out var top)) list = list.Take(top).ToList();
            var select = r.Q("$select");
            var fields = string.IsNullOrWhiteSpace(select) ? null : select.Split(',').Select(s => s.Trim()).ToList();
            var value = new JArray(list.Select(o => fields == null ? o.DeepClone()
                : new JObject(fields.Select(f => o.Property(f, StringComparison.OrdinalIgnoreCase)).Where(p => p != null).Select(p => new JProperty(p.Name, p.Value.DeepClone())))));
            var body = new JObject();
            if (J.Flag(r.Q("$count"))) body["@odata.count"] = total;
            body["value"] = value;
            return HostResponse.Json(WithContext(r, cls, body));
        }

        // ---- applications

        private static readonly XNamespace Digest = "http://schemas.microsoft.com/SystemCenterConfigurationManager/2009/AppMgmtDigest";

        private HostResponse CreateApplication(HostRequest r, JObject sent)
        {
            var name = sent.S("LocalizedDisplayName");
            var model = sent.S("ModelName");
            if (string.IsNullOrWhiteSpace(name)) return Fail(400, "LocalizedDisplayName is required");
            if (string.IsNullOrWhiteSpace(model)) return Fail(400, "ModelName is required");
            if (Applications.OfType<JObject>().Any(a => !string.Equals(a.S("ModelName"), model, StringComparison.OrdinalIgnoreCase)
                                                        && string.Equals(a.S("LocalizedDisplayName"), name, StringComparison.OrdinalIgnoreCase)))
                return Fail(409, $"An application with the name '{name}' already exists");

            XDocument sdm;
            try { sdm = XDocument.Parse(sent.S("SDMPackageXML") ?? ""); }
            catch (Exception ex) { return Fail(400, $"SDMPackageXML is not valid: {ex.Message}"); }
            var contents = sdm.Descendants(Digest + "Content").Where(c => c.Element(Digest + "Location") != null).ToList();
            foreach (var content in contents)
            {
                var location = content.Element(Digest + "Location").Value.Trim();
                if (!Directory.Exists(location))
                    return Fail(400, $"The content source path '{location}' cannot be reached");
                foreach (var file in content.Elements(Digest + "File"))
                {
                    var fileName = (string)file.Attribute("Name") ?? "";
                    if (!File.Exists(Path.Combine(location, fileName.Replace('\\', Path.DirectorySeparatorChar))))
                        return Fail(400, $"The content file '{fileName}' is not in '{location}'");
                }
            }

            var revisions = Applications.OfType<JObject>().Where(a => string.Equals(a.S("ModelName"), model, StringComparison.OrdinalIgnoreCase)).ToList();
            foreach (var old in revisions) old["IsLatest"] = false;
            var app = (JObject)sent.DeepClone();
            app.Remove("@odata.context");
            app["CI_ID"] = NextNumber("CI_ID", Applications, "CI_ID", 16777216);
            if (string.IsNullOrEmpty(app.S("CI_UniqueID"))) app["CI_UniqueID"] = model;
            app["SDMPackageVersion"] = revisions.Count == 0 ? 1 : revisions.Max(a => a.I("SDMPackageVersion")) + 1;
            app["IsLatest"] = true;
            app["IsExpired"] = false;
            app["IsSuperseded"] = false;
            if (app["IsEnabled"] == null) app["IsEnabled"] = true;
            app["DateCreated"] = DateTime.UtcNow;
            Applications.Add(app);

            // An application with content gets one content package (the provider's PackageType 8).
            if (contents.Count > 0 && !ContentPackages.OfType<JObject>().Any(p => string.Equals(p.S("SecurityKey"), model, StringComparison.OrdinalIgnoreCase)))
            {
                var siteCode = Site.S("SiteCode") ?? "XYZ";
                var next = NextNumber("PackageID", new JArray(), "PackageID", 1);
                var packageId = siteCode + next.ToString("X" + Math.Max(1, 8 - siteCode.Length));
                ContentPackages.Add(new JObject
                {
                    ["PackageID"] = packageId, ["Name"] = name, ["SecurityKey"] = model, ["PackageType"] = 8,
                    ["ObjectID"] = model, ["SourcePath"] = contents[0].Element(Digest + "Location").Value.Trim()
                });
                store.Array("contentinfo").Add(new JObject { ["PackageID"] = packageId, ["ObjectID"] = model, ["ObjectType"] = 31 });
            }
            store.Save("applications", "contentpackages", "contentinfo");
            var answer = HostResponse.Json(WithContext(r, "SMS_Application", (JObject)app.DeepClone()), 201);
            return answer;
        }

        /// <summary>The next id of a kind; ids are never handed out twice, also after a delete.</summary>
        private int NextNumber(string kind, JArray rows, string prop, int start)
        {
            var counters = store.Object("counters");
            var next = Math.Max(Math.Max(start, counters.I(kind) + 1), rows.OfType<JObject>().Select(o => o.I(prop)).DefaultIfEmpty(0).Max() + 1);
            counters[kind] = next;
            store.Save("counters");
            return next;
        }

        private bool HasDeployment(int ciId) =>
            Assignments.OfType<JObject>().Any(a => (a["AssignedCIs"] as JArray)?.Any(c => c.Type == JTokenType.Integer && (int)c == ciId) == true);

        private HostResponse SetIsExpired(string key, JToken body)
        {
            var app = Find(Applications, "CI_ID", key);
            if (app == null) return Fail(404, $"SMS_Application({key}) not found");
            var expired = body?["IsExpired"];
            if (expired == null || expired.Type != JTokenType.Boolean) return Fail(400, "IsExpired (true or false) is required");
            var revisions = Applications.OfType<JObject>().Where(a => string.Equals(a.S("ModelName"), app.S("ModelName"), StringComparison.OrdinalIgnoreCase)).ToList();
            if ((bool)expired && revisions.Any(a => HasDeployment(a.I("CI_ID"))))
                return Fail(409, "The application has active deployments and cannot be retired");
            foreach (var rev in revisions) rev["IsExpired"] = (bool)expired;
            store.Save("applications");
            return HostResponse.Json(new JObject { ["ReturnValue"] = 0 });
        }

        private HostResponse DeleteApplication(string key)
        {
            var app = Find(Applications, "CI_ID", key);
            if (app == null) return Fail(404, $"SMS_Application({key}) not found");
            var ciId = app.I("CI_ID");
            var model = app.S("ModelName");
            if (HasDeployment(ciId))
                return Fail(500, "The application has deployments; delete them first");
            var others = Applications.OfType<JObject>().Where(a => a != app && string.Equals(a.S("ModelName"), model, StringComparison.OrdinalIgnoreCase)).ToList();
            if (app.B("IsLatest") && !app.B("IsExpired"))
                return Fail(500, "Cannot delete an active application; retire it (IsExpired) first");
            if (app.B("IsLatest") && others.Count > 0)
                return Fail(500, "The latest version is not last: delete the older revisions first");
            app.Remove();
            if (others.Count == 0)
            {
                foreach (var package in ContentPackages.OfType<JObject>().Where(p => string.Equals(p.S("SecurityKey"), model, StringComparison.OrdinalIgnoreCase)).ToList())
                {
                    var id = package.S("PackageID");
                    package.Remove();
                    foreach (var row in store.Array("contentinfo").Concat(Distributions).Concat(GroupContent).OfType<JObject>()
                                 .Where(o => string.Equals(o.S("PackageID"), id, StringComparison.OrdinalIgnoreCase)).ToList())
                        row.Remove();
                }
            }
            store.Save("applications", "contentpackages", "contentinfo", "distributions", "dpgroupcontent");
            return HostResponse.Status(204);
        }

        // ---- deployments

        private HostResponse CreateAssignment(HostRequest r, JObject sent)
        {
            if (string.IsNullOrWhiteSpace(sent.S("AssignmentName"))) return Fail(400, "AssignmentName is required");
            var collection = Find(store.Array("collections"), "CollectionID", sent.S("TargetCollectionID") ?? "");
            if (collection == null) return Fail(400, $"Collection '{sent.S("TargetCollectionID")}' does not exist");
            var cis = (sent["AssignedCIs"] as JArray)?.Select(c => (int?)c).ToList();
            if (cis == null || cis.Count == 0) return Fail(400, "AssignedCIs is required");
            foreach (var ci in cis)
            {
                var app = Find(Applications, "CI_ID", ci?.ToString() ?? "");
                if (app == null) return Fail(400, $"Application CI_ID {ci} does not exist");
                if (app.B("IsExpired")) return Fail(400, $"Application CI_ID {ci} is retired");
            }
            var assignment = (JObject)sent.DeepClone();
            assignment["AssignmentID"] = NextNumber("AssignmentID", Assignments, "AssignmentID", 16777216);
            assignment["CollectionName"] = collection.S("Name");
            assignment["CreationTime"] = DateTime.UtcNow;
            Assignments.Add(assignment);
            store.Save("assignments");
            return HostResponse.Json(WithContext(r, "SMS_ApplicationAssignment", (JObject)assignment.DeepClone()), 201);
        }

        private HostResponse DeleteAssignment(string key)
        {
            var assignment = Find(Assignments, "AssignmentID", key);
            if (assignment == null) return Fail(404, $"SMS_ApplicationAssignment({key}) not found");
            assignment.Remove();
            store.Save("assignments");
            return HostResponse.Status(204);
        }

        // ---- content distribution

        /// <summary>The site code inside a NAL path's ["SMS_SITE=XYZ"] part.</summary>
        private static string NalSite(string nal)
        {
            var m = Regex.Match(nal ?? "", "SMS_SITE=([^\"\\]]+)", RegexOptions.IgnoreCase);
            return m.Success ? m.Groups[1].Value : null;
        }

        private HostResponse AddDistributionPoints(string packageId, JToken body)
        {
            var package = Find(ContentPackages, "PackageID", packageId);
            if (package == null) return Fail(404, $"SMS_ContentPackage({packageId}) not found");
            var nals = (body?["NALPath"] as JArray)?.Select(t => t.ToString()).ToList();
            var sites = (body?["SiteCode"] as JArray)?.Select(t => t.ToString()).ToList() ?? new List<string>();
            if (nals == null || nals.Count == 0) return Fail(400, "NALPath is required");
            var points = store.Array("distributionpoints").OfType<JObject>().ToList();
            foreach (var nal in nals)
            {
                var point = points.FirstOrDefault(p => string.Equals(p.S("NALPath"), nal, StringComparison.OrdinalIgnoreCase));
                if (point == null) return Fail(400, $"Unknown distribution point {nal}");
                var site = point.S("SiteCode") ?? NalSite(nal);
                if (!sites.Contains(site, StringComparer.OrdinalIgnoreCase))
                    return Fail(400, $"Distribution point {nal} belongs to site {site}, which is not in SiteCode");
            }
            foreach (var nal in nals)
            {
                if (Distributions.OfType<JObject>().Any(d => d.S("PackageID") == package.S("PackageID") && string.Equals(d.S("NALPath"), nal, StringComparison.OrdinalIgnoreCase)))
                    continue;
                var point = points.First(p => string.Equals(p.S("NALPath"), nal, StringComparison.OrdinalIgnoreCase));
                Distributions.Add(new JObject { ["PackageID"] = package.S("PackageID"), ["NALPath"] = point.S("NALPath"), ["SiteCode"] = point.S("SiteCode"), ["ServerNALPath"] = point.S("NALPath") });
            }
            store.Save("distributions");
            return HostResponse.Json(new JObject { ["ReturnValue"] = 0 });
        }

        private HostResponse AddPackages(string groupId, JToken body)
        {
            var group = Find(store.Array("dpgroups"), "GroupID", groupId);
            if (group == null) return Fail(404, $"SMS_DistributionPointGroup({groupId}) not found");
            var ids = (body?["PackageIDs"] as JArray)?.Select(t => t.ToString()).ToList();
            if (ids == null || ids.Count == 0) return Fail(400, "PackageIDs is required");
            var missing = ids.FirstOrDefault(id => Find(ContentPackages, "PackageID", id) == null);
            if (missing != null) return Fail(400, $"Package {missing} does not exist");
            foreach (var id in ids.Where(id => !GroupContent.OfType<JObject>().Any(g => g.S("GroupID") == group.S("GroupID") && g.S("PackageID") == id)))
                GroupContent.Add(new JObject { ["GroupID"] = group.S("GroupID"), ["PackageID"] = id });
            store.Save("dpgroupcontent");
            return HostResponse.Json(new JObject { ["ReturnValue"] = 0 });
        }

        // ---- OData $filter: eq ne gt ge lt le, and or not, ( ), contains/startswith/endswith/tolower/toupper, path/any(v: ...)

        private sealed class Scope
        {
            public readonly JObject Row;
            public readonly string Var;
            public readonly JToken Value;
            public Scope(JObject row, string var = null, JToken value = null) { Row = row; Var = var; Value = value; }
        }

        private sealed class ODataFilter
        {
            private static readonly Regex TokenRx = new Regex(@"\s*(?:(?<s>'(?:[^']|'')*')|(?<n>-?\d+(?:\.\d+)?)|(?<p>[(),:])|(?<i>[A-Za-z_$][\w./]*))");
            private readonly List<string> tokens = new List<string>();
            private int pos;

            public ODataFilter(string text)
            {
                var at = 0;
                while (at < text.Length)
                {
                    if (char.IsWhiteSpace(text[at])) { at++; continue; }
                    var m = TokenRx.Match(text, at);
                    if (!m.Success || m.Index != at) throw new FormatException($"unexpected text at {at}");
                    tokens.Add(m.Value.Trim());
                    at = m.Index + m.Length;
                }
            }

            public Func<Scope, object> Parse()
            {
                var e = Or();
                if (pos != tokens.Count) throw new FormatException($"unexpected '{tokens[pos]}'");
                return e;
            }

            private string Peek => pos < tokens.Count ? tokens[pos] : null;
            private bool Take(string t) { if (Peek != null && Peek.Equals(t, StringComparison.OrdinalIgnoreCase)) { pos++; return true; } return false; }
            private void Expect(string t) { if (!Take(t)) throw new FormatException($"'{t}' expected"); }

            private Func<Scope, object> Or()
            {
                var left = And();
                while (Take("or")) { var l = left; var r = And(); left = s => Truthy(l(s)) || Truthy(r(s)); }
                return left;
            }

            private Func<Scope, object> And()
            {
                var left = Not();
                while (Take("and")) { var l = left; var r = Not(); left = s => Truthy(l(s)) && Truthy(r(s)); }
                return left;
            }

            private Func<Scope, object> Not()
            {
                if (Take("not")) { var e = Not(); return s => !Truthy(e(s)); }
                var left = Value();
                foreach (var op in new[] { "eq", "ne", "gt", "ge", "lt", "le" })
                {
                    if (!Take(op)) continue;
                    var right = Value();
                    return s =>
                    {
                        var c = Compare(left(s), right(s));
                        switch (op)
                        {
                            case "eq": return c == 0;
                            case "ne": return c != 0;
                            case "gt": return c > 0;
                            case "ge": return c >= 0;
                            case "lt": return c < 0;
                            default: return c <= 0;
                        }
                    };
                }
                return left;
            }

            private Func<Scope, object> Value()
            {
                var t = Peek ?? throw new FormatException("value expected");
                pos++;
                if (t == "(") { var e = Or(); Expect(")"); return e; }
                if (t.StartsWith("'")) { var v = t.Substring(1, t.Length - 2).Replace("''", "'"); return s => v; }
                if (char.IsDigit(t[0]) || t[0] == '-') { var d = double.Parse(t, CultureInfo.InvariantCulture); return s => d; }
                if (t.Equals("true", StringComparison.OrdinalIgnoreCase)) return s => true;
                if (t.Equals("false", StringComparison.OrdinalIgnoreCase)) return s => false;
                if (t.Equals("null", StringComparison.OrdinalIgnoreCase)) return s => null;
                var slash = t.LastIndexOf('/');
                if (slash > 0 && Peek == "(" && (t.EndsWith("/any", StringComparison.OrdinalIgnoreCase) || t.EndsWith("/all", StringComparison.OrdinalIgnoreCase)))
                {
                    var path = t.Substring(0, slash);
                    var all = t.EndsWith("/all", StringComparison.OrdinalIgnoreCase);
                    Expect("(");
                    var var = Peek; pos++;
                    Expect(":");
                    var body = Or();
                    Expect(")");
                    return s =>
                    {
                        var items = (Resolve(s, path) as JArray) ?? new JArray();
                        Func<JToken, bool> test = item => Truthy(body(new Scope(s.Row, var, item)));
                        return all ? items.All(test) : items.Any(test);
                    };
                }
                if (Peek == "(")
                {
                    Expect("(");
                    var args = new List<Func<Scope, object>>();
                    if (!Take(")"))
                    {
                        do args.Add(Or()); while (Take(","));
                        Expect(")");
                    }
                    var fn = t.ToLowerInvariant();
                    Func<Scope, int, string> str = (s, i) => Plain(args[i](s))?.ToString() ?? "";
                    switch (fn)
                    {
                        case "contains": return s => str(s, 0).IndexOf(str(s, 1), StringComparison.OrdinalIgnoreCase) >= 0;
                        case "startswith": return s => str(s, 0).StartsWith(str(s, 1), StringComparison.OrdinalIgnoreCase);
                        case "endswith": return s => str(s, 0).EndsWith(str(s, 1), StringComparison.OrdinalIgnoreCase);
                        case "tolower": return s => str(s, 0).ToLowerInvariant();
                        case "toupper": return s => str(s, 0).ToUpperInvariant();
                        default: throw new FormatException($"unknown function {t}");
                    }
                }
                return s => Resolve(s, t);
            }

            private static object Resolve(Scope s, string path)
            {
                JToken cur;
                var names = path.Split('/');
                var i = 0;
                if (s.Var != null && names[0] == s.Var) { cur = s.Value; i = 1; }
                else cur = s.Row;
                for (; i < names.Length && cur != null; i++)
                    cur = cur is JObject o ? o.GetValue(names[i], StringComparison.OrdinalIgnoreCase) : null;
                return cur is JArray ? cur : Plain(cur);
            }

            public static object Plain(object v)
            {
                if (!(v is JValue jv)) return v;
                switch (jv.Type)
                {
                    case JTokenType.Integer:
                    case JTokenType.Float: return Convert.ToDouble(jv.Value, CultureInfo.InvariantCulture);
                    case JTokenType.Boolean: return (bool)jv.Value;
                    case JTokenType.Null:
                    case JTokenType.Undefined: return null;
                    case JTokenType.Date: return ((DateTime)jv.Value).ToString("o");
                    default: return jv.Value?.ToString();
                }
            }

            public static bool Truthy(object v) => v is bool b && b;

            public static int Compare(object a, object b)
            {
                a = Plain(a); b = Plain(b);
                if (a == null || b == null) return a == null && b == null ? 0 : (a == null ? -1 : 1);
                if (a is double da && b is double db) return da.CompareTo(db);
                if (a is double && double.TryParse(b.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out var nb)) return ((double)a).CompareTo(nb);
                if (b is double && double.TryParse(a.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out var na)) return na.CompareTo((double)b);
                if (a is bool ba && b is bool bb) return ba.CompareTo(bb);
                return string.Compare(a.ToString(), b.ToString(), StringComparison.OrdinalIgnoreCase);
            }
        }
    }
}
