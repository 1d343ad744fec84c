/*
 * Shows a borderless, round-cornered window with camera calibration results. On Load, numbers from
 * the shared Program.m_ctrl lists are written as fixed-point text into value labels. Hovering a
 * value label highlights it, records it as the selected label and moves the shared copy icon to
 * its right edge. Clicking the label or the icon copies the text to the clipboard on a separate
 * STA thread and shows a "Copied to clipboard" panel near the cursor. A 100 ms timer hides the
 * icon once the cursor moves away from the hovered label, and hides the panel after a second.
 * OnResize places every control in a chain of relative offsets, OnPaint draws rounded highlight
 * caps around the selected label, and DefWndProc shows the form when a user-defined window message
 * arrives.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using CsView;
using CsFont;
using CsMod;

//******************************
//* コンプリートウィンドウページ
//******************************

namespace VPTool
{
    /// <summary>
    /// Borderless form that owns all result labels, the copy interaction, dragging by the title
    /// strip and the Close and Export buttons.
    /// </summary>
    public class pgCalibResult : Form
    {
        /// <summary>
        /// Text handed to the clipboard by copyPaste. Each hover handler sets it to the hovered
        /// label's text, and a click on a label sets it again. A click on the icon itself leaves it
        /// as the last hovered label set it.
        /// </summary>
        private String m_sCopyData = "";

        /// <summary>
        /// Caption labels (fixed text set in InitializeComponent) are paired with the value labels
        /// below them; OnResize places each value label to the right of its caption.
        /// </summary>
        private Label m_lblEuler;
        private Label m_lblRX;
        private Label m_lblRY;
        private Label m_lblRZ;
        private Label m_lblZ;
        private Label m_lblY;
        private Label m_lblX;
        private Label m_lblTranslation;
        private Label m_lblFy;
        private Label m_lblFx;
        private Label m_lblFL;
        private Label m_lblCy;
        private Label m_lblCx;
        private Label m_lblIC;
        private Label m_lblK2;
        private Label m_lblK1;
        private Label m_lblDistort;
        private Label m_lblP2;
        private Label m_lblP1;
        private Label m_lblK3;
        /// <summary>
        /// Value labels filled in Load from the Program.m_ctrl lists; every one of them gets hover,
        /// leave, click, down and up handlers so its text can be copied.
        /// </summary>
        private Label m_lblValRX;
        private Label m_lblValRY;
        private Label m_lblValRZ;
        private Label m_lblValX;
        private Label m_lblValY;
        private Label m_lblValZ;
        private Label m_lblValFx;
        private Label m_lblValFy;
        private Label m_lblValCx;
        private Label m_lblValCy;
        private Label m_lblValK1;
        private Label m_lblValK2;
        private Label m_lblValK3;
        private Label m_lblValP1;
        private Label m_lblValP2;

        /// <summary>
        /// Field-of-view heading, captions and values; the value labels start as "0" and keep it if
        /// the FoV list has fewer than two entries.
        /// </summary>
        private Label m_lblFov;
        private Label m_lblFovH;
        private Label m_lblValFovH;
        private Label m_lblFovV;
        private Label m_lblValFovV;

        /// <summary>
        /// Title-strip drag state: the flag is raised on MouseDown and cleared on MouseUp, and the
        /// start point is the cursor position inside the title panel at MouseDown.
        /// </summary>
        private bool m_bDrag = false;
        private Point m_ptStartPoint = new Point(0, 0);

        /// <summary>
        /// Raised by any value-label hover handler; while it is set, the timer compares the cursor
        /// with m_ptHover, the hovered label's top-left corner in form coordinates.
        /// </summary>
        private bool m_bHover = false;
        private Point m_ptHover = new Point();

        /// <summary>
        /// HTML colour strings: m_sColorSelected is used while a mouse button is held,
        /// m_sColorHover while hovering, m_sColorBackground for the normal state and the form
        /// itself.
        /// </summary>
        private string m_sColorSelected = "#2A3649";
        private string m_sColorBackground = "#212A39";
        private string m_sColorHover = "#364356";

        /// <summary>
        /// Replaced by a new Timer in the constructor before any handler is attached, so this first
        /// instance is never started.
        /// </summary>
        private Timer m_tmr = new Timer();

        /// <summary>
        /// Custom button types from CsView; their Click handlers are attached in
        /// InitializeComponent.
        /// </summary>
        private VPSecondaryBtn m_btnClose;
        private VPPrimaryBtn m_btnExportAs;

        /// <summary>
        /// Check-mark image and success caption, centred horizontally by OnResize.
        /// </summary>
        private PictureBox m_pbGreen;
        private Label m_lblCalibSucc;

        /// <summary>
        /// The caption label sits inside the rounded panel; m_bShowCopied and m_dtShowCopied let
        /// the timer hide the panel a second after it appears.
        /// </summary>
        private Label m_lblCopied = new Label();
        private Panel m_pnlCopied = new Panel();
        /// <summary>
        /// One copy icon shared by all value labels; ControlCopyImg moves it next to whichever
        /// label was hovered last.
        /// </summary>
        private PictureBox m_pbCopy;
        private bool m_bShowCopied = false;

        /// <summary>
        /// One-pixel horizontal rules that OnResize places between the result sections.
        /// </summary>
        private PictureBox m_pbDivider1;
        private PictureBox m_pbDivider2;
        private PictureBox m_pbDivider3;

        /// <summary>
        /// Chooses the pen and brush colours in OnPaint; hover handlers set Hover, MouseDown sets
        /// Press, leave handlers set Norm.
        /// </summary>
        private EnComponetStatus m_enLblStatus = EnComponetStatus.Norm;
        /// <summary>
        /// Time the copied panel was shown; compared with DateTime.Now on every timer tick.
        /// </summary>
        private DateTime m_dtShowCopied = new DateTime();

        /// <summary>
        /// The label last hovered or left, stored as the event sender. It stays null until the
        /// first hover or leave, and OnPaint draws nothing while it is null.
        /// </summary>
        private object m_objSelected;

        /// <summary>
        /// Export icon and "View in folder" link. Both are created here rather than in
        /// InitializeComponent, and the constructor adds them to Controls.
        /// </summary>
        private PictureBox m_pbExport = new PictureBox();
        private LinkLabel m_lnklblViewInFolder = new LinkLabel();

        /// <summary>
        /// Strip across the top used as the drag handle in place of a system title bar, since
        /// FormBorderStyle is None.
        /// </summary>
        private Panel m_pnlTitle;
        
        /// <summary>
        /// Container for designer components; it is null here, and Dispose checks for that before
        /// disposing it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        //******************************
        //* コンストラクタ
        //******************************
        public pgCalibResult()
        {
            // Must run first: it creates every control that the following lines style and wire up.
            InitializeComponent();

            m_pbGreen.Image = Properties.Resources.CaliSuccess;
            m_lblCalibSucc.Text = "Calibration successful";

            //--フォーム
            BackColor = ColorTranslator.FromHtml(m_sColorBackground);

            //--タイトルバー
            m_pnlTitle.Location = new Point(0, 0);
            // Width is the 597 px form width set by InitializeComponent, so the drag strip spans
            // the whole top edge at 25 px high.
            m_pnlTitle.Size = new Size(Width, 25);
            m_pnlTitle.BackColor = ColorTranslator.FromHtml(m_sColorBackground);
            // Down, Move and Up together implement dragging the borderless window by this strip.
            m_pnlTitle.MouseMove += new MouseEventHandler(M_pnlTitle_MouseMove);
            m_pnlTitle.MouseDown += new MouseEventHandler(M_pnlTitle_MouseDown);
            m_pnlTitle.MouseUp += new MouseEventHandler(M_pnlTitle_MouseUp);

            // A common 150 x 20 size is requested for every value label. The timer's distance test
            // uses m_lblValRX's size for whichever label is hovered, and ControlCopyImg sizes the
            // icon from m_lblValCx's height.
            int nWidthValue = 150;
            int nHeightValue = 20;
            m_lblValRX.Size = new Size(nWidthValue, nHeightValue);
            m_lblValRY.Size = new Size(nWidthValue, nHeightValue);
            m_lblValRZ.Size = new Size(nWidthValue, nHeightValue);
            m_lblValX.Size = new Size(nWidthValue, nHeightValue);
            m_lblValY.Size = new Size(nWidthValue, nHeightValue);
            m_lblValZ.Size = new Size(nWidthValue, nHeightValue);
            m_lblValFx.Size = new Size(nWidthValue, nHeightValue);
            m_lblValFy.Size = new Size(nWidthValue, nHeightValue);
            m_lblValCx.Size = new Size(nWidthValue, nHeightValue);
            m_lblValCy.Size = new Size(nWidthValue, nHeightValue);
            m_lblValK1.Size = new Size(nWidthValue, nHeightValue);
            m_lblValK2.Size = new Size(nWidthValue, nHeightValue);
            m_lblValP1.Size = new Size(nWidthValue, nHeightValue);
            m_lblValP2.Size = new Size(nWidthValue, nHeightValue);
            m_lblValK3.Size = new Size(nWidthValue, nHeightValue);
            m_lblValFovH.Size = new Size(nWidthValue, nHeightValue);
            m_lblValFovV.Size = new Size(nWidthValue, nHeightValue);

            //--右下に「Copied」を表示するタイマー
            m_tmr = new Timer();
            // Ticks every 100 ms from construction onward. It drives both hiding the copy icon and
            // hiding the copied panel.
            m_tmr.Tick += new EventHandler(M_tmrStatus_Tick);
            m_tmr.Interval = 100;
            m_tmr.Start();

            // The caption is 145 px wide inside a 150 px panel. OnResize places it at (2, 6) in
            // the panel, and M_pbCopy_MouseClick uses its width to centre the panel under the
            // cursor.
            m_lblCopied.Text = "Copied to clipboard";
            m_lblCopied.TextAlign = ContentAlignment.TopCenter;
            m_lblCopied.Size = new Size(145, 30);
            m_lblCopied.Font = new Font(PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            m_lblCopied.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
            m_lblCopied.BackColor = ColorTranslator.FromHtml("#364356");


            // Hidden until the first copy. The Region from CreateRoundRectRgn clips the 150 x 30
            // panel to corners with a 5 px ellipse.
            m_pnlCopied.Visible = false;
            m_pnlCopied.Size = new Size(150, 30);
            m_pnlCopied.BackColor = ColorTranslator.FromHtml("#364356");
            m_pnlCopied.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0,
                m_pnlCopied.Width, m_pnlCopied.Height, 5, 5));
            m_pnlCopied.Controls.Add(m_lblCopied);

            // Down, Up, Hover and Leave swap the icon and the selected label between the press,
            // hover and normal colours. Click copies m_sCopyData.
            m_pbCopy.MouseClick += new MouseEventHandler(M_pbCopy_MouseClick);
            m_pbCopy.MouseDown += new MouseEventHandler(M_pbCopy_MouseDown);
            m_pbCopy.MouseUp += new MouseEventHandler(M_pbCopy_MouseUp);
            m_pbCopy.MouseLeave += new EventHandler(M_pbCopy_MouseLeave);
            m_pbCopy.MouseHover += new EventHandler(M_pbCopy_MouseHover);
           
            // 15 x 15 icon drawn on the form background colour, placed by OnResize to the left of
            // the link.
            m_pbExport.Image = Properties.Resources.Export;
            m_pbExport.Size = new Size(15, 15);
            m_pbExport.BackColor = ColorTranslator.FromHtml(m_sColorBackground);

            m_lnklblViewInFolder.Text = "View in folder";
            m_lnklblViewInFolder.Font = new Font(PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            // The LinkArea covers the whole text, so the entire caption acts as one link.
            m_lnklblViewInFolder.LinkArea = new LinkArea(0, m_lnklblViewInFolder.Text.Length);
            m_lnklblViewInFolder.ForeColor = System.Drawing.ColorTranslator.FromHtml("#00B3E3");
            m_lnklblViewInFolder.LinkColor = System.Drawing.ColorTranslator.FromHtml("#00B3E3");
            // Opens the saved-results folder when clicked; see M_lnklblViewInFolder_MouseClick.
            m_lnklblViewInFolder.MouseClick += M_lnklblViewInFolder_MouseClick;

            Controls.Add(m_lnklblViewInFolder);
            Controls.Add(m_pbExport);
            Controls.Add(m_pnlCopied);
            // Sets the final window size, 597 x 670, which overrides the 600 px client height from
            // InitializeComponent.
            Size = new Size(597, 670);
            // Must come after the Size assignment: the rounded region is built from the current
            // Width and Height, so an earlier call would clip the window to the old height.
            Region = Region.FromHrgn(CreateRoundRectRgn(0, 0,
                Width, Height, 5, 5));

            // Reading Handle creates the native window if it does not exist yet. Storing it in the
            // shared controller gives other code a target for the user-defined message that
            // DefWndProc turns into Show().
            Program.m_ctrl.m_handleCalibPg = this.Handle;
        }

        //　Win32API　→　ウィンドウを丸くする
        [System.Runtime.InteropServices.DllImport("Gdi32.dll")]
        private static extern IntPtr CreateRoundRectRgn(
            int nLeftRect, int nTopRect, int nRightRect, int nBottomRect, int nWidthEllipse, int nHeightEillipse);

        //******************************
        //* フォームのロード時
        //******************************
        private void pgCalibResult_Load(object sender, EventArgs e)
        {

            // Each loop walks the list's actual Count and switches on the index. A short list
            // fills only the first labels and leaves the rest unchanged, and entries beyond the
            // handled indices are ignored. For example, a three-entry distortion list sets k1, k2
            // and p1 only. Any exception ends all filling, and labels already set keep their text.
            try
            {
                // Index 0, 1 and 2 of the Euler list go to the labels captioned Yaw, Pitch and
                // Roll.
                for (int i = 0; i < Program.m_ctrl.m_lsRot_Cam_Tc_Euler_list_showResult.Count; i++)
                {
                    switch (i)
                    {
                        // "f15" is fixed-point with 15 decimals, so 1.5 is shown as
                        // 1.500000000000000.
                        case 0: m_lblValRX.Text = Program.m_ctrl.m_lsRot_Cam_Tc_Euler_list_showResult[0].ToString("f15"); break;
                        case 1: m_lblValRY.Text = Program.m_ctrl.m_lsRot_Cam_Tc_Euler_list_showResult[1].ToString("f15"); break;
                        case 2: m_lblValRZ.Text = Program.m_ctrl.m_lsRot_Cam_Tc_Euler_list_showResult[2].ToString("f15"); break;
                    }
                }

                // Translation components 0, 1 and 2 go to the labels captioned Location - X, Y and
                // Z.
                for (int i = 0; i < Program.m_ctrl.m_lsTrans_Cam_Tc_list_showResult.Count; i++)
                {
                    switch (i)
                    {
                        case 0: m_lblValX.Text = Program.m_ctrl.m_lsTrans_Cam_Tc_list_showResult[0].ToString("f15"); break;
                        case 1: m_lblValY.Text = Program.m_ctrl.m_lsTrans_Cam_Tc_list_showResult[1].ToString("f15"); break;
                        case 2: m_lblValZ.Text = Program.m_ctrl.m_lsTrans_Cam_Tc_list_showResult[2].ToString("f15"); break;
                    }
                }

                for (int i = 0; i < Program.m_ctrl.m_lsNorm_Fxy.Count; i++)
                {
                    switch (i)
                    {
                        case 0: m_lblValFx.Text = Program.m_ctrl.m_lsNorm_Fxy[0].ToString("f15"); break;
                        case 1: m_lblValFy.Text = Program.m_ctrl.m_lsNorm_Fxy[1].ToString("f15"); break;
                    }
                }

                for (int i = 0; i < Program.m_ctrl.m_lsNorm_Cxy.Count; i++)
                {
                    switch (i)
                    {
                        case 0: m_lblValCx.Text = Program.m_ctrl.m_lsNorm_Cxy[0].ToString("f15"); break;
                        case 1: m_lblValCy.Text = Program.m_ctrl.m_lsNorm_Cxy[1].ToString("f15"); break;
                    }
                }

                // Distortion order in the list is k1, k2, p1, p2, k3, so index 4 fills k3 and
                // indices 2 and 3 fill p1 and p2.
                for (int i = 0; i < Program.m_ctrl.m_lsDistort.Count; i++)
                {
                    switch (i)
                    {
                        case 0: m_lblValK1.Text = Program.m_ctrl.m_lsDistort[0].ToString("f15"); break;
                        case 1: m_lblValK2.Text = Program.m_ctrl.m_lsDistort[1].ToString("f15"); break;
                        case 2: m_lblValP1.Text = Program.m_ctrl.m_lsDistort[2].ToString("f15"); break;
                        case 3: m_lblValP2.Text = Program.m_ctrl.m_lsDistort[3].ToString("f15"); break;
                        case 4: m_lblValK3.Text = Program.m_ctrl.m_lsDistort[4].ToString("f15"); break;
                    }
                }

                for (int i = 0; i < Program.m_ctrl.m_lsFovHV.Count; i++)
                {
                    switch (i)
                    {
                        // FoV values use "f7", seven decimals, unlike the fifteen used for the
                        // other results.
                        case 0: m_lblValFovH.Text = Program.m_ctrl.m_lsFovHV[0].ToString("f7"); break;
                        case 1: m_lblValFovV.Text = Program.m_ctrl.m_lsFovHV[1].ToString("f7"); break;
                    }
                }
            }
            catch
            {

            }

            // Starts with the copy icon hidden and sent behind the labels until a value label is
            // hovered.
            ControlCopyImg(false);

            //--Copyボタンの表示制御
            m_lblValRX.MouseHover += new EventHandler(M_lblValRX_MouseHover);
            // Every value label gets its own hover handler, the shared leave handler, and the same
            // click, down and up handlers as the copy icon. Clicking the number text copies it
            // just as clicking the icon does. These are attached in Load, so they are added again
            // each time Load runs.
            m_lblValRX.MouseLeave += new EventHandler(M_lblMouseLeave);
            m_lblValRX.MouseClick += new MouseEventHandler(M_pbCopy_MouseClick);
            m_lblValRX.MouseDown += new MouseEventHandler(M_pbCopy_MouseDown);
            m_lblValRX.MouseUp += new MouseEventHandler(M_pbCopy_MouseUp);

            m_lblValRY.MouseHover += new EventHandler(M_lblValRY_MouseHover);
            m_lblValRY.MouseLeave += new EventHandler(M_lblMouseLeave);
            m_lblValRY.MouseClick += new MouseEventHandler(M_pbCopy_MouseClick);
            m_lblValRY.MouseDown += new MouseEventHandler(M_pbCopy_MouseDown);
            m_lblValRY.MouseUp += new MouseEventHandler(M_pbCopy_MouseUp);

            m_lblValRZ.MouseHover += new EventHandler(M_lblValRZ_MouseHover);
            m_lblValRZ.MouseLeave += new EventHandler(M_lblMouseLeave);
            m_lblValRZ.MouseClick += new MouseEventHandler(M_pbCopy_MouseClick);
            m_lblValRZ.MouseDown += new MouseEventHandler(M_pbCopy_MouseDown);
            m_lblValRZ.MouseUp += new MouseEventHandler(M_pbCopy_MouseUp);

            m_lblValX.MouseHover += new EventHandler(M_lblValX_MouseHover);
            m_lblValX.MouseLeave += new EventHandler(M_lblMouseLeave);
            m_lblValX.MouseClick += new MouseEventHandler(M_pbCopy_MouseClick);
            m_lblValX.MouseDown += new MouseEventHandler(M_pbCopy_MouseDown);
            m_lblValX.MouseUp += new MouseEventHandler(M_pbCopy_MouseUp);

            m_lblValY.MouseHover += new EventHandler(M_lblValY_MouseHover);
            m_lblValY.MouseLeave += new EventHandler(M_lblMouseLeave);
            m_lblValY.MouseClick += new MouseEventHandler(M_pbCopy_MouseClick);
            m_lblValY.MouseDown += new MouseEventHandler(M_pbCopy_MouseDown);
            m_lblValY.MouseUp += new MouseEventHandler(M_pbCopy_MouseUp);

            m_lblValZ.MouseHover += new EventHandler(M_lblValZ_MouseHover);
            m_lblValZ.MouseLeave += new EventHandler(M_lblMouseLeave);
            m_lblValZ.MouseClick += new MouseEventHandler(M_pbCopy_MouseClick);
            m_lblValZ.MouseDown += new MouseEventHandler(M_pbCopy_MouseDown);
            m_lblValZ.MouseUp += new MouseEventHandler(M_pbCopy_MouseUp);

            m_lblValFx.MouseHover += new EventHandler(M_lblValFx_MouseHover);
            m_lblValFx.MouseLeave += new EventHandler(M_lblMouseLeave);
            m_lblValFx.MouseClick += new MouseEventHandler(M_pbCopy_MouseClick);
            m_lblValFx.MouseDown += new MouseEventHandler(M_pbCopy_MouseDown);
            m_lblValFx.MouseUp += new MouseEventHandler(M_pbCopy_MouseUp);

            m_lblValFy.MouseHover += new EventHandler(M_lblValFy_MouseHover);
            m_lblValFy.MouseLeave += new EventHandler(M_lblMouseLeave);
            m_lblValFy.MouseClick += new MouseEventHandler(M_pbCopy_MouseClick);
            m_lblValFy.MouseDown += new MouseEventHandler(M_pbCopy_MouseDown);
            m_lblValFy.MouseUp += new MouseEventHandler(M_pbCopy_MouseUp);

            m_lblValCx.MouseHover += new EventHandler(M_lblValCx_MouseHover);
            m_lblValCx.MouseLeave += new EventHandler(M_lblMouseLeave);
            m_lblValCx.MouseClick += new MouseEventHandler(M_pbCopy_MouseClick);
            m_lblValCx.MouseDown += new MouseEventHandler(M_pbCopy_MouseDown);
            m_lblValCx.MouseUp += new MouseEventHandler(M_pbCopy_MouseUp);

            m_lblValCy.MouseHover += new EventHandler(M_lblValCy_MouseHover);
            m_lblValCy.MouseLeave += new EventHandler(M_lblMouseLeave);
            m_lblValCy.MouseClick += new MouseEventHandler(M_pbCopy_MouseClick);
            m_lblValCy.MouseDown += new MouseEventHandler(M_pbCopy_MouseDown);
            m_lblValCy.MouseUp += new MouseEventHandler(M_pbCopy_MouseUp);

            m_lblValK1.MouseHover += new EventHandler(M_lblValK1_MouseHover);
            m_lblValK1.MouseLeave += new EventHandler(M_lblMouseLeave);
            m_lblValK1.MouseClick += new MouseEventHandler(M_pbCopy_MouseClick);
            m_lblValK1.MouseDown += new MouseEventHandler(M_pbCopy_MouseDown);
            m_lblValK1.MouseUp += new MouseEventHandler(M_pbCopy_MouseUp);

            m_lblValK2.MouseHover += new EventHandler(M_lblValK2_MouseHover);
            m_lblValK2.MouseLeave += new EventHandler(M_lblMouseLeave);
            m_lblValK2.MouseClick += new MouseEventHandler(M_pbCopy_MouseClick);
            m_lblValK2.MouseDown += new MouseEventHandler(M_pbCopy_MouseDown);
            m_lblValK2.MouseUp += new MouseEventHandler(M_pbCopy_MouseUp);

            m_lblValK3.MouseHover += new EventHandler(M_lblValK3_MouseHover);
            m_lblValK3.MouseLeave += new EventHandler(M_lblMouseLeave);
            m_lblValK3.MouseClick += new MouseEventHandler(M_pbCopy_MouseClick);
            m_lblValK3.MouseDown += new MouseEventHandler(M_pbCopy_MouseDown);
            m_lblValK3.MouseUp += new MouseEventHandler(M_pbCopy_MouseUp);

            m_lblValP1.MouseHover += new EventHandler(M_lblValP1_MouseHover);
            m_lblValP1.MouseLeave += new EventHandler(M_lblMouseLeave);
            m_lblValP1.MouseClick += new MouseEventHandler(M_pbCopy_MouseClick);
            m_lblValP1.MouseDown += new MouseEventHandler(M_pbCopy_MouseDown);
            m_lblValP1.MouseUp += new MouseEventHandler(M_pbCopy_MouseUp);

            m_lblValP2.MouseHover += new EventHandler(M_lblValP2_MouseHover);
            m_lblValP2.MouseLeave += new EventHandler(M_lblMouseLeave);
            m_lblValP2.MouseClick += new MouseEventHandler(M_pbCopy_MouseClick);
            m_lblValP2.MouseDown += new MouseEventHandler(M_pbCopy_MouseDown);
            m_lblValP2.MouseUp += new MouseEventHandler(M_pbCopy_MouseUp);

            m_lblValFovH.MouseHover += new EventHandler(M_lblValFovH_MouseHover);
            m_lblValFovH.MouseLeave += new EventHandler(M_lblMouseLeave);
            m_lblValFovH.MouseClick += new MouseEventHandler(M_pbCopy_MouseClick);
            m_lblValFovH.MouseDown += new MouseEventHandler(M_pbCopy_MouseDown);
            m_lblValFovH.MouseUp += new MouseEventHandler(M_pbCopy_MouseUp);

            m_lblValFovV.MouseHover += new EventHandler(M_lblValFovV_MouseHover);
            m_lblValFovV.MouseLeave += new EventHandler(M_lblMouseLeave);
            m_lblValFovV.MouseClick += new MouseEventHandler(M_pbCopy_MouseClick);
            m_lblValFovV.MouseDown += new MouseEventHandler(M_pbCopy_MouseDown);
            m_lblValFovV.MouseUp += new MouseEventHandler(M_pbCopy_MouseUp);
        }

        /// <summary>
        /// Builds the folder path from the controller's save path and result subfolder name. The
        /// path is handed to the shell only if that directory exists; otherwise the click does
        /// nothing.
        /// </summary>
        private void M_lnklblViewInFolder_MouseClick(object sender, MouseEventArgs e)
        {
            string sPath = Program.m_ctrl.m_sSavePath + "\\" + Program.m_ctrl.m_sSaveCalibResult;
            if (System.IO.Directory.Exists(sPath))
            {
                System.Diagnostics.Process.Start(sPath);
            }
        }

        /// <summary>
        /// Hovering the icon keeps the selected label and the icon in the hover colour and repaints
        /// the rounded caps. The cast expects a label to have been hovered or left before the icon
        /// is reached.
        /// </summary>
        private void M_pbCopy_MouseHover(object sender, EventArgs e)
        {
            m_enLblStatus = EnComponetStatus.Hover;
            this.Invalidate();

            Label lblPareant = (Label)m_objSelected;
            lblPareant.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorHover);
            m_pbCopy.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorHover);
        }

        /// <summary>
        /// Leaving the icon returns the label, the icon and the caps to the background colour. The
        /// icon itself stays visible until the timer decides the cursor has moved away.
        /// </summary>
        private void M_pbCopy_MouseLeave(object sender, EventArgs e)
        {
            m_enLblStatus = EnComponetStatus.Norm;
            this.Invalidate();

            Label lblPareant = (Label)m_objSelected;
            lblPareant.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorBackground);
            m_pbCopy.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorBackground);
        }

        /// <summary>
        /// Button release goes back to the hover colour. The "as" cast means a null selection only
        /// skips the label and still recolours the icon.
        /// </summary>
        private void M_pbCopy_MouseUp(object sender, MouseEventArgs e)
        {
            m_enLblStatus = EnComponetStatus.Hover;
            this.Invalidate();

            Label lblPareant = m_objSelected as Label;
            if (lblPareant != null)
                lblPareant.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorHover);
            m_pbCopy.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorHover);
        }

        /// <summary>
        /// Button press shows the selected colour on the label, the icon and, through Press status,
        /// the caps drawn in OnPaint.
        /// </summary>
        private void M_pbCopy_MouseDown(object sender, MouseEventArgs e)
        {
            m_enLblStatus = EnComponetStatus.Press;
            this.Invalidate();

            Label lblPareant = m_objSelected as Label;
            if (lblPareant != null)
                lblPareant.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorSelected);
            m_pbCopy.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorSelected);
        }

        /// <summary>
        /// The form's screen position is read once per tick to turn the screen cursor position into
        /// form coordinates; with no border these match the client coordinates the labels use.
        /// </summary>
        private void M_tmrStatus_Tick(object sender, EventArgs e)
        {
            int iTop = this.Top;
            int iLeft = this.Left;

            //--コピーボタンの消去をマウスの現在位置で制御
            if (m_bHover)
            {
                //--丸みと影部分まで含んだラベルの表示範囲を超えたら
                if (Math.Abs((Cursor.Position.X - iLeft) - (m_ptHover.X + (m_lblValRX.Width / 2))) > 80 ||
                    Math.Abs((Cursor.Position.Y - iTop) - (m_ptHover.Y + (m_lblValRX.Height / 2))) > 20)
                {
                    // Clears every highlight, lowers the hover flag so this test stops running,
                    // and hides the icon until the next label hover.
                    resetTextBoxColor();
                    m_bHover = false;
                    ControlCopyImg(false);
                }
            }

            //--コピー表示の消去
            if (m_bShowCopied && (DateTime.Now - m_dtShowCopied).TotalSeconds >= 1)
            {
                m_pnlCopied.Visible = false;
                m_bShowCopied = false;
            }
        }


        //******************************
        //* テキストボックスの色の復帰
        //******************************
        private void resetTextBoxColor()
        {
            // Sets all seventeen value labels back to the background colour, so at most one label
            // looks highlighted after a hover handler calls this first.
            m_lblValX.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorBackground);
            m_lblValY.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorBackground);
            m_lblValZ.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorBackground);
            m_lblValRX.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorBackground);
            m_lblValRY.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorBackground);
            m_lblValRZ.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorBackground);
            m_lblValFx.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorBackground);
            m_lblValFy.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorBackground);
            m_lblValCx.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorBackground);
            m_lblValCy.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorBackground);
            m_lblValK1.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorBackground);
            m_lblValK2.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorBackground);
            m_lblValK3.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorBackground);
            m_lblValP1.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorBackground);
            m_lblValP2.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorBackground);
            m_lblValFovH.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorBackground);
            m_lblValFovV.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorBackground);
        }

        //******************************
        //* コピーボタン制御
        //******************************
        private void ControlCopyImg(bool bShow, int nX = 0, int nY = 0)
        {
            // With bShow false the coordinates are ignored, so the default 0, 0 is only used when
            // hiding.
            m_pbCopy.Visible = bShow;

            if (bShow)
            {
                m_pbCopy.BringToFront();
                // The icon is as wide as a value label is tall and 4 px taller. Placing it 4 px
                // above the given y lines it up with the 4 px strip OnPaint fills above the label.
                m_pbCopy.Size = new Size(m_lblValCx.Height, m_lblValCx.Height + 4);
                m_pbCopy.Location = new Point(nX, nY - 4);
            }
            else
                m_pbCopy.SendToBack();
        }

        //******************************
        //* クリップボードにコピー
        //******************************
        private void copyPaste()
        {
            // Called only on the STA worker thread started by M_pbCopy_MouseClick, because
            // clipboard access needs a single-threaded apartment.
            Clipboard.SetData(DataFormats.Text, m_sCopyData);
        }

        //******************************
        //* 表示されたコピーボタンを押下した際
        //******************************
        private void M_pbCopy_MouseClick(object sender, MouseEventArgs e)
        {
            // When the sender is a value label its own text is copied. When it is the icon,
            // m_sCopyData keeps the text stored by the last hover.
            Label lblSender = sender as Label;
            if (lblSender != null)
                m_sCopyData = lblSender.Text;

            // A new thread is started for every click and is not waited on, so the clipboard may
            // be set just after this handler returns.
            System.Threading.Thread thread = new System.Threading.Thread(copyPaste);
            thread.ApartmentState = System.Threading.ApartmentState.STA;
            thread.Start();

            // Places the panel in form coordinates, centred on the cursor and just below it.
            // Example: cursor at screen (500, 400), form at (100, 100), cursor 32 px tall: x = 400
            // - 72 + 4 = 332 and y = 300 + 16 + 4 = 320.
            m_pnlCopied.Location = new Point(
                Cursor.Position.X - this.Left - m_lblCopied.Width / 2 + 4, 
                Cursor.Position.Y - this.Top + this.Cursor.Size.Height / 2 + 4);

            // Brought to the front so it draws over the labels. The timestamp starts the
            // one-second window checked by the timer.
            m_pnlCopied.BringToFront();
            m_pnlCopied.Visible = true;
            m_bShowCopied = true;
            m_dtShowCopied = DateTime.Now;
        }

        /// <summary>
        /// Every value-label hover handler runs the same steps. First clear all highlights, then
        /// remember this label's corner for the timer's distance test. Next put the icon at its
        /// right edge, store its text for copying, paint it and the icon in the hover colour, and
        /// make it the selected label for OnPaint.
        /// </summary>
        private void M_lblValX_MouseHover(object sender, EventArgs e)
        {
            m_enLblStatus = EnComponetStatus.Hover;
            this.Invalidate();

            // Must run before this label is coloured, or the previously hovered label would keep
            // its highlight.
            resetTextBoxColor();

            m_ptHover = new Point(m_lblValX.Location.X, m_lblValX.Location.Y);
            ControlCopyImg(true, m_lblValX.Location.X + m_lblValX.Width, m_lblValX.Location.Y);

            m_sCopyData = m_lblValX.Text;
            m_lblValX.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorHover);
            m_bHover = true;
            // Assigned after the colours so the Invalidate above repaints the caps around this
            // label on the next paint.
            m_objSelected = sender;
            m_pbCopy.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorHover);
        }

        /// <summary>
        /// Same sequence as the X handler, for the label captioned Location - Y.
        /// </summary>
        private void M_lblValY_MouseHover(object sender, EventArgs e)
        {
            m_enLblStatus = EnComponetStatus.Hover;
            this.Invalidate();

            resetTextBoxColor();

            m_ptHover = new Point(m_lblValY.Location.X, m_lblValY.Location.Y);
            ControlCopyImg(true, m_lblValY.Location.X + m_lblValY.Width, m_lblValY.Location.Y);

            m_sCopyData = m_lblValY.Text;
            m_lblValY.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorHover);
            m_bHover = true;
            m_objSelected = sender;
            m_pbCopy.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorHover);
        }

        /// <summary>
        /// Same sequence as the X handler, for the label captioned Location - Z.
        /// </summary>
        private void M_lblValZ_MouseHover(object sender, EventArgs e)
        {
            m_enLblStatus = EnComponetStatus.Hover;
            this.Invalidate();

            resetTextBoxColor();

            m_ptHover = new Point(m_lblValZ.Location.X, m_lblValZ.Location.Y);
            ControlCopyImg(true, m_lblValZ.Location.X + m_lblValZ.Width, m_lblValZ.Location.Y);

            m_sCopyData = m_lblValZ.Text;
            m_lblValZ.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorHover);
            m_bHover = true;
            m_objSelected = sender;
            m_pbCopy.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorHover);
        }

        /// <summary>
        /// Same sequence as the X handler, for the label captioned Yaw; its size is also the
        /// reference the timer uses for all labels.
        /// </summary>
        private void M_lblValRX_MouseHover(object sender, EventArgs e)
        {
            m_enLblStatus = EnComponetStatus.Hover;
            this.Invalidate();

            resetTextBoxColor();

            m_ptHover = new Point(m_lblValRX.Location.X, m_lblValRX.Location.Y);
            ControlCopyImg(true, m_lblValRX.Location.X + m_lblValRX.Width, m_lblValRX.Location.Y);

            m_sCopyData = m_lblValRX.Text;
            m_lblValRX.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorHover);
            m_bHover = true;
            m_objSelected = sender;
            m_pbCopy.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorHover);
        }

        /// <summary>
        /// Same sequence as the X handler, for the label captioned Pitch.
        /// </summary>
        private void M_lblValRY_MouseHover(object sender, EventArgs e)
        {
            m_enLblStatus = EnComponetStatus.Hover;
            this.Invalidate();

            resetTextBoxColor();

            m_ptHover = new Point(m_lblValRY.Location.X, m_lblValRY.Location.Y);
            ControlCopyImg(true, m_lblValRY.Location.X + m_lblValRY.Width, m_lblValRY.Location.Y);

            m_sCopyData = m_lblValRY.Text;
            m_lblValRY.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorHover);
            m_bHover = true;
            m_objSelected = sender;
            m_pbCopy.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorHover);
        }

        /// <summary>
        /// Same sequence as the X handler, for the label captioned Roll.
        /// </summary>
        private void M_lblValRZ_MouseHover(object sender, EventArgs e)
        {
            m_enLblStatus = EnComponetStatus.Hover;
            this.Invalidate();

            resetTextBoxColor();

            m_ptHover = new Point(m_lblValRZ.Location.X, m_lblValRZ.Location.Y);
            ControlCopyImg(true, m_lblValRZ.Location.X + m_lblValRZ.Width, m_lblValRZ.Location.Y);

            m_sCopyData = m_lblValRZ.Text;
            m_lblValRZ.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorHover);
            m_bHover = true;
            m_objSelected = sender;
            m_pbCopy.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorHover);
        }

        /// <summary>
        /// Same sequence as the X handler, for the Fx value.
        /// </summary>
        private void M_lblValFx_MouseHover(object sender, EventArgs e)
        {
            m_enLblStatus = EnComponetStatus.Hover;
            this.Invalidate();

            resetTextBoxColor();

            m_ptHover = new Point(m_lblValFx.Location.X, m_lblValFx.Location.Y);
            ControlCopyImg(true, m_lblValFx.Location.X + m_lblValFx.Width, m_lblValFx.Location.Y);

            m_sCopyData = m_lblValFx.Text;
            m_lblValFx.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorHover);
            m_bHover = true;
            m_objSelected = sender;
            m_pbCopy.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorHover);
        }

        /// <summary>
        /// Same sequence as the X handler, for the Fy value.
        /// </summary>
        private void M_lblValFy_MouseHover(object sender, EventArgs e)
        {
            m_enLblStatus = EnComponetStatus.Hover;
            this.Invalidate();

            resetTextBoxColor();

            m_ptHover = new Point(m_lblValFy.Location.X, m_lblValFy.Location.Y);
            ControlCopyImg(true, m_lblValFy.Location.X + m_lblValFy.Width, m_lblValFy.Location.Y);

            m_sCopyData = m_lblValFy.Text;
            m_lblValFy.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorHover);
            m_bHover = true;
            m_objSelected = sender;
            m_pbCopy.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorHover);
        }

        /// <summary>
        /// Same sequence as the X handler, for the Cx value, whose height also sets the icon size.
        /// </summary>
        private void M_lblValCx_MouseHover(object sender, EventArgs e)
        {
            m_enLblStatus = EnComponetStatus.Hover;
            this.Invalidate();

            resetTextBoxColor();

            m_ptHover = new Point(m_lblValCx.Location.X, m_lblValCx.Location.Y);
            ControlCopyImg(true, m_lblValCx.Location.X + m_lblValCx.Width, m_lblValCx.Location.Y);

            m_sCopyData = m_lblValCx.Text;
            m_lblValCx.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorHover);
            m_bHover = true;
            m_objSelected = sender;
            m_pbCopy.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorHover);
        }

        /// <summary>
        /// Same sequence as the X handler, for the Cy value.
        /// </summary>
        private void M_lblValCy_MouseHover(object sender, EventArgs e)
        {
            m_enLblStatus = EnComponetStatus.Hover;
            this.Invalidate();

            resetTextBoxColor();

            m_ptHover = new Point(m_lblValCy.Location.X, m_lblValCy.Location.Y);
            ControlCopyImg(true, m_lblValCy.Location.X + m_lblValCy.Width, m_lblValCy.Location.Y);

            m_sCopyData = m_lblValCy.Text;
            m_lblValCy.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorHover);
            m_bHover = true;
            m_objSelected = sender;
            m_pbCopy.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorHover);
        }

        /// <summary>
        /// Same sequence as the X handler, for the k1 value.
        /// </summary>
        private void M_lblValK1_MouseHover(object sender, EventArgs e)
        {
            m_enLblStatus = EnComponetStatus.Hover;
            this.Invalidate();

            resetTextBoxColor();

            m_ptHover = new Point(m_lblValK1.Location.X, m_lblValK1.Location.Y);
            ControlCopyImg(true, m_lblValK1.Location.X + m_lblValK1.Width, m_lblValK1.Location.Y);

            m_sCopyData = m_lblValK1.Text;
            m_lblValK1.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorHover);
            m_bHover = true;
            m_objSelected = sender;
            m_pbCopy.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorHover);
        }

        /// <summary>
        /// Same sequence as the X handler, for the k2 value.
        /// </summary>
        private void M_lblValK2_MouseHover(object sender, EventArgs e)
        {
            m_enLblStatus = EnComponetStatus.Hover;
            this.Invalidate();

            resetTextBoxColor();

            m_ptHover = new Point(m_lblValK2.Location.X, m_lblValK2.Location.Y);
            ControlCopyImg(true, m_lblValK2.Location.X + m_lblValK2.Width, m_lblValK2.Location.Y);

            m_sCopyData = m_lblValK2.Text;
            m_lblValK2.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorHover);
            m_bHover = true;
            m_objSelected = sender;
            m_pbCopy.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorHover);
        }

        /// <summary>
        /// Same sequence as the X handler, for the k3 value.
        /// </summary>
        private void M_lblValK3_MouseHover(object sender, EventArgs e)
        {
            m_enLblStatus = EnComponetStatus.Hover;
            this.Invalidate();

            resetTextBoxColor();

            m_ptHover = new Point(m_lblValK3.Location.X, m_lblValK3.Location.Y);
            ControlCopyImg(true, m_lblValK3.Location.X + m_lblValK3.Width, m_lblValK3.Location.Y);

            m_sCopyData = m_lblValK3.Text;
            m_lblValK3.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorHover);
            m_bHover = true;
            m_objSelected = sender;
            m_pbCopy.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorHover);
        }

        /// <summary>
        /// Same sequence as the X handler, for the p1 value.
        /// </summary>
        private void M_lblValP1_MouseHover(object sender, EventArgs e)
        {
            m_enLblStatus = EnComponetStatus.Hover;
            this.Invalidate();

            resetTextBoxColor();

            m_ptHover = new Point(m_lblValP1.Location.X, m_lblValP1.Location.Y);
            ControlCopyImg(true, m_lblValP1.Location.X + m_lblValP1.Width, m_lblValP1.Location.Y);

            m_sCopyData = m_lblValP1.Text;
            m_lblValP1.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorHover);
            m_bHover = true;
            m_objSelected = sender;
            m_pbCopy.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorHover);
        }

        /// <summary>
        /// Same sequence as the X handler, for the p2 value.
        /// </summary>
        private void M_lblValP2_MouseHover(object sender, EventArgs e)
        {
            m_enLblStatus = EnComponetStatus.Hover;
            this.Invalidate();

            resetTextBoxColor();

            m_ptHover = new Point(m_lblValP2.Location.X, m_lblValP2.Location.Y);
            ControlCopyImg(true, m_lblValP2.Location.X + m_lblValP2.Width, m_lblValP2.Location.Y);

            m_sCopyData = m_lblValP2.Text;
            m_lblValP2.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorHover);
            m_bHover = true;
            m_objSelected = sender;
            m_pbCopy.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorHover);
        }

        /// <summary>
        /// Same sequence as the X handler, for the horizontal FoV value.
        /// </summary>
        private void M_lblValFovH_MouseHover(object sender, EventArgs e)
        {
            m_enLblStatus = EnComponetStatus.Hover;
            this.Invalidate();

            resetTextBoxColor();

            m_ptHover = new Point(m_lblValFovH.Location.X, m_lblValFovH.Location.Y);
            ControlCopyImg(true, m_lblValFovH.Location.X + m_lblValFovH.Width, m_lblValFovH.Location.Y);

            m_sCopyData = m_lblValFovH.Text;
            m_lblValFovH.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorHover);
            m_bHover = true;
            m_objSelected = sender;
            m_pbCopy.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorHover);
        }

        /// <summary>
        /// Same sequence as the X handler, for the vertical FoV value.
        /// </summary>
        private void M_lblValFovV_MouseHover(object sender, EventArgs e)
        {
            m_enLblStatus = EnComponetStatus.Hover;
            this.Invalidate();

            resetTextBoxColor();

            m_ptHover = new Point(m_lblValFovV.Location.X, m_lblValFovV.Location.Y);
            ControlCopyImg(true, m_lblValFovV.Location.X + m_lblValFovV.Width, m_lblValFovV.Location.Y);

            m_sCopyData = m_lblValFovV.Text;
            m_lblValFovV.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorHover);
            m_bHover = true;
            m_objSelected = sender;
            m_pbCopy.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorHover);
        }

        //*****************************************
        //* 
        //* 角丸背景を描画するとの干渉の都合上
        //*  → 都度メッセージハンドラで描画を呼ぶ
        //*****************************************
        private void M_lblMouseLeave(object sender, EventArgs e)
        {
            // Shared by all value labels. It resets only the label being left and the icon, and
            // leaves m_bHover and the icon's visibility alone, so the cursor can move from the
            // label onto the icon without the icon disappearing.
            m_enLblStatus = EnComponetStatus.Norm;
            this.Invalidate();

            // Keeps the label just left as the selection, so the next OnPaint draws its caps in
            // the background colour and erases the hover outline.
            m_objSelected = sender;

            Label lblPareant = (Label)m_objSelected;
            lblPareant.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorBackground);
            m_pbCopy.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorBackground);
        }

        private void m_btnClose_Click(object sender, EventArgs e)
        {
            //フォームを閉じる
            this.Close();
        }

        /// <summary>
        /// Hides this form and then blocks in ShowDialog until the export form closes. Nothing in
        /// this method shows this form again; the user-defined message in DefWndProc can.
        /// </summary>
        private void m_btnExportAs_Click(object sender, EventArgs e)
        {
            //CSVファイル出力

            //自身のフォームを非表示
            this.Hide();

            //ファイル出力用のフォームへ
            //保存場所を伴う
            pgDataExport exportForm = new pgDataExport("");
            exportForm.StartPosition = FormStartPosition.CenterParent;
            exportForm.TopMost = true;
            exportForm.ShowDialog();
        }

        //******************************
        //* タイトルバードラッグ
        //******************************
        private void M_pnlTitle_MouseDown(object sender, MouseEventArgs e)
        {
            // e.Location is relative to the title panel. Because that panel sits at (0, 0), the
            // value also equals the grab point in form coordinates.
            m_ptStartPoint = e.Location;
            m_bDrag = true;
        }

        //******************************
        //* タイトルバードラッグ中
        //******************************
        private void M_pnlTitle_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_bDrag)
            {
                Point ptSrcPoint = new Point(e.X, e.Y);
                // Converts the cursor to screen coordinates through the form, which matches the
                // panel's coordinates since the panel is at the origin. Subtracting the grab point
                // keeps it under the cursor. Example: grabbed at (50, 10) with the cursor now at
                // screen (650, 310), the form moves to (600, 300).
                Point ptMoseStatusPoint = PointToScreen(ptSrcPoint);
                Point pt = new Point(ptMoseStatusPoint.X - m_ptStartPoint.X, ptMoseStatusPoint.Y - m_ptStartPoint.Y);
                Location = pt;
            }
        }

        //******************************
        //* タイトルバードラッグを完了
        //******************************
        private void M_pnlTitle_MouseUp(object sender, MouseEventArgs e)
        {
            // Ends the drag so later mouse moves over the strip no longer move the window.
            m_bDrag = false;
        }


        /// <summary>
        /// Rebuilds the whole layout from the top down on every resize, each control placed
        /// relative to one placed before it. The left column starts at x = 32 and the right column
        /// at Width / 2 + 12. For a 597 px form that gives 298 + 12 = 310. Sections run focal
        /// length and FoV, then distortion, image centre, translation and rotation, then the link
        /// and buttons.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            int top;
            int left;

            //チェックマーク
            top = m_pnlTitle.Height + 2;
            // Centres the check mark: (597 / 2) - (24 / 2) = 298 - 12 = 286 for the 24 px image.
            left = this.Width/2 - m_pbGreen.Width / 2;
            m_pbGreen.Location = new Point(left, top);

            //テキスト
            top = m_pbGreen.Location.Y + m_pbGreen.Height + 12;
            left = this.Width / 2 - m_lblCalibSucc.Width / 2;
            m_lblCalibSucc.Location = new Point(left, top);

            //上から2列目の左子
            left = 32;
            top = m_lblCalibSucc.Location.Y + m_lblCalibSucc.Height + 16;
            m_lblFL.Location = new Point(left, top);
            top = m_lblFL.Location.Y + m_lblFL.Height + 8;
            left = m_lblFL.Location.X;
            // Captions sit 1 px right of their heading, and each value label starts 12 px right of
            // its caption.
            m_lblFx.Location = new Point(left + 1, top);
            top = m_lblFx.Location.Y;
            left = m_lblFx.Location.X + m_lblFx.Width + 12;
            m_lblValFx.Location = new Point(left, top);
            top = m_lblFx.Location.Y + m_lblFx.Height + 4;
            left = m_lblFx.Location.X;
            m_lblFy.Location = new Point(left, top);
            top = m_lblFy.Location.Y;
            left = m_lblFy.Location.X + m_lblFy.Width + 12;
            m_lblValFy.Location = new Point(left, top);

            //上から2列目の右子
            top = m_lblCalibSucc.Location.Y + m_lblCalibSucc.Height + 16;
            left = this.Width / 2 + 12;
            m_lblFov.Location = new Point(left, top);
            // The FoV rows share the Fx and Fy rows' tops, and the FoV heading shares the
            // focal-length heading's top, so both sections line up.
            top = m_lblFx.Location.Y;
            left = m_lblFov.Location.X;
            m_lblFovH.Location = new Point(left, top);
            top = m_lblFovH.Location.Y;
            left = m_lblFovH.Location.X + m_lblFovH.Width + 12;
            m_lblValFovH.Location = new Point(left, top);
            top = m_lblFovH.Location.Y + m_lblFovH.Height + 8;
            left = m_lblFovH.Location.X;
            m_lblFovV.Location = new Point(left, top);
            top = m_lblFovV.Location.Y;
            left = m_lblFovV.Location.X + m_lblFovV.Width + 12;
            m_lblValFovV.Location = new Point(left, top);

            top = m_lblFy.Location.Y + m_lblFy.Height + 8;
            left = m_lblFx.Location.X;
            m_pbDivider1.Location = new Point(left, top);

            top = m_pbDivider1.Location.Y + m_pbDivider1.Height + 16;
            left = m_pbDivider1.Location.X;
            m_lblDistort.Location = new Point(left, top);
            top = m_lblDistort.Location.Y + m_lblDistort.Height + 8;
            left = m_lblDistort.Location.X;
            m_lblK1.Location = new Point(left + 1, top);
            top = m_lblK1.Location.Y;
            left = m_lblK1.Location.X + m_lblK1.Width + 12;
            m_lblValK1.Location = new Point(left, top);
            top = m_lblK1.Location.Y + m_lblK1.Height + 4;
            left = m_lblDistort.Location.X;
            m_lblK2.Location = new Point(left + 1, top);
            top = m_lblK2.Location.Y;
            left = m_lblK2.Location.X + m_lblK2.Width + 12;
            m_lblValK2.Location = new Point(left, top);
            top = m_lblK2.Location.Y + m_lblK2.Height + 4;
            left = m_lblDistort.Location.X;
            m_lblK3.Location = new Point(left + 1, top);
            top = m_lblK3.Location.Y;
            left = m_lblK3.Location.X + m_lblK3.Width + 12;
            m_lblValK3.Location = new Point(left, top);

            // p1 and p2 share the k1 and k2 rows but sit in the right column.
            top = m_lblDistort.Location.Y + m_lblDistort.Height + 8;
            left = this.Width / 2 + 12;
            m_lblP1.Location = new Point(left + 1, top);
            top = m_lblP1.Location.Y;
            left = m_lblP1.Location.X + m_lblP1.Width + 12;
            m_lblValP1.Location = new Point(left, top);
            top = m_lblP1.Location.Y + m_lblP1.Height + 4;
            left = m_lblP1.Location.X;
            m_lblP2.Location = new Point(left + 1, top);
            top = m_lblP2.Location.Y;
            left = m_lblP2.Location.X + m_lblP2.Width + 12;
            m_lblValP2.Location = new Point(left, top);

            top = m_lblK3.Location.Y + m_lblK3.Height + 8;
            left = m_lblK3.Location.X;
            m_pbDivider2.Location = new Point(left, top);

            top = m_pbDivider2.Location.Y + m_pbDivider2.Height + 16;
            left = m_lblFx.Location.X;
            // The image-centre section goes in the left column, below the second divider.
            m_lblIC.Location = new Point(left, top);
            top = m_lblIC.Location.Y + m_lblIC.Height + 8;
            left = m_lblIC.Location.X;
            m_lblCx.Location = new Point(left + 1, top);
            top = m_lblCx.Location.Y;
            left = m_lblCx.Location.X + m_lblCx.Width + 12;
            m_lblValCx.Location = new Point(left, top);
            top = m_lblCx.Location.Y + m_lblCx.Height + 4;
            left = m_lblCx.Location.X;
            m_lblCy.Location = new Point(left + 1, top);
            top = m_lblCy.Location.Y;
            left = m_lblCy.Location.X + m_lblCy.Width + 12;
            m_lblValCy.Location = new Point(left, top);

            top = m_lblCy.Location.Y + m_lblCy.Height + 8;
            left = m_lblCy.Location.X;
            m_pbDivider3.Location = new Point(left, top);

            //下段
            top = m_pbDivider3.Location.Y + m_pbDivider3.Height + 16;
            left = m_lblFx.Location.X;
            m_lblTranslation.Location = new Point(left, top);
            top = m_lblTranslation.Location.Y + m_lblTranslation.Height + 8;
            left = m_lblTranslation.Location.X;
            m_lblX.Location = new Point(left + 1, top);
            top = m_lblX.Location.Y;
            left = m_lblX.Location.X + m_lblX.Width + 12;
            m_lblValX.Location = new Point(left, top);
            top = m_lblX.Location.Y + m_lblX.Height + 4;
            left = m_lblTranslation.Location.X;
            m_lblY.Location = new Point(left + 1, top);
            top = m_lblY.Location.Y;
            left = m_lblY.Location.X + m_lblY.Width + 12;
            m_lblValY.Location = new Point(left, top);
            top = m_lblY.Location.Y + m_lblY.Height + 4;
            left = m_lblTranslation.Location.X;
            m_lblZ.Location = new Point(left + 1, top);
            top = m_lblZ.Location.Y;
            left = m_lblZ.Location.X + m_lblY.Width + 12;
            m_lblValZ.Location = new Point(left, top);

            // Rotation captions share the translation rows in the right column. The Pitch and Roll
            // values reuse the Yaw value's x, which is 16 px past its caption, so all three values
            // line up even if caption widths differ.
            top = m_lblX.Location.Y;
            left = m_lblP1.Location.X;
            m_lblRX.Location = new Point(left + 1, top);
            top = m_lblRX.Location.Y;
            left = m_lblRX.Location.X + m_lblRX.Width + 16;
            m_lblValRX.Location = new Point(left, top);
            top = m_lblRX.Location.Y + m_lblRX.Height + 4;
            left = m_lblRX.Location.X;
            m_lblRY.Location = new Point(left + 1, top);
            top = m_lblRY.Location.Y;
            left = m_lblValRX.Location.X;
            m_lblValRY.Location = new Point(left, top);
            top = m_lblRY.Location.Y + m_lblRY.Height + 4;
            left = m_lblRX.Location.X;
            m_lblRZ.Location = new Point(left + 1, top);
            top = m_lblRZ.Location.Y;
            left = m_lblValRX.Location.X;
            m_lblValRZ.Location = new Point(left, top);

            // This position is inside m_pnlCopied, not the form: 2 px in and 6 px down within the
            // panel.
            top = 6;
            left = 2;
            m_lblCopied.Location = new Point(left, top);

            left = m_lblZ.Location.X;
            top = m_lblZ.Location.Y + m_lblZ.Height + 16;
            // The export icon goes 16 px below the last translation row, with the link 8 px to its
            // right on the same top.
            m_pbExport.Location = new Point(left, top);

            left = m_pbExport.Location.X + m_pbExport.Width + 8;
            top = m_pbExport.Location.Y;
            m_lnklblViewInFolder.Location = new Point(left, top);

            // Centres the two buttons around the middle with a 16 px gap. For Width 597 and a 96
            // px Close button: Close at 298 - 8 - 96 = 194 and Export at 298 + 8 = 306.
            left = this.Width / 2 - 8 - m_btnClose.Width;
            top = m_lnklblViewInFolder.Location.Y + m_lnklblViewInFolder.Height + 12;
            m_btnClose.Location = new Point(left, top);

            left = this.Width / 2 + 8;
            top = m_btnClose.Location.Y;
            m_btnExportAs.Location = new Point(left, top);
        }

        /// <summary>
        /// Lays out Euler angles on the left and translation on the right at the top, then focal
        /// length and image centre, then distortion, and finally clears TopMost.
        /// </summary>
        protected void OnResize_bak(EventArgs e)
        {
            int top;
            int left;

            //チェックマーク
            top = m_pnlTitle.Height + 2;
            left = this.Width / 2 - m_pbGreen.Width / 2;
            m_pbGreen.Location = new Point(left, top);

            //テキスト
            top = m_pbGreen.Location.Y + m_pbGreen.Height + 12;
            left = this.Width / 2 - m_lblCalibSucc.Width / 2;
            m_lblCalibSucc.Location = new Point(left, top);

            //上から2列目の左子
            left = 32;
            top = m_lblCalibSucc.Location.Y + m_lblCalibSucc.Height + 16;
            m_lblEuler.Location = new Point(left, top);
            top = m_lblEuler.Location.Y + m_lblEuler.Height + 8;
            left = m_lblEuler.Location.X;
            m_lblRX.Location = new Point(left + 1, top);
            top = m_lblRX.Location.Y;
            left = m_lblRX.Location.X + m_lblRX.Width + 12;
            m_lblValRX.Location = new Point(left, top);
            top = m_lblRX.Location.Y + m_lblRX.Height + 4;
            left = m_lblEuler.Location.X;
            m_lblRY.Location = new Point(left + 1, top);
            top = m_lblRY.Location.Y;
            left = m_lblRY.Location.X + m_lblRY.Width + 12;
            m_lblValRY.Location = new Point(left, top);
            top = m_lblRY.Location.Y + m_lblRY.Height + 4;
            left = m_lblEuler.Location.X;
            m_lblRZ.Location = new Point(left + 1, top);
            top = m_lblRZ.Location.Y;
            left = m_lblRZ.Location.X + m_lblRY.Width + 12;
            m_lblValRZ.Location = new Point(left, top);

            //上から2列目の右子
            top = m_lblCalibSucc.Location.Y + m_lblCalibSucc.Height + 16;
            left = this.Width / 2 + 12;
            m_lblTranslation.Location = new Point(left, top);
            top = m_lblTranslation.Location.Y + m_lblTranslation.Height + 8;
            left = m_lblTranslation.Location.X;
            m_lblX.Location = new Point(left + 1, top);
            top = m_lblX.Location.Y;
            left = m_lblX.Location.X + m_lblX.Width + 12;
            m_lblValX.Location = new Point(left, top);
            top = m_lblX.Location.Y + m_lblX.Height + 4;
            left = m_lblTranslation.Location.X;
            m_lblY.Location = new Point(left + 1, top);
            top = m_lblY.Location.Y;
            left = m_lblY.Location.X + m_lblY.Width + 12;
            m_lblValY.Location = new Point(left, top);
            top = m_lblY.Location.Y + m_lblY.Height + 4;
            left = m_lblTranslation.Location.X;
            m_lblZ.Location = new Point(left + 1, top);
            top = m_lblZ.Location.Y;
            left = m_lblZ.Location.X + m_lblY.Width + 12;
            m_lblValZ.Location = new Point(left, top);

            top = m_lblValRZ.Location.Y + m_lblValRZ.Height + 16;
            left = m_lblEuler.Location.X;
            m_pbDivider1.Location = new Point(left, top);

            top = m_pbDivider1.Location.Y + m_pbDivider1.Height + 16;
            left = m_pbDivider1.Location.X;
            m_lblFL.Location = new Point(left, top);
            top = m_lblFL.Location.Y + m_lblFL.Height + 8;
            left = m_lblFL.Location.X;
            m_lblFx.Location = new Point(left + 1, top);
            top = m_lblFx.Location.Y;
            left = m_lblFx.Location.X + m_lblFx.Width + 12;
            m_lblValFx.Location = new Point(left, top);
            top = m_lblFx.Location.Y + m_lblFx.Height + 4;
            left = m_lblFL.Location.X;
            m_lblFy.Location = new Point(left + 1, top);
            top = m_lblFy.Location.Y;
            left = m_lblFy.Location.X + m_lblFy.Width + 12;
            m_lblValFy.Location = new Point(left, top);

            top = m_pbDivider1.Location.Y + m_pbDivider1.Height + 16;
            left = m_lblTranslation.Location.X;
            m_lblIC.Location = new Point(left, top);
            top = m_lblIC.Location.Y + m_lblIC.Height + 8;
            left = m_lblIC.Location.X;
            m_lblCx.Location = new Point(left + 1, top);
            top = m_lblCx.Location.Y;
            left = m_lblCx.Location.X + m_lblCx.Width + 12;
            m_lblValCx.Location = new Point(left, top);
            top = m_lblCx.Location.Y + m_lblCx.Height + 4;
            left = m_lblIC.Location.X;
            m_lblCy.Location = new Point(left + 1, top);
            top = m_lblCy.Location.Y;
            left = m_lblCy.Location.X + m_lblCy.Width + 12;
            m_lblValCy.Location = new Point(left, top);

            top = m_lblFy.Location.Y + m_lblFy.Height + 16;
            left = m_lblEuler.Location.X;
            m_pbDivider2.Location = new Point(left, top);

            top = m_pbDivider2.Location.Y + m_pbDivider2.Height + 16;
            left = m_pbDivider2.Location.X;
            m_lblDistort.Location = new Point(left, top);
            top = m_lblDistort.Location.Y + m_lblDistort.Height + 8;
            left = m_lblDistort.Location.X;
            m_lblK1.Location = new Point(left + 1, top);
            top = m_lblK1.Location.Y;
            left = m_lblK1.Location.X + m_lblK1.Width + 12;
            m_lblValK1.Location = new Point(left, top);
            top = m_lblK1.Location.Y + m_lblK1.Height + 4;
            left = m_lblDistort.Location.X;
            m_lblK2.Location = new Point(left + 1, top);
            top = m_lblK2.Location.Y;
            left = m_lblK2.Location.X + m_lblK2.Width + 12;
            m_lblValK2.Location = new Point(left, top);
            top = m_lblK2.Location.Y + m_lblK2.Height + 4;
            left = m_lblDistort.Location.X;
            m_lblK3.Location = new Point(left + 1, top);
            top = m_lblK3.Location.Y;
            left = m_lblK3.Location.X + m_lblK3.Width + 12;
            m_lblValK3.Location = new Point(left, top);

            top = m_lblDistort.Location.Y + m_lblDistort.Height + 8;
            left = m_lblTranslation.Location.X;
            m_lblP1.Location = new Point(left + 1, top);
            top = m_lblP1.Location.Y;
            left = m_lblP1.Location.X + m_lblP1.Width + 12;
            m_lblValP1.Location = new Point(left, top);
            top = m_lblP1.Location.Y + m_lblP1.Height + 4;
            left = m_lblTranslation.Location.X;
            m_lblP2.Location = new Point(left + 1, top);
            top = m_lblP2.Location.Y;
            left = m_lblP2.Location.X + m_lblP2.Width + 12;
            m_lblValP2.Location = new Point(left, top);

            top = 6;
            left = 2;
            m_lblCopied.Location = new Point(left, top);

            TopMost = false;
        }

        /// <summary>
        /// Paints rounded caps on the form surface behind the selected label: a thick half-arc on
        /// each side and a thin strip above. The colour follows m_enLblStatus. The font and string
        /// format are prepared but not used in the drawing below.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            int x;
            int y;

            Font font = new Font(PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            Pen pen;
            Brush brush;
            Rectangle rect = new Rectangle();
            StringFormat sf = new StringFormat();
            sf.FormatFlags = StringFormatFlags.NoWrap;
            sf.Trimming = StringTrimming.EllipsisCharacter;
            sf.LineAlignment = StringAlignment.Center;

            // Nothing is selected until a value label has been hovered or left, so no caps are
            // drawn before that.
            if (m_objSelected == null) return;
            Label lblSelected = (Label)m_objSelected;
            x = lblSelected.Location.X;
            y = lblSelected.Location.Y;
            String sText = lblSelected.Text;

            // Norm and any unlisted status both draw in the background colour, which erases caps
            // drawn earlier.
            switch (m_enLblStatus)
            {
                case EnComponetStatus.Norm:
                    pen = new Pen(new SolidBrush(ColorTranslator.FromHtml(m_sColorBackground)), 12);
                    brush = new SolidBrush(ColorTranslator.FromHtml(m_sColorBackground));
                    break;
                case EnComponetStatus.Hover:
                    pen = new Pen(new SolidBrush(ColorTranslator.FromHtml(m_sColorHover)), 12);
                    brush = new SolidBrush(ColorTranslator.FromHtml(m_sColorHover));
                    break;
                case EnComponetStatus.Press:
                    pen = new Pen(new SolidBrush(ColorTranslator.FromHtml(m_sColorSelected)), 12);
                    brush = new SolidBrush(ColorTranslator.FromHtml(m_sColorSelected));
                    break;
                default:
                    pen = new Pen(new SolidBrush(ColorTranslator.FromHtml(m_sColorBackground)), 12);
                    brush = new SolidBrush(ColorTranslator.FromHtml(m_sColorBackground));
                    break;
            }

            //左
            rect = new Rectangle(x - 3, y + 2, 12, 13);
            // GDI+ measures angles clockwise from the positive x axis. Starting at 90 and sweeping
            // 180 draws the left half of the ellipse, bottom through left to top, and the 12 px
            // pen makes it a solid rounded end.
            e.Graphics.DrawArc(pen, rect, 90, 180);

            //中央
            rect = new Rectangle(x + 2, y - 4, lblSelected.Width + m_pbCopy.Width - 2, 4);
            // A 4 px band directly above the label, running under the label and the copy icon,
            // matching the 4 px the icon extends above the label top.
            e.Graphics.FillRectangle(brush, rect);

            //右
            rect = new Rectangle(lblSelected.Left + lblSelected.Width + 12 + 1, y + 4 - 2, 11, 13);
            // Starting at 270 and sweeping 180 draws the right half, top through right to bottom,
            // placed 13 px past the label's right edge beyond the icon.
            e.Graphics.DrawArc(pen, rect, 270, 180);
        }

        //******************************
        //* 上のアプリケーションのメッセージのハンド
        //******************************
        protected override void DefWndProc(ref Message m)
        {
            // Both parameters are widened to 64 bits so the comparison works for either pointer
            // size.
            Int64 wparam = m.WParam.ToInt64();
            Int64 lparam = m.LParam.ToInt64();

            // The user-defined message is consumed here in every case. Only the
            // calibration-complete code in wParam shows the form; other codes are dropped without
            // reaching base.DefWndProc.
            if (m.Msg == ConstDef.nIdMsgUserDef)
            {
                switch (wparam)
                {
                    case (int)EnMessage.VP_WD_CHG_Calibration_Complete:
                        Show();
                        break;
                }
            }
            else
            {
                // Every other message keeps the default window handling.
                base.DefWndProc(ref m);
            }
        }

        /// <summary>
        /// Clears TopMost once the window has been shown, after base.OnShown has raised the Shown
        /// event.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            TopMost = false;
        }

        /// <summary>
        /// Disposes the designer container when it exists, then lets the base form dispose its own
        /// controls and handle.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls and gives them starting positions, sizes and text, most of which
        /// OnResize and the constructor later replace. Value labels use private font family 0 and
        /// captions family 2, at 14 px or 16 px. The form is made borderless without a control box,
        /// Load is hooked to pgCalibResult_Load, and layout is suspended while the controls are
        /// added.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblEuler = new System.Windows.Forms.Label();
            this.m_lblRX = new System.Windows.Forms.Label();
            this.m_lblRY = new System.Windows.Forms.Label();
            this.m_lblRZ = new System.Windows.Forms.Label();
            this.m_lblZ = new System.Windows.Forms.Label();
            this.m_lblY = new System.Windows.Forms.Label();
            this.m_lblX = new System.Windows.Forms.Label();
            this.m_lblTranslation = new System.Windows.Forms.Label();
            this.m_lblFy = new System.Windows.Forms.Label();
            this.m_lblFx = new System.Windows.Forms.Label();
            this.m_lblFL = new System.Windows.Forms.Label();
            this.m_lblCy = new System.Windows.Forms.Label();
            this.m_lblCx = new System.Windows.Forms.Label();
            this.m_lblIC = new System.Windows.Forms.Label();
            this.m_lblK2 = new System.Windows.Forms.Label();
            this.m_lblK1 = new System.Windows.Forms.Label();
            this.m_lblDistort = new System.Windows.Forms.Label();
            this.m_lblP2 = new System.Windows.Forms.Label();
            this.m_lblP1 = new System.Windows.Forms.Label();
            this.m_lblK3 = new System.Windows.Forms.Label();
            this.m_lblValRX = new System.Windows.Forms.Label();
            this.m_lblValRY = new System.Windows.Forms.Label();
            this.m_lblValRZ = new System.Windows.Forms.Label();
            this.m_lblValX = new System.Windows.Forms.Label();
            this.m_lblValY = new System.Windows.Forms.Label();
            this.m_lblValZ = new System.Windows.Forms.Label();
            this.m_lblValFx = new System.Windows.Forms.Label();
            this.m_lblValFy = new System.Windows.Forms.Label();
            this.m_lblValCx = new System.Windows.Forms.Label();
            this.m_lblValCy = new System.Windows.Forms.Label();
            this.m_lblValK1 = new System.Windows.Forms.Label();
            this.m_lblValK2 = new System.Windows.Forms.Label();
            this.m_lblValK3 = new System.Windows.Forms.Label();
            this.m_lblValP1 = new System.Windows.Forms.Label();
            this.m_lblValP2 = new System.Windows.Forms.Label();
            this.m_lblFov = new System.Windows.Forms.Label();
            this.m_lblFovH = new System.Windows.Forms.Label();
            this.m_lblValFovH = new System.Windows.Forms.Label();
            this.m_lblFovV = new System.Windows.Forms.Label();
            this.m_lblValFovV = new System.Windows.Forms.Label();
            this.m_btnClose = new CsView.VPSecondaryBtn();
            this.m_btnExportAs = new CsView.VPPrimaryBtn();
            this.m_pbGreen = new System.Windows.Forms.PictureBox();
            this.m_lblCalibSucc = new System.Windows.Forms.Label();
            this.m_pbCopy = new System.Windows.Forms.PictureBox();
            this.m_pbDivider1 = new System.Windows.Forms.PictureBox();
            this.m_pbDivider2 = new System.Windows.Forms.PictureBox();
            this.m_pbDivider3 = new System.Windows.Forms.PictureBox();
            this.m_pnlTitle = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbGreen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCopy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbDivider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbDivider2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbDivider3)).BeginInit();
            this.SuspendLayout();
            // 
            // m_pnlTitle
            // 
            this.m_pnlTitle.Location = new System.Drawing.Point(1158, 3);
            this.m_pnlTitle.Name = "m_pnlTitle";
            this.m_pnlTitle.Size = new System.Drawing.Size(210, 508);
            this.m_pnlTitle.TabIndex = 1;
            // 
            // m_lblEuler
            // 
            this.m_lblEuler.AutoSize = true;
            this.m_lblEuler.ForeColor = System.Drawing.Color.White;
            this.m_lblEuler.Location = new System.Drawing.Point(74, 127);
            this.m_lblEuler.Name = "m_lblEuler";
            this.m_lblEuler.Size = new System.Drawing.Size(86, 12);
            this.m_lblEuler.TabIndex = 0;
            this.m_lblEuler.Text = "Euler angles (°)";
            this.m_lblEuler.Font = new Font(PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);
            // 
            // m_lblRX
            // 
            this.m_lblRX.AutoSize = true;
            this.m_lblRX.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
            this.m_lblRX.Location = new System.Drawing.Point(74, 158);
            this.m_lblRX.Name = "m_lblRX";
            this.m_lblRX.Size = new System.Drawing.Size(21, 12);
            this.m_lblRX.TabIndex = 1;
            this.m_lblRX.Text = "Yaw";
            this.m_lblRX.Font = new Font(PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
            // 
            // m_lblRY
            // 
            this.m_lblRY.AutoSize = true;
            this.m_lblRY.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
            this.m_lblRY.Location = new System.Drawing.Point(74, 182);
            this.m_lblRY.Name = "m_lblRY";
            this.m_lblRY.Size = new System.Drawing.Size(21, 12);
            this.m_lblRY.TabIndex = 2;
            this.m_lblRY.Text = "Pitch";
            this.m_lblRY.Font = new Font(PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
            // 
            // m_lblRZ
            // 
            this.m_lblRZ.AutoSize = true;
            this.m_lblRZ.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
            this.m_lblRZ.Location = new System.Drawing.Point(74, 207);
            this.m_lblRZ.Name = "m_lblRZ";
            this.m_lblRZ.Size = new System.Drawing.Size(20, 12);
            this.m_lblRZ.TabIndex = 3;
            this.m_lblRZ.Text = "Roll";
            this.m_lblRZ.Font = new Font(PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
            // 
            // m_lblZ
            // 
            this.m_lblZ.AutoSize = true;
            this.m_lblZ.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
            this.m_lblZ.Location = new System.Drawing.Point(304, 207);
            this.m_lblZ.Name = "m_lblZ";
            this.m_lblZ.Size = new System.Drawing.Size(12, 12);
            this.m_lblZ.TabIndex = 7;
            this.m_lblZ.Text = "Location - Z";
            this.m_lblZ.Font = new Font(PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
            // 
            // m_lblY
            // 
            this.m_lblY.AutoSize = true;
            this.m_lblY.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
            this.m_lblY.Location = new System.Drawing.Point(304, 182);
            this.m_lblY.Name = "m_lblY";
            this.m_lblY.Size = new System.Drawing.Size(13, 12);
            this.m_lblY.TabIndex = 6;
            this.m_lblY.Text = "Location - Y";
            this.m_lblY.Font = new Font(PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
            // 
            // m_lblX
            // 
            this.m_lblX.AutoSize = true;
            this.m_lblX.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
            this.m_lblX.Location = new System.Drawing.Point(304, 158);
            this.m_lblX.Name = "m_lblX";
            this.m_lblX.Size = new System.Drawing.Size(13, 12);
            this.m_lblX.TabIndex = 5;
            this.m_lblX.Text = "Location - X";
            this.m_lblX.Font = new Font(PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
            // 
            // m_lblTranslation
            // 
            this.m_lblTranslation.AutoSize = true;
            this.m_lblTranslation.ForeColor = System.Drawing.Color.White;
            this.m_lblTranslation.Location = new System.Drawing.Point(304, 127);
            this.m_lblTranslation.Name = "m_lblTranslation";
            this.m_lblTranslation.Size = new System.Drawing.Size(86, 12);
            this.m_lblTranslation.TabIndex = 4;
            this.m_lblTranslation.Text = "Nodal Offset";
            this.m_lblTranslation.Font = new Font(PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);
            // 
            // m_lblFy
            // 
            this.m_lblFy.AutoSize = true;
            this.m_lblFy.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
            this.m_lblFy.Location = new System.Drawing.Point(74, 306);
            this.m_lblFy.Name = "m_lblFy";
            this.m_lblFy.Size = new System.Drawing.Size(50, 12);
            this.m_lblFy.TabIndex = 10;
            this.m_lblFy.Text = "Fy";
            this.m_lblFy.Font = new Font(PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
            // 
            // m_lblFx
            // 
            this.m_lblFx.AutoSize = true;
            this.m_lblFx.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
            this.m_lblFx.Location = new System.Drawing.Point(74, 282);
            this.m_lblFx.Name = "m_lblFx";
            this.m_lblFx.Size = new System.Drawing.Size(50, 12);
            this.m_lblFx.TabIndex = 9;
            this.m_lblFx.Text = "Fx";
            this.m_lblFx.Font = new Font(PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
            // 
            // m_lblFL
            // 
            this.m_lblFL.AutoSize = true;
            this.m_lblFL.ForeColor = System.Drawing.Color.White;
            this.m_lblFL.Location = new System.Drawing.Point(74, 251);
            this.m_lblFL.Name = "m_lblFL";
            this.m_lblFL.Size = new System.Drawing.Size(62, 12);
            this.m_lblFL.TabIndex = 8;
            this.m_lblFL.Text = "Focal Length";
            this.m_lblFL.Font = new Font(PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);
            // 
            // m_lblCy
            // 
            this.m_lblCy.AutoSize = true;
            this.m_lblCy.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
            this.m_lblCy.Location = new System.Drawing.Point(304, 306);
            this.m_lblCy.Name = "m_lblCy";
            this.m_lblCy.Size = new System.Drawing.Size(52, 12);
            this.m_lblCy.TabIndex = 13;
            this.m_lblCy.Text = "Cy";
            this.m_lblCy.Font = new Font(PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
            // 
            // m_lblCx
            // 
            this.m_lblCx.AutoSize = true;
            this.m_lblCx.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
            this.m_lblCx.Location = new System.Drawing.Point(304, 282);
            this.m_lblCx.Name = "m_lblCx";
            this.m_lblCx.Size = new System.Drawing.Size(52, 12);
            this.m_lblCx.TabIndex = 12;
            this.m_lblCx.Text = "Cx";
            this.m_lblCx.Font = new Font(PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
            // 
            // m_lblIC
            // 
            this.m_lblIC.AutoSize = true;
            this.m_lblIC.ForeColor = System.Drawing.Color.White;
            this.m_lblIC.Location = new System.Drawing.Point(304, 251);
            this.m_lblIC.Name = "m_lblIC";
            this.m_lblIC.Size = new System.Drawing.Size(73, 12);
            this.m_lblIC.TabIndex = 11;
            this.m_lblIC.Text = "Image Center";
            this.m_lblIC.Font = new Font(PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);
            // 
            // m_lblK2
            // 
            this.m_lblK2.AutoSize = true;
            this.m_lblK2.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
            this.m_lblK2.Location = new System.Drawing.Point(74, 414);
            this.m_lblK2.Name = "m_lblK2";
            this.m_lblK2.Size = new System.Drawing.Size(17, 12);
            this.m_lblK2.TabIndex = 16;
            this.m_lblK2.Text = "k2";
            this.m_lblK2.Font = new Font(PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
            // 
            // m_lblK1
            // 
            this.m_lblK1.AutoSize = true;
            this.m_lblK1.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
            this.m_lblK1.Location = new System.Drawing.Point(74, 390);
            this.m_lblK1.Name = "m_lblK1";
            this.m_lblK1.Size = new System.Drawing.Size(17, 12);
            this.m_lblK1.TabIndex = 15;
            this.m_lblK1.Text = "k1";
            this.m_lblK1.Font = new Font(PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
            // 
            // m_lblDistort
            // 
            this.m_lblDistort.AutoSize = true;
            this.m_lblDistort.ForeColor = System.Drawing.Color.White;
            this.m_lblDistort.Location = new System.Drawing.Point(74, 359);
            this.m_lblDistort.Name = "label3";
            this.m_lblDistort.Size = new System.Drawing.Size(51, 12);
            this.m_lblDistort.TabIndex = 14;
            this.m_lblDistort.Text = "Distortion";
            this.m_lblDistort.Font = new Font(PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);
            // 
            // m_lblP2
            // 
            this.m_lblP2.AutoSize = true;
            this.m_lblP2.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
            this.m_lblP2.Location = new System.Drawing.Point(304, 414);
            this.m_lblP2.Name = "m_lblP2";
            this.m_lblP2.Size = new System.Drawing.Size(17, 12);
            this.m_lblP2.TabIndex = 18;
            this.m_lblP2.Text = "p2";
            this.m_lblP2.Font = new Font(PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
            // 
            // m_lblP1
            // 
            this.m_lblP1.AutoSize = true;
            this.m_lblP1.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
            this.m_lblP1.Location = new System.Drawing.Point(304, 390);
            this.m_lblP1.Name = "m_lblP1";
            this.m_lblP1.Size = new System.Drawing.Size(17, 12);
            this.m_lblP1.TabIndex = 17;
            this.m_lblP1.Text = "p1";
            this.m_lblP1.Font = new Font(PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
            // 
            // m_lblK3
            // 
            this.m_lblK3.AutoSize = true;
            this.m_lblK3.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
            this.m_lblK3.Location = new System.Drawing.Point(74, 437);
            this.m_lblK3.Name = "m_lblK3";
            this.m_lblK3.Size = new System.Drawing.Size(17, 12);
            this.m_lblK3.TabIndex = 19;
            this.m_lblK3.Text = "k3";
            this.m_lblK3.Font = new Font(PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
            // 
            // m_lblValRX
            // 
            this.m_lblValRX.AutoSize = true;
            this.m_lblValRX.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
            this.m_lblValRX.Location = new System.Drawing.Point(117, 158);
            this.m_lblValRX.Name = "m_lblValRX";
            this.m_lblValRX.Size = new System.Drawing.Size(0, 12);
            this.m_lblValRX.TabIndex = 20;
            this.m_lblValRX.Font = new Font(PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            // 
            // m_lblValRY
            // 
            this.m_lblValRY.AutoSize = true;
            this.m_lblValRY.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
            this.m_lblValRY.Location = new System.Drawing.Point(117, 182);
            this.m_lblValRY.Name = "m_lblValRY";
            this.m_lblValRY.Size = new System.Drawing.Size(0, 12);
            this.m_lblValRY.TabIndex = 21;
            this.m_lblValRY.Font = new Font(PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            // 
            // m_lblValRZ
            // 
            this.m_lblValRZ.AutoSize = true;
            this.m_lblValRZ.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
            this.m_lblValRZ.Location = new System.Drawing.Point(117, 207);
            this.m_lblValRZ.Name = "m_lblValRZ";
            this.m_lblValRZ.Size = new System.Drawing.Size(0, 12);
            this.m_lblValRZ.TabIndex = 22;
            this.m_lblValRZ.Font = new Font(PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            // 
            // m_lblValX
            // 
            this.m_lblValX.AutoSize = true;
            this.m_lblValX.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
            this.m_lblValX.Location = new System.Drawing.Point(344, 158);
            this.m_lblValX.Name = "m_lblValX";
            this.m_lblValX.Size = new System.Drawing.Size(0, 12);
            this.m_lblValX.TabIndex = 23;
            this.m_lblValX.Font = new Font(PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            // 
            // m_lblValY
            // 
            this.m_lblValY.AutoSize = true;
            this.m_lblValY.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
            this.m_lblValY.Location = new System.Drawing.Point(344, 182);
            this.m_lblValY.Name = "m_lblValY";
            this.m_lblValY.Size = new System.Drawing.Size(0, 12);
            this.m_lblValY.TabIndex = 24;
            this.m_lblValY.Font = new Font(PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            // 
            // m_lblValZ
            // 
            this.m_lblValZ.AutoSize = true;
            this.m_lblValZ.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
            this.m_lblValZ.Location = new System.Drawing.Point(344, 207);
            this.m_lblValZ.Name = "m_lblValZ";
            this.m_lblValZ.Size = new System.Drawing.Size(0, 12);
            this.m_lblValZ.TabIndex = 25;
            this.m_lblValZ.Font = new Font(PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            // 
            // m_lblValFx
            // 
            this.m_lblValFx.AutoSize = true;
            this.m_lblValFx.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
            this.m_lblValFx.Location = new System.Drawing.Point(152, 282);
            this.m_lblValFx.Name = "m_lblValFx";
            this.m_lblValFx.Size = new System.Drawing.Size(0, 12);
            this.m_lblValFx.TabIndex = 26;
            this.m_lblValFx.Font = new Font(PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            // 
            // m_lblValFy
            // 
            this.m_lblValFy.AutoSize = true;
            this.m_lblValFy.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
            this.m_lblValFy.Location = new System.Drawing.Point(152, 306);
            this.m_lblValFy.Name = "m_lblValFy";
            this.m_lblValFy.Size = new System.Drawing.Size(0, 12);
            this.m_lblValFy.TabIndex = 27;
            this.m_lblValFy.Font = new Font(PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            // 
            // m_lblValCx
            // 
            this.m_lblValCx.AutoSize = true;
            this.m_lblValCx.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
            this.m_lblValCx.Location = new System.Drawing.Point(378, 282);
            this.m_lblValCx.Name = "m_lblValCx";
            this.m_lblValCx.Size = new System.Drawing.Size(0, 12);
            this.m_lblValCx.TabIndex = 28;
            this.m_lblValCx.Font = new Font(PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            // 
            // m_lblValCy
            // 
            this.m_lblValCy.AutoSize = true;
            this.m_lblValCy.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
            this.m_lblValCy.Location = new System.Drawing.Point(378, 306);
            this.m_lblValCy.Name = "m_lblValCy";
            this.m_lblValCy.Size = new System.Drawing.Size(0, 12);
            this.m_lblValCy.TabIndex = 29;
            this.m_lblValCy.Font = new Font(PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            // 
            // m_lblValK1
            // 
            this.m_lblValK1.AutoSize = true;
            this.m_lblValK1.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
            this.m_lblValK1.Location = new System.Drawing.Point(117, 390);
            this.m_lblValK1.Name = "m_lblValK1";
            this.m_lblValK1.Size = new System.Drawing.Size(0, 12);
            this.m_lblValK1.TabIndex = 30;
            this.m_lblValK1.Font = new Font(PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            // 
            // m_lblValK2
            // 
            this.m_lblValK2.AutoSize = true;
            this.m_lblValK2.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
            this.m_lblValK2.Location = new System.Drawing.Point(117, 414);
            this.m_lblValK2.Name = "m_lblValK2";
            this.m_lblValK2.Size = new System.Drawing.Size(0, 12);
            this.m_lblValK2.TabIndex = 31;
            this.m_lblValK2.Font = new Font(PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            // 
            // m_lblValK3
            // 
            this.m_lblValK3.AutoSize = true;
            this.m_lblValK3.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
            this.m_lblValK3.Location = new System.Drawing.Point(117, 437);
            this.m_lblValK3.Name = "m_lblValK3";
            this.m_lblValK3.Size = new System.Drawing.Size(0, 12);
            this.m_lblValK3.TabIndex = 32;
            this.m_lblValK3.Font = new Font(PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            // 
            // m_lblValP1
            // 
            this.m_lblValP1.AutoSize = true;
            this.m_lblValP1.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
            this.m_lblValP1.Location = new System.Drawing.Point(344, 390);
            this.m_lblValP1.Name = "m_lblValP1";
            this.m_lblValP1.Size = new System.Drawing.Size(0, 12);
            this.m_lblValP1.TabIndex = 33;
            this.m_lblValP1.Font = new Font(PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            // 
            // m_lblValP2
            // 
            this.m_lblValP2.AutoSize = true;
            this.m_lblValP2.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
            this.m_lblValP2.Location = new System.Drawing.Point(344, 414);
            this.m_lblValP2.Name = "m_lblValP2";
            this.m_lblValP2.Size = new System.Drawing.Size(0, 12);
            this.m_lblValP2.TabIndex = 34;
            this.m_lblValP2.Font = new Font(PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            // 
            // m_lblFov
            // 
            this.m_lblFov.AutoSize = true;
            this.m_lblFov.ForeColor = System.Drawing.Color.White;
            this.m_lblFov.Location = new System.Drawing.Point(74, 251);
            this.m_lblFov.Name = "m_lblFov";
            this.m_lblFov.Size = new System.Drawing.Size(62, 12);
            this.m_lblFov.TabIndex = 8;
            this.m_lblFov.Text = "FoV (degree)";
            this.m_lblFov.Font = new Font(PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);
            // 
            // m_lblFovH
            // 
            this.m_lblFovH.AutoSize = true;
            this.m_lblFovH.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
            this.m_lblFovH.Location = new System.Drawing.Point(304, 390);
            this.m_lblFovH.Name = "m_lblFovH";
            this.m_lblFovH.Size = new System.Drawing.Size(17, 12);
            this.m_lblFovH.TabIndex = 17;
            this.m_lblFovH.Text = "Horizontal";
            this.m_lblFovH.Font = new Font(PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
            // 
            // m_lblValFovH
            // 
            this.m_lblValFovH.AutoSize = true;
            this.m_lblValFovH.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
            this.m_lblValFovH.Location = new System.Drawing.Point(344, 414);
            this.m_lblValFovH.Name = "m_lblValFovH";
            this.m_lblValFovH.Size = new System.Drawing.Size(0, 12);
            this.m_lblValFovH.TabIndex = 34;
            this.m_lblValFovH.Text = "0";
            this.m_lblValFovH.Font = new Font(PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            // 
            // m_lblFovV
            // 
            this.m_lblFovV.AutoSize = true;
            this.m_lblFovV.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
            this.m_lblFovV.Location = new System.Drawing.Point(304, 390);
            this.m_lblFovV.Name = "m_lblFovV";
            this.m_lblFovV.Size = new System.Drawing.Size(17, 12);
            this.m_lblFovV.TabIndex = 17;
            this.m_lblFovV.Text = "Vertical";
            this.m_lblFovV.Font = new Font(PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
            // 
            // m_lblValFovV
            // 
            this.m_lblValFovV.AutoSize = true;
            this.m_lblValFovV.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
            this.m_lblValFovV.Location = new System.Drawing.Point(344, 414);
            this.m_lblValFovV.Name = "m_lblValFovV";
            this.m_lblValFovV.Size = new System.Drawing.Size(0, 12);
            this.m_lblValFovV.TabIndex = 34;
            this.m_lblValFovV.Text = "0";
            this.m_lblValFovV.Font = new Font(PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            // 
            // m_btnClose
            // 
            this.m_btnClose.ForeColor = System.Drawing.ColorTranslator.FromHtml("#B6C3D6");
            this.m_btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btnClose.Location = new System.Drawing.Point(160, 500);
            this.m_btnClose.Name = "m_btnClose";
            this.m_btnClose.Size = new System.Drawing.Size(96, 36);
            this.m_btnClose.TabIndex = 35;
            this.m_btnClose.Text = "Close";
            this.m_btnClose.UseVisualStyleBackColor = true;
            this.m_btnClose.Click += new System.EventHandler(this.m_btnClose_Click);
            this.m_btnClose.Font = new Font(PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);
            // 
            // m_btnExportAs
            // 
            this.m_btnExportAs.ForeColor = System.Drawing.ColorTranslator.FromHtml("#212A39");
            this.m_btnExportAs.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btnExportAs.Location = new System.Drawing.Point(325, 500);
            this.m_btnExportAs.Name = "m_btnExportAs";
            this.m_btnExportAs.Size = new System.Drawing.Size(148, 36);
            this.m_btnExportAs.TabIndex = 36;
            this.m_btnExportAs.Text = "Export as...";
            this.m_btnExportAs.Click += new System.EventHandler(this.m_btnExportAs_Click);
            this.m_btnExportAs.Font = new Font(PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);
            //
            //m_pbGreen
            //
            this.m_pbGreen.Image = Properties.Resources.CaliSuccess;
            this.m_pbGreen.Location = new System.Drawing.Point(222, 12);
            this.m_pbGreen.Name = "m_pbGreen";
            this.m_pbGreen.Size = new System.Drawing.Size(24, 24);
            this.m_pbGreen.TabIndex = 37;
            this.m_pbGreen.TabStop = false;
            //
            //m_lblCalibSucc
            //
            this.m_lblCalibSucc.AutoSize = true;
            this.m_lblCalibSucc.ForeColor = System.Drawing.Color.White;
            this.m_lblCalibSucc.Location = new System.Drawing.Point(147, 62);
            this.m_lblCalibSucc.Name = "m_lblCalibSucc";
            this.m_lblCalibSucc.Size = new System.Drawing.Size(320, 24);
            this.m_lblCalibSucc.TabIndex = 38;
            this.m_lblCalibSucc.Text = "Calibration successful";
            this.m_lblCalibSucc.Font = new Font(PrivateFont.pfc.Families[2], 18, GraphicsUnit.Pixel);
            // 
            // m_pbCopy
            // 
            this.m_pbCopy.Image = global::VPTool.Properties.Resources.copy;
            this.m_pbCopy.SizeMode = PictureBoxSizeMode.CenterImage;
            this.m_pbCopy.Location = new System.Drawing.Point(195, 119);
            this.m_pbCopy.Name = "m_pbCopy";
            this.m_pbCopy.Size = new System.Drawing.Size(22, 22);
            this.m_pbCopy.TabIndex = 39;
            this.m_pbCopy.TabStop = false;
            this.m_pbCopy.BackColor = ColorTranslator.FromHtml(m_sColorHover);
            // 
            //m_pbDivider
            // 
            this.m_pbDivider1.Image = global::VPTool.Properties.Resources.Divider;
            this.m_pbDivider1.Location = new System.Drawing.Point(44, 238);
            this.m_pbDivider1.Name = "m_pbDivider1";
            this.m_pbDivider1.Size = new System.Drawing.Size(533, 1);
            this.m_pbDivider1.TabIndex = 40;
            this.m_pbDivider1.TabStop = false;
            // 
            //m_pbDivider
            // 
            this.m_pbDivider2.Image = global::VPTool.Properties.Resources.Divider;
            this.m_pbDivider2.Location = new System.Drawing.Point(44, 334);
            this.m_pbDivider2.Name = "m_pbDivider2";
            this.m_pbDivider2.Size = new System.Drawing.Size(533, 1);
            this.m_pbDivider2.TabIndex = 41;
            this.m_pbDivider2.TabStop = false;
            // 
            //m_pbDivider
            // 
            this.m_pbDivider3.Image = global::VPTool.Properties.Resources.Divider;
            this.m_pbDivider3.Location = new System.Drawing.Point(44, 334);
            this.m_pbDivider3.Name = "m_pbDivider3";
            this.m_pbDivider3.Size = new System.Drawing.Size(533, 1);
            this.m_pbDivider3.TabIndex = 41;
            this.m_pbDivider3.TabStop = false;

            // 
            // pgCalibResult
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(597, 600);
            this.ControlBox = false;
            this.Controls.Add(this.m_pbDivider3);
            this.Controls.Add(this.m_pbDivider2);
            this.Controls.Add(this.m_pbDivider1);
            this.Controls.Add(this.m_pbCopy);
            this.Controls.Add(this.m_lblCalibSucc);
            this.Controls.Add(this.m_pbGreen);
            this.Controls.Add(this.m_btnExportAs);
            this.Controls.Add(this.m_btnClose);
            this.Controls.Add(this.m_lblFov);
            this.Controls.Add(this.m_lblValFovV);
            this.Controls.Add(this.m_lblFovV);
            this.Controls.Add(this.m_lblValFovH);
            this.Controls.Add(this.m_lblFovH);
            this.Controls.Add(this.m_lblValP2);
            this.Controls.Add(this.m_lblValP1);
            this.Controls.Add(this.m_lblValK3);
            this.Controls.Add(this.m_lblValK2);
            this.Controls.Add(this.m_lblValK1);
            this.Controls.Add(this.m_lblValCy);
            this.Controls.Add(this.m_lblValCx);
            this.Controls.Add(this.m_lblValFy);
            this.Controls.Add(this.m_lblValFx);
            this.Controls.Add(this.m_lblValZ);
            this.Controls.Add(this.m_lblValY);
            this.Controls.Add(this.m_lblValX);
            this.Controls.Add(this.m_lblValRZ);
            this.Controls.Add(this.m_lblValRY);
            this.Controls.Add(this.m_lblValRX);
            this.Controls.Add(this.m_lblK3);
            this.Controls.Add(this.m_lblP2);
            this.Controls.Add(this.m_lblP1);
            this.Controls.Add(this.m_lblK2);
            this.Controls.Add(this.m_lblK1);
            this.Controls.Add(this.m_lblDistort);
            this.Controls.Add(this.m_lblCy);
            this.Controls.Add(this.m_lblCx);
            this.Controls.Add(this.m_lblIC);
            this.Controls.Add(this.m_lblFy);
            this.Controls.Add(this.m_lblFx);
            this.Controls.Add(this.m_lblFL);
            this.Controls.Add(this.m_lblZ);
            this.Controls.Add(this.m_lblY);
            this.Controls.Add(this.m_lblX);
            this.Controls.Add(this.m_lblTranslation);
            this.Controls.Add(this.m_lblRZ);
            this.Controls.Add(this.m_lblRY);
            this.Controls.Add(this.m_lblRX);
            this.Controls.Add(this.m_pnlTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "pgCalibResult";
            this.Load += new System.EventHandler(this.pgCalibResult_Load);
            ((System.ComponentModel.ISupportInitialize)(this.m_pbGreen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbCopy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbDivider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbDivider2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbDivider3)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
