// Stand-in for the SVM web API (the server that 010's SvmClient, 014's SVM tasks and 015's SvmApi
// talk to). Every call is one "action" (and often a "which") in the query of /sccm/api/ (also
// reached as //sccm/api/), /csi/api/ for single sign-on, or / for the public download and
// customization actions. Answers are computed from the seed data under data/svm and from what
// the clients send: logins, connections, wizards, templates, subscriptions, publish tasks and the
// results the daemon reports back.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using Newtonsoft.Json.Linq;

namespace Welrotec.PatchPublisher.Stubs.Hosts
{
    public sealed class SvmHost
    {
        private readonly DataStore store;
        private readonly object gate = new object();
        private readonly Dictionary<string, Session> sessions = new Dictionary<string, Session>();
        private readonly Dictionary<string, string> ssoSessions = new Dictionary<string, string>();

        private sealed class Session
        {
            public string Uid;
            public DateTime Expires;
        }

        public SvmHost(DataStore store)
        {
            this.store = store;
            RequireTempToken = Config.B("require_temp_token");
        }

        /// <summary>When true, calls need an Authorization: Token header holding a live temp token (as the daemon's API does); without one they get 401 and the client signs in again.</summary>
        public bool RequireTempToken { get; set; }

        /// <summary>Ends every temp token, so the next call that uses one gets 401.</summary>
        public void ExpireSessions()
        {
            lock (gate)
                foreach (var s in sessions.Values) s.Expires = DateTime.MinValue;
        }

        /// <summary>A copy of one of the host's collections (users, connections, daemons, tasks, deployments, subscriptions, templates, wizards, custom_rules, config...).</summary>
        public JToken Snapshot(string name)
        {
            lock (gate)
                return (name == "config" ? (JToken)store.Object(name) : store.Array(name)).DeepClone();
        }

        private JObject Config => store.Object("config");
        private JObject Configuration => (JObject)(Config["configuration"] ?? (Config["configuration"] = new JObject()));
        private JArray Users => store.Array("users");
        private JArray Products => store.Array("products");
        private JArray Vpm => store.Array("vpm");
        private JArray Hosts => store.Array("hosts");
        private JArray Sites => store.Array("sites");
        private JArray Advisories => store.Array("advisories");
        private JArray Languages => store.Array("languages");
        private JArray Connections => store.Array("connections");
        private JArray Daemons => store.Array("daemons");
        private JArray Tasks => store.Array("tasks");
        private JArray Deployments => store.Array("deployments");
        private JArray Templates => store.Array("templates");
        private JArray Subscriptions => store.Array("subscriptions");
        private JArray Wizards => store.Array("wizards");
        private JArray CustomRules => store.Array("custom_rules");

        private int Code(string name, int fallback) => Config["error_codes"]?[name]?.Value<int>() ?? fallback;

        public void Map(HostServer server)
        {
            foreach (var path in new[] { "/sccm/api", "/csi/api", "/" })
                server.Map("*", path, Api);
            server.Map("GET", "/files/{kind}/{id}/{name}", r => { lock (gate) return DownloadFile(r.RouteValues["kind"], r.RouteValues["id"]); });
            server.Map("GET", "/csi/sso/idp", SsoIdp);
        }

        private HostResponse Api(HostRequest r)
        {
            lock (gate)
            {
                var action = r.Q("action");
                switch (action)
                {
                    case "manuallogin": return Login(r);
                    case "sso_login": return SsoLogin(r);
                    case "get_pp_token": return PpToken(r);
                    case "vpm_details": return VpmDetails(r);
                    case "vpm_download_svm": return DownloadFile("vpm", r.Q("vpm_id"));
                    case null:
                    case "":
                        return Fail(404, Code("invalid_operation", 5), "No action given.");
                }
                var user = Authorize(r, out var denied);
                if (user == null) return denied;
                var which = r.Q("which");
                switch (action)
                {
                    case "checklogin": return CheckLogin(user);
                    case "daemon_validate_token": return Ok(new JObject { ["valid"] = true, ["username"] = user.S("username") });
                    case "patch_daemon":
                        switch (which)
                        {
                            case "tasks": return DaemonTasks(r, user);
                            case "result": return TaskResult(r);
                            case "package_signed": return PackageSigned(r);
                            case "distribution_connection": return SaveConnection(r, user);
                        }
                        break;
                    case "smart_groups":
                        switch (which)
                        {
                            case "menuSummary": return SmartGroupSummary(r.Q("smartGroupTextType"));
                            case "siteList": return SiteList();
                            case "getSmartGroupContents":
                                return r.Q("smartGroupTextType") == "host" ? HostList(r) : ByopList(r);
                        }
                        break;
                    case "sps_package":
                        switch (which)
                        {
                            case "read": return SpsList(r);
                            case "list_templates": return TemplateList(r);
                            case "package_deployment": return DeploymentList(r);
                            case "get_assignments_details": return GetAssignments(r);
                            case "save_edit_assignments": return SaveAssignments(r);
                            case "fetch_sps_params": return InstallParams(r);
                            case "fetch_sps_script": return Script(r);
                            case "getHostCount": return AgentDetails();
                            case "save_wizard_json": return SaveWizard(r);
                            case "save_template_json": return SaveTemplate(r);
                            case "fetch_template": return FetchTemplate(r.Q("template_id"));
                            case "subscribe_package": return Subscribe(r, "template_id");
                            case "pause_subscription": return SetSubscriptionStatus(r, "template_id", 2);
                            case "resume_subscription": return SetSubscriptionStatus(r, "template_id", 1);
                            case "unsubscribe_package": return Unsubscribe("template_id", r.Q("template_id"));
                            case "get_subscription_details": return SubscriptionDetails("template_id", r.Q("template_id"));
                            case "delete_record": return DeleteDeployments(r);
                            case "delete_template": return DeleteTemplates(r);
                            case "get_connections_details": return ConnectionList();
                        }
                        break;
                    case "vpm_package":
                        switch (which)
                        {
                            case "read": return VpmList(r);
                            case "silent_details": return VpmSilentDetails(r.Q("vpm_id"));
                            case "subscribe_package": return Subscribe(r, "vpm_id");
                            case "pause_subscription": return SetSubscriptionStatus(r, "vpm_id", 2);
                            case "resume_subscription": return SetSubscriptionStatus(r, "vpm_id", 1);
                            case "unsubscribe_package": return Unsubscribe("vpm_id", r.Q("vpm_id"));
                            case "get_subscription_details": return SubscriptionDetails("vpm_id", r.Q("vpm_id"));
                            case "getlangs": return LanguageList(false);
                            case "getSelLangs": return LanguageList(true);
                        }
                        break;
                    case "sps_store_view_settings": return SaveView(r, SpsViewKeys);
                    case "vpm_package_view_settings": return SaveView(r, VpmViewKeys);
                    case "sps_package_info": return SpsPackageInfo(r);
                    case "vpm_package_info":
                        if (which == "initial_data") return VpmPackageInfo(r);
                        if (which == "getdefpaths") return DefPaths(r);
                        break;
                    case "wsus":
                        if (which == "getdefpaths") return DefPaths(r);
                        break;
                    case "hosts":
                        if (which == "get_host_scan_info") return HostOverview(r.Q("nsi_device_id"));
                        if (which == "get_host_scan_results") return HostScanResults(r);
                        break;
                    case "ajaxapi_custom_scan_rules":
                        if (which == "read") return CustomRuleList(r);
                        return r.Json?["id"] is JArray ? DeleteCustomRules(r) : SaveCustomRule(r);
                    case "advisory":
                        if (which == "details") return AdvisoryDetails(r);
                        break;
                }
                return Fail(400, Code("invalid_operation", 5), $"Unknown action '{action}'" + (which != null ? $" / which '{which}'" : "") + ".");
            }
        }

        #region answers and tokens

        private static HostResponse Ok(JObject body = null, int errorCode = 0)
        {
            body = body ?? new JObject();
            body.AddFirst(new JProperty("error_code", errorCode));
            body.AddFirst(new JProperty("success", true));
            return HostResponse.Json(body);
        }

        private static HostResponse Fail(int status, int errorCode, string message) =>
            HostResponse.Json(new JObject { ["success"] = false, ["error_code"] = errorCode, ["error"] = errorCode, ["message"] = message, ["msg"] = message, ["reason"] = message }, status);

        private HostResponse Unauthorized(string message) => Fail(401, Code("token_secret_invalid", 7), message);

        private static HostResponse Rows(IEnumerable<JObject> rows, int total) =>
            Ok(new JObject { ["data"] = new JObject { ["rows"] = new JArray(rows), ["total"] = total } });

        private static string NewToken() => Guid.NewGuid().ToString("N") + Guid.NewGuid().ToString("N").Substring(0, 8);

        private JObject UserByUid(string uid) =>
            string.IsNullOrEmpty(uid) ? null : Users.OfType<JObject>().FirstOrDefault(u => u.S("uid") == uid);

        private static string TokenFromHeader(HostRequest r)
        {
            var auth = r.Header("Authorization");
            if (string.IsNullOrWhiteSpace(auth)) return null;
            var space = auth.IndexOf(' ');
            return (space < 0 ? auth : auth.Substring(space + 1)).Trim();
        }

        /// <summary>
        /// An Authorization header must hold a live temp token (an account token is taken too unless
        /// temp tokens are required); without a header the uid in the query must be an account token.
        /// </summary>
        private JObject Authorize(HostRequest r, out HostResponse denied)
        {
            denied = null;
            var token = TokenFromHeader(r);
            if (token != null)
            {
                if (sessions.TryGetValue(token, out var s) && s.Expires > DateTime.UtcNow)
                    return UserByUid(s.Uid);
                var byAccount = UserByUid(token);
                if (byAccount != null && !RequireTempToken)
                    return byAccount;
                denied = Unauthorized("The session token has expired or is not known; sign in again.");
                return null;
            }
            var user = UserByUid(r.Q("uid"));
            if (user == null)
            {
                denied = Unauthorized("The account token (uid) is not valid.");
                return null;
            }
            if (RequireTempToken)
            {
                denied = Unauthorized("A session token is required; sign in with the account token first.");
                return null;
            }
            return user;
        }

        private HostResponse Login(HostRequest r)
        {
            if (r.Form.ContainsKey("username"))
            {
                var name = r.Form["username"];
                var password = r.Form.TryGetValue("password", out var p) ? p : null;
                var user = Users.OfType<JObject>().FirstOrDefault(u => string.Equals(u.S("username"), name, StringComparison.OrdinalIgnoreCase));
                if (user != null && user.S("password") == null)
                    return HostResponse.Json(new JObject { ["success"] = false, ["response"] = 0, ["reason"] = "This account signs in through single sign-on." });
                if (user == null || user.S("password") != password)
                    return HostResponse.Json(new JObject { ["success"] = false, ["response"] = 0, ["reason"] = "Invalid username or password." });
                user["last_login"] = J.Now();
                return HostResponse.Json(new JObject { ["success"] = true, ["response"] = 1, ["uid"] = user.S("uid"), ["reason"] = "" });
            }

            // Token sign-in (the clients' AuthenticateAsync): Authorization: Token <refresh or account token>.
            var token = TokenFromHeader(r);
            if (token == null)
                return Fail(400, Code("invalid_operation", 5), "Give username and password, or an Authorization: Token header.");
            var refreshTokens = store.Object("refresh_tokens");
            var uid = refreshTokens[token]?.ToString() ?? UserByUid(token)?.S("uid");
            if (uid == null)
                return Unauthorized("The refresh or account token is not valid.");
            var body = r.Json as JObject;
            var guid = body?.S("machine_guid");
            var daemon = string.IsNullOrEmpty(guid) ? null : RegisterDaemon(guid, body.S("hostname"), body.S("name"), null, "auth", uid, null);
            var refresh = NewToken();
            var temp = NewToken();
            refreshTokens[refresh] = uid;
            var ttl = Config.I("temp_token_ttl_seconds", 3600);
            sessions[temp] = new Session { Uid = uid, Expires = DateTime.UtcNow.AddSeconds(ttl) };
            store.Save("refresh_tokens", "daemons");
            return HostResponse.Json(new JObject { ["refresh_token"] = refresh, ["temp_token"] = temp, ["agent_id"] = daemon?.S("daemon_id"), ["expires_in"] = ttl });
        }

        private HostResponse SsoLogin(HostRequest r)
        {
            var name = r.Form.TryGetValue("sso_username", out var n) ? n : r.Q("sso_username");
            var user = Users.OfType<JObject>().FirstOrDefault(u => string.Equals(u.S("username"), name, StringComparison.OrdinalIgnoreCase));
            if (user == null || !user.B("sso"))
                return HostResponse.Json(new JObject { ["success"] = false, ["response"] = 0, ["reason"] = $"No single sign-on account found for '{name}'." });
            return HostResponse.Json(new JObject
            {
                ["success"] = true,
                ["response"] = 1,
                ["reason"] = "",
                ["redirectUrl"] = r.BaseUrl + "csi/sso/idp?user=" + HttpUtility.UrlEncode(user.S("username"))
            });
        }

