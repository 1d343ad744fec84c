/*
 * Mouse handlers for a calibration history form recolor labels, record which label is hovered or
 * pressed, and call Invalidate so the form and the active result panel repaint from that state.
 * Load wires each result-value label in the multi and single review panels to a hover handler, a
 * shared leave handler and shared click, down and up handlers. The hover handlers set the fields
 * the rest of the file reads: m_objSelected, m_bRhHover, m_ptRhHover and m_sCopyData.
 * m_bReviewMulti decides which panel, copy box and color set each handler uses. A timer tick
 * measures how far the cursor is from the hovered label to end the hover, and hides the copied
 * notice about a second after m_dtShowCopied.
 */
#region

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using VPTool.Properties;

#endregion

namespace VPTool
{
    public partial class pgCalibrationHistory : Form
    {
        #region Events Define

        #region Select Case Page
        /// <summary>
        /// When the pointer leaves a file label, its background goes back to the base color. Its
        /// text color is reset only if it is not the selected item. The match is by Name, not by
        /// reference, so any label sharing the selected label's Name also keeps its foreground.
        /// </summary>
        private void lsLblFiles_MouseLeave(object sender, EventArgs e)
        {
            // resetLfLblColor runs first, so the colors set on the sender below are applied after
            // it and are the ones that stay.
            resetLfLblColor();
            Label lblTemp = (Label)sender;
            lblTemp.BackColor = ColorTranslator.FromHtml("#2A3649");

            if (m_lblSelectedItem.Name != lblTemp.Name)
                lblTemp.ForeColor = ColorTranslator.FromHtml("#B6C3D6");
        }
        /// <summary>
        /// Hover on a file label applies the hover background and white text, and sets the status
        /// to Hover. It also records the label's location and raises m_bLfHover for the paint code
        /// to use.
        /// </summary>
        private void lsLblFiles_MouseHover(object sender, EventArgs e)
        {
            resetLfLblColor();
            Label lblTemp = (Label)sender;
            lblTemp.BackColor = ColorTranslator.FromHtml(m_sLfColorHover);
            lblTemp.ForeColor = ColorTranslator.FromHtml("#FFFFFF");
            m_enLfLblStatus = EnComponetStatus.Hover;
            // Invalidate only queues a repaint. The point and flag assigned after it are therefore
            // already set when painting runs.
            Invalidate();

            // Location is relative to the label's parent container, not to the form or the screen.
            m_ptLfHover = new Point(lblTemp.Location.X, lblTemp.Location.Y);
            m_bLfHover = true;
        }
        #endregion

