/*
 * Holds calibration values read and written with Newtonsoft.Json: lists of doubles (one of floats)
 * plus three encoder readings. Public m_ properties give the main JSON names. Private set-only
 * aliases map a second set of names onto the same storage, so one type can read both kinds of
 * record.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace VPTool
{
    public class CalibrationResult
    {
        /// <summary>
        /// Every list starts empty, so a JSON document without some names still leaves those lists
        /// non-null rather than null.
        /// </summary>
        public CalibrationResult()
        {
            m_lsRot_Cam_Tc_Euler_list = new System.Collections.Generic.List<double>();
            m_lsTrans_Cam_Tc_list = new System.Collections.Generic.List<double>();
            m_lsNorm_Fxy = new System.Collections.Generic.List<double>();
            m_lsNorm_Cxy = new System.Collections.Generic.List<double>();
            m_lsDistort = new System.Collections.Generic.List<double>();
            m_lsMean = new System.Collections.Generic.List<double>();
            m_lsclrNum = new System.Collections.Generic.List<float>();
            m_Rot_Cam_Tc_Quta_list = new System.Collections.Generic.List<double>();
            m_lsTransform_Cam_Tc_before = new System.Collections.Generic.List<double>();
            m_lsImage_Resolution_list = new System.Collections.Generic.List<double>();
            m_lsFovHV = new System.Collections.Generic.List<double>();
            m_lsSensorSizeWH = new System.Collections.Generic.List<double>();
            m_lsF_mm = new System.Collections.Generic.List<double>();
        }

        //*******************************USE HYBRID correction
        public List<double> m_lsTransform_Cam_Tc_before { get; set; }

        //None Zero
        public List<double> m_lsRot_Cam_Tc_Euler_list { get; set; }
        public List<double> m_lsTrans_Cam_Tc_list { get; set; }
        public List<double> m_lsNorm_Fxy { get; set; }
        public List<double> m_lsNorm_Cxy { get; set; }
        public List<double> m_lsDistort { get; set; }
        public List<double> m_lsMean { get; set; }
        public List<float> m_lsclrNum { get; set; }
        public List<double> m_Rot_Cam_Tc_Quta_list { get; set; }

        //None
        public List<double> m_lsImage_Resolution_list { get; set; }

        public List<double> m_lsFovHV { get; set; }
        public List<double> m_lsSensorSizeWH { get; set; }
        public List<double> m_lsF_mm { get; set; }

        /// <summary>
        /// The encoder values are plain doubles and stay 0 when their names are absent from the
        /// JSON.
        /// </summary>
        public double m_dFocusEncoder { get; set; }

        public double m_dIrisEncoder { get; set; }

        public double m_dZoomEncoder { get; set; }

        // A single-lens record (Control.writeResultJson_OriginData) names its values as below;
        // these set-only aliases let readResultJson_OriginData fill the fields from it.
        [JsonProperty] private List<double> f_xy { set { m_lsNorm_Fxy = value; } }
        /// <summary>
        /// These aliases have no getter, so Json.NET uses them only when reading; written JSON
        /// carries the m_ names instead.
        /// </summary>
        [JsonProperty] private List<double> c_xy { set { m_lsNorm_Cxy = value; } }
        [JsonProperty] private List<double> distort { set { m_lsDistort = value; } }
        [JsonProperty] private List<double> Transform_Cam_Tc_before { set { m_lsTransform_Cam_Tc_before = value; } }
        [JsonProperty] private List<double> Image_Resolution_list { set { m_lsImage_Resolution_list = value; } }
        /// <summary>
        /// The JSON name Reprojection_Errors_list fills m_lsFovHV.
        /// </summary>
        [JsonProperty] private List<double> Reprojection_Errors_list { set { m_lsFovHV = value; } }
        [JsonProperty] private List<double> cameraSensorSize_list { set { m_lsSensorSizeWH = value; } }
        [JsonProperty] private List<double> f_mm { set { m_lsF_mm = value; } }
        /// <summary>
        /// If a document holds both an alias and its m_ name, whichever comes later in the text
        /// wins, since both write the same property.
        /// </summary>
        [JsonProperty] private double focusEncoder { set { m_dFocusEncoder = value; } }
        [JsonProperty] private double zoomEncoder { set { m_dZoomEncoder = value; } }
        [JsonProperty] private double irisEncoder { set { m_dIrisEncoder = value; } }
    }
}
