using System.Windows.Forms;

namespace VPTool
{
    /// <summary>
    /// The hint the capture shows when the shots of one angle are done and the board must be
    /// turned: step 2 starts the 45° shots, step 3 the -45° shots, as the angle marks of the main
    /// page light up. Continue returns OK and the capture goes on; Stop returns Cancel, after which
    /// the page asks whether to stop the calibration.
    /// </summary>
    public class pgRotateHint : CustomMessageBoxTitleYesNo
    {
        public pgRotateHint(int nStep)
            : base("Turn the chessboard to " + (nStep == 3 ? "-45°" : "45°"),
                  "The " + (nStep == 3 ? "45°" : "0°") + " shots are done. Turn the chessboard to " + (nStep == 3 ? "-45°" : "45°") +
                  ", keep it in view of the camera and click Continue." +
                  // m_nAryCptDivided holds the shots of each angle, 0°, 45° and -45° in that order.
                  (nStep >= 1 && nStep <= Program.m_ctrl.m_nAryCptDivided.Length
                      ? " " + Program.m_ctrl.m_nAryCptDivided[nStep - 1].ToString() + " shots are taken at this angle." : ""),
                  "Stop", "Continue")
        {
            StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
