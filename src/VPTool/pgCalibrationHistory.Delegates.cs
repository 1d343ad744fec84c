/*
 * Declares two nested delegate types for the form's partial class, each matching methods that take
 * no arguments and return nothing.
 */
using System.Threading;
using System.Web.Services.Description;
using System.Windows.Forms;
using Emgu.CV;
using Emgu.CV.Structure;
using Emgu.CV.CvEnum;

namespace VPTool
{
  public partial class pgCalibrationHistory : Form
  {
    #region Thread Helpers
    private delegate void DelUpdateBtnLs();
    private delegate void DelUpdateFocusPnl();
    #endregion
  }
}
