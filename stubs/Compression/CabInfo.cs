// Stand-in for Microsoft.Deployment.Compression and Microsoft.Deployment.Compression.Cab (the
// real library packs and unpacks cabinets through Windows' cabinet.dll). Only the members this
// code base calls are here. Cabinets are real MS-CAB files (see Cabinet.cs): written as one
// folder, MSZIP-compressed (uncompressed for CompressionLevel.None); read when uncompressed or
// MSZIP, with or without reserved areas (e.g. signed cabinets); LZX/Quantum and cabinets spanning
// several files are not read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Microsoft.Deployment.Compression
{
    public enum CompressionLevel
    {
        None = 0,
        Min = 1,
        Normal = 6,
        Max = 10,
    }

    public class ArchiveProgressEventArgs : EventArgs
    {
        internal ArchiveProgressEventArgs(string currentFileName, int currentFileNumber, int totalFiles)
        {
            CurrentFileName = currentFileName;
            CurrentFileNumber = currentFileNumber;
            TotalFiles = totalFiles;
        }

        public string CurrentFileName { get; }
        public int CurrentFileNumber { get; }
        public int TotalFiles { get; }
    }
}

namespace Microsoft.Deployment.Compression.Cab
{
    /// <summary>A cabinet file on disk.</summary>
    public class CabInfo
    {
        private readonly string path;

        public CabInfo(string path)
        {
            if (path == null) throw new ArgumentNullException(nameof(path));
            this.path = Path.GetFullPath(path);
        }

        /// <summary>
        /// Creates (or replaces) the cabinet from files in sourceDirectory; fileNames are the names
        /// inside the cabinet (null: the source names).
        /// </summary>
        public void PackFiles(string sourceDirectory, IList<string> sourceFileNames, IList<string> fileNames,
            CompressionLevel compLevel, EventHandler<ArchiveProgressEventArgs> progressHandler)
        {
            if (sourceFileNames == null) throw new ArgumentNullException(nameof(sourceFileNames));
            if (fileNames != null && fileNames.Count != sourceFileNames.Count)
                throw new ArgumentOutOfRangeException(nameof(fileNames), "One name per source file is needed");
            var files = sourceFileNames.Select((s, i) => new KeyValuePair<string, string>(
                sourceDirectory == null ? s : Path.Combine(sourceDirectory, s), fileNames?[i] ?? s)).ToList();
            Cabinet.Write(path, files, compLevel != CompressionLevel.None,
                (name, i) => progressHandler?.Invoke(this, new ArchiveProgressEventArgs(name, i, files.Count)));
        }

        public IList<CabFileInfo> GetFiles() => Cabinet.Read(path).Files.Select(f => new CabFileInfo(f)).ToList();

        /// <summary>The files whose names match a pattern with * and ? (case ignored).</summary>
        public IList<CabFileInfo> GetFiles(string searchPattern)
        {
            var regex = new Regex("^" + Regex.Escape(searchPattern).Replace(@"\*", ".*").Replace(@"\?", ".") + "$", RegexOptions.IgnoreCase);
            return GetFiles().Where(f => regex.IsMatch(f.Name)).ToList();
        }

        /// <summary>Reads one file of the cabinet, decompressing as it goes.</summary>
        public Stream OpenRead(string fileName)
        {
            var cabinet = Cabinet.Read(path);
            var entry = cabinet.Files.FirstOrDefault(f => string.Equals(f.Name, fileName, StringComparison.OrdinalIgnoreCase))
                ?? throw new FileNotFoundException($"{fileName} is not in cabinet {path}", fileName);
            return new CabEntryStream(path, cabinet, entry);
        }

        public void UnpackFile(string fileName, string destFileName)
        {
            DateTime time;
            using (var source = OpenRead(fileName))
            using (var target = File.Create(destFileName))
            {
                source.CopyTo(target);
                time = ((CabEntryStream)source).Entry.Time;
            }
            File.SetLastWriteTime(destFileName, time);
        }

        public override string ToString() => path;
    }

    /// <summary>One file inside a cabinet.</summary>
    public class CabFileInfo
    {
        internal CabFileInfo(Cabinet.Entry entry) => Name = entry.Name;

        /// <summary>The file's name (and path) inside the cabinet.</summary>
        public string Name { get; }

        public override string ToString() => Name;
    }

    /// <summary>A cabinet that is not one, is cut short or uses what this stand-in cannot read.</summary>
    public class CabException : IOException
    {
        public CabException(string message) : base(message) { }
        public CabException(string message, Exception innerException) : base(message, innerException) { }
    }
}
