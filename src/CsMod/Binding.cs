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
        Disable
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
