using System;
using System.IO;

namespace ME3_CZ_Installer
{
    /// <summary>
    /// Writes error reports for failed installations.
    /// </summary>
    class ErrorHandler
    {
        public static readonly ErrorHandler Instance = new ErrorHandler();

        /// <summary>
        /// Writes the exception and the install log to a new file in the temp folder.
        /// </summary>
        /// <returns>Path of the report.</returns>
        public string CreateReport(Exception e, string log)
        {
            var path = Path.Combine(Path.GetTempPath(), string.Format("ME3_CZ_Installer_{0:yyyyMMdd_HHmmss}.txt", DateTime.Now));
            File.WriteAllText(path, string.Format("{0}\r\n\r\n{1}\r\n\r\n{2}", DateTime.Now, e, log));
            return path;
        }
    }
}
