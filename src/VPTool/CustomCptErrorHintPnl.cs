/*
 * Shows a calibration or connection hint on a rounded, dark panel whose size and wording depend on
 * two values held by Program.m_ctrl: the current port id and, when the port id matches none of the
 * first four checks, the error state. OnResize picks the client size for that state and re-clips
 * the rounded region. OnPaint sets the same size again, draws the matching message line by line
 * with DistributedDrawString, and logs the message text through FormatLine. A hidden label
 * supplies the initial height and, in some branches, the layout rectangle; the public properties
 * write through to it and request a repaint.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace VPTool
{
    public class CustomCptErrorHintPnl : Panel
    {
        private string sContent;
        private Font font;
        private Point ptLocation = new Point();
        private Size sizelbl = new Size();
        private StringFormat m_drawFormat = new StringFormat();
        private bool m_bEnableVisible = false;
        private DateTime m_dtVisible;
        private Timer m_tmrVisible;
        private System.ComponentModel.IContainer components = null;

        public Label m_lblContent;

        /// <summary>
        /// GDI call that returns a region handle for a rounded rectangle; the last two arguments
        /// are the corner ellipse's width and height.
        /// </summary>
        [DllImport("Gdi32.dll")]
        private static extern IntPtr CreateRoundRectRgn(
                    int nLeftRect,     // x-coordinate of upper-left corner
                    int nTopRect,      // y-coordinate of upper-left corner
                    int nRightRect,    // x-coordinate of lower-right corner
                    int nBottomRect,   // y-coordinate of lower-right corner
                    int nWidthEllipse, // width of ellipse
                    int nHeightEillipse);

        /// <summary>
        /// nW is the panel width in pixels. The label's width is capped at nW - 32 so that,
        /// starting at x = 16, it keeps a 16-pixel margin on both sides; for example nW = 540 gives
        /// a 508-pixel cap.
        /// </summary>
        public CustomCptErrorHintPnl(int nW)
        {
            InitializeComponent();
            m_lblContent.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
            m_lblContent.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14f, GraphicsUnit.Pixel);
            m_lblContent.Location = new Point(16, 8);
            // A MaximumSize height of 0 leaves the height unlimited, so the auto-sized label wraps
            // to more lines instead of growing wider than the cap.
            m_lblContent.MaximumSize = new Size(nW - 32, 0);
            m_lblContent.TextAlign = ContentAlignment.TopLeft;
            m_lblContent.AutoSize = true;
            m_lblContent.Visible = false;
            // The panel height is the label's height at this point plus 8; OnResize and OnPaint
            // later replace it with fixed sizes chosen by state.
            this.ClientSize = new Size(nW, m_lblContent.Height + 8);
            this.BackColor = ColorTranslator.FromHtml("#2A3649");
            // Rounded clip with 5-pixel corner ellipses; it is built after ClientSize is set so it
            // covers the final size.
            this.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, this.Width, this.Height, 5, 5));
        }
        /// <summary>
        /// Timer handler that only requests a repaint, so OnPaint re-reads the controller state and
        /// redraws the matching message.
        /// </summary>
        private void M_tmrVisible_Tick(object sender, EventArgs e)
        {
            this.Invalidate();
        }
        /// <summary>
        /// Stores the text and copies it to the hidden label; OnPaint draws fixed wording, so the
        /// value only affects the label's auto-sized dimensions.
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
        /// Moves the hidden label only; OnPaint uses fixed start points, so the painted text does
        /// not move.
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
        /// <summary>
        /// Resizing the label changes the rectangles that the port-id branches of OnPaint build
        /// from m_lblContent.Width and Height, though DistributedDrawString takes only their X and
        /// Y.
        /// </summary>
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
        /// Records the moment the panel becomes visible and raises m_bEnableVisible; hiding the
        /// panel leaves both values as they were.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            if (Visible)
            {
                m_dtVisible = DateTime.Now;
                m_bEnableVisible = true;
            }
        }

        /// <summary>
        /// Picks the client size from the controller state. The four port-id checks come first, and
        /// only other port ids fall through to the error-state switch. The region is rebuilt
        /// afterwards so the rounded clip matches the new size; an error state with no case keeps
        /// the current size but still rebuilds the region.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (Program.m_ctrl.m_enCurrentPortId == enPortId.NoCam)
            {
                ClientSize = new Size(530, 168);
            }
            else if (Program.m_ctrl.m_enCurrentPortId == enPortId.NoChart)
            {
                ClientSize = new Size(550, 192);
            }
            else if (Program.m_ctrl.m_enCurrentPortId == enPortId.None)
            {
                ClientSize = new Size(530, 168);
            }
            else if (Program.m_ctrl.m_enCurrentPortId == enPortId.Port012)
            {
                ClientSize = new Size(540, 80);
            }
            else
            {
                // Every size here matches the one OnPaint sets for the same state, so a repaint
                // does not change the size again.
                switch (Program.m_ctrl.m_enErrorState)
                {
                    case enErrorFailed.DetectFrame:
                        ClientSize = new Size(540, 80);
                        break;
                    case enErrorFailed.CannotFindChessPoints:
                        ClientSize = new Size(540, 80);
                        break;
                    case enErrorFailed.NotFulFill:
                        ClientSize = new Size(550, 80);
                        break;
                    case enErrorFailed.TooDark:
                        ClientSize = new Size(520, 80);
                        break;
                    case enErrorFailed.TooBright:
                        ClientSize = new Size(530, 80);
                        break;
                    case enErrorFailed.Blurry:
                        ClientSize = new Size(540, 80);
                        break;
                    case enErrorFailed.Unstable:
                        ClientSize = new Size(510, 108);
                        break;
                    case enErrorFailed.SaveFailed:
                        ClientSize = new Size(480, 48);
                        break;
                    case enErrorFailed.None:
                        ClientSize = new Size(540, 48);
                        break;
                }
            }
            // Setting ClientSize above can raise Resize again; because the size depends only on
            // the two state values, the nested pass picks the same size.
            this.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, this.Width, this.Height, 5, 5));
        }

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
            // The port-id branches draw every line themselves and build their rectangles from the
            // hidden label's size; only X and Y matter to the drawing code.
            if (Program.m_ctrl.m_enCurrentPortId == enPortId.NoCam)
            {
                this.ClientSize = new Size(530, 168);
                nX = 16;
                nY = 8;
                rectangle = new Rectangle(nX, nY, m_lblContent.Width, m_lblContent.Height/3 + 4);
                strC = "Make sure there are no obstacles between";
                // Each line is split on spaces into the word array that DistributedDrawString
                // places one word at a time.
                Strings = strC.Split(' ');
                DistributedDrawString(e.Graphics, strC.Split(' '), font, onlyBrush, rectangle);

                // Each further line starts 30 pixels lower: y = 8, 38, 68, 98 and 128 for the five
                // lines of this message, inside a 168-pixel-high panel.
                nY += 30;
                rectangle = new Rectangle(nX, nY, m_lblContent.Width, m_lblContent.Height / 3 + 4);
                strC = "the base stations and the tracker attached to";
                Strings = strC.Split(' ');
                DistributedDrawString(e.Graphics, strC.Split(' '), font, onlyBrush, rectangle);

                nY += 30;
                rectangle = new Rectangle(nX, nY, m_lblContent.Width, m_lblContent.Height / 3 + 4);
                strC = "the camera. If the connection is not restored";
                Strings = strC.Split(' ');
                DistributedDrawString(e.Graphics, strC.Split(' '), font, onlyBrush, rectangle);

                nY += 30;
                rectangle = new Rectangle(nX, nY, m_lblContent.Width, m_lblContent.Height / 3 + 4);
                strC = "after one minute, disconnect and reconnect";
                Strings = strC.Split(' ');
                DistributedDrawString(e.Graphics, strC.Split(' '), font, onlyBrush, rectangle);

                nY += 30;
                rectangle = new Rectangle(nX, nY, m_lblContent.Width, m_lblContent.Height / 3 + 4);
                strC = "the cable connected to Ethernet port 1.";
                Strings = strC.Split(' ');
                DistributedDrawString(e.Graphics, strC.Split(' '), font, onlyBrush, rectangle);
            }
            else if (Program.m_ctrl.m_enCurrentPortId == enPortId.NoChart)
            {
                // This message has six lines, the last starting at y = 158, so the panel is 192
                // pixels high.
                this.ClientSize = new Size(550, 192);
                nX = 16;
                nY = 8;
                rectangle = new Rectangle(nX, nY, m_lblContent.Width, m_lblContent.Height / 3 + 4);
                strC = "Make sure there are no obstacles between";
                Strings = strC.Split(' ');
                DistributedDrawString(e.Graphics, strC.Split(' '), font, onlyBrush, rectangle);

                nY += 30;
                rectangle = new Rectangle(nX, nY, m_lblContent.Width, m_lblContent.Height / 3 + 4);
                strC = "the base stations and tracker attached to the";
                Strings = strC.Split(' ');
                DistributedDrawString(e.Graphics, strC.Split(' '), font, onlyBrush, rectangle);

                nY += 30;
                rectangle = new Rectangle(nX, nY, m_lblContent.Width, m_lblContent.Height / 3 + 4);
                strC = "calibration board. If the connection is not";
                Strings = strC.Split(' ');
                DistributedDrawString(e.Graphics, strC.Split(' '), font, onlyBrush, rectangle);

                nY += 30;
                rectangle = new Rectangle(nX, nY, m_lblContent.Width, m_lblContent.Height / 3 + 4);
                strC = "restored after one minute, disconnect and";
                Strings = strC.Split(' ');
                DistributedDrawString(e.Graphics, strC.Split(' '), font, onlyBrush, rectangle);

                nY += 30;
                rectangle = new Rectangle(nX, nY, m_lblContent.Width, m_lblContent.Height / 3 + 4);
                strC = "reconnect the cable connected to Ethernet";
                Strings = strC.Split(' ');
                DistributedDrawString(e.Graphics, strC.Split(' '), font, onlyBrush, rectangle);

                nY += 30;
                rectangle = new Rectangle(nX, nY, m_lblContent.Width, m_lblContent.Height / 3 + 4);
                strC = "port 3.";
                Strings = strC.Split(' ');
                DistributedDrawString(e.Graphics, strC.Split(' '), font, onlyBrush, rectangle);
            }
            else if (Program.m_ctrl.m_enCurrentPortId == enPortId.None)
            {
                this.ClientSize = new Size(530, 168);
                nX = 16;
                nY = 8;
                // This branch divides the label height by 4 rather than 3; the rectangle's height
                // does not reach the drawing code either way.
                rectangle = new Rectangle(nX, nY, m_lblContent.Width, m_lblContent.Height / 4 + 4);
                strC = "Make sure there are no obstacles between";
                Strings = strC.Split(' ');
                DistributedDrawString(e.Graphics, strC.Split(' '), font, onlyBrush, rectangle);

                nY += 30;
                rectangle = new Rectangle(nX, nY, m_lblContent.Width, m_lblContent.Height / 4 + 4);
                strC = "the base stations and the tracker attached";
                Strings = strC.Split(' ');
                DistributedDrawString(e.Graphics, strC.Split(' '), font, onlyBrush, rectangle);

                nY += 30;
                rectangle = new Rectangle(nX, nY, m_lblContent.Width, m_lblContent.Height / 4 + 4);
                strC = "to the camera and calibration board. If the";
                Strings = strC.Split(' ');
                DistributedDrawString(e.Graphics, strC.Split(' '), font, onlyBrush, rectangle);

                nY += 30;
                rectangle = new Rectangle(nX, nY, m_lblContent.Width, m_lblContent.Height / 4 + 4);
                strC = "connection is not restored after one minute,";
                Strings = strC.Split(' ');
                DistributedDrawString(e.Graphics, strC.Split(' '), font, onlyBrush, rectangle);

                nY += 30;
                rectangle = new Rectangle(nX, nY, m_lblContent.Width, m_lblContent.Height / 4 + 4);
                strC = "disconnect and reconnect the cable.";
                Strings = strC.Split(' ');
                DistributedDrawString(e.Graphics, strC.Split(' '), font, onlyBrush, rectangle);
            }
            else if (Program.m_ctrl.m_enCurrentPortId == enPortId.Port012)
            {
                this.ClientSize = new Size(540, 80);
                nX = 16;
                nY = 8;
                rectangle = new Rectangle(nX, nY, m_lblContent.Width, m_lblContent.Height / 4 + 4);
                // The words come from literal arrays rather than a split string, so strC keeps its
                // initial value and that is what gets logged for this state.
                Strings = new string[] { "Three", "trackers", "have", "been", "detected.", "Please" };
                DistributedDrawString(e.Graphics, Strings, font, onlyBrush, rectangle);

                nY += 30;
                rectangle = new Rectangle(nX, nY, m_lblContent.Width, m_lblContent.Height / 4 + 4);
                Strings = new string[] { "remove", "one", "to", "continue", "with", "calibration." };
                DistributedDrawString(e.Graphics, Strings, font, onlyBrush, rectangle);
            }
            else
            {
                // Each case sets the size and draws all but its last line; the last line's words
                // are left in Strings and its position in rectangle for the shared call after the
                // switch. If the state matches no case, Strings stays empty and that call draws
                // nothing.
                switch (Program.m_ctrl.m_enErrorState)
                {
                    case enErrorFailed.DetectFrame:
                        this.ClientSize = new Size(540, 80);
                        nX = 16;
                        nY = 8;
                        // The 48 x 16 rectangle only supplies the start point 16, 8; its size is
                        // not used by the drawing code.
                        rectangle = new Rectangle(nX, nY, 48, 16);
                        strC = "Aim the camera toward the calibration board.";
                        Strings = new string[] { "Aim", "the", "camera", "toward", "the", "calibration", "board." };
                        break;
                    case enErrorFailed.CannotFindChessPoints:
                        this.ClientSize = new Size(540, 80);
                        nX = 16;
                        nY = 8;
                        rectangle = new Rectangle(nX, nY, 48, 16);
                        strC = "Make sure the calibration board is in the field";
                        Strings = strC.Split(' ');
                        DistributedDrawString(e.Graphics, strC.Split(' '), font, onlyBrush, rectangle);

                        nY += 30;
                        rectangle = new Rectangle(nX, nY, 48, 16);
                        strC = "of view and that the image is in focus.";
                        Strings = strC.Split(' ');
                        break;
                    case enErrorFailed.NotFulFill:
                        this.ClientSize = new Size(550, 80);
                        nX = 16;
                        nY = 8;
                        rectangle = new Rectangle(nX, nY, 48, 16);
                        // strC is not set in this case, so the log keeps the initial value while
                        // the drawn words come from these arrays.
                        Strings = new string[] { "Make", "sure", "at", "least", "50%", "of", "the", "board", "and", "the" };
                        DistributedDrawString(e.Graphics, Strings, font, onlyBrush, rectangle);

                        nY += 30;
                        rectangle = new Rectangle(nX, nY, 48, 16);
                        Strings = new string[] { "frame", "are", "overlap." };
                        break;
                    case enErrorFailed.TooDark:
                        this.ClientSize = new Size(520, 80);
                        nX = 16;
                        nY = 8;
                        rectangle = new Rectangle(nX, nY, 48, 16);
                        strC = "Increase the brightness of the environment,";
                        Strings = strC.Split(' ');
                        DistributedDrawString(e.Graphics, strC.Split(' '), font, onlyBrush, rectangle);

                        nY += 30;
                        rectangle = new Rectangle(nX, nY, 48, 16);
                        strC = "or increase the camera ISO.";
                        Strings = strC.Split(' ');
                        break;
                    case enErrorFailed.TooBright:
                        this.ClientSize = new Size(530, 80);
                        nX = 16;
                        nY = 8;
                        rectangle = new Rectangle(nX, nY, 48, 16);
                        strC = "Reduce the aperture size, the brightness of";
                        Strings = strC.Split(' ');
                        DistributedDrawString(e.Graphics, strC.Split(' '), font, onlyBrush, rectangle);

                        nY += 30;
                        rectangle = new Rectangle(nX, nY, 48, 16);
                        strC = "the environment, or the camera ISO.";
                        Strings = strC.Split(' ');
                        break;
                    case enErrorFailed.Blurry:
                        this.ClientSize = new Size(540, 80);
                        nX = 16;
                        nY = 8;
                        rectangle = new Rectangle(nX, nY, 48, 16);
                        strC = "Adjust the camera focus manually so that the";
                        Strings = strC.Split(' ');
                        DistributedDrawString(e.Graphics, strC.Split(' '), font, onlyBrush, rectangle);

                        nY += 30;
                        rectangle = new Rectangle(nX, nY, 48, 16);
                        strC = "calibration board is in focus.";
                        Strings = strC.Split(' ');
                        break;
                    case enErrorFailed.Unstable:
                        this.ClientSize = new Size(510, 108);
                        // This message starts at x = 8 instead of 16 and uses three lines at y =
                        // 8, 38 and 68 inside a 108-pixel-high panel.
                        nX = 8;
                        nY = 8;
                        rectangle = new Rectangle(nX, nY, 48, 16);
                        strC = "Make sure the camera and calibration";
                        Strings = strC.Split(' ');
                        DistributedDrawString(e.Graphics, strC.Split(' '), font, onlyBrush, rectangle);

                        nY += 30;
                        rectangle = new Rectangle(nX, nY, 48, 16);
                        strC = "board are stable and secure to prevent any";
                        Strings = strC.Split(' ');
                        DistributedDrawString(e.Graphics, strC.Split(' '), font, onlyBrush, rectangle);

                        nY += 30;
                        rectangle = new Rectangle(nX, nY, 48, 16);
                        strC = "unintended rotation during calibration.";
                        Strings = strC.Split(' ');
                        break;
                    case enErrorFailed.SaveFailed:
                        this.ClientSize = new Size(480, 48);
                        nX = 16;
                        nY = 8;
                        rectangle = new Rectangle(nX, nY, 48, 16);
                        strC = "Save failed. Please do not open the file.";
                        Strings = new string[] { "Save", "failed.", "Please", "do", "not", "open", "the", "file.", };
                        break;
                    case enErrorFailed.None:
                        this.ClientSize = new Size(540, 48);
                        nX = 8;
                        nY = 8;
                        rectangle = new Rectangle(nX, nY, 48, 16);
                        strC = "Keep the camera and calibration board stable.";
                        Strings = new string[] { "Keep", "the", "camera", "and", "calibration", "board", "stable." };
                        break;
                }
                // Draws the line each case left in Strings, at the start point each case left in
                // rectangle.
                DistributedDrawString(e.Graphics, Strings, font, onlyBrush, rectangle);
            }
            // Logs the message text under the ErrorHintOnPaint tag on every paint; for multi-line
            // messages strC holds only the last line assigned to it.
            Program.m_ctrl.FormatLine("ErrorHintOnPaint", strC);
        }

        /// <summary>
        /// Same layout as the indicator panel: all words are measured first, then drawn at x on the
        /// rectangle's Y, with x advancing by each measured width minus one pixel. Example: words
        /// of 50 and 20 pixels from x = 16 land at 16 and 65. The rectangle's width and height are
        /// ignored, and NoClip lets glyphs extend past it.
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
        /// <summary>
        /// Disposes the designer container only on an explicit dispose with a non-null container,
        /// then lets the base panel release its own resources.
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
        /// Creates the label and adds it to the panel; the constructor replaces the label's
        /// position and alignment and the 166 x 129 client size set here.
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
            this.ClientSize = new System.Drawing.Size(166, 129);
            this.Controls.Add(this.m_lblContent);
            this.Name = "CustomLabel";
            this.ResumeLayout(false);
        }
    }
}
