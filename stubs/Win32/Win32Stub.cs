// Stand-in for the window-message part of user32.dll (PostMessage, SendMessage) under Mono.
// libwin32stub.so (win32stub.c) calls Deliver through Mono's embedding API. Mono's own
// Control.WndProc takes 0x401 (WM_USER + 1) as its mouse-enter message and never passes it on, so
// that message goes straight to the control's DefWndProc, where the program handles it; other
// messages go through WndProc.
using System;
using System.Reflection;
using System.Windows.Forms;

namespace Win32Stub
{
    public static class Messages
    {
        const int WM_USER_DEF = 0x401;

        static readonly MethodInfo m_miDefWndProc = typeof(Control).GetMethod("DefWndProc", BindingFlags.Instance | BindingFlags.NonPublic);
        static readonly MethodInfo m_miWndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// Hands the message to the control of hWnd on its UI thread: a post returns at once (1),
        /// a send waits for the handler and returns its result. A handle of no control gives 0.
        /// </summary>
        public static int Deliver(IntPtr hWnd, int nMsg, int nWParam, int nLParam, bool bSend)
        {
            Control ctrl = Control.FromHandle(hWnd);
            if (ctrl == null)
                return 0;

            MethodInfo miHandler = nMsg == WM_USER_DEF ? m_miDefWndProc : m_miWndProc;
            Func<IntPtr> handle = () =>
            {
                object[] args = { Message.Create(hWnd, nMsg, (IntPtr)nWParam, (IntPtr)nLParam) };
                miHandler.Invoke(ctrl, args);
                return ((Message)args[0]).Result;
            };
            if (!bSend)
            {
                ctrl.BeginInvoke(handle);
                return 1;
            }
            return (int)(IntPtr)ctrl.Invoke(handle);
        }
    }
}
