/*
 * Runs a custom-framed main window that stacks three pages (IP entry, mode selection and the main
 * page) in the area below a 32-pixel title panel and shows only one of them at a time. Page
 * changes, closing and z-order changes come in as a user-defined window message whose
 * WParam/LParam pair selects the action. Dragging the title panel moves the window and passes the
 * new location to the pages that track it. Settings are loaded from the ini file at construction
 * and saved when the close button is used, and the UDP client is shut down in OnClosed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VPTool.Properties;



namespace VPTool
{
    /// <summary>
    /// Window that replaces the system caption with its own title panel and picture-box buttons,
    /// laid out by hand in OnResize.
    /// </summary>
    public class pgCCTMain : Form
    {
        #region Parameter
        private PictureBox m_pbMaximize;
        private Panel m_pnlTitle;
        private Panel m_pnlCtrl;
        private PictureBox m_pbClose;
        private PictureBox m_pbMinimize;
        private Label m_lblTitleName;

        /// <summary>
        /// Set on mouse-down in the title panel and cleared on mouse-up; while set, every mouse
        /// move repositions the window.
        /// </summary>
        bool m_bDrag = false;
        /// <summary>
        /// Cursor offset inside the title panel at the moment of the press, kept so the grabbed
        /// point stays under the cursor while dragging.
        /// </summary>
        Point m_ptStartPoint = new Point(0, 0);

        pnlEnterIP m_pgEnterIP = new pnlEnterIP();
        pnlSelectFLMode m_pgSelectMode = new pnlSelectFLMode();
        /// <summary>
        /// Replaced in the constructor by an instance built with this form's handle, so the one
        /// created here is never shown.
        /// </summary>
        pnlMain m_pgMain = new pnlMain();

        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Initial Form Control
        public pgCCTMain()
        {
            InitializeComponent();

            //*** Window size ***//
            int nWidth = Screen.PrimaryScreen.Bounds.Width;
            int nHeight = Screen.PrimaryScreen.Bounds.Height;
            // Leaves a 100-pixel margin on the primary screen, e.g. 1920x1080 gives 1820x980
            // placed at (50,50); CenterToScreen below moves it again.
            this.Size = new Size(nWidth - 100, nHeight - 100);
            Location = new Point(50, 50);

            // Starts 20 pixels above the form's location; after a title drag it is set to the
            // form's location with no offset.
            m_pgEnterIP.m_ptParentLocation = new Point(Location.X, Location.Y - 20);

            //*** Title control ***//
            m_pnlTitle.Location = new Point(0, 0);
            m_pnlTitle.Size = new Size(nWidth - 100, 32);
            m_pnlTitle.BackColor = ColorTranslator.FromHtml("#2A3649");
            m_pnlTitle.Controls.Add(m_lblTitleName);
            m_pnlTitle.Controls.Add(m_pbClose);
            m_pnlTitle.Controls.Add(m_pbMinimize);
            m_pnlTitle.Controls.Add(m_pbMaximize);
            m_pnlTitle.MouseMove += M_pnlTitle_MouseMove;
            m_pnlTitle.MouseDown += M_pnlTitle_MouseDown;
            m_pnlTitle.MouseUp += M_pnlTitle_MouseUp;

            // Must run before any page reads settings; the matching saveIni happens in the
            // close-button handler.
            Program.m_ctrl.readIni();


            FormBorderStyle = FormBorderStyle.FixedSingle;

            BackColor = ColorTranslator.FromHtml("#131B26");

            // M_pbClose
            m_pbClose.MouseHover += new EventHandler(M_pbClose_MouseHover);
            m_pbClose.MouseLeave += new EventHandler(M_pbClose_MouseLeave);
            m_pbClose.MouseClick += new MouseEventHandler(M_btnClose_MouseClick);

            // M_pbMinimize
            m_pbMinimize.MouseHover += M_pbMinimize_MouseHover;
            m_pbMinimize.MouseLeave += M_pbMinimize_MouseLeave;
            m_pbMinimize.MouseClick += M_pbMinimize_MouseClick;

            CenterToScreen();


            Controls.Add(m_pgEnterIP);
            Controls.Add(m_pgSelectMode);

            // Reading Handle forces the window handle to exist, so the main page can be given a
            // handle that is already valid.
            m_pgMain = new pnlMain(false, this.Handle);
            Controls.Add(m_pgMain);

            // Page 19 is the IP-entry page, so the window always opens on it.
            selectPg(19);
        }

        private void M_pbMaximize_MouseLeave(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.Default;
            m_pbMaximize.BackColor = ColorTranslator.FromHtml("#2A3649");
        }

        private void M_pbMaximize_MouseHover(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.Hand;
            m_pbMaximize.BackColor = Color.Black;
        }

        private void M_pbMaximize_MouseClick(object sender, MouseEventArgs e)
        {
            // Maximizes first so that the layout in showMainPgLocation(2), which is
            // FormWindowState.Maximized, uses the maximized Width and Height.
            WindowState = FormWindowState.Maximized;

            showMainPgLocation(2);

            Program.m_ctrl.FormatLine("Main page set maximized", "Width:" + Width.ToString() + ", Height:" + Height.ToString());
            m_pgMain.Invalidate();
        }

        private void M_pbMinimize_MouseClick(object sender, MouseEventArgs e)
        {
            WindowState = FormWindowState.Minimized;
        }

        private void M_pbMinimize_MouseLeave(object sender, EventArgs e)
        {
            m_pbMinimize.BackColor = ColorTranslator.FromHtml("#2A3649");
        }

        private void M_pbMinimize_MouseHover(object sender, EventArgs e)
        {
            m_pbMinimize.BackColor = Color.Black;
        }

        private void M_pnlTitle_MouseDown(object sender, MouseEventArgs e)
        {
            m_ptStartPoint = e.Location;
            m_bDrag = true;
        }

        private void M_pnlTitle_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_bDrag)
            {
                Point ptTemp = new Point(e.X, e.Y);
                Point ptNew = PointToScreen(ptTemp);

                // Screen point minus press offset, e.g. cursor at screen (700,300) with a press
                // offset of (120,10) puts the window at (580,290).
                Point ptChangeLocation = new Point(ptNew.X - m_ptStartPoint.X, ptNew.Y - m_ptStartPoint.Y);

                Location = ptChangeLocation;

                // Both pages keep their own copy of the window position, so it must be pushed
                // after every move.
                m_pgMain.m_ptThisPgLocation = Location;

                m_pgEnterIP.m_ptParentLocation = Location;
            }
        }

        private void M_pnlTitle_MouseUp(object sender, MouseEventArgs e)
        {
            m_bDrag = false;
        }

        private void M_pbClose_MouseHover(object sender, System.EventArgs e)
        {
            m_pbClose.BackColor = Color.Red;
        }
        private void M_pbClose_MouseLeave(object sender, System.EventArgs e)
        {
            m_pbClose.BackColor = ColorTranslator.FromHtml("#2A3649");
        }

        private void M_btnClose_MouseClick(object sender, MouseEventArgs e)
        {
            // Confirmation is asked only while the main page is visible; from the other two pages
            // the window closes at once.
            if (m_pgMain.Visible)
            {
                // Uses the lens-file dialog when adding from history and work is pending: either
                // the extract list is non-empty or the mapping list and the focus mapping
                // dictionary differ in count.
                if (Program.m_ctrl.m_bAddFromHistory &&
                    (Program.m_ctrl.m_lssAddExtractLensCR.Count != 0 || (Program.m_ctrl.m_lsMappingTbl.Count != Program.m_ctrl.m_dicFocusMappingTbl.Count)))
                {
                    DlgStopAddingLensFile dlg = new DlgStopAddingLensFile();
                    if (dlg.ShowDialog() != DialogResult.OK)
                    {
                        // Cancel keeps the window open and returns focus to it without any
                        // teardown.
                        Activate();
                        return;
                    }
                    else
                    {
                        DialogResult = DialogResult.No;
                    }
                }
                else
                {

                    DialogResult result = CustomMessageBox.ShowMessage("If you quit now, you'll lose your progress, and you'll have to start the calibration process over from the beginning. Quit calibration?", MessageBoxButtons.OKCancel, "Quit calibration?", "Cancel", "Quit");
                    if (result != DialogResult.OK) {
                        Activate ();
                        return;
                    } else {
                        DialogResult = DialogResult.No;
                    }
                }
            }

            // Teardown order: main page, then IP page with its thread-abort flag set, then the
            // settings save, and Close last so OnClosed runs after all of them.
            if (m_pgMain != null)
                m_pgMain.OnClosed();

            if (m_pgEnterIP != null) {
                m_pgEnterIP.OnClosed ();
                m_pgEnterIP.m_bAbortThread = true;
            }

            Program.m_ctrl.saveIni();

            Close();
        }
        #endregion

        /// <summary>
        /// 跳到想看的頁面
        /// </summary>
        /// <param name="nIdPg">頁數</param>
        public void selectPg(int nIdPg)
        {
            // All three pages are hidden first, so an ID other than 19, 20 or 21 leaves none
            // visible.
            m_pgEnterIP.Hide();
            m_pgSelectMode.Hide();
            m_pgMain.Hide();
            if (nIdPg == 19)
                m_pgEnterIP.Show();
            else if (nIdPg == 20)
                m_pgSelectMode.Show();
            else if (nIdPg == 21)
            {
                // Radio buttons are refreshed before the page becomes visible;
                // showMainPgLocation(0) then lays it out in the normal window state.
                m_pgMain.updateRadioBtnSFLMFL();
                m_pgMain.Show();

                showMainPgLocation(0);
            }

        }

        private void showMainPgLocation()
        {
            // Resets to the normal state and the same screen-minus-100 size as the constructor,
            // also switching StartPosition to manual placement.
            WindowState = FormWindowState.Normal;

            int nWidth = Screen.PrimaryScreen.Bounds.Width;
            int nHeight = Screen.PrimaryScreen.Bounds.Height;
            this.Size = new Size(nWidth - 100, nHeight - 100);
            StartPosition = FormStartPosition.Manual;
            Location = new Point(50, 50);

            m_pnlTitle.Size = new Size(Width, 32);
            // Called with null to rerun the hand layout for the title buttons and the other two
            // pages at the new width.
            OnResize(null);

            Program.m_ctrl.FormatLine("Main page OnShown", "Screen.PrimaryScreen.Bounds.Width:" + Screen.PrimaryScreen.Bounds.Width.ToString() + ", Screen.PrimaryScreen.Bounds.Height:" + Screen.PrimaryScreen.Bounds.Height.ToString());

            int nNewX = 0;
            int nNewY = m_pnlTitle.Height;
            m_pgMain.Size = new Size(Width, Height - nNewY);
            m_pgMain.Location = new Point(nNewX, nNewY);

            m_pbMaximize.Visible = true;
        }

        private void showMainPgLocation(int nFormWindowState)
        {
            // The integer is compared with FormWindowState values (0 Normal, 1 Minimized, 2
            // Maximized); any other value skips straight to the layout below.
            switch (nFormWindowState)
            {
                case (int)FormWindowState.Normal:
                    int nWidth = Screen.PrimaryScreen.Bounds.Width;
                    int nHeight = Screen.PrimaryScreen.Bounds.Height;
                    this.Size = new Size(nWidth - 100, nHeight - 100);
                    Location = new Point(50, 50);

                    Program.m_ctrl.FormatLine("Main page OnShown", "Screen.PrimaryScreen.Bounds.Width:" + Screen.PrimaryScreen.Bounds.Width.ToString() + ", Screen.PrimaryScreen.Bounds.Height:" + Screen.PrimaryScreen.Bounds.Height.ToString());
                    break;
                case (int)FormWindowState.Minimized:
                    break;
                case (int)FormWindowState.Maximized:
                    WindowState = FormWindowState.Maximized;
                    break;
            }

            // The main page fills everything below the title panel, e.g. a height of 980 gives 948
            // at y=32.
            m_pnlTitle.Size = new Size(Width, 32);
            OnResize(null);

            int nNewX = 0;
            int nNewY = m_pnlTitle.Height;
            m_pgMain.Size = new Size(Width, Height - nNewY);
            m_pgMain.Location = new Point(nNewX, nNewY);
            m_pgMain.Invalidate();
            // The maximize button starts hidden and appears once the main page has been laid out.
            m_pbMaximize.Visible = true;
            // Location is stored after any size or state change in the switch, so the main page
            // sees the final position.
            m_pgMain.m_ptThisPgLocation = Location;
        }

        protected override void DefWndProc(ref Message m)
        {
            Int64 nParam1 = (long)m.WParam;
            Int64 nParam2 = (long)m.LParam;

            // Only this message ID is handled here, and it never reaches the base procedure;
            // WParam selects the case and LParam the action within it.
            if (m.Msg == CsMod.ConstDef.nIdMsgUserDef)
            {
                switch (nParam1)
                {
                    // (19,2) shows page 20 and (19,0) closes the window; other LParam values are
                    // ignored.
                    case 19:
                        if (nParam2 == 2)
                        {
                            selectPg(20);
                        }
                        else if (nParam2 == 0)
                        {
                            //*** 關閉視窗 ***//
                            Close();
                        }
                        break;
                    // (20,2) advances to page 21, the main page.
                    case 20:
                        if (nParam2 == 2)
                        {
                            selectPg(21);
                        }
                        break;
                    case 21:
                        if (nParam2 == 0)
                        {
                            //*** 關閉視窗 ***//
                            Close();
                        }
                        break;
                    // (24,2) brings the window to the front and (24,1) makes it topmost; (25,0)
                    // undoes topmost.
                    case 24:
                        {
                            if (nParam2 == 2)
                            {
                                BringToFront();
                                Program.m_ctrl.FormatLine("pgCCTMain", "this.BringToFront()");
                            }
                            else if (nParam2 == 1)
                            {
                                TopMost = true;
                                Program.m_ctrl.FormatLine("pgCCTMain", "this.TopMost = true");
                            }
                            break;

                        }
                    case 25:
                        if (nParam2 == 0)
                        {
                            TopMost = false;
                            Program.m_ctrl.FormatLine("pgCCTMain", "this.TopMost = false");
                        }
                        break;

                }
            }
            else
            {
                base.DefWndProc(ref m);
            }
        }

        /// <summary>
        /// Does not call the base handler, so it can be invoked directly with null from
        /// showMainPgLocation.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            int nNewWidth = Width;

            #region Layout control




            int nNewX = 0;
            int nNewY = m_pnlTitle.Height;
            // The IP and mode pages fill the area below the title panel; the main page is sized
            // separately in showMainPgLocation.
            m_pgEnterIP.Size = new Size(Width, Height - m_pnlTitle.Height);
            m_pgEnterIP.Location = new Point(nNewX, nNewY);
            m_pgSelectMode.Size = new Size(Width, Height - m_pnlTitle.Height);
            m_pgSelectMode.Location = new Point(nNewX, nNewY);

            m_pnlTitle.Size = new Size(nNewWidth, 32);
            nNewX = 4;
            nNewY = 4;
            m_lblTitleName.Location = new Point(nNewX * 6, nNewY * 2);
            // The label is as wide as the primary monitor and is clipped by the title panel.
            m_lblTitleName.Size = new Size(SystemInformation.PrimaryMonitorSize.Width, m_pnlTitle.Height - 12);
            m_pbClose.Size = new Size(12, 12);
            // Buttons are placed from the right edge: with a 1820-pixel width, close is at x=1780
            // (12 wide, 28 from the edge), minimize at 1748 and maximize at 1716, each 20 pixels
            // apart.
            m_pbClose.Location = new Point(m_pnlTitle.Width - m_pbClose.Width - 28, 12);

            m_pbMinimize.Size = new Size(12, 12);
            m_pbMinimize.Location = new Point(m_pbClose.Location.X - m_pbMinimize.Width - 20, 12);

            m_pbMaximize.Size = new Size(12, 12);
            m_pbMaximize.Location = new Point(m_pbMinimize.Location.X - m_pbMaximize.Width - 20, 12);
            #endregion
        }

        protected override void OnClosed(EventArgs e)
        {
            // Failures while shutting down the client are logged and not rethrown, so closing
            // always completes.
            try
            {
                if (m_pgMain != null)
                    m_pgMain.OnClosed();

                // Releases the client on the configured port before the UDP socket itself is
                // closed.
                Program.m_ctrl.closeClient(Program.m_ctrl.m_nPort);
                Program.m_ctrl.m_udpClient.Close();
            }
            catch (Exception ex)
            {
                Program.m_ctrl.FormatLine("pgIntroduction OnClosed()", ex.StackTrace + ", " + ex.ToString());
            }
        }
        #region Generater
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are disposed, and only on the explicit-dispose path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// UI function
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(pgCCTMain));
            this.m_pnlTitle = new System.Windows.Forms.Panel();
            this.m_pnlCtrl = new System.Windows.Forms.Panel();

            this.m_pbClose = new System.Windows.Forms.PictureBox();
            this.m_pbMinimize = new System.Windows.Forms.PictureBox();
            this.m_lblTitleName = new System.Windows.Forms.Label();
            this.m_pbMaximize = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbMinimize)).BeginInit();
            this.SuspendLayout();
            // 
            // m_pnlTitle
            // 
            this.m_pnlTitle.Location = new System.Drawing.Point(1158, 3);
            this.m_pnlTitle.Name = "m_pnlTitle";
            this.m_pnlTitle.Size = new System.Drawing.Size(210, 508);
            this.m_pnlTitle.TabIndex = 1;
            // 
            // m_pnlCtrl
            // 
            this.m_pnlCtrl.BackColor = System.Drawing.Color.White;
            this.m_pnlCtrl.Location = new System.Drawing.Point(0, 0);
            this.m_pnlCtrl.Name = "m_pnlCtrl";
            this.m_pnlCtrl.Size = new System.Drawing.Size(200, 100);
            this.m_pnlCtrl.TabIndex = 2;


            // 
            // m_pbMaximize
            // 
            this.m_pbMaximize.Image = global::VPTool.Properties.Resources.Icon_Maximum;
            this.m_pbMaximize.BackColor = ColorTranslator.FromHtml("#2A3649");
            this.m_pbMaximize.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.m_pbMaximize.Visible = false;
            this.m_pbMaximize.MouseClick += new MouseEventHandler(M_pbMaximize_MouseClick);
            this.m_pbMaximize.MouseHover += new EventHandler(M_pbMaximize_MouseHover);
            this.m_pbMaximize.MouseLeave += new EventHandler(M_pbMaximize_MouseLeave);
            // 
            // m_pbClose
            // 
            this.m_pbClose.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(54)))), ((int)(((byte)(73)))));
            this.m_pbClose.Image = global::VPTool.Properties.Resources.close;
            this.m_pbClose.Location = new System.Drawing.Point(193, 126);
            this.m_pbClose.Name = "m_pbClose";
            this.m_pbClose.Size = new System.Drawing.Size(439, 311);
            this.m_pbClose.TabIndex = 4;
            this.m_pbClose.TabStop = false;
            this.m_pbClose.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // m_pbMinimize
            // 
            this.m_pbMinimize.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(54)))), ((int)(((byte)(73)))));
            this.m_pbMinimize.Image = global::VPTool.Properties.Resources.minimize;
            this.m_pbMinimize.Location = new System.Drawing.Point(193, 126);
            this.m_pbMinimize.Name = "m_pbMinimize";
            this.m_pbMinimize.Size = new System.Drawing.Size(439, 311);
            this.m_pbMinimize.TabIndex = 4;
            this.m_pbMinimize.TabStop = false;
            this.m_pbMinimize.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // m_lblTitleName
            // 
            this.m_lblTitleName.AutoSize = true;
            this.m_lblTitleName.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[0], 14F, System.Drawing.GraphicsUnit.Pixel);
            this.m_lblTitleName.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
            this.m_lblTitleName.Location = new System.Drawing.Point(267, 489);
            this.m_lblTitleName.Name = "m_lblTitleName";
            this.m_lblTitleName.Size = new System.Drawing.Size(96, 20);
            this.m_lblTitleName.TabIndex = 9;
            this.m_lblTitleName.Text = "OBRIREX Calibration Tool";

            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.m_pnlTitle);
            this.ControlBox = false;
            this.Name = "pgIntroduction";
            ((System.ComponentModel.ISupportInitialize)(this.m_pbClose)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
