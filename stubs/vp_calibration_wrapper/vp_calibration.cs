// Stand-in for the vendor calibration library vp_calibration_wrapper (class vp_calibration), which no
// registry serves. calibration() computes the lens and the camera-to-tracker transform from the CSV and
// the pictures that the capture writes, with OpenCvSharp4 (FindChessboardCorners, CalibrateCamera,
// SolvePnP, CalibrateHandEye); the camAxisTo* calls turn that transform into the axes and units that
// the target engine reads.
//
// Frames: the camera frame is OpenCV's (x right, y down, z forward); the tracker poses in the CSV are
// in the tracking system's right-handed frame with y up and z backwards (base-station tracking), in
// metres, quaternions w, x, y, z. "Transform_Cam_Tc" is the camera tracker's pose in the camera frame,
// 16 numbers row by row, in metres. Output lists are filled with Add (the caller empties them first),
// except the board's pose in its tracker's frame, whose lists the caller seeds and the result replaces.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using OpenCvSharp;

namespace vp_calibration_wrapper
{
    public class vp_calibration
    {
        /// <summary>
        /// Return codes. The numbers are the ones pgCalibFailed shows a text for: 1 check the file path,
        /// 2 data processing error, 3 gimbal lock (Rover not facing the camera), 4 board not clear or not
        /// whole in the pictures, 5 camera settings, 6 hardware setup, 14 trackers loose or base stations
        /// moved. RET_MODIFIED_SENSOR is a success whose focal length in mm used a sensor size fitted to
        /// the pictures' aspect ratio.
        /// </summary>
        public enum CALIBRATION_ERR_CODE
        {
            RET_SUCCESS = 0,
            RET_READ_FILE_FAIL = 1,
            RET_DATA_PROCESS_FAIL = 2,
            RET_GIMBAL_LOCK = 3,
            RET_CHESSBOARD_NOT_FOUND = 4,
            RET_CAMERA_SETTING_ERR = 5,
            RET_TRACKER_DATA_ERR = 6,
            RET_MODIFIED_SENSOR = 7,
            RET_TRACKER_MOVED = 14
        }

        // Fewest pictures with the board found: 4, and at least half of the pictures the capture takes.
        private const int m_nMinPictures = 4;
        // Above this RMS reprojection error (pixels) the pictures do not fit one lens: focus, zoom or
        // stabilisation changed during the capture.
        private const double m_dMaxReprojectionPx = 2.0;
        // The board is fixed to its tracker: its pose in that tracker's frame, computed from each picture,
        // may spread by no more than this (RMS), or the trackers or base stations moved.
        private const double m_dMaxBoardSpreadMeter = 0.05;
        private const double m_dMaxBoardSpreadDegree = 5.0;
        // |cos| of the middle Euler angle below this is a gimbal lock.
        private const double m_dGimbalLockCos = 0.02;

        #region Axes of the targets (rows: the target's axes in the source frame)
        private static readonly double[,] m_aUEFromTracker = { { 0, 0, -1 }, { 1, 0, 0 }, { 0, 1, 0 } };
        private static readonly double[,] m_aUEFromCamera = { { 0, 0, 1 }, { 1, 0, 0 }, { 0, -1, 0 } };
        // The .ulens file declares nodalOffsetCoordinateSystem "OpenCV": both frames with OpenCV's axes.
        private static readonly double[,] m_aOpenCVFromTracker = { { 1, 0, 0 }, { 0, -1, 0 }, { 0, 0, -1 } };
        private static readonly double[,] m_aOpenCVFromCamera = { { 1, 0, 0 }, { 0, 1, 0 }, { 0, 0, 1 } };
        // Aximmetry: left-handed, x right, y up, z forward.
        private static readonly double[,] m_aAximmetryFromTracker = { { 1, 0, 0 }, { 0, 1, 0 }, { 0, 0, -1 } };
        private static readonly double[,] m_aAximmetryFromCamera = { { 1, 0, 0 }, { 0, -1, 0 }, { 0, 0, 1 } };
        #endregion

        private class Shot
        {
            public string m_sImage;
            public double[,] m_aWorldCamTracker;
            public double[,] m_aWorldChartTracker;
            public Point2f[] m_aCorner;
        }

