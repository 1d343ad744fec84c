/*
 * Lays out the main page's side panel and keeps it current. The tracker and encoder rows are
 * stacked top to bottom, with each control placed from the bottom or right edge of the one before
 * it. The single-lens and multi-lens versions both end in setDivider3Area, which stacks the
 * save-location and version blocks and then sizes the scroll bar. The video-source and sensor-size
 * drop-downs are built as rows of labels inside panels. Two 100 ms polling loops apply their
 * changes through Invoke, using flags they share with the click handlers. The updater and history
 * dialogs open over a dimmed full-screen form.
 */
using CsView;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace VPTool
{
    public partial class pnlMain : Panel
    {
        #region Tracker Status
        /// <summary>
        /// Single-lens layout: places the camera tracker row, the chart tracker row and their
        /// warnings, then divider2. The position of each control depends on the one placed before
        /// it, so the steps must keep this order. It reads the port state once per check and
        /// finishes through setDivider3Area.
        /// </summary>
        private void setTrackersStatusUI()
        {
            // Running coordinates, reused for every control placed below.
            int iX, iY;
            //Tracker - Cam
            if (Program.m_ctrl.m_enCurrentPortId == enPortId.NoCam || Program.m_ctrl.m_enCurrentPortId == enPortId.None)
            {
                //caculate CamPose Light Location
                m_pbCamPoseLight.Image = Properties.Resources.Indicator_State_Waring;

                //caculate background Location 
                iX = 24;
                // The warning starts 8 px below the camera label, at the left margin of 24 px.
                iY = m_lblCam.Location.Y + m_lblCam.Height + 8;
                m_lblCamPoseWarning.Location = new Point(iX, iY);
                m_lblCamPoseWarning.Visible = true;

                iX = m_pbCam.Location.X;
                // A warning pushes the chart row down by its own height plus 16 px. Without the
                // warning the row sits 16 px below the camera label (see the else branch).
                iY = m_lblCamPoseWarning.Location.Y + m_lblCamPoseWarning.Height + 16;
                // m_pbChart is the anchor for the chart label and light below, so it must be
                // placed before them.
                m_pbChart.Location = new Point(iX, iY);
            }
            else
            {
                // Camera tracker present: green light, no warning.
                m_pbCamPoseLight.Image = Properties.Resources.Indicator_State_Green;
                m_lblCamPoseWarning.Visible = false;
                iX = m_pbCam.Location.X;
                iY = m_lblCam.Location.Y + m_lblCam.Height + 16;
                m_pbChart.Location = new Point(iX, iY);
            }

            // The chart label sits 8 px right of the icon and 2 px lower; the light sits 2 px
            // right of the label.
            iX = m_pbChart.Location.X + m_pbChart.Width + 8;
            iY = m_pbChart.Location.Y + 2;
            m_lblChart.Location = new Point(iX, iY);

            iX = m_lblChart.Location.X + m_lblChart.Width + 2;
            iY = m_lblChart.Location.Y;
            m_pbChartPoseLight.Location = new Point(iX, iY);

            //Tracker-Chart
            if (Program.m_ctrl.m_enCurrentPortId == enPortId.NoChart || Program.m_ctrl.m_enCurrentPortId == enPortId.None)
            {
                //caculate ChartPose Light Location
                m_pbChartPoseLight.Image = Properties.Resources.Indicator_State_Waring;

                //caculate background Location 
                iX = 24;
                // The chart warning sits 8 px below the chart icon.
                iY = m_pbChart.Location.Y + m_pbChart.Height + 8;
                m_lblChartPoseWarning.Location = new Point(iX, iY);
                m_lblChartPoseWarning.Visible = true;

                iX = m_pbDivider1.Location.X;
                // With a chart warning, divider2 goes 32 px below the warning. Otherwise it goes
                // 32 px below the chart icon (else branch).
                iY = m_lblChartPoseWarning.Location.Y + m_lblChartPoseWarning.Height + 32;
                m_pbDivider2.Location = new Point(iX, iY);
            }
            else if (Program.m_ctrl.m_enCurrentPortId == enPortId.Port012)// Three Port is Plugged in
            {
                // Port012 state: a separate warning takes the place below the chart icon, and
                // divider2 follows 8 px below it at x 10.
                iX = 24;
                iY = m_pbChart.Location.Y + m_pbChart.Height + 8;
                m_lblThreePoseWarning.Location = new Point(iX, iY);
                m_lblThreePoseWarning.Visible = true;

                iX = 10;
                iY = m_lblThreePoseWarning.Location.Y + m_lblThreePoseWarning.Height + 8;
                m_pbDivider2.Location = new Point(iX, iY);
            }
            else
            {
                // Both warnings are hidden here, so a warning left from an earlier state does not
                // stay on screen.
                m_pbChartPoseLight.Image = Properties.Resources.Indicator_State_Green;
                m_lblChartPoseWarning.Visible = false;
                m_lblThreePoseWarning.Visible = false;
                iX = m_pbDivider1.Location.X;
                iY = m_pbChart.Location.Y + m_pbChart.Height + 32;
                m_pbDivider2.Location = new Point(iX, iY);
            }
            // The save-location block is placed from divider2, so this call has to follow the
            // placement of divider2.
            setDivider3Area();
        }

        /// <summary>
        /// Multi-lens layout: the same tracker rows as setTrackersStatusUI, plus focus and zoom
        /// encoder rows between the chart row and divider2. Each control is placed from the one
        /// above it or left of it, so the order of the steps matters. It ends in setDivider3Area.
        /// </summary>
        private void setTrackersStatusUI_multiLens()
        {
            int iX, iY;
            //Tracker - Cam
            if (Program.m_ctrl.m_enCurrentPortId == enPortId.NoCam || Program.m_ctrl.m_enCurrentPortId == enPortId.None)
            {
                //caculate CamPose Light Location
                m_pbCamPoseLight.Image = Properties.Resources.Indicator_State_Waring;

                //caculate background Location 
                iX = 24;
                iY = m_lblCam.Location.Y + m_lblCam.Height + 8;
                m_lblCamPoseWarning.Location = new Point(iX, iY);
                m_lblCamPoseWarning.Visible = true;

                iX = m_pbCam.Location.X;
                iY = m_lblCamPoseWarning.Location.Y + m_lblCamPoseWarning.Height + 16;
                m_pbChart.Location = new Point(iX, iY);
            }
            else
            {
                m_pbCamPoseLight.Image = Properties.Resources.Indicator_State_Green;
                m_lblCamPoseWarning.Visible = false;
                iX = m_pbCam.Location.X;
                iY = m_lblCam.Location.Y + m_lblCam.Height + 16;
                m_pbChart.Location = new Point(iX, iY);
            }

            iX = m_pbChart.Location.X + m_pbChart.Width + 8;
            iY = m_pbChart.Location.Y + 2;
            m_lblChart.Location = new Point(iX, iY);

            iX = m_lblChart.Location.X + m_lblChart.Width + 2;
            iY = m_lblChart.Location.Y;
            m_pbChartPoseLight.Location = new Point(iX, iY);

            //Tracker-Chart
            if (Program.m_ctrl.m_enCurrentPortId == enPortId.NoChart || Program.m_ctrl.m_enCurrentPortId == enPortId.None)
            {
                //caculate ChartPose Light Location
                m_pbChartPoseLight.Image = Properties.Resources.Indicator_State_Waring;

                //caculate background Location 
                iX = 24;
                iY = m_pbChart.Location.Y + m_pbChart.Height + 8;
                m_lblChartPoseWarning.Location = new Point(iX, iY);
                m_lblChartPoseWarning.Visible = true;

                // In multi-lens mode the focus encoder row, not divider2, follows the chart
                // warning, 16 px below it.
                iX = 24;
                iY = m_lblChartPoseWarning.Location.Y + m_lblChartPoseWarning.Height + 16;
                m_pbEncFocus.Location = new Point(iX, iY);
            }
            else if (Program.m_ctrl.m_enCurrentPortId == enPortId.Port012)// Three Port is Plugged in
            {
                // Port012 state: the three-port warning sits 8 px below the chart icon, and the
                // focus row 16 px below the warning.
                iX = 24;
                iY = m_pbChart.Location.Y + m_pbChart.Height + 8;
                m_lblThreePoseWarning.Location = new Point(iX, iY);
                m_lblThreePoseWarning.Visible = true;

                iX = 24;
                iY = m_lblThreePoseWarning.Location.Y + m_lblThreePoseWarning.Height + 16;
                m_pbEncFocus.Location = new Point(iX, iY);
            }
            else
            {
                m_pbChartPoseLight.Image = Properties.Resources.Indicator_State_Green;
                m_lblChartPoseWarning.Visible = false;
                m_lblThreePoseWarning.Visible = false;
                // No chart warning: the focus row sits 16 px below the chart icon.
                iX = 24;
                iY = m_pbChart.Location.Y + m_pbChart.Height + 16;
                m_pbEncFocus.Location = new Point(iX, iY);
            }

            // The focus row runs left to right: label, then value, then hint icon, then light,
            // each 8 px past the previous control's right edge. The light gets an extra 2 px to
            // the right and 6 px down.
            iX = m_pbEncFocus.Location.X + m_pbEncFocus.Width + 8;
            iY = m_pbEncFocus.Location.Y + 2;
            m_lblEncoderFocus.Location = new Point(iX, iY);

            iX = m_lblEncoderFocus.Location.X + m_lblEncoderFocus.Width + 8;
            m_lblEncoderFocusNum.Location = new Point(iX, iY);

            iX = m_lblEncoderFocusNum.Location.X + m_lblEncoderFocusNum.Width + 8;
            m_pbFocusHint.Location = new Point(iX, iY);

            iX = m_pbFocusHint.Location.X + m_pbFocusHint.Width + 8 + 2;
            m_pbFocusLight.Location = new Point(iX, iY + 4 + 2);


            // Reduced, this test is true when the encoder error is Focus or Both, or the port
            // state is NoCam or None. Any of these shows the focus warning and the warning light.
            if (!(Program.m_ctrl.m_enEncoderErr != enEncoderErrTy.Focus
                &&
                Program.m_ctrl.m_enEncoderErr != enEncoderErrTy.Both
                &&
                Program.m_ctrl.m_enCurrentPortId != enPortId.NoCam)
                ||
                Program.m_ctrl.m_enCurrentPortId == enPortId.None)
            {
                //caculate Focus Light Location
                m_pbFocusLight.Image = Properties.Resources.Indicator_State_Waring;


                //caculate background Location
                iX = 24;
                // The focus warning sits 8 px below the focus icon.
                iY = m_pbEncFocus.Location.Y + m_pbEncFocus.Height + 8;
                m_lblFocusWarning.Location = new Point(iX, iY);
                m_lblFocusWarning.Visible = true;


                iX = 24;
                iY = m_lblFocusWarning.Location.Y + m_lblFocusWarning.Height + 16;
                // The zoom icon sits 16 px below the focus warning, or below the focus icon in the
                // else branch, shifted 2 px right and 2 px down.
                m_pbEncZoom.Location = new Point(iX + 2, iY + 2);

            }
            else
            {
                m_lblFocusWarning.Visible = false;
                m_pbFocusLight.Image = Properties.Resources.Indicator_State_Green;
                iX = 24;
                iY = m_pbEncFocus.Location.Y + m_pbEncFocus.Height + 16;
                m_pbEncZoom.Location = new Point(iX + 2, iY + 2);
            }

            //Encoder-Zoom

            iX = m_pbEncZoom.Location.X + m_pbEncZoom.Width + 8;
            // The zoom row is built like the focus row, from the zoom icon. The value label sits 2
            // px lower than the zoom label.
            iY = m_pbEncZoom.Location.Y + 2;
            m_lblEncoderZoom.Location = new Point(iX, iY);

            iX = m_lblEncoderZoom.Location.X + m_lblEncoderZoom.Width + 8;
            iY = m_lblEncoderZoom.Location.Y + 2;
            m_lblEncoderZoomNum.Location = new Point(iX, iY);


            // The hint is aligned with the zoom label, not with the value label, which is 2 px
            // lower.
            iX = m_lblEncoderZoomNum.Location.X + m_lblEncoderZoomNum.Width + 8;
            iY = m_lblEncoderZoom.Location.Y;
            m_pbZoomHint.Location = new Point(iX, iY);

            iX = m_pbZoomHint.Location.X + m_pbZoomHint.Width + 8 + 2;
            iY = m_pbZoomHint.Location.Y;
            m_pbZoomLight.Location = new Point(iX, iY + 4 + 2);


            // Same test as for focus, with Zoom in place of Focus: Zoom or Both errors, or NoCam
            // or None ports, show the zoom warning.
            if (!(Program.m_ctrl.m_enEncoderErr != enEncoderErrTy.Zoom
                &&
                Program.m_ctrl.m_enEncoderErr != enEncoderErrTy.Both
                &&
                Program.m_ctrl.m_enCurrentPortId != enPortId.NoCam)
                ||
                Program.m_ctrl.m_enCurrentPortId == enPortId.None)
            {
                //caculate Zoom Light Location
                m_pbZoomLight.Image = Properties.Resources.Indicator_State_Waring;

                //caculate background Location
                iX = 24;
                iY = m_pbEncZoom.Location.Y + m_pbEncZoom.Height + 8;
                m_lblZoomWarning.Location = new Point(iX, iY);
                m_lblZoomWarning.Visible = true;


                // Divider2 goes 32 px below the zoom warning, or 32 px below the zoom icon when
                // there is no warning.
                iX = m_lblZoomWarning.Location.X;
                iY = m_lblZoomWarning.Location.Y + m_lblZoomWarning.Height + 32;
                m_pbDivider2.Location = new Point(iX, iY);

            }
            else
            {
                m_lblZoomWarning.Visible = false;
                m_pbZoomLight.Image = Properties.Resources.Indicator_State_Green;

                iX = m_pbEncZoom.Location.X;
                iY = m_pbEncZoom.Location.Y + m_pbEncZoom.Height + 32;
                m_pbDivider2.Location = new Point(iX, iY);
            }

            // Divider2 is now placed, so the save-location and version blocks can follow it.
            setDivider3Area();
        }
        #endregion

        #region Save Location
        /// <summary>
        /// Places everything below divider2: the save-location block, then divider3 32 px below the
        /// export-log row, then the version label, the version number and the update button. The
        /// panel's height comes from the button's bottom, and setScrollbarVisible decides from it
        /// whether a scroll bar is needed. Divider2 must be placed before this is called.
        /// </summary>
        private void setDivider3Area()
        {
            //Save Location lable
            setSaveLocationUI();
            setLblDirectorySize();

            //Export Log Record
            int iY = m_lblExportLog.Location.Y + m_lblExportLog.Height + 32;
            int iX = 24;
            m_pbDivider3.Location = new Point(iX, iY);
            //Version
            iY = m_pbDivider3.Location.Y + m_pbDivider3.Height + 32;
            iX = 24;
            // The version label starts 32 px below divider3. The update light sits directly right
            // of it and 5 px lower.
            m_lblVersion.Location = new Point(iX, iY);

            iX = m_lblVersion.Location.X + m_lblVersion.Width;
            m_pbUpdateLight.Location = new Point(iX, iY + 5);

            //Version Number

            iX = 24;
            // The version number and the update button follow directly under each other, with no
            // gap.
            iY = m_lblVersion.Location.Y + m_lblVersion.Height;
            m_lblVersionNum.Location = new Point(iX, iY);

            iY = m_lblVersionNum.Location.Y + m_lblVersionNum.Height;
            m_btnChkUpdate.Location = new Point(iX, iY);


            // The panel's height follows the bottom of the last control, so that
            // setScrollbarVisible can compare it with the page height.
            m_tblCtrl.Size = new Size(m_tblCtrl.Width, m_btnChkUpdate.Location.Y + m_btnChkUpdate.Height + 4);

            setScrollbarVisible();
            setLblDirectorySize();
            // Refresh repaints the panel at once, including the path that M_tblCtrl_Paint draws.
            m_tblCtrl.Refresh();
        }

        /// <summary>
        /// Fixes the sizes of the save-location labels. The rows are 25 px high.
        /// </summary>
        private void setLblDirectorySize()
        {
            int iLabel_H = 25;
            m_lblDataLocation.Size = new Size(150, iLabel_H);
            // The directory label spans the panel minus 24 px on each side. Its MaximumSize keeps
            // it to at most two rows, 50 px, and a path longer than that wraps within it.
            m_lblDirectory.Size = new Size(m_tblCtrl.Width - 48, iLabel_H * 2 + 8);
            m_lblDirectory.MaximumSize = new Size(m_tblCtrl.Width - 48, iLabel_H * 2);
            m_lblHistory.Size = new Size(165, iLabel_H);

        }
        /// <summary>
        /// Opens the online-update dialog over a black full-screen form at 70% opacity, which dims
        /// the page. The dialog is owned by that form so it stays above it. The button's text
        /// chooses the first argument of init. After the dialog closes, a newly found version turns
        /// the button into "Update" and shows the update light, so the next call passes true.
        /// </summary>
        private void showUpdater()
        {
            // The dimming form is created outside the try so the finally block can always dispose
            // of it, which removes the dimming even after an exception.
            Form bg = new Form();
            try
            {
                using (var formPopUp = new DlgOnlineUpdate())
                {
                    formPopUp.TopMost = true;
                    bg.StartPosition = FormStartPosition.Manual;
                    bg.FormBorderStyle = FormBorderStyle.None;
                    bg.Opacity = 0.7d;
                    bg.BackColor = Color.Black;
                    bg.WindowState = FormWindowState.Maximized;
                    bg.TopMost = false;
                    bg.Location = this.Location;
                    bg.ShowInTaskbar = false;
                    bg.Show();
                    formPopUp.Owner = bg;

                    // The text "Update" is set only below, once m_bFoundNewVer is true. Any other
                    // text opens the dialog with false.
                    if (m_btnChkUpdate.Text == "Update")
                        formPopUp.init(true, false);
                    else
                        formPopUp.init(false, false);
                    var result = formPopUp.ShowDialog();
                    if (result == DialogResult.OK)
                    {
                        // OK from the dialog: after a one-second pause the panel's OnClosed runs.
                        System.Threading.Thread.Sleep(1000);
                        this.OnClosed();
                    }

                    // This check runs after the dialog has closed, so the button and the light
                    // reflect what the dialog found.
                    if (Program.m_ctrl.m_bFoundNewVer)
                    {
                        m_btnChkUpdate.Size = new Size(106, 35);
                        m_btnChkUpdate.Text = "Update";
                        m_pbUpdateLight.Visible = true;
                        Invalidate();
                    }

                }
            }
            catch { }
            finally { bg.Dispose(); }
        }
        #endregion

        /// <summary>
        /// Shows or hides the start button and the angle indicators as a group. It also records the
        /// same value in m_bSelectVideo, which the history dialog receives as its argument.
        /// </summary>
        private void VisibleStateControls(bool bVisible)
        {
            m_IcobtnStart.Visible = bVisible;

            m_pbDotAngleN45.Visible = bVisible;
            m_pbDotAngleP45.Visible = bVisible;
            m_pbDotAngle0.Visible = bVisible;
            m_pbBarLeft.Visible = bVisible;
            m_pbBarRight.Visible = bVisible;

            m_lblAngle0.Visible = bVisible;
            m_lblAngleN45.Visible = bVisible;
            m_lblAngleP45.Visible = bVisible;


            // m_bSelectVideo follows this call, so releaseCam sets it to false.
            m_bSelectVideo = bVisible;
        }

        /// <summary>
        /// Stops all three capture paths, clears the record and format flags and the frame buffer,
        /// greys the video button and hides the capture controls. An exception skips the remaining
        /// steps and is only logged.
        /// </summary>
        private void releaseCam()
        {
            try
            {
                StopDirectShow();
                StopDeckLinkCam();
                StopAjaThread();
                m_bRecordLog = false;
                bCamFormatChanged = false;
                m_btnCmbVideo.ForeColor = ColorTranslator.FromHtml(m_sFontDarkColor);
                // Dropping the buffer means the next frame source starts with no old frame.
                CamFrameBuffer = null;

                VisibleStateControls(false);

                m_pnlAimReminder.SendToBack();
                Program.m_ctrl.FormatLine(m_sTAG, "Release camera");
            }
            catch (Exception ex)
            {
                Program.m_ctrl.FormatLine(m_sTAG, "Failed to release camera, reason:" + ex.ToString());
            }
        }

        /// <summary>
        /// Compares the fixed content height, the update button's bottom, with the page height, and
        /// shows a scroll bar when it does not fit. The panel always takes the full content height,
        /// and the scroll bar maps the extra height onto steps. The return value tells whether the
        /// bar is shown.
        /// </summary>
        private bool setScrollbarVisible()
        {
            setLblDirectorySize();

            int iFixedHeight = m_btnChkUpdate.Bottom;
            if (iFixedHeight > Height)
            {
                // Example: page height 600 and content bottom 1500 give an extra 900. 900 % 600 =
                // 300, so the bar is 600 - 40 - 300 = 260 px high. 900 / 300 = 3, so
                // m_nScrollbarMovement is 3.
                m_nExtraArea = iFixedHeight - Height;
                double dRemainder = m_nExtraArea % Height;
                m_pbScrollbar.Size = new Size(6, Height - 40 - (int)dRemainder);
                m_pbScrollbar.Visible = true;
                m_pbScrollbar.BringToFront();
                double dInformula = m_nExtraArea / dRemainder;
                // The step count is rounded up and then held at a minimum of 1.
                double dTimes = Math.Ceiling(dInformula);
                m_tblCtrl.Size = new Size(m_tblCtrl.Width, iFixedHeight);
                m_nScrollbarMovement = (int)dTimes;
                if (m_nScrollbarMovement < 1) m_nScrollbarMovement = 1;
                return true;
            }
            else
            {
                // When everything fits, the panel goes back to the top, which undoes any earlier
                // scroll offset.
                m_tblCtrl.Location = new Point(0, 0);
                m_pbScrollbar.Visible = false;
                m_tblCtrl.Size = new Size(m_tblCtrl.Width, iFixedHeight);
                return false;
            }
        }
        /// <summary>
        /// Opens the calibration history over a dimmed full-screen form, as showUpdater does.
        /// Answering Yes switches the page to multi-lens mode. Afterwards, unless m_bAddFromHistory
        /// was set, the calibration parameters are reset and the selected history path is cleared,
        /// so a cancelled or failed dialog leaves no selection from history.
        /// </summary>
        private void showHistory()
        {
            Form bg = new Form();
            try
            {
                using (var formPopUp = new pgCalibrationHistory(m_bSelectVideo))
                {
                    formPopUp.TopMost = true;
                    bg.StartPosition = FormStartPosition.Manual;
                    bg.FormBorderStyle = FormBorderStyle.None;
                    bg.Opacity = 0.7d;
                    bg.BackColor = Color.Black;
                    bg.WindowState = FormWindowState.Maximized;
                    bg.TopMost = false;
                    bg.Location = this.Location;
                    bg.ShowInTaskbar = false;
                    bg.Show();
                    formPopUp.Owner = bg;
                    // Yes switches both radio buttons and their images, and sets the mode flag.
                    if (formPopUp.ShowDialog() == DialogResult.Yes)
                    {
                        m_pbRadioBtnMFL.Checked = true;
                        m_pbRadioBtnMFL.Image = Properties.Resources.RadioActive;
                        m_pbRadioBtnSFL.Checked = false;
                        m_pbRadioBtnSFL.Image = Properties.Resources.RadioNormal;
                        Program.m_ctrl.m_bMultiLensMode = true;
                        // OnResize(null) is called here, as threadUpdatePoseStatus does after a
                        // tracker change, so the page is laid out again for multi-lens mode.
                        OnResize(null);
                    }
                    BringToFront();
                }
            }
            catch (Exception ex)
            {
                Program.m_ctrl.FormatLine("showHistory() Exception", ex.ToString());
            }
            finally
            {
                bg.Dispose();
                // The finally block runs after a normal close and after an exception alike, so
                // this reset depends only on m_bAddFromHistory.
                if (!Program.m_ctrl.m_bAddFromHistory)
                {
                    Program.m_ctrl.ResetAllCalibrationPara();
                    Program.m_ctrl.m_sSelectFilePathFromHistory
                        = string.Empty;
                }
                Program.m_ctrl.FormatLine("showHistory()", "m_bAddFromHistory = " + Program.m_ctrl.m_bAddFromHistory.ToString());
            }
        }

        /// <summary>
        /// Rebuilds the video drop-down from nothing. The labels are removed and the running top
        /// goes back to 4. Then the sources are added in this order: initCam, DeckLink, and AJA
        /// inputs. The entries appear in the list in the same order.
        /// </summary>
        private void updateCameraList()
        {
            m_cmbDevice.Items.Clear();
            m_pnlVideoCmbList.Controls.Clear();
            m_lsLblCam.Clear();
            // m_nPnlVideoCmbList_nT is the top of the next label. AddPnlCmbList moves it down by
            // 38 px for each row.
            m_nPnlVideoCmbList_nT = 4;
            initCam();
            updateDeckLink();
            updateAjaInput();
            Program.m_ctrl.FormatLine("updateCameraList", "m_nPnlVideoCmbList_nT:" + m_nPnlVideoCmbList_nT.ToString());
        }

        /// <summary>
        /// Adds one label for each key of DeckLinkDeviceDict and keeps the names in
        /// TempDeckLinkList.
        /// </summary>
        private void updateDeckLink()
        {
            List<string> temp = new List<string>();
            
            foreach (var item in DeckLinkDeviceDict)
            {
                temp.Add(item.Key);
                Program.m_ctrl.FormatLine("updateDeckLink", item.Key);
                AddPnlCmbList(item.Key);

                // After each label, the panel's maximum height grows to the running top, and its
                // outline is cut to a rectangle with rounded 5 px corners, 1 px larger on each
                // side.
                m_pnlVideoCmbList.MaximumSize = new Size(m_nLabelW - 1, m_nPnlVideoCmbList_nT);
                m_pnlVideoCmbList.Region = Region.FromHrgn(CreateRoundRectRgn(-1, -1, m_pnlVideoCmbList.MaximumSize.Width + 1, m_pnlVideoCmbList.MaximumSize.Height + 1, 5 ,5));
            }
            TempDeckLinkList = temp;
        }

        /// <summary>
        /// Reads the AJA input names as one ANSI string separated by ';' and adds a label for each
        /// non-empty name. The loop adds no labels when the list is empty.
        /// </summary>
        private bool updateAjaInput() // update the AJA Video List
        {
            IntPtr allChannelName = getAllChannelName();
            string sAllChannel = Marshal.PtrToStringAnsi(allChannelName);
            Program.m_ctrl.FormatLine("UpdateAjaInput - sAllChannel:",sAllChannel);
            // Example: "In1;In2;" splits into "In1", "In2" and "". RemoveAll then drops the empty
            // entry, which leaves two channels.
            string[] arraychannel = sAllChannel.Split(';');
            m_lsAJAInputChannel = arraychannel.ToList();
            Program.m_ctrl.FormatLine("m_lsAJAInputChannel size:", m_lsAJAInputChannel.Count.ToString());
            m_lsAJAInputChannel.RemoveAll(item => item == "");
            Program.m_ctrl.FormatLine("m_lsAJAInputChannel size:", m_lsAJAInputChannel.Count.ToString());
            if (m_lsAJAInputChannel.Count < 0)
                return false;

            for (int i = 0; i < m_lsAJAInputChannel.Count; i++)
            {
                AddPnlCmbList(m_lsAJAInputChannel[i]);
                m_pnlVideoCmbList.MaximumSize = new Size(m_nLabelW - 1, m_nPnlVideoCmbList_nT);
                m_pnlVideoCmbList.Region = Region.FromHrgn(CreateRoundRectRgn(-1, -1, m_pnlVideoCmbList.MaximumSize.Width + 1, m_pnlVideoCmbList.MaximumSize.Height + 1, 5, 5));
            }

            return true;




        }

        /// <summary>
        /// Adds one source to the video drop-down: a label below the last one, its text the name after
        /// one space (removeDupliBMD and lsLblCam_MouseClick read it so), that starts the source when
        /// clicked.
        /// </summary>
        private void AddPnlCmbList(string sName)
        {
            // The label's Name is the source name itself. That lets a source be found by Name, or
            // by its Text without the leading space.
            Label lblCam = newCmbListLabel(sName, sName, m_nPnlVideoCmbList_nT, lsLblCam_MouseClick);
            m_lsLblCam.Add(lblCam);
            m_pnlVideoCmbList.Controls.Add(lblCam);
            // Labels are 30 px high, so starting from 4 the rows sit at 4, 42, 80 and so on.
            m_nPnlVideoCmbList_nT += lblCam.Height + 8;
        }

        /// <summary>
        /// One entry of a drop-down list (the video sources, the sensor sizes): its text after one
        /// space, at nTop, lit while the pointer rests on it, fnClick when clicked.
        /// </summary>
        private Label newCmbListLabel(string sText, string sName, int nTop, MouseEventHandler fnClick)
        {
            Label lbl = new Label();
            // The leading space is only in the text and not in Name. Readers of the text trim it
            // back off.
            lbl.Text = " " + sText;
            lbl.Name = sName;
            lbl.AutoSize = false;
            // The label is 20 px narrower than the list and sits 10 px from its left edge.
            lbl.Size = new Size(m_nLabelW - 20, 30);
            // Family 0 of the private font collection, at 16 px.
            lbl.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 16, GraphicsUnit.Pixel);
            lbl.TextAlign = ContentAlignment.MiddleLeft;
            lbl.BackColor = ColorTranslator.FromHtml(m_sColorGrayBlue_txt);
            lbl.ForeColor = ColorTranslator.FromHtml("#B6C3D6");
            lbl.Location = new Point(10, nTop);
            // Only the click handler differs between the lists. The hover and leave handlers are
            // the same for every list.
            lbl.MouseClick += fnClick;
            lbl.MouseHover += new EventHandler(lsLblCam_MouseHover);
            lbl.MouseLeave += new EventHandler(lsLblCam_MouseLeave);
            return lbl;
        }

        /// <summary>
        /// Upkeep of the video drop-down every 100 ms: labels for the DeckLink cards that arrived since
        /// (AddDeckLinkDevice), and the list opened or closed once a click on the button or on a source
        /// clears m_bVideoCmbPauseThrd. Before it opens, the DirectShow entries of DeckLink cards go.
        /// The click ends then, so the button takes clicks again.
        /// </summary>
        private void threadUpdateCamDevice()
        {
            while (!IsDisposed)
            {
                // Each pass sleeps first, so every check happens at most once per 100 ms. The loop
                // ends once the panel is disposed.
                System.Threading.Thread.Sleep(100);
                try
                {
                    if (m_sAddBMDCamName != "")
                    {
                        // The signal is cleared before the labels are built. A name that arrives
                        // during the Invoke sets it again and is handled on the next pass.
                        m_sAddBMDCamName = "";
                        Invoke(new DelAddCamCmb(() =>
                        {
                            foreach (string sName in DeckLinkDeviceDict.Keys.ToList())
                            {
                                // A name that already has a label is skipped, comparing the
                                // trimmed text, so repeated signals do not add the same entry
                                // twice.
                                if (m_lsLblCam.Exists(x => x.Text.Trim() == sName))
                                    continue;
                                AddPnlCmbList(sName);
                                m_pnlVideoCmbList.MaximumSize = new Size(m_nLabelW - 1, m_nPnlVideoCmbList_nT);
                                m_pnlVideoCmbList.Region = Region.FromHrgn(CreateRoundRectRgn(-1, -1, m_pnlVideoCmbList.MaximumSize.Width + 1, m_pnlVideoCmbList.MaximumSize.Height + 1, 5, 5));
                                // An open list grows right away to show the new entry. A closed
                                // list only has its limit raised.
                                if (!m_bVideoCmbCollapsed)
                                    m_pnlVideoCmbList.Size = new Size(m_nLabelW, m_nPnlVideoCmbList_nT);
                            }
                        }));
                    }
                    if (!m_bVideoCmbPauseThrd)
                    {
                        // Setting the flag back to true first makes each click toggle the list
                        // only once.
                        m_bVideoCmbPauseThrd = true;
                        try
                        {
                            Invoke(new DelUpdateVideoCmb(() =>
                            {
                                if (m_bVideoCmbCollapsed)
                                {
                                    // Just before opening, the DirectShow entries of DeckLink
                                    // cards are removed, but only when m_bRemoveDupliBMD is set
                                    // and m_USB_Webcams exists.
                                    if (m_bRemoveDupliBMD && m_USB_Webcams != null)
                                        removeDupliBMD();
                                    m_pnlVideoCmbList.Size = new Size(m_nLabelW, m_nPnlVideoCmbList_nT);
                                    m_pnlVideoCmbList.BringToFront();
                                    m_btnCmbVideo.Image = Properties.Resources.selectUp;
                                }
                                else
                                {
                                    m_pnlVideoCmbList.Size = new Size(m_nLabelW, 0);
                                    m_btnCmbVideo.Image = Properties.Resources.selectDown;
                                }
                                // The collapsed flag flips after each toggle, so the next click
                                // does the opposite.
                                m_bVideoCmbCollapsed = !m_bVideoCmbCollapsed;
                            }));
                        }
                        finally
                        {
                            // The finally block releases the button even if the Invoke throws.
                            m_bVideoBtnClicking = false;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Program.m_ctrl.FormatLine("threadUpdateCamDevice", ex.ToString());
                }
            }
        }

        #region Page state
        /// <summary>
        /// Stacks the save-location block below divider2: the label with the folder icon at its
        /// right, the path (painted by M_tblCtrl_Paint), then the history and export-log rows, whose
        /// icons line up with the folder icon as their hover handlers expect.
        /// </summary>
        private void setSaveLocationUI()
        {
            setLblDirectorySize();
            m_lblDataLocation.ForeColor = ColorTranslator.FromHtml(m_sFontColor);

            int iX = 24;
            int iY = m_pbDivider2.Location.Y + m_pbDivider2.Height + 32;
            m_lblDataLocation.Location = new Point(iX, iY);
            // The folder icon sits 60 px in from the panel's right edge. The history and
            // export-log icons take the same x.
            m_pbSelectFolder.Location = new Point(m_tblCtrl.Width - 30 - 30, iY);
            m_pbSelectFolder.Size = new Size(20, 20);

            iY = m_lblDataLocation.Location.Y + m_lblDataLocation.Height + 16;
            m_lblDirectory.Location = new Point(iX, iY);

            iY = m_lblDirectory.Location.Y + m_lblDirectory.Height + 16;
            m_lblHistory.Location = new Point(iX, iY);
            // The history icon is 18 px against 20 px for the others, so it is moved 2 px right
            // and 2 px down to stay centred on the same line.
            m_pbHistory.Location = new Point(m_pbSelectFolder.Location.X + 2, iY + 2);
            m_pbHistory.Size = new Size(18, 18);

            iY = m_lblHistory.Location.Y + m_lblHistory.Height + 24;
            m_lblExportLog.Location = new Point(iX, iY);
            m_pbExportLog.Location = new Point(m_pbSelectFolder.Location.X, iY);
            m_pbExportLog.Size = new Size(20, 20);
            // The export-log hint sits 4 px past the end of its label.
            m_pbExportLogHint.Location = new Point(m_lblExportLog.Location.X + m_lblExportLog.Width + 4, iY + 2);
        }

        /// <summary>
        /// The history row is white, with its icon, when the save folder holds calibration records
        /// (OriginData); otherwise it is greyed, and its hover and press images stay off.
        /// </summary>
        private void setLblHistoryAndBtn()
        {
            string sOriginData = Program.m_ctrl.m_sSavePath + "\\" + Program.m_ctrl.m_sOriginResultDataFolder;
            // Only files directly in the OriginData folder count. A folder that exists but holds
            // no files, or holds only subfolders, greys the row.
            bool bHasRecord = Directory.Exists(sOriginData) && Directory.GetFiles(sOriginData).Length > 0;

            m_lblHistory.ForeColor = ColorTranslator.FromHtml(bHasRecord ? m_sFontColor : m_sFontDarkColor);
            m_pbHistory.Image = bHasRecord ? Properties.Resources.History : Properties.Resources.History_disable;
            m_pbHistory.Refresh();
        }

        /// <summary>
        /// Makes sure the save folder exists and shows it; called once the page is built.
        /// </summary>
        private void checkDirectory()
        {
            try
            {
                // A failure to create the folder is only logged. The path label is still set
                // below.
                if (!Directory.Exists(Program.m_ctrl.m_sSavePath))
                    Directory.CreateDirectory(Program.m_ctrl.m_sSavePath);
            }
            catch (Exception ex)
            {
                Program.m_ctrl.FormatLine(m_sTAG, "checkDirectory: " + ex.ToString());
            }
            setLblDirectory();
        }

        /// <summary>
        /// Before a capture: the save folder that the capture writes its pictures and CSV into (the
        /// folders of the results are made by the code that writes them).
        /// </summary>
        private void initDirectory()
        {
            try
            {
                // CreateDirectory does nothing when the folder exists. A failure is logged and not
                // raised, so the caller goes on.
                Directory.CreateDirectory(Program.m_ctrl.m_sSavePath);
            }
            catch (Exception ex)
            {
                Program.m_ctrl.FormatLine(m_sTAG, "initDirectory: " + ex.ToString());
            }
        }

        /// <summary>
        /// While a capture runs, nothing that changes its parameters, the save folder or the page
        /// can be used. Enabling again gives the sensor boxes back only where their own rules allow
        /// (a custom size, no default value), as lsLblSnsr_MouseClick and the default-value box do.
        /// </summary>
        private void setUIParaEnable(bool bEnable)
        {
            m_btnCmbVideo.Enabled = bEnable;
            m_pbRadioBtnSFL.Enabled = bEnable;
            m_pbRadioBtnMFL.Enabled = bEnable;
            m_pbChkDefaultVal.Enabled = bEnable;
            m_pbSelectFolder.Enabled = bEnable;
            m_pbHistory.Enabled = bEnable;
            m_pbExportLog.Enabled = bEnable;
            m_btnChkUpdate.Enabled = bEnable;
            // The sensor drop-down is enabled only when enabling is asked for and the default
            // values are not in use.
            enableSnsrSizeDropDown(bEnable && !Program.m_ctrl.m_bUseDefaultVal);

            // No selected size counts as custom, so the width and height boxes are editable before
            // any size is picked.
            bool bCustom = m_lblSelectedSnsrSize == null || m_lblSelectedSnsrSize.Name.Contains(EnumSensorSize.Custom.ToString());
            m_txtSensorSizeW.Enabled = bEnable && bCustom && !Program.m_ctrl.m_bUseDefaultVal;
            m_txtSensorSizeH.Enabled = m_txtSensorSizeW.Enabled;
        }

        /// <summary>
        /// img: the picture the view shows (the "select a camera" picture); null keeps the frame.
        /// Either way the view gets back the whole area right of the side panel, below the angle
        /// bar.
        /// </summary>
        private void setPictureboxSize(Image img)
        {
            if (img != null)
                m_pbCamView.Image = img;
            // The view starts right of the side panel and directly below the step bar.
            m_pbCamView.Location = new Point(m_PnlBass.Location.X + m_PnlBass.Width, m_tblStepCtrl.Location.Y + m_tblStepCtrl.Height);
            // Both sizes are held at 0 or more, so a window smaller than the bars gives an empty
            // view rather than a negative size.
            m_pbCamView.Size = new Size(Math.Max(m_tblStepCtrl.Width - 20, 0), Math.Max(Height - m_tblStepCtrl.Height, 0));
        }

        /// <summary>
        /// The developer buttons (Start, Stop, Calibration, Record, check clarity and their check
        /// boxes) show only when the ini's OfficialUI is off.
        /// </summary>
        private void enableOfficialUI(bool bOfficialUI)
        {
            // One flag sets all seven controls: shown when bOfficialUI is false, hidden when it is
            // true.
            foreach (System.Windows.Forms.Control ctrl in new System.Windows.Forms.Control[] { m_btnStart, m_btnStop, m_btnCaliTest, m_btnRecordPic, m_btnChkClr, checkBox1, m_chkGetPose })
                ctrl.Visible = !bOfficialUI;
        }

        /// <summary>
        /// The sensor-size list: one label a preset of DicSnsrSize, named by its EnumSensorSize,
        /// wired like the video list; the picked one stays highlighted.
        /// </summary>
        private void AddPnlSnsrCmbList()
        {
            // The rows start 4 px down and step by label height plus 8, as in the video list.
            m_nPnlSnsrCmbList_nT = 4;
            foreach (KeyValuePair<EnumSensorSize, strSnsrSize> kv in Program.m_ctrl.DicSnsrSize)
            {
                Label lblSnsr = newCmbListLabel(kv.Value.sName, kv.Key.ToString(), m_nPnlSnsrCmbList_nT, lsLblSnsr_MouseClick);
                // The label whose Name matches the current selection is drawn in the normal font
                // colour. All others keep the default grey-blue.
                if (m_lblSelectedSnsrSize != null && m_lblSelectedSnsrSize.Name == lblSnsr.Name)
                    lblSnsr.ForeColor = ColorTranslator.FromHtml(m_sFontColor);
                m_CtrlBassSnsrSize.PnlDataBass.Controls.Add(lblSnsr);
                m_nPnlSnsrCmbList_nT += lblSnsr.Height + 8;
            }
            // The panel's height is the running top after the last row.
            m_CtrlBassSnsrSize.PnlDataBassSize = new Size(m_nLabelW, m_nPnlSnsrCmbList_nT);
        }

        /// <summary>
        /// Keeps the tracker lights and the lens encoder values current: the layout is redone when
        /// the trackers or the encoders change state, the encoder values every 100 ms.
        /// </summary>
        private void threadUpdatePoseStatus()
        {
            while (!IsDisposed)
            {
                System.Threading.Thread.Sleep(100);
                try
                {
                    // Invoke needs a window handle, so passes are skipped until the handle exists.
                    if (!IsHandleCreated)
                        continue;
                    if (m_enLastPoseStatus != Program.m_ctrl.m_enCurrentPortId || m_enLastEncStatus != Program.m_ctrl.m_enEncoderErr)
                    {
                        // The new state is stored before the Invoke, so a layout that throws is
                        // not repeated on every pass.
                        m_enLastPoseStatus = Program.m_ctrl.m_enCurrentPortId;
                        m_enLastEncStatus = Program.m_ctrl.m_enEncoderErr;
                        Invoke(new DelUpdatePoseStatus(() => OnResize(null)));
                    }
                    if (Program.m_ctrl.m_bMultiLensMode)
                    {
                        Invoke(new DelUpdateEncoderData(() =>
                        {
                            // Values show with three decimals, for example 0.5 as "0.500". When
                            // the pose has no encoder value, "-" is shown.
                            m_lblEncoderFocusNum.Text = Program.m_ctrl.m_poseCam.bEnF ? Program.m_ctrl.m_poseCam.dEnF.ToString("F3") : "-";
                            m_lblEncoderZoomNum.Text = Program.m_ctrl.m_poseCam.bEnZ ? Program.m_ctrl.m_poseCam.dEnZ.ToString("F3") : "-";
                        }));
                    }
                }
                catch (Exception ex)
                {
                    Program.m_ctrl.FormatLine("threadUpdatePoseStatus", ex.ToString());
                }
            }
        }

        /// <summary>
        /// The error hint sits at the top middle of the view; showing it sizes it for the current
        /// state and takes the place of the aim reminder, and hiding it hides both.
        /// </summary>
        private void ShowErrorPanel(bool bShow)
        {
            m_pnlAimReminder.SendToBack();
            m_pnlAimReminder.Visible = false;
            if (bShow)
            {
                // A size change runs the hint's OnResize, which sets the size of the current state.
                m_pnlCptErrorHint.Size = new Size(360, 56);
                // The hint is centred horizontally on the view's width, 24 px from the top. For
                // example, a view 1280 px wide puts its left edge at (1280 - 360) / 2 = 460.
                m_pnlCptErrorHint.Location = new Point((m_pbCamView.Width - m_pnlCptErrorHint.Width) / 2, 24);
                m_pnlCptErrorHint.Invalidate();
                m_pnlCptErrorHint.Visible = true;
                m_pnlCptErrorHint.BringToFront();
            }
            else
            {
                m_pnlCptErrorHint.SendToBack();
                m_pnlCptErrorHint.Visible = false;
            }
        }

        /// <summary>
        /// In the first step (the board looked for in the whole frame) a board not found shows the
        /// aim reminder in the middle of the view, as the start does; other errors show as later.
        /// </summary>
        private void InitShowErrorPanel()
        {
            if (Program.m_ctrl.m_enErrorState != enErrorFailed.DetectFrame)
            {
                ShowErrorPanel(true);
                return;
            }
            // The error hint is hidden first, and then the aim reminder is centred on the view.
            // For example, a view at (300, 60) of size 1280x720 and a reminder of 400x200 give
            // (740, 320).
            ShowErrorPanel(false);
            m_pnlAimReminder.BringToFront();
            m_pnlAimReminder.Location = new Point(m_pbCamView.Location.X + m_pbCamView.Width / 2 - m_pnlAimReminder.Width / 2,
                                                    m_pbCamView.Location.Y + m_pbCamView.Height / 2 - m_pnlAimReminder.Height / 2);
            m_pnlAimReminder.Invalidate();
            m_pnlAimReminder.Visible = true;
        }

        /// <summary>
        /// The box the board must fill, in the frame's pixels. Its corner (m_nNowX, m_nNowY, from
        /// m_lsBoxPt1-3) is in the 640x480 picture the corners are searched in, as is m_strZone,
        /// the zone the fill check (CheckRedFrameAndFeaturePointOverlap) compares the board with.
        /// </summary>
        private void drawRedBox(Graphics g, Pen pen)
        {
            // The corner is converted from search-picture coordinates to frame pixels before
            // drawing. The width and height are used as they are.
            PointF ptStart = Program.m_ctrl.CalculateResizePointToOriginSize(new PointF(Program.m_ctrl.m_nNowX, Program.m_ctrl.m_nNowY));
            g.DrawRectangle(pen, ptStart.X, ptStart.Y, Program.m_ctrl.m_nBoxWLen, Program.m_ctrl.m_nBoxHLen);
            // the fill check takes the box's size from m_nBoxWLen/m_nBoxHLen and its corner from here
            Program.m_ctrl.m_strZone.pfTopStart = new PointF(Program.m_ctrl.m_nNowX, Program.m_ctrl.m_nNowY);
        }

        /// <summary>
        /// "shot / shots" of the current angle at (nX, nY), sized to the box.
        /// </summary>
        private void drawFraction(Graphics g, int nX, int nY, int nDenominator, int nNumerator)
        {
            // The text height is one twelfth of the box height, but never below 12 px. A box 360
            // px high gives 30 px, and a box 100 px high gives 12 px.
            float fSize = Math.Max(12f, Program.m_ctrl.m_nBoxHLen / 12f);
            using (Font font = new Font(CsFont.PrivateFont.pfc.Families[2], fSize, GraphicsUnit.Pixel))
            using (Brush brush = new SolidBrush(ColorTranslator.FromHtml(m_sFontColor)))
            {
                // The parameters are denominator then numerator, but the text is written numerator
                // first.
                g.DrawString(nNumerator.ToString() + "/" + nDenominator.ToString(), font, brush, nX, nY);
            }
        }

        /// <summary>
        /// "Record": writes the tracker poses to TrackerPose.csv in the save folder until the
        /// dialog is closed.
        /// </summary>
        private void m_btnRecordPic_Click(object sender, EventArgs e)
        {
            DlgQuaveRoSavePose dlg = new DlgQuaveRoSavePose();
            dlg.init();
            dlg.ShowDialog();
        }
        #endregion

        /// <summary>
        /// Draws, on the bitmap itself, a blue rectangle a third of the frame in each direction and
        /// a red rectangle sized from the chessboard's rows and columns, both centred on the frame.
        /// It returns the same bitmap, which after an exception may be only partly drawn.
        /// </summary>
        private Bitmap drawMinRedFrame(Bitmap bmpSource)
        {
            try
            {
                using (Graphics g = Graphics.FromImage(bmpSource))
                {
                    // The line width is 2 px for each whole 500 px of frame width, computed in
                    // integer division. A width of 1920 gives 2 * 3 = 6.
                    Pen pBlue = new Pen(ColorTranslator.FromHtml("#00B3E3"), 2 * (Program.m_ctrl.m_nCamResolutionW / 500));
                    int iMarginW = Program.m_ctrl.m_nCamResolutionW / 3;
                    int iMarginH = Program.m_ctrl.m_nCamResolutionH / 3;
                    // Example at 1920x1080: the blue margins are 640x360, so the corners are (640,
                    // 360) and (1280, 720).
                    int iP1x = (Program.m_ctrl.m_nCamResolutionW / 2) - (iMarginW / 2);
                    int iP1y = (Program.m_ctrl.m_nCamResolutionH / 2) - (iMarginH / 2);
                    int iP2x = (Program.m_ctrl.m_nCamResolutionW / 2) + (iMarginW / 2);
                    int iP2y = (Program.m_ctrl.m_nCamResolutionH / 2) - (iMarginH / 2);
                    int iP3x = (Program.m_ctrl.m_nCamResolutionW / 2) - (iMarginW / 2);
                    int iP3y = (Program.m_ctrl.m_nCamResolutionH / 2) + (iMarginH / 2);
                    int iP4x = (Program.m_ctrl.m_nCamResolutionW / 2) + (iMarginW / 2);
                    int iP4y = (Program.m_ctrl.m_nCamResolutionH / 2) + (iMarginH / 2);
                    g.DrawLine(pBlue, new Point(iP1x, iP1y), new Point(iP2x, iP2y));
                    g.DrawLine(pBlue, new Point(iP2x, iP2y), new Point(iP4x, iP4y));
                    g.DrawLine(pBlue, new Point(iP3x, iP3y), new Point(iP4x, iP4y));
                    g.DrawLine(pBlue, new Point(iP1x, iP1y), new Point(iP3x, iP3y));

                    // The four DrawLine calls draw the top, right, bottom and left edges.
                    Pen pRed = new Pen(ColorTranslator.FromHtml("#F53232"), 2 * (Program.m_ctrl.m_nCamResolutionW / 500));
                    // Example with m_nChessCol 8 and m_nChessRow 6 at height 1080: the ratio is
                    // 1080 / 28 = 38.57. That gives a red box of 231 x 308 px.
                    double dRatio = Program.m_ctrl.m_nCamResolutionH / (Program.m_ctrl.m_nChessCol * 3.5);
                    iMarginW = (int)(dRatio * Program.m_ctrl.m_nChessRow);
                    iMarginH = (int)(dRatio * Program.m_ctrl.m_nChessCol);

                    iP1x = (Program.m_ctrl.m_nCamResolutionW / 2) - (iMarginW / 2);
                    iP1y = (Program.m_ctrl.m_nCamResolutionH / 2) - (iMarginH / 2);
                    iP2x = (Program.m_ctrl.m_nCamResolutionW / 2) + (iMarginW / 2);
                    iP2y = (Program.m_ctrl.m_nCamResolutionH / 2) - (iMarginH / 2);
                    iP3x = (Program.m_ctrl.m_nCamResolutionW / 2) - (iMarginW / 2);
                    iP3y = (Program.m_ctrl.m_nCamResolutionH / 2) + (iMarginH / 2);
                    iP4x = (Program.m_ctrl.m_nCamResolutionW / 2) + (iMarginW / 2);
                    iP4y = (Program.m_ctrl.m_nCamResolutionH / 2) + (iMarginH / 2);
                    g.DrawLine(pRed, new Point(iP1x, iP1y), new Point(iP2x, iP2y));
                    g.DrawLine(pRed, new Point(iP2x, iP2y), new Point(iP4x, iP4y));
                    g.DrawLine(pRed, new Point(iP3x, iP3y), new Point(iP4x, iP4y));
                    g.DrawLine(pRed, new Point(iP1x, iP1y), new Point(iP3x, iP3y));
                }
            }
            catch (Exception ex)
            {
                Program.m_ctrl.FormatLine("DrawRedBox", ex.StackTrace + ":" + ex.ToString());

            }
            return bmpSource;
        }

        /// <summary>
        /// Standard disposal: the designer's components are disposed only when disposing is true,
        /// and then the base Panel is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
