/*
 * Holds a package file's path, its extraction folder, and encryption info as JSON.
 */
namespace IntuneMacPlugin.Lob.MacOS.Extractor
{
    public class IntuneMacPackage
    {
        public string IntuneMacFilePath { get; set; }
        public string IntuneMacExtractedPath { get; set; }
        public string FileEncryptionInfoJson { get; set; }
    }
}
