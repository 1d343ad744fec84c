using System.Drawing;
using System.Windows.Forms;

namespace CsMod
{
    /// <summary>
    /// Value type, so assigning or passing an Acct copies it, and changing the copy leaves the
    /// original unchanged.
    /// </summary>
    public struct Acct
    {
        public string   sName;
        public string   sPwd;
        public int      nLv;
    }
    
    public struct Circle
    {
        public Point    pt;
        public double   dRadius;
        public Color    color;
    }
    
    /// <summary>
    /// Each end carries its own colour through DblPt.
    /// </summary>
    public struct DblLn
    {
        public DblPt    pt1;
        public DblPt    pt2;
    }
    
    public struct DblPt
    {
        public double   dX;
        public double   dY;
        public Color    color;
    }
   
    /// <summary>
    /// Stores width and height rather than a far corner, so the right edge is dL + dW (for example
    /// 10 + 5 = 15).
    /// </summary>
    public struct DblRect
    {
        public double   dL;
        public double   dT;
        public double   dW;
        public double   dH;
    }

    /// <summary>
    /// Members take implicit ordinals from their position, so inserting one renumbers everything
    /// after it.
    /// </summary>
    enum EnumStat
    {
        Alm,
        Err,
        Inv,
        Na,
        Ng,
        None,
        Ok,
        Unk,
        Warn,
        Left,
        Right,
        Top,
        Bottom,
        Ctr,
        Off,
        On,
        Norm,
        Hover,
        Press,
        Disable,
        FocusIn,
        FocusOut,
        MouseOver
    }

    /// <summary>
    /// No state yet: a component starts disabled until setCurStat gives it one.
    /// </summary>
    public enum en_stat
    {
        STAT_DIS = EnumStat.Disable
    }

    /// <summary>
    /// Parts of the LsPnl scroll bars, recorded in m_nIdPress while held.
    /// </summary>
    public enum EnumId
    {
        BtnUp,
        BtnDown,
        ThumbV,
        TrackV,
        BtnLeft,
        BtnRight,
        ThumbH,
        TrackH
    }

    /// <summary>
    /// Component kinds of LsPnl rows (CmptObj.m_nType). They keep the EnumVar ordinals, which
    /// CmptObj.getRectPaint and DatetimeDlg test as numbers (3 button, 4 check box, 6 colour, 52
    /// date and time).
    /// </summary>
    public enum EnumCmptType
    {
        Btn = EnumVar.Btn,
        Chk = EnumVar.Chk,
        Color = EnumVar.Color,
        Comb = EnumVar.Combo,
        Date = EnumVar.Date,
        Edit = EnumVar.Edit,
        List = EnumVar.ListBox,
        Folder = EnumVar.EditFolder,
        File = EnumVar.EditFile,
        Time = EnumVar.Tm,
        DateTime = EnumVar.Tm
    }

    /// <summary>
    /// Column kinds of TblPnl; the row editor shows them through LsPnl, so they share its kinds.
    /// </summary>
    public enum EnumComp
    {
        Checkbox = EnumCmptType.Chk,
        Combo = EnumCmptType.Comb,
        Color = EnumCmptType.Color,
        Textbox = EnumCmptType.Edit,
        Checkbox2 = EnumVar.Txt
    }

    /// <summary>
    /// wParam and lParam of the message that shows a panel again.
    /// </summary>
    public enum emPanAction
    {
        RESUME = 2
    }

    public enum emPanID
    {
        CTRLVIEW = 20
    }

    /// <summary>
    /// CsThread.cmd keys: ctPut starts or pauses the job (the SUB key, KEY_IDLE), ctSet picks its
    /// step (KEY_STEP, nIdxWorkingType).
    /// </summary>
    public enum enCmdType
    {
        ctPut = ConstDef.en_f.SUB,
        ctSet = ConstDef.nIdxWorkingType
    }
    public enum EnumUi
    {
        BtnCancel,
        BtnClose,
        BtnDown,
        BtnLeft,
        BtnOk,
        BtnPause,
        BtnRight,
        BtnThumbH,
        BtnThumbV,
        BtnTrackH,
        BtnTrackV,
        BtnUp,
        Dlg,
        Pic,
        PnlCtl,
        PnlDisp,
        PnlLst,
        Tab,
        /// <summary>
        /// Kept last so its ordinal equals the number of UI kinds before it; add new members above
        /// it.
        /// </summary>
        UiTail
    }
    
    public enum EnumVar
    {
        BoolAbort,
        BoolIdle,
        BoolValid,
        Btn,
        Chk,
        Circle,
        Color,
        Combo,
        Ctl,
        Date,
        DblDeg,
        DblDis,
        DblPos,
        DblX,
        DblY,
        DblZ,
        DblW,
        DblH,
        Dlg,
        DbDecLine,
        Edit,
        ListBox,
        EditFolder,
        EditFile,
        Img,
        IntSts,
        IntAlm,
        IntCmd,
        IntCnt,
        IntEvnt,
        IntId,
        IntIdx,
        IntProg,
        IntResp,
        IntX,
        IntY,
        IntW,
        IntH,
        IntShowMsg,
        IntDecLine,
        Ln,
        Ls,
        LsPt,
        Pg,
        Pnl,
        Prog,
        Pt,
        Rect,
        RectSel,
        Str,
        Tab,
        Tbl,
        Tm,
        Txt,
        Wnd,
        /// <summary>
        /// Kept last so its ordinal counts the variable kinds; new kinds go above it.
        /// </summary>
        VarTail
    }

    public struct Ln
    {
        public Point pt1;
        public Point pt2;
    }
}
