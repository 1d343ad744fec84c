/*
 * Hosts the main window's capture-side handlers: window chrome (title drag, minimize, hover
 * icons), a status timer, camera preview, start/stop of the chessboard capture and choosing a
 * video source and sensor size. A DirectShow frame callback queues cloned bitmaps under
 * Program.m_ctrl.m_lockerBmpDwScale, and a polling thread dequeues them under the same lock for
 * the preview box. The shared m_bStartCpt flag decides whether the preview updates and which
 * branch of the start button runs. OnHide forces a stop by setting the flag and calling the click
 * handler with null arguments, which skips every confirmation.
 */
using Emgu.CV;
using Emgu.CV.CvEnum;
using Emgu.CV.Util;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Linq;
using AForge.Video;
using Emgu.CV.Structure;
using AForge.Video.DirectShow;
using System.Collections.Generic;
using System.Collections.Concurrent;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Double;
using System.Drawing;
using System.Web;
using System.Threading.Tasks;

namespace VPTool
{
    public partial class pgMain : Form
    {

        // Title bar drag part
        private void M_pnlTitle_MouseMove(object sender, MouseEventArgs e)
        {
            // While the drag flag is set, the event position is turned into screen coordinates and
            // the stored start offset is subtracted. For example, a screen point of (500, 300)
            // with an offset of (120, 10) moves the form to (380, 290), so the grab point stays
            // under the cursor.
            if (m_bDrag)
            {
                Point pt1 = new Point(e.X, e.Y);
                Point pt2 = this.PointToScreen(pt1);

                Point pt3 = new Point(pt2.X - m_ptStartPoint.X, pt2.Y - m_ptStartPoint.Y);
                this.Location = pt3;
            }
        }

        private void M_pnlTitle_MouseUp(object sender, MouseEventArgs e)
        {
            // After release, later MouseMove events leave the form where it is.
            m_bDrag = false;
        }

        // Hover process for select save path button
        private void M_pbSelectFolder_MouseLeave(object sender, EventArgs e)
        {
            // Restores the 16x16 resting icon 60 pixels left of the table's right edge, on the
            // same row as the data-location label. MouseUp uses the same values, so both leave the
            // icon in one resting state.
            this.m_pbSelectFolder.Size = new System.Drawing.Size(16, 16);

            int nX = m_tblCtrl.Width - 30 - 30;
            int nY = m_lblDataLocation.Location.Y;

            this.m_pbSelectFolder.Location = new System.Drawing.Point(nX, nY);
            this.m_pbSelectFolder.Image = global::VPTool.Properties.Resources.folder;
        }

        private void M_pbSelectFolder_MouseHover(object sender, EventArgs e)
        {
            // The hover icon grows to 35x35 and moves 10 pixels left and 9 pixels up so it stays
            // near the same spot. With a table 400 pixels wide, x goes from 340 at rest to 330 on
            // hover.
            this.m_pbSelectFolder.Size = new System.Drawing.Size(35, 35);
            
            int nX = m_tblCtrl.Width - 30 - 30 - 10;
            int nY = m_lblDataLocation.Location.Y - 9;

            this.m_pbSelectFolder.Location = new System.Drawing.Point(nX, nY);
            this.m_pbSelectFolder.Image = global::VPTool.Properties.Resources.folder_hover;
        }

        private void M_pbSelectFolder_MouseDown(object sender, MouseEventArgs e)
        {
            this.m_pbSelectFolder.Image = global::VPTool.Properties.Resources.folder_press;
        }

        private void M_pbSelectFolder_MouseUp(object sender, MouseEventArgs e)
        {
            // Puts back exactly the resting size, position and image that MouseLeave sets, so a
            // press-then-release doesn't leave the enlarged hover icon.
            this.m_pbSelectFolder.Size = new System.Drawing.Size(16, 16);

            int nX = m_tblCtrl.Width - 30 - 30;
            int nY = m_lblDataLocation.Location.Y;            

            this.m_pbSelectFolder.Location = new System.Drawing.Point(nX, nY);
            this.m_pbSelectFolder.Image = global::VPTool.Properties.Resources.folder;
        }

