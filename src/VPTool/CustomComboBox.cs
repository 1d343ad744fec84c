using System;
using System.Drawing;
using System.Windows.Forms;

namespace VPTool
{
    /// <summary>
    /// The main page's video device list: a flat drop-down list in the page colours, whose items
    /// are drawn in the program's font.
    /// </summary>
    public class CustomComboBox : ComboBox
    {
        private string m_sColorBackground = "#364356";
        private string m_sColorHover = "#596677";
        private string m_sColorFont = "#D5E2F2";

        public CustomComboBox()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            FlatStyle = FlatStyle.Flat;
            DrawMode = DrawMode.OwnerDrawFixed;
            BackColor = ColorTranslator.FromHtml(m_sColorBackground);
            ForeColor = ColorTranslator.FromHtml(m_sColorFont);
            Font = new Font(CsFont.PrivateFont.pfc.Families[0], 16f, GraphicsUnit.Pixel);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // The box itself is drawn with index -1 when nothing is selected.
            bool bSelected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;
            using (Brush brBack = new SolidBrush(ColorTranslator.FromHtml(bSelected ? m_sColorHover : m_sColorBackground)))
                e.Graphics.FillRectangle(brBack, e.Bounds);
            if (e.Index >= 0)
            {
                using (Brush brText = new SolidBrush(ForeColor))
                    e.Graphics.DrawString(GetItemText(Items[e.Index]), Font, brText, e.Bounds.X + 4, e.Bounds.Y);
            }
            base.OnDrawItem(e);
        }
    }
}
