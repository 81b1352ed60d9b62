/*
 * Shows a modal progress dialog that runs an InstallGroup's Install on a BackgroundWorker and
 * reports its progress in two bars, one for the current task and one overall. Before starting, the
 * Load handler checks free space on the temp-path drive against the largest DLC archive. Progress
 * events from the group and from each task are sent through the worker's ReportProgress, so every
 * UI update happens in ProgressChanged. There, the type of UserState decides whether a task
 * started, a task advanced or an exception occurred. A captured exception is stored and rethrown
 * by ShowInstallProgress once the dialog has closed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Sfar;
using System.IO;

namespace ME3_CZ_Installer
{
    public class InstallProgressForm : Form
    {
        private IContainer components;
        private BackgroundWorker bwInstallLocalization;
        private ProgressBar prgOverallInstallProgress;
        private Label lblTaskName;
        private ProgressBar prgTaskInstallProgress;
        private InstallGroup group;
        /// <summary>
        /// Set from the worker's error report and rethrown by ShowInstallProgress on the caller's
        /// thread.
        /// </summary>
        private Exception exception;
        /// <summary>
        /// Count of finished tasks, refreshed when a task starts and combined with that task's
        /// percentage for the overall bar.
        /// </summary>
        private int totalTasksFinished;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InstallProgressForm));
            this.bwInstallLocalization = new System.ComponentModel.BackgroundWorker();
            this.prgOverallInstallProgress = new System.Windows.Forms.ProgressBar();
            this.lblTaskName = new System.Windows.Forms.Label();
            this.prgTaskInstallProgress = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // bwInstallLocalization
            // 
            this.bwInstallLocalization.WorkerReportsProgress = true;
            this.bwInstallLocalization.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwInstallLocalization_DoWork);
            this.bwInstallLocalization.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwInstallLocalization_RunWorkerCompleted);
            this.bwInstallLocalization.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bwInstallLocalization_ProgressChanged);
            // 
            // prgOverallInstallProgress
            // 
            this.prgOverallInstallProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.prgOverallInstallProgress.Location = new System.Drawing.Point(15, 70);
            this.prgOverallInstallProgress.Name = "prgOverallInstallProgress";
            this.prgOverallInstallProgress.Size = new System.Drawing.Size(434, 23);
            this.prgOverallInstallProgress.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.prgOverallInstallProgress.TabIndex = 0;
            // 
            // lblTaskName
            // 
            this.lblTaskName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTaskName.AutoEllipsis = true;
            this.lblTaskName.Location = new System.Drawing.Point(12, 9);
            this.lblTaskName.Name = "lblTaskName";
            this.lblTaskName.Size = new System.Drawing.Size(437, 24);
            this.lblTaskName.TabIndex = 1;
            this.lblTaskName.Text = "Task name";
            this.lblTaskName.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // prgTaskInstallProgress
            // 
            this.prgTaskInstallProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.prgTaskInstallProgress.Location = new System.Drawing.Point(15, 41);
            this.prgTaskInstallProgress.Name = "prgTaskInstallProgress";
            this.prgTaskInstallProgress.Size = new System.Drawing.Size(434, 23);
            this.prgTaskInstallProgress.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.prgTaskInstallProgress.TabIndex = 3;
            // 
            // InstallProgressForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(461, 105);
            this.ControlBox = false;
            this.Controls.Add(this.prgTaskInstallProgress);
            this.Controls.Add(this.lblTaskName);
            this.Controls.Add(this.prgOverallInstallProgress);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InstallProgressForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.InstallProgressForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.InstallProgressForm_FormClosing);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Starts an installation operation for a group.
        /// </summary>
        /// <param name="productName">Name of the product, provided as the title.</param>
        /// <param name="group">Group of tasks that are going to be installed.</param>
        /// <returns>Whether the installation should be considered successful (all tasks are finished).</returns>
        internal static bool ShowInstallProgress(string productName, InstallGroup group)
        {
            using (var form = new InstallProgressForm(group))
            {
                form.Text = string.Format("Probíhá instalace {0}", productName);
                form.ShowDialog();

                // Install failures are caught on the worker and carried here, so the caller sees
                // them as an ordinary exception after the dialog is gone.
                if (form.exception != null)
                    throw form.exception;

                // False when the dialog was aborted early, such as for too little disk space.
                return form.group.Finished;
            }
        }

        private InstallProgressForm(InstallGroup group)
        {
            this.InitializeComponent();

            this.group = group;
            // Subscribed before Load starts the worker, so the first task-start notice is not
            // missed.
            this.group.InstallTaskInProgress += this.group_InstallTaskInProgress;
        }

        private void InstallProgressForm_Load(object sender, EventArgs e)
        {
            long maximumArchiveSize = 0;

            foreach (var task in this.group.Tasks)
            {
                var dlcTask = task as DLCTalkFileReplaceTask;
                if (dlcTask != null)
                {
                    var filename = dlcTask.SFXArchiveFilename;
                    if (File.Exists(filename))
                    {
                        var fileLength = new FileInfo(filename).Length;
                        maximumArchiveSize = Math.Max(maximumArchiveSize, fileLength);
                    }
                }
            }

            // The need is 2.1 times the largest existing DLC archive: a 100 MB archive needs 210
            // MB free. If no archive exists, the need is 0.
            var neededFreeSpace = Convert.ToInt64(maximumArchiveSize * 2.1f);
            var neededFreeSpaceString = Helper.FormatSize(neededFreeSpace);

            var drive = DriveInfo.GetDrives().FirstOrDefault(x => Path.GetPathRoot(x.RootDirectory.FullName).Equals(Path.GetPathRoot(Path.GetTempPath()), StringComparison.OrdinalIgnoreCase));
            var freeSpace = drive.TotalFreeSpace;

            if (freeSpace < neededFreeSpace)
            {
                MessageBox.Show($"Není možné nainstalovat lokalizaci pro DLC.\n\nNa disku {drive.RootDirectory.FullName} je nutno mít nejméně {neededFreeSpaceString} volného místa, musíte uvolnit ještě {Helper.FormatSize(neededFreeSpace - freeSpace)}.\n\nInstalace bude ukončena.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Abort is set before Close because FormClosing cancels any close while the group
                // is unfinished.
                DialogResult = DialogResult.Abort;
                Close();
                return;
            }

            this.bwInstallLocalization.RunWorkerAsync();
        }

        /// <summary>
        /// Reports a progress change of each task being installed.
        /// Will be rebroadcast to the actual handler in the form so we
        /// can avoid calling invoke whenever we're done installing
        /// the mod.
        /// </summary>
        private void group_InstallTaskInProgress(object sender, InstallTaskEventArgs e)
        {
            // Install raises this on the worker thread, and ReportProgress hands it to
            // ProgressChanged on the UI thread.
            this.bwInstallLocalization.ReportProgress(e.ProgressPercentage, e);
        }

        private void InstallProgressForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The dialog has no control box, and closing is refused until the group finishes
            // unless Abort was set.
            e.Cancel = this.group.Finished == false && this.DialogResult != DialogResult.Abort;
        }

        private void bwInstallLocalization_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                this.group.Install();
            }
            catch (Exception ex)
            {
                // The exception travels as UserState, and ProgressChanged tells it apart from
                // progress notices by its type.
                this.bwInstallLocalization.ReportProgress(0, ex);
            }
        }

        private void bwInstallLocalization_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            var eventArgs = e.UserState as InstallTaskEventArgs;
            if (eventArgs != null)
            {
                this.totalTasksFinished = this.group.Tasks.Count(t => t.Finished);
                this.prgOverallInstallProgress.Value = e.ProgressPercentage;

                var task = eventArgs.Task;
                this.lblTaskName.Text = task.TaskName;
                // Each task is hooked only when it starts, so its progress is reported through
                // task_InstallProgress.
                task.InstallProgress += this.task_InstallProgress;
            }
            else
            {
                if (e.UserState is ProgressChangedEventArgs)
                {
                    this.prgTaskInstallProgress.Value = e.ProgressPercentage;
                    // Clamped because the combined percentage may exceed the bar's Maximum.
                    this.prgOverallInstallProgress.Value = Math.Min(this.prgOverallInstallProgress.Maximum, ProgressInfo.CombineProgressPercentage(this.totalTasksFinished, this.group.Tasks.Count, e.ProgressPercentage));
                }
                else
                {
                    // Any other UserState is the exception reported by DoWork.
                    this.DialogResult = DialogResult.Abort;
                    this.exception = e.UserState as Exception;
                    this.Close();
                }
            }
        }

        private void task_InstallProgress(object sender, ProgressChangedEventArgs e)
        {
            // Passing the original event args as UserState marks this as per-task progress rather
            // than a task-start notice.
            bwInstallLocalization.ReportProgress(e.ProgressPercentage, e);
        }

        private void bwInstallLocalization_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // This close goes through FormClosing, so it takes effect only if the group reports
            // Finished or the dialog was aborted.
            this.Close();
        }
    }
}
