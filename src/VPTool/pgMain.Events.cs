/*
 * Handles the main window's UI events: the sensor-size inputs and default-value checkbox, the
 * hover, press and click feedback on the history, data-location and export-log rows, custom
 * painting of the save path, and manual scrolling of the control table. The two sensor-size text
 * handlers check the typed text, colour the box border, show or hide a shared warning label, and
 * write parsed values into Program.m_ctrl.m_lsSensorSizeWH, with index 0 as width and index 1 as
 * height. When the warning label's visibility changes they call OnResize so the toolbar is laid
 * out again, and each handler that reaches its end calls CheckSnsrSizeIsSelected. Hit-tests add
 * the form's Left/Top and the title panel height to control locations so they can be compared with
 * the screen cursor. The scrollbar and the title bar both write m_bDrag and m_ptStartPoint.
 */
using System;
using System.Collections.Generic;
using Emgu.CV;
using System.Timers;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Emgu.CV.CvEnum;
using Emgu.CV.Structure;
using System.Diagnostics.Eventing.Reader;
using System.Runtime.CompilerServices;
using System.Xml.Linq;

namespace VPTool
{
    public partial class pgMain : Form
	{
		#region Event - Sensor size toolbar
		/// <summary>
		/// Places the tooltip in screen coordinates: the label's X plus the form's Left, and a Y
		/// below the middle of the device label, offset by the title panel, the form's Top, 4 px
		/// and the table's current Y offset. It also records the cursor's screen position.
		/// </summary>
		private void M_pbSnsrSizeHint_MouseHover(object sender, EventArgs e)
		{
			m_bSnsrSizeHintHover = true;
			m_pbSnsrSizeHint.Image = Properties.Resources.HintDark;
			m_toolTipSnsrSize.SContent = "Select your camera's sensor size or enter it manually. Your camera's sensor size should be listed in the product specifications.";
			m_toolTipSnsrSize.StartPosition = FormStartPosition.Manual;
			m_ptSnsrSizeHint = new Point(Cursor.Position.X, Cursor.Position.Y);

			m_toolTipSnsrSize.Location = new Point(m_lblSensorSize.Location.X + this.Left, m_lblDevice.Location.Y + (m_lblDevice.Height / 2) + m_pnlTitle.Height + this.Top+4 + m_tblCtrl.Location.Y);

			m_toolTipSnsrSize.BringToFront();
			m_toolTipSnsrSize.Show();

		}

		/// <summary>
		/// Last text that the height handler accepted or marked invalid. The empty/watermark branch
		/// returns before updating it, so it can still be "" when the watermark text comes back.
		/// </summary>
		private string m_sLastSnsrH;
		/// <summary>
		/// Has three outcomes: a valid number sets a neutral border and stores the height; empty or
		/// watermark text sets a neutral border and stores nothing; anything else sets a red border
		/// and shows the warning. The warning is hidden only when the width box's border is also
		/// neutral, so one corrected box cannot hide a warning the other box still needs.
		/// </summary>
		private void M_txtSensorSizeH__TextChanged(object sender, System.EventArgs e)
		{
			if (CheckSnsrSizeValid(m_txtSensorSizeH.textBox1.Text))
			{
				m_txtSensorSizeH.BorderColor = ColorTranslator.FromHtml(m_sColorGrayBlue_txt);

				if (m_lblSnsrSizeWarning.Visible && m_txtSensorSizeW.BorderColor == ColorTranslator.FromHtml(m_sColorGrayBlue_txt))
				{
					m_lblSnsrSizeWarning.Visible = false;

					// update sensor size toolbar size
					OnResize(null);
				}

				// CheckSnsrSizeValid already passed Double.TryParse on this text, so this
				// conversion works on the same input.
				Program.m_ctrl.m_lsSensorSizeWH[1] = Convert.ToDouble(m_txtSensorSizeH.textBox1.Text);

				// In default-value mode the checkbox handler owns the dropdown text, so no preset
				// lookup happens here.
				if (!Program.m_ctrl.m_bUseDefaultVal)
				{// only update drop down text when m_btnCmbSnsrSize text is not resetted
					// A count of 0 runs the preset lookup. Any other value skips it and is
					// incremented further.
					switch (m_nUserClickCmb)
					{
						case 0:
							bool bGotSnsrSize = false;
							string sDropDownMenuKey = "";
							// Looks for a preset whose dH and dW exactly equal both parsed boxes.
							// While the width box still holds its watermark, TryParse fails and no
							// preset can match.
							foreach (KeyValuePair<EnumSensorSize, strSnsrSize> item in Program.m_ctrl.DicSnsrSize)
							{
								if (Double.TryParse(m_txtSensorSizeH.textBox1.Text, out double dH)
									&& Double.TryParse(m_txtSensorSizeW.textBox1.Text, out double dW)
									&& (dH == item.Value.dH) && (dW == item.Value.dW))
								{
									bGotSnsrSize = true;
									sDropDownMenuKey = item.Value.sName;
									break;
								}
							}

							// No exact match for both values means the user's entry is shown as
							// the Custom preset's name.
							if (!bGotSnsrSize)
								m_btnCmbSnsrSize.Text = Program.m_ctrl.DicSnsrSize[EnumSensorSize.Custom].sName;
							else
							{
								// 21­byte length can be appropriately displayed in Sensor size combobox
								if (sDropDownMenuKey.Length > 22)
								{
									// Example: a 30-character preset name is shown as its first 22
									// characters followed by "...", which is 25 characters.
									m_btnCmbSnsrSize.Text = sDropDownMenuKey.Substring(0, 22) + "...";
								}
								else
								{
									m_btnCmbSnsrSize.Text = sDropDownMenuKey;
								}
							}
							break;
						default:
							m_nUserClickCmb++;
							break;
					}

				}
			}
			else if (((m_sLastSnsrH == "" && m_txtSensorSizeH.textBox1.Text == " " + m_txtSensorSizeH.WatermarkText) || m_txtSensorSizeH.textBox1.Text == "") || m_txtSensorSizeH.textBox1.Text == " " + m_txtSensorSizeH.WatermarkText)
			{
				// Empty text and the watermark (a space followed by WatermarkText, the same form
				// resetSnsrSizeBox writes) count as "not entered yet". They are neither an error
				// nor a new value, so the stored height keeps its previous value.
				m_txtSensorSizeH.BorderColor = ColorTranslator.FromHtml(m_sColorGrayBlue_txt);

				if (m_lblSnsrSizeWarning.Visible && m_txtSensorSizeW.BorderColor == ColorTranslator.FromHtml(m_sColorGrayBlue_txt))
				{
					m_lblSnsrSizeWarning.Visible = false;

					// update sensor size toolbar size
					OnResize(null);
				}
				CheckSnsrSizeIsSelected();
				return;
			}
			else
			{
				// The stored height is not changed here, so m_lsSensorSizeWH keeps the last valid
				// value while the box shows red.
				m_txtSensorSizeH.BorderColor = ColorTranslator.FromHtml(m_sColorRed);

				if (!m_lblSnsrSizeWarning.Visible)
				{
					m_lblSnsrSizeWarning.Visible = true;

					// update sensor size toolbar size
					OnResize(null);
				}
			}

			// Updated only on the valid and invalid paths.
			m_sLastSnsrH = m_txtSensorSizeH.textBox1.Text;

			CheckSnsrSizeIsSelected();
		}

