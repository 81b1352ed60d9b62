/*
 * Overwrites the base game's talk file for the chosen locale with the bytes given at construction,
 * logs the replaced path and reports full progress.
 */
using System.IO;

namespace ME3_CZ_Installer
{
    /// <summary>
    /// Overwrites the base game's talk file of the chosen locale with the translation.
    /// </summary>
    public class TalkFileReplaceTask : InstallTask
    {
        private readonly string cookedPath;
        private readonly byte[] data;

        public TalkFileReplaceTask(string cookedPath, string taskName, byte[] data)
            : base(taskName)
        {
            this.cookedPath = cookedPath;
            this.data = data;
        }

        protected override void DoInstall(string locale)
        {
            var filename = Path.Combine(this.cookedPath, string.Format("BIOGame_{0}.tlk", locale));
            // Only a talk file the game already has is overwritten, so a locale the game lacks
            // fails instead of creating a new file.
            if (!File.Exists(filename))
                throw new InstallTaskErrorException(string.Format("File not found: {0}", filename));

            File.WriteAllBytes(filename, this.data);
            this.OnInstallLog(string.Format("Replaced: {0}", filename));
            // The write is a single step, so progress goes straight to 100 with no steps in
            // between.
            this.OnInstallProgress(100);
        }
    }
}
