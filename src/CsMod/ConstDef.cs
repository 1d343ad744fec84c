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

		/// <summary>
		/// This indexes ColorBkgndTb to pick the image folder, so the enum values must stay equal
		/// to the array positions.
		/// </summary>
		public static readonly int	nColorBkgnd			= (int)Bkgnd.BLACK;
		public static readonly String[]	ColorBkgndTb =
			{
				"Background_Black",
				"Background_White"
			};

		public enum Bkgnd : int
		{
			BLACK			= 0,
			WHITE			= 1
		};

		/// <summary>
		/// RGB values packed as 0xRRGGBB integers.
		/// </summary>
		public static readonly int		nColorNorm		= (int)0xFFFFFF;
		public static readonly int		nColorHover		= (int)0x40A0FF;
		public static readonly int		nColorDisable	= (int)0x373737;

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
