/*
 * Takes one value: m_objVal's row is painted as a label and an edit frame with a TextBox laid over
 * it, and when m_objVal carries limits, two read-only rows show the Maximum and Minimum. The
 * caller sets m_objVal, then init loads its text, length cap and limit values and resizes the
 * window. That resize runs OnResize, which places the rows, the TextBox and the OK and Cancel
 * buttons. OnClickOk checks the text against the double limits or else the int limits, with -1
 * meaning unset; it shows a message when the check fails and otherwise closes with OK.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CsMod;

namespace CsView
{
    public class TxtBoxDlg : CsDlg
    {
        public TextBox m_box = new TextBox();
        
        public CmptObj m_objVal = null;
        public CmptObj m_objMax = new CmptObj();
        public CmptObj m_objMin = new CmptObj();


        public TxtBoxDlg()
        {
            m_dicLang["The input is empty. Please try again."] = "The input is empty. Please try again.";

            m_box.Font = new Font(ConstDef.sFontName, 16);
            m_box.BackColor = Color.FromArgb(255, Color.FromArgb(ConstDef.nColorBkgnd));
            if (ConstDef.nColorBkgnd == 0) m_box.ForeColor = Color.White;
            else m_box.ForeColor = Color.Black;
            m_box.BorderStyle = BorderStyle.None;
            // Default cap of 1000 characters; init replaces it with m_nLimLen when that is not -1.
            m_box.MaxLength = 1000;
            this.Controls.Add(m_box);

            m_objMax.m_sKey = "Maximum";
            // Disabled rows draw their value as text in paintTxtBox; the enabled value row leaves
            // that to the TextBox.
            m_objMax.m_bEnable = false;
            m_objMax.m_sName = m_dicLang[m_objMax.m_sKey];

            m_objMin.m_sKey = "Minimum";
            m_objMin.m_bEnable = false;
            m_objMin.m_sName = m_dicLang[m_objMin.m_sKey];

            string sPath = string.Format("{0}\\{1}\\{2}\\edit_dsbl.png", "app", "img", ConstDef.ColorBkgndTb[ConstDef.nColorBkgnd]);
            string sFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, sPath);
            if (File.Exists(sFile))
            {
                m_objMax.m_img = Image.FromStream(new MemoryStream(File.ReadAllBytes(sFile)));
                m_objMin.m_img = Image.FromStream(new MemoryStream(File.ReadAllBytes(sFile)));
            }

            this.BackColor = Color.FromArgb(255, Color.FromArgb(ConstDef.nColorBkgnd));
        }

        protected override void OnActivated(EventArgs e)
        {
            m_box.Select();
            // Selecting all the text on activation lets typing replace the old value at once.
            m_box.SelectAll();
            base.OnActivated(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            paintTxtBox(e.Graphics, m_objVal);

            // Limit rows are painted only when any of the four limits is set, matching the taller
            // window that init chose.
            if (m_objVal.m_dLimMax != -1 || m_objVal.m_dLimMin != -1 || m_objVal.m_nLimMax != -1 || m_objVal.m_nLimMin != -1)
            {
                paintTxtBox(e.Graphics, m_objMax);
                paintTxtBox(e.Graphics, m_objMin);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            int nCurX, nCurY, nWid, nHgt;

            nCurX = 4;
            nCurY = 4;
            nWid = ClientSize.Width - 8;
            nHgt = 36;

            m_objVal.m_rect = new Rectangle(nCurX, nCurY, nWid, nHgt);
            nCurY += nHgt;

            m_objMax.m_rect = new Rectangle(nCurX, nCurY, nWid, nHgt);
            nCurY += nHgt;

            m_objMin.m_rect = new Rectangle(nCurX, nCurY, nWid, nHgt);

            // Uses the same 3/8 label split as paintTxtBox, so the TextBox sits inside the painted
            // edit frame: with a 624-pixel client, nWidL is 612 * 3 / 8 = 229, and the box starts
            // at X 241 and is 375 wide.
            int nWidL = (m_objVal.m_rect.Width - 4) * 3 / 8;

            nCurX = m_objVal.m_rect.Left + nWidL + 4;
            nCurY = m_objVal.m_rect.Top;
            nWid = ClientSize.Width - 4 - nCurX;
            m_box.Location = new Point(nCurX + 4, nCurY + 4);
            m_box.Size = new Size(nWid - 8, 36);

            posBtnOkCancel();
        }

        public override void OnClickOk(object sender, System.EventArgs e)
        {
            bool bValid = true;

            // Double limits take precedence; the int limits are checked only when both double
            // limits are -1, and with no limits at all any text, even empty text, is accepted.
            if (m_objVal.m_dLimMax != -1 || m_objVal.m_dLimMin != -1)
            {
                double dValue = 0;

                try
                {
                    // double.Parse follows the current culture and throws on empty or malformed
                    // text, which the catch turns into a rejection.
                    dValue = double.Parse(m_box.Text);
                    // Each end is checked only when set; a -1 limit leaves that end open.
                    if ((m_objVal.m_dLimMin != -1 && dValue < m_objVal.m_dLimMin) || (m_objVal.m_dLimMax != -1 && dValue > m_objVal.m_dLimMax))
                    {
                        bValid = false;
                    }
                }
                catch
                {
                    bValid = false;
                }

                if (bValid)
                {
                    // Writes the parsed value back in canonical form, so "007.50" becomes "7.5"
                    // before the dialog closes.
                    m_box.Text = dValue.ToString();
                }
            }
            else if (m_objVal.m_nLimMax != -1 || m_objVal.m_nLimMin != -1)
            {
                int nValue = 0;

                try
                {
                    nValue = int.Parse(m_box.Text);
                    if ((m_objVal.m_nLimMin != -1 && nValue < m_objVal.m_nLimMin) || (m_objVal.m_nLimMax != -1 && nValue > m_objVal.m_nLimMax))
                    {
                        bValid = false;
                    }
                }
                catch
                {
                    bValid = false;
                }

                if (bValid)
                {
                    // In the same way "042" becomes "42"; text outside the int range fails
                    // int.Parse and is rejected.
                    m_box.Text = nValue.ToString();
                }
            }

            if (!bValid)
            {
                // The dialog stays open after the message so the value can be corrected.
                MessageBox.Show(m_dicLang["The input is invalid. Please input valid value."]);
            }
            else this.DialogResult = DialogResult.OK;
        }

        public override void init()
        {
            if (m_objVal == null)
            {
                System.Diagnostics.Debug.WriteLine("m_objVal is not created yet.");
                return;
            }

            int nHgt = 144;

            m_objMax.m_sName = m_dicLang[m_objMax.m_sKey];
            m_objMin.m_sName = m_dicLang[m_objMin.m_sKey];

            string sPath = string.Format("{0}\\{1}\\{2}\\edit_norm.png", "app", "img", ConstDef.ColorBkgndTb[ConstDef.nColorBkgnd]);
            string sFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, sPath);
            if (File.Exists(sFile)) m_objVal.m_img = Image.FromStream(new MemoryStream(File.ReadAllBytes(sFile)));

            m_box.Text = m_objVal.m_sVal;

            if(m_objVal.m_nLimLen != -1)
            {
                m_box.MaxLength = m_objVal.m_nLimLen;            
            }

            // The window is 216 high with the two limit rows and 144 without them.
            nHgt += 36 * 2;

            if (m_objVal.m_dLimMax == -1 && m_objVal.m_dLimMin == -1)
            {
                if(m_objVal.m_nLimMax == -1 && m_objVal.m_nLimMin == -1)
                {
                    nHgt = 144;
                }
                else
                {
                    m_objMax.m_sVal = m_objVal.m_nLimMax.ToString();
                    m_objMin.m_sVal = m_objVal.m_nLimMin.ToString();
                }
            }
            else
            {
                m_objMax.m_sVal = m_objVal.m_dLimMax.ToString();
                m_objMin.m_sVal = m_objVal.m_dLimMin.ToString();
            }

            this.Size = new Size(640, nHgt);

            m_btnOk.Text = m_dicLang["OK"];
            m_btnCancel.Text = m_dicLang["Cancel"];

            CenterToScreen();
        }

        private void paintTxtBox(Graphics graph, CmptObj obj)
        {
            int nX, nY, nWid;
            int nWidL;
            Rectangle rect;
            Rectangle rectEdit;
            SolidBrush br;

            if (ConstDef.nColorBkgnd == 0) br = new SolidBrush(Color.White);
            else br = new SolidBrush(Color.Black);

            // The label takes 3/8 of the row width less 4 pixels; the edit frame takes the rest
            // after a 4-pixel gap.
            nWidL = (obj.m_rect.Width - 4) * 3 / 8;
            
            rect = new Rectangle(obj.m_rect.Left, obj.m_rect.Top, nWidL, obj.m_rect.Height);
            graph.DrawString(obj.m_sName, m_font, br, rect, m_fmtL);

            nY = obj.m_rect.Top;
            nWid = obj.m_rect.Width - 4 - nWidL;
            
            rectEdit = new Rectangle(obj.m_rect.Left + nWidL + 4, nY, nWid, 36);

            // The edit frame is built from three slices of m_img: the 18-pixel left cap from
            // source X 0, the 18-pixel right cap from source X 18, and a middle stretched from the
            // single source column at X 18 to fill the remaining width.
            nX = rectEdit.Left;
            rect = new Rectangle(nX, nY, 18, 36);
            graph.DrawImage(obj.m_img, rect, 0, 0, 18, 36, GraphicsUnit.Pixel);

            nX = rectEdit.Right - 18;
            rect = new Rectangle(nX, nY, 18, 36);
            graph.DrawImage(obj.m_img, rect, 18, 0, 18, 36, GraphicsUnit.Pixel);

            nX = rectEdit.Left + 18;
            rect = new Rectangle(nX, nY, rectEdit.Width - 36, 36);
            graph.DrawImage(obj.m_img, rect, 18, 0, 1, 36, GraphicsUnit.Pixel);

            // Only disabled rows show their value as text, inset 4 pixels inside the frame.
            if (!obj.m_bEnable)
            {
                nX = rectEdit.Left + 4;
                nWid = rectEdit.Width - 8;
                rect = new Rectangle(nX, rectEdit.Top, nWid, rectEdit.Height);
                graph.DrawString(obj.m_sVal, m_font, br, rect, m_fmtL);
            }
        }
    }
}