        // Title minimize button
        private void M_IcobtnMinimize_MouseLeave(object sender, EventArgs e)
        {
            // Hover and leave swap the cursor and the button background between black and the
            // title-bar colour.
            System.Windows.Forms.Cursor.Current = Cursors.Default;
            m_pbMinimize.BackColor = System.Drawing.ColorTranslator.FromHtml("#2A3649");
        }
        private void M_IcobtnMinimize_MouseHover(object sender, EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = Cursors.Hand;
            m_pbMinimize.BackColor = System.Drawing.Color.Black;
        }
        private void M_IcobtnMinimize_MouseClick(object sender, MouseEventArgs e)
        {
            WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// Runs periodically on the UI thread to tidy up state that no event resets: the
        /// placeholder preview, lingering hint tooltips and the capture error panel.
        /// </summary>
        private void M_tmrStatus_Tick(object sender, EventArgs e)
        {
            try
            {
                // Only when none of the three kinds of source exists (DirectShow camera, DeckLink
                // device, AJA frame thread) is the preview replaced by the "select camera" image
                // and the aim reminder hidden.
                if (m_myCam == null && m_selectedDeckLinkDevice == null && m_threadGetAjaNewFrame == null)
                {
                    m_pbCamView.Image = VPTool.Properties.Resources.SelectCam;
                    m_pnlAimReminder.SendToBack();
                    m_pnlAimReminder.Visible = false;
                }

                // Each hint tooltip stays open until the cursor moves more than 8 pixels
                // (straight-line distance) from the stored hover point. A move of (6, 6) is about
                // 8.49 and closes it; a move of (5, 5) is about 7.07 and keeps it.
                if (m_bExpLogHintHover)
                {
                    const double nTorelance = 8;
                    var distance = Math.Sqrt(Math.Pow(System.Windows.Forms.Cursor.Position.X - m_ptExpLogHint.X, 2) + Math.Pow(System.Windows.Forms.Cursor.Position.Y - m_ptExpLogHint.Y, 2));
                    if (distance > nTorelance)
                    {
                        this.m_toolTipExpLog.Hide();
                        this.m_toolTipExpLog.SendToBack();
                        m_bExpLogHintHover = false;

                        this.m_pbExportLogHint.Image = VPTool.Properties.Resources.HintWhite;
                    }
                }

                if (m_bSnsrSizeHintHover)
                {
                    const double nTorelance = 8;
                    var distance = Math.Sqrt(Math.Pow(System.Windows.Forms.Cursor.Position.X - m_ptSnsrSizeHint.X, 2) + Math.Pow(System.Windows.Forms.Cursor.Position.Y - m_ptSnsrSizeHint.Y, 2));
                    if(distance > nTorelance)
                    {
                        this.m_toolTipSnsrSize.Hide();
                        this.m_toolTipSnsrSize.SendToBack();
                        m_bSnsrSizeHintHover = false;

                        this.m_pbSnsrSizeHint.Image = VPTool.Properties.Resources.HintWhite;
                    }
                }

                if (m_bFocusHintHover)
                {
                    const double nTorelance = 8;
                    var distance = Math.Sqrt(Math.Pow(System.Windows.Forms.Cursor.Position.X - m_ptFocusHint.X, 2) + Math.Pow(System.Windows.Forms.Cursor.Position.Y - m_ptFocusHint.Y, 2));
                    if (distance > nTorelance)
                    {
                        this.m_toolTipFocusHint.Hide();
                        this.m_toolTipFocusHint.SendToBack();
                        m_bFocusHintHover = false;

                        this.m_pbFocusHint.Image = VPTool.Properties.Resources.HintWhite;
                    }
                }

                if (m_bZoomHintHover)
                {
                    const double nTorelance = 8;
                    var distance = Math.Sqrt(Math.Pow(System.Windows.Forms.Cursor.Position.X - m_ptZoomHint.X, 2) + Math.Pow(System.Windows.Forms.Cursor.Position.Y - m_ptZoomHint.Y, 2));
                    if (distance > nTorelance)
                    {
                        this.m_toolTipZoomHint.Hide();
                        this.m_toolTipZoomHint.SendToBack();
                        m_bZoomHintHover = false;

                        this.m_pbZoomHint.Image = VPTool.Properties.Resources.HintWhite;
                    }
                }

                // Once the controller has no chessboard capture thread, the capture error panel is
                // hidden.
                if (Program.m_ctrl.m_threadCptChBrd == null)
                {
                    this.m_pnlCptErrorHint.Visible = false;
               }
            }
            catch (Exception excp)
            {
                // Exceptions are only logged, so one bad tick does not stop later ticks.
                Program.m_ctrl.FormatLine("M_tmrStatus_Tick", excp.ToString());
            }
        }
        /// <summary>
        /// Releases every video source when the window is hidden, after stopping any capture that
        /// is running.
        /// </summary>
        private void OnHide()
        {
            // stop sending data; if chessboard mode is not stopped, it would keep working.
            m_bStartCpt = true;
            // Setting the flag to true first makes the click handler take its stop branch. The
            // null event argument skips the stop confirmation and the multi-lens continue dialog.
            M_IcobtnStart_MouseClick(null,null);

            // When the application is minimized, the video camera should be freed.
            Program.m_ctrl.saveIni();
            // Settings are saved before the camera is released. The stop calls below run in order
            // inside one try, so an exception skips the remaining ones and is only logged.
            releaseCam();
            try
            {
                StopDirectShow();
                StopDeckLinkCam();

                // DeckLink callbacks are detached only when the flag shows DeckLink was set up,
                // since the preview callback and discovery objects are used only in that case.
                if (bSeccDecklink)
                {
                    releaseBMDFunction();
                }

                StopAjaThread();
                StopAjaDllThread();
            }
            catch (Exception excp)
            {
                Program.m_ctrl.FormatLine(m_sTAG, "Failed to close Camera: " + excp?.ToString());
            }
        }


        /// <summary>
        /// Detaches the DeckLink preview handler and device-arrival handler and disables discovery.
        /// The removal with a new EventHandler works because delegates compare equal by target and
        /// method.
        /// </summary>
        public void releaseBMDFunction()
        {
            m_previewCallback.RenderFrame -= new EventHandler(ProcessDeckLinkImage);
            m_deckLinkDiscovery.Disable();
            m_deckLinkDiscovery.DeviceArrived -= AddDeckLinkDevice;
        }

        /// <summary>
        /// Does the same source teardown as OnHide, with the DeckLink detach written inline, but
        /// without stopping the capture through the start button. It then ends the position thread
        /// and closes the controller's client on its port and its UDP client.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            Program.m_ctrl.saveIni();
            try
            {
                StopDirectShow();
                StopDeckLinkCam();

                if (bSeccDecklink)
                {
                    m_previewCallback.RenderFrame -= new EventHandler(ProcessDeckLinkImage);
                    m_deckLinkDiscovery.Disable();
                    m_deckLinkDiscovery.DeviceArrived -= AddDeckLinkDevice;
                }

                StopAjaThread();
                StopAjaDllThread();
            }
            catch (Exception excp)
            {
                Program.m_ctrl.FormatLine(m_sTAG, "Failed to close Camera: " + excp?.ToString());
            }


            // The position thread is aborted and its field cleared, so a later check for null
            // treats it as gone.
            if (m_threadGetPos != null)
            {
                m_threadGetPos.Abort();
                m_threadGetPos = null;
            }

            Program.m_ctrl.closeClient(Program.m_ctrl.m_nPort);

            Program.m_ctrl.m_udpClient.Close();
        }


