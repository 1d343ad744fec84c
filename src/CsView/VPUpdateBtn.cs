/*
 * Variant of the secondary button with its own font, clear colour and background layout, keeping
 * the base's images and mouse handling. OnPaint picks a layout by height: buttons up to 36 px use
 * this class's paintBtn, which builds the button from four corner quadrants of the state image.
 * Taller buttons use the inherited nine-slice paintBtnSz. The text is then drawn by this class's
 * paintStr.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace CsView
{
    public class VPUpdateBtn : VPSecondaryBtn
    {
        public VPUpdateBtn()
        {
            m_nStat = BtnSecondaryNormID; //16
            // The base constructor has already run, so this replaces its font and format; the font
            // is the third family of the shared private font collection at 16 px.
            m_font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 16.0f, GraphicsUnit.Pixel);
            m_fmtC = new StringFormat();
            m_fmtC.Alignment = StringAlignment.Center;
            m_fmtC.LineAlignment = StringAlignment.Center;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(Color.FromArgb(255, ColorTranslator.FromHtml("#131B26")));
            // These calls bind to this class's paintBtn and paintStr, which hide the base methods
            // of the same name; a height of exactly 36 takes the quadrant layout.
            if (Height <= 36) paintBtn(e.Graphics);
            else paintBtnSz(e.Graphics);
            paintStr(e.Graphics);
        }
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
        /// <summary>
        /// Each quarter of the control is copied 1:1 from the matching corner of the image, so the
        /// image's corners stay unscaled. E.g. a 100x36 control gives 50x18 quarters, with the
        /// bottom-right one read from (image width-50, image height-18).
        /// </summary>
        public void paintBtn(System.Drawing.Graphics graph)
        {
            if (m_imgNorm == null) return;

            Rectangle rt = new Rectangle(0, 0, m_imgNorm.Width, m_imgNorm.Height);

            if (Enabled)
            {
                int nwid = Width / 2;
                int nhei = Height / 2;

                // Starting from the normal image means an enabled button in any other state still
                // shows the normal skin.
                Bitmap bmp = (Bitmap)m_imgNorm;
                if (m_nStat == BtnSecondaryNormID) //16
                {
                    bmp = (Bitmap)m_imgNorm;
                }
                else if (m_nStat == BtnSecondaryHoverID) //17
                {
                    bmp = (Bitmap)m_imgHover;
                }
                else if (m_nStat == BtnSecondaryPressID) //18
                {
                    bmp = (Bitmap)m_imgPress;
                }
                bmp.MakeTransparent();
                rt = new Rectangle(0, 0, nwid, nhei);
                graph.DrawImage(bmp, rt, 0, 0, nwid, nhei, GraphicsUnit.Pixel);
                rt = new Rectangle(nwid, 0, nwid, nhei);
                graph.DrawImage(bmp, rt, bmp.Width - nwid, 0, nwid, nhei, GraphicsUnit.Pixel);

                rt = new Rectangle(0, nhei, nwid, nhei);
                graph.DrawImage(bmp, rt, 0, bmp.Height - nhei, nwid, nhei, GraphicsUnit.Pixel);
                rt = new Rectangle(nwid, nhei, nwid, nhei);
                graph.DrawImage(bmp, rt, bmp.Width - nwid, bmp.Height - nhei, nwid, nhei, GraphicsUnit.Pixel);
            }
            else
            {
                int nwid = Width / 2;
                int nhei = Height / 2;

                // Disabled buttons reuse the pressed image with the same quadrant layout.
                Bitmap bts = (Bitmap)m_imgPress;
                bts.MakeTransparent();
                rt = new Rectangle(0, 0, nwid, nhei);
                graph.DrawImage(bts, rt, 0, 0, nwid, nhei, GraphicsUnit.Pixel);
                rt = new Rectangle(nwid, 0, nwid, nhei);
                graph.DrawImage(bts, rt, bts.Width - nwid, 0, nwid, nhei, GraphicsUnit.Pixel);

                rt = new Rectangle(0, nhei, nwid, nhei);
                graph.DrawImage(bts, rt, 0, bts.Height - nhei, nwid, nhei, GraphicsUnit.Pixel);
                rt = new Rectangle(nwid, nhei, nwid, nhei);
                graph.DrawImage(bts, rt, bts.Width - nwid, bts.Height - nhei, nwid, nhei, GraphicsUnit.Pixel);
            }
        }
    }
}
