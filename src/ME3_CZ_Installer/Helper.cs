using System;
using System.Diagnostics;
using System.IO;

namespace ME3_CZ_Installer
{
    /// <summary>
    /// Small helpers shared by the installer's forms.
    /// </summary>
    static class Helper
    {
        /// <summary>
        /// Whether the installer runs under a debugger.
        /// </summary>
        public static bool InIDE
        {
            get { return Debugger.IsAttached; }
        }

        /// <summary>
        /// Folder of the installer, where its data files and readme lie.
        /// </summary>
        public static string GetApplicationPath()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }

        /// <summary>
        /// Returns the first command-line argument, or null when there is none.
        /// </summary>
        public static string GetCommandLine()
        {
            var args = Environment.GetCommandLineArgs();
            return args.Length > 1 ? args[1] : null;
        }

        /// <summary>
        /// Whether a process started from the given executable runs.
        /// </summary>
        public static bool CheckGameRunning(string executableName)
        {
            return Process.GetProcessesByName(Path.GetFileNameWithoutExtension(executableName)).Length > 0;
        }

        /// <summary>
        /// Formats a byte count as a readable size, such as "2,1 GB".
        /// </summary>
        public static string FormatSize(long bytes)
        {
            string[] units = { "B", "kB", "MB", "GB", "TB" };
            double size = bytes;
            int unit = 0;
            while (Math.Abs(size) >= 1024 && unit < units.Length - 1)
            {
                size /= 1024;
                unit++;
            }

            return string.Format("{0:0.#} {1}", size, units[unit]);
        }
    }
}
