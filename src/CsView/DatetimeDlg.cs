/*
 * Edits a date or a timestamp with a DateTimePicker that fills the client area above the OK and
 * Cancel buttons. m_nType must be set before init, because init picks the display format from it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CsMod;

namespace CsView
{
    public class DatetimeDlg : CsDlg
    {
        public DateTimePicker m_picker = new DateTimePicker();

        /// <summary>
        /// 52 shows the date and the time; any other value shows the date only.
        /// </summary>
        public int m_nType = 52;

        public DatetimeDlg()
        {
            m_picker.Format = DateTimePickerFormat.Custom;
            this.Controls.Add(m_picker);

            int nHgt = 156;
            this.Size = new Size(320, nHgt);
            CenterToScreen();
        }

        public override void init()
        {
            m_btnOk.Text = m_dicLang["OK"];
            m_btnCancel.Text = m_dicLang["Cancel"];
            m_btnClose.Text = m_dicLang["Close"];

            // The format uses HH, a 24-hour clock.
            if (m_nType == 52) m_picker.CustomFormat = "yyyy/MM/dd HH:mm:ss";
            else m_picker.CustomFormat = "yyyy/MM/dd";
        }


        protected override void OnResize(EventArgs e)
        {
            int nY, nX;
            Point pt;

            Size size;

            nX = 4;
            nY = 4;
            
            pt = new Point(nX, nY);
            // Leaves a 4-pixel border and a 40-pixel strip at the bottom for the buttons that
            // posBtnOkCancel places.
            size = new Size(ClientSize.Width - 8, ClientSize.Height - 8 - 40);

            m_picker.Location = pt;
            m_picker.Size = size;

            this.posBtnOkCancel();
        }
    }
}
