/*
 * Checks three things the program relies on: reports from a worker thread reach the dialog's
 * window procedure on the UI thread, the progress dialog's region cuts away its corners, and the
 * first private font family draws visible glyphs. xUnit builds a new instance for each test, so
 * the fonts are loaded again before each one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using CsMod;
using CsView;
using Xunit;
using static VPTool.Tests.TestUi;

namespace VPTool.Tests
{
    // What the program asks of Windows (user32 messages, gdi32 regions) and its private fonts, under Mono.
    public class Win32Tests
    {
        // the dialogs draw in the program's fonts, which Program.Main loads first
        public Win32Tests()
        {
            loadFonts();
        }

        /// <summary>
        /// Sends two NOTI reports, one through notifyObs and one through notifyObjSync, records the
        /// dialog's progress, then sleeps forever so it is still running when the test aborts it.
        /// </summary>
        class ReportThread : CsThread
        {
            public ProgDlg m_dlg;
            /// <summary>
            /// Volatile because the test thread polls it while this thread writes it; -1 means
            /// nothing has been recorded yet.
            /// </summary>
            public volatile int m_nProgAfterSend = -1;

            public override void run()
            {
                notifyObs((int)ConstDef.en_f.NOTI, 40);
                notifyObjSync((int)ConstDef.en_f.NOTI, 42);
                // the send returns only after the dialog handled it
                m_nProgAfterSend = m_dlg.m_prog.m_nProg;
                Thread.Sleep(Timeout.Infinite);
            }
        }

        class WatchedDlg : ProgDlg
        {
            public List<int> m_lsThreadIds = new List<int>();

            /// <summary>
            /// Logs the thread that handles each user-defined message, so the test can check where
            /// both reports ran.
            /// </summary>
            protected override void DefWndProc(ref Message m)
            {
                if (m.Msg == ConstDef.nIdMsgUserDef)
                    m_lsThreadIds.Add(Thread.CurrentThread.ManagedThreadId);
                base.DefWndProc(ref m);
            }
        }

        [Fact]
        public void WorkerThreadReportsReachTheProgressDialogOnTheUiThread()
        {
            using (var dlg = new WatchedDlg())
            {
                var thread = new ReportThread { m_dlg = dlg };
                Assert.True(dlg.startThread(thread));
                waitFor(() => thread.m_nProgAfterSend >= 0);
                dlg.abortThread();

                Assert.Equal(42, thread.m_nProgAfterSend);
                int nUi = Thread.CurrentThread.ManagedThreadId;
                // Two entries show that both reports arrived, and the thread ids show that both
                // were handled on the thread that owns the dialog.
                Assert.Equal(new[] { nUi, nUi }, dlg.m_lsThreadIds);
            }
            // a handle that is no window takes no message
            Assert.Equal(0, ConstDef.PostMessage(new IntPtr(0x7fff0001), ConstDef.nIdMsgUserDef, 0, 0));
        }

        [Fact]
        public void RoundedDialogLeavesItsCornersOutsideItsRegion()
        {
            using (var dlg = new ProgDlg())
            {
                float w = dlg.Width, h = dlg.Height;
                Assert.True(dlg.Region.IsVisible(w / 2, h / 2));
                // The middle of the top edge is inside, while points half a pixel in from each
                // corner are outside.
                Assert.True(dlg.Region.IsVisible(w / 2, 0.5f));
                foreach (var pt in new[] { new PointF(0.5f, 0.5f), new PointF(w - 0.5f, 0.5f), new PointF(0.5f, h - 0.5f), new PointF(w - 0.5f, h - 0.5f) })
                    Assert.False(dlg.Region.IsVisible(pt), pt.ToString());
            }
        }

        [Fact]
        public void PrivateFontDrawsRealGlyphs()
        {
            Func<string, int> ink = sText =>
            {
                using (var bmp = new Bitmap(60, 60))
                using (var g = Graphics.FromImage(bmp))
                using (var font = new Font(CsFont.PrivateFont.pfc.Families[0], 40f, GraphicsUnit.Pixel))
                {
                    g.Clear(Color.White);
                    g.DrawString(sText, font, Brushes.Black, 5, 5);
                    int nInk = 0;
                    for (int y = 0; y < bmp.Height; y++)
                        for (int x = 0; x < bmp.Width; x++)
                            if (bmp.GetPixel(x, y).R < 128) nInk++;
                    return nInk;
                }
            };
            int nI = ink("I"), nW = ink("W");
            // Requires 0 < ink("I") < ink("W"): the narrow letter must draw some ink, and less
            // than the wide one.
            Assert.InRange(nI, 1, nW - 1);
        }
    }
}
