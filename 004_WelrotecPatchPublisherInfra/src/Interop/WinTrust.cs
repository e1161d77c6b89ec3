/*
 * Runs an Authenticode check on one file by building the native file-info and trust-data layouts
 * by hand and calling WinVerifyTrust with the generic verify action. VerifyEmbeddedSignature
 * copies the file info into unmanaged memory and points the trust data at it. It then makes a
 * Verify call followed by a Close call on the same data, and frees the memory on every path.
 * IsFileSignedAndTrusted reduces that result to success or not.
 */
using System;
using System.Runtime.InteropServices;

namespace Interop
{
    /// <summary>
    /// Authenticode check of a file through WinVerifyTrust (wintrust.dll). Where that DLL is
    /// missing (Mono off Windows) no file counts as verified: the result is ProviderUnknown.
    /// </summary>
    public static class WinTrust
    {
        // WINTRUST_ACTION_GENERIC_VERIFY_V2: the Authenticode policy provider.
        private static readonly Guid GenericVerifyV2 = new Guid("00AAC56B-CD44-11d0-8CC2-00C04FC295EE");

        /// <summary>
        /// The Unicode charset makes FilePath marshal as a wide-character string pointer; field
        /// order and widths must match the native file-info struct.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct WinTrustFileInfo
        {
            public uint StructSize;
            public string FilePath;
            public IntPtr FileHandle;
            public IntPtr KnownSubject;
        }

        /// <summary>
        /// Field order mirrors the native trust-data struct; a moved or resized field shifts every
        /// later one.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct WinTrustData
        {
            public uint StructSize;
            public IntPtr PolicyCallbackData;
            public IntPtr SipClientData;
            public WinTrustDataUIChoice UIChoice;
            public WinTrustDataRevocationChecks RevocationChecks;
            public WinTrustDataChoice UnionChoice;
            public IntPtr FileInfo;
            public WinTrustDataStateAction StateAction;
            public IntPtr StateData;
            public IntPtr UrlReference;
            public WinTrustDataProvFlags ProvFlags;
            public WinTrustDataUIContext UIContext;
            public IntPtr SignatureSettings;
        }

        [DllImport("wintrust.dll", ExactSpelling = true, SetLastError = false)]
        private static extern int WinVerifyTrust(IntPtr hwnd, [In] ref Guid actionId, [In, Out] ref WinTrustData data);

        /// <summary>True only when the embedded signature verifies and chains to a trusted root.</summary>
        public static bool IsFileSignedAndTrusted(string path) => VerifyEmbeddedSignature(path) == WinVerifyTrustResult.Success;

        /// <summary>
        /// Verifies the file's embedded signature without any UI, checking revocation of the chain
        /// except its root.
        /// </summary>
        public static WinVerifyTrustResult VerifyEmbeddedSignature(string path)
        {
            var fileInfo = new WinTrustFileInfo { StructSize = (uint)Marshal.SizeOf<WinTrustFileInfo>(), FilePath = path };
            var fileInfoPtr = Marshal.AllocHGlobal(Marshal.SizeOf<WinTrustFileInfo>());
            // fDeleteOld is false because the block is freshly allocated and holds no old string
            // to free.
            Marshal.StructureToPtr(fileInfo, fileInfoPtr, false);
            var data = new WinTrustData
            {
                StructSize = (uint)Marshal.SizeOf<WinTrustData>(),
                UIChoice = WinTrustDataUIChoice.None,
                RevocationChecks = WinTrustDataRevocationChecks.WholeChain,
                UnionChoice = WinTrustDataChoice.File,
                FileInfo = fileInfoPtr,
                StateAction = WinTrustDataStateAction.Verify,
                ProvFlags = WinTrustDataProvFlags.RevocationCheckChainExcludeRoot,
                UIContext = WinTrustDataUIContext.Execute,
            };
            var action = GenericVerifyV2;
            try
            {
                // The native result is a signed LONG; the unchecked cast keeps negative error
                // codes as their 32-bit patterns so they map onto the enum.
                var result = (WinVerifyTrustResult)unchecked((uint)WinVerifyTrust(IntPtr.Zero, ref action, ref data));
                // Releases the state that Verify opened.
                data.StateAction = WinTrustDataStateAction.Close;
                // The same data is passed back because Verify stored its state handle in StateData
                // through the ref parameter.
                WinVerifyTrust(IntPtr.Zero, ref action, ref data);
                return result;
            }
            catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException)
            {
                // A missing DLL or entry point lands here before Verify ran, so no Close is
                // needed.
                return WinVerifyTrustResult.ProviderUnknown;
            }
            finally
            {
                // Frees the unmanaged copy of FilePath that StructureToPtr allocated, then the
                // block itself.
                Marshal.DestroyStructure<WinTrustFileInfo>(fileInfoPtr);
                Marshal.FreeHGlobal(fileInfoPtr);
            }
        }
    }
}
