using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DortaRen;
using Xunit;
using static VPTool.Tests.TestUi;

namespace VPTool.Tests
{
    /// <summary>
    /// The tracker's pose stream and the developer tools, the way the program runs
    /// them: the main window's pages, the dialogs they open, the tracker stand-in. Each test works
    /// in its own folder and puts back what it changed.
    /// </summary>
    [Collection("Program.m_ctrl")]
    public class DevToolsTests : ProgramCtrlTest
    {
        /// <summary>
        /// Clicks sButton of the main page (as pgCCTMain shows it) while fnDone, called with each
        /// dialog open meanwhile, says when that dialog is done and closes it. After 30 s every
        /// dialog is closed and the result is false: the job hung.
        /// </summary>
        private static bool clickWhile(pnlMain pg, string sButton, Func<Form, bool> fnDone)
        {
            Stopwatch sw = Stopwatch.StartNew();
            bool bLate = false;
            using (var tmr = new System.Windows.Forms.Timer { Interval = 50 })
            {
                tmr.Tick += (s, e) =>
                {
                    foreach (Form frm in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                        if ((bLate = sw.ElapsedMilliseconds > 30000) || fnDone(frm))
                            frm.Close();
                };
                tmr.Start();
                call(pg, sButton, null, EventArgs.Empty);
            }
            return !bLate;
        }

        [Fact]
        public void TrackerPosesAndEncoderValuesReachTheControllerUntilTheTrackerFallsSilent()
        {
            // the camera turned 30 degrees about z with its focus encoder, no zoom encoder
            string sPoses = Path.Combine(m_sDir, "poses.csv");
            File.WriteAllText(sPoses, "1.5,-0.25,2,0,0,0.258819,0.965926,0.4,1.2,0.8,0,0,0,1,0.75,\n");
            m_procStandIn = startTracker("--poses \"" + sPoses + "\"", out int nPort);

            m_ctrl.m_poseChart = new strPose();
            // a machine whose language writes a decimal comma; the tracker writes points
            CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("de-DE");
            using (var form = new pgCCTMain())
            using (new Closing(() => CultureInfo.DefaultThreadCurrentCulture = null))
            {
                form.Show();
                using (connect(form, nPort))
                {
                    Assert.True(waitFor(() => m_ctrl.m_poseChart.dTz == 0.8));
                    strPose cam = m_ctrl.m_poseCam, chart = m_ctrl.m_poseChart;
                    Assert.Equal(new[] { 1.5, -0.25, 2, 0, 0, 0.258819, 0.965926 }, new[] { cam.dTx, cam.dTy, cam.dTz, cam.dRx, cam.dRy, cam.dRz, cam.dRw });
                    Assert.Equal(new[] { 0.4, 1.2, 0.8, 0, 0, 0, 1 }, new[] { chart.dTx, chart.dTy, chart.dTz, chart.dRx, chart.dRy, chart.dRz, chart.dRw });
                    Assert.Equal(new object[] { true, 0.75, false, enEncoderErrTy.Zoom, enPortId.Port02 },
                        new object[] { cam.bEnF, cam.dEnF, cam.bEnZ, m_ctrl.m_enEncoderErr, m_ctrl.m_enCurrentPortId });

                    // three seconds without a message: no tracker
                    m_procStandIn.Kill();
                    Assert.True(waitFor(() => m_ctrl.m_enCurrentPortId == enPortId.None, 8000));
                }
            }
        }

        /// <summary>
        /// The main window on the main page, with the settings read from an ini that turns the
        /// official UI off.
        /// </summary>
        private pgCCTMain openDeveloperMainPage()
        {
            File.WriteAllText(m_ctrl.m_sIniPath, "[" + m_ctrl.m_sSection + "]\nOfficialUI=False\n");
            m_ctrl.readIni();
            var form = new pgCCTMain();
            form.Show();
            form.selectPg(21);
            return form;
        }

        [Fact]
        public void WithTheOfficialUiOffTheMainPageShowsTheDeveloperToolsAndRecordWritesTheTrackerPose()
        {
            using (pgCCTMain form = openDeveloperMainPage())
            {
                pnlMain pg = field<pnlMain>(form, "m_pgMain");
                Assert.All(new[] { "m_btnStart", "m_btnStop", "m_btnCaliTest", "m_btnRecordPic", "m_btnChkClr" },
                    s => Assert.True(field<Button>(pg, s).Visible, s));

                // the camera tracker turned 30 degrees about z
                m_ctrl.m_poseCam = new strPose { dTx = 1.5, dTy = -0.25, dTz = 2, dRz = Math.Sin(Math.PI / 12), dRw = Math.Cos(Math.PI / 12) };
                string sCsv = Path.Combine(m_ctrl.m_sSavePath, m_ctrl.m_sQuaveRoFile);
                // the dialog records until it is closed
                Assert.True(clickWhile(pg, "m_btnRecordPic_Click", dlg => dlg is DlgQuaveRoSavePose && File.Exists(sCsv) && new FileInfo(sCsv).Length > 2 * m_ctrl.m_sQuaveRoTitle.Length));

                string[] asLines = File.ReadAllLines(sCsv);
                Assert.Equal(m_ctrl.m_sQuaveRoTitle, asLines[0]);
                // time, position, then roll, yaw, pitch in degrees
                Assert.Equal(new[] { 1.5, -0.25, 2, 0, 30, 0 }, asLines[1].Split(',').Skip(1).Select(s => Math.Round(double.Parse(s, CultureInfo.CurrentCulture), 3)));
            }
        }

        [Fact]
        public void DeveloperCalibrationButtonCalibratesTheSavedCaptureAndShowsTheResult()
        {
            using (pgCCTMain form = openDeveloperMainPage())
            // ControlTests' capture of a drawn board, in a save folder of its own
            using (var capture = new ControlTests())
            {
                m_ctrl.m_lsSensorSizeWH = new List<double> { 23.76, 13.365 };
                m_ctrl.m_bMultiLensMode = false;
                capture.CaptureBoard(20);

                // the progress dialog closes by itself when the calibration ends
                string sShown = null;
                Assert.True(clickWhile(field<pnlMain>(form, "m_pgMain"), "m_btnCaliTest_Click", dlg =>
                {
                    if (dlg is DlgCalibration) return false;
                    sShown = dlg.GetType().Name;
                    return true;
                }));
                Assert.Equal(nameof(pgCalibResult_2), sShown);
                Assert.NotNull(m_ctrl.m_sCaliResult);
            }
        }

        #region Clarity tool
        /// <summary>
        /// The picture Browse would load (a 640 x 480 board drawn by ControlTests.DrawBoard), put
        /// where Browse leaves it: Mono's open-file dialog hangs when it changes folder while it
        /// still draws the thumbnails of pictures, and it keeps the last folder in the user's
        /// ~/.mono/mwf_config.
        /// </summary>
        private static void loadBoard(pgChart pg, Func<double, double, PointF> toPixel)
        {
            pg.GetType().GetField("m_bmpSrc", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(pg,
                ControlTests.DrawBoard(640, 480, toPixel));
        }

        private static void loadBoard(pgChart pg, float fX, float fY, float fSquare) =>
            loadBoard(pg, (x, y) => new PointF(fX + fSquare * (float)x, fY + fSquare * (float)y));

        [Fact]
        public void ClarityToolTestsAPictureOfTheBoardAndClustersItsGreyLevels()
        {
            m_ctrl.m_nDisplayResolutionW = 640;
            // a new run of the program: no grey level between black and white seen yet
            m_ctrl.m_lsclrNum.Clear();
            using (var pg = new pgChart(m_ctrl.m_nChessRow, m_ctrl.m_nChessCol))
            {
                pg.Show();
                field<ComboBox>(pg, "m_cmbChartType").SelectedIndex = 0;
                Func<string, string> text = s => field<TextBox>(pg, s).Text;

                // a board drawn sharp on whole pixels
                loadBoard(pg, 140, 120, 40);
                call(pg, "m_btnTest_Click", null, EventArgs.Empty);
                // one chart a pair of neighbouring squares in a row: 5 rows of 7
                Assert.Equal(35, pg.Controls.OfType<Chart>().Count());
                Assert.Equal(new[] { "255", "0", "0", "0.000" }, new[] { "m_txtMaxBlur", "m_txtMinBlur", "m_txtTotalBlur", "m_txtStdDev" }.Select(text));

                // a sharp board leaning down to the right, its columns on whole pixels: the samples
                // follow each row of squares down its slant and meet no slanted edge
                loadBoard(pg, (x, y) => new PointF(100 + 40 * (float)x, 60 + 20 * (float)x + 16 * (float)y));
                call(pg, "m_btnTest_Click", null, EventArgs.Empty);
                Assert.Equal(new[] { "255", "0", "0" }, new[] { "m_txtMaxBlur", "m_txtMinBlur", "m_txtTotalBlur" }.Select(text));
                // and Clustering finds only black and white there
                call(pg, "m_btnClustering_Click", null, EventArgs.Empty);
                Assert.DoesNotContain(pg.Controls.OfType<Chart>().SelectMany(c => c.Series.Take(3)).SelectMany(se => se.Points), pt => pt.Y != 0 && pt.Y != 255);

                // and one whose edges fall between pixels
                loadBoard(pg, 140.5f, 120.5f, 40.3f);
                call(pg, "m_btnTest_Click", null, EventArgs.Empty);
                List<Chart> lsCharts = pg.Controls.OfType<Chart>().ToList();
                int nBlur = lsCharts.Sum(c => c.Series.Single(se => se.Name == "NG").Points.Count);
                Assert.NotEqual(0, nBlur);
                Assert.Equal(nBlur.ToString(), text("m_txtTotalBlur"));
                Assert.Equal(((double)nBlur / 35).ToString("f3"), text("m_txtAvgTotalBlur"));
                string sStdDev = text("m_txtStdDev");

                // Clustering: black, white and the grey between them, each group near its mean
                call(pg, "m_btnClustering_Click", null, EventArgs.Empty);
                lsCharts = pg.Controls.OfType<Chart>().ToList();
                Assert.Equal(35, lsCharts.Count);
                Assert.All(lsCharts, c =>
                {
                    // "samples/mean-count/mean-count/mean-count"; the grey group also takes the
                    // pixels set apart after the means, as far from the black or white ones
                    string[] asTitle = c.Titles.Single().Text.Split('/');
                    double[] adMean = asTitle.Skip(1).Select(s => double.Parse(s.Split('-')[0])).ToArray();
                    foreach (int k in new[] { Array.IndexOf(adMean, adMean.Min()), Array.IndexOf(adMean, adMean.Max()) })
                        Assert.All(c.Series[k].Points, pt => Assert.InRange(pt.Y, adMean[k] - 30, adMean[k] + 30));
                    Assert.Equal(int.Parse(asTitle[0]), c.Series.Take(3).Sum(se => se.Points.Count));
                });

                // the deviation is the picture's own: testing another picture in between leaves
                // this one's as it was
                loadBoard(pg, 140.25f, 120.75f, 40.6f);
                call(pg, "m_btnTest_Click", null, EventArgs.Empty);
                Assert.NotEqual(sStdDev, text("m_txtStdDev"));
                loadBoard(pg, 140.5f, 120.5f, 40.3f);
                call(pg, "m_btnTest_Click", null, EventArgs.Empty);
                Assert.Equal(sStdDev, text("m_txtStdDev"));
            }
        }
        #endregion
    }
}
