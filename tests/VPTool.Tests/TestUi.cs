using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace VPTool.Tests
{
    /// <summary>
    /// What the tests share: reaching a page's private parts as its own events do, waiting with the
    /// UI running, answering the dialogs a page opens, the program's fonts, the stand-ins of stubs/
    /// (the tracker, which connect joins as the connect page does, and the update server), a result
    /// as a calibration leaves it and its export, and a stand-in main page. ProgramCtrlTest, below,
    /// is the base of the tests that change Program.m_ctrl.
    /// </summary>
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

        internal static object call(object obj, string sName, params object[] args) =>
            obj.GetType().GetMethod(sName, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(obj, args);

        /// <summary>The program's fonts, which Program.Main loads first; loaded once a run.</summary>
        internal static void loadFonts()
        {
            if (CsFont.PrivateFont.pfc.Families.Length == 0)
                new CsFont.PrivateFont();
        }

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

        /// <summary>
        /// Runs fnOpen, which opens modal dialogs, and answers each dialog of a type in dicAnswer (or
        /// of a type derived from one) once it is up; a modal dialog still open after 20 s is
        /// cancelled, so that a broken job fails. Gives back the dialogs it answered.
        /// </summary>
        internal static List<Form> answering(Dictionary<Type, Action<Form>> dicAnswer, Action fnOpen)
        {
            var lsAnswered = new List<Form>();
            DateTime dtEnd = DateTime.Now.AddSeconds(20);
            using (var tmr = new System.Windows.Forms.Timer { Interval = 50 })
            {
                tmr.Tick += (s, e) =>
                {
                    foreach (Form frm in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
                    {
                        Type type = dicAnswer.Keys.FirstOrDefault(t => t.IsInstanceOfType(frm));
                        if (DateTime.Now > dtEnd && frm.Modal)
                            frm.DialogResult = DialogResult.Cancel;
                        else if (type != null && !lsAnswered.Contains(frm))
                        {
                            lsAnswered.Add(frm);
                            frm.BeginInvoke((Action)(() => dicAnswer[type](frm)));
                        }
                    }
                };
                tmr.Start();
                fnOpen();
            }
            return lsAnswered;
        }

        /// <summary>answering for the dialogs of one type T.</summary>
        internal static List<T> answering<T>(Action<T> fnAnswer, Action fnOpen) where T : Form =>
            answering(new Dictionary<Type, Action<Form>> { { typeof(T), frm => fnAnswer((T)frm) } }, fnOpen).Cast<T>().ToList();

        /// <summary>The path of asPath in stubs/, the stand-ins' folder of the checkout.</summary>
        internal static string stubs(params string[] asPath)
        {
            string sDir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(sDir, "stubs")))
                sDir = Path.GetDirectoryName(sDir.TrimEnd(Path.DirectorySeparatorChar));
            return Path.Combine(new[] { sDir, "stubs" }.Concat(asPath).ToArray());
        }

        /// <summary>The python stand-in stubs/sScript with sArgs; it returns once the stand-in has
        /// printed its first line, sFirstLine, and listens.</summary>
        internal static Process startStandIn(string sScript, string sArgs, out string sFirstLine)
        {
            Process proc = Process.Start(new ProcessStartInfo("python3", "\"" + stubs(sScript) + "\" " + sArgs)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            sFirstLine = proc.StandardOutput.ReadLine();
            return proc;
        }

        /// <summary>The tracker stand-in (stubs/tracker/tracker.py) on a free port of this machine,
        /// with sArgs added; it returns once the stand-in listens.</summary>
        internal static Process startTracker(string sArgs, out int nPort)
        {
            using (var udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                nPort = ((IPEndPoint)udp.Client.LocalEndPoint).Port;
            return startStandIn("tracker/tracker.py", "--port " + nPort + " " + sArgs, out _);
        }

        /// <summary>Connects the connect page of form to the tracker stand-in on nPort as Connect
        /// does; disposing what it gives back ends the page's pose thread and closes the port.</summary>
        internal static IDisposable connect(pgCCTMain form, int nPort)
        {
            var pg = field<pnlEnterIP>(form, "m_pgEnterIP");
            field<CustomTextBox>(pg, "m_txtMarsIp").Text = "127.0.0.1";
            field<CustomTextBox>(pg, "m_txtMarsPort").Text = nPort.ToString();
            call(pg, "m_btnGetStart_Click", null, EventArgs.Empty);
            return new Closing(() =>
            {
                pg.m_bAbortThread = true;
                pg.OnClosed();
                Program.m_ctrl.closeClient(nPort);
            });
        }

        internal sealed class Closing : IDisposable
        {
            private readonly Action m_fnClose;
            internal Closing(Action fnClose) { m_fnClose = fnClose; }
            public void Dispose() => m_fnClose();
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

        /// <summary>Puts cr in Program.m_ctrl the way a finished calibration leaves it.</summary>
        internal static void loadResult(CalibrationResult cr)
        {
            Control ctrl = Program.m_ctrl;
            ctrl.m_lsNorm_Fxy = cr.m_lsNorm_Fxy.ToList();
            ctrl.m_lsNorm_Cxy = cr.m_lsNorm_Cxy.ToList();
            ctrl.m_lsDistort = cr.m_lsDistort.ToList();
            ctrl.m_lsTransform_Cam_Tc_before = cr.m_lsTransform_Cam_Tc_before.ToList();
            ctrl.m_lsImage_Resolution_list = cr.m_lsImage_Resolution_list.ToList();
            ctrl.m_lsFovHV = cr.m_lsFovHV.ToList();
            ctrl.m_lsSensorSizeWH = cr.m_lsSensorSizeWH.ToList();
            ctrl.m_lsF_mm = cr.m_lsF_mm.ToList();
            ctrl.m_dZoomEncoder = cr.m_dZoomEncoder;
        }

        /// <summary>Exports as sFileName in sFormat through pgDataExport, opened for sFile (a record of
        /// the history, or "").</summary>
        internal static void export(string sFile, string sFileName = "lensA", string sFormat = " .ulens (Unreal 5.1)")
        {
            using (var pg = new pgDataExport(sFile))
                export(pg, sFileName, sFormat);
        }

        /// <summary>Exports as sFileName in sFormat through pg, an export dialog already open.</summary>
        internal static void export(pgDataExport pg, string sFileName = "lensA", string sFormat = " .ulens (Unreal 5.1)")
        {
            field<CustomTextBox>(pg, "m_txtFileName").Text = sFileName;
            field<Button>(pg, "m_btnFileFormat").Text = sFormat;
            call(pg, "M_btnExport_Click", pg, EventArgs.Empty);
            // the export ends even where no shell opens the folder
            Assert.Equal(DialogResult.OK, pg.DialogResult);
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

    /// <summary>
    /// The base of the tests of Program.m_ctrl, the one controller the program has; they run one at
    /// a time (no two collections run at once: xunit.runner.json). The program's fonts are loaded,
    /// and the settings (m_sIniPath) and results (m_sSavePath) go to a folder of the test's own,
    /// m_sDir. Dispose stops the stand-in m_procStandIn, sets every public field of the controller
    /// back to what it held before the test and deletes the folder. The fields are set back, not
    /// what they refer to: a list that a test fills in place stays filled.
    /// </summary>
    public abstract class ProgramCtrlTest : IDisposable
    {
        private static readonly FieldInfo[] m_aFields = typeof(Control).GetFields(BindingFlags.Public | BindingFlags.Instance).Where(fi => !fi.IsInitOnly).ToArray();
        private readonly object[] m_aKept;
        protected readonly Control m_ctrl = Program.m_ctrl;
        // short, so that the main page shows the folders whole (it shortens paths over 60 characters)
        protected readonly string m_sDir = Path.Combine(Path.GetTempPath(), "vptool-" + Guid.NewGuid().ToString("N").Substring(0, 8));
        protected Process m_procStandIn;

        protected ProgramCtrlTest()
        {
            TestUi.loadFonts();
            m_aKept = m_aFields.Select(fi => fi.GetValue(m_ctrl)).ToArray();
            Directory.CreateDirectory(m_sDir);
            m_ctrl.m_sSavePath = Path.Combine(m_sDir, "Calibration");
            m_ctrl.m_sIniPath = Path.Combine(m_sDir, "sys.ini");
        }

        /// <summary>No result loaded and no lens picked, as at the program's start, and an export
        /// folder of the test's own: where the result pages' tests start.</summary>
        protected void startWithoutResults()
        {
            m_ctrl.m_sExportLensFilePath = Path.Combine(m_sDir, "export");
            Directory.CreateDirectory(m_ctrl.m_sExportLensFilePath);
            m_ctrl.m_sSelectedLensFiles = "";
            m_ctrl.m_sSelectedFocusMapping = "";
            m_ctrl.m_bMultiLensMode = false;
            m_ctrl.m_bAddFromHistory = false;
            m_ctrl.m_bExportFromHistory = false;
            m_ctrl.m_dicCR = new ConcurrentDictionary<string, CalibrationResult>();
            m_ctrl.m_dicFocusMappingTbl = new ConcurrentDictionary<double, double>();
            m_ctrl.m_lsMappingTbl = new List<strEncoderMappingTbl>();
            m_ctrl.m_lssAddExtractLensCR = new List<string>();
        }

        public virtual void Dispose()
        {
            if (m_procStandIn != null && !m_procStandIn.HasExited)
                m_procStandIn.Kill();
            for (int i = 0; i < m_aFields.Length; i++)
                m_aFields[i].SetValue(m_ctrl, m_aKept[i]);
            try { Directory.Delete(m_sDir, true); } catch (IOException) { }
        }
    }
}
