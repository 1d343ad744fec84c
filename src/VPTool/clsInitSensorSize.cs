/*
 * Builds the table of sensor-size presets: initSnsrDic clears m_dicSnsrSize and then adds each
 * preset through addSnsrSize, which copies the shown name and the width and height into a new
 * strSnsrSize stored under its EnumSensorSize key. Calling initSnsrDic again rebuilds the same set
 * of entries rather than adding to it.
 */
using System.Collections.Generic;

namespace VPTool
{
    /// <summary>
    /// The sensor-size presets of EnumSensorSize (Control.DicSnsrSize): the name shown in the
    /// sensor-size list and the sensor's width and height in mm. Custom is the entry for a size the
    /// user types.
    /// </summary>
    public class clsInitSensorSize
    {
        /// <summary>
        /// Filled only by initSnsrDic, so the dictionary stays empty until that method has run.
        /// </summary>
        public Dictionary<EnumSensorSize, strSnsrSize> m_dicSnsrSize = new Dictionary<EnumSensorSize, strSnsrSize>();

        public void initSnsrDic()
        {
            // Clearing first lets initSnsrDic run more than once; without it, the second call's
            // first Add would throw on the Custom key that is already present.
            m_dicSnsrSize.Clear();
            addSnsrSize(EnumSensorSize.Custom, "Custom", 0, 0);
            // Width and height are in mm in the order width, height, so 24.00 / 13.50 = 1.777…,
            // the 16:9 ratio the name states.
            addSnsrSize(EnumSensorSize.Film_16x9, "16:9 Film", 24.00, 13.50);
            addSnsrSize(EnumSensorSize.DigitalFilm_16x9, "16:9 Digital Film", 23.76, 13.365);
            addSnsrSize(EnumSensorSize.DSLR_16x9, "16:9 DSLR", 36.00, 20.25);
            addSnsrSize(EnumSensorSize.Super_8mm, "Super 8mm", 5.79, 4.01);
            addSnsrSize(EnumSensorSize.Super_16mm, "Super 16mm", 12.52, 7.41);
            addSnsrSize(EnumSensorSize.Super_35mm, "Super 35mm", 24.89, 18.66);
            addSnsrSize(EnumSensorSize.Academy_35mm, "35mm Academy", 21.95, 16.00);
            addSnsrSize(EnumSensorSize.FullAperture_35mm, "35mm Full Aperture", 24.89, 18.67);
            addSnsrSize(EnumSensorSize.IMAX_70mm, "70mm IMAX", 70.41, 52.63);
            addSnsrSize(EnumSensorSize.CanonAPS_C, "APS-C (Canon)", 22.30, 14.90);
            addSnsrSize(EnumSensorSize.NikonSonyAPS_C, "APS-C (Nikon/Sony)", 23.50, 15.60);
            addSnsrSize(EnumSensorSize.FullFrameDSLR, "Full Frame DSLR", 36.00, 24.00);
            addSnsrSize(EnumSensorSize.MicroFourThirds, "Micro Four Thirds", 17.30, 13.00);
            // The escaped quote makes the shown name read 2/3" Video.
            addSnsrSize(EnumSensorSize.video_2Divid3, "2/3\" Video", 9.59, 5.39);
            addSnsrSize(EnumSensorSize.Blackmagic_2_5K, "Blackmagic 2.5K", 15.81, 8.88);
            addSnsrSize(EnumSensorSize.RED_RAVEN, "RED RAVEN", 23.04, 10.80);
            addSnsrSize(EnumSensorSize.Canon7DMarkII, "Canon 7D Mark II", 22.40, 15.00);
            addSnsrSize(EnumSensorSize.Sony_FS5_FS7_F5_F55, "Sony FS5/FS7/F5/F55", 23.60, 13.30);
            addSnsrSize(EnumSensorSize.ARRI_ALEXA_16x9, "ARRI ALEXA 16:9", 23.76, 13.37);
            addSnsrSize(EnumSensorSize.Sony_NEX, "Sony NEX", 23.40, 15.60);
            addSnsrSize(EnumSensorSize.Panasonic_VariCam_35LT, "Panasonic VariCam 35/LT", 26.68, 14.18);
            addSnsrSize(EnumSensorSize.Canon_C100_C200_C300_C500, "Canon C100/C200/C300/C500", 24.60, 13.80);
            addSnsrSize(EnumSensorSize.Blackmagic_URSA_Mini_Pro46K, "Blackmagic URSA Mini Pro 4.6K", 25.34, 14.25);
            addSnsrSize(EnumSensorSize.ARRI_ALEXA_4x3_mode, "ARRI ALEXA 4:3", 23.76, 17.82);
            addSnsrSize(EnumSensorSize.ARRI_ALEXA_Open_Gate_mode, "ARRI ALEXA Open Gate", 28.25, 18.17);
            addSnsrSize(EnumSensorSize.RED_Helium_8KFF, "RED Helium 8K", 29.90, 15.77);
            addSnsrSize(EnumSensorSize.RED_Dragon_6KFF, "RED Dragon 6K", 30.70, 15.80);
            addSnsrSize(EnumSensorSize.RED_MONSTRO_WEAPONVV8KFF_PanavisionDXL, "RED MONSTRO 8K VV / Panavision DXL", 40.96, 21.60);
            addSnsrSize(EnumSensorSize.ARRI_ALEXA65, "ARRI ALEXA 65", 54.12, 25.58);
        }

        /// <summary>
        /// Each call makes one new strSnsrSize, so entries share no object with one another.
        /// </summary>
        private void addSnsrSize(EnumSensorSize enSize, string sName, double dW, double dH)
        {
            strSnsrSize snsrSize = new strSnsrSize();
            snsrSize.sName = sName;
            snsrSize.dW = dW;
            snsrSize.dH = dH;
            // Dictionary.Add throws ArgumentException on a key that is already present, so each
            // EnumSensorSize value may be added only once per fill.
            m_dicSnsrSize.Add(enSize, snsrSize);
        }
    }
}
