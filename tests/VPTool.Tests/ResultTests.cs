/*
 * Drives the result page, its export, the multi-lens continue, combine and focus-mapping pages,
 * and adding a lens from the history, all against the shared Program.m_ctrl; the xUnit collection
 * keeps these tests from running in parallel with others that share it. Each test swaps the main
 * page's handle for a MainPageMessages window, so what the pages post to the main page is kept in
 * m_lsMsg and compared as strings such as "27/24". Modal dialogs are answered by `answering`,
 * which maps each form type to a handler and gives back the forms in the order they opened.
 * Private controls and handlers are reached through `field` and `call`.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static VPTool.Tests.TestUi;

namespace VPTool.Tests
{
    /// <summary>
    /// The result and the multi-lens pages as the main page and the history
    /// open them, on Program.m_ctrl.
    /// </summary>
    [Collection("Program.m_ctrl")]
    public class ResultTests : ProgramCtrlTest
    {
        /// <summary>
        /// Prefix of every result key: the tests build keys as this title plus a timestamp, such as
        /// "2024-03-12-14.05.33".
        /// </summary>
        private readonly string m_sTitle = Program.m_ctrl.m_sOriginResultTitle;
        /// <summary>
        /// Stands in as the main page window; it is disposed in Dispose, after the base teardown.
        /// </summary>
        private readonly MainPageMessages m_main = new MainPageMessages();

        public ResultTests()
        {
            startWithoutResults();
            // the pages post to the main page; here it keeps what it is sent
            m_ctrl.m_handleMainPg = m_main.Handle;
        }

        public override void Dispose()
        {
            base.Dispose();
            m_main.Dispose();
        }

        // "Adjust focus / zoom", Continue
        private static void adjustAndContinue(Form pg)
        {
            // The radio picture box is the sender, as a real click on it would be; only then is
            // Continue pressed.
            CsView.CheckedPictureBox pbZF = field<CsView.CheckedPictureBox>(pg, "m_pbRadioBtnZF");
            call(pg, "M_pbRadioBtnZF_MouseClick", pbZF, m_eClick);
            // In these tests Continue brings up DlgRemindAdjEnc, which the callers answer with
            // m_fnStartOnReminder.
            call(pg, "M_btnContinue_MouseClick", pg, m_eClick);
        }

        // Start on "Adjust lens encoder"
        private static readonly Action<Form> m_fnStartOnReminder = dlg => call(dlg, "M_btnStart_MouseClick", dlg, m_eClick);

        [Fact]
        public void ResultPageShowsTheCalibrationAndAClickCopiesTheValueClicked()
        {
            // The second argument feeds the intrinsics shown below, so fy is expected as 0.88 ×
            // 1.77.
            loadResult(makeResult(0, 0.88));
            // the engine's axes, as DoCalibration's camAxisToUE4 leaves them
            m_ctrl.m_lsRot_Cam_Tc_Euler_list_showResult = new List<double> { -90.5, 1.25, 179.75 };
            // The translation the page shows; Z must read 40 with 15 decimals.
            m_ctrl.m_lsTrans_Cam_Tc_list_showResult = new List<double> { 12.5, -3.25, 40 };
            using (var pg = new pgCalibResult_2())
            {
                pg.Show();
                // Reads a value label's text by its field name.
                Func<string, string> shown = sName => field<Label>(pg, sName).Text;
                // Most values are formatted "f15", the vertical FOV "f7" and the focal length in
                // mm with two decimals ("24.50").
                Assert.Equal((-90.5).ToString("f15"), shown("m_lblValRX"));
                Assert.Equal(40.0.ToString("f15"), shown("m_lblValZ"));
                Assert.Equal((0.88 * 1.77).ToString("f15"), shown("m_lblValFy"));
                Assert.Equal(0.51.ToString("f15"), shown("m_lblValCy"));
                // OpenCV's order k1, k2, p1, p2, k3
                Assert.Equal((-0.005).ToString("f15"), shown("m_lblValK3"));
                Assert.Equal(0.001.ToString("f15"), shown("m_lblValP1"));
                Assert.Equal(35.2.ToString("f7"), shown("m_lblValFovV"));
                Assert.Equal("24.50", shown("m_lblValFmm"));

                // a click before any hover (press, release, click) copies the value clicked
                Label lblP1 = field<Label>(pg, "m_lblValP1");
                // The handlers run in the order a real click raises them, each with the label as
                // sender, so the copy takes the clicked label even though no hover came first.
                foreach (string sHandler in new[] { "M_pbCopy_MouseDown", "M_pbCopy_MouseUp", "M_pbCopy_MouseClick" })
                    call(pg, sHandler, lblP1, m_eClick);
                // waitFor retries until the clipboard holds the label's text; on failure the
                // message shows what the clipboard held.
                Assert.True(waitFor(() => Clipboard.GetText() == lblP1.Text), Clipboard.GetText());

                Label lbl = field<Label>(pg, "m_lblValK3");
                // This time a hover comes first, and then a lone click; the "copied" panel has to
                // show.
                call(pg, "M_lblValK3_MouseHover", lbl, EventArgs.Empty);
                call(pg, "M_pbCopy_MouseClick", lbl, m_eClick);
                Assert.True(field<Panel>(pg, "m_pnlCopied").Visible);
                Assert.True(waitFor(() => Clipboard.GetText() == lbl.Text), Clipboard.GetText());
            }
        }

        [Fact]
        public void ExportAsFromTheResultPageAfterACalibrationEndsThePageAndGivesTheMainPageBack()
        {
            using (var form = new pgCCTMain())
            // ControlTests' capture of a drawn board, in a save folder of its own
            using (var capture = new ControlTests())
            {
                // no reminder from the connect page
                field<System.Windows.Forms.Timer>(field<pnlEnterIP>(form, "m_pgEnterIP"), "m_tmr").Stop();
                form.Show();
                // Only in this state does the main page take the 29/13 message sent below.
                form.selectPg(21);
                pnlMain pg = field<pnlMain>(form, "m_pgMain");
                // The sensor size has to be set before the capture and calibration read it.
                m_ctrl.m_lsSensorSizeWH = new List<double> { 23.76, 13.365 };
                capture.CaptureBoard(20);
                // the capture's last step: the calibration, then 29/13 to the main page
                using (var dlg = new DlgCalibration())
                {
                    // init must run before ShowDialog; the calibration it runs is what fills
                    // m_sCaliResult.
                    dlg.init();
                    dlg.ShowDialog();
                }
                Assert.NotNull(m_ctrl.m_sCaliResult);

                // Export as..., Cancel: the result page comes back; Export as... again, Export
                bool bBack = false;
                // The SendMessage brings up the result page; each form is answered by its type's
                // handler as it opens.
                List<Form> lsShown = answering(new Dictionary<Type, Action<Form>>
                {
                    { typeof(pgCalibResult_2), frm =>
                        {
                            // First Export as…: bBack is still false, so the export page is
                            // cancelled; the check after it must find the result page still shown
                            // modally.
                            call(frm, "m_btnExportAs_Click", frm, EventArgs.Empty);
                            bBack = frm.Visible && frm.Modal;
                            call(frm, "m_btnExportAs_Click", frm, EventArgs.Empty);
                        } },
                    { typeof(pgDataExport), frm =>
                        {
                            // bBack chooses the answer, so the first export page is cancelled and
                            // the second one exports.
                            if (!bBack)
                                call(frm, "M_btnCancel_Click", frm, EventArgs.Empty);
                            else
                                export((pgDataExport)frm);
                        } },
                }, () => CsMod.ConstDef.SendMessage(pg.Handle, CsMod.ConstDef.nIdMsgUserDef, 29, 13));

                Assert.True(bBack);
                // The result page opens once and the export page twice, in that order.
                Assert.Equal(new[] { nameof(pgCalibResult_2), nameof(pgDataExport), nameof(pgDataExport) }, lsShown.Select(f => f.GetType().Name));
                Assert.True(File.Exists(Path.Combine(m_ctrl.m_sExportLensFilePath, "UE5_1_lensA.ulens")));
                // the result page's ShowDialog has returned, and the main window takes clicks again
                Assert.False(lsShown[0].Modal);
                // Reads, by reflection, the WinForms backend's own enabled state for the window,
                // because a modal loop that never ended would leave its owner disabled.
                MethodInfo miIsEnabled = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUI").GetMethod("IsEnabled", BindingFlags.NonPublic | BindingFlags.Static);
                Assert.True((bool)miIsEnabled.Invoke(null, new object[] { form.Handle }));
            }
        }

        [Fact]
        public void ContinueRestartsTheCaptureAfterTheEncoderReminderAndDoneListsTheFocalLengths()
        {
            m_ctrl.m_bMultiLensMode = true;
            // The newer result is added first; the combine page still has to number them from the
            // oldest.
            m_ctrl.m_dicCR.TryAdd(m_sTitle + "2024-03-12-15.10.00", makeResult(900, 1.6));
            m_ctrl.m_dicCR.TryAdd(m_sTitle + "2024-03-12-14.05.33", makeResult(100, 0.8));

            using (var pg = new pgContinueCalib(false))
            {
                // Adjust focus/zoom, Continue, then Start on the encoder reminder.
                answering(new Dictionary<Type, Action<Form>> { { typeof(DlgRemindAdjEnc), m_fnStartOnReminder } }, () => adjustAndContinue(pg));
                Assert.Equal(DialogResult.OK, pg.DialogResult);
            }
            // the main page is sent back, then restarts the capture from the reminder's Start
            Assert.True(waitFor(() => m_main.m_lsMsg.Count >= 3));
            Assert.Equal(new[] { "27/24", "27/25", "25/0" }, m_main.m_lsMsg);

            // Set inside the combine page's handler, so it can be checked once that page has
            // closed.
            string[] asRows = null;
            using (var pg = new pgContinueCalib(false))
            {
                // With results already present the button reads "Done"; with none it reads
                // "Cancel", as the history test shows.
                Assert.Equal("Done", field<CsView.VPSecondaryBtn>(pg, "m_btnDone").Text);
                answering(new Dictionary<Type, Action<Form>>
                {
                    { typeof(pgCombineLens), frm =>
                        {
                            // One string per row: number, file name, ticked. For example, key
                            // …14.05.33 with zoom 100 gives "1 0312_1405_Focus0_Zoom100 True".
                            asRows = field<List<strLensFile>>(frm, "m_lsStrLensFile").Select(c => c.nNum + " " + c.sFileName + " " + c.bChecked).ToArray();
                            call(frm, "M_btnCalAnother_MouseClick", frm, m_eClick);
                        } }
                }, () => call(pg, "M_btnDone_MouseClick", pg, m_eClick));
                // "Calibrate another" comes back to this page
                Assert.True(pg.Visible);
            }
            // numbered from the oldest, every one ticked for the export
            Assert.Equal(new[] { "1 0312_1405_Focus0_Zoom100 True", "2 0312_1510_Focus0_Zoom900 True" }, asRows);
        }

        [Fact]
        public void FocusMappingPairsEachDistanceWithTheLiveEncoderAndTheExportRecordsTheTable()
        {
            m_ctrl.m_bMultiLensMode = true;
            loadResult(makeResult(100, 0.8));
            m_ctrl.m_dicCR.TryAdd(m_sTitle + "2024-03-12-14.05.33", makeResult(100, 0.8));
            using (var pg = new pgFocusMapping())
            {
                var txt = field<CustomTextBoxLargerWithPic>(pg, "m_txtInputFocus");
                Action<string, double> add = (sDistance, dEncoder) =>
                {
                    // The page pairs the typed distance with the live encoder reading, so the
                    // reading is set before each Add.
                    m_ctrl.m_poseCam.dEnF = dEncoder;
                    txt.Text = sDistance;
                    call(pg, "M_btnAdd_MouseClick", pg, m_eClick);
                };
                add("1.5", 2100);
                // the lens has to move before the next distance
                add("3", 2100);
                // The same encoder value, 2100, for a second distance is rejected with this
                // message and adds no row.
                Assert.Equal("Mapping value already exists", field<Label>(pg, "m_lblInputErr").Text);
                add("3", 2600);
                // the table lists the largest distance first
                Assert.Equal(new[] { "3 2600", "1.5 2100" }, m_ctrl.m_lsMappingTbl.Select(r => r.m_lblInput.Text + " " + r.m_lblMapping.Text).ToArray());
                // The Done label counts the rows, here two.
                Assert.Equal("Done (2)", field<CsView.VPPrimaryBtn>(pg, "m_btnDone").Text);
                call(pg, "M_btnDone_MouseClick", pg, m_eClick);
                Assert.Equal(DialogResult.OK, pg.DialogResult);
            }

            // the multi-lens export records the table with the results; the .ulens gives the
            // distances ticked on the combine page, as it leaves them, one row each
            m_ctrl.m_sSelectedFocusMapping = "1.5;3;";
            string sExportDir = m_ctrl.m_sExportLensFilePath;
            export("");
            string sLens = Directory.GetFiles(sExportDir, "*.ulens").Single();
            // Each row is encoder,distance × 100, ordered by distance: 1.5 m at 2100 gives
            // "2100,150", and 3 m at 2600 gives "2600,300".
            Assert.Equal("2100,150;2600,300", (string)Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(sLens))["encoderTables"][0]["data"]);
            // The multi-lens record is the only "*M.txt" file in the result folder.
            string sRecord = Directory.GetFiles(m_ctrl.m_sSavePath + "\\" + m_ctrl.m_sOriginResultDataFolder, "*M.txt").Single();
            Assert.True(m_ctrl.readResultJson_OriginData_Dictionary(sRecord));
            // Reading the record back refills the mapping dictionary, keyed by distance.
            Assert.Equal(new[] { "1.5 2100", "3 2600" }, m_ctrl.m_dicFocusMappingTbl.OrderBy(kv => kv.Key).Select(kv => kv.Key + " " + kv.Value).ToArray());
        }

        [Fact]
        public void AddingLensDataFromHistoryCalibratesAnotherLensAndExportsANewRecordWithBoth()
        {
            // An earlier multi-lens record with one result and one mapping entry (1.2 → 1800) is
            // written first, so the history page has something to add to.
            string sFolder = m_ctrl.m_sSavePath + "\\" + m_ctrl.m_sOriginResultDataFolder;
            string sOld = m_sTitle + "2024-03-12-14.05.33";
            string sFile = Path.Combine(sFolder, sOld + "M.txt");
            m_ctrl.m_dicCR.TryAdd(sOld, makeResult(100, 0.8));
            m_ctrl.m_dicFocusMappingTbl[1.2] = 1800;
            m_ctrl.writeResultJson_OriginData_MultiLens(sFile);

            using (var pg = new pgCalibrationHistory(true))
            {
                string sDone = null;
                answering(new Dictionary<Type, Action<Form>>
                {
                    { typeof(DlgAddLensData), dlg => call(dlg, "M_btnStart_MouseClick", dlg, m_eClick) },
                    { typeof(DortaRen.DlgResetEncoder), dlg => call(dlg, "M_btnOK_MouseClick", dlg, m_eClick) },
                    { typeof(pgContinueCalib), frm => { sDone = field<CsView.VPSecondaryBtn>(frm, "m_btnDone").Text; adjustAndContinue(frm); } },
                    { typeof(DlgRemindAdjEnc), m_fnStartOnReminder },
                }, () => call(pg, "pbAdd_MouseClick", pg, m_eClick));
                // nothing added yet: the continue page offers to cancel
                Assert.Equal("Cancel", sDone);
                // The history page closes with Yes after starting the add.
                Assert.Equal(DialogResult.Yes, pg.DialogResult);
            }
            // the sensor size of the record, the capture sent back and restarted by the reminder,
            // then again by the history page
            Assert.True(waitFor(() => m_main.m_lsMsg.Count >= 5));
            Assert.Equal(new[] { "10/0", "27/24", "27/25", "25/0", "25/0" }, m_main.m_lsMsg);
            // The record picked in the history becomes the one the export builds on.
            Assert.Equal(sFile, m_ctrl.m_sSelectFilePathFromHistory);

            // the capture's calibration of the new lens
            loadResult(makeResult(900, 1.6));
            // Writing the new result lists its key in m_lssAddExtractLensCR, exactly one of them
            // here.
            m_ctrl.writeResultJson_OriginData();
            string sNew = m_ctrl.m_lssAddExtractLensCR.Single();

            // Exporting with the history path clears the add-from-history flag and writes a second
            // "*M.txt" record.
            export(m_ctrl.m_sSelectFilePathFromHistory);
            Assert.False(m_ctrl.m_bAddFromHistory);
            string sRecord = Directory.GetFiles(sFolder, "*M.txt").Single(f => f != sFile);
            Assert.True(m_ctrl.readResultJson_OriginData_Dictionary(sRecord));
            // The new record holds both the old and the new result, and also the old mapping
            // entry.
            Assert.Equal(new[] { sOld, sNew }, m_ctrl.m_dicCR.Keys.OrderBy(k => k).ToArray());
            Assert.Equal(900, m_ctrl.m_dicCR[sNew].m_dZoomEncoder);
            Assert.Equal(1800, m_ctrl.m_dicFocusMappingTbl[1.2]);
        }
    }
}
