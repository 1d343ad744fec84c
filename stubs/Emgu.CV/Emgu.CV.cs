// Stand-in for Emgu CV (Emgu.CV with Emgu.CV.Bitmap), which no registry here serves. It holds only the
// members src/ calls, with the argument types its callers pass, and hands the work on to OpenCvSharp4:
// the chessboard search, the colour conversions between Bitmap, Mat and Image, and the camera capture.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Threading;
using OpenCvSharp;
using Emgu.CV.CvEnum;
using Emgu.CV.Structure;
using Emgu.CV.Util;

namespace Emgu.CV.Structure
{
    /// <summary>One 8-bit grey channel.</summary>
    public struct Gray { }

    /// <summary>Three 8-bit channels in blue, green, red order.</summary>
    public struct Bgr { }
}

namespace Emgu.CV.CvEnum
{
    /// <summary>The chessboard search flags, with OpenCV's values.</summary>
    [Flags]
    public enum CalibCbType
    {
        AdaptiveThresh = 1,
        NormalizeImage = 2
    }
}

namespace Emgu.CV.Util
{
    /// <summary>A growing list of integer points, as the chessboard search fills it.</summary>
    public class VectorOfPoint : IDisposable
    {
        private readonly List<System.Drawing.Point> m_lsPoint = new List<System.Drawing.Point>();

        public int Size { get { return m_lsPoint.Count; } }

        public System.Drawing.Point this[int nIndex] { get { return m_lsPoint[nIndex]; } }

        public System.Drawing.Point[] ToArray()
        {
            return m_lsPoint.ToArray();
        }

        public void Push(System.Drawing.Point[] aPoint)
        {
            m_lsPoint.AddRange(aPoint);
        }

        internal void Clear()
        {
            m_lsPoint.Clear();
        }

        public void Dispose()
        {
            Clear();
        }
    }
}

namespace Emgu.CV
{
    /// <summary>An 8-bit image whose channels follow TColor (Gray: 1, Bgr: 3), held in an OpenCvSharp Mat.</summary>
    public class Image<TColor, TDepth> : IDisposable where TColor : struct
    {
        internal OpenCvSharp.Mat m_mat;

        internal Image(OpenCvSharp.Mat mat)
        {
            m_mat = ConvertColor.ToChannels(mat, ConvertColor.ChannelsOf(typeof(TColor)));
        }

        /// <summary>
        /// Writes the image to a file; the extension picks the format. It is written with System.Drawing:
        /// under Mono, OpenCV's own JPEG writer binds to the system libjpeg of another version and fails.
        /// </summary>
        public void Save(string sFileName)
        {
            string sExt = System.IO.Path.GetExtension(sFileName).ToLowerInvariant();
            ImageFormat format = sExt == ".jpg" || sExt == ".jpeg" ? ImageFormat.Jpeg : sExt == ".bmp" ? ImageFormat.Bmp : ImageFormat.Png;
            using (Bitmap bmp = this.ToBitmap())
                bmp.Save(sFileName, format);
        }

        public void Dispose()
        {
            m_mat.Dispose();
        }
    }

    /// <summary>A matrix, here the frame a VideoCapture hands over.</summary>
    public class Mat
    {
        internal OpenCvSharp.Mat m_mat;

        public Mat()
        {
            GtkOrder.BeforeOpenCv();
            m_mat = new OpenCvSharp.Mat();
        }

        public Image<TColor, TDepth> ToImage<TColor, TDepth>() where TColor : struct
        {
            return new Image<TColor, TDepth>(m_mat);
        }
    }

    /// <summary>Conversions between Bitmap and Image.</summary>
    public static class BitmapExtension
    {
        /// <summary>Reads the bitmap's pixels as 32-bit BGRA and converts them to TColor.</summary>
        public static Image<TColor, TDepth> ToImage<TColor, TDepth>(this Bitmap bmp) where TColor : struct
        {
            return BitmapMat.ReadBgra(bmp, matBgra => new Image<TColor, TDepth>(matBgra));
        }

