using CsMod;

namespace VPTool
{
    /// <summary>
    /// Codes of OnlineUpdateThread (used through `using static VPTool.EN`). They are the codes
    /// DlgOnlineUpdate reads, so the thread's notifyObs lands in the dialog's handlers as is.
    /// </summary>
    public static class EN
    {
        /// <summary>
        /// DS and STT are m_dic keys (CsThread's KEY_IDLE and KEY_STEP, which
        /// Control.startThreadOnlineUpdate sets before the start); CMD and ERR are the wParam of
        /// the thread's messages, a step done or failed, with the step (CMD) as lParam.
        /// </summary>
        public enum TC : int
        {
            DS = enCmdType.ctPut,
            STT = enCmdType.ctSet,
            ERR = ConstDef.EN_USER_MSG.MSG_PROC_FAIL,
            CMD = ConstDef.EN_USER_MSG.MSG_PROC_COMPLETE
        }

        /// <summary>
        /// Value of the DS key: pause() writes END there, and the thread does nothing until resume().
        /// </summary>
        public enum DS : int
        {
            STPPD = ConstDef.EnumCmd.END
        }

        /// <summary>
        /// The thread's steps, in order. ENDPROC posts CMD_STRT (0), which closes the dialog.
        /// </summary>
        public enum ST : int
        {
            CMD_STRT = ConstDef.en_f.CMD,
            CHK_NTNT,
            CHK_VRSN,
            UPD_OR_S,
            DWD_MSI,
            WAIT_DWD,
            INSTL,
            ENDPROC
        }

        /// <summary>
        /// lParam of the thread's messages: the dialog's step each stage shows as.
        /// </summary>
        public enum CMD : int
        {
            BRK = 2, // checking: the dialog has no case for it and only repaints
            DOWN = DlgOnlineUpdate.step.STEP_CHK1_FOUND,
            DWPRG = DlgOnlineUpdate.step.STEP_UP3_DOWNLOAD,
            INSTL = DlgOnlineUpdate.step.STEP_UP5_CHECKSUM,
            INS_OK = DlgOnlineUpdate.step.STEP_UP6_FINISH,
            ERR_NTW = DlgOnlineUpdate.step.STEP_CHK0_NO_INTERNET,
            ERR_VER = DlgOnlineUpdate.step.STEP_CHK1_NO_UPDATE,
            ERR_DWD = DlgOnlineUpdate.step.STEP_UP6_FAIL,
            ERR_INS = DlgOnlineUpdate.step.STEP_UP5_MD5_ERR
        }
    }
}
