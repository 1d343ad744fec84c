/*
 * Gives callers a frame in 8-bit BGRA. Frames already in that format are returned as they are, and
 * any other frame is converted by the DeckLink conversion object into a new Bgra32VideoFrame of
 * the same width, height and flags.
 */
using DeckLinkAPI;

namespace VPTool
{
    public sealed class Bgra32FrameConverter
    {
        IDeckLinkVideoConversion m_deckLinkConversion;
        IDeckLinkVideoFrame dstFrame;

        public Bgra32FrameConverter()
        {
            this.m_deckLinkConversion = new CDeckLinkVideoConversion() as IDeckLinkVideoConversion;
        }

        public IDeckLinkVideoFrame ConvertFrame(IDeckLinkVideoFrame srcFrame)
        {
            _BMDPixelFormat pixelFormat = srcFrame.GetPixelFormat();
            if (pixelFormat == _BMDPixelFormat.bmdFormat8BitBGRA)
            {
                // No copy is made; the caller gets the source frame itself.
                dstFrame = srcFrame;
            }
            else
            {
                dstFrame = new Bgra32VideoFrame(srcFrame.GetWidth(), srcFrame.GetHeight(), srcFrame.GetFlags());
                this.m_deckLinkConversion.ConvertFrame(srcFrame, dstFrame);
            }
            return dstFrame;
        }
    }
}
