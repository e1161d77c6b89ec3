using Welrotec.PatchPublisher.Core.Model.SPS;
using System;
using Welrotec.PatchPublisher.Core.Model.Intune;
using Welrotec.PatchPublisher.Core.Model.SCCM;
using Welrotec.PatchPublisher.Daemon.Wsus;

namespace Welrotec.PatchPublisher.Daemon.Serialization
{
    using static Welrotec.PatchPublisher.Daemon.Serialization.JsonUtility;

    internal class JsonUtility
    {
        /// <summary>
        /// Pretty-prints JSON for display; input that is not valid JSON is returned unchanged
        /// instead of throwing.
        /// </summary>
        public static string FormatJsonString(string data)
        {
            try
            {
                // Round-trips through object so any valid JSON text, not just objects, is
                // re-indented.
                return Newtonsoft.Json.JsonConvert.SerializeObject(Newtonsoft.Json.JsonConvert.DeserializeObject<object>(data), Newtonsoft.Json.Formatting.Indented);
            }
            catch (Exception)
            {
                // ignored
            }

            // Only reached when parsing or formatting failed.
            return data;
        }
}

    internal static class SpsUtility
    {

        /// <summary>
        /// Return SPS command line argument.
        /// </summary>
        /// <returns>The cmd line argument.</returns>
        /// <param name="type">Type of SPS.</param>
        public static string CmdLineArg(this SpsScriptType? type)
        {
            // A null type or any other member falls through to the JavaScript default, which needs
            // no extra argument.
            switch (type)
            {
                case SpsScriptType.vbs:
                    return "--vbscript";

                case SpsScriptType.ps1:
                    return "--powershell";
            }

            // An empty string rather than null, so it can be joined into a command line as is.
            return string.Empty;
        }

        /// <summary>
        /// Return SPS JavaScript sample in the downloads folder.
        /// </summary>
        /// <returns>The script file.</returns>
        /// <param name="type">Type of SPS.</param>
        public static string ScriptFile(this SpsScriptType? type)
        {
            // Null or any type other than vbs and ps1 uses sps.js, matching the usual
            // filename_extracted value.
            switch (type)
            {
                case SpsScriptType.vbs:
                    return "sps.vbs";

                case SpsScriptType.ps1:
                    return "sps.ps1";
            }

            return "sps.js";
        }

        /// <summary>
        /// Gets SPS console executable to use, e.g. stub.exe or psstub.exe.
        /// </summary>
        /// <returns>The exe file.</returns>
        /// <param name="type">Type of SPS.</param>
        public static string StubExeFile(this SpsScriptType? type)
        {
            // Only ps1 needs the separate stub; every other type, including null, uses stub.exe.
            switch (type)
            {
                case SpsScriptType.vbs:
                    return "stub.exe";

                case SpsScriptType.ps1:
                    return "psstub.exe";
            }

            return "stub.exe";
        }
    }
}
