/*
 * Replaces the progress dialog's bar with a spinning icon. A timer advances a frame index every
 * 100 ms and invalidates the form, and OnPaint rotates proc.png about the centre of the square
 * that OnResize placed just above the message row. The image comes from the skin folder of the
 * current background colour. It is read into memory first, so the image does not depend on the
 * file afterwards.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Timers;

namespace CsView
{
	public class ProcDlg : ProgDlg
	{
		public		System.Timers.Timer		m_timer;

		public		CsMod.CmptObj			m_obProc	= new CsMod.CmptObj();

		public		Image					m_imgRotate	= null;

		public		int		m_nIdxIco			= 0;
		public		int		m_nCntIco			= 18;

		public ProcDlg()
		{
			// Hide private controller
			m_prog.Hide();

			string sFrmt = "{0}\\{1}\\{2}\\proc.png";
			string sPath = string.Format(sFrmt
								, "app"
								, "img"
								, CsMod.ConstDef.ColorBkgndTb[CsMod.ConstDef.nColorBkgnd]);
			string    fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, sPath);

			m_imgRotate = Image.FromStream(new MemoryStream(File.ReadAllBytes(fileName)));

			m_timer				= new System.Timers.Timer();
			m_timer.Interval	= 100;
			m_timer.Elapsed		+= new ElapsedEventHandler(OnTimer);
			m_timer.Start();
		}	// ProcDlg

		protected override void OnPaint(PaintEventArgs e)
		{
			int		nX, nY;

			Color	colorTxt;

			// Text is white on a black background and black otherwise, and the clear colour is the
			// opposite of the text colour.
			if (CsMod.ConstDef.nColorBkgnd == (int)CsMod.ConstDef.EnumColorBkgnd.BLACK) {
                colorTxt = Color.White;
			}
			else {
                colorTxt = Color.Black;
			}
			SolidBrush		brushTxt	= new SolidBrush(colorTxt);

			e.Graphics.Clear(colorTxt == Color.White ? Color.Black : Color.White);

			e.Graphics.DrawString(m_objMsg.m_sVal, m_font, brushTxt
													, m_objMsg.m_rect, m_fmtC);

			// The origin moves to the icon square's centre (its left and top plus 15, half of
			// nIcoProcW). The image is then drawn at -15,-15, so the rotation turns about the
			// icon's own centre.
			nX	= m_obProc.m_rect.Left + 15;
			nY	= m_obProc.m_rect.Top + 15;
			e.Graphics.TranslateTransform(nX, nY);
			// Integer maths gives 360 * index / 18, or 20 degrees per tick. A full turn takes 18
			// ticks, or 1.8 seconds at the 100 ms interval.
			e.Graphics.RotateTransform(360 * m_nIdxIco / m_nCntIco);
			nX	= -(CsMod.ConstDef.nIcoProcW >> 1);
			nY	= -(CsMod.ConstDef.nIcoProcW >> 1);
			e.Graphics.DrawImage(m_imgRotate, new System.Drawing.Rectangle(nX, nY
					, CsMod.ConstDef.nIcoProcW, CsMod.ConstDef.nIcoProcW));
		}	// OnPaint

		protected override void OnResize(EventArgs e)
		{
			int		nX, nY;

			// The icon's top sits 34 pixels above the vertical middle, and the 30-tall message row
			// starts at the middle.
			nY	= ClientSize.Height / 2 - 34;
			nX	= (ClientSize.Width - CsMod.ConstDef.nIcoProcW) / 2;
				m_obProc.m_rect	= new Rectangle(nX, nY, CsMod.ConstDef.nIcoProcW, CsMod.ConstDef.nIcoProcW);

			nY	= ClientSize.Height / 2;
			m_objMsg.m_rect	= new Rectangle(0, nY, ClientSize.Width, 30);

			posBtnCancel();
		}	// OnResize

		private void OnTimer(Object sender, ElapsedEventArgs e)
		{
			// hardwired for visual step size: 18
			m_nIdxIco	+= 1;
			// The modulo keeps the index in 0..17, so the angle never reaches 360.
			m_nIdxIco	%= m_nCntIco;

			Invalidate();
		}	// OnTimer
	}	// ProcDlg
}	// CsView
