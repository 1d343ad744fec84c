/*
 * Asks the user to confirm deleting the selected calibration data in a fixed-size, borderless,
 * rounded, always-on-top dialog. Delete closes it with DialogResult.OK and Cancel with
 * DialogResult.Cancel, so the caller acts on the ShowDialog result. The constructor places every
 * control from the form's Width and Height, including a hidden context label whose only job is to
 * supply a position and width. OnPaint then draws the confirmation sentence over that spot in two
 * lines, word by word through DistributedDrawString.
 */
using CsFont;
using CsView;
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using VPTool.Properties;

namespace VPTool
{
    /// <summary>
    /// Show dialog for deleting data file
    /// </summary>
    public class DlgDeleteCalibFile : Form
    {
        #region  Import function, var
        /// <summary>
        /// Native GDI call that returns a rounded-rectangle region handle; the end of the
        /// constructor turns it into the window outline.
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

        private Label m_lblTitle = new Label();                                         // DIalog title
        private Label m_lblContext = new Label();                                       // DIalog context
        private VPSecondaryBtn m_btnCancel = new VPSecondaryBtn();                      // Btn Secondary
        private VPPrimaryBtn m_btnDelete = new VPPrimaryBtn();                          // Btn Primary
        private StringFormat m_drawFormat = new StringFormat();
        private PictureBox m_pbIcon = new PictureBox();
        #endregion


