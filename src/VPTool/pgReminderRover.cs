using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CsFont;
using CsView;

namespace VPTool
{
    /// <summary>
    /// The reminder the connect page shows once at start: what must be ready before Connect, the
    /// tracker on the network with its IP and port, and the lens encoders on the Rover when more
    /// than one focal length is calibrated. OK closes it.
    /// </summary>
    public class pgReminderRover : Form
    {
        [DllImport("Gdi32.dll")]
        private static extern IntPtr CreateRoundRectRgn(int nLeftRect, int nTopRect, int nRightRect, int nBottomRect, int nWidthEllipse, int nHeightEillipse);

        private Label m_lblTitle = new Label();
        private Label m_lblContent = new Label();
        private VPPrimaryBtn m_btnOk = new VPPrimaryBtn();

        public pgReminderRover()
        {
            FormBorderStyle = FormBorderStyle.None;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = ColorTranslator.FromHtml("#212A39");
            ClientSize = new Size(535, 300);

            m_lblTitle.Name = "m_lblTitle";
            m_lblTitle.AutoSize = false;
            m_lblTitle.Size = new Size(ClientSize.Width, 30);
            m_lblTitle.Location = new Point(0, 27);
            m_lblTitle.TextAlign = ContentAlignment.MiddleCenter;
            m_lblTitle.Font = new Font(PrivateFont.pfc.Families[2], 18, GraphicsUnit.Pixel);
            m_lblTitle.ForeColor = Color.White;
            m_lblTitle.Text = "Before you connect";

            m_lblContent.Name = "m_lblContent";
            m_lblContent.AutoSize = false;
            m_lblContent.Size = new Size(456, 160);
            m_lblContent.Location = new Point(32, m_lblTitle.Location.Y + m_lblTitle.Height + 8);
            m_lblContent.Font = new Font(PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            m_lblContent.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
            m_lblContent.Text =
                "\u2022 Power on Mars and connect it to the same network as this computer." + Environment.NewLine + Environment.NewLine +
                "\u2022 Have its IP address and port ready: the IP is on the Mars dashboard and the port in its network settings." + Environment.NewLine + Environment.NewLine +
                "\u2022 To calibrate multiple focal lengths, plug the lens encoders for focus and zoom into the Rover.";

            m_btnOk.Name = "m_btnOk";
            m_btnOk.Font = new Font(PrivateFont.pfc.Families[2], 16, FontStyle.Bold, GraphicsUnit.Pixel);
            m_btnOk.Text = "OK";
            m_btnOk.Size = new Size(90, 36);
            m_btnOk.DialogResult = DialogResult.OK;
            m_btnOk.Location = new Point(ClientSize.Width / 2 - m_btnOk.Width / 2, ClientSize.Height - 24 - m_btnOk.Height);
            AcceptButton = m_btnOk;

            Controls.Add(m_lblTitle);
            Controls.Add(m_lblContent);
            Controls.Add(m_btnOk);
            Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, Width, Height, 5, 5));
        }
    }
}