        /// <summary>
        /// Calibrates from the capture's CSV (header Time,ImageName, then the camera tracker's and the
        /// board tracker's Tx,Ty,Tz,Qw,Qx,Qy,Qz; the last row of each picture counts) and its pictures.
        /// ChessWidth x ChessHeight inner corners of ChessBoard_size metres. flag_modifyquat (an older
        /// tracker firmware) changes nothing here: quaternions are normalised in any case. num_trackerdata
        /// is the number of pictures the capture takes. A log goes into log_path.
        /// </summary>
        public int calibration(string csv_file, double Sensor_W_mm, double Sensor_H_mm, int ChessWidth, int ChessHeight, double ChessBoard_size,
            List<double> Rot_Tr_Chart_Degree_xyz_list, List<double> Trans_Tr_Chart_Meter_xyz_list, List<double> Image_Resolution_list,
            List<double> Norm_Fxy_list, List<double> Norm_Cxy_list, List<double> Distort_list, List<double> Transform_Cam_Tc_list,
            List<double> fov, List<double> f_mm, string log_path, bool flag_modifyquat, int num_trackerdata)
        {
            GtkOrder.BeforeOpenCv();
            StringBuilder sbLog = new StringBuilder();
            sbLog.AppendLine(string.Format(CultureInfo.InvariantCulture, "csv: {0}, sensor: {1} x {2} mm, board: {3} x {4} corners of {5} m, modify quat: {6}, pictures planned: {7}",
                csv_file, Sensor_W_mm, Sensor_H_mm, ChessWidth, ChessHeight, ChessBoard_size, flag_modifyquat, num_trackerdata));
            CALIBRATION_ERR_CODE enRet;
            try
            {
                enRet = Calibrate(csv_file, Sensor_W_mm, Sensor_H_mm, ChessWidth, ChessHeight, ChessBoard_size, Rot_Tr_Chart_Degree_xyz_list, Trans_Tr_Chart_Meter_xyz_list,
                    Image_Resolution_list, Norm_Fxy_list, Norm_Cxy_list, Distort_list, Transform_Cam_Tc_list, fov, f_mm, num_trackerdata, sbLog);
            }
            catch (Exception e)
            {
                sbLog.AppendLine(e.ToString());
                enRet = CALIBRATION_ERR_CODE.RET_DATA_PROCESS_FAIL;
            }
            sbLog.AppendLine("return: " + (int)enRet + " " + enRet);
            try
            {
                string sLogFile = Path.Combine(LocalPath(log_path), "vp_calibration_" + DateTime.Now.ToString("yyyy-MM-dd-HH.mm.ss") + ".log");
                File.WriteAllText(sLogFile, sbLog.ToString());
            }
            catch (Exception)
            {
                // The result does not depend on the log.
            }
            return (int)enRet;
        }

