/*
 * Drives the main page through its private handlers, reached with field and call rather than real
 * clicks. The tests cover sensor-size presets and typed values, the default-value checkbox and its
 * confirmation dialog, switching focal-length modes, tracker and encoder warnings fed by a tracker
 * process, the data folder kept in the ini, and the hint tooltips. The hosting form is kept in
 * m_frm, so Dispose can close the page and stop its status timer even after a failed assertion.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using WinControl = System.Windows.Forms.Control;
using static VPTool.Tests.TestUi;

namespace VPTool.Tests
{
    /// <summary>
    /// The main page (page 21, pnlMain): sensor size, focal-length mode, tracker and encoder
    /// status, data location and the hints, hosted in a window as
    /// pgCCTMain hosts it.
    /// </summary>
    [Collection("Program.m_ctrl")]
    public class MainPageTests : ProgramCtrlTest
    {
        private Form m_frm;

        public MainPageTests()
        {
            // Each test starts without default values and with the sensor size at -1 x -1, the
            // value the page shows as empty boxes.
            m_ctrl.m_bUseDefaultVal = false;
            m_ctrl.m_lsSensorSizeWH = new List<double> { -1, -1 };
        }

        public override void Dispose()
        {
            if (m_frm != null)
            {
                foreach (pnlMain pg in m_frm.Controls.OfType<pnlMain>())
                {
                    // The page is closed before the form is disposed, and its status timer is then
                    // stopped by hand so it cannot tick after the form is gone.
                    pg.OnClosed();
                    // the page's status timer is not one of its components
                    field<System.Windows.Forms.Timer>(pg, "m_tmrStatus").Stop();
                }
                m_frm.Dispose();
            }
            base.Dispose();
        }

        /// <summary>
        /// The main page as pgCCTMain shows it (selectPg(21)): below the 32 px title bar of a window
        /// of the screen less 100 px.
        /// </summary>
        private pnlMain openMainPage(bool bMultiLens)
        {
            m_frm = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(50, 50), Size = new Size(1820, 980) };
            // The page is given the form's handle, so the form must exist before the page is
            // built.
            var pg = new pnlMain(bMultiLens, m_frm.Handle);
            m_frm.Controls.Add(pg);
            m_frm.Show();
            // The radio buttons are set from m_ctrl before the page is shown, as the host does.
            pg.updateRadioBtnSFLMFL();
            pg.Show();
            pg.Location = new Point(0, 32);
            pg.Size = new Size(m_frm.Width, m_frm.Height - 32);
            pg.m_ptThisPgLocation = m_frm.Location;
            // DoEvents lets the form finish its layout and painting before a test calls any
            // handler.
            Application.DoEvents();
            return pg;
        }

        [Fact]
        public void SensorSizeComesFromThePresetListOrTypedNumbersThatMatchAPreset()
        {
            pnlMain pg = openMainPage(false);
            var btnCmb = field<WinControl>(pg, "m_btnCmbSnsrSize");
            var area = field<CustomScrollArea>(pg, "m_CtrlBassSnsrSize");
            var txtW = field<CustomTextBox>(pg, "m_txtSensorSizeW");
            var txtH = field<CustomTextBox>(pg, "m_txtSensorSizeH");
            var lblWarning = field<Label>(pg, "m_lblSnsrSizeWarning");
            // Preset labels are named after their EnumSensorSize members, so each preset can be
            // found by name.
            Func<EnumSensorSize, Label> preset = en => area.PnlDataBass.Controls.OfType<Label>().Single(l => l.Name == en.ToString());

            call(pg, "M_btnCmbSnsrSize_MouseClick", btnCmb, m_eClick);
            Assert.True(area.Visible);
            // every size of EnumSensorSize but Default, which the default-value box stands for
            Assert.Equal(Enum.GetValues(typeof(EnumSensorSize)).Length - 1, area.PnlDataBass.Controls.Count);
            call(pg, "lsLblSnsr_MouseClick", preset(EnumSensorSize.FullFrameDSLR), m_eClick);
            Assert.False(area.Visible);
            Assert.Equal("Full Frame DSLR", btnCmb.Text);
            Assert.Equal(new List<double> { 36, 24 }, m_ctrl.m_lsSensorSizeWH);
            // a preset locks the boxes; Custom frees them for typing
            Assert.False(txtW.Enabled);
            call(pg, "M_btnCmbSnsrSize_MouseClick", btnCmb, m_eClick);
            call(pg, "lsLblSnsr_MouseClick", preset(EnumSensorSize.Custom), m_eClick);
            Assert.True(txtW.Enabled && txtH.Enabled);
            Assert.False(lblWarning.Visible);

            // The comma and the letter make the text non-numeric, so the warning must appear.
            txtW.textBox1.Text = "23,7x";
            Assert.True(lblWarning.Visible);
            Assert.Equal("Enter numeric values only.", lblWarning.Text);
            txtW.textBox1.Text = "23.76";
            Assert.False(lblWarning.Visible);
            txtH.textBox1.Text = "13.365";
            // a typed size that is a preset's selects it
            Assert.Equal("16:9 Digital Film", btnCmb.Text);
            Assert.Equal(new List<double> { 23.76, 13.365 }, m_ctrl.m_lsSensorSizeWH);
            // 13.5 matches no preset, so the combo falls back to Custom.
            txtH.textBox1.Text = "13.5";
            Assert.Equal("Custom", btnCmb.Text);
        }

        [Fact]
        public void DefaultSensorValuesNeedConfirmingSetTheSizeToZeroAndUntickingFreesTheBoxes()
        {
            pnlMain pg = openMainPage(false);
            var chk = field<PictureBox>(pg, "m_pbChkDefaultVal");
            var btnCmb = field<WinControl>(pg, "m_btnCmbSnsrSize");
            var txtW = field<CustomTextBox>(pg, "m_txtSensorSizeW");
            var txtH = field<CustomTextBox>(pg, "m_txtSensorSizeH");

            // answering returns the dialogs shown while the action runs; Cancel must leave the box
            // unticked and the size boxes free.
            Assert.Equal(1, answering<DlgSnsrSizeDefVal>(dlg => dlg.DialogResult = DialogResult.Cancel, () => call(pg, "M_pbChkDefaultVal_MouseClick", chk, m_eClick)).Count);
            Assert.False(m_ctrl.m_bUseDefaultVal);
            Assert.True(txtW.Enabled);

            Assert.Equal(1, answering<DlgSnsrSizeDefVal>(dlg => dlg.DialogResult = DialogResult.OK, () => call(pg, "M_pbChkDefaultVal_MouseClick", chk, m_eClick)).Count);
            Assert.True(m_ctrl.m_bUseDefaultVal);
            Assert.Equal(new List<double> { 0, 0 }, m_ctrl.m_lsSensorSizeWH);
            Assert.Equal(new[] { "0", "0" }, new[] { txtW.textBox1.Text, txtH.textBox1.Text });
            Assert.False(txtW.Enabled || txtH.Enabled || btnCmb.Enabled);

            // unticking asks nothing
            Assert.Equal(0, answering<DlgSnsrSizeDefVal>(dlg => dlg.DialogResult = DialogResult.OK, () => call(pg, "M_pbChkDefaultVal_MouseClick", chk, m_eClick)).Count);
            Assert.False(m_ctrl.m_bUseDefaultVal);
            Assert.Equal(new List<double> { -1, -1 }, m_ctrl.m_lsSensorSizeWH);
            Assert.Equal(new[] { " Width", " Height" }, new[] { txtW.textBox1.Text, txtH.textBox1.Text });
            Assert.True(txtW.Enabled && txtH.Enabled && btnCmb.Enabled);
        }

        [Fact]
        public void MultipleFocalLengthsAskToZeroTheEncodersShowTheirRowsAndEitherModeStartsEmpty()
        {
            pnlMain pg = openMainPage(false);
            var rows = new[] { "m_pbEncFocus", "m_lblEncoderFocus", "m_lblEncoderFocusNum", "m_pbEncZoom", "m_lblEncoderZoom", "m_lblEncoderZoomNum" }
                .Select(s => field<WinControl>(pg, s)).ToList();
            Assert.All(rows, c => Assert.False(c.Visible));

            // A result is added before the switch, so the test can show that switching modes
            // clears m_dicCR.
            m_ctrl.m_dicCR = new ConcurrentDictionary<string, CalibrationResult>();
            m_ctrl.m_dicCR.TryAdd("lens", new CalibrationResult());
            string sTitle = null;
            answering<DortaRen.DlgResetEncoder>(dlg =>
            {
                sTitle = dlg.Controls["m_lblTitle"].Text;
                dlg.DialogResult = DialogResult.OK;
            }, () => call(pg, "M_pbRadioBtnMFL_MouseClick", field<object>(pg, "m_pbRadioBtnMFL"), m_eClick));
            Assert.Equal("Zero your lens encoder", sTitle);
            Assert.True(m_ctrl.m_bMultiLensMode);
            Assert.All(rows, c => Assert.True(c.Visible));
            Assert.Empty(m_ctrl.m_dicCR);

            m_ctrl.m_dicCR.TryAdd("lens", new CalibrationResult());
            call(pg, "M_pbRadioBtnSFL_MouseClick", field<object>(pg, "m_pbRadioBtnSFL"), m_eClick);
            Assert.False(m_ctrl.m_bMultiLensMode);
            Assert.All(rows, c => Assert.False(c.Visible));
            Assert.Empty(m_ctrl.m_dicCR);
        }

        [Fact]
        public void TrackerAndEncoderWarningsComeAndGoWithTheTrackerStream()
        {
            // all plugged in, then the board's tracker and the focus encoder out
            string sPoses = Path.Combine(m_sDir, "poses.csv");
            // The first line has every value. The second leaves the board pose and the focus value
            // empty, while the camera pose and zoom (0.25) stay.
            File.WriteAllLines(sPoses, new[] { "0,1.5,0,0,0,0,1,0,1.2,2,0,0,0,1,0.5,0.25", "0,1.5,0,0,0,0,1,,,,,,,,,0.25" });
            m_procStandIn = startTracker("--hold 1.5 --poses \"" + sPoses + "\"", out int nPort);

            var form = new pgCCTMain();
            m_frm = form;
            form.Show();
            using (connect(form, nPort))
            {
                // Once the tracker is connected, the focal-length mode page must appear.
                Assert.True(waitFor(() => field<pnlSelectFLMode>(form, "m_pgSelectMode").Visible));
                // the mode page's Next with multiple focal lengths
                m_ctrl.m_bMultiLensMode = true;
                // Setting the mode and selecting page 21 does what the mode page's Next does.
                form.selectPg(21);

                pnlMain pg = field<pnlMain>(form, "m_pgMain");
                Func<string, bool> shown = s => field<Label>(pg, s).Visible;
                Func<string, string> text = s => field<Label>(pg, s).Text;
                // The unplugged state is awaited first and its clearing after, so the stream must
                // play both lines more than once.
                Assert.True(waitFor(() => shown("m_lblChartPoseWarning") && shown("m_lblFocusWarning")));
                Assert.False(shown("m_lblCamPoseWarning") || shown("m_lblZoomWarning"));
                Assert.Equal("Can't find calibration board. Check tracker connection.", text("m_lblChartPoseWarning"));
                // A missing focus value shows as "-", and zoom is shown with three decimals (0.25
                // becomes "0.250").
                Assert.True(waitFor(() => text("m_lblEncoderFocusNum") == "-" && text("m_lblEncoderZoomNum") == "0.250"));

                Assert.True(waitFor(() => !shown("m_lblChartPoseWarning") && !shown("m_lblFocusWarning")));
                Assert.False(shown("m_lblCamPoseWarning") || shown("m_lblZoomWarning"));
                Assert.True(waitFor(() => text("m_lblEncoderFocusNum") == "0.500"));
                Assert.Equal(nPort.ToString(), text("m_lblValPortnum"));
            }
        }

        [Fact]
        public void ChosenDataLocationIsShownWithItsHistoryAndKeptInTheIni()
        {
            // The picked folder holds one origin result file. Choosing it must turn the history
            // label white, which it is not for the starting save path.
            string sPicked = Path.Combine(m_sDir, "picked");
            Directory.CreateDirectory(Path.Combine(sPicked, m_ctrl.m_sOriginResultDataFolder));
            File.WriteAllText(Path.Combine(sPicked, m_ctrl.m_sOriginResultDataFolder, m_ctrl.m_sOriginResultTitle + "2024-03-12-14.05.33.txt"), "{}");
            pnlMain pg = openMainPage(false);
            var lblHistory = field<Label>(pg, "m_lblHistory");
            Assert.Equal(m_ctrl.m_sSavePath, field<Label>(pg, "m_lblDirectory").Text);
            Assert.NotEqual(Color.White.ToArgb(), lblHistory.ForeColor.ToArgb());

            call(pg, "m_pbSelectFolder_Click", null, m_eClick);
            Form dlg = null;
            // The folder dialog is recognised as the open form that holds a TreeView.
            Assert.True(waitFor(() => (dlg = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Controls.OfType<TreeView>().Any())) != null));
            // the user picks the folder and presses OK, on the dialog's own thread
            dlg.Invoke(new Action(() =>
            {
                field<FolderBrowserDialog>(pg, "m_folderBrowserDB").SelectedPath = sPicked;
                dlg.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
            }));
            Assert.True(waitFor(() => field<Label>(pg, "m_lblDirectory").Text == sPicked));
            Assert.Equal(sPicked, m_ctrl.m_sSavePath);
            Assert.Equal(Color.White.ToArgb(), lblHistory.ForeColor.ToArgb());

            // closing the page writes the settings, which the next start reads
            pg.OnClosed();
            // Clearing the path shows that readIni reads back the folder written when the page
            // closed.
            m_ctrl.m_sSavePath = "";
            m_ctrl.readIni();
            Assert.Equal(sPicked, m_ctrl.m_sSavePath);
        }

        /// <summary>
        /// Rests the pointer on the hint icon pb until tip shows, then moves it on until tip hides.
        /// </summary>
        private static void hoverOn(PictureBox pb, CustomToolTip tip, string sText)
        {
            // This is the middle of the icon, in screen coordinates, where Cursor.Position expects
            // its point.
            Point ptHint = pb.PointToScreen(new Point(pb.Width / 2, pb.Height / 2));
            Cursor.Position = ptHint;
            Assert.True(waitFor(() => tip.Visible, 5000));
            Assert.StartsWith(sText, tip.SContent);
            // a few pixels of jitter keep it up
            Cursor.Position = new Point(ptHint.X + 3, ptHint.Y + 3);
            // After a move of only 3 px, the tip must still be up 500 ms later.
            Assert.False(waitFor(() => !tip.Visible, 500));
            // Moving 60 px right and 40 px down takes the pointer off the icon, so the tip must
            // hide.
            Cursor.Position = new Point(ptHint.X + 60, ptHint.Y + 40);
            Assert.True(waitFor(() => !tip.Visible, 3000));
        }

        [Fact]
        public void HintsShowWhileThePointerRestsOnTheirIconAndHintPanelsAskForTheSensorSize()
        {
            using (var frm = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(50, 50), Size = new Size(1820, 980) })
            {
                var pgIP = new pnlEnterIP();
                // the reminder the connect page opens after a second is not wanted here
                field<System.Windows.Forms.Timer>(pgIP, "m_tmr").Stop();
                frm.Controls.Add(pgIP);
                pgIP.Size = frm.ClientSize;
                frm.Show();
                hoverOn(field<PictureBox>(pgIP, "m_pbIPHint"), field<CustomToolTip>(pgIP, "m_customizedToolTip"), "You can find the Mars IP");
            }

            // Multiple focal lengths are chosen so the focus row and its hint icon are shown.
            pnlMain pg = openMainPage(true);
            hoverOn(field<PictureBox>(pg, "m_pbSnsrSizeHint"), field<CustomToolTip>(pg, "m_toolTipSnsrSize"), "Select your camera's sensor size");
            hoverOn(field<PictureBox>(pg, "m_pbFocusHint"), field<CustomToolTip>(pg, "m_toolTipFocusHint"), "Connect focus to this port");

            // the sensor size hint panel: a source picked without a sensor size
            var pnlHint = field<WinControl>(pg, "m_pnlSnsrSizeHint");
            var btnStart = field<CsView.RoundButton>(pg, "m_IcobtnStart");
            Label lblCam = field<List<Label>>(pg, "m_lsLblCam").First(l => l.Text.Trim() == "Stand-in Camera");
            call(pg, "lsLblCam_MouseClick", lblCam, m_eClick);
            Assert.True(pnlHint.Visible);
            // With a source picked but no sensor size, the hint panel shows and Start stays
            // disabled.
            Assert.False(btnStart.bEnable);
            field<CustomTextBox>(pg, "m_txtSensorSizeW").textBox1.Text = "23.76";
            Assert.True(pnlHint.Visible);
            field<CustomTextBox>(pg, "m_txtSensorSizeH").textBox1.Text = "13.365";
            // The panel hides and Start is enabled only once both width and height are filled in.
            Assert.False(pnlHint.Visible);
            Assert.True(btnStart.bEnable);
        }
    }
}
