using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace VPTool
{
    /// <summary>
    /// Values are implicit from 0, so inserting a key shifts every later value.
    /// </summary>
    public enum enIni : int
    {
        IPAddress = 0,
        PortNum,
        PicFilePath,
        ChessRow,
        ChessCol,
        OfficialUI,
        version,
        Updated,
        PriVersion,
        SnsrSizeW,
        SnsrSizeH,
        // where the online update looks; Control.cs holds the defaults
        DownloadVersionJsonUrl,
        DownloadMSIUrl
    }
    /// <summary>
    /// None follows the two real modes, so it is 2.
    /// </summary>
    public enum enSFLMFL : int
    {
        SFL = 0,
        MFL,         
        None
    }
    public enum enCombineLensParent : int
    {
        Continue = 0,
        History,         
    }
    /// <summary>
    /// None (0) means the capture succeeded; the other values are implicit, so their order fixes
    /// their numbers.
    /// </summary>
    public enum enErrorFailed : int
    {
        None = 0,
        // chkClarity / chkClarityAdv return 0 when the picture passes
        NoFailed = None,
        DetectFrame,
        CannotFindChessPoints,
        NotFulFill,
        TooBright,
        TooDark,
        Blurry,
        Unstable,
        SaveFailed,
    }
    /// <summary>
    /// PortID
    /// </summary>
    public enum enPortId : int
    {
        Port01 = 0,
        Port02,
        Port12,
        Port012,
        NoCam,
        NoChart,
        None,
        // the usual pair: camera tracker on port 0, chart tracker on port 1
        NotSpecified = Port01,
    }
    /// <summary>
    /// Clarity of the board; Lv1 is the value the corner thread resets to: no result yet, as
    /// CptChessBoardThread's -1, so ChkClarity does not pass until chkClarity has run.
    /// </summary>
    public enum EnumClarity : int
    {
        Lv1 = -1,
    }
    /// <summary>
    /// Error states compared with Control.m_enErrorState.
    /// </summary>
    public static class ErrStats
    {
        public const enErrorFailed NONE = enErrorFailed.None;
    }
    public enum EnumCalibErr : int
    {
        None = 0,
        WrongCsvPath,
        DataNumNotMatch,
        GimbalLock,
        InsufficientUsefulData,
        ReporjectionTooLarge,
        TSTDTooLarge,
        RSTDTooLarge,
        DataSizeMismatch,
        Norm_VecSizeInCorrect,
        Dot_VecSizeInCorrect,
        RT_Filt_OutlierOutputSizeIsNotSame,
        Calculate_Transform_Chart_Tr,
        FilteredDataNotEnough,
        ReprojectionErrorTooLarge,
        TrackerDataFormatErrorInCsvFile,
        NotBeConvergedInCalculate,
        NotlikeOurDefaultSetting,
        SensorSizeDifferent,

        /// <summary>
        /// Left apart from the sequential errors so that adding an error above never reaches it.
        /// </summary>
        RecommendToRecalibration = 99,

        //Calculate DoF Local Error
        DoFFail = 100
    }
    /// <summary>
    /// Custom is 0 and Default is last; values are implicit, so a preset added in the middle
    /// renumbers every preset after it.
    /// </summary>
    public enum EnumSensorSize : int
    {
        Custom = 0,
        Film_16x9,                          
        DigitalFilm_16x9,                  
        DSLR_16x9,                          
        Super_8mm,                          
        Super_16mm,                         
        Super_35mm,                         
        Academy_35mm,                           
        FullAperture_35mm,                  
        IMAX_70mm,                          
        CanonAPS_C,                        
        NikonSonyAPS_C,                        
        FullFrameDSLR,                       
        MicroFourThirds,                   
        video_2Divid3,                     
        Blackmagic_2_5K,                    
        RED_RAVEN,                          
        Canon7DMarkII,                      
        Sony_FS5_FS7_F5_F55,                       
        ARRI_ALEXA_16x9,                          
        Sony_NEX,                           
        Panasonic_VariCam_35LT,             
        Canon_C100_C200_C300_C500,          
        Blackmagic_URSA_Mini_Pro46K,       
        ARRI_ALEXA_4x3_mode,                    
        ARRI_ALEXA_Open_Gate_mode,              
        RED_Helium_8KFF,                    
        RED_Dragon_6KFF,                 
        RED_MONSTRO_WEAPONVV8KFF_PanavisionDXL,
        ARRI_ALEXA65,
        Default
    }

    /// <summary>
    /// 상위 UI 제어용
    /// </summary>
    public enum EnumUiCCT : int
    {
        /// <summary>
        /// Starts at 18, and each following value adds one.
        /// </summary>
        UiHead = 18,
        PgEnterIP,
        PgSelectMode,
        pgMain,
        LstMsgShow,
        LsPnlInfo,
        BringToFront,
        SendToBack,
    }

    /// <summary>
    /// Encoder index, value
    /// </summary>
    public struct strEncoderMappingTbl
    {
        /// <summary>
        /// Encoder index input
        /// </summary>
        public Label m_lblInput;
        /// <summary>
        /// Encoder index value
        /// </summary>
        public Label m_lblMapping;
        /// <summary>
        /// Delete button
        /// </summary>
        public PictureBox m_pbDelete;
        /// <summary>
        /// 추가 라벨 표기
        /// </summary>
        public Label m_lblNew;
    }

    /// <summary>
    /// Lens file info
    /// </summary>
    internal struct strLensFile
    {
        /// <summary>
        /// 자동 증가되는 키 값으로 불변하다
        /// </summary>
        public int nNum;
        /// <summary>
        /// 파일 명
        /// </summary>
        public string sFileName;
        /// <summary>
        /// 현재 선택되었는지 여부 Main Combobox에 적용되어 있으면 true
        /// </summary>
        public bool bChecked;
        /// <summary>
        /// 체크박스
        /// </summary>
        public PictureBox pbCheckbox;
        /// <summary>
        /// 포커스 value 
        /// </summary>
        public double dFocusVal;
        /// <summary>
        /// 줌 value
        /// </summary>
        public double dZoomVal;
        /// <summary>
        /// Warning 표시 여부
        /// </summary>
        public PictureBox pbWarning;
        /// <summary>
        /// 인코더 포커스 매핑 인덱스값
        /// </summary>
        public Label lblInputFocus;
        /// <summary>
        /// 인코터 포커스 매핑 value 값
        /// </summary>
        public Label lblFocusMapping;
        /// <summary>
        /// 추가 라벨 표기
        /// </summary>
        public Label lblNew;
        public string sDicKey;

        /// <summary>
        /// 파일 명
        /// </summary>
        public Label lblFileName;
        /// <summary>
        /// 프로필 순번
        /// </summary>
        public Label lblIndex;
    }

    internal struct strDupliItem
    {
        public Panel pnlBase;
        public Label lblTitle;
        public PictureBox pbDivider;
        public List<strDupliUnit> lsPbRadiobtn;
    }

    internal struct strDupliUnit
    {
        public CsView.CheckedPictureBox pbRadiobtn;
        public Label lblIndex;
        public Label lblFileName;
        public Label lblNew;
    }

    /// <summary>
    /// 모든 센서 사이즈에 areaAspectRadio (H/W), imageAspectRadio (2.39/areaAspectRadio) 계산결과를 실제 센서 사이즈와 비교하니 오차 0.014% 이내
    /// </summary>
    public struct strSnsrSize
    {
        /// <summary>
        /// 이름
        /// </summary>
        public string sName;
        /// <summary>
        /// 센서 높이
        /// </summary>
        public double dH;
        /// <summary>
        /// 센서 넓이
        /// </summary>
        public double dW;
    }

    /// <summary>
    /// export engine type
    /// </summary>
    public enum enExportEngine
    {
        UE50 = 0,
        UE51,
        AX
    }

    /// <summary>
    /// encoder 선택
    /// </summary>
    public enum enEncoderErrTy
    {
        /// <summary>
        /// Both equals Focus | Zoom (1 | 2 = 3), so each encoder can be tested as a bit.
        /// </summary>
        None = 0,
        Focus = 1,
        Zoom = 2,
        Both = 3,
    }

    public enum EnumOnlineUpdate
    {
        CmdStrt = 0,
        ChkInternet,
        ChkVersion,
        UpdateOrSkip,
        DownloadMsi,
        CmdWait,
        Install,
        CmdEnd
    }

    public enum EnumGetPose
    {
        cmdWrongIP = 22,
        cmdUpdatePose = 23,
    }//EnumGetPose

    public enum EnComponetStatus
    {
        Press,
        Hover,
        Leave,
        Norm,
    }//EnComponetStatus

    /// <summary>
    /// Tracker pose: translation in dTx..dTz and rotation in the four components dRx..dRw, plus
    /// focus (dEnF) and zoom (dEnZ) encoder readings with their flags.
    /// </summary>
    public struct strPose
    {
        public string sTimestamp;

        public double dTx;
        public double dTy;
        public double dTz;

        public double dRx;
        public double dRy;
        public double dRz;
        public double dRw;
        public double dEnF;
        public double dEnZ;
        public bool bEnF;
        public bool bEnZ;
    }

    public enum enTrackerType
    {
        Cam = 0,
        Chart,
    }

    public struct strPixelInfo
    {
        public Color clr;
        public Point p;
    }
    /// <summary>
    /// fixel blur info
    /// </summary>
    public struct strBlurInfo
    {
        public int nGreyLevel;
        public bool bBlur;
    }

    /// <summary>
    /// Start and end points of the four edges of the accepted zone.
    /// </summary>
    public struct strOKZone
    {
        public PointF pfTopStart;
        public PointF pfTopEnd;

        public PointF pfRightStart;
        public PointF pfRightEnd;

        public PointF pfLeftStart;
        public PointF pfLeftEnd;

        public PointF pfBotStart;
        public PointF pfBotEnd;
    }
}