        private CALIBRATION_ERR_CODE Calibrate(string csv_file, double Sensor_W_mm, double Sensor_H_mm, int ChessWidth, int ChessHeight, double ChessBoard_size,
            List<double> Rot_Tr_Chart_Degree_xyz_list, List<double> Trans_Tr_Chart_Meter_xyz_list, List<double> Image_Resolution_list,
            List<double> Norm_Fxy_list, List<double> Norm_Cxy_list, List<double> Distort_list, List<double> Transform_Cam_Tc_list,
            List<double> fov, List<double> f_mm, int num_trackerdata, StringBuilder sbLog)
        {
            #region Read the CSV
            string sCsv = LocalPath(csv_file);
            if (!File.Exists(sCsv))
            {
                sbLog.AppendLine("CSV not found");
                return CALIBRATION_ERR_CODE.RET_READ_FILE_FAIL;
            }
            List<string[]> lsRow = File.ReadAllLines(sCsv).Where(s => s.Trim() != "").Select(s => s.Split(',')).ToList();
            if (lsRow.Count < 2 || lsRow[0].Length < 2 || lsRow[0][1].Trim() != "ImageName")
            {
                sbLog.AppendLine("CSV without header or rows");
                return CALIBRATION_ERR_CODE.RET_READ_FILE_FAIL;
            }
            // A retried position writes a new row for the same picture: its last row holds the pose
            // of the picture on disk.
            List<string[]> lsPictureRow = lsRow.Skip(1).GroupBy(asField => asField.Length > 1 ? asField[1].Trim() : "").Select(g => g.Last()).ToList();
            List<Shot> lsShot = new List<Shot>();
            foreach (string[] asField in lsPictureRow)
            {
                double[] aValue = new double[14];
                if (asField.Length < 16 || Enumerable.Range(0, 14).Any(i => !double.TryParse(asField[i + 2], NumberStyles.Float, CultureInfo.InvariantCulture, out aValue[i])))
                {
                    sbLog.AppendLine("tracker pose missing in row: " + string.Join(",", asField));
                    return CALIBRATION_ERR_CODE.RET_TRACKER_DATA_ERR;
                }
                Shot shot = new Shot { m_sImage = asField[1].Trim() };
                shot.m_aWorldCamTracker = PoseToMatrix(aValue, 0);
                shot.m_aWorldChartTracker = PoseToMatrix(aValue, 7);
                if (shot.m_aWorldCamTracker == null || shot.m_aWorldChartTracker == null)
                {
                    sbLog.AppendLine("tracker rotation of zero length in row: " + string.Join(",", asField));
                    return CALIBRATION_ERR_CODE.RET_TRACKER_DATA_ERR;
                }
                lsShot.Add(shot);
            }
            sbLog.AppendLine("pictures in CSV: " + lsShot.Count);
            #endregion

            #region Find the board in each picture
            OpenCvSharp.Size sizeImage = new OpenCvSharp.Size();
            foreach (Shot shot in lsShot)
            {
                string sImage = LocalPath(shot.m_sImage);
                if (!File.Exists(sImage))
                    sImage = Path.Combine(Path.GetDirectoryName(sCsv), Path.GetFileName(sImage));
                using (Mat matGray = ReadGray(sImage))
                {
                    if (matGray.Empty())
                    {
                        sbLog.AppendLine("cannot read picture " + shot.m_sImage);
                        return CALIBRATION_ERR_CODE.RET_READ_FILE_FAIL;
                    }
                    if (sizeImage.Width == 0)
                        sizeImage = matGray.Size();
                    else if (sizeImage != matGray.Size())
                    {
                        sbLog.AppendLine("picture size changed: " + shot.m_sImage + " " + matGray.Size() + " after " + sizeImage);
                        return CALIBRATION_ERR_CODE.RET_CAMERA_SETTING_ERR;
                    }
                    if (!Cv2.FindChessboardCorners(matGray, new OpenCvSharp.Size(ChessWidth, ChessHeight), out Point2f[] aCorner,
                        ChessboardFlags.AdaptiveThresh | ChessboardFlags.NormalizeImage))
                    {
                        sbLog.AppendLine("board not found: " + shot.m_sImage);
                        continue;
                    }
                    // The search window grows with the squares, up to OpenCV's usual 11 pixels.
                    int nHalfWindow = (int)Math.Max(2, Math.Min(11, aCorner[0].DistanceTo(aCorner[1]) / 4));
                    shot.m_aCorner = Cv2.CornerSubPix(matGray, aCorner, new OpenCvSharp.Size(nHalfWindow, nHalfWindow), new OpenCvSharp.Size(-1, -1),
                        new TermCriteria(CriteriaTypes.Eps | CriteriaTypes.MaxIter, 30, 0.01));
                }
            }
            List<Shot> lsUsable = lsShot.Where(shot => shot.m_aCorner != null).ToList();
            int nMinPictures = Math.Max(m_nMinPictures, num_trackerdata / 2);
            sbLog.AppendLine("pictures with the board: " + lsUsable.Count + " (at least " + nMinPictures + ")");
            if (lsUsable.Count < nMinPictures)
                return CALIBRATION_ERR_CODE.RET_CHESSBOARD_NOT_FOUND;
            #endregion

            #region Lens
            List<Point3f> lsBoard = new List<Point3f>();
            for (int nRow = 0; nRow < ChessHeight; nRow++)
                for (int nCol = 0; nCol < ChessWidth; nCol++)
                    lsBoard.Add(new Point3f((float)(nCol * ChessBoard_size), (float)(nRow * ChessBoard_size), 0));
            double[,] aCamera = new double[3, 3];
            double[] aDistort = new double[5];
            double dRms = Cv2.CalibrateCamera(lsUsable.Select(shot => lsBoard), lsUsable.Select(shot => shot.m_aCorner), sizeImage, aCamera, aDistort,
                out Vec3d[] aRvec, out Vec3d[] aTvec, CalibrationFlags.None);
            sbLog.AppendLine(string.Format(CultureInfo.InvariantCulture, "image {0} x {1}, fx {2}, fy {3}, cx {4}, cy {5}, distortion {6}, RMS {7} px",
                sizeImage.Width, sizeImage.Height, aCamera[0, 0], aCamera[1, 1], aCamera[0, 2], aCamera[1, 2], string.Join(" ", aDistort), dRms));
            if (dRms > m_dMaxReprojectionPx)
                return CALIBRATION_ERR_CODE.RET_CAMERA_SETTING_ERR;
            #endregion

            #region Camera to tracker (hand-eye: the board tracker is the base, the camera tracker the hand)
            List<double[,]> lsChartCam = new List<double[,]>();
            List<double[,]> lsCamBoard = new List<double[,]>();
            foreach (Shot shot in lsUsable)
            {
                double[] aRvecBoard = new double[3], aTvecBoard = new double[3];
                Cv2.SolvePnP(lsBoard, shot.m_aCorner, aCamera, aDistort, ref aRvecBoard, ref aTvecBoard);
                Cv2.Rodrigues(aRvecBoard, out double[,] aRotBoard, out double[,] aJacobian);
                lsCamBoard.Add(Compose(aRotBoard, aTvecBoard));
                lsChartCam.Add(Multiply(Invert(shot.m_aWorldChartTracker), shot.m_aWorldCamTracker));
            }
            double[,] aCamTrackerCamera;
            using (Mat matRot = new Mat())
            using (Mat matTrans = new Mat())
            {
                Cv2.CalibrateHandEye(lsChartCam.Select(a => Mat.FromArray(Rotation(a))), lsChartCam.Select(a => Mat.FromArray(Translation(a))),
                    lsCamBoard.Select(a => Mat.FromArray(Rotation(a))), lsCamBoard.Select(a => Mat.FromArray(Translation(a))), matRot, matTrans, HandEyeCalibrationMethod.PARK);
                double[,] aRot = new double[3, 3];
                for (int r = 0; r < 3; r++)
                    for (int c = 0; c < 3; c++)
                        aRot[r, c] = matRot.Get<double>(r, c);
                aCamTrackerCamera = Compose(aRot, new[] { matTrans.Get<double>(0, 0), matTrans.Get<double>(1, 0), matTrans.Get<double>(2, 0) });
            }
            double[,] aCameraCamTracker = Invert(aCamTrackerCamera);
            sbLog.AppendLine("Transform_Cam_Tc: " + string.Join(" ", aCameraCamTracker.Cast<double>().Select(d => d.ToString(CultureInfo.InvariantCulture))));

            // The board's pose in its tracker's frame, from each picture: the same for all when the
            // trackers stayed fixed.
            List<double[,]> lsChartBoard = lsChartCam.Select((a, i) => Multiply(Multiply(a, aCamTrackerCamera), lsCamBoard[i])).ToList();
            double[] aTransMean = Enumerable.Range(0, 3).Select(r => lsChartBoard.Average(a => a[r, 3])).ToArray();
            double[,] aRotMean = MeanRotation(lsChartBoard.Select(Rotation).ToList());
            double dSpreadMeter = Math.Sqrt(lsChartBoard.Average(a => Enumerable.Range(0, 3).Sum(r => Math.Pow(a[r, 3] - aTransMean[r], 2))));
            double dSpreadDegree = Math.Sqrt(lsChartBoard.Average(a => Math.Pow(AngleBetween(Rotation(a), aRotMean), 2)));
            sbLog.AppendLine(string.Format(CultureInfo.InvariantCulture, "board in its tracker: spread {0} m, {1} degree", dSpreadMeter, dSpreadDegree));
            if (dSpreadMeter > m_dMaxBoardSpreadMeter || dSpreadDegree > m_dMaxBoardSpreadDegree)
                return CALIBRATION_ERR_CODE.RET_TRACKER_MOVED;

            // Euler x, y, z with R = Rz * Ry * Rx: a Rover turned sideways puts y at 90 degrees.
            double dCosY = Math.Sqrt(aRotMean[0, 0] * aRotMean[0, 0] + aRotMean[1, 0] * aRotMean[1, 0]);
            if (dCosY < m_dGimbalLockCos)
                return CALIBRATION_ERR_CODE.RET_GIMBAL_LOCK;
            #endregion

            #region Results
            double dWidth = sizeImage.Width, dHeight = sizeImage.Height;
            Rot_Tr_Chart_Degree_xyz_list.Clear();
            Rot_Tr_Chart_Degree_xyz_list.AddRange(new[] { Math.Atan2(aRotMean[2, 1], aRotMean[2, 2]), Math.Atan2(-aRotMean[2, 0], dCosY), Math.Atan2(aRotMean[1, 0], aRotMean[0, 0]) }.Select(Degree));
            Trans_Tr_Chart_Meter_xyz_list.Clear();
            Trans_Tr_Chart_Meter_xyz_list.AddRange(aTransMean);
            Image_Resolution_list.AddRange(new[] { dWidth, dHeight });
            Norm_Fxy_list.AddRange(new[] { aCamera[0, 0] / dWidth, aCamera[1, 1] / dHeight });
            Norm_Cxy_list.AddRange(new[] { aCamera[0, 2] / dWidth, aCamera[1, 2] / dHeight });
            Distort_list.AddRange(aDistort);
            Transform_Cam_Tc_list.AddRange(aCameraCamTracker.Cast<double>());
            fov.AddRange(new[] { Degree(2 * Math.Atan(dWidth / (2 * aCamera[0, 0]))), Degree(2 * Math.Atan(dHeight / (2 * aCamera[1, 1]))) });

            CALIBRATION_ERR_CODE enRet = CALIBRATION_ERR_CODE.RET_SUCCESS;
            if (Sensor_W_mm > 0 && Sensor_H_mm > 0)
            {
                // The picture fills the sensor's width or its height, whichever its aspect ratio allows.
                double dSensorW = Math.Min(Sensor_W_mm, Sensor_H_mm * dWidth / dHeight);
                double dSensorH = dSensorW * dHeight / dWidth;
                if (Math.Abs(dSensorW - Sensor_W_mm) > 0.01 * Sensor_W_mm || Math.Abs(dSensorH - Sensor_H_mm) > 0.01 * Sensor_H_mm)
                {
                    sbLog.AppendLine(string.Format(CultureInfo.InvariantCulture, "sensor fitted to the pictures: {0} x {1} mm", dSensorW, dSensorH));
                    enRet = CALIBRATION_ERR_CODE.RET_MODIFIED_SENSOR;
                }
                f_mm.Add(aCamera[0, 0] * dSensorW / dWidth);
            }
            sbLog.AppendLine("fov: " + string.Join(" ", fov.Select(d => d.ToString(CultureInfo.InvariantCulture))) + ", f mm: " + string.Join(" ", f_mm.Select(d => d.ToString(CultureInfo.InvariantCulture))));
            return enRet;
            #endregion
        }

