/*
 * Borderless rounded dialog that, on Export, copies the camera pose's current zoom and focus
 * encoder readings into the shared controller's read-max fields, logs them and closes with OK;
 * Back closes with Cancel. The constructor builds and positions an icon, a title and two buttons
 * from the fixed 530x330 size, and OnPaint draws four instruction lines straight onto the form.
 * All state it touches lives on Program.m_ctrl, so whatever readings the pose holds at the moment
 * of the click become the stored maxima.
 */
using System;
using System.Drawing;
using System.Numerics;
using System.Windows.Forms;
using CsFont;
using CsMod;
using CsView;

namespace VPTool
{
    public class DlgNormEncoderForAX : Form
    {
        /// <summary>
        /// Windows GDI call that returns a region handle for a rectangle with rounded corners; the
        /// constructor's last step uses it to shape the form.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("Gdi32.dll")]
        private static extern IntPtr CreateRoundRectRgn
            (
            int nLeftRect,
            int nTopRect,
            int nRightRect,
            int nBottomRect,
            int nWidthEllipse,
            int nHeightEillipse
            );

        private Label m_lblTitle = new Label();
        private Label m_lblContext = new Label();

        private VPPrimaryBtn m_btnExport = new VPPrimaryBtn();
        private VPSecondaryBtn m_btnBack = new VPSecondaryBtn();
        private PictureBox m_pbIcon = new PictureBox();

        public DlgNormEncoderForAX()
        {
            // Size is set first because every later position is computed from Width and Height.
            Size = new Size(530, 330);
            int nLeft, nTop;

            m_pbIcon.Image = Properties.Resources.HintDark24x24;
            m_pbIcon.Name = "m_pbIcon";
            m_pbIcon.Size = new Size(24, 24);
            m_pbIcon.SizeMode = PictureBoxSizeMode.StretchImage;

            m_lblTitle.ForeColor = Color.White;
            m_lblTitle.Name = "m_lblTitle";
            m_lblTitle.AutoSize = false;
            m_lblTitle.Size = new Size(370, 24);
            m_lblTitle.Font = new Font(PrivateFont.pfc.Families[2], 18, GraphicsUnit.Pixel);
            m_lblTitle.TextAlign = ContentAlignment.MiddleCenter;
            m_lblTitle.Text = "Normalize lens encoder data for Aximmetry";

            m_lblContext.AutoSize = false;
            m_lblContext.TextAlign = ContentAlignment.MiddleLeft;
            m_lblContext.ForeColor = Color.White;
            m_lblContext.Name = "m_lblContext";
            m_lblContext.Size = new Size(this.Width - 64, 70);
            m_lblContext.Font = new Font(PrivateFont.pfc.Families[0], 16, GraphicsUnit.Pixel);
            m_lblContext.Text = "Adjust your lens encoder to teh focl length you want to calibration, then click Start. Keep it the" +
                " same if you want to calibrate same focal length again.";


            m_btnExport.Size = new Size(96, 36);
            m_btnExport.Font = new Font(PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);
            m_btnExport.Text = "Export";
            m_btnExport.MouseClick += M_btnExport_MouseClick;

            m_btnBack.Size = new Size(96, 36);
            m_btnBack.Font = new Font(PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);
            m_btnBack.Text = "Back";
            m_btnBack.MouseClick += M_btnBack_MouseClick;

            nTop = 24;
            // Centers the 24-pixel icon: 530/2 - 24/2 - 4 = 249.
            nLeft = Width / 2 - m_pbIcon.Width / 2 - 4;
            m_pbIcon.Location = new Point(nLeft, nTop);
            nTop += m_pbIcon.Height + 8;

            // Centers the 370-pixel title below the icon: x = 265 - 185 - 8 = 72, at y = 24 + 24 +
            // 8 = 56.
            nLeft = Width / 2 - m_lblTitle.Width / 2 - 8;
            m_lblTitle.Location = new Point(nLeft, nTop);

            // The button row sits two button heights plus 32 pixels above the bottom: 330 - 72 -
            // 32 = 226.
            nTop = Height - m_btnBack.Height * 2 - 32;
            // Centers the two 96-pixel buttons with a 16-pixel gap: (530 - 96 - 16 - 96)/2 - 8 =
            // 153, so Back is at x 153 and Export at 153 + 96 + 16 = 265.
            nLeft = (Width - m_btnBack.Width - 16 - m_btnExport.Width) / 2 - 8;
            m_btnBack.Location = new Point(nLeft, nTop);
            nLeft = m_btnBack.Location.X + m_btnBack.Width + 16;
            m_btnExport.Location = new Point(nLeft, nTop);

            BackColor = ColorTranslator.FromHtml("#212A39");
            Controls.Add(m_pbIcon);
            Controls.Add(m_lblTitle);
            Controls.Add(m_btnExport);
            Controls.Add(m_btnBack);

            CenterToScreen();
            FormBorderStyle = FormBorderStyle.None;
            Name = "DlgNormEncoderForAX";
            ControlBox = false;
            TopMost = true;
            // The region is built from the current Width and Height with 5-pixel corner ellipses,
            // so it has to come after the size is final or the clipped shape would not match the
            // form.
            Region = System.Drawing.Region.FromHrgn(CreateRoundRectRgn(0, 0, Width, Height, 5, 5));
        }

