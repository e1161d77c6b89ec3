/*
 * Builds the daemon's settings object from a dictionary of registry values keyed by value name,
 * with a default used for any name that is absent. MapPatchPublisherSettings fills the scalar
 * settings and then hands off to SetDistributionSystems, which chains one helper per distribution
 * system (WSUS, Intune, Workspace ONE, BigFix). Each helper checks one gating value and, if that
 * value is set, appends one connection to the shared DistributionSystems list. Every read goes
 * through ConvertToValue, so a present value of the wrong shape throws rather than falling back to
 * the default.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.Tracing;
using System.Linq;

using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Model.Enum;
using Welrotec.PatchPublisher.Core.Model.Intune;
using Welrotec.PatchPublisher.Core.Model.Ws1;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Infra;

namespace Welrotec.PatchPublisher.Controller.Extensions
{
    /// <summary>
    /// Extension methods on the settings types, plus the conversion helper they all share.
    /// </summary>
    public static class PatchPublisherExtensions
    {
        /// <summary>
        /// URL that both the WSUS and BigFix helpers treat as "no server configured", compared by
        /// exact, case-sensitive string equality.
        /// </summary>
        private static string DefaultWsusUrl = "https://:8531";

        /// <summary>
        /// Mutates the passed settings in place and returns it. MachineGuid comes from
        /// RegistryService rather than from regValues, while every other value comes from the
        /// dictionary.
        /// </summary>
        public static IPatchPublisherSettings MapPatchPublisherSettings(this PatchPublisherSettings settings, Dictionary<string, object> regValues)
        {
            //Machine Guid
            settings.MachineGuid = RegistryService.GetMachineGuid();

            //Main
            settings.StopTasksOnFailure = ConvertToValue<bool>(regValues, "StopTasksOnFailure", false);
            // DaemonName and DaemonId default to empty strings, so later code sees "" rather than
            // null when they are unset.
            settings.DaemonName = ConvertToValue<string>(regValues, "DaemonName", string.Empty);
            settings.DaemonId = ConvertToValue<string>(regValues, "DaemonId", string.Empty);

            //Svm
            settings.SvmServer = new Uri(ConvertToValue<string>(regValues, "SvmServer", "https://svm.welrotec.com"));
            // Uri's == operator compares URI values, not references, so an equivalent cloud URI
            // string still yields 0. Convert.ToInt32 maps true to 1 and false to 0.
            settings.SvmServerType = Convert.ToInt32(settings.SvmServer != null && settings.SvmServer != Constants.CloudSvmApiUri); //0==Cloud, 1==OnPrimise
            settings.SvmUser = ConvertToValue<string>(regValues, "SvmUserName", string.Empty);
            settings.SvmToken = ConvertToValue<string>(regValues, "SvmToken", string.Empty);
            settings.ServerCertificateFile = ConvertToValue<string>(regValues, "SvmCertificate", string.Empty);
            settings.AccountAuthToken = ConvertToValue<string>(regValues, "RefreshToken", string.Empty);
            settings.RefreshToken = ConvertToValue<string>(regValues, "RefreshToken", string.Empty);
            settings.TempToken = ConvertToValue<string>(regValues, "TempToken", string.Empty);
            // LatestPatches defaults to true when the value is absent.
            settings.LatestPatches = ConvertToValue<bool>(regValues, "LatestPatches", true);

            //Schedule
            settings.SvmLastPolled = (DateTimeOffset)ConvertToValue<DateTime>(regValues, "SvmLastPolled", DateTime.MinValue).ToUniversalTime();
            settings.SvmLastPollSuccess = (DateTimeOffset)ConvertToValue<DateTime>(regValues, "SvmLastPollSuccess", DateTime.MinValue).ToUniversalTime();
            // The default is a string because TimeSpan goes through its type converter, which
            // parses it as 10 minutes. A stored value must also be a string in this format.
            settings.SvmPollPeriod = ConvertToValue<TimeSpan>(regValues, "SvmPollPeriod", "00:10:00");
            settings.SvmPollOverrideReason = ConvertToValue<string>(regValues, "SvmPollPeriodOverride", string.Empty);

            //Log
            settings.LogBackup = ConvertToValue<string>(regValues, "LogBackup", "-yyyyMMdd-HHmm");
            settings.LogFile = ConvertToValue<string>(regValues, "LogFile", Constants.DefaultLogFile);
            // Enum.Parse is case-sensitive and throws ArgumentException for a stored name that
            // matches no member. A numeric string is also accepted.
            settings.LogLevel = (EventLevel)Enum.Parse(typeof(EventLevel), ConvertToValue<string>(regValues, "LogLevel", EventLevel.Informational.ToString()));
            settings.LogMethod = (DaemonLogMethod)Enum.Parse(typeof(DaemonLogMethod), ConvertToValue<string>(regValues, "LogMethod", DaemonLogMethod.File.ToString()));
            // 16384 KB is 16 MB.
            settings.LogMaxKB = ConvertToValue<int>(regValues, "LogMaxKB", 16384);

            // TimestampUrl
            settings.TimestampUrl = ConvertToValue<string>(regValues, "TimestampUrl", string.Empty);

            // Distribution Systems
            return SetDistributionSystems(regValues, settings);
        }

        /// <summary>
        /// Entries already in DistributionSystems are kept and the new connections are appended
        /// after them, in WSUS, Intune, Workspace ONE, BigFix order. Calling this twice on the same
        /// object therefore adds the connections twice.
        /// </summary>
        private static IPatchPublisherSettings SetDistributionSystems(Dictionary<string, object> regValues, IPatchPublisherSettings settings)
        {
            // Ensure there is a DistributionSystems collection.
            settings.DistributionSystems = settings.DistributionSystems ?? new List<IDistributionSystem>();

            // Each helper returns the same settings instance, which is what lets the calls chain.
            return settings
                .AddWsusConnection(regValues)
                .AddIntuneConnection(regValues)
                .AddWorkspaceOneConnection(regValues)
                .AddBigFixConnection(regValues);
        }

        #region Distribution System Helpers

        /// <summary>
        /// Adds at most one WSUS system.
        /// </summary>
        private static IPatchPublisherSettings AddWsusConnection(this IPatchPublisherSettings settings, Dictionary<string, object> regValues)
        {
            string url = ConvertToValue<string>(regValues, "WsusServer", string.Empty);
            if (string.IsNullOrEmpty(url) || url.Equals(DefaultWsusUrl)) //blank or default == not set, no connection
                return settings;

            // Unpack URL.
            var oUri = new Uri(url);
            string server = oUri.Host;
            bool tls = oUri.Scheme == Uri.UriSchemeHttps;
            int port = oUri.Port;

            // TargetGroups stays null when WsusTargetGroups is absent. A stored string[] is
            // returned unchanged by ConvertToValue.
            var wsusSystem = new WsusDistributionSystem("Wsus Connection 1", server, tls, port)
            {
                PackageFileCleanup = ConvertToValue<bool>(regValues, "WsusPkgFileCleanup", true),
                ExternalSigning = ConvertToValue<bool>(regValues, "ExternalSigning", false),
                TargetGroups = ConvertToValue<string[]>(regValues, "WsusTargetGroups", null)
            };

            settings.DistributionSystems.Add(wsusSystem);
            return settings;
        }

        /// <summary>
        /// Ws1Server is the gate and must be an absolute URI, or new Uri throws UriFormatException.
        /// </summary>
        private static IPatchPublisherSettings AddWorkspaceOneConnection(this IPatchPublisherSettings settings, Dictionary<string, object> regValues)
        {
            string server = ConvertToValue<string>(regValues, "Ws1Server", string.Empty);
            if (string.IsNullOrEmpty(server))
                return settings;

            // The stored name is parsed as AuthenticationType, while its default comes from
            // AuthorizationType, so the default only parses if that enum has a member with the
            // same name. Any type other than Basic takes the certificate path.
            var authType = (AuthenticationType)Enum.Parse(typeof(AuthenticationType), ConvertToValue<string>(regValues, "Ws1AuthType", AuthorizationType.Basic.ToString()));
            // Both branches add one connection named "WorkspaceOne Connection 1".
            if (authType == AuthenticationType.Basic)
            {
                // Ws1OrgGroupId is passed to the constructor and also assigned to
                // OrganizationGroup. The Encrypted properties receive the stored strings as read;
                // nothing here decrypts them.
                var ws1Basic = new BasicWorkspaceOneConnectionData("WorkspaceOne Connection 1", new Uri(server), string.Empty, // UserR1BasicNtlmAuth
                        ConvertToValue<string>(regValues, "Ws1UserName", string.Empty),
                        string.Empty, // Api Key R1BasicOAuth
                        ConvertToValue<string>(regValues, "Ws1OrgGroupId", string.Empty),
                        ConvertToValue<string>(regValues, "Ws1SmartGroups", string.Empty),
                        ConvertToValue<string>(regValues, "Ws1SmartGroupIds", string.Empty),
                        ConvertToValue<bool>(regValues, "Ws1HideNotification", false))
                {
                    TenantIdEncrypted = ConvertToValue<string>(regValues, "Ws1TenantId", string.Empty),
                    PasswordEncrypted = ConvertToValue<string>(regValues, "Ws1Password", string.Empty),
                    OrganizationGroup = ConvertToValue<string>(regValues, "Ws1OrgGroupId", string.Empty)
                };
                settings.DistributionSystems.Add(ws1Basic);
            }
            else
            {
                // The certificate-based variant takes one fewer constructor argument and sets only
                // the tenant id, with no password.
                var ws1CertBased = new CertBasedWorkspaceOneConnectionData("WorkspaceOne Connection 1", new Uri(server), string.Empty, // User R1BasicNtlmAuth
                        ConvertToValue<string>(regValues, "Ws1UserName", string.Empty),
                        ConvertToValue<string>(regValues, "Ws1OrgGroupId", string.Empty),
                        ConvertToValue<string>(regValues, "Ws1SmartGroups", string.Empty),
                        ConvertToValue<string>(regValues, "Ws1SmartGroupIds", string.Empty),
                        ConvertToValue<bool>(regValues, "Ws1HideNotification", false))
                {
                    TenantIdEncrypted = ConvertToValue<string>(regValues, "Ws1TenantId", string.Empty)
                };
                settings.DistributionSystems.Add(ws1CertBased);
            }

            return settings;
        }

        /// <summary>
        /// A non-empty ClientId is the only condition for adding an Intune system. Secret and
        /// tenant may still be empty.
        /// </summary>
        private static IPatchPublisherSettings AddIntuneConnection(this IPatchPublisherSettings settings, Dictionary<string, object> regValues)
        {
            string clientId = ConvertToValue<string>(regValues, "ClientId", string.Empty);
            if (string.IsNullOrEmpty(clientId))
                return settings;

            // IntuneObjectId is read twice, once for the constructor and once for ObjectIds. The
            // group list starts as an empty sequence.
            var intune = new IntuneDistributionSystem("Intune Connection 1", string.Empty, string.Empty, string.Empty,
                ConvertToValue<string>(regValues, "AppCategory", "Welrotec Packages"),
                ConvertToValue<string>(regValues, "IntuneGroups", string.Empty),
                ConvertToValue<string>(regValues, "IntuneObjectId", string.Empty),
                Enumerable.Empty<IntuneGroup>())
            {
                ClientIdEncrypted = clientId,
                ClientSecretEncrypted = ConvertToValue<string>(regValues, "ClientSecret", string.Empty),
                TenantIdEncrypted = ConvertToValue<string>(regValues, "TenantId", string.Empty),
                ObjectIds = ConvertToValue<string>(regValues, "IntuneObjectId", string.Empty),
                MaxDetectionRules = ConvertToValue<int>(regValues, "MaxDetectionRules", 0)
            };
            // MaxDetectionRules defaults to 0 when the value is absent.
            settings.DistributionSystems.Add(intune);

            return settings;
        }

        /// <summary>
        /// Uses the same blank-or-default check as the WSUS helper, against the same DefaultWsusUrl
        /// value.
        /// </summary>
        private static IPatchPublisherSettings AddBigFixConnection(this IPatchPublisherSettings settings, Dictionary<string, object> regValues)
        {
            string url = ConvertToValue<string>(regValues, "BigFixServer", string.Empty);
            if (string.IsNullOrEmpty(url) || url.Equals(DefaultWsusUrl)) //blank or default == not set, no connection
                return settings;

            // The whole URL is passed as a Uri, unlike WSUS, which splits it into host, scheme and
            // port.
            var bigfix = new BigFixDistributionSystem(
                "BigFix Connection 1",
                new Uri(url),
                string.Empty,
                string.Empty);
            settings.DistributionSystems.Add(bigfix);
            return settings;
        }

        #endregion Distribution System Helpers

        #region Misc

        /// <summary>
        /// Returns the stored value converted to T, or the converted default when the key is
        /// absent. A present key always wins, even if its value is empty.
        /// </summary>
        private static T ConvertToValue<T>(Dictionary<string, object> regValues, string key, object defaultValue)
        {
            if (!regValues.TryGetValue(key, out var obj))
                obj = defaultValue;

            // TimeSpanConverter.ConvertFrom parses strings; other input types fall through to the
            // base converter.
            if (typeof(T) == typeof(TimeSpan)) // Special converter needed for TimeSpan as Convert.ChangeType can't be used.
                return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFrom(obj);

            // Convert.ChangeType needs an IConvertible value unless it already has type T. A null
            // default works for reference types such as string[] but throws for value types; an
            // unconvertible string throws FormatException.
            return (T)Convert.ChangeType(obj, typeof(T));
        }

        #endregion Misc
    }
}
