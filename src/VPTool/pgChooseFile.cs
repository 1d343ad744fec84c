/*
 * Shows a borderless dialog that groups calibration files sharing the same lens encoder values and
 * lets the user pick one file per group before export. The constructor builds one rounded panel
 * per group from the controller's comma-separated duplicate list, with a radio-style picture box
 * for each file in the group. Clicking a radio clears the other radios in its group, and Export is
 * enabled once the number of picks equals the number of groups. Export appends the picks to the
 * controller's selected lens files and opens the export page modally, then rolls the string back
 * if that page is not confirmed. A background task polls the scroll area's inner panel and
 * marshals fade-mask moves onto the UI thread until the form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Threading;
using System.Windows.Forms;

namespace VPTool
{
    /// <summary>
    /// Its DialogResult is OK only after the export page confirms, and Cancel when Back is pressed.
    /// </summary>
    public class pgChooseFile : Form
    {
        /// <summary>
        /// GDI call returning a rounded-rectangle region handle; Region.FromHrgn wraps it to clip
        /// the group panels and NEW badges to rounded corners.
        /// </summary>
        [DllImport("Gdi32.dll", EntryPoint = "CreateRoundRectRgn")]
        static extern IntPtr CreateRoundRectRgn
        (
            int nLeftRect, // x-coordinate of upper-left corner
            int nTopRect, // y-coordinate of upper-left corner
            int nRightRect, // x-coordinate of lower-right corner
            int nBottomRect, // y-coordinate of lower-right corner
            int nWidthEllipse, // width of ellipse
            int nHeightEillipse // height of ellipse
        );

        private Task m_taskUpdateFadeout;
        /// <summary>
        /// Last Y of the scroll area's inner panel seen by the polling task; a mismatch triggers a
        /// fade-mask move.
        /// </summary>
        private int m_nRecordPnlY;
        private CustomScrollArea m_CtrlBass;
        private Panel m_pnlData;
        private Label m_lblTitle;
        private CsView.VPPrimaryBtn m_btnExport;
        private CsView.VPSecondaryBtn m_btnBack;
        private PictureBox m_pbFade;
        private PictureBox m_pbWarning;
        private delegate void DelUpdateFadeout();
        /// <summary>
        /// Volatile because the UI thread sets it on close while the background task reads it on
        /// every loop pass.
        /// </summary>
        private volatile bool m_bStopFadeout = false;
        /// <summary>
        /// Comma-terminated picks, one per group, each a file entry with its leading index and
        /// first underscore removed; rebuilt on every check and read by Export.
        /// </summary>
        private string m_sSelectedFiles = "";
        /// <summary>
        /// Group keys from the caller; a file entry in the duplicate list belongs to a group when
        /// it contains that group's key.
        /// </summary>
        private List<string> m_lsSSameEncoder = new List<string>();
        /// <summary>
        /// One entry per group in build order, from the last key to the first, so index 0 is the
        /// group drawn at the top.
        /// </summary>
        private List<strDupliItem> m_lsStrDupliItem = new List<strDupliItem>();
        private IContainer components = null;

        public pgChooseFile(List<string> lsSameEncoder)
        {
            InitializeComponent();
            m_lsSSameEncoder = lsSameEncoder;

            // These sizes are set before Size because assigning Size raises OnResize, which places
            // controls by their current sizes.
            m_lblTitle.Size = new Size(568, 30);
            m_pbWarning.Size = new Size(30, 30);
            m_btnExport.Enabled = false;
            m_btnExport.Size = new Size(127, 36);
            m_pbFade.Size = new Size(568, 48);
            Size = new Size(632, 680);
            initPnlData();
            // Polling starts before the form has a window handle; Invoke calls that fail in the
            // meantime are caught inside the loop.
            m_taskUpdateFadeout = Task.Factory.StartNew(() => threadUpdateFadeout());
            StartPosition = FormStartPosition.CenterScreen;
        }

        private void initPnlData()
        {
            // Any exception ends the build silently; panels already added stay on screen.
            try
            {
                // Top of the next group panel inside m_pnlData; after the loop it holds the total
                // content height.
                int nBassY = 0;
                int nBassX;
                int nY = 12;
                // The last character is dropped as a trailing comma before splitting.
                string[] fileNames = Program.m_ctrl.m_sSelectedDupliEncoder.Substring(0, Program.m_ctrl.m_sSelectedDupliEncoder.Length - 1).Split(',');
                // Files and keys are walked backwards together, and j only moves while
                // fileNames[j] contains the current key, so a group's files must be contiguous and
                // in key order or they are skipped. Example: keys [K1,K2] with files
                // "1_K1a,2_K2a,3_K2b," give a K2 panel holding 3_K2b then 2_K2a, then a K1 panel
                // holding 1_K1a.
                for (int j = fileNames.Length - 1, i = m_lsSSameEncoder.Count - 1; i >= 0; i--)
                {
                    nBassX = 0;
                    strDupliItem sStrDupliItem = new strDupliItem();
                    
                    sStrDupliItem.pnlBase = new Panel();
                    sStrDupliItem.pnlBase.BorderStyle = BorderStyle.None;
                    sStrDupliItem.pnlBase.Dock = DockStyle.None;
                    sStrDupliItem.pnlBase.Location = new Point(nBassX, nBassY);
                    sStrDupliItem.pnlBase.TabIndex = 0;
                    sStrDupliItem.pnlBase.BackColor = ColorTranslator.FromHtml("#364356");
                    sStrDupliItem.pnlBase.AutoScroll = false;

                    // Vertical cursor inside one group panel, restarted at 12 for each group.
                    nY = 12;
                    nBassX = 16;
                    sStrDupliItem.lblTitle = new Label();
                    sStrDupliItem.lblTitle.Font = new Font(CsFont.PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);
                    sStrDupliItem.lblTitle.ForeColor = ColorTranslator.FromHtml("#FFFFFF");
                    // The key loses its first character and is split on underscores; the title
                    // shows the first part without its first five characters and the second part
                    // without its first four, so shorter keys throw and end the build.
                    string[] info = m_lsSSameEncoder[i].Substring(1, m_lsSSameEncoder[i].Length - 1).Split('_');
                    sStrDupliItem.lblTitle.Text = "Focus: " + info[0].Substring(5, info[0].Length - 5) + "; Zoom: " + info[1].Substring(4, info[1].Length - 4);
                    sStrDupliItem.lblTitle.Location = new Point(nBassX, nY);
                    sStrDupliItem.lblTitle.AutoSize = true;
                    nY += sStrDupliItem.lblTitle.Height + 8;

                    sStrDupliItem.pbDivider = new PictureBox();
                    sStrDupliItem.pbDivider.Image = Properties.Resources.Divider;
                    // The divider is named after the key so checkSameGroupAndExportBtn can find
                    // the group by name.
                    sStrDupliItem.pbDivider.Name = "pbDiv" + m_lsSSameEncoder[i];
                    sStrDupliItem.pbDivider.Location = new Point(0, nY);
                    sStrDupliItem.pbDivider.BackColor = ColorTranslator.FromHtml("#4B596C");
                    sStrDupliItem.pbDivider.Size = new System.Drawing.Size(568, 1);
                    sStrDupliItem.lsPbRadiobtn = new List<strDupliUnit>();
                    nY += sStrDupliItem.pbDivider.Height + 16;

                    while (j >= 0 && fileNames[j].Contains(m_lsSSameEncoder[i]))
                    {
                        nBassX = 16;
                        
                        strDupliUnit sStrDupliUnit = new strDupliUnit();
                        sStrDupliUnit.pbRadiobtn = new CsView.CheckedPictureBox();
                        sStrDupliUnit.pbRadiobtn.Image = Properties.Resources.RadioNormal;
                        sStrDupliUnit.pbRadiobtn.MouseClick += new System.Windows.Forms.MouseEventHandler(this.PbRadio_MouseClick);
                        sStrDupliUnit.pbRadiobtn.MouseHover += new System.EventHandler(this.PbRadio_MouseHover);
                        sStrDupliUnit.pbRadiobtn.MouseLeave += new System.EventHandler(this.PbRadio_MouseLeave);
                        // The full file entry with a "pb" prefix; checkSameGroupAndExportBtn later
                        // strips everything up to the first underscore to recover the file name.
                        sStrDupliUnit.pbRadiobtn.Name = "pb" + fileNames[j];
                        sStrDupliUnit.pbRadiobtn.Location = new System.Drawing.Point(nBassX, nY);
                        sStrDupliUnit.pbRadiobtn.Size = new System.Drawing.Size(24, 24);
                        sStrDupliUnit.pbRadiobtn.SizeMode = PictureBoxSizeMode.StretchImage;
                        sStrDupliUnit.pbRadiobtn.Checked = false;
                        sStrDupliUnit.pbRadiobtn.GroupName = m_lsSSameEncoder[i];
                        nBassX = sStrDupliUnit.pbRadiobtn.Location.X + sStrDupliUnit.pbRadiobtn.Width + 8;

                        sStrDupliUnit.lblIndex = new Label();
                        // The index is the text before the first underscore; the file name label
                        // shows the rest.
                        string sIndex = fileNames[j].Split('_')[0];
                        sStrDupliUnit.lblIndex.Text = sIndex;
                        sStrDupliUnit.lblIndex.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 16, GraphicsUnit.Pixel);
                        sStrDupliUnit.lblIndex.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
                        sStrDupliUnit.lblIndex.Size = new Size(25, 24);
                        sStrDupliUnit.lblIndex.TextAlign = ContentAlignment.MiddleRight;
                        sStrDupliUnit.lblIndex.Location = new Point(nBassX, nY);

                        nBassX += 33;
                        sStrDupliUnit.lblFileName = new Label();
                        string sFileName = fileNames[j].Substring(sIndex.Length + 1, fileNames[j].Length - (sIndex.Length + 1));
                        sStrDupliUnit.lblFileName.Text = sFileName;
                        sStrDupliUnit.lblFileName.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 16, GraphicsUnit.Pixel);
                        sStrDupliUnit.lblFileName.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
                        sStrDupliUnit.lblFileName.AutoSize = true;
                        sStrDupliUnit.lblFileName.Location = new Point(nBassX, nY);

                        nBassX += sStrDupliUnit.lblFileName.Width + 50;
                        // Match string from characters 0-1, 2-3, 5-6 and 7-8 of the file name,
                        // with index 4 skipped; e.g. "abcdXefgh" gives "ab-cd-ef.gh". Names
                        // shorter than nine characters throw here. The row is marked NEW when any
                        // entry of m_lssAddExtractLensCR contains this string.
                        string sTmp = sFileName.Substring(0, 2) + "-" + sFileName.Substring(2, 2) + "-" + sFileName.Substring(5, 2) + "." + sFileName.Substring(7, 2);
                        if (Program.m_ctrl.m_lssAddExtractLensCR.Find(x => x.Contains(sTmp)) != null)
                        {
                            sStrDupliUnit.lblNew = new Label();
                            sStrDupliUnit.lblNew.Text = "NEW";
                            sStrDupliUnit.lblNew.Size = new Size(40, 18);
                            sStrDupliUnit.lblNew.Font = new Font(CsFont.PrivateFont.pfc.Families[2], 12, GraphicsUnit.Pixel);
                            sStrDupliUnit.lblNew.TextAlign = ContentAlignment.MiddleCenter;
                            sStrDupliUnit.lblNew.ForeColor = ColorTranslator.FromHtml("#FFFFFF");
                            sStrDupliUnit.lblNew.BackColor = ColorTranslator.FromHtml("#00B3E3");
                            sStrDupliUnit.lblNew.Location = new Point(nBassX, nY);
                            sStrDupliUnit.lblNew.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, sStrDupliUnit.lblNew.Width, sStrDupliUnit.lblNew.Height, 3, 3));
                            nBassX = sStrDupliUnit.lblNew.Location.X + sStrDupliUnit.lblNew.Width + 8;
                            sStrDupliItem.pnlBase.Controls.Add(sStrDupliUnit.lblNew);
                        }

                        sStrDupliItem.lsPbRadiobtn.Add(sStrDupliUnit);
                        sStrDupliItem.pnlBase.Controls.Add(sStrDupliUnit.pbRadiobtn);
                        sStrDupliItem.pnlBase.Controls.Add(sStrDupliUnit.lblIndex);
                        sStrDupliItem.pnlBase.Controls.Add(sStrDupliUnit.lblFileName);

                        // j moves only past files already consumed, so the next group resumes
                        // where this one stopped.
                        j--;
                        // Each file row takes 48 pixels: 24 for the radio plus a 24-pixel gap.
                        nY += sStrDupliUnit.pbRadiobtn.Height + 24;
                    }

                    sStrDupliItem.pnlBase.Controls.Add(sStrDupliItem.lblTitle);
                    sStrDupliItem.pnlBase.Controls.Add(sStrDupliItem.pbDivider);
                    // Height is the final cursor, 12 + title height + 8 + 1 + 16 + 48 per file;
                    // with a 20-pixel title and two files that is 153.
                    sStrDupliItem.pnlBase.Size = new System.Drawing.Size(568, nY);
                    sStrDupliItem.pnlBase.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, sStrDupliItem.pnlBase.Width, sStrDupliItem.pnlBase.Height, 5, 5));

                    // Adds an 8-pixel gap between group panels.
                    nBassY += nY + 8;
                    m_lsStrDupliItem.Add(sStrDupliItem);
                    m_pnlData.Controls.Add(sStrDupliItem.pnlBase);
                }

                m_pnlData.Size = new Size(m_CtrlBass.Width, nBassY);
                // The scroll area gets the same total height, so its scroll range matches the
                // stacked panels.
                m_CtrlBass.PnlDataBassSize = new Size(m_CtrlBass.Width, nBassY);
                m_pnlData.Invalidate();

                // When all panels fit inside the scroll area, the form shrinks to leave 84 pixels
                // below the content for the buttons; with the area at Y 165 and 300 pixels of
                // content, the form becomes 632 x 549.
                if(nBassY < m_CtrlBass.Height)
                {
                    Size = new Size(632, m_CtrlBass.Location.Y + nBassY + 84);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Hover and leave swap images only on unchecked radios, so a checked radio keeps its
        /// active image.
        /// </summary>
        private void PbRadio_MouseLeave(object sender, EventArgs e)
        {
            CsView.CheckedPictureBox pbRadio = (CsView.CheckedPictureBox)sender;
            if (!pbRadio.Checked)
                pbRadio.Image = Properties.Resources.RadioNormal;
        }
        private void PbRadio_MouseHover(object sender, EventArgs e)
        {
            CsView.CheckedPictureBox pbRadio = (CsView.CheckedPictureBox)sender;
            if (!pbRadio.Checked)
                pbRadio.Image = Properties.Resources.RadioHighlight;
        }
        /// <summary>
        /// Clicking a checked radio unchecks it and disables Export, while m_sSelectedFiles keeps
        /// its old content until the next check rebuilds it. Clicking an unchecked radio runs the
        /// group check first, while this radio is still unchecked, so only its siblings are
        /// cleared; only then is it marked checked.
        /// </summary>
        private void PbRadio_MouseClick(object sender, MouseEventArgs e)
        {
            CsView.CheckedPictureBox pbRadio = (CsView.CheckedPictureBox)sender;
            if (pbRadio.Checked)
            {
                pbRadio.Checked = false;
                pbRadio.Image = Properties.Resources.RadioHighlight;
                m_btnExport.Enabled = false;
            }
            else
            {
                if (checkSameGroupAndExportBtn(pbRadio.GroupName, pbRadio.Name)) m_btnExport.Enabled = true;
                pbRadio.Checked = true;
                pbRadio.Image = Properties.Resources.RadioActive;
            }
        }

        /// <summary>
        /// Rebuilds m_sSelectedFiles in m_lsStrDupliItem order: for the clicked radio's group it
        /// appends the clicked file and unchecks the siblings, and for each other group it appends
        /// the first checked file, if there is one. Returns true when the entry count equals the
        /// group count; e.g. with three groups, a pick in the second while only the first already
        /// has one gives two entries and false.
        /// </summary>
        private bool checkSameGroupAndExportBtn(string sGrpName, string sItemName)
        {
            m_sSelectedFiles = "";
            // Offset past "pb", the index and the first underscore; "pb3_name" gives 4, leaving
            // "name".
            int tmpIndex = sItemName.Split('_')[0].Length + 1;
            foreach (var items in m_lsStrDupliItem)
            {
                // The group is matched by Contains on the divider name, which is "pbDiv" plus the
                // key.
                if (items.pbDivider.Name.Contains(sGrpName))
                {
                    m_sSelectedFiles += sItemName.Substring(tmpIndex, sItemName.Length - tmpIndex) + ",";
                    for (int j = 0; j < items.lsPbRadiobtn.Count; j++)
                    {
                        strDupliUnit item = items.lsPbRadiobtn[j];
                        if (item.pbRadiobtn.Checked)
                        {
                            item.pbRadiobtn.Checked = false;
                            item.pbRadiobtn.Image = Properties.Resources.RadioHighlight;
                            items.lsPbRadiobtn[j] = item;
                        }
                    }
                }
                else
                {
                    for (int j = 0; j < items.lsPbRadiobtn.Count; j++)
                    {
                        if (items.lsPbRadiobtn[j].pbRadiobtn.Checked)
                        {
                            tmpIndex = items.lsPbRadiobtn[j].pbRadiobtn.Name.Split('_')[0].Length + 1;
                            m_sSelectedFiles += items.lsPbRadiobtn[j].pbRadiobtn.Name.Substring(tmpIndex, items.lsPbRadiobtn[j].pbRadiobtn.Name.Length - tmpIndex) + ",";
                            break;
                        }
                    }
                }
            }
            // The trailing comma is dropped before splitting, so "a,b," counts as 2 entries.
            if (m_sSelectedFiles.Substring(0, m_sSelectedFiles.Length - 1).Split(',').Length == m_lsStrDupliItem.Count) return  true;
            else return false;
        }

        /// <summary>
        /// Polls roughly every millisecond until m_bStopFadeout is set. Invoke is synchronous, so
        /// updateFadeoutLocation has stored the new Y before the next comparison, and one change
        /// causes one UI call. Exceptions, such as an Invoke while the form has no window handle,
        /// are swallowed and polling continues.
        /// </summary>
        private void threadUpdateFadeout()
        {
            while (!m_bStopFadeout)
            {
                try
                {
                    if (m_nRecordPnlY != m_CtrlBass.PnlDataBass.Location.Y)
                    {
                        DelUpdateFadeout delUpdate = new DelUpdateFadeout(updateFadeoutLocation);
                        this.Invoke(delUpdate);
                    }
                    else
                        Thread.Sleep(1);
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// Runs on the UI thread. Example: area height 400, mask height 48 and inner panel at Y
        /// -100 put the mask at Y 452.
        /// </summary>
        private void updateFadeoutLocation()
        {
            m_nRecordPnlY = m_CtrlBass.PnlDataBass.Location.Y;
            m_pbFade.Location = new Point(32, m_CtrlBass.Height - m_pbFade.Height - m_CtrlBass.PnlDataBass.Location.Y);

        }

        /// <summary>
        /// Returns Cancel without touching controller state.
        /// </summary>
        private void M_btnBack_MouseClick(object sender, MouseEventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// The append to the shared string is undone on any result other than OK: with "a," before
        /// and a pick of "b,", the string is "a,b," while the export page runs and goes back to
        /// "a," on cancel, so a later Export does not append twice. The form is hidden rather than
        /// closed, so its selections and polling task survive.
        /// </summary>
        private void M_btnExport_MouseClick(object sender, MouseEventArgs e)
        {
            string sPrevLensFiles = Program.m_ctrl.m_sSelectedLensFiles;
            Program.m_ctrl.m_sSelectedLensFiles += m_sSelectedFiles;
            Program.m_ctrl.m_sSelectedDupliEncoder = "";
            this.Hide();
            pgDataExport ExportPage = new pgDataExport(Program.m_ctrl.m_sSelectFilePathFromHistory);
            if (ExportPage.ShowDialog() == DialogResult.OK)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                Program.m_ctrl.m_sSelectedLensFiles = sPrevLensFiles;
                this.Show();
            }
        }

        /// <summary>
        /// Places controls at fixed offsets: warning icon centered at Y 25, title 13 pixels below
        /// it, scroll area at (32,165), Back 8 pixels left of center and 24 pixels above the
        /// bottom, and Export 16 pixels to its right. With a 632 x 680 form and a 108 x 36 Back
        /// button, Back lands at (200,620) and Export at (324,620).
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            int nX = this.Width / 2 - m_pbWarning.Width / 2;
            int nY = 25;
            m_pbWarning.Location = new Point(nX, nY);

            nX = 32;
            nY = m_pbWarning.Location.Y + m_pbWarning.Height + 13;
            m_lblTitle.Location = new Point(nX, nY);

            nX = 32;
            nY = 165;
            m_CtrlBass.Location = new Point(nX, nY);

            m_pnlData.Location = new Point(0, 0);

            nX =this.Width / 2 - 8 - m_btnBack.Width;
            nY = this.Height - 24 - m_btnBack.Height;
            m_btnBack.Location = new Point(nX, nY);

            nX = m_btnBack.Location.X + m_btnBack.Width + 16;
            nY = m_btnBack.Location.Y;
            m_btnExport.Location = new Point(nX, nY);

            nX = 32;
            nY = 64;
            m_pbFade.Location = new Point(32, 64);

            // The mask starts at the bottom of the scroll area's height; the polling task moves it
            // as the inner panel scrolls.
            m_pbFade.Location = new Point(32, m_CtrlBass.Height - m_pbFade.Height);
            m_pbFade.BringToFront();

            updatePanelLocation();
        }

        /// <summary>
        /// Realigns each row horizontally while keeping its Y, using the label widths from after
        /// layout; here NEW badges sit 4 pixels after the file name.
        /// </summary>
        private void updatePanelLocation()
        {
            int nY = 0;
            int nX;
            for (int i = 0, nTextY = 12; i < m_lsStrDupliItem.Count; i++)
            {
                nX = 0;
                strDupliItem item = m_lsStrDupliItem[i];
                for (int j = 0; j < item.lsPbRadiobtn.Count; j++)
                {
                    nX = 16;
                    strDupliUnit _item = item.lsPbRadiobtn[j];
                    _item.pbRadiobtn.Location = new Point(nX, _item.pbRadiobtn.Location.Y);
                    nX = _item.pbRadiobtn.Location.X + _item.pbRadiobtn.Width + 8;
                    
                    _item.lblIndex.Location = new Point(nX, _item.lblIndex.Location.Y);
                    nX += 33;

                    _item.lblFileName.Location = new Point(nX, _item.lblFileName.Location.Y);
                    nX += _item.lblFileName.Width + 4;
                    if (_item.lblNew != null)
                    {
                        _item.lblNew.Location = new Point(nX, _item.lblNew.Location.Y);
                    }
                }
            }
            m_pnlData.Invalidate();
        }
        #region paint
        /// <summary>
        /// Draws the two instruction lines in the gap between the title and the scroll area, as
        /// 24-pixel rows at Y 102 and 126; NoWrap with EllipsisCharacter trims text wider than 568
        /// pixels with an ellipsis instead of wrapping it.
        /// </summary>
        private void PgChooseFile_Paint(object sender, PaintEventArgs e)
        {
            int nX;
            int nY;
            Font font = new Font(CsFont.PrivateFont.pfc.Families[2], 14, GraphicsUnit.Pixel);
            System.Drawing.Brush bshFont = new System.Drawing.SolidBrush(ColorTranslator.FromHtml("#D5E2F2"));
            Rectangle tmpRectangle = new Rectangle();
            StringFormat TextFormat = new StringFormat();
            TextFormat.FormatFlags = StringFormatFlags.NoWrap;
            TextFormat.Trimming = StringTrimming.EllipsisCharacter;
            TextFormat.LineAlignment = StringAlignment.Center;
            
            nX = 32;
            nY = 102;
            tmpRectangle = new Rectangle(nX, nY, 568, 24);
            string tmpString = "The following calibration files you selected contain matching lens encoder values.";
            e.Graphics.DrawString(tmpString, font, bshFont, tmpRectangle,TextFormat);
            nY = 126;
            tmpRectangle = new Rectangle(nX, nY, 568, 24);
            tmpString = " Choose the one you want to export.";
            e.Graphics.DrawString(tmpString, font, bshFont, tmpRectangle, TextFormat);
        }
        #endregion

        private void M_pnlData_Paint(object sender, PaintEventArgs e)
        {
            
        }

        /// <summary>
        /// Starts a new polling task only when polling was stopped and the earlier task has
        /// finished, so an unfinished loop resumes instead of a second loop being started.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            if (m_bStopFadeout)
            {
                m_bStopFadeout = false;
                if (m_taskUpdateFadeout == null || m_taskUpdateFadeout.IsCompleted)
                    m_taskUpdateFadeout = Task.Factory.StartNew(() => threadUpdateFadeout());
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // The loop ends on its next pass; the task is not awaited.
            m_bStopFadeout = true;
            base.OnFormClosed(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// m_pnlData goes inside the scroll area's inner panel, so scrolling moves it. Most sizes
        /// and locations here are replaced later by the constructor and OnResize, and the
        /// ClientSize assignment raises the first OnResize.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_pnlData = new Panel();
            this.m_CtrlBass = new CustomScrollArea(600, 400);
            this.m_lblTitle = new Label();
            this.m_btnExport = new CsView.VPPrimaryBtn();
            this.m_btnBack = new CsView.VPSecondaryBtn();
            this.SuspendLayout();
            this.m_pbFade = new PictureBox();
            this.m_pbWarning = new PictureBox();
            ((ISupportInitialize)(this.m_pbWarning)).BeginInit();
            // 
            // m_pbWarning
            // 
            this.m_pbWarning.Image = Properties.Resources.yellowWarning;
            this.m_pbWarning.Size = new Size(17, 15);
            this.m_pbWarning.SizeMode = PictureBoxSizeMode.StretchImage;
            this.m_pbWarning.Name = "m_pbWarning";
            // 
            // m_pbFade
            // 
            this.m_pbFade.Image = Properties.Resources.Fadeout_Mask_Bottom;
            this.m_pbFade.BringToFront();
            this.m_pbFade.BackColor = Color.Transparent;
            // 
            // m_btnBack
            // 
            this.m_btnBack.Text = "Back";
            this.m_btnBack.Name = "m_btnBack";
            this.m_btnBack.UseVisualStyleBackColor = true;
            this.m_btnBack.ForeColor = ColorTranslator.FromHtml("#212A39");
            this.m_btnBack.MouseClick += new MouseEventHandler(this.M_btnBack_MouseClick);
            this.m_btnBack.Size = new Size(108, 36);
            this.m_btnBack.m_font = new Font(CsFont.PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);
            this.m_btnBack.TabIndex = 3;
            // 
            // m_btnExport
            // 
            this.m_btnExport.Text = "Export as...";
            this.m_btnExport.Name = "m_btnExport";
            this.m_btnExport.UseVisualStyleBackColor = true;
            this.m_btnExport.ForeColor = ColorTranslator.FromHtml("#212A39");
            this.m_btnExport.MouseClick += new MouseEventHandler(this.M_btnExport_MouseClick);
            this.m_btnExport.Size = new Size(108, 36);
            this.m_btnExport.m_font = new Font(CsFont.PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);
            this.m_btnExport.TabIndex = 2;
            // 
            // m_lblTitle
            // 
            this.m_lblTitle.Text = "Choose files for export";
            this.m_lblTitle.TextAlign = ContentAlignment.MiddleCenter;
            this.m_lblTitle.Font = new Font(CsFont.PrivateFont.pfc.Families[2], 18, GraphicsUnit.Pixel);
            this.m_lblTitle.ForeColor = ColorTranslator.FromHtml("#FFFFFF");
            this.m_lblTitle.Location = new Point(91, 78);
            this.m_lblTitle.Name = "m_lblTitle";
            this.m_lblTitle.Size = new Size(701, 51);
            this.m_lblTitle.TabIndex = 1;
            // 
            // m_pnlData
            // 
            this.m_pnlData.BorderStyle = BorderStyle.None;
            this.m_pnlData.Dock = DockStyle.None;
            this.m_pnlData.Location = new Point(15, 9);
            this.m_pnlData.Name = "m_pnlData";
            this.m_pnlData.Size = new Size(155, 15);
            this.m_pnlData.TabIndex = 0;
            this.m_pnlData.BackColor = ColorTranslator.FromHtml("#212A39");
            this.m_pnlData.AutoScroll = false;
            this.m_CtrlBass.PnlDataBass.Controls.Add(this.m_pnlData);
            // 
            // pgChooseFile
            // 
            this.Controls.Add(this.m_btnExport);
            this.Controls.Add(this.m_btnBack);
            this.Controls.Add(this.m_CtrlBass);
            this.Controls.Add(this.m_lblTitle);
            this.Controls.Add(this.m_pbWarning);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Paint += new PaintEventHandler(this.PgChooseFile_Paint);
            this.BackColor = ColorTranslator.FromHtml("#212A39");
            this.components = new Container();
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(800, 450);
            this.Text = "pgChooseFile";
            ((ISupportInitialize)(this.m_pbWarning)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
