/*
 * Declares the state and native entry points for the tool's main window, a borderless WinForms
 * form that takes video from AJA capture cards (through the 4K and standard native DLLs), DeckLink
 * devices, DirectShow webcams and an Emgu.CV capture. Background threads and tasks sit beside one
 * WinForms timer and a set of custom-drawn controls, hint panels and tooltips. DeckLink display
 * modes are wrapped for display by name, and a group of parameterless delegates lets work done off
 * the UI thread be marshalled back onto it.
 */
using Emgu.CV;
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices.ComTypes;
using System.Collections.Generic;
using System.Collections;
using System.Threading.Tasks;
using System.Windows.Forms;
using DeckLinkAPI;
using VPTool.Properties;
using System.Threading;
using System.Collections.Concurrent;
using CsView;
using FastBitmapLib;
using MathNet.Numerics.RootFinding;
using AForge.Video.DirectShow;
using System.IO.Compression;

namespace VPTool
{
    public partial class pgMain : Form
    {
        #region Var
        private bool m_bStartCpt = false;
        private bool m_bSelectVideo = false;
        private Bitmap m_bmpRedBox;
        private bool m_bRecordLog;
        public Thread m_threadGetPos;
        private Thread m_threadDllGetAjaNewFrame4k;
        private Thread m_threadDllGetAjaNewFrame;
        private Thread m_threadGetAjaNewFrame;
        private Thread m_thrdDirectShow = null;
        /// <summary>
        /// These tasks are kept in fields, which lets later code check whether each one is still
        /// running before it starts another; null means none has been started yet.
        /// </summary>
        private Task m_taskCheckAjaResolution = null;
        private Task m_taskUpdatePoseStatus = null;
        private Task m_taskUpdateCamDevice = null;
        private Task m_taskChkBMDWithCam = null;
        /// <summary>
        /// This is a System.Windows.Forms.Timer, so its Tick handler runs on the UI thread and can
        /// touch controls directly, unlike the threads and tasks above.
        /// </summary>
        private System.Windows.Forms.Timer m_tmrStatus = null;
        public bool bSeccDecklink = false;
        public bool bSeccAJA = false;
        #region DeckLink Var
        private DeckLinkDeviceDiscovery m_deckLinkDiscovery = null;
        private PreviewCallback m_previewCallback = null;
        private Bgra32FrameConverter m_frameConverter = null;
        /// <summary>
        /// Devices are stored under a string key. Adding a key that already exists throws in
        /// Dictionary, so any device that reports the same name twice has to be handled before it
        /// is inserted.
        /// </summary>
        private Dictionary<string, DeckLinkDevice> DeckLinkDeviceDict = null;
        private Thread m_thrdDeckLinkRender = null;
        /// <summary>
        /// Starts as null and must be created before any frame is added to it.
        /// </summary>
        private List<Bitmap> CamFrameBuffer = null;
        #endregion
        #region Controls
        private System.ComponentModel.IContainer components = null;
        private FolderBrowserDialog m_folderBrowserDB;
        private Button m_btnStart;
        private Button m_btnStop;
        private PictureBox m_pbCamView;
        private CustomComboBox m_cmbDevice;
        private Label m_lblDevice;
        private Label m_lblDirectory;
        private Label m_lblDataLocation;
        private PictureBox m_pbSelectFolder;
        private Label m_lblValIP;
        private Label m_lblIP;
        private Label m_lblPortnum;
        private Label m_lblValPortnum;
        private CheckBox m_chkGetPose;
        private Button m_btnChkClr;
        private CheckBox checkBox1;
        private Button m_btnCaliTest;
        private PictureBox m_pbCam;
        private PictureBox m_pbChart;
        private Label m_lblChart;
        private Label m_lblCam;
        private Button m_btnRecordPic;
        private Panel m_tblCtrl;
        private Panel m_PnlBass;
        private Panel m_tblStepCtrl;
        private Panel m_pnlTitle;
        private Label m_lblAngle0;
        private Label m_lblAngleP45;
        private Label m_lblAngleN45;
        private PictureBox m_pbDotAngle0;
        private PictureBox m_pbDotAngleP45;
        private PictureBox m_pbDotAngleN45;
        private PictureBox m_pbBarLeft;
        private PictureBox m_pbBarRight;
        private Label m_lblTitleName;
        private CustomTextBoxLarger m_txtSensorSizeH;
        private CustomTextBoxLarger m_txtSensorSizeW;
        private Label m_lblSensorSize;
        private Label m_lblMultiTxt;
        private Label m_lblSnsrMM;
        private Label m_lblDefaultVal;
        private Label m_lblEncoderFocus;
        private Label m_lblEncoderZoom;
        private PictureBox m_pbEncFocus;
        private PictureBox m_pbFocusLight;
        private PictureBox m_pbEncZoom;
        private PictureBox m_pbZoomLight;
        private PictureBox m_pbFocusHint;
        private PictureBox m_pbZoomHint;
        private CustomScrollArea m_CtrlBassSnsrSize;
        private PictureBox m_pbClose;
        private PictureBox m_pbMinimize;
        private PictureBox m_pbMaximize;
        private PictureBox m_pbCamPoseLight;
        private PictureBox m_pbChartPoseLight;
        private PictureBox m_pbDivider1;
        private PictureBox m_pbDivider2;
        private PictureBox m_pbDivider3;
        private PictureBox m_pbUpdateLight;
        private CustomPBScrollBar m_pbScrollbar;
        private PictureBox m_pbHistory;
        private PictureBox m_pbExportLog;
        private PictureBox m_pbExportLogHint;
        private PictureBox m_pbChkDefaultVal;
        private PictureBox m_pbSnsrSizeHint;
        private CsView.CheckedPictureBox m_pbRadioBtnSFL;
        private CsView.CheckedPictureBox m_pbRadioBtnMFL;
        private Label m_lblFLMode;
        private Label m_lblSFL;
        private Label m_lblMFL;
        private Label m_lblEncoderFocusNum;
        private Label m_lblEncoderZoomNum;
        /// <summary>
        /// Unlike most controls in this region, this button is created here in its initializer
        /// rather than left for InitializeComponent.
        /// </summary>
        private CsView.RoundButton m_IcobtnStart = new CsView.RoundButton();
        #endregion
        /// <summary>
        /// Window-drag state for the borderless form: the flag marks a drag in progress and the
        /// point stores where it began, so later mouse moves can shift the window by the offset
        /// from it.
        /// </summary>
        private bool m_bDrag = false;
        private Point m_ptStartPoint = new Point(0, 0);

