/*
 * Holds the shared state of the calibration tool and the helpers around it. The constructor starts
 * the resident worker and seeds the camera and chart poses and the sensor-size table. The
 * calibration entry feeds the captured pose CSV and the chessboard settings to the native
 * calibration wrapper. The chessboard-corner helpers work on a 640x480 copy of the frame and scale
 * their results back to display pixels. Each worker thread has a start/abort pair: the start
 * method aborts any running thread of its kind, sets the observer handle, queues commands and
 * starts a new one, and the abort method stops it and clears the field. Several methods read
 * settings back through Program.m_ctrl rather than this, so the display resolution, chessboard
 * size and sensor size must be set before the methods that divide by or index with them run.
 */
using AForge.Video.DirectShow;
using Emgu.CV;
using Emgu.CV.Structure;
using Emgu.CV.Util;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using CsMod;
using VPTool.Properties;
using static vp_calibration_wrapper.vp_calibration;

namespace VPTool
{
    public partial class Control
    {
        #region "Constructor and variable definition"
        public Control()
        {
            System.Version version = Assembly.GetExecutingAssembly().GetName().Version;
            m_sVersion = version.ToString();
            // The log queue is created here, ahead of the first FormatLine call, so it exists
            // before anything is logged.
            m_QueueProcLog = new ConcurrentQueue<string>();
            FormatLine(m_sTAG, "Welcome to Calibration Tool----------" + m_sVersion);

            // The resident worker is started once per Control and is not one of the threads that
            // the start/abort pairs below replace.
            m_threadResidentThread = new ResidentThread();
            m_threadResidentThread.start();

            // Seeds m_dicPoseKeep with one Pose for Cam and one for Chart; the dictionary is still
            // empty at this point, so both TryAdd calls succeed.
            Pose poseCam = new Pose();
            m_dicPoseKeep.TryAdd(enTrackerType.Cam, poseCam);
            Pose poseChart = new Pose();
            m_dicPoseKeep.TryAdd(enTrackerType.Chart, poseChart);

            // Builds the sensor-size table that DicSnsrSize exposes; initSnsrDic must run before
            // DicSnsrSize is read.
            m_clsSnsrSize = new clsInitSensorSize();
            m_clsSnsrSize.initSnsrDic();
        }

        private clsInitSensorSize m_clsSnsrSize;
        /// <summary>
        /// Returns the dictionary object held inside m_clsSnsrSize, not a copy, so changes made
        /// through this property reach that table.
        /// </summary>
        public Dictionary<EnumSensorSize, strSnsrSize> DicSnsrSize { get { return m_clsSnsrSize.m_dicSnsrSize; } }

        /// <summary>
        /// Worker thread slots; each start method below replaces its slot, and each abort method
        /// sets it back to null.
        /// </summary>
        protected ExportLogThread m_threadExportLog = null;
        protected CaliThread m_threadCalibration = null;
        protected OnlineUpdateThread m_threadDownloadMSI = null;
        public CptChessBoardThread m_threadCptChBrd = null;
        public QuaveRoSavePoseThread m_threadQuaveRoSavePose = null;
        public ResidentThread m_threadResidentThread = null;
        public FindChessboardCornersThread m_threadFindChessboardCorners = null;

        /// <summary>
        /// Built from the application base directory, while the save, ini and download paths below
        /// use the process working directory, so the two can point to different folders when the
        /// tool is launched from another directory.
        /// </summary>
        public readonly string m_sProgramExePath = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "CalibrationTool.exe");
        public string m_sPoseFileName = "Calibration_Raw_Data.csv";
        /// <summary>
        /// Root folder for output; DoCalibration_v13 creates its m_sLibLogFolder subfolder here
        /// when it is missing.
        /// </summary>
        public string m_sSavePath = Directory.GetCurrentDirectory() + @"\Calibration";
        public string m_sOriginResultDataFolder = "OriginData";
        public string m_sLibLogFolder = "Log";

        public System.Drawing.Bitmap m_bmpDWScale;
        public System.Drawing.Bitmap m_bmpSave;

        public int m_nBoxWLen = 0;
        public int m_nBoxHLen = 0;
        public string m_sReceiveMsg;
        /// <summary>
        /// CSV header with 16 columns: time and image name, then seven values for tracker C and
        /// seven for tracker R, each as three translations followed by a quaternion in w, x, y, z
        /// order.
        /// </summary>
        public string m_sTitle = "Time,ImageName,TrackerC_Tx,TrackerC_Ty,TrackerC_Tz,TrackerC_Qw,TrackerC_Qx,TrackerC_Qy,TrackerC_Qz,TrackerR_Tx,TrackerR_Ty,TrackerR_Tz,TrackerR_Qw,TrackerR_Qx,TrackerR_Qy,TrackerR_Qz";
        /// <summary>
        /// Seven-column header: time, three translations and three Euler angles, listed in the
        /// order roll, yaw, pitch.
        /// </summary>
        public string m_sQuaveRoTitle = "Time, TrackerC_Tx, TrackerC_Ty, TrackerC_Tz, roll, yaw, pitch";
        public string m_sTrackerSerial;

