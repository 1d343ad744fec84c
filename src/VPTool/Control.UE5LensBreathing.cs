/*
 * Two methods build a JSON lens file with a ".ulens" extension from the calibration results in
 * m_dicCR. Each one filters the results against the selected lens file list. It converts each
 * result's m_lsTransform_Cam_Tc_before through m_vp_calib_obj into a quaternion and a translation,
 * keeping only results whose conversion returns 0. It then writes fixed metadata, sensor and image
 * dimensions, four per-result parameter tables and a focus encoder table built from matching
 * mapping-table rows. The two methods differ only in the conversion call, and both log any
 * exception through FormatLine and return false.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using AForge.Video;
using AForge.Video.DirectShow;
using Emgu.CV;
using Emgu.CV.CvEnum;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using MathNet.Numerics.Distributions;
using MathNet.Numerics.Statistics;
using vp_calibration_wrapper;
using FastBitmapLib;

namespace VPTool
{
    public partial class Control
    {
        /// <summary>
        /// 產生ULens Type
        /// 1.add Encoders
        /// 2.LensBreathing
        /// </summary>
        /// <returns></returns>
        public bool writeResultJson_UE5XN_addEncoder_LensBreathing()
        {
            // The whole body sits in one try block, so an index past the end of a list, an
            // unparsable focus entry or a file write error all end in the catch and a false
            // return, while fields already changed on m_dicCR entries and m_lsSensorSizeWH stay
            // changed.
            try
            {
                // The log folder under m_sSavePath is created when absent; this method itself
                // writes nothing into it.
                String sLogFolder = $"{m_sSavePath}\\{m_sLibLogFolder}";

                if (!Directory.Exists(sLogFolder))
                    Directory.CreateDirectory(sLogFolder);

                List<CalibrationResult> lsResult = new List<CalibrationResult>();

                int p;
                // An empty m_sSelectedLensFiles means no filter and leaves this list empty.
                List<string> lsSelectedLensFiles = new List<string>();
                if (m_sSelectedLensFiles != "")
                    lsSelectedLensFiles = m_sSelectedLensFiles.Substring(0, m_sSelectedLensFiles.Length - 1).Split(';').ToList();

                foreach (var strFileNamekey in m_dicCR.Keys)
                {
                    // Each key is reduced with ConvertFileNameToMMddHHmm so it can be matched
                    // against the selected entries by substring.
                    string sTransform = ConvertFileNameToMMddHHmm(strFileNamekey);

                    // A key is kept when any selected entry contains its converted text; when no
                    // selection is set, every key passes.
                    if (lsSelectedLensFiles.Find(x => x.Contains(sTransform)) == null && m_sSelectedLensFiles != "")
                        continue;

                    //Get trans.(3 items) & quat.(4 items)
                    List<double> mQuat_Tc_Cam_list = new List<double>();
                    List<double> mTrans_Tc_Cam_list = new List<double>();

                    // The conversion fills the two empty lists passed in; a return of 0 counts as
                    // success, and any other value silently leaves this result out of every table.
                    p = m_vp_calib_obj.camAxisToUE5_ExportxN(m_dicCR[strFileNamekey].m_lsTransform_Cam_Tc_before,
                                                             mQuat_Tc_Cam_list,
                                                             mTrans_Tc_Cam_list,
                                                             m_sSavePath);

                    if (p == 0)
                    {
                        // The converted lists are stored on the CalibrationResult held in m_dicCR,
                        // so they stay there after the method returns, even if a later step
                        // throws.
                        m_dicCR[strFileNamekey].m_Rot_Cam_Tc_Quta_list = mQuat_Tc_Cam_list;
                        m_dicCR[strFileNamekey].m_lsTrans_Cam_Tc_list = mTrans_Tc_Cam_list;
                        lsResult.Add(m_dicCR[strFileNamekey]);
                    }

                }

                JsonSerializer serializer = new JsonSerializer();
                JObject jsonResult = new JObject();

                string sULensFile = $"{m_sExportLensFilePath}\\{m_sExportLensFileName}";

                // Metadata holds fixed values that do not depend on the results; only the table
                // contents and the dimensions vary between exports.
                var tempvalue = new
                {
                    type = "LensFile",
                    version = "0.0.0",
                    lensInfo = new { serialNumber = "None", modelName = "None", distortionModel = "Spherical" },
                    name = "ULensTest",
                    nodalOffsetCoordinateSystem = "OpenCV",
                    fxFyUnits = "Normalized",
                    cxCyUnits = "Normalized",
                    userMetadata = new JArray()
                };

                // Serializing the anonymous object and parsing it back turns it into a JObject
                // that can be added to jsonResult like the other sections.
                JObject metadata = JObject.Parse(JsonConvert.SerializeObject(tempvalue));

                // An empty sensor size list is replaced in the field itself with {1, 1}, so later
                // callers also see the default; a list with a single entry still fails at index 1
                // and ends in the catch.
                if (m_lsSensorSizeWH.Count == 0)
                {

                    m_lsSensorSizeWH = new List<double>() { 1, 1 };
                }

                JObject sensorDimensions = new JObject();
                // A zero width or height is written as "1", and all dimension values are stored as
                // JSON strings rather than numbers.
                sensorDimensions.Add("width", m_lsSensorSizeWH[0] != 0 ? m_lsSensorSizeWH[0].ToString() : "1");
                sensorDimensions.Add("height", m_lsSensorSizeWH[1] != 0 ? m_lsSensorSizeWH[1].ToString() : "1");
                sensorDimensions.Add("units", "Millimeters");

                JObject imageDimensions = new JObject();
                // Resolution values are also written as strings, taken straight from the fields
                // without any check.
                imageDimensions.Add("width", m_nCamResolutionW.ToString());
                imageDimensions.Add("height", m_nCamResolutionH.ToString());

                string sCameraFocalParameterTables = "";
                string sCameraPrincipalParameterTables = "";
                string sCameraNodalOffsetParameterTables = "";
                string sCameraDistortionTables = "";

                // Each kept result adds one row to every table, starting with its focus and zoom
                // encoder values; rows are joined by ';' with none after the last, so two results
                // give "f1, z1, fx1, fy1;f2, z2, fx2, fy2", and no results leave all four strings
                // empty.
                for (int i = 0; i < lsResult.Count; i++)
                {

                    sCameraFocalParameterTables += lsResult[i].m_dFocusEncoder.ToString() + ", " + lsResult[i].m_dZoomEncoder.ToString() + ", " + lsResult[i].m_lsNorm_Fxy[0].ToString() + ", " + lsResult[i].m_lsNorm_Fxy[1].ToString() + (i == lsResult.Count - 1 ? "" : ";");
                    sCameraPrincipalParameterTables += lsResult[i].m_dFocusEncoder.ToString() + ", " + lsResult[i].m_dZoomEncoder.ToString() + ", " + lsResult[i].m_lsNorm_Cxy[0].ToString() + ", " + lsResult[i].m_lsNorm_Cxy[1].ToString() + (i == lsResult.Count - 1 ? "" : ";");

                    // A nodal offset row carries four quaternion values followed by three
                    // translation values, in the header order Qx, Qy, Qz, Qw, Tx, Ty, Tz, so the
                    // converted lists need at least four and three entries.
                    sCameraNodalOffsetParameterTables += lsResult[i].m_dFocusEncoder.ToString() + ", " + lsResult[i].m_dZoomEncoder.ToString() + ", " 
                        + lsResult[i].m_Rot_Cam_Tc_Quta_list[0].ToString() + ", "
                        + lsResult[i].m_Rot_Cam_Tc_Quta_list[1].ToString() + ", "
                        + lsResult[i].m_Rot_Cam_Tc_Quta_list[2].ToString() + ", "
                        + lsResult[i].m_Rot_Cam_Tc_Quta_list[3].ToString() + ", "
                        + lsResult[i].m_lsTrans_Cam_Tc_list[0].ToString() + ", "
                        + lsResult[i].m_lsTrans_Cam_Tc_list[1].ToString() + ", "
                        + lsResult[i].m_lsTrans_Cam_Tc_list[2].ToString() + (i == lsResult.Count - 1 ? "" : ";");
                        
                    // The distortion row reorders m_lsDistort: indexes 0, 1, 4, 2, 3 go out as K1,
                    // K2, K3, P1, P2 to match the header, so m_lsDistort must hold at least five
                    // values.
                    sCameraDistortionTables += lsResult[i].m_dFocusEncoder.ToString() + ", " + lsResult[i].m_dZoomEncoder.ToString() + ", "
                        + lsResult[i].m_lsDistort[0].ToString() + ", "
                        + lsResult[i].m_lsDistort[1].ToString() + ", "
                        + lsResult[i].m_lsDistort[4].ToString() + ", "
                        + lsResult[i].m_lsDistort[2].ToString() + ", "
                        + lsResult[i].m_lsDistort[3].ToString() + (i == lsResult.Count - 1 ? "" : ";");
                }

                // The four tables are added in a fixed order: focal length, image center, nodal
                // offset, distortion; each holds a header string and a data string in the format
                // built above.
                JArray cameraParameterTables = new JArray();

                var Value5 = new JObject();
                Value5.Add("parameterName", "FocalLengthTable");
                Value5.Add("header", "FocusEncoder, ZoomEncoder, Fx, Fy");
                Value5.Add("data", sCameraFocalParameterTables);
                cameraParameterTables.Add(Value5);
                var Value7 = new JObject();
                Value7.Add("parameterName", "ImageCenterTable");
                Value7.Add("header", "FocusEncoder, ZoomEncoder, Cx, Cy");
                Value7.Add("data", sCameraPrincipalParameterTables);
                cameraParameterTables.Add(Value7);
                var Value9 = new JObject();
                Value9.Add("parameterName", "NodalOffsetTable");
                Value9.Add("header", "FocusEncoder, ZoomEncoder, Qx, Qy, Qz, Qw, Tx, Ty, Tz");
                Value9.Add("data", sCameraNodalOffsetParameterTables);
                cameraParameterTables.Add(Value9);
                var Value11 = new JObject();
                Value11.Add("parameterName", "DistortionTable");
                Value11.Add("header", "FocusEncoder, ZoomEncoder, K1, K2, K3, P1, P2");
                Value11.Add("data", sCameraDistortionTables);
                cameraParameterTables.Add(Value11);

                // Focus Mapping 
                List<string> FocusMapping_list = m_sSelectedFocusMapping.Split(';').ToList();
                string str_FocusMapping = "";
                int index_FocusMapping = 0;
                foreach (var item in FocusMapping_list)
                {
                    if (item == "")
                        continue;
                    // Each selected value is looked up by exact text match against the input label
                    // of a mapping-table row.
                    var obj = m_lsMappingTbl.Find(x => x.m_lblInput.Text == item);
                    // An entry is skipped when the row found has no mapping label, so it adds no
                    // row and does not advance the separator count.
                    if (obj.m_lblMapping == null)
                        continue;
                    // The selected value is parsed with the current culture and scaled by 100 for
                    // the FocusCM column, so "1.5" becomes "150"; a value that cannot be parsed
                    // throws and fails the whole export.
                    string cm_value = (Convert.ToDouble(item) * 100).ToString();
                    // index_FocusMapping counts only the pairs actually written, so ';' appears
                    // only between pairs, even when earlier entries were skipped; pairs use ","
                    // with no space, unlike the parameter tables.
                    str_FocusMapping += (index_FocusMapping == 0 ? "" : ";") + obj.m_lblMapping.Text + "," + cm_value;
                    index_FocusMapping++;
                }

                JArray encoderTables = new JArray();
                var Value13 = new JObject();
                Value13.Add("parameterName", "Focus");
                Value13.Add("header", "FocusEncoder, FocusCM");
                Value13.Add("data", str_FocusMapping);
                encoderTables.Add(Value13);
                var Value15 = new JObject();
                Value15.Add("parameterName", "Iris");
                Value15.Add("header", "IrisEncoder, IrisFstop");
                // The Iris table is always written with an empty data string.
                Value15.Add("data", "");
                encoderTables.Add(Value15);

                //Save JSON
                jsonResult.Add("metadata", metadata);
                // The top-level keys are added in the order metadata, sensorDimensions,
                // imageDimensions, cameraParameterTables, encoderTables, and the file keeps that
                // order.
                jsonResult.Add("sensorDimensions", sensorDimensions);
                jsonResult.Add("imageDimensions", imageDimensions);
                jsonResult.Add("cameraParameterTables", cameraParameterTables);
                jsonResult.Add("encoderTables", encoderTables);

                // The output path joins the export folder and file name with ".ulens" appended,
                // and StreamWriter replaces any existing file; disposing both writers flushes the
                // output before returning true.
                using (StreamWriter sw = new StreamWriter(sULensFile + ".ulens"))
                using (JsonWriter writer = new JsonTextWriter(sw))
                {
                    serializer.Serialize(writer, jsonResult);
                }

                return true;
            }
            catch (Exception ex)
            {
                // Both methods log under the same "writeResultJsonUE5" tag, so a log entry alone
                // does not show which of them failed.
                FormatLine("writeResultJsonUE5", ex.StackTrace + "," + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// 產生ULens Type
        /// 1.add Encoders
        /// </summary>
        /// <returns></returns>
        public bool writeResultJson_UE5_addEncoder()
        {
            // The steps match writeResultJson_UE5XN_addEncoder_LensBreathing line for line, except
            // for the conversion call below, so any change to the table or file layout must be
            // made in both methods.
            try
            {
                String sLogFolder = $"{m_sSavePath}\\{m_sLibLogFolder}";

                // The log folder is created here just as in the other method, and again nothing in
                // this method writes into it.
                if (!Directory.Exists(sLogFolder))
                    Directory.CreateDirectory(sLogFolder);

                List<CalibrationResult> lsResult = new List<CalibrationResult>();

              int p;
                List<string> lsSelectedLensFiles = new List<string>();
                // The same trailing-separator rule applies: the selection string must end with
                // ';', or the last character of its final entry is lost.
                if (m_sSelectedLensFiles != "")
                    lsSelectedLensFiles = m_sSelectedLensFiles.Substring(0, m_sSelectedLensFiles.Length - 1).Split(';').ToList();

                foreach (var strFileNamekey in m_dicCR.Keys)
                {

                    string sTransform = ConvertFileNameToMMddHHmm(strFileNamekey);

                    // Filtering works exactly as in the other method: a substring match on the
                    // converted key, with no filter when the selection is empty.
                    if (lsSelectedLensFiles.Find(x => x.Contains(sTransform)) == null && m_sSelectedLensFiles != "")
                        continue;


                    //Get trans.(3 items) & quat.(4 items)
                    List<double> mQuat_Tc_Cam_list = new List<double>();
                    List<double> mTrans_Tc_Cam_list = new List<double>();

                    // camAxisToUE5 replaces camAxisToUE5_ExportxN and receives the same arguments;
                    // the same rule of keeping only a 0 return applies.
                    p = m_vp_calib_obj.camAxisToUE5(m_dicCR[strFileNamekey].m_lsTransform_Cam_Tc_before,
                                                            mQuat_Tc_Cam_list,
                                                            mTrans_Tc_Cam_list,
                                                            m_sSavePath);

                    if (p == 0)
                    {
                        // The converted lists again overwrite the fields on the shared m_dicCR
                        // entry, so a run of either method leaves that method's values in place
                        // for later exports.
                        m_dicCR[strFileNamekey].m_Rot_Cam_Tc_Quta_list = mQuat_Tc_Cam_list;
                        m_dicCR[strFileNamekey].m_lsTrans_Cam_Tc_list = mTrans_Tc_Cam_list;
                        lsResult.Add(m_dicCR[strFileNamekey]);
                    }

                }

                JsonSerializer serializer = new JsonSerializer();
                JObject jsonResult = new JObject();

                string sULensFile = $"{m_sExportLensFilePath}\\{m_sExportLensFileName}";

                var tempvalue = new
                {
                    type = "LensFile",
                    version = "0.0.0",
                    lensInfo = new { serialNumber = "None", modelName = "None", distortionModel = "Spherical" },
                    name = "ULensTest",
                    nodalOffsetCoordinateSystem = "OpenCV",
                    fxFyUnits = "Normalized",
                    cxCyUnits = "Normalized",
                    userMetadata = new JArray()
                };

                JObject metadata = JObject.Parse(JsonConvert.SerializeObject(tempvalue));

                // The sensor size default of {1, 1} is written back to the field here too.
                if (m_lsSensorSizeWH.Count == 0)
                {

                    m_lsSensorSizeWH = new List<double>() { 1, 1 };
                }

                JObject sensorDimensions = new JObject();
                sensorDimensions.Add("width", m_lsSensorSizeWH[0] != 0 ? m_lsSensorSizeWH[0].ToString() : "1");
                sensorDimensions.Add("height", m_lsSensorSizeWH[1] != 0 ? m_lsSensorSizeWH[1].ToString() : "1");
                sensorDimensions.Add("units", "Millimeters");

                JObject imageDimensions = new JObject();
                imageDimensions.Add("width", m_nCamResolutionW.ToString());
                imageDimensions.Add("height", m_nCamResolutionH.ToString());

                string sCameraFocalParameterTables = "";
                string sCameraPrincipalParameterTables = "";
                string sCameraNodalOffsetParameterTables = "";
                string sCameraDistortionTables = "";

                for (int i = 0; i < lsResult.Count; i++)
                {

                    // Rows are built exactly as in the other method, with ';' only between rows.
                    sCameraFocalParameterTables += lsResult[i].m_dFocusEncoder.ToString() + ", " + lsResult[i].m_dZoomEncoder.ToString() + ", " + lsResult[i].m_lsNorm_Fxy[0].ToString() + ", " + lsResult[i].m_lsNorm_Fxy[1].ToString() + (i == lsResult.Count - 1 ? "" : ";");
                    sCameraPrincipalParameterTables += lsResult[i].m_dFocusEncoder.ToString() + ", " + lsResult[i].m_dZoomEncoder.ToString() + ", " + lsResult[i].m_lsNorm_Cxy[0].ToString() + ", " + lsResult[i].m_lsNorm_Cxy[1].ToString() + (i == lsResult.Count - 1 ? "" : ";");
                    sCameraNodalOffsetParameterTables += lsResult[i].m_dFocusEncoder.ToString() + ", " + lsResult[i].m_dZoomEncoder.ToString() + ", "
                        + lsResult[i].m_Rot_Cam_Tc_Quta_list[0].ToString() + ", "
                        + lsResult[i].m_Rot_Cam_Tc_Quta_list[1].ToString() + ", "
                        + lsResult[i].m_Rot_Cam_Tc_Quta_list[2].ToString() + ", "
                        + lsResult[i].m_Rot_Cam_Tc_Quta_list[3].ToString() + ", "
                        + lsResult[i].m_lsTrans_Cam_Tc_list[0].ToString() + ", "
                        + lsResult[i].m_lsTrans_Cam_Tc_list[1].ToString() + ", "
                        + lsResult[i].m_lsTrans_Cam_Tc_list[2].ToString() + (i == lsResult.Count - 1 ? "" : ";");
                    // The same index reorder 0, 1, 4, 2, 3 maps m_lsDistort onto the K1, K2, K3,
                    // P1, P2 header.
                    sCameraDistortionTables += lsResult[i].m_dFocusEncoder.ToString() + ", " + lsResult[i].m_dZoomEncoder.ToString() + ", "
                        + lsResult[i].m_lsDistort[0].ToString() + ", "
                        + lsResult[i].m_lsDistort[1].ToString() + ", "
                        + lsResult[i].m_lsDistort[4].ToString() + ", "
                        + lsResult[i].m_lsDistort[2].ToString() + ", "
                        + lsResult[i].m_lsDistort[3].ToString() + (i == lsResult.Count - 1 ? "" : ";");
                }

                JArray cameraParameterTables = new JArray();

                var Value5 = new JObject();
                Value5.Add("parameterName", "FocalLengthTable");
                Value5.Add("header", "FocusEncoder, ZoomEncoder, Fx, Fy");
                Value5.Add("data", sCameraFocalParameterTables);
                cameraParameterTables.Add(Value5);
                var Value7 = new JObject();
                Value7.Add("parameterName", "ImageCenterTable");
                Value7.Add("header", "FocusEncoder, ZoomEncoder, Cx, Cy");
                Value7.Add("data", sCameraPrincipalParameterTables);
                cameraParameterTables.Add(Value7);
                var Value9 = new JObject();
                Value9.Add("parameterName", "NodalOffsetTable");
                Value9.Add("header", "FocusEncoder, ZoomEncoder, Qx, Qy, Qz, Qw, Tx, Ty, Tz");
                Value9.Add("data", sCameraNodalOffsetParameterTables);
                cameraParameterTables.Add(Value9);
                var Value11 = new JObject();
                Value11.Add("parameterName", "DistortionTable");
                Value11.Add("header", "FocusEncoder, ZoomEncoder, K1, K2, K3, P1, P2");
                Value11.Add("data", sCameraDistortionTables);
                cameraParameterTables.Add(Value11);

                // Focus Mapping 
                List<string> FocusMapping_list = m_sSelectedFocusMapping.Split(';').ToList();
                string str_FocusMapping = "";
                int index_FocusMapping = 0;
                foreach (var item in FocusMapping_list)
                {
                    if (item == "")
                        continue;
                    // Focus mapping lookup and scaling by 100 behave exactly as in the other
                    // method.
                    var obj = m_lsMappingTbl.Find(x => x.m_lblInput.Text == item);
                    if (obj.m_lblMapping == null)
                        continue;
                    string cm_value = (Convert.ToDouble(item) * 100).ToString();
                    str_FocusMapping += (index_FocusMapping == 0 ? "" : ";") + obj.m_lblMapping.Text + "," + cm_value;
                    index_FocusMapping++;
                }

                JArray encoderTables = new JArray();
                var Value13 = new JObject();
                Value13.Add("parameterName", "Focus");
                Value13.Add("header", "FocusEncoder, FocusCM");
                Value13.Add("data", str_FocusMapping);
                encoderTables.Add(Value13);
                var Value15 = new JObject();
                Value15.Add("parameterName", "Iris");
                Value15.Add("header", "IrisEncoder, IrisFstop");
                Value15.Add("data", "");
                encoderTables.Add(Value15);

                //Save JSON
                jsonResult.Add("metadata", metadata);
                jsonResult.Add("sensorDimensions", sensorDimensions);
                jsonResult.Add("imageDimensions", imageDimensions);
                jsonResult.Add("cameraParameterTables", cameraParameterTables);
                jsonResult.Add("encoderTables", encoderTables);

                // The same export path and name are used, so running both methods writes to one
                // file and the later run replaces the earlier one.
                using (StreamWriter sw = new StreamWriter(sULensFile + ".ulens"))
                using (JsonWriter writer = new JsonTextWriter(sw))
                {
                    serializer.Serialize(writer, jsonResult);
                }

                return true;
            }
            catch (Exception ex)
            {
                // The log tag is the same as in the other method.
                FormatLine("writeResultJsonUE5", ex.StackTrace + "," + ex.ToString());
                return false;
            }
        }
    }
}
