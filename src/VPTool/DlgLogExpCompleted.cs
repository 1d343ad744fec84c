/*
 * Shows a borderless, top-most, rounded dialog announcing that log export finished. Its two
 * buttons only set the DialogResult: "Show file in folder" returns OK and "OK" returns Cancel,
 * leaving the actual action to the caller. All positions are computed once in the constructor from
 * the fixed 560×240 size.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using CsView;
using CsMod;
using CsFont;

namespace VPTool
{
    public class DlgLogExpCompleted : Form
    {
        private Label m_lblTitle = new Label();
        private Label m_lblContext = new Label();

        private VPSecondaryBtn m_btnOK = new VPSecondaryBtn();
        private VPPrimaryBtn m_btnShowInFolder = new VPPrimaryBtn();


        public DlgLogExpCompleted()
        {
            Size = new Size(560, 240);

            // title
            m_lblTitle.ForeColor = Color.White;
            m_lblTitle.Name = "m_lblTitle";
            m_lblTitle.Size = new Size(200, 30);
            // Fonts index families 0 and 2 of the private collection, so at least three families
            // must be loaded before this constructor runs.
            m_lblTitle.Font = new Font(PrivateFont.pfc.Families[2], 18f, GraphicsUnit.Pixel);
            m_lblTitle.TextAlign = ContentAlignment.MiddleCenter;
            m_lblTitle.Text = "Log export completed";

            // context
            m_lblContext.AutoSize = false;
            m_lblContext.TextAlign = ContentAlignment.MiddleLeft;
            m_lblContext.ForeColor = Color.White;
            m_lblContext.Name = "m_lblContext";
            m_lblContext.Size = new Size(this.Width - 64, 70);
            m_lblContext.Font = new Font(PrivateFont.pfc.Families[0], 16f, GraphicsUnit.Pixel);
            m_lblContext.Text = "Please contact us at support@vendor.example with your log file for assistance.";

            // btnOK
            m_btnOK.Size = new Size(96, 36);
            m_btnOK.Font = new Font(PrivateFont.pfc.Families[2], 16f, GraphicsUnit.Pixel);
            m_btnOK.Text = "OK";
            m_btnOK.MouseClick += new MouseEventHandler(M_btnOK_MouseClick);

            // btnShowInFolder
            m_btnShowInFolder.Size = new Size(180, 36);
            m_btnShowInFolder.Font = new Font(PrivateFont.pfc.Families[2], 16f, GraphicsUnit.Pixel);
            m_btnShowInFolder.Text = "Show file in folder";
            m_btnShowInFolder.MouseClick += new MouseEventHandler(M_btnShowInFolder_MouseClick);

            // 計算起始位置
            int y = 24;
            // Centres the 200-pixel title with a 6-pixel left nudge: 560 / 2 - 200 / 2 - 6 = 174.
            int x = (this.Width / 2 - m_lblTitle.Width / 2) - 4 - 2;
            m_lblTitle.Location = new Point(x, y);

            y = m_lblTitle.Location.Y + m_lblTitle.Height + 4;
            x = 32;
            m_lblContext.Location = new Point(x, y);

            // 計算起始x
            y = this.Height - m_btnOK.Height * 2 - 32;
            // Centres both buttons plus their 16-pixel gap, then shifts 8 left: (560 - 96 - 16 -
            // 180) / 2 - 8 = 126. "Show file in folder" therefore starts at 126 + 96 + 16 = 238,
            // and both buttons sit at y = 240 - 72 - 32 = 136.
            x = (this.Width - m_btnOK.Width - 16 - m_btnShowInFolder.Width) / 2 - 8;
            m_btnOK.Location = new Point(x, y);

            y = this.Height - m_btnOK.Height * 2 - 32;
            x = m_btnOK.Location.X + m_btnOK.Width + 16;
            m_btnShowInFolder.Location = new Point(x, y);

            // base setting
            this.BackColor = ColorTranslator.FromHtml("#212A39");

            // add controls
            this.Controls.Add(m_lblContext);
            this.Controls.Add(m_lblTitle);

            this.Controls.Add(m_btnOK);
            this.Controls.Add(m_btnShowInFolder);

            // 設定顯示位置&必要參數
            CenterToScreen();
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "DlgLogExpCompleted";
            this.ControlBox = false;// 不顯示關閉tag
            TopMost = true;

            // 圓角視窗
            this.Region = System.Drawing.Region.FromHrgn(CreateRoundRectRgn(0, 0, this.Width, this.Height, 5, 5));
        }

        [DllImport("Gdi32.dll")]
        static extern IntPtr CreateRoundRectRgn(int nLeftRect, int nTopRect, int nRightRect, int nBottomRect, int nWidthEllipse, int nHeightEillipse);

        /// <summary>
        /// The folder button returns OK, so callers must test for OK to open the folder; the button
        /// labelled OK returns Cancel.
        /// </summary>
        private void M_btnShowInFolder_MouseClick(object sender, MouseEventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void M_btnOK_MouseClick(object sender, MouseEventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
