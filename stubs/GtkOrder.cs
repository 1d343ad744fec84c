// Part of the Emgu.CV and calibration stand-ins (stubs/), compiled into both: GTK+ 2 is initialised
// before OpenCV loads GTK+ 3.
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Mono's Windows Forms draws with GTK+ 2 and libOpenCvSharpExtern.so links GTK+ 3. When GTK+ 3 is
/// loaded before GTK+ 2 is initialised, Windows Forms aborts the process as it starts ("GTK+ 2.x
/// symbols detected"). The program opens its windows first; a test may not, so GTK+ 2 is initialised
/// here before OpenCV is first loaded (it returns at once when Windows Forms has done so).
/// </summary>
internal static class GtkOrder
{
    [DllImport("libgtk-x11-2.0.so.0")]
    private static extern bool gtk_init_check(IntPtr pArgc, IntPtr pArgv);

    private static bool m_bDone;
    private static readonly object m_lockDone = new object();

    internal static void BeforeOpenCv()
    {
        if (Environment.OSVersion.Platform != PlatformID.Unix)
            return;
        lock (m_lockDone)
        {
            if (m_bDone)
                return;
            m_bDone = true;
            try
            {
                gtk_init_check(IntPtr.Zero, IntPtr.Zero);
            }
            catch (DllNotFoundException)
            {
                // Without GTK+ 2 there is nothing to clash with.
            }
        }
    }
}