        /// <summary>A 24-bit RGB bitmap of the image; a grey image gives equal R, G and B.</summary>
        public static unsafe Bitmap ToBitmap<TColor, TDepth>(this Image<TColor, TDepth> image) where TColor : struct
        {
            using (OpenCvSharp.Mat matBgr = ConvertColor.ToChannels(image.m_mat, 3))
            {
                Bitmap bmp = new Bitmap(matBgr.Width, matBgr.Height, PixelFormat.Format24bppRgb);
                BitmapData data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
                try
                {
                    int nRowBytes = bmp.Width * 3;
                    for (int y = 0; y < bmp.Height; y++)
                        Buffer.MemoryCopy((byte*)matBgr.Ptr(y), (byte*)data.Scan0 + (long)y * data.Stride, nRowBytes, nRowBytes);
                }
                finally
                {
                    bmp.UnlockBits(data);
                }
                return bmp;
            }
        }
    }

    internal static class ConvertColor
    {
        internal static int ChannelsOf(Type typeColor)
        {
            return typeColor == typeof(Gray) ? 1 : 3;
        }

        /// <summary>A copy of the 8-bit matrix with 1 (grey) or 3 (BGR) channels, from 1, 3 or 4 channels.</summary>
        internal static OpenCvSharp.Mat ToChannels(OpenCvSharp.Mat matSource, int nChannels)
        {
            OpenCvSharp.Mat matResult = new OpenCvSharp.Mat();
            int nSource = matSource.Channels();
            if (nSource == nChannels)
                matSource.CopyTo(matResult);
            else if (nChannels == 1)
                Cv2.CvtColor(matSource, matResult, nSource == 4 ? ColorConversionCodes.BGRA2GRAY : ColorConversionCodes.BGR2GRAY);
            else
                Cv2.CvtColor(matSource, matResult, nSource == 4 ? ColorConversionCodes.BGRA2BGR : ColorConversionCodes.GRAY2BGR);
            return matResult;
        }
    }

    public static class CvInvoke
    {
        /// <summary>
        /// Searches the grey image for the inner corners of a chessboard of patternSize (corners per row,
        /// rows) and puts the corners OpenCV returns, rounded to whole pixels, into corners.
        /// </summary>
        public static bool FindChessboardCorners(Image<Gray, byte> image, System.Drawing.Size patternSize, VectorOfPoint corners, CalibCbType flags)
        {
            bool bFound = Cv2.FindChessboardCorners(image.m_mat, new OpenCvSharp.Size(patternSize.Width, patternSize.Height), out Point2f[] aCorner, (ChessboardFlags)flags);
            corners.Clear();
            corners.Push(aCorner.Select(pt => new System.Drawing.Point((int)Math.Round(pt.X), (int)Math.Round(pt.Y))).ToArray());
            return bFound;
        }
    }

    /// <summary>
    /// A camera opened by index. Start() grabs frames on a background thread and raises ImageGrabbed
    /// for each; Retrieve hands the grabbed frame over. Grabbing ends when the camera gives no frame.
    /// </summary>
    public class VideoCapture
    {
        public enum API
        {
            Any = 0
        }

        public event EventHandler ImageGrabbed;

        private readonly OpenCvSharp.VideoCapture m_capture;

        public VideoCapture(int nCamIndex, API api)
        {
            GtkOrder.BeforeOpenCv();
            m_capture = new OpenCvSharp.VideoCapture(nCamIndex, (VideoCaptureAPIs)api);
        }

        public void Start()
        {
            Thread thrdGrab = new Thread(() =>
            {
                while (m_capture.Grab())
                    ImageGrabbed?.Invoke(this, EventArgs.Empty);
            });
            thrdGrab.IsBackground = true;
            thrdGrab.Start();
        }

        public bool Retrieve(Mat image)
        {
            return m_capture.Retrieve(image.m_mat);
        }
    }
}
