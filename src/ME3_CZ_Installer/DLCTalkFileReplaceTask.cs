/*
 * Swaps one talk file inside a DLC pack's .sfar archive. The constructor reads the translation
 * bytes and fixes the archive path. DoInstall builds the talk file's path inside the archive and
 * hands the bytes to SFXArchive.ReplaceFile. It then saves the whole archive to a temp file and
 * copies that over the original. Save's progress passes through OnInstallProgress, and a log line
 * is sent only after the copy succeeds.
 */
using System.IO;
using Sfar;

namespace ME3_CZ_Installer
{
    /// <summary>
    /// Replaces the talk file of the chosen locale inside a DLC pack's archive with the
    /// translation.
    /// </summary>
    public class DLCTalkFileReplaceTask : InstallTask
    {
        private readonly DLCInfo dlcInfo;
        private readonly byte[] data;

        public string SFXArchiveFilename { get; private set; }

        /// <summary>
        /// Reads the pack's translation, named after the pack, from the installer's folder.
        /// </summary>
        public DLCTalkFileReplaceTask(string gamePath, DLCInfo dlcInfo, string taskName)
            : base(taskName)
        {
            this.dlcInfo = dlcInfo;
            this.SFXArchiveFilename = dlcInfo.GetArchiveFilename(gamePath);
            // The bytes are read here, so a missing file such as DLC_CON_MP1.bin fails when the
            // task is built, before any archive is touched.
            this.data = File.ReadAllBytes(Path.Combine(Helper.GetApplicationPath(), dlcInfo.Name + ".bin"));
        }

        protected override void DoInstall(string locale)
        {
            // A pack without per-language talk files ignores the locale: DLC_CON_MP1 with "POL"
            // gives /BIOGame/DLC/DLC_CON_MP1/CookedPCConsole/DLC_CON_MP1_INT.tlk.
            var talkFile = string.Format("/BIOGame/DLC/{0}/CookedPCConsole/{0}_{1}.tlk", this.dlcInfo.Name, this.dlcInfo.TalkFilePerLanguage ? locale : "INT");
            // Save copies unreplaced data from the input stream while it writes, so the output
            // must be a different file from the archive being read.
            var tempFilename = Path.GetTempFileName();
            try
            {
                using (var input = File.OpenRead(this.SFXArchiveFilename))
                using (var output = File.Create(tempFilename))
                {
                    var archive = new SFXArchive(input);
                    // Throwing here leaves the original archive untouched, and Finished stays
                    // false.
                    if (!archive.ReplaceFile(talkFile, this.data))
                        throw new InstallTaskErrorException(string.Format("File {0} not found in {1}", talkFile, this.SFXArchiveFilename));

                    archive.Save(output, this.OnInstallProgress);
                }

                // The copy runs only after both using blocks have closed, so the temp file is
                // complete and the archive is no longer open for reading.
                File.Copy(tempFilename, this.SFXArchiveFilename, true);
            }
            finally
            {
                // The temp file is removed whether the install succeeded or threw.
                File.Delete(tempFilename);
            }

            this.OnInstallLog(string.Format("Replaced: {0} in {1}", talkFile, this.SFXArchiveFilename));
        }
    }
}
