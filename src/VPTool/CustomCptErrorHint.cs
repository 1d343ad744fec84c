/*
 * Shows a dark window with rounded corners that paints one of several fixed error messages and
 * hides itself about eight seconds after it becomes visible. The message is chosen from
 * Program.m_ctrl's current port id and error state. A hidden, auto-sizing label is used only as a
 * layout gauge: its text, font, location and size decide the window's ClientSize and where each
 * line of words starts. OnPaint picks the message, resizes the window and passes each line as an
 * array of words to DistributedDrawString, which draws the words one after another. A 500 ms timer
 * started in the constructor works with OnVisibleChanged: the handler stamps the show time and
 * arms the flag that the timer checks.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Security.Cryptography;

namespace VPTool
{
    public class CustomCptErrorHint : Form
    {
        /// <summary>
        /// Backing value returned by the SContent getter; the label's Text, not this field, is what
        /// changes the layout.
        /// </summary>
        private string sContent;
        private Font font;
        /// <summary>
        /// Set by OnVisibleChanged when the window is shown and cleared by the timer once it hides
        /// the window, so the countdown only acts while this is true.
        /// </summary>
        private bool m_bEnableVisible = false;

        /// <summary>
        /// Changes only through the PtLocation setter, so its getter returns (0,0) until set, even
        /// though the constructor places the label at (16,8).
        /// </summary>
        private Point ptLocation = new Point();
        /// <summary>
        /// Changes only through the Sizelbl setter; it does not follow the label's auto-sized
        /// dimensions.
        /// </summary>
        private Size sizelbl = new Size();

        private System.Windows.Forms.Timer m_tmrVisible;
        /// <summary>
        /// Kept invisible; OnPaint reads only its Width, Height and Location, and never draws its
        /// Text.
        /// </summary>
        public System.Windows.Forms.Label m_lblContent;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Win32 GDI call that builds a rectangle region with rounded corners; every call here
        /// passes a 5 by 5 corner ellipse to clip the window to that shape.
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

        /// <summary>
        /// nW caps the label's width at nW - 32 with no height cap, so AutoSize wraps the label
        /// text at that width and grows it downward; for example, nW = 400 wraps at 368 px.
        /// </summary>
        public CustomCptErrorHint(int nW)
        {
            this.InitializeComponent();
            this.m_lblContent.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
            this.m_lblContent.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            // Replaces the designer location (12,9); every draw offset in OnPaint is measured from
            // this point.
            this.m_lblContent.Location = new Point(16, 8);
            this.m_lblContent.MaximumSize = new Size(nW - 32, 0);
            this.m_lblContent.TextAlign = ContentAlignment.TopLeft;
            this.m_lblContent.AutoSize = true;
            // With AutoSize on and TopLeft alignment the label still measures its text even though
            // it is hidden.
            this.m_lblContent.Visible = false;

            // Starting size is the label plus 8 px each way; OnPaint later replaces it with a size
            // for each message.
            ClientSize = new Size(this.m_lblContent.Width + 8, this.m_lblContent.Height + 8);

            this.BackColor = ColorTranslator.FromHtml("#2A3649");
            // Built from the current Width and Height; OnResize repeats this whenever the size
            // changes.
            this.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, Width, Height, 5, 5));

            this.m_tmrVisible = new System.Windows.Forms.Timer();
            this.m_tmrVisible.Tick += new EventHandler(M_tmrVisible_Tick);
            // Because ticks come every 500 ms, the window hides on the first tick more than 8 s
            // after showing, so between 8 and 8.5 s later.
            this.m_tmrVisible.Interval = 500;
            // Runs for the life of the form whether or not it is visible; the flag decides whether
            // a tick does anything.
            this.m_tmrVisible.Start();
        }

        /// <summary>
        /// Time of the most recent show; only meaningful while m_bEnableVisible is true.
        /// </summary>
        private DateTime m_dtVisible;

        private void M_tmrVisible_Tick(object sender, EventArgs e)
        {
            // Example: shown 0.3 s after a tick, the elapsed values seen at ticks are 0.2, 0.7,
            // ... 7.7, 8.2, so the window hides on the tick at 8.2 s.
            if (m_bEnableVisible && (DateTime.Now - m_dtVisible).TotalSeconds > 8)
            {
                // Hiding raises OnVisibleChanged, which acts only on showing, so clearing the flag
                // here is what stops later ticks from acting.
                Visible = false;
                m_bEnableVisible = false;
            }
        }

        /// <summary>
        /// Setting text resizes the auto-sized label and so changes ClientSize and the draw
        /// positions on the next paint; the painted words come from fixed arrays in OnPaint, not
        /// from this text.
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

        /// <summary>
        /// Changing the label font changes the label's auto size and so the window layout; the
        /// painted words keep OnPaint's own 16 px font.
        /// </summary>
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
        /// Every draw offset in OnPaint is computed from the label's Location, so moving the label
        /// shifts all painted lines.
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
        /// <summary>
        /// The label's Width and Height feed ClientSize and the draw rectangles, so this setter
        /// resizes the window on the next paint.
        /// </summary>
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




        /// <summary>
        /// Runs on both show and hide, but only a show sets the time and flag, so showing again
        /// restarts the eight-second countdown.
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
        /// Keeps the clip region matching the new size; without it, a window grown by OnPaint's
        /// ClientSize would stay clipped to the old rounded rectangle.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            this.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, Width, Height, 5, 5));
        }

        /// <summary>
        /// Chooses the message first by m_enCurrentPortId (NoCam, NoChart, None) and otherwise by
        /// m_enErrorState; each branch sizes the window relative to the label and then draws
        /// hand-split lines of words.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            int nDrawX, nDrawY;
            Font font = new Font(CsFont.PrivateFont.pfc.Families[0], 16, GraphicsUnit.Pixel);
            string text = "";
            string[] arrLine = new string[0];
            Brush brush = new SolidBrush(ColorTranslator.FromHtml("#B6C3D6"));
            StringFormat stringFormat = new StringFormat();
            stringFormat.FormatFlags = StringFormatFlags.NoWrap;
            stringFormat.Trimming = StringTrimming.EllipsisCharacter;
            stringFormat.LineAlignment = StringAlignment.Center;
            Rectangle layoutRectangle = new Rectangle();
            e.Graphics.Clear(BackColor);
            if (Program.m_ctrl.m_enCurrentPortId == enPortId.NoCam)
            {
                ClientSize = new Size(this.m_lblContent.Width + 16, this.m_lblContent.Height + 36);
                nDrawX = this.m_lblContent.Location.X - 4;
                nDrawY = this.m_lblContent.Location.Y - 4 + 2;

                layoutRectangle = new Rectangle(nDrawX, nDrawY, this.m_lblContent.Width, this.m_lblContent.Height / 3 + 4);
                text = "Can't find the tracker on the camera. Make";
                arrLine = new string[] { "Can't", "find", "the", "tracker", "on", "the", "camera.", "Make"};
                DistributedDrawString(e.Graphics, arrLine, font, brush, layoutRectangle);

                nDrawY += 20;
                layoutRectangle = new Rectangle(nDrawX, nDrawY, this.m_lblContent.Width, this.m_lblContent.Height / 3 + 4);
                text = "sure the tracker is in the field of view of the";
                arrLine = new string[] { "sure", "the", "tracker", "is", "in", "the", "field", "of", "view", "of", "the" };
                DistributedDrawString(e.Graphics, arrLine, font, brush, layoutRectangle);

                nDrawY += 20;
                layoutRectangle = new Rectangle(nDrawX, nDrawY, this.m_lblContent.Width, this.m_lblContent.Height / 3 + 4);
                text = "base station(s) and correctly mounted onto";
                arrLine = new string[] { "base", "station(s)", "and", "correctly", "mounted", "onto" };
                DistributedDrawString(e.Graphics, arrLine, font, brush, layoutRectangle);

                nDrawY += 20;
                layoutRectangle = new Rectangle(nDrawX, nDrawY, this.m_lblContent.Width, this.m_lblContent.Height / 3 + 4);
                text = "the camera.";
                arrLine = new string[] { "the", "camera." };
                DistributedDrawString(e.Graphics, arrLine, font, brush, layoutRectangle);
            }
            else if (Program.m_ctrl.m_enCurrentPortId == enPortId.NoChart)
            {
                ClientSize = new Size(this.m_lblContent.Width + 16, this.m_lblContent.Height + 36);
                nDrawX = this.m_lblContent.Location.X - 4;
                nDrawY = this.m_lblContent.Location.Y - 4 + 2;

                layoutRectangle = new Rectangle(nDrawX, nDrawY, this.m_lblContent.Width, this.m_lblContent.Height / 3 + 4);
                text = "Can't find the tracker on the calibration board.";
                arrLine = new string[] { "Can't", "find", "the", "tracker", "on", "the", "calibration"};
                DistributedDrawString(e.Graphics, arrLine, font, brush, layoutRectangle);

                nDrawY += 24;
                layoutRectangle = new Rectangle(nDrawX, nDrawY, this.m_lblContent.Width, this.m_lblContent.Height / 3 + 4);
                text = "Make sure the tracker is in the field of view";
                arrLine = new string[] { "board.", "Make", "sure", "the", "tracker", "is", "in", "the", "field"};
                DistributedDrawString(e.Graphics, arrLine, font, brush, layoutRectangle);

                nDrawY += 24;
                layoutRectangle = new Rectangle(nDrawX, nDrawY, this.m_lblContent.Width, this.m_lblContent.Height / 3 + 4);
                text = "of the base station(s) and correctly mounted";
                arrLine = new string[] { "of", "view", "of", "the", "base", "station(s)", "and", "correctly"};
                DistributedDrawString(e.Graphics, arrLine, font, brush, layoutRectangle);

                nDrawY += 24;
                layoutRectangle = new Rectangle(nDrawX, nDrawY, this.m_lblContent.Width, this.m_lblContent.Height / 3 + 4);
                text = "onto the calibration board.";
                arrLine = new string[] { "mounted", "onto", "the", "calibration", "board." };
                DistributedDrawString(e.Graphics, arrLine, font, brush, layoutRectangle);
            }
            else if (Program.m_ctrl.m_enCurrentPortId == enPortId.None)
            {
                ClientSize = new Size(this.m_lblContent.Width + 16, this.m_lblContent.Height + 36);
                nDrawX = this.m_lblContent.Location.X - 4;
                nDrawY = this.m_lblContent.Location.Y - 4 + 2;

                layoutRectangle = new Rectangle(nDrawX, nDrawY, this.m_lblContent.Width, this.m_lblContent.Height / 4 + 4);
                text = "Can't find the tracker on the camera and ";
                arrLine = new string[] { "Can't", "find", "the", "tracker", "on", "the", "camera", "and" };
                DistributedDrawString(e.Graphics, arrLine, font, brush, layoutRectangle);

                nDrawY += 24;
                layoutRectangle = new Rectangle(nDrawX, nDrawY, this.m_lblContent.Width, this.m_lblContent.Height / 4 + 4);
                text = "calibration board. Make sure the tracker is in ";
                arrLine = new string[] { "calibration", "board.", "Make", "sure", "the", "tracker", "is", "in" };
                DistributedDrawString(e.Graphics, arrLine, font, brush, layoutRectangle);

                nDrawY += 24;
                layoutRectangle = new Rectangle(nDrawX, nDrawY, this.m_lblContent.Width, this.m_lblContent.Height / 4 + 4);
                text = "the field of view of the base station(s) and";
                arrLine = new string[] { "the", "field", "of", "view", "of", "the", "base", "station(s)", "and" };
                DistributedDrawString(e.Graphics, arrLine, font, brush, layoutRectangle);

                nDrawY += 24;
                layoutRectangle = new Rectangle(nDrawX, nDrawY, this.m_lblContent.Width, this.m_lblContent.Height / 4 + 4);
                text = "correctly mounted onto the calibration board.";
                arrLine = new string[] { "correctly", "mounted", "onto", "the", "calibration", "board." };
                DistributedDrawString(e.Graphics, arrLine, font, brush, layoutRectangle);
            }
            else
            {
                // Each case only sets the size, start point and words, and the single call after
                // the switch draws them; a state with no case leaves the array empty, so nothing
                // is drawn and the size stays unchanged.
                switch (Program.m_ctrl.m_enErrorState)
                {
                    case enErrorFailed.CannotFindChessPoints:
                        // A value of 0 shows one short line; any other value shows two lines.
                        if (Program.m_ctrl.m_nSwitch == 0)
                        {
                            ClientSize = new Size(this.m_lblContent.Width + 16, this.m_lblContent.Height + 24);
                            nDrawX = this.m_lblContent.Location.X - 8;
                            nDrawY = this.m_lblContent.Location.Y + 4 + 2;
                            layoutRectangle = new Rectangle(nDrawX, nDrawY, this.m_lblContent.Width + 48, this.m_lblContent.Height);
                            text = "Aim the camera toward the calibration board.";
                            arrLine = new string[] { "Aim", "the", "camera", "toward", "the", "calibration", "board." };
                        }
                        else
                        {
                            ClientSize = new Size(this.m_lblContent.Width + 16, this.m_lblContent.Height + 36);
                            nDrawX = this.m_lblContent.Location.X - 8;
                            nDrawY = this.m_lblContent.Location.Y;
                            layoutRectangle = new Rectangle(nDrawX, nDrawY, this.m_lblContent.Width + 48, this.m_lblContent.Height);
                            text = "Can't find the calibration board. Make sure the";
                            arrLine = new string[] { "Can't", "find", "the", "calibration", "board.", "Make", "sure" };
                            // The first line is drawn here; the second line set below is drawn by
                            // the shared call after the switch.
                            DistributedDrawString(e.Graphics, arrLine, font, brush, layoutRectangle);

                            nDrawY += 24;
                            layoutRectangle = new Rectangle(nDrawX, nDrawY, this.m_lblContent.Width + 48, this.m_lblContent.Height);
                            text = "camera is aimed in the right direction.";
                            arrLine = new string[] { "the", "camera", "is", "aimed", "in", "the", "right", "direction." };
                        }
                        break;
                    case enErrorFailed.NotFulFill:
                        // Single-line messages get a window as wide as the label; shorter
                        // sentences start further right, at +28, +64 or +112 px from the label's
                        // X.
                        ClientSize = new Size(this.m_lblContent.Width, this.m_lblContent.Height + 28);
                        nDrawX = this.m_lblContent.Location.X + 28;
                        nDrawY = this.m_lblContent.Location.Y + 8;
                        layoutRectangle = new Rectangle(nDrawX, nDrawY, this.m_lblContent.Width + 48, this.m_lblContent.Height);
                        text = "Get closer to the calibration board.";
                        arrLine = new string[] { "Get", "closer", "to", "the", "calibration", "board." };
                        break;
                    case enErrorFailed.TooDark:
                        ClientSize = new Size(this.m_lblContent.Width, this.m_lblContent.Height + 28);
                        // Example: with the label at (16,8) the text starts at (80,16).
                        nDrawX = this.m_lblContent.Location.X + 64;
                        nDrawY = this.m_lblContent.Location.Y + 8;
                        layoutRectangle = new Rectangle(nDrawX, nDrawY, this.m_lblContent.Width + 48, this.m_lblContent.Height);
                        text = "The image is too dark.";
                        arrLine = new string[] { "The", "image", "is", "too", "dark." };
                        break;
                    case enErrorFailed.TooBright:
                        ClientSize = new Size(this.m_lblContent.Width, this.m_lblContent.Height + 28);
                        nDrawX = this.m_lblContent.Location.X + 64;
                        nDrawY = this.m_lblContent.Location.Y + 8;
                        layoutRectangle = new Rectangle(nDrawX, nDrawY, this.m_lblContent.Width + 48, this.m_lblContent.Height);
                        text = "The image is too bright.";
                        arrLine = new string[] { "The", "image", "is", "too", "bright." };
                        break;
                    case enErrorFailed.Blurry:
                        ClientSize = new Size(this.m_lblContent.Width, this.m_lblContent.Height + 28);
                        nDrawX = this.m_lblContent.Location.X + 64;
                        nDrawY = this.m_lblContent.Location.Y + 8;
                        layoutRectangle = new Rectangle(nDrawX, nDrawY, this.m_lblContent.Width + 48, this.m_lblContent.Height);
                        text = "The image is too blurry.";
                        arrLine = new string[] { "The", "image", "is", "too", "blurry." };
                        break;
                    case enErrorFailed.Unstable:
                        // The longest single sentence starts 12 px left of the label and gets 16
                        // px of extra width.
                        ClientSize = new Size(this.m_lblContent.Width + 16, this.m_lblContent.Height + 28);
                        nDrawX = this.m_lblContent.Location.X - 12;
                        nDrawY = this.m_lblContent.Location.Y + 8;
                        layoutRectangle = new Rectangle(nDrawX, nDrawY, this.m_lblContent.Width + 48, this.m_lblContent.Height);
                        text = "Keep the camera and calibration board stable.";
                        arrLine = new string[] { "Keep", "the", "camera", "and", "calibration", "board", "stable." };
                        break;
                    case enErrorFailed.SaveFailed:
                        // Save failed gets 32 px of extra height, where the other single-line
                        // cases get 28.
                        ClientSize = new Size(this.m_lblContent.Width, this.m_lblContent.Height + 32);
                        nDrawX = this.m_lblContent.Location.X + 112;
                        nDrawY = this.m_lblContent.Location.Y + 8;
                        layoutRectangle = new Rectangle(nDrawX, nDrawY, this.m_lblContent.Width + 48, this.m_lblContent.Height);
                        text = "Save failed.";
                        arrLine = new string[] { "Save", "failed." };
                        break;
                }
                DistributedDrawString(e.Graphics, arrLine, font, brush, layoutRectangle);
            }

        }

        /// <summary>
        /// Measures every word first and then draws each at the running x, advancing by the
        /// measured width plus 0.24 px, all on the same top y. Only the rectangle's X and Y are
        /// used, so words are not wrapped. An empty array draws nothing.
        /// </summary>
        private void DistributedDrawString(Graphics g, string[] text,
            Font font, Brush brush, Rectangle layoutRect)
        {
            SizeF[] drawWordSize = new SizeF[text.Length];
            for (int i = 0; i < text.Length; i++)
            {
                drawWordSize[i] = g.MeasureString(text[i], font);
            }

            // Words carry no spaces, so the visible gap between them comes from each word's
            // measured width plus this small amount.
            float nRowSpace = 0.24f;

            float x0 = layoutRect.X;

            for (int i = 0; i < text.Length; i++)
            {
                g.DrawString(text[i], font, brush, x0, layoutRect.Y);
                x0 += drawWordSize[i].Width + nRowSpace;
            }
        }

        /// <summary>
        /// Disposes the components container when disposing and then lets the base form release its
        /// own resources.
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
        /// Designer-style setup; the constructor later replaces the label location, alignment and
        /// client size, while UseCompatibleTextRendering, the FixedSingle border and the hidden
        /// control box stay as set here.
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
            // CustomCptErrorHint
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(166, 129);
            this.ControlBox = false;
            this.Controls.Add(this.m_lblContent);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "CustomLabel";
            this.ResumeLayout(false);
        }
    }
}
