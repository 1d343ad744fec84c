namespace VPTool
{
    /// <summary>
    /// 主介面
    /// </summary>
    public partial class pgMain : System.Windows.Forms.Form
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_btnStart = new System.Windows.Forms.Button();
            this.m_btnStop = new System.Windows.Forms.Button();
            this.m_cmbDevice = new CustomComboBox();
            this.m_lblDevice = new System.Windows.Forms.Label();
            this.m_lblDirectory = new System.Windows.Forms.Label();
            this.m_lblDataLocation = new System.Windows.Forms.Label();
            this.m_pbSelectFolder = new System.Windows.Forms.PictureBox();
            this.m_lblValIP = new System.Windows.Forms.Label();
            this.m_lblIP = new System.Windows.Forms.Label();
            this.m_lblPortnum = new System.Windows.Forms.Label();
            this.m_lblValPortnum = new System.Windows.Forms.Label();
            this.m_chkGetPose = new System.Windows.Forms.CheckBox();
            this.m_btnChkClr = new System.Windows.Forms.Button();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.m_btnCaliTest = new System.Windows.Forms.Button();
            this.m_lblCam = new System.Windows.Forms.Label();
            this.m_lblChart = new System.Windows.Forms.Label();
            this.m_pbCam = new System.Windows.Forms.PictureBox();
            this.m_pbChart = new System.Windows.Forms.PictureBox();
            this.m_btnRecordPic = new System.Windows.Forms.Button();
            this.m_tblCtrl = new System.Windows.Forms.Panel();
            this.m_PnlBass = new System.Windows.Forms.Panel();
            this.m_tblStepCtrl = new System.Windows.Forms.Panel();
            this.m_pnlTitle = new System.Windows.Forms.Panel();
            this.m_pbCamView = new System.Windows.Forms.PictureBox();
            this.m_lblAngle0 = new System.Windows.Forms.Label();
            this.m_lblAngleP45 = new System.Windows.Forms.Label();
            this.m_lblAngleN45 = new System.Windows.Forms.Label();
            this.m_pbDotAngle0 = new System.Windows.Forms.PictureBox();
            this.m_pbDotAngleP45 = new System.Windows.Forms.PictureBox();
            this.m_pbDotAngleN45 = new System.Windows.Forms.PictureBox();
            this.m_pbBarLeft = new System.Windows.Forms.PictureBox();
            this.m_pbBarRight = new System.Windows.Forms.PictureBox();
            this.m_lblTitleName = new System.Windows.Forms.Label();
            this.m_txtSensorSizeH = new CustomTextBoxLarger(100,40);
            this.m_txtSensorSizeW = new CustomTextBoxLarger(100, 40);
            this.m_lblSensorSize = new System.Windows.Forms.Label();
            this.m_lblMultiTxt = new System.Windows.Forms.Label();
            this.m_lblSnsrMM = new System.Windows.Forms.Label();
            this.m_lblDefaultVal = new System.Windows.Forms.Label();
            this.m_lblEncoderFocus = new System.Windows.Forms.Label();
            this.m_lblEncoderZoom = new System.Windows.Forms.Label();
            this.m_pbEncFocus = new System.Windows.Forms.PictureBox();
            this.m_pbFocusLight = new System.Windows.Forms.PictureBox();
            this.m_pbEncZoom = new System.Windows.Forms.PictureBox();
            this.m_pbZoomLight = new System.Windows.Forms.PictureBox();
            this.m_pbFocusHint = new System.Windows.Forms.PictureBox();
            this.m_pbZoomHint = new System.Windows.Forms.PictureBox();
            this.m_CtrlBassSnsrSize = new CustomScrollArea(300,500);
            this.m_pbClose = new System.Windows.Forms.PictureBox();
            this.m_pbMinimize = new System.Windows.Forms.PictureBox();
            this.m_pbMaximize = new System.Windows.Forms.PictureBox();
            this.m_pbCamPoseLight = new System.Windows.Forms.PictureBox();
            this.m_pbChartPoseLight = new System.Windows.Forms.PictureBox();
            this.m_pbDivider1 = new System.Windows.Forms.PictureBox();
            this.m_pbDivider2 = new System.Windows.Forms.PictureBox();
            this.m_pbDivider3 = new System.Windows.Forms.PictureBox();
            this.m_pbUpdateLight = new System.Windows.Forms.PictureBox();
            this.m_pbScrollbar = new CustomPBScrollBar();
            this.m_pbHistory = new System.Windows.Forms.PictureBox();
            this.m_pbExportLog = new System.Windows.Forms.PictureBox();
            this.m_pbExportLogHint = new System.Windows.Forms.PictureBox();
            this.m_pbChkDefaultVal = new System.Windows.Forms.PictureBox();
            this.m_pbSnsrSizeHint = new System.Windows.Forms.PictureBox();
            this.m_pbRadioBtnSFL = new CsView.CheckedPictureBox();
            this.m_pbRadioBtnMFL = new CsView.CheckedPictureBox();
            this.m_lblFLMode = new System.Windows.Forms.Label();
            this.m_lblSFL = new System.Windows.Forms.Label();
            this.m_lblMFL = new System.Windows.Forms.Label();
            this.m_lblEncoderFocusNum = new System.Windows.Forms.Label();
            this.m_lblEncoderZoomNum = new System.Windows.Forms.Label();
            this.m_tblCtrl.SuspendLayout();
            this.m_PnlBass.SuspendLayout();
            this.m_tblStepCtrl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCamView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbDivider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbDivider2)).BeginInit();
            this.SuspendLayout();

            //
            // m_lblEncoderFocusNum
            //
            this.m_lblEncoderFocusNum.Name = "m_lblEncoderFocusNum" ;
            this.m_lblEncoderFocusNum.TabIndex = 38;
            this.m_lblEncoderFocusNum.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
            this.m_lblEncoderFocusNum.Size = new System.Drawing.Size(87, 20);
            this.m_lblEncoderFocusNum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblEncoderFocusNum.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[0], 16f, System.Drawing.GraphicsUnit.Pixel);


            //
            // m_lblEncoderZoomNum
            //
            this.m_lblEncoderZoomNum.Name = "m_lblEncoderZoomNum" ;
            this.m_lblEncoderZoomNum.TabIndex = 38;
            this.m_lblEncoderZoomNum.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
            this.m_lblEncoderZoomNum.Size = new System.Drawing.Size(87, 20);
            this.m_lblEncoderZoomNum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblEncoderZoomNum.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[0], 16f, System.Drawing.GraphicsUnit.Pixel);
            
            this.m_lblFLMode.Name = "m_lblFLMode" ;
            this.m_lblFLMode.Text = "Focal length calibration mode" ;
            this.m_lblFLMode.TabIndex = 38;
            this.m_lblFLMode.ForeColor = System.Drawing.ColorTranslator.FromHtml(m_sFontColor);
            this.m_lblFLMode.AutoSize = true;
            this.m_lblFLMode.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 18f, System.Drawing.GraphicsUnit.Pixel);
            
            this.m_lblSFL.Name = "m_lblSFL" ;
            this.m_lblSFL.Text = "Single focal length" ;
            this.m_lblSFL.TabIndex = 38;
            this.m_lblSFL.ForeColor = System.Drawing.ColorTranslator.FromHtml(m_sFontColor);
            this.m_lblSFL.AutoSize = true;
            this.m_lblSFL.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[0], 16f, System.Drawing.GraphicsUnit.Pixel);
            
            this.m_lblMFL.Name = "m_lblMFL" ;
            this.m_lblMFL.Text = "Multiple focal lengths" ;
            this.m_lblMFL.TabIndex = 38;
            this.m_lblMFL.ForeColor = System.Drawing.ColorTranslator.FromHtml(m_sFontColor);
            this.m_lblMFL.AutoSize = true;
            this.m_lblMFL.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[0], 16f, System.Drawing.GraphicsUnit.Pixel);
           
            //
            // m_pbRadioBtnMFL
            //
            this.m_pbRadioBtnMFL.Image = global::VPTool.Properties.Resources.RadioNormal;
            this.m_pbRadioBtnMFL.Checked = false;
            this.m_pbRadioBtnMFL.GroupName = "AdjectOption";
            this.m_pbRadioBtnMFL.Name = "m_pbRadioBtnMFL";
            this.m_pbRadioBtnMFL.Size = new System.Drawing.Size(24, 24);
            this.m_pbRadioBtnMFL.MouseHover += new System.EventHandler(this.M_pbRadioBtnMFL_MouseHover);
            this.m_pbRadioBtnMFL.MouseLeave += new System.EventHandler(this.M_pbRadioBtnMFL_MouseLeave);
            this.m_pbRadioBtnMFL.MouseClick += new System.Windows.Forms.MouseEventHandler(this.M_pbRadioBtnMFL_MouseClick);

            //
            // m_pbRadioBtnSFL
            //
            this.m_pbRadioBtnSFL.Image = global::VPTool.Properties.Resources.RadioNormal;
            this.m_pbRadioBtnSFL.Checked = false;
            this.m_pbRadioBtnSFL.GroupName = "AdjectOption";
            this.m_pbRadioBtnSFL.Name = "m_pbRadioBtnSFL";
            this.m_pbRadioBtnSFL.Size = new System.Drawing.Size(24, 24);
            this.m_pbRadioBtnSFL.MouseHover += new System.EventHandler(this.M_pbRadioBtnSFL_MouseHover);
            this.m_pbRadioBtnSFL.MouseLeave += new System.EventHandler(this.M_pbRadioBtnSFL_MouseLeave);
            this.m_pbRadioBtnSFL.MouseClick += new System.Windows.Forms.MouseEventHandler(this.M_pbRadioBtnSFL_MouseClick);
            //
            // m_CtrlBassSnsrSize
            //
            this.m_CtrlBassSnsrSize.BackColor = System.Drawing.ColorTranslator.FromHtml("#364356");
            //
            // m_pbBarLeft
            //
            this.m_pbBarLeft.Image = global::VPTool.Properties.Resources.RectangleGray;
            this.m_pbBarLeft.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.m_pbBarLeft.BackColor = System.Drawing.ColorTranslator.FromHtml("#131B26");
            //
            // m_pbBarRight
            //
            this.m_pbBarRight.Image = global::VPTool.Properties.Resources.RectangleGray;
            this.m_pbBarRight.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            //
            // m_pbClose
            //
            this.m_pbClose.Image = global::VPTool.Properties.Resources.close;
            this.m_pbClose.BackColor = System.Drawing.ColorTranslator.FromHtml("#2A3649");
            this.m_pbClose.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.m_pbClose.MouseClick += new System.Windows.Forms.MouseEventHandler(this.M_btnClose_MouseClick);
            this.m_pbClose.MouseHover += new System.EventHandler(this.M_pbClose_MouseHover);
            this.m_pbClose.MouseLeave += new System.EventHandler(this.M_pbClose_MouseLeave);
            //
            // m_pbMinimize
            //
            this.m_pbMinimize.Image = global::VPTool.Properties.Resources.minimize;
            this.m_pbMinimize.BackColor = System.Drawing.ColorTranslator.FromHtml("#2A3649");
            this.m_pbMinimize.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.m_pbMinimize.MouseClick += new System.Windows.Forms.MouseEventHandler(this.M_IcobtnMinimize_MouseClick);
            this.m_pbMinimize.MouseHover += new System.EventHandler(this.M_IcobtnMinimize_MouseHover);
            this.m_pbMinimize.MouseLeave += new System.EventHandler(this.M_IcobtnMinimize_MouseLeave);
            //
            // m_pbMaximize
            //
            this.m_pbMaximize.Image = global::VPTool.Properties.Resources.Icon_Maximum;
            this.m_pbMaximize.BackColor = System.Drawing.ColorTranslator.FromHtml("#2A3649");
            this.m_pbMaximize.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.m_pbMaximize.MouseClick += new System.Windows.Forms.MouseEventHandler(this.M_pbMaximize_MouseClick);
            this.m_pbMaximize.MouseHover += new System.EventHandler(this.M_pbMaximize_MouseHover);
            this.m_pbMaximize.MouseLeave += new System.EventHandler(this.M_pbMaximize_MouseLeave);
            //
            // m_pbScrollbar
            //
            this.m_pbScrollbar.Image = global::VPTool.Properties.Resources.ScrollBar;
            this.m_pbScrollbar.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.m_pbScrollbar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.M_pbScrollbar_MouseDown);
            this.m_pbScrollbar.MouseMove += new System.Windows.Forms.MouseEventHandler(this.M_pbScrollbar_MouseMove);
            this.m_pbScrollbar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.M_pbScrollbar_MouseUp);
            //
            // m_btnCmbSnsrSize
            //
            this.m_btnCmbSnsrSize.Text = " Select";
            this.m_btnCmbSnsrSize.Image = global::VPTool.Properties.Resources.selectDown;
            this.m_btnCmbSnsrSize.BackColor = System.Drawing.ColorTranslator.FromHtml("#364356");
            this.m_btnCmbSnsrSize.ForeColor = System.Drawing.ColorTranslator.FromHtml(m_sFontDarkColor);
            this.m_btnCmbSnsrSize.FlatAppearance.BorderSize = 0;
            this.m_btnCmbSnsrSize.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[0], 16f, System.Drawing.GraphicsUnit.Pixel);
            this.m_btnCmbSnsrSize.Size = new System.Drawing.Size(m_nLabelW, 38);
            this.m_btnCmbSnsrSize.Region = System.Drawing.Region.FromHrgn(CreateRoundRectRgn(0, 0, this.m_btnCmbSnsrSize.Width, this.m_btnCmbSnsrSize.Height, 5, 5));
            this.m_btnCmbSnsrSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_btnCmbSnsrSize.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_btnCmbSnsrSize.MouseClick += new System.Windows.Forms.MouseEventHandler(this.M_btnCmbSnsrSize_MouseClick);
            this.m_btnCmbSnsrSize.MouseHover += new System.EventHandler(this.M_btnCmbSnsrSize_MouseHover);
            this.m_btnCmbSnsrSize.MouseLeave += new System.EventHandler(this.M_btnCmbSnsrSize_MouseLeave);
            // 
            // m_lblDefaultVal
            //

            this.m_lblDefaultVal.Name = "m_lblDefaultVal";
            this.m_lblDefaultVal.Text = "Use default values";
            this.m_lblDefaultVal.ForeColor = System.Drawing.ColorTranslator.FromHtml(m_sFontColor);
            this.m_lblDefaultVal.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[0], 16f, System.Drawing.GraphicsUnit.Pixel);
            this.m_lblDefaultVal.ForeColor = System.Drawing.ColorTranslator.FromHtml(m_sItemFontColor);
            this.m_lblDefaultVal.BackColor = System.Drawing.ColorTranslator.FromHtml("#131B26");
          
            //
            // m_lblSnsrMM
            //
            this.m_lblSnsrMM.Name = "m_lblSnsrMM";
            this.m_lblSnsrMM.Text = "mm";
            this.m_lblSnsrMM.TabIndex = 38;
            this.m_lblSnsrMM.ForeColor = System.Drawing.ColorTranslator.FromHtml(m_sFontColor);
            this.m_lblSnsrMM.AutoSize = true;
            this.m_lblSnsrMM.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[0], 16f, System.Drawing.GraphicsUnit.Pixel);
      
            //
            // m_lblMultiTxt
            //
            this.m_lblMultiTxt.Name = "m_lblMultiTxt";
            this.m_lblMultiTxt.Text = "X";
            this.m_lblMultiTxt.TabIndex = 37;
            this.m_lblMultiTxt.ForeColor = System.Drawing.ColorTranslator.FromHtml(m_sFontColor);
            this.m_lblMultiTxt.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[0], 16f, System.Drawing.GraphicsUnit.Pixel);
            this.m_lblMultiTxt.AutoSize = true;
            //
            // m_lblSensorSize
            //
            this.m_lblSensorSize.Name = "m_lblSensorSize";
            this.m_lblSensorSize.Text = "Sensor size";
            this.m_lblSensorSize.TabIndex = 36;
            this.m_lblSensorSize.ForeColor = System.Drawing.ColorTranslator.FromHtml(m_sFontColor);
            this.m_lblSensorSize.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 18f, System.Drawing.GraphicsUnit.Pixel);
            this.m_lblSensorSize.AutoSize = true;
            //
            // m_txtSensorSizeW
            //
            this.m_txtSensorSizeW.Name = "m_txtSensorSizeW";
            this.m_txtSensorSizeW.WatermarkText = "Width";
            this.m_txtSensorSizeW.BackColor = System.Drawing.ColorTranslator.FromHtml("#364356");
            this.m_txtSensorSizeW.BorderColor = System.Drawing.ColorTranslator.FromHtml("#364356");
            this.m_txtSensorSizeW.ForeColor = System.Drawing.ColorTranslator.FromHtml(m_sItemFontColor);
            this.m_txtSensorSizeW.BorderFocusColor = System.Drawing.ColorTranslator.FromHtml("#364356");
            this.m_txtSensorSizeW.TabIndex = 28;
            this.m_txtSensorSizeW.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[0], 16f, System.Drawing.GraphicsUnit.Pixel);
            if (Program.m_ctrl.m_lsSensorSizeWH[0] == -1 && Program.m_ctrl.m_bUseDefaultVal == false)
            {
                this.m_txtSensorSizeW.ForeColor = System.Drawing.ColorTranslator.FromHtml("#6E7C8E");
                this.m_txtSensorSizeW.Text = "Width";

            }
            //
            // m_txtSensorSizeH
            //
            this.m_txtSensorSizeH.Name = "m_txtSensorSizeH";
            this.m_txtSensorSizeH.WatermarkText = "Height";
            this.m_txtSensorSizeH.BackColor = System.Drawing.ColorTranslator.FromHtml("#364356");
            this.m_txtSensorSizeH.BorderColor = System.Drawing.ColorTranslator.FromHtml("#364356");
            this.m_txtSensorSizeH.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
            this.m_txtSensorSizeH.BorderFocusColor = System.Drawing.ColorTranslator.FromHtml("#364356");
            this.m_txtSensorSizeH.TabIndex = 29;
            this.m_txtSensorSizeH.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[0], 16f, System.Drawing.GraphicsUnit.Pixel);
            if (Program.m_ctrl.m_lsSensorSizeWH[1] == -1 && Program.m_ctrl.m_bUseDefaultVal == false)
            {
                this.m_txtSensorSizeH.ForeColor = System.Drawing.ColorTranslator.FromHtml("#6E7C8E");
                this.m_txtSensorSizeH.Text = "Height";
            }
            //
            // m_btnStart
            //
            this.m_btnStart.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.m_btnStart.Location = new System.Drawing.Point(20296, 141);
            this.m_btnStart.Name = "m_btnStart";
            this.m_btnStart.Size = new System.Drawing.Size(51, 23);
            this.m_btnStart.TabIndex = 0;
            this.m_btnStart.Text = "Start";
            this.m_btnStart.ForeColor = System.Drawing.Color.White;
            this.m_btnStart.UseVisualStyleBackColor = true;
            this.m_btnStart.Click += new System.EventHandler(this.m_btnStart_Click);
            //
            // m_btnStop
            //
            this.m_btnStop.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnStop.Location = new System.Drawing.Point(1292, 165);
            this.m_btnStop.Name = "m_btnStop";
            this.m_btnStop.Size = new System.Drawing.Size(19055, 23);
            this.m_btnStop.TabIndex = 1;
            this.m_btnStop.Text = "Stop";
            this.m_btnStop.ForeColor = System.Drawing.Color.White;
            this.m_btnStop.UseVisualStyleBackColor = true;
            this.m_btnStop.Click += new System.EventHandler(this.m_btnStop_Click);
            //
            // m_cmbDevice
            //
            this.m_cmbDevice.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cmbDevice.Location = new System.Drawing.Point(1224, 21);
            this.m_cmbDevice.Name = "m_cmbDevice";
            this.m_cmbDevice.Size = new System.Drawing.Size(19123, 20);
            this.m_cmbDevice.TabIndex = 4;
            //
            // m_lblDevice
            //
            this.m_lblDevice.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblDevice.AutoSize = true;
            this.m_lblDevice.Location = new System.Drawing.Point(1164, 24);
            this.m_lblDevice.Name = "m_lblDevice";
            this.m_lblDevice.Size = new System.Drawing.Size(101, 17);
            this.m_lblDevice.TabIndex = 5;
            this.m_lblDevice.Text = "Video source";
            this.m_lblDevice.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 18f, System.Drawing.GraphicsUnit.Pixel);
       
            this.m_lblDirectory.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblDirectory.Location = new System.Drawing.Point(1172, 374);
            this.m_lblDirectory.Name = "m_lblDirectory";
            this.m_lblDirectory.Size = new System.Drawing.Size(19165, 598);
            this.m_lblDirectory.TabIndex = 10;
            this.m_lblDirectory.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 16f, System.Drawing.GraphicsUnit.Pixel);
           
            this.m_lblDataLocation.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblDataLocation.Location = new System.Drawing.Point(1172, 374);
            this.m_lblDataLocation.Name = "m_lblDataLocation";
            this.m_lblDataLocation.Size = new System.Drawing.Size(19165, 598);
            this.m_lblDataLocation.TabIndex = 12;
            this.m_lblDataLocation.Text = "Save location";
            this.m_lblDataLocation.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 18f, System.Drawing.GraphicsUnit.Pixel);
            this.m_lblDataLocation.MouseClick += new System.Windows.Forms.MouseEventHandler(this.M_lblDataLocation_MouseClick);
            //
            // m_pbSelectFolder
            //
            this.m_pbSelectFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pbSelectFolder.Location = new System.Drawing.Point(1172, 402);
            this.m_pbSelectFolder.Name = "m_btnSelectFolder";
            this.m_pbSelectFolder.Size = new System.Drawing.Size(19093, 23);
            this.m_pbSelectFolder.TabIndex = 13;
            this.m_pbSelectFolder.Image = global::VPTool.Properties.Resources.folder;
            this.m_pbSelectFolder.Click += new System.EventHandler(this.m_pbSelectFolder_Click);
            this.m_pbSelectFolder.MouseHover += new System.EventHandler(this.M_pbSelectFolder_MouseHover);
            this.m_pbSelectFolder.MouseLeave += new System.EventHandler(this.M_pbSelectFolder_MouseLeave);
            this.m_pbSelectFolder.MouseDown += new System.Windows.Forms.MouseEventHandler(this.M_pbSelectFolder_MouseDown);
            this.m_pbSelectFolder.MouseUp += new System.Windows.Forms.MouseEventHandler(this.M_pbSelectFolder_MouseUp);
            this.m_pbSelectFolder.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;

            //
            // m_txtSensorSizeH
            //
            this.m_txtSensorSizeH.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.m_txtSensorSizeH.Location = new System.Drawing.Point(1230, 115);
            this.m_txtSensorSizeH.Name = "m_txtSensorSizeH";
            this.m_txtSensorSizeH.TabIndex = 16;
            //
            // m_txtSensorSizeW
            //
            this.m_txtSensorSizeW.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtSensorSizeW.Location = new System.Drawing.Point(1230, 143);
            this.m_txtSensorSizeW.Name = "m_txtSensorSizeW";
            this.m_txtSensorSizeW.TabIndex = 18;
            
            //
            // m_lblPortnum
            //
            this.m_lblPortnum.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblPortnum.AutoSize = true;
            this.m_lblPortnum.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 18f, System.Drawing.GraphicsUnit.Pixel);
            this.m_lblPortnum.Location = new System.Drawing.Point(1169, 346);
            this.m_lblPortnum.Name = "m_lblPortnum";
            this.m_lblPortnum.Size = new System.Drawing.Size(57, 17);
            this.m_lblPortnum.TabIndex = 2;
            this.m_lblPortnum.Text = "Port number";
            // 
            // m_lblValPortnum
            //
            this.m_lblValPortnum.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblValPortnum.AutoSize = true;
            this.m_lblValPortnum.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[0], 16f, System.Drawing.GraphicsUnit.Pixel);
            this.m_lblValPortnum.Location = new System.Drawing.Point(1169, 346);
            this.m_lblValPortnum.Name = "m_lblValPortnum";
            this.m_lblValPortnum.Size = new System.Drawing.Size(57, 17);
            this.m_lblValPortnum.TabIndex = 22;
            this.m_lblValPortnum.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
            //
            // m_lblValIP
            //
            this.m_lblValIP.Location = new System.Drawing.Point(1230, 346);
            this.m_lblValIP.Name = "m_lblValIP";
            this.m_lblValIP.Size = new System.Drawing.Size(113, 22);
            this.m_lblValIP.TabIndex = 21;
            this.m_lblValIP.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
            this.m_lblValIP.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[0], 16f, System.Drawing.GraphicsUnit.Pixel);
            //
            // m_lblIP
            //
            this.m_lblIP.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblIP.AutoSize = true;
            this.m_lblIP.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 18f, System.Drawing.GraphicsUnit.Pixel);
            this.m_lblIP.Location = new System.Drawing.Point(1169, 346);
            this.m_lblIP.Name = "m_lblIP";
            this.m_lblIP.Size = new System.Drawing.Size(57, 17);
            this.m_lblIP.TabIndex = 11;
            this.m_lblIP.Text = "MARS IP";
            //
            // m_chkGetPose
            //
            this.m_chkGetPose.AutoSize = true;
            this.m_chkGetPose.Location = new System.Drawing.Point(1172, 475);
            this.m_chkGetPose.Name = "m_chkGetPose";
            this.m_chkGetPose.Size = new System.Drawing.Size(87, 16);
            this.m_chkGetPose.TabIndex = 26;
            this.m_chkGetPose.Text = "Pose required";
            this.m_chkGetPose.UseVisualStyleBackColor = true;
            this.m_chkGetPose.CheckedChanged += new System.EventHandler(this.m_chkGetPose_CheckedChanged);
            //
            // m_btnChkClr
            //
            this.m_btnChkClr.Location = new System.Drawing.Point(1167, 523);
            this.m_btnChkClr.Name = "m_btnChkClr";
            this.m_btnChkClr.Size = new System.Drawing.Size(75, 23);
            this.m_btnChkClr.TabIndex = 27;
            this.m_btnChkClr.Text = "check clarity";
            this.m_btnChkClr.UseVisualStyleBackColor = true;
            this.m_btnChkClr.ForeColor = System.Drawing.Color.White;
            this.m_btnChkClr.Click += new System.EventHandler(this.m_btnChkClr_Click);
            //
            // checkBox1
            //
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(1256, 530);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(75, 16);
            this.checkBox1.TabIndex = 30;
            this.checkBox1.Text = "check1920";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // m_btnCaliTest
            //
            this.m_btnCaliTest.Location = new System.Drawing.Point(1268, 115);
            this.m_btnCaliTest.Name = "m_btnCaliTest";
            this.m_btnCaliTest.Size = new System.Drawing.Size(75, 23);
            this.m_btnCaliTest.TabIndex = 33;
            this.m_btnCaliTest.Text = "Calibration";
            this.m_btnCaliTest.ForeColor = System.Drawing.Color.White;
            this.m_btnCaliTest.UseVisualStyleBackColor = true;
            this.m_btnCaliTest.Click += new System.EventHandler(this.m_btnCaliTest_Click);
            //
            //m_lblCam
            //
            this.m_lblCam.AutoSize = true;
            this.m_lblCam.Location = new System.Drawing.Point(1166, 200);
            this.m_lblCam.Name = "m_lblCam";
            this.m_lblCam.Size = new System.Drawing.Size(41, 12);
            this.m_lblCam.TabIndex = 20;
            this.m_lblCam.Text = "Camera";
            this.m_lblCam.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 16f, System.Drawing.GraphicsUnit.Pixel);
            
            //
            // m_pbCam
            //
            this.m_pbCam.AutoSize = true;
            this.m_pbCam.Location = new System.Drawing.Point(1166, 200);
            this.m_pbCam.Name = "m_pbCam";
            this.m_pbCam.Size = new System.Drawing.Size(24, 24);
            this.m_pbCam.TabIndex = 14;
            this.m_pbCam.Image = global::VPTool.Properties.Resources.Icon_Camera;
            this.m_pbCam.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            //
            // m_lblchart
            //
            this.m_lblChart.AutoSize = true;
            this.m_lblChart.Location = new System.Drawing.Point(1166, 200);
            this.m_lblChart.Name = "m_lblChart";
            this.m_lblChart.Size = new System.Drawing.Size(41, 12);
            this.m_lblChart.TabIndex = 15;
            this.m_lblChart.Text = "Calibration board";
            this.m_lblChart.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 16f, System.Drawing.GraphicsUnit.Pixel);
            //
            // m_pbChart
            //
            this.m_pbChart.Location = new System.Drawing.Point(1166, 200);
            this.m_pbChart.Name = "m_pbChart";
            this.m_pbChart.Size = new System.Drawing.Size(24, 24);
            this.m_pbChart.TabIndex = 34;
            this.m_pbChart.Image = global::VPTool.Properties.Resources.Icon_Chessboard;
            this.m_pbChart.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            //
            // m_lblEncoderFocus
            //
            this.m_lblEncoderFocus.AutoSize = true;
            this.m_lblEncoderFocus.Location = new System.Drawing.Point(1166, 200);
            this.m_lblEncoderFocus.Name = "m_lblEncoderFocus";
            this.m_lblEncoderFocus.Size = new System.Drawing.Size(41, 12);
            this.m_lblEncoderFocus.TabIndex = 15;
            this.m_lblEncoderFocus.Text = "Focus" ;
            this.m_lblEncoderFocus.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 16f, System.Drawing.GraphicsUnit.Pixel);
            this.m_lblEncoderFocus.ForeColor = System.Drawing.ColorTranslator.FromHtml("#FFFFFF");
            //
            // m_pbEncFocus
            //
            this.m_pbEncFocus.Location = new System.Drawing.Point(1166, 200);
            this.m_pbEncFocus.Name = "m_pbEncFocus";
            this.m_pbEncFocus.Size = new System.Drawing.Size(24, 24);
            this.m_pbEncFocus.TabIndex = 34;
            this.m_pbEncFocus.Image = global::VPTool.Properties.Resources.Focus;
            this.m_pbEncFocus.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            //
            //
            //pbFocusHint
            this.m_pbFocusHint.Size = new System.Drawing.Size(20, 20);
            this.m_pbFocusHint.Image = global::VPTool.Properties.Resources.HintWhite;
            this.m_pbFocusHint.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.m_pbFocusHint.MouseHover += new System.EventHandler(this.M_pbFocusHint_MouseHover);
            //pbZoomHint
            this.m_pbZoomHint.Size = new System.Drawing.Size(20, 20);
            this.m_pbZoomHint.Image = global::VPTool.Properties.Resources.HintWhite;
            this.m_pbZoomHint.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.m_pbZoomHint.MouseHover += new System.EventHandler(this.M_pbZoomHint_MouseHover);
            //
            // FocusLight
            //
            this.m_pbFocusLight.Image = global::VPTool.Properties.Resources.Indicator_State_Green;
            this.m_pbFocusLight.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.m_pbFocusLight.Size = new System.Drawing.Size(8, 8);
            //
            // m_lblEncoderZoom
            //
            this.m_lblEncoderZoom.AutoSize = true;
            this.m_lblEncoderZoom.Location = new System.Drawing.Point(1166, 200);
            this.m_lblEncoderZoom.Name = "m_lblEncoderZoom";
            this.m_lblEncoderZoom.Size = new System.Drawing.Size(41, 12);
            this.m_lblEncoderZoom.TabIndex = 15;
            this.m_lblEncoderZoom.Text = "Zoom";
            this.m_lblEncoderZoom.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 16f, System.Drawing.GraphicsUnit.Pixel);
            this.m_lblEncoderZoom.ForeColor = System.Drawing.ColorTranslator.FromHtml("#FFFFFF");
            //
            // m_pbEncZoom
            //
            this.m_pbEncZoom.Location = new System.Drawing.Point(1166, 200);
            this.m_pbEncZoom.Name = "m_pbEncZoom";
            this.m_pbEncZoom.Size = new System.Drawing.Size(24, 24);
            this.m_pbEncZoom.TabIndex = 34;
            this.m_pbEncZoom.Image = global::VPTool.Properties.Resources.Zoom;
            this.m_pbEncZoom.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            //
            // ZoomLight
            //
            this.m_pbZoomLight.Image = global::VPTool.Properties.Resources.Indicator_State_Green;
            this.m_pbZoomLight.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.m_pbZoomLight.Size = new System.Drawing.Size(8, 8);


            this.m_btnRecordPic.Location = new System.Drawing.Point(1269, 402);
            this.m_btnRecordPic.Name = "m_btnRecordPic";
            this.m_btnRecordPic.Size = new System.Drawing.Size(75, 23);
            this.m_btnRecordPic.TabIndex = 46;
            this.m_btnRecordPic.Text = "Record";
            this.m_btnRecordPic.ForeColor = System.Drawing.Color.White;
            this.m_btnRecordPic.UseVisualStyleBackColor = true;
            this.m_btnRecordPic.Click += new System.EventHandler(this.m_btnRecordPic_Click);
            //
            // m_tblCtrl
            //
            this.m_tblCtrl.AutoScroll = true;
            this.m_tblCtrl.AutoScrollMinSize = new System.Drawing.Size(50, 50);
            this.m_tblCtrl.Controls.Add(this.m_lblEncoderFocusNum);
            this.m_tblCtrl.Controls.Add(this.m_lblEncoderZoomNum);
            this.m_tblCtrl.Controls.Add(this.m_lblFLMode);
            this.m_tblCtrl.Controls.Add(this.m_lblMFL);
            this.m_tblCtrl.Controls.Add(this.m_lblSFL);
            this.m_tblCtrl.Controls.Add(this.m_pbRadioBtnMFL);
            this.m_tblCtrl.Controls.Add(this.m_pbRadioBtnSFL);
            this.m_tblCtrl.Controls.Add(this.m_CtrlBassSnsrSize);
            this.m_tblCtrl.Controls.Add(this.m_pbCamPoseLight);
            this.m_tblCtrl.Controls.Add(this.m_pbChartPoseLight);
            this.m_tblCtrl.Controls.Add(this.m_pbUpdateLight);
            this.m_tblCtrl.Controls.Add(this.m_lblCamPoseWarning);
            this.m_tblCtrl.Controls.Add(this.m_lblChartPoseWarning);
            this.m_tblCtrl.Controls.Add(this.m_lblThreePoseWarning);
            this.m_tblCtrl.Controls.Add(this.m_lblVideoSourceWarning);
            this.m_tblCtrl.Controls.Add(this.m_lblSnsrSizeWarning);
            this.m_tblCtrl.Controls.Add(this.m_lblFocusWarning);
            this.m_tblCtrl.Controls.Add(this.m_lblZoomWarning);
            this.m_tblCtrl.Controls.Add(this.m_pbDivider1);
            this.m_tblCtrl.Controls.Add(this.m_pbDivider2);
            this.m_tblCtrl.Controls.Add(this.m_pbDivider3);
            this.m_tblCtrl.Controls.Add(this.m_btnRecordPic);
            this.m_tblCtrl.Controls.Add(this.m_lblCam);
            this.m_tblCtrl.Controls.Add(this.m_lblChart);
            this.m_tblCtrl.Controls.Add(this.m_pbCam);
            this.m_tblCtrl.Controls.Add(this.m_pbChart);
            this.m_tblCtrl.Controls.Add(this.m_btnCaliTest);
            this.m_tblCtrl.Controls.Add(this.m_btnChkClr);
            this.m_tblCtrl.Controls.Add(this.m_lblIP);
            this.m_tblCtrl.Controls.Add(this.m_lblValIP);
            this.m_tblCtrl.Controls.Add(this.m_lblPortnum);
            this.m_tblCtrl.Controls.Add(this.m_lblValPortnum);
            this.m_tblCtrl.Controls.Add(this.m_pbSelectFolder);
            this.m_tblCtrl.Controls.Add(this.m_lblDataLocation);
            this.m_tblCtrl.Controls.Add(this.m_lblDevice);
            this.m_tblCtrl.Controls.Add(this.m_btnCmbVideo);
            this.m_tblCtrl.Controls.Add(this.m_btnCmbSnsrSize);
            this.m_tblCtrl.Controls.Add(this.m_btnStop);
            this.m_tblCtrl.Controls.Add(this.m_btnStart);
            this.m_tblCtrl.Controls.Add(this.m_txtSensorSizeH);
            this.m_tblCtrl.Controls.Add(this.m_txtSensorSizeW);
            this.m_tblCtrl.Controls.Add(this.m_lblSensorSize);
            this.m_tblCtrl.Controls.Add(this.m_lblMultiTxt);
            this.m_tblCtrl.Controls.Add(this.m_lblSnsrMM);
            this.m_tblCtrl.Controls.Add(this.m_lblDefaultVal);
            this.m_tblCtrl.Controls.Add(this.m_pbChkDefaultVal);
            this.m_tblCtrl.Controls.Add(this.m_lblEncoderFocus);
            this.m_tblCtrl.Controls.Add(this.m_pbEncFocus);
            this.m_tblCtrl.Controls.Add(this.m_pbFocusLight);
            this.m_tblCtrl.Controls.Add(this.m_lblEncoderZoom);
            this.m_tblCtrl.Controls.Add(this.m_pbEncZoom);
            this.m_tblCtrl.Controls.Add(this.m_pbZoomLight);
            this.m_tblCtrl.Controls.Add(this.m_pbFocusHint);
            this.m_tblCtrl.Controls.Add(this.m_pbZoomHint);
            this.m_tblCtrl.Location = new System.Drawing.Point(1158, 3);
            this.m_tblCtrl.Name = "m_tblCtrl";
            this.m_tblCtrl.Size = new System.Drawing.Size(210, 508);
            this.m_tblCtrl.TabIndex = 7;
            //
            // m_PnlBass
            //
            this.m_PnlBass.Name = "m_PnlBass";
            this.m_PnlBass.Size = new System.Drawing.Size(210, 508);
            this.m_PnlBass.AutoScroll = false;
            this.m_PnlBass.TabIndex = 9;
            this.m_PnlBass.Controls.Add(this.m_tblCtrl);
            this.m_PnlBass.Controls.Add(this.m_pbScrollbar);
            //
            // m_tblStepCtrl
            //
            this.m_tblStepCtrl.Controls.Add(this.m_lblAngle0);
            this.m_tblStepCtrl.Controls.Add(this.m_lblAngleP45);
            this.m_tblStepCtrl.Controls.Add(this.m_lblAngleN45);
            this.m_tblStepCtrl.Controls.Add(this.m_pbDotAngle0);
            this.m_tblStepCtrl.Controls.Add(this.m_pbDotAngleP45);
            this.m_tblStepCtrl.Controls.Add(this.m_pbDotAngleN45);
            this.m_tblStepCtrl.Controls.Add(this.m_pbBarLeft);
            this.m_tblStepCtrl.Controls.Add(this.m_pbBarRight);
            this.m_tblStepCtrl.Location = new System.Drawing.Point(1158, 3);
            this.m_tblStepCtrl.Name = "m_tblStepCtrl";
            this.m_tblStepCtrl.Size = new System.Drawing.Size(210, 508);
            this.m_tblStepCtrl.TabIndex = 8;
            //
            // pnlTitle
            //
            this.m_pnlTitle.Location = new System.Drawing.Point(1158, 3);
            this.m_pnlTitle.Name = "m_pnlTitle";
            this.m_pnlTitle.Size = new System.Drawing.Size(210, 508);
            this.m_pnlTitle.TabIndex = 6;
            this.m_pnlTitle.Controls.Add(this.m_pbClose);
            this.m_pnlTitle.Controls.Add(this.m_pbMinimize);
            this.m_pnlTitle.Controls.Add(this.m_pbMaximize);
            this.m_pnlTitle.Controls.Add(this.m_lblTitleName);
            //
            // m_lblAngle0
            //
            this.m_lblAngle0.AutoSize = true;
            this.m_lblAngle0.Location = new System.Drawing.Point(1167, 244);
            this.m_lblAngle0.Name = "m_lblAngle0";
            this.m_lblAngle0.Size = new System.Drawing.Size(48, 12);
            this.m_lblAngle0.TabIndex = 23;
            this.m_lblAngle0.Text = "0°";
            this.m_lblAngle0.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 16f, System.Drawing.GraphicsUnit.Pixel);
            //
            // m_lblAngleP45
            //
            this.m_lblAngleP45.AutoSize = true;
            this.m_lblAngleP45.Location = new System.Drawing.Point(1167, 244);
            this.m_lblAngleP45.Name = "m_lblAngleP45";
            this.m_lblAngleP45.Size = new System.Drawing.Size(48, 12);
            this.m_lblAngleP45.TabIndex = 24;
            this.m_lblAngleP45.Text = "45°";
            this.m_lblAngleP45.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[0], 16f, System.Drawing.GraphicsUnit.Pixel);
            this.m_lblAngleP45.ForeColor = System.Drawing.ColorTranslator.FromHtml(m_sFontDarkColor);
            //
            // m_lblangleN45
            //
            this.m_lblAngleN45.AutoSize = true;
            this.m_lblAngleN45.Location = new System.Drawing.Point(1167, 244);
            this.m_lblAngleN45.Name = "m_lblAngleN45";
            this.m_lblAngleN45.Size = new System.Drawing.Size(48, 12);
            this.m_lblAngleN45.TabIndex = 31;
            this.m_lblAngleN45.Text = "-45°";
            this.m_lblAngleN45.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[0], 16f, System.Drawing.GraphicsUnit.Pixel);
            this.m_lblAngleN45.ForeColor = System.Drawing.ColorTranslator.FromHtml(m_sFontDarkColor);
            //
            // m_pbDotangle0
            //
            this.m_pbDotAngle0.AutoSize = true;
            this.m_pbDotAngle0.Location = new System.Drawing.Point(1167, 244);
            this.m_pbDotAngle0.Name = "m_pbDotAngle0";
            //
            // m_pbDotangleP45
            //
            this.m_pbDotAngleP45.AutoSize = true;
            this.m_pbDotAngleP45.Location = new System.Drawing.Point(1167, 244);
            this.m_pbDotAngleP45.Image = global::VPTool.Properties.Resources.DotGray;
            this.m_pbDotAngleP45.Name = "m_pbDotAngleP45";
            //
            // m_pbDotangleN45
            //
            this.m_pbDotAngleN45.AutoSize = true;
            this.m_pbDotAngleN45.Location = new System.Drawing.Point(1167, 244);
            this.m_pbDotAngleN45.Name = "m_pbDotAngleN45";
            this.m_pbDotAngleN45.Image = global::VPTool.Properties.Resources.DotGray;

            //
            // m_pbBarLeft
            //
            this.m_pbBarLeft.AutoSize = true;
            this.m_pbBarLeft.Location = new System.Drawing.Point(1167, 244);
            this.m_pbBarLeft.Name = "m_pbBarLeft";
            //
            // m_pbBarRight
            //
            this.m_pbBarRight.AutoSize = true;
            this.m_pbBarRight.Location = new System.Drawing.Point(1167, 244);
            this.m_pbBarRight.Name = "m_pbBarRight";
            //
            // m_lblTitleName
            //
            this.m_lblTitleName.AutoSize = true;
            this.m_lblTitleName.Location = new System.Drawing.Point(1167, 244);
            this.m_lblTitleName.Name = "m_lblTitleName";
            this.m_lblTitleName.Size = new System.Drawing.Size(48, 12);
            this.m_lblTitleName.TabIndex = 25;
            this.m_lblTitleName.Text = "OBRIREX Calibration Tool";
            this.m_lblTitleName.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
            this.m_lblTitleName.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[0], 14f, System.Drawing.GraphicsUnit.Pixel);
             
            //
            // m_pbDivider1
            //
            this.m_pbDivider1.Image = global::VPTool.Properties.Resources.Divider;
            this.m_pbDivider1.Location = new System.Drawing.Point(44, 238);
            this.m_pbDivider1.Name = "m_pbDivider1";
            this.m_pbDivider1.Size = new System.Drawing.Size(132, 10);
            this.m_pbDivider1.TabIndex = 32;
            this.m_pbDivider1.TabStop = false;
            //
            // m_pbDivider2
            //
            this.m_pbDivider2.Image = global::VPTool.Properties.Resources.Divider;
            this.m_pbDivider2.Location = new System.Drawing.Point(44, 334);
            this.m_pbDivider2.Name = "m_pbDivider2";
            this.m_pbDivider2.Size = new System.Drawing.Size(132, 10);
            this.m_pbDivider2.TabIndex = 35;
            this.m_pbDivider2.TabStop = false;
            //
            // m_pbDivider3
            //
            this.m_pbDivider3.Image = global::VPTool.Properties.Resources.Divider;
            this.m_pbDivider3.Location = new System.Drawing.Point(44, 334);
            this.m_pbDivider3.Name = "m_pbDivider3";
            this.m_pbDivider3.Size = new System.Drawing.Size(132, 10);
            this.m_pbDivider3.TabIndex = 35;
            this.m_pbDivider3.TabStop = false;

            // m_pbCamView
            // 
            this.m_pbCamView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pbCamView.BackColor = System.Drawing.Color.Black;
            this.m_pbCamView.Location = new System.Drawing.Point(0, 3);
            this.m_pbCamView.Name = "m_pbCamView";
            this.m_pbCamView.Size = new System.Drawing.Size(98, 134);
            this.m_pbCamView.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.m_pbCamView.TabIndex = 3;
            this.m_pbCamView.TabStop = false;
 
            // pgMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1370, 681);
            this.ControlBox = false;
            this.Controls.Add(this.m_pbCamView);
            this.Controls.Add(this.m_PnlBass);
            this.Controls.Add(this.m_tblStepCtrl);
            this.Controls.Add(this.m_pnlTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "pgMain";
            this.m_tblCtrl.ResumeLayout(false);
            this.m_tblCtrl.PerformLayout();
            this.m_PnlBass.ResumeLayout(false);
            this.m_PnlBass.PerformLayout();
            this.m_tblStepCtrl.ResumeLayout(false);
            this.m_tblStepCtrl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCamView)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