        private void M_btnBack_MouseClick(object sender, MouseEventArgs e)
        {
            // Setting DialogResult on a modal form closes it, and ShowDialog returns Cancel to the
            // caller.
            DialogResult = DialogResult.Cancel;
        }

        private void M_btnExport_MouseClick(object sender, MouseEventArgs e)
        {
            // Encoder values are stored before DialogResult is set, so a caller that sees OK finds
            // the updated maxima already in place.
            NormalizeEncoderData();
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Takes dEnZ and dEnF from the controller's camera pose unchanged, with no scaling, as the
        /// max zoom and focus values, then logs both under this type's name through FormatLine.
        /// </summary>
        private void NormalizeEncoderData()
        {
			Program.m_ctrl.m_dReadMaxZoomEncoder = Program.m_ctrl.m_poseCam.dEnZ;
			Program.m_ctrl.m_dReadMaxFocusEncoder = Program.m_ctrl.m_poseCam.dEnF;
            Program.m_ctrl.FormatLine(GetType().Name,
				nameof(NormalizeEncoderData) + $" - Focus:{Program.m_ctrl.m_dReadMaxFocusEncoder}, Zoom:{Program.m_ctrl.m_dReadMaxZoomEncoder}");
        }

        /// <summary>
        /// Repaints four fixed, non-wrapping lines at x 32, each 24 pixels tall and Width - 64 =
        /// 466 wide, cutting overlong text with an ellipsis. They sit at y 88 and 112, then a
        /// 36-pixel step gives 148 and 172, which sets the two sentences apart.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            int nLeft, nTop;

            Font font3 = new Font(PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);

            Brush sb3 = new SolidBrush(ColorTranslator.FromHtml("#D5E2F2"));
            System.Drawing.Rectangle srcRect;
            srcRect = new System.Drawing.Rectangle(0, 0, 0, 0);

            StringFormat sf = new StringFormat();

            sf.FormatFlags = StringFormatFlags.NoWrap;
            sf.Trimming = StringTrimming.EllipsisCharacter;
            sf.LineAlignment = StringAlignment.Center;

            nLeft = 32;
            nTop = 88;

            srcRect = new Rectangle(nLeft, nTop, this.Width - 64, 24);
            string strContext1 = "Set all your lens encoders to the highest setting so the data can be";
            e.Graphics.DrawString(strContext1, font3, sb3, srcRect, sf);
            nTop += 24;

            srcRect = new Rectangle(nLeft, nTop, this.Width - 64, 24);
            string strContext2 = "normalized for use in Aximmetry.";
            e.Graphics.DrawString(strContext2, font3, sb3, srcRect, sf);
            nTop += 36;

            srcRect = new Rectangle(nLeft, nTop, this.Width - 64, 24);
            string strContext3 = "Then, click Export to download the data as a file you can import to";
            e.Graphics.DrawString(strContext3, font3, sb3, srcRect, sf);
            nTop += 24;

            srcRect = new Rectangle(nLeft, nTop, this.Width - 64, 24);
			string strContext4 = "Aximmetry for camera calibration.";
            e.Graphics.DrawString(strContext4, font3, sb3, srcRect, sf);
        }
    }
}
