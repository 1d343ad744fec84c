using System;
using System.Windows.Forms;

namespace VPTool
{
    /// <summary>
    /// The reminder the connect page shows once at start: what must be ready before Connect, the
    /// tracker on the network with its IP and port, and the lens encoders on the Rover when more
    /// than one focal length is calibrated. OK closes it.
    /// </summary>
    public class pgReminderRover : CustomMessageBoxTitleYesNo
    {
        public pgReminderRover()
            : base("Before you connect",
                  "\u2022 Power on Mars and connect it to the same network as this computer." + Environment.NewLine + Environment.NewLine +
                  "\u2022 Have its IP address and port ready: the IP is on the Mars dashboard and the port in its network settings." + Environment.NewLine + Environment.NewLine +
                  "\u2022 To calibrate multiple focal lengths, plug the lens encoders for focus and zoom into the Rover.",
                  "", "OK")
        {
            StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