        /// <summary>
        /// Inner-corner counts of the chessboard. IsFullfillBox and the second
        /// FindChessboardCorners overload index the corner list as rows of m_nChessRow points, so
        /// the default 9x6 board gives 54 corners with 9 in each row.
        /// </summary>
        public int m_nChessRow = 9;
        public int m_nChessCol = 6;
        public int m_nMaxPixelVal = 0;
        public int m_nMinPixelVal = 10000;
        public int m_nCntBlurTotal = 0;
        public int m_ConstMaxLines = 10000;
        public int m_nCamResolutionW = 0;
        public int m_nCamResolutionH = 0;
        public int m_nDisplayResolutionW = 0;
        public int m_nDisplayResolutionH = 0;
        public int m_nNowX = 0;
        public int m_nNowY = 0;
        public int m_nCurStep = -1;
        public int m_nPort = 5500;
        public int m_nSwitch = -1;
        public int m_nPbClientSizeW = 0;
        public int m_nPbClientSizeH = 0;
        /// <summary>
        /// Size of the downscaled frame used for corner work; the two coordinate helpers convert
        /// between it and m_nDisplayResolutionW/H. The second FindChessboardCorners overload uses a
        /// fixed 640 and 480, which match these defaults.
        /// </summary>
        public int m_nWDownScale = 640;
        public int m_nHDownScale = 480;
        public int m_nCalibErr = 0;
        public int m_nDownloadProgress = 0;
        public int m_nDownloadFileSize = 0;
        public int m_nCalibrationErrCode = 0;
        public int m_nChkClarity = -1;
        public long m_lnCalibrationInitObj;
        /// <summary>
        /// Fraction of the inset downscaled frame that the board's area must cover for
        /// IsFullfillBox to return true.
        /// </summary>
        public double m_dFulFillThreshold = 0.4;
        public double m_dBlurThresh = 0.2;
        public double m_dAvgBlurTotal = 0;
        public double m_dStdDeviation = 0;

        public double m_dFocusEncoder = 0;
        public double m_dZoomEncoder = 0;
        public double m_dIrisEncoder = 0;
        public double m_dReadMaxFocusEncoder = 1;
        public double m_dReadMaxZoomEncoder = 1;
        public double m_dPoseTime = 0;

        public double m_dChessBoard_size = 0.028;

        /// <summary>
        /// Three x, y, z values each for the chart offset and rotation, handed to the calibration
        /// wrapper together with the result lists.
        /// </summary>
        public List<double> m_lsTrans_Tr_Chart_Meter_xyz_list = new List<double> { 0.102000198, -0.13021118, 0.04885
                                                                            };
        public List<double> m_lsRot_Tr_Chart_Degree_xyz_list = new List<double> {
                                                                                            0,
                                                                                            0,
                                                                                            0
                                                                          };
        public List<double> m_lsRot_Cam_Tc_Euler_list_showResult = new List<double>();
        public List<double> m_lsRot_Cam_Tc_Euler_list_other = new List<double>();
        public List<double> m_lsTrans_Cam_Tc_list_showResult = new List<double>();
        public List<double> m_lsTrans_Cam_Tc_list_other = new List<double>();
        public List<double> m_lsTransform_Cam_Tc_before = new List<double>();
        public List<double> m_lsNorm_Fxy = new List<double>();
        public List<double> m_lsNorm_Cxy = new List<double>();
        public List<double> m_lsDistort = new List<double>();
        public List<double> m_lsMean = new List<double>();
        public List<float> m_lsclrNum = new List<float>();
        public List<double> m_lsRot_Cam_Tc_Quta_list = new List<double>();
        public List<double> m_lsImage_Resolution_list = new List<double>();
        public List<double> m_lsFovHV = new List<double>();

        /// <summary>
        /// Sensor width and height, with -1 meaning not yet chosen. DoCalibration_v13 passes index
        /// 0 and index 1 straight to the wrapper, so both must be set first.
        /// </summary>
        public List<double> m_lsSensorSizeWH = new List<double> { -1, -1 };
        public List<double> m_lsF_mm = new List<double>();
        public List<System.Drawing.Point> m_lsBoxPt1;
        public List<System.Drawing.Point> m_lsBoxPt2;
        public List<System.Drawing.Point> m_lsBoxPt3;
        public List<string> m_lssAddExtractLensCR = new List<string>();

        public List<byte[]> m_lsAJAImageBuffer = new List<byte[]>();

        public strPose m_poseCam;
        public strPose m_poseCamLast;
        public strPose m_poseChart;
        public strPose m_poseChartLast;

        public strOKZone m_strZone = new strOKZone();
        public strOKZone m_strEnlargeZone = new strOKZone();

        public enErrorFailed m_enErrorState = enErrorFailed.None;
        public enPortId m_enCurrentPortId = enPortId.Port01;
        public enPortId m_enLastPortId = enPortId.Port01;
        public enEncoderErrTy m_enEncoderErr = enEncoderErrTy.None;

