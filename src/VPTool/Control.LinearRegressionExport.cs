/*
 * Builds and writes a lens calibration file with a `.ulens` extension from the calibration results
 * held in m_dicCR. Entries are filtered by the selected lens files, and each kept entry's camera
 * transform goes through the calibration library, which returns a quaternion and a translation.
 * The translations are replaced by values from DoLinearRegression with the zoom encoder as input.
 * All rotations are replaced by one per-axis median rotation taken in ZXY Euler angles. The
 * smoothed results are written back into the shared CalibrationResult objects, formatted as
 * semicolon-separated table rows and serialized with Newtonsoft.Json together with metadata,
 * sensor size, image size and a focus encoder table. The two methods differ only in which library
 * call they use and in how they treat a single result.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Windows.Forms;
using System.Linq;

using Emgu.CV;
using Emgu.CV.CvEnum;
using Emgu.CV.Structure;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

#region VP.NET-
using vp_calibration_wrapper;
#endregion

namespace VPTool
{ 
    public partial class Control
    {
        /// <summary>
        /// Exports smoothed results using camAxisToUE5 for every entry and returns true once the
        /// file is written. Any exception, including one from an empty selection, is logged and
        /// turns into false. As a side effect it overwrites the rotation and translation lists of
        /// the matching m_dicCR values.
        /// </summary>
        public bool writeResultJson_UE5_addEncoder_LinearRegression()
        {
            try
            {
                // Creates the log folder under the save path before the library call, which also
                // receives m_sSavePath.
                string sLogPath = string.Format("{0}\\{1}", m_sSavePath, m_sLibLogFolder);
                if (!Directory.Exists(sLogPath)) Directory.CreateDirectory(sLogPath);

                //Filter Infer File
                List<CalibrationResult> lsCRInfer = new List<CalibrationResult>();
                List<string> lsInferFile = new List<string>();

                Vector3 V3RotMedian;

                List<double> lsfRodEuler_Cam_T_x = new List<double>();
                List<double> lsfRodEuler_Cam_T_y = new List<double>();
                List<double> lsfRodEuler_Cam_T_z = new List<double>();

                // Substring drops the last character, which is taken to be a trailing separator:
                // "a;b;" becomes ["a", "b"]. An empty selection leaves the list empty, and every
                // entry is then kept.
                if (m_sSelectedLensFiles != "") lsInferFile = m_sSelectedLensFiles.Substring(0, m_sSelectedLensFiles.Length-1).Split(';').ToList();
                
                foreach (string path in m_dicCR.Keys)
                {
                    // Dictionary keys are matched against selected file names by substring, using
                    // the MMddHHmm form of the key.
                    string sTransform = ConvertFileNameToMMddHHmm(path);

                    string sInferFind = lsInferFile.Find(x => x.Contains(sTransform));

                    // An entry is kept when some selected name contains its converted key, or when
                    // nothing is selected at all.
                    if (sInferFind != null || m_sSelectedLensFiles == "")
                    {
                        List<double> lsQuat_Cam_Tc = new List<double> { };
                        List<double> lsTrans_Cam_Tc = new List<double>();

                        // The library fills the two empty lists. Any nonzero return drops the
                        // entry completely, so it appears in neither the regression, the median
                        // nor the file.
                        int int_CoreRet = m_vp_calib_obj.camAxisToUE5(m_dicCR[path].m_lsTransform_Cam_Tc_before, lsQuat_Cam_Tc, lsTrans_Cam_Tc, m_sSavePath);
                        if (int_CoreRet == 0)
                        {
                            // These assignments change the CalibrationResult held in m_dicCR
                            // itself, not a copy. The loop near the end overwrites the values
                            // stored here.
                            m_dicCR[path].m_Rot_Cam_Tc_Quta_list = lsQuat_Cam_Tc;
                            m_dicCR[path].m_lsTrans_Cam_Tc_list = lsTrans_Cam_Tc;

                            lsCRInfer.Add(m_dicCR[path]);

                            // Each quaternion is turned into ZXY Euler angles. The three
                            // components are collected into separate lists so each axis can be
                            // sorted and have its median taken on its own.
                            Vector3 v3_Cam_T = BRARIBEXRotation.QuatToEuler(new Quaternion
                            {
                                X = (float)lsQuat_Cam_Tc[0],
                                Y = (float)lsQuat_Cam_Tc[1],
                                Z = (float)lsQuat_Cam_Tc[2],
                                W = (float)lsQuat_Cam_Tc[3]
                            }, "ZXY");
                            lsfRodEuler_Cam_T_x.Add(v3_Cam_T.X);
                            lsfRodEuler_Cam_T_y.Add(v3_Cam_T.Y);
                            lsfRodEuler_Cam_T_z.Add(v3_Cam_T.Z);
                        }
                    }
                }


                // The regression inputs are the zoom encoder as x and each translation component
                // as y. All lists share the order of lsCRInfer.
                List<double> lsTrans_0_x = lsCRInfer.Select(kvp => kvp.m_dZoomEncoder).ToList();
                List<double> lsTrans_1_x = lsCRInfer.Select(kvp => kvp.m_lsTrans_Cam_Tc_list[0]).ToList();
                List<double> lsTrans_1_y = lsCRInfer.Select(kvp => kvp.m_lsTrans_Cam_Tc_list[1]).ToList();
                List<double> lsTrans_1_z = lsCRInfer.Select(kvp => kvp.m_lsTrans_Cam_Tc_list[2]).ToList();

                // Each result is read by index i in the loop below, so it must hold one value per
                // entry of lsCRInfer. This method has no one-entry shortcut; every count is passed
                // to DoLinearRegression.
                List<double> fTrans_X_pred = DoLinearRegression(lsTrans_0_x, lsTrans_1_x);
                List<double> fTrans_Y_pred = DoLinearRegression(lsTrans_0_x, lsTrans_1_y);
                List<double> fTrans_Z_pred = DoLinearRegression(lsTrans_0_x, lsTrans_1_z);           


                // The axes are sorted independently, so the chosen X, Y and Z medians may come
                // from different samples.
                lsfRodEuler_Cam_T_x.Sort();
                lsfRodEuler_Cam_T_y.Sort();
                lsfRodEuler_Cam_T_z.Sort();
                // Count / 2 selects the middle element for odd counts (5 gives index 2) and the
                // upper of the two middle elements for even counts (4 gives index 2, the third
                // smallest). With no entries, indexing the empty lists throws, and the method
                // returns false from the catch.
                int int_rodIndex = lsCRInfer.Count / 2;

                V3RotMedian = new Vector3
                {
                    X = (float)lsfRodEuler_Cam_T_x[int_rodIndex],
                    Y = (float)lsfRodEuler_Cam_T_y[int_rodIndex],
                    Z = (float)lsfRodEuler_Cam_T_z[int_rodIndex]
                };

                // The median angles are turned back into a quaternion with the same ZXY order used
                // when they were extracted.
                Quaternion vRot = BRARIBEXRotation.EulerToQuat(V3RotMedian, "ZXY");

                // Every kept entry gets its own fitted translation but the same median rotation.
                // Because these objects are the m_dicCR values, the dictionary sees the smoothed
                // data after this loop.
                for (int i = 0; i < lsCRInfer.Count;i++)
                {
                    lsCRInfer[i].m_lsTrans_Cam_Tc_list[0] = fTrans_X_pred[i];
                    lsCRInfer[i].m_lsTrans_Cam_Tc_list[1] = fTrans_Y_pred[i];
                    lsCRInfer[i].m_lsTrans_Cam_Tc_list[2] = fTrans_Z_pred[i];
                    lsCRInfer[i].m_Rot_Cam_Tc_Quta_list[0] = vRot.X;
                    lsCRInfer[i].m_Rot_Cam_Tc_Quta_list[1] = vRot.Y;
                    lsCRInfer[i].m_Rot_Cam_Tc_Quta_list[2] = vRot.Z;
                    lsCRInfer[i].m_Rot_Cam_Tc_Quta_list[3] = vRot.W;
                }



                //引擎、格式判斷
                var serializer = new JsonSerializer();
                var lensFile = new JObject();
                string sLensFilePath = string.Format("{0}\\{1}", m_sExportLensFilePath, m_sExportLensFileName);

                // The metadata is fixed for every export. It is serialized and parsed again to
                // turn the anonymous object into a JObject that can be added to lensFile.
                var metadata = new
                {
                    guid = "LensFile",
                    version = "0.0.0",
                    device = new[] {
                                    "None",
                                    "None",
                                    "Spherical"
                                },
                    lensModel = "ULensTest",
                    calibrationType = "OpenCV",
                    cx_fy_adjustmentType = "Normalized",
                    cx_fy_adjustment = "Normalized",
                    lensComponentVersions = new JArray()
                };
                JObject oMetadata = JObject.Parse(JsonConvert.SerializeObject(metadata));


                // A missing sensor size is replaced by 1 x 1 mm. The field keeps that replacement
                // for later calls.
                if (m_lsSensorSizeWH.Count == 0)
                {
                    m_lsSensorSizeWH = new List<double> { 1, 1 };
                }
                // Sensor dimensions are written as strings, and a zero width or height is written
                // as "1".
                JObject oSensorSize = new JObject()
                {
                    { "width", m_lsSensorSizeWH[0] != 0 ? m_lsSensorSizeWH[0].ToString() : "1" },
                    { "height", m_lsSensorSizeWH[1] != 0 ? m_lsSensorSizeWH[1].ToString() : "1" },
                    { "units", "Millimeters" },
                };

                JObject oImageDimensions = new JObject()
                {
                    { "width", m_nCamResolutionW.ToString()},
                    { "height", m_nCamResolutionH.ToString()   },
                };

                // Each string collects one table's rows. Rows look like "0, zoom, values…", are
                // joined by ';' and have no trailing separator.
                string sFxy = "";
                string sCxy = "";
                string sQT = "";
                string sDistort = "";
                for (int i = 0; i < lsCRInfer.Count; i++)
                {
                    // The focus encoder column is always 0, so every row is keyed by zoom only.
                    // For example, two entries with zoom 10 and 20 give "0, 10, fx, fy;0, 20, fx,
                    // fy".
                    sFxy += "0, " + lsCRInfer[i].m_dZoomEncoder.ToString() + ", " + lsCRInfer[i].m_lsNorm_Fxy[0].ToString() + ", " + lsCRInfer[i].m_lsNorm_Fxy[1].ToString() + (i == lsCRInfer.Count - 1 ? "" : ";");
                    sCxy += "0, " + lsCRInfer[i].m_dZoomEncoder.ToString() + ", " + lsCRInfer[i].m_lsNorm_Cxy[0].ToString() + ", " + lsCRInfer[i].m_lsNorm_Cxy[1].ToString() + (i == lsCRInfer.Count - 1 ? "" : ";");
                    // Rotation and translation here are the smoothed values written back by the
                    // loop above, not the raw library output.
                    sQT += "0, " + lsCRInfer[i].m_dZoomEncoder.ToString() +
                        ", " + lsCRInfer[i].m_Rot_Cam_Tc_Quta_list[0].ToString() +
                        ", " + lsCRInfer[i].m_Rot_Cam_Tc_Quta_list[1].ToString() +
                        ", " + lsCRInfer[i].m_Rot_Cam_Tc_Quta_list[2].ToString() +
                        ", " + lsCRInfer[i].m_Rot_Cam_Tc_Quta_list[3].ToString() +
                        ", " + lsCRInfer[i].m_lsTrans_Cam_Tc_list[0].ToString() +
                        ", " + lsCRInfer[i].m_lsTrans_Cam_Tc_list[1].ToString() +
                        ", " + lsCRInfer[i].m_lsTrans_Cam_Tc_list[2].ToString() +
                        (i == lsCRInfer.Count - 1 ? "" : ";");
                    // m_lsDistort is read in OpenCV coefficient order (k1, k2, p1, p2, k3).
                    // Indices 0, 1, 4, 2, 3 reorder it to match the K1, K2, K3, P1, P2 header.
                    sDistort += "0, " + lsCRInfer[i].m_dZoomEncoder.ToString() +
                        ", " + lsCRInfer[i].m_lsDistort[0].ToString() +
                        ", " + lsCRInfer[i].m_lsDistort[1].ToString() +
                        ", " + lsCRInfer[i].m_lsDistort[4].ToString() +
                        ", " + lsCRInfer[i].m_lsDistort[2].ToString() +
                        ", " + lsCRInfer[i].m_lsDistort[3].ToString() +
                        (i == lsCRInfer.Count - 1 ? "" : ";");
                }
                // The four tables share the FocusEncoder and ZoomEncoder key columns. Each data
                // string must have as many comma-separated values per row as its header lists.
                JArray oCamParamTable = new JArray
                {
                    new JObject()
                    {
                        {"parameterName", "FocalLengthTable" },
                        {"header", "FocusEncoder, ZoomEncoder, Fx, Fy" },
                        {"data", sFxy }
                    },
                    new JObject()
                    {
                        {"parameterName", "ImageCenterTable" },
                        {"header", "FocusEncoder, ZoomEncoder, Cx, Cy" },
                        {"data", sCxy }
                    },
                    new JObject()
                    {
                        {"parameterName", "NodalOffsetTable" },
                        {"header", "FocusEncoder, ZoomEncoder, Qx, Qy, Qz, Qw, Tx, Ty, Tz" },
                        {"data", sQT }
                    },
                    new JObject()
                    {
                        {"parameterName", "DistortionTable" },
                        {"header", "FocusEncoder, ZoomEncoder, K1, K2, K3, P1, P2" },
                        {"data", sDistort }
                    }
                };

                // The focus selection is semicolon-separated. A trailing ';' produces an empty
                // last piece, which the loop skips.
                List<string> lsFocusEncoders = m_sSelectedFocusMapping.Split(';').ToList();

                string sOutput = "";
                int nFocusCount = 0;
                foreach (string input in lsFocusEncoders)
                {
                    if (input == "") continue;

                    // The mapping table row is found by comparing its input label text with the
                    // selected value exactly.
                    var iFind = m_lsMappingTbl.Find(item => item.m_lblInput.Text == input);
                    // Selections without a mapping label add nothing and do not advance
                    // nFocusCount, so separators stay correct.
                    if (iFind.m_lblMapping == null)
                    {
                        continue;
                    }
                    string sInputValue = (Convert.ToDouble(input) * 100).ToString();

                    // Each pair is "mappingLabel,scaledValue". For example, "0.5" mapped to "100"
                    // followed by "1.2" mapped to "200" gives "100,50;200,120".
                    sOutput += (nFocusCount == 0 ? "" : ";") + iFind.m_lblMapping.Text + "," + sInputValue;
                    nFocusCount++;
                }
                //========編碼器表=====
                JArray oEncoderTable = new JArray
                {
                    new JObject()
                    {
                        {"parameterName", "Focus" },
                        {"header", "FocusEncoder, FocusCM" },
                        {"data", sOutput }
                    },
                    new JObject()
                    {
                        {"parameterName", "Iris" },
                        {"header", "IrisEncoder, IrisFstop" },
                        {"data", "" }
                    }
                };
                //=====================

                lensFile.Add("metadata", oMetadata);
                // The keys are added in the order they appear in the written JSON.
                lensFile.Add("sensorDimensions", oSensorSize);
                lensFile.Add("imageDimensions", oImageDimensions);
                lensFile.Add("cameraParameterTables", oCamParamTable);
                lensFile.Add("encoderTables", oEncoderTable);

                // ".ulens" is appended to the export name, and StreamWriter replaces any existing
                // file with that name. The using blocks flush and close the file before true is
                // returned.
                using (StreamWriter sw = new StreamWriter(sLensFilePath + ".ulens"))
                using (JsonWriter writer = new JsonTextWriter(sw))
                {
                    serializer.Serialize(writer, lensFile);
                }

                return true;
            }
            catch (Exception e)
            {
                // All failures are logged under the same tag and reported only through the false
                // return.
                FormatLine("writeResultJsonUE5", e.StackTrace + "," + e.ToString());
                return false;
            }
        }

        /// <summary>
        /// Does the same export as the method above, but chooses the library conversion by engine.
        /// When exactly one entry survives filtering, it keeps the measured translations instead of
        /// regressing them.
        /// </summary>
        public bool writeResultJson_UE50_51_addEncoder_LinearRegression(enExportEngine enEngine)
        {
            try
            {
                // Creates the log folder under the save path before the library call, which also
                // receives m_sSavePath.
                string sLogPath = string.Format("{0}\\{1}", m_sSavePath, m_sLibLogFolder);
                if (!Directory.Exists(sLogPath)) Directory.CreateDirectory(sLogPath);

                //Filter Infer File
                List<CalibrationResult> lsCRInfer = new List<CalibrationResult>();
                List<string> lsInferFile = new List<string>();

                Vector3 V3RotMedian;

                List<double> lsfRodEuler_Cam_T_x = new List<double>();
                List<double> lsfRodEuler_Cam_T_y = new List<double>();
                List<double> lsfRodEuler_Cam_T_z = new List<double>();

                // Drops the trailing separator and splits the selection. An empty selection means
                // every entry is kept.
                if (m_sSelectedLensFiles != "") lsInferFile = m_sSelectedLensFiles.Substring(0, m_sSelectedLensFiles.Length - 1).Split(';').ToList();

                foreach (string path in m_dicCR.Keys)
                {
                    string sTransform = ConvertFileNameToMMddHHmm(path);

                    // The MMddHHmm form of the key must appear inside one of the selected file
                    // names.
                    string sInferFind = lsInferFile.Find(x => x.Contains(sTransform));

                    if (sInferFind != null || m_sSelectedLensFiles == "")
                    {
                        List<double> lsQuat_Cam_Tc = new List<double> { };
                        List<double> lsTrans_Cam_Tc = new List<double>();

                        // Engine values other than UE50 and UE51 match no case below, so those
                        // entries are never added and the method ends with the empty-list failure.
                        int int_CoreRet = 0;

                        switch (enEngine)
                        {
                            case enExportEngine.UE50:
                                // UE50 uses the ExportxN variant of the conversion. The
                                // bookkeeping after it is identical to the UE51 branch.
                                int_CoreRet = m_vp_calib_obj.camAxisToUE5_ExportxN(m_dicCR[path].m_lsTransform_Cam_Tc_before, lsQuat_Cam_Tc, lsTrans_Cam_Tc, m_sSavePath);
                                if (int_CoreRet == 0)
                                {
                                    // The library output is stored on the shared CalibrationResult
                                    // before smoothing overwrites it later.
                                    m_dicCR[path].m_Rot_Cam_Tc_Quta_list = lsQuat_Cam_Tc;
                                    m_dicCR[path].m_lsTrans_Cam_Tc_list = lsTrans_Cam_Tc;

                                    lsCRInfer.Add(m_dicCR[path]);

                                    // ZXY Euler components are collected per axis for the median
                                    // below.
                                    Vector3 v3_Cam_T = BRARIBEXRotation.QuatToEuler(new Quaternion
                                    {
                                        X = (float)lsQuat_Cam_Tc[0],
                                        Y = (float)lsQuat_Cam_Tc[1],
                                        Z = (float)lsQuat_Cam_Tc[2],
                                        W = (float)lsQuat_Cam_Tc[3]
                                    }, "ZXY");
                                    lsfRodEuler_Cam_T_x.Add(v3_Cam_T.X);
                                    lsfRodEuler_Cam_T_y.Add(v3_Cam_T.Y);
                                    lsfRodEuler_Cam_T_z.Add(v3_Cam_T.Z);
                                }
                                break;
                            case enExportEngine.UE51:
                                // UE51 uses the same conversion as
                                // writeResultJson_UE5_addEncoder_LinearRegression.
                                int_CoreRet = m_vp_calib_obj.camAxisToUE5(m_dicCR[path].m_lsTransform_Cam_Tc_before, lsQuat_Cam_Tc, lsTrans_Cam_Tc, m_sSavePath);
                                if (int_CoreRet == 0)
                                {
                                    m_dicCR[path].m_Rot_Cam_Tc_Quta_list = lsQuat_Cam_Tc;
                                    m_dicCR[path].m_lsTrans_Cam_Tc_list = lsTrans_Cam_Tc;

                                    lsCRInfer.Add(m_dicCR[path]);

                                    Vector3 v3_Cam_T = BRARIBEXRotation.QuatToEuler(new Quaternion
                                    {
                                        X = (float)lsQuat_Cam_Tc[0],
                                        Y = (float)lsQuat_Cam_Tc[1],
                                        Z = (float)lsQuat_Cam_Tc[2],
                                        W = (float)lsQuat_Cam_Tc[3]
                                    }, "ZXY");
                                    lsfRodEuler_Cam_T_x.Add(v3_Cam_T.X);
                                    lsfRodEuler_Cam_T_y.Add(v3_Cam_T.Y);
                                    lsfRodEuler_Cam_T_z.Add(v3_Cam_T.Z);
                                }
                                break;
                        }
                        
                    }
                }


                // The zoom encoder is the regression input, and each translation component is
                // fitted separately in lsCRInfer order.
                List<double> lsTrans_0_x = lsCRInfer.Select(kvp => kvp.m_dZoomEncoder).ToList();
                List<double> lsTrans_1_x = lsCRInfer.Select(kvp => kvp.m_lsTrans_Cam_Tc_list[0]).ToList();
                List<double> lsTrans_1_y = lsCRInfer.Select(kvp => kvp.m_lsTrans_Cam_Tc_list[1]).ToList();
                List<double> lsTrans_1_z = lsCRInfer.Select(kvp => kvp.m_lsTrans_Cam_Tc_list[2]).ToList();

                //使用線性回歸
                List<double> fTrans_X_pred = new List<double>();
                List<double> fTrans_Y_pred = new List<double>();
                List<double> fTrans_Z_pred = new List<double>();

                // With one entry there is nothing to fit, so its measured translation is used
                // directly. Two or more entries go through DoLinearRegression.
                if (lsCRInfer.Count == 1)
                {
                    // These lists are the same objects as the measured lists. Writing them back in
                    // the loop below stores the values each entry already had.
                    fTrans_X_pred = lsTrans_1_x;
                    fTrans_Y_pred = lsTrans_1_y;
                    fTrans_Z_pred = lsTrans_1_z;
                }
                else
                {
                    fTrans_X_pred = DoLinearRegression(lsTrans_0_x, lsTrans_1_x);
                    fTrans_Y_pred = DoLinearRegression(lsTrans_0_x, lsTrans_1_y);
                    fTrans_Z_pred = DoLinearRegression(lsTrans_0_x, lsTrans_1_z);
                }

                // Sorting each axis on its own gives a per-axis median that may combine angles
                // from different samples.
                lsfRodEuler_Cam_T_x.Sort();
                lsfRodEuler_Cam_T_y.Sort();
                lsfRodEuler_Cam_T_z.Sort();
                // Count / 2 selects the middle element, or the upper middle for even counts. With
                // one entry it is index 0, so the median rotation equals that entry's own
                // rotation.
                int int_rodIndex = lsCRInfer.Count / 2;

                V3RotMedian = new Vector3
                {
                    X = (float)lsfRodEuler_Cam_T_x[int_rodIndex],
                    Y = (float)lsfRodEuler_Cam_T_y[int_rodIndex],
                    Z = (float)lsfRodEuler_Cam_T_z[int_rodIndex]
                };

                // The median angles become one quaternion with the same ZXY order.
                Quaternion vRot = BRARIBEXRotation.EulerToQuat(V3RotMedian, "ZXY");

                // Every entry receives its fitted translation and the shared median rotation.
                // These are the m_dicCR objects, so the dictionary changes too.
                for (int i = 0; i < lsCRInfer.Count; i++)
                {
                    lsCRInfer[i].m_lsTrans_Cam_Tc_list[0] = fTrans_X_pred[i];
                    lsCRInfer[i].m_lsTrans_Cam_Tc_list[1] = fTrans_Y_pred[i];
                    lsCRInfer[i].m_lsTrans_Cam_Tc_list[2] = fTrans_Z_pred[i];
                    lsCRInfer[i].m_Rot_Cam_Tc_Quta_list[0] = vRot.X;
                    lsCRInfer[i].m_Rot_Cam_Tc_Quta_list[1] = vRot.Y;
                    lsCRInfer[i].m_Rot_Cam_Tc_Quta_list[2] = vRot.Z;
                    lsCRInfer[i].m_Rot_Cam_Tc_Quta_list[3] = vRot.W;
                }


                //引擎、格式判斷
                var serializer = new JsonSerializer();
                var lensFile = new JObject();
                string sLensFilePath = string.Format("{0}\\{1}", m_sExportLensFilePath, m_sExportLensFileName);

                // The metadata is identical to the other export. It is serialized and reparsed to
                // get a JObject.
                var metadata = new
                {
                    guid = "LensFile",
                    version = "0.0.0",
                    device = new[] {
                                    "None",
                                    "None",
                                    "Spherical"
                                },
                    lensModel = "ULensTest",
                    calibrationType = "OpenCV",
                    cx_fy_adjustmentType = "Normalized",
                    cx_fy_adjustment = "Normalized",
                    lensComponentVersions = new JArray()
                };
                JObject oMetadata = JObject.Parse(JsonConvert.SerializeObject(metadata));

                // A missing sensor size is replaced by 1 x 1 mm, and the field keeps the
                // replacement.
                if (m_lsSensorSizeWH.Count == 0)
                {
                    m_lsSensorSizeWH = new List<double> { 1, 1 };
                }
                // A zero width or height is written as "1", and all values are written as strings.
                JObject oSensorSize = new JObject()
                {
                    { "width", m_lsSensorSizeWH[0] != 0 ? m_lsSensorSizeWH[0].ToString() : "1" },
                    { "height", m_lsSensorSizeWH[1] != 0 ? m_lsSensorSizeWH[1].ToString() : "1" },
                    { "units", "Millimeters" },
                };

                JObject oImageDimensions = new JObject()
                {
                    { "width", m_nCamResolutionW.ToString()},
                    { "height", m_nCamResolutionH.ToString()   },
                };

                string sFxy = "";
                string sCxy = "";
                string sQT = "";
                string sDistort = "";
                // Rows start with a focus encoder of 0 followed by the zoom encoder, are separated
                // by ';' and have no trailing separator.
                for (int i = 0; i < lsCRInfer.Count; i++)
                {
                    sFxy += "0, " + lsCRInfer[i].m_dZoomEncoder.ToString() + ", " + lsCRInfer[i].m_lsNorm_Fxy[0].ToString() + ", " + lsCRInfer[i].m_lsNorm_Fxy[1].ToString() + (i == lsCRInfer.Count - 1 ? "" : ";");
                    sCxy += "0, " + lsCRInfer[i].m_dZoomEncoder.ToString() + ", " + lsCRInfer[i].m_lsNorm_Cxy[0].ToString() + ", " + lsCRInfer[i].m_lsNorm_Cxy[1].ToString() + (i == lsCRInfer.Count - 1 ? "" : ";");
                    sQT += "0, " + lsCRInfer[i].m_dZoomEncoder.ToString() +
                        ", " + lsCRInfer[i].m_Rot_Cam_Tc_Quta_list[0].ToString() +
                        ", " + lsCRInfer[i].m_Rot_Cam_Tc_Quta_list[1].ToString() +
                        ", " + lsCRInfer[i].m_Rot_Cam_Tc_Quta_list[2].ToString() +
                        ", " + lsCRInfer[i].m_Rot_Cam_Tc_Quta_list[3].ToString() +
                        ", " + lsCRInfer[i].m_lsTrans_Cam_Tc_list[0].ToString() +
                        ", " + lsCRInfer[i].m_lsTrans_Cam_Tc_list[1].ToString() +
                        ", " + lsCRInfer[i].m_lsTrans_Cam_Tc_list[2].ToString() +
                        (i == lsCRInfer.Count - 1 ? "" : ";");
                    // This reorders the OpenCV-ordered coefficients k1, k2, p1, p2, k3 into the
                    // header order K1, K2, K3, P1, P2.
                    sDistort += "0, " + lsCRInfer[i].m_dZoomEncoder.ToString() +
                        ", " + lsCRInfer[i].m_lsDistort[0].ToString() +
                        ", " + lsCRInfer[i].m_lsDistort[1].ToString() +
                        ", " + lsCRInfer[i].m_lsDistort[4].ToString() +
                        ", " + lsCRInfer[i].m_lsDistort[2].ToString() +
                        ", " + lsCRInfer[i].m_lsDistort[3].ToString() +
                        (i == lsCRInfer.Count - 1 ? "" : ";");
                }
                JArray oCamParamTable = new JArray
                {
                    new JObject()
                    {
                        {"parameterName", "FocalLengthTable" },
                        {"header", "FocusEncoder, ZoomEncoder, Fx, Fy" },
                        {"data", sFxy }
                    },
                    new JObject()
                    {
                        {"parameterName", "ImageCenterTable" },
                        {"header", "FocusEncoder, ZoomEncoder, Cx, Cy" },
                        {"data", sCxy }
                    },
                    new JObject()
                    {
                        {"parameterName", "NodalOffsetTable" },
                        {"header", "FocusEncoder, ZoomEncoder, Qx, Qy, Qz, Qw, Tx, Ty, Tz" },
                        {"data", sQT }
                    },
                    new JObject()
                    {
                        {"parameterName", "DistortionTable" },
                        {"header", "FocusEncoder, ZoomEncoder, K1, K2, K3, P1, P2" },
                        {"data", sDistort }
                    }
                };

                // Empty pieces, such as the one after a trailing ';', are skipped in the loop.
                List<string> lsFocusEncoders = m_sSelectedFocusMapping.Split(';').ToList();

                string sOutput = "";
                int nFocusCount = 0;
                foreach (string input in lsFocusEncoders)
                {
                    if (input == "") continue;

                    var iFind = m_lsMappingTbl.Find(item => item.m_lblInput.Text == input);
                    // Unmapped selections are skipped without advancing nFocusCount, so no stray
                    // separator is added.
                    if (iFind.m_lblMapping == null)
                    {
                        continue;
                    }
                    // The selected value is scaled by 100; "0.8" becomes "80". Parsing and
                    // formatting follow the current culture.
                    string sInputValue = (Convert.ToDouble(input) * 100).ToString();

                    sOutput += (nFocusCount == 0 ? "" : ";") + iFind.m_lblMapping.Text + "," + sInputValue;
                    nFocusCount++;
                }
                //========編碼器表=====
                JArray oEncoderTable = new JArray
                {
                    new JObject()
                    {
                        {"parameterName", "Focus" },
                        {"header", "FocusEncoder, FocusCM" },
                        {"data", sOutput }
                    },
                    new JObject()
                    {
                        {"parameterName", "Iris" },
                        {"header", "IrisEncoder, IrisFstop" },
                        {"data", "" }
                    }
                };
                //=====================

                lensFile.Add("metadata", oMetadata);
                lensFile.Add("sensorDimensions", oSensorSize);
                lensFile.Add("imageDimensions", oImageDimensions);
                lensFile.Add("cameraParameterTables", oCamParamTable);
                lensFile.Add("encoderTables", oEncoderTable);

                // The file is written next to the export name with ".ulens" appended, replacing
                // any existing file.
                using (StreamWriter sw = new StreamWriter(sLensFilePath + ".ulens"))
                using (JsonWriter writer = new JsonTextWriter(sw))
                {
                    serializer.Serialize(writer, lensFile);
                }

                return true;
            }
            catch (Exception e)
            {
                // The log tag matches the other export method, so the stack trace is the way to
                // tell which one failed.
                FormatLine("writeResultJsonUE5", e.StackTrace + "," + e.ToString());
                return false;
            }
        }
    }
}
