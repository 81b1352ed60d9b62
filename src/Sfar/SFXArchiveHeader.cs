using System;
using System.IO;

namespace Sfar
{
    /// <summary>
    /// Contains the header data providing information about a .sfar file.
    /// </summary>
    class SFXArchiveHeader
    {
        /// <summary>
        /// Signature of the file ("SFAR").
        /// </summary>
        public const uint MAGIC = 0x53464152;

        /// <summary>
        /// Version of this implementation.
        /// </summary>
        public uint Version;

        /// <summary>
        /// Offset of the data stream in the file.
        /// </summary>
        public uint DataOffset;

        /// <summary>
        /// Offset of the file table in the file.
        /// </summary>
        /// <remarks>
        /// Long story short; apparently most file-related information are
        /// contained within a structure called the file tables. This single
        /// structure dictates everything from file paths, to uncompressed data
        /// sizes.
        /// </remarks>
        public uint FileTableOffset;

        /// <summary>
        /// Number of entries in the manifest.
        /// </summary>
        public uint FileTableCount;

        /// <summary>
        /// Offset of the block sizes table in the file.
        /// </summary>
        /// <remarks>
        /// Again, quoting a long story short; this structure is used to allow
        /// for the random access I/O of the whole SFAR's data. Without this,
        /// you'll have to decompress all the files before you could do anything
        /// to them.
        /// </remarks>
        public uint BlockSizeTableOffset;

        /// <summary>
        /// Maximum size of a block (which is one entry in the block size table).
        /// </summary>
        public uint MaximumBlockSize;

        /// <summary>
        /// ID of the compression scheme used for all the data held in the file,
        /// where the data would be anything not in the header or file tables.
        /// </summary>
        public CompressionScheme CompressionScheme;

        /// <summary>
        /// Number of bytes Load consumed, measured from where the header began rather than assumed;
        /// eight 4-byte fields give 32.
        /// </summary>
        public long Length { get; private set; }

        public SFXArchiveHeader(Stream input)
        {
            Load(input);
        }

        public void Load(Stream input)
        {
            // The header need not start at offset 0, so Length is taken relative to this position.
            var basePosition = input.Position;

            uint magic = StreamUtil.ReadUInt32(input);
            // A wrong signature throws before any field is assigned, so the earlier field values
            // survive.
            if (magic != MAGIC)
            {
                throw new FormatException();
            }

            // Version is assigned before it is checked, so a rejected load leaves it holding the
            // bad value while the later fields keep their earlier values.
            Version = StreamUtil.ReadUInt32(input);
            // Only version 0x10000 is accepted; any other value throws.
            if (Version != 0x10000)
            {
                throw new FormatException();
            }

            DataOffset = StreamUtil.ReadUInt32(input);
            FileTableOffset = StreamUtil.ReadUInt32(input);
            FileTableCount = StreamUtil.ReadUInt32(input);
            BlockSizeTableOffset = StreamUtil.ReadUInt32(input);
            MaximumBlockSize = StreamUtil.ReadUInt32(input);
            CompressionScheme = (CompressionScheme)StreamUtil.ReadUInt32(input);

            Length = input.Position - basePosition;
        }

        /// <summary>
        /// Writes the fields in exactly the order Load reads them, always with the MAGIC constant.
        /// Length is not written.
        /// </summary>
        public void Save(Stream output)
        {
            StreamUtil.Write(output, MAGIC);
            StreamUtil.Write(output, Version);
            StreamUtil.Write(output, DataOffset);
            StreamUtil.Write(output, FileTableOffset);
            StreamUtil.Write(output, FileTableCount);
            StreamUtil.Write(output, BlockSizeTableOffset);
            StreamUtil.Write(output, MaximumBlockSize);
            StreamUtil.Write(output, (uint)CompressionScheme);
        }
    }
}
