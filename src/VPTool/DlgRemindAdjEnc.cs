/*
 * Borderless rounded prompt that asks the user to set the lens encoder before a focal-length
 * calibration starts. The constructor lays out a title, a context label and Cancel/Start buttons
 * from the fixed 560x240 size, then posts a user-defined message with parameters 27 and 25 to the
 * main page window. Start posts another user-defined message (25, 0) and closes with OK, and
 * Cancel closes with Cancel, so the caller branches on ShowDialog's result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CsFont;
using CsView;

namespace VPTool
{
    public class DlgRemindAdjEnc : Form
    {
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

        private VPPrimaryBtn m_btnStart = new VPPrimaryBtn();
        private VPSecondaryBtn m_btnCancel = new VPSecondaryBtn();

        public DlgRemindAdjEnc()
        {
            Size = new Size(560, 240);
            int nLeft, nTop;

            m_lblTitle.ForeColor = Color.White;
            m_lblTitle.Name = "m_lblTitle";
            m_lblTitle.Size = new Size(200, 30);
            m_lblTitle.Font = new Font(PrivateFont.pfc.Families[2], 18, GraphicsUnit.Pixel);
            m_lblTitle.TextAlign = ContentAlignment.MiddleCenter;
            m_lblTitle.Text = "Adjust lens encoder";

            m_lblContext.AutoSize = false;
            m_lblContext.TextAlign = ContentAlignment.MiddleLeft;
            m_lblContext.ForeColor = Color.White;
            m_lblContext.Name = "m_lblContext";
            m_lblContext.Size = new Size(this.Width - 64, 70);
            m_lblContext.Font = new Font(PrivateFont.pfc.Families[0], 16, GraphicsUnit.Pixel);
            m_lblContext.Text = "Adjust your lens encoder to the focal length you want to calibrate, then click Start." +
                " Keep it the same if you want to calibrate the same focal length again.";

            m_btnStart.Size = new Size(96, 36);
            m_btnStart.Font = new Font(PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);
            m_btnStart.Text = "Start";
            m_btnStart.MouseClick += M_btnStart_MouseClick;

            m_btnCancel.Size = new Size(96, 36);
            m_btnCancel.Font = new Font(PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);
            m_btnCancel.Text = "Cancel";
            m_btnCancel.MouseClick += M_btnCancel_MouseClick;

            nTop = 24;
            // Centers the 200-pixel title: 280 - 100 - 6 = 174. The context label then sits 4
            // pixels below it, at y 24 + 30 + 4 = 58 and x 32, spanning Width - 64 = 496.
            nLeft = Width / 2 - m_lblTitle.Width / 2 - 4 - 2;
            m_lblTitle.Location = new Point(nLeft, nTop);
            nTop = m_lblTitle.Location.Y + m_lblTitle.Height + 4;
            nLeft = 32;
            m_lblContext.Location = new Point(nLeft, nTop);
            // Button row: 240 - 72 - 32 = 136. The pair is centered as (560 - 208)/2 - 8 = 168 for
            // Cancel, with Start at 168 + 96 + 16 = 280.
            nTop = Height - m_btnStart.Height * 2 - 32;
            nLeft = (Width - m_btnCancel.Width - 16 - m_btnStart.Width) / 2 - 8;
            m_btnCancel.Location = new Point(nLeft, nTop);
            nLeft = m_btnCancel.Location.X + m_btnCancel.Width + 16;
            m_btnStart.Location = new Point(nLeft, nTop);

            BackColor = ColorTranslator.FromHtml("#212A39");
            Controls.Add(m_lblContext);
            Controls.Add(m_lblTitle);
            Controls.Add(m_btnStart);
            Controls.Add(m_btnCancel);

            CenterToScreen();
            FormBorderStyle = FormBorderStyle.None;
            Name = "DlgRemindAdjEnc";
            ControlBox = false;
            TopMost = true;
            Region = System.Drawing.Region.FromHrgn(CreateRoundRectRgn(0, 0, Width, Height, 5, 5));
            // PostMessage only queues the message, so the main page handles it after the
            // constructor returns. It runs every time this dialog is constructed, whether or not
            // it is then shown.
            CsMod.ConstDef.PostMessage(Program.m_ctrl.m_handleMainPg,
                CsMod.ConstDef.nIdMsgUserDef,
                27, 25);
        }

        private void M_btnCancel_MouseClick(object sender, MouseEventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void M_btnStart_MouseClick(object sender, MouseEventArgs e)
        {
            // The message is posted before the dialog closes, so it is queued ahead of anything
            // the caller posts to the same window after ShowDialog returns OK.
            CsMod.ConstDef.PostMessage(Program.m_ctrl.m_handleMainPg,
                CsMod.ConstDef.nIdMsgUserDef,
                25, 0);

            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Overrides without calling the base, so Paint event handlers on this form are not raised;
        /// the child controls still paint themselves.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
        }
    }
}
