using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Emgu.CV.Util;
using Xunit;
using static vp_calibration_wrapper.vp_calibration;
using static VPTool.Tests.TestUi;

namespace VPTool.Tests
{
    /// <summary>
    /// The controller's jobs through Program.m_ctrl, the one controller the program has. Each test
    /// works in its own folder and puts back what it changed.
    /// </summary>
    [Collection("Program.m_ctrl")]
    public class ControlTests : ProgramCtrlTest
    {
        public ControlTests()
        {
            Directory.CreateDirectory(m_ctrl.m_sSavePath);
        }

        [Fact]
        public void FindChessboardCornersFindsEveryCornerOfABoardAndNoneOnABlankPicture()
        {
            VectorOfPoint corners = new VectorOfPoint();
            using (Bitmap bmpBoard = DrawBoard(640, 480, (x, y) => new PointF(100 + 40 * (float)x, 100 + 40 * (float)y)))
                Assert.True(m_ctrl.FindChessboardCorners(bmpBoard, ref corners, m_ctrl.m_nChessRow, m_ctrl.m_nChessCol));
            Assert.Equal(9 * 6, corners.Size);

            VectorOfPoint none = new VectorOfPoint();
            using (Bitmap bmpBlank = new Bitmap(640, 480))
                Assert.False(m_ctrl.FindChessboardCorners(bmpBlank, ref none, m_ctrl.m_nChessRow, m_ctrl.m_nChessCol));
        }

        [Fact]
        public void CaptureChecksSeeTheBoardOfAFrameMadeInMemoryAndPassASharpOne()
        {
            // the capture scales each camera frame to the 640 x 480 it searches in
            m_ctrl.m_nDisplayResolutionW = 1920;
            m_ctrl.m_nDisplayResolutionH = 1080;
            VectorOfPoint corners = new VectorOfPoint();
            using (Bitmap bmpFrame = DrawBoard(1920, 1080, (x, y) => new PointF(560 + 90 * (float)x, 300 + 90 * (float)y)))
            using (Bitmap bmpScaled = m_ctrl.ResizeImage(bmpFrame, m_ctrl.m_nWDownScale, m_ctrl.m_nHDownScale))
                Assert.True(m_ctrl.FindChessboardCorners(bmpScaled, ref corners, m_ctrl.m_nChessRow, m_ctrl.m_nChessCol));

            // a sharp board, with no grey pixel between its squares yet, is clear enough
            m_ctrl.m_nDisplayResolutionW = 640;
            m_ctrl.m_nDisplayResolutionH = 480;
            m_ctrl.m_lsclrNum.Clear();
            using (Bitmap bmpSharp = DrawBoard(640, 480, (x, y) => new PointF(140 + 40 * (float)x, 120 + 40 * (float)y)))
            {
                Assert.True(m_ctrl.FindChessboardCorners(bmpSharp, ref corners, m_ctrl.m_nChessRow, m_ctrl.m_nChessCol));
                Assert.Equal((int)enErrorFailed.None, m_ctrl.chkClarity(bmpSharp, corners));
            }

            // a frame whose edges fall between pixels: the capture's check after the clarity check
            // finds the same grey pixels again, not twice as many
            using (Bitmap bmpSoft = DrawBoard(640, 480, (x, y) => new PointF(140.5f + 40.3f * (float)x, 120.5f + 40.3f * (float)y)))
            {
                Assert.True(m_ctrl.FindChessboardCorners(bmpSoft, ref corners, m_ctrl.m_nChessRow, m_ctrl.m_nChessCol));
                m_ctrl.chkClarity(bmpSoft, corners);
                int nGrey = m_ctrl.m_lsclrNum.Count;
                Assert.NotEqual(0, nGrey);
                m_ctrl.chkClarityAdv(bmpSoft, corners);
                Assert.Equal(nGrey, m_ctrl.m_lsclrNum.Count);
            }

            // a sharp board leaning down to the right, its columns on whole pixels, from a 1920 wide
            // camera: the samples follow each row of squares down its slant, so it is clear enough
            m_ctrl.m_nDisplayResolutionW = 1920;
            using (Bitmap bmpLeaning = DrawBoard(640, 480, (x, y) => new PointF(100 + 40 * (float)x, 60 + 20 * (float)x + 16 * (float)y)))
            {
                Assert.True(m_ctrl.FindChessboardCorners(bmpLeaning, ref corners, m_ctrl.m_nChessRow, m_ctrl.m_nChessCol));
                Assert.Equal((int)enErrorFailed.None, m_ctrl.chkClarity(bmpLeaning, corners));
                Assert.Equal((int)enErrorFailed.None, m_ctrl.chkClarityAdv(bmpLeaning, corners));
            }

            // one segment's grey levels: 20 black, two a little lighter, 20 mid grey, 20 white. The
            // black ones do not spread, so both lighter ones lie far out and join the mid grey ones
            List<int> lsGrey = Enumerable.Repeat(10, 20).Concat(new[] { 40, 40 }).Concat(Enumerable.Repeat(128, 20)).Concat(Enumerable.Repeat(250, 20)).ToList();
            int[] anCluster = m_ctrl.doKMeans(lsGrey);
            Assert.Equal(anCluster[22], anCluster[20]);
            Assert.Equal(anCluster[22], anCluster[21]);
        }

