/*
 * A wizard-style dialog that draws numbered step markers for m_lsStep and moves a current index
 * m_nSel with Back and Next. selectPg is where the buttons change m_nSel, and it keeps them
 * consistent: Back is enabled past the first step, and Next and OK swap on the last step, so OK is
 * available only there. OnResize splits the client area into the marker band m_rectBkgnd and the
 * page area m_rectPg, and OnPaint draws only into the band. Steps before m_nSel, or every step
 * when m_nSel is -1, are drawn as done.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace CsView
{
	public class StepDlg : CsDlg
	{
		public Rectangle	m_rectBkgnd;
		public Rectangle	m_rectPg;

		/// <summary>
		/// With 11, the band runs across the top and markers go left to right. Any other value
		/// gives a 317-wide column on the left, but OnPaint draws markers there only for 9.
		/// </summary>
		public int	m_nAlign = 11;

		/// <summary>
		/// Index of the current step; -1 makes OnPaint show every step as done.
		/// </summary>
		public int						m_nSel = 0;
		public List<String>				m_lsStep	= new List<String>();

		/// <summary>
		/// These are the marker images for done, current and upcoming steps, each loaded from the
		/// skin folder of the current background.
		/// </summary>
		public Image					m_imgPrev		= null;
		public Image					m_imgNext		= null;
		public Image					m_imgCur		= null;

		public CsBtn					m_btnNext		= new CsBtn();
		public CsBtn					m_btnBack		= new CsBtn();

		public StepDlg() : base()
		{
			m_dicLang["Back"]	= "Back";
			m_dicLang["Next"]	= "Next";

			string sFrmt = "{0}\\{1}\\{2}\\step_chk.png";
			string sPath = string.Format(sFrmt
					, "app"
					, "img"
					, CsMod.ConstDef.ColorBkgndTb[CsMod.ConstDef.nColorBkgnd]);
			string     fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, sPath);
			m_imgPrev = Image.FromStream(new MemoryStream(File.ReadAllBytes(fileName)));

			sFrmt = "{0}\\{1}\\{2}\\step_cur.png";
			sPath = string.Format(sFrmt
					, "app"
					, "img"
					, CsMod.ConstDef.ColorBkgndTb[CsMod.ConstDef.nColorBkgnd]);
			     fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, sPath);
			m_imgCur = Image.FromStream(new MemoryStream(File.ReadAllBytes(fileName)));
	
			sFrmt = "{0}\\{1}\\{2}\\step_next.png";
			sPath = string.Format(sFrmt
					, "app"
					, "img"
					, CsMod.ConstDef.ColorBkgndTb[CsMod.ConstDef.nColorBkgnd]);
			     fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, sPath);
			m_imgNext = Image.FromStream(new MemoryStream(File.ReadAllBytes(fileName)));

			m_btnBack.Text		= m_dicLang["Back"];
			m_btnBack.Click		+= new System.EventHandler(OnClickBack);
			// The button has zero size until OnResize places the button row.
			m_btnBack.Size		= new System.Drawing.Size(0, 0);
			this.Controls.Add(m_btnBack);
			m_btnBack.Enabled	= false;

			m_btnNext.Text		= m_dicLang["Next"];
			m_btnNext.Click		+= new System.EventHandler(OnClickNext);
			m_btnNext.Size		= new System.Drawing.Size(0, 0);
			this.Controls.Add(m_btnNext);

			// OK stays disabled until the last step is reached.
			m_btnOk.Enabled		= false;
		}	// StepDlg

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// selectPg returns early when asked for the index it already holds. Without this
			// check, a list whose preset m_nSel is already the last step, such as a single step at
			// index 0, would keep OK disabled.
			if (m_nSel == m_lsStep.Count - 1)
			{
				m_btnNext.Enabled	= false;
				m_btnOk.Enabled		= true;
			}
		}	// OnLoad

		public override void init()
		{
			Size = new System.Drawing.Size(1200, 720);
			CenterToScreen();
		}	// init

		protected override void OnResize(EventArgs e)
		{
			int nX, nY, nW, nH;

			// The band is the full width less two gaps, 56 tall at y = 4. The page starts one gap
			// below it at y = 64 and stops nBtnH plus two gaps above the bottom; for example, a
			// 700-tall client gives a page 700 - 64 - 36 - 8 = 592 tall.
			if (m_nAlign == 11)
			{
				nX	= CsMod.ConstDef.nGap;
				nY	= CsMod.ConstDef.nGap;
				nW	= this.ClientSize.Width - nX - nX;
				nH	= 56;

				m_rectBkgnd	= new Rectangle(nX, nY, nW, nH);

				nY	+= nH + CsMod.ConstDef.nGap;
				nH	= ClientSize.Height - nY - CsMod.ConstDef.nBtnH - (CsMod.ConstDef.nGap << 1);
				m_rectPg= new Rectangle(nX, nY, nW, nH);
			}
			else
			{
				nX	= CsMod.ConstDef.nGap;
				nY	= CsMod.ConstDef.nGap;

				// The left column is 317 wide. Both areas are as tall as the client less 48 (nBtnH
				// + 12), and the page starts one gap to the column's right, at x = 325.
				nW	= 317;

				nH	= ClientSize.Height - CsMod.ConstDef.nBtnH - 12;

				m_rectBkgnd	= new Rectangle(nX, nY, nW, nH);

				nX	+= nW + CsMod.ConstDef.nGap;
				nW	= ClientSize.Width - nX - CsMod.ConstDef.nGap;

				m_rectPg= new Rectangle(nX, nY, nW, nH);
			}

			// Buttons are laid out right to left, each 108 wide with 4 between. With the right
			// edge at R, Cancel starts at R - 112, OK at R - 224, Next at R - 336 and Back at R -
			// 448.
			nY	= ClientRectangle.Bottom - CsMod.ConstDef.nBtnH - CsMod.ConstDef.nGap;
			nX	= ClientRectangle.Right - CsMod.ConstDef.nBtnW - CsMod.ConstDef.nGap;
			m_btnCancel.Location= new System.Drawing.Point(nX, nY);
			m_btnCancel.Size	= new System.Drawing.Size(CsMod.ConstDef.nBtnW, CsMod.ConstDef.nBtnH);

			nX	-= (CsMod.ConstDef.nBtnW + CsMod.ConstDef.nGap);
			m_btnOk.Location	= new System.Drawing.Point(nX, nY);
			m_btnOk.Size		= new System.Drawing.Size(CsMod.ConstDef.nBtnW, CsMod.ConstDef.nBtnH);

			nX	-= (CsMod.ConstDef.nBtnW + CsMod.ConstDef.nGap);
			m_btnNext.Location	= new System.Drawing.Point(nX, nY);
			m_btnNext.Size		= new System.Drawing.Size(CsMod.ConstDef.nBtnW, CsMod.ConstDef.nBtnH);

			nX	-= (CsMod.ConstDef.nBtnW + CsMod.ConstDef.nGap);
			m_btnBack.Location	= new System.Drawing.Point(nX, nY);
			m_btnBack.Size		= new System.Drawing.Size(CsMod.ConstDef.nBtnW, CsMod.ConstDef.nBtnH);
		}	// OnResize

		protected override void OnPaint(PaintEventArgs e)
		{
			// With fewer than two steps, no marker band is drawn at all.
			if (m_lsStep.Count <= 1) {
                return;
            }

			int		nL, nT, nB, nX;
			int		nW;
			Pen		oLine;
			Rectangle	rect;
			Color	colorImg, colorLn, colorBand, colorTxtUnsel;

			// A white background gets blue highlights and light grey lines; any other background
			// gets orange highlights and dark grey lines.
			if (CsMod.ConstDef.nColorBkgnd == (int)CsMod.ConstDef.EnumColorBkgnd.WHITE) {
				colorImg		= Color.FromArgb(64, 158, 255);
				colorLn			= Color.FromArgb(200, 200, 200);
				colorBand		= Color.FromArgb(245, 247, 250);
				colorTxtUnsel	= Color.Black;
			}
			else {
				colorImg		= Color.FromArgb(191, 97, 0);
				colorLn			= Color.FromArgb(55, 55, 55);
				colorBand		= Color.FromArgb(10, 8, 5);
				colorTxtUnsel	= Color.White;
			}

			SolidBrush brushUnsel	= new SolidBrush(colorLn);
			SolidBrush brushBand	= new SolidBrush(colorBand);
			SolidBrush brushTxtUnsel= new SolidBrush(colorTxtUnsel);

			e.Graphics.Clear(Color.FromArgb(255, Color.FromArgb(CsMod.ConstDef.nColorBkgnd)));
			e.Graphics.FillRectangle(brushBand, m_rectBkgnd);
			if (m_nAlign == 11)
			{
				// Each step gets an equal slot. For example, a band 1000 wide at x = 4 with 4
				// steps gives 250-pixel slots, so step 1's slot starts at 254.
				nW	= m_rectBkgnd.Width / m_lsStep.Count;
				for (int e1 = 0; e1 < m_lsStep.Count; e1++)
				{
					nL	= m_rectBkgnd.Left + e1 * nW;
					if (e1 < m_lsStep.Count - 1)
					{
						// A connector is coloured once the step it leaves is done. It runs at y =
						// 20 from this slot's centre to the next slot's centre, e.g. from 379 to
						// 629 for slot 1 above.
						if (m_nSel == -1 || m_nSel > e1) {
							oLine	= new Pen(colorImg, 2);
                        }
						else {
							oLine	= new Pen(colorLn, 2);
                        }

						nX	= nL + nW / 2;
						nT	= 20;
						e.Graphics.DrawLine(oLine, nX, nT
											, nX + nW, nT);
                    }

					// The 24-pixel icon is centred in its slot: 254 + (250 - 24) / 2 = 367 for
					// step 1 in the example.
					nX	= nL + (nW - CsMod.ConstDef.nIcoStepW) / 2;
					nT	= m_rectBkgnd.Top + CsMod.ConstDef.nGap;
					rect= new Rectangle(nX, nT, CsMod.ConstDef.nIcoStepW, CsMod.ConstDef.nIcoStepW);
					// A done step shows the check image with a ✓ in the highlight colour.
					// Otherwise the step number (index + 1) is drawn on the current or upcoming
					// image.
					if (m_nSel == -1 || m_nSel > e1)
					{
						SolidBrush brushImg	= new SolidBrush(colorImg);
						e.Graphics.DrawImage(m_imgPrev, rect);
						e.Graphics.DrawString('✓'.ToString()
								, m_font, brushImg, rect, m_fmtC);
					}
					else
					{
						String text	= string.Format("{0}", e1 + 1);
						if (m_nSel == e1)
						{
							e.Graphics.DrawImage(m_imgCur, rect);
							e.Graphics.DrawString(text, m_font, brushTxtUnsel, rect, m_fmtC);
						}
						else
						{
							e.Graphics.DrawImage(m_imgNext, rect);
							e.Graphics.DrawString(text, m_font, brushUnsel, rect, m_fmtC);
						}
					}

					// The label row lies nIcoStepW plus two gaps below the band's top and spans
					// the whole slot, centred.
					nT	= m_rectBkgnd.Top + CsMod.ConstDef.nIcoStepW + (CsMod.ConstDef.nGap << 1);
					rect= new Rectangle(nL, nT, nW, 20);
					e.Graphics.DrawString(m_lsStep[e1], m_font, brushTxtUnsel
													, rect, m_fmtC);
				}	// for
			}	// if
			if (m_nAlign == 9)
			{
			// In the vertical layout each step gets an equal row, and nT is the row's centre. For
			// example, a 400-tall band at y = 4 with 4 steps puts step 1's centre at 4 + 100 + 50
			// = 154.
			int		nH	= m_rectBkgnd.Height / m_lsStep.Count;

			for (int e1 = 0; e1 < m_lsStep.Count; e1++)
			{
				nT	= m_rectBkgnd.Top + e1 * nH + nH / 2;
				if (e1 < m_lsStep.Count - 1)
				{
					if (m_nSel == -1 || m_nSel > e1) {
						oLine	= new Pen(colorImg, 2);
                    }
					else {
						oLine	= new Pen(colorLn, 2);
                    }

					// The connector runs down the icon's centre line, 4 + 12 pixels in from the
					// band's left, from this row's centre to the next row's centre.
					nL	= m_rectBkgnd.Left + CsMod.ConstDef.nGap + (CsMod.ConstDef.nIcoStepW >> 1);
					nB	= nT;
					e.Graphics.DrawLine(oLine, nL, nB
											, nL, nB + nH);
				}

				nL	= m_rectBkgnd.Left + CsMod.ConstDef.nGap;
				nB	= nT - (CsMod.ConstDef.nIcoStepW >> 1);
				rect= new Rectangle(nL, nB, CsMod.ConstDef.nIcoStepW, CsMod.ConstDef.nIcoStepW);
				if (m_nSel == -1 || m_nSel > e1)
				{
					SolidBrush brushImg	= new SolidBrush(colorImg);
					e.Graphics.DrawImage(m_imgPrev, rect);
					e.Graphics.DrawString('✓'.ToString()
								, m_font, brushImg, rect, m_fmtC);
				}
				else
				{
					String text	= string.Format("{0}", e1 + 1);
					if (m_nSel == e1)
					{
						e.Graphics.DrawImage(m_imgCur, rect);
						e.Graphics.DrawString(text, m_font, brushTxtUnsel, rect, m_fmtC);
					}
					else
					{
						e.Graphics.DrawImage(m_imgNext, rect);
						e.Graphics.DrawString(text, m_font, brushUnsel, rect, m_fmtC);
					}
				}

				// The label starts to the right of the icon (nIcoStepW plus two gaps) and fills
				// the row height. Its width is the band less eight gaps, and it is centred
				// vertically.
				nL	= m_rectBkgnd.Left + CsMod.ConstDef.nIcoStepW + (CsMod.ConstDef.nGap << 1);
				nT	= nT - nH / 2;
				nW	= m_rectBkgnd.Width - (CsMod.ConstDef.nGap << 3);
				rect= new Rectangle(nL, nT, nW, nH);
				StringFormat format = new StringFormat();
				format.LineAlignment= StringAlignment.Center;
				e.Graphics.DrawString(m_lsStep[e1], m_font, brushTxtUnsel
													, rect, format);
				}	// for
			}	// if
		}	// OnPaint

		/// <summary>
		/// Next and Back just ask selectPg for the neighbouring index, and selectPg rejects moves
		/// past either end.
		/// </summary>
		public virtual void OnClickNext(Object sender, EventArgs e)
		{
			selectPg(m_nSel + 1);
		}	// OnClickNext

		public void OnClickBack(Object sender, EventArgs e)
		{
			selectPg(m_nSel - 1);
		}	// OnClickBack

		public virtual void selectPg(int nSel)
		{
			// Out-of-range requests, such as Back on step 0 or Next on the last step, are ignored
			// without repainting.
			if (nSel < 0) {
                return;
            }

			if (nSel > m_lsStep.Count - 1) {
                return;
            }

			// Re-selecting the current step changes nothing, not even the button states.
			if (m_nSel == nSel) {
                return;
            }

			m_nSel			= nSel;

			if (m_nSel > 0) {
                m_btnBack.Enabled = true;
            }
			else {
                m_btnBack.Enabled = false;
            }

			// OK is enabled only on the last step, where Next is turned off.
			if (nSel < m_lsStep.Count - 1)
			{
				m_btnNext.Enabled	= true;
				m_btnOk.Enabled		= false;
			}
			else
			{
				m_btnNext.Enabled	= false;
				m_btnOk.Enabled		= true;
			}

			Invalidate();
		}	// selectPg

	}	// StepDlg
}	// CsView
