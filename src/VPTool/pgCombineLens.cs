/*
 * Shows the stored calibration results and focus mapping rows as two checkable tables, lets the
 * user choose which to export, and passes that choice to the export or duplicate-resolution
 * dialogs. The constructor builds the focus table first and the results table second. It then
 * starts a background task that, while unpaused, calls CollapseFocusDataTbl on the UI thread to
 * slide the focus panel open or shut in 50 px steps, and OnResize reflows everything below the
 * panel after each step. Row state lives in m_lsStrLensFile and m_lsStrFocusMapping. The mouse
 * handlers find rows by checkbox Name and keep the two "all" checkboxes and the Export button in
 * step with the rows. On export the checked rows are written into selection strings on
 * Program.m_ctrl, which the constructor reads to restore the checks the next time the form is
 * built.
 */
using CsFont;
using CsMod;
using CsView;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.IO.Compression;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using System.Drawing;
using System.Windows.Forms;
using VPTool.Properties;
using static CsMod.ConstDef;

namespace VPTool
{
	/// <summary>
	/// Closes with DialogResult.Cancel from "Calibrate another", and with DialogResult.OK after an
	/// export completes or after quitting when there are no results.
	/// </summary>
	public class pgCombineLens : Form
	{
		// Constructor
		public pgCombineLens(enCombineLensParent enParentName)
		{
			InitializeComponent();

			// An exception anywhere in this block skips every later step, including starting the
			// animation task and the hover timer.
			try
			{
				// Init check box status: All
				if (Program.m_ctrl.m_sSelectedLensFiles != "" && Program.m_ctrl.m_sSelectedLensFiles.Substring(0, Program.m_ctrl.m_sSelectedLensFiles.Length - 1).Split(';').Length < Program.m_ctrl.m_dicCR.Count || Program.m_ctrl.m_dicCR.Count == 0)
				{
					// The stored selection is a ';'-terminated list, so the trailing ';' is
					// dropped before splitting. For example, "a;b;" gives 2 names; with 3 results
					// that is fewer than the count, so the box starts unchecked. With no results
					// it is always unchecked.
					m_pbAllChk.Image = Resources.Checkbox;
					m_pbAllChk.Checked = false;
				}
				else
				{
					m_pbAllChk.Image = Resources.StateActive;
					m_pbAllChk.Checked = true;
				}
				if (Program.m_ctrl.m_dicCR.Count == 1)
				{
					// With a single result the box is forced checked and shows the disabled image.
					// The hover, leave and click handlers all return early when the count is 1, so
					// this image stays.
					m_pbAllChk.Image = Resources.chkbDisable;
					m_pbAllChk.Checked = true;
				}

				// Change button quit to continue when no result data
				if (Program.m_ctrl.m_dicCR.Count == 0)
				{
					// With no results M_btnExport_MouseClick takes its Count == 0 branch, so the
					// button is relabelled and widened to fit the longer text.
					m_pbAllChk.Enabled = false;

					m_btnExport.Text = "Quit calibration";
					m_btnExport.Size = new Size(140, 36);
				}
				else
				{
					m_btnExport.Text = "Export as ...";
					m_btnExport.Size = new Size(127, 36);
				}

				// Set size
				m_pbAllChk.Size = new Size(24, 24);
				m_lblResultLs.Size = new Size(445, 24);
				m_pbDividZoom.Size = new Size(568, 1);
				m_btnCalAnother.Size = new Size(177, 36);
				m_pbFade.Size = new Size(568, 48);
				// The header text carries the number of focus mapping rows and is set again here
				// after InitializeComponent.
				m_spBtnFData.Text = "Focus data (" + Program.m_ctrl.m_lsMappingTbl.Count.ToString() + ")";
				m_spBtnFData.Size = new Size(540, 48);
				// CreateRoundRectRgn builds a region with 5 px rounded corners, and
				// Region.FromHrgn turns it into the control's clip shape.
				m_spBtnFData.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, m_spBtnFData.Width, m_spBtnFData.Height, 5, 5));
				// The focus panel starts at height 0, which matches m_bCollapsed starting true, so
				// the first header click expands it.
				m_pnlFocusData.Size = new Size(m_spBtnFData.Width - 1, 0);
				m_pnlZoomDataTitle.Size = new Size(540, 52);
				m_pnlZoomDataTitle.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, m_pnlZoomDataTitle.Width, m_pnlZoomDataTitle.Height, 5, 5));

				// Init Lens table
				initFocusPnlData();
				// This must run after initFocusPnlData, because initZoomPnlData reads
				// m_spBtnFData.Height, and initFocusPnlData sets that to 0 when there is no focus
				// data.
				initZoomPnlData();

				// Set size
				this.Size = new Size(602, 680);
				// The whole borderless form is clipped to the same 5 px rounded shape at its final
				// 602 x 680 size.
				this.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, this.Width, this.Height, 5, 5));

				// Start task
				m_taskUpdateFocusUI = Task.Factory.StartNew(() => threadUpdateFocusLs());

				// Enter parent name
				m_enParentName = enParentName;

				// Mouse hover timer
				m_tmrStatus = new Timer();
				// Every 100 ms the tick polls the cursor position to drive the hover image of the
				// header's front checkbox.
				m_tmrStatus.Tick += M_tmrStatus_Tick;
				m_tmrStatus.Interval = 100;
				m_tmrStatus.Start();
			}
			catch (Exception)
			{
			}
		}

		// Timer tick event: Mouse hover event
		void M_tmrStatus_Tick(object sender, EventArgs e)
		{
			// The form has no border, so Top and Left are also the client origin in screen
			// coordinates. Adding the offsets of m_CtrlBass, its PnlDataBass and the header gives
			// the header's screen position, and the +8 insets it to the front checkbox.
			int nMainWindowLocationY = this.Top;
			int nMainWindowLocationX = this.Left;
			int nCheckedAllFocusLocationX = nMainWindowLocationX + m_CtrlBass.Location.X + m_CtrlBass.PnlDataBass.Location.X + m_spBtnFData.Location.X + 8;
			int nCheckedAllFocusLocationY = nMainWindowLocationY + m_CtrlBass.Location.Y + m_CtrlBass.PnlDataBass.Location.Y + m_spBtnFData.Location.Y + 8;

			// When focus table non-empty and not clicked, mouse hovered at the picture, change to highlight picture
			if (!m_spBtnFData.m_bAllChecked && Program.m_ctrl.m_lsMappingTbl.Count != 0)
			{
				// The hot zone is the 20 x 20 square starting 8 px in from the header's corner,
				// the same square isInFrontPic tests.
				if (Cursor.Position.X >= nCheckedAllFocusLocationX && Cursor.Position.X <= nCheckedAllFocusLocationX + 20 && Cursor.Position.Y >= nCheckedAllFocusLocationY && Cursor.Position.Y <= nCheckedAllFocusLocationY + 20)
				{
					m_spBtnFData.m_pbFront.Image = Resources.chkbHighlighted;                    
				}
				else
				{
					m_spBtnFData.m_pbFront.Image = Resources.Checkbox;
				}
				// The image only changes while not everything is checked. When all are checked the
				// StateActive image set by the click handlers is left alone.
				m_spBtnFData.Invalidate();
			}
		}

		// Init lens PnlDate 
		private void initZoomPnlData()
		{
			// Builds one row per result: checkbox, index, file name, hidden duplicate warning and
			// an optional NEW badge. Rows are ordered by the timestamp in the key, with the newest
			// at the top.
			List<DateTime> tlsTime = new List<DateTime>();
			bool bExecutedWarning = false;

			try
			{
				// Get time
				int nTitle = Program.m_ctrl.m_sOriginResultTitle.Length;
				// Each key is m_sOriginResultTitle followed by a timestamp, so cutting off the
				// title length leaves the timestamp. ParseExact throws if the remainder is not
				// exactly in this format, and the catch below then abandons the rest of the table.
				tlsTime = Program.m_ctrl.m_dicCR.Select(kvp => DateTime.ParseExact(kvp.Key.Substring(nTitle), "yyyy-MM-dd-HH.mm.ss", CultureInfo.InvariantCulture)).ToList();
				// After sorting ascending, index 0 is the oldest result, and that index becomes
				// each row's position and its number minus one.
				tlsTime.Sort();

				tlsTime.ForEach(item => {
					// Placeholders make the list as long as the result count, so rows can be
					// stored by time index at m_lsStrLensFile[nIdx] in any dictionary order.
					m_lsStrLensFile.Add(new strLensFile());
				});

				int nLocationX = 16;
				int nLocationY = 24;
				// DicDevice[0]: SN, DicDevice[1]: Time, DicDevice[2]: Focus value, DicDevice[3]: Zoom value	
				// Add focal length/zoom value data
				foreach (KeyValuePair<string, CalibrationResult> kvp in Program.m_ctrl.m_dicCR)
				{
					// The row's index is found by matching its key against each parsed time
					// written back in the same format.
					int nIdx = tlsTime.FindIndex(dt => kvp.Key.Contains(dt.ToString("yyyy-MM-dd-HH.mm.ss")));

					string[] sDicDevice = kvp.Key.Split('_');
					double fFocusVal = kvp.Value.m_dFocusEncoder;
					double fZoomVal = kvp.Value.m_dZoomEncoder;
					
					// FOV Panel location
					nLocationY = 8 + 48 * (Program.m_ctrl.m_dicCR.Count - nIdx - 1);
					// The row Y set just above is 8 + 48 * (Count - nIdx - 1). With 3 results the
					// oldest (nIdx 0) sits at 104 and the newest (nIdx 2) at 8.
					nLocationX = 16;

					// The first 9 characters are "MMdd_HHmm". Everything after index 9, such as
					// "_Focus120_Zoom45", depends only on the two encoder values, and the
					// duplicate checks compare that suffix.
					string tSFileName = tlsTime[nIdx].ToString("MMdd_HHmm") + "_Focus" + fFocusVal.ToString() + "_Zoom" + fZoomVal.ToString();

					strLensFile c = new strLensFile();

					c.pbCheckbox = new PictureBox();
					c.pbCheckbox.Size = new Size(24, 24);
					c.pbCheckbox.SizeMode = PictureBoxSizeMode.StretchImage;
					
					// The row starts checked when no selection was stored yet, when the stored
					// selection names this file, or when the file was part of an earlier duplicate
					// group, which selectedFilesAndFindDupli records separately.
					if ((Program.m_ctrl.m_sSelectedLensFiles == "" || Program.m_ctrl.m_sSelectedLensFiles.Contains(tSFileName)) || Program.m_ctrl.m_sSelectedDupliEncoder.Contains(tSFileName))
					{
						c.pbCheckbox.Image = Resources.StateActive;
						c.bChecked = true;
					}
					else
					{
						c.pbCheckbox.Image = Resources.Checkbox;
						c.bChecked = false;
					}

					if (Program.m_ctrl.m_dicCR.Count == 1)
					{
						c.pbCheckbox.Image = Resources.chkbDisable;
						c.bChecked = true;
					}

					// The hover, leave and click handlers find the row again by comparing this
					// Name with sFileName, so both are set to the same string.
					c.pbCheckbox.MouseClick += M_pbChk_MouseClick;
					c.pbCheckbox.MouseHover += M_pbChk_MouseHover;
					c.pbCheckbox.MouseLeave += M_pbChk_MouseLeave;
					c.pbCheckbox.Name = tSFileName;        
					c.pbCheckbox.Location = new Point(nLocationX, nLocationY);
					c.sFileName = tSFileName;
					// nNum is 1-based in time order, so the oldest result is 1 even though it is
					// drawn at the bottom.
					c.nNum = nIdx + 1;
					c.dFocusVal = fFocusVal;
					c.dZoomVal = fZoomVal;
					nLocationX += 32;

					c.lblIndex = new Label();
					c.lblIndex.Text = c.nNum.ToString();
					c.lblIndex.Font = new Font(CsFont.PrivateFont.pfc.Families[2], 16f, GraphicsUnit.Pixel);
					c.lblIndex.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
					c.lblIndex.Size = new Size(25, 24);
					c.lblIndex.TextAlign = ContentAlignment.MiddleRight;
					c.lblIndex.Location = new Point(nLocationX, nLocationY);
					nLocationX += 33;

					c.lblFileName = new Label();
					c.lblFileName.Text = tSFileName;
					c.lblFileName.Font = new Font(CsFont.PrivateFont.pfc.Families[2], 16f, GraphicsUnit.Pixel);
					c.lblFileName.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
					c.lblFileName.AutoSize = true;
					c.lblFileName.Location = new Point(nLocationX, nLocationY);
					// The next X is estimated at 10 px per character of the name rather than
					// measured from the AutoSize label.
					nLocationX = c.lblFileName.Location.X + tSFileName.Length * 10;

					c.pbWarning = new PictureBox();
					c.pbWarning.Visible = false;
					c.pbWarning.Size = new Size(18, 18);
					c.pbWarning.SizeMode = PictureBoxSizeMode.StretchImage;
					c.pbWarning.Image = Resources.yellowWarning;
					c.pbWarning.Location = new Point(nLocationX, nLocationY);
					// The warning icon stays hidden until the duplicate pass below finds another
					// row with the same encoder suffix.
					nLocationX = c.pbWarning.Location.X + c.pbWarning.Width + 16;

					// Only keys listed in m_lssAddExtractLensCR get a NEW badge; for the others
					// lblNew stays unset.
					if (Program.m_ctrl.m_lssAddExtractLensCR.Find(x => x == kvp.Key) != null)
					{
						c.lblNew = new Label();
						c.lblNew.Text = "NEW";
						c.lblNew.Size = new Size(40, 18);
						c.lblNew.Font = new Font(CsFont.PrivateFont.pfc.Families[2], 12f, GraphicsUnit.Pixel);
						c.lblNew.TextAlign = ContentAlignment.MiddleCenter;
						c.lblNew.ForeColor = ColorTranslator.FromHtml("#FFFFFF");
						c.lblNew.BackColor = ColorTranslator.FromHtml("#00B3E3");                       
						c.lblNew.Location = new Point(nLocationX, nLocationY);
						c.lblNew.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, c.lblNew.Width, c.lblNew.Height, 3, 3));
					}

					c.sDicKey = kvp.Key;			

					// The finished row replaces the placeholder at its time index.
					m_lsStrLensFile[nIdx] = c;

					m_pnlZoomData.Controls.Add(c.pbCheckbox);
					m_pnlZoomData.Controls.Add(c.lblIndex);

					m_pnlZoomData.Controls.Add(c.lblFileName);
					m_pnlZoomData.Controls.Add(c.lblNew);
					m_pnlZoomData.Controls.Add(c.pbWarning);					
				}
				
				// Check the same encoder value FOV
				for (int j = 0; j < m_lsStrLensFile.Count; j++)
				{
					// Each row whose text after index 9 also appears on another row gets its
					// warning icon. All rows are compared, checked or not. For example, #1 and #3
					// both ending "_Focus120_Zoom45" each show the icon.
					if (m_lsStrLensFile.FindAll(x => x.sFileName.Substring(9) == m_lsStrLensFile[j].sFileName.Substring(9)).Count > 1)
					{
						strLensFile c = m_lsStrLensFile[j];
						c.pbWarning.Visible = true;
						bExecutedWarning = true;

						m_lsStrLensFile[j] = c;
					}
				}

				// The content height is rows plus header and margins. With 3 rows and a 48 px
				// header it is 8 + 144 + 24 + 48 + 32 = 256. The header adds 0 when
				// initFocusPnlData collapsed it.
				nLocationY = 8 + 48 * m_lsStrLensFile.Count + 24 + m_spBtnFData.Height + 32;

				// When executed warning, change size of m_CtrlBass, m_pnlData
				if (bExecutedWarning)
				{
					// With m_CtrlBass placed at y 136 by OnResize, a height of 440 ends at 576,
					// just above the warning row placed at y 580 below.
					m_CtrlBass.ThisSize = new Size(568, 440);
					m_pbWarning.Visible = true;
					m_lblWarning.Visible = true;
				}
				else
				{
					m_pbWarning.Visible = false;
					m_lblWarning.Visible = false;
				}

				// Set Size
				m_pnlZoomData.Size = new Size(m_pnlZoomDataTitle.Width, nLocationY);
				// After sizing, the panel is clipped to a rounded region from y -10 to 8 + 48 *
				// (Count - 1) + 40, which is 144 for 3 results. Starting above the panel hides its
				// top rounded corners, so only the bottom corners show as rounded.
				m_CtrlBass.PnlDataBassSize = new Size(m_CtrlBass.Width - 4, nLocationY);

				// The table length that doesn't execute warning
				int nRegionH = 8 + 48 * (Program.m_ctrl.m_dicCR.Count - 1) + 40;

				// m_pnlZoomData round rect region  
				m_pnlZoomData.Region = Region.FromHrgn(CreateRoundRectRgn(0, -10, m_pnlZoomData.Width, nRegionH, 5, 5));

				// warning picture and label
				nLocationX = 33;
				// The warning icon and label belong to the form itself, so this Y is in form
				// coordinates, below the scroll area.
				nLocationY = 580;
				m_pbWarning.Location = new Point(nLocationX, nLocationY);               
				nLocationX = m_pbWarning.Location.X + m_pbWarning.Width + 9;
				m_lblWarning.Location = new Point(nLocationX, nLocationY + 2);

				m_pnlZoomData.Invalidate();
			}
			catch(Exception)
			{
			}
		}

		// Init focus table
		private void initFocusPnlData()
		{
			try
			{
				// With no mapping rows the header button shrinks to 0 x 0 and the panel's maximum
				// height becomes 0.
				if (Program.m_ctrl.m_lsMappingTbl.Count == 0)
				{
					m_spBtnFData.Size = new Size(0, 0);
					m_pnlFocusData.MaximumSize = new Size(m_CtrlBass.Width - 4, 0);
					m_pnlFocusData.Invalidate();
				}
				else
				{
					// Move from ctrlBass
					m_CtrlBass.PnlDataBass.Controls.Add(m_spBtnFData);

					int nFstLocX = 16;
					int nNew = 0;
					int nFstLocY = 0;

					// The column headers are laid out first, because the first row sits 16 px
					// below m_lblInputF: the divider is 1 px plus 6, the label is 20 tall, so rows
					// start at 43.
					initFocusTitleLocation();
					nFstLocY = m_lblInputF.Location.Y + m_lblInputF.Height + 16;

					// Descending sort ( FOV large -> small )
					Program.m_ctrl.m_lsMappingTbl.Sort((x, y) => -Convert.ToDouble(x.m_lblInput.Text).CompareTo(Convert.ToDouble(y.m_lblInput.Text)));

					for (int i = 0; i < Program.m_ctrl.m_lsMappingTbl.Count; i++)
					{
						strLensFile c = new strLensFile();
						c.pbCheckbox = new PictureBox();
						c.pbCheckbox.Size = new Size(24, 24);
						c.pbCheckbox.SizeMode = PictureBoxSizeMode.StretchImage;
						c.pbCheckbox.Image = Resources.StateActive;
						// Every focus row starts checked, which matches the header's m_bAllChecked
						// being true from InitializeComponent.
						c.bChecked = true;
						c.pbCheckbox.MouseClick += M_pbChkF_MouseClick;
						c.pbCheckbox.MouseHover += M_pbChkF_MouseHover;
						c.pbCheckbox.MouseLeave += M_pbChkF_MouseLeave;
						// The name is the input text. The M_pbChkF_ handlers match it against
						// lblInputFocus.Text, and selectedFocusMapping exports it, so rows with
						// equal text resolve to the first match.
						c.pbCheckbox.Name = Program.m_ctrl.m_lsMappingTbl[i].m_lblInput.Text;
						c.pbCheckbox.Location = new Point(nFstLocX, nFstLocY);
						c.dFocusVal = Convert.ToDouble(Program.m_ctrl.m_lsMappingTbl[i].m_lblInput.Text);

						nNew = c.pbCheckbox.Location.X + c.pbCheckbox.Width + 16;

						c.lblInputFocus = new Label();
						c.lblInputFocus.Text = Program.m_ctrl.m_lsMappingTbl[i].m_lblInput.Text;
						c.lblInputFocus.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 16f, GraphicsUnit.Pixel);
						c.lblInputFocus.TextAlign = ContentAlignment.MiddleLeft;
						c.lblInputFocus.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
						c.lblInputFocus.Location = new Point(nNew, nFstLocY);
						c.lblInputFocus.Size = new Size(150, 24);
						c.lblInputFocus.Name = Program.m_ctrl.m_lsMappingTbl[i].m_lblInput.Name;

						// The mapping column lines up with the "Encoder mapping" header's X.
						nNew = m_lblMappingF.Location.X;

						c.lblFocusMapping = new Label();
						c.lblFocusMapping.Text = Program.m_ctrl.m_lsMappingTbl[i].m_lblMapping.Text;                  
						c.lblFocusMapping.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 16f, GraphicsUnit.Pixel);
						c.lblFocusMapping.TextAlign = ContentAlignment.MiddleLeft;
						c.lblFocusMapping.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
						c.lblFocusMapping.Location = new Point(nNew, nFstLocY);
						c.lblFocusMapping.Size = Program.m_ctrl.m_lsMappingTbl[i].m_lblMapping.Size;
						c.lblFocusMapping.Name = Program.m_ctrl.m_lsMappingTbl[i].m_lblMapping.Name;

						// A NEW badge is copied only when rows were added from history and the
						// source row carries its own m_lblNew.
						if (Program.m_ctrl.m_bAddFromHistory)
						{
							if (Program.m_ctrl.m_lsMappingTbl[i].m_lblNew != null)
							{
								nNew = m_lblMappingF.Location.X + m_lblMappingF.Width + 8;

								c.lblNew = new Label();
								c.lblNew.Text = Program.m_ctrl.m_lsMappingTbl[i].m_lblNew.Text;
								c.lblNew.Name = Program.m_ctrl.m_lsMappingTbl[i].m_lblNew.Name;
								c.lblNew.Font = new Font(CsFont.PrivateFont.pfc.Families[2], 12f, GraphicsUnit.Pixel);
								c.lblNew.TextAlign = ContentAlignment.MiddleCenter;
								c.lblNew.Size = new Size(40, 18);
								c.lblNew.ForeColor = ColorTranslator.FromHtml("#FFFFFF");
								c.lblNew.BackColor = ColorTranslator.FromHtml("#00B3E3");
								c.lblNew.Location = new Point(nNew, nFstLocY);
								c.lblNew.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, c.lblNew.Width, c.lblNew.Height, 5, 5));
							}
						}

						m_lsStrFocusMapping.Add(c);

						m_pnlFocusData.Controls.Add(c.pbCheckbox);
						m_pnlFocusData.Controls.Add(c.lblInputFocus);
						m_pnlFocusData.Controls.Add(c.lblFocusMapping);
						m_pnlFocusData.Controls.Add(c.lblNew);

						// Rows are spaced 24 + 16 = 40 px apart.
						nFstLocY += c.pbCheckbox.Size.Height + 16;
					}

					// MaximumSize is the fully expanded height. CollapseFocusDataTbl stops
					// expanding when Height reaches it.
					m_pnlFocusData.MaximumSize = new Size(m_CtrlBass.Width - 4, nFstLocY);
					// With two rows the maximum height is 43 + 2 * 40 = 123.
					m_pnlFocusData.Invalidate();
				}
            }
			catch (Exception)
			{
			}
		}

        // Init locations of divider and labels
        private void initFocusTitleLocation()
		{
			// Lays out the divider and column headers inside the focus panel. The divider takes
			// the header's width, which is 0 without focus data. OnResize calls this again after
			// every reflow.
			int nLocationX = 0;
			int nLocationY = 0;

			m_pbDividFocus.Location = new Point(nLocationX, nLocationY);
			m_pbDividFocus.Size = new Size(m_spBtnFData.Width, 1);

			nLocationX = 56;
			nLocationY = m_pbDividFocus.Location.Y + m_pbDividFocus.Height + 6;
			m_lblInputF.Location = new Point(nLocationX, nLocationY);
			m_lblInputF.Size = new Size(190, 20);

			// The mapping header starts at 56 + 190 + 16 = 262.
			nLocationX = m_lblInputF.Location.X + m_lblInputF.Width + 16;
			m_lblMappingF.Location = new Point(nLocationX, nLocationY);
			m_lblMappingF.Size = new Size(150, 20);
		}

        // Select all about focus mapping 
        private void M_pbFront_MouseClick()
		{
			// Toggles every focus row together. It does nothing when there is no focus data,
			// because the header then has no front checkbox to click.
			if (Program.m_ctrl.m_lsMappingTbl.Count == 0)
				return;

			if (m_spBtnFData.m_bAllChecked)
			{
				m_spBtnFData.m_bAllChecked = false;
				m_spBtnFData.m_pbFront.Image = Resources.Checkbox;
			}
			else
			{
				m_spBtnFData.m_bAllChecked = true;
				m_spBtnFData.m_pbFront.Image = Resources.StateActive;
			}
		
			// Each row copies the header's new state and image, so all rows end up either checked
			// or unchecked together.
			for (int i = 0; i < m_lsStrFocusMapping.Count; i++)
			{
				strLensFile c = m_lsStrFocusMapping[i];
				c.bChecked = m_spBtnFData.m_bAllChecked;
				c.pbCheckbox.Image = m_spBtnFData.m_pbFront.Image;

				m_lsStrFocusMapping[i] = c;
			}

			m_spBtnFData.Invalidate();
			// Re-evaluated because unchecking all focus rows may leave nothing selected for
			// export.
			enableExportBtn();
		}

        // MouseLeave: change checkbox image
        private void M_pbChkF_MouseLeave(object sender, EventArgs e)
		{
			PictureBox tPb = (PictureBox)sender;

			// Rows are found by text because the checkbox Name was set from the same input text.
			int nIdx = m_lsStrFocusMapping.FindIndex(x => x.lblInputFocus.Text == tPb.Name);

			if (nIdx == -1)
				return;

			strLensFile c = m_lsStrFocusMapping[nIdx];

			if (c.bChecked == false)
			{
				c.pbCheckbox.Image = Resources.Checkbox;				
			}
			else
			{
				c.pbCheckbox.Image = Resources.StateActive;
			}

			m_lsStrFocusMapping[nIdx] = c;
		}

        // MouseHover: change checkbox image
        private void M_pbChkF_MouseHover(object sender, EventArgs e)
		{
			PictureBox tPb = (PictureBox)sender;

			int nIdx = m_lsStrFocusMapping.FindIndex(x => x.lblInputFocus.Text == tPb.Name);

			if (nIdx == -1)
				return;

			strLensFile c = m_lsStrFocusMapping[nIdx];

			if (c.bChecked == false)
			{
				// The highlighted image matches the checked state, so leaving restores the plain
				// image for the same state.
				c.pbCheckbox.Image = Resources.chkbHighlighted;				
			}
			else
			{
				c.pbCheckbox.Image = Resources.StateActive_highlighted;				
			}

			m_lsStrFocusMapping[nIdx] = c;			
		}

        // MouseClick: change checkbox image, select FOV be export
        private void M_pbChkF_MouseClick(object sender, MouseEventArgs e)
		{
			PictureBox tPb = (PictureBox)sender;

			int nIdx = m_lsStrFocusMapping.FindIndex(x => x.lblInputFocus.Text == tPb.Name);

			if (nIdx == -1)
				return;

			strLensFile c = m_lsStrFocusMapping[nIdx];

			// The click flips only this row; the header and Export button are brought in line
			// below.
			if (c.bChecked)
			{			
				c.bChecked = false;
				c.pbCheckbox.Image = Resources.Checkbox;
			}
			else
			{
				c.bChecked = true;
				c.pbCheckbox.Image = Resources.StateActive;	
			}

			m_lsStrFocusMapping[nIdx] = c;
				
			// The header shows checked only when no row is unchecked; one unchecked row clears it.
			if (m_lsStrFocusMapping.FindAll(x => x.bChecked == false).Count > 0)
			{
				m_spBtnFData.m_pbFront.Image = Resources.Checkbox;
				m_spBtnFData.m_bAllChecked = false;
				m_spBtnFData.Invalidate();
			}
			else if (m_lsStrFocusMapping.FindAll(x => x.bChecked == false).Count == 0)
			{
				m_spBtnFData.m_pbFront.Image = Resources.StateActive;
				m_spBtnFData.m_bAllChecked = true;
				m_spBtnFData.Invalidate();
			}

			// Export stays enabled while any focus or result row is checked.
			enableExportBtn();
		}

        // Set Export button enable or disable
        private void enableExportBtn()
		{
			// Export is enabled when at least one row in either table is checked.
			if (m_lsStrFocusMapping.FindAll(x => x.bChecked).Count > 0 || m_lsStrLensFile.FindAll(x => x.bChecked).Count > 0)
				m_btnExport.Enabled = true;
			else
				m_btnExport.Enabled = false;
		}

        // Thread event
        private void threadUpdateFocusLs()
		{
			// Runs until the form closes. Each Invoke blocks until the UI thread has done
			// one 50 px step, which paces the animation. While paused it only sleeps. Exceptions
			// are logged and the loop continues.
			while(!m_bStopThrd)
			{
				try
				{
					if (!m_bPauseThrd)
					{
						// Invoke runs CollapseFocusDataTbl on the UI thread and blocks until it
						// returns. m_bPauseThrd starts true, so no Invoke happens before the first
						// header click.
						DelUpdateFocusLs c = CollapseFocusDataTbl;
						this.Invoke(c);
					}
					else
					{
						// While paused the loop just sleeps 1 ms per pass, waiting for
						// M_sPicbtnFData_MouseClick to clear the flag.
						System.Threading.Thread.Sleep(1);
					}
				}
				catch(Exception ex)
				{
					// The exception is logged through FormatLine and the loop keeps running until
					// m_bStopThrd is set.
					Program.m_ctrl.FormatLine("threadUpdateFocusLs", ex.StackTrace + ":" + ex.ToString());
				}
			}
		}

		// Focus Panel Collapse and Expansion
		private void CollapseFocusDataTbl()
		{
			// Expansion
			if (m_bCollapsed)
			{
				// The Height setter is held within MaximumSize, so the last step lands exactly on
				// it.
				m_pnlFocusData.Height += 50;
				m_pnlFocusData.BringToFront();

				// Panel size stops changing when it reach maxSize, pause the thread
				if (m_pnlFocusData.Size.Height == m_pnlFocusData.MaximumSize.Height)
				{
					// For a maximum of 123 the heights go 50, 100, 123, then the task pauses and
					// the next click collapses the panel.
					m_bPauseThrd = true;
					m_bCollapsed = false;
				}

				// m_CtrlBass.PnlDataBass size change
				m_CtrlBass.PnlDataBassSize = new Size(m_CtrlBass.Width - 4, m_pnlZoomData.Height + m_pnlFocusData.Height + 8);
			}
			// Collapse 
			else
			{
				// Collapsing steps down by 50 until the height reaches MinimumSize, then pauses
				// and marks the panel collapsed.
				m_pnlFocusData.Height -= 50;

				// Panel size stops changing when it reach minSize, pause the thread
				if (m_pnlFocusData.Size.Height == m_pnlFocusData.MinimumSize.Height)
				{
					m_bPauseThrd = true;
					m_bCollapsed = true;
				}

				// While collapsed, the scroll content only needs the zoom panel's height plus 8.
				m_CtrlBass.PnlDataBassSize = new Size(m_CtrlBass.Width - 4, m_pnlZoomData.Height + 8);
			}

			// OnResize moves the zoom title and data below the focus panel's new height and brings
			// the header to the front.
			this.OnResize(null);
		}

        // Return true when mouse moves from main window front picture
        private bool isInFrontPic()
		{
			int nMainWindowLocationY = this.Top;
			int nMainWindowLocationX = this.Left;
			// The cursor's offset from the header's origin, in screen coordinates, is found by
			// subtracting the form and container offsets. It matches the tick handler's
			// arithmetic.
			double fspBtnFDataFrontLocationX = Math.Abs(Cursor.Position.X - nMainWindowLocationX - m_CtrlBass.Location.X - m_CtrlBass.PnlDataBass.Location.X  - m_spBtnFData.Location.X);
			double fspBtnFDataFrontLocationY = Math.Abs(Cursor.Position.Y - nMainWindowLocationY - m_CtrlBass.Location.Y - m_CtrlBass.PnlDataBass.Location.Y - m_spBtnFData.Location.Y);

			// The front checkbox counts as hit when both offsets fall within 8..28 px.
			if (fspBtnFDataFrontLocationX >= 8 && fspBtnFDataFrontLocationX <= 28 && fspBtnFDataFrontLocationY >= 8 && fspBtnFDataFrontLocationY <= 28)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

        // SmallPicBtn of Focus Data: MouseClick event
        private void M_sPicbtnFData_MouseClick(object sender, MouseEventArgs e)
		{
			// When mouse moves from small picture, execute m_pbFront.Image change 
			if (isInFrontPic() == true)
			{
				// A click on the front checkbox toggles all focus rows instead of opening or
				// closing the panel.
				M_pbFront_MouseClick();
			}
			// When mouse moves from SmallPicBtn exclude front picture, execute focus data panel collapsing and expansion
			else
			{
				// At full height the next steps must collapse, so m_bCollapsed is set false; any
				// other height expands. The arrow image flips to match.
				if (m_pnlFocusData.Size.Height == m_pnlFocusData.MaximumSize.Height)
				{
					m_spBtnFData.m_pbBack.Image = Resources.selectDown;
					m_bCollapsed = false;
				}
				else
				{
					m_spBtnFData.m_pbBack.Image = Resources.selectUp;
					m_bCollapsed = true;
				}

				// Unpausing lets the background task start stepping on its next pass.
				m_bPauseThrd = false;
			}

			m_spBtnFData.Invalidate();
		}

        // SmallPicBtn of Focus Data: MouseLeave event
        private void M_sPicbtnFData_MouseLeave(object sender, EventArgs e)
		{
			// Check focus data
			if (Program.m_ctrl.m_lsMappingTbl.Count != 0)
			{
				// On leave the front checkbox drops its highlight and keeps only the checked
				// state.
				if (m_spBtnFData.m_bAllChecked)
					m_spBtnFData.m_pbFront.Image = Resources.StateActive;
				else
					m_spBtnFData.m_pbFront.Image = Resources.Checkbox;
			}

			m_spBtnFData.BackColor = ColorTranslator.FromHtml("#364356");
			m_spBtnFData.ForeColor = ColorTranslator.FromHtml("#FFFFFF");
			m_spBtnFData.Invalidate();
		}

        // SmallPicBtn of Focus Data: MouseHover event
        private void M_sPicbtnFData_MouseHover(object sender, EventArgs e)
		{
			// When mouse moves from small picture, execute m_pbFront.Image status change 
			if (isInFrontPic() == true)
			{				
				// Over the front checkbox the header keeps its normal colour and only the checkbox
				// highlights; elsewhere the whole header lightens.
				m_spBtnFData.BackColor = ColorTranslator.FromHtml("#364356");
				m_spBtnFData.ForeColor = ColorTranslator.FromHtml("#FFFFFF");

				if (Program.m_ctrl.m_lsMappingTbl.Count != 0)
				{
					if (m_spBtnFData.m_bAllChecked)
						m_spBtnFData.m_pbFront.Image = Resources.StateActive_highlighted;
					else
						m_spBtnFData.m_pbFront.Image = Resources.chkbHighlighted;
				}

				m_spBtnFData.Invalidate();
			}
			else
			{
				m_spBtnFData.BackColor = ColorTranslator.FromHtml("#596677");
				m_spBtnFData.ForeColor = ColorTranslator.FromHtml("#FFFFFF");
				m_spBtnFData.Invalidate();
			}
		}

        // Mouse move from Zoom data image: change image
        private void M_pbChk_MouseLeave(object sender, EventArgs e)
		{
			// When it has one FOV only
			if (Program.m_ctrl.m_dicCR.Count == 1)
				return;

			// The leave and hover handlers skip a single result so its disabled image stays.
			PictureBox tPb = (PictureBox)sender;
			
			// Rows are matched by file name, which initZoomPnlData set as the checkbox Name.
			int nIdx = m_lsStrLensFile.FindIndex(x => x.sFileName == tPb.Name);

			if (nIdx == -1)
				return;

			strLensFile c = m_lsStrLensFile[nIdx];

			if (c.bChecked == false)
			{
				c.pbCheckbox.Image = Resources.Checkbox;
			}
			else
			{
				c.pbCheckbox.Image = Resources.StateActive;
			}

			m_lsStrLensFile[nIdx] = c;
		}

		// Mouse hover Zoom data image: change image
		private void M_pbChk_MouseHover(object sender, EventArgs e)
		{
			// When it has one FOV only
			if (Program.m_ctrl.m_dicCR.Count == 1)
				return;

			PictureBox tPb = (PictureBox)sender;

			int nIdx = m_lsStrLensFile.FindIndex(x => x.sFileName == tPb.Name);

			if (nIdx == -1)
				return;

			strLensFile c = m_lsStrLensFile[nIdx];

			if (c.bChecked == false)
			{
				c.pbCheckbox.Image = Resources.chkbHighlighted;
			}
			else
			{
				c.pbCheckbox.Image = Resources.StateActive_highlighted;
			}

			m_lsStrLensFile[nIdx] = c;
		}

        // Mouse click Zoom data: change image and select FOVs to export
        private void M_pbChk_MouseClick(object sender, MouseEventArgs e)
		{
			// When focus data is checked and Zoom data has only one file, mouse clicking to Zoom data can't change image
			if (m_lsStrFocusMapping.FindAll(x => x.bChecked == true).Count > 0 && Program.m_ctrl.m_dicCR.Count == 1)
				return;

			// When it has one FOV only
			if (Program.m_ctrl.m_dicCR.Count == 1)
				return;

			PictureBox tPb = (PictureBox)sender;

			int nIdx = m_lsStrLensFile.FindIndex(x => x.sFileName == tPb.Name);
			
			if (nIdx == -1)
				return;

			strLensFile c = m_lsStrLensFile[nIdx];

			// The click flips this row only. The all-results box and Export button are updated
			// afterwards.
			if (c.bChecked)
			{
				c.bChecked = false;
				c.pbCheckbox.Image = Resources.Checkbox;				
			}
			else
			{
				c.bChecked = true;
				c.pbCheckbox.Image = Resources.StateActive;
				m_btnExport.Enabled = true;
			}

			m_lsStrLensFile[nIdx] = c;

			// One unchecked row clears the all-results box; only when none are unchecked is it
			// set.
			if (m_lsStrLensFile.FindAll(x => x.bChecked == false).Count > 0)
			{
				m_pbAllChk.Image = Resources.Checkbox;
				m_pbAllChk.Checked = false;

				if (m_lsStrLensFile.FindAll(x => x.bChecked == false).Count == m_lsStrLensFile.Count)
					m_btnExport.Enabled = false;
			}				
			else if (m_lsStrLensFile.FindAll(x => x.bChecked == false).Count == 0)
			{
				m_pbAllChk.Image = Resources.StateActive;
				m_pbAllChk.Checked = true;
			}
				
			// enableExportBtn decides last, so a checked focus row keeps Export enabled even when
			// every result row is unchecked.
			enableExportBtn();
		}

		// Mouse move to check all image: change image
		private void M_pbAllChk_MouseLeave(object sender, EventArgs e)
		{
			// When it has one FOV only
			if (Program.m_ctrl.m_dicCR.Count == 1)
				return;

			if (m_pbAllChk.Checked == false)
			{
				m_pbAllChk.Image = Resources.Checkbox;
			}
			else
			{
				m_pbAllChk.Image = Resources.StateActive;
			}
		}

		// Mouse hover checked all image: change image
		private void M_pbAllChk_MouseHover(object sender, EventArgs e)
		{
			// When it has one FOV only
			if (Program.m_ctrl.m_dicCR.Count == 1)
				return;

			// On hover the image is highlighted for the current state, which M_pbAllChk_MouseLeave
			// restores.
			if (m_pbAllChk.Checked == false)
			{
				m_pbAllChk.Image = Resources.chkbHighlighted;
			}
			else
			{
				m_pbAllChk.Image = Resources.StateActive_highlighted;
			}
		}

		// Mouse click checked all image: change image, check all calibration files to export
		private void M_pbAllChk_MouseClick(object sender, MouseEventArgs e)
		{
			// When focus data is checked and Zoom data has only one file, mouse clicking to check all can't work
			if (m_lsStrFocusMapping.FindAll(x => x.bChecked == true).Count > 0 && Program.m_ctrl.m_dicCR.Count == 1)
				return;

			// When it has one FOV only
			if (Program.m_ctrl.m_dicCR.Count == 1)
				return;

			// The click flips the box, and every result row is then set to the same state and
			// image.
			if (m_pbAllChk.Checked)
			{
				m_pbAllChk.Checked = false;
				m_pbAllChk.Image = Resources.Checkbox;
			}
			else
			{
				m_pbAllChk.Checked = true;
				m_pbAllChk.Image = Resources.StateActive;
			}

			for (int i = 0; i < m_lsStrLensFile.Count; i++)
			{
				strLensFile c = m_lsStrLensFile[i];
				c.bChecked = m_pbAllChk.Checked;
				c.pbCheckbox.Image = m_pbAllChk.Image;

				m_lsStrLensFile[i] = c;
			}

			// Export may turn off when the box is cleared and no focus rows are checked either.
			enableExportBtn();
		}


        // Mouse click CalibrateAnother button: close form
        private void M_btnCalAnother_MouseClick(object sender, MouseEventArgs e)
		{
			// End the form and go back to FOVCalibration Form
			this.DialogResult = DialogResult.Cancel;
		}
	
        // Mouse click Export: change view, export files
        private void M_btnExport_MouseClick(object sender, MouseEventArgs e)
		{			
			// With no results the button reads "Quit calibration". It sends the user-defined
			// message with wParam 2 and lParam -2 to the main page, then closes the dialog with
			// OK.
			if (Program.m_ctrl.m_dicCR.Count == 0)
			{
				SendMessage(Program.m_ctrl.m_handleMainPg, nIdMsgUserDef, 2, -2);

				this.DialogResult = DialogResult.OK;
			}
			else
			{
				// Output : Selected lens files, Same encoder string
				List<string> lsSameEncoder = new List<string>();
				// These calls must run before either dialog opens, because they fill the selection
				// strings on Program.m_ctrl that the export reads.
				selectedFilesAndFindDupli(out lsSameEncoder);

				// Focus mapping
				selectedFocusMapping();

				// The form is hidden, not closed, while the next dialog is up, so Cancel can show
				// it again with the selections unchanged.
				this.Hide();

				// Has same encoder FOV
				if (lsSameEncoder.Count > 0)
				{
					// Selected files that share encoder values go to pgChooseFile, which receives
					// the list of shared suffixes.
					pgChooseFile frmChoose = new pgChooseFile(lsSameEncoder);
					frmChoose.TopMost = true;

					// -----------------------------------------------------------------------------------------------
					// | Cancel                       : Nothing occur, stay in pgCombineLens page                    |
					// | Enter way of saving into zip : Back to main page, Clear m_dicCR, show FOV cali start page   |
					// -----------------------------------------------------------------------------------------------		
					if (frmChoose.ShowDialog() == DialogResult.Cancel)
					{
						// Cancel brings this page back; any other result closes it with OK.
						this.Show();
					}
					else
					{
						// Main page: After export to .zip, to do clear or reboot
						this.DialogResult = DialogResult.OK;
						this.Close();
					}
				}
				// No same encoder FOV
				else
				{
					// Without duplicates the export dialog opens directly, using the path stored
					// for history selections.
					pgDataExport frmExport = new pgDataExport(Program.m_ctrl.m_sSelectFilePathFromHistory);
			
					DialogResult ddResult = frmExport.ShowDialog(); 

					// -----------------------------------------------------------------------------------------------
					// | Cancel                       : Nothing occur, stay in pgCombineLens page                    |
					// | Enter way of saving into zip : Back to parent page, Clear m_dicCR, show FOV cali start page |
					// | Save directly                : Without changing page                                        |
					// -----------------------------------------------------------------------------------------------
					if (ddResult == DialogResult.Cancel)
						this.Show();
					else
					{
						// Main page: export to .zip and clean
						if (m_enParentName == enCombineLensParent.Continue)
							SendMessage(Program.m_ctrl.m_handleMainPg, nIdMsgUserDef, 2, -2);

						// Only a form opened from the Continue parent sends the main page message
						// before closing.
						this.DialogResult = DialogResult.OK;
						// Close the form after completing export task
						Close();
					}				
				}
			}
		}

        // Find lens files that the same encode value
        private void selectedFilesAndFindDupli(out List<string> lsSameEncoder)
		{
			// Selected lens files init
			Program.m_ctrl.m_sSelectedLensFiles = "";
			// Both selection strings are rebuilt from scratch, so rows unchecked now are dropped
			// from the stored selection.
			Program.m_ctrl.m_sSelectedDupliEncoder = "";
			lsSameEncoder = new List<string>();
			List<string> lsSelectedFile = new List<string>();

			// Selected lens files
			foreach (strLensFile c in m_lsStrLensFile)
			{
				// Only checked result rows are considered; unchecked duplicates do not form a
				// group.
				if (c.bChecked == true)
					lsSelectedFile.Add(c.sFileName);
			}

			// Find the same encoder FOV
			foreach (string val in lsSelectedFile)
			{
				strLensFile c = m_lsStrLensFile.Find(x => x.sFileName == val);

				// Files without a warning icon share encoder values with no other row and go
				// straight into the plain selection.
				if (m_lsStrLensFile.Find(x => x.sFileName == val).pbWarning.Visible == true)
				{
					// Even with a warning, a real group needs at least two checked files with the
					// same suffix after index 9.
					List<string> lsSame = lsSelectedFile.FindAll(x => x.Substring(9) == val.Substring(9));

					// Real same encoder
					if (lsSame.Count > 1)
					{
						// Each suffix is added once. The first member found records the whole
						// group, and later members see the suffix already present and add nothing.
						if (lsSameEncoder.FindAll(x => x == val.Substring(9)).Count == 0)
						{
							lsSameEncoder.Add(val.Substring(9));

							foreach (string vv in lsSame)
							{
								// Each group member is appended as number, '_', file name and ','.
								// For rows #1 and #3 this gives "1_<name1>,3_<name3>,", which the
								// constructor searches to restore their checks.
								Program.m_ctrl.m_sSelectedDupliEncoder += m_lsStrLensFile.Find(x => x.sFileName == vv).nNum.ToString() + "_" + vv + ",";
							}
						}
					}
					else
					{
						// A warned file whose twin is unchecked is exported normally.
						Program.m_ctrl.m_sSelectedLensFiles += c.sFileName + ";";
					}	
				}
				else
				{
					Program.m_ctrl.m_sSelectedLensFiles += c.sFileName + ";";
				}
			}
		}

        // Focus mapping
        private void selectedFocusMapping()
		{
			// Rebuilt as a ';'-terminated list of the checked rows' input texts.
			Program.m_ctrl.m_sSelectedFocusMapping = "";

			foreach(strLensFile c in m_lsStrFocusMapping)
			{
				if (c.bChecked)
				{
					Program.m_ctrl.m_sSelectedFocusMapping += c.pbCheckbox.Name + ";";
				}
			}
		}

        // Resize locations of item
        protected override void OnResize(EventArgs e)
		{
			// The order matters: the header's height places the focus panel, the focus panel's
			// height places the zoom title, and the zoom title places the zoom data. Every
			// animation step reruns it.
			int nLocationX, nLocationY;

			// Title of page
			m_lblTitle.Size = new Size(this.Width - 64, 32);
			nLocationX = 32;
			nLocationY = 24;
			m_lblTitle.Location = new Point(nLocationX, nLocationY);

			// Bass panel
			nLocationX = 32;
			nLocationY = 136;
			m_CtrlBass.Location = new Point(nLocationX, nLocationY);
		
			// Focus table
			nLocationX = 0;
			nLocationY = 0;
			m_spBtnFData.Location = new Point(nLocationX, nLocationY);

			nLocationX = 0;
			nLocationY = m_spBtnFData.Location.Y + m_spBtnFData.Height - 2;
			// The panel overlaps the header by 2 px so the two look joined.
			m_pnlFocusData.Location = new Point(nLocationX, nLocationY);

			// Zoom table
			nLocationX = 0;
			// The zoom title sits 8 px below the focus panel's current height, so it moves with
			// each 50 px step.
			nLocationY = m_pnlFocusData.Location.Y + m_pnlFocusData.Height + 8;
			m_pnlZoomDataTitle.Location = new Point(nLocationX, nLocationY);

			nLocationX = 16;
			nLocationY = 12;
			m_pbAllChk.Location = new Point(nLocationX, nLocationY);
			nLocationX = m_pbAllChk.Location.X + m_pbAllChk.Width + 16;
			nLocationY = m_pbAllChk.Location.Y;
			m_lblResultLs.Location = new Point(nLocationX, nLocationY);

			nLocationX = 0;
			nLocationY = m_lblResultLs.Location.Y + m_lblResultLs.Height + 12;
			m_pbDividZoom.Location = new Point(nLocationX, nLocationY);

			nLocationX = 0;
			nLocationY = m_pnlZoomDataTitle.Location.Y + m_pnlZoomDataTitle.Height - 2;
			// The data panel tucks 2 px under the title, like the focus panel under its header.
			m_pnlZoomData.Location = new Point(nLocationX, nLocationY);

			//Bottom btn
			nLocationX = (this.Width - m_btnCalAnother.Width - m_btnExport.Width - 16) / 2;
			// The buttons plus a 16 px gap are centered horizontally. At width 602 with buttons
			// 177 and 127 wide, X = (602 - 177 - 127 - 16) / 2 = 141 and Export sits at 334. At
			// height 680 both sit at Y = 680 - 24 - 36 = 620.
			nLocationY = this.Height - 24 - m_btnCalAnother.Height;
			m_btnCalAnother.Location = new Point(nLocationX, nLocationY);
			nLocationX = m_btnCalAnother.Location.X + m_btnCalAnother.Width + 16;
			nLocationY = m_btnCalAnother.Location.Y;
			m_btnExport.Location = new Point(nLocationX, nLocationY);

			// Fade out top/bottom
			nLocationX = 32;
			nLocationY = 64;
			m_pbFade.Location = new Point(nLocationX, nLocationY);
			nLocationX = 32;
			// The second assignment is the one that stays: the fade strip is placed
			// m_pbFade.Height above the scroll area's bottom.
			nLocationY = m_CtrlBass.Height - m_pbFade.Height;
			m_pbFade.Location = new Point(nLocationX, nLocationY);

			// Focus label and divider location
			initFocusTitleLocation();

			// Each reflow turns off TopMost and raises the form within the normal window order.
			TopMost = false;
			this.BringToFront();
		}

        // Paint 
        private void PgCombineLens_Paint(object sender, PaintEventArgs e)
		{
			// Draws the two info lines under the title straight onto the form. With the title at Y
			// 24 and 32 tall, they land at Y 72 and 96.
			int nLocationX;
			int nLocationY;
			Font fontLabel = new Font(CsFont.PrivateFont.pfc.Families[0], 14f, GraphicsUnit.Pixel);
			string tText;
			Brush brushWhite = new SolidBrush(ColorTranslator.FromHtml("#D5E2F2"));
			Rectangle rectSr = new Rectangle();	// Source rectangle
			StringFormat strFormat = new StringFormat();
			strFormat.FormatFlags = StringFormatFlags.NoWrap;
			strFormat.Trimming = StringTrimming.EllipsisCharacter;  // Part of String.Format will show "..." when sentence doesn't fit rectangle's size
			strFormat.LineAlignment = StringAlignment.Center;

			// Lable of quantity of FOV
			nLocationX = 32;			
			nLocationY = m_lblTitle.Location.Y + m_lblTitle.Height + 16;
			rectSr = new Rectangle(nLocationX, nLocationY, 568, 24);
			// The count picks singular or plural wording.
			if (Program.m_ctrl.m_dicCR.Count == 1)
				tText = "You've calibrated " + Program.m_ctrl.m_dicCR.Count.ToString() + " focal length.";
			else
				tText = "You've calibrated " + Program.m_ctrl.m_dicCR.Count.ToString() + " focal lengths.";
			e.Graphics.DrawString(tText, fontLabel, brushWhite, rectSr, strFormat);

			// Lable of select file
			nLocationY += 24;
			rectSr = new Rectangle(nLocationX, nLocationY, 568, 24);
			tText = "Select files for export or calibrate another focal length";
			e.Graphics.DrawString(tText, fontLabel, brushWhite, rectSr, strFormat);
		}

        // Paint PnlData
        private void M_pnlData_Paint(object sender, PaintEventArgs e)
		{
			// Draws each row's number and file name, plus a NEW badge when its key is in
			// m_lssAddExtractLensCR, walking the list from the last entry so the newest row is
			// drawn at Y 8, each 48 px lower.
			int nLocationX;
			int nLocationY;
			Font fontLabel = new Font(CsFont.PrivateFont.pfc.Families[0], 16f, GraphicsUnit.Pixel);
			string tText;
			Brush brushWhite = new SolidBrush(ColorTranslator.FromHtml("#D5E2F2"));
			Rectangle rectSr = new Rectangle();	// Source rectangle
			StringFormat strFormat = new StringFormat();
			strFormat.FormatFlags = StringFormatFlags.NoWrap;
			strFormat.Trimming = StringTrimming.EllipsisCharacter;  // Part of String.Format will show "..." when sentence doesn't fit rectangle's size
			strFormat.LineAlignment = StringAlignment.Center;

			// Label of number and FOV name
			nLocationX = 50;
			nLocationY = 8;
			for (int i = m_lsStrLensFile.Count - 1; i >= 0; i--)
			{
				int nLocationX2 = 80;
				strLensFile c = m_lsStrLensFile[i];
				tText = c.nNum.ToString();
				// Single-digit numbers are shifted 5 px right to line up with two-digit ones.
				if (m_lsStrLensFile[i].nNum > 9)
					rectSr = new Rectangle(nLocationX, nLocationY, 27, 24);
				else
					rectSr = new Rectangle(nLocationX + 5, nLocationY, 27, 24);
				e.Graphics.DrawString(tText, fontLabel, brushWhite, rectSr, strFormat);
				rectSr = new Rectangle(nLocationX2, nLocationY, 450, 24);
				tText = m_lsStrLensFile[i].sFileName;
				e.Graphics.DrawString(tText, fontLabel, brushWhite, rectSr, strFormat);

				// "NEW" equal to new extracted file
				if (Program.m_ctrl.m_lssAddExtractLensCR.Find(x => x == m_lsStrLensFile[i].sDicKey) != null)
				{

					// The NEW badge starts 185 px right of the file name's X.
					nLocationX2 += 185;
					rectSr = new Rectangle(nLocationX2, nLocationY, 45, 24);
					tText = "NEW";
					e.Graphics.FillRectangle(new SolidBrush(ColorTranslator.FromHtml("#00B3E3")), rectSr);
					e.Graphics.DrawString(tText, fontLabel, new SolidBrush(ColorTranslator.FromHtml("#FFFFFF")), rectSr, strFormat);
				}
					
				nLocationY += 48;
			}
		}

        // Start to display at center
        protected override void OnShown(EventArgs e)
		{
			// Display at center
			int nDispW = Screen.PrimaryScreen.Bounds.Width;
			int nDispH = Screen.PrimaryScreen.Bounds.Height;
			StartPosition = FormStartPosition.Manual;
			// Centers on the primary screen: on a 1920 x 1080 screen a 602 x 680 form lands at
			// (659, 200).
			Location = new Point((nDispW - this.Width) / 2, (nDispH - this.Height) / 2);
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			// Setting the flag ends threadUpdateFocusLs at its next loop check.
			m_bStopThrd = true;
			base.OnFormClosed(e);
		}

        // What's touch will appear
        protected override void DefWndProc(ref Message m)
		{	
			// Messages with the user-defined ID are handled here and not passed on. wParam 29
			// shows the form; other wParams are ignored.
			long lWParam = m.WParam.ToInt64();

			// Receive msg from Kernel
			if (m.Msg == CsMod.ConstDef.nIdMsgUserDef)
			{
				// Show this form
				if (lWParam == 29)
				{			
					this.Show();
				}
			}
			else
				base.DefWndProc(ref m);
		}

		// Override
		protected override void Dispose(bool disposing)
		{
			// Disposes the designer container when present, then the base form.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

        #region Windows Form Designer generated code

        /// <summary>
        /// Creates the controls and sets their fixed text, colours and fonts. The constructor then
        /// overrides many sizes and texts, and OnResize sets most positions, so the locations given
        /// here are only initial values.
        /// </summary>
        private void InitializeComponent()
		{
			m_CtrlBass = new CustomScrollArea(570, 460);

			m_pnlZoomData = new Panel();
			m_pnlZoomDataTitle = new Panel();			
			m_lblTitle = new Label();
			m_btnExport = new VPPrimaryBtn();
			m_btnCalAnother = new VPSecondaryBtn();

			SuspendLayout();

			m_pbAllChk          = new CheckedPictureBox();
			m_lblResultLs       = new Label();
			m_pbDividZoom       = new PictureBox();
			m_pbFade            = new PictureBox();
			m_pbWarning         = new PictureBox();
			m_lblWarning        = new Label();
			m_spBtnFData        = new TwoSmallPicButton();
			m_pnlFocusData      = new Panel();
			m_lblInputF         = new Label();
			m_lblMappingF       = new Label();
			m_pbDividFocus      = new PictureBox();

			((System.ComponentModel.ISupportInitialize)(m_pbWarning)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(m_pbAllChk)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(m_pbDividZoom)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(m_pbDividFocus)).BeginInit();
		
			// pbDividFocus
			m_pbDividFocus.Image = Resources.Divider;
			m_pbDividFocus.Name = "m_pbDividFocus";
			m_pbDividFocus.BackColor = ColorTranslator.FromHtml("#4B596C");

			// lblMappingF
			m_lblMappingF.Text = "Encoder mapping";
			m_lblMappingF.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14f, GraphicsUnit.Pixel);
			m_lblMappingF.ForeColor = ColorTranslator.FromHtml("#B6C3D6");
			m_lblMappingF.Location = new Point(91, 78);
			m_lblMappingF.Name = "m_lblMappingF";
			m_lblMappingF.Size = new Size(701, 51);
			m_lblMappingF.TabIndex = 5;

			// lblInputF
			m_lblInputF.Text = "Input focus (m)";
			m_lblInputF.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14f, GraphicsUnit.Pixel);
			m_lblInputF.ForeColor = ColorTranslator.FromHtml("#B6C3D6");
			m_lblInputF.Location = new Point(91, 78);
			m_lblInputF.Name = "m_lblInputF";
			m_lblInputF.Size = new Size(701, 51);
			m_lblInputF.TabIndex = 5;
			
			// pnlFocusData
			m_pnlFocusData.BorderStyle = BorderStyle.None;
			m_pnlFocusData.Dock = DockStyle.None;
			m_pnlFocusData.Location = new Point(15, 9);		
			m_pnlFocusData.Name = "m_pnlFocusData";
			m_pnlFocusData.Size = new Size(155, 15);
			m_pnlFocusData.TabIndex = 0;
			m_pnlFocusData.BackColor = ColorTranslator.FromHtml("#364356");
			m_pnlFocusData.AutoScroll = false;
			m_pnlFocusData.Controls.Add(m_lblInputF);
			m_pnlFocusData.Controls.Add(m_lblMappingF);
			m_pnlFocusData.Controls.Add(m_pbDividFocus);

			// m_spBtnFData
			m_spBtnFData.Text = "Focus data (" + Program.m_ctrl.m_lsMappingTbl.Count.ToString() + ")"; 
			m_spBtnFData.BackColor = ColorTranslator.FromHtml("#364356");
			m_spBtnFData.ForeColor = ColorTranslator.FromHtml("#FFFFFF");
			m_spBtnFData.Font = new Font(CsFont.PrivateFont.pfc.Families[2], 16f, GraphicsUnit.Pixel);
			m_spBtnFData.TextAlign = ContentAlignment.MiddleLeft;
			m_spBtnFData.AutoSize = false;
			m_spBtnFData.m_pbBack.Image = Resources.selectDown;
			m_spBtnFData.m_pbFront.Image = Resources.StateActive;     
			m_spBtnFData.MouseHover += M_sPicbtnFData_MouseHover;
			m_spBtnFData.MouseLeave += M_sPicbtnFData_MouseLeave;
			m_spBtnFData.MouseClick += M_sPicbtnFData_MouseClick;
			m_spBtnFData.m_bAllChecked = true;

			// lblWarning
			m_lblWarning.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14f, GraphicsUnit.Pixel);
			m_lblWarning.ForeColor = ColorTranslator.FromHtml("#B6C3D6");
			m_lblWarning.Text = "For selected files with matching lens encoder values, you can only export one.";
			m_lblWarning.AutoSize = true;
			m_lblWarning.Name = "m_lblWarning";
			m_lblWarning.TabIndex = 6;
		
			// pbWarning
			m_pbWarning.Image = Resources.yellowWarning;
			m_pbWarning.Size = new Size(20, 20);
			m_pbWarning.SizeMode = PictureBoxSizeMode.StretchImage;
			m_pbWarning.Name = "m_pbWarning";
			
			// pbFade
			m_pbFade.Image = Resources.Fadeout_Mask_Bottom;
			m_pbFade.BringToFront();
			m_pbFade.BackColor = Color.Transparent;

			// pbDividZoom
			m_pbDividZoom.Image = Resources.Divider;
			m_pbDividZoom.Name = "m_pbDividZoom";
			m_pbDividZoom.BackColor = ColorTranslator.FromHtml("#4B596C");

			// lblResultLs
			m_lblResultLs.Text = "Calibration results";
			m_lblResultLs.Font = new Font(CsFont.PrivateFont.pfc.Families[2], 16f, GraphicsUnit.Pixel);
			m_lblResultLs.ForeColor = ColorTranslator.FromHtml("#FFFFFF");
			m_lblResultLs.Location = new Point(91, 78);
			m_lblResultLs.Name = "m_lblResultLs";
			m_lblResultLs.Size = new Size(701, 51);
			m_lblResultLs.TabIndex = 5;

			// checkbox
			m_pbAllChk.Image = Resources.StateActive;
			m_pbAllChk.SizeMode = PictureBoxSizeMode.Zoom;
			m_pbAllChk.MouseClick += M_pbAllChk_MouseClick;
			m_pbAllChk.MouseHover += M_pbAllChk_MouseHover;
			m_pbAllChk.MouseLeave += M_pbAllChk_MouseLeave;

			// btnCalAnother
			m_btnCalAnother.Text = "Calibrate another";
			m_btnCalAnother.Name = "m_btnCalAnother";
			m_btnCalAnother.UseVisualStyleBackColor = true;
			m_btnCalAnother.ForeColor = ColorTranslator.FromHtml("#212A39");
			m_btnCalAnother.MouseClick += M_btnCalAnother_MouseClick;
			m_btnCalAnother.Size = new Size(108, 36);
			m_btnCalAnother.m_font = new Font(CsFont.PrivateFont.pfc.Families[2], 16f, GraphicsUnit.Pixel);
			m_btnCalAnother.TabIndex = 3;
		
			// btnExport
			m_btnExport.Text = "Export as...";
			m_btnExport.Name = "m_btnExport";
			m_btnExport.UseVisualStyleBackColor = true;
			m_btnExport.ForeColor = ColorTranslator.FromHtml("#212A39");
			m_btnExport.MouseClick += M_btnExport_MouseClick;
			m_btnExport.Size = new Size(108, 36);
			m_btnExport.m_font = new Font(CsFont.PrivateFont.pfc.Families[2], 16f, GraphicsUnit.Pixel);
			m_btnExport.TabIndex = 2;
			
			// lblTitle
			m_lblTitle.Text = "Focal length calibration";
			m_lblTitle.TextAlign = ContentAlignment.MiddleCenter;
			m_lblTitle.Font = new Font(CsFont.PrivateFont.pfc.Families[2], 18f, GraphicsUnit.Pixel);
			m_lblTitle.ForeColor = ColorTranslator.FromHtml("#FFFFFF");
			m_lblTitle.Location = new Point(91, 78);
			m_lblTitle.Name = "m_lblTitle";
			m_lblTitle.Size = new Size(701, 51);
			m_lblTitle.TabIndex = 1;

			// pnlZoomDataTitle
			m_pnlZoomDataTitle.BorderStyle = BorderStyle.None;
			m_pnlZoomDataTitle.Dock = DockStyle.None;
			m_pnlZoomDataTitle.Location = new Point(15, 9);
			m_pnlZoomDataTitle.Name = "m_pnlZoomDataTitle";
			m_pnlZoomDataTitle.Size = new Size(155, 15);
			m_pnlZoomDataTitle.TabIndex = 0;
			m_pnlZoomDataTitle.BackColor = ColorTranslator.FromHtml("#364356");
			m_pnlZoomDataTitle.AutoScroll = false;
			m_pnlZoomDataTitle.Controls.Add(m_pbAllChk);
			m_pnlZoomDataTitle.Controls.Add(m_lblResultLs);
			m_pnlZoomDataTitle.Controls.Add(m_pbDividZoom);

			// pnlZoomData 
			m_pnlZoomData.BorderStyle = BorderStyle.None;
			m_pnlZoomData.Dock = DockStyle.None;
			m_pnlZoomData.Location = new Point(15, 9);
			m_pnlZoomData.Name = "m_pnlZoomData";
			m_pnlZoomData.Size = new Size(155, 15);
			m_pnlZoomData.TabIndex = 0;	
			m_pnlZoomData.BackColor = ColorTranslator.FromHtml("#364356");
			m_pnlZoomData.AutoScroll = false;

			// CtrlBass
			m_CtrlBass.BackColor = ColorTranslator.FromHtml("#212A39");
			m_CtrlBass.PnlDataBass.Controls.Add(m_pnlZoomData);
			m_CtrlBass.PnlDataBass.Controls.Add(m_pnlFocusData);
			m_CtrlBass.PnlDataBass.Controls.Add(m_pnlZoomDataTitle);			
			this.Controls.Add(m_btnExport);
			this.Controls.Add(m_btnCalAnother);
			this.Controls.Add(m_CtrlBass);
			this.Controls.Add(m_lblTitle);
			this.Controls.Add(m_pbWarning);
			this.Controls.Add(m_lblWarning);

			this.FormBorderStyle = FormBorderStyle.None;
			this.Paint += PgCombineLens_Paint;
			this.BackColor = ColorTranslator.FromHtml("#212A39");
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(800, 450);
			this.Text = "pgCombineLens";

			((System.ComponentModel.ISupportInitialize)(m_pbWarning)).EndInit();
			((System.ComponentModel.ISupportInitialize)(m_pbAllChk)).EndInit();
			((System.ComponentModel.ISupportInitialize)(m_pbDividZoom)).EndInit();
			ResumeLayout(false);
			PerformLayout();

		}
		#endregion

		#region Delegate
		/// <summary>
		/// Signature used to hand CollapseFocusDataTbl to Control.Invoke from the background task.
		/// </summary>
		private delegate void DelUpdateFadeout();
		private delegate void DelUpdateFocusLs();
		#endregion

		#region Parameters   
		Task m_taskUpdateFadeout;
		/// <summary>
		/// The task running threadUpdateFocusLs, started in the constructor.
		/// </summary>
		Task m_taskUpdateFocusUI;

		/// <summary>
		/// Which page opened this form. Only Continue makes export notify the main page.
		/// </summary>
		enCombineLensParent m_enParentName;

		Timer m_tmrStatus;  // Mouse hover status detect

		// Custom Scroll Area
		private CustomScrollArea m_CtrlBass;    

		// Status
		List<strLensFile> m_lsStrLensFile = new List<strLensFile>();
		/// <summary>
		/// Result rows stored by ascending time index, and focus rows in the sorted order of
		/// m_lsMappingTbl. Both hold the check state the export reads.
		/// </summary>
		List<strLensFile> m_lsStrFocusMapping = new List<strLensFile>();

		// Control item
		private Panel m_pnlZoomData;
		private Panel m_pnlZoomDataTitle;
		private Label m_lblTitle;
		private VPPrimaryBtn m_btnExport;
		private VPSecondaryBtn m_btnCalAnother;
		private CheckedPictureBox m_pbAllChk;
		private Label m_lblResultLs;
		private PictureBox m_pbDividZoom;
		private PictureBox m_pbFade;
		private PictureBox m_pbWarning;
		private Label m_lblWarning;
		/// <summary>
		/// The focus table header. Its front image is the all-focus checkbox, and a click elsewhere
		/// on it opens or closes m_pnlFocusData.
		/// </summary>
		private TwoSmallPicButton m_spBtnFData;
		/// <summary>
		/// The focus table body. Its height is animated between MinimumSize and the MaximumSize set
		/// in initFocusPnlData.
		/// </summary>
		private Panel m_pnlFocusData;
		private Label m_lblInputF;
		private Label m_lblMappingF;
		private PictureBox m_pbDividFocus;
        #endregion

        #region Static Methods
        /// <summary>
        /// GDI call returning a rounded-rectangle region handle, used with Region.FromHrgn for
        /// every rounded control shape here.
        /// </summary>
        [DllImport("Gdi32.dll")]
		static extern IntPtr CreateRoundRectRgn(
		int nLeftRect,      // x-coordinate of upper-left corner
		int nTopRect,       // y-coordinate of upper-left corner
		int nRightRect,     // x-coordinate of lower-right corner
		int nBottomRect,    // y-coordinate of lower-right corner
		int nWidthEllipse,  // width of ellipse
		int nHeightEillipse // height of ellipse
		);
        #endregion

        int m_nRecordPnlY = 0;

		// Stop thread control
		bool m_bPauseThrd = true;
		// Ends the thread once the form has closed
		volatile bool m_bStopThrd = false;
		// Collapsed status control
		bool m_bCollapsed = true;

		// Variable need to dispose
		private System.ComponentModel.IContainer components = null;
	}
}