        #region Conversions for the engines
        /// <summary>The camera in its tracker's frame for Unreal Engine 4: yaw, pitch, roll in degrees; x, y, z in cm.</summary>
        public int camAxisToUE4(List<double> Transform_Cam_Tc, List<double> Rot_Tc_Cam_Euler_degree, List<double> Trans_Tc_Cam_cm, string log_path)
        {
            if (!CameraInTracker(Transform_Cam_Tc, m_aUEFromTracker, m_aUEFromCamera, out double[,] aRot, out double[] aTransCm))
                return (int)CALIBRATION_ERR_CODE.RET_DATA_PROCESS_FAIL;
            // Unreal's rotator: the x axis (forward) gives yaw and pitch, the y and z axes give roll.
            double dYaw = Math.Atan2(aRot[1, 0], aRot[0, 0]);
            double dPitch = Math.Atan2(aRot[2, 0], Math.Sqrt(aRot[0, 0] * aRot[0, 0] + aRot[1, 0] * aRot[1, 0]));
            double dRoll = Math.Atan2(-aRot[2, 1], aRot[2, 2]);
            Rot_Tc_Cam_Euler_degree.AddRange(new[] { dYaw, dPitch, dRoll }.Select(Degree));
            Trans_Tc_Cam_cm.AddRange(aTransCm);
            return 0;
        }

