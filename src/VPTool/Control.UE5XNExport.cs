/*
 * Exports the calibration results held in m_dicCR as an Unreal Engine 5 lens file, written as JSON
 * with a .ulens extension, in two variants. Both methods keep the results whose key matches the
 * selected lens-file list. They convert each kept result's camera transform to a quaternion and a
 * translation through m_vp_calib_obj and store those back on the shared result objects. They then
 * write metadata, sensor and image sizes, four zoom-keyed parameter tables and a focus encoder
 * table. The origin-curve variant writes each result's own nodal offset; the linear-regression
 * variant replaces every translation with a fitted value and every rotation with one per-axis
 * median rotation. Any exception is logged through FormatLine and becomes a false return.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace VPTool
{
    public partial class Control
    {

        /// <summary>
        /// Writes each selected result's own converted rotation and translation into the nodal
        /// offset table, so the exported curve follows the measured values point by point. Returns
        /// true after the file is written and false on any exception. In that case, results already
        /// converted keep their new rotation and translation lists.
        /// </summary>
        public bool writeResultJson_UE5XN_addEncoder_originCurve()
        {
            try
            {
                string sSaveSubPath;
                sSaveSubPath = string.Format($"{m_sSavePath}\\{m_sLibLogFolder}");
                if (!Directory.Exists(sSaveSubPath))
                    Directory.CreateDirectory(sSaveSubPath);

                List<CalibrationResult> lsCRTemp = new List<CalibrationResult>();
                List<string> lsSelectLensFiles = new List<string>();

                // The selection string is expected to end with ';', which the Substring drops
                // before splitting, so "a;b;" gives ["a", "b"]. An empty selection leaves the list
                // empty and, by the test below, exports every result.
                if (m_sSelectedLensFiles != "")
                    lsSelectLensFiles = m_sSelectedLensFiles.Substring(0, m_sSelectedLensFiles.Length - 1).Split(';').ToList();

                foreach (string key in m_dicCR.Keys)
                {
                    // A result is kept when any selected entry contains the timestamp text derived
                    // from its key. Matching is by substring, so one entry can match several keys.
                    string sTransform = ConvertFileNameToMMddHHmm(key);
                    var itemSelect = lsSelectLensFiles.Find(x => x.Contains(sTransform));
                    if (itemSelect != null || m_sSelectedLensFiles == "")
                    {
                        List<double> rotation_quat = new List<double>();
                        List<double> trans_UE5 = new List<double>();
                        // The conversion fills the two empty lists in place, and only a zero
                        // return counts as success. Failed results are left out of every table
                        // rather than stopping the export.
                        int nResult = m_vp_calib_obj.camAxisToUE5_ExportxN(m_dicCR[key].m_lsTransform_Cam_Tc_before, rotation_quat, trans_UE5, m_sSavePath);
                        if (nResult == 0)
                        {
                            // Storing the lists on the m_dicCR entry means the converted values
                            // stay on the result after this method returns, and lsCRTemp holds
                            // those same objects.
                            m_dicCR[key].m_Rot_Cam_Tc_Quta_list = rotation_quat;
                            m_dicCR[key].m_lsTrans_Cam_Tc_list = trans_UE5;
                            lsCRTemp.Add(m_dicCR[key]);
                        }
                    }

                }

                JsonSerializer serializer = new JsonSerializer();
                JObject root = new JObject();
                string sExportPath = string.Format($"{m_sExportLensFilePath}\\{m_sExportLensFileName}");
                //Metadata
                var obj1 = new
                {
                    fileFormat = "LensFile",
                    fileVersion = "0.0.0",
                    lensModel = new
                    {
                        menuPath = "None",
                        material = "None",
                        type = "Spherical"
                    },
                    lensInfo = "ULensTest",
                    calibration = "OpenCV",
                    intrinsicMapParameterization = "Normalized",
                    distortionMapParameterization = "Normalized",
                    distortionSource = new JArray()
                };

                // The anonymous object is serialized and reparsed to get a JObject that can be
                // added to root; the empty distortionSource array comes out as [].
                JObject oMetadata = JObject.Parse(JsonConvert.SerializeObject(obj1));

                // An empty sensor size is replaced on the field itself, so later calls also see
                // {1, 1}; a zero width or height is written as "1" without changing the field.
                if (m_lsSensorSizeWH.Count == 0)
                {
                    m_lsSensorSizeWH = new List<double>() { 1, 1 };
                }

                JObject oSensorDimensions = new JObject
                {
                    { "width", (m_lsSensorSizeWH[0] != 0) ? m_lsSensorSizeWH[0].ToString() : "1" },
                    { "height", (m_lsSensorSizeWH[1] != 0) ?m_lsSensorSizeWH[1].ToString() : "1" },
                    { "units", "Millimeters" }
                };

                JObject oImageDimensions = new JObject
                {
                    { "width", m_nCamResolutionW.ToString() },
                    { "height", m_nCamResolutionH.ToString() },
                };

                string strFocalLength = "";
                string strImageCenter = "";
                string strNodalOffset = "";
                string strDistortion = "";

                // Each table row is "focus, zoom, values..." with the focus encoder fixed at 0,
                // and rows are joined by ';' with none after the last. For two results at zoom 0
                // and 100 with normalized Fx, Fy of 0.8, 0.81 and 0.9, 0.91, the focal-length data
                // reads "0, 0, 0.8, 0.81;0, 100, 0.9, 0.91". With no kept results, every data
                // string stays empty.
                for (int i = 0; i < lsCRTemp.Count; i++)
                {
                    strFocalLength += "0, " + lsCRTemp[i].m_dZoomEncoder.ToString() + ", " + lsCRTemp[i].m_lsNorm_Fxy[0] + ", " + lsCRTemp[i].m_lsNorm_Fxy[1] + ((i == lsCRTemp.Count - 1) ? "" : ";");
                    strImageCenter += "0, " + lsCRTemp[i].m_dZoomEncoder.ToString() + ", " + lsCRTemp[i].m_lsNorm_Cxy[0] + ", " + lsCRTemp[i].m_lsNorm_Cxy[1] + ((i == lsCRTemp.Count - 1) ? "" : ";");
                    // Quaternion components go out in x, y, z, w order followed by the
                    // translation, matching the NodalOffsetTable header.
                    strNodalOffset += "0, " + lsCRTemp[i].m_dZoomEncoder.ToString() + ", " + lsCRTemp[i].m_Rot_Cam_Tc_Quta_list[0] + ", " + lsCRTemp[i].m_Rot_Cam_Tc_Quta_list[1] + ", " + lsCRTemp[i].m_Rot_Cam_Tc_Quta_list[2] + ", " + lsCRTemp[i].m_Rot_Cam_Tc_Quta_list[3] + ", "
                        + lsCRTemp[i].m_lsTrans_Cam_Tc_list[0] + ", " + lsCRTemp[i].m_lsTrans_Cam_Tc_list[1] + ", " + lsCRTemp[i].m_lsTrans_Cam_Tc_list[2] + ((i == lsCRTemp.Count - 1) ? "" : ";");
                    // The distortion list is read in the order k1, k2, p1, p2, k3, so indices 0,
                    // 1, 4, 2, 3 are written to fill the K1, K2, K3, P1, P2 columns.
                    strDistortion += "0, " + lsCRTemp[i].m_dZoomEncoder.ToString() + ", " + lsCRTemp[i].m_lsDistort[0] + ", " + lsCRTemp[i].m_lsDistort[1] + ", " + lsCRTemp[i].m_lsDistort[4] + ", " + lsCRTemp[i].m_lsDistort[2] + ", " + lsCRTemp[i].m_lsDistort[3] + ((i == lsCRTemp.Count - 1) ? "" : ";");
                }

                var cameraParameterTables = new JArray
                {
                    new JObject
                    {
                        {"parameterName", "FocalLengthTable"},
                        {"header", $"FocusEncoder, ZoomEncoder, Fx, Fy"},
                        {"data", strFocalLength}
                    },
                     new JObject
                    {
                        {"parameterName", "ImageCenterTable"},
                        {"header", $"FocusEncoder, ZoomEncoder, Cx, Cy"},
                        {"data", strImageCenter}
                    },
                    new JObject
                    {
                        {"parameterName", "NodalOffsetTable"},
                        {"header", $"FocusEncoder, ZoomEncoder, Qx, Qy, Qz, Qw, Tx, Ty, Tz"},
                        {"data", strNodalOffset}
                    },
                    new JObject
                    {
                        {"parameterName", "DistortionTable"},
                        {"header", $"FocusEncoder, ZoomEncoder, K1, K2, K3, P1, P2"},
                        {"data", strDistortion}
                    }
                };

                // Each non-empty entry of the focus selection serves twice: as the lookup key into
                // m_lsMappingTbl, matched against the input label text, and as a number scaled by
                // 100 for the FocusCM column. For entry "1.5" with a mapping label of "2048", the
                // row is "2048,150".
                List<string> selectedItem = m_sSelectedFocusMapping.Split(';').ToList();
                string strFocusTable = "";
                int selectTemp = 0;
                foreach (string p in selectedItem)
                {
                    // Empty entries, such as the one after a trailing ';', are skipped.
                    if (p == "")
                        continue;
                    var item = m_lsMappingTbl.Find(x => x.m_lblInput.Text == p);
                    string strMapping = (Convert.ToDouble(p) * 100.0).ToString();
                    // selectTemp counts written rows so the ';' separator goes only between rows;
                    // skipped empty entries do not count.
                    strFocusTable += (selectTemp == 0 ? "" : ";") + item.m_lblMapping.Text + "," + strMapping;
                    selectTemp++;
                }

                // The iris table is written with its header but no data rows.
                JArray objLensEncoders = new JArray
                {
                     new JObject
                    {
                        {"parameterName", "Focus"},
                        {"header", $"FocusEncoder, FocusCM"},
                        {"data", strFocusTable}
                    },
                     new JObject
                    {
                        {"parameterName", "Iris"},
                        {"header", $"IrisEncoder, IrisFstop"},
                        {"data", ""}
                    }
                };

                root.Add("metadata", oMetadata);
                root.Add("sensorDimensions", oSensorDimensions);
                root.Add("imageDimensions", oImageDimensions);
                root.Add("cameraParameterTables", cameraParameterTables);
                root.Add("encoderTables", objLensEncoders);
                // The StreamWriter replaces any existing file at the export path with .ulens
                // appended. Both writers are disposed, which flushes the JSON, before true is
                // returned.
                using (StreamWriter sw = new StreamWriter(sExportPath + ".ulens"))
                using (JsonWriter writer = new JsonTextWriter(sw))
                {
                    serializer.Serialize(writer, root);
                }

                return true;
            }
            catch (Exception ex)
            {
                // The stack trace and the full exception text are logged together under one tag.
                FormatLine("writeResultJsonUE5", ex.StackTrace + "," + ex.ToString());
                return false;
            }
        }
        /// <summary>
        /// Exports the same tables as the origin-curve method, but first smooths the nodal offsets.
        /// Translations are replaced by a fit against the zoom encoder, and every row gets one
        /// shared rotation. The smoothed values are written into the shared result objects, so
        /// m_dicCR keeps them after the call.
        /// </summary>
        public bool writeResultJson_UE5XN_addEncoder_LinearRegression()
        {
            try
            {
                string sSaveSubPath;
                sSaveSubPath = string.Format($"{m_sSavePath}\\{m_sLibLogFolder}");
                if (!Directory.Exists(sSaveSubPath))
                    Directory.CreateDirectory(sSaveSubPath);

                List<CalibrationResult> lsCRTemp = new List<CalibrationResult>();
                List<string> lsSelectLensFiles = new List<string>();

                // x, y and z collect one Euler angle per converted result, in the same order as
                // lsCRTemp.
                List<double> x = new List<double>();
                List<double> y = new List<double>();
                List<double> z = new List<double>();
                if (m_sSelectedLensFiles != "")
                    lsSelectLensFiles = m_sSelectedLensFiles.Substring(0, m_sSelectedLensFiles.Length - 1).Split(';').ToList();

                foreach (string key in m_dicCR.Keys)
                {
                    string sTransform = ConvertFileNameToMMddHHmm(key);
                    var itemSelect = lsSelectLensFiles.Find(s => s.Contains(sTransform));
                    if (itemSelect != null || m_sSelectedLensFiles == "")
                    {
                        List<double> rotation_quat = new List<double>();
                        List<double> trans_UE5 = new List<double>();
                        int nResult = m_vp_calib_obj.camAxisToUE5_ExportxN(m_dicCR[key].m_lsTransform_Cam_Tc_before, rotation_quat, trans_UE5, m_sSavePath);
                        if (nResult == 0)
                        {
                            m_dicCR[key].m_Rot_Cam_Tc_Quta_list = rotation_quat;
                            m_dicCR[key].m_lsTrans_Cam_Tc_list = trans_UE5;
                            lsCRTemp.Add(m_dicCR[key]);
                            // The quaternion is narrowed to float for System.Numerics and split
                            // into angles with the "ZXY" order, giving one angle per axis for the
                            // median step below.
                            var euler = BRARIBEXRotation.QuatToEuler(
                            new System.Numerics.Quaternion() { X = (float)rotation_quat[0], Y = (float)rotation_quat[1], Z = (float)rotation_quat[2], W = (float)rotation_quat[3] }
                            , "ZXY");
                            x.Add(euler.X);
                            y.Add(euler.Y);
                            z.Add(euler.Z);
                        }
                    }

                }

                // These four lists share lsCRTemp's order, so index i of each input belongs to
                // result i.
                List<double> zoomEncoderList = lsCRTemp.Select(kvp => kvp.m_dZoomEncoder).ToList();
                List<double> xData = lsCRTemp.Select(kvp => kvp.m_lsTrans_Cam_Tc_list[0]).ToList();
                List<double> yData = lsCRTemp.Select(kvp => kvp.m_lsTrans_Cam_Tc_list[1]).ToList();
                List<double> zData = lsCRTemp.Select(kvp => kvp.m_lsTrans_Cam_Tc_list[2]).ToList();

                // Fits X, Y and Z separately against the zoom encoder; the returned lists are
                // indexed like lsCRTemp, one value per exported result.
                List<double> linearResultX = DoLinearRegression(zoomEncoderList, xData);
                List<double> linearResultY = DoLinearRegression(zoomEncoderList, yData);
                List<double> linearResultZ = DoLinearRegression(zoomEncoderList, zData);

                // Each angle list is sorted on its own and the entry at Count / 2 taken, giving a
                // per-axis median. For even counts this is the upper middle: 4 results give index
                // 2, the third smallest. The three angles may come from different results. With no
                // kept results, index 0 is out of range and the method returns false through the
                // catch.
                x.Sort();
                y.Sort();
                z.Sort();
                int nMiddle = lsCRTemp.Count / 2;
                // The angles are decomposed above and rebuilt here with the same "ZXY" order;
                // changing either order changes the exported rotation.
                var middleQuat = BRARIBEXRotation.EulerToQuat(
                            new System.Numerics.Vector3() { X = (float)x[nMiddle], Y = (float)y[nMiddle], Z = (float)z[nMiddle] }
                            , "ZXY");

                // Overwrites, in place, the lists the results already hold, so the tables below
                // read the fitted translation and the median rotation; the float quaternion
                // components are widened back to double.
                for (int i = 0; i < lsCRTemp.Count; i++)
                {
                    lsCRTemp[i].m_lsTrans_Cam_Tc_list[0] = linearResultX[i];
                    lsCRTemp[i].m_lsTrans_Cam_Tc_list[1] = linearResultY[i];
                    lsCRTemp[i].m_lsTrans_Cam_Tc_list[2] = linearResultZ[i];
                    lsCRTemp[i].m_Rot_Cam_Tc_Quta_list[0] = middleQuat.X;
                    lsCRTemp[i].m_Rot_Cam_Tc_Quta_list[1] = middleQuat.Y;
                    lsCRTemp[i].m_Rot_Cam_Tc_Quta_list[2] = middleQuat.Z;
                    lsCRTemp[i].m_Rot_Cam_Tc_Quta_list[3] = middleQuat.W;
                }

                // From here the file is built exactly as in the origin-curve export; only the
                // nodal offset rows now carry the smoothed values.
                JsonSerializer serializer = new JsonSerializer();
                JObject root = new JObject();
                string sExportPath = string.Format($"{m_sExportLensFilePath}\\{m_sExportLensFileName}");
                //Metadata
                var obj1 = new
                {
                    fileFormat = "LensFile",
                    fileVersion = "0.0.0",
                    lensModel = new
                    {
                        menuPath = "None",
                        material = "None",
                        type = "Spherical"
                    },
                    lensInfo = "ULensTest",
                    calibration = "OpenCV",
                    intrinsicMapParameterization = "Normalized",
                    distortionMapParameterization = "Normalized",
                    distortionSource = new JArray()
                };

                JObject oMetadata = JObject.Parse(JsonConvert.SerializeObject(obj1));

                // As in the other export, an empty sensor size is set to {1, 1} on the field
                // itself, and zero sizes are written as "1".
                if (m_lsSensorSizeWH.Count == 0)
                {
                    m_lsSensorSizeWH = new List<double>() { 1, 1 };
                }

                JObject oSensorDimensions = new JObject
                {
                    { "width", (m_lsSensorSizeWH[0] != 0) ? m_lsSensorSizeWH[0].ToString() : "1" },
                    { "height", (m_lsSensorSizeWH[1] != 0) ?m_lsSensorSizeWH[1].ToString() : "1" },
                    { "units", "Millimeters" }
                };

                JObject oImageDimensions = new JObject
                {
                    { "width", m_nCamResolutionW.ToString() },
                    { "height", m_nCamResolutionH.ToString() },
                };

                string strFocalLength = "";
                string strImageCenter = "";
                string strNodalOffset = "";
                string strDistortion = "";

                for (int i = 0; i < lsCRTemp.Count; i++)
                {
                    strFocalLength += "0, " + lsCRTemp[i].m_dZoomEncoder.ToString() + ", " + lsCRTemp[i].m_lsNorm_Fxy[0] + ", " + lsCRTemp[i].m_lsNorm_Fxy[1] + ((i == lsCRTemp.Count - 1) ? "" : ";");
                    strImageCenter += "0, " + lsCRTemp[i].m_dZoomEncoder.ToString() + ", " + lsCRTemp[i].m_lsNorm_Cxy[0] + ", " + lsCRTemp[i].m_lsNorm_Cxy[1] + ((i == lsCRTemp.Count - 1) ? "" : ";");
                    // Every row repeats the same median quaternion, while Tx, Ty and Tz carry the
                    // fitted translation for that row's zoom encoder.
                    strNodalOffset += "0, " + lsCRTemp[i].m_dZoomEncoder.ToString() + ", " + lsCRTemp[i].m_Rot_Cam_Tc_Quta_list[0] + ", " + lsCRTemp[i].m_Rot_Cam_Tc_Quta_list[1] + ", " + lsCRTemp[i].m_Rot_Cam_Tc_Quta_list[2] + ", " + lsCRTemp[i].m_Rot_Cam_Tc_Quta_list[3] + ", "
                        + lsCRTemp[i].m_lsTrans_Cam_Tc_list[0] + ", " + lsCRTemp[i].m_lsTrans_Cam_Tc_list[1] + ", " + lsCRTemp[i].m_lsTrans_Cam_Tc_list[2] + ((i == lsCRTemp.Count - 1) ? "" : ";");
                    // Distortion columns are reordered the same way as in the origin-curve export:
                    // indices 0, 1, 4, 2, 3 for K1, K2, K3, P1, P2.
                    strDistortion += "0, " + lsCRTemp[i].m_dZoomEncoder.ToString() + ", " + lsCRTemp[i].m_lsDistort[0] + ", " + lsCRTemp[i].m_lsDistort[1] + ", " + lsCRTemp[i].m_lsDistort[4] + ", " + lsCRTemp[i].m_lsDistort[2] + ", " + lsCRTemp[i].m_lsDistort[3] + ((i == lsCRTemp.Count - 1) ? "" : ";");
                }

                var cameraParameterTables = new JArray
                {
                    new JObject
                    {
                        {"parameterName", "FocalLengthTable"},
                        {"header", $"FocusEncoder, ZoomEncoder, Fx, Fy"},
                        {"data", strFocalLength}
                    },
                     new JObject
                    {
                        {"parameterName", "ImageCenterTable"},
                        {"header", $"FocusEncoder, ZoomEncoder, Cx, Cy"},
                        {"data", strImageCenter}
                    },
                    new JObject
                    {
                        {"parameterName", "NodalOffsetTable"},
                        {"header", $"FocusEncoder, ZoomEncoder, Qx, Qy, Qz, Qw, Tx, Ty, Tz"},
                        {"data", strNodalOffset}
                    },
                    new JObject
                    {
                        {"parameterName", "DistortionTable"},
                        {"header", $"FocusEncoder, ZoomEncoder, K1, K2, K3, P1, P2"},
                        {"data", strDistortion}
                    }
                };

                // Focus rows pair each selected mapping label with the entry times 100; an entry
                // without a matching mapping row ends the export with false.
                List<string> selectedItem = m_sSelectedFocusMapping.Split(';').ToList();
                string strFocusTable = "";
                int selectTemp = 0;
                foreach (string p in selectedItem)
                {
                    if (p == "")
                        continue;
                    var item = m_lsMappingTbl.Find(m => m.m_lblInput.Text == p);
                    string strMapping = (Convert.ToDouble(p) * 100.0).ToString();
                    strFocusTable += (selectTemp == 0 ? "" : ";") + item.m_lblMapping.Text + "," + strMapping;
                    selectTemp++;
                }

                JArray objLensEncoders = new JArray
                {
                     new JObject
                    {
                        {"parameterName", "Focus"},
                        {"header", $"FocusEncoder, FocusCM"},
                        {"data", strFocusTable}
                    },
                     new JObject
                    {
                        {"parameterName", "Iris"},
                        {"header", $"IrisEncoder, IrisFstop"},
                        {"data", ""}
                    }
                };

                root.Add("metadata", oMetadata);
                root.Add("sensorDimensions", oSensorDimensions);
                root.Add("imageDimensions", oImageDimensions);
                root.Add("cameraParameterTables", cameraParameterTables);
                root.Add("encoderTables", objLensEncoders);
                // Writing starts only after the whole root is built, so an exception before this
                // point leaves any existing file at this path unchanged.
                using (StreamWriter sw = new StreamWriter(sExportPath + ".ulens"))
                using (JsonWriter writer = new JsonTextWriter(sw))
                {
                    serializer.Serialize(writer, root);
                }

                return true;
            }
            catch (Exception ex)
            {
                // Logs under the same tag as the origin-curve export, so these log lines do not
                // tell the two methods apart.
                FormatLine("writeResultJsonUE5", ex.StackTrace + "," + ex.ToString());
                return false;
            }
        }
    }
}
