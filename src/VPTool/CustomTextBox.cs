using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace VPTool
{
    /// <summary>
    /// The inner box of the custom text boxes. While it is empty and has no focus it holds
    /// " " + WatermarkText in the placeholder colour; the pages compare Text with that string to
    /// tell the placeholder from input (an int.TryParse of " 5500" would pass).
    /// </summary>
    public class WatermarkTextBox : TextBox
    {
        private string m_sWatermarkText = "";
        private string m_sColorWatermark = "#6E7C8E";
        private string m_sColorInput = "#D5E2F2";

        public string WatermarkText
        {
            get { return m_sWatermarkText; }
            set
            {
                m_sWatermarkText = value;
                if (!Focused) showWatermark();
            }
        }

        /// <summary>
        /// The main page writes the placeholder as "Width" as well as " Width", so both count.
        /// </summary>
        private bool isWatermarkShown()
        {
            return m_sWatermarkText != "" && (Text == " " + m_sWatermarkText || Text == m_sWatermarkText);
        }

        private void showWatermark()
        {
            if (Text != "" || m_sWatermarkText == "") return;
            ForeColor = ColorTranslator.FromHtml(m_sColorWatermark);
            Text = " " + m_sWatermarkText;
        }

        protected override void OnGotFocus(EventArgs e)
        {
            // The placeholder goes before the caret shows, so typing starts in an empty box.
            if (isWatermarkShown())
            {
                ForeColor = ColorTranslator.FromHtml(m_sColorInput);
                Text = "";
            }
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            showWatermark();
            base.OnLostFocus(e);
        }
    }

    /// <summary>
    /// A rounded, bordered panel holding one borderless text box. The border takes
    /// BorderFocusColor while the box has focus and BorderColor otherwise; Text, Font, ForeColor
    /// and BackColor are those of the inner box.
    /// </summary>
    [DefaultEvent("_TextChanged")]
    public class CustomTextBox : UserControl
    {
        [DllImport("Gdi32.dll")]
        private static extern IntPtr CreateRoundRectRgn(int nLeftRect, int nTopRect,
            int nRightRect, int nBottomRect, int nWidthEllipse, int nHeightEillipse);

        public WatermarkTextBox textBox1 = new WatermarkTextBox();
        // Public because pgFocusMapping sets it on the inner box's focus changes itself.
        public Color borderColor = ColorTranslator.FromHtml("#364356");
        private Color m_clrBorderFocus = ColorTranslator.FromHtml("#00B3E3");
        private int m_nBorderSize = 2;
        private bool m_bIsFocused = false;

        public event EventHandler _TextChanged;

        public CustomTextBox(int nW, int nH)
        {
            textBox1.BorderStyle = BorderStyle.None;
            textBox1.Multiline = false;
            textBox1.TextChanged += TextBox1_TextChanged;
            textBox1.GotFocus += TextBox1_GotFocus;
            textBox1.LostFocus += TextBox1_LostFocus;
            Controls.Add(textBox1);

            AutoScaleMode = AutoScaleMode.None;
            BackColor = ColorTranslator.FromHtml("#364356");
            ForeColor = ColorTranslator.FromHtml("#D5E2F2");
            Font = new Font(CsFont.PrivateFont.pfc.Families[0], 16f, GraphicsUnit.Pixel);
            Size = new Size(nW, nH);
        }

        #region properties
        public Color BorderColor
        {
            get { return borderColor; }
            set
            {
                borderColor = value;
                Invalidate();
            }
        }

        public Color BorderFocusColor
        {
            get { return m_clrBorderFocus; }
            set
            {
                m_clrBorderFocus = value;
                Invalidate();
            }
        }

        public string WatermarkText
        {
            get { return textBox1.WatermarkText; }
            set { textBox1.WatermarkText = value; }
        }

        public override string Text
        {
            get { return textBox1.Text; }
            set { textBox1.Text = value; }
        }
        #endregion

        #region msg proc. goes here
        private void TextBox1_TextChanged(object sender, EventArgs e)
        {
            _TextChanged?.Invoke(this, e);
        }

        private void TextBox1_GotFocus(object sender, EventArgs e)
        {
            m_bIsFocused = true;
            Invalidate();
        }

        private void TextBox1_LostFocus(object sender, EventArgs e)
        {
            m_bIsFocused = false;
            Invalidate();
        }

        /// <summary>
        /// A click on the border or padding puts the caret in the box.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            textBox1.Focus();
            base.OnMouseDown(e);
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            textBox1.Font = Font;
            layoutTextBox();
        }

        // A TextBox keeps its own window colours instead of taking the parent's.
        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);
            textBox1.ForeColor = ForeColor;
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            textBox1.BackColor = BackColor;
        }

        /// <summary>
        /// Like the single-line TextBox it holds, the box keeps the height it is given: the
        /// anchors the pages set stretch its width only.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if ((specified & BoundsSpecified.Height) == 0)
                height = Height;
            base.SetBoundsCore(x, y, width, height, specified);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            layoutTextBox();
            Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, Width, Height, 5, 5));
            Invalidate();
        }

        /// <summary>
        /// The box is 10 px in from each side and centred in height; a single-line TextBox takes
        /// its height from the font.
        /// </summary>
        protected virtual void layoutTextBox()
        {
            textBox1.Width = Width - 20;
            textBox1.Location = new Point(10, (Height - textBox1.Height) / 2);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Pen pen = new Pen(m_bIsFocused ? m_clrBorderFocus : borderColor, m_nBorderSize))
            {
                // A 2 px pen on the 1 px inset line covers the outer two pixel rows.
                e.Graphics.DrawRectangle(pen, 1, 1, Width - 2, Height - 2);
            }
        }
        #endregion
    }

    /// <summary>
    /// The box the main page declares for the sensor size; the same bordered box.
    /// </summary>
    public class CustomTextBoxLarger : CustomTextBox
    {
        public CustomTextBoxLarger(int nW, int nH) : base(nW, nH)
        {
        }
    }

    /// <summary>
    /// The box with a picture m_pb at its right end, such as the clear button of the focus
    /// mapping input.
    /// </summary>
    public class CustomTextBoxLargerWithPic : CustomTextBoxLarger
    {
        public PictureBox m_pb = new PictureBox();

        public CustomTextBoxLargerWithPic(int nW, int nH) : base(nW, nH)
        {
            m_pb.Size = new Size(16, 16);
            m_pb.SizeMode = PictureBoxSizeMode.Zoom;
            m_pb.Cursor = Cursors.Hand;
            Controls.Add(m_pb);
            layoutTextBox();
        }

        public Image PbImg
        {
            get { return m_pb.Image; }
            set { m_pb.Image = value; }
        }

        public Size PbImgSize
        {
            get { return m_pb.Size; }
            set
            {
                m_pb.Size = value;
                layoutTextBox();
            }
        }

        protected override void layoutTextBox()
        {
            base.layoutTextBox();
            // The text stops 8 px before the picture.
            textBox1.Width = Width - 20 - m_pb.Width - 8;
            m_pb.Location = new Point(Width - 10 - m_pb.Width, (Height - m_pb.Height) / 2);
        }
    }
}
