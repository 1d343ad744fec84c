using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using WinControl = System.Windows.Forms.Control;
using static VPTool.Tests.TestUi;

namespace VPTool.Tests
{
    /// <summary>
    /// The start pages' jobs: pgCCTMain and its pages as Program.Main opens
    /// them, with settings and result folders of the test's own.
    /// </summary>
    [Collection("Program.m_ctrl")]
    public class StartPagesTests : ProgramCtrlTest
    {
        private readonly List<pgCCTMain> m_lsForms = new List<pgCCTMain>();

        public StartPagesTests()
        {
            // the update check after the reminder finds no server here (nothing listens on port 1)
            m_ctrl.m_sDownloadVersionJsonUrl = "http://127.0.0.1:1/version.json";
        }

        public override void Dispose()
        {
            foreach (pgCCTMain form in m_lsForms)
            {
                field<System.Windows.Forms.Timer>(field<pnlEnterIP>(form, "m_pgEnterIP"), "m_tmr").Stop();
                form.Dispose();
            }
            base.Dispose();
        }

        private static void raise(WinControl ctl, string sEvent, EventArgs e) =>
            typeof(WinControl).GetMethod(sEvent, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(ctl, new object[] { e });

        // as a mouse click does: Click (a button's DialogResult), then MouseClick
        private static void click(WinControl ctl)
        {
            raise(ctl, "OnClick", EventArgs.Empty);
            raise(ctl, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
        }

        // as a mouse click on a button does: down, up, then the click
        private static void press(WinControl ctl)
        {
            raise(ctl, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            raise(ctl, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            click(ctl);
        }

        // Runs fnAct while the button sButton of each dialog T that opens is clicked; gives back
        // the dialogs it answered.
        private static List<T> answering<T>(string sButton, Action fnAct) where T : Form =>
            TestUi.answering<T>(dlg => click(field<WinControl>(dlg, sButton)), fnAct);

        // The window as Program.Main opens it; the connect page's reminder timer runs only for
        // the test that answers the reminder.
        private pgCCTMain open(bool bReminder = false)
        {
            var form = new pgCCTMain();
            m_lsForms.Add(form);
            if (!bReminder)
                field<System.Windows.Forms.Timer>(field<pnlEnterIP>(form, "m_pgEnterIP"), "m_tmr").Stop();
            form.Show();
            return form;
        }

        [Fact]
        public void QuitFromTheMainPageAsksFirstThenSavesTheSettingsAndCloses()
        {
            pgCCTMain form = open();
            form.selectPg(21);
            m_ctrl.m_nPort = 45678;
            var pbClose = field<PictureBox>(form, "m_pbClose");

            var lsAsked = answering<CustomMessageBoxTitleYesNo>("m_btnCancel", () => click(pbClose));
            Assert.Equal("Quit calibration?", field<Label>(lsAsked.Single(), "m_lblTitle").Text);
            Assert.False(form.IsDisposed);
            Assert.False(File.Exists(m_ctrl.m_sIniPath));

            Assert.Single(answering<CustomMessageBoxTitleYesNo>("m_btnOk", () => click(pbClose)));
            Assert.True(form.IsDisposed);
            Assert.Contains("PortNum=45678", File.ReadAllLines(m_ctrl.m_sIniPath));
        }

        [Fact]
        public void DraggingTheTitleBarMovesTheWindowUntilTheButtonIsReleased()
        {
            pgCCTMain form = open();
            var pnlTitle = field<Panel>(form, "m_pnlTitle");
            Point ptStart = form.Location;
            // grabbed at (100, 10) of the bar, the grabbed point follows the cursor to (150, 30)
            Point ptCursor = form.PointToScreen(new Point(150, 30));
            raise(pnlTitle, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 100, 10, 0));
            raise(pnlTitle, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 150, 30, 0));
            Point ptMoved = new Point(ptCursor.X - 100, ptCursor.Y - 10);
            Assert.NotEqual(ptStart, ptMoved);
            Assert.Equal(ptMoved, form.Location);
            Assert.Equal(ptMoved, field<pnlEnterIP>(form, "m_pgEnterIP").m_ptParentLocation);

            raise(pnlTitle, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 150, 30, 0));
            raise(pnlTitle, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 400, 300, 0));
            Assert.Equal(ptMoved, form.Location);
        }

