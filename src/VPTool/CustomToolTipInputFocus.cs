/*
 * Shows a borderless tooltip window with rounded corners, whose text is painted directly in five
 * fixed lines rather than shown through the inherited label. The constructor sizes the client area
 * from the caller's width and height and clips the window to a rounded region. OnResize parks the
 * inherited label at (6, 6), and OnPaint hides that label and draws each line into its own 224 by
 * 20 rectangle.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace VPTool
{
    public class CustomToolTipInputFocus : CustomToolTip
    {
        [DllImport("Gdi32.dll")]
        private static extern IntPtr CreateRoundRectRgn(int nLeftRect, int nTopRect,
                int nRightRect, int nBottomRect, int nWidthEllipse,
                int nHeightEillipse);

        public CustomToolTipInputFocus(int nW, int nH)
        {

            this.FormBorderStyle = FormBorderStyle.None;

            this.BackColor = ColorTranslator.FromHtml("#2A3649");

            this.PtLocation = new Point(12, 9);
            // The label is 8 px narrower than the window, e.g. nW = 260 gives 252 by 50.
            this.Sizelbl = new Size(nW - 8, 50);
            this.ClientSize = new Size(nW, nH);


            // This must follow the ClientSize assignment, because Width and Height are read here
            // and an earlier call would clip to the old size.
            this.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, //使窗体以圆角显示
                Width, Height, 5, 5));

            this.ShowInTaskbar = false;
        }

        protected override void OnResize(EventArgs e)
        {
            int nX = 12, nY = 9;
            // Both branches give 6, so the label lands at (6, 6) whatever the product name is, and
            // the initial 12 and 9 are overwritten.
            nX = Application.ProductName.Equals(Program.STR_PROD_NAME_VP) ? 6 : 6;
            nY = Application.ProductName.Equals(Program.STR_PROD_NAME_VP) ? 6 : 6;
            this.m_lblContent.Location = new System.Drawing.Point(nX, nY);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Hidden on every paint so only the text drawn below is visible.
            m_lblContent.Visible = false;

            int nX = 16, nY = 8;
            // The private font collection needs at least one family, because index 0 throws
            // otherwise.
            Font drawFont = new Font(CsFont.PrivateFont.pfc.Families[0], 14f, GraphicsUnit.Pixel);
            string drawString = "The focus ring setting you enter";
            Brush drawBrush = new SolidBrush(ColorTranslator.FromHtml("#D5E2F2"));
            Rectangle drawRect = new Rectangle();
            StringFormat drawformat = new StringFormat();
            // With no wrapping and ellipsis trimming, each string stays on one line: text wider
            // than 224 px ends in an ellipsis instead of spilling into the next rectangle.
            drawformat.FormatFlags = StringFormatFlags.NoWrap;
            drawformat.Trimming = StringTrimming.EllipsisCharacter;
            drawformat.LineAlignment = StringAlignment.Center;

            nX = Application.ProductName.Equals(Program.STR_PROD_NAME_VP) ? 16 : 16;
            nY = Application.ProductName.Equals(Program.STR_PROD_NAME_VP) ? 8 : 8;
            // Lines step down 22 px (y = 8, 30, 52, 74, 96) in 20 px rows, so the last ends at y =
            // 116 and nH must reach that for it to show.
            drawRect = new Rectangle(nX, nY, 224, 20);
            drawString = "The focus ring setting you enter";
            e.Graphics.DrawString(drawString, drawFont, drawBrush, drawRect, drawformat);

            nX = Application.ProductName.Equals(Program.STR_PROD_NAME_VP) ? 16 : 16;
            nY = Application.ProductName.Equals(Program.STR_PROD_NAME_VP) ? 30 : 30;
            drawRect = new Rectangle(nX, nY, 224, 20);
            drawString = "above appears here as an input";
            e.Graphics.DrawString(drawString, drawFont, drawBrush, drawRect, drawformat);

            nX = Application.ProductName.Equals(Program.STR_PROD_NAME_VP) ? 16 : 16;
            nY = Application.ProductName.Equals(Program.STR_PROD_NAME_VP) ? 52 : 52;
            drawRect = new Rectangle(nX, nY, 224, 20);
            drawString = "focus value, along with the";
            e.Graphics.DrawString(drawString, drawFont, drawBrush, drawRect, drawformat);

            nX = Application.ProductName.Equals(Program.STR_PROD_NAME_VP) ? 16 : 16;
            nY = Application.ProductName.Equals(Program.STR_PROD_NAME_VP) ? 74 : 74;
            drawRect = new Rectangle(nX, nY, 224, 20);
            drawString = "corresponding encoder mapping";
            e.Graphics.DrawString(drawString, drawFont, drawBrush, drawRect, drawformat);

            nX = Application.ProductName.Equals(Program.STR_PROD_NAME_VP) ? 16 : 16;
            nY = Application.ProductName.Equals(Program.STR_PROD_NAME_VP) ? 96 : 96;
            drawRect = new Rectangle(nX, nY, 224, 20);
            drawString = "value.";
            e.Graphics.DrawString(drawString, drawFont, drawBrush, drawRect, drawformat);
        }
    }
}
