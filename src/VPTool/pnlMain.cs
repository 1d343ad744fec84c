/*
 * Holds the state and native entry points for a video-capture panel: colour strings, hover flags
 * and hint positions for its widgets, handles for several kinds of video source, and the threads
 * and tasks that can run beside the UI thread. The video sources are DirectShow devices through
 * AForge, an Emgu CV VideoCapture, DeckLink devices with a preview callback and frame converter,
 * and AJA cards through two native capture libraries. The constructor body is empty, so each field
 * starts with the initializer written here, or with the type's default when there is none.
 */
using AForge.Video;
using AForge.Video.DirectShow;
using DeckLinkAPI;
using Emgu.CV;
using Emgu.CV.CvEnum;
using Emgu.CV.Util;
using Emgu.CV.Structure;
using MathNet.Numerics;
using MathNet.Numerics.LinearAlgebra;
using Newtonsoft.Json;
using System;
using System.IO.Compression;
using System.Runtime.InteropServices;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Numerics;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Services.Description;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using VPTool;
using static System.Net.Mime.MediaTypeNames;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;
using static System.Windows.Forms.DataFormats;
using System.Web;
using System.Runtime;

namespace VPTool
{
    public partial class pnlMain : Panel
    {
        #region Member Variables
        //----------------------
        //       Normal      
        //----------------------
        private readonly int m_nAjaFormatIndex = 83;
        /// <summary>
        /// Starts at -1 rather than 0, so its first value cannot be mistaken for the first entry of
        /// a zero-based list.
        /// </summary>
        private int m_nAjaCurFormatIndex = -1;
        private int m_nUserClickCmb = -1;
        private bool m_bStartCpt = false;
        private bool m_bSelectVideo = false;
        private bool m_bDrag = false;
        /// <summary>
        /// This flag, like m_bVideoCmbPauseThrd and m_bLastPauseSt, starts true. The other flags
        /// here start false, including m_bRecordLog, which gets false from its type's default.
        /// </summary>
        private bool m_bVideoCmbCollapsed = true;
        private bool m_bVideoCmbPauseThrd = true;
        private bool m_bExpLogHintHover = false;
        private bool m_bSnsrSizeHintHover = false;
        private bool m_bFocusHintHover = false;
        private bool m_bZoomHintHover = false;
        private bool m_bRecordLog;
        private bool m_bLastPauseSt = true;
        private bool m_bHoverOnSnsrSizePnl = false;
        private bool m_bRemoveDupliBMD = false;
        private bool m_bVideoBtnClicking = false;
        /// <summary>
        /// Colours are kept as HTML hex strings (#RRGGBB), the form ColorTranslator.FromHtml
        /// accepts, and are readonly so every use sees the same value.
        /// </summary>
        private readonly string m_sFontColor = "#FFFFFF";
        private readonly string m_sItemFontColor = "#D5E2F2";
        private readonly string m_sFontDarkColor = "#6E7C8E";
        private readonly string m_sColorGrayBlue_txt = "#364356";
        private readonly string m_sColorRed = "#F53232";
        /// <summary>
        /// These start as empty strings rather than null, so string methods called on them do not
        /// throw before a real value is stored.
        /// </summary>
        private string m_sImgName = "";
        private string m_sLastSnsrH = "";
        private string m_sLastSnsrW = "";
        private string m_sAddBMDCamName = "";
        /// <summary>
        /// Has no initializer, so it stays null until a Bitmap is assigned; a Bitmap holds a GDI+
        /// handle and is disposable.
        /// </summary>
        private Bitmap m_bmpRedBox;
        private int m_nLabelW = 256;
        private int m_nScrollbarMovement = 0;
        private int m_nExtraArea = 0;
        private int m_nPnlVideoCmbList_nT = 4;
        private int m_nPnlSnsrCmbList_nT = 4;
        /// <summary>
        /// Created empty at construction; unlike the control fields further down, these labels
        /// exist as objects even before anything lays them out.
        /// </summary>
        private List<Label> m_lsLblCam = new List<Label>();
        private Label m_lblCamPoseWarning = new Label();
        private Label m_lblChartPoseWarning = new Label();
        private Label m_lblThreePoseWarning = new Label();
        private Label m_lblVideoSourceWarning = new Label();
        private Label m_lblSnsrSizeWarning = new Label();
        private Label m_lblFocusWarning = new Label();
        private Label m_lblZoomWarning = new Label();
        private Label m_lblVersion = new Label();
        private Label m_lblVersionNum = new Label();
        private Label m_lblHistory = new Label();
        private Label m_lblExportLog = new Label();
        /// <summary>
        /// new DateTime() equals DateTime.MinValue, so the first time span measured from it is very
        /// large.
        /// </summary>
        private DateTime m_dtUpdatePic = new DateTime();
        /// <summary>
        /// Every thread and task field starts null, so calling members such as Join or Wait on one
        /// before it is created throws NullReferenceException.
        /// </summary>
        public Thread m_threadGetPos = null;
        private Thread m_threadDllGetAjaNewFrame4k = null;         
        private Thread m_threadDllGetAjaNewFrame = null;
        private Thread m_threadGetAjaNewFrame = null;
        private Thread m_thrdDirectShow = null;
        private Task m_taskCheckAjaResolution = null;
        private Task m_taskUpdatePoseStatus = null;
        private Task m_taskUpdateCamDevice = null;
        private Task m_taskChkBMDWithCam = null;
        /// <summary>
        /// A struct with no initializer, so it starts at (0, 0), like the explicitly set hint
        /// points below.
        /// </summary>
        public Point m_ptThisPgLocation;
        private Point m_ptStartPoint = new Point(0, 0);
        private Point m_ptExpLogHint = new Point(0, 0);
        private Point m_ptSnsrSizeHint = new Point(0, 0);
        private Point m_ptZoomHint = new Point(0, 0);
        private Point m_ptFocusHint = new Point(0, 0);
        private Panel m_pnlVideoCmbList     = new Panel();
        /// <summary>
        /// A Windows Forms timer raises Tick on the UI thread, so its handler may touch controls
        /// without Invoke.
        /// </summary>
        private System.Windows.Forms.Timer m_tmrStatus;
        private CustomComboBox m_cmbDevice;
        private Label m_lblSelectedSnsrSize;
        /// <summary>
        /// The hint panels, tooltips and buttons below are built during field initialization. They
        /// therefore exist as soon as the constructor returns, though nothing here adds them to
        /// Controls.
        /// </summary>
        private CustomCptErrorHintPnl m_pnlCptErrorHint = new CustomCptErrorHintPnl(430);
        private CustomCptErrorHintIndicatorPnl m_pnlAimReminder = new CustomCptErrorHintIndicatorPnl();
        private CustomSnsrErrorHintPnl m_pnlSnsrSizeHint = new CustomSnsrErrorHintPnl();
        private CustomToolTip m_toolTipExpLog = new CustomToolTip(258, 106);
        private CustomToolTip m_toolTipSnsrSize = new CustomToolTip(315, 70);
        /// <summary>
        /// Properties.Resources reads the embedded image when this initializer runs, so a missing
        /// resource would fail while the panel is being constructed.
        /// </summary>
        private CustomToolTipPicEncoder m_toolTipFocusHint = new CustomToolTipPicEncoder(256, 126, Properties.Resources.RoverFocus, "focus");
        private CustomToolTipPicEncoder m_toolTipZoomHint = new CustomToolTipPicEncoder(256, 126, Properties.Resources.RoverZoom, "zoom");
        private SmallPicButton m_btnCmbVideo = new SmallPicButton();
        private SmallPicButton m_btnCmbSnsrSize = new SmallPicButton();
        private CsView.VPUpdateBtn m_btnChkUpdate = new CsView.VPUpdateBtn();
        private CsView.RoundButton m_IcobtnStart = new CsView.RoundButton();
        /// <summary>
        /// These are public and start null. FilterInfoCollection and VideoCaptureDevice come from
        /// AForge DirectShow, and VideoCapture from Emgu CV.
        /// </summary>
        public FilterInfoCollection m_USB_Webcams = null;
        public VideoCaptureDevice m_myCam = null;
        public VideoCapture m_myCamObs = null;
        /// <summary>
        /// Starts null, so any code that disposes it has to allow for it never having been created.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        //---------------------
        //   CaliResult Page
        //---------------------
        public bool bSeccDecklink = false;
        /// <summary>
        /// Public, so other classes can read or set it; it starts false along with bSeccDecklink.
        /// </summary>
        public bool bSeccAJA = false;
        #endregion

