using System.Windows.Forms;

namespace VPTool
{
    /// <summary>
    /// The main page's video device box (m_cmbDevice). The page lists its video sources in its own
    /// drop-down panel and adds this box to no window; only its size places the parts below it.
    /// </summary>
    public class CustomComboBox : ComboBox
    {
    }
}
