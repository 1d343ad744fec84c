/*
 * Builds and wires the side control page of the main panel, then starts its background work. The
 * constructor probes three capture paths (DeckLink, AJA, camera), starts a 100 ms status timer,
 * styles every control and attaches its handlers, and starts two background tasks for pose status
 * and camera devices. Single-lens versus multi-lens mode lives in Program.m_ctrl.m_bMultiLensMode,
 * which is shared with the controller: the radio-button click handlers write it, while
 * updateRadioBtnSFLMFL and setSflMflUIVisible read it. A mode change calls OnResize(null) to redo
 * the layout and resets calibration parameters. The sensor-size list panel is opened and closed by
 * changeVisibleCtrlBassSnsrSize, and m_bHoverOnSnsrSizePnl records whether the pointer is over
 * that panel.
 */
using CsView;
using System;
using System.Drawing;
using System.Numerics;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Media;

using AForge.Video;
using AForge.Video.DirectShow;


using Emgu.CV;
using Emgu.CV.Structure;
using Emgu.CV.Util;
using Emgu.CV.CvEnum;

using VPTool.Properties;
using DortaRen;


namespace VPTool {
    public partial class pnlMain : Panel {
        #region From UserControl GUI

        /// <summary>
        /// bMultiLens seeds the shared lens mode, and pObs is kept in m_pObs. Statement order
        /// matters in this constructor: the mode must be stored before setSflMflUIVisible reads it,
        /// and each control's Size must be set before a rounded region is cut from that size.
        /// </summary>
        public pnlMain(bool bMultiLens, IntPtr pObs) {
            InitializeComponent();

            m_pObs = pObs;

            // Reading Handle makes WinForms create the window handle if it does not exist yet, so
            // the controller receives a valid handle for this panel.
            Program.m_ctrl.m_handleMainPg = this.Handle;

            // Each probe result is kept separately. The AJA result is also written to the
            // controller log as "True" or "False".
            bSeccDecklink = initDeckLink();
            bSeccAJA = initGetAjaInput();
            Program.m_ctrl.FormatLine("Init AJA", bSeccAJA.ToString());
            bool b = initCam();

            // The video source button is disabled and the warning label shown only when all three
            // probes fail. If any one succeeds, the button stays enabled and the warning stays
            // hidden.
            if (!bSeccDecklink && !b && !bSeccAJA) {
                m_btnCmbVideo.Enabled = false;
                m_lblVideoSourceWarning.Visible = true;
            }
            else {
                m_lblVideoSourceWarning.Visible = false;
            }

            // This is a WinForms timer, so M_tmrStatus_Tick runs on the UI thread. With a 100 ms
            // interval it fires at most about ten times per second.
            m_tmrStatus = new Timer();
            m_tmrStatus.Tick += new EventHandler(M_tmrStatus_Tick);
            m_tmrStatus.Interval = 100;
            m_tmrStatus.Start();

            // The mode is written here so that the radio buttons below and setSflMflUIVisible,
            // called later, both see the caller's choice.
            Program.m_ctrl.m_bMultiLensMode = bMultiLens;

            // m_bMultiLensMode 由使用者決定
            if (Program.m_ctrl.m_bMultiLensMode) {
                // Only the selected radio button is set here. The other one keeps its designer
                // state until a click or updateRadioBtnSFLMFL changes it.
                m_pbRadioBtnMFL.Checked = true;
                m_pbRadioBtnMFL.Image = Resources.RadioActive;
            }
            else {
                m_pbRadioBtnSFL.Checked = true;
                m_pbRadioBtnSFL.Image = Resources.RadioActive;
            }

            // The three dividers take the device combo's width and a fixed height of 16 px, so
            // they line up with the column.
            m_pbDivider1.Size = new Size(m_cmbDevice.Width, 16);
            m_pbDivider1.BackColor = ColorTranslator.FromHtml("#131B26");
            m_pbDivider2.Size = new Size(m_cmbDevice.Width, 16);
            m_pbDivider2.BackColor = ColorTranslator.FromHtml("#131B26");
            m_pbDivider3.Size = new Size(m_cmbDevice.Width, 16);
            m_pbDivider3.BackColor = ColorTranslator.FromHtml("#131B26");

            m_btnCmbSnsrSize.FlatStyle = FlatStyle.Flat;
            m_btnCmbSnsrSize.TextImageRelation = TextImageRelation.TextBeforeImage;
            m_btnCmbSnsrSize.BackgroundImageLayout = ImageLayout.Center;
            m_btnCmbSnsrSize.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
            // The sensor-size list stays hidden until the drop-down button is clicked. Its wheel
            // and leave handlers keep m_bHoverOnSnsrSizePnl up to date.
            m_CtrlBassSnsrSize.ThisSize = new Size(m_nLabelW, 500);
            m_CtrlBassSnsrSize.Visible = false;
            m_CtrlBassSnsrSize.MinimumSize = new Size(m_nLabelW, 0);
            m_CtrlBassSnsrSize.MaximumSize = new Size(m_nLabelW - 1, 500);
            m_CtrlBassSnsrSize.MouseWheel += new MouseEventHandler(M_CtrlBassSnsrSize_MouseWheel);
            m_CtrlBassSnsrSize.MouseLeave += new EventHandler(M_CtrlBassSnsrSize_MouseLeave);

            // The list panel's size limits are set before this call fills the panel.
            AddPnlSnsrCmbList();

            // Set textBox: snsrSizeW
            m_txtSensorSizeW.ForeColor = ColorTranslator.FromHtml("#6E7C8E");
            // The placeholder text starts with a space, matching the other placeholders on this
            // page. The same MouseDown handler is attached to the inner textBox1 and to the
            // wrapper, so a click on either part reaches it.
            m_txtSensorSizeW.textBox1.Text = " Width";
            m_txtSensorSizeW.textBox1.MouseDown += new MouseEventHandler(M_txtSensorSizeW_MouseDown);
            m_txtSensorSizeW.MouseDown += new MouseEventHandler(M_txtSensorSizeW_MouseDown);
            m_txtSensorSizeW.textBox1.TextChanged += new EventHandler(M_txtSensorSizeW__TextChanged);

            // Set textBox: snsrSizeH
            m_txtSensorSizeH.ForeColor = ColorTranslator.FromHtml("#6E7C8E");
            m_txtSensorSizeH.textBox1.Text = " Height";
            m_txtSensorSizeH.textBox1.MouseDown += new MouseEventHandler(M_txtSensorSizeH_MouseDown);
            m_txtSensorSizeH.MouseDown += new MouseEventHandler(M_txtSensorSizeH_MouseDown);
            m_txtSensorSizeH.textBox1.TextChanged += new EventHandler(M_txtSensorSizeH__TextChanged);

            // Set label snsrSizeWarning
            m_lblSnsrSizeWarning.Text = "Enter numeric values only.";
            m_lblSnsrSizeWarning.ForeColor = ColorTranslator.FromHtml("#F53232");
            m_lblSnsrSizeWarning.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            m_lblSnsrSizeWarning.AutoSize = false;
            m_lblSnsrSizeWarning.Size = new Size(256, 20);
            m_lblSnsrSizeWarning.Visible = false;

            // Set picture box default
            m_pbChkDefaultVal.Size = new Size(20, 20);
            m_pbChkDefaultVal.BackColor = ColorTranslator.FromHtml("#131B26");
            m_pbChkDefaultVal.Image = Resources.Checkbox;
            m_pbChkDefaultVal.SizeMode = PictureBoxSizeMode.Zoom;
            m_pbChkDefaultVal.MouseHover += new EventHandler(M_pbChkDefaultVal_MouseHover);
            m_pbChkDefaultVal.MouseClick += new MouseEventHandler(M_pbChkDefaultVal_MouseClick);
            m_pbChkDefaultVal.MouseLeave += new EventHandler(M_pbChkDefaultVal_MouseLeave);
            // CreateRoundRectRgn makes a GDI rectangle with 5x5 elliptical corners. The region
            // clips the 20x20 box to that rounded shape, so it must be built after the Size on the
            // first line of this block.
            m_pbChkDefaultVal.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, m_pbChkDefaultVal.Width, m_pbChkDefaultVal.Height, 5, 5));

