/*
 * Picture boxes that show an image and let the user mark it with the mouse. CsPicBox gives a black
 * zoom-mode base and can fit an image into a frame, recording the scale in m_dZoom; PaintPicBoxIn
 * adds a green crosshair. PaintPicBox turns press, move and release into marks chosen by m_nSel. A
 * press sets m_ptStrt, a move tracks m_ptSel and repaints a preview, and a release commits the
 * mark, posts it to the parent with m_nId and resets both points.
 */
using CsMod;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CsView
{
    public class CsPicBox : PictureBox
    {
        /// <summary>
        /// Sent as the first message argument on every post to the parent; starts at -1.
        /// </summary>
        public int m_nId = -1;
        /// <summary>
        /// Displayed width divided by image width from the last frame fit, kept in double so the
        /// fraction survives; -1 before any fit.
        /// </summary>
        public double m_dZoom = -1;
        public Rectangle m_rectFrm = new Rectangle(0, 0, 0, 0);

        public CsPicBox()
        {
            BackColor = Color.Black;
            SizeMode = PictureBoxSizeMode.Zoom;
        }

        /// <summary>
        /// Fits szImg into rectFrm, keeping its aspect ratio and centring it on the axis with spare
        /// room; cross-multiplying compares the two ratios in integers. Example: frame 400x300 and
        /// image 800x400 give 160000 &lt; 240000, so the width is 400, the height 400*400/800 =
        /// 200, y = top + 50 and m_dZoom = 0.5.
        /// </summary>
        public Rectangle getRectZoom(Rectangle rectFrm, Size szImg)
        {
            int x, y, w, h;
            if (rectFrm.Width * szImg.Height > rectFrm.Height * szImg.Width)
            {
                y = rectFrm.Top;
                h = rectFrm.Height;
                w = h * szImg.Width / szImg.Height;
                x = rectFrm.Left + (rectFrm.Width - w) / 2;
            }
            else
            {
                x = rectFrm.Left;
                w = rectFrm.Width;
                h = w * szImg.Height / szImg.Width;
                y = rectFrm.Top + (rectFrm.Height - h) / 2;
            }
            Rectangle rectZoom = new Rectangle(x, y, w, h);
            m_dZoom = rectZoom.Width;
            m_dZoom /= szImg.Width;
            return rectZoom;
        }
    }

    public class PaintPicBoxIn : CsPicBox
    {
        public PaintPicBoxIn()
        {
        }

        /// <summary>
        /// Draws the image, then a lime-green crosshair through the client centre, with the
        /// vertical line stopping 30 pixels from the top and bottom; any exception while painting
        /// is swallowed.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                base.OnPaint(e);
                e.Graphics.DrawLine(new Pen(Color.LimeGreen), ClientSize.Width / 2, 30, ClientSize.Width / 2, ClientSize.Height - 30);
                e.Graphics.DrawLine(new Pen(Color.LimeGreen), 0, ClientSize.Height / 2, ClientSize.Width, ClientSize.Height / 2);
            }
            catch
            {
                ;
            }
        }
    }

    public class PaintPicBox : CsPicBox
    {
        public int m_nMarkW = 4;

        /// <summary>
        /// Active mode, one of the values in m_dicType; -1 disables all mouse handling.
        /// </summary>
        public int m_nSel = -1;
        public int m_nLimMax = -1;
        public Color m_color = Color.Black;
        public Color m_colorSel = Color.White;
        /// <summary>
        /// Latest cursor position; it drives the previews and is the end point of a committed line.
        /// </summary>
        public Point m_ptSel = new Point(-1, -1);
        /// <summary>
        /// Drag start; an X of -1 means no drag, so releases are ignored and previews hidden.
        /// </summary>
        public Point m_ptStrt = new Point(-1, -1);
        /// <summary>
        /// A width of -1 means no region is selected.
        /// </summary>
        public Rectangle m_rectSel = new Rectangle(0, 0, -1, -1);
        /// <summary>
        /// Maps display names to mode values; "None" maps to -1.
        /// </summary>
        public Dictionary<string, int> m_dicType = new Dictionary<string, int>();
        /// <summary>
        /// Committed marks, in client coordinates; clearLs empties all four lists.
        /// </summary>
        public List<Point> m_lsPt = new List<Point>();
        public List<Ln> m_lsLn = new List<Ln>();
        public List<Rectangle> m_lsRect = new List<Rectangle>();
        public List<Circle> m_lsCircle = new List<Circle>();

        public PaintPicBox()
        {
            m_dicType["None"] = -1;
            m_dicType["Point"] = ConstDef.nMarkPt;
            m_dicType["Line"] = ConstDef.nMarkLn;
            m_dicType["Rectangle"] = ConstDef.nMarkRt;
            m_dicType["Circle"] = ConstDef.nMarkCl;
            m_dicType["Region selection"] = ConstDef.nMarkRectSel;
            m_dicType["Color selection"] = ConstDef.nMarkColorSel;
        }

        /// <summary>
        /// Maps image pixels to client coordinates, scaling each axis on its own by client size
        /// over image size. Example: image 1000x800 and client 500x400 map (301,200,100,80) to
        /// (150,100,50,40).
        /// </summary>
        public Rectangle getRectZoom(Rectangle rectSrc)
        {
            int x = rectSrc.Left * this.ClientSize.Width / Image.Width;
            int y = rectSrc.Top * this.ClientSize.Height / Image.Height;
            int w = rectSrc.Width * this.ClientSize.Width / Image.Width;
            int h = rectSrc.Height * this.ClientSize.Height / Image.Height;
            Rectangle rect = new Rectangle(x, y, w, h);
            return rect;
        }
        /// <summary>
        /// Inverse of the mapping above; both directions truncate, so an x of 301 comes back as
        /// 300.
        /// </summary>
        public Rectangle getRectSrc(Rectangle rectZoom)
        {
            int x = rectZoom.Left * Image.Width / this.ClientSize.Width;
            int y = rectZoom.Top * Image.Height / this.ClientSize.Height;
            int w = rectZoom.Width * Image.Width / this.ClientSize.Width;
            int h = rectZoom.Height * Image.Height / this.ClientSize.Height;
            Rectangle rect = new Rectangle(x, y, w, h);
            return rect;
        }

        /// <summary>
        /// A point is committed as soon as the button goes down; every other mode only records the
        /// drag start, and region mode also drops the old region.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
                return;

            if (m_nSel == -1)
                return;

            m_ptSel = new Point(e.X, e.Y);
            if (m_nSel == ConstDef.nMarkPt)
            {
                m_lsPt.Add(m_ptSel);
                ConstDef.PostMessage(Parent.Handle, ConstDef.nIdMsgChgCnt, m_nId, ConstDef.nMarkPt);
                Invalidate();
            }
            else if (m_nSel == ConstDef.nMarkRectSel)
            {
                m_rectSel = new Rectangle(0, 0, -1, -1);
                m_ptStrt = m_ptSel;
            }
            else
                m_ptStrt = m_ptSel;
        }
        /// <summary>
        /// Runs even with no button held; the preview only appears once a press has set m_ptStrt.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (m_nSel == -1)
                return;

            m_ptSel = new Point(e.X, e.Y);
            Invalidate();
        }
        /// <summary>
        /// Point mode never sets m_ptStrt, so its releases stop at the guard below.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
                return;

            if (m_ptStrt.X == -1)
                return;

            // Scales the release point by control size and clamps it to the image: a 640x480 image
            // in a 320x240 control released at (100,50) reads pixel (200,100).
            if (m_nSel == ConstDef.nMarkColorSel)
            {
                if (Image == null)
                    m_colorSel = Color.White;
                else
                {
                    Bitmap bmpSrc = new Bitmap(Image);
                    m_ptSel = new Point(e.X, e.Y);
                    Point ptPic = new Point(bmpSrc.Width * m_ptSel.X / Width, bmpSrc.Height * m_ptSel.Y / Height);
                    ptPic.X = Math.Max(0, Math.Min(bmpSrc.Width - 1, ptPic.X));
                    ptPic.Y = Math.Max(0, Math.Min(bmpSrc.Height - 1, ptPic.Y));
                    m_colorSel = bmpSrc.GetPixel(ptPic.X, ptPic.Y);
                }
                ConstDef.PostMessage(Parent.Handle, ConstDef.nIdMsgChgVal, m_nId, m_colorSel.ToArgb());
            }
            else if (m_nSel == ConstDef.nMarkLn)
            {
                // The line ends at the last position seen by a move, not at the release point.
                Ln a = new Ln();
                a.pt1 = m_ptStrt;
                a.pt2 = m_ptSel;
                m_lsLn.Add(a);
                ConstDef.PostMessage(Parent.Handle, ConstDef.nIdMsgChgCnt, m_nId, ConstDef.nMarkLn);
            }
            else if (m_nSel == ConstDef.nMarkRt)
            {
                // Normalises the corners so the size is never negative: press (50,40) and release
                // (20,10) give (20,10,30,30).
                int x = Math.Min(e.X, m_ptStrt.X);
                int y = Math.Min(e.Y, m_ptStrt.Y);
                Rectangle rect = new Rectangle();
                rect.Location = new Point(x, y);
                rect.Size = new Size(Math.Abs(e.X - m_ptStrt.X), Math.Abs(e.Y - m_ptStrt.Y));
                m_lsRect.Add(rect);
                ConstDef.PostMessage(Parent.Handle, ConstDef.nIdMsgChgCnt, m_nId, ConstDef.nMarkRt);
            }
            else if (m_nSel == ConstDef.nMarkRectSel)
            {
                // Replaces m_rectSel instead of storing a mark, and nothing is posted.
                int x = Math.Min(e.X, m_ptStrt.X);
                int y = Math.Min(e.Y, m_ptStrt.Y);
                Rectangle rect = new Rectangle();
                rect.Location = new Point(x, y);
                rect.Size = new Size(Math.Abs(e.X - m_ptStrt.X), Math.Abs(e.Y - m_ptStrt.Y));
                m_rectSel = rect;
            }
            else if (m_nSel == ConstDef.nMarkCl)
            {
                // The centre is the press point and the radius runs to the release point: (10,10)
                // to (13,14) gives 5.
                Circle a = new Circle();
                a.pt = m_ptStrt;
                double r = Math.Pow(e.X - m_ptStrt.X, 2) + Math.Pow(e.Y - m_ptStrt.Y, 2);
                a.dRadius = Math.Sqrt(r);
                a.color = Color.Red;
                m_lsCircle.Add(a);
                ConstDef.PostMessage(Parent.Handle, ConstDef.nIdMsgChgCnt, m_nId, ConstDef.nMarkCl);
            }

            // Ending the drag hides the previews until the next press.
            m_ptSel = new Point(-1, -1);
            m_ptStrt = new Point(-1, -1);

            Invalidate();
        }

        /// <summary>
        /// With no image the area is filled white; marks are then drawn as points, lines,
        /// rectangles and circles, so later kinds appear on top.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if(Image == null)
                e.Graphics.Clear(Color.FromArgb(255, Color.White));
            else
                base.OnPaint(e);

            drawPt(e.Graphics);
            drawLn(e.Graphics);
            drawRect(e.Graphics);
            drawCircle(e.Graphics);
        }

        /// <summary>
        /// Each point is drawn as a cross reaching 4 pixels on each side.
        /// </summary>
        public void drawPt(Graphics g)
        {
            Pen pen = new Pen(m_color, 1);
            for (int i = 0; i < m_lsPt.Count; i++)
            {
                Point ptL = new Point(m_lsPt[i].X - 4, m_lsPt[i].Y);
                Point ptR = new Point(m_lsPt[i].X + 4, m_lsPt[i].Y);
                g.DrawLine(pen, ptL, ptR);
                ptL = new Point(m_lsPt[i].X, m_lsPt[i].Y - 4);
                ptR = new Point(m_lsPt[i].X, m_lsPt[i].Y + 4);
                g.DrawLine(pen, ptL, ptR);
            }
        }

        public void drawLn(Graphics g)
        {
            Pen pen = new Pen(m_color, 1);
            if (m_nSel == ConstDef.nMarkLn && m_ptStrt.X != -1)
            {
                g.DrawLine(pen, m_ptStrt, m_ptSel);
            }
            for (int i = 0; i < m_lsLn.Count; i++)
            {
                Ln a = m_lsLn[i];
                g.DrawLine(pen, a.pt1, a.pt2);
            }
        }

        /// <summary>
        /// Each circle is an ellipse in the square of side 2r around its centre, with r truncated
        /// to int; the preview uses the current distance to the cursor.
        /// </summary>
        public void drawCircle(Graphics g)
        {
            Rectangle rect = new Rectangle();
            Pen pen = new Pen(m_color, 1);
            if (m_nSel == ConstDef.nMarkCl && m_ptStrt.X != -1)
            {
                Circle a = new Circle();
                a.pt = m_ptStrt;
                double r, d = Math.Pow(m_ptSel.X - m_ptStrt.X, 2) + Math.Pow(m_ptSel.Y - m_ptStrt.Y, 2);
                r = Math.Sqrt(d);
                rect.Location = new Point((int)(m_ptStrt.X - r), (int)(m_ptStrt.Y - r));
                rect.Size = new Size((int)(r * 2), (int)(r * 2));
                g.DrawEllipse(pen, rect);
            }
            for (int i = 0; i < m_lsCircle.Count; i++)
            {
                Circle a = m_lsCircle[i];
                rect.Location = new Point((int)(a.pt.X - a.dRadius), (int)(a.pt.Y - a.dRadius));
                rect.Size = new Size((int)(a.dRadius * 2), (int)(a.dRadius * 2));
                g.DrawEllipse(pen, rect);
            }
        }

        /// <summary>
        /// Regions are drawn white and then black dashed 4-on-4, so they show as alternating
        /// segments on any image; the stored region is drawn the same way as the drag preview.
        /// </summary>
        public void drawRect(Graphics g)
        {
            Pen pen = new Pen(m_color, 1);

            Pen pen2 = new Pen(Color.White, 1);
            Pen pen3 = new Pen(Color.Black, 1);
            pen3.DashPattern = new float[] { 4, 4 };

            if (m_ptStrt.X != -1)
            {
                int x, y;
                Rectangle rect = new Rectangle();
                x = Math.Min(m_ptSel.X, m_ptStrt.X);
                y = Math.Min(m_ptSel.Y, m_ptStrt.Y);
                rect.Location = new Point(x, y);
                rect.Size = new Size(Math.Abs(m_ptSel.X - m_ptStrt.X), Math.Abs(m_ptSel.Y - m_ptStrt.Y));
                if (m_nSel == ConstDef.nMarkRt)
                {
                    g.DrawRectangle(pen, rect);
                }
                else if (m_nSel == ConstDef.nMarkRectSel)
                {
                    g.DrawRectangle(pen2, rect);
                    g.DrawRectangle(pen3, rect);
                }
            }
            if (m_rectSel.Width != -1)
            {
                g.DrawRectangle(pen2, m_rectSel);
                g.DrawRectangle(pen3, m_rectSel);
            }

            for (int i = 0; i < m_lsRect.Count; i++)
            {
                Rectangle rect = m_lsRect[i];
                g.DrawRectangle(pen, rect);
            }
        }

        /// <summary>
        /// Leaves the region, the mode and any drag in progress untouched, and does not repaint.
        /// </summary>
        public virtual void clearLs()
        {
            m_lsPt.Clear();
            m_lsLn.Clear();
            m_lsRect.Clear();
            m_lsCircle.Clear();
        }
    }
}
