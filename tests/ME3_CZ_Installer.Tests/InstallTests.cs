/*
 * Checks DLCInfo.CheckIfInstalled, DLCTalkFileReplaceTask and ProgressInfo against fresh copies of
 * a test game from TestGame, where the DLC_CON_MP1 archive exists and DLC_CON_MP2 does not.
 */
using System.IO;
using Xunit;

namespace ME3_CZ_Installer.Tests
{
    public class InstallTests
    {
        [Fact]
        public void CheckIfInstalled_NeedsArchiveAndTranslation()
        {
            var game = TestGame.Copy();

            Assert.True(new DLCInfo("DLC_CON_MP1", "Resurgence Pack").CheckIfInstalled(game));
            // The third argument sets Localized to false, which makes even a present archive count
            // as not installed.
            Assert.False(new DLCInfo("DLC_CON_MP1", "Resurgence Pack", false).CheckIfInstalled(game));
            Assert.False(new DLCInfo("DLC_CON_MP2", "Rebellion Pack").CheckIfInstalled(game));
        }

        [Fact]
        public void DLCTask_ReplacesIntTalkFileOfSingleLanguagePack()
        {
            var game = TestGame.Copy();
            var polish = TestGame.ReadStored(TestGame.Archive(game), TestGame.TalkFile("POL"));

            // talkFilePerLanguage is false, so the "POL" locale is ignored: the INT talk file gets
            // the translation while the POL one must keep its old bytes.
            new DLCTalkFileReplaceTask(game, new DLCInfo("DLC_CON_MP1", "Resurgence Pack", true, false), "DLC").Install("POL");

            Assert.Equal(File.ReadAllBytes("DLC_CON_MP1.bin"), TestGame.ReadStored(TestGame.Archive(game), TestGame.TalkFile("INT")));
            Assert.Equal(polish, TestGame.ReadStored(TestGame.Archive(game), TestGame.TalkFile("POL")));
        }

        [Fact]
        public void DLCTask_FailsWhenArchiveLacksTalkFile()
        {
            var game = TestGame.Copy();
            var archive = File.ReadAllBytes(TestGame.Archive(game));
            var task = new DLCTalkFileReplaceTask(game, new DLCInfo("DLC_CON_MP1", "Resurgence Pack"), "DLC");

            // The archive has no JPN talk file for this pack. The task therefore throws before
            // saving, the archive's bytes stay equal, and Finished stays false because Install
            // sets it only after DoInstall returns.
            Assert.Throws<InstallTaskErrorException>(() => task.Install("JPN"));
            Assert.Equal(archive, File.ReadAllBytes(TestGame.Archive(game)));
            Assert.False(task.Finished);
        }

        [Fact]
        public void CombineProgressPercentage_CountsFinishedTasks()
        {
            // (1 * 100 + 50) / 4 is 150 / 4, which integer division truncates to 37.
            Assert.Equal(37, ProgressInfo.CombineProgressPercentage(1, 4, 50));
        }
    }
}
