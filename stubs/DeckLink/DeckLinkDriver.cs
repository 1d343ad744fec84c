// Stand-in for the DeckLink driver (Blackmagic Design's DeckLinkAPI COM server, which does not exist
// here): the discovery that VPTool.DeckLinkDeviceDiscovery creates (CDeckLinkDiscoveryClass, behind the
// coclass interface CDeckLinkDiscovery of src/DeckLinkAPI) and the one card it reports, "DeckLink
// Stand-in", whose input has one display mode, 1080p30. Once its streams start, the input reports the
// signal's format (with format detection on) and then delivers a frame every 100 ms, 8-bit YUV 4:2:2,
// made from the pictures of the stand-in cameras' folder (VPTOOL_CAMERA_FRAMES, see stubs/AForge
// StandInFrames.cs) scaled to 1920 x 1080, to the screen preview callback and the input callback.
// These files compile into VPTool.exe because they implement the interfaces of src/DeckLinkAPI.
using System;
using System.Drawing;
using System.Threading;
using AForge.Video;

namespace DeckLinkAPI
{
    public class CDeckLinkDiscoveryClass : CDeckLinkDiscovery
    {
        /// <summary>
        /// The stand-in card is present from the start, so it arrives at once.
        /// </summary>
        public void InstallDeviceNotifications(IDeckLinkDeviceNotificationCallback deviceNotificationCallback)
        {
            deviceNotificationCallback.DeckLinkDeviceArrived(new StandInDeckLink());
        }

        public void UninstallDeviceNotifications()
        {
        }
    }

    internal class StandInDisplayMode : IDeckLinkDisplayMode
    {
        public void GetName(out string name)
        {
            name = "1080p30";
        }

        public _BMDDisplayMode GetDisplayMode() => _BMDDisplayMode.bmdModeHD1080p30;
    }

    internal class StandInDisplayModeIterator : IDeckLinkDisplayModeIterator
    {
        private bool m_bDone = false;

        public void Next(out IDeckLinkDisplayMode deckLinkDisplayMode)
        {
            deckLinkDisplayMode = m_bDone ? null : new StandInDisplayMode();
            m_bDone = true;
        }
    }

    internal class StandInDeckLink : IDeckLink, IDeckLinkInput, IDeckLinkProfileAttributes
    {
        private const int m_nWidth = 1920;
        private const int m_nHeight = 1080;
        private readonly object m_locker = new object();
        private IDeckLinkScreenPreviewCallback m_previewCallback = null;
        private IDeckLinkInputCallback m_inputCallback = null;
        private bool m_bInputEnabled = false;
        private _BMDVideoInputFlags m_inputFlags;
        private Thread m_thrdCapture = null;
        private volatile bool m_bStop = false;

        public void GetDisplayName(out string displayName)
        {
            displayName = "DeckLink Stand-in";
        }

        /// <summary>
        /// A capture-only card: its one connector is in half duplex.
        /// </summary>
        public void GetInt(_BMDDeckLinkAttributeID cfgID, out long value)
        {
            if (cfgID != _BMDDeckLinkAttributeID.BMDDeckLinkDuplex)
                throw new ArgumentException("Attribute not supported: " + cfgID);
            value = (long)_BMDDuplexMode.bmdDuplexHalf;
        }

        public void GetDisplayModeIterator(out IDeckLinkDisplayModeIterator iterator)
        {
            iterator = new StandInDisplayModeIterator();
        }

        public void SetScreenPreviewCallback(IDeckLinkScreenPreviewCallback previewCallback)
        {
            lock (m_locker)
                m_previewCallback = previewCallback;
        }

        public void SetCallback(IDeckLinkInputCallback theCallback)
        {
            lock (m_locker)
                m_inputCallback = theCallback;
        }

        public void EnableVideoInput(_BMDDisplayMode displayMode, _BMDPixelFormat pixelFormat, _BMDVideoInputFlags flags)
        {
            if (displayMode != _BMDDisplayMode.bmdModeHD1080p30 || pixelFormat != _BMDPixelFormat.bmdFormat8BitYUV)
                throw new ArgumentException("Video mode not supported: " + displayMode + ", " + pixelFormat);
            m_inputFlags = flags;
            m_bInputEnabled = true;
        }

        public void DisableVideoInput()
        {
            m_bInputEnabled = false;
        }

        public void StartStreams()
        {
            if (!m_bInputEnabled)
                throw new InvalidOperationException("Video input is not enabled");
            if (m_thrdCapture != null)
                return;
            m_bStop = false;
            m_thrdCapture = new Thread(CaptureThread) { IsBackground = true, Name = "DeckLink stand-in capture" };
            m_thrdCapture.Start();
        }

        /// <summary>
        /// Returns once no more frames come, unless called from a callback on the capture thread.
        /// </summary>
        public void StopStreams()
        {
            m_bStop = true;
            if (m_thrdCapture != null && m_thrdCapture != Thread.CurrentThread)
                m_thrdCapture.Join();
            m_thrdCapture = null;
        }

        /// <summary>
        /// Frames are handed on as they come, so none wait to be flushed.
        /// </summary>
        public void FlushStreams()
        {
        }

        private void CaptureThread()
        {
            StandInFrames frames = new StandInFrames(new Size(m_nWidth, m_nHeight));
            Bitmap bmpConverted = null;
            byte[] aryYuv = null;
            if ((m_inputFlags & _BMDVideoInputFlags.bmdVideoInputEnableFormatDetection) != 0)
            {
                IDeckLinkInputCallback inputCallback;
                lock (m_locker)
                    inputCallback = m_inputCallback;
                inputCallback?.VideoInputFormatChanged(_BMDVideoInputFormatChangedEvents.bmdVideoInputDisplayModeChanged,
                    new StandInDisplayMode(), _BMDDetectedVideoInputFormatFlags.bmdDetectedVideoInputYCbCr422);
            }
            while (!m_bStop)
            {
                Bitmap bmpPicture = frames.Current();
                // a held picture is converted once; its frames share the YUV pixels, which nobody writes
                if (bmpPicture != bmpConverted)
                {
                    aryYuv = StandInFrames.YuvFromPicture(bmpPicture);
                    bmpConverted = bmpPicture;
                }
                StandInVideoInputFrame frame = new StandInVideoInputFrame(m_nWidth, m_nHeight, aryYuv);
                IDeckLinkScreenPreviewCallback previewCallback;
                IDeckLinkInputCallback inputCallback;
                lock (m_locker)
                {
                    previewCallback = m_previewCallback;
                    inputCallback = m_inputCallback;
                }
                previewCallback?.DrawFrame(frame);
                inputCallback?.VideoInputFrameArrived(frame, null);
                Thread.Sleep(StandInFrames.FramePeriodMs);
            }
        }
    }
}
