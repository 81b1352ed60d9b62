/*
 * RegisterGame copies the test game and writes its folder as Install Dir under the HKLM key
 * RegistryInfo.ME3Path falls back to. MainForm then builds its install group from that folder.
 * Reflection reaches the form's private installGroup field and its info button handler. Two tests
 * instead run the installer exe under mono as a separate process, answer its windows through
 * xdotool scripts in sh, and check its exit code.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Win32;
using Xunit;

namespace ME3_CZ_Installer.Tests
{
    /// <summary>
    /// The installer's jobs, as MainForm joins them, with the game found through Mono's registry,
    /// which is kept in a temp folder of these tests.
    /// </summary>
    public class MainFormTests
    {
        static MainFormTests()
        {
            // The static constructor runs before any test in the class touches Registry, so every
            // RegisterGame call writes into a fresh random folder.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
        }

        private static string RegisterGame()
        {
            var game = TestGame.Copy();
            // This is the key without Wow6432Node, which RegistryInfo.ME3Path reads when the other
            // key holds no value.
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\BioWare\Mass Effect 3"))
                key.SetValue("Install Dir", game);
            return game;
        }

        private static InstallGroup CreateInstallGroup(MainForm form)
        {
            // Reads the form's private installGroup field; it creates nothing.
            return (InstallGroup)typeof(MainForm).GetField("installGroup", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        [Fact]
        public void Start_ListsInstalledPackAndBaseGame()
        {
            var game = RegisterGame();
            using (var form = new MainForm())
            {
                var tasks = CreateInstallGroup(form).Tasks;

                // The pack task comes first and the base game task second, an order
                // FailedTask_IsReportedWithInstallLog depends on.
                Assert.Equal(2, tasks.Count);
                // GetArchiveFilename joins with backslashes, so they are turned into slashes and
                // both sides normalized before comparing on a Unix file system.
                Assert.Equal(Path.GetFullPath(TestGame.Archive(game)), Path.GetFullPath(((DLCTalkFileReplaceTask)tasks[0]).SFXArchiveFilename.Replace('\\', '/')));
                Assert.IsType<TalkFileReplaceTask>(tasks[1]);
            }
        }

        [Fact]
        public void Start_ChosenExeWithNoGameFolderAbove_ReportsDamagedInstallWithExitCode1()
        {
            // The folder holds only an empty MassEffect3.exe with no game folders above it. The
            // chosen executable therefore cannot lead to a game install.
            var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            File.WriteAllBytes(Path.Combine(folder, "MassEffect3.exe"), new byte[0]);
            var installer = new ProcessStartInfo("mono", Path.Combine(Helper.GetApplicationPath(), "ME3_CZ_Installer.exe")) { UseShellExecute = false };
            installer.EnvironmentVariables["MONO_IOMAP"] = "all";
            // The child gets this empty folder as its registry, so it finds no Install Dir and
            // shows its not-found message. MONO_IOMAP=all lets mono resolve backslash and
            // wrong-case paths.
            installer.EnvironmentVariables["MONO_REGISTRY_PATH"] = folder;
            using (var process = Process.Start(installer))
            {
                // Not found message, file dialog, then the damaged install message.
                var answer = Process.Start("sh", string.Format("-c \"id=$(xdotool search --sync --name '^Mass Effect 3 CZ$' | head -1); sleep 1; xdotool key --window $id Return; " +
                    "id=$(xdotool search --sync --name '^Vyberte cestu' | head -1); sleep 1; eval $(xdotool getwindowgeometry --shell $id); xdotool mousemove --window $id $((WIDTH / 2)) $((HEIGHT - 49)) click 1 type {0}/MassEffect3.exe; xdotool key Return; " +
                    "sleep 2; id=$(xdotool search --sync --name '^Mass Effect 3 CZ$' | head -1); xdotool key --window $id Return\"", folder));
                // Each xdotool search waits with --sync until its window appears. The 60 second
                // limit keeps the test from hanging if one never shows.
                answer.WaitForExit(60000);

                // After the damaged install message is answered, the installer must end by itself
                // within 10 seconds and with code 1.
                Assert.True(process.WaitForExit(10000));
                Assert.Equal(1, process.ExitCode);
            }
        }

        [Fact]
        public void Install_WritesBaseGameAndPackTalkFiles()
        {
            var game = RegisterGame();
            // The INT talk file is read before installing so the test can show that the
            // per-language pack only had its POL file replaced.
            var otherTalkFile = TestGame.ReadStored(TestGame.Archive(game), TestGame.TalkFile("INT"));
            using (var form = new MainForm())
            {
                var group = CreateInstallGroup(form);
                // Locale must be set before installing, since both tasks build their file names
                // from it.
                group.Locale = "POL";

                Assert.True(InstallProgressForm.ShowInstallProgress("Test", group));
            }

            // texts.bin in the test's working folder is expected byte for byte in the base game's
            // POL talk file.
            Assert.Equal(File.ReadAllBytes("texts.bin"), File.ReadAllBytes(Path.Combine(game, "BioGame/CookedPCConsole/BIOGame_POL.tlk")));
            Assert.Equal(File.ReadAllBytes("DLC_CON_MP1.bin"), TestGame.ReadStored(TestGame.Archive(game), TestGame.TalkFile("POL")));
            Assert.Equal(otherTalkFile, TestGame.ReadStored(TestGame.Archive(game), TestGame.TalkFile("INT")));
        }

        [Fact]
        public void FailedTask_IsReportedWithInstallLog()
        {
            var game = RegisterGame();
            // Without the base game's POL talk file, TalkFileReplaceTask throws. The pack task
            // runs first, so its log line is already collected when the exception arrives.
            File.Delete(Path.Combine(game, "BioGame/CookedPCConsole/BIOGame_POL.tlk"));
            using (var form = new MainForm())
            {
                var group = CreateInstallGroup(form);
                group.Locale = "POL";
                var log = "";
                group.InstallLog += (o, e) => log += e.Message;

                // The task's exception is expected to come out of ShowInstallProgress unchanged,
                // so its message can go into the report.
                var ex = Assert.Throws<InstallTaskErrorException>(() => InstallProgressForm.ShowInstallProgress("Test", group));
                var report = File.ReadAllText(ErrorHandler.Instance.CreateReport(ex, log));

                Assert.Contains("DLC_CON_MP1_POL.tlk", log);
                Assert.Contains(ex.Message, report);
                Assert.Contains(log, report);
            }
        }

        [Fact]
        public void InfoButton_OpensReadmeInNotepad()
        {
            RegisterGame();
            var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "notepad.exe"), string.Format("#!/bin/sh\necho \"$1\" > {0}/opened\n", folder));
            Process.Start("chmod", "+x " + Path.Combine(folder, "notepad.exe")).WaitForExit();
            Environment.SetEnvironmentVariable("PATH", folder + ":" + Environment.GetEnvironmentVariable("PATH"));

            using (var form = new MainForm())
                typeof(MainForm).GetMethod("btnInfo_MouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, null });

            var opened = Path.Combine(folder, "opened");
            // The process starts asynchronously, so the test polls up to 100 times at 100 ms,
            // about 10 seconds.
            for (int i = 0; i < 100 && !File.Exists(opened); i++)
                System.Threading.Thread.Sleep(100);
            // Trim drops the newline that echo adds.
            Assert.Equal(Path.Combine(Helper.GetApplicationPath(), "readme.txt"), File.ReadAllText(opened).Trim());
        }

        [Fact]
        public void ClosePicture_EndsWithExitCode1()
        {
            RegisterGame();
            var installer = new ProcessStartInfo("mono", Path.Combine(Helper.GetApplicationPath(), "ME3_CZ_Installer.exe")) { UseShellExecute = false };
            installer.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (var process = Process.Start(installer))
            {
                // Clicks a point 20 px left of the main window's right edge and 10 px below its
                // top, then expects the installer to end with code 1.
                var click = Process.Start("sh", "-c \"id=$(xdotool search --sync --name '^Mass Effect 3 CZ$' | head -1); eval $(xdotool getwindowgeometry --shell $id); xdotool mousemove --window $id $((WIDTH - 20)) 10 click 1\"");
                click.WaitForExit(60000);

                Assert.True(process.WaitForExit(60000));
                Assert.Equal(1, process.ExitCode);
            }
        }
    }
}