        /// <summary>The camera in its tracker's frame for the .ulens file of Unreal Engine 5.1 on: quaternion x, y, z, w; x, y, z in cm.</summary>
        public int camAxisToUE5(List<double> Transform_Cam_Tc, List<double> Quat_Tc_Cam, List<double> Trans_Tc_Cam_cm_UE5, string log_path)
        {
            return CameraInTrackerOpenCV(Transform_Cam_Tc, Quat_Tc_Cam, Trans_Tc_Cam_cm_UE5);
        }

        /// <summary>The same for the .ulens file of Unreal Engine 5.0, which reads the same nodal offset.</summary>
        public int camAxisToUE5_ExportxN(List<double> Transform_Cam_Tc, List<double> Quat_Tc_Cam, List<double> Trans_Tc_Cam_cm_UE5, string log_path)
        {
            return CameraInTrackerOpenCV(Transform_Cam_Tc, Quat_Tc_Cam, Trans_Tc_Cam_cm_UE5);
        }

        /// <summary>
        /// For Aximmetry: the horizontal field of view in degrees, the lens centre as its offset from the
        /// picture's centre in parts of the width and height (y up), and the camera in its tracker's frame
        /// as rotations about x, y, z in degrees (applied as y, then x, then z) and x, y, z in cm.
        /// </summary>
        public int camAxisToAximmetry(List<double> Norm_Fxy_list, List<double> Norm_Cxy_list, List<double> Transform_Cam_Tc_list, List<double> FoVX,
            List<double> AximmetryCxy_list, List<double> Rot_Tc_Cam_Euler_degree_list, List<double> Trans_Tc_Cam_cm_list, string log_path)
        {
            if (Norm_Fxy_list.Count < 1 || Norm_Fxy_list[0] <= 0 || Norm_Cxy_list.Count < 2
                || !CameraInTracker(Transform_Cam_Tc_list, m_aAximmetryFromTracker, m_aAximmetryFromCamera, out double[,] aRot, out double[] aTransCm))
                return (int)CALIBRATION_ERR_CODE.RET_DATA_PROCESS_FAIL;
            FoVX.Add(Degree(2 * Math.Atan(1 / (2 * Norm_Fxy_list[0]))));
            AximmetryCxy_list.AddRange(new[] { Norm_Cxy_list[0] - 0.5, 0.5 - Norm_Cxy_list[1] });
            double dPitch = Math.Asin(Math.Max(-1, Math.Min(1, -aRot[1, 2])));
            double dYaw = Math.Atan2(aRot[0, 2], aRot[2, 2]);
            double dRoll = Math.Atan2(aRot[1, 0], aRot[1, 1]);
            Rot_Tc_Cam_Euler_degree_list.AddRange(new[] { dPitch, dYaw, dRoll }.Select(Degree));
            Trans_Tc_Cam_cm_list.AddRange(aTransCm);
            return 0;
        }

