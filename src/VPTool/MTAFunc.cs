using System;
using System.Threading;

namespace VPTool
{
    internal class MTAFunc<T> where T : struct
    {
        /// <summary>
        /// Written on the pool thread and read only after doneEvent has been signalled.
        /// </summary>
        private T value;
        private readonly Func<T> getValueFunc;
        private ManualResetEvent doneEvent;

        public MTAFunc(Func<T> func)
        {
            value = default(T);
            getValueFunc = func;
            doneEvent = new ManualResetEvent(false);
        }

        /*
		 * Returns a struct typed from the generic class constructor.
		 * It MUST be a struct. The API will occasionally return in System.Object in the instance where a struct (and only a struct) doesn't work.
		 * For some reason the API doesn't like to return in a struct in these instances.
		 */
        public T Value
        {
            get
            {
                // Resetting before queuing makes each read wait for a fresh call. The getter
                // blocks the caller until then.
                doneEvent.Reset();
                ThreadPool.QueueUserWorkItem(MTAFuncThreadPoolCallback, 0);

                doneEvent.WaitOne();

                return value;
            }
        }

        public void MTAFuncThreadPoolCallback(Object threadContext)
        {
            value = getValueFunc();

            doneEvent.Set();
        }
    }
}