        /// <summary>
        /// Literal JSON fragments of the form "PortId":n for ports 0, 1 and 2, with the quotes kept
        /// verbatim.
        /// </summary>
        public readonly string m_sPortId0 = "\"PortId\":0";
        public readonly string m_sPortId1 = "\"PortId\":1";
        public readonly string m_sPortId2 = "\"PortId\":2";
        public string m_sConnIP = "";
        /// <summary>
        /// Settings file in the working directory; the kernel32 profile-string functions declared
        /// further down take a section name, a key and a file path such as this one.
        /// </summary>
        public string m_sIniPath = Directory.GetCurrentDirectory() + "\\sys.ini";
        public string m_sExceptionLogPath = System.AppDomain.CurrentDomain.BaseDirectory + "CalibrationLog.txt";
        public string m_sDownloadMSIPath = Directory.GetCurrentDirectory() + @"\Calibration Tool Installer";
        public string m_sExportLog = "\\ExportLog";
        public string m_sDownloadMSIUrl = "https://www.vendor.example/mars/cct";
        public string m_sDownloadVersionJsonUrl = "https://dl.vendor.example/VP/CalibrationTool/version.json";
        public string m_sDownloadVersionJsonPath = Directory.GetCurrentDirectory() + "\\version.json";
        public string m_sExportLensFilePath = Directory.GetCurrentDirectory() + "\\Calibration";
        public string m_sExportLensFileName = "Untitled";
        public string m_sCaliResult;
        public string m_sSection = "CalibrationTool";
        public string m_sQuaveRoFile = "TrackerPose.csv";
        public string m_sErrMsg = "";
        public string m_sVersion = "0.1.0.0";
        public string m_sPriVersion = "0.0.0.0";
        public string m_sCloudVersion = "";
        public string m_sSaveCalibLog = "Log";
        public string m_sSaveCalibPic = "Picture";
        public string m_sSaveCalibResult = "Result";
        private string m_sChkRepeatLog = "";
        public string m_sSelectedLensFiles = "";
        public string m_sSelectedDupliEncoder = "";
        public string m_sSelectedFocusMapping = "";
        public readonly string m_sOriginResultTitle = "Calibration_Origin_result_";
        public string m_sSelectFilePathFromHistory = "";
        public readonly string m_sUEOriginCurve = "OriginCurve";
        /// <summary>
        /// Native library name shared by every calibration DllImport below; the runtime resolves it
        /// to the platform's library file when the first such call is made.
        /// </summary>
        const string sCalibrationDll = "VTN_CamTrackCalib_InterfaceCS";
        /// <summary>
        /// Direct Cdecl binding to the library's Calibration entry. DoCalibration_v13 calls
        /// m_vp_calib_obj.calibration instead, with the same argument order: sensor size,
        /// chessboard width and height, square size, the lists, a log folder, a flag and the
        /// tracker-data count.
        /// </summary>
        [DllImport(sCalibrationDll, EntryPoint = "Calibration", CallingConvention = CallingConvention.Cdecl)]
        static extern int Calibration(
         string /*const char **/ csv_file,
         double Sensor_W_mm,
         double Sensor_H_mm,
         int ChessWidth,
         int ChessHeight,
         double ChessBoard_size,
         List<double> /*output*/ Rot_Tr_Chart_Degree_xyz_list,
         List<double> /*output*/ Trans_Tr_Chart_Meter_xyz_list,
         List<double> /*output*/ Image_Resolution_list,
         List<double> /*output*/ Norm_Fxy_list,
         List<double> /*output*/ Norm_Cxy_list,
         List<double> /*output*/ Distort_list,
         List<double> /*output*/ Transform_Cam_Tc_list,
         List<double> /*output*/ fov,
         List<double> /*output*/ f_mm,
         string /*const char * */ log_path, bool flag_modifyquat, int num_trackerdata);
        /// <summary>
        /// Runs one calibration over csv_file and returns the wrapper's error code. Any code other
        /// than RET_SUCCESS or RET_MODIFIED_SENSOR is logged and returned at once, with the output
        /// lists left as the wrapper filled them and no result files written.
        /// </summary>
        public int DoCalibration_v13(string csv_file)
        {
            // Log folder for the native side; for example, with m_sSavePath at <cwd>\Calibration
            // this becomes <cwd>\Calibration\Log, created when missing.
            string wantSaveIniFilePath = string.Format(@"{0}\{1}", m_sSavePath, m_sLibLogFolder);
            if (!System.IO.Directory.Exists(wantSaveIniFilePath))
                System.IO.Directory.CreateDirectory(wantSaveIniFilePath);
            // Clears the lists that the wrapper fills, so each run starts from empty ones and no
            // values from an earlier run mix in; the chart rotation and translation lists are left
            // as they are.
            m_lsNorm_Fxy.Clear();
            m_lsNorm_Cxy.Clear();
            m_lsDistort.Clear();
            m_lsTransform_Cam_Tc_before.Clear();
            m_lsImage_Resolution_list.Clear();
            m_lsFovHV.Clear();
            m_lsF_mm.Clear();

            // Total number of tracker samples, the sum of the three capture groups; with the
            // default {6, 7, 7} this is 20.
            var nSumOfDivided = m_nAryCptDivided.Sum();
            FormatLine("nTrackerData:", nSumOfDivided.ToString());
            // Chessboard width is passed as m_nChessCol and height as m_nChessRow, so with the
            // defaults the board goes in as 6 by 9 corners; m_bConnectToOldMars fills the boolean
            // flag argument.
            m_nCalibrationErrCode = m_vp_calib_obj.calibration(
                  csv_file,
                  m_lsSensorSizeWH[0],
                  m_lsSensorSizeWH[1],
                  m_nChessCol,
                  m_nChessRow,
                  0.028,
                  this.m_lsRot_Tr_Chart_Degree_xyz_list,
                  this.m_lsTrans_Tr_Chart_Meter_xyz_list,
                  this.m_lsImage_Resolution_list,
                  this.m_lsNorm_Fxy,
                  this.m_lsNorm_Cxy,
                  this.m_lsDistort,
                  this.m_lsTransform_Cam_Tc_before,
                  this.m_lsFovHV,
                  this.m_lsF_mm,
                  wantSaveIniFilePath,
                  m_bConnectToOldMars,
                  nSumOfDivided);

            // RET_MODIFIED_SENSOR is accepted as a usable result alongside RET_SUCCESS; both
            // continue to the encoder and file steps.
            if (m_nCalibrationErrCode != (int)CALIBRATION_ERR_CODE.RET_SUCCESS &&
                m_nCalibrationErrCode != (int)CALIBRATION_ERR_CODE.RET_MODIFIED_SENSOR)
            {
                FormatLine("DoCalibration_v13", "Calibration failed--- error code:" + m_nCalibrationErrCode.ToString());
                return m_nCalibrationErrCode;
            }

            // The zoom and focus encoder values are taken from the current camera pose only when
            // its presence flag is set; otherwise 0 is stored instead of keeping the previous
            // run's value.
            if (Program.m_ctrl.m_poseCam.bEnZ)
                m_dZoomEncoder = Program.m_ctrl.m_poseCam.dEnZ;
            else
                m_dZoomEncoder = 0;

            if (Program.m_ctrl.m_poseCam.bEnF)
                m_dFocusEncoder = Program.m_ctrl.m_poseCam.dEnF;
            else
                m_dFocusEncoder = 0;

            // Both result writers run only after a usable calibration code.
            writeResultJson_OriginData();
            writeResultTxt_UE4();
            return m_nCalibrationErrCode;
        }

