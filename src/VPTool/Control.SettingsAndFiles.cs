using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using static vp_calibration_wrapper.vp_calibration;

namespace VPTool
{
    public partial class Control
    {
        /// <summary>
        /// Result of the calibration as CaliThread reports it: the library's success code.
        /// </summary>
        public enum CALIB_ERR
        {
            CALIB_ERR_NONE = (int)CALIBRATION_ERR_CODE.RET_SUCCESS,
        }

        // a pose window is still when the filtered position spreads less than this on every axis
        private readonly double m_dStillLocationCm = 0.5;
        // ... and no orientation of the window is turned more than this from the first one
        private readonly double m_dStillRotationDeg = 0.5;

        #region Log
        /// <summary>
        /// Queues one log line; ResidentThread writes it to m_sExceptionLogPath. A line equal to the
        /// one before (the capture loops repeat theirs many times a second) is not queued again.
        /// </summary>
        public void FormatLine(string sTag, string sMsg)
        {
            string sLine = string.Format("[{0}] {1}", sTag, sMsg);
            if (sLine == m_sChkRepeatLog)
                return;
            m_sChkRepeatLog = sLine;
            m_QueueProcLog.Enqueue(DateTime.Now.ToString("HH:mm:ss.fff") + " " + sLine);
        }
        #endregion

        #region Ini
        /// <summary>
        /// Reads the settings of m_sIniPath (section m_sSection); a key that is missing keeps the
        /// field's value. The version key only records which version wrote the file: the running
        /// version stays the assembly's.
        /// </summary>
        public void readIni()
        {
            try
            {
                m_sConnIP = IniReadValue(enIni.IPAddress, m_sConnIP);
                m_nPort = Convert.ToInt32(IniReadValue(enIni.PortNum, m_nPort.ToString()));
                m_sSavePath = IniReadValue(enIni.PicFilePath, m_sSavePath);
                m_nChessRow = Convert.ToInt32(IniReadValue(enIni.ChessRow, m_nChessRow.ToString()));
                m_nChessCol = Convert.ToInt32(IniReadValue(enIni.ChessCol, m_nChessCol.ToString()));
                m_bOfficialUI = Convert.ToBoolean(IniReadValue(enIni.OfficialUI, m_bOfficialUI.ToString()));
                m_bHasUpdated = Convert.ToBoolean(IniReadValue(enIni.Updated, m_bHasUpdated.ToString()));
                m_sPriVersion = IniReadValue(enIni.PriVersion, m_sPriVersion);
                m_sDownloadVersionJsonUrl = IniReadValue(enIni.DownloadVersionJsonUrl, m_sDownloadVersionJsonUrl);
                m_sDownloadMSIUrl = IniReadValue(enIni.DownloadMSIUrl, m_sDownloadMSIUrl);
                m_lsSensorSizeWH = new List<double> {
                    Convert.ToDouble(IniReadValue(enIni.SnsrSizeW, m_lsSensorSizeWH[0].ToString())),
                    Convert.ToDouble(IniReadValue(enIni.SnsrSizeH, m_lsSensorSizeWH[1].ToString())) };
            }
            catch (Exception ex)
            {
                FormatLine("readIni", ex.ToString());
            }
        }

        public void saveIni()
        {
            try
            {
                IniWriteValue(m_sSection, enIni.IPAddress.ToString(), m_sConnIP, m_sIniPath);
                IniWriteValue(m_sSection, enIni.PortNum.ToString(), m_nPort.ToString(), m_sIniPath);
                IniWriteValue(m_sSection, enIni.PicFilePath.ToString(), m_sSavePath, m_sIniPath);
                IniWriteValue(m_sSection, enIni.ChessRow.ToString(), m_nChessRow.ToString(), m_sIniPath);
                IniWriteValue(m_sSection, enIni.ChessCol.ToString(), m_nChessCol.ToString(), m_sIniPath);
                IniWriteValue(m_sSection, enIni.OfficialUI.ToString(), m_bOfficialUI.ToString(), m_sIniPath);
                IniWriteValue(m_sSection, enIni.version.ToString(), m_sVersion, m_sIniPath);
                IniWriteValue(m_sSection, enIni.Updated.ToString(), m_bHasUpdated.ToString(), m_sIniPath);
                IniWriteValue(m_sSection, enIni.PriVersion.ToString(), m_sPriVersion, m_sIniPath);
                IniWriteValue(m_sSection, enIni.SnsrSizeW.ToString(), m_lsSensorSizeWH[0].ToString(), m_sIniPath);
                IniWriteValue(m_sSection, enIni.SnsrSizeH.ToString(), m_lsSensorSizeWH[1].ToString(), m_sIniPath);
            }
            catch (Exception ex)
            {
                FormatLine("saveIni", ex.ToString());
            }
        }

