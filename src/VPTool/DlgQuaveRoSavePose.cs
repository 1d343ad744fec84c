/*
 * Runs a pose-saving worker behind a ProcDlg-based wait dialog. init starts QuaveRoSavePoseThread
 * through Program.m_ctrl with this window's handle. Each run call saves a pose through
 * Program.m_ctrl.QuaveRoSavePose at most once per 10 ms, and a failed save is reported as message
 * 26 followed by 0. The dialog shows the controller's error text on 26 and sets DialogResult to OK
 * on 0.
 */
using System;
using System.Windows.Forms;

using CsMod;
using CsView;
using System.Timers;

namespace VPTool
{
    class DlgQuaveRoSavePose : ProcDlg
    {
        public override void init()
        {
            base.init();
            m_thread = Program.m_ctrl.startThreadQuaveRoSavePose(this.Handle);
            m_thread.cmd(1, 14);
        }
        //override click cancel
        public override void OnClickCancel(object sender, EventArgs e)
        {
            string cancelProc = m_dicLang["Cancel the current process?"];
            DialogResult dr = CustomMessageBox.ShowMessage(cancelProc, MessageBoxButtons.YesNo, "", "", "");
            // The Yes/No answer from CustomMessageBox is compared with OK, so only that result
            // goes on to abort.
            if (dr != System.Windows.Forms.DialogResult.OK) return;
            abortThread();
            DialogResult = DialogResult.Cancel;
            Program.m_ctrl.abortThreadQuaveRoSavePose();
        }
        //bind win32 message
        protected override void DefWndProc(ref System.Windows.Forms.Message m)
        {
            Int64 wParam = (Int64)m.WParam;
            if (m.Msg == ConstDef.nIdMsgUserDef)
            {
                if (wParam == 29)
                {
                    Invalidate();
                }
                else if (wParam == 0)
                {
                    DialogResult = DialogResult.OK;

                }
                else if (wParam == 2) { }
                else if (wParam == 26)
                {
                    CustomMessageBox.ShowMessage("Save failed" + Environment.NewLine + Program.m_ctrl.m_sErrMsg, MessageBoxButtons.OK, "", "", "");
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
        /// Every close aborts the controller's save thread and sets DialogResult to Cancel.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            Program.m_ctrl.abortThreadQuaveRoSavePose();
            DialogResult = DialogResult.Cancel;
        }
    }

    public class QuaveRoSavePoseThread : CsMod.CsThread
    {
        // slot 1 that run checks: 15 stops saving, the dialog sets 14 to run
        public enum CommandList { CMD_RUN = ConstDef.en_f.SUB }

        private DateTime m_dtSaveStamp;
        int m_nSaveInterval = 10;

        public QuaveRoSavePoseThread()
        {
            m_dtSaveStamp = DateTime.Now;
        }

        /// <summary>
        /// When slot 1 equals 15, every call returns at once. Otherwise a save is attempted only
        /// after more than m_nSaveInterval (10) milliseconds since the last attempt. The stamp is
        /// refreshed before saving, so the gap is measured from the start of the previous attempt.
        /// </summary>
        public override void run()
        {
            if (m_dic[1] == 15) return;
            if ((DateTime.Now - m_dtSaveStamp).TotalMilliseconds > m_nSaveInterval)
            {
                m_dtSaveStamp = DateTime.Now;
                if (!Program.m_ctrl.QuaveRoSavePose())
                {
                    notifyObs(26, 15);
                    m_dic[0] = 15;
                    notifyObs(0, m_dic[0]);
                    Program.m_ctrl.abortThreadQuaveRoSavePose();
                }
            }
        }

    }
}
