/*
 * Runs the online update as a step machine: each call of run reads the current step from the STT
 * entry of m_dic, performs it and writes the next step, while DS set to STPPD turns a call into a
 * 5 ms sleep. Steps go from start to internet check, version check, the update-or-skip choice, MSI
 * download, waiting for progress, install and end. Each step reports to observers through
 * notifyObs, with CMD for progress and ERR for failures, and does its work through the shared
 * controller Program.m_ctrl.
 */
using System;

using System.Security;
using System.Threading;
using static VPTool.EN;

namespace VPTool
{
    public class OnlineUpdateThread : CsMod.CsThread
    {
        /// <summary>
        /// When true, a working connection goes straight to the download and skips the version
        /// check.
        /// </summary>
        public bool m_bHasChked = false;
        /// <summary>
        /// Set once the version JSON has been fetched, so later version checks in this thread reuse
        /// m_sCloudVersion without downloading again.
        /// </summary>
        public bool m_bDwdJson = false;

        public OnlineUpdateThread() : base() { }

        // value of the DS key (enCmdType.ctPut): run the check
        public enum enSwitchItems : int
        {
            CheckVersion = CsMod.ConstDef.EnumCmd.NOP
        }

        // step it starts at (enCmdType.ctSet): the check at start-up has found the new version
        // already, so it goes on from the version check to "Update available"; from the button
        // it checks the internet first
        public enum enSetItems : int
        {
            OnlineUpdate_Check = ST.CHK_VRSN,
            OnlineUpdate_UI_Change = ST.CMD_STRT
        }

        public override void run()
        {
            if (m_dic[(int)TC.DS] == (int)DS.STPPD)
                System.Threading.Thread.Sleep(5);
            else
            {
            try
            {
                switch (m_dic[(int)TC.STT])
                {
                    case (int)ST.CMD_STRT: CmdStrt(); break;
                    case (int)ST.CHK_NTNT: ChkInternet(); break;
                    case (int)ST.CHK_VRSN: ChkVersion(); break;
                    case (int)ST.UPD_OR_S: UpdateOrSkip(); break;
                    case (int)ST.DWD_MSI: DownloadMsi(); break;
                    case (int)ST.WAIT_DWD: CmdWait(); break;
                    case (int)ST.INSTL: Install(); break;
                    case (int)ST.ENDPROC: endProc(); break;
                }
            }
            catch (Exception e)
            {
                // The step is not changed here, so the step that threw is the one run again on the
                // next call; its number leads the logged line.
                int stt = m_dic[(int)TC.STT];
                var sOut = stt.ToString() + " = " + e.StackTrace + "::" + e.ToString();
                Program.m_ctrl.FormatLine("OnlineUpdateThread",sOut);
            }
            }
        }
        private void CmdStrt()
        {
            m_dic[(int)TC.STT] = (int)ST.CHK_NTNT;
        }
        private void ChkInternet()
        {
            notifyObs((int)TC.CMD, (int)CMD.BRK);
            System.Threading.Thread.Sleep(1000);
            if (Program.m_ctrl.CheckInternet())
            {
                if (m_bHasChked)
                    m_dic[(int)TC.STT] = (int)ST.DWD_MSI;
                else
                    m_dic[(int)TC.STT] = (int)ST.CHK_VRSN;
            }
            else
            {
                // The step stays CHK_NTNT, so once resumed the connection is checked again; pause
                // comes before the error is reported, as in ChkVersion.
                pause();
                notifyObs((int)TC.ERR, (int)CMD.ERR_NTW);
            }
        }

        private void ChkVersion()
        {
            System.Threading.Thread.Sleep(500);
            try
            {
                if (!m_bDwdJson)
                {
                    // Cleared first, so an empty value afterwards means no version was read and
                    // the step is left unchanged.
                    Program.m_ctrl.m_sCloudVersion = "";
                    Program.m_ctrl.DownloadJsonFromUrl();
                    m_bDwdJson = true;
                }
                if (Program.m_ctrl.m_sCloudVersion!="")
                {
                    if (Program.m_ctrl.CompareVersion(Program.m_ctrl.m_sCloudVersion, true))
                    {
                        m_dic[(int)TC.STT] = (int)ST.UPD_OR_S;
                    }
                    else
                    {
                        // Waits, as for no internet, until the dialog's "up to date" prompt is
                        // closed (DlgOnlineUpdate resumes it), so the end comes after the prompt.
                        pause();
                        notifyObs((int)TC.ERR, (int)CMD.ERR_VER);
                        m_dic[(int)TC.STT] = (int)ST.ENDPROC;
                    }
                }
            }
            catch
            {
                // Any exception from the download or the comparison ends the process without
                // pausing, unlike the up-to-date case.
                notifyObs((int)TC.ERR, (int)CMD.ERR_VER);
                m_dic[(int)TC.STT] = (int)ST.ENDPROC;
            }
        }

        private void UpdateOrSkip()
        {
            Program.m_ctrl.GetFileSizeUrl();
            notifyObs((int)TC.CMD, (int)CMD.DOWN);
            // The next step is set before pause, so resuming goes straight to the download.
            m_dic[(int)TC.STT] = (int)ST.DWD_MSI;
            pause();
        }
        private void DownloadMsi()
        {
            notifyObs((int)TC.CMD, (int)CMD.DWPRG);
            System.Threading.Thread.Sleep(500);
            // On success WAIT_DWD takes over and polls the controller's progress value.
            if (Program.m_ctrl.DownloadMsiFromUrl())
                m_dic[(int)TC.STT] = (int)ST.WAIT_DWD;
            else
            {
                notifyObs((int)TC.ERR, (int)CMD.ERR_DWD);
                m_dic[(int)TC.STT] = (int)ST.ENDPROC;
            }
        }
        private void CmdWait()
        {
            // Only an exact 100 moves on; until then each call checks again and the step stays
            // WAIT_DWD.
            if (Program.m_ctrl.m_nDownloadProgress == 100)
                m_dic[(int)TC.STT] = (int)ST.INSTL;
        }
        private void Install()
        {
            notifyObs((int)TC.CMD, (int)CMD.INSTL);
            System.Threading.Thread.Sleep(2000);
            if (!Program.m_ctrl.RunInstallMSI())
            {
                notifyObs((int)TC.ERR, (int)CMD.ERR_INS);
                m_dic[(int)TC.STT] = (int)ST.ENDPROC;
                return;
            }
            // The ini is saved only after the installer reports success; a failed install skips
            // it.
            Program.m_ctrl.saveIni();
            notifyObs((int)TC.CMD, (int)CMD.INS_OK);
            m_dic[(int)TC.STT] = (int)ST.ENDPROC;
        }
        private void endProc()
        {
            // Reports the stopped state to observers, then calls the controller's
            // abortThreadOnlineUpdate, and no step is set after it.
            notifyObs((int)ST.CMD_STRT, (int)DS.STPPD);
            Program.m_ctrl.abortThreadOnlineUpdate();
        }


    }
}