        [Fact]
        public void ReadIniGivesBackWhatSaveIniWroteAndAMissingIniKeepsTheValues()
        {
            m_ctrl.m_sIniPath = Path.Combine(m_sDir, "sys.ini");
            m_ctrl.m_sConnIP = "192.168.10.20";
            m_ctrl.m_nPort = 6001;
            m_ctrl.m_nChessRow = 8;
            m_ctrl.m_bHasUpdated = true;
            m_ctrl.m_sPriVersion = "1.2.3.4";
            m_ctrl.m_lsSensorSizeWH = new List<double> { 23.76, 13.365 };
            m_ctrl.saveIni();

            m_ctrl.m_sConnIP = "";
            m_ctrl.m_nPort = 5500;
            m_ctrl.m_nChessRow = 9;
            m_ctrl.m_bHasUpdated = false;
            m_ctrl.m_sPriVersion = "0.0.0.0";
            m_ctrl.m_lsSensorSizeWH = new List<double> { -1, -1 };
            m_ctrl.readIni();
            Assert.Equal(new object[] { "192.168.10.20", 6001, 8, true, "1.2.3.4", 23.76, 13.365 },
                new object[] { m_ctrl.m_sConnIP, m_ctrl.m_nPort, m_ctrl.m_nChessRow, m_ctrl.m_bHasUpdated, m_ctrl.m_sPriVersion, m_ctrl.m_lsSensorSizeWH[0], m_ctrl.m_lsSensorSizeWH[1] });

            m_ctrl.m_sIniPath = Path.Combine(m_sDir, "none.ini");
            m_ctrl.m_nPort = 5500;
            m_ctrl.readIni();
            Assert.Equal(5500, m_ctrl.m_nPort);
            Assert.Equal("192.168.10.20", m_ctrl.m_sConnIP);
        }

