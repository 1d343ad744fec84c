/*
 * Shows a borderless tooltip with rounded corners that pairs a zoomed image with two painted lines
 * of text naming the encoder type the caller passes in. The constructor stores the type string,
 * places a PictureBox holding the image, then sizes and clips the window. OnResize moves the
 * inherited label to (6, 6) and centres the picture horizontally, and OnPaint hides the label and
 * draws the text.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace VPTool
{
    public class CustomToolTipPicEncoder : CustomToolTip
    {
        [DllImport("Gdi32.dll")]
        private static extern IntPtr CreateRoundRectRgn(int nLeftRect, int nTopRect,
            int nRightRect, int nBottomRect, int nWidthEllipse,
            int nHeightEillipse);

        PictureBox m_pbContent = new PictureBox();
        /// <summary>
        /// This value is inserted into the first painted line, and a null argument concatenates as
        /// empty text.
        /// </summary>
        string m_sEncoderType = "";

        public CustomToolTipPicEncoder(int nW, int nH, Image imgRover, string sEncoderType)
        {
            m_sEncoderType = sEncoderType;

            // m_pbContent
            this.m_pbContent.Image = imgRover;
            this.m_pbContent.Location = new System.Drawing.Point(34, 59);
            this.m_pbContent.Name = "m_pbContent";
            this.m_pbContent.Size = new System.Drawing.Size(92, 60);
            // Zoom fits the image within 92 by 60 while keeping its aspect ratio.
            this.m_pbContent.SizeMode = PictureBoxSizeMode.Zoom;
            this.m_pbContent.TabIndex = 1;
            this.m_pbContent.TabStop = false;

            this.FormBorderStyle = FormBorderStyle.None;

            this.BackColor = ColorTranslator.FromHtml("#2A3649");

            this.PtLocation = new Point(12, 9);
            this.Sizelbl = new Size(nW - 8, 50);
            this.ClientSize = new Size(nW, nH);

            this.Controls.Add(this.m_pbContent);

            this.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, //使窗体以圆角显示
                Width, Height, 5, 5));

            this.ShowInTaskbar = false;
        }

        protected override void OnResize(EventArgs e)
        {
            int nX = 12, nY = 9;
            nX = Application.ProductName.Equals(Program.STR_PROD_NAME_VP) ? 6 : 6;
            nY = Application.ProductName.Equals(Program.STR_PROD_NAME_VP) ? 6 : 6;
            this.m_lblContent.Location = new System.Drawing.Point(nX, nY);

            // This centres the 92 px picture: a width of 160 gives 80 - 46 = 34, the constructor's
            // x, and y becomes 58, one pixel above the initial 59.
            nX = this.Width / 2 - this.m_pbContent.Width / 2;
            nY = 58;
            this.m_pbContent.Location = new System.Drawing.Point(nX, nY);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            m_lblContent.Visible = false;

            int nX = 16, nY = 8;
            Font drawFont = new Font(CsFont.PrivateFont.pfc.Families[0], 14f, GraphicsUnit.Pixel);
            string drawString = "Connect the " + m_sEncoderType + " ring tracker to";
            Brush drawBrush = new SolidBrush(ColorTranslator.FromHtml("#D5E2F2"));
            Rectangle drawRect = new Rectangle();
            StringFormat drawformat = new StringFormat();
            drawformat.FormatFlags = StringFormatFlags.NoWrap;
            drawformat.Trimming = StringTrimming.EllipsisCharacter;
            drawformat.LineAlignment = StringAlignment.Center;

            nX = Application.ProductName.Equals(Program.STR_PROD_NAME_VP) ? 16 : 16;
            nY = Application.ProductName.Equals(Program.STR_PROD_NAME_VP) ? 8 : 8;
            drawRect = new Rectangle(nX, nY, 224, 20);
            // A long encoder type is trimmed with an ellipsis at 224 px instead of wrapping,
            // because of the flags set above.
            drawString = "Connect the " + m_sEncoderType + " ring tracker to";
            e.Graphics.DrawString(drawString, drawFont, drawBrush, drawRect, drawformat);

            nX = Application.ProductName.Equals(Program.STR_PROD_NAME_VP) ? 16 : 16;
            // The second row starts 20 px below the first, right under its 20 px row, so the text
            // ends at y = 48, above the picture at y = 58.
            nY = Application.ProductName.Equals(Program.STR_PROD_NAME_VP) ? 28 : 28;
            drawRect = new Rectangle(nX, nY, 224, 20);
            drawString = "this port.";
            e.Graphics.DrawString(drawString, drawFont, drawBrush, drawRect, drawformat);
        }
    }
}
