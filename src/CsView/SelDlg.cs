/*
 * Shows a list of choices in a SelPnl above the OK/Cancel row, with index 0 selected at the start.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CsView
{
	public class SelDlg : CsDlg
	{
		public		SelPnl		m_pnlSel	= new SelPnl();

		public SelDlg() : base()
		{
			m_pnlSel.m_nIdxSel	= 0;
			this.Controls.Add(m_pnlSel);

			this.Size = new System.Drawing.Size(640, 384);
			CenterToScreen();
		}

		public void addSel(String sKey, String sVal)
		{
			// Each entry keeps the caller's key in m_sKey and the shown text in m_sName.
			CsMod.CmptObj obj = new CsMod.CmptObj();
			obj.m_sKey			= sKey;
			obj.m_sName		= sVal;
			m_pnlSel.addCmpt(obj);
		}	// addSel

		public override void init()
		{
			int nRow	= m_pnlSel.m_arrayCmpt.Count * m_pnlSel.m_nCmptH;

			// The height is the rows plus 120 pixels, capped at 720. The vertical scroll bar is
			// switched off only when everything fits; for example, 5 rows of 36 give 300 with no
			// bar.
			int nHWanted	= nRow + 12 + 108;
			int nHLimit	= 720;
			if (nHWanted > nHLimit) {
                nHWanted = nHLimit;
            }
			else {
                m_pnlSel.m_bShowScrollBarV = false;
            }

			m_btnOk.Text		= m_dicLang["OK"];
			m_btnCancel.Text	= m_dicLang["Cancel"];

			this.Size = new System.Drawing.Size(640, nHWanted);
			CenterToScreen();
		}	// init

		protected override void OnResize(EventArgs e)
		{
			int nX, nY, nW, nH;

			// The panel fills the client area inset by nGap on every side, leaving room for the
			// button row at the bottom.
			nW	= this.ClientSize.Width - (CsMod.ConstDef.nGap << 1);
			nH	= this.ClientSize.Height - (CsMod.ConstDef.nGap << 1) - CsMod.ConstDef.nBtnH - CsMod.ConstDef.nGap;
			nX	= CsMod.ConstDef.nGap;
			nY	= CsMod.ConstDef.nGap;
			m_pnlSel.setRect(new Rectangle(nX, nY, nW, nH));

			posBtnOkCancel();
		}	// OnResize
	}	// SelDlg
}	// CsView
