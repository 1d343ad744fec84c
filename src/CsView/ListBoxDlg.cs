/*
 * Shows a ListBox filling the whole client area, alongside the value object m_objVal and two
 * read-only Maximum and Minimum entries built from its limits. m_objVal must be assigned before
 * init. init fills the entries, chooses the window height and sets the size, and that size change
 * lays out one 80-pixel row per object in OnResize.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CsMod;

namespace CsView
{
    public class ListBoxDlg : CsDlg
    {
        public ListBox m_box = new ListBox();
        
        /// <summary>
        /// Stays null until the caller supplies it; init then returns early, and OnResize writes
        /// its m_rect.
        /// </summary>
        public CmptObj m_objVal = null;
        public CmptObj m_objMax = new CmptObj();
        public CmptObj m_objMin = new CmptObj();


        public ListBoxDlg()
        {
            m_dicLang["The input is empty. Please try again."] = "The input is empty. Please try again.";

            m_box.Font = new Font(ConstDef.sFontName, 16);
            m_box.BackColor = Color.FromArgb(255, Color.FromArgb(ConstDef.nColorBkgnd));
            if (ConstDef.nColorBkgnd == 0) m_box.ForeColor = Color.White;
            else m_box.ForeColor = Color.Black;
            m_box.BorderStyle = BorderStyle.None;
            m_box.Dock = DockStyle.Fill;
            this.Controls.Add(m_box);

            string sPath = string.Format("{0}\\{1}\\{2}\\edit_dsbl.png", "app", "img", ConstDef.ColorBkgndTb[ConstDef.nColorBkgnd]);
            string sFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, sPath);
            if (File.Exists(sFile))
            {
                // Reading the bytes into a MemoryStream means the Image does not keep the file
                // open.
                m_objMax.m_img = Image.FromStream(new MemoryStream(File.ReadAllBytes(sFile)));
                m_objMin.m_img = Image.FromStream(new MemoryStream(File.ReadAllBytes(sFile)));
            }

            this.BackColor = Color.FromArgb(255, Color.FromArgb(ConstDef.nColorBkgnd));
        }

        public override void init()
        {
            if(m_objVal == null)
            {
                System.Diagnostics.Debug.WriteLine("m_objVal is not created yet.");
                return;
            }

            int nHgt = 144;

            // Both limit objects need an m_sKey that is present in m_dicLang; this class does not
            // set one.
            m_objMax.m_sName = m_dicLang[m_objMax.m_sKey];
            m_objMin.m_sName = m_dicLang[m_objMin.m_sKey];

            string sPath = string.Format("{0}\\{1}\\{2}\\edit_norm.png", "app", "img", ConstDef.ColorBkgndTb[ConstDef.nColorBkgnd]);
            string sFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, sPath);
            if (File.Exists(sFile)) m_objVal.m_img = Image.FromStream(new MemoryStream(File.ReadAllBytes(sFile)));

            // On a ListBox, setting Text selects the item whose text matches the stored value, if
            // there is one.
            m_box.Text = m_objVal.m_sVal;

            // The base height of 144 grows by two 36-pixel rows for the limits, to 216, and drops
            // back to 144 when no limit is set.
            nHgt += 36 * 2;

            // -1 marks an unset limit, and the double limits win over the int ones whenever either
            // is set: m_dLimMax 100 with m_dLimMin -1 shows "100" and "-1".
            if (m_objVal.m_dLimMax == -1 && m_objVal.m_dLimMin == -1)
            {
                if (m_objVal.m_nLimMax == -1 && m_objVal.m_nLimMin == -1)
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

        protected override void OnActivated(EventArgs e)
        {
            // Focus moves to the list every time the dialog becomes active.
            m_box.Select();
            base.OnActivated(e);
        }

        protected override void OnResize(EventArgs e)
        {
            int nCurX, nCurY, nWid, nHgt;

            nCurX = 4;
            nCurY = 4;
            nWid = ClientSize.Width - 8;
            nHgt = 80;

            m_objVal.m_rect = new Rectangle(nCurX, nCurY, nWid, nHgt);
            nCurY += nHgt;

            m_objMax.m_rect = new Rectangle(nCurX, nCurY, nWid, nHgt);
            nCurY += nHgt;

            m_objMin.m_rect = new Rectangle(nCurX, nCurY, nWid, nHgt);
        }
    }
}
