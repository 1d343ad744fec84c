/*
 * Handles the main page's user events: hover hints that place custom tool-tip forms beside their
 * labels, the sensor height and width boxes with their default-value checkbox, icon buttons that
 * grow on hover, a two-line save path drawn by hand, a custom scrollbar that slides the control
 * table, and dragging the window by its title panel. The two sensor-size TextChanged handlers
 * check the input, write the parsed number into Program.m_ctrl.m_lsSensorSizeWH (index 0 width,
 * index 1 height) and keep the size drop-down caption in step. The checkbox handler rewrites the
 * box text, which fires those handlers, so it sets m_bUseDefaultVal before touching the text.
 * Scrollbar dragging and title dragging share m_ptStartPoint and m_bDrag. Label and table clicks
 * forward to the icon handlers, so the Enabled checks sit in those handlers.
 */
namespace VPTool
{
    using CsFont;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using Cursor = System.Windows.Forms.Cursor;
    using Cursors = System.Windows.Forms.Cursors;
    using Path = System.IO.Path;
    partial class pnlMain
    {
        #region Event method
        #region Sensor Size

        /// <summary>
        /// Shows the focus-port hint as a separate form placed by hand. It records the cursor
        /// position and a hover flag, then sets Location in screen terms: page Left/Top plus the
        /// m_ptThisPgLocation offset plus the table's current Y. That Y is negative once the table
        /// is scrolled, so the tip follows the scrolled label.
        /// </summary>
        private void M_pbFocusHint_MouseHover(object sender, EventArgs e)
        {
            m_bFocusHintHover = true;
            m_pbFocusHint.Image = Properties.Resources.HintDark;
            m_toolTipFocusHint.SContent = "Connect focus to this port on the Rover.";

            m_toolTipFocusHint.StartPosition = FormStartPosition.Manual;
            m_ptFocusHint = new Point(Cursor.Position.X, Cursor.Position.Y);
            Screen currentScreen = Screen.FromControl(this);

            // The tip's bottom edge lands 4 px above the focus encoder label, because its own
            // Height is subtracted from the label's Y.
            m_toolTipFocusHint.Location = new Point(this.Left + 2 + m_ptThisPgLocation.X, m_lblEncoderFocus.Location.Y + this.Top - 4 - m_toolTipFocusHint.Height + m_ptThisPgLocation.Y + m_tblCtrl.Location.Y);
            m_toolTipFocusHint.BringToFront();
            m_toolTipFocusHint.Show();
        }
        /// <summary>
        /// Works like the focus hint. Here the tip sits just below the vertical middle of the
        /// device label, starting at the X of the sensor-size label.
        /// </summary>
        private void M_pbSnsrSizeHint_MouseHover(object sender, EventArgs e)
        {
            m_bSnsrSizeHintHover = true;
            m_pbSnsrSizeHint.Image = Properties.Resources.HintDark;
            m_toolTipSnsrSize.SContent = "Select your camera's sensor size or enter it manually. Your camera's sensor size should be listed in the product specifications.";

            m_toolTipSnsrSize.StartPosition = FormStartPosition.Manual;
            m_ptSnsrSizeHint = new Point(Cursor.Position.X, Cursor.Position.Y);

            m_toolTipSnsrSize.Location = new Point(m_lblSensorSize.Location.X + this.Left + m_ptThisPgLocation.X, m_lblDevice.Location.Y + m_lblDevice.Height / 2 + this.Top + 4 + m_tblCtrl.Location.Y + m_ptThisPgLocation.Y);
            m_toolTipSnsrSize.BringToFront();
            m_toolTipSnsrSize.Show();

        }

