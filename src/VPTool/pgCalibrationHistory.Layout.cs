/*
 * Lays out and restyles a form that shows calibration results in either a multi layout (controls
 * ending in M) or a single layout (ending in S), chosen by m_bReviewMulti. OnResize calls
 * setRightPanel, which places every label as a chain in which each control's position comes from
 * the one placed before it; setCtrlBass separately sizes m_CtrlBass and stacks the export row
 * beneath it. The hover and leave handlers write m_enRhLblStatus and m_objSelected, and the multi
 * panel's Paint handler reads them to draw a rounded highlight around the selected label. The
 * Close and Export buttons first post the same user-defined message to the main window. Export
 * then hides the form and opens either an export dialog or a file picker over a dimming overlay,
 * depending on the counts in m_dicCR and m_dicFocusMappingTbl.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Newtonsoft.Json;
using CsMod;
using static VPTool.Program;

namespace VPTool
{
    public partial class pgCalibrationHistory : Form
    {
        /// <summary>
        /// The position, copy text and colors always come from the vertical-FOV value label of the
        /// active layout, while m_objSelected takes the sender. The multi panel's Paint handler
        /// outlines whatever m_objSelected holds.
        /// </summary>
        private void M_lblValFovV_MouseHover(object sender, EventArgs e)
        {
            m_enRhLblStatus = EnComponetStatus.Hover;
            Invalidate();

            // resetTextBoxColor runs before this label is recolored, so anything it resets cannot
            // undo the hover colors set below.
            resetTextBoxColor();

            m_bRhHover = true;
            m_objSelected = sender;

            #region Multi
            if (m_bReviewMulti)
            {
                m_ptRhHover = new Point(m_lblValFovVM.Location.X, m_lblValFovVM.Location.Y);
                // The copy icon is anchored at the value label's right edge. For example, a label
                // at X=100 with Width 80 puts it at X=180 on the label's Y.
                ControlCopyImg(true, m_lblValFovVM.Location.X + m_lblValFovVM.Width, m_lblValFovVM.Location.Y);
                // m_sCopyData keeps the text that a later copy action can use, taken from the
                // label at hover time.
                m_sCopyData = m_lblValFovVM.Text;

                m_lblValFovVM.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverM);
                m_pbCopyM.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverM);
                // Repainting the panel makes M_pnlResultDataMulti_Paint redraw the highlight in
                // the hover color, since the status was set to Hover above.
                m_pnlResultDataMulti.Invalidate();
            }
            #endregion Multi
            else
            {
                // The single layout does the same steps with the S controls. No custom highlight
                // is painted here, because only the multi panel's Paint handler draws one.
                m_ptRhHover = new Point(m_lblValFovVS.Location.X, m_lblValFovVS.Location.Y);
                ControlCopyImg(true, m_lblValFovVS.Location.X + m_lblValFovVS.Width, m_lblValFovVS.Location.Y);
                m_sCopyData = m_lblValFovVS.Text;

                m_lblValFovVS.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverS);
                m_pbCopyS.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverS);
                m_pnlResultDataSingle.Invalidate();
            }
        }

        /// <summary>
        /// Undoes the hover styling. The sender must be a Label, because the cast below throws
        /// InvalidCastException for any other control type.
        /// </summary>
        private void M_lblMouseLeave(object sender, EventArgs e)
        {
            // With status Norm, the multi Paint handler draws the highlight in the panel
            // background color, which paints over the arcs left by the hover.
            m_enRhLblStatus = EnComponetStatus.Norm;
            Invalidate();

            // m_objSelected is pointed at the label being left, so the repaint erases the
            // highlight around that label and not around an earlier one.
            m_objSelected = sender;
            Label lbl = (Label)m_objSelected;
            #region Multi
            if (m_bReviewMulti)
            {
                // Unlike the hover handler, the color goes onto the sender itself, and the shared
                // copy icon is reset to the background color as well.
                lbl.BackColor = ColorTranslator.FromHtml(m_sRhDataColorBackgroundM);
                m_pbCopyM.BackColor = ColorTranslator.FromHtml(m_sRhDataColorBackgroundM);
                m_pnlResultDataMulti.Invalidate();
            }
            #endregion Multi
            else
            {
                lbl.BackColor = ColorTranslator.FromHtml(m_sRhDataColorBackgroundS);
                m_pbCopyS.BackColor = ColorTranslator.FromHtml(m_sRhDataColorBackgroundS);
                m_pnlResultDataSingle.Invalidate();
            }
        }
        /// <summary>
        /// Posts a user-defined message with wParam 25 and lParam 14 to the main window handle held
        /// by Program.m_ctrl, then closes this form.
        /// </summary>
        private void m_btnClose_Click(object sender, EventArgs e)
        {
            CsMod.ConstDef.PostMessage(Program.m_ctrl.m_handleMainPg,
                CsMod.ConstDef.nIdMsgUserDef,
                25/*wParam*/,
                14/*lParam*/);

            this.Close();
        }

        /// <summary>
        /// Hides this form and runs one of two export dialogs. Whatever happens, including an
        /// exception, the m_ctrl history flags are cleared at the end.
        /// </summary>
        private void m_btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                // The same message as the Close button is posted before the form hides.
                CsMod.ConstDef.PostMessage(Program.m_ctrl.m_handleMainPg,
                    CsMod.ConstDef.nIdMsgUserDef,
                    25/*wParam*/,
                    14/*lParam*/);
                Hide();
                // This flag stays true only while a dialog runs. The lines after the catch set it
                // back to false on every path.
                m_ctrl.m_bExportFromHistory = true;
                // Goes straight to the data export dialog only when m_dicCR holds exactly one
                // entry and there is no focus mapping. For example, two entries in m_dicCR, or any
                // mapping entry, send control to the file picker in the else branch.
                if (m_ctrl.m_dicCR.Count == 1 && m_ctrl.m_dicFocusMappingTbl.Count == 0)
                {
                    // The overlay is borderless, black, 70% opaque, maximized and kept out of the
                    // taskbar, so it dims the screen behind the modal dialog. It is not TopMost,
                    // so the TopMost dialog stays above it.
                    var loadingForm = new System.Windows.Forms.Form();
                    pgDataExport _pgExp = new pgDataExport(m_lblSelectedItem.Name);
                    _pgExp.StartPosition = FormStartPosition.CenterParent;
                    _pgExp.TopMost = true;
                    loadingForm.StartPosition = FormStartPosition.Manual;
                    loadingForm.FormBorderStyle = FormBorderStyle.None;
                    loadingForm.Opacity = 0.7d;
                    loadingForm.BackColor = Color.Black;
                    loadingForm.WindowState = FormWindowState.Maximized;
                    loadingForm.TopMost = false;
                    loadingForm.Location = this.Location;
                    loadingForm.ShowInTaskbar = false;
                    loadingForm.Show();
                    var hO = _pgExp.Owner;
                    // Making the overlay the dialog's owner keeps the dialog stacked above the
                    // overlay while it is shown.
                    _pgExp.Owner = loadingForm;
                    // ShowDialog blocks until the dialog closes, so the dimming form stays up for
                    // exactly that long. On this path the history form is shown again only when
                    // the result is Cancel; otherwise it is closed, as hiding alone does not end
                    // its ShowDialog under Mono, which then leaves the main window disabled.
                    if (_pgExp.ShowDialog() == DialogResult.Cancel)
                    {
                        Show();
                        BringToFront();
                    }
                    else
                        Close();
                    // The overlay is disposed once ShowDialog returns, whichever branch ran.
                    loadingForm.Dispose();
                }
                else
                {
                    // The file picker receives the Name of the selected history item, the same
                    // value the direct export dialog is given.
                    pgSelectFile _pgSelectFile = new pgSelectFile(m_lblSelectedItem.Name);
                    var loadingForm = new System.Windows.Forms.Form();
                    _pgSelectFile.StartPosition = FormStartPosition.CenterParent;
                    _pgSelectFile.TopMost = true;
                    loadingForm.StartPosition = FormStartPosition.Manual;
                    loadingForm.FormBorderStyle = FormBorderStyle.None;
                    loadingForm.Opacity = 0.7d;
                    loadingForm.BackColor = Color.Black;
                    loadingForm.WindowState = FormWindowState.Maximized;
                    loadingForm.TopMost = false;
                    loadingForm.Location = this.Location;
                    loadingForm.ShowInTaskbar = false;
                    loadingForm.Show();

                    var hO = _pgSelectFile.Owner;
                    _pgSelectFile.Owner = loadingForm;
                    _pgSelectFile.BringToFront();
                    // Blocks until the picker closes, so the overlay stays up for exactly that
                    // long.
                    DialogResult dialogResult = _pgSelectFile.ShowDialog();
                    if (dialogResult == DialogResult.Cancel)
                    {
                        // On Cancel, m_CtrlBass and this form are repainted before the form is
                        // shown again.
                        m_CtrlBass.Invalidate();
                        this.Invalidate();
                        Show();
                    }
                    else
                    {
                        // Any other result closes this form with DialogResult OK, so a caller
                        // waiting on ShowDialog sees OK.
                        this.DialogResult = DialogResult.OK;
                        this.Close();
                    }
                    // The owner saved before the overlay was attached is put back before the
                    // overlay is disposed, so the picker no longer points at the overlay.
                    _pgSelectFile.Owner = hO;
                    loadingForm.Dispose();
                }
                m_ctrl.m_bAddFromHistory = false;
            }
            catch (Exception eR)
            {
                // The exception text is logged through FormatLine and not rethrown. The flag
                // resets below still run.
                m_ctrl.FormatLine("m_btnExport_Click Exception ", eR.ToString());
            }
            // Runs after both success and exception, so neither history flag stays set once the
            // handler returns.
            m_ctrl.m_bAddFromHistory = false;
            m_ctrl.m_bExportFromHistory = false;
        }
        
        /// <summary>
        /// Rebuilds the whole layout on every resize, because all positions are derived from
        /// this.Width. It also clears TopMost each time.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            setRightPanel();
            setLeftPanel();
            TopMost = false;
        }
        /// <summary>
        /// Sizes and places m_CtrlBass for the active mode, then stacks the export icon, the folder
        /// link, the trash can and the Export As button below it. In multi mode m_CtrlBass is
        /// 590x444 and starts 24 px under m_lblContent. In single mode it is 595x492 and starts
        /// from m_lblCaliHistory's Y.
        /// </summary>
        private void setCtrlBass()
        {
            int nLocationY = 0, nLocationX = 0, nWidth = 174, nIconSize = 15;

            if (m_bReviewMulti)
            {
                nLocationY = this.m_lblContent.Location.Y + this.m_lblContent.Height + 24;
                // In multi mode the x position is 174 − 10 = 164. In single mode (the else branch
                // below) it is 174 − 15 = 159.
                nLocationX = nWidth - 10;

                m_CtrlBass.ThisSize = new Size(590, 444);
                m_CtrlBass.Location = new Point(nLocationX, nLocationY);

                // The next row starts 20 px below m_CtrlBass in multi mode. For example, a control
                // at Y=100 with a height of 444 puts the export row at Y=564.
                nLocationY = m_CtrlBass.Location.Y + m_CtrlBass.Height + 20;
            }
            else
            {
                nLocationY = this.m_lblCaliHistory.Location.Y + this.m_lblContent.Height + 16;
                nLocationX = nWidth - 15;

                m_CtrlBass.ThisSize = new Size(595, 492);
                m_CtrlBass.Location = new Point(nLocationX, nLocationY);
                // The single layout hides its copy icon here, so it only appears when a hover
                // handler shows it again.
                m_pbCopyS.Visible = false;

                // Single mode leaves 3 px more, so the same example gives Y=567.
                nLocationY = m_CtrlBass.Location.Y + m_CtrlBass.Height + 20 + 3;
            }

            // In both modes the export row starts at m_lblContent's left edge.
            nLocationX = this.m_lblContent.Location.X;
            // nIconSize makes the export icon a 15 px square.
            m_pbExport.Size = new Size(nIconSize, nIconSize);
            m_pbExport.Location = new Point(nLocationX, nLocationY);

            // The link sits 8 px right of the 15 px icon. An icon at X=40 puts the link at X=63,
            // on the icon's Y.
            nLocationX = m_pbExport.Location.X + m_pbExport.Width + 8;
            nLocationY = m_pbExport.Location.Y;
            m_lnklblViewInFolder.Location = new Point(nLocationX, nLocationY);

            setPbTrashCanLocation();

            // Integer arithmetic centers the button around the same reference as the title. For
            // example, Width 934 and a button Width of 120 give (934−134)/2 + 174 − 60 − 32 = 482.
            nLocationX = (this.Width - 134) / 2 + nWidth - (m_btnExportAs.Width / 2) - 32;
            // The button sits 16 px below the link's bottom edge.
            nLocationY = m_lnklblViewInFolder.Location.Y + m_lnklblViewInFolder.Height + 16;
            m_btnExportAs.Location = new Point(nLocationX, nLocationY);
        }
        /// <summary>
        /// Places the title, the content label, both the multi and single result grids, the result
        /// panels and the focus mapping header on every call, whatever the mode. Rows within a
        /// group are spaced 4 or 8 px, a heading follows a divider by 16 px, and a value label sits
        /// 12 px right of its caption.
        /// </summary>
        private void setRightPanel()
        {
            int nLocationY = 0, nLocationX = 0, nWidth = 174;

            #region 기본으로 결정되어 있는 설정값들
            // The title sits 24 px from the top. With Width 934 and a title Width of 200, X = 400
            // − 100 + 174 − 36 = 438.
            nLocationY = 24;
            nLocationX = (this.Width - 134)/2 - (m_lblCaliHistory.Width / 2) + nWidth - 36;
            m_lblCaliHistory.Location = new Point(nLocationX, nLocationY);

            setPbCloseLocation();

            nLocationY = this.m_lblCaliHistory.Location.Y + this.m_lblCaliHistory.Height + 16;
            // The content label sits 16 px under the title. With Width 934, X = 400 + 174 − 312 =
            // 262.
            nLocationX = (this.Width - 134)/2 + nWidth - 312;
            m_lblContent.Location = new Point(nLocationX, nLocationY);

            nLocationY = this.m_lblContent.Location.Y + this.m_lblContent.Height + 24;
            // This multi position (164) is overwritten by the single position (159) in the single
            // region below. After this method runs, m_CtrlBass is therefore left at the single
            // position unless setCtrlBass places it again.
            nLocationX = nWidth - 10;
            m_CtrlBass.Location = new Point(nLocationX, nLocationY);
            #endregion 기본으로 결정되어 있는 설정값들
            #region Lens Distortion - Multi
            // The multi grid starts at (16,4). Such small values mean these positions are relative
            // to the controls' parent container, not to the form.
            nLocationY = 4;
            nLocationX = 16;
            m_lblEncoderM.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_lblEncoderM.Location.Y + m_lblEncoderM.Height + 8;
            nLocationX = m_lblEncoderM.Location.X;
            // Captions are shifted 1 px right of their group heading.
            m_lblFocusM.Location = new Point(nLocationX + 1, nLocationY);

            nLocationY = m_lblFocusM.Location.Y;
            nLocationX = m_lblFocusM.Location.X + m_lblFocusM.Width + 12;
            m_lblValFocusM.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_lblFocusM.Location.Y + m_lblFocusM.Height + 8;
            nLocationX = m_lblFocusM.Location.X;
            m_lblZoomM.Location = new Point(nLocationX + 1, nLocationY);

            nLocationY = m_lblZoomM.Location.Y;
            nLocationX = m_lblZoomM.Location.X + m_lblZoomM.Width + 12;
            m_lblValZoomM.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_lblZoomM.Location.Y + m_lblZoomM.Height + 8;
            nLocationX = m_lblZoomM.Location.X;
            m_pbDivider1M.Location = new Point(nLocationX + 1, nLocationY);

            nLocationY = m_pbDivider1M.Location.Y + m_pbDivider1M.Height + 16;
            m_lblFLM.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_lblFLM.Location.Y + m_lblFLM.Height + 8;
            nLocationX = m_lblFLM.Location.X;
            m_lblFxM.Location = new Point(nLocationX + 1, nLocationY);

            nLocationY = m_lblFxM.Location.Y;
            nLocationX = m_lblFxM.Location.X + m_lblFxM.Width + 12;
            m_lblValFxM.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_lblFxM.Location.Y + m_lblFxM.Height + 4;
            nLocationX = m_lblFxM.Location.X;
            m_lblFyM.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_lblFyM.Location.Y;
            nLocationX = m_lblFyM.Location.X + m_lblFyM.Width + 12;
            m_lblValFyM.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_lblFxM.Location.Y;
            // The right column starts at (Width − 174)/2, for example 380 for Width 934. f(mm)
            // shares the Fx row.
            nLocationX = (this.Width - nWidth)/2;
            m_lblFmmM.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_lblFmmM.Location.Y;
            nLocationX = m_lblFmmM.Location.X + m_lblFmmM.Width + 12;
            m_lblValFmmM.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_lblFyM.Location.Y + m_lblFyM.Height + 8;
            nLocationX = m_lblFxM.Location.X;
            m_pbDivider2M.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_pbDivider2M.Location.Y + m_pbDivider2M.Height + 16;
            m_lblFovM.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_lblFovM.Location.Y + m_lblFovM.Height + 8;
            nLocationX = m_lblFovM.Location.X;
            m_lblFovHM.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_lblFovHM.Location.Y;
            nLocationX = m_lblFovHM.Location.X + m_lblFovHM.Width + 12;
            m_lblValFovHM.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_lblFovHM.Location.Y + m_lblFovHM.Height + 8;
            nLocationX = m_lblFovHM.Location.X;
            m_lblFovVM.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_lblFovVM.Location.Y;
            // The vertical-FOV value reuses the horizontal value's X, so the two values line up
            // even if their captions differ in width.
            nLocationX = m_lblValFovHM.Location.X;
            m_lblValFovVM.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_lblFovVM.Location.Y + m_lblFovVM.Height + 8;
            nLocationX = m_lblFovVM.Location.X;
            m_pbDivider3M.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_pbDivider3M.Location.Y + m_pbDivider3M.Height + 16;
            nLocationX = m_pbDivider3M.Location.X;
            m_lblDistortM.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_lblDistortM.Location.Y + m_lblDistortM.Height + 8;
            nLocationX = m_lblDistortM.Location.X;
            m_lblK1M.Location = new Point(nLocationX + 1, nLocationY);

            nLocationY = m_lblK1M.Location.Y;
            nLocationX = m_lblK1M.Location.X + m_lblK1M.Width + 12;
            m_lblValK1M.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_lblK1M.Location.Y + m_lblK1M.Height + 4;
            nLocationX = m_lblDistortM.Location.X;
            m_lblK2M.Location = new Point(nLocationX + 1, nLocationY);

            nLocationY = m_lblK2M.Location.Y;
            nLocationX = m_lblK2M.Location.X + m_lblK2M.Width + 12;
            m_lblValK2M.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_lblK2M.Location.Y + m_lblK2M.Height + 4;
            nLocationX = m_lblDistortM.Location.X;
            m_lblK3M.Location = new Point(nLocationX + 1, nLocationY);

            nLocationY = m_lblK3M.Location.Y;
            nLocationX = m_lblK3M.Location.X + m_lblK3M.Width + 12;
            m_lblValK3M.Location = new Point(nLocationX, nLocationY);

            // P1 and P2 start on the same row as K1, in the right column.
            nLocationY = m_lblDistortM.Location.Y + m_lblDistortM.Height + 8;
            nLocationX = (this.Width - nWidth) / 2;
            m_lblP1M.Location = new Point(nLocationX + 1, nLocationY);

            nLocationY = m_lblP1M.Location.Y;
            nLocationX = m_lblP1M.Location.X + m_lblP1M.Width + 12;
            m_lblValP1M.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_lblP1M.Location.Y + m_lblP1M.Height + 4;
            nLocationX = m_lblP1M.Location.X;
            m_lblP2M.Location = new Point(nLocationX + 1, nLocationY);

            nLocationY = m_lblP2M.Location.Y;
            nLocationX = m_lblP2M.Location.X + m_lblP2M.Width + 12;
            m_lblValP2M.Location = new Point(nLocationX, nLocationY);

            // The divider goes under K3, because the K column has three rows against two for P and
            // is therefore the taller one.
            nLocationY = m_lblK3M.Location.Y + m_lblK3M.Height + 8;
            nLocationX = m_lblK3M.Location.X;
            m_pbDivider4M.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_pbDivider4M.Location.Y + m_pbDivider4M.Height + 16;
            // Each following section heading returns to Fx's X as the left margin.
            nLocationX = m_lblFxM.Location.X;
            m_lblICM.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_lblICM.Location.Y + m_lblICM.Height + 8;
            nLocationX = m_lblICM.Location.X;
            m_lblCxM.Location = new Point(nLocationX + 1, nLocationY);

            nLocationY = m_lblCxM.Location.Y;
            nLocationX = m_lblCxM.Location.X + m_lblCxM.Width + 12;
            m_lblValCxM.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_lblCxM.Location.Y + m_lblCxM.Height + 4;
            nLocationX = m_lblCxM.Location.X;
            m_lblCyM.Location = new Point(nLocationX + 1, nLocationY);

            nLocationY = m_lblCyM.Location.Y;
            nLocationX = m_lblCyM.Location.X + m_lblCyM.Width + 12;
            m_lblValCyM.Location = new Point(nLocationX, nLocationY);

            // This divider gets a 12 px gap instead of the usual 8.
            nLocationY = m_lblCyM.Location.Y + m_lblCyM.Height + 12;
            nLocationX = m_lblCyM.Location.X;
            m_pbDivider5M.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_pbDivider5M.Location.Y + m_pbDivider5M.Height + 16;
            nLocationX = m_lblFxM.Location.X;
            m_lblTranslationM.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_lblTranslationM.Location.Y + m_lblTranslationM.Height + 8;
            nLocationX = m_lblTranslationM.Location.X;
            m_lblXM.Location = new Point(nLocationX + 1, nLocationY);

            nLocationY = m_lblXM.Location.Y;
            nLocationX = m_lblXM.Location.X + m_lblXM.Width + 12;
            m_lblValXM.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_lblXM.Location.Y + m_lblXM.Height + 4;
            nLocationX = m_lblTranslationM.Location.X;
            m_lblYM.Location = new Point(nLocationX + 1, nLocationY);

            nLocationY = m_lblYM.Location.Y;
            nLocationX = m_lblYM.Location.X + m_lblYM.Width + 12;
            m_lblValYM.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_lblYM.Location.Y + m_lblYM.Height + 4;
            nLocationX = m_lblTranslationM.Location.X;
            m_lblZM.Location = new Point(nLocationX + 1, nLocationY);

            nLocationY = m_lblZM.Location.Y;
            nLocationX = m_lblZM.Location.X + m_lblYM.Width + 12;
            m_lblValZM.Location = new Point(nLocationX, nLocationY);

            // The rotation column starts on the X translation row, at P1's X.
            nLocationY = m_lblXM.Location.Y;
            nLocationX = m_lblP1M.Location.X;
            m_lblRXM.Location = new Point(nLocationX + 1, nLocationY);

            nLocationY = m_lblRXM.Location.Y;
            // RX's value sits 16 px right of its caption. RY and RZ reuse that X, so all three
            // rotation values line up.
            nLocationX = m_lblRXM.Location.X + m_lblRXM.Width + 16;
            m_lblValRXM.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_lblRXM.Location.Y + m_lblRXM.Height + 4;
            nLocationX = m_lblRXM.Location.X;
            m_lblRYM.Location = new Point(nLocationX + 1, nLocationY);

            nLocationY = m_lblRYM.Location.Y;
            nLocationX = m_lblValRXM.Location.X;
            m_lblValRYM.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_lblRYM.Location.Y + m_lblRYM.Height + 4;
            nLocationX = m_lblRXM.Location.X;
            m_lblRZM.Location = new Point(nLocationX + 1, nLocationY);

            nLocationY = m_lblRZM.Location.Y;
            nLocationX = m_lblValRXM.Location.X;
            m_lblValRZM.Location = new Point(nLocationX, nLocationY);
            #endregion Lens Distortion - Multi
            #region Lens Distortion - Single
            // Moves m_CtrlBass to the single position, 15 px in from nWidth (X=159).
            nLocationY = this.m_lblCaliHistory.Location.Y + this.m_lblContent.Height + 16;
            nLocationX = nWidth - 15;
            m_CtrlBass.Location = new Point(nLocationX, nLocationY);

            // The single grid has no encoder, focus or zoom rows, so its focal-length heading is
            // first, at (16,16).
            nLocationY = 16;
            nLocationX = 16;
            m_lblFLS.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_lblFLS.Location.Y + m_lblFLS.Height + 8;
            nLocationX = m_lblFLS.Location.X;
            m_lblFxS.Location = new Point(nLocationX + 1, nLocationY);

            nLocationY = m_lblFxS.Location.Y;
            nLocationX = m_lblFxS.Location.X + m_lblFxS.Width + 12;
            m_lblValFxS.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_lblFxS.Location.Y + m_lblFxS.Height + 4;
            nLocationX = m_lblFxS.Location.X;
            m_lblFyS.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_lblFyS.Location.Y;
            nLocationX = m_lblFyS.Location.X + m_lblFyS.Width + 12;
            m_lblValFyS.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_lblFxS.Location.Y;
            nLocationX = (this.Width - nWidth) / 2;
            m_lblFmmS.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_lblFmmS.Location.Y;
            nLocationX = m_lblFmmS.Location.X + m_lblFmmS.Width + 12;
            m_lblValFmmS.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_lblFyS.Location.Y + m_lblFyS.Height + 8;
            nLocationX = m_lblFxS.Location.X;
            m_pbDivider2S.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_pbDivider2S.Location.Y + m_pbDivider2S.Height + 16;
            m_lblFovS.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_lblFovS.Location.Y + m_lblFovS.Height + 8;
            nLocationX = m_lblFovS.Location.X;
            m_lblFovHS.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_lblFovHS.Location.Y;
            nLocationX = m_lblFovHS.Location.X + m_lblFovHS.Width + 12;
            m_lblValFovHS.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_lblFovHS.Location.Y + m_lblFovHS.Height + 8;
            nLocationX = m_lblFovHS.Location.X;
            m_lblFovVS.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_lblFovVS.Location.Y;
            nLocationX = m_lblValFovHS.Location.X;
            m_lblValFovVS.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_lblFovVS.Location.Y + m_lblFovVS.Height + 8;
            nLocationX = m_lblFovVS.Location.X;
            m_pbDivider3S.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_pbDivider3S.Location.Y + m_pbDivider3S.Height + 16;
            nLocationX = m_pbDivider3S.Location.X;
            m_lblDistortS.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_lblDistortS.Location.Y + m_lblDistortS.Height + 8;
            nLocationX = m_lblDistortS.Location.X;
            m_lblK1S.Location = new Point(nLocationX + 1, nLocationY);

            nLocationY = m_lblK1S.Location.Y;
            nLocationX = m_lblK1S.Location.X + m_lblK1S.Width + 12;
            m_lblValK1S.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_lblK1S.Location.Y + m_lblK1S.Height + 4;
            nLocationX = m_lblDistortS.Location.X;
            m_lblK2S.Location = new Point(nLocationX + 1, nLocationY);

            nLocationY = m_lblK2S.Location.Y;
            nLocationX = m_lblK2S.Location.X + m_lblK2S.Width + 12;
            m_lblValK2S.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_lblK2S.Location.Y + m_lblK2S.Height + 4;
            nLocationX = m_lblDistortS.Location.X;
            m_lblK3S.Location = new Point(nLocationX + 1, nLocationY);

            nLocationY = m_lblK3S.Location.Y;
            nLocationX = m_lblK3S.Location.X + m_lblK3S.Width + 12;
            m_lblValK3S.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_lblDistortS.Location.Y + m_lblDistortS.Height + 8;
            nLocationX = (this.Width - nWidth) / 2;
            m_lblP1S.Location = new Point(nLocationX + 1, nLocationY);

            nLocationY = m_lblP1S.Location.Y;
            nLocationX = m_lblP1S.Location.X + m_lblP1S.Width + 12;
            m_lblValP1S.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_lblP1S.Location.Y + m_lblP1S.Height + 4;
            nLocationX = m_lblP1S.Location.X;
            m_lblP2S.Location = new Point(nLocationX + 1, nLocationY);

            nLocationY = m_lblP2S.Location.Y;
            nLocationX = m_lblP2S.Location.X + m_lblP2S.Width + 12;
            m_lblValP2S.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_lblK3S.Location.Y + m_lblK3S.Height + 8;
            nLocationX = m_lblK3S.Location.X;
            m_pbDivider4S.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_pbDivider4S.Location.Y + m_pbDivider4S.Height + 16;
            nLocationX = m_lblFxS.Location.X;
            m_lblICS.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_lblICS.Location.Y + m_lblICS.Height + 8;
            nLocationX = m_lblICS.Location.X;
            m_lblCxS.Location = new Point(nLocationX + 1, nLocationY);

            nLocationY = m_lblCxS.Location.Y;
            nLocationX = m_lblCxS.Location.X + m_lblCxS.Width + 12;
            m_lblValCxS.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_lblCxS.Location.Y + m_lblCxS.Height + 4;
            nLocationX = m_lblCxS.Location.X;
            m_lblCyS.Location = new Point(nLocationX + 1, nLocationY);

            nLocationY = m_lblCyS.Location.Y;
            nLocationX = m_lblCyS.Location.X + m_lblCyS.Width + 12;
            m_lblValCyS.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_lblCyS.Location.Y + m_lblCyS.Height + 12;
            nLocationX = m_lblCyS.Location.X;
            m_pbDivider5S.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_pbDivider5S.Location.Y + m_pbDivider5S.Height + 16;
            nLocationX = m_lblFxS.Location.X;
            m_lblTranslationS.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_lblTranslationS.Location.Y + m_lblTranslationS.Height + 8;
            nLocationX = m_lblTranslationS.Location.X;
            m_lblXS.Location = new Point(nLocationX + 1, nLocationY);

            nLocationY = m_lblXS.Location.Y;
            nLocationX = m_lblXS.Location.X + m_lblXS.Width + 12;
            m_lblValXS.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_lblXS.Location.Y + m_lblXS.Height + 4;
            nLocationX = m_lblTranslationS.Location.X;
            m_lblYS.Location = new Point(nLocationX + 1, nLocationY);

            nLocationY = m_lblYS.Location.Y;
            nLocationX = m_lblYS.Location.X + m_lblYS.Width + 12;
            m_lblValYS.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_lblYS.Location.Y + m_lblYS.Height + 4;
            nLocationX = m_lblTranslationS.Location.X;
            m_lblZS.Location = new Point(nLocationX + 1, nLocationY);

            nLocationY = m_lblZS.Location.Y;
            nLocationX = m_lblZS.Location.X + m_lblYS.Width + 12;
            m_lblValZS.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_lblXS.Location.Y;
            nLocationX = m_lblP1S.Location.X;
            m_lblRXS.Location = new Point(nLocationX + 1, nLocationY);

            nLocationY = m_lblRXS.Location.Y;
            nLocationX = m_lblRXS.Location.X + m_lblRXS.Width + 16;
            m_lblValRXS.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_lblRXS.Location.Y + m_lblRXS.Height + 4;
            nLocationX = m_lblRXS.Location.X;
            m_lblRYS.Location = new Point(nLocationX + 1, nLocationY);

            nLocationY = m_lblRYS.Location.Y;
            nLocationX = m_lblValRXS.Location.X;
            m_lblValRYS.Location = new Point(nLocationX, nLocationY);

            nLocationY = m_lblRYS.Location.Y + m_lblRYS.Height + 4;
            nLocationX = m_lblRXS.Location.X;
            m_lblRZS.Location = new Point(nLocationX + 1, nLocationY);

            nLocationY = m_lblRZS.Location.Y;
            nLocationX = m_lblValRXS.Location.X;
            m_lblValRZS.Location = new Point(nLocationX, nLocationY);
            #endregion Lens Distortion - Single
            #region Multi, Single에서 모두 다 동일하게 적용되는 설정값들
            nLocationY = 6;
            nLocationX = 2;
            // The multi panel height ends 16 px under the last rotation value. For example, a
            // value at Y=500 with Height 20 gives 536. Setting MaximumSize to the same size stops
            // the panel from growing past it.
            m_pnlResultDataMulti.Size = new Size(m_nFileNameBtnW - 1, this.m_lblValRZM.Location.Y + this.m_lblValRZM.Height + 16);
            m_pnlResultDataMulti.MaximumSize = new Size(m_nFileNameBtnW - 1, this.m_lblValRZM.Location.Y + this.m_lblValRZM.Height + 16);
            // Both "copied" labels go at (2,6) within their panels.
            m_lblCopiedM.Location = new Point(nLocationX, nLocationY);

            // The single panel uses a fixed width of 568 and the same height rule based on its own
            // last value. No maximum size is set for it.
            m_pnlResultDataSingle.Size = new Size(568, this.m_lblValRZS.Location.Y + this.m_lblValRZS.Height + 16);
            m_lblCopiedS.Location = new Point(nLocationX, nLocationY);
            #endregion Multi, Single에서 모두 다 동일하게 적용되는 설정값들
            #region FocusMapping
            // The focus mapping header: the input caption sits at (16,12), with the encoder
            // caption 16 px to its right.
            nLocationX = 16;
            nLocationY = 12;
            m_lblInputFocus.Location = new Point(nLocationX, nLocationY);

            nLocationX = m_lblInputFocus.Location.X + m_lblInputFocus.Width + 16;
            m_lblEncoderFMapping.Location = new Point(nLocationX, nLocationY);
            #endregion FocusMapping

            TopMost = false;
        }
        /// <summary>
        /// Has no body. OnResize calls it after setRightPanel, so the call has no effect.
        /// </summary>
        private void setLeftPanel()
        {
        }
        /// <summary>
        /// Draws one row per entry of m_lsMappingTbl, with its input text under the input caption
        /// and its mapping text under the encoder caption. Rows start 16 px below the caption and
        /// are 32 px apart. With an empty list nothing is drawn and only the panel sizes are set.
        /// </summary>
        private void M_pnlFocusMapping_Paint(object sender, PaintEventArgs e)
        {
            int nLocationX = 0, nLocationY = 0;
            // Families[0] assumes the private font collection has at least one family loaded.
            Font fontFileName = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            Pen pnDiv;
            Brush sbDiv = new SolidBrush(ColorTranslator.FromHtml("#D5E2F2"));
            Rectangle rt = new Rectangle();

            StringFormat strFormat = new StringFormat();
            strFormat.FormatFlags = StringFormatFlags.NoWrap;
            strFormat.Trimming = StringTrimming.EllipsisCharacter;
            // Each cell is 150x16 on a single line. Text that is too long is cut with an ellipsis
            // and centered vertically.
            strFormat.LineAlignment = StringAlignment.Center;

            nLocationY = m_lblInputFocus.Location.Y + m_lblInputFocus.Height + 16;
            for (int i = 0; i < Program.m_ctrl.m_lsMappingTbl.Count; i++)
            {
                string sText = Program.m_ctrl.m_lsMappingTbl[i].m_lblInput.Text;
                rt = new Rectangle(m_lblInputFocus.Location.X, nLocationY, 150, 16);
                e.Graphics.DrawString(sText, fontFileName, sbDiv, rt, strFormat);

                sText = Program.m_ctrl.m_lsMappingTbl[i].m_lblMapping.Text;
                // The mapping cell is drawn 2 px higher than the input cell on the same row.
                rt = new Rectangle(m_lblEncoderFMapping.Location.X, nLocationY - 2, 150, 16);
                e.Graphics.DrawString(sText, fontFileName, sbDiv, rt, strFormat);

                nLocationY += 32;
            }

            // The maximum height follows the last row. For example, a caption at Y=12 with Height
            // 20 and three rows gives 48 + 3×32 = 144. Width stays at m_nFileNameBtnW.
            m_pnlFocusMapping.MaximumSize = new Size(m_nFileNameBtnW, nLocationY);
            m_pnlFocusMapping.MinimumSize = new Size(m_nFileNameBtnW, 0);
        }

        /// <summary>
        /// Draws a rounded frame around the selected label: a left half-circle arc, a 4 px bar
        /// above the label, and a right half-circle arc beyond the copy icon. Its color follows
        /// m_enRhLblStatus.
        /// </summary>
        private void M_pnlResultDataMulti_Paint(object sender, PaintEventArgs e)
        {
            int nLocationX = 0, nLocationY = 0;
            Font fontFileName = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            Pen pnDiv;
            Brush sbDiv;
            Rectangle rt = new Rectangle();

            StringFormat strFormat = new StringFormat();
            strFormat.FormatFlags = StringFormatFlags.NoWrap;
            strFormat.Trimming = StringTrimming.EllipsisCharacter;
            strFormat.LineAlignment = StringAlignment.Center;
            
            // Nothing is drawn until a hover or leave handler has stored a sender. That sender
            // must be a Label for the cast to succeed.
            if (m_objSelected == null) return;
            Label lbl = (Label)m_objSelected;
            nLocationX = lbl.Location.X;
            nLocationY = lbl.Location.Y;
            string stringForCopy = lbl.Text;

            // Norm and any unlisted status use the panel background, which paints over an earlier
            // highlight. Hover and Press use their own colors.
            switch (m_enRhLblStatus)
            {
                case EnComponetStatus.Norm:
                    // The 12 px pen width makes each half arc a thick stroke, not a thin outline.
                    pnDiv = new Pen((Brush)new SolidBrush(ColorTranslator.FromHtml(m_sRhDataColorBackgroundM)), 12);
                    sbDiv = new SolidBrush(ColorTranslator.FromHtml(m_sRhDataColorBackgroundM));
                    break;
                case EnComponetStatus.Hover:
                    pnDiv = new Pen((Brush)new SolidBrush(ColorTranslator.FromHtml(m_sRhColorHoverM)), 12);
                    sbDiv = new SolidBrush(ColorTranslator.FromHtml(m_sRhColorHoverM));
                    break;
                case EnComponetStatus.Press:
                    pnDiv = new Pen((Brush)new SolidBrush(ColorTranslator.FromHtml(m_sColorSelectedM)), 12);
                    sbDiv = new SolidBrush(ColorTranslator.FromHtml(m_sColorSelectedM));
                    break;
                default:
                    pnDiv = new Pen((Brush)new SolidBrush(ColorTranslator.FromHtml(m_sRhDataColorBackgroundM)), 12);
                    sbDiv = new SolidBrush(ColorTranslator.FromHtml(m_sRhDataColorBackgroundM));
                    break;
            }   

            // The left cap's box starts 3 px left of and 2 px below the label's corner; a label at
            // (100,50) gives a box at (97,52). Sweeping 180° from 90° draws the left half of the
            // ellipse.
            rt = new Rectangle(nLocationX - 3, nLocationY + 2, 12, 13);
            e.Graphics.DrawArc(pnDiv, rt, 90, 180);

            // The top bar spans the label plus the copy icon, minus 2. A label Width of 80 and an
            // icon Width of 15 give a 93 px bar, 4 px above the label.
            rt = new Rectangle(nLocationX + 2, nLocationY - 4, lbl.Width + m_pbCopyM.Width - 2, 4);
            e.Graphics.FillRectangle(sbDiv, rt);

            // The right cap starts 13 px past the label's right edge, so a label at Left 100 with
            // Width 80 gives X=193. Sweeping 180° from 270° draws the right half.
            rt = new Rectangle(lbl.Left + lbl.Width + 12 + 1, nLocationY + 4 - 2, 11, 13);
            e.Graphics.DrawArc(pnDiv, rt, 270, 180);
        }
    }
}
