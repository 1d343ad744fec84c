using System;
using System.Drawing;
using System.Windows.Forms;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;
using CsView;

namespace VPTool
{
  public partial class pgCalibrationHistory : Form
  {
    /// <summary>
    /// Builds parallel "M" and "S" label sets for the multi and single result panels.
    /// </summary>
    private void InitializeComponent()
    {
      this.m_lblEulerM = new Label();
      this.m_lblRXM = new Label();
      this.m_lblRYM = new Label();
      this.m_lblRZM = new Label();
      this.m_lblZM = new Label();
      this.m_lblYM = new Label();
      this.m_lblXM = new Label();
      this.m_lblTranslationM = new Label();
      this.m_lblFyM = new Label();
      this.m_lblFxM = new Label();
      this.m_lblFLM = new Label();
      this.m_lblCyM = new Label();
      this.m_lblCxM = new Label();
      this.m_lblICM = new Label();
      this.m_lblK2M = new Label();
      this.m_lblK1M = new Label();
      this.m_lblDistortM = new Label();
      this.m_lblP2M = new Label();
      this.m_lblP1M = new Label();
      this.m_lblK3M = new Label();
      this.m_lblValRXM = new Label();
      this.m_lblValRYM = new Label();
      this.m_lblValRZM = new Label();
      this.m_lblValXM = new Label();
      this.m_lblValYM = new Label();
      this.m_lblValZM = new Label();
      this.m_lblValFxM = new Label();
      this.m_lblValFyM = new Label();
      this.m_lblValCxM = new Label();
      this.m_lblValCyM = new Label();
      this.m_lblValK1M = new Label();
      this.m_lblValK2M = new Label();
      this.m_lblValK3M = new Label();
      this.m_lblValP1M = new Label();
      this.m_lblValP2M = new Label();
      this.m_lblFovM = new Label();
      this.m_lblFovHM = new Label();
      this.m_lblValFovHM = new Label();
      this.m_lblFovVM = new Label();
      this.m_lblValFovVM = new Label();
      this.m_pbCopyM = new PictureBox();
      this.m_pbDivider1M = new PictureBox();
      this.m_pbDivider2M = new PictureBox();
      this.m_pbDivider3M = new PictureBox();
      this.m_pbDivider4M = new PictureBox();
      this.m_pbDivider5M = new PictureBox();
      this.m_lblEncoderM = new Label();
      this.m_lblFocusM = new Label();
      this.m_lblValFocusM = new Label();
      this.m_lblZoomM = new Label();
      this.m_lblValZoomM = new Label();
      this.m_lblFmmM = new Label();
      this.m_lblValFmmM = new Label();

      this.m_lblEulerS = new Label();
      this.m_lblRXS = new Label();
      this.m_lblRYS = new Label();
      this.m_lblRZS = new Label();
      this.m_lblZS = new Label();
      this.m_lblYS = new Label();
      this.m_lblXS = new Label();
      this.m_lblTranslationS = new Label();
      this.m_lblFyS = new Label();
      this.m_lblFxS = new Label();
      this.m_lblFLS = new Label();
      this.m_lblCyS = new Label();
      this.m_lblCxS = new Label();
      this.m_lblICS = new Label();
      this.m_lblK2S = new Label();
      this.m_lblK1S = new Label();
      this.m_lblDistortS = new Label();
      this.m_lblP2S = new Label();
      this.m_lblP1S = new Label();
      this.m_lblK3S = new Label();
      this.m_lblValRXS = new Label();
      this.m_lblValRYS = new Label();
      this.m_lblValRZS = new Label();
      this.m_lblValXS = new Label();
      this.m_lblValYS = new Label();
      this.m_lblValZS = new Label();
      this.m_lblValFxS = new Label();
      this.m_lblValFyS = new Label();
      this.m_lblValCxS = new Label();
      this.m_lblValCyS = new Label();
      this.m_lblValK1S = new Label();
      this.m_lblValK2S = new Label();
      this.m_lblValK3S = new Label();
      this.m_lblValP1S = new Label();
      this.m_lblValP2S = new Label();
      this.m_lblFovS = new Label();
      this.m_lblFovHS = new Label();
      this.m_lblValFovHS = new Label();
      this.m_lblFovVS = new Label();
      this.m_lblValFovVS = new Label();
      this.m_pbCopyS = new PictureBox();
      this.m_pbDivider1S = new PictureBox();
      this.m_pbDivider2S = new PictureBox();
      this.m_pbDivider3S = new PictureBox();
      this.m_pbDivider4S = new PictureBox();
      this.m_pbDivider5S = new PictureBox();
      this.m_lblEncoderS = new Label();
      this.m_lblFocusS = new Label();
      this.m_lblValFocusS = new Label();
      this.m_lblZoomS = new Label();
      this.m_lblValZoomS = new Label();
      this.m_lblFmmS = new Label();
      this.m_lblValFmmS = new Label();

      //
      // CONTENT LABEL
      //
      this.m_lblContent = new Label();
      this.m_pbClose = new PictureBox();
      this.m_btnExportAs = new VPPrimaryBtn();
      this.m_lblCaliHistory = new Label();
      this.m_pnlLeftFiles = new Panel();
      this.m_pnlLeftBase = new CustomScrollArea(200, 460);
      this.m_CtrlBass = new CustomScrollArea(585, 460);
      this.m_pnlResultDataMulti = new Panel();
      this.m_pnlResultDataSingle = new Panel();
      this.m_pbTrashCan = new PictureBox();
      this.m_pnlFocusMapping = new Panel();
      this.m_lblInputFocus = new Label();
      this.m_lblEncoderFMapping = new Label();


      ((System.ComponentModel.ISupportInitialize)(this.m_pbCopyM)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_pbDivider1M)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_pbDivider2M)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_pbDivider3M)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_pbDivider4M)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_pbDivider5M)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_pbCopyS)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_pbDivider1S)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_pbDivider2S)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_pbDivider3S)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_pbDivider4S)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_pbDivider5S)).BeginInit();
      this.SuspendLayout();
      // 
      // m_lblFmmM
      //
      this.m_lblFmmM.AutoSize = true;
      this.m_lblFmmM.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblFmmM.Location = new Point(74, 158);
      this.m_lblFmmM.Name = "m_lblFmmM";
      this.m_lblFmmM.Size = new Size(21, 12);
      this.m_lblFmmM.TabIndex = 1;
      this.m_lblFmmM.Text = "Evaluated focal length";
      this.m_lblFmmM.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
      //
      // m_lblValFmmM
      //
      this.m_lblValFmmM.AutoSize = true;
      this.m_lblValFmmM.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblValFmmM.Location = new Point(74, 158);
      this.m_lblValFmmM.Name = "m_lblValFmmM";
      this.m_lblValFmmM.Size = new Size(21, 12);
      this.m_lblValFmmM.TabIndex = 1;
      this.m_lblValFmmM.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
      //
      // m_lblFmmS
      //
      this.m_lblFmmS.AutoSize = true;
      this.m_lblFmmS.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblFmmS.Location = new Point(74, 158);
      this.m_lblFmmS.Name = "m_lblFmmS";
      this.m_lblFmmS.Size = new Size(21, 12);
      this.m_lblFmmS.TabIndex = 1;
      this.m_lblFmmS.Text = "Evaluated focal length";
      this.m_lblFmmS.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
      //
      // m_lblValFmmS
      //
      this.m_lblValFmmS.AutoSize = true;
      this.m_lblValFmmS.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblValFmmS.Location = new Point(74, 158);
      this.m_lblValFmmS.Name = "m_lblValFmmS";
      this.m_lblValFmmS.Size = new Size(21, 12);
      this.m_lblValFmmS.TabIndex = 1;
      this.m_lblValFmmS.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
      //
      //m_lblEncoderFMapping
      //
      this.m_lblEncoderFMapping.AutoSize = true;
      this.m_lblEncoderFMapping.ForeColor = ColorTranslator.FromHtml("#FFFFFF");
      this.m_lblEncoderFMapping.Location = new Point(74, 158);
      this.m_lblEncoderFMapping.Name = "m_lblEncoderFMapping";
      this.m_lblEncoderFMapping.Size = new Size(21, 12);
      this.m_lblEncoderFMapping.TabIndex = 1;
      this.m_lblEncoderFMapping.Text = "Encoder mapping";
      this.m_lblEncoderFMapping.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);
      //
      //m_lblInputFocus
      //
      this.m_lblInputFocus.AutoSize = true;
      this.m_lblInputFocus.ForeColor = ColorTranslator.FromHtml("#FFFFFF");
      this.m_lblInputFocus.Location = new Point(74, 158);
      this.m_lblInputFocus.Name = "m_lblInputFocus";
      this.m_lblInputFocus.TabIndex = 1;
      this.m_lblInputFocus.Text = "Input focus (m)";
      this.m_lblInputFocus.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2],16, GraphicsUnit.Pixel);
      //
      // m_pnlFocusMapping
      //
      this.m_pnlFocusMapping.BorderStyle = BorderStyle.None;
      this.m_pnlFocusMapping.Dock = DockStyle.None;
      this.m_pnlFocusMapping.Name = "m_pnlFocusMapping";
      this.m_pnlFocusMapping.TabIndex = 0;
      this.m_pnlFocusMapping.AutoScroll = false;
      this.m_pnlFocusMapping.BackColor = ColorTranslator.FromHtml("#364356");
      this.m_pnlFocusMapping.Paint += new PaintEventHandler(this.M_pnlFocusMapping_Paint);
      this.m_pnlFocusMapping.Controls.Add(this.m_lblInputFocus);
      this.m_pnlFocusMapping.Controls.Add(this.m_lblEncoderFMapping);
      //
      // m_pbTrashCan
      //
      this.m_pbTrashCan.Image = VPTool.Properties.Resources.TrashCan;
      this.m_pbTrashCan.SizeMode = PictureBoxSizeMode.CenterImage;
      this.m_pbTrashCan.Location = new Point(195, 119);
      this.m_pbTrashCan.Name = "m_pbTrashCan";
      this.m_pbTrashCan.Size = new Size(20, 20);
      this.m_pbTrashCan.TabIndex = 39;
      this.m_pbTrashCan.TabStop = false;
      this.m_pbTrashCan.MouseClick += new MouseEventHandler(this.M_pbTrashCan_MouseClick);
      this.m_pbTrashCan.MouseHover += new EventHandler(this.M_pbTrashCan_MouseHover);
      this.m_pbTrashCan.MouseLeave += new EventHandler(this.M_pbTrashCan_MouseLeave);
      this.m_pbTrashCan.MouseDown += new MouseEventHandler(this.M_pbTrashCan_MouseDown);
      this.m_pbTrashCan.MouseUp += new MouseEventHandler(this.M_pbTrashCan_MouseUp);
      //
      // m_lblContent
      //
      this.m_lblContent.AutoSize = true;
      this.m_lblContent.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblContent.Location = new Point(74, 158);
      this.m_lblContent.Name = "m_lblContent";
      this.m_lblContent.Size = new Size(21, 12);
      this.m_lblContent.TabIndex = 1;
      this.m_lblContent.Text = "calibrations have been performed. Expand an item to view calibration details.";
      this.m_lblContent.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
      //
      // m_lblValZoomM
      //
      this.m_lblValZoomM.AutoSize = true;
      this.m_lblValZoomM.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblValZoomM.Location = new Point(74, 158);
      this.m_lblValZoomM.Name = "m_lblValZoomM";
      this.m_lblValZoomM.Size = new Size(21, 12);
      this.m_lblValZoomM.TabIndex = 1;
      this.m_lblValZoomM.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
      //
      // m_lblValFocusM
      //
      this.m_lblValFocusM.AutoSize = true;
      this.m_lblValFocusM.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblValFocusM.Location = new Point(74, 158);
      this.m_lblValFocusM.Name = "m_lblValFocusM";
      this.m_lblValFocusM.Size = new Size(21, 12);
      this.m_lblValFocusM.TabIndex = 1;
      this.m_lblValFocusM.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
      //
      // m_lblZoomM
      //
      this.m_lblZoomM.AutoSize = true;
      this.m_lblZoomM.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblZoomM.Location = new Point(74, 158);
      this.m_lblZoomM.Name = "m_lblZoomM";
      this.m_lblZoomM.Size = new Size(21, 12);
      this.m_lblZoomM.TabIndex = 1;
      this.m_lblZoomM.Text = "Zoom";
      this.m_lblZoomM.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
      //
      // m_lblFocusM
      //
      this.m_lblFocusM.AutoSize = true;
      this.m_lblFocusM.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblFocusM.Location = new Point(74, 158);
      this.m_lblFocusM.Name = "m_lblFocusM";
      this.m_lblFocusM.Size = new Size(21, 12);
      this.m_lblFocusM.TabIndex = 1;
      this.m_lblFocusM.Text = "Focus";
      this.m_lblFocusM.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
      //
      // m_lblEncoderM
      //
      this.m_lblEncoderM.AutoSize = true;
      this.m_lblEncoderM.ForeColor = ColorTranslator.FromHtml("#FFFFFF");
      this.m_lblEncoderM.Location = new Point(74, 158);
      this.m_lblEncoderM.Name = "m_lblEncoderM";
      this.m_lblEncoderM.Size = new Size(21, 12);
      this.m_lblEncoderM.TabIndex = 1;
      this.m_lblEncoderM.Text = "Encoder";
      this.m_lblEncoderM.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);
      // 
      // m_lblEulerM
      // 
      this.m_lblEulerM.AutoSize = true;
      this.m_lblEulerM.ForeColor = Color.White;
      this.m_lblEulerM.Location = new Point(74, 127);
      this.m_lblEulerM.Name = "m_lblEulerM";
      this.m_lblEulerM.Size = new Size(86, 12);
      this.m_lblEulerM.TabIndex = 0;
      this.m_lblEulerM.Text = "Euler angles (°)";
      this.m_lblEulerM.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);
      // 
      // m_lblRXM
      // 
      this.m_lblRXM.AutoSize = true;
      this.m_lblRXM.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblRXM.Location = new Point(74, 158);
      this.m_lblRXM.Name = "m_lblRXM";
      this.m_lblRXM.Size = new Size(21, 12);
      this.m_lblRXM.TabIndex = 1;
      this.m_lblRXM.Text = "Yaw";
      this.m_lblRXM.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
      // 
      // m_lblRYM
      // 
      this.m_lblRYM.AutoSize = true;
      this.m_lblRYM.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblRYM.Location = new Point(74, 182);
      this.m_lblRYM.Name = "m_lblRYM";
      this.m_lblRYM.Size = new Size(21, 12);
      this.m_lblRYM.TabIndex = 2;
      this.m_lblRYM.Text = "Pitch";
      this.m_lblRYM.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
      // 
      // m_lblRZM
      // 
      this.m_lblRZM.AutoSize = true;
      this.m_lblRZM.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblRZM.Location = new Point(74, 207);
      this.m_lblRZM.Name = "m_lblRZM";
      this.m_lblRZM.Size = new Size(20, 12);
      this.m_lblRZM.TabIndex = 3;
      this.m_lblRZM.Text = "Roll";
      this.m_lblRZM.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
      // 
      // m_lblZM
      // 
      this.m_lblZM.AutoSize = true;
      this.m_lblZM.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblZM.Location = new Point(304, 207);
      this.m_lblZM.Name = "m_lblZM";
      this.m_lblZM.Size = new Size(12, 12);
      this.m_lblZM.TabIndex = 7;
      this.m_lblZM.Text = "Location - Z";
      this.m_lblZM.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
      // 
      // m_lblYM
      // 
      this.m_lblYM.AutoSize = true;
      this.m_lblYM.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblYM.Location = new Point(304, 182);
      this.m_lblYM.Name = "m_lblYM";
      this.m_lblYM.Size = new Size(13, 12);
      this.m_lblYM.TabIndex = 6;
      this.m_lblYM.Text = "Location - Y";
      this.m_lblYM.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
      // 
      // m_lblXM
      // 
      this.m_lblXM.AutoSize = true;
      this.m_lblXM.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblXM.Location = new Point(304, 158);
      this.m_lblXM.Name = "m_lblXM";
      this.m_lblXM.Size = new Size(13, 12);
      this.m_lblXM.TabIndex = 5;
      this.m_lblXM.Text = "Location - X";
      this.m_lblXM.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
      // 
      // m_lblTranslationM
      // 
      this.m_lblTranslationM.AutoSize = true;
      this.m_lblTranslationM.ForeColor = Color.White;
      this.m_lblTranslationM.Location = new Point(304, 127);
      this.m_lblTranslationM.Name = "m_lblTranslationM";
      this.m_lblTranslationM.Size = new Size(86, 12);
      this.m_lblTranslationM.TabIndex = 4;
      this.m_lblTranslationM.Text = "Nodal Offset";
      this.m_lblTranslationM.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);
      // 
      // m_lblFyM
      // 
      this.m_lblFyM.AutoSize = true;
      this.m_lblFyM.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblFyM.Location = new Point(74, 306);
      this.m_lblFyM.Name = "m_lblFyM";
      this.m_lblFyM.Size = new Size(50, 12);
      this.m_lblFyM.TabIndex = 10;
      this.m_lblFyM.Text = "Fy";
      this.m_lblFyM.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
      // 
      // m_lblFxM
      // 
      this.m_lblFxM.AutoSize = true;
      this.m_lblFxM.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblFxM.Location = new Point(74, 282);
      this.m_lblFxM.Name = "m_lblFxM";
      this.m_lblFxM.Size = new Size(50, 12);
      this.m_lblFxM.TabIndex = 9;
      this.m_lblFxM.Text = "Fx";
      this.m_lblFxM.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
      // 
      // m_lblFLM
      // 
      this.m_lblFLM.AutoSize = true;
      this.m_lblFLM.ForeColor = Color.White;
      this.m_lblFLM.Location = new Point(74, 251);
      this.m_lblFLM.Name = "m_lblFLM";
      this.m_lblFLM.Size = new Size(62, 12);
      this.m_lblFLM.TabIndex = 8;
      this.m_lblFLM.Text = "Focal Length";
      this.m_lblFLM.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);
      // 
      // m_lblCyM
      // 
      this.m_lblCyM.AutoSize = true;
      this.m_lblCyM.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblCyM.Location = new Point(304, 306);
      this.m_lblCyM.Name = "m_lblCyM";
      this.m_lblCyM.Size = new Size(52, 12);
      this.m_lblCyM.TabIndex = 13;
      this.m_lblCyM.Text = "Cy";
      this.m_lblCyM.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
      // 
      // m_lblCxM
      // 
      this.m_lblCxM.AutoSize = true;
      this.m_lblCxM.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblCxM.Location = new Point(304, 282);
      this.m_lblCxM.Name = "m_lblCxM";
      this.m_lblCxM.Size = new Size(52, 12);
      this.m_lblCxM.TabIndex = 12;
      this.m_lblCxM.Text = "Cx";
      this.m_lblCxM.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
      // 
      // m_lblICM
      // 
      this.m_lblICM.AutoSize = true;
      this.m_lblICM.ForeColor = Color.White;
      this.m_lblICM.Location = new Point(304, 251);
      this.m_lblICM.Name = "m_lblICM";
      this.m_lblICM.Size = new Size(73, 12);
      this.m_lblICM.TabIndex = 11;
      this.m_lblICM.Text = "Image Center";
      this.m_lblICM.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);
      // 
      // m_lblK2M
      // 
      this.m_lblK2M.AutoSize = true;
      this.m_lblK2M.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblK2M.Location = new Point(74, 414);
      this.m_lblK2M.Name = "m_lblK2M";
      this.m_lblK2M.Size = new Size(17, 12);
      this.m_lblK2M.TabIndex = 16;
      this.m_lblK2M.Text = "k2";
      this.m_lblK2M.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
      // 
      // m_lblK1M
      // 
      this.m_lblK1M.AutoSize = true;
      this.m_lblK1M.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblK1M.Location = new Point(74, 390);
      this.m_lblK1M.Name = "m_lblK1M";
      this.m_lblK1M.Size = new Size(17, 12);
      this.m_lblK1M.TabIndex = 15;
      this.m_lblK1M.Text = "k1";
      this.m_lblK1M.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
      // 
      // m_lblDistortM
      // 
      this.m_lblDistortM.AutoSize = true;
      this.m_lblDistortM.ForeColor = Color.White;
      this.m_lblDistortM.Location = new Point(74, 359);
      this.m_lblDistortM.Name = "label3M";
      this.m_lblDistortM.Size = new Size(51, 12);
      this.m_lblDistortM.TabIndex = 14;
      this.m_lblDistortM.Text = "Distortion";
      this.m_lblDistortM.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);
      // 
      // m_lblP2M
      // 
      this.m_lblP2M.AutoSize = true;
      this.m_lblP2M.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblP2M.Location = new Point(304, 414);
      this.m_lblP2M.Name = "m_lblP2M";
      this.m_lblP2M.Size = new Size(17, 12);
      this.m_lblP2M.TabIndex = 18;
      this.m_lblP2M.Text = "p2";
      this.m_lblP2M.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
      // 
      // m_lblP1M
      // 
      this.m_lblP1M.AutoSize = true;
      this.m_lblP1M.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblP1M.Location = new Point(304, 390);
      this.m_lblP1M.Name = "m_lblP1M";
      this.m_lblP1M.Size = new Size(17, 12);
      this.m_lblP1M.TabIndex = 17;
      this.m_lblP1M.Text = "p1";
      this.m_lblP1M.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
      // 
      // m_lblK3M
      // 
      this.m_lblK3M.AutoSize = true;
      this.m_lblK3M.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblK3M.Location = new Point(74, 437);
      this.m_lblK3M.Name = "m_lblK3M";
      this.m_lblK3M.Size = new Size(17, 12);
      this.m_lblK3M.TabIndex = 19;
      this.m_lblK3M.Text = "k3";
      this.m_lblK3M.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
      // 
      // m_lblValRXM
      // 
      this.m_lblValRXM.AutoSize = true;
      this.m_lblValRXM.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblValRXM.Location = new Point(117, 158);
      this.m_lblValRXM.Name = "m_lblValRXM";
      this.m_lblValRXM.Size = new Size(0, 12);
      this.m_lblValRXM.TabIndex = 20;
      this.m_lblValRXM.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
      // 
      // m_lblValRYM
      // 
      this.m_lblValRYM.AutoSize = true;
      this.m_lblValRYM.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblValRYM.Location = new Point(117, 182);
      this.m_lblValRYM.Name = "m_lblValRYM";
      this.m_lblValRYM.Size = new Size(0, 12);
      this.m_lblValRYM.TabIndex = 21;
      this.m_lblValRYM.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
      // 
      // m_lblValRZM
      // 
      this.m_lblValRZM.AutoSize = true;
      this.m_lblValRZM.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblValRZM.Location = new Point(117, 207);
      this.m_lblValRZM.Name = "m_lblValRZM";
      this.m_lblValRZM.Size = new Size(0, 12);
      this.m_lblValRZM.TabIndex = 22;
      this.m_lblValRZM.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
      // 
      // m_lblValXM
      // 
      this.m_lblValXM.AutoSize = true;
      this.m_lblValXM.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblValXM.Location = new Point(344, 158);
      this.m_lblValXM.Name = "m_lblValXM";
      this.m_lblValXM.Size = new Size(0, 12);
      this.m_lblValXM.TabIndex = 23;
      this.m_lblValXM.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
      // 
      // m_lblValYM
      // 
      this.m_lblValYM.AutoSize = true;
      this.m_lblValYM.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblValYM.Location = new Point(344, 182);
      this.m_lblValYM.Name = "m_lblValYM";
      this.m_lblValYM.Size = new Size(0, 12);
      this.m_lblValYM.TabIndex = 24;
      this.m_lblValYM.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
      // 
      // m_lblValZM
      // 
      this.m_lblValZM.AutoSize = true;
      this.m_lblValZM.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblValZM.Location = new Point(344, 207);
      this.m_lblValZM.Name = "m_lblValZM";
      this.m_lblValZM.Size = new Size(0, 12);
      this.m_lblValZM.TabIndex = 25;
      this.m_lblValZM.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
      // 
      // m_lblValFxM
      // 
      this.m_lblValFxM.AutoSize = true;
      this.m_lblValFxM.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblValFxM.Location = new Point(152, 282);
      this.m_lblValFxM.Name = "m_lblValFxM";
      this.m_lblValFxM.Size = new Size(0, 12);
      this.m_lblValFxM.TabIndex = 26;
      this.m_lblValFxM.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
      // 
      // m_lblValFyM
      // 
      this.m_lblValFyM.AutoSize = true;
      this.m_lblValFyM.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblValFyM.Location = new Point(152, 306);
      this.m_lblValFyM.Name = "m_lblValFyM";
      this.m_lblValFyM.Size = new Size(0, 12);
      this.m_lblValFyM.TabIndex = 27;
      this.m_lblValFyM.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
      // 
      // m_lblValCxM
      // 
      this.m_lblValCxM.AutoSize = true;
      this.m_lblValCxM.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblValCxM.Location = new Point(378, 282);
      this.m_lblValCxM.Name = "m_lblValCxM";
      this.m_lblValCxM.Size = new Size(0, 12);
      this.m_lblValCxM.TabIndex = 28;
      this.m_lblValCxM.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
      // 
      // m_lblValCyM
      // 
      this.m_lblValCyM.AutoSize = true;
      this.m_lblValCyM.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblValCyM.Location = new Point(378, 306);
      this.m_lblValCyM.Name = "m_lblValCyM";
      this.m_lblValCyM.Size = new Size(0, 12);
      this.m_lblValCyM.TabIndex = 29;
      this.m_lblValCyM.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
      // 
      // m_lblValK1M
      // 
      this.m_lblValK1M.AutoSize = true;
      this.m_lblValK1M.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblValK1M.Location = new Point(117, 390);
      this.m_lblValK1M.Name = "m_lblValK1M";
      this.m_lblValK1M.Size = new Size(0, 12);
      this.m_lblValK1M.TabIndex = 30;
      this.m_lblValK1M.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
      // 
      // m_lblValK2M
      // 
      this.m_lblValK2M.AutoSize = true;
      this.m_lblValK2M.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblValK2M.Location = new Point(117, 414);
      this.m_lblValK2M.Name = "m_lblValK2M";
      this.m_lblValK2M.Size = new Size(0, 12);
      this.m_lblValK2M.TabIndex = 31;
      this.m_lblValK2M.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
      // 
      // m_lblValK3M
      // 
      this.m_lblValK3M.AutoSize = true;
      this.m_lblValK3M.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblValK3M.Location = new Point(117, 437);
      this.m_lblValK3M.Name = "m_lblValK3M";
      this.m_lblValK3M.Size = new Size(0, 12);
      this.m_lblValK3M.TabIndex = 32;
      this.m_lblValK3M.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
      // 
      // m_lblValP1M
      // 
      this.m_lblValP1M.AutoSize = true;
      this.m_lblValP1M.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblValP1M.Location = new Point(344, 390);
      this.m_lblValP1M.Name = "m_lblValP1M";
      this.m_lblValP1M.Size = new Size(0, 12);
      this.m_lblValP1M.TabIndex = 33;
      this.m_lblValP1M.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
      // 
      // m_lblValP2M
      // 
      this.m_lblValP2M.AutoSize = true;
      this.m_lblValP2M.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblValP2M.Location = new Point(344, 414);
      this.m_lblValP2M.Name = "m_lblValP2M";
      this.m_lblValP2M.Size = new Size(0, 12);
      this.m_lblValP2M.TabIndex = 34;
      this.m_lblValP2M.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
      // 
      // m_lblFovM
      // 
      this.m_lblFovM.AutoSize = true;
      this.m_lblFovM.ForeColor = Color.White;
      this.m_lblFovM.Location = new Point(74, 251);
      this.m_lblFovM.Name = "m_lblFovM";
      this.m_lblFovM.Size = new Size(62, 12);
      this.m_lblFovM.TabIndex = 8;
      this.m_lblFovM.Text = "FoV";
      this.m_lblFovM.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);
      // 
      // m_lblFovHM
      // 
      this.m_lblFovHM.AutoSize = true;
      this.m_lblFovHM.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblFovHM.Location = new Point(304, 390);
      this.m_lblFovHM.Name = "m_lblFovHM";
      this.m_lblFovHM.Size = new Size(17, 12);
      this.m_lblFovHM.TabIndex = 17;
      this.m_lblFovHM.Text = "Horizontal";
      this.m_lblFovHM.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
      // 
      // m_lblValFovHM
      // 
      this.m_lblValFovHM.AutoSize = true;
      this.m_lblValFovHM.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblValFovHM.Location = new Point(344, 414);
      this.m_lblValFovHM.Name = "m_lblValFovHM";
      this.m_lblValFovHM.Size = new Size(0, 12);
      this.m_lblValFovHM.TabIndex = 34;
      this.m_lblValFovHM.Text = "0";
      this.m_lblValFovHM.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
      // 
      // m_lblFovVM
      // 
      this.m_lblFovVM.AutoSize = true;
      this.m_lblFovVM.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblFovVM.Location = new Point(304, 390);
      this.m_lblFovVM.Name = "m_lblFovVM";
      this.m_lblFovVM.Size = new Size(17, 12);
      this.m_lblFovVM.TabIndex = 17;
      this.m_lblFovVM.Text = "Vertical";
      this.m_lblFovVM.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
      // 
      // m_lblValFovVM
      // 
      this.m_lblValFovVM.AutoSize = true;
      this.m_lblValFovVM.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblValFovVM.Location = new Point(344, 414);
      this.m_lblValFovVM.Name = "m_lblValFovVM";
      this.m_lblValFovVM.Size = new Size(0, 12);
      this.m_lblValFovVM.TabIndex = 34;
      this.m_lblValFovVM.Text = "0";
      this.m_lblValFovVM.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
      // 
      //m_pbCopyM
      //
      this.m_pbCopyM.Image = VPTool.Properties.Resources.copy;
      this.m_pbCopyM.SizeMode = PictureBoxSizeMode.CenterImage;
      this.m_pbCopyM.Location = new Point(195, 119);
      this.m_pbCopyM.Name = "m_pbCopyM";
      this.m_pbCopyM.Size = new Size(22, 22);
      this.m_pbCopyM.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverM);
      this.m_pbCopyM.TabIndex = 39;
      this.m_pbCopyM.TabStop = false;
      //
      //m_pbDivider1M
      //
      this.m_pbDivider1M.Image = VPTool.Properties.Resources.Divider;
      this.m_pbDivider1M.Location = new Point(44, 238);
      this.m_pbDivider1M.Name = "m_pbDivider1M";
      this.m_pbDivider1M.Size = new Size(533,1);
      this.m_pbDivider1M.TabIndex = 40;
      this.m_pbDivider1M.TabStop = false;

      //
      //m_pbDivider2M
      //
      this.m_pbDivider2M.Image = VPTool.Properties.Resources.Divider;
      this.m_pbDivider2M.Location = new Point(44, 334);
      this.m_pbDivider2M.Name = "m_pbDivider2M";
      this.m_pbDivider2M.Size = new Size(533,1);
      this.m_pbDivider2M.TabIndex = 41;
      this.m_pbDivider2M.TabStop = false;

      //
      //m_pbDivider3M
      //
      this.m_pbDivider3M.Image = VPTool.Properties.Resources.Divider;
      this.m_pbDivider3M.Location = new Point(44, 334);
      this.m_pbDivider3M.Name = "m_pbDivider3M";
      this.m_pbDivider3M.Size = new Size(533,1);
      this.m_pbDivider3M.TabIndex = 41;
      this.m_pbDivider3M.TabStop = false;

      //
      //m_pbDivider4M
      //
      this.m_pbDivider4M.Image = VPTool.Properties.Resources.Divider;
      this.m_pbDivider4M.Location = new Point(44, 334);
      this.m_pbDivider4M.Name = "m_pbDivider4M";
      this.m_pbDivider4M.Size = new Size(533,1);
      this.m_pbDivider4M.TabIndex = 41;
      this.m_pbDivider4M.TabStop = false;

      //
      //m_pbDivider5M
      //
      this.m_pbDivider5M.Image = VPTool.Properties.Resources.Divider;
      this.m_pbDivider5M.Location = new Point(44, 334);
      this.m_pbDivider5M.Name = "m_pbDivider5M";
      this.m_pbDivider5M.Size = new Size(533,1);
      this.m_pbDivider5M.TabIndex = 41;
      this.m_pbDivider5M.TabStop = false;

      //
      // m_lblValZoomS
      //
      this.m_lblValZoomS.AutoSize = true;
      this.m_lblValZoomS.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblValZoomS.Location = new Point(74, 158);
      this.m_lblValZoomS.Name = "m_lblValZoomS";
      this.m_lblValZoomS.Size = new Size(21, 12);
      this.m_lblValZoomS.TabIndex = 1;
      this.m_lblValZoomS.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
      //
      // m_lblValFocusS
      //
      this.m_lblValFocusS.AutoSize = true;
      this.m_lblValFocusS.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblValFocusS.Location = new Point(74, 158);
      this.m_lblValFocusS.Name = "m_lblValFocusS";
      this.m_lblValFocusS.Size = new Size(21, 12);
      this.m_lblValFocusS.TabIndex = 1;
      this.m_lblValFocusS.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
      //
      // m_lblZoomS
      //
      this.m_lblZoomS.AutoSize = true;
      this.m_lblZoomS.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblZoomS.Location = new Point(74, 158);
      this.m_lblZoomS.Name = "m_lblZoomS";
      this.m_lblZoomS.Size = new Size(21, 12);
      this.m_lblZoomS.TabIndex = 1;
      this.m_lblZoomS.Text = "Zoom";
      this.m_lblZoomS.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
      //
      // m_lblFocusS
      //
      this.m_lblFocusS.AutoSize = true;
      this.m_lblFocusS.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblFocusS.Location = new Point(74, 158);
      this.m_lblFocusS.Name = "m_lblFocusS";
      this.m_lblFocusS.Size = new Size(21, 12);
      this.m_lblFocusS.TabIndex = 1;
      this.m_lblFocusS.Text = "Focus";
      this.m_lblFocusS.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
      //
      // m_lblEncoderS
      //
      this.m_lblEncoderS.AutoSize = true;
      this.m_lblEncoderS.ForeColor = ColorTranslator.FromHtml("#FFFFFF");
      this.m_lblEncoderS.Location = new Point(74, 158);
      this.m_lblEncoderS.Name = "m_lblEncoderS";
      this.m_lblEncoderS.Size = new Size(21, 12);
      this.m_lblEncoderS.TabIndex = 1;
      this.m_lblEncoderS.Text = "Encoder";
      this.m_lblEncoderS.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);
      // 
      // m_lblEulerS
      // 
      this.m_lblEulerS.AutoSize = true;
      this.m_lblEulerS.ForeColor = Color.White;
      this.m_lblEulerS.Location = new Point(74, 127);
      this.m_lblEulerS.Name = "m_lblEulerS";
      this.m_lblEulerS.Size = new Size(86, 12);
      this.m_lblEulerS.TabIndex = 0;
      this.m_lblEulerS.Text = "Euler angles (°)";
      this.m_lblEulerS.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);
      // 
      // m_lblRXS
      // 
      this.m_lblRXS.AutoSize = true;
      this.m_lblRXS.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblRXS.Location = new Point(74, 158);
      this.m_lblRXS.Name = "m_lblRXS";
      this.m_lblRXS.Size = new Size(21, 12);
      this.m_lblRXS.TabIndex = 1;
      this.m_lblRXS.Text = "Yaw";
      this.m_lblRXS.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
      // 
      // m_lblRYS
      // 
      this.m_lblRYS.AutoSize = true;
      this.m_lblRYS.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblRYS.Location = new Point(74, 182);
      this.m_lblRYS.Name = "m_lblRYS";
      this.m_lblRYS.Size = new Size(21, 12);
      this.m_lblRYS.TabIndex = 2;
      this.m_lblRYS.Text = "Pitch";
      this.m_lblRYS.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
      // 
      // m_lblRZS
      // 
      this.m_lblRZS.AutoSize = true;
      this.m_lblRZS.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblRZS.Location = new Point(74, 207);
      this.m_lblRZS.Name = "m_lblRZS";
      this.m_lblRZS.Size = new Size(20, 12);
      this.m_lblRZS.TabIndex = 3;
      this.m_lblRZS.Text = "Roll";
      this.m_lblRZS.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
      // 
      // m_lblZS
      // 
      this.m_lblZS.AutoSize = true;
      this.m_lblZS.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblZS.Location = new Point(304, 207);
      this.m_lblZS.Name = "m_lblZS";
      this.m_lblZS.Size = new Size(12, 12);
      this.m_lblZS.TabIndex = 7;
      this.m_lblZS.Text = "Location - Z";
      this.m_lblZS.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
      // 
      // m_lblYS
      // 
      this.m_lblYS.AutoSize = true;
      this.m_lblYS.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblYS.Location = new Point(304, 182);
      this.m_lblYS.Name = "m_lblYS";
      this.m_lblYS.Size = new Size(13, 12);
      this.m_lblYS.TabIndex = 6;
      this.m_lblYS.Text = "Location - Y";
      this.m_lblYS.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
      // 
      // m_lblXS
      // 
      this.m_lblXS.AutoSize = true;
      this.m_lblXS.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblXS.Location = new Point(304, 158);
      this.m_lblXS.Name = "m_lblXS";
      this.m_lblXS.Size = new Size(13, 12);
      this.m_lblXS.TabIndex = 5;
      this.m_lblXS.Text = "Location - X";
      this.m_lblXS.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
      // 
      // m_lblTranslationS
      // 
      this.m_lblTranslationS.AutoSize = true;
      this.m_lblTranslationS.ForeColor = Color.White;
      this.m_lblTranslationS.Location = new Point(304, 127);
      this.m_lblTranslationS.Name = "m_lblTranslationS";
      this.m_lblTranslationS.Size = new Size(86, 12);
      this.m_lblTranslationS.TabIndex = 4;
      this.m_lblTranslationS.Text = "Nodal Offset";
      this.m_lblTranslationS.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);
      // 
      // m_lblFyS
      // 
      this.m_lblFyS.AutoSize = true;
      this.m_lblFyS.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblFyS.Location = new Point(74, 306);
      this.m_lblFyS.Name = "m_lblFyS";
      this.m_lblFyS.Size = new Size(50, 12);
      this.m_lblFyS.TabIndex = 10;
      this.m_lblFyS.Text = "Fy";
      this.m_lblFyS.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
      // 
      // m_lblFxS
      // 
      this.m_lblFxS.AutoSize = true;
      this.m_lblFxS.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblFxS.Location = new Point(74, 282);
      this.m_lblFxS.Name = "m_lblFxS";
      this.m_lblFxS.Size = new Size(50, 12);
      this.m_lblFxS.TabIndex = 9;
      this.m_lblFxS.Text = "Fx";
      this.m_lblFxS.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
      // 
      // m_lblFLS
      // 
      this.m_lblFLS.AutoSize = true;
      this.m_lblFLS.ForeColor = Color.White;
      this.m_lblFLS.Location = new Point(74, 251);
      this.m_lblFLS.Name = "m_lblFLS";
      this.m_lblFLS.Size = new Size(62, 12);
      this.m_lblFLS.TabIndex = 8;
      this.m_lblFLS.Text = "Focal Length";
      this.m_lblFLS.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);
      // 
      // m_lblCyS
      // 
      this.m_lblCyS.AutoSize = true;
      this.m_lblCyS.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblCyS.Location = new Point(304, 306);
      this.m_lblCyS.Name = "m_lblCyS";
      this.m_lblCyS.Size = new Size(52, 12);
      this.m_lblCyS.TabIndex = 13;
      this.m_lblCyS.Text = "Cy";
      this.m_lblCyS.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
      // 
      // m_lblCxS
      // 
      this.m_lblCxS.AutoSize = true;
      this.m_lblCxS.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblCxS.Location = new Point(304, 282);
      this.m_lblCxS.Name = "m_lblCxS";
      this.m_lblCxS.Size = new Size(52, 12);
      this.m_lblCxS.TabIndex = 12;
      this.m_lblCxS.Text = "Cx";
      this.m_lblCxS.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
      // 
      // m_lblICS
      // 
      this.m_lblICS.AutoSize = true;
      this.m_lblICS.ForeColor = Color.White;
      this.m_lblICS.Location = new Point(304, 251);
      this.m_lblICS.Name = "m_lblICS";
      this.m_lblICS.Size = new Size(73, 12);
      this.m_lblICS.TabIndex = 11;
      this.m_lblICS.Text = "Image Center";
      this.m_lblICS.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);
      // 
      // m_lblK2S
      // 
      this.m_lblK2S.AutoSize = true;
      this.m_lblK2S.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblK2S.Location = new Point(74, 414);
      this.m_lblK2S.Name = "m_lblK2S";
      this.m_lblK2S.Size = new Size(17, 12);
      this.m_lblK2S.TabIndex = 16;
      this.m_lblK2S.Text = "k2";
      this.m_lblK2S.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
      // 
      // m_lblK1S
      // 
      this.m_lblK1S.AutoSize = true;
      this.m_lblK1S.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblK1S.Location = new Point(74, 390);
      this.m_lblK1S.Name = "m_lblK1S";
      this.m_lblK1S.Size = new Size(17, 12);
      this.m_lblK1S.TabIndex = 15;
      this.m_lblK1S.Text = "k1";
      this.m_lblK1S.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
      // 
      // m_lblDistortS
      // 
      this.m_lblDistortS.AutoSize = true;
      this.m_lblDistortS.ForeColor = Color.White;
      this.m_lblDistortS.Location = new Point(74, 359);
      this.m_lblDistortS.Name = "label3S";
      this.m_lblDistortS.Size = new Size(51, 12);
      this.m_lblDistortS.TabIndex = 14;
      this.m_lblDistortS.Text = "Distortion";
      this.m_lblDistortS.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);
      // 
      // m_lblP2S
      // 
      this.m_lblP2S.AutoSize = true;
      this.m_lblP2S.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblP2S.Location = new Point(304, 414);
      this.m_lblP2S.Name = "m_lblP2S";
      this.m_lblP2S.Size = new Size(17, 12);
      this.m_lblP2S.TabIndex = 18;
      this.m_lblP2S.Text = "p2";
      this.m_lblP2S.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
      // 
      // m_lblP1S
      // 
      this.m_lblP1S.AutoSize = true;
      this.m_lblP1S.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblP1S.Location = new Point(304, 390);
      this.m_lblP1S.Name = "m_lblP1S";
      this.m_lblP1S.Size = new Size(17, 12);
      this.m_lblP1S.TabIndex = 17;
      this.m_lblP1S.Text = "p1";
      this.m_lblP1S.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
      // 
      // m_lblK3S
      // 
      this.m_lblK3S.AutoSize = true;
      this.m_lblK3S.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblK3S.Location = new Point(74, 437);
      this.m_lblK3S.Name = "m_lblK3S";
      this.m_lblK3S.Size = new Size(17, 12);
      this.m_lblK3S.TabIndex = 19;
      this.m_lblK3S.Text = "k3";
      this.m_lblK3S.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
      // 
      // m_lblValRXS
      // 
      this.m_lblValRXS.AutoSize = true;
      this.m_lblValRXS.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblValRXS.Location = new Point(117, 158);
      this.m_lblValRXS.Name = "m_lblValRXS";
      this.m_lblValRXS.Size = new Size(0, 12);
      this.m_lblValRXS.TabIndex = 20;
      this.m_lblValRXS.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
      // 
      // m_lblValRYS
      // 
      this.m_lblValRYS.AutoSize = true;
      this.m_lblValRYS.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblValRYS.Location = new Point(117, 182);
      this.m_lblValRYS.Name = "m_lblValRYS";
      this.m_lblValRYS.Size = new Size(0, 12);
      this.m_lblValRYS.TabIndex = 21;
      this.m_lblValRYS.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
      // 
      // m_lblValRZS
      // 
      this.m_lblValRZS.AutoSize = true;
      this.m_lblValRZS.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblValRZS.Location = new Point(117, 207);
      this.m_lblValRZS.Name = "m_lblValRZS";
      this.m_lblValRZS.Size = new Size(0, 12);
      this.m_lblValRZS.TabIndex = 22;
      this.m_lblValRZS.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
      // 
      // m_lblValXS
      // 
      this.m_lblValXS.AutoSize = true;
      this.m_lblValXS.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblValXS.Location = new Point(344, 158);
      this.m_lblValXS.Name = "m_lblValXS";
      this.m_lblValXS.Size = new Size(0, 12);
      this.m_lblValXS.TabIndex = 23;
      this.m_lblValXS.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
      // 
      // m_lblValYS
      // 
      this.m_lblValYS.AutoSize = true;
      this.m_lblValYS.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblValYS.Location = new Point(344, 182);
      this.m_lblValYS.Name = "m_lblValYS";
      this.m_lblValYS.Size = new Size(0, 12);
      this.m_lblValYS.TabIndex = 24;
      this.m_lblValYS.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
      // 
      // m_lblValZS
      // 
      this.m_lblValZS.AutoSize = true;
      this.m_lblValZS.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblValZS.Location = new Point(344, 207);
      this.m_lblValZS.Name = "m_lblValZS";
      this.m_lblValZS.Size = new Size(0, 12);
      this.m_lblValZS.TabIndex = 25;
      this.m_lblValZS.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
      // 
      // m_lblValFxS
      // 
      this.m_lblValFxS.AutoSize = true;
      this.m_lblValFxS.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblValFxS.Location = new Point(152, 282);
      this.m_lblValFxS.Name = "m_lblValFxS";
      this.m_lblValFxS.Size = new Size(0, 12);
      this.m_lblValFxS.TabIndex = 26;
      this.m_lblValFxS.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
      // 
      // m_lblValFyS
      // 
      this.m_lblValFyS.AutoSize = true;
      this.m_lblValFyS.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblValFyS.Location = new Point(152, 306);
      this.m_lblValFyS.Name = "m_lblValFyS";
      this.m_lblValFyS.Size = new Size(0, 12);
      this.m_lblValFyS.TabIndex = 27;
      this.m_lblValFyS.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
      // 
      // m_lblValCxS
      // 
      this.m_lblValCxS.AutoSize = true;
      this.m_lblValCxS.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblValCxS.Location = new Point(378, 282);
      this.m_lblValCxS.Name = "m_lblValCxS";
      this.m_lblValCxS.Size = new Size(0, 12);
      this.m_lblValCxS.TabIndex = 28;
      this.m_lblValCxS.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
      // 
      // m_lblValCyS
      // 
      this.m_lblValCyS.AutoSize = true;
      this.m_lblValCyS.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblValCyS.Location = new Point(378, 306);
      this.m_lblValCyS.Name = "m_lblValCyS";
      this.m_lblValCyS.Size = new Size(0, 12);
      this.m_lblValCyS.TabIndex = 29;
      this.m_lblValCyS.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
      // 
      // m_lblValK1S
      // 
      this.m_lblValK1S.AutoSize = true;
      this.m_lblValK1S.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblValK1S.Location = new Point(117, 390);
      this.m_lblValK1S.Name = "m_lblValK1S";
      this.m_lblValK1S.Size = new Size(0, 12);
      this.m_lblValK1S.TabIndex = 30;
      this.m_lblValK1S.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
      // 
      // m_lblValK2S
      // 
      this.m_lblValK2S.AutoSize = true;
      this.m_lblValK2S.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblValK2S.Location = new Point(117, 414);
      this.m_lblValK2S.Name = "m_lblValK2S";
      this.m_lblValK2S.Size = new Size(0, 12);
      this.m_lblValK2S.TabIndex = 31;
      this.m_lblValK2S.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
      // 
      // m_lblValK3S
      // 
      this.m_lblValK3S.AutoSize = true;
      this.m_lblValK3S.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblValK3S.Location = new Point(117, 437);
      this.m_lblValK3S.Name = "m_lblValK3S";
      this.m_lblValK3S.Size = new Size(0, 12);
      this.m_lblValK3S.TabIndex = 32;
      this.m_lblValK3S.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
      // 
      // m_lblValP1S
      // 
      this.m_lblValP1S.AutoSize = true;
      this.m_lblValP1S.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblValP1S.Location = new Point(344, 390);
      this.m_lblValP1S.Name = "m_lblValP1S";
      this.m_lblValP1S.Size = new Size(0, 12);
      this.m_lblValP1S.TabIndex = 33;
      this.m_lblValP1S.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
      // 
      // m_lblValP2S
      // 
      this.m_lblValP2S.AutoSize = true;
      this.m_lblValP2S.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblValP2S.Location = new Point(344, 414);
      this.m_lblValP2S.Name = "m_lblValP2S";
      this.m_lblValP2S.Size = new Size(0, 12);
      this.m_lblValP2S.TabIndex = 34;
      this.m_lblValP2S.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
      // 
      // m_lblFovS
      // 
      this.m_lblFovS.AutoSize = true;
      this.m_lblFovS.ForeColor = Color.White;
      this.m_lblFovS.Location = new Point(74, 251);
      this.m_lblFovS.Name = "m_lblFovS";
      this.m_lblFovS.Size = new Size(62, 12);
      this.m_lblFovS.TabIndex = 8;
      this.m_lblFovS.Text = "FoV (degree)";
      this.m_lblFovS.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);
      // 
      // m_lblFovHS
      // 
      this.m_lblFovHS.AutoSize = true;
      this.m_lblFovHS.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblFovHS.Location = new Point(304, 390);
      this.m_lblFovHS.Name = "m_lblFovHS";
      this.m_lblFovHS.Size = new Size(17, 12);
      this.m_lblFovHS.TabIndex = 17;
      this.m_lblFovHS.Text = "Horizontal";
      this.m_lblFovHS.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
      // 
      // m_lblValFovHS
      // 
      this.m_lblValFovHS.AutoSize = true;
      this.m_lblValFovHS.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblValFovHS.Location = new Point(344, 414);
      this.m_lblValFovHS.Name = "m_lblValFovHS";
      this.m_lblValFovHS.Size = new Size(0, 12);
      this.m_lblValFovHS.TabIndex = 34;
      this.m_lblValFovHS.Text = "0";
      this.m_lblValFovHS.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
      // 
      // m_lblFovVS
      // 
      this.m_lblFovVS.AutoSize = true;
      this.m_lblFovVS.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblFovVS.Location = new Point(304, 390);
      this.m_lblFovVS.Name = "m_lblFovVS";
      this.m_lblFovVS.Size = new Size(17, 12);
      this.m_lblFovVS.TabIndex = 17;
      this.m_lblFovVS.Text = "Vertical";
      this.m_lblFovVS.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
      // 
      // m_lblValFovVS
      // 
      this.m_lblValFovVS.AutoSize = true;
      this.m_lblValFovVS.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
      this.m_lblValFovVS.Location = new Point(344, 414);
      this.m_lblValFovVS.Name = "m_lblValFovVS";
      this.m_lblValFovVS.Size = new Size(0, 12);
      this.m_lblValFovVS.TabIndex = 34;
      this.m_lblValFovVS.Text = "0";
      this.m_lblValFovVS.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
      // 
      //m_pbCopyS
      //
      this.m_pbCopyS.Image = VPTool.Properties.Resources.copy;
      this.m_pbCopyS.SizeMode = PictureBoxSizeMode.CenterImage;
      this.m_pbCopyS.Location = new Point(195, 119);
      this.m_pbCopyS.Name = "m_pbCopyS";
      this.m_pbCopyS.Size = new Size(22, 22);
      this.m_pbCopyS.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverM);
      this.m_pbCopyS.TabIndex = 39;
      this.m_pbCopyS.TabStop = false;
      //
      //m_pbDivider1S
      //
      this.m_pbDivider1S.Image = VPTool.Properties.Resources.Divider;
      this.m_pbDivider1S.Location = new Point(44, 238);
      this.m_pbDivider1S.Name = "m_pbDivider1S";
      this.m_pbDivider1S.Size = new Size(533, 1);
      this.m_pbDivider1S.TabIndex = 40;
      this.m_pbDivider1S.TabStop = false;

      //
      //m_pbDivider2S
      //
      this.m_pbDivider2S.Image = VPTool.Properties.Resources.Divider;
      this.m_pbDivider2S.Location = new Point(44, 334);
      this.m_pbDivider2S.Name = "m_pbDivider2S";
      this.m_pbDivider2S.Size = new Size(533, 1);
      this.m_pbDivider2S.TabIndex = 41;
      this.m_pbDivider2S.TabStop = false;

      //
      //m_pbDivider3S
      //
      this.m_pbDivider3S.Image = VPTool.Properties.Resources.Divider;
      this.m_pbDivider3S.Location = new Point(44, 334);
      this.m_pbDivider3S.Name = "m_pbDivider3S";
      this.m_pbDivider3S.Size = new Size(533, 1);
      this.m_pbDivider3S.TabIndex = 41;
      this.m_pbDivider3S.TabStop = false;

      //
      //m_pbDivider4S
      //
      this.m_pbDivider4S.Image = VPTool.Properties.Resources.Divider;
      this.m_pbDivider4S.Location = new Point(44, 334);
      this.m_pbDivider4S.Name = "m_pbDivider4";
      this.m_pbDivider4S.Size = new Size(533, 1);
      this.m_pbDivider4S.TabIndex = 41;
      this.m_pbDivider4S.TabStop = false;

      //
      //m_pbDivider5S
      //
      this.m_pbDivider5S.Image = VPTool.Properties.Resources.Divider;
      this.m_pbDivider5S.Location = new Point(44, 334);
      this.m_pbDivider5S.Name = "m_pbDivider5S";
      this.m_pbDivider5S.Size = new Size(533, 1);
      this.m_pbDivider5S.TabIndex = 41;
      this.m_pbDivider5S.TabStop = false;

      //
      //m_pbClose
      //
      this.m_pbClose.Image = VPTool.Properties.Resources.close20x20;

      this.m_pbClose.Location = new Point(160, 500);
      this.m_pbClose.Name = "m_pbClose";
      this.m_pbClose.Size = new Size(20, 20);
      this.m_pbClose.TabIndex = 35;
      this.m_pbClose.MouseHover += new EventHandler(this.M_pbClose_MouseHover);
      this.m_pbClose.MouseDown += new MouseEventHandler(this.M_pbClose_MouseDown);
      this.m_pbClose.MouseUp += new MouseEventHandler(this.M_pbClose_MouseUp);
      this.m_pbClose.MouseLeave += new EventHandler(this.M_pbClose_MouseLeave);
      this.m_pbClose.Click += new EventHandler(this.m_btnClose_Click);
      this.m_pbClose.SizeMode = PictureBoxSizeMode.CenterImage;

      // 
      // m_btnExportAs
      // 
      this.m_btnExportAs.ForeColor = System.Drawing.ColorTranslator.FromHtml("#212A39");
      this.m_btnExportAs.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.m_btnExportAs.Location = new Point(325, 500);
      this.m_btnExportAs.Name = "m_btnExportAs";
      this.m_btnExportAs.Size = new Size(125, 36);
      this.m_btnExportAs.TabIndex = 36;
      this.m_btnExportAs.Text = "Export as...";
      this.m_btnExportAs.Click += new EventHandler(this.m_btnExport_Click);
      this.m_btnExportAs.Font = new Font(CsFont.PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);
      
      // 
      // m_lblCaliHistory
      // 
      this.m_lblCaliHistory.AutoSize = true;
      this.m_lblCaliHistory.ForeColor = Color.White;
      this.m_lblCaliHistory.Location = new Point(147, 62);
      this.m_lblCaliHistory.Name = "m_lblCaliHistory";
      this.m_lblCaliHistory.Size = new Size(320, 24);
      this.m_lblCaliHistory.TabIndex = 38;
      this.m_lblCaliHistory.Text = "Calibration history";
      this.m_lblCaliHistory.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 18, GraphicsUnit.Pixel);

      // 
      // m_pnlLeftBase
      // 
      this.m_pnlLeftBase.Location = new Point(0, 0);
      this.m_pnlLeftBase.Name = "m_pnlLeftBase";
      this.m_pnlLeftBase.Size = new System.Drawing.Size(210, 508);
      this.m_pnlLeftBase.TabIndex = 1;

      // 
      // m_pnlLeftFiles
      // 
      this.m_pnlLeftFiles.Location = new Point(0, 0);
      this.m_pnlLeftFiles.Name = "m_pnlLeftFiles";
      this.m_pnlLeftFiles.Size = new System.Drawing.Size(210, 508);
      this.m_pnlLeftFiles.TabIndex = 1;
      // 
      // m_pnlResultDataSingle
      //
      this.m_pnlResultDataSingle.BorderStyle = BorderStyle.None;
      this.m_pnlResultDataSingle.Dock = DockStyle.None;
      this.m_pnlResultDataSingle.Location = new Point(15, 9);
      this.m_pnlResultDataSingle.Name = "m_pnlResultDataSingle";
      this.m_pnlResultDataSingle.Size = new System.Drawing.Size(155, 15);
      this.m_pnlResultDataSingle.TabIndex = 0;
      this.m_pnlResultDataSingle.BackColor = ColorTranslator.FromHtml("#364356");
      this.m_pnlResultDataSingle.AutoScroll = false;
      this.m_pnlResultDataSingle.Paint += new PaintEventHandler(this.M_pnlResultDataSingle_Paint);
      //
      // PanelRightData multi layout
      //
      this.m_pnlResultDataMulti.BorderStyle = BorderStyle.None;
      this.m_pnlResultDataMulti.Dock = DockStyle.None;
      this.m_pnlResultDataMulti.Location = new Point(15, 9);
      this.m_pnlResultDataMulti.Name = "m_pnlResultDataMulti";
      this.m_pnlResultDataMulti.Size = new System.Drawing.Size(155, 15);
      this.m_pnlResultDataMulti.TabIndex = 0;
      this.m_pnlResultDataMulti.BackColor = ColorTranslator.FromHtml("#364356");
      this.m_pnlResultDataMulti.AutoScroll = false;
      this.m_pnlResultDataMulti.Paint += new PaintEventHandler(this.M_pnlResultDataMulti_Paint);

      // 
      // pgCalibrationHistory
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(597, 570);
      this.ControlBox = false;
      this.Controls.Add(this.m_pnlLeftBase);
      this.m_CtrlBass.PnlDataBass.Controls.Add(this.m_pnlResultDataMulti);
      this.m_CtrlBass.PnlDataBass.Controls.Add(this.m_pnlResultDataSingle);
      this.m_CtrlBass.PnlDataBass.Controls.Add(this.m_pnlFocusMapping);
      
      this.m_pnlLeftBase.PnlDataBass.Controls.Add(this.m_pnlLeftFiles);
      this.Controls.Add(this.m_lblCaliHistory);
      this.Controls.Add(this.m_pbClose);
      this.Controls.Add(this.m_btnExportAs);
      this.Controls.Add(this.m_lblContent);
      this.Controls.Add(this.m_pbTrashCan);
      
      // PanelRightDataMulti Ctrl
      this.m_pnlResultDataMulti.Controls.Add(this.m_pbDivider5M);
      this.m_pnlResultDataMulti.Controls.Add(this.m_pbDivider4M);
      this.m_pnlResultDataMulti.Controls.Add(this.m_pbDivider3M);
      this.m_pnlResultDataMulti.Controls.Add(this.m_pbDivider2M);
      this.m_pnlResultDataMulti.Controls.Add(this.m_pbDivider1M);
      this.m_pnlResultDataMulti.Controls.Add(this.m_pbCopyM);
      this.m_pnlResultDataMulti.Controls.Add(this.m_lblFovM);
      this.m_pnlResultDataMulti.Controls.Add(this.m_lblValFovVM);
      this.m_pnlResultDataMulti.Controls.Add(this.m_lblFovVM);
      this.m_pnlResultDataMulti.Controls.Add(this.m_lblValFovHM);
      this.m_pnlResultDataMulti.Controls.Add(this.m_lblFovHM);
      this.m_pnlResultDataMulti.Controls.Add(this.m_lblValP2M);
      this.m_pnlResultDataMulti.Controls.Add(this.m_lblValP1M);
      this.m_pnlResultDataMulti.Controls.Add(this.m_lblValK3M);
      this.m_pnlResultDataMulti.Controls.Add(this.m_lblValK2M);
      this.m_pnlResultDataMulti.Controls.Add(this.m_lblValK1M);
      this.m_pnlResultDataMulti.Controls.Add(this.m_lblValCyM);
      this.m_pnlResultDataMulti.Controls.Add(this.m_lblValCxM);
      this.m_pnlResultDataMulti.Controls.Add(this.m_lblValFyM);
      this.m_pnlResultDataMulti.Controls.Add(this.m_lblValFxM);
      this.m_pnlResultDataMulti.Controls.Add(this.m_lblValZM);
      this.m_pnlResultDataMulti.Controls.Add(this.m_lblValYM);
      this.m_pnlResultDataMulti.Controls.Add(this.m_lblValXM);
      this.m_pnlResultDataMulti.Controls.Add(this.m_lblValRZM);
      this.m_pnlResultDataMulti.Controls.Add(this.m_lblValRYM);
      this.m_pnlResultDataMulti.Controls.Add(this.m_lblValRXM);
      this.m_pnlResultDataMulti.Controls.Add(this.m_lblK3M);
      this.m_pnlResultDataMulti.Controls.Add(this.m_lblP2M);
      this.m_pnlResultDataMulti.Controls.Add(this.m_lblP1M);
      this.m_pnlResultDataMulti.Controls.Add(this.m_lblK2M);
      this.m_pnlResultDataMulti.Controls.Add(this.m_lblK1M);
      this.m_pnlResultDataMulti.Controls.Add(this.m_lblDistortM);
      this.m_pnlResultDataMulti.Controls.Add(this.m_lblCyM);
      this.m_pnlResultDataMulti.Controls.Add(this.m_lblCxM);
      this.m_pnlResultDataMulti.Controls.Add(this.m_lblICM);
      this.m_pnlResultDataMulti.Controls.Add(this.m_lblFyM);
      this.m_pnlResultDataMulti.Controls.Add(this.m_lblFxM);
      this.m_pnlResultDataMulti.Controls.Add(this.m_lblFLM);
      this.m_pnlResultDataMulti.Controls.Add(this.m_lblZM);
      this.m_pnlResultDataMulti.Controls.Add(this.m_lblYM);
      this.m_pnlResultDataMulti.Controls.Add(this.m_lblXM);
      this.m_pnlResultDataMulti.Controls.Add(this.m_lblTranslationM);
      this.m_pnlResultDataMulti.Controls.Add(this.m_lblRZM);
      this.m_pnlResultDataMulti.Controls.Add(this.m_lblRYM);
      this.m_pnlResultDataMulti.Controls.Add(this.m_lblRXM);
      this.m_pnlResultDataMulti.Controls.Add(this.m_lblEncoderM);
      this.m_pnlResultDataMulti.Controls.Add(this.m_lblFocusM);
      this.m_pnlResultDataMulti.Controls.Add(this.m_lblValFocusM);
      this.m_pnlResultDataMulti.Controls.Add(this.m_lblZoomM);
      this.m_pnlResultDataMulti.Controls.Add(this.m_lblValZoomM);
      this.m_pnlResultDataMulti.Controls.Add(this.m_lblValFmmM);
      this.m_pnlResultDataMulti.Controls.Add(this.m_lblFmmM);

      // Panel Right Data Single Ctrl

      this.m_pnlResultDataSingle.Controls.Add(this.m_pbDivider5S);
      this.m_pnlResultDataSingle.Controls.Add(this.m_pbDivider4S);
      this.m_pnlResultDataSingle.Controls.Add(this.m_pbDivider3S);
      this.m_pnlResultDataSingle.Controls.Add(this.m_pbDivider2S);
      this.m_pnlResultDataSingle.Controls.Add(this.m_pbCopyS);
      this.m_pnlResultDataSingle.Controls.Add(this.m_lblFovS);
      this.m_pnlResultDataSingle.Controls.Add(this.m_lblValFovVS);
      this.m_pnlResultDataSingle.Controls.Add(this.m_lblFovVS);
      this.m_pnlResultDataSingle.Controls.Add(this.m_lblValFovHS);
      this.m_pnlResultDataSingle.Controls.Add(this.m_lblFovHS);
      this.m_pnlResultDataSingle.Controls.Add(this.m_lblValP2S);
      this.m_pnlResultDataSingle.Controls.Add(this.m_lblValP1S);
      this.m_pnlResultDataSingle.Controls.Add(this.m_lblValK3S);
      this.m_pnlResultDataSingle.Controls.Add(this.m_lblValK2S);
      this.m_pnlResultDataSingle.Controls.Add(this.m_lblValK1S);
      this.m_pnlResultDataSingle.Controls.Add(this.m_lblValCyS);
      this.m_pnlResultDataSingle.Controls.Add(this.m_lblValCxS);
      this.m_pnlResultDataSingle.Controls.Add(this.m_lblValFyS);
      this.m_pnlResultDataSingle.Controls.Add(this.m_lblValFxS);
      this.m_pnlResultDataSingle.Controls.Add(this.m_lblValZS);
      this.m_pnlResultDataSingle.Controls.Add(this.m_lblValYS);
      this.m_pnlResultDataSingle.Controls.Add(this.m_lblValXS);
      this.m_pnlResultDataSingle.Controls.Add(this.m_lblValRZS);
      this.m_pnlResultDataSingle.Controls.Add(this.m_lblValRYS);
      this.m_pnlResultDataSingle.Controls.Add(this.m_lblValRXS);
      this.m_pnlResultDataSingle.Controls.Add(this.m_lblK3S);
      this.m_pnlResultDataSingle.Controls.Add(this.m_lblP2S);
      this.m_pnlResultDataSingle.Controls.Add(this.m_lblP1S);
      this.m_pnlResultDataSingle.Controls.Add(this.m_lblK2S);
      this.m_pnlResultDataSingle.Controls.Add(this.m_lblK1S);
      this.m_pnlResultDataSingle.Controls.Add(this.m_lblDistortS);
      this.m_pnlResultDataSingle.Controls.Add(this.m_lblCyS);
      this.m_pnlResultDataSingle.Controls.Add(this.m_lblCxS);
      this.m_pnlResultDataSingle.Controls.Add(this.m_lblICS);
      this.m_pnlResultDataSingle.Controls.Add(this.m_lblFyS);
      this.m_pnlResultDataSingle.Controls.Add(this.m_lblFxS);
      this.m_pnlResultDataSingle.Controls.Add(this.m_lblFLS);
      this.m_pnlResultDataSingle.Controls.Add(this.m_lblZS);
      this.m_pnlResultDataSingle.Controls.Add(this.m_lblYS);
      this.m_pnlResultDataSingle.Controls.Add(this.m_lblXS);
      this.m_pnlResultDataSingle.Controls.Add(this.m_lblTranslationS);
      this.m_pnlResultDataSingle.Controls.Add(this.m_lblRZS);
      this.m_pnlResultDataSingle.Controls.Add(this.m_lblRYS);
      this.m_pnlResultDataSingle.Controls.Add(this.m_lblRXS);
      this.m_pnlResultDataSingle.Controls.Add(this.m_lblFmmS);
      this.m_pnlResultDataSingle.Controls.Add(this.m_lblValFmmS);

      this.Controls.Add(this.m_CtrlBass);
      this.FormBorderStyle = FormBorderStyle.None;
      this.Name = "pgCalibrationHistory";
      this.Load += new EventHandler(this.pgCalibrationHistory_Load);
      ((System.ComponentModel.ISupportInitialize)(this.m_pbCopyM)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_pbDivider1M)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_pbDivider2M)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_pbDivider3M)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_pbDivider4M)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_pbDivider5M)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_pbCopyS)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_pbDivider1S)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_pbDivider2S)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_pbDivider3S)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_pbDivider4S)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_pbDivider5S)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
