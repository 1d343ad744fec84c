/*
 * Base panel for the custom views. It turns on double-buffered painting and takes its background
 * colour from the shared theme value. It also sets a default font and two single-line text
 * formats, centred and left-aligned, that subclasses reuse when they draw strings.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace CsView
{
    public class CsPnl : Panel
    {
        public StringFormat m_fmtL;
        public StringFormat m_fmtC;
        public Font m_font;
        public int m_nId = -1;
        /// <summary>
        /// Caption lookup table; each key starts out mapped to itself.
        /// </summary>
        public Dictionary<string, string> m_dicLang = new Dictionary<string, string>();

        public CsPnl()
        {
            m_dicLang["OK"] = "OK";
            m_dicLang["Cancel"] = "Cancel";
            m_dicLang["Close"] = "Close";
            m_dicLang["Maximum"] = "Maximum";
            m_dicLang["Minimum"] = "Minimum";
            m_dicLang["The input is invalid. Please input valid value."] = "The input is invalid. Please input valid value.";

            // Double buffering keeps full repaints in subclasses from flickering.
            DoubleBuffered = true;
            BackColor = Color.FromArgb(255, Color.FromArgb(CsMod.ConstDef.nColorBkgnd));
            m_font = new Font(CsFont.PrivateFont.pfc.Families[2], 16);

            m_fmtC = new StringFormat();
            m_fmtC.FormatFlags = StringFormatFlags.NoWrap;
            m_fmtC.Trimming = StringTrimming.EllipsisCharacter;
            m_fmtC.Alignment = StringAlignment.Center;
            m_fmtC.LineAlignment = StringAlignment.Center;

            m_fmtL = new StringFormat();
            m_fmtL.FormatFlags = StringFormatFlags.NoWrap;
            m_fmtL.Trimming = StringTrimming.EllipsisCharacter;
            m_fmtL.LineAlignment = StringAlignment.Center;
        }
        /// <summary>
        /// Empty here; virtual so subclasses can act on a layout rectangle.
        /// </summary>
        public virtual void setRect(Rectangle rect)
        {
        }
    }
}
