using CsMod;

namespace VPTool
{
    /// <summary>
    /// Commands DlgOnlineUpdate gives the update thread.
    /// </summary>
    public static class pgUpdateLog
    {
        /// <summary>
        /// THD_SET_STEP with STEP_CHK2_NEW_VERSION lets the thread run its check (the DS key
        /// set to NOP, as Control.startThreadOnlineUpdate does); the step it starts at stays the
        /// one startThreadOnlineUpdate chose.
        /// </summary>
        public enum EN_THD_BASE : int
        {
            THD_SET_STEP = EN.TC.DS,
            STEP_CHK2_NEW_VERSION = ConstDef.EnumCmd.NOP
        }
    }
}
