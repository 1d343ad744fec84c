/*
 * Shows a borderless, round-cornered calibration-failure dialog whose size, buttons and body text
 * all depend on the shared error code Program.m_ctrl.m_nCalibErr. The constructor reads that code
 * once to size the form and lay out either one OK button or a Cancel and Try again pair, then
 * centres the icon and title. OnPaint reads the same code on every repaint to draw the body lines
 * under the title and, for some codes, to place the troubleshooting link or the extra picture. The
 * button handlers close the dialog and report back by posting a message to the main window handle,
 * or in multi-lens mode may first open a pgContinueCalib dialog.
 */
using CsView;
using CsMod;
using CsFont;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Resources;
using System.Drawing;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using static CsMod.ConstDef;

namespace VPTool
{
    /// <summary>
    /// The constructor and OnPaint both switch on m_nCalibErr, so a new error code needs a case in
    /// each: a size and button choice in the constructor and its text lines in OnPaint. A code that
    /// has no case in OnPaint shows only the icon, the title and the buttons.
    /// </summary>
    public class pgCalibFailed : Form
    {
        /// <summary>
        /// Serves both layouts: setOneBtn labels it OK and setTwoBtn labels it Try again, and
        /// M_btnOk_MouseClick tells the two apart by that text alone.
        /// </summary>
        VPPrimaryBtn m_btnOk = new VPPrimaryBtn();
        PictureBox m_pbWarning;
        Label m_lblTitle;
        Label m_lblContent;
        /// <summary>
        /// Added to the form only for code 3, where the constructor sets its image and size;
        /// OnPaint then moves it under the text on each repaint.
        /// </summary>
        PictureBox m_pbGimbalLock = new PictureBox();
        VPSecondaryBtn m_btnCancel = new VPSecondaryBtn();
        /// <summary>
        /// Its text, link range, font and position are set in OnPaint, and it is added to Controls
        /// only for codes 5, 6, 13, 16 and 17. The click handler is attached once, in the
        /// constructor.
        /// </summary>
        LinkLabel m_lnklblPdf = new LinkLabel();
        private System.ComponentModel.IContainer components = null;
        
