using System.ComponentModel;

namespace ME3_CZ_Installer
{
    /// <summary>
    /// Tells which task starts and the overall percent at its start.
    /// </summary>
    public class InstallTaskEventArgs : ProgressChangedEventArgs
    {
        public InstallTask Task { get; private set; }

        public InstallTaskEventArgs(InstallTask task, int progressPercentage)
            : base(progressPercentage, null)
        {
            this.Task = task;
        }
    }
}
