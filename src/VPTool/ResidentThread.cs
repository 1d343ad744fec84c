using System;

namespace VPTool
{
    /// <summary>
    /// Runs for the whole program (started in Control's constructor): writes the lines that
    /// Control.FormatLine queues in m_QueueProcLog to CalibrationLog.txt, so the threads that log
    /// never wait on the file.
    /// </summary>
    public class ResidentThread : CsMod.CsThread
    {
        public ResidentThread()
        {
            Name = "ResidentThread";
        }

        public override void run()
        {
            string sLine;
            if (!Program.m_ctrl.m_QueueProcLog.TryDequeue(out sLine))
            {
                System.Threading.Thread.Sleep(50);
                return;
            }
            try
            {
                Program.m_ctrl.writeLogTxt(sLine);
            }
            catch (Exception ex)
            {
                Console.WriteLine("ResidentThread: " + ex.Message);
            }
        }
    }
}
