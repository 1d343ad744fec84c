/*
 * Collects (x, y) points and draws them in a panel, either as a connected line or as separate
 * cross markers, over a frame with ten grid steps per axis and the two axis titles. addPt widens
 * the shared min/max bounds. getRng turns those bounds into whole-number ranges that paintAxis,
 * paintDta and OnMouseDown all scale by, so labels, plotted points and clicks agree. A left click
 * inside the plot picks the nearest point by X, stores its index in m_nSel, repaints and posts the
 * new index to the parent window.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;
using CsMod;


namespace CsView
{
    public class ChartPnl : CsPnl
    {
        /// <summary>
        /// When true, paintDta joins consecutive points with line segments; when false, it draws a
        /// cross at each point.
        /// </summary>
        public bool m_bChartLn = false;

        /// <summary>
        /// Bounds of the points added since the last clearLs; the first addPt on an empty list
        /// overwrites all four, so values left over from before the clear never mix in.
        /// </summary>
        public double m_dMaxX;
        public double m_dMinX;
        public double m_dMaxY;
        public double m_dMinY;

        /// <summary>
        /// Index into m_lsPt of the selected point, or -1 for none; OnMouseDown sets it and
        /// paintDta marks it in red.
        /// </summary>
        public int m_nSel = -1;
        public string m_sAxisX = "X";
        public string m_sAxisY = "Y";

        public List<DblPt> m_lsPt = new List<DblPt>();

        /// <summary>
        /// Used as four margins rather than as a rectangle: Left is the 60-pixel strip for Y labels
        /// and Height the 48-pixel strip for X labels, while Width (right margin) and Top (top
        /// margin) are both 0.
        /// </summary>
        public Rectangle m_rectMgn;

        /// <summary>
        /// Right-aligned and vertically centred, so Y tick labels end flush against the plot's left
        /// edge.
        /// </summary>
        public StringFormat m_fmtR;

        public ChartPnl()
        {
            int nWid = 60;
            int nHgt = 48;

            m_rectMgn = new Rectangle(nWid, 0, 0, nHgt);

            m_fmtR = new StringFormat();
            m_fmtR.FormatFlags = StringFormatFlags.NoWrap;
            m_fmtR.Trimming = StringTrimming.EllipsisCharacter;
            m_fmtR.Alignment = StringAlignment.Far;
            m_fmtR.LineAlignment = StringAlignment.Center;
        }


        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Right clicks leave the selection untouched.
            if (e.Button == MouseButtons.Right) return;

            double dXMax = 0;
            double dVal = 0;

            int nLft = m_rectMgn.Left;
            int nHgt = m_rectMgn.Height;
            int nWidF;
            int nSel;

            // The selection is cleared before the search, so a click that matches no pair leaves
            // m_nSel at -1.
            m_nSel = -1;

            nWidF = e.X - nLft;
            // Clicks inside the left label margin are ignored.
            if (nWidF < 0) return;

            // Uses the same rounded range from getRng that paintDta scales by, so the X picked
            // here matches the drawn axis.
            DblPt rngX = getRng(m_dMinX, m_dMaxX);
            dXMax = rngX.dY;
            // This equals the plot width that paintDta uses as long as m_rectMgn.Width stays 0.
            int nWidG = this.ClientRectangle.Width - nLft;
            // Maps pixels to rngX.dX..dXMax: with range 0 to 100 and a 340 pixel wide plot, a
            // click 170 pixels in gives dX 50.
            double dX = rngX.dX + (dXMax - rngX.dX) * nWidF / nWidG;

            int i;
            for (i = 0; i < m_lsPt.Count; i++)
            {
                // The last point has no successor to pair with, so only pairs i, i+1 are tested.
                if (!(i < m_lsPt.Count - 1)) continue;

                {
                    DblPt ptFr = m_lsPt[i];
                    DblPt ptTo = m_lsPt[i + 1];

                    // Takes the first consecutive pair whose X values bracket the click; with
                    // points added in ascending X, that is the pair around it.
                    if (ptFr.dX > dX) continue;
                    if (ptTo.dX < dX) continue;

                    // Picks the nearer end of the pair, and a tie goes to ptFr: with ends at X 10
                    // and 20, a click at 16 is 6 from the start and 4 from the end, so i+1 is
                    // chosen.
                    if (dX - ptFr.dX > ptTo.dX - dX) nSel = i + 1;
                    else nSel = i;

                    // Only a real change repaints and notifies the parent, so clicking the same
                    // point again posts nothing.
                    if (m_nSel != nSel)
                    {
                        m_nSel = nSel;
                        this.Invalidate();
                        // Passes m_nId and the new index to the parent window's handle.
                        ConstDef.PostMessage(this.Parent.Handle, ConstDef.nIdMsgChgSel, m_nId, m_nSel);
                    }

                    return;
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Axes are drawn before the data so the points sit on top of the grid.
            e.Graphics.Clear(Color.FromArgb(255, Color.FromArgb(ConstDef.nColorBkgnd)));

            paintAxis(e.Graphics);
            paintDta(e.Graphics);
        }

        public void clearLs()
        {
            // Does not repaint and leaves the min/max bounds as they are; addPt resets them when
            // the next first point arrives.
            m_nSel = -1;

            m_lsPt.Clear();
        }

        public virtual void addPt(double dX, double dY)
        {
            // Example: adding (3, 5) to an empty list sets X bounds 3..3 and Y bounds 5..5; adding
            // (1, 8) then widens them to 1..3 and 5..8.
            if (m_lsPt.Count <= 0)
            {
                m_dMaxX = dX;
                m_dMinX = dX;
                m_dMaxY = dY;
                m_dMinY = dY;
            }
            else
            {
                m_dMaxX = Math.Max(m_dMaxX, dX);
                m_dMinX = Math.Min(m_dMinX, dX);
                m_dMaxY = Math.Max(m_dMaxY, dY);
                m_dMinY = Math.Min(m_dMinY, dY);
            }

            Color cr;
            if (ConstDef.nColorBkgnd == 0) cr = Color.FromArgb(0, 255, 255);
            else cr = Color.Red;

            DblPt pt = new DblPt()
            {
                dX = dX,
                dY = dY,
                color = cr
            };

            m_lsPt.Add(pt);
        }

        public void paintAxis(Graphics graph)
        {
            string sTxt;

            int i;
            int nWid, nHgt, nWglr, nHgtr;
            int nLft, nX, nY;
            int nSteps;

            double dVal;

            Rectangle rect;

            Point ptFr, ptTo;

            DblPt rng;

            Color cr1, cr2;

            if (ConstDef.nColorBkgnd == 0)
            {
                cr1 = Color.White;
                cr2 = Color.FromArgb(121, 121, 121);
            }
            else
            {
                cr1 = Color.Black;
                cr2 = Color.FromArgb(134, 134, 134);
            }

            SolidBrush br = new SolidBrush(cr1);

            // The plot area is the client rectangle minus the margins; the frame is drawn even
            // when there are no points.
            nLft = m_rectMgn.Left;
            nY = m_rectMgn.Top;
            nWglr = m_rectMgn.Width;
            nHgtr = m_rectMgn.Height;
            nWid = this.ClientRectangle.Width - nLft - nWglr;
            nHgt = this.ClientRectangle.Height - nHgtr - nY;

            Pen pn = new Pen(cr2, 1);
            Rectangle rectDiag = new Rectangle(nLft, nY, nWid, nHgt);
            graph.DrawRectangle(pn, rectDiag);

            if (m_lsPt.Count > 0)
            {
                rng = getRng(m_dMinX, m_dMaxX);

                // Ticks run for i from 0 to 9, so the upper end of the range gets no label: a
                // 0..100 X range is labelled 0, 10, ..., 90.
                nSteps = 10;

                nY = this.ClientRectangle.Height - nHgtr;
                for (i = 0; i < nSteps; i++)
                {
                    nX = nLft;
                    // nWid 340 puts the ticks 34 pixels apart, starting at nLft.
                    nX += nWid * i / nSteps;

                    ptFr = new Point(nX, nY);
                    ptTo = new Point(nX, nY - 4);
                    graph.DrawLine(pn, ptFr, ptTo);

                    dVal = rng.dX + (rng.dY - rng.dX) * i / nSteps;
                    sTxt = dVal.ToString();

                    // Each label box is a tenth of the plot wide, centred on its tick, and fills
                    // the upper half of the bottom margin.
                    rect = new Rectangle(nX - nWid / 20, nY, nWid / 10, nHgtr / 2);
                    graph.DrawString(sTxt, m_font, br, rect, m_fmtC);
                }

                rng = getRng(m_dMinY, m_dMaxY);

                for (i = 0; i < nSteps; i++)
                {
                    nX = nLft;

                    nY = this.ClientRectangle.Height - nHgtr;
                    nY -= nHgt * i / nSteps;

                    ptFr = new Point(nX, nY);
                    nX = this.ClientRectangle.Width - nWglr;
                    ptTo = new Point(nX, nY);
                    graph.DrawLine(pn, ptFr, ptTo);

                    dVal = rng.dX + (rng.dY - rng.dX) * i / nSteps;
                    sTxt = dVal.ToString();

                    // Lifting by 10 centres the 20-pixel label box on its grid line; the box spans
                    // the left margin.
                    nY -= 10;

                    rect = new Rectangle(0, nY, nLft, 20);

                    graph.DrawString(sTxt, m_font, br, rect, m_fmtR);
                }
            }

            // The Y title sits near mid-height in the left half of the label margin; the X title
            // fills the lower half of the bottom margin across the whole width.
            nY = (int)(nHgt * 0.45);
            rect = new Rectangle(0, nY, nLft / 2, (int)(0.05 * nHgt));
            graph.DrawString(m_sAxisY, m_font, br, rect, m_fmtC);

            nY = this.ClientRectangle.Height - nHgtr / 2;
            rect = new Rectangle(0, nY, this.ClientRectangle.Width, nHgtr / 2);
            graph.DrawString(m_sAxisX, m_font, br, rect, m_fmtC);
        }

        /// <summary>
        /// Plots the points scaled into the plot rectangle using the getRng ranges; getRng keeps
        /// the two ends of each range apart.
        /// </summary>
        public virtual void paintDta(Graphics g)
        {
            if (!(m_lsPt.Count > 0)) return;

            int i;
            int nWid, nHgt;
            int nX, nY;
            int nWglr, nHgtr;

            Point ptFr, ptTo;
            Point pt;

            DblPt ptData;
            DblPt rngX, rngY;

            // The red pen marks the selected point, while pn draws the data in a colour chosen by
            // the background.
            Pen pn1 = new Pen(Color.Red, 1);

            Pen pn;
            if (ConstDef.nColorBkgnd == 0) pn = new Pen(Color.FromArgb(181, 129, 68), 1);
            else pn = new Pen(Color.FromArgb(74, 126, 187), 1);

            int nLft = m_rectMgn.Left;
            int nTop = m_rectMgn.Top;
            int nWglr1 = m_rectMgn.Width;
            int nHgtr1 = m_rectMgn.Height;
            nWid = this.ClientRectangle.Width - nLft - nWglr1;
            nHgt = this.ClientRectangle.Height - nHgtr1 - nTop;

            rngX = getRng(m_dMinX, m_dMaxX);
            rngY = getRng(m_dMinY, m_dMaxY);

            if (m_bChartLn)
            {
                for (i = 0; i < m_lsPt.Count; i++)
                {
                    // The last point cannot start a segment, but it is still drawn as the end of
                    // the previous one.
                    if (!(i < m_lsPt.Count - 1))
                        continue;

                    {
                        ptData = m_lsPt[i];
                        // X maps linearly from rngX onto the plot: with range 0..100, nLft 60 and
                        // nWid 340, X 50 lands at pixel 230.
                        nX = (int)(nLft + nWid * (ptData.dX - rngX.dX) / (rngX.dY - rngX.dX));
                        // Y is flipped, so rngY.dY sits at pixel 0 and rngY.dX at Height minus the
                        // bottom margin: with range 0..10 and 400 pixels left after the margin, Y
                        // 2.5 lands at 400 * 7.5 / 10 = 300.
                        nY = (int)((this.Height - nHgtr1) * (rngY.dY - ptData.dY) / (rngY.dY - rngY.dX));
                        ptFr = new Point(nX, nY);

                        ptData = m_lsPt[i + 1];
                        nX = (int)(nLft + nWid * (ptData.dX - rngX.dX) / (rngX.dY - rngX.dX));
                        nY = (int)((this.Height - nHgtr1) * (rngY.dY - ptData.dY) / (rngY.dY - rngY.dX));
                        ptTo = new Point(nX, nY);

                        g.DrawLine(pn, ptFr, ptTo);

                        if ((m_nSel != -1) && (m_nSel == i))
                        {
                            pt = ptFr;
                            ptFr = new Point(pt.X - 4, pt.Y);
                            ptTo = new Point(pt.X + 4, pt.Y);
                            g.DrawLine(pn1, ptFr, ptTo);

                            ptFr = new Point(pt.X, pt.Y - 4);
                            ptTo = new Point(pt.X, pt.Y + 4);
                            g.DrawLine(pn1, ptFr, ptTo);
                        }
                    }
                }
            }
            else
            {
                // Each point becomes a 9-pixel cross, 4 pixels on each side of its centre; the
                // selected point is redrawn over it in red.
                for (i = 0; i < m_lsPt.Count; i++)
                {
                    ptData = m_lsPt[i];
                    nX = (int)(nLft + nWid * (ptData.dX - rngX.dX) / (rngX.dY - rngX.dX));
                    nY = (int)((this.Height - nHgtr1) * (rngY.dY - ptData.dY) / (rngY.dY - rngY.dX));
                    pt = new Point(nX, nY);

                    ptFr = new Point(pt.X - 4, pt.Y);
                    ptTo = new Point(pt.X + 4, pt.Y);
                    g.DrawLine(pn, ptFr, ptTo);

                    ptFr = new Point(pt.X, pt.Y - 4);
                    ptTo = new Point(pt.X, pt.Y + 4);
                    g.DrawLine(pn, ptFr, ptTo);

                    if ((m_nSel != -1) && (m_nSel == i))
                    {
                        ptFr = new Point(pt.X - 4, pt.Y);
                        ptTo = new Point(pt.X + 4, pt.Y);
                        g.DrawLine(pn1, ptFr, ptTo);

                        ptFr = new Point(pt.X, pt.Y - 4);
                        ptTo = new Point(pt.X, pt.Y + 4);
                        g.DrawLine(pn1, ptFr, ptTo);
                    }
                }
            }

        }

        public DblPt getRng(double dMin, double dMax)
        {
            double fMin, fMax;

            DblPt rng = new DblPt();

            // Worked values: min 2.3 and max 7.8 give 2..8; min 3.2 and max 47.1 give fMin 3 and
            // fMax 48, a span of 45 rounded up to 50, so the range is 3..53.
            fMin = Math.Floor(dMin);
            fMax = Math.Ceiling(dMax);

            if (fMax - fMin < 10)
            {
                rng.dX = fMin;
                // Bounds of 5 and 5 give 5..6.
                rng.dY = Math.Max(fMax, fMin + 1);
            }
            else
            {
                rng.dX = fMin;
                // Wider spans grow to a whole multiple of 10 from fMin, so each of the ten grid
                // steps is a whole number.
                rng.dY = fMin + Math.Ceiling((fMax - fMin) / 10) * 10;
            }

            return rng;
        }

        public double getMax(double dMax)
        {
            double dMaxR = -1;

            // Rounds up: 7.2 gives 8, and 47 gives 50 by rounding up in tens.
            if (dMax < 10)
            {
                dMaxR = Math.Ceiling(dMax);
            }
            else
            {
                dMaxR = Math.Ceiling(dMax / 10);
                dMaxR *= 10;
            }

            return dMaxR;
        }
    }
}