        [Fact]
        public void TheConnectPageShowsTheReminderOnceThenTurnsOnConnect()
        {
            var lsShown = answering<pgReminderRover>("m_btnOk", () =>
            {
                pgCCTMain form = open(true);
                var btnConnect = field<CsView.VPPrimaryBtn>(field<pnlEnterIP>(form, "m_pgEnterIP"), "m_btnGetStart");
                Assert.False(btnConnect.Enabled);
                Assert.True(waitFor(() => btnConnect.Enabled));
                // the timer ticks on, and shows the reminder no more
                waitFor(() => false, 2000);
            });
            Assert.Single(lsShown);
        }

        [Fact]
        public void AfterAnUpdateTheNextStartShowsItsResultOnceAndNoReminder()
        {
            // as the update thread leaves the settings before the installer runs
            m_ctrl.m_sPriVersion = "0.0.0.1";
            m_ctrl.m_bHasUpdated = true;
            m_ctrl.saveIni();
            m_ctrl.m_bHasUpdated = false;

            var lsShown = answering<pgUpdateResult>("m_btnOk", () => open(true));
            Assert.True(field<bool>(lsShown.Single(), "m_bSucc"));
            Assert.Empty(answering<pgReminderRover>("m_btnOk", () => waitFor(() => false, 1500)));

            // the start after that reads the settings again
            Assert.Empty(answering<pgUpdateResult>("m_btnOk", () => open()));
        }

        [Fact]
        public void TheFirstStartMovesTheResultsOfTheOldInstallFolder()
        {
            string sCwd = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(m_sDir);
            try
            {
                // "C:/Program Files/..." is a folder of the working folder where there is no drive C:
                string sOld = "C:/Program Files/BRARIBEX/Calibration Tool/Calibration/OriginData";
                Directory.CreateDirectory(sOld);
                File.WriteAllText(Path.Combine(sOld, "a.txt"), "a");
                File.WriteAllText(Path.Combine(sOld, "bM.txt"), "b");

                open();
                string sNew = m_ctrl.m_sSavePath + "\\" + m_ctrl.m_sOriginResultDataFolder;
                Assert.Equal(new[] { "a.txt", "bM.txt" }, Directory.GetFiles(sNew).Select(Path.GetFileName).OrderBy(s => s));
                Assert.Empty(Directory.GetFiles(sOld));
            }
            finally
            {
                Directory.SetCurrentDirectory(sCwd);
            }
        }

        [Fact]
        public void TheModeChosenOnTheModePageIsTheMainPagesMode()
        {
            pgCCTMain form = open();
            var pgMode = field<pnlSelectFLMode>(form, "m_pgSelectMode");
            var pgMain = field<pnlMain>(form, "m_pgMain");
            var pbMulti = field<CsView.CheckedPictureBox>(pgMain, "m_pbRadioBtnMFL");
            var pbSingle = field<CsView.CheckedPictureBox>(pgMain, "m_pbRadioBtnSFL");
            var btnMulti = field<CsView.VPSecondaryBtn_kpDown>(pgMode, "m_btnMulti");
            var btnSingle = field<CsView.VPSecondaryBtn_kpDown>(pgMode, "m_btnSingle");

            // multiple focal lengths, chosen after single: only Multi stays pressed (18), Single
            // is released to normal (16); Next asks to zero the lens encoder first
            form.selectPg(20);
            press(btnSingle);
            press(btnMulti);
            Assert.Equal(new[] { 18, 16 }, new[] { btnMulti.m_nStat, btnSingle.m_nStat });
            Assert.Single(answering<DortaRen.DlgResetEncoder>("m_btnOK", () => click(field<WinControl>(pgMode, "m_btnNext"))));
            Assert.True(waitFor(() => pgMain.Visible));
            Assert.True(m_ctrl.m_bMultiLensMode);
            Assert.True(pbMulti.Checked && !pbSingle.Checked);

            // single, chosen after multiple: Multi is released
            form.selectPg(20);
            press(btnSingle);
            Assert.Equal(new[] { 16, 18 }, new[] { btnMulti.m_nStat, btnSingle.m_nStat });
            Assert.Empty(answering<DortaRen.DlgResetEncoder>("m_btnOK", () => click(field<WinControl>(pgMode, "m_btnNext"))));
            Assert.True(waitFor(() => pgMain.Visible));
            Assert.False(m_ctrl.m_bMultiLensMode);
            Assert.True(pbSingle.Checked && !pbMulti.Checked);
        }
    }
}