        /// <summary>
        /// Validates the height box on every edit and updates the stored height, the warning label
        /// and the drop-down caption. Every path ends in CheckSnsrSizeIsSelected, including the
        /// early return.
        /// </summary>
        private void M_txtSensorSizeH__TextChanged(object sender, EventArgs e)
        {
            if (CheckSnsrSizeValid(m_txtSensorSizeH.textBox1.Text))
            {
                m_txtSensorSizeH.BorderColor = ColorTranslator.FromHtml(m_sColorGrayBlue_txt);
                // There is one warning label shared by both boxes. It is hidden only when the
                // width box is also back to the neutral colour, so an error in one box keeps it
                // shown. OnResize(null) runs on each change of visibility so the layout reflows
                // around the label.
                if (m_lblSnsrSizeWarning.Visible && m_txtSensorSizeW.BorderColor == ColorTranslator.FromHtml(m_sColorGrayBlue_txt))
                {
                    m_lblSnsrSizeWarning.Visible = false;
                    OnResize(null);
                }
                // The text already passed CheckSnsrSizeValid, so this conversion parses the same
                // string that TryParse accepted.
                Program.m_ctrl.m_lsSensorSizeWH[1] = Convert.ToDouble(m_txtSensorSizeH.textBox1.Text);

                // In default-value mode the boxes hold "0" and the drop-down is disabled, so the
                // caption is left alone.
                if (!Program.m_ctrl.m_bUseDefaultVal)
                {
                    // Only a value of 0 matches the typed pair against the preset list. Any other
                    // value skips the lookup and is incremented here.
                    switch (m_nUserClickCmb)
                    {
                        case 0:
                            {
                                bool bIsFound = false;
                                string sFoundSnsrName = "";
                                foreach (KeyValuePair<EnumSensorSize, strSnsrSize> snsrSize in Program.m_ctrl.DicSnsrSize)
                                {
                                    double dH;
                                    double dW;
                                    // Both boxes must parse for a preset to match. Width and
                                    // height are compared with exact double equality, so "36" and
                                    // "36.0" both match a preset of 36, but a rounded value does
                                    // not.
                                    if (double.TryParse(m_txtSensorSizeH.textBox1.Text, out dH) && double.TryParse(m_txtSensorSizeW.textBox1.Text, out dW))
                                    {
                                        if (dH == snsrSize.Value.dH && dW == snsrSize.Value.dW)
                                        {
                                            bIsFound = true;
                                            sFoundSnsrName = snsrSize.Value.sName;
                                            break;
                                        }
                                    }
                                }
                                // If nothing matches, the caption shows the Custom entry's name. A
                                // matched name longer than 22 characters is cut to its first 22
                                // plus "...": a 30-character name is shown as 25 characters.
                                if (!bIsFound)
                                    m_btnCmbSnsrSize.Text = Program.m_ctrl.DicSnsrSize[EnumSensorSize.Custom].sName;
                                else
                                {
                                    if (sFoundSnsrName.Length > 22)
                                    {
                                        m_btnCmbSnsrSize.Text = sFoundSnsrName.Substring(0, 22) + "...";
                                    }
                                    else
                                    {
                                        m_btnCmbSnsrSize.Text = sFoundSnsrName;
                                    }
                                }
                            }
                            break;
                        default:
                            m_nUserClickCmb++;
                            break;
                    }
                }
            }
            else
            {
                // The box turns red only when its text is neither empty nor the space-prefixed
                // watermark placeholder. Because of the last two tests, the m_sLastSnsrH clause
                // never changes the outcome. Empty or placeholder text resets the border instead,
                // with no warning.
                if ((m_sLastSnsrH != "" || m_txtSensorSizeH.textBox1.Text != " " + m_txtSensorSizeH.WatermarkText )&& m_txtSensorSizeH.textBox1.Text != "" && m_txtSensorSizeH.textBox1.Text != " "+ m_txtSensorSizeH.WatermarkText)
                {
                    m_txtSensorSizeH.BorderColor = System.Drawing.ColorTranslator.FromHtml(m_sColorRed);
                    if (!m_lblSnsrSizeWarning.Visible)
                    {
                        m_lblSnsrSizeWarning.Visible = true;
                        OnResize(null);
                    }
                }
                else
                {
                    m_txtSensorSizeH.BorderColor = ColorTranslator.FromHtml(m_sColorGrayBlue_txt);
                    if (m_lblSnsrSizeWarning.Visible && m_txtSensorSizeW.BorderColor == ColorTranslator.FromHtml(m_sColorGrayBlue_txt))
                    {
                        m_lblSnsrSizeWarning.Visible = false;
                        OnResize(null);
                    }
                    // On the neutral path the last-value field is not updated before returning.
                    CheckSnsrSizeIsSelected();
                    return;
                }
            }
            // This is reached for valid text and for red, invalid text, so m_sLastSnsrH holds the
            // last non-placeholder entry.
            m_sLastSnsrH = m_txtSensorSizeH.textBox1.Text;
            CheckSnsrSizeIsSelected();
        }
        /// <summary>
        /// Mirrors the height handler for width: it writes index 0 of m_lsSensorSizeWH and hides
        /// the shared warning only when the height border is neutral. The preset lookup reads both
        /// boxes, so editing either one can change the caption.
        /// </summary>
        private void M_txtSensorSizeW__TextChanged(object sender, EventArgs e)
        {
            if (CheckSnsrSizeValid(m_txtSensorSizeW.textBox1.Text))
            {
                m_txtSensorSizeW.BorderColor = ColorTranslator.FromHtml(m_sColorGrayBlue_txt);
                if (m_lblSnsrSizeWarning.Visible && m_txtSensorSizeH.BorderColor == ColorTranslator.FromHtml(m_sColorGrayBlue_txt))
                {
                    m_lblSnsrSizeWarning.Visible = false;
                    OnResize(null);
                }
                Program.m_ctrl.m_lsSensorSizeWH[0] = Convert.ToDouble(m_txtSensorSizeW.textBox1.Text);
                if (!Program.m_ctrl.m_bUseDefaultVal)
                {
                    switch (m_nUserClickCmb)
                    {
                        case 0:
                            {
                                bool bIsFound = false;
                                string sFoundSnsrName = "";
                                foreach (KeyValuePair<EnumSensorSize, strSnsrSize> snsrSize in Program.m_ctrl.DicSnsrSize)
                                {
                                    double dH;
                                    double dW;
                                    if (double.TryParse(m_txtSensorSizeH.textBox1.Text, out dH) && double.TryParse(m_txtSensorSizeW.textBox1.Text, out dW))
                                    {
                                        if (dH == snsrSize.Value.dH && dW == snsrSize.Value.dW)
                                        {
                                            bIsFound = true;
                                            sFoundSnsrName = snsrSize.Value.sName;
                                            break;
                                        }
                                    }
                                }


                                if (!bIsFound)
                                    m_btnCmbSnsrSize.Text = Program.m_ctrl.DicSnsrSize[EnumSensorSize.Custom].sName;
                                else
                                {
                                    if (sFoundSnsrName.Length > 22)
                                    {
                                        m_btnCmbSnsrSize.Text = sFoundSnsrName.Substring(0, 22) + "...";
                                    }
                                    else
                                    {
                                        m_btnCmbSnsrSize.Text = sFoundSnsrName;
                                    }
                                }
                            }
                            break;
                        default:
                            m_nUserClickCmb++;
                            break;
                    }
                }
            }
            else
            {

                // Same placeholder rule as for height: red only for text that is neither empty nor
                // " " plus the watermark.
                if ((m_sLastSnsrW != "" || m_txtSensorSizeW.textBox1.Text != " " + m_txtSensorSizeW.WatermarkText )&& m_txtSensorSizeW.textBox1.Text != "" && m_txtSensorSizeW.textBox1.Text != " "+ m_txtSensorSizeW.WatermarkText)
                {
                    m_txtSensorSizeW.BorderColor = ColorTranslator.FromHtml(m_sColorRed);
                    if (!m_lblSnsrSizeWarning.Visible)
                    {
                        m_lblSnsrSizeWarning.Visible = true;
                        OnResize(null);
                    }
                }
                else
                {
                    m_txtSensorSizeW.BorderColor = ColorTranslator.FromHtml(m_sColorGrayBlue_txt);
                    if(m_lblSnsrSizeWarning.Visible && m_txtSensorSizeH.BorderColor == ColorTranslator.FromHtml(m_sColorGrayBlue_txt))
                    {
                        m_lblSnsrSizeWarning.Visible = false;
                        OnResize(null);
                    }
                    CheckSnsrSizeIsSelected();
                    return;
                }
            }
            m_sLastSnsrW = m_txtSensorSizeW.textBox1.Text;
            CheckSnsrSizeIsSelected();
        }
        /// <summary>
        /// Accepts text only when it has no character from Path.GetInvalidFileNameChars and
        /// double.TryParse succeeds. Parsing follows the current culture. Negative numbers pass.
        /// The " Height" and " Width" placeholders fail, so they take the invalid branch of the
        /// TextChanged handlers.
        /// </summary>
        private bool CheckSnsrSizeValid(string sInputNum)
        {
            double dTmp = 0;

            if (sInputNum.IndexOfAny(Path.GetInvalidFileNameChars()) != -1 || !double.TryParse(sInputNum, out dTmp))
            {
                return false;
            }
            else
                return true;
        }
        /// <summary>
        /// Clears the " Height" placeholder on the first click and switches to the normal item
        /// colour, so typing starts in an empty box.
        /// </summary>
        private void M_txtSensorSizeH_MouseDown(object sender, MouseEventArgs e)
        {
            if (m_txtSensorSizeH.Text == " Height")
            {
                m_txtSensorSizeH.ForeColor = ColorTranslator.FromHtml(m_sItemFontColor);
                m_txtSensorSizeH.Text = "";
            }
        }
        private void M_txtSensorSizeW_MouseDown(object sender, MouseEventArgs e)
        {
            if (m_txtSensorSizeW.Text == " Width")
            {
                m_txtSensorSizeW.ForeColor = ColorTranslator.FromHtml(m_sItemFontColor);
                m_txtSensorSizeW.Text = "";
            }
        }
        /// <summary>
        /// Puts back the image that matches the checkbox state; hover swaps in a highlighted image
        /// only while unchecked.
        /// </summary>
        private void M_pbChkDefaultVal_MouseLeave(object sender, EventArgs e)
        {
            if (Program.m_ctrl.m_bUseDefaultVal)
                m_pbChkDefaultVal.Image = Properties.Resources.StateActive;
            else
            {
                m_pbChkDefaultVal.Image = Properties.Resources.Checkbox;
            }
        }
        /// <summary>
        /// Toggles default-value mode. Turning it off needs no confirmation. Turning it on asks
        /// through a dialog, and the state changes only if that dialog returns OK. In both cases
        /// the page ends by refreshing selection state and repainting.
        /// </summary>
        private void M_pbChkDefaultVal_MouseClick(object sender, MouseEventArgs e)
        {
            if (Program.m_ctrl.m_bUseDefaultVal)
            {
                m_pbChkDefaultVal.Image = Properties.Resources.Checkbox;
                // The flag is cleared before resetSnsrSizeBox writes placeholder text. That text
                // fails validation, so the TextChanged handlers only reset borders.
                Program.m_ctrl.m_bUseDefaultVal = false;
                resetSnsrSizeBox();
                m_btnCmbSnsrSize.Text = " Select";
                enableSnsrSizeDropDown(true);
            }
            else
            {
                // A borderless, 70%-opaque black form the size of the current screen is shown
                // first and made the dialog's owner. This dims the screen behind the modal dialog.
                // It is disposed once the dialog closes, whatever the result.
                Form dummy = new Form();
                try
                {
                    using (DlgSnsrSizeDefVal dlgDefVal = new DlgSnsrSizeDefVal())
                    {
                        dlgDefVal.TopMost = true;
                        Screen currentScreen = Screen.FromControl(this);
                        dummy.StartPosition = FormStartPosition.CenterScreen;
                        dummy.FormBorderStyle = FormBorderStyle.None;
                        dummy.Opacity = 0.7;
                        dummy.BackColor = Color.Black;
                        dummy.Size = new System.Drawing.Size(currentScreen.Bounds.Width, currentScreen.Bounds.Height);
                        dummy.TopMost = false;
                        dummy.Location = new System.Drawing.Point(currentScreen.WorkingArea.Location.X, currentScreen.WorkingArea.Location.Y);
                        dummy.ShowInTaskbar = false;
                        dummy.Show();
                        dlgDefVal.Owner = dummy;
                        if (dlgDefVal.ShowDialog() == DialogResult.OK)
                        {
                            m_pbChkDefaultVal.Image = Properties.Resources.StateActive;
                            // The flag is set before the boxes get "0". Their TextChanged handlers
                            // then store 0 but skip the preset lookup, and the drop-down is
                            // disabled afterwards.
                            Program.m_ctrl.m_bUseDefaultVal = true;
                            m_txtSensorSizeH.textBox1.Text = "0";
                            m_txtSensorSizeW.textBox1.Text = "0";
                            m_txtSensorSizeH.Enabled = false;
                            m_txtSensorSizeW.Enabled = false;
                            // Both stored sizes are written as 0 again after the text, matching
                            // what the handlers stored.
                            Program.m_ctrl.m_lsSensorSizeWH[1] = 0;
                            Program.m_ctrl.m_lsSensorSizeWH[0] = 0;

                            enableSnsrSizeDropDown(false);
                        }
                        dummy.Dispose();
                    }
                }
                catch
                {
                }
            }
            CheckSnsrSizeIsSelected();
            this.Invalidate();
        }
        /// <summary>
        /// Returns both boxes to their editable placeholder state with the grey-blue watermark
        /// colour. The text is assigned first, so the -1 written afterwards is what remains in
        /// m_lsSensorSizeWH for both entries.
        /// </summary>
        private void resetSnsrSizeBox()
        {
            m_txtSensorSizeH.Enabled = true;
            m_txtSensorSizeH.ForeColor = ColorTranslator.FromHtml("#6E7C8E");
            m_txtSensorSizeH.textBox1.Text = " Height";
            m_txtSensorSizeW.Enabled = true;
            m_txtSensorSizeW.ForeColor = ColorTranslator.FromHtml("#6E7C8E");
            m_txtSensorSizeW.textBox1.Text = " Width";
            Program.m_ctrl.m_lsSensorSizeWH[1] = -1;
            Program.m_ctrl.m_lsSensorSizeWH[0] = -1;
            // The same 100x35 outer size is reapplied in the maximize handler.
            m_txtSensorSizeH.Size = new Size(100, 35);
            m_txtSensorSizeW.Size = new Size(100, 35);
        }
        private void M_pbChkDefaultVal_MouseHover(object sender, EventArgs e)
        {
            if (!Program.m_ctrl.m_bUseDefaultVal)
            {
                m_pbChkDefaultVal.Image = Properties.Resources.chkbHighlighted;
            }
        }
        #endregion

