/*
 * Draws a skinned secondary button whose look follows the mouse. The constructor stores four state
 * images through the inherited setImgPath. The mouse handlers move m_nStat between states with
 * setCurStat and repaint only when it returns true. OnPaint clears to a fixed colour, draws the
 * current state's background with paintBtn, then draws Text over it with paintStr. paintBtnSz, a
 * nine-slice background for any size, is not called from this class's OnPaint.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace CsView
{
    public class VPSecondaryBtn : CsBtn
    {
        // the CsBtn states (16 to 19), under which setImgPath stores each look
        public const int BtnSecondaryNormID = CsMod.ConstDef.BTN_STAT_NORM;
        public const int BtnSecondaryHoverID = CsMod.ConstDef.BTN_STAT_HOVER;
        public const int BtnSecondaryPressID = CsMod.ConstDef.BTN_STAT_PRESS;
        public const int BtnSecondaryDisaID = CsMod.ConstDef.BTN_STAT_DSBL;

        public VPSecondaryBtn()
        {
            m_nStat=BtnSecondaryNormID; //16
            // Size 16 is in pixels here, not points.
            m_font = new Font(CsMod.ConstDef.sFontName, 16, GraphicsUnit.Pixel);

            // This fresh format centres text both ways but lacks the base format's NoWrap and
            // ellipsis trimming, so long text wraps.
            m_fmtC = new StringFormat();
            m_fmtC.Alignment = StringAlignment.Center;
            m_fmtC.LineAlignment = StringAlignment.Center;

            // Paths are built from the application's base directory rather than the working
            // directory, so they resolve however the program was started.
            string wimgPath = string.Format(@"{0}\{1}\{2}\btn_norm_secondary.png", "app", "img", "VP");
            string fimgPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, wimgPath);
            setImgPath(BtnSecondaryNormID, fimgPath); //16
            wimgPath = string.Format(@"{0}\{1}\{2}\btn_hover_secondary.png", "app", "img", "VP");
            fimgPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, wimgPath);
            setImgPath(BtnSecondaryHoverID, fimgPath); //17
            wimgPath = string.Format(@"{0}\{1}\{2}\btn_press_secondary.png", "app", "img", "VP");
            fimgPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, wimgPath);
            setImgPath(BtnSecondaryPressID, fimgPath); //18
            wimgPath = string.Format(@"{0}\{1}\{2}\btn_dsbl_secondary.png", "app", "img", "VP");
            fimgPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, wimgPath);
            setImgPath(BtnSecondaryDisaID, fimgPath); //19

            // Enter and leave come through events, while move, down and up use the overrides
            // below; every path changes state only through setCurStat.
            MouseEnter += new EventHandler(OnMouseEnter);
            MouseLeave += new EventHandler(OnMouseLeave);
        }

        private void OnMouseEnter(Object sender, EventArgs e)
        {
            if (setCurStat(BtnSecondaryHoverID)) Invalidate(); //17
        }
        private void OnMouseLeave(Object sender, EventArgs e)
        {
            if (setCurStat(BtnSecondaryNormID)) Invalidate(); //16
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Skipping the hover change while pressed keeps the pressed look as the pointer moves
            // with the button held down.
            if (m_nStat != BtnSecondaryPressID && setCurStat(BtnSecondaryHoverID)) Invalidate(); //18, 17
            base.OnMouseMove(e);
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (setCurStat(BtnSecondaryPressID)) Invalidate(); //18
            base.OnMouseDown(e);
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Release returns to hover, not normal; a later MouseLeave brings it back to normal.
            if (setCurStat(BtnSecondaryHoverID)) Invalidate(); //17
            base.OnMouseUp(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Clearing first matters because the skins are drawn with transparency and may not
            // cover every pixel.
            e.Graphics.Clear(ColorTranslator.FromHtml("#212A39"));
            paintBtn(e.Graphics);
            paintStr(e.Graphics);
        }

        /// <summary>
        /// Nine-slice background for any size. The source image is read as four 18x18 corners
        /// meeting at (18,18), and the corners are drawn unscaled. The one-pixel row or column
        /// beside each corner is stretched along the edges, and the pixel at (18,18) fills the
        /// centre. E.g. on a 100x60 control the top edge spans x 18 to 82 and the centre is 64x24.
        /// </summary>
        public void paintBtnSz(System.Drawing.Graphics graph)
        {
            // Without the normal image nothing is drawn, even if the other state images exist.
            if (m_imgNorm == null) return;

            int nx, ny, nwid, nhei;
            Rectangle rt = new Rectangle(0, 0, m_imgNorm.Width, m_imgNorm.Height);

            // An enabled button in any state other than normal, hover or press draws no background
            // here.
            if (Enabled)
            {
                if (m_nStat == BtnSecondaryNormID) //16
                {
                    nx = 0; ny = 0;
                    Bitmap bts = (Bitmap)m_imgNorm;
                    // MakeTransparent changes the stored bitmap itself, so the effect stays for
                    // later paints.
                    bts.MakeTransparent();
                    rt = new Rectangle(nx, ny, 18, 18);
                    graph.DrawImage(bts, rt, 0, 0, 18, 18, GraphicsUnit.Pixel);
                    nx = ClientRectangle.Width - 18;
                    rt = new Rectangle(nx, ny, 18, 18);
                    graph.DrawImage(bts, rt, 18, 0, 18, 18, GraphicsUnit.Pixel);
                    nwid = ClientRectangle.Width - 36;
                    nx = 18;
                    rt = new Rectangle(nx, ny, nwid, 18);
                    graph.DrawImage(bts, rt, 18, 0, 1, 18, GraphicsUnit.Pixel);

                    nx = 0; ny = ClientRectangle.Height - 18;
                    rt = new Rectangle(nx, ny, 18, 18);
                    graph.DrawImage(bts, rt, 0, 18, 18, 18, GraphicsUnit.Pixel);
                    nx = ClientRectangle.Width - 18; 
                    rt = new Rectangle(nx, ny, 18, 18);
                    graph.DrawImage(bts, rt, 18, 18, 18, 18, GraphicsUnit.Pixel);
                    nwid = ClientRectangle.Width - 36;
                    nx = 18; 
                    rt = new Rectangle(nx, ny, nwid, 18);
                    graph.DrawImage(bts, rt, 18, 18, 1, 18, GraphicsUnit.Pixel);

                    nx = 0; ny = 18;
                    nhei = ClientRectangle.Height - 36;
                    rt = new Rectangle(nx, ny, 18, nhei);
                    graph.DrawImage(bts, rt, 0, 18, 18, 1, GraphicsUnit.Pixel);
                    nx = ClientRectangle.Width - 18;
                    rt = new Rectangle(nx, ny, 18, nhei);
                    graph.DrawImage(bts, rt, 18, 18, 18, 1, GraphicsUnit.Pixel);
                    nx = 18; nwid = ClientRectangle.Width - 36;
                    rt = new Rectangle(nx, ny, nwid, nhei);
                    graph.DrawImage(bts, rt, 18, 18, 1, 1, GraphicsUnit.Pixel);
                }
                else if (m_nStat == BtnSecondaryHoverID) //17
                {
                    nx = 0; ny = 0;
                    Bitmap bth = (Bitmap)m_imgHover;
                    bth.MakeTransparent();
                    rt = new Rectangle(nx, ny, 18, 18);
                    graph.DrawImage(bth, rt, 0, 0, 18, 18, GraphicsUnit.Pixel);
                    nx = ClientRectangle.Width - 18;
                    rt = new Rectangle(nx, ny, 18, 18);
                    graph.DrawImage(bth, rt, 18, 0, 18, 18, GraphicsUnit.Pixel);
                    nwid = ClientRectangle.Width - 36;
                    nx = 18;
                    rt = new Rectangle(nx, ny, nwid, 18);
                    graph.DrawImage(bth, rt, 18, 0, 1, 36, GraphicsUnit.Pixel);

                    nx = 0; ny = ClientRectangle.Height - 18;
                    rt = new Rectangle(nx, ny, 18, 18);
                    graph.DrawImage(bth, rt, 0, 18, 18, 18, GraphicsUnit.Pixel);
                    nx = ClientRectangle.Width - 18;
                    rt = new Rectangle(nx, ny, 18, 18);
                    graph.DrawImage(bth, rt, 18, 18, 18, 18, GraphicsUnit.Pixel);
                    nwid = ClientRectangle.Width - 36;
                    nx = 18;
                    rt = new Rectangle(nx, ny, nwid, 18);
                    graph.DrawImage(bth, rt, 18, 18, 1, 18, GraphicsUnit.Pixel);

                    nx = 0; ny = 18;
                    nhei = ClientRectangle.Height - 36;
                    rt = new Rectangle(nx, ny, 18, nhei);
                    graph.DrawImage(bth, rt, 0, 18, 18, 1, GraphicsUnit.Pixel);
                    nx = ClientRectangle.Width - 18;
                    rt = new Rectangle(nx, ny, 18, nhei);
                    graph.DrawImage(bth, rt, 18, 18, 18, 1, GraphicsUnit.Pixel);
                    nx = 18; nwid = ClientRectangle.Width - 36;
                    rt = new Rectangle(nx, ny, nwid, nhei);
                    graph.DrawImage(bth, rt, 18, 18, 1, 1, GraphicsUnit.Pixel);
                }
                else if (m_nStat == BtnSecondaryPressID) //18
                {
                    nx = 0; ny = 0;
                    Bitmap btp = (Bitmap)m_imgPress;
                    btp.MakeTransparent();
                    rt = new Rectangle(nx, ny, 18, 18);
                    graph.DrawImage(btp, rt, 0, 0, 18, 18, GraphicsUnit.Pixel);
                    nx = ClientRectangle.Width - 18;
                    rt = new Rectangle(nx, ny, 18, 18);
                    graph.DrawImage(btp, rt, 18, 0, 18, 18, GraphicsUnit.Pixel);
                    nwid = ClientRectangle.Width - 36;
                    nx = 18; 
                    rt = new Rectangle(nx, ny, nwid, 18);
                    graph.DrawImage(btp, rt, 18, 0, 1, 36, GraphicsUnit.Pixel);

                    nx = 0; ny = ClientRectangle.Height - 18;
                    rt = new Rectangle(nx, ny, 18, 18);
                    graph.DrawImage(btp, rt, 0, 18, 18, 18, GraphicsUnit.Pixel);
                    nx = ClientRectangle.Width - 18;
                    rt = new Rectangle(nx, ny, 18, 18);
                    graph.DrawImage(btp, rt, 18, 18, 18, 18, GraphicsUnit.Pixel);
                    nwid = ClientRectangle.Width - 36;
                    nx = 18; 
                    rt = new Rectangle(nx, ny, nwid, 18);
                    graph.DrawImage(btp, rt, 18, 18, 1, 18, GraphicsUnit.Pixel);

                    nx = 0; ny = 18;
                    nhei = ClientRectangle.Height - 36;
                    rt = new Rectangle(nx, ny, 18, nhei);
                    graph.DrawImage(btp, rt, 0, 18, 18, 1, GraphicsUnit.Pixel);
                    nx = ClientRectangle.Width - 18;
                    rt = new Rectangle(nx, ny, 18, nhei);
                    graph.DrawImage(btp, rt, 18, 18, 18, 1, GraphicsUnit.Pixel);
                    nx = 18; nwid = ClientRectangle.Width - 36;
                    rt = new Rectangle(nx, ny, nwid, nhei);
                    graph.DrawImage(btp, rt, 18, 18, 1, 1, GraphicsUnit.Pixel);
                }
            }
            else
            {
                // The disabled skin uses the same nine-slice layout but without MakeTransparent.
                nx = 0; ny = 0;
                rt = new Rectangle(nx, ny, 18, 18);
                graph.DrawImage(m_imgDsbl, rt, 0, 0, 18, 18, GraphicsUnit.Pixel);
                nx = ClientRectangle.Width - 18;
                rt = new Rectangle(nx, ny, 18, 18);
                graph.DrawImage(m_imgDsbl, rt, 18, 0, 18, 18, GraphicsUnit.Pixel);
                nwid = ClientRectangle.Width - 36;
                nx = 18; 
                rt = new Rectangle(nx, ny, nwid, 18);
                graph.DrawImage(m_imgDsbl, rt, 18, 0, 1, 36, GraphicsUnit.Pixel);

                nx = 0; ny = ClientRectangle.Height - 18;
                rt = new Rectangle(nx, ny, 18, 18);
                graph.DrawImage(m_imgDsbl, rt, 0, 18, 18, 18, GraphicsUnit.Pixel);
                nx = ClientRectangle.Width - 18;
                rt = new Rectangle(nx, ny, 18, 18);
                graph.DrawImage(m_imgDsbl, rt, 18, 18, 18, 18, GraphicsUnit.Pixel);
                nwid = ClientRectangle.Width - 36;
                nx = 18; 
                rt = new Rectangle(nx, ny, nwid, 18);
                graph.DrawImage(m_imgDsbl, rt, 18, 18, 1, 18, GraphicsUnit.Pixel);

                nx = 0; ny = 18;
                nhei = ClientRectangle.Height - 36;
                rt = new Rectangle(nx, ny, 18, nhei);
                graph.DrawImage(m_imgDsbl, rt, 0, 18, 18, 1, GraphicsUnit.Pixel);
                nx = ClientRectangle.Width - 18;
                rt = new Rectangle(nx, ny, 18, nhei);
                graph.DrawImage(m_imgDsbl, rt, 18, 18, 18, 1, GraphicsUnit.Pixel);
                nx = 18; nwid = ClientRectangle.Width - 36;
                rt = new Rectangle(nx, ny, nwid, nhei);
                graph.DrawImage(m_imgDsbl, rt, 18, 18, 1, 1, GraphicsUnit.Pixel);
            }
        }

        /// <summary>
        /// Background for buttons 36 px high. Each half of the control is copied 1:1 from the
        /// matching edge of the image, so a wider image still shows both of its ends unscaled. E.g.
        /// Width 120 gives nwid 60: x 0 to 60 comes from image columns 0 to 60 and x 60 to 120 from
        /// its last 60 columns. With an odd width the last column stays uncovered.
        /// </summary>
        public void paintBtn(System.Drawing.Graphics graph)
        {
            if (m_imgNorm == null) return;

            int nx, nMidW;
            Rectangle rt = new Rectangle(0, 0, m_imgNorm.Width, m_imgNorm.Height);

            if (Enabled)
            {
                int nwid = Width / 2;
                // As in paintBtnSz, an enabled button in another state draws nothing here.
                if (m_nStat == BtnSecondaryNormID) //16
                {
                    Bitmap bts = (Bitmap)m_imgNorm;
                    bts.MakeTransparent();
                    rt = new Rectangle(0, 0, nwid, 36);
                    graph.DrawImage(bts, rt, 0, 0, nwid, 36, GraphicsUnit.Pixel);
                    rt = new Rectangle(nwid, 0, nwid, 36);
                    graph.DrawImage(bts, rt, bts.Width - nwid, 0, nwid, 36, GraphicsUnit.Pixel);
                }
                else if (m_nStat == BtnSecondaryHoverID) //17
                {
                    Bitmap bth = (Bitmap)m_imgHover;
                    bth.MakeTransparent();
                    rt = new Rectangle(0, 0, nwid, 36);
                    graph.DrawImage(bth, rt, 0, 0, nwid, 36, GraphicsUnit.Pixel);
                    rt = new Rectangle(nwid, 0, nwid, 36);
                    graph.DrawImage(bth, rt, bth.Width - nwid, 0, nwid, 36, GraphicsUnit.Pixel);
                }
                else if (m_nStat == BtnSecondaryPressID) //18
                {
                    Bitmap btp = (Bitmap)m_imgPress;
                    btp.MakeTransparent();
                    rt = new Rectangle(0, 0, nwid, 36);
                    graph.DrawImage(btp, rt, 0, 0, nwid, 36, GraphicsUnit.Pixel);
                    rt = new Rectangle(nwid, 0, nwid, 36);
                    graph.DrawImage(btp, rt, btp.Width - nwid, 0, nwid, 36, GraphicsUnit.Pixel);
                }
            }
            else
            {
                // The disabled look is a three-slice instead: 18 px caps with the one-pixel column
                // at x=18 stretched between them; e.g. width 120 leaves an 84 px middle.
                Bitmap bts = (Bitmap)m_imgDsbl;
                bts.MakeTransparent();
                rt = new Rectangle(0, 0, 18, 36);
                graph.DrawImage(bts, rt, 0, 0, 18, 36, GraphicsUnit.Pixel);
                nx = ClientRectangle.Width - 18;
                rt = new Rectangle(nx, 0, 18, 36);
                graph.DrawImage(bts, rt, 18, 0, 18, 36, GraphicsUnit.Pixel);
                nMidW = ClientRectangle.Width - 36;
                rt = new Rectangle(18, 0, nMidW, 36);
                graph.DrawImage(bts, rt, 18, 0, 1, 36, GraphicsUnit.Pixel);
            }
        }

        /// <summary>
        /// Text is drawn in one colour for every state, so only the background shows the state; the
        /// rectangle is shifted down 1 px from the client area.
        /// </summary>
        public void paintStr(System.Drawing.Graphics graph)
        {
            Rectangle rt;
            SolidBrush brush;

            if (Enabled)
            {
                if (m_nStat == BtnSecondaryNormID) //16
                {
                    brush = new SolidBrush(Color.FromArgb(255, ColorTranslator.FromHtml("#B6C3D6")));
                    rt = new Rectangle(0, 1, ClientRectangle.Width, ClientRectangle.Height);
                    graph.DrawString(Text, m_font, brush, rt, m_fmtC);
                }
                else if (m_nStat == BtnSecondaryHoverID || m_nStat == BtnSecondaryPressID) //17 or 18
                {
                    brush = new SolidBrush(Color.FromArgb(255, ColorTranslator.FromHtml("#B6C3D6")));
                    rt = new Rectangle(0, 1, ClientRectangle.Width, ClientRectangle.Height);
                    graph.DrawString(Text, m_font, brush, rt, m_fmtC);
                }
            }
            else
            {
                brush = new SolidBrush(Color.FromArgb(255, ColorTranslator.FromHtml("#B6C3D6")));
                rt = new Rectangle(0, 1, ClientRectangle.Width, ClientRectangle.Height);
                graph.DrawString(Text, m_font, brush, rt, m_fmtC);
            }
        }
    }
}
