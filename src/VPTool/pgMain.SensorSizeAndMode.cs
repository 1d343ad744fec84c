/*
 * Sets up the main calibration form: the constructor probes capture sources, restores single- or
 * multi-lens mode, styles and wires the settings panel's controls, and starts background pose and
 * device workers. The handlers below it react to the mode radio buttons, the sensor-size drop-down
 * and the hint icons. Mode lives in the shared Program.m_ctrl.m_bMultiLensMode. The constructor
 * sets it from its argument, and the two radio click handlers overwrite it before calling OnResize
 * so the layout follows the new mode. The sensor-size drop-down panel is opened and closed only
 * through changeVisibleCtrlBassSnsrSize, while m_bHoverOnSnsrSizePnl tracks whether the pointer is
 * over that panel.
 */
using System;
using System.Drawing;
using System.IO.Compression;
using System.Windows.Forms;
using System.Threading;
using CsView;
using Newtonsoft.Json;
using System.Threading.Tasks;
using Emgu.CV;
using Emgu.CV.Structure;
using Emgu.CV.CvEnum;
using Emgu.CV.Util;
using System.Drawing.Imaging;
using System.Security.Policy;
namespace VPTool
{
    public partial class pgMain : Form
    {
        /// <summary>
        /// Takes the starting multi-lens flag and a pointer kept in m_pObs. Order matters here: the
        /// capture probes run before the video selector's enabled state is decided, and the mode
        /// flag is stored before setSflMflUIVisible reads it further down.
        /// </summary>
        public pgMain(bool bMultiLens, IntPtr pObs)
        {
            InitializeComponent();
            // Gives the video-source selector the initial keyboard focus.
            this.ActiveControl = m_btnCmbVideo;
            m_pObs = pObs;

            // BMD DeckLink mode
            bSeccDecklink = initDeckLink();

            // Check AJA capture card
            bSeccAJA = initGetAjaInput();
            Program.m_ctrl.FormatLine("Init AJA", bSeccAJA.ToString());

            // Check webcam
            bool bSeccWebcam = initCam();
            // The video selector is disabled and the warning shown only when all three probes
            // fail; any single success hides the warning and leaves the selector enabled.
            if (!bSeccDecklink && !bSeccWebcam && !bSeccAJA)
            {
                m_btnCmbVideo.Enabled = false;
                m_lblVideoSourceWarning.Visible = true;
            }
            else
            {
                m_lblVideoSourceWarning.Visible = false;
            }

            // A Windows Forms timer ticks on the UI thread, so M_tmrStatus_Tick can update
            // controls directly; it fires every 100 ms from construction onward.
            m_tmrStatus = new System.Windows.Forms.Timer();
            m_tmrStatus.Tick += new EventHandler(M_tmrStatus_Tick);
            m_tmrStatus.Interval = 100;
            m_tmrStatus.Start();

            // The flag goes onto the shared controller first, because setSflMflUIVisible and other
            // code read it from there. Only the matching radio picture box is marked checked and
            // active; the other keeps its designer state.
            Program.m_ctrl.m_bMultiLensMode = bMultiLens;
            if (Program.m_ctrl.m_bMultiLensMode)
            {
                m_pbRadioBtnMFL.Checked = true;
                m_pbRadioBtnMFL.Image = Properties.Resources.RadioActive;
            }
            else
            {
                m_pbRadioBtnSFL.Checked = true;
                m_pbRadioBtnSFL.Image = Properties.Resources.RadioActive;
            }
            // Reading Handle forces the window handle to be created if it does not exist yet, so
            // the controller receives a valid handle even during construction.
            Program.m_ctrl.m_handleMainPg = this.Handle;

            // The three dividers take the device selector's width, so they line up with it at any
            // label width; each is 16 px high in the panel background colour.
            m_pbDivider1.Size = new Size(m_cmbDevice.Width, 16);
            m_pbDivider1.BackColor = ColorTranslator.FromHtml("#131B26");

            m_pbDivider2.Size = new Size(m_cmbDevice.Width, 16);
            m_pbDivider2.BackColor = ColorTranslator.FromHtml("#131B26");

            m_pbDivider3.Size = new Size(m_cmbDevice.Width, 16);
            m_pbDivider3.BackColor = ColorTranslator.FromHtml("#131B26");

            // initial m_btnCmbSnsrSize
            m_btnCmbSnsrSize.FlatStyle = FlatStyle.Flat;
            m_btnCmbSnsrSize.TextImageRelation = TextImageRelation.TextBeforeImage;
            m_btnCmbSnsrSize.BackgroundImageLayout = ImageLayout.Center;
            m_btnCmbSnsrSize.ForeColor = ColorTranslator.FromHtml("#D5E2F2");

            // The drop-down panel is m_nLabelW wide and may grow to 500 px high. It starts hidden
            // and is shown only by the sensor-size button. Its wheel and leave events keep
            // m_bHoverOnSnsrSizePnl up to date.
            m_CtrlBassSnsrSize.ThisSize = new Size(m_nLabelW, 500);
            m_CtrlBassSnsrSize.Visible = false;
            m_CtrlBassSnsrSize.MinimumSize = new Size(m_nLabelW, 0);
            m_CtrlBassSnsrSize.MaximumSize = new Size(m_nLabelW - 1, 500);
            m_CtrlBassSnsrSize.MouseWheel += new MouseEventHandler(M_CtrlBassSnsrSize_MouseWheel);
            m_CtrlBassSnsrSize.MouseLeave += new EventHandler(M_CtrlBassSnsrSize_MouseLeave);

            // Runs after the drop-down panel's size limits and handlers are in place.
            AddPnlSnsrCmbList();

            // initial txtSensorSize
            m_txtSensorSizeW.ForeColor = ColorTranslator.FromHtml("#6E7C8E");
            // The leading space in the placeholder text is part of the shown string. Both the
            // inner textBox1 and its wrapper get the same MouseDown handler, so a click on either
            // the text area or the wrapper's border reaches it.
            m_txtSensorSizeW.textBox1.Text = " Width";
            m_txtSensorSizeW.textBox1.MouseDown += new MouseEventHandler(M_txtSensorSizeW_MouseDown);
            m_txtSensorSizeW.MouseDown += new MouseEventHandler(M_txtSensorSizeW_MouseDown);
            m_txtSensorSizeW.textBox1.TextChanged += new EventHandler(M_txtSensorSizeW__TextChanged);

            m_txtSensorSizeH.ForeColor = ColorTranslator.FromHtml("#6E7C8E");
            m_txtSensorSizeH.textBox1.Text = " Height";
            m_txtSensorSizeH.textBox1.MouseDown += new MouseEventHandler(M_txtSensorSizeH_MouseDown);
            m_txtSensorSizeH.MouseDown += new MouseEventHandler(M_txtSensorSizeH_MouseDown);
            m_txtSensorSizeH.textBox1.TextChanged += new EventHandler(M_txtSensorSizeH__TextChanged);

            // The numeric-input warning is fixed at 256x20 with AutoSize off, so its size does not
            // change with the text; it starts hidden.
            m_lblSnsrSizeWarning.Text = "Enter numeric values only.";
            m_lblSnsrSizeWarning.ForeColor = ColorTranslator.FromHtml("#F53232");
            // Index 0 of the private font collection is the body font used for warnings and
            // values, and index 2 is used for the section labels further down.
            m_lblSnsrSizeWarning.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            m_lblSnsrSizeWarning.AutoSize = false;
            m_lblSnsrSizeWarning.Size = new System.Drawing.Size(256, 20);
            m_lblSnsrSizeWarning.Visible = false;

            // The default-value checkbox is a picture box whose image acts as the box; hover,
            // click and leave are handled separately so each can swap the image.
            m_pbChkDefaultVal.Size = new System.Drawing.Size(m_cmbDevice.Width, 16);
            m_pbChkDefaultVal.BackColor = ColorTranslator.FromHtml("#131B26");
            m_pbChkDefaultVal.Image = Properties.Resources.Checkbox;
            m_pbChkDefaultVal.SizeMode = PictureBoxSizeMode.CenterImage;
            m_pbChkDefaultVal.MouseHover += new EventHandler(M_pbChkDefaultVal_MouseHover);
            m_pbChkDefaultVal.MouseClick += new MouseEventHandler(M_pbChkDefaultVal_MouseClick);
            m_pbChkDefaultVal.MouseLeave += new EventHandler(M_pbChkDefaultVal_MouseLeave);

            m_pbSnsrSizeHint.Size = new System.Drawing.Size(20, 20);
            m_pbSnsrSizeHint.Image = Properties.Resources.HintWhite;
            m_pbSnsrSizeHint.SizeMode = PictureBoxSizeMode.CenterImage;
            m_pbSnsrSizeHint.MouseHover += new EventHandler(M_pbSnsrSizeHint_MouseHover);
            // The hint icon is added to m_tblCtrl at runtime rather than placed by the designer.
            m_tblCtrl.Controls.Add(m_pbSnsrSizeHint);

            // Title
            m_pnlTitle.BackColor = ColorTranslator.FromHtml("#2A3649");
            // The title panel gets move, down and up handlers as a set; all three are needed for
            // any interaction that spans a press, drag and release.
            m_pnlTitle.MouseMove += new MouseEventHandler(M_pnlTitle_MouseMove);
            m_pnlTitle.MouseDown += new MouseEventHandler(M_pnlTitle_MouseDown);
            m_pnlTitle.MouseUp += new MouseEventHandler(M_pnlTitle_MouseUp);

            // Calibration run button
            m_IcobtnStart.FlatStyle = FlatStyle.Standard;
            m_IcobtnStart.BackColor = ColorTranslator.FromHtml("#4B596C");
            m_IcobtnStart.Size = new System.Drawing.Size(90, 90);
            m_IcobtnStart.Image = Properties.Resources.play;
            // The start button runs its click logic on MouseUp, under the handler name
            // M_IcobtnStart_MouseClick. It starts hidden and is added to the form itself later.
            m_IcobtnStart.MouseUp += new MouseEventHandler(M_IcobtnStart_MouseClick);
            m_IcobtnStart.MouseHover += new EventHandler(M_IcobtnStart_MouseHover);
            m_IcobtnStart.MouseLeave += new EventHandler(M_IcobtnStart_MouseLeave);
            m_IcobtnStart.MouseDown += new MouseEventHandler(M_IcobtnStart_MouseDown);
            m_IcobtnStart.Visible = false;

            // Layout Control
            m_tblCtrl.AutoScroll = false;
            m_tblCtrl.Paint += new PaintEventHandler(M_tblCtrl_Paint);
            m_PnlBass.MouseWheel += new MouseEventHandler(M_tblCtrl_MouseWheel);
            // m_pbCamView
            setPictureboxSize(Properties.Resources.SelectCam);

            // Switches UI variants according to the controller's m_bOfficialUI flag.
            enableOfficialUI(Program.m_ctrl.m_bOfficialUI);

            // The pose thread is created only when none exists, so it starts at most once per form
            // instance, even before the constructor finishes.
            m_chkGetPose.Checked = true;
            if (m_threadGetPos == null)
            {
                m_threadGetPos = new Thread(new ThreadStart(thrdGetPose));
                m_threadGetPos.Name = "m_threadGetPos";
                m_threadGetPos.Start();
            }

            #region Video Source Selection Functions
            // m_btnCmbVideo
            m_btnCmbVideo.Text = " Select";
            m_btnCmbVideo.Image = Properties.Resources.selectDown;
            m_btnCmbVideo.BackColor = ColorTranslator.FromHtml("#364356");
            m_btnCmbVideo.ForeColor = ColorTranslator.FromHtml(m_sFontDarkColor);
            m_btnCmbVideo.FlatStyle = FlatStyle.Flat;
            m_btnCmbVideo.FlatAppearance.BorderSize = 0;
            m_btnCmbVideo.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 16, GraphicsUnit.Pixel);
            m_btnCmbVideo.Size = new Size(m_nLabelW, 38);
            // The rounded region is built from the button's current width and height, so it must
            // follow the Size assignment above. CreateRoundRectRgn draws corners with a 5x5
            // ellipse, and anything outside the region is clipped.
            m_btnCmbVideo.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, m_btnCmbVideo.Width, m_btnCmbVideo.Height, 5, 5));
            m_btnCmbVideo.TextAlign = ContentAlignment.MiddleLeft;
            m_btnCmbVideo.ImageAlign = ContentAlignment.MiddleRight;
            m_btnCmbVideo.TextImageRelation = TextImageRelation.TextBeforeImage;
            m_btnCmbVideo.MouseClick += new MouseEventHandler(M_btnCmbVideo_MouseClick);
            m_btnCmbVideo.MouseHover += new EventHandler(M_btnCmbVideo_MouseHover);
            m_btnCmbVideo.MouseLeave += new EventHandler(M_btnCmbVideo_MouseLeave);
            m_btnCmbVideo.BackgroundImageLayout = ImageLayout.Center;

            // m_lblVideoSourceWarning
            m_lblVideoSourceWarning.Text = "Your capture card might not included in the support list. Please contact us at calibration-help@support.example for help.";
            m_lblVideoSourceWarning.ForeColor = ColorTranslator.FromHtml("#F53232");
            m_lblVideoSourceWarning.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            m_lblVideoSourceWarning.AutoSize = false;
            m_lblVideoSourceWarning.Size = new System.Drawing.Size(256, 60);
            #endregion Video Source Selection Functions

            #region Warning Light Functions
            // m_pbCamPoseLight
            m_pbCamPoseLight.Image = Properties.Resources.Indicator_State_Green;
            m_pbCamPoseLight.SizeMode = PictureBoxSizeMode.CenterImage;
            m_pbCamPoseLight.Size = new System.Drawing.Size(8, 8);
            // m_pbChartPoseLight
            m_pbChartPoseLight.Image = Properties.Resources.Indicator_State_Green;
            m_pbChartPoseLight.SizeMode = PictureBoxSizeMode.CenterImage;
            m_pbChartPoseLight.Size = new System.Drawing.Size(8, 8);
            // m_pbUpdateLight
            m_pbUpdateLight.Image = Properties.Resources.Indicator_State_Notice;
            m_pbUpdateLight.SizeMode = PictureBoxSizeMode.CenterImage;
            m_pbUpdateLight.Size = new System.Drawing.Size(8, 8);
            // The update indicator is shown only when the controller has already flagged a newer
            // version.
            if (Program.m_ctrl.m_bFoundNewVer)
                m_pbUpdateLight.Visible = true;
            else
                m_pbUpdateLight.Visible = false;

            // m_lblCamPoseWarning
            m_lblCamPoseWarning.Text = "Can't find the camera. Check tracker connection.";
            m_lblCamPoseWarning.ForeColor = ColorTranslator.FromHtml("#F53232");
            m_lblCamPoseWarning.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            m_lblCamPoseWarning.Visible = false;
            m_lblCamPoseWarning.AutoSize = false;
            m_lblCamPoseWarning.Size = new System.Drawing.Size(256, 35);
            // m_lblChartPoseWarning
            m_lblChartPoseWarning.Text = "Can't find calibration board. Check tracker connection.";
            m_lblChartPoseWarning.ForeColor = ColorTranslator.FromHtml("#F53232");
            m_lblChartPoseWarning.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            m_lblChartPoseWarning.Visible = false;
            m_lblChartPoseWarning.AutoSize = false;
            m_lblChartPoseWarning.Size = new System.Drawing.Size(256, 35);

            // m_lblThreePoseWarning
            m_lblThreePoseWarning.Text = "Three trackers have been detected. Please remove one to continue with calibration.";
            m_lblThreePoseWarning.ForeColor = ColorTranslator.FromHtml("#F53232");
            m_lblThreePoseWarning.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            m_lblThreePoseWarning.Visible = false;
            m_lblThreePoseWarning.AutoSize = false;
            m_lblThreePoseWarning.Size = new System.Drawing.Size(256, 48);

            // Called after the mode flag is set. The focus and zoom warning labels configured just
            // below are still forced hidden afterwards, so they start hidden in both modes.
            setSflMflUIVisible();

            // m_lblFocusWarning
            m_lblFocusWarning.Text = "Can't find focus ring tracker. Check Rover connection.";
            m_lblFocusWarning.ForeColor = ColorTranslator.FromHtml("#B6C3D6");
            m_lblFocusWarning.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            m_lblFocusWarning.AutoSize = false;
            m_lblFocusWarning.Size = new System.Drawing.Size(256, 48);
            m_lblFocusWarning.Visible = false;
            // m_lblZoomWarning
            m_lblZoomWarning.Text = "Can't find zoom ring tracker. Connect the zoom ring tracker to continue with calibration.";
            m_lblZoomWarning.ForeColor = ColorTranslator.FromHtml("#B6C3D6");
            m_lblZoomWarning.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            m_lblZoomWarning.AutoSize = false;
            m_lblZoomWarning.Size = new System.Drawing.Size(256, 50);
            m_lblZoomWarning.Visible = false;

            // Adjust Apperance
            m_lblDirectory.Visible = false;
            m_pbDotAngleN45.Visible = false;
            m_pbDotAngleP45.Visible = false;
            m_pbDotAngle0.Visible = false;
            m_pbBarLeft.Visible = false;
            m_pbBarRight.Visible = false;
            m_lblAngle0.Visible = false;
            m_lblAngleN45.Visible = false;
            m_lblAngleP45.Visible = false;
            #endregion Warning Light Functions


            #region m_tblCtrl
            this.Controls.Add(m_IcobtnStart);

            // m_pbCamView.ClientSize
            Program.m_ctrl.m_nPbClientSizeW = m_pbCamView.ClientSize.Width;
            Program.m_ctrl.m_nPbClientSizeH = m_pbCamView.ClientSize.Height;
            // The video source list starts at height 0, collapsed, with a minimum width equal to
            // the selector's.
            m_pnlVideoCmbList.Size = new Size(m_nLabelW, 0);
            m_pnlVideoCmbList.MinimumSize = new Size(m_nLabelW, 0);
            m_pnlVideoCmbList.BackColor = ColorTranslator.FromHtml("#364356");
            m_tblCtrl.Controls.Add(m_pnlVideoCmbList);

            // Lable Calibration history
            m_lblHistory.Text = "Calibration history";
            // With AutoSize off, the history label keeps its designer size; the export-log label
            // below uses AutoSize and sizes to its text.
            m_lblHistory.Font = new Font(CsFont.PrivateFont.pfc.Families[2], 18, GraphicsUnit.Pixel);
            m_lblHistory.AutoSize = false;
            m_lblHistory.Name = "m_lblHistory";
            m_lblHistory.MouseClick += new MouseEventHandler(M_lblHistory_MouseClick);
            m_tblCtrl.Controls.Add(m_lblHistory);

            // PictureBox History
            m_pbHistory.Image = Properties.Resources.History;
            m_pbHistory.SizeMode = PictureBoxSizeMode.Zoom;
            m_pbHistory.Click += new EventHandler(M_pbHistory_Click);
            m_pbHistory.MouseHover += new EventHandler(M_pbHistory_MouseHover);
            m_pbHistory.MouseLeave += new EventHandler(M_pbHistory_MouseLeave);
            m_pbHistory.MouseDown += new MouseEventHandler(M_pbHistory_MouseDown);
            m_tblCtrl.Controls.Add(m_pbHistory);
            
            // Lable m_lblExportLog
            m_lblExportLog.Text = "Export log";
            m_lblExportLog.Font = new Font(CsFont.PrivateFont.pfc.Families[2], 18, GraphicsUnit.Pixel);
            m_lblExportLog.AutoSize = true;
            m_lblExportLog.Name = "m_lblExportLog";
            m_lblExportLog.ForeColor = ColorTranslator.FromHtml("#FFFFFF");
            m_lblExportLog.MouseClick += new MouseEventHandler(M_lblExportLog_MouseClick);
            m_tblCtrl.Controls.Add(m_lblExportLog);

            // PictureBox m_pbExportLog
            m_pbExportLog.Image = Properties.Resources.ExportLog;
            m_pbExportLog.SizeMode = PictureBoxSizeMode.Zoom;
            m_pbExportLog.Click += new EventHandler(M_pbExportLog_Click);
            m_pbExportLog.MouseHover += new EventHandler(M_pbExportLog_MouseHover);
            m_pbExportLog.MouseLeave += new EventHandler(M_pbExportLog_MouseLeave);
            m_pbExportLog.MouseDown += new MouseEventHandler(M_pbExportLog_MouseDown);
            m_tblCtrl.Controls.Add(m_pbExportLog);

            m_pbExportLogHint.Size = new System.Drawing.Size(20, 20);
            m_pbExportLogHint.Image = Properties.Resources.HintWhite;
            m_pbExportLogHint.SizeMode = PictureBoxSizeMode.CenterImage;
            m_pbExportLogHint.MouseHover += new EventHandler(M_pbExportLogHint_MouseHover);
            m_tblCtrl.Controls.Add(m_pbExportLogHint);

            // Label m_lblVersion
            m_lblVersion.Text = "Software version";
            m_lblVersion.ForeColor = ColorTranslator.FromHtml("#FFFFFF");
            m_lblVersion.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 18, GraphicsUnit.Pixel);
            m_lblVersion.AutoSize = false;
            m_lblVersion.Size = new System.Drawing.Size(150, 25);
            // Label m_lblVersionNum
            m_lblVersionNum.Text = "v" + Program.m_ctrl.m_sVersion;
            m_lblVersionNum.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
            m_lblVersionNum.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 16, GraphicsUnit.Pixel);
            m_lblVersionNum.AutoSize = false;
            m_lblVersionNum.Size = new System.Drawing.Size(114, 25);
            // Button m_btnChkUpdate
            if(Program.m_ctrl.m_bFoundNewVer)
            {
                m_btnChkUpdate.Size = new System.Drawing.Size(106, 35);
                m_btnChkUpdate.Text = "Update";
            }
            else
            {
                m_btnChkUpdate.Size = new System.Drawing.Size(180, 35);
                m_btnChkUpdate.Text = "Check for updates";
            }
            m_btnChkUpdate.MouseClick += new MouseEventHandler(M_btnChkUpdate_MouseClick);
            m_btnChkUpdate.Font = new Font(CsFont.PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);

            m_tblCtrl.Controls.Add(m_lblVersion);
            m_tblCtrl.Controls.Add(m_lblVersionNum);
            m_tblCtrl.Controls.Add(m_btnChkUpdate);

            m_tblCtrl.MouseClick += new MouseEventHandler(M_tblCtrl_MouseClick);
            #endregion m_tblCtrl'

            #region m_pbCamView$m_pbOfficial
            // The capture error hint is a child of the camera view picture box, so it draws on top
            // of the video area and moves with it.
            m_pnlCptErrorHint.Size = new Size(360, 56);
            m_pnlCptErrorHint.BackColor = ColorTranslator.FromHtml("#2A3649");
            m_pnlCptErrorHint.Visible = false;
            m_pbCamView.Controls.Add(m_pnlCptErrorHint);

            // Beginner mode aim reminder 
            m_pnlAimReminder.BackColor = ColorTranslator.FromHtml("#2A3649");
            m_pnlAimReminder.Visible = false;
            // The aim reminder and the sensor-size hint panels are children of the form itself, so
            // they can overlay the whole form; both start hidden.
            this.Controls.Add(m_pnlAimReminder);

            // Beginner mode sensor size hint
            m_pnlSnsrSizeHint.BackColor = ColorTranslator.FromHtml("#2A3649");
            m_pnlSnsrSizeHint.Visible = false;
            this.Controls.Add(m_pnlSnsrSizeHint);

            #endregion

            checkDirectory();

            #region Thread Management
            // Each worker task starts only when its field is still null. Task.Factory.StartNew
            // runs the loops on the thread pool, not on the UI thread.
            if (m_taskUpdatePoseStatus == null)
                m_taskUpdatePoseStatus = Task.Factory.StartNew(() => threadUpdatePoseStatus());
            if (m_taskUpdateCamDevice == null)
                m_taskUpdateCamDevice = Task.Factory.StartNew(() => threadUpdateCamDevice());
            #endregion Thread Management

            // The Activated handler is attached last, after every control it might touch has been
            // set up.
            Activated += PgMain_Activated;
        }

        /// <summary>
        /// Scrolling the panel shows the pointer is over it, so the wheel sets the hover flag as
        /// entering would.
        /// </summary>
        private void M_CtrlBassSnsrSize_MouseWheel(Object sender, MouseEventArgs e)
        {
            m_bHoverOnSnsrSizePnl = true;
        }
        private void M_CtrlBassSnsrSize_MouseLeave(Object sender, EventArgs e)
        {
            m_bHoverOnSnsrSizePnl = false;
        }
        private void M_CtrlBassSnsrSize_MouseEnter(Object sender, EventArgs e)
        {
            m_bHoverOnSnsrSizePnl = true;
        }
        /// <summary>
        /// Switches the sensor-size button between states. Disabled uses the grey arrow and dim
        /// text #4B596C; enabled restores the down arrow and the #D5E2F2 text colour set in the
        /// constructor.
        /// </summary>
        private void enableSnsrSizeDropDown(bool enable)
        {
            if (enable)
            {
                m_btnCmbSnsrSize.Enabled = true;
                m_btnCmbSnsrSize.Image = Properties.Resources.selectDown;
                m_btnCmbSnsrSize.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
            }
            else
            {
                m_btnCmbSnsrSize.Enabled = false;
                m_btnCmbSnsrSize.Image = Properties.Resources.selectDown_disable;
                m_btnCmbSnsrSize.ForeColor = ColorTranslator.FromHtml("#4B596C");
            }
        }
        /// <summary>
        /// Multi-lens mode shows the ten focus and zoom encoder controls. Single-lens mode hides
        /// the same ten and also hides both encoder warnings. In multi-lens mode the warnings are
        /// left as they are, so whether they show is decided elsewhere.
        /// </summary>
        private void setSflMflUIVisible()
        {
            if (Program.m_ctrl.m_bMultiLensMode)
            {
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
            else
            {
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
        /// Marks multi-lens mode active, relays the layout, shows the encoder reset dialog, then
        /// resets the calibration parameters. Clicking it while already selected runs the whole
        /// sequence again, including the dialog.
        /// </summary>
        private void M_pbRadioBtnMFL_MouseClick(object sender, MouseEventArgs e)
        {
            
            Program.m_ctrl.FormatLine(m_sTAG, "RadioBtnMFL is selected");
            m_pbRadioBtnMFL.Checked = true;
            m_pbRadioBtnMFL.Image = Properties.Resources.RadioActive;
            m_pbRadioBtnSFL.Checked = false;
            m_pbRadioBtnSFL.Image = Properties.Resources.RadioNormal;

            Program.m_ctrl.m_bMultiLensMode = true;
            
            // Re-layout runs right after the flag changes, so the encoder rows appear before the
            // dialog opens.
            OnResize(null);
            // Add msg box to inform performing encoder reset
            Form form = new Form();
            try
            {
                using (DlgResetEncoder dlg = new DlgResetEncoder())
                {
                    dlg.TopMost = true;
                    form.StartPosition = FormStartPosition.Manual;
                    form.FormBorderStyle = FormBorderStyle.None;
                    form.Opacity = 0.7;
                    form.BackColor = Color.Black;
                    form.WindowState = FormWindowState.Maximized;
                    form.TopMost = false;
                    form.Location = this.Location;
                    form.ShowInTaskbar = false;
                    form.Show();
                    dlg.Owner = form;
                    dlg.ShowDialog();
                }
            }
            catch { }
            finally
            {
                form.Dispose();
            }

            // Reset user interface strings for MFL calibration
            Program.m_ctrl.ResetAllCalibrationPara();
        }

        /// <summary>
        /// On leave, an unchecked button drops back to the normal image; a checked one keeps its
        /// active image.
        /// </summary>
        private void M_pbRadioBtnMFL_MouseLeave(object sender, EventArgs e)
        {
            CheckedPictureBox rbMFL = sender as CheckedPictureBox;
            if (rbMFL.Checked)
            {
            }
            else
            {
                m_pbRadioBtnMFL.Image = Properties.Resources.RadioNormal;
            }
        }

        /// <summary>
        /// The highlight image is applied only to an unchecked button, so hovering never hides the
        /// active state.
        /// </summary>
        private void M_pbRadioBtnMFL_MouseHover(object sender, EventArgs e)
        {
            CheckedPictureBox rbMFL = sender as CheckedPictureBox;
            if (rbMFL.Checked)
            {
            }
            else
            {
                m_pbRadioBtnMFL.Image = Properties.Resources.RadioHighlight;
            }
        }

        /// <summary>
        /// Same switch as the multi-lens handler, but without the reset dialog: it marks
        /// single-lens active, relays out through OnResize, and resets the parameters.
        /// </summary>
        private void M_pbRadioBtnSFL_MouseClick(object sender, MouseEventArgs e)
        {
            Program.m_ctrl.FormatLine(m_sTAG, "RadioBtnSFL is selected");
            m_pbRadioBtnSFL.Checked = true;
            m_pbRadioBtnSFL.Image = Properties.Resources.RadioActive;
            m_pbRadioBtnMFL.Checked = false;
            m_pbRadioBtnMFL.Image = Properties.Resources.RadioNormal;

            Program.m_ctrl.m_bMultiLensMode = false;

            OnResize(null);
            // Reset user interface strings for SFL calibration
            Program.m_ctrl.ResetAllCalibrationPara();
        }

        /// <summary>
        /// Mirrors the multi-lens leave handler for the single-lens button.
        /// </summary>
        private void M_pbRadioBtnSFL_MouseLeave(object sender, EventArgs e)
        {
            CheckedPictureBox rbSFL = sender as CheckedPictureBox;
            if (rbSFL.Checked)
            {
            }
            else
            {
                m_pbRadioBtnSFL.Image = Properties.Resources.RadioNormal;
            }
        }

        /// <summary>
        /// Mirrors the multi-lens hover handler for the single-lens button.
        /// </summary>
        private void M_pbRadioBtnSFL_MouseHover(object sender, EventArgs e)
        {
            CheckedPictureBox rbSFL = sender as CheckedPictureBox;
            if (rbSFL.Checked)
            {
            }
            else
            {
                m_pbRadioBtnSFL.Image = Properties.Resources.RadioHighlight;
            }
        }
        /// <summary>
        /// Restores the base button colour #364356 that the hover colour below replaces.
        /// </summary>
        private void M_btnCmbSnsrSize_MouseLeave(Object sender, EventArgs e)
        {
            m_btnCmbSnsrSize.BackColor = ColorTranslator.FromHtml("#364356");
        }

        private void M_btnCmbSnsrSize_MouseHover(Object sender, EventArgs e)
        {
            m_btnCmbSnsrSize.BackColor = ColorTranslator.FromHtml("#4B596C");
        }

        /// <summary>
        /// Each click toggles the drop-down panel between open and closed.
        /// </summary>
        private void M_btnCmbSnsrSize_MouseClick(Object sender, MouseEventArgs e)
        {
            changeVisibleCtrlBassSnsrSize();
            
        }
        /// <summary>
        /// Closing clears the hover flag, turns the arrow down, hides the panel and relays out
        /// through OnResize. Opening turns the arrow up, shows the panel and brings it to the front
        /// so it covers its siblings. Both branches repaint the form.
        /// </summary>
        private void changeVisibleCtrlBassSnsrSize()
        {
            if(m_CtrlBassSnsrSize.Visible)
            {
                m_bHoverOnSnsrSizePnl = false;
                m_btnCmbSnsrSize.Image = Properties.Resources.selectDown;
                m_CtrlBassSnsrSize.Visible = false;
                OnResize(null);
            }
            else
            {
                m_btnCmbSnsrSize.Image = Properties.Resources.selectUp;
                m_CtrlBassSnsrSize.Visible = true;
                m_CtrlBassSnsrSize.BringToFront();
            }
            this.Invalidate();
        }
        /// <summary>
        /// Shows the zoom port tooltip in screen coordinates. X is the form's left edge plus 2. Y
        /// is the label's row in the table, offset by the title height, form top and table top,
        /// minus 4 and the tooltip's height, so the tooltip sits just above the label. Example:
        /// label Y 300, title 40, form top 100, table Y 10, tooltip height 60 gives
        /// 300+40+100-4+10-60 = 386.
        /// </summary>
        private void M_pbZoomHint_MouseHover(object sender, System.EventArgs e)
        {
            m_bZoomHintHover = true;
            m_pbZoomHint.Image = Properties.Resources.HintDark;
            m_toolTipZoomHint.SContent = "Connect zoom to this port on the Rover.";
            m_toolTipZoomHint.StartPosition = FormStartPosition.Manual;
            // Records the cursor position at the moment of hover, alongside the m_bZoomHintHover
            // flag set above.
            m_ptZoomHint = new Point(Cursor.Position.X, Cursor.Position.Y);
            m_toolTipZoomHint.Location = new Point(this.Left + 2, m_lblEncoderZoom.Location.Y + m_pnlTitle.Height + this.Top - 4 + m_tblCtrl.Location.Y - m_toolTipZoomHint.Height);
            m_toolTipZoomHint.BringToFront();
            m_toolTipZoomHint.Show();
        }
        /// <summary>
        /// Same placement rule as the zoom hint, anchored on the focus encoder label instead; it
        /// sets m_bFocusHintHover and records the cursor position in m_ptFocusHint.
        /// </summary>
        private void M_pbFocusHint_MouseHover(object sender, System.EventArgs e)
        {
            m_bFocusHintHover = true;
            m_pbFocusHint.Image = Properties.Resources.HintDark;
            m_toolTipFocusHint.SContent = "Connect focus to this port on the Rover.";
            m_toolTipFocusHint.StartPosition = FormStartPosition.Manual;
            m_ptFocusHint = new Point(Cursor.Position.X, Cursor.Position.Y);
            m_toolTipFocusHint.Location = new Point(this.Left + 2, m_lblEncoderFocus.Location.Y + m_pnlTitle.Height + this.Top - 4 + m_tblCtrl.Location.Y - m_toolTipFocusHint.Height);
            m_toolTipFocusHint.BringToFront();
            m_toolTipFocusHint.Show();
        }
    }
}
