/*
 * Builds a borderless calibration-history window. A left column lists saved result files, newest
 * first, grouped under date headers. The right side holds two parallel sets of value labels, one
 * suffixed M and one S. The constructor runs initForm, initRightPanel and initLeftPanel in that
 * order, then starts a 100 ms UI timer and two background tasks, and publishes the window handle
 * through Program.m_ctrl.m_handleCalibPg. initLeftPanel turns the timestamp that follows
 * m_sOriginResultTitle in each file name into list labels and preselects the newest record through
 * loadRightPnl. Rounded corners come from Gdi32 CreateRoundRectRgn regions applied to the form and
 * several panels.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using CsView;
using CsFont;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;

using VPTool.Properties;

namespace VPTool
{
    public partial class pgCalibrationHistory : Form
    {
        private bool m_bDrag = false;
        private bool m_bRhHover = false;
        private bool m_bLfHover = false;

        private bool m_bShowCopied = false;
        private int m_nExtraArea = 0;

        /// <summary>
        /// One shared width: it sets the width of m_pnlAddLensData and the minimum width of
        /// m_pnlResultDataMulti, so changing it resizes both.
        /// </summary>
        private int m_nFileNameBtnW = 548;

        private int m_nPnlCmbList_nT = 4;

        private double m_dPnlMovement = 0;
        private double m_dBarMovement = 0;
        private Point m_ptStartPoint = new Point(0, 0);
        private Point m_ptRhHover = new Point();
        private Point m_ptLfHover = new Point();
        /// <summary>
        /// Colour fields hold HTML hex strings and are parsed with ColorTranslator.FromHtml only
        /// where they are applied, not here.
        /// </summary>
        private string m_sColorSelectedM = "#2A3649";
        private string m_sColorSelectedS = "#2A3649";

        /// <summary>
        /// Also used as the form's back colour and as the export icon's background, so the icon
        /// sits flush on the form.
        /// </summary>
        private string m_sRhColorBackgroundM = "#212A39";
        private string m_sRhDataColorBackgroundM = "#364356";

        private string m_sRhColorBackgroundS = "#364356";
        private string m_sRhDataColorBackgroundS = "#364356";

        private string m_sLfColorBackground = "#2A3649";
        private string m_sRhColorHoverM = "#4B596C";
        private string m_sRhColorHoverS = "#4B596C";
        private string m_sLfColorHover = "#364356";

        private System.Windows.Forms.Timer m_tmr = new System.Windows.Forms.Timer();

        /// <summary>
        /// The M and S copies of the "Copied to clipboard" toast; their panels start hidden.
        /// </summary>
        private Label m_lblCopiedM = new Label();
        private Label m_lblCopiedS = new Label();
        private Panel m_pnlCopiedM = new Panel();
        private Panel m_pnlCopiedS = new Panel();

        /// <summary>
        /// A 4 by 22 marker placed beside the selected time label in the left list; it is brought
        /// to front once the list is built so the labels do not cover it.
        /// </summary>
        private Label m_lblSelectedBlueBar = new Label();
        /// <summary>
        /// Label currently highlighted in white; initLeftPanel points it at the newest time label.
        /// </summary>
        private Label m_lblSelectedItem = new Label();

        private EnComponetStatus m_enRhLblStatus = EnComponetStatus.Norm;
        private EnComponetStatus m_enLfLblStatus = EnComponetStatus.Norm;

        private DateTime m_dtShowCopied = new DateTime();

        private string m_sMultiLensContent = "calibrations have been performed. Expand an item to view calibration details.";

        /// <summary>
        /// Full paths of the files in the result folder, sorted ordinally and then reversed, so
        /// index 0 is the name that sorts last.
        /// </summary>
        private string[] m_lsFileEntries;
        /// <summary>
        /// Holds both date headers and time labels in display order; a time label's Name is its
        /// file path, and a header's Name is "day" plus yyMMdd.
        /// </summary>
        private List<Label> m_lsLblFiles = new List<Label>();

        private Panel m_pnlAddLensData = new Panel();

        private PictureBox m_pbExport = new PictureBox();
        private LinkLabel m_lnklblViewInFolder = new LinkLabel();

        private List<SmallPicButton> m_lsBtnFileName = new List<SmallPicButton>();

        private bool m_bPauseThrdZoom = true;
        private bool m_bCollapsedZoom = true;

        private bool m_bReviewMulti = false;

        private bool m_bPauseThrdFocus = true;
        private bool m_bCollapsedFocus = true;

        private bool m_bSelectVideo = false;

        private Task m_taskUpdateBtnUI;

        private string m_sRightPnlBtnSelected = "";

        private Task m_taskUpdateFocusPnl;

        private object m_objSelected;

        private string m_sCopyData = "";

        private Panel m_pnlFocusMapping;

        private Panel m_pnlResultDataSingle;
        private Panel m_pnlResultDataMulti;

        private Label m_lblEulerM;
        private Label m_lblRXM;
        private Label m_lblRYM;
        private Label m_lblRZM;
        private Label m_lblZM;
        private Label m_lblYM;
        private Label m_lblXM;
        private Label m_lblTranslationM;
        private Label m_lblFyM;
        private Label m_lblFxM;
        private Label m_lblFLM;
        private Label m_lblCyM;
        private Label m_lblCxM;
        private Label m_lblICM;
        private Label m_lblK2M;
        private Label m_lblK1M;
        private Label m_lblDistortM;
        private Label m_lblP2M;
        private Label m_lblP1M;
        private Label m_lblK3M;

        private Label m_lblValRXM;
        private Label m_lblValRYM;
        private Label m_lblValRZM;
        private Label m_lblValXM;
        private Label m_lblValYM;
        private Label m_lblValZM;

        private Label m_lblValFxM;
        private Label m_lblValFyM;
        private Label m_lblValCxM;
        private Label m_lblValCyM;
        private Label m_lblValK1M;
        private Label m_lblValK2M;
        private Label m_lblValK3M;
        private Label m_lblValP1M;
        private Label m_lblValP2M;

        private Label m_lblFovM;
        private Label m_lblFovHM;
        private Label m_lblValFovHM;
        private Label m_lblFovVM;
        private Label m_lblValFovVM;

        private Label m_lblEncoderM;
        private Label m_lblFocusM;
        private Label m_lblValFocusM;
        private Label m_lblZoomM;
        private Label m_lblValZoomM;
        private Label m_lblFmmM;
        private Label m_lblValFmmM;

        private PictureBox m_pbCopyM;

        private PictureBox m_pbDivider1M;
        private PictureBox m_pbDivider2M;
        private PictureBox m_pbDivider3M;
        private PictureBox m_pbDivider4M;
        private PictureBox m_pbDivider5M;

        private Label m_lblEulerS;
        private Label m_lblRXS;
        private Label m_lblRYS;
        private Label m_lblRZS;
        private Label m_lblZS;
        private Label m_lblYS;
        private Label m_lblXS;
        private Label m_lblTranslationS;
        private Label m_lblFyS;
        private Label m_lblFxS;
        private Label m_lblFLS;
        private Label m_lblCyS;
        private Label m_lblCxS;
        private Label m_lblICS;
        private Label m_lblK2S;
        private Label m_lblK1S;
        private Label m_lblDistortS;
        private Label m_lblP2S;
        private Label m_lblP1S;
        private Label m_lblK3S;

        private Label m_lblValRXS;
        private Label m_lblValRYS;
        private Label m_lblValRZS;
        private Label m_lblValXS;
        private Label m_lblValYS;
        private Label m_lblValZS;

        private Label m_lblValFxS;
        private Label m_lblValFyS;
        private Label m_lblValCxS;
        private Label m_lblValCyS;
        private Label m_lblValK1S;
        private Label m_lblValK2S;
        private Label m_lblValK3S;
        private Label m_lblValP1S;
        private Label m_lblValP2S;

        private Label m_lblFovS;
        private Label m_lblFovHS;
        private Label m_lblValFovHS;
        private Label m_lblFovVS;
        private Label m_lblValFovVS;

        private Label m_lblEncoderS;
        private Label m_lblFocusS;
        private Label m_lblValFocusS;
        private Label m_lblZoomS;
        private Label m_lblValZoomS;
        private Label m_lblFmmS;
        private Label m_lblValFmmS;

        private PictureBox m_pbCopyS;

        private PictureBox m_pbDivider1S;
        private PictureBox m_pbDivider2S;
        private PictureBox m_pbDivider3S;
        private PictureBox m_pbDivider4S;
        private PictureBox m_pbDivider5S;

        private Panel m_pnlLeftFiles;

        private CustomScrollArea m_pnlLeftBase;
        private CustomScrollArea m_CtrlBass;

        private Label m_lblContent;
        private PictureBox m_pbClose;
        private VPPrimaryBtn m_btnExportAs;
        private Label m_lblCaliHistory;
        private PictureBox m_pbTrashCan;
        private Label m_lblInputFocus;
        private Label m_lblEncoderFMapping;

        private System.ComponentModel.IContainer components = null;

        public pgCalibrationHistory(bool bSelectVideo)
        {
            m_bSelectVideo = bSelectVideo;
            InitializeComponent();
            // Order matters: initForm sets the client size and border, and initLeftPanel reads
            // this.Height for its column heights.
            initForm();
            initRightPanel();
            initLeftPanel();

            // A WinForms timer, so M_tmrStatus_Tick runs on the UI thread every 100 ms.
            m_tmr = new System.Windows.Forms.Timer();
            m_tmr.Tick += new EventHandler(M_tmrStatus_Tick);
            m_tmr.Interval = 100;
            m_tmr.Start();

            // Reading Handle forces the native window to be created if it does not exist yet, so
            // the stored handle refers to a real window.
            Program.m_ctrl.m_handleCalibPg = this.Handle;

            m_pnlResultDataMulti.MinimumSize = new Size(m_nFileNameBtnW, 0);

            // Task.Factory.StartNew runs both methods on thread-pool threads; they are started
            // last, so every control and field set above already exists when they begin.
            m_taskUpdateBtnUI = Task.Factory.StartNew(() => threadUpdateBtnLs());
            m_taskUpdateFocusPnl = Task.Factory.StartNew(() => threadUpdateFocusPnl());
        }

        //test export focuse mapping table
        private void testOK()
        {
            // Fills the shared Program.m_ctrl.m_lsMappingTbl through seven Add calls with fixed
            // input and mapping texts.
            strEncoderMappingTbl m_btnTemp = new strEncoderMappingTbl();

            m_btnTemp.m_lblInput = new Label();
            m_btnTemp.m_lblInput.Text = "0.1";

            // Only this first entry's labels get font family 2 at 16 px, left-middle alignment and
            // a white fore colour; the later entries set Text only.
            m_btnTemp.m_lblInput.Font = new Font(PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);
            m_btnTemp.m_lblInput.TextAlign = ContentAlignment.MiddleLeft;
            m_btnTemp.m_lblInput.ForeColor = ColorTranslator.FromHtml("#FFFFFF");

            m_btnTemp.m_lblMapping = new Label();
            m_btnTemp.m_lblMapping.Text = "4";


            m_btnTemp.m_lblMapping.Font = new Font(PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);
            m_btnTemp.m_lblMapping.TextAlign = ContentAlignment.MiddleLeft;
            m_btnTemp.m_lblMapping.ForeColor = ColorTranslator.FromHtml("#FFFFFF");

            Program.m_ctrl.m_lsMappingTbl.Add(m_btnTemp);

            strEncoderMappingTbl m_btnTemp2 = new strEncoderMappingTbl();

            m_btnTemp2.m_lblInput = new Label();
            m_btnTemp2.m_lblInput.Text = "2.3";

            m_btnTemp2.m_lblMapping = new Label();
            m_btnTemp2.m_lblMapping.Text = "5";

            Program.m_ctrl.m_lsMappingTbl.Add(m_btnTemp2);

            strEncoderMappingTbl m_btnTemp3 = new strEncoderMappingTbl();

            m_btnTemp3.m_lblInput = new Label();
            m_btnTemp3.m_lblInput.Text = "3.7";

            m_btnTemp3.m_lblMapping = new Label();
            m_btnTemp3.m_lblMapping.Text = "8";


            Program.m_ctrl.m_lsMappingTbl.Add(m_btnTemp3);


            m_btnTemp.m_lblInput = new Label();
            m_btnTemp.m_lblInput.Text = "4";

            m_btnTemp.m_lblMapping = new Label();
            m_btnTemp.m_lblMapping.Text = "9";


            Program.m_ctrl.m_lsMappingTbl.Add(m_btnTemp);

            m_btnTemp.m_lblInput = new Label();
            m_btnTemp.m_lblInput.Text = "55";

            m_btnTemp.m_lblMapping = new Label();
            m_btnTemp.m_lblMapping.Text = "500";


            Program.m_ctrl.m_lsMappingTbl.Add(m_btnTemp);

            m_btnTemp.m_lblInput = new Label();
            m_btnTemp.m_lblInput.Text = "23";

            m_btnTemp.m_lblMapping = new Label();
            m_btnTemp.m_lblMapping.Text = "250";


            Program.m_ctrl.m_lsMappingTbl.Add(m_btnTemp);

            m_btnTemp.m_lblInput = new Label();
            m_btnTemp.m_lblInput.Text = "8";

            m_btnTemp.m_lblMapping = new Label();
            m_btnTemp.m_lblMapping.Text = "30";


            Program.m_ctrl.m_lsMappingTbl.Add(m_btnTemp);
        }

        /// <summary>
        /// Returns a GDI region handle for the rectangle from (left, top) to (right, bottom) with
        /// corners rounded by the given ellipse width and height; each caller wraps the result in
        /// Region.FromHrgn.
        /// </summary>
        [DllImport("Gdi32.dll")]
        private static extern IntPtr CreateRoundRectRgn
          (int nLeftRect, int nTopRect,
           int nRightRect, int nBottomRect,
           int nWidthEllipse, int nHeightEillipse);
        private void initForm()
        {
            // Font-based autoscaling against a 6 by 12 base, so the layout scales with the system
            // font.
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(760, 680);
            this.ControlBox = false;
            this.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sRhColorBackgroundM);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Load += new EventHandler(pgCalibrationHistory_Load);
            // Built after the border style is set to None, so the region follows the borderless
            // size; the 5 by 5 ellipse gives small corners.
            this.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, this.Width, this.Height, 5, 5)); // round the corner for the whole form

            // The toast panels are children of the form, not of a sub-panel, so their positions
            // are in form coordinates.
            this.Controls.Add(m_pnlCopiedM);
            this.Controls.Add(m_pnlCopiedS);

            // The form is centered once, during construction. Its owner is set only after that, and
            // without one Windows' CenterToParent centres on the screen (Mono's does nothing).
            CenterToScreen();
        }

        private void initRightPanel()
        {
            // Every M and S value label gets the same 150 by 20 size except the focus and zoom
            // value labels, which are not in this list.
            int nValW = 150, nValH = 20;
            m_lblValRXM.Size = new Size(nValW, nValH);
            m_lblValRYM.Size = new Size(nValW, nValH);
            m_lblValRZM.Size = new Size(nValW, nValH);
            m_lblValXM.Size = new Size(nValW, nValH);
            m_lblValYM.Size = new Size(nValW, nValH);
            m_lblValZM.Size = new Size(nValW, nValH);
            m_lblValFxM.Size = new Size(nValW, nValH);
            m_lblValFyM.Size = new Size(nValW, nValH);
            m_lblValFmmM.Size = new Size(nValW, nValH);
            m_lblValCxM.Size = new Size(nValW, nValH);
            m_lblValCyM.Size = new Size(nValW, nValH);
            m_lblValK1M.Size = new Size(nValW, nValH);
            m_lblValK2M.Size = new Size(nValW, nValH);
            m_lblValP1M.Size = new Size(nValW, nValH);
            m_lblValP2M.Size = new Size(nValW, nValH);
            m_lblValK3M.Size = new Size(nValW, nValH);
            m_lblValFovHM.Size = new Size(nValW, nValH);
            m_lblValFovVM.Size = new Size(nValW, nValH);

            m_lblValRXS.Size = new Size(nValW, nValH);
            m_lblValRYS.Size = new Size(nValW, nValH);
            m_lblValRZS.Size = new Size(nValW, nValH);
            m_lblValXS.Size = new Size(nValW, nValH);
            m_lblValYS.Size = new Size(nValW, nValH);
            m_lblValZS.Size = new Size(nValW, nValH);
            m_lblValFxS.Size = new Size(nValW, nValH);
            m_lblValFyS.Size = new Size(nValW, nValH);
            m_lblValFmmS.Size = new Size(nValW, nValH);
            m_lblValCxS.Size = new Size(nValW, nValH);
            m_lblValCyS.Size = new Size(nValW, nValH);
            m_lblValK1S.Size = new Size(nValW, nValH);
            m_lblValK2S.Size = new Size(nValW, nValH);
            m_lblValP1S.Size = new Size(nValW, nValH);
            m_lblValP2S.Size = new Size(nValW, nValH);
            m_lblValK3S.Size = new Size(nValW, nValH);
            m_lblValFovHS.Size = new Size(nValW, nValH);
            m_lblValFovVS.Size = new Size(nValW, nValH);

            // The 145-wide label sits inside a 150-wide panel of the same back colour, so the
            // panel shows only as a thin edge.
            m_lblCopiedM.Text = "Copied to clipboard";
            m_lblCopiedM.TextAlign = ContentAlignment.TopCenter;
            m_lblCopiedM.Size = new Size(145, 30);
            m_lblCopiedM.Font = new Font(PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            m_lblCopiedM.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
            m_lblCopiedM.BackColor = ColorTranslator.FromHtml("#4B596C");

            m_pnlCopiedM.Visible = false;
            m_pnlCopiedM.Size = new Size(150, 30);
            m_pnlCopiedM.BackColor = ColorTranslator.FromHtml("#4B596C");     // set background color
            // The region is taken from the panel's current Width and Height, so the Size line must
            // run first or the rounding would clip the wrong area.
            m_pnlCopiedM.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, m_pnlCopiedM.Width, m_pnlCopiedM.Height, 5, 5));
            m_pnlCopiedM.Controls.Add(m_lblCopiedM);  // add  label in to panel

            m_lblCopiedS.Text = "Copied to clipboard";
            m_lblCopiedS.TextAlign = ContentAlignment.TopCenter;
            m_lblCopiedS.Size = new Size(145, 30);
            m_lblCopiedS.Font = new Font(PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            m_lblCopiedS.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
            m_lblCopiedS.BackColor = ColorTranslator.FromHtml("#4B596C");

            m_pnlCopiedS.Visible = false;
            m_pnlCopiedS.Size = new Size(150, 30);
            m_pnlCopiedS.BackColor = ColorTranslator.FromHtml("#4B596C");     // set background color
            m_pnlCopiedS.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, m_pnlCopiedS.Width, m_pnlCopiedS.Height, 5, 5));
            m_pnlCopiedS.Controls.Add(m_lblCopiedS);  // add  label in to panel


            // Both copy icons share one set of handlers, so any change to a handler affects the M
            // and S sides alike.
            m_pbCopyM.MouseClick += new MouseEventHandler(M_pbCopy_MouseClick);
            m_pbCopyM.MouseDown += new MouseEventHandler(M_pbCopy_MouseDown);
            m_pbCopyM.MouseUp += new MouseEventHandler(M_pbCopy_MouseUp);
            m_pbCopyM.MouseLeave += new EventHandler(M_pbCopy_MouseLeave);
            m_pbCopyM.MouseHover += new EventHandler(M_pbCopy_MouseHover);

            m_pbCopyS.MouseClick += new MouseEventHandler(M_pbCopy_MouseClick);
            m_pbCopyS.MouseDown += new MouseEventHandler(M_pbCopy_MouseDown);
            m_pbCopyS.MouseUp += new MouseEventHandler(M_pbCopy_MouseUp);
            m_pbCopyS.MouseLeave += new EventHandler(M_pbCopy_MouseLeave);
            m_pbCopyS.MouseHover += new EventHandler(M_pbCopy_MouseHover);


            // The 5 px rounding is fixed to a width of m_nFileNameBtnW by 100; PnlAdd_Paint draws
            // the panel's content.
            m_pnlAddLensData.Size = new Size(m_nFileNameBtnW, 100);
            m_pnlAddLensData.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, m_pnlAddLensData.Width, m_pnlAddLensData.Height, 5, 5));
            m_pnlAddLensData.Paint += new PaintEventHandler(PnlAdd_Paint);

            m_pbExport.Image = Resources.Export;
            m_pbExport.Size = new Size(15, 15);
            m_pbExport.BackColor = ColorTranslator.FromHtml(m_sRhColorBackgroundM);   // set background color
            this.Controls.Add(m_pbExport);

            m_lnklblViewInFolder.Text = "Show in folder";
            m_lnklblViewInFolder.Font = new Font(PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            // The link area is measured from Text, so it spans every character only because Text
            // is set first.
            m_lnklblViewInFolder.LinkArea = new LinkArea(0, m_lnklblViewInFolder.Text.Length);
            m_lnklblViewInFolder.LinkColor = ColorTranslator.FromHtml("#00B3E3");
            m_lnklblViewInFolder.ActiveLinkColor = ColorTranslator.FromHtml("#0589C9");
            m_lnklblViewInFolder.MouseClick += new MouseEventHandler(M_lnklblViewInFolder_MouseClick);
            m_lnklblViewInFolder.MouseHover += new EventHandler(M_lnklblViewInFolder_MouseHover);
            m_lnklblViewInFolder.MouseLeave += new EventHandler(M_lnklblViewInFolder_MouseLeave);
            this.Controls.Add(m_lnklblViewInFolder);
        }

        private void M_lnklblViewInFolder_MouseLeave(object sender, EventArgs e)
        {
            // Restores the normal link colour that the click and hover handlers replace.
            m_lnklblViewInFolder.LinkColor = ColorTranslator.FromHtml("#00B3E3");
        }

        private void M_lnklblViewInFolder_MouseHover(object sender, EventArgs e)
        {
            m_lnklblViewInFolder.LinkColor = ColorTranslator.FromHtml("#33C2E9");
        }

        private void M_lnklblViewInFolder_MouseClick(object sender, MouseEventArgs e)
        {
            // The folder path is m_sSavePath and m_sSaveCalibResult joined by a backslash; if that
            // folder does not exist, the click only recolours the link.
            string path = Program.m_ctrl.m_sSavePath + "\\" + Program.m_ctrl.m_sSaveCalibResult;
            if (Directory.Exists(path))
            {
                // Where no shell opens the folder (Mono), that is logged instead of leaving the
                // click with an exception.
                try { System.Diagnostics.Process.Start(path); }
                catch (Exception ex) { Program.m_ctrl.FormatLine("M_lnklblViewInFolder_MouseClick", ex.ToString()); }
            }
            // Set to the active colour whether or not the folder opened; MouseLeave restores the
            // normal colour.
            m_lnklblViewInFolder.LinkColor = ColorTranslator.FromHtml("#0589C9");
        }

        private void initLeftPanel()
        {
            // The list is built from m_sSavePath and m_sOriginResultDataFolder, and every visible
            // label is positioned here by hand.
            string sPath = Program.m_ctrl.m_sSavePath + "\\" + Program.m_ctrl.m_sOriginResultDataFolder;
            // The sorted FileInfo list is built here, but the entries actually shown come from
            // m_lsFileEntries below. Directory.GetFiles gives no order on every file system, so
            // the names are sorted, which puts the timestamped records oldest first.
            List<FileInfo> result = new DirectoryInfo(sPath).GetFiles().OrderBy(f => f.Name).ToList();
            m_lsFileEntries = Directory.GetFiles(sPath);
            Array.Sort(m_lsFileEntries, StringComparer.Ordinal);
            // After the reversal the newest record comes first, which the date-header logic below
            // depends on.
            Array.Reverse(m_lsFileEntries);

            m_lsLblFiles = new List<Label>();
            // ind_y is the running top offset; each label added moves it down by that label's
            // height.
            int ind_x = 8, ind_y = 8;
            string state = "AM";
            string strData = Program.m_ctrl.m_sOriginResultTitle;
            bool hasCross = false;
            // Starting at the current time means the first dated entry that is earlier than now
            // gets a header.
            DateTime last_day = DateTime.Now;

            for (int i = 0; i < m_lsFileEntries.Length; i++)
            {
                Label label = new Label();
                // d indexes the character just after the last occurrence of the title; if the
                // title is missing, LastIndexOf returns -1 and d becomes strData.Length - 1.
                int d = m_lsFileEntries[i].LastIndexOf(strData) + strData.Length;

                string strTime;
                // MFL records drop 5 trailing characters instead of 4 and set hasCross, which
                // later gives their label the copy icon.
                if (Program.m_ctrl.readOriginDataIsMFL(m_lsFileEntries[i]) == enSFLMFL.MFL)
                {
                    strTime = m_lsFileEntries[i].Substring(d, m_lsFileEntries[i].Length - d - 5);
                    hasCross = true;
                }
                else
                {
                    strTime = m_lsFileEntries[i].Substring(d, m_lsFileEntries[i].Length - d - 4);
                    hasCross = false;
                }

                DateTime this_day = new DateTime();
                // The 10 characters after the title must parse as a date; an entry that fails to
                // parse gets no label at all.
                if (DateTime.TryParse(m_lsFileEntries[i].Substring(d, 10), out this_day))
                {
                    // Skips the date and one separator character and stops 4 characters before the
                    // end, so the hour is in characters 0-1 and the minutes are in characters 3-4.
                    string shortTime = m_lsFileEntries[i].Substring(d + 11, m_lsFileEntries[i].Length - d - 4 - 11);

                    // A header is added only when this date is strictly earlier than the last one,
                    // so consecutive files from the same day share one header, and a file dated
                    // after now gets none.
                    if (DateTime.Compare(last_day, this_day) > 0)
                    {
                        label.Name = "day" + this_day.ToString("yyMMdd");
                        label.Text = this_day.ToString("yyyy-MM-dd");
                        label.BackColor = ColorTranslator.FromHtml(m_sLfColorBackground);     // set backColor
                        label.ForeColor = ColorTranslator.FromHtml("#6E7C8E");
                        label.Font = new Font(PrivateFont.pfc.Families[0], 12, GraphicsUnit.Pixel);
                        label.Size = new Size(134 - 20, 40);            // set label-size
                        ind_x = 8;
                        label.Location = new Point(ind_x, ind_y);
                        label.TextAlign = ContentAlignment.BottomCenter;
                        label.AutoSize = false;
                        // The panel height grows with each label so that the scroll area can later
                        // measure the full list.
                        ind_y += label.Height;
                        m_pnlLeftFiles.Size = new Size(134, ind_y);
                        m_pnlLeftFiles.Controls.Add(label);            // add label in to panel
                        last_day = this_day;

                        m_lsLblFiles.Add(label);
                    }

                    // Converts to a 12-hour clock: hour 00 stays 0 AM, 12 stays 12 PM, and 14
                    // becomes 2 PM, so hour text "14" with minutes "05" shows as "    2:05 PM".
                    int h = Convert.ToInt32(shortTime.Substring(0, 2));
                    if (h >= 12)
                    {
                        if (h != 12) h -= 12;
                        state = "PM";
                    }
                    else
                    {
                        state = "AM";
                    }

                    // A fresh SmallPicLabel so that an image can be set; its Name keeps the full
                    // file path for the click handler.
                    label = new SmallPicLabel();
                    label.Name = m_lsFileEntries[i];
                    label.Text = "    " + h.ToString() + ":" + shortTime.Substring(3, 2) + " " + state;
                    label.BackColor = ColorTranslator.FromHtml(m_sLfColorBackground);     // set backColor
                    label.ForeColor = ColorTranslator.FromHtml("#B6C3D6");
                    label.Font = new Font(PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
                    label.Size = new Size(134 - 32, 32);            // set label-size
                    // Time labels are indented to x 20 and are 102 wide, while headers sit at x 8
                    // and are 114 wide.
                    ind_x = 20;
                    label.Location = new Point(ind_x, ind_y);
                    label.TextAlign = ContentAlignment.MiddleLeft;
                    label.AutoSize = false;
                    label.MouseHover += new EventHandler(lsLblFiles_MouseHover);
                    label.MouseLeave += new EventHandler(lsLblFiles_MouseLeave);
                    label.MouseClick += new MouseEventHandler(lsLblFiles_MouseClick);
                    if (hasCross)
                    {
                        label.Image = Resources.copy;
                    }

                    ind_y += label.Height;
                    m_pnlLeftFiles.Size = new Size(134, ind_y);
                    m_pnlLeftFiles.Controls.Add(label);            // add label in to panel
                    m_lsLblFiles.Add(label);
                }
            }
            // When the newest file gets a header, index 0 is that header and index 1 is its time
            // label, so the newest record is loaded, highlighted and marked.
            if (m_lsLblFiles.Count > 1)
            {
                loadRightPnl(m_lsLblFiles[1].Name);
                m_lsLblFiles[1].ForeColor = ColorTranslator.FromHtml("#FFFFFF");
                m_lblSelectedItem = m_lsLblFiles[1];
            }

            m_lblSelectedBlueBar.Size = new Size(4, 22);
            m_lblSelectedBlueBar.BackColor = ColorTranslator.FromHtml("#00B3E3");
            if (m_lsLblFiles.Count > 1)
                m_lblSelectedBlueBar.Location = new Point(m_lsLblFiles[1].Location.X + 4, m_lsLblFiles[1].Location.Y + 4);
            m_pnlLeftFiles.Controls.Add(m_lblSelectedBlueBar);

            m_pnlLeftFiles.BackColor = ColorTranslator.FromHtml(m_sLfColorBackground);       // set background color
            m_pnlLeftFiles.Location = new Point(0, 0);
            // The minimum height equals the form height, so a short list still fills the whole
            // column.
            m_pnlLeftFiles.MinimumSize = new Size(134, this.Height);
            // Adds 4 px of bottom padding below the last label.
            m_pnlLeftFiles.Size = new Size(134, m_pnlLeftFiles.Height + 4);
            // The region is 100 px wider than the panel, so the right-hand rounded corners fall
            // outside it and only the left corners appear rounded.
            m_pnlLeftFiles.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, m_pnlLeftFiles.Width + 100, m_pnlLeftFiles.Height, 5, 5));

            // set base panel value
            m_pnlLeftBase.BackColor = ColorTranslator.FromHtml(m_sLfColorBackground);
            m_pnlLeftBase.Location = new Point(0, 0);
            m_pnlLeftBase.Size = new Size(m_pnlLeftFiles.Width + 8, this.Height);
            // The extra pixel of width likewise pushes the right edge's rounding just past the
            // base panel.
            m_pnlLeftBase.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, m_pnlLeftBase.Width + 1, m_pnlLeftBase.Height, 5, 5));

            // Raised after all list labels are added, because labels added later would otherwise
            // draw over the bar.
            m_lblSelectedBlueBar.BringToFront();

            // ThisSize repeats the base panel's size, and PnlDataBassSize takes the list's full
            // height plus 4, so content taller than the form extends beyond the visible height.
            m_pnlLeftBase.ThisSize = new Size(m_pnlLeftFiles.Width + 8, this.Height);
            m_pnlLeftBase.PnlDataBassSize = new Size(m_pnlLeftBase.Width, m_pnlLeftFiles.Height + 4);
            m_pnlLeftBase.PnlDataBass.Location = new Point(0, 0);
        }
    }
}
