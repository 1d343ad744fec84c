/*
 * Builds and edits a table that pairs focus-ring settings typed by the user with encoder mapping
 * values, stored in the shared list Program.m_ctrl.m_lsMappingTbl. The constructor first rebuilds
 * every row's controls from that list (initMappingTbl) and then lays them out (updateMappingTbl).
 * updateMappingTbl sorts the list by input focus in descending order, places the rows, updates the
 * Done count and resizes the form. Adding runs CheckValid, pairs the typed number with the
 * camera's current encoder reading dEnF, appends a row and lays out again. Deleting removes the
 * row whose control names share the icon's suffix. The Done count is the list size minus the
 * entries in m_dicFocusMappingTbl.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CsFont;
using CsView;
using System.Drawing.Drawing2D;

namespace VPTool
{
    public partial class pgFocusMapping : Form
    {
        #region import dll.
        /// <summary>
        /// Returns a GDI region handle for a rectangle with rounded corners; used to clip the form
        /// and the NEW badges.
        /// </summary>
        [DllImport("Gdi32.dll")]
        private static extern IntPtr CreateRoundRectRgn(
            int nLeftRect,
            int nTopRect,
            int nRightRect,
            int nBottomRect,
            int nWidthEllipse,
            int nHeightEillipse
        );

        /// <summary>
        /// CreateCaret and ShowCaret replace the text box's caret with a 2 by 18 pixel one each
        /// time the box gains focus.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool CreateCaret(
            IntPtr hWnd,         // handle to window that will own caret
            IntPtr hBitmap,      // bitmap handle for caret shape
            int nWidth,         // caret width
            int nHeight          // caret height
            );

        [DllImport("user32.dll")]
        private static extern bool ShowCaret(
            IntPtr hWnd          //  handle of window with caret
            );
        #endregion import dll.

        /// <summary>
        /// Ticks every 100 ms to hide the input-focus tooltip once the cursor has moved away from
        /// where the hint was hovered.
        /// </summary>
        private Timer m_tmrStatus;
        /// <summary>
        /// Screen position of the cursor when the hint hover began; the timer measures distance
        /// from this point.
        /// </summary>
        private Point m_ptInputFocusHint;
        /// <summary>
        /// The tooltip's Height is used to place it just above the hint icon.
        /// </summary>
        private CustomToolTipInputFocus m_toolTipInputFocus = new CustomToolTipInputFocus(256, 125);
        /// <summary>
        /// True while the tooltip is shown; set by M_pbHint_MouseHover and cleared by the timer.
        /// </summary>
        private bool m_bHintHover = false;

        /// <summary>
        /// Field initializers run before the constructor body, so m_sColorRed is already set when
        /// InitializeComponent reads it. Red marks invalid input, gray the unfocused border, and
        /// blue the focused or valid border and the NEW badge background.
        /// </summary>
        private string m_sColorRed = "#F53232";
        private string m_sColorGray = "#364356";
        private string m_sColorBlue = "#00B3E3";

        /// <summary>
        /// Messages CheckValid puts in m_lblInputErr for a non-numeric entry, a repeated input
        /// value and a repeated encoder value.
        /// </summary>
        private string m_sInvalidNum = "Please input number";
        private string m_sRepeatInputNum = "Input value already exists";
        private string m_sRepeatInputMapping = "Mapping value already exists";

        /// <summary>
        /// Sizes the form, chooses history-mode or normal layout, builds the rows, starts the
        /// tooltip timer and gives the text box focus.
        /// </summary>
        public pgFocusMapping()
        {
            InitializeComponent();

            // Set before the child sizes because several of them derive from this.Width. With no
            // border the width equals the client width, so the context label becomes 632 - 68 =
            // 564 wide. updateMappingTbl later changes the height to fit the table.
            this.ClientSize = new Size(632, 670);
            m_lblContext.Size = new Size(this.Width - 68, 30);
            m_lblEncdrMapping.Size = new Size(150, 30);
            m_pbDivid.Size = new Size(this.Width, 1);
            m_pbDivid.BackColor = ColorTranslator.FromHtml("#4B596C");
            m_pbHint.Size = new Size(16, 16);
            m_pbAdd.Size = new Size(16, 16);
            m_txtInputFocus.Size = new Size(200, 35);
            m_lblInputErr.Size = new Size(180, 16);
            // The delete hint text is given the same height as its 16 px icon so the two line up.
            m_lblDeleteHint.Size = new Size(540, m_pbDeleteHint.Height);

            m_txtInputFocus.PbImgSize = new Size(16, 16);
            m_txtInputFocus.borderColor = ColorTranslator.FromHtml(m_sColorBlue);

            // History mode gives the scroll area 400 px instead of 430 to leave room for the
            // delete hint line. It disables Done when the list holds no more rows than
            // m_dicFocusMappingTbl.
            if (Program.m_ctrl.m_bAddFromHistory)
            {
                m_CtrlBass.MaximumSize = new Size(this.Width - 32, 400);
                m_lblDeleteHint.Visible = true;
                m_pbDeleteHint.Visible = true;
                if(Program.m_ctrl.m_lsMappingTbl.Count - Program.m_ctrl.m_dicFocusMappingTbl.Count == 0)
                    m_btnDone.Enabled = false;
            }
            else
            {
                m_CtrlBass.MaximumSize = new Size(this.Width - 32, 430);

                m_lblDeleteHint.Visible = false;
                m_pbDeleteHint.Visible = false;
            }

            // initMappingTbl must run first, because the layout positions the controls it creates.
            initMappingTbl();
            updateMappingTbl();

            // The timer keeps running for the life of the form; each tick only acts while
            // m_bHintHover is set.
            m_tmrStatus = new Timer();
            m_tmrStatus.Tick += new EventHandler(M_tmrStatus_Tick);
            m_tmrStatus.Interval = 100;
            m_tmrStatus.Start();

            // A second GotFocus handler, alongside the one wired in InitializeComponent, applies
            // the custom caret.
            ActiveControl = m_txtInputFocus.textBox1;
            m_txtInputFocus.textBox1.GotFocus += new EventHandler(TextBox1_GotFocus);

            // The 5 px rounded region matches the current size, so updateMappingTbl rebuilds it
            // after every resize.
            this.Region = System.Drawing.Region.FromHrgn(CreateRoundRectRgn(0, 0, this.Width, this.Height, 5, 5));
        }

        /// <summary>
        /// The caret has to be recreated on each focus, so the custom shape is applied again every
        /// time.
        /// </summary>
        private void TextBox1_GotFocus(object sender, EventArgs e)
        {
            int nCaretWidth = 2;
            int nCaretHeight = 18;
            CreateCaret(m_txtInputFocus.textBox1.Handle, IntPtr.Zero, nCaretWidth, nCaretHeight);
            ShowCaret(m_txtInputFocus.textBox1.Handle);
        }

        /// <summary>
        /// Creates fresh Label and PictureBox controls for every entry of the shared list, copying
        /// only the input and mapping text, and replaces each entry with the new one so the list
        /// holds controls owned by this form. Control names are built from the input text with dots
        /// turned into underscores. For example, "1.5" gives lblInput1_5, lblMapping1_5 and
        /// pbDelete1_5, and the delete handler relies on that shared suffix.
        /// </summary>
        private void initMappingTbl()
        {
            // The scroll area becomes visible only when at least one row exists; with an empty
            // list it stays hidden as set in InitializeComponent.
            if (Program.m_ctrl.m_lsMappingTbl.Count > 0)
                m_CtrlBass.Visible = true;

            for (int i = 0; i < Program.m_ctrl.m_lsMappingTbl.Count; i++)
            {
                strEncoderMappingTbl temp = new strEncoderMappingTbl();
                string name = Program.m_ctrl.m_lsMappingTbl[i].m_lblInput.Text.Replace('.', '_');
                temp.m_lblInput = new Label();
                temp.m_lblInput.Text = Program.m_ctrl.m_lsMappingTbl[i].m_lblInput.Text;
                temp.m_lblInput.Name = "lblInput" + name;
                temp.m_lblInput.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 16, GraphicsUnit.Pixel);
                temp.m_lblInput.TextAlign = ContentAlignment.MiddleLeft;
                temp.m_lblInput.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
                temp.m_lblInput.Size = new Size(150, 24);
                this.m_pnlData.Controls.Add(temp.m_lblInput);

                temp.m_lblMapping = new Label();
                temp.m_lblMapping.Text = Program.m_ctrl.m_lsMappingTbl[i].m_lblMapping.Text;
                temp.m_lblMapping.Name = "lblMapping" + name;
                temp.m_lblMapping.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 16, GraphicsUnit.Pixel);
                temp.m_lblMapping.TextAlign = ContentAlignment.MiddleLeft;
                temp.m_lblMapping.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
                temp.m_lblMapping.Size = new Size(100, 24);
                this.m_pnlData.Controls.Add(temp.m_lblMapping);

                // In history mode, only rows that already carried a NEW badge get a new badge and
                // a delete icon, so other rows show no delete icon. Outside history mode every row
                // gets one.
                if (Program.m_ctrl.m_bAddFromHistory)
                {
                    if (Program.m_ctrl.m_lsMappingTbl[i].m_lblNew != null)
                    {
                        temp.m_lblNew = new Label();
                        temp.m_lblNew.Text = "NEW";
                        temp.m_lblNew.Font = new Font(CsFont.PrivateFont.pfc.Families[2], 12, GraphicsUnit.Pixel);
                        temp.m_lblNew.TextAlign = ContentAlignment.MiddleCenter;
                        temp.m_lblNew.ForeColor = ColorTranslator.FromHtml("#FFFFFF");
                        temp.m_lblNew.BackColor = ColorTranslator.FromHtml(m_sColorBlue);
                        temp.m_lblNew.Name = "m_lblNew" + name;
                        temp.m_lblNew.Size = new Size(40, 18);
                        // Clips the badge to a rectangle with 3 px rounded corners.
                        temp.m_lblNew.Region = System.Drawing.Region.FromHrgn(CreateRoundRectRgn(0, 0, temp.m_lblNew.Width, temp.m_lblNew.Height, 3, 3));
                        this.m_pnlData.Controls.Add(temp.m_lblNew);

                        temp.m_pbDelete = new PictureBox();
                        temp.m_pbDelete.Name = "pbDelete" + name;
                        temp.m_pbDelete.Size = new Size(16, 16);
                        temp.m_pbDelete.Image = VPTool.Properties.Resources.Delete_white;
                        temp.m_pbDelete.MouseClick += new MouseEventHandler(M_pbDelete_MouseClick);
                        temp.m_pbDelete.MouseHover += new EventHandler(M_pbDelete_MouseHover);
                        temp.m_pbDelete.MouseDown += new MouseEventHandler(M_pbDelete_MouseDown);
                        temp.m_pbDelete.MouseUp += new MouseEventHandler(M_pbDelete_MouseUp);

                        this.m_pnlData.Controls.Add(temp.m_pbDelete);
                    }
                }
                else
                {
                    temp.m_pbDelete = new PictureBox();
                    temp.m_pbDelete.Name = "pbDelete" + name;
                    temp.m_pbDelete.Size = new Size(16, 16);
                    temp.m_pbDelete.Image = VPTool.Properties.Resources.Delete_white;
                    temp.m_pbDelete.MouseClick += new MouseEventHandler(M_pbDelete_MouseClick);
                    temp.m_pbDelete.MouseHover += new EventHandler(M_pbDelete_MouseHover);
                    temp.m_pbDelete.MouseDown += new MouseEventHandler(M_pbDelete_MouseDown);
                    temp.m_pbDelete.MouseUp += new MouseEventHandler(M_pbDelete_MouseUp);

                    this.m_pnlData.Controls.Add(temp.m_pbDelete);
                }
                // Replaces the old entry in the shared list, so later layout and deletes work on
                // these new controls.
                Program.m_ctrl.m_lsMappingTbl[i] = temp;
            }
        }

        /// <summary>
        /// Hides the tooltip once the cursor is more than 8 px away, by straight-line distance,
        /// from the hover point. For example, moving 6 right and 6 down gives about 8.49 and hides
        /// it, while moving 5 and 5 gives about 7.07 and keeps it.
        /// </summary>
        private void M_tmrStatus_Tick(object sender, EventArgs e)
        {
            if (m_bHintHover)
            {
                if (Math.Sqrt(Math.Pow((Cursor.Position.X - m_ptInputFocusHint.X), 2) + Math.Pow((Cursor.Position.Y - m_ptInputFocusHint.Y), 2)) > 8)
                {
                    m_toolTipInputFocus.Hide();
                    m_toolTipInputFocus.SendToBack();
                    m_bHintHover = false;
                    m_pbHint.Image = VPTool.Properties.Resources.HintWhite;
                }
            }
        }

        /// <summary>
        /// Shows the tooltip in screen coordinates, above the hint icon. X adds the form's Left,
        /// the scroll area's X and 4 to the input-focus label's X. Y takes the icon's Y plus the
        /// form's Top and the scroll area's Y, minus 8 and the tooltip's height.
        /// </summary>
        private void M_pbHint_MouseHover(object sender, EventArgs e)
        {
            m_bHintHover = true;
            m_pbHint.Image = VPTool.Properties.Resources.HintWhite;

            m_toolTipInputFocus.SContent = "The focus ring setting you enter above appears here as an input focus value, along with the corresponding encoder mapping value.";
            m_toolTipInputFocus.StartPosition = FormStartPosition.Manual;
            m_ptInputFocusHint = new Point(Cursor.Position.X, Cursor.Position.Y);
            m_toolTipInputFocus.Location = new Point(m_lblInputFocus.Location.X + this.Left + m_CtrlBass.Location.X + 4, m_pbHint.Location.Y + this.Top+ m_CtrlBass.Location.Y - 8 - m_toolTipInputFocus.Height);
            m_toolTipInputFocus.BringToFront();
            m_toolTipInputFocus.TopMost = true;
            m_toolTipInputFocus.Show();
        }

        private void updateMappingTbl(string sSearchkey = null)
        {
            try
            {
                int x = m_pbDivid.Location.X;
                int y = m_pbDivid.Location.Y + m_pbDivid.Height + 16;
                int nH = 0;
                bool bSearchKey = false;
                // The negated comparison puts the largest input focus first; for example, 0.5, 3
                // and 1.2 become 3, 1.2 and 0.5.
                Program.m_ctrl.m_lsMappingTbl.Sort((lhs, rhs)
                   => -Convert.ToDouble(lhs.m_lblInput.Text).CompareTo(Convert.ToDouble(rhs.m_lblInput.Text)));
                // Clearing removes every row control, so the header label, divider, mapping label
                // and hint icon are added back before the rows.
                this.m_pnlData.Controls.Clear();
                this.m_pnlData.Controls.Add(m_lblInputFocus);
                this.m_pnlData.Controls.Add(m_pbDivid);
                this.m_pnlData.Controls.Add(m_lblEncdrMapping);
                this.m_pnlData.Controls.Add(m_pbHint);
                for (int i = 0; i < Program.m_ctrl.m_lsMappingTbl.Count; i++)
                {
                    strEncoderMappingTbl temp = Program.m_ctrl.m_lsMappingTbl[i];
                    // When sSearchkey is given, rows before the one whose input label has that
                    // name are not re-added. That row and every row after it are placed.
                    if (sSearchkey != null && !bSearchKey)
                    {
                        if (temp.m_lblInput.Name == sSearchkey)
                        {
                            bSearchKey = true;
                            y = temp.m_lblInput.Location.Y + temp.m_lblInput.Height + 8;
                        }
                    }

                    //Keep the rows scrolled to the see the searched row
                    if (bSearchKey || sSearchkey == null)
                    {
                        x = m_pbDivid.Location.X;
                        // Each row takes 40 px: a 16 px gap and a 24 px label. If the divider's
                        // bottom edge is at 40, row 0 lands at 56 and row 1 at 96.
                        y = m_pbDivid.Location.Y + m_pbDivid.Height + 16 * (i + 1) + 24 * i;
                        temp.m_lblInput.Location = new Point(x, y);
                        this.m_pnlData.Controls.Add(temp.m_lblInput);

                        x = m_lblEncdrMapping.Location.X;
                        temp.m_lblMapping.Location = new Point(x, y);
                        this.m_pnlData.Controls.Add(temp.m_lblMapping);

                        if (Program.m_ctrl.m_bAddFromHistory)
                        {
                            if (temp.m_lblNew != null)
                            {
                                // The NEW badge sits 137 px (121 + 16) to the right of the mapping
                                // column.
                                x = m_lblEncdrMapping.Location.X + 121 + 16;
                                temp.m_lblNew.Location = new Point(x, y);
                                this.m_pnlData.Controls.Add(temp.m_lblNew);
                                temp.m_lblNew.Size = new Size(40, 18);
                            }
                        }

                        // A delete icon is placed for badged rows in history mode and for every
                        // row otherwise, matching where initMappingTbl and the add handler create
                        // one.
                        if ((Program.m_ctrl.m_bAddFromHistory && temp.m_lblNew != null) || (!Program.m_ctrl.m_bAddFromHistory))
                        {
                            // The delete icon is aligned 40 px in from the context label's width;
                            // with a 564 px label that is x = 524.
                            x = m_lblContext.Width - 40;
                            temp.m_pbDelete.Location = new Point(x, y);
                            this.m_pnlData.Controls.Add(temp.m_pbDelete);
                        }
                    }
                    // Keeps the last row's label height (24 from creation) for the panel height
                    // below; with no rows it stays 0.
                    nH = temp.m_lblInput.Height;
                }

                // Counts only the rows beyond those in m_dicFocusMappingTbl. For example, 5 rows
                // against 3 entries shows "Done (2)" and enables the button, while equal counts
                // disable it.
                int nCalib = Program.m_ctrl.m_lsMappingTbl.Count - Program.m_ctrl.m_dicFocusMappingTbl.Count;
                m_btnDone.Text = "Done (" + nCalib + ")";

                if (nCalib != 0)
                    m_btnDone.Enabled = true;
                else
                    m_btnDone.Enabled = false;

                // For example, 3 rows of 24 px under a 20 px header with a 1 px divider give 3 *
                // (24 + 16) + 20 + 1 + 8 = 149. An empty list keeps the height at 0.
                int height = 0;
                if (Program.m_ctrl.m_lsMappingTbl.Count != 0)
                    height = Program.m_ctrl.m_lsMappingTbl.Count * (nH + 16) + m_lblInputFocus.Height + m_pbDivid.Height + 8;

                // The panel is 64 px narrower than the form and the scroll area 32 px narrower,
                // keeping the 32 px side margins used in OnResize.
                this.m_CtrlBass.PnlDataBass.Controls.Add(m_pnlData);
                this.m_pnlData.Size = new Size(this.Width - 64, height);

                this.m_CtrlBass.PnlDataBassSize = new Size(this.Width - 64, height);
                this.m_CtrlBass.ThisSize = new Size(this.Width - 32, height);

                // The form height is the scroll area's resulting height plus fixed space for the
                // controls above and below it. History mode adds 40 px for the delete hint line,
                // and changing ClientSize runs OnResize, which moves the controls.
                if (Program.m_ctrl.m_bAddFromHistory)
                    this.ClientSize = new Size(632, 280 + m_CtrlBass.Height);
                else
                    this.ClientSize = new Size(632, 240 + m_CtrlBass.Height);

                m_CtrlBass.Invalidate();

                // The old region matches the previous size, so it is rebuilt for the new one.
                this.Region = System.Drawing.Region.FromHrgn(CreateRoundRectRgn(0, 0, this.Width, this.Height, 5, 5));
                this.Invalidate();
            }
            catch
            { }
        }

        /// <summary>
        /// CheckValid also shows the error state on the text box. On failure the attempt is logged
        /// and nothing is added.
        /// </summary>
        private void M_btnAdd_MouseClick(object sender, MouseEventArgs e)
        {
            if (!CheckValid())
            {
                Program.m_ctrl.FormatLine("Focus mapping - CheckValid", "Add failed");
                return;
            }

            double dInputFocus = Convert.ToDouble(m_txtInputFocus.Text);
            // The mapping value is the camera's encoder reading at the moment of the click, not
            // something the user types.
            double dMapping = Program.m_ctrl.m_poseCam.dEnF;

            // The control-name suffix comes from the typed text, while the label shows the parsed
            // double's ToString.
            string sName = m_txtInputFocus.Text.Replace('.', '_');

            // Makes the table visible when the first row is added.
            if (m_lblInputFocus.Visible == false || m_lblEncdrMapping.Visible == false)
            {
                m_CtrlBass.Visible = true;
            }

            strEncoderMappingTbl temp = new strEncoderMappingTbl();

            temp.m_lblInput = new Label();
            temp.m_lblInput.Text = dInputFocus.ToString();
            temp.m_lblInput.Font = new Font(CsFont.PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);
            temp.m_lblInput.TextAlign = ContentAlignment.MiddleLeft;
            temp.m_lblInput.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
            temp.m_lblInput.Size = new Size(150, 24);
            temp.m_lblInput.Name = "lblInput" + sName;
            this.m_pnlData.Controls.Add(temp.m_lblInput);

            temp.m_lblMapping = new Label();
            temp.m_lblMapping.Text = dMapping.ToString();
            temp.m_lblMapping.Font = new Font(CsFont.PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);
            temp.m_lblMapping.TextAlign = ContentAlignment.MiddleLeft;
            temp.m_lblMapping.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
            temp.m_lblMapping.Name = "lblMapping" + sName;
            temp.m_lblMapping.Size = new Size(100, 24);
            this.m_pnlData.Controls.Add(temp.m_lblMapping);

            // Only rows added in history mode get a NEW badge, which later decides whether they
            // keep a delete icon.
            if (Program.m_ctrl.m_bAddFromHistory)
            {
                temp.m_lblNew = new Label();
                temp.m_lblNew.Text = "NEW";
                temp.m_lblNew.Font = new Font(CsFont.PrivateFont.pfc.Families[2], 12, GraphicsUnit.Pixel);
                temp.m_lblNew.TextAlign = ContentAlignment.MiddleCenter;
                temp.m_lblNew.ForeColor = ColorTranslator.FromHtml("#FFFFFF");
                temp.m_lblNew.BackColor = ColorTranslator.FromHtml(m_sColorBlue);
                temp.m_lblNew.Name = "m_lblNew" + sName;
                temp.m_lblNew.Size = new Size(40, 18);
                temp.m_lblNew.Region = System.Drawing.Region.FromHrgn(CreateRoundRectRgn(0, 0, temp.m_lblNew.Width, temp.m_lblNew.Height, 3, 3));
                this.m_pnlData.Controls.Add(temp.m_lblNew);
            }

            temp.m_pbDelete = new PictureBox();
            temp.m_pbDelete.Image = VPTool.Properties.Resources.Delete_white;
            temp.m_pbDelete.Name = "pbDelete" + sName;
            temp.m_pbDelete.Size = new Size(16, 16);
            temp.m_pbDelete.MouseClick += new MouseEventHandler(M_pbDelete_MouseClick);
            temp.m_pbDelete.MouseHover += new EventHandler(M_pbDelete_MouseHover);
            temp.m_pbDelete.MouseDown += new MouseEventHandler(M_pbDelete_MouseDown);
            temp.m_pbDelete.MouseUp += new MouseEventHandler(M_pbDelete_MouseUp);
            this.m_pnlData.Controls.Add(temp.m_pbDelete);

            // Appending unsorted is fine, because updateMappingTbl sorts the list and places every
            // row.
            Program.m_ctrl.m_lsMappingTbl.Add(temp);
            // Clearing the box leaves nothing to add, so the add icon switches to its disabled
            // image.
            m_txtInputFocus.Text = "";
            m_pbAdd.Image = VPTool.Properties.Resources.IconAdd_disable;

            int nCalib = Program.m_ctrl.m_lsMappingTbl.Count - Program.m_ctrl.m_dicFocusMappingTbl.Count;
            m_btnDone.Text = "Done (" + nCalib + ")";
            updateMappingTbl();
        }

        private void M_pbDelete_MouseUp(object sender, MouseEventArgs e)
        {
        }

        private void M_pbDelete_MouseDown(object sender, MouseEventArgs e)
        {
        }

        private void M_pbDelete_MouseHover(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Turns the icon's name back into its row's input label name by swapping the pbDelete
        /// prefix for lblInput; for example, pbDelete2_5 becomes lblInput2_5. The loop removes the
        /// first matching entry and lays out again. The break is required because modifying the
        /// list inside foreach would make the enumerator throw on its next step.
        /// </summary>
        private void M_pbDelete_MouseClick(object sender, MouseEventArgs e)
        {
            PictureBox pb = (PictureBox)sender;
            string sName = "lblInput" + pb.Name.Replace("pbDelete", "");

            foreach (var value in Program.m_ctrl.m_lsMappingTbl)
            {
                if (value.m_lblInput.Name == sName)
                {
                    if (Program.m_ctrl.m_lsMappingTbl.Remove(value))
                    {
                        Program.m_ctrl.FormatLine("Delete_MouseClick - Remove successfully", sName);
                        updateMappingTbl();
                    }
                    break;
                }
            }
            // The count is refreshed even when no row matched. Done is only disabled here;
            // updateMappingTbl is what enables it.
            int nCalib = Program.m_ctrl.m_lsMappingTbl.Count - Program.m_ctrl.m_dicFocusMappingTbl.Count;
            m_btnDone.Text = "Done (" + nCalib + ")";

            if(nCalib == 0)
                m_btnDone.Enabled = false;
        }

        /// <summary>
        /// Rejects text that double.TryParse cannot read, text that equals an existing row's input
        /// text, and (when rows exist) a current encoder reading whose string equals an existing
        /// row's mapping text. Each failure turns the border red, shows the matching message and
        /// disables the add icon. Comparisons are on strings, and a number with an empty list
        /// passes.
        /// </summary>
        public bool CheckValid()
        {
            double temp = 0;
            // Formatted with ToString in the same way as the mapping labels created by the add
            // handler, so the strings can be compared.
            string sCurrentFocus = Program.m_ctrl.m_poseCam.dEnF.ToString();
            if (double.TryParse(m_txtInputFocus.Text, out temp))
            {
                foreach (var value in Program.m_ctrl.m_lsMappingTbl)
                {
                    if (value.m_lblInput.Text == m_txtInputFocus.Text)
                    {
                        m_txtInputFocus.BorderColor = ColorTranslator.FromHtml(m_sColorRed);
                        m_lblInputErr.Text = m_sRepeatInputNum;
                        m_lblInputErr.Visible = true;
                        m_pbAdd.Image = VPTool.Properties.Resources.IconAdd_disable;
                        return false;
                    }
                    else if (sCurrentFocus == value.m_lblMapping.Text)
                    {
                        m_txtInputFocus.BorderColor = ColorTranslator.FromHtml(m_sColorRed);
                        m_lblInputErr.Text = m_sRepeatInputMapping;
                        m_lblInputErr.Visible = true;
                        m_pbAdd.Image = VPTool.Properties.Resources.IconAdd_disable;
                        return false;
                    }
                }
            }
            else
            {
                m_txtInputFocus.BorderColor = ColorTranslator.FromHtml(m_sColorRed);
                m_lblInputErr.Text = m_sInvalidNum;
                m_lblInputErr.Visible = true;
                m_pbAdd.Image = VPTool.Properties.Resources.IconAdd_disable;
                return false;
            }
            // On success the blue border is restored, the error is hidden and the add icon is
            // enabled again.
            m_txtInputFocus.BorderColor = ColorTranslator.FromHtml(m_sColorBlue);
            m_lblInputErr.Visible = false;
            m_pbAdd.Image = VPTool.Properties.Resources.IconAdd;
            return true;
        }

        /// <summary>
        /// Closes with Cancel right away outside history mode, or when no rows beyond
        /// m_dicFocusMappingTbl exist. Otherwise it hides this form and asks DlgStopAddingLensFile
        /// to confirm. Any result other than OK shows this form again. OK leaves history mode,
        /// clears m_lssAddExtractLensCR and closes.
        /// </summary>
        private void M_btnCancel_MouseClick(object sender, MouseEventArgs e)
        {
            if (!Program.m_ctrl.m_bAddFromHistory || Program.m_ctrl.m_dicFocusMappingTbl.Count == Program.m_ctrl.m_lsMappingTbl.Count)
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
            else
            {
                this.Hide();
                DlgStopAddingLensFile form = new DlgStopAddingLensFile();
                if (form.ShowDialog() != DialogResult.OK)
                {
                    this.Show();
                    this.BringToFront();
                    return;
                }
                Program.m_ctrl.m_bAddFromHistory = false;
                Program.m_ctrl.m_lssAddExtractLensCR.Clear();
                this.Close();               
            }
        }

        /// <summary>
        /// Returns OK to the caller; the rows themselves stay in Program.m_ctrl.m_lsMappingTbl.
        /// </summary>
        private void M_btnDone_MouseClick(object sender, MouseEventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Places every control from top to bottom using the current size, so the layout follows
        /// each ClientSize change. Any exception here is swallowed.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            try
            {
                int x = (this.Width - m_lblTitle.Width) / 2;
                int y = 24;
                m_lblTitle.Location = new Point(x, y);

                x = 32;
                y = m_lblTitle.Location.Y + m_lblTitle.Height + 16;
                m_lblContext.Location = new Point(x, y);

                y = y + m_lblContext.Height + 8;
                m_txtInputFocus.Location = new Point(x, y);

                x = x + m_txtInputFocus.Width + 18;
                m_pbAdd.Location = new Point(x, y + 8);

                y = m_txtInputFocus.Location.Y + m_txtInputFocus.Height + 8;
                x = m_txtInputFocus.Location.X;
                m_lblInputErr.Location = new Point(x, y);

                x = 32;
                y = m_lblInputErr.Location.Y + m_lblInputErr.Height;
                m_CtrlBass.Location = new Point(x, y);

                // With a 632 px wide form, Done goes at x = 320 and the 108 px Cancel at 316 - 108
                // = 208, leaving an 8 px gap around the center.
                x = this.Width / 2 + 4;
                y = this.Height - m_btnDone.Height - 24;
                m_btnDone.Location = new Point(x, y);

                x = this.Width / 2 - 4 - m_btnCancel.Width;
                y = this.Height - m_btnCancel.Height - 24;
                m_btnCancel.Location = new Point(x, y);

                x = m_CtrlBass.Location.X;
                y = m_btnDone.Location.Y - m_pbDeleteHint.Height - 24;
                m_pbDeleteHint.Location = new Point(x, y);

                x = m_pbDeleteHint.Location.X + m_pbDeleteHint.Width + 8;
                y = m_pbDeleteHint.Location.Y;
                m_lblDeleteHint.Location = new Point(x, y);

                //m_pnlData
                x = 0;
                y = 0;
                m_pnlData.Location = new Point(x, y);

                // Header row inside m_pnlData: the input-focus label at (4, 4), the hint icon 10
                // px after it, the mapping label 107 px after it and the divider 8 px below.
                // updateMappingTbl measures the rows from these positions.
                x = 4;
                y = 4;
                m_lblInputFocus.Location = new Point(x, y);

                x = m_lblInputFocus.Location.X + m_lblInputFocus.Width + 10;
                m_pbHint.Location = new Point(x, y + 2);

                x = m_lblInputFocus.Location.X + m_lblInputFocus.Width + 107;
                m_lblEncdrMapping.Location = new Point(x, y);

                x = 0;
                y = m_lblInputFocus.Location.Y + m_lblInputFocus.Height + 8;
                m_pbDivid.Location = new Point(x, y);

            }
            catch
            {
            }
        }

        /// <summary>
        /// Clicking the clear icon inside the text box empties it; TextChanged then hides the icon
        /// and disables the add icon.
        /// </summary>
        private void M_pb_MouseClick(object sender, MouseEventArgs e)
        {
            m_txtInputFocus.textBox1.Text = "";
        }

        /// <summary>
        /// Restores the light text and the blue border only when the border isn't already blue, so
        /// it repaints only on a change.
        /// </summary>
        private void M_txtInputFocus_GotFocus(object sender, EventArgs e)
        {
            if (m_txtInputFocus.borderColor != ColorTranslator.FromHtml(m_sColorBlue))
            {
                m_txtInputFocus.textBox1.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
                m_txtInputFocus.borderColor = ColorTranslator.FromHtml(m_sColorBlue);
                m_txtInputFocus.Invalidate();
            }
        }

        /// <summary>
        /// Switches to the gray border when focus leaves, and hides the clear icon when the box is
        /// empty.
        /// </summary>
        private void TextBox1_LostFocus(object sender, EventArgs e)
        {
            if (m_txtInputFocus.borderColor != ColorTranslator.FromHtml(m_sColorGray))
            {
                m_txtInputFocus.borderColor = ColorTranslator.FromHtml(m_sColorGray);
                m_txtInputFocus.Invalidate();
            }

            if (m_txtInputFocus.textBox1.Text == "")
            {
                m_txtInputFocus.m_pb.Visible = false;
                m_txtInputFocus.Invalidate();
            }
        }

        /// <summary>
        /// Returns the add icon to 16 by 16 at its normal spot, showing the enabled image only when
        /// the box holds text.
        /// </summary>
        private void M_pb_MouseUp(object sender, MouseEventArgs e)
        {
            if (m_txtInputFocus.textBox1.Text == "")
                m_pbAdd.Image = VPTool.Properties.Resources.IconAdd_disable;
            else
                m_pbAdd.Image = VPTool.Properties.Resources.IconAdd;
            m_pbAdd.Size = new Size(16, 16);

            int y = m_lblContext.Location.Y + m_lblContext.Height + 8; ;
            int x = m_txtInputFocus.Location.X + m_txtInputFocus.Width + 18;
            m_pbAdd.Location = new Point(x, y + 8);
        }

        /// <summary>
        /// The 36 px pressed image is shifted 10 px up and left so that its center matches the 16
        /// px icon's center: 8 px in for the small icon, and 18 - 10 = 8 for the large one.
        /// </summary>
        private void M_pb_MouseDown(object sender, MouseEventArgs e)
        {
            m_pbAdd.Image = VPTool.Properties.Resources.IconAdd_press;
            m_pbAdd.Size = new Size(36, 36);

            int y = m_lblContext.Location.Y + m_lblContext.Height + 8 - 10; ;
            int x = m_txtInputFocus.Location.X + m_txtInputFocus.Width + 18 - 10;
            m_pbAdd.Location = new Point(x, y + 8);
        }

        /// <summary>
        /// The add and clear icons are enabled only when the text is non-empty and isn't the
        /// watermark text with a leading space.
        /// </summary>
        private void TextBox1_TextChanged(object sender, EventArgs e)
        {
            if (m_txtInputFocus.textBox1.Text != "" && m_txtInputFocus.textBox1.Text != (" " + m_txtInputFocus.textBox1.WatermarkText))
            {
                m_pbAdd.Image = VPTool.Properties.Resources.IconAdd;
                m_txtInputFocus.m_pb.Visible = true;
            }
            else
            {
                m_pbAdd.Image = VPTool.Properties.Resources.IconAdd_disable;
                m_txtInputFocus.m_pb.Visible = false;
            }
        }
    }
}
