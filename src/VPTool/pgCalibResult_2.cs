/*
 * Shows a borderless, rounded, draggable result window for a finished calibration. On Load it
 * copies numbers from numeric lists on Program.m_ctrl into value labels as fixed-point text.
 * Hovering a value label highlights it, shows a copy icon beside it and remembers its text;
 * clicking the label or the icon copies that text to the clipboard on a separate STA thread and
 * shows a "Copied to clipboard" popup for about a second. A 100 ms timer shares m_objSelected,
 * m_ptHover and the hover and popup flags with these handlers, and it clears the highlight once
 * the cursor strays. The values sit in m_pnlExact, which the mouse wheel or a picture-box scroll
 * thumb moves inside the fixed m_CtrlBase viewport; OnResize sets m_pnlExact's height, and
 * initScroll derives the step sizes from it.
 */
using CsMod;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using VPTool.Properties;

namespace VPTool
{
	/// <summary>
	/// The form's controls are created in InitializeComponent and the constructor, filled in
	/// pgCalibResult_Load and positioned by OnResize. Most of the behaviour lives in mouse handlers
	/// that share the selection fields below.
	/// </summary>
	public class pgCalibResult_2 : Form
	{
		/// <summary>
		/// GDI call that returns a region handle for a rectangle with rounded corners; the form,
		/// the copied popup and m_CtrlBase are clipped with it using 5×5 corner ellipses.
		/// </summary>
		[DllImport("Gdi32.dll", CharSet = CharSet.None, ExactSpelling = false)]
		private static extern IntPtr CreateRoundRectRgn(int nLeftRect, int nTopRect, int nRightRect, int nBottomRect, int nWidthEllipse, int nHeightEillipse);

		private Label m_lblFmm;

		/// <summary>
		/// Cursor offset inside the title strip at mouse-down; MouseMove subtracts it so the
		/// grabbed point stays under the cursor.
		/// </summary>
		private Point m_ptStartPoint = new Point(0, 0);

		/// <summary>
		/// True between mouse-down and mouse-up on the title strip; MouseMove only moves the form
		/// while it is set.
		/// </summary>
		private bool m_bDrag = false;

		/// <summary>
		/// Text that copyPaste puts on the clipboard; a label hover sets it, and a click on a label
		/// overwrites it with that label's text.
		/// </summary>
		private string m_sCopyData = null;

		/// <summary>
		/// Set by a label hover; while it is true, the timer checks whether the cursor has moved
		/// away and then clears the highlight.
		/// </summary>
		private bool m_bHover = false;

		/// <summary>
		/// Location of the hovered value label in m_pnlExact's coordinates, the reference point for
		/// the timer's distance test.
		/// </summary>
		private Point m_ptHover = new Point();

		/// <summary>
		/// The value label last hovered, pressed or left; handlers cast it to Label, and
		/// M_pnlExact_Paint draws the rounded highlight around it. It is null until the first
		/// hover, and while it is null the timer and the panel paint do nothing.
		/// </summary>
		private object m_objSelected = null;

		/// <summary>
		/// True while the copied popup is visible; with m_dtShowCopied it lets the timer hide the
		/// popup after one second.
		/// </summary>
		private bool m_bShowCopied = false;

		/// <summary>
		/// Colour of the pressed state of a value label and the copy icon.
		/// </summary>
		private string m_sColorSelected = "#2A3649";

		/// <summary>
		/// Normal background of value labels, the same colour as m_pnlExact's BackColor.
		/// </summary>
		private string m_sColorBackground = "#364356";

		/// <summary>
		/// Hover colour, also used as the popup's background.
		/// </summary>
		private string m_sRhColorHover = "#4B596C";

		/// <summary>
		/// How much taller m_pnlExact is than m_CtrlBase, in pixels; the farthest the content can
		/// move up.
		/// </summary>
		private int m_nExtraArea;

		/// <summary>
		/// Copy icon width, stored by drawPanel and added to the width of the strip
		/// M_pnlExact_Paint draws over the selected label.
		/// </summary>
		private int m_nPbW = 0;

		private Label m_lblValFmm;

		private Label m_lblEuler;

		private Label m_lblRX;

		private Label m_lblRY;

		private Label m_lblRZ;

		private Label m_lblZ;

		private Label m_lblY;

		private Label m_lblX;

		private Label m_lblTranslation;

		private Label m_lblFy;

		private Label m_lblFx;

		private Label m_lblFL;

		private Label m_lblCy;

		private Label m_lblCx;

		private Label m_lblIC;

		private Label m_lblK2;

		private Label m_lblK1;

		private Label m_lblDistort;

		private Label m_lblP2;

		private Label m_lblP1;

		private Label m_lblK3;

		private Label m_lblValRX;

		private Label m_lblValRY;

		private Label m_lblValRZ;

		private Label m_lblValX;

		private Label m_lblValY;

		private Label m_lblValZ;

		private Label m_lblValFx;

		private Label m_lblValFy;

		private Label m_lblValCx;

		private Label m_lblValCy;

		private Label m_lblValK1;

		private Label m_lblValK2;

		private Label m_lblValK3;

		private Label m_lblValP1;

		private Label m_lblValP2;

		/// <summary>
		/// Ticks every 100 ms once the constructor starts it; see M_tmrStatus_Tick.
		/// </summary>
		private System.Windows.Forms.Timer m_tmr = new System.Windows.Forms.Timer();

		private Label m_lblCopied = new Label();

		/// <summary>
		/// Rounded container for the popup text, shown near the cursor after a copy click.
		/// </summary>
		private Panel m_pnlCopied = new Panel();

		/// <summary>
		/// Visual state of the selected label (Norm, Hover or Press); it picks the colour in
		/// M_pnlExact_Paint.
		/// </summary>
		private EnComponetStatus m_enLblStatus = EnComponetStatus.Norm;

		/// <summary>
		/// When the popup was last shown; the timer hides the popup one second later.
		/// </summary>
		private DateTime m_dtShowCopied = default(DateTime);

		private Label m_lblFov;

		private Label m_lblFovH;

		private Label m_lblValFovH;

		private Label m_lblFovV;

		private Label m_lblValFovV;

		private PictureBox m_pbClose;

		private CsView.VPPrimaryBtn m_btnExportAs;

		private PictureBox m_pbGreen;

		private Label m_lblCalibSucc;

		private PictureBox m_pbCopy;

		/// <summary>
		/// Export icon beside the Show in folder link; it is created here rather than in
		/// InitializeComponent.
		/// </summary>
		private PictureBox m_pbExport = new PictureBox();

		private PictureBox m_pbDivider1;

		private PictureBox m_pbDivider2;

		private PictureBox m_pbDivider3;

		private PictureBox m_pbDivider4;

		private Panel m_pnlTitle;

		/// <summary>
		/// Fixed viewport panel at x 32 under the heading; m_pnlExact moves inside it to scroll.
		/// </summary>
		private Panel m_CtrlBase;

		/// <summary>
		/// Content panel that holds the captions and value labels. Its Y is the scroll position: 16
		/// at the top and −m_nExtraArea at the bottom.
		/// </summary>
		private Panel m_pnlExact;

		/// <summary>
		/// Scroll thumb drawn as an image and added to the form itself, so its coordinates are form
		/// coordinates compared with m_CtrlBase.Location.
		/// </summary>
		private CustomPBScrollBar m_pbScrollbar = new CustomPBScrollBar();

		/// <summary>
		/// Pixels m_pnlExact moves per scroll step; 0 turns scrolling off.
		/// </summary>
		private int m_nScrollPnlMovement;

		/// <summary>
		/// Pixels the thumb moves per step: 1 when scrolling is on, 0 when it is off.
		/// </summary>
		private int m_nScrollbarMovement;

		/// <summary>
		/// True while the thumb is being dragged with the button down.
		/// </summary>
		private bool m_bScrollDrag = false;

		/// <summary>
		/// Point inside the thumb where the drag started.
		/// </summary>
		private Point m_ptScrollStartPoint = new Point(0, 0);

		private LinkLabel m_lnklblViewInFolder = new LinkLabel();

		/// <summary>
		/// Set only for the duration of a wheel event.
		/// </summary>
		private bool m_bIsFocus = false;

		private const uint ECM_FIRST = 5376u;

		/// <summary>
		/// Its value equals ECM_FIRST + 1.
		/// </summary>
		private const uint EM_SETCUEBANNER = 5377u;

		private Color borderColor = Color.MediumSlateBlue;

		private Color borderFocusColor = Color.HotPink;

		private IContainer components = null;

