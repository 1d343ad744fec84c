/*
 * Event handlers and worker code for the capture page, which previews a chosen video source and
 * starts or stops chessboard calibration. The DirectShow frame callback clones each frame into a
 * queue and into shared bitmaps on Program.m_ctrl. A polling thread moves queued frames to the
 * view only while a source is chosen and no capture runs, so m_bStartCpt both pauses the preview
 * and flips the start button between start and stop. Start needs a chosen source and numeric
 * sensor sizes, then runs a chessboard precheck before launching the capture thread. OnHide and
 * OnClosed stop the DirectShow, DeckLink and AJA sources, and OnHide also stops capture.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Collections.Concurrent;
using System.Linq.Expressions;
using System.Drawing.Text;
using AForge.Video;
using AForge.Video.DirectShow;
using CsMod;
using VPTool.Properties;
using DortaRen;

namespace VPTool
{
    public partial class pnlMain : Panel
    {
        #region self define function

        /// <summary>
        /// Shows the pressed folder icon while the button is held; MouseUp restores the normal
        /// icon.
        /// </summary>
        private void M_pbSelectFolder_MouseDown(object sender, MouseEventArgs e)
        {
            // change pic show 按下文字按鈕被按下去了

            m_pbSelectFolder.Image = Resources.folder_press;
        }

        private void M_pbSelectFolder_MouseUp(object sender, MouseEventArgs e)
        {
            // Resets the icon to 16x16 and places it 60 pixels in from the table's right edge,
            // level with the data-location label. For example, a table 400 wide puts it at x =
            // 340.
            m_pbSelectFolder.Size = new Size(16, 16);
            int nW = m_tblCtrl.Width - 30 - 30;
            int nH = m_lblDataLocation.Location.Y;

            // 調整對應應有的座標
            m_pbSelectFolder.Location = new Point(nW, nH);
            m_pbSelectFolder.Image = Resources.folder;
        }

        /// <summary>
        /// Timer poll that shows the placeholder image when there is no source, hides hint tooltips
        /// once the cursor has left them, and clears the error hint when no capture runs. Any
        /// exception is logged so the timer keeps ticking.
        /// </summary>
        private void M_tmrStatus_Tick(object sender, EventArgs e)
        {
            try 
            {
                // All three source kinds must be absent (DirectShow camera, DeckLink device and
                // AJA frame thread) before the placeholder is shown and the aim reminder hidden.
                if( m_myCam == null && m_selectedDeckLinkDevice == null && m_threadGetAjaNewFrame == null)
                {
                    m_pbCamView.Image = Resources.SelectCam;// no source bg
                    m_pnlAimReminder.SendToBack();
                    m_pnlAimReminder.Visible = false;
                }
                if (m_bExpLogHintHover)
                {
                    // The tooltip closes once the cursor is more than 8 pixels from where the
                    // hover began. From (100,100), a cursor at (106,107) is √85 ≈ 9.2 away and
                    // closes it, while (105,105) is √50 ≈ 7.1 away and keeps it.
                    if (Math.Sqrt((Math.Pow(Cursor.Position.X - m_ptExpLogHint.X, 2)) +
                                (Math.Pow(Cursor.Position.Y - m_ptExpLogHint.Y, 2))) > 8)
                    {
                        m_toolTipExpLog.Hide();
                        m_toolTipExpLog.SendToBack();
                        m_bExpLogHintHover = false;
                        m_pbExportLogHint.Image = Resources.HintWhite;
                    }
                }
                if (m_bSnsrSizeHintHover)
                {
                    if (Math.Sqrt((Math.Pow(Cursor.Position.X - m_ptSnsrSizeHint.X, 2)) +
                                (Math.Pow(Cursor.Position.Y - m_ptSnsrSizeHint.Y, 2))) > 8)
                    {
                        m_toolTipSnsrSize.Hide();
                        m_toolTipSnsrSize.SendToBack();
                        m_bSnsrSizeHintHover = false;
                        m_pbSnsrSizeHint.Image = Resources.HintWhite;
                    }
                }
                if (m_bFocusHintHover)
                {
                    if (Math.Sqrt((Math.Pow(Cursor.Position.X - m_ptFocusHint.X, 2)) +
                                (Math.Pow(Cursor.Position.Y - m_ptFocusHint.Y, 2))) > 8)
                    {
                        m_toolTipFocusHint.Hide();
                        m_toolTipFocusHint.SendToBack();

                        m_bFocusHintHover = false;
                        m_pbFocusHint.Image = Resources.HintWhite;
                    }
                }

                if (m_bZoomHintHover)
                {
                    if (Math.Sqrt((Math.Pow(Cursor.Position.X - m_ptZoomHint.X, 2)) +
                                (Math.Pow(Cursor.Position.Y - m_ptZoomHint.Y, 2))) > 8)
                    {
                        m_toolTipZoomHint.Hide();
                        m_toolTipZoomHint.SendToBack();
                        m_bZoomHintHover = false;
                        m_pbZoomHint.Image = Resources.HintWhite;
                    }
                }

                // The capture error hint only has meaning while the chessboard capture thread
                // exists.
                if(Program.m_ctrl.m_threadCptChBrd == null)
                {
                    m_pnlCptErrorHint.Visible = false;
                }
            }
            catch(Exception ex)
            {
                Program.m_ctrl.FormatLine("M_tmrStatus_Tick", ex.ToString());
            }
        }

        /// <summary>
        /// Stops everything when the page is hidden. Setting m_bStartCpt first makes the click
        /// handler take its stop branch, and the null event args skip both the confirmation prompt
        /// and the multi-lens continue dialog.
        /// </summary>
        private void OnHide()
        {
            m_bStartCpt = true;
            M_IcobtnStart_MouseClick(null, null);
            // Settings are saved before the sources are released.
            Program.m_ctrl.saveIni();
            releaseCam();
            try
            {
                StopDirectShow();
                StopDeckLinkCam();
                // The DeckLink event hooks are only removed when DeckLink setup succeeded, as the
                // flag records.
                if (bSeccDecklink)
                {
                    releaseBMDFunction();
                }
                StopAjaThread();
                StopAjaDllThread();
            }
            catch (Exception ex)
            {
                Program.m_ctrl.FormatLine(m_sTAG, "Failed to close Camera: " + ex);
            }
        }

        /// <summary>
        /// Unhooks the DeckLink preview and discovery events. Removal works with new delegate
        /// instances because delegates compare equal by target and method.
        /// </summary>
        public void releaseBMDFunction()
        {
            m_previewCallback.RenderFrame -= new EventHandler(ProcessDeckLinkImage);
            m_deckLinkDiscovery.Disable();
            m_deckLinkDiscovery.DeviceArrived -= new EventHandler<DeckLinkDiscoveryEventArgs>(AddDeckLinkDevice);
        }

        /// <summary>
        /// Shutdown path like OnHide, but it neither stops a running capture nor calls releaseCam.
        /// It removes the DeckLink hooks inline, with the same steps as releaseBMDFunction.
        /// </summary>
        public void OnClosed()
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
                    m_deckLinkDiscovery.DeviceArrived -= new EventHandler<DeckLinkDiscoveryEventArgs>(AddDeckLinkDevice);
                }
                StopAjaThread();
                StopAjaDllThread();
            }
            catch (Exception ex)
            {
                Program.m_ctrl.FormatLine(m_sTAG, "Failed to close Camera: " + ex);
            }
        }

        /// <summary>
        /// AForge NewFrame handler, run on the video source's thread. The frame is cloned because
        /// the source owns e.Frame and reuses it after the handler returns.
        /// </summary>
        private void Cam_NewFrame(object sender, NewFrameEventArgs e)
        {
            // Logs only the first callback, so the log shows that frames are arriving without one
            // line per frame.
            if (!m_bRecordLog)
            {
                Program.m_ctrl.FormatLine(m_sTAG, "In callback Cam_NewFrame");
                m_bRecordLog = true;
            }

            Bitmap bmp = (Bitmap)e.Frame.Clone();
            try
            {
                lock (Program.m_ctrl.m_lockerBmpDwScale)
                {
                    // The same clone is queued for the preview thread and published as
                    // m_bmpDWScale, which CheckFeaturePoint reads. m_bmpSave gets its own copy
                    // under a separate lock.
                    m_queBmpSrc.Enqueue(bmp);
                }
                Program.m_ctrl.m_bmpDWScale = bmp;

                lock (Program.m_ctrl.m_lockerBmpSave)
                {
                    Program.m_ctrl.m_bmpSave = (Bitmap)bmp.Clone();
                }
                m_dtUpdatePic = DateTime.Now;

                // Camera and display resolution are both set to the raw frame size;
                // CheckFeaturePoint crops with the display size.
                Program.m_ctrl.m_nCamResolutionW = bmp.Width;
                Program.m_ctrl.m_nCamResolutionH = bmp.Height;

                Program.m_ctrl.m_nDisplayResolutionW = bmp.Width;
                Program.m_ctrl.m_nDisplayResolutionH = bmp.Height;
            }
            catch (Exception ex)
            {
                Program.m_ctrl.FormatLine(m_sTAG, ex.StackTrace + ":" + ex);
            }
        }

        /// <summary>
        /// Preview loop for DirectShow sources, polling every 200 ms. It ends only when
        /// StopDirectShow aborts it; an abort raised inside the try is logged by the catch and then
        /// rethrown by the runtime.
        /// </summary>
        private void ThrdDirectShow()
        {
            while (true)
            {
                Thread.Sleep(200);
                try
                {
                    // Preview pauses while a capture runs (m_bStartCpt true) or before any video
                    // source is chosen.
                    if (m_bSelectVideo && !m_bStartCpt)
                    {
                        lock (Program.m_ctrl.m_lockerBmpDwScale)
                        {
                            Bitmap bmpTmp;

                            // Only one frame is dequeued per pass; when frames arrive faster than
                            // five per second the queue drops the oldest beyond its three. The view
                            // is set on the UI thread.
                            if (m_queBmpSrc.TryDequeue(out bmpTmp))
                            {
                                // BeginInvoke returns at once; the lambda captures this pass's
                                // bmpTmp, so each posted update shows its own frame.
                                this.BeginInvoke((Action)(() => m_pbCamView.Image = bmpTmp));
                            }
                        }
                        // The frames replaced here and in Cam_NewFrame are not freed, and their
                        // pixels are memory the collector does not count, so it is run here, as
                        // DefWndProc (case 10) does during the capture.
                        GC.Collect();
                    }
                }
                catch (Exception ex)
                {
                    Program.m_ctrl.FormatLine(m_sTAG, ex.StackTrace + ": ThrdDirectShow:" + ex);
                }
            }
        }

        /// <summary>
        /// The camera is stopped and unhooked only if it is running; one that exists but is not
        /// running keeps its reference. The preview thread is aborted in either case.
        /// </summary>
        public void StopDirectShow()
        {
            if (m_myCam != null && m_myCam.IsRunning)
            {
                m_myCam.Stop();
                m_myCam.NewFrame -= new NewFrameEventHandler(Cam_NewFrame);
                m_myCam = null;
            }
            if (m_thrdDirectShow != null) { m_thrdDirectShow.Abort(); m_thrdDirectShow = null; }
        }


        /// <summary>
        /// Precheck run before capture. It crops the latest frame to the display resolution, scales
        /// it to 960x540 and looks for the configured chessboard. Any exception in the crop, resize
        /// or detection gives false.
        /// </summary>
        private bool CheckFeaturePoint()
        {
            try
            {
                Bitmap bmp;
                lock (Program.m_ctrl.m_lockerBmpDwScale)
                {
                    bmp = Program.m_ctrl.ResizeImage(Program.m_ctrl.m_bmpDWScale.Clone(new Rectangle(0, 0, Program.m_ctrl.m_nDisplayResolutionW, Program.m_ctrl.m_nDisplayResolutionH), Program.m_ctrl.m_bmpDWScale.PixelFormat), 960, 540);
                }
                if (bmp == null)
                    return false;
                Emgu.CV.Util.VectorOfPoint vop = new Emgu.CV.Util.VectorOfPoint();
                return Program.m_ctrl.FindChessboardCorners(bmp, ref vop, Program.m_ctrl.m_nChessRow, Program.m_ctrl.m_nChessCol);
            }
            catch (Exception)
            {
                return false;
            }
        }

        // check sensor size isn't 0
        private void CheckSnsrSizeIsSelected()
        {
            // Does nothing until a source is chosen, that is while the combo text still contains
            // "Select".
            if (!m_btnCmbVideo.Text.Contains("Select"))
            {
                // Any text that parses as a number, 0 included, enables the start button;
                // otherwise the hint is shown and start is disabled.
                if (Double.TryParse(m_txtSensorSizeH.Text, out double dH) && Double.TryParse(m_txtSensorSizeW.Text, out double dW))
                {
                    m_pnlSnsrSizeHint.Visible = false;
                    m_pnlSnsrSizeHint.SendToBack();
                    m_IcobtnStart.Image = Resources.play;
                    m_IcobtnStart.bEnable = true;
                }
                else
                {
                    // Centres the hint over the camera view, 50 pixels above the start button.
                    // With the view at X=100 and width 800 and a hint width of 200, nL = 100 + 400
                    // - 100 = 400.
                    int nL = m_pbCamView.Location.X + m_pbCamView.Width / 2 - m_pnlSnsrSizeHint.Width / 2;
                    int nT = m_IcobtnStart.Location.Y - m_pnlSnsrSizeHint.Height - 50;

                    m_pnlSnsrSizeHint.Location = new Point(nL, nT);
                    m_pnlSnsrSizeHint.Invalidate();
                    m_pnlSnsrSizeHint.Visible = true;
                    m_tblCtrl.Refresh();
                    m_pnlSnsrSizeHint.BringToFront();
                    m_IcobtnStart.Image = Resources.PlayDisable;
                    m_IcobtnStart.bEnable = false;
                }

            }
        }

        /// <summary>
        /// Shows the continue-calibration dialog over a maximized black form at 70% opacity that
        /// dims the screen. The black form is the dialog's owner and is disposed once the dialog
        /// closes.
        /// </summary>
        private void showContinueCalib()
        {
            Form black = new System.Windows.Forms.Form();

            using (pgContinueCalib continueCalibration = new pgContinueCalib(false))
            {
                continueCalibration.TopMost = true;
                
                black.StartPosition = FormStartPosition.Manual;
                black.FormBorderStyle = FormBorderStyle.None;
                black.Opacity = 0.7d;
                black.BackColor = Color.Black;
                black.WindowState = FormWindowState.Maximized;
                black.TopMost = false;
                black.Location = this.Location;
                black.ShowInTaskbar = false;
                black.Show();
                continueCalibration.Owner = black;
                DialogResult dr = continueCalibration.ShowDialog();
                // Cancel and No both bring this panel back to the front; any other result leaves
                // it as it is.
                if (dr == DialogResult.Cancel)
                {
                    this.Show();
                    this.BringToFront();
                }
                else if (dr == DialogResult.No)
                {
                    this.Show();
                    this.BringToFront();
                }
                black.Dispose();
            }
            
            // Posts two user-defined messages (codes 24 and 25) to the parent window. PostMessage
            // queues them and returns without waiting.
            CsMod.ConstDef.PostMessage(this.Parent.Handle, CsMod.ConstDef.nIdMsgUserDef, 24, 1);
            CsMod.ConstDef.PostMessage(this.Parent.Handle, CsMod.ConstDef.nIdMsgUserDef, 25, 0);
        }

        /// <summary>
        /// Start/stop toggle keyed on m_bStartCpt. OnHide calls it with null args to force a stop
        /// without a prompt.
        /// </summary>
        private void M_IcobtnStart_MouseClick(object sender, MouseEventArgs e)
        {
            if (!m_bStartCpt)
            {
                if (!m_IcobtnStart.bEnable)
                    return;

                // Stored as {W, H}; the text-change handlers write index 0 for width and 1 for
                // height. Unparsable text stores {0, 0}.
                if (Double.TryParse(m_txtSensorSizeH.Text, out double dH) && Double.TryParse(m_txtSensorSizeW.Text, out double dW))
                    Program.m_ctrl.m_lsSensorSizeWH = new List<double> {dW, dH};
                else
                    Program.m_ctrl.m_lsSensorSizeWH = new List<double> { 0, 0 };
               
                // A failed precheck sets the error state and shows the aim reminder centred on the
                // view, but start still goes on below.
                if (!CheckFeaturePoint())
                {
                    Program.m_ctrl.FormatLine("CheckFeaturePoint()", "False");
                    Program.m_ctrl.m_enErrorState = enErrorFailed.DetectFrame;
                    m_pnlAimReminder.BringToFront();
                    m_pnlAimReminder.Location = new Point(m_pbCamView.Location.X + m_pbCamView.Width / 2 - m_pnlAimReminder.Width / 2,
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

                // A capture thread that already exists stops a second start here, after the
                // precheck has run.
                if (Program.m_ctrl.m_threadCptChBrd != null)
                    return;

                setUIParaEnable(false);

                ShowErrorPanel(false);

                Program.m_ctrl.m_sCaliResult = null;
                Program.m_ctrl.saveIni();
                initDirectory();

                m_IcobtnStart.Image = Resources.stop;
                m_IcobtnStart.Invalidate();
                
                // From here ThrdDirectShow stops updating the view, and the button's hover and
                // press images switch to the stop set.
                m_bStartCpt = true;

                m_pbDotAngleP45.Image = Resources.DotGray;
                m_pbBarLeft.Image = Resources.RectangleGray;
                m_pbDotAngleN45.Image = Resources.DotGray;
                m_pbBarRight.Image = Resources.RectangleGray;
                m_lblAngleP45.ForeColor = ColorTranslator.FromHtml(m_sFontDarkColor);
                m_lblAngleN45.ForeColor = ColorTranslator.FromHtml(m_sFontDarkColor);

                // Hands the capture thread the window handle, the view size and the pose option.
                Program.m_ctrl.startThreadCaptureChessBoard(this.Handle, m_pbCamView.Width, m_pbCamView.Height, m_chkGetPose.Checked, this);
            }
            else
            {
                // A real click asks for confirmation first; only DialogResult.OK goes on to stop.
                if (e != null)
                {
                    DialogResult dr = CustomMessageBox.ShowMessage("If you stop the calibration process now, you'll have to start over from the beginning. Stop now?", MessageBoxButtons.OKCancel, "Stop calibration?","Cancel","Stop");
                    if (dr != DialogResult.OK)
                    {
                        return;
                    }
                }

                // The flag is cleared before the thread is aborted, so the preview loop resumes
                // once capture ends.
                m_bStartCpt = false;
                Program.m_ctrl.abortThreadCaptureChessBoard();

                setPictureboxSize(null); // 還原可見區域大小
                setUIParaEnable(true);

                // Resets the step counter to -1 and puts the angle indicators back to their start
                // state, with the 0° dot blue.
                Program.m_ctrl.m_nCurStep = -1;
                m_IcobtnStart.Image = Resources.play;
                m_pbDotAngleN45.Image = Resources.DotGray;
                m_pbDotAngleP45.Image = Resources.DotGray;
                m_pbDotAngle0.Image = Resources.DotBlue;
                m_pbBarLeft.Image = Resources.RectangleGray;
                m_pbBarRight.Image = Resources.RectangleGray;
                m_lblAngleN45.ForeColor = ColorTranslator.FromHtml(m_sFontDarkColor);
                m_lblAngleP45.ForeColor = ColorTranslator.FromHtml(m_sFontDarkColor);
                m_pnlCptErrorHint.Visible = false;

                if (!Program.m_ctrl.m_bMultiLensMode && e != null)
                {
                }
                else if(Program.m_ctrl.m_bMultiLensMode && Program.m_ctrl.m_dicCR.Count > 0 && e != null)
                {
                    m_pnlCptErrorHint.SendToBack();
                    m_pnlCptErrorHint.Visible = false;
                    showContinueCalib();
                }
            }
        }

        /// <summary>
        /// Restores the idle image for the current state; a disabled button keeps the image
        /// CheckSnsrSizeIsSelected gave it.
        /// </summary>
        private void M_IcobtnStart_MouseLeave(object sender, System.EventArgs e)
        {

            if (!m_IcobtnStart.bEnable)
                return;

            if (!m_bStartCpt)
            {
                m_IcobtnStart.Image = Resources.play;
            }
            else
            {
                m_IcobtnStart.Image = Resources.stop;
            }
        }

        /// <summary>
        /// Hover image follows the same state rule as MouseLeave and MouseDown.
        /// </summary>
        private void M_IcobtnStart_MouseHover(object sender, System.EventArgs e)
        {
            if (!m_IcobtnStart.bEnable)
                return;

            if (!m_bStartCpt)
            {
                m_IcobtnStart.Image = Resources.PlayHover;
            }
            else
            {
                m_IcobtnStart.Image = Resources.StopHover;
            }
        }

        private void M_IcobtnStart_MouseDown(object sender, MouseEventArgs e)
        {
            if (!m_IcobtnStart.bEnable)
                return;

            if (!m_bStartCpt)
            {
                m_IcobtnStart.Image = Resources.Playpress;
            }
            else
            {
                m_IcobtnStart.Image = Resources.stoppress;
            }
        }

        private void m_btnStart_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Opens the online update dialog. On OK it waits one second and then runs the close path
        /// to stop all sources. Any exception from the dialog is ignored.
        /// </summary>
        private void m_btnStop_Click(object sender, EventArgs e)
        {
            try
            {
                DlgOnlineUpdate dlgUpdate = new DlgOnlineUpdate();
                dlgUpdate.init(false,false);
                DialogResult result = dlgUpdate.ShowDialog();
                if (result == DialogResult.OK)
                {
                    System.Threading.Thread.Sleep(1000);
                    OnClosed();
                }
            }
            catch(Exception)
            { 

            }
        }

        /// <summary>
        /// The folder dialog runs on its own thread so the UI thread is not blocked while it is
        /// open.
        /// </summary>
        private void m_pbSelectFolder_Click(object sender, EventArgs e)
        {
            if(m_pbSelectFolder.Enabled)
            {
                Thread thrdDirBrowser = new Thread(openFolderDir);
                thrdDirBrowser.ApartmentState = ApartmentState.STA;//調整到STA模式才能顯示出來
                thrdDirBrowser.Start();
            }
        }

        /// <summary>
        /// A non-null m_folderBrowserDB means a dialog is already open, so a repeated click opens
        /// no second one; the field is cleared when the dialog closes.
        /// </summary>
        private void openFolderDir()
        {
            if (m_folderBrowserDB != null)
                return;

            m_folderBrowserDB = new FolderBrowserDialog();
            m_folderBrowserDB.Description = "Please select the target folder.";
            if (Directory.Exists(Program.m_ctrl.m_sSavePath))
                m_folderBrowserDB.SelectedPath = Program.m_ctrl.m_sSavePath;

            // The new TopMost form is used only as the owner so the dialog appears above other
            // windows; it is never shown.
            if (m_folderBrowserDB.ShowDialog(new Form { TopMost = true }) == DialogResult.OK)
            {
                Program.m_ctrl.m_sSavePath = m_folderBrowserDB.SelectedPath;
                // This runs on the dialog thread, so the label is updated through the marshalling
                // helper.
                DelSetLblDirectory();
            }
            m_folderBrowserDB = null;
        }

        /// <summary>
        /// Updates the directory label on the UI thread; Invoke waits until the update has
        /// finished.
        /// </summary>
        private void DelSetLblDirectory()
        {
            // 代表中執行Invoke所呼叫的控制項,otherwise為false
            if (this.InvokeRequired)
            {
                // 此為我們自定義的委派, pgFunction為執行的函式
                DelRefreshCtrlPnl f = new DelRefreshCtrlPnl(setLblDirectory);
                // 此處Invoke只能傳入委派
                this.Invoke(f);
            }
            else
            {
                // 若非跨執行緒Invoke沒問題
                setLblDirectory();
            }
        }
        /// <summary>
        /// Shows the save path in the label, cutting paths longer than 60 characters, then
        /// refreshes the history label, the buttons and the layout.
        /// </summary>
        private void setLblDirectory()
        {
            // Keeps the first and last 30 characters. For an 80-character path, nLen = 20, so the
            // tail is Substring(50, 30), characters 50 to 79, and the label holds 63 characters.
            if (Program.m_ctrl.m_sSavePath.Length > 60)
            {
                int nLen = Program.m_ctrl.m_sSavePath.Length - 60;
                m_lblDirectory.Text = Program.m_ctrl.m_sSavePath.Substring(0, 30) + "..." + Program.m_ctrl.m_sSavePath.Substring(30 + nLen, Program.m_ctrl.m_sSavePath.Length- (30 + nLen));
            }
            else
                m_lblDirectory.Text = Program.m_ctrl.m_sSavePath;

            setLblHistoryAndBtn();
            m_tblCtrl.Refresh();
            this.Invalidate();
        }

        /// <summary>
        /// Clears text that is not a number; the clear fires this handler again with "", which
        /// changes nothing. Numbers go to index 1 (height); empty text keeps the stored value. The
        /// list needs two entries.
        /// </summary>
        private void m_txtSensorSizeH_TextChanged(object sender, EventArgs e)
        {
            string sH = m_txtSensorSizeH.Text;
            bool bSuccess = Double.TryParse(sH, out double dT);

            if(!bSuccess && sH != "")
            {
                m_txtSensorSizeH.Text = "";
            }
            else if(bSuccess && sH != "")
            {
                Program.m_ctrl.m_lsSensorSizeWH[1] = dT;
            }
        }

        /// <summary>
        /// Same rule as the height box, writing width to index 0.
        /// </summary>
        private void m_txtSensorSizeW_TextChanged(object sender, EventArgs e)
        {
            string sW = m_txtSensorSizeW.Text;
            bool bSuccess = Double.TryParse(sW, out double dT);
            if (!bSuccess && sW != "")
            {
                m_txtSensorSizeW.Text = "";
            }
            else if (bSuccess && sW != "")
            {
                Program.m_ctrl.m_lsSensorSizeWH[0] = dT;
            }
        }

        private void m_chkGetPose_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Opens the chart page with the configured chessboard rows, columns and zone.
        /// </summary>
        private void m_btnChkClr_Click(object sender, EventArgs e)
        {
            pgChart pg = new pgChart(Program.m_ctrl.m_nChessRow, Program.m_ctrl.m_nChessCol);
            pg.m_strZone = Program.m_ctrl.m_strZone;
            pg.ShowDialog();
        }

        /// <summary>
        /// The result is cleared before the dialog, so a non-null value afterwards can only come
        /// from this calibration run.
        /// </summary>
        private void m_btnCaliTest_Click(object sender, EventArgs e)
        {
            Program.m_ctrl.m_sCaliResult = null;
            DlgCalibration pg = new DlgCalibration();
            pg.StartPosition = FormStartPosition.CenterParent;
            pg.init();
            pg.ShowDialog(this);
            if(Program.m_ctrl.m_sCaliResult != null)
            {
                // Multi-lens mode goes to the continue dialog; single-lens mode shows the result
                // page; no result shows the failure page.
                if(Program.m_ctrl.m_bMultiLensMode)
                {
                    showContinueCalib();
                }
                else
                {
                    pgCalibResult_2 cR2 = new pgCalibResult_2();
                    cR2.StartPosition = FormStartPosition.CenterParent;
                    cR2.TopMost = true;
                    cR2.ShowDialog();
                }
            }
            else
            {
                pgCalibFailed pf = new pgCalibFailed();
                pf.StartPosition = FormStartPosition.CenterParent;
                pf.TopMost = true;
                pf.ShowDialog();
            }
        }
       
        //Video Source & snr size
        private void lsLblCam_MouseClick(object sender, MouseEventArgs e)
        {
            // The label text is matched against DeckLink first, then AJA, then DirectShow; the
            // first kind that matches is started.
            Label lbl = (Label)sender; // 取得 sender ，將發送之控制項指標強制轉型並取得控制項 ID

            // DeckLink devices are keyed by their exact trimmed name.
            if (DeckLinkDeviceDict.Count != 0 && DeckLinkDeviceDict.ContainsKey(lbl.Text.Trim()))
            {
                if (DeckLinkDeviceDict.TryGetValue(lbl.Text.Trim(), out DeckLinkDevice selectedDevice))
                {
                    StartDeckLinkCam(selectedDevice);
                    VisibleStateControls(true);
                }
            }
            else if (m_lsAJAInputChannel.Find(x => x.Contains(lbl.Text.Trim())) != null && m_lsAJAInputChannel.Count != 0)
            {
                m_sAjaInputChannel = m_lsAJAInputChannel.Find(x => x.Contains(lbl.Text.Trim()));
                m_nSelectedAJAInputChannel = m_lsAJAInputChannel.FindIndex(x => x.Contains(lbl.Text.Trim())) + 1;//choose interface channel
                // The resolution watcher starts before the previous AJA thread is stopped. The
                // channel and 4K/1080 mode are then set, and the format is read before the two
                // threads start.
                m_taskCheckAjaResolution = Task.Factory.StartNew(() => threadResolutionChangeReminder());
                StopAjaThread();
                Program.m_ctrl.FormatLine("start AJA thread", lbl.Text + ", m_nSelectedAJAInputChannel:" + m_nSelectedAJAInputChannel.ToString() + ", m_sAjaInputChannel:" + m_sAjaInputChannel);

                setChannalIdx4K(m_nSelectedAJAInputChannel);
                Aja4KOr1080(m_nSelectedAJAInputChannel);//1080 or 4k
  

                m_nAjaCurFormatIndex = AJAGetVideoFormat4k();
                Program.m_ctrl.FormatLine("start AJA thread 4K", "m_nAjaCurFormatIndex:" + m_nAjaCurFormatIndex.ToString());

                // One thread runs AJA init and 4K capture and the other fetches frames for
                // display; the timer treats m_threadGetAjaNewFrame as the sign that an AJA source
                // is active.
                m_threadDllGetAjaNewFrame4k = new Thread(AjaInitAndCapture4k);
                m_threadDllGetAjaNewFrame4k.Start();
                m_threadGetAjaNewFrame = new Thread(StartAjaCam);//thread get picture
                m_threadGetAjaNewFrame.Start();
                VisibleStateControls(true);
            }
            else
            {
                // DirectShow sources are opened only when the text matches a listed camera label
                // exactly.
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

            // Names longer than 22 characters are cut to fit the combo button; the whole name is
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
            m_btnCmbVideo.Image = Resources.selectDown;
            
            // restart the cmb video thread
            m_bVideoCmbPauseThrd = false;

            // start 檢查是否有選擇視訊源與 sensor Size 數值
            CheckSnsrSizeIsSelected();

        }

        /// <summary>
        /// Reopens the source named on the combo button without a click. It prefers the full name
        /// in Tag and falls back to the shown text. Unlike the click handler it does not set Tag or
        /// recheck the sensor size.
        /// </summary>
        private void lsLblCamContinue()
        {
            string sVideo = ((string)m_btnCmbVideo.Tag ?? m_btnCmbVideo.Text).Trim();
            Program.m_ctrl.FormatLine(m_sTAG, "Video source continue working : " + sVideo);

            // Same order as the click handler: DeckLink by name, then AJA by containment, then
            // DirectShow labels compared after trimming.
            if (DeckLinkDeviceDict.Count != 0 && DeckLinkDeviceDict.ContainsKey(sVideo.Trim()))
            {
                if (DeckLinkDeviceDict.TryGetValue(sVideo.Trim(), out DeckLinkDevice selectedDevice))
                {
                    StartDeckLinkCam(selectedDevice);
                    VisibleStateControls(true);
                }
            }
            else if (m_lsAJAInputChannel.Find(x => x.Contains(sVideo)) != null && m_lsAJAInputChannel.Count != 0)
            {
                m_sAjaInputChannel = m_lsAJAInputChannel.Find(x => x.Contains(sVideo));
                m_nSelectedAJAInputChannel = m_lsAJAInputChannel.FindIndex(x => x.Contains(sVideo)) + 1;//choose interface channel
                m_taskCheckAjaResolution = Task.Factory.StartNew(() => threadResolutionChangeReminder());
                StopAjaThread();
                Program.m_ctrl.FormatLine("start AJA thread", sVideo + ", m_nSelectedAJAInputChannel:" + m_nSelectedAJAInputChannel.ToString() );


                setChannalIdx4K(m_nSelectedAJAInputChannel);
                Aja4KOr1080(m_nSelectedAJAInputChannel);//1080 or 4k


                m_nAjaCurFormatIndex = AJAGetVideoFormat4k();
                Program.m_ctrl.FormatLine("start AJA thread 4K", "m_nAjaCurFormatIndex:" + m_nAjaCurFormatIndex.ToString());
                m_threadDllGetAjaNewFrame4k = new Thread(AjaInitAndCapture4k);
                m_threadDllGetAjaNewFrame4k.Start();
                m_threadGetAjaNewFrame = new Thread(StartAjaCam);
                m_threadGetAjaNewFrame.Start();
                VisibleStateControls(true);
            }
            else
            {             
                for (int i = 0; i < m_lsLblCam.Count; i++)
                {
                    if (sVideo == m_lsLblCam[i].Text.Trim())
                    {
                        startCam(sVideo);
                        VisibleStateControls(true);
                        break;
                    }
                }
            }

            // Same 22-character cut as the click handler, so the button looks the same after a
            // resume.
            if (sVideo.Length > 22)
            {
                m_btnCmbVideo.Text = sVideo.Substring(0, 22) + "...";
            }
            else
            {
                m_btnCmbVideo.Text = sVideo;
            }
            m_btnCmbVideo.Image = Resources.selectDown;

            // restart the cmb video thread
            m_bVideoCmbPauseThrd = false;
        }

        /// <summary>
        /// Selecting a sensor-size entry fills the size boxes from the preset, rebuilds the list
        /// and clears the default-value checkbox. Only the Custom entry leaves the boxes open for
        /// editing.
        /// </summary>
        private void lsLblSnsr_MouseClick(object sender, MouseEventArgs e)
        {
            Label lbl = (Label)sender; // 取得 sender ，將發送之控制項指標強制轉型並取得控制項 ID
            m_lblSelectedSnsrSize = (Label)sender;
            // The label's Name, not its text, identifies the preset.
            updateBtnCmbSnsrSize(lbl.Name); // 據此變更combobox 顯示

            resetPnlSnsrSize();

            // 調整圖片
            m_btnCmbSnsrSize.Image = Resources.selectDown;

            // 調整 Size CTRL
            changeVisibleCtrlBassSnsrSize();

            // 調整鉤選
            m_pbChkDefaultVal.Image = Resources.Checkbox;
            Program.m_ctrl.m_bUseDefaultVal = false;

            // Presets lock both boxes, dim their text and fix their size; Custom restores them
            // through resetSnsrSizeBox.
            if (!lbl.Name.Contains(EnumSensorSize.Custom.ToString()))
            {
                m_txtSensorSizeH.Enabled = false;
                m_txtSensorSizeW.Enabled = false;
                m_txtSensorSizeH.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
                m_txtSensorSizeW.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
                m_txtSensorSizeH.Size = new Size(100, 35);
                m_txtSensorSizeW.Size = new Size(100, 35);
            }
            else
            {
                resetSnsrSizeBox();
            }

            //重新檢查
            CheckSnsrSizeIsSelected();
        }

        /// <summary>
        /// A name that is not an EnumSensorSize or has no DicSnsrSize entry changes nothing but the
        /// button colour.
        /// </summary>
        private void updateBtnCmbSnsrSize(string sSnsrSize)
        {
            // 根據名稱 search
            strSnsrSize strTmpSnsrSize = new strSnsrSize();

            if(Enum.TryParse(sSnsrSize, out EnumSensorSize eSS))
            {
                if (Program.m_ctrl.DicSnsrSize.TryGetValue(eSS, out strTmpSnsrSize))
                {
                    // Names longer than 20 characters are cut for the button, with "..." added.
                    if (strTmpSnsrSize.sName.Length > 20)
                    {
                        m_btnCmbSnsrSize.Text = strTmpSnsrSize.sName.Substring(0, 20) + "...";
                    }
                    else
                    {
                        m_btnCmbSnsrSize.Text = strTmpSnsrSize.sName;
                    }

                    // 數據被修改 / user 修改sensor size，都會導致 this count --1

                    // 一開始設定從0開始，點擊用戶列表會變成-1，Text變動計數-1，滿2次歸0後，Text變動計數改動計數-1
                    // 如果用戶點擊列表、數據沒修改 => -1 + 1 = 0; 
                    m_nUserClickCmb = 0;

                    // One decrement for each box whose text will change, so m_nUserClickCmb ends
                    // at 0, -1 or -2; two changed boxes give -2.
                    if (m_txtSensorSizeH.textBox1.Text != strTmpSnsrSize.dH.ToString())
                    {
                        m_nUserClickCmb--;
                    }
                    if (m_txtSensorSizeW.textBox1.Text != strTmpSnsrSize.dW.ToString())
                    {
                        m_nUserClickCmb--;
                    }

                    // 更改現有大小 + print 出來資訊
                    m_txtSensorSizeH.textBox1.Text = strTmpSnsrSize.dH.ToString();
                    m_txtSensorSizeW.textBox1.Text = strTmpSnsrSize.dW.ToString();
                }
            }
            
            //changeForeBtnCmbSnsrSize
            m_btnCmbSnsrSize.ForeColor = ColorTranslator.FromHtml(m_sItemFontColor);
        }

        /// <summary>
        /// Rebuilds the sensor-size list from the defaults, but only once a size has been selected.
        /// </summary>
        private void resetPnlSnsrSize()
        {
            if (m_lblSelectedSnsrSize == null)
                return;

            // 移除既有
            m_CtrlBassSnsrSize.PnlDataBass.Controls.Clear();

            // 補入預設
            AddPnlSnsrCmbList();
        }

        //VIdeo source & snr size label hover effect 
        private void lsLblCam_MouseLeave(object sender, System.EventArgs e)
        {
            // Shared leave handler for source and sensor labels. The selected sensor label keeps
            // its colour, compared by Name; other labels go back to grey.
            Label lbl = (Label)sender;
            lbl.BackColor = ColorTranslator.FromHtml("#364356");

            // 只貼合 selected 所設定用，其餘離開反灰
            if (m_lblSelectedSnsrSize != null && m_lblSelectedSnsrSize.Name == lbl.Name)
                return;

            lbl.ForeColor = ColorTranslator.FromHtml("#B6C3D6");
        }

        //VIdeo source & snr size label hover effect 
        private void lsLblCam_MouseHover(object sender, System.EventArgs e)
        {
            // Hover highlight for the same labels; the selected sensor label's text colour stays
            // unchanged.
            Label lbl = (Label)sender;
            lbl.BackColor = ColorTranslator.FromHtml("#596677");

            // 只貼合 selected 所設定用，其餘離開反灰
            if (m_lblSelectedSnsrSize != null && m_lblSelectedSnsrSize.Name == lbl.Name)
                return;

            lbl.ForeColor = ColorTranslator.FromHtml("#FFFFFF");
        }

        #endregion
    }
}
