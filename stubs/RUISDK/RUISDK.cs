// Stand-in for the outside usage-tracking SDK (RUISDK 5.5.2) that 011 UsageTracker calls. The
// real SDK sends usage events home; this one only appends them to a local file, events.log, in the
// folder given to CreateConfig, and sends nothing.
using System;
using System.Collections.Generic;
using System.IO;

namespace RUISDK_5_5_2
{
    /// <summary>
    /// Each event call appends one tab-separated line of UTC time, category, name and value to
    /// events.log; before CreateConfig sets that path such calls return ConfigMissing, and the
    /// tracking methods ignore the session id and do not check whether StartSDK ran.
    /// </summary>
    public enum RUIState { Created, Configured, Running, Stopped }

    public enum RUIResult { OK, SdkNotRunning, ConfigMissing }

    public class RUISDK
    {
        private readonly Dictionary<uint, string> customProperties = new Dictionary<uint, string>();
        private string logFile;
        private RUIState state = RUIState.Created;
        private readonly string clientId = Guid.NewGuid().ToString("N");

        public RUISDK(bool registerDefaultReachOutHandler, string sdkPath, string sdkName)
        {
        }

        public RUIResult CreateConfig(string configPath, string productId, string appName, string url, int protocol, string aesKey, bool multiSessionEnabled, bool reachOutOnAutoSync)
        {
            Directory.CreateDirectory(configPath);
            logFile = Path.Combine(configPath, "events.log");
            state = RUIState.Configured;
            return Record("config", productId, appName);
        }

        public RUIResult SetProductData(string edition, string language, string version, string build) =>
            Record("product", edition, language + " " + version + " " + build);

        public RUIResult SetCustomProperty(uint index, string value)
        {
            customProperties[index] = value;
            return Record("property", index.ToString(), value);
        }

        public RUIResult StartSDK()
        {
            if (logFile == null) return RUIResult.ConfigMissing;
            state = RUIState.Running;
            return Record("start", clientId, string.Empty);
        }

        public RUIResult StopSDK(int timeout)
        {
            if (state != RUIState.Running) return RUIResult.SdkNotRunning;
            state = RUIState.Stopped;
            return Record("stop", clientId, string.Empty);
        }

        public string GetClientID() => clientId;

        public RUIState GetState() => state;

        public RUIResult TrackEvent(string category, string name, string sessionId) => Record(category, name, string.Empty);

        public RUIResult TrackEventNumeric(string category, string name, double value, string sessionId) => Record(category, name, value.ToString(System.Globalization.CultureInfo.InvariantCulture));

        public RUIResult TrackEventText(string category, string name, string value, string sessionId) => Record(category, name, value);

        private RUIResult Record(string category, string name, string value)
        {
            if (logFile == null) return RUIResult.ConfigMissing;
            File.AppendAllText(logFile, $"{DateTime.UtcNow:o}\t{category}\t{name}\t{value}{Environment.NewLine}");
            return RUIResult.OK;
        }
    }
}