        private string IniReadValue(enIni enKey, string sDefault)
        {
            string sVal = IniReadValue(m_sSection, enKey.ToString(), m_sIniPath);
            return sVal == "" ? sDefault : sVal;
        }
        #endregion

        /// <summary>
        /// On Windows an inbound rule lets the tracker's UDP packets reach the program. This system
        /// has no such firewall for the program to open, so it only logs that.
        /// </summary>
        public void EnableFirewall()
        {
            FormatLine(m_sTAG, "EnableFirewall: no firewall rule is needed on " + Environment.OSVersion.Platform);
        }

        /// <summary>
        /// Forgets the calibration results, the focus mapping and the selections of the last
        /// calibration or history record, so the next one starts empty. New lists are made instead
        /// of clearing, since a record read from history shares its lists with m_dicCR.
        /// </summary>
        public void ResetAllCalibrationPara()
        {
            m_dicCR = new ConcurrentDictionary<string, CalibrationResult>();
            m_dicFocusMappingTbl = new ConcurrentDictionary<double, double>();
            m_lsMappingTbl = new List<strEncoderMappingTbl>();
            m_lssAddExtractLensCR = new List<string>();
            m_sSelectedLensFiles = "";
            m_sSelectedDupliEncoder = "";
            m_sSelectedFocusMapping = "";
            m_sCaliResult = null;
            m_nCalibErr = 0;
            m_lsNorm_Fxy = new List<double>();
            m_lsNorm_Cxy = new List<double>();
            m_lsDistort = new List<double>();
            m_lsTransform_Cam_Tc_before = new List<double>();
            m_lsImage_Resolution_list = new List<double>();
            m_lsFovHV = new List<double>();
            m_lsF_mm = new List<double>();
            m_dFocusEncoder = 0;
            m_dZoomEncoder = 0;
            m_dIrisEncoder = 0;
            m_dReadMaxFocusEncoder = 1;
            m_dReadMaxZoomEncoder = 1;
        }

        #region Files
        /// <summary>
        /// After each calibration: the capture's pictures and CSV go to Picture (which holds the
        /// last capture only, as the log export expects one CSV there), the result text to Result
        /// (opened by "Show in folder") and the library's *.log files to Log.
        /// </summary>
        public void organizeFiles()
        {
            try
            {
                string sPicFolder = string.Format(@"{0}\{1}", m_sSavePath, m_sSaveCalibPic);
                string sLogFolder = string.Format(@"{0}\{1}", m_sSavePath, m_sSaveCalibLog);
                string sResultFolder = string.Format(@"{0}\{1}", m_sSavePath, m_sSaveCalibResult);
                foreach (string sFolder in new string[] { sPicFolder, sLogFolder, sResultFolder })
                {
                    if (!Directory.Exists(sFolder))
                        Directory.CreateDirectory(sFolder);
                }
                foreach (string sFile in Directory.GetFiles(sPicFolder))
                    File.Delete(sFile);

                moveFiles("*.jpg", sPicFolder);
                moveFiles(m_sPoseFileName, sPicFolder);
                moveFiles("Calibration_Result_*.txt", sResultFolder);
                moveFiles("*.log", sLogFolder);
            }
            catch (Exception ex)
            {
                FormatLine("organizeFiles", ex.ToString());
            }
        }

        private void moveFiles(string sPattern, string sToFolder)
        {
            foreach (string sFile in Directory.GetFiles(m_sSavePath, sPattern))
            {
                string sTarget = string.Format(@"{0}\{1}", sToFolder, Path.GetFileName(sFile));
                if (File.Exists(sTarget))
                    File.Delete(sTarget);
                File.Move(sFile, sTarget);
            }
        }

