// Stand-in for AForge.Video (AForge.NET, not served by NuGet here): the frame event of a video source.
using System;
using System.Drawing;

namespace AForge.Video
{
    public delegate void NewFrameEventHandler(object sender, NewFrameEventArgs eventArgs);

    public class NewFrameEventArgs : EventArgs
    {
        public NewFrameEventArgs(Bitmap frame)
        {
            Frame = frame;
        }

        /// <summary>
        /// The source disposes the frame once the handlers return, so a handler that keeps it clones it.
        /// </summary>
        public Bitmap Frame { get; }
    }
}
