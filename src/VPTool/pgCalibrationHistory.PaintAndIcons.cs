/*
 * Draws a rounded highlight around the selected label, animates two collapsible panels and gives
 * the trash-can and close icons hover and press feedback. The Paint handler picks its colour from
 * m_enRhLblStatus, and OnPaint hands the selection and status to m_CtrlBass so its panel repaints.
 * Two endless worker loops each marshal a one-step resize onto the UI thread through Invoke,
 * changing a panel's height by 15 pixels per step until it reaches its maximum or minimum size. At
 * that point the step sets the pause flag that the loop reads and flips the collapsed flag. When
 * the focus panel finishes, the base panel is resized and the buttons below it are shifted.
 */
using CsFont;
using System;
using System.Drawing;
using Emgu.CV;
using Emgu.CV.Structure;
using System.Numerics;
using Newtonsoft.Json;
using System.Threading;
using System.Windows.Forms;
using CsMod;
using Font = System.Drawing.Font;
using System.Diagnostics;

namespace VPTool
{
    public partial class pgCalibrationHistory : Form
    {
        /// <summary>
        /// Draws the highlight around m_objSelected, which must be a Label; nothing is drawn while
        /// there is no selection. The shape is a left half-circle, a 4-pixel bar along the top and
        /// a right half-circle, all in the same colour.
        /// </summary>
        private void M_pnlResultDataSingle_Paint(object sender, PaintEventArgs e)
        {

            //有圈圈的線條
            int x, y;
            Font f1 = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);

            Pen p;
            Brush b;

            Rectangle rect = new Rectangle();
            StringFormat stFile = new StringFormat();
            stFile.FormatFlags = StringFormatFlags.NoWrap;
            stFile.Trimming = StringTrimming.EllipsisCharacter;
            stFile.LineAlignment = StringAlignment.Center;
            if (null == m_objSelected) return;
            System.Windows.Forms.Label ctrl = (Label)m_objSelected;
            x = ctrl.Location.X;
            y = ctrl.Location.Y;
            String strName = ctrl.Text;
            // Pen width 12 thickens the arcs into filled half-discs; unknown states fall back to
            // the normal background colour, same as Norm.
            switch (m_enRhLblStatus)
            {
                case EnComponetStatus.Norm://normal
                    p = new Pen(new SolidBrush(ColorTranslator.FromHtml(m_sRhDataColorBackgroundS)), 12);
                    b = new SolidBrush(ColorTranslator.FromHtml(m_sRhDataColorBackgroundS));
                    break;
                case EnComponetStatus.Hover: //hover
                    p = new Pen(new SolidBrush(ColorTranslator.FromHtml(m_sRhColorHoverS)), 12);
                    b = new SolidBrush(ColorTranslator.FromHtml(m_sRhColorHoverS));
                    break;
                case EnComponetStatus.Press://press
                    p = new Pen(new SolidBrush(ColorTranslator.FromHtml(m_sColorSelectedS)), 12);
                    b = new SolidBrush(ColorTranslator.FromHtml(m_sColorSelectedS));
                    break;
                default:
                    p = new Pen(new SolidBrush(ColorTranslator.FromHtml(m_sRhDataColorBackgroundS)), 12);
                    b = new SolidBrush(ColorTranslator.FromHtml(m_sRhDataColorBackgroundS));
                    break;
            }