        #region Control Variables

        /// <summary>
        /// Fields with no access modifier are private in C#. All of these start null and throw if
        /// used before assignment.
        /// </summary>
        Button m_btnStart = null;
        Button m_btnStop = null;
        PictureBox m_pbCamView = null;

        Label m_lblDevice;
        Label m_lblDirectory;
        Label m_lblDataLocation;
        PictureBox m_pbSelectFolder;
        FolderBrowserDialog m_folderBrowserDB;
        Label m_lblValIP;
        Label m_lblIP;
        Label m_lblPortnum;
        Label m_lblValPortnum;
        CheckBox m_chkGetPose;
        Button m_btnChkClr;
        CheckBox checkBox1;
        Button m_btnCaliTest;
        PictureBox m_pbCam;
        PictureBox m_pbChart;
        Label m_lblChart;
        Label m_lblCam;
        Button m_btnRecordPic;
        Panel m_tblCtrl;
        Panel m_PnlBass;
        Panel m_tblStepCtrl;
        Label m_lblAngle0;
        Label m_lblAngleP45;
        Label m_lblAngleN45;
        PictureBox m_pbDotAngle0;
        PictureBox m_pbDotAngleP45;
        PictureBox m_pbDotAngleN45;
        PictureBox m_pbBarLeft;
        PictureBox m_pbBarRight;
        CustomTextBoxLarger m_txtSensorSizeH;
        CustomTextBoxLarger m_txtSensorSizeW;
        Label m_lblSensorSize;
        Label m_lblMultiTxt;
        Label m_lblSnsrMM;
        Label m_lblDefaultVal;
        Label m_lblEncoderFocus;
        Label m_lblEncoderZoom;
        PictureBox m_pbEncFocus;
        PictureBox m_pbFocusLight;
        PictureBox m_pbEncZoom;
        PictureBox m_pbZoomLight;
        PictureBox m_pbFocusHint;
        PictureBox m_pbZoomHint;
        CustomScrollArea m_CtrlBassSnsrSize;
        PictureBox m_pbCamPoseLight;
        PictureBox m_pbChartPoseLight;
        PictureBox m_pbDivider1;
        PictureBox m_pbDivider2;
        PictureBox m_pbDivider3;
        PictureBox m_pbUpdateLight;
        CustomPBScrollBar m_pbScrollbar;
        PictureBox m_pbHistory;
        PictureBox m_pbExportLog;
        PictureBox m_pbExportLogHint;
        PictureBox m_pbChkDefaultVal;
        PictureBox m_pbSnsrSizeHint;
        CsView.CheckedPictureBox m_pbRadioBtnSFL;
        CsView.CheckedPictureBox m_pbRadioBtnMFL;
        Label m_lblFLMode;
        Label m_lblSFL;
        Label m_lblMFL;
        Label m_lblEncoderFocusNum;
        Label m_lblEncoderZoomNum;
        #endregion

