using System;
using System.ComponentModel;

namespace ME3_CZ_Installer
{
    /// <summary>
    /// One step of the installation.
    /// </summary>
    public abstract class InstallTask
    {
        public string TaskName { get; private set; }

        public bool Finished { get; private set; }

        /// <summary>
        /// Reports the task's own progress, 0 to 100.
        /// </summary>
        public event ProgressChangedEventHandler InstallProgress;

        /// <summary>
        /// Reports a line for the install log.
        /// </summary>
        internal event EventHandler<InstallTaskLogEventArgs> InstallLog;

        protected InstallTask(string taskName)
        {
            this.TaskName = taskName;
        }

        /// <summary>
        /// Does the task's work for the chosen locale, such as "POL".
        /// </summary>
        public void Install(string locale)
        {
            this.DoInstall(locale);
            this.Finished = true;
        }

        protected abstract void DoInstall(string locale);

        protected void OnInstallProgress(int percent)
        {
            this.InstallProgress?.Invoke(this, new ProgressChangedEventArgs(percent, null));
        }

        protected void OnInstallLog(string message)
        {
            this.InstallLog?.Invoke(this, new InstallTaskLogEventArgs(message));
        }
    }
}