		/// <summary>
		/// The build order matters. InitializeComponent creates the controls, then styling and
		/// handlers follow, then the final size and rounded region. initPnl and initScroll come
		/// last, because initScroll compares m_pnlExact's height, which OnResize sets, with the
		/// height initPnl gives m_CtrlBase.
		/// </summary>
		public pgCalibResult_2()
		{
			InitializeComponent();
			m_pbGreen.Image = Resources.CaliSuccess;
			m_lblCalibSucc.Text = "Calibration successful";
			BackColor = ColorTranslator.FromHtml("#212A39");
			m_pnlTitle.Location = new Point(0, 0);
			// A 25-pixel strip across the top; its mouse events move the borderless form.
			m_pnlTitle.Size = new Size(Width, 25);
			m_pnlTitle.BackColor = ColorTranslator.FromHtml("#212A39");
			m_pnlTitle.MouseMove += M_pnlTitle_MouseMove;
			m_pnlTitle.MouseDown += M_pnlTitle_MouseDown;
			m_pnlTitle.MouseUp += M_pnlTitle_MouseUp;
			m_pbClose.Size = new Size(14, 14);
			// Gives each value label the same 150×20 box.
			int width = 150;
			int height = 20;
			m_lblValRX.Size = new Size(width, height);
			m_lblValRY.Size = new Size(width, height);
			m_lblValRZ.Size = new Size(width, height);
			m_lblValX.Size = new Size(width, height);
			m_lblValY.Size = new Size(width, height);
			m_lblValZ.Size = new Size(width, height);
			m_lblValFx.Size = new Size(width, height);
			m_lblValFy.Size = new Size(width, height);
			m_lblValCx.Size = new Size(width, height);
			m_lblValCy.Size = new Size(width, height);
			m_lblValK1.Size = new Size(width, height);
			m_lblValK2.Size = new Size(width, height);
			m_lblValP1.Size = new Size(width, height);
			m_lblValP2.Size = new Size(width, height);
			m_lblValK3.Size = new Size(width, height);
			m_lblValFovH.Size = new Size(width, height);
			m_lblValFovV.Size = new Size(width, height);
			m_lblValFmm.Size = new Size(width, height);
			// The timer tracks hover distance and popup lifetime; see M_tmrStatus_Tick.
			m_tmr = new System.Windows.Forms.Timer();
			m_tmr.Tick += M_tmrStatus_Tick;
			m_tmr.Interval = 100;
			m_tmr.Start();
			m_lblCopied.Text = "Copied to clipboard";
			m_lblCopied.TextAlign = ContentAlignment.TopCenter;
			m_lblCopied.Size = new Size(145, 30);
			// Same font family, Families[0], as the value labels use.
			m_lblCopied.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14f, GraphicsUnit.Pixel);
			m_lblCopied.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
			m_lblCopied.BackColor = ColorTranslator.FromHtml(m_sRhColorHover);
			this.m_pnlCopied.Visible = false;
			this.m_pnlCopied.Size = new Size(150, 30);
			this.m_pnlCopied.BackColor = ColorTranslator.FromHtml(m_sRhColorHover);
			// Clips the popup to a rounded rectangle of its own 150×30 size.
			this.m_pnlCopied.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, this.m_pnlCopied.Width, m_pnlCopied.Height, 5, 5));
			this.m_pnlCopied.Controls.Add(m_lblCopied);
			m_pbCopy.MouseClick += M_pbCopy_MouseClick;
			m_pbCopy.MouseDown += M_pbCopy_MouseDown;
			m_pbCopy.MouseUp += M_pbCopy_MouseUp;
			m_pbCopy.MouseLeave += M_pbCopy_MouseLeave;
			m_pbCopy.MouseHover += M_pbCopy_MouseHover;
			m_pbExport.Image = Resources.Export;
			m_pbExport.Size = new Size(15, 15);
			m_pbExport.BackColor = ColorTranslator.FromHtml("#212A39");
			m_lnklblViewInFolder.Text = "Show in folder";
			m_lnklblViewInFolder.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 14f, GraphicsUnit.Pixel);
			// Makes the whole text the clickable link.
			m_lnklblViewInFolder.LinkArea = new LinkArea(0, m_lnklblViewInFolder.Text.Length);
			m_lnklblViewInFolder.LinkColor = ColorTranslator.FromHtml("#00B3E3");
			m_lnklblViewInFolder.ActiveLinkColor = ColorTranslator.FromHtml("#0589C9");
			m_lnklblViewInFolder.MouseClick += M_lnklblViewInFolder_MouseClick;
			m_lnklblViewInFolder.MouseHover += M_lnklblViewInFolder_MouseHover;
			m_lnklblViewInFolder.MouseLeave += M_lnklblViewInFolder_MouseLeave;
			// Provisional size and place; initPnl and initScroll set both again.
			m_pbScrollbar.Size = new Size(6, 104);
			m_pbScrollbar.Location = new Point(this.Width - 10 - 6, 64);
			m_pbScrollbar.BringToFront();
			m_pbScrollbar.Name = "m_pbScrollbar";
			m_pbScrollbar.Image = Resources.ScrollBar;
			m_pbScrollbar.BackColor = ColorTranslator.FromHtml("#2A3649");
			m_pbScrollbar.BringToFront();
			m_pbScrollbar.SizeMode = PictureBoxSizeMode.Zoom;
			m_pbScrollbar.MouseDown += M_pbScrollbar_MouseDown;
			m_pbScrollbar.MouseMove += M_pbScrollbar_MouseMove;
			m_pbScrollbar.MouseUp += M_pbScrollbar_MouseUp;
			// These four controls are children of the form, not of m_CtrlBase, so OnResize and the
			// scroll code place them in form coordinates.
			this.Controls.Add(m_lnklblViewInFolder);
			this.Controls.Add(m_pbExport);
			this.Controls.Add(m_pnlCopied);
			this.Controls.Add(m_pbScrollbar);
			// The size is set before the region call below because that call reads Width and
			// Height.
			this.Size = new Size(632, 680);
			this.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, this.Width, this.Height, 5, 5));
			// Reading Handle creates the window handle if it does not exist yet. DefWndProc
			// answers ConstDef.nIdMsgUserDef messages sent to this handle.
			Program.m_ctrl.m_handleCalibPg = this.Handle;
			// Sets a 568×492 viewport.
			initPnl(568, 492);
			initScroll();
			// Wheel events over the content panel scroll it.
			m_pnlExact.MouseWheel += M_pnlExact_MouseWheel;
			SendToBack();
		}

		private void M_lnklblViewInFolder_MouseLeave(object sender, EventArgs e)
		{
			m_lnklblViewInFolder.LinkColor = ColorTranslator.FromHtml("#00B3E3");
		}

		/// <summary>
		/// Lighter link colour while the cursor is over the link.
		/// </summary>
		private void M_lnklblViewInFolder_MouseHover(object sender, EventArgs e)
		{
			m_lnklblViewInFolder.LinkColor = ColorTranslator.FromHtml("#33C2E9");
		}

		/// <summary>
		/// Opens the result folder (Program.m_ctrl.m_sSavePath and m_sSaveCalibResult joined with a
		/// backslash) in the shell, but only when that directory exists. A missing folder changes
		/// only the link colour.
		/// </summary>
		private void M_lnklblViewInFolder_MouseClick(object sender, MouseEventArgs e)
		{
			string t = Program.m_ctrl.m_sSavePath + "\\" + Program.m_ctrl.m_sSaveCalibResult;
			if (Directory.Exists(t))
			{
				// Where no shell opens the folder (Mono), that is logged instead of ending the program.
				try { System.Diagnostics.Process.Start(t); }
				catch (Exception ex) { Program.m_ctrl.FormatLine("M_lnklblViewInFolder_MouseClick", ex.ToString()); }
			}
			// Shows the active colour after a click.
			m_lnklblViewInFolder.LinkColor = ColorTranslator.FromHtml("#0589C9");
		}

		/// <summary>
		/// Hovering the copy icon keeps the selected label and the icon in the hover colour. The
		/// icon becomes visible only through a label hover, which sets m_objSelected first.
		/// </summary>
		private void M_pbCopy_MouseHover(object sender, EventArgs e)
		{
			m_enLblStatus = EnComponetStatus.Hover;
			Invalidate();
			Label label = (Label)m_objSelected;
			label.BackColor = ColorTranslator.FromHtml(m_sRhColorHover);
			m_pbCopy.BackColor = ColorTranslator.FromHtml(m_sRhColorHover);
		}

		/// <summary>
		/// Leaving the icon returns the label and the icon to the normal background; the timer
		/// separately ends the hover once the cursor is far enough away.
		/// </summary>
		private void M_pbCopy_MouseLeave(object sender, EventArgs e)
		{
			m_enLblStatus = EnComponetStatus.Norm;
			Invalidate();
			Label label = (Label)m_objSelected;
			label.BackColor = ColorTranslator.FromHtml(m_sColorBackground);
			m_pbCopy.BackColor = ColorTranslator.FromHtml(m_sColorBackground);
		}

		/// <summary>
		/// Releasing the button goes back to the hover look, since the cursor is still over the
		/// control.
		/// </summary>
		private void M_pbCopy_MouseUp(object sender, MouseEventArgs e)
		{
			m_enLblStatus = EnComponetStatus.Hover;
			Invalidate();
			Label label = (Label)m_objSelected;
			label.BackColor = ColorTranslator.FromHtml(m_sRhColorHover);
			m_pbCopy.BackColor = ColorTranslator.FromHtml(m_sRhColorHover);
		}

		/// <summary>
		/// Also wired to every value label, so pressing a value darkens it; pressing the copy icon
		/// darkens m_objSelected, the label from the last hover.
		/// </summary>
		private void M_pbCopy_MouseDown(object sender, MouseEventArgs e)
		{
			if (sender is Label)
				m_objSelected = sender;
			// Invalidate only queues a repaint, so the paint sees the Press state and the
			// selection set here.
			m_enLblStatus = EnComponetStatus.Press;
			Invalidate();
			Label label = (Label)m_objSelected;
			label.BackColor = ColorTranslator.FromHtml(m_sColorSelected);
			m_pbCopy.BackColor = ColorTranslator.FromHtml(m_sColorSelected);
		}

		/// <summary>
		/// Runs once when the form loads. It fills the value labels, hides the copy icon and wires
		/// each value label's mouse events. Rotation and translation take up to three entries each,
		/// focal length and image centre two, distortion five, field of view two and the millimetre
		/// focal length one.
		/// </summary>
		private void pgCalibResult_Load(object sender, EventArgs e)
		{
			// An exception from any list stops the filling where it happened and is swallowed.
			// Labels not yet reached keep their designer text: empty, or "0" for the two
			// field-of-view values.
			try
			{
				for (int i = 0; i < Program.m_ctrl.m_lsRot_Cam_Tc_Euler_list_showResult.Count; i++)
				{
					switch (i)
					{
					case 0:
						// f15 gives 15 fixed decimals in the current culture, so 1.5 becomes
						// 1.500000000000000.
						m_lblValRX.Text = Program.m_ctrl.m_lsRot_Cam_Tc_Euler_list_showResult[0].ToString("f15");
						continue;
					case 1:
						m_lblValRY.Text = Program.m_ctrl.m_lsRot_Cam_Tc_Euler_list_showResult[1].ToString("f15");
						continue;
					case 2:
						m_lblValRZ.Text = Program.m_ctrl.m_lsRot_Cam_Tc_Euler_list_showResult[2].ToString("f15");
						continue;
					}
					// Reached only for an index past the last case, which ends the loop, so
					// entries beyond the third are ignored.
					break;
				}
				for (int j = 0; j < Program.m_ctrl.m_lsTrans_Cam_Tc_list_showResult.Count; j++)
				{
					switch (j)
					{
					case 0:
						m_lblValX.Text = Program.m_ctrl.m_lsTrans_Cam_Tc_list_showResult[0].ToString("f15");
						continue;
					case 1:
						m_lblValY.Text = Program.m_ctrl.m_lsTrans_Cam_Tc_list_showResult[1].ToString("f15");
						continue;
					case 2:
						m_lblValZ.Text = Program.m_ctrl.m_lsTrans_Cam_Tc_list_showResult[2].ToString("f15");
						continue;
					}
					break;
				}
				for (int k = 0; k < Program.m_ctrl.m_lsNorm_Fxy.Count; k++)
				{
					switch (k)
					{
					case 0:
						m_lblValFx.Text = Program.m_ctrl.m_lsNorm_Fxy[0].ToString("f15");
						continue;
					case 1:
						m_lblValFy.Text = Program.m_ctrl.m_lsNorm_Fxy[1].ToString("f15");
						continue;
					}
					break;
				}
				// Only the first entry is used, with two decimals: 35.456 becomes 35.46.
				for (int l = 0; l < Program.m_ctrl.m_lsF_mm.Count; l++)
				{
					if (l == 0)
					{
						m_lblValFmm.Text = Program.m_ctrl.m_lsF_mm[0].ToString("f2");
					}
				}
				for (int m = 0; m < Program.m_ctrl.m_lsNorm_Cxy.Count; m++)
				{
					switch (m)
					{
					case 0:
						m_lblValCx.Text = Program.m_ctrl.m_lsNorm_Cxy[0].ToString("f15");
						continue;
					case 1:
						m_lblValCy.Text = Program.m_ctrl.m_lsNorm_Cxy[1].ToString("f15");
						continue;
					}
					break;
				}
				// Takes at most five entries in list order k1, k2, p1, p2, k3; on screen, k1 to k3
				// form the left column and p1 and p2 the right.
				for (int n = 0; n < Program.m_ctrl.m_lsDistort.Count; n++)
				{
					switch (n)
					{
					case 0:
						m_lblValK1.Text = Program.m_ctrl.m_lsDistort[0].ToString("f15");
						continue;
					case 1:
						m_lblValK2.Text = Program.m_ctrl.m_lsDistort[1].ToString("f15");
						continue;
					case 2:
						m_lblValP1.Text = Program.m_ctrl.m_lsDistort[2].ToString("f15");
						continue;
					case 3:
						m_lblValP2.Text = Program.m_ctrl.m_lsDistort[3].ToString("f15");
						continue;
					case 4:
						m_lblValK3.Text = Program.m_ctrl.m_lsDistort[4].ToString("f15");
						continue;
					}
					break;
				}
				// Here break leaves only the switch, so the loop walks every entry but fills only
				// the first two, with seven decimals: 62.5 becomes 62.5000000.
				for (int i2 = 0; i2 < Program.m_ctrl.m_lsFovHV.Count; i2++)
				{
					switch (i2)
					{
					case 0:
						m_lblValFovH.Text = Program.m_ctrl.m_lsFovHV[0].ToString("f7");
						break;
					case 1:
						m_lblValFovV.Text = Program.m_ctrl.m_lsFovHV[1].ToString("f7");
						break;
					}
				}
			}
			catch
			{
			}
			// The copy icon stays hidden until a value label is hovered.
			ControlCopyImg(bShow: false);
			// Each value label gets its own hover handler, the shared leave handler, and the copy
			// icon's click, down and up handlers, so a label works as its own copy button.
			m_lblValRX.MouseHover += M_lblValRX_MouseHover;
			m_lblValRX.MouseLeave += M_lblMouseLeave;
			m_lblValRX.MouseClick += M_pbCopy_MouseClick;
			m_lblValRX.MouseDown += M_pbCopy_MouseDown;
			m_lblValRX.MouseUp += M_pbCopy_MouseUp;
			m_lblValRY.MouseHover += M_lblValRY_MouseHover;
			m_lblValRY.MouseLeave += M_lblMouseLeave;
			m_lblValRY.MouseClick += M_pbCopy_MouseClick;
			m_lblValRY.MouseDown += M_pbCopy_MouseDown;
			m_lblValRY.MouseUp += M_pbCopy_MouseUp;
			m_lblValRZ.MouseHover += M_lblValRZ_MouseHover;
			m_lblValRZ.MouseLeave += M_lblMouseLeave;
			m_lblValRZ.MouseClick += M_pbCopy_MouseClick;
			m_lblValRZ.MouseDown += M_pbCopy_MouseDown;
			m_lblValRZ.MouseUp += M_pbCopy_MouseUp;
			m_lblValX.MouseHover += M_lblValX_MouseHover;
			m_lblValX.MouseLeave += M_lblMouseLeave;
			m_lblValX.MouseClick += M_pbCopy_MouseClick;
			m_lblValX.MouseDown += M_pbCopy_MouseDown;
			m_lblValX.MouseUp += M_pbCopy_MouseUp;
			m_lblValY.MouseHover += M_lblValY_MouseHover;
			m_lblValY.MouseLeave += M_lblMouseLeave;
			m_lblValY.MouseClick += M_pbCopy_MouseClick;
			m_lblValY.MouseDown += M_pbCopy_MouseDown;
			m_lblValY.MouseUp += M_pbCopy_MouseUp;
			m_lblValZ.MouseHover += M_lblValZ_MouseHover;
			m_lblValZ.MouseLeave += M_lblMouseLeave;
			m_lblValZ.MouseClick += M_pbCopy_MouseClick;
			m_lblValZ.MouseDown += M_pbCopy_MouseDown;
			m_lblValZ.MouseUp += M_pbCopy_MouseUp;
			m_lblValFx.MouseHover += M_lblValFx_MouseHover;
			m_lblValFx.MouseLeave += M_lblMouseLeave;
			m_lblValFx.MouseClick += M_pbCopy_MouseClick;
			m_lblValFx.MouseDown += M_pbCopy_MouseDown;
			m_lblValFx.MouseUp += M_pbCopy_MouseUp;
			m_lblValFy.MouseHover += M_lblValFy_MouseHover;
			m_lblValFy.MouseLeave += M_lblMouseLeave;
			m_lblValFy.MouseClick += M_pbCopy_MouseClick;
			m_lblValFy.MouseDown += M_pbCopy_MouseDown;
			m_lblValFy.MouseUp += M_pbCopy_MouseUp;
			m_lblValFmm.MouseHover += M_lblValFmm_MouseHover;
			m_lblValFmm.MouseLeave += M_lblMouseLeave;
			m_lblValFmm.MouseClick += M_pbCopy_MouseClick;
			m_lblValFmm.MouseDown += M_pbCopy_MouseDown;
			m_lblValFmm.MouseUp += M_pbCopy_MouseUp;
			m_lblValCx.MouseHover += M_lblValCx_MouseHover;
			m_lblValCx.MouseLeave += M_lblMouseLeave;
			m_lblValCx.MouseClick += M_pbCopy_MouseClick;
			m_lblValCx.MouseDown += M_pbCopy_MouseDown;
			m_lblValCx.MouseUp += M_pbCopy_MouseUp;
			m_lblValCy.MouseHover += M_lblValCy_MouseHover;
			m_lblValCy.MouseLeave += M_lblMouseLeave;
			m_lblValCy.MouseClick += M_pbCopy_MouseClick;
			m_lblValCy.MouseDown += M_pbCopy_MouseDown;
			m_lblValCy.MouseUp += M_pbCopy_MouseUp;
			m_lblValK1.MouseHover += M_lblValK1_MouseHover;
			m_lblValK1.MouseLeave += M_lblMouseLeave;
			m_lblValK1.MouseClick += M_pbCopy_MouseClick;
			m_lblValK1.MouseDown += M_pbCopy_MouseDown;
			m_lblValK1.MouseUp += M_pbCopy_MouseUp;
			m_lblValK2.MouseHover += M_lblValK2_MouseHover;
			m_lblValK2.MouseLeave += M_lblMouseLeave;
			m_lblValK2.MouseClick += M_pbCopy_MouseClick;
			m_lblValK2.MouseDown += M_pbCopy_MouseDown;
			m_lblValK2.MouseUp += M_pbCopy_MouseUp;
			m_lblValK3.MouseHover += M_lblValK3_MouseHover;
			m_lblValK3.MouseLeave += M_lblMouseLeave;
			m_lblValK3.MouseClick += M_pbCopy_MouseClick;
			m_lblValK3.MouseDown += M_pbCopy_MouseDown;
			m_lblValK3.MouseUp += M_pbCopy_MouseUp;
			m_lblValP1.MouseHover += M_lblValP1_MouseHover;
			m_lblValP1.MouseLeave += M_lblMouseLeave;
			m_lblValP1.MouseClick += M_pbCopy_MouseClick;
			m_lblValP1.MouseDown += M_pbCopy_MouseDown;
			m_lblValP1.MouseUp += M_pbCopy_MouseUp;
			m_lblValP2.MouseHover += M_lblValP2_MouseHover;
			m_lblValP2.MouseLeave += M_lblMouseLeave;
			m_lblValP2.MouseClick += M_pbCopy_MouseClick;
			m_lblValP2.MouseDown += M_pbCopy_MouseDown;
			m_lblValP2.MouseUp += M_pbCopy_MouseUp;
			m_lblValFovH.MouseHover += M_lblValFovH_MouseHover;
			m_lblValFovH.MouseLeave += M_lblMouseLeave;
			m_lblValFovH.MouseClick += M_pbCopy_MouseClick;
			m_lblValFovH.MouseDown += M_pbCopy_MouseDown;
			m_lblValFovH.MouseUp += M_pbCopy_MouseUp;
			m_lblValFovV.MouseHover += M_lblValFovV_MouseHover;
			m_lblValFovV.MouseLeave += M_lblMouseLeave;
			m_lblValFovV.MouseClick += M_pbCopy_MouseClick;
			m_lblValFovV.MouseDown += M_pbCopy_MouseDown;
			m_lblValFovV.MouseUp += M_pbCopy_MouseUp;
		}

		/// <summary>
		/// Highlights m_lblValFmm and places the copy icon at its right edge; the other value-label
		/// hover handlers repeat these steps for their own label.
		/// </summary>
		private void M_lblValFmm_MouseHover(object sender, EventArgs e)
		{
			m_enLblStatus = EnComponetStatus.Hover;
			// Invalidate queues a repaint; by the time OnPaint runs, the assignments below have
			// set the selection and state it draws from.
			Invalidate();
			// Clears any earlier highlight so only one label is coloured.
			resetTextBoxColor();
			// Records the label's position in m_pnlExact for the timer's distance test.
			Point location = m_ptHover = new Point(m_lblValFmm.Location.X, m_lblValFmm.Location.Y);
			// The icon's left edge meets the label's right edge; ControlCopyImg lifts it by 4
			// pixels.
			ControlCopyImg(bShow: true, m_lblValFmm.Location.X + m_lblValFmm.Width, m_lblValFmm.Location.Y);
			// Copy icon clicks copy this text.
			m_sCopyData = m_lblValFmm.Text;
			m_lblValFmm.BackColor = ColorTranslator.FromHtml(m_sRhColorHover);
			m_bHover = true;
			m_objSelected = sender;
			m_pbCopy.BackColor = ColorTranslator.FromHtml(m_sRhColorHover);
		}

		/// <summary>
		/// Every 100 ms it ends a hover once the cursor strays and hides the copied popup after one
		/// second. Nothing happens before the first hover or press, since m_objSelected is still
		/// null.
		/// </summary>
		private void M_tmrStatus_Tick(object sender, EventArgs e)
		{
			if (m_objSelected == null)
			{
				return;
			}
			int top = Top;
			int left = Left;
			// Rebuilds the hovered label's centre on screen from the form's Left/Top, m_CtrlBase's
			// location, m_pnlExact's Y (the scroll offset) and half of m_lblValRX's size, which is
			// used for every label. The hover ends more than 80 pixels away horizontally or 20
			// vertically. Example: Left 100, m_CtrlBase X 32, m_ptHover X 50 and a 150-wide
			// m_lblValRX give a centre of 100 + 32 + 50 + 75 = 257, so a cursor at X 340 is 83
			// away and ends the hover.
			if (m_bHover && (Math.Abs(Cursor.Position.X - left - (m_ptHover.X + m_lblValRX.Width / 2) - m_CtrlBase.Location.X) > 80 || Math.Abs(Cursor.Position.Y - top - (m_ptHover.Y + m_lblValRX.Height / 2) - m_CtrlBase.Location.Y - m_pnlExact.Location.Y) > 20))
			{
				resetTextBoxColor();
				m_bHover = false;
				ControlCopyImg(bShow: false);
			}
			// Checked on every tick, hover or not, so the popup stays at least one second, up to
			// the next tick after that.
			if (m_bShowCopied && (DateTime.Now - m_dtShowCopied).TotalSeconds >= 1.0)
			{
				m_pnlCopied.Visible = false;
				m_bShowCopied = false;
			}
		}

		/// <summary>
		/// Puts every value label back on the normal background. Hover handlers call it before
		/// colouring one label, and the timer calls it when a hover ends.
		/// </summary>
		private void resetTextBoxColor()
		{
			m_lblValX.BackColor = ColorTranslator.FromHtml(m_sColorBackground);
			m_lblValY.BackColor = ColorTranslator.FromHtml(m_sColorBackground);
			m_lblValZ.BackColor = ColorTranslator.FromHtml(m_sColorBackground);
			m_lblValRX.BackColor = ColorTranslator.FromHtml(m_sColorBackground);
			m_lblValRY.BackColor = ColorTranslator.FromHtml(m_sColorBackground);
			m_lblValRZ.BackColor = ColorTranslator.FromHtml(m_sColorBackground);
			m_lblValFx.BackColor = ColorTranslator.FromHtml(m_sColorBackground);
			m_lblValFy.BackColor = ColorTranslator.FromHtml(m_sColorBackground);
			m_lblValFmm.BackColor = ColorTranslator.FromHtml(m_sColorBackground);
			m_lblValCx.BackColor = ColorTranslator.FromHtml(m_sColorBackground);
			m_lblValCy.BackColor = ColorTranslator.FromHtml(m_sColorBackground);
			m_lblValK1.BackColor = ColorTranslator.FromHtml(m_sColorBackground);
			m_lblValK2.BackColor = ColorTranslator.FromHtml(m_sColorBackground);
			m_lblValK3.BackColor = ColorTranslator.FromHtml(m_sColorBackground);
			m_lblValP1.BackColor = ColorTranslator.FromHtml(m_sColorBackground);
			m_lblValP2.BackColor = ColorTranslator.FromHtml(m_sColorBackground);
			m_lblValFovH.BackColor = ColorTranslator.FromHtml(m_sColorBackground);
			m_lblValFovV.BackColor = ColorTranslator.FromHtml(m_sColorBackground);
		}

		/// <summary>
		/// Shows or hides the copy icon; nX and nY are m_pnlExact coordinates. When shown, the icon
		/// is raised above the labels, made as wide as m_lblValCx is tall and 4 pixels taller, and
		/// placed at (nX, nY − 4), so it overhangs the label's top by those 4 pixels. Hiding also
		/// sends it to the back.
		/// </summary>
		private void ControlCopyImg(bool bShow, int nX = 0, int nY = 0)
		{
			m_pbCopy.Visible = bShow;
			if (bShow)
			{
				m_pbCopy.BringToFront();
				m_pbCopy.Size = new Size(m_lblValCx.Height, m_lblValCx.Height + 4);
				m_pbCopy.Location = new Point(nX, nY - 4);
			}
			else
			{
				m_pbCopy.SendToBack();
			}
		}

		/// <summary>
		/// Thread body started by M_pbCopy_MouseClick. It reads m_sCopyData when it runs, not when
		/// the click happened. Clipboard access needs an STA thread, and failures are only logged.
		/// </summary>
		private void copyPaste()
		{
			try
			{
				Clipboard.SetData(DataFormats.Text, m_sCopyData);
			}
			catch (Exception ex)
			{
				Program.m_ctrl.FormatLine("copyPaste", ex.StackTrace + ", " + ex.ToString());
			}
		}

		/// <summary>
		/// Copies on a click on a value label or on the copy icon. A label's click replaces
		/// m_sCopyData with its text; an icon click uses the text stored by the last hover.
		/// </summary>
		private void M_pbCopy_MouseClick(object sender, MouseEventArgs e)
		{
			Label lblSender = sender as Label;
			if (lblSender != null)
				m_sCopyData = lblSender.Text;

			try
			{
				// The apartment state has to be set before Start; the click handler does not wait
				// for the copy to finish.
				Thread thread = new Thread(copyPaste);
				thread.ApartmentState = ApartmentState.STA;
				thread.Start();
				// The popup goes above the cursor when m_CtrlBase.Location.Y + m_CtrlBase.Height
				// minus the cursor's screen Y is under 10, and below it otherwise.
				if (m_CtrlBase.Location.Y + m_CtrlBase.Height - Cursor.Position.Y < 10)
				{
					// Form coordinates: the screen position minus Left/Top, shifted left by half
					// of the 145-pixel label plus 4. Example: cursor X 500 and Left 100 give 500 −
					// 100 − 72 + 4 = 332.
					m_pnlCopied.Location = new Point(Cursor.Position.X - Left - m_lblCopied.Width / 2 + 4, Cursor.Position.Y - Top - base.Cursor.Size.Height - 12);
				}
				else
				{
					m_pnlCopied.Location = new Point(Cursor.Position.X - Left - m_lblCopied.Width / 2 + 4, Cursor.Position.Y - Top + base.Cursor.Size.Height / 2 + 4);
				}
				m_pnlCopied.BringToFront();
				m_pnlCopied.Visible = true;
				// The timer hides the popup once a second has passed since m_dtShowCopied.
				m_bShowCopied = true;
				m_dtShowCopied = DateTime.Now;
			}
			catch (Exception ex)
			{
				Program.m_ctrl.FormatLine("M_pbCopy_MouseClick", ex.StackTrace + ", " + ex.ToString());
			}
		}

		/// <summary>
		/// Same steps as M_lblValFmm_MouseHover, for m_lblValX.
		/// </summary>
		private void M_lblValX_MouseHover(object sender, EventArgs e)
		{
			m_enLblStatus = EnComponetStatus.Hover;
			Invalidate();
			resetTextBoxColor();
			Point location = m_ptHover = new Point(m_lblValX.Location.X, m_lblValX.Location.Y);
			ControlCopyImg(bShow: true, m_lblValX.Location.X + m_lblValX.Width, m_lblValX.Location.Y);
			m_sCopyData = m_lblValX.Text;
			m_lblValX.BackColor = ColorTranslator.FromHtml(m_sRhColorHover);
			m_bHover = true;
			m_objSelected = sender;
			m_pbCopy.BackColor = ColorTranslator.FromHtml(m_sRhColorHover);
		}

		/// <summary>
		/// Same steps as M_lblValFmm_MouseHover, for m_lblValY.
		/// </summary>
		private void M_lblValY_MouseHover(object sender, EventArgs e)
		{
			m_enLblStatus = EnComponetStatus.Hover;
			Invalidate();
			resetTextBoxColor();
			Point location = m_ptHover = new Point(m_lblValY.Location.X, m_lblValY.Location.Y);
			ControlCopyImg(bShow: true, m_lblValY.Location.X + m_lblValY.Width, m_lblValY.Location.Y);
			m_sCopyData = m_lblValY.Text;
			m_lblValY.BackColor = ColorTranslator.FromHtml(m_sRhColorHover);
			m_bHover = true;
			m_objSelected = sender;
			m_pbCopy.BackColor = ColorTranslator.FromHtml(m_sRhColorHover);
		}

		/// <summary>
		/// Same steps as M_lblValFmm_MouseHover, for m_lblValZ.
		/// </summary>
		private void M_lblValZ_MouseHover(object sender, EventArgs e)
		{
			m_enLblStatus = EnComponetStatus.Hover;
			Invalidate();
			resetTextBoxColor();
			Point location = m_ptHover = new Point(m_lblValZ.Location.X, m_lblValZ.Location.Y);
			ControlCopyImg(bShow: true, m_lblValZ.Location.X + m_lblValZ.Width, m_lblValZ.Location.Y);
			m_sCopyData = m_lblValZ.Text;
			m_lblValZ.BackColor = ColorTranslator.FromHtml(m_sRhColorHover);
			m_bHover = true;
			m_objSelected = sender;
			m_pbCopy.BackColor = ColorTranslator.FromHtml(m_sRhColorHover);
		}

		/// <summary>
		/// Same steps as M_lblValFmm_MouseHover, for m_lblValRX.
		/// </summary>
		private void M_lblValRX_MouseHover(object sender, EventArgs e)
		{
			m_enLblStatus = EnComponetStatus.Hover;
			Invalidate();
			resetTextBoxColor();
			Point location = m_ptHover = new Point(m_lblValRX.Location.X, m_lblValRX.Location.Y);
			ControlCopyImg(bShow: true, m_lblValRX.Location.X + m_lblValRX.Width, m_lblValRX.Location.Y);
			m_sCopyData = m_lblValRX.Text;
			m_lblValRX.BackColor = ColorTranslator.FromHtml(m_sRhColorHover);
			m_bHover = true;
			m_objSelected = sender;
			m_pbCopy.BackColor = ColorTranslator.FromHtml(m_sRhColorHover);
		}

		/// <summary>
		/// Same steps as M_lblValFmm_MouseHover, for m_lblValRY.
		/// </summary>
		private void M_lblValRY_MouseHover(object sender, EventArgs e)
		{
			m_enLblStatus = EnComponetStatus.Hover;
			Invalidate();
			resetTextBoxColor();
			Point location = m_ptHover = new Point(m_lblValRY.Location.X, m_lblValRY.Location.Y);
			ControlCopyImg(bShow: true, m_lblValRY.Location.X + m_lblValRY.Width, m_lblValRY.Location.Y);
			m_sCopyData = m_lblValRY.Text;
			m_lblValRY.BackColor = ColorTranslator.FromHtml(m_sRhColorHover);
			m_bHover = true;
			m_objSelected = sender;
			m_pbCopy.BackColor = ColorTranslator.FromHtml(m_sRhColorHover);
		}

		/// <summary>
		/// Same steps as M_lblValFmm_MouseHover, for m_lblValRZ.
		/// </summary>
		private void M_lblValRZ_MouseHover(object sender, EventArgs e)
		{
			m_enLblStatus = EnComponetStatus.Hover;
			Invalidate();
			resetTextBoxColor();
			Point location = m_ptHover = new Point(m_lblValRZ.Location.X, m_lblValRZ.Location.Y);
			ControlCopyImg(bShow: true, m_lblValRZ.Location.X + m_lblValRZ.Width, m_lblValRZ.Location.Y);
			m_sCopyData = m_lblValRZ.Text;
			m_lblValRZ.BackColor = ColorTranslator.FromHtml(m_sRhColorHover);
			m_bHover = true;
			m_objSelected = sender;
			m_pbCopy.BackColor = ColorTranslator.FromHtml(m_sRhColorHover);
		}

		/// <summary>
		/// Same steps as M_lblValFmm_MouseHover, for m_lblValFx.
		/// </summary>
		private void M_lblValFx_MouseHover(object sender, EventArgs e)
		{
			m_enLblStatus = EnComponetStatus.Hover;
			Invalidate();
			resetTextBoxColor();
			Point location = m_ptHover = new Point(m_lblValFx.Location.X, m_lblValFx.Location.Y);
			ControlCopyImg(bShow: true, m_lblValFx.Location.X + m_lblValFx.Width, m_lblValFx.Location.Y);
			m_sCopyData = m_lblValFx.Text;
			m_lblValFx.BackColor = ColorTranslator.FromHtml(m_sRhColorHover);
			m_bHover = true;
			m_objSelected = sender;
			m_pbCopy.BackColor = ColorTranslator.FromHtml(m_sRhColorHover);
		}

		/// <summary>
		/// Same steps as M_lblValFmm_MouseHover, for m_lblValFy.
		/// </summary>
		private void M_lblValFy_MouseHover(object sender, EventArgs e)
		{
			m_enLblStatus = EnComponetStatus.Hover;
			Invalidate();
			resetTextBoxColor();
			Point location = m_ptHover = new Point(m_lblValFy.Location.X, m_lblValFy.Location.Y);
			ControlCopyImg(bShow: true, m_lblValFy.Location.X + m_lblValFy.Width, m_lblValFy.Location.Y);
			m_sCopyData = m_lblValFy.Text;
			m_lblValFy.BackColor = ColorTranslator.FromHtml(m_sRhColorHover);
			m_bHover = true;
			m_objSelected = sender;
			m_pbCopy.BackColor = ColorTranslator.FromHtml(m_sRhColorHover);
		}

		/// <summary>
		/// Same steps as M_lblValFmm_MouseHover, for m_lblValCx.
		/// </summary>
		private void M_lblValCx_MouseHover(object sender, EventArgs e)
		{
			m_enLblStatus = EnComponetStatus.Hover;
			Invalidate();
			resetTextBoxColor();
			Point location = m_ptHover = new Point(m_lblValCx.Location.X, m_lblValCx.Location.Y);
			ControlCopyImg(bShow: true, m_lblValCx.Location.X + m_lblValCx.Width, m_lblValCx.Location.Y);
			m_sCopyData = m_lblValCx.Text;
			m_lblValCx.BackColor = ColorTranslator.FromHtml(m_sRhColorHover);
			m_bHover = true;
			m_objSelected = sender;
			m_pbCopy.BackColor = ColorTranslator.FromHtml(m_sRhColorHover);
		}

		/// <summary>
		/// Same steps as M_lblValFmm_MouseHover, for m_lblValCy.
		/// </summary>
		private void M_lblValCy_MouseHover(object sender, EventArgs e)
		{
			m_enLblStatus = EnComponetStatus.Hover;
			Invalidate();
			resetTextBoxColor();
			Point location = m_ptHover = new Point(m_lblValCy.Location.X, m_lblValCy.Location.Y);
			ControlCopyImg(bShow: true, m_lblValCy.Location.X + m_lblValCy.Width, m_lblValCy.Location.Y);
			m_sCopyData = m_lblValCy.Text;
			m_lblValCy.BackColor = ColorTranslator.FromHtml(m_sRhColorHover);
			m_bHover = true;
			m_objSelected = sender;
			m_pbCopy.BackColor = ColorTranslator.FromHtml(m_sRhColorHover);
		}

		/// <summary>
		/// Same steps as M_lblValFmm_MouseHover, for m_lblValK1.
		/// </summary>
		private void M_lblValK1_MouseHover(object sender, EventArgs e)
		{
			m_enLblStatus = EnComponetStatus.Hover;
			Invalidate();
			resetTextBoxColor();
			Point location = m_ptHover = new Point(m_lblValK1.Location.X, m_lblValK1.Location.Y);
			ControlCopyImg(bShow: true, m_lblValK1.Location.X + m_lblValK1.Width, m_lblValK1.Location.Y);
			m_sCopyData = m_lblValK1.Text;
			m_lblValK1.BackColor = ColorTranslator.FromHtml(m_sRhColorHover);
			m_bHover = true;
			m_objSelected = sender;
			m_pbCopy.BackColor = ColorTranslator.FromHtml(m_sRhColorHover);
		}

		/// <summary>
		/// Same steps as M_lblValFmm_MouseHover, for m_lblValK2.
		/// </summary>
		private void M_lblValK2_MouseHover(object sender, EventArgs e)
		{
			m_enLblStatus = EnComponetStatus.Hover;
			Invalidate();
			resetTextBoxColor();
			Point location = m_ptHover = new Point(m_lblValK2.Location.X, m_lblValK2.Location.Y);
			ControlCopyImg(bShow: true, m_lblValK2.Location.X + m_lblValK2.Width, m_lblValK2.Location.Y);
			m_sCopyData = m_lblValK2.Text;
			m_lblValK2.BackColor = ColorTranslator.FromHtml(m_sRhColorHover);
			m_bHover = true;
			m_objSelected = sender;
			m_pbCopy.BackColor = ColorTranslator.FromHtml(m_sRhColorHover);
		}

		/// <summary>
		/// Same steps as M_lblValFmm_MouseHover, for m_lblValK3.
		/// </summary>
		private void M_lblValK3_MouseHover(object sender, EventArgs e)
		{
			m_enLblStatus = EnComponetStatus.Hover;
			Invalidate();
			resetTextBoxColor();
			Point location = m_ptHover = new Point(m_lblValK3.Location.X, m_lblValK3.Location.Y);
			ControlCopyImg(bShow: true, m_lblValK3.Location.X + m_lblValK3.Width, m_lblValK3.Location.Y);
			m_sCopyData = m_lblValK3.Text;
			m_lblValK3.BackColor = ColorTranslator.FromHtml(m_sRhColorHover);
			m_bHover = true;
			m_objSelected = sender;
			m_pbCopy.BackColor = ColorTranslator.FromHtml(m_sRhColorHover);
		}

		/// <summary>
		/// Same steps as M_lblValFmm_MouseHover, for m_lblValP1.
		/// </summary>
		private void M_lblValP1_MouseHover(object sender, EventArgs e)
		{
			m_enLblStatus = EnComponetStatus.Hover;
			Invalidate();
			resetTextBoxColor();
			Point location = m_ptHover = new Point(m_lblValP1.Location.X, m_lblValP1.Location.Y);
			ControlCopyImg(bShow: true, m_lblValP1.Location.X + m_lblValP1.Width, m_lblValP1.Location.Y);
			m_sCopyData = m_lblValP1.Text;
			m_lblValP1.BackColor = ColorTranslator.FromHtml(m_sRhColorHover);
			m_bHover = true;
			m_objSelected = sender;
			m_pbCopy.BackColor = ColorTranslator.FromHtml(m_sRhColorHover);
		}

		/// <summary>
		/// Same steps as M_lblValFmm_MouseHover, for m_lblValP2.
		/// </summary>
		private void M_lblValP2_MouseHover(object sender, EventArgs e)
		{
			m_enLblStatus = EnComponetStatus.Hover;
			Invalidate();
			resetTextBoxColor();
			Point location = m_ptHover = new Point(m_lblValP2.Location.X, m_lblValP2.Location.Y);
			ControlCopyImg(bShow: true, m_lblValP2.Location.X + m_lblValP2.Width, m_lblValP2.Location.Y);
			m_sCopyData = m_lblValP2.Text;
			m_lblValP2.BackColor = ColorTranslator.FromHtml(m_sRhColorHover);
			m_bHover = true;
			m_objSelected = sender;
			m_pbCopy.BackColor = ColorTranslator.FromHtml(m_sRhColorHover);
		}

		/// <summary>
		/// Same steps as M_lblValFmm_MouseHover, for m_lblValFovH.
		/// </summary>
		private void M_lblValFovH_MouseHover(object sender, EventArgs e)
		{
			m_enLblStatus = EnComponetStatus.Hover;
			Invalidate();
			resetTextBoxColor();
			Point location = m_ptHover = new Point(m_lblValFovH.Location.X, m_lblValFovH.Location.Y);
			ControlCopyImg(bShow: true, m_lblValFovH.Location.X + m_lblValFovH.Width, m_lblValFovH.Location.Y);
			m_sCopyData = m_lblValFovH.Text;
			m_lblValFovH.BackColor = ColorTranslator.FromHtml(m_sRhColorHover);
			m_bHover = true;
			m_objSelected = sender;
			m_pbCopy.BackColor = ColorTranslator.FromHtml(m_sRhColorHover);
		}

		/// <summary>
		/// Same steps as M_lblValFmm_MouseHover, for m_lblValFovV.
		/// </summary>
		private void M_lblValFovV_MouseHover(object sender, EventArgs e)
		{
			m_enLblStatus = EnComponetStatus.Hover;
			Invalidate();
			resetTextBoxColor();
			Point location = m_ptHover = new Point(m_lblValFovV.Location.X, m_lblValFovV.Location.Y);
			ControlCopyImg(bShow: true, m_lblValFovV.Location.X + m_lblValFovV.Width, m_lblValFovV.Location.Y);
			m_sCopyData = m_lblValFovV.Text;
			m_lblValFovV.BackColor = ColorTranslator.FromHtml(m_sRhColorHover);
			m_bHover = true;
			m_objSelected = sender;
			m_pbCopy.BackColor = ColorTranslator.FromHtml(m_sRhColorHover);
		}

		/// <summary>
		/// Shared leave handler: makes the label just left the selection and gives it and the icon
		/// the normal background. The copy icon stays visible and m_bHover stays set; the timer
		/// hides the icon once the cursor is far enough away.
		/// </summary>
		private void M_lblMouseLeave(object sender, EventArgs e)
		{
			m_enLblStatus = EnComponetStatus.Norm;
			Invalidate();
			m_objSelected = sender;
			Label label = (Label)m_objSelected;
			label.BackColor = ColorTranslator.FromHtml(m_sColorBackground);
			m_pbCopy.BackColor = ColorTranslator.FromHtml(m_sColorBackground);
		}

		private void m_pbClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Hover swaps in a 36×36 image that keeps the centre of the 14×14 resting icon. For Width
		/// 632 the resting box at (591, 27) has centre (598, 34); the enlarged box at (580, 16)
		/// gives 580 + 18 = 598 and 16 + 18 = 34.
		/// </summary>
		private void M_pbClose_MouseHover(object sender, EventArgs e)
		{
			int y = 16;
			int x = Width - 27 - 14 - 11;
			m_pbClose.Location = new Point(x, y);
			m_pbClose.Size = new Size(36, 36);
			m_pbClose.Image = Resources.close_highlight;
		}

		/// <summary>
		/// Same geometry as the hover state, with the pressed image.
		/// </summary>
		private void M_pbClose_MouseDown(object sender, MouseEventArgs e)
		{
			int y = 16;
			int x = Width - 27 - 14 - 11;
			m_pbClose.Location = new Point(x, y);
			m_pbClose.Size = new Size(36, 36);
			m_pbClose.Image = Resources.close_press;
		}

		/// <summary>
		/// Back to the 14×14 resting icon at the position from setPbCloseLocation.
		/// </summary>
		private void M_pbClose_MouseLeave(object sender, EventArgs e)
		{
			setPbCloseLocation();
			m_pbClose.Size = new Size(14, 14);
			m_pbClose.Image = Resources.close;
		}

		/// <summary>
		/// Resting place 27 pixels from the top, with the 14-pixel icon's right edge 27 pixels from
		/// the form's right edge.
		/// </summary>
		private void setPbCloseLocation()
		{
			int y = 27;
			int x = Width - 27 - 14;
			m_pbClose.Location = new Point(x, y);
		}

		/// <summary>
		/// Hides this form and shows the export dialog modally over a black overlay at 70% opacity
		/// covering the screen. This form is not shown again here: Cancel shows it again through the
		/// message handled in DefWndProc. Otherwise it ends its own ShowDialog, as a hidden modal
		/// form does under .NET on Windows.
		/// </summary>
		private void m_btnExportAs_Click(object sender, EventArgs e)
		{
			Hide();
			Form form = new Form();
			pgDataExport pgDataExport2 = new pgDataExport("");
			pgDataExport2.StartPosition = FormStartPosition.CenterParent;
			pgDataExport2.TopMost = true;
			form.StartPosition = FormStartPosition.Manual;
			form.FormBorderStyle = FormBorderStyle.None;
			form.Opacity = 0.7;
			form.BackColor = Color.Black;
			form.WindowState = FormWindowState.Maximized;
			form.TopMost = false;
			form.Location = base.Location;
			form.ShowInTaskbar = false;
			form.Show();
			// An owned form stays above its owner, so the dialog appears over the dark overlay.
			pgDataExport2.Owner = form;
			// Blocks until the dialog closes; the overlay is then disposed.
			pgDataExport2.ShowDialog();
			form.Dispose();
			if (!Visible)
				DialogResult = DialogResult.Cancel;
		}

		private void M_pnlTitle_MouseDown(object sender, MouseEventArgs e)
		{
			m_ptStartPoint = e.Location;
			m_bDrag = true;
		}

		/// <summary>
		/// The strip sits at the form's (0, 0) and the form has no border, so converting the event
		/// point with the form's PointToScreen gives the cursor's screen position. Example: grabbed
		/// at (40, 10) with the cursor at screen (540, 310), the form moves to (500, 300).
		/// </summary>
		private void M_pnlTitle_MouseMove(object sender, MouseEventArgs e)
		{
			if (m_bDrag)
			{
				Point point = new Point(e.X, e.Y);
				Point point2 = PointToScreen(point);
				Point location = new Point(point2.X - m_ptStartPoint.X, point2.Y - m_ptStartPoint.Y);
				base.Location = location;
			}
		}

		private void M_pnlTitle_MouseUp(object sender, MouseEventArgs e)
		{
			m_bDrag = false;
		}

		/// <summary>
		/// Lays out every control whenever the form's size changes. Header items are centred on
		/// Width, m_CtrlBase sits 16 pixels under the heading at x 32, and the export icon, link
		/// and Export button stack downward from 89 pixels above the bottom. Inside m_pnlExact each
		/// value label follows its caption by 12 pixels. Sections run Focal Length, FoV, Distortion
		/// and Image Center, then translation beside rotation, separated by dividers.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			// The icon and the heading both sit 2 pixels below the title strip, centred.
			int y = m_pnlTitle.Height + 2;
			int x = Width / 2 - m_pbGreen.Width / 2;
			m_pbGreen.Location = new Point(x, y);
			y = m_pnlTitle.Height + 2;
			x = Width / 2 - m_lblCalibSucc.Width / 2;
			m_lblCalibSucc.Location = new Point(x, y);
			y = m_lblCalibSucc.Location.Y + m_lblCalibSucc.Height + 16;
			x = 32;
			m_CtrlBase.Location = new Point(x, y);
			y = 6;
			x = 2;
			m_lblCopied.Location = new Point(x, y);
			x = 32;
			// The export row starts 89 pixels plus the icon height above the bottom; with Height
			// 680 and a 15-pixel icon, y = 576.
			y = Height - 89 - m_pbExport.Height;
			m_pbExport.Location = new Point(x, y);
			x = m_pbExport.Location.X + m_pbExport.Width + 8;
			y = m_pbExport.Location.Y;
			m_lnklblViewInFolder.Location = new Point(x, y);
			x = m_lblCalibSucc.Location.X + m_lblCalibSucc.Width + 180;
			y = 27;
			// Places the close icon 180 pixels right of the heading; after a hover,
			// setPbCloseLocation places it by a different rule.
			m_pbClose.Location = new Point(x, y);
			x = Width / 2 - m_btnExportAs.Width / 2;
			y = m_lnklblViewInFolder.Location.Y + m_lnklblViewInFolder.Height + 12;
			m_btnExportAs.Location = new Point(x, y);
			y = 0;
			x = 0;
			// Positions from here on are relative to m_pnlExact, starting at its (0, 0).
			m_lblFL.Location = new Point(x, y);
			y = m_lblFL.Location.Y + m_lblFL.Height + 8;
			x = m_lblFL.Location.X;
			m_lblFx.Location = new Point(x + 1, y);
			y = m_lblFx.Location.Y;
			x = m_lblFx.Location.X + m_lblFx.Width + 12;
			m_lblValFx.Location = new Point(x, y);
			y = m_lblFx.Location.Y + m_lblFx.Height + 4;
			x = m_lblFx.Location.X;
			m_lblFy.Location = new Point(x, y);
			y = m_lblFy.Location.Y;
			x = m_lblFy.Location.X + m_lblFy.Width + 12;
			m_lblValFy.Location = new Point(x, y);
			y = m_lblFx.Location.Y;
			// The right column starts at half the form's Width plus 12, which is 328 for Width
			// 632.
			x = Width / 2 + 12;
			m_lblFmm.Location = new Point(x, y);
			y = m_lblFmm.Location.Y;
			x = m_lblFmm.Location.X + m_lblFmm.Width + 12;
			m_lblValFmm.Location = new Point(x, y);
			y = m_lblFy.Location.Y + m_lblFy.Height + 8;
			x = m_lblFx.Location.X;
			m_pbDivider1.Location = new Point(x, y);
			y = m_pbDivider1.Location.Y + m_pbDivider1.Height + 16;
			m_lblFov.Location = new Point(x, y);
			y = m_lblFov.Location.Y + m_lblFov.Height + 8;
			x = m_lblFov.Location.X;
			m_lblFovH.Location = new Point(x, y);
			y = m_lblFovH.Location.Y;
			x = m_lblFovH.Location.X + m_lblFovH.Width + 12;
			m_lblValFovH.Location = new Point(x, y);
			y = m_lblFovH.Location.Y + m_lblFovH.Height + 8;
			x = m_lblFovH.Location.X;
			m_lblFovV.Location = new Point(x, y);
			y = m_lblFovV.Location.Y;
			x = m_lblFovV.Location.X + m_lblFovV.Width + 12;
			m_lblValFovV.Location = new Point(x, y);
			y = m_lblFovV.Location.Y + m_lblFovV.Height + 8;
			x = m_lblFovV.Location.X;
			m_pbDivider2.Location = new Point(x, y);
			y = m_pbDivider2.Location.Y + m_pbDivider2.Height + 16;
			x = m_pbDivider2.Location.X;
			m_lblDistort.Location = new Point(x, y);
			y = m_lblDistort.Location.Y + m_lblDistort.Height + 8;
			x = m_lblDistort.Location.X;
			m_lblK1.Location = new Point(x + 1, y);
			y = m_lblK1.Location.Y;
			x = m_lblK1.Location.X + m_lblK1.Width + 12;
			m_lblValK1.Location = new Point(x, y);
			y = m_lblK1.Location.Y + m_lblK1.Height + 4;
			x = m_lblDistort.Location.X;
			m_lblK2.Location = new Point(x + 1, y);
			y = m_lblK2.Location.Y;
			x = m_lblK2.Location.X + m_lblK2.Width + 12;
			m_lblValK2.Location = new Point(x, y);
			y = m_lblK2.Location.Y + m_lblK2.Height + 4;
			x = m_lblDistort.Location.X;
			m_lblK3.Location = new Point(x + 1, y);
			y = m_lblK3.Location.Y;
			x = m_lblK3.Location.X + m_lblK3.Width + 12;
			m_lblValK3.Location = new Point(x, y);
			// p1 and p2 start on the k1 row in the right column.
			y = m_lblDistort.Location.Y + m_lblDistort.Height + 8;
			x = Width / 2 + 12;
			m_lblP1.Location = new Point(x + 1, y);
			y = m_lblP1.Location.Y;
			x = m_lblP1.Location.X + m_lblP1.Width + 12;
			m_lblValP1.Location = new Point(x, y);
			y = m_lblP1.Location.Y + m_lblP1.Height + 4;
			x = m_lblP1.Location.X;
			m_lblP2.Location = new Point(x + 1, y);
			y = m_lblP2.Location.Y;
			x = m_lblP2.Location.X + m_lblP2.Width + 12;
			m_lblValP2.Location = new Point(x, y);
			y = m_lblK3.Location.Y + m_lblK3.Height + 8;
			x = m_lblK3.Location.X;
			m_pbDivider3.Location = new Point(x, y);
			y = m_pbDivider3.Location.Y + m_pbDivider3.Height + 16;
			x = m_lblFx.Location.X;
			m_lblIC.Location = new Point(x, y);
			y = m_lblIC.Location.Y + m_lblIC.Height + 8;
			x = m_lblIC.Location.X;
			m_lblCx.Location = new Point(x + 1, y);
			y = m_lblCx.Location.Y;
			x = m_lblCx.Location.X + m_lblCx.Width + 12;
			m_lblValCx.Location = new Point(x, y);
			y = m_lblCx.Location.Y + m_lblCx.Height + 4;
			x = m_lblCx.Location.X;
			m_lblCy.Location = new Point(x + 1, y);
			y = m_lblCy.Location.Y;
			x = m_lblCy.Location.X + m_lblCy.Width + 12;
			m_lblValCy.Location = new Point(x, y);
			y = m_lblCy.Location.Y + m_lblCy.Height + 8;
			x = m_lblCy.Location.X;
			m_pbDivider4.Location = new Point(x, y);
			y = m_pbDivider4.Location.Y + m_pbDivider4.Height + 16;
			x = m_lblFx.Location.X;
			m_lblTranslation.Location = new Point(x, y);
			y = m_lblTranslation.Location.Y + m_lblTranslation.Height + 8;
			x = m_lblTranslation.Location.X;
			m_lblX.Location = new Point(x + 1, y);
			y = m_lblX.Location.Y;
			x = m_lblX.Location.X + m_lblX.Width + 12;
			m_lblValX.Location = new Point(x, y);
			y = m_lblX.Location.Y + m_lblX.Height + 4;
			x = m_lblTranslation.Location.X;
			m_lblY.Location = new Point(x + 1, y);
			y = m_lblY.Location.Y;
			x = m_lblY.Location.X + m_lblY.Width + 12;
			m_lblValY.Location = new Point(x, y);
			y = m_lblY.Location.Y + m_lblY.Height + 4;
			x = m_lblTranslation.Location.X;
			m_lblZ.Location = new Point(x + 1, y);
			y = m_lblZ.Location.Y;
			x = m_lblZ.Location.X + m_lblY.Width + 12;
			m_lblValZ.Location = new Point(x, y);
			// Rotation rows share the translation rows' Y and the p1 column's X.
			y = m_lblX.Location.Y;
			x = m_lblP1.Location.X;
			m_lblRX.Location = new Point(x + 1, y);
			y = m_lblRX.Location.Y;
			x = m_lblRX.Location.X + m_lblRX.Width + 16;
			m_lblValRX.Location = new Point(x, y);
			y = m_lblRX.Location.Y + m_lblRX.Height + 4;
			x = m_lblRX.Location.X;
			m_lblRY.Location = new Point(x + 1, y);
			y = m_lblRY.Location.Y;
			// RY and RZ values align on RX's value column rather than on their own caption widths.
			x = m_lblValRX.Location.X;
			m_lblValRY.Location = new Point(x, y);
			y = m_lblRY.Location.Y + m_lblRY.Height + 4;
			x = m_lblRX.Location.X;
			m_lblRZ.Location = new Point(x + 1, y);
			y = m_lblRZ.Location.Y;
			x = m_lblValRX.Location.X;
			m_lblValRZ.Location = new Point(x, y);
			// Content height is the bottom of the last row plus 52 and the width is fixed at 616;
			// initScroll compares this height with m_CtrlBase's.
			m_pnlExact.Size = new Size(616, m_lblValRZ.Location.Y + m_lblValRZ.Height + 4 + 48);
		}

		/// <summary>
		/// Alternative layout: Euler angles and translation at the top in two columns, then focal
		/// length beside image centre, then distortion, placed directly in form coordinates below
		/// the heading. It ends by clearing TopMost.
		/// </summary>
		protected void OnResize_bak(EventArgs e)
		{
			int y = m_pnlTitle.Height + 2;
			int x = Width / 2 - m_pbGreen.Width / 2;
			m_pbGreen.Location = new Point(x, y);
			y = m_pbGreen.Location.Y + m_pbGreen.Height + 12;
			x = Width / 2 - m_lblCalibSucc.Width / 2;
			m_lblCalibSucc.Location = new Point(x, y);
			y = m_lblCalibSucc.Location.Y + m_lblCalibSucc.Height + 16;
			x = 32;
			m_lblEuler.Location = new Point(x, y);
			y = m_lblEuler.Location.Y + m_lblEuler.Height + 8;
			x = m_lblEuler.Location.X;
			m_lblRX.Location = new Point(x + 1, y);
			y = m_lblRX.Location.Y;
			x = m_lblRX.Location.X + m_lblRX.Width + 12;
			m_lblValRX.Location = new Point(x, y);
			y = m_lblRX.Location.Y + m_lblRX.Height + 4;
			x = m_lblEuler.Location.X;
			m_lblRY.Location = new Point(x + 1, y);
			y = m_lblRY.Location.Y;
			x = m_lblRY.Location.X + m_lblRY.Width + 12;
			m_lblValRY.Location = new Point(x, y);
			y = m_lblRY.Location.Y + m_lblRY.Height + 4;
			x = m_lblEuler.Location.X;
			m_lblRZ.Location = new Point(x + 1, y);
			y = m_lblRZ.Location.Y;
			x = m_lblRZ.Location.X + m_lblRY.Width + 12;
			m_lblValRZ.Location = new Point(x, y);
			y = m_lblCalibSucc.Location.Y + m_lblCalibSucc.Height + 16;
			x = Width / 2 + 12;
			m_lblTranslation.Location = new Point(x, y);
			y = m_lblTranslation.Location.Y + m_lblTranslation.Height + 8;
			x = m_lblTranslation.Location.X;
			m_lblX.Location = new Point(x + 1, y);
			y = m_lblX.Location.Y;
			x = m_lblX.Location.X + m_lblX.Width + 12;
			m_lblValX.Location = new Point(x, y);
			y = m_lblX.Location.Y + m_lblX.Height + 4;
			x = m_lblTranslation.Location.X;
			m_lblY.Location = new Point(x + 1, y);
			y = m_lblY.Location.Y;
			x = m_lblY.Location.X + m_lblY.Width + 12;
			m_lblValY.Location = new Point(x, y);
			y = m_lblY.Location.Y + m_lblY.Height + 4;
			x = m_lblTranslation.Location.X;
			m_lblZ.Location = new Point(x + 1, y);
			y = m_lblZ.Location.Y;
			x = m_lblZ.Location.X + m_lblY.Width + 12;
			m_lblValZ.Location = new Point(x, y);
			y = m_lblValRZ.Location.Y + m_lblValRZ.Height + 16;
			x = m_lblEuler.Location.X;
			m_pbDivider1.Location = new Point(x, y);
			y = m_pbDivider1.Location.Y + m_pbDivider1.Height + 16;
			x = m_pbDivider1.Location.X;
			m_lblFL.Location = new Point(x, y);
			y = m_lblFL.Location.Y + m_lblFL.Height + 8;
			x = m_lblFL.Location.X;
			m_lblFx.Location = new Point(x + 1, y);
			y = m_lblFx.Location.Y;
			x = m_lblFx.Location.X + m_lblFx.Width + 12;
			m_lblValFx.Location = new Point(x, y);
			y = m_lblFx.Location.Y + m_lblFx.Height + 4;
			x = m_lblFL.Location.X;
			m_lblFy.Location = new Point(x + 1, y);
			y = m_lblFy.Location.Y;
			x = m_lblFy.Location.X + m_lblFy.Width + 12;
			m_lblValFy.Location = new Point(x, y);
			y = m_pbDivider1.Location.Y + m_pbDivider1.Height + 16;
			x = m_lblTranslation.Location.X;
			m_lblIC.Location = new Point(x, y);
			y = m_lblIC.Location.Y + m_lblIC.Height + 8;
			x = m_lblIC.Location.X;
			m_lblCx.Location = new Point(x + 1, y);
			y = m_lblCx.Location.Y;
			x = m_lblCx.Location.X + m_lblCx.Width + 12;
			m_lblValCx.Location = new Point(x, y);
			y = m_lblCx.Location.Y + m_lblCx.Height + 4;
			x = m_lblIC.Location.X;
			m_lblCy.Location = new Point(x + 1, y);
			y = m_lblCy.Location.Y;
			x = m_lblCy.Location.X + m_lblCy.Width + 12;
			m_lblValCy.Location = new Point(x, y);
			y = m_lblFy.Location.Y + m_lblFy.Height + 16;
			x = m_lblEuler.Location.X;
			m_pbDivider2.Location = new Point(x, y);
			y = m_pbDivider2.Location.Y + m_pbDivider2.Height + 16;
			x = m_pbDivider2.Location.X;
			m_lblDistort.Location = new Point(x, y);
			y = m_lblDistort.Location.Y + m_lblDistort.Height + 8;
			x = m_lblDistort.Location.X;
			m_lblK1.Location = new Point(x + 1, y);
			y = m_lblK1.Location.Y;
			x = m_lblK1.Location.X + m_lblK1.Width + 12;
			m_lblValK1.Location = new Point(x, y);
			y = m_lblK1.Location.Y + m_lblK1.Height + 4;
			x = m_lblDistort.Location.X;
			m_lblK2.Location = new Point(x + 1, y);
			y = m_lblK2.Location.Y;
			x = m_lblK2.Location.X + m_lblK2.Width + 12;
			m_lblValK2.Location = new Point(x, y);
			y = m_lblK2.Location.Y + m_lblK2.Height + 4;
			x = m_lblDistort.Location.X;
			m_lblK3.Location = new Point(x + 1, y);
			y = m_lblK3.Location.Y;
			x = m_lblK3.Location.X + m_lblK3.Width + 12;
			m_lblValK3.Location = new Point(x, y);
			y = m_lblDistort.Location.Y + m_lblDistort.Height + 8;
			x = m_lblTranslation.Location.X;
			m_lblP1.Location = new Point(x + 1, y);
			y = m_lblP1.Location.Y;
			x = m_lblP1.Location.X + m_lblP1.Width + 12;
			m_lblValP1.Location = new Point(x, y);
			y = m_lblP1.Location.Y + m_lblP1.Height + 4;
			x = m_lblTranslation.Location.X;
			m_lblP2.Location = new Point(x + 1, y);
			y = m_lblP2.Location.Y;
			x = m_lblP2.Location.X + m_lblP2.Width + 12;
			m_lblValP2.Location = new Point(x, y);
			y = 6;
			x = 2;
			m_lblCopied.Location = new Point(x, y);
			TopMost = false;
		}

		/// <summary>
		/// Each form repaint refreshes the highlight state and repaints m_pnlExact.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			updateBassBackground();
		}

		/// <summary>
		/// Passes the current selection and state back through drawPanel, so in effect only m_nPbW
		/// changes, then invalidates m_pnlExact so M_pnlExact_Paint redraws the highlight.
		/// </summary>
		private void updateBassBackground()
		{
			drawPanel(m_objSelected, m_enLblStatus, m_pbCopy.Width);
			m_pnlExact.Invalidate();
		}

		/// <summary>
		/// Handles the user-defined message ConstDef.nIdMsgUserDef: wParam 29 shows the form, and
		/// other wParams of that message are dropped. Every other message goes to the default
		/// handling.
		/// </summary>
		protected override void DefWndProc(ref Message m)
		{
			long wParam = m.WParam.ToInt64();
			if (m.Msg == ConstDef.nIdMsgUserDef)
			{
				if (wParam == 29)
				{
					Show();
				}
			}
			else
			{
				base.DefWndProc(ref m);
			}
		}

		/// <summary>
		/// Once shown, the form stops being topmost.
		/// </summary>
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			TopMost = false;
		}

		/// <summary>
		/// Empty override; without the base call the Closed event is not raised.
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
		}

		/// <summary>
		/// Empty override; without the base call the Deactivate event is not raised.
		/// </summary>
		protected override void OnDeactivate(EventArgs e)
		{
		}

		/// <summary>
		/// Empty override; without the base call the Activated event is not raised.
		/// </summary>
		protected override void OnActivated(EventArgs e)
		{
		}

		/// <summary>
		/// Sizes the viewport, sets its font and clips it with a rounded region built from the
		/// form's Width and Height. It places the content at (16, 16) and puts the thumb 20 pixels
		/// below the viewport's top, 16 pixels in from the form's right edge.
		/// </summary>
		private void initPnl(int nW, int nH)
		{
			m_CtrlBase.Width = nW;
			m_CtrlBase.Height = nH;
			m_CtrlBase.Font = new Font(CsFont.PrivateFont.pfc.Families[0], 9.5f, FontStyle.Regular, GraphicsUnit.Pixel, 136);
			m_CtrlBase.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, Width - 1, Height - 1, 5, 5));
			// (16, 16) is the top scroll position; ScrollItem and ScrollPanel return to it.
			m_pnlExact.Location = new Point(16, 16);
			m_pnlExact.SendToBack();
			m_pbScrollbar.Size = new Size(6, 104);
			// This Y is the upper limit ScrollPanel tests, m_CtrlBase.Location.Y + 20, so
			// m_CtrlBase must already be placed.
			m_pbScrollbar.Location = new Point(Width - 10 - 6, m_CtrlBase.Location.Y + 20);
			m_pbScrollbar.BringToFront();
		}

		/// <summary>
		/// Each wheel notch is 120 in Delta, so num counts notches. +120 gives 1 and scrolls one
		/// step toward the top; −240 gives −2 and scrolls two steps toward the bottom; a partial
		/// delta under 120 gives 0, which ScrollPanel ignores.
		/// </summary>
		private void M_pnlExact_MouseWheel(object sender, MouseEventArgs e)
		{
			m_bIsFocus = true;
			m_pnlExact.Focus();
			int num = e.Delta / 120;
			ScrollPanel(num, 0);
			m_bIsFocus = false;
		}

		/// <summary>
		/// Step rule based on the height ratio: heights 600 and 492 give a ratio of 1.22, which
		/// rounds up to 2 thumb pixels per step, and 600 / 2 = 300 content pixels per step. A ratio
		/// under 1 turns scrolling off.
		/// </summary>
		private void initScroll_bak()
		{
			m_nExtraArea = m_pnlExact.Height - m_CtrlBase.Height;
			double num = (double)m_pnlExact.Height * 1.0 / (double)m_CtrlBase.Height;
			if (num < 1.0)
			{
				m_nScrollPnlMovement = 0;
				m_nScrollbarMovement = 0;
			}
			else
			{
				m_nScrollbarMovement = (int)Math.Ceiling(num);
				m_nScrollPnlMovement = m_pnlExact.Height / m_nScrollbarMovement;
			}
		}

		/// <summary>
		/// Works out the scroll steps when the content is taller than the viewport. The loop finds
		/// the step count num, and each step moves the content ceil(m_nExtraArea / num) pixels and
		/// the thumb 1 pixel. The thumb height H − 40 − num leaves exactly num pixels between
		/// ScrollPanel's limits, Y + 20 and Y + H − 20 − thumb height.
		/// </summary>
		private void initScroll()
		{
			if (m_pnlExact.Height > m_CtrlBase.Height)
			{
				m_nExtraArea = m_pnlExact.Height - m_CtrlBase.Height;
				int num = 1;
				int num2 = 1;
				// With num2 capped at m_CtrlBase.Height, the loop stops at the first num × num2 ≥
				// m_nExtraArea. Example with height 492: extra 108 stops at num 1, num2 108,
				// giving one 108-pixel step and a 451-pixel thumb. Extra 1000 stops at num 3, num2
				// 334; the check below raises num to 4, giving 250-pixel steps and a 448-pixel
				// thumb.
				while (num * num2 < m_nExtraArea)
				{
					if (num2 == m_CtrlBase.Height)
					{
						num++;
						num2 = 1;
					}
					else
					{
						num2++;
					}
				}
				if (num2 != 1 && num != 1)
				{
					num++;
				}
				m_nScrollPnlMovement = (int)Math.Ceiling((double)m_nExtraArea * 1.0 / (double)num);
				m_pbScrollbar.Size = new Size(6, m_CtrlBase.Height - 40 - num);
				m_pbScrollbar.Visible = true;
				m_pbScrollbar.BringToFront();
				m_nScrollbarMovement = 1;
				if (m_nScrollPnlMovement < 1)
				{
					m_nScrollPnlMovement = 1;
				}
				if (m_nScrollbarMovement < 1)
				{
					m_nScrollbarMovement = 1;
				}
			}
			else
			{
				// The content fits: zero step sizes make ScrollPanel return at once, and the thumb
				// is hidden.
				m_nScrollPnlMovement = 0;
				m_nScrollbarMovement = 0;
				m_pbScrollbar.Visible = false;
			}
		}

		private void M_pbScrollbar_MouseDown(object sender, MouseEventArgs e)
		{
			m_ptScrollStartPoint = e.Location;
			m_bScrollDrag = true;
		}

		private void M_pbScrollbar_MouseUp(object sender, MouseEventArgs e)
		{
			m_bScrollDrag = false;
		}

		/// <summary>
		/// While dragging, every move event whose Y inside the thumb differs from the press point
		/// scrolls one step in that direction. The press point is not updated, so the distance
		/// moved does not change the step size.
		/// </summary>
		private void M_pbScrollbar_MouseMove(object sender, MouseEventArgs e)
		{
			if (m_bScrollDrag && m_ptScrollStartPoint.Y != e.Y)
			{
				if (m_ptScrollStartPoint.Y > e.Y)
				{
					ScrollPanel(0, -1);
				}
				else
				{
					ScrollPanel(0, 1);
				}
			}
		}

		/// <summary>
		/// Version of ScrollPanel that takes the thumb limits from 0 instead of from
		/// m_CtrlBase.Location.Y and moves one step per call.
		/// </summary>
		private void ScrollPanel_bak(int nStartY, int nTargetY)
		{
			if (m_nScrollPnlMovement == 0 || m_nScrollbarMovement == 0)
			{
				return;
			}
			if (nStartY > nTargetY && m_pbScrollbar.Location.Y > 1 && m_pnlExact.Location.Y <= 0)
			{
				m_pbScrollbar.Location = new Point(m_pbScrollbar.Location.X, m_pbScrollbar.Location.Y - m_nScrollbarMovement);
				ScrollItem(m_nScrollPnlMovement);
			}
			else if (nStartY < nTargetY && m_pbScrollbar.Location.Y > m_CtrlBase.Height - 8 - m_pbScrollbar.Height)
			{
				m_pnlExact.Location = new Point(16, -m_nExtraArea);
			}
			else if (nStartY < nTargetY && m_pbScrollbar.Location.Y < m_CtrlBase.Height - 4 - m_pbScrollbar.Height && m_pnlExact.Location.Y > -m_nExtraArea)
			{
				m_pbScrollbar.Location = new Point(m_pbScrollbar.Location.X, m_pbScrollbar.Location.Y + m_nScrollbarMovement);
				ScrollItem(-m_nScrollPnlMovement);
			}
			else if (nStartY > nTargetY && m_pbScrollbar.Location.Y < 4)
			{
				m_pnlExact.Location = new Point(16, 16);
			}
		}

		/// <summary>
		/// Moves the thumb and the content by |nStartY − nTargetY| steps: nStartY above nTargetY
		/// scrolls toward the top, below it toward the bottom, and equal arguments do nothing. The
		/// thumb moves only between m_CtrlBase.Location.Y + 20 and its bottom limit; at a limit,
		/// further requests just pin the content to its end position, 16 or −m_nExtraArea.
		/// </summary>
		private void ScrollPanel(int nStartY, int nTargetY)
		{
			if (m_nScrollPnlMovement == 0 || m_nScrollbarMovement == 0)
			{
				return;
			}
			int num = Math.Abs(nStartY - nTargetY);
			if (nStartY > nTargetY && m_pbScrollbar.Location.Y > m_CtrlBase.Location.Y + 20)
			{
				// The thumb goes up and the content down by the same number of steps.
				m_pbScrollbar.Location = new Point(m_pbScrollbar.Location.X, m_pbScrollbar.Location.Y - num * m_nScrollbarMovement);
				ScrollItem(num * m_nScrollPnlMovement);
			}
			else if (nStartY < nTargetY && m_pbScrollbar.Location.Y < m_CtrlBase.Location.Y + m_CtrlBase.Height - 20 - m_pbScrollbar.Height)
			{
				m_pbScrollbar.Location = new Point(m_pbScrollbar.Location.X, m_pbScrollbar.Location.Y + num * m_nScrollbarMovement);
				ScrollItem(-num * m_nScrollPnlMovement);
			}
			else if (nStartY < nTargetY && m_pbScrollbar.Location.Y >= m_CtrlBase.Location.Y + m_CtrlBase.Height - 20 - m_pbScrollbar.Height)
			{
				m_pnlExact.Location = new Point(16, -m_nExtraArea);
			}
			else if (nStartY > nTargetY && m_pbScrollbar.Location.Y <= m_CtrlBase.Location.Y + 20)
			{
				m_pnlExact.Location = new Point(16, 16);
			}
		}

		/// <summary>
		/// Moves the content by nMovement and clamps it: any result above 0 snaps to Y 16, and it
		/// never goes below −(content height − viewport height). Example with Y 16, movement −108
		/// and extra 108: 16 − 108 = −92 is within bounds, so Y becomes −92; moving +108 back gives
		/// 16, which is above 0 and snaps to 16.
		/// </summary>
		private void ScrollItem(int nMovement)
		{
			if (m_pnlExact.Location.Y + nMovement < 0 - (m_pnlExact.Height - m_CtrlBase.Height))
			{
				m_pnlExact.Location = new Point(16, -(m_pnlExact.Height - m_CtrlBase.Height));
			}
			else if (m_pnlExact.Location.Y + nMovement > 0)
			{
				m_pnlExact.Location = new Point(16, 16);
			}
			else
			{
				m_pnlExact.Location = new Point(16, m_pnlExact.Location.Y + nMovement);
			}
		}

		/// <summary>
		/// Draws rounded ends around the selected value label in the colour of m_enLblStatus. It
		/// draws a thick half-circle arc on the label's left, a 4-pixel strip along its top as wide
		/// as the label plus m_nPbW less 2, and a right half arc 13 pixels past the label's right
		/// edge. Nothing is drawn before a label has been selected.
		/// </summary>
		private void M_pnlExact_Paint(object sender, PaintEventArgs e)
		{
			Font font = new Font(CsFont.PrivateFont.pfc.Families[0], 14f, GraphicsUnit.Pixel);
			StringFormat stringFormat = new StringFormat();
			stringFormat.FormatFlags = StringFormatFlags.NoWrap;
			stringFormat.Trimming = StringTrimming.EllipsisCharacter;
			stringFormat.LineAlignment = StringAlignment.Center;
			if (m_objSelected == null)
			{
				return;
			}
			Label obj = (Label)m_objSelected;
			int left = obj.Location.X;
			int top = obj.Location.Y;
			string text = obj.Text;
			Pen pen;
			Brush brush;
			switch (m_enLblStatus)
			{
			case EnComponetStatus.Norm:
				pen = new Pen(new SolidBrush(ColorTranslator.FromHtml(m_sColorBackground)), 12f);
				brush = new SolidBrush(ColorTranslator.FromHtml(m_sColorBackground));
				break;
			case EnComponetStatus.Hover:
				pen = new Pen(new SolidBrush(ColorTranslator.FromHtml(m_sRhColorHover)), 12f);
				brush = new SolidBrush(ColorTranslator.FromHtml(m_sRhColorHover));
				break;
			case EnComponetStatus.Press:
				pen = new Pen(new SolidBrush(ColorTranslator.FromHtml(m_sColorSelected)), 12f);
				brush = new SolidBrush(ColorTranslator.FromHtml(m_sColorSelected));
				break;
			default:
				pen = new Pen(new SolidBrush(ColorTranslator.FromHtml(m_sColorBackground)), 12f);
				brush = new SolidBrush(ColorTranslator.FromHtml(m_sColorBackground));
				break;
			}
			Rectangle clipRect = new Rectangle(left - 3, top + 2, 12, 13);
			// GDI+ angles run clockwise from the positive x-axis, so 90° through 180° to 270° is
			// the left half; the later arc from 270° through 0° to 90° is the right half.
			e.Graphics.DrawArc(pen, clipRect, 90f, 180f);
			clipRect = new Rectangle(left + 2, top - 4, obj.Width + m_nPbW - 2, 4);
			e.Graphics.FillRectangle(brush, clipRect);
			clipRect = new Rectangle(obj.Left + obj.Width + 12 + 1, top + 4 - 2, 11, 13);
			e.Graphics.DrawArc(pen, clipRect, 270f, 180f);
		}

		/// <summary>
		/// Stores the state M_pnlExact_Paint draws from; it does not repaint by itself.
		/// </summary>
		public void drawPanel(object sender, EnComponetStatus enLblStatus, int nPbW)
		{
			m_enLblStatus = enLblStatus;
			m_nPbW = nPbW;
			m_objSelected = sender;
		}

		/// <summary>
		/// Recomputes the scroll steps; call it after m_pnlExact's height changes.
		/// </summary>
		public void UpdateControlHeight()
		{
			initScroll();
		}

		/// <summary>
		/// Disposes the designer component container along with the form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates the controls with design-time positions, fonts and colours; OnResize later
		/// replaces the positions of the labels and dividers. It nests m_pnlExact in m_CtrlBase and
		/// puts the value labels with their captions, the dividers and the copy icon in m_pnlExact.
		/// It also wires the close icon, the Export button, the panel paint and the Load handler,
		/// and removes the form border.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_lblFmm = new System.Windows.Forms.Label();
			this.m_lblValFmm = new System.Windows.Forms.Label();
			this.m_lblEuler = new System.Windows.Forms.Label();
			this.m_lblRX = new System.Windows.Forms.Label();
			this.m_lblRY = new System.Windows.Forms.Label();
			this.m_lblRZ = new System.Windows.Forms.Label();
			this.m_lblZ = new System.Windows.Forms.Label();
			this.m_lblY = new System.Windows.Forms.Label();
			this.m_lblX = new System.Windows.Forms.Label();
			this.m_lblTranslation = new System.Windows.Forms.Label();
			this.m_lblFy = new System.Windows.Forms.Label();
			this.m_lblFx = new System.Windows.Forms.Label();
			this.m_lblFL = new System.Windows.Forms.Label();
			this.m_lblCy = new System.Windows.Forms.Label();
			this.m_lblCx = new System.Windows.Forms.Label();
			this.m_lblIC = new System.Windows.Forms.Label();
			this.m_lblK2 = new System.Windows.Forms.Label();
			this.m_lblK1 = new System.Windows.Forms.Label();
			this.m_lblDistort = new System.Windows.Forms.Label();
			this.m_lblP2 = new System.Windows.Forms.Label();
			this.m_lblP1 = new System.Windows.Forms.Label();
			this.m_lblK3 = new System.Windows.Forms.Label();
			this.m_lblValRX = new System.Windows.Forms.Label();
			this.m_lblValRY = new System.Windows.Forms.Label();
			this.m_lblValRZ = new System.Windows.Forms.Label();
			this.m_lblValX = new System.Windows.Forms.Label();
			this.m_lblValY = new System.Windows.Forms.Label();
			this.m_lblValZ = new System.Windows.Forms.Label();
			this.m_lblValFx = new System.Windows.Forms.Label();
			this.m_lblValFy = new System.Windows.Forms.Label();
			this.m_lblValCx = new System.Windows.Forms.Label();
			this.m_lblValCy = new System.Windows.Forms.Label();
			this.m_lblValK1 = new System.Windows.Forms.Label();
			this.m_lblValK2 = new System.Windows.Forms.Label();
			this.m_lblValK3 = new System.Windows.Forms.Label();
			this.m_lblValP1 = new System.Windows.Forms.Label();
			this.m_lblValP2 = new System.Windows.Forms.Label();
			this.m_lblFov = new System.Windows.Forms.Label();
			this.m_lblFovH = new System.Windows.Forms.Label();
			this.m_lblValFovH = new System.Windows.Forms.Label();
			this.m_lblFovV = new System.Windows.Forms.Label();
			this.m_lblValFovV = new System.Windows.Forms.Label();
			this.m_pbClose = new System.Windows.Forms.PictureBox();
			this.m_btnExportAs = new CsView.VPPrimaryBtn();
			this.m_pbGreen = new System.Windows.Forms.PictureBox();
			this.m_lblCalibSucc = new System.Windows.Forms.Label();
			this.m_pbCopy = new System.Windows.Forms.PictureBox();
			this.m_pbDivider1 = new System.Windows.Forms.PictureBox();
			this.m_pbDivider2 = new System.Windows.Forms.PictureBox();
			this.m_pbDivider3 = new System.Windows.Forms.PictureBox();
			this.m_pbDivider4 = new System.Windows.Forms.PictureBox();
			this.m_pnlTitle = new System.Windows.Forms.Panel();
			this.m_CtrlBase = new System.Windows.Forms.Panel();
			this.m_pnlExact = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.m_pbGreen)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pbCopy)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pbDivider1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pbDivider2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pbDivider3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pbDivider4)).BeginInit();
			this.SuspendLayout();
			// 
			// m_lblFmm
			// 
			this.m_lblFmm.AutoSize = true;
			this.m_lblFmm.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
			this.m_lblFmm.Location = new System.Drawing.Point(74, 158);
			this.m_lblFmm.Name = "m_lblFmm";
			this.m_lblFmm.Size = new System.Drawing.Size(21, 12);
			this.m_lblFmm.TabIndex = 1;
			this.m_lblFmm.Text = "Evaluated focal length";
			this.m_lblFmm.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14F, System.Drawing.GraphicsUnit.Pixel);
			// 
			// m_lblValFmm
			// 
			this.m_lblValFmm.AutoSize = true;
			this.m_lblValFmm.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
			this.m_lblValFmm.Location = new System.Drawing.Point(117, 158);
			this.m_lblValFmm.Name = "m_lblValFmm";
			this.m_lblValFmm.Size = new System.Drawing.Size(0, 12);
			this.m_lblValFmm.TabIndex = 20;
			this.m_lblValFmm.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[0], 14F, System.Drawing.GraphicsUnit.Pixel);
			// 
			// m_pnlTitle
			// 
			this.m_pnlTitle.Location = new System.Drawing.Point(1158, 3);
			this.m_pnlTitle.Name = "m_pnlTitle";
			this.m_pnlTitle.Size = new System.Drawing.Size(210, 508);
			this.m_pnlTitle.TabIndex = 1;
			// 
			// m_lblEuler
			// 
			this.m_lblEuler.AutoSize = true;
			this.m_lblEuler.ForeColor = System.Drawing.Color.White;
			this.m_lblEuler.Location = new System.Drawing.Point(74, 127);
			this.m_lblEuler.Name = "m_lblEuler";
			this.m_lblEuler.Size = new System.Drawing.Size(86, 12);
			this.m_lblEuler.TabIndex = 0;
			this.m_lblEuler.Text = "Euler angles (°)";
			this.m_lblEuler.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 16F, System.Drawing.GraphicsUnit.Pixel);
			// 
			// m_lblRX
			// 
			this.m_lblRX.AutoSize = true;
			this.m_lblRX.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
			this.m_lblRX.Location = new System.Drawing.Point(74, 158);
			this.m_lblRX.Name = "m_lblRX";
			this.m_lblRX.Size = new System.Drawing.Size(21, 12);
			this.m_lblRX.TabIndex = 1;
			this.m_lblRX.Text = "Yaw";
			this.m_lblRX.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14F, System.Drawing.GraphicsUnit.Pixel);
			// 
			// m_lblRY
			// 
			this.m_lblRY.AutoSize = true;
			this.m_lblRY.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
			this.m_lblRY.Location = new System.Drawing.Point(74, 182);
			this.m_lblRY.Name = "m_lblRY";
			this.m_lblRY.Size = new System.Drawing.Size(21, 12);
			this.m_lblRY.TabIndex = 2;
			this.m_lblRY.Text = "Pitch";
			this.m_lblRY.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14F, System.Drawing.GraphicsUnit.Pixel);
			// 
			// m_lblRZ
			// 
			this.m_lblRZ.AutoSize = true;
			this.m_lblRZ.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
			this.m_lblRZ.Location = new System.Drawing.Point(74, 207);
			this.m_lblRZ.Name = "m_lblRZ";
			this.m_lblRZ.Size = new System.Drawing.Size(20, 12);
			this.m_lblRZ.TabIndex = 3;
			this.m_lblRZ.Text = "Roll";
			this.m_lblRZ.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14F, System.Drawing.GraphicsUnit.Pixel);
			// 
			// m_lblZ
			// 
			this.m_lblZ.AutoSize = true;
			this.m_lblZ.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
			this.m_lblZ.Location = new System.Drawing.Point(304, 207);
			this.m_lblZ.Name = "m_lblZ";
			this.m_lblZ.Size = new System.Drawing.Size(12, 12);
			this.m_lblZ.TabIndex = 7;
			this.m_lblZ.Text = "Location - Z";
			this.m_lblZ.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14F, System.Drawing.GraphicsUnit.Pixel);
			// 
			// m_lblY
			// 
			this.m_lblY.AutoSize = true;
			this.m_lblY.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
			this.m_lblY.Location = new System.Drawing.Point(304, 182);
			this.m_lblY.Name = "m_lblY";
			this.m_lblY.Size = new System.Drawing.Size(13, 12);
			this.m_lblY.TabIndex = 6;
			this.m_lblY.Text = "Location - Y";
			this.m_lblY.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14F, System.Drawing.GraphicsUnit.Pixel);
			// 
			// m_lblX
			// 
			this.m_lblX.AutoSize = true;
			this.m_lblX.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
			this.m_lblX.Location = new System.Drawing.Point(304, 158);
			this.m_lblX.Name = "m_lblX";
			this.m_lblX.Size = new System.Drawing.Size(13, 12);
			this.m_lblX.TabIndex = 5;
			this.m_lblX.Text = "Location - X";
			this.m_lblX.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14F, System.Drawing.GraphicsUnit.Pixel);
			// 
			// m_lblTranslation
			// 
			this.m_lblTranslation.AutoSize = true;
			this.m_lblTranslation.ForeColor = System.Drawing.Color.White;
			this.m_lblTranslation.Location = new System.Drawing.Point(304, 127);
			this.m_lblTranslation.Name = "m_lblTranslation";
			this.m_lblTranslation.Size = new System.Drawing.Size(86, 12);
			this.m_lblTranslation.TabIndex = 4;
			this.m_lblTranslation.Text = "Nodal Offset";
			this.m_lblTranslation.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 16F, System.Drawing.GraphicsUnit.Pixel);
			// 
			// m_lblFy
			// 
			this.m_lblFy.AutoSize = true;
			this.m_lblFy.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
			this.m_lblFy.Location = new System.Drawing.Point(74, 306);
			this.m_lblFy.Name = "m_lblFy";
			this.m_lblFy.Size = new System.Drawing.Size(50, 12);
			this.m_lblFy.TabIndex = 10;
			this.m_lblFy.Text = "Fy";
			this.m_lblFy.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14F, System.Drawing.GraphicsUnit.Pixel);
			// 
			// m_lblFx
			// 
			this.m_lblFx.AutoSize = true;
			this.m_lblFx.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
			this.m_lblFx.Location = new System.Drawing.Point(74, 282);
			this.m_lblFx.Name = "m_lblFx";
			this.m_lblFx.Size = new System.Drawing.Size(50, 12);
			this.m_lblFx.TabIndex = 9;
			this.m_lblFx.Text = "Fx";
			this.m_lblFx.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14F, System.Drawing.GraphicsUnit.Pixel);
			// 
			// m_lblFL
			// 
			this.m_lblFL.AutoSize = true;
			this.m_lblFL.ForeColor = System.Drawing.Color.White;
			this.m_lblFL.Location = new System.Drawing.Point(74, 251);
			this.m_lblFL.Name = "m_lblFL";
			this.m_lblFL.Size = new System.Drawing.Size(62, 12);
			this.m_lblFL.TabIndex = 8;
			this.m_lblFL.Text = "Focal Length";
			this.m_lblFL.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 16F, System.Drawing.GraphicsUnit.Pixel);
			// 
			// m_lblCy
			// 
			this.m_lblCy.AutoSize = true;
			this.m_lblCy.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
			this.m_lblCy.Location = new System.Drawing.Point(304, 306);
			this.m_lblCy.Name = "m_lblCy";
			this.m_lblCy.Size = new System.Drawing.Size(52, 12);
			this.m_lblCy.TabIndex = 13;
			this.m_lblCy.Text = "Cy";
			this.m_lblCy.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14F, System.Drawing.GraphicsUnit.Pixel);
			// 
			// m_lblCx
			// 
			this.m_lblCx.AutoSize = true;
			this.m_lblCx.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
			this.m_lblCx.Location = new System.Drawing.Point(304, 282);
			this.m_lblCx.Name = "m_lblCx";
			this.m_lblCx.Size = new System.Drawing.Size(52, 12);
			this.m_lblCx.TabIndex = 12;
			this.m_lblCx.Text = "Cx";
			this.m_lblCx.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14F, System.Drawing.GraphicsUnit.Pixel);
			// 
			// m_lblIC
			// 
			this.m_lblIC.AutoSize = true;
			this.m_lblIC.ForeColor = System.Drawing.Color.White;
			this.m_lblIC.Location = new System.Drawing.Point(304, 251);
			this.m_lblIC.Name = "m_lblIC";
			this.m_lblIC.Size = new System.Drawing.Size(73, 12);
			this.m_lblIC.TabIndex = 11;
			this.m_lblIC.Text = "Image Center";
			this.m_lblIC.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 16F, System.Drawing.GraphicsUnit.Pixel);
			// 
			// m_lblK2
			// 
			this.m_lblK2.AutoSize = true;
			this.m_lblK2.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
			this.m_lblK2.Location = new System.Drawing.Point(74, 414);
			this.m_lblK2.Name = "m_lblK2";
			this.m_lblK2.Size = new System.Drawing.Size(17, 12);
			this.m_lblK2.TabIndex = 16;
			this.m_lblK2.Text = "k2";
			this.m_lblK2.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14F, System.Drawing.GraphicsUnit.Pixel);
			// 
			// m_lblK1
			// 
			this.m_lblK1.AutoSize = true;
			this.m_lblK1.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
			this.m_lblK1.Location = new System.Drawing.Point(74, 390);
			this.m_lblK1.Name = "m_lblK1";
			this.m_lblK1.Size = new System.Drawing.Size(17, 12);
			this.m_lblK1.TabIndex = 15;
			this.m_lblK1.Text = "k1";
			this.m_lblK1.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14F, System.Drawing.GraphicsUnit.Pixel);
			// 
			// m_lblDistort
			// 
			this.m_lblDistort.AutoSize = true;
			this.m_lblDistort.ForeColor = System.Drawing.Color.White;
			this.m_lblDistort.Location = new System.Drawing.Point(74, 359);
			this.m_lblDistort.Name = "label3";
			this.m_lblDistort.Size = new System.Drawing.Size(51, 12);
			this.m_lblDistort.TabIndex = 14;
			this.m_lblDistort.Text = "Distortion";
			this.m_lblDistort.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 16F, System.Drawing.GraphicsUnit.Pixel);
			// 
			// m_lblP2
			// 
			this.m_lblP2.AutoSize = true;
			this.m_lblP2.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
			this.m_lblP2.Location = new System.Drawing.Point(304, 414);
			this.m_lblP2.Name = "m_lblP2";
			this.m_lblP2.Size = new System.Drawing.Size(17, 12);
			this.m_lblP2.TabIndex = 18;
			this.m_lblP2.Text = "p2";
			this.m_lblP2.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14F, System.Drawing.GraphicsUnit.Pixel);
			// 
			// m_lblP1
			// 
			this.m_lblP1.AutoSize = true;
			this.m_lblP1.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
			this.m_lblP1.Location = new System.Drawing.Point(304, 390);
			this.m_lblP1.Name = "m_lblP1";
			this.m_lblP1.Size = new System.Drawing.Size(17, 12);
			this.m_lblP1.TabIndex = 17;
			this.m_lblP1.Text = "p1";
			this.m_lblP1.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14F, System.Drawing.GraphicsUnit.Pixel);
			// 
			// m_lblK3
			// 
			this.m_lblK3.AutoSize = true;
			this.m_lblK3.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
			this.m_lblK3.Location = new System.Drawing.Point(74, 437);
			this.m_lblK3.Name = "m_lblK3";
			this.m_lblK3.Size = new System.Drawing.Size(17, 12);
			this.m_lblK3.TabIndex = 19;
			this.m_lblK3.Text = "k3";
			this.m_lblK3.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14F, System.Drawing.GraphicsUnit.Pixel);
			// 
			// m_lblValRX
			// 
			this.m_lblValRX.AutoSize = true;
			this.m_lblValRX.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
			this.m_lblValRX.Location = new System.Drawing.Point(117, 158);
			this.m_lblValRX.Name = "m_lblValRX";
			this.m_lblValRX.Size = new System.Drawing.Size(0, 12);
			this.m_lblValRX.TabIndex = 20;
			this.m_lblValRX.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[0], 14F, System.Drawing.GraphicsUnit.Pixel);
			// 
			// m_lblValRY
			// 
			this.m_lblValRY.AutoSize = true;
			this.m_lblValRY.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
			this.m_lblValRY.Location = new System.Drawing.Point(117, 182);
			this.m_lblValRY.Name = "m_lblValRY";
			this.m_lblValRY.Size = new System.Drawing.Size(0, 12);
			this.m_lblValRY.TabIndex = 21;
			this.m_lblValRY.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[0], 14F, System.Drawing.GraphicsUnit.Pixel);
			// 
			// m_lblValRZ
			// 
			this.m_lblValRZ.AutoSize = true;
			this.m_lblValRZ.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
			this.m_lblValRZ.Location = new System.Drawing.Point(117, 207);
			this.m_lblValRZ.Name = "m_lblValRZ";
			this.m_lblValRZ.Size = new System.Drawing.Size(0, 12);
			this.m_lblValRZ.TabIndex = 22;
			this.m_lblValRZ.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[0], 14F, System.Drawing.GraphicsUnit.Pixel);
			// 
			// m_lblValX
			// 
			this.m_lblValX.AutoSize = true;
			this.m_lblValX.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
			this.m_lblValX.Location = new System.Drawing.Point(344, 158);
			this.m_lblValX.Name = "m_lblValX";
			this.m_lblValX.Size = new System.Drawing.Size(0, 12);
			this.m_lblValX.TabIndex = 23;
			this.m_lblValX.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[0], 14F, System.Drawing.GraphicsUnit.Pixel);
			// 
			// m_lblValY
			// 
			this.m_lblValY.AutoSize = true;
			this.m_lblValY.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
			this.m_lblValY.Location = new System.Drawing.Point(344, 182);
			this.m_lblValY.Name = "m_lblValY";
			this.m_lblValY.Size = new System.Drawing.Size(0, 12);
			this.m_lblValY.TabIndex = 24;
			this.m_lblValY.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[0], 14F, System.Drawing.GraphicsUnit.Pixel);
			// 
			// m_lblValZ
			// 
			this.m_lblValZ.AutoSize = true;
			this.m_lblValZ.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
			this.m_lblValZ.Location = new System.Drawing.Point(344, 207);
			this.m_lblValZ.Name = "m_lblValZ";
			this.m_lblValZ.Size = new System.Drawing.Size(0, 12);
			this.m_lblValZ.TabIndex = 25;
			this.m_lblValZ.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[0], 14F, System.Drawing.GraphicsUnit.Pixel);
			// 
			// m_lblValFx
			// 
			this.m_lblValFx.AutoSize = true;
			this.m_lblValFx.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
			this.m_lblValFx.Location = new System.Drawing.Point(152, 282);
			this.m_lblValFx.Name = "m_lblValFx";
			this.m_lblValFx.Size = new System.Drawing.Size(0, 12);
			this.m_lblValFx.TabIndex = 26;
			this.m_lblValFx.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[0], 14F, System.Drawing.GraphicsUnit.Pixel);
			// 
			// m_lblValFy
			// 
			this.m_lblValFy.AutoSize = true;
			this.m_lblValFy.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
			this.m_lblValFy.Location = new System.Drawing.Point(152, 306);
			this.m_lblValFy.Name = "m_lblValFy";
			this.m_lblValFy.Size = new System.Drawing.Size(0, 12);
			this.m_lblValFy.TabIndex = 27;
			this.m_lblValFy.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[0], 14F, System.Drawing.GraphicsUnit.Pixel);
			// 
			// m_lblValCx
			// 
			this.m_lblValCx.AutoSize = true;
			this.m_lblValCx.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
			this.m_lblValCx.Location = new System.Drawing.Point(378, 282);
			this.m_lblValCx.Name = "m_lblValCx";
			this.m_lblValCx.Size = new System.Drawing.Size(0, 12);
			this.m_lblValCx.TabIndex = 28;
			this.m_lblValCx.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[0], 14F, System.Drawing.GraphicsUnit.Pixel);
			// 
			// m_lblValCy
			// 
			this.m_lblValCy.AutoSize = true;
			this.m_lblValCy.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
			this.m_lblValCy.Location = new System.Drawing.Point(378, 306);
			this.m_lblValCy.Name = "m_lblValCy";
			this.m_lblValCy.Size = new System.Drawing.Size(0, 12);
			this.m_lblValCy.TabIndex = 29;
			this.m_lblValCy.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[0], 14F, System.Drawing.GraphicsUnit.Pixel);
			// 
			// m_lblValK1
			// 
			this.m_lblValK1.AutoSize = true;
			this.m_lblValK1.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
			this.m_lblValK1.Location = new System.Drawing.Point(117, 390);
			this.m_lblValK1.Name = "m_lblValK1";
			this.m_lblValK1.Size = new System.Drawing.Size(0, 12);
			this.m_lblValK1.TabIndex = 30;
			this.m_lblValK1.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[0], 14F, System.Drawing.GraphicsUnit.Pixel);
			// 
			// m_lblValK2
			// 
			this.m_lblValK2.AutoSize = true;
			this.m_lblValK2.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
			this.m_lblValK2.Location = new System.Drawing.Point(117, 414);
			this.m_lblValK2.Name = "m_lblValK2";
			this.m_lblValK2.Size = new System.Drawing.Size(0, 12);
			this.m_lblValK2.TabIndex = 31;
			this.m_lblValK2.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[0], 14F, System.Drawing.GraphicsUnit.Pixel);
			// 
			// m_lblValK3
			// 
			this.m_lblValK3.AutoSize = true;
			this.m_lblValK3.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
			this.m_lblValK3.Location = new System.Drawing.Point(117, 437);
			this.m_lblValK3.Name = "m_lblValK3";
			this.m_lblValK3.Size = new System.Drawing.Size(0, 12);
			this.m_lblValK3.TabIndex = 32;
			this.m_lblValK3.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[0], 14F, System.Drawing.GraphicsUnit.Pixel);
			// 
			// m_lblValP1
			// 
			this.m_lblValP1.AutoSize = true;
			this.m_lblValP1.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
			this.m_lblValP1.Location = new System.Drawing.Point(344, 390);
			this.m_lblValP1.Name = "m_lblValP1";
			this.m_lblValP1.Size = new System.Drawing.Size(0, 12);
			this.m_lblValP1.TabIndex = 33;
			this.m_lblValP1.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[0], 14F, System.Drawing.GraphicsUnit.Pixel);
			// 
			// m_lblValP2
			// 
			this.m_lblValP2.AutoSize = true;
			this.m_lblValP2.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
			this.m_lblValP2.Location = new System.Drawing.Point(344, 414);
			this.m_lblValP2.Name = "m_lblValP2";
			this.m_lblValP2.Size = new System.Drawing.Size(0, 12);
			this.m_lblValP2.TabIndex = 34;
			this.m_lblValP2.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[0], 14F, System.Drawing.GraphicsUnit.Pixel);
			// 
			// m_lblFov
			// 
			this.m_lblFov.AutoSize = true;
			this.m_lblFov.ForeColor = System.Drawing.Color.White;
			this.m_lblFov.Location = new System.Drawing.Point(74, 251);
			this.m_lblFov.Name = "m_lblFov";
			this.m_lblFov.Size = new System.Drawing.Size(62, 12);
			this.m_lblFov.TabIndex = 8;
			this.m_lblFov.Text = "FoV (degree)";
			this.m_lblFov.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 16F, System.Drawing.GraphicsUnit.Pixel);
			// 
			// m_lblFovH
			// 
			this.m_lblFovH.AutoSize = true;
			this.m_lblFovH.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
			this.m_lblFovH.Location = new System.Drawing.Point(304, 390);
			this.m_lblFovH.Name = "m_lblFovH";
			this.m_lblFovH.Size = new System.Drawing.Size(17, 12);
			this.m_lblFovH.TabIndex = 17;
			this.m_lblFovH.Text = "Horizontal";
			this.m_lblFovH.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14F, System.Drawing.GraphicsUnit.Pixel);
			// 
			// m_lblValFovH
			// 
			this.m_lblValFovH.AutoSize = true;
			this.m_lblValFovH.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
			this.m_lblValFovH.Location = new System.Drawing.Point(344, 414);
			this.m_lblValFovH.Name = "m_lblValFovH";
			this.m_lblValFovH.Size = new System.Drawing.Size(0, 12);
			this.m_lblValFovH.TabIndex = 34;
			this.m_lblValFovH.Text = "0";
			this.m_lblValFovH.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[0], 14F, System.Drawing.GraphicsUnit.Pixel);
			// 
			// m_lblFovV
			// 
			this.m_lblFovV.AutoSize = true;
			this.m_lblFovV.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
			this.m_lblFovV.Location = new System.Drawing.Point(304, 390);
			this.m_lblFovV.Name = "m_lblFovV";
			this.m_lblFovV.Size = new System.Drawing.Size(17, 12);
			this.m_lblFovV.TabIndex = 17;
			this.m_lblFovV.Text = "Vertical";
			this.m_lblFovV.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14F, System.Drawing.GraphicsUnit.Pixel);
			// 
			// m_lblValFovV
			// 
			this.m_lblValFovV.AutoSize = true;
			this.m_lblValFovV.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
			this.m_lblValFovV.Location = new System.Drawing.Point(344, 414);
			this.m_lblValFovV.Name = "m_lblValFovV";
			this.m_lblValFovV.Size = new System.Drawing.Size(0, 12);
			this.m_lblValFovV.TabIndex = 34;
			this.m_lblValFovV.Text = "0";
			this.m_lblValFovV.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[0], 14F, System.Drawing.GraphicsUnit.Pixel);
			// 
			// m_pbClose
			// 
			this.m_pbClose.Image = global::VPTool.Properties.Resources.close;
			this.m_pbClose.Location = new System.Drawing.Point(160, 500);
			this.m_pbClose.Name = "m_btnClose";
			this.m_pbClose.Size = new System.Drawing.Size(96, 36);
			this.m_pbClose.TabIndex = 35;
			this.m_pbClose.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.m_pbClose.Click += new System.EventHandler(this.m_pbClose_Click);
			this.m_pbClose.MouseHover += new System.EventHandler(this.M_pbClose_MouseHover);
			this.m_pbClose.MouseLeave += new System.EventHandler(this.M_pbClose_MouseLeave);
			this.m_pbClose.MouseDown += new System.Windows.Forms.MouseEventHandler(this.M_pbClose_MouseDown);
			// 
			// m_btnExportAs
			// 
			this.m_btnExportAs.ForeColor = System.Drawing.ColorTranslator.FromHtml("#212A39");
			this.m_btnExportAs.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_btnExportAs.Location = new System.Drawing.Point(325, 500);
			this.m_btnExportAs.Name = "m_btnExportAs";
			this.m_btnExportAs.Size = new System.Drawing.Size(130, 36);
			this.m_btnExportAs.TabIndex = 36;
			this.m_btnExportAs.Text = "Export as...";
			this.m_btnExportAs.Click += new System.EventHandler(this.m_btnExportAs_Click);
			this.m_btnExportAs.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 16F, System.Drawing.GraphicsUnit.Pixel);
			// 
			// m_pbGreen
			// 
			this.m_pbGreen.Image = global::VPTool.Properties.Resources.CaliSuccess;
			this.m_pbGreen.Location = new System.Drawing.Point(222, 12);
			this.m_pbGreen.Name = "m_pbGreen";
			this.m_pbGreen.Size = new System.Drawing.Size(24, 24);
			this.m_pbGreen.TabIndex = 37;
			this.m_pbGreen.TabStop = false;
			// 
			// m_lblCalibSucc
			// 
			this.m_lblCalibSucc.AutoSize = true;
			this.m_lblCalibSucc.ForeColor = System.Drawing.Color.White;
			this.m_lblCalibSucc.Location = new System.Drawing.Point(147, 62);
			this.m_lblCalibSucc.Name = "m_lblCalibSucc";
			this.m_lblCalibSucc.Size = new System.Drawing.Size(320, 24);
			this.m_lblCalibSucc.TabIndex = 38;
			this.m_lblCalibSucc.Text = "Calibration successful";
			this.m_lblCalibSucc.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 18F, System.Drawing.GraphicsUnit.Pixel);
			// 
			// m_pbCopy
			// 
			this.m_pbCopy.Image = global::VPTool.Properties.Resources.copy;
			this.m_pbCopy.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.m_pbCopy.Location = new System.Drawing.Point(195, 119);
			this.m_pbCopy.Name = "m_pbCopy";
			this.m_pbCopy.Size = new System.Drawing.Size(22, 22);
			this.m_pbCopy.TabIndex = 39;
			this.m_pbCopy.TabStop = false;
			this.m_pbCopy.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sRhColorHover);
			// 
			// m_pbDivider1
			// 
			this.m_pbDivider1.Image = global::VPTool.Properties.Resources.Divider;
			this.m_pbDivider1.Location = new System.Drawing.Point(44, 238);
			this.m_pbDivider1.Name = "m_pbDivider1";
			this.m_pbDivider1.Size = new System.Drawing.Size(533, 1);
			this.m_pbDivider1.TabIndex = 40;
			this.m_pbDivider1.TabStop = false;
			// 
			// m_pbDivider2
			// 
			this.m_pbDivider2.Image = global::VPTool.Properties.Resources.Divider;
			this.m_pbDivider2.Location = new System.Drawing.Point(44, 334);
			this.m_pbDivider2.Name = "m_pbDivider2";
			this.m_pbDivider2.Size = new System.Drawing.Size(533, 1);
			this.m_pbDivider2.TabIndex = 41;
			this.m_pbDivider2.TabStop = false;
			// 
			// m_pbDivider3
			// 
			this.m_pbDivider3.Image = global::VPTool.Properties.Resources.Divider;
			this.m_pbDivider3.Location = new System.Drawing.Point(44, 334);
			this.m_pbDivider3.Name = "m_pbDivider3";
			this.m_pbDivider3.Size = new System.Drawing.Size(533, 1);
			this.m_pbDivider3.TabIndex = 41;
			this.m_pbDivider3.TabStop = false;
			// 
			// m_pbDivider4
			// 
			this.m_pbDivider4.Image = global::VPTool.Properties.Resources.Divider;
			this.m_pbDivider4.Location = new System.Drawing.Point(44, 334);
			this.m_pbDivider4.Name = "m_pbDivider3";
			this.m_pbDivider4.Size = new System.Drawing.Size(533, 1);
			this.m_pbDivider4.TabIndex = 41;
			this.m_pbDivider4.TabStop = false;
			// 
			// pgCalibResult
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(632, 680);
			this.ControlBox = false;
			this.Controls.Add(this.m_lblCalibSucc);
			this.Controls.Add(this.m_btnExportAs);
			this.Controls.Add(this.m_pbClose);
			this.m_pnlExact.BackColor = System.Drawing.ColorTranslator.FromHtml("#364356");
			this.m_pnlExact.Paint += new System.Windows.Forms.PaintEventHandler(this.M_pnlExact_Paint);
			this.m_pnlExact.Controls.Add(this.m_pbDivider4);
			this.m_pnlExact.Controls.Add(this.m_pbDivider3);
			this.m_pnlExact.Controls.Add(this.m_pbDivider2);
			this.m_pnlExact.Controls.Add(this.m_pbDivider1);
			this.m_pnlExact.Controls.Add(this.m_pbCopy);
			this.m_pnlExact.Controls.Add(this.m_lblFov);
			this.m_pnlExact.Controls.Add(this.m_lblValFovV);
			this.m_pnlExact.Controls.Add(this.m_lblFovV);
			this.m_pnlExact.Controls.Add(this.m_lblValFovH);
			this.m_pnlExact.Controls.Add(this.m_lblFovH);
			this.m_pnlExact.Controls.Add(this.m_lblValP2);
			this.m_pnlExact.Controls.Add(this.m_lblValP1);
			this.m_pnlExact.Controls.Add(this.m_lblValK3);
			this.m_pnlExact.Controls.Add(this.m_lblValK2);
			this.m_pnlExact.Controls.Add(this.m_lblValK1);
			this.m_pnlExact.Controls.Add(this.m_lblValCy);
			this.m_pnlExact.Controls.Add(this.m_lblValCx);
			this.m_pnlExact.Controls.Add(this.m_lblValFy);
			this.m_pnlExact.Controls.Add(this.m_lblValFx);
			this.m_pnlExact.Controls.Add(this.m_lblValZ);
			this.m_pnlExact.Controls.Add(this.m_lblValY);
			this.m_pnlExact.Controls.Add(this.m_lblValX);
			this.m_pnlExact.Controls.Add(this.m_lblValRZ);
			this.m_pnlExact.Controls.Add(this.m_lblValRY);
			this.m_pnlExact.Controls.Add(this.m_lblValRX);
			this.m_pnlExact.Controls.Add(this.m_lblK3);
			this.m_pnlExact.Controls.Add(this.m_lblP2);
			this.m_pnlExact.Controls.Add(this.m_lblP1);
			this.m_pnlExact.Controls.Add(this.m_lblK2);
			this.m_pnlExact.Controls.Add(this.m_lblK1);
			this.m_pnlExact.Controls.Add(this.m_lblDistort);
			this.m_pnlExact.Controls.Add(this.m_lblCy);
			this.m_pnlExact.Controls.Add(this.m_lblCx);
			this.m_pnlExact.Controls.Add(this.m_lblIC);
			this.m_pnlExact.Controls.Add(this.m_lblFy);
			this.m_pnlExact.Controls.Add(this.m_lblFx);
			this.m_pnlExact.Controls.Add(this.m_lblFL);
			this.m_pnlExact.Controls.Add(this.m_lblZ);
			this.m_pnlExact.Controls.Add(this.m_lblY);
			this.m_pnlExact.Controls.Add(this.m_lblX);
			this.m_pnlExact.Controls.Add(this.m_lblTranslation);
			this.m_pnlExact.Controls.Add(this.m_lblRZ);
			this.m_pnlExact.Controls.Add(this.m_lblRY);
			this.m_pnlExact.Controls.Add(this.m_lblRX);
			this.m_pnlExact.Controls.Add(this.m_lblValFmm);
			this.m_pnlExact.Controls.Add(this.m_lblFmm);
			this.m_CtrlBase.BackColor = System.Drawing.ColorTranslator.FromHtml("#364356");
			this.m_CtrlBase.Controls.Add(this.m_pnlExact);
			this.Controls.Add(this.m_CtrlBase);
			this.Controls.Add(this.m_pnlTitle);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "pgCalibResult";
			this.Load += new System.EventHandler(this.pgCalibResult_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_pbGreen)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pbCopy)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pbDivider1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pbDivider2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pbDivider3)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
