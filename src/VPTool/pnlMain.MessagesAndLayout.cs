/*
 * Handles the program's custom window messages for the main calibration page and lays out the
 * page's controls. DefWndProc takes only messages whose id is CsMod.ConstDef.nIdMsgUserDef and
 * switches first on WParam, then on LParam. WParam 29 drives the live preview: it takes frames
 * from m_queBmpSrc under Program.m_ctrl.m_lockerBmpDwScale, draws the progress fraction and box on
 * a copy kept in m_bmpRedBox, lights the angle indicators by step, and opens result, failure and
 * rotate-hint dialogs. Other WParam values show, stop or restart the page, send it back, or fill
 * the sensor size fields. OnResize places every control with fixed pixel offsets from the page
 * size. OnVisibleChanged stores the page's handle in m_handleMainPg each time the page is shown,
 * so that senders post to this window.
 */
using Emgu.CV;
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace VPTool
{
    public partial class pnlMain : Panel
    {


        /// <summary>
        /// Every message of the user-defined id is handled entirely here and is never passed on to
        /// base.DefWndProc. Any other message goes to base.DefWndProc unchanged.
        /// </summary>
        protected override void DefWndProc(ref Message m)
        {
            // Both parameters are widened to Int64 so that the switches compare signed values; for
            // example, the LParam of -2 tested under WParam 2 keeps its sign.
            Int64 WPARam = m.WParam.ToInt64();
            Int64 LPARam = m.LParam.ToInt64();
            {
                if (m.Msg == CsMod.ConstDef.nIdMsgUserDef)
                {
                    switch (WPARam)
                    {
                        case 29:

                            // Repaints the panel for every LParam under 29, including the codes
                            // that do nothing else (14, 20) and unknown codes.
                            Invalidate();
                            switch (LPARam)
                            {
                                #region Show error panel
                                case 0:
                                    InitShowErrorPanel();
                                    break;
                                #endregion

                                #region 顯示畫面縮小的影像(監看影像)
                                case 1:
                                    {
                                        try
                                        {
                                            // Cases 1, 3, 4 and 21 all take this lock around the
                                            // dequeue, so other code that locks the same object
                                            // cannot run while a frame is being taken.
                                            lock (Program.m_ctrl.m_lockerBmpDwScale)
                                            {
                                                Bitmap bmpCameraViewTmp;
                                                // An empty queue returns from DefWndProc at once and
                                                // leaves the picture box showing its previous image.
                                                // Nothing runs after the switch, so returning here
                                                // has the same effect as breaking.
                                                if (!m_queBmpSrc.TryDequeue(out bmpCameraViewTmp)) return;
                                                m_pbCamView.Image = bmpCameraViewTmp;
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            Program.m_ctrl.FormatLine("DefWndProc - ChkImgQuality", ex.ToString());
                                        }
                                    }
                                    break;
                                #endregion

                                #region 更新角度狀態
                                case 2:
                                    {
                                        // The indicators go left to right as 0°, left bar, +45°,
                                        // right bar, -45°. Step -1 or 1 greys everything. Step 2
                                        // lights the left bar and the +45° dot, and step 3 lights
                                        // the right side. Each step leaves the other side as it
                                        // was, so after step 3 both sides are blue. Any other step
                                        // value changes nothing.
                                        switch (Program.m_ctrl.m_nCurStep)
                                        {
                                            case -1:
                                            case 1:
                                                m_pbDotAngleP45.Image = Properties.Resources.DotGray;
                                                m_pbBarLeft.Image = Properties.Resources.RectangleGray;
                                                m_pbDotAngleN45.Image = Properties.Resources.DotGray;
                                                m_pbBarRight.Image = Properties.Resources.RectangleGray;
                                                m_lblAngleP45.ForeColor = ColorTranslator.FromHtml(m_sFontDarkColor);
                                                m_lblAngleN45.ForeColor = ColorTranslator.FromHtml(m_sFontDarkColor);
                                                break;
                                            case 2:
                                                m_pbDotAngleP45.Image = Properties.Resources.DotBlue;
                                                m_pbBarLeft.Image = Properties.Resources.RectangleBlue;
                                                m_lblAngleP45.ForeColor = ColorTranslator.FromHtml(m_sFontColor);
                                                break;
                                            case 3:
                                                m_pbDotAngleN45.Image = Properties.Resources.DotBlue;
                                                m_pbBarRight.Image = Properties.Resources.RectangleBlue;
                                                m_lblAngleN45.ForeColor = ColorTranslator.FromHtml(m_sFontColor);
                                                break;
                                        }
                                    }
                                    break;
                                #endregion

                                #region 顯示畫完紅框(監看影像)
                                case 3:
                                    {
                                        lock (Program.m_ctrl.m_lockerBmpDwScale)
                                        {
                                            try
                                            {
                                                Bitmap bmpCameraViewTmp;
                                                if (!m_queBmpSrc.TryDequeue(out bmpCameraViewTmp)) return;

                                                // Clone copies the whole frame into a new bitmap.
                                                // The view shows this copy in m_bmpRedBox rather
                                                // than the dequeued frame itself.
                                                m_bmpRedBox = bmpCameraViewTmp.Clone(new Rectangle(0, 0, bmpCameraViewTmp.Width, bmpCameraViewTmp.Height),
                                                    bmpCameraViewTmp.PixelFormat);

                                                m_pbCamView.Image = m_bmpRedBox;

                                            }
                                            catch (Exception ex)
                                            {
                                                Program.m_ctrl.FormatLine("In DefWndProc", ex.ToString());
                                            }
                                        }

                                    }
                                    break;
                                #endregion

                                #region 畫框與進度後設定增益
                                case 4:
                                    {
                                        try
                                        {


                                            // The flag stays raised while the frame is cropped and
                                            // drawn on, and is cleared only once drawing has
                                            // finished.
                                            Program.m_ctrl.m_bDrawing = true;

                                            lock (Program.m_ctrl.m_lockerBmpDwScale)
                                            {
                                                Bitmap bmpCameraViewTmp;
                                                if (!m_queBmpSrc.TryDequeue(out bmpCameraViewTmp)) return;

                                                // Crops from the top-left corner to the display
                                                // resolution. A rectangle larger than the frame
                                                // makes Clone throw, and the catch below logs the
                                                // exception.
                                                m_bmpRedBox = bmpCameraViewTmp.Clone(
                                                    new Rectangle(0, 0, Program.m_ctrl.m_nDisplayResolutionW, Program.m_ctrl.m_nDisplayResolutionH),
                                                    bmpCameraViewTmp.PixelFormat);

                                            }
                                            using (Graphics g = Graphics.FromImage(m_bmpRedBox))
                                            {
                                                // The fraction label sits near the bottom middle of
                                                // the box. For example, with ptBox.X 100 and
                                                // m_nBoxWLen 400, x is 100 + 200 - 20 = 280, and
                                                // with ptBox.Y 50 and m_nBoxHLen 180, y is 50 + 180
                                                // - 20 = 210. The denominator is the shot count for
                                                // the current step, and the numerator is m_nSwitch +
                                                // 1 capped at that count. m_nCurStep must be 1 or
                                                // more here, or the array index is -1. m_nNowX and
                                                // m_nNowY are in the corner search's 640x480 picture,
                                                // ptBox in the frame's pixels.
                                                PointF ptBox = Program.m_ctrl.CalculateResizePointToOriginSize(new PointF(Program.m_ctrl.m_nNowX, Program.m_ctrl.m_nNowY));
                                                drawFraction(g, (int)ptBox.X + Program.m_ctrl.m_nBoxWLen / 2 - Program.m_ctrl.m_nBoxWLen / 20

                                                    , (int)ptBox.Y + Program.m_ctrl.m_nBoxHLen - Program.m_ctrl.m_nBoxHLen / 9

                                                    , Program.m_ctrl.m_nAryCptDivided[Program.m_ctrl.m_nCurStep - 1]
                                                    , Program.m_ctrl.m_nSwitch + 1 <= Program.m_ctrl.m_nAryCptDivided[Program.m_ctrl.m_nCurStep - 1] ? Program.m_ctrl.m_nSwitch + 1 : Program.m_ctrl.m_nSwitch);


                                                Pen pen;
                                                // The port part is true only for NotSpecified,
                                                // Port02 or Port12. The box is blue only when there
                                                // is also no error state; otherwise it is red.
                                                if (Program.m_ctrl.m_enErrorState == ErrStats.NONE && (!(Program.m_ctrl.m_enCurrentPortId != enPortId.NotSpecified && Program.m_ctrl.m_enCurrentPortId != enPortId.Port02) || Program.m_ctrl.m_enCurrentPortId == enPortId.Port12))
                                                {
                                                    // The width uses integer division. For example, a
                                                    // 1920-pixel camera width gives 1920 / 500 = 3, so
                                                    // the pen is 6 pixels wide. A width of 1280 gives 2
                                                    // * 2 = 4.
                                                    pen = new Pen(ColorTranslator.FromHtml("#00B3E3"), 2 * (Program.m_ctrl.m_nCamResolutionW / 500));
                                                }
                                                else
                                                {
                                                    pen = new Pen(ColorTranslator.FromHtml("#F53232"), 2 * (Program.m_ctrl.m_nCamResolutionW / 500));
                                                }

                                                // The box is drawn after the fraction, so its lines
                                                // lie over the label wherever the two cross.
                                                drawRedBox(g, pen);

                                                // Sends the capture thread the same command as case
                                                // 19, but only when a capture thread exists.
                                                if (Program.m_ctrl.m_threadCptChBrd != null)
                                                {
                                                    Program.m_ctrl.m_threadCptChBrd.cmd(1, 14);
                                                }

                                            }
                                            Program.m_ctrl.m_bDrawing = false;


                                            // The image is assigned after the Graphics object has
                                            // been disposed, so the view receives the finished
                                            // drawing.
                                            m_pbCamView.Image = m_bmpRedBox;
                                        }
                                        catch (Exception ex)
                                        {
                                            // Logs the stack trace in front of the full exception
                                            // text.
                                            Program.m_ctrl.FormatLine("DrawRedBox", ex.StackTrace + ":" + ex.ToString());
                                        }


                                    }
                                    break;
                                #endregion

                                #region GC
                                case 10:
                                    {
                                        // A forced collection runs only while a capture thread
                                        // exists.
                                        if (Program.m_ctrl.m_threadCptChBrd == null)
                                            return;

                                        GC.Collect();
                                    }
                                    break;
                                #endregion

                                #region Show error panel
                                case 17:
                                    ShowErrorPanel(true);
                                    break;
                                #endregion

                                #region Hide error panel
                                case 18:
                                    ShowErrorPanel(false);
                                    break;
                                #endregion

                                #region Update Sensor
                                case 19:
                                    {
                                        // Nothing is done until a scaled bitmap exists.
                                        if (Program.m_ctrl.m_bmpDWScale == null)
                                            return;

                                        // Uses the same port test as the pen colour in case 4. The
                                        // extra repaint happens only for NotSpecified, Port02 or
                                        // Port12.
                                        if (!(Program.m_ctrl.m_enCurrentPortId != enPortId.NotSpecified && Program.m_ctrl.m_enCurrentPortId != enPortId.Port02) || Program.m_ctrl.m_enCurrentPortId == enPortId.Port12)
                                            Invalidate();

                                        if (Program.m_ctrl.m_threadCptChBrd != null)
                                        {
                                            Program.m_ctrl.m_threadCptChBrd.cmd(1, 14);
                                        }
                                    }
                                    break;
                                #endregion

                                #region Result(如果校正成功，跳出Result Panel。可再開始或直接校正新的項目)
                                // m_sCaliResult being non-null means the calibration succeeded.
                                // Setting m_bStartCpt to true before the simulated Start click
                                // makes that click act as a stop, so capture ends before the
                                // result or failure dialog is shown.
                                case 13:
                                    // Hides the error panel first, so that it is not left showing
                                    // behind the dialogs that follow.
                                    ShowErrorPanel(false);
                                    m_bStartCpt = true;
                                    M_IcobtnStart_MouseClick(null, null);

                                    if (Program.m_ctrl.m_sCaliResult != null)
                                    {
                                        // Multi-lens mode offers to continue with the next lens.
                                        // Single mode shows a modal result window centred on its
                                        // parent.
                                        if (Program.m_ctrl.m_bMultiLensMode == true)    //Multi lens
                                        {
                                            showContinueCalib();
                                        }
                                        else                                            //SFL mode
                                        {
                                            pgCalibResult_2 frmRslt = new pgCalibResult_2();
                                            frmRslt.StartPosition = FormStartPosition.CenterParent;
                                            frmRslt.TopMost = true;
                                            frmRslt.ShowDialog();
                                        }

                                        // After a success, the page is shown again and brought to
                                        // the front. The failure branch below leaves the page as
                                        // it is.
                                        Show();
                                        BringToFront();
                                    }
                                    else
                                    {
                                        pgCalibFailed frmRslt = new pgCalibFailed();
                                        frmRslt.StartPosition = FormStartPosition.CenterParent;
                                        frmRslt.TopMost = true;
                                        frmRslt.ShowDialog();
                                    }
                                    break;
                                #endregion


                                #region 自動校正如果失敗了要前進到下個方向(手動)
                                // Does nothing beyond the repaint done before this switch.
                                case 20:
                                    break;
                                #endregion

                                #region 搜圖時有錯誤出現
                                // Shows the next queued frame, as case 1 does, but logs under its
                                // own tag.
                                case 21:
                                    {
                                        try
                                        {
                                            lock (Program.m_ctrl.m_lockerBmpDwScale)
                                            {
                                                Bitmap bmpCameraViewTmp;
                                                if (!m_queBmpSrc.TryDequeue(out bmpCameraViewTmp)) return;
                                                m_pbCamView.Image = bmpCameraViewTmp;
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            Program.m_ctrl.FormatLine("DefWndProc - cmdDetectNG", ex.ToString());
                                        }
                                    }
                                    break;
                                #endregion

                                #region 取像或計算屬性錯誤
                                // Does nothing beyond the repaint done before this switch.
                                case 14:
                                    break;
                                #endregion

                                #region 轉向提醒 + Menu query dialog(僅手動需要)
                                case 16:
                                    ShowErrorPanel(false);
                                    // The backdrop is created outside the try block, so the
                                    // finally block can always dispose it.
                                    Form frmBlank = new Form();
#pragma warning disable CA1416 // 驗證平台相容性
                                    try
                                    {
                                        // The hint window is built from the current step. The
                                        // using block disposes it however the dialog ends.
                                        using (pgRotateHint frmRotHint = new pgRotateHint(Program.m_ctrl.m_nCurStep))
                                        {
                                            //paint dim form
                                            frmRotHint.TopMost = true;
                                            frmBlank.StartPosition = FormStartPosition.Manual;
                                            frmBlank.FormBorderStyle = FormBorderStyle.None;
                                            // A black, 70% opaque, borderless, maximized form dims
                                            // the screen behind the hint.
                                            frmBlank.Opacity = 0.7d;
                                            frmBlank.BackColor = Color.Black;
                                            frmBlank.WindowState = FormWindowState.Maximized;
                                            frmBlank.TopMost = false;
                                            frmBlank.Location = this.Location;
                                            frmBlank.ShowInTaskbar = false;
                                            frmBlank.Show();
                                            // Making the backdrop the hint's owner keeps the hint
                                            // above the dim layer.
                                            frmRotHint.Owner = frmBlank;
                                            //show rot hint dialog

                                            if (frmRotHint.ShowDialog() == DialogResult.Cancel)
                                            {
                                                // The backdrop is removed before the stop question,
                                                // so the message box is not dimmed.
                                                frmBlank.Dispose();
                                                String sTitle = "Stop calibration?";
                                                String sMsg = "If you stop the calibration process now, you'll have to start over from the beginning. Stop now?";
                                                DialogResult dlgRslt = CustomMessageBox.ShowMessage(sMsg, MessageBoxButtons.OKCancel, sTitle, "Cancel", "Stop");
                                                // Only the OK result stops capture, through the
                                                // simulated Start click. In multi-lens mode the
                                                // continue prompt follows.
                                                if (dlgRslt == DialogResult.OK)
                                                {
                                                    M_IcobtnStart_MouseClick(null, null);
                                                    if (Program.m_ctrl.m_bMultiLensMode == true)    //Multi lens
                                                    {
                                                        showContinueCalib();
                                                    }
                                                }
                                                // The capture thread is resumed whether or not the
                                                // user chose to stop.
                                                if (Program.m_ctrl.m_threadCptChBrd != null)
                                                    Program.m_ctrl.m_threadCptChBrd.resume();
                                            }
                                            else
                                            {
                                                // When the hint is accepted, the thread gets the
                                                // same command as cases 4 and 19 and then resumes.
                                                frmBlank.Dispose();
                                                if (Program.m_ctrl.m_threadCptChBrd != null)
                                                {
                                                    Program.m_ctrl.m_threadCptChBrd.cmd(1, 14);
                                                    Program.m_ctrl.m_threadCptChBrd.resume();
                                                }
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    finally
                                    {

                                        // Calling Dispose again on an already disposed form has no
                                        // further effect, so disposing here after the branches
                                        // above is harmless. The empty catch above swallows any
                                        // exception from the dialogs.
                                        frmBlank.Dispose();
                                    }
                                    // Set after every outcome, including stop, continue and
                                    // exceptions.
                                    Program.m_ctrl.m_bShowRotateHint = true;
                                    break;
#pragma warning restore CA1416 // 驗證平台相容性
                                #endregion

                                #region 藏起錯誤畫面(瞬間變回計算區塊，用在多組校正時用來忽略目前計算，重新繼續)
                                case 22:
                                    // Hides the aim reminder and sends the capture thread command
                                    // 27 with 0, if a thread exists.
                                    m_pnlAimReminder.SendToBack();
                                    m_pnlAimReminder.Visible = false;

                                    if (Program.m_ctrl.m_threadCptChBrd != null)
                                        Program.m_ctrl.m_threadCptChBrd.cmd(27, 0);
                                    break;
                                #endregion
                                default:



                                    break;
                            }
                            break;

                        #region For other page
                        //其它畫面True
                        case 0:
                            // Another page reports success by closing the window that hosts
                            // this page with OK, which only matters while it is shown modally.
                            this.FindForm().DialogResult = DialogResult.OK;
                            break;


                        //Show main page
                        case 2:
                            // Only LParam -2 shows the page. Other values under WParam 2 are
                            // ignored.
                            if (LPARam == -2)
                            {
                                this.Show();
                                this.BringToFront();
                            }
                            break;
                        //Stop or restart capture
                        case 25:
                            {
                                // LParam 0 aborts the capture thread and clears m_bStartCpt.
                                // LParam 14 sets it, so the click below acts as a stop. Any other
                                // value leaves the flag alone. The simulated Start click runs in
                                // every case.
                                if (LPARam == 0)
                                {
                                    this.BringToFront();
                                    Program.m_ctrl.abortThreadCaptureChessBoard();
                                    m_bStartCpt = false;
                                }
                                else if (LPARam == 14)
                                {
                                    m_bStartCpt = true;
                                }
                                M_IcobtnStart_MouseClick(null, null);
                            }
                            break;


                        //Send to back
                        case 27:
                            // Logs the call before the page moves behind its siblings.
                            Program.m_ctrl.FormatLine("Main page", "SendToBack()");
                            this.SendToBack();
                            break;


                        case 10:
                            {
                                if (LPARam == 0)
                                {
                                    // Requires m_dicCR to hold at least one entry, whose
                                    // m_lsSensorSizeWH has width at index 0 and height at index 1.
                                    // First() throws on an empty dictionary, and nothing here
                                    // catches that.
                                    m_txtSensorSizeW.textBox1.Text = Program.m_ctrl.m_dicCR[Program.m_ctrl.m_dicCR.Keys.First()].m_lsSensorSizeWH[0].ToString();
                                    m_txtSensorSizeH.textBox1.Text = Program.m_ctrl.m_dicCR[Program.m_ctrl.m_dicCR.Keys.First()].m_lsSensorSizeWH[1].ToString();
                                }


                            }
                            break;

                        #endregion

                        default:



                            break;
                    }
                }
                else
                    base.DefWndProc(ref m);
            }

        }

        /// <summary>
        /// Resize Method
        /// </summary>

        protected override void OnResize(EventArgs e)
        {
            // Resets the page background on every resize.
            this.BackColor = ColorTranslator.FromHtml("#131B26");

            //Setting {{start}}

            int nX, nY;
            // Width of the left control column. m_PnlBass adds 15 pixels to it and m_tblCtrl adds
            // 5.
            int nCtrlBassW = 302;    //Now Control bass Width
            int nCtrlRsltH = this.Height - 60;   

            int nBtnW = 60;
            int nBtnH = 25;
            int nLblW = 30;
            int nLblH = 25;

            // The title bar belongs to the window (pgCCTMain), which places this page below it.
            m_PnlBass.Location = new Point(0, 0);
            m_PnlBass.Size = new Size(nCtrlBassW + 15, this.Height);
            m_PnlBass.BackColor = ColorTranslator.FromHtml("#131B26");
            m_tblCtrl.Location = new Point(0, 0);
            m_tblCtrl.Size = new Size(nCtrlBassW+5, this.Height - 4);
            m_tblCtrl.BackColor = ColorTranslator.FromHtml("#131B26");



            // From here on, nCtrlBassW is the width left for the camera view. For example, a page
            // 1280 by 720 gives 1280 - 302 = 978.
            nCtrlRsltH = 80;
            nCtrlBassW = Width - nCtrlBassW;

            nX = m_PnlBass.Location.X + m_PnlBass.Width;

            m_tblStepCtrl.BringToFront();
            // With that example page, the step bar starts at x 317 with size 998 by 80. The camera
            // view sits at (317, 80) with size 978 by 640.
            m_tblStepCtrl.Location = new Point(nX, 0);
            m_tblStepCtrl.Size = new Size(nCtrlBassW + 20, nCtrlRsltH);
            m_tblStepCtrl.BackColor = ColorTranslator.FromHtml("#131B26");
            m_pbCamView.Location = new Point(nX, m_tblStepCtrl.Location.Y + m_tblStepCtrl.Height);
            m_pbCamView.Size = new Size(nCtrlBassW, this.Height - m_tblStepCtrl.Height);



            #region Status angle
            // In the example, nTmp is 1280 - 307 - 998 = -25. Its absolute value gives nX = 998 /
            // 2 - 25 = 474 for the +45° dot.
            int nTmp = this.Width - m_tblCtrl.Width - m_tblStepCtrl.Width;
            nX = m_tblStepCtrl.Width / 2 - System.Math.Abs(nTmp);
            nY = 20;

            m_pbDotAngleP45.Location = new Point(nX, nY);
            // Each dot is a square one fifth of the step bar's height, which is 16 pixels at a
            // height of 80.
            m_pbDotAngleP45.Size = new Size(m_tblStepCtrl.Height / 5, m_tblStepCtrl.Height / 5);

            nX = m_pbDotAngleP45.Location.X;
            nY = m_pbDotAngleP45.Location.Y + m_pbDotAngleP45.Height;
            m_lblAngleP45.Location = new Point(nX, nY);
            m_lblAngleP45.Size = new Size(nLblW, nLblH);


            // The left bar is 130 pixels wide and ends 16 pixels before the +45° dot. In the
            // example it starts at 474 - 146 = 328.
            nX = (m_pbDotAngleP45.Location.X - 16) - 130;
            nY = 20 + 8;
            m_pbBarLeft.Location = new Point(nX, nY);
            m_pbBarLeft.Size = new Size(130, 15);

            // The 0° dot sits 32 pixels left of the left bar and is always blue. The angle
            // messages never change it.
            nX = m_pbBarLeft.Location.X - 32;



            nY = m_pbDotAngleP45.Location.Y;
            m_pbDotAngle0.Image = Properties.Resources.DotBlue;
            m_pbDotAngle0.Location = new Point(nX, nY);
            m_pbDotAngle0.Size = new Size(m_tblStepCtrl.Height / 5, m_tblStepCtrl.Height / 5);

            nX = m_pbDotAngle0.Location.X + 4;
            nY = m_pbDotAngle0.Location.Y + m_pbDotAngle0.Height;
            m_lblAngle0.Location = new Point(nX, nY);
            m_lblAngle0.Size = new Size(nLblW, nLblH);
            m_lblAngle0.ForeColor = ColorTranslator.FromHtml(m_sFontColor);

            // The right bar starts 12 pixels after the +45° dot, and the -45° dot sits 16 pixels
            // after that bar.
            nX = m_pbDotAngleP45.Location.X + m_pbDotAngleP45.Width + 12;
            nY = 20 + 8;
            m_pbBarRight.Location = new Point(nX, nY);
            m_pbBarRight.Size = new Size(130, 15);

            nX = m_pbBarRight.Location.X + m_pbBarRight.Width + 16;
            nY = m_pbDotAngleP45.Location.Y;
            m_pbDotAngleN45.Location = new Point(nX, nY);
            m_pbDotAngleN45.Size = new Size(m_tblStepCtrl.Height / 5, m_tblStepCtrl.Height / 5);

            nX = m_pbDotAngleN45.Location.X;
            nY = m_pbDotAngleN45.Location.Y + m_pbDotAngleN45.Height;
            m_lblAngleN45.Location = new Point(nX, nY);
            m_lblAngleN45.Size = new Size(nLblW, nLblH);


            #endregion

            #region Right menu bar

            // Keeps the scrollbar image 2 pixels inside the right edge of the left column.
            nY = 8;
            m_pbScrollbar.Location = new Point(m_PnlBass.Width - m_pbScrollbar.Width - 2, nY);

            //FL mode btn
            nX = 24;
            // The menu is a single column at x 24. Each control takes its y from the bottom of the
            // one above it plus a fixed gap, so moving or resizing one control shifts everything
            // below it.
            nY = 32;
            m_lblFLMode.Location = new Point(nX,nY);

            nY = m_lblFLMode.Location.Y + m_lblFLMode.Height + 16;
            m_pbRadioBtnSFL.Location = new Point(nX, nY);
            nX = m_pbRadioBtnSFL.Location.X + m_pbRadioBtnSFL.Width + 16;
            m_lblSFL.Location = new Point(nX, nY + 2);

            nX = m_pbRadioBtnSFL.Location.X;
            nY = m_pbRadioBtnSFL.Location.Y + m_pbRadioBtnSFL.Height + 16;
            m_pbRadioBtnMFL.Location = new Point(nX, nY);
            nX = m_lblSFL.Location.X;
            m_lblMFL.Location = new Point(nX, (nY + 2));

            
            nX = 24;
            nY = m_pbRadioBtnMFL.Location.Y + m_pbRadioBtnMFL.Height + 24;
            m_lblDevice.Location = new Point(nX, nY);
            m_lblDevice.Size = new Size(nLblW, nLblH);
            m_lblDevice.ForeColor = ColorTranslator.FromHtml(m_sFontColor);

            nY = m_lblDevice.Location.Y + m_lblDevice.Height + 8;
            m_cmbDevice.Location = new Point(nX, nY);
            m_cmbDevice.Size = new Size(nBtnW * 4 + 16, nBtnH + 12);
            // The video-source button takes the same position as the device combo box, so it lies
            // over it.
            m_btnCmbVideo.Location = new Point(nX, nY);
            

            nX = m_btnCmbVideo.Location.X;
            nY = m_btnCmbVideo.Location.Y + m_btnCmbVideo.Height + 8;
            m_lblVideoSourceWarning.Location = new Point(nX, nY);
            
            
            nY = m_btnCmbVideo.Location.Y + m_btnCmbVideo.Height;
            // The video list opens directly under the video button, with its height capped by
            // m_nPnlVideoCmbList_nT.
            m_pnlVideoCmbList.Location = new Point(nX, nY);
            m_pnlVideoCmbList.MaximumSize = new Size(m_nLabelW - 1, m_nPnlVideoCmbList_nT);
            // A visible video-source warning pushes the sensor-size heading below the warning;
            // otherwise the heading goes 24 pixels under the combo box.
            if (m_lblVideoSourceWarning.Visible)
            {
                nX = 24;
                nY = m_lblVideoSourceWarning.Location.Y + m_lblVideoSourceWarning.Height + 16;
                m_lblSensorSize.Location = new Point(nX, nY);
            }
            else
            {
                nX = 24;
                nY = m_cmbDevice.Location.Y + m_cmbDevice.Height + 24;
                m_lblSensorSize.Location = new Point(nX, nY);
            }
            nX = m_lblSensorSize.Location.X + m_lblSensorSize.Width + 4;
            m_pbSnsrSizeHint.Location = new Point(nX, nY);

            nY = m_lblSensorSize.Location.Y + m_lblSensorSize.Height + 8;
            nX = m_lblSensorSize.Location.X;
            m_btnCmbSnsrSize.Location = new Point(nX, nY);

            // The sensor-size list starts 4 pixels up inside the bottom of its button, so the two
            // overlap.
            nY = m_btnCmbSnsrSize.Location.Y + m_btnCmbSnsrSize.Height - 4;
            m_CtrlBassSnsrSize.Location = new Point(nX, nY);

            nY = m_btnCmbSnsrSize.Location.Y + m_btnCmbSnsrSize.Height + 8;
            nX = m_btnCmbSnsrSize.Location.X;
           
            m_txtSensorSizeW.Location = new Point(nX, nY);
            m_txtSensorSizeW.Size = new Size(100, 35);
            nX = m_txtSensorSizeW.Location.X + m_txtSensorSizeW.Width + 4;

            m_lblMultiTxt.Location = new Point(nX, nY + 8);

            nX = m_lblMultiTxt.Location.X + m_lblMultiTxt.Width + 4;
            m_txtSensorSizeH.Location = new Point(nX, nY);
            m_txtSensorSizeH.Size = new Size(100, 35);
            
            nX = m_txtSensorSizeH.Location.X + m_txtSensorSizeH.Width + 4;
            m_lblSnsrMM.Location = new Point(nX, nY + 8);

            System.Threading.Thread.Sleep(10);
            // A visible sensor-size warning sits 8 pixels under the width box and pushes the
            // default-value check box 16 pixels below itself.
            if (m_lblSnsrSizeWarning.Visible)
            {
                nX = m_txtSensorSizeW.Location.X;
                nY = m_txtSensorSizeW.Location.Y + m_txtSensorSizeW.Height + 8;
                m_lblSnsrSizeWarning.Location = new Point(nX, nY);

                nX = m_lblSnsrSizeWarning.Location.X;
                nY = m_lblSnsrSizeWarning.Location.Y + m_lblSnsrSizeWarning.Height + 16;
                m_pbChkDefaultVal.Location = new Point(nX, nY);
            }
            else 
            {

                nX = m_txtSensorSizeW.Location.X;
                nY = m_txtSensorSizeW.Location.Y + m_txtSensorSizeW.Height + 16;
                m_pbChkDefaultVal.Location = new Point(nX, nY);
            }
            m_pbChkDefaultVal.Size = new Size(20, 20);
            // The inner text boxes and outer sizes are set again after placement and repainted, so
            // the fields keep 80 and 100 pixel widths.
            m_txtSensorSizeW.textBox1.Size = new Size(80, 35);
            m_txtSensorSizeW.Size = new Size(100, 35);
            m_txtSensorSizeH.textBox1.Size = new Size(80, 35);
            m_txtSensorSizeH.Size = new Size(100, 35);
            m_txtSensorSizeW.Invalidate();
            m_txtSensorSizeH.Invalidate();
            nX = m_pbChkDefaultVal.Location.X + m_pbChkDefaultVal.Width + 16;

            m_lblDefaultVal.Location = new Point(nX, nY);
            m_lblDefaultVal.Size = new Size(m_btnCmbSnsrSize.Width, m_btnCmbSnsrSize.Height);


            nX = 24;
            nY = m_pbChkDefaultVal.Location.Y + m_pbChkDefaultVal.Height + 32;
            m_pbDivider1.Location = new Point(nX, nY);

            //IP加埠
            nX = 24;
            // The IP and port rows start 32 pixels under the first divider. Their values line up
            // at the same x.
            nY = m_pbDivider1.Location.Y + 32;
            m_lblIP.Location = new Point(nX, nY);
            m_lblIP.Size = new Size(nLblW * 2, nLblH);
            m_lblIP.ForeColor = ColorTranslator.FromHtml(m_sFontColor);

            nX = m_lblIP.Location.X + m_lblIP.Width + 40;
            nY = m_lblIP.Location.Y;
            m_lblValIP.Location = new Point(nX, nY);
            m_lblValIP.Size = new Size(124, 24);

            nX = 24;
            nY = m_lblIP.Location.Y + 32;
            m_lblPortnum.Location = new Point(nX, nY);
            m_lblPortnum.Size = new Size(124, 24);
            m_lblPortnum.ForeColor = ColorTranslator.FromHtml(m_sFontColor);
            nX = m_lblValIP.Location.X;
            nY = m_lblPortnum.Location.Y;
            m_lblValPortnum.Location = new Point(nX, (nY+3));
            m_lblValPortnum.Size = new Size(124, 24);

            //[v] status
            nX = 24;
            // The camera and chart status rows each put an icon, a white label and a 16-pixel
            // light in a line, 16 pixels apart vertically.
            nY = m_lblPortnum.Location.Y + m_lblPortnum.Height + 16;
            m_pbCam.Location = new Point(nX, nY);
            nX = m_pbCam.Location.X + m_pbCam.Width + 8;

            m_lblCam.Location = new Point(nX, nY + 2);
            m_lblCam.ForeColor = ColorTranslator.FromHtml("#FFFFFF");

            nX = m_lblCam.Location.X + m_lblCam.Width + 4;
            m_pbCamPoseLight.Location = new Point(nX, nY + 2);
            m_pbCamPoseLight.Size = new Size(16, 16);

            nX = 24;
            nY = m_lblCam.Location.Y + m_lblCam.Height + 16;
            m_pbChart.Location = new Point(nX, nY);
            nX = m_pbChart.Location.X + m_pbChart.Width + 8;
            m_lblChart.Location = new Point(nX, nY + 2);
            m_lblChart.ForeColor = ColorTranslator.FromHtml("#FFFFFF");

            nX = m_lblChart.Location.X + m_lblChart.Width + 4;
            m_pbChartPoseLight.Location = new Point(nX, nY + 2);
            m_pbChartPoseLight.Size = new Size(16, 16);




            //[v]
            nX = 24;
            // The second divider is placed from m_lblEncoderZoom, which this method never moves,
            // so it follows that label's current position.
            nY = m_lblEncoderZoom.Location.Y + m_lblEncoderZoom.Height + 24;
            m_pbDivider2.Location = new Point(nX, nY);


            #region nStep1_BtnStart
            // Centres the Start button in the camera view, 34 pixels above the view's bottom. In
            // the example its bottom edge is at 720 - 34 = 686.
            nX = m_pbCamView.Location.X + m_pbCamView.Width / 2 - m_IcobtnStart.Width / 2;
            nY = m_pbCamView.Location.Y + m_pbCamView.Height - 34 - m_IcobtnStart.Height;
            m_IcobtnStart.Location = new Point(nX, nY);
            m_IcobtnStart.BringToFront();

            nX = m_pbCamView.Location.X + m_pbCamView.Width / 2 - m_pnlSnsrSizeHint.Width / 2;
            // The sensor-size hint panel is centred over the view, 50 pixels above the Start
            // button.
            nY = m_IcobtnStart.Location.Y - m_pnlSnsrSizeHint.Height - 50;
            m_pnlSnsrSizeHint.Location = new Point(nX, nY);
            #endregion

            // The connection address and port labels are refreshed from the controller on each
            // resize.
            m_lblValIP.Text = Program.m_ctrl.m_sConnIP;
            m_lblValPortnum.Text = Program.m_ctrl.m_nPort.ToString();


            //開始--停止
            nX = 4;
            // The debug button rows are placed from m_lblHistory, which is not moved here. Each
            // row is 4 pixels under the one before.
            nY = m_lblHistory.Location.Y + m_lblHistory.Height + 4;
            m_btnStart.Location = new Point(nX, nY);
            m_btnStart.Size = new Size(nBtnW, nBtnH);

            nX = m_btnStart.Location.X + m_btnStart.Width + 4;
            m_btnStop.Location = new Point(nX, nY);
            m_btnStop.Size = new Size(nBtnW, nBtnH);

            nX = m_btnStop.Location.X + m_btnStop.Width + 4;
            m_btnCaliTest.Location = new Point(nX, nY);
            m_btnCaliTest.Size = new Size(nBtnW, nBtnH);


            nX = 4;
            nY = m_btnCaliTest.Location.Y + m_btnCaliTest.Height + 4;
            m_btnRecordPic.Location = new Point(nX, nY);
            m_btnRecordPic.Size = new Size(nBtnW, nBtnH);

            nX = m_btnRecordPic.Location.X + m_btnRecordPic.Width + 4;
            m_chkGetPose.Location = new Point(nX, nY);


            nX = m_btnRecordPic.Location.X;
            nY = m_btnRecordPic.Location.Y + m_btnRecordPic.Height + 4;
            m_btnChkClr.Location = new Point(nX, nY);

            nX = m_btnChkClr.Location.X + m_btnChkClr.Width + 4;
            checkBox1.Location = new Point(nX, nY);


            #endregion

            // The mode-dependent visibility and tracker status are applied after layout, so they
            // act on controls that are already placed.
            setSflMflUIVisible();
            if (Program.m_ctrl.m_bMultiLensMode == true)
                setTrackersStatusUI_multiLens();
            else
                setTrackersStatusUI();
            m_tblCtrl.Refresh();
            // While capture runs with the error hint shown, the capture thread refreshes that
            // hint. This path relies on m_threadCptChBrd being non-null then.
            if (m_bStartCpt == true)
            {
                if(m_pnlCptErrorHint.Visible == true)
                    Program.m_ctrl.m_threadCptChBrd.refreshErrorHint();
            }

        }

        /// <summary>
        /// The window that hosts the page raises Activated, which PgMain_Activated answers.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            // FindForm walks up the parent chain, so it returns null until the page sits under a
            // form, and then no handler is attached.
            base.OnParentChanged(e);
            if (FindForm() != null)
                FindForm().Activated += PgMain_Activated;
        }

        /// <summary>
        /// The page is shown inside pgCCTMain, which sizes and places it (showMainPgLocation).
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Only a change to visible logs and publishes the handle.
            if (!Visible)
                return;
            // Logs the primary screen's size each time the page becomes visible.
            Program.m_ctrl.FormatLine("Main page OnShown", "Screen.PrimaryScreen.Bounds.Width:"+ Screen.PrimaryScreen.Bounds.Width.ToString()+ ", Screen.PrimaryScreen.Bounds.Height:"+ Screen.PrimaryScreen.Bounds.Height.ToString());


            // The page's constructor already published its handle; each showing publishes it
            // again, so the user messages handled above reach this page.
            Program.m_ctrl.m_handleMainPg = this.Handle;
        }



    }
}