        #region Result Data
        /// <summary>
        /// Hovering the copy control keeps the value label in m_objSelected highlighted along with
        /// the copy box. This depends on a value-label hover or MouseDown having already stored a
        /// Label there, because the cast below has no null check.
        /// </summary>
        private void M_pbCopy_MouseHover(object sender, EventArgs e)
        {
            m_enRhLblStatus = EnComponetStatus.Hover;
            Invalidate();

            Label lblTemp = (Label)m_objSelected;
            // Multi and single review each have their own hover color, copy box and panel. Only
            // the panel in use is invalidated, and the other keeps its current look.
            if (m_bReviewMulti)
            {
                lblTemp.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverM);
                m_pbCopyM.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverM);
                m_pnlResultDataMulti.Invalidate();
            }
            else
            {
                lblTemp.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverS);
                m_pbCopyS.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverS);
                m_pnlResultDataSingle.Invalidate();
            }

        }
        /// <summary>
        /// Returns before any work if no value label has been hovered yet. Otherwise both the label
        /// and the copy box go back to the panel's data background color.
        /// </summary>
        private void M_pbCopy_MouseLeave(object sender, EventArgs e)
        {
            if (m_objSelected == null) return;
            m_enRhLblStatus = EnComponetStatus.Norm;
            Invalidate();

            Label lblTemp = (Label)m_objSelected;
            if (m_bReviewMulti)
            {
                lblTemp.BackColor = ColorTranslator.FromHtml(m_sRhDataColorBackgroundM);
                m_pbCopyM.BackColor = ColorTranslator.FromHtml(m_sRhDataColorBackgroundM);
                m_pnlResultDataMulti.Invalidate();
            }
            else
            {
                lblTemp.BackColor = ColorTranslator.FromHtml(m_sRhDataColorBackgroundS);
                m_pbCopyS.BackColor = ColorTranslator.FromHtml(m_sRhDataColorBackgroundS);
                m_pnlResultDataSingle.Invalidate();
            }

        }
        /// <summary>
        /// Releasing the button restores the hover colors, not the normal ones, because the pointer
        /// is still over the control when MouseUp fires.
        /// </summary>
        private void M_pbCopy_MouseUp(object sender, MouseEventArgs e)
        {
            m_enRhLblStatus = EnComponetStatus.Hover;
            Invalidate();

            Label lblTemp = (Label)m_objSelected;
            if (m_bReviewMulti)
            {
                lblTemp.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverM);
                m_pbCopyM.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverM);
                m_pnlResultDataMulti.Invalidate();
            }
            else
            {
                lblTemp.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverS);
                m_pbCopyS.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverS);
                m_pnlResultDataSingle.Invalidate();
            }

        }
        /// <summary>
        /// When the sender is a Label, it becomes the selection. For any other sender the
        /// previously hovered label stays in m_objSelected, and the pressed colors are applied to
        /// that label.
        /// </summary>
        private void M_pbCopy_MouseDown(object sender, MouseEventArgs e)
        {
            if (sender is Label)
                m_objSelected = sender;
            // Press status plus the selected colors give the pressed look. MouseUp then switches
            // back to Hover.
            m_enRhLblStatus = EnComponetStatus.Press;
            Invalidate();

            Label lblTemp = (Label)m_objSelected;
            if (m_bReviewMulti)
            {
                lblTemp.BackColor = ColorTranslator.FromHtml(m_sColorSelectedM);
                m_pbCopyM.BackColor = ColorTranslator.FromHtml(m_sColorSelectedM);
                m_pnlResultDataMulti.Invalidate();
            }
            else
            {
                lblTemp.BackColor = ColorTranslator.FromHtml(m_sColorSelectedS);
                m_pbCopyS.BackColor = ColorTranslator.FromHtml(m_sColorSelectedS);
                m_pnlResultDataSingle.Invalidate();
            }

        }
        #endregion

        /// <summary>
        /// Wires every result-value label at load time. Each label gets a hover handler,
        /// M_lblMouseLeave, and the shared click, down and up handlers. Because += adds a new
        /// subscription each time, this wiring must run only once per form.
        /// </summary>
        private void pgCalibrationHistory_Load(object sender, EventArgs e)
        {
            // Called with false and zero coordinates, the same call the timer makes when a hover
            // ends, so the form opens in the no-hover state.
            ControlCopyImg(false, 0,0);

            #region Review Multi

            #region - Lens Setting 
            // Focus and zoom labels exist only in the multi panel, so their hover handlers touch
            // only the multi-panel controls.
            m_lblValFocusM.MouseHover += M_lblValFocusM_MouseHover;
            m_lblValFocusM.MouseLeave += M_lblMouseLeave;
            m_lblValFocusM.MouseClick += M_pbCopy_MouseClick;
            m_lblValFocusM.MouseDown += M_pbCopy_MouseDown;
            m_lblValFocusM.MouseUp += M_pbCopy_MouseUp;

            m_lblValZoomM.MouseHover += M_lblValZoomM_MouseHover;
            m_lblValZoomM.MouseLeave += M_lblMouseLeave;
            m_lblValZoomM.MouseClick += M_pbCopy_MouseClick;
            m_lblValZoomM.MouseDown += M_pbCopy_MouseDown;
            m_lblValZoomM.MouseUp += M_pbCopy_MouseUp;
            #endregion

            #region - Rotation 
            // The multi and single labels of the same value share one hover handler, for example
            // RX here and in the single block. The handler picks its panel from m_bReviewMulti,
            // not from the sender.
            m_lblValRXM.MouseHover += M_lblValRX_MouseHover;
            m_lblValRXM.MouseLeave += M_lblMouseLeave;
            m_lblValRXM.MouseClick += M_pbCopy_MouseClick;
            m_lblValRXM.MouseDown += M_pbCopy_MouseDown;
            m_lblValRXM.MouseUp += M_pbCopy_MouseUp;

            m_lblValRYM.MouseHover += M_lblValRY_MouseHover;
            m_lblValRYM.MouseLeave += M_lblMouseLeave;
            m_lblValRYM.MouseClick += M_pbCopy_MouseClick;
            m_lblValRYM.MouseDown += M_pbCopy_MouseDown;
            m_lblValRYM.MouseUp += M_pbCopy_MouseUp;

            m_lblValRZM.MouseHover += M_lblValRZ_MouseHover;
            m_lblValRZM.MouseLeave += M_lblMouseLeave;
            m_lblValRZM.MouseClick += M_pbCopy_MouseClick;
            m_lblValRZM.MouseDown += M_pbCopy_MouseDown;
            m_lblValRZM.MouseUp += M_pbCopy_MouseUp;
            #endregion

            #region - Translation 
            m_lblValXM.MouseHover += M_lblValX_MouseHover;
            m_lblValXM.MouseLeave += M_lblMouseLeave;
            m_lblValXM.MouseClick += M_pbCopy_MouseClick;
            m_lblValXM.MouseDown += M_pbCopy_MouseDown;
            m_lblValXM.MouseUp += M_pbCopy_MouseUp;

            m_lblValYM.MouseHover += M_lblValY_MouseHover;
            m_lblValYM.MouseLeave += M_lblMouseLeave;
            m_lblValYM.MouseClick += M_pbCopy_MouseClick;
            m_lblValYM.MouseDown += M_pbCopy_MouseDown;
            m_lblValYM.MouseUp += M_pbCopy_MouseUp;

            m_lblValZM.MouseHover += M_lblValZ_MouseHover;
            m_lblValZM.MouseLeave += M_lblMouseLeave;
            m_lblValZM.MouseClick += M_pbCopy_MouseClick;
            m_lblValZM.MouseDown += M_pbCopy_MouseDown;
            m_lblValZM.MouseUp += M_pbCopy_MouseUp;
            #endregion

            #region - Intrinsic Matrix  
            m_lblValFxM.MouseHover += M_lblValFx_MouseHover;
            m_lblValFxM.MouseLeave += M_lblMouseLeave;
            m_lblValFxM.MouseClick += M_pbCopy_MouseClick;
            m_lblValFxM.MouseDown += M_pbCopy_MouseDown;
            m_lblValFxM.MouseUp += M_pbCopy_MouseUp;

            m_lblValFyM.MouseHover += M_lblValFy_MouseHover;
            m_lblValFyM.MouseLeave += M_lblMouseLeave;
            m_lblValFyM.MouseClick += M_pbCopy_MouseClick;
            m_lblValFyM.MouseDown += M_pbCopy_MouseDown;
            m_lblValFyM.MouseUp += M_pbCopy_MouseUp;

            m_lblValFmmM.MouseHover += M_lblValFmm_MouseHover;
            m_lblValFmmM.MouseLeave += M_lblMouseLeave;
            m_lblValFmmM.MouseClick += M_pbCopy_MouseClick;
            m_lblValFmmM.MouseDown += M_pbCopy_MouseDown;
            m_lblValFmmM.MouseUp += M_pbCopy_MouseUp;

            m_lblValCxM.MouseHover += M_lblValCx_MouseHover;
            m_lblValCxM.MouseLeave += M_lblMouseLeave;
            m_lblValCxM.MouseClick += M_pbCopy_MouseClick;
            m_lblValCxM.MouseDown += M_pbCopy_MouseDown;
            m_lblValCxM.MouseUp += M_pbCopy_MouseUp;

            m_lblValCyM.MouseHover += M_lblValCy_MouseHover;
            m_lblValCyM.MouseLeave += M_lblMouseLeave;
            m_lblValCyM.MouseClick += M_pbCopy_MouseClick;
            m_lblValCyM.MouseDown += M_pbCopy_MouseDown;
            m_lblValCyM.MouseUp += M_pbCopy_MouseUp;
            #endregion

            #region - Distortion Coefficient  
            m_lblValK1M.MouseHover += M_lblValK1_MouseHover;
            m_lblValK1M.MouseLeave += M_lblMouseLeave;
            m_lblValK1M.MouseClick += M_pbCopy_MouseClick;
            m_lblValK1M.MouseDown += M_pbCopy_MouseDown;
            m_lblValK1M.MouseUp += M_pbCopy_MouseUp;

            m_lblValK2M.MouseHover += M_lblValK2_MouseHover;
            m_lblValK2M.MouseLeave += M_lblMouseLeave;
            m_lblValK2M.MouseClick += M_pbCopy_MouseClick;
            m_lblValK2M.MouseDown += M_pbCopy_MouseDown;
            m_lblValK2M.MouseUp += M_pbCopy_MouseUp;

            m_lblValK3M.MouseHover += M_lblValK3_MouseHover;
            m_lblValK3M.MouseLeave += M_lblMouseLeave;
            m_lblValK3M.MouseClick += M_pbCopy_MouseClick;
            m_lblValK3M.MouseDown += M_pbCopy_MouseDown;
            m_lblValK3M.MouseUp += M_pbCopy_MouseUp;

            m_lblValP1M.MouseHover += M_lblValP1_MouseHover;
            m_lblValP1M.MouseLeave += M_lblMouseLeave;
            m_lblValP1M.MouseClick += M_pbCopy_MouseClick;
            m_lblValP1M.MouseDown += M_pbCopy_MouseDown;
            m_lblValP1M.MouseUp += M_pbCopy_MouseUp;

            m_lblValP2M.MouseHover += M_lblValP2_MouseHover;
            m_lblValP2M.MouseLeave += M_lblMouseLeave;
            m_lblValP2M.MouseClick += M_pbCopy_MouseClick;
            m_lblValP2M.MouseDown += M_pbCopy_MouseDown;
            m_lblValP2M.MouseUp += M_pbCopy_MouseUp;
            #endregion

            #region - FOV
            m_lblValFovHM.MouseHover += M_lblValFovH_MouseHover;
            m_lblValFovHM.MouseLeave += M_lblMouseLeave;
            m_lblValFovHM.MouseClick += M_pbCopy_MouseClick;
            m_lblValFovHM.MouseDown += M_pbCopy_MouseDown;
            m_lblValFovHM.MouseUp += M_pbCopy_MouseUp;

            m_lblValFovVM.MouseHover += M_lblValFovV_MouseHover;
            m_lblValFovVM.MouseLeave += M_lblMouseLeave;
            m_lblValFovVM.MouseClick += M_pbCopy_MouseClick;
            m_lblValFovVM.MouseDown += M_pbCopy_MouseDown;
            m_lblValFovVM.MouseUp += M_pbCopy_MouseUp;
            #endregion

            #endregion

            #region Review Single

            #region - Rotation 
            // The single-review panel repeats the multi wiring without the focus and zoom labels.
            m_lblValRXS.MouseHover += M_lblValRX_MouseHover;
            m_lblValRXS.MouseLeave += M_lblMouseLeave;
            m_lblValRXS.MouseClick += M_pbCopy_MouseClick;
            m_lblValRXS.MouseDown += M_pbCopy_MouseDown;
            m_lblValRXS.MouseUp += M_pbCopy_MouseUp;

            m_lblValRYS.MouseHover += M_lblValRY_MouseHover;
            m_lblValRYS.MouseLeave += M_lblMouseLeave;
            m_lblValRYS.MouseClick += M_pbCopy_MouseClick;
            m_lblValRYS.MouseDown += M_pbCopy_MouseDown;
            m_lblValRYS.MouseUp += M_pbCopy_MouseUp;

            m_lblValRZS.MouseHover += M_lblValRZ_MouseHover;
            m_lblValRZS.MouseLeave += M_lblMouseLeave;
            m_lblValRZS.MouseClick += M_pbCopy_MouseClick;
            m_lblValRZS.MouseDown += M_pbCopy_MouseDown;
            m_lblValRZS.MouseUp += M_pbCopy_MouseUp;
            #endregion

            #region - Translation 
            m_lblValXS.MouseHover += M_lblValX_MouseHover;
            m_lblValXS.MouseLeave += M_lblMouseLeave;
            m_lblValXS.MouseClick += M_pbCopy_MouseClick;
            m_lblValXS.MouseDown += M_pbCopy_MouseDown;
            m_lblValXS.MouseUp += M_pbCopy_MouseUp;

            m_lblValYS.MouseHover += M_lblValY_MouseHover;
            m_lblValYS.MouseLeave += M_lblMouseLeave;
            m_lblValYS.MouseClick += M_pbCopy_MouseClick;
            m_lblValYS.MouseDown += M_pbCopy_MouseDown;
            m_lblValYS.MouseUp += M_pbCopy_MouseUp;
 
            m_lblValZS.MouseHover += M_lblValZ_MouseHover;
            m_lblValZS.MouseLeave += M_lblMouseLeave;
            m_lblValZS.MouseClick += M_pbCopy_MouseClick;
            m_lblValZS.MouseDown += M_pbCopy_MouseDown;
            m_lblValZS.MouseUp += M_pbCopy_MouseUp;
            #endregion

            #region - Intrinsic Matrix 
  
            m_lblValFxS.MouseHover += M_lblValFx_MouseHover;
            m_lblValFxS.MouseLeave += M_lblMouseLeave;
            m_lblValFxS.MouseClick += M_pbCopy_MouseClick;
            m_lblValFxS.MouseDown += M_pbCopy_MouseDown;
            m_lblValFxS.MouseUp += M_pbCopy_MouseUp;

            m_lblValFyS.MouseHover += M_lblValFy_MouseHover;
            m_lblValFyS.MouseLeave += M_lblMouseLeave;
            m_lblValFyS.MouseClick += M_pbCopy_MouseClick;
            m_lblValFyS.MouseDown += M_pbCopy_MouseDown;
            m_lblValFyS.MouseUp += M_pbCopy_MouseUp;

            m_lblValFmmS.MouseHover += M_lblValFmm_MouseHover;
            m_lblValFmmS.MouseLeave += M_lblMouseLeave;
            m_lblValFmmS.MouseClick += M_pbCopy_MouseClick;
            m_lblValFmmS.MouseDown += M_pbCopy_MouseDown;
            m_lblValFmmS.MouseUp += M_pbCopy_MouseUp;

            m_lblValCxS.MouseHover += M_lblValCx_MouseHover;
            m_lblValCxS.MouseLeave += M_lblMouseLeave;
            m_lblValCxS.MouseClick += M_pbCopy_MouseClick;
            m_lblValCxS.MouseDown += M_pbCopy_MouseDown;
            m_lblValCxS.MouseUp += M_pbCopy_MouseUp;

            m_lblValCyS.MouseHover += M_lblValCy_MouseHover;
            m_lblValCyS.MouseLeave += M_lblMouseLeave;
            m_lblValCyS.MouseClick += M_pbCopy_MouseClick;
            m_lblValCyS.MouseDown += M_pbCopy_MouseDown;
            m_lblValCyS.MouseUp += M_pbCopy_MouseUp;
            #endregion

            #region - Distortion Coefficient 
            m_lblValK1S.MouseHover += M_lblValK1_MouseHover;
            m_lblValK1S.MouseLeave += M_lblMouseLeave;
            m_lblValK1S.MouseClick += M_pbCopy_MouseClick;
            m_lblValK1S.MouseDown += M_pbCopy_MouseDown;
            m_lblValK1S.MouseUp += M_pbCopy_MouseUp;

            m_lblValK2S.MouseHover += M_lblValK2_MouseHover;
            m_lblValK2S.MouseLeave += M_lblMouseLeave;
            m_lblValK2S.MouseClick += M_pbCopy_MouseClick;
            m_lblValK2S.MouseDown += M_pbCopy_MouseDown;
            m_lblValK2S.MouseUp += M_pbCopy_MouseUp;

            m_lblValK3S.MouseHover += M_lblValK3_MouseHover;
            m_lblValK3S.MouseLeave += M_lblMouseLeave;
            m_lblValK3S.MouseClick += M_pbCopy_MouseClick;
            m_lblValK3S.MouseDown += M_pbCopy_MouseDown;
            m_lblValK3S.MouseUp += M_pbCopy_MouseUp;

            m_lblValP1S.MouseHover += M_lblValP1_MouseHover;
            m_lblValP1S.MouseLeave += M_lblMouseLeave;
            m_lblValP1S.MouseClick += M_pbCopy_MouseClick;
            m_lblValP1S.MouseDown += M_pbCopy_MouseDown;
            m_lblValP1S.MouseUp += M_pbCopy_MouseUp;

            m_lblValP2S.MouseHover += M_lblValP2_MouseHover;
            m_lblValP2S.MouseLeave += M_lblMouseLeave;
            m_lblValP2S.MouseClick += M_pbCopy_MouseClick;
            m_lblValP2S.MouseDown += M_pbCopy_MouseDown;
            m_lblValP2S.MouseUp += M_pbCopy_MouseUp;
            #endregion

            #region - FOV 
            m_lblValFovHS.MouseHover += M_lblValFovH_MouseHover;
            m_lblValFovHS.MouseLeave += M_lblMouseLeave;
            m_lblValFovHS.MouseClick += M_pbCopy_MouseClick;
            m_lblValFovHS.MouseDown += M_pbCopy_MouseDown;
            m_lblValFovHS.MouseUp += M_pbCopy_MouseUp;

            m_lblValFovVS.MouseHover += M_lblValFovV_MouseHover;
            m_lblValFovVS.MouseLeave += M_lblMouseLeave;
            m_lblValFovVS.MouseClick += M_pbCopy_MouseClick;
            m_lblValFovVS.MouseDown += M_pbCopy_MouseDown;
            m_lblValFovVS.MouseUp += M_pbCopy_MouseUp;
            #endregion 
            #endregion
        }

        #region Review Multi
        /// <summary>
        /// Serves both the multi and the single Fmm label. Location, text and colors come from the
        /// label named for the current mode, while only m_objSelected comes from the sender. The
        /// copy image is placed at the label's right edge. For example, a label at (100, 40) and
        /// 120 wide puts it at (220, 40).
        /// </summary>
        private void M_lblValFmm_MouseHover(object sender, EventArgs e)
        {
            m_enRhLblStatus = EnComponetStatus.Hover;
            Invalidate();

            // Clears the color left on a previously hovered value label before this one is
            // highlighted.
            resetTextBoxColor();

            m_bRhHover = true;
            // The copy handlers read m_objSelected later to know which label to recolor.
            m_objSelected = sender;

            if (m_bReviewMulti)
            {
                // m_ptRhHover is the reference point the timer tick uses to measure how far the
                // cursor has moved from this label.
                m_ptRhHover = new Point(m_lblValFmmM.Location.X, m_lblValFmmM.Location.Y);
                ControlCopyImg(true, m_lblValFmmM.Location.X + m_lblValFmmM.Width, m_lblValFmmM.Location.Y);
                // m_sCopyData holds the label's text at hover time. Later changes to the label
                // text are not reflected until the next hover.
                m_sCopyData = m_lblValFmmM.Text;
                m_lblValFmmM.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverM);
                m_pbCopyM.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverM);
                m_pnlResultDataMulti.Invalidate();
            }
            else
            {
                m_ptRhHover = new Point(m_lblValFmmS.Location.X, m_lblValFmmS.Location.Y);
                ControlCopyImg(true, m_lblValFmmS.Location.X + m_lblValFmmS.Width, m_lblValFmmS.Location.Y);
                m_sCopyData = m_lblValFmmS.Text;
                m_lblValFmmS.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverS);
                m_pbCopyS.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverS);
                m_pnlResultDataSingle.Invalidate();
            }

        }

        /// <summary>
        /// The zoom label exists only in the multi panel. If m_bReviewMulti is false, this handler
        /// only sets the status, flag and selection, and places no copy image.
        /// </summary>
        private void M_lblValZoomM_MouseHover(object sender, EventArgs e)
        {
            m_enRhLblStatus = EnComponetStatus.Hover;
            Invalidate();

            resetTextBoxColor();

            m_bRhHover = true;
            m_objSelected = sender;

            if (m_bReviewMulti)
            {
                m_ptRhHover = new Point(m_lblValZoomM.Location.X, m_lblValZoomM.Location.Y);
                ControlCopyImg(true, m_lblValZoomM.Location.X + m_lblValZoomM.Width, m_lblValZoomM.Location.Y);
                m_sCopyData = m_lblValZoomM.Text;
                m_lblValZoomM.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverM);
                m_pbCopyM.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverM);
                m_pnlResultDataMulti.Invalidate();
            }

        }

        /// <summary>
        /// Same pattern as the zoom handler, for the focus label, and it also acts only in multi
        /// mode.
        /// </summary>
        private void M_lblValFocusM_MouseHover(object sender, EventArgs e)
        {
            m_enRhLblStatus = EnComponetStatus.Hover;
            Invalidate();

            resetTextBoxColor();

            m_bRhHover = true;
            m_objSelected = sender;

            if (m_bReviewMulti)
            {
                m_ptRhHover = new Point(m_lblValFocusM.Location.X, m_lblValFocusM.Location.Y);
                ControlCopyImg(true, m_lblValFocusM.Location.X + m_lblValFocusM.Width, m_lblValFocusM.Location.Y);
                m_sCopyData = m_lblValFocusM.Text;
                m_lblValFocusM.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverM);
                m_pbCopyM.BackColor = ColorTranslator.FromHtml(m_sRhColorHoverM);
                m_pnlResultDataMulti.Invalidate();
            }

        }
        #endregion

        /// <summary>
        /// Clears the two selection strings on Program.m_ctrl each time the form is shown. Hiding
        /// the form leaves them unchanged.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            /* 초기화 */
            if (Visible)
            {
                Program.m_ctrl.m_sSelectedDupliEncoder = "";
                Program.m_ctrl.m_sSelectedLensFiles = "";
            }
        }

        /// <summary>
        /// Polled by a timer, so hover and notice changes happen only on ticks. It exits until some
        /// value label has been hovered, so m_objSelected is non-null below.
        /// </summary>
        private void M_tmrStatus_Tick(object sender, EventArgs e)
        {
            if (m_objSelected == null) return;

            // Left and Top are the form's screen position, used with Cursor.Position, which is
            // also in screen coordinates.
            int top = this.Top;
            int left = this.Left;

            if (m_bRhHover)
            {
                double var_left = 0;
                double var_top = 0;

                // Subtracting the form, m_CtrlBass, PnlDataBass and panel offsets, plus the
                // hovered point and half a label size, gives the cursor's distance from the
                // label's center. The K1 width and RX height serve as the size for every label.
                // Integer division drops the half pixel on odd sizes.
                if (m_bReviewMulti)
                {
                    var_left = Math.Abs(Cursor.Position.X - left - (m_ptRhHover.X + (m_lblValK1M.Width / 2)) - m_CtrlBass.Location.X - m_CtrlBass.PnlDataBass.Location.X - m_pnlResultDataMulti.Location.X);
                    var_top = Math.Abs(Cursor.Position.Y - top - (m_ptRhHover.Y + (m_lblValRXM.Height / 2)) - m_CtrlBass.Location.Y - m_CtrlBass.PnlDataBass.Location.Y - m_pnlResultDataMulti.Location.Y);
                }
                else
                {
                    var_left = Math.Abs(Cursor.Position.X - left - (m_ptRhHover.X + (m_lblValK1S.Width / 2)) - m_CtrlBass.Location.X - m_CtrlBass.PnlDataBass.Location.X - m_pnlResultDataSingle.Location.X);
                    var_top = Math.Abs(Cursor.Position.Y - top - (m_ptRhHover.Y + (m_lblValRXS.Height / 2)) - m_CtrlBass.Location.Y - m_CtrlBass.PnlDataBass.Location.Y - m_pnlResultDataSingle.Location.Y);
                }


                // The hover ends once the cursor is more than 80 pixels away horizontally or 20
                // vertically. For example, 90 pixels right of center gives var_left = 90, which
                // exceeds 80, so the highlight is cleared and the copy image call is made with
                // false.
                if (var_left > 80 || var_top > 20)
                {
                    resetTextBoxColor();
                    m_bRhHover = false;
                    ControlCopyImg(false, 0, 0);
                }
            }

            /* 복사알림 라벨 사라짐 */
            if (m_bShowCopied)
            {
                // The notice is hidden once at least one second has passed since m_dtShowCopied.
                // Because this is checked only on ticks, it can stay up for up to one extra timer
                // interval.
                if ((DateTime.Now - m_dtShowCopied).TotalSeconds >= 1)
                {
                    // Only the current mode's notice is hidden. If the mode changed while it was
                    // showing, the other panel's notice keeps its Visible state after the flag is
                    // cleared.
                    if (m_bReviewMulti)
                        m_pnlCopiedM.Visible = false;
                    else
                        m_pnlCopiedS.Visible = false;

                    m_bShowCopied = false;
                }
            }
        }
        #endregion
    }
}