		private string m_sLastSnsrW;
		/// <summary>
		/// Works like the height handler but stores index 0 and checks the height box's border
		/// before hiding the shared warning.
		/// </summary>
		private void M_txtSensorSizeW__TextChanged(object sender, System.EventArgs e)
		{
			if (CheckSnsrSizeValid(m_txtSensorSizeW.textBox1.Text))
			{
				m_txtSensorSizeW.BorderColor = ColorTranslator.FromHtml(m_sColorGrayBlue_txt);

				if (m_lblSnsrSizeWarning.Visible && m_txtSensorSizeH.BorderColor == ColorTranslator.FromHtml(m_sColorGrayBlue_txt))
				{
					m_lblSnsrSizeWarning.Visible = false;

					// update sensor size toolbar size
					OnResize(null);
				}

				Program.m_ctrl.m_lsSensorSizeWH[0] = Convert.ToDouble(m_txtSensorSizeW.textBox1.Text);

				if (!Program.m_ctrl.m_bUseDefaultVal)
				{// only update drop down text when m_btnCmbSnsrSize text is not resetted
					switch (m_nUserClickCmb)
					{
						case 0:
							bool bGotSnsrSize = false;
							string sDropDownMenuKey = "";
							// The preset match still needs both boxes to parse, so typing only a
							// width never selects a preset.
							foreach (KeyValuePair<EnumSensorSize, strSnsrSize> item in Program.m_ctrl.DicSnsrSize)
							{// find drop down text (w*h=>camera name)
								if (Double.TryParse(m_txtSensorSizeH.textBox1.Text, out double dH)
									&& Double.TryParse(m_txtSensorSizeW.textBox1.Text, out double dW)
									&& (dH == item.Value.dH) && (dW == item.Value.dW))
								{
									bGotSnsrSize = true;
									sDropDownMenuKey = item.Value.sName;
									break;
								}
							}

							if (!bGotSnsrSize)
								m_btnCmbSnsrSize.Text = Program.m_ctrl.DicSnsrSize[EnumSensorSize.Custom].sName;
							else
							{
								// 21­byte length can be appropriately displayed in Sensor size combobox
								if (sDropDownMenuKey.Length > 22)
								{
									m_btnCmbSnsrSize.Text = sDropDownMenuKey.Substring(0, 22) + "...";
								}
								else
								{
									m_btnCmbSnsrSize.Text = sDropDownMenuKey;
								}
							}

							break;
						default:
							m_nUserClickCmb++;
							break;
					}
				}
			}
			else if (((m_sLastSnsrW == "" && m_txtSensorSizeW.textBox1.Text == " " + m_txtSensorSizeW.WatermarkText) || m_txtSensorSizeW.textBox1.Text == "") || m_txtSensorSizeW.textBox1.Text == " " + m_txtSensorSizeW.WatermarkText)
			{
				m_txtSensorSizeW.BorderColor = ColorTranslator.FromHtml(m_sColorGrayBlue_txt);

				if (m_lblSnsrSizeWarning.Visible && m_txtSensorSizeH.BorderColor == ColorTranslator.FromHtml(m_sColorGrayBlue_txt))
				{
					m_lblSnsrSizeWarning.Visible = false;

					// update sensor size toolbar size
					OnResize(null);
				}
				CheckSnsrSizeIsSelected();
				return;
			}
			else
			{
				m_txtSensorSizeW.BorderColor = ColorTranslator.FromHtml(m_sColorRed);

				if (!m_lblSnsrSizeWarning.Visible)
				{
					m_lblSnsrSizeWarning.Visible = true;

					// update sensor size toolbar size
					OnResize(null);
				}
			}

			m_sLastSnsrW = m_txtSensorSizeW.textBox1.Text;

			CheckSnsrSizeIsSelected();
		}

