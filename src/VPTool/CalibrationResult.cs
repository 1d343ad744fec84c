using System.Collections.Generic;

namespace VPTool
{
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
        /// The encoder values default to 0 until they are set.
        /// </summary>
        public double m_dFocusEncoder { get; set; }

        public double m_dIrisEncoder { get; set; }

        public double m_dZoomEncoder { get; set; }
    }
}
