/*
 * Event data that carries one log message, set once when it is built.
 */
using System;

namespace ME3_CZ_Installer
{
    public class InstallTaskLogEventArgs : EventArgs
    {
        public string Message { get; private set; }

        public InstallTaskLogEventArgs(string message)
        {
            this.Message = message;
        }
    }
}
