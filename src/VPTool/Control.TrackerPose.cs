/*
 * Gathers calibration results into an Aximmetry lens description XML built from a template, logs
 * tracker poses received as text one line per sample, and decides when the tracked camera, the
 * chart and the detected chessboard corners have stopped moving. Results flow from m_dicCR through
 * selection and focus-mapping expansion into a sorted list that fills and clones template nodes.
 * Pose logging reads Program.m_ctrl.m_sReceiveMsg, so that message must be stored before
 * getPoseAndSave runs. The stability checks keep history between calls in m_dicPoseKeep and
 * m_lastCornerPoints, and initClient reuses m_udpClient until the port changes.
 */
using Emgu.CV;
using Emgu.CV.Util;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace VPTool
{
    public partial class Control
    {
        /// <summary>
        /// Writes the lens file to m_sExportLensFilePath\m_sExportLensFileName plus ".xml". Any
        /// exception is logged through FormatLine and no file is written, including when no result
        /// survives selection and the [0] lookups below throw.
        /// </summary>
        public void WriteResultXMLFile_Aximmetry_addEncoder()
        {
            try
            {
                string logFolderPath = string.Format(@"{0}\{1}", m_sSavePath, m_sLibLogFolder);
                if (!Directory.Exists(logFolderPath))
                    Directory.CreateDirectory(logFolderPath);

                List<CalibrationResult> lsTmp = new List<CalibrationResult>();
                List<string> lsSelectedLensFiles = new List<string>();
                // Entries are separated by ';'. Empty entries, such as the one after a trailing
                // separator, are skipped in the loop below.
                List<string> lsSelectedFocusMapping = m_sSelectedFocusMapping.Split(';').ToList();
                // Each entry is a {zoom, focus} pair already synthesized from the focus mapping,
                // so the same pair is not emitted twice across different results.
                List<List<double>> lsExisEncoder = new List<List<double>>();

                // Drops the final character before splitting, so "a;b;" becomes ["a", "b"]. An
                // empty selection leaves the list empty and means every result is taken.
                if (m_sSelectedLensFiles != "")
                    lsSelectedLensFiles = m_sSelectedLensFiles.Substring(0, m_sSelectedLensFiles.Length - 1).Split(';').ToList();

                foreach (string sKey in m_dicCR.Keys)
                {
                    // A result is selected when some selected lens file name contains its key as
                    // converted by ConvertFileNameToMMddHHmm.
                    string sTransform = ConvertFileNameToMMddHHmm(sKey);
                    string str_Selected_result = lsSelectedLensFiles.Find(x => x.Contains(sTransform));

                    if (str_Selected_result != null || m_sSelectedLensFiles == "")
                    {
                        List<double> lsRot_Cam_Tc_Euler_list = new List<double>();
                        List<double> lsTrans_Cam_Tc_list = new List<double>();
                        List<double> lsFx = new List<double>();
                        List<double> lsCxy = new List<double>();
                        // Only a return of 0 counts as success. The converted focal, centre,
                        // rotation and translation lists then replace those stored in the m_dicCR
                        // entry, so every later read sees the converted values. Results that fail
                        // are left out entirely.
                        int nCalib = m_vp_calib_obj.camAxisToAximmetry(m_dicCR[sKey].m_lsNorm_Fxy, m_dicCR[sKey].m_lsNorm_Cxy, m_dicCR[sKey].m_lsTransform_Cam_Tc_before, lsFx, lsCxy, lsRot_Cam_Tc_Euler_list, lsTrans_Cam_Tc_list, m_sSavePath);

                        if (nCalib == 0)
                        {
                            m_dicCR[sKey].m_lsRot_Cam_Tc_Euler_list = lsRot_Cam_Tc_Euler_list;
                            m_dicCR[sKey].m_lsTrans_Cam_Tc_list = lsTrans_Cam_Tc_list;
                            m_dicCR[sKey].m_lsNorm_Fxy = lsFx;
                            m_dicCR[sKey].m_lsNorm_Cxy = lsCxy;

                            foreach (string encoder in lsSelectedFocusMapping)
                            {
                                if (encoder == "")
                                    continue;

                                // Every non-empty mapping entry is expected to match a row's
                                // m_lblInput text. That row's m_lblMapping text is parsed as the
                                // focus encoder value.
                                strEncoderMappingTbl s = m_lsMappingTbl.Find(x => x.m_lblInput.Text == encoder);

                                bool is_sameEncoder = false;
                                bool is_used = false;

                                // is_sameEncoder means some selected real result already sits at
                                // this mapped focus and the current zoom. is_used means this
                                // (zoom, focus) pair was already synthesized. The is_used scan is
                                // repeated on each pass and ends the outer loop early once true.
                                foreach (var res in m_dicCR)
                                {
                                    string sTmp = ConvertFileNameToMMddHHmm(res.Key);

                                    if (res.Value.m_dFocusEncoder == Convert.ToDouble(s.m_lblMapping.Text) && res.Value.m_dZoomEncoder == m_dicCR[sKey].m_dZoomEncoder)
                                    {
                                        if (lsSelectedLensFiles.Find(x => x.Contains(sTmp)) != null)
                                        {
                                            is_sameEncoder = true;
                                            break;
                                        }
                                    }

                                    foreach (List<double> list in lsExisEncoder)
                                    {
                                        if (Convert.ToDouble(s.m_lblMapping.Text) == list[1] && m_dicCR[sKey].m_dZoomEncoder == list[0])
                                        {
                                            is_used = true;
                                            break;
                                        }
                                    }

                                    if (is_used)
                                        break;
                                }

                                // With no real result and no earlier copy, a new result is
                                // synthesized. Every calibration list of the current result is
                                // copied element by element, the focus encoder is replaced by the
                                // mapped value, and m_lsMean holds the entry's input value.
                                // Example: at zoom 500, a row with input 1.5 and mapping 1200,
                                // with no selected result at (500, 1200), yields a copy at (500,
                                // 1200) with m_lsMean [1.5]. The pair (500, 1200) is then recorded
                                // in lsExisEncoder.
                                if (!is_sameEncoder && !is_used)
                                {
                                    CalibrationResult crTmp = new CalibrationResult();
                                    m_dicCR[sKey].m_lsNorm_Fxy.ForEach(item => crTmp.m_lsNorm_Fxy.Add(item));
                                    m_dicCR[sKey].m_lsNorm_Cxy.ForEach(item => crTmp.m_lsNorm_Cxy.Add(item));
                                    m_dicCR[sKey].m_lsDistort.ForEach(item => crTmp.m_lsDistort.Add(item));
                                    m_dicCR[sKey].m_lsTransform_Cam_Tc_before.ForEach(item => crTmp.m_lsTransform_Cam_Tc_before.Add(item));
                                    m_dicCR[sKey].m_lsImage_Resolution_list.ForEach(item => crTmp.m_lsImage_Resolution_list.Add(item));
                                    m_dicCR[sKey].m_lsSensorSizeWH.ForEach(item => crTmp.m_lsSensorSizeWH.Add(item));
                                    m_dicCR[sKey].m_lsFovHV.ForEach(item => crTmp.m_lsFovHV.Add(item));
                                    m_dicCR[sKey].m_lsRot_Cam_Tc_Euler_list.ForEach(item => crTmp.m_lsRot_Cam_Tc_Euler_list.Add(item));
                                    m_dicCR[sKey].m_lsTrans_Cam_Tc_list.ForEach(item => crTmp.m_lsTrans_Cam_Tc_list.Add(item));
                                    m_dicCR[sKey].m_lsF_mm.ForEach(item => crTmp.m_lsF_mm.Add(item));
                                    crTmp.m_dFocusEncoder = Convert.ToDouble(s.m_lblMapping.Text);
                                    crTmp.m_dZoomEncoder = m_dicCR[sKey].m_dZoomEncoder;
                                    crTmp.m_dIrisEncoder = m_dicCR[sKey].m_dIrisEncoder;
                                    crTmp.m_lsMean.Add(Convert.ToDouble(s.m_lblInput.Text));
                                    lsTmp.Add(crTmp);
                                    lsExisEncoder.Add(new List<double> { crTmp.m_dZoomEncoder, crTmp.m_dFocusEncoder });
                                }
                                else if (is_sameEncoder && !is_used && m_dicCR[sKey].m_dFocusEncoder == Convert.ToDouble(s.m_lblMapping.Text))
                                {
                                    m_dicCR[sKey].m_lsMean.Add(Convert.ToDouble(s.m_lblInput.Text));
                                }
                            }

                            // Without any focus mapping, 0 is added so the result still has a
                            // non-empty m_lsMean, which the writer below requires.
                            if (m_sSelectedFocusMapping == "")
                            {
                                m_dicCR[sKey].m_lsMean.Add(0);
                            }

                            // The real result is added even when copies were made from it. Results
                            // whose m_lsMean stays empty are skipped when writing.
                            lsTmp.Add(m_dicCR[sKey]);
                        }
                    }
                }

                // Sorting by zoom and then focus fixes the order of the XML entries. It also makes
                // element 0 the reference for head position, head rotation and eye point offset.
                List<CalibrationResult> lsSortedCR = lsTmp.OrderBy(x => x.m_dZoomEncoder).ThenBy(x => x.m_dFocusEncoder).ToList();

                string sTemplatePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Result_Template_Aximmetry.xml");

                // Without the template next to the executable, nothing is written.
                if (!File.Exists(sTemplatePath))
                {
                    Console.WriteLine("Cannot find the template file of XML.");
                    FormatLine("WriteResultXMLFile", "Cannot find the template file of XML.");
                    return;
                }

                string save_xmlfile_path = string.Format(@"{0}\{1}", m_sExportLensFilePath, m_sExportLensFileName);
                System.Xml.Linq.XDocument objXDoc = System.Xml.Linq.XDocument.Load(sTemplatePath);
                // Single throws unless the template holds exactly one AximmetryCameraLensDesc root
                // element, and that exception lands in the catch below.
                System.Xml.Linq.XElement AximmetryCameraLensDesc_node = objXDoc.Elements("AximmetryCameraLensDesc").Single();
                AximmetryCameraLensDesc_node.Attribute("Name").SetValue(m_sExportLensFileName);
                // A zero first sensor size entry is written as "1".
                AximmetryCameraLensDesc_node.Attribute("SensorWidth").SetValue(m_lsSensorSizeWH[0] != 0 ? m_lsSensorSizeWH[0].ToString() : "1");
                // DeltaHeadPos and DeltaHeadRot come only from the first sorted result, written as
                // comma-separated x, y, z.
                AximmetryCameraLensDesc_node.Attribute("DeltaHeadPos").SetValue(string.Format("{0}, {1}, {2}", lsSortedCR[0].m_lsTrans_Cam_Tc_list[0].ToString(), lsSortedCR[0].m_lsTrans_Cam_Tc_list[1].ToString(), lsSortedCR[0].m_lsTrans_Cam_Tc_list[2].ToString()));
                AximmetryCameraLensDesc_node.Attribute("DeltaHeadRot").SetValue(string.Format("{0}, {1}, {2}", lsSortedCR[0].m_lsRot_Cam_Tc_Euler_list[0].ToString(), lsSortedCR[0].m_lsRot_Cam_Tc_Euler_list[1].ToString(), lsSortedCR[0].m_lsRot_Cam_Tc_Euler_list[2].ToString()));
                FormatLine("WriteResultXMLFile_Aximmetry_addEncoder", "Result count:" + lsSortedCR.Count.ToString());
                System.Xml.Linq.XElement items_figure_node = objXDoc.Elements("AximmetryCameraLensDesc").Elements("Items").FirstOrDefault();
                // is_first turns true once the template's own key and item have been filled. Every
                // later result gets cloned nodes instead.
                bool is_first = false;

                for (int i = 0; i < lsSortedCR.Count; i++)
                {
                    // Results with no m_lsMean produce no XML entry, so the first entry written
                    // need not be index 0.
                    if (lsSortedCR[i].m_lsMean == null || lsSortedCR[i].m_lsMean.Count == 0)
                        continue;

                    // Entered exactly once, for the first result with a non-empty m_lsMean. That
                    // result is written into the template's existing key and item nodes.
                    if (i == 0 || !is_first)
                    {
                        System.Xml.Linq.XElement key_figure_node = objXDoc.Elements("AximmetryCameraLensDesc").Elements("Items").Elements("key").Single(p => p.Attribute("type")
                           .Value == "CameraLensDescID");
                        // Encoder values are divided by 4095 and printed with six decimals. For
                        // example, a focus encoder of 1024 gives "0.250061".
                        double mtmp_zoom = (lsSortedCR[i].m_dZoomEncoder) / 4095;
                        key_figure_node.Attribute("Zoom").SetValue(mtmp_zoom.ToString("f6"));
                        mtmp_zoom = (lsSortedCR[i].m_dFocusEncoder) / 4095;
                        key_figure_node.Attribute("Focus").SetValue(mtmp_zoom.ToString("f6"));
                        System.Xml.Linq.XElement item_figure_node = objXDoc.Elements("AximmetryCameraLensDesc").Elements("Items").Elements("item").Single(p => p.Attribute("type")
                            .Value == "CameraLensDescItem");
                        // If this result has no focal length in millimetres, the template's
                        // FocalLength stays as it was.
                        if (lsSortedCR[i].m_lsF_mm != null && lsSortedCR[i].m_lsF_mm.Count > 0)
                        {
                            item_figure_node.Attribute("FocalLength").SetValue(lsSortedCR[i].m_lsF_mm[0].ToString());
                        }
                        // FOVX takes the first m_lsNorm_Fxy value, and Aspect takes the ratio of
                        // the first resolution entry to the second.
                        item_figure_node.Attribute("FOVX").SetValue(lsSortedCR[i].m_lsNorm_Fxy[0].ToString());
                        item_figure_node.Attribute("Aspect").SetValue((lsSortedCR[i].m_lsImage_Resolution_list[0] / lsSortedCR[i].m_lsImage_Resolution_list[1]).ToString());
                        item_figure_node.Attribute("Center").SetValue(string.Format("{0}, {1}", lsSortedCR[i].m_lsNorm_Cxy[0].ToString(), lsSortedCR[i].m_lsNorm_Cxy[1].ToString()));
                        // Radial is written as the first two distortion coefficients.
                        item_figure_node.Attribute("Radial").SetValue(string.Format("{0}, {1}", lsSortedCR[i].m_lsDistort[0], lsSortedCR[i].m_lsDistort[1].ToString()));

                        if (lsSortedCR[i].m_lsMean != null && lsSortedCR[i].m_lsMean.Count > 0)
                        {
                            item_figure_node.Attribute("FocusDistance").SetValue(string.Format("{0}", lsSortedCR[i].m_lsMean[0].ToString()));
                        }

                        // With more than one sorted result, the eye point offset is this result's
                        // translation z minus that of the first sorted result, times 10. For
                        // example, z 0.35 against 0.30 gives 0.5, and the first result itself gets
                        // 0.
                        if (lsSortedCR.Count > 1)
                        {
                            item_figure_node.Attribute("UseEyePointOffset").SetValue("True");
                            item_figure_node.Attribute("EyePointOffset").SetValue(string.Format("{0}", ((lsSortedCR[i].m_lsTrans_Cam_Tc_list[2]) - (lsSortedCR[0].m_lsTrans_Cam_Tc_list[2])) * 10));
                        }

                        is_first = true;
                    }
                    else
                    {
                        // The first matching key is the template one already filled, so each clone
                        // starts from it before Zoom and Focus are overwritten.
                        System.Xml.Linq.XElement key_figure_node = objXDoc.Elements("AximmetryCameraLensDesc").Elements("Items").Elements("key").FirstOrDefault(p => p.Attribute("type")
                            .Value == "CameraLensDescID");

                        System.Xml.Linq.XElement newkey_figure_node = new System.Xml.Linq.XElement(key_figure_node);
                        double mtmp_zoom = (lsSortedCR[i].m_dZoomEncoder) / 4095;
                        newkey_figure_node.Attribute("Zoom").SetValue(mtmp_zoom.ToString("f6"));
                        mtmp_zoom = (lsSortedCR[i].m_dFocusEncoder) / 4095;
                        newkey_figure_node.Attribute("Focus").SetValue(mtmp_zoom.ToString("f6"));
                        // The clone is appended at the end of Items, so after the template pair,
                        // keys and items follow one another in sorted order.
                        objXDoc.Elements("AximmetryCameraLensDesc").Elements("Items").FirstOrDefault().Add(new System.Xml.Linq.XElement(newkey_figure_node));

                        System.Xml.Linq.XElement item_figure_node = objXDoc.Elements("AximmetryCameraLensDesc").Elements("Items").Elements("item").FirstOrDefault(p => p.Attribute("type")
                            .Value == "CameraLensDescItem");

                        // Cloning the filled template item means attributes not set below, such as
                        // UseEyePointOffset, carry over from the first written result.
                        System.Xml.Linq.XElement newitem_figure_node = new System.Xml.Linq.XElement(item_figure_node);

                        if (lsSortedCR[i].m_lsF_mm != null && lsSortedCR[i].m_lsF_mm.Count > 0)
                        {
                            newitem_figure_node.Attribute("FocalLength").SetValue(lsSortedCR[i].m_lsF_mm[0].ToString());
                        }
                        else
                        {
                            // A clone without a focal length is given 0 instead of keeping the
                            // first result's value.
                            newitem_figure_node.Attribute("FocalLength").SetValue(0.ToString());
                        }

                        newitem_figure_node.Attribute("FOVX").SetValue(lsSortedCR[i].m_lsNorm_Fxy[0].ToString());
                        newitem_figure_node.Attribute("Aspect").SetValue((lsSortedCR[i].m_lsImage_Resolution_list[0] / lsSortedCR[i].m_lsImage_Resolution_list[1]).ToString());
                        newitem_figure_node.Attribute("Center").SetValue(string.Format("{0}, {1}", lsSortedCR[i].m_lsNorm_Cxy[0].ToString(), lsSortedCR[i].m_lsNorm_Cxy[1].ToString()));
                        newitem_figure_node.Attribute("Radial").SetValue(string.Format("{0}, {1}", lsSortedCR[i].m_lsDistort[0], lsSortedCR[i].m_lsDistort[1].ToString()));

                        if (lsSortedCR[i].m_lsMean != null && lsSortedCR[i].m_lsMean.Count > 0)
                        {
                            newitem_figure_node.Attribute("FocusDistance").SetValue(string.Format("{0}", lsSortedCR[i].m_lsMean[0].ToString()));
                        }

                        if (lsSortedCR.Count > 1)
                        {
                            newitem_figure_node.Attribute("EyePointOffset").SetValue(string.Format("{0}", ((lsSortedCR[i].m_lsTrans_Cam_Tc_list[2]) - (lsSortedCR[0].m_lsTrans_Cam_Tc_list[2])) * 10));
                        }

                        objXDoc.Elements("AximmetryCameraLensDesc").Elements("Items").FirstOrDefault().Add(new System.Xml.Linq.XElement(newitem_figure_node));
                    }
                }

                // ".xml" is appended only here, so the Name attribute holds the export name
                // without it.
                objXDoc.Save(save_xmlfile_path + ".xml");
            }
            catch (Exception e)
            {
                FormatLine("WriteResultXMLFile_Aximmetry_addEncoder", e.ToString());
            }
        }
           
        /// <summary>
        /// Returns the path of the .txt file to log into. That is either the first file in sPath,
        /// in the order GetFiles returns them, with fewer than m_ConstMaxLines lines, or a new name
        /// built from the current time. The file itself is not created here.
        /// </summary>
        public string checkIfCreateNewFile(string sPath, string sDate)
        {
            string sFilePath = "";
            DirectoryInfo TheFolder = new DirectoryInfo(sPath);
            FileInfo[] fileNames = TheFolder.GetFiles("*.txt");

            if (fileNames.Length == 0)
            {
                // Zero-padded time of day, so 09:05:07 gives "090507".
                string sFilename = string.Format("{0}{1}{2}", DateTime.Now.Hour.ToString("D2"), DateTime.Now.Minute.ToString("D2"), DateTime.Now.Second.ToString("D2"));
                string sTmp = string.Format(@"{0}//{1}.txt", sPath, sFilename);
                // Path.Combine returns sTmp unchanged when sPath is absolute; a relative sPath
                // ends up under the application directory.
                sFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @sTmp);
            }
            else
            {
                bool is_savePoseKeep = true;

                foreach (var fileName in fileNames)
                {
                    // Each candidate file is read to its end just to count its lines.
                    int nTotal = File.ReadLines(Path.Combine(sPath, fileName.ToString())).Count();

                    if (nTotal < m_ConstMaxLines)
                    {
                        sFilePath = Path.Combine(sPath, fileName.ToString());
                        is_savePoseKeep = false;
                        break;
                    }
                }

                if (is_savePoseKeep)
                {
                    // Here hour, minute and second are not padded, so 09:05:07 gives "957".
                    string sFilename = string.Format("{0}{1}{2}", DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
                    string sTmp = string.Format(@"{0}//{1}.txt", sPath, sFilename);
                    sFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @sTmp);
                }
            }
            return sFilePath;
        }

        /// <summary>
        /// Reports which of the three configured port ids occur as substrings of sMsg. All three
        /// give Port012 and any two give the matching pair. Only id 0 gives NoChart, only id 1 or
        /// only id 2 gives NoCam, and none gives None.
        /// </summary>
        public enPortId checkTrackerPortId(string sMsg)
        {
            bool[] bPortId = new bool[3];

            if (sMsg.Contains(Program.m_ctrl.m_sPortId0))
                bPortId[0] = true;
            if (sMsg.Contains(Program.m_ctrl.m_sPortId1))
                bPortId[1] = true;
            if (sMsg.Contains(Program.m_ctrl.m_sPortId2))
                bPortId[2] = true;

            if (bPortId[0] && bPortId[1] && bPortId[2]) return enPortId.Port012;
            else if (bPortId[0] && bPortId[1]) return enPortId.Port01;
            else if (bPortId[0] && bPortId[2]) return enPortId.Port02;
            else if (bPortId[1] && bPortId[2]) return enPortId.Port12;
            else if (bPortId[0] && !bPortId[1] && !bPortId[2]) return enPortId.NoChart;
            else if (!bPortId[0] && !bPortId[1] && bPortId[2] || !bPortId[0] && bPortId[1] && !bPortId[2]) return enPortId.NoCam;
            else return enPortId.None;
        }

        /// <summary>
        /// Appends one line built from Program.m_ctrl.m_sReceiveMsg to the pose file, and returns
        /// true only when that line was written. nCurStep 1 with nSwitch 0 starts the file over
        /// with its header.
        /// </summary>
        public bool getPoseAndSave(int nCurStep, int nSwitch, string sImgName)
        {
            // Messages that are missing or lack the word "function" are ignored.
            if (Program.m_ctrl.m_sReceiveMsg == null || !Program.m_ctrl.m_sReceiveMsg.Contains("function"))
                return false;

            string sMsg = Program.m_ctrl.m_sReceiveMsg;
            // Records are split on "},{", so a message needs at least two records to be logged.
            string[] sArrMsg = sMsg.Split(new[] { "},{" }, StringSplitOptions.None);
            bool is_ok = false;

            if (sArrMsg.Length >= 2)
            {
                // For Port01 and Port02 the tracker record is the one whose PortId contains "0",
                // and for Port12 the one containing "1". Other results keep m_sPortId0 as the text
                // to match, and Port012 stops without writing.
                string sTracker_Port = Program.m_ctrl.m_sPortId0;
                enPortId nPortId = Program.m_ctrl.checkTrackerPortId(sMsg);

                switch (nPortId)
                {
                    case enPortId.Port01:
                        sTracker_Port = "0";
                        break;
                    case enPortId.Port02:
                        sTracker_Port = "0";
                        break;
                    case enPortId.Port12:
                        sTracker_Port = "1";
                        break;
                    case enPortId.Port012:
                        return false;
                }

                string sGetStr0 = null;
                string sGetStr1 = null;
                string sTmp = "";

                try
                {
                    for (int i = 0; i < sArrMsg.Length; i++)
                    {
                        string sStr = sArrMsg[i];
                        // Removes the word "timing" plus the next two characters so the rest of
                        // the record splits into key:value pairs.
                        if (sArrMsg[i].Contains("timing"))
                            sStr = sArrMsg[i].Remove(sArrMsg[i].IndexOf("timing", 0), 8);

                        sStr = sStr.Trim('[', ']').Replace("\"", "");

                        // Builds a key/value map from "key:value" pairs, trimming braces from the
                        // keys, so "{PortId:0,Tx:1.2" yields PortId→0 and Tx→1.2. A pair without
                        // ':' or a repeated key throws, and the catch turns that into a false
                        // return.
                        Dictionary<string, string> tmp = sStr.Split(',').Select(value => value.Split(':')).ToDictionary(pair => pair[0].Trim('{', '}'), pair => pair[1]);

                        // A record carrying ts restarts the line as "ts,imageName,". The tracker's
                        // values therefore survive only if no later record carries ts.
                        if (tmp.TryGetValue("ts", out sTmp))
                        {
                            sGetStr0 = tmp["ts"] + "," + sImgName + ",";
                        }

                        // The tracker record appends its seven values after the prefix, in the
                        // order Tx, Ty, Tz, Rw, Rx, Ry, Rz. Any other record replaces sGetStr1, so
                        // with several such records only the last one is kept.
                        if (tmp["PortId"].Contains(sTracker_Port))
                        {
                            sGetStr0 = sGetStr0 + tmp["Tx"] + "," + tmp["Ty"] + "," + tmp["Tz"] + "," + tmp["Rw"] + "," + tmp["Rx"] + "," + tmp["Ry"] + "," + tmp["Rz"] + ",";
                        }
                        else
                        {
                            sGetStr1 = tmp["Tx"] + "," + tmp["Ty"] + "," + tmp["Tz"] + "," + tmp["Rw"] + "," + tmp["Rx"] + "," + tmp["Ry"] + "," + tmp["Rz"];
                        }
                    }

                    if (!Directory.Exists(m_sSavePath))
                    {
                        Directory.CreateDirectory(m_sSavePath);
                    }

                    string sFilePath = m_sSavePath + "/" + Program.m_ctrl.m_sPoseFileName;

                    // When the file does not exist yet, or at step 1 of switch 0, it is rewritten
                    // to hold just the m_sTitle header. && binds tighter than ||.
                    if (!File.Exists(sFilePath) || nCurStep == 1 && nSwitch == 0)
                    {
                        var fs = new StreamWriter(sFilePath, false, Encoding.UTF8);
                        fs.WriteLine(Program.m_ctrl.m_sTitle);
                        fs.Flush();
                        fs.Close();
                    }

                    // Each call opens the file, appends one line and closes it, so no handle stays
                    // open between samples.
                    var sw = new StreamWriter(sFilePath, true, Encoding.UTF8);
                    sw.WriteLine(sGetStr0 + sGetStr1);
                    sw.Flush();
                    sw.Close();
                    is_ok = true;
                }
                catch (Exception e)
                {
                    Program.m_ctrl.FormatLine("GetPoseAndSave", e.StackTrace + ":" + e.ToString());
                    is_ok = false;
                }
            }

            return is_ok;
        }

        /// <summary>
        /// Strips quotes, braces and square brackets, and drops every character before the first
        /// digit or '-'. Everything from there on is kept, including letters, colons and commas.
        /// For example, {"a":1,"b":2} gives "1,b:2" and "Tx":-1.5 gives "-1.5".
        /// </summary>
        public unsafe string ProcString(string sInput)
        {
            int len = sInput.Length;
            // A buffer of len characters is enough because at most one character is written per
            // input character. Only the ptr - buffer characters actually written are copied into
            // the result, so empty input gives an empty string.
            char* buffer = stackalloc char[len];
            char* ptr = buffer;
            bool start_read = false;

            for (int i = 0; i < len; ++i)
            {
                char c = sInput[i];
                switch (c)
                {
                    case '"':
                    case '{':
                    case '}':
                    case '[':
                    case ']':
                        break;
                    default:
                        if (char.IsNumber(c) || c == '-' || start_read)
                        {
                            start_read = true;
                            *ptr++ = c;
                        }
                        break;
                }
            }
            return new string(buffer, 0, (int)(ptr - buffer));
        }

        /// <summary>
        /// Adds the current camera and chart poses to their histories. Returns true only when both
        /// histories hold 20 samples and both pass the location and rotation checks, camera first.
        /// Translations are multiplied by 100 and replaced by the output of
        /// m_kf.PredictionCorrection before storing; rotations are stored as received.
        /// </summary>
        public bool checkPoseStable_KF()
        {
            List<strPose> lsPoseCam = m_dicPoseKeep[enTrackerType.Cam].m_lsPose;
            List<strPose> lsPoseChart = m_dicPoseKeep[enTrackerType.Chart].m_lsPose;
            strPose strTmp = new strPose();
            strTmp.dTx = Program.m_ctrl.m_poseCam.dTx;
            strTmp.dTy = Program.m_ctrl.m_poseCam.dTy;
            strTmp.dTz = Program.m_ctrl.m_poseCam.dTz;
            strTmp.dRx = Program.m_ctrl.m_poseCam.dRx;
            strTmp.dRy = Program.m_ctrl.m_poseCam.dRy;
            strTmp.dRz = Program.m_ctrl.m_poseCam.dRz;
            strTmp.dRw = Program.m_ctrl.m_poseCam.dRw;

            // A 3×1 column of the scaled translation, so Tx 0.0123 enters as 1.23.
            double[,] dArrZ = new double[,] { { strTmp.dTx * 100 }, { strTmp.dTy * 100 }, { strTmp.dTz * 100 } };
            dArrZ = m_dicPoseKeep[enTrackerType.Cam].m_kf.PredictionCorrection(dArrZ);
            strTmp.dTx = dArrZ[0, 0];
            strTmp.dTy = dArrZ[1, 0];
            strTmp.dTz = dArrZ[2, 0];

            lsPoseCam.Add(strTmp);
            m_dicPoseKeep[enTrackerType.Cam].m_lsPose = lsPoseCam;
            strTmp = new strPose();
            strTmp.dTx = Program.m_ctrl.m_poseChart.dTx;
            strTmp.dTy = Program.m_ctrl.m_poseChart.dTy;
            strTmp.dTz = Program.m_ctrl.m_poseChart.dTz;
            strTmp.dRx = Program.m_ctrl.m_poseChart.dRx;
            strTmp.dRy = Program.m_ctrl.m_poseChart.dRy;
            strTmp.dRz = Program.m_ctrl.m_poseChart.dRz;
            strTmp.dRw = Program.m_ctrl.m_poseChart.dRw;

            dArrZ = new double[,] { { strTmp.dTx * 100 }, { strTmp.dTy * 100 }, { strTmp.dTz * 100 } };
            dArrZ = m_dicPoseKeep[enTrackerType.Chart].m_kf.PredictionCorrection(dArrZ);
            strTmp.dTx = dArrZ[0, 0];
            strTmp.dTy = dArrZ[1, 0];
            strTmp.dTz = dArrZ[2, 0];

            lsPoseChart.Add(strTmp);
            m_dicPoseKeep[enTrackerType.Chart].m_lsPose = lsPoseChart;

            // Both lists grow by one per call, so the first 19 calls return false.
            if (m_dicPoseKeep[enTrackerType.Cam].m_lsPose.Count < 20 || m_dicPoseKeep[enTrackerType.Chart].m_lsPose.Count < 20)
            {
                return false;
            }
            else
            {
                // From the 21st call on, the oldest sample is dropped from both lists, keeping a
                // window of the last 20.
                if (m_dicPoseKeep[enTrackerType.Cam].m_lsPose.Count > 20 || m_dicPoseKeep[enTrackerType.Chart].m_lsPose.Count > 20)
                {
                    m_dicPoseKeep[enTrackerType.Cam].m_lsPose.RemoveAt(0);
                    m_dicPoseKeep[enTrackerType.Chart].m_lsPose.RemoveAt(0);
                }

                // The checks stop at the first failure, which is logged with its kind and tracker.
                if (!stationaryDetectionLocation(m_dicPoseKeep[enTrackerType.Cam].m_lsPose))
                {
                    FormatLine("checkPoseStable->", "Location + Cam");
                    return false;
                }

                if (!stationaryDetectionRotation(m_dicPoseKeep[enTrackerType.Cam].m_lsPose))
                {
                    FormatLine("checkPoseStable->", "Rotation + Cam");
                    return false;
                }

                if (!stationaryDetectionLocation(m_dicPoseKeep[enTrackerType.Chart].m_lsPose))
                {
                    FormatLine("checkPoseStable->", "Location + chart");
                    return false;
                }

                if (!stationaryDetectionRotation(m_dicPoseKeep[enTrackerType.Chart].m_lsPose))
                {
                    FormatLine("checkPoseStable->", "Rotation + chart");
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Compares four corners of m_cornerPoints with those of m_lastCornerPoints, at indices 0,
        /// m_nChessRow-1, Size-m_nChessRow and Size-1. The last index of m_lastCornerPoints also
        /// comes from m_cornerPoints.Size, so both sets must hold the same number of points.
        /// m_lastCornerPoints must be set before the first call.
        /// </summary>
        public bool ChkFeaturePtStable()
        {
            Point pt1 = m_cornerPoints.ToArray()[0];
            Point pt2 = m_cornerPoints.ToArray()[Program.m_ctrl.m_nChessRow - 1];
            Point pt3 = m_cornerPoints.ToArray()[m_cornerPoints.Size - Program.m_ctrl.m_nChessRow];
            Point pt4 = m_cornerPoints.ToArray()[m_cornerPoints.Size - 1];
            Point last_pt1 = m_lastCornerPoints.ToArray()[0];
            Point last_pt2 = m_lastCornerPoints.ToArray()[Program.m_ctrl.m_nChessRow - 1];
            Point last_pt3 = m_lastCornerPoints.ToArray()[m_cornerPoints.Size - Program.m_ctrl.m_nChessRow];
            Point last_pt4 = m_lastCornerPoints.ToArray()[m_cornerPoints.Size - 1];

            // Straight-line distance per corner. A shift of (1, 1) gives about 1.414 and passes;
            // (2, 0) gives exactly 2 and fails the strict < 2 test.
            double nDiffLT = Math.Pow(Math.Pow(pt1.X - last_pt1.X, 2) + Math.Pow(pt1.Y - last_pt1.Y, 2), 0.5);
            double nDiffRT = Math.Pow(Math.Pow(pt2.X - last_pt2.X, 2) + Math.Pow(pt2.Y - last_pt2.Y, 2), 0.5);
            double nDiffLD = Math.Pow(Math.Pow(pt3.X - last_pt3.X, 2) + Math.Pow(pt3.Y - last_pt3.Y, 2), 0.5);
            double nDiffRD = Math.Pow(Math.Pow(pt4.X - last_pt4.X, 2) + Math.Pow(pt4.Y - last_pt4.Y, 2), 0.5);
            // The current corners become the baseline for the next call whether or not this check
            // passes, so each call compares consecutive frames.
            m_lastCornerPoints = m_cornerPoints;

            if (nDiffLT < 2 && nDiffRT < 2 && nDiffLD < 2 && nDiffRD < 2)
            {
                return true;
            }
            else
            {
                FormatLine("ChkFeaturePtStable", "nDiffLT:" + nDiffLT.ToString() + ", nDiffRT:" + nDiffRT.ToString() + ", nDiffLD:" + nDiffLD.ToString() + ", nDiffRD:" + nDiffRD.ToString());
                return false;
            }
        }

        /// <summary>
        /// Creates a UDP client bound to nPort when the port has changed or no client exists yet.
        /// It then sends the integer 2 as four bytes in the machine's byte order to m_sConnIP on
        /// that same port. Errors are logged and printed, never thrown.
        /// </summary>
        public void initClient(int nPort)
        {
            try
            {
                // While the port stays the same the existing client is reused, so repeated calls
                // only send again.
                if (nPort != m_nPort || m_udpClient == null)
                {
                    m_udpClient = new System.Net.Sockets.UdpClient(nPort);
                    m_nPort = nPort;
                    System.Net.ServicePointManager.SecurityProtocol
                    = System.Net.SecurityProtocolType.Tls12;
                }

                Byte[] sendBytes = BitConverter.GetBytes(2);
                m_udpClient.Send(sendBytes, sendBytes.Length, new System.Net.IPEndPoint(System.Net.IPAddress.Parse(m_sConnIP), m_nPort));
            }
            catch (Exception eC)
            {
                Program.m_ctrl.FormatLine("InitClient", eC.ToString());
                Console.WriteLine(eC.StackTrace + ":" + eC.ToString());
            }
        }
    }
}