        [Fact]
        public void DoCalibrationOfACaptureWritesTheOriginDataAndTooFewPicturesGiveTheErrorCode()
        {
            m_ctrl.m_lsSensorSizeWH = new List<double> { 23.76, 13.365 };
            string sCsv = m_ctrl.m_sSavePath + "/" + m_ctrl.m_sPoseFileName;
            CaptureBoard(20);

            int nCode = m_ctrl.DoCalibration_v13(sCsv);
            Assert.Equal((int)CALIBRATION_ERR_CODE.RET_SUCCESS, nCode);
            Assert.NotNull(m_ctrl.m_sCaliResult);
            string sOrigin = Directory.GetFiles(Path.Combine(m_ctrl.m_sSavePath, m_ctrl.m_sOriginResultDataFolder)).Single();
            Assert.StartsWith(m_ctrl.m_sOriginResultTitle, Path.GetFileName(sOrigin));
            // the lens is the one the pictures were drawn with (fx 1000 px of 1280)
            List<double> lsFxy = m_ctrl.m_lsNorm_Fxy.ToList();
            Assert.InRange(lsFxy[0], 0.77, 0.79);
            // and the history reads it back from the file
            Assert.True(m_ctrl.readResultJson_OriginData(sOrigin));
            Assert.Equal(lsFxy, m_ctrl.m_lsNorm_Fxy);

            CaptureBoard(5);
            nCode = m_ctrl.DoCalibration_v13(sCsv);
            Assert.NotEqual((int)CALIBRATION_ERR_CODE.RET_SUCCESS, nCode);
            Assert.NotEqual((int)CALIBRATION_ERR_CODE.RET_MODIFIED_SENSOR, nCode);
            Assert.Single(Directory.GetFiles(Path.Combine(m_ctrl.m_sSavePath, m_ctrl.m_sOriginResultDataFolder)));
        }

