/*
 * Holds connection settings for a ConfigMgr site and manages one WMI ManagementScope to the site
 * namespace, connecting on demand before each query. Connect uses the local namespace with Windows
 * credentials when the server resolves to this machine or no login is given; otherwise it uses a
 * remote path with explicit credentials. Static dictionaries shared by all instances cache
 * locality checks, site versions and site IDs, the last two keyed by server and site name. Most
 * errors are logged, and several also set LastErrorMessage, rather than being thrown.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Net;
using System.Security.Principal;
using System.ServiceProcess;
using ConfigManagerExtension.Extensions;
using Welrotec.PatchPublisher.Core.Utilities;
using Logging = Welrotec.PatchPublisher.Logging.Logging;


namespace ConfigManagerExtension
{
    public class SCCMExtensionBase
    {
        /// <summary>
        /// These caches live for the whole process and are shared by every instance; entries are
        /// added but never removed.
        /// </summary>
        protected static Dictionary<string, bool> LocalAddress = new Dictionary<string, bool>();
        protected static Dictionary<string, string> SccmVersion = new Dictionary<string, string>();
        protected static Dictionary<string, string> SccmScopeId = new Dictionary<string, string>();

        public string Server { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string SiteName { get; set; }
        public string LastErrorMessage { get; set; }
        public ManagementScope Scope { get; protected set; }
        public bool IsScopeConnected { get { return Scope != null && Scope.IsConnected; } }
        
        public SCCMExtensionBase()
        {
            Scope = null;
        }

        private static string GetDomain(string s)
        {
            int stop = s.IndexOf(@"\");
            return (stop > -1) ? s.Substring(0, stop) : string.Empty;
        }

        private static string GetLogin(string s)
        {
            int stop = s.IndexOf(@"\");
            return (stop > -1) ? s.Substring(stop + 1, s.Length - stop - 1) : s;
        }

        /// <summary>
        /// Backslashes are escaped first, because escaping the quotes first would then double the
        /// backslashes just added. For example, a"b becomes a\"b, so the value can sit inside
        /// either quote style in WQL. Null yields null.
        /// </summary>
        protected static string EscapeWql(string value)
        {
            return value?.Replace(@"\", @"\\").Replace("'", @"\'").Replace("\"", "\\\"");
        }

        /// <summary>
        /// Returns true if any resolved address of the host is a loopback address or equals one of
        /// this machine's own addresses. Resolution failures are logged and count as not local.
        /// </summary>
        private static bool IsLocalIpAddress(string host)
        {
            try
            {
                MethodHelper.ParamNullOrEmptyCheck("host", host);
                IPAddress[] hostIPs = Dns.GetHostAddresses(host);
                IPAddress[] localIPs = Dns.GetHostAddresses(Dns.GetHostName());

                foreach (IPAddress hostIP in hostIPs)
                {
                    if (IPAddress.IsLoopback(hostIP))
                    {
                        Logging.Logger.Info($"Is local host '{host}'");
                        return true;
                    }
                    foreach (IPAddress localIP in localIPs)
                    {
                        if (hostIP.Equals(localIP))
                        {
                            Logging.Logger.Info($"Is local address '{host}'"); 
                            return true;
                        }
                    }
                }
                Logging.Logger.Info($"Not a local address '{host}'");
            }
            catch (Exception e)
            {
                Logging.Logger.Error($"Caught Exception '{e.Message}'");
            }
            return false;
        }

        /// <summary>
        /// A null or empty server means this machine. Results are cached per server name as given,
        /// using case-sensitive keys, and are never recomputed afterwards.
        /// </summary>
        private bool IsLocalMachine(string server)
        {
            if (string.IsNullOrEmpty(server))
                return true;

            bool isLocal;
            if (!LocalAddress.TryGetValue(server, out isLocal))
            {
                isLocal = IsLocalIpAddress(server);
                LocalAddress[server] = isLocal;
            }
            return isLocal;
        }

        /// <summary>
        /// Returns at once when the scope is already connected, so it is cheap to call before every
        /// query. For example, server SRV01 and site PS1 give \\SRV01\root\Sms\site_PS1. Local
        /// connections always use the current Windows identity, since WMI rejects explicit
        /// credentials on local connections. Remote connections with a login need a Password and
        /// request packet privacy with impersonation. On a ManagementException, the error message
        /// depends on whether the local WMI service is running.
        /// </summary>
        public bool Connect()
        {
            if (IsScopeConnected)
                return true;

            try
            {
                MethodHelper.ParamNullOrEmptyCheck("SiteName", SiteName);
                string login = GetLogin(UserName);
                var path = new ManagementPath(IsLocalMachine(Server) ?
                    $@"\root\Sms\site_{SiteName}" :
                    $@"\\{Server}\root\Sms\site_{SiteName}");

                if (string.IsNullOrEmpty(login) || IsLocalMachine(Server))
                {
                    Logging.Logger.Info("Connecting using Windows Authentication...");
                    Scope = new ManagementScope(path);
                }
                else
                {
                    MethodHelper.ParamNullOrEmptyCheck("Password", Password);
                    var options = new ConnectionOptions
                    {
                        Username = UserName,
                        Password = Password,
                        Authentication = AuthenticationLevel.PacketPrivacy,
                        Impersonation = ImpersonationLevel.Impersonate
                    };

                    Logging.Logger.Info($"Connecting using '{UserName}'");
                    Scope = new ManagementScope(path, options);
                }
                Scope.Connect();
                if (Scope.IsConnected)
                {
                    LastErrorMessage = string.Empty;
                    Logging.Logger.Info($"Successfully connected to '{Server}'");
                    return true;
                }

                LastErrorMessage = $"Could not connect to '{Server}' ";
            }
            catch (ManagementException ex)
            {
                if (!IsWmiRunning())
                    LastErrorMessage = "WMI service is not running";
                else
                    LastErrorMessage = $"WMI exception: {ex.Message}";
                return false;
            }

            catch (Exception e)
            {
                LastErrorMessage = $"Caught Exception: {e.Message}";
            }
            return false;
        }

        /// <summary>
        /// Checks the Winmgmt service on this machine, not on Server. Any error while reading its
        /// status counts as not running.
        /// </summary>
        private bool IsWmiRunning()
        {
            bool isRunning = false;
            try
            {
                using (ServiceController wmiService = new ServiceController())
                {
                    wmiService.ServiceName = "Winmgmt"; //want to check wmi is running!
                    isRunning = wmiService.Status == ServiceControllerStatus.Running;
                    Logging.Logger.Info($"WMI service status: {wmiService.Status.ToString()}");
                }

            }
            catch (Exception ex)
            {
                Logging.Logger.Error($"WMI service threw an exception: {ex.Message}");
            }
            return isRunning;
        }

        /// <summary>
        /// All four outputs are zeroed first, so they are defined on failure. Only the first call
        /// for each server and site pair queries SMS_Site, matching SiteCode to SiteName with case
        /// and surrounding spaces ignored. A null query result makes the foreach throw, which
        /// returns false.
        /// </summary>
        public bool GetVersion(out int version, out int revision, out int build_major, out int build_minor)
        {
            version = 
                revision = 
                build_major =
                build_minor = 0;
            try
            {
                string siteVersion = string.Empty;
                string key = $"{Server};{SiteName}";
                if (!SccmVersion.TryGetValue(key, out siteVersion))
                {
                    using (var enumerator = ExecuteQuery("SELECT Version, SiteCode FROM SMS_Site"))
                    {
                        foreach (ManagementObject o in enumerator)
                        {
                            if (o["SiteCode"].ToString().Trim().EqualsIgnoreCase(SiteName))
                            {
                                siteVersion = o["Version"].ToString().Trim();
                                SccmVersion[key] = siteVersion;
                                break;
                            }
                        }
                    }
                }
                // A version such as "5.0.8968.1000" gives 5, 0, 8968 and 1000; if no site matched,
                // siteVersion is empty and ver[1] throws, which returns false.
                var ver = siteVersion.Split('.');
                version = Convert.ToInt32(ver[0].Trim());
                revision = Convert.ToInt32(ver[1].Trim());
                build_major = Convert.ToInt32(ver[2].Trim());
                build_minor = Convert.ToInt32(ver[3].Trim());

                Logging.Logger.Debug($"ConfigMgr {version}.{revision}.{build_major}.{build_minor}");
                Logging.Logger.Debug("");
                return true;
            }
            catch (Exception ex)
            {
                Logging.Logger.Error($"An exception encountered while checking ConfigMgr version. {ex}");

            }
            return false;
        }

        /// <summary>
        /// Normalises the site ID through Guid, so it comes back as lower-case hyphenated text
        /// without braces; the raw value is cached per server and site. A value that is not a GUID,
        /// or any WMI error, sets LastErrorMessage and returns an empty string.
        /// </summary>
        public string GetSCCMScopeID()
        {
            try
            {
                string identification = string.Empty;
                string key = $"{Server};{SiteName}";
                if (!SccmScopeId.TryGetValue(key, out identification))
                {
                    var path = new ManagementPath("SMS_Identification");
                    var wmiClass = new ManagementClass(Scope, path, null);
                    identification = wmiClass.InvokeMethod("GetSiteID", (ManagementBaseObject)null, null)["SiteID"].ToString();
                    SccmScopeId[key] = identification;
                }

                var siteId = new Guid(identification);
                return siteId.ToString();
            }
            catch (ManagementException e)
            {
                LastErrorMessage = $"WMI exception: {e.Message}";
            }
            catch (Exception e)
            {
                LastErrorMessage = $"Caught exception: {e.Message}";
            }
            Logging.Logger.Error(LastErrorMessage);
            return string.Empty;
        }

        /// <summary>
        /// Connects if needed and runs the WQL query against the site scope. Returns the matching
        /// objects, or null when connecting fails or an exception is caught. The caller owns the
        /// returned collection.
        /// </summary>
        public ManagementObjectCollection ExecuteQuery(string query)
        {
            try
            {
                MethodHelper.ParamNullOrEmptyCheck("query", query);
                if (Connect())
                {
                    using (var searcher = new ManagementObjectSearcher(Scope, new ObjectQuery(query)))
                    {
                        Logging.Logger.Debug("");
                        if (searcher != null)
                            return searcher.Get();
                    }
                    Logging.Logger.Debug($"Failed to execute query '{query}'");
                }
            }
            catch (Exception e)
            {
               Logging.Logger.Error($"Caught Exception '{e.Message}'"); 
            }
            return null;
        }
    }
}
