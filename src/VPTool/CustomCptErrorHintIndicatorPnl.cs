/*
 * Draws a fixed two-line calibration hint on a rounded, dark panel next to a warning icon. The
 * constructor builds a hidden label and the icon, sizes the panel and clips it to a rounded
 * region. OnPaint then draws the hint word by word through DistributedDrawString, starting at the
 * hidden label's location. The public properties write through to that label and repaint, so
 * PtLocation moves the painted text while SContent only changes the hidden label's text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace VPTool
{
    public class CustomCptErrorHintIndicatorPnl : Panel
    {
        private string sContent;
        private Font font;
        private Point ptLocation = new Point();
        private Size sizelbl = new Size();
        private StringFormat m_drawFormat = new StringFormat();
        private System.ComponentModel.IContainer components = null;

        public Label m_lblContent;
        public PictureBox m_pbExclamation;

        /// <summary>
        /// GDI call that returns a region handle for a rectangle with rounded corners; the last two
        /// arguments give the width and height of the corner ellipse.
        /// </summary>
        [DllImport("Gdi32.dll")]
        private static extern IntPtr CreateRoundRectRgn(
                    int nLeftRect,     // x-coordinate of upper-left corner
                    int nTopRect,      // y-coordinate of upper-left corner
                    int nRightRect,    // x-coordinate of lower-right corner
                    int nBottomRect,   // y-coordinate of lower-right corner
                    int nWidthEllipse, // width of ellipse
                    int nHeightEillipse);
        public CustomCptErrorHintIndicatorPnl()
        {
            InitializeComponent();
            m_pbExclamation.Size = new Size(25, 25);
            m_pbExclamation.Location = new Point(16, 25);
            m_pbExclamation.SizeMode = PictureBoxSizeMode.StretchImage;
            m_lblContent.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
            // The label uses the first family of the private font collection at 14 pixels, but the
            // painted text uses the third family at 24 pixels, so this font only affects the
            // hidden label's size.
            m_lblContent.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14f, GraphicsUnit.Pixel);
            // Places the label 8 pixels right of the icon: 16 + 25 + 8 = 49 on the x axis. OnPaint
            // starts both painted lines from this point.
            m_lblContent.Location = new Point(m_pbExclamation.Location.X + m_pbExclamation.Width + 8, 8);
            m_lblContent.TextAlign = ContentAlignment.TopLeft;
            m_lblContent.AutoSize = true;
            // The label stays hidden; it only holds text and a position that OnPaint reads.
            m_lblContent.Visible = false;
            this.ClientSize = new Size(540, 80);
            this.BackColor = ColorTranslator.FromHtml("#2A3649");
            // Clips the panel to a rounded rectangle of its current size with 5-pixel corner
            // ellipses; it comes after the ClientSize assignment so the region matches the final
            // size.
            this.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, this.Width, this.Height, 5, 5));
        }
        /// <summary>
        /// Stores the text and copies it to the hidden label; the painted words are fixed in
        /// OnPaint, so this value does not change what is drawn.
        /// </summary>
        public string SContent
        {
            get { return sContent; }
            set
            {
                sContent = value;
                m_lblContent.Text = value;
                this.Invalidate();
            }
        }
        public Font Font1
        {
            get { return font; }
            set
            {
                font = value;
                m_lblContent.Font = value;
                this.Invalidate();
            }
        }
        /// <summary>
        /// Moving the label also moves where OnPaint starts drawing, since both painted lines are
        /// placed from m_lblContent.Location.
        /// </summary>
        public Point PtLocation
        {
            get { return ptLocation; }
            set
            {
                ptLocation = value;
                m_lblContent.Location = value;
                this.Invalidate();
            }
        }
        public Size Sizelbl
        {
            get { return sizelbl; }
            set
            {
                sizelbl = value;
                m_lblContent.Size = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Redraws the whole surface: it clears to the background colour, draws the first line at
        /// the label's position and the second 30 pixels lower. The rectangle width is the panel
        /// width minus 37, but only its X and Y reach the drawing code.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Font font = new Font(CsFont.PrivateFont.pfc.Families[2], 24f, GraphicsUnit.Pixel);
            int nX, nY;
            string strC = "";
            string[] Strings = new string[] { };
            Brush onlyBrush = new SolidBrush(ColorTranslator.FromHtml("#B6C3D6"));
            Rectangle rectangle = new Rectangle();
            StringFormat format = new StringFormat();
            format.FormatFlags = StringFormatFlags.NoWrap;
            format.Trimming = StringTrimming.EllipsisCharacter;
            format.LineAlignment = StringAlignment.Center;
            e.Graphics.Clear(this.BackColor);           

            nX = m_lblContent.Location.X;
            nY = m_lblContent.Location.Y;
            rectangle = new Rectangle(nX, nY, this.Width - 25 - 12, 40);
            strC = "Make sure the calibration board is fully in the camera's field of view.";
            Strings = new string[] { "Make", "sure", "the", "calibration", "board", "is", "fully", "in" };
            DistributedDrawString(e.Graphics, Strings, font, onlyBrush, rectangle);

            nX = m_lblContent.Location.X;
            nY = m_lblContent.Location.Y + 30;
            rectangle = new Rectangle(nX, nY, this.Width - 25 - 12, 40);
            Strings = new string[] { "the", "camera's", "field", "of", "view." };
            DistributedDrawString(e.Graphics, Strings, font, onlyBrush, rectangle);
        }
        /// <summary>
        /// Lays words out left to right on one line. Every word is measured first, then drawn at x,
        /// and x advances by the measured width minus one pixel. No space character is drawn, so
        /// the gap comes from the extra width MeasureString reports. Example: words measuring 40
        /// and 30 pixels from x = 49 are drawn at 49 and 88. Only the rectangle's X and Y are used,
        /// NoClip lets glyphs extend past it, and an empty array draws nothing.
        /// </summary>
        private void DistributedDrawString(
            Graphics g,
            string[] text,
            Font font,
            Brush brush,
            Rectangle layoutRect)
        {
            SizeF[] widths = new SizeF[text.Length];
            m_drawFormat.FormatFlags = StringFormatFlags.NoClip;

            for (int i = 0; i < text.Length; i++)
                widths[i] = g.MeasureString(text[i], font);

            float space = -1.0f;

            float x = layoutRect.X;

            for (int i = 0; i < text.Length; i++)
            {
                g.DrawString(text[i], font, brush,
                    x, layoutRect.Y,
                    m_drawFormat);

                x += (widths[i].Width + space);
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Creates the label and icon and adds them to the panel; the constructor then overrides
        /// most of these positions, sizes and alignments.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblContent = new System.Windows.Forms.Label();
            this.m_pbExclamation = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // m_lblContent
            // 
            this.m_lblContent.Location = new System.Drawing.Point(12, 9);
            this.m_lblContent.Name = "m_lblContent";
            this.m_lblContent.Size = new System.Drawing.Size(142, 47);
            this.m_lblContent.TabIndex = 0;
            this.m_lblContent.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.m_lblContent.UseCompatibleTextRendering = true;
            // 
            // m_pbExclamation
            // 
            this.m_pbExclamation.Location = new System.Drawing.Point(12, 9);
            this.m_pbExclamation.Image = global::VPTool.Properties.Resources.yellowWarning;
            this.m_pbExclamation.Name = "m_pbExclamation";
            this.m_pbExclamation.Size = new System.Drawing.Size(142, 47);
            this.m_pbExclamation.TabIndex = 1;
            
            this.Controls.Add(this.m_lblContent);
            this.Controls.Add(this.m_pbExclamation);
            this.Name = "CustomLabel";
            this.ResumeLayout(false);
        }
    }
}
