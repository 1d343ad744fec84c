/*
 * Starts the tool as a single running copy and runs a calibration on a worker thread behind a
 * progress dialog. Main looks for other processes with this process's name, brings their windows
 * forward and exits if more than one copy is running; otherwise it shows the main form modally.
 * DlgCalibration starts CaliThread through the shared Program.m_ctrl and reads the user-defined
 * window messages the thread posts back. The thread posts END or ABORT first, then TERMINATE, and
 * the dialog turns these into its DialogResult. PreviewCallback queues DeckLink frames for a
 * renderer, and RoundPictureBox tracks a hover state for repainting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;
using Emgu.CV;
using Emgu.CV.Structure;
using Emgu.CV.Util;
using System.Drawing;
using System.Globalization;
using AForge.Video.DirectShow;
using static CsFont.PrivateFont;

namespace VPTool
{
    // Callback class for decklink video capture
    public class PreviewCallback : DeckLinkAPI.IDeckLinkScreenPreviewCallback
    {
        // Queue that holds the incoming video data
        public System.Collections.Concurrent.ConcurrentQueue<DeckLinkAPI.IDeckLinkVideoFrame> DeckLinkFrameQueue
            = new System.Collections.Concurrent.ConcurrentQueue<DeckLinkAPI.IDeckLinkVideoFrame>();
        public event EventHandler RenderFrame;

        /// <summary>
        /// Null frames are dropped before they reach the queue or the event. Each accepted frame is
        /// enqueued before RenderFrame fires, so a handler can already dequeue it.
        /// </summary>
        void DeckLinkAPI.IDeckLinkScreenPreviewCallback.DrawFrame(DeckLinkAPI.IDeckLinkVideoFrame theFrame)
        {
            if (theFrame == null)
                return;

            DeckLinkFrameQueue.Enqueue(theFrame);

            RenderFrame?.Invoke(this, EventArgs.Empty);
            // Memory pressure is reported as row bytes times height; a frame with 7680-byte rows
            // and 1080 rows adds 8,294,400 bytes.
            GC.AddMemoryPressure(theFrame.GetRowBytes() * theFrame.GetHeight());
        }
    }

    // Main program
    internal class Program
    {
        /// <summary>
        /// This single Control instance is shared by Main, the calibration dialog and CaliThread:
        /// threads start and abort through it, calibration results are stored on it, and errors are
        /// logged through it.
        /// </summary>
        public static Control m_ctrl = new Control();
        // the product name the pages compare Application.ProductName with
        public const string STR_PROD_NAME_VP = "VPTool";

        [DllImport("USER32.DLL")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        [MTAThread]
        // main function
        static void Main(string[] args)
        {
            try
            {
                // This fixes number and date formatting on the main thread to en-US, whatever
                // locale the machine uses.
                CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("en-US");

                string sProcName = System.Diagnostics.Process.GetCurrentProcess().ProcessName;

                // cnt counts every process with this name, the current one included, so a count of
                // 1 means only this copy is running; SetForegroundWindow is called on each match,
                // this one too.
                int cnt = 0;
                Process[] processes = Process.GetProcesses();
                foreach (Process process in processes)
                {
                    // A process that ended since the list was taken has no name to read any more
                    // (Mono throws where Windows keeps the name from the list).
                    string sName;
                    try { sName = process.ProcessName; }
                    catch (InvalidOperationException) { continue; }

                    if (sName == sProcName)
                    {
                        SetForegroundWindow(process.MainWindowHandle);    //기존 창을 활성화 시킨다.
                        cnt++;
                    }
                }

                // With an earlier copy running, cnt is 2 and Main returns before any form is
                // created, leaving that copy's window brought forward.
                if (cnt > 1)
                {
                    return;
                }

                var privateFont = new CsFont.PrivateFont();
                m_ctrl.EnableFirewall();
                var form = new pgCCTMain();
                form.Size = new Size(1800, 1000);
                // ShowDialog blocks until the main form closes, and Main then returns, which ends
                // the program.
                form.ShowDialog();
            }
            catch (Exception e)
            {
                // Any exception from startup or from the main form's lifetime is logged under
                // "Program" instead of escaping Main.
                m_ctrl.FormatLine("Program", e.ToString());
                Thread.Sleep(100);
            }       
        }
    }

    public class DlgCalibration : CsView.ProgDlg
    {
        /// <summary>
        /// Start time of the calibration, set once in init; every timer stage and the progress
        /// value are measured from it.
        /// </summary>
        private DateTime m_dtUpdate;
        private System.Windows.Forms.Timer m_tmProcTm;

        /// <summary>
        /// The timer is started and the start time recorded before the thread starts. The thread
        /// receives this dialog's handle, so its messages arrive in DefWndProc below.
        /// </summary>
        public override void init()
        {
            base.init();
            m_tmProcTm = new System.Windows.Forms.Timer();
            m_tmProcTm.Interval = 100;
            m_tmProcTm.Tick += M_tmProcTm_Tick;
            m_tmProcTm.Start();

            m_dtUpdate = DateTime.Now;
            m_thread = Program.m_ctrl.startThreadCali(this.Handle);
            m_thread.cmd(1, (int)CsMod.ConstDef.CMD_THREAD.THREAD_CALI);
        }

        /// <summary>
        /// Runs every 100 ms. The branches are tested from the longest elapsed time down, so only
        /// one runs per tick. After 5 minutes the calibration is reported as failed and the dialog
        /// closes with Cancel. The 2 s, 4 s and 30 s stages all set the same longer wait text.
        /// </summary>
        private void M_tmProcTm_Tick(object sender, EventArgs e)
        {
            if ((DateTime.Now - this.m_dtUpdate).TotalMinutes > 5d)
            {
                this.m_tmProcTm.Stop();
                CustomMessageBox.ShowMessage("Calibration Failed!", MessageBoxButtons.OK, "",
                    "", "");
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
            else if ((DateTime.Now - this.m_dtUpdate).TotalSeconds > 30.0)
            {
                this.m_dicLang["Please wait."] = "This might take a few minutes. Please wait.";
                this.m_objMsg.m_sVal = "This might take a few minutes. Please wait.";
                this.Invalidate();
            }
            else if ((DateTime.Now - this.m_dtUpdate).TotalSeconds > 4.0)
            {
                this.m_dicLang["Please wait."] = "This might take a few minutes. Please wait.";
                this.m_objMsg.m_sVal = "This might take a few minutes. Please wait.";
                this.Invalidate();
            }
            else if ((DateTime.Now - this.m_dtUpdate).TotalSeconds > 2.0)
            {
                this.m_dicLang["Please wait."] = "This might take a few minutes. Please wait.";
                this.m_objMsg.m_sVal = "This might take a few minutes. Please wait.";
                this.Invalidate();
            }
            // Progress grows linearly over 180 seconds and is capped at 99: at 90 s it is 50, and
            // at 180 s or later it stays at 99. Only a successful END message sets 100.
            this.m_prog.m_nProg = Math.Min(99, (int)(((DateTime.Now - this.m_dtUpdate).TotalSeconds / 180.0) * 100.0));
            this.m_prog.Invalidate();
        }

        /// <summary>
        /// Only an OK result from the confirmation box stops the calibration; any other result
        /// leaves it running. Stopping aborts the dialog's thread, sets Cancel and stops the timer
        /// so progress freezes, then aborts the calibration thread held by m_ctrl.
        /// </summary>
        public override void OnClickCancel(object sender, EventArgs e)
        {
            string title = "Stop calibration?";
            string msg = "If you stop the calibration process now, you'll have to start over from the beginning. Stop now?";
            DialogResult result = CustomMessageBox.ShowMessage( msg, MessageBoxButtons.OKCancel, title, "Cancel", "Stop");
            if (result != DialogResult.OK) return;

            abortThread();
            this.DialogResult = DialogResult.Cancel;
            this.m_tmProcTm.Stop();
            Program.m_ctrl.abortThreadCali();
        }

        protected override void DefWndProc(ref Message m)
        {
            long wParam = m.WParam.ToInt64();
            long lParam = m.LParam.ToInt64();

            // Only messages with the user-defined id are handled here, with wParam giving the
            // message kind and lParam the command code; every other message goes to the base
            // handler.
            if (m.Msg == CsMod.ConstDef.nIdMsgUserDef)
            {
                if (wParam == (int)CsMod.ConstDef.MSG_THREAD.MSG_THREAD_GRAPHIC_DRAW)
                {
                    this.Invalidate();
                }
                else if (wParam == (int)CsMod.ConstDef.MSG_THREAD.MSG_THREAD_TERMINATE)
                {
                    // The terminate message sets OK unless an abort message has already set
                    // Cancel; it always arrives last.
                    if (this.DialogResult != DialogResult.Cancel)
                        this.DialogResult = DialogResult.OK;
                }
                else if (wParam == (int)CsMod.ConstDef.MSG_THREAD.MSG_THREAD_END)
                {
                    // END stops the timer so progress stops climbing. Only the done code lifts
                    // progress to 100; a failed calibration arrives as ABORT instead.
                    this.m_tmProcTm.Stop();
                    if (lParam == (int)CsMod.ConstDef.CMD_THREAD.THREAD_CALI_DONE)
                    {
                        this.m_prog.m_nProg = 100;
                        this.m_prog.Invalidate();
                    }
                }
                else if (wParam == (int)CsMod.ConstDef.MSG_THREAD.MSG_THREAD_ABORT)
                {
                    // ABORT stops the timer, aborts the calibration thread and sets Cancel, which
                    // the later TERMINATE message leaves unchanged.
                    this.m_tmProcTm.Stop();
                    Program.m_ctrl.abortThreadCali();
                    this.DialogResult = DialogResult.Cancel;
                }
                else
                {
                    // Any other message kind restores the text stored under "Please wait."; after
                    // the 2-second stage this is the longer wait text.
                    this.m_objMsg.m_sVal = this.m_dicLang["Please wait."];
                }
            }
            else base.DefWndProc(ref m);
        }

        /// <summary>
        /// This runs however the dialog closes. The null check covers a close before init created
        /// the timer, and a dialog closed without a result is reported as Cancel.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            this.m_tmProcTm?.Stop();
            Program.m_ctrl.abortThreadCali();
            if (this.DialogResult == DialogResult.None)
                this.DialogResult = DialogResult.Cancel;
        }
    }

    public class CaliThread : CsMod.CsThread
    {
        // value of the idle key (enCmdType.ctPut): NOP runs the calibration
        public enum enSwitchItems { Calibration = CsMod.ConstDef.EnumCmd.NOP }

        public CaliThread() : base() { }

        /// <summary>
        /// The order of messages is fixed: END or ABORT first, then TERMINATE, then the thread
        /// aborts itself through m_ctrl. The exception path follows the same order, so the dialog's
        /// rule that TERMINATE arrives last holds on every path.
        /// </summary>
        public override void run()
        {
            try
            {
                string sPoseFile = Program.m_ctrl.m_sSavePath + "//" + Program.m_ctrl.m_sPoseFileName;
                // Without a pose file, no calibration runs, and ABORT is posted so the dialog ends
                // with Cancel.
                if (File.Exists(sPoseFile))
                {
                    // Actual calibration
                    Program.m_ctrl.m_nCalibErr = Program.m_ctrl.DoCalibration_v13(sPoseFile);
                    // Files are organized whatever error code the calibration returned, before the
                    // result is reported.
                    Program.m_ctrl.organizeFiles();

                    // Every error code other than NONE is posted as ABORT and leads to Cancel.
                    // NONE posts END with the done code, which sets progress to 100, and the
                    // TERMINATE that follows then sets OK.
                    if (Program.m_ctrl.m_nCalibErr != (int)Control.CALIB_ERR.CALIB_ERR_NONE)
                        notifyObs((int)CsMod.ConstDef.MSG_THREAD.MSG_THREAD_ABORT, (int)CsMod.ConstDef.CMD_THREAD.THREAD_CALI);
                    else
                        notifyObs((int)CsMod.ConstDef.MSG_THREAD.MSG_THREAD_END, (int)CsMod.ConstDef.CMD_THREAD.THREAD_CALI_DONE);
                }
                else
                {
                    notifyObs((int)CsMod.ConstDef.MSG_THREAD.MSG_THREAD_ABORT, (int)CsMod.ConstDef.CMD_THREAD.THREAD_CALI_DONE);
                }

                // The done code is stored in m_dic[0] and then sent with TERMINATE.
                m_dic[0] = (int)CsMod.ConstDef.CMD_THREAD.THREAD_CALI_DONE;
                this.notifyObs((int)CsMod.ConstDef.MSG_THREAD.MSG_THREAD_TERMINATE, m_dic[0]);
                Program.m_ctrl.abortThreadCali();
            }
            catch (Exception e)
            {
                Program.m_ctrl.FormatLine("CaliThread", e.ToString());
                notifyObs((int)CsMod.ConstDef.MSG_THREAD.MSG_THREAD_ABORT, (int)CsMod.ConstDef.CMD_THREAD.THREAD_CALI_DONE);

                m_dic[0] = (int)CsMod.ConstDef.CMD_THREAD.THREAD_CALI_DONE;
                this.notifyObs((int)CsMod.ConstDef.MSG_THREAD.MSG_THREAD_TERMINATE, m_dic[0]);
                Program.m_ctrl.abortThreadCali();
            }
        }
    }

    /////////////////////////////////////////////////////////////
    // Custom UI Classes
    /////////////////////////////////////////////////////////////
    class RoundPictureBox : PictureBox
    {
        [System.Runtime.InteropServices.DllImport("Gdi32.dll")]
        private static extern IntPtr CreateRoundRectRgn(
            int nLeftRect,     // x-coordinate of upper-left corner
            int nTopRect,      // y-coordinate of upper-left corner
            int nRightRect,    // x-coordinate of lower-right corner
            int nBottomRect,   // y-coordinate of lower-right corner
            int nWidthEllipse, // width of ellipse
            int nHeightEillipse// height of ellipse
        );

        /// <summary>
        /// Current button state; it starts as normal and changes only through setCurStat.
        /// </summary>
        public int m_nStat;
        public int m_nPreStat = -1;

        public Image m_imgNorm = null;
        public Image m_imgHover = null;
        public Image m_imgPress = null;
        public Image m_imgDsbl = null;

        private bool m_bEnable = true;

        public bool bEnable
        {
            get
            {
                return m_bEnable;
            }
            set
            {
                m_bEnable = value;
            }
        }

        public FlatStyle FlatStyle
        {
            set
            {

            }
        }

        public RoundPictureBox()
        {
            m_nStat = (int)CsMod.ConstDef.PIC_BTN_STAT.PIC_BTN_NORM;

            this.MouseEnter += new EventHandler(OnMouseEnter);
            this.MouseLeave += new EventHandler(OnMouseLeave);
            this.BackColor = Color.Transparent;
            SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.BringToFront();
        }

        private void OnMouseEnter(object sender, EventArgs e)
        {
            if (setCurStat((int)CsMod.ConstDef.PIC_BTN_STAT.PIC_BTN_HOVER))
                this.Invalidate();
        }
        private void OnMouseLeave(object sender, EventArgs e)
        {
            if (setCurStat((int)CsMod.ConstDef.PIC_BTN_STAT.PIC_BTN_NORM))
                this.Invalidate();
        }

        /// <summary>
        /// Returns true only when the state actually changes, so the mouse handlers repaint only
        /// then; a second MouseEnter while already hovering returns false and causes no repaint.
        /// </summary>
        public bool setCurStat(int nStat)
        {
            if (m_nStat != nStat)
            {
                m_nStat = nStat;
                return true;
            }
            return false;
        }
    }
}
