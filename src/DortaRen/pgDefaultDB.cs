/*
 * Builds a borderless, rounded two-button confirmation dialog whose title, body text and button
 * captions come from the constructor. The constructor lays out the controls top to bottom. Each
 * position comes from the control above and from the form's current Width, so sizes must be
 * settled before positions are read. Passing "Update now" as the OK caption switches to a taller
 * layout: the body label is hidden and OnPaint draws three fixed lines in its place, the first
 * built from Program.m_ctrl's cloud version and download size. Each button sets DialogResult for
 * the caller to read.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CsFont;
using CsView;
using System.Windows.Forms.VisualStyles;
using System.Runtime.InteropServices;
using VPTool;

namespace DortaRen
{
    public class pgDefaultDB : Form
    {
        /// <summary>
        /// Kept so OnPaint can pick the same layout branch as the constructor.
        /// </summary>
        private string m_sOK;

        private Label m_lblTitle;
        private Label m_lblContent;

        private VPPrimaryBtn m_btnOk = new VPPrimaryBtn();
        private VPSecondaryBtn m_btnCancel = new VPSecondaryBtn();

        public pgDefaultDB(string sTitle, string sContent, string sOK, string sCancel)
        {
            InitializeComponent();

            m_sOK = sOK;
            m_lblTitle.Text = sTitle;
            m_lblTitle.Font = new Font(PrivateFont.pfc.Families[2], 18, FontStyle.Bold, GraphicsUnit.Pixel);
            m_lblTitle.AutoSize = true;
            int nY = 28;
            // Centres the auto-sized title against the form width; for example, a 200-pixel title
            // on a 450-wide form gets nX = 225 - 100 = 125.
            int nX = Width / 2 - m_lblTitle.Width / 2;
            m_lblTitle.Location = new Point(nX, nY);
            m_lblTitle.ForeColor = Color.White;

            if (sOK == "Update now")
            {
                // The label is fixed in size and hidden, so it only reserves the 370 by 96 area
                // that OnPaint draws into and pushes the buttons below that area.
                m_lblContent.AutoSize = false;
                m_lblContent.Size = new Size(370, 96); // For upate
                m_lblContent.Visible = false;
                ClientSize = new Size(450, 255);
            }
            else
            {
                // nX was measured against the wider form before ClientSize shrinks to 370 on the
                // next line, so the title is shifted left by a fixed 44 pixels.
                m_lblTitle.Location = new Point(nX - 44, nY);
                ClientSize = new Size(370, 165);
                m_lblContent.AutoSize = true;
            }
            m_lblContent.Text = sContent;
            nY = m_lblTitle.Location.Y + m_lblTitle.Height + 8;
            // Width is now the resized form width, and with no border it equals the client width,
            // so in the update layout nX = 450 / 2 - 370 / 2 = 40.
            nX = Width / 2 - m_lblContent.Width / 2;
            m_lblContent.Font = new Font(PrivateFont.pfc.Families[0], 14, FontStyle.Regular, GraphicsUnit.Pixel);
            m_lblContent.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
            m_lblContent.Location = new Point(nX, nY);

            // In the update layout the hidden label still counts here, so the buttons land 24
            // pixels below its 96-pixel block.
            nY = m_lblContent.Location.Y + m_lblContent.Height + 24;
            nX = Width / 2 + 8;

            m_btnOk.Font = new Font(PrivateFont.pfc.Families[2], 16, FontStyle.Bold, GraphicsUnit.Pixel);
            m_btnOk.Text = sOK;
            m_btnOk.Location = new Point(nX, nY);
            m_btnOk.MouseClick += M_btnOk_MouseClick;
            // The size must be set before Cancel's X is computed below, because that X subtracts
            // the OK button's width.
            if (sOK == "Update now") m_btnOk.Size = new Size(113, 36);
            else m_btnOk.Size = new Size(108, 36);

            // Cancel sits left of centre, using the OK button's width and an 8-pixel gap that
            // mirrors OK's offset right of centre.
            nX = Width / 2 - m_btnOk.Width - 8;


            m_btnCancel.Font = new Font(PrivateFont.pfc.Families[2], 16, FontStyle.Bold, GraphicsUnit.Pixel);
            m_btnCancel.MouseClick += M_btnCancel_MouseClick;
            m_btnCancel.Text = sCancel;
            m_btnCancel.Location = new Point(nX, nY);
            m_btnCancel.Size = new Size(108, 36);

            BackColor = ColorTranslator.FromHtml("#212A39");
            Controls.Add(m_btnOk);
            Controls.Add(m_btnCancel);


            // Clips the window to a rectangle with 5-pixel rounded corners; it must come after
            // every size change above, since the region is built from the final Width and Height.
            this.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, Width, Height, 5, 5));

            // No owner is set yet, and without one Windows' CenterToParent centres on the screen
            // (Mono's leaves the form where it is), so this centres on the screen.
            CenterToScreen();
        }

        [DllImport("Gdi32.dll")]
        private static extern IntPtr CreateRoundRectRgn(int nLeftRect, int nTopRect, int nRightRect, int nBottomRect, int nWidthEllipse, int nHeightEillipse);

        /// <summary>
        /// Only sets DialogResult; for a form shown with ShowDialog, that assignment alone ends the
        /// modal loop.
        /// </summary>
        private void M_btnCancel_MouseClick(object sender, MouseEventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void M_btnOk_MouseClick(object sender, MouseEventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Draws nothing unless the OK caption was "Update now"; otherwise it writes three lines at
        /// the hidden content label's position.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Font fontValue = new Font(PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            string strText;
            Brush brushValue = new SolidBrush(ColorTranslator.FromHtml("#B6C3D6"));
            Rectangle recText = new Rectangle();
            StringFormat formatText = new StringFormat();
            // Each line stays on one row, is cut with an ellipsis if wider than the label, and is
            // centred vertically in its rectangle.
            formatText.FormatFlags = StringFormatFlags.NoWrap;
            formatText.Trimming = StringTrimming.EllipsisCharacter;
            formatText.LineAlignment = StringAlignment.Center;
            if (m_sOK == "Update now")
            {
                brushValue = new SolidBrush(ColorTranslator.FromHtml("#D5E2F2"));
                fontValue = new Font(PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
                int x = m_lblContent.Location.X;
                int y = m_lblContent.Location.Y;
                // Each rectangle is a third of the label's height (96 / 3 = 32) while the lines
                // step down by 24, so neighbouring rectangles overlap by 8 pixels.
                recText = new Rectangle(x, y, m_lblContent.Width, m_lblContent.Height / 3);
                strText = "Software version v" + Program.m_ctrl.m_sCloudVersion + " (" + Program.m_ctrl.m_nDownloadFileSize.ToString() + " MB) contains";
                e.Graphics.DrawString(strText, fontValue, brushValue, recText, formatText);

                y = m_lblContent.Location.Y + 24;
                recText = new Rectangle(x, y, m_lblContent.Width, m_lblContent.Height / 3);
                strText = "important improvements and bug fixes. We recommend";
                e.Graphics.DrawString(strText, fontValue, brushValue, recText, formatText);

                y = m_lblContent.Location.Y + 48;
                recText = new Rectangle(x, y, m_lblContent.Width, m_lblContent.Height / 3);
                strText = "updating to the latest version for the best experience.";
                e.Graphics.DrawString(strText, fontValue, brushValue, recText, formatText);
            }
        }
        #region Designer generated code
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Creates the two labels with placeholder positions that the constructor overrides; the
        /// starting client width of 450 is what the constructor's first centring reads.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblTitle = new System.Windows.Forms.Label();
            this.m_lblContent = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_lblTitle
            // 
            this.m_lblTitle.AutoSize = true;
            this.m_lblTitle.Font = new System.Drawing.Font(PrivateFont.pfc.Families[2], 18F, System.Drawing.GraphicsUnit.Pixel);
            this.m_lblTitle.Location = new System.Drawing.Point(66, 44);
            this.m_lblTitle.Name = "m_lblTitle";
            this.m_lblTitle.Size = new System.Drawing.Size(296, 24);
            this.m_lblTitle.TabIndex = 1;
            // 
            // m_lblContent
            // 
            this.m_lblContent.AutoSize = true;
            this.m_lblContent.Font = new System.Drawing.Font(PrivateFont.pfc.Families[0], 14F, System.Drawing.GraphicsUnit.Pixel);
            this.m_lblContent.Location = new System.Drawing.Point(12, 82);
            this.m_lblContent.Name = "m_lblContent";
            this.m_lblContent.Size = new System.Drawing.Size(296, 24);
            this.m_lblContent.TabIndex = 2;
            // 
            // pgDefaultDB
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(450, 165);
            this.ControlBox = false;
            this.Controls.Add(this.m_lblContent);
            this.Controls.Add(this.m_lblTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "pgUpdateFailed";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
