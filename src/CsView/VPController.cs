/*
 * Two owner-drawn Windows Forms buttons for a virtual panel, each painting a PNG skin from
 * app\img\VP under the application base directory with centred text on top. Each keeps a numeric
 * state in m_nStat: 16 normal, 17 hover, 18 pressed, with 19 used as the image slot for the
 * disabled skin. Mouse handlers move that state and repaint only when setCurStat reports a change.
 * OnPaint then clears the background, draws the skin for the state (or the disabled skin when
 * Enabled is false) and writes the text last. VPPrimaryBtn goes back to hover after a release,
 * while VPSecondaryBtn_kpDown stays pressed until a caller resets it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Emgu.CV;
using CsFont;
using CsMod;

namespace CsView
{
    #region VirtualPanel Button
    /// <summary>
    /// Primary virtual-panel button that takes m_nStat, m_font, m_fmtC, the image fields,
    /// setImgPath, setCurStat and paintBtnSz from CsBtn rather than declaring them here.
    /// </summary>
    public class VPPrimaryBtn : CsBtn
    {
        #region Public Members
        #endregion

        #region Public Methods

        public VPPrimaryBtn()
        {
            // Starts in the normal state so the first paint uses the normal skin and text colour.
            m_nStat = 16;
            m_font = new System.Drawing.Font(PrivateFont.pfc.Families[2], 16f, System.Drawing.GraphicsUnit.Pixel);
            m_fmtC = new System.Drawing.StringFormat();
            m_fmtC.Alignment = System.Drawing.StringAlignment.Center;
            m_fmtC.LineAlignment = System.Drawing.StringAlignment.Center;

            // Each skin path is resolved against the application base directory and registered
            // under the state number (16 to 19) whose image it supplies.
            string sPath = string.Format(@"{0}\{1}\{2}\btn_norm.png", "app", "img", "VP");
            sPath = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, sPath);
            this.setImgPath(16, sPath);

            sPath = string.Format(@"{0}\{1}\{2}\btn_hover.png", "app", "img", "VP");
            sPath = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, sPath);
            this.setImgPath(17, sPath);

            sPath = string.Format(@"{0}\{1}\{2}\btn_press.png", "app", "img", "VP");
            sPath = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, sPath);
            this.setImgPath(18, sPath);

            sPath = string.Format(@"{0}\{1}\{2}\btn_dsbl.png", "app", "img", "VP");
            sPath = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, sPath);
            this.setImgPath(19, sPath);

            // Enter and leave arrive as events, while move, down and up are handled by the
            // overrides below.
            this.MouseEnter += new System.EventHandler(this.OnMouseEnter);
            this.MouseLeave += new System.EventHandler(this.OnMouseLeave);

        }
        private void OnMouseEnter(object sender, System.EventArgs e)
        {

            // Repaints only when setCurStat returns true, so entering again in the same state
            // causes no extra paint.
            if (this.setCurStat(17))
            {
                this.Invalidate();
            }
        }
        private void OnMouseLeave(object sender, System.EventArgs e)
        {
            if (this.setCurStat(16))
            {
                this.Invalidate();
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // While the button is held down, moving the cursor over it must not replace the
            // pressed look with hover.
            if (m_nStat == 18)
            {
                //do nothing
            }
            else
            {
                if (this.setCurStat(17))
                {
                    this.Invalidate();
                }
            }

            base.OnMouseMove(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (this.setCurStat(18))
            {
                this.Invalidate();
            }

            base.OnMouseDown(e);
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // After a release the cursor is still over the button, so it shows hover rather than
            // normal; a later MouseLeave returns it to 16.
            if (this.setCurStat(17))
            {
                this.Invalidate();
            }
            base.OnMouseUp(e);
        }
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            // Clearing first gives a solid dark backdrop that shows through any transparent parts
            // of the skin.
            e.Graphics.Clear(System.Drawing.Color.FromArgb(255, System.Drawing.ColorTranslator.FromHtml("#212A39")));

            // Controls taller than 36 pixels use paintBtnSz from CsBtn, because paintBtn below
            // only draws a fixed 36-pixel-tall strip.
            if (this.Height > 36)
            {
                this.paintBtnSz(e.Graphics);
            }
            else
            {
                this.paintBtn(e.Graphics);
            }
            // Text is drawn after the skin so it sits on top of it.
            this.paintStr(e.Graphics);

        }

        /// <summary>
        /// Uses the same dark text colour for normal, hover and pressed and a grey one when
        /// disabled. An enabled button in any other state, such as 19, gets no text. The rectangle
        /// starts at y=1, shifting the text one pixel down.
        /// </summary>
        public void paintStr(System.Drawing.Graphics graph)
        {
            Rectangle rt;
            SolidBrush brushTxt;
            if (this.Enabled == true)
            {

                if (m_nStat == 16)
                {
                    brushTxt = new SolidBrush(Color.FromArgb(255, ColorTranslator.FromHtml("#212A39")));
                    rt = new System.Drawing.Rectangle(0, 1, this.ClientRectangle.Width, this.ClientRectangle.Height);
                    graph.DrawString(this.Text, m_font, brushTxt, rt, m_fmtC);
                }
                else if (m_nStat == 17 || m_nStat == 18)
                {
                    brushTxt = new SolidBrush(Color.FromArgb(255, ColorTranslator.FromHtml("#212A39")));
                    rt = new System.Drawing.Rectangle(0, 1, this.ClientRectangle.Width, this.ClientRectangle.Height);
                    graph.DrawString(this.Text, m_font, brushTxt, rt, m_fmtC);
                }
            }
            else
            {
                brushTxt = new SolidBrush(Color.FromArgb(255, ColorTranslator.FromHtml("#4B596C")));
                rt = new System.Drawing.Rectangle(0, 1, this.ClientRectangle.Width, this.ClientRectangle.Height);
                graph.DrawString(this.Text, m_font, brushTxt, rt, m_fmtC);

            }
        }
        /// <summary>
        /// Splits the button into two halves so the skin's left and right ends stay at the button's
        /// ends at any width. The left half copies the image's first Width/2 columns and the right
        /// half its last Width/2 columns. For a 100-pixel button and a 200-pixel image, columns
        /// 0-49 go to x 0-49 and columns 150-199 go to x 50-99. With Width 101 the halves are 50
        /// each, so the last column is left as background.
        /// </summary>
        public void paintBtn(System.Drawing.Graphics graph)
        {
            // Only the normal image is checked, so without it nothing is drawn in any state,
            // disabled included.
            if (m_imgNorm == null)
                return;

            Rectangle rt = new System.Drawing.Rectangle(0, 0, m_imgNorm.Width, m_imgNorm.Height);
            if (this.Enabled == true)
            {
                int nBtWidth = this.Width / 2;

                if (m_nStat == 16)
                {
                    Bitmap bm = (Bitmap)m_imgNorm;
                    bm.MakeTransparent();

                    //left
                    rt = new System.Drawing.Rectangle(0, 0, nBtWidth, 36);
                    graph.DrawImage(bm, rt, 0, 0, nBtWidth, 36, System.Drawing.GraphicsUnit.Pixel);


                    //right
                    rt = new System.Drawing.Rectangle(nBtWidth, 0, nBtWidth, 36);
                    graph.DrawImage(bm, rt, bm.Width - nBtWidth, 0, nBtWidth, 36, System.Drawing.GraphicsUnit.Pixel);

                }
                else if (m_nStat == 17)
                {
                    Bitmap bm = (Bitmap)m_imgHover;
                    bm.MakeTransparent();

                    //left
                    rt = new System.Drawing.Rectangle(0, 0, nBtWidth, 36);
                    graph.DrawImage(bm, rt, 0, 0, nBtWidth, 36, System.Drawing.GraphicsUnit.Pixel);


                    //right
                    rt = new System.Drawing.Rectangle(nBtWidth, 0, nBtWidth, 36);
                    graph.DrawImage(bm, rt, bm.Width - nBtWidth, 0, nBtWidth, 36, System.Drawing.GraphicsUnit.Pixel);

                }
                else if (m_nStat == 18)
                {
                    Bitmap bm = (Bitmap)m_imgPress;
                    bm.MakeTransparent();

                    //left
                    rt = new System.Drawing.Rectangle(0, 0, nBtWidth, 36);
                    graph.DrawImage(bm, rt, 0, 0, nBtWidth, 36, System.Drawing.GraphicsUnit.Pixel);


                    //right
                    rt = new System.Drawing.Rectangle(nBtWidth, 0, nBtWidth, 36);
                    graph.DrawImage(bm, rt, bm.Width - nBtWidth, 0, nBtWidth, 36, System.Drawing.GraphicsUnit.Pixel);
                }
            }
            else
            {
                // A disabled button always shows the disabled skin, whatever m_nStat holds.
                int nBtWidth = this.Width / 2;
                Bitmap bm = (Bitmap)m_imgDsbl;
                bm.MakeTransparent();

                //left
                rt = new System.Drawing.Rectangle(0, 0, nBtWidth, 36);
                graph.DrawImage(bm, rt, 0, 0, nBtWidth, 36, System.Drawing.GraphicsUnit.Pixel);


                //right
                rt = new System.Drawing.Rectangle(nBtWidth, 0, nBtWidth, 36);
                graph.DrawImage(bm, rt, bm.Width - nBtWidth, 0, nBtWidth, 36, System.Drawing.GraphicsUnit.Pixel);

            }

        }


        #endregion

        #region Private Members

        #endregion
    }

    /// <summary>
    /// Secondary button that stays down once pressed. A press or release leaves it in 18, and hover
    /// changes are then ignored. Only a caller calling setCurStat with 16 (emCurStat.NORM) brings
    /// it back to normal.
    /// </summary>
    public class VPSecondaryBtn_kpDown : System.Windows.Forms.Button
    {
        // the states a caller sets to show the choice made: normal (16) and kept down (18)
        public enum emCurStat
        {
            NORM = 16,
            PRESS = 18
        }

        #region Public Members 

        /// <summary>
        /// Current visual state (16 normal, 17 hover, 18 pressed). It is public, so owners can read
        /// or set it directly.
        /// </summary>
        public int m_nStat;
        public StringFormat m_fmtC;
        public Font m_font;
        /// <summary>
        /// The image fields stay null when their file is missing; paintBtnSz draws no image at all
        /// while m_imgNorm is null.
        /// </summary>
        public Image m_imgNorm = null;
        public Image m_imgHover = null;
        public Image m_imgPress = null;
        public Image m_imgDsbl = null;

        #endregion

        #region Public Methods
        public VPSecondaryBtn_kpDown()
        {
            this.m_nStat = 16;
            this.m_font = new Font(ConstDef.sFontName, 24f, System.Drawing.GraphicsUnit.Pixel);
            this.m_fmtC = new System.Drawing.StringFormat();
            this.m_fmtC.Alignment = System.Drawing.StringAlignment.Center;
            this.m_fmtC.LineAlignment = System.Drawing.StringAlignment.Center;

            // Each file is loaded into the image field for the state number passed to setImgPath.
            string sPath = string.Format(@"{0}\{1}\{2}\btn_norm_secondary.png", "app", "img", "VP");
            sPath = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, sPath);
            this.setImgPath(16, sPath);

            sPath = string.Format(@"{0}\{1}\{2}\btn_press.png", "app", "img", "VP");
            sPath = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, sPath);
            this.setImgPath(17, sPath);

            sPath = string.Format(@"{0}\{1}\{2}\btn_hover_secondary.png", "app", "img", "VP");
            sPath = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, sPath);
            this.setImgPath(18, sPath);

            sPath = string.Format(@"{0}\{1}\{2}\btn_dsbl_secondary.png", "app", "img", "VP");
            sPath = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, sPath);
            this.setImgPath(19, sPath);

            this.MouseEnter += new System.EventHandler(this.OnMouseEnter);
            this.MouseLeave += new System.EventHandler(this.OnMouseLeave);

        }

        /// <summary>
        /// Loads the file's bytes into memory before creating the Image, so the file on disk is not
        /// kept open by it. A missing file, or a state outside 16-19, leaves the fields unchanged.
        /// The MemoryStream is not disposed, which an Image made from a stream needs for as long as
        /// it is used.
        /// </summary>
        public void setImgPath(int nStat, string sPath)
        {
            if (!System.IO.File.Exists(sPath))
                return;
            if (nStat == 16)
                this.m_imgNorm = System.Drawing.Image.FromStream(new System.IO.MemoryStream(System.IO.File.ReadAllBytes(sPath)));
            else if (nStat == 17)
                this.m_imgHover = System.Drawing.Image.FromStream(new System.IO.MemoryStream(System.IO.File.ReadAllBytes(sPath)));
            else if (nStat == 18)
                this.m_imgPress = System.Drawing.Image.FromStream(new System.IO.MemoryStream(System.IO.File.ReadAllBytes(sPath)));
            else if (nStat == 19)
                this.m_imgDsbl = System.Drawing.Image.FromStream(new System.IO.MemoryStream(System.IO.File.ReadAllBytes(sPath)));
        }


        private void OnMouseEnter(object sender, System.EventArgs e)
        {
            // Once pressed, entering must not switch to hover, so the down look persists.
            if (m_nStat == 18)
            {
                //do nothing
            }
            else
            {
                if (this.setCurStat(17))
                {
                    this.Invalidate();
                }
            }
        }

        private void OnMouseLeave(object sender, System.EventArgs e)
        {
            // A pressed button also stays pressed after the cursor leaves.
            if (m_nStat == 18)
            {
                //do nothing
            }
            else
            {
                if (this.setCurStat(16))
                {
                    this.Invalidate();
                }
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // A release also ends in 18, so a click leaves the button down instead of returning to
            // hover as VPPrimaryBtn does.
            if (this.setCurStat(18))
            {
                this.Invalidate();
            }

            base.OnMouseUp(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (m_nStat == 18)
            {
                //do nothing
            }
            else
            {
                if (this.setCurStat(17))
                {
                    this.Invalidate();
                }
            }

            base.OnMouseMove(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (this.setCurStat(18))
            {
                this.Invalidate();
            }

            base.OnMouseDown(e);
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            // Always takes the nine-part painter, whatever the control's height.
            e.Graphics.Clear(ColorTranslator.FromHtml("#364356"));
            this.paintBtnSz(e.Graphics);
            this.paintStr(e.Graphics);
        }

        /// <summary>
        /// Paints the skin for the current state, scaled to the client area.
        /// </summary>
        public void paintBtnSz(System.Drawing.Graphics graph)
        {
            if (this.m_imgNorm == null)
                return;

            int nXTrans, nYTrans, nWidTrans, nHeiTrans;

            Rectangle rt = new System.Drawing.Rectangle(0, 0, m_imgNorm.Width, m_imgNorm.Height);

            if (this.Enabled == true)
            {
                // In the normal state no image is drawn, so only the background cleared in OnPaint
                // and the text show.
                if (m_nStat == 16)
                {


                }
                else if (m_nStat == 17)
                {
                    #region +++++"m_imgHover" not display upper outer boder of button +++++

                    nXTrans = 0;
                    nYTrans = 0;
                    Bitmap bm = (Bitmap)m_imgHover;
                    bm.MakeTransparent();

                    //Paint Full Image Button included inner and outer area
                    rt = new System.Drawing.Rectangle(nXTrans, nYTrans, this.ClientRectangle.Width, this.ClientRectangle.Height);
                    // Hover crops the 32×32 block at (2,2) of the hover image and stretches it
                    // over the whole client area.
                    graph.DrawImage(bm, rt, 0 + 2, 0 + 2, 32, 32, System.Drawing.GraphicsUnit.Pixel);

                    #endregion
                }
                else if (m_nStat == 18)
                {

                    #region +++++ Paint "m_imgPress" don't show upper outer boder of button ++++++

                    nXTrans = 0;
                    nYTrans = 0;
                    // Pressed is drawn in nine parts. The 18-pixel corners are copied unscaled,
                    // and the edges and centre are stretched from strips one pixel thick, so the
                    // corners keep their shape at any size.
                    Bitmap bm = (Bitmap)m_imgPress;
                    bm.MakeTransparent();

                    //++++ Paint Left Rectangle Area
                    rt = new System.Drawing.Rectangle(nXTrans, nYTrans, 18, 18);
                    graph.DrawImage(bm, rt, 0, 0, 18, 18, System.Drawing.GraphicsUnit.Pixel); //DrawImage(image, destination rect, source rect, unit)

                    //++++ Paint Right Rectangle Area
                    nXTrans = this.ClientRectangle.Width - 18;
                    // The right column is 16 wide at Width-18, sourced from x =
                    // m_imgNorm.Width-16, so the control's last 2 columns stay background.
                    rt = new System.Drawing.Rectangle(nXTrans, nYTrans, 16, 18);
                    graph.DrawImage(bm, rt, m_imgNorm.Width - 18 + 2, 0, 16, 18, System.Drawing.GraphicsUnit.Pixel); //DrawImage(image, destination rect, source rect, unit)

                    //++++ Paint Top Rectangle Area
                    nWidTrans = this.ClientRectangle.Width - 36;
                    nXTrans = 18;
                    // The top edge stretches the one-pixel-wide column at x=18 across Width-36
                    // pixels, with a height of half the normal image's height.
                    rt = new System.Drawing.Rectangle(nXTrans, nYTrans, nWidTrans, m_imgNorm.Height / 2);
                    graph.DrawImage(bm, rt, 18, 0, 1, 18, System.Drawing.GraphicsUnit.Pixel);

                    #endregion

                    #region +++++"BtnSecondaryDispPress" paint Inside Rectangle Area  -+++++
                    nXTrans = 0;
                    // The bottom row starts 18 pixels above the bottom but is only 16 tall,
                    // leaving the last 2 rows as background. For Height 50 it covers rows 32-47.
                    nYTrans = this.ClientRectangle.Height - 18;
                    rt = new System.Drawing.Rectangle(nXTrans, nYTrans, 18, 16);
                    graph.DrawImage(bm, rt, 0, 18, 18, 18, System.Drawing.GraphicsUnit.Pixel);

                    nXTrans = this.ClientRectangle.Width - 18;
                    rt = new System.Drawing.Rectangle(nXTrans, nYTrans, 16, 16);
                    graph.DrawImage(bm, rt, m_imgNorm.Width - 18 + 2, 18, 16, 18, System.Drawing.GraphicsUnit.Pixel);

                    nWidTrans = this.ClientRectangle.Width - 36;
                    nXTrans = 18;
                    rt = new System.Drawing.Rectangle(nXTrans, nYTrans, nWidTrans, 16);
                    graph.DrawImage(bm, rt, 18, 18, 1, 18, System.Drawing.GraphicsUnit.Pixel);

                    #endregion

                    #region +++++ "BtnSecondaryDispPress" paint Inside Rectangle Area |  +++++

                    nXTrans = 0;
                    nYTrans = 18;
                    // The middle band covers rows 18 up to Height-18 by stretching one-pixel-high
                    // rows taken at y=18. For Height 50 that is 14 rows.
                    nHeiTrans = this.ClientRectangle.Height - 36;
                    rt = new System.Drawing.Rectangle(nXTrans, nYTrans, 18, nHeiTrans); //Left
                    graph.DrawImage(bm, rt, 0, 18, 18, 1, System.Drawing.GraphicsUnit.Pixel);
                    nXTrans = 18;
                    rt = new System.Drawing.Rectangle(nXTrans, nYTrans, this.ClientRectangle.Width - 36, nHeiTrans); //Middle
                    // The centre stretches the 18×1 strip at (18,18) over the whole inner area.
                    graph.DrawImage(bm, rt, 18, 18, 18, 1, System.Drawing.GraphicsUnit.Pixel);
                    nXTrans = this.ClientRectangle.Width - 18;
                    nWidTrans = 18;
                    rt = new System.Drawing.Rectangle(nXTrans, nYTrans, nWidTrans - 2, nHeiTrans); //Right
                    graph.DrawImage(bm, rt, m_imgNorm.Width - 18 + 2, 18, 16, 1, System.Drawing.GraphicsUnit.Pixel);

                    #endregion

                }
            }
            else
            {
                // The disabled skin is drawn in nine parts as a 36×36 layout with 18-pixel corners
                // taken from (0,0), (18,0), (0,18) and (18,18). For a 120×50 button the corners
                // sit at x 0 and 102 and y 0 and 32. The edges fill x 18-101 and y 18-31.
                nXTrans = 0;
                nYTrans = 0;
                rt = new System.Drawing.Rectangle(nXTrans, nYTrans, 18, 18);
                graph.DrawImage(this.m_imgDsbl, rt, 0, 0, 18, 18, System.Drawing.GraphicsUnit.Pixel);

                nXTrans = this.ClientRectangle.Width - 18;
                rt = new System.Drawing.Rectangle(nXTrans, nYTrans, 18, 18);
                graph.DrawImage(this.m_imgDsbl, rt, 18, 0, 18, 18, System.Drawing.GraphicsUnit.Pixel);

                nWidTrans = this.ClientRectangle.Width - 36;
                nXTrans = 18;
                rt = new System.Drawing.Rectangle(nXTrans, nYTrans, nWidTrans, 18);
                graph.DrawImage(this.m_imgDsbl, rt, 18, 0, 1, 36, System.Drawing.GraphicsUnit.Pixel);

                nXTrans = 0;
                nYTrans = this.ClientRectangle.Height - 18;
                rt = new System.Drawing.Rectangle(nXTrans, nYTrans, 18, 18);
                graph.DrawImage(this.m_imgDsbl, rt, 0, 18, 18, 18, System.Drawing.GraphicsUnit.Pixel);

                nXTrans = this.ClientRectangle.Width - 18;
                rt = new System.Drawing.Rectangle(nXTrans, nYTrans, 18, 18);
                graph.DrawImage(this.m_imgDsbl, rt, 18, 18, 18, 18, System.Drawing.GraphicsUnit.Pixel);

                nWidTrans = this.ClientRectangle.Width - 36;
                nXTrans = 18;
                rt = new System.Drawing.Rectangle(nXTrans, nYTrans, nWidTrans, 18);
                graph.DrawImage(this.m_imgDsbl, rt, 18, 18, 1, 18, System.Drawing.GraphicsUnit.Pixel);

                nXTrans = 0;
                nYTrans = 18;
                nHeiTrans = this.ClientRectangle.Height - 36;
                rt = new System.Drawing.Rectangle(nXTrans, nYTrans, 18, nHeiTrans);
                graph.DrawImage(this.m_imgDsbl, rt, 0, 18, 18, 1, System.Drawing.GraphicsUnit.Pixel);

                nXTrans = this.ClientRectangle.Width - 18;
                rt = new System.Drawing.Rectangle(nXTrans, nYTrans, 18, nHeiTrans);
                graph.DrawImage(this.m_imgDsbl, rt, 18, 18, 18, 1, System.Drawing.GraphicsUnit.Pixel);

                nXTrans = 18;
                nWidTrans = this.ClientRectangle.Width - 36;
                rt = new System.Drawing.Rectangle(nXTrans, nYTrans, nWidTrans, nHeiTrans);
                // The inner area is filled by stretching the single pixel at (18,18).
                graph.DrawImage(this.m_imgDsbl, rt, 18, 18, 1, 1, System.Drawing.GraphicsUnit.Pixel);


            }
        }

        /// <summary>
        /// Text is light grey-blue when normal or disabled and white when hovered or pressed, drawn
        /// one pixel lower than centre. An enabled button in any other state gets no text.
        /// </summary>
        public void paintStr(System.Drawing.Graphics graph)
        {
            Rectangle rt;
            SolidBrush brushTxt;
            if (this.Enabled == true)
            {

                if (m_nStat == 16)
                {
                    brushTxt = new SolidBrush(Color.FromArgb(255, ColorTranslator.FromHtml("#B6C3D6")));
                    rt = new System.Drawing.Rectangle(0, 1, this.ClientRectangle.Width, this.ClientRectangle.Height);
                    graph.DrawString(this.Text, m_font, brushTxt, rt, m_fmtC);
                }
                else if (m_nStat == 17)
                {
                    brushTxt = new SolidBrush(Color.FromArgb(255, ColorTranslator.FromHtml("#FFFFFF")));
                    rt = new System.Drawing.Rectangle(0, 1, this.ClientRectangle.Width, this.ClientRectangle.Height);
                    graph.DrawString(this.Text, m_font, brushTxt, rt, m_fmtC);
                }
                else if (m_nStat == 18)
                {
                    brushTxt = new SolidBrush(Color.FromArgb(255, ColorTranslator.FromHtml("#FFFFFF")));
                    rt = new System.Drawing.Rectangle(0, 1, this.ClientRectangle.Width, this.ClientRectangle.Height);
                    graph.DrawString(this.Text, m_font, brushTxt, rt, m_fmtC);
                }
            }
            else
            {
                brushTxt = new SolidBrush(Color.FromArgb(255, ColorTranslator.FromHtml("#B6C3D6")));
                rt = new System.Drawing.Rectangle(0, 1, this.ClientRectangle.Width, this.ClientRectangle.Height);
                graph.DrawString(this.Text, m_font, brushTxt, rt, m_fmtC);

            }
        }
        /// <summary>
        /// Stores the new state and returns true only when it differs from the current one, so
        /// handlers repaint only on a real change. Any int is accepted. While enabled, a value
        /// other than 16-18 draws neither skin nor text.
        /// </summary>
        public bool setCurStat(int nStat)
        {

            if (this.m_nStat != nStat)
            {
                this.m_nStat = nStat;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Empty override that does not call the base, so Click subscribers are not notified
        /// through this method.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {

        }
        #endregion

        #region Private Members

        #endregion
    }

    #endregion
}