        #region Constructure
        /// <summary>
        /// Init with UI position, proterty
        /// </summary>
        public DlgDeleteCalibFile()
        {
            // Set first because all positions and the context label's width below are derived from
            // Width and Height.
            Size = new Size(530, 260);
            #region control init
            this.m_lblTitle.ForeColor = Color.White;
            this.m_lblTitle.Name = "m_lblTitle";
            this.m_lblTitle.Size = new Size(200, 30);
            this.m_lblTitle.Font = new Font(PrivateFont.pfc.Families[2], 18f, GraphicsUnit.Pixel);
            this.m_lblTitle.TextAlign = ContentAlignment.MiddleCenter;
            this.m_lblTitle.Text = "Delete calibration data";

            this.m_lblContext.AutoSize = false;
            this.m_lblContext.TextAlign = ContentAlignment.MiddleLeft;
            this.m_lblContext.ForeColor = Color.White;
            this.m_lblContext.Name = "m_lblContext";
            // The width is 530 - 60 = 470, which leaves 30-pixel margins on both sides once the
            // label is placed at X 30.
            this.m_lblContext.Size = new Size(this.Width - 60, 60);
            this.m_lblContext.Font = new Font(PrivateFont.pfc.Families[0], 14f, GraphicsUnit.Pixel);
            this.m_lblContext.Text = "Are you sure you want to delete the selected items? You can't undo this action.";
            // Kept hidden because OnPaint draws the same sentence itself and reads only this
            // label's location and size.
            this.m_lblContext.Visible = false;

            this.m_btnCancel.Size = new Size(96, 36);
            this.m_btnCancel.Font = new Font(PrivateFont.pfc.Families[2], 16f, GraphicsUnit.Pixel);
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.MouseClick += new MouseEventHandler(this.M_btnCancel_MouseClick);

            this.m_btnDelete.Size = new Size(96, 36);
            this.m_btnDelete.Font = new Font(PrivateFont.pfc.Families[2], 16f, GraphicsUnit.Pixel);
            this.m_btnDelete.Text = "Delete";
            this.m_btnDelete.MouseClick += new MouseEventHandler(this.M_btnDelete_MouseClick);

            this.m_pbIcon.Size = new Size(30, 30);
            this.m_pbIcon.SizeMode = PictureBoxSizeMode.Zoom;
            this.m_pbIcon.Image = Resources.TrashCan40x40;
            #endregion

            #region control position
            int controlPosY = 24;
            // Centres the 30-pixel icon and shifts it 6 pixels left: 265 - 15 - 6 = 244, at Y 24.
            int controlPosX = this.Width / 2 - m_pbIcon.Width / 2 - 4 - 2;
            m_pbIcon.Location = new Point(controlPosX, controlPosY);

            // The title sits 12 pixels under the icon, at Y 24 + 30 + 12 = 66 and X 265 - 100 - 6
            // = 159.
            controlPosY = m_pbIcon.Location.Y + m_pbIcon.Height + 12;
            controlPosX = this.Width / 2 - m_lblTitle.Width / 2 - 4 - 2;
            this.m_lblTitle.Location = new Point(controlPosX, controlPosY);

            // The context area starts 8 pixels under the title, at Y 66 + 30 + 8 = 104.
            controlPosY = this.m_lblTitle.Location.Y + this.m_lblTitle.Height + 8;
            controlPosX = 30;
            this.m_lblContext.Location = new Point(controlPosX, controlPosY);

            // Both buttons share Y 260 - 72 - 24 = 164.
            controlPosY = this.Height - m_btnCancel.Height * 2 - 24;
            // Centres the pair with a 16-pixel gap between them and then shifts them 8 pixels
            // left: (530 - 16 - 96 - 96) / 2 - 8 = 153.
            controlPosX = (this.Width - 16 - m_btnCancel.Width - m_btnDelete.Width) / 2 - 8;
            this.m_btnCancel.Location = new Point(controlPosX, controlPosY);

            controlPosY = this.Height - m_btnCancel.Height * 2 - 24;
            // Delete follows Cancel after the 16-pixel gap, at X 153 + 96 + 16 = 265.
            controlPosX = this.m_btnCancel.Location.X + this.m_btnCancel.Width + 16;
            this.m_btnDelete.Location = new Point(controlPosX, controlPosY);
            #endregion

            this.BackColor = ColorTranslator.FromHtml("#212A39");
            Controls.Add(this.m_lblContext);
            Controls.Add(this.m_lblTitle);
            Controls.Add(this.m_btnCancel);
            Controls.Add(this.m_btnDelete);
            Controls.Add(this.m_pbIcon);
            this.CenterToScreen();
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "DlgDeleteCalibFile";
            this.ControlBox = false;
            this.TopMost = true;
            // Window round shape. 
            this.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, this.Width, this.Height, 5, 5));
        }
        #endregion


        #region Event handler

        /// <summary>
        /// Click event handler fot Delete btn
        /// Call DialogResult to close form right away
        /// </summary>
        private void M_btnDelete_MouseClick(object sender, MouseEventArgs e)
        {
            // The caller of ShowDialog receives OK for Delete, and Close then ends the form.
            this.DialogResult = DialogResult.OK;
            Close();
        }
        #endregion


        #region Paint
        /// <summary>
        /// Clears the whole surface with BackColor and draws the confirmation text where the hidden
        /// label sits; child controls paint themselves separately.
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

            fx = m_lblContext.Location.X;
            fy = m_lblContext.Location.Y;
            // The height, 60 / 2 + 4 = 34, goes into the rectangle, but DistributedDrawString
            // places text only by its X and Y.
            rect = new Rectangle(fx, fy, m_lblContext.Width, m_lblContext.Height / 2 + 4);
            // The sentence is split by hand, with "action." on the second line, because the
            // drawing routine never wraps. The trailing space makes Split return an empty last
            // word, which draws nothing.
            text = "Are you sure you want to delete the selected items? You can't undo this ";
            words = text.Split(' ');
            this.DistributedDrawString(e.Graphics, words, font, brush, rect);
            // The second line is 24 pixels lower, at Y 128.
            fy += 24;
            rect = new Rectangle(fx, fy, m_lblContext.Width, m_lblContext.Height / 2 + 4);
            text = "action.";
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
            // Works in two passes: it measures every word, then draws them left to right from
            // layoutRect.X on a single line at layoutRect.Y.
            var sizes = new SizeF[text.Length];
            // NoClip keeps glyphs drawn even past their measured box; this field is shared and set
            // again on each call.
            m_drawFormat.FormatFlags = StringFormatFlags.NoClip;

            for (int i = 0; i < text.Length; i++)
            {
                sizes[i] = g.MeasureString(text[i], font);
            }
            // Each word moves the pen by its measured width minus one pixel. Split removed the
            // spaces, so the gap between words is the padding MeasureString adds to each width.
            // Example: "delete" measured at 38.2 puts the next word 37.2 pixels further right.
            var width = (float)(-1);
            float x = layoutRect.X;
            for (int i = 0; i < text.Length; i++)
            {
                g.DrawString(text[i], font, brush, x, layoutRect.Y, m_drawFormat);
                x += sizes[i].Width + width;
            }
        }
        #endregion

        #region  Control events
        /// <summary>
        /// Click event handler fot Cancel btn
        /// </summary>
        private void M_btnCancel_MouseClick(object sender, MouseEventArgs e)
        {
            // The caller of ShowDialog receives Cancel, and Close then ends the form.
            this.DialogResult = DialogResult.Cancel;
            Close();
        }
        #endregion
    }
}