        /// <summary>
        /// Flags for custom combo boxes and hover tooltips. They start collapsed, paused and not
        /// hovered, matching the form's state before any user input.
        /// </summary>
        bool m_bVideoCmbCollapsed = true;
        bool m_bVideoCmbPauseThrd = true;
        bool m_bExpLogHintHover = false;
        bool m_bSnsrSizeHintHover = false;
        bool m_bFocusHintHover = false;
        bool m_bZoomHintHover = false;
        bool m_bLastPauseSt = true;
        bool m_bHoverOnSnsrSizePnl = false;
        bool m_bRemoveDupliBMD = false;
        bool m_bVideoBtnClicking = false;

        int m_nLabelW = 256;
        int m_nScrollbarMovement = 0;
        int m_nExtraArea = 0;
        int m_nPnlVideoCmbList_nT = 4;
        int m_nPnlSnsrCmbList_nT = 4;
        /// <summary>
        /// readonly keeps this value fixed. The current index below starts at -1, which cannot
        /// match it, so the first comparison between the two always finds them different.
        /// </summary>
        readonly int m_nAjaFormatIndex = 83; // 1080p30 AJA Custom Setting
        int m_nAjaCurFormatIndex = -1; // 1080p30 AJA Custom Setting
        /// <summary>
        /// -1 means the user has not clicked an entry yet.
        /// </summary>
        int m_nUserClickCmb = -1;

        /// <summary>
        /// Empty strings mark "no value recorded yet" for the image name and the last sensor-size
        /// entries.
        /// </summary>
        string m_sImgName = "";
        /// <summary>
        /// UI colours are kept as hex strings in #RRGGBB form, ready for ColorTranslator.FromHtml
        /// or similar parsing.
        /// </summary>
        readonly string m_sFontColor = "#FFFFFF";
        readonly string m_sItemFontColor = "#D5E2F2";
        readonly string m_sFontDarkColor = "#6E7C8E";
        readonly string m_sColorGrayBlue_txt = "#364356";
        readonly string m_sColorRed = "#F53232";
        string m_sLastSnsrH = "";
        string m_sLastSnsrW = "";
        string m_sAddBMDCamName = ""; //Add DeckLink Device to CamFrameBuffer and camera index without adding BMDFrameGrabber
        List<Label> m_lsLblCam = new List<Label>();

