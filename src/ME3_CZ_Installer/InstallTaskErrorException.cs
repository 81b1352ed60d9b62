using System;

namespace ME3_CZ_Installer
{
    /// <summary>
    /// Thrown by a task that cannot do its work.
    /// </summary>
    public class InstallTaskErrorException : Exception
    {
        public InstallTaskErrorException(string message)
            : base(message)
        {
        }
    }
}
