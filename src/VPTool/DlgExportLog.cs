/*
 * Exports calibration diagnostics as a timestamped zip while a wait dialog runs. DlgExportLog
 * starts ExportLogThread through Program.m_ctrl with its window handle, then reacts to the
 * user-defined window messages the thread posts: wParam 0 closes with OK, 26 closes with Cancel,
 * 29 is ignored, and any other code resets the wait text. Progress does not come from messages; a
 * 100 ms timer polls Program.m_ctrl.m_nDownloadProgress instead. ExportLog gathers logs, images
 * and data folders into a staging folder, zips it and deletes the staging copy.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CsView;
using CsMod;
using System.IO;
using System.IO.Compression;
using VPTool;

namespace VPTool
{
    public class DlgExportLog : UpdateProg_2Dlg
    {
        private DateTime m_dtUpdate;

        Timer m_tmProcTm;
        /// <summary>
        /// Neither parameter is read. base.init() runs before the title and timer are set up. The
        /// thread gets this.Handle so its notifyObs calls arrive in DefWndProc below, and cmd(1,
        /// 14) then sets it running.
        /// </summary>
        public void init(bool bHasChked = false, bool bAutoChk = false)
        {
            base.init();
            m_objTitle.m_sVal = "Exporting log...";
            m_tmProcTm = new System.Windows.Forms.Timer();
            m_tmProcTm.Interval = 100;
            m_tmProcTm.Tick += new System.EventHandler(M_tmProcTm_Tick);

            m_tmProcTm.Start();
            m_dtUpdate = DateTime.Now;
            m_thread = Program.m_ctrl.startThreadExportLog(this.Handle);
            m_thread.cmd(1, 14);
            this.Size = new Size(460, 200);

        }

        private void M_tmProcTm_Tick(object sender, EventArgs e)
        {
            // Capped at 99 so the bar never looks complete before the thread reports wParam 0; a
            // reported 100 shows as 99.
            m_prog.m_nProg = Math.Min(99, Program.m_ctrl.m_nDownloadProgress);
            m_prog.Invalidate();
            Invalidate();
        }

        /// <summary>
        /// No confirmation is asked here. The dialog's thread reference is dropped, the poll timer
        /// stops, and the controller's export thread is aborted.
        /// </summary>
        public override void OnClickCancel(object sender, EventArgs e)
        {
            abortThread();
            DialogResult = DialogResult.Cancel;
            m_tmProcTm.Stop();
            Program.m_ctrl.abortThreadExportLog();
        }
        //bind win32 message
        protected override void DefWndProc(ref System.Windows.Forms.Message m)
        {
            Int64 wParam = (Int64)m.WParam;
            // User-defined messages are handled entirely here, and base.DefWndProc is not reached
            // for them, so the base class's code-32 progress handling never runs. On success the
            // thread sends 2 and then 0. Code 2 falls to the last branch and sets the wait text
            // just before code 0 closes with OK. On failure it sends 26, which closes with Cancel.
            if (m.Msg == ConstDef.nIdMsgUserDef)
            {
                if (wParam == 29) { }
                else if (wParam == 0)
                {
                    m_tmProcTm.Stop();
                    Program.m_ctrl.abortThreadExportLog();
                    DialogResult = DialogResult.OK;
                    Close();
                }
                else if (wParam == 26)
                {
                    m_tmProcTm.Stop();
                    Program.m_ctrl.abortThreadExportLog();
                    DialogResult = DialogResult.Cancel;
                    Close();
                }
                else
                {
                    m_objMsg.m_sVal = m_dicLang["Please wait."];
                }
            }
            else
                base.DefWndProc(ref m);
        }

        /// <summary>
        /// Every close resets the bar to 0 and aborts the controller's export thread, whichever
        /// path led to it.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            m_prog.m_nProg = 0;
            Program.m_ctrl.abortThreadExportLog();
        }

    }

    public class ExportLogThread : CsThread
    {
        // the idle key that the dialog sets to NOP (14) to run
        public enum CommandList { CMD_RUN = ConstDef.en_f.SUB }

        public ExportLogThread()
        {

        }

        public override void run()
        {
            // Success reports code 2 and failure code 26. Either way, slot 0 is set to 15 and
            // reported as code 0, then the controller is asked to abort this thread. The exception
            // branch reports 26 and sets slot 0 but posts no code 0.
            try
            {
                if (ExportLog())
                {
                    notifyObs(2, 15);
                }
                else
                {
                    notifyObs(26, 15);
                }
                m_dic[0] = 15;
                notifyObs(0, m_dic[0]);
                Program.m_ctrl.abortThreadExportLog();
            }
            catch (Exception ex)
            {
                Program.m_ctrl.FormatLine("ExportLogThread", ex.ToString());
                notifyObs(26, 15);
                m_dic[0] = 15;
                Program.m_ctrl.abortThreadExportLog();
            }

        }

        /// <summary>
        /// Any exception is logged by message and turned into false. Files already copied by then
        /// stay in the staging folder.
        /// </summary>
        public bool ExportLog()
        {
            try
            {
                // The 14-digit local timestamp makes each staging folder and zip name unique per
                // second.
                string date = DateTime.Now.ToString("yyyyMMddHHmmss");
                string appFile = Program.m_ctrl.m_sSavePath + Program.m_ctrl.m_sExportLog;
                string copyFile = appFile + "\\ExportCalibrationLog_" + date;
                string calibLogFile = Program.m_ctrl.m_sSavePath + "\\" + Program.m_ctrl.m_sSaveCalibLog;
                string generalLogFile = copyFile + "\\CalibrationLog.txt";
                string rawDataFile = copyFile + "\\Calibration_Raw_Data.csv";
                string originResultDataFile = Program.m_ctrl.m_sSavePath + "\\" + Program.m_ctrl.m_sOriginResultDataFolder;
                string oriCurveDataFile = Program.m_ctrl.m_sSavePath + "\\" + Program.m_ctrl.m_sUEOriginCurve;

                // Only files directly in the export folder are deleted, so earlier zips are
                // removed; subfolders are left in place.
                if (!Directory.Exists(appFile))
                    Directory.CreateDirectory(appFile);
                else
                {
                    // delete zip file
                    foreach (string file in Directory.GetFiles(appFile))
                    {
                        File.Delete(file);
                    }
                }

                Directory.CreateDirectory(copyFile);

                // copy calibration log
                if (Directory.Exists(calibLogFile))
                {
                    // Copies are top-level only. The target path replaces the source folder prefix
                    // with the staging folder, so <save>\<calibLog>\a.txt becomes
                    // <copyFile>\a.txt, overwriting if present.
                    foreach (string file in Directory.GetFiles(calibLogFile))
                    {
                        File.Copy(file, file.Replace(calibLogFile, copyFile), true);
                    }
                }
                 string imgFile = Program.m_ctrl.m_sSavePath + "\\" + Program.m_ctrl.m_sSaveCalibPic;
                 int k = 0;
                if (Directory.Exists(imgFile))
                {
                    foreach (string file in Directory.GetFiles(imgFile))
                    {
                        // This is a case-sensitive substring test, so names such as X.JPG or
                        // a.jpg.bak take the non-JPEG branch.
                        if (!file.Contains(".jpg"))
                        {
                            // Only one file becomes the CSV: the first non-JPEG, replaced by the
                            // capture's own raw-data CSV when that comes later.
                            if (!File.Exists(rawDataFile) || Path.GetFileName(file) == Program.m_ctrl.m_sPoseFileName)
                                File.Copy(file, rawDataFile, true);
                        }
                        else
                        {
                            // JPEGs get sequential names 0.jpg, 1.jpg, … in the order GetFiles
                            // returns them, so original names are not kept; k counts them.
                            Program.m_ctrl.CompressImage(file, copyFile + "//" + k + ".jpg", 90, 300, true);

                            k++;
                        }
                    }
                    if (k == 0)
                        Program.m_ctrl.FormatLine("ExportLog", "There is no pic");

                    System.Threading.Thread.Sleep(100);
                }

                // copy general log file
                File.Copy(Program.m_ctrl.m_sExceptionLogPath, generalLogFile);

                // copy origin data
                Directory.CreateDirectory(copyFile + "\\" + Program.m_ctrl.m_sOriginResultDataFolder);
                // The target subfolders are created even when the source folder is missing, so the
                // zip always holds both folders, possibly empty.
                if (Directory.Exists(originResultDataFile))
                {
                    foreach (string file in Directory.GetFiles(originResultDataFile))
                    {
                        File.Copy(file, file.Replace(originResultDataFile, copyFile + "\\" + Program.m_ctrl.m_sOriginResultDataFolder), true);
                    }
                }
                // copy origin curve data
                Directory.CreateDirectory(copyFile + "\\" + Program.m_ctrl.m_sUEOriginCurve);
                if (Directory.Exists(oriCurveDataFile))
                {
                    foreach (string file in Directory.GetFiles(oriCurveDataFile))
                    {
                        File.Copy(file, file.Replace(oriCurveDataFile, copyFile + "\\" + Program.m_ctrl.m_sUEOriginCurve), true);
                    }
                }
                // The zip is written beside the staging folder with .zip appended, before that
                // folder is removed. CreateFromDirectory throws if the zip path exists, which the
                // clearing step and the timestamped name avoid.
                ZipFile.CreateFromDirectory(copyFile, copyFile + ".zip");
                Directory.Delete(copyFile, true);

                return true;
            }
            catch (Exception ex)
            {
                Program.m_ctrl.FormatLine("ExportLog", ex.Message);
                return false;
            }
        }

    }
}
