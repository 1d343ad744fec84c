using System;
using System.Runtime.InteropServices;
using DeckLinkAPI;

namespace VPTool
{
    /// <summary>
    /// A 32-bit BGRA frame in managed memory, the destination of Bgra32FrameConverter's conversion.
    /// The pixels stay pinned while the frame lives, so GetBytes' address stays valid.
    /// </summary>
    public class Bgra32VideoFrame : IDeckLinkVideoFrame
    {
        private readonly int m_nWidth;
        private readonly int m_nHeight;
        private readonly _BMDFrameFlags m_flags;
        private readonly byte[] m_aryPixels;
        private GCHandle m_hPixels;

        public Bgra32VideoFrame(int width, int height, _BMDFrameFlags flags)
        {
            m_nWidth = width;
            m_nHeight = height;
            m_flags = flags;
            m_aryPixels = new byte[width * 4 * height];
            m_hPixels = GCHandle.Alloc(m_aryPixels, GCHandleType.Pinned);
        }

        ~Bgra32VideoFrame()
        {
            m_hPixels.Free();
        }

        public int GetWidth() => m_nWidth;
        public int GetHeight() => m_nHeight;
        public int GetRowBytes() => m_nWidth * 4;
        public _BMDPixelFormat GetPixelFormat() => _BMDPixelFormat.bmdFormat8BitBGRA;
        public _BMDFrameFlags GetFlags() => m_flags;

        public void GetBytes(out IntPtr buffer)
        {
            buffer = m_hPixels.AddrOfPinnedObject();
        }
    }
}