        /// <summary>
        /// Native converters that take the calibrated camera-to-tracker transform
        /// (Transform_Cam_Tc) and write into the lists passed after it, logging to log_path.
        /// </summary>
        [DllImport(sCalibrationDll, EntryPoint = "camAxisToUE4", CallingConvention = CallingConvention.Cdecl)]
        static extern int camAxisToUE4(
            List<double> Transform_Cam_Tc,
            List<double> Rot_Tc_Cam_Euler_degree,
            List<double> Trans_Tc_Cam_cm,
            string log_path);

        [DllImport(sCalibrationDll, EntryPoint = "camAxisToUE5", CallingConvention = CallingConvention.Cdecl)]
        static extern int camAxisToUE5(
            List<double> Transform_Cam_Tc,
            List<double> Quat_Tc_Cam,
            List<double> Trans_Tc_Cam_cm_UE5,
            string log_path);

        [DllImport(sCalibrationDll, EntryPoint = "camAxisToUE5_ExportxN", CallingConvention = CallingConvention.Cdecl)]
        static extern int camAxisToUE5_ExportxN(
            List<double> Transform_Cam_Tc,
            List<double> Quat_Tc_Cam,
            List<double> Trans_Tc_Cam_cm_UE5,
            string log_path);

        /// <summary>
        /// Takes the normalized focal and principal-point lists together with the transform, and
        /// fills the field of view, principal point, rotation and translation lists.
        /// </summary>
        [DllImport(sCalibrationDll, EntryPoint = "camAxisToAximmetry", CallingConvention = CallingConvention.Cdecl)]
        static extern int camAxisToAximmetry(
            List<double> Norm_Fxy_list,
            List<double> Norm_Cxy_list,
            List<double> Transform_Cam_Tc_list,
            List<double> FoVX,
            List<double> AximmetryCxy_list,
            List<double> Rot_Tc_Cam_Euler_degree_list,
            List<double> Trans_Tc_Cam_cm_list,
            string log_path);

        public bool m_bOfficialUI = true;
        public bool m_bFoundChessPoint = false;
        public bool m_bUseDefaultVal = false;
        public bool m_bShowRotateHint = true;
        public bool m_bHasUpdated = false;
        public bool m_bFoundNewVer = false;
        public bool m_bErrHintChanged = false;
        public bool m_bDrawing = false;
        public bool m_bLocaRotaStable = false;
        public bool m_bChkDistance = false;
        public bool m_bPreChkBox = false;
        public bool m_bChkPicStable = false;
        public bool m_bIsFullfillBox = false;
        public bool m_bChkImgQuality = false;
        public bool m_bResetImgThread = true;
        public bool m_bTrackerStatusChanged = false;
        public bool m_bMultiLensMode = false;
        public bool m_bAddFromHistory = false;
        public bool m_bConnectToOldMars = false;
        public bool m_bSentToOldMars = false;
        public bool m_bExportFromHistory = false;

