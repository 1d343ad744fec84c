/*
 * Sizes a dialog around the scrollable list panel m_pnlCtl, which fills the client area above the
 * OK/Cancel row.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CsView
{
	public class EditDlg : CsDlg
	{
		public		LsPnl			m_pnlCtl	= new LsPnl();

		public EditDlg() : base()
		{
			m_pnlCtl.m_nId				= 14;
			m_pnlCtl.m_bShowScrollBarV	= true;
			this.Controls.Add(m_pnlCtl);

			this.Size = new System.Drawing.Size(640, 384);
			CenterToScreen();
		}

		protected override void OnResize(EventArgs e)
		{
			int		nX, nY, nW, nH;
			nX	= CsMod.ConstDef.nGap;
			nY	= nX;
			nW	= this.ClientSize.Width - (nX << 1);
			nH	= this.ClientSize.Height - (nX << 1) - CsMod.ConstDef.nBtnH - CsMod.ConstDef.nGap;
			Rectangle rectCtrl	= new Rectangle(nX, nY, nW, nH);
			m_pnlCtl.setRect(rectCtrl);

			posBtnOkCancel();
		}

		public override void init()
		{
			// The height is the row count times the row height plus 120, capped at 696 (816 - 24 -
			// 96). For example, 10 rows of 36 give 480, while 30 rows would ask for 1200 and get
			// 696.
			int nHWanted	= m_pnlCtl.m_arrayCmpt.Count * m_pnlCtl.m_nCmptH + 12 + 108;
			int nHLimit	= 816 - 24 - 96;
			if (nHWanted > nHLimit) {
				nHWanted = nHLimit;
			}

			Size = new System.Drawing.Size(640, nHWanted);
			CenterToScreen();
		}	// init
	}	// EditDlg
}	// CsView
