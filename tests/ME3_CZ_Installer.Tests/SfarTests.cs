/*
 * Builds a small .sfar in memory with three entries: one in two blocks, one stored in one piece
 * and one in a single block. The tests load it back through SFXArchive and check that the header
 * survives a save and load, and that a wrong magic or version is rejected. They also check that
 * ReplaceFile and Save keep the other entries' block sizes and stored bytes while storing the new
 * data in full-size blocks.
 */
using System;
using System.IO;
using System.Linq;
using Sfar;
using Xunit;

namespace ME3_CZ_Installer.Tests
{
    public class SfarTests
    {
        /// <summary>
        /// Each entry is filled with a different byte value, so data written at a wrong offset
        /// shows up in the comparisons.
        /// </summary>
        private static readonly byte[] Compressed = Enumerable.Repeat((byte)7, 50).ToArray();
        private static readonly byte[] Whole = Enumerable.Repeat((byte)8, 30).ToArray();
        private static readonly byte[] Small = Enumerable.Repeat((byte)9, 20).ToArray();

        /// <summary>
        /// An archive of "/compressed" (two blocks: one of 50 compressed bytes, one stored as is),
        /// "/whole" (stored in one piece) and "/small" (one block stored as is).
        /// </summary>
        private static MemoryStream CreateArchive()
        {
            var stream = new MemoryStream();
            // Eight leading bytes the header constructor accepts, padded with zeros to the 32-byte
            // header; the fields set below replace what was read.
            var header = new SFXArchiveHeader(new MemoryStream(new byte[] { 0x52, 0x41, 0x46, 0x53, 0, 0, 1, 0 }.Concat(new byte[24]).ToArray()));
            header.FileTableOffset = 0x20;
            header.FileTableCount = 3;
            // Each file table entry takes 30 bytes (16 for the hash, 4 for the index and 5 each
            // for size and offset), so the table ends at 0x20 + 90 = 122. The three block sizes
            // end at 128, where the data starts.
            header.BlockSizeTableOffset = 0x20 + 3 * 30;
            header.DataOffset = header.BlockSizeTableOffset + 3 * 2;
            header.MaximumBlockSize = 0x10000;
            header.CompressionScheme = CompressionScheme.Lzma;
            header.Save(stream);

            // Data offsets are traced as: /compressed at 128 spans 50 + 10 = 60 bytes, /whole at
            // 188 spans 30 bytes and /small starts at 218.
            var offset = header.DataOffset;
            // A size of 0x10000 + 10 with 0x10000-byte blocks gives two blocks, whose sizes 50 and
            // 10 start at table index 0.
            WriteEntry(stream, "/compressed", 0, 0x10000 + 10, offset);
            WriteEntry(stream, "/whole", -1, Whole.Length, offset += 60);
            // Index 2 points at the third block size, 20; (20 + 0xFFFF) / 0x10000 gives exactly
            // one block.
            WriteEntry(stream, "/small", 2, Small.Length, offset += 30);
            foreach (ushort blockSize in new[] { 50, 10, 20 })
                StreamUtil.Write(stream, blockSize);
            StreamUtil.Write(stream, Compressed);
            StreamUtil.Write(stream, Enumerable.Repeat((byte)6, 10).ToArray());
            StreamUtil.Write(stream, Whole);
            StreamUtil.Write(stream, Small);
            stream.Position = 0;
            return stream;
        }

        private static void WriteEntry(Stream stream, string path, int blockSizeIndex, long size, long offset)
        {
            // The path is hashed as given, already lower case, so it matches the lower-cased hash
            // FindFile computes.
            StreamUtil.Write(stream, System.Security.Cryptography.MD5.Create().ComputeHash(System.Text.Encoding.ASCII.GetBytes(path)));
            StreamUtil.Write(stream, (uint)blockSizeIndex);
            StreamUtil.WriteUInt40(stream, size);
            StreamUtil.WriteUInt40(stream, offset);
        }

        [Fact]
        public void Header_SavedThenLoaded_KeepsFields()
        {
            var archive = CreateArchive();
            var saved = new MemoryStream();
            new SFXArchive(archive).Header.Save(saved);
            saved.Position = 0;

            var header = new SFXArchiveHeader(saved);

            Assert.Equal(32, header.Length);
            Assert.Equal(0x20u + 90, header.BlockSizeTableOffset);
            Assert.Equal(0x10000u, header.MaximumBlockSize);
            Assert.Equal(CompressionScheme.Lzma, header.CompressionScheme);
        }

        [Theory]
        [InlineData(0)]
        [InlineData(4)]
        public void Header_WithWrongMagicOrVersion_Throws(int offset)
        {
            var archive = CreateArchive().ToArray();
            // Flipping the low bit of the byte at offset 0 or 4 corrupts the magic or the version.
            archive[offset] ^= 1;

            Assert.Throws<FormatException>(() => new SFXArchiveHeader(new MemoryStream(archive)));
        }

        [Fact]
        public void ReplaceFile_KeepsOtherFilesAndStoresNewDataInBlocks()
        {
            // 0x10000 + 5 bytes split into one full block and one of 5 bytes. The full block's
            // size 65536 wraps to 0 as a ushort, hence the expected { 0, 5 }.
            var data = Enumerable.Range(0, 0x10000 + 5).Select(i => (byte)i).ToArray();
            var archive = new SFXArchive(CreateArchive());
            var saved = new MemoryStream();

            // "/SMALL" still finds "/small" because FindFile lower-cases the path before hashing,
            // while "/missing" has no entry.
            Assert.True(archive.ReplaceFile("/SMALL", data));
            Assert.False(archive.ReplaceFile("/missing", data));
            archive.Save(saved, p => { });
            saved.Position = 0;
            var reloaded = new SFXArchive(saved);

            Assert.Equal(new ushort[] { 50, 10 }, reloaded.FindFile("/compressed").BlockSizes);
            Assert.Equal(Compressed.Concat(Enumerable.Repeat((byte)6, 10)), TestGame.ReadStored(saved, "/compressed"));
            // An unreplaced one-piece entry keeps index -1; Save writes a real index only for
            // entries that have blocks or new data.
            Assert.Equal(-1, reloaded.FindFile("/whole").BlockSizeIndex);
            Assert.Equal(Whole, TestGame.ReadStored(saved, "/whole"));
            Assert.Equal(new ushort[] { 0, 5 }, reloaded.FindFile("/small").BlockSizes);
            // The new size is 65541, while the stored bytes equal the data because replaced data
            // is stored uncompressed.
            Assert.Equal(data.Length, reloaded.FindFile("/small").UncompressedSize);
            Assert.Equal(data, TestGame.ReadStored(saved, "/small"));
        }
    }
}