        /// <summary>
        /// Runs on the DirectShow source's thread for each frame. The frame is cloned so the copy
        /// outlives the event, then handed to the preview queue, the shared display bitmap and the
        /// save bitmap.
        /// </summary>
        private void Cam_NewFrame(object sender, AForge.Video.NewFrameEventArgs e)
        {
            // Logs the first callback only; the flag keeps later frames from flooding the log.
            if (!m_bRecordLog)
            {
                Program.m_ctrl.FormatLine(m_sTAG, "In callback Cam_NewFrame");
                m_bRecordLog = true;
            }
            Bitmap BmpTemp;
            BmpTemp = (Bitmap)e.Frame.Clone();

            try
            {
                // The enqueue takes the same lock ThrdDirectShow holds while dequeuing.
                lock (Program.m_ctrl.m_lockerBmpDwScale)
                {
                    m_queBmpSrc.Enqueue(BmpTemp as Bitmap);
                }
                
                //Display and save
                Program.m_ctrl.m_bmpDWScale = (Bitmap)BmpTemp;

                // The display field holds the same instance that was queued for preview, while the
                // save bitmap gets its own clone under a separate lock.
                lock (Program.m_ctrl.m_lockerBmpSave)
                    Program.m_ctrl.m_bmpSave = (Bitmap)BmpTemp.Clone();

                // Records the time of the latest frame, and each frame also updates the
                // controller's camera resolution from its own size.
                m_dtUpdatePic = DateTime.Now;

                Program.m_ctrl.m_nCamResolutionW = BmpTemp.Width;
                Program.m_ctrl.m_nCamResolutionH = BmpTemp.Height;
            }
            catch (Exception excp)
            {
                Program.m_ctrl.FormatLine(m_sTAG, excp.StackTrace + ":" + excp?.ToString());
            }
        }

        /// <summary>
        /// Polling preview loop: every 200 ms it shows at most one queued frame, which caps the
        /// preview at about 5 frames per second. It updates only while a video source is selected
        /// and no capture is running.
        /// </summary>
        private void ThrdDirectShow()
        {
            while (true)
            {
                System.Threading.Thread.Sleep(200);
                try
                {
                    if (m_bSelectVideo && !m_bStartCpt)
                    {
                        lock (Program.m_ctrl.m_lockerBmpDwScale)
                        {
                            Bitmap bmp;
                            if (m_queBmpSrc.TryDequeue(out bmp))
                            {
                                // BeginInvoke hands the assignment to the UI thread without
                                // blocking this worker while it holds the lock.
                                this.BeginInvoke((Action)(() => m_pbCamView.Image = bmp));
                            }
                        }
                    }
                }
                catch (Exception excp)
                {
                    Program.m_ctrl.FormatLine(m_sTAG, excp.StackTrace + ": ThrdDirectShow:" + excp?.ToString());
                }

            }
        }

        /// <summary>
        /// The camera is stopped and its handler removed only if it is running; a camera that is
        /// not running stays referenced. The preview thread is aborted either way.
        /// </summary>
        public void StopDirectShow()
        {
            if (m_myCam != null && m_myCam.IsRunning)
            {
                m_myCam.Stop();
                m_myCam.NewFrame -= new NewFrameEventHandler(Cam_NewFrame);
                m_myCam = null;
            }

            if (m_thrdDirectShow != null)
            {
                m_thrdDirectShow.Abort();
                m_thrdDirectShow = null;
            }
        }

