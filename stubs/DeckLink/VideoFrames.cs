// Stand-in for the DeckLink driver (see DeckLinkDriver.cs): the captured frames, 8-bit YUV 4:2:2 in the
// order Cb Y0 Cr Y1, and the video conversion (CDeckLinkVideoConversionClass, behind the coclass
// interface CDeckLinkVideoConversion of src/DeckLinkAPI) from them to BGRA, with the BT.601
// studio-range formulas. (OpenCV's YUV2BGRA_UYVY rounds differently: off by one in about a tenth of a
// picture's pixels.)
using System;
using System.Runtime.InteropServices;

namespace DeckLinkAPI
{
    internal class StandInVideoInputFrame : IDeckLinkVideoInputFrame
    {
        private readonly int m_nWidth;
        private readonly int m_nHeight;
        private GCHandle m_hPixels;

        public StandInVideoInputFrame(int nWidth, int nHeight, byte[] aryYuv)
        {
            m_nWidth = nWidth;
            m_nHeight = nHeight;
            m_hPixels = GCHandle.Alloc(aryYuv, GCHandleType.Pinned);
        }

        ~StandInVideoInputFrame()
        {
            m_hPixels.Free();
        }

        public int GetWidth() => m_nWidth;
        public int GetHeight() => m_nHeight;
        public int GetRowBytes() => m_nWidth * 2;
        public _BMDPixelFormat GetPixelFormat() => _BMDPixelFormat.bmdFormat8BitYUV;
        public _BMDFrameFlags GetFlags() => _BMDFrameFlags.bmdFrameFlagDefault;

        public void GetBytes(out IntPtr buffer)
        {
            buffer = m_hPixels.AddrOfPinnedObject();
        }
    }

    public class CDeckLinkVideoConversionClass : CDeckLinkVideoConversion
    {
        public unsafe void ConvertFrame(IDeckLinkVideoFrame srcFrame, IDeckLinkVideoFrame dstFrame)
        {
            int nWidth = srcFrame.GetWidth(), nHeight = srcFrame.GetHeight();
            if (dstFrame.GetWidth() != nWidth || dstFrame.GetHeight() != nHeight || dstFrame.GetPixelFormat() != _BMDPixelFormat.bmdFormat8BitBGRA)
                throw new ArgumentException("Conversion not supported");
            _BMDPixelFormat srcFormat = srcFrame.GetPixelFormat();
            if (srcFormat != _BMDPixelFormat.bmdFormat8BitYUV)
                throw new ArgumentException("Conversion not supported from " + srcFormat);
            srcFrame.GetBytes(out IntPtr pSrc);
            dstFrame.GetBytes(out IntPtr pDst);
            for (int y = 0; y < nHeight; y++)
            {
                byte* pIn = (byte*)pSrc + y * srcFrame.GetRowBytes();
                byte* pOut = (byte*)pDst + y * dstFrame.GetRowBytes();
                for (int x = 0; x < nWidth; x += 2, pIn += 4, pOut += 8)
                {
                    int nD = pIn[0] - 128, nE = pIn[2] - 128;
                    YuvToBgra(pIn[1], nD, nE, pOut);
                    YuvToBgra(pIn[3], nD, nE, pOut + 4);
                }
            }
        }

        private static unsafe void YuvToBgra(int nY, int nD, int nE, byte* pOut)
        {
            int nC = 298 * (nY - 16) + 128;
            pOut[0] = Clamp((nC + 516 * nD) >> 8);
            pOut[1] = Clamp((nC - 100 * nD - 208 * nE) >> 8);
            pOut[2] = Clamp((nC + 409 * nE) >> 8);
            pOut[3] = 255;
        }

        private static byte Clamp(int nValue) => (byte)(nValue < 0 ? 0 : nValue > 255 ? 255 : nValue);
    }
}
