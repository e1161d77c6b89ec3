// Stand-in for Microsoft.Deployment.Compression.Cab: the MS-CAB file format itself.
// Layout: CFHEADER (36 bytes, + reserve), CFFOLDER entries, CFFILE entries, then per folder its
// CFDATA blocks (checksum, compressed size, uncompressed size <= 32768, reserve, data). MSZIP
// blocks are "CK" + a deflate stream that may refer back to the previous 32 KB of the folder's
// output; reading hands the deflater that history as a stored block ahead of the block's data.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace Microsoft.Deployment.Compression.Cab
{
    internal sealed class Cabinet
    {
        private const int BlockSize = 32768;
        private const ushort FlagPrevious = 1, FlagNext = 2, FlagReserve = 4;
        internal const ushort NoCompression = 0, MsZip = 1;

        internal sealed class Folder
        {
            internal uint DataOffset;
            internal ushort BlockCount, Compression;
        }

        internal sealed class Entry
        {
            internal string Name;
            internal uint Size, Offset;
            internal ushort Folder;
            internal DateTime Time;
        }

        internal readonly List<Folder> Folders = new List<Folder>();
        internal readonly List<Entry> Files = new List<Entry>();
        internal int DataReserve;

        /// <summary>Reads the cabinet's directory; CabException if it is not a readable cabinet.</summary>
        internal static Cabinet Read(string path)
        {
            if (!File.Exists(path)) throw new FileNotFoundException($"Cabinet {path} not found", path);
            try
            {
                using (var r = new BinaryReader(File.OpenRead(path)))
                {
                    if (Encoding.ASCII.GetString(r.ReadBytes(4)) != "MSCF") throw new CabException($"{path} is not a cabinet file");
                    r.ReadUInt32();
                    var size = r.ReadUInt32();
                    r.ReadUInt32();
                    var filesOffset = r.ReadUInt32();
                    r.ReadUInt32();
                    r.ReadUInt16(); // version
                    int folders = r.ReadUInt16(), files = r.ReadUInt16(), flags = r.ReadUInt16();
                    r.ReadUInt32(); // set id, cabinet number
                    if (size > r.BaseStream.Length) throw new CabException($"Cabinet {path} is cut short");
                    var cabinet = new Cabinet();
                    int folderReserve = 0;
                    if ((flags & FlagReserve) != 0)
                    {
                        int headerReserve = r.ReadUInt16();
                        folderReserve = r.ReadByte();
                        cabinet.DataReserve = r.ReadByte();
                        r.ReadBytes(headerReserve);
                    }
                    for (var i = 0; i < ((flags & FlagPrevious) != 0 ? 2 : 0) + ((flags & FlagNext) != 0 ? 2 : 0); i++) ReadString(r);
                    for (var i = 0; i < folders; i++)
                    {
                        cabinet.Folders.Add(new Folder { DataOffset = r.ReadUInt32(), BlockCount = r.ReadUInt16(), Compression = r.ReadUInt16() });
                        r.ReadBytes(folderReserve);
                    }
                    r.BaseStream.Position = filesOffset;
                    for (var i = 0; i < files; i++)
                    {
                        var entry = new Entry { Size = r.ReadUInt32(), Offset = r.ReadUInt32(), Folder = r.ReadUInt16() };
                        int date = r.ReadUInt16(), time = r.ReadUInt16(), attributes = r.ReadUInt16();
                        entry.Time = DosTime(date, time);
                        entry.Name = ReadString(r, (attributes & 0x80) != 0 ? Encoding.UTF8 : Encoding.GetEncoding(28591));
                        cabinet.Files.Add(entry);
                    }
                    return cabinet;
                }
            }
            catch (EndOfStreamException ex)
            {
                throw new CabException($"Cabinet {path} is cut short", ex);
            }
        }

        /// <summary>Writes one folder holding the files (source path, name inside the cabinet).</summary>
        internal static void Write(string path, IList<KeyValuePair<string, string>> files, bool compress, Action<string, int> progress)
        {
            // This stub always writes a single folder in a single cabinet. The public library's
            // packer can split its output by a maximum archive size.
            var sources = files.Select(f => new FileInfo(f.Key)).ToList();
            var missing = sources.FirstOrDefault(s => !s.Exists);
            if (missing != null) throw new FileNotFoundException($"{missing.FullName} not found", missing.FullName);
            if (files.Count > ushort.MaxValue || sources.Sum(s => s.Length) > (long)BlockSize * ushort.MaxValue)
                throw new CabException("Too much data for one cabinet folder");
            var names = files.Select(f => f.Value.Replace('/', '\\')).ToList();
            var nameBytes = names.Select(n => Encoding.UTF8.GetBytes(n)).ToList();
            const int headerSize = 36, folderSize = 8;
            var dataOffset = headerSize + folderSize + nameBytes.Sum(n => 16 + n.Length + 1);

            using (var cab = new FileStream(path, FileMode.Create, FileAccess.Write))
            using (var w = new BinaryWriter(cab))
            {
                cab.Position = dataOffset;
                var block = new byte[BlockSize];
                int filled = 0, blocks = 0;
                void Flush()
                {
                    if (filled == 0) return;
                    var data = compress ? Deflate(block, filled) : Slice(block, 0, filled);
                    // Blocks are written with a zero checksum, which MS-CAB reads as no checksum,
                    // and reading never checks the field. The Windows cabinet library computes
                    // checksums when packing and verifies them when unpacking.
                    w.Write(0u); // no checksum
                    w.Write((ushort)data.Length);
                    w.Write((ushort)filled);
                    w.Write(data);
                    blocks++;
                    filled = 0;
                }
                for (var i = 0; i < sources.Count; i++)
                {
                    progress(names[i], i);
                    using (var input = sources[i].OpenRead())
                        for (int n; (n = input.Read(block, filled, BlockSize - filled)) > 0;)
                            if ((filled += n) == BlockSize) Flush();
                }
                Flush();
                var size = cab.Length;

                cab.Position = 0;
                w.Write(Encoding.ASCII.GetBytes("MSCF"));
                w.Write(0u);
                w.Write((uint)size);
                w.Write(0u);
                w.Write((uint)(headerSize + folderSize)); // first CFFILE
                w.Write(0u);
                w.Write((byte)3); // version 1.3
                w.Write((byte)1);
                w.Write((ushort)1); // folders
                w.Write((ushort)files.Count);
                w.Write((ushort)0); // flags
                w.Write((ushort)0); // set id
                w.Write((ushort)0); // cabinet number
                w.Write((uint)dataOffset);
                w.Write((ushort)blocks);
                w.Write(compress ? MsZip : NoCompression);
                uint offset = 0;
                for (var i = 0; i < sources.Count; i++)
                {
                    var time = sources[i].LastWriteTime;
                    w.Write((uint)sources[i].Length);
                    w.Write(offset);
                    w.Write((ushort)0); // folder
                    w.Write((ushort)(((time.Year - 1980) << 9) | (time.Month << 5) | time.Day));
                    w.Write((ushort)((time.Hour << 11) | (time.Minute << 5) | (time.Second / 2)));
                    w.Write((ushort)(0x20 | (names[i].Any(c => c > 0x7F) ? 0x80 : 0))); // archive (+ UTF-8 name)
                    w.Write(nameBytes[i]);
                    w.Write((byte)0);
                    offset += (uint)sources[i].Length;
                }
            }
        }

        private static byte[] Deflate(byte[] data, int count)
        {
            var output = new MemoryStream();
            output.WriteByte((byte)'C');
            output.WriteByte((byte)'K');
            using (var deflate = new DeflateStream(output, System.IO.Compression.CompressionLevel.Optimal, true))
                deflate.Write(data, 0, count);
            return output.ToArray();
        }

        /// <summary>Inflates one MSZIP block, given up to 32 KB of the folder's preceding output.</summary>
        internal static byte[] Inflate(byte[] data, int uncompressedSize, byte[] history)
        {
            if (data.Length < 2 || data[0] != 'C' || data[1] != 'K') throw new CabException("Bad MSZIP block");
            var input = new MemoryStream();
            if (history.Length > 0)
            {
                // A stored (uncompressed), non-final deflate block holding the history.
                input.WriteByte(0);
                input.Write(new[] { (byte)history.Length, (byte)(history.Length >> 8), (byte)~history.Length, (byte)(~history.Length >> 8) }, 0, 4);
                input.Write(history, 0, history.Length);
            }
            input.Write(data, 2, data.Length - 2);
            input.Position = 0;
            var output = new byte[history.Length + uncompressedSize];
            var read = 0;
            try
            {
                using (var inflate = new DeflateStream(input, CompressionMode.Decompress))
                    for (int n; read < output.Length && (n = inflate.Read(output, read, output.Length - read)) > 0;) read += n;
            }
            catch (InvalidDataException ex)
            {
                throw new CabException("Bad MSZIP data", ex);
            }
            if (read != output.Length) throw new CabException("MSZIP block is cut short");
            return Slice(output, history.Length, uncompressedSize);
        }

        internal static byte[] Slice(byte[] source, int offset, int count)
        {
            var slice = new byte[count];
            Buffer.BlockCopy(source, offset, slice, 0, count);
            return slice;
        }

        private static string ReadString(BinaryReader r, Encoding encoding = null)
        {
            var bytes = new List<byte>();
            for (byte b; (b = r.ReadByte()) != 0;) bytes.Add(b);
            return (encoding ?? Encoding.ASCII).GetString(bytes.ToArray());
        }

        private static DateTime DosTime(int date, int time)
        {
            try { return new DateTime((date >> 9) + 1980, (date >> 5) & 15, date & 31, time >> 11, (time >> 5) & 63, (time & 31) * 2); }
            catch (ArgumentOutOfRangeException) { return new DateTime(1980, 1, 1); }
        }
    }

    /// <summary>One file of a cabinet, read forward through its folder's data blocks.</summary>
    internal sealed class CabEntryStream : Stream
    {
        private readonly Stream cab;
        private readonly Cabinet.Folder folder;
        private readonly int dataReserve;
        internal readonly Cabinet.Entry Entry;
        private int blocksLeft, position;
        private byte[] block = new byte[0], history = new byte[0];
        private long remaining;

        internal CabEntryStream(string path, Cabinet cabinet, Cabinet.Entry entry)
        {
            // This stub refuses a file whose folder index lies past the folders listed, as happens
            // for files continuing across cabinets. The public library can follow such a file into
            // the next cabinet of a chain.
            if (entry.Folder >= cabinet.Folders.Count) throw new CabException($"{entry.Name} continues in another cabinet");
            folder = cabinet.Folders[entry.Folder];
            // Only uncompressed and MSZIP folders are read here. The public library, through the
            // Windows cabinet decompressor, also reads Quantum and LZX folders.
            if (folder.Compression != Cabinet.NoCompression && folder.Compression != Cabinet.MsZip)
                throw new CabException($"Compression type {folder.Compression & 15} of {entry.Name} is not supported");
            Entry = entry;
            dataReserve = cabinet.DataReserve;
            cab = File.OpenRead(path);
            cab.Position = folder.DataOffset;
            blocksLeft = folder.BlockCount;
            for (long skip = entry.Offset; skip > 0;)
            {
                NextBlockIfUsed();
                var n = (int)Math.Min(skip, block.Length - position);
                position += n;
                skip -= n;
            }
            remaining = entry.Size;
        }

        private void NextBlockIfUsed()
        {
            while (position == block.Length)
            {
                if (blocksLeft-- == 0) throw new CabException($"Cabinet data ends inside {Entry.Name}");
                var header = new byte[8 + dataReserve];
                if (cab.Read(header, 0, header.Length) != header.Length) throw new CabException("Cabinet is cut short");
                int compressed = BitConverter.ToUInt16(header, 4), uncompressed = BitConverter.ToUInt16(header, 6);
                var data = new byte[compressed];
                for (int read = 0, n; read < compressed; read += n)
                    if ((n = cab.Read(data, read, compressed - read)) == 0) throw new CabException("Cabinet is cut short");
                block = folder.Compression == Cabinet.MsZip ? Cabinet.Inflate(data, uncompressed, history) : data;
                position = 0;
                if (folder.Compression == Cabinet.MsZip)
                {
                    var keep = Math.Min(history.Length, 32768 - block.Length);
                    var next = new byte[keep + block.Length];
                    Buffer.BlockCopy(history, history.Length - keep, next, 0, keep);
                    Buffer.BlockCopy(block, 0, next, keep, block.Length);
                    history = next;
                }
            }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            if (remaining == 0 || count == 0) return 0;
            NextBlockIfUsed();
            var n = (int)Math.Min(Math.Min(count, block.Length - position), remaining);
            Buffer.BlockCopy(block, position, buffer, offset, n);
            position += n;
            remaining -= n;
            return n;
        }

        public override bool CanRead => true;
        public override bool CanSeek => false;
        public override bool CanWrite => false;
        public override long Length => Entry.Size;
        public override long Position { get => Entry.Size - remaining; set => throw new NotSupportedException(); }
        public override void Flush() { }
        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
        public override void SetLength(long value) => throw new NotSupportedException();
        public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();

        protected override void Dispose(bool disposing)
        {
            if (disposing) cab.Dispose();
            base.Dispose(disposing);
        }
    }
}