        DateTime m_dtUpdatePic = new DateTime();
        Label m_lblCamPoseWarning = new Label();
        Label m_lblChartPoseWarning = new Label();
        Label m_lblThreePoseWarning = new Label();
        Label m_lblVideoSourceWarning = new Label();
        Label m_lblSnsrSizeWarning = new Label();
        Label m_lblFocusWarning = new Label();
        Label m_lblZoomWarning = new Label();
        Label m_lblVersion = new Label();
        Label m_lblVersionNum = new Label();
        Label m_lblHistory = new Label();
        Label m_lblExportLog = new Label();
        Point m_ptExpLogHint = new Point(0, 0);
        Point m_ptSnsrSizeHint = new Point(0, 0);
        Point m_ptZoomHint = new Point(0, 0);
        Point m_ptFocusHint = new Point(0, 0);
        Panel m_pnlVideoCmbList = new Panel();
        /// <summary>
        /// The numbers passed to these custom panels and tooltips are size arguments for their
        /// constructors; what they mean depends on those classes.
        /// </summary>
        CustomCptErrorHintPnl m_pnlCptErrorHint = new CustomCptErrorHintPnl(430);
        CustomCptErrorHintIndicatorPnl m_pnlAimReminder = new CustomCptErrorHintIndicatorPnl();
        CustomSnsrErrorHintPnl m_pnlSnsrSizeHint = new CustomSnsrErrorHintPnl();
        CustomToolTip m_toolTipExpLog = new CustomToolTip(258, 106);
        CustomToolTip m_toolTipSnsrSize = new CustomToolTip(315, 70);
        CustomToolTipPicEncoder m_toolTipFocusHint = new CustomToolTipPicEncoder(256, 126, Resources.RoverFocus, "focus");
        CustomToolTipPicEncoder m_toolTipZoomHint = new CustomToolTipPicEncoder(256, 126, Resources.RoverZoom, "zoom");
        SmallPicButton m_btnCmbVideo = new SmallPicButton();
        SmallPicButton m_btnCmbSnsrSize = new SmallPicButton();
        #region OpenCV Use
        /// <summary>
        /// Webcam sources: AForge's FilterInfoCollection lists DirectShow video input devices,
        /// VideoCaptureDevice opens one of them, and an Emgu.CV VideoCapture is kept as a second
        /// way to capture.
        /// </summary>
        public AForge.Video.DirectShow.FilterInfoCollection m_USB_Webcams = null;
        public AForge.Video.DirectShow.VideoCaptureDevice m_myCam = null;
        public Emgu.CV.VideoCapture m_myCamObs = null;
        #endregion
        #region BlackMagic Use
        private DeckLinkDevice m_selectedDeckLinkDevice = null;
        private List<string> TempDeckLinkList = new List<string>();
        /// <summary>
        /// ConcurrentQueue allows a producer thread (such as a DeckLink frame callback) and a
        /// consumer thread to enqueue and dequeue without extra locking.
        /// </summary>
        private ConcurrentQueue<IDeckLinkVideoFrame> BgraFrameQueue = new ConcurrentQueue<IDeckLinkVideoFrame>();
        private int m_CamFrameBufferIndex = 0;
        private bool bCamFormatChanged = false;

        /// <summary>
        /// Being a Stack, the value most recently pushed here is the first one popped.
        /// </summary>
        private Stack<int> TempCamBufferSize = new Stack<int>();
        #endregion

        #region 16Bit Var
        /// <summary>
        /// The channel name starts as "None", the selected index as 0, and the channel list as
        /// empty until the capture library reports its channels.
        /// </summary>
        string m_sAjaInputChannel = "None";
        int m_nSelectedAJAInputChannel = 0;
        List<String> m_lsAJAInputChannel = new List<String>();
        /// <summary>
        /// Starting values for the last pose and encoder status, so a later change can be detected
        /// by comparing against them.
        /// </summary>
        enPortId m_enLastPoseStatus = enPortId.Port02;
        enEncoderErrTy m_enLastEncStatus = enEncoderErrTy.None;
        VPUpdateBtn m_btnChkUpdate = new VPUpdateBtn(); // Update check
        #endregion

        #region 擷取完停止顯示
        /// <summary>
        /// The 3 passed here is the queue's length argument.
        /// </summary>
        private QueueLength<Bitmap> m_queBmpSrc = new QueueLength<Bitmap>(3);
        #endregion

        #region Object
        /// <summary>
        /// IntPtr.Zero means no native object is held yet.
        /// </summary>
        protected IntPtr m_pObs = System.IntPtr.Zero;
        #endregion
        #endregion

        #region The Main Global Func
        /// <summary>
        /// InitializeComponent must run first, since it creates the designer controls the rest of
        /// the form works with.
        /// </summary>
        public pgMain()
        {
            InitializeComponent();
        }
        #endregion

