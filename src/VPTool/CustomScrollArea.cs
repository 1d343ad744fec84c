/*
 * Implements a fixed-size scrolling viewport. A content panel taller than the control is moved to
 * negative Y offsets to show its lower part, while a small picture box acts as a scrollbar thumb
 * that moves in step with it. Sizes set through initPnl and the size properties feed initScroll,
 * which works out the hidden height and how far the panel and the thumb move per step. Wheel and
 * thumb-drag input becomes single steps through ScrollPanel, which relies on ScrollItem for
 * clamping; setScrollbarLocation jumps straight to an offset. Separately, drawPanel records a
 * label and a status that both paint handlers use to draw a rounded highlight around that label.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;

namespace VPTool
{
    /// <summary>
    /// The designer treats the event named here as the control's default event.
    /// </summary>
    [DefaultEvent("_TextChanged")]
    public class CustomScrollArea : UserControl
    {
        #region paramaters

        /// <summary>
        /// The label that both paint handlers decorate; while it is null, nothing is drawn.
        /// </summary>
        private object m_objSelected = null;

        /// <summary>
        /// The scrolled content; its Location.Y stays between zero and minus m_nExtraArea.
        /// </summary>
        private Panel m_pnlDataBass;
        /// <summary>
        /// The thumb; its Y position moves by m_nScrollbarMovement for each step the content moves.
        /// </summary>
        private PictureBox m_pbScrollbar;
        private PictureBox m_pbFade;
        private IContainer components = null;

        //searching 
        private const UInt32 ECM_FIRST = 0x1500;
        /// <summary>
        /// EM_SETCUEBANNER is the Win32 edit-control message that sets placeholder text, defined as
        /// ECM_FIRST plus one.
        /// </summary>
        private const UInt32 EM_SETCUEBANNER = ECM_FIRST + 1;

        /// <summary>
        /// lParam is marshalled as a UTF-16 string, which is the form EM_SETCUEBANNER takes.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, UInt32 Msg, UInt32 wParam,
                                                [MarshalAs(UnmanagedType.LPWStr)] string lParam);
        /// <summary>
        /// Returns a GDI region handle, which the size code wraps with Region.FromHrgn to round the
        /// control's corners.
        /// </summary>
        [DllImport("Gdi32.dll")]
        private static extern IntPtr CreateRoundRectRgn(
            int nLeftRect,     // x-coordinate of upper-left corner
            int nTopRect,      // y-coordinate of upper-left corner
            int nRightRect,    // x-coordinate of lower-right corner
            int nBottomRect,   // y-coordinate of lower-right corner
            int nWidthEllipse, // width of ellipse
            int nHeightEillipse// height of ellipse
        );

        //scroll 
        private int m_nExtraArea;
        /// <summary>
        /// The pointer position at mouse-down, in the thumb's own coordinates; it is not updated
        /// while dragging.
        /// </summary>
        private Point m_ptStartPoint = new Point(0, 0);
        private EnComponetStatus m_enLblStatus;
        /// <summary>
        /// Extra width added to the highlight strip drawn above the selected label.
        /// </summary>
        private int m_nPbW;
        private bool m_bDrag = false;

        /// <summary>
        /// How far the content moves per step, in pixels; zero disables ScrollPanel.
        /// </summary>
        private int m_nScrollPnlMovement;
        /// <summary>
        /// How far the thumb moves per step, in pixels; zero also disables ScrollPanel.
        /// </summary>
        private int m_nScrollbarMovement;
        /// <summary>
        /// True only while the wheel handler is running.
        /// </summary>
        private bool m_bIsFocus = false;
        /// <summary>
        /// Colors are kept as HTML strings and parsed again on every paint.
        /// </summary>
        private string m_sColorSelected = "#2A3649";
        private string m_sColorBackground = "#212A39";
        private string m_sRhColorHover = "#364356";

        private Color borderColor = System.Drawing.Color.MediumSlateBlue;
        private Color borderFocusColor = System.Drawing.Color.HotPink;

        #endregion

        /// <summary>
        /// The order matters: InitializeComponent creates the children that initPnl positions, and
        /// initScroll reads the sizes that initPnl sets.
        /// </summary>
        public CustomScrollArea(int nW, int nH)
        {
            InitializeComponent();

            initPnl(nW, nH);
            initScroll();

            // Only the panel receives wheel input, so the wheel scrolls when the panel has focus.
            m_pnlDataBass.MouseWheel += new MouseEventHandler(M_pnlBass_MouseWheel);
            
        }

        #region Initilization
        public Panel PnlDataBass
        {
            get
            {
                return m_pnlDataBass;
            }
            set
            {
                m_pnlDataBass = value;
            }
        }
        /// <summary>
        /// Also copies the color to the content panel so both backgrounds match.
        /// </summary>
        public override Color BackColor
        {
            get
            { return base.BackColor; }
            set
            {
                //control’s background color
                base.BackColor = value;
                //panel background color
                m_pnlDataBass.BackColor = value;
            }
        }
        /// <summary>
        /// Lays the control out again from the new size, which also resets the panel to that size,
        /// then recomputes the scroll steps.
        /// </summary>
        public System.Drawing.Size ThisSize
        {
            get { return this.Size; }
            set {
                this.Size = value;
                initPnl(this.Size.Width, this.Size.Height);
                UpdateControlHeight();
            }
        }
        /// <summary>
        /// Setting a panel taller than the control is what enables scrolling, because the recompute
        /// then finds a positive hidden height.
        /// </summary>
        public System.Drawing.Size PnlDataBassSize
        {
            get { return m_pnlDataBass.Size; }
            set
            {
                m_pnlDataBass.Size = value;
                UpdateControlHeight();
            }
        }
        /// <summary>
        /// Resizes the control and rebuilds its region and thumb, but leaves the panel's size and
        /// position as they are.
        /// </summary>
        public System.Drawing.Size CtrlSize
        {
            get { return this.Size; }
            set
            {
                //this
                this.Width = value.Width;
                this.Height = value.Height;
                this.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 9.5f, FontStyle.Regular, GraphicsUnit.Pixel, (Byte)(136));
                // The region is built from the current Width and Height, so it has to be rebuilt
                // after every resize.
                this.Region = System.Drawing.Region.FromHrgn(CreateRoundRectRgn(0, 0, this.Width - 1, this.Height - 1, 5, 5));
                //panel
                m_pnlDataBass.SendToBack();
                //scroll bar
                m_pbScrollbar.Size = new Size(6, 104);
                // With a width of 200, the thumb spans x 184 to 189 and leaves a 10-pixel margin
                // on the right.
                m_pbScrollbar.Location = new Point(this.Width - 10 - 6, 0);
                m_pbScrollbar.BackColor = System.Drawing.ColorTranslator.FromHtml("#6E7C8E");
                m_pbScrollbar.BringToFront();

                UpdateControlHeight();
            }
        }
        public bool bIsFocus
        {
            get { return m_bIsFocus; }
        }
        /// <summary>
        /// Lays out the control, panel, thumb and fade for a given size; the panel starts at the
        /// top and as tall as the control.
        /// </summary>
        private void initPnl(int nW, int nH)
        {
            //this
            this.Width = nW;
            this.Height = nH;
            this.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 9.5f, FontStyle.Regular, GraphicsUnit.Pixel, (Byte)(136));
            this.Region = System.Drawing.Region.FromHrgn(CreateRoundRectRgn(0, 0, this.Width - 1, this.Height - 1, 5, 5));

            //panel
            m_pnlDataBass.Size = new Size(nW - 10 - 6, nH);
            m_pnlDataBass.Location = new Point(0, 0);
            m_pnlDataBass.SendToBack();

            //scroll bar
            m_pbScrollbar.Size = new Size(6, 104);
            m_pbScrollbar.Location = new Point(this.Width - 10 - 6, 0);
            m_pbScrollbar.BringToFront();

            //fadout 2bottom
            m_pbFade.Size = new Size(this.Width, 30);
            // The fade strip is 30 pixels tall and ends 5 pixels above the bottom edge.
            m_pbFade.Location = new Point(0, this.Height - 35);
            m_pbFade.BringToFront();


        }
        #endregion
        #region msg proc. goes here

        private void M_pnlBass_MouseWheel(object sender, MouseEventArgs e)
        {
            m_bIsFocus = true;
            m_pnlDataBass.Focus();

            // One notch (120) gives 1 upward or -1 downward; a smaller delta, such as 60, gives 0
            // and no scroll at all.
            int nDir = e.Delta / 120;
            ScrollPanel(nDir, 0);

            m_bIsFocus = false;
        }

        #endregion
        #region private methods

        /// <summary>
        /// Works out the hidden height and step sizes. For example, a 500-pixel panel in a
        /// 200-pixel control gives a ratio of 2.5, a thumb step of 3 and a panel step of 500 / 3 =
        /// 166.
        /// </summary>
        private void initScroll()
        {
            m_nExtraArea = m_pnlDataBass.Height - this.Height;

            if (m_nExtraArea > 0)
                m_pbScrollbar.Visible = true;
            else
                m_pbScrollbar.Visible = false;

            // A ratio of exactly 1 still takes the else branch: the thumb step is 1 and the panel
            // step is the full height, and ScrollItem's clamp keeps that from moving anything.
            double dbTotalRatio = (double)m_pnlDataBass.Height / (double)this.Height;
            if (dbTotalRatio < 1.0)
            {
                m_nScrollPnlMovement = 0;
                m_nScrollbarMovement = 0;
            }
            else
            {
                m_nScrollbarMovement = (int)Math.Ceiling(dbTotalRatio);
                m_nScrollPnlMovement = m_pnlDataBass.Height / m_nScrollbarMovement;
            }
        }
        /// <summary>
        /// Fills the panel with 100-pixel numbered labels until their heights add up to the panel
        /// height; each label is placed after the height is added, so the first one sits at y 100.
        /// </summary>
        private void initContent()
        {
            Label lbl = new Label();

            int nTotalH = 0;
            while (nTotalH < m_pnlDataBass.Height)
            {
                Label lblBass = new Label();
                lblBass.Size = new Size(100, 100);
                lblBass.Text = nTotalH.ToString();
                lblBass.ForeColor = System.Drawing.Color.Green;
                lblBass.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[0], 18, GraphicsUnit.Pixel);

                nTotalH += lblBass.Height;
                lblBass.Location = new Point(m_pnlDataBass.Width / 2, nTotalH);

                m_pnlDataBass.Controls.Add(lblBass);
            }
        }

        //scroll
        private void M_pbScrollbar_MouseDown(object sender, MouseEventArgs e)
        {
            m_ptStartPoint = e.Location;
            m_bDrag = true;
        }

        private void M_pbScrollbar_MouseUp(object sender, MouseEventArgs e)
        {
            m_bDrag = false;
        }

        private void M_pbScrollbar_MouseMove(object sender, MouseEventArgs e)
        {
            // Each MouseMove above or below the press point gives one step, so the scroll speed
            // follows how often move events arrive.
            if (m_bDrag && m_ptStartPoint.Y != e.Y)
            {
                if (m_ptStartPoint.Y > e.Y)
                    ScrollPanel(0, -1);
                else
                    ScrollPanel(0, 1);
            }
        }
        /// <summary>
        /// Scrolls up one step when nStartY &gt; nTargetY and down when it is smaller; equal values
        /// do nothing. The branches are checked in order: a move up shifts the thumb and content, a
        /// move down near the bottom pins the content to its end, a move down in mid-range steps,
        /// and an upward call with the thumb near the top pins the content to the top.
        /// </summary>
        private void ScrollPanel(int nStartY, int nTargetY)
        {
            if (m_nScrollPnlMovement == 0 )
                return;
            if( m_nScrollbarMovement == 0 )
                return;

            if (nStartY > nTargetY && m_pbScrollbar.Location.Y > 1 && m_pnlDataBass.Location.Y <= 0)
            {
                m_pbScrollbar.Location = new Point(m_pbScrollbar.Location.X, m_pbScrollbar.Location.Y - m_nScrollbarMovement);
                ScrollItem(m_nScrollPnlMovement);
            }
            else if (nStartY < nTargetY && m_pbScrollbar.Location.Y > this.Height - 8 - m_pbScrollbar.Height  )
                m_pnlDataBass.Location = new Point(0, -m_nExtraArea);
            else if(nStartY < nTargetY && m_pbScrollbar.Location.Y < this.Height - 4 - m_pbScrollbar.Height && m_pnlDataBass.Location.Y > -m_nExtraArea)
            {
                m_pbScrollbar.Location = new Point(m_pbScrollbar.Location.X, m_pbScrollbar.Location.Y + m_nScrollbarMovement);
                ScrollItem(-m_nScrollPnlMovement);               
            }
            else if (nStartY > nTargetY && m_pbScrollbar.Location.Y < 4)
            {
                m_pnlDataBass.Location = new Point(0, 0);
            }
        }

        /// <summary>
        /// Keeps the panel's Y between -(panel height - control height) and 0. For example, with
        /// 500 and 200, Y -200 moved by -166 clamps to -300.
        /// </summary>
        private void ScrollItem(int nMovement)
        {
            if (m_pnlDataBass.Location.Y + nMovement < 0 - (m_pnlDataBass.Height - this.Height))
                m_pnlDataBass.Location = new Point(0, -(m_pnlDataBass.Height - this.Height));
            else if (m_pnlDataBass.Location.Y + nMovement > 0)
                m_pnlDataBass.Location = new Point(0, 0);
            else
                m_pnlDataBass.Location = new Point(0, m_pnlDataBass.Location.Y + nMovement);            
            
            // Keeps the fade above the panel, which has just moved.
            m_pbFade.BringToFront();

        }
        /// <summary>
        /// Paints on the control's own surface, using the label's Location as it stands, so the
        /// highlight lines up only when the label's parent shares these coordinates.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            int nX;
            int nY;
            Font fnt = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            Pen p;
            Brush b;
            Rectangle rect = new Rectangle();
            StringFormat st = new StringFormat();
            st.FormatFlags = StringFormatFlags.NoWrap;
            st.Trimming = StringTrimming.EllipsisCharacter;
            st.LineAlignment = StringAlignment.Center;

            // Paints nothing until drawPanel has supplied a label; any other type passed there
            // makes the cast below throw.
            if (m_objSelected == null)
                return;
            Label item = (Label)m_objSelected;
            nX = item.Location.X;
            nY = item.Location.Y;

            // Norm and any unlisted status both use the background color, which erases an earlier
            // highlight.
            switch (m_enLblStatus)
            {
                case EnComponetStatus.Norm:
                    p = new Pen(new SolidBrush(System.Drawing.ColorTranslator.FromHtml(m_sColorBackground)), 12);
                    b = new SolidBrush(System.Drawing.ColorTranslator.FromHtml(m_sColorBackground));
                    break;

                case EnComponetStatus.Hover:
                    p = new Pen(new SolidBrush(System.Drawing.ColorTranslator.FromHtml(m_sRhColorHover)), 12);
                    b = new SolidBrush(System.Drawing.ColorTranslator.FromHtml(m_sRhColorHover));
                    break;

                case EnComponetStatus.Press:
                    p = new Pen(new SolidBrush(System.Drawing.ColorTranslator.FromHtml(m_sColorSelected)), 12);
                    b = new SolidBrush(System.Drawing.ColorTranslator.FromHtml(m_sColorSelected));
                    break;

                default:
                    p = new Pen(new SolidBrush(System.Drawing.ColorTranslator.FromHtml(m_sColorBackground)), 12);
                    b = new SolidBrush(System.Drawing.ColorTranslator.FromHtml(m_sColorBackground));
                    break;

            }


            // An arc from 90 degrees with a 180-degree sweep draws the left half, giving a rounded
            // left cap.
            rect = new Rectangle(nX - 3, nY + 2, 12, 13);
            e.Graphics.DrawArc(p, rect, 90, 180);

            // A 4-pixel strip just above the label, as wide as the label plus m_nPbW minus 2.
            rect = new Rectangle(nX + 2, nY - 4, item.Width + m_nPbW-2, 4);
            e.Graphics.FillRectangle(b, rect);

            // The right half-arc that closes the strip, 13 pixels past the label's right edge.
            rect = new Rectangle(item.Left + item.Width + 12+1, nY + 4 - 2, 11, 13);
            e.Graphics.DrawArc(p, rect, 270, 180);
        }

        /// <summary>
        /// Only stores the state; it shows at the next paint of the control or panel, and nothing
        /// here asks for one.
        /// </summary>
        public void drawPanel(object sender, EnComponetStatus enLblStatus, int nPbW)
        {
            m_enLblStatus = enLblStatus;
            m_nPbW = nPbW;
            m_objSelected = sender;
        }

        #endregion

        /// <summary>
        /// The same drawing as OnPaint, but on the panel, whose coordinates match labels that are
        /// children of it, even while the panel is scrolled.
        /// </summary>
        private void M_pnlDataBass_Paint(object sender, PaintEventArgs e)
        {
            int nX;
            int nY;
            Font fnt = new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            Pen p;
            Brush b;
            Rectangle rect = new Rectangle();
            StringFormat st = new StringFormat();
            st.FormatFlags = StringFormatFlags.NoWrap;
            st.Trimming = StringTrimming.EllipsisCharacter;
            st.LineAlignment = StringAlignment.Center;

            if (m_objSelected == null)
                return;
            Label item = (Label)m_objSelected;
            nX = item.Location.X;
            nY = item.Location.Y;

            switch (m_enLblStatus)
            {
                case EnComponetStatus.Norm:
                    p = new Pen(new SolidBrush(System.Drawing.ColorTranslator.FromHtml(m_sColorBackground)), 12);
                    b = new SolidBrush(System.Drawing.ColorTranslator.FromHtml(m_sColorBackground));
                    break;

                case EnComponetStatus.Hover:
                    p = new Pen(new SolidBrush(System.Drawing.ColorTranslator.FromHtml(m_sRhColorHover)), 12);
                    b = new SolidBrush(System.Drawing.ColorTranslator.FromHtml(m_sRhColorHover));
                    break;

                case EnComponetStatus.Press:
                    p = new Pen(new SolidBrush(System.Drawing.ColorTranslator.FromHtml(m_sColorSelected)), 12);
                    b = new SolidBrush(System.Drawing.ColorTranslator.FromHtml(m_sColorSelected));
                    break;

                default:
                    p = new Pen(new SolidBrush(System.Drawing.ColorTranslator.FromHtml(m_sColorBackground)), 12);
                    b = new SolidBrush(System.Drawing.ColorTranslator.FromHtml(m_sColorBackground));
                    break;

            }


            rect = new Rectangle(nX - 3, nY + 2, 12, 13);
            e.Graphics.DrawArc(p, rect, 90, 180);

            rect = new Rectangle(nX + 2, nY - 4, item.Width + m_nPbW - 2, 4);
            e.Graphics.FillRectangle(b, rect);

            rect = new Rectangle(item.Left + item.Width + 12 + 1, nY + 4 - 2, 11, 13);
            e.Graphics.DrawArc(p, rect, 270, 180);
        }
    

        /// <summary>
        /// Recomputes the steps on resize only in the designer.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (DesignMode)
                UpdateControlHeight();
        }


        /// <summary>
        /// Recomputes the steps once sizes are final at load.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            UpdateControlHeight();
        }
        public void UpdateControlHeight()
        {
            initScroll();
        }

        /// <summary>
        /// Scrolls the content so that nOffsetY, a distance from its top, sits at the top of the
        /// view, held between the top and the last full view. The bar goes where the same number of
        /// ScrollPanel steps would have put it, so later wheel steps carry on from there.
        /// </summary>
        public void setScrollbarLocation(int nOffsetY)
        {
            // Recomputes first, so the steps reflect any size change made since the last
            // recompute.
            initScroll();
            if (m_nExtraArea <= 0 || m_nScrollPnlMovement == 0)
            {
                m_pnlDataBass.Location = new Point(0, 0);
                m_pbScrollbar.Location = new Point(m_pbScrollbar.Location.X, 0);
                return;
            }
            nOffsetY = Math.Max(0, Math.Min(nOffsetY, m_nExtraArea));
            m_pnlDataBass.Location = new Point(0, -nOffsetY);

            // Integer division comes first. For example, offset 250 with a panel step of 166 and a
            // thumb step of 3 gives 1 × 3 = 3.
            int nBarY = nOffsetY / m_nScrollPnlMovement * m_nScrollbarMovement;
            // Keeps the whole thumb inside the control's height.
            m_pbScrollbar.Location = new Point(m_pbScrollbar.Location.X, Math.Min(nBarY, this.Height - m_pbScrollbar.Height));
            m_pbFade.BringToFront();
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
        /// Creates the panel, thumb and fade and wires the thumb's drag handlers and the panel's
        /// paint handler; only the panel and thumb are added to Controls. The constructor's initPnl
        /// call overrides the panel size and location set here.
        /// </summary>
        private void InitializeComponent()
        {
            m_pnlDataBass = new Panel();
            m_pbScrollbar = new PictureBox();
            m_pbFade = new PictureBox();
            SuspendLayout();
            // 
            // m_pbFade
            // 
            m_pbFade.Image = Properties.Resources.Fadeout_Mask_Bottom;
            m_pbFade.BringToFront();
            m_pbFade.BackColor = System.Drawing.Color.Transparent;
            // 
            // m_pbScrollbar
            // 
            m_pbScrollbar.Name = "m_pbScrollbar";
            m_pbScrollbar.Image = Properties.Resources.ScrollBar;
            m_pbScrollbar.BackColor = System.Drawing.ColorTranslator.FromHtml("#2A3649");
            m_pbScrollbar.BringToFront();
            m_pbScrollbar.SizeMode = PictureBoxSizeMode.Zoom;
            m_pbScrollbar.MouseDown += new MouseEventHandler(M_pbScrollbar_MouseDown);
            m_pbScrollbar.MouseMove += new MouseEventHandler(M_pbScrollbar_MouseMove);
            m_pbScrollbar.MouseUp += new MouseEventHandler(M_pbScrollbar_MouseUp);            
            // 
            // m_pnlDataBass
            // 
            m_pnlDataBass.BorderStyle = BorderStyle.None;
            m_pnlDataBass.Dock = DockStyle.None;
            m_pnlDataBass.Location = new Point(15, 9);
            m_pnlDataBass.Name = "m_pnlBass";
            m_pnlDataBass.Size = new Size(155, 15);
            m_pnlDataBass.TabIndex = 0;
            m_pnlDataBass.BackColor = System.Drawing.ColorTranslator.FromHtml("#212A39");
            m_pnlDataBass.AutoScroll = false;
            m_pnlDataBass.Paint += new PaintEventHandler(M_pnlDataBass_Paint);
            // 
            // CustomScrollArea
            // 
            AutoScaleMode = AutoScaleMode.None;
            AutoScroll = false;
            Controls.Add(m_pnlDataBass);
            Controls.Add(m_pbScrollbar);
            Font = new Font(CsFont.PrivateFont.pfc.Families[0], 9.5f, FontStyle.Regular, GraphicsUnit.Pixel, (Byte)(136));
            Name = "CustomScrollArea";
            Padding = new Padding(7);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
