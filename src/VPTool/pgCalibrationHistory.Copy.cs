/*
 * Supports copying calibration result values from the history form: hovering a value label
 * highlights it, places a copy icon at its right edge and stores its text in m_sCopyData. Clicking
 * then puts that text on the clipboard from a separate STA thread and shows a "copied" panel near
 * the mouse pointer. m_bReviewMulti chooses which of two parallel label sets (names ending in M or
 * S) each method works on, so the reset, icon and hover code always act on the same mode. Every
 * hover handler calls resetTextBoxColor before highlighting, so at most one value label in the
 * active set keeps the hover colour.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.Threading;
using Emgu.CV;
using Emgu.CV.CvEnum;
using Emgu.CV.Structure;
using System.Windows.Forms.DataVisualization.Charting;

namespace VPTool
{
    public partial class pgCalibrationHistory : Form
    {
        #region Method
        /// <summary>
        /// result data
        /// </summary>
        private void resetTextBoxColor()
        {
            // Only the label set of the current mode is reset; labels of the other mode keep
            // whatever colours they had, which does not matter while that set is not in use.
            if (m_bReviewMulti)
            {
                m_lblValXM.BackColor = ColorTranslator.FromHtml(m_sRhDataColorBackgroundM);
                m_lblValYM.BackColor = ColorTranslator.FromHtml(m_sRhDataColorBackgroundM);
                m_lblValZM.BackColor = ColorTranslator.FromHtml(m_sRhDataColorBackgroundM);
                m_lblValRXM.BackColor = ColorTranslator.FromHtml(m_sRhDataColorBackgroundM);
                m_lblValRYM.BackColor = ColorTranslator.FromHtml(m_sRhDataColorBackgroundM);
                m_lblValRZM.BackColor = ColorTranslator.FromHtml(m_sRhDataColorBackgroundM);

                // The second group of value labels gets the same background string as the first
                // group, so every label in the multi panel looks alike when nothing is hovered.
                m_lblValFxM.BackColor = ColorTranslator.FromHtml(m_sRhDataColorBackgroundM);
                m_lblValFyM.BackColor = ColorTranslator.FromHtml(m_sRhDataColorBackgroundM);
                m_lblValFmmM.BackColor = ColorTranslator.FromHtml(m_sRhDataColorBackgroundM);
                m_lblValCxM.BackColor = ColorTranslator.FromHtml(m_sRhDataColorBackgroundM);
                m_lblValCyM.BackColor = ColorTranslator.FromHtml(m_sRhDataColorBackgroundM);
                m_lblValK1M.BackColor = ColorTranslator.FromHtml(m_sRhDataColorBackgroundM);
                m_lblValK2M.BackColor = ColorTranslator.FromHtml(m_sRhDataColorBackgroundM);
                m_lblValK3M.BackColor = ColorTranslator.FromHtml(m_sRhDataColorBackgroundM);
                m_lblValP1M.BackColor = ColorTranslator.FromHtml(m_sRhDataColorBackgroundM);
                m_lblValP2M.BackColor = ColorTranslator.FromHtml(m_sRhDataColorBackgroundM);

                // The FovH and FovV labels are reset as well, so a highlight left on either of
                // them is cleared by the next hover.
                m_lblValFovHM.BackColor = ColorTranslator.FromHtml(m_sRhDataColorBackgroundM);
                m_lblValFovVM.BackColor = ColorTranslator.FromHtml(m_sRhDataColorBackgroundM);
            }
            else
            {
                // Single mode works the same way but uses the S labels and its own background
                // colour string, m_sRhDataColorBackgroundS.
                m_lblValXS.BackColor = ColorTranslator.FromHtml(m_sRhDataColorBackgroundS);
                m_lblValYS.BackColor = ColorTranslator.FromHtml(m_sRhDataColorBackgroundS);
                m_lblValZS.BackColor = ColorTranslator.FromHtml(m_sRhDataColorBackgroundS);
                m_lblValRXS.BackColor = ColorTranslator.FromHtml(m_sRhDataColorBackgroundS);
                m_lblValRYS.BackColor = ColorTranslator.FromHtml(m_sRhDataColorBackgroundS);
                m_lblValRZS.BackColor = ColorTranslator.FromHtml(m_sRhDataColorBackgroundS);

                m_lblValFxS.BackColor = ColorTranslator.FromHtml(m_sRhDataColorBackgroundS);
                m_lblValFyS.BackColor = ColorTranslator.FromHtml(m_sRhDataColorBackgroundS);
                m_lblValFmmS.BackColor = ColorTranslator.FromHtml(m_sRhDataColorBackgroundS);
                m_lblValCxS.BackColor = ColorTranslator.FromHtml(m_sRhDataColorBackgroundS);
                m_lblValCyS.BackColor = ColorTranslator.FromHtml(m_sRhDataColorBackgroundS);
                m_lblValK1S.BackColor = ColorTranslator.FromHtml(m_sRhDataColorBackgroundS);
                m_lblValK2S.BackColor = ColorTranslator.FromHtml(m_sRhDataColorBackgroundS);
                m_lblValK3S.BackColor = ColorTranslator.FromHtml(m_sRhDataColorBackgroundS);
                m_lblValP1S.BackColor = ColorTranslator.FromHtml(m_sRhDataColorBackgroundS);
                m_lblValP2S.BackColor = ColorTranslator.FromHtml(m_sRhDataColorBackgroundS);

                m_lblValFovHS.BackColor = ColorTranslator.FromHtml(m_sRhDataColorBackgroundS);
                m_lblValFovVS.BackColor = ColorTranslator.FromHtml(m_sRhDataColorBackgroundS);
            }
        }

        /// <summary>
        /// Restores every label in m_lsLblFiles to the file-list background colour, clearing any
        /// highlight on the file-list labels.
        /// </summary>
        private void resetLfLblColor()
        {
            // If m_lsLblFiles is empty the loop does not run and nothing changes.
            for (int i = 0; i < m_lsLblFiles.Count; i++)
            {
                m_lsLblFiles[i].BackColor = ColorTranslator.FromHtml(m_sLfColorBackground);
            }
        }

        /// <summary>
        /// copy img
        /// </summary>
        private void ControlCopyImg(bool bShow, int nX = 0, int nY = 0)
        {
            // Shows or hides the copy icon of the active mode. nX and nY are the point where the
            // icon should sit, normally the top-right corner of the hovered label.
            if (m_bReviewMulti)
            {
                // Visibility is set first in both branches; the z-order and geometry changes below
                // apply to the icon in its new state.
                m_pbCopyM.Visible = bShow;
                if (bShow)
                {
                    m_pbCopyM.BringToFront();
                    // The icon is as wide as the Cx label is tall and 4 px taller. Example: with a
                    // label height of 20 the icon is 20 by 24.
                    m_pbCopyM.Size = new Size(m_lblValCxM.Height, m_lblValCxM.Height + 4);
                    // Moving the icon up 4 px makes its bottom edge line up with the label's
                    // bottom. Example: label top at Y 100 and height 20 gives an icon from Y 96 to
                    // Y 120.
                    m_pbCopyM.Location = new Point(nX, nY - 4);
                }
                else
                {
                    // When hidden, the icon is also sent behind its siblings, so it cannot cover a
                    // label if it is shown again before being brought forward.
                    m_pbCopyM.SendToBack();
                }
            }
            else
            {
                m_pbCopyS.Visible = bShow;
                if (bShow)
                {
                    m_pbCopyS.BringToFront();
                    m_pbCopyS.Size = new Size(m_lblValCxS.Height, m_lblValCxS.Height + 4);
                    m_pbCopyS.Location = new Point(nX, nY - 4);
                }
                else
                {
                    m_pbCopyS.SendToBack();
                }
            }
        }
        #endregion

        #region Function
        /// <summary>
        /// copy result data 
        /// </summary>
        private void copyPaste()
        {
            // The copy runs on its own worker thread. An exception that escaped here, for example
            // because another process holds the clipboard, would end the process. It is swallowed
            // instead, and that copy is then lost without any notice.
            try
            {
                // m_sCopyData stays null until a value label has been hovered or clicked, and
                // Clipboard.SetData rejects a null value.
                if (m_sCopyData != null)
                    Clipboard.SetData(DataFormats.Text, m_sCopyData);
            }
            catch
            {

            }
        }
        #endregion

        #region Event
        /// <summary>
        /// copy click
        /// </summary>
        private void M_pbCopy_MouseClick(object sender, MouseEventArgs e)
        {
            // Clicks from a control that is not a Label, such as the copy icon, leave m_sCopyData
            // at the text stored by the latest hover handler. A Label sender replaces it with its
            // own text.
            Label lblSender = sender as Label;
            if (lblSender != null)
                m_sCopyData = lblSender.Text;

            // The clipboard needs a single-threaded apartment (STA) thread, so the copy runs on a
            // new thread marked STA. That way it works whatever apartment the event thread is in.
            // The thread reads m_sCopyData when it runs, so it copies the value clicked.
            Thread t = new Thread(copyPaste);
            // The apartment state has to be set before Start; .NET throws if it is changed once
            // the thread has started.
            t.SetApartmentState(ApartmentState.STA);
            // The thread is not joined, so the panel placement below runs while the copy may still
            // be in progress.
            t.Start();

            // Places the "copied" notice of the active mode next to the pointer. Cursor.Position
            // is in screen coordinates, and subtracting the form's Left and Top turns it into an
            // offset from the form's outer corner.
            if (m_bReviewMulti)
            {
                // If the pointer is within 10 px of the bottom of m_CtrlBass, or below it, the
                // notice goes above the pointer; otherwise it goes below. Example: bottom at 500
                // and pointer Y 495 gives 5 < 10, so the notice is above. Horizontally it is
                // centred on the pointer plus 4 px: pointer X 600, Left 100 and label width 60
                // give 600 - 100 - 30 + 4 = 474.
                if (m_CtrlBass.Location.Y + m_CtrlBass.Height - System.Windows.Forms.Cursor.Position.Y < 10)
                    m_pnlCopiedM.Location = new Point(System.Windows.Forms.Cursor.Position.X - Left - m_lblCopiedM.Width / 2 + 4, System.Windows.Forms.Cursor.Position.Y - Top - Cursor.Size.Height - 12);
                else
                    m_pnlCopiedM.Location = new Point(System.Windows.Forms.Cursor.Position.X - Left - m_lblCopiedM.Width / 2 + 4, System.Windows.Forms.Cursor.Position.Y - Top + Cursor.Size.Height / 2 + 4);
                // Brought to the front before being made visible, so the notice appears on top of
                // the value labels rather than behind them.
                m_pnlCopiedM.BringToFront();
                m_pnlCopiedM.Visible = true;
            }
            else
            {
                // Same placement rule for the single-mode notice, using the width of m_lblCopiedS
                // to centre it.
                if (m_CtrlBass.Location.Y + m_CtrlBass.Height - System.Windows.Forms.Cursor.Position.Y < 10)
                    m_pnlCopiedS.Location = new Point(System.Windows.Forms.Cursor.Position.X - Left - m_lblCopiedS.Width / 2 + 4, System.Windows.Forms.Cursor.Position.Y - Top - Cursor.Size.Height - 12);
                else
                    m_pnlCopiedS.Location = new Point(System.Windows.Forms.Cursor.Position.X - Left - m_lblCopiedS.Width / 2 + 4, System.Windows.Forms.Cursor.Position.Y - Top + Cursor.Size.Height / 2 + 4);
                m_pnlCopiedS.BringToFront();
                m_pnlCopiedS.Visible = true;
            }
            // These record that the notice is showing and the time it appeared, so its display
            // time can be measured from m_dtShowCopied.
            m_bShowCopied = true;
            m_dtShowCopied = DateTime.Now;
        }

        /// <summary>
        /// result data control mouse hover
        /// </summary>
        private void M_lblValX_MouseHover(object sender, EventArgs e)
        {
            // Hover handlers follow one sequence: set the hover state, clear old highlights,
            // remember the sender, place the copy icon, store the label text for copying, then
            // colour the label and icon and repaint the panel.
            m_enRhLblStatus = EnComponetStatus.Hover;
            // Resetting first matters: without it, the label hovered before would stay highlighted
            // next to the new one.
            resetTextBoxColor();
            m_bRhHover = true;
            // m_objSelected keeps the control that raised the event, which can differ from the M
            // or S label used below if one handler is wired to both sets.
            m_objSelected = sender;

            if (m_bReviewMulti)
            {
                // m_ptRhHover keeps the hovered label's top-left corner in its parent's
                // coordinates.
                m_ptRhHover = new Point(m_lblValXM.Location.X, m_lblValXM.Location.Y);
                // The icon's left edge is placed at the label's right edge, at the label's top.
                // Example: a label at X 120 with width 80 puts the icon at X 200.
                ControlCopyImg(true, m_lblValXM.Location.X + m_lblValXM.Width, m_lblValXM.Location.Y);

                // Storing the text on hover is what lets a later click on the copy icon copy this
                // value, since the icon is not a Label.
                m_sCopyData = m_lblValXM.Text;

                m_lblValXM.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverM);
                // The label and the icon get the same hover colour, so together they look like one
                // highlighted area.
                m_pbCopyM.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverM);
                // Invalidating the panel asks for a repaint so the new colours and icon show up
                // immediately.
                m_pnlResultDataMulti.Invalidate();
            }
            else
            {
                // Single mode repeats the same steps with the S label, the S icon and the
                // single-mode hover colour.
                m_ptRhHover = new Point(m_lblValXS.Location.X, m_lblValXS.Location.Y);
                ControlCopyImg(true, m_lblValXS.Location.X + m_lblValXS.Width, m_lblValXS.Location.Y);

                m_sCopyData = m_lblValXS.Text;

                m_lblValXS.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverS);
                m_pbCopyS.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverS);
                m_pnlResultDataSingle.Invalidate();
            }
        }

        private void M_lblValY_MouseHover(object sender, EventArgs e)
        {
            m_enRhLblStatus = EnComponetStatus.Hover;
            // Unlike the X handler, this one also invalidates the whole form before resetting the
            // colours.
            this.Invalidate();
            resetTextBoxColor();
            m_bRhHover = true;
            m_objSelected = sender;

            if (m_bReviewMulti)
            {
                m_ptRhHover = new Point(m_lblValYM.Location.X, m_lblValYM.Location.Y);
                // Example: a Y label at X 120, Y 40 with width 80 puts the icon at (200, 36) once
                // ControlCopyImg subtracts its 4 px.
                ControlCopyImg(true, m_lblValYM.Location.X + m_lblValYM.Width, m_lblValYM.Location.Y);

                // The text is copied as displayed, with the label's formatting, not as the
                // underlying number.
                m_sCopyData = m_lblValYM.Text;

                m_lblValYM.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverM);
                m_pbCopyM.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverM);
                m_pnlResultDataMulti.Invalidate();
            }
            else
            {
                m_ptRhHover = new Point(m_lblValYS.Location.X, m_lblValYS.Location.Y);
                // Single-mode Y uses the same layout; the icon height still comes from the Cx
                // label in ControlCopyImg.
                ControlCopyImg(true, m_lblValYS.Location.X + m_lblValYS.Width, m_lblValYS.Location.Y);

                m_sCopyData = m_lblValYS.Text;

                m_lblValYS.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverS);
                m_pbCopyS.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverS);
                m_pnlResultDataSingle.Invalidate();
            }
        }

        private void M_lblValZ_MouseHover(object sender, EventArgs e)
        {
            m_enRhLblStatus = EnComponetStatus.Hover;
            this.Invalidate();
            resetTextBoxColor();
            m_bRhHover = true;
            m_objSelected = sender;

            if (m_bReviewMulti)
            {
                m_ptRhHover = new Point(m_lblValZM.Location.X, m_lblValZM.Location.Y);
                // The icon is moved here, not duplicated: only one copy icon per mode exists, so
                // hovering Z takes it away from the label hovered before.
                ControlCopyImg(true, m_lblValZM.Location.X + m_lblValZM.Width, m_lblValZM.Location.Y);

                m_sCopyData = m_lblValZM.Text;

                m_lblValZM.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverM);
                m_pbCopyM.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverM);
                m_pnlResultDataMulti.Invalidate();
            }
            else
            {
                m_ptRhHover = new Point(m_lblValZS.Location.X, m_lblValZS.Location.Y);
                // In single mode the Z icon lands at the right edge of the S label, whatever the M
                // labels' layout is.
                ControlCopyImg(true, m_lblValZS.Location.X + m_lblValZS.Width, m_lblValZS.Location.Y);

                m_sCopyData = m_lblValZS.Text;

                m_lblValZS.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverS);
                m_pbCopyS.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverS);
                m_pnlResultDataSingle.Invalidate();
            }
        }

        private void M_lblValRX_MouseHover(object sender, EventArgs e)
        {
            m_enRhLblStatus = EnComponetStatus.Hover;
            this.Invalidate();
            resetTextBoxColor();
            m_bRhHover = true;
            m_objSelected = sender;

            if (m_bReviewMulti)
            {
                m_ptRhHover = new Point(m_lblValRXM.Location.X, m_lblValRXM.Location.Y);
                // The RX handler follows the same pattern, so the icon follows the pointer from
                // label to label.
                ControlCopyImg(true, m_lblValRXM.Location.X + m_lblValRXM.Width, m_lblValRXM.Location.Y);

                m_sCopyData = m_lblValRXM.Text;

                m_lblValRXM.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverM);
                m_pbCopyM.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverM);
                m_pnlResultDataMulti.Invalidate();
            }
            else
            {
                m_ptRhHover = new Point(m_lblValRXS.Location.X, m_lblValRXS.Location.Y);
                // The single-mode RX icon is placed the same way, from the S label's own location
                // and width.
                ControlCopyImg(true, m_lblValRXS.Location.X + m_lblValRXS.Width, m_lblValRXS.Location.Y);

                m_sCopyData = m_lblValRXS.Text;

                m_lblValRXS.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverS);
                m_pbCopyS.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverS);
                m_pnlResultDataSingle.Invalidate();
            }
        }

        private void M_lblValRY_MouseHover(object sender, EventArgs e)
        {
            m_enRhLblStatus = EnComponetStatus.Hover;
            this.Invalidate();
            resetTextBoxColor();
            m_bRhHover = true;
            m_objSelected = sender;

            if (m_bReviewMulti)
            {
                m_ptRhHover = new Point(m_lblValRYM.Location.X, m_lblValRYM.Location.Y);
                // RY stores its position, moves the icon and overwrites m_sCopyData, so a click
                // copies the value hovered last.
                ControlCopyImg(true, m_lblValRYM.Location.X + m_lblValRYM.Width, m_lblValRYM.Location.Y);

                m_sCopyData = m_lblValRYM.Text;

                m_lblValRYM.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverM);
                m_pbCopyM.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverM);
                m_pnlResultDataMulti.Invalidate();
            }
            else
            {
                m_ptRhHover = new Point(m_lblValRYS.Location.X, m_lblValRYS.Location.Y);
                ControlCopyImg(true, m_lblValRYS.Location.X + m_lblValRYS.Width, m_lblValRYS.Location.Y);

                m_sCopyData = m_lblValRYS.Text;

                m_lblValRYS.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverS);
                m_pbCopyS.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverS);
                m_pnlResultDataSingle.Invalidate();
            }
        }

        private void M_lblValRZ_MouseHover(object sender, EventArgs e)
        {
            m_enRhLblStatus = EnComponetStatus.Hover;
            this.Invalidate();
            resetTextBoxColor();
            m_bRhHover = true;
            m_objSelected = sender;

            if (m_bReviewMulti)
            {
                // For RZ the icon's colour is set before the label's; both are set before the
                // repaint, so the order makes no visible difference.
                m_ptRhHover = new Point(m_lblValRZM.Location.X, m_lblValRZM.Location.Y);
                ControlCopyImg(true, m_lblValRZM.Location.X + m_lblValRZM.Width, m_lblValRZM.Location.Y);

                m_sCopyData = m_lblValRZM.Text;

                m_pbCopyM.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverM);
                m_lblValRZM.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverM);
                m_pnlResultDataMulti.Invalidate();
            }
            else
            {
                m_ptRhHover = new Point(m_lblValRZS.Location.X, m_lblValRZS.Location.Y);
                ControlCopyImg(true, m_lblValRZS.Location.X + m_lblValRZS.Width, m_lblValRZS.Location.Y);

                m_sCopyData = m_lblValRZS.Text;

                m_lblValRZS.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverS);
                m_pbCopyS.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverS);
                m_pnlResultDataSingle.Invalidate();
            }
        }

        private void M_lblValFx_MouseHover(object sender, EventArgs e)
        {
            m_enRhLblStatus = EnComponetStatus.Hover;
            this.Invalidate();
            resetTextBoxColor();
            m_bRhHover = true;
            m_objSelected = sender;

            if (m_bReviewMulti)
            {
                m_ptRhHover = new Point(m_lblValFxM.Location.X, m_lblValFxM.Location.Y);
                // The Fx icon placement uses this label's width, so labels of different widths
                // still get the icon flush against their right edge.
                ControlCopyImg(true, m_lblValFxM.Location.X + m_lblValFxM.Width, m_lblValFxM.Location.Y);

                m_sCopyData = m_lblValFxM.Text;

                m_lblValFxM.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverM);
                m_pbCopyM.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverM);
                m_pnlResultDataMulti.Invalidate();
            }
            else
            {
                m_ptRhHover = new Point(m_lblValFxS.Location.X, m_lblValFxS.Location.Y);
                // Single-mode Fx follows the same steps with its S label.
                ControlCopyImg(true, m_lblValFxS.Location.X + m_lblValFxS.Width, m_lblValFxS.Location.Y);

                m_sCopyData = m_lblValFxS.Text;

                m_lblValFxS.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverS);
                m_pbCopyS.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverS);
                m_pnlResultDataSingle.Invalidate();
            }
        }

        private void M_lblValFy_MouseHover(object sender, EventArgs e)
        {
            m_enRhLblStatus = EnComponetStatus.Hover;
            this.Invalidate();
            resetTextBoxColor();
            m_bRhHover = true;
            m_objSelected = sender;

            if (m_bReviewMulti)
            {
                m_ptRhHover = new Point(m_lblValFyM.Location.X, m_lblValFyM.Location.Y);
                // Fy repeats the steps; the earlier reset makes sure no other label in this set
                // keeps the hover colour.
                ControlCopyImg(true, m_lblValFyM.Location.X + m_lblValFyM.Width, m_lblValFyM.Location.Y);

                m_sCopyData = m_lblValFyM.Text;

                m_lblValFyM.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverM);
                m_pbCopyM.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverM);
                m_pnlResultDataMulti.Invalidate();
            }
            else
            {
                m_ptRhHover = new Point(m_lblValFyS.Location.X, m_lblValFyS.Location.Y);
                ControlCopyImg(true, m_lblValFyS.Location.X + m_lblValFyS.Width, m_lblValFyS.Location.Y);

                m_sCopyData = m_lblValFyS.Text;

                m_lblValFyS.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverS);
                m_pbCopyS.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverS);
                m_pnlResultDataSingle.Invalidate();
            }
        }

        private void M_lblValCx_MouseHover(object sender, EventArgs e)
        {
            m_enRhLblStatus = EnComponetStatus.Hover;
            this.Invalidate();
            resetTextBoxColor();
            m_bRhHover = true;
            m_objSelected = sender;

            if (m_bReviewMulti)
            {
                m_ptRhHover = new Point(m_lblValCxM.Location.X, m_lblValCxM.Location.Y);
                // For Cx the icon is placed beside the label whose height also sets the icon's
                // size in ControlCopyImg.
                ControlCopyImg(true, m_lblValCxM.Location.X + m_lblValCxM.Width, m_lblValCxM.Location.Y);

                m_sCopyData = m_lblValCxM.Text;

                m_lblValCxM.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverM);
                m_pbCopyM.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverM);
                m_pnlResultDataMulti.Invalidate();
            }
            else
            {
                m_ptRhHover = new Point(m_lblValCxS.Location.X, m_lblValCxS.Location.Y);
                ControlCopyImg(true, m_lblValCxS.Location.X + m_lblValCxS.Width, m_lblValCxS.Location.Y);

                m_sCopyData = m_lblValCxS.Text;

                m_lblValCxS.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverS);
                m_pbCopyS.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverS);
                m_pnlResultDataSingle.Invalidate();
            }
        }

        private void M_lblValCy_MouseHover(object sender, EventArgs e)
        {
            m_enRhLblStatus = EnComponetStatus.Hover;
            this.Invalidate();
            resetTextBoxColor();
            m_bRhHover = true;
            m_objSelected = sender;

            if (m_bReviewMulti)
            {
                m_ptRhHover = new Point(m_lblValCyM.Location.X, m_lblValCyM.Location.Y);
                // The Cy icon sits at the label's top-right corner, shifted up 4 px by
                // ControlCopyImg.
                ControlCopyImg(true, m_lblValCyM.Location.X + m_lblValCyM.Width, m_lblValCyM.Location.Y);

                m_sCopyData = m_lblValCyM.Text;

                m_lblValCyM.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverM);
                m_pbCopyM.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverM);
                m_pnlResultDataMulti.Invalidate();
            }
            else
            {
                m_ptRhHover = new Point(m_lblValCyS.Location.X, m_lblValCyS.Location.Y);
                ControlCopyImg(true, m_lblValCyS.Location.X + m_lblValCyS.Width, m_lblValCyS.Location.Y);

                m_sCopyData = m_lblValCyS.Text;

                m_lblValCyS.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverS);
                m_pbCopyS.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverS);
                m_pnlResultDataSingle.Invalidate();
            }
        }

        private void M_lblValK1_MouseHover(object sender, EventArgs e)
        {
            m_enRhLblStatus = EnComponetStatus.Hover;
            this.Invalidate();
            resetTextBoxColor();
            m_bRhHover = true;
            m_objSelected = sender;

            if (m_bReviewMulti)
            {
                m_ptRhHover = new Point(m_lblValK1M.Location.X, m_lblValK1M.Location.Y);
                // K1 follows the same pattern; hovering it makes its text the next value the copy
                // icon will put on the clipboard.
                ControlCopyImg(true, m_lblValK1M.Location.X + m_lblValK1M.Width, m_lblValK1M.Location.Y);

                m_sCopyData = m_lblValK1M.Text;

                m_lblValK1M.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverM);
                m_pbCopyM.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverM);
                m_pnlResultDataMulti.Invalidate();
            }
            else
            {
                m_ptRhHover = new Point(m_lblValK1S.Location.X, m_lblValK1S.Location.Y);
                ControlCopyImg(true, m_lblValK1S.Location.X + m_lblValK1S.Width, m_lblValK1S.Location.Y);

                m_sCopyData = m_lblValK1S.Text;

                m_lblValK1S.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverS);
                m_pbCopyS.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverS);
                m_pnlResultDataSingle.Invalidate();
            }
        }

        private void M_lblValK2_MouseHover(object sender, EventArgs e)
        {
            m_enRhLblStatus = EnComponetStatus.Hover;
            this.Invalidate();
            resetTextBoxColor();
            m_bRhHover = true;
            m_objSelected = sender;

            if (m_bReviewMulti)
            {
                m_ptRhHover = new Point(m_lblValK2M.Location.X, m_lblValK2M.Location.Y);
                // K2 moves the single copy icon to its own right edge.
                ControlCopyImg(true, m_lblValK2M.Location.X + m_lblValK2M.Width, m_lblValK2M.Location.Y);

                m_sCopyData = m_lblValK2M.Text;

                m_lblValK2M.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverM);
                m_pbCopyM.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverM);
                m_pnlResultDataMulti.Invalidate();
            }
            else
            {
                m_ptRhHover = new Point(m_lblValK2S.Location.X, m_lblValK2S.Location.Y);
                ControlCopyImg(true, m_lblValK2S.Location.X + m_lblValK2S.Width, m_lblValK2S.Location.Y);

                m_sCopyData = m_lblValK2S.Text;

                m_lblValK2S.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverS);
                m_pbCopyS.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverS);
                m_pnlResultDataSingle.Invalidate();
            }
        }

        private void M_lblValK3_MouseHover(object sender, EventArgs e)
        {
            m_enRhLblStatus = EnComponetStatus.Hover;
            this.Invalidate();
            resetTextBoxColor();
            m_bRhHover = true;
            m_objSelected = sender;

            if (m_bReviewMulti)
            {
                m_ptRhHover = new Point(m_lblValK3M.Location.X, m_lblValK3M.Location.Y);
                // K3 uses the same placement rule as the other value labels.
                ControlCopyImg(true, m_lblValK3M.Location.X + m_lblValK3M.Width, m_lblValK3M.Location.Y);

                m_sCopyData = m_lblValK3M.Text;

                m_lblValK3M.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverM);
                m_pbCopyM.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverM);
                m_pnlResultDataMulti.Invalidate();
            }
            else
            {
                m_ptRhHover = new Point(m_lblValK3S.Location.X, m_lblValK3S.Location.Y);
                ControlCopyImg(true, m_lblValK3S.Location.X + m_lblValK3S.Width, m_lblValK3S.Location.Y);

                m_sCopyData = m_lblValK3S.Text;

                m_lblValK3S.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverS);
                m_pbCopyS.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverS);
                m_pnlResultDataSingle.Invalidate();
            }
        }

        private void M_lblValP1_MouseHover(object sender, EventArgs e)
        {
            m_enRhLblStatus = EnComponetStatus.Hover;
            this.Invalidate();
            resetTextBoxColor();
            m_bRhHover = true;
            m_objSelected = sender;

            if (m_bReviewMulti)
            {
                m_ptRhHover = new Point(m_lblValP1M.Location.X, m_lblValP1M.Location.Y);
                // P1 overwrites m_sCopyData, so the value stored by the label hovered before is
                // replaced.
                ControlCopyImg(true, m_lblValP1M.Location.X + m_lblValP1M.Width, m_lblValP1M.Location.Y);

                m_sCopyData = m_lblValP1M.Text;

                m_lblValP1M.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverM);
                m_pbCopyM.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverM);
                m_pnlResultDataMulti.Invalidate();
            }
            else
            {
                m_ptRhHover = new Point(m_lblValP1S.Location.X, m_lblValP1S.Location.Y);
                ControlCopyImg(true, m_lblValP1S.Location.X + m_lblValP1S.Width, m_lblValP1S.Location.Y);

                m_sCopyData = m_lblValP1S.Text;

                m_lblValP1S.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverS);
                m_pbCopyS.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverS);
                m_pnlResultDataSingle.Invalidate();
            }
        }

        private void M_lblValP2_MouseHover(object sender, EventArgs e)
        {
            m_enRhLblStatus = EnComponetStatus.Hover;
            this.Invalidate();
            resetTextBoxColor();
            m_bRhHover = true;
            m_objSelected = sender;

            if (m_bReviewMulti)
            {
                m_ptRhHover = new Point(m_lblValP2M.Location.X, m_lblValP2M.Location.Y);
                // P2 places the icon the same way; the icon size still comes from the Cx label.
                ControlCopyImg(true, m_lblValP2M.Location.X + m_lblValP2M.Width, m_lblValP2M.Location.Y);

                m_sCopyData = m_lblValP2M.Text;

                m_lblValP2M.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverM);
                m_pbCopyM.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverM);
                m_pnlResultDataMulti.Invalidate();
            }
            else
            {
                m_ptRhHover = new Point(m_lblValP2S.Location.X, m_lblValP2S.Location.Y);
                ControlCopyImg(true, m_lblValP2S.Location.X + m_lblValP2S.Width, m_lblValP2S.Location.Y);

                m_sCopyData = m_lblValP2S.Text;

                m_lblValP2S.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverS);
                m_pbCopyS.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverS);
                m_pnlResultDataSingle.Invalidate();
            }
        }

        private void M_lblValFovH_MouseHover(object sender, EventArgs e)
        {
            // The FovH handler follows the same sequence of hover state, reset, selection, icon
            // placement, copy text and highlight.
            m_enRhLblStatus = EnComponetStatus.Hover;
            this.Invalidate();
            resetTextBoxColor();
            m_bRhHover = true;
            m_objSelected = sender;

            if (m_bReviewMulti)
            {
                m_ptRhHover = new Point(m_lblValFovHM.Location.X, m_lblValFovHM.Location.Y);
                // The FovH icon goes to the label's right edge, which the next reset clears again
                // when another label is hovered.
                ControlCopyImg(true, m_lblValFovHM.Location.X + m_lblValFovHM.Width, m_lblValFovHM.Location.Y);

                m_sCopyData = m_lblValFovHM.Text;

                m_lblValFovHM.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverM);
                m_pbCopyM.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverM);
                m_pnlResultDataMulti.Invalidate();
            }
            else
            {
                m_ptRhHover = new Point(m_lblValFovHS.Location.X, m_lblValFovHS.Location.Y);
                // Single-mode FovH uses its S label; its highlight is cleared by
                // resetTextBoxColor's single-mode branch.
                ControlCopyImg(true, m_lblValFovHS.Location.X + m_lblValFovHS.Width, m_lblValFovHS.Location.Y);

                m_sCopyData = m_lblValFovHS.Text;

                m_lblValFovHS.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverS);
                m_pbCopyS.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverS);
                m_pnlResultDataSingle.Invalidate();
            }
        }
        #endregion
    }
}