        /// <summary>The identity provider's page: signs the user in (a cookie) and shows the web application's title.</summary>
        private HostResponse SsoIdp(HostRequest r)
        {
            lock (gate)
            {
                // The user comes from the query alone, with no password, assertion or redirect
                // back; any account marked sso is signed in by naming it. A real identity provider
                // checks the user's credentials before it sets a session.
                var user = Users.OfType<JObject>().FirstOrDefault(u => u.B("sso") && string.Equals(u.S("username"), r.Q("user"), StringComparison.OrdinalIgnoreCase));
                if (user == null)
                    return HostResponse.Text("<html><head><title>Sign-in failed</title></head><body>Unknown user.</body></html>", 403, "text/html");
                var id = Guid.NewGuid().ToString("N");
                ssoSessions[id] = user.S("uid");
                var title = Config.S("web_app_title") ?? "Software Vulnerability Manager";
                var page = HostResponse.Text($"<html><head><title>{title}</title></head><body>Signed in as {HttpUtility.HtmlEncode(user.S("username"))}.</body></html>", 200, "text/html; charset=utf-8");
                page.Cookie = new System.Net.Cookie("svm_sso", id, "/");
                return page;
            }
        }

        /// <summary>After single sign-on: the account token of the signed-in browser session.</summary>
        private HostResponse PpToken(HostRequest r)
        {
            var id = r.Cookies?["svm_sso"]?.Value;
            if (id == null || !ssoSessions.TryGetValue(id, out var uid))
                return Unauthorized("No single sign-on session.");
            return HostResponse.Json(new JObject { ["success"] = true, ["pp_token"] = uid });
        }

        private HostResponse CheckLogin(JObject user)
        {
            return HostResponse.Json(new JObject
            {
                ["success"] = true,
                ["CSIAVersion"] = Config.S("csia_version"),
                ["agentUID"] = Config.S("agent_uid"),
                ["agent_host"] = Config.S("agent_host"),
                ["agent_port"] = Config.S("agent_port"),
                ["isVPMModuleEnabled"] = Config.B("vpm_module_enabled"),
                ["isThreatModuleEnabled"] = Config.B("threat_module_enabled"),
                ["configuration"] = Configuration.DeepClone(),
                ["settings"] = new JObject { ["id"] = Config.I("settings_id", 1), ["account_id"] = Config.I("account_id"), ["cst_id"] = Config.I("cst_id") },
                ["username"] = user.S("username")
            });
        }

        #endregion

        #region daemon and connections

        private JObject RegisterDaemon(string guid, string host, string name, string version, string ui, string uid, string dn)
        {
            var daemon = Daemons.OfType<JObject>().FirstOrDefault(d => d.S("guid") == guid);
            if (daemon == null)
            {
                daemon = new JObject
                {
                    ["guid"] = guid,
                    ["daemon_id"] = NextId(Daemons, "daemon_id", 1),
                    ["registered"] = J.Now()
                };
                Daemons.Add(daemon);
            }
            if (!string.IsNullOrEmpty(host)) daemon["host"] = host;
            if (!string.IsNullOrEmpty(name)) daemon["name"] = name;
            if (!string.IsNullOrEmpty(version)) daemon["version"] = version;
            if (!string.IsNullOrEmpty(ui)) daemon["ui"] = ui;
            if (!string.IsNullOrEmpty(uid)) daemon["uid"] = uid;
            if (!string.IsNullOrEmpty(dn)) daemon["dn"] = dn;
            return daemon;
        }

        private HostResponse DaemonTasks(HostRequest r, JObject user)
        {
            var guid = r.Q("guid");
            if (string.IsNullOrEmpty(guid))
                return HostResponse.Json(new JObject { ["success"] = false, ["error"] = -1, ["message"] = "No machine guid given." }, 400);
            var min = Config.S("min_daemon_version");
            if (!string.IsNullOrEmpty(min) && CompareVersions(r.Q("ver"), min) < 0)
                return HostResponse.Json(new JObject { ["success"] = false, ["error"] = -2, ["message"] = $"Daemon version {r.Q("ver")} is not supported; {min} or later is required." });
            var isNew = !Daemons.OfType<JObject>().Any(d => d.S("guid") == guid);
            var daemon = RegisterDaemon(guid, r.Q("host"), null, r.Q("ver"), r.Q("ui"), user.S("uid"), r.Header("dn"));
            daemon["last_checkin"] = J.Now();
            if (r.Q("ui") == "svmpd") daemon["is_service"] = true;

            var resend = Config.I("task_resend_seconds", 900);
            var due = Tasks.OfType<JObject>().Where(t => t.S("daemon_guid") == guid &&
                (t.S("status") == "pending" || (t.S("status") == "sent" && DateTime.TryParse(t.S("sent"), out var sent) && (DateTime.UtcNow - sent).TotalSeconds > resend))).ToList();
            var list = new JArray();
            foreach (var task in due)
            {
                task["status"] = "sent";
                task["sent"] = J.Now();
                SetDeploymentStatus(task.S("task_id"), 9, null);
                list.Add(new JObject { ["task_id"] = task["task_id"], ["task_type"] = task["task_type"], ["data"] = task["data"] });
            }
            store.Save("daemons", "tasks", "deployments");
            return HostResponse.Json(new JObject
            {
                ["success"] = true,
                ["error"] = 0,
                ["message"] = isNew ? "Daemon registered." : "",
                ["poll_interval"] = Config.I("poll_interval", 300),
                ["daemon_id"] = daemon["daemon_id"],
                ["tasks"] = list
            });
        }

