/*
 * Draws a vertical list of selectable rows on top of the LsPnl base and reports clicks to the
 * parent window. OnPaint walks the components from the vertical scroll offset downward, skipping
 * rows outside the visible area, and sets m_nIdxPaint before each paintBtn call so paintBtn knows
 * which component to draw. The scroll bar is drawn last so it sits over the rows. clickCmpt posts
 * a click message when the clicked row is already selected, and otherwise changes the selection
 * and posts a selection-change message.
 */
using System.Windows.Forms;
using System.Drawing;
using CsMod;

namespace CsView
{
    /// <summary>
    /// 선택 목록
    /// </summary>
    public class SelPnl : LsPnl
    {        
        public SelPnl()
        {
            m_bShowScrollBarV = true;
        }

        /// <summary>
        /// 콘트롤 그리기 발생
        /// </summary>
        /// <param name="e">전달값</param>
        protected override void OnPaint(PaintEventArgs e)
        {            
            int i, nOfstX, nOfstY, nLen, nCX;  //위치
            Pen penLine;
            // The separator pen takes one of two fixed colors depending on whether nColorBkgnd is
            // zero.
            if (ConstDef.nColorBkgnd == 0) penLine = new Pen(Color.FromArgb(2, 17, 10));
            else penLine = new Pen(Color.FromArgb(253, 238, 245));       
                                    
            // Color.FromArgb(int) takes alpha from the top byte, so wrapping it with alpha 255
            // keeps a plain RGB value from clearing to a transparent color.
            e.Graphics.Clear(Color.FromArgb(255, Color.FromArgb(ConstDef.nColorBkgnd))); //배경색            

            //개체 그리기 - 버튼
            nOfstY = m_nOfstV;
            nOfstX = 0;
            nLen = m_rectSw.Width;
            for (i = 0; i < m_arrayCmpt.Count; i++)
            {
                // A row is skipped when its bottom is at or above the top edge, or its top is at
                // or below the panel height; with m_nCmptH 30 and offset -30, the first row's
                // bottom is 0, so it is skipped.
                if (nOfstY + m_nCmptH <= 0 || nOfstY >= m_rectSw.Height)
                {
                    //표시 영역위 아래의 버튼은 그리지 않음
                }
                else
                {
                    // paintBtn reads the row index from m_nIdxPaint instead of a parameter, so
                    // this field must be set before each call.
                    m_nIdxPaint = i;
                    Rectangle rect = new Rectangle(nOfstX, nOfstY, nLen, m_nCmptH);
                    paintBtn(e.Graphics, rect);

                    int nCY;
                    nCX = rect.Left;
                    nCY = rect.Top;
                    // Lines are drawn at the row's top and bottom edges, so neighbouring rows draw
                    // their shared edge twice.
                    e.Graphics.DrawLine(penLine, nCX, nCY, nCX + nLen, nCY);
                    nCY = rect.Top + m_nCmptH;
                    e.Graphics.DrawLine(penLine, nCX, nCY, nCX + nLen, nCY);
                }              

                // The offset advances for skipped rows too, keeping each row's position tied to
                // its index.
                nOfstY += m_nCmptH;
            }

            //스크롤 바 그리기
            paintScrollBar(e.Graphics);
        }

        /// <summary>
        /// 버튼을 추가
        /// </summary>
        /// <param name="obj">버튼 개체</param>
        /// <returns>성공여부</returns>
        public override bool addCmpt(CmptObj obj)
        {
            // The base result is ignored and true is always returned.
            base.addCmpt(obj);
            return true;
        }
        /// <summary>
        /// 버튼 선택 이벤트를 처리 - 선택 버튼을 바꾸고 메시지를 알림
        /// </summary>
        /// <param name="nIdx">버튼 순서</param>
        public override void clickCmpt(int nIdx)
        {
            CmptObj cmpt = (CmptObj)m_arrayCmpt[nIdx];
            // A disabled row ignores the click and posts nothing.
            if (!cmpt.m_bEnable) return;

            if (m_nIdxSel == nIdx) ConstDef.PostMessage(this.Parent.Handle, ConstDef.nIdMsgClick, m_nId, m_nIdxSel);
            else
            {
                m_nIdxSel = nIdx;
                ConstDef.PostMessage(this.Parent.Handle, ConstDef.nIdMsgChgSel, m_nId, m_nIdxSel);
            }
        }
        /// <summary>
        /// 버튼을 그림
        /// </summary>
        /// <param name="graph">그래픽스</param>
        /// <param name="rect">범위</param>
        public override void paintBtn(Graphics graph, Rectangle rect)
        {            
            CmptObj cmpt = (CmptObj)m_arrayCmpt[m_nIdxPaint];
            SolidBrush brClick, brBg;
            if (ConstDef.nColorBkgnd == 0)
            {
                brBg = new SolidBrush(Color.FromArgb(10, 8, 5));
                brClick = new SolidBrush(Color.FromArgb(19, 10, 0));                  
            }
            else
            {
                brBg = new SolidBrush(Color.FromArgb(245, 247, 250));
                brClick = new SolidBrush(Color.FromArgb(236, 245, 255));                 
            }

            
            // A selected or FocusOut row gets a filled highlight and hover-colored text, MouseOver
            // draws only normal text over the cleared background, FocusIn fills with brBg, and any
            // other state draws nothing for the row.
            if (m_nIdxSel == m_nIdxPaint || cmpt.m_nStat == (int)EnumStat.FocusOut)
            {
                graph.FillRectangle(brClick, rect);
                SolidBrush brTxt = new SolidBrush(Color.FromArgb(255, Color.FromArgb(ConstDef.nColorHover)));
                graph.DrawString(cmpt.m_sName, m_font, brTxt, rect, m_fmtC);
            }
            else if (cmpt.m_nStat == (int)EnumStat.MouseOver)
            {
                SolidBrush brTxt = new SolidBrush(Color.FromArgb(255, Color.FromArgb(ConstDef.nColorNorm)));
                graph.DrawString(cmpt.m_sName, m_font, brTxt, rect, m_fmtC);
            }
            else if (cmpt.m_nStat == (int)EnumStat.FocusIn)
            {
                graph.FillRectangle(brBg, rect);
                SolidBrush brTxt = new SolidBrush(Color.FromArgb(255, Color.FromArgb(ConstDef.nColorNorm)));
                graph.DrawString(cmpt.m_sName, m_font, brTxt, rect, m_fmtC);
            }            
        }
    }
}
