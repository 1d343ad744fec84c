/*
 * Holds the panel's constant tag and the delegate types it declares. Most of them take no
 * arguments and return nothing.
 */
using System;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Emgu.CV;
using Emgu.CV.CvEnum;
using Emgu.CV.Structure;
using Emgu.CV.Util;
using Newtonsoft.Json;
using VPTool;

namespace VPTool
{
    public partial class pnlMain : Panel
    {
        #region
        // ***************
        // ** Constants **
        // ***************

        private static readonly string m_sTAG = "Main";

        #endregion

        #region

        delegate void DelUpdateVideoCmb();
        delegate void DelUpdateSnsrSizeCmb();
        /// <summary>
        /// This has the same (object, EventArgs) signature as a standard event handler, so it can
        /// match handler methods directly.
        /// </summary>
        delegate void DelShowMessage(object sender, EventArgs e);
        delegate void DelUpdateEncoderData();
        delegate void DelEncoderSignal();
        delegate void DelRelaunchReminder();
        delegate void DelUpdatePoseStatus();
        delegate void DelRefreshCtrlPnl();
        delegate void DelAddCamCmb();
        #endregion
    }
}
