/*
 * A PictureBox that only stores a checked flag and a group name; setting either one changes just
 * its field, with no repaint and no effect on other boxes.
 */
using System.Windows.Forms;

namespace CsView
{
    public class CheckedPictureBox : PictureBox
    {
        private bool m_bChecked;
        private string m_sGroupName;

        public CheckedPictureBox()
        {
        }

        public bool Checked
        {
            get
            {
                return m_bChecked;
            }
            set
            {
                m_bChecked = value;
            }
        }
        public string GroupName
        {
            get
            {
                return m_sGroupName;
            }
            set
            {
                m_sGroupName = value;
            }
        }
    }
}