        /// <summary>
        /// Crops the shared frame from the top-left to the display resolution, scales it to 960x540
        /// (a 1920x1080 region becomes half size) and checks that the configured chessboard rows
        /// and columns are found. Any exception, such as a missing frame or a crop outside the
        /// bitmap, returns false.
        /// </summary>
        private bool CheckFeaturePoint()
        {
            try
            {
                Bitmap bmpSave;
                lock (Program.m_ctrl.m_lockerBmpDwScale)
                    bmpSave = Program.m_ctrl.ResizeImage(Program.m_ctrl.m_bmpDWScale.Clone(new Rectangle(0, 0, Program.m_ctrl.m_nDisplayResolutionW, Program.m_ctrl.m_nDisplayResolutionH), Program.m_ctrl.m_bmpDWScale.PixelFormat), 960, 540);

                if (bmpSave == null)
                    return false;

                VectorOfPoint vctChessboardCorners = new VectorOfPoint();
                bool bfind = Program.m_ctrl.FindChessboardCorners(bmpSave, ref vctChessboardCorners, Program.m_ctrl.m_nChessRow, Program.m_ctrl.m_nChessCol);
                return bfind;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The button text still contains "Select" until a source is chosen; in that case the start
        /// button's state is left alone.
        /// </summary>
        private void CheckSnsrSizeIsSelected()
        {
            if (m_btnCmbVideo.Text.Contains("Select"))
                return;

            // The start button is enabled only when both sensor boxes parse as numbers. Otherwise
            // the hint panel is centred over the camera view, 50 pixels above the start button:
            // with the view at x=100, width 800 and a 300-pixel panel, x = 100 + 400 - 150 = 350.
            if (double.TryParse(m_txtSensorSizeH.Text, out double h) &&
                double.TryParse(m_txtSensorSizeW.Text, out double w))
            {
                m_pnlSnsrSizeHint.Visible = false;
                m_pnlSnsrSizeHint.SendToBack();

                m_IcobtnStart.Image = global::VPTool.Properties.Resources.play;
                m_IcobtnStart.bEnable = true;
            }
            else
            {
                var nPosX = m_pbCamView.Location.X + m_pbCamView.Width / 2 - m_pnlSnsrSizeHint.Width / 2;
                var nPosY = m_IcobtnStart.Location.Y - m_pnlSnsrSizeHint.Height - 50;

                m_pnlSnsrSizeHint.Location = new Point(nPosX, nPosY);
                m_pnlSnsrSizeHint.Invalidate();
                m_pnlSnsrSizeHint.Visible = true;
                m_tblCtrl.Refresh();
                // move to front, if don't, the control will be behind the opengl control
                m_pnlSnsrSizeHint.BringToFront();

                m_IcobtnStart.Image = global::VPTool.Properties.Resources.PlayDisable;
                m_IcobtnStart.bEnable = false;
            }
        }

        /// <summary>
        /// A maximized, borderless, black form at 70% opacity dims the screen and becomes the owner
        /// of the continue dialog. It is disposed once the dialog returns.
        /// </summary>
        private void showContinueCalib()
        {
            Form _dlgLine = new Form();
            using (var _form = new pgContinueCalib(false))
            {
                _form.TopMost = true;
                _dlgLine.StartPosition = FormStartPosition.Manual;
                _dlgLine.FormBorderStyle = FormBorderStyle.None;
                _dlgLine.Opacity = 0.7;
                _dlgLine.BackColor = Color.Black;
                _dlgLine.WindowState = FormWindowState.Maximized;
                _dlgLine.TopMost = false;
                _dlgLine.Location = this.Location;
                _dlgLine.ShowInTaskbar = false;
                _dlgLine.Show();
                _form.Owner = _dlgLine;

                var dlgResult = _form.ShowDialog();
                // Cancel and No both bring the main window back to the front; any other result
                // leaves it as it is.
                if (dlgResult == DialogResult.Cancel)
                {
                    this.Show();
                    this.BringToFront();
                }
                else if (dlgResult == DialogResult.No)
                {
                    this.Show();
                    this.BringToFront();
                }

                _dlgLine.Dispose();
            }
        }

        /// <summary>
        /// Toggles capture using m_bStartCpt. Start checks the inputs, locks the UI and sets the
        /// flag. Stop asks for confirmation (only for a real click), aborts the controller's
        /// capture thread and restores the UI.
        /// </summary>
        private void M_IcobtnStart_MouseClick(object sender, MouseEventArgs e)
        {
            // In the start branch a disabled button does nothing. Sensor width and height go to
            // the controller as {w, h}, or {0, 0} when either box fails to parse.
            if (!m_bStartCpt)
            {
                // not ready to click
                if (!m_IcobtnStart.bEnable)
                    return;

                // set parameters
                if (double.TryParse(m_txtSensorSizeH.Text, out double h) &&
                    double.TryParse(m_txtSensorSizeW.Text, out double w))
                    Program.m_ctrl.m_lsSensorSizeWH = new List<double> { w, h };
                else
                    Program.m_ctrl.m_lsSensorSizeWH = new List<double> { 0.0, 0.0 };

                // The chessboard precheck only shows or hides the aim reminder and sets the error
                // state; the start sequence goes on either way.
                if (!CheckFeaturePoint())
                {
                    Program.m_ctrl.FormatLine("CheckFeaturePoint()", "False");
                    Program.m_ctrl.m_enErrorState = enErrorFailed.DetectFrame;
                    m_pnlAimReminder.BringToFront();
                    m_pnlAimReminder.Location = new Point(
                        m_pbCamView.Location.X + m_pbCamView.Width / 2 - m_pnlAimReminder.Width / 2,
                        m_pbCamView.Location.Y + m_pbCamView.Height / 2 - m_pnlAimReminder.Height / 2);
                    m_pnlAimReminder.Invalidate();
                    m_pnlAimReminder.Visible = true;
                }
                else
                {
                    Program.m_ctrl.FormatLine("Main page press start", "Precheck OK");
                    m_pnlAimReminder.SendToBack();
                    m_pnlAimReminder.Visible = false;
                }

                // make sure do not click re-capture button
                if (Program.m_ctrl.m_threadCptChBrd != null)
                    return;

                // A capture thread that is still alive makes the return above end the start here,
                // before the UI is locked and with the flag still false.
                setUIParaEnable(false);

                //hide m_pnlCptErrorHint
                ShowErrorPanel(false);
                // clear previous data
                Program.m_ctrl.m_sCaliResult = null;

                // save settings
                Program.m_ctrl.saveIni();

                // check whether there exist lens information
                initDirectory();

                // change start button icon
                m_IcobtnStart.Image = global::VPTool.Properties.Resources.stop;
                m_IcobtnStart.Invalidate();

                // Once the flag is set, ThrdDirectShow stops updating the preview and the next
                // click runs the stop branch. The angle dots, bars and labels are then reset to
                // grey.
                m_bStartCpt = true;

                m_pbDotAngleP45.Image = global::VPTool.Properties.Resources.DotGray;
                m_pbBarLeft.Image = global::VPTool.Properties.Resources.RectangleGray;
                m_pbDotAngleN45.Image = global::VPTool.Properties.Resources.DotGray;
                m_pbBarRight.Image = global::VPTool.Properties.Resources.RectangleGray;

                m_lblAngleP45.ForeColor = System.Drawing.ColorTranslator.FromHtml(m_sFontDarkColor);
                m_lblAngleN45.ForeColor = System.Drawing.ColorTranslator.FromHtml(m_sFontDarkColor);
            }
            else
            {
                if (e != null)
                {
                    //Confirm stop process
                    var dlgRet = CustomMessageBox.ShowMessage(
                        "If you stop the calibration process now, you'll have to start over from the beginning. Stop now?",
                        MessageBoxButtons.OKCancel,
                        "Stop calibration?",
                        "Cancel",
                        "Stop");

                    if (dlgRet != DialogResult.OK)
                    {
                        this.Activate();
                        return;
                    }
                }

                // stop capture action
                this.Activate();
                // The flag is cleared before the capture thread is aborted, and the step counter
                // goes to -1 so the next start begins from scratch.
                m_bStartCpt = false;
                Program.m_ctrl.abortThreadCaptureChessBoard();
                // recover to normal mode
                setPictureboxSize(null);
                setUIParaEnable(true);
                Program.m_ctrl.m_nCurStep = -1;

                // change start button icon
                m_IcobtnStart.Image = global::VPTool.Properties.Resources.play;

                // dot ani
                m_pbDotAngleN45.Image = global::VPTool.Properties.Resources.DotGray;
                m_pbDotAngleP45.Image = global::VPTool.Properties.Resources.DotGray;
                m_pbDotAngle0.Image = global::VPTool.Properties.Resources.DotBlue;
                m_pbBarLeft.Image = global::VPTool.Properties.Resources.RectangleGray;
                m_pbBarRight.Image = global::VPTool.Properties.Resources.RectangleGray;

                m_lblAngleN45.ForeColor = System.Drawing.ColorTranslator.FromHtml(m_sFontDarkColor);
                m_lblAngleP45.ForeColor = System.Drawing.ColorTranslator.FromHtml(m_sFontDarkColor);

                // hide message panel
                m_pnlCptErrorHint.Visible = false;
                // Only a real click in multi-lens mode, with results already stored, opens the
                // continue dialog; single-lens and programmatic stops just finish here.
                if (!Program.m_ctrl.m_bMultiLensMode && e != null)
                {
                }
                else if (Program.m_ctrl.m_bMultiLensMode && Program.m_ctrl.m_dicCR.Count > 0 && e != null)
                {
                    m_pnlCptErrorHint.SendToBack();
                    m_pnlCptErrorHint.Visible = false;

                    showContinueCalib();
                }
            }
        }
        /// <summary>
        /// The hover, leave and press images all follow the capture flag (play or stop images), and
        /// a disabled button keeps its current image.
        /// </summary>
        private void M_IcobtnStart_MouseLeave(object sender, EventArgs e)
        {
            if (!m_IcobtnStart.bEnable)
                return;

            if (!m_bStartCpt)
                this.m_IcobtnStart.Image = global::VPTool.Properties.Resources.play;
            else
                this.m_IcobtnStart.Image = global::VPTool.Properties.Resources.stop;
        }
        private void M_IcobtnStart_MouseHover(object sender, EventArgs e)
        {
            if (!m_IcobtnStart.bEnable)
                return;

            if (!m_bStartCpt)
                this.m_IcobtnStart.Image = global::VPTool.Properties.Resources.PlayHover;
            else
                this.m_IcobtnStart.Image = global::VPTool.Properties.Resources.StopHover;
        }
        private void M_IcobtnStart_MouseDown(object sender, MouseEventArgs e)
        {
            if (!m_IcobtnStart.bEnable)
                return;

            if (!m_bStartCpt)
                this.m_IcobtnStart.Image = global::VPTool.Properties.Resources.Playpress;
            else
                this.m_IcobtnStart.Image = global::VPTool.Properties.Resources.stoppress;
        }

        private void m_btnStart_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opens the online update dialog. On OK it waits one second, then closes this form with
        /// DialogResult.No; any exception is swallowed.
        /// </summary>
        private void m_btnStop_Click(object sender, EventArgs e)
        {
            try
            {
                DlgOnlineUpdate onlineUpdate = new DlgOnlineUpdate();
                onlineUpdate.init(false, false);
                DialogResult res = onlineUpdate.ShowDialog();

                if (res == DialogResult.OK)
                {
                    System.Threading.Thread.Sleep(1000);
                    this.DialogResult = DialogResult.No;
                    this.Close();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// FolderBrowserDialog needs an STA thread, so the dialog runs on a new thread set to STA.
        /// </summary>
        private void m_pbSelectFolder_Click(object sender, EventArgs e)
        {
            if (m_pbSelectFolder.Enabled)
            {
                Thread thxFolderBrowser = new Thread(openFolderDir);
                thxFolderBrowser.SetApartmentState(ApartmentState.STA);
                thxFolderBrowser.Start();
            }
        }

        private void openFolderDir()
        {
            // A non-null dialog field means a browser is already open, so a second click returns
            // at once; the field is cleared after the dialog closes.
            if (m_folderBrowserDB != null)
                return;

            m_folderBrowserDB = new FolderBrowserDialog();

            m_folderBrowserDB.Description = "Please select the target folder.";
            if (System.IO.Directory.Exists(Program.m_ctrl.m_sSavePath))
                m_folderBrowserDB.SelectedPath = Program.m_ctrl.m_sSavePath;

            // A new TopMost form owns the dialog to keep it above other windows. Because this runs
            // off the UI thread, the label is updated through DelSetLblDirectory.
            if (m_folderBrowserDB.ShowDialog(new Form() { TopMost = true }) == DialogResult.OK)
            {
                Program.m_ctrl.m_sSavePath = m_folderBrowserDB.SelectedPath;
                DelSetLblDirectory();
            }
            m_folderBrowserDB = null;
        }

        /// <summary>
        /// Invokes setLblDirectory on the UI thread when called from another thread, such as the
        /// folder-browser thread.
        /// </summary>
        private void DelSetLblDirectory()
        {
            if (this.InvokeRequired)
            {
                DelRefreshCtrlPnl delRefresh = new DelRefreshCtrlPnl(setLblDirectory);
                this.Invoke(delRefresh);
            }
            else
            {
                setLblDirectory();
            }
        }
        private void setLblDirectory()
        {
            // A path longer than 60 characters shows its first 30 characters, "..." and its last
            // 30. For an 80-character path, endLen is 20, so the tail starts at index 50 and is 30
            // characters long.
            if (Program.m_ctrl.m_sSavePath.Length > 60)
            {
                int endLen = Program.m_ctrl.m_sSavePath.Length - 60;
                m_lblDirectory.Text = Program.m_ctrl.m_sSavePath.Substring(0, 30) + "..." + Program.m_ctrl.m_sSavePath.Substring(30 + endLen, Program.m_ctrl.m_sSavePath.Length - (30 + endLen));
            }
            else
                m_lblDirectory.Text = Program.m_ctrl.m_sSavePath;
            setLblHistoryAndBtn();

            m_tblCtrl.Refresh();
            this.Invalidate();
        }

        private void m_txtSensorSizeH_TextChanged(object sender, EventArgs e)
        {
            // Non-numeric text is cleared, and the TextChanged this causes sees "" and changes
            // nothing. A valid number is written to index 1 (height) of the two-element sensor
            // list; empty text keeps the stored value.
            string text = this.m_txtSensorSizeH.Text;

            bool success = Double.TryParse(text, out double ret);

            if (!success && text != "")
            {
                this.m_txtSensorSizeH.Text = "";
            }
            else if (success && text != "")
            {
                Program.m_ctrl.m_lsSensorSizeWH[1] = ret;

            }
        }

        private void m_txtSensorSizeW_TextChanged(object sender, EventArgs e)
        {
            // Same as the height box, but writes index 0 (width).
            string text = this.m_txtSensorSizeW.Text;

            bool success = Double.TryParse(text, out double ret);

            if (!success && text != "")
            {
                this.m_txtSensorSizeW.Text = "";
            }
            else if (success && text != "")
            {
                Program.m_ctrl.m_lsSensorSizeWH[0] = ret;

            }
        }

        private void m_chkGetPose_CheckedChanged(object sender, EventArgs e)
        {

        }


        private void m_btnChkClr_Click(object sender, EventArgs e)
        {
            // Opens the chart dialog with the configured chessboard rows, columns and zone.
            pgChart pgM = new pgChart(Program.m_ctrl.m_nChessRow, Program.m_ctrl.m_nChessCol);

            pgM.m_strZone = Program.m_ctrl.m_strZone;

            pgM.ShowDialog();
        }

        private void m_btnCaliTest_Click(object sender, EventArgs e)
        {
            // The result is cleared first, so a non-null value after the dialog means this run
            // produced one. Multi-lens mode then offers to continue, single-lens mode shows the
            // result page, and no result shows the failure page.
            Program.m_ctrl.m_sCaliResult = null;

            DlgCalibration dlgCali = new DlgCalibration();
            dlgCali.StartPosition = FormStartPosition.CenterParent;
            dlgCali.init();


            dlgCali.ShowDialog(this);
            if (Program.m_ctrl.m_sCaliResult != null)
            {
                if (Program.m_ctrl.m_bMultiLensMode)
                {
                    showContinueCalib();
                }
                else
                {
                    pgCalibResult_2 dlgClb = new pgCalibResult_2();
                    dlgClb.StartPosition = FormStartPosition.CenterParent;
                    dlgClb.TopMost = true;
                    dlgClb.ShowDialog();
                }
            }
            else
            {
                pgCalibFailed dlgClb = new pgCalibFailed();
                dlgClb.StartPosition = FormStartPosition.CenterParent;
                dlgClb.TopMost = true;
                dlgClb.ShowDialog();

            }
        }

        /// <summary>
        /// The clicked label's text picks the source type in a fixed order: an exact DeckLink
        /// device name, then an AJA channel whose entry contains the text, then a UVC label with
        /// exactly that text.
        /// </summary>
        private void lsLblCam_MouseClick(object sender, MouseEventArgs e)
        {
            Label lbl = (Label)sender;

            // b/m cam
            if (DeckLinkDeviceDict.Count != 0 && DeckLinkDeviceDict.Keys.Contains(lbl.Text.Trim()))
            {
                _ = DeckLinkDeviceDict.TryGetValue(lbl.Text.Trim(), out DeckLinkDevice value);

                StartDeckLinkCam(value);
                VisibleStateControls(true);

            }
            // AJA
            else if (m_lsAJAInputChannel.Find(x => x.Contains(lbl.Text.Trim())) != "None" && m_lsAJAInputChannel.Count != 0)
            {
                // The AJA channel number is the list index plus one, so the first entry is channel
                // 1. A task watching for resolution changes starts before the old AJA thread is
                // stopped.
                m_sAjaInputChannel = m_lsAJAInputChannel.Find(x => x.Contains(lbl.Text.Trim()));
                m_nSelectedAJAInputChannel = m_lsAJAInputChannel.FindIndex(x => x.Contains(lbl.Text.Trim())) + 1;

                m_taskCheckAjaResolution = Task.Factory.StartNew(() => threadResolutionChangeReminder());

                // stop AJA thread if it is open already.
                StopAjaThread();
                Program.m_ctrl.FormatLine("start AJA thread", lbl.Text + ", m_nSelectedAJAInputChannel:" + m_nSelectedAJAInputChannel + ", m_sAjaInputChannel:" + m_sAjaInputChannel);
                setChannalIdx4K(m_nSelectedAJAInputChannel);
                Aja4KOr1080(m_nSelectedAJAInputChannel);
                
                // The current format index from the 4K query is compared with m_nAjaFormatIndex: a
                // lower index starts the 1080p capture thread with its channel set, otherwise the
                // 4K thread starts. Either way the StartAjaCam thread follows.
                m_nAjaCurFormatIndex = AJAGetVideoFormat4k();
                if (m_nAjaCurFormatIndex < m_nAjaFormatIndex)
                {
                    setChannelIdx(m_nSelectedAJAInputChannel);
                    Program.m_ctrl.FormatLine("start AJA thread 1080p", "m_nAjaCurFormatIndex:" + m_nAjaCurFormatIndex);
                    m_threadDllGetAjaNewFrame = new Thread(AjaInitAndCapture);
                    m_threadDllGetAjaNewFrame.Start();
                }
                else
                {
                    Program.m_ctrl.FormatLine("start AJA thread 4K", "m_nAjaCurFormatIndex:" + m_nAjaCurFormatIndex);
                    m_threadDllGetAjaNewFrame4k = new Thread(AjaInitAndCapture4k);
                    m_threadDllGetAjaNewFrame4k.Start();
                }
                
                m_threadGetAjaNewFrame = new Thread(StartAjaCam);

                m_threadGetAjaNewFrame.Start();

                VisibleStateControls(true);
            }
            // UVC
            else
            {
                // startCam runs only when the text matches one of the listed UVC labels, and only
                // for the first match.
                for (int i = 0; i < m_lsLblCam.Count; i++)
                {
                    if (lbl.Text == m_lsLblCam[i].Text)
                    {
                        startCam(lbl.Text);
                        VisibleStateControls(true);

                        break;
                    }
                }
            }


            // The button shows at most 22 chars, with "..." appended when cut; the whole name is
            // kept in its Tag for lsLblCamContinue, as a cut name matches no device.
            m_btnCmbVideo.Tag = lbl.Text;
            if (lbl.Text.Length > 22)
            {
                m_btnCmbVideo.Text = lbl.Text.Substring(0, 22) + "...";
            }
            else
            {
                m_btnCmbVideo.Text = lbl.Text;
            }
            m_btnCmbVideo.Image = VPTool.Properties.Resources.selectDown;

            // Resumes the combo-box thread and rechecks whether the sensor size allows the start
            // button.
            m_bVideoCmbPauseThrd = false;

            CheckSnsrSizeIsSelected();
        }

        /// <summary>
        /// Restarts the last chosen source using the full name kept in the button's Tag, or the
        /// button text if the Tag is null. The dispatch order is the same as lsLblCam_MouseClick.
        /// </summary>
        void lsLblCamContinue()
        {
            string sVideo = ((string)m_btnCmbVideo.Tag ?? m_btnCmbVideo.Text).Trim();

            Program.m_ctrl.FormatLine(m_sTAG, "Video source continue working : " + sVideo);

            // b/m cam
            if (DeckLinkDeviceDict.Count != 0 && DeckLinkDeviceDict.Keys.Contains(sVideo.Trim()))
            {
                _ = DeckLinkDeviceDict.TryGetValue(sVideo.Trim(), out DeckLinkDevice value);

                StartDeckLinkCam(value);
                VisibleStateControls(true);

            }
            // AJA
            else if (m_lsAJAInputChannel.Find(x => x.Contains(sVideo)) != "None" && m_lsAJAInputChannel.Count != 0)
            {

                // Here the channel number is the plain list index, and the AJA entry is found by
                // substring match on the stored name.
                m_sAjaInputChannel = m_lsAJAInputChannel.Find(x => x.Contains(sVideo));
                m_nSelectedAJAInputChannel = m_lsAJAInputChannel.FindIndex(x => x.Contains(sVideo));

                m_taskCheckAjaResolution = Task.Factory.StartNew(() => threadResolutionChangeReminder());

                // stop AJA thread if it is open already.
                StopAjaThread();
                Program.m_ctrl.FormatLine("start AJA thread", sVideo + ", m_nSelectedAJAInputChannel:" + m_nSelectedAJAInputChannel);
                setChannalIdx4K(m_nSelectedAJAInputChannel);
                Aja4KOr1080(m_nSelectedAJAInputChannel);
                
                m_nAjaCurFormatIndex = AJAGetVideoFormat4k();
                if (m_nAjaCurFormatIndex < m_nAjaFormatIndex)
                {
                    setChannelIdx(m_nSelectedAJAInputChannel);
                    Program.m_ctrl.FormatLine("start AJA thread 1080p", "m_nAjaCurFormatIndex:" + m_nAjaCurFormatIndex);
                    m_threadDllGetAjaNewFrame = new Thread(AjaInitAndCapture);
                    m_threadDllGetAjaNewFrame.Start();
                }
                else
                {
                    Program.m_ctrl.FormatLine("start AJA thread 4K", "m_nAjaCurFormatIndex:" + m_nAjaCurFormatIndex);
                    m_threadDllGetAjaNewFrame4k = new Thread(AjaInitAndCapture4k);
                    m_threadDllGetAjaNewFrame4k.Start();
                }

                m_threadGetAjaNewFrame = new Thread(StartAjaCam);
              

                m_threadGetAjaNewFrame.Start();

                VisibleStateControls(true);
            }
            // UVC
            else
            {
                for (int i = 0; i < m_lsLblCam.Count; i++)
                {
                    if (sVideo == m_lsLblCam[i].Text)
                    {
                        startCam(sVideo);
                        VisibleStateControls(true);

                        break;
                    }
                }
            }
            // Only the display text is cut to 22 characters; the Tag keeps the full name for the
            // next restart.
            if (sVideo.Length > 22)
            {
                m_btnCmbVideo.Text = sVideo.Substring(0, 22) + "...";
            }
            else
            {
                m_btnCmbVideo.Text = sVideo;
            }
            m_btnCmbVideo.Image = VPTool.Properties.Resources.selectDown;

            m_bVideoCmbPauseThrd = false;

        }

        /// <summary>
        /// The label's Name identifies the sensor preset. Choosing a preset clears the "use
        /// default" checkbox.
        /// </summary>
        private void lsLblSnsr_MouseClick(object sender, MouseEventArgs e)
        {
            Label lbl = (Label)sender;
            updateBtnCmbSnsrSize(lbl.Name);
            m_btnCmbSnsrSize.Image = VPTool.Properties.Resources.selectDown;
            changeVisibleCtrlBassSnsrSize();

            //Clear check-box
            m_pbChkDefaultVal.Image = global::VPTool.Properties.Resources.Checkbox;
            Program.m_ctrl.m_bUseDefaultVal = false;

            // Presets other than Custom lock both size boxes, greyed and 100x35, while Custom
            // resets them for typing. The final check then enables or disables the start button.
            if (!lbl.Name.Contains(EnumSensorSize.Custom.ToString()))
            {
                m_txtSensorSizeH.Enabled = false;
                m_txtSensorSizeW.Enabled = false;
                m_txtSensorSizeH.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
                m_txtSensorSizeW.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
                m_txtSensorSizeH.Size = new System.Drawing.Size(100, 35);
                m_txtSensorSizeW.Size = new System.Drawing.Size(100, 35);
            }
            else
            {
                resetSnsrSizeBox();
            }
            CheckSnsrSizeIsSelected();
        }
    }
}
