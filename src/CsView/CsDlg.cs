/*
 * Serves as the base window for the dialogs: double buffered, with a fixed border, no maximize box
 * and a background taken from ConstDef.nColorBkgnd. It creates OK, Cancel and Close buttons at
 * zero size, so none of them shows until a subclass places the ones it needs with posBtnOkCancel
 * or posBtnClose. Button captions come from m_dicLang; subclasses add or replace entries, and init
 * copies them back onto the buttons.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CsMod;

namespace CsView
{
    public class CsDlg : Form
    {
        /// <summary>
        /// Caption table keyed by the English text, where each key maps to itself until a caller
        /// replaces the value; looking up a key that was never added throws.
        /// </summary>
        public Dictionary<string, string> m_dicLang = new Dictionary<string, string>();

        public CsBtn m_btnOk = new CsBtn();
        public VPSecondaryBtn m_btnCancel = new VPSecondaryBtn();
        public CsBtn m_btnClose = new CsBtn();

        public Font m_font;

        public StringFormat m_fmtL;
        public StringFormat m_fmtC;

        public CsDlg()
        {
            this.DoubleBuffered = true;

            m_dicLang["OK"] = "OK";
            m_dicLang["Cancel"] = "Cancel";
            m_dicLang["Close"] = "Close";
            m_dicLang["Maximum"] = "Maximum";
            m_dicLang["Minimum"] = "Minimum";
            m_dicLang["The input is invalid. Please input valid value."] = "The input is invalid. Please input valid value.";

            m_fmtC = new StringFormat();
            m_fmtC.FormatFlags = StringFormatFlags.NoWrap;
            m_fmtC.Trimming = StringTrimming.EllipsisCharacter;
            m_fmtC.Alignment = StringAlignment.Center;
            m_fmtC.LineAlignment = StringAlignment.Center;

            m_fmtL = new StringFormat();
            m_fmtL.FormatFlags = StringFormatFlags.NoWrap;
            m_fmtL.Trimming = StringTrimming.EllipsisCharacter;
            m_fmtL.LineAlignment = StringAlignment.Center;

            // m_font and the two StringFormats are there for subclasses to paint labels with.
            m_font = new Font(ConstDef.sFontName, 16);

            m_btnOk.Text = m_dicLang["OK"];
            m_btnOk.Size = new Size(0, 0);
            m_btnOk.Click += OnClickOk;
            this.Controls.Add(m_btnOk);

            m_btnCancel.Text = m_dicLang["Cancel"];
            m_btnCancel.Click += OnClickCancel;
            m_btnCancel.Size = new Size(0, 0);
            this.Controls.Add(m_btnCancel);

            m_btnClose.Text = m_dicLang["Close"];
            // Close shares the OK handler, so closing the dialog reports OK.
            m_btnClose.Click += OnClickOk;
            m_btnClose.Size = new Size(0, 0);
            this.Controls.Add(m_btnClose);

            this.MaximizeBox = false;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.BackColor = Color.FromArgb(255, Color.FromArgb(ConstDef.nColorBkgnd));
        }

        public virtual void init()
        {
            m_btnOk.Text = m_dicLang["OK"];
            m_btnCancel.Text = m_dicLang["Cancel"];
            m_btnClose.Text = m_dicLang["Close"];
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Only clears to the background colour.
            e.Graphics.Clear(Color.FromArgb(255, Color.FromArgb(ConstDef.nColorBkgnd)));
        }

        /// <summary>
        /// Setting DialogResult closes a form shown with ShowDialog; subclasses override this to
        /// validate first.
        /// </summary>
        public virtual void OnClickOk(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        public virtual void OnClickCancel(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        public void posBtnOkCancel()
        {
            int nX;
            int nY;
            Point pt;
            // Both buttons are 108 by 36, in a row 40 pixels above the bottom, each in a 112-pixel
            // slot so that 4 pixels separate them: a 320-pixel-wide client puts Cancel at X 208
            // and OK at X 96.
            Size size = new Size(108, 36);

            nY = ClientRectangle.Bottom - 40;
            nX = ClientRectangle.Right - 112;

            pt = new Point(nX, nY);

            m_btnCancel.Location = pt;
            m_btnCancel.Size = size;

            nX -= 112;

            pt = new Point(nX, nY);
            m_btnOk.Location = pt;
            m_btnOk.Size = size;
        }

        public void posBtnClose()
        {
            int nX;
            int nY;
            Point pt;
            Size size = new Size(108, 36);

            nY = ClientRectangle.Bottom - 40;
            // Close takes the same bottom-right slot as Cancel.
            nX = ClientRectangle.Right - 112;

            pt = new Point(nX, nY);

            m_btnClose.Location = pt;
            m_btnClose.Size = size;
        }
    }
}
