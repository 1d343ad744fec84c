// Stand-in for AForge.Video.DirectShow (AForge.NET, not served by NuGet here): the list of video input
// devices holds one stand-in camera, and VideoCaptureDevice delivers the pictures of StandInFrames
// (VPTOOL_CAMERA_FRAMES) as NewFrame events, 10 a second, from its own thread, as a DirectShow camera does.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;

namespace AForge.Video.DirectShow
{
    public static class FilterCategory
    {
        /// <summary>
        /// DirectShow's category of video input devices (CLSID_VideoInputDeviceCategory).
        /// </summary>
        public static readonly Guid VideoInputDevice = new Guid("860BB310-5D01-11d0-BD3B-00A0C911CE86");
    }

    public class FilterInfo
    {
        public FilterInfo(string sName, string sMoniker)
        {
            Name = sName;
            MonikerString = sMoniker;
        }

        public string Name { get; }
        public string MonikerString { get; }
    }

    public class FilterInfoCollection
    {
        private readonly List<FilterInfo> m_lsFilters = new List<FilterInfo>();

        /// <summary>
        /// The stand-in has one device, a camera; other categories are empty.
        /// </summary>
        public FilterInfoCollection(Guid category)
        {
            if (category == FilterCategory.VideoInputDevice)
                m_lsFilters.Add(new FilterInfo("Stand-in Camera", @"@device:pnp:\\?\stand-in#camera"));
        }

        public int Count => m_lsFilters.Count;

        public FilterInfo this[int nIndex] => m_lsFilters[nIndex];
    }

    public class VideoCaptureDevice
    {
        private Thread m_thread = null;
        private volatile bool m_bStop = false;

        public VideoCaptureDevice(string deviceMoniker)
        {
        }

        public event NewFrameEventHandler NewFrame;

        public bool IsRunning => m_thread != null && m_thread.IsAlive;

        public void Start()
        {
            if (IsRunning)
                return;
            m_bStop = false;
            m_thread = new Thread(WorkerThread) { IsBackground = true, Name = "Stand-in camera" };
            m_thread.Start();
        }

        /// <summary>
        /// Returns once the capture thread has ended, so no NewFrame is raised after it.
        /// </summary>
        public void Stop()
        {
            m_bStop = true;
            if (m_thread != null && m_thread != Thread.CurrentThread)
                m_thread.Join();
            m_thread = null;
        }

        private void WorkerThread()
        {
            StandInFrames frames = new StandInFrames(Size.Empty);
            while (!m_bStop)
            {
                Bitmap bmpPicture = frames.Current();
                // a camera frame is 24-bit RGB, like the frames of a DirectShow camera
                using (Bitmap bmpFrame = bmpPicture.Clone(new Rectangle(Point.Empty, bmpPicture.Size), PixelFormat.Format24bppRgb))
                {
                    NewFrame?.Invoke(this, new NewFrameEventArgs(bmpFrame));
                }
                Thread.Sleep(StandInFrames.FramePeriodMs);
            }
        }
    }
}