        private int CameraInTrackerOpenCV(List<double> Transform_Cam_Tc, List<double> Quat_Tc_Cam, List<double> Trans_Tc_Cam_cm)
        {
            if (!CameraInTracker(Transform_Cam_Tc, m_aOpenCVFromTracker, m_aOpenCVFromCamera, out double[,] aRot, out double[] aTransCm))
                return (int)CALIBRATION_ERR_CODE.RET_DATA_PROCESS_FAIL;
            Quat_Tc_Cam.AddRange(RotationToQuaternion(aRot));
            Trans_Tc_Cam_cm.AddRange(aTransCm);
            return 0;
        }

        /// <summary>
        /// Inverts the 4x4 Transform_Cam_Tc (the tracker in the camera frame) into the camera in the
        /// tracker's frame, with both frames turned to the target's axes and the translation in cm.
        /// False when the list is not a rigid transform.
        /// </summary>
        private static bool CameraInTracker(List<double> lsTransform, double[,] aTargetFromTracker, double[,] aTargetFromCamera, out double[,] aRot, out double[] aTransCm)
        {
            aRot = null;
            aTransCm = null;
            if (lsTransform == null || lsTransform.Count != 16)
                return false;
            double[,] aCameraTracker = new double[4, 4];
            for (int i = 0; i < 16; i++)
                aCameraTracker[i / 4, i % 4] = lsTransform[i];
            double[,] aRotCT = Rotation(aCameraTracker);
            double[,] aCheck = Multiply(Transpose(aRotCT), aRotCT);
            for (int r = 0; r < 3; r++)
                for (int c = 0; c < 3; c++)
                    if (Math.Abs(aCheck[r, c] - (r == c ? 1 : 0)) > 1e-3)
                        return false;
            double[,] aTrackerCamera = Invert(aCameraTracker);
            aRot = Multiply(Multiply(aTargetFromTracker, Rotation(aTrackerCamera)), Transpose(aTargetFromCamera));
            double[] aTrans = Translation(aTrackerCamera).Cast<double>().ToArray();
            aTransCm = Enumerable.Range(0, 3).Select(r => 100 * Enumerable.Range(0, 3).Sum(c => aTargetFromTracker[r, c] * aTrans[c])).ToArray();
            return true;
        }
        #endregion

