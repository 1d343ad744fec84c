/*
 * Owner-drawn WinForms buttons. CsBtn keeps a state in m_nStat that its mouse handlers change
 * through setCurStat, and it repaints only when that state actually changes. OnPaint then fills
 * the background, draws pieces of the image for that state and centers the text on top. Controls
 * taller than 36 pixels get a nine-piece layout from paintBtnSz, and shorter ones get a single row
 * of three pieces from paintBtn. IcoBtn and VPPlayBtn build on CsBtn, while RoundButton and
 * SquareButton only clip an ordinary Button to an ellipse or a rounded rectangle.
 */
using CsMod;
using System;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CsView {
    /// <summary>
    /// Button whose look is selected by Enabled together with m_nStat, which holds one of the
    /// ConstDef BTN_STAT values. The file images are looked up once, in the constructor, under a
    /// folder picked by the current background color index.
    /// </summary>
    public class CsBtn : Button {

        #region FIELDS
        /// <summary>
        /// Images for the four states; each stays null when its file is missing. The paint methods
        /// test only m_imgNorm for null, so the other three must also have loaded before those
        /// states are drawn.
        /// </summary>
        public Image m_imgNorm = null;
        public Image m_imgHover = null;
        public Image m_imgPress = null;
        public Image m_imgDsbl = null;

        /// <summary>
        /// Current state, set directly by the constructor and afterwards only through setCurStat.
        /// </summary>
        public int m_nStat;
        /// <summary>
        /// Centers text both horizontally and vertically within the rectangle that paintStr passes.
        /// </summary>
        public StringFormat m_fmtC;
        public Font m_font;
        #endregion

        #region CONSTRUCTOR
        public CsBtn() {
            m_nStat = ConstDef.BTN_STAT_NORM;
            // pfc starts as an empty collection and is filled only by the PrivateFont constructor,
            // so one must have run before any button is created or indexing the third family
            // throws IndexOutOfRangeException.
            m_font = new Font(CsFont.PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);

            m_fmtC = new StringFormat();
            m_fmtC.Alignment = StringAlignment.Center;
            m_fmtC.LineAlignment = StringAlignment.Center;

            // normal state
            String sImgPath = String.Format("{0}\\{1}\\{2}\\btn_norm.png",
                ConstDef.APP_DIR,
                ConstDef.IMG_DIR,
                ConstDef.ColorBkgndTb[ConstDef.nColorBkgnd]
            );
            // The folder under IMG_DIR is the ColorBkgndTb entry for the current nColorBkgnd, so
            // changing that index affects only buttons created afterwards; the relative path is
            // joined to the application base directory.
            string strPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, sImgPath);
            // setImgPath silently ignores a missing file, leaving that state's image null.
            setImgPath(ConstDef.BTN_STAT_NORM, strPath);

            // hover state
            sImgPath = String.Format("{0}\\{1}\\{2}\\btn_hover.png",
                ConstDef.APP_DIR,
                ConstDef.IMG_DIR,
                ConstDef.ColorBkgndTb[ConstDef.nColorBkgnd]
            );
            strPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, sImgPath);
            setImgPath(ConstDef.BTN_STAT_HOVER, strPath);

            // press state
            sImgPath = String.Format("{0}\\{1}\\{2}\\btn_press.png",
                ConstDef.APP_DIR,
                ConstDef.IMG_DIR,
                ConstDef.ColorBkgndTb[ConstDef.nColorBkgnd]
            );
            strPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, sImgPath);
            setImgPath(ConstDef.BTN_STAT_PRESS, strPath);

            // disable
            sImgPath = String.Format("{0}\\{1}\\{2}\\btn_dsbl.png",
                ConstDef.APP_DIR,
                ConstDef.IMG_DIR,
                ConstDef.ColorBkgndTb[ConstDef.nColorBkgnd]
            );
            strPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, sImgPath);
            // The disabled image is loaded like the others and is drawn whenever Enabled is false.
            setImgPath(ConstDef.BTN_STAT_DSBL, strPath);

            // event handlers
            this.MouseEnter += new EventHandler(OnMouseEnter);
            // Enter and leave use events while move, down and up use overrides; all of them go
            // through setCurStat, so Invalidate runs only when the state really changes.
            this.MouseLeave += new EventHandler(OnMouseLeave);
        }

        #endregion

        #region MOUSE
        private void OnMouseEnter(Object sender, EventArgs e) {
            if (setCurStat(ConstDef.BTN_STAT_HOVER)) Invalidate();
        }

        private void OnMouseLeave(Object sender, EventArgs e) {
            // Leaving resets to NORM even while a mouse button is held, so the pressed look ends
            // as soon as the cursor exits.
            if (setCurStat(ConstDef.BTN_STAT_NORM)) Invalidate();
        }

        /// <summary>
        /// From NORM or HOVER a move sets HOVER, so moving after re-entering restores the hover
        /// look.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e) {
            //원래 오버는 Hover 상태가 되지만 눌림 상태가 펑션 종료 후에도 누르고 있으면
            //오버 상태가 되어 누름 상태를 유지하도록 변경 
            if (m_nStat == ConstDef.BTN_STAT_PRESS) { }
            else if (setCurStat(ConstDef.BTN_STAT_HOVER)) Invalidate();

            // The base call keeps the MouseMove event raised for other subscribers.
            base.OnMouseMove(e);
        }

        protected override void OnMouseDown(MouseEventArgs e) {
            // Any mouse button presses it, since e.Button is not checked.
            if (setCurStat(ConstDef.BTN_STAT_PRESS)) Invalidate();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e) {
            // Release always goes to HOVER, whatever the cursor position; only OnMouseLeave brings
            // the state back to NORM.
            if (setCurStat(ConstDef.BTN_STAT_HOVER)) Invalidate();
            base.OnMouseUp(e);
        }
        #endregion

        #region PAINT
        /// <summary>
        /// Background, then image pieces, then text, so each layer covers the one before it;
        /// base.OnPaint is not called, so the face comes only from these steps.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e) {
            // Color.FromArgb(int) reads alpha from the top byte, so an RGB value such as 0x202020
            // would give alpha 0; rebuilding it with alpha 255 makes the fill opaque whatever the
            // top byte holds.
            e.Graphics.Clear(Color.FromArgb(255, Color.FromArgb(ConstDef.nColorBkgnd)));

            // For example, a height of 40 takes the nine-piece layout and a height of 36 takes the
            // single row.
            if (Height > 36) paintBtnSz(e.Graphics);
            else             paintBtn(e.Graphics);
            paintStr(e.Graphics);
        }

        /// <summary>
        /// Draws Text over the whole client area with the centered format. When enabled the color
        /// follows the state, with HOVER and PRESS sharing nColorHover; when disabled nColorDisable
        /// is used whatever m_nStat holds. An enabled button whose state matches none of the
        /// branches draws no text.
        /// </summary>
        public void paintStr(Graphics graph) {
            Rectangle rc;
            SolidBrush brush;

            if (this.Enabled) {
                if (m_nStat == ConstDef.BTN_STAT_NORM) {
                    // Alpha is forced to 255 as for the background, so these colors may be given
                    // as plain RGB values.
                    brush = new SolidBrush(Color.FromArgb(255, Color.FromArgb(ConstDef.nColorNorm)));
                    rc = new Rectangle(0, 0, ClientRectangle.Width, ClientRectangle.Height);
                    graph.DrawString(Text, m_font, brush, rc, m_fmtC);
                }
                else if (m_nStat == ConstDef.BTN_STAT_HOVER || m_nStat == ConstDef.BTN_STAT_PRESS) {
                    brush = new SolidBrush(Color.FromArgb(255, Color.FromArgb(ConstDef.nColorHover)));
                    rc = new Rectangle(0, 0, ClientRectangle.Width, ClientRectangle.Height);
                    graph.DrawString(Text, m_font, brush, rc, m_fmtC);
                }
            }
            else {
                brush = new SolidBrush(Color.FromArgb(255, Color.FromArgb(ConstDef.nColorDisable)));
                rc = new Rectangle(0, 0, ClientRectangle.Width, ClientRectangle.Height);
                graph.DrawString(Text, m_font, brush, rc, m_fmtC);
            }
        }

        /// <summary>
        /// Nine-piece drawing. The state image is cut at column BTN_LEFT_WIDTH and row
        /// BTN_CORNER_SZ. The four corners are copied at their own size, and the edges and middle
        /// are stretched from one-pixel strips at those cut lines, so the source must be at least 2
        /// × BTN_LEFT_WIDTH wide and 2 × BTN_CORNER_SZ tall. It returns early when m_imgNorm is
        /// null, whichever state is current.
        /// </summary>
        public void paintBtnSz(Graphics graph) {
            if (m_imgNorm == null) return;

            int nX, nY;
            int nWidth, nHeight;
            // Every branch below assigns its own rectangle before drawing, so this first value is
            // never used for a draw.
            Rectangle rtAreaDest = new Rectangle(0, 0, m_imgNorm.Width, m_imgNorm.Height);

            if (this.Enabled) {
                // In NORM only a strip of height BTN_BOTTOM_HEIGHT at the top is drawn, as three
                // pieces; the rest of the control shows the background fill.
                if (m_nStat == ConstDef.BTN_STAT_NORM) {
                    // left-bottom
                    rtAreaDest = new Rectangle(0, 0, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_BOTTOM_HEIGHT);
                    graph.DrawImage(m_imgNorm, rtAreaDest, 0, 0, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_BOTTOM_HEIGHT, GraphicsUnit.Pixel);

                    // right-bottom
                    nX = ClientRectangle.Width - ConstDef.BTN_LEFT_WIDTH;
                    rtAreaDest = new Rectangle(nX, 0, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_BOTTOM_HEIGHT);
                    // The right cap is taken from source columns BTN_LEFT_WIDTH to 2 ×
                    // BTN_LEFT_WIDTH, so the source is two caps wide with no separate middle.
                    graph.DrawImage(m_imgNorm, rtAreaDest, ConstDef.BTN_LEFT_WIDTH, 0, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_BOTTOM_HEIGHT, GraphicsUnit.Pixel);

                    // bottom-center
                    nWidth = ClientRectangle.Width - ConstDef.BTN_BOTTOM_HEIGHT;
                    rtAreaDest = new Rectangle(ConstDef.BTN_LEFT_WIDTH, 0, nWidth, ConstDef.BTN_BOTTOM_HEIGHT);
                    // A source width of 1 stretches the single column at x = BTN_LEFT_WIDTH, which
                    // is the first column of the right cap, across nWidth pixels.
                    graph.DrawImage(m_imgNorm, rtAreaDest, ConstDef.BTN_LEFT_WIDTH, 0, 1, ConstDef.BTN_BOTTOM_HEIGHT, GraphicsUnit.Pixel);
                }
                else if (m_nStat == ConstDef.BTN_STAT_HOVER) {
                    // left-top
                    nY = 0;
                    // The hover look uses all nine pieces. For instance, with BTN_LEFT_WIDTH 10
                    // and BTN_CORNER_SZ 8 on a 100 × 50 control, the corners sit at x 0 and 90 and
                    // at y 0 and 42. The top and bottom edges span 80 pixels from x 10, and the
                    // side and middle pieces are 34 pixels tall from y 8.
                    rtAreaDest = new Rectangle(0, nY, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_CORNER_SZ);
                    graph.DrawImage(m_imgHover, rtAreaDest, 0, 0, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_CORNER_SZ, GraphicsUnit.Pixel);

                    // right-top
                    nY = 0;
                    nX = ClientRectangle.Width - ConstDef.BTN_LEFT_WIDTH;
                    rtAreaDest = new Rectangle(nX, nY, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_CORNER_SZ);
                    graph.DrawImage(m_imgHover, rtAreaDest, ConstDef.BTN_LEFT_WIDTH, 0, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_CORNER_SZ, GraphicsUnit.Pixel);

                    // top-center
                    nWidth = ClientRectangle.Width - (ConstDef.BTN_LEFT_WIDTH * 2);
                    nY = 0;
                    nX = ConstDef.BTN_LEFT_WIDTH;
                    rtAreaDest = new Rectangle(nX, nY, nWidth, ConstDef.BTN_CORNER_SZ);
                    graph.DrawImage(m_imgHover, rtAreaDest, ConstDef.BTN_LEFT_WIDTH, 0, 1, ConstDef.BTN_BOTTOM_HEIGHT, GraphicsUnit.Pixel);

                    // left-bottom
                    nY = ClientRectangle.Height - ConstDef.BTN_CORNER_SZ;
                    // Source row BTN_CORNER_SZ is where the lower half of the image begins, so the
                    // bottom corners come from the lower half just as the top corners came from
                    // the upper half.
                    rtAreaDest = new Rectangle(0, nY, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_CORNER_SZ);
                    graph.DrawImage(m_imgHover, rtAreaDest, 0, ConstDef.BTN_CORNER_SZ, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_CORNER_SZ, GraphicsUnit.Pixel);

                    // right-bottom
                    nY = ClientRectangle.Height - ConstDef.BTN_CORNER_SZ;
                    nX = ClientRectangle.Width - ConstDef.BTN_LEFT_WIDTH;
                    rtAreaDest = new Rectangle(nX, nY, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_CORNER_SZ);
                    graph.DrawImage(m_imgHover, rtAreaDest, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_CORNER_SZ, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_CORNER_SZ, GraphicsUnit.Pixel);

                    // bottom-center
                    nWidth = ClientRectangle.Width - (ConstDef.BTN_LEFT_WIDTH * 2);
                    nY = ClientRectangle.Height - ConstDef.BTN_CORNER_SZ;
                    nX = ConstDef.BTN_LEFT_WIDTH;
                    rtAreaDest = new Rectangle(nX, nY, nWidth, ConstDef.BTN_CORNER_SZ);
                    graph.DrawImage(m_imgHover, rtAreaDest, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_CORNER_SZ, 1, ConstDef.BTN_CORNER_SZ, GraphicsUnit.Pixel);

                    // left-center
                    nY = ConstDef.BTN_CORNER_SZ;
                    // This is the height left between the top and bottom rows. OnPaint calls this
                    // method only for heights above 36, which keeps the value positive as long as
                    // BTN_CORNER_SZ is at most 18.
                    nHeight = ClientRectangle.Height - (ConstDef.BTN_CORNER_SZ * 2);
                    nX = 0;
                    rtAreaDest = new Rectangle(nX, nY, ConstDef.BTN_LEFT_WIDTH, nHeight);
                    // A source height of 1 stretches the single row at y = BTN_CORNER_SZ down the
                    // left side.
                    graph.DrawImage(m_imgHover, rtAreaDest, 0, ConstDef.BTN_CORNER_SZ, ConstDef.BTN_LEFT_WIDTH, 1, GraphicsUnit.Pixel);

                    // right-center
                    nY = ConstDef.BTN_CORNER_SZ;
                    nHeight = ClientRectangle.Height - (ConstDef.BTN_CORNER_SZ * 2);
                    nX = ClientRectangle.Width - ConstDef.BTN_LEFT_WIDTH;
                    rtAreaDest = new Rectangle(nX, nY, ConstDef.BTN_LEFT_WIDTH, nHeight);
                    graph.DrawImage(m_imgHover, rtAreaDest, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_CORNER_SZ, ConstDef.BTN_LEFT_WIDTH, 1, GraphicsUnit.Pixel);

                    // center-center
                    nX = ConstDef.BTN_LEFT_WIDTH;
                    nWidth = ClientRectangle.Width - (ConstDef.BTN_LEFT_WIDTH * 2);
                    // nY and nHeight still hold the values set for the right-center piece (the top
                    // of the middle band and its height), so this block must stay after that one.
                    rtAreaDest = new Rectangle(nX, nY, nWidth, nHeight);
                    // One pixel at (BTN_LEFT_WIDTH, BTN_CORNER_SZ) is stretched over the whole
                    // middle area.
                    graph.DrawImage(m_imgHover, rtAreaDest, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_CORNER_SZ, 1, 1, GraphicsUnit.Pixel);
                }
                else if (m_nStat == ConstDef.BTN_STAT_PRESS) {
                    // left-top
                    nY = 0;
                    // Same nine-piece layout and source offsets as the hover branch, drawn from
                    // m_imgPress.
                    rtAreaDest = new Rectangle(0, nY, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_CORNER_SZ);
                    graph.DrawImage(m_imgPress, rtAreaDest, 0, 0, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_CORNER_SZ, GraphicsUnit.Pixel);

                    // right-top
                    nY = 0;
                    nX = ClientRectangle.Width - ConstDef.BTN_LEFT_WIDTH;
                    rtAreaDest = new Rectangle(nX, nY, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_CORNER_SZ);
                    graph.DrawImage(m_imgPress, rtAreaDest, ConstDef.BTN_LEFT_WIDTH, 0, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_CORNER_SZ, GraphicsUnit.Pixel);

                    // top-center
                    nWidth = ClientRectangle.Width - (ConstDef.BTN_LEFT_WIDTH * 2);
                    nY = 0;
                    nX = ConstDef.BTN_LEFT_WIDTH;
                    rtAreaDest = new Rectangle(nX, nY, nWidth, ConstDef.BTN_CORNER_SZ);
                    graph.DrawImage(m_imgPress, rtAreaDest, ConstDef.BTN_LEFT_WIDTH, 0, 1, ConstDef.BTN_BOTTOM_HEIGHT, GraphicsUnit.Pixel);

                    // left-bottom
                    nY = ClientRectangle.Height - ConstDef.BTN_CORNER_SZ;
                    rtAreaDest = new Rectangle(0, nY, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_CORNER_SZ);
                    graph.DrawImage(m_imgPress, rtAreaDest, 0, ConstDef.BTN_CORNER_SZ, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_CORNER_SZ, GraphicsUnit.Pixel);

                    // right-bottom
                    nY = ClientRectangle.Height - ConstDef.BTN_CORNER_SZ;
                    nX = ClientRectangle.Width - ConstDef.BTN_LEFT_WIDTH;
                    rtAreaDest = new Rectangle(nX, nY, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_CORNER_SZ);
                    graph.DrawImage(m_imgPress, rtAreaDest, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_CORNER_SZ, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_CORNER_SZ, GraphicsUnit.Pixel);

                    // bottom-center
                    nWidth = ClientRectangle.Width - (ConstDef.BTN_LEFT_WIDTH * 2);
                    nY = ClientRectangle.Height - ConstDef.BTN_CORNER_SZ;
                    nX = ConstDef.BTN_LEFT_WIDTH;
                    rtAreaDest = new Rectangle(nX, nY, nWidth, ConstDef.BTN_CORNER_SZ);
                    graph.DrawImage(m_imgPress, rtAreaDest, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_CORNER_SZ, 1, ConstDef.BTN_CORNER_SZ, GraphicsUnit.Pixel);

                    // left-center
                    nY = ConstDef.BTN_CORNER_SZ;
                    nHeight = ClientRectangle.Height - (ConstDef.BTN_CORNER_SZ * 2);
                    nX = 0;
                    rtAreaDest = new Rectangle(nX, nY, ConstDef.BTN_LEFT_WIDTH, nHeight);
                    graph.DrawImage(m_imgPress, rtAreaDest, 0, ConstDef.BTN_CORNER_SZ, ConstDef.BTN_LEFT_WIDTH, 1, GraphicsUnit.Pixel);

                    // right-center
                    nY = ConstDef.BTN_CORNER_SZ;
                    nHeight = ClientRectangle.Height - (ConstDef.BTN_CORNER_SZ * 2);
                    nX = ClientRectangle.Width - ConstDef.BTN_LEFT_WIDTH;
                    rtAreaDest = new Rectangle(nX, nY, ConstDef.BTN_LEFT_WIDTH, nHeight);
                    graph.DrawImage(m_imgPress, rtAreaDest, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_CORNER_SZ, ConstDef.BTN_LEFT_WIDTH, 1, GraphicsUnit.Pixel);

                    // center-center
                    nX = ConstDef.BTN_LEFT_WIDTH;
                    nWidth = ClientRectangle.Width - (ConstDef.BTN_LEFT_WIDTH * 2);
                    // This again relies on the nY and nHeight left by the right-center step.
                    rtAreaDest = new Rectangle(nX, nY, nWidth, nHeight);
                    graph.DrawImage(m_imgPress, rtAreaDest, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_CORNER_SZ, 1, 1, GraphicsUnit.Pixel);
                }
            }
            else {
                // left-top
                nY = 0;
                // Disabled drawing is chosen by Enabled alone, whatever m_nStat holds, and uses
                // the same nine-piece layout with m_imgDsbl.
                rtAreaDest = new Rectangle(0, nY, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_CORNER_SZ);
                graph.DrawImage(m_imgDsbl, rtAreaDest, 0, 0, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_CORNER_SZ, GraphicsUnit.Pixel);

                // right-top
                nY = 0;
                nX = ClientRectangle.Width - ConstDef.BTN_LEFT_WIDTH;
                rtAreaDest = new Rectangle(nX, nY, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_CORNER_SZ);
                graph.DrawImage(m_imgDsbl, rtAreaDest, ConstDef.BTN_LEFT_WIDTH, 0, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_CORNER_SZ, GraphicsUnit.Pixel);

                // top-center
                nWidth = ClientRectangle.Width - (ConstDef.BTN_LEFT_WIDTH * 2);
                nY = 0;
                nX = ConstDef.BTN_LEFT_WIDTH;
                rtAreaDest = new Rectangle(nX, nY, nWidth, ConstDef.BTN_CORNER_SZ);
                graph.DrawImage(m_imgDsbl, rtAreaDest, ConstDef.BTN_LEFT_WIDTH, 0, 1, ConstDef.BTN_BOTTOM_HEIGHT, GraphicsUnit.Pixel);

                // left-bottom
                nY = ClientRectangle.Height - ConstDef.BTN_CORNER_SZ;
                rtAreaDest = new Rectangle(0, nY, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_CORNER_SZ);
                graph.DrawImage(m_imgDsbl, rtAreaDest, 0, ConstDef.BTN_CORNER_SZ, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_CORNER_SZ, GraphicsUnit.Pixel);

                // right-bottom
                nY = ClientRectangle.Height - ConstDef.BTN_CORNER_SZ;
                nX = ClientRectangle.Width - ConstDef.BTN_LEFT_WIDTH;
                rtAreaDest = new Rectangle(nX, nY, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_CORNER_SZ);
                graph.DrawImage(m_imgDsbl, rtAreaDest, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_CORNER_SZ, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_CORNER_SZ, GraphicsUnit.Pixel);

                // bottom-center
                nWidth = ClientRectangle.Width - (ConstDef.BTN_LEFT_WIDTH * 2);
                nY = ClientRectangle.Height - ConstDef.BTN_CORNER_SZ;
                nX = ConstDef.BTN_LEFT_WIDTH;
                rtAreaDest = new Rectangle(nX, nY, nWidth, ConstDef.BTN_CORNER_SZ);
                graph.DrawImage(m_imgDsbl, rtAreaDest, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_CORNER_SZ, 1, ConstDef.BTN_CORNER_SZ, GraphicsUnit.Pixel);

                // left-center
                nY = ConstDef.BTN_CORNER_SZ;
                nHeight = ClientRectangle.Height - (ConstDef.BTN_CORNER_SZ * 2);
                nX = 0;
                rtAreaDest = new Rectangle(nX, nY, ConstDef.BTN_LEFT_WIDTH, nHeight);
                graph.DrawImage(m_imgDsbl, rtAreaDest, 0, ConstDef.BTN_CORNER_SZ, ConstDef.BTN_LEFT_WIDTH, 1, GraphicsUnit.Pixel);

                // right-center
                nY = ConstDef.BTN_CORNER_SZ;
                nHeight = ClientRectangle.Height - (ConstDef.BTN_CORNER_SZ * 2);
                nX = ClientRectangle.Width - ConstDef.BTN_LEFT_WIDTH;
                rtAreaDest = new Rectangle(nX, nY, ConstDef.BTN_LEFT_WIDTH, nHeight);
                graph.DrawImage(m_imgDsbl, rtAreaDest, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_CORNER_SZ, ConstDef.BTN_LEFT_WIDTH, 1, GraphicsUnit.Pixel);

                // center-center
                nX = ConstDef.BTN_LEFT_WIDTH;
                nWidth = ClientRectangle.Width - (ConstDef.BTN_LEFT_WIDTH * 2);
                // This relies on the nY and nHeight from the right-center step, as above.
                rtAreaDest = new Rectangle(nX, nY, nWidth, nHeight);
                graph.DrawImage(m_imgDsbl, rtAreaDest, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_CORNER_SZ, 1, 1, GraphicsUnit.Pixel);
            }
        }

        /// <summary>
        /// Single-row drawing for controls 36 pixels tall or less. For every state, including
        /// disabled, it draws a left cap, a right cap and a stretched middle along the top, each
        /// BTN_BOTTOM_HEIGHT tall. The source offsets are the same as in the NORM branch of
        /// paintBtnSz.
        /// </summary>
        public void paintBtn(Graphics graph) {
            if (m_imgNorm == null) return;
             int nX;
            Rectangle rtAreaDest = new Rectangle(0, 0, m_imgNorm.Width, m_imgNorm.Height);

            if (this.Enabled) {
                if (m_nStat == ConstDef.BTN_STAT_NORM) {
                    // left-bottom
                    rtAreaDest = new Rectangle(0, 0, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_BOTTOM_HEIGHT);
                    graph.DrawImage(m_imgNorm, rtAreaDest, 0, 0, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_BOTTOM_HEIGHT, GraphicsUnit.Pixel);

                    // right-bottom
                    nX = ClientRectangle.Width - ConstDef.BTN_LEFT_WIDTH;
                    rtAreaDest = new Rectangle(nX, 0, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_BOTTOM_HEIGHT);
                    // The right cap comes from source columns BTN_LEFT_WIDTH onward and is placed
                    // flush with the right edge at Width − BTN_LEFT_WIDTH.
                    graph.DrawImage(m_imgNorm, rtAreaDest, ConstDef.BTN_LEFT_WIDTH, 0, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_BOTTOM_HEIGHT, GraphicsUnit.Pixel);

                    // bottom-center
                    int nWidth = ClientRectangle.Width - ConstDef.BTN_BOTTOM_HEIGHT;
                    rtAreaDest = new Rectangle(ConstDef.BTN_LEFT_WIDTH, 0, nWidth, ConstDef.BTN_BOTTOM_HEIGHT);
                    // The one-pixel column at x = BTN_LEFT_WIDTH is stretched across nWidth.
                    graph.DrawImage(m_imgNorm, rtAreaDest, ConstDef.BTN_LEFT_WIDTH, 0, 1, ConstDef.BTN_BOTTOM_HEIGHT, GraphicsUnit.Pixel);
                }
                else if (m_nStat == ConstDef.BTN_STAT_HOVER) {
                    // left-bottom
                    rtAreaDest = new Rectangle(0, 0, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_BOTTOM_HEIGHT);
                    graph.DrawImage(m_imgHover, rtAreaDest, 0, 0, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_BOTTOM_HEIGHT, GraphicsUnit.Pixel);

                    // right-bottom
                    nX = ClientRectangle.Width - ConstDef.BTN_LEFT_WIDTH;
                    rtAreaDest = new Rectangle(nX, 0, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_BOTTOM_HEIGHT);
                    graph.DrawImage(m_imgHover, rtAreaDest, ConstDef.BTN_LEFT_WIDTH, 0, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_BOTTOM_HEIGHT, GraphicsUnit.Pixel);

                    // bottom-center
                    int nWidth = ClientRectangle.Width - ConstDef.BTN_BOTTOM_HEIGHT;
                    rtAreaDest = new Rectangle(ConstDef.BTN_LEFT_WIDTH, 0, nWidth, ConstDef.BTN_BOTTOM_HEIGHT);
                    graph.DrawImage(m_imgHover, rtAreaDest, ConstDef.BTN_LEFT_WIDTH, 0, 1, ConstDef.BTN_BOTTOM_HEIGHT, GraphicsUnit.Pixel);
                }
                else if (m_nStat == ConstDef.BTN_STAT_PRESS) {
                    // left-bottom
                    rtAreaDest = new Rectangle(0, 0, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_BOTTOM_HEIGHT);
                    graph.DrawImage(m_imgPress, rtAreaDest, 0, 0, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_BOTTOM_HEIGHT, GraphicsUnit.Pixel);

                    // right-bottom
                    nX = ClientRectangle.Width - ConstDef.BTN_LEFT_WIDTH;
                    rtAreaDest = new Rectangle(nX, 0, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_BOTTOM_HEIGHT);
                    graph.DrawImage(m_imgPress, rtAreaDest, ConstDef.BTN_LEFT_WIDTH, 0, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_BOTTOM_HEIGHT, GraphicsUnit.Pixel);

                    // bottom-center
                    int nWidth = ClientRectangle.Width - ConstDef.BTN_BOTTOM_HEIGHT;
                    rtAreaDest = new Rectangle(ConstDef.BTN_LEFT_WIDTH, 0, nWidth, ConstDef.BTN_BOTTOM_HEIGHT);
                    graph.DrawImage(m_imgPress, rtAreaDest, ConstDef.BTN_LEFT_WIDTH, 0, 1, ConstDef.BTN_BOTTOM_HEIGHT, GraphicsUnit.Pixel);
                }
            }
            else {
                // left-bottom
                rtAreaDest = new Rectangle(0, 0, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_BOTTOM_HEIGHT);
                // When Enabled is false, m_imgDsbl is used here whatever m_nStat holds.
                graph.DrawImage(m_imgDsbl, rtAreaDest, 0, 0, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_BOTTOM_HEIGHT, GraphicsUnit.Pixel);

                // right-bottom
                nX = ClientRectangle.Width - ConstDef.BTN_LEFT_WIDTH;
                rtAreaDest = new Rectangle(nX, 0, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_BOTTOM_HEIGHT);
                graph.DrawImage(m_imgDsbl, rtAreaDest, ConstDef.BTN_LEFT_WIDTH, 0, ConstDef.BTN_LEFT_WIDTH, ConstDef.BTN_BOTTOM_HEIGHT, GraphicsUnit.Pixel);

                // bottom-center
                int nWidth = ClientRectangle.Width - ConstDef.BTN_BOTTOM_HEIGHT;
                rtAreaDest = new Rectangle(ConstDef.BTN_LEFT_WIDTH, 0, nWidth, ConstDef.BTN_BOTTOM_HEIGHT);
                graph.DrawImage(m_imgDsbl, rtAreaDest, ConstDef.BTN_LEFT_WIDTH, 0, 1, ConstDef.BTN_BOTTOM_HEIGHT, GraphicsUnit.Pixel);
            }
        }

        #endregion

        #region USER METHODS
        /// <summary>
        /// Stores the new state and reports whether it differed, which callers use to decide on
        /// Invalidate. For example, repeated OnMouseMove calls while already in HOVER return false
        /// and cause no repaint. Any integer is accepted; a value matching no BTN_STAT constant
        /// leaves an enabled button showing only its background fill.
        /// </summary>
        public bool setCurStat(int nStat) {
            if (m_nStat != nStat) {
                m_nStat = nStat;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Reads the whole file into memory and decodes it from a MemoryStream, so the file itself
        /// is not kept open by the image. The stream is left undisposed, which Image.FromStream
        /// needs for as long as the image is used. A missing file, or an nStat matching no state,
        /// leaves the current image as it was.
        /// </summary>
        public void setImgPath(int nStat, String sPath) {
            if (!File.Exists(sPath)) {
                return;
            }

            if (nStat == ConstDef.BTN_STAT_NORM)       m_imgNorm  = Image.FromStream(new MemoryStream(File.ReadAllBytes(sPath)));
            else if (nStat == ConstDef.BTN_STAT_HOVER) m_imgHover = Image.FromStream(new MemoryStream(File.ReadAllBytes(sPath)));
            else if (nStat == ConstDef.BTN_STAT_PRESS) m_imgPress = Image.FromStream(new MemoryStream(File.ReadAllBytes(sPath)));
            else if (nStat == ConstDef.BTN_STAT_DSBL)  m_imgDsbl  = Image.FromStream(new MemoryStream(File.ReadAllBytes(sPath)));
        }

        #endregion
    }

    /// <summary>
    /// CsBtn with its text cleared and a 36-pixel icon drawn centered over the state image.
    /// </summary>
    public class IcoBtn : CsBtn {
        public Image m_imgIco = null;

        public IcoBtn() {
            // With Text empty, paintStr draws an empty string, so only the images show.
            Text = "";
        }

        /// <summary>
        /// Returns false and writes a debug message when the file is missing, keeping any earlier
        /// icon; otherwise it loads the icon from memory the same way setImgPath does.
        /// </summary>
        public bool setIcoPath(String sPath) {
            if (!File.Exists(sPath)) {
                string sErr = string.Format("Unable to find icon file. Path={0}", sPath);
                System.Diagnostics.Debug.WriteLine(sErr);
                return false;
            }

            m_imgIco = Image.FromStream(new MemoryStream(File.ReadAllBytes(sPath)));
            return true;
        }

        protected override void OnPaint(PaintEventArgs e) {
            // Without an icon nothing is painted at all, not even the background, because this
            // return comes before base.OnPaint.
            if (m_imgIco == null) return;
            base.OnPaint(e);

            int nX;
            int nIcoSz = 36;
            // Centers the icon: on a 100 × 50 control, nX = (100 − 36) / 2 = 32 and nY = (50 − 36)
            // / 2 = 7. Controls smaller than 36 pixels give a negative offset.
            nX = (ClientRectangle.Width - nIcoSz) / 2;
            int nY = (Height - nIcoSz) / 2;
            Rectangle rtAreaDest = new Rectangle(nX, nY, nIcoSz, nIcoSz);
            // The icon is scaled into the 36 × 36 rectangle whatever its own size, and it is drawn
            // after base.OnPaint so it sits above the background and image pieces.
            e.Graphics.DrawImage(m_imgIco, rtAreaDest);
        }
    }

    /// <summary>
    /// Plain Button clipped to an ellipse inset from its edges.
    /// </summary>
    public class RoundButton : Button {

        public RoundButton() {
        }
        protected override void OnPaint(PaintEventArgs e) {
            System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
            // The ellipse starts at (2, 2) and is 6 pixels smaller in each direction, leaving 2
            // pixels at the top and left and 4 at the right and bottom; a 100 × 40 button keeps x
            // 2 to 96 and y 2 to 36. Rebuilding the region on every paint makes the shape follow
            // size changes.
            gp.AddEllipse(2, 2, this.ClientSize.Width - 6, this.ClientSize.Height - 6);
            this.Region = new Region(gp);
            base.OnPaint(e);
        }
        private bool m_bEnable = true;
        public bool bEnable {
            get { return m_bEnable; }
            set { m_bEnable = value; }
        }

    }

    /// <summary>
    /// Plain Button clipped to a rectangle with rounded corners.
    /// </summary>
    public class SquareButton : Button {

        public SquareButton() {
        }
        protected override void OnPaint(PaintEventArgs e) {
            // CreateRoundRectRgn takes corner coordinates, not a size. On a 100 × 60 button the
            // region therefore runs from x 4 to 92 and y 4 to 52, with corners rounded by a 20 ×
            // 20 ellipse.
            IntPtr hRgn = CreateRoundRectRgn(4, 4, this.ClientSize.Width-8, this.ClientSize.Height-8, 20, 20);
            this.Region = System.Drawing.Region.FromHrgn(hRgn);
            // Region.FromHrgn builds its own GDI+ region from the handle, so the GDI region is
            // released right after with DeleteObject.
            DeleteObject(hRgn);

            base.OnPaint(e);
        }

        [DllImport("Gdi32.dll")]
        private static extern IntPtr CreateRoundRectRgn
        (
         int nLeftRect, // x-coordinate of upper-left corner
         int nTopRect, // y-coordinate of upper-left corner
         int nRightRect, // x-coordinate of lower-right corner
         int nBottomRect, // y-coordinate of lower-right corner
         int nWidthEllipse, // width of ellipse
         int nHeightEillipse // height of ellipse
        );

        [DllImport("Gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        private bool m_bEnable = true;
        public bool bEnable {
            get { return m_bEnable; }
            set { m_bEnable = value; }
        }
    }

    /// <summary>
    /// CsBtn variant that draws whole images from embedded resources, scaled to the control, and
    /// shows no text.
    /// </summary>
    public class VPPlayBtn : CsBtn {

        #region CONSTRUCTOR
        /// <summary>
        /// The CsBtn constructor has already run by this point: it set the font and format, tried
        /// the file images and subscribed its own enter and leave handlers. The fields are set
        /// again here, and the resource images replace any file images.
        /// </summary>
        public VPPlayBtn() {
            m_nStat = ConstDef.BTN_STAT_NORM;
            m_font = new Font(CsFont.PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);

            m_fmtC = new StringFormat();
            m_fmtC.Alignment = StringAlignment.Center;
            m_fmtC.LineAlignment = StringAlignment.Center;

            // normal state
            m_imgNorm = VPTool.Properties.Resources.play;

            // hover state
            m_imgHover = VPTool.Properties.Resources.PlayHover;

            // press state
            m_imgPress = VPTool.Properties.Resources.Playpress;

            // disable
            m_imgDsbl = VPTool.Properties.Resources.PlayDisable;

            // event handlers
            this.MouseEnter += new EventHandler(OnMouseEnter);
            // Each enter or leave now runs both CsBtn's handler and this one. The first changes
            // the state and invalidates; the second finds the state already set, so setCurStat
            // returns false and no second repaint is queued.
            this.MouseLeave += new EventHandler(OnMouseLeave);
        }

        #endregion
        private bool m_bEnable = true;
        public bool bEnable {
            get { return m_bEnable; }
            set { m_bEnable = value; }
        }

        #region MOUSE
        private void OnMouseEnter(Object sender, EventArgs e) {
            if (setCurStat(ConstDef.BTN_STAT_HOVER)) Invalidate();
        }

        private void OnMouseLeave(Object sender, EventArgs e) {
            if (setCurStat(ConstDef.BTN_STAT_NORM)) Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e) {
            //원래 오버는 Hover 상태가 되지만 눌림 상태가 펑션 종료 후에도 누르고 있으면
            //오버 상태가 되어 누름 상태를 유지하도록 변경 
            if (m_nStat == ConstDef.BTN_STAT_PRESS) { }
            else if (setCurStat(ConstDef.BTN_STAT_HOVER)) Invalidate();

            // CsBtn.OnMouseMove, reached here, repeats the same check and finds nothing left to
            // change.
            base.OnMouseMove(e);
        }

        protected override void OnMouseDown(MouseEventArgs e) {
            if (setCurStat(ConstDef.BTN_STAT_PRESS)) Invalidate();
            // The base call reaches CsBtn.OnMouseDown, whose setCurStat returns false, so the
            // state change and Invalidate happen only once.
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e) {
            if (setCurStat(ConstDef.BTN_STAT_HOVER)) Invalidate();
            base.OnMouseUp(e);
        }
        #endregion

        #region PAINT
        /// <summary>
        /// Replaces CsBtn's painting entirely: paintStr is never called, so Text is not shown. This
        /// paintBtn hides CsBtn's non-virtual paintBtn, so a call through a CsBtn reference runs
        /// the base version instead.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e) {
            e.Graphics.Clear(Color.Transparent);
            paintBtn(e.Graphics);
        }

        /// <summary>
        /// Left empty so that no default background is painted; the Clear in OnPaint is the only
        /// background step.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e) {
        }

        public void paintBtn(Graphics graph) {
            if (m_imgNorm == null) return;
            Rectangle rtAreaDest = new Rectangle(0, 0, m_imgNorm.Width, m_imgNorm.Height);

            if (this.Enabled) {
                if (m_nStat == ConstDef.BTN_STAT_NORM) {
                    // The image is cast to Bitmap, which throws if it is some other Image type.
                    // MakeTransparent changes the bitmap held in the field itself, so the change
                    // persists and is applied again on every paint.
                    Bitmap btnImg = (Bitmap)m_imgNorm;
                    btnImg.MakeTransparent();
                    // The whole image is scaled to the control's full size instead of being cut
                    // into pieces; for example, a 64 × 64 image on a 48 × 48 button is shrunk to
                    // 48 × 48.
                    rtAreaDest = new Rectangle(0, 0, Width,Height);
                    graph.DrawImage(btnImg, rtAreaDest, 0, 0, btnImg.Width, btnImg.Height, GraphicsUnit.Pixel);
                    // Only the NORM branch sets BackColor, and the value stays set in the other
                    // states.
                    this.BackColor = Color.Pink;
                }
                else if (m_nStat == ConstDef.BTN_STAT_HOVER) {
                    Bitmap btnImg = (Bitmap)m_imgHover;
                    btnImg.MakeTransparent();
                    rtAreaDest = new Rectangle(0, 0, Width, Height);
                    graph.DrawImage(btnImg, rtAreaDest, 0, 0, btnImg.Width, btnImg.Height, GraphicsUnit.Pixel);
               }
                else if (m_nStat == ConstDef.BTN_STAT_PRESS) {
                    Bitmap btnImg = (Bitmap)m_imgPress;
                    btnImg.MakeTransparent();
                    rtAreaDest = new Rectangle(0, 0, Width, Height);
                    graph.DrawImage(btnImg, rtAreaDest, 0, 0, btnImg.Width, btnImg.Height, GraphicsUnit.Pixel);
                }
            }
            else {
                // Disabled drawing depends on Enabled alone, whatever m_nStat holds.
                Bitmap btnImg = (Bitmap)m_imgDsbl;
                btnImg.MakeTransparent();
                rtAreaDest = new Rectangle(0, 0, Width, Height);
                graph.DrawImage(btnImg, rtAreaDest, 0, 0, btnImg.Width, btnImg.Height, GraphicsUnit.Pixel);
            }
        }

        #endregion
    }
}
