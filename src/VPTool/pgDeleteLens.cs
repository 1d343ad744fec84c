/*
 * Builds a borderless dialog that lists stored calibration results and focus-mapping rows, each
 * with its own checkbox, and deletes the checked entries after the user confirms. The constructor
 * lays out both lists from Program.m_ctrl, then starts a background task and a 100 ms UI timer.
 * The timer highlights the header's select-all checkbox when the cursor is over it. The task sits
 * idle until a click on the header clears m_bPauseThrd, then marshals CollapseFocusDataTbl onto
 * the UI thread step by step until the focus panel is fully open or closed. Each checkbox handler
 * flips a flag and stores it back in its list, keeps the matching select-all box in step, and
 * refreshes the Delete button. Delete removes the checked keys from the shared dictionaries and
 * then either rewrites the results file or deletes it when no results remain.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using System.Globalization;
using System.Windows.Forms;

using CsFont;
using CsView;
using System.IO;

namespace VPTool
{
    public class pgDeleteLens : Form
    {
        private Task m_taskUpdateFadeout;
        private delegate void DelUpdateFadeout();

        /// <summary>
        /// Runs threadUpdateFocusLs for the form's lifetime; it ends when m_bStopThrd is set on
        /// close.
        /// </summary>
        private Task m_taskUpdateFocusUI;
        /// <summary>
        /// Signature used to marshal CollapseFocusDataTbl onto the UI thread through Invoke.
        /// </summary>
        private delegate void DelUpdateFocusLs();

        /// <summary>
        /// WinForms timer, so M_tmrStatus_Tick runs on the UI thread and can touch controls
        /// directly.
        /// </summary>
        private Timer m_tmrStatus;
        
        /// <summary>
        /// Results file that M_btnDelete_MouseClick rewrites or deletes.
        /// </summary>
        private String m_sFilePath;
        /// <summary>
        /// Calibration-result rows indexed by timestamp order, oldest at index 0; a row's nNum is
        /// its index plus one.
        /// </summary>
        private List<strLensFile> m_lsStrLensFile = new List<strLensFile>();
        /// <summary>
        /// Focus-mapping rows in the descending input-focus order set by initFocusPnlData.
        /// </summary>
        private List<strLensFile> m_lsStrFocusMapping = new List<strLensFile>();

        private int m_nRecordPnlY = 0;
        /// <summary>
        /// While true the background loop only sleeps. A header click sets it false, and the
        /// animation runs until CollapseFocusDataTbl sets it back.
        /// </summary>
        private Boolean m_bPauseThrd = true;

        /// <summary>
        /// Set when the form closes so the background loop ends.
        /// </summary>
        private volatile Boolean m_bStopThrd = false;

        /// <summary>
        /// Direction of the next animation step: true makes CollapseFocusDataTbl grow the focus
        /// panel, false makes it shrink.
        /// </summary>
        private Boolean m_bCollapsed = true;

        //////////////////////////////////////////////////////////////////////////
        #region round corner
        [DllImport("Gdi32.dll")]
        private static extern IntPtr CreateRoundRectRgn(
           int nLeftRect,     // x-coordinate of upper-left corner
           int nTopRect,      // y-coordinate of upper-left corner
           int nRightRect,    // x-coordinate of lower-right corner
           int nBottomRect,   // y-coordinate of lower-right corner
           int nWidthEllipse, // width of ellipse
           int nHeightEillipse// height of ellipse
        );
        #endregion

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="sFilePath"></param>
        public pgDeleteLens(String sFilePath)
        {
            // Kept until Delete, where it is either rewritten or removed.
            m_sFilePath = sFilePath;

            // Designer setup must come first; every line below resizes or fills controls it
            // creates.
            InitializeComponent();

            //Select All 초기화
            m_pbAllChk.Image = Properties.Resources.Checkbox;
            // Starts unchecked; the all-results click handler toggles from this state.
            m_pbAllChk.Checked = false;
            m_pbAllChk.Size = new Size(24, 24);

            //LabelResultList
            m_lblResultLs.Size = new System.Drawing.Size(445, 24);

            //구분선
            m_pbDividZoom.Size = new System.Drawing.Size(568, 1);
            // Fade strip spans the full 568 px scroll width; OnResize places it at the scroll
            // area's bottom.
            m_pbFade.Size = new System.Drawing.Size(568, 48);

            // The header shows how many focus-mapping rows exist.
            m_spBtnFData.Text = "Focus data (" + Program.m_ctrl.m_lsMappingTbl.Count.ToString() + ")";
            //Size
            m_spBtnFData.Size = new System.Drawing.Size(540, 48);
            // Regions come from GDI round-rect handles, so they must be rebuilt whenever the
            // control's size changes.
            m_spBtnFData.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, m_spBtnFData.Width, m_spBtnFData.Height, 5, 5));
            // Focus panel is one pixel narrower than the header and starts at zero height;
            // initFocusPnlData sets its real height.
            m_pnlFocusData.Size = new Size(m_spBtnFData.Width - 1, 0);


            m_pnlZoomDataTitle.Size = new Size(540, 52);
            m_pnlZoomDataTitle.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, m_pnlZoomDataTitle.Width, m_pnlZoomDataTitle.Height, 5, 5));

            //Data Label
            initFocusPnlData();
            initZoomPnlData();
                        
            // Scroll content height covers both panels and overrides the zoom-only height set
            // inside initZoomPnlData.
            m_CtrlBass.PnlDataBassSize = new Size(m_CtrlBass.Width - 4, m_pnlZoomData.Height + m_pnlFocusData.Height);
            //////////////////////////////////////////////////////////////////////////
            this.Size = new Size(600, 680);
            // Rounds the corners of the whole 600x680 window.
            this.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, this.Width, this.Height, 5, 5));

            // Started only after both panels are built, since every animation step reads their
            // sizes.
            m_taskUpdateFocusUI = Task.Factory.StartNew(() => threadUpdateFocusLs());

            // Polls the cursor every 100 ms to drive the hover image of the header's front
            // checkbox.
            m_tmrStatus = new System.Windows.Forms.Timer();
            m_tmrStatus.Tick += new EventHandler(M_tmrStatus_Tick);
            m_tmrStatus.Interval = 100;
            m_tmrStatus.Start();
        }

        /// <summary>
        /// Highlights the header's front checkbox while the cursor is inside its 20x20 screen
        /// square; it does nothing once all rows are checked or when the mapping table is empty.
        /// </summary>
        private void M_tmrStatus_Tick(object sender, EventArgs e)
        {
            int nMainTop = this.Top;
            int nMainLeft = this.Left;

            // Screen position of the checkbox: window origin plus the offsets of scroll area,
            // inner panel and header, plus an 8 px inset; the same square isInFrontPic tests.
            int nCheckPicLeft = (nMainLeft + m_CtrlBass.Location.X + m_CtrlBass.PnlDataBass.Location.X + m_spBtnFData.Location.X + 8);
            int nCheckPicTop = (nMainTop + m_CtrlBass.Location.Y + m_CtrlBass.PnlDataBass.Location.Y + m_spBtnFData.Location.Y + 8);

            if (m_spBtnFData.m_bAllChecked == false && Program.m_ctrl.m_lsMappingTbl.Count != 0)
            {
                if (Cursor.Position.X >= nCheckPicLeft && Cursor.Position.X <= nCheckPicLeft + 20 && Cursor.Position.Y >= nCheckPicTop && Cursor.Position.Y <= nCheckPicTop + 20)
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

        /// <summary>
        /// Builds one row per calibration result, ordered by the timestamp in its dictionary key,
        /// with newest on top; it then sizes the panel and the scroll content.
        /// </summary>
        private void initZoomPnlData()
        {
            List<DateTime> lsTimeStamp = new List<DateTime>();
            try
            {
                int nTitle = Program.m_ctrl.m_sOriginResultTitle.Length;

                // Each key is the result title followed by a timestamp; the title's length is cut
                // off and the rest must parse exactly as yyyy-MM-dd-HH.mm.ss. The list is built in
                // full before any row exists, so one bad key throws into the empty catch and
                // leaves the panel with no rows.
                lsTimeStamp = Program.m_ctrl.m_dicCR.Select(kvp => DateTime.ParseExact(kvp.Key.Substring(nTitle), "yyyy-MM-dd-HH.mm.ss", CultureInfo.InvariantCulture)).ToList();
                lsTimeStamp.Sort();

                // Fills the list with one placeholder per result so rows can be stored by sorted
                // index below, whatever order the dictionary yields.
                lsTimeStamp.ForEach(item => { m_lsStrLensFile.Add(new strLensFile()); });

                int nLocX = 16, nLocY = 24;
                foreach (var v in Program.m_ctrl.m_dicCR)
                {
                    // Finds the sorted position by looking for the formatted timestamp inside the
                    // key; this index drives the row's Y, its number and its slot in the list.
                    int nIndex = lsTimeStamp.FindIndex(dt => v.Key.Contains(dt.ToString("yyyy-MM-dd-HH.mm.ss")));

                    String[] sFileName = v.Key.Split('_');
                    double dFocus = v.Value.m_dFocusEncoder;
                    double dZoom = v.Value.m_dZoomEncoder;

                    // Rows are 48 px apart with the newest at top; with 3 results the oldest
                    // (index 0) sits at Y 104 and the newest (index 2) at Y 8.
                    nLocY = (8) + (48 * (Program.m_ctrl.m_dicCR.Count - nIndex - 1));

                    nLocX = 16;                                                                          //초기화

                    // Display name is month-day_hour-minute followed by the focus and zoom encoder
                    // values.
                    String sFullFileName = lsTimeStamp[nIndex].ToString("MMdd_HHmm") + "_Focus" + dFocus.ToString() + "_Zoom" + dZoom.ToString();

                    strLensFile strLens = new strLensFile();

                    strLens.pbCheckbox = new PictureBox();
                    strLens.pbCheckbox.Size = new Size(24, 24);
                    strLens.pbCheckbox.Image = Properties.Resources.Checkbox;
                    strLens.pbCheckbox.SizeMode = PictureBoxSizeMode.StretchImage;
                    strLens.bChecked = false;
                    strLens.pbCheckbox.MouseClick += new MouseEventHandler(M_pbChk_MouseClick);
                    strLens.pbCheckbox.MouseHover += new EventHandler(M_pbChk_MouseHover);
                    strLens.pbCheckbox.MouseLeave += new EventHandler(M_pbChk_MouseLeave);
                    // Name is what the checkbox handlers look up against sFileName to find this
                    // row.
                    strLens.pbCheckbox.Name = sFullFileName;
                    strLens.pbCheckbox.Location = new Point(nLocX, nLocY);
                    strLens.sFileName = sFullFileName;

                    // Numbering is 1-based in timestamp order, so the oldest result is 1.
                    strLens.nNum = nIndex + 1;

                    //Foucs
                    strLens.dFocusVal = dFocus;

                    //Zoom
                    strLens.dZoomVal = dZoom;
                    //////////////////////////////////////////////////////////////////////////

                    nLocX = nLocX + 32;

                    //index 표시
                    strLens.lblIndex = new Label();
                    strLens.lblIndex.Text = strLens.nNum.ToString();
                    strLens.lblIndex.Font = new Font(PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);
                    strLens.lblIndex.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
                    strLens.lblIndex.Size = new Size(25, 24);
                    strLens.lblIndex.TextAlign = ContentAlignment.MiddleRight;
                    strLens.lblIndex.Location = new Point(nLocX, nLocY);

                    nLocX = nLocX + 33;

                    //Full File Name 표시
                    strLens.lblFileName = new Label();
                    strLens.lblFileName.Text = sFullFileName;
                    strLens.lblFileName.Font = new Font(PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);
                    strLens.lblFileName.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
                    strLens.lblFileName.AutoSize = true;
                    strLens.lblFileName.Location = new Point(nLocX, nLocY);

                    nLocX = strLens.lblFileName.Location.X + ((strLens.lblFileName.Width) * 2) + 50;

                    // The untouched dictionary key is kept so Delete can remove the exact entry.
                    strLens.sDicKey = v.Key;
                    // Overwrites the placeholder at the sorted slot.
                    m_lsStrLensFile[nIndex] = strLens;
                    //
                    m_pnlZoomData.Controls.Add(strLens.pbCheckbox);
                    m_pnlZoomData.Controls.Add(strLens.lblIndex);
                    m_pnlZoomData.Controls.Add(strLens.lblFileName);
                }

                // Panel height leaves room below the rows for header-sized spacing; for 3 rows: 8
                // + 144 + 24 + 48 + 32 = 256.
                nLocY = (8) + (48 * (m_lsStrLensFile.Count)) + 24 + m_spBtnFData.Height + 32;
                m_pnlZoomData.Size = new System.Drawing.Size(m_pnlZoomDataTitle.Width, nLocY);
                m_CtrlBass.PnlDataBassSize = new Size(m_CtrlBass.Width - 4, nLocY);

                // Visible region ends 40 px below the last row's top, with its top edge pushed 10
                // px above the panel so only the bottom corners show rounded; for 3 rows its
                // height is 8 + 96 + 40 = 144.
                int nRegionH = (8) + (48 * (Program.m_ctrl.m_dicCR.Count - 1)) + 40;
                m_pnlZoomData.Region = Region.FromHrgn(CreateRoundRectRgn(0, -10, m_pnlZoomData.Width, nRegionH, 5, 5));
                m_pnlZoomData.Invalidate();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds one row per focus-mapping entry under the column titles and sizes the panel to
        /// fit, which also fixes the height the expand animation targets.
        /// </summary>
        private void initFocusPnlData()
        {
            try
            {
                int nLocX = 16, nLocY = 0;

                // Column titles are placed first because the first row's Y is taken from
                // m_lblInputF's bottom.
                initFocusTitleLocation();

                if (Program.m_ctrl.m_lsMappingTbl.Count == 0)
                {
                    m_spBtnFData.m_pbFront.Image = Properties.Resources.Checkbox;
                }              
                //////////////////////////////////////////////////////////////////////////
                nLocY = m_lblInputF.Location.Y + m_lblInputF.Height + 16;

                // Sorts the shared mapping table in place by descending numeric input focus; the
                // minus sign reverses CompareTo.
                Program.m_ctrl.m_lsMappingTbl.Sort((x, y) => -Convert.ToDouble(x.m_lblInput.Text).CompareTo(Convert.ToDouble(y.m_lblInput.Text)));

                // First row sits at 43 (title at Y 7, height 20, plus 16), each next one 40 px
                // lower, so 2 rows end at nLocY 123.
                for (int i = 0; i < Program.m_ctrl.m_lsMappingTbl.Count; i++)
                {
                    strLensFile strLensF = new strLensFile();
                    // Every row starts at the left margin; the previous row left nLocX at the
                    // mapping column.
                    nLocX = 16;

                    strLensF.pbCheckbox = new PictureBox();
                    strLensF.pbCheckbox.Size = new Size(24, 24);
                    strLensF.pbCheckbox.SizeMode = PictureBoxSizeMode.StretchImage;
                    strLensF.pbCheckbox.Image = Properties.Resources.Checkbox;
                    strLensF.bChecked = false;
                    strLensF.pbCheckbox.MouseClick += new MouseEventHandler(M_pbChkF_MouseClick);
                    strLensF.pbCheckbox.MouseHover += new EventHandler(M_pbChkF_MouseHover);
                    strLensF.pbCheckbox.MouseLeave += new EventHandler(M_pbChkF_MouseLeave);
                    //
                    strLensF.pbCheckbox.Name = Program.m_ctrl.m_lsMappingTbl[i].m_lblInput.Text;
                    strLensF.pbCheckbox.Location = new Point(nLocX, nLocY);
                    // Parsed with the current culture, the same way Delete parses the label text
                    // to build the removal key.
                    strLensF.dFocusVal = Convert.ToDouble(Program.m_ctrl.m_lsMappingTbl[i].m_lblInput.Text);

                    nLocX = strLensF.pbCheckbox.Location.X + strLensF.pbCheckbox.Width + 16;

                    // The shared table's labels are reused, not copied; adding them to this panel
                    // moves them out of any earlier parent.
                    strLensF.lblInputFocus = Program.m_ctrl.m_lsMappingTbl[i].m_lblInput;
                    strLensF.lblInputFocus.Font = new Font(PrivateFont.pfc.Families[0], 16, GraphicsUnit.Pixel);
                    strLensF.lblInputFocus.TextAlign = ContentAlignment.MiddleLeft;
                    strLensF.lblInputFocus.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
                    strLensF.lblInputFocus.Location = new Point(nLocX, nLocY);

                    // Mapping column lines up with its header label.
                    nLocX = m_lblMappingF.Location.X;

                    strLensF.lblFocusMapping = Program.m_ctrl.m_lsMappingTbl[i].m_lblMapping;
                    strLensF.lblFocusMapping.Font = new Font(PrivateFont.pfc.Families[0], 16, GraphicsUnit.Pixel);
                    strLensF.lblFocusMapping.TextAlign = ContentAlignment.MiddleLeft;
                    strLensF.lblFocusMapping.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
                    strLensF.lblFocusMapping.Location = new Point(nLocX, nLocY);

                    m_lsStrFocusMapping.Add(strLensF);

                    m_pnlFocusData.Controls.Add(strLensF.pbCheckbox);
                    m_pnlFocusData.Controls.Add(strLensF.lblInputFocus);
                    m_pnlFocusData.Controls.Add(strLensF.lblFocusMapping);

                    // Next row goes one checkbox height plus a 16 px gap lower.
                    nLocY = nLocY + strLensF.pbCheckbox.Size.Height + 16;
                }
                // MaximumSize is the full row height; CollapseFocusDataTbl stops expanding when
                // the height reaches it.
                m_pnlFocusData.MaximumSize = new Size(m_CtrlBass.Width - 4, nLocY);
                m_pnlFocusData.Size = new System.Drawing.Size(m_spBtnFData.Width - 1, nLocY);

                // Panel starts fully open, so the next animation step collapses it.
                m_bCollapsed = false;
                m_pnlFocusData.Invalidate();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Places the divider and the two column titles; also called from OnResize. With the values
        /// below, input focus sits at X 56 and the mapping title at 56 + 190 + 16 = 262, both at Y
        /// 7.
        /// </summary>
        private void initFocusTitleLocation()
        {
            int nLocX = 0, nLocY = 0;

            m_pbDividFocus.Location = new Point(nLocX, nLocY);
            m_pbDividFocus.Size = new System.Drawing.Size(m_spBtnFData.Width, 1);

            nLocX = 56;
            nLocY = m_pbDividFocus.Location.Y + m_pbDividFocus.Height + 6;
            m_lblInputF.Location = new Point(nLocX, nLocY);
            m_lblInputF.Size = new System.Drawing.Size(190, 20);

            nLocX = m_lblInputF.Location.X + m_lblInputF.Width + 16;
            m_lblMappingF.Location = new Point(nLocX, nLocY);
            m_lblMappingF.Size = new System.Drawing.Size(150, 20);
        }

        //////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Front 클릭
        /// </summary>
        private void M_pbFront_MouseClick()
        {
            // With no mapping rows the header checkbox has nothing to toggle.
            if (Program.m_ctrl.m_lsMappingTbl.Count == 0)
                return;

            // Toggles the header's all-checked state and picks the matching image.
            if (m_spBtnFData.m_bAllChecked == true)
            {
                m_spBtnFData.m_bAllChecked = false;
                m_spBtnFData.m_pbFront.Image = Properties.Resources.Checkbox;
            }
            else
            {
                m_spBtnFData.m_bAllChecked = true;
                m_spBtnFData.m_pbFront.Image = Properties.Resources.StateActive;
            }

            // Each row takes the header's state and image; the element is read, changed and stored
            // back so the list holds the new flag.
            for (int i = 0; i < m_lsStrFocusMapping.Count; i++)
            {
                strLensFile strLens = m_lsStrFocusMapping[i];

                strLens.bChecked = m_spBtnFData.m_bAllChecked;
                strLens.pbCheckbox.Image = m_spBtnFData.m_pbFront.Image;

                m_lsStrFocusMapping[i] = strLens;
            }
            m_spBtnFData.Invalidate();
            enableDeleteBtn();
        }

        private void M_pbChkF_MouseLeave(object sender, EventArgs e)
        {
            PictureBox pb = (PictureBox)sender;

            // Rows are found by their input-focus text, which is also the checkbox Name; FindIndex
            // returns the first match.
            int nIndex = m_lsStrFocusMapping.FindIndex(x => x.lblInputFocus.Text == pb.Name);
            if (nIndex == -1) return;
            strLensFile strLens = m_lsStrFocusMapping[nIndex];

            // Restores the plain image for the row's current state once hover ends.
            if (strLens.bChecked == false)
            {
                strLens.pbCheckbox.Image = Properties.Resources.Checkbox;
            }
            else
            {
                strLens.pbCheckbox.Image = Properties.Resources.StateActive;
            }

            m_lsStrFocusMapping[nIndex] = strLens;
        }

        private void M_pbChkF_MouseHover(object sender, EventArgs e)
        {
            PictureBox pb = (PictureBox)sender;

            int nIndex = m_lsStrFocusMapping.FindIndex(x => x.lblInputFocus.Text == pb.Name);
            if (nIndex == -1) return;
            strLensFile strLens = m_lsStrFocusMapping[nIndex];

            // Shows the highlighted variant of the row's current state.
            if (strLens.bChecked == false)
            {
                strLens.pbCheckbox.Image = Properties.Resources.chkbHighlighted;
            }
            else
            {
                strLens.pbCheckbox.Image = Properties.Resources.StateActive_highlighted;
            }

            m_lsStrFocusMapping[nIndex] = strLens;
        }

        private void M_pbChkF_MouseClick(object sender, MouseEventArgs e)
        {
            PictureBox pb = (PictureBox)sender;

            int nIndex = m_lsStrFocusMapping.FindIndex(x => x.lblInputFocus.Text == pb.Name);
            if (nIndex == -1) return;
            strLensFile strLens = m_lsStrFocusMapping[nIndex];

            // Flips the row's checked state and image, then writes the row back into the list.
            if (strLens.bChecked == true)
            {
                strLens.bChecked = false;
                strLens.pbCheckbox.Image = Properties.Resources.Checkbox;
            }
            else
            {
                strLens.bChecked = true;
                strLens.pbCheckbox.Image = Properties.Resources.StateActive;
            }

            m_lsStrFocusMapping[nIndex] = strLens;

            // Header box is all-checked only when no row is left unchecked; any unchecked row
            // clears it.
            if (m_lsStrFocusMapping.FindAll(x => x.bChecked == false).Count > 0)
            {
                m_spBtnFData.m_pbFront.Image = Properties.Resources.Checkbox;
                m_spBtnFData.m_bAllChecked = false;
                m_spBtnFData.Invalidate();
            }
            else if (m_lsStrFocusMapping.FindAll(x => x.bChecked == false).Count == 0)
            {
                m_spBtnFData.m_pbFront.Image = Properties.Resources.StateActive;
                m_spBtnFData.m_bAllChecked = true;
                m_spBtnFData.Invalidate();
            }
            enableDeleteBtn();
        }

        /// <summary>
        /// Delete is enabled while at least one row in either list is checked.
        /// </summary>
        private void enableDeleteBtn()
        {
            if (m_lsStrFocusMapping.FindAll(x => x.bChecked == true).Count > 0 || m_lsStrLensFile.FindAll(x => x.bChecked == true).Count > 0)
                m_btnDelete.Enabled = true;
            else
                m_btnDelete.Enabled = false;
        }        

        /// <summary>
        /// Background loop: while paused it sleeps 1 ms per pass; while running it has no delay,
        /// and each Invoke blocks until one 50 px step is done on the UI thread.
        /// </summary>
        private void threadUpdateFocusLs()
        {
            while (m_bStopThrd == false)
            {
                try
                {
                    if (m_bPauseThrd == false)
                    {
                        DelUpdateFocusLs method = new DelUpdateFocusLs(CollapseFocusDataTbl);
                        // Invoke is needed because panel sizes may only change on the UI thread.
                        this.Invoke(method);
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(1);
                    }
                }
                catch (Exception ex)
                {
                    // After close, Invoke fails on the gone window; the stop flag turns that into
                    // a clean exit instead of logging.
                    if (m_bStopThrd) break;
                    Program.m_ctrl.FormatLine("threadUpdateFocusLs", ex.StackTrace + ":" + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Raising the stop flag lets the background loop end once the form is closed.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            m_bStopThrd = true;
            base.OnFormClosed(e);
        }

        /// <summary>
        /// One animation step: grows or shrinks the focus panel by 50 px, pauses the loop at the
        /// end, and resizes the scroll content.
        /// </summary>
        private void CollapseFocusDataTbl()
        {
            if (m_bCollapsed == true) //확장
            {
                m_pnlFocusData.Height += 50;
                m_pnlFocusData.BringToFront();

                // The step that reaches MaximumSize ends the expansion and flips the direction for
                // the next click.
                if (m_pnlFocusData.Size.Height == m_pnlFocusData.MaximumSize.Height)
                {
                    m_bPauseThrd = true;

                    m_bCollapsed = false;
                }
                // While open, scroll content height is the sum of both panels.
                m_CtrlBass.PnlDataBassSize = new Size(m_CtrlBass.Width - 4, m_pnlZoomData.Height + m_pnlFocusData.Height);
            }
            else //접기
            {
                m_pnlFocusData.Height -= 50;

                // Collapsing ends when the height reaches MinimumSize.
                if (m_pnlFocusData.Size.Height == m_pnlFocusData.MinimumSize.Height)
                {
                    m_bPauseThrd = true;

                    m_bCollapsed = true;
                }
                // While collapsing, only the zoom panel's height is counted.
                m_CtrlBass.PnlDataBassSize = new Size(m_CtrlBass.Width - 4, m_pnlZoomData.Height);
            }
            // Re-runs layout so the results section moves with the focus panel's new bottom edge.
            OnResize(null);
        }

        /// <summary>
        /// True when the cursor is 8 to 28 px right of and below the header's top-left corner.
        /// Example: window Left 100, scroll area X 32, inner panel and header X 0, cursor X 145
        /// gives 13, inside the range.
        /// </summary>
        private Boolean isInFrontPic()
        {
            int nMainTop = this.Top;
            int nMainLeft = this.Left;

            // Absolute value means a cursor left of or above the header by 8 to 28 px also counts.
            double dLeftVal = Math.Abs((Cursor.Position.X - nMainLeft) - m_CtrlBass.Location.X - m_CtrlBass.PnlDataBass.Location.X - m_spBtnFData.Location.X);
            double dTopVal = Math.Abs(Cursor.Position.Y - nMainTop - m_CtrlBass.Location.Y - m_CtrlBass.PnlDataBass.Location.Y - m_spBtnFData.Location.Y);

            if (dLeftVal >= 8 && dLeftVal <= 28 && dTopVal >= 8 && dTopVal <= 28)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Front 이미지 UI
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void M_sPicbtnFData_MouseClick(object sender, MouseEventArgs e)
        {
            // A click on the front checkbox toggles select-all; a click elsewhere on the header
            // starts the open/close animation.
            if (isInFrontPic())
            {
                M_pbFront_MouseClick();
            }
            else
            {
                // Fully open means the next steps collapse; otherwise they expand. The arrow image
                // is chosen here, before the motion starts.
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

                // Unpausing lets the background loop start stepping CollapseFocusDataTbl.
                m_bPauseThrd = false;
            }
            m_spBtnFData.Invalidate();
        }
        /// <summary>
        /// Restores the front image for the all-checked state and the base header colors.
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
        /// Over the front checkbox, the header keeps its base color and the checkbox lights up;
        /// elsewhere the header itself lights up.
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

        /// <summary>
        /// Same hover handling as the focus rows, but result rows are found by display file name.
        /// </summary>
        private void M_pbChk_MouseLeave(object sender, EventArgs e)
        {
            PictureBox pb = (PictureBox)sender;

            // File names include minutes and encoder values; FindIndex returns the first row whose
            // name matches.
            int nIndex = m_lsStrLensFile.FindIndex(x => x.sFileName == pb.Name);
            if (nIndex == -1) return;
            strLensFile strLens = m_lsStrLensFile[nIndex];

            if (strLens.bChecked == false)
            {
                strLens.pbCheckbox.Image = Properties.Resources.Checkbox;
            }
            else
            {
                strLens.pbCheckbox.Image = Properties.Resources.StateActive;
            }

            m_lsStrLensFile[nIndex] = strLens;
        }

        private void M_pbChk_MouseHover(object sender, EventArgs e)
        {
            PictureBox pb = (PictureBox)sender;

            int nIndex = m_lsStrLensFile.FindIndex(x => x.sFileName == pb.Name);
            if (nIndex == -1) return;
            strLensFile strLens = m_lsStrLensFile[nIndex];

            if (strLens.bChecked == false)
            {
                strLens.pbCheckbox.Image = Properties.Resources.chkbHighlighted;
            }
            else
            {
                strLens.pbCheckbox.Image = Properties.Resources.StateActive_highlighted;
            }

            m_lsStrLensFile[nIndex] = strLens;
        }

        /// <summary>
        /// Toggles one result row, keeps the all-results box in step, and updates Delete.
        /// </summary>
        private void M_pbChk_MouseClick(object sender, MouseEventArgs e)
        {
            PictureBox pb = (PictureBox)sender;

            int nIndex = m_lsStrLensFile.FindIndex(x => x.sFileName == pb.Name);
            if (nIndex == -1) return;
            strLensFile strLens = m_lsStrLensFile[nIndex];

            if (strLens.bChecked == true)
            {
                strLens.bChecked = false;
                strLens.pbCheckbox.Image = Properties.Resources.Checkbox;
            }
            else
            {
                strLens.bChecked = true;
                strLens.pbCheckbox.Image = Properties.Resources.StateActive;
                m_btnDelete.Enabled = true;
            }

            m_lsStrLensFile[nIndex] = strLens;

            // All-results box is checked only when every row is checked.
            if (m_lsStrLensFile.FindAll(x => x.bChecked == false).Count > 0)
            {
                m_pbAllChk.Image = Properties.Resources.Checkbox;
                m_pbAllChk.Checked = false;

                // Disables Delete once no result row is checked; enableDeleteBtn below still turns
                // it on if a focus row is checked.
                if (m_lsStrLensFile.FindAll(x => x.bChecked == false).Count == m_lsStrLensFile.Count)
                    m_btnDelete.Enabled = false;
            }
            else if (m_lsStrLensFile.FindAll(x => x.bChecked == false).Count == 0)
            {
                m_pbAllChk.Image = Properties.Resources.StateActive;
                m_pbAllChk.Checked = true;
            }
            enableDeleteBtn();
        }

        /// <summary>
        /// Restores the all-results box's plain image for its current state.
        /// </summary>
        private void M_pbAllChk_MouseLeave(object sender, EventArgs e)
        {
            if (m_pbAllChk.Checked == false)
            {
                m_pbAllChk.Image = Properties.Resources.Checkbox;
            }
            else
            {
                m_pbAllChk.Image = Properties.Resources.StateActive;
            }
        }

        /// <summary>
        /// Shows the highlighted image for the all-results box's current state.
        /// </summary>
        private void M_pbAllChk_MouseHover(object sender, EventArgs e)
        {
            if (m_pbAllChk.Checked == false)
            {
                m_pbAllChk.Image = Properties.Resources.chkbHighlighted;
            }
            else
            {
                m_pbAllChk.Image = Properties.Resources.StateActive_highlighted;
            }
        }

        /// <summary>
        /// Toggles the all-results box and copies its state and image to every result row.
        /// </summary>
        private void M_pbAllChk_MouseClick(object sender, MouseEventArgs e)
        {
            if (m_pbAllChk.Checked == false)
            {
                m_pbAllChk.Checked = true;
                m_pbAllChk.Image = Properties.Resources.StateActive;
            }
            else
            {
                m_pbAllChk.Checked = false;
                m_pbAllChk.Image = Properties.Resources.Checkbox;
            }

            for (int i = 0; i < m_lsStrLensFile.Count; i++)
            {
                strLensFile strLens = m_lsStrLensFile[i];

                strLens.bChecked = m_pbAllChk.Checked;
                strLens.pbCheckbox.Image = m_pbAllChk.Image;

                m_lsStrLensFile[i] = strLens;
            }
            enableDeleteBtn();
        }

        /// <summary>
        /// Cancels without touching any data.
        /// </summary>
        private void M_btnCancel_MouseClick(object sender, MouseEventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Hides this form while the confirmation dialog is up, then applies the deletion only on
        /// OK; the form closes either way.
        /// </summary>
        private void M_btnDelete_MouseClick(object sender, MouseEventArgs e)
        {
            this.Hide();

            DlgDeleteCalibFile dlg = new DlgDeleteCalibFile();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                List<String> catchDicCr = new List<String>();

                foreach (strLensFile item in m_lsStrLensFile)
                {
                    if (item.bChecked == true)
                    {
                        CalibrationResult cr;
                        // Results are removed by their original dictionary key; a key already gone
                        // is skipped.
                        Program.m_ctrl.m_dicCR.TryRemove(item.sDicKey, out cr);
                    }
                }

                foreach (strLensFile item in m_lsStrFocusMapping)
                {
                    if (item.bChecked == true)
                    {
                        double dFocus;
                        // Mapping entries are keyed by the numeric input focus parsed from the
                        // label text, which must equal the stored key.
                        Program.m_ctrl.m_dicFocusMappingTbl.TryRemove(Convert.ToDouble(item.lblInputFocus.Text), out dFocus);
                    }
                }

                // With no results left the file is deleted; otherwise it is rewritten from what
                // remains in the dictionary.
                if (Program.m_ctrl.m_dicCR.Count == 0)
                {
                    if (File.Exists(m_sFilePath))
                        File.Delete(m_sFilePath);
                }
                else
                    Program.m_ctrl.writeResultJson_OriginData_MultiLens(m_sFilePath);

                DialogResult = DialogResult.OK;
            }
            else
            {
                DialogResult = DialogResult.Cancel;
            }
            this.Close();
        }

        /// <summary>
        /// 창 크기에 따른 컨트롤 재배치
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            //Title
            int nLocX = (32), nLocY = (24);
            // Title spans the window minus 32 px margins on each side.
            m_lblTitle.Size = new Size(this.Width - 64, 32);
            m_lblTitle.Location = new Point(nLocX, nLocY);

            //m_CtrlBass
            nLocX = (32);
            nLocY = (106);
            m_CtrlBass.Location = new Point(nLocX, nLocY);

            nLocX = 0;

            //m_spBtnFData
            nLocY = (0);
            m_spBtnFData.Location = new Point(nLocX, nLocY);

            //m_pnlFocusData
            nLocY = m_spBtnFData.Location.Y + m_spBtnFData.Height - 2;
            // Focus panel sits directly under the header, overlapping it by 2 px.
            m_pnlFocusData.Location = new Point(nLocX, nLocY);

            //m_pnlZoomDataTitle
            nLocY = m_pnlFocusData.Location.Y + m_pnlFocusData.Height + 8;
            // Results header follows 8 px below the focus panel, so it moves as that panel
            // animates.
            m_pnlZoomDataTitle.Location = new Point(nLocX, nLocY);

            //m_pbAllChk
            nLocX = 16;
            nLocY = 12;
            // These coordinates are relative to the results header panel.
            m_pbAllChk.Location = new Point(nLocX, nLocY);

            //m_lblResultLs
            nLocX = m_pbAllChk.Location.X + m_pbAllChk.Width + 16;
            nLocY = m_pbAllChk.Location.Y;
            m_lblResultLs.Location = new Point(nLocX, nLocY);

            //divid zoom
            nLocX = 0;
            nLocY = m_lblResultLs.Location.Y + m_lblResultLs.Height + 12;
            m_pbDividZoom.Location = new Point(nLocX, nLocY);

            //m_pnlZoomData
            nLocY = m_pnlZoomDataTitle.Location.Y + m_pnlZoomDataTitle.Height - 2;
            // Result rows start under their header, again overlapping by 2 px.
            m_pnlZoomData.Location = new Point(nLocX, nLocY);

            //m_btnCancel
            nLocX = (this.Width / 2) - m_btnCancel.Width - 8;
            // With a 600x680 window, Cancel lands at X 300 - 108 - 8 = 184, Y 680 - 24 - 36 = 620.
            nLocY = this.Height - 24 - m_btnCancel.Height;
            m_btnCancel.Location = new Point(nLocX, nLocY);

            //m_btnDelete
            nLocX = (this.Width / 2) + 8;
            nLocY = m_btnCancel.Location.Y;
            m_btnDelete.Location = new Point(nLocX, nLocY);
            //////////////////////////////////////////////////////////////////////////
            //Gradient Fade Out
            m_pbFade.Location = new Point(32, 64);
            // Final position puts the fade strip's bottom at the scroll area's height.
            m_pbFade.Location = new Point(32, (m_CtrlBass.Height - m_pbFade.Height));

            //Focus
            initFocusTitleLocation();
        }

        private void M_pnlFocusData_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Form Paint
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PgDeleteLens_Paint(object sender, PaintEventArgs e)
        {
            int nLocX, nLocY;

            Font font = new Font(PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);

            String sString;

            Brush drawBrush = new SolidBrush(ColorTranslator.FromHtml("#D5E2F2"));
            Rectangle rcFrame = new Rectangle();

            StringFormat sf = new StringFormat();
            sf.FormatFlags = StringFormatFlags.NoWrap;
            sf.Trimming = StringTrimming.EllipsisCharacter;
            sf.LineAlignment = StringAlignment.Center; 

            // Instruction line below the title, one line, cut with an ellipsis if too long.
            nLocX = 32; nLocY = 64;
            rcFrame = new Rectangle(nLocX, nLocY, 568, 24);
            sString = "Select the items you want to delete.";
            e.Graphics.DrawString(sString, font, drawBrush, rcFrame, sf);
        }

        /// <summary>
        /// Data Label Draw
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void M_pnlData_Paint(object sender, PaintEventArgs e)
        {
            int nLocX, nLocY, nNum;

            Font font = new Font(PrivateFont.pfc.Families[0], 16, GraphicsUnit.Pixel);

            String sString;

            Brush drawBrush = new SolidBrush(ColorTranslator.FromHtml("#D5E2F2"));
            Rectangle rcFrame = new Rectangle();

            StringFormat sf = new StringFormat();
            sf.FormatFlags = StringFormatFlags.NoWrap;
            sf.Trimming = StringTrimming.EllipsisCharacter;
            sf.LineAlignment = StringAlignment.Center;

            // nLocX is the number column and nLocY the file-name column's X; nNum holds the row Y,
            // starting at 8.
            nLocX = 40; nLocY = 73;
            nNum = 8;

            // Walks from the last index down, so the newest result is drawn at the top, matching
            // initZoomPnlData.
            for (int i = m_lsStrLensFile.Count - 1; i >= 0; i--)
            {
                strLensFile strLens = m_lsStrLensFile[i];

                sString = strLens.nNum.ToString();
                // Two-digit numbers start 5 px further left than single-digit ones.
                if (m_lsStrLensFile[i].nNum > 9)
                    rcFrame = new Rectangle(nLocX, nNum, 27, 24);
                else
                    rcFrame = new Rectangle(nLocX + 5, nNum, 27, 24);
                e.Graphics.DrawString(sString, font, drawBrush, rcFrame, sf);

                rcFrame = new Rectangle(nLocY, nNum, 450, 24);
                sString = m_lsStrLensFile[i].sFileName;
                e.Graphics.DrawString(sString, font, drawBrush, rcFrame, sf);

                nNum += 48;
            }
        }

        protected override void OnShown(EventArgs e)
        {
            // Centers on the primary screen; a 1920x1080 screen with the 600x680 form gives (660,
            // 200).
            int nScreenW = Screen.PrimaryScreen.Bounds.Width;
            int nScreenH = Screen.PrimaryScreen.Bounds.Height;

            // Manual start position keeps the computed location from being replaced.
            StartPosition = FormStartPosition.Manual;
            //////////////////////////////////////////////////////////////////////////                        
            Location = new System.Drawing.Point((nScreenW - this.Width) / 2, (nScreenH - this.Height) / 2);
        }

        //////////////////////////////////////////////////////////////////////////
        #region WndProc
        /// <summary>
        /// 외부 Command를 처리하기 위한 선언.
        /// </summary>
        /// <param name="m"></param>
        protected override void DefWndProc(ref Message m)
        {
            // Only WParam is read; LParam is converted but not used below.
            Int64 nWParam = m.WParam.ToInt64();
            Int64 nLParam = m.LParam.ToInt64();

            //외부 메시지 처리(WmCopyData 이벤트)
            if (m.Msg == CsMod.ConstDef.nIdMsgUserDef)
            {
                // Code 29 of the user-defined message makes the form visible again; other codes of
                // that message are dropped, and other messages go to the default handler.
                if (nWParam == 29)
                {
                    Show();
                }
            }
            else
            {
                base.DefWndProc(ref m);
            }
        }
        #endregion
        //////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// 사용되는 리소스들을 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer cleanup: releases the components container when disposing.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 디자이너에서 생성한 코드
        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마세요.
        /// </summary>
        private void InitializeComponent()
        {
            //m_
            this.m_pnlZoomData = new System.Windows.Forms.Panel();
            this.m_pnlZoomDataTitle = new System.Windows.Forms.Panel();
            this.m_CtrlBass = new VPTool.CustomScrollArea(568, 470);

            this.m_lblTitle = new System.Windows.Forms.Label();
            this.m_btnDelete = new CsView.VPPrimaryBtn();
            this.m_btnCancel = new CsView.VPSecondaryBtn();
            this.SuspendLayout();
            //
            this.m_pbAllChk = new CsView.CheckedPictureBox();
            this.m_lblResultLs = new System.Windows.Forms.Label();
            this.m_pbDividZoom = new System.Windows.Forms.PictureBox();
            this.m_pbFade = new System.Windows.Forms.PictureBox();
            this.m_spBtnFData = new VPTool.TwoSmallPicButton();
            this.m_pnlFocusData = new System.Windows.Forms.Panel();
            this.m_lblInputF = new System.Windows.Forms.Label();
            this.m_lblMappingF = new System.Windows.Forms.Label();
            this.m_pbDividFocus = new System.Windows.Forms.PictureBox();

            ((System.ComponentModel.ISupportInitialize)(this.m_pbAllChk)).BeginInit();

            ((System.ComponentModel.ISupportInitialize)(this.m_pbDividZoom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbDividFocus)).BeginInit();

            //m_pbDividFocus
            this.m_pbDividFocus.Image = global::VPTool.Properties.Resources.Divider;
            this.m_pbDividFocus.Name = "m_pbDividFocus";
            this.m_pbDividFocus.BackColor = ColorTranslator.FromHtml("#4B596C");
            //m_lblMappingF
            this.m_lblMappingF.Text = "Encoder mapping";
            this.m_lblMappingF.Font = new Font(PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            this.m_lblMappingF.ForeColor = ColorTranslator.FromHtml("#B6C3D6");
            this.m_lblMappingF.Location = new System.Drawing.Point(91, 78);
            this.m_lblMappingF.Name = "m_lblMappingF";
            this.m_lblMappingF.Size = new System.Drawing.Size(701, 51);
            this.m_lblMappingF.TabIndex = 5;
            //
            this.m_lblInputF.Text = "Input focus (m)";
            this.m_lblInputF.Font = new Font(PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            this.m_lblInputF.ForeColor = ColorTranslator.FromHtml("#B6C3D6");
            this.m_lblInputF.Location = new System.Drawing.Point(91, 78);
            this.m_lblInputF.Name = "m_lblInputF";
            this.m_lblInputF.Size = new System.Drawing.Size(701, 51);
            this.m_lblInputF.TabIndex = 5;
            //
            this.m_pnlFocusData.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_pnlFocusData.Dock = System.Windows.Forms.DockStyle.None;
            this.m_pnlFocusData.Location = new System.Drawing.Point(15, 9);
            this.m_pnlFocusData.Name = "m_pnlFocusData";
            this.m_pnlFocusData.Size = new System.Drawing.Size(155, 15);
            this.m_pnlFocusData.TabIndex = 0;
            this.m_pnlFocusData.BackColor = ColorTranslator.FromHtml("#364356");
            this.m_pnlFocusData.AutoScroll = false;
            this.m_pnlFocusData.Paint += new System.Windows.Forms.PaintEventHandler(this.M_pnlFocusData_Paint);
            this.m_pnlFocusData.Controls.Add(this.m_lblInputF);
            this.m_pnlFocusData.Controls.Add(this.m_lblMappingF);
            this.m_pnlFocusData.Controls.Add(this.m_pbDividFocus);

            //
            this.m_spBtnFData.Text = "Focus data (" + Program.m_ctrl.m_lsMappingTbl.Count.ToString() + ")";
            this.m_spBtnFData.BackColor = ColorTranslator.FromHtml("#364356");
            this.m_spBtnFData.ForeColor = ColorTranslator.FromHtml("#FFFFFF");
            this.m_spBtnFData.Font = new Font(PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);
            this.m_spBtnFData.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_spBtnFData.AutoSize = false;

            this.m_spBtnFData.m_pbBack.Image = global::VPTool.Properties.Resources.selectDown;
            this.m_spBtnFData.m_pbFront.Image = Properties.Resources.Checkbox;

            this.m_spBtnFData.MouseHover += new EventHandler(this.M_sPicbtnFData_MouseHover);
            this.m_spBtnFData.MouseLeave += new EventHandler(this.M_sPicbtnFData_MouseLeave);
            this.m_spBtnFData.MouseClick += new MouseEventHandler(this.M_sPicbtnFData_MouseClick);
            m_spBtnFData.m_bAllChecked = false;
            //
            this.m_pbFade.Image = global::VPTool.Properties.Resources.Fadeout_Mask_Bottom;
            this.m_pbFade.BringToFront();
            this.m_pbFade.BackColor = System.Drawing.Color.Transparent;
            //
            this.m_pbDividZoom.Image = global::VPTool.Properties.Resources.Divider;
            this.m_pbDividZoom.Name = "m_pbDividZoom";
            this.m_pbDividZoom.BackColor = ColorTranslator.FromHtml("#4B596C");
            //
            this.m_lblResultLs.Text = "Calibration results";
            this.m_lblResultLs.Font = new Font(PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);
            this.m_lblResultLs.ForeColor = ColorTranslator.FromHtml("#FFFFFF");
            this.m_lblResultLs.Location = new System.Drawing.Point(91, 78);
            this.m_lblResultLs.Name = "m_lblResultLs";
            this.m_lblResultLs.Size = new System.Drawing.Size(701, 51);
            this.m_lblResultLs.TabIndex = 5;

            this.m_pbAllChk.SizeMode = PictureBoxSizeMode.StretchImage;
            this.m_pbAllChk.Image = Properties.Resources.Checkbox;
            this.m_pbAllChk.MouseClick += new MouseEventHandler(this.M_pbAllChk_MouseClick);
            this.m_pbAllChk.MouseHover += new EventHandler(this.M_pbAllChk_MouseHover);
            this.m_pbAllChk.MouseLeave += new EventHandler(this.M_pbAllChk_MouseLeave);
            ////////////////////////////////////////////////////////////////            
            //m_btnCancel
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.ForeColor = ColorTranslator.FromHtml("#212A39");
            this.m_btnCancel.MouseClick += new MouseEventHandler(this.M_btnCancel_MouseClick);
            this.m_btnCancel.Size = new System.Drawing.Size(108, 36);
            this.m_btnCancel.m_font = new Font(PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);
            this.m_btnCancel.TabIndex = 3;
            //m_btnDelete
            this.m_btnDelete.Text = "Delete";
            this.m_btnDelete.Name = "m_btnDelete";
            this.m_btnDelete.UseVisualStyleBackColor = true;
            this.m_btnDelete.ForeColor = ColorTranslator.FromHtml("#212A39");
            this.m_btnDelete.MouseClick += new MouseEventHandler(this.M_btnDelete_MouseClick);
            this.m_btnDelete.Size = new System.Drawing.Size(108, 36);
            this.m_btnDelete.m_font = new Font(PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);
            this.m_btnDelete.TabIndex = 2;
            m_btnDelete.Enabled = false;
            //m_lblTitle
            this.m_lblTitle.Text = "Delete calibration data";
            this.m_lblTitle.TextAlign = ContentAlignment.MiddleCenter;
            this.m_lblTitle.Font = new Font(PrivateFont.pfc.Families[2], 18, GraphicsUnit.Pixel);
            this.m_lblTitle.ForeColor = ColorTranslator.FromHtml("#FFFFFF");
            this.m_lblTitle.Location = new System.Drawing.Point(91, 78);
            this.m_lblTitle.Name = "m_lblTitle";
            this.m_lblTitle.Size = new System.Drawing.Size(701, 51);
            this.m_lblTitle.TabIndex = 1;

            // m_pnlZoomDataTitle
            this.m_pnlZoomDataTitle.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_pnlZoomDataTitle.Dock = System.Windows.Forms.DockStyle.None;
            this.m_pnlZoomDataTitle.Location = new System.Drawing.Point(15, 9);
            this.m_pnlZoomDataTitle.Name = "m_pnlZoomDataTitle";
            this.m_pnlZoomDataTitle.Size = new System.Drawing.Size(155, 15);
            this.m_pnlZoomDataTitle.TabIndex = 0;
            this.m_pnlZoomDataTitle.BackColor = ColorTranslator.FromHtml("#364356");
            this.m_pnlZoomDataTitle.AutoScroll = false;
            // m_pnlZoomData
            this.m_pnlZoomData.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_pnlZoomData.Dock = System.Windows.Forms.DockStyle.None;
            this.m_pnlZoomData.Location = new System.Drawing.Point(15, 9);
            this.m_pnlZoomData.Name = "m_pnlZoomData";
            this.m_pnlZoomData.Size = new System.Drawing.Size(155, 15);
            this.m_pnlZoomData.TabIndex = 0;
            this.m_pnlZoomData.BackColor = ColorTranslator.FromHtml("#364356");
            this.m_pnlZoomData.AutoScroll = false;
            this.m_CtrlBass.PnlDataBass.Controls.Add(this.m_pnlZoomData);
            this.m_CtrlBass.PnlDataBass.Controls.Add(this.m_pnlFocusData);
            //
            this.m_pnlZoomDataTitle.Controls.Add(this.m_pbAllChk);
            this.m_CtrlBass.PnlDataBass.Controls.Add(this.m_pnlZoomDataTitle);
            this.m_pnlZoomDataTitle.Controls.Add(this.m_lblResultLs);
            //
            this.m_CtrlBass.PnlDataBass.Controls.Add(this.m_spBtnFData);
            this.m_pnlZoomDataTitle.Controls.Add(this.m_pbDividZoom);

            //
            this.Controls.Add(this.m_btnDelete);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_CtrlBass);
            this.Controls.Add(this.m_lblTitle);            
            FormBorderStyle = FormBorderStyle.None;
            this.Paint += new PaintEventHandler(this.PgDeleteLens_Paint);
            this.BackColor = ColorTranslator.FromHtml("#212A39");
            components = new System.ComponentModel.Container();
            AutoScaleMode = AutoScaleMode.Font;            
            ClientSize = new System.Drawing.Size(800, 450);
            this.Text = "pgDeleteLens";
            ((System.ComponentModel.ISupportInitialize)(this.m_pbAllChk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbDividZoom)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        //////////////////////////////////////////////////////////////////////////
        //UI관련된 변수들.
        //////////////////////////////////////////////////////////////////////////
        private VPTool.CustomScrollArea m_CtrlBass;
        /// <summary>
        /// Result rows; its region is rebuilt from the row count in initZoomPnlData.
        /// </summary>
        private System.Windows.Forms.Panel m_pnlZoomData;
        private System.Windows.Forms.Panel m_pnlZoomDataTitle;
        private System.Windows.Forms.Label m_lblTitle;
        private CsView.VPPrimaryBtn m_btnDelete;
        private CsView.VPSecondaryBtn m_btnCancel;
        /// <summary>
        /// Select-all box for result rows; its Checked flag drives the toggle in
        /// M_pbAllChk_MouseClick.
        /// </summary>
        private CsView.CheckedPictureBox m_pbAllChk;
        private System.Windows.Forms.Label m_lblResultLs;
        private System.Windows.Forms.PictureBox m_pbDividZoom;
        private System.Windows.Forms.PictureBox m_pbFade;
        /// <summary>
        /// Header button with a front checkbox for selecting all focus rows and a back arrow image
        /// showing the open/close direction.
        /// </summary>
        private VPTool.TwoSmallPicButton m_spBtnFData;
        /// <summary>
        /// Focus-mapping rows; its height is what the background animation changes.
        /// </summary>
        private System.Windows.Forms.Panel m_pnlFocusData;
        private System.Windows.Forms.Label m_lblInputF;
        private System.Windows.Forms.Label m_lblMappingF;
        private System.Windows.Forms.PictureBox m_pbDividFocus;

        private System.ComponentModel.IContainer components = null;
    }
}
