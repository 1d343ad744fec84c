/*
 * Lets the user pick single or multiple focal-length calibration in a maximized window with its
 * own title panel, then hands off to pgMain. The two mode buttons set m_bMultipleLens and enable
 * Next. Next first shows DlgResetEncoder over a dimming overlay if multiple was picked, then hides
 * this form and runs pgMain modally with the choice and this window's handle. The pgMain result,
 * or a user-defined RESUME message, decides when this form shows again. Closing the form stops
 * what pgMain started, then closes the program's client on its port and its UDP client.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace VPTool
{   
    public class pgSelectFL : Form
    {
        /// <summary>
        /// False for single and true for multiple; stays false until Multiple is clicked, and Next
        /// reads it both to decide on the encoder dialog and to build pgMain.
        /// </summary>
        private bool m_bMultipleLens = false;

        /// <summary>
        /// A new pgMain is created on each Next click; OnClosed and DefWndProc touch it only when
        /// it is not null.
        /// </summary>
        private pgMain m_pgmain;

        private Label m_lblTitleName;
        private Label m_lblSubject;
        private Label m_lblPS;
        private Label m_lblWarning;

        private Panel m_pnlTitle;
        private PictureBox m_pbClose;
        private PictureBox m_pbMinimize;   
        
        private PictureBox m_pbWarning;
        
        private CsView.VPSecondaryBtn_kpDown m_btnSingle;
        private CsView.VPSecondaryBtn_kpDown m_btnMulti;
        private CsView.VPPrimaryBtn m_btnNext;

        /// <summary>
        /// Cursor position inside the title panel at mouse-down; with m_bDrag it lets the form be
        /// moved while the button is held.
        /// </summary>
        private Point m_ptStartPoint = new Point(0, 0);
        private bool m_bDrag = false;


        /// <summary>
        /// Win32 GDI call that returns a rounded-rectangle region handle, used here to clip the
        /// mode buttons' shape.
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
        /// Each Region is built after its Size is set, because CreateRoundRectRgn takes the current
        /// Width and Height; a 5 by 5 ellipse rounds the corners slightly. The title panel spans
        /// the primary monitor width at height 32, and OnResize sizes the title label from that
        /// height.
        /// </summary>
        public pgSelectFL()
        {
            InitializeComponent();

            this.m_pnlTitle.Location = new Point(0, 0);
            this.m_pnlTitle.Size = new Size(SystemInformation.PrimaryMonitorSize.Width, 32);

            m_btnMulti.Size = new Size(380 , 150);
            m_btnMulti.Region = Region.FromHrgn(
            CreateRoundRectRgn(0, 0, m_btnMulti.Width, m_btnMulti.Height, 5, 5));
            m_btnSingle.Size = new Size(380, 150);
            m_btnSingle.Region = Region.FromHrgn(
            CreateRoundRectRgn(0, 0, m_btnSingle.Width, m_btnSingle.Height, 5, 5));
            m_btnNext.Size = new Size(120, 36);

            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.BackColor = ColorTranslator.FromHtml("#131B26");
        }

        /// <summary>
        /// Picking Multiple returns the Single button to its NORM state and Invalidate repaints it
        /// at once; M_btnSingle_MouseClick mirrors this.
        /// </summary>
        private void M_btnMulti_MouseClick(object sender, MouseEventArgs e)
        {
            m_bMultipleLens = true;
            m_btnNext.Enabled = true;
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
        /// The encoder dialog step runs only for multiple lenses; both paths then go on to pgMain.
        /// </summary>
        private void M_btnNext_MouseClick(object sender, MouseEventArgs e)
        {
            DialogResult dr;

            if (m_bMultipleLens)
            {
                // The overlay is a black, 70% opaque, maximized window kept out of the taskbar and
                // shown before the dialog, which it owns. The finally block removes it whether the
                // dialog closes normally or throws. Exceptions are swallowed and the dialog result
                // is not read, so the flow always continues to pgMain.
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
            
            // Hiding first leaves only pgMain visible; ShowDialog blocks here until pgMain closes,
            // and this window's handle is passed to it along with the mode.
            this.Hide();
            m_pgmain = new pgMain(m_bMultipleLens, this.Handle);

            m_pgmain.StartPosition = FormStartPosition.CenterParent;
            m_pgmain.Size = new Size(1000, 500);

            dr =  (DialogResult) m_pgmain.ShowDialog();

            // Yes or Cancel brings this screen back. No posts 0,-1 to Parent, if there is one. Any
            // other result leaves the form hidden.
            if(dr == DialogResult.Yes || dr == DialogResult.Cancel)
            {                
                this.Show();
            }
            else if(dr == DialogResult.No && this.Parent != null)
            {
                CsMod.ConstDef.PostMessage(this.Parent.Handle, CsMod.ConstDef.nIdMsgUserDef, 0, -1);
            }
        }

        private void M_pbMinimize_MouseClick(object sender, MouseEventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }
        private void M_pbMinimize_MouseLeave(object sender, EventArgs e)
        {
            m_pbMinimize.BackColor = ColorTranslator.FromHtml("#2A3649");
        }

        private void M_pbMinimize_MouseHover(object sender, EventArgs e)
        {
            m_pbMinimize.BackColor = Color.Black;
        }

        private void M_pbClose_MouseHover(object sender, EventArgs e)
        {
            m_pbClose.BackColor = Color.Red;
        }

        private void M_pbClose_MouseLeave(object sender, EventArgs e)
        {
            m_pbClose.BackColor = ColorTranslator.FromHtml("#2A3649");
        }

        /// <summary>
        /// saveIni runs before Close, so settings are written before OnClosed stops the cameras and
        /// closes the UDP client.
        /// </summary>
        private void M_btnClose_MouseClick(object sender, MouseEventArgs e)
        {
            Program.m_ctrl.saveIni();
            this.Close();
        }

        private void M_pnlTitle_MouseDown(object sender, MouseEventArgs e)
        {
            m_ptStartPoint = e.Location;
            m_bDrag = true;
        }

        /// <summary>
        /// The press point is subtracted from the cursor's screen position, both measured from the
        /// client origin. For example, a press at (100,10) and a cursor now at (130,12) shift the
        /// form 30 right and 2 down.
        /// </summary>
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
        /// Places every control from the current Width, so the layout stays centred when the form
        /// is maximized or moved to another size.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            int x = 4;
            int y = 4;
            
            // With x and y both 4, the title sits at (24, 8), and its height is the 32 px title
            // panel minus 12, which is 20.
            m_lblTitleName.Location = new Point(x * 6, y * 2);
            m_lblTitleName.Size = new Size(SystemInformation.PrimaryMonitorSize.Width, m_pnlTitle.Height - 12);

            m_pbClose.Size = new Size(12, 12);
            // Close sits 28 px in from the right edge, and minimize sits 20 px to its left; both
            // are 12 by 12 and 12 px from the top.
            m_pbClose.Location = new Point(this.Width - m_pbClose.Width - 28, 12);

            m_pbMinimize.Size = new Size(12, 12);
            m_pbMinimize.Location = new Point(m_pbClose.Location.X - m_pbMinimize.Width - 20, 12);


            x = this.Width / 2 - m_lblSubject.Width / 2;
            y = 120;
            m_lblSubject.Location = new Point(x, y);

            x = this.Width / 2 - m_lblPS.Width / 2;
            y = m_lblSubject.Location.Y + m_lblSubject.Height + 24;
            m_lblPS.Location = new Point(x, y);

            // The 20 px warning icon and the warning label are centred as one unit with a 4 px
            // gap, so the label's x follows from the icon's.
            x = this.Width / 2 - (m_lblWarning.Width + m_pbWarning.Width + 4) / 2;
            y = m_lblPS.Location.Y + m_lblPS.Height + 8;
            m_pbWarning.Location = new Point(x, y);

            x = m_pbWarning.Location.X + m_pbWarning.Width + 4;
            m_lblWarning.Location = new Point(x, y);


            // The buttons sit 25 px on either side of the centre. At Width 1920 with 380 px
            // buttons, Single is at x 555, Multi at x 985, and Next at 960 - 60 = 900.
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
        /// The stop calls run in order inside one try. If any of them throws, the rest are skipped
        /// and the error is logged, while the thread abort below still runs.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            if (m_pgmain != null)
            {
                try
                {
                    m_pgmain.StopDirectShow();
                    m_pgmain.StopDeckLinkCam();

                    if (m_pgmain.bSeccDecklink)
                    {
                        m_pgmain.releaseBMDFunction();
                    }

                    m_pgmain.StopAjaThread();
                    m_pgmain.StopAjaDllThread();
                }
                catch (Exception ex)
                {
                    Program.m_ctrl.FormatLine("pgSelectFL-OnClosed()" , "Failed to close Camera: " + ex);
                }
                if(m_pgmain.m_threadGetPos != null)
                {
                    m_pgmain.m_threadGetPos.Abort();
                    m_pgmain.m_threadGetPos = null;
                }
            }

            
            // Runs even when pgMain was never created, so Program.m_ctrl must already be set up.
            Program.m_ctrl.closeClient(Program.m_ctrl.m_nPort);
            Program.m_ctrl.m_udpClient.Close();
        }

        /// <summary>
        /// Handles the user-defined message itself: RESUME with CTRLVIEW shows this form and hides
        /// pgMain. Any other user-defined message is consumed without reaching base, and all other
        /// messages go to base.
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
                            if (m_pgmain != null)
                                m_pgmain.Hide();
                            break;
                    }
                }
            }
            else
            {
                base.DefWndProc(ref m);
            }
        }        

        /// <summary>
        /// Disposes the components container along with the form.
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
        /// The sizes and locations given here to the title pictures, title label and title panel
        /// are replaced in the constructor and OnResize; Next starts disabled until a mode is
        /// picked.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblTitleName = new System.Windows.Forms.Label();
            this.m_pnlTitle = new System.Windows.Forms.Panel();
            this.m_pbClose = new System.Windows.Forms.PictureBox();
            this.m_pbMinimize = new System.Windows.Forms.PictureBox();
            this.m_btnSingle = new CsView.VPSecondaryBtn_kpDown();
            this.m_btnMulti = new CsView.VPSecondaryBtn_kpDown();
            this.m_btnNext = new CsView.VPPrimaryBtn();
            this.m_lblSubject = new System.Windows.Forms.Label();
            this.m_lblPS = new System.Windows.Forms.Label();
            this.m_lblWarning = new System.Windows.Forms.Label();
            this.m_pbWarning = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbMinimize)).BeginInit();
            this.SuspendLayout();

            this.m_lblSubject.Text = "Focal length calibration mode";
            this.m_lblSubject.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[(int)CsFont.PrivateFont.em.Medium], 38, GraphicsUnit.Pixel);
            this.m_lblSubject.ForeColor = ColorTranslator.FromHtml("#FFFFFF");
            this.m_lblSubject.AutoSize = true;
            this.m_lblSubject.Name = "m_lblSubject";

            this.m_lblPS.Text = "You can calibrate a single focal length or multiple focal lengths for your camera.";
            this.m_lblPS.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[(int)CsFont.PrivateFont.em.RobotoRegular], 16, GraphicsUnit.Pixel);
            this.m_lblPS.ForeColor = ColorTranslator.FromHtml("#FFFFFF");
            this.m_lblPS.AutoSize = true;
            this.m_lblPS.Name = "m_lblPS";

            this.m_lblWarning.Text = "Calibrating multiple focal lengths requires a lens encoder.";
            this.m_lblWarning.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[(int)CsFont.PrivateFont.em.RobotoRegular], 16, GraphicsUnit.Pixel);
            this.m_lblWarning.ForeColor = ColorTranslator.FromHtml("#FFFFFF");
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

            this.m_pbClose.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(54)))), ((int)(((byte)(73)))));
            this.m_pbClose.Image = global::VPTool.Properties.Resources.close;            
            this.m_pbClose.Location = new System.Drawing.Point(193, 126);
            this.m_pbClose.Name = "m_pbClose";
            this.m_pbClose.Size = new System.Drawing.Size(439, 311);
            this.m_pbClose.TabStop = false;
            this.m_pbClose.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.m_pbClose.MouseHover += new System.EventHandler(this.M_pbClose_MouseHover);
            this.m_pbClose.MouseLeave += new System.EventHandler(this.M_pbClose_MouseLeave);
            this.m_pbClose.MouseClick += new System.Windows.Forms.MouseEventHandler(this.M_btnClose_MouseClick);


            this.m_pbMinimize.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(54)))), ((int)(((byte)(73)))));
            this.m_pbMinimize.Image = global::VPTool.Properties.Resources.minimize;            
            this.m_pbMinimize.Location = new System.Drawing.Point(193, 126);
            this.m_pbMinimize.Name = "m_pbMinimize";
            this.m_pbMinimize.Size = new System.Drawing.Size(439, 311);
            this.m_pbMinimize.TabStop = false;
            this.m_pbMinimize.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.m_pbMinimize.MouseHover += new System.EventHandler(this.M_pbMinimize_MouseHover);
            this.m_pbMinimize.MouseLeave += new System.EventHandler(this.M_pbMinimize_MouseLeave);
            this.m_pbMinimize.MouseClick += new System.Windows.Forms.MouseEventHandler(this.M_pbMinimize_MouseClick);

            this.m_lblTitleName.AutoSize = true;
            this.m_lblTitleName.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[(int)CsFont.PrivateFont.em.RobotoRegular], 14, System.Drawing.GraphicsUnit.Pixel);
            this.m_lblTitleName.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
            this.m_lblTitleName.Location = new System.Drawing.Point(267, 489);
            this.m_lblTitleName.Name = "m_lblTitleName";
            this.m_lblTitleName.Size = new System.Drawing.Size(96, 20);
            this.m_lblTitleName.TabIndex = 2;
            this.m_lblTitleName.Text = "VIVE Calibration Tool";
            // 
            // m_pnlTitle
            // 
            this.m_pnlTitle.Location = new System.Drawing.Point(1158, 3);
            this.m_pnlTitle.Name = "m_pnlTitle";
            this.m_pnlTitle.Size = new System.Drawing.Size(210, 508);
            this.m_pnlTitle.TabIndex = 1;
            this.m_pnlTitle.BackColor = System.Drawing.ColorTranslator.FromHtml("#2A3649");
            this.m_pnlTitle.Controls.Add(this.m_lblTitleName);
            this.m_pnlTitle.Controls.Add(this.m_pbClose);
            this.m_pnlTitle.Controls.Add(this.m_pbMinimize);
            this.m_pnlTitle.MouseMove += new System.Windows.Forms.MouseEventHandler(this.M_pnlTitle_MouseMove);
            this.m_pnlTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.M_pnlTitle_MouseDown);
            this.m_pnlTitle.MouseUp += new System.Windows.Forms.MouseEventHandler(this.M_pnlTitle_MouseUp);

            this.Controls.Add(this.m_pnlTitle);
            this.Controls.Add(this.m_btnMulti);
            this.Controls.Add(this.m_btnSingle);
            this.Controls.Add(this.m_btnNext);
            this.Controls.Add(this.m_lblPS);
            this.Controls.Add(this.m_lblSubject);
            this.Controls.Add(this.m_lblWarning);
            this.Controls.Add(this.m_pbWarning);

            this.ControlBox = false;
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Name = "pgSelectFL";
            ((System.ComponentModel.ISupportInitialize)(this.m_pbClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbMinimize)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private IContainer components = null;
    }
}
