using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CsFont;
using CsView;

namespace VPTool
{
    /// <summary>
    /// The hint the capture shows when the shots of one angle are done and the board must be
    /// turned: step 2 starts the 45° shots, step 3 the -45° shots, as the angle marks of the main
    /// page light up. Continue returns OK and the capture goes on; Stop returns Cancel, after which
    /// the page asks whether to stop the calibration.
    /// </summary>
    public class pgRotateHint : Form
    {
        [DllImport("Gdi32.dll")]
        private static extern IntPtr CreateRoundRectRgn(int nLeftRect, int nTopRect, int nRightRect, int nBottomRect, int nWidthEllipse, int nHeightEillipse);

        private Label m_lblTitle = new Label();
        private Label m_lblContent = new Label();
        private VPPrimaryBtn m_btnOk = new VPPrimaryBtn();
        private VPSecondaryBtn m_btnCancel = new VPSecondaryBtn();

        public pgRotateHint(int nStep)
        {
            FormBorderStyle = FormBorderStyle.None;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = ColorTranslator.FromHtml("#212A39");
            ClientSize = new Size(450, 210);

            string sDoneAngle = nStep == 3 ? "45°" : "0°";
            string sNextAngle = nStep == 3 ? "-45°" : "45°";
            m_lblTitle.Name = "m_lblTitle";
            m_lblTitle.AutoSize = false;
            m_lblTitle.Size = new Size(ClientSize.Width, 30);
            m_lblTitle.Location = new Point(0, 27);
            m_lblTitle.TextAlign = ContentAlignment.MiddleCenter;
            m_lblTitle.Font = new Font(PrivateFont.pfc.Families[2], 18, GraphicsUnit.Pixel);
            m_lblTitle.ForeColor = Color.White;
            m_lblTitle.Text = "Turn the chessboard to " + sNextAngle;

            // m_nAryCptDivided holds the shots of each angle, 0°, 45° and -45° in that order.
            string sShots = "";
            if (nStep >= 1 && nStep <= Program.m_ctrl.m_nAryCptDivided.Length)
                sShots = " " + Program.m_ctrl.m_nAryCptDivided[nStep - 1].ToString() + " shots are taken at this angle.";
            m_lblContent.Name = "m_lblContent";
            m_lblContent.AutoSize = false;
            m_lblContent.Size = new Size(370, 72);
            m_lblContent.Location = new Point(40, m_lblTitle.Location.Y + m_lblTitle.Height + 8);
            m_lblContent.Font = new Font(PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            m_lblContent.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
            m_lblContent.Text = "The " + sDoneAngle + " shots are done. Turn the chessboard to " + sNextAngle +
                ", keep it in view of the camera and click Continue." + sShots;

            int nY = ClientSize.Height - 24 - 36;
            m_btnCancel.Name = "m_btnCancel";
            m_btnCancel.Font = new Font(PrivateFont.pfc.Families[2], 16, FontStyle.Bold, GraphicsUnit.Pixel);
            m_btnCancel.Text = "Stop";
            m_btnCancel.Size = new Size(108, 36);
            m_btnCancel.DialogResult = DialogResult.Cancel;
            m_btnCancel.Location = new Point(ClientSize.Width / 2 - m_btnCancel.Width - 8, nY);
            CancelButton = m_btnCancel;

            m_btnOk.Name = "m_btnOk";
            m_btnOk.Font = new Font(PrivateFont.pfc.Families[2], 16, FontStyle.Bold, GraphicsUnit.Pixel);
            m_btnOk.Text = "Continue";
            m_btnOk.Size = new Size(108, 36);
            m_btnOk.DialogResult = DialogResult.OK;
            m_btnOk.Location = new Point(ClientSize.Width / 2 + 8, nY);
            AcceptButton = m_btnOk;

            Controls.Add(m_lblTitle);
            Controls.Add(m_lblContent);
            Controls.Add(m_btnCancel);
            Controls.Add(m_btnOk);
            Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, Width, Height, 5, 5));
        }
    }
}
