/*
 * Holds the state of one GUI component in public fields: type, enabled flag, status, limits, key,
 * name, value, selection, bounds, image and extra key/value pairs. getRectPaint works out where
 * its input area sits inside a row rectangle, chosen by m_nType. CardObj is a card that loads a
 * background image for the current color scheme. It draws that image as a stretched frame with a
 * header label in the first private font. getRectHeader and getPnlRect give the header and body
 * areas inside a card rectangle.
 */
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.IO;
using CsMod;

namespace CsMod
{ // base_cs
    //============================================================
    /// <summary>
    /// GUIのコンポーネントのオブジェクト
    /// </summary>
    public class CmptObj
    {
        // constructor clone
        public CmptObj clone()
        {
            // Shallow copy: numbers, strings and m_rect are copied, while m_dic and m_img stay
            // shared with the source object.
            CmptObj clone = (CmptObj)MemberwiseClone();
            return clone;
        }

        // 状態設定
        public bool setCurStat(int nStat)
        {
            // NOP同じ状態
            if (m_nStat == nStat) return false;
            // Notify（抑止しない）
            m_nStat = nStat;
            // Returns true only when the status actually changed, and false for a repeat of the
            // current one.
            return true;
        }

        // 描画領域
        public Rectangle getRectPaint(Rectangle rect)
        {
            int nX1;
            int nY1;
            int nW;
            int nH;
            // Type 3 spans the full width less 4 px on each side, 36 px high.
            if (m_nType == 3)
            {
                nX1 = rect.Left + 4;
                nY1 = rect.Top;
                nW = rect.Width - 8;
                nH = 36;
            }
            else if (m_nType == 4)
            {
                // Type 4 is a 14 by 14 square, 4 px from the left and 11 px below the top.
                nX1 = rect.Left + 4;
                nY1 = rect.Top + 11;
                nW = 14;
                nH = nW;
            }
            else if (m_nType == 6)
            {
                // Type 6 uses the same x as the default case but a fixed 36 by 36 size. x is
                // worked out from the width alone, not from rect.Left.
                nX1 = 4;
                nX1 += 4 + (rect.Width - 12) * 3 / 8;
                nY1 = rect.Top;
                nW = 36;
                nH = 36;
            }
            else
            {
                nX1 = 4;
                nX1 += 4 + (rect.Width - 12) * 3 / 8;
                nY1 = rect.Top;
                // A label column takes 3/8 of (width - 12) and the field takes 5/8. For a width of
                // 212: x = 4 + 4 + 75 = 83 and width = 125, which ends 4 px from the right edge.
                nW = (rect.Width - 12) * 5 / 8;
                nH = 36;
            }

            var paint = new Rectangle(nX1, nY1, nW, nH);
            return paint;
        }

        /// <summary>
        /// 有効
        /// </summary>
        public bool m_bEnable = true;
        /// <summary>
        /// 状態なし
        /// 状態タイプ＝選択肢(カレントと同じ)
        /// 状態タイプ≠選択肢(グレー)
        /// </summary>
        public int m_nStat = (int)en_stat.STAT_DIS;
        /// <summary>
        /// 状態タイプ
        /// </summary>
        public int m_nType = -1;
        /// <summary>
        /// 文字数制限
        /// </summary>
        public int m_nLimLen = -1;
        /// <summary>
        /// 数値制限MIN
        /// </summary>
        public int m_nLimMin = -1;
        /// <summary>
        /// 数値制限MAX
        /// </summary>
        public int m_nLimMax = -1;
        /// <summary>
        /// 数値制限MIN
        /// </summary>
        public double m_dLimMin = -1;
        /// <summary>
        /// 数値制限MAX
        /// </summary>
        public double m_dLimMax = -1;
        /// <summary>
        /// 変数名
        /// </summary>
        public string m_sKey = "";
        /// <summary>
        /// リストボックス名称
        /// </summary>
        public string m_sName = "";	// unicode
        /// <summary>
        /// 入力値
        /// </summary>
        public string m_sVal = "";
        /// <summary>
        /// 選択中の項目の値
        /// </summary>
        public string m_sSel = "";
        /// <summary>
        /// 表示位置と大きさ
        /// </summary>
        public Rectangle m_rect = new Rectangle(0, 0, 0, 0);
        public ConcurrentDictionary<string, string> m_dic = new ConcurrentDictionary<string, string>();

        // background image
        public Image m_img = null;
    } // CmptObj
    //============================================================
    /// <summary>
    /// カード
    /// </summary>
    public class CardObj : CmptObj
    {
        /// <summary>
        /// ラベル用文字列フォーマット
        /// </summary>
        private StringFormat m_fmtL;

