using System;
using System.IO;
using CsMod;
using Xunit;
using static VPTool.EN;
using static VPTool.Tests.TestUi;

namespace VPTool.Tests
{
    /// <summary>
    /// The online update through Control and OnlineUpdateThread, against
    /// stubs/update-server started on a free port of 127.0.0.1. Not in the collection
    /// "Program.m_ctrl": no two collections run at once (xunit.runner.json), and in it the class
    /// would run after the page tests, whose pages leave tasks that never end on the thread pool;
    /// Mono's pool then starts another thread only after the 3 s the update check waits to connect.
    /// </summary>
    public class OnlineUpdateTests : ProgramCtrlTest
    {
        public OnlineUpdateTests()
        {
            m_ctrl.m_sDownloadVersionJsonPath = Path.Combine(m_sDir, "version.json");
            m_ctrl.m_sDownloadMSIPath = Path.Combine(m_sDir, "Calibration Tool Installer");
        }

        public override void Dispose()
        {
            m_ctrl.abortThreadOnlineUpdate();
            base.Dispose();
        }

        // the update addresses point at the server, as the sys.ini keys do in a run
        private void startServer(string sVersion)
        {
            m_procStandIn = startStandIn("update-server/update_server.py", "--port 0 --version " + sVersion, out string sListening);
            string sUrl = sListening.Split(' ')[2];
            Program.m_ctrl.m_sDownloadVersionJsonUrl = sUrl + "version.json";
            Program.m_ctrl.m_sDownloadMSIUrl = sUrl + "CalibrationToolInstaller.msi";
        }

        [Fact]
        public void StartupUpdateOffersTheNewVersionThenDownloadsAndStartsTheInstaller()
        {
            Control ctrl = Program.m_ctrl;
            startServer("99.0.0.0");
            string sPath = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", stubs("bin") + Path.PathSeparator + sPath);
            string sLog = Path.Combine(Directory.GetCurrentDirectory(), "msiexec.log");
            File.Delete(sLog);
            try
            {
                // as DlgOnlineUpdate.init(true, true) from pnlEnterIP.showUpdater
                CsThread thread = ctrl.startThreadOnlineUpdate(IntPtr.Zero, true, true);

                // "Update available": the thread waits for "Update now"
                Assert.True(waitFor(() => thread.readDta((int)TC.DS) == (int)DS.STPPD, 15000));
                Assert.Equal("99.0.0.0", ctrl.m_sCloudVersion);
                Assert.Equal((int)ST.DWD_MSI, thread.readDta((int)TC.STT));
                Assert.Equal(1, ctrl.m_nDownloadFileSize);

                thread.resume();
                string sInstalled = "install \"" + ctrl.m_sDownloadMSIPath + "\": " + new FileInfo(stubs("update-server", "www", "CalibrationToolInstaller.msi")).Length + " bytes";
                Assert.True(waitFor(() => File.Exists(sLog) && File.ReadAllText(sLog).Contains(sInstalled), 15000));
                // the next start shows the update's result
                Assert.True(ctrl.m_bHasUpdated);
                Assert.Equal(ctrl.m_sVersion, ctrl.m_sPriVersion);
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", sPath);
                File.Delete(sLog);
            }
        }

        [Fact]
        public void CompareVersionTellsNewerEqualAndOlderApart()
        {
            Control ctrl = Program.m_ctrl;
            ctrl.m_sVersion = "1.2.3.4";
            // bCloud true: an update is there; parts compare as numbers
            Assert.True(ctrl.CompareVersion("1.2.10.0", true));
            Assert.False(ctrl.CompareVersion("1.2.3.4", true));
            Assert.False(ctrl.CompareVersion("1.2.3.3", true));
            // bCloud false: the update from that version took
            Assert.True(ctrl.CompareVersion("1.2.3.3", false));
            Assert.False(ctrl.CompareVersion("1.2.3.4", false));
        }

        [Fact]
        public void WithAnUpToDateServerTheButtonsCheckWaitsForThePromptBeforeItEnds()
        {
            Control ctrl = Program.m_ctrl;
            startServer(ctrl.m_sVersion);

            // "Your software is up to date": the thread ends only after the prompt resumes it
            CsThread thread = ctrl.startThreadOnlineUpdate(IntPtr.Zero, false, false);
            Assert.True(waitFor(() => thread.readDta((int)TC.DS) == (int)DS.STPPD, 15000));
            Assert.Equal((int)ST.ENDPROC, thread.readDta((int)TC.STT));
        }

        [Fact]
        public void WithTheServerStoppedTheCheckStopsAtNoInternetAndDownloadsFail()
        {
            Control ctrl = Program.m_ctrl;
            startServer("99.0.0.0");
            m_procStandIn.Kill();
            m_procStandIn.WaitForExit();

            ctrl.m_sCloudVersion = "";
            Assert.False(ctrl.DownloadJsonFromUrl());
            Assert.Equal("", ctrl.m_sCloudVersion);
            Assert.False(ctrl.DownloadMsiFromUrl());
            Assert.NotEqual(100, ctrl.m_nDownloadProgress);

            // the button's check stops at "No internet" and waits for "Retry"
            CsThread thread = ctrl.startThreadOnlineUpdate(IntPtr.Zero, false, false);
            Assert.True(waitFor(() => thread.readDta((int)TC.DS) == (int)DS.STPPD, 15000));
            Assert.Equal((int)ST.CHK_NTNT, thread.readDta((int)TC.STT));
        }
    }
}
