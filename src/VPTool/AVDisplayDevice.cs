/*
 * Declares an exception type that carries no data and two EventArgs types for DeckLink input: one
 * holds an input video frame, the other a display mode plus a dual-stream 3D flag. Each stores its
 * constructor arguments in readonly fields.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices.ComTypes;
using DeckLinkAPI;
using System.Security.Cryptography;

namespace VPTool
{
    class DeckLinkInputInvalidException : Exception
    {
        public DeckLinkInputInvalidException()
        {
        }
    }

    public class DeckLinkDeviceInputVideoFrameEventArgs : EventArgs
    {
        public readonly IDeckLinkVideoInputFrame videoFrame;

        public DeckLinkDeviceInputVideoFrameEventArgs(IDeckLinkVideoInputFrame videoFrame)
        {
            this.videoFrame = videoFrame;
        }
    }
    public class DeckLinkDeviceInputFormatEventArgs : EventArgs
    {
        public readonly _BMDDisplayMode displayMode;
        public readonly bool dualStream3D;

        public DeckLinkDeviceInputFormatEventArgs(_BMDDisplayMode displayMode, bool dualStream3D)
        {
            this.displayMode = displayMode;
            this.dualStream3D = dualStream3D;
        }
    }
}
