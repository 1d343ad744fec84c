using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CsFont;
using CsView;

namespace VPTool
{
    /// <summary>
    /// Borderless dark confirm dialog that CustomMessageBox.ShowMessage opens for OKCancel: a
    /// bold title, the wrapped message and two buttons. The sOk button returns OK and the sCancel
    /// button Cancel; an empty title or cancel caption leaves that part out.
    /// </summary>
    public class CustomMessageBoxTitleYesNo : Form
    {
        [DllImport("Gdi32.dll")]
        private static extern IntPtr CreateRoundRectRgn(int nLeftRect, int nTopRect, int nRightRect, int nBottomRect, int nWidthEllipse, int nHeightEillipse);

        private Label m_lblTitle = new Label();
        private Label m_lblContent = new Label();
        private VPPrimaryBtn m_btnOk = new VPPrimaryBtn();
        private VPSecondaryBtn m_btnCancel = new VPSecondaryBtn();

        public CustomMessageBoxTitleYesNo(string sTitle, string sMessage, string sCancel, string sOk)
        {
            FormBorderStyle = FormBorderStyle.None;
            ControlBox = false;
            ShowInTaskbar = false;
            BackColor = ColorTranslator.FromHtml("#212A39");
            ClientSize = new Size(450, 165);

            int nY = 28;
            if (sTitle != "")
            {
                m_lblTitle.Name = "m_lblTitle";
                m_lblTitle.AutoSize = false;
                m_lblTitle.Size = new Size(ClientSize.Width, 24);
                m_lblTitle.Location = new Point(0, nY);
                m_lblTitle.TextAlign = ContentAlignment.MiddleCenter;
                m_lblTitle.Font = new Font(PrivateFont.pfc.Families[2], 18, FontStyle.Bold, GraphicsUnit.Pixel);
                m_lblTitle.ForeColor = Color.White;
                m_lblTitle.Text = sTitle;
                Controls.Add(m_lblTitle);
                nY = m_lblTitle.Location.Y + m_lblTitle.Height + 8;
            }

            // The message wraps in a 370 px column; the label takes the measured size of the text
            // and is centred.
            m_lblContent.Name = "m_lblContent";
            m_lblContent.AutoSize = false;
            m_lblContent.Font = new Font(PrivateFont.pfc.Families[0], 14, FontStyle.Regular, GraphicsUnit.Pixel);
            m_lblContent.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
            m_lblContent.Text = sMessage;
            Size szText = TextRenderer.MeasureText(sMessage, m_lblContent.Font, new Size(370, 0), TextFormatFlags.WordBreak);
            m_lblContent.Size = new Size(Math.Min(370, szText.Width + 4), szText.Height + 4);
            m_lblContent.Location = new Point(ClientSize.Width / 2 - m_lblContent.Width / 2, nY);
            Controls.Add(m_lblContent);

            nY = m_lblContent.Location.Y + m_lblContent.Height + 24;
            m_btnOk.Name = "m_btnOk";
            m_btnOk.Font = new Font(PrivateFont.pfc.Families[2], 16, FontStyle.Bold, GraphicsUnit.Pixel);
            m_btnOk.Text = sOk;
            m_btnOk.Size = new Size(108, 36);
            m_btnOk.DialogResult = DialogResult.OK;
            Controls.Add(m_btnOk);
            AcceptButton = m_btnOk;

            if (sCancel != "")
            {
                m_btnCancel.Name = "m_btnCancel";
                m_btnCancel.Font = new Font(PrivateFont.pfc.Families[2], 16, FontStyle.Bold, GraphicsUnit.Pixel);
                m_btnCancel.Text = sCancel;
                m_btnCancel.Size = new Size(108, 36);
                m_btnCancel.DialogResult = DialogResult.Cancel;
                m_btnCancel.Location = new Point(ClientSize.Width / 2 - m_btnCancel.Width - 8, nY);
                Controls.Add(m_btnCancel);
                CancelButton = m_btnCancel;
                m_btnOk.Location = new Point(ClientSize.Width / 2 + 8, nY);
            }
            else
                m_btnOk.Location = new Point(ClientSize.Width / 2 - m_btnOk.Width / 2, nY);

            ClientSize = new Size(ClientSize.Width, nY + m_btnOk.Height + 24);
            // Cut from the final size, as the other dialogs do.
            Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, Width, Height, 5, 5));
        }

        /// <summary>
        /// ShowMessage shows the box with CenterParent and no owner. Windows then centres it on
        /// the active window, the main window in the middle of the screen; Mono centres it on
        /// nothing and leaves it in the corner, so without an owner it is centred on the screen.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (Owner == null && StartPosition == FormStartPosition.CenterParent)
                CenterToScreen();
            base.OnLoad(e);
        }
    }

    /// <summary>
    /// The confirm dialog of MessageBoxButtons.YesNo: no title, "Yes" returns OK (the callers
    /// test for OK) and "No" returns Cancel.
    /// </summary>
    public class CustomMessageBoxYesNo : CustomMessageBoxTitleYesNo
    {
        public CustomMessageBoxYesNo(string sMessage) : base("", sMessage, "No", "Yes")
        {
        }
    }

    /// <summary>
    /// The notice of MessageBoxButtons.OK: the message and one OK button.
    /// </summary>
    public class CustomMessageBoxOk : CustomMessageBoxTitleYesNo
    {
        public CustomMessageBoxOk(string sMessage) : base("", sMessage, "", "OK")
        {
        }
    }
}
