using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace Interop
{
    /// <summary>
    /// Turns local paths into UNC paths and back, through the network provider (mpr.dll) and the
    /// share table of this machine (netapi32.dll). Where those DLLs are missing (Mono off Windows)
    /// both lookups give null, and callers keep the path they have.
    /// </summary>
    public static class NetApi
    {
        private const int NoError = 0;
        private const int ErrorMoreData = 234;
        private const int UniversalNameInfoLevel = 1;
        private const int MaxPreferredLength = -1;
        private const uint ShareTypeMask = 0xFF;
        private const uint ShareTypeDisk = 0;
        private const uint ShareTypeSpecial = 0x80000000;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct ShareInfo2
        {
            public string NetName;
            public uint Type;
            public string Remark;
            public uint Permissions;
            public uint MaxUses;
            public uint CurrentUses;
            public string Path;
            public string Password;
        }

        [DllImport("mpr.dll", CharSet = CharSet.Unicode, EntryPoint = "WNetGetUniversalNameW")]
        private static extern int WNetGetUniversalName(string localPath, int infoLevel, IntPtr buffer, ref int bufferSize);

        [DllImport("netapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int NetShareEnum(string serverName, int level, out IntPtr buffer, int preferredMaxLength,
            out int entriesRead, out int totalEntries, ref int resumeHandle);

        [DllImport("netapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int NetShareGetInfo(string serverName, string netName, int level, out IntPtr buffer);

        [DllImport("netapi32.dll")]
        private static extern int NetApiBufferFree(IntPtr buffer);

        /// <summary>
        /// The UNC path of a local path: through the drive mapping when the drive is a network
        /// drive, else through a disk share of this machine that holds the path. Null when neither
        /// is found.
        /// </summary>
        public static string GetUncPath(string localPath)
        {
            if (string.IsNullOrEmpty(localPath))
                return null;
            if (localPath.StartsWith(@"\\"))
                return localPath;
            try
            {
                return MappedDriveUncPath(localPath) ?? LocalShareUncPath(Path.GetFullPath(localPath));
            }
            catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException)
            {
                return null;
            }
        }

        /// <summary>
        /// The local path behind a UNC path that names a share of this machine
        /// (\\thismachine\share\rest). Null for other paths or when the share is unknown.
        /// </summary>
        public static string GetLocalPath(string uncPath)
        {
            if (string.IsNullOrEmpty(uncPath) || !uncPath.StartsWith(@"\\"))
                return null;
            var parts = uncPath.Substring(2).Split(new[] { '\\' }, 3);
            if (parts.Length < 2 || !IsThisMachine(parts[0]))
                return null;
            try
            {
                if (NetShareGetInfo(null, parts[1], 2, out var buffer) != NoError)
                    return null;
                try
                {
                    var share = Marshal.PtrToStructure<ShareInfo2>(buffer);
                    if (string.IsNullOrEmpty(share.Path))
                        return null;
                    return parts.Length > 2 ? Path.Combine(share.Path, parts[2]) : share.Path;
                }
                finally
                {
                    NetApiBufferFree(buffer);
                }
            }
            catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException)
            {
                return null;
            }
        }

        private static string MappedDriveUncPath(string localPath)
        {
            var size = 1024;
            var buffer = Marshal.AllocHGlobal(size);
            try
            {
                var result = WNetGetUniversalName(localPath, UniversalNameInfoLevel, buffer, ref size);
                if (result == ErrorMoreData)
                {
                    buffer = Marshal.ReAllocHGlobal(buffer, (IntPtr)size);
                    result = WNetGetUniversalName(localPath, UniversalNameInfoLevel, buffer, ref size);
                }
                // UNIVERSAL_NAME_INFO holds one pointer to the string, which lies in the same buffer.
                return result == NoError ? Marshal.PtrToStringUni(Marshal.ReadIntPtr(buffer)) : null;
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        private static string LocalShareUncPath(string fullPath)
        {
            var resume = 0;
            if (NetShareEnum(null, 2, out var buffer, MaxPreferredLength, out var read, out _, ref resume) != NoError)
                return null;
            var shares = new List<ShareInfo2>();
            try
            {
                var size = Marshal.SizeOf<ShareInfo2>();
                for (var i = 0; i < read; i++)
                    shares.Add(Marshal.PtrToStructure<ShareInfo2>(IntPtr.Add(buffer, i * size)));
            }
            finally
            {
                NetApiBufferFree(buffer);
            }
            // The share that holds the path most closely wins; plain shares before administrative ones (C$).
            var best = shares
                .Where(s => (s.Type & ShareTypeMask) == ShareTypeDisk && !string.IsNullOrEmpty(s.Path) && IsUnder(fullPath, s.Path))
                .OrderBy(s => (s.Type & ShareTypeSpecial) != 0)
                .ThenByDescending(s => s.Path.Length)
                .FirstOrDefault();
            if (best.NetName == null)
                return null;
            var rest = fullPath.Substring(best.Path.TrimEnd('\\').Length).TrimStart('\\');
            var unc = $@"\\{Environment.MachineName}\{best.NetName}";
            return rest.Length > 0 ? unc + @"\" + rest : unc;
        }

        private static bool IsUnder(string path, string folder)
        {
            var root = folder.TrimEnd('\\');
            return path.Equals(root, StringComparison.OrdinalIgnoreCase)
                || path.StartsWith(root + @"\", StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsThisMachine(string host)
        {
            return host.Equals(Environment.MachineName, StringComparison.OrdinalIgnoreCase)
                || host.Equals("localhost", StringComparison.OrdinalIgnoreCase)
                || host == "127.0.0.1"
                || host.Split('.')[0].Equals(Environment.MachineName, StringComparison.OrdinalIgnoreCase);
        }
    }
}
