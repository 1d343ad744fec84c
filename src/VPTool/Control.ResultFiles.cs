/*
 * Exports calibration results from the Control partial class to several file formats and reads the
 * JSON ones back. The .ulens writer passes each selected CalibrationResult in m_dicCR through the
 * native m_vp_calib_obj conversion and turns it into comma-separated table rows. The single-lens
 * and multi-lens writers save JSON text that readResultJson_OriginData and
 * readResultJson_OriginData_Dictionary restore, and readOriginDataIsMFL tells the two formats
 * apart by the "}{" seam between concatenated objects. WriteResultXMLFile_Aximmetry fills
 * m_lsTrans_Cam_Tc_list_other and m_lsRot_Cam_Tc_Euler_list_other, and WriteResultUassetFile reads
 * them, so in this file the uasset writer depends on the XML writer having run first. Most
 * failures are caught and reported through FormatLine or the console instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using System.Xml.Linq;
using vp_calibration_wrapper;
using System.Windows.Forms;
using System.Linq;
using Newtonsoft.Json.Linq;
using System.IO.Compression;
using System.Collections.Concurrent;

namespace VPTool
{
    public partial class Control
    {
        // for UE5.0 & UE5.1
        public bool writeResultJson_UE50_51_addEncoder_originCurve(enExportEngine enEngine)
        {
            // Returns true once the .ulens file has been written; any exception is logged through
            // FormatLine and gives false.
            try
            {
                // origin file folder 
                string sSavePath = string.Format(@"{0}\{1}", m_sSavePath, m_sLibLogFolder);
                if (!Directory.Exists(sSavePath))
                    Directory.CreateDirectory(sSavePath);

                // lsResult collects only the results whose native conversion returned 0, in
                // m_dicCR's enumeration order, and that order sets the row order of every table.
                List<CalibrationResult> lsResult = new List<CalibrationResult>();
                List<string> lsSelectedLensFiles = new List<string>();
                // may change name
                if (m_sSelectedLensFiles != "") lsSelectedLensFiles = m_sSelectedLensFiles.Substring(0, m_sSelectedLensFiles.Length - 1).Split(';').ToList<string>();
                foreach (string key in m_dicCR.Keys)
                {
                    // Each key goes through ConvertFileNameToMMddHHmm, and a selected name matches
                    // when it contains that converted text (Contains). The first such name is
                    // enough for the key to be exported.
                    string sTransform = ConvertFileNameToMMddHHmm(key);
                    string sRes = lsSelectedLensFiles.Find(x => x.Contains(sTransform));
                    if (sRes != null || m_sSelectedLensFiles == "")
                    {
                        List<double> ls_Rot_Quta = new List<double>();
                        List<double> ls_Trans = new List<double>();
                        // Only the two enExportEngine cases below produce rows. Any other value
                        // leaves lsResult empty, so all four camera tables are written with empty
                        // data.
                        switch (enEngine)
                        {
                            case enExportEngine.UE50:
                                // The native call fills ls_Rot_Quta and ls_Trans from the result's
                                // before-transform. They are later read as four quaternion values
                                // and three translation values. A non-zero return code leaves this
                                // result out of the export.
                                int nRes = m_vp_calib_obj.camAxisToUE5_ExportxN(m_dicCR[key].m_lsTransform_Cam_Tc_before, ls_Rot_Quta, ls_Trans, m_sSavePath);
                                if (nRes == 0)
                                {
                                    // The converted values are stored back on the
                                    // CalibrationResult object held in m_dicCR, so they remain
                                    // there after this export.
                                    m_dicCR[key].m_Rot_Cam_Tc_Quta_list = ls_Rot_Quta;
                                    m_dicCR[key].m_lsTrans_Cam_Tc_list = ls_Trans;
                                    lsResult.Add(m_dicCR[key]);
                                }
                                break;
                            case enExportEngine.UE51:
                                // Same as the UE50 case, but camAxisToUE5 does the conversion.
                                nRes = m_vp_calib_obj.camAxisToUE5(m_dicCR[key].m_lsTransform_Cam_Tc_before, ls_Rot_Quta, ls_Trans, m_sSavePath);
                                if (nRes == 0)
                                {
                                    m_dicCR[key].m_Rot_Cam_Tc_Quta_list = ls_Rot_Quta;
                                    m_dicCR[key].m_lsTrans_Cam_Tc_list = ls_Trans;
                                    lsResult.Add(m_dicCR[key]);
                                }
                                break;
                        }
                    }                                                                           
                }

                JsonSerializer jSerializer = new JsonSerializer();
                JObject jObject = new JObject();

                // write .ulens file
                string sUEOriginCurve = string.Format(@"{0}\{1}", m_sSavePath, m_sUEOriginCurve);
                if (!Directory.Exists(sUEOriginCurve))
                    Directory.CreateDirectory(sUEOriginCurve);
                // The base name still has no extension; ".ulens" is appended only after the
                // collision loop below picks a free name.
                sUEOriginCurve = string.Format(@"{0}\{1}", sUEOriginCurve, m_sExportLensFileName);
                var ms1 = new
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

                // metadata
                JObject metadata = JObject.Parse(JsonConvert.SerializeObject(ms1));

                // sensor size
                if (m_lsSensorSizeWH.Count == 0)
                {
                    // An empty sensor size is replaced in the field itself with 1 x 1. This lets
                    // the indexing below succeed and gives later exports the same default.
                    m_lsSensorSizeWH = new List<double>() { 1, 1 };
                }
                // A zero dimension is also written as "1": {36, 0} gives width "36" and height
                // "1". Both values are stored as JSON strings, not numbers.
                var ms2 = new { width = m_lsSensorSizeWH[0] != 0 ? m_lsSensorSizeWH[0].ToString() : "1", height = m_lsSensorSizeWH[1] != 0 ? m_lsSensorSizeWH[1].ToString() : "1", units = "Millimeters" };
                JObject sensorSize = new JObject();
                sensorSize.Add("width", ms2.width);
                sensorSize.Add("height", ms2.height);
                sensorSize.Add("units", ms2.units);

                // resolution 
                var ms3 = new { width = m_nCamResolutionW.ToString(), height = m_nCamResolutionH.ToString() };
                JObject imageSize = new JObject();
                imageSize.Add("width", ms3.width);
                imageSize.Add("height", ms3.height);

                // camera table
                string FocalLengthData = "", ImageCenterData = "", NodalOffsetData = "", DistortionData = "";
                // Each result adds one row per table, and rows are joined by ';' with nothing
                // after the last. The FocusEncoder column is always the literal 0 and ZoomEncoder
                // is m_dZoomEncoder. Two results at zoom 100 and 200 give "0, 100, fx, fy;0, 200,
                // fx, fy" for the focal-length table.
                for (int i = 0; i < lsResult.Count; i++)
                {                  
                    FocalLengthData = FocalLengthData + "0, " + lsResult[i].m_dZoomEncoder.ToString() + ", " + lsResult[i].m_lsNorm_Fxy[0].ToString() + ", " + lsResult[i].m_lsNorm_Fxy[1].ToString() + (i == lsResult.Count - 1 ? "" : ";");
                    ImageCenterData = ImageCenterData + "0, " + lsResult[i].m_dZoomEncoder.ToString() + ", " + lsResult[i].m_lsNorm_Cxy[0].ToString() + ", " + lsResult[i].m_lsNorm_Cxy[1].ToString() + (i == lsResult.Count - 1 ? "" : ";");
                    NodalOffsetData = NodalOffsetData + "0, " + lsResult[i].m_dZoomEncoder.ToString() + ", " + lsResult[i].m_Rot_Cam_Tc_Quta_list[0].ToString() + ", " + lsResult[i].m_Rot_Cam_Tc_Quta_list[1].ToString() + ", " + lsResult[i].m_Rot_Cam_Tc_Quta_list[2].ToString() + ", " + lsResult[i].m_Rot_Cam_Tc_Quta_list[3].ToString() + ", " + lsResult[i].m_lsTrans_Cam_Tc_list[0].ToString() + ", " + lsResult[i].m_lsTrans_Cam_Tc_list[1].ToString() + ", " + lsResult[i].m_lsTrans_Cam_Tc_list[2].ToString() + (i == lsResult.Count - 1 ? "" : ";");
                    // Distortion indices are written in the order 0, 1, 4, 2, 3 to follow the
                    // header K1, K2, K3, P1, P2. List index 4 is therefore placed as K3, and
                    // indices 2 and 3 as P1 and P2.
                    DistortionData = DistortionData + "0, " + lsResult[i].m_dZoomEncoder.ToString() + ", " + lsResult[i].m_lsDistort[0].ToString() + ", " + lsResult[i].m_lsDistort[1].ToString() + ", " + lsResult[i].m_lsDistort[4].ToString() + ", " + lsResult[i].m_lsDistort[2].ToString() + ", " + lsResult[i].m_lsDistort[3].ToString() + (i == lsResult.Count - 1 ? "" : ";");
                }

                var ms4 = new { parameterName = "FocalLengthTable", header = "FocusEncoder, ZoomEncoder, Fx, Fy", data = FocalLengthData };
                var ms5 = new { parameterName = "ImageCenterTable", header = "FocusEncoder, ZoomEncoder, Cx, Cy", data = ImageCenterData };
                var ms6 = new { parameterName = "NodalOffsetTable", header = "FocusEncoder, ZoomEncoder, Qx, Qy, Qz, Qw, Tx, Ty, Tz", data = NodalOffsetData };
                var ms7 = new { parameterName = "DistortionTable", header = "FocusEncoder, ZoomEncoder, K1, K2, K3, P1, P2", data = DistortionData };
                JArray cameraParameterTables = new JArray();
                cameraParameterTables.Add(JObject.FromObject(ms4));
                cameraParameterTables.Add(JObject.FromObject(ms5));
                cameraParameterTables.Add(JObject.FromObject(ms6));
                cameraParameterTables.Add(JObject.FromObject(ms7));

                // encoder mapping table

                string sData = "";
                // m_sSelectedFocusMapping is ';'-separated; empty pieces, such as the one after a
                // trailing ';', are skipped.
                List<string> lsData = m_sSelectedFocusMapping.Split(';').ToList<string>();
                int nSize = 0;
                foreach (string strData in lsData)
                {
                    if (strData == "")
                        continue;
                    // Each selected value is matched against the text of an entry's m_lblInput. A
                    // result whose m_lblMapping is null is skipped, so that value produces no row.
                    strEncoderMappingTbl matching = m_lsMappingTbl.Find(x => x.m_lblInput.Text == strData);
                    if (matching.m_lblMapping == null)
                    {
                        continue;
                    }
                    // The value is parsed as a double and multiplied by 100 for the second column.
                    // "1.5" becomes "150", giving the row "<mapping label text>,150".
                    string strOutputData = (Convert.ToDouble(strData) * 100).ToString();
                    // A ";" goes before every written row but the first.
                    sData = sData + (nSize == 0 ? "" : ";") + matching.m_lblMapping.Text + "," + strOutputData;
                    // nSize counts only rows actually written, so skipped values never leave a
                    // stray ';'.
                    nSize++;
                }

                var ms8 = new { parameterName = "Focus", header = "FocusEncoder, FocusCM", data = sData };
                // The iris table is always written with empty data.
                var ms9 = new { parameterName = "Iris", header = "IrisEncoder, IrisFstop", data = "" };
                JArray encoderTables = new JArray();
                encoderTables.Add(JObject.FromObject(ms8));
                encoderTables.Add(JObject.FromObject(ms9));

                // Top-level key order in the .ulens file follows these Add calls.
                jObject.Add("metadata", metadata);
                jObject.Add("sensorDimensions", sensorSize);
                jObject.Add("imageDimensions", imageSize);
                jObject.Add("cameraParameterTables", cameraParameterTables);
                jObject.Add("encoderTables", encoderTables);

                // rewrite file name
                int nRewrite = 0;
                string sUEOriginCurveRewrite = sUEOriginCurve;
                // Finds the first free file name: if "name.ulens" exists it tries "name(1).ulens",
                // then "name(2).ulens", and so on. The suffix is always appended to the unsuffixed
                // name, so suffixes never stack into "name(1)(2)".
                while (true)
                {
                    if (File.Exists(sUEOriginCurveRewrite + ".ulens"))
                    {
                        nRewrite++;
                        sUEOriginCurveRewrite = sUEOriginCurve + "(" + nRewrite.ToString() + ")";
                        continue;
                    }
                    else
                    {
                        sUEOriginCurve = sUEOriginCurveRewrite;
                        break;
                    }
                }

                // The default JsonSerializer writes the whole object on one line without
                // indentation.
                using (StreamWriter file = new StreamWriter(sUEOriginCurve + ".ulens"))
                using (JsonWriter writer = new JsonTextWriter(file))
                {
                    jSerializer.Serialize(writer, jObject);
                }
                return true;
            }
            catch (Exception ex)
            {
                FormatLine("writeResultJsonUE5", ex.StackTrace + "," + ex.ToString());
                return false;
            }
        }

        // for origin data json (txt -> object)
        public bool readResultJson_OriginData(string sPath)
        {
            // Loads one single-lens result file, as written by writeResultJson_OriginData. Its
            // values go into the per-result fields and into a fresh m_dicCR that holds only this
            // result. Any exception is logged and gives false.
            try
            {
                // The mapping tables and result dictionary are replaced before anything is parsed,
                // so after a failure further down they are left empty.
                m_dicFocusMappingTbl = new ConcurrentDictionary<double, double>();
                m_lsMappingTbl = new List<strEncoderMappingTbl>();
                m_dicCR = new ConcurrentDictionary<string, CalibrationResult>();
                // The dictionary key runs from the first occurrence of m_sOriginResultTitle to
                // four characters before the end, which removes a ".txt" extension:
                // "...\<title>X.txt" gives "<title>X". In a path without the title, IndexOf
                // returns -1 and Substring throws, so the method returns false.
                string sFileName = sPath.Substring(sPath.IndexOf(m_sOriginResultTitle), sPath.Length - sPath.IndexOf(m_sOriginResultTitle) - 4);
                m_lsNorm_Fxy.Clear();
                m_lsNorm_Cxy.Clear();
                m_lsDistort.Clear();
                m_lsTransform_Cam_Tc_before.Clear();
                m_lsImage_Resolution_list.Clear();
                m_lsFovHV.Clear();
                m_lsF_mm.Clear();
                CalibrationResult cr = JsonConvert.DeserializeObject<CalibrationResult>(File.ReadAllText(sPath));
                // The fields take the deserialized list objects themselves, not copies, so they
                // share lists with the CalibrationResult stored in m_dicCR.
                m_lsNorm_Fxy = cr.m_lsNorm_Fxy;
                m_lsNorm_Cxy = cr.m_lsNorm_Cxy;
                m_lsDistort = cr.m_lsDistort;
                m_lsTransform_Cam_Tc_before = cr.m_lsTransform_Cam_Tc_before;
                m_lsImage_Resolution_list = cr.m_lsImage_Resolution_list;
                m_lsFovHV = cr.m_lsFovHV;
                m_lsF_mm = cr.m_lsF_mm;
                // A file with an empty sensor size keeps the current m_lsSensorSizeWH instead of
                // clearing it.
                if (cr.m_lsSensorSizeWH.Count != 0) m_lsSensorSizeWH = cr.m_lsSensorSizeWH;
                m_dFocusEncoder = cr.m_dFocusEncoder;
                m_dZoomEncoder = cr.m_dZoomEncoder;
                m_dIrisEncoder = cr.m_dIrisEncoder;
                m_dicCR.TryAdd(sFileName, cr);
                return true;
            }
            catch(Exception ex)
            {
                FormatLine("readResultJson_OriginData", ex.ToString());
                return false;
            }
        }

        // read result json object to dictionary (from result json text)
        public bool readResultJson_OriginData_Dictionary(string sPath)
        {
            // initialize
            m_dicCR = new ConcurrentDictionary<string, CalibrationResult>();
            // These resets and the m_dicCR reset above run before the try. A failed read therefore
            // leaves the three collections empty, or filled only by the sections parsed before the
            // failure.
            m_dicFocusMappingTbl = new ConcurrentDictionary<double, double>();
            m_lsMappingTbl = new List<strEncoderMappingTbl>();

            Dictionary<double, double> dicEncoder = new Dictionary<double, double>();
            try
            {
                // A multi-lens file holds up to three JSON objects written back to back by
                // writeResultJson_OriginData_MultiLens: the result dictionary, a one-entry
                // max-encoder dictionary and an optional focus mapping table. Splitting on "}{"
                // separates them but strips the braces at each seam, and the cases below restore
                // them.
                string jsonString = File.ReadAllText(sPath);
                string[] words = jsonString.Split(new string[] { "}{" }, StringSplitOptions.None);
                for (int i = 0; i < words.Length; i++)
                {
                    // Braces are restored by piece count. With three pieces, piece 0 gets "}"
                    // appended, piece 1 gets both braces and piece 2 gets "{" prepended. With two
                    // pieces, the last one needs only "{". A single piece is already complete JSON
                    // and is left as it is.
                    switch (i)
                    {
                        case 0:
                            if (words.Length > 1) words[0] = words[0] + "}";
                            // Piece 0 replaces m_dicCR with the file's dictionary of results keyed
                            // by result name.
                            m_dicCR = JsonConvert.DeserializeObject<ConcurrentDictionary<string, CalibrationResult>>(words[0]);
                            break;
                        case 1:
                            if (words.Length == 2) words[1] = "{" + words[1];
                            else words[1] = "{" + words[1] + "}";
                            dicEncoder = JsonConvert.DeserializeObject<Dictionary<double, double>>(words[1]);
                            // The loop leaves the last pair in the max fields. The writer stores
                            // exactly one pair: the max focus encoder as key and the max zoom
                            // encoder as value.
                            foreach (KeyValuePair<double, double> item in dicEncoder)
                            {
                                m_dReadMaxFocusEncoder = item.Key;
                                m_dReadMaxZoomEncoder = item.Value;
                            }
                            break;
                        case 2:
                            words[2] = "{" + words[2];
                            m_dicFocusMappingTbl = JsonConvert.DeserializeObject<ConcurrentDictionary<double, double>>(words[2]);
                            // FocusMappingTblToLabel runs only when a third object exists, which
                            // the writer emits only for a non-empty mapping table.
                            FocusMappingTblToLabel();
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                FormatLine("readResultJson_OriginData_Dictionary", "File:" + sPath + ", reason:" + e.ToString());
                return false;
            }
            return true;
        }

        // check result is MFL or SFL
        public enSFLMFL readOriginDataIsMFL(string sPath)
        {
            // Any text containing "}{" is reported as MFL, since in this file only the multi-lens
            // writer puts objects back to back. A read failure gives enSFLMFL.None instead of
            // throwing.
            try
            {
                string jsonString = File.ReadAllText(sPath);
                if (jsonString.Contains("}{")) return enSFLMFL.MFL;
                return enSFLMFL.SFL;
            }
            catch(Exception e)
            {
                FormatLine("readOriginDataIsMFL", e.ToString());
                return enSFLMFL.None;
            }
        }

        // origin data for Calibration Result Control to json (object -> txt)
        public void writeResultJson_OriginData()
        {
            // Saves the current per-result fields as a new single-lens JSON text file and
            // registers a copy of them under the file name in Program.m_ctrl.m_dicCR. Exceptions
            // are logged and otherwise ignored.
            try
            {
                JsonSerializer jSerializer = new JsonSerializer();
                var ms1 = new
                {
                    f_xy = m_lsNorm_Fxy,
                    c_xy = m_lsNorm_Cxy,
                    distort = m_lsDistort,
                    Transform_Cam_Tc_before = m_lsTransform_Cam_Tc_before,
                    Image_Resolution_list = m_lsImage_Resolution_list,                  
                    Reprojection_Errors_list = m_lsFovHV,
                    focusEncoder = m_dFocusEncoder,
                    zoomEncoder = m_dZoomEncoder,
                    irisEncoder = m_dIrisEncoder,
                    cameraSensorSize_list = m_lsSensorSizeWH,
                    f_mm = m_lsF_mm,             
                };

                // Btn Export - write to file
                string sSavePath = string.Format(@"{0}\{1}", m_sSavePath, m_sOriginResultDataFolder);
                if (!Directory.Exists(sSavePath))
                    Directory.CreateDirectory(sSavePath);
                // The timestamp gives one name per second, and the same name becomes the
                // dictionary key below. Two saves within one second therefore overwrite one file,
                // and TryAdd keeps the first entry.
                string sTimestamp = System.DateTime.Now.ToString("yyyy-MM-dd-HH.mm.ss");
                string sFileName = m_sOriginResultTitle + sTimestamp;
                sSavePath = string.Format(@"{0}\{1}.txt", sSavePath, sFileName);
                using (StreamWriter file = new StreamWriter(sSavePath))
                using (JsonWriter writer = new JsonTextWriter(file))
                {                 
                    jSerializer.Serialize(writer, ms1);                                                             
                }

                // save data to dictionary, record in timeline
                CalibrationResult cr = new CalibrationResult();
                m_lsNorm_Fxy.ForEach(item =>
                {
                    cr.m_lsNorm_Fxy.Add(item);
                });
                m_lsNorm_Cxy.ForEach(item =>
                {
                    cr.m_lsNorm_Cxy.Add(item);
                });
                m_lsDistort.ForEach(item =>
                {
                    cr.m_lsDistort.Add(item);
                });
                m_lsTransform_Cam_Tc_before.ForEach(item =>
                {
                    cr.m_lsTransform_Cam_Tc_before.Add(item);
                });
                m_lsImage_Resolution_list.ForEach(item =>
                {
                    cr.m_lsImage_Resolution_list.Add(item);
                });
                m_lsSensorSizeWH.ForEach(item =>
                {
                    cr.m_lsSensorSizeWH.Add(item);
                });
                m_lsFovHV.ForEach(item =>
                {
                    cr.m_lsFovHV.Add(item);
                });
                m_lsF_mm.ForEach(item =>
                {
                    cr.m_lsF_mm.Add(item);
                });
                cr.m_dFocusEncoder = m_dFocusEncoder;
                cr.m_dZoomEncoder = m_dZoomEncoder;
                cr.m_dIrisEncoder = m_dIrisEncoder;

                // add to Dictionary
                Program.m_ctrl.m_dicCR.TryAdd(sFileName, cr);
                if (m_bAddFromHistory) m_lssAddExtractLensCR.Add(sFileName);

            }
            catch (Exception ex)
            {
                FormatLine("writeResultJson_OriginData", ex.ToString());
            }
        }

        /*
         * Calibration Result(Dictionary), Max Focus/Zoom Encoder, Encoder to CM Mapping Table to file.
         * Two write mode.
         * 1. New write file - sRewriteFilePath == ""
         * 2. Rewrite previous file - sRewriteFilePath != ""
        */
        public string writeResultJson_OriginData_MultiLens(string sRewriteFilePath = "")
        {
            // Returns the path written, or "" after logging a failure. A returned path can be
            // passed back as sRewriteFilePath to overwrite that file, since StreamWriter replaces
            // existing content.
            try
            {
                JsonSerializer jSerializer = new JsonSerializer();
                // Btn Export - write to file
                string sSavePath = string.Format(@"{0}\{1}", m_sSavePath, m_sOriginResultDataFolder);
                if (!Directory.Exists(sSavePath))
                    Directory.CreateDirectory(sSavePath);
                if (sRewriteFilePath == "")
                {
                    string sFileName = m_sOriginResultTitle + System.DateTime.Now.ToString("yyyy-MM-dd-HH.mm.ss");
                    // New multi-lens file names end in "M.txt", whereas the single-lens writer's
                    // names end in ".txt".
                    sSavePath = string.Format(@"{0}\{1}M.txt", sSavePath, sFileName);
                }
                else
                {
                    sSavePath = sRewriteFilePath;
                }                
                // The two max encoders are stored as a one-entry dictionary with focus as key and
                // zoom as value. readResultJson_OriginData_Dictionary unpacks it back into
                // m_dReadMaxFocusEncoder and m_dReadMaxZoomEncoder.
                Dictionary<double, double> dicMEncoder = new Dictionary<double, double>();
                dicMEncoder.Add(Program.m_ctrl.m_dReadMaxFocusEncoder, Program.m_ctrl.m_dReadMaxZoomEncoder);
                using (StreamWriter file = new StreamWriter(sSavePath))
                using (JsonWriter writer = new JsonTextWriter(file))
                {
                    // The objects are serialized back to back with no separator, which produces
                    // the "}{" seams the readers look for. An empty mapping table is left out, so
                    // such files contain only two objects.
                    jSerializer.Serialize(writer, m_dicCR);
                    jSerializer.Serialize(writer, dicMEncoder);
                    if (m_dicFocusMappingTbl.Count > 0) jSerializer.Serialize(writer, m_dicFocusMappingTbl);
                }
                return sSavePath;

            }
            catch (Exception ex)
            {
                FormatLine("writeResultJson_OriginData_MultiLens", ex.ToString());
                return "";
            }
        }

        /// <summary>
        /// Builds Calibration_Result.uasset in m_sSavePath by copying the bundled template byte by
        /// byte. At fixed offsets it overwrites 4-byte values with the current results as
        /// single-precision floats.
        /// </summary>
        private void WriteResultUassetFile()
        {
            // Next line list for write uasset files.
            List<int> lsPosition = new List<int> { 2622 * 1, 2626 * 1, 2630 * 1, 2634 * 1, 2638 * 1, 3009 * 1, 3290 * 1, 3642 * 1, 3646 * 1, 4043 * 1, 4324 * 1, 4814 * 1, 5095 * 1, 5376 * 1, 5657 * 1, 5938 * 1, 6219 * 1 };
            // It 's dir an absolute path. 
            string sUassetTemplatePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Result_Template_UE4_27.uasset");

            // Without the template the method writes nothing and reports only to the console.
            if (!File.Exists(sUassetTemplatePath))
            {
                Console.WriteLine("Cannot find the template file of uasset.");
                return;
            }

            if (!Directory.Exists(m_sSavePath))
            {
                Directory.CreateDirectory(m_sSavePath);
            }

            try
            {
                using (BinaryReader sourceReader = new BinaryReader(File.OpenRead(sUassetTemplatePath)))
                using (BinaryWriter destWriter = new BinaryWriter(File.Create(m_sSavePath + @"\Calibration_Result.uasset")))
                {
                    int nCurrentIndex = 0;
                    // nCurrentIndex tracks the read position in the template. A listed offset
                    // consumes four template bytes and writes four result bytes, while any other
                    // position copies one byte, so the output is as long as the template.
                    while (sourceReader.BaseStream.Length > nCurrentIndex)
                    {
                        // Offsets are matched only where the loop lands. Listed offsets are at
                        // least 4 apart, so a 4-byte jump never passes over one.
                        if (lsPosition.Contains(nCurrentIndex))
                        {
                            float fResult;
                            switch (nCurrentIndex)
                            {
                                // Distortion values use the same 0, 1, 4, 2, 3 index order as the
                                // .ulens DistortionTable.
                                case 2622 * 1:
                                    fResult = (float)m_lsDistort[0];
                                    break;
                                case 2626 * 1:
                                    fResult = (float)m_lsDistort[1];
                                    break;
                                case 2630 * 1:
                                    fResult = (float)m_lsDistort[4];
                                    break;
                                case 2634 * 1:
                                    fResult = (float)m_lsDistort[2];
                                    break;
                                case 2638 * 1:
                                    fResult = (float)m_lsDistort[3];
                                    break;
                                // The focal pair m_lsNorm_Fxy is written at two pairs of offsets:
                                // 3009/3290 and 3642/3646.
                                case 3009 * 1:
                                    fResult = (float)m_lsNorm_Fxy[0];
                                    break;
                                case 3290 * 1:
                                    fResult = (float)m_lsNorm_Fxy[1];
                                    break;
                                case 3642 * 1:
                                    fResult = (float)m_lsNorm_Fxy[0];
                                    break;
                                case 3646 * 1:
                                    fResult = (float)m_lsNorm_Fxy[1];
                                    break;
                                case 4043 * 1:
                                    fResult = (float)m_lsNorm_Cxy[0];
                                    break;
                                case 4324 * 1:
                                    fResult = (float)m_lsNorm_Cxy[1];
                                    break;
                                case 4814 * 1:
                                    // In this file the _other translation and Euler lists are
                                    // filled only by WriteResultXMLFile_Aximmetry. If they are
                                    // empty, indexing throws and the catch below reports it.
                                    fResult = (float)m_lsTrans_Cam_Tc_list_other[0];
                                    break;
                                case 5095 * 1:
                                    fResult = (float)m_lsTrans_Cam_Tc_list_other[1];
                                    break;
                                case 5376 * 1:
                                    fResult = (float)m_lsTrans_Cam_Tc_list_other[2];
                                    break;
                                case 5657 * 1:
                                    fResult = (float)m_lsRot_Cam_Tc_Euler_list_other[0];
                                    break;
                                case 5938 * 1:
                                    fResult = (float)m_lsRot_Cam_Tc_Euler_list_other[1];
                                    break;
                                case 6219 * 1:
                                    fResult = (float)m_lsRot_Cam_Tc_Euler_list_other[2];
                                    break;
                                default:
                                    return;
                            }

                            // BitConverter gives the bytes in the machine's byte order, and they
                            // are written in that order.
                            byte[] b = BitConverter.GetBytes(fResult);

                            for (int i = 0; i < 4; i++)
                            {
                                // Write to position
                                destWriter.Write(b[i]);
                            }

                            // Read and ignore 4 bytes
                            sourceReader.ReadBytes(4);
                            nCurrentIndex = nCurrentIndex + 4;
                        }
                        else
                        {
                            //Normal copy.
                            byte abyte = sourceReader.ReadByte();
                            destWriter.Write(abyte);
                            nCurrentIndex = nCurrentIndex + 1;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Something failed
                Console.WriteLine("Convert to uasset file failed: " + ex);
                return;
            }
        }

        //write xml files for Aximmetry

        public void WriteResultXMLFile_Aximmetry()
        {
            // Converts the current single result through camAxisToAximmetry and writes it into a
            // copy of the XML template found beside the executable. The copy is saved as
            // m_sExportLensFileName plus ".xml" in m_sExportLensFilePath. Failures are logged
            // through FormatLine, not thrown.
            try
            {
                // make directory
                string sSavePath = string.Format(@"{0}\{1}", m_sSavePath, m_sLibLogFolder);
                if (!Directory.Exists(sSavePath))
                    Directory.CreateDirectory(sSavePath);

                List<double> fovX_list = new List<double>(), cxy_list = new List<double>();

                // send data to dll and convert value to aximmetry
                m_lsRot_Cam_Tc_Euler_list_other.Clear();
                m_lsTrans_Cam_Tc_list_other.Clear();
                // The _other lists are cleared just before the native call, so afterwards they
                // hold only its output. They stay filled after this method and are what
                // WriteResultUassetFile reads; fovX_list and cxy_list receive values used only
                // below.
                int nRes = m_vp_calib_obj.camAxisToAximmetry(m_lsNorm_Fxy, m_lsNorm_Cxy, m_lsTransform_Cam_Tc_before, fovX_list, cxy_list, m_lsRot_Cam_Tc_Euler_list_other, m_lsTrans_Cam_Tc_list_other, m_sSavePath);

                // file path check
                string sTemplatePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Result_Template_Aximmetry.xml");
                // The template is checked after the conversion, so the _other lists are updated
                // even when no XML is written.
                if (!File.Exists(sTemplatePath))
                {
                    Console.WriteLine("Cannot find the template file of XML.");
                    FormatLine("WriteResultXMLFile", "Cannot find the template file of XML.");
                    return;
                }

                // save file path
                string sExportXMLPath = string.Format(@"{0}\{1}", m_sExportLensFilePath, m_sExportLensFileName);

                // write aximmetry result data
                XDocument xmlFile = XDocument.Load(sTemplatePath);
                // Single() throws unless exactly one matching element exists, here and for the
                // CameraLensDescItem below; the exception is logged by the catch.
                XElement xmlElementParent = xmlFile.Elements("AximmetryCameraLensDesc").Single();
                // A zero sensor width is written as "1", as in the .ulens writer.
                xmlElementParent.Attribute("SensorWidth").SetValue(m_lsSensorSizeWH[0] != 0 ? m_lsSensorSizeWH[0].ToString() : "1");

                xmlElementParent.Attribute("DeltaHeadPos").SetValue(string.Format("{0}, {1}, {2}", m_lsTrans_Cam_Tc_list_other[0].ToString(), m_lsTrans_Cam_Tc_list_other[1].ToString(), m_lsTrans_Cam_Tc_list_other[2].ToString()));
                xmlElementParent.Attribute("DeltaHeadRot").SetValue(string.Format("{0}, {1}, {2}", m_lsRot_Cam_Tc_Euler_list_other[0].ToString(), m_lsRot_Cam_Tc_Euler_list_other[1].ToString(), m_lsRot_Cam_Tc_Euler_list_other[2].ToString()));

                XElement xmlElement = xmlFile.Elements("AximmetryCameraLensDesc").Elements("Items").Elements("item").Where(p => p.Attribute("type").Value == "CameraLensDescItem").Single();
                // Without a millimeter focal length, the FocalLength attribute is removed rather
                // than left holding the template's value.
                if (m_lsF_mm != null && m_lsF_mm.Count > 0)
                {
                    xmlElement.Attribute("FocalLength").SetValue(m_lsF_mm[0].ToString());
                }
                else
                {
                    xmlElement.Attributes("FocalLength").Remove();
                }
                // FocusDistance is always "0", and FOVX and Center take the first values the
                // conversion returned.
                xmlElement.Attribute("FocusDistance").SetValue("0");
                xmlElement.Attribute("FOVX").SetValue(fovX_list[0].ToString());
                xmlElement.Attribute("Aspect").SetValue((m_lsImage_Resolution_list[0] / m_lsImage_Resolution_list[1]).ToString());
                xmlElement.Attribute("Center").SetValue(string.Format("{0}, {1}", cxy_list[0].ToString(), cxy_list[1].ToString()));
                // Only distortion indices 0 and 1 go into this file; the other three terms used by
                // the .ulens and uasset outputs are not written here.
                xmlElement.Attribute("Radial").SetValue(string.Format("{0}, {1}", m_lsDistort[0].ToString(), m_lsDistort[1].ToString()));

                xmlFile.Save(sExportXMLPath + ".xml");
            }
            catch (Exception ex)
            {
                FormatLine("WriteResultXMLFile", ex.ToString());
            }
        }
    }

}
