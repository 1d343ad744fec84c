using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace VPTool
{
    /// <summary>
    /// Borderless hint window that the pages show beside a hint icon: m_lblContent holds SContent,
    /// placed at PtLocation with the size Sizelbl. The derived hints set those and paint their own
    /// text instead.
    /// </summary>
    public class CustomToolTip : Form
    {
        [DllImport("Gdi32.dll")]
        private static extern IntPtr CreateRoundRectRgn(int nLeftRect, int nTopRect,
            int nRightRect, int nBottomRect, int nWidthEllipse, int nHeightEillipse);

        protected Label m_lblContent = new Label();

        public CustomToolTip()
        {
            m_lblContent.AutoSize = false;
            m_lblContent.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14f, GraphicsUnit.Pixel);
            m_lblContent.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
            m_lblContent.BackColor = Color.Transparent;
            m_lblContent.Name = "m_lblContent";
            Controls.Add(m_lblContent);

            FormBorderStyle = FormBorderStyle.None;
            BackColor = ColorTranslator.FromHtml("#2A3649");
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            TopMost = true;
        }

        /// <summary>
        /// The label fills the window less a 12 px side and 9 px top and bottom margin, where the
        /// text wraps.
        /// </summary>
        public CustomToolTip(int nW, int nH) : this()
        {
            PtLocation = new Point(12, 9);
            Sizelbl = new Size(nW - 24, nH - 18);
            ClientSize = new Size(nW, nH);
            Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, Width, Height, 5, 5));
        }

        public string SContent
        {
            get { return m_lblContent.Text; }
            set { m_lblContent.Text = value; }
        }

        public Point PtLocation
        {
            get { return m_lblContent.Location; }
            set { m_lblContent.Location = value; }
        }

        public Size Sizelbl
        {
            get { return m_lblContent.Size; }
            set { m_lblContent.Size = value; }
        }

        // A hint shows over the page without taking the focus from it.
        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }
    }

    /// <summary>
    /// The hint with a picture under its text, shown by the IP hint of the connect page. No art
    /// for it ships, so the picture stays a blank frame in the page colour.
    /// </summary>
    public class CustomToolTipPic : CustomToolTip
    {
        PictureBox m_pbContent = new PictureBox();

        public CustomToolTipPic(int nW, int nH) : base(nW, nH)
        {
            // Three lines of 14 px text above the picture.
            Sizelbl = new Size(nW - 24, 56);

            m_pbContent.Name = "m_pbContent";
            m_pbContent.BackColor = ColorTranslator.FromHtml("#212A39");
            m_pbContent.SizeMode = PictureBoxSizeMode.Zoom;
            m_pbContent.Location = new Point(12, PtLocation.Y + Sizelbl.Height + 8);
            m_pbContent.Size = new Size(nW - 24, nH - m_pbContent.Location.Y - 12);
            Controls.Add(m_pbContent);
        }
    }
}