        /// <summary>
        /// Writes sFile as a JPEG of quality nQuality to sDstFile, lowering the quality by 10 until
        /// the file is at most nMaxSizeKB (or the quality is 10). On the first call a picture that
        /// is already small enough is copied as it is.
        /// </summary>
        public bool CompressImage(string sFile, string sDstFile, int nQuality, int nMaxSizeKB, bool bFirstCall)
        {
            try
            {
                if (bFirstCall && new FileInfo(sFile).Length <= nMaxSizeKB * 1024)
                {
                    File.Copy(sFile, sDstFile, true);
                    return true;
                }
                // Through streams: GDI+ takes a file name as it is, where Mono leaves backslashes in it.
                using (FileStream fsSrc = File.OpenRead(sFile))
                using (Image img = Image.FromStream(fsSrc))
                using (FileStream fsDst = File.Create(sDstFile))
                {
                    ImageCodecInfo codecJpg = ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == ImageFormat.Jpeg.Guid);
                    EncoderParameters encParams = new EncoderParameters(1);
                    encParams.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)nQuality);
                    img.Save(fsDst, codecJpg, encParams);
                }
                if (new FileInfo(sDstFile).Length > nMaxSizeKB * 1024 && nQuality > 10)
                    return CompressImage(sFile, sDstFile, nQuality - 10, nMaxSizeKB, false);
                return true;
            }
            catch (Exception ex)
            {
                FormatLine("CompressImage", ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Appends the camera tracker's pose (position and roll, yaw, pitch in degrees) to
        /// m_sQuaveRoFile in the save folder; m_sErrMsg tells why when it fails.
        /// </summary>
        public bool QuaveRoSavePose()
        {
            try
            {
                if (!Directory.Exists(m_sSavePath))
                    Directory.CreateDirectory(m_sSavePath);
                string sFilePath = string.Format(@"{0}\{1}", m_sSavePath, m_sQuaveRoFile);
                bool bNewFile = !File.Exists(sFilePath);
                System.Numerics.Vector3 euler = BRARIBEXRotation.QuatToEuler(new System.Numerics.Quaternion(
                    (float)m_poseCam.dRx, (float)m_poseCam.dRy, (float)m_poseCam.dRz, (float)m_poseCam.dRw));
                using (StreamWriter sw = new StreamWriter(sFilePath, true, Encoding.UTF8))
                {
                    if (bNewFile)
                        sw.WriteLine(m_sQuaveRoTitle);
                    sw.WriteLine(string.Join(",", DateTime.Now.ToString("HH:mm:ss.fff"), m_poseCam.dTx, m_poseCam.dTy, m_poseCam.dTz,
                        BRARIBEXRotation.RadiansToDegrees(euler.X), BRARIBEXRotation.RadiansToDegrees(euler.Z), BRARIBEXRotation.RadiansToDegrees(euler.Y)));
                }
                return true;
            }
            catch (Exception ex)
            {
                m_sErrMsg = ex.Message;
                FormatLine("QuaveRoSavePose", ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// "Calibration_Origin_result_2024-05-06-13.45.12" (a key of m_dicCR, or a path or name
        /// holding one) gives "0506_1345", the stamp the lens lists name their files by.
        /// </summary>
        public string ConvertFileNameToMMddHHmm(string sFileName)
        {
            string sStamp = sFileName.Substring(sFileName.IndexOf(m_sOriginResultTitle) + m_sOriginResultTitle.Length, 19);
            return DateTime.ParseExact(sStamp, "yyyy-MM-dd-HH.mm.ss", CultureInfo.InvariantCulture).ToString("MMdd_HHmm");
        }
        #endregion

        #region Focus mapping
        /// <summary>
        /// The table read from a multi-lens file (focus distance -> focus encoder) as the label rows
        /// the pages show and edit.
        /// </summary>
        public void FocusMappingTblToLabel()
        {
            m_lsMappingTbl = new List<strEncoderMappingTbl>();
            foreach (KeyValuePair<double, double> item in m_dicFocusMappingTbl)
            {
                strEncoderMappingTbl row = new strEncoderMappingTbl();
                row.m_lblInput = new System.Windows.Forms.Label();
                row.m_lblInput.Text = item.Key.ToString();
                row.m_lblMapping = new System.Windows.Forms.Label();
                row.m_lblMapping.Text = item.Value.ToString();
                m_lsMappingTbl.Add(row);
            }
        }

        /// <summary>
        /// Before a multi-lens file is written: the table takes the rows of the list as they are
        /// now, the ones added since and without the ones deleted.
        /// </summary>
        public void ManageFocusMappingListAndTbl()
        {
            m_dicFocusMappingTbl = new ConcurrentDictionary<double, double>();
            foreach (strEncoderMappingTbl row in m_lsMappingTbl)
                m_dicFocusMappingTbl[Convert.ToDouble(row.m_lblInput.Text)] = Convert.ToDouble(row.m_lblMapping.Text);
        }

        /// <summary>
        /// The least-squares line of lsY over lsX, given at each x. With fewer than two different x
        /// values no line is defined and every value is the mean.
        /// </summary>
        public List<double> DoLinearRegression(List<double> lsX, List<double> lsY)
        {
            if (lsX.Distinct().Count() < 2)
                return lsY.Select(d => lsY.Average()).ToList();
            var line = MathNet.Numerics.Fit.Line(lsX.ToArray(), lsY.ToArray());
            return lsX.Select(dX => line.Item1 + line.Item2 * dX).ToList();
        }
        #endregion

        #region Pose stable
        private bool stationaryDetectionLocation(List<strPose> lsPose)
        {
            return lsPose.Max(p => p.dTx) - lsPose.Min(p => p.dTx) < m_dStillLocationCm
                && lsPose.Max(p => p.dTy) - lsPose.Min(p => p.dTy) < m_dStillLocationCm
                && lsPose.Max(p => p.dTz) - lsPose.Min(p => p.dTz) < m_dStillLocationCm;
        }

        private bool stationaryDetectionRotation(List<strPose> lsPose)
        {
            strPose first = lsPose[0];
            foreach (strPose pose in lsPose)
            {
                double dDot = first.dRw * pose.dRw + first.dRx * pose.dRx + first.dRy * pose.dRy + first.dRz * pose.dRz;
                double dNorm = Math.Sqrt((first.dRw * first.dRw + first.dRx * first.dRx + first.dRy * first.dRy + first.dRz * first.dRz)
                    * (pose.dRw * pose.dRw + pose.dRx * pose.dRx + pose.dRy * pose.dRy + pose.dRz * pose.dRz));
                // the angle between two orientations is twice the angle between their quaternions
                double dAngle = 2 * Math.Acos(Math.Min(1, Math.Abs(dDot) / dNorm)) * 180 / Math.PI;
                if (dAngle >= m_dStillRotationDeg)
                    return false;
            }
            return true;
        }
        #endregion

        #region UDP link to the tracker
        /// <summary>
        /// One UdpClient on nPort for each IPv4 address of this machine (the tracker may be on any
        /// of its networks), each sending the connect probe to m_sConnIP:nPort as initClient does.
        /// The connect page then waits for the one that gets the answer.
        /// </summary>
        public void initClient_multiCard(int nPort)
        {
            closeClient(m_nPort);
            m_nPort = nPort;
            try
            {
                m_HostIpEndPoint = new IPEndPoint(IPAddress.Parse(m_sConnIP), nPort);
            }
            catch (Exception eC)
            {
                FormatLine("initClient_multiCard", eC.ToString());
                return;
            }

            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (nic.OperationalStatus != OperationalStatus.Up && nic.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                    continue;
                foreach (UnicastIPAddressInformation ipInfo in nic.GetIPProperties().UnicastAddresses)
                {
                    if (ipInfo.Address.AddressFamily != AddressFamily.InterNetwork)
                        continue;
                    try
                    {
                        UdpClient udpClient = new UdpClient(new IPEndPoint(ipInfo.Address, nPort));
                        m_lsUdpClients.Add(udpClient);
                        Byte[] sendBytes = BitConverter.GetBytes(2);
                        udpClient.Send(sendBytes, sendBytes.Length, m_HostIpEndPoint);
                    }
                    catch (Exception eC)
                    {
                        FormatLine("initClient_multiCard", ipInfo.Address + ":" + nPort + " " + eC.Message);
                    }
                }
            }
        }

        /// <summary>
        /// The older tracker answers only after the probe 0: it goes out through every client.
        /// </summary>
        public void send0ToOldVersionMars()
        {
            Byte[] sendBytes = BitConverter.GetBytes(0);
            foreach (UdpClient udpClient in m_lsUdpClients)
            {
                try
                {
                    udpClient.Send(sendBytes, sendBytes.Length, m_HostIpEndPoint);
                }
                catch (Exception eC)
                {
                    FormatLine("send0ToOldVersionMars", eC.Message);
                }
            }
            m_bSentToOldMars = true;
        }

        /// <summary>
        /// Closes the clients on nPort, so the port is free for the next connect; the pose thread
        /// ends when its client is closed.
        /// </summary>
        public void closeClient(int nPort)
        {
            foreach (UdpClient udpClient in m_lsUdpClients.ToList())
            {
                try
                {
                    if (udpClient.Client != null && ((IPEndPoint)udpClient.Client.LocalEndPoint).Port != nPort)
                        continue;
                    udpClient.Close();
                }
                catch (Exception eC)
                {
                    FormatLine("closeClient", eC.Message);
                }
                m_lsUdpClients.Remove(udpClient);
            }
        }
        #endregion
    }
}
