using System;
using System.IO;

namespace Welrotec.PatchPublisher.Controller.Services.Signing
{
    /// <summary>
    /// Resolves SignTool only from the bundled folder under the application directory, never from
    /// the system path.
    /// </summary>
    public static class SignToolResolver
    {
        /// <summary>
        /// Returns the path to SignTool.exe based on OS architecture.
        /// Always uses the version bundled in the application directory (from Windows SDK).
        /// </summary>
        public static string GetSignToolPath()
        {
            // The folder depends on the operating system's bitness, not on this process's, e.g. a
            // 32-bit process on 64-bit Windows uses the x64 folder.
            var arch = Environment.Is64BitOperatingSystem ? "x64" : "x86";
            
            // Always use SignTool from application directory (copied from Windows SDK during build)
            var appDirectorySignTool = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SignTool", arch, "signtool.exe");

            if (File.Exists(appDirectorySignTool))
            {
                return appDirectorySignTool;
            }

            // Throws instead of returning null; IsSignToolAvailable turns this into false.
            throw new FileNotFoundException($"SignTool.exe not found at expected location: {appDirectorySignTool}. Please ensure SignTool is copied to the application directory from Windows SDK.");
        }

        /// <summary>
        /// Verifies whether SignTool is available on the system.
        /// </summary>
        public static bool IsSignToolAvailable()
        {
            try
            {
                return File.Exists(GetSignToolPath());
            }
            catch
            {
                // Any failure to resolve the path means SignTool is unavailable.
                return false;
            }
        }
    }
}
