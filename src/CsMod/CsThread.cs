using System;
using System.Threading;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CsMod
{ // _cstm
    //============================================================
    public class CsThread
    {
        /// <summary>
        /// Window handle that receives posted notifications. Zero turns notifications off.
        /// </summary>
        protected IntPtr m_pObs = IntPtr.Zero;
        //	スレッド
        protected System.Threading.Thread m_thread = null;
        //	データ
        protected ConcurrentDictionary<int, int> m_dic = new ConcurrentDictionary<int, int>();
        //	返却
        public Dictionary<int, string> m_dicResp = new Dictionary<int, string>();

        // keys of the capture step machine: 15 in KEY_IDLE pauses it, KEY_STEP holds the step
        protected readonly int KEY_IDLE = (int)enCmdType.ctPut;
        protected readonly int KEY_STEP = (int)enCmdType.ctSet;

        //	イベント
        ManualResetEvent m_evnIdle = new ManualResetEvent(false);
        ManualResetEvent m_evntAbort = new ManualResetEvent(false);

        /// <summary>
        /// Constructor
        /// </summary>
        public CsThread()
        {
            //	IF
            m_dic[(int)ConstDef.en_f.NOTI] = 0;
            // The constructor seeds these keys so readDta finds them. Any other key throws until
            // it is written.
            m_dic[(int)ConstDef.en_f.SCSS] = -1;
            m_dic[(int)ConstDef.en_f.CMD] = (int)ConstDef.EnumCmd.NOP;
            m_dic[(int)ConstDef.en_f.SUB] = (int)ConstDef.EnumCmd.NOP;
            m_dic[(int)ConstDef.en_f.FNSH] = -1;

            //	THREAD
            m_thread = new Thread(new ThreadStart(thread));
            // A background thread does not keep the process alive at exit.
            m_thread.IsBackground = true;
        }
        /// <summary>
        /// start
        /// </summary>
        public void start()
        {
            m_thread.Start();
        }
        public void notifyObs(int nKey, int nVal)
        {
            if (m_pObs == IntPtr.Zero)
                return;
            // PostMessage returns at once, while notifyObjSync uses SendMessage and blocks until
            // the window has handled it.
            ConstDef.PostMessage(m_pObs, ConstDef.nIdMsgUserDef, nKey, nVal);
        }
        public void notifyObjSync(int nKey, int nVal)
        {
            if (m_pObs == IntPtr.Zero)
                return;
            ConstDef.SendMessage(m_pObs, ConstDef.nIdMsgUserDef, nKey, nVal);
        }
        /// <summary>
        /// abort
        /// </summary>
        public void abort()
        {
            // The observer is cleared first so run no longer posts to the window.
            m_pObs = IntPtr.Zero;

            cmd((int)ConstDef.en_f.CMD, (int)ConstDef.EnumCmd.END);
            // The loop in thread() ends on this event too, so the thread stops even where the
            // abort below does not take: under Mono the update thread, aborted by itself and by
            // its dialog at once, at times ran on and kept the process from exiting.
            m_evntAbort.Set();

            if (m_thread != null)
            {
                m_thread.Abort();
                m_thread = null;
            }
        }
        /// <summary>
        /// cmd
        /// </summary>
        /// <param name="nCmd"></param>
        public void cmd(int nCmd, int nVal)
        {
            m_dic[nCmd] = nVal;
        }
        /// <summary>
        /// read, write
        /// </summary>
        /// <param name="nKey"></param>
        /// <returns></returns>
        public int readDta(int nKey)
        {
            return m_dic[nKey];
        }
        public void writeDta(int nKey, int nVal)
        {
            m_dic[nKey] = nVal;
        }

        // accessor
        public IntPtr PtrObs { set { m_pObs = value; } }
        public string Name {
            get {
                return m_thread.Name;
                }
            set {
                m_thread.Name = value;
                }
        }

        /// <summary>
        /// run
        /// </summary>
        public virtual void run()
        {
            // Each pass adds 10 and waits 500 ms. After ten passes NOTI reaches 100, and CMD
            // becomes END and is reported.
            m_dic[(int)ConstDef.en_f.NOTI] += 10;
            notifyObs((int)ConstDef.en_f.SCSS, 0);
            notifyObs((int)ConstDef.en_f.NOTI, m_dic[(int)ConstDef.en_f.NOTI]);
            Thread.Sleep(500);
            if (m_dic[(int)ConstDef.en_f.NOTI] >= 100)
            {
                m_dic[(int)ConstDef.en_f.CMD] = (int)ConstDef.EnumCmd.END;
                notifyObs((int)ConstDef.en_f.CMD, (int)ConstDef.EnumCmd.END);
                return;
            }
        }
        /// <summary>
        /// pause
        /// </summary>
        public void pause()
        {
            // While this event is set, the loop skips run.
            m_evnIdle.Set();
            m_dic[(int)ConstDef.en_f.SUB] = (int)ConstDef.EnumCmd.END;
        }
        /// <summary>
        /// resume
        /// </summary>
        public void resume()
        {
            m_evnIdle.Reset();
            m_dic[(int)ConstDef.en_f.SUB] = (int)ConstDef.EnumCmd.NOP;
        }
        //============================================================
        /// <summary>
        /// thread
        /// </summary>
        private void thread()
        {
            while (true)
            {
                // WaitOne(0) polls without blocking. Abort is checked before idle, so it also
                // applies while paused.
                if (m_evntAbort.WaitOne(0)) break;
                if (m_dic[(int)ConstDef.en_f.CMD] == (int)ConstDef.EnumCmd.END) break;
                if (m_evnIdle.WaitOne(0)) continue;
                run();
            }
        }
    } // CsThread
} // _cstm
