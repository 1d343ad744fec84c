/*
 * Asks for confirmation before lens data entry is abandoned, in a borderless top-most 525×230
 * dialog with a title and Cancel/Stop buttons. Stop reports OK and Cancel reports Cancel through
 * DialogResult, and neither changes any other state. As in DlgAddLensData, the message label stays
 * hidden and OnPaint draws the text itself in two hand-split lines, word by word, at the label's
 * position. All control positions are computed once in the constructor from Width and Height.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace VPTool
{
    public class DlgStopAddingLensFile : Form
    {
        #region Private Field
        private Label m_lblTitle = new Label();
        private Label m_lblContext = new Label();
        private CsView.VPSecondaryBtn m_btnCancel = new CsView.VPSecondaryBtn();
        private CsView.VPPrimaryBtn m_btnStop = new CsView.VPPrimaryBtn();
        /// <summary>
        /// Shared by DistributedDrawString, which resets its flags to NoClip on each call.
        /// </summary>
        private StringFormat m_drawFormat = new StringFormat();
        #endregion

        #region //Constructur
        public DlgStopAddingLensFile()
        {

            // Set first because every position below is derived from it; Width / 2 is 262 with
            // integer division.
            Size = new Size(525, 230);

            //m_lblTitle
            m_lblTitle.ForeColor = Color.White;
            m_lblTitle.Name = "m_lblTitle";
            m_lblTitle.Size = new Size(200, 30);
            m_lblTitle.Font = new Font(CsFont.PrivateFont.pfc.Families[2], 18, System.Drawing.GraphicsUnit.Pixel);
            m_lblTitle.TextAlign = ContentAlignment.MiddleCenter;
            m_lblTitle.Text = "Stop adding lens data?";

            //m_lblContext
            m_lblContext.AutoSize = false;
            m_lblContext.TextAlign = ContentAlignment.MiddleLeft;
            m_lblContext.ForeColor = Color.White;
            m_lblContext.Name = "m_lblContext";
            // Gives a text box 465 px wide, placed at x 30 below.
            m_lblContext.Size = new Size(Width - 60, 60);
            m_lblContext.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, System.Drawing.GraphicsUnit.Pixel);
            m_lblContext.Text = "If you stop now, any lens data you've entered so far won't be added to your calibration. Stop anyway?";
            // Kept hidden; OnPaint draws this text itself at the label's position.
            m_lblContext.Visible = false;

            //m_btnCancel
            m_btnCancel.Size = new Size(96, 36);
            m_btnCancel.Font = new Font(CsFont.PrivateFont.pfc.Families[2], 16, System.Drawing.GraphicsUnit.Pixel);
            m_btnCancel.Text = "Cancel";
            m_btnCancel.MouseClick += M_btnCancel_MouseClick;

            //m_btnStop
            m_btnStop.Size = new Size(85, 36);
            m_btnStop.Font = new Font(CsFont.PrivateFont.pfc.Families[2], 16, System.Drawing.GraphicsUnit.Pixel);
            m_btnStop.Text = "Stop";
            m_btnStop.MouseClick += M_btnStop_MouseClick;

            // The title goes to x = 262 − 100 − 6 = 156, y 24; the text box goes to y = 24 + 30 +
            // 8 = 62.
            int nY = 24;
            int nX = Width / 2 - m_lblTitle.Width / 2 - 4 - 2;
            m_lblTitle.Location = new Point(nX, nY);
            nY = m_lblTitle.Location.Y + m_lblTitle.Height + 8;
            nX = 30;
            m_lblContext.Location = new Point(nX, nY);
            // Buttons at y = 230 − 2·36 − 32 = 126; Cancel ends 4 px left of the centre (x 162)
            // and Stop starts 4 px right of it (x 266).
            nY = Height - m_btnCancel.Height * 2 - 32;
            nX = Width / 2 - 4 - m_btnCancel.Width;
            m_btnCancel.Location = new Point(nX, nY);
            nY = Height - m_btnCancel.Height * 2 - 32;
            nX = Width / 2 + 4;
            m_btnStop.Location = new Point(nX, nY);

            BackColor = ColorTranslator.FromHtml("#212A39");

            Controls.Add(m_lblContext);
            Controls.Add(m_lblTitle);
            Controls.Add(m_btnCancel);
            Controls.Add(m_btnStop);

            CenterToScreen();
            FormBorderStyle = FormBorderStyle.None;
            Name = "DlgStopAddingLensFile";
            ControlBox = false;
            TopMost = true;
            // Rounds the window corners with 5 px ellipses, using the size at this point.
            Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, Width, Height, 5, 5));
        }
        #endregion

        #region #Button event C#

        private void M_btnStop_MouseClick(object sender, MouseEventArgs e)
        {
            // OK is the result for Stop; this dialog discards nothing itself.
            DialogResult = DialogResult.OK;
            Close();
        }
        #endregion

        #region #Paint
        /// <summary>
        /// 重繪事件的處理。
        /// </summary>
        /// <param name="e">存放事件的狀態。</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            Font font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, System.Drawing.GraphicsUnit.Pixel);
            string txt = "";
            string[] strArry = new string[] { };
            Brush Br = new SolidBrush(ColorTranslator.FromHtml("#D5E2F2"));
            Rectangle rect = new Rectangle();
            StringFormat drawFormat = new StringFormat();
            drawFormat.FormatFlags = StringFormatFlags.NoWrap;
            drawFormat.Trimming = StringTrimming.EllipsisCharacter;
            drawFormat.LineAlignment = StringAlignment.Center;
            e.Graphics.Clear(BackColor);//清除畫面
            int nX = m_lblContext.Location.X;
            int nY = m_lblContext.Location.Y;
            rect = new Rectangle(nX, nY, m_lblContext.Width, m_lblContext.Height / 2 + 4);
            txt = "If you stop now, any lens data you've entered so far won't be added ";
            // The first line keeps its trailing space, so Split yields an empty last entry, which
            // draws nothing.
            strArry = txt.Split(' ');
            DistributedDrawString(e.Graphics, strArry, font, Br, rect);
            // The second line starts 24 px lower, a tighter step than the 30 px used in
            // DlgAddLensData.
            nY += 24;
            rect = new Rectangle(nX, nY, m_lblContext.Width, m_lblContext.Height / 2 + 4);
            txt = "to your calibration. Stop anyway?"; 
            strArry = txt.Split(' ');
           
            DistributedDrawString(e.Graphics, strArry, font, Br, rect);
        }

        /// <summary>
        /// Each word is measured, drawn at x, and then x advances by its width minus 1 px; only
        /// layoutRect's X and Y are used.
        /// </summary>
        private void DistributedDrawString(Graphics g, string[] text, Font font, Brush brush, Rectangle layoutRect)
        {
            SizeF[] sizeArry = new SizeF[text.Length];
            m_drawFormat.FormatFlags = StringFormatFlags.NoClip;
            for (int i = 0; i < text.Length; i++)
            {
                sizeArry[i] = g.MeasureString(text[i], font);
            }

            float fWordSpace = 1.0f - 2.0f; // 20050501:原為空白字原本就有間距，所以減2
            float x = layoutRect.X;
            for (int i = 0; i < text.Length; i++)
            {
                g.DrawString(text[i], font, brush, x, layoutRect.Y, m_drawFormat);
                x = x + sizeArry[i].Width + fWordSpace;
            }
        }
        #endregion

        #region #Form Event
        [DllImport("Gdi32.dll")]
        private static extern IntPtr CreateRoundRectRgn(
                                                      int nLeftRect,
                                                      int nTopRect,
                                                      int nRightRect,
                                                      int nBottomRect,
                                                      int nWidthEllipse,
                                                      int nHeightEillipse
                                                       );
        private void M_btnCancel_MouseClick(object sender, MouseEventArgs e)
        {
            // Unlike DlgAddLensData's Cancel, this handler changes no shared state before closing.
            DialogResult = DialogResult.Cancel;
            Close();
        }
        #endregion
    }
}
