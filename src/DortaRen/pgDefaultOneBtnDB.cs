/*
 * Builds a borderless, rounded single-button message dialog from a title, body text and button
 * caption. The constructor stacks title, body and button down the form and centres each against
 * the 450 by 180 client size set in InitializeComponent. Clicking the button sets DialogResult.OK
 * and closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CsFont;
using CsView;
using System.Runtime.InteropServices;

namespace DortaRen
{
    public class pgDefaultOneBtnDB : Form
    {
        private Label m_lblTitle;
        private Label m_lblContent;

        private VPPrimaryBtn m_btnOk = new VPPrimaryBtn();

        public pgDefaultOneBtnDB(string sTitle, string sContent, string sOK)
        {
            InitializeComponent();

            m_lblTitle.Text = sTitle;
            m_lblTitle.Font = new Font(PrivateFont.pfc.Families[2], 18, GraphicsUnit.Pixel);
            m_lblTitle.AutoSize = true;
            int y = 28;
            // Centres the title using its auto-sized width, which is read after the text and font
            // are set.
            int x = Width / 2 - m_lblTitle.Width / 2;
            m_lblTitle.Location = new Point(x, y);
            m_lblTitle.ForeColor = Color.White;

            // A fixed 370 by 56 body lets long text wrap onto several lines; on the 450-wide form
            // it gets x = 225 - 185 = 40.
            m_lblContent.AutoSize = false;
            m_lblContent.Size = new Size(370, 56);
            m_lblContent.Text = sContent;
            y = m_lblTitle.Location.Y + m_lblTitle.Height + 8;
            x = Width / 2 - m_lblContent.Width / 2;
            m_lblContent.Font = new Font(PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            m_lblContent.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
            m_lblContent.Location = new Point(x, y);

            y = m_lblContent.Location.Y + m_lblContent.Height + 4;
            // 54 is half of the 108-pixel button width set below, which centres the button at x =
            // 225 - 54 = 171.
            x = Width / 2 - 54;

            m_btnOk.Font = new Font(PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);
            m_btnOk.Text = sOK;
            m_btnOk.Location = new Point(x, y);
            m_btnOk.MouseClick += M_btnOk_MouseClick;
            m_btnOk.Size = new Size(108, 36);

            BackColor = ColorTranslator.FromHtml("#212A39");
            Controls.Add(m_btnOk);


            // Rounds the corners with a 5-pixel ellipse built from the form's final Width and
            // Height, so it must follow all sizing.
            this.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, Width, Height, 5, 5));

            // No owner is set yet, and without one Windows' CenterToParent centres on the screen
            // (Mono's leaves the form where it is), so this centres on the screen.
            CenterToScreen();
        }

        [DllImport("Gdi32.dll")]
        private static extern IntPtr CreateRoundRectRgn(int nLeftRect, int nTopRect, int nRightRect, int nBottomRect, int nWidthEllipse, int nHeightEillipse);

        private void M_btnCancel_MouseClick(object sender, MouseEventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Sets OK for the caller reading DialogResult, then closes the form.
        /// </summary>
        private void M_btnOk_MouseClick(object sender, MouseEventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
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
            // pgDefaultOneBtnDB
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(450, 180);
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
