/*
 * Exports the calibration results held in m_dicCR as a .ulens JSON lens file, returning true on
 * success or false after logging any exception. It first filters the results against the
 * ';'-separated m_sSelectedLensFiles selection. Each kept result's camera transform then goes
 * through m_vp_calib_obj.camAxisToUE5, and the returned rotation and translation are written back
 * into the shared CalibrationResult objects before serialization. Camera parameter tables are
 * built as text rows keyed by focus and zoom encoder values, and a focus encoder table is built
 * from the selected rows of m_lsMappingTbl. The lens-breathing variant keys rows by each result's
 * own focus encoder. The origin-curve variant writes 0 in that column and saves into the
 * m_sUEOriginCurve folder instead of m_sExportLensFilePath.
 */
using Emgu.CV;
using Emgu.CV.CvEnum;
using Emgu.CV.Structure;
using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Numerics;
using System.Collections.Generic;
using Emgu.CV.Util;
using vp_calibration_wrapper;
using System.Collections.Concurrent;
using System.Net.NetworkInformation;
using System.Web.Services.Description;
using MathNet.Numerics.RootFinding;
using MathNet.Numerics;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;
using System.Dynamic;
using FastBitmapLib;
using System.IO.Compression;

namespace VPTool
{
    public partial class Control
    {
        /// <summary>
        /// Writes m_sExportLensFilePath\m_sExportLensFileName.ulens with each camera parameter row
        /// keyed by the result's own focus and zoom encoder values, so several focus positions at
        /// one zoom stay as separate rows.
        /// </summary>
        public bool writeResultJson_UE5_addEncoder_LensBreathing()
        {
            try
            {
                // The log folder is created up front, while camAxisToUE5 is handed m_sSavePath
                // itself.
                string sSavePath = $@"{m_sSavePath}\{m_sLibLogFolder}";

                if (!Directory.Exists(sSavePath)) Directory.CreateDirectory(sSavePath);

                List<CalibrationResult> lsCR = new List<CalibrationResult>();
                List<string> tsLensFile = new List<string>();

                // The selection string is expected to end with a separator, which Substring drops
                // before splitting: "a;b;" becomes "a;b" and then ["a", "b"]. An empty selection
                // leaves the list empty.
                if (m_sSelectedLensFiles != "") tsLensFile = m_sSelectedLensFiles.Substring(0, m_sSelectedLensFiles.Length - 1).Split(';').ToList();

                // A result is kept when some selected lens file name contains the string
                // ConvertFileNameToMMddHHmm derives from its key; with no selection at all, every
                // result is kept.
                foreach (var sKey in m_dicCR.Keys)
                {
                    string sTransform = ConvertFileNameToMMddHHmm(sKey);
                    string sFileName = tsLensFile.Find(x => x.Contains(sTransform));

                    if (sFileName != null || m_sSelectedLensFiles == "")
                    {
                        List<double> tsTransform = new List<double>();
                        List<double> tsTrans_Cam_Tc = new List<double>();
                        // camAxisToUE5 fills the two empty lists. Only a 0 return counts as
                        // success, and results that fail are left out of the file without any log
                        // entry.
                        int nResult = m_vp_calib_obj.camAxisToUE5(m_dicCR[sKey].m_lsTransform_Cam_Tc_before, tsTransform, tsTrans_Cam_Tc, m_sSavePath);

                        if (nResult == 0)
                        {
                            // These assignments overwrite fields on the entries in m_dicCR itself,
                            // so the converted quaternion and translation stay on those objects
                            // after this method returns, and they are what the table loop below
                            // reads.
                            m_dicCR[sKey].m_Rot_Cam_Tc_Quta_list = tsTransform;
                            m_dicCR[sKey].m_lsTrans_Cam_Tc_list = tsTrans_Cam_Tc;

                            lsCR.Add(m_dicCR[sKey]);
                        }
                    }
                }

                JsonSerializer serializer = new JsonSerializer();

                JObject jsonObject = new JObject();
                // The ".ulens" extension is appended only when the file is opened.
                string strFullPath = $@"{m_sExportLensFilePath}\{m_sExportLensFileName}";

                var metadata = new
                {
                    name = "LensFile",
                    version = "0.0.0",
                    distortionDisplacementMapType = new
                    { horizontal = "None", vertical = "None", type = "Spherical" },
                    comment = "ULensTest",
                    imageCenterConvention = "OpenCV",
                    displacementMapUnits = "Normalized",
                    focalLengthUnits = "Normalized",
                    distortionParameterUnits = new JArray()
                };

                // Serializing the anonymous object and parsing it back yields a JObject that can
                // be added to the output tree alongside the hand-built JObjects.
                JObject jsonMetadata = JObject.Parse(JsonConvert.SerializeObject(metadata));

                // An empty sensor size is replaced by 1 x 1 in the field itself, so later exports
                // also see that value.
                if (m_lsSensorSizeWH.Count == 0)
                {
                    m_lsSensorSizeWH = new List<double>() { 1, 1 };
                }

                // A zero width or height is written as "1", and all dimensions are stored as
                // strings rather than JSON numbers.
                var sensorDimensions = new JObject()
                {
                    { "width", m_lsSensorSizeWH[0] != 0 ? m_lsSensorSizeWH[0].ToString() : "1" },
                    { "height", m_lsSensorSizeWH[1] != 0 ? m_lsSensorSizeWH[1].ToString() : "1" },
                    { "units", "Millimeters" }
                };
                var imageDimensions = new JObject()
                {
                    { "width", m_nCamResolutionW.ToString() },
                    { "height", m_nCamResolutionH.ToString() }
                };

                string sFocalLengthData = "";
                string sImageCenterData = "";
                string sNodalOffsetData = "";
                string sDistortionData = "";

                // Every table row is "focus, zoom, values..." with ";" between rows and none after
                // the last; two results give "f0, z0, fx0, fy0;f1, z1, fx1, fy1". An empty lsCR
                // leaves all four strings empty.
                for (int nC = 0; nC < lsCR.Count; nC++)
                {
                    sFocalLengthData += lsCR[nC].m_dFocusEncoder.ToString() + ", " + lsCR[nC].m_dZoomEncoder.ToString() + ", " + lsCR[nC].m_lsNorm_Fxy[0].ToString() + ", " + lsCR[nC].m_lsNorm_Fxy[1].ToString() + (nC == lsCR.Count - 1 ? "" : ";");
                    sImageCenterData += lsCR[nC].m_dFocusEncoder.ToString() + ", " + lsCR[nC].m_dZoomEncoder.ToString() + ", " + lsCR[nC].m_lsNorm_Cxy[0].ToString() + ", " + lsCR[nC].m_lsNorm_Cxy[1].ToString() + (nC == lsCR.Count - 1 ? "" : ";");
                    // The four quaternion components come first, then the three translation
                    // values, matching the Qx..Tz header order.
                    sNodalOffsetData += lsCR[nC].m_dFocusEncoder.ToString() + ", " + lsCR[nC].m_dZoomEncoder.ToString() + ", " + lsCR[nC].m_Rot_Cam_Tc_Quta_list[0].ToString() + ", "
                        + lsCR[nC].m_Rot_Cam_Tc_Quta_list[1].ToString() + ", " + lsCR[nC].m_Rot_Cam_Tc_Quta_list[2].ToString() + ", " + lsCR[nC].m_Rot_Cam_Tc_Quta_list[3].ToString() + ", "
                        + lsCR[nC].m_lsTrans_Cam_Tc_list[0].ToString() + ", " + lsCR[nC].m_lsTrans_Cam_Tc_list[1].ToString() + ", " + lsCR[nC].m_lsTrans_Cam_Tc_list[2].ToString() + (nC == lsCR.Count - 1 ? "" : ";");
                    // Indexes 0, 1, 4, 2, 3 put the coefficients in the header's K1, K2, K3, P1,
                    // P2 order, so m_lsDistort is read as k1, k2, p1, p2, k3, the order OpenCV
                    // uses for distortion vectors.
                    sDistortionData += lsCR[nC].m_dFocusEncoder.ToString() + ", " + lsCR[nC].m_dZoomEncoder.ToString() + ", " + lsCR[nC].m_lsDistort[0].ToString() + ", " + lsCR[nC].m_lsDistort[1].ToString()
                        + ", " + lsCR[nC].m_lsDistort[4].ToString() + ", " + lsCR[nC].m_lsDistort[2].ToString() + ", " + lsCR[nC].m_lsDistort[3].ToString() + (nC == lsCR.Count - 1 ? "" : ";");
                }

                // Each header names exactly the columns its data rows carry, so any change to a
                // row's fields must be matched here.
                var cameraParameterTables = new JArray
                {
                    new JObject
                    {
                        {"parameterName", "FocalLengthTable" },
                        {"header", "FocusEncoder, ZoomEncoder, Fx, Fy" },
                        {"data", sFocalLengthData }
                    },
                    new JObject
                    {
                        {"parameterName", "ImageCenterTable" },
                        {"header", "FocusEncoder, ZoomEncoder, Cx, Cy" },
                        {"data", sImageCenterData }
                    },
                    new JObject
                    {
                        {"parameterName", "NodalOffsetTable" },
                        {"header", "FocusEncoder, ZoomEncoder, Qx, Qy, Qz, Qw, Tx, Ty, Tz" },
                        {"data", sNodalOffsetData }
                    },
                    new JObject
                    {
                        {"parameterName", "DistortionTable" },
                        {"header", "FocusEncoder, ZoomEncoder, K1, K2, K3, P1, P2" },
                        {"data", sDistortionData }
                    }
                };

                // Each piece is an input value that is looked up by label text in m_lsMappingTbl.
                // Empty pieces, such as the one after a trailing separator, are skipped.
                List<string> tsSelectedMapping = m_sSelectedFocusMapping.Split(';').ToList();
                string sDatas = "";
                int nD = 0;

                foreach (string sMapping in tsSelectedMapping)
                {
                    if (sMapping == "") continue;

                    var mapping_val = m_lsMappingTbl.Find(x => x.m_lblInput.Text == sMapping);
                    // Pieces whose matched row has no mapping label are left out of the table.
                    if (mapping_val.m_lblMapping == null) continue;

                    // The input value is scaled by 100 for the FocusCM column, so "1.5" becomes
                    // "150". A piece that does not parse as a number throws, which fails the whole
                    // export.
                    string sData = (Convert.ToDouble(sMapping) * 100).ToString();
                    // Rows here use "," without a space. nD counts only written rows while Count
                    // includes skipped pieces, so a separator can follow the last row: "1;2;" has
                    // three pieces, both rows get ";", and the result is "e1,100;e2,200;".
                    sDatas += mapping_val.m_lblMapping.Text + "," + sData + (nD == tsSelectedMapping.Count - 1 ? "" : ";");
                    nD++;
                }

                // Removes that leftover trailing separator.
                sDatas = sDatas.TrimEnd(';');

                // The iris table is always written with empty data.
                var encoderTables = new JArray
                {
                    new JObject
                    {
                        {"parameterName", "Focus" },
                        {"header", "FocusEncoder, FocusCM" },
                        {"data", sDatas }
                    },
                    new JObject
                    {
                        {"parameterName", "Iris" },
                        {"header", "IrisEncoder, IrisFstop" },
                        {"data", "" }
                    }
                };

                // Top-level keys are added in this order and appear in the file in the same order.
                jsonObject.Add("metadata", jsonMetadata);
                jsonObject.Add("sensorDimensions", sensorDimensions);
                jsonObject.Add("imageDimensions", imageDimensions);
                jsonObject.Add("cameraParameterTables", cameraParameterTables);
                jsonObject.Add("encoderTables", encoderTables);

                // StreamWriter replaces any existing file at this path, and the serializer's
                // defaults write the JSON without indentation.
                using (StreamWriter sw = new StreamWriter($@"{strFullPath}.ulens"))
                using (JsonWriter writer = new JsonTextWriter(sw))
                {
                    serializer.Serialize(writer, jsonObject);
                }

                return true;
            }
            catch (Exception ex)
            {
                // Any exception from the steps above lands here, whether from directory creation,
                // a calibration result with too few list elements, or the file write. Both export
                // methods log under this same tag.
                FormatLine("writeResultJsonUE5", ex.StackTrace + "," + ex.ToString());
                return false;
            }
        }
        /// <summary>
        /// Follows the same steps as writeResultJson_UE5_addEncoder_LensBreathing, except that the
        /// file goes to m_sSavePath\m_sUEOriginCurve and the focus encoder column of every camera
        /// parameter table is written as 0.
        /// </summary>
        public bool writeResultJson_UE5_addEncoder_originCurve()
        {
            try
            {
                string sSavePath = $@"{m_sSavePath}\{m_sLibLogFolder}";

                if (!Directory.Exists(sSavePath)) Directory.CreateDirectory(sSavePath);

                List<CalibrationResult> lsCR = new List<CalibrationResult>();
                List<string> tsLensFile = new List<string>();

                if (m_sSelectedLensFiles != "") tsLensFile = m_sSelectedLensFiles.Substring(0, m_sSelectedLensFiles.Length - 1).Split(';').ToList();

                foreach (var sKey in m_dicCR.Keys)
                {
                    string sTransform = ConvertFileNameToMMddHHmm(sKey);
                    string sFileName = tsLensFile.Find(x => x.Contains(sTransform));

                    // The same selection rule applies: a key matching a selected file name is
                    // kept, and everything is kept when nothing is selected.
                    if (sFileName != null || m_sSelectedLensFiles == "")
                    {
                        List<double> tsTransform = new List<double>();
                        List<double> tsTrans_Cam_Tc = new List<double>();
                        // As in the other export, a successful conversion overwrites the rotation
                        // and translation lists on the shared m_dicCR entry.
                        int nResult = m_vp_calib_obj.camAxisToUE5(m_dicCR[sKey].m_lsTransform_Cam_Tc_before, tsTransform, tsTrans_Cam_Tc, m_sSavePath);

                        if (nResult == 0)
                        {
                            m_dicCR[sKey].m_Rot_Cam_Tc_Quta_list = tsTransform;
                            m_dicCR[sKey].m_lsTrans_Cam_Tc_list = tsTrans_Cam_Tc;

                            lsCR.Add(m_dicCR[sKey]);
                        }
                    }
                }

                JsonSerializer serializer = new JsonSerializer();

                JObject jsonObject = new JObject();
                string strFullPath = $@"{m_sSavePath}\{m_sUEOriginCurve}";

                // The output folder is created before the file name is appended, so only the
                // directory part is passed to CreateDirectory.
                if (!Directory.Exists(strFullPath)) Directory.CreateDirectory(strFullPath);

                strFullPath = $@"{strFullPath}\{m_sExportLensFileName}";

                var metadata = new
                {
                    name = "LensFile",
                    version = "0.0.0",
                    distortionDisplacementMapType = new
                    { horizontal = "None", vertical = "None", type = "Spherical" },
                    comment = "ULensTest",
                    imageCenterConvention = "OpenCV",
                    displacementMapUnits = "Normalized",
                    focalLengthUnits = "Normalized",
                    distortionParameterUnits = new JArray()
                };

                JObject jsonMetadata = JObject.Parse(JsonConvert.SerializeObject(metadata));

                if (m_lsSensorSizeWH.Count == 0)
                {
                    m_lsSensorSizeWH = new List<double>() { 1, 1 };
                }

                var sensorDimensions = new JObject()
                {
                    { "width", m_lsSensorSizeWH[0] != 0 ? m_lsSensorSizeWH[0].ToString() : "1" },
                    { "height", m_lsSensorSizeWH[1] != 0 ? m_lsSensorSizeWH[1].ToString() : "1" },
                    { "units", "Millimeters" }
                };
                var imageDimensions = new JObject()
                {
                    { "width", m_nCamResolutionW.ToString() },
                    { "height", m_nCamResolutionH.ToString() }
                };

                string sFocalLengthData = "";
                string sImageCenterData = "";
                string sNodalOffsetData = "";
                string sDistortionData = "";

                for (int nC = 0; nC < lsCR.Count; nC++)
                {
                    // The constant "0" replaces the focus encoder, so rows differ only by zoom;
                    // two results at the same zoom produce two rows with identical keys.
                    sFocalLengthData += "0, " + lsCR[nC].m_dZoomEncoder.ToString() + ", " + lsCR[nC].m_lsNorm_Fxy[0].ToString() + ", " + lsCR[nC].m_lsNorm_Fxy[1].ToString() + (nC == lsCR.Count - 1 ? "" : ";");
                    sImageCenterData += "0, " + lsCR[nC].m_dZoomEncoder.ToString() + ", " + lsCR[nC].m_lsNorm_Cxy[0].ToString() + ", " + lsCR[nC].m_lsNorm_Cxy[1].ToString() + (nC == lsCR.Count - 1 ? "" : ";");
                    sNodalOffsetData += "0, " + lsCR[nC].m_dZoomEncoder.ToString() + ", " + lsCR[nC].m_Rot_Cam_Tc_Quta_list[0].ToString() + ", "
                        + lsCR[nC].m_Rot_Cam_Tc_Quta_list[1].ToString() + ", " + lsCR[nC].m_Rot_Cam_Tc_Quta_list[2].ToString() + ", " + lsCR[nC].m_Rot_Cam_Tc_Quta_list[3].ToString() + ", "
                        + lsCR[nC].m_lsTrans_Cam_Tc_list[0].ToString() + ", " + lsCR[nC].m_lsTrans_Cam_Tc_list[1].ToString() + ", " + lsCR[nC].m_lsTrans_Cam_Tc_list[2].ToString() + (nC == lsCR.Count - 1 ? "" : ";");
                    // The same 0, 1, 4, 2, 3 reordering maps m_lsDistort onto the K1, K2, K3, P1,
                    // P2 header.
                    sDistortionData += "0, " + lsCR[nC].m_dZoomEncoder.ToString() + ", " + lsCR[nC].m_lsDistort[0].ToString() + ", " + lsCR[nC].m_lsDistort[1].ToString()
                        + ", " + lsCR[nC].m_lsDistort[4].ToString() + ", " + lsCR[nC].m_lsDistort[2].ToString() + ", " + lsCR[nC].m_lsDistort[3].ToString() + (nC == lsCR.Count - 1 ? "" : ";");
                }

                var cameraParameterTables = new JArray
                {
                    new JObject
                    {
                        {"parameterName", "FocalLengthTable" },
                        {"header", "FocusEncoder, ZoomEncoder, Fx, Fy" },
                        {"data", sFocalLengthData }
                    },
                    new JObject
                    {
                        {"parameterName", "ImageCenterTable" },
                        {"header", "FocusEncoder, ZoomEncoder, Cx, Cy" },
                        {"data", sImageCenterData }
                    },
                    new JObject
                    {
                        {"parameterName", "NodalOffsetTable" },
                        {"header", "FocusEncoder, ZoomEncoder, Qx, Qy, Qz, Qw, Tx, Ty, Tz" },
                        {"data", sNodalOffsetData }
                    },
                    new JObject
                    {
                        {"parameterName", "DistortionTable" },
                        {"header", "FocusEncoder, ZoomEncoder, K1, K2, K3, P1, P2" },
                        {"data", sDistortionData }
                    }
                };

                // The focus encoder table is built from the selected mappings exactly as in the
                // lens-breathing export, trailing-separator trim included.
                List<string> tsSelectedMapping = m_sSelectedFocusMapping.Split(';').ToList();
                string sDatas = "";
                int nD = 0;

                foreach (string sMapping in tsSelectedMapping)
                {
                    if (sMapping == "") continue;

                    var mapping_val = m_lsMappingTbl.Find(x => x.m_lblInput.Text == sMapping);
                    if (mapping_val.m_lblMapping == null) continue;

                    string sData = (Convert.ToDouble(sMapping) * 100).ToString();
                    sDatas += mapping_val.m_lblMapping.Text + "," + sData + (nD == tsSelectedMapping.Count - 1 ? "" : ";");
                    nD++;
                }

                sDatas = sDatas.TrimEnd(';');

                var encoderTables = new JArray
                {
                    new JObject
                    {
                        {"parameterName", "Focus" },
                        {"header", "FocusEncoder, FocusCM" },
                        {"data", sDatas }
                    },
                    new JObject
                    {
                        {"parameterName", "Iris" },
                        {"header", "IrisEncoder, IrisFstop" },
                        {"data", "" }
                    }
                };

                jsonObject.Add("metadata", jsonMetadata);
                jsonObject.Add("sensorDimensions", sensorDimensions);
                jsonObject.Add("imageDimensions", imageDimensions);
                jsonObject.Add("cameraParameterTables", cameraParameterTables);
                jsonObject.Add("encoderTables", encoderTables);

                // This overwrites any earlier origin-curve file with the same name in that folder.
                using (StreamWriter sw = new StreamWriter($@"{strFullPath}.ulens"))
                using (JsonWriter writer = new JsonTextWriter(sw))
                {
                    serializer.Serialize(writer, jsonObject);
                }

                return true;
            }
            catch (Exception ex)
            {
                // Logs under the same tag as the lens-breathing export, so log entries do not show
                // which variant failed.
                FormatLine("writeResultJsonUE5", ex.StackTrace + "," + ex.ToString());
                return false;
            }
        }
    }
}
