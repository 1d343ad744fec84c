/*
 * Asks the user to confirm default sensor-size values, returning OK from "Use default values" and
 * Cancel from "Cancel". The message label is hidden and only serves as the layout box for OnPaint,
 * which draws the same sentence as two fixed lines, word by word, through DistributedDrawString.
 * The dialog is borderless, top-most and rounded, with all positions computed once from the
 * 525×230 size.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;

using CsView;
using CsMod;
using CsFont;

namespace VPTool
{
    public class DlgSnsrSizeDefVal : Form
    {
        private Label m_lblTitle = new Label();
        private Label m_lblContext = new Label();

        private VPSecondaryBtn m_btnCancel = new VPSecondaryBtn();
        private VPPrimaryBtn m_btnSetDefVal = new VPPrimaryBtn();

        /// <summary>
        /// This one format object is shared by every word drawn; DistributedDrawString sets NoClip
        /// on it before drawing.
        /// </summary>
        private StringFormat m_drawFormat = new StringFormat();

        public DlgSnsrSizeDefVal()
        {
            Size = new Size(525, 230);

            // title
            m_lblTitle.ForeColor = Color.White;
            m_lblTitle.Name = "m_lblTitle";
            m_lblTitle.Size = new Size(200, 30);
            m_lblTitle.Font = new Font(PrivateFont.pfc.Families[2], 18f, GraphicsUnit.Pixel);
            m_lblTitle.TextAlign = ContentAlignment.MiddleCenter;
            m_lblTitle.Text = "Use default values";

            // context
            m_lblContext.AutoSize = false;
            m_lblContext.TextAlign = ContentAlignment.MiddleLeft;
            m_lblContext.ForeColor = Color.White;
            m_lblContext.Name = "m_lblContext";
            m_lblContext.Size = new Size(this.Width - 60, 60);
            m_lblContext.Font = new Font(PrivateFont.pfc.Families[0], 14f, GraphicsUnit.Pixel);
            m_lblContext.Text = "If you use the default values for sensor size, the depths of field of the virtual and real cameras may not match. Use default values?";
            // Hidden so the label's own text never shows; OnPaint still reads its Location, Width
            // and Height.
            m_lblContext.Visible = false;

            // btncanel
            m_btnCancel.Font = new Font(PrivateFont.pfc.Families[2], 16f, GraphicsUnit.Pixel);
            m_btnCancel.Size = new Size(96, 36);
            m_btnCancel.Text = "Cancel";
            m_btnCancel.MouseClick += new MouseEventHandler(M_btnCancel_MouseClick);

            // btnOK
            m_btnSetDefVal.Font = new Font(PrivateFont.pfc.Families[2], 16f, GraphicsUnit.Pixel);
            m_btnSetDefVal.Size = new Size(170, 36);
            m_btnSetDefVal.Text = "Use default values";
            m_btnSetDefVal.MouseClick += new MouseEventHandler(M_btnSetDefVal_MouseClick);

            // 計算起始位置
            int y = 24;
            // In integer arithmetic, 525 / 2 - 200 / 2 - 6 = 262 - 100 - 6 = 156.
            int x = (this.Width / 2 - m_lblTitle.Width / 2) - 4 - 2;
            m_lblTitle.Location = new Point(x, y);

            // The text box top is 24 + 30 + 8 = 62 at x = 30, and its size is 465×60.
            y = m_lblTitle.Location.Y + m_lblTitle.Height + 8;
            x = 30;
            m_lblContext.Location = new Point(x, y);

            // 計算起始x
            y = this.Height - m_btnCancel.Height * 2 - 32;
            // Centres both buttons and the 16-pixel gap, less 8: (525 - 96 - 16 - 170) / 2 - 8 =
            // 121 - 8 = 113. The second button starts at 113 + 96 + 16 = 225, and both sit at y =
            // 230 - 72 - 32 = 126.
            x = (this.Width - m_btnCancel.Width - 16 - m_btnSetDefVal.Width)/2 - 8;
            m_btnCancel.Location = new Point(x, y);

            y = this.Height - m_btnCancel.Height * 2 - 32;
            x = m_btnCancel.Location.X + m_btnCancel.Width + 16;
            m_btnSetDefVal.Location = new Point(x, y);

            // base setting
            this.BackColor = ColorTranslator.FromHtml("#212A39");

            // add controls
            this.Controls.Add(m_lblContext);
            this.Controls.Add(m_lblTitle);

            this.Controls.Add(m_btnCancel);
            this.Controls.Add(m_btnSetDefVal);

            // 設定顯示位置&必要參數
            CenterToScreen();
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "DlgSnsrSizeDefVal";
            this.ControlBox = false;// 不顯示關閉tag
            TopMost = true;

            // 圓角視窗
            this.Region = System.Drawing.Region.FromHrgn(CreateRoundRectRgn(0, 0, this.Width, this.Height, 5, 5));
        }

        [DllImport("Gdi32.dll")]
        static extern IntPtr CreateRoundRectRgn(int nLeftRect, int nTopRect, int nRightRect, int nBottomRect, int nWidthEllipse, int nHeightEillipse);

        protected override void OnPaint(PaintEventArgs e)
        {
            Font font = new Font(PrivateFont.pfc.Families[0], 14f, GraphicsUnit.Pixel);
            string text = "";
            string[] textArray = new string[0];
            SolidBrush brush = new SolidBrush(ColorTranslator.FromHtml("#D5E2F2"));
            Rectangle layoutRect = new Rectangle();

            #region drawformat
            StringFormat drawString = new StringFormat();
            drawString.FormatFlags = StringFormatFlags.NoWrap;
            drawString.Trimming = StringTrimming.EllipsisCharacter;
            drawString.LineAlignment = StringAlignment.Center;
            #endregion

            // Clear the screen
            e.Graphics.Clear(BackColor);

            // 寫字
            int x = m_lblContext.Location.X;
            int y = m_lblContext.Location.Y;
            #region text1
            // Each line's rectangle is half the label height plus 4 (34 pixels), but only its X
            // and Y reach the drawing code.
            layoutRect = new Rectangle(x, y, m_lblContext.Width, m_lblContext.Height / 2 + 4);
            text = "If you use the default values for sensor size, the depths of field of the";
            textArray = text.Split(' ');
            DistributedDrawString(e.Graphics, textArray, font, brush, layoutRect);
            #endregion

            #region text2
            y += 24;
            layoutRect = new Rectangle(x, y, m_lblContext.Width, m_lblContext.Height / 2 + 4);
            text = "virtual and real cameras may not match. Use default values?";
            textArray = text.Split(' ');
            DistributedDrawString(e.Graphics, textArray, font, brush, layoutRect);
            #endregion
        }
        /// <summary>
        /// Draws the words left to right at layoutRect.Y, starting from layoutRect.X. Every word is
        /// measured first; after each one is drawn, the pen advances by its measured width minus 1
        /// pixel. Split(' ') removed the spaces, so the measured width is the only source of the
        /// gap between words. The rectangle's width and height are ignored, so a long line runs
        /// past it.
        /// </summary>
        private void DistributedDrawString(Graphics g, string[] text, Font font, Brush brush, Rectangle layoutRect)
        {
            //Measure each strings
            SizeF[] MeasureSizes = new SizeF[text.Length];

            m_drawFormat.FormatFlags = StringFormatFlags.NoClip;
            for (int i = 0; i < text.Length; i++)
            {
                MeasureSizes[i] = g.MeasureString(text[i], font);
            }

            float Enlarged, Start;

            Enlarged = -1;
            Start = layoutRect.X;

            //Draw each strings
            for (int i = 0; i < text.Length; i++)
            {
                g.DrawString(text[i], font, brush, Start, layoutRect.Y, m_drawFormat);
                Start = Start + MeasureSizes[i].Width + Enlarged;
            }
        }

        private void M_btnSetDefVal_MouseClick(object sender, MouseEventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void M_btnCancel_MouseClick(object sender, MouseEventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
