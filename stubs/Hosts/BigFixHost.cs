// Stand-in for the BigFix server's REST API, as far as 018 BigFixPlugin calls it: /api/login,
// /api/sites, /api/upload and /api/fixlet/custom/{site}, all behind basic credentials. Operators and
// sites come from data/bigfix/{operators,sites}.json; uploads (files under a folder of their own) and
// created fixlets are kept, so a prefetch URL it hands out can be fetched from /Uploads/.
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;

namespace Welrotec.PatchPublisher.Stubs.Hosts
{
    public sealed class BigFixHost
    {
        private static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";
        private readonly DataStore store;
        private readonly string fileDir;
        private readonly object sync = new object();

        /// <param name="saveDir">The hosts' save folder: uploaded files are kept under its bigfix/files; without one, under a new temp folder.</param>
        public BigFixHost(DataStore store, string saveDir = null)
        {
            this.store = store;
            fileDir = string.IsNullOrEmpty(saveDir)
                ? Path.Combine(Path.GetTempPath(), "bigfix-host-" + Guid.NewGuid().ToString("N"))
                : Path.Combine(saveDir, "bigfix", "files");
        }

        public JArray Operators => store.Array("operators");
        /// <summary>Records { type: ActionSite|CustomSite|ExternalSite|OperatorSite, name }.</summary>
        public JArray Sites => store.Array("sites");
        /// <summary>Records { name, size, sha1, sha256, url, created }.</summary>
        public JArray Uploads => store.Array("uploads");
        /// <summary>Records { id, site, kind, title, created, xml }.</summary>
        public JArray Fixlets => store.Array("fixlets");

        public void Map(HostServer server)
        {
            server.Map("GET", "/api/login", r => Authorized(r, () => HostResponse.Text("ok")));
            server.Map("GET", "/api/sites", r => Authorized(r, () => ListSites(r)));
            server.Map("POST", "/api/upload", r => Authorized(r, () => Upload(r)));
            server.Map("POST", "/api/fixlet/custom/{site}", r => Authorized(r, () => CreateFixlet(r)));
            server.Map("GET", "/Uploads/{sha1}/{name}", Download);
        }

