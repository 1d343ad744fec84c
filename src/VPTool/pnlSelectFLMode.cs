/*
 * Lets the user pick single or multiple focal-length calibration inside a panel that a parent
 * control hosts. Clicking a mode button records the choice and enables Next. Next shows
 * DlgResetEncoder over a dimming overlay when multiple was picked, stores the choice in
 * Program.m_ctrl.m_bMultiLensMode and posts a user-defined message to the parent. OnResize
 * re-centres every control on the panel's width, and a RESUME message shows the panel again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DortaRen;


namespace VPTool
{
    public class pnlSelectFLMode: Panel
    {
        /// <summary>
        /// Read by Next both to decide on the encoder dialog and to fill
        /// Program.m_ctrl.m_bMultiLensMode; stays false until Multiple is clicked.
        /// </summary>
        private bool m_bMultipleLens = false;
        private Label m_lblSubject;
        private Label m_lblPS;
        private Label m_lblWarning;
        private PictureBox m_pbWarning;
        private CsView.VPSecondaryBtn_kpDown m_btnSingle;
        private CsView.VPSecondaryBtn_kpDown m_btnMulti;
        private CsView.VPPrimaryBtn m_btnNext;

        private Point m_ptStartPoint = new Point(0, 0);
        private bool m_bDrag = false;


        /// <summary>
        /// Win32 GDI call returning a rounded-rectangle region handle that clips the mode buttons.
        /// </summary>
        [DllImport("Gdi32.dll", EntryPoint = "CreateRoundRectRgn")]
        private static extern IntPtr CreateRoundRectRgn
        (
            int nLeftRect,    // x-coordinate of upper-left corner
            int nTopRect,     // y-coordinate of upper-left corner
            int nRightRect,   // x-coordinate of lower-right corner
            int nBottomRect,  // y-coordinate of lower-right corner
            int nWidthEllipse, // width of ellipse
            int nHeightEillipse  // height of ellipse
        );

        /// <summary>
        /// Each Region is built after its Size, since CreateRoundRectRgn reads the current Width
        /// and Height; 5 by 5 gives slightly rounded corners.
        /// </summary>
        public pnlSelectFLMode()
        {
            InitializeComponent();

            m_btnMulti.Size = new Size(380 , 150);
            m_btnMulti.Region = Region.FromHrgn(
            CreateRoundRectRgn(0, 0, m_btnMulti.Width, m_btnMulti.Height, 5, 5));
            m_btnSingle.Size = new Size(380, 150);
            m_btnSingle.Region = Region.FromHrgn(
            CreateRoundRectRgn(0, 0, m_btnSingle.Width, m_btnSingle.Height, 5, 5));
            m_btnNext.Size = new Size(120, 36);

            this.BackColor = ColorTranslator.FromHtml("#131B26");
        }

        private void M_btnMulti_MouseClick(object sender, MouseEventArgs e)
        {
            m_bMultipleLens = true;
            m_btnNext.Enabled = true;
            // Selecting one mode puts the other button back to its normal state, and Invalidate
            // repaints it at once.
            m_btnSingle.setCurStat((int)CsView.VPSecondaryBtn_kpDown.emCurStat.NORM);
            m_btnSingle.Invalidate();
        }

        private void M_btnSingle_MouseClick(object sender, MouseEventArgs e)
        {
            m_bMultipleLens = false;
            m_btnNext.Enabled = true;
            m_btnMulti.setCurStat((int)CsView.VPSecondaryBtn_kpDown.emCurStat.NORM);
            m_btnMulti.Invalidate();
        }

        /// <summary>
        /// The encoder dialog shows only in multiple mode; the mode is stored and the message
        /// posted either way.
        /// </summary>
        private void M_btnNext_MouseClick(object sender, MouseEventArgs e)
        {
            if (m_bMultipleLens)
            {
                // A black, 70% opaque, maximized overlay owns the dialog and is disposed in
                // finally. Exceptions are swallowed and the dialog result is ignored, so the code
                // below always runs.
                Form overlayForm = new Form();
                try
                {
                    using (DlgResetEncoder form = new DlgResetEncoder())
                    {
                        form.TopMost = true;
                        overlayForm.StartPosition = FormStartPosition.Manual;
                        overlayForm.FormBorderStyle = FormBorderStyle.None;
                        overlayForm.Opacity = .7d;
                        overlayForm.BackColor = Color.Black;
                        overlayForm.WindowState = FormWindowState.Maximized;
                        overlayForm.TopMost = false;
                        overlayForm.Location = this.Location;
                        overlayForm.ShowInTaskbar = false;
                        overlayForm.Show();


                        form.Owner = overlayForm;
                        form.ShowDialog();
                    }
                }
                catch
                {

                }
                finally
                {
                    overlayForm.Dispose();
                }
            }

            // The mode is stored before posting because PostMessage only queues the message, so
            // the parent reads the setting when it handles it. Parent must not be null here, or
            // Parent.Handle throws.
            Program.m_ctrl.m_bMultiLensMode = m_bMultipleLens;
            CsMod.ConstDef.PostMessage(this.Parent.Handle, CsMod.ConstDef.nIdMsgUserDef, 20, 2);
        }

        private void M_pnlTitle_MouseDown(object sender, MouseEventArgs e)
        {
            m_ptStartPoint = e.Location;
            m_bDrag = true;
        }

        private void M_pnlTitle_MouseMove(object sender, MouseEventArgs e)
        {
            if(m_bDrag == true)
            {
                Point pt = new Point(e.X, e.Y);
                Point absolutePt = this.PointToScreen(pt);
                Point newPt = new Point(absolutePt.X - m_ptStartPoint.X, absolutePt.Y - m_ptStartPoint.Y);
                this.Location = newPt;
            }
        }

        private void M_pnlTitle_MouseUp(object sender, MouseEventArgs e)
        {
            m_bDrag = false;
        }

        /// <summary>
        /// Each position is derived from Width, top to bottom. At Width 1920 with 380 px buttons,
        /// Single is at x 555 and Multi at x 985, each 25 px from centre; Next is at 900, 90 px
        /// below them.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            int x = this.Width / 2 - m_lblSubject.Width / 2;
            int y = 120;
            m_lblSubject.Location = new Point(x, y);

            x = this.Width / 2 - m_lblPS.Width / 2;
            y = m_lblSubject.Location.Y + m_lblSubject.Height + 24;
            m_lblPS.Location = new Point(x, y);

            // The icon and label are centred together with a 4 px gap between them.
            x = this.Width / 2 - (m_lblWarning.Width + m_pbWarning.Width + 4) / 2;
            y = m_lblPS.Location.Y + m_lblPS.Height + 8;
            m_pbWarning.Location = new Point(x, y);

            x = m_pbWarning.Location.X + m_pbWarning.Width + 4;
            m_lblWarning.Location = new Point(x, y);


            x = this.Width / 2 - m_btnSingle.Width - 25;
            y = m_lblWarning.Location.Y + m_lblWarning.Height + 90;
            m_btnSingle.Location = new Point(x, y);

            x = this.Width / 2 + 25;
            y = m_btnSingle.Location.Y;
            m_btnMulti.Location = new Point(x, y);

            x = this.Width / 2 - m_btnNext.Width / 2;
            y = m_btnSingle.Location.Y + m_btnSingle.Height + 90;
            m_btnNext.Location = new Point(x, y);

            m_btnSingle.Visible = true;
            m_btnNext.Visible = true;
        }

        /// <summary>
        /// RESUME with CTRLVIEW shows the panel and raises it above its siblings. Other
        /// user-defined messages stop here, and every other message goes to base.
        /// </summary>
        protected override void DefWndProc(ref Message m)
        {
            long nWPara = m.WParam.ToInt64();
            long nLPara = m.LParam.ToInt64();

            if (m.Msg == CsMod.ConstDef.nIdMsgUserDef)
            {
                if (nWPara == (long)CsMod.emPanAction.RESUME)
                {
                    switch (nLPara)
                    {
                        case (long)CsMod.emPanID.CTRLVIEW:
                            this.Show();
                            this.BringToFront();
                            break;
                    }
                }
            }
            else
            {
                base.DefWndProc(ref m);
            }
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
        /// Next starts disabled until a mode button is clicked; the subtitle and warning use a
        /// dimmer text colour than the heading.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_btnSingle = new CsView.VPSecondaryBtn_kpDown();
            this.m_btnMulti = new CsView.VPSecondaryBtn_kpDown();
            this.m_btnNext = new CsView.VPPrimaryBtn();
            this.m_lblSubject = new System.Windows.Forms.Label();
            this.m_lblPS = new System.Windows.Forms.Label();
            this.m_lblWarning = new System.Windows.Forms.Label();
            this.m_pbWarning = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();


            this.m_lblSubject.Text = "Focal length calibration mode";
            this.m_lblSubject.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[(int)CsFont.PrivateFont.em.Medium], 38, GraphicsUnit.Pixel);
            this.m_lblSubject.ForeColor = ColorTranslator.FromHtml("#FFFFFF");
            this.m_lblSubject.AutoSize = true;
            this.m_lblSubject.Name = "m_lblSubject";

            this.m_lblPS.Text = "You can calibrate a single focal length or multiple focal lengths for your camera.";
            this.m_lblPS.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[(int)CsFont.PrivateFont.em.RobotoRegular], 16, GraphicsUnit.Pixel);
            this.m_lblPS.ForeColor = ColorTranslator.FromHtml("#B6C3D6");
            this.m_lblPS.AutoSize = true;
            this.m_lblPS.Name = "m_lblPS";

            this.m_lblWarning.Text = "Calibrating multiple focal lengths requires a lens encoder.";
            this.m_lblWarning.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[(int)CsFont.PrivateFont.em.RobotoRegular], 16, GraphicsUnit.Pixel);
            this.m_lblWarning.ForeColor = ColorTranslator.FromHtml("#B6C3D6");
            this.m_lblWarning.AutoSize = true;
            this.m_lblWarning.Name = "m_lblWarning";

            this.m_pbWarning.Image = global::VPTool.Properties.Resources.yellowWarning;
            this.m_pbWarning.Size = new System.Drawing.Size(20, 20);
            this.m_pbWarning.Name = "m_pbWarning";
            this.m_pbWarning.SizeMode = PictureBoxSizeMode.Zoom;

            this.m_btnNext.Text = "Next";
            this.m_btnNext.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[(int)CsFont.PrivateFont.em.RobotoBold], 16, GraphicsUnit.Pixel);
            this.m_btnNext.Enabled = false;
            this.m_btnNext.MouseClick += new System.Windows.Forms.MouseEventHandler(this.M_btnNext_MouseClick);
            this.m_btnNext.Name = "m_btnNext";

            this.m_btnSingle.Text = "Single focal length";
            this.m_btnSingle.MouseClick += new System.Windows.Forms.MouseEventHandler(this.M_btnSingle_MouseClick);
            this.m_btnSingle.Name = "m_btnSingle";

            this.m_btnMulti.Text = "Multiple focal lengths";
            this.m_btnMulti.MouseClick += new System.Windows.Forms.MouseEventHandler(this.M_btnMulti_MouseClick);            
            this.m_btnMulti.Name = "m_btnMulti";

            this.Controls.Add(this.m_btnMulti);
            this.Controls.Add(this.m_btnSingle);
            this.Controls.Add(this.m_btnNext);
            this.Controls.Add(this.m_lblPS);
            this.Controls.Add(this.m_lblSubject);
            this.Controls.Add(this.m_lblWarning);
            this.Controls.Add(this.m_pbWarning);

            this.components = new System.ComponentModel.Container();            
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Name = "pgSelectFL";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Disposed by Dispose when disposing is true.
        /// </summary>
        private IContainer components = null;
    }
}
