/*
 * Shows a fixed-size, borderless, rounded, always-on-top dialog that lists the setup changes that
 * can upset camera alignment when more lens data is added, with a single OK button that closes it
 * with DialogResult.OK. The constructor sets the form size first and then places every control
 * from Width and Height, so that order matters. OnPaint clears the surface and draws each line of
 * text word by word through DistributedDrawString, which reuses the shared m_drawFormat field on
 * every call.
 */
using CsFont;
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using VPTool.Properties;

namespace VPTool
{
    public class DlgAddLensDetail : Form
    {
        #region  Import function, var
        /// <summary>
        /// Native GDI call that returns a region handle with rounded corners; the constructor wraps
        /// it with Region.FromHrgn to shape the window outline.
        /// </summary>
        [DllImport("Gdi32.dll")]
        private static extern IntPtr CreateRoundRectRgn
        (
            int nLeftRect,   // x-coordinate of upper-left corner
            int nTopRect,   // y-coordinate of upper-left corner
            int nRightRect,   // x-coordinate of lower-right corner
            int nBottomRect,   // y-coordinate of lower-right corner
            int nWidthEllipse,   // width of ellipse
            int nHeightEillipse   // height of ellipse
        );

        private Label m_lblTitle = new Label();
        private CsView.VPPrimaryBtn m_btnOK = new CsView.VPPrimaryBtn();
        private StringFormat m_drawFormat = new StringFormat();
        private PictureBox m_pbIcon = new PictureBox();
        #endregion