        [Fact]
        public void LogExportZipHoldsTheLogAndThePicturesThatOrganizeFilesPutAway()
        {
            string sSave = m_ctrl.m_sSavePath;
            using (Bitmap bmp = DrawBoard(320, 240, (x, y) => new PointF(60 + 20 * (float)x, 60 + 20 * (float)y)))
                bmp.Save(Path.Combine(sSave, "1_0.jpg"));
            // a picture over 300 KB, which the export compresses
            using (Bitmap bmp = new Bitmap(1000, 800))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                Random rnd = new Random(1);
                for (int y = 0; y < bmp.Height; y += 2)
                    for (int x = 0; x < bmp.Width; x += 2)
                        using (Brush br = new SolidBrush(Color.FromArgb(rnd.Next(256), rnd.Next(256), rnd.Next(256))))
                            g.FillRectangle(br, x, y, 2, 2);
                g.Flush();
                bmp.Save(Path.Combine(sSave, "1_1.jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);
            }
            Assert.True(new FileInfo(Path.Combine(sSave, "1_1.jpg")).Length > 300 * 1024);
            File.WriteAllText(Path.Combine(sSave, m_ctrl.m_sPoseFileName), m_ctrl.m_sTitle);
            File.WriteAllText(Path.Combine(sSave, "Calibration_Result_2024-01-02-03.04.05.txt"), "Fx: 1");
            m_ctrl.organizeFiles();
            Assert.Equal(3, Directory.GetFiles(Path.Combine(sSave, m_ctrl.m_sSaveCalibPic)).Length);
            Assert.Single(Directory.GetFiles(Path.Combine(sSave, m_ctrl.m_sSaveCalibResult)));
            Assert.Empty(Directory.GetFiles(sSave));
            // a file the system left among the pictures
            File.WriteAllText(Path.Combine(sSave, m_ctrl.m_sSaveCalibPic, "Thumbs.db"), "thumbnails");

            // the export takes the log that ResidentThread writes
            m_ctrl.FormatLine("ControlTests", "log export");
            waitFor(() => File.Exists(m_ctrl.m_sExceptionLogPath) && m_ctrl.m_QueueProcLog.IsEmpty, 5000);
            Assert.True(new ExportLogThread().ExportLog());

            string sZip = Directory.GetFiles(Path.Combine(sSave, "ExportLog"), "*.zip").Single();
            using (ZipArchive zip = ZipFile.OpenRead(sZip))
            {
                Assert.Subset(new HashSet<string>(zip.Entries.Select(e => e.Name)),
                    new HashSet<string> { "CalibrationLog.txt", "0.jpg", "1.jpg", "Calibration_Raw_Data.csv" });
                Assert.All(zip.Entries.Where(e => e.Name.EndsWith(".jpg")), e => Assert.InRange(e.Length, 1, 300 * 1024));
                using (var sr = new StreamReader(zip.Entries.Single(e => e.Name == "Calibration_Raw_Data.csv").Open()))
                    Assert.Equal(m_ctrl.m_sTitle, sr.ReadToEnd());
            }
        }

        [Fact]
        public void CheckPoseStableTellsAStillPoseFromAMovingOrTurningOne()
        {
            m_ctrl.m_dicPoseKeep[enTrackerType.Cam] = new Pose();
            m_ctrl.m_dicPoseKeep[enTrackerType.Chart] = new Pose();
            m_ctrl.m_poseChart = new strPose { dTx = 0.5, dTy = 0.2, dTz = 1.0, dRw = 1 };
            Func<int, double, double, bool> checkAt = (n, dMeterPerStep, dDegreePerStep) =>
            {
                bool bStable = false;
                for (int i = 0; i < n; i++)
                {
                    double dHalfAngle = dDegreePerStep * i * Math.PI / 360;
                    // the tracker jitters by a few tenths of a millimetre
                    m_ctrl.m_poseCam = new strPose { dTx = 1.0 + dMeterPerStep * i + 0.0003 * (i % 3), dTy = 0.3, dTz = 1.5, dRz = Math.Sin(dHalfAngle), dRw = Math.Cos(dHalfAngle) };
                    bStable = m_ctrl.checkPoseStable_KF();
                }
                return bStable;
            };
            Assert.True(checkAt(25, 0, 0));
            Assert.False(checkAt(20, 0.01, 0));
            m_ctrl.m_dicPoseKeep[enTrackerType.Cam] = new Pose();
            m_ctrl.m_dicPoseKeep[enTrackerType.Chart] = new Pose();
            Assert.False(checkAt(25, 0, 2));
        }

        #region Pictures
        /// <summary>
        /// A board of 10 x 7 squares (9 x 6 inner corners) on white; toPixel maps board coordinates
        /// in squares, inner corners at 0..8, 0..5, to the picture.
        /// </summary>
        internal static Bitmap DrawBoard(int nW, int nH, Func<double, double, PointF> toPixel)
        {
            Bitmap bmp = new Bitmap(nW, nH);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                g.SmoothingMode = SmoothingMode.AntiAlias;
                for (int i = -1; i < 9; i++)
                    for (int j = -1; j < 6; j++)
                        if ((i + j) % 2 == 0)
                            g.FillPolygon(Brushes.Black, new[] { toPixel(i, j), toPixel(i + 1, j), toPixel(i + 1, j + 1), toPixel(i, j + 1) });
            }
            return bmp;
        }

