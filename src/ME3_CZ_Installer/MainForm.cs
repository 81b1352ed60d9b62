/*
 * Builds and runs a localization install for the game from one borderless window. The constructor
 * finds the game folder, from the registry or by asking the user, and CreateInstallGroups fills an
 * InstallGroup with one talk-file task for each detected DLC plus a final task for the base game.
 * The Install button picks a language, runs the group through InstallProgressForm, and feeds task
 * log events into the hidden log box. Whatever the outcome, the form then closes, and FormClosed
 * ends the process with exit code 0 only after a successful install, otherwise 1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Diagnostics;
using System.Linq;

namespace ME3_CZ_Installer
{
    public partial class MainForm : Form
    {
        const string surveyArgsBase = "utm_source=DXHR&utm_medium=installed&utm_term={0}&utm_content={1}&utm_campaign=betatest";

        const string productBaseName = "Mass Effect 3";
        /// <summary>
        /// Used as the window title and caption for most dialogs, while productBaseName appears
        /// inside message text.
        /// </summary>
        const string productName = "Mass Effect 3 CZ";

        const string readmeFile = "readme.txt";
        /// <summary>
        /// Used both as the file filter in the browse dialog and as the process name checked before
        /// installing.
        /// </summary>
        const string executableName = "MassEffect3.exe";

        /// <summary>
        /// Collects every replace task, DLC tasks first and the base-game task last, and is handed
        /// whole to the progress form.
        /// </summary>
        InstallGroup installGroup;
        TalkFileReplaceTask replaceTask;
        List<DLCInfo> dlcInfos;

        /// <summary>
        /// Holds the game root until CreateInstallGroups finishes, and from then on the
        /// BioGame\CookedPCConsole folder under it.
        /// </summary>
        string installPath;

        /// <summary>
        /// Stays 0 unless the install completes; MainForm_FormClosed turns it into the process exit
        /// code.
        /// </summary>
        int result = 0;

        public MainForm()
        {
            // Must run before CreateInstallGroups, whose "not found" message shows this value,
            // which may be null.
            installPath = GetInstallPath();
            InitializeComponent();

            Text = productName;

            if (!CreateInstallGroups())
            {
                // A failed setup cannot close the form from inside the constructor, so the close
                // is deferred to Load; it then reaches FormClosed with result 0 and exits with
                // code 1.
                Load += (o, e) => { Close(); };
            }
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // Asks Windows through SetForegroundWindow to bring the borderless form in front of
            // other windows once it loads.
            NativeMethods.SetForegroundWindow(this.Handle);
        }

        private bool AskUserForInstallPath()
        {
            using (var fileDialog = new OpenFileDialog())
            {
                fileDialog.Title = string.Format("Vyberte cestu k souboru {0}", executableName);
                // The filter pattern is the exact executable name, so the dialog lists only files
                // with that name.
                fileDialog.Filter = string.Format("{0}|{0};", executableName);
                fileDialog.CheckFileExists = true;
                fileDialog.CheckPathExists = true;
                fileDialog.RestoreDirectory = true;

                if (fileDialog.ShowDialog() == DialogResult.OK)
                {
                    installPath = Path.GetDirectoryName(fileDialog.FileName);
                    // Climb from the chosen executable's folder until one of its subfolders
                    // contains "BIOGame" (case-insensitive). For example, picking
                    // C:\G\Binaries\Win32\MassEffect3.exe climbs to C:\G if C:\G holds BIOGame. If
                    // the drive root holds none either, the installation is reported as damaged.
                    while (Directory.GetDirectories(installPath).FirstOrDefault(x => x.IndexOf("BIOGame", StringComparison.OrdinalIgnoreCase) != -1) == null)
                    {
                        // Results end in a backslash, for example C:\G\Binaries\; at a drive root
                        // ".." resolves to the root itself, and the equality test below uses that
                        // to stop.
                        var oneDirectoryUp = Path.GetFullPath(Path.Combine(installPath, @"..\"));
                        if (oneDirectoryUp.Equals(installPath, StringComparison.OrdinalIgnoreCase))
                        {
                            MessageBox.Show("Instalace je poškozena. Přeinstalujte hru.", Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            return false;
                        }

                        installPath = oneDirectoryUp;
                    }

                    return true;
                }

                // Cancelling the dialog returns false without changing installPath.
                return false;
            }
        }

        private bool CreateInstallGroups()
        {
            // This checks the registry value itself, not installPath, so in the IDE the fallback
            // path from GetInstallPath still triggers the prompt.
            if(string.IsNullOrEmpty(RegistryInfo.ME3Path) || !Directory.Exists(RegistryInfo.ME3Path))
            {
                MessageBox.Show(string.Format("Nebyla nalezena instalace hry {0}:\n\n{1}\n\nVyberte cestu k souboru {2}", productBaseName, installPath, executableName), Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);

                if(!AskUserForInstallPath())
                    return false;
            }

            installGroup = new InstallGroup();
            try
            {
                // Each DLC is probed against the game root, so this loop must come before
                // installPath is moved to the CookedPCConsole subfolder.
                dlcInfos = new List<DLCInfo>();
                dlcInfos.Add(new DLCInfo("DLC_HEN_PR", "From Ashes", false));
                dlcInfos.Add(new DLCInfo("DLC_CON_MP1", "Resurgence Pack"));
                dlcInfos.Add(new DLCInfo("DLC_CON_MP2", "Rebellion Pack"));
                dlcInfos.Add(new DLCInfo("DLC_CON_END", "Extended Cut"));
                dlcInfos.Add(new DLCInfo("DLC_CON_MP3", "Earth"));

                dlcInfos.Add(new DLCInfo("DLC_CON_GUN01", "Firefight Pack"));
                dlcInfos.Add(new DLCInfo("DLC_EXP_Pack001", "Leviathan"));
                dlcInfos.Add(new DLCInfo("DLC_UPD_Patch01", "Content Patch 01 DLC"));
                dlcInfos.Add(new DLCInfo("DLC_CON_MP4", "Retaliation"));
                dlcInfos.Add(new DLCInfo("DLC_CON_GUN02", "Groundside Resistance Pack DLC"));
                dlcInfos.Add(new DLCInfo("DLC_CON_APP01", "Alternate Appearance Pack 1", false));
                dlcInfos.Add(new DLCInfo("DLC_EXP_Pack002", "Omega"));
                dlcInfos.Add(new DLCInfo("DLC_UPD_Patch02", "Content Patch 02 DLC", true, false));
                dlcInfos.Add(new DLCInfo("DLC_CON_MP5", "Reckoning"));
                dlcInfos.Add(new DLCInfo("DLC_EXP_Pack003_Base", "Citadel Base", false));
                dlcInfos.Add(new DLCInfo("DLC_EXP_Pack003", "Citadel"));
                dlcInfos.Add(new DLCInfo("DLC_CON_DH1", "Genesis 2"));

                foreach (var dlcInfo in dlcInfos)
                {
                    if (dlcInfo.CheckIfInstalled(installPath))
                    {
                        var dlcFileReplaceTask = new DLCTalkFileReplaceTask(installPath, dlcInfo, string.Format("Instalace lokalizace pro DLC {0}", dlcInfo.DisplayName));
                        installGroup.Tasks.Add(dlcFileReplaceTask);
                    }
                }

                // Overwrites the field, so the path logged and used later is this subfolder, not
                // the game root.
                installPath = Path.Combine(installPath, @"BioGame\CookedPCConsole");
                // Reads texts.bin from the application folder; a missing file throws
                // FileNotFoundException, handled below.
                var fileData = GetFileData("texts.bin");
                replaceTask = new TalkFileReplaceTask(installPath, string.Format("Instalace lokalizace {0}", productBaseName), fileData);


                installGroup.Tasks.Add(replaceTask);
            }
            catch (FileNotFoundException)
            {
                MessageBox.Show("Nebyly nalezeny potřebné instalační soubory. Instalace nemůže pokračovat.", Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }
         
            return true;
        }

        private bool TrySetupPath()
        {
            // Takes a path from the command line and accepts its folder only when bigfile.000 sits
            // there; on success it overwrites the installPath field.
            var installPath = Helper.GetCommandLine();
            if (string.IsNullOrEmpty(installPath))
                return false;

            installPath = Path.GetDirectoryName(installPath);
            if (File.Exists(Path.Combine(installPath, "bigfile.000")))
            {
                this.installPath = installPath;
                return true;
            }

            return false;
        }

        private void LogInstallMessage(object sender, InstallTaskLogEventArgs e)
        {
            // Passes the append to the form's InvokeExAsync helper instead of writing to the box
            // directly from the event.
            this.InvokeExAsync(() => { AppendLog(e.Message); });
        }

        private void AppendLog(string message)
        {
            rtfInstallLog.AppendText(string.Format("{0}\r\n", message));
            // Moving the caret to the end before ScrollToCaret keeps the newest line in view.
            rtfInstallLog.SelectionStart = rtfInstallLog.TextLength;
            rtfInstallLog.ScrollToCaret();
        }

        private byte[] GetFileData(string filename)
        {
            var path = Path.Combine(Helper.GetApplicationPath(), filename);
            return File.ReadAllBytes(path);
        }

        /// <summary>
        /// Returns the registry path; when that is empty it gives a fixed folder under the IDE and
        /// null otherwise.
        /// </summary>
        private string GetInstallPath()
        {
            string me3Path = RegistryInfo.ME3Path;
            if (string.IsNullOrEmpty(me3Path))
                return Helper.InIDE ? @"E:\Games\Origin Games\Mass Effect 3 Demo" : null;

            return me3Path;
        }

        private void btnInstall_Click(object sender, EventArgs e)
        {
            // Refuses to install while a process with the game's executable name is running, and
            // leaves the form open.
            if (Helper.CheckGameRunning(executableName))
            {
                MessageBox.Show("Není možné spustit instalaci, protože hra právě běží.\n\nUkončete hru a zkuste to znova.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            AppendLog(string.Format("Install path: {0}", installPath));

            // Language
            string language;
            // Cancelling the language choice closes the whole installer, which exits with code 1.
            if(!SelectLanguageForm.SelectLanguage(out language))
            {
                MessageBox.Show("Instalace byla zrušena!", productName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.Close();
                return;
            }
            installGroup.Locale = language;

            // Hooks the group's log events into the hidden log box, whose text later goes into any
            // error report.
            installGroup.InstallLog += LogInstallMessage;
            try
            {
                // result becomes 1 only when the progress form reports success; a false return
                // falls through with no message.
                if (InstallProgressForm.ShowInstallProgress(productName, installGroup))
                {
                    result = 1;
                    MessageBox.Show(string.Format("Instalace lokalizace {0} byla dokončena!", productBaseName), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (InstallTaskErrorException ex)
            {
                ReportException(ex, "Vyskytla se chyba během instalace!");
            }
            catch (Exception ex)
            {
                ReportException(ex, "Nastala kritická chyba!");
            }

            // Every path past the language step ends here, so the installer runs at most one
            // install per launch.
            this.Close();
            btnInstall.Enabled = false;
        }

        private void ShowReadme()
        {
            // The readme is looked up next to the installer; if it is absent, clicking info does
            // nothing.
            var readmePath = Path.Combine(Helper.GetApplicationPath(), readmeFile);

            if (File.Exists(readmePath))
                Process.Start("notepad.exe", readmePath);
        }

        private void ReportResult(string data)
        {
        }

        private void ReportException(Exception e, string message)
        {
            // Builds the report from the exception and the full install log so far, then shows its
            // path and opens it in Notepad.
            var logFile = ErrorHandler.Instance.CreateReport(e, rtfInstallLog.Text);
            MessageBox.Show(string.Format("{0}\n\nBylo vytvořeno chybové hlášení:\n\n{1}", message, logFile), Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            
            Process.Start("notepad.exe", logFile);
        }

        private void btnJalbeRio_MouseClick(object sender, MouseEventArgs e)
        {
            Process.Start("http://translators.example/");
        }

        private void btnZalnovia_MouseClick(object sender, MouseEventArgs e)
        {
            Process.Start("http://www.gameshop.example");
        }

        private void btnBuyGame_MouseClick(object sender, MouseEventArgs e)
        {
            
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnClose_MouseDown(object sender, MouseEventArgs e)
        {
            // MouseDown shows the pressed image; MouseUp and MouseLeave both restore the normal
            // one, while MouseEnter shows the hover image.
            btnClose.Image = ME3_CZ_Installer.Properties.Resources.close_button_down;
        }

        private void btnClose_MouseUp(object sender, MouseEventArgs e)
        {
            btnClose.Image = ME3_CZ_Installer.Properties.Resources.close_button;
        }

        private void btnClose_MouseEnter(object sender, EventArgs e)
        {
            btnClose.Image = ME3_CZ_Installer.Properties.Resources.close_button_hover;
        }

        private void btnClose_MouseLeave(object sender, EventArgs e)
        {
            btnClose.Image = ME3_CZ_Installer.Properties.Resources.close_button;
        }

        private void btnZalnovia_MouseEnter(object sender, EventArgs e)
        {
            // Each hover pair swaps the button image on enter and restores the resource set in
            // InitializeComponent on leave.
            btnZalnovia.Image = ME3_CZ_Installer.Properties.Resources.btn_zalnovia_hover;
        }

        private void btnZalnovia_MouseLeave(object sender, EventArgs e)
        {
            btnZalnovia.Image = ME3_CZ_Installer.Properties.Resources.btn_zalnovia;
        }

        private void btnJalbeRio_MouseEnter(object sender, EventArgs e)
        {
            btnJalbeRio.Image = ME3_CZ_Installer.Properties.Resources.jalberio_masseffect_hover;
        }

        private void btnJalbeRio_MouseLeave(object sender, EventArgs e)
        {
            btnJalbeRio.Image = ME3_CZ_Installer.Properties.Resources.jalberio_masseffect;
        }

        private void btnInstall_MouseEnter(object sender, EventArgs e)
        {
            btnInstall.Image = global::ME3_CZ_Installer.Properties.Resources.btn_instalovat_hover;
        }

        private void btnInstall_MouseLeave(object sender, EventArgs e)
        {
            btnInstall.Image = global::ME3_CZ_Installer.Properties.Resources.btn_instalovat;
        }

        private void btnInfo_MouseClick(object sender, MouseEventArgs e)
        {
            ShowReadme();  
        }

        private void btnBuyGame_MouseEnter(object sender, EventArgs e)
        {

        }

        private void btnBuyGame_MouseLeave(object sender, EventArgs e)
        {

        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Environment.Exit ends the process at once with 0 after a successful install and 1
            // after a cancel, an error or a plain close.
            if (result == 1)
                System.Environment.Exit(0);
            else
                System.Environment.Exit(1);
        }
    }
}
