/*
 * Draws the progress dialogs of a software update flow: CsProgLong paints a thin gradient bar with
 * rounded ends from a 0–100 value, and UpdateProgDlg and DownloadProgDlg host one together with a
 * title, a status line, a downloaded/total MB label and a cancel button. The dialogs take progress
 * and lifecycle signals through a user-defined window message, where wParam picks the action and
 * lParam carries a percent or a step code. A bound worker gets the dialog's window handle and is
 * stopped through abortThread on every cancel or close path. UpdateProgDlg switches between a
 * small animated checking layout and a wider bar layout through m_bCheckingStep. DlgOnlineUpdate
 * drives the check, download and install sequence: init starts the controller's update thread, a
 * 100 ms UI timer polls the shared download progress and enforces a five-minute limit, and each
 * completed or failed step either shows a prompt, whose answer resumes the worker or ends the
 * dialog, or changes the layout, text or result.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using DortaRen;

namespace VPTool
{
    /// <summary>
    /// A panel that paints a 6-pixel-high track centred in its height, with a fill whose length
    /// follows m_nProg; both images come from a folder picked by the current background colour
    /// setting.
    /// </summary>
    public class CsProgLong : CsView.CsPnl
    {
        /// <summary>
        /// Percent filled, 0 to 100; a value of 0 or below draws only the track. The dialogs write
        /// it and then call Invalidate to repaint.
        /// </summary>
        public int m_nProg = 0;
        /// <summary>
        /// Track image; when its file is missing it stays null and OnPaint returns before painting
        /// anything, not even the clear.
        /// </summary>
        public Image m_imgBg = null;
        /// <summary>
        /// Cap image that supplies the 3-pixel rounded ends of the fill.
        /// </summary>
        public Image m_imgFg = null;

        public int m_nWidth = 0;
        public CsProgLong()
        {
            // The colour-table entry selected by nColorBkgnd names the subfolder, so a different
            // colour setting loads a different image set for bars constructed afterwards.
            string p_strFilePath = string.Format(@"{0}\{1}\{2}\progress_bar_f.png", "app", "img", CsMod.ConstDef.ColorBkgndTb[CsMod.ConstDef.nColorBkgnd]);

            // Resolved against the application base directory, so the working directory does not
            // affect which file is found.
            string p_strFullPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, p_strFilePath);
            if (System.IO.File.Exists(p_strFullPath))
                m_imgFg = Image.FromStream(new MemoryStream(System.IO.File.ReadAllBytes(p_strFullPath)));


            p_strFilePath = string.Format(@"{0}\{1}\{2}\progress_bar_b.png", "app", "img", CsMod.ConstDef.ColorBkgndTb[CsMod.ConstDef.nColorBkgnd]);
            p_strFullPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, p_strFilePath);
            if (System.IO.File.Exists(p_strFullPath))
                m_imgBg = Image.FromStream(new MemoryStream(System.IO.File.ReadAllBytes(p_strFullPath)));

            // Same dark colour the dialogs clear to, so the panel blends into them.
            BackColor = System.Drawing.ColorTranslator.FromHtml("#212A39");

        }
        

        protected override void OnPaint(PaintEventArgs e)
        {
            if (m_imgBg == null)
                return;

            int xx_pos, yy_pos, W2, W3, H;
            Rectangle rc;

            H = 50;
            int nPrgH = 6;
            // Track rectangle: full panel width, 6 px tall, vertically centred; in a 20-pixel-high
            // panel it starts at y = (20 − 6) / 2 = 7.
            Rectangle rc0 = new Rectangle(0, (Height - nPrgH) / 2, Width, nPrgH);

            // Clearing first keeps a shorter fill, after m_nProg drops, from leaving earlier
            // pixels on screen.
            e.Graphics.Clear(System.Drawing.ColorTranslator.FromHtml("#212A39"));

            // Background
            xx_pos = rc0.Left;
            yy_pos = rc0.Top;
            // Left part of the track, m_imgBg.Width/3 wide on screen, filled from the left half of
            // the source image, which DrawImage scales into that width.
            rc = new Rectangle(xx_pos, yy_pos, m_imgBg.Width / 3, nPrgH);
            e.Graphics.DrawImage(m_imgBg, rc, 0, 0, m_imgBg.Width / 2, nPrgH, GraphicsUnit.Pixel);
            // rc0.Width from here on adds up the on-screen widths of the track parts drawn.
            rc0.Width = rc.Width;

            xx_pos = rc0.Right;
            // Right part, 350 px wide, placed the image width plus 28 px in from the panel's right
            // edge; its source x depends on the panel width.
            rc = new Rectangle(Width - m_imgBg.Width - 28, yy_pos, 350, nPrgH);
            e.Graphics.DrawImage(m_imgBg, rc, Width / 3 + 30, 0, m_imgBg.Width / 2, nPrgH, GraphicsUnit.Pixel);
            rc0.Width += rc.Width;

            //middle background
            W2 = rc0.Width - 36;
            xx_pos = rc0.Left + 18;
            rc = new Rectangle(xx_pos, yy_pos, W2, nPrgH);

            // Progress
            if (m_nProg > 0)
            {
                // Fill length is scaled on a fixed 396-pixel span, not on the panel width: 50
                // gives 198 px, 100 gives 396 px, and 1 gives 3 px after integer division.
                int W = 396 * m_nProg / 100;
                xx_pos = rc0.Left;
                yy_pos = rc0.Top;
                // A fill no longer than the track height (m_nProg 1 gives 3 px) is drawn as one
                // 6×6 cap, so it never looks thinner than its rounded end.
                if (W <= nPrgH)
                {
                    rc = new Rectangle(xx_pos, yy_pos, nPrgH, nPrgH);
                    e.Graphics.DrawImage(m_imgFg, rc, 0, 0, m_imgFg.Width - nPrgH, nPrgH, GraphicsUnit.Pixel);
                }
                else
                {
                    // Left rounded end: the first 3 source pixels of the cap image.
                    rc = new Rectangle(xx_pos, yy_pos, nPrgH / 2, nPrgH);
                    e.Graphics.DrawImage(m_imgFg, rc, 0, 0, nPrgH / 2, nPrgH, GraphicsUnit.Pixel);

                    //#0763AE->#097CDA
                    int W1 = W / 2;
                    // Each half is rendered into its own bitmap with a horizontal gradient, then
                    // copied into place.
                    Bitmap btm = new Bitmap(W1, nPrgH);
                    Rectangle rc3 = new Rectangle(0, 0, (W1), nPrgH);
                    using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(btm))
                    {
                        using (System.Drawing.Drawing2D.LinearGradientBrush br = new System.Drawing.Drawing2D.LinearGradientBrush(rc3, System.Drawing.ColorTranslator.FromHtml("#0763AE"), System.Drawing.ColorTranslator.FromHtml("#097CDA"), System.Drawing.Drawing2D.LinearGradientMode.Horizontal))
                        {
                            g.FillRectangle(br, rc3);
                        }
                    }
                    // The first half starts right after the 3-pixel left end.
                    xx_pos = rc0.Left + nPrgH / 2;
                    W2 = W1;
                    rc = new Rectangle(xx_pos, yy_pos, W2, nPrgH);
                    e.Graphics.DrawImage(btm, rc, 0, 0, W2, nPrgH, GraphicsUnit.Pixel);

                    //#097CDA->#CEEEF8
                    btm = new Bitmap(W - W1, nPrgH);
                    rc3 = new Rectangle(0, 0, (W - W1), nPrgH);
                    using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(btm))
                    {
                        using (System.Drawing.Drawing2D.LinearGradientBrush br = new System.Drawing.Drawing2D.LinearGradientBrush(rc3, System.Drawing.ColorTranslator.FromHtml("#097CDA"), System.Drawing.ColorTranslator.FromHtml("#CEEEF8"), System.Drawing.Drawing2D.LinearGradientMode.Horizontal))
                        {
                            g.FillRectangle(br, rc3);
                        }
                    }
                    // The second half begins where the first ends, at left + 3 + W/2, which equals
                    // left + 3 + W1.
                    xx_pos = rc0.Left + nPrgH / 2 + W / 2;
                    W2 = W - W1;
                    rc = new Rectangle(xx_pos, yy_pos, W2, nPrgH);
                    // Its source width is 3 px short of the destination width, so the source is
                    // stretched across the slot.
                    e.Graphics.DrawImage(btm, rc, 0, 0, W2 - nPrgH / 2, nPrgH, GraphicsUnit.Pixel);

                    // Right rounded end sits after the 3-pixel left end and the W-pixel fill and
                    // takes the last 3 source pixels of the cap image; at 100 percent it is at x =
                    // left + 399.
                    xx_pos = rc0.Left + nPrgH / 2 + W;
                    rc = new Rectangle(xx_pos, yy_pos, nPrgH / 2, nPrgH);
                    e.Graphics.DrawImage(m_imgFg, rc, m_imgFg.Width - nPrgH / 2, 0, nPrgH / 2, nPrgH, GraphicsUnit.Pixel);
                }
            }


        }
    }
    /// <summary>
    /// Borderless dialog with rounded corners and two layouts chosen by m_bCheckingStep: a 360×230
    /// checking view with a looping frame animation, and a 460×230 view with the bar, a status line
    /// and an MB counter.
    /// </summary>
    public class UpdateProgDlg : CsView.CsDlg
    {
        /// <summary>
        /// System.Timers timer that advances the animation frame every 100 ms; it starts in the
        /// constructor and then runs only while the dialog is visible.
        /// </summary>
        public System.Timers.Timer m_timer;

        /**
         * @brief Constructor
         */
        public UpdateProgDlg()
        {
            m_prog.m_nWidth = 420;

            // Entries keyed by the English text and mapped to the same text, so the lookups in
            // OnClickCancel and the message handlers find a value.
            m_dicLang["Cancel the current process?"] = "Cancel the current process?";
            m_dicLang["Please wait."] = "Please wait.";

            m_imgIco = Properties.Resources.LoadingCircle;
            
            m_pbIcon.BackColor = System.Drawing.ColorTranslator.FromHtml("#212A39");

            // Stays hidden until OnPaint switches to the update layout.
            m_prog.Visible = false;
            this.Controls.Add(m_prog);
            this.Controls.Add(m_pbIcon);

            m_objMsg.m_sVal = m_dicLang["Please wait."];
            m_objTitle.m_sVal = "Checking for updates...";

            ControlBox = false;
            // Centres on the size the form has at this point, before OnResize sets the final size.
            CenterToScreen();

            // Without a border the form is clipped to a rounded rectangle with 5-pixel corner
            // ellipses.
            FormBorderStyle = FormBorderStyle.None;
            // postion and size of round corner
            this.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, this.Width, this.Height, 5, 5));

            m_timer = new System.Timers.Timer();
            m_timer.Interval = 100;
            m_timer.Elapsed += OnTimer;
            // Started before the frames load; OnTimer only advances an index and repaints, and
            // OnPaint skips any index that has no loaded frame.
            m_timer.Start();

            string p_strFile;
            // m_nCntIco is set by a field initialiser, so it already holds 89 when the constructor
            // body runs.
            for(int i=0; i< m_nCntIco; i++)
            {

                // Built from the current working directory, unlike CsProgLong which uses the base
                // directory; index 7 becomes "_0007.png" through the D4 format.
                p_strFile = System.IO.Directory.GetCurrentDirectory() + "\\app\\img\\VP\\LoadingIcon\\Loading Icon_40px_" + i.ToString("D4") + ".png";

                // Missing frames are skipped, so the list may hold fewer than m_nCntIco images,
                // and every frame after a gap moves to a lower index.
                if (System.IO.File.Exists(p_strFile) == true)
                    m_lstIcon.Add( System.Drawing.Image.FromFile(p_strFile) );
            }
        }

        /**
         * @brief Window procedure
         * @param m [IO] Message
         */
        protected override void DefWndProc(ref Message m)
        {
            long wParam = m.WParam.ToInt64();
            long lParam = m.LParam.ToInt64();

            // wParam picks the action and lParam carries the value; message ids other than the
            // user-defined one go to the base procedure.
            if (m.Msg == CsMod.ConstDef.nIdMsgUserDef) // Special message defined by user
            {
                if (wParam == (long)CsMod.ConstDef.EN_USER_MSG.MSG_PROGRESS_PERCENT)
                {
                    // Clamped only from above: 150 becomes 100, while a negative value passes
                    // through and CsProgLong draws no fill for it.
                    m_prog.m_nProg = Math.Min(100, (int)lParam);
                    m_prog.Invalidate();
                }
                else if (wParam == (long)CsMod.ConstDef.EN_USER_MSG.MSG_PROC_COMPLETE) // Process is completed
                {
                    m_objMsg.m_sVal = m_dicLang["Please wait."];
                    Invalidate();
                }
                else if (wParam == 0) // Close
                {
                    // wParam 0 is tested after the two named codes. The worker is stopped before
                    // the result is set, and assigning DialogResult on a modal form closes it.
                    // User messages with any other wParam match no branch and are not passed to
                    // the base procedure.
                    abortThread();
                    DialogResult = DialogResult.OK;
                }
            }
            else base.DefWndProc(ref m);
        }

        /**
         * @brief Exit process
         * @param e [IO] Event information
         */
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Each close path stops the bound worker; abortThread returns at once when nothing is
            // bound.
            abortThread();
        }

        /**
         * @brief Lays out the dialog
         * @param e [IO] Event information
         */
        protected override void OnResize(EventArgs e)
        {
            // Checking layout at a fixed 360×230; the message rectangle is not placed here, so the
            // bar position below follows whatever m_objMsg.m_rect already holds.
            if (m_bCheckingStep)
            {
                SuspendLayout();
                ClientSize = new System.Drawing.Size(360, 230);
                this.Size = new System.Drawing.Size(360, 230);
                ResumeLayout();
                // 296-pixel title centred: 360/2 − 148 = 32, spanning 32 to 328.
                int xx_pos = ClientSize.Width / 2 - 148;
                int yy_pos = 30;
                m_objTitle.m_rect = new Rectangle(xx_pos, yy_pos, 296, 20);
                yy_pos += 24;
                int offset = 7;
                yy_pos += offset;

                yy_pos = m_objMsg.m_rect.Bottom + 20 ;
                int pb_width = ClientSize.Width - (36 * 2); /** @note Fixed width */
                xx_pos = ClientSize.Width / 2 - 148;
                m_prog.Location = new System.Drawing.Point(xx_pos, yy_pos);
                m_prog.Size = new System.Drawing.Size(420, 20);
                m_prog.Visible = false;

                m_pbIcon.Size = new System.Drawing.Size(40, 40);
                // 40×40 animation box centred: x = 180 − 20 = 160, y = title bottom 50 + 36 = 86.
                m_pbIcon.Location = new System.Drawing.Point(this.ClientSize.Width/2 - 20, m_objTitle.m_rect.Bottom+36);
            }
            else
            {
                SuspendLayout();
                // Update layout, 460 wide: the title at x = 82, the message at x = 230 − 132 = 98
                // and y = 50 + 10 = 60, the bar at y = 80 + 20 = 100; OnPaint moves them again.
                ClientSize = new System.Drawing.Size(460, 230);
                this.Size = new System.Drawing.Size(460, 230);
                ResumeLayout();
                int xx_pos = ClientSize.Width / 2 - 148;
                int yy_pos = 30;
                m_objTitle.m_rect = new Rectangle(xx_pos, yy_pos, 296, 20);
                xx_pos = ClientSize.Width / 2 - 128 - 4;
                yy_pos = m_objTitle.m_rect.Bottom + 8 + 2;
                m_objMsg.m_rect = new Rectangle(xx_pos, yy_pos, 256, 20);
                yy_pos += 24;
                int offset = 7;
                yy_pos += offset;

                yy_pos = m_objMsg.m_rect.Bottom + 20 ;
                int pb_width = ClientSize.Width - (36 * 2); /** @note Fixed width */
                xx_pos = ClientSize.Width / 2 - 148;
                m_prog.Location = new System.Drawing.Point(xx_pos, yy_pos);
                m_prog.Size = new System.Drawing.Size(420, 20);

                CenterToParent(); //sizechanged can run
            }

            // The button is placed after the size is fixed, because its position is derived from
            // ClientRectangle.
            posBtnCancel();
        }

        public override void OnClickCancel(object sender, EventArgs e)
        {
            // Only Yes stops the worker and closes with Cancel; any other answer leaves the dialog
            // and the worker running.
            string p_strMsg = m_dicLang["Cancel the current process?"];
            DialogResult rtn = MessageBox.Show(p_strMsg, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (DialogResult.Yes != rtn) return;

            abortThread();
            DialogResult = DialogResult.Cancel;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Positions are also set during painting, so each repaint, one every 100 ms from the
            // timer while visible, re-applies them over what OnResize set.
            if (m_bCheckingStep)
            {
                int xx_pos, yy_pos;

                e.Graphics.Clear(Color.FromArgb(255, System.Drawing.ColorTranslator.FromHtml("#212A39")));

                SolidBrush myBrush = new SolidBrush(System.Drawing.ColorTranslator.FromHtml("#FFFFFF"));
                e.Graphics.DrawString(m_objTitle.m_sVal, new Font(CsFont.PrivateFont.pfc.Families[2], 18, GraphicsUnit.Pixel), myBrush, m_objTitle.m_rect, m_fmtC);

                // An index beyond the loaded count leaves the previous frame in the box.
                if (m_nIdxIco < m_lstIcon.Count)
                    m_pbIcon.Image = m_lstIcon[m_nIdxIco];

                // Re-applies rounded corners at the 360×230 checking size on every repaint.
                setRoundRegion(360, 230);
            }
            else
            {
                // Right after m_bCheckingStep turns false, setting this size raises OnResize,
                // which now takes the 460-wide branch and recentres the dialog.
                ClientSize = new Size(460, 230); //write height
                
                int xx_pos, yy_pos;


                // Icon 30×30 centred: 460/2 − 15 = 215, 20 px from the top.
                xx_pos = ClientSize.Width / 2 - 15;
                yy_pos = 20;
                m_pbIcon.Size = new System.Drawing.Size(30, 30);
                m_pbIcon.Image = Properties.Resources.Icon_Update;
                m_pbIcon.Location = new System.Drawing.Point(xx_pos, yy_pos);
                

                xx_pos = ClientSize.Width / 2 - 148;
                // Title below the icon: 20 + 30 + 11 = 61.
                yy_pos = yy_pos + 30 + 11;
                m_objTitle.m_rect = new Rectangle(xx_pos, yy_pos, 296, 20);
                m_objTitle.m_sVal = "Updating software...";

                xx_pos = 32;
                // Message at x = 32, y = 81 + 15 = 96; the bar then starts one pixel above its
                // bottom, at y = 115.
                yy_pos = m_objTitle.m_rect.Bottom + 15;
                m_objMsg.m_rect = new Rectangle(xx_pos, yy_pos, 256, 20);

                yy_pos = m_objMsg.m_rect.Bottom - 1;

                xx_pos = 32;
                m_prog.Location = new System.Drawing.Point(xx_pos, yy_pos);
                m_prog.Size = new System.Drawing.Size(420, 20);
                // The bar is made visible only in this layout.
                m_prog.Visible = true;

                e.Graphics.Clear(Color.FromArgb(255, System.Drawing.ColorTranslator.FromHtml("#212A39")));

                SolidBrush myBrush = new SolidBrush(System.Drawing.ColorTranslator.FromHtml("#D5E2F2"));
                e.Graphics.DrawString( m_objMsg.m_sVal, new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel), myBrush, m_objMsg.m_rect, m_fmtL);

                myBrush = new SolidBrush(System.Drawing.ColorTranslator.FromHtml("#FFFFFF"));
                e.Graphics.DrawString(m_objTitle.m_sVal, new Font(CsFont.PrivateFont.pfc.Families[2], 18, GraphicsUnit.Pixel), myBrush, m_objTitle.m_rect, m_fmtC);

                // The MB counter is hidden when the shared progress is exactly 100. Example: 37
                // percent of 250 MB gives (int)(0.37 × 250) = 92, shown as "92 MB/250 MB".
                if (Program.m_ctrl.m_nDownloadProgress != 100)
                {
                    // Placed near the bar's right end: x = 32 + 420 − 120 = 332, 30 px above the
                    // bar.
                    Rectangle rc = new Rectangle(m_prog.Location.X + m_prog.Width - 120, m_prog.Location.Y - 30, 110, 50);
                    string a = string.Format( "{0} MB/{1} MB", (int)( Program.m_ctrl.m_nDownloadProgress / 100.0 * Program.m_ctrl.m_nDownloadFileSize ), Program.m_ctrl.m_nDownloadFileSize );
                    e.Graphics.DrawString(a, new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel), myBrush, rc, m_fmtC);
                }

                posBtnCancel();

                setRoundRegion(460, 230);
            }
        }
        /// <summary>
        /// GDI call that returns a handle to a new rounded-rectangle region.
        /// </summary>
        [DllImport("Gdi32.dll")]
        private extern static IntPtr CreateRoundRectRgn(int nLeftRect, int nTopRect, int nRightRect, int nBottomRect,
            int nWidthEllipse, int nHeightEillipse);

        /**
         * @brief Post cancel button
         */
        public void posBtnCancel()
        {
            int xx_pos;
            // Button 108×36 centred horizontally with a 28-pixel bottom margin: for 460×230, x =
            // 176 and y = 166.
            int yy_pos = this.ClientRectangle.Bottom - 36 - 28 ;
            xx_pos = this.ClientRectangle.Right / 2 - 54;
            m_btnCancel.Location = new System.Drawing.Point(xx_pos, yy_pos);
            m_btnCancel.Size = new System.Drawing.Size(108, 36);
        }
        
        /**
         * @brief Starts a thread.
         * @param thread [IO] Thread
         * @return Returns true if the execution succeeds, or false if it fails.
         */
        public bool startThread(CsMod.CsThread thread)
        {
            // One worker per dialog: a second call returns false and does not start the given
            // thread.
            if (null != m_thread)
            {
                return false;
            }
            else
            {
                m_thread = thread;
                // Reading Handle creates the window handle if needed; it is given to the worker
                // before start, so the worker has it from the outset.
                m_thread.PtrObs = this.Handle;
                m_thread.start();
                return true;
            }
        }
        
        /** 
         * @brief Stop a thread
         */
        public void abortThread()
        {
            if (null == m_thread) return;
            // Clearing the field lets startThread accept a new worker and makes repeated calls do
            // nothing.
            m_thread.abort();
            m_thread = null;
        }

        public CsProgLong m_prog = new CsProgLong();
        public CsMod.CmptObj m_objMsg = new CsMod.CmptObj();
        public CsMod.CmptObj m_objTitle = new CsMod.CmptObj();

        protected CsMod.CsThread m_thread = null;
        public System.Drawing.Image m_imgIco = null;

        /// <summary>
        /// True selects the small checking layout; false selects the update layout on the next
        /// resize or paint.
        /// </summary>
        public bool m_bCheckingStep = true;

        private void OnTimer(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Wraps at m_nCntIco: 88 + 1 gives 0.
            m_nIdxIco++;
            m_nIdxIco %= m_nCntIco;

            Invalidate();

            System.Threading.Thread.Sleep(5);
        }

        [DllImport("Gdi32.dll")]
        private extern static bool DeleteObject(IntPtr hObject);

        private void setRoundRegion(int nW, int nH)
        {
            IntPtr hRgn = CreateRoundRectRgn(0, 0, nW, nH, 5, 5);
            Region old = this.Region;
            // The Region does not take ownership of the GDI handle, so the handle is deleted right
            // after, and the replaced Region is disposed.
            this.Region = Region.FromHrgn(hRgn);
            DeleteObject(hRgn);
            if (old != null) old.Dispose();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // The animation runs only while the dialog is shown, so hiding it for a prompt pauses
            // the animation.
            if (Visible) m_timer.Start();
            else m_timer.Stop();
        }

        /// <summary>
        /// Current frame index into m_lstIcon, 0 to m_nCntIco − 1.
        /// </summary>
        public int m_nIdxIco = 0;
        public int m_nCntIco = 89;

        /// <summary>
        /// Shows the animation frame in the checking layout and the update icon in the other
        /// layout.
        /// </summary>
        public PictureBox m_pbIcon = new PictureBox( );
        List<System.Drawing.Image> m_lstIcon = new List<System.Drawing.Image>();
    }

    /// <summary>
    /// Single-layout variant at a fixed 460×230 that shows the bar, status line and MB counter from
    /// the start, with the same message handling, cancel confirmation and one-worker rule as
    /// UpdateProgDlg.
    /// </summary>
    public class DownloadProgDlg : CsView.CsDlg
    {
        public System.Timers.Timer m_timer;

        /**
         * @brief Constructor
         */
        public DownloadProgDlg()
        {
            m_dicLang["Cancel the current process?"] = "Cancel the current process?";
            m_dicLang["Please wait."] = "Please wait.";

            m_imgIco = Properties.Resources.LoadingCircle;

            m_pbIcon.BackColor = System.Drawing.ColorTranslator.FromHtml("#212A39");

            m_prog.Visible = false;
            this.Controls.Add(m_prog);
            this.Controls.Add(m_pbIcon);

            m_objMsg.m_sVal = m_dicLang["Please wait."];
            m_objTitle.m_sVal = "Checking for updates...";

            ControlBox = false;

            // The size is set before centring and before the region is built, so both use 460×230.
            this.Size = new Size(460, 230);
            CenterToScreen();

            FormBorderStyle = FormBorderStyle.None;
            this.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, this.Width, this.Height, 5, 5));


        }


        /**
         * @brief Window procedure
         * @param m [IO] Message
         */
        protected override void DefWndProc(ref Message m)
        {
            long wParam = m.WParam.ToInt64();
            long lParam = m.LParam.ToInt64();

            if (m.Msg == CsMod.ConstDef.nIdMsgUserDef) // Special message defined by user
            {
                if (wParam == (long)CsMod.ConstDef.EN_USER_MSG.MSG_PROGRESS_PERCENT)
                {
                    // As in UpdateProgDlg, clamped only from above.
                    m_prog.m_nProg = Math.Min(100, (int)lParam);
                    m_prog.Invalidate();
                }
                else if (wParam == (long)CsMod.ConstDef.EN_USER_MSG.MSG_PROC_COMPLETE) // Process is completed
                {
                    m_objMsg.m_sVal = m_dicLang["Please wait."];
                    Invalidate();
                }
                else if (wParam == 0) // Close
                {
                    abortThread();
                    DialogResult = DialogResult.OK;
                }
            }
            else base.DefWndProc(ref m);
        }

        /**
         * @brief Exit process
         * @param e [IO] Event information
         */
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            abortThread();
        }

        /**
         * @brief Lays out the dialog
         * @param e [IO] Event information
         */
        protected override void OnResize(EventArgs e)
        {
            // Fixed size on every resize; the title is at x = 82, and the message at x = 98 and y
            // = 60.
            ClientSize = new Size(460, 230);
            int xx_pos = ClientSize.Width / 2 - 148;
            int yy_pos = 30;
            m_objTitle.m_rect = new Rectangle(xx_pos, yy_pos, 296, 20);
            xx_pos = ClientSize.Width / 2 - 128 - 4;
            yy_pos = m_objTitle.m_rect.Bottom + 8 + 2;
            m_objMsg.m_rect = new Rectangle(xx_pos, yy_pos, 256, 20);
            yy_pos += 24;
            int offset = 7;
            yy_pos += offset;

            yy_pos = m_objMsg.m_rect.Bottom + 20;
            int pb_width = ClientSize.Width - (36 * 2); /** @note Fixed width */
            xx_pos = ClientSize.Width / 2 - 148;
            m_prog.Location = new System.Drawing.Point(xx_pos, yy_pos);
            m_prog.Size = new System.Drawing.Size(420, 20);

            posBtnCancel();
        }

        public override void OnClickCancel(object sender, EventArgs e)
        {
            string p_strMsg = m_dicLang["Cancel the current process?"];
            DialogResult rtn = MessageBox.Show(p_strMsg, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (DialogResult.Yes != rtn) return;

            abortThread();
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Each repaint re-applies the positions over OnResize: the icon at (215, 20), the title at
        /// y = 61, the message at y = 96 and the bar at (32, 115).
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            int xx_pos, yy_pos;


            xx_pos = ClientSize.Width / 2 - 15;
            yy_pos = 20;
            m_pbIcon.Size = new System.Drawing.Size(30, 30);
            m_pbIcon.Image = Properties.Resources.Icon_Update;
            m_pbIcon.Location = new System.Drawing.Point(xx_pos, yy_pos);


            xx_pos = ClientSize.Width / 2 - 148;
            yy_pos = yy_pos + 30 + 11;
            m_objTitle.m_rect = new Rectangle(xx_pos, yy_pos, 296, 20);
            m_objTitle.m_sVal = "Updating software...";

            xx_pos = 32;
            yy_pos = m_objTitle.m_rect.Bottom + 15;
            m_objMsg.m_rect = new Rectangle(xx_pos, yy_pos, 256, 20);

            yy_pos = m_objMsg.m_rect.Bottom - 1;

            xx_pos = 32;
            m_prog.Location = new System.Drawing.Point(xx_pos, yy_pos);
            m_prog.Size = new System.Drawing.Size(460, 20);
            m_prog.Visible = true;

            e.Graphics.Clear(Color.FromArgb(255, System.Drawing.ColorTranslator.FromHtml("#212A39")));

            SolidBrush myBrush = new SolidBrush(System.Drawing.ColorTranslator.FromHtml("#D5E2F2"));
            e.Graphics.DrawString(m_objMsg.m_sVal, new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel), myBrush, m_objMsg.m_rect, m_fmtL);

            myBrush = new SolidBrush(System.Drawing.ColorTranslator.FromHtml("#FFFFFF"));
            e.Graphics.DrawString(m_objTitle.m_sVal, new Font(CsFont.PrivateFont.pfc.Families[2], 18, GraphicsUnit.Pixel), myBrush, m_objTitle.m_rect, m_fmtC);

            if (Program.m_ctrl.m_nDownloadProgress != 100)
            {
                // Placed against the 460-pixel bar width: 32 + 460 − 155 = 337.
                Rectangle rc = new Rectangle( m_prog.Location.X + m_prog.Width - 155, m_prog.Location.Y - 30, 110, 50);
                string a = string.Format( "{0} MB/{1} MB", (int)( Program.m_ctrl.m_nDownloadProgress / 100.0 * Program.m_ctrl.m_nDownloadFileSize ), Program.m_ctrl.m_nDownloadFileSize );
                e.Graphics.DrawString(a, new Font(CsFont.PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel), myBrush, rc, m_fmtC);
            }

            posBtnCancel();
        }
        [DllImport("Gdi32.dll")]
        private extern static IntPtr CreateRoundRectRgn(int nLeftRect, int nTopRect, int nRightRect, int nBottomRect,
            int nWidthEllipse, int nHeightEillipse);

        /**
         * @brief Post cancel button
         */
        public void posBtnCancel()
        {
            int xx_pos;
            int yy_pos = this.ClientRectangle.Bottom - 36 - 28;
            xx_pos = this.ClientRectangle.Right / 2 - 54;
            m_btnCancel.Location = new System.Drawing.Point(xx_pos, yy_pos);
            m_btnCancel.Size = new System.Drawing.Size(108, 36);
        }

        /**
         * @brief Starts a thread.
         * @param thread [IO] Thread
         * @return Returns true if the execution succeeds, or false if it fails.
         */
        public bool startThread(CsMod.CsThread thread)
        {
            if (null != m_thread)
            {
                return false;
            }
            else
            {
                m_thread = thread;
                m_thread.PtrObs = this.Handle;
                m_thread.start();
                return true;
            }
        }

        /** 
         * @brief Stop a thread
         */
        public void abortThread()
        {
            if (null == m_thread) return;
            m_thread.abort();
            m_thread = null;
        }

        public CsProgLong m_prog = new CsProgLong();
        public CsMod.CmptObj m_objMsg = new CsMod.CmptObj();
        public CsMod.CmptObj m_objTitle = new CsMod.CmptObj();

        protected CsMod.CsThread m_thread = null;
        public System.Drawing.Image m_imgIco = null;

        public bool m_bCheckingStep = true;

        public int m_nIdxIco = 0;
        public int m_nCntIco = 89;

        public PictureBox m_pbIcon = new PictureBox();
        List<System.Drawing.Image> m_lstIcon = new List<System.Drawing.Image>();
    }
    /// <summary>
    /// Runs the online update on top of UpdateProgDlg, handling completed and failed steps itself
    /// instead of the base progress messages.
    /// </summary>
    public class DlgOnlineUpdate : UpdateProgDlg
    {
        /// <summary>
        /// lParam of the update thread's messages (EN.CMD): the number in a name is the step. A
        /// step done comes with MSG_PROC_COMPLETE, a step failed with MSG_PROC_FAIL.
        /// </summary>
        public enum step : int
        {
            /// <summary>
            /// Reported only with MSG_PROC_FAIL.
            /// </summary>
            STEP_CHK0_NO_INTERNET = 0,
            STEP_CHK1_FOUND = 1,
            /// <summary>
            /// Same value as STEP_CHK1_FOUND; the message kind tells them apart, so each value
            /// appears in only one of the switches below.
            /// </summary>
            STEP_CHK1_NO_UPDATE = 1,
            STEP_UP3_DOWNLOAD = 3,
            STEP_UP4_NOT_EXIST = 4,
            STEP_UP5_CHECKSUM = 5,
            STEP_UP5_MD5_ERR = 5,
            STEP_UP6_FINISH = 6,
            STEP_UP6_FAIL = 6
        }

        /// <summary>
        /// Start of the five-minute limit; set in init and reset on Retry after a connection
        /// failure.
        /// </summary>
        private DateTime m_dtUpdate;
        /// <summary>
        /// Windows Forms timer, so its Tick runs on the UI thread and can show dialogs and change
        /// the form directly.
        /// </summary>
        private System.Windows.Forms.Timer m_tmProcTm;
        /// <summary>
        /// Call after construction; it reads Handle, which creates the window handle if needed, and
        /// passes both flags to the controller unchanged.
        /// </summary>
        public void init(bool bHasChked = false, bool bAutoChk = false)
        {
            base.init();
            m_tmProcTm = new System.Windows.Forms.Timer();
            m_tmProcTm.Interval = 100;
            m_tmProcTm.Tick += M_tmProcTm_Tick;
            m_tmProcTm.Start();
            m_dtUpdate = DateTime.Now;
            // Stored in m_thread so abortThread, resume and cmd reach the controller's thread;
            // startThread's one-worker check is not involved.
            m_thread = Program.m_ctrl.startThreadOnlineUpdate(this.Handle, bHasChked, bAutoChk);
            // Sets the worker's step to STEP_CHK2_NEW_VERSION right after the thread is obtained.
            m_thread.cmd((int)pgUpdateLog.EN_THD_BASE.THD_SET_STEP, (int)pgUpdateLog.EN_THD_BASE.STEP_CHK2_NEW_VERSION);
        }

        private void M_tmProcTm_Tick(object sender, EventArgs e)
        {
            // The limit counts from init or the last Retry, across checking, download and install
            // alike.
            if ((DateTime.Now - m_dtUpdate).TotalMinutes > 5)
            {
                m_tmProcTm.Stop();

                pgUpdateResult pgFail = new pgUpdateResult(false);
                pgFail.TopMost = true;
                // The timer is stopped first because Windows Forms ticks keep arriving during a
                // modal loop; this call blocks until the result dialog is dismissed.
                pgFail.ShowDialog();

                DialogResult = DialogResult.Cancel;
                Close();
            }
            // Runs on every tick; capped at 99, so polling never shows a full bar: a progress of
            // 100 displays as 99.
            m_prog.m_nProg = Math.Min(99, Program.m_ctrl.m_nDownloadProgress);
            m_prog.Invalidate();
            // Repaints the whole dialog too, which refreshes the MB counter.
            Invalidate();
        }

        /// <summary>
        /// Unlike the base handler there is no confirmation: it stops the held thread, the timer
        /// and the controller's update.
        /// </summary>
        public override void OnClickCancel(object sender, EventArgs e)
        {
            abortThread();
            DialogResult = DialogResult.Cancel;
            m_tmProcTm.Stop();
            Program.m_ctrl.abortThreadOnlineUpdate();
        }

        protected override void DefWndProc(ref Message m)
        {
            long wParam = m.WParam.ToInt64();
            long lParam = m.LParam.ToInt64();

            if (m.Msg == CsMod.ConstDef.nIdMsgUserDef)  // Special message defined by user
            {
                // lParam is cast to step; a value with no case here changes nothing but the
                // repaint.
                if (wParam == (long)CsMod.ConstDef.EN_USER_MSG.MSG_PROC_COMPLETE) // Process is completed
                {
                    step procStep;
                    procStep = (step)lParam;
                    switch (procStep)
                    {
                        case step.STEP_CHK1_FOUND:
                            // The prompt text uses the controller's cloud version and file size;
                            // OK calls resume on the worker so it continues, and any other answer
                            // ends the dialog.
                            pgDefaultDB p_Chk1T2 = new pgDefaultDB("Update available", "Software version v" + Program.m_ctrl.m_sCloudVersion + " (" + Program.m_ctrl.m_nDownloadFileSize.ToString() + " MB) contains important improvements and bug fixes. We recommend updating to the latest version for the best experience.", "Update now", "Skip");
                            p_Chk1T2.Size = new Size(450, 265);
                            p_Chk1T2.TopMost = true;
                            var r1 = p_Chk1T2.ShowDialog();
                            if (r1 == DialogResult.OK)
                            {
                                m_thread.resume();
                            }
                            else
                            {
                                m_tmProcTm.Stop();
                                // Skipping leaves m_bFoundNewVer set on the controller, so the
                                // newer version stays recorded though not installed.
                                Program.m_ctrl.m_bFoundNewVer = true;
                                DialogResult = DialogResult.Cancel;
                                Program.m_ctrl.abortThreadOnlineUpdate();
                                Close();
                            }
                            break;

                        case step.STEP_UP3_DOWNLOAD:
                            // Clearing the flag makes the next paint use the 460-wide layout;
                            // Update paints at once instead of waiting for the message queue.
                            m_bCheckingStep = false;
                            m_objMsg.m_sVal = "Downloading...";
                            Invalidate();
                            Update();
                            this.TopMost = true;
                            base.Show();
                            break;

                        case step.STEP_UP5_CHECKSUM:
                            m_objMsg.m_sVal = "Installing...";
                            Invalidate();
                            break;

                        case step.STEP_UP6_FINISH:
                            DialogResult = DialogResult.OK;
                            Invalidate();
                            break;

                        default:
                            break;
                    }
                    Invalidate();
                }
                else if (wParam == (long)CsMod.ConstDef.EN_USER_MSG.MSG_PROC_FAIL) // Process is failed
                {
                    // Every failure stops the five-minute timer first; only Retry below restarts
                    // it.
                    m_tmProcTm.Stop();

                    step failStep;
                    failStep = (step)lParam;
                    switch (failStep)
                    {
                        case step.STEP_CHK0_NO_INTERNET:
                            // Hidden while the prompt is open and shown again afterwards in both
                            // outcomes.
                            Hide();
                            
                            pgDefaultDB p_NoInternet = new pgDefaultDB("No internet", "Please check your internet connection and try again.", "Retry", "Cancel");
                            p_NoInternet.Size = new Size(370, 165);
                            p_NoInternet.TopMost = true;
                            var r2 = p_NoInternet.ShowDialog();
                            if (r2 == DialogResult.OK)
                            {
                                // Retry restarts the limit from now and resumes the worker.
                                m_dtUpdate = DateTime.Now;
                                m_tmProcTm.Start();
                                m_thread.resume();
                            }
                            else
                            {
                                DialogResult = DialogResult.Cancel;
                            }
                            base.Show();
                            break;

                        case step.STEP_CHK1_NO_UPDATE:
                            Hide();
                            // Same value as STEP_CHK1_FOUND, but it arrives as a failure meaning
                            // no newer version; the timer stays stopped on this path.
                            pgDefaultOneBtnDB p_NotRequired = new pgDefaultOneBtnDB("Your software is up to date", "You're already using the latest version of the Camera Calibration Tool.", "OK");
                            p_NotRequired.Size = new Size(450, 265);
                            p_NotRequired.TopMost = true;
                            var r1 = p_NotRequired.ShowDialog();

                            if (r1 == DialogResult.OK)
                            {
                                m_thread.resume();
                            }
                            else
                            {
                                DialogResult = DialogResult.Cancel;
                            }
                            base.Show();
                            break;

                        // These two failures only stop the timer; the dialog stays open until a
                        // later message.
                        case step.STEP_UP4_NOT_EXIST:
                            break;

                        case step.STEP_UP5_MD5_ERR:
                            break;

                        case step.STEP_UP6_FAIL:
                            DialogResult = DialogResult.Cancel;
                            break;

                        default:
                            break;
                    }
                }
                else if (wParam == 0) // Close
                {
                    // The result is OK only when the shared download progress reached 100;
                    // otherwise Close on a modal dialog with no result set leaves it as Cancel.
                    if (Program.m_ctrl.m_nDownloadProgress == 100)
                    {
                        m_tmProcTm.Stop();
                        DialogResult = DialogResult.OK;
                    }
                    Program.m_ctrl.abortThreadOnlineUpdate();
                    Close();
                }
                else
                {
                    // Any other user message, MSG_PROGRESS_PERCENT included, only resets the
                    // status text, since progress in this class comes from the timer.
                    m_objMsg.m_sVal = m_dicLang["Please wait."];
                }
            }
            else base.DefWndProc(ref m);
        }

        /// <summary>
        /// Replaces UpdateProgDlg.OnClosing rather than calling it.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Progress is reset so the next use starts from an empty bar, and the controller's
            // worker and the five-minute timer are stopped on every close path.
            m_tmProcTm.Stop();
            m_prog.m_nProg = 0;
            Program.m_ctrl.abortThreadOnlineUpdate();
        }
    }
}