        #region Title bar
        /// <summary>
        /// When the page is activated again during a capture, the error hint and the aim reminder
        /// are redrawn, but only if they are visible.
        /// </summary>
        private void PgMain_Activated(object sender, EventArgs e)
        {
            if (m_bStartCpt && m_pnlCptErrorHint.Visible)
            {
                Program.m_ctrl.m_threadCptChBrd.refreshErrorHint();
            }
            if(m_bStartCpt && m_pnlAimReminder.Visible)
            {
                m_pnlAimReminder.Refresh();
            }
        }
        #endregion

        #region Directory buttons
        /// <summary>
        /// Same placement scheme as the other hints, but the tip goes 4 px below the export-log
        /// label instead of above it.
        /// </summary>
        private void M_pbExportLogHint_MouseHover(object sender, EventArgs e)
        {
            m_bExpLogHintHover = true;
            m_pbExportLogHint.Image = Properties.Resources.HintDark;
            m_toolTipExpLog.SContent = "If you encounter an issue while calibrating your camera, send your log file to support@calibration-help.example for help identifying and solving the problem.";

            m_toolTipExpLog.StartPosition = FormStartPosition.Manual;
            m_ptExpLogHint = new Point(Cursor.Position.X, Cursor.Position.Y);
        
            m_toolTipExpLog.Location = new Point(m_lblExportLog.Location.X + this.Left + m_ptThisPgLocation.X, m_lblExportLog.Location.Y + m_lblExportLog.Height + this.Top + 4 + m_tblCtrl.Location.Y + m_ptThisPgLocation.Y);
            m_toolTipExpLog.BringToFront();
            m_toolTipExpLog.Show();
        }
        /// <summary>
        /// Label clicks reuse the icon handlers so that both share one Enabled check.
        /// </summary>
        private void M_lblHistory_MouseClick(object sender, MouseEventArgs e)
        {
            M_pbHistory_Click(sender, e);
        }
        private void M_lblDataLocation_MouseClick(object sender, MouseEventArgs e)
        {
            m_pbSelectFolder_Click(sender, e);
        }
        /// <summary>
        /// Clicks on the table are hit-tested by hand. A row counts when the cursor lies between
        /// the start of its label and the X of its icon, within the label's height, and it then
        /// triggers the same action as the icon. The click is in the table's own coordinates, as
        /// the label positions are; the page's Left/Top are added to both.
        /// </summary>
        private void M_tblCtrl_MouseClick(object sender, MouseEventArgs e)
        {
           // Both coordinates include this.Left/Top, so the offsets cancel in each comparison;
           // only the table-relative click and label positions decide the hit.
           int nAbsX = this.Left + e.X;
            int nAbsY = this.Top + e.Y;

            if (nAbsX > this.Left + m_lblHistory.Location.X && nAbsX < this.Left + m_pbHistory.Location.X && nAbsY > this.Top + m_lblHistory.Location.Y && nAbsY < this.Top  + m_lblHistory.Location.Y + m_lblHistory.Height)
            {
                M_pbHistory_Click(sender, e);
            }
            else if (nAbsX > this.Left + m_lblDataLocation.Location.X && nAbsX < this.Left + m_pbSelectFolder.Location.X && nAbsY > this.Top + m_lblDataLocation.Location.Y && nAbsY < this.Top  + m_lblDataLocation.Location.Y + m_lblDataLocation.Height)
            {
                m_pbSelectFolder_Click(sender, e);
            }
            else if (nAbsX > this.Left + m_lblExportLog.Location.X && nAbsX < this.Left + m_pbExportLog.Location.X && nAbsY > this.Top + m_lblExportLog.Location.Y && nAbsY < this.Top + m_lblExportLog.Location.Y + m_lblExportLog.Height)
            {
                M_pbExportLog_Click(sender, e);
            }
        }
        private void M_lblExportLog_MouseClick(object sender, MouseEventArgs e)
        {
            M_pbExportLog_Click(sender, e);
        }
        /// <summary>
        /// Shows the pressed image; the leave handler puts the normal image back.
        /// </summary>
        private void M_pbExportLog_MouseDown(object sender, MouseEventArgs e)
        {
            m_pbExportLog.Image = Properties.Resources.ExportLog_press;
        }
        /// <summary>
        /// Shrinks the icon back to 20x20 at the folder icon's X and the export label's Y, so the
        /// icons form one column.
        /// </summary>
        private void M_pbExportLog_MouseLeave(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.Default;
            int iX = m_pbSelectFolder.Location.X ;
            int iY = m_lblExportLog.Location.Y ;
            m_pbExportLog.Location = new Point(iX, iY);
            m_pbExportLog.Size = new Size(20, 20);
            m_pbExportLog.Image = Properties.Resources.ExportLog;
            m_pbExportLog.Refresh();
        }
        /// <summary>
        /// Grows the icon to 35x35 and moves it 8 px left and 7 px up, so the larger image stays
        /// roughly centred on the small icon's spot.
        /// </summary>
        private void M_pbExportLog_MouseHover(object sender, EventArgs e)
        {
            m_pbExportLog.Size = new Size(35, 35);
            int iX = m_pbSelectFolder.Location.X;
            int iY = m_lblExportLog.Location.Y ;
            m_pbExportLog.Location = new Point(iX - 8, iY - 7);
            m_pbExportLog.Image = Properties.Resources.ExportLog_hover;
            m_pbExportLog.Refresh();
        }
        /// <summary>
        /// Reached from the icon, its label and table clicks. A disabled icon stops it here. The
        /// completion dialog is shown only after a successful export, and the folder is opened only
        /// if the user confirms it and the path exists.
        /// </summary>
        private void M_pbExportLog_Click(object sender, EventArgs e)
        {
            if (!m_pbExportLog.Enabled)
                return;

            DlgExportLog dlgExportLog = new DlgExportLog();
            dlgExportLog.init(false, false);
            DialogResult result = dlgExportLog.ShowDialog();

            if(result == DialogResult.OK)
            {
                DlgLogExpCompleted dlgExportSuccessful = new DlgLogExpCompleted();
                result = dlgExportSuccessful.ShowDialog();
                if (result == DialogResult.OK)
                {
                    // The export folder is the save path joined to the export name by plain
                    // concatenation, so any separator must already be in one of the two strings.
                    string sPath = Program.m_ctrl.m_sSavePath + Program.m_ctrl.m_sExportLog;
                    if(Directory.Exists(sPath))
                    {
                        // A shell that cannot open the folder (Mono's) throws here; that is
                        // logged, so the page stays up.
                        try
                        {
                            System.Diagnostics.Process.Start(sPath);
                        }
                        catch (Exception ex)
                        {
                            Program.m_ctrl.FormatLine(m_sTAG, "Failed to open " + sPath + ": " + ex.Message);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Runs the same export dialog without the Enabled check and reports any result other than
        /// OK in a message box.
        /// </summary>
        private void M_btnExportLog_MouseClick(object sender, MouseEventArgs e)
        {
            DlgExportLog dlgExportLog = new DlgExportLog();

            dlgExportLog.init(false, false);

            DialogResult result = dlgExportLog.ShowDialog();

            if (result != DialogResult.OK)
            {
                CustomMessageBox.ShowMessage("Export log failed.", MessageBoxButtons.OK, "", "", "");
            }
        }

        /// <summary>
        /// Restores the 18x18 icon, 2 px in from the folder column. The label's white fore colour
        /// serves as the enabled marker and selects the normal or disabled image.
        /// </summary>
        private void M_pbHistory_MouseLeave(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.Default;
            int iX = m_pbSelectFolder.Location.X;
            int iY = m_lblHistory.Location.Y;
            m_pbHistory.Location = new Point(iX + 2, iY + 2);
            m_pbHistory.Size = new Size(18, 18);
            if(m_lblHistory.ForeColor == ColorTranslator.FromHtml("#FFFFFF"))
            {
                m_pbHistory.Image = Properties.Resources.History;
            }
            else
            {
                m_pbHistory.Image = Properties.Resources.History_disable;
            }


            m_pbHistory.Refresh();
        }
        /// <summary>
        /// Enlarges to 36x36 only when the label is white, so a disabled history entry shows no
        /// hover effect.
        /// </summary>
        private void M_pbHistory_MouseHover(object sender, EventArgs e)
        {
            if (m_lblHistory.ForeColor == ColorTranslator.FromHtml("#FFFFFF"))
            {
                m_pbHistory.Size = new Size(36, 36);
                int iX = m_pbSelectFolder.Location.X;
                int iY = m_lblHistory.Location.Y;
                m_pbHistory.Location = new Point(iX - 8, iY - 7);
                m_pbHistory.Image = Properties.Resources.History_hover;
                m_pbHistory.Refresh();
            }

        }
        /// <summary>
        /// The table and label clicks also land here, and this Enabled check is what blocks them
        /// when history is off.
        /// </summary>
        private void M_pbHistory_Click(object sender, EventArgs e)
        {
            if (m_pbHistory.Enabled)
            {
                showHistory();
            }
        }
        private void M_pbHistory_MouseDown(object sender, MouseEventArgs e)
        {
            if (m_lblHistory.ForeColor == ColorTranslator.FromHtml("#FFFFFF"))
            {
                m_pbHistory.Image = Properties.Resources.History_press;
            }
        }
        #endregion
        #region Directory
        /// <summary>
        /// Draws the save path in up to two lines, 12 px above and below the directory label's Y,
        /// using the private font, no wrapping, and ellipsis trimming inside the label's width.
        /// Paths of up to 30 characters take one line. Paths of 31 to 60 characters split after
        /// character 30.
        /// </summary>
        private void M_tblCtrl_Paint(object sender, PaintEventArgs e)
        {
            int iR = m_lblDirectory.Location.X;
            int iC = m_lblDirectory.Location.Y - 12;
            Font pvtFont = new Font(PrivateFont.pfc.Families[0], 16, GraphicsUnit.Pixel);
            Brush brush = new SolidBrush(ColorTranslator.FromHtml("#D5E2F2"));
            Rectangle r;
            StringFormat sf = new StringFormat();
            sf.FormatFlags = StringFormatFlags.NoWrap;
            sf.Trimming = StringTrimming.EllipsisCharacter;
            sf.LineAlignment = StringAlignment.Center;
            r = new Rectangle(iR, iC, m_lblDirectory.Width, m_lblDirectory.Height);

            // For longer paths, line one keeps the first 30 characters and line two keeps the last
            // 27 after "...". For an 80-character path, iExtLong is 20, so the substring starts at
            // 53 and runs for 27 characters.
            if (Program.m_ctrl.m_sSavePath.Length > 60)
            {
                int iExtLong = Program.m_ctrl.m_sSavePath.Length - 60;
                string sTmp = Program.m_ctrl.m_sSavePath.Substring(0, 30);
                e.Graphics.DrawString(sTmp, pvtFont, brush, r, sf);

                iR = m_lblDirectory.Location.X;
                iC = m_lblDirectory.Location.Y + 12;
                r = new Rectangle(iR, iC, m_lblDirectory.Width, m_lblDirectory.Height);
                sTmp = "..." + Program.m_ctrl.m_sSavePath.Substring(30 + iExtLong + 3, Program.m_ctrl.m_sSavePath.Length - 30 - iExtLong - 3);
                e.Graphics.DrawString(sTmp, pvtFont, brush, r, sf);
            }
            else if (Program.m_ctrl.m_sSavePath.Length <= 30)
            {
                string sTmp = Program.m_ctrl.m_sSavePath;
                e.Graphics.DrawString(sTmp, pvtFont, brush, r, sf);
            }
            else
            {
                string sTmp = Program.m_ctrl.m_sSavePath.Substring(0, 30);
                e.Graphics.DrawString(sTmp, pvtFont, brush, r, sf);

                iR = m_lblDirectory.Location.X;
                iC = m_lblDirectory.Location.Y + 12;
                r = new Rectangle(iR, iC, m_lblDirectory.Width, m_lblDirectory.Height);
                sTmp = Program.m_ctrl.m_sSavePath.Substring(30, Program.m_ctrl.m_sSavePath.Length - 30);
                e.Graphics.DrawString(sTmp, pvtFont, brush, r, sf);
            }
        }
        private void drawSavePath()
        {
            int iWidthPerPath = m_tblCtrl.Width - 48;
            int iMidpt = iWidthPerPath / 32;
            int iHalfpt = 0;
            if (Program.m_ctrl.m_sSavePath.Substring(iMidpt, 1).All(char.IsLetter) && Program.m_ctrl.m_sSavePath.Substring(iMidpt + 1, 1) != " ")
            {
                for (int i = iMidpt; i > 0; i--)
                {
                    if (Program.m_ctrl.m_sSavePath.Substring(i, 1) == " ")
                    {
                        iHalfpt = i;
                        break;
                    }
                }
            }
        }
        #endregion
        #region Scrollbar
        /// <summary>
        /// Wheel scrolling of the table is skipped while the sensor-size panel is hovered. It is
        /// also skipped when the cursor lies inside m_CtrlBassSnsrSize, measured relative to the
        /// page, or when that control has focus. It needs the scrollbar to be visible.
        /// </summary>
        private void M_tblCtrl_MouseWheel(object sender, MouseEventArgs e)
        {
            if (m_bHoverOnSnsrSizePnl)
                return;

            int iAbsX = Cursor.Position.X - this.Left;
            int iAbsY = Cursor.Position.Y - this.Top;
            if (iAbsX > m_CtrlBassSnsrSize.Location.X && iAbsX < m_CtrlBassSnsrSize.Location.X + m_CtrlBassSnsrSize.Width && iAbsY > m_CtrlBassSnsrSize.Location.Y && iAbsY < m_CtrlBassSnsrSize.Location.Y + m_CtrlBassSnsrSize.Height)
            {
            }
            else if (m_pbScrollbar.Visible && m_CtrlBassSnsrSize.bIsFocus == false)
            {
                m_tblCtrl.Focus();
                // One wheel notch of 120 gives 4. ScrollPanel(4, 0) moves the thumb up 4 px and
                // the table down 4 times m_nScrollbarMovement. A delta of -120 gives -4 and
                // scrolls the other way.
                int iMovement = e.Delta / 30;
                ScrollPanel(iMovement,0);
            }

        }

        /// <summary>
        /// Stores the grab point inside the thumb. Title dragging uses the same fields.
        /// </summary>
        private void M_pbScrollbar_MouseDown(object sender, MouseEventArgs e)
        {
            m_ptStartPoint = e.Location;
            m_bDrag = true;
        }

        private void M_pbScrollbar_MouseUp(object sender, MouseEventArgs e)
        {
            m_bDrag = false;
        }

        private void M_pbScrollbar_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_bDrag == true)
            {

                // e.Y is relative to the thumb, which moves with each event, so each move scrolls
                // by the distance from the original grab point.
                ScrollPanel(m_ptStartPoint.Y, e.Y);
            }
        }

        /// <summary>
        /// Shifts the table vertically; X is always pinned to 0.
        /// </summary>
        private void ScrollItem(int nMovement)
        {
            m_tblCtrl.Location = new Point(0, m_tblCtrl.Location.Y + nMovement);
            
        }

        /// <summary>
        /// Moves the thumb by the distance between the two Y values and the table by that distance
        /// times m_nScrollbarMovement, in the opposite direction. The thumb stays at or below 8 px
        /// from the top. At that limit the table snaps to Y 0.
        /// </summary>
        private void ScrollPanel(int nStartY, int nTargetY)
        {
            int nDistance = Math.Abs(nStartY - nTargetY);

            if (nStartY > nTargetY && m_pbScrollbar.Location.Y > 8)
            {
                if (nTargetY < 8)
                {
                    nDistance = Math.Abs(nStartY - 8);
                }
                if (m_pbScrollbar.Location.Y - nDistance < 8)
                {
                    m_pbScrollbar.Location = new Point(m_pbScrollbar.Location.X, 8);
                    m_tblCtrl.Location = new Point(0, 0);
                }
                else
                {
                    m_pbScrollbar.Location = new Point(m_pbScrollbar.Location.X, m_pbScrollbar.Location.Y - nDistance);
                    ScrollItem(nDistance * m_nScrollbarMovement);
                }
            }

            else if (nStartY < nTargetY && m_pbScrollbar.Location.Y < this.Height - 8 - m_pbScrollbar.Height)
            {
                // Near the bottom, the thumb goes to Height minus its own height. The table is
                // placed so the update button's bottom sits 32 px above the page bottom. With the
                // button at Y 900, height 40 and a page Height of 700, the table Y becomes -272.
                if (m_pbScrollbar.Location.Y + nDistance + m_pbScrollbar.Height > this.Height - 10)
                {
                    m_pbScrollbar.Location = new Point(m_pbScrollbar.Location.X, this.Height - m_pbScrollbar.Height);
                    m_tblCtrl.Location = new Point(0, -(m_btnChkUpdate.Location.Y + m_btnChkUpdate.Height - this.Height + 32));
                }
                else
                {
                    m_pbScrollbar.Location = new Point(m_pbScrollbar.Location.X, m_pbScrollbar.Location.Y + nDistance);
                    ScrollItem(-nDistance * m_nScrollbarMovement);
                }
            }
            else if (nStartY < nTargetY && m_pbScrollbar.Location.Y >= this.Height - 8 - m_pbScrollbar.Height)
                m_tblCtrl.Location = new Point(0, -(m_btnChkUpdate.Location.Y + m_btnChkUpdate.Height - this.Height + 32));
        }

        private void ScrollPanel_(int nStartY, int nTargetY)
        {
            int nDistance = Math.Abs(nStartY - nTargetY);
            if (nStartY > nTargetY && m_pbScrollbar.Location.Y > 32)
            {
                    m_pbScrollbar.Location = new Point(m_pbScrollbar.Location.X, m_pbScrollbar.Location.Y - nDistance);
                    ScrollItem(nDistance * m_nScrollbarMovement);
            }

            else if (nStartY < nTargetY && m_pbScrollbar.Location.Y < this.Height - 8 - m_pbScrollbar.Height)
            {
                    m_pbScrollbar.Location = new Point(m_pbScrollbar.Location.X, m_pbScrollbar.Location.Y + nDistance);
                    ScrollItem(-nDistance * m_nScrollbarMovement);
            }
        }
        #endregion
        #region Maximize
        /// <summary>
        /// Logs the current page size and resets both sensor boxes and their inner text boxes to
        /// fixed sizes, then repaints them.
        /// </summary>
        private void M_pbMaximize_MouseClick(object sender, MouseEventArgs e)
        {
            Program.m_ctrl.FormatLine("Main page set maximized","Width:" + this.Width.ToString() + ", Height:"+this.Height.ToString());
            m_txtSensorSizeW.textBox1.Size = new Size(80, 35);
            m_txtSensorSizeW.Size = new Size(100, 35);
            m_txtSensorSizeH.textBox1.Size = new Size(80, 35);
            m_txtSensorSizeH.Size = new Size(100, 35);

            m_txtSensorSizeW.Invalidate();
            m_txtSensorSizeH.Invalidate();
        }

        #endregion


        #region Checkupdate
        /// <summary>
        /// Any exception from showUpdater is caught and dropped, so the click handler itself never
        /// throws.
        /// </summary>
        private void M_btnChkUpdate_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                showUpdater();
            }
            catch (Exception)
            {

            }
        }

        #endregion

        #region Device

        /// <summary>
        /// Restores the button's normal background after the hover colour.
        /// </summary>
        private void M_btnCmbVideo_MouseLeave(object sender, EventArgs e)
        {
            m_btnCmbVideo.BackColor = ColorTranslator.FromHtml("#364356");
        }

        private void M_btnCmbVideo_MouseHover(object sender, EventArgs e)
        {
            m_btnCmbVideo.BackColor = ColorTranslator.FromHtml("#4B596C");
        }

        /// <summary>
        /// m_bVideoBtnClicking is set here and blocks further clicks; this handler does not clear
        /// it. With the list open and a camera chosen, so that the caption no longer contains
        /// "Select", the choice goes ahead. With the list collapsed, the current camera is released
        /// before the list is rebuilt.
        /// </summary>
        private void M_btnCmbVideo_MouseClick(object sender, MouseEventArgs e)
        {
            if (m_bVideoBtnClicking)
                return;
            m_bVideoBtnClicking = true;

            if (!m_bVideoCmbCollapsed)
            {
                if (!m_btnCmbVideo.Text.Contains("Select"))
                    lsLblCamContinue();
            }
            else
            {
                releaseCam();
                updateCameraList();
            }
            m_bVideoCmbPauseThrd = false;
        }

        #endregion
        /// <summary>
        /// Stores the grab offset inside the title panel; it shares m_bDrag with the scrollbar.
        /// </summary>
        private void M_pnlTitle_MouseDown(object sender, MouseEventArgs e)
        {
            m_ptStartPoint = e.Location;
            m_bDrag = true;
        }
        private void M_pnlTitle_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_bDrag == true)
            {
                Point ptDragEnd = new Point(e.X, e.Y);

                // The cursor is converted to screen coordinates and the grab offset subtracted, so
                // the spot that was grabbed stays under the cursor while the window moves.
                Point ptFormLoc = this.PointToScreen(ptDragEnd);

                Point ptMove = new Point(ptFormLoc.X - m_ptStartPoint.X, ptFormLoc.Y - m_ptStartPoint.Y);

                this.Location = ptMove;
            }
        }