            // Sweeping 180 degrees from 90 draws the left half; for a label at (100,50) the arc
            // box is (97,52,12,13).
            rect = new Rectangle(x - 3, y + 2, 12, 13);
            e.Graphics.DrawArc(p, rect, 90, 180);
            // The bar starts 2 pixels in and spans the label plus the copy icon, so the highlight
            // also covers that icon.
            rect = new Rectangle(x + 2, y - 4, ctrl.Width + m_pbCopyS.Width - 2, 4);
            e.Graphics.FillRectangle(b, rect);
            // Sweeping from 270 draws the right half, placed 13 pixels past the label's right edge
            // to close the shape after the copy icon.
            rect = new Rectangle(ctrl.Left + ctrl.Width + 12 + 1, y + 4 - 2, 11, 13);
            e.Graphics.DrawArc(p, rect, 270, 180);

        }
        /// <summary>
        /// Painting is delegated entirely to updateBassBackground instead of the default form
        /// painting.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            updateBassBackground();
        }

        private void updateBassBackground()
        {
            // drawPanel receives the selection, hover state and copy-icon width; the Invalidate
            // afterwards makes its panel repaint with them.
            m_CtrlBass.drawPanel(m_objSelected, m_enRhLblStatus, m_pbCopyM.Width);
            m_CtrlBass.PnlDataBass.Invalidate();
        }

        protected override void DefWndProc(ref Message m)
        {
            // Messages carrying the user-defined id are swallowed here; every other message gets
            // default processing.
            if (m.Msg != CsMod.ConstDef.nIdMsgUserDef)
            {
                base.DefWndProc(ref m);
            }
        }
        /// <summary>
        /// Runs forever on a worker thread. Invoke blocks until setBtnCmbox finishes, so each step
        /// completes before the next starts; while paused it just sleeps 1 ms. Exceptions are
        /// logged and the loop keeps going.
        /// </summary>
        private void threadUpdateBtnLs()
        {
            while (true)
            {
                try
                {
                    if (!m_bPauseThrdZoom)
                    {

                        DelUpdateBtnLs del = new DelUpdateBtnLs(setBtnCmbox);
                        this.Invoke(del);
                    }
                    else
                    {
                        Thread.Sleep(1);
                    }
                }
                catch (Exception e)
                {
                    Program.m_ctrl.FormatLine("threadUpdateBtnLs", e.StackTrace + ":" + e.ToString() + "");
                }

            }
        }

        /// <summary>
        /// Same pattern as threadUpdateBtnLs, driving setFocusPnl and pausing on m_bPauseThrdFocus.
        /// </summary>
        private void threadUpdateFocusPnl()
        {
            while (true)
            {
                try
                {
                    if (!m_bPauseThrdFocus)
                    {

                        DelUpdateFocusPnl del = new DelUpdateFocusPnl(setFocusPnl);
                        this.Invoke(del);
                    }
                    else
                    {
                        Thread.Sleep(1);
                    }

                }
                catch (Exception e)
                {
                    Program.m_ctrl.FormatLine("threadUpdateFocusPnl", e.StackTrace + ":" + e.ToString() + "");
                }

            }
        }

        /// <summary>
        /// A true m_bCollapsedZoom means the panel is collapsed, so each call grows it; otherwise
        /// it shrinks.
        /// </summary>
        private void setBtnCmbox()
        {
            if (m_bCollapsedZoom)
            {
                m_pnlResultDataMulti.Height += 15;
                m_pnlResultDataMulti.BringToFront();
                //======== Collapse Done =======
                if (m_pnlResultDataMulti.Size.Height == m_pnlResultDataMulti.MaximumSize.Height)
                {
                    // Pausing stops the worker from calling again, and flipping the flag makes the
                    // next run go the other way.
                    m_bPauseThrdZoom = true;
                    m_bCollapsedZoom = false;

                }
            }
            else
            {
                m_pnlResultDataMulti.Height -= 15;
                //======== Collapse Done =======
                if (m_pnlResultDataMulti.Size.Height == m_pnlResultDataMulti.MinimumSize.Height)
                {
                    m_bPauseThrdZoom = true;
                    m_bCollapsedZoom = true;
                }
            }
        }

        private void setFocusPnl()
        {
            if (m_bCollapsedFocus)
            {
                m_pnlFocusMapping.Height += 15;
                m_pnlFocusMapping.BringToFront();
                //======== Collapse Done =======
                if (m_pnlFocusMapping.Size.Height == m_pnlFocusMapping.MaximumSize.Height)
                {
                    m_bPauseThrdFocus = true;
                    m_bCollapsedFocus = false;
                    // When open, the base height is the list offset plus the full focus panel plus
                    // the result panel, e.g. 100 + 200 + 50 = 350.
                    m_CtrlBass.PnlDataBassSize = new Size(m_CtrlBass.Width, m_nPnlCmbList_nT + m_pnlFocusMapping.MaximumSize.Height + m_pnlResultDataMulti.Height);

                    CollapsedResetBtnsLocation(false);
                }
            }
            else
            {
                m_pnlFocusMapping.Height -= 15;
                //======== Collapse Done =======
                if (m_pnlFocusMapping.Size.Height == m_pnlFocusMapping.MinimumSize.Height)
                {
                    m_bPauseThrdFocus = true;
                    m_bCollapsedFocus = true;
                    // When collapsed, the focus panel's height is left out of the total.
                    m_CtrlBass.PnlDataBassSize = new Size(m_CtrlBass.Width, m_nPnlCmbList_nT + m_pnlResultDataMulti.Height);

                    CollapsedResetBtnsLocation(true);
                }
            }
        }

        private void CollapsedResetBtnsLocation(bool bClosed)
        {
            // Closing shifts items up by the focus panel's full height and opening shifts them
            // down; with a maximum of 200, a button at y 300 moves to 100.
            int nValue = bClosed ? -1 : 1;
            for (int i = 0; i < m_lsBtnFileName.Count; i++)
            {
                m_lsBtnFileName[i].Location = new Point(m_lsBtnFileName[i].Location.X, m_lsBtnFileName[i].Location.Y + m_pnlFocusMapping.MaximumSize.Height * nValue);
            }
            // Needs at least one button, since the last one is indexed directly; the add panel
            // goes 8 pixels below it.
            m_pnlAddLensData.Location = new Point(m_lsBtnFileName[m_lsBtnFileName.Count - 1].Location.X, m_lsBtnFileName[m_lsBtnFileName.Count - 1].Location.Y + m_lsBtnFileName[m_lsBtnFileName.Count - 1].Height + 8);
            m_pnlResultDataMulti.Location = new Point(m_pnlResultDataMulti.Location.X, m_pnlResultDataMulti.Location.Y + m_pnlFocusMapping.MaximumSize.Height * nValue);
            // The base panel is reset to the origin after its contents move.
            m_CtrlBass.PnlDataBass.Location = new Point(0, 0);


        }


        private void setPbTrashCanLocation()
        {
            // The resting spot is 60 pixels left of the form's right edge, level with the
            // view-in-folder link.
            int x = Width - 40 - 20;
            int y = m_lnklblViewInFolder.Location.Y;
            m_pbTrashCan.Location = new Point(x, y);
        }

        private void M_pbTrashCan_MouseUp(object sender, MouseEventArgs e)
        {
            setPbTrashCanLocation();
            m_pbTrashCan.Size = new Size(20, 20);
            m_pbTrashCan.Image = Properties.Resources.TrashCan;
        }

        private void M_pbTrashCan_MouseDown(object sender, MouseEventArgs e)
        {
            // Growing from 20 to 36 pixels adds 16, so moving 8 left and 8 up keeps the enlarged
            // icon centred on its resting spot.
            int x = Width - 40 - 28;
            int y = m_lnklblViewInFolder.Location.Y - 8;
            m_pbTrashCan.Location = new Point(x, y);
            m_pbTrashCan.Size = new Size(36, 36);
            m_pbTrashCan.Image = Properties.Resources.TrashCan_press;
        }

        private void M_pbTrashCan_MouseLeave(object sender, EventArgs e)
        {
            setPbTrashCanLocation();
            m_pbTrashCan.Size = new Size(20, 20);
            m_pbTrashCan.Image = Properties.Resources.TrashCan;
        }

        private void M_pbTrashCan_MouseHover(object sender, EventArgs e)
        {
            int x = Width - 40 - 28;
            int y = m_lnklblViewInFolder.Location.Y - 8;
            m_pbTrashCan.Location = new Point(x, y);
            m_pbTrashCan.Size = new Size(36, 36);
            m_pbTrashCan.Image = Properties.Resources.TrashCan_highlight;
        }



        /// <summary>
        /// The close icon rests 44 pixels from the right edge and 24 from the top.
        /// </summary>
        private void setPbCloseLocation()
        {
            int y = 24;
            int x = Width - 24 - 20;
            m_pbClose.Location = new Point(x, y);
        }

        private void M_pbClose_MouseUp(object sender, MouseEventArgs e)
        {

            setPbCloseLocation();
            m_pbClose.Size = new Size(20, 20);
            m_pbClose.Image = Properties.Resources.close20x20;
        }

        private void M_pbClose_MouseLeave(object sender, EventArgs e)
        {
            setPbCloseLocation();
            m_pbClose.Size = new Size(20, 20);
            m_pbClose.Image = Properties.Resources.close20x20;
        }

        private void M_pbClose_MouseDown(object sender, MouseEventArgs e)
        {
            // Same 8-pixel offset as the trash can, so the 36-pixel pressed image stays centred on
            // the 20-pixel resting image.
            int y = 16;
            int x = Width - 27 - 14 - 11;
            m_pbClose.Location = new Point(x, y);
            m_pbClose.Size = new Size(36, 36);
            m_pbClose.Image = Properties.Resources.close_press;
        }

        private void M_pbClose_MouseHover(object sender, EventArgs e)
        {
            int y = 16;
            int x = Width - 27 - 14 - 11;
            m_pbClose.Location = new Point(x, y);
            m_pbClose.Size = new Size(36, 36);
            m_pbClose.Image = Properties.Resources.close_highlight;
        }
        protected override void Dispose(bool disposing)
        {
            // components is only disposed when called from Dispose(), not from a finalizer, and
            // only if the designer created it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
