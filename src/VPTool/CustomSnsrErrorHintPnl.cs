/*
 * Draws a fixed prompt asking for the camera's sensor size, on a dark panel with rounded corners.
 * Like the error hint window, it keeps a hidden label, here fixed at 520 by 45, whose height sets
 * the panel's ClientSize and whose size sets the drawing rectangle. OnPaint splits the sentence on
 * spaces and DistributedDrawString places the words one by one in a 24 px font. The setters update
 * the label and invalidate the panel, but the painted sentence does not change.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Security.Cryptography;

namespace VPTool
{
    public class CustomSnsrErrorHintPnl : Panel
    {
        private string sContent;
        private Font font;
        
        private Point ptLocation = new Point();
        private Size sizelbl = new Size();

        public System.Windows.Forms.Label m_lblContent;
        private System.ComponentModel.IContainer components = null;

        [DllImport("Gdi32.dll")]
        private static extern IntPtr CreateRoundRectRgn(
        int nLeftRect,
        int nTopRect,
        int nRightRect,
        int nBottomRect,
        int nWidthEllipse,
        int nHeightEillipse
        );

        /// <summary>
        /// Shared by every DistributedDrawString call, which sets NoClip on it before drawing.
        /// </summary>
        StringFormat m_drawFormat = new StringFormat();

        /// <summary>
        /// With the label fixed at 520 by 45, the client area becomes 529 by 53, and the rounded
        /// region is cut from that size.
        /// </summary>
        public CustomSnsrErrorHintPnl()
        {
            this.InitializeComponent();
            this.m_lblContent.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
            this.m_lblContent.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            this.m_lblContent.Location = new Point(16, 8);
            this.m_lblContent.TextAlign = ContentAlignment.TopLeft;
            this.m_lblContent.Size = new Size(520, 45);
            this.m_lblContent.Visible = false;
            ClientSize = new Size(529, this.m_lblContent.Height + 8);

            this.BackColor = ColorTranslator.FromHtml("#2A3649");
            this.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, Width, Height, 5, 5));
            
        }

        /// <summary>
        /// Setting text changes only the hidden label; the painted sentence is fixed in OnPaint.
        /// </summary>
        public string SContent
        {
            set
            {
                sContent = value;
                this.m_lblContent.Text = value;
                this.Invalidate();
            }
            get
            {
                return sContent;
            }
        }

        public Font Font1
        {
            set
            {
                font = value;
                this.m_lblContent.Font = value;
                this.Invalidate();
            }
            get
            {
                return font;
            }
        }

        #region Location

        /// <summary>
        /// OnPaint starts drawing at a fixed (16,8), so moving the label does not move the painted
        /// text.
        /// </summary>
        public Point PtLocation
        {
            set
            {
                ptLocation = value;
                this.m_lblContent.Location = value;

                Invalidate();
            }

            get
            {
                return ptLocation;
            }
        }
        #endregion

        #region Size
        public Size Sizelbl
        {
            set
            {
                sizelbl = value;
                this.m_lblContent.Size = value;
                Invalidate();
            }

            get
            {
                return sizelbl;
            }
        }
        #endregion




        protected override void OnVisibleChanged(EventArgs e)
        {

        }


        /// <summary>
        /// Rebuilds the rounded clip region so it matches the panel's new size.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            this.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, Width, Height, 5, 5));
        }


        protected override void OnPaint(PaintEventArgs e)
        {
            int nDrawX, nDrawY;
            // Uses the third family of the collection at 24 px, larger than the label's 14 px
            // font.
            Font font = new Font(CsFont.PrivateFont.pfc.Families[2], 24, GraphicsUnit.Pixel);
            string text = "";
            string[] arrLine = new string[0];

            Brush brush = new SolidBrush(ColorTranslator.FromHtml("#B6C3D6"));
            StringFormat stringFormat = new StringFormat();
            stringFormat.FormatFlags = StringFormatFlags.NoWrap;
            stringFormat.Trimming = StringTrimming.EllipsisCharacter;
            stringFormat.LineAlignment = StringAlignment.Center;
            Rectangle layoutRectangle = new Rectangle();
            e.Graphics.Clear(BackColor);
            nDrawX = 16;
            nDrawY = 8;
            // Only X and Y of this rectangle are read; its height of 45 / 3 + 4 = 19 has no effect
            // on drawing.
            layoutRectangle = new Rectangle(nDrawX, nDrawY, this.m_lblContent.Width, this.m_lblContent.Height / 3 + 4);
            text = "Enter your camera's sensor size to continue.";
            // Splitting on single spaces gives the seven words, which are drawn back to back.
            arrLine = text.Split(' ');
            DistributedDrawString(e.Graphics, arrLine, font, brush, layoutRectangle);
        }



        /// <summary>
        /// Same word-by-word drawing as the error hint window, but each advance is tightened and
        /// the shared NoClip format is passed to DrawString.
        /// </summary>
        private void DistributedDrawString(Graphics g, string[] text,
            Font font, Brush brush, Rectangle layoutRect)
        {
            SizeF[] drawWordSize = new SizeF[text.Length];
            m_drawFormat.FormatFlags = StringFormatFlags.NoClip;

            for (int i = 0; i < text.Length; i++)
            {
                drawWordSize[i] = g.MeasureString(text[i], font);
            }

            // Each advance is the measured width minus 1 px; for example, a word measured at 40.5
            // px puts the next word 39.5 px further right.
            float nRowSpace = -1;

            float x0 = layoutRect.X;

            for (int i = 0; i < text.Length; i++)
            {
                g.DrawString(text[i], font, brush, x0, layoutRect.Y, m_drawFormat);
                x0 += drawWordSize[i].Width + nRowSpace;
            }
        }

        /// <summary>
        /// Disposes the components container when disposing, then the base panel.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style setup; the constructor replaces this label location, size and alignment
        /// and the client size.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblContent = new System.Windows.Forms.Label();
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
            // CustomSnsrErrorHintPnl
            // 
            this.ClientSize = new System.Drawing.Size(166, 129);
            this.Controls.Add(this.m_lblContent);
            this.Name = "CustomLabel";
            this.ResumeLayout(false);
        }
    }
}