        /// <summary>Basic credentials of a known operator, else 401 with the challenge that makes the client send them.</summary>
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
                    if (Operators.Any(o => string.Equals(o.S("name"), user, StringComparison.OrdinalIgnoreCase) && o.S("password") == password))
                        return handler();
                }
            }
            var refused = HostResponse.Text("Login failed.", 401);
            refused.Headers["WWW-Authenticate"] = "Basic realm=\"BigFix\"";
            return refused;
        }

        private HostResponse ListSites(HostRequest r)
        {
            lock (sync)
            {
                var root = Besapi();
                foreach (var site in Sites)
                {
                    var type = site.S("type") ?? "CustomSite";
                    root.Add(new XElement(type,
                        new XAttribute("Resource", r.BaseUrl + "api/site/" + SitePath(type) + "/" + Uri.EscapeDataString(site.S("name"))),
                        new XElement("Name", site.S("name"))));
                }
                return Answer(root);
            }
        }

        private HostResponse Upload(HostRequest r)
        {
            var name = FileName(r.Header("Content-Disposition"));
            if (string.IsNullOrEmpty(name))
                return HostResponse.Text("Content-Disposition with a file name is required.", 400);
            string sha1, sha256;
            using (var h = SHA1.Create()) sha1 = Hex(h.ComputeHash(r.Body));
            using (var h = SHA256.Create()) sha256 = Hex(h.ComputeHash(r.Body));
            lock (sync)
            {
                // Same name and content: the stored copy answers again.
                var record = Uploads.FirstOrDefault(u => u.S("sha1") == sha1 && u.S("name") == name);
                if (record == null)
                {
                    var path = Path.Combine(fileDir, sha1, name);
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    File.WriteAllBytes(path, r.Body);
                    record = new JObject
                    {
                        ["name"] = name,
                        ["size"] = r.Body.LongLength,
                        ["sha1"] = sha1,
                        ["sha256"] = sha256,
                        ["url"] = r.BaseUrl + "Uploads/" + sha1 + "/" + Uri.EscapeDataString(name),
                        ["created"] = J.Now(),
                    };
                    Uploads.Add(record);
                    store.Save("uploads");
                }
                return Answer(Besapi(new XElement("FileUpload",
                    new XAttribute("Resource", r.BaseUrl + "api/upload/" + sha1 + "/" + Uri.EscapeDataString(name)),
                    new XElement("Name", name),
                    new XElement("URL", record.S("url")),
                    new XElement("Size", record.S("size")),
                    new XElement("SHA1", sha1),
                    new XElement("SHA256", sha256))));
            }
        }

        private HostResponse CreateFixlet(HostRequest r)
        {
            var site = r.RouteValues["site"];
            XElement content;
            try
            {
                content = XDocument.Parse(r.BodyText).Root?.Elements().FirstOrDefault();
            }
            catch (XmlException ex)
            {
                return HostResponse.Text("The content is not valid BES XML: " + ex.Message, 400);
            }
            // This checks only that the root is BES and that its first child has a non-empty
            // Title, and it stores the body as sent. The BigFix server validates the whole
            // document against its BES schema and refuses content that does not conform.
            if (content == null || content.Parent.Name.LocalName != "BES" || string.IsNullOrWhiteSpace((string)content.Element("Title")))
                return HostResponse.Text("Expected a <BES> document holding one Fixlet, Task or Baseline with a Title.", 400);
            lock (sync)
            {
                if (!Sites.Any(s => (s.S("type") ?? "CustomSite") == "CustomSite" && s.S("name") == site))
                    return HostResponse.Text("Custom site \"" + site + "\" does not exist.", 404);
                var id = Fixlets.Select(f => f.I("id")).DefaultIfEmpty(0).Max() + 1;
                var title = (string)content.Element("Title");
                Fixlets.Add(new JObject
                {
                    ["id"] = id,
                    ["site"] = site,
                    ["kind"] = content.Name.LocalName,
                    ["title"] = title,
                    ["created"] = J.Now(),
                    ["xml"] = r.BodyText,
                });
                store.Save("fixlets");
                return Answer(Besapi(new XElement(content.Name.LocalName,
                    new XAttribute("Resource", r.BaseUrl + "api/fixlet/custom/" + Uri.EscapeDataString(site) + "/" + id),
                    new XAttribute("LastModified", DateTime.UtcNow.ToString("r")),
                    new XElement("Name", title),
                    new XElement("ID", id))));
            }
        }

        private HostResponse Download(HostRequest r)
        {
            var sha1 = r.RouteValues["sha1"];
            var name = r.RouteValues["name"];
            lock (sync)
            {
                var path = Path.Combine(fileDir, sha1, name);
                if (!Uploads.Any(u => u.S("sha1") == sha1 && u.S("name") == name) || !File.Exists(path))
                    return HostResponse.Text("Not found.", 404);
                return HostResponse.File(File.ReadAllBytes(path), name);
            }
        }

        private static XElement Besapi(params object[] content) =>
            new XElement("BESAPI",
                new XAttribute(XNamespace.Xmlns + "xsi", Xsi),
                new XAttribute(Xsi + "noNamespaceSchemaLocation", "BESAPI.xsd"),
                content);

        private static HostResponse Answer(XElement root) =>
            HostResponse.Xml(new XDeclaration("1.0", "UTF-8", null) + Environment.NewLine + root);

        private static string SitePath(string type) =>
            type == "ActionSite" ? "master" : type == "ExternalSite" ? "external" : type == "OperatorSite" ? "operator" : "custom";

        /// <summary>The file name of an "attachment; filename=..." header, without folders.</summary>
        private static string FileName(string disposition)
        {
            if (string.IsNullOrEmpty(disposition)) return null;
            var at = disposition.IndexOf("filename=", StringComparison.OrdinalIgnoreCase);
            if (at < 0) return null;
            var value = disposition.Substring(at + 9).Split(';')[0].Trim().Trim('"');
            return Path.GetFileName(value.Replace('\\', '/').Split('/').Last());
        }

        private static string Hex(byte[] hash) => string.Concat(hash.Select(b => b.ToString("x2")));
    }
}
