using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace VPTool.Tests
{
    /// <summary>What the page tests share: reaching a page's private parts as its own events do,
    /// waiting with the UI running, a result as a calibration leaves it, and a stand-in main page.</summary>
    internal static class TestUi
    {
        internal static readonly MouseEventArgs m_eClick = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);

        // a private field of the class or of the dialog it builds on (pgRotateHint, pgReminderRover)
        internal static T field<T>(object obj, string sName)
        {
            Type type = obj.GetType();
            while (type.GetField(sName, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance) == null)
                type = type.BaseType;
            return (T)type.GetField(sName, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(obj);
        }

        internal static void call(object obj, string sName, params object[] args) =>
            obj.GetType().GetMethod(sName, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(obj, args);

        internal static bool waitFor(Func<bool> fnDone, int nMs = 10000)
        {
            var sw = Stopwatch.StartNew();
            while (!fnDone() && sw.ElapsedMilliseconds < nMs)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return fnDone();
        }

        /// <summary>The tracker stand-in (stubs/tracker/tracker.py) on a free port of this machine,
        /// with sArgs added; it returns once the stand-in listens.</summary>
        internal static Process startTracker(string sArgs, out int nPort)
        {
            string sDir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(sDir, "stubs")))
                sDir = Path.GetDirectoryName(sDir.TrimEnd(Path.DirectorySeparatorChar));
            using (var udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                nPort = ((IPEndPoint)udp.Client.LocalEndPoint).Port;
            Process proc = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(sDir, "stubs", "tracker", "tracker.py") + "\" --port " + nPort + " " + sArgs)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            proc.StandardOutput.ReadLine();
            return proc;
        }

        internal static CalibrationResult makeResult(double dZoom, double dFx)
        {
            var cr = new CalibrationResult();
            cr.m_dZoomEncoder = dZoom;
            cr.m_lsNorm_Fxy = new List<double> { dFx, dFx * 1.77 };
            cr.m_lsNorm_Cxy = new List<double> { 0.49, 0.51 };
            cr.m_lsDistort = new List<double> { -0.012, 0.034, 0.001, 0.002, -0.005 };
            cr.m_lsTransform_Cam_Tc_before = new List<double> { 1, 0, 0, 0.1, 0, 0, 1, -0.2, 0, -1, 0, 0.05, 0, 0, 0, 1 };
            cr.m_lsImage_Resolution_list = new List<double> { 3840, 2160 };
            cr.m_lsFovHV = new List<double> { 58.9, 35.2 };
            cr.m_lsSensorSizeWH = new List<double> { 36, 24 };
            cr.m_lsF_mm = new List<double> { 24.5 };
            return cr;
        }

        // The main page as the pages reach it: it keeps the page messages posted to it.
        internal class MainPageMessages : System.Windows.Forms.Control
        {
            public List<string> m_lsMsg = new List<string>();

            protected override void DefWndProc(ref Message m)
            {
                if (m.Msg == CsMod.ConstDef.nIdMsgUserDef)
                    m_lsMsg.Add(m.WParam + "/" + m.LParam);
                else
                    base.DefWndProc(ref m);
            }
        }
    }
}
