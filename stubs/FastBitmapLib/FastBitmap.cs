// Stand-in for FastBitmapLib (not served by NuGet): the one member src/ calls,
// FastBitmap.CopyPixels (pnlMain.VideoSources.cs), a real pixel copy between two bitmaps.
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace FastBitmapLib
{
    public static class FastBitmap
    {
        /// <summary>
        /// Copies the pixels of source into target, which must have the same size. The source is read
        /// in the target's pixel format, so both are copied row by row. Returns false when the sizes differ.
        /// </summary>
        public static unsafe bool CopyPixels(Bitmap source, Bitmap target)
        {
            if (source.Width != target.Width || source.Height != target.Height)
                return false;

            Rectangle rect = new Rectangle(0, 0, source.Width, source.Height);
            BitmapData dataSource = source.LockBits(rect, ImageLockMode.ReadOnly, target.PixelFormat);
            try
            {
                BitmapData dataTarget = target.LockBits(rect, ImageLockMode.WriteOnly, target.PixelFormat);
                try
                {
                    int nRowBytes = Math.Min(Math.Abs(dataSource.Stride), Math.Abs(dataTarget.Stride));
                    for (int y = 0; y < rect.Height; y++)
                    {
                        byte* pSource = (byte*)dataSource.Scan0 + (long)y * dataSource.Stride;
                        byte* pTarget = (byte*)dataTarget.Scan0 + (long)y * dataTarget.Stride;
                        Buffer.MemoryCopy(pSource, pTarget, nRowBytes, nRowBytes);
                    }
                }
                finally
                {
                    target.UnlockBits(dataTarget);
                }
            }
            finally
            {
                source.UnlockBits(dataSource);
            }
            return true;
        }
    }
}
