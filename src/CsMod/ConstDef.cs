using System;
using System.Runtime.InteropServices;

namespace CsMod
{
	/// <summary>
	/// Shared message ids, layout sizes and theme settings.
	/// </summary>
	static class ConstDef
	{
		// for asynchronous update
		public static readonly int	nIdMsgKeyDown		= 256;	// 0x0100;
		public static readonly int	nIdMsgSysDown		= 260;	// 0x0104;
		public static readonly int	nIdMsgUserDef		= 1025;	// 0x0401;
		public static readonly int	nIdMsgChgSel		= 1026;	// 0x0402;
		public static readonly int	nIdMsgChgTxt		= 1027;	// 0x0403;
		public static readonly int	nIdMsgChgVal		= 1028;	// 0x0404;
		public static readonly int	nIdMsgChgCnt		= 1029;	// 0x0405;
		public static readonly int	nIdMsgClick			= 1030;	// 0x0406;	// MOUSE
		public static readonly int	nIdMsgShowMsgAbort	= 1031;	// 0x0407;

		/// <summary>
		/// -1 marks "no value" or "no index". Mod.init returns it by default.
		/// </summary>
		public const int	nValInv				= -1;
		public const int	nIdxInv				= -1;

		public const int	nHomeSts			= -2;			// Homing status
		public const int	nManualSts			= -3;			// Manual Moving status

		public const int	nAxisMarkW			= 4;

		public const int	nBtnW				= 108;
		public const int	nBtnH				= 36;

		public const int	nCardW				= 30;
		public const int	nCardH				= 104;

		public const int	nChkW				= 14;
		public const int	nGap				= 4;

		public const int	nIcoProcW			= 30;
		public const int	nIcoStepW			= 24;
		public const int	nIcoTriangleW		= 10;

		public const int	nMaxLen				= 1000;		// Buffer Size
		public const int	nMaxDraw			= 1000;
		public const int	nMinScreenW			= 1280;		// Main Window Size
		public const int	nMinScreenH			= 768;		// Main Window Size

		public const int	nProgBarW			= 36;
		public const int	nProgBarH			= 6;

		public const int	nScrollBarW			= 17;		// via visual fitting

		public const int	nTxtBoxH			= 20;
		public const int	nCmptH				= 36;
		public const int	nSzFont				= 16;

		public const double	dRatioGold			= 1.618;

		// skin folders: <APP_DIR>\<IMG_DIR>\<ColorBkgndTb>\btn_*.png beside the exe
		public const string	APP_DIR				= "app";
		public const string	IMG_DIR				= "img";

		/// <summary>
		/// A button skin is two halves side by side, BTN_LEFT_WIDTH wide each, and two rows of
		/// BTN_CORNER_SZ; a button of nBtnH draws one row of BTN_BOTTOM_HEIGHT.
		/// </summary>
		public const int	BTN_LEFT_WIDTH		= 18;
		public const int	BTN_CORNER_SZ		= 18;
		public const int	BTN_BOTTOM_HEIGHT	= 36;

		// button and component states: the EnumStat ordinals (16 to 19) that the VP buttons use
		public const int	BTN_STAT_NORM		= (int)EnumStat.Norm;
		public const int	BTN_STAT_HOVER		= (int)EnumStat.Hover;
		public const int	BTN_STAT_PRESS		= (int)EnumStat.Press;
		public const int	BTN_STAT_DSBL		= (int)EnumStat.Disable;
		public const int	nStat_Norm			= (int)EnumStat.Norm;
		public const int	nStat_Hover			= (int)EnumStat.Hover;
		public const int	nStat_Press			= (int)EnumStat.Press;

		public enum PIC_BTN_STAT : int
		{
			PIC_BTN_NORM	= EnumStat.Norm,
			PIC_BTN_HOVER	= EnumStat.Hover
		};

		// marker kinds of CsPicBox: the EnumVar ordinals of the same shapes
		public const int	nMarkPt				= (int)EnumVar.Pt;
		public const int	nMarkLn				= (int)EnumVar.Ln;
		public const int	nMarkRt				= (int)EnumVar.Rect;
		public const int	nMarkCl				= (int)EnumVar.Circle;
		public const int	nMarkRectSel		= (int)EnumVar.RectSel;
		public const int	nMarkColorSel		= (int)EnumVar.Color;