        // constructor
        public CardObj()
        {
            // Header label: kept on one line, cut with an ellipsis when too long, and centered
            // vertically.
            m_fmtL = new StringFormat();
            m_fmtL.FormatFlags = StringFormatFlags.NoWrap;
            m_fmtL.Trimming = StringTrimming.EllipsisCharacter;
            m_fmtL.LineAlignment = StringAlignment.Center;

            // image
            var sPath = string.Format(@"{0}\{1}\{2}\card.png",
                                    "app", "img", ConstDef.ColorBkgndTb[ConstDef.nColorBkgnd]);
            string sFull = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, sPath);
            // Path is app\img\<scheme>\card.png, with the scheme folder taken from ColorBkgndTb at
            // the current nColorBkgnd. If the file is missing, m_img stays null and paint draws
            // nothing. Loading from a memory copy leaves the file itself unlocked.
            if (File.Exists(sFull))
                m_img = Image.FromStream(new MemoryStream(File.ReadAllBytes(sFull)));
        }

        // get
        public Rectangle getRectHeader(Rectangle rect)
        {
            int nX1 = rect.Left + 8;
            int nY1 = rect.Top + 8;
            int nW = rect.Width - 16;
            int nH = 40;

            var header = new Rectangle(nX1, nY1, nW, nH);
            return header;
        }
        public Rectangle getPnlRect(Rectangle rect)
        {
            int nX1 = rect.Left + 8;
            // Body starts 56 px below the top, under the 8 px inset, the 40 px header and 8 px of
            // gap. For top 0 and bottom 300, that gives y 56 and height 236.
            int nY1 = rect.Top + 52 + 4;
            int nW = rect.Width - 16;
            int nH = rect.Bottom - 8 - nY1;

            var pnl = new Rectangle(nX1, nY1, nW, nH);
            return pnl;
        }

        // paint
        public void paint(Graphics graph)
        {
            // With no image, nothing is drawn, not even the header text.
            if (m_img == null) return;

            // The source image supplies 15 px corners from columns 0-14 and 15-29. The top strip
            // is 78 rows, and a one-pixel column at x 15 is stretched across the width between the
            // corners.
            int nX1 = m_rect.Left;
            int nY1 = m_rect.Top;
            int nW;
            int nH = 78;
            var rect = new Rectangle(nX1, nY1, 15, nH);
            graph.DrawImage(m_img, rect, 0, 0, 15, nH, GraphicsUnit.Pixel);
            nX1 = m_rect.Right - 15;
            rect = new Rectangle(nX1, nY1, 15, nH);
            graph.DrawImage(m_img, rect, 15, 0, 15, nH, GraphicsUnit.Pixel);
            nW = m_rect.Width - 15 - 15;
            nX1 = m_rect.Left + 15;
            rect = new Rectangle(nX1, nY1, nW, nH);
            graph.DrawImage(m_img, rect, 15, 0, 1, nH, GraphicsUnit.Pixel);
            nX1 = m_rect.Left;
            nH = 26;
            nY1 = m_rect.Bottom - nH;
            rect = new Rectangle(nX1, nY1, 15, nH);
            // 104 - 26 = 78, so the bottom strip comes from image rows 78 to 103; the image must
            // be at least 30 by 104.
            graph.DrawImage(m_img, rect, 0, 104 - nH, 15, nH, GraphicsUnit.Pixel);
            nX1 = m_rect.Right - 15;
            rect = new Rectangle(nX1, nY1, 15, nH);
            graph.DrawImage(m_img, rect, 15, 104 - nH, 15, nH, GraphicsUnit.Pixel);
            nW = m_rect.Width - 15 - 15;
            nX1 = m_rect.Left + 15;
            rect = new Rectangle(nX1, nY1, nW, nH);
            graph.DrawImage(m_img, rect, 15, 104 - nH, 1, nH, GraphicsUnit.Pixel);
            nX1 = m_rect.Left;
            nY1 = m_rect.Top + 78;
            // The middle band fills what the top 78 and bottom 26 leave, made by stretching image
            // row 69. For example, a 300 px card gets a band 196 px tall.
            nH = m_rect.Height - 104;
            rect = new Rectangle(nX1, nY1, 15, nH);
            graph.DrawImage(m_img, rect, 0, 69, 15, 1, GraphicsUnit.Pixel);
            nX1 = m_rect.Right - 15;
            rect = new Rectangle(nX1, nY1, 15, nH);
            graph.DrawImage(m_img, rect, 15, 69, 15, 1, GraphicsUnit.Pixel);
            nX1 = m_rect.Left + 15;
            nW = m_rect.Width - 15 - 15;
            rect = new Rectangle(nX1, nY1, nW, nH);
            graph.DrawImage(m_img, rect, 15, 69, 1, 1, GraphicsUnit.Pixel);

            // ヘッダー
            nX1 = m_rect.Left + 8;
            nY1 = m_rect.Top + 4;
            rect = new Rectangle(nX1, nY1, m_rect.Width, 48);
            // フォント
            Font fontL;
            SolidBrush sb;
            // On the Lit background the header text is white; on any other scheme it is black.
            if (ConstDef.nColorBkgnd == (int)(ConstDef.EnumColorBkgnd.Lit))
                sb = new SolidBrush(Color.White);
            else
                sb = new SolidBrush(Color.Black);
            // Families[0] needs a PrivateFont to have been constructed first; otherwise the
            // collection is empty.
            fontL = new Font(CsFont.PrivateFont.pfc.Families[0], 16f);
            graph.DrawString(m_sName, fontL, sb, rect, m_fmtL);
        }
    } // CardObj
} // ns_Cs
