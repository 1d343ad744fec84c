/*
 * Shows a borderless, top-most confirmation dialog with a hint icon, a title and Cancel/Start
 * buttons, and reports the choice through DialogResult. Start gives OK. Cancel gives Cancel after
 * resetting m_bAddFromHistory and emptying m_lssAddExtractLensCR on Program.m_ctrl. The message
 * label stays hidden and serves only as a layout box: OnPaint clears the form and draws the
 * sentence itself in two lines, word by word, through DistributedDrawString. All positions are
 * computed once in the constructor from the 520×270 size, centred on Width / 2.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace VPTool
{
    public class DlgAddLensData : Form
    {
        #region Private Field
        private Label m_lblTitle = new Label();
        private Label m_lblContext = new Label();
        private CsView.VPSecondaryBtn m_btnCancel = new CsView.VPSecondaryBtn();
        private CsView.VPPrimaryBtn m_btnStart = new CsView.VPPrimaryBtn();
        /// <summary>
        /// Reused by every DistributedDrawString call, which sets its flags to NoClip each time.
        /// </summary>
        private StringFormat m_drawFormat = new StringFormat();
        private PictureBox m_pbIcon = new PictureBox();
        #endregion

        #region //Constructur
        public DlgAddLensData()
        {
            
            // Set first because the layout below derives every position from Width and Height.
            Size = new Size(520, 270);

            //m_lblTitle
            m_lblTitle.ForeColor = Color.White;
            m_lblTitle.Name = "m_lblTitle";
            m_lblTitle.Size = new Size(200, 30);
            m_lblTitle.Font = new Font(CsFont.PrivateFont.pfc.Families[2], 18, System.Drawing.GraphicsUnit.Pixel);
            m_lblTitle.TextAlign = ContentAlignment.MiddleCenter;
            m_lblTitle.Text = "Add lens data";

            //m_lblContext
            m_lblContext.AutoSize = false;
            m_lblContext.TextAlign = ContentAlignment.MiddleLeft;
            m_lblContext.ForeColor = Color.White;
            m_lblContext.Name = "m_lblContext";
            // Width is already 520 here, so the text box is 460 px wide, leaving 30 px on each
            // side once X is set to 30 below.
            m_lblContext.Size = new Size(Width - 60, 60);
            m_lblContext.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, System.Drawing.GraphicsUnit.Pixel);
            m_lblContext.Text = "This calibration will be saved as a new calibration record after lens data is added.";
            // Kept hidden; OnPaint draws the text instead and uses only the label's location and
            // size.
            m_lblContext.Visible = false;

            //m_btnCancel
            m_btnCancel.Size = new Size(96, 36);
            m_btnCancel.Font = new Font(CsFont.PrivateFont.pfc.Families[2], 16, System.Drawing.GraphicsUnit.Pixel);
            m_btnCancel.Text = "Cancel";
            m_btnCancel.MouseClick += M_btnCancel_MouseClick;

            //m_btnStart
            m_btnStart.Size = new Size(96, 36);
            m_btnStart.Font = new Font(CsFont.PrivateFont.pfc.Families[2], 16, System.Drawing.GraphicsUnit.Pixel);
            m_btnStart.Text = "Start";
            m_btnStart.MouseClick += M_btnStart_MouseClick;

            //m_pbIcon
            m_pbIcon.Size = new Size(24, 24);
            m_pbIcon.SizeMode = PictureBoxSizeMode.Zoom;
            m_pbIcon.Image = Properties.Resources.HintDark;

            // Vertical stack: the icon at y 24, the title at 24 + 24 + 8 = 56 and the text box at
            // 56 + 30 + 8 = 94. Horizontal centring subtracts half the control width plus 6 px, so
            // the icon lands at x = 260 − 12 − 6 = 242 and the title at x = 154.
            int nY = 24;
            int nX = Width / 2 - m_pbIcon.Width / 2 - 4 - 2;
            m_pbIcon.Location = new Point(nX, nY);
            nY = m_pbIcon.Location.Y + m_pbIcon.Height + 8;
            nX = Width / 2 - m_lblTitle.Width / 2 - 4 - 2;
            m_lblTitle.Location = new Point(nX, nY);
            nY = m_lblTitle.Location.Y + m_lblTitle.Height + 8;
            nX = 30;
            m_lblContext.Location = new Point(nX, nY);
            // Both buttons share y = 270 − 2·36 − 32 = 166 and sit 4 px either side of the centre:
            // Cancel at x = 260 − 4 − 96 = 160 and Start at x = 264.
            nY = Height - m_btnCancel.Height * 2 - 32;
            nX = Width / 2 - 4 - m_btnCancel.Width;
            m_btnCancel.Location = new Point(nX, nY);
            nY = Height - m_btnCancel.Height * 2 - 32;
            nX = Width / 2 + 4;
            m_btnStart.Location = new Point(nX, nY);

            BackColor = ColorTranslator.FromHtml("#212A39");

            Controls.Add(m_lblContext);
            Controls.Add(m_lblTitle);
            Controls.Add(m_btnCancel);
            Controls.Add(m_btnStart);
            Controls.Add(m_pbIcon);

            CenterToScreen();
            FormBorderStyle = FormBorderStyle.None;
            Name = "DlgAddLensData";
            ControlBox = false;
            TopMost = true;
            // Clips the window to a rounded rectangle with 5 px corner ellipses, using the size at
            // this point.
            Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, Width, Height, 5, 5));
        }
        #endregion

        #region #Button event C#

        private void M_btnStart_MouseClick(object sender, MouseEventArgs e)
        {
            // OK tells the caller to go ahead; unlike the Cancel handler, this one changes no
            // state.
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
            txt = "This calibration will be saved as a new calibration record after lens";
            // Splitting on single spaces gives one entry per word; the gaps come from the measured
            // word widths, not from the spaces.
            strArry = txt.Split(' ');
            DistributedDrawString(e.Graphics, strArry, font, Br, rect);
            nY += 30;
            rect = new Rectangle(nX, nY, m_lblContext.Width, m_lblContext.Height / 2 + 4);
            txt = "data is added.";
            strArry = txt.Split(' ');

            DistributedDrawString(e.Graphics, strArry, font, Br, rect);
        }

        /// <summary>
        /// Draws words left to right on one line: all MeasureString widths are taken first, then x
        /// advances by each width plus fWordSpace, which is -1. Example: words measured 40 and 25
        /// px wide, starting at x = 30, are drawn at 30 and 69.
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
        /// <summary>
        /// GDI call that creates the rounded region handle used at the end of the constructor.
        /// </summary>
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
            // Before closing, Cancel resets m_bAddFromHistory to false and empties
            // m_lssAddExtractLensCR on Program.m_ctrl, so the caller finds both reset.
            Program.m_ctrl.m_bAddFromHistory = false;
            Program.m_ctrl.m_lssAddExtractLensCR.Clear();
            DialogResult = DialogResult.Cancel;
            Close();
        }
        #endregion
    }
}