        private static JToken Property(JObject o, string name) =>
            o?.Properties().FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)
                || string.Equals(p.Name.Replace("_", ""), name.Replace("_", ""), StringComparison.OrdinalIgnoreCase))?.Value;

        private HostResponse TaskResult(HostRequest r)
        {
            var task = Tasks.OfType<JObject>().FirstOrDefault(t => t.S("task_id") == r.Q("task_id"));
            if (task == null)
                return HostResponse.Json(new JObject { ["success"] = false, ["message"] = $"Unknown task {r.Q("task_id")}." }, 404);
            var body = r.Json as JObject ?? new JObject();
            var statusToken = Property(body, "status");
            var status = "pending";
            if (statusToken != null)
            {
                var s = statusToken.ToString().ToLowerInvariant();
                if (s == "1" || s == "success" || s == "complete") status = "success";
                else if (s == "2" || s == "failed" || s == "failure") status = "failed";
            }
            var data = Property(body, "data");
            var reason = Property(body, "reason")?.ToString();
            task["status"] = status;
            task["result"] = data?.DeepClone();
            task["reason"] = reason;
            task["source"] = r.Q("src");
            task["updated"] = J.Now();
            if (status == "failed" && string.IsNullOrEmpty(reason))
                reason = (data as JObject)?["message"]?.ToString() ?? (data as JObject)?["error"]?.ToString() ?? (data as JArray)?.OfType<JObject>().Select(d => d["error"]?.ToString() ?? d["message"]?.ToString()).FirstOrDefault(m => m != null);
            SetDeploymentStatus(task.S("task_id"), status == "success" ? 1 : status == "failed" ? 0 : 9, reason);
            var deployment = Deployments.OfType<JObject>().FirstOrDefault(d => d.S("task_guid") == task.S("task_id"));
            var published = data is JObject jd ? (jd.S("package_id") ?? jd.S("PackageId")) : null;
            if (deployment != null && published != null) deployment["package_id"] = published;
            store.Save("tasks", "deployments");
            return HostResponse.Json(new JObject { ["success"] = true, ["error"] = 0, ["message"] = $"Task {task.S("task_id")} is {status}." });
        }

        private HostResponse PackageSigned(HostRequest r)
        {
            var task = Tasks.OfType<JObject>().FirstOrDefault(t => t.S("task_id") == r.Q("task_id"));
            if (task == null)
                return HostResponse.Json(new JObject { ["success"] = false, ["message"] = $"Unknown task {r.Q("task_id")}." }, 404);
            var body = r.Json as JObject ?? new JObject();
            task["signed"] = body.DeepClone();
            var deployment = Deployments.OfType<JObject>().FirstOrDefault(d => d.S("task_guid") == task.S("task_id"));
            if (deployment != null)
            {
                deployment["signed_file"] = body.S("path");
                deployment["status"] = "6";
                deployment["updated"] = J.Now();
            }
            store.Save("tasks", "deployments");
            return HostResponse.Json(new JObject { ["success"] = true, ["error"] = 0, ["message"] = "Signed package recorded." });
        }

        private void SetDeploymentStatus(string taskId, int status, string reason)
        {
            foreach (var d in Deployments.OfType<JObject>().Where(d => d.S("task_guid") == taskId))
            {
                d["status"] = status.ToString();
                d["updated"] = J.Now();
                if (reason != null) d["reason"] = reason;
            }
        }

        /// <summary>typeop: 1 or "add" adds, 2 or "edit"/"update" edits, 3 or "delete" deletes.</summary>
        private static string Operation(JToken typeop)
        {
            var s = (typeop?.ToString() ?? "").ToLowerInvariant();
            if (s == "1" || s == "add" || s == "addnew") return "add";
            if (s == "2" || s == "edit" || s == "update") return "edit";
            if (s == "3" || s == "delete") return "delete";
            return s;
        }

        private HostResponse SaveConnection(HostRequest r, JObject user)
        {
            var body = r.Json as JObject;
            var data = body?["data"] as JObject;
            if (data == null)
                return Fail(400, Code("invalid_operation", 5), "No connection data sent.");
            if (user["is_admin"] != null && !user.B("is_admin"))
                return Fail(403, Code("not_administrator", 8), "Not an administrator for the account.");
            var guid = r.Q("guid");
            if (string.IsNullOrEmpty(guid))
                return Fail(400, Code("daemon_not_registered", 4), "No machine guid given.");
            if (!Daemons.OfType<JObject>().Any(d => d.S("guid") == guid))
                return Fail(400, Code("daemon_not_registered", 4), $"Daemon {guid} does not exist.");
            RegisterDaemon(guid, null, null, null, r.Q("ui"), user.S("uid"), null);
            var name = data.S("connection_name");
            var newName = data.S("new_connection_name") ?? name;
            JObject Find(string n) => Connections.OfType<JObject>().FirstOrDefault(c => c.S("daemon_guid") == guid && string.Equals(c.S("name"), n, StringComparison.OrdinalIgnoreCase));
            var existing = Find(name);
            switch (Operation(body["typeop"]))
            {
                case "add":
                    if (Find(newName) != null)
                        return Fail(409, Code("connection_already_exists", 2), $"A connection named '{newName}' already exists.");
                    var added = new JObject { ["id"] = NextId(Connections, "id", 1), ["daemon_guid"] = guid, ["created"] = J.Now() };
                    CopyConnection(data, added, newName);
                    Connections.Add(added);
                    store.Save("connections", "daemons");
                    return Ok(new JObject { ["message"] = $"Connection '{newName}' added.", ["id"] = added["id"] }, Code("success", 1));
                case "edit":
                    if (existing == null)
                        return HostResponse.Json(new JObject { ["success"] = false, ["error_code"] = Code("connection_id_missing", 3), ["message"] = $"Connection '{name}' does not exist." });
                    if (!string.Equals(name, newName, StringComparison.OrdinalIgnoreCase) && Find(newName) != null)
                        return Fail(409, Code("connection_already_exists", 2), $"A connection named '{newName}' already exists.");
                    CopyConnection(data, existing, newName);
                    store.Save("connections");
                    return Ok(new JObject { ["message"] = $"Connection '{newName}' updated.", ["id"] = existing["id"] }, Code("success", 1));
                case "delete":
                    if (existing == null)
                        return Fail(404, Code("connection_id_missing", 3), $"Connection '{name}' does not exist.");
                    existing.Remove();
                    store.Save("connections");
                    return Ok(new JObject { ["message"] = $"Connection '{name}' deleted." }, Code("success", 1));
                default:
                    return Fail(400, Code("invalid_operation", 5), $"Unknown operation '{body["typeop"]}'.");
            }
        }

        private static void CopyConnection(JObject data, JObject target, string name)
        {
            foreach (var p in data.Properties())
                if (p.Name != "connection_name" && p.Name != "new_connection_name")
                    target[p.Name] = p.Value.DeepClone();
            target["name"] = name;
            target["updated"] = J.Now();
        }

        private HostResponse ConnectionList()
        {
            var rows = Connections.OfType<JObject>().Select(c => new JObject
            {
                ["id"] = c.I("id"),
                ["name"] = $"{c.S("name")} ( {SystemName(c["connection_type"])} )",
                ["connection_type"] = c["connection_type"],
                ["daemon_id"] = DaemonOf(c)?["daemon_id"],
                ["is_external_signing"] = c["is_external_signing"]
            });
            return Ok(new JObject { ["data"] = new JArray(rows) });
        }

        private JObject DaemonOf(JObject connection) => Daemons.OfType<JObject>().FirstOrDefault(d => d.S("guid") == connection.S("daemon_guid"));

        private string SystemName(JToken type) => Config["distribution_system_names"]?[type?.ToString() ?? ""]?.ToString() ?? type?.ToString();

        #endregion

        #region product data

        private static int CompareVersions(string a, string b)
        {
            var x = (a ?? "").Split('.', '-', '_');
            var y = (b ?? "").Split('.', '-', '_');
            for (var i = 0; i < Math.Max(x.Length, y.Length); i++)
            {
                long.TryParse(i < x.Length ? x[i] : "0", out var p);
                long.TryParse(i < y.Length ? y[i] : "0", out var q);
                if (p != q) return p.CompareTo(q);
            }
            return 0;
        }

        private JObject Product(string id) => Products.OfType<JObject>().FirstOrDefault(p => p.S("product_id") == id);
        private JObject VpmPackage(string id) => Vpm.OfType<JObject>().FirstOrDefault(p => p.S("vpm_id") == id);
        private JObject Advisory(string vulnId) => Advisories.OfType<JObject>().FirstOrDefault(a => a.S("vuln_id") == vulnId);

        /// <summary>insecure, eol or secure: the product's end-of-life mark, else the installed version against the patched version.</summary>
        private static string State(JObject product, string installedVersion)
        {
            if (product == null) return "secure";
            if (product.B("end_of_life")) return "eol";
            return CompareVersions(installedVersion, product.S("patched_version")) >= 0 ? "secure" : "insecure";
        }

        private sealed class Installation
        {
            public JObject Host;
            public JObject Result;
            public JObject Product;
            public string State;
        }

        private IEnumerable<Installation> Installations(string productId = null) =>
            from h in Hosts.OfType<JObject>()
            from s in (h["scan_results"] as JArray ?? new JArray()).OfType<JObject>()
            where productId == null || s.S("product_id") == productId
            let p = Product(s.S("product_id"))
            select new Installation { Host = h, Result = s, Product = p, State = State(p, s.S("version")) };

        private void AddCounts(JObject row, string productId, string prefix, string totalName, string hostsName)
        {
            var list = Installations(productId).ToList();
            row[prefix + "insecure"] = list.Count(i => i.State == "insecure");
            row[prefix + "eol"] = list.Count(i => i.State == "eol");
            row[prefix + "patched"] = list.Count(i => i.State == "secure");
            row[totalName] = list.Count;
            row[hostsName] = list.Select(i => i.Host.S("nsi_device_id")).Distinct().Count();
        }

        private void AddAdvisory(JObject row, string vulnId)
        {
            var a = Advisory(vulnId);
            row["vuln_id"] = vulnId ?? "0";
            row["vuln_title"] = a?.S("title");
            row["vuln_criticality"] = a?.S("criticality") ?? "";
            row["vuln_threat_score"] = a?.I("threat_score") ?? 0;
            row["vuln_create_date"] = a?.S("create_date");
            row["vuln_cvss_score"] = a?.S("cvss_score");
            row["vuln_cvss3_score"] = a?.S("cvss3_score");
            row["vuln_cvss4_score"] = a?.S("cvss4_score");
            row["vuln_cvss_score_all"] = a?.S("cvss4_score") ?? a?.S("cvss3_score") ?? a?.S("cvss_score");
        }

        /// <summary>Whether a record matches a smart group filter: field equalities, "state" (any installation in that state), and "vendor_name"/"product_name" containment.</summary>
        private bool MatchesFilter(JObject filter, JObject record, Func<string, bool> hasState)
        {
            if (filter == null) return true;
            foreach (var p in filter.Properties())
            {
                var want = p.Value.ToString();
                if (p.Name == "state")
                {
                    if (!hasState(want)) return false;
                }
                else if (p.Name == "vendor_name" || p.Name == "product_name" || p.Name == "host_name")
                {
                    if ((record.S(p.Name) ?? "").IndexOf(want, StringComparison.OrdinalIgnoreCase) < 0) return false;
                }
                else if (!string.Equals(record.S(p.Name), want, StringComparison.OrdinalIgnoreCase)) return false;
            }
            return true;
        }

        private JObject SmartGroup(string type, string id) =>
            (Store("smart_groups")[type] as JArray)?.OfType<JObject>().FirstOrDefault(g => g.S("id") == id);

        private JObject Store(string name) => store.Object(name);

        private bool InProductGroup(string groupId, JObject product)
        {
            if (string.IsNullOrEmpty(groupId) || product == null) return true;
            var group = SmartGroup("product", groupId);
            return group == null || MatchesFilter(group["filter"] as JObject, product, st => Installations(product.S("product_id")).Any(i => i.State == st));
        }

        private bool InHostGroup(string groupId, JObject host)
        {
            if (string.IsNullOrEmpty(groupId)) return true;
            var group = SmartGroup("host", groupId);
            return group == null || MatchesFilter(group["filter"] as JObject, host, st => Installations().Any(i => i.Host == host && i.State == st));
        }

        /// <summary>Sorts (sort/dir or the sorters JSON) and pages (start/limit, or page) a list; numbers sort as numbers.</summary>
        private static List<JObject> Page(IEnumerable<JObject> rows, HostRequest r, string defaultSort, bool defaultDescending, out int total)
        {
            var list = rows.ToList();
            total = list.Count;
            var field = r.Q("sort");
            var dir = r.Q("dir");
            if (string.IsNullOrEmpty(field) && !string.IsNullOrEmpty(r.Q("sorters")))
            {
                try
                {
                    var s = JArray.Parse(r.Q("sorters")).First;
                    field = s?.S("property") ?? s?.S("field");
                    dir = s?.S("direction");
                }
                catch (Exception) { }
            }
            field = string.IsNullOrEmpty(field) ? defaultSort : field;
            var descending = string.IsNullOrEmpty(dir) ? defaultDescending : dir.Equals("DESC", StringComparison.OrdinalIgnoreCase);
            if (field != null)
            {
                Comparison<JObject> cmp = (a, b) =>
                {
                    var x = a.S(field); var y = b.S(field);
                    var c = double.TryParse(x, out var dx) && double.TryParse(y, out var dy) ? dx.CompareTo(dy) : string.Compare(x, y, StringComparison.OrdinalIgnoreCase);
                    return descending ? -c : c;
                };
                list = list.OrderBy(x => x, Comparer<JObject>.Create(cmp)).ToList();
            }
            int.TryParse(r.Q("limit"), out var limit);
            var hasStart = int.TryParse(r.Q("start"), out var start);
            if (!hasStart && int.TryParse(r.Q("page"), out var page) && page > 0 && limit > 0)
                start = (page - 1) * limit;
            IEnumerable<JObject> paged = list.Skip(Math.Max(0, start));
            if (limit > 0) paged = paged.Take(limit);
            return paged.ToList();
        }

        private static bool Contains(string value, string search) =>
            string.IsNullOrEmpty(search) || (value ?? "").IndexOf(search, StringComparison.OrdinalIgnoreCase) >= 0;

        private HostResponse SmartGroupSummary(string type)
        {
            type = type == "host" ? "host" : "product";
            var groups = (Store("smart_groups")[type] as JArray ?? new JArray()).OfType<JObject>().Select(g => new JObject
            {
                ["id"] = g.S("id"),
                ["name"] = g.S("name"),
                ["custom_columns"] = g.S("custom_columns") ?? (type == "host" ? "host_name,group_name" : "product_name,vendor_name"),
                ["all_custom_columns"] = g.S("all_custom_columns") ?? (type == "host" ? "host_name,group_name,score,updated" : "product_name,vendor_name,patched_version,no_insecure"),
                ["editable"] = g.S("editable") ?? "0",
                ["totalNum"] = (type == "host"
                    ? Hosts.OfType<JObject>().Count(h => InHostGroup(g.S("id"), h))
                    : Products.OfType<JObject>().Count(p => InProductGroup(g.S("id"), p))).ToString()
            });
            return HostResponse.Json(new JObject { ["success"] = true, ["data"] = new JArray(groups) });
        }

        private HostResponse SiteList()
        {
            var rows = Sites.OfType<JObject>().Select(s => new JObject
            {
                ["group_id"] = s.S("group_id"),
                ["group_name"] = s.S("group_name"),
                ["ad_container"] = s.S("ad_container") ?? "",
                ["hosts"] = Hosts.OfType<JObject>().Count(h => h.S("group_id") == s.S("group_id"))
            }).ToList();
            return HostResponse.Json(new JObject { ["success"] = true, ["error_code"] = false, ["data"] = new JObject { ["rows"] = new JArray(rows), ["total"] = rows.Count.ToString() } });
        }

        private JObject HostRow(JObject h)
        {
            var list = Installations().Where(i => i.Host == h).ToList();
            var secure = list.Count(i => i.State == "secure");
            return new JObject
            {
                ["nsi_device_id"] = h.S("nsi_device_id"),
                ["host_name"] = h.S("host_name"),
                ["score"] = list.Count == 0 ? "100" : ((int)Math.Round(100.0 * secure / list.Count)).ToString(),
                ["updated"] = h.S("updated"),
                ["num_insecure"] = list.Count(i => i.State == "insecure").ToString(),
                ["num_eol"] = list.Count(i => i.State == "eol").ToString(),
                ["num_patched"] = secure.ToString(),
                ["num_installations"] = list.Count.ToString(),
                ["group_name"] = Sites.OfType<JObject>().FirstOrDefault(s => s.S("group_id") == h.S("group_id"))?.S("group_name"),
                ["software_inspector_version"] = h.S("software_inspector_version"),
                ["software_inspector_id"] = h.S("software_inspector_id"),
                ["smartgroup_id"] = null
            };
        }

        private HostResponse HostList(HostRequest r)
        {
            var group = r.Q("smartGroupId");
            var site = r.Q("group_id");
            var inspector = r.Q("software_inspector_id");
            var hosts = Hosts.OfType<JObject>().Where(h =>
                InHostGroup(group, h) &&
                (string.IsNullOrEmpty(site) || site == "0" || site == "-1" || h.S("group_id") == site) &&
                (string.IsNullOrEmpty(inspector) || inspector == "0" || h.S("software_inspector_id") == inspector) &&
                Contains(h.S("host_name"), r.Q("host_name")));
            var rows = Page(hosts.Select(h => { var row = HostRow(h); row["smartgroup_id"] = group; return row; }), r, "host_name", false, out var total);
            return Rows(rows, total);
        }

        private HostResponse HostOverview(string deviceId)
        {
            var h = Hosts.OfType<JObject>().FirstOrDefault(x => x.S("nsi_device_id") == deviceId);
            if (h == null)
                return HostResponse.Json(new JObject { ["success"] = false, ["error_code"] = true, ["message"] = $"No host {deviceId}." }, 404);
            var list = Installations().Where(i => i.Host == h).ToList();
            var site = Sites.OfType<JObject>().FirstOrDefault(s => s.S("group_id") == h.S("group_id"));
            var vulns = list.Where(i => i.State != "secure").Select(i => i.Product?.S("vuln_id")).Where(v => v != null && v != "0").Distinct().Count();
            return HostResponse.Json(new JObject
            {
                ["success"] = true,
                ["error_code"] = false,
                ["data"] = new JObject
                {
                    ["host"] = new JObject
                    {
                        ["host"] = h.S("host_name"),
                        ["langroup"] = h.S("langroup"),
                        ["scan_type"] = h.S("scan_type"),
                        ["no_scans"] = h.S("no_scans"),
                        ["updated"] = h.S("updated"),
                        ["score"] = HostRow(h).S("score"),
                        ["no_insecure"] = list.Count(i => i.State == "insecure"),
                        ["no_patched"] = list.Count(i => i.State == "secure"),
                        ["no_eol"] = list.Count(i => i.State == "eol"),
                        ["no_total"] = list.Count,
                        ["no_zombie"] = h.I("no_zombie")
                    },
                    ["vulnerabilities"] = vulns.ToString(),
                    ["group"] = site == null ? null : new JObject
                    {
                        ["group_id"] = site.S("group_id"),
                        ["account_id"] = Config.S("account_id"),
                        ["grouping_type"] = "1",
                        ["name"] = site.S("group_name"),
                        ["group_type"] = "site",
                        ["parent_id"] = "0",
                        ["ad_dn"] = site.S("ad_container"),
                        ["tag"] = ""
                    }
                }
            });
        }

        private HostResponse HostScanResults(HostRequest r)
        {
            var h = Hosts.OfType<JObject>().FirstOrDefault(x => x.S("nsi_device_id") == r.Q("device_id"));
            if (h == null)
                return HostResponse.Json(new JObject { ["success"] = false, ["error_code"] = true, ["message"] = $"No host {r.Q("device_id")}." }, 404);
            bool Want(string state) =>
                state == "secure" ? J.Flag(r.Q("patched")) : state == "eol" ? J.Flag(r.Q("eol")) : J.Flag(r.Q("insecure"));
            var rows = Installations().Where(i => i.Host == h && Want(i.State)).Select(i =>
            {
                var row = new JObject
                {
                    ["product_id"] = i.Result.S("product_id"),
                    ["product_name"] = i.Product?.S("product_name") ?? i.Result.S("product_name"),
                    ["vendor_name"] = i.Product?.S("vendor_name"),
                    ["version"] = i.Result.S("version"),
                    ["secure_version"] = i.Product?.S("patched_version"),
                    ["state"] = i.State == "secure" ? "Secure" : i.State == "eol" ? "End-Of-Life" : "Insecure",
                    ["path"] = i.Result.S("path"),
                    ["missing_ms_kb"] = i.Result.S("missing_ms_kb") ?? "",
                    ["soft_type"] = i.Product?.S("soft_type"),
                    ["direct_download"] = i.Product?.S("file") != null ? r.BaseUrl + $"files/sps/{i.Product.S("product_id")}/{i.Product.S("file")}" : ""
                };
                AddAdvisory(row, i.State == "secure" ? null : i.Product?.S("vuln_id"));
                row["issued"] = row["vuln_create_date"];
                row["vuln_count"] = i.State == "secure" ? 0 : (Advisory(i.Product?.S("vuln_id"))?["cve"] as JArray)?.Count ?? 0;
                return row;
            });
            var sorted = Page(rows, r, "product_name", false, out _);
            return HostResponse.Json(new JObject { ["success"] = true, ["error_code"] = false, ["data"] = new JArray(sorted) });
        }

        private HostResponse AgentDetails()
        {
            var newest = Config.S("newest_agent_version");
            var minimum = Config.S("min_supported_agent_version");
            var all = Hosts.OfType<JObject>().ToList();
            var agents = all.Where(h => !string.IsNullOrEmpty(h.S("agent_version"))).ToList();
            return Ok(new JObject
            {
                ["data"] = new JObject
                {
                    ["numberOfHosts"] = all.Count,
                    ["numberOfHostsWithAgent"] = agents.Count,
                    ["numberOfHostsWithoutAgent"] = all.Count - agents.Count,
                    ["numberOfHostsWithNewestAgent"] = agents.Count(h => CompareVersions(h.S("agent_version"), newest) >= 0),
                    ["numberOfHostsWithOlderAgent"] = agents.Count(h => CompareVersions(h.S("agent_version"), newest) < 0 && CompareVersions(h.S("agent_version"), minimum) >= 0),
                    ["numberOfHostsWithOutdatedAgent"] = agents.Count(h => CompareVersions(h.S("agent_version"), minimum) < 0)
                }
            });
        }

        private bool IsDeployed(string field, string value) =>
            Deployments.OfType<JObject>().Any(d => d.S(field) == value && d.S("is_deleted") != "1");

        private HostResponse SpsList(HostRequest r)
        {
            var search = r.Q("search");
            var byCve = r.Q("searchType") == "2";
            var rows = new List<JObject>();
            foreach (var p in Products.OfType<JObject>())
            {
                if (!InProductGroup(r.Q("smartgroup_id"), p)) continue;
                if (byCve ? !((Advisory(p.S("vuln_id"))?["cve"] as JArray)?.Any(c => Contains(c.ToString(), search)) ?? string.IsNullOrEmpty(search)) : !Contains(p.S("product_name"), search)) continue;
                if (J.Flag(r.Q("hideMicrosoftProducts")) && Contains(p.S("vendor_name"), "Microsoft")) continue;
                var updateable = p.S("file") != null ? 1 : 0;
                if (J.Flag(r.Q("onlyUpdatable")) && updateable == 0) continue;
                var row = new JObject
                {
                    ["product_id"] = p.S("product_id"),
                    ["product_name"] = p.S("product_name"),
                    ["bare_product_name"] = p.S("bare_product_name") ?? p.S("product_name"),
                    ["vendor_name"] = p.S("vendor_name"),
                    ["patched_version"] = p.S("patched_version"),
                    ["minimum_version"] = p.S("minimum_version"),
                    ["version_rule_id"] = p.S("version_rule_id"),
                    ["arch"] = p.S("arch"),
                    ["disregard_architecture"] = p.S("disregard_architecture") ?? "0",
                    ["created_at"] = p.S("created_at"),
                    ["updated"] = p.S("updated"),
                    ["updateable"] = updateable,
                    ["uninstallable"] = p.S("uninstallable") ?? "0",
                    ["download_url"] = updateable == 1 ? r.BaseUrl + $"files/sps/{p.S("product_id")}/{p.S("file")}" : "",
                    ["special_version"] = p.S("special_version") ?? "",
                    ["special_minimum_version"] = p.S("special_minimum_version") ?? "",
                    ["smartgroup_id"] = r.Q("smartgroup_id"),
                    ["is_deployed"] = IsDeployed("product_id", p.S("product_id")) ? "1" : "0"
                };
                AddAdvisory(row, p.S("vuln_id"));
                AddCounts(row, p.S("product_id"), "no_", "no_total", "no_hosts");
                if (J.Flag(r.Q("showOnlyEolOrInsecure")) && row.I("no_insecure") + row.I("no_eol") == 0) continue;
                rows.Add(row);
            }
            var page = Page(rows, r, "product_name", false, out var total);
            return Rows(page, total);
        }

        private static readonly string[] DeployTypes = { "Exe", "Msi", "Msix", "Msp", "Msu", "Portable", "WinZipped", "WinOthers", "Dmg", "Pkg", "MacZipped", "MacOthers" };
        private static readonly string[] Archs = { "Win64", "Win32", "WinArm", "WinArm64", "WinNeutral", "MacIntel", "MacAppleSilicon", "MacOthers" };

        private int SubscriptionStatus(string field, string value) =>
            Subscriptions.OfType<JObject>().FirstOrDefault(s => s.S(field) == value)?.I("status") ?? 0;

        private JObject VpmRow(HostRequest r, JObject v)
        {
            var row = new JObject
            {
                ["product_id"] = v.S("product_id"),
                ["vpm_id"] = v.S("vpm_id"),
                ["product_name"] = v.S("product_name"),
                ["manufacturer"] = v.S("manufacturer"),
                ["version"] = v.S("version"),
                ["platform"] = v.S("platform"),
                ["arch"] = v.S("arch"),
                ["type"] = v.S("type"),
                ["language"] = v.S("language"),
                ["auto_deploy"] = v.I("auto_deploy"),
                ["is_deployed"] = IsDeployed("vpm_id", v.S("vpm_id")) ? "1" : "0",
                ["date_modified"] = v.S("date_modified"),
                ["created_on"] = v.S("date_added"),
                ["has_download"] = v.I("has_download"),
                ["file_size"] = v.I("has_download") == 1 ? FileBytes("vpm", v.S("vpm_id")).Length : 0,
                ["filename"] = v.S("filename"),
                ["silent_switches"] = v.S("silent_switches"),
                ["disregard_architecture"] = "0",
                ["smartgroup_id"] = r.Q("smartgroup_id"),
                ["subscription_status"] = SubscriptionStatus("vpm_id", v.S("vpm_id"))
            };
            AddAdvisory(row, v.S("vuln_id"));
            var counts = new JObject();
            AddCounts(counts, v.S("product_id"), "num_", "total", "num_affected_hosts");
            foreach (var p in counts.Properties()) row[p.Name] = p.Value.ToString();
            return row;
        }

        private HostResponse VpmList(HostRequest r)
        {
            var selectedLanguages = SplitList(r.Q("langSelected"));
            var types = DeployTypes.Where(t => J.Flag(r.Q("deployType" + t))).Select(t => t.ToLowerInvariant()).ToList();
            var archs = Archs.Where(a => J.Flag(r.Q("arch" + a))).Select(a => a.ToLowerInvariant()).ToList();
            var rows = new List<JObject>();
            foreach (var v in Vpm.OfType<JObject>())
            {
                var product = Product(v.S("product_id"));
                if (!InProductGroup(r.Q("smartgroup_id"), product)) continue;
                if (!Contains(v.S("product_name"), r.Q("search")) || (!string.IsNullOrEmpty(r.Q("softType")) && product?.S("soft_type") != r.Q("softType"))) continue;
                if (J.Flag(r.Q("downloadOnly")) && v.I("has_download") != 1) continue;
                var inEnvironment = Installations(v.S("product_id")).Any();
                var mine = J.Flag(r.Q("myEnvironmentProducts"));
                var notMine = J.Flag(r.Q("notMyEnvironmentProducts"));
                if (mine != notMine && inEnvironment != mine) continue;
                if (J.Flag(r.Q("readyDeploy")) && v.I("auto_deploy") != 1) continue;
                if (J.Flag(r.Q("vpmHideMicrosoftProducts")) && Contains(v.S("manufacturer"), "Microsoft")) continue;
                if (J.Flag(r.Q("digitallySigned")) && v.S("signed") != "1") continue;
                if (J.Flag(r.Q("vpmProductsPatched")) && inEnvironment && Installations(v.S("product_id")).All(i => i.State == "secure")) continue;
                if (selectedLanguages.Count > 0 && !selectedLanguages.Contains(v.S("language") ?? "", StringComparer.OrdinalIgnoreCase)) continue;
                if (types.Count > 0 && !types.Contains(DeployFamily(v))) continue;
                if (archs.Count > 0 && !archs.Contains((v.S("arch") ?? "").ToLowerInvariant())) continue;
                rows.Add(VpmRow(r, v));
            }
            var page = Page(rows, r, "product_name", false, out var total);
            return Rows(page, total);
        }

        /// <summary>The deployType filter family of a package: its type, "winzipped"/"maczipped" for zips, "winothers"/"macothers" for anything else.</summary>
        private static string DeployFamily(JObject v)
        {
            var type = (v.S("type") ?? "").ToLowerInvariant();
            var mac = (v.S("arch") ?? "").StartsWith("mac", StringComparison.OrdinalIgnoreCase);
            if (type == "zip") return mac ? "maczipped" : "winzipped";
            if (type == "legacy") return "exe";
            return DeployTypes.Select(t => t.ToLowerInvariant()).Contains(type) ? type : mac ? "macothers" : "winothers";
        }

        private static List<string> SplitList(string value) =>
            (value ?? "").Split(new[] { ',', ';', '|' }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).Where(x => x.Length > 0).ToList();

        private HostResponse ByopList(HostRequest r)
        {
            var group = r.Q("smartGroupId");
            var package = r.Q("package");
            var rows = new List<JObject>();
            foreach (var productId in Installations().Select(i => i.Result.S("product_id")).Distinct())
            {
                var p = Product(productId);
                if (p == null || !InProductGroup(group, p) || !Contains(p.S("product_name"), r.Q("product_name"))) continue;
                var vpm = Vpm.OfType<JObject>().FirstOrDefault(v => v.S("product_id") == productId && v.I("has_download") == 1);
                var hasSps = p.S("file") != null;
                if (package == "SPS" && !hasSps) continue;
                if (package == "VPM" && vpm == null) continue;
                if (package == "nopackage" && (hasSps || vpm != null)) continue;
                var row = new JObject
                {
                    ["product_id"] = productId,
                    ["product_name"] = p.S("product_name"),
                    ["vendor_name"] = p.S("vendor_name"),
                    ["patched_version"] = p.S("patched_version"),
                    ["minimum_version"] = p.S("minimum_version"),
                    ["secure_version"] = p.S("patched_version"),
                    ["vpm_id"] = vpm?.S("vpm_id"),
                    ["platform"] = vpm?.S("platform") ?? p.S("platform"),
                    ["soft_type"] = p.S("soft_type"),
                    ["direct_download"] = hasSps ? r.BaseUrl + $"files/sps/{productId}/{p.S("file")}" : ""
                };
                AddAdvisory(row, p.S("vuln_id"));
                AddCounts(row, productId, "num_", "num_installations", "num_hosts");
                rows.Add(row);
            }
            var page = Page(rows, r, "product_name", false, out var total);
            return Rows(page, total);
        }

        private HostResponse VpmSilentDetails(string vpmId)
        {
            var v = VpmPackage(vpmId);
            if (v == null)
                return HostResponse.Json(new JObject { ["success"] = false, ["message"] = $"No VPM package {vpmId}." }, 404);
            return HostResponse.Json(new JObject
            {
                ["vpm_id"] = v.S("vpm_id"),
                ["product_name"] = v.S("product_name"),
                ["manufacturer"] = v.S("manufacturer"),
                ["version"] = v.S("version"),
                ["signed"] = v.S("signed") ?? "0",
                ["platform"] = v.S("platform"),
                ["type"] = v.S("type"),
                ["silent_switches"] = v.S("silent_switches"),
                ["uninstall_string"] = v.S("uninstall_string"),
                ["filename"] = v.S("filename"),
                ["is_multi_setup"] = v["additional_files"] is JArray extra && extra.Count > 0,
                ["filename_extracted"] = v.S("filename_extracted") ?? "",
                ["file_size"] = v.I("has_download") == 1 ? FileBytes("vpm", vpmId).Length : 0,
                ["date_modified"] = v.S("date_modified"),
                ["has_download"] = v.I("has_download"),
                ["auto_deploy"] = v.I("auto_deploy"),
                ["additional_packages"] = new JArray((v["additional_files"] as JArray ?? new JArray()).Select((f, i) => new JObject { ["filename"] = f.ToString(), ["multi_package_id"] = (i + 1).ToString() }))
            });
        }

        private HostResponse VpmDetails(HostRequest r)
        {
            // Any non-empty token passes, and it is not matched against an account or a temp
            // token. The SVM API rejects a token it does not know.
            if (string.IsNullOrEmpty(r.Q("token")))
                return Unauthorized("No API token given.");
            var ids = SplitList(r.Q("vpm_id"));
            var packages = Vpm.OfType<JObject>().Where(v => ids.Count == 0 || ids.Contains(v.S("vpm_id"))).Select(v => new JObject
            {
                ["vpm_id"] = v.I("vpm_id"),
                ["product_name"] = v.S("product_name"),
                ["manufacturer"] = v.S("manufacturer"),
                ["version"] = v.S("version"),
                ["type"] = v.S("type"),
                ["language"] = v.S("language"),
                ["platform"] = v.S("platform"),
                ["date_added"] = v.S("date_added"),
                ["date_modified"] = v.S("date_modified"),
                ["filename"] = v.S("filename"),
                ["silent_switches"] = v.S("silent_switches"),
                ["silent_switches_generated"] = v.S("silent_switches"),
                ["primary_file"] = v.S("filename"),
                ["primary_file_version"] = v.S("version"),
                ["virus_total_score"] = 0,
                ["status"] = 1,
                ["login_required"] = "0",
                ["md5"] = v.I("has_download") == 1 ? Hash(MD5.Create(), FileBytes("vpm", v.S("vpm_id"))) : null,
                ["sha256"] = v.I("has_download") == 1 ? Hash(SHA256.Create(), FileBytes("vpm", v.S("vpm_id"))) : null,
                ["qa_status"] = 1,
                ["download_link"] = v.I("has_download") == 1 ? r.BaseUrl + $"files/vpm/{v.S("vpm_id")}/{v.S("filename")}" : null,
                ["is_downloadable"] = v.I("has_download"),
                ["quiet_uninstall_string"] = v.S("uninstall_string"),
                ["wizard_data"] = v["wizard_data"]?.DeepClone(),
                ["icon_data"] = null,
                ["icon"] = null,
                ["configuration_wizard"] = v.S("configuration_wizard")
            });
            return Ok(new JObject { ["since"] = J.Now(), ["data"] = new JArray(packages) });
        }

        private JArray ConnectionDetails() => new JArray(Connections.OfType<JObject>().Select(c => new JObject
        {
            ["daemon_id"] = DaemonOf(c)?.S("daemon_id"),
            ["id"] = c.S("id"),
            ["connection_name"] = c.S("name"),
            ["connection_type"] = c.S("connection_type"),
            ["connection_id"] = c.S("id")
        }));

        private JObject PatchInfo(HostRequest r, JObject p, JObject vpm)
        {
            var kind = vpm != null ? "vpm" : "sps";
            var id = vpm != null ? vpm.S("vpm_id") : p.S("product_id");
            var hasFile = vpm != null ? vpm.I("has_download") == 1 : p.S("file") != null;
            var info = new JObject
            {
                ["id"] = id,
                ["hash_key"] = hasFile ? Hash(SHA1.Create(), FileBytes(kind, id)) : null,
                ["product_id"] = int.TryParse(p?.S("product_id"), out var pid) ? pid : 0,
                ["secure_status"] = "1",
                ["version_rule_id"] = p?.S("version_rule_id"),
                ["secure_version"] = p?.S("patched_version"),
                ["version"] = r.Q("version") ?? vpm?.S("version") ?? p?.S("patched_version"),
                ["product_name"] = vpm?.S("product_name") ?? p?.S("product_name"),
                ["architecture"] = r.Q("architecture") ?? vpm?.S("arch") ?? p?.S("arch"),
                ["path"] = (p?["file_paths"] as JArray)?.FirstOrDefault()?.S("path"),
                ["missing_ms_kb"] = "",
                ["psi_au"] = "0",
                ["direct_download"] = hasFile ? r.BaseUrl + $"files/{kind}/{id}/{(vpm != null ? vpm.S("filename") : p.S("file"))}" : "",
                ["soft_type"] = p?.S("soft_type"),
                ["vendor_id"] = p?.I("vendor_id") ?? 0,
                ["vendor_name"] = vpm?.S("manufacturer") ?? p?.S("vendor_name"),
                ["silent_install_parameters"] = vpm?.S("silent_switches") ?? p?.S("silent_install_parameters"),
                ["minimum_version"] = p?.S("minimum_version"),
                ["special_minimum_version"] = p?.S("special_minimum_version") ?? "",
                ["special_version"] = r.Q("special_version") ?? p?.S("special_version") ?? "",
                ["special_path"] = "",
                ["special_handler"] = "0",
                ["product_name_regexp"] = new JArray(),
                ["uninstall_silent_params"] = new JArray(SplitList(vpm?.S("uninstall_string") ?? p?.S("uninstall_string"))),
                ["created_at"] = p?.S("created_at"),
                ["csi_major_warning"] = "",
                ["sha1"] = hasFile ? Hash(SHA1.Create(), FileBytes(kind, id)) : null,
                ["isRelevant"] = Installations(p?.S("product_id")).Any() ? "1" : "0"
            };
            AddAdvisory(info, p?.S("vuln_id"));
            info["vuln_count"] = ((Advisory(p?.S("vuln_id"))?["cve"] as JArray)?.Count ?? 0).ToString();
            info["vuln_zero_day"] = "0";
            info["vuln_solution_status"] = Advisory(p?.S("vuln_id"))?.S("solution_status");
            info["vuln_overall_score"] = info["vuln_cvss_score_all"];
            info["vuln_where_type"] = Advisory(p?.S("vuln_id"))?.S("where_type");
            info["vuln_impact_type"] = Advisory(p?.S("vuln_id"))?.S("impact_type");
            if (vpm != null)
            {
                info["filename"] = vpm.S("filename");
                info["signed"] = vpm.S("signed");
                info["uninstall_string"] = vpm.S("uninstall_string");
                info["silent_param"] = vpm.S("silent_switches");
                info["md5"] = hasFile ? Hash(MD5.Create(), FileBytes("vpm", id)) : null;
                info["connection_detail"] = ConnectionDetails();
            }
            return info;
        }

        private HostResponse SpsPackageInfo(HostRequest r)
        {
            var p = Product(r.Q("product_id"));
            if (p == null || (!string.IsNullOrEmpty(r.Q("version_rule_id")) && p.S("version_rule_id") != r.Q("version_rule_id")))
                return HostResponse.Json(new JObject { ["success"] = false, ["message"] = $"No product {r.Q("product_id")} with version rule {r.Q("version_rule_id")}." }, 404);
            var hasFile = p.S("file") != null;
            var url = hasFile ? r.BaseUrl + $"files/sps/{p.S("product_id")}/{p.S("file")}" : null;
            var sha1 = hasFile ? Hash(SHA1.Create(), FileBytes("sps", p.S("product_id"))) : null;
            var languages = (p["languages"] as JArray ?? new JArray()).Select(l => new JObject
            {
                ["language"] = l.ToString(),
                ["url"] = hasFile ? r.BaseUrl + $"files/sps/{p.S("product_id")}/{Uri.EscapeDataString(l.ToString())}/{p.S("file")}" : null,
                ["sha1"] = sha1,
                ["silent_install_parameters"] = p.S("silent_install_parameters")
            });
            return HostResponse.Json(new JObject
            {
                ["success"] = true,
                ["package_info"] = PatchInfo(r, p, null),
                ["available_package_languages"] = new JArray(languages),
                ["sha1"] = new JObject { ["success"] = hasFile, ["error_code"] = 0, ["results"] = hasFile ? new JArray(new JObject { ["sha1"] = sha1, ["url"] = url }) : new JArray() }
            });
        }

        private HostResponse VpmPackageInfo(HostRequest r)
        {
            var v = VpmPackage(r.Q("vpm_id"));
            if (v == null)
                return HostResponse.Json(new JObject { ["success"] = false, ["message"] = $"No VPM package {r.Q("vpm_id")}." }, 404);
            return HostResponse.Json(new JObject
            {
                ["success"] = true,
                ["package_info"] = PatchInfo(r, Product(v.S("product_id")) ?? Product(r.Q("product_id")), v),
                ["available_package_languages"] = new JArray(v.S("language") ?? "English"),
                ["connection_detail"] = ConnectionDetails()
            });
        }

        private HostResponse DefPaths(HostRequest r)
        {
            var p = Product(r.Q("id"));
            if (p == null)
                return HostResponse.Json(new JObject { ["success"] = false, ["message"] = $"No product {r.Q("id")}." }, 404);
            var found = Installations(p.S("product_id")).Where(i => !string.IsNullOrEmpty(i.Result.S("path")))
                .GroupBy(i => i.Result.S("path"), StringComparer.OrdinalIgnoreCase).ToDictionary(g => g.Key, g => g.Count(), StringComparer.OrdinalIgnoreCase);
            var rows = new List<JObject>();
            var matched = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var fp in (p["file_paths"] as JArray ?? new JArray()).OfType<JObject>())
            {
                var hits = found.Where(f => PathMatches(fp.S("path"), f.Key)).ToList();
                foreach (var h in hits) matched.Add(h.Key);
                rows.Add(new JObject { ["path"] = fp.S("path"), ["checked"] = "1", ["count"] = hits.Sum(h => h.Value).ToString(), ["csidl"] = fp["csidl"]?.DeepClone() ?? new JArray() });
            }
            if (!J.Flag(r.Q("isRelevant")))
                foreach (var f in found.Where(f => !matched.Contains(f.Key)))
                    rows.Add(new JObject { ["path"] = f.Key, ["checked"] = "0", ["count"] = f.Value.ToString(), ["csidl"] = new JArray() });
            return HostResponse.Json(new JObject
            {
                ["success"] = true,
                ["advancedOption"] = rows.Any(x => (x["csidl"] as JArray)?.Count > 0),
                ["minimum_version"] = p.S("minimum_version"),
                ["special_minimum_version"] = p.S("special_minimum_version") ?? "",
                ["special_version"] = p.S("special_version") ?? "",
                ["rows"] = new JArray(rows)
            });
        }

        private static readonly Dictionary<string, string> FolderMarks = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["%PROGRAMFILES%"] = @":\Program Files\",
            ["%PROGRAMFILES(X86)%"] = @":\Program Files (x86)\",
            ["%LOCALAPPDATA%"] = @"\AppData\Local\",
            ["%APPDATA%"] = @"\AppData\Roaming\",
            ["%SYSTEMROOT%"] = @":\Windows\",
            ["%USERPROFILE%"] = @":\Users\"
        };

        /// <summary>Whether a path found on a host is the defined path: same remainder after the folder variable, found under that folder.</summary>
        private static bool PathMatches(string defined, string found)
        {
            if (string.IsNullOrEmpty(defined) || string.IsNullOrEmpty(found)) return false;
            var end = defined.StartsWith("%") ? defined.IndexOf('%', 1) : -1;
            if (end < 0) return string.Equals(defined, found, StringComparison.OrdinalIgnoreCase);
            var variable = defined.Substring(0, end + 1);
            var rest = defined.Substring(end + 1);
            return found.EndsWith(rest, StringComparison.OrdinalIgnoreCase) &&
                (!FolderMarks.TryGetValue(variable, out var mark) || found.IndexOf(mark, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        private HostResponse InstallParams(HostRequest r)
        {
            var productId = r.Q("product_id");
            if (Product(productId) == null)
                return Fail(404, Code("invalid_operation", 5), $"No product {productId}.");
            var rows = store.Array("install_params").OfType<JObject>()
                .Where(x => x.S("valid_for") == "*" || SplitList(x.S("valid_for")).Contains(productId))
                .Select(x => (JObject)x.DeepClone());
            return Ok(new JObject { ["data"] = new JObject { ["rows"] = new JArray(rows) } });
        }

        private HostResponse Script(HostRequest r)
        {
            var scripts = Store("scripts");
            var category = r.Q("category") ?? "install";
            var type = r.Q("type") ?? "js";
            var text = (J.Flag(r.Q("multilingual")) ? scripts[category + "_multilingual"]?[type] : null) ?? scripts[category]?[type];
            if (text == null)
                return HostResponse.Json(new JObject { ["error_code"] = Code("invalid_operation", 5), ["message"] = $"No {type} script for {category}." }, 404);
            return HostResponse.Json(new JObject { ["error_code"] = 0, ["data"] = new JObject { ["script"] = text.ToString() } });
        }

        private HostResponse AdvisoryDetails(HostRequest r)
        {
            var vulnId = (r.Json as JObject)?.S("vuln_id") ?? r.Form.GetValueOrDefault("vuln_id") ?? r.Q("vuln_id");
            var a = Advisory(vulnId);
            if (a == null)
                return HostResponse.Json(new JObject { ["success"] = false, ["message"] = $"No advisory SA{vulnId}." }, 404);
            JObject Text(string text, string type) => text == null ? null : new JObject { ["text_text"] = text, ["text_type_value"] = type, ["text_type_name"] = type };
            var products = Products.OfType<JObject>().Where(p => p.S("vuln_id") == vulnId).ToList();
            var criticalityNames = new[] { "Not critical", "Extremely critical", "Highly critical", "Moderately critical", "Less critical" };
            var crit = a.I("criticality");
            var data = new JObject
            {
                ["details"] = new JObject
                {
                    ["said"] = "SA" + vulnId,
                    ["vuln_title"] = a.S("title"),
                    ["vuln_create_date"] = a.S("create_date"),
                    ["vuln_critical_boolean"] = crit > 0 && crit <= 2 ? "1" : "0",
                    ["vuln_cvss_vector"] = a.S("cvss_vector"),
                    ["vuln_cvss3_vector"] = a.S("cvss3_vector"),
                    ["vuln_cvss4_vector"] = a.S("cvss4_vector"),
                    ["cvss_data"] = new JObject { ["BaseScore"] = a.S("cvss_score"), ["OverallScore"] = a.S("cvss_score") },
                    ["cvss3_data"] = new JObject { ["BaseScore"] = a.S("cvss3_score"), ["OverallScore"] = a.S("cvss3_score") },
                    ["cvss4_data"] = new JObject { ["BaseScore"] = a.S("cvss4_score"), ["OverallScore"] = a.S("cvss4_score"), ["BaseThreatScore"] = a.S("cvss4_score") }
                },
                ["vendors"] = string.Join(", ", products.Select(p => p.S("vendor_name")).Distinct()),
                ["cve"] = new JArray((a["cve"] as JArray ?? new JArray()).Select(c => new JObject { ["cve_reference"] = c.ToString(), ["BaseScore"] = a.S("cvss3_score"), ["OverallScore"] = a.S("cvss3_score"), ["cvss_vector"] = a.S("cvss3_vector") })),
                ["description"] = Text(a.S("description"), "description"),
                ["solution"] = Text(a.S("solution"), "solution"),
                ["credits"] = Text(a.S("credits"), "credits"),
                ["changelog"] = Text(a.S("changelog"), "changelog"),
                ["originalAdvisory"] = Text(a.S("original_advisory"), "original_advisory"),
                ["ratingReason"] = Text(a.S("rating_reason"), "rating_reason"),
                ["advisorySolutionStatusText"] = a.S("solution_status"),
                ["advisoryCriticalityText"] = crit >= 0 && crit < criticalityNames.Length ? criticalityNames[crit] : "-",
                ["advisoryImpact"] = new JArray(SplitList(a.S("impact_type")).Select(i => new JObject { ["impact_type_name"] = i, ["vuln_id"] = vulnId })),
                ["advisoryWhere"] = new JObject { ["where_type_name"] = a.S("where_type"), ["vuln_id"] = vulnId },
                ["affectedOs"] = new JArray(),
                ["affectedSoftware"] = new JArray(products.Select(p => new JArray(p.S("product_id"), p.S("product_name")))),
                ["shortDescription"] = a.S("title"),
                ["threatScore"] = a.S("threat_score"),
                ["languages"] = new JObject { ["english"] = true, ["danish"] = false, ["german"] = false },
                ["exploit"] = a.S("exploit") ?? "0",
                ["poc"] = a.S("poc") ?? "0",
                ["deepLinks"] = ""
            };
            return Ok(new JObject { ["data"] = data });
        }

        private HostResponse LanguageList(bool selectedOnly)
        {
            var selected = SplitList(Configuration.S("vpm.langSelected_0"));
            var rows = Languages.OfType<JObject>()
                .Select(l => new JObject
                {
                    ["id"] = l["id"],
                    ["language"] = l.S("language"),
                    ["code"] = l.S("code"),
                    ["lcid"] = l["lcid"],
                    ["is_selected"] = selected.Contains(l.S("language"), StringComparer.OrdinalIgnoreCase) || selected.Contains(l.S("id"))
                })
                .Where(l => !selectedOnly || l.Value<bool>("is_selected"));
            return Ok(new JObject { ["data"] = new JObject { ["rows"] = new JArray(rows) } });
        }

        private static readonly Dictionary<string, string> SpsViewKeys = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["sps_lite_page"] = "sps.litePage", ["spsLitePage"] = "sps.litePage",
            ["hide_microsoft_products"] = "sps.hideMicrosoftProducts",
            ["view_solutions"] = "sps.viewSolutions",
            ["show_only_eol_or_insecure"] = "sps.showOnlyEolOrInsecure",
            ["only_updatable"] = "sps.onlyUpdatable",
            ["highlight_non_existing"] = "sps.highlightNonExisting"
        };

        private static readonly Dictionary<string, string> VpmViewKeys = BuildVpmViewKeys();

        private static Dictionary<string, string> BuildVpmViewKeys()
        {
            var keys = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
            {
                ["download_product_only"] = "vpm.downloadOnly",
                ["my_environment_product"] = "vpm.myEnvironmentProducts",
                ["not_my_environment_product"] = "vpm.notMyEnvironmentProducts",
                ["ready_deploy"] = "vpm.readyDeploy",
                ["lang_selected"] = "vpm.langSelected_0",
                ["mac_download"] = "vpm.macdownload",
                ["vpm_msProductsHiding"] = "vpm.vpmHideMicrosoftProducts",
                ["digitally_signed"] = "vpm.digitallySigned",
                ["vpm_productspatched"] = "vpm.vpmProductsPatched"
            };
            foreach (var t in DeployTypes) keys["deployType" + t] = "vpm.deployType" + t;
            foreach (var a in Archs) keys["arch" + a] = "vpm.arch" + a;
            return keys;
        }

        /// <summary>Stores the view settings sent (JSON body, form or query) into the configuration that checklogin answers.</summary>
        private HostResponse SaveView(HostRequest r, Dictionary<string, string> keys)
        {
            var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            if (r.Json is JObject body)
                foreach (var p in body.Properties()) values[p.Name] = p.Value.Type == JTokenType.Null ? null : p.Value.ToString();
            foreach (var p in r.Form) values[p.Key] = p.Value;
            foreach (var p in r.Query) values[p.Key] = p.Value;
            var changed = new JArray();
            foreach (var v in values)
            {
                if (v.Value == null || !keys.TryGetValue(v.Key, out var setting)) continue;
                Configuration[setting] = v.Value;
                changed.Add(setting);
            }
            if (changed.Count == 0)
                return Fail(400, Code("invalid_operation", 5), "No known view setting sent.");
            store.Save("config");
            return Ok(new JObject { ["changed"] = changed });
        }

        #endregion

        #region templates, wizards, subscriptions, deployments

        private JObject TemplateRow(JObject t)
        {
            var p = Product(t.S("product_id"));
            return new JObject
            {
                ["template_id"] = t.S("template_id"),
                ["template_name"] = t.S("template_name"),
                ["product_id"] = t.S("product_id"),
                ["product_name"] = t.S("product_name") ?? p?.S("product_name"),
                ["vendor_name"] = t.S("vendor_name") ?? p?.S("vendor_name"),
                ["patched_version"] = t.S("patched_version") ?? p?.S("patched_version"),
                ["minimum_version"] = p?.S("minimum_version"),
                ["min_version"] = t.S("min_version") ?? p?.S("minimum_version"),
                ["secure_version"] = t.S("secure_version") ?? p?.S("patched_version"),
                ["architecture"] = t.S("architecture") ?? p?.S("arch"),
                ["disregard_arc"] = t.S("disregard_arc") ?? "0",
                ["updated_on"] = t.S("updated_on"),
                ["created_on"] = t.S("created_on"),
                ["display_version"] = p?.S("patched_version"),
                ["subscription_status"] = SubscriptionStatus("template_id", t.S("template_id")),
                ["active_flag"] = t.S("is_active") == "0" ? 0 : 1
            };
        }

        private HostResponse TemplateList(HostRequest r)
        {
            var rows = Templates.OfType<JObject>().Where(t => Contains(r.Q("searchType_template") == "2" ? TemplateRow(t).S("product_name") : t.S("template_name"), r.Q("search"))).Select(TemplateRow);
            var page = Page(rows, r, "template_name", false, out var total);
            return Rows(page, total);
        }

        private HostResponse FetchTemplate(string id)
        {
            var t = Templates.OfType<JObject>().FirstOrDefault(x => x.S("template_id") == id);
            if (t == null)
                return HostResponse.Json(new JObject { ["success"] = false, ["error_code"] = Code("invalid_operation", 5), ["message"] = $"No template {id}." }, 404);
            var info = (JObject)t.DeepClone();
            foreach (var p in TemplateRow(t).Properties())
                if (info[p.Name] == null) info[p.Name] = p.Value.DeepClone();
            info["account_id"] = Config.S("account_id");
            return Ok(new JObject { ["data"] = info });
        }

        private static string First(JObject o, params string[] names) => names.Select(n => o.S(n)).FirstOrDefault(v => !string.IsNullOrEmpty(v));

        private HostResponse SaveTemplate(HostRequest r)
        {
            var body = r.Json as JObject;
            if (body == null)
                return Fail(400, Code("invalid_operation", 5), "No template data sent.");
            var name = First(body, "templateName", "template_name");
            var productId = First(body, "productId", "product_id");
            if (string.IsNullOrEmpty(name) || Product(productId) == null)
                return Fail(400, Code("invalid_operation", 5), string.IsNullOrEmpty(name) ? "A template name is required." : $"No product {productId}.");
            var id = First(body, "templateId", "template_id");
            var template = string.IsNullOrEmpty(id) ? null : Templates.OfType<JObject>().FirstOrDefault(t => t.S("template_id") == id);
            if (Templates.OfType<JObject>().Any(t => t != template && string.Equals(t.S("template_name"), name, StringComparison.OrdinalIgnoreCase)))
                return Fail(409, Code("connection_already_exists", 2), $"A template named '{name}' already exists.");
            if (template == null)
            {
                template = new JObject { ["template_id"] = NextId(Templates, "template_id", 7001), ["created_on"] = J.Now() };
                Templates.Add(template);
            }
            var p = Product(productId);
            template["template_name"] = name;
            template["product_id"] = productId;
            template["product_name"] = First(body, "productName") ?? p.S("product_name");
            template["vendor_name"] = First(body, "vendorName") ?? p.S("vendor_name");
            template["version_rule_id"] = First(body, "versionRuleId") ?? p.S("version_rule_id");
            template["architecture"] = First(body, "architecture") ?? p.S("arch");
            template["disregard_arc"] = First(body, "disregard_arc") ?? "0";
            template["is_autodeploy"] = First(body, "is_autodeploy") ?? "0";
            template["min_version"] = First(body, "minVersion") ?? p.S("minimum_version");
            template["secure_version"] = First(body, "secureVersion") ?? p.S("patched_version");
            template["patched_version"] = First(body, "patchedVersion", "version") ?? p.S("patched_version");
            template["sps_params"] = First(body, "spsParams") ?? "";
            template["xmlText"] = First(body, "xmlText") ?? "";
            template["package_type"] = First(body, "packageType") ?? "1";
            template["is_active"] = "1";
            template["updated_on"] = J.Now();
            template["wizard"] = body.DeepClone();
            store.Save("templates");
            return Ok(new JObject { ["template_id"] = template["template_id"], ["message"] = $"Template '{name}' saved." });
        }

        private JObject Connection(string id) => Connections.OfType<JObject>().FirstOrDefault(c => c.S("id") == id);

        private static IEnumerable<string> Ids(JToken token) =>
            token is JArray a ? a.Select(x => x.ToString()) : SplitList(token?.ToString());

        private HostResponse SaveWizard(HostRequest r)
        {
            var body = r.Json as JObject;
            if (body == null)
                return Fail(400, Code("invalid_operation", 5), "No wizard data sent.");
            var vpmId = First(body, "vpmId", "vpm_id");
            var vpm = string.IsNullOrEmpty(vpmId) ? null : VpmPackage(vpmId);
            var product = vpm != null ? Product(vpm.S("product_id")) : Product(First(body, "productId", "product_id"));
            // An agent deployment (3) or custom (4) package may name no product: its own files travel in its XML.
            if (product == null && vpm == null && !(new[] { "3", "4" }.Contains(First(body, "packageType")) && WizardXml(body)?.Element("packageFiles")?.Element("packageFile") != null))
                return Fail(400, Code("invalid_operation", 5), string.IsNullOrEmpty(vpmId) ? $"No product {First(body, "productId")}." : $"No VPM package {vpmId}.");
            if (vpm == null && product != null && product.S("file") == null && string.IsNullOrEmpty(First(body, "package")) && WizardXml(body)?.Element("packageFiles")?.Element("packageFile") == null)
                return Fail(400, Code("invalid_operation", 5), $"Product {product.S("product_id")} has no package to download.");
            var connections = Ids(body["connection_id"]).ToList();
            var unknown = connections.FirstOrDefault(c => Connection(c) == null);
            if (unknown != null)
                return Fail(400, Code("connection_id_missing", 3), $"No distribution connection {unknown}.");
            var wizard = new JObject { ["wizard_id"] = NextId(Wizards, "wizard_id", 1), ["kind"] = vpm != null ? "vpm" : "sps", ["created"] = J.Now(), ["data"] = body.DeepClone() };
            Wizards.Add(wizard);
            var tasks = new JArray();
            foreach (var c in connections)
                tasks.Add(Publish(r, Connection(c), product, vpm, body, new JObject { ["wizard_id"] = wizard["wizard_id"] }).S("task_id"));
            store.Save("wizards", "tasks", "deployments");
            return Ok(new JObject { ["wizard_id"] = wizard["wizard_id"], ["tasks"] = tasks, ["message"] = $"Saved; {tasks.Count} publish task(s) queued." });
        }

        /// <summary>
        /// Queues a publish_package task for the connection's daemon (data in the shape of
        /// SvmPackagePublishData) and the package status row that shows it.
        /// </summary>
        private JObject Publish(HostRequest r, JObject connection, JObject product, JObject vpm, JObject options, JObject links)
        {
            var kind = vpm != null ? "vpm" : "sps";
            var id = vpm != null ? vpm.S("vpm_id") : product?.S("product_id");
            // The package's files, script and paths as the wizard's content XML names them (the
            // first file is the package, the others go with it), else the catalogue's file. A VPM
            // wizard names the package by the bare file name of the VPM download this host serves.
            var xml = WizardXml(options);
            var files = xml?.Element("packageFiles")?.Elements("packageFile").Select(f => f.Value.Trim()).Where(f => f != "")
                .Select(f => PackageFile(r, vpm != null && f == vpm.S("filename") ? r.BaseUrl + $"files/vpm/{id}/{f}" : f)).ToList() ?? new List<JObject>();
            var main = files.FirstOrDefault() ?? PackageFile(r, First(options, "package") ?? r.BaseUrl + $"files/{kind}/{id}/{(vpm != null ? vpm.S("filename") : product?.S("file"))}");
            var version = vpm?.S("version") ?? First(options, "patchedVersion", "version") ?? product?.S("patched_version");
            var productName = First(options, "productName", "product_name") ?? vpm?.S("product_name") ?? product?.S("product_name");
            var vendor = First(options, "vendorName") ?? vpm?.S("manufacturer") ?? product?.S("vendor_name");
            var arch = First(options, "architecture") ?? vpm?.S("arch") ?? product?.S("arch");
            var packageGuid = Guid.TryParse(First(options, "guid"), out var g) && g != Guid.Empty ? g : Guid.NewGuid();
            var daemon = DaemonOf(connection);
            var taskId = Guid.NewGuid().ToString();
            var special = Version.TryParse(First(options, "specialVersion") ?? version ?? "", out var sv) ? sv.ToString() : "";
            var specialMin = Version.TryParse(First(options, "specialMinimumVersion", "minVersion") ?? product?.S("minimum_version") ?? "", out var smv) ? smv.ToString() : "";
            var scripts = Store("scripts");
            // The rules page's languages as the language table numbers them (LCIDs); the first is the primary language.
            var languages = (xml?.Element("languages")?.Elements("language") ?? Enumerable.Empty<System.Xml.Linq.XElement>())
                .Select(l => Languages.OfType<JObject>().FirstOrDefault(x => string.Equals(x.S("language"), l.Value.Trim(), StringComparison.OrdinalIgnoreCase))?["lcid"]).Where(l => l != null).ToList();
            var data = new JObject
            {
                ["connection_name"] = connection.S("name"),
                ["server_id"] = connection.S("server_id"),
                ["url"] = main["url"],
                ["filename"] = main["filename"],
                ["sha1"] = main["sha1"],
                ["md5"] = main["md5"],
                ["package_name"] = First(options, "packageName") ?? $"{productName} {version}",
                ["package_description"] = $"{productName} {version} ({vendor})",
                ["package_arguments"] = First(options, "spsParams", "silent_param") ?? vpm?.S("silent_switches") ?? product?.S("silent_install_parameters"),
                ["uninstall_string"] = vpm?.S("uninstall_string"),
                ["product_id"] = product?.S("product_id"),
                ["package_id"] = packageGuid,
                ["vpm_id"] = vpm?.S("vpm_id"),
                ["template_id"] = links.S("template_id"),
                ["wizard_id"] = links.S("wizard_id"),
                ["product_code"] = vpm?.S("product_code") ?? product?.S("product_code"),
                ["product_name"] = productName,
                ["base_product_name"] = product?.S("bare_product_name") ?? productName,
                ["vendor_name"] = vendor,
                ["architecture"] = arch,
                ["patched_version"] = version,
                ["special_version"] = special,
                ["minimum_version"] = First(options, "minVersion") ?? product?.S("minimum_version"),
                ["special_minimum_version"] = specialMin,
                ["criticality"] = Advisory(product?.S("vuln_id"))?.I("criticality") ?? 0,
                ["publish_type"] = int.TryParse(First(options, "packageType"), out var type) ? type : 1,
                // The rules page's "Apply Package To" (VPM) or "Applies to:" (SPS) index, in that page's order; else the architecture.
                ["package_system"] = int.TryParse(xml?.Element("systemApplicability")?.Value, out var system) && system >= 0 && system < 3
                    ? (vpm != null ? new[] { "only32", "only64", "both32and64" } : new[] { "both32and64", "only32", "only64" })[system]
                    : arch == "21" || arch == "win32" ? "only32" : arch == "22" || arch == "win64" ? "only64" : "both32and64",
                ["secunia_custom_naming"] = J.Flag(First(options, "customNaming", "custom_naming")),
                ["always_installable"] = J.Flag(First(options, "always_trigger") ?? xml?.Element("applicabilityPaths")?.Element("alwaysInstallable")?.Value),
                ["package_only_langs"] = J.Flag(xml?.Element("onlyLanguages")?.Value) ? new JArray(languages) : new JArray(),
                ["package_paths"] = PackagePaths(xml),
                ["special_handlers"] = new JArray(J.Flag(xml?.Element("rebootRequired")?.Value) ? new[] { 3 } : new int[0]),
                ["sps_script"] = vpm != null ? null : !string.IsNullOrEmpty(xml?.Element("execute")?.Value) ? new JObject { ["type"] = xml.Element("source")?.Value ?? "js", ["script"] = xml.Element("execute").Value }
                    : scripts["install"]?["js"] != null ? new JObject { ["type"] = "js", ["script"] = scripts["install"]["js"] } : null,
                ["additional_packages"] = new JArray(files.Skip(1)),
                ["assignment_connections"] = options["assignment_connections"]?.DeepClone() ?? new JArray(),
                ["sccm_deployments"] = options["sccm_deployments"]?.DeepClone() ?? new JArray(),
                ["primary_language"] = languages.FirstOrDefault() ?? 1033,
                ["deploy"] = options.I("deploy")
            };
            var task = new JObject
            {
                ["task_id"] = taskId,
                ["task_type"] = "publish_package",
                ["daemon_guid"] = connection.S("daemon_guid"),
                ["status"] = "pending",
                ["created"] = J.Now(),
                ["data"] = data
            };
            Tasks.Add(task);
            var template = links.S("template_id") == null ? null : Templates.OfType<JObject>().FirstOrDefault(t => t.S("template_id") == links.S("template_id"));
            Deployments.Add(new JObject
            {
                ["id"] = NextId(Deployments, "id", 1),
                ["package_name"] = data["package_name"],
                ["manufacturer"] = vendor,
                ["template_name"] = template?.S("template_name") ?? "",
                ["deployed_version"] = version,
                ["published_to"] = SystemName(connection["connection_type"]),
                ["connection_name"] = connection.S("name"),
                ["deployed_to"] = daemon?.S("host") ?? daemon?.S("name"),
                ["status"] = "2",
                ["created"] = J.Now(),
                ["updated"] = J.Now(),
                ["reason"] = "",
                ["signed_file"] = "",
                ["intermediate_file"] = "",
                ["deploy"] = options.S("deploy") ?? "0",
                ["hostname"] = daemon?.S("host"),
                ["vpm_id"] = vpm?.S("vpm_id") ?? "0",
                ["product_id"] = product?.S("product_id"),
                ["wizard_id"] = links.S("wizard_id"),
                ["single_patch_id"] = "",
                ["template_id"] = links.S("template_id"),
                ["connection_id"] = connection.S("id"),
                ["task_guid"] = taskId,
                ["subscription_id"] = links.S("subscription_id"),
                ["package_id"] = packageGuid.ToString(),
                ["is_deleted"] = "0",
                ["assignment_connections"] = data["assignment_connections"].DeepClone(),
                ["sccm_deployments"] = data["sccm_deployments"].DeepClone()
            });
            return task;
        }

        /// <summary>The content XML a wizard or template was saved with (xmlText), or null.</summary>
        private static System.Xml.Linq.XElement WizardXml(JObject options)
        {
            try { return System.Xml.Linq.XElement.Parse(First(options, "xmlText", "xml_text") ?? ""); }
            catch (System.Xml.XmlException) { return null; }
        }

        /// <summary>
        /// A file as the daemon downloads it: a web address as given, a local path (the tool and
        /// the daemon share the machine) as a file: address; hashed when this host serves it.
        /// </summary>
        private JObject PackageFile(HostRequest r, string location)
        {
            var uri = Uri.TryCreate(location, UriKind.Absolute, out var u) ? u : new Uri(System.IO.Path.GetFullPath(location));
            var served = uri.AbsoluteUri.StartsWith(r.BaseUrl + "files/", StringComparison.OrdinalIgnoreCase) ? uri.AbsoluteUri.Substring(r.BaseUrl.Length).Split('/') : null;
            var bytes = served?.Length == 4 ? FileBytes(served[1], served[2]) : null;
            return new JObject
            {
                ["url"] = uri.AbsoluteUri,
                ["filename"] = Uri.UnescapeDataString(uri.Segments.Last()).Split('\\').Last(),
                ["sha1"] = Hash(SHA1.Create(), bytes),
                ["md5"] = Hash(MD5.Create(), bytes)
            };
        }

        /// <summary>
        /// The wizard's checked applicability paths (each applicabilityPath followed by its
        /// applicabilityPathOptions, the CSIDL numbers): with CSIDLs a path is taken relative to
        /// those folders, so its leading %FOLDER%\ goes.
        /// </summary>
        private static JArray PackagePaths(System.Xml.Linq.XElement xml)
        {
            var paths = new JArray();
            foreach (var e in xml?.Element("applicabilityPaths")?.Elements() ?? Enumerable.Empty<System.Xml.Linq.XElement>())
            {
                if (e.Name == "applicabilityPath")
                    paths.Add(new JObject { ["path_data"] = e.Value, ["csidls"] = new JArray() });
                else if (e.Name == "applicabilityPathOptions" && paths.Last is JObject path)
                {
                    var csidls = e.Value.Split(',').Select(c => int.TryParse(c.Trim(), out var n) ? n : -1).Where(n => n >= 0).ToList();
                    path["csidls"] = new JArray(csidls);
                    if (csidls.Count > 0)
                        path["path_data"] = System.Text.RegularExpressions.Regex.Replace(path.S("path_data"), @"^%[^%\\]+%\\", "");
                }
            }
            return paths;
        }

        /// <summary>Subscribes VPM packages (vpm_data) or SPS templates (sps_data); with force_trigger queues a publish task per connection for each.</summary>
        private HostResponse Subscribe(HostRequest r, string key)
        {
            var body = r.Json as JObject;
            var sd = body?["subscription_data"] as JObject ?? body;
            if (sd == null)
                return Fail(400, Code("invalid_operation", 5), "No subscription data sent.");
            var items = (sd[key == "vpm_id" ? "vpm_data" : "sps_data"] as JArray ?? new JArray()).OfType<JObject>().ToList();
            if (items.Count == 0)
                return Fail(400, Code("invalid_operation", 5), "Nothing to subscribe to.");
            var connections = Ids(sd["connection_details"]).Concat(Ids(sd["connection_id"])).Distinct().ToList();
            var unknown = connections.FirstOrDefault(c => Connection(c) == null);
            if (unknown != null)
                return Fail(400, Code("connection_id_missing", 3), $"No distribution connection {unknown}.");
            var queued = 0;
            foreach (var item in items)
            {
                var id = item.S(key);
                var vpm = key == "vpm_id" ? VpmPackage(id) : null;
                var template = key == "template_id" ? Templates.OfType<JObject>().FirstOrDefault(t => t.S("template_id") == id) : null;
                if (vpm == null && template == null)
                    return Fail(404, Code("invalid_operation", 5), $"No {(key == "vpm_id" ? "VPM package" : "template")} {id}.");
                var sub = Subscriptions.OfType<JObject>().FirstOrDefault(s => s.S(key) == id);
                if (sub == null)
                {
                    sub = new JObject { ["subscription_id"] = NextId(Subscriptions, "subscription_id", 1), [key] = id, ["created_on"] = J.Now() };
                    Subscriptions.Add(sub);
                }
                foreach (var p in sd.Properties().Where(p => p.Name != "vpm_data" && p.Name != "sps_data"))
                    sub[p.Name] = p.Value.DeepClone();
                sub["product_name"] = item.S("product_name") ?? item.S("template_name") ?? vpm?.S("product_name") ?? template?.S("template_name");
                sub["item_version"] = item.S("version");
                sub["connection_ids"] = new JArray(connections);
                sub["status"] = 1;
                sub["updated_on"] = J.Now();
                if (!J.Flag(sd.S("force_trigger")))
                    continue; // a task for the current version only when the save asks to trigger now
                var product = vpm != null ? Product(vpm.S("product_id")) : Product(template.S("product_id"));
                var options = template != null ? (JObject)(template["wizard"]?.DeepClone() ?? new JObject()) : new JObject();
                foreach (var p in sd.Properties()) options[p.Name] = p.Value.DeepClone();
                foreach (var c in connections)
                {
                    Publish(r, Connection(c), product, vpm, options, new JObject { ["subscription_id"] = sub["subscription_id"], ["template_id"] = template?["template_id"] });
                    queued++;
                }
            }
            store.Save("subscriptions", "tasks", "deployments");
            return Ok(new JObject { ["msg"] = $"Subscribed to {items.Count} item(s); {queued} publish task(s) queued.", ["subscription_data"] = sd.DeepClone() });
        }

        /// <summary>A flag sent as "true"/"false" (or "1"/"0") as the details answer it: "1" or "0".</summary>
        private static string Bit(string flag) => J.Flag(flag) ? "1" : "0";

        private HostResponse SubscriptionDetails(string key, string id)
        {
            // One row per subscribed connection, each with that connection's assignments and deployments.
            var rows = Subscriptions.OfType<JObject>().Where(s => s.S(key) == id).SelectMany(s => Ids(s["connection_ids"]).Select(c => new JObject
            {
                [key] = s.S(key),
                ["always_trigger"] = Bit(s.S("always_trigger")),
                ["connection_id"] = c,
                ["created_on"] = s.S("created_on"),
                ["publish_asap"] = Bit(s.S("publish_asap") ?? s.S("force_trigger")),
                ["silent_switches"] = s.S("silent_param"),
                ["status"] = s.S("status"),
                ["updated_on"] = s.S("updated_on"),
                ["vuln_cvss3_score"] = s.I("vuln_cvss3_score"),
                ["vuln_cvss4_score"] = s.I("vuln_cvss4_score"),
                ["vuln_criticality"] = s.I("vuln_criticality"),
                ["vuln_threat_score"] = s.I("vuln_threat_score"),
                ["custom_naming"] = Bit(s.S("custom_naming")),
                ["version"] = s.S("version") ?? s.S("item_version"),
                ["assignment_connections"] = OfConnection(s["assignment_connections"], c),
                ["sccm_deployments"] = OfConnection(s["sccm_deployments"], c)
            })).ToList();
            return Rows(rows, rows.Count);
        }

        /// <summary>The entries of a list (assignments, deployments) that belong to one connection.</summary>
        private static JArray OfConnection(JToken list, string connectionId) =>
            new JArray((list as JArray ?? new JArray()).Where(e => e.S("connection_id") == connectionId).Select(e => e.DeepClone()));

        private HostResponse SetSubscriptionStatus(HostRequest r, string key, int status)
        {
            var body = r.Json as JObject;
            var items = (body?["pause_data"] ?? body?["resume_data"]) as JArray;
            if (items == null)
                return HostResponse.Json(new JObject { ["success"] = false, ["error_code"] = Code("invalid_operation", 5), ["msg"] = "No pause_data or resume_data sent." }, 400);
            var changed = 0;
            foreach (var item in items.OfType<JObject>())
                foreach (var s in Subscriptions.OfType<JObject>().Where(s => s.S(key) == item.S(key)))
                {
                    s["status"] = status;
                    s["updated_on"] = J.Now();
                    changed++;
                }
            if (changed == 0)
                return HostResponse.Json(new JObject { ["success"] = false, ["error_code"] = Code("invalid_operation", 5), ["msg"] = "No such subscription." });
            store.Save("subscriptions");
            return HostResponse.Json(new JObject { ["success"] = true, ["error_code"] = 0, ["msg"] = $"{changed} subscription(s) {(status == 2 ? "paused" : "resumed")}." });
        }

        private HostResponse Unsubscribe(string key, string id)
        {
            var subs = Subscriptions.OfType<JObject>().Where(s => s.S(key) == id).ToList();
            if (subs.Count == 0)
                return HostResponse.Json(new JObject { ["success"] = false, ["message"] = $"Not subscribed to {key} {id}." }, 404);
            foreach (var s in subs) s.Remove();
            store.Save("subscriptions");
            return Ok(new JObject { ["message"] = $"Unsubscribed from {key} {id}." });
        }

        private HostResponse DeploymentList(HostRequest r)
        {
            var byVendor = r.Q("searchType_PackageDeployment") == "2";
            var rows = Deployments.OfType<JObject>()
                .Where(d => d.S("is_deleted") != "1" && Contains(byVendor ? d.S("manufacturer") : d.S("package_name"), r.Q("search")))
                .Select(d => (JObject)d.DeepClone());
            var page = Page(rows, r, "updated", true, out var total);
            return Rows(page, total);
        }

        private HostResponse DeleteDeployments(HostRequest r)
        {
            var json = r.Json;
            var ids = json is JObject o ? Ids(o["id"] ?? o["ids"]) : json != null ? Ids(json) : SplitList(r.BodyText);
            var deleted = 0;
            foreach (var id in ids.SelectMany(x => SplitList(x.Replace(' ', ','))))
                foreach (var d in Deployments.OfType<JObject>().Where(d => d.S("id") == id && d.S("is_deleted") != "1"))
                {
                    d["is_deleted"] = "1";
                    d["updated"] = J.Now();
                    deleted++;
                }
            if (deleted == 0)
                return Fail(404, Code("invalid_operation", 5), "No such package status record.");
            store.Save("deployments");
            return Ok(new JObject { ["message"] = $"{deleted} record(s) deleted." });
        }

        private HostResponse DeleteTemplates(HostRequest r)
        {
            var ids = Ids((r.Json as JObject)?["template_id"]).ToList();
            var removed = Templates.OfType<JObject>().Where(t => ids.Contains(t.S("template_id"))).ToList();
            if (removed.Count == 0)
                return Fail(404, Code("invalid_operation", 5), "No such template.");
            foreach (var t in removed)
            {
                foreach (var s in Subscriptions.OfType<JObject>().Where(s => s.S("template_id") == t.S("template_id")).ToList()) s.Remove();
                t.Remove();
            }
            store.Save("templates", "subscriptions");
            return Ok(new JObject { ["message"] = $"{removed.Count} template(s) deleted." });
        }

        private IEnumerable<JObject> MatchingDeployments(HostRequest r)
        {
            string[] keys = { "task_guid", "wizard_id", "single_patch_id", "vpm_id", "subscription_id" };
            var given = keys.Where(k => !string.IsNullOrEmpty(r.Q(k)) && r.Q(k) != "0").ToList();
            return Deployments.OfType<JObject>().Where(d =>
                given.Count > 0 && given.All(k => d.S(k) == r.Q(k)) &&
                (string.IsNullOrEmpty(r.Q("connection_id")) || d.S("connection_id") == r.Q("connection_id")));
        }

        private HostResponse GetAssignments(HostRequest r)
        {
            var list = MatchingDeployments(r).SelectMany(d => (d["assignment_connections"] as JArray ?? new JArray()).Select(a => a.DeepClone())).ToList();
            return HostResponse.Json(new JObject
            {
                ["success"] = true,
                ["error_code"] = 0,
                ["data"] = new JObject { ["rows"] = new JObject { ["assignment_connections"] = new JArray(list) }, ["total"] = list.Count }
            });
        }

        private HostResponse SaveAssignments(HostRequest r)
        {
            var body = r.Json as JObject;
            if (body == null)
                return Fail(400, Code("invalid_operation", 5), "No deployment sent.");
            var target = Deployments.OfType<JObject>().Where(d =>
                (body.S("task_guid") != null && d.S("task_guid") == body.S("task_guid")) ||
                (body.S("task_guid") == null && body.S("id") != null && d.S("id") == body.S("id"))).ToList();
            if (target.Count == 0)
                return Fail(404, Code("invalid_operation", 5), "No such package status record.");
            foreach (var d in target)
            {
                if (body["assignment_connections"] != null) d["assignment_connections"] = body["assignment_connections"].DeepClone();
                if (body["sccm_deployments"] != null) d["sccm_deployments"] = body["sccm_deployments"].DeepClone();
                d["updated"] = J.Now();
            }
            store.Save("deployments");
            return Ok(new JObject { ["message"] = $"{target.Count} record(s) updated." });
        }

        private HostResponse CustomRuleList(HostRequest r)
        {
            var page = Page(CustomRules.OfType<JObject>().Select(c => (JObject)c.DeepClone()), r, "filename", false, out var total);
            return Rows(page, total);
        }

        private HostResponse SaveCustomRule(HostRequest r)
        {
            var body = r.Json as JObject;
            if (body == null || string.IsNullOrEmpty(body.S("name")) || string.IsNullOrEmpty(body.S("filename")))
                return Fail(400, Code("invalid_operation", 5), "A custom rule needs a name and a file name.");
            var rule = string.IsNullOrEmpty(body.S("id")) ? null : CustomRules.OfType<JObject>().FirstOrDefault(c => c.S("id") == body.S("id"));
            if (!string.IsNullOrEmpty(body.S("id")) && rule == null)
                return Fail(404, Code("invalid_operation", 5), $"No custom rule {body.S("id")}.");
            if (CustomRules.OfType<JObject>().Any(c => c != rule && string.Equals(c.S("name"), body.S("name"), StringComparison.OrdinalIgnoreCase)))
                return Fail(409, Code("connection_already_exists", 2), $"A custom rule named '{body.S("name")}' already exists.");
            if (rule == null)
            {
                rule = new JObject { ["id"] = NextId(CustomRules, "id", 1), ["created"] = J.Now() };
                CustomRules.Add(rule);
            }
            foreach (var p in body.Properties().Where(p => p.Name != "id"))
                rule[p.Name] = p.Value.DeepClone();
            rule["updated"] = J.Now();
            store.Save("custom_rules");
            return Ok(new JObject { ["id"] = rule["id"] });
        }

        private HostResponse DeleteCustomRules(HostRequest r)
        {
            var ids = Ids(r.Json["id"]).ToList();
            var removed = CustomRules.OfType<JObject>().Where(c => ids.Contains(c.S("id"))).ToList();
            if (removed.Count == 0)
                return Fail(404, Code("invalid_operation", 5), "No such custom rule.");
            foreach (var c in removed) c.Remove();
            store.Save("custom_rules");
            return Ok(new JObject { ["message"] = $"{removed.Count} rule(s) deleted." });
        }

        #endregion

        #region files

        /// <summary>
        /// The bytes of a package: data/svm/files/&lt;file name&gt; when present, else a small file
        /// made from the package record, so hashes and sizes agree everywhere they are shown.
        /// </summary>
        private byte[] FileBytes(string kind, string id)
        {
            var record = kind == "vpm" ? VpmPackage(id) : Product(id);
            if (record == null) return null;
            var name = kind == "vpm" ? record.S("filename") : record.S("file");
            var seedFile = System.IO.Path.Combine(store.SeedDir, "files", name ?? "");
            // A file named after the record's filename (VPM) or file (SPS) under the seed folder's
            // files subfolder is served as it stands. Only that one name is looked up, so the
            // language folder in SPS language URLs has no effect on the bytes.
            if (!string.IsNullOrEmpty(name) && System.IO.File.Exists(seedFile))
                return System.IO.File.ReadAllBytes(seedFile);
            // Without a seed file, the bytes are a short text built from the record, where the
            // real server serves the package's installer. Sizes, MD5, SHA-1 and SHA-256 shown in
            // list rows, package info, publish tasks and downloads are all computed over these
            // same bytes, so they agree with what /files/ returns.
            var text = $"Stand-in package file\r\nname={name}\r\nproduct={record.S("product_name")}\r\nvendor={record.S("manufacturer") ?? record.S("vendor_name")}\r\nversion={record.S("version") ?? record.S("patched_version")}\r\n{kind}_id={id}\r\n";
            return Encoding.UTF8.GetBytes(text);
        }

        private HostResponse DownloadFile(string kind, string id)
        {
            var record = kind == "vpm" ? VpmPackage(id) : kind == "sps" ? Product(id) : null;
            var hasFile = record != null && (kind == "vpm" ? record.I("has_download") == 1 : record.S("file") != null);
            if (!hasFile)
                return HostResponse.Json(new JObject { ["success"] = false, ["message"] = $"No file for {kind} {id}." }, 404);
            var name = kind == "vpm" ? record.S("filename") : record.S("file");
            var file = HostResponse.File(FileBytes(kind, id), name);
            // The clients take ContentDisposition.FileName as it stands (quotes included), so a
            // name that is a plain token goes unquoted, as the header allows.
            if (name.All(c => c > ' ' && c < 127 && "\"()<>@,;:\\/[]?={}".IndexOf(c) < 0))
                file.Headers["Content-Disposition"] = "attachment; filename=" + name;
            return file;
        }

        private static string Hash(HashAlgorithm algorithm, byte[] data)
        {
            if (data == null) return null;
            using (algorithm)
                return string.Concat(algorithm.ComputeHash(data).Select(b => b.ToString("x2")));
        }

        private static string NextId(JArray items, string field, int first) =>
            (items.OfType<JObject>().Select(i => i.I(field, first - 1)).DefaultIfEmpty(first - 1).Max() + 1).ToString();

        #endregion
    }

    internal static class DictionaryExtensions
    {
        public static string GetValueOrDefault(this Dictionary<string, string> d, string key) => d.TryGetValue(key, out var v) ? v : null;
    }
}
