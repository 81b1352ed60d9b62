/*
 * Makes a throwaway copy of the stub game tree in the temp folder, finds its DLC archive, and
 * reads a file's raw stored bytes out of that archive. Tests call Copy first and pass the returned
 * folder to Archive. The assembly attribute makes all tests run one after another.
 */
using System;
using System.IO;
using System.Linq;
using Sfar;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ME3_CZ_Installer.Tests
{
    /// <summary>
    /// Copies of the stand-in game in stubs/game, and what its DLC archive holds.
    /// </summary>
    static class TestGame
    {
        public static string Copy()
        {
            var stubs = AppDomain.CurrentDomain.BaseDirectory;
            // Climbs one parent folder per pass, starting from the test output folder, until it
            // reaches one that holds a stubs folder.
            while (!Directory.Exists(Path.Combine(stubs, "stubs")))
                stubs = Path.GetDirectoryName(stubs.TrimEnd('/'));

            var game = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            foreach (var file in Directory.GetFiles(Path.Combine(stubs, "stubs", "game"), "*", SearchOption.AllDirectories))
            {
                // Keeps each file's path relative to stubs/game, so stubs/game/BioGame/a.txt is
                // copied to <temp>/BioGame/a.txt.
                var target = game + file.Substring(Path.Combine(stubs, "stubs", "game").Length);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            return game;
        }

        public static string Archive(string game)
        {
            return Path.Combine(game, "BioGame/DLC/DLC_CON_MP1/CookedPCConsole/Default.sfar");
        }

        public static string TalkFile(string locale)
        {
            // Uses the archive's own entry path, rooted with a slash, not a path on disk.
            return string.Format("/BIOGame/DLC/DLC_CON_MP1/CookedPCConsole/DLC_CON_MP1_{0}.tlk", locale);
        }

        /// <summary>
        /// The bytes an archive stores for a file, as they stand in its data.
        /// </summary>
        public static byte[] ReadStored(Stream input, string path)
        {
            // Rewinds the stream, because SFXArchive parses from the current position and the
            // stream may already have been read.
            input.Position = 0;
            var archive = new SFXArchive(input);
            var entry = archive.FindFile(path);
            // Reads GetStoredSize bytes from the entry's data offset exactly as stored, without
            // unpacking them.
            input.Position = entry.DataOffset;
            return StreamUtil.ReadBytes(input, (int)archive.GetStoredSize(entry));
        }

        public static byte[] ReadStored(string archiveFilename, string path)
        {
            using (var input = File.OpenRead(archiveFilename))
                return ReadStored(input, path);
        }
    }
}