        #region Member Variables - DeckLinkDevice
        private DeckLinkDeviceDiscovery m_deckLinkDiscovery;
        DeckLinkDevice m_selectedDeckLinkDevice = null;
        PreviewCallback m_previewCallback;
        Bgra32FrameConverter m_frameConverter;
        /// <summary>
        /// Unlike TempDeckLinkList on the next line, this dictionary has no initializer and is null
        /// until created.
        /// </summary>
        private Dictionary<string, DeckLinkDevice> DeckLinkDeviceDict;
        private List<string> TempDeckLinkList = new List<string>();
        private Thread m_thrdDeckLinkRender;

        /// <summary>
        /// ConcurrentQueue lets one thread enqueue frames while another dequeues them without an
        /// external lock.
        /// </summary>
        ConcurrentQueue<IDeckLinkVideoFrame> BgraFrameQueue = new ConcurrentQueue<IDeckLinkVideoFrame>();
        /// <summary>
        /// The buffer list starts null while its index starts at 0, so indexing it before it is
        /// created throws.
        /// </summary>
        private List<Bitmap> CamFrameBuffer;
        private int m_CamFrameBufferIndex = 0;
        bool bCamFormatChanged = false;
        /// <summary>
        /// A Stack returns values last-in, first-out, so Pop yields the most recently pushed size.
        /// </summary>
        private Stack<int> TempCamBufferSize = new Stack<int>();
        #endregion

        #region DLL Methods
        //----------------
        //   DLL Method      
        //----------------

