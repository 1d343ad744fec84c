/*
 * Base wait dialog for worker threads: it draws a title, animates a 40-pixel loading icon and
 * holds at most one CsThread that reports back through user-defined window messages. A
 * System.Timers.Timer advances the icon frame every 100 ms while the dialog is visible and
 * requests a repaint, and OnPaint puts the current frame into the PictureBox. Message 32 carries a
 * percentage in LParam for the hidden progress bar, 29 resets the wait text, and 0 ends the thread
 * with OK. Derived dialogs replace DefWndProc to map their own codes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;

using CsMod;
using CsView;
using CsFont;
using System.Security.Permissions;
using System.Threading;
using System.Timers;

namespace VPTool
{
    public class UpdateProg_2Dlg : CsDlg
    {
        public CsProgLong m_prog = new CsProgLong();

        public CmptObj m_objMsg = new CmptObj();
        public CmptObj m_objTitle = new CmptObj();
        public Image m_imgIco = null;
        public System.Timers.Timer m_timer;

        protected CsThread m_thread = null;
        public int m_nIdxIco = 0;
        /// <summary>
        /// Frame count for the icon animation; the index cycles from 0 to 88.
        /// </summary>
        public int m_nCntIco = 89;
        public PictureBox m_pbIcon = new PictureBox();
        private List<Image> m_lstIcon = new List<Image>();
       

        public UpdateProg_2Dlg()
        {
            m_prog.m_nWidth = 420;
            m_dicLang["Cancel the current process?"] = "Cancel the current process?";
            m_dicLang["Please wait."] = "Please wait.";
            // load image
            m_imgIco = Properties.Resources.LoadingCircle;

            // 控制項
            
            m_pbIcon.BackColor = ColorTranslator.FromHtml("#212A39"); ;
            m_prog.Visible = false;

            this.Controls.Add(m_prog);
            this.Controls.Add(m_pbIcon);

            m_objMsg.m_sVal = m_dicLang["Please wait."];
            ControlBox = false;
            CenterToScreen();
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            // 圓角視窗
            Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, Width, Height, 5, 5));
            // timer
            m_timer = new System.Timers.Timer();
            m_timer.Interval = 100;
            m_timer.Elapsed += OnTimer;
            m_timer.Start();
            SuspendLayout();
            // Fixes the size at 460×200 after the region above was built from the earlier size,
            // which is one reason OnPaint rebuilds the region.
            ClientSize = new Size(460, 200);
            Size = new Size(460, 200);
            ResumeLayout();
            string filename;
            for (int q = 0; q < m_nCntIco; q++)
            {
                // Frames are looked up under the current working directory with four-digit
                // numbers, so q = 7 gives "Loading Icon_40px_0007.png". Missing files are skipped,
                // so the list may hold fewer than 89 images.
                filename = Directory.GetCurrentDirectory() + "\\app\\img\\VP\\LoadingIcon\\" + "Loading Icon_40px_" + q.ToString("D4") + ".png";
                if (File.Exists(filename))
                    m_lstIcon.Add(Image.FromFile(filename));
            }
        }

        //bind win32 message
        protected override void DefWndProc(ref System.Windows.Forms.Message m)
        {
            Int64 wParam = (Int64)m.WParam;
            Int64 LParam = (Int64)m.LParam;
            if (m.Msg == ConstDef.nIdMsgUserDef)
            {
                if (wParam == 32)
                {
                    // LParam is clamped only from above at 100; negative values pass through
                    // unchanged.
                    m_prog.m_nProg = Math.Min(100, (int)LParam);
                    m_prog.Invalidate();
                }
                else if (wParam == 29)
                {
                    m_objMsg.m_sVal = m_dicLang["Please wait."];
                    Invalidate();
                }
                else if (wParam == 0)
                {
                    // The thread is aborted and the reference cleared before the result is set to
                    // OK.
                    abortThread();
                    DialogResult = DialogResult.OK;
                }
            }
            else
                base.DefWndProc(ref m);
        }
        //override close event
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            abortThread();
        }
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible) m_timer.Start();
            else m_timer.Stop();
        }
        //override resize
        protected override void OnResize(EventArgs e)
        {
            int y = 30;
            int h = 20;
            // With the 460-pixel client width, the 296-wide title box starts at x = 230 - 148 =
            // 82.
            int x = ClientSize.Width / 2 - 148;
            int w = 296;
            m_objTitle.m_rect = new Rectangle(x, y, w, h);
            y += 24;
            int t = 7;
            y += t;
            // This replaces the y built on the previous lines; the bar goes 20 pixels below the
            // message rectangle and stays hidden.
            y = m_objMsg.m_rect.Bottom + 20;
            int w1 = ClientSize.Width - 72;
            x = ClientSize.Width / 2 - 148;
            m_prog.Location = new Point(x, y);
            m_prog.Size = new Size(420, 20);
            m_prog.Visible = false;
            m_pbIcon.Size = new Size(40, 40);
            // The icon is centred at x = 460 / 2 - 20 = 210 and placed 20 pixels under the title,
            // at y = 30 + 20 + 20 = 70.
            m_pbIcon.Location = new Point(ClientSize.Width / 2 - 20, m_objTitle.m_rect.Bottom + 20);
            posBtnCancel();
        }
        //override click cancel
        public override void OnClickCancel(object sender, EventArgs e)
        {
            string cancelProc = m_dicLang["Cancel the current process?"];
            DialogResult dr = MessageBox.Show(cancelProc, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dr != System.Windows.Forms.DialogResult.Yes) return;
            abortThread();
            DialogResult = DialogResult.Cancel;
        }
        //override paint
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(Color.FromArgb(255, ColorTranslator.FromHtml("#212A39")));
            SolidBrush bgnd = new SolidBrush(ColorTranslator.FromHtml("#FFFFFF"));
            e.Graphics.DrawString(m_objTitle.m_sVal, new Font(PrivateFont.pfc.Families[2], 18f, GraphicsUnit.Pixel), bgnd, m_objTitle.m_rect, m_fmtC);
            // If fewer frames loaded than m_nCntIco, indices past the list leave the previous
            // image showing.
            if (m_nIdxIco < m_lstIcon.Count)
                m_pbIcon.Image = m_lstIcon[m_nIdxIco];
            // 圓角視窗
            IntPtr hRgn = CreateRoundRectRgn(0, 0, Width, Height, 5, 5);
            Region = Region.FromHrgn(hRgn);
            // The GDI region handle is released once the Region has been built from it. The region
            // is rebuilt on every paint so its corners follow the current size.
            DeleteObject(hRgn);
        }
        public void posBtnCancel()
        {
            // The Cancel button is 108×36, centred, with its bottom 28 pixels above the client
            // bottom: x = 230 - 54 = 176, y = 200 - 36 - 28 = 136.
            int y = ClientRectangle.Bottom - 36 - 28;
            int x = ClientRectangle.Right / 2 - 108 / 2;
            m_btnCancel.Location = new Point(x, y);
            m_btnCancel.Size = new Size(108, 36);
        }
        [DllImport("Gdi32.dll")]
        static extern IntPtr CreateRoundRectRgn(int nLeftRect, int nTopRect, int nRightRect, int nBottomRect, int nWidthEllipse, int nHeightEillipse);
        [DllImport("Gdi32.dll")]
        static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// Accepts one thread at a time and returns false without starting anything if one is
        /// already held. PtrObs is set to this window's handle before start so notifications reach
        /// DefWndProc.
        /// </summary>
        public bool startThread(CsThread thread)
        {
            if (m_thread != null)
            {
                return false;
            }
            m_thread = thread;
            m_thread.PtrObs = this.Handle;
            m_thread.start();
            return true;
        }

        /// <summary>
        /// Does nothing when no thread is held; otherwise aborts it and clears the reference so
        /// startThread can accept another.
        /// </summary>
        public void abortThread()
        {
            if (m_thread == null) return;
            m_thread.abort();
            m_thread = null;
        }

        /// <summary>
        /// Raised on a thread-pool thread because no SynchronizingObject is set. The index wraps by
        /// modulo, so 88 + 1 = 89 becomes 0.
        /// </summary>
        private void OnTimer(object sender, ElapsedEventArgs e)
        {
            m_nIdxIco++;
            m_nIdxIco %= m_nCntIco;
            Invalidate();
            Thread.Sleep(5);
        }
    }
}