        /// <summary>The path with the Windows separators the callers write turned into this system's.</summary>
        private static string LocalPath(string sPath)
        {
            return Path.DirectorySeparatorChar == '\\' ? sPath : sPath.Replace('\\', Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// The picture as an 8-bit grey matrix, empty when it cannot be read. It is read with System.Drawing:
        /// under Mono, OpenCV's own JPEG reader binds to the system libjpeg of another version and fails.
        /// </summary>
        private static Mat ReadGray(string sImage)
        {
            if (!File.Exists(sImage))
                return new Mat();
            try
            {
                using (Bitmap bmp = new Bitmap(sImage))
                    return BitmapMat.ReadBgra(bmp, matBgra => matBgra.CvtColor(ColorConversionCodes.BGRA2GRAY));
            }
            catch (ArgumentException)
            {
                // Not a picture: an empty matrix.
                return new Mat();
            }
        }

        #region Small matrix helpers (4x4 rigid transforms, 3x3 rotations)
        private static double Degree(double dRadian)
        {
            return dRadian * 180 / Math.PI;
        }

        /// <summary>Tx, Ty, Tz, Qw, Qx, Qy, Qz from aValue[nStart] as a 4x4 transform; null for a zero quaternion.</summary>
        private static double[,] PoseToMatrix(double[] aValue, int nStart)
        {
            double[,] aRot = QuaternionToRotation(aValue[nStart + 3], aValue[nStart + 4], aValue[nStart + 5], aValue[nStart + 6]);
            return aRot == null ? null : Compose(aRot, new[] { aValue[nStart], aValue[nStart + 1], aValue[nStart + 2] });
        }

        /// <summary>The rotation of the quaternion w, x, y, z, normalised first; null for a zero quaternion.</summary>
        private static double[,] QuaternionToRotation(double w, double x, double y, double z)
        {
            double dNorm = Math.Sqrt(w * w + x * x + y * y + z * z);
            if (dNorm < 1e-9)
                return null;
            w /= dNorm; x /= dNorm; y /= dNorm; z /= dNorm;
            double[,] aRot =
            {
                { 1 - 2 * (y * y + z * z), 2 * (x * y - z * w), 2 * (x * z + y * w) },
                { 2 * (x * y + z * w), 1 - 2 * (x * x + z * z), 2 * (y * z - x * w) },
                { 2 * (x * z - y * w), 2 * (y * z + x * w), 1 - 2 * (x * x + y * y) }
            };
            return aRot;
        }

        /// <summary>x, y, z, w of a rotation matrix.</summary>
        private static double[] RotationToQuaternion(double[,] r)
        {
            double w, x, y, z;
            double dTrace = r[0, 0] + r[1, 1] + r[2, 2];
            if (dTrace > 0)
            {
                double s = 2 * Math.Sqrt(dTrace + 1);
                w = s / 4; x = (r[2, 1] - r[1, 2]) / s; y = (r[0, 2] - r[2, 0]) / s; z = (r[1, 0] - r[0, 1]) / s;
            }
            else if (r[0, 0] > r[1, 1] && r[0, 0] > r[2, 2])
            {
                double s = 2 * Math.Sqrt(1 + r[0, 0] - r[1, 1] - r[2, 2]);
                w = (r[2, 1] - r[1, 2]) / s; x = s / 4; y = (r[0, 1] + r[1, 0]) / s; z = (r[0, 2] + r[2, 0]) / s;
            }
            else if (r[1, 1] > r[2, 2])
            {
                double s = 2 * Math.Sqrt(1 + r[1, 1] - r[0, 0] - r[2, 2]);
                w = (r[0, 2] - r[2, 0]) / s; x = (r[0, 1] + r[1, 0]) / s; y = s / 4; z = (r[1, 2] + r[2, 1]) / s;
            }
            else
            {
                double s = 2 * Math.Sqrt(1 + r[2, 2] - r[0, 0] - r[1, 1]);
                w = (r[1, 0] - r[0, 1]) / s; x = (r[0, 2] + r[2, 0]) / s; y = (r[1, 2] + r[2, 1]) / s; z = s / 4;
            }
            return new[] { x, y, z, w };
        }

        /// <summary>The mean of rotations: their quaternions, turned to one side and averaged.</summary>
        private static double[,] MeanRotation(List<double[,]> lsRot)
        {
            double[] aFirst = RotationToQuaternion(lsRot[0]);
            double[] aSum = new double[4];
            foreach (double[,] aRot in lsRot)
            {
                double[] q = RotationToQuaternion(aRot);
                double dSign = Enumerable.Range(0, 4).Sum(i => q[i] * aFirst[i]) < 0 ? -1 : 1;
                for (int i = 0; i < 4; i++)
                    aSum[i] += dSign * q[i];
            }
            return QuaternionToRotation(aSum[3], aSum[0], aSum[1], aSum[2]);
        }

        private static double AngleBetween(double[,] aRotA, double[,] aRotB)
        {
            double[,] aDiff = Multiply(Transpose(aRotA), aRotB);
            return Degree(Math.Acos(Math.Max(-1, Math.Min(1, (aDiff[0, 0] + aDiff[1, 1] + aDiff[2, 2] - 1) / 2))));
        }

        private static double[,] Compose(double[,] aRot, double[] aTrans)
        {
            double[,] aResult = new double[4, 4];
            for (int r = 0; r < 3; r++)
            {
                for (int c = 0; c < 3; c++)
                    aResult[r, c] = aRot[r, c];
                aResult[r, 3] = aTrans[r];
            }
            aResult[3, 3] = 1;
            return aResult;
        }

        private static double[,] Rotation(double[,] aTransform)
        {
            double[,] aRot = new double[3, 3];
            for (int r = 0; r < 3; r++)
                for (int c = 0; c < 3; c++)
                    aRot[r, c] = aTransform[r, c];
            return aRot;
        }

        /// <summary>The translation as a 3x1 column.</summary>
        private static double[,] Translation(double[,] aTransform)
        {
            return new double[,] { { aTransform[0, 3] }, { aTransform[1, 3] }, { aTransform[2, 3] } };
        }

        private static double[,] Transpose(double[,] aRot)
        {
            double[,] aResult = new double[3, 3];
            for (int r = 0; r < 3; r++)
                for (int c = 0; c < 3; c++)
                    aResult[r, c] = aRot[c, r];
            return aResult;
        }

        /// <summary>The product of two square matrices of one size (3x3 rotations or 4x4 transforms).</summary>
        private static double[,] Multiply(double[,] a, double[,] b)
        {
            int nSize = a.GetLength(0);
            double[,] aResult = new double[nSize, nSize];
            for (int r = 0; r < nSize; r++)
                for (int c = 0; c < nSize; c++)
                    for (int k = 0; k < nSize; k++)
                        aResult[r, c] += a[r, k] * b[k, c];
            return aResult;
        }

        /// <summary>The inverse of a rigid transform: R transposed, -R^T t.</summary>
        private static double[,] Invert(double[,] aTransform)
        {
            double[,] aRotT = Transpose(Rotation(aTransform));
            double[] aTrans = Enumerable.Range(0, 3).Select(r => -Enumerable.Range(0, 3).Sum(c => aRotT[r, c] * aTransform[c, 3])).ToArray();
            return Compose(aRotT, aTrans);
        }
        #endregion
    }
}