            // Set picture box hint
            m_pbSnsrSizeHint.Size = new Size(20, 20);
            m_pbSnsrSizeHint.Image = Resources.HintWhite;
            m_pbSnsrSizeHint.SizeMode = PictureBoxSizeMode.CenterImage;
            m_pbSnsrSizeHint.MouseHover += new EventHandler(M_pbSnsrSizeHint_MouseHover);
            // The hint icon is added to m_tblCtrl, so it scrolls and lays out with the other
            // controls on the page.
            m_tblCtrl.Controls.Add(m_pbSnsrSizeHint);

            // Set icoBtn start
            m_IcobtnStart.FlatStyle = FlatStyle.Standard;
            m_IcobtnStart.BackColor = ColorTranslator.FromHtml("#4B596C");
            m_IcobtnStart.Size = new Size(90, 90);
            m_IcobtnStart.Image = Resources.play;
            // The click handler is attached to MouseUp, so the action fires on button release. The
            // button starts hidden and is later added to this panel's own Controls, not to
            // m_tblCtrl.
            m_IcobtnStart.MouseUp += new MouseEventHandler(M_IcobtnStart_MouseClick);
            m_IcobtnStart.MouseHover += new EventHandler(M_IcobtnStart_MouseHover);
            m_IcobtnStart.MouseLeave += new EventHandler(M_IcobtnStart_MouseLeave);
            m_IcobtnStart.MouseDown += new MouseEventHandler(M_IcobtnStart_MouseDown);
            m_IcobtnStart.Visible = false;

