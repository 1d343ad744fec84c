/*
 * Borderless rounded dialog shown between focal-length calibrations: the user picks one of two
 * mutually exclusive options (adjust focus/zoom or input focus mapping) and continues, or
 * finishes. Its text and the Done/Cancel caption depend on the shared controller. When a
 * history-based add session has no extracted lens entries and the mapping list matches the focus
 * mapping dictionary in count, Cancel is offered instead of Done, and it clears the history flag
 * and returns No. Continue either hands off to DlgRemindAdjEnc and returns OK, or runs
 * pgFocusMapping and then pgCombineLens. Done runs pgCombineLens. Each child page is shown over a
 * dimmed full-screen owner, and this dialog hides while they run.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CsFont;
using CsView;

namespace VPTool
{
    public class pgContinueCalib : Form
    {
        /// <summary>
        /// Windows GDI call that returns a rounded-rectangle region handle; the constructor uses it
        /// to shape the form.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("Gdi32.dll")]
        private static extern IntPtr CreateRoundRectRgn
            (
            int nLeftRect,
            int nTopRect,
            int nRightRect,
            int nBottomRect,
            int nWidthEllipse,
            int nHeightEillipse
            );

        private bool m_bIsFromHistory;

        private Label m_lblTitle = new Label();

        private VPPrimaryBtn m_btnContinue = new VPPrimaryBtn();
        private VPSecondaryBtn m_btnDone = new VPSecondaryBtn();

        private CheckedPictureBox m_pbRadioBtnZF = new CheckedPictureBox();
        private CheckedPictureBox m_pbRadioBtnF = new CheckedPictureBox();

        private Label m_lblZF = new Label();
        private Label m_lblF = new Label();

        public pgContinueCalib(bool bIsFromHistory = false)
        {
            m_bIsFromHistory = bIsFromHistory;
            Size = new Size(635, 350);
            int nLeft, nTop;

            m_lblTitle.ForeColor = Color.White;
            m_lblTitle.Name = "m_lblTitle";
            m_lblTitle.Size = new Size(200, 30);
            m_lblTitle.Font = new Font(PrivateFont.pfc.Families[2], 18, GraphicsUnit.Pixel);
            m_lblTitle.TextAlign = ContentAlignment.MiddleCenter;
            m_lblTitle.Text = "Focal length calibration";

            m_btnContinue.Size = new Size(96, 36);
            m_btnContinue.Font = new Font(PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);
            m_btnContinue.Text = "Continue";
            m_btnContinue.MouseClick += M_btnContinue_MouseClick;
            // Continue starts disabled and is enabled only while one of the two option boxes is
            // checked; the click handlers keep it in step.
            m_btnContinue.Enabled = false;

            m_btnDone.Size = new Size(96, 36);
            m_btnDone.Font = new Font(PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);
			// Shows Cancel rather than Done when the history session has nothing new: no extracted
			// lens entries added and the mapping list as long as the focus mapping dictionary. The
			// paint handler and the Done click handler repeat the same test, so all three must
			// change together.
			if (Program.m_ctrl.m_bAddFromHistory && Program.m_ctrl.m_lssAddExtractLensCR.Count == 0 && Program.m_ctrl.m_lsMappingTbl.Count == Program.m_ctrl.m_dicFocusMappingTbl.Count)
                m_btnDone.Text = "Cancel";
            else
                m_btnDone.Text = "Done";
            m_btnDone.MouseClick += M_btnDone_MouseClick;

            m_pbRadioBtnZF.Image = Properties.Resources.RadioNormal;
            m_pbRadioBtnZF.Checked = false;
            // Only one box can be checked because each click handler clears the other box itself.
            m_pbRadioBtnZF.GroupName = "AdjectOption";
            m_pbRadioBtnZF.Name = "m_pbRadioBtnZF";
            m_pbRadioBtnZF.Size = new Size(24, 24);
            m_pbRadioBtnZF.MouseHover += M_pbRadioBtnZF_MouseHover;
            m_pbRadioBtnZF.MouseLeave += M_pbRadioBtnZF_MouseLeave;
            m_pbRadioBtnZF.MouseDown += M_pbRadioBtnZF_MouseDown;
            m_pbRadioBtnZF.MouseClick += M_pbRadioBtnZF_MouseClick;

            m_pbRadioBtnF.Image = Properties.Resources.RadioNormal;
            m_pbRadioBtnF.Checked = false;
            m_pbRadioBtnF.GroupName = "AdjectOption";
            m_pbRadioBtnF.Name = "m_pbRadioBtnF";
            m_pbRadioBtnF.Size = new Size(24, 24);
            m_pbRadioBtnF.MouseHover += M_pbRadioBtnF_MouseHover;
            m_pbRadioBtnF.MouseLeave += M_pbRadioBtnF_MouseLeave;
            m_pbRadioBtnF.MouseDown += M_pbRadioBtnF_MouseDown;
            m_pbRadioBtnF.MouseClick += M_pbRadioBtnF_MouseClick;

            m_lblZF.Text = "Adjust focus / zoom";
            m_lblZF.Name = "m_lblZF";
            m_lblZF.Size = new Size(200, 24);
            m_lblZF.AutoSize = false;
            m_lblZF.TextAlign = ContentAlignment.MiddleLeft;
            m_lblZF.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
            m_lblZF.Font = new Font(PrivateFont.pfc.Families[0], 16, GraphicsUnit.Pixel);

            m_lblF.Text = "Input focus mapping";
            m_lblF.Name = "m_lblF";
            m_lblF.Size = new Size(200, 24);
            m_lblF.AutoSize = false;
            m_lblF.TextAlign = ContentAlignment.MiddleLeft;
            m_lblF.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
            m_lblF.Font = new Font(PrivateFont.pfc.Families[0], 16, GraphicsUnit.Pixel);


            nTop = 24;
            nLeft = Width / 2 - m_lblTitle.Width / 2 - 4 - 2;
            m_lblTitle.Location = new Point(nLeft, nTop);

            nLeft = 40;
            // The options start at y 168, below the three painted text lines that begin at y 64.
            // The second option is 24 + 24 pixels lower, at y 216, and the buttons sit 16 pixels
            // below its label, at y 256.
            nTop = 168;
            m_pbRadioBtnZF.Location = new Point(nLeft, nTop);
            nLeft = m_pbRadioBtnZF.Location.X + m_pbRadioBtnZF.Width + 8;
            m_lblZF.Location = new Point(nLeft, nTop);

            nTop = m_pbRadioBtnZF.Location.Y + m_pbRadioBtnZF.Height + 24;
            nLeft = m_pbRadioBtnZF.Location.X;
            m_pbRadioBtnF.Location = new Point(nLeft, nTop);
            nLeft = m_pbRadioBtnF.Location.X + m_pbRadioBtnF.Width + 8;
            m_lblF.Location = new Point(nLeft, nTop);

            nTop = m_lblF.Location.Y + m_lblF.Height + 16;
            // 635/2 is 317 in integer math, so Done spans x 213 to 309 and Continue starts at x
            // 325, leaving 8 pixels on each side of center.
            nLeft = Width / 2 - m_btnDone.Width - 8;
            m_btnDone.Location = new Point(nLeft, nTop);
            nLeft = Width / 2 + 8;
            m_btnContinue.Location = new Point(nLeft, nTop);
            // The explanatory text is drawn in the Paint handler rather than held in labels, so
            // controller state is read again on each repaint.
            this.Paint += PgContinueCalib_Paint;

            BackColor = ColorTranslator.FromHtml("#212A39");
            Controls.Add(m_lblTitle);
            Controls.Add(m_btnContinue);
            Controls.Add(m_btnDone);
            Controls.Add(m_pbRadioBtnF);
            Controls.Add(m_pbRadioBtnZF);
            Controls.Add(m_lblF);
            Controls.Add(m_lblZF);

            CenterToScreen();
            FormBorderStyle = FormBorderStyle.None;
            Name = "pgContinue";
            ControlBox = false;
            TopMost = true;
            Region = System.Drawing.Region.FromHrgn(CreateRoundRectRgn(0, 0, Width, Height, 5, 5));
        }

        /// <summary>
        /// Draws three non-wrapping 568-pixel lines at y 64, 96 and 122, picking the wording from
        /// controller state, then resyncs the Done caption. Changes that child pages make while
        /// this dialog is hidden therefore appear when it is shown and repainted.
        /// </summary>
        private void PgContinueCalib_Paint(object sender, PaintEventArgs e)
        {
            int nLeft, nTop;

            Font font3 = new Font(PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            Brush sb3 = new SolidBrush(ColorTranslator.FromHtml("#D5E2F2"));
            System.Drawing.Rectangle srcRect;
            srcRect = new System.Drawing.Rectangle(0, 0, 0, 0);

            StringFormat sf = new StringFormat();

            sf.FormatFlags = StringFormatFlags.NoWrap;
            sf.Trimming = StringTrimming.EllipsisCharacter;
            sf.LineAlignment = StringAlignment.Center;
            nLeft = 32;
            nTop = 64;
            srcRect = new Rectangle(nLeft, nTop, 568, 24);
            // This branch covers a history session with no extracted lens entries; unlike the
            // caption test, it does not compare the mapping counts.
            if (Program.m_ctrl.m_bAddFromHistory && Program.m_ctrl.m_lssAddExtractLensCR.Count == 0)
            {
                string strContext1 = "You haven't calibrated any focal lengths so far.";
                e.Graphics.DrawString(strContext1, font3, sb3, srcRect, sf);

                nTop += 32;
                srcRect = new Rectangle(nLeft, nTop, 568, 24);
                string strContext2 = "To calibrate a focal length, select one of the options below and click Continue." +
                    "To quit";
                e.Graphics.DrawString(strContext2, font3, sb3, srcRect, sf);

                nTop += 26;
                srcRect = new Rectangle(nLeft, nTop, 568, 24);
                string strContext3 = "the calibration process, click Cancel.";
                e.Graphics.DrawString(strContext3, font3, sb3, srcRect, sf);
            }
            else
            {
                // The count comes from m_dicCR: 1 reads "one focal length", 0 reads "0 focal
                // lengths" and 3 reads "3 focal lengths".
                int nCount = Program.m_ctrl.m_dicCR.Count;
                string strContext1 = "You've calibrated " + (nCount == 1 ? "one focal length" : nCount + " focal lengths") + " so far.";
                e.Graphics.DrawString(strContext1, font3, sb3, srcRect, sf);

                nTop += 32;
                srcRect = new Rectangle(nLeft, nTop, 568, 24);
                string strContext2 = "To calibrate another focal length, select one of the options below and click Continue. To";
                e.Graphics.DrawString(strContext2, font3, sb3, srcRect, sf);

                nTop += 26;
                srcRect = new Rectangle(nLeft, nTop, 568, 24);
				// Uses the same three-part test as the button caption, so the text names the
				// button that is actually shown.
				string strContext3 = "finish the calibration process, click " +
					(Program.m_ctrl.m_bAddFromHistory && Program.m_ctrl.m_lssAddExtractLensCR.Count == 0 && Program.m_ctrl.m_dicFocusMappingTbl.Count == Program.m_ctrl.m_lsMappingTbl.Count ?
                    "Cancel." :
                    "Done.");
                e.Graphics.DrawString(strContext3, font3, sb3, srcRect, sf);
            }

			// Reapplied on every paint so the caption follows controller changes made while this
			// dialog was hidden.
			if (Program.m_ctrl.m_bAddFromHistory && Program.m_ctrl.m_lssAddExtractLensCR.Count == 0 && Program.m_ctrl.m_lsMappingTbl.Count == Program.m_ctrl.m_dicFocusMappingTbl.Count)
                m_btnDone.Text = "Cancel";
            else
                m_btnDone.Text = "Done";
        }

        /// <summary>
        /// Toggles the focus-mapping option. Clicking it while checked unchecks it and disables
        /// Continue unless the other box is checked. Clicking it while unchecked checks it, clears
        /// the zoom/focus box and enables Continue. The Checked flag and the image are updated
        /// together because the image is the only thing that shows the state.
        /// </summary>
        private void M_pbRadioBtnF_MouseClick(object sender, MouseEventArgs e)
        {
            CheckedPictureBox cp1 = (CheckedPictureBox)sender;
            if (cp1.Checked)
            {
                m_pbRadioBtnF.Checked = false;
                m_pbRadioBtnF.Image = Properties.Resources.RadioNormal;
                if(!m_pbRadioBtnZF.Checked)
                    m_btnContinue.Enabled = false;
            }
            else
            {
                m_pbRadioBtnF.Checked = true;
                m_pbRadioBtnF.Image = Properties.Resources.RadioActive;
                if (m_pbRadioBtnZF.Checked)
                {
                    m_pbRadioBtnZF.Checked = false;
                    m_pbRadioBtnZF.Image = Properties.Resources.RadioNormal;
                }
                m_btnContinue.Enabled = true;
            }
        }

        private void M_pbRadioBtnF_MouseDown(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// On leave, puts the normal image back to undo the hover highlight, but a checked box
        /// keeps its active image.
        /// </summary>
        private void M_pbRadioBtnF_MouseLeave(object sender, EventArgs e)
        {
            CheckedPictureBox cp1 = (CheckedPictureBox)sender;
            if (cp1.Checked)
            {
            }
            else
            {
                m_pbRadioBtnF.Image = Properties.Resources.RadioNormal;
            }
        }

        /// <summary>
        /// Highlights only an unchecked box, so hovering never hides the active image.
        /// </summary>
        private void M_pbRadioBtnF_MouseHover(object sender, EventArgs e)
        {
            CheckedPictureBox cp1 = (CheckedPictureBox)sender;
            if (cp1.Checked)
            {
            }
            else
            {
                m_pbRadioBtnF.Image = Properties.Resources.RadioHighlight;
            }
        }

        /// <summary>
        /// Mirror of the focus-mapping handler for the zoom/focus option, with the roles of the two
        /// boxes swapped.
        /// </summary>
        private void M_pbRadioBtnZF_MouseClick(object sender, MouseEventArgs e)
        {
            CheckedPictureBox cp1 = (CheckedPictureBox)sender;
            if (cp1.Checked)
            {
                m_pbRadioBtnZF.Checked = false;
                m_pbRadioBtnZF.Image = Properties.Resources.RadioNormal;
                if (!m_pbRadioBtnF.Checked)
                    m_btnContinue.Enabled = false;
            }
            else
            {
                m_pbRadioBtnZF.Checked = true;
                m_pbRadioBtnZF.Image = Properties.Resources.RadioActive;
                if (m_pbRadioBtnF.Checked)
                {
                    m_pbRadioBtnF.Checked = false;
                    m_pbRadioBtnF.Image = Properties.Resources.RadioNormal;
                }
                m_btnContinue.Enabled = true;
            }
        }

        private void M_pbRadioBtnZF_MouseDown(object sender, MouseEventArgs e)
        {
        }

        private void M_pbRadioBtnZF_MouseLeave(object sender, EventArgs e)
        {
            CheckedPictureBox cp1 = (CheckedPictureBox)sender;
            if (cp1.Checked)
            {
            }
            else
            {
                m_pbRadioBtnZF.Image = Properties.Resources.RadioNormal;
            }
        }

        private void M_pbRadioBtnZF_MouseHover(object sender, EventArgs e)
        {
            CheckedPictureBox cp1 = (CheckedPictureBox)sender;
            if (cp1.Checked)
            {
            }
            else
            {
                m_pbRadioBtnZF.Image = Properties.Resources.RadioHighlight;
            }
        }

        /// <summary>
        /// Hides first so this dialog is not visible behind the next page. In the no-change case it
        /// clears m_bAddFromHistory and returns No; otherwise the combine page decides what
        /// happens.
        /// </summary>
        private void M_btnDone_MouseClick(object sender, MouseEventArgs e)
        {
            Hide();

			if (Program.m_ctrl.m_bAddFromHistory && Program.m_ctrl.m_lssAddExtractLensCR.Count == 0 &&
				(Program.m_ctrl.m_lsMappingTbl.Count - Program.m_ctrl.m_dicFocusMappingTbl.Count == 0))
            {
                Program.m_ctrl.m_bAddFromHistory = false;
                DialogResult = DialogResult.No;
                Close();
            }
            else
            {
                showCombinePg();
            }
        }

        /// <summary>
        /// Shows pgCombineLens modally, owned by a borderless, 70%-opaque black, maximized form
        /// that dims the screen behind it. Cancel there brings this dialog back; any other result
        /// closes this dialog with Cancel. The dimming form is disposed in finally on every path
        /// through the try.
        /// </summary>
        private void showCombinePg()
        {
            Form FakeParent = new Form();
            try
            {
                pgCombineLens pgResult = new pgCombineLens(enCombineLensParent.Continue);
                pgResult.TopMost = true;

                FakeParent.StartPosition = FormStartPosition.Manual;
                FakeParent.FormBorderStyle = FormBorderStyle.None;
                FakeParent.Opacity = 0.7d;
                FakeParent.BackColor = Color.Black;
                FakeParent.WindowState = FormWindowState.Maximized;
                FakeParent.TopMost = false;
                FakeParent.Location = this.Location;
                FakeParent.ShowInTaskbar = false;
                // The dim layer is put on screen before ShowDialog, so the modal page opens above
                // it.
                FakeParent.Show();

                // The page's previous owner is saved and restored after ShowDialog returns, so the
                // dimming form owns it only while it is open.
                Form TempForm = pgResult.Owner;
                pgResult.Owner = FakeParent;

                if (pgResult.ShowDialog() == DialogResult.Cancel)
                {
                    Show();
                }
                else
                {
                    DialogResult = DialogResult.Cancel;
                    Close();
                }

                pgResult.Owner = TempForm;
            }
            catch { }
            finally
            {
                FakeParent.Dispose();
            }
        }

        private void M_btnContinue_MouseClick(object sender, MouseEventArgs e)
        {
            Hide();
            // Zoom/focus path: posts a user-defined message (27, 24) to the main page, then shows
            // the encoder prompt. OK there closes this dialog with OK; otherwise this dialog
            // reappears and is brought to the front.
            if (m_pbRadioBtnZF.Checked)
            {
                CsMod.ConstDef.PostMessage(Program.m_ctrl.m_handleMainPg, CsMod.ConstDef.nIdMsgUserDef,
                    27, 24);
                DlgRemindAdjEnc cp = new DlgRemindAdjEnc();
                if (cp.ShowDialog() == DialogResult.OK)
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
                else
                {
                    Show();
                    this.BringToFront();
                }
            }
            else if (m_pbRadioBtnF.Checked)
            {
                // Focus-mapping path: the same dimming setup around pgFocusMapping, centered on
                // its owner. Confirming it leads straight into pgCombineLens over a second dimming
                // form; any other result falls through to the no-change check below.
                Form FakeParent = new Form();
                pgFocusMapping pgResult = new pgFocusMapping();
                pgResult.StartPosition = FormStartPosition.CenterParent;
                pgResult.TopMost = true;

                FakeParent.StartPosition = FormStartPosition.Manual;
                FakeParent.FormBorderStyle = FormBorderStyle.None;
                FakeParent.Opacity = 0.7d;
                FakeParent.BackColor = Color.Black;
                FakeParent.WindowState = FormWindowState.Maximized;
                FakeParent.TopMost = false;
                FakeParent.Location = this.Location;
                FakeParent.ShowInTaskbar = false;
                FakeParent.Show();

                Form TempForm = pgResult.Owner;
                pgResult.Owner = FakeParent;

                if (pgResult.ShowDialog() == DialogResult.OK)
                {
                    Form FakeParent2 = new Form();
                    try
                    {
                        pgCombineLens pgResult2 = new pgCombineLens(enCombineLensParent.Continue);
                        pgResult2.TopMost = true;

                        FakeParent2.StartPosition = FormStartPosition.Manual;
                        FakeParent2.FormBorderStyle = FormBorderStyle.None;
                        FakeParent2.Opacity = 0.7d;
                        FakeParent2.BackColor = Color.Black;
                        FakeParent2.WindowState = FormWindowState.Maximized;
                        FakeParent2.TopMost = false;
                        FakeParent2.Location = this.Location;
                        FakeParent2.ShowInTaskbar = false;
                        FakeParent2.Show();

                        Form TempForm2 = pgResult2.Owner;
                        pgResult2.Owner = FakeParent2;

                        // Cancel from the combine page returns to this dialog; any other result
                        // closes it with Cancel, as finishing through Done does.
                        if (pgResult2.ShowDialog() == DialogResult.Cancel)
                        {
                            Show();
                        }
                        else
                        {
                            DialogResult = DialogResult.Cancel;
                            Close();
                            // The focus-mapping page's original owner is restored only on this
                            // closing path.
                            pgResult.Owner = TempForm;
                        }

                        pgResult2.Owner = TempForm2;
                    }
                    catch { }
                    finally
                    {
                        FakeParent2.Dispose();
                    }
                }
                else
                {
					// When the mapping page is not confirmed and the history session still added
					// nothing, the history flag is cleared and the dialog closes with No rather than returning.
					if (Program.m_ctrl.m_bAddFromHistory && Program.m_ctrl.m_lssAddExtractLensCR.Count == 0 &&
					(Program.m_ctrl.m_lsMappingTbl.Count - Program.m_ctrl.m_dicFocusMappingTbl.Count == 0))
                    {
                        Program.m_ctrl.m_bAddFromHistory = false;
                        DialogResult = DialogResult.No;
                        Close();
                    }
                    else
                        Show();
                }
                // Releases the first dimming form once the focus-mapping page, and any combine
                // page after it, has returned.
                FakeParent.Dispose();
                }
            }
    }
}
