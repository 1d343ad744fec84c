/*
 * Implements a scrollable list of fixed-height rows drawn entirely by hand, where each row is a
 * CmptObj (button, checkbox, colour, combo, edit, date, time, file or folder field), together with
 * its own 17-pixel scroll bars. The constructor loads theme bitmaps, setRect lays out the scroll
 * parts and the viewport, and addCmpt and clearLs resize the vertical thumb through setScrollVrt.
 * Mouse down records which scroll part or row was pressed, mouse move updates hover and press
 * states and drags thumbs, and mouse up turns a press and release on the same target into
 * clickScrollBar or clickCmpt. Wheel, button, track and thumb scrolling all go through setOfstV or
 * setOfstH, which clamp the offset and move the thumb. Painting visits only the visible rows and
 * sets m_nIdxPaint before each per-type painter reads it, while clickCmpt opens a modal editor for
 * the row's type and reports changes to the parent window.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CsMod;
using static CsMod.ConstDef;

namespace CsView
{
    /// <summary>
    /// List Panel
    /// </summary>
 
    public class LsPnl : CsPnl
    {
        /// <summary>
        /// show vertical scroll bar
        /// </summary>
        public bool m_bShowScrollBarV = false;

        /// <summary>
        /// show horizontal scroll bar
        /// </summary>
        public bool m_bShowScrollBarH = false;

        /// <summary>
        /// record scrolled px
        /// </summary>
        public int m_nOfstV = 0;

        /// <summary>
        /// record scrolled px
        /// </summary>
        public int m_nOfstH = 0;

        /// <summary>
        /// component height
        /// </summary>
        public int m_nCmptH = 36;

        /// <summary>
        /// Viewport for the rows, rebuilt by setRect. Only its Width and Height are read in this
        /// class: rows are laid out from x 0 with width Width, and a row counts as visible while
        /// its top is above Height. In the both-bars layout it is 17 pixels narrower and 17 shorter
        /// than the panel. In the vertical-only layout it is only 17 narrower, which leaves room
        /// for the bars.
        /// </summary>
        public Rectangle m_rectSw = new Rectangle(0, 0, 0, 0);

        /// <summary>
        /// Client X of the pointer when a horizontal thumb or track press began. OnMouseMove
        /// measures drag travel from it, and clickScrollBar compares it with m_nHtL to choose the
        /// paging direction.
        /// </summary>
        protected int m_nPtPosX = -1;

        /// <summary>
        /// Client Y of the pointer when a vertical thumb or track press began. It is the vertical
        /// counterpart of m_nPtPosX and is stored only by OnMouseDown.
        /// </summary>
        protected int m_nPtPosY = -1;

        /// <summary>
        /// Top of the vertical thumb captured at the same press. A drag adds the pointer's vertical
        /// travel to it to get the new thumb top, and a track click pages down when the press point
        /// lies below it.
        /// </summary>
        protected int m_nVtT = -1;

        /// <summary>
        /// Left edge of the horizontal thumb captured at press. It is used along X the same way
        /// m_nVtT is used along Y.
        /// </summary>
        protected int m_nHtL = -1;

        /// <summary>
        /// id of pressed compementation
        /// </summary>
        protected int m_nIdPress = -1;

        /// <summary>
        /// index of pressed component
        /// </summary>
        protected int m_nIdxPress = -1;

        /// <summary>
        /// Index of the row currently being painted. paintLs sets it before calling each painter,
        /// and every painter looks up its CmptObj through this field rather than through a
        /// parameter. A painter called from anywhere else therefore draws whichever row was set
        /// last.
        /// </summary>
        protected int m_nIdxPaint = -1;

        /// <summary>
        /// selected component index. -1 is unsel
        /// </summary>
        public int m_nIdxSel = -1;

        /// <summary>
        /// Last text handed to the tooltip. setIdxHover compares new text against it so that
        /// SetToolTip runs only when the hovered row's text changes.
        /// </summary>
        protected string m_sTip = "";

        /// <summary>
        /// array of compementation
        /// </summary>
        public ArrayList m_arrayCmpt = new ArrayList();

        /// <summary>
        /// Scroll parts: each CmptObj here serves only as a rectangle plus a Norm, Hover or Press
        /// state. setRect places them and collapses unused ones to 0x0. A zero-width rectangle
        /// never contains a point, so collapsed parts can never be hovered or pressed.
        /// </summary>
        public CmptObj m_btnUp = new CmptObj();

        public CmptObj m_btnDown = new CmptObj();

        /// <summary>
        /// Vertical track: the click target for paging and the range the thumb travels in. Its
        /// Height is the scale that converts thumb pixels to content pixels in dragging, paging and
        /// setOfstV.
        /// </summary>
        public CmptObj m_btnTrackV = new CmptObj();

        /// <summary>
        /// Vertical thumb. setScrollVrt sets its Height, and a Height of zero means the content
        /// fits; in that case setOfstV returns at once without scrolling.
        /// </summary>
        public CmptObj m_btnThumbV = new CmptObj();

        public CmptObj m_btnRight = new CmptObj();

        public CmptObj m_btnLeft = new CmptObj();

        /// <summary>
        /// Horizontal track and thumb, the counterparts of the vertical pair. Unlike setOfstV,
        /// setOfstH does not check the thumb size before moving it.
        /// </summary>
        public CmptObj m_btnTrackH = new CmptObj();

        public CmptObj m_btnThumbH = new CmptObj();

        /// <summary>
        /// tool tip
        /// </summary>
        private ToolTip m_tip = new ToolTip();

        /// <summary>
        /// Frame images shared by button rows and the colour swatch, one per state plus disabled.
        /// paintBtn cuts each into an 18-pixel left cap from source X 0, an 18-pixel right cap from
        /// source X 18, and a one-pixel column stretched between them. The bitmaps therefore need
        /// to be at least 36 by 36.
        /// </summary>
        public Image m_imgBtnNorm = null;
        public Image m_imgBtnHover = null;
        public Image m_imgBtnPress = null;
        public Image m_imgBtnDisable = null;
        
        /// <summary>
        /// Arrow images for the four scroll buttons, one per Norm, Hover and Press state. They are
        /// drawn unscaled at their rectangle's top-left corner, and these buttons have no disabled
        /// image.
        /// </summary>
        public Image m_imgBtnUpNorm = null;
        public Image m_imgBtnUpHover = null;
        public Image m_imgBtnUpPress = null;
        
        public Image m_imgBtnDownNorm = null;
        public Image m_imgBtnDownHover = null;
        public Image m_imgBtnDownPress = null;

        public Image m_imgBtnRightNorm = null;
        public Image m_imgBtnRightHover = null;
        public Image m_imgBtnRightPress = null;
        
        public Image m_imgBtnLeftNorm = null;
        public Image m_imgBtnLeftHover = null;
        public Image m_imgBtnLeftPress = null;
        
        /// <summary>
        /// Thumb images by state. The vertical set is stretched from its top 17x1 strip over the
        /// thumb rectangle, and the horizontal set is stretched from its left 1x17 strip.
        /// </summary>
        public Image m_imgVtNorm = null;
        public Image m_imgVtHover = null;
        public Image m_imgVtPress = null;
        public Image m_imgVtDsbl = null;
        
        public Image m_imgHtNorm = null;
        public Image m_imgHtHover = null;
        public Image m_imgHtPress = null;
        public Image m_imgHtDsbl = null;
        
        /// <summary>
        /// Input field frames, drawn by paintInput for every row type other than button, checkbox
        /// and colour. They are cut into two 18-pixel caps and a stretched centre the same way as
        /// the button frames.
        /// </summary>
        public Image m_imgEditNorm = null;
        public Image m_imgEditHover = null;
        public Image m_imgEditPress = null;
        public Image m_imgEditDisable = null;
        
        /// <summary>
        /// Checkbox images. The first four show an unchecked box by state. chk_chk and chk_dsbl_chk
        /// are the checked box enabled and disabled, and paintChk shows the enabled checked image
        /// whatever the hover or press state.
        /// </summary>
        public Image m_imgChkNorm = null;
        public Image m_imgChkHover = null;
        public Image m_imgChkPress = null;
        public Image m_imgChkDsbl = null;
        
        public Image m_imgChkChk = null;
        public Image m_imgChkDsblC = null;
        
        /// <summary>
        /// Track strips for the two scroll bars. Both come from the same file but are decoded
        /// separately, so each field holds its own Image object.
        /// </summary>
        public Image m_imgTrackV = null;
        public Image m_imgTrackH = null;
        /// <summary>
        /// Drop-down marker drawn 10x10 near the right end of combo rows by paintCombo.
        /// </summary>
        public Image m_imgTriangle = null;
        /// <summary>
        /// Icons drawn 20x20 ahead of the value text in time, date, file and folder rows.
        /// </summary>
        public Image m_imgTime = null;
        public Image m_imgDate = null;
        public Image m_imgFile = null;
        public Image m_imgFolder = null;

        /// <summary>
        /// constructor
        /// </summary>
        public LsPnl()
        {
            // The wheel handler is attached as an event rather than overriding OnMouseWheel. It
            // scrolls one row per event, whatever the size of e.Delta.
            this.MouseLeave += new EventHandler(OnMouseLeave);
            this.MouseWheel += new MouseEventHandler(OnMouseWheel);

            string path;
            string path2;

            // Each image path is <base directory>\app\img\<theme folder>\<name>.png, where the
            // theme folder is picked by indexing ColorBkgndTb with nColorBkgnd. Graphics.DrawImage
            // throws on a null image, and only the track image is checked before drawing. A
            // missing file therefore surfaces later as a paint failure, not here, so the theme
            // folder must carry every file.
            path = string.Format(@"{0}\{1}\{2}\btn_norm.png", "app", "img", ConstDef.ColorBkgndTb[ConstDef.nColorBkgnd]);
            // Path.Combine anchors the relative path to the application's base directory, so
            // loading does not depend on the current working directory.
            path2 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            // The whole file is read into memory and decoded from a MemoryStream. GDI+ then works
            // from the bytes rather than keeping the PNG file itself open, as Image.FromFile
            // would. A missing file is skipped silently and leaves the field at its null default.
            if (File.Exists(path2))
                m_imgBtnNorm = Image.FromStream(new MemoryStream(File.ReadAllBytes(path2)));

            path = string.Format(@"{0}\{1}\{2}\btn_hover.png", "app", "img", ConstDef.ColorBkgndTb[ConstDef.nColorBkgnd]);
            path2 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            if (File.Exists(path2))
                m_imgBtnHover = Image.FromStream(new MemoryStream(File.ReadAllBytes(path2)));

            path = string.Format(@"{0}\{1}\{2}\btn_press.png", "app", "img", ConstDef.ColorBkgndTb[ConstDef.nColorBkgnd]);
            path2 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            if (File.Exists(path2))
                m_imgBtnPress = Image.FromStream(new MemoryStream(File.ReadAllBytes(path2)));

            path = string.Format(@"{0}\{1}\{2}\btn_dsbl.png", "app", "img", ConstDef.ColorBkgndTb[ConstDef.nColorBkgnd]);
            path2 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            if (File.Exists(path2))
                m_imgBtnDisable = Image.FromStream(new MemoryStream(File.ReadAllBytes(path2)));


            // Arrow images for the vertical scroll buttons; the horizontal ones follow. Every
            // block uses the same existence check and in-memory decode as the first.
            path = string.Format(@"{0}\{1}\{2}\btn_up_norm.png", "app", "img", ConstDef.ColorBkgndTb[ConstDef.nColorBkgnd]);
            path2 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            if (File.Exists(path2))
                m_imgBtnUpNorm = Image.FromStream(new MemoryStream(File.ReadAllBytes(path2)));

            path = string.Format(@"{0}\{1}\{2}\btn_up_hover.png", "app", "img", ConstDef.ColorBkgndTb[ConstDef.nColorBkgnd]);
            path2 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            if (File.Exists(path2))
                m_imgBtnUpHover = Image.FromStream(new MemoryStream(File.ReadAllBytes(path2)));

            path = string.Format(@"{0}\{1}\{2}\btn_up_press.png", "app", "img", ConstDef.ColorBkgndTb[ConstDef.nColorBkgnd]);
            path2 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            if (File.Exists(path2))
                m_imgBtnUpPress = Image.FromStream(new MemoryStream(File.ReadAllBytes(path2)));


            path = string.Format(@"{0}\{1}\{2}\btn_down_norm.png", "app", "img", ConstDef.ColorBkgndTb[ConstDef.nColorBkgnd]);
            path2 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            if (File.Exists(path2))
                m_imgBtnDownNorm = Image.FromStream(new MemoryStream(File.ReadAllBytes(path2)));

            path = string.Format(@"{0}\{1}\{2}\btn_down_hover.png", "app", "img", ConstDef.ColorBkgndTb[ConstDef.nColorBkgnd]);
            path2 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            if (File.Exists(path2))
                m_imgBtnDownHover = Image.FromStream(new MemoryStream(File.ReadAllBytes(path2)));

            path = string.Format(@"{0}\{1}\{2}\btn_down_press.png", "app", "img", ConstDef.ColorBkgndTb[ConstDef.nColorBkgnd]);
            path2 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            if (File.Exists(path2))
                m_imgBtnDownPress = Image.FromStream(new MemoryStream(File.ReadAllBytes(path2)));


            path = string.Format(@"{0}\{1}\{2}\btn_right_norm.png", "app", "img", ConstDef.ColorBkgndTb[ConstDef.nColorBkgnd]);
            path2 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            if (File.Exists(path2))
                m_imgBtnRightNorm = Image.FromStream(new MemoryStream(File.ReadAllBytes(path2)));

            path = string.Format(@"{0}\{1}\{2}\btn_right_hover.png", "app", "img", ConstDef.ColorBkgndTb[ConstDef.nColorBkgnd]);
            path2 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            if (File.Exists(path2))
                m_imgBtnRightHover = Image.FromStream(new MemoryStream(File.ReadAllBytes(path2)));

            path = string.Format(@"{0}\{1}\{2}\btn_right_press.png", "app", "img", ConstDef.ColorBkgndTb[ConstDef.nColorBkgnd]);
            path2 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            if (File.Exists(path2))
                m_imgBtnRightPress = Image.FromStream(new MemoryStream(File.ReadAllBytes(path2)));


            path = string.Format(@"{0}\{1}\{2}\btn_left_norm.png", "app", "img", ConstDef.ColorBkgndTb[ConstDef.nColorBkgnd]);
            path2 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            if (File.Exists(path2))
                m_imgBtnLeftNorm = Image.FromStream(new MemoryStream(File.ReadAllBytes(path2)));

            path = string.Format(@"{0}\{1}\{2}\btn_left_hover.png", "app", "img", ConstDef.ColorBkgndTb[ConstDef.nColorBkgnd]);
            path2 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            if (File.Exists(path2))
                m_imgBtnLeftHover = Image.FromStream(new MemoryStream(File.ReadAllBytes(path2)));

            path = string.Format(@"{0}\{1}\{2}\btn_left_press.png", "app", "img", ConstDef.ColorBkgndTb[ConstDef.nColorBkgnd]);
            path2 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            if (File.Exists(path2))
                m_imgBtnLeftPress = Image.FromStream(new MemoryStream(File.ReadAllBytes(path2)));


            // Thumb images for the vertical bar, followed by those for the horizontal bar.
            path = string.Format(@"{0}\{1}\{2}\thumb_v_norm.png", "app", "img", ConstDef.ColorBkgndTb[ConstDef.nColorBkgnd]);
            path2 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            if (File.Exists(path2))
                m_imgVtNorm = Image.FromStream(new MemoryStream(File.ReadAllBytes(path2)));

            path = string.Format(@"{0}\{1}\{2}\thumb_v_hover.png", "app", "img", ConstDef.ColorBkgndTb[ConstDef.nColorBkgnd]);
            path2 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            if (File.Exists(path2))
                m_imgVtHover = Image.FromStream(new MemoryStream(File.ReadAllBytes(path2)));

            path = string.Format(@"{0}\{1}\{2}\thumb_v_press.png", "app", "img", ConstDef.ColorBkgndTb[ConstDef.nColorBkgnd]);
            path2 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            if (File.Exists(path2))
                m_imgVtPress = Image.FromStream(new MemoryStream(File.ReadAllBytes(path2)));

            path = string.Format(@"{0}\{1}\{2}\thumb_v_dsbl.png", "app", "img", ConstDef.ColorBkgndTb[ConstDef.nColorBkgnd]);
            path2 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            if (File.Exists(path2))
                m_imgVtDsbl = Image.FromStream(new MemoryStream(File.ReadAllBytes(path2)));


            path = string.Format(@"{0}\{1}\{2}\thumb_h_norm.png", "app", "img", ConstDef.ColorBkgndTb[ConstDef.nColorBkgnd]);
            path2 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            if (File.Exists(path2))
                m_imgHtNorm = Image.FromStream(new MemoryStream(File.ReadAllBytes(path2)));

            path = string.Format(@"{0}\{1}\{2}\thumb_h_hover.png", "app", "img", ConstDef.ColorBkgndTb[ConstDef.nColorBkgnd]);
            path2 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            if (File.Exists(path2))
                m_imgHtHover = Image.FromStream(new MemoryStream(File.ReadAllBytes(path2)));

            path = string.Format(@"{0}\{1}\{2}\thumb_h_press.png", "app", "img", ConstDef.ColorBkgndTb[ConstDef.nColorBkgnd]);
            path2 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            if (File.Exists(path2))
                m_imgHtPress = Image.FromStream(new MemoryStream(File.ReadAllBytes(path2)));

            path = string.Format(@"{0}\{1}\{2}\thumb_h_dsbl.png", "app", "img", ConstDef.ColorBkgndTb[ConstDef.nColorBkgnd]);
            path2 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            if (File.Exists(path2))
                m_imgHtDsbl = Image.FromStream(new MemoryStream(File.ReadAllBytes(path2)));


            path = string.Format(@"{0}\{1}\{2}\edit_norm.png", "app", "img", ConstDef.ColorBkgndTb[ConstDef.nColorBkgnd]);
            path2 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            if (File.Exists(path2))
                m_imgEditNorm = Image.FromStream(new MemoryStream(File.ReadAllBytes(path2)));

            path = string.Format(@"{0}\{1}\{2}\edit_hover.png", "app", "img", ConstDef.ColorBkgndTb[ConstDef.nColorBkgnd]);
            path2 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            if (File.Exists(path2))
                m_imgEditHover = Image.FromStream(new MemoryStream(File.ReadAllBytes(path2)));

            path = string.Format(@"{0}\{1}\{2}\edit_press.png", "app", "img", ConstDef.ColorBkgndTb[ConstDef.nColorBkgnd]);
            path2 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            if (File.Exists(path2))
                m_imgEditPress = Image.FromStream(new MemoryStream(File.ReadAllBytes(path2)));

            path = string.Format(@"{0}\{1}\{2}\edit_dsbl.png", "app", "img", ConstDef.ColorBkgndTb[ConstDef.nColorBkgnd]);
            path2 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            if (File.Exists(path2))
                m_imgEditDisable = Image.FromStream(new MemoryStream(File.ReadAllBytes(path2)));

            // Checkbox images: four unchecked states, then the two checked variants.
            path = string.Format(@"{0}\{1}\{2}\chk_norm.png", "app", "img", ConstDef.ColorBkgndTb[ConstDef.nColorBkgnd]);
            path2 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            if (File.Exists(path2))
                m_imgChkNorm = Image.FromStream(new MemoryStream(File.ReadAllBytes(path2)));

            path = string.Format(@"{0}\{1}\{2}\chk_hover.png", "app", "img", ConstDef.ColorBkgndTb[ConstDef.nColorBkgnd]);
            path2 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            if (File.Exists(path2))
                m_imgChkHover = Image.FromStream(new MemoryStream(File.ReadAllBytes(path2)));

            path = string.Format(@"{0}\{1}\{2}\chk_press.png", "app", "img", ConstDef.ColorBkgndTb[ConstDef.nColorBkgnd]);
            path2 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            if (File.Exists(path2))
                m_imgChkPress = Image.FromStream(new MemoryStream(File.ReadAllBytes(path2)));

            path = string.Format(@"{0}\{1}\{2}\chk_dsbl.png", "app", "img", ConstDef.ColorBkgndTb[ConstDef.nColorBkgnd]);
            path2 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            if (File.Exists(path2))
                m_imgChkDsbl = Image.FromStream(new MemoryStream(File.ReadAllBytes(path2)));

            path = string.Format(@"{0}\{1}\{2}\chk_chk.png", "app", "img", ConstDef.ColorBkgndTb[ConstDef.nColorBkgnd]);
            path2 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            if (File.Exists(path2))
                m_imgChkChk = Image.FromStream(new MemoryStream(File.ReadAllBytes(path2)));

            path = string.Format(@"{0}\{1}\{2}\chk_dsbl_chk.png", "app", "img", ConstDef.ColorBkgndTb[ConstDef.nColorBkgnd]);
            path2 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            if (File.Exists(path2))
                m_imgChkDsblC = Image.FromStream(new MemoryStream(File.ReadAllBytes(path2)));

            // The single track file feeds both scroll bars. Reading it twice produces two
            // independent Image instances, so the two fields do not share one object.
            path = string.Format(@"{0}\{1}\{2}\track.png", "app", "img", ConstDef.ColorBkgndTb[ConstDef.nColorBkgnd]);
            path2 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            if (File.Exists(path2))
            {
                m_imgTrackV = Image.FromStream(new MemoryStream(File.ReadAllBytes(path2)));
                m_imgTrackH = Image.FromStream(new MemoryStream(File.ReadAllBytes(path2)));
            }

            // Combo marker and then the four row icons; like all the others, they stay null when
            // their file is absent.
            path = string.Format(@"{0}\{1}\{2}\triangle1.png", "app", "img", ConstDef.ColorBkgndTb[ConstDef.nColorBkgnd]);
            path2 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            if (File.Exists(path2))
                m_imgTriangle = Image.FromStream(new MemoryStream(File.ReadAllBytes(path2)));

            path = string.Format(@"{0}\{1}\{2}\icoTime.png", "app", "img", ConstDef.ColorBkgndTb[ConstDef.nColorBkgnd]);
            path2 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            if (File.Exists(path2))
                m_imgTime = Image.FromStream(new MemoryStream(File.ReadAllBytes(path2)));

            path = string.Format(@"{0}\{1}\{2}\icoDate.png", "app", "img", ConstDef.ColorBkgndTb[ConstDef.nColorBkgnd]);
            path2 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            if (File.Exists(path2))
                m_imgDate = Image.FromStream(new MemoryStream(File.ReadAllBytes(path2)));

            path = string.Format(@"{0}\{1}\{2}\icoFile.png", "app", "img", ConstDef.ColorBkgndTb[ConstDef.nColorBkgnd]);
            path2 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            if (File.Exists(path2))
                m_imgFile = Image.FromStream(new MemoryStream(File.ReadAllBytes(path2)));

            path = string.Format(@"{0}\{1}\{2}\icoFolder.png", "app", "img", ConstDef.ColorBkgndTb[ConstDef.nColorBkgnd]);
            path2 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            if (File.Exists(path2))
                m_imgFolder = Image.FromStream(new MemoryStream(File.ReadAllBytes(path2)));
        }

        /// <summary>
        /// paint
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // background paint
            // clear background
            e.Graphics.Clear(Color.FromArgb(255, Color.FromArgb(ConstDef.nColorBkgnd)));

            // paint scroll bar
            paintScrollBar(e.Graphics);

            // Rows are drawn after the scroll bars. Their width is m_rectSw.Width, which stops 17
            // pixels short of the right edge whenever the vertical bar is laid out, so rows do not
            // paint over that column.
            this.paintLs(e.Graphics);
        }
        
        /// <summary>
        /// mouse leaves the panel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMouseLeave(object sender, EventArgs e)
        {
        }
        
        /// <summary>
        /// mouse moves
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Collects whether any setCurStat call reported true. This way the panel is
            // invalidated at most once per move, however many parts and rows changed.
            bool bRepaint = false;

            int nId;
            int nY;
            // Id of the scroll part under the pointer, or -1. Once a vertical part claims the
            // pointer, the horizontal hover checks are skipped for this move. While any part is
            // hovered, every visible row is forced to Norm.
            int nCurHover = -1;

            Point point = this.PointToClient(Cursor.Position);       // Mouse point using this form (client) coordinate.

            // scroll vertical
            if (m_bShowScrollBarV)
            {
                // point up pressed
                if (m_nIdPress == (int)EnumId.BtnUp)
                {
                    // While the up button stays pressed, its state is held at Press even after the
                    // pointer leaves it. Whether a click happens is decided only on mouse up.
                    if (m_btnUp.setCurStat((int)EnumStat.Press))
                    {
                        bRepaint = true;
                    }
                }
                // point down pressed
                else if (m_nIdPress == (int)EnumId.BtnDown)
                {
                    if (m_btnDown.setCurStat((int)EnumStat.Press))
                    {
                        bRepaint = true;
                    }
                }
                // thumb vertical pressed
                else if (m_nIdPress == (int)EnumId.ThumbV)
                {
                    int nPosYOfset;
                    int nMoveH;
                    int nViewH = getViewH();
                    int nTrackH = m_btnTrackV.m_rect.Height;

                    // Drag travel is measured from the pointer position stored at press, not from
                    // the previous move. Small rounding errors therefore do not build up over a
                    // long drag.
                    nPosYOfset = point.Y - m_nPtPosY;

                    nMoveH = m_nVtT + nPosYOfset;

                    // The thumb's new top minus the track top (17, the up button's bottom) is
                    // negated and scaled by content height over track height, giving a
                    // non-positive offset. Example: thumb top 17 at press, pointer 30 lower, viewH
                    // 360, track 166 gives (17-47)*360/166 = -65 after truncation.
                    nY = 17 - nMoveH;
                    nY = nY * nViewH / nTrackH;

                    // setOfstV clamps the offset and recomputes the thumb from it. In the example,
                    // 17 - 166*(-65)/360 = 17 + 29 = 46, one pixel above the pointer-derived 47,
                    // because both divisions truncate.
                    setOfstV(nY);

                    if (m_btnThumbV.setCurStat((int)EnumStat.Press))
                    {
                        bRepaint = true;
                    }
                } 
                else if (m_nIdPress == (int)EnumId.TrackV)
                {
                }
                else if (nCurHover == -1)
                {
                    // point up hover
                    nId = (int)EnumId.BtnUp;
                    // Each part goes to Hover when it contains the pointer and to Norm otherwise.
                    // nCurHover is left holding the id of the last part found under the pointer.
                    if (m_btnUp.m_rect.Contains(point))
                    {
                        nCurHover = nId;

                        if (m_btnUp.setCurStat((int)EnumStat.Hover))
                        {
                            bRepaint = true;
                        }
                    }
                    else
                    {
                        if (m_btnUp.setCurStat((int)EnumStat.Norm))
                        {
                            bRepaint = true;
                        }
                    }

                    // point down hover
                    nId = (int)EnumId.BtnDown;
                    if (m_btnDown.m_rect.Contains(point))
                    {
                        nCurHover = nId;

                        if (m_btnDown.setCurStat((int)EnumStat.Hover))
                        {
                            bRepaint = true;
                        }
                    }
                    else
                    {
                        if (m_btnDown.setCurStat((int)EnumStat.Norm))
                        {
                            bRepaint = true;
                        }
                    }

                    // thumb vertical hover
                    nId = (int)EnumId.ThumbV;
                    if (m_btnThumbV.m_rect.Contains(point))
                    {
                        nCurHover = nId;

                        if (m_btnThumbV.setCurStat((int)EnumStat.Hover))
                        {
                            bRepaint = true;
                        }
                    }
                    else
                    {
                        if (m_btnThumbV.setCurStat((int)EnumStat.Norm))
                        {
                            bRepaint = true;
                        }
                    }
                }
            }

            // scroll horizontal
            if (m_bShowScrollBarH)
            {
                // point right pressed
                if (m_nIdPress == (int)EnumId.BtnRight)
                {
                    // Holds the right button in Press while it is the pressed part, in the same
                    // way as the up button above.
                    if (m_btnRight.setCurStat((int)EnumStat.Press))
                    {
                        bRepaint = true;
                    }
                }
                // point left pressed
                else if (m_nIdPress == (int)EnumId.BtnLeft)
                {
                    if (m_btnLeft.setCurStat((int)EnumStat.Press))
                    {
                        bRepaint = true;
                    }
                }
                // thumb horizontal pressed
                else if (m_nIdPress == (int)EnumId.ThumbH)
                {
                    int nOfstX;
                    int nX;
                    int nViewW = getViewW();
                    int nTrackW = m_btnTrackH.m_rect.Width;

                    // Same drag scheme along X: new thumb left = thumb left at press plus
                    // horizontal pointer travel. Then (17 - left) is scaled by getViewW over the
                    // track width, and setOfstH clamps the result.
                    nX = m_nHtL + (point.X - m_nPtPosX);

                    nOfstX = 17 - nX;
                    nOfstX = nOfstX * nViewW / nTrackW;

                    setOfstH(nOfstX);

                    if (m_btnThumbH.setCurStat((int)EnumStat.Press))
                    {
                        bRepaint = true;
                    }
                }
                else if (m_nIdPress == (int)EnumId.TrackH)
                {
                }
                else if (nCurHover == -1)
                {
                    // point right hover
                    nId = (int)EnumId.BtnRight;
                    if (m_btnRight.m_rect.Contains(point))
                    {
                        nCurHover = nId;

                        if (m_btnRight.setCurStat((int)EnumStat.Hover))
                        {
                            bRepaint = true;
                        }
                    }
                    else
                    {
                        if (m_btnRight.setCurStat((int)EnumStat.Norm))
                        {
                            bRepaint = true;
                        }
                    }

                    // point left hover
                    nId = (int)EnumId.BtnLeft;
                    if (m_btnLeft.m_rect.Contains(point))
                    {
                        nCurHover = nId;

                        if (m_btnLeft.setCurStat((int)EnumStat.Hover))
                        {
                            bRepaint = true;
                        }
                    }
                    else
                    {
                        if (m_btnLeft.setCurStat((int)EnumStat.Norm))
                        {
                            bRepaint = true;
                        }
                    }

                    // thumb horizontal hover
                    nId = (int)EnumId.ThumbH;
                    if (m_btnThumbH.m_rect.Contains(point))
                    {
                        nCurHover = nId;

                        if (m_btnThumbH.setCurStat((int)EnumStat.Hover))
                        {
                            bRepaint = true;
                        }
                    }
                    else
                    {
                        if (m_btnThumbH.setCurStat((int)EnumStat.Norm))
                        {
                            bRepaint = true;
                        }
                    }
                }
            }

            int p;
            int nH0;
            // Row p's top is m_nOfstV + p*m_nCmptH. Rows wholly above the viewport, or starting at
            // or below its height, are skipped but still advance nH0. Example: offset -50 and
            // height 36 make row 0 span -50..-14 (skipped) and row 1 start at -14 (processed).
            for (p = 0, nH0 = m_nOfstV; p < m_arrayCmpt.Count; p++)
            {
                if (nH0 + m_nCmptH <= 0 || nH0 >= m_rectSw.Height)
                {
                    nH0 += m_nCmptH;
                    continue;
                }
                // Row states react only when no scroll part is pressed. During a scroll-part
                // press, every visible row is forced to Norm.
                if (m_nIdPress == -1)
                {
                    CmptObj cmpt = (CmptObj)m_arrayCmpt[p];
                    // The row pressed in OnMouseDown stays in Press for as long as the button is
                    // held, even if the pointer moves off it.
                    if (m_nIdxPress == p)
                    {
                        if (cmpt.setCurStat((int)EnumStat.Press))
                        {
                            bRepaint = true;
                        }
                    }
                    else
                    {
                        // A row can be hovered only when no scroll part is hovered in this move.
                        if (nCurHover == -1)
                        {
                            Rectangle rectH = new Rectangle(0, nH0, m_rectSw.Width, m_nCmptH);
                            // The hit test uses getRectMouse, which for most types covers only the
                            // row's control area, so the label part of an input row does not
                            // hover.
                            Rectangle rectMouse = getRectMouse(p, rectH);
                            if (rectMouse.Contains(point))
                            {
                                if (cmpt.setCurStat((int)EnumStat.Hover))
                                {
                                    bRepaint = true;
                                }
                                // Updates the tooltip for the hovered row. Moving off all rows
                                // does not clear it, so the last text stays assigned.
                                setIdxHover(p);
                            }
                            else
                            {
                                if (cmpt.setCurStat((int)EnumStat.Norm))
                                {
                                    bRepaint = true;
                                }
                            }
                        }
                        else
                        {
                            if (cmpt.setCurStat((int)EnumStat.Norm))
                            {
                                bRepaint = true;
                            }
                        }
                    }
                }
                else
                {
                    CmptObj cmpt = (CmptObj)m_arrayCmpt[p];
                    if (cmpt.setCurStat((int)EnumStat.Norm))
                    {
                        bRepaint = true;
                    }
                }
                // Advances for every processed row, keeping nH0 in step with the row index.
                nH0 += m_nCmptH;
            }
            
            if (bRepaint)
            {
                // One repaint covers every state change collected above.
                this.Invalidate();
            }
        }

        /// <summary>
        /// mouse pressed down
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Right-button presses are ignored entirely and leave the press fields from earlier
            // presses untouched.
            if (e.Button == MouseButtons.Right)
                return;

            // Focus is taken so that this panel, which handles MouseWheel, is the focused control
            // for subsequent wheel input.
            this.Focus();

            int i;
            bool bRepaint = false;

            m_nIdPress = -1;                 // Clear
            Point point = this.PointToClient(Cursor.Position);       // Mouse point using this form (client) coordinate.
            // The while(true) with a break after each match acts as a first-match chain, so only
            // the first part containing the point is recorded. The thumb is tested before its
            // track because the thumb rectangle lies inside the track; in the reverse order every
            // thumb press would page instead of drag.
            while (true)
            {
                if (m_btnUp.m_rect.Contains(point))                  // Check if mouse cursor is on Button up.
                {
                    m_nIdPress = (int)EnumId.BtnUp;                    // Record button id as pressed. 
                    if (m_btnUp.setCurStat((int)EnumStat.Press))     bRepaint = true;
                    break;
                }
                if (m_btnDown.m_rect.Contains(point))                  // Check if mouse cursor is on Button down.
                {
                    m_nIdPress = (int)EnumId.BtnDown;                    // Record button id as pressed.
                    if (m_btnDown.setCurStat((int)EnumStat.Press))     bRepaint = true;
                    break;
                }
                if (m_btnThumbV.m_rect.Contains(point))                  // Check if mouse cursor is on thumb vertical.
                {
                    // Press position and thumb top are stored so that OnMouseMove can measure drag
                    // travel from them.
                    m_nPtPosY = point.Y;
                    m_nVtT = m_btnThumbV.m_rect.Top;
                    m_nIdPress = (int)EnumId.ThumbV;                     // Record button id as pressed.
                    if (m_btnThumbV.setCurStat((int)EnumStat.Press)) bRepaint = true;
                    break;
                }
                if (m_btnTrackV.m_rect.Contains(point))                  // Check if mouse cursor is on track vertical.
                {
                    // For a track press the same two values are kept, so clickScrollBar can tell
                    // on release whether the press was below or above the thumb.
                    m_nPtPosY = point.Y;
                    m_nVtT = m_btnThumbV.m_rect.Top;
                    m_nIdPress = (int)EnumId.TrackV;                     // Record button id as pressed.
                    break;
                }
                if (m_btnLeft.m_rect.Contains(point))                  // Check if mouse cursor is on Button left.
                {
                    m_nIdPress = (int)EnumId.BtnLeft;                    // Record button id as pressed.
                    if (m_btnLeft.setCurStat((int)EnumStat.Press))     bRepaint = true;
                    break;
                }
                if (m_btnRight.m_rect.Contains(point))               // Check if mouse cursor is on Button right.
                {
                    m_nIdPress = (int)EnumId.BtnRight;               // Record button id as pressed.
                    if (m_btnRight.setCurStat((int)EnumStat.Press))     bRepaint = true;
                    break;
                }
                if (m_btnThumbH.m_rect.Contains(point))              // Check if mouse cursor is on thumb horizontal.
                {
                    m_nPtPosX = point.X;
                    m_nHtL = m_btnThumbH.m_rect.Left;
                    m_nIdPress = (int)EnumId.ThumbH;                     // Record button id as pressed.
                    if (m_btnThumbH.setCurStat((int)EnumStat.Press))      bRepaint = true;
                    break;
                }
                if (m_btnTrackH.m_rect.Contains(point))              // Check if mouse cursor is on track horizontal.
                {
                    m_nPtPosX = point.X;
                    m_nHtL = m_btnThumbH.m_rect.Left;
                    m_nIdPress = (int)EnumId.TrackH;                     // Record button id as pressed.
                    break;
                }
                // No scroll part was hit: m_nIdPress stays -1, and the rows below get the chance
                // to take the press.
                break;
            }

            // The row press is recomputed on every down. A row is pressed only when no scroll part
            // was hit, and every other visible row is reset to Norm. Rows outside the viewport are
            // not touched.
            m_nIdxPress = -1;
            int nH0;

            for (i = 0, nH0 = m_nOfstV; i < m_arrayCmpt.Count; i++)
            {
                if (nH0 + m_nCmptH <= 0 || nH0 >= m_rectSw.Height)
                {
                    nH0 += m_nCmptH;
                    continue;
                }
                Rectangle rectH = new Rectangle(0, nH0, m_rectSw.Width, m_nCmptH);
                Rectangle rectMouse;
                CmptObj cmptObj = (CmptObj)m_arrayCmpt[i];
        
                rectMouse = getRectMouse(i, rectH);
                // Rows do not overlap, so at most one row can contain the point and m_nIdxPress
                // ends as that row or -1.
                if (m_nIdPress == -1 && rectMouse.Contains(point))
                {
                    m_nIdxPress = i;
                    if (cmptObj.setCurStat((int)EnumStat.Press))
                    {
                        bRepaint = true;
                    }
                }
                else
                {
                    if (cmptObj.setCurStat((int)EnumStat.Norm))
                    {
                        bRepaint = true;
                    }
                }
                nH0 += m_nCmptH;
            }

            // A single invalidate covers both the scroll-part and the row state changes.
            if (bRepaint)
            {
                this.Invalidate();
            }
        }

        /// <summary>
        /// mouse released
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Right-button releases are ignored, matching OnMouseDown, so a right click never
            // fires a row or scroll click.
            if (e.Button == MouseButtons.Right)
                return;

            int i;
            bool bRepaint = false;
            int nId;

            Point point = this.PointToClient(Cursor.Position);       // Mouse point using this form (client) coordinate.

            // scroll bar vertical
            if (m_bShowScrollBarV)
            {
                // Per-bar hover id. It starts at -1 and the parts are tested in order, so only the
                // first part containing the pointer gets Hover.
                int nCurHover = -1;
                // back/front fold
                nId = (int)EnumId.BtnUp;
                // A click fires only when the release is over the same part that was pressed
                // (m_nIdPress), so dragging off a button before letting go cancels it. Afterwards
                // the part shows Hover, because the pointer is still on it.
                if (nCurHover == -1 && m_btnUp.m_rect.Contains(point))
                {
                    nCurHover = nId;
                    if (m_nIdPress == nId)
                    {
                        clickScrollBar(nId);
                    }
                    if (m_btnUp.setCurStat((int)EnumStat.Hover))
                    {
                        bRepaint = true;
                    }
                }
                else
                {
                    if (m_btnUp.setCurStat((int)EnumStat.Norm))
                    {
                        bRepaint = true;
                    }
                }

                nId = (int)EnumId.BtnDown;
                if (nCurHover == -1 && m_btnDown.m_rect.Contains(point))
                {
                    nCurHover = nId;

                    if (m_nIdPress == nId)
                    {
                        clickScrollBar(nId);
                    }
                    if (m_btnDown.setCurStat((int)EnumStat.Hover))
                    {
                        bRepaint = true;
                    }
                }
                else
                {
                    if (m_btnDown.setCurStat((int)EnumStat.Norm))
                    {
                        bRepaint = true;
                    }
                }

                nId = (int)EnumId.ThumbV;
                if (nCurHover == -1 && m_btnThumbV.m_rect.Contains(point))
                {
                    nCurHover = nId;

                    if (m_nIdPress == nId)
                    {
                        // Releasing on the thumb passes ThumbV to clickScrollBar, which has no
                        // branch for it. Nothing scrolls here because the drag has already moved
                        // the view.
                        clickScrollBar(nId);
                    }
                    if (m_btnThumbV.setCurStat((int)EnumStat.Hover))
                    {
                        bRepaint = true;
                    }
                }
                else
                {
                    if (m_btnThumbV.setCurStat((int)EnumStat.Norm))
                    {
                        bRepaint = true;
                    }
                }

                nId = (int)EnumId.TrackV;
                // The track keeps no visual state. Pressing and then releasing on it pages by one
                // thumb length through clickScrollBar.
                if (nCurHover == -1 && m_btnTrackV.m_rect.Contains(point))
                {
                    nCurHover = nId;

                    if (m_nIdPress == nId)
                    {
                        clickScrollBar(nId);
                    }
                }
            }

            // scroll bar horizontal
            if (m_bShowScrollBarH)
            {
                // Horizontal bar: the same press-and-release rule, with a hover id of its own, so
                // vertical hover does not affect these checks on release.
                int nCurHover = -1;
                // rew/forward
                nId = (int)EnumId.BtnRight;
                if (nCurHover == -1 && m_btnRight.m_rect.Contains(point))
                {
                    nCurHover = nId;
                    if (m_nIdPress == nId)
                    {
                        clickScrollBar(nId);
                    }
                    if (m_btnRight.setCurStat((int)EnumStat.Hover))
                    {
                        bRepaint = true;
                    }
                }
                else
                {
                    if (m_btnRight.setCurStat((int)EnumStat.Norm))
                    {
                        bRepaint = true;
                    }
                }

                nId = (int)EnumId.BtnLeft;
                if (nCurHover == -1 && m_btnLeft.m_rect.Contains(point))
                {
                    nCurHover = nId;

                    if (m_nIdPress == nId)
                    {
                        clickScrollBar(nId);
                    }
                    if (m_btnLeft.setCurStat((int)EnumStat.Hover))
                    {
                        bRepaint = true;
                    }
                }
                else
                {
                    if (m_btnLeft.setCurStat((int)EnumStat.Norm))
                    {
                        bRepaint = true;
                    }
                }

                nId = (int)EnumId.ThumbH;
                if (nCurHover == -1 && m_btnThumbH.m_rect.Contains(point))
                {
                    nCurHover = nId;

                    if (m_nIdPress == nId)
                    {
                        clickScrollBar(nId);
                    }
                    if (m_btnThumbH.setCurStat((int)EnumStat.Hover))
                    {
                        bRepaint = true;
                    }
                }
                else
                {
                    if (m_btnThumbH.setCurStat((int)EnumStat.Norm))
                    {
                        bRepaint = true;
                    }
                }

                nId = (int)EnumId.TrackH;
                if (nCurHover == -1 && m_btnTrackH.m_rect.Contains(point))
                {
                    nCurHover = nId;

                    if (m_nIdPress == nId)
                    {
                        clickScrollBar(nId);
                    }
                }
            }
            // The scroll press ends here. This happens after any scroll click has already changed
            // m_nOfstV, so the row loop below uses the new offset.
            m_nIdPress = -1;
            // Index of a row that was both pressed and released on, or -1.
            int nRes = -1;

            int nH0;
            for (i = 0, nH0 = m_nOfstV; i < m_arrayCmpt.Count; i++)
            {
                if (nH0 + m_nCmptH <= 0 || nH0 >= m_rectSw.Height)
                {
                    nH0 += m_nCmptH;
                    continue;
                }

                Rectangle rectH = new Rectangle(0, nH0, m_rectSw.Width, m_nCmptH);
                Rectangle rectMouse;
                CmptObj cmptObj = (CmptObj)m_arrayCmpt[i];
                rectMouse = getRectMouse(i, rectH);

                // A release inside a row's hit area sets that row to Hover. A click counts only
                // when the same row was pressed in OnMouseDown.
                if (rectMouse.Contains(point))
                {
                    if (m_nIdxPress == i)
                    {
                        nRes = i;
                    }
                    if (cmptObj.setCurStat((int)EnumStat.Hover))
                    {
                        bRepaint = true;
                    }
                }
                else
                {
                    if (cmptObj.setCurStat((int)EnumStat.Norm))
                    {
                        bRepaint = true;
                    }
                }
                nH0 += m_nCmptH;
            }

            // clickCmpt runs after all states are updated and may open a modal dialog. The repaint
            // is requested only after it returns.
            if (nRes != -1)
            {
                clickCmpt(nRes);
                bRepaint = true;
            }

            // The row press is cleared after the click, so a later move does not keep any row in
            // Press.
            m_nIdxPress = -1;
            if (bRepaint)
            {
                this.Invalidate();
            }
        }

        /// <summary>
        /// A positive delta moves the offset one row toward 0, showing earlier rows. A zero or
        /// negative delta moves one row the other way. setOfstV clamps both ends and does nothing
        /// while the thumb has zero height.
        /// </summary>
        private void OnMouseWheel(object sender, MouseEventArgs e)
        {
            // scroll up
            if (e.Delta > 0)
            {
                setOfstV(m_nOfstV + this.m_nCmptH);
            }
            // scroll down
            else
            {
                setOfstV(m_nOfstV - this.m_nCmptH);
            }
        }
        
        /// <summary>
        /// add cmpt
        /// </summary>
        public virtual bool addCmpt(CmptObj obj)
        {
            // Adding a row resizes the thumb for the new content height. setScrollVrt also resets
            // m_nOfstV to 0, so every add returns the view to the top. The method always returns
            // true.
            m_arrayCmpt.Add(obj);

            setScrollVrt(getViewH());

            return true;
        }

        /// <summary>
        /// clear cmpt
        /// </summary>
        public void clearLs()
        {
            // Resets scrolling and selection together with the rows, so no stale index survives
            // the clear.
            m_nOfstV = 0;

            m_arrayCmpt.Clear();
            m_nIdxSel = -1;

            // A content height of 0 gives the thumb zero size, which disables vertical scrolling
            // until rows are added again.
            setScrollVrt(0);
        }

        /// <summary>
        ///  clicked scroll bar.
        /// </summary>
        /// <param name="nId"></param>
        private void clickScrollBar(int nId)
        {
            // Scroll buttons step by one row height: up adds m_nCmptH, moving the offset toward 0;
            // down subtracts it. Both results go through setOfstV for clamping.
            if (nId == (int)EnumId.BtnUp)
            {
                setOfstV(m_nOfstV + this.m_nCmptH);
            }
            else if (nId == (int)EnumId.BtnDown)
            {
                setOfstV(m_nOfstV - this.m_nCmptH);
            }
            else if (nId == (int)EnumId.TrackV)
            {
                // A click on the vertical track pages by one thumb length.
                int nOfst;
                Rectangle rectThumb;
                int nTop;
                int nBtm;

                rectThumb = m_btnThumbV.m_rect;
                // nTop is the track's top edge, which is the bottom of the up button (17 in both
                // of setRect's vertical layouts).
                nTop = m_btnUp.m_rect.Bottom;

                int nViewH = getViewH();
                int nTrackH = m_btnTrackV.m_rect.Height;

                // m_nPtPosY and m_nVtT were stored by OnMouseDown. A press below the thumb's top
                // pages down (target top = top + height), and any other press pages up (top -
                // height). nBtm holds that target top.
                if (m_nPtPosY > m_nVtT)
                {
                    nBtm = rectThumb.Top + rectThumb.Height;
                }
                else
                {
                    nBtm = rectThumb.Top - rectThumb.Height;
                }

                // The target top is converted with the same scale as dragging. Example: thumb top
                // 17, height 92, viewH 360, track 166, press below gives target 109 and
                // (17-109)*360/166 = -199. For a 200-pixel viewport, setOfstV then clamps this to
                // 200-360 = -160.
                nOfst = (nTop - nBtm) * nViewH / nTrackH;

                setOfstV(nOfst);
                
            }
            else if (nId == (int)EnumId.BtnRight)
            {
                // The right button subtracts one row height from m_nOfstH, moving content left;
                // the left button adds it. The step is m_nCmptH, the row height, in both
                // directions.
                setOfstH(m_nOfstH - this.m_nCmptH); 
            }
            else if (nId == (int)EnumId.BtnLeft)
            {
                setOfstH(m_nOfstH + this.m_nCmptH); 
            }
            else if (nId == (int)EnumId.TrackH)
            {
                // Horizontal paging mirrors the vertical case. A press left of the thumb moves the
                // target left edge one thumb width left, otherwise one width right, and (left
                // button's right edge - target) is scaled by getViewW over the track width.
                int nOfst;
                Rectangle rectThumb;
                int nLeft;
                int nRight;

                rectThumb = m_btnThumbH.m_rect;
                nLeft = m_btnLeft.m_rect.Right;

                int nViewW = getViewW();
                int nMoveW = m_btnTrackH.m_rect.Width;

                if (m_nPtPosX < m_nHtL)
                {
                    nRight = rectThumb.Left - rectThumb.Width;
                }
                else
                {
                    nRight = rectThumb.Left + rectThumb.Width;
                }

                nOfst = (nLeft - nRight) * nViewW / nMoveW;

                setOfstH(nOfst);
            }
        }

        /// <summary>
        /// clicked a component
        /// </summary>
        /// <param name="nIdx"></param>
        public virtual void clickCmpt(int nIdx)
        {
            // nIdx must be a valid index, since the ArrayList indexer throws otherwise. Disabled
            // rows are ignored and do not change the selection.
            CmptObj cmpt = (CmptObj)m_arrayCmpt[nIdx];
            if (cmpt.m_bEnable == false)
                return;

            // The selection is updated before any dialog opens, so it changes even when the dialog
            // is later cancelled.
            m_nIdxSel = nIdx;

            if (cmpt.m_nType == (int)EnumCmptType.Btn)
            {
                // Buttons only notify. ConstDef.PostMessage is given the parent's window handle,
                // nIdMsgClick, this panel's m_nId and the row index, so Parent must be set.
                ConstDef.PostMessage(this.Parent.Handle, ConstDef.nIdMsgClick, m_nId, m_nIdxSel);
            }
            // check
            else if (cmpt.m_nType == (int)EnumCmptType.Chk)
            {
                // Toggle rule: only the exact text Off becomes On. Any other value, including null
                // or empty, becomes Off, which paintChk then shows as unchecked.
                if (cmpt.m_sSel == EnumStat.Off.ToString())
                {
                    cmpt.m_sSel = EnumStat.On.ToString();
                }
                else
                {
                    cmpt.m_sSel = EnumStat.Off.ToString();
                }
                
                ConstDef.PostMessage(this.Parent.Handle, ConstDef.nIdMsgClick, m_nId, m_nIdxSel);
            }
            // select
            else if (cmpt.m_nType == (int)EnumCmptType.Comb)
            {
                // The dialog is filled in the enumeration order of cmpt.m_dic, and the entry whose
                // key equals m_sSel is preselected by its position. With no matching key, the
                // dialog panel keeps whatever selection it starts with.
                SelDlg dlg = new SelDlg();

                // The language table is copied, so changes made to the dialog's table do not reach
                // this panel's dictionary.
                dlg.m_dicLang = new Dictionary<string, string>(m_dicLang);
                
                int i = 0;
                foreach (KeyValuePair<string, string> en in cmpt.m_dic)
                {
                    if (en.Key == cmpt.m_sSel)
                    {
                        dlg.m_pnlSel.m_nIdxSel = i;
                    }

                    dlg.addSel(en.Key, en.Value);
                    i++;
                }
                dlg.init();

                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // After OK, the chosen row is read back from the dialog's panel through its
                // m_nIdxSel, which must then be a valid index. Its key becomes m_sSel, and
                // nIdMsgChgSel is posted only when the key actually changed.
                CmptObj _cmptSel = (CmptObj)dlg.m_pnlSel.m_arrayCmpt[dlg.m_pnlSel.m_nIdxSel];
                if (cmpt.m_sSel != _cmptSel.m_sKey)
                {
                    cmpt.m_sSel = _cmptSel.m_sKey;
                    this.Invalidate();
                    ConstDef.PostMessage(this.Parent.Handle, ConstDef.nIdMsgChgSel, m_nId, m_nIdxSel);
                }
             }
             // color
            else if (cmpt.m_nType == (int)EnumCmptType.Color)
            {
                // The colour is stored as its signed ARGB integer in decimal text, which
                // paintBtnColor parses back; opaque white, for example, is stored as -1.
                // nIdMsgChgVal is posted even when the same colour is picked again.
                ColorDialog dlg = new ColorDialog();

                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                int nColor = dlg.Color.ToArgb();

                cmpt.m_sVal = nColor.ToString();
                this.Invalidate();
                ConstDef.PostMessage(this.Parent.Handle,ConstDef.nIdMsgChgVal, m_nId, m_nIdxSel);
             }
            // text date
            else if (cmpt.m_nType == (int)EnumCmptType.Date)
            {
                // Only the date part is kept, formatted as yyyy/MM/dd. In a .NET custom format the
                // slash stands for the current culture's date separator, so the stored text can
                // differ between cultures.
                DatetimeDlg dlg = new DatetimeDlg();
                dlg.m_nType = (int)EnumCmptType.Date;
                dlg.m_dicLang = new Dictionary<string, string>(m_dicLang);
                dlg.init();

                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                
                cmpt.m_sVal = dlg.m_picker.Value.Date.ToString("yyyy/MM/dd");
                this.Invalidate();
                ConstDef.PostMessage(this.Parent.Handle, ConstDef.nIdMsgChgTxt, m_nId, m_nIdxSel);
            }
            else if (cmpt.m_nType == (int)EnumCmptType.Edit)
            {
                // The dialog edits a clone of the row, so cancelling leaves the row untouched.
                // sOld is read after init, so the comparison is against the text the dialog
                // actually started with; unchanged text posts no message.
                string sOld = "";

                TxtBoxDlg dlg = new TxtBoxDlg();
                dlg.m_dicLang = new Dictionary<string, string>(m_dicLang);
                dlg.m_objVal = cmpt.clone();
                dlg.init();
                sOld = dlg.m_box.Text;

                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                if (sOld == dlg.m_box.Text)
                    return;

                cmpt.m_sVal = dlg.m_box.Text;
                this.Invalidate();
                ConstDef.PostMessage(this.Parent.Handle, ConstDef.nIdMsgChgTxt, m_nId, m_nIdxSel);
            }
            // text listbox
            else if (cmpt.m_nType == (int)EnumCmptType.List)
            {
                ListBoxDlg dlg = new ListBoxDlg();
            }
            // text folder
            else if (cmpt.m_nType == (int)EnumCmptType.Folder)
            {
                // Any OK result is stored and reported, even if the selected folder is the one
                // already shown.
                FolderBrowserDialog dlg = new FolderBrowserDialog();

                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                string sPath = dlg.SelectedPath;
                cmpt.m_sVal = sPath;
                this.Invalidate();
                ConstDef.PostMessage(this.Parent.Handle, ConstDef.nIdMsgChgTxt, m_nId, m_nIdxSel);
            }
            // file
            else if (cmpt.m_nType == (int)EnumCmptType.File)
            {
                string sPath;
                // The filter shows every file, and the full path of the chosen file becomes the
                // row's value.
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Filter = "All files (*.*)|*.*";

                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                sPath = dlg.FileName;
                cmpt.m_sVal = sPath;
                this.Invalidate();
                ConstDef.PostMessage(this.Parent.Handle, ConstDef.nIdMsgChgTxt, m_nId, m_nIdxSel);
            }
            // time
            else if (cmpt.m_nType == (int)EnumCmptType.Time)
            {
                DatetimeDlg dlg = new DatetimeDlg();
                dlg.m_nType = (int)EnumCmptType.Time;
                dlg.m_dicLang = new Dictionary<string, string>(m_dicLang);
                dlg.init();

                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // The picker value is formatted with an en-US culture and the default general
                // format. The stored text therefore holds the full date and time with an AM/PM
                // designator, not the time alone.
                cmpt.m_sVal = dlg.m_picker.Value.ToString(new System.Globalization.CultureInfo("en-US"));
                this.Invalidate();
                ConstDef.PostMessage(this.Parent.Handle, ConstDef.nIdMsgChgTxt, m_nId, m_nIdxSel);
            }
        }

        /// <summary>
        /// get cmpt in list
        /// </summary>
        /// <param name="nSel"></param>
        /// <returns></returns>
        public CmptObj getCmpt(int nSel)
        {
            // An out-of-range index, or an entry that is not a CmptObj, raises an exception here.
            // It is caught, written to the debug output and turned into a null result.
            CmptObj cmpt = null;

            try
            {
                cmpt = (CmptObj)m_arrayCmpt[nSel];
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
            }
            return cmpt;
        }

        /// <summary>
        /// get cmpt by key
        /// </summary>
        /// <param name="sKey"></param>
        /// <returns></returns>
        public CmptObj getCmpt(string sKey)
        {
            int i;
            // Linear search that returns the first row whose key matches. When keys repeat, later
            // rows with the same key are never returned by this overload. When nothing matches, it
            // returns null after a debug message.
            for (i = 0; i < m_arrayCmpt.Count; i++)
            {
                CmptObj cmpt = (CmptObj)m_arrayCmpt[i];
                if (cmpt.m_sKey == sKey)
                {
                    return cmpt;
                }
            }
            string s = string.Format("Cmpt not found. key={0}", sKey);
            Debug.WriteLine(s);
            return null;
        }

        /// <summary>
        /// set scroll bar size
        /// </summary>
        /// <param name="nScrollV"></param>
        protected void setScrollVrt(int nScrollV)
        {
            // Every call also rewinds the view to the top, whatever size is passed in.
            m_nOfstV = 0;   // reset view offset

            int nX;
            // The thumb always restarts at the track top (y 17) and keeps its current Left, which
            // setRect places in the vertical bar's column.
            int nY = 17;

            nX = m_btnThumbV.m_rect.Left;
            int nTrackH = m_btnTrackV.m_rect.Height;

            // Thumb height is the visible fraction of the track: viewport height * track height /
            // content height. Example: viewport 200, track 166, 10 rows of 36 (360) gives
            // 200*166/360 = 92. When the content fits, or nScrollV is 0, the thumb becomes 0x0,
            // which hides it and turns setOfstV into a no-op.
            if (nScrollV > 0 && nScrollV > m_rectSw.Height)
            {
                int nH = m_rectSw.Height * nTrackH / nScrollV;
                m_btnThumbV.m_rect = new Rectangle(nX, nY, 17, nH);
            }
            else
            {
                m_btnThumbV.m_rect = new Rectangle(nX, nY, 0, 0);
            }
        }
        
        /// <summary>
        /// set view size
        /// </summary>
        /// <param name="rect"></param>
        public override void setRect(Rectangle rect)
        {
            int nX;
            int nY;
            int nW;
            int nH;

            // Moves and resizes the control, then rebuilds every scroll-part rectangle from the
            // new size. Bars are laid out only for two flag combinations, both bars or the
            // vertical bar alone. Any other combination gets the empty layout below, with the
            // whole size as viewport.
            this.Location = new Point(rect.Left, rect.Top);
            this.Size = rect.Size;

            // Both bars: 17-pixel strips along the right and bottom, with the bottom-right 17x17
            // corner used by neither. Example for 300x200: up (283,0), down (283,166), vertical
            // track (283,17,17,149), left (0,183), right (266,183), horizontal track
            // (17,183,249,17).
            if (m_bShowScrollBarV && m_bShowScrollBarH)
            {
                // up
                nX = rect.Width - 17;
                nY = 0;
                m_btnUp.m_rect = new Rectangle(nX, nY, 17, 17);
                // down
                nY = rect.Height - 17 - 17;
                m_btnDown.m_rect = new Rectangle(nX, nY, 17, 17);

                // thumb v track
                nH = rect.Height - 34 - 17;
                nY = 17;
                m_btnTrackV.m_rect = new Rectangle(nX, nY, 17, nH);

                // thumb v
                m_btnThumbV.m_rect = new Rectangle(nX, nY, 0, 0);

                // left
                nX = 0;
                nY = rect.Height - 17;
                m_btnLeft.m_rect = new Rectangle(nX, nY, 17, 17);
                // right
                nX = rect.Width - 17 - 17;
                m_btnRight.m_rect = new Rectangle(nX, nY, 17, 17);

                // thumb h track
                nX = 17;
                nW = rect.Width - 17 - 34;
                m_btnTrackH.m_rect = new Rectangle(nX, nY, nW, 17);

               // thumb h
                m_btnThumbH.m_rect = new Rectangle(nX, nY, 0, 0);

                // The viewport is 17 pixels narrower and 17 shorter than the panel, excluding both
                // bars.
                m_rectSw = new Rectangle(nX, nY, rect.Width - 17, rect.Height - 17);

            }
            else if (m_bShowScrollBarV && !m_bShowScrollBarH)
            {
                // up
                nX = rect.Width - 17;
                nY = 0;
                m_btnUp.m_rect = new Rectangle(nX, nY, 17, 17);
                // down
                nY = rect.Height - 17;
                m_btnDown.m_rect = new Rectangle(nX, nY, 17, 17);

                // thumb v track
                nH = rect.Height - 34;
                nY = 17;
                m_btnTrackV.m_rect = new Rectangle(nX, nY, 17, nH);

                // thumb v
                m_btnThumbV.m_rect = new Rectangle(nX, nY, 0, 0);

                // right
                m_btnRight.m_rect = new Rectangle(0, 0, 0, 0);
                // left
                m_btnLeft.m_rect = new Rectangle(0, 0, 0, 0);

                m_btnTrackH.m_rect = new Rectangle(0, 0, 0, 0);
                m_btnThumbH.m_rect = new Rectangle(0, 0, 0, 0);

                // The viewport keeps the full height and loses 17 pixels of width to the bar.
                m_rectSw = new Rectangle(nX, nY, rect.Width - 17, rect.Height);

            }
            else
            {
                // point up
                m_btnUp.m_rect = new Rectangle(0, 0, 0, 0);
                // down ponit
                m_btnDown.m_rect = new Rectangle(0, 0, 0, 0);
                // track
                m_btnTrackV.m_rect = new Rectangle(0, 0, 0, 0);
                // thumb v
                m_btnThumbV.m_rect = new Rectangle(0, 0, 0, 0);

                // right point
                m_btnRight.m_rect = new Rectangle(0, 0, 0, 0);
                // left point
                m_btnLeft.m_rect = new Rectangle(0, 0, 0, 0);
                // track horizontal
                m_btnTrackH.m_rect = new Rectangle(0, 0, 0, 0);

                // thumb vertical
                m_btnThumbV.m_rect = new Rectangle(0, 0, 0, 0);

                // thumb horizontal 
                m_btnThumbH.m_rect = new Rectangle(0, 0, 0, 0);

                // view area
                m_rectSw = new Rectangle(0, 0, rect.Width, rect.Height);
            }

            // Resizes the vertical thumb for the current rows and new viewport; this also scrolls
            // back to the top.
            setScrollVrt(getViewH());
        }

        /// <summary>
        /// get mouse rect
        /// </summary>
        /// <param name="nIdx"></param>
        /// <param name="rect"></param>
        /// <returns></returns>
        public virtual Rectangle getRectMouse(int nIdx, Rectangle rect)
        {
            // Returns the clickable part of a row given the row rectangle. The 36-pixel heights
            // are fixed and do not follow m_nCmptH.
            int nX, nY, nW, nH;
            Rectangle rectMouse;

            CmptObj cmptObj = getCmpt(nIdx);
           
            // Buttons and checkboxes react on the whole row minus a 4-pixel margin on each side.
            if (cmptObj.m_nType == (int)EnumCmptType.Btn || cmptObj.m_nType == (int)EnumCmptType.Chk)
            {
                nX = rect.Left + 4;
                nY = rect.Top;
                nW = rect.Width - 8;
                nH = 36;
            }
            else if (cmptObj.m_nType == (int)EnumCmptType.Color)
            {
                // The control column starts at 8 + 3/8 of (width - 12), measured from 0 rather
                // than from rect.Left. Example: width 283 gives 8 + 271*3/8 = 8 + 101 = 109. The
                // colour swatch is a fixed 36x36 square at that position.
                nX = 4;
                nX += 4 + (rect.Width - 12) * 3 / 8;
                nY = rect.Top;
                nW = 36;
                nH = 36;
            }
            else if (cmptObj.m_nType == (int)EnumCmptType.Edit ||
                cmptObj.m_nType == (int)EnumCmptType.Comb || 
                cmptObj.m_nType == (int)EnumCmptType.File ||
                cmptObj.m_nType == (int)EnumCmptType.Folder ||
                cmptObj.m_nType == (int)EnumCmptType.Date ||
                cmptObj.m_nType == (int)EnumCmptType.Time)
            {
                nX = 4;
                nX += 4 + (rect.Width - 12) * 3 / 8;
                nY = rect.Top;
                // Input types get the remaining 5/8: 271*5/8 = 169 for width 283, ending at 278, 5
                // pixels in from the row's edge.
                nW = (rect.Width - 12) * 5 / 8;
                nH = 36;
            }
            else
            {
                // Any other type is hit-tested on the whole row rectangle as passed in.
                return rect;
            }
            rectMouse = new Rectangle(nX, nY, nW, nH);

            return rectMouse;
        }

        /// <summary>
        /// paint scroll bar
        /// </summary>
        /// <param name="graph"></param>
        public void paintScrollBar(Graphics graph)
        {
            // paint scroll bar vertical
            if (m_bShowScrollBarV == true && m_imgTrackV != null)
            {
                // The vertical bar is drawn only when its track image loaded. The background
                // colour, with alpha forced to 255, is painted over the 17-pixel column at the
                // right edge of the client area.
                SolidBrush pen = new SolidBrush(Color.FromArgb(255, Color.FromArgb(ConstDef.nColorBkgnd)));
                // The track is then drawn by stretching the image's top 17x1 strip over the track
                // rectangle, followed by the buttons and the thumb. The horizontal bar gets no
                // background fill and stretches the left 1x17 strip instead.
                graph.FillRectangle(pen, this.ClientRectangle.Width - 17, 0, 17, this.ClientRectangle.Height);
                // track
                graph.DrawImage(m_imgTrackV, m_btnTrackV.m_rect, 0, 0, 17, 1, GraphicsUnit.Pixel);
                // point up
                paintBtnUp(graph);
                // point down
                paintBtnDown(graph);
                // thumb vertical
                paintThumbV(graph);
            }

            // paint scroll bar horizontal
            if (m_bShowScrollBarH == true && m_imgTrackH != null)
            {
                // track
                graph.DrawImage(m_imgTrackH, m_btnTrackH.m_rect, 0, 0, 1, 17, GraphicsUnit.Pixel);
                // point right
                paintBtnRight(graph);
                // point left 
                paintBtnLeft(graph);
                // thumb horizontal 
                paintThumbH(graph);
            }
        }
        
        /// <summary>
        /// paint horizontal thumb
        /// </summary>
        /// <param name="graph"></param>
        private void paintThumbH(Graphics graph)
        {
            // Draws the thumb by stretching a 1x17 strip of the state image over its rectangle, so
            // a 0x0 rectangle leaves nothing visible. There is no disabled branch, and a state
            // other than Norm, Hover or Press draws nothing.
            Rectangle rectThumb = m_btnThumbH.m_rect;

            if (m_btnThumbH.m_nStat == (int)EnumStat.Norm)
            {
                graph.DrawImage(m_imgHtNorm, rectThumb, 0, 0, 1, 17, GraphicsUnit.Pixel);
            }
            else if (m_btnThumbH.m_nStat == (int)EnumStat.Hover)
            {
                graph.DrawImage(m_imgHtHover, rectThumb, 0, 0, 1, 17, GraphicsUnit.Pixel);
            }
            else if (m_btnThumbH.m_nStat == (int)EnumStat.Press)
            {
                graph.DrawImage(m_imgHtPress, rectThumb, 0, 0, 1, 17, GraphicsUnit.Pixel);
            }
            
        }

        /// <summary>
        /// paint vertical thumb
        /// </summary>
        /// <param name="graph"></param>
        private void paintThumbV(Graphics graph)
        {
            // A disabled thumb uses the disabled image whatever its state. An enabled one
            // stretches the top 17x1 strip of its state image over the thumb rectangle.
            if (m_btnThumbV.m_bEnable == true)
            {
                if (m_btnThumbV.m_nStat == (int)EnumStat.Norm)
                {
                    graph.DrawImage(m_imgVtNorm, m_btnThumbV.m_rect, 0, 0, 17, 1, GraphicsUnit.Pixel);
                }
                else if (m_btnThumbV.m_nStat == (int)EnumStat.Hover)
                {
                    graph.DrawImage(m_imgVtHover, m_btnThumbV.m_rect, 0, 0, 17, 1, GraphicsUnit.Pixel);
                }
                else if (m_btnThumbV.m_nStat == (int)EnumStat.Press)
                {
                    graph.DrawImage(m_imgVtPress, m_btnThumbV.m_rect, 0, 0, 17, 1, GraphicsUnit.Pixel);
                }
            }
            else
            {
                graph.DrawImage(m_imgVtDsbl, m_btnThumbV.m_rect, 0, 0, 17, 1, GraphicsUnit.Pixel);
            }
        }

        /// <summary>
        /// paint point down
        /// </summary>
        /// <param name="graph"></param>
        private void paintBtnDown(Graphics graph)
        {
            // Scroll buttons are drawn at native image size from the rectangle's top-left corner.
            // The rectangle's size is not applied, so an image larger than 17x17 extends past it.
            Rectangle rectH = m_btnDown.m_rect;

            if (m_btnDown.m_nStat == (int)EnumStat.Norm)
            {
                graph.DrawImageUnscaled(m_imgBtnDownNorm, rectH.Left, rectH.Top);
            }
            else if (m_btnDown.m_nStat == (int)EnumStat.Hover)
            {
                graph.DrawImageUnscaled(m_imgBtnDownHover, rectH.Left, rectH.Top);
            }
            else if (m_btnDown.m_nStat == (int)EnumStat.Press)
            {
                graph.DrawImageUnscaled(m_imgBtnDownPress, rectH.Left, rectH.Top);
            }
        }

        /// <summary>
        /// paint btn right
        /// </summary>
        /// <param name="graph"></param>
        private void paintBtnRight(Graphics graph)
        {
            // Same unscaled drawing as the down button, picking the image by the right button's
            // state.
            Rectangle rectH = m_btnRight.m_rect;

            if (m_btnRight.m_nStat == (int)EnumStat.Norm)
            {
                graph.DrawImageUnscaled(m_imgBtnRightNorm, rectH.Left, rectH.Top);
            }
            else if (m_btnRight.m_nStat == (int)EnumStat.Hover)
            {
                graph.DrawImageUnscaled(m_imgBtnRightHover, rectH.Left, rectH.Top);
            }
            else if (m_btnRight.m_nStat == (int)EnumStat.Press)
            {
                graph.DrawImageUnscaled(m_imgBtnRightPress, rectH.Left, rectH.Top);
            }
        }

        /// <summary>
        /// paint btn left
        /// </summary>
        /// <param name="graph"></param>
        private void paintBtnLeft(Graphics graph)
        {
            Rectangle rectH;

            // Same unscaled drawing, picking the image by the left button's state.
            rectH = m_btnLeft.m_rect;
            
            if (m_btnLeft.m_nStat == (int)EnumStat.Norm)
            {
                graph.DrawImageUnscaled(m_imgBtnLeftNorm, rectH.Left, rectH.Top);
            }
            else if (m_btnLeft.m_nStat == (int)EnumStat.Hover)
            {
                graph.DrawImageUnscaled(m_imgBtnLeftHover, rectH.Left, rectH.Top);
            }
            else if (m_btnLeft.m_nStat == (int)EnumStat.Press)
            {
                graph.DrawImageUnscaled(m_imgBtnLeftPress, rectH.Left, rectH.Top);
            }
        }

        /// <summary>
        /// paint point up
        /// </summary>
        /// <param name="graph"></param>
        private void paintBtnUp(Graphics graph)
        {
            // Same unscaled drawing, picking the image by the up button's state.
            Rectangle rectH = m_btnUp.m_rect;

            if (m_btnUp.m_nStat == (int)EnumStat.Norm)
            {
                graph.DrawImageUnscaled(m_imgBtnUpNorm, rectH.Left, rectH.Top);
            }
            else if (m_btnUp.m_nStat == (int)EnumStat.Hover)
            {
                graph.DrawImageUnscaled(m_imgBtnUpHover, rectH.Left, rectH.Top);
            }
            else if (m_btnUp.m_nStat == (int)EnumStat.Press)
            {
                graph.DrawImageUnscaled(m_imgBtnUpPress, rectH.Left, rectH.Top);
            }
        }
        
        /// <summary>
        /// paint list cmpt
        /// </summary>
        /// <param name="graph"></param>
        public void paintLs(Graphics graph)
        {
            int p;
            int nW = m_rectSw.Width;
            int nH0;

            // Uses the same visibility test and row arithmetic as the mouse handlers, so painted
            // rows line up with the rows that are hit-tested.
            for (p = 0, nH0 = m_nOfstV; p < m_arrayCmpt.Count; p++)
            {
                if (nH0 + m_nCmptH <= 0 || nH0 >= m_rectSw.Height)
                {
                    nH0 += m_nCmptH;
                    continue;
                }
                Rectangle rectH = new Rectangle(0, nH0, nW, m_nCmptH);
                
                // Must be set before any painter is called, because each painter finds its row
                // only through this field.
                m_nIdxPaint = p;
                
                CmptObj cmpt = (CmptObj)m_arrayCmpt[p];
                // Buttons, checkboxes and colours draw themselves completely. Every other type
                // first gets the shared label and input frame from paintInput, then its own
                // content on top. Types with no branch fall through to paintCmpt, which draws
                // nothing in this class.
                if (cmpt.m_nType == (int)EnumCmptType.Btn)
                    paintBtn(graph, rectH);
                else if (cmpt.m_nType == (int)EnumCmptType.Chk)
                    paintChk(graph, rectH);
                else if (cmpt.m_nType == (int)EnumCmptType.Color)
                    paintBtnColor(graph, rectH);
                else
                {
                    paintInput(graph, rectH);
                    if (cmpt.m_nType == (int)EnumCmptType.Comb)
                        paintCombo(graph, rectH);
                    else if (cmpt.m_nType == (int)EnumCmptType.Edit)
                        paintEdit(graph, rectH);
                    else if (cmpt.m_nType == (int)EnumCmptType.Time)
                        paintTime(graph, rectH);
                    else if (cmpt.m_nType == (int)EnumCmptType.Date)
                        paintDate(graph, rectH);
                    else if (cmpt.m_nType == (int)EnumCmptType.Folder)
                        paintFolder(graph, rectH);
                    else if (cmpt.m_nType == (int)EnumCmptType.File)
                        paintFile(graph, rectH);
                    else
                        paintCmpt(graph,rectH);
                }
                nH0 += m_nCmptH;
            }
        }
        
        /// <summary>
        /// clicked component event
        /// </summary>
        public virtual void clickCmpt()
        {
        }

        /// <summary>
        /// width of view area
        /// </summary>
        /// <returns></returns>
        protected virtual int getViewW()
        {
            // Content width used for horizontal scrolling; this class reports -1. setOfstH and the
            // horizontal drag and paging formulas compare against and divide by this value.
            return -1;
        }

        /// <summary>
        /// height of view area
        /// </summary>
        /// <returns></returns>
        protected virtual int getViewH()
        {
            // Content height is row count times row height: 10 rows of 36 give 360, and an empty
            // list gives 0.
            int nCmptCnt = m_arrayCmpt.Count;
            int nViewH = nCmptCnt * m_nCmptH;

            return nViewH;
        }

        #region Paint
        /// <summary>
        /// Color
        /// </summary>
        /// <param name="graph"></param>
        /// <param name="rect"></param>
        public virtual void paintBtnColor(Graphics graph, Rectangle rect)
        {
            int nX, nY, nW, nH;
            Rectangle rectH;
            CmptObj cmpt;

            SolidBrush brushTxt;
            // Text colour: white when the background setting is light, black for any other
            // setting.
            if (ConstDef.nColorBkgnd == (int)EnumColorBkgnd.light)
                brushTxt = new SolidBrush(Color.White);
            else
                brushTxt = new SolidBrush(Color.Black);

            cmpt = (CmptObj)m_arrayCmpt[m_nIdxPaint];
            // rectBtn comes from the row's own getRectPaint. The label fills the row from 4 pixels
            // in up to 4 pixels before rectBtn.
            Rectangle rectBtn = cmpt.getRectPaint(rect);
            // The colour sample is rectBtn shrunk by 4 pixels on every side, so it sits inside the
            // frame drawn below.
            Rectangle rectColor = new Rectangle(rectBtn.Left + 4, rectBtn.Top + 4, rectBtn.Width - 8, rectBtn.Height - 8);
            // name

            nX = rect.Left + 4;
            nW = rectBtn.Left - 4 - nX;
            rectH = new Rectangle(nX, rect.Top, nW, rect.Height);
            graph.DrawString(cmpt.m_sName, m_font, brushTxt, rectH, m_fmtL);

            // btn color 
            nY = rect.Top;
            nX = rectBtn.Left;
            nW = 36;
            nH = 36;
            rectH = new Rectangle(nX, nY, nW, nH);
            // The 36x36 frame is chosen by state for enabled rows; disabled rows always use the
            // disabled frame.
            if (cmpt.m_bEnable == true)
            {
                if (cmpt.m_nStat == (int)EnumStat.Norm)
                    graph.DrawImage(m_imgBtnNorm, rectH);
                else if (cmpt.m_nStat == (int)EnumStat.Hover)
                    graph.DrawImage(m_imgBtnHover, rectH);
                else if (cmpt.m_nStat == (int)EnumStat.Press)
                    graph.DrawImage(m_imgBtnPress, rectH);
            }
            else
                graph.DrawImage(m_imgBtnDisable, rectH);

            // value
            if (string.IsNullOrEmpty(cmpt.m_sVal))
                graph.DrawString('×'.ToString(), m_font, brushTxt, rectBtn, m_fmtC);
            else
            {
                // color
                int nVal = int.Parse(cmpt.m_sVal);
                // m_sVal holds the decimal ARGB integer written by clickCmpt, and int.Parse throws
                // on any other text. Color.FromArgb keeps the stored alpha, and an empty value has
                // already been drawn as a centred ×.
                Color colorVal = Color.FromArgb(nVal);

                // color
                SolidBrush brushColor = new SolidBrush(colorVal);
                graph.FillRectangle(brushColor, rectColor);
            }
        }

        /// <summary>
        /// Button
        /// </summary>
        /// <param name="graph"></param>
        /// <param name="rect"></param>
        public virtual void paintBtn(Graphics graph, Rectangle rect)
        {
            int nX, nY, nW, nH;
            Rectangle rectH;
            CmptObj cmpt;

            Color colorWh;
            Color colorHv;
            Color colorDs;

            if (ConstDef.nColorBkgnd == (int)EnumColorBkgnd.light)
            {
                colorWh = Color.White;
                // Hover text colours: orange on the light theme, blue on the dark theme. The
                // pressed state reuses the hover colour. colorDs is used only for disabled text.
                colorHv = Color.FromArgb(191, 95, 0);
                colorDs = Color.FromArgb(55,55,55);
            }
            else
            {
                colorWh = Color.Black;
                colorHv = Color.FromArgb(64, 160, 255);
                colorDs = Color.FromArgb(200, 200, 200);
            }

            // m_nIdxPaint must point at this row, as set by paintLs.
            cmpt = (CmptObj)m_arrayCmpt[m_nIdxPaint];

            nY = rect.Top;
            if (cmpt.m_bEnable == true)
            {
                // Each state draws the same three slices from its own image: an 18x36 left cap
                // from source X 0, an 18x36 right cap from source X 18, and source column 18
                // stretched across the middle. Example for row width 283: left cap 4..22, right
                // cap 261..279, middle 22..261 (283-44 = 239 wide).
                if (cmpt.m_nStat == (int)EnumStat.Norm)
                {
                    // left
                    nX = rect.Left + 4;
                    nW = 18;
                    nH = 36;
                    rectH = new Rectangle(nX, nY, nW, nH);
                    graph.DrawImage(m_imgBtnNorm, rectH, 0, 0, 18, 36, GraphicsUnit.Pixel);

                    // right
                    nX = rect.Right - 4 - 18;
                    rectH = new Rectangle(nX, nY, 18, 36);
                    nX = 18;
                    graph.DrawImage(m_imgBtnNorm, rectH, nX, 0, 18, 36, GraphicsUnit.Pixel);

                    // center
                    nX = rect.Left + 4 + 18;
                    rectH = new Rectangle(nX, nY, rect.Width - 36 - 8, 36);
                    nX = 18;
                    graph.DrawImage(m_imgBtnNorm, rectH, nX, 0, 1, 36, GraphicsUnit.Pixel);

                    // name
                    SolidBrush brush = new SolidBrush(colorWh);
                    // The name is centred across the whole row rectangle, not only the drawn
                    // frame.
                    graph.DrawString(cmpt.m_sName, m_font, brush, rect, m_fmtC);
                }
                else if (cmpt.m_nStat == (int)EnumStat.Hover)
                {
                    // left
                    nX = rect.Left + 4;
                    rectH = new Rectangle(nX, nY, 18, 36);
                    graph.DrawImage(m_imgBtnHover, rectH, 0, 0, 18, 36, GraphicsUnit.Pixel);

                    // right
                    nX = rect.Right - 4 - 18;
                    rectH = new Rectangle(nX, nY, 18, 36);
                    nX = 18;
                    graph.DrawImage(m_imgBtnHover, rectH, nX, 0, 18, 36, GraphicsUnit.Pixel);

                    // center
                    nX = rect.Left + 4 + 18;
                    rectH = new Rectangle(nX, nY, rect.Width - 36 - 8, 36);
                    nX = 18;
                    graph.DrawImage(m_imgBtnHover, rectH, nX, 0, 1, 36, GraphicsUnit.Pixel);

                    // name
                    SolidBrush brush = new SolidBrush(colorHv);
                    graph.DrawString(cmpt.m_sName, m_font, brush, rect, m_fmtC);
                }
                else if (cmpt.m_nStat == (int)EnumStat.Press)
                {
                    // left
                    nX = rect.Left + 4;
                    rectH = new Rectangle(nX, nY, 18, 36);
                    graph.DrawImage(m_imgBtnPress, rectH, 0, 0, 18, 36, GraphicsUnit.Pixel);

                    // right
                    nX = rect.Right - 4 - 18;
                    rectH = new Rectangle(nX, nY, 18, 36);
                    nX = 18;
                    graph.DrawImage(m_imgBtnPress, rectH, nX, 0, 18, 36, GraphicsUnit.Pixel);

                    // center
                    nX = rect.Left + 4 + 18;
                    rectH = new Rectangle(nX, nY, rect.Width - 36 - 8, 36);
                    nX = 18;
                    graph.DrawImage(m_imgBtnPress, rectH, nX, 0, 1, 36, GraphicsUnit.Pixel);

                    // name
                    SolidBrush brush = new SolidBrush(colorHv);
                    graph.DrawString(cmpt.m_sName, m_font, brush, rect, m_fmtC);
                }
            }
            else
            {
                // left
                nX = rect.Left + 4;
                rectH = new Rectangle(nX, nY, 18, 36);
                // Disabled buttons use the disabled frame and colorDs whatever their state.
                graph.DrawImage(m_imgBtnDisable, rectH, 0, 0, 18, 36, GraphicsUnit.Pixel);

                // right
                nX = rect.Right - 4 - 18;
                rectH = new Rectangle(nX, nY, 18, 36);
                nX = 18;
                graph.DrawImage(m_imgBtnDisable, rectH, nX, 0, 18, 36, GraphicsUnit.Pixel);

                // center
                nX = rect.Left + 4 + 18;
                rectH = new Rectangle(nX, nY, rect.Width - 36 - 8, 36);
                nX = 18;
                graph.DrawImage(m_imgBtnDisable, rectH, nX, 0, 1, 36, GraphicsUnit.Pixel);

                // name
                SolidBrush brush = new SolidBrush(colorDs);
                graph.DrawString(cmpt.m_sName, m_font, brush, rect, m_fmtC);
            }
        }

        /// <summary>
        /// Check
        /// </summary>
        /// <param name="graph"></param>
        /// <param name="rect"></param>
        public void paintChk(Graphics graph, Rectangle rect)
        {
            int nX, nY;
            Rectangle rectH;
            CmptObj cmpt;

            SolidBrush brushWh;
            SolidBrush brushHv;
            SolidBrush brushDs;
            if (ConstDef.nColorBkgnd == (int)EnumColorBkgnd.light)
            {
                brushWh = new SolidBrush(Color.White);
                brushHv = new SolidBrush(Color.FromArgb(191, 95, 0));
                brushDs = new SolidBrush(Color.FromArgb(55, 55, 55));
            }
            else
            {
                brushWh = new SolidBrush(Color.Black);
                brushHv = new SolidBrush(Color.FromArgb(64, 160, 255));
                brushDs = new SolidBrush(Color.FromArgb(200, 200, 200));
            }

            cmpt = (CmptObj)m_arrayCmpt[m_nIdxPaint];
            // rectBtn is the box area from getRectPaint. The label starts 4 pixels to its right
            // and runs to the row's right edge.
            Rectangle rectBtn = cmpt.getRectPaint(rect);
            if (cmpt.m_bEnable == true)
            {
                // Any m_sSel other than Off counts as checked, matching clickCmpt's toggle. An
                // unchecked box follows Norm, Hover or Press, while the checked image ignores
                // state and its label uses the hover colour.
                if (cmpt.m_sSel == EnumStat.Off.ToString())
                {
                    if (cmpt.m_nStat == (int)EnumStat.Norm)
                        graph.DrawImage(m_imgChkNorm, rectBtn);
                    else if (cmpt.m_nStat == (int)EnumStat.Hover)
                        graph.DrawImage(m_imgChkHover, rectBtn);
                    else if (cmpt.m_nStat == (int)EnumStat.Press)
                        graph.DrawImage(m_imgChkPress, rectBtn);

                    nY = rect.Top;
                    nX = rectBtn.Right + 4;
                    rectH = new Rectangle(nX, nY, rect.Right - nX, rect.Height);
                    graph.DrawString(cmpt.m_sName, m_font, brushWh, rectH, m_fmtL);
                }
                else
                {
                    graph.DrawImage(m_imgChkChk, rectBtn);

                    nY = rect.Top;
                    nX = rectBtn.Right + 4;
                    rectH = new Rectangle(nX, nY, rect.Right - nX, rect.Height);
                    graph.DrawString(cmpt.m_sName, m_font, brushHv, rectH, m_fmtL);
                }
            }
            else
            {
                // Disabled rows pick the disabled unchecked or disabled checked image by the same
                // Off test, and draw the label in the dim colour.
                if (cmpt.m_sSel == EnumStat.Off.ToString())
                    graph.DrawImage(m_imgChkDsbl, rectBtn);
                else
                    graph.DrawImage(m_imgChkDsblC, rectBtn);

                nY = rect.Top;
                nX = rectBtn.Right + 4;
                rectH = new Rectangle(nX, nY, rect.Right - nX, rect.Height);
                graph.DrawString(cmpt.m_sName, m_font, brushDs, rectH, m_fmtL);
            }
        }

        /// <summary>
        /// Input
        /// </summary>
        /// <param name="graph"></param>
        /// <param name="rect"></param>
        public void paintInput(Graphics graph, Rectangle rect)
        {
            int nX, nY, nW;
            Rectangle rectH;
            CmptObj cmpt;

            SolidBrush brushWh;
            if (ConstDef.nColorBkgnd == (int)EnumColorBkgnd.light)
            {
                brushWh = new SolidBrush(Color.White);
            }
            else
            {
                brushWh = new SolidBrush(Color.Black);
            }

            cmpt = (CmptObj)m_arrayCmpt[m_nIdxPaint];
            // Label column: from 4 pixels into the row up to 4 pixels before the control area
            // returned by getRectPaint.
            Rectangle rectBtn = cmpt.getRectPaint(rect);

            // name
            nX = rect.Left + 4;
            nW = rectBtn.Left - 4 - nX;
            rectH = new Rectangle(nX, rect.Top, nW, rect.Height);
            graph.DrawString(cmpt.m_sName, m_font, brushWh, rectH, m_fmtL);

            // edit
            nY = rectBtn.Top;
            // The frame is drawn inside rectBtn with two 18-pixel caps and a centre
            // rectBtn.Width-36 wide. For a 169-pixel control this gives caps at 0..18 and 151..169
            // and a centre 133 wide, measured from rectBtn.Left.
            if (cmpt.m_bEnable == true)
            {
                if (cmpt.m_nStat == (int)EnumStat.Norm)
                {
                    // left
                    nX = rectBtn.Left;
                    rectH = new Rectangle(nX, nY, 18, 36);
                    graph.DrawImage(m_imgEditNorm, rectH, 0, 0, 18, 36, GraphicsUnit.Pixel);

                    // right
                    nX = rectBtn.Right - 18;
                    rectH = new Rectangle(nX, nY, 18, 36);
                    graph.DrawImage(m_imgEditNorm, rectH, 18, 0, 18, 36, GraphicsUnit.Pixel);

                    // center
                    nX = rectBtn.Left + 18;
                    rectH = new Rectangle(nX, nY, rectBtn.Width - 36, 36);
                    graph.DrawImage(m_imgEditNorm, rectH, 18, 0, 1, 36, GraphicsUnit.Pixel);
                }
                else if (cmpt.m_nStat == (int)EnumStat.Hover)
                {
                    // left
                    nX = rectBtn.Left;
                    rectH = new Rectangle(nX, nY, 18, 36);
                    graph.DrawImage(m_imgEditHover, rectH, 0, 0, 18, 36, GraphicsUnit.Pixel);

                    // right
                    nX = rectBtn.Right - 18;
                    rectH = new Rectangle(nX, nY, 18, 36);
                    graph.DrawImage(m_imgEditHover, rectH, 18, 0, 18, 36, GraphicsUnit.Pixel);

                    // center
                    nX = rectBtn.Left + 18;
                    rectH = new Rectangle(nX, nY, rectBtn.Width - 36, 36);
                    graph.DrawImage(m_imgEditHover, rectH, 18, 0, 1, 36, GraphicsUnit.Pixel);
                }
                else if (cmpt.m_nStat == (int)EnumStat.Press)
                {
                    // left
                    nX = rectBtn.Left;
                    rectH = new Rectangle(nX, nY, 18, 36);
                    graph.DrawImage(m_imgEditPress, rectH, 0, 0, 18, 36, GraphicsUnit.Pixel);

                    // right
                    nX = rectBtn.Right - 18;
                    rectH = new Rectangle(nX, nY, 18, 36);
                    graph.DrawImage(m_imgEditPress, rectH, 18, 0, 18, 36, GraphicsUnit.Pixel);

                    // center
                    nX = rectBtn.Left + 18;
                    rectH = new Rectangle(nX, nY, rectBtn.Width - 36, 36);
                    graph.DrawImage(m_imgEditPress, rectH, 18, 0, 1, 36, GraphicsUnit.Pixel);
                }
            }
            else
            {
                // left
                nX = rectBtn.Left;
                rectH = new Rectangle(nX, nY, 18, 36);
                graph.DrawImage(m_imgEditDisable, rectH, 0, 0, 18, 36, GraphicsUnit.Pixel);

                // right
                nX = rectBtn.Right - 18;
                rectH = new Rectangle(nX, nY, 18, 36);
                graph.DrawImage(m_imgEditDisable, rectH, 18, 0, 18, 36, GraphicsUnit.Pixel);

                // center
                nX = rectBtn.Left + 18;
                rectH = new Rectangle(nX, nY, rectBtn.Width - 36, 36);
                graph.DrawImage(m_imgEditDisable, rectH, 18, 0, 1, 36, GraphicsUnit.Pixel);
            }
        }

        /// <summary>
        /// paint component
        /// </summary>
        /// <param name="graph"></param>
        /// <param name="rect"></param>
        public virtual void paintCmpt(Graphics graph, Rectangle rect)
        {
        }

        /// <summary>
        /// paint combo
        /// </summary>
        /// <param name="graph"></param>
        /// <param name="rect"></param>
        public virtual void paintCombo(Graphics graph, Rectangle rect)
        {
            int nX, nY, nW;
            Rectangle rectH;
            CmptObj cmpt;
            GraphicsState gState = graph.Save();

            SolidBrush brush;
            if (ConstDef.nColorBkgnd == (int)EnumColorBkgnd.light)
                brush = new SolidBrush(Color.White);
            else
                brush = new SolidBrush(Color.Black);

            cmpt = (CmptObj)m_arrayCmpt[m_nIdxPaint];
            Rectangle rectBtn = cmpt.getRectPaint(rect);

            // Nothing is written while m_sSel is empty. Otherwise m_sSel must be a key of m_dic,
            // or the lookup throws; the text shown is the dictionary value, not the key.
            if (string.IsNullOrEmpty(cmpt.m_sSel) == false)
            {
                nX = rectBtn.Left + 4;
                nW = rectBtn.Width - 8;
                rectH = new Rectangle(nX, rectBtn.Top, nW, rectBtn.Height);
                graph.DrawString(cmpt.m_dic[cmpt.m_sSel], m_font, brush, rectH, m_fmtL);
            }
            // The triangle sits 8 pixels from the row's right edge, not rectBtn's, and is centred
            // vertically: (36-10)/2 = 13 pixels from the top of a 36-pixel row.
            nX = rect.Right - 8 - 10;
            nY = rect.Top + (rect.Height - 10) / 2;
            rect = new Rectangle(nX, nY, 10, 10);
            graph.DrawImage(m_imgTriangle, rect);
        }

        /// <summary>
        /// paint Edit
        /// </summary>
        /// <param name="graph"></param>
        /// <param name="rect"></param>
        public virtual void paintEdit(Graphics graph, Rectangle rect)
        {
            int nX, nW;
            Rectangle rectH;
            CmptObj cmpt;
            GraphicsState gState = graph.Save();

            SolidBrush brush;
            if (ConstDef.nColorBkgnd == (int)EnumColorBkgnd.light)
                brush = new SolidBrush(Color.White);
            else
                brush = new SolidBrush(Color.Black);

            cmpt = (CmptObj)m_arrayCmpt[m_nIdxPaint];
            Rectangle rectBtn = cmpt.getRectPaint(rect);

            // The value text is left-aligned and inset 4 pixels inside the control, and DrawString
            // lays it out within that rectangle.
            nX = rectBtn.Left + 4;
            nW = rectBtn.Width - 8;
            rectH = new Rectangle(nX, rectBtn.Top, nW, rectBtn.Height);
            graph.DrawString(cmpt.m_sVal, m_font, brush, rectH, m_fmtL);
        }

        /// <summary>
        /// paint Time
        /// </summary>
        /// <param name="graph"></param>
        /// <param name="rect"></param>
        public virtual void paintTime(Graphics graph, Rectangle rect)
        {
            int nX, nY, nW, nH;
            Rectangle rectH;
            CmptObj cmpt;
            GraphicsState gState = graph.Save();

            SolidBrush brush;
            if (ConstDef.nColorBkgnd == (int)EnumColorBkgnd.light)
                brush = new SolidBrush(Color.White);
            else
                brush = new SolidBrush(Color.Black);

            cmpt = (CmptObj)m_arrayCmpt[m_nIdxPaint];
            Rectangle rectBtn = cmpt.getRectPaint(rect);

            // A 20x20 icon sits 4 pixels inside the control and is centred vertically ((36-20)/2 =
            // 8). The text starts 4 pixels after the icon and ends 4 pixels before the right edge.
            // Example: rectBtn 109..278 puts the icon at 113..133 and the text at 137, 137 wide.
            nX = rectBtn.Left + 4;
            nY = rectBtn.Top + (rectBtn.Height - 20) / 2;
            nW = 20;
            nH = 20;
            rectH = new Rectangle(nX, nY, nW, nH);
            graph.DrawImage(m_imgTime, rectH);

            nX += nW + 4;
            nW = rectBtn.Right - 4 - nX;
            rectH = new Rectangle(nX, rectBtn.Top, nW, rectBtn.Height);
            graph.DrawString(cmpt.m_sVal, m_font, brush, rectH, m_fmtL);
        }

        /// <summary>
        /// paint Date
        /// </summary>
        /// <param name="graph"></param>
        /// <param name="rect"></param>
        public virtual void paintDate(Graphics graph, Rectangle rect)
        {
            int nX, nY, nW, nH;
            Rectangle rectH;
            CmptObj cmpt;
            GraphicsState gState = graph.Save();

            SolidBrush brush;
            if (ConstDef.nColorBkgnd == (int)EnumColorBkgnd.light)
                brush = new SolidBrush(Color.White);
            else
                brush = new SolidBrush(Color.Black);

            cmpt = (CmptObj)m_arrayCmpt[m_nIdxPaint];
            Rectangle rectBtn = cmpt.getRectPaint(rect);

            // Same layout as the time row, with the date icon.
            nX = rectBtn.Left + 4;
            nY = rectBtn.Top + (rectBtn.Height - 20) / 2;
            nW = 20;
            nH = 20;
            rectH = new Rectangle(nX, nY, nW, nH);
            graph.DrawImage(m_imgDate, rectH);

            nX += nW + 4;
            nW = rectBtn.Right - 4 - nX;
            rectH = new Rectangle(nX, rectBtn.Top, nW, rectBtn.Height);
            graph.DrawString(cmpt.m_sVal, m_font, brush, rectH, m_fmtL);
        }
        /// <summary>
        /// paint file
        /// </summary>
        /// <param name="graph"></param>
        /// <param name="rect"></param>
        public virtual void paintFile(Graphics graph, Rectangle rect)
        {
            int nX, nY, nW, nH;
            Rectangle rectH;
            CmptObj cmpt;
            GraphicsState gState = graph.Save();

            SolidBrush brush;
            if (ConstDef.nColorBkgnd == (int)EnumColorBkgnd.light)
                brush = new SolidBrush(Color.White);
            else
                brush = new SolidBrush(Color.Black);

            cmpt = (CmptObj)m_arrayCmpt[m_nIdxPaint];
            Rectangle rectBtn = cmpt.getRectPaint(rect);

            // Same layout as the time row, with the file icon and the stored path as text.
            nX = rectBtn.Left + 4;
            nY = rectBtn.Top + (rectBtn.Height - 20) / 2;
            nW = 20;
            nH = 20;
            rectH = new Rectangle(nX, nY, nW, nH);
            graph.DrawImage(m_imgFile, rectH);

            nX += nW + 4;
            nW = rectBtn.Right - 4 - nX;
            rectH = new Rectangle(nX, rectBtn.Top, nW, rectBtn.Height);
            graph.DrawString(cmpt.m_sVal, m_font, brush, rectH, m_fmtL);
        }

        /// <summary>
        /// paint folder
        /// </summary>
        /// <param name="graph"></param>
        /// <param name="rect"></param>
        public virtual void paintFolder(Graphics graph, Rectangle rect)
        {
            int nX, nY, nW, nH;
            Rectangle rectH;
            CmptObj cmpt;
            GraphicsState gState = graph.Save();

            SolidBrush brush;
            if (ConstDef.nColorBkgnd == (int)EnumColorBkgnd.light)
                brush = new SolidBrush(Color.White);
            else
                brush = new SolidBrush(Color.Black);

            cmpt = (CmptObj)m_arrayCmpt[m_nIdxPaint];
            Rectangle rectBtn = cmpt.getRectPaint(rect);

            // Same layout as the time row, with the folder icon and the stored path as text.
            nX = rectBtn.Left + 4;
            nY = rectBtn.Top + (rectBtn.Height - 20) / 2;
            nW = 20;
            nH = 20;
            rectH = new Rectangle(nX, nY, nW, nH);
            graph.DrawImage(m_imgFolder, rectH);

            nX += nW + 4;
            nW = rectBtn.Right - 4 - nX;
            rectH = new Rectangle(nX, rectBtn.Top, nW, rectBtn.Height);
            graph.DrawString(cmpt.m_sVal, m_font, brush, rectH, m_fmtL);
        }
        #endregion

        #region set offset
        /// <summary>
        /// set horizontal offset
        /// </summary>
        /// <param name="nOfst"></param>
        public void setOfstH(int nOfst)
        {
            int nTrackR;

            // nTrackR stays -1 unless the offset is clamped at the far end. It then holds the
            // track's right edge, and the thumb is pinned against it.
            nTrackR = -1;

            // Offsets are 0 or negative. A negative request that would leave blank space right of
            // the content (viewW + offset < viewport width) is clamped to width - viewW, and to 0
            // when that result is not negative. Positive requests become 0.
            if (nOfst < 0)
            {
                Rectangle rectH;
                int nViewW;

                rectH = m_rectSw;

                nViewW = getViewW();
                if (nViewW + nOfst < rectH.Width)
                {
                    nOfst = rectH.Width - nViewW;
                    if (nOfst >= 0)
                    {
                        nOfst = 0;
                    }
                    nTrackR = m_btnTrackH.m_rect.Right;
                }
            }
            else
            {
                nOfst = 0;
            }
            
            int nTop = m_btnThumbH.m_rect.Top;

            // equal: repaint thumb
            if (m_nOfstH == nOfst)
            {
                if (nTrackR != -1)
                {
                int nX = nTrackR - m_btnThumbH.m_rect.Width;
                    if (nX != m_btnThumbH.m_rect.Left)
                    {
                        m_btnThumbH.m_rect = new Rectangle(nX, nTop, nTrackR - nX, m_btnThumbH.m_rect.Height);
                        this.Invalidate();
                    }
                }
            }
            // not equal 
            else
            {
                m_nOfstH = nOfst;

                if (nTrackR == -1)
                {
                    int nX;
                    int nTrackW = m_btnTrackH.m_rect.Width;
                    int nViewW = getViewW();

                    // Thumb left = 17 (track start) minus track width * offset / content width,
                    // which inverts the drag formula in OnMouseMove.
                    nX = 17 - nTrackW * m_nOfstH / nViewW;
                    m_btnThumbH.m_rect = new Rectangle(nX, nTop, m_btnThumbH.m_rect.Width, m_btnThumbH.m_rect.Height);
                }
                else    
                {
                    int nX = nTrackR - m_btnThumbH.m_rect.Width;
                    m_btnThumbH.m_rect = new Rectangle(nX, nTop, nTrackR - nX, m_btnThumbH.m_rect.Height);
                }
                this.Invalidate();
            }
        }

        /// <summary>
        /// set vertical offset
        /// </summary>
        /// <param name="nOfstV"></param>
        public void setOfstV(int nOfstV)
        {
            // A zero-height thumb means the content fits, so no vertical scrolling happens at all,
            // not even resetting to 0.
            if (m_btnThumbV.m_rect.Height <= 0)
                return;
            
            int nTrackB = -1;
            int nLeft;
            int nReal;

            // The offset is clamped to the range from viewport height - content height up to 0.
            // Example: with viewport 200 and content 360, a request of -200 becomes -160 and the
            // thumb is pinned to the track bottom.
            if (nOfstV < 0)
            {
                Rectangle rectH;
                int nViewH;

                rectH = m_rectSw;
                
                nViewH = getViewH();
                if (nViewH + nOfstV < rectH.Height)
                {
                    nOfstV = rectH.Height - nViewH;
                    nTrackB = m_btnTrackV.m_rect.Bottom;
                }
            }
            else
            {
                nOfstV = 0;
            }

            // Unchanged offset: only a pinned thumb may need to move, and the panel is invalidated
            // only if it did.
            if (m_nOfstV == nOfstV)
            {
                if (nTrackB != -1)
                {
                    nReal = nTrackB - m_btnThumbV.m_rect.Height;
                    if (nReal != m_btnThumbV.m_rect.Top)
                    {
                        nLeft = m_btnThumbV.m_rect.Left;
                        m_btnThumbV.m_rect = new Rectangle(nLeft, nReal, m_btnThumbV.m_rect.Right - nLeft, nTrackB - nReal);
                        this.Invalidate();
                    }
                }
            }
            else
            {
                m_nOfstV = nOfstV;

                nLeft = m_btnThumbV.m_rect.Left;

                if (nTrackB == -1)
                {
                    int nY;
                    int nTop;
                    int nTrackH;
                    int nViewH;

                    nTop = m_btnUp.m_rect.Bottom;
                    nTrackH = m_btnTrackV.m_rect.Height;
                    nViewH = getViewH();

                    // Thumb top from offset: nTop - trackH*offset/viewH. Example: track 166,
                    // offset -72, viewH 360 gives 166*(-72)/360 = -33 after truncation, so the top
                    // is 17 + 33 = 50.
                    nY = nTop - nTrackH * m_nOfstV / nViewH;
                    m_btnThumbV.m_rect = new Rectangle(nLeft, nY, m_btnThumbV.m_rect.Right - nLeft, m_btnThumbV.m_rect.Height);
                }
                else
                {
                    nLeft = m_btnThumbV.m_rect.Left;
                    // At the far end, the thumb's bottom is set exactly on the track bottom rather
                    // than computed from the offset.
                    nReal = nTrackB - m_btnThumbV.m_rect.Height;
                    m_btnThumbV.m_rect = new Rectangle(nLeft, nReal, m_btnThumbV.m_rect.Right - nLeft, nTrackB - nReal);
                }
                this.Invalidate();
            }
        }
        #endregion

        /// <summary>
        /// Set hover tip
        /// </summary>
        /// <param name="nIdx"></param>
        public void setIdxHover(int nIdx)
        {
            string sTp;
            
            // add tip
            CmptObj cmpt = (CmptObj)m_arrayCmpt[nIdx];
            
            sTp = "";
            // Only value-bearing types get a tooltip: "name: value", or just the name when the
            // value is empty. Buttons, checkboxes and colours produce empty text, which hides any
            // tip already shown.
            if (cmpt.m_nType == (int)EnumCmptType.Time ||
                cmpt.m_nType == (int)EnumCmptType.Date ||
                cmpt.m_nType == (int)EnumCmptType.Comb ||
                cmpt.m_nType == (int)EnumCmptType.Edit ||
                cmpt.m_nType == (int)EnumCmptType.DateTime ||
                cmpt.m_nType == (int)EnumCmptType.Folder ||
                cmpt.m_nType == (int)EnumCmptType.File)
            {
                if (string.IsNullOrEmpty(cmpt.m_sVal))
                    sTp = cmpt.m_sName;
                else
                    sTp = string.Format("{0}: {1}", cmpt.m_sName, cmpt.m_sVal);
            }

            if (string.IsNullOrEmpty(sTp))
            {
                m_tip.Hide(this);
            }
            else
            {
                // SetToolTip is called only when the text differs from the last one, which avoids
                // assigning the same text again on every mouse move over the same row.
                if (m_sTip != sTp)
                {
                    m_sTip = sTp;
                    m_tip.SetToolTip(this, m_sTip);
                }
            }
        }
    }
}
