/*
 * A borderless, rounded progress dialog that watches one worker thread. startThread gives the
 * thread this window's handle and starts it. The worker then posts nIdMsgUserDef messages whose
 * wParam picks the action: DefWndProc turns them into bar progress, a reset of the wait text, or a
 * close with OK. Cancel asks for confirmation first. Both Cancel and closing the window call
 * abortThread, which stops the thread and clears m_thread so a later start can run.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.ComponentModel;


namespace CsView
{
	public class ProgDlg : CsDlg
	{
		[DllImport("Gdi32.dll")]
		private static extern IntPtr CreateRoundRectRgn(int nLeftRect, int nTopRect, int nRightRect,
         	         int nBottomRect, int nWidthEllipse, int nHeightEillipse);

		public		CsProg		m_prog		= new CsProg();
		public		CsMod.CmptObj	m_objMsg	= new CsMod.CmptObj();
		public		CsMod.CmptObj	m_objTitle	= new CsMod.CmptObj();

		protected	CsMod.CsThread	m_thread	= null;

		public ProgDlg() : base()
		{
			m_dicLang["Cancel the current process?"]	= "Cancel the current process?";
			m_dicLang["Please wait."]					= "Please wait.";

			this.Controls.Add(m_prog);

			m_objMsg.m_sVal		= m_dicLang["Please wait."];
			m_objTitle.m_sVal	= "Calibrating...";

			ControlBox	= false;

			this.Size = new System.Drawing.Size(360, 200);
			CenterToScreen();

			FormBorderStyle = FormBorderStyle.None;
			// The region is built after the size is set, so the 5-pixel rounded clip matches the
			// 360x200 window.
			this.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, this.Width, this.Height, 5 , 5));
		}	// ProgDlg

		protected override void DefWndProc(ref Message m)
		{
			Int64 nId	= m.WParam.ToInt64();        // WParam;
			Int64 nVal	= m.LParam.ToInt64();        // LParam;

			if (m.Msg == CsMod.ConstDef.nIdMsgUserDef)
			{
				// 32 matches en_f.NOTI: lParam is a percent, and any value above 100 is shown as
				// 100.
				if (nId == 32)
				{
					m_prog.m_nProg	= Math.Min(100, (int)nVal);
					m_prog.Invalidate();
				}
				else if (nId == 29)
				{
					// 29 matches EN_USER_MSG.MSG_PROC_COMPLETE. The text goes back to the wait
					// message and the whole dialog repaints.
					m_objMsg.m_sVal	= m_dicLang["Please wait."];
					Invalidate();
				}
				else if (nId == 0)
				{
					// All actions are done on Aborted/Cancelled
					abortThread();
					// For wParam 0 (en_f.CMD), the thread has already been dropped at this point.
					// Setting DialogResult then closes a modal dialog with OK.
					DialogResult = DialogResult.OK;
				}
			}
			else {
				// Only messages other than nIdMsgUserDef reach the base handler. A user message
				// with any other wParam is consumed without effect.
				base.DefWndProc(ref m);
			}
		}	// DefWndProc

		protected override void OnClosing(CancelEventArgs e)
		{
			// Closing by any route stops the worker. abortThread does nothing if the thread was
			// already cleared.
			abortThread();
		}	// OnClosing

		protected override void OnResize(EventArgs e)
		{
			int		nX, nY;

			// In a 360-wide client, the title box starts at 180 - 148 = 32 and the message box at
			// 180 - 132 = 48. The message box's y is 30 + 20 + 4 + 4 + 2 = 60, so the bar lands at
			// (52, 100), 296 wide.
			nX	= this.ClientSize.Width / 2 - 148;
			nY	= 30;
			m_objTitle.m_rect		= new Rectangle(nX, nY, 296, CsMod.ConstDef.nTxtBoxH);

			nX	= this.ClientSize.Width / 2 - (128 + 4);
			nY	= m_objTitle.m_rect.Bottom + CsMod.ConstDef.nGap + CsMod.ConstDef.nGap + 2;
			m_objMsg.m_rect		= new Rectangle(nX, nY, 300, CsMod.ConstDef.nTxtBoxH);

			nY	= m_objMsg.m_rect.Bottom + 20;

			nX	= ClientSize.Width / 2 - 128;
			m_prog.Location	= new Point(nX, nY);
			m_prog.Size		= new Size(296, CsMod.ConstDef.nTxtBoxH);

			posBtnCancel();
		}	// OnResize

		public override void OnClickCancel(System.Object sender, System.EventArgs e)
		{
			String sMsg	= m_dicLang["Cancel the current process?"];
			DialogResult hResult
						= MessageBox.Show(sMsg, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			// Answering No leaves the dialog open and the worker running.
			if (hResult != DialogResult.Yes) {
				return;
			}

			abortThread();

			DialogResult = DialogResult.Cancel;
		}	// OnClickCancel

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			SolidBrush		brushTxt;

			// -----------------------------------------------------------------
			// Draw dialog title and text for status

			// 1. Init

			// Bkgnd: Black
			e.Graphics.Clear(Color.FromArgb(255, ColorTranslator.FromHtml("#212A39")));

			// 2. Message on Dialg

			// Message
			brushTxt	= new SolidBrush(ColorTranslator.FromHtml("#D5E2F2"));
			// Fonts 0 and 2 of the private font collection are used here, so both must be loaded
			// before the first paint.
			e.Graphics.DrawString(m_objMsg.m_sVal
					, new Font(CsFont.PrivateFont.pfc.Families[0], 14f, GraphicsUnit.Pixel)
					, brushTxt, m_objMsg.m_rect, m_fmtL);

			// 3. Dialog title

			// Title
			brushTxt	= new SolidBrush(ColorTranslator.FromHtml("#FFFFFF"));
			e.Graphics.DrawString(m_objTitle.m_sVal
					, new Font(CsFont.PrivateFont.pfc.Families[2], 18f, GraphicsUnit.Pixel)
					, brushTxt, m_objTitle.m_rect, m_fmtC);

			// 4. Progress Bar
			Rectangle	rectProgVal;

			// 4-1. pos with progressed number in percentage

			// Progress number
			rectProgVal = new Rectangle(m_prog.Location.X + m_prog.Width - 100, m_prog.Location.Y - 30, 80, 50);
			// The percent label sits in an 80x50 box that starts 100 pixels in from the bar's
			// right end and 30 above it. For example, a bar at (52, 100) that is 296 wide gives a
			// box at (248, 70). It reuses the white title brush.
			String	sProg	= String.Format("{0}%", m_prog.m_nProg);
			e.Graphics.DrawString(sProg
					, new Font(CsFont.PrivateFont.pfc.Families[0], 14f, GraphicsUnit.Pixel)
					, brushTxt, rectProgVal, m_fmtC);
		}	// OnPaint

		public void posBtnCancel()
		{
			int		nX, nY;

			// The button is centred horizontally, 16 pixels above the bottom. In a 360x200 client
			// this gives x = 180 - 54 = 126 and y = 200 - 36 - 16 = 148.
			nY	= this.ClientRectangle.Bottom - CsMod.ConstDef.nBtnH - 16;

			nX	= this.ClientRectangle.Right / 2 - (CsMod.ConstDef.nBtnW >> 1);
			m_btnCancel.Location= new System.Drawing.Point(nX, nY);
			m_btnCancel.Size	= new System.Drawing.Size(CsMod.ConstDef.nBtnW, CsMod.ConstDef.nBtnH);
		}	// posBtnCancel

		public bool startThread(CsMod.CsThread thread)
		{
			// To check running thread
			if (m_thread != null) {
                // Only one worker per dialog: a second start is refused with false until
                // abortThread clears the first.
                return false;
            }

			m_thread	= thread;
			// PtrObs is set before start so the thread's first posts reach this window. Reading
			// Handle creates the window handle if the form has not been shown yet.
			m_thread.PtrObs	= this.Handle;
			m_thread.start();
			return true;
		}	// startThread

		public void abortThread()
		{
			if (m_thread == null)  {
                return;
            }

			// Assume that the function returns immeadiately.
			m_thread.abort();

			// Clearing the field means repeated calls, such as Cancel followed by OnClosing, stop
			// the thread only once.
			m_thread	= null;
		}	// abortThread
	}	// ProgDlg
}	// CsView
