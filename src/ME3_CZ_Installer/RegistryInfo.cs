using Microsoft.Win32;

namespace ME3_CZ_Installer
{
    /// <summary>
    /// Reads the game's installation data from the registry.
    /// </summary>
    static class RegistryInfo
    {
        const string gameKey = @"BioWare\Mass Effect 3";
        const string installDirValue = "Install Dir";

        /// <summary>
        /// Install folder of the game, or null when the registry holds none.
        /// </summary>
        public static string ME3Path
        {
            get
            {
                return (Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\" + gameKey, installDirValue, null)
                    ?? Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\" + gameKey, installDirValue, null)) as string;
            }
        }
    }
}
