// Stand-in (not AForge code): the pictures that the stand-in cameras deliver, shared by the DirectShow
// stand-in here and the DeckLink stand-in (stubs/DeckLink). The environment variable VPTOOL_CAMERA_FRAMES
// names a folder; its pictures (.jpg, .jpeg, .png, .bmp) are shown in name order, each held for
// VPTOOL_CAMERA_HOLD_MS milliseconds (2000 when unset), looping. Without pictures a chessboard with the
// program's default 9 x 6 inner corners is shown, so that something shows.
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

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
    }
}
