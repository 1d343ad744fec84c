/*
 * Shows a scrollable table where m_arrayCol holds column definitions (key, caption, type, width in
 * m_rect.Width) and m_arrayCmpt holds rows whose m_dic maps column keys to string values. OnPaint
 * measures column widths only when the first column's width is not positive, draws visible rows
 * through paintRow, then draws the header over them and the scroll bar last. addRow and editRow
 * fill an EditDlg with one cloned column per editor and, after OK, copy the editor values into a
 * row dictionary, turning combo selections into stored values through the column's m_dic.
 * refreshTbl zeroes the first column's width so the next paint measures the widths again.
 */
using CsMod;
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace CsView
{
    /// <summary>
    /// 테이블 세로 목록
    /// </summary>
    public class TblPnl : LsPnl
    {
        /// <summary>테이블 폭</summary>
        public int m_nTblW;
        /// <summary>캡션 높이</summary>
        public int m_nCapH;
        /// <summary>열 개체 배열</summary>
        public ArrayList m_arrayCol;

        /// <summary>
        /// Both scroll bars are shown, and rows start 36 pixels below the top to leave room for the
        /// caption.
        /// </summary>
        public TblPnl()
        {
            m_bShowScrollBarV = true;
            m_bShowScrollBarH = true;

            m_nTblW = -1;
            m_nCapH = 36;
            m_arrayCol = new ArrayList();
        }

        /// <summary>
        /// 콘트롤 그리기 발생
        /// </summary>
        /// <param name="e">전달값</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // With no columns nothing is painted, not even the background.
            if (!(m_arrayCol.Count > 0)) return;

            int nOfstX, nOfstY, nLen, i;
            Rectangle rect;
            SolidBrush br;
            CmptObj objSel;
            Color colorHead, colorLine, colorTxt;

            //개체 구성
            if (ConstDef.nColorBkgnd == 0)
            {
                colorHead = Color.FromArgb(97, 60, 24);
                colorTxt = Color.FromArgb(171, 134, 99);
                colorLine = Color.FromArgb(15, 15, 15);
            }
            else
            {
                colorHead = Color.FromArgb(158, 195, 231);
                colorTxt = Color.FromArgb(84, 121, 156);
                colorLine = Color.FromArgb(240, 240, 240);
            }
                                    
            e.Graphics.Clear(Color.FromArgb(255, Color.FromArgb(ConstDef.nColorBkgnd)));
            // The first column's width serves as the flag: zero or less means the widths have not
            // been measured yet.
            objSel = (CmptObj)m_arrayCol[0];

            //항목 폭
            if (!(objSel.m_rect.Width > 0))
            {
                CmptObj cmpt;
                nLen = 0;
                for (i = 0; i < m_arrayCol.Count; i++)
                {
                    cmpt = (CmptObj)m_arrayCol[i];

                    //항목명 폭 확인 후 보정
                    SizeF sz = e.Graphics.MeasureString(cmpt.m_sName, m_font);
                    // The width grows to fit the caption plus 4 pixels of padding and keeps any
                    // larger width it already had.
                    cmpt.m_rect.Width = (int)Math.Max(cmpt.m_rect.Width, sz.Width + 4);

                    //항목 내 문자의 폭 확인 후 보정
                    for (int j = 0; j < m_arrayCmpt.Count; j++)
                    {
                        CmptObj cmptRow = (CmptObj)m_arrayCmpt[j];

                        string sVal = "";
                        // A row without this column's key is measured as an empty string.
                        if (cmptRow.m_dic.ContainsKey(cmpt.m_sKey)) sVal = cmptRow.m_dic[cmpt.m_sKey];

                        sz = e.Graphics.MeasureString(sVal, m_font);
                        cmpt.m_rect.Width = (int)Math.Max(cmpt.m_rect.Width, sz.Width + 4);                        
                    }

                    //폭 보정
                    cmpt.m_rect.Width = Math.Min(cmpt.m_rect.Width, m_rectSw.Width / 2);
                    // Each width has just been capped at half the panel width before it is summed;
                    // in a 600-pixel panel a 420-pixel text column becomes 300.
                    nLen += cmpt.m_rect.Width;
                }

                // The summed width sizes the horizontal thumb.
                setScrollHoriz(nLen);
            }

            //개체 그리기 : 열 개체
            nOfstX = m_nOfstH;
            // Rows begin below the caption, shifted by both scroll offsets.
            nOfstY = m_nOfstV + m_nCapH; // 열 개체 높이 추가
            for (i = 0; i < m_arrayCmpt.Count; i++)
            {
                // A row is drawn when its bottom reaches the caption height and its top is not
                // past the bottom of m_rectSw; rows partly under the header are painted and then
                // covered by the header drawn afterward.
                if (nOfstY + m_nCmptH >= m_nCapH && !(nOfstY > m_rectSw.Bottom))
                {
                    m_nIdxPaint = i;
                    rect = new Rectangle(nOfstX, nOfstY, m_rectSw.Width, m_nCmptH);
                    paintRow(e.Graphics, rect);
                }

                nOfstY += m_nCmptH;
            }

            //헤더
            Pen penLine = new Pen(colorLine); //선 색몀
            // The header is filled after the rows so it hides any row scrolled beneath it; it is
            // m_nCmptH tall starting at the panel top.
            br = new SolidBrush(colorHead); //바탕 색명
            rect = new Rectangle(0, 0, m_rectSw.Width, m_nCmptH);
            e.Graphics.FillRectangle(br, rect);

            nOfstX = m_nOfstH;
            br = new SolidBrush(colorTxt);  // 텍스트 색명
            for (i = 0; i < m_arrayCol.Count; i++)
            {
                objSel = (CmptObj)m_arrayCol[i];
                nLen = objSel.m_rect.Width;
                rect = new Rectangle(nOfstX, 0, nLen, m_nCmptH);
                e.Graphics.DrawString(objSel.m_sName, m_font, br, rect, m_fmtC);
                // Each column's left edge gets a vertical line running down to the caption height
                // plus the height of all rows, regardless of vertical scroll.
                e.Graphics.DrawLine(penLine, nOfstX, 0, nOfstX, m_nCapH + (m_nCmptH * m_arrayCmpt.Count)); // 열 개체 라인

                nOfstX += nLen;
            }
            // A horizontal line separates the header from the rows.
            e.Graphics.DrawLine(penLine, 0, m_nCmptH, m_rectSw.Width, m_nCmptH);

            //스크롤 바 그리기
            paintScrollBar(e.Graphics);
        }

        /// <summary>
        /// 보기 높이를 구함
        /// 변수 nViewH 지정 시 사용
        /// </summary>
        /// <returns>보기 높이</returns>
        protected override int getViewH()
        {
            int nVal = m_arrayCmpt.Count;
            // Height is rows times row height plus caption; 10 rows of 30 with a 36 caption gives
            // 336.
            int nViewH = nVal * m_nCmptH + m_nCapH;
            return nViewH;
        }
        /// <summary>
        /// 보기 폭을 구함
        /// 변수 m_nTblW 지정 시 사용
        /// </summary>
        /// <returns>보기 폭</returns>
        protected override int getViewW()
        {
            // Width is the sum of the column widths, which stay at their unmeasured values until
            // OnPaint has measured them.
            int nViewW = 0;
            for (int i = 0; i < m_arrayCol.Count; i++)
            {
                CmptObj cmpt = (CmptObj)m_arrayCol[i];
                nViewW += cmpt.m_rect.Width;
            }
            return nViewW;
        }
        /// <summary>
        /// 마우스 처리용 버튼 범위를 구함
        /// </summary>
        /// <param name="nIdx">개체 순서</param>
        /// <param name="rect">앞 처리 범위</param>
        /// <returns>다음 처리 범위</returns>
        public override Rectangle getRectMouse(int nIdx, Rectangle rect)
        {            
            int nL = rect.Left;
            // The hit rectangle moves down by the caption height so mouse positions line up with
            // where OnPaint draws the rows.
            int nT = rect.Top + m_nCapH;
            Rectangle rectFind = new Rectangle(nL, nT, rect.Width, rect.Height);            
            return rectFind;
        }
        /// <summary>
		/// 테이블을 갱신
		/// </summary>
		public void refreshTbl()
        {
            if (!(m_arrayCol.Count > 0)) return;

            //항목 폭은 다시 계산
            CmptObj objSel = (CmptObj)m_arrayCol[0];
            // Zeroing the first column's width makes the next OnPaint measure every column again.
            objSel.m_rect.Width = 0;

            // Horizontal scroll returns to the start before the repaint.
            setOfstH(0);
            Invalidate();
        }
        /// <summary>
        /// 가로 스크롤 크기를 정한다
        /// </summary>
        /// <param name="nScrollW">스크롤 폭</param>
        public void setScrollHoriz(int nScrollW)
        {
            // The thumb sits at x 17 on the track's top edge and is 17 pixels tall; the usable
            // length is the client width minus 17.
            int nTop = m_btnTrackH.m_rect.Top;
            int nThumbW;
            int nThumbX = 17;
            int nTrackX = this.ClientRectangle.Width - 17;
            int nTrackW = m_btnTrackH.m_rect.Width; //Width

            if (nScrollW > nTrackX)
            {
                // The thumb width is proportional: with nTrackX 583, nTrackW 566 and nScrollW
                // 1166, it is 583 × 566 / 1166 = 283; content that fits gets a zero-size thumb.
                nThumbW = (nTrackX * nTrackW) / nScrollW;
                m_btnThumbH.m_rect = new Rectangle(nThumbX, nTop, nThumbW, 17);
            }
            else m_btnThumbH.m_rect = new Rectangle(nThumbX, nTop, 0, 0);
        }
        /// <summary>
		/// 항목 개체를 이 콘트롤에 추가
		/// </summary>
		/// <param name="obj">컴포넌트</param>
		public void addCol(CmptObj obj)
        {
            // Columns are appended, so insertion order is both display order and editor order.
            m_arrayCol.Add(obj);
        }
        /// <summary>
        /// 개체 선택 이벤트를 처리
        /// (선택 항목을 바꾸고 메시지를 알림)
        /// </summary>
        /// <param name="nIdx">선택 순서</param>
        public override void clickCmpt(int nIdx)
        {
            // Unlike the list panel, no enabled check is made; a repeat click posts nIdMsgClick,
            // and a new index is stored first and then posted with nIdMsgChgSel.
            if (m_nIdxSel == nIdx) ConstDef.PostMessage(this.Parent.Handle, ConstDef.nIdMsgClick, m_nId, m_nIdxSel);
            else
            {
                m_nIdxSel = nIdx;
                ConstDef.PostMessage(this.Parent.Handle, ConstDef.nIdMsgChgSel, m_nId, m_nIdxSel);
            }
        }
        /// <summary>
		/// 테이블 행을 추가하기 (대화상자 열기)
		/// </summary>
		public bool addRow()
        {
            string sKeyVal;
            int nIdx;
            CmptObj cmptCol, cmptRow, cmptChk;

            //편집 대화상자 - 내용
            EditDlg dlg = new EditDlg();
            // The dialog receives its own copy of the language dictionary.
            dlg.m_dicLang = new System.Collections.Generic.Dictionary<string, string>(m_dicLang);

            //개체 설정            
            for (nIdx = 0; nIdx < m_arrayCol.Count; nIdx++)
            {
                //테이블 열 개체
                cmptCol = (CmptObj)m_arrayCol[nIdx];

                //전체 편집 개체
                cmptRow = cmptCol.clone();
                // Editor defaults are Off for checkboxes, no selection for combos, black as a
                // decimal ARGB string for colors, and empty values otherwise.
                if (cmptRow.m_nType == (int)EnumComp.Checkbox) cmptRow.m_sSel = EnumStat.Off.ToString();
                else if (cmptRow.m_nType == (int)EnumComp.Combo)
                {
                    cmptRow.m_sSel = "";
                }
                else if (cmptRow.m_nType == (int)EnumComp.Color) cmptRow.m_sVal = Color.Black.ToArgb().ToString();
                else if (cmptRow.m_nType == (int)EnumComp.Checkbox2)
                {
                    // Disabled Checkbox2 columns get no editor, so editor positions can fall
                    // behind column positions.
                    if (!cmptRow.m_bEnable) continue;
                    cmptRow.m_sVal = "";
                }
                else cmptRow.m_sVal = "";

                //편집 개체
                dlg.m_pnlCtl.addCmpt(cmptRow);
            }

            //대화상자 열기
            dlg.init();
            // On cancel no row is added and false is returned.
            if (dlg.ShowDialog() != DialogResult.OK) return false;

            //테이블 항목 추가
            CmptObj cmptNew = new CmptObj();
            // nCnt is the editor index, advancing only for columns that received an editor so it
            // stays aligned after skipped columns.
            int nCnt = 0;
            for (int i = 0; i < m_arrayCol.Count; i++)
            {
                //열 개체
                cmptCol = (CmptObj)m_arrayCol[i];

                // This skip matches the one above, so those keys are absent from the new row.
                if (cmptCol.m_nType == (int)EnumComp.Checkbox2 && !cmptCol.m_bEnable)
                {
                    continue;
                }

                //변경값
                cmptChk = dlg.m_pnlCtl.getCmpt(nCnt);
                // Checkboxes store their selection string, combos store the value for the chosen
                // key or empty when none is chosen, and other types store m_sVal.
                if (cmptChk.m_nType == (int)EnumComp.Checkbox) cmptNew.m_dic[cmptChk.m_sKey] = cmptChk.m_sSel;
                else if (cmptChk.m_nType == (int)EnumComp.Combo)
                {
                    if (string.IsNullOrEmpty(cmptChk.m_sSel)) cmptNew.m_dic[cmptChk.m_sKey] = "";
                    else
                    {
                        // The column's m_dic maps a combo choice to the value kept in the row.
                        sKeyVal = cmptCol.m_dic[cmptChk.m_sSel];
                        cmptNew.m_dic[cmptChk.m_sKey] = sKeyVal;
                    }
                }
                else cmptNew.m_dic[cmptChk.m_sKey] = cmptChk.m_sVal;

                nCnt++;
            }

            //추가
            addCmpt(cmptNew);
            // The row is appended and repainted; column widths are not measured again here.
            Invalidate();
            return true;
        }
        /// <summary>
		/// 테이블 행을 편집하기 (대화상자 열기)
		/// </summary>
		/// <returns>성공여부</returns>
		public bool editRow(int nSel)
        {
            string sKeyVal;            
            CmptObj cmptCol, cmptPre, cmptNew;

            //편집 대화상자 - 내용
            EditDlg dlg = new EditDlg();
            dlg.m_dicLang = new System.Collections.Generic.Dictionary<string, string>(m_dicLang);

            //전 개체
            cmptPre = getCmpt(nSel);

            //개체 구성
            for (int nIdx = 0; nIdx < m_arrayCol.Count; nIdx++)
            {
                //테이블 열 개체
                cmptCol = (CmptObj)m_arrayCol[nIdx];

                //전체 편집 개체
                cmptNew = cmptCol.clone();
                // A column key missing from the row is read as an empty string.
                sKeyVal = cmptPre.m_dic.ContainsKey(cmptCol.m_sKey) ? cmptPre.m_dic[cmptCol.m_sKey] : "";

                // A checkbox editor takes the stored string as its selection; paintChk treats only
                // the On name as checked.
                if (cmptNew.m_nType == (int)EnumComp.Checkbox)
                {
                    cmptNew.m_sSel = cmptPre.m_dic[cmptCol.m_sKey];
                }
                else if (cmptNew.m_nType == (int)EnumComp.Combo)
                {
                    // The combo selection is the first column key whose value equals the stored
                    // value; with a column dictionary of {"Red":"1"} and a stored "1", the
                    // selection becomes "Red", and with no match it stays empty.
                    cmptNew.m_sSel = "";
                    // The combo selection is found by matching the stored value against the column
                    // dictionary values.
                    foreach (var kvp in cmptCol.m_dic)
                    {
                        if (kvp.Value == sKeyVal)
                        {
                            cmptNew.m_sSel = kvp.Key;
                            break;
                        }
                    }
                }                
                else
                {
                    // Other types edit the raw stored string.
                    cmptNew.m_sVal = sKeyVal;
                }                

                //편집 개체
                dlg.m_pnlCtl.addCmpt(cmptNew);
            }

            //대화상자 초기화
            dlg.init();

            //대화상자 열기
            if (dlg.ShowDialog() != DialogResult.OK) return false;

            //테이블 항목값 변경
            cmptPre.m_dic.Clear();
            // The row dictionary has just been cleared and is rebuilt only from the editors; every
            // column got an editor here, so editor i matches column i.
            for (int i = 0; i < m_arrayCol.Count; i++)
            {
                cmptNew = dlg.m_pnlCtl.getCmpt(i);
                if (cmptNew.m_nType == (int)EnumComp.Checkbox)
                {
                    cmptPre.m_dic[cmptNew.m_sKey] = cmptNew.m_sSel;
                }
                else if (cmptNew.m_nType == (int)EnumComp.Combo)
                {
                    // The combo choice is turned back into a stored value through the column at
                    // the same index.
                    cmptCol = (CmptObj)m_arrayCol[i];
                    if (string.IsNullOrEmpty(cmptNew.m_sSel)) cmptPre.m_dic[cmptNew.m_sKey] = "";
                    else cmptPre.m_dic[cmptNew.m_sKey] = cmptCol.m_dic[cmptNew.m_sSel];
                }
                else
                {
                    cmptPre.m_dic[cmptNew.m_sKey] = cmptNew.m_sVal;
                }
            }

            // Widths are measured again, horizontal scroll resets, and the table repaints.
            refreshTbl();
            return true;
        }
        /// <summary>
        /// 열 개체를 그림
        /// </summary>
        /// <param name="graph"></param>
        /// <param name="rect"></param>
        private void paintRow(Graphics graph, Rectangle rect)
        {
            string sVal;
            int i, nLen, x, y;
            Rectangle rectCell;
            CmptObj cmpt, cmptRow;
            Pen penLine;
            SolidBrush brLine, br2Line;
            Color colorTxt, colorBg, colorMouse, colorClick;

            if (ConstDef.nColorBkgnd == 0)
            {
                colorTxt = Color.White;
                colorBg = Color.FromArgb(21, 18, 12);
                colorMouse = Color.FromArgb(19, 10, 0);
                colorClick = Color.FromArgb(10, 8, 5);
            }
            else
            {
                colorTxt = Color.Black;
                colorBg = Color.FromArgb(234, 237, 243);
                colorMouse = Color.FromArgb(236, 245, 255);
                colorClick = Color.FromArgb(245, 247, 250);
            }
            // Row separators use the row background color.
            penLine = new Pen(colorBg);

            //선택/마우스오버
            cmptRow = (CmptObj)m_arrayCmpt[m_nIdxPaint];

            // The highlight starts at x 0 and one pixel below the row top, leaving the top pixel
            // to the separator of the row above.
            rectCell = new Rectangle(0, rect.Top + 1, rect.Width, rect.Height - 1);
            // Selected or FocusOut rows fill with colorMouse, FocusIn rows with colorClick; other
            // states get no fill.
            if (m_nIdxPaint == m_nIdxSel || cmptRow.m_nStat == (int)EnumStat.FocusOut)
            {
                br2Line = new SolidBrush(colorMouse);
                graph.FillRectangle(br2Line, rectCell);
            }
            else if (cmptRow.m_nStat == (int)EnumStat.FocusIn)
            {
                br2Line = new SolidBrush(colorClick);
                graph.FillRectangle(br2Line, rectCell);
            }

            // Cells start at rect.Left, the horizontal offset, so they scroll sideways while the
            // highlight stays at 0.
            x = rect.Left;
            y = rect.Top;
            for (i = 0; i < m_arrayCol.Count; i++)
            {
                //셀 그리기
                cmpt = (CmptObj)m_arrayCol[i];
                // A missing key leaves the cell blank, but x still advances by the column width.
                if (cmptRow.m_dic.ContainsKey(cmpt.m_sKey))
                {
                    sVal = cmptRow.m_dic[cmpt.m_sKey];

                    // Checkbox cells show a centered image instead of text.
                    if (cmpt.m_nType == (int)EnumComp.Checkbox) paintChk(graph, new Rectangle(x, y, cmpt.m_rect.Width, m_nCmptH), sVal); //체크

                    else if (cmpt.m_nType == (int)EnumComp.Color)
                    {
                        //색상
                        int colorArgb = int.Parse(sVal);

                        // The stored string is parsed as an ARGB integer and drawn as a centered
                        // 14×14 swatch; a 60-wide column with rows 30 high gives offsets 23 and 8.
                        int nWx = (cmpt.m_rect.Width - 14) / 2;
                        int nWy = (m_nCmptH - 14) / 2;
                        rectCell = new Rectangle(x + nWx, y + nWy, 14, 14);

                        SolidBrush brColor = new SolidBrush(Color.FromArgb(colorArgb));
                        graph.FillRectangle(brColor, rectCell);
                    }
                    else if (cmpt.m_nType == (int)EnumComp.Textbox || cmpt.m_nType == (int)EnumComp.Checkbox2 || cmpt.m_nType == (int)EnumComp.Combo) //일반 입력창 표시
                    {
                        // Text, Checkbox2 and Combo cells draw the stored string centered, in the
                        // hover color on highlighted rows and colorTxt otherwise; types not listed
                        // go to paintCell.
                        nLen = cmpt.m_rect.Width;
                        rectCell = new Rectangle(x, y, nLen, m_nCmptH); //X, Y 좌표

                        //문자
                        if (m_nIdxPaint == m_nIdxSel || cmptRow.m_nStat == (int)EnumStat.FocusOut)
                            br2Line = new SolidBrush(Color.FromArgb(255, Color.FromArgb(ConstDef.nColorHover)));
                        else br2Line = new SolidBrush(colorTxt);                        
                        graph.DrawString(sVal, m_font, br2Line, rectCell, m_fmtC);
                    }
                    else paintCell(graph, new Rectangle(x, y, cmpt.m_rect.Width, m_nCmptH), sVal); //기타
                }

                x += cmpt.m_rect.Width;
            }
            
            // A separator is drawn along the bottom of the row across the full panel width.
            graph.DrawLine(penLine, 0, y + m_nCmptH, m_rectSw.Width, y + m_nCmptH);
        }
        /// <summary>
        /// 항목에 자료를 표시
        /// </summary>
        /// <param name="graph">그래픽스</param>
        /// <param name="rect">사각형</param>
        /// <param name="sVal">자료 문자열</param>
        public virtual void paintCell(Graphics graph, Rectangle rect, string sVal)
        {
        }
        /// <summary>
        /// 체크상자를 그림
        /// </summary>
        /// <param name="graph">그래픽스</param>
        /// <param name="rect">범위</param>
        /// <param name="sVal">체크 여부</param>
        private void paintChk(Graphics graph, Rectangle rect, string sVal)
        {
            //이미지 그리기
            int nX = rect.Left + (rect.Width - 14) / 2;
            // The 14×14 image is centered using m_nCmptH, which equals the rect height passed in
            // by paintRow.
            int nY = rect.Top + (m_nCmptH - 14) / 2;
            Rectangle rectCmpt = new Rectangle(nX, nY, 14, 14);

            // Only a value equal to the name of EnumStat.On draws the checked image; any other
            // value draws m_imgChkDsbl.
            if (sVal == EnumStat.On.ToString()) graph.DrawImage(m_imgChkChk, rectCmpt);
            else graph.DrawImage(m_imgChkDsbl, rectCmpt);
        }
    }
}
