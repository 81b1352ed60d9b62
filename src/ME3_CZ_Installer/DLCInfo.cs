using System.IO;

namespace ME3_CZ_Installer
{
    /// <summary>
    /// Describes a DLC pack the installer knows.
    /// </summary>
    public class DLCInfo
    {
        /// <summary>
        /// Folder of the pack, such as "DLC_CON_MP1".
        /// </summary>
        public string Name { get; private set; }

        public string DisplayName { get; private set; }

        /// <summary>
        /// Whether the installer carries a translation for the pack.
        /// </summary>
        public bool Localized { get; private set; }

        /// <summary>
        /// Whether the pack holds a talk file for each game language; otherwise it has only the
        /// INT one.
        /// </summary>
        public bool TalkFilePerLanguage { get; private set; }

        public DLCInfo(string name, string displayName, bool localized = true, bool talkFilePerLanguage = true)
        {
            this.Name = name;
            this.DisplayName = displayName;
            this.Localized = localized;
            this.TalkFilePerLanguage = talkFilePerLanguage;
        }

        /// <summary>
        /// Path of the pack's archive under the game's folder.
        /// </summary>
        public string GetArchiveFilename(string gamePath)
        {
            return Path.Combine(gamePath, string.Format(@"BioGame\DLC\{0}\CookedPCConsole\Default.sfar", this.Name));
        }

        /// <summary>
        /// Whether the pack is installed in the game's folder and has a translation.
        /// </summary>
        public bool CheckIfInstalled(string gamePath)
        {
            return this.Localized && File.Exists(this.GetArchiveFilename(gamePath));
        }
    }
}
