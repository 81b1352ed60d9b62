using System;
using System.Collections.Generic;
using System.Linq;

namespace ME3_CZ_Installer
{
    /// <summary>
    /// Tasks installed together, one after another, for one locale.
    /// </summary>
    public class InstallGroup
    {
        public List<InstallTask> Tasks { get; private set; }

        /// <summary>
        /// Three-letter code of the game language to overwrite, such as "POL".
        /// </summary>
        public string Locale { get; set; }

        public bool Finished
        {
            get { return this.Tasks.All(t => t.Finished); }
        }

        /// <summary>
        /// Raised before each task starts.
        /// </summary>
        public event EventHandler<InstallTaskEventArgs> InstallTaskInProgress;

        /// <summary>
        /// Carries the tasks' log lines.
        /// </summary>
        public event EventHandler<InstallTaskLogEventArgs> InstallLog;

        public InstallGroup()
        {
            this.Tasks = new List<InstallTask>();
        }

        public void Install()
        {
            for (int i = 0; i < this.Tasks.Count; i++)
            {
                var task = this.Tasks[i];
                this.InstallTaskInProgress?.Invoke(this, new InstallTaskEventArgs(task, ProgressInfo.CombineProgressPercentage(i, this.Tasks.Count, 0)));
                task.InstallLog += (o, e) => this.InstallLog?.Invoke(this, e);
                task.Install(this.Locale);
            }
        }
    }
}
