/*
 * A strip of tabs that splits its client area evenly among the items in m_arrayCmpt, side by side
 * when m_nAlign is 11 and stacked when it is 9, with the last tab taking the leftover pixels. The
 * mouse handlers move each item between the normal, hover and pressed states and repaint only when
 * a state changed. A click counts only when the press and the release fall in the same tab.
 * clickCmpt then either opens a selection dialog for items with entries in m_dic or selects the
 * tab directly, and both paths post the new index to the parent. OnPaint sets m_nIdxPaint before
 * each paintBtn call, which draws that item.
 */
using CsMod;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Printing;
using System.Collections.Generic;
using System.Security.AccessControl;
using System.Numerics;

namespace CsView
{
    public class TabPnl : LsPnl
    {
        /// <summary>
        /// 11 lays the tabs out left to right and 9 top to bottom; with any other value no tab
        /// rectangles are built, so only the background is painted and no tab changes state.
        /// </summary>
        public int m_nAlign = 11;

        /// <summary>
        /// Marker for vertical tabs that have entries; it stays null when its theme file is
        /// missing.
        /// </summary>
        public Image m_imgTriangleR = null;

        public TabPnl()
        {
            // The path is app\img\<theme name>\triangleR.png under the application folder, with
            // the theme chosen by nColorBkgnd; reading all the bytes first means the file is
            // closed once the image is loaded.
            string spath = string.Format("{0}\\{1}\\{2}\\{3}.png", "app", "img", ConstDef.ColorBkgndTb[ConstDef.nColorBkgnd], "triangleR");
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, spath);
            if (File.Exists(path))
                m_imgTriangleR = Image.FromStream(new MemoryStream(File.ReadAllBytes(path)));

            // The vertical scrollbar is turned off for this strip.
            m_bShowScrollBarV = false;
        }

        /// <summary>
        /// Tab rectangles are rebuilt from the current client size on every event; the tab under
        /// the cursor becomes pressed and is remembered in m_nIdxPress, and all others return to
        /// normal.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
                return;

            // This empty check must come first because the tab size is divided by the item count.
            if (m_arrayCmpt.Count <= 0)
                return;

            bool bChg = false;
            // Uses the live cursor position converted to client coordinates, not the event's
            // location.
            Point pt = PointToClient(Control.MousePosition);

            m_nIdxPress = -1;

            int x, w, y, h;
            if (m_nAlign == 11)
            {
                y = 0;
                w = ClientRectangle.Width / m_arrayCmpt.Count;
                h = ClientRectangle.Height;
                for (int i = 0; i < m_arrayCmpt.Count; i++)
                {
                    x = i * w;
                    // The last tab absorbs the remainder of the integer division: a width of 302
                    // with three tabs gives widths 100, 100 and 102 at x 0, 100 and 200.
                    if (i >= m_arrayCmpt.Count - 1)
                        w = ClientRectangle.Width - x;
                    Rectangle rect = new Rectangle(x, 0, w, ClientRectangle.Height);
                    CmptObj objCmpt = (CmptObj)m_arrayCmpt[i];
                    if (rect.Contains(pt))
                    {
                        m_nIdxPress = i;
                        // The result of setCurStat is treated as "state changed", so the strip
                        // repaints only when some tab really changed.
                        if (objCmpt.setCurStat(ConstDef.nStat_Press))
                        {
                            bChg = true;
                        }
                    }
                    else
                    {
                        if (objCmpt.setCurStat(ConstDef.nStat_Norm))
                        {
                            bChg = true;
                        }
                    }
                }
            }
            else if (m_nAlign == 9)
            {
                // The vertical layout uses the same even split and remainder rule, applied to
                // heights.
                x = 0;
                w = ClientRectangle.Width;
                h = ClientRectangle.Height / m_arrayCmpt.Count;
                for (int i = 0; i < m_arrayCmpt.Count; i++)
                {
                    y = i * h;
                    if (i >= m_arrayCmpt.Count - 1)
                        h = ClientRectangle.Height - y;
                    Rectangle rect = new Rectangle(x, y, w, h);
                    CmptObj objCmpt = (CmptObj)m_arrayCmpt[i];
                    if (rect.Contains(pt))
                    {
                        m_nIdxPress = i;
                        if (objCmpt.setCurStat(ConstDef.nStat_Press))
                        {
                            bChg = true;
                        }
                    }
                    else
                    {
                        if (objCmpt.setCurStat(ConstDef.nStat_Norm))
                        {
                            bChg = true;
                        }
                    }
                }
            }