		/// <summary>
		/// Returns true only when the text contains no character invalid in a file name and parses
		/// as a double in the current culture. For example, "6.17" gives true, while "abc" and ""
		/// give false.
		/// </summary>
		private bool CheckSnsrSizeValid(string sInputNum)
		{
			double dOutput = 0;
			if (sInputNum.IndexOfAny(Path.GetInvalidFileNameChars()) != -1 ||
				!Double.TryParse(sInputNum, out dOutput))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Clears the " Height" watermark on the first click and switches to the normal item font
		/// colour before the user types.
		/// </summary>
		private void M_txtSensorSizeH_MouseDown(object sender, MouseEventArgs e)
		{
			if (m_txtSensorSizeH.Text == " Height")
			{
				m_txtSensorSizeH.ForeColor = ColorTranslator.FromHtml(m_sItemFontColor);
				m_txtSensorSizeH.Text = "";
			}
		}

		/// <summary>
		/// Clears the " Width" watermark in the same way as the height box.
		/// </summary>
		private void M_txtSensorSizeW_MouseDown(object sender, MouseEventArgs e)
		{
			if (m_txtSensorSizeW.Text == " Width")
			{
				m_txtSensorSizeW.ForeColor = ColorTranslator.FromHtml(m_sItemFontColor);
				m_txtSensorSizeW.Text = "";
			}
		}
		#endregion

		#region Event - Use Default Value
		/// <summary>
		/// Restores the checkbox image to match the current mode after the hover highlight.
		/// </summary>
		private void M_pbChkDefaultVal_MouseLeave(object sender, System.EventArgs e)
		{
			if (Program.m_ctrl.m_bUseDefaultVal)
				m_pbChkDefaultVal.Image = Properties.Resources.StateActive;
			else
				m_pbChkDefaultVal.Image = Properties.Resources.Checkbox;
		}

		/// <summary>
		/// Toggles default-value mode. Turning it off resets both boxes to their watermarks and
		/// re-enables the dropdown showing " Select". Turning it on needs OK from a confirmation
		/// dialog. Any exception in that dialog path is swallowed, and CheckSnsrSizeIsSelected runs
		/// afterwards in both cases.
		/// </summary>
		private void M_pbChkDefaultVal_MouseClick(object sender, MouseEventArgs e)
		{
			if(Program.m_ctrl.m_bUseDefaultVal)
			{
				m_pbChkDefaultVal.Image = Properties.Resources.Checkbox;
				Program.m_ctrl.m_bUseDefaultVal = false;

				// Reset sensor size box to default value
				resetSnsrSizeBox();

				m_btnCmbSnsrSize.Text = " Select";
				enableSnsrSizeDropDown(true);
			}
			else
			{
				// A borderless black form at 70% opacity covers the window below the title bar. It
				// is made the dialog's owner so the dialog stays above it, and it is disposed
				// after the dialog closes.
				Form DialogBG = new Form();
				try
				{
					using (DlgSnsrSizeDefVal DialogID = new DlgSnsrSizeDefVal())
					{
						DialogID.TopMost = true;

						DialogBG.StartPosition = StartPosition;
						DialogBG.FormBorderStyle = FormBorderStyle.None;
						DialogBG.Opacity = 0.7;
						DialogBG.BackColor = System.Drawing.Color.Black;
						DialogBG.Size = new System.Drawing.Size(Width, Height - m_pnlTitle.Height);
						DialogBG.TopMost = false;
						DialogBG.Location = new System.Drawing.Point(this.Location.X, this.Location.Y + m_pnlTitle.Height);

						DialogBG.ShowInTaskbar = false;
						DialogBG.Show();

						DialogID.Owner = DialogBG;
						if (DialogID.ShowDialog() == DialogResult.OK)
						{
							m_pbChkDefaultVal.Image = Properties.Resources.StateActive;
							// The flag is set before the boxes are written, so the TextChanged
							// handlers fired by the "0" text skip the preset lookup and leave the
							// dropdown alone.
							Program.m_ctrl.m_bUseDefaultVal = true;
							m_txtSensorSizeH.textBox1.Text = "0";
							m_txtSensorSizeW.textBox1.Text = "0";

							m_txtSensorSizeH.Enabled = false;
							m_txtSensorSizeW.Enabled = false;

							Program.m_ctrl.m_lsSensorSizeWH[1] = 0;
							Program.m_ctrl.m_lsSensorSizeWH[0] = 0;

							enableSnsrSizeDropDown(false);
						}
						DialogBG.Dispose();
					}
				}
				catch { }
			}

			CheckSnsrSizeIsSelected();
			this.Invalidate();
		}

		/// <summary>
		/// Restores editable watermarked boxes and marks both stored dimensions as unset with -1.
		/// Writing the watermark text fires the TextChanged watermark branch, which does not store
		/// a value.
		/// </summary>
		private void resetSnsrSizeBox()
		{
			m_txtSensorSizeH.Enabled = true;
			m_txtSensorSizeH.ForeColor = ColorTranslator.FromHtml("#6E7C8E");
			m_txtSensorSizeH.textBox1.Text = " Height";

			m_txtSensorSizeW.Enabled = true;
			m_txtSensorSizeW.ForeColor = ColorTranslator.FromHtml("#6E7C8E");
			m_txtSensorSizeW.textBox1.Text = " Width";

			Program.m_ctrl.m_lsSensorSizeWH[1] = -1;
			Program.m_ctrl.m_lsSensorSizeWH[0] = -1;

			m_txtSensorSizeH.Size = new Size(100, 35);
			m_txtSensorSizeW.Size = new Size(100, 35);
		}

		private void M_pbChkDefaultVal_MouseHover(object sender, EventArgs e)
		{
			if (!Program.m_ctrl.m_bUseDefaultVal)
				m_pbChkDefaultVal.Image = Properties.Resources.chkbHighlighted;
		}
		#endregion

		#region Event - activated registration/calibration
		bool m_bIsMaximize = false;

		/// <summary>
		/// When a capture is running, repaints the error-hint and aim-reminder panels if they are
		/// visible, each time the window is activated.
		/// </summary>
		private void PgMain_Activated(object sender, EventArgs e)
		{
			if (m_bStartCpt && m_pnlCptErrorHint.Visible)
			{
				Program.m_ctrl.m_threadCptChBrd.refreshErrorHint();
			}

			if (m_bStartCpt && m_pnlAimReminder.Visible)
			{
				m_pnlAimReminder.Refresh();
			}
		}
		#endregion

		#region Event - Export log image,label,hover mouseDown MouseUp
		/// <summary>
		/// Same pattern as the sensor-size hint, with the tooltip placed just below the export-log
		/// label.
		/// </summary>
		private void M_pbExportLogHint_MouseHover(object sender, EventArgs e)
		{
			m_bExpLogHintHover = true;
			m_pbExportLogHint.Image = Properties.Resources.HintDark;
			m_toolTipExpLog.SContent = "If you encounter an issue while calibrating your camera, send your log file to support@camtool.example for help identifying and solving the problem.";

			m_toolTipExpLog.StartPosition = FormStartPosition.Manual;
			m_ptExpLogHint = new Point(Cursor.Position.X, Cursor.Position.Y);

			m_toolTipExpLog.Location = new Point(m_lblExportLog.Location.X + this.Left, m_lblExportLog.Location.Y + m_lblExportLog.Height + m_pnlTitle.Height + this.Top + 4 + m_tblCtrl.Location.Y);

			m_toolTipExpLog.BringToFront();
			m_toolTipExpLog.Show();
		}
		#endregion

		/// <summary>
		/// Shows the hand cursor when the pointer is over the history, data-location or export-log
		/// row. Each row's area runs from the label's left edge to its icon's right edge and covers
		/// the label's height.
		/// </summary>
		private void M_tblCtrl_MouseHover(object sender, EventArgs e)
		{
			int nCursorX = Cursor.Position.X;
			int nCursorY = Cursor.Position.Y;


			if (nCursorX > (this.Left + m_lblHistory.Location.X) && nCursorX < this.Left + m_pbHistory.Location.X + m_pbHistory.Width &&
				nCursorY > this.Top + m_pnlTitle.Height + m_lblHistory.Location.Y && nCursorY < this.Top + m_pnlTitle.Height + m_lblHistory.Location.Y + m_lblHistory.Height)
			{
				Cursor.Current = Cursors.Hand;
			}
			else if (nCursorX > (this.Left + m_lblDataLocation.Location.X) && nCursorX < this.Left + m_pbSelectFolder.Location.X + m_pbSelectFolder.Width &&
				nCursorY > this.Top + m_pnlTitle.Height + m_lblDataLocation.Location.Y && nCursorY < this.Top + m_pnlTitle.Height + m_lblDataLocation.Location.Y + m_lblDataLocation.Height)
			{
				Cursor.Current = Cursors.Hand;
			}
			else if (nCursorX > (this.Left + m_lblExportLog.Location.X) && nCursorX < this.Left + m_pbExportLog.Location.X + m_pbExportLog.Width &&
				nCursorY > this.Top + m_pnlTitle.Height + m_lblExportLog.Location.Y && nCursorY < this.Top + m_pnlTitle.Height + m_lblExportLog.Location.Y + m_lblExportLog.Height)
			{
				Cursor.Current = Cursors.Hand;
			}
			else
			{
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Clicking the label does the same as clicking the history icon.
		/// </summary>
		private void M_lblHistory_MouseClick(object sender, MouseEventArgs e)
		{
			M_pbHistory_Click(sender, e);
		}

		private void M_lblDataLocation_MouseClick(object sender, MouseEventArgs e)
		{
			m_pbSelectFolder_Click(sender, e);
		}

		/// <summary>
		/// Same row test as the hover handler, but X stops at the icon's left edge, so this handles
		/// only the label part; the icons have their own click handlers.
		/// </summary>
		private void M_tblCtrl_MouseClick(object sender, MouseEventArgs e)
		{
			int nCursorX = Cursor.Position.X;
			int nCursorY = Cursor.Position.Y;

			if (nCursorX > (this.Left + m_lblHistory.Location.X) && nCursorX < this.Left + m_pbHistory.Location.X &&
				nCursorY > this.Top + m_pnlTitle.Height + m_lblHistory.Location.Y && nCursorY < this.Top + m_pnlTitle.Height + m_lblHistory.Location.Y + m_lblHistory.Height)
			{
				M_pbHistory_Click(sender, e);
			}
			else if (nCursorX > (this.Left + m_lblDataLocation.Location.X) && nCursorX < this.Left + m_pbSelectFolder.Location.X &&
				nCursorY > this.Top + m_pnlTitle.Height + m_lblDataLocation.Location.Y && nCursorY < this.Top + m_pnlTitle.Height + m_lblDataLocation.Location.Y + m_lblDataLocation.Height)
			{
				m_pbSelectFolder_Click(sender, e);
			}
			else if (nCursorX > (this.Left + m_lblExportLog.Location.X) && nCursorX < this.Left + m_pbExportLog.Location.X &&
				 nCursorY > this.Top + m_pnlTitle.Height + m_lblExportLog.Location.Y && nCursorY < this.Top + m_pnlTitle.Height + m_lblExportLog.Location.Y + m_lblExportLog.Height)
			{
				M_pbExportLog_Click(sender, e);
			}
		}

		private void M_lblExportLog_MouseClick(object sender, MouseEventArgs e)
		{
			M_pbExportLog_Click(sender, e);
		}

		private void M_pbExportLog_MouseDown(object sender, MouseEventArgs e)
		{
			m_pbExportLog.Image = Properties.Resources.ExportLog_press;
		}

		private void M_pbExportLog_MouseLeave(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.Default;

			// Restores the 20x20 icon, aligned with the select-folder icon's X and the export
			// label's Y.
			int nNewPosX = m_pbSelectFolder.Location.X;
			int nNewPosY = m_lblExportLog.Location.Y;
			m_pbExportLog.Location = new Point(nNewPosX, nNewPosY);
			m_pbExportLog.Size = new Size(20, 20);
			m_pbExportLog.Image = Properties.Resources.ExportLog;
			m_pbExportLog.Refresh();
		}

		private void M_pbExportLog_MouseHover(object sender, EventArgs e)
		{
			// Enlarges to 35x35 and shifts by (-8, -7), so the larger image stays about centred on
			// the 20x20 spot: (35-20)/2 is 7.5.
			m_pbExportLog.Size = new Size(35, 35);
			int nNewPosX = m_pbSelectFolder.Location.X;
			int nNewPosY = m_lblExportLog.Location.Y;
			m_pbExportLog.Location = new Point(nNewPosX - 8, nNewPosY - 7);
			m_pbExportLog.Image = Properties.Resources.ExportLog_hover;
			m_pbExportLog.Refresh();
		}

		/// <summary>
		/// Checks Enabled here because the label and table click handlers call this method
		/// directly. On OK in both the export dialog and the completion dialog, it opens the log
		/// folder, m_sSavePath plus m_sExportLog, through the shell if the folder exists.
		/// </summary>
		private void M_pbExportLog_Click(object sender, EventArgs e)
		{
			if (!m_pbExportLog.Enabled) return;

			DlgExportLog exportLogDialog = new DlgExportLog();
			exportLogDialog.init(false, false);
			DialogResult dialogResult = exportLogDialog.ShowDialog();
			if (dialogResult == DialogResult.OK)
			{
				DlgLogExpCompleted logExpcomDialog = new DlgLogExpCompleted();
				dialogResult = logExpcomDialog.ShowDialog();
				if (dialogResult == DialogResult.OK)
				{
					string sLogFolder = Program.m_ctrl.m_sSavePath + Program.m_ctrl.m_sExportLog;
					if (Directory.Exists(sLogFolder))
					{
						// Open explorer
						System.Diagnostics.Process.Start(sLogFolder);    
                    }
				}
            }
		}

		/// <summary>
		/// Any result other than OK, including a cancel, shows the failure message.
		/// </summary>
		private void M_btnExportLog_MouseClick(object sender, MouseEventArgs e)
		{
			DlgExportLog btnDialog = new DlgExportLog();
			btnDialog.init(false, false);
			DialogResult dlgBtnResult = btnDialog.ShowDialog();
			if (dlgBtnResult != DialogResult.OK)
			{
				CustomMessageBox.ShowMessage("Export log failed.", MessageBoxButtons.OK, "", "", "");
			}
		}

		/// <summary>
		/// Restores the 18x18 icon at (+2, +2) from the select-folder X. A white label colour means
		/// history is available and picks the normal image; any other colour picks the disabled
		/// one.
		/// </summary>
		private void M_pbHistory_MouseLeave(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.Default;
			int nNewPosX = m_pbSelectFolder.Location.X;
			int nNewPosY = m_lblHistory.Location.Y;
			m_pbHistory.Location = new Point(nNewPosX + 2, nNewPosY + 2);
			m_pbHistory.Size = new Size(18, 18);
			if (m_lblHistory.ForeColor == System.Drawing.ColorTranslator.FromHtml("#FFFFFF"))
			{
				m_pbHistory.Image = Properties.Resources.History;
			}
			else
			{
				m_pbHistory.Image = Properties.Resources.History_disable;
			}
			m_pbHistory.Refresh();
		}

		/// <summary>
		/// Enlarges only while the label is white, so the disabled state gets no hover effect.
		/// </summary>
		private void M_pbHistory_MouseHover(object sender, EventArgs e)
		{
			if (m_lblHistory.ForeColor == System.Drawing.ColorTranslator.FromHtml("#FFFFFF"))
			{
				m_pbHistory.Size = new Size(36, 36);
				int nNewPosX = m_pbSelectFolder.Location.X;
				int nNewPosY = m_lblHistory.Location.Y;
				m_pbHistory.Location = new Point(nNewPosX - 8, nNewPosY - 7);
				m_pbHistory.Image = Properties.Resources.History_hover;
				m_pbHistory.Refresh();
			}
		}

		private void M_pbHistory_Click(object sender, EventArgs e)
		{
			if (m_pbHistory.Enabled)
			{
				showHistory();
			}
		}

		private void M_pbHistory_MouseDown(object sender, MouseEventArgs e)
		{
			if (m_lblHistory.ForeColor == System.Drawing.ColorTranslator.FromHtml("#FFFFFF"))
			{
				m_pbHistory.Image = Properties.Resources.History_press;
			}
		}

		private void M_tblCtrl_Paint(object sender, PaintEventArgs e)
		{
			Font selectDirectoryOldFont = new Font(CsFont.PrivateFont.pfc.Families[0], 16, GraphicsUnit.Pixel);
			Brush selectDirectoryBrush = new SolidBrush(ColorTranslator.FromHtml("#D5E2F2"));
			int nPosX, nPosY;

			Rectangle rect = new Rectangle();
			StringFormat sfOld = new StringFormat();
			sfOld.FormatFlags = StringFormatFlags.NoWrap;
			sfOld.Trimming = StringTrimming.EllipsisCharacter;
			sfOld.LineAlignment = StringAlignment.Center;

			nPosX = m_lblDirectory.Location.X;
			nPosY = m_lblDirectory.Location.Y - 12;
			rect = new Rectangle(nPosX, nPosY, m_lblDirectory.Width, m_lblDirectory.Height);
			if (Program.m_ctrl.m_sSavePath.Length > 60)
			{
				int nOver = Program.m_ctrl.m_sSavePath.Length - 60;
				string sPath = Program.m_ctrl.m_sSavePath.Substring(0, 30);
				e.Graphics.DrawString(sPath, selectDirectoryOldFont, selectDirectoryBrush, rect, sfOld);
				nPosX = m_lblDirectory.Location.X;
				nPosY = m_lblDirectory.Location.Y + 12;
				rect = new Rectangle(nPosX, nPosY, m_lblDirectory.Width, m_lblDirectory.Height);
				sPath = "..." + Program.m_ctrl.m_sSavePath.Substring(30 + nOver+3, Program.m_ctrl.m_sSavePath.Length - 30 - nOver-3);
				e.Graphics.DrawString(sPath, selectDirectoryOldFont, selectDirectoryBrush, rect, sfOld);
			}
			else
			{
				if (Program.m_ctrl.m_sSavePath.Length <= 30)
				{
					string sPath = Program.m_ctrl.m_sSavePath;
					e.Graphics.DrawString(sPath, selectDirectoryOldFont, selectDirectoryBrush, rect, sfOld);
				}
				else
				{
					string sPath = Program.m_ctrl.m_sSavePath.Substring(0, 30);
					e.Graphics.DrawString(sPath, selectDirectoryOldFont, selectDirectoryBrush, rect, sfOld);
					nPosX = m_lblDirectory.Location.X;
					nPosY = m_lblDirectory.Location.Y + 12;
					rect = new Rectangle(nPosX, nPosY, m_lblDirectory.Width, m_lblDirectory.Height);
					sPath = Program.m_ctrl.m_sSavePath.Substring(30, Program.m_ctrl.m_sSavePath.Length - 30);
					e.Graphics.DrawString(sPath, selectDirectoryOldFont, selectDirectoryBrush, rect, sfOld);
				}
			}
		}

		/// <summary>
		/// Works out a break index from the table width: (width - 48) / 32, for example 11 for a
		/// 400 px table. If that character is a letter and the next one is not a space, it scans
		/// back to the last space. The path must be longer than the break index plus one, or
		/// Substring throws.
		/// </summary>
		private void drawSavePath()
		{
			int nSize = m_tblCtrl.Width - 48;
			int nNormalBreak = nSize / 32;
			int nLastWhiteSpace = 0;
			if ((Program.m_ctrl.m_sSavePath.Substring(nNormalBreak, 1).All(Char.IsLetter) == true) &&
					Program.m_ctrl.m_sSavePath.Substring(nNormalBreak + 1, 1) != " ")
			{
				for (int i = nNormalBreak; i > 0; --i)
				{
					if (Program.m_ctrl.m_sSavePath.Substring(i, 1) == " ")
					{
						nLastWhiteSpace = i;
						break;
					}
				}
			}
		}

		#region Event - Mouse Wheel,scroll
		/// <summary>
		/// Ignores the wheel while the pointer is over the sensor-size panel or inside
		/// m_CtrlBassSnsrSize's bounds (form coordinates), since that control scrolls its own list.
		/// </summary>
		private void M_tblCtrl_MouseWheel(object sender, MouseEventArgs e)
		{
			if (m_bHoverOnSnsrSizePnl) return;  // if hovering on snsr size panel, sensor size dropdown will take care of things, not here
			int nCtrlBassSnsrSizeLocationX = Cursor.Position.X - this.Left;
			int nCtrlBassSnsrSizeLocationY = Cursor.Position.Y - this.Top;
			if (nCtrlBassSnsrSizeLocationX > m_CtrlBassSnsrSize.Location.X && nCtrlBassSnsrSizeLocationX < m_CtrlBassSnsrSize.Location.X + m_CtrlBassSnsrSize.Width
				&& nCtrlBassSnsrSizeLocationY > m_CtrlBassSnsrSize.Location.Y && nCtrlBassSnsrSizeLocationY < m_CtrlBassSnsrSize.Location.Y + m_CtrlBassSnsrSize.Height)
			{
			}
			else
			{
				if (m_pbScrollbar.Visible && !m_CtrlBassSnsrSize.bIsFocus)
				{
					m_tblCtrl.Focus();
					// Delta / 30 is passed as the start and 0 as the target, so the sign picks the
					// direction. One notch up (120) gives 4, which scrolls up by 4; one notch down
					// gives -4, which scrolls down.
					int nMovement = e.Delta / 30;
					ScrollPanel(nMovement, 0);
				}
			}
		}

		/// <summary>
		/// Shares m_bDrag and m_ptStartPoint with the title-bar drag.
		/// </summary>
		private void M_pbScrollbar_MouseDown(object sender, MouseEventArgs e)
		{
			m_ptStartPoint = e.Location;
			m_bDrag = true;
		}

		private void M_pbScrollbar_MouseUp(object sender, MouseEventArgs e)
		{
			m_bDrag = false;
		}

		/// <summary>
		/// Compares the press point's Y with the current pointer Y, both in the scrollbar's own
		/// coordinates.
		/// </summary>
		private void M_pbScrollbar_MouseMove(object sender, MouseEventArgs e)
		{
			if (m_bDrag)
			{
				Point p = new Point(e.X, e.Y);
				ScrollPanel(m_ptStartPoint.Y, e.Y);
			}
		}
		#endregion
		#region Function more
		/// <summary>
		/// Moves the table vertically and always resets its X to 0.
		/// </summary>
		private void ScrollItem(int nMovement)
		{
			m_tblCtrl.Location = new Point(0, m_tblCtrl.Location.Y + nMovement);
		}

		/// <summary>
		/// Moves in fixed m_nScrollbarMovement steps, with the top limit at Y 32 and a bottom limit
		/// taken from m_nExtraArea.
		/// </summary>
		private void ScrollPanel_bak(int nStartY, int nTargetY)
		{
			// PCTool-694 main page ,height to maximum ,scroll bar wobble
			if (nStartY > nTargetY && m_pbScrollbar.Location.Y > 32)
			{
				m_pbScrollbar.Location = new Point(m_pbScrollbar.Location.X, m_pbScrollbar.Location.Y - m_nScrollbarMovement);
				ScrollItem(m_nScrollbarMovement);
			}
			else if (nStartY < nTargetY && m_pbScrollbar.Location.Y < m_tblCtrl.Height - 4 - m_pbScrollbar.Height)
			{
				if (m_pbScrollbar.Location.Y - 32 > m_nExtraArea / 10 + 1) return;
				m_pbScrollbar.Location = new Point(m_pbScrollbar.Location.X, m_pbScrollbar.Location.Y + m_nScrollbarMovement);
				ScrollItem(-m_nScrollbarMovement);
			}
		}

		// PCTool 882 scroll bar corrected
		private void ScrollPanel(int nStartY, int nTargetY)
		{
			// The thumb moves by the pointer distance, and the table moves that distance times
			// m_nScrollbarMovement the other way. For example, with the thumb at Y 100, an upward
			// move of 4 puts it at 96 and lowers the table by 4 * m_nScrollbarMovement.
			int nMovementY = Math.Abs(nStartY - nTargetY);

			if (nStartY > nTargetY && m_pbScrollbar.Location.Y > 8)
			{
				// Limits the step so the thumb is not pushed above Y 8.
				if (nTargetY < 8) { nMovementY = Math.Abs(nStartY - 8); }
				if (m_pbScrollbar.Location.Y - nMovementY < 8)
				{
					// At the top limit the thumb sits at 8 and the table goes back to Y 0.
					m_pbScrollbar.Location = new Point(m_pbScrollbar.Location.X, 8);
					m_tblCtrl.Location = new Point(0, 0);
				}
				else
				{
					m_pbScrollbar.Location = new Point(m_pbScrollbar.Location.X, m_pbScrollbar.Location.Y - nMovementY);
					ScrollItem(nMovementY * m_nScrollbarMovement);
				}
			}
			else if (nStartY < nTargetY && m_pbScrollbar.Location.Y < this.Height - m_pnlTitle.Height - 8 - m_pbScrollbar.Height)
			{/// scroll bar cant move down
				// If the thumb's bottom would pass the form height minus the title bar and 10 px,
				// the thumb is pinned to the bottom and the table is placed so the update button's
				// bottom sits 32 px inside the form.
				if (m_pbScrollbar.Location.Y + nMovementY + m_pbScrollbar.Height > this.Height - m_pnlTitle.Height - 10)
				{
					m_pbScrollbar.Location = new Point(m_pbScrollbar.Location.X, this.Height - m_pnlTitle.Height - m_pbScrollbar.Height);
					m_tblCtrl.Location = new Point(0, -(m_btnChkUpdate.Location.Y + m_btnChkUpdate.Height - this.Height + 32));
				}
				else
				{
					m_pbScrollbar.Location = new Point(m_pbScrollbar.Location.X, m_pbScrollbar.Location.Y + nMovementY);
					ScrollItem(-nMovementY * m_nScrollbarMovement);
				}
			}
			else if (nStartY < nTargetY && (m_pbScrollbar.Location.Y >= this.Height - m_pnlTitle.Height - 8 - m_pbScrollbar.Height))
			{   /// scroll bar cant move down, but move short
				// When the thumb is already at the bottom, only the table is placed again at the
				// bottom position.
				m_tblCtrl.Location = new Point(0, -(m_btnChkUpdate.Location.Y + m_btnChkUpdate.Height - this.Height + 32));
			}
		}
		#endregion

		#region Event - maximize
		private void M_pbMaximize_MouseLeave(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.Default;
			m_pbMaximize.BackColor = System.Drawing.ColorTranslator.FromHtml("#2A3649");
		}

		private void M_pbMaximize_MouseHover(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.Hand;
			m_pbMaximize.BackColor = System.Drawing.Color.Black;
		}

		private void M_pbMaximize_MouseClick(object sender, MouseEventArgs e)
		{
			// After maximizing, logs the new size and sets the sensor boxes back to 80 px inner
			// and 100 px outer width, then repaints them.
			WindowState = FormWindowState.Maximized;
			Program.m_ctrl.FormatLine("Main page set maximized", "Width:" + Width.ToString() + ", Height:" + Height.ToString());

			m_txtSensorSizeW.textBox1.Size = new Size(80, 35);
			m_txtSensorSizeW.Size = new System.Drawing.Size(100, 35);
			m_txtSensorSizeH.textBox1.Size = new Size(80, 35);
			m_txtSensorSizeH.Size = new System.Drawing.Size(100, 35);

			m_txtSensorSizeW.Invalidate();
			m_txtSensorSizeH.Invalidate();
		}

		private void M_btnChkUpdate_MouseClick(object sender, MouseEventArgs e)
		{
            try
			{
				// Any exception from the updater is swallowed.
				showUpdater();
			}
			catch (Exception)
			{
			}
		}
		#endregion

		#region Event - Video combobox def
		private void M_btnCmbVideo_MouseLeave(object sender, EventArgs e)
		{
			m_btnCmbVideo.BackColor = System.Drawing.ColorTranslator.FromHtml("#364356");
		}

		private void M_btnCmbVideo_MouseHover(object sender, EventArgs e)
		{
			m_btnCmbVideo.BackColor = System.Drawing.ColorTranslator.FromHtml("#4B596C");
		}

		private void M_btnCmbVideo_MouseClick(object sender, MouseEventArgs e)
		{
			// m_bVideoBtnClicking blocks a new click while one is being handled; it is set here
			// and is not cleared in this handler.
			if (m_bVideoBtnClicking) return;
			m_bVideoBtnClicking = true;

			// A collapsed list releases the camera and reloads the device list. An open list calls
			// lsLblCamContinue only when a camera is chosen, meaning the text does not contain
			// "Select".
			if (m_bVideoCmbCollapsed)
			{
				releaseCam();
				updateCameraList();
			}
			else
			{
				if (!m_btnCmbVideo.Text.Contains("Select"))
					lsLblCamContinue();
			}
			m_bVideoCmbPauseThrd = false;
		}
		#endregion

		#region Event - drag window
		private void M_pnlTitle_MouseDown(object sender, MouseEventArgs e)
		{
			// Uses the same m_bDrag and m_ptStartPoint fields as the scrollbar drag.
			m_ptStartPoint = e.Location;
			m_bDrag = true;
		}

		#endregion
	}
}
