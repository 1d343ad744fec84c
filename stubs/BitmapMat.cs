// Part of the Emgu.CV and calibration stand-ins (stubs/), compiled into both: a Bitmap's pixels read as
// an OpenCvSharp matrix (pictures go through System.Drawing: see vp_calibration.ReadGray).
using System;
using System.Drawing;
using System.Drawing.Imaging;
using OpenCvSharp;

internal static class BitmapMat
{
    /// <summary>
    /// Hands the bitmap's pixels, read as 32-bit BGRA, to fnRead as a 4-channel matrix over the locked
    /// bits: it is valid only during the call, so fnRead copies or converts what it keeps.
    /// </summary>
    internal static T ReadBgra<T>(Bitmap bmp, Func<Mat, T> fnRead)
    {
        GtkOrder.BeforeOpenCv();
        BitmapData data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
        try
        {
            using (Mat matBgra = Mat.FromPixelData(bmp.Height, bmp.Width, MatType.CV_8UC4, data.Scan0, data.Stride))
                return fnRead(matBgra);
        }
        finally
        {
            bmp.UnlockBits(data);
        }
    }
}
