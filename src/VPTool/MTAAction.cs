/*
 * Runs the given action on a thread-pool thread, which is in the multithreaded COM apartment, and
 * blocks the constructing thread until the action has finished.
 */
using System.Threading;
using System;

namespace VPTool
{
    internal class MTAAction
    {
        private ManualResetEvent doneEvent;
        private readonly Action action;

        public MTAAction(Action action)
        {
            this.action = action;
            doneEvent = new ManualResetEvent(false);

            ThreadPool.QueueUserWorkItem(MTAActionThreadPoolCallback, 0);

            doneEvent.WaitOne();
        }

        public void MTAActionThreadPoolCallback(Object threadContext)
        {
            action();

            doneEvent.Set();
        }
    }
}
