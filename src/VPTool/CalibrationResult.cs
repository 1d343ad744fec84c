using System.Collections.Generic;
using Newtonsoft.Json;

namespace VPTool
{
    /// <summary>
    /// One calibration result; the JSON names are those writeResultJson_OriginData writes, so a
    /// single result file reads back into this class as the multi-lens files do.
    /// </summary>
    public class CalibrationResult
    {
        public CalibrationResult()
        {
            // Every list starts empty, so readers find an empty list instead of null unless a
            // setter replaces it.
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
        [JsonProperty("Transform_Cam_Tc_before")]
        public List<double> m_lsTransform_Cam_Tc_before { get; set; }

        //None Zero
        public List<double> m_lsRot_Cam_Tc_Euler_list { get; set; }
        public List<double> m_lsTrans_Cam_Tc_list { get; set; }
        [JsonProperty("f_xy")]
        public List<double> m_lsNorm_Fxy { get; set; }
        [JsonProperty("c_xy")]
        public List<double> m_lsNorm_Cxy { get; set; }
        [JsonProperty("distort")]
        public List<double> m_lsDistort { get; set; }
        public List<double> m_lsMean { get; set; }
        public List<float> m_lsclrNum { get; set; }
        public List<double> m_Rot_Cam_Tc_Quta_list { get; set; }

        //None
        [JsonProperty("Image_Resolution_list")]
        public List<double> m_lsImage_Resolution_list { get; set; }

        [JsonProperty("Reprojection_Errors_list")]
        public List<double> m_lsFovHV { get; set; }
        [JsonProperty("cameraSensorSize_list")]
        public List<double> m_lsSensorSizeWH { get; set; }
        [JsonProperty("f_mm")]
        public List<double> m_lsF_mm { get; set; }

        /// <summary>
        /// The encoder values default to 0 until they are set.
        /// </summary>
        [JsonProperty("focusEncoder")]
        public double m_dFocusEncoder { get; set; }

        [JsonProperty("irisEncoder")]
        public double m_dIrisEncoder { get; set; }

        [JsonProperty("zoomEncoder")]
        public double m_dZoomEncoder { get; set; }
    }
}
