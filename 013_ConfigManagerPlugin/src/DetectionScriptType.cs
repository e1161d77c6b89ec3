namespace ConfigManagerPlugin
{
    /// <summary>
    /// Stored as an integer, so these numeric values must stay fixed; insert new kinds with new
    /// numbers, never by renumbering.
    /// </summary>
    public enum DetectionScriptType
    {
        /// <summary>
        /// used to specify a detection script generated for file-based exe config pack
        /// </summary>
        FileBasedEXE = 0,

        /// <summary>
        /// used to specify a detection script generated for file-based msi config pack
        /// </summary>
        FileBasedMSI = 1,

        /// <summary>
        /// used to specify a detection script generated for Registry-based MSI winget package
        /// Registry installers that don't specify a local installation path
        /// </summary>
        RegistryBasedMsiWingetNoPath= 2,
        
        /// <summary>
        /// used to specify a detection script generated for Registry-based Exe winget package
        /// Registry installers that don't specify a local installation path
        /// </summary>
        RegistryBasedExeWingetNoPath = 3,

        /// <summary>
        /// used to specify a detection script generated for SPS comp packs that are always install
        /// </summary>
        SpsAlwaysInstall = 4,

        /// <summary>
        /// used to specify a detection script generated for SPS comp packs that need to be updated
        /// </summary>
        SpsUpdate = 5,

        /// <summary>
        /// used to specify a detection script generated for SPS comp packs that need to be removed
        /// </summary>
        SpsUninstall = 6,
    }
}