        /// <summary>
        /// Pictures of a still board from nPictures camera poses around it (a 1280 x 720 lens of
        /// 1000 px), each saved and recorded with the two trackers' poses through getPoseAndSave,
        /// as the capture does. The camera tracker holds the camera at a fixed offset, the board
        /// tracker the board.
        /// </summary>
        internal void CaptureBoard(int nPictures)
        {
            const double dSquare = 0.028, dF = 1000;
            double[,] aRotCamInTracker = Mul(RotZ(4), RotX(-3));
            double[] aCamInTracker = { 0.03, -0.08, 0.05 };
            double[] aBoardCenter = { 4 * dSquare, 2.5 * dSquare, 0 };
            for (int k = 0; k < nPictures; k++)
            {
                double[,] aRot = Mul(Mul(RotY(25 * Math.Sin(k * 0.7)), RotX(18 * Math.Cos(k * 1.1))), RotZ(10 * Math.Sin(k * 1.9)));
                double dDistance = 0.6 + 0.1 * Math.Sin(k * 0.5);
                double[] aCamera = Enumerable.Range(0, 3).Select(r => aBoardCenter[r] - dDistance * aRot[r, 2]).ToArray();
                Func<double, double, PointF> toPixel = (x, y) =>
                {
                    double[] aPt = Mul(Transpose(aRot), new[] { x * dSquare - aCamera[0], y * dSquare - aCamera[1], -aCamera[2] });
                    return new PointF((float)(dF * aPt[0] / aPt[2] + 640), (float)(dF * aPt[1] / aPt[2] + 360));
                };
                string sImage = Path.Combine(m_ctrl.m_sSavePath, (1 + k / 7) + "_" + (k % 7) + ".jpg");
                using (Bitmap bmp = DrawBoard(1280, 720, toPixel))
                    bmp.Save(sImage);

                double[,] aRotTracker = Mul(aRot, Transpose(aRotCamInTracker));
                double[] aTracker = Mul(aRotTracker, aCamInTracker).Select((d, r) => aCamera[r] - d).ToArray();
                m_ctrl.m_sReceiveMsg = "[{" + TrackerFields(0, aTracker, aRotTracker) + ",\"ts\":" + k + "},{"
                    + TrackerFields(1, new[] { -0.1, 0.13, -0.05 }, RotZ(0)) + "}]";
                Assert.True(m_ctrl.getPoseAndSave(1 + k / 7, k % 7, sImage));
            }
        }

        private static string TrackerFields(int nPortId, double[] aT, double[,] aRot)
        {
            // the quaternion of the rotation (w largest for the small turns used here)
            double dW = Math.Sqrt(1 + aRot[0, 0] + aRot[1, 1] + aRot[2, 2]) / 2;
            double[] aValue = { aT[0], aT[1], aT[2], (aRot[2, 1] - aRot[1, 2]) / (4 * dW), (aRot[0, 2] - aRot[2, 0]) / (4 * dW), (aRot[1, 0] - aRot[0, 1]) / (4 * dW), dW };
            string[] asKey = { "Tx", "Ty", "Tz", "Rx", "Ry", "Rz", "Rw" };
            // the pose is not last in a record: the parser keeps the record's closing brace on the last value
            return "\"PortId\":" + nPortId + "," + string.Join(",", asKey.Select((s, i) => "\"" + s + "\":" + aValue[i].ToString("F6", CultureInfo.InvariantCulture))) + ",\"function\":\"pose\"";
        }

        private static double[,] RotX(double dDeg) { double c = Math.Cos(dDeg * Math.PI / 180), s = Math.Sin(dDeg * Math.PI / 180); return new[,] { { 1, 0, 0 }, { 0, c, -s }, { 0, s, c } }; }
        private static double[,] RotY(double dDeg) { double c = Math.Cos(dDeg * Math.PI / 180), s = Math.Sin(dDeg * Math.PI / 180); return new[,] { { c, 0, s }, { 0, 1, 0 }, { -s, 0, c } }; }
        private static double[,] RotZ(double dDeg) { double c = Math.Cos(dDeg * Math.PI / 180), s = Math.Sin(dDeg * Math.PI / 180); return new[,] { { c, -s, 0 }, { s, c, 0 }, { 0, 0, 1 } }; }
        private static double[,] Transpose(double[,] a) { double[,] t = new double[3, 3]; for (int r = 0; r < 3; r++) for (int c = 0; c < 3; c++) t[r, c] = a[c, r]; return t; }
        private static double[] Mul(double[,] a, double[] v) { return Enumerable.Range(0, 3).Select(r => a[r, 0] * v[0] + a[r, 1] * v[1] + a[r, 2] * v[2]).ToArray(); }
        private static double[,] Mul(double[,] a, double[,] b) { double[,] m = new double[3, 3]; for (int r = 0; r < 3; r++) for (int c = 0; c < 3; c++) m[r, c] = a[r, 0] * b[0, c] + a[r, 1] * b[1, c] + a[r, 2] * b[2, c]; return m; }
        #endregion
    }
}
