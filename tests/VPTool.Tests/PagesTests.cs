/*
 * Drives the export, failure, delete and history dialogs against the shared Program.m_ctrl.
 * Results built by makeResult are put into m_dicCR and loaded as a finished calibration leaves
 * them. Then a page is created, and its private handlers are invoked through call and field, with
 * answering closing or confirming any dialog a handler opens. Files are written to the
 * controller's export and save folders and read back, so the checks cover what a later run would
 * see: the exported lens files, the rewritten or deleted lens record, and the history list.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using Xunit;
using static VPTool.Tests.TestUi;

namespace VPTool.Tests
{
    // The pages share Program.m_ctrl, so these tests run one at a time.
    [Collection("Program.m_ctrl")]
    public class PagesTests : ProgramCtrlTest
    {
        /// <summary>
        /// Prefix of every result key and record file name.
        /// </summary>
        private readonly string m_sTitle = Program.m_ctrl.m_sOriginResultTitle;

        public PagesTests()
        {
            startWithoutResults();
        }

        // Loads one result the way a finished single-lens calibration leaves it in Control.
        private void loadSingleResult(CalibrationResult cr)
        {
            // A new dictionary replaces any result left by an earlier load, so this is the only
            // key present.
            m_ctrl.m_dicCR = new ConcurrentDictionary<string, CalibrationResult>();
            // The key is the title prefix plus a time stamp, the same form the record files are
            // named with.
            m_ctrl.m_dicCR.TryAdd(m_sTitle + "2024-03-12-14.05.33", cr);
            loadResult(cr);
        }

        [Fact]
        public void ExportWritesUnrealLensFileAndAximmetryXmlFromTheResult()
        {
            string sExportDir = m_ctrl.m_sExportLensFilePath;
            CalibrationResult cr = makeResult(120, 0.88);
            loadSingleResult(cr);
            // Exports under the name lensA in the .ulens format; the file lands in the export
            // folder with a prefix for that format.
            export("", "lensA", " .ulens (Unreal 5.1)");

            JObject ulens = JObject.Parse(File.ReadAllText(sExportDir + "\\UE5_1_lensA.ulens"));
            Assert.Equal("36", (string)ulens["sensorDimensions"]["width"]);
            var tables = (JArray)ulens["cameraParameterTables"];
            // The first table row starts with 0 and the zoom encoder 120 that makeResult was
            // given, then the result's normalised fx and fy.
            Assert.Equal("0, 120, " + cr.m_lsNorm_Fxy[0] + ", " + cr.m_lsNorm_Fxy[1], (string)tables[0]["data"]);
            // K1, K2, K3, P1, P2 from OpenCV's k1, k2, p1, p2, k3.
            List<double> d = cr.m_lsDistort;
            // With d = [k1, k2, p1, p2, k3], the row holds d[0], d[1], d[4], d[2], d[3].
            Assert.Equal(string.Join(", ", 0, 120, d[0], d[1], d[4], d[2], d[3]), (string)tables[3]["data"]);

            // The export resets the calibration, so the result is loaded again. Into a folder that
            // is gone, the export says it failed and the dialog stays open.
            m_ctrl.m_sExportLensFilePath = sExportDir + "\\gone";
            loadSingleResult(makeResult(120, 0.88));
            using (var pg = new pgDataExport(""))
            {
                field<CustomTextBox>(pg, "m_txtFileName").Text = "lensA";
                field<Button>(pg, "m_btnFileFormat").Text = " .ulens (Unreal 5.1)";
                // Closes the message box the failed export shows and returns every form that
                // appeared, so a second box or none fails the check below.
                List<Form> lsShown = answering(new Dictionary<Type, Action<Form>> { { typeof(CustomMessageBoxOk), frm => frm.Close() } },
                    () => call(pg, "M_btnExport_Click", pg, EventArgs.Empty));
                Assert.Single(lsShown);
                // The dialog result stays unset, which keeps the export dialog open.
                Assert.NotEqual(DialogResult.OK, pg.DialogResult);
            }

            m_ctrl.m_sExportLensFilePath = sExportDir;
            // Back to the real folder with a fresh result for the XML export.
            loadSingleResult(makeResult(120, 0.88));
            export("", "lensA", " .xml (Aximmetry)");

            XElement desc = XDocument.Parse(File.ReadAllText(sExportDir + "\\Aximmetry_lensA.xml")).Root;
            Assert.Equal("36", (string)desc.Attribute("SensorWidth"));
            XElement item = desc.Element("Items").Element("item");
            // 24.5.ToString() formats in the current culture, so the check also holds where a
            // decimal comma is used.
            Assert.Equal(24.5.ToString(), (string)item.Attribute("FocalLength"));
            // The aspect is 3840 / 2160, about 1.778, formatted the same way.
            Assert.Equal((3840.0 / 2160).ToString(), (string)item.Attribute("Aspect"));
            // Only the first two distortion values, k1 and k2, go into the radial attribute.
            Assert.Equal(d[0] + ", " + d[1], (string)item.Attribute("Radial"));
        }

        [Fact]
        public void CalibrationFailedTriesAgainAfterAProcessingErrorAndStopsTheCaptureOnOk()
        {
            // Stands in for the main page: its handle receives the messages the failure page
            // sends, recorded in m_lsMsg.
            using (var main = new MainPageMessages())
            {
                m_ctrl.m_handleMainPg = main.Handle;
                // Error 2 offers "Try again"; error 14 offers only "OK".
                foreach (int nErr in new[] { 2, 14 })
                {
                    m_ctrl.m_nCalibErr = nErr;
                    using (var pg = new pgCalibFailed())
                    {
                        var btn = field<CsView.VPPrimaryBtn>(pg, "m_btnOk");
                        Assert.Equal(nErr == 2 ? "Try again" : "OK", btn.Text);
                        call(pg, "M_btnOk_MouseClick", btn, null);
                    }
                }
                // The messages may arrive after the clicks return, so the test waits up to 2 s for
                // both; if they never come, it is the equality below that fails, not the wait.
                waitFor(() => main.m_lsMsg.Count >= 2, 2000);
                // 25/0 starts the capture again, 25/14 stops it
                Assert.Equal(new[] { "25/0", "25/14" }, main.m_lsMsg);
            }
        }

        [Fact]
        public void DataExportRefusesEmptyInvalidOrTakenFileNames()
        {
            // A file named the way the .ulens export of "taken" would be, so that name counts as
            // taken.
            File.WriteAllText(m_ctrl.m_sExportLensFilePath + "\\UE5_1_taken.ulens", "{}");
            using (var pg = new pgDataExport(""))
            {
                // shown, so that the error label's Visible tells what the user sees
                pg.Show();
                var txt = field<CustomTextBox>(pg, "m_txtFileName");
                var btnExport = field<CsView.VPPrimaryBtn>(pg, "m_btnExport");
                var lblErr = field<Label>(pg, "m_lblFileNameErr");
                // Sets the text and raises the change handler by hand, since the check runs in
                // that handler.
                Action<string> type = s => { txt.Text = s; call(pg, "M_txtFileName__TextChanged", txt, EventArgs.Empty); };

                // A good name is still refused until a format is picked.
                type("lensA");
                Assert.False(btnExport.Enabled);

                // The format button's text is the picked format; setting it does not re-run the
                // check, so the name is typed again.
                field<Button>(pg, "m_btnFileFormat").Text = " .ulens (Unreal 5.1)";
                type("lensA");
                Assert.True(btnExport.Enabled);

                // Path.GetInvalidFileNameChars decides; "/" is refused on every system.
                type("lens/A");
                Assert.False(btnExport.Enabled);
                Assert.True(lblErr.Visible);
                Assert.StartsWith("These characters are not allowed", lblErr.Text);

                type("taken");
                Assert.False(btnExport.Enabled);
                Assert.Equal("File already exists", lblErr.Text);

                // closing the dialog ends its format list thread
                pg.Close();
                Assert.True(waitFor(() => field<Task>(pg, "m_taskUpdateFormat").IsCompleted));
            }
            // A second dialog checks an empty name with a format picked; it is not shown, so only
            // Enabled is checked.
            using (var pg = new pgDataExport(""))
            {
                field<Button>(pg, "m_btnFileFormat").Text = " .ulens (Unreal 5.1)";
                var txt = field<CustomTextBox>(pg, "m_txtFileName");
                txt.Text = "";
                call(pg, "M_txtFileName__TextChanged", txt, EventArgs.Empty);
                Assert.False(field<CsView.VPPrimaryBtn>(pg, "m_btnExport").Enabled);
            }
        }

        // Ticks the row of sKey (and the focus row of sFocus) in pgDeleteLens and confirms the
        // delete dialog.
        private static void deleteLens(string sFile, string sKey, string sFocus = null)
        {
            using (var pg = new pgDeleteLens(sFile))
            {
                // Finds the lens row by its dictionary key; Single throws if the key is missing or
                // appears twice.
                strLensFile row = field<List<strLensFile>>(pg, "m_lsStrLensFile").Single(x => x.sDicKey == sKey);
                call(pg, "M_pbChk_MouseClick", row.pbCheckbox, m_eClick);
                if (sFocus != null)
                {
                    List<strLensFile> lsFocus = field<List<strLensFile>>(pg, "m_lsStrFocusMapping");
                    // every focus row has its box in the left column
                    Assert.Single(lsFocus.Select(x => x.pbCheckbox.Left).Distinct());
                    // The focus row is found by its focus text, for example "1.2".
                    PictureBox pbFocus = lsFocus.Single(x => x.lblInputFocus.Text == sFocus).pbCheckbox;
                    call(pg, "M_pbChkF_MouseClick", pbFocus, m_eClick);
                }
                // Answers the delete dialog with OK when it opens during the click.
                answering<DlgDeleteCalibFile>(dlg => dlg.DialogResult = DialogResult.OK, () => call(pg, "M_btnDelete_MouseClick", pg, m_eClick));
                Assert.Equal(DialogResult.OK, pg.DialogResult);
            }
        }

        [Fact]
        public void DeletingLensesRewritesTheRecordAndTheLastOneDeletesIt()
        {
            string sFolder = m_ctrl.m_sSavePath + "\\" + m_ctrl.m_sOriginResultDataFolder;
            Directory.CreateDirectory(sFolder);
            // Multi-lens records end in "M.txt"; the history test below tells the single-lens
            // record apart by that ending.
            string sFile = Path.Combine(sFolder, m_sTitle + "2024-03-12-14.05.33M.txt");
            string sOld = m_sTitle + "2024-03-12-14.05.33", sNew = m_sTitle + "2024-03-12-15.10.00";
            m_ctrl.m_dicCR = new ConcurrentDictionary<string, CalibrationResult>();
            m_ctrl.m_dicCR.TryAdd(sOld, makeResult(100, 0.8));
            m_ctrl.m_dicCR.TryAdd(sNew, makeResult(900, 1.6));
            // Three focus mappings keyed by focus value: 0.5, 1.2 and 3.
            m_ctrl.m_dicFocusMappingTbl[0.5] = 800;
            m_ctrl.m_dicFocusMappingTbl[1.2] = 1800;
            m_ctrl.m_dicFocusMappingTbl[3] = 3200;
            m_ctrl.writeResultJson_OriginData_MultiLens(sFile);

            // The history loads the record before it opens pgDeleteLens.
            Assert.True(m_ctrl.readResultJson_OriginData_Dictionary(sFile));
            // Deletes the older lens and the 1.2 focus mapping, which should leave one lens and
            // two mappings.
            deleteLens(sFile, sOld, "1.2");

            Assert.True(m_ctrl.readResultJson_OriginData_Dictionary(sFile));
            Assert.Equal(new[] { sNew }, m_ctrl.m_dicCR.Keys.ToArray());
            Assert.Equal(900, m_ctrl.m_dicCR[sNew].m_dZoomEncoder);
            // The remaining keys are sorted before the check because dictionary order is not
            // fixed.
            Assert.Equal(new[] { 0.5, 3 }, m_ctrl.m_dicFocusMappingTbl.Keys.OrderBy(d => d).ToArray());

            // With the mappings cleared and the record rewritten, deleting the last lens removes
            // the file itself.
            m_ctrl.m_dicFocusMappingTbl.Clear();
            m_ctrl.writeResultJson_OriginData_MultiLens(sFile);
            Assert.True(m_ctrl.readResultJson_OriginData_Dictionary(sFile));
            deleteLens(sFile, sNew);
            Assert.False(File.Exists(sFile));
        }

        [Fact]
        public void HistoryListsTheRecordsByDayAndShowsTheNewest()
        {
            string sFolder = m_ctrl.m_sSavePath + "\\" + m_ctrl.m_sOriginResultDataFolder;
            Directory.CreateDirectory(sFolder);
            // Two multi-lens records on the same earlier day, the second one the newer.
            foreach (string sName in new[] { "2024-03-12-09.30.00", "2024-03-12-14.05.33" })
            {
                m_ctrl.m_dicCR = new ConcurrentDictionary<string, CalibrationResult>();
                m_ctrl.m_dicCR.TryAdd(m_sTitle + sName, makeResult(300, 1.1));
                m_ctrl.writeResultJson_OriginData_MultiLens(Path.Combine(sFolder, m_sTitle + sName + "M.txt"));
            }
            // Today's single-lens record, as a finished calibration writes it.
            loadSingleResult(makeResult(0, 0.88));
            m_ctrl.writeResultJson_OriginData();
            // The controller names the single-lens file itself, so it is found as the only file
            // without the "M.txt" ending.
            string sToday = Path.GetFileName(Directory.GetFiles(sFolder).Single(f => !f.EndsWith("M.txt")));

            using (var pg = new pgCalibrationHistory(true))
            {
                var labels = field<List<Label>>(pg, "m_lsLblFiles");
                // Labels named "day…" are day headers: today's header, today's record, the earlier
                // day's header, then its two records, newest first.
                Assert.Equal(new[] { DateTime.Now.ToString("yyyy-MM-dd"), "", "2024-03-12", "", "" },
                    labels.Select(l => l.Name.StartsWith("day") ? l.Text : "").ToArray());
                Assert.Equal(new[] { sToday, m_sTitle + "2024-03-12-14.05.33M.txt", m_sTitle + "2024-03-12-09.30.00M.txt" },
                    labels.Where(l => !l.Name.StartsWith("day")).Select(l => Path.GetFileName(l.Name)).ToArray());
                // The fourth label, the newer record of the earlier day, shows its time of day
                // indented.
                Assert.Equal("    2:05 PM", labels[3].Text);
                // The newest record is opened with its values.
                Assert.Equal(0.88.ToString("f15"), field<Label>(pg, "m_lblValFxS").Text);
            }
        }
    }
}