            // Ctrl pg event / make sure panel auto scroll when moving mouse wheel
            m_tblCtrl.AutoScroll = false;
            m_tblCtrl.Paint += new PaintEventHandler(M_tblCtrl_Paint);
            m_PnlBass.MouseWheel += new MouseEventHandler(M_tblCtrl_MouseWheel);

            // The picture box is sized for the SelectCam resource image, shown before any video
            // source is chosen.
            setPictureboxSize(Resources.SelectCam);
            enableOfficialUI(Program.m_ctrl.m_bOfficialUI);
            m_chkGetPose.Checked = true;

            // The video button is styled to look like a combo box: text aligned left, arrow image
            // aligned right, and no border.
            m_btnCmbVideo.Text = " Select";
            m_btnCmbVideo.Image = Resources.selectDown;
            m_btnCmbVideo.BackColor = ColorTranslator.FromHtml("#364356");
            m_btnCmbVideo.ForeColor = ColorTranslator.FromHtml(m_sFontDarkColor);
            m_btnCmbVideo.FlatStyle = FlatStyle.Flat;
            m_btnCmbVideo.FlatAppearance.BorderSize = 0;
            m_btnCmbVideo.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 16, GraphicsUnit.Pixel);
            m_btnCmbVideo.Size = new Size(m_nLabelW, 38);
            // The rounded region is built from the 38 px height set on the line before, so it
            // clips the full button.
            m_btnCmbVideo.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, m_btnCmbVideo.Width, m_btnCmbVideo.Height, 5, 5));
            m_btnCmbVideo.TextAlign = ContentAlignment.MiddleLeft;
            m_btnCmbVideo.ImageAlign = ContentAlignment.MiddleRight;
            m_btnCmbVideo.TextImageRelation = TextImageRelation.TextBeforeImage;
            m_btnCmbVideo.MouseClick += new MouseEventHandler(M_btnCmbVideo_MouseClick);
            m_btnCmbVideo.MouseHover += new EventHandler(M_btnCmbVideo_MouseHover);
            m_btnCmbVideo.MouseLeave += new EventHandler(M_btnCmbVideo_MouseLeave);
            m_btnCmbVideo.BackgroundImageLayout = ImageLayout.Center;

            m_lblVideoSourceWarning.Text = "Your capture card might not included in the support list. Please contact us at support@vendor.example for help.";
            m_lblVideoSourceWarning.ForeColor = ColorTranslator.FromHtml("#F53232");
            m_lblVideoSourceWarning.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            m_lblVideoSourceWarning.AutoSize = false;
            m_lblVideoSourceWarning.Size = new Size(256, 60);

            // The camera and chart pose indicators start green at 8x8. The update indicator uses
            // the notice image.
            m_pbCamPoseLight.Image = Resources.Indicator_State_Green;
            m_pbCamPoseLight.SizeMode = PictureBoxSizeMode.CenterImage;
            m_pbCamPoseLight.Size = new Size(8, 8);

            m_pbChartPoseLight.Image = Resources.Indicator_State_Green;
            m_pbChartPoseLight.SizeMode = PictureBoxSizeMode.CenterImage;
            m_pbChartPoseLight.Size = new Size(8, 8);

            m_pbUpdateLight.Image = Resources.Indicator_State_Notice;
            m_pbUpdateLight.SizeMode = PictureBoxSizeMode.CenterImage;
            m_pbUpdateLight.Size = new Size(8, 8);

            // The update indicator is shown only when the controller has found a newer version.
            if (Program.m_ctrl.m_bFoundNewVer)
                m_pbUpdateLight.Visible = true;
            else
                m_pbUpdateLight.Visible = false;

            // Set camera pose warning
            m_lblCamPoseWarning.Text = "Can't find the camera. Check tracker connection.";
            m_lblCamPoseWarning.ForeColor = ColorTranslator.FromHtml("#F53232");
            m_lblCamPoseWarning.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            m_lblCamPoseWarning.Visible = false;
            m_lblCamPoseWarning.AutoSize = false;
            m_lblCamPoseWarning.Size = new Size(256, 35);

            // Set chart pose warning
            m_lblChartPoseWarning.Text = "Can't find calibration board. Check tracker connection.";
            m_lblChartPoseWarning.ForeColor = ColorTranslator.FromHtml("#F53232");
            m_lblChartPoseWarning.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            m_lblChartPoseWarning.Visible = false;
            m_lblChartPoseWarning.AutoSize = false;
            m_lblChartPoseWarning.Size = new Size(256, 35);

            // Set three tracker warning
            m_lblThreePoseWarning.Text = "Three trackers have been detected. Please remove one to continue with calibration.";
            m_lblThreePoseWarning.ForeColor = ColorTranslator.FromHtml("#F53232");
            m_lblThreePoseWarning.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            m_lblThreePoseWarning.Visible = false;
            m_lblThreePoseWarning.AutoSize = false;
            m_lblThreePoseWarning.Size = new Size(256, 48);

            // This must run after m_bMultiLensMode is set, because it shows or hides the focus and
            // zoom encoder rows from that flag.
            setSflMflUIVisible();

            // Set focus tracker warning
            m_lblFocusWarning.Text = "Can't find focus ring tracker. Check Rover connection.";
            m_lblFocusWarning.ForeColor = ColorTranslator.FromHtml("#B6C3D6");
            m_lblFocusWarning.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            m_lblFocusWarning.AutoSize = false;
            m_lblFocusWarning.Size = new Size(256, 48);
            m_lblFocusWarning.Visible = false;

            // Set zoom tracker warning
            m_lblZoomWarning.Text = "Can't find zoom ring tracker. Connect the zoom ring tracker to continue with calibration.";
            m_lblZoomWarning.ForeColor = ColorTranslator.FromHtml("#B6C3D6");
            m_lblZoomWarning.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            m_lblZoomWarning.AutoSize = false;
            m_lblZoomWarning.Size = new Size(256, 50);
            m_lblZoomWarning.Visible = false;

            // The directory label and the angle dots, bars and labels all start hidden.
            m_lblDirectory.Visible = false;
            m_pbDotAngleN45.Visible = false;
            m_pbDotAngleP45.Visible = false;
            m_pbDotAngle0.Visible = false;

            m_pbBarLeft.Visible = false;
            m_pbBarRight.Visible = false;
            m_lblAngle0.Visible = false;
            m_lblAngleN45.Visible = false;
            m_lblAngleP45.Visible = false;

            // The start button is added to the panel itself rather than to the scrolling table, so
            // it does not move when the page scrolls.
            Controls.Add(m_IcobtnStart);

            // The controller receives the camera view's client size at construction time. Nothing
            // in this constructor updates these values when the panel is resized later.
            Program.m_ctrl.m_nPbClientSizeW = m_pbCamView.ClientSize.Width;
            Program.m_ctrl.m_nPbClientSizeH = m_pbCamView.ClientSize.Height;

            // The video source list starts with zero height. Its MinimumSize fixes the width at
            // m_nLabelW while the height can grow.
            m_pnlVideoCmbList.Size = new Size(m_nLabelW, 0);
            m_pnlVideoCmbList.MinimumSize = new Size(m_nLabelW, 0);
            m_pnlVideoCmbList.BackColor = ColorTranslator.FromHtml("#364356");
            m_tblCtrl.Controls.Add(m_pnlVideoCmbList);

            m_lblHistory.Text = "Calibration history";
            m_lblHistory.Font = new Font(CsFont.PrivateFont.pfc.Families[2], 18, GraphicsUnit.Pixel);
            m_lblHistory.AutoSize = false;
            m_lblHistory.Name = "m_lblHistory";
            m_lblHistory.MouseClick += new MouseEventHandler(M_lblHistory_MouseClick);
            m_tblCtrl.Controls.Add(m_lblHistory);

            m_pbHistory.Image = Resources.History;
            m_pbHistory.SizeMode = PictureBoxSizeMode.Zoom;
            m_pbHistory.Click += new EventHandler(M_pbHistory_Click);
            m_pbHistory.MouseHover += new EventHandler(M_pbHistory_MouseHover);
            m_pbHistory.MouseLeave += new EventHandler(M_pbHistory_MouseLeave);
            m_pbHistory.MouseDown += new MouseEventHandler(M_pbHistory_MouseDown);
            m_tblCtrl.Controls.Add(m_pbHistory);

            m_lblExportLog.Text = "Export log";
            m_lblExportLog.Font = new Font(CsFont.PrivateFont.pfc.Families[2], 18, GraphicsUnit.Pixel);
            m_lblExportLog.AutoSize = true;
            m_lblExportLog.Name = "m_lblExportLog";
            m_lblExportLog.ForeColor = ColorTranslator.FromHtml("#FFFFFF");
            m_lblExportLog.MouseClick += new MouseEventHandler(M_lblExportLog_MouseClick);
            m_tblCtrl.Controls.Add(m_lblExportLog);

            m_pbExportLog.Image = Resources.ExportLog;
            m_pbExportLog.SizeMode = PictureBoxSizeMode.Zoom;
            m_pbExportLog.Click += new EventHandler(M_pbExportLog_Click);
            m_pbExportLog.MouseHover += new EventHandler(M_pbExportLog_MouseHover);
            m_pbExportLog.MouseLeave += new EventHandler(M_pbExportLog_MouseLeave);
            m_pbExportLog.MouseDown += new MouseEventHandler(M_pbExportLog_MouseDown);
            m_tblCtrl.Controls.Add(m_pbExportLog);

            m_pbExportLogHint.Size = new Size(20, 20);
            m_pbExportLogHint.Image = Resources.HintWhite;
            m_pbExportLogHint.SizeMode = PictureBoxSizeMode.CenterImage;
            m_pbExportLogHint.MouseHover += new EventHandler(M_pbExportLogHint_MouseHover);
            m_tblCtrl.Controls.Add(m_pbExportLogHint);

            m_lblVersion.Text = "Software version";
            m_lblVersion.ForeColor = ColorTranslator.FromHtml("#FFFFFF");
            m_lblVersion.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 18, GraphicsUnit.Pixel);
            m_lblVersion.AutoSize = false;
            m_lblVersion.Size = new Size(150, 25);

            // The version text is the controller's version string with "v" in front.
            m_lblVersionNum.Text = "v" + Program.m_ctrl.m_sVersion;
            m_lblVersionNum.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
            m_lblVersionNum.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 16, GraphicsUnit.Pixel);
            m_lblVersionNum.AutoSize = false;
            m_lblVersionNum.Size = new Size(114, 25);

            // The update button's width follows its text: 106 px for "Update" when a new version
            // is known, and 180 px for "Check for updates" otherwise.
            if (Program.m_ctrl.m_bFoundNewVer) {
                m_btnChkUpdate.Size = new Size(106, 35);
                m_btnChkUpdate.Text = "Update";
            }
            else {
                m_btnChkUpdate.Size = new Size(180, 35);
                m_btnChkUpdate.Text = "Check for updates";
            }
            m_btnChkUpdate.MouseClick += new MouseEventHandler(M_btnChkUpdate_MouseClick);
            m_btnChkUpdate.Font = new Font(CsFont.PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);

            m_tblCtrl.Controls.Add(m_lblVersion);
            m_tblCtrl.Controls.Add(m_lblVersionNum);
            m_tblCtrl.Controls.Add(m_btnChkUpdate);
            m_tblCtrl.MouseClick += new MouseEventHandler(M_tblCtrl_MouseClick);

            // The capture error hint is a child of the camera view, so it is drawn over the video
            // image and positioned relative to it.
            m_pnlCptErrorHint.Size = new Size(360, 56);
            m_pnlCptErrorHint.BackColor = ColorTranslator.FromHtml("#2A3649");
            m_pnlCptErrorHint.Visible = false;
            m_pbCamView.Controls.Add(m_pnlCptErrorHint);

            m_pnlAimReminder.BackColor = ColorTranslator.FromHtml("#2A3649");
            m_pnlAimReminder.Visible = false;
            Controls.Add(m_pnlAimReminder);

            m_pnlSnsrSizeHint.BackColor = ColorTranslator.FromHtml("#2A3649");
            m_pnlSnsrSizeHint.Visible = false;
            Controls.Add(m_pnlSnsrSizeHint);

            checkDirectory();

            // Each background task starts only if its field is still null, so each field holds one
            // task. Both tasks are started with Task.Factory.StartNew.
            if (m_taskUpdatePoseStatus == null)
                m_taskUpdatePoseStatus = Task.Factory.StartNew(() => threadUpdatePoseStatus());

            if (m_taskUpdateCamDevice == null)
                m_taskUpdateCamDevice = Task.Factory.StartNew(() => threadUpdateCamDevice());
        }

        /// <summary>
        /// A wheel event on the sensor-size list also sets the hover flag. This covers the case
        /// where wheel input arrives before any enter event has set it.
        /// </summary>
        private void M_CtrlBassSnsrSize_MouseWheel(object sender, MouseEventArgs e) {
            m_bHoverOnSnsrSizePnl = true;
        }

        private void M_CtrlBassSnsrSize_MouseLeave(object sender, EventArgs e) {
            m_bHoverOnSnsrSizePnl = false;
        }

        private void M_CtrlBassSnsrSize_MouseEnter(object sender, EventArgs e) {
            m_bHoverOnSnsrSizePnl = true;
        }

        /// <summary>
        /// Brings both radio images in line with the controller's current mode. Unlike the click
        /// handlers, it does not change the mode or reset calibration parameters. It only logs the
        /// selection, swaps the images and checked states, and redoes the layout.
        /// </summary>
        public void updateRadioBtnSFLMFL() {
            if (Program.m_ctrl.m_bMultiLensMode) {
                Program.m_ctrl.FormatLine(m_sTAG, "RadioBtnMFL is selected");
                m_pbRadioBtnMFL.Checked = true;
                m_pbRadioBtnMFL.Image = Resources.RadioActive;

                m_pbRadioBtnSFL.Checked = false;
                m_pbRadioBtnSFL.Image = Resources.RadioNormal;

                OnResize(null);
            }
            else {
                Program.m_ctrl.FormatLine(m_sTAG, "RadioBtnSFL is selected");
                m_pbRadioBtnSFL.Checked = true;
                m_pbRadioBtnSFL.Image = Resources.RadioActive;

                m_pbRadioBtnMFL.Checked = false;
                m_pbRadioBtnMFL.Image = Resources.RadioNormal;

                OnResize(null);
            }
        }

        /// <summary>
        /// Enabled and disabled states also swap the arrow image and the text color, so a disabled
        /// drop-down looks dimmed and not just inactive.
        /// </summary>
        private void enableSnsrSizeDropDown(bool enable) {
            if (enable) {
                m_btnCmbSnsrSize.Enabled = true;
                m_btnCmbSnsrSize.Image = Resources.selectDown;
                m_btnCmbSnsrSize.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
            }
            else {
                m_btnCmbSnsrSize.Enabled = false;
                m_btnCmbSnsrSize.Image = Resources.selectDown_disable;
                m_btnCmbSnsrSize.ForeColor = ColorTranslator.FromHtml("#4B596C");
            }
        }

        /// <summary>
        /// In multi-lens mode, shows the focus and zoom encoder rows (icon, label, hint, light and
        /// value). In single-lens mode, hides those rows and both encoder warnings. The multi-lens
        /// branch leaves the warnings' visibility unchanged.
        /// </summary>
        private void setSflMflUIVisible() {
            if (Program.m_ctrl.m_bMultiLensMode) {
                m_pbEncFocus.Visible = true;
                m_lblEncoderFocus.Visible = true;
                m_pbFocusHint.Visible = true;
                m_pbFocusLight.Visible = true;
                m_lblEncoderFocusNum.Visible = true;

                m_pbEncZoom.Visible = true;
                m_lblEncoderZoom.Visible = true;
                m_pbZoomHint.Visible = true;
                m_pbZoomLight.Visible = true;
                m_lblEncoderZoomNum.Visible = true;
            }
            else {
                m_pbEncFocus.Visible = false;
                m_lblEncoderFocus.Visible = false;
                m_pbFocusHint.Visible = false;
                m_pbFocusLight.Visible = false;
                m_lblEncoderFocusNum.Visible = false;
                m_lblFocusWarning.Visible = false;

                m_pbEncZoom.Visible = false;
                m_lblEncoderZoom.Visible = false;
                m_pbZoomHint.Visible = false;
                m_pbZoomLight.Visible = false;
                m_lblEncoderZoomNum.Visible = false;
                m_lblZoomWarning.Visible = false;
            }
        }

        /// <summary>
        /// Switches to multi-lens mode. The flag is set before OnResize so the layout sees the new
        /// mode. A maximized, borderless black form at 70% opacity is shown as a dim backdrop, and
        /// the encoder reset dialog opens modally on top of it. ResetAllCalibrationPara runs only
        /// after the dialog closes, and the backdrop form is disposed in the finally block.
        /// </summary>
        private void M_pbRadioBtnMFL_MouseClick(object sender, MouseEventArgs e) {
            Program.m_ctrl.FormatLine(m_sTAG, "RadioBtnMFL is selected");
            m_pbRadioBtnMFL.Checked = true;
            m_pbRadioBtnMFL.Image = Resources.RadioActive;

            m_pbRadioBtnSFL.Checked = false;
            m_pbRadioBtnSFL.Image = Resources.RadioNormal;

            Program.m_ctrl.m_bMultiLensMode = true;

            OnResize(null);

            Form frmResetEncoder = new Form();
            try {
                using (DlgResetEncoder dlgResetEncoder = new DlgResetEncoder()) {
                    dlgResetEncoder.TopMost = true;
                    frmResetEncoder.StartPosition = FormStartPosition.Manual;
                    frmResetEncoder.FormBorderStyle = FormBorderStyle.None;
                    frmResetEncoder.Opacity = .7;
                    frmResetEncoder.BackColor = Color.Black;
                    frmResetEncoder.WindowState = FormWindowState.Maximized;
                    frmResetEncoder.TopMost = false;
                    frmResetEncoder.Location = this.Location;
                    frmResetEncoder.ShowInTaskbar = false;
                    frmResetEncoder.Show();

                    // Making the backdrop the dialog's owner keeps the dialog above it. ShowDialog
                    // blocks this handler until the dialog is closed.
                    dlgResetEncoder.Owner = frmResetEncoder;
                    dlgResetEncoder.ShowDialog();
                }
            }
            catch {
            }
            finally {
                frmResetEncoder.Dispose();
            }

            Program.m_ctrl.ResetAllCalibrationPara();
        }

        /// <summary>
        /// On hover and leave, only an unchecked radio button changes its image. The checked one
        /// keeps RadioActive, so hovering never hides the current selection.
        /// </summary>
        private void M_pbRadioBtnMFL_MouseLeave(object sender, EventArgs e) {
            CheckedPictureBox pb = (CheckedPictureBox)sender;
            if (pb.Checked) {
            }
            else {
                m_pbRadioBtnMFL.Image = Resources.RadioNormal;
            }
        }

        private void M_pbRadioBtnMFL_MouseHover(object sender, EventArgs e) {
            CheckedPictureBox pb = (CheckedPictureBox)sender;
            if (pb.Checked) {
            }
            else {
                m_pbRadioBtnMFL.Image = Resources.RadioHighlight;
            }
        }

        /// <summary>
        /// Switches to single-lens mode. Unlike the multi-lens path, no encoder dialog is shown.
        /// The layout is redone and calibration parameters are reset right away.
        /// </summary>
        private void M_pbRadioBtnSFL_MouseClick(object sender, MouseEventArgs e) {
            Program.m_ctrl.FormatLine(m_sTAG, "RadioBtnSFL is selected");
            m_pbRadioBtnSFL.Checked = true;
            m_pbRadioBtnSFL.Image = Resources.RadioActive;

            m_pbRadioBtnMFL.Checked = false;
            m_pbRadioBtnMFL.Image = Resources.RadioNormal;

            Program.m_ctrl.m_bMultiLensMode = false;

            OnResize(null);

            Program.m_ctrl.ResetAllCalibrationPara();
        }

        private void M_pbRadioBtnSFL_MouseLeave(object sender, EventArgs e) {
            CheckedPictureBox pb = (CheckedPictureBox)sender;
            if (pb.Checked) {
            }
            else {
                m_pbRadioBtnSFL.Image = Resources.RadioNormal;
            }
        }

        private void M_pbRadioBtnSFL_MouseHover(object sender, EventArgs e) {
            CheckedPictureBox pb = (CheckedPictureBox)sender;
            if (pb.Checked) {
            }
            else {
                m_pbRadioBtnSFL.Image = Resources.RadioHighlight;
            }
        }

        /// <summary>
        /// Hovering lightens the drop-down background, and leaving restores the base color.
        /// </summary>
        private void M_btnCmbSnsrSize_MouseLeave(object sender, EventArgs e) {
            m_btnCmbSnsrSize.BackColor = ColorTranslator.FromHtml("#364356");
        }

        private void M_btnCmbSnsrSize_MouseHover(object sender, EventArgs e) {
            m_btnCmbSnsrSize.BackColor = ColorTranslator.FromHtml("#4B596C");
        }

        private void M_btnCmbSnsrSize_MouseClick(object sender, MouseEventArgs e) {
            changeVisibleCtrlBassSnsrSize();
        }

        /// <summary>
        /// Toggles the sensor-size list. Closing it clears the hover flag, restores the down arrow
        /// and redoes the layout. Opening it shows the up arrow and brings the list to the front so
        /// it draws over neighboring controls. The panel is invalidated in both cases.
        /// </summary>
        private void changeVisibleCtrlBassSnsrSize() {
            if (m_CtrlBassSnsrSize.Visible) {
                m_bHoverOnSnsrSizePnl = false;
                m_btnCmbSnsrSize.Image = Resources.selectDown;
                m_CtrlBassSnsrSize.Visible = false;

                OnResize(null);
            }
            else {
                m_btnCmbSnsrSize.Image = Resources.selectUp;
                m_CtrlBassSnsrSize.Visible = true;
                m_CtrlBassSnsrSize.BringToFront();

            }
            this.Invalidate();
        }

        /// <summary>
        /// Shows the zoom hint tooltip just above the zoom encoder label and records the cursor's
        /// screen position in m_ptZoomHint. For example, with Left 0 and page X 100, X is 102. With
        /// label Y 300, Top 0, tooltip height 40, page Y 50 and table Y 10, Y is 300 + 0 - 4 - 40 +
        /// 50 + 10 = 316.
        /// </summary>
        private void M_pbZoomHint_MouseHover(object sender, EventArgs e) {
            m_bZoomHintHover = true;
            m_pbZoomHint.Image = Resources.HintDark;
            m_toolTipZoomHint.SContent = "Connect zoom to this port on the Rover.";
            m_toolTipZoomHint.StartPosition = FormStartPosition.Manual;
            m_ptZoomHint = new Point(Cursor.Position.X, Cursor.Position.Y);

            m_toolTipZoomHint.Location = new Point(Left + 2 + m_ptThisPgLocation.X, m_lblEncoderZoom.Location.Y + Top - 4 - m_toolTipZoomHint.Height + m_ptThisPgLocation.Y + m_tblCtrl.Location.Y);
            m_toolTipZoomHint.BringToFront();
            m_toolTipZoomHint.Show();
        }
        #endregion From UserControl GUI
    }
}
