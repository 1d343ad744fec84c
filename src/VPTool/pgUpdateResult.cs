/*
 * Shows a borderless, round-cornered dialog reporting whether a software update succeeded. The
 * constructor picks the icon and texts from the success flag, then stacks icon, title, message and
 * OK button from top to bottom, placing each one from the one above it. On success the title and
 * message labels are hidden, and OnPaint draws their text in the labels' rectangles, taking the
 * version from Program.m_ctrl. On failure the labels show themselves, and the message carries a
 * link that opens Program.m_ctrl's download URL; the OK button closes the form.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace VPTool
{
    public class pgUpdateResult : Form
    {
        private PictureBox m_pbWarning;
        private Label m_lblTitle;

        [DllImport("Gdi32.dll")]
        private static extern IntPtr CreateRoundRectRgn(
            int nLeftRect,     // x-coordinate of upper-left corner
            int nTopRect,      // y-coordinate of upper-left corner
            int nRightRect,    // x-coordinate of lower-right corner
            int nBottomRect,   // y-coordinate of lower-right corner
            int nWidthEllipse, // width of ellipse
            int nHeightEillipse // height of ellipse
        );
        /// <summary>
        /// Created here, but added to Controls only at the end of the constructor, after its size,
        /// font and position are set.
        /// </summary>
        private CsView.VPPrimaryBtn m_btnOk = new CsView.VPPrimaryBtn();
        /// <summary>
        /// Read by OnPaint: true makes it draw the title and message itself, false leaves the
        /// painting to the labels.
        /// </summary>
        private bool m_bSucc = true;
        /// <summary>
        /// Created by the field initializer, so it already exists when InitializeComponent sets its
        /// font, text and position.
        /// </summary>
        private LinkLabel m_lblContent = new LinkLabel();
        public pgUpdateResult(bool bSucc)
        {
            InitializeComponent();
            m_bSucc = bSucc;

            if (bSucc)
            {
                m_pbWarning.Image = Properties.Resources.CaliSuccess;
                m_lblTitle.Text = "Software update successful";
                // Hidden, so the label only reserves the place and size that OnPaint draws into.
                m_lblTitle.Visible = false;
                m_lblContent.Text = "Your software has been updated to version v1.0.00.1.2.";
                m_lblContent.Visible = false;
                // Replaces the designer's 520x240 before the layout below, which centers on Width.
                // With no border, Width equals the client width, so the icon lands at 480/2 - 24/2
                // = 228.
                ClientSize = new System.Drawing.Size(480, 200);
            }
            else
            {
                m_pbWarning.Image = Properties.Resources.poseWarning;
                m_lblTitle.Text = "Software update failed";
                m_lblContent.Text = "Something went wrong when updating the Camera Calibration Tool. " +
                    Environment.NewLine + "Please visit the official website to download the update and install it " +
                    Environment.NewLine + "manually.";
                // The link is "official website", 16 characters; its start is looked up because
                // NewLine is two characters on Windows (83) and one under Mono (82).
                m_lblContent.LinkArea = new LinkArea(m_lblContent.Text.IndexOf("official website"), 16);
                m_lblContent.LinkClicked += M_lblContent_LinkClicked; ;
                // All four link colours are the same, so the link looks unchanged while pressed or
                // after a click.
                m_lblContent.DisabledLinkColor = ColorTranslator.FromHtml("#00B3E3");
                m_lblContent.VisitedLinkColor = ColorTranslator.FromHtml("#00B3E3");
                m_lblContent.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
                m_lblContent.ActiveLinkColor = ColorTranslator.FromHtml("#00B3E3");
                m_lblContent.LinkColor = ColorTranslator.FromHtml("#00B3E3");
            }
            // Each row's Y is the previous row's bottom plus a gap: the icon sits at 28, the title
            // 12 below it (28+24+12 = 64 for the 24-pixel icon), the message 8 below the title and
            // the button 16 below the message.
            int nY = 28;
            int nX = Width / 2 - m_pbWarning.Width / 2;
            m_pbWarning.Location = new System.Drawing.Point(nX, nY);

            nY = m_pbWarning.Location.Y + m_pbWarning.Height + 12;
            nX = Width / 2 - m_lblTitle.Width / 2;
            m_lblTitle.Location = new System.Drawing.Point(nX, nY);
            m_lblTitle.ForeColor = Color.White;

            nY = m_lblTitle.Location.Y + m_lblTitle.Height + 8;
            nX = 32;
            m_lblContent.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
            m_lblContent.Size = new Size(200, 120);
            m_lblContent.Location = new System.Drawing.Point(nX, nY);

            m_btnOk.Size = new Size(96, 36);
            nY = m_lblContent.Location.Y + m_lblContent.Height + 16;
            nX = Width / 2 - m_btnOk.Width / 2;
            m_btnOk.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 16 , FontStyle.Bold, GraphicsUnit.Pixel);
            m_btnOk.MouseClick += M_btnOk_MouseClick;
            m_btnOk.Text = "OK";
            m_btnOk.Location = new System.Drawing.Point(nX, nY);
            m_btnOk.Size = new System.Drawing.Size(108, 36);
            BackColor = ColorTranslator.FromHtml("#212A39");
            Controls.Add(m_btnOk);
            // Clips the window to a rectangle with 5-pixel rounded corners; it reads the final
            // Width and Height, so it has to come after every size change.
            this.Region = System.Drawing.Region.FromHrgn(CreateRoundRectRgn(0, 0, this.Width, this.Height, 5, 5));
            CenterToScreen();
        }

        private void M_lblContent_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            m_lblContent.LinkVisited = true;
            // Process.Start with a URL opens it in the default browser. A shell that cannot open it
            // (Mono's) throws; that is logged, so the dialog stays up.
            try
            {
                System.Diagnostics.Process.Start(Program.m_ctrl.m_sDownloadMSIUrl);
            }
            catch (Exception ex)
            {
                Program.m_ctrl.FormatLine("pgUpdateResult", "Failed to open " + Program.m_ctrl.m_sDownloadMSIUrl + ": " + ex.Message);
            }
        }

        private void M_btnOk_MouseClick(object sender, MouseEventArgs e)
        {
            Close();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            int nX, nY;
            // Defaults for the message font and colour; only the success branch draws anything,
            // and it replaces both.
            Font font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            Brush brush = new SolidBrush(ColorTranslator.FromHtml("#B6C3D6"));
            Rectangle rect = new Rectangle();
            // Keeps each string on one line, vertically centered, and cuts it with an ellipsis if
            // it is wider than the label's rectangle.
            StringFormat sf = new StringFormat();
            sf.FormatFlags = StringFormatFlags.NoWrap;
            sf.Trimming = StringTrimming.EllipsisCharacter;
            sf.LineAlignment = StringAlignment.Center;

            if (m_bSucc)
            {
                brush = new SolidBrush(ColorTranslator.FromHtml("#FFFFFF"));
                font = new Font(CsFont.PrivateFont.pfc.Families[2], 18, GraphicsUnit.Pixel);
                // Draws where the hidden title label sits, so the constructor's layout decides the
                // position.
                nX = m_lblTitle.Location.X;
                nY = m_lblTitle.Location.Y;
                rect = new Rectangle(nX, nY, m_lblTitle.Width, m_lblTitle.Height);
                string strContent = "Software update successful";
                e.Graphics.DrawString(strContent, font, brush, rect, sf);

                brush = new SolidBrush(ColorTranslator.FromHtml("#D5E2F2"));
                font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
                nX = m_lblContent.Location.X;
                nY = m_lblContent.Location.Y;
                rect = new Rectangle(nX, nY, m_lblContent.Width, m_lblContent.Height+4);
                // The version is read from Program.m_ctrl at paint time, not from the label text
                // set in the constructor.
                strContent = "Your software has been updated to version v" + Program.m_ctrl.m_sVersion + ".";
                e.Graphics.DrawString(strContent, font, brush, rect, sf);
            }
            else
            {
            }
        }

        /// <summary>
        /// Draws the pieces of text left to right along the rectangle's top edge. After each piece,
        /// x advances by that piece's entry in sizes, less 0.5 for a single space or 4.5 for
        /// anything else.
        /// </summary>
        private void DistributedDrawString(Graphics g, string[] text, Font font, Brush brush,
                                            Rectangle layoutRect)
        {
            SizeF[] sizes = new SizeF[text.Length];

            float fKerningValue = 0.0002f;
            float x = layoutRect.X;
            for (int i = 0; i < text.Length; i++)
            {
                g.DrawString(text[i], font, brush, x, layoutRect.Y);
                if (text[i].Equals(" "))
                x += sizes[i].Width - 0.5f;
                else
                    x += sizes[i].Width - 4.5f;
            }


        }
        /// <summary>
        /// components stays null in this form, so only the base disposal runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Designer defaults for the icon, labels and form. The constructor overrides the icon, the
        /// texts, every position and, on success, the client size, so mainly the fonts, the icon
        /// size and the borderless style set here remain.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_pbWarning = new System.Windows.Forms.PictureBox();
            this.m_lblTitle = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbWarning)).BeginInit();
            this.SuspendLayout();
            // 
            // m_pbWarning
            // 
            this.m_pbWarning.Image = global::VPTool.Properties.Resources.poseWarning;
            this.m_pbWarning.Location = new System.Drawing.Point(129, 12);
            this.m_pbWarning.Name = "m_pbWarning";
            this.m_pbWarning.Size = new System.Drawing.Size(24, 24);
            this.m_pbWarning.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.m_pbWarning.TabIndex = 0;
            this.m_pbWarning.TabStop = false;
            // 
            // m_lblTitle
            // 
            this.m_lblTitle.AutoSize = true;
            this.m_lblTitle.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 18, System.Drawing.GraphicsUnit.Pixel);
            this.m_lblTitle.Location = new System.Drawing.Point(66, 44);
            this.m_lblTitle.Name = "m_lblTitle";
            this.m_lblTitle.Size = new System.Drawing.Size(296, 24);
            this.m_lblTitle.TabIndex = 1;
            this.m_lblTitle.Text = "Unable to update";
            // 
            // m_lblContent
            // 
            this.m_lblContent.AutoSize = true;
            this.m_lblContent.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[0], 14, System.Drawing.GraphicsUnit.Pixel);
            this.m_lblContent.Location = new System.Drawing.Point(12, 82);
            this.m_lblContent.Name = "m_lblContent";
            this.m_lblContent.Size = new System.Drawing.Size(500, 120);
            this.m_lblContent.TabIndex = 2;
            this.m_lblContent.Text = "update failed due to an unexpected error.";
            // 
            // pgUpdateFailed
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(520, 240);
            this.ControlBox = false;
            this.Controls.Add(this.m_lblContent);
            this.Controls.Add(this.m_lblTitle);
            this.Controls.Add(this.m_pbWarning);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "pgUpdateFailed";
            ((System.ComponentModel.ISupportInitialize)(this.m_pbWarning)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