        #region 4k Aja Function
        /// <summary>
        /// Entry points of the 4K capture DLL, resolved by name when first called. The loader
        /// throws DllNotFoundException if the DLL cannot be found and EntryPointNotFoundException
        /// if a name is missing.
        /// </summary>
        [DllImport("ntv2capture4kd.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void AjaInitAndCapture4k();

        [DllImport("ntv2capture4kd.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AJANewFrameSize4k();
        /// <summary>
        /// Returns a raw native pointer, not a managed buffer, so any copy into a Bitmap or array
        /// has to be done on the managed side, using the size call above it.
        /// </summary>
        [DllImport("ntv2capture4kd.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr AJANewFrameArrived4k();

        [DllImport("ntv2capture4kd.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AJAGetResolutionW4k();
        [DllImport("ntv2capture4kd.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AJAGetResolutionH4k();

        /// <summary>
        /// Declarations from here on give no CallingConvention, so they use the .NET default,
        /// Winapi, rather than the Cdecl stated on the calls above.
        /// </summary>
        [DllImport("ntv2capture4kd.dll")]
        public static extern void CloseAja4k();

        [DllImport("ntv2capture4kd.dll")]
        public static extern void Aja4KOr1080(Int32 nIdx);

        [DllImport("ntv2capture4kd.dll")]
        public static extern Int32 AJAGetVideoFormat4k();

        [DllImport("ntv2capture4kd.dll")]
        public static extern void setChannalIdx4K(Int32 nIdx);

        [DllImport("ntv2capture4kd.dll")]
        public static extern void AJAcheckChannals4K();

        /// <summary>
        /// The channel names come back as a raw IntPtr; no string marshalling is declared here.
        /// </summary>
        [DllImport("ntv2capture4kd.dll")]
        public static extern IntPtr getAllChannelName();


        #endregion

        #region Aja Function
        /// <summary>
        /// Same set of calls as the 4K block, bound to the standard capture DLL.
        /// </summary>
        [DllImport("ntv2captured.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void AjaInitAndCapture();
        [DllImport("ntv2captured.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AJANewFrameSize();
        [DllImport("ntv2captured.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr AJANewFrameArrived();
        [DllImport("ntv2captured.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AJAGetResolutionW();
        [DllImport("ntv2captured.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AJAGetResolutionH();
        /// <summary>
        /// Like getAllChannelName, this returns a bare pointer, and turning it into text is left to
        /// the caller.
        /// </summary>
        [DllImport("ntv2captured.dll")]
        public static extern IntPtr GetAjaInputChannel();
        [DllImport("ntv2captured.dll")]
        public static extern void CloseAja();
        [DllImport("ntv2captured.dll")]
        public static extern int AJAGetVideoFormat();
        [DllImport("ntv2captured.dll")]
        public static extern void setChannelIdx(int nIdx);
        #endregion

        /// <summary>
        /// GDI's CreateRoundRectRgn returns an HRGN handle, or null on failure; the ellipse width
        /// and height set how round the corners are. Under GDI rules the caller owns the region and
        /// frees it with DeleteObject, unless it is handed to a window through SetWindowRgn.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("Gdi32.dll")]
        private static extern IntPtr CreateRoundRectRgn
            (
                int nLeftRect, // x-coordinate of upper-left corner
                int nTopRect, // y-coordinate of upper-left corner
                int nRightRect, // x-coordinate of lower-right corner
                int nBottomRect, // y-coordinate of lower-right corner
                int nWidthEllipse, // width of ellipse
                int nHeightEillipse // height of ellipse
            );
    }
}

namespace VPTool
{
    // Main dialog class
    public partial class pgMain : Form
    {
        // Tag name for logging
        private static readonly string m_sTAG = "Main";
        /// <summary>
        /// Wraps a DeckLink display mode, so a list or combo box that shows items through ToString
        /// displays the mode's name while keeping the COM object.
        /// </summary>
        private struct DisplayModeEntry
        {
            public DeckLinkAPI.IDeckLinkDisplayMode displayMode;

            public DisplayModeEntry(DeckLinkAPI.IDeckLinkDisplayMode displayMode)
            {
                this.displayMode = displayMode;
            }
            public override string ToString()
            {
                string result;
                // GetName is a COM call made each time ToString runs, for example every time a
                // list redraws this item.
                displayMode.GetName(out result);
                return result;
            }
        }

        // For mainthread
        private delegate void DelShowMessage(object sender, EventArgs e);
        /// <summary>
        /// Parameterless delegates used with Control.Invoke or BeginInvoke to run updates on the UI
        /// thread when the triggering code is on a worker thread. DelShowMessage alone takes the
        /// (sender, EventArgs) pair, so an event handler can be passed to it.
        /// </summary>
        private delegate void DelUpdateSnsrSizeCmb();
        private delegate void DelUpdateVideoCmb();
        private delegate void DelUpdatePoseStatus();
        private delegate void DelEncoderSignal();
        private delegate void DelUpdateEncoderData();
        private delegate void DelRelaunchReminder();
        private delegate void DelAddCamCmb();
        private delegate void DelRefreshCtrlPnl();
    }
}
