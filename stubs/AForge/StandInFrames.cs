// Stand-in (not AForge code): the pictures that the stand-in cameras deliver, shared by the DirectShow
// stand-in here, the DeckLink stand-in (stubs/DeckLink) and the AJA stand-in (stubs/ntv2, which takes its
// frames from StandInAjaFrames through Mono's embedding API). The environment variable VPTOOL_CAMERA_FRAMES
// names a folder; its pictures (.jpg, .jpeg, .png, .bmp) are shown in name order, each held for
// VPTOOL_CAMERA_HOLD_MS milliseconds (2000 when unset), looping. Without pictures a chessboard with the
// program's default 9 x 6 inner corners is shown, so that something shows.
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace AForge.Video
{
    internal sealed class StandInFrames
    {
        /// <summary>
        /// The time between two frames a stand-in camera delivers (10 frames a second).
        /// </summary>
        public const int FramePeriodMs = 100;

        private static readonly string[] m_arySPictureExt = { ".jpg", ".jpeg", ".png", ".bmp" };
        private readonly string[] m_arySFiles;
        private readonly int m_nHoldMs;
        private readonly Size m_size;
        private readonly Stopwatch m_swStart = Stopwatch.StartNew();
        private int m_nLoaded = -1;
        private Bitmap m_bmpLoaded = null;

        /// <summary>
        /// Size.Empty keeps each picture at its own size; any other size scales every picture to it.
        /// </summary>
        public StandInFrames(Size size)
        {
            m_size = size;
            string sFolder = Environment.GetEnvironmentVariable("VPTOOL_CAMERA_FRAMES");
            m_arySFiles = string.IsNullOrEmpty(sFolder) || !Directory.Exists(sFolder) ? new string[0]
                : Directory.GetFiles(sFolder)
                    .Where(s => m_arySPictureExt.Contains(Path.GetExtension(s).ToLowerInvariant()))
                    .OrderBy(s => Path.GetFileName(s), StringComparer.Ordinal).ToArray();
            if (!int.TryParse(Environment.GetEnvironmentVariable("VPTOOL_CAMERA_HOLD_MS"), out m_nHoldMs) || m_nHoldMs <= 0)
                m_nHoldMs = 2000;
        }

        /// <summary>
        /// The picture due now, as 32-bit ARGB. The same instance is returned while a picture is held,
        /// so callers copy it and do not dispose it.
        /// </summary>
        public Bitmap Current()
        {
            int nIdx = m_arySFiles.Length == 0 ? 0 : (int)(m_swStart.ElapsedMilliseconds / m_nHoldMs % m_arySFiles.Length);
            if (nIdx != m_nLoaded || m_bmpLoaded == null)
            {
                m_bmpLoaded?.Dispose();
                m_bmpLoaded = m_arySFiles.Length == 0 ? Chessboard() : Load(m_arySFiles[nIdx]);
                m_nLoaded = nIdx;
            }
            return m_bmpLoaded;
        }

        private Bitmap Load(string sFile)
        {
            try
            {
                using (Image img = Image.FromFile(sFile))
                {
                    Size size = m_size.IsEmpty ? img.Size : m_size;
                    Bitmap bmp = new Bitmap(size.Width, size.Height, PixelFormat.Format32bppArgb);
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        g.Clear(Color.White);
                        g.DrawImage(img, 0, 0, size.Width, size.Height);
                    }
                    return bmp;
                }
            }
            catch (Exception ex)
            {
                // an unreadable file shows the chessboard for its turn
                Console.WriteLine("Stand-in camera: cannot read " + sFile + ": " + ex.Message);
                return Chessboard();
            }
        }

        /// <summary>
        /// 10 x 7 squares (9 x 6 inner corners) centred on white, each square a twelfth of the height.
        /// </summary>
        private Bitmap Chessboard()
        {
            Size size = m_size.IsEmpty ? new Size(1920, 1080) : m_size;
            Bitmap bmp = new Bitmap(size.Width, size.Height, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                int nSquare = size.Height / 12;
                int nLeft = (size.Width - 10 * nSquare) / 2;
                int nTop = (size.Height - 7 * nSquare) / 2;
                for (int nRow = 0; nRow < 7; nRow++)
                    for (int nCol = nRow % 2; nCol < 10; nCol += 2)
                        g.FillRectangle(Brushes.Black, nLeft + nCol * nSquare, nTop + nRow * nSquare, nSquare, nSquare);
            }
            return bmp;
        }

        /// <summary>
        /// A picture as the stand-in cards (DeckLink, AJA) capture it: 8-bit YUV 4:2:2 in the order
        /// Cb Y0 Cr Y1, BT.601 studio range; each pair of pixels shares the mean of their chroma.
        /// </summary>
        public static unsafe byte[] YuvFromPicture(Bitmap bmp)
        {
            int nWidth = bmp.Width, nHeight = bmp.Height;
            byte[] aryYuv = new byte[nWidth * nHeight * 2];
            BitmapData data = bmp.LockBits(new Rectangle(0, 0, nWidth, nHeight), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            try
            {
                fixed (byte* pYuv = aryYuv)
                {
                    byte* pOut = pYuv;
                    for (int y = 0; y < nHeight; y++)
                    {
                        byte* pIn = (byte*)data.Scan0 + y * data.Stride;
                        for (int x = 0; x < nWidth; x += 2, pIn += 8, pOut += 4)
                        {
                            int nB = pIn[0] + pIn[4], nG = pIn[1] + pIn[5], nR = pIn[2] + pIn[6];
                            pOut[0] = (byte)(((-38 * nR - 74 * nG + 112 * nB + 256) >> 9) + 128);
                            pOut[1] = (byte)(((66 * pIn[2] + 129 * pIn[1] + 25 * pIn[0] + 128) >> 8) + 16);
                            pOut[2] = (byte)(((112 * nR - 94 * nG - 18 * nB + 256) >> 9) + 128);
                            pOut[3] = (byte)(((66 * pIn[6] + 129 * pIn[5] + 25 * pIn[4] + 128) >> 8) + 16);
                        }
                    }
                }
            }
            finally
            {
                bmp.UnlockBits(data);
            }
            return aryYuv;
        }
    }

    /// <summary>
    /// The frames of the AJA stand-in's one input (stubs/ntv2/ntv2.c): its capture loop calls CopyCurrent
    /// through Mono's embedding API, on the managed thread that runs AjaInitAndCapture4k.
    /// </summary>
    public static class StandInAjaFrames
    {
        public const int Width = 1920;
        public const int Height = 1080;

        private static readonly object m_locker = new object();
        private static int m_nSession = 0;
        private static StandInFrames m_frames = null;
        private static Bitmap m_bmpConverted = null;
        private static byte[] m_aryYuv = null;

        /// <summary>
        /// Copies the frame due now, Width x Height in 8-bit YUV 4:2:2 (Cb Y0 Cr Y1, Width * Height * 2
        /// bytes), to pFrame. Each capture loop has its own nSession; a new one starts the pictures again
        /// from the first. A held picture is converted once.
        /// </summary>
        public static void CopyCurrent(int nSession, IntPtr pFrame)
        {
            lock (m_locker)
            {
                if (m_frames == null || nSession != m_nSession)
                {
                    m_bmpConverted = null;
                    m_frames = new StandInFrames(new Size(Width, Height));
                    m_nSession = nSession;
                }
                Bitmap bmpPicture = m_frames.Current();
                if (bmpPicture != m_bmpConverted)
                {
                    m_aryYuv = StandInFrames.YuvFromPicture(bmpPicture);
                    m_bmpConverted = bmpPicture;
                }
                Marshal.Copy(m_aryYuv, 0, pFrame, m_aryYuv.Length);
            }
        }
    }
}