        #region AJA
        [DllImport("ntv2capture4kd.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void AjaInitAndCapture4k();
        /// <summary>
        /// Cdecl means the caller clears the arguments; the declared convention has to match how
        /// the native function was built, or the stack is left unbalanced on x86.
        /// </summary>
        [DllImport("ntv2capture4kd.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AJANewFrameSize4k();
        /// <summary>
        /// The IntPtr points to unmanaged memory that the garbage collector neither tracks nor
        /// frees. Reading it needs Marshal methods such as Marshal.Copy.
        /// </summary>
        [DllImport("ntv2capture4kd.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern System.IntPtr AJANewFrameArrived4k();
        [DllImport("ntv2capture4kd.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AJAGetResolutionW4k();
        [DllImport("ntv2capture4kd.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AJAGetResolutionH4k();
        /// <summary>
        /// With no CallingConvention given, DllImport uses Winapi, which is StdCall on x86 Windows;
        /// on x64 there is only one convention, so the difference disappears.
        /// </summary>
        [DllImport("ntv2capture4kd.dll")]
        public static extern void CloseAja4k();
        [DllImport("ntv2capture4kd.dll")]
        public static extern void Aja4KOr1080(int nIdx);
        [DllImport("ntv2capture4kd.dll")]
        public static extern int AJAGetVideoFormat4k();
        [DllImport("ntv2capture4kd.dll")]
        public static extern void setChannalIdx4K(int nIdx);
        [DllImport("ntv2capture4kd.dll")]
        public static extern void AJAcheckChannals4K();
        /// <summary>
        /// Declared as returning a raw pointer, not a string, so no text is marshalled by the
        /// declaration itself.
        /// </summary>
        [DllImport("ntv2capture4kd.dll")]
        public static extern IntPtr getAllChannelName();


        /// <summary>
        /// Entry points from a second native library; their names lack the 4k suffix, so both sets
        /// can be declared in one class without clashing.
        /// </summary>
        [DllImport("ntv2captured.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void AjaInitAndCapture();
        [DllImport("ntv2captured.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AJANewFrameSize();
        [DllImport("ntv2captured.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern System.IntPtr AJANewFrameArrived();
        [DllImport("ntv2captured.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AJAGetResolutionW();
        [DllImport("ntv2captured.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AJAGetResolutionH();
        [DllImport("ntv2captured.dll")]
        public static extern System.IntPtr GetAjaInputChannel();
        [DllImport("ntv2captured.dll")]
        public static extern void CloseAja();
        [DllImport("ntv2captured.dll")]
        public static extern int AJAGetVideoFormat();
        [DllImport("ntv2captured.dll")]
        public static extern void setChannelIdx(int nIdx);
        #endregion
        #endregion

        #region Ajs
        /// <summary>
        /// CreateRoundRectRgn returns a GDI region handle. It must be released with DeleteObject
        /// unless ownership passes to a window through SetWindowRgn.
        /// </summary>
        [DllImport("Gdi32.dll")]

        private static extern IntPtr CreateRoundRectRgn

                       (int nLeftRect, // x-coordinate of upper-left corner

                        int nTopRect, // y-coordinate of upper-left corner

                        int nRightRect, // x-coordinate of lower-right corner

                        int nBottomRect, // y-coordinate of lower-right corner

                        int nWidthEllipse, // width of ellipse

                        int nHeightEillipse // height of ellipse

                       );
        #endregion

        #region TestArea

       

        /// <summary>
        /// Starts empty; m_sAjaInputChannel holds the literal text "None" and
        /// m_nSelectedAJAInputChannel starts at index 0.
        /// </summary>
        List<string> m_lsAJAInputChannel = new List<string>();
        string m_sAjaInputChannel = "None";
        int m_nSelectedAJAInputChannel = 0;
        /// <summary>
        /// IntPtr.Zero is the null native pointer. Being protected, it is visible to derived
        /// classes as well.
        /// </summary>
        protected System.IntPtr m_pObs = System.IntPtr.Zero;
        /// <summary>
        /// Both enums start from explicit members rather than their zero defaults.
        /// </summary>
        enPortId m_enLastPoseStatus = enPortId.Port02;
        enEncoderErrTy m_enLastEncStatus = enEncoderErrTy.None;
        /// <summary>
        /// Constructed with the value 3 as its only argument.
        /// </summary>
        QueueLength<Bitmap> m_queBmpSrc = new QueueLength<Bitmap>(3);
        #endregion
        #region Initialize Related

        /// <summary>
        /// The body is empty, so all the state this panel starts with comes from the field
        /// initializers above, which run before the body.
        /// </summary>
        public pnlMain()
        {

        }



        #endregion
    }
}