		/// <summary>
		/// Keys of CsThread.m_dic. Each key is also the wParam a thread posts with notifyObs: the
		/// dialogs close with OK on CMD (0), count progress on NOTI (32) and show success on SCSS (2).
		/// </summary>
		public enum en_f : int
		{
			CMD				= 0,
			SUB				= 1,
			SCSS			= 2,
			FNSH			= 3,
			NOTI			= 32
		};

		/// <summary>
		/// Values of the CMD and SUB keys: NOP runs, END stops (SUB = END pauses the thread).
		/// </summary>
		public enum EnumCmd : int
		{
			NOP				= 14,
			END				= 15
		};

		/// <summary>
		/// m_dic key that holds the check FindChessboardCornersThread runs, set through
		/// enCmdType.ctSet.
		/// </summary>
		public const int	nIdxWorkingType		= 27;

		// wParam / lParam of the calibration worker's messages to DlgCalibration
		public enum MSG_THREAD : int
		{
			MSG_THREAD_TERMINATE	= en_f.CMD,
			MSG_THREAD_END			= en_f.SCSS,
			MSG_THREAD_ABORT		= 26,
			MSG_THREAD_GRAPHIC_DRAW	= 29
		};

		public enum CMD_THREAD : int
		{
			THREAD_CALI		= EnumCmd.NOP,
			THREAD_CALI_DONE	= EnumCmd.END
		};

		// wParam of the messages to the progress dialogs (ProgDlg: 32 progress, 29 message, 26 failed)
		public enum EN_USER_MSG : int
		{
			MSG_PROC_FAIL			= MSG_THREAD.MSG_THREAD_ABORT,
			MSG_PROC_COMPLETE		= 29,
			MSG_PROGRESS_PERCENT	= en_f.NOTI
		};

		// wParam / lParam the corner finder posts to the main page
		public enum enumCell : int
		{
			MainButtons		= 30
		};

		public enum enumBtns : int
		{
			Btn_Img_Quality_Check,
			Btn_FuFilled,
			Btn_IsNotFulFillBox
		};

		// wParam that shows the file selection form again, as 29 does for pgCombineLens
		public enum emUpdateCmdNo : int
		{
			MainUi_ShowFormCombineLens	= 29
		};

		/// <summary>
		/// This indexes ColorBkgndTb to pick the image folder, so the enum values must stay equal
		/// to the array positions.
		/// </summary>
		public static readonly int	nColorBkgnd			= (int)EnumColorBkgnd.BLACK;
		public static readonly String[]	ColorBkgndTb =
			{
				"Background_Black",
				"Background_White"
			};

		public enum EnumColorBkgnd : int
		{
			BLACK			= 0,
			WHITE			= 1,
			Lit				= WHITE,
			light			= WHITE
		};

		/// <summary>
		/// RGB values packed as 0xRRGGBB integers.
		/// </summary>
		public static readonly int		nColorNorm		= 0xFFFFFF;
		public static readonly int		nColorHover		= 0x40A0FF;
		public static readonly int		nColorDisable	= 0x373737;

		public static readonly String	sFontName		= "Roboto Medium";

		// root, ls tbl
		// var
		// key
		public static readonly String	sRoot			= "root";
		/// <summary>
		/// Element and attribute names for the module settings XML: root holds var elements, each
		/// with a key attribute.
		/// </summary>
		public static readonly String	sLs				= "ls";
		public static readonly String	sTbl			= "tbl";
		public static readonly String	sVar			= "var";
		public static readonly String	sKey			= "key";

		// GUID info
		public static readonly String	sGuid			= "956231c622764fedba4ce5182d4fed6d";

		// Interupt
		// Param: window handle of Destination
		// Param: Message Id which is registered
		// Param: Control Id which is meant
		// Param: -
		// Param: Send from where
		// see also	System.Windows.Forms.Message.Create
		[DllImport("User32.dll")]
		public static extern int PostMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

		[DllImport("User32.dll")]
		public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

	}	// ConstDef
}	// CsMod