        #region "Events"
        /// <summary>
        /// Thread-safe queue of log lines; it is assigned in the constructor and stays null until
        /// then.
        /// </summary>
        public ConcurrentQueue<string> m_QueueProcLog;
        #endregion

        #region "Functions"
        #region Dictionary
        /// <summary>
        /// Calibration results keyed by string, and a focus mapping from one double to another.
        /// Both are concurrent dictionaries, so several threads can add to them without a separate
        /// lock.
        /// </summary>
        public ConcurrentDictionary<string, CalibrationResult> m_dicCR = new ConcurrentDictionary<string, CalibrationResult>();
        public ConcurrentDictionary<double, double> m_dicFocusMappingTbl = new ConcurrentDictionary<double, double>();
        /// <summary>
        /// Managed calibration wrapper that DoCalibration_v13 calls; this one instance serves every
        /// run.
        /// </summary>
        public vp_calibration_wrapper.vp_calibration m_vp_calib_obj = new vp_calibration_wrapper.vp_calibration();
        #endregion

        /// <summary>
        /// To check whether get the number of corners from the table
        /// </summary>
        /// <param name="bmpInput"></param>
        /// <param name="cornerPoints"></param>
        /// <param name="nChessCol"></param>
        /// <param name="nChessRow"></param>
        /// <returns></returns>
        public VectorOfPoint m_cornerPoints = new VectorOfPoint();
        public VectorOfPoint m_lastCornerPoints = new VectorOfPoint();
        /// <summary>
        /// Detects the inner corners at the input's full size into the caller's cornerPoints, using
        /// adaptive thresholding and image normalization. The pattern size is nChessCol by
        /// nChessRow as passed. Any exception, such as one from the bitmap conversion, yields false
        /// instead of propagating.
        /// </summary>
        public bool FindChessboardCorners(System.Drawing.Bitmap bmpInput, ref VectorOfPoint cornerPoints, int nChessCol, int nChessRow)
        {
            try
            {
                System.Drawing.Size winSize
                  = new System.Drawing.Size(nChessCol, nChessRow);

                Image<Gray, byte> imageGray = bmpInput.ToImage<Gray, byte>();
                bool bRet = CvInvoke.FindChessboardCorners(imageGray,
                                                          winSize, cornerPoints, Emgu.CV.CvEnum.CalibCbType.AdaptiveThresh | Emgu.CV.CvEnum.CalibCbType.NormalizeImage);

                return bRet;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// To check whether get the number of corners from the table
        /// </summary>
        /// <param name="bmpInput"></param>
        /// <param name="dEachSquareLenW"></param>
        /// <param name="dEachSquareLenH"></param>
        /// <returns></returns>
        public bool FindChessboardCorners(System.Drawing.Bitmap bmpInput, out double dEachSquareLenW, out double dEachSquareLenH)
        {
            // Detects the board on a 640x480 copy of the frame and reports one square's width and
            // height in display pixels. Example: on a 1920x1080 display the factors are 3 and
            // 2.25, so a 20-pixel corner step in the copy gives dEachSquareLenW = 60.
            try
            {
                double dScaleFactorH = m_nDisplayResolutionH / 480.0;
                double dScaleFactorW = m_nDisplayResolutionW / 640.0;

                System.Drawing.Bitmap bmpTmp = ResizeImage(bmpInput, 640, 480);
                // Here the pattern is given as m_nChessRow by m_nChessCol.
                System.Drawing.Size winSize
                  = new System.Drawing.Size(Program.m_ctrl.m_nChessRow, Program.m_ctrl.m_nChessCol);

                Image<Gray, byte> imageGray = bmpTmp.ToImage<Gray, byte>();
                VectorOfPoint cornerPoints = new VectorOfPoint();

                bool bRet = CvInvoke.FindChessboardCorners(imageGray,
                                                          winSize, cornerPoints, Emgu.CV.CvEnum.CalibCbType.AdaptiveThresh | Emgu.CV.CvEnum.CalibCbType.NormalizeImage);
                // On a failed detection both out values are set to 0 before returning, because out
                // parameters must be assigned on every path.
                if (bRet)
                {

                }
                else
                {
                    dEachSquareLenW = 0;
                    dEachSquareLenH = 0;
                    return false;
                }
                // Corners 0 and 1 are neighbours within a row, so their X distance is one square
                // in the 640-wide copy.
                int nPtLenInX = Math.Abs(cornerPoints[1].X - cornerPoints[0].X);
                dEachSquareLenW = nPtLenInX * dScaleFactorW;

                // Index m_nChessRow is the first corner of the second row, directly below corner
                // 0; 4 pixels are added to that step before scaling.
                int nPtLenInY = Math.Abs(cornerPoints[Program.m_ctrl.m_nChessRow].Y - cornerPoints[0].Y) + 4;
                dEachSquareLenH = nPtLenInY * dScaleFactorH;

                // Both lengths are filled either way, but the result is true only when the corner
                // count equals the full pattern size, which is 54 with the defaults.
                return cornerPoints.ToArray().Length == winSize.Width * winSize.Height;
            }
            catch
            {
                dEachSquareLenW = 0;
                dEachSquareLenH = 0;
                return false;
            }
        }

        /// <summary>
        /// resize the image to the given width and height
        /// </summary>
        /// <param name="image"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        public System.Drawing.Bitmap ResizeImage(System.Drawing.Image image, int width, int height)
        {
            // The target bitmap is returned even when drawing throws, in which case it is a blank
            // image of the requested size.
            System.Drawing.Rectangle rectDest = new System.Drawing.Rectangle(0, 0, width, height);
            System.Drawing.Bitmap bmpDest = new System.Drawing.Bitmap(width, height);
            try
            {
                // A bitmap made in memory has no resolution under Mono (0 dpi, where Windows gives
                // the screen's), which SetResolution refuses: the copy would stay empty.
                if (image.HorizontalResolution > 0 && image.VerticalResolution > 0)
                    bmpDest.SetResolution(image.HorizontalResolution, image.VerticalResolution);
                using (Graphics graphics = Graphics.FromImage(bmpDest))
                {
                    // SourceCopy overwrites destination pixels instead of blending them with the
                    // blank target.
                    graphics.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
                    graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                    graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                    graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                    using (System.Drawing.Imaging.ImageAttributes wrapMode = new System.Drawing.Imaging.ImageAttributes())
                    {
                        // TileFlipXY mirrors the source at its edges, so the bicubic filter
                        // samples real pixels there instead of a dark border.
                        wrapMode.SetWrapMode(System.Drawing.Drawing2D.WrapMode.TileFlipXY);
                        graphics.DrawImage(image, rectDest, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, wrapMode);
                    }
                }
            }
            catch
            {
            }
            return bmpDest;
        }

        /// <summary>
        /// calculate points of red frame to the resize image
        /// </summary>
        /// <param name="nPtX"></param>
        /// <param name="nPtY"></param>
        /// <returns></returns>
        public System.Drawing.Point CalculateRedFramePointToResizeImg(int nPtX, int nPtY)
        {
            // Uses integer math, multiplying before dividing to keep precision. Example: on a
            // 1920x1080 display, the point (960, 540) becomes (320, 240) in the 640x480 frame. The
            // display resolution starts at 0 and must be set first, or the division throws.
            System.Drawing.Point ptTmp = new System.Drawing.Point(0, 0);
            ptTmp.X = nPtX * m_nWDownScale / m_nDisplayResolutionW;
            ptTmp.Y = nPtY * m_nHDownScale / m_nDisplayResolutionH;

            return ptTmp;
        }

        /// <summary>
        /// calculate points of corners to origin size
        /// </summary>
        /// <param name="ptNew"></param>
        /// <returns></returns>
        public System.Drawing.PointF CalculateResizePointToOriginSize(System.Drawing.PointF ptNew)
        {
            // Inverse of CalculateRedFramePointToResizeImg, done in float so sub-pixel corner
            // positions survive; for example, (320.5, 240) in 640x480 maps to (961.5, 540) on a
            // 1920x1080 display.
            System.Drawing.PointF ptTmp = new System.Drawing.Point(0, 0);
            ptTmp.X = ptNew.X * m_nDisplayResolutionW / m_nWDownScale;
            ptTmp.Y = ptNew.Y * m_nDisplayResolutionH / m_nHDownScale;

            return ptTmp;
        }

        /// <summary>
        /// To check whether the checker board is fulfilled the box
        /// </summary>
        /// <param name="cornerPoints"></param>
        /// <param name="nPbWidth"></param>
        /// <param name="nPbHeight"></param>
        /// <returns></returns>
        public bool IsFullfillBox(VectorOfPoint cornerPoints, int nPbWidth, int nPbHeight)
        {
            // the start and the end point of chessboard
            System.Drawing.Point ptTmpStart = cornerPoints.ToArray()[0];
            // Corners are read in rows of m_nChessRow. Index 0 is one end of the first row and
            // m_nChessRow - 1 its other end; Size - m_nChessRow starts the last row and Size - 1
            // ends it. The list must hold at least m_nChessRow + 1 points, or this indexing
            // throws, since the method has no try block.
            System.Drawing.Point ptHorizonTmp = cornerPoints.ToArray()[Program.m_ctrl.m_nChessRow - 1];
            System.Drawing.Point ptVerticalTmp = cornerPoints.ToArray()[cornerPoints.Size - Program.m_ctrl.m_nChessRow];
            System.Drawing.Point ptTmpEnd = cornerPoints.ToArray()[cornerPoints.Size - 1];

            // get the length of each grid
            int nOffsetX = Math.Abs(ptTmpStart.X - cornerPoints.ToArray()[1].X);
            // One square's step in each direction, measured from corner 0 to its row neighbour and
            // to the corner below it.
            int nOffsetY = Math.Abs(ptTmpStart.Y - cornerPoints.ToArray()[Program.m_ctrl.m_nChessRow].Y);

            // four points of chessboard
            ptTmpStart.X = ptTmpStart.X - nOffsetX;
            // Each corner is pushed outward by one square, so that the four points enclose the
            // outer ring of squares that has no inner corners.
            ptTmpStart.Y = ptTmpStart.Y - nOffsetY;
            ptHorizonTmp.X = ptHorizonTmp.X + nOffsetX;
            ptHorizonTmp.Y = ptHorizonTmp.Y - nOffsetY;
            ptVerticalTmp.X = ptVerticalTmp.X - nOffsetX;
            ptVerticalTmp.Y = ptVerticalTmp.Y + nOffsetY;
            ptTmpEnd.X = ptTmpEnd.X + nOffsetX;
            ptTmpEnd.Y = ptTmpEnd.Y + nOffsetY;

            // get the area of polygon
            double dAreaChckBoard = Math.Abs((ptTmpStart.X * ptVerticalTmp.Y - ptTmpStart.Y * ptVerticalTmp.X
                    + (ptVerticalTmp.X * ptTmpEnd.Y - ptVerticalTmp.Y * ptTmpEnd.X)
                    + (ptTmpEnd.X * ptHorizonTmp.Y - ptTmpEnd.Y * ptHorizonTmp.X)
                    + (ptHorizonTmp.X * ptTmpStart.Y - ptHorizonTmp.Y * ptTmpStart.X)) / 2);

            // The shoelace area of the quadrilateral start, vertical, end, horizontal is compared
            // with the frame inset by 20 pixels per side, scaled by m_dFulFillThreshold. With the
            // defaults that is 600 * 440 * 0.4 = 105600, so the board passes when its area exceeds
            // 105200, the 400 acting as a tolerance.
            if ((m_nWDownScale - 40) * (m_nHDownScale - 40) * m_dFulFillThreshold - dAreaChckBoard < 400)
            {//  For offset
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// To start the calibration thread
        /// </summary>
        /// <param name="pHandle"></param>
        /// <returns></returns>
        public CsMod.CsThread startThreadCali(System.IntPtr pHandle)
        {
            // Any calibration thread still held is aborted and dropped before a new one is
            // created, so this field never refers to more than one thread.
            if (m_threadCalibration != null)
            {
                m_threadCalibration.abort();
                m_threadCalibration = null;
            }
            m_threadCalibration = new CaliThread();
            m_threadCalibration.PtrObs = pHandle;
            m_threadCalibration.cmd((int)enCmdType.ctPut, (int)CaliThread.enSwitchItems.Calibration);
            m_threadCalibration.start();// Immediately adopt when call start, C# not need to call resume once more
            return m_threadCalibration;
        }

        /// <summary>
        /// To abort the calibration thread
        /// </summary>
        public void abortThreadCali()
        {
            // Does nothing when no calibration thread is held.
            if (m_threadCalibration != null)
            {
                m_threadCalibration.abort();
                m_threadCalibration = null;
            }
        }

        /// <summary>
        /// To start the thread of online update
        /// </summary>
        /// <param name="pHandle"></param>
        /// <param name="bHasChked"></param>
        /// <param name="bAutoChk"></param>
        /// <returns></returns>
        public CsMod.CsThread startThreadOnlineUpdate(System.IntPtr pHandle, bool bHasChked = false, bool bAutoChk = false)
        {
            if (m_threadDownloadMSI != null)
            {
                m_threadDownloadMSI.abort();
                m_threadDownloadMSI = null;
            }
            m_threadDownloadMSI = new OnlineUpdateThread();
            m_threadDownloadMSI.PtrObs = pHandle;
            // bHasChked is handed to the thread before it starts.
            m_threadDownloadMSI.m_bHasChked = bHasChked;
            m_threadDownloadMSI.Name = "Online update";
            m_threadDownloadMSI.cmd((int)enCmdType.ctPut, (int)OnlineUpdateThread.enSwitchItems.CheckVersion);
            // bAutoChk chooses the set item: OnlineUpdate_Check for an automatic check,
            // OnlineUpdate_UI_Change otherwise.
            if (bAutoChk)
                m_threadDownloadMSI.cmd((int)enCmdType.ctSet, (int)OnlineUpdateThread.enSetItems.OnlineUpdate_Check);
            else
                m_threadDownloadMSI.cmd((int)enCmdType.ctSet, (int)OnlineUpdateThread.enSetItems.OnlineUpdate_UI_Change);

            m_threadDownloadMSI.start();// Immediately adopt when call start, C# not need to call resume once more
            return m_threadDownloadMSI;
        }

        /// <summary>
        /// To abort the thread of online update
        /// </summary>
        public void abortThreadOnlineUpdate()
        {
            // A download in progress on m_wcMsi is cancelled and the shared progress reset to 0
            // before the update thread is aborted.
            if (m_wcMsi != null)
            {
                CancelDownload();
                Program.m_ctrl.m_nDownloadProgress = 0;
            }
            if (m_threadDownloadMSI != null)
            {
                m_threadDownloadMSI.abort();
                m_threadDownloadMSI = null;
            }
        }

        /// <summary>
        /// To start the thread of CaptureChessBoard
        /// </summary>
        /// <param name="pHandle"></param>
        /// <returns></returns>
        public CsMod.CsThread startThreadCaptureChessBoard(System.IntPtr pHandle, int nW, int nH, bool bNeedPose, System.Windows.Forms.Control formParent)
        {
            if (m_threadCptChBrd != null)
            {
                m_threadCptChBrd.abort();
                m_threadCptChBrd = null;
            }

            // Starts two threads: the capture thread, given the frame size, the pose flag and the
            // parent control, and after it a corner-finding thread with the same size.
            m_threadCptChBrd = new CptChessBoardThread(nW, nH, bNeedPose, formParent);
            m_threadCptChBrd.PtrObs = pHandle;
            m_threadCptChBrd.cmd((int)enCmdType.ctPut, (int)CptChessBoardThread.enSwitchItems.CaptureChessBoard);
            m_threadCptChBrd.cmd((int)enCmdType.ctSet, (int)CptChessBoardThread.enSetItems.UpdateStateIcon);
            m_threadCptChBrd.start();// Immediately adopt when call start, C# not need to call resume once more

            m_threadFindChessboardCorners = new FindChessboardCornersThread(nW, nH);
            m_threadFindChessboardCorners.PtrObs = pHandle;
            m_threadFindChessboardCorners.cmd((int)enCmdType.ctPut, (int)FindChessboardCornersThread.enSwitchItems.FindChessboardCorners);
            m_threadFindChessboardCorners.cmd((int)enCmdType.ctSet, (int)FindChessboardCornersThread.enSetItems.FindChessboardCorners);
            m_threadFindChessboardCorners.start();// Immediately adopt when call start, C# not need to call resume once more
            return m_threadCalibration;
        }

        /// <summary>
        /// To abort the thread of capture chessboard
        /// </summary>
        public void abortThreadCaptureChessBoard()
        {
            // Stops both threads started by startThreadCaptureChessBoard; each check is separate,
            // so either one may already be null.
            if (m_threadCptChBrd != null)
            {
                m_threadCptChBrd.abort();
                m_threadCptChBrd = null;
            }

            if (m_threadFindChessboardCorners != null)
            {
                m_threadFindChessboardCorners.abort();
                m_threadFindChessboardCorners = null;
            }
        }

        /// <summary>
        /// To abort the thread of find chessboard
        /// </summary>
        public void abortThreadFindChessboardCorners()
        {
            // Stops only the corner-finding thread and leaves the capture thread running.
            if (m_threadFindChessboardCorners != null)
            {
                m_threadFindChessboardCorners.abort();
                m_threadFindChessboardCorners = null;
            }
        }

        /// <summary>
        /// To control the corner of the picture
        /// </summary>
        /// <param name="nCmd"></param>
        public void cmdThreadFindChessboardCorners(int nCmd)
        {
            // Forwards nCmd as a ctSet command; when no corner thread exists the command is
            // dropped.
            if (m_threadFindChessboardCorners != null)
                m_threadFindChessboardCorners.cmd((int)enCmdType.ctSet, nCmd);
        }

        /// <summary>
        /// Win32 INI helpers: WritePrivateProfileString stores key=val under a section of the file,
        /// and GetPrivateProfileString copies a value into retVal, at most size characters,
        /// returning def when the key is missing.
        /// </summary>
        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        #endregion
        #endregion

        //For W series
        public int[] m_nAryCptDivided = { 6, 7, 7 };
        //for W series
        public int[] m_nAryCpt45DegBoxSize = new int[2];

        /// <summary>
        /// Per-tracker pose store, seeded in the constructor with one entry for Cam and one for
        /// Chart.
        /// </summary>
        public ConcurrentDictionary<enTrackerType, Pose> m_dicPoseKeep = new ConcurrentDictionary<enTrackerType, Pose>();
        public List<strEncoderMappingTbl> m_lsMappingTbl = new List<strEncoderMappingTbl>();


        public IPEndPoint m_HostIpEndPoint = null;
        public IPEndPoint m_RemoteIpEndPoint = null;
        public UdpClient m_udpClient = null;
        public List<UdpClient> m_lsUdpClients = new List<UdpClient>();
        string m_sTAG = "Controller";
        /// <summary>
        /// m_wcMsi is created together with this object, so the null check on it in
        /// abortThreadOnlineUpdate passes from the start.
        /// </summary>
        WebClient m_wcMsi = new WebClient();
        WebClient m_wcJson = new WebClient();

        public IntPtr m_handleMainPg = new IntPtr();
        public IntPtr m_handleCalibPg = new IntPtr();

        public object m_lockerBmpSave = new object();
        public object m_lockerBmpDwScale = new object();

        public System.Drawing.Point[] m_ptIntersected = null;
        public Pen m_penShowOverlapArea = new Pen(Color.Chartreuse, 20);
    }
}