            if (bChg)
                Invalidate();
        }

        /// <summary>
        /// While m_nIdPress is not -1, every tab goes back to normal. Otherwise the pressed tab
        /// stays pressed as the cursor moves away; of the others, the one under the cursor turns
        /// hover and is passed to setIdxHover, and the rest turn normal.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (m_arrayCmpt.Count <= 0)
                return;

            bool bChg = false;
            Point pt = PointToClient(Control.MousePosition);

            Rectangle rect; int x, w, y, h;
            CmptObj objCmpt;
            if (m_nAlign == 11)
            {
                y = 0;
                w = ClientRectangle.Width / m_arrayCmpt.Count;
                h = ClientRectangle.Height;
                for (int i = 0; i < m_arrayCmpt.Count; i++)
                {
                    objCmpt = (CmptObj)m_arrayCmpt[i];
                    if (m_nIdPress != -1)
                    {
                        if (objCmpt.setCurStat(ConstDef.nStat_Norm))
                            bChg = true;
                    }
                    else
                    {
                        if (m_nIdxPress == i)
                        {
                            if (objCmpt.setCurStat(ConstDef.nStat_Press))
                                bChg = true;
                        }
                        else
                        {
                            // x is recomputed from i on each pass, so skipping the pressed tab
                            // does not shift the tabs after it.
                            x = i * w;
                            if (i >= m_arrayCmpt.Count - 1)
                                w = ClientRectangle.Width - x;
                            rect = new Rectangle(x, y, w, h);
                            if (rect.Contains(pt))
                            {
                                if (objCmpt.setCurStat(ConstDef.nStat_Hover))
                                    bChg = true;

                                setIdxHover(i);
                            }
                            else
                            {
                                if (objCmpt.setCurStat(ConstDef.nStat_Norm))
                                    bChg = true;
                            }
                        }
                    }
                }
            }
            else if (m_nAlign == 9)
            {
                x = 0;
                w = ClientRectangle.Width;
                h = ClientRectangle.Height / m_arrayCmpt.Count;
                for (int i = 0; i < m_arrayCmpt.Count; i++)
                {
                    objCmpt = (CmptObj)m_arrayCmpt[i];
                    if (m_nIdPress != -1)
                    {
                        if (objCmpt.setCurStat(ConstDef.nStat_Norm))
                            bChg = true;
                    }
                    else
                    {
                        if (m_nIdxPress == i)
                        {
                            if (objCmpt.setCurStat(ConstDef.nStat_Press))
                                bChg = true;
                        }
                        else
                        {
                            y = i * h;
                            if (i >= m_arrayCmpt.Count - 1)
                                h = ClientRectangle.Height - y;
                            rect = new Rectangle(x, y, w, h);
                            if (rect.Contains(pt))
                            {
                                if (objCmpt.setCurStat(ConstDef.nStat_Hover))
                                    bChg = true;

                                setIdxHover(i);
                            }
                            else
                            {
                                if (objCmpt.setCurStat(ConstDef.nStat_Norm))
                                    bChg = true;
                            }
                        }
                    }
                }
            }

            if (bChg)
                Invalidate();
        }

        /// <summary>
        /// The tab under the release turns hover and the others turn normal; it is clicked only if
        /// it is also the pressed tab, so a press on tab 1 released on tab 2 gives no click.
        /// m_nIdxPress is always cleared at the end.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
                return;

            if (m_arrayCmpt.Count <= 0)
                return;

            bool bChg = false;
            Point pt = PointToClient(Control.MousePosition);

            int nIdxClick = -1;

            Rectangle rect; int x, w, y, h;
            CmptObj objCmpt;
            if (m_nAlign == 11)
            {
                y = 0;
                w = ClientRectangle.Width / m_arrayCmpt.Count;
                h = ClientRectangle.Height;
                for (int i = 0; i < m_arrayCmpt.Count; i++)
                {
                    x = i * w;
                    if (i >= m_arrayCmpt.Count - 1)
                        w = ClientRectangle.Width - x;
                    rect = new Rectangle(x, y, w, h);
                    objCmpt = (CmptObj)m_arrayCmpt[i];
                    if (rect.Contains(pt))
                    {
                        if (m_nIdxPress == i)
                        {
                            nIdxClick = i;
                        }
                        if (objCmpt.setCurStat(ConstDef.nStat_Hover))
                        {
                            bChg = true;
                        }
                    }
                    else
                    {
                        if (objCmpt.setCurStat(ConstDef.nStat_Norm))
                        {
                            bChg = true;
                        }
                    }
                }
            }
            else if (m_nAlign == 9)
            {
                x = 0;
                w = ClientRectangle.Width;
                h = ClientRectangle.Height / m_arrayCmpt.Count;
                for (int i = 0; i < m_arrayCmpt.Count; i++)
                {
                    y = i * h;
                    if (i >= m_arrayCmpt.Count - 1)
                        h = ClientRectangle.Height - y;
                    rect = new Rectangle(x, y, w, h);
                    objCmpt = (CmptObj)m_arrayCmpt[i];
                    if (rect.Contains(pt))
                    {
                        if (m_nIdxPress == i)
                        {
                            nIdxClick = i;
                        }
                        if (objCmpt.setCurStat(ConstDef.nStat_Hover))
                        {
                            bChg = true;
                        }
                    }
                    else
                    {
                        if (objCmpt.setCurStat(ConstDef.nStat_Norm))
                        {
                            bChg = true;
                        }
                    }
                }
            }

            // clickCmpt runs after every state has been updated, and a repaint is forced because
            // the selection may have changed.
            if (nIdxClick != -1)
            {
                clickCmpt(nIdxClick);
                bChg = true;
            }
            m_nIdxPress = -1;

            if (bChg)
                Invalidate();
        }

        /// <summary>
        /// Background and border colours follow the theme in nColorBkgnd; the border is drawn one
        /// pixel in because DrawRectangle covers its width plus one pixel.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (m_arrayCmpt.Count <= 0)
                return;

            int x, w, y, h;
            if (ConstDef.nColorBkgnd == 0)
            {
                e.Graphics.Clear(Color.FromArgb(10, 8, 5));
                Pen penBorder = new Pen(Color.FromArgb(35, 32, 25));
                e.Graphics.DrawRectangle(penBorder, new Rectangle(0, 0, ClientRectangle.Width - 1, ClientRectangle.Height - 1));
            }
            else
            {
                e.Graphics.Clear(Color.FromArgb(245, 247, 250));
                Pen penBorder = new Pen(Color.FromArgb(220, 223, 230));
                e.Graphics.DrawRectangle(penBorder, new Rectangle(0, 0, ClientRectangle.Width - 1, ClientRectangle.Height - 1));
            }

            Rectangle rect;
            if (m_nAlign == 11)
            {
                y = 0;
                w = ClientRectangle.Width / m_arrayCmpt.Count;
                h = ClientRectangle.Height;
                for (int i = 0; i < m_arrayCmpt.Count; i++)
                {
                    x = i * w;
                    // paintBtn reads its item through m_nIdxPaint, so that field must be set
                    // before each call.
                    m_nIdxPaint = i;
                    if (i >= m_arrayCmpt.Count - 1)
                        w = ClientRectangle.Width - x;
                    rect = new Rectangle(x, y, w, h);
                    paintBtn(e.Graphics, rect);
                }
            }
            else if (m_nAlign == 9)
            {
                x = 0;
                w = ClientRectangle.Width;
                h = ClientRectangle.Height / m_arrayCmpt.Count;
                for (int i = 0; i < m_arrayCmpt.Count; i++)
                {
                    y = i * h;
                    m_nIdxPaint = i;
                    if (i >= m_arrayCmpt.Count - 1)
                        h = ClientRectangle.Height - y;
                    rect = new Rectangle(x, y, w, h);
                    paintBtn(e.Graphics, rect);
                }
            }
        }

        /// <summary>
        /// Draws the item at m_nIdxPaint into rectTab. An enabled item that is selected or pressed
        /// gets a filled background and an outline on three sides: horizontal tabs leave the bottom
        /// open and vertical tabs the right.
        /// </summary>
        public override void paintBtn(Graphics graph, Rectangle rectTab)
        {
            int d = 36;
            int x, y, w;
            CmptObj objCmpt = (CmptObj)m_arrayCmpt[m_nIdxPaint];
            if (objCmpt.m_bEnable)
            {
                if(m_nIdxSel == m_nIdxPaint || objCmpt.m_nStat == ConstDef.nStat_Press)
                {
                    SolidBrush brush1;
                    brush1 = new SolidBrush(ConstDef.nColorBkgnd == 0 ? Color.FromArgb(32, 32, 32) : Color.White);
                    graph.FillRectangle(brush1, rectTab);
                }
            }

            Rectangle rectStr;
            if (objCmpt.m_img == null)
                rectStr = rectTab;
            else
            {
                // An icon is drawn 36x36, 4 pixels from the left edge and centred vertically, and
                // the text then starts 40 pixels in; for example, a tab height of 50 puts the icon
                // at top + 7.
                y = rectTab.Top + (rectTab.Height - d) / 2;
                rectStr = new Rectangle(rectTab.Left + 4, y, d, d);
                graph.DrawImage(objCmpt.m_img, rectStr);
                x = 4 + d;
                w = rectTab.Width - x;
                rectStr = new Rectangle(rectTab.Left + x, rectTab.Top, w, rectTab.Height);
            }

            if (objCmpt.m_bEnable)
            {
                SolidBrush brush;
                // Normal text uses nColorNorm made fully opaque, while selected, pressed and
                // hovered text use the theme's accent brush.
                brush = new SolidBrush(Color.FromArgb(255, Color.FromArgb(ConstDef.nColorNorm)));

                SolidBrush brush1;
                Pen pen;
                if (ConstDef.nColorBkgnd == 0)
                {
                    brush1 = new SolidBrush(Color.FromArgb(191, 97, 0));
                    pen = new Pen(Color.FromArgb(27, 24, 18));
                }
                else
                {
                    brush1 = new SolidBrush(Color.FromArgb(64, 158, 255));
                    pen = new Pen(Color.FromArgb(228, 231, 237));
                }

                if (m_nIdxSel == m_nIdxPaint || objCmpt.m_nStat == ConstDef.nStat_Press)
                {
                    graph.DrawLine(pen, rectTab.Left, rectTab.Top, rectTab.Left, rectTab.Bottom);
                    graph.DrawLine(pen, rectTab.Left, rectTab.Top, rectTab.Right, rectTab.Top);
                    if (m_nAlign == 11)
                    {
                        x = rectTab.Left + rectTab.Width - 1;
                        y = rectTab.Top;
                        graph.DrawLine(pen, x, y, x, rectTab.Bottom);
                    }
                    else if (m_nAlign == 9)
                    {
                        x = rectTab.Left;
                        y = rectTab.Top + rectTab.Height - 1;
                        graph.DrawLine(pen, x, y, rectTab.Right, y);
                    }

                    graph.DrawString(objCmpt.m_sName, m_font, brush1, rectStr, m_fmtC);
                }
                else if (objCmpt.m_nStat == ConstDef.nStat_Norm)
                {
                    graph.DrawString(objCmpt.m_sName, m_font, brush, rectStr, m_fmtC);
                }
                else if (objCmpt.m_nStat == ConstDef.nStat_Hover)
                {
                    graph.DrawString(objCmpt.m_sName, m_font, brush1, rectStr, m_fmtC);
                }
            }
            else
            {
                // A disabled item shows only its name in nColorDisable and never gets the selected
                // fill.
                SolidBrush brush1;
                brush1 = new SolidBrush(Color.FromArgb(255, Color.FromArgb(ConstDef.nColorDisable)));

                graph.DrawString(objCmpt.m_sName, m_font, brush1, rectStr, m_fmtC);
            }

            // Items with entries in m_dic get a 10x10 triangle 4 pixels from the right edge,
            // centred vertically; horizontal strips use m_imgTriangle and vertical ones
            // m_imgTriangleR.
            if (objCmpt.m_dic.Count > 0)
            {
                x = rectTab.Right - 4 - 10;
                y = rectTab.Top + (rectTab.Height - 10) / 2;
                rectStr = new Rectangle(x, y, 10, 10);
                if (m_nAlign == 11)
                    graph.DrawImage(m_imgTriangle, rectStr);
                else
                    graph.DrawImage(m_imgTriangleR, rectStr);
            }
        }

        /// <summary>
        /// An item with entries opens a SelDlg that lists them, whatever the current selection or
        /// m_bEnable; only an OK result selects the tab, stores the chosen key in m_sSel and posts
        /// the index. An item without entries is selected directly unless it is already selected or
        /// disabled.
        /// </summary>
        public override void clickCmpt(int nIdx)
        {
            CmptObj objCmpt = (CmptObj)m_arrayCmpt[nIdx];
            if (objCmpt.m_dic.Count > 0)
            {
                SelDlg selDlg = new SelDlg();
                // The dialog gets its own copy of the language table.
                selDlg.m_dicLang = new Dictionary<string, string>(m_dicLang);
                int n = 0;
                foreach (KeyValuePair<string, string> pair in objCmpt.m_dic)
                {
                    // The preselected index is the matching entry's position n, set just before
                    // that entry is added.
                    if (pair.Key == objCmpt.m_sSel)
                        selDlg.m_pnlSel.m_nIdxSel = n;
                    selDlg.addSel(pair.Key, pair.Value);
                    n++;
                }
                selDlg.init();
                if (selDlg.ShowDialog() != DialogResult.OK)
                    return;

                m_nIdxSel = nIdx;
                // The chosen entry is read back through the dialog panel's selected index.
                CmptObj objCmpt2 = (CmptObj)selDlg.m_pnlSel.m_arrayCmpt[selDlg.m_pnlSel.m_nIdxSel];
                objCmpt.m_sSel = objCmpt2.m_sKey;

                ConstDef.PostMessage(Parent.Handle, ConstDef.nIdMsgChgSel, m_nId, m_nIdxSel);
                return;
            }
            else
            {
                if (m_nIdxSel == nIdx)
                    return;

                objCmpt = (CmptObj)m_arrayCmpt[nIdx];
                if (!objCmpt.m_bEnable)
                    return;

                m_nIdxSel = nIdx;
                ConstDef.PostMessage(Parent.Handle, ConstDef.nIdMsgChgSel, m_nId, m_nIdxSel);
            }
        }
    }

}
