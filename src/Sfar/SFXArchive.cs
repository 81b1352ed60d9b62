using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Sfar
{
    /// <summary>
    /// A .sfar file: its header, file table and block size table. The file data stays in the
    /// stream the archive was loaded from until the archive is saved.
    /// </summary>
    class SFXArchive
    {
        /// <summary>
        /// One entry of the file table.
        /// </summary>
        public class Entry
        {
            /// <summary>
            /// MD5 of the file's path in lower case.
            /// </summary>
            public byte[] NameHash;

            /// <summary>
            /// Index of the file's first block size in the block size table, or -1 when the file
            /// is stored in one piece.
            /// </summary>
            public int BlockSizeIndex;

            public long UncompressedSize;

            public long DataOffset;

            /// <summary>
            /// The file's block sizes as the table holds them, where 0 means a full block.
            /// </summary>
            public ushort[] BlockSizes;

            /// <summary>
            /// Data that replaces the stored data when the archive is saved, or null.
            /// </summary>
            public byte[] NewData;
        }

        private readonly Stream input;

        public SFXArchiveHeader Header { get; private set; }

        public List<Entry> Entries { get; private set; }

        public SFXArchive(Stream input)
        {
            this.input = input;
            this.Header = new SFXArchiveHeader(input);
            this.Entries = new List<Entry>();

            input.Position = this.Header.FileTableOffset;
            for (int i = 0; i < this.Header.FileTableCount; i++)
            {
                this.Entries.Add(new Entry
                {
                    NameHash = StreamUtil.ReadBytes(input, 16),
                    BlockSizeIndex = (int)StreamUtil.ReadUInt32(input),
                    UncompressedSize = StreamUtil.ReadUInt40(input),
                    DataOffset = StreamUtil.ReadUInt40(input),
                });
            }

            foreach (var entry in this.Entries)
            {
                var blockCount = entry.BlockSizeIndex == -1 ? 0 : (entry.UncompressedSize + this.Header.MaximumBlockSize - 1) / this.Header.MaximumBlockSize;
                entry.BlockSizes = new ushort[blockCount];
                input.Position = this.Header.BlockSizeTableOffset + 2L * entry.BlockSizeIndex;
                for (int i = 0; i < blockCount; i++)
                    entry.BlockSizes[i] = StreamUtil.ReadUInt16(input);
            }
        }

        /// <summary>
        /// Finds the entry of a file by its path, such as "/BIOGame/DLC/DLC_CON_MP1/CookedPCConsole/DLC_CON_MP1_INT.tlk".
        /// </summary>
        /// <returns>The entry, or null when the archive has no such file.</returns>
        public Entry FindFile(string path)
        {
            using (var md5 = MD5.Create())
            {
                var hash = md5.ComputeHash(Encoding.ASCII.GetBytes(path.ToLowerInvariant()));
                return this.Entries.FirstOrDefault(e => e.NameHash.SequenceEqual(hash));
            }
        }

        /// <summary>
        /// Number of bytes the entry takes in the data stream.
        /// </summary>
        public long GetStoredSize(Entry entry)
        {
            if (entry.NewData != null)
                return entry.NewData.Length;
            if (entry.BlockSizeIndex == -1)
                return entry.UncompressedSize;
            return entry.BlockSizes.Sum(s => s == 0 ? (long)this.Header.MaximumBlockSize : s);
        }

        /// <summary>
        /// Replaces a file's data, which is stored as is when the archive is saved.
        /// </summary>
        /// <returns>false when the archive has no such file.</returns>
        public bool ReplaceFile(string path, byte[] data)
        {
            var entry = this.FindFile(path);
            if (entry == null)
                return false;

            var blockSize = (int)this.Header.MaximumBlockSize;
            entry.NewData = data;
            entry.UncompressedSize = data.Length;
            // A full block's stored size of MaximumBlockSize is written as 0.
            entry.BlockSizes = Enumerable.Range(0, (data.Length + blockSize - 1) / blockSize)
                .Select(i => (ushort)Math.Min(blockSize, data.Length - i * blockSize)).ToArray();
            return true;
        }

        /// <summary>
        /// Writes the archive with its replaced files, every other file's stored data copied as
        /// it is.
        /// </summary>
        /// <param name="progress">Receives the percent of the data written.</param>
        public void Save(Stream output, Action<int> progress)
        {
            var header = this.Header;
            header.FileTableOffset = (uint)header.Length;
            header.BlockSizeTableOffset = header.FileTableOffset + 30 * (uint)this.Entries.Count;
            header.DataOffset = header.BlockSizeTableOffset + 2 * (uint)this.Entries.Sum(e => e.BlockSizes.Length);
            header.Save(output);

            long dataOffset = header.DataOffset;
            int blockSizeIndex = 0;
            foreach (var entry in this.Entries)
            {
                StreamUtil.Write(output, entry.NameHash);
                StreamUtil.Write(output, (uint)(entry.BlockSizeIndex == -1 && entry.NewData == null ? -1 : blockSizeIndex));
                StreamUtil.WriteUInt40(output, entry.UncompressedSize);
                StreamUtil.WriteUInt40(output, dataOffset);
                blockSizeIndex += entry.BlockSizes.Length;
                dataOffset += this.GetStoredSize(entry);
            }

            foreach (var entry in this.Entries)
            {
                foreach (var blockSize in entry.BlockSizes)
                    StreamUtil.Write(output, blockSize);
            }

            var totalSize = dataOffset - header.DataOffset;
            long written = 0;
            var buffer = new byte[0x10000];
            foreach (var entry in this.Entries)
            {
                var data = entry.NewData != null ? new MemoryStream(entry.NewData) : this.input;
                data.Position = entry.NewData != null ? 0 : entry.DataOffset;
                var remaining = this.GetStoredSize(entry);
                while (remaining > 0)
                {
                    var n = data.Read(buffer, 0, (int)Math.Min(buffer.Length, remaining));
                    if (n == 0)
                        throw new EndOfStreamException();
                    output.Write(buffer, 0, n);
                    remaining -= n;
                    written += n;
                    progress((int)(written * 100 / totalSize));
                }
            }
        }
    }
}
