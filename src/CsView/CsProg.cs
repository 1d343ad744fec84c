/*
 * Draws a thin horizontal progress bar from two skin images and a percentage. The constructor
 * loads a background and a foreground image from the theme folder under the application directory.
 * OnPaint draws the track as a stretched three-piece image and, when m_nProg is positive, lays a
 * two-part gradient fill with end caps from the foreground image over it. m_nProg is read only at
 * paint time, so a new value shows only after a repaint.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CsView
{
    public class CsProg : CsPnl
    {
        /// <summary>
        /// Percent complete, expected 0 to 100; at 0 or below no fill is drawn, and values over 100
        /// give a fill longer than the track.
        /// </summary>
        public int m_nProg = 0;
        public Image m_imgBg = null;
        public Image m_imgFg = null;
        public CsProg()
        {
            string wimgPath = string.Format(@"{0}\{1}\{2}\progress_bar_f.png", "app", "img", CsMod.ConstDef.ColorBkgndTb[CsMod.ConstDef.nColorBkgnd]);
            string fimgPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, wimgPath);
            // Loading from a MemoryStream of the file's bytes means the image does not keep the
            // file open; a missing file leaves the field null.
            if (File.Exists(fimgPath)) m_imgFg = Image.FromStream(new MemoryStream(File.ReadAllBytes(fimgPath)));

            wimgPath = string.Format(@"{0}\{1}\{2}\progress_bar_b.png", "app", "img", CsMod.ConstDef.ColorBkgndTb[CsMod.ConstDef.nColorBkgnd]);
            fimgPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, wimgPath);
            if (File.Exists(fimgPath)) m_imgBg = Image.FromStream(new MemoryStream(File.ReadAllBytes(fimgPath)));
            BackColor = ColorTranslator.FromHtml("#212A39");
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            // Without the background image only the normal background painting shows.
            if (m_imgBg == null) return;

            int nx, ny, nwid, cwid, cwid_2, nr, nhei;
            Color fc;
            if (CsMod.ConstDef.nColorBkgnd == 0) fc = Color.White; else fc = Color.Black;
            SolidBrush brush=new SolidBrush(fc);
            nr=50;
            nhei = 6;
            // The track is 6 px high, centred vertically, with 50 px left free on the right; e.g.
            // a 250x20 control gives a track at (0,7) of size 200x6.
            Rectangle rt = new Rectangle(0, (Height - nhei) / 2, Width - nr, nhei);

            e.Graphics.Clear(ColorTranslator.FromHtml("#212A39"));
            nx = rt.Left;
            ny = rt.Top;
            cwid = 18;
            cwid_2 = nhei / 2;
            Rectangle rtn = new Rectangle(nx, ny, cwid, nhei);
            // Track in three slices: an 18 px left cap, an 18 px right cap from the image's right
            // edge, and the one-pixel column at x=18 stretched over the rest.
            e.Graphics.DrawImage(m_imgBg, rtn, 0, 0, cwid, nhei, GraphicsUnit.Pixel);
            nx = rt.Right - cwid;
            rtn = new Rectangle(nx, ny, cwid, nhei);
            e.Graphics.DrawImage(m_imgBg, rtn, m_imgBg.Width - cwid, 0, cwid, nhei, GraphicsUnit.Pixel);
            nwid = rt.Width - cwid - cwid;
            nx = rt.Left + cwid;
            rtn = new Rectangle(nx, ny, nwid, nhei);
            e.Graphics.DrawImage(m_imgBg, rtn, cwid, 0, 1, nhei, GraphicsUnit.Pixel);

            if (m_nProg > 0)
            {
                // Fill length in pixels, truncated; e.g. a 200 px track at 40 gives 80.
                int nprog = rt.Width * m_nProg / 100;
                nx = rt.Left;
                ny = rt.Top;
                // A fill no longer than the track height is drawn as a single 6x6 square from the
                // foreground image.
                if (nprog <= nhei)
                {
                    rtn = new Rectangle(nx, ny, nhei, nhei);
                    e.Graphics.DrawImage(m_imgFg, rtn, 0, 0,
                        m_imgFg.Width - nhei, nhei, GraphicsUnit.Pixel);
                }
                else
                {
                    rtn = new Rectangle(nx, ny, nhei/2, nhei);
                    e.Graphics.DrawImage(m_imgFg, rtn, 0, 0,
                        cwid_2, nhei, GraphicsUnit.Pixel);

                    // Longer fills get a 3 px left cap, two gradient halves, then a 3 px right
                    // cap. With nprog 80, nn is 40: the halves start at x=3 and x=43 and the right
                    // cap at x=83, so the fill spans 86 px.
                    int nn = nprog / 2;
                    Bitmap bmp = new Bitmap(nn, nhei);
                    Rectangle rtS = new Rectangle(0, 0, nn, nhei);
                    using (Graphics gf = Graphics.FromImage(bmp))
                    {
                        using (LinearGradientBrush backBrush = new LinearGradientBrush(rtS,
                            ColorTranslator.FromHtml("#0763AE"), ColorTranslator.FromHtml("#097CDA"),
                            LinearGradientMode.Horizontal))
                        {
                            gf.FillRectangle(backBrush, rtS);
                        }
                    }
                    nx = rt.Left + cwid_2;
                    nwid = nn;
                    rtn = new Rectangle(nx, ny, nwid, nhei);
                    e.Graphics.DrawImage(bmp, rtn, 0, 0,
                        nwid, nhei, GraphicsUnit.Pixel);

                    bmp = new Bitmap(nprog - nn, nhei);
                    rtS = new Rectangle(0, 0, nprog - nn, nhei);
                    using (Graphics gf = Graphics.FromImage(bmp))
                    {
                        using (LinearGradientBrush backBrush = new LinearGradientBrush(rtS,
                            ColorTranslator.FromHtml("#097CDA"), ColorTranslator.FromHtml("#CEEEF8"),
                            LinearGradientMode.Horizontal))
                        {
                            gf.FillRectangle(backBrush, rtS);
                        }
                    }
                    nx = rt.Left + cwid_2 + nprog / 2;
                    nwid = nprog - nn;
                    rtn = new Rectangle(nx, ny, nwid, nhei);
                    // Only nwid-3 source columns are taken and stretched to nwid, e.g. 37 columns
                    // over 40 pixels.
                    e.Graphics.DrawImage(bmp, rtn, 0, 0,
                        nwid-cwid_2, nhei, GraphicsUnit.Pixel);

                    nx = rt.Left + cwid_2 + nprog;
                    rtn = new Rectangle(nx, ny, nhei/2, nhei);
                    e.Graphics.DrawImage(m_imgFg, rtn, m_imgFg.Width-cwid_2, 0,
                        cwid_2, nhei, GraphicsUnit.Pixel);
                }
            }
        }
    }
}