        private void M_pnlTitle_MouseUp(object sender, MouseEventArgs e)
        {
            m_bDrag = false;
        }
        #region Select folder
        /// <summary>
        /// Puts the 16x16 folder icon back 60 px in from the table's right edge, on the
        /// data-location label's row.
        /// </summary>
        private void M_pbSelectFolder_MouseLeave(object sender, EventArgs e)
        {
            m_pbSelectFolder.Size = new Size(16, 16);
            int iX = m_tblCtrl.Width -  30  - 30 ;
            int iY = m_lblDataLocation.Location.Y ;
            m_pbSelectFolder.Location = new Point(iX, iY);
            m_pbSelectFolder.Image = Properties.Resources.folder;
        }

        /// <summary>
        /// The 35x35 hover image is moved 10 px further left and 9 px up than the resting icon, so
        /// it stays roughly centred over it.
        /// </summary>
        private void M_pbSelectFolder_MouseHover(object sender, EventArgs e)
        {
            m_pbSelectFolder.Size = new Size(35, 35);
            int iX = m_tblCtrl.Width  - 30 - 30 - 10;
            int iY = m_lblDataLocation.Location.Y - 9;
            m_pbSelectFolder.Location = new Point(iX, iY);
            m_pbSelectFolder.Image = Properties.Resources.folder_hover;
        }
        #endregion
        #endregion
    }
}