        public pgCalibFailed()
        {
            InitializeComponent();

            // The designer label stays hidden, so the text assigned to it for code 1 is not shown;
            // all visible body text is drawn in OnPaint instead.
            this.m_lblContent.Visible = false;

            // ClientSize must be set before setOneBtn or setTwoBtn runs, because both place
            // buttons from the form's current Width and Bottom. Codes 2 and 8 to 12 get the
            // 400x225 two-button layout; any code not listed gets the same size with a single OK
            // button.
            switch (Program.m_ctrl.m_nCalibErr)
            {
                case 1:
                    m_lblContent.Text = "Please check the file path and then recalibrate.";
                    setOneBtn();
                    break;
                case 3:
                    // The taller form leaves room for two text lines plus the 160-pixel-high
                    // picture that OnPaint places below them, above the OK button.
                    this.ClientSize = new Size(520,400);
                    m_pbGimbalLock.Visible = true;
                    m_pbGimbalLock.Image = Properties.Resources.gimbal_lock;
                    m_pbGimbalLock.Size = new Size(218, 160);
                    m_pbGimbalLock.SizeMode = PictureBoxSizeMode.Zoom;
                    this.Controls.Add(m_pbGimbalLock);
                    setOneBtn();
                    break;
                case 4:
                    this.ClientSize = new Size(520, 232);
                    setOneBtn();
                    break;
                case 5:
                    this.ClientSize = new Size(520,330);
                    setOneBtn();
                    break;
                case 6:
                    ClientSize = new Size(520,320);
                    setOneBtn();
                    break;
                case 13:
                    ClientSize = new Size(520, 320);
                    setOneBtn();
                    break;
                case 14:
                    ClientSize = new Size(520,300);
                    setOneBtn();
                    break;
                case 16:
                    ClientSize = new Size(520, 320);
                    setOneBtn();
                    break;
                case 17:
                    ClientSize = new Size(520, 320);
                    setOneBtn();
                    break;
                case 2:
                    ClientSize = new Size(400,225);
                    setTwoBtn();
                    break;
                case 8:
                    ClientSize = new Size(400,225);
                    setTwoBtn();
                    break;
                case 9:
                    ClientSize = new Size(400,225);
                    setTwoBtn();
                    break;
                case 10:
                    ClientSize = new Size(400,225);
                    setTwoBtn();
                    break;
                case 11:
                    ClientSize = new Size(400,225);
                    setTwoBtn();
                    break;
                case 12:
                    ClientSize = new Size(400,225);
                    setTwoBtn();
                    break;
                default:
                    ClientSize = new Size(400,225);
                    setOneBtn();
                    break;
            }

            // With no border, Width equals the client width, so this centres in the visible area:
            // for width 520 and the 24-pixel icon, iX = 260 - 12 = 248.
            int iY = 28;
            int iX = this.Width / 2 - m_pbWarning.Width / 2;
            m_pbWarning.Location = new Point(iX, iY);

            // The title sits 12 pixels under the icon, so with icon top 28 and height 24 it starts
            // at y 64. It auto-sizes, so its width here is that of its designer text and font.
            iY = m_pbWarning.Location.Y + m_pbWarning.Height + 12;
            iX = this.Width / 2 - m_lblTitle.Width / 2;
            m_lblTitle.Location = new Point(iX, iY);
            m_lblTitle.ForeColor = Color.White;

            iY = m_lblTitle.Location.Y + m_lblTitle.Height + 8;
            iX = this.Width / 2 - m_lblContent.Width / 2;
            m_lblContent.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
            m_lblContent.Location = new Point(iX, iY);

            // MouseClick fires for a click anywhere on the label, not only inside its link range,
            // so the whole line opens the PDF.
            m_lnklblPdf.MouseClick += new MouseEventHandler(M_lnklblPdf_MouseClick);
            m_lnklblPdf.LinkColor = ColorTranslator.FromHtml("#33C2E9");

            // Set after the layout so the whole dialog, and the Clear in OnPaint, use this dark
            // background.
            this.BackColor = ColorTranslator.FromHtml("#212A39");


            // Clips the window to a rounded rectangle with 5-pixel corner ellipses. It runs last
            // so it uses the final size chosen in the switch; a later size change would leave this
            // region as it is.
            this.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, this.Width, this.Height, 5, 5));
        }

        /// <summary>
        /// Win32 GDI call that returns a region handle for a rectangle whose corners are rounded by
        /// the given ellipse width and height.
        /// </summary>
        [DllImport("Gdi32.dll")]
        private static extern IntPtr CreateRoundRectRgn(
            int nLeftRect, int nTopRect,
            int nRightRect, int nBottomRect,
            int nWidthEllipse, int nHeightEillipse
        );

        /// <summary>
        /// Opens the troubleshooting PDF stored in the executable's folder, either through the
        /// shell's PDF association or, when none is recorded for the user, with a browser picked
        /// from the default http handler.
        /// </summary>
        private void M_lnklblPdf_MouseClick(object sender, MouseEventArgs e)
        {

            try
            {
                // The PDF ships beside the executable, so it is looked up in the program's
                // folder, whatever the working directory is.
                string strPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Error_Code.pdf");

                // A UserChoice key for .pdf under the current user means the user has picked an
                // application for PDFs; its value is not read, only whether the key exists.
                using (RegistryKey userChoice = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\FileExts\\.pdf\\UserChoice"))
                {
                    if (userChoice != null)
                    {
                        // Handing the quoted path to explorer lets the shell open it with the
                        // registered PDF application; the quotes keep a path with spaces as a
                        // single argument.
                        Process.Start("explorer", "\"" + strPath + "\"");
                    }
                    else
                    {
                        //get default browser
                        string browserName = "iexplore.exe";
                        // No per-user PDF choice, so the program registered as the user's default
                        // http handler is used instead, identified by its Progid value.
                        using (RegistryKey userChoiceLM = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\Shell\\Associations\\UrlAssociations\\http\\UserChoice"))
                        {
                            if (userChoiceLM != null)
                            {
                                object progIdValue = userChoiceLM.GetValue("Progid");
                                if (progIdValue != null)
                                {
                                    // Case-insensitive substring tests in a fixed order, first
                                    // match wins; an unknown Progid, a missing value or a missing
                                    // key keeps the initial executable name.
                                    if (progIdValue.ToString().ToLower().Contains("chrome"))
                                        browserName = "chrome.exe";
                                    else if (progIdValue.ToString().ToLower().Contains("firefox"))
                                        browserName = "firefox.exe";
                                    else if (progIdValue.ToString().ToLower().Contains("msedge"))
                                        browserName = "msedge.exe";
                                    else if (progIdValue.ToString().ToLower().Contains("safari"))
                                        browserName = "safari.exe";
                                    else if (progIdValue.ToString().ToLower().Contains("opera"))
                                        browserName = "opera.exe";
                                }
                            }
                        }

                        // Launches the chosen executable by name with the quoted PDF path; if it
                        // cannot be started, Process.Start throws and the catch below handles it.
                        Process.Start(browserName, "\"" + strPath + "\"");
                    }
                }
            }
            catch (System.Exception e2)
            {
                // Any failure in the lookup or launch is logged under the LinkClicked tag and
                // swallowed, so the dialog stays open and the user sees no error.
                Program.m_ctrl.FormatLine("LinkClicked", e2.ToString());
            }
        }
        /// <summary>
        /// Draws the body text for the current error code line by line below the title; for codes
        /// 3, 5, 6, 13, 16 and 17 it also positions controls, so layout depends on a paint having
        /// happened.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            int iX, iY;
            System.Drawing.Font f = new Font(PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            string str = "";
            string[] str2 = new string[] { };
            System.Drawing.Brush b = new SolidBrush(ColorTranslator.FromHtml("#D5E2F2"));
            System.Drawing.Rectangle area = new System.Drawing.Rectangle();
            System.Drawing.StringFormat format = new System.Drawing.StringFormat();

            // One line per DrawString call: no wrapping, an ellipsis if a line overruns its
            // rectangle, and vertical centring inside the 16- or 18-pixel-high box.
            format.FormatFlags = StringFormatFlags.NoWrap;
            format.Trimming = StringTrimming.EllipsisCharacter;
            format.LineAlignment = StringAlignment.Center;

            // Clear wipes the whole client area first, so every line must be redrawn on each
            // paint; nothing drawn here persists between paints.
            e.Graphics.Clear(this.BackColor);

            // Codes without a case here, such as those that fall to the constructor's default,
            // draw no body text at all.
            switch (Program.m_ctrl.m_nCalibErr)
            {
                case 1:
                    iX = 32;
                    // Lines start 8 pixels under the title's bottom and step down 28 pixels each,
                    // 30 in codes 8 to 12; each rectangle starts at x 32 and is as wide as the
                    // form.
                    iY = m_lblTitle.Bottom + 8;
                    area = new Rectangle(iX, iY, this.Width, 16);
                    str2 = new string[] { "Please", "check", "the", "file", "path", "and", "then", "recalibrate." };
                    str = "Please check the file path and then recalibrate.";
                    e.Graphics.DrawString(str, f, b, area, format);
                    break;
                case 3:
                    iX = 32;
                    iY = m_lblTitle.Bottom + 8;
                    area = new Rectangle(iX, iY, this.Width, 16);
                    str = "A gimbal lock has occurred. Make sure the front side of the Rover";
                    e.Graphics.DrawString(str, f, b, area, format);

                    iY += 28;
                    area = new Rectangle(iX, iY, this.Width, 16);
                    str = "(OBRIREX logo) is parallel to the camera lens.";
                    e.Graphics.DrawString(str, f, b, area, format);

                    iY += 28;
                    // Centred horizontally: for width 520 and the 218-pixel picture, x = 260 - 109
                    // = 151. Its top is 56 pixels below the first text line.
                    m_pbGimbalLock.Location = new Point(this.Width / 2 - m_pbGimbalLock.Width / 2, iY);
                    m_pbGimbalLock.Visible = true;
                    break;
                case 4:
                    iX = 32;
                    iY = m_lblTitle.Bottom + 8;
                    area = new Rectangle(iX, iY, this.Width, 16);
                    str = "Please make sure the calibration board is clear enough and all the grids";
                    e.Graphics.DrawString(str, f, b, area, format);

                    iY += 28;
                    area = new Rectangle(iX, iY, this.Width, 16);
                    str = "exist in the screen then recalibrate.";
                    e.Graphics.DrawString(str, f, b, area, format);
                    break;
                case 5:
                    iX = 32;
                    iY = m_lblTitle.Bottom + 8;
                    area = new Rectangle(iX, iY, this.Width, 18);
                    str = "Error code [005]";
                    e.Graphics.DrawString(str, f, b, area, format);

                    iY += 28;
                    area = new Rectangle(iX, iY, this.Width, 16);
                    str = "An issue with your camera settings was detected. Please check the";
                    e.Graphics.DrawString(str, f, b, area, format);

                    iY += 28;
                    area = new Rectangle(iX, iY, this.Width, 16);
                    str = "error details and reconfigure your camera settings before calibrating";
                    e.Graphics.DrawString(str, f, b, area, format);

                    iY += 28;
                    area = new Rectangle(iX, iY, this.Width, 16);
                    str = "again.";
                    e.Graphics.DrawString(str, f, b, area, format);

                    // The link sits 48 pixels below the last line. With title bottom b, the four
                    // lines are at b+8, b+36, b+64 and b+92 and the link at b+140.
                    iY += 48;
                    // Start 8 and length 21 cover exactly "troubleshooting guide" in the text set
                    // four lines below, so editing that text means recomputing this range.
                    this.m_lnklblPdf.LinkArea = new LinkArea(8, 21);
                    this.m_lnklblPdf.Location = new Point(iX, iY);
                    this.m_lnklblPdf.Size = new Size(this.Width, 18);
                    this.m_lnklblPdf.Font = new Font(PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
                    this.m_lnklblPdf.Text = "See the troubleshooting guide for error details.";
                    this.m_lnklblPdf.ForeColor = ColorTranslator.FromHtml("#B6C3D6");
                    this.Controls.Add(this.m_lnklblPdf);
                    break;
                case 6:
                    iX = 32;
                    iY = m_lblTitle.Bottom + 8;
                    area = new Rectangle(iX, iY, this.Width, 18);
                    str = "Error code [006]";
                    e.Graphics.DrawString(str, f, b, area, format);

                    iY += 28;
                    area = new Rectangle(iX, iY, this.Width, 16);
                    str = "An issue with your hardware setup was detected. Please check the error";
                    e.Graphics.DrawString(str, f, b, area, format);

                    iY += 28;
                    area = new Rectangle(iX, iY, this.Width, 16);
                    str = "details and reconfigure your hardware setup before calibrating again.";
                    e.Graphics.DrawString(str, f, b, area, format);

                    // With three text lines the link lands at b+8+28+28+48 = b+112 for title
                    // bottom b, which fits the 320-pixel-high form above its button.
                    iY += 48;
                    this.m_lnklblPdf.LinkArea = new LinkArea(8, 21);
                    this.m_lnklblPdf.Location = new Point(iX, iY);
                    this.m_lnklblPdf.Size = new Size(this.Width, 18);
                    this.m_lnklblPdf.Font = new Font(PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
                    this.m_lnklblPdf.Text = "See the troubleshooting guide for error details.";
                    this.m_lnklblPdf.ForeColor = ColorTranslator.FromHtml("#B6C3D6");
                    this.Controls.Add(this.m_lnklblPdf);
                    break;
                case 13:
                    iX = 32;
                    iY = m_lblTitle.Bottom + 8;
                    area = new Rectangle(iX, iY, this.Width, 18);
                    str = "Error code [013]";
                    e.Graphics.DrawString(str, f, b, area, format);

                    iY += 28;
                    area = new Rectangle(iX, iY, this.Width, 16);
                    str = "An issue with your hardware setup was detected. Please check the error";
                    e.Graphics.DrawString(str, f, b, area, format);

                    iY += 28;
                    area = new Rectangle(iX, iY, this.Width, 16);
                    str = "details and reconfigure your hardware setup before calibrating again.";
                    e.Graphics.DrawString(str, f, b, area, format);

                    iY += 48;
                    this.m_lnklblPdf.LinkArea = new LinkArea(8, 21);
                    this.m_lnklblPdf.Location = new Point(iX, iY);
                    this.m_lnklblPdf.Size = new Size(this.Width, 18);
                    this.m_lnklblPdf.Font = new Font(PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
                    this.m_lnklblPdf.Text = "See the troubleshooting guide for error details.";
                    this.m_lnklblPdf.ForeColor = ColorTranslator.FromHtml("#B6C3D6");
                    this.Controls.Add(this.m_lnklblPdf);
                    break;
                case 14:
                    // Five lines in all; the continuation lines begin with spaces so they line up
                    // under the text of the numbered tips. The last line is at b+120, inside the
                    // 300-pixel-high form.
                    iX = 32;
                    iY = m_lblTitle.Bottom + 8;
                    area = new Rectangle(iX, iY, this.Width, 16);
                    str = "Calibration was unsuccessful. Here are some tips to resolve this issue:";
                    e.Graphics.DrawString(str, f, b, area, format);

                    iY += 28;
                    area = new Rectangle(iX, iY, this.Width, 16);
                    str = "1. Make sure the screws on Rover and OBRIREX Tracker are securely";
                    e.Graphics.DrawString(str, f, b, area, format);

                    iY += 28;
                    area = new Rectangle(iX, iY, this.Width, 16);
                    str = "    fastened.";
                    e.Graphics.DrawString(str, f, b, area, format);

                    iY += 28;
                    area = new Rectangle(iX, iY, this.Width, 16);
                    str = "2. Restart Mars and make sure the base stations are not moved after";
                    e.Graphics.DrawString(str, f, b, area, format);

                    iY += 28;
                    area = new Rectangle(iX, iY, this.Width, 16);
                    str = "    Mars is powered on.";
                    e.Graphics.DrawString(str, f, b, area, format);
                    break;
                case 16:
                    iX = 32;
                    iY = m_lblTitle.Bottom + 8;
                    area = new Rectangle(iX, iY, this.Width, 18);
                    str = "Error code [016]";
                    e.Graphics.DrawString(str, f, b, area, format);

                    iY += 28;
                    area = new Rectangle(iX, iY, this.Width, 16);
                    str = "An issue with your hardware setup was detected. Please check the error";
                    e.Graphics.DrawString(str, f, b, area, format);

                    iY += 28;
                    area = new Rectangle(iX, iY, this.Width, 16);
                    str = "details and reconfigure your hardware setup before calibrating again.";
                    e.Graphics.DrawString(str, f, b, area, format);

                    iY += 48;
                    this.m_lnklblPdf.LinkArea = new LinkArea(8, 21);
                    this.m_lnklblPdf.Location = new Point(iX, iY);
                    this.m_lnklblPdf.Size = new Size(this.Width, 18);
                    this.m_lnklblPdf.Font = new Font(PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
                    this.m_lnklblPdf.Text = "See the troubleshooting guide for error details.";
                    this.m_lnklblPdf.ForeColor = ColorTranslator.FromHtml("#B6C3D6");
                    this.Controls.Add(this.m_lnklblPdf);
                    break;
                case 17:
                    iX = 32;
                    iY = m_lblTitle.Bottom + 8;
                    area = new Rectangle(iX, iY, this.Width, 18);
                    str = "Error code [017]";
                    e.Graphics.DrawString(str, f, b, area, format);

                    iY += 28;
                    area = new Rectangle(iX, iY, this.Width, 16);
                    str = "An issue with your hardware setup was detected. Please check the error";
                    e.Graphics.DrawString(str, f, b, area, format);

                    iY += 28;
                    area = new Rectangle(iX, iY, this.Width, 16);
                    str = "details and reconfigure your hardware setup before calibrating again.";
                    e.Graphics.DrawString(str, f, b, area, format);
                    iY += 48;
                    this.m_lnklblPdf.LinkArea = new LinkArea(8, 21);
                    this.m_lnklblPdf.Location = new Point(iX, iY);
                    this.m_lnklblPdf.Size = new Size(this.Width, 18);
                    this.m_lnklblPdf.Font = new Font(PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
                    this.m_lnklblPdf.Text = "See the troubleshooting guide for error details.";
                    this.m_lnklblPdf.ForeColor = ColorTranslator.FromHtml("#B6C3D6");
                    this.Controls.Add(this.m_lnklblPdf);
                    break;
                case 2:
                    // Two short lines fit the 400x225 form that also holds the two buttons 21
                    // pixels above its lower edge.
                    iX = 32;
                    iY = m_lblTitle.Bottom + 8;
                    area = new Rectangle(iX, iY, this.Width, 18);
                    str = "A data processing error occurred. Try calibrating";
                    e.Graphics.DrawString(str, f, b, area, format);

                    iY += 28;
                    area = new Rectangle(iX, iY, this.Width, 16);
                    str = "again to resolve the issue.";
                    e.Graphics.DrawString(str, f, b, area, format);
                    break;
                case 8:
                    iX = 32;
                    iY = m_lblTitle.Bottom + 8;
                    area = new Rectangle(iX, iY, this.Width, 18);
                    str = "An unexpected error occurred. Try calibrating again";
                    e.Graphics.DrawString(str, f, b, area, format);

                    // The second line is 30 pixels lower here, against 28 in case 2, so codes 8 to
                    // 12 spread their two lines slightly further apart.
                    iY += 30;
                    area = new Rectangle(iX, iY, this.Width, 16);
                    str = "to resolve the issue.";
                    e.Graphics.DrawString(str, f, b, area, format);
                    break;
                case 9:
                    iX = 32;
                    iY = m_lblTitle.Bottom + 8;
                    area = new Rectangle(iX, iY, this.Width, 18);
                    str = "An unexpected error occurred. Try calibrating again";
                    e.Graphics.DrawString(str, f, b, area, format);

                    iY += 30;
                    area = new Rectangle(iX, iY, this.Width, 16);
                    str = "to resolve the issue.";
                    e.Graphics.DrawString(str, f, b, area, format);
                    break;
                case 10:
                    iX = 32;
                    iY = m_lblTitle.Bottom + 8;
                    area = new Rectangle(iX, iY, this.Width, 18);
                    str = "An unexpected error occurred. Try calibrating again";
                    e.Graphics.DrawString(str, f, b, area, format);

                    iY += 30;
                    area = new Rectangle(iX, iY, this.Width, 16);
                    str = "to resolve the issue.";
                    e.Graphics.DrawString(str, f, b, area, format);
                    break;
                case 11:
                    iX = 32;
                    iY = m_lblTitle.Bottom + 8;
                    area = new Rectangle(iX, iY, this.Width, 18);
                    str = "An unexpected error occurred. Try calibrating again";
                    e.Graphics.DrawString(str, f, b, area, format);

                    iY += 30;
                    area = new Rectangle(iX, iY, this.Width, 16);
                    str = "to resolve the issue.";
                    e.Graphics.DrawString(str, f, b, area, format);
                    break;
                case 12:
                    iX = 32;
                    iY = m_lblTitle.Bottom + 8;
                    area = new Rectangle(iX, iY, this.Width, 18);
                    str = "An unexpected error occurred. Try calibrating again";
                    e.Graphics.DrawString(str, f, b, area, format);

                    iY += 30;
                    area = new Rectangle(iX, iY, this.Width, 16);
                    str = "to resolve the issue.";
                    e.Graphics.DrawString(str, f, b, area, format);
                    break;
            }
        }

        /// <summary>
        /// Clears TopMost on each resize, including the ClientSize changes made in the constructor,
        /// so the dialog is not kept above other windows.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            this.TopMost = false;
        }

        /// <summary>
        /// Same lookup and launch as M_lnklblPdf_MouseClick, with the same logging on failure.
        /// </summary>
        private void m_lnklblPdf_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {

            try
            {
                // Resolves the PDF against the current working directory, not the executable's
                // folder, and uses a different file name, so the result depends on where the
                // process was started.
                string strPath = Path.Combine(Directory.GetCurrentDirectory(), "Error_Code_v7.3.pdf");

                using (RegistryKey userChoice = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\FileExts\\.pdf\\UserChoice"))
                {
                    if (userChoice != null)
                    {
                        Process.Start("explorer", "\"" + strPath + "\"");
                    }
                    else
                    {
                        //get default browser
                        string browserName = "iexplore.exe";
                        using (RegistryKey userChoiceLM = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\Shell\\Associations\\UrlAssociations\\http\\UserChoice"))
                        {
                            if (userChoiceLM != null)
                            {
                                object progIdValue = userChoiceLM.GetValue("Progid");
                                if (progIdValue != null)
                                {
                                    if (progIdValue.ToString().ToLower().Contains("chrome"))
                                        browserName = "chrome.exe";
                                    else if (progIdValue.ToString().ToLower().Contains("firefox"))
                                        browserName = "firefox.exe";
                                    else if (progIdValue.ToString().ToLower().Contains("msedge"))
                                        browserName = "msedge.exe";
                                    else if (progIdValue.ToString().ToLower().Contains("safari"))
                                        browserName = "safari.exe";
                                    else if (progIdValue.ToString().ToLower().Contains("opera"))
                                        browserName = "opera.exe";
                                }
                            }
                        }

                        Process.Start(browserName, "\"" + strPath + "\"");
                    }
                }
            }
            catch (System.Exception e2)
            {
                Program.m_ctrl.FormatLine("LinkClicked", e2.ToString());
            }
        }
        /// <summary>
        /// Draws the words side by side on one line, each at its own measured width plus a fixed
        /// gap, starting at the rectangle's left edge.
        /// </summary>
        private void DistributedDrawString(Graphics g, string[] text, System.Drawing.Font font, Brush brush, Rectangle layoutRect)
        {
            SizeF[] sizes = new SizeF[text.Length];
            float space;
            float offset;

            for (int i = 0; i < text.Length; i++)
                sizes[i] = g.MeasureString(text[i], font);

            // Half-pixel gap after each word: words 40 and 30 pixels wide starting at x 32 are
            // drawn at 32 and 72.5.
            space = 0.5f;

            offset = layoutRect.X;
            for (int i = 0; i < text.Length; i++)
            {
                // Every word uses the rectangle's Y; only X and Y of layoutRect matter, its width
                // and height are ignored, so nothing is clipped or trimmed.
                g.DrawString(text[i], font, brush, offset, layoutRect.Y);
                offset += sizes[i].Width + space;
            }
        }
        /// <summary>
        /// Lays out the Cancel and Try again pair centred along the bottom of the form; it must run
        /// after ClientSize is final.
        /// </summary>
        private void setTwoBtn()
        {
            m_btnCancel.Size = new Size(108, 36);
            // Placed from the form's Bottom, which is Top plus Height: with Top 0 and height 225,
            // a 36-pixel button's top is 225 - 21 - 36 = 168.
            int iY = this.Bottom - 21 - m_btnCancel.Height;
            // Cancel ends 8 pixels left of centre and Try again starts 8 pixels right of it: for
            // width 400, Cancel spans 92 to 200 and Try again 208 to 320, leaving a 16-pixel gap.
            int iX = this.Width / 2 - m_btnCancel.Width - 8;
            m_btnCancel.Font = new Font(PrivateFont.pfc.Families[2], 16, System.Drawing.FontStyle.Bold, GraphicsUnit.Pixel);
            // Each call adds a subscription, so this runs only once per form, from the
            // constructor.
            m_btnCancel.MouseClick += new MouseEventHandler(M_btnCancel_MouseClick);
            m_btnCancel.Text = "Cancel";
            m_btnCancel.Location = new Point(iX, iY);

            m_btnOk.Size = new Size(112, 36);
            iY = this.Bottom - 21 - m_btnOk.Height;
            iX = this.Width / 2 + 8;
            m_btnOk.Font = new Font(PrivateFont.pfc.Families[2], 16, System.Drawing.FontStyle.Bold, GraphicsUnit.Pixel);
            m_btnOk.MouseClick += new MouseEventHandler(M_btnOk_MouseClick);
            // M_btnOk_MouseClick compares against this exact text to choose the retry path.
            m_btnOk.Text = "Try again";
            m_btnOk.Location = new Point(iX, iY);

            this.Controls.Add(m_btnOk);
            this.Controls.Add(m_btnCancel);
        }

        /// <summary>
        /// Ends the dialog without retrying; what follows depends on multi-lens mode and whether
        /// m_dicCR holds entries.
        /// </summary>
        private void M_btnCancel_MouseClick(object sender, MouseEventArgs e)
        {
            if (Program.m_ctrl.m_bMultiLensMode)
            {
                // Hidden first so only the follow-up dialog is visible while it runs modally.
                this.Hide();
                DialogResult = DialogResult.Cancel;
                // With an empty m_dicCR, a multi-lens cancel closes without posting anything to
                // the main window.
                if (Program.m_ctrl.m_dicCR.Count > 0)
                {
                    pgContinueCalib pg = new pgContinueCalib(false);
                    pg.ShowDialog();
                }
            }
            else
                PostMessage(Program.m_ctrl.m_handleMainPg, nIdMsgUserDef, 0x19, 0x0E);
            // Runs only after any follow-up dialog has returned, because ShowDialog blocks until
            // it closes.
            this.Close();
        }
        /// <summary>
        /// Lays out the single OK button centred along the bottom; like setTwoBtn it needs the
        /// final ClientSize and subscribes the click handler on each call.
        /// </summary>
        private void setOneBtn()
        {
            m_btnOk.Size = new Size(96, 36);
            int iY = this.Bottom - 21 - m_btnOk.Height;
            // Centred from the 96-pixel width, then widened to 108 below, so with width 520 the
            // left edge is 212 and the button spans 212 to 320.
            int iX = this.Width / 2 - m_btnOk.Width / 2;
            m_btnOk.Font = new Font(PrivateFont.pfc.Families[2], 16, System.Drawing.FontStyle.Bold, GraphicsUnit.Pixel);
            m_btnOk.MouseClick += new MouseEventHandler(M_btnOk_MouseClick);
            m_btnOk.Text = "OK";
            m_btnOk.Location = new Point(iX, iY);
            m_btnOk.Size = new Size(108, 36);

            this.Controls.Add(m_btnOk);
        }
        /// <summary>
        /// Handles both the OK and the Try again button, which are the same control, and always
        /// closes the dialog afterwards.
        /// </summary>
        private void M_btnOk_MouseClick(object sender, MouseEventArgs e)
        {
            // The label set by setTwoBtn or setOneBtn selects the action, so those two texts must
            // stay in step with this check.
            if (m_btnOk.Text == "Try again")
            {
                this.DialogResult = DialogResult.Yes;
                // Retry posts 0x00 as the last message parameter, while OK and cancel post 0x0E;
                // PostMessage returns at once without waiting for the main window.
                PostMessage(Program.m_ctrl.m_handleMainPg, nIdMsgUserDef, 0x19, 0x00);
            }
            else
            {
                if (Program.m_ctrl.m_bMultiLensMode)
                {
                    // Hidden first so the follow-up dialog appears alone while this form waits for
                    // it.
                    this.Hide();
                    DialogResult = DialogResult.OK;
                    if (Program.m_ctrl.m_dicCR.Count > 0)
                    {
                        pgContinueCalib pg = new pgContinueCalib(false);
                        pg.ShowDialog();
                    }
                    else
                    {
                        // Multi-lens mode with nothing in m_dicCR sends the same notification as a
                        // single-lens OK.
                        PostMessage(Program.m_ctrl.m_handleMainPg, nIdMsgUserDef, 0x19, 0x0E);
                    }
                }
                else
                {
                    DialogResult = DialogResult.OK;
                    PostMessage(Program.m_ctrl.m_handleMainPg, nIdMsgUserDef, 0x19, 0x0E);
                }
            }
            // Setting DialogResult on a form shown with ShowDialog already ends its modal loop;
            // Close also ends the form when it was shown without ShowDialog.
            this.Close();
        }

        #region Windows Form 設計工具產生的程式碼
        /// <summary> 
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置 Managed 資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // base.Dispose also disposes the controls in the Controls collection, so the buttons,
            // picture and link label are freed here only once they have been added.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_pbWarning = new System.Windows.Forms.PictureBox();
            this.m_lblTitle = new System.Windows.Forms.Label();
            this.m_lblContent = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbWarning)).BeginInit();
            this.SuspendLayout();
            // 
            // m_pbWarning
            // 
            this.m_pbWarning.Image = global::VPTool.Properties.Resources.poseWarning;
            this.m_pbWarning.Location = new System.Drawing.Point(129, 12);
            this.m_pbWarning.Name = "m_pbWarning";
            this.m_pbWarning.Size = new System.Drawing.Size(24, 24);
            this.m_pbWarning.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.m_pbWarning.TabIndex = 0;
            this.m_pbWarning.TabStop = false;
            // 
            // m_lblTitle
            // 
            this.m_lblTitle.AutoSize = true;
            this.m_lblTitle.Font = new System.Drawing.Font(PrivateFont.pfc.Families[2], 18F, System.Drawing.GraphicsUnit.Pixel);
            this.m_lblTitle.Location = new System.Drawing.Point(66, 44);
            this.m_lblTitle.Name = "m_lblTitle";
            this.m_lblTitle.Size = new System.Drawing.Size(296, 24);
            this.m_lblTitle.TabIndex = 1;
            this.m_lblTitle.Text = "Unable to calibrate";
            // 
            // m_lblContent
            // 
            this.m_lblContent.AutoSize = true;
            this.m_lblContent.Font = new System.Drawing.Font(PrivateFont.pfc.Families[0], 14F, System.Drawing.GraphicsUnit.Pixel);
            this.m_lblContent.Location = new System.Drawing.Point(12, 82);
            this.m_lblContent.Name = "m_lblContent";
            this.m_lblContent.Size = new System.Drawing.Size(296, 24);
            this.m_lblContent.TabIndex = 2;
            this.m_lblContent.Text = "Calibration failed due to an unexpected error.";
            // 
            // pgCalibFailed
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(360, 194);
            this.ControlBox = false;
            this.Controls.Add(this.m_lblContent);
            this.Controls.Add(this.m_lblTitle);
            this.Controls.Add(this.m_pbWarning);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "pgCalibFailed";
            ((System.ComponentModel.ISupportInitialize)(this.m_pbWarning)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion




        #endregion
    }
}