        #region constructor
        public DlgAddLensDetail()
        {
            // Set before any positioning because every X and Y below is computed from Width and
            // Height.
            Size = new Size(535, 420);
            #region control init
            this.m_lblTitle.ForeColor = Color.White;
            this.m_lblTitle.Name = "m_lblTitle";
            this.m_lblTitle.Size = new Size(200, 30);
            // Families[2] indexes the private font collection, so at least three families must be
            // loaded; sizes are in pixels, not points.
            this.m_lblTitle.Font = new Font(PrivateFont.pfc.Families[2], 18f, GraphicsUnit.Pixel);
            this.m_lblTitle.TextAlign = ContentAlignment.MiddleCenter;
            this.m_lblTitle.Text = "Setup details";

            this.m_btnOK.Size = new Size(96, 36);
            this.m_btnOK.Font = new Font(PrivateFont.pfc.Families[2], 16f, GraphicsUnit.Pixel);
            this.m_btnOK.Text = "OK";
            this.m_btnOK.MouseClick += new MouseEventHandler(this.M_btnOK_MouseClick);


            this.m_pbIcon.Size = new Size(24, 24);
            this.m_pbIcon.SizeMode = PictureBoxSizeMode.Zoom;
            this.m_pbIcon.Image = Resources.HintDark24x24;
            #endregion

            #region control position
            int controlPosY = 24;
            // Centres the 24-pixel icon and shifts it 6 pixels left: 535 / 2 - 12 - 4 - 2 = 249,
            // at Y 24.
            int controlPosX = this.Width / 2 - m_pbIcon.Width / 2 - 4 - 2;
            m_pbIcon.Location = new Point(controlPosX, controlPosY);

            // The title sits 12 pixels under the icon, at Y 24 + 24 + 12 = 60 and X 267 - 100 - 6
            // = 161.
            controlPosY = m_pbIcon.Location.Y + m_pbIcon.Height + 12;
            controlPosX = this.Width / 2 - m_lblTitle.Width / 2 - 4 - 2;
            this.m_lblTitle.Location = new Point(controlPosX, controlPosY);

            // The button sits two button heights plus 24 above the bottom edge, at Y 420 - 72 - 24
            // = 324, and is centred at X 267 - 48 = 219.
            controlPosY = this.Height - m_btnOK.Height * 2 - 24;
            controlPosX = this.Width / 2 - m_btnOK.Width / 2;
            this.m_btnOK.Location = new Point(controlPosX, controlPosY);
            #endregion

            this.BackColor = ColorTranslator.FromHtml("#212A39");
            Controls.Add(this.m_lblTitle);
            Controls.Add(this.m_btnOK);
            Controls.Add(this.m_pbIcon);
            this.CenterToScreen();
            // Dropping the frame leaves the 535 by 420 window bare, and the rounded region with
            // 5-pixel corner ellipses then trims its corners.
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "DlgAddLensDetail";
            this.ControlBox = false;
            this.TopMost = true;
            // Window round shape. 
            this.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, this.Width, this.Height, 5, 5));
        }
        #endregion

        #region Event handler

        /// <summary>
        /// Click event handler fot OK btn
        /// Call DialogResult to close form right away
        /// </summary>
        private void M_btnOK_MouseClick(object sender, MouseEventArgs e)
        {
            // The caller of ShowDialog receives OK, and Close then ends the form.
            this.DialogResult = DialogResult.OK;
            Close();
        }
        #endregion

        #region Paint
        /// <summary>
        /// Paints the explanatory text directly rather than through labels; the text starts at Y
        /// 94, just below the title that ends at 90.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            int fx, fy;
            Font font = new Font(PrivateFont.pfc.Families[0], 14.0f, GraphicsUnit.Pixel);
            string text = "";
            var words = new string[] { };
            var brush = new SolidBrush(ColorTranslator.FromHtml("#D5E2F2"));
            var rect = new Rectangle();
            var stringFormatWithNoWrap = new StringFormat();
            stringFormatWithNoWrap.FormatFlags = StringFormatFlags.NoWrap;
            stringFormatWithNoWrap.Trimming = StringTrimming.EllipsisCharacter;
            stringFormatWithNoWrap.LineAlignment = StringAlignment.Center;

            //All content is clear
            e.Graphics.Clear(this.BackColor);

            // Lines at X 32 are 24 pixels apart: 94, 118 and 142 for the paragraph, then a
            // 48-pixel gap to 190 for item 1, with 214, 238, 262 and 286 for items 2 to 5, so the
            // last line ends at 306, above the button at 324.
            fx = 32;
            fy = 94;
            rect = new Rectangle(fx, fy, 456, 20);
            text = "Any of the following changes to the environment setup after the initial";
            // Split removes the space characters; DistributedDrawString makes the gaps between
            // words itself.
            words = text.Split(' ');
            this.DistributedDrawString(e.Graphics, words, font, brush, rect);

            fy += 24;
            rect = new Rectangle(fx, fy, 456, 20);
            text = "calibration may affect the alignment of the virtual and physical cameras";
            words = text.Split(' ');
            this.DistributedDrawString(e.Graphics, words, font, brush, rect);

            fy += 24;
            rect = new Rectangle(fx, fy, 456, 20);
            text = "if you choose to add additional lens data.";
            words = text.Split(' ');
            this.DistributedDrawString(e.Graphics, words, font, brush, rect);

            fy += 48;
            rect = new Rectangle(fx, fy, 456, 20);
            text = "1. The Rover has been removed from the camera.";
            words = text.Split(' ');
            this.DistributedDrawString(e.Graphics, words, font, brush, rect);

            fy += 24;
            rect = new Rectangle(fx, fy, 456, 20);
            text = "2. The tracker has been removed from the calibration board.";
            words = text.Split(' ');
            this.DistributedDrawString(e.Graphics, words, font, brush, rect);

            fy += 24;
            rect = new Rectangle(fx, fy, 456, 20);
            text = "3. One or more base stations have been moved from their initial positions.";
            words = text.Split(' ');
            this.DistributedDrawString(e.Graphics, words, font, brush, rect);

            fy += 24;
            rect = new Rectangle(fx, fy, 456, 20);
            text = "4. The camera or lens has been replaced.";
            words = text.Split(' ');
            this.DistributedDrawString(e.Graphics, words, font, brush, rect);

            fy += 24;
            rect = new Rectangle(fx, fy, 456, 20);
            text = "5. A different encoder is being used.";
            words = text.Split(' ');
            this.DistributedDrawString(e.Graphics, words, font, brush, rect);
        }

        /// <summary>
        /// Draw given text to fill cell horizontally
        /// </summary>
        private void DistributedDrawString(
            Graphics g,
            string[] text,
            Font font,
            Brush brush,
            Rectangle layoutRect)
        {
            // Measures every word first, then draws them left to right from layoutRect.X on one
            // line at layoutRect.Y; only the rectangle's X and Y are read.
            var sizes = new SizeF[text.Length];
            m_drawFormat.FormatFlags = StringFormatFlags.NoClip;

            for (int i = 0; i < text.Length; i++)
            {
                sizes[i] = g.MeasureString(text[i], font);
            }
            // Each word moves the pen by its measured width minus one pixel. No space is drawn, so
            // the gap between words comes only from the padding MeasureString includes in each
            // width. Example: a word measured at 40.5 puts the next word 39.5 pixels further
            // right.
            var width = (float)(-1);
            float x = layoutRect.X;
            for (int i = 0; i < text.Length; i++)
            {
                g.DrawString(text[i], font, brush, x, layoutRect.Y, m_drawFormat);
                x += sizes[i].Width + width;
            }
        }
        #endregion
    }
}
