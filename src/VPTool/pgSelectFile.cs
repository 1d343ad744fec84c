/*
 * Builds a borderless dialog that lists the calibration results in the shared
 * Program.m_ctrl.m_dicCR as checkable rows, newest on top, and the focus-mapping entries of
 * m_lsMappingTbl as checkable rows in a section that slides open and shut. Each row's state lives
 * in a strLensFile entry of m_lsStrLensFile or m_lsStrFocusMapping. The mouse handlers find that
 * entry through the checkbox's Name, flip bChecked, swap the image, and then keep the all-check
 * boxes and the Next button in step. Rows whose focus and zoom encoder values match another row
 * get a warning icon. Next writes the choices back into Program.m_ctrl as joined strings, which
 * the constructor and initZoomPnlData read to pre-check rows next time, then opens pgChooseFile
 * when selected rows share encoder values and pgDataExport otherwise. Two background loops,
 * started in the constructor and ended by OnFormClosed, use Invoke to run the slide steps and the
 * fade-mask moves on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace VPTool
{
    /// <summary>
    /// Topmost, borderless dialog whose constructor reads Program.m_ctrl to build both row lists,
    /// so it shows that shared state as it was when the instance was created.
    /// </summary>
    public class pgSelectFile : Form
    {
        #region Define Parameter
        /// <summary>
        /// One entry per calibration result, stored at the index of its timestamp in ascending
        /// order, so index 0 is the oldest and is drawn lowest in the panel.
        /// </summary>
        List<strLensFile> m_lsStrLensFile = new List<strLensFile>();
        /// <summary>
        /// One entry per focus-mapping row, in the descending input-focus order that
        /// initFocusPnlData sorts the shared table into.
        /// </summary>
        List<strLensFile> m_lsStrFocusMapping = new List<strLensFile>();
        /// <summary>
        /// Fade-mask loop; it runs until m_bStopThrd is set.
        /// </summary>
        private Task m_taskUpdateFadeout;
        private enCombineLensParent m_enParentName;
        /// <summary>
        /// Focus-section slide loop; it runs until m_bStopThrd is set.
        /// </summary>
        private Task m_taskUpdateFocusUI;
        /// <summary>
        /// Timer that runs on the UI thread every 100 ms and sets the header checkbox image from
        /// the cursor position.
        /// </summary>
        private System.Windows.Forms.Timer m_tmrStatus;
        /// <summary>
        /// Passed unchanged to pgDataExport when Next finds no duplicate encoder group.
        /// </summary>
        private string m_sFilePath = "";

        // record for update pnldata UI
        private int m_nRecordPnlY = 0;
        /// <summary>
        /// True keeps threadUpdateFocusLs idle. M_sPicbtnFData_MouseClick clears it to start a
        /// slide, and CollapseFocusDataTbl sets it again when the focus panel reaches its full or
        /// empty height.
        /// </summary>
        private bool m_bPauseThrd = true;
        /// <summary>
        /// True ends both background loops.
        /// </summary>
        private volatile bool m_bStopThrd = false;
        #endregion

        #region Control
        private IContainer components = null;
        /// <summary>
        /// Scroll area whose PnlDataBass holds the header, focus panel, zoom title and zoom panel;
        /// PnlDataBass.Location.Y is the scroll offset that the fade loop watches.
        /// </summary>
        private CustomScrollArea m_CtrlBass;
        /// <summary>
        /// Holds one checkbox, index label, name label, warning icon and optional NEW badge per
        /// calibration result, 48 px per row.
        /// </summary>
        private Panel m_pnlZoomData;
        private Label m_lblTitle;
        /// <summary>
        /// Enabled only while at least one row in either list is checked, as enableExportBtn
        /// recomputes after each change.
        /// </summary>
        private CsView.VPPrimaryBtn m_btnNext;
        private CsView.VPSecondaryBtn m_btnCancel;
        /// <summary>
        /// Checks or clears every calibration row at once; disabled when there is only one result.
        /// </summary>
        private CsView.CheckedPictureBox m_pbAllChk;
        private Label m_lblResultLs;
        private PictureBox m_pbDividZoom;
        private PictureBox m_pbFade;
        /// <summary>
        /// Shown, with m_lblWarning, below the scroll area only when at least two rows share
        /// encoder values.
        /// </summary>
        private PictureBox m_pbWarning;
        private Label m_lblWarning;
        /// <summary>
        /// Header of the focus section. m_pbFront is its all-check image, m_pbBack is the arrow for
        /// the slide direction, and m_bAllChecked holds the all-check state.
        /// </summary>
        private TwoSmallPicButton m_spBtnFData;
        /// <summary>
        /// Starts at height 0; the MaximumSize height set by initFocusPnlData is the open height
        /// where the slide stops.
        /// </summary>
        private Panel m_pnlFocusData;
        private Label m_lblInputF;
        private Label m_lblMappingF;
        private PictureBox m_pbDividFocus;
        private Panel m_pnlZoomDataTitle;
        #endregion

        #region Delegate for Method
        /// <summary>
        /// Wraps updateFadeoutLocation so the fade loop can run it on the UI thread through Invoke.
        /// </summary>
        private delegate void DelUpdateFadeout();
        /// <summary>
        /// Wraps CollapseFocusDataTbl so the slide loop can run it on the UI thread through Invoke.
        /// </summary>
        private delegate void DelUpdateFocusLs();
        #endregion

        public pgSelectFile(string sFilePath = "")
        {
            // Creates the controls first, because every following line sets their sizes, images
            // and state.
            InitializeComponent();
            m_sFilePath = sFilePath;
            // Sets the zoom all-check box. && binds tighter than ||, so the box starts clear when
            // there are no results, or when the stored selection names fewer rows than exist.
            // Example: three results and a stored 'A;B;' lose the trailing ';' before the split,
            // giving two names, fewer than three. With no stored selection every row starts
            // checked, and so does this box.
            if (Program.m_ctrl.m_sSelectedLensFiles != "" && Program.m_ctrl.m_sSelectedLensFiles.Substring(0, Program.m_ctrl.m_sSelectedLensFiles.Length - 1).Split(';').Length < Program.m_ctrl.m_dicCR.Count || Program.m_ctrl.m_dicCR.Count == 0)
            {
                m_pbAllChk.Image = Properties.Resources.Checkbox;
                m_pbAllChk.Checked = false;
            }
            else
            {
                m_pbAllChk.Image = Properties.Resources.StateActive;
                m_pbAllChk.Checked = true;
            }
            // With a single result the box is disabled and shown checked, matching the single row,
            // which initZoomPnlData also locks checked.
            if(Program.m_ctrl.m_dicCR.Count == 1)
            {
                m_pbAllChk.Image = Properties.Resources.chkbDisable;
                m_pbAllChk.Enabled = false;
                m_pbAllChk.Checked = true;
            }

            // Fixed sizes are set here; positions come from OnResize.
            m_pbAllChk.Size = new Size(24, 24);
            m_lblResultLs.Size = new Size(445, 24);
            m_pbDividZoom.Size = new Size(568, 1);

            m_pbFade.Size = new Size(568, 48);

            // Header caption carries the entry count; three entries give 'Focus data (3)'.
            m_spBtnFData.Text = "Focus data (" + Program.m_ctrl.m_lsMappingTbl.Count.ToString() + ")";
            m_spBtnFData.Size = new Size(540, 48);
            // Clips the header to a rectangle with 5 px rounded corners, using the GDI region from
            // CreateRoundRectRgn.
            m_spBtnFData.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, m_spBtnFData.Width, m_spBtnFData.Height, 5, 5));
            // Zero height means the focus section starts closed; it is one pixel narrower than the
            // header.
            m_pnlFocusData.Size = new Size(m_spBtnFData.Width-1,0);

            m_pnlZoomDataTitle.Size = new Size(540, 52);
            m_pnlZoomDataTitle.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, m_pnlZoomDataTitle.Width, m_pnlZoomDataTitle.Height, 5, 5));

            // Order matters: initZoomPnlData reads the header height when sizing the content, and
            // initFocusPnlData shrinks the header to 0 x 0 when there are no mapping entries.
            initFocusPnlData();
            initZoomPnlData();
            // Changing the size runs the OnResize override, which places all controls for the 600
            // x 680 layout.
            Size = new Size(600, 680);
            Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, Width, Height, 5, 5));
            // Both loops poll shared fields and marshal work back through Invoke, so they start
            // only after all controls exist.
            m_taskUpdateFadeout = Task.Factory.StartNew(() => threadUpdateFadeout());
            m_taskUpdateFocusUI = Task.Factory.StartNew(() => threadUpdateFocusLs());
            m_tmrStatus = new System.Windows.Forms.Timer();
            m_tmrStatus.Tick += new EventHandler(M_tmrStatus_Tick);
            m_tmrStatus.Interval = 100;
            m_tmrStatus.Start();
            // Keeps the dialog above other windows and gives it focus when created.
            TopMost = true;
            BringToFront();
            Activate();
        }
        #region Timer be used to detect state of mouse ,and update picturebox
        /// <summary>
        /// Swaps the header checkbox between its highlighted and plain images by hit-testing the
        /// cursor against a 20 px square 8 px inside the header. Example: with the form's Left at
        /// 100, m_CtrlBass at X 32, and PnlDataBass and the header at X 0, nGX is 140 and the
        /// square spans screen X 140 to 160.
        /// </summary>
        private void M_tmrStatus_Tick(object sender, EventArgs e)
        {

            //global X
            int wTop = Top;
            int wLeft = Left;
            // 8 pixel is picturebox image loaction to picturebox location
            int nGX = wLeft + m_CtrlBass.Location.X + m_CtrlBass.PnlDataBass.Location.X + m_spBtnFData.Location.X+8;
            //global Y
            int nGY = wTop + m_CtrlBass.Location.Y + m_CtrlBass.PnlDataBass.Location.Y + m_spBtnFData.Location.Y+8;

            // Acts only while the header is not all-checked and the table has entries; otherwise
            // the header's own hover and leave handlers choose the image.
            if (!m_spBtnFData.m_bAllChecked && Program.m_ctrl.m_lsMappingTbl.Count != 0)
            {
                if (Cursor.Position.X >= nGX && Cursor.Position.X <= nGX + 20 && Cursor.Position.Y >= nGY && Cursor.Position.Y <= nGY + 20)
                {
                    m_spBtnFData.m_pbFront.Image = Properties.Resources.chkbHighlighted;
                }
                else
                {
                    m_spBtnFData.m_pbFront.Image = Properties.Resources.Checkbox;
                }
                m_spBtnFData.Invalidate();
            }
        }
        #endregion

        #region InitForm
        /// <summary>
        /// Builds one row per calibration result in timestamp order, marks rows with duplicate
        /// encoder values, and sizes the zoom panel and the scroll content. Any exception ends the
        /// build early and is absorbed by the empty catch.
        /// </summary>
        private void initZoomPnlData()
        {
            List<DateTime> lsFileTime = new List<DateTime>();
            bool bWarning = false;
            try
            {
                // Keys are this title prefix followed by a timestamp, so the timestamp starts at
                // this length.
                int nTitle = Program.m_ctrl.m_sOriginResultTitle.Length;
                // Each timestamp must match 'yyyy-MM-dd-HH.mm.ss' exactly. A key that fails to
                // parse throws FormatException before any entry is added, leaving m_lsStrLensFile
                // empty.
                lsFileTime = Program.m_ctrl.m_dicCR.Select(kvp => DateTime.ParseExact(kvp.Key.Substring(nTitle), "yyyy-MM-dd-HH.mm.ss", System.Globalization.CultureInfo.InvariantCulture)).ToList();
                lsFileTime.Sort(); // oldtime in first
                // Fills the list with empty entries so the loop below can store each row straight
                // at its timestamp index.
                lsFileTime.ForEach(item => m_lsStrLensFile.Add(new strLensFile()));
                int nX = 16;
                int nY = 24;

                foreach (KeyValuePair<string, CalibrationResult> kvp in Program.m_ctrl.m_dicCR)
                {
                    // Finds this key's slot by searching for its formatted timestamp inside the
                    // key; two keys with the same timestamp get the same first index, and the
                    // later one overwrites the slot.
                    int nInd = lsFileTime.FindIndex(dt => kvp.Key.Contains(dt.ToString("yyyy-MM-dd-HH.mm.ss")));
                    string[] sLs = kvp.Key.Split('_');
                    double dFocusVal = kvp.Value.m_dFocusEncoder;
                    double dZoomVal = kvp.Value.m_dZoomEncoder;

                    // Newest rows go on top: with three results, index 2 lands at y 8, index 1 at
                    // y 56 and index 0 at y 104.
                    nY = 8 + 48 * (Program.m_ctrl.m_dicCR.Count - nInd - 1);
                    nX = 16;
                    // Row name is the 9-character 'MMdd_HHmm' stamp followed by the encoder part.
                    // Later code cuts the stamp off with Substring(9) to compare rows by encoder
                    // values alone.
                    string sFileName = lsFileTime[nInd].ToString("MMdd_HHmm") + "_Focus" + dFocusVal + "_Zoom" + dZoomVal;
                    strLensFile strLensFile = new strLensFile();
                    strLensFile.pbCheckbox = new PictureBox();
                    strLensFile.pbCheckbox.Size = new Size(24, 24);
                    strLensFile.pbCheckbox.SizeMode = PictureBoxSizeMode.StretchImage;
                    // A row is pre-checked when no earlier selection is stored, or when its row
                    // name occurs anywhere in either stored selection string. Contains matches
                    // substrings.
                    if (Program.m_ctrl.m_sSelectedLensFiles == "" || Program.m_ctrl.m_sSelectedLensFiles.Contains(sFileName) || Program.m_ctrl.m_sSelectedDupliEncoder.Contains(sFileName))
                    {
                        strLensFile.pbCheckbox.Image = Properties.Resources.StateActive;
                        strLensFile.bChecked = true;
                    }
                    else
                    {
                        strLensFile.pbCheckbox.Image = Properties.Resources.Checkbox;
                        strLensFile.bChecked = false;
                    }
                    // A single result is always selected and its checkbox cannot be clicked.
                    if (Program.m_ctrl.m_dicCR.Count == 1)
                    {
                        strLensFile.pbCheckbox.Image = Properties.Resources.chkbDisable;
                        strLensFile.pbCheckbox.Enabled = false;
                        strLensFile.bChecked = true;
                    }
                    // The row's click, hover and leave handlers all locate the row through the
                    // checkbox Name set below.
                    strLensFile.pbCheckbox.MouseClick += new MouseEventHandler(M_pbChk_MouseClick);
                    strLensFile.pbCheckbox.MouseHover += new EventHandler(M_pbChk_MouseHover);
                    strLensFile.pbCheckbox.MouseLeave += new EventHandler(M_pbChk_MouseLeave);
                    // Name equals sFileName; the handlers take the first match if two rows share a
                    // name.
                    strLensFile.pbCheckbox.Name = sFileName;
                    strLensFile.pbCheckbox.Location = new Point(nX, nY);
                    strLensFile.sFileName = sFileName;
                    // nNum is the 1-based age rank, 1 for the oldest. It is shown as the row
                    // number and prefixed to duplicate entries in selectedFilesAndFindDupli.
                    strLensFile.nNum = nInd + 1;
                    strLensFile.dFocusVal = dFocusVal;
                    strLensFile.dZoomVal = dZoomVal;
                    nX += 32;
                    strLensFile.lblIndex = new Label();
                    strLensFile.lblIndex.Text = strLensFile.nNum.ToString();
                    strLensFile.lblIndex.Font = new Font(CsFont.PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);
                    strLensFile.lblIndex.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
                    strLensFile.lblIndex.Size = new Size(25, 24);
                    strLensFile.lblIndex.TextAlign = ContentAlignment.MiddleRight;
                    strLensFile.lblIndex.Location = new Point(nX, nY);
                    nX += 33;
                    strLensFile.lblFileName = new Label();
                    strLensFile.lblFileName.Text = sFileName;
                    strLensFile.lblFileName.Font = new Font(CsFont.PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);
                    strLensFile.lblFileName.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
                    strLensFile.lblFileName.AutoSize = true;
                    strLensFile.lblFileName.Location = new Point(nX, nY);
                    // The name label auto-sizes, so the warning icon's x is estimated at 10 px per
                    // character; a 26-character name puts it 260 px past the label's left edge.
                    nX = strLensFile.lblFileName.Location.X + sFileName.Length * 10;
                    strLensFile.pbWarning = new PictureBox();
                    strLensFile.pbWarning.Visible = false;
                    strLensFile.pbWarning.Size = new Size(18, 18);
                    strLensFile.pbWarning.SizeMode = PictureBoxSizeMode.StretchImage;
                    strLensFile.pbWarning.Image = Properties.Resources.yellowWarning;
                    strLensFile.pbWarning.Location = new Point(nX, nY);
                    nX = strLensFile.pbWarning.Location.X + strLensFile.pbWarning.Width + 16;

                    // Only keys listed in m_lssAddExtractLensCR get the 40 x 18 NEW badge, placed
                    // after the warning icon's slot.
                    if (Program.m_ctrl.m_lssAddExtractLensCR.Find(x => x == kvp.Key) != null)
                    {
                        strLensFile.lblNew = new Label();
                        strLensFile.lblNew.Text = "NEW";
                        strLensFile.lblNew.Size = new Size(40, 18);
                        strLensFile.lblNew.Font = new Font(CsFont.PrivateFont.pfc.Families[2], 12, GraphicsUnit.Pixel);
                        strLensFile.lblNew.TextAlign = ContentAlignment.MiddleCenter;
                        strLensFile.lblNew.ForeColor = ColorTranslator.FromHtml("#FFFFFF");
                        strLensFile.lblNew.BackColor = ColorTranslator.FromHtml("#00B3E3");
                        strLensFile.lblNew.Location = new Point(nX, nY);
                        strLensFile.lblNew.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, strLensFile.lblNew.Width, strLensFile.lblNew.Height, 3, 3));
                    }

                    strLensFile.sDicKey = kvp.Key;
                    // Stores the finished row at its timestamp index, replacing the empty entry
                    // added before the loop.
                    m_lsStrLensFile[nInd] = strLensFile;
                    m_pnlZoomData.Controls.Add(strLensFile.pbCheckbox);
                    m_pnlZoomData.Controls.Add(strLensFile.lblIndex);
                    m_pnlZoomData.Controls.Add(strLensFile.lblFileName);
                    m_pnlZoomData.Controls.Add(strLensFile.lblNew);
                    m_pnlZoomData.Controls.Add(strLensFile.pbWarning);
                }
                for (int i = 0; i < m_lsStrLensFile.Count; i++)
                {
                    // Any group of two or more rows with the same encoder part marks every member
                    // with the warning icon and turns on the shared warning text.
                    if (m_lsStrLensFile.FindAll(x => x.sFileName.Substring(9) == m_lsStrLensFile[i].sFileName.Substring(9)).Count > 1)
                    {
                        strLensFile sTmp = m_lsStrLensFile[i];
                        sTmp.pbWarning.Visible = true;
                        bWarning = true;
                        m_lsStrLensFile[i] = sTmp;
                    }
                }

                // Total content height: 8 px margin plus 48 px per row, 24 px, the header height
                // and 32 px. Three rows with a 48 px header give 8 + 144 + 24 + 48 + 32 = 256.
                nY = 8 + 48 * (m_lsStrLensFile.Count) + 24 +m_spBtnFData.Height+32;
                if (bWarning)
                {
                    // With the warning shown, the scroll area shrinks from 460 to 450 px tall.
                    m_CtrlBass.ThisSize = new Size(568, 450);
                    m_pbWarning.Visible = true;
                    m_lblWarning.Visible = true;
                }
                else
                {
                    m_pbWarning.Visible = false;
                    m_lblWarning.Visible = false;
                }
                // The zoom panel takes the content height minus 2 px; the scroll content gets the
                // full height and is 4 px narrower than the scroll area.
                m_pnlZoomData.Size = new Size(m_pnlZoomDataTitle.Width, nY - 2);
                m_CtrlBass.PnlDataBassSize = new Size(m_CtrlBass.Width-4, nY);

                // Clip height covers just the rows, 8 + 48 * (n - 1) + 40, so three results give
                // 144. Starting the region at y -10 pushes the top corners out of view, so only
                // the bottom corners are rounded.
                int nRegionH = 8 + 48 * (Program.m_ctrl.m_dicCR.Count - 1) + 40;
                m_pnlZoomData.Region = Region.FromHrgn(CreateRoundRectRgn(0, -10, m_pnlZoomData.Width, nRegionH, 5, 5));

                nX = 33;
                // Form coordinates: the warning icon and label are children of the form, not of
                // the scroll area.
                nY = 580;
                m_pbWarning.Location = new Point(nX, nY);

                nX = m_pbWarning.Location.X+m_pbWarning.Width+9;
                m_lblWarning.Location = new Point(nX, nY);
                m_pnlZoomData.Invalidate();
            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// Builds one checked row per focus-mapping entry inside m_pnlFocusData and records the
        /// panel's open height. Any exception ends the build early and is absorbed by the empty
        /// catch.
        /// </summary>
        private void initFocusPnlData()
        {
            try
            {

                // With no entries, the header becomes 0 x 0 and the panel's maximum height is 0,
                // so the section takes no space.
                if (Program.m_ctrl.m_lsMappingTbl.Count == 0)
                {
                    m_spBtnFData.Size = new Size(0, 0);
                    m_pnlFocusData.MaximumSize = new Size(m_CtrlBass.Width-4, 0);
                    m_pnlFocusData.Invalidate();
                }
                else
                {
                    m_CtrlBass.PnlDataBass.Controls.Add(m_spBtnFData);
                    // intialize focus title 
                    initFocusTitleLocation();
                    int nX = 16;
                    int nW = 0;
                    int nY = 0;

                    nY = m_lblInputF.Location.Y + m_lblInputF.Height + 16;
                    // Sorts the shared table in place, largest input focus first, by parsing each
                    // input label's text as a double: inputs 0.8, 3 and 1.5 come out as 3, 1.5,
                    // 0.8. Text that is not a number throws here.
                    Program.m_ctrl.m_lsMappingTbl.Sort((x, y) => -Convert.ToDouble(x.m_lblInput.Text).CompareTo(Convert.ToDouble(y.m_lblInput.Text)));

                    for (int i = 0; i < Program.m_ctrl.m_lsMappingTbl.Count; i++)
                    {
                        strLensFile strLensFile = new strLensFile();
                        strLensFile.pbCheckbox = new PictureBox();
                        strLensFile.pbCheckbox.Size = new Size(24, 24);
                        strLensFile.pbCheckbox.Image = Properties.Resources.StateActive;
                        strLensFile.pbCheckbox.SizeMode = PictureBoxSizeMode.StretchImage;
                        strLensFile.bChecked = true;
                        strLensFile.pbCheckbox.MouseClick += new MouseEventHandler(M_pbChkF_MouseClick);
                        strLensFile.pbCheckbox.MouseHover += new EventHandler(M_pbChkF_MouseHover);
                        strLensFile.pbCheckbox.MouseLeave += new EventHandler(M_pbChkF_MouseLeave);
                        // Name is the input-focus text; the focus row handlers match it against
                        // lblInputFocus.Text, and selectedFocusMapping writes it out.
                        strLensFile.pbCheckbox.Name = Program.m_ctrl.m_lsMappingTbl[i].m_lblInput.Text;
                        strLensFile.pbCheckbox.Location = new Point(nX, nY);
                        // Parsed the same way as in the sort above.
                        strLensFile.dFocusVal = Convert.ToDouble(Program.m_ctrl.m_lsMappingTbl[i].m_lblInput.Text);

                        nW = strLensFile.pbCheckbox.Location.X + strLensFile.pbCheckbox.Width + 16;
                        // These label objects come from Program.m_ctrl.m_lsMappingTbl, so the
                        // font, colors and location set here change the shared labels, and adding
                        // them to m_pnlFocusData makes it their parent.
                        strLensFile.lblInputFocus = Program.m_ctrl.m_lsMappingTbl[i].m_lblInput;
                        strLensFile.lblInputFocus.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 16, GraphicsUnit.Pixel);
                        strLensFile.lblInputFocus.TextAlign = ContentAlignment.MiddleLeft;
                        strLensFile.lblInputFocus.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
                        strLensFile.lblInputFocus.Location = new Point(nW, nY);
                        nW = m_lblMappingF.Location.X;
                        strLensFile.lblFocusMapping = Program.m_ctrl.m_lsMappingTbl[i].m_lblMapping;
                        strLensFile.lblFocusMapping.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 16, GraphicsUnit.Pixel);
                        strLensFile.lblFocusMapping.TextAlign = ContentAlignment.MiddleLeft;
                        strLensFile.lblFocusMapping.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
                        strLensFile.lblFocusMapping.Location = new Point(nW, nY);
                        // The NEW badge appears only when entries were added from history and this
                        // entry carries a badge label.
                        if (Program.m_ctrl.m_bAddFromHistory && Program.m_ctrl.m_lsMappingTbl[i].m_lblNew != null)
                        {
                            nW = m_lblMappingF.Location.X + m_lblMappingF.Width+8;
                            strLensFile.lblNew = Program.m_ctrl.m_lsMappingTbl[i].m_lblNew;
                            strLensFile.lblNew.Font = new Font(CsFont.PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);
                            strLensFile.lblNew.TextAlign = ContentAlignment.MiddleLeft;
                            strLensFile.lblNew.ForeColor = ColorTranslator.FromHtml("#FFFFFF");
                            strLensFile.lblNew.BackColor = ColorTranslator.FromHtml("#00B3E3");
                            strLensFile.lblNew.Location = new Point(nW, nY);
                            strLensFile.lblNew.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, strLensFile.lblNew.Width, strLensFile.lblNew.Height, 5, 5));
                        }
                        m_lsStrFocusMapping.Add(strLensFile);
                        m_pnlFocusData.Controls.Add(strLensFile.pbCheckbox);
                        m_pnlFocusData.Controls.Add(strLensFile.lblInputFocus);
                        m_pnlFocusData.Controls.Add(strLensFile.lblFocusMapping);
                        m_pnlFocusData.Controls.Add(strLensFile.lblNew);
                        // Each row takes the 24 px checkbox height plus 16 px spacing, so after
                        // the loop nY is the full open height of the panel.
                        nY += strLensFile.pbCheckbox.Size.Height + 16;
                    }

                    // CollapseFocusDataTbl stops opening the panel when its height reaches this
                    // maximum.
                    m_pnlFocusData.MaximumSize = new Size(m_CtrlBass.Width-4, nY);
                    m_pnlFocusData.Invalidate();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Places the divider and the two column titles at the top of the focus panel. It runs from
        /// initFocusPnlData and from every OnResize, and the divider takes the header's current
        /// width.
        /// </summary>
        private void initFocusTitleLocation()
        {
            // line
            int nX = 0;
            int nY = 0;
            m_pbDividFocus.Location = new Point(nX, nY);
            m_pbDividFocus.Size = new Size(m_spBtnFData.Width, 1);
            // input focus
            nX = 56;
            nY = m_pbDividFocus.Location.Y + m_pbDividFocus.Height + 6;
            m_lblInputF.Location = new Point(nX, nY);
            m_lblInputF.Size = new Size(190, 20);
            // mapping focus
            nX = m_lblInputF.Location.X + m_lblInputF.Width + 16;
            m_lblMappingF.Location = new Point(nX, nY);
            m_lblMappingF.Size = new Size(150, 20);
        }
        #endregion

        #region M_sPicbtnFData Event
        /// <summary>
        /// Toggles every focus row to the header's new all-check state; it is reached from
        /// M_sPicbtnFData_MouseClick when the click falls on the header checkbox, and does nothing
        /// when the table is empty.
        /// </summary>
        private void M_pbFront_MouseClick()
        {
            // update image
            if (Program.m_ctrl.m_lsMappingTbl.Count == 0)
                return;
            if (m_spBtnFData.m_bAllChecked)
            {
                m_spBtnFData.m_bAllChecked = false;
                m_spBtnFData.m_pbFront.Image = Properties.Resources.Checkbox;
            }
            else
            {
                m_spBtnFData.m_bAllChecked = true;
                m_spBtnFData.m_pbFront.Image = Properties.Resources.StateActive;
            }
            // Each row gets the header's bChecked value and image; the entry is read, changed and
            // stored back at its index.
            for (int i = 0; i < m_lsStrFocusMapping.Count; i++)
            {
                strLensFile strLensFile = m_lsStrFocusMapping[i];
                strLensFile.bChecked = m_spBtnFData.m_bAllChecked;
                strLensFile.pbCheckbox.Image = m_spBtnFData.m_pbFront.Image;
                m_lsStrFocusMapping[i] = strLensFile;
            }
            m_spBtnFData.Invalidate();
            // check ok btn is enable or not
            enableExportBtn();
        }

        /*  mouse event for the check item */
        private void M_pbChkF_MouseLeave(object sender, EventArgs e)
        {
            // Leave and hover only switch between the plain and highlighted image for the row's
            // current state; bChecked is unchanged.
            PictureBox pictureBox = (PictureBox)sender;
            // Finds the row whose input-focus label text equals the checkbox Name; -1 means the
            // sender is not a known row and nothing changes.
            int nInd = m_lsStrFocusMapping.FindIndex(x => x.lblInputFocus.Text == pictureBox.Name);
            if (nInd == -1)
                return;
            strLensFile strLensFile = m_lsStrFocusMapping[nInd];
            if (!strLensFile.bChecked)
            {
                strLensFile.pbCheckbox.Image = Properties.Resources.Checkbox;
            }
            else
            {
                strLensFile.pbCheckbox.Image = Properties.Resources.StateActive;
            }
            m_lsStrFocusMapping[nInd] = strLensFile;
        }
        /// <summary>
        /// Highlighted image variant for the row's current checked state.
        /// </summary>
        private void M_pbChkF_MouseHover(object sender, EventArgs e)
        {
            PictureBox pictureBox = (PictureBox)sender;
            int nInd = m_lsStrFocusMapping.FindIndex(x => x.lblInputFocus.Text == pictureBox.Name);
            if (nInd == -1)
                return;
            strLensFile strLensFile = m_lsStrFocusMapping[nInd];
            if (!strLensFile.bChecked)
            {
                strLensFile.pbCheckbox.Image = Properties.Resources.chkbHighlighted;
            }
            else
            {
                strLensFile.pbCheckbox.Image = Properties.Resources.StateActive_highlighted;
            }
            m_lsStrFocusMapping[nInd] = strLensFile;
        }
        /// <summary>
        /// Flips one focus row. The header all-check is then checked only if no row is left
        /// unchecked, and the Next button is recomputed.
        /// </summary>
        private void M_pbChkF_MouseClick(object sender, MouseEventArgs e)
        {

            PictureBox pictureBox = (PictureBox)sender;
            int nInd = m_lsStrFocusMapping.FindIndex(x => x.lblInputFocus.Text == pictureBox.Name);
            if (nInd == -1)
                return;

            strLensFile strLensFile = m_lsStrFocusMapping[nInd];
            if (strLensFile.bChecked)
            {
                strLensFile.bChecked = false;
                strLensFile.pbCheckbox.Image = Properties.Resources.Checkbox;
            }
            else
            {
                strLensFile.bChecked = true;
                strLensFile.pbCheckbox.Image = Properties.Resources.StateActive;
            }
            m_lsStrFocusMapping[nInd] = strLensFile;

            // update label all btn status
            if (m_lsStrFocusMapping.FindAll(x => !x.bChecked).Count > 0)
            {
                m_spBtnFData.m_pbFront.Image = Properties.Resources.Checkbox;
                m_spBtnFData.m_bAllChecked = false;
                m_spBtnFData.Invalidate();
            }
            else if (m_lsStrFocusMapping.FindAll(x => !x.bChecked).Count == 0)
            {
                // Reached only when every focus row is checked.
                m_spBtnFData.m_pbFront.Image = Properties.Resources.StateActive;
                m_spBtnFData.m_bAllChecked = true;
                m_spBtnFData.Invalidate();
            }
            enableExportBtn();
        }
        #endregion

        #region  m_pnlZoomData item event

        /// <summary>
        /// Next is enabled when at least one calibration row or focus row is checked, and disabled
        /// when both lists are fully cleared.
        /// </summary>
        private void enableExportBtn()
        {
            if (m_lsStrFocusMapping.FindAll(x => x.bChecked).Count > 0 || m_lsStrLensFile.FindAll(x => x.bChecked).Count > 0)
                m_btnNext.Enabled = true;
            else
                m_btnNext.Enabled = false;
        }
        /// <summary>
        /// Runs one 50 px slide step per pass while m_bPauseThrd is false, and sleeps 1 ms between
        /// polls otherwise. It ends when the form closes. Exceptions are logged and the loop
        /// goes on.
        /// </summary>
        private void threadUpdateFocusLs()
        {
            // While a slide runs there is no sleep, so the next step is requested as soon as the
            // previous Invoke returns.
            while (!m_bStopThrd)
            {
                try
                {
                    if (!m_bPauseThrd)
                    {
                        DelUpdateFocusLs invoke = new DelUpdateFocusLs(CollapseFocusDataTbl);
                        // Invoke blocks this worker until the UI thread has run one step, so steps
                        // never overlap.
                        Invoke(invoke);
                    }
                    else
                    {
                        Thread.Sleep(1);
                    }
                }
                catch (Exception e)
                {
                    // Errors go to the application log with the method name and stack trace, and
                    // the loop continues.
                    Program.m_ctrl.FormatLine("threadUpdateFocusLs", e.StackTrace + ":" + e.ToString());
                }
            }
        }
        /// <summary>
        /// True means the focus panel is closed, so the next slide opens it;
        /// M_sPicbtnFData_MouseClick sets it from the current height before each slide.
        /// </summary>
        bool m_bCollapsed = true;
        /// <summary>
        /// Does one 50 px step of the slide. Opening ends when the height equals MaximumSize, which
        /// clamps the last step: a 120 px maximum is reached through 50, 100, 120. Closing ends
        /// when the height equals MinimumSize.
        /// </summary>
        private void CollapseFocusDataTbl()
        {
            if (m_bCollapsed)
            {
                m_pnlFocusData.Height += 50;
                // Keeps the growing panel drawn above the zoom title it moves over.
                m_pnlFocusData.BringToFront();
                if (m_pnlFocusData.Size.Height == m_pnlFocusData.MaximumSize.Height)
                {
                    m_bPauseThrd = true;
                    m_bCollapsed = false;
                    // The rounded clip is applied only once the panel is fully open.
                    m_pnlFocusData.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, m_pnlFocusData.Width, m_pnlFocusData.Height, 5, 5));

                }
                // While opening, the scrollable content covers the zoom panel plus the focus
                // panel; while closing, it covers the zoom panel alone.
                m_CtrlBass.PnlDataBassSize = new Size(m_CtrlBass.Width-4, m_pnlZoomData.Height + m_pnlFocusData.Height);
            }
            else
            {
                m_pnlFocusData.Height -= 50;
                if (m_pnlFocusData.Size.Height == m_pnlFocusData.MinimumSize.Height)
                {
                    m_bPauseThrd = true;
                    m_bCollapsed = true;
                }
                m_CtrlBass.PnlDataBassSize = new Size(m_CtrlBass.Width-4, m_pnlZoomData.Height);
            }
            // Re-running the layout moves the zoom title and zoom panel to 8 px below the focus
            // panel's new height on every step.
            OnResize(null);
        }
        /// <summary>
        /// Polls the content panel's Y offset and has the UI thread move the fade mask only when
        /// that offset differs from the last one recorded. Exceptions are ignored, and the loop
        /// runs until m_bStopThrd is set.
        /// </summary>
        private void threadUpdateFadeout()
        {
            while (!m_bStopThrd)
            {
                try
                {
                    // Offset unchanged since the last move: sleep 1 ms and poll again.
                    if (m_nRecordPnlY == m_CtrlBass.PnlDataBass.Location.Y)
                    {
                        Thread.Sleep(1);
                    }
                    else
                    {
                        DelUpdateFadeout invoke = new DelUpdateFadeout(updateFadeoutLocation);
                        Invoke(invoke);
                    }

                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// Records the offset first, so the loop stays idle until the next scroll.
        /// </summary>
        private void updateFadeoutLocation()
        {
            m_nRecordPnlY = m_CtrlBass.PnlDataBass.Location.Y;
            // Offsets the mask by the scroll position: with a 460 px scroll area, a 48 px mask and
            // an offset of -100, y = 460 - 48 + 100 = 512.
            m_pbFade.Location = new Point(32, m_CtrlBass.Height - m_pbFade.Height- m_CtrlBass.PnlDataBass.Location.Y);
        }
        /// <summary>
        /// Tests whether the cursor lies in the 8 to 28 px band from the header's top-left corner
        /// on both axes, the area where the header checkbox image sits. Offsets are taken as
        /// absolute values.
        /// </summary>
        private bool isInFrontPic()
        {
            //global X
            int wTop = Top;
            int wLeft = Left;
            // 8 pixel is picturebox image loaction to picturebox location
            double dOffsetX = Math.Abs(Cursor.Position.X - wLeft - m_CtrlBass.Location.X - m_CtrlBass.PnlDataBass.Location.X - m_spBtnFData.Location.X);
            //global Y
            double dOffsetY = Math.Abs(Cursor.Position.Y - wTop - m_CtrlBass.Location.Y - m_CtrlBass.PnlDataBass.Location.Y - m_spBtnFData.Location.Y);

            if (dOffsetX >= 8 && dOffsetX <= 28 && dOffsetY >= 8 && dOffsetY <= 28)
            {
               return true;
            }
            return false;

        }

        #region m_spBtnFData event
        /// <summary>
        /// A click on the checkbox area toggles all focus rows; anywhere else starts a slide. At
        /// full height the arrow becomes selectDown and the panel closes; otherwise it becomes
        /// selectUp and the panel opens.
        /// </summary>
        private void M_sPicbtnFData_MouseClick(object sender, MouseEventArgs e)
        {
            if (isInFrontPic())
            {
                M_pbFront_MouseClick();
            }
            else
            {
                if (m_pnlFocusData.Size.Height == m_pnlFocusData.MaximumSize.Height)
                {
                    m_spBtnFData.m_pbBack.Image = Properties.Resources.selectDown;
                    m_bCollapsed = false;
                }
                else
                {
                    m_spBtnFData.m_pbBack.Image = Properties.Resources.selectUp;
                    m_bCollapsed = true;
                }
                // Clearing the pause lets threadUpdateFocusLs start requesting steps.
                m_bPauseThrd = false;
            }
            m_spBtnFData.Invalidate();
        }
        /// <summary>
        /// Restores the all-check image for the current state and the header's normal #364356
        /// background.
        /// </summary>
        private void M_sPicbtnFData_MouseLeave(object sender, EventArgs e)
        {
            if (Program.m_ctrl.m_lsMappingTbl.Count != 0)
            {
                if (m_spBtnFData.m_bAllChecked)
                    m_spBtnFData.m_pbFront.Image = Properties.Resources.StateActive;
                else
                    m_spBtnFData.m_pbFront.Image = Properties.Resources.Checkbox;
            }
            m_spBtnFData.BackColor = ColorTranslator.FromHtml("#364356");
            m_spBtnFData.ForeColor = ColorTranslator.FromHtml("#FFFFFF");
            m_spBtnFData.Invalidate();
        }
        /// <summary>
        /// Over the checkbox, the header keeps its normal background and the checkbox is
        /// highlighted; elsewhere the whole header lightens to #596677.
        /// </summary>
        private void M_sPicbtnFData_MouseHover(object sender, EventArgs e)
        {
            if (isInFrontPic())
            {
                m_spBtnFData.BackColor = ColorTranslator.FromHtml("#364356");
                m_spBtnFData.ForeColor = ColorTranslator.FromHtml("#FFFFFF");
                if (Program.m_ctrl.m_lsMappingTbl.Count != 0)
                {
                    if (m_spBtnFData.m_bAllChecked)
                        m_spBtnFData.m_pbFront.Image = Properties.Resources.StateActive_highlighted;
                    else
                        m_spBtnFData.m_pbFront.Image = Properties.Resources.chkbHighlighted;
                }
                m_spBtnFData.Invalidate();
            }
            else
            {
                m_spBtnFData.BackColor = ColorTranslator.FromHtml("#596677");
                m_spBtnFData.ForeColor = ColorTranslator.FromHtml("#FFFFFF");
                m_spBtnFData.Invalidate();
            }
        }
        #endregion
        private void M_pbChk_MouseLeave(object sender, EventArgs e)
        {
            PictureBox pictureBox = (PictureBox)sender;
            // Calibration rows are found by sFileName, which equals the checkbox Name set in
            // initZoomPnlData.
            int nInd = m_lsStrLensFile.FindIndex(x => x.sFileName == pictureBox.Name);
            if (nInd == -1)
                return;
            strLensFile strLensFile = m_lsStrLensFile[nInd];
            if (!strLensFile.bChecked)
            {
                strLensFile.pbCheckbox.Image = Properties.Resources.Checkbox;
            }
            else
            {
                strLensFile.pbCheckbox.Image = Properties.Resources.StateActive;
            }
            m_lsStrLensFile[nInd] = strLensFile;
        }
        private void M_pbChk_MouseHover(object sender, EventArgs e)
        {
            PictureBox pictureBox = (PictureBox)sender;
            int nInd = m_lsStrLensFile.FindIndex(x => x.sFileName == pictureBox.Name);
            if (nInd == -1)
                return;
            strLensFile strLensFile = m_lsStrLensFile[nInd];
            if (!strLensFile.bChecked)
            {
                strLensFile.pbCheckbox.Image = Properties.Resources.chkbHighlighted;
            }
            else
            {
                strLensFile.pbCheckbox.Image = Properties.Resources.StateActive_highlighted;
            }
            m_lsStrLensFile[nInd] = strLensFile;

        }
        /// <summary>
        /// Flips one calibration row and updates the all-check box. The direct Next changes on
        /// check and on all-cleared are followed by enableExportBtn, which sets the final state
        /// from both lists, so a checked focus row keeps Next enabled.
        /// </summary>
        private void M_pbChk_MouseClick(object sender, MouseEventArgs e)
        {
            PictureBox pictureBox = (PictureBox)sender;
            int nInd = m_lsStrLensFile.FindIndex(x => x.sFileName == pictureBox.Name);
            if (nInd == -1)
                return;
            strLensFile strLensFile = m_lsStrLensFile[nInd];
            if (strLensFile.bChecked)
            {
                strLensFile.bChecked = false;
                strLensFile.pbCheckbox.Image = Properties.Resources.Checkbox;
            }
            else
            {
                strLensFile.bChecked = true;
                strLensFile.pbCheckbox.Image = Properties.Resources.StateActive;
                m_btnNext.Enabled = true;
            }
            m_lsStrLensFile[nInd] = strLensFile;

            // update label all btn status
            if (m_lsStrLensFile.FindAll(x => !x.bChecked).Count > 0)
            {
                m_pbAllChk.Image = Properties.Resources.Checkbox;
                m_pbAllChk.Checked = false;
                if (m_lsStrLensFile.FindAll(x => !x.bChecked).Count == m_lsStrLensFile.Count)
                    m_btnNext.Enabled = false;
            }
            else if (m_lsStrLensFile.FindAll(x => !x.bChecked).Count == 0)
            {
                m_pbAllChk.Image = Properties.Resources.StateActive;
                m_pbAllChk.Checked = true;
            }
            enableExportBtn();
        }

        #endregion
        #region all ok cancel function
        /* control M_Pnlbar all check */
        private void M_pbAllChk_MouseLeave(object sender, EventArgs e)
        {
            if (!m_pbAllChk.Checked)
            {
                m_pbAllChk.Image = Properties.Resources.Checkbox;
            }
            else
            {
                m_pbAllChk.Image = Properties.Resources.StateActive;
            }
        }
        private void M_pbAllChk_MouseHover(object sender, EventArgs e)
        {
            if (!m_pbAllChk.Checked)
            {
                m_pbAllChk.Image = Properties.Resources.chkbHighlighted;
            }
            else
            {
                m_pbAllChk.Image = Properties.Resources.StateActive_highlighted;
            }
        }
        /// <summary>
        /// Applies the all-check box's new state and image to every calibration row. With a single
        /// result the box is disabled, so this does not run and that row stays checked.
        /// </summary>
        private void M_pbAllChk_MouseClick(object sender, MouseEventArgs e)
        {
            if (m_pbAllChk.Checked)
            {
                m_pbAllChk.Checked = false;
                m_pbAllChk.Image = Properties.Resources.Checkbox;
            }
            else
            {
                m_pbAllChk.Checked = true;
                m_pbAllChk.Image = Properties.Resources.StateActive;
            }
            for (int i = 0; i < m_lsStrLensFile.Count; i++)
            {
                strLensFile strLensFile = m_lsStrLensFile[i];
                strLensFile.bChecked = m_pbAllChk.Checked;
                strLensFile.pbCheckbox.Image = m_pbAllChk.Image;
                m_lsStrLensFile[i] = strLensFile;
            }
            enableExportBtn();
        }

        /// <summary>
        /// Closes with Cancel and leaves the stored selection strings as they were.
        /// </summary>
        private void M_btnCancel_MouseClick(object sender, MouseEventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Writes both selections to Program.m_ctrl before hiding, so the next dialog can read
        /// them. Cancel in the next dialog shows this form again with its rows unchanged; any other
        /// result closes this form with OK.
        /// </summary>
        private void M_btnNext_MouseClick(object sender, MouseEventArgs e)
        {
            List<string> lsSameEncoder;
            selectedFilesAndFindDupli(out lsSameEncoder);
            selectedFocusMapping();
            Hide();
            // lsSameEncoder holds one encoder part per group with two or more selected rows.
            if (lsSameEncoder.Count > 0)
            {
                // A maximized black form at 70% opacity dims the screen behind pgChooseFile; it is
                // disposed in finally whatever the dialog returns.
                Form fadeoutThisForm = new Form();
                try
                {
                    using (var frm = new pgChooseFile(lsSameEncoder))
                    {
                        frm.TopMost = true;
                        {
                            fadeoutThisForm.StartPosition = FormStartPosition.Manual;
                            fadeoutThisForm.FormBorderStyle = FormBorderStyle.None;
                            fadeoutThisForm.Opacity = .7;
                            fadeoutThisForm.BackColor = Color.Black;
                            fadeoutThisForm.WindowState = FormWindowState.Maximized;
                            fadeoutThisForm.TopMost = false;
                            fadeoutThisForm.Location = Location;
                            fadeoutThisForm.ShowInTaskbar = false;
                            fadeoutThisForm.Show();

                            frm.Owner = fadeoutThisForm;
                            // With the dim form as owner, pgChooseFile stays above it while it
                            // runs modally.
                            if (frm.ShowDialog() == DialogResult.Cancel)
                            {
                                Show();
                            }
                            else
                            {
                                DialogResult = DialogResult.OK;
                                Close();
                            }
                        }

                    }
                }
                catch
                {

                }
                finally
                {
                    fadeoutThisForm.Dispose();
                }
            }
            else
            {
                // No duplicate group: the export dialog opens directly with the stored file path.
                pgDataExport frmDataExport = new pgDataExport(m_sFilePath);
                DialogResult result = frmDataExport.ShowDialog();
                if (result == DialogResult.Cancel)
                    Show();
                else
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
        }

        /// <summary>
        /// Splits the checked calibration rows into plain exports and duplicate groups. Example:
        /// checked rows 1 and 3 share '_Focus120_Zoom340' and row 2 is unique. lsSameEncoder
        /// becomes that one part, m_sSelectedDupliEncoder gets '1_&lt;name&gt;,3_&lt;name&gt;,',
        /// and m_sSelectedLensFiles gets row 2's name followed by ';'.
        /// </summary>
        private void selectedFilesAndFindDupli(out List<string> lsSameEncoder)
        {
            // Both shared strings are rebuilt from scratch on every call.
            Program.m_ctrl.m_sSelectedLensFiles = "";
            Program.m_ctrl.m_sSelectedDupliEncoder = "";
            lsSameEncoder = new List<string>();
            List<string> lsSelectedFiles = new List<string>();
            
            foreach (strLensFile strLensFile in m_lsStrLensFile)
            {
                if (strLensFile.bChecked)
                    lsSelectedFiles.Add(strLensFile.sFileName);
            }
            foreach (string sName in lsSelectedFiles)
            {
                strLensFile strLensFile = m_lsStrLensFile.Find(x => x.sFileName == sName);
                // Rows without a warning icon are exported directly.
                if (m_lsStrLensFile.Find(x => x.sFileName == sName).pbWarning.Visible)
                {
                    // Selected rows sharing this row's encoder part; a warned row whose partners
                    // are all unchecked is exported like a unique row.
                    List<string> lsDuplicateItems = lsSelectedFiles.FindAll(x => x.Substring(9) == sName.Substring(9));
                    if (lsDuplicateItems.Count > 1)
                    {
                        // Each encoder part enters lsSameEncoder once, when its first selected
                        // member is reached; the whole group is written then, so later members add
                        // nothing.
                        if (lsSameEncoder.FindAll(x => x == sName.Substring(9)).Count == 0)
                        {
                            lsSameEncoder.Add(sName.Substring(9));
                            foreach (string sN in lsDuplicateItems)
                            {
                                // Each member is stored as nNum, '_', its name and ',';
                                // initZoomPnlData later searches this string for names to
                                // pre-check rows.
                                Program.m_ctrl.m_sSelectedDupliEncoder = Program.m_ctrl.m_sSelectedDupliEncoder + m_lsStrLensFile.Find(x => x.sFileName == sN).nNum + "_" + sN + ",";
                            }
                        }

                    }
                    else
                    {
                        // Names end with ';', the form the constructor expects when it drops the
                        // last character before splitting.
                        Program.m_ctrl.m_sSelectedLensFiles = Program.m_ctrl.m_sSelectedLensFiles + strLensFile.sFileName + ";";
                    }
                }
                else
                {
                    Program.m_ctrl.m_sSelectedLensFiles = Program.m_ctrl.m_sSelectedLensFiles + strLensFile.sFileName + ";";

                }
            }
        }


        /// <summary>
        /// Stores the input-focus text of each checked focus row followed by ';'; an empty string
        /// means none is checked.
        /// </summary>
        private void selectedFocusMapping()
        {
            Program.m_ctrl.m_sSelectedFocusMapping = "";
            foreach (strLensFile strLensFile in m_lsStrFocusMapping)
            {
                if (strLensFile.bChecked)
                    Program.m_ctrl.m_sSelectedFocusMapping = Program.m_ctrl.m_sSelectedFocusMapping + strLensFile.pbCheckbox.Name + ";";
            }
        }

        #endregion

        #region DefaultEvent
        //S: 7. Define OnResize Event function
        protected override void OnResize(EventArgs e)
        {
            // Lays out the title and the scroll area at y 106. Inside the scroll content it stacks
            // the header, focus panel, zoom title and zoom panel, each placed from the one above's
            // current position and height. CollapseFocusDataTbl calls this after every slide step.
            int X = 32;
            int Y = 24;
            m_lblTitle.Size = new Size(Width - 64, 32);
            m_lblTitle.Location = new Point(X, Y);
            X = 32;
            Y = 106;
            m_CtrlBass.Location = new Point(X, Y);
            //focus title
            X = 0;
            Y = 0;
            m_spBtnFData.Location = new Point(X, Y);
            // focus pnl
            X = 0;
            // The focus panel overlaps the header by 2 px, as the zoom panel does its title below.
            Y = m_spBtnFData.Location.Y + m_spBtnFData.Height-2;
            m_pnlFocusData.Location = new Point(X, Y);

            // zoom title
            X = 0;
            // 8 px gap below the focus panel, whose height changes during a slide.
            Y = m_pnlFocusData.Location.Y + m_pnlFocusData.Height + 8;
            m_pnlZoomDataTitle.Location = new Point(X, Y);
            //zoom allchk
            X = 16;
            Y = 12;
            m_pbAllChk.Location = new Point(X, Y);
            // zoom resultLS
            X = m_pbAllChk.Location.X + m_pbAllChk.Width + 16;
            Y = m_pbAllChk.Location.Y;
            m_lblResultLs.Location = new Point(X, Y);
            // zoom line
            X = 0;
            Y = m_lblResultLs.Location.Y + m_lblResultLs.Height + 12;
            m_pbDividZoom.Location = new Point(X, Y);
            // zoom pnl
            X = 0;
            Y = m_pnlZoomDataTitle.Location.Y + m_pnlZoomDataTitle.Height - 2;
            m_pnlZoomData.Location = new Point(X, Y);
            //cancel
            X = Width / 2 - m_btnCancel.Width-8;
            Y = Height - 24 - m_btnCancel.Height;
            m_btnCancel.Location = new Point(X, Y);
            //next
            X = Width / 2 +8;
            Y = m_btnCancel.Location.Y;
            m_btnNext.Location = new Point(X, Y);
            // fade
            m_pbFade.Location = new Point(32, 64);
            // Only this second location stands; it puts the mask's bottom edge at the scroll
            // area's height.
            m_pbFade.Location = new Point(32, m_CtrlBass.Height - m_pbFade.Height);
            // focus ttitle
            initFocusTitleLocation();

            BringToFront();
        }
        private void M_pnlFocusData_Paint(object sender, PaintEventArgs e)
        {

        }
        /// <summary>
        /// Draws the instruction line at (32, 64), between the title and the scroll area at y 106,
        /// on one line that ends in an ellipsis if it does not fit in 568 px.
        /// </summary>
        private void PgSelectFile_Paint(object sender, PaintEventArgs e)
        {
            Font font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            Brush brush = new SolidBrush(ColorTranslator.FromHtml("#D5E2F2"));
            Rectangle rectangle = new Rectangle();
            StringFormat sf = new StringFormat();
            sf.FormatFlags = StringFormatFlags.NoWrap;
            sf.Trimming = StringTrimming.EllipsisCharacter;
            sf.LineAlignment = StringAlignment.Center;
            int nX = 32;
            int nY = 64;
            rectangle = new Rectangle(nX, nY, 568, 24);
            string sContext = "Select the items you want to export.";
            e.Graphics.DrawString(sContext, font, brush, rectangle, sf);
        }
        private void M_pnlData_Paint(object sender, PaintEventArgs e)
        {

            Font font = new Font(CsFont.PrivateFont.pfc.Families[0], 16, GraphicsUnit.Pixel);
            Brush brush = new SolidBrush(ColorTranslator.FromHtml("#D5E2F2"));
            Rectangle rectangle = new Rectangle();
            StringFormat sf = new StringFormat();
            sf.FormatFlags = StringFormatFlags.NoWrap;
            sf.Trimming = StringTrimming.EllipsisCharacter;
            sf.LineAlignment = StringAlignment.Center;

            int nX = 40;
            int nY = 0;
            int nNY = 8;
            for (int i = m_lsStrLensFile.Count - 1; i >= 0; i--)
            {
                nY = 73;
                strLensFile strLensFile = m_lsStrLensFile[i];
                string sData = strLensFile.nNum.ToString();
                if (m_lsStrLensFile[i].nNum > 9)
                    rectangle = new Rectangle(nX, nNY, 27, 24);
                else
                    rectangle = new Rectangle(nX + 5, nNY, 27, 24);
                e.Graphics.DrawString(sData, font, brush, rectangle, sf);
                if (Program.m_ctrl.m_lssAddExtractLensCR.Find(x => x == m_lsStrLensFile[i].sDicKey) != null)
                {
                    rectangle = new Rectangle(nY, nNY, 45, 24);
                    sData = "NEW";
                    e.Graphics.DrawString(sData, font, new SolidBrush(ColorTranslator.FromHtml("#FE625E")), rectangle, sf);
                    nY += 45;
                }
                rectangle = new Rectangle(nY, nNY, 450, 24);
                sData = m_lsStrLensFile[i].sFileName;
                e.Graphics.DrawString(sData, font, brush, rectangle, sf);
                nNY += 48;
            }
        }
        /// <summary>
        /// Centres the form on the primary screen; a 600 x 680 form on a 1920 x 1080 screen lands
        /// at (660, 200).
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            int nScreenWidth = Screen.PrimaryScreen.Bounds.Width;
            int nScreenHeight = Screen.PrimaryScreen.Bounds.Height;
            StartPosition = FormStartPosition.Manual;
            Location = new System.Drawing.Point((nScreenWidth - Width) / 2, (nScreenHeight - Height) / 2);
            BringToFront();
        }
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // The volatile flag makes the change visible to both background loops, which exit on
            // their next check.
            m_bStopThrd = true;
            base.OnFormClosed(e);
        }
        /// <summary>
        /// Handles the application's custom message. Only the MainUi_ShowFormCombineLens command
        /// shows this form again, and other commands sent with that message do not reach the base;
        /// all other messages go to the base handler.
        /// </summary>
        protected override void DefWndProc(ref Message m)
        {
            Int64 w = m.WParam.ToInt64();
            Int64 l = m.LParam.ToInt64();

            if (m.Msg == CsMod.ConstDef.nIdMsgUserDef)
            {
                if (w == (Int64)CsMod.ConstDef.emUpdateCmdNo.MainUi_ShowFormCombineLens)
                {
                    Show();
                }
            }
            else
                base.DefWndProc(ref m);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Frees the component container when disposing; the base call releases the form and
            // its child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Native GDI call that returns a rounded-rectangle region handle. With left and top at 0,
        /// right and bottom equal the width and height, and the last two values size the corner
        /// ellipse.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("Gdi32.dll")]

        private static extern IntPtr CreateRoundRectRgn(int nLeftRect, int nTopRect, int nRightRect, int nBottomRect, int nWidthEllipse, int nHeightEillipse);
        #endregion

        #region InitializeComponent
        /// <summary>
        /// Creates and parents the controls. The buttons, scroll area, title and warning items
        /// belong to the form; the header, focus panel, zoom title and zoom panel go into
        /// m_CtrlBass.PnlDataBass. The constructor and OnResize overwrite many sizes and locations
        /// set here. The header starts all-checked with the down arrow, matching the focus rows,
        /// which all start checked.
        /// </summary>
        private void InitializeComponent()
        {
            m_pnlZoomData = new Panel();
            m_CtrlBass = new CustomScrollArea(568, 460);
            m_lblTitle = new Label();
            m_btnNext = new CsView.VPPrimaryBtn();
            m_btnCancel = new CsView.VPSecondaryBtn();
            SuspendLayout();
            m_pbAllChk = new CsView.CheckedPictureBox();
            m_lblResultLs = new Label();
            m_pbDividZoom = new PictureBox();
            m_pbFade = new PictureBox();
            m_pbWarning = new PictureBox();
            m_lblWarning = new Label();
            m_spBtnFData = new TwoSmallPicButton();
            m_pnlFocusData = new Panel();
            m_lblInputF = new Label();
            m_lblMappingF = new Label();
            m_pbDividFocus = new PictureBox();
            m_pnlZoomDataTitle = new Panel();
            ((ISupportInitialize)m_pbWarning).BeginInit();
            ((ISupportInitialize)m_pbAllChk).BeginInit();
            ((ISupportInitialize)m_pbDividZoom).BeginInit();
            ((ISupportInitialize)m_pbDividFocus).BeginInit();
            // zoom title panel
            m_pnlZoomDataTitle.BorderStyle = BorderStyle.None;
            m_pnlZoomDataTitle.Dock = DockStyle.None;
            m_pnlZoomDataTitle.Location = new Point(15, 9);
            m_pnlZoomDataTitle.Name = "m_pnlZoomDataTitle";
            m_pnlZoomDataTitle.Size = new Size(155, 15);
            m_pnlZoomDataTitle.TabIndex = 0;
            m_pnlZoomDataTitle.BackColor = ColorTranslator.FromHtml("#364356");
            m_pnlZoomDataTitle.AutoScroll = false;
            // focus line
            m_pbDividFocus.Image = Properties.Resources.Divider;
            m_pbDividFocus.Name = "m_pbDividFocus";
            m_pbDividFocus.BackColor = ColorTranslator.FromHtml("#4B596C");
            // mapping focus
            m_lblMappingF.Text = "Encoder mapping";
            m_lblMappingF.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            m_lblMappingF.ForeColor = ColorTranslator.FromHtml("#B6C3D6");
            m_lblMappingF.Location = new Point(91, 78);
            m_lblMappingF.Name = "m_lblMappingF";
            m_lblMappingF.Size = new Size(701, 51);
            m_lblMappingF.TabIndex = 5;
            // input focus
            m_lblInputF.Text = "Input focus (m)";
            m_lblInputF.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            m_lblInputF.ForeColor = ColorTranslator.FromHtml("#B6C3D6");
            m_lblInputF.Location = new Point(91, 78);
            m_lblInputF.Name = "m_lblInputF";
            m_lblInputF.Size = new Size(701, 51);
            m_lblInputF.TabIndex = 5;
            // focus pnl
            m_pnlFocusData.BorderStyle = BorderStyle.None;
            m_pnlFocusData.Dock = DockStyle.None;
            m_pnlFocusData.Location = new Point(15, 9);
            m_pnlFocusData.Name = "m_pnlFocusData";
            m_pnlFocusData.Size = new Size(155, 15);
            m_pnlFocusData.TabIndex = 0;
            m_pnlFocusData.BackColor = ColorTranslator.FromHtml("#364356");
            m_pnlFocusData.AutoScroll = false;
            m_pnlFocusData.Paint += new PaintEventHandler(M_pnlFocusData_Paint);
            m_pnlFocusData.Controls.Add(m_lblInputF);
            m_pnlFocusData.Controls.Add(m_lblMappingF);
            m_pnlFocusData.Controls.Add(m_pbDividFocus);
            // focus title
            m_spBtnFData.Text = "Focus data (" + Program.m_ctrl.m_lsMappingTbl.Count.ToString() + ")";
            m_spBtnFData.BackColor = ColorTranslator.FromHtml("#364356");
            m_spBtnFData.ForeColor = ColorTranslator.FromHtml("#FFFFFF");
            m_spBtnFData.Font = new Font(CsFont.PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);
            m_spBtnFData.TextAlign = ContentAlignment.MiddleLeft;
            m_spBtnFData.AutoSize = false;
            m_spBtnFData.m_pbBack.Image = Properties.Resources.selectDown;
            m_spBtnFData.m_pbFront.Image = Properties.Resources.StateActive;
            m_spBtnFData.MouseHover += new EventHandler(M_sPicbtnFData_MouseHover);
            m_spBtnFData.MouseLeave += new EventHandler(M_sPicbtnFData_MouseLeave);
            m_spBtnFData.MouseClick += new MouseEventHandler(M_sPicbtnFData_MouseClick);
            m_spBtnFData.m_bAllChecked = true;
            // warning text
            m_lblWarning.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            m_lblWarning.ForeColor = ColorTranslator.FromHtml("#B6C3D6");
            m_lblWarning.Text = "For selected files with matching lens encoder values, you can only export one.";
            m_lblWarning.AutoSize = true;
            m_lblWarning.Name = "m_lblWarning";
            m_lblWarning.TabIndex = 6;
            // warning icon
            m_pbWarning.Image = Properties.Resources.yellowWarning;
            m_pbWarning.Size = new Size(20, 20);
            m_pbWarning.SizeMode = PictureBoxSizeMode.StretchImage;
            m_pbWarning.Name = "m_pbWarning";
            // fade
            m_pbFade.Image = Properties.Resources.Fadeout_Mask_Bottom;
            m_pbFade.BringToFront();
            m_pbFade.BackColor = Color.Transparent;
            // zoom line
            m_pbDividZoom.Image = Properties.Resources.Divider;
            m_pbDividZoom.Name = "m_pbDividZoom";
            m_pbDividZoom.BackColor = ColorTranslator.FromHtml("#4B596C");
            // zoom resultLS
            m_lblResultLs.Text = "Calibration results";
            m_lblResultLs.Font = new Font(CsFont.PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);
            m_lblResultLs.ForeColor = ColorTranslator.FromHtml("#FFFFFF");
            m_lblResultLs.Location = new Point(91, 78);
            m_lblResultLs.Name = "m_lblResultLs";
            m_lblResultLs.Size = new Size(701, 51);
            m_lblResultLs.TabIndex = 5;
            // zoom allchk
            m_pbAllChk.Image = Properties.Resources.StateActive;
            m_pbAllChk.SizeMode = PictureBoxSizeMode.StretchImage;
            m_pbAllChk.MouseClick += new MouseEventHandler(M_pbAllChk_MouseClick);
            m_pbAllChk.MouseHover += new EventHandler(M_pbAllChk_MouseHover);
            m_pbAllChk.MouseLeave += new EventHandler(M_pbAllChk_MouseLeave);
            // cancel
            m_btnCancel.Text = "Cancel";
            m_btnCancel.Name = "m_btnCancel";
            m_btnCancel.UseVisualStyleBackColor = true;
            m_btnCancel.ForeColor = ColorTranslator.FromHtml("#212A39");
            m_btnCancel.MouseClick += new MouseEventHandler(M_btnCancel_MouseClick);
            m_btnCancel.Size = new Size(108, 36);
            m_btnCancel.m_font = new Font(CsFont.PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);
            m_btnCancel.TabIndex = 3;
            // next
            m_btnNext.Text = "Next";
            m_btnNext.Name = "m_btnNext";
            m_btnNext.UseVisualStyleBackColor = true;
            m_btnNext.ForeColor = ColorTranslator.FromHtml("#212A39");
            m_btnNext.MouseClick += new MouseEventHandler(M_btnNext_MouseClick);
            m_btnNext.Size = new Size(108, 36);
            m_btnNext.m_font = new Font(CsFont.PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);
            m_btnNext.TabIndex = 2;
            // title
            m_lblTitle.Text = "Select items";
            m_lblTitle.TextAlign = ContentAlignment.MiddleCenter;
            m_lblTitle.Font = new Font(CsFont.PrivateFont.pfc.Families[2], 18, GraphicsUnit.Pixel);
            m_lblTitle.ForeColor = ColorTranslator.FromHtml("#FFFFFF");
            m_lblTitle.Location = new Point(91, 78);
            m_lblTitle.Name = "m_lblTitle";
            m_lblTitle.Size = new Size(701, 51);
            m_lblTitle.TabIndex = 1;
            // zoom pnl
            m_pnlZoomData.BorderStyle = BorderStyle.None;
            m_pnlZoomData.Dock = DockStyle.None;
            m_pnlZoomData.Location = new Point(15, 9);
            m_pnlZoomData.Name = "m_pnlData";
            m_pnlZoomData.Size = new Size(155, 15);
            m_pnlZoomData.TabIndex = 0;
            m_pnlZoomData.BackColor = ColorTranslator.FromHtml("#364356");
            m_pnlZoomData.AutoScroll = false;
            m_CtrlBass.PnlDataBass.Controls.Add(m_pnlZoomData);
            m_CtrlBass.PnlDataBass.Controls.Add(m_pnlFocusData);
            m_pnlZoomDataTitle.Controls.Add(m_pbAllChk);
            m_pnlZoomDataTitle.Controls.Add(m_lblResultLs);
            m_CtrlBass.PnlDataBass.Controls.Add(m_spBtnFData);
            m_pnlZoomDataTitle.Controls.Add(m_pbDividZoom);
            Controls.Add(m_btnNext);
            Controls.Add(m_btnCancel);
            Controls.Add(m_CtrlBass);
            Controls.Add(m_lblTitle);
            Controls.Add(m_pbWarning);
            Controls.Add(m_lblWarning);
            m_CtrlBass.PnlDataBass.Controls.Add(m_pnlZoomDataTitle);
            // form
            FormBorderStyle = FormBorderStyle.None;
            Paint += new PaintEventHandler(PgSelectFile_Paint);
            BackColor = ColorTranslator.FromHtml("#212A39");
            components = new Container();
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(800, 450);
            ((ISupportInitialize)m_pbWarning).EndInit();
            ((ISupportInitialize)m_pbAllChk).EndInit();
            ((ISupportInitialize)m_pbDividZoom).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }

}
