/*
 * A borderless dialog collects a file name, an export format and a destination folder, then asks
 * the shared controller Program.m_ctrl to write calibration data in that format. The constructor
 * starts a background task that polls m_bPauseThrd. When a click clears that flag, the task steps
 * the format drop-down panel open or shut on the UI thread through setFormatList, which sets the
 * flag again once the panel reaches its maximum or minimum height. Typing a name or picking a
 * format reruns the name checks (illegal characters, or an existing file with the format's prefix
 * and suffix) and the Export button's enable rule. Choosing a format may also replace the
 * destination folder with a default found under the user's profile, and closing the form sets
 * m_bStopThrd to end the background loop.
 */
namespace VPTool
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using CsFont;
    using CsMod;
    using CsView;
    using System.Security.Principal;
    public class pgDataExport : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns a GDI region handle with 5 px rounded corners; every caller wraps it in
        /// Region.FromHrgn to round the form, the buttons, the list panel and each list label.
        /// </summary>
        [DllImport("Gdi32.dll")]
        private static extern IntPtr CreateRoundRectRgn(int nLeftRect, int nTopRect, int nRightRect, int nBottomRect, int nWidthEllipse, int nHeightEillipse);
        /// <summary>
        /// Holds the task running threadUpdateFormat, started as the constructor's last step.
        /// </summary>
        private Task m_taskUpdateFormat = null;
        /// <summary>
        /// These strings are both the drop-down label texts and the values m_btnFileFormat.Text is
        /// compared against, so the leading space must match exactly. Indexes 0, 1 and 2 select the
        /// UE5_1_, UE5_0_ and Aximmetry_ prefixes in checkRepeatName and M_btnExport_Click.
        /// </summary>
        private readonly string[] supportedFormat = new string[] { " .ulens (Unreal 5.1)", " .ulens (Unreal 5.0)", " .xml (Aximmetry)" };
        /// <summary>
        /// Pixel width shared by the name box, both select buttons and the labels; list entries are
        /// 20 px narrower so they fit inside the panel at X = 10.
        /// </summary>
        private readonly int m_nLabelW = 456;
        private readonly string m_sColorRed = "#F53232";
        private readonly string m_sColorGrayBlue_txt = "#364356";
        private readonly string m_sCharactersErr = "These characters are not allowed: \" \\ / : | < > * ? ";
        private readonly string m_sFileNameRepeat = "File already exists";
        /// <summary>
        /// Path given by the caller; for the Aximmetry format, whether it is empty or contains
        /// "M.txt" chooses which writer runs.
        /// </summary>
        private string m_sFilePath = "";
        /// <summary>
        /// Last name-box text that was not the watermark. It stays "" until the user types, which
        /// lets the handlers tell the initial " Enter" watermark from real input.
        /// </summary>
        private string sPreviousInput = "";
        private string m_sTag = "pgDataExport";
        /// <summary>
        /// True while the format list is shut or opening. setFormatList flips it at each size
        /// limit, so the next unpaused run moves the panel the other way.
        /// </summary>
        private bool m_bCollapsed = true;
        /// <summary>
        /// Starts true because the box opens showing the watermark. TextChanged clears it for any
        /// other text, and Leave sets it again when the inner text box is empty.
        /// </summary>
        private bool m_bFileNameEmpty = true;
        /// <summary>
        /// Starts true, so the list stays at height 0 until the first click. Clicking the format
        /// button or a list entry clears it, and setFormatList sets it again at either size limit.
        /// </summary>
        private bool m_bPauseThrd = true;
        /// <summary>
        /// Volatile so the background loop sees the write made by OnFormClosed on the UI thread.
        /// </summary>
        private volatile bool m_bStopThrd = false;
        private SmallPicButton_select m_btnFileFormat = new SmallPicButton_select();
        private System.Windows.Forms.Panel m_pnlFormatList = new System.Windows.Forms.Panel();
        private SmallPicButton_folder m_btnDestFolder = new SmallPicButton_folder();
        /// <summary>
        /// Non-null only while a folder dialog is open, so a second folder click in that time does
        /// nothing.
        /// </summary>
        private System.Windows.Forms.FolderBrowserDialog m_folderBrowserDB = null;
        private VPPrimaryBtn m_btnExport;
        private VPSecondaryBtn m_btnCancel;
        private System.Windows.Forms.Label m_lblTitle;
        private System.Windows.Forms.Label m_lblFileName;
        private System.Windows.Forms.Label m_lblFileNameErr;
        private CustomTextBox m_txtFileName;
        private System.Windows.Forms.Label m_lblFormat;
        private System.Windows.Forms.Label m_lblDestFolder;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The constructor stacks the controls top to bottom. Each control is centred at Width / 2
        /// minus half its width, and each Y is the previous control's bottom plus an 8 px gap
        /// (label to field) or a 16 px gap (between groups).
        /// </summary>
        public pgDataExport(string sFilePath)
        {
            InitializeComponent();
            // initFormat fills the list panel and sets its MaximumSize, which the open animation
            // stops at; the following lines then start the panel at height 0, that is, shut.
            initFormat();
            m_sFilePath = sFilePath;
            BackColor = System.Drawing.ColorTranslator.FromHtml("#212A39");
            // Overrides the 520 x 390 client size set in InitializeComponent; every X below is
            // derived from this 530 px width.
            this.Size = new System.Drawing.Size(530, 410);
            m_pnlFormatList.Size = new System.Drawing.Size(m_nLabelW, 0);
            m_pnlFormatList.MinimumSize = new System.Drawing.Size(m_nLabelW, 0);
            m_pnlFormatList.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorGrayBlue_txt);
            this.Controls.Add(m_pnlFormatList);

            int Y = 24;
            // With Width 530 and a 456 px title, X = 265 - 228 = 37.
            int X = this.Width / 2 - m_lblTitle.Width / 2;
            m_lblTitle.Location = (new System.Drawing.Point(X, Y));

            Y = m_lblTitle.Location.Y + m_lblTitle.Height + 16;
            X = this.Width / 2 - m_lblFileName.Width / 2;
            m_lblFileName.Location = (new System.Drawing.Point(X, Y));
            Y = m_lblFileName.Location.Y + m_lblFileName.Height + 8;
            X = this.Width / 2 - m_txtFileName.Width / 2;
            m_txtFileName.Location = (new System.Drawing.Point(X, Y));
            Y = m_txtFileName.Location.Y + m_txtFileName.Height;
            X = m_txtFileName.Location.X;
            // The error label sits directly under the name box with no gap, filling the 16 px
            // space before the Format label.
            m_lblFileNameErr.Location = (new System.Drawing.Point(X, Y));

            Y = m_txtFileName.Location.Y + m_txtFileName.Height + 16;
            X = this.Width / 2 - m_lblFormat.Width / 2;
            m_lblFormat.Location = (new System.Drawing.Point(X, Y));
            Y = m_lblFormat.Location.Y + m_lblFormat.Height + 8;
            // Uses the Format label's width, which equals the button's 456 px, so both line up.
            X = this.Width / 2 - m_lblFormat.Width / 2;
            m_btnFileFormat.Location = (new System.Drawing.Point(X, Y));
            Y = m_btnFileFormat.Location.Y + m_btnFileFormat.Height;
            // The list panel hangs directly below the format button, so opening it covers the
            // destination controls.
            m_pnlFormatList.Location = (new System.Drawing.Point(X, Y));

            Y = m_btnFileFormat.Location.Y + m_btnFileFormat.Height + 16;
            X = this.Width / 2 - m_lblDestFolder.Width / 2;
            m_lblDestFolder.Location = (new System.Drawing.Point(X, Y));
            Y = m_lblDestFolder.Location.Y + m_lblDestFolder.Height + 8;
            X = this.Width / 2 - m_lblFormat.Width / 2;
            m_btnDestFolder.Location = (new System.Drawing.Point(X, Y));
            setTextDestFolder();

            // Export sits 8 px right of centre and Cancel 8 px left of it, leaving a 16 px gap,
            // both 24 px above the bottom edge.
            Y = this.Bottom - m_btnExport.Height - 24;
            X = this.Width / 2 + 8;
            m_btnExport.Location = (new System.Drawing.Point(X, Y));
            Y = this.Bottom - m_btnCancel.Height - 24;
            X = this.Width / 2 - 8 - m_btnCancel.Width;
            m_btnCancel.Location = (new System.Drawing.Point(X, Y));
            m_lblTitle.Text = "Export data";
            m_lblFileName.Text = "File name";
            m_lblFormat.Text = "Format";
            m_lblDestFolder.Text = "Destination folder";
            this.CenterToScreen();
            // Must follow the final size and centring so that the rounded region matches the
            // form's real width and height.
            this.Region = System.Drawing.Region.FromHrgn(CreateRoundRectRgn(0, 0, Width, Height, 5, 5));
            // Started last so that every control the loop touches exists; it begins paused because
            // m_bPauseThrd is true.
            m_taskUpdateFormat = Task.Factory.StartNew(() => threadUpdateFormat());
        }
        /// <summary>
        /// Replaces the controller's calibration dictionary with a new one holding three fixed
        /// results, then adds six entries to the focus mapping table. TryAdd leaves any key already
        /// in that table unchanged.
        /// </summary>
        private void test()
        {
            Program.m_ctrl.m_dicCR = new ConcurrentDictionary<string, CalibrationResult>();
            CalibrationResult stCalibrationResult = new CalibrationResult();
            stCalibrationResult.m_dZoomEncoder = 10;
            stCalibrationResult.m_dFocusEncoder = 100;
            stCalibrationResult.m_lsNorm_Fxy = new List<double>() { 0.8843470128827678, 1.5728231587666777 };
            stCalibrationResult.m_lsNorm_Cxy = new List<double>() { 0.4997943214181689, 0.4974857579816812 };
            stCalibrationResult.m_lsDistort = new List<double>() { -0.006944967132756011, -0.011644120494621569, 0, 0, 0};
            stCalibrationResult.m_lsTransform_Cam_Tc_before = new List<double>()
      {
        0.9997008452301659,
        0.02397721057311153,
        0.004828397697189568,
        -0.0001173984055640176,
        -0.0044699152669320785,
        -0.014982128980626452,
        0.9998777790130856,
        -0.19523657858371735,
        0.024046619485823872,
        -0.9996002433371888,
        -0.014870470909180478,
        0.05162506923079491,
        0,
        0,
        0,
        1.0
      };
            stCalibrationResult.m_lsImage_Resolution_list = new List<double>() { 3840, 2160 };
            stCalibrationResult.m_lsFovHV = new List<double>() { 58.96667403885365, 35.27088943941941};
            Program.m_ctrl.m_dicCR.TryAdd("Calibration_Origin_result_2022-11-20-15.01.01", stCalibrationResult);


            CalibrationResult stCalibrationResult2 = new CalibrationResult();
            stCalibrationResult2.m_dZoomEncoder = 20;
            stCalibrationResult2.m_dFocusEncoder = 20;
            stCalibrationResult2.m_lsNorm_Fxy = new List<double>() { 0.9843470128827678, 1.5728231587666777};
            stCalibrationResult2.m_lsNorm_Cxy = new List<double>() { 0.5997943214181689, 0.4974857579816812 };
            stCalibrationResult2.m_lsDistort = new List<double>() { -0.008944967132756011, -0.011644120494621569, 0, 0, 0};
            stCalibrationResult2.m_lsTransform_Cam_Tc_before = new List<double>()
      {
        0.9997008452301659,
        0.02397721057311153,
        0.004828397697189568,
        -0.0001173984055640176,
        -0.0044699152669320785,
        -0.014982128980626452,
        0.9998777790130856,
        -0.19523657858371735,
        0.024046619485823872,
        -0.9996002433371888,
        -0.014870470909180478,
        0.05162506923079491,
        0,
        0,
        0,
        1.0
      };
            stCalibrationResult2.m_lsImage_Resolution_list = new List<double>() { 3840, 2160 };
            stCalibrationResult2.m_lsFovHV = new List<double>() { 53.96667403885365,38.27088943941941};
            Program.m_ctrl.m_dicCR.TryAdd("Calibration_Origin_result_2022-11-20-15.02.01", stCalibrationResult2);

            CalibrationResult stCalibrationResult3 = new CalibrationResult();
            stCalibrationResult3.m_dZoomEncoder = 30;
            stCalibrationResult3.m_dFocusEncoder = 10;
            stCalibrationResult3.m_lsNorm_Fxy = new List<double>() { 0.9843470128827678, 1.7728231587666776};
            stCalibrationResult3.m_lsNorm_Cxy = new List<double>() { 0.5997943214181689, 0.4774857579816812 };
            stCalibrationResult3.m_lsDistort = new List<double>() { -0.008944967132756011, -0.03164412049462157, 0, 0, 0};
            stCalibrationResult3.m_lsTransform_Cam_Tc_before = new List<double>()
      {
        0.9997008452301659,
        0.02397721057311153,
        0.004828397697189568,
        -0.0001173984055640176,
        -0.0044699152669320785,
        -0.014982128980626452,
        0.9998777790130856,
        -0.19523657858371735,
        0.024046619485823872,
        -0.9996002433371888,
        -0.014870470909180478,
        0.05162506923079491,
        0,
        0,
        0,
        1.0
      };
            stCalibrationResult3.m_lsImage_Resolution_list = new List<double>() { 3840, 2160 };
            stCalibrationResult3.m_lsFovHV = new List<double>() { 57.96667403885365,37.27088943941941};
            Program.m_ctrl.m_dicCR.TryAdd("Calibration_Origin_result_2022-11-20-15.03.01", stCalibrationResult3);
            Program.m_ctrl.m_dicFocusMappingTbl.TryAdd(0.1, 40);
            Program.m_ctrl.m_dicFocusMappingTbl.TryAdd(2.3, 50);

            Program.m_ctrl.m_dicFocusMappingTbl.TryAdd(3.7, 80);
            Program.m_ctrl.m_dicFocusMappingTbl.TryAdd(4, 90);
            Program.m_ctrl.m_dicFocusMappingTbl.TryAdd(23, 850);
            Program.m_ctrl.m_dicFocusMappingTbl.TryAdd(8, 300);
        }
        /// <summary>
        /// Only ever sets the empty flag; clearing it is left to the TextChanged handler.
        /// </summary>
        private void M_txtFileName_Leave(object sender, EventArgs e)
        {
            if (m_txtFileName.textBox1.Text == "")
            {
                m_bFileNameEmpty = true;
            }
        }
        /// <summary>
        /// On the first click while the box still shows the watermark and nothing has been typed,
        /// this clears the text and switches to the brighter input colour; after real input, clicks
        /// leave the text alone.
        /// </summary>
        private void M_txtFileName_MouseDown(object sender, MouseEventArgs e)
        {
            if (m_txtFileName.Text == " Enter" && sPreviousInput == "")
            {
                m_txtFileName.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
                m_txtFileName.Text = "";
                m_txtFileName.Invalidate();
            }
        }
        private void M_txtFileName__TextChanged(object sender, EventArgs e)
        {
            // Any text other than " Enter" marks the name as present. " Enter" counts as empty
            // only while nothing has been typed before, so the flag keeps its last value if a
            // typed name later returns to " Enter".
            if (m_txtFileName.Text != " " + m_txtFileName.WatermarkText)
                m_bFileNameEmpty = false;
            else if (sPreviousInput == "" && m_txtFileName.Text == " " + m_txtFileName.WatermarkText)
            {
                m_bFileNameEmpty = true;
            }

            // This handler is also wired to the format button's TextChanged, so choosing a format
            // re-checks the name against that format's prefix and suffix.
            if (CheckFileNameValid(m_txtFileName.Text))
            {
                m_txtFileName.BorderColor = System.Drawing.ColorTranslator.FromHtml(m_sColorGrayBlue_txt);
                this.m_lblFileNameErr.Visible = false;
            }
            else
            {
                m_txtFileName.BorderColor = System.Drawing.ColorTranslator.FromHtml(m_sColorRed);
                this.m_lblFileNameErr.Visible = true;
            }
            checkExportBtnEnable();
            // The watermark, with or without its leading space, is never recorded as input.
            if (m_txtFileName.Text != "Enter" && m_txtFileName.Text != " Enter")
                sPreviousInput = m_txtFileName.Text;
        }
        /// <summary>
        /// The checks run in a fixed order. Illegal characters set the character message and return
        /// false. A clash with an existing export file sets the duplicate message, shows it with a
        /// red border and returns false. Otherwise the result is true, and an empty string passes.
        /// </summary>
        private bool CheckFileNameValid(string filename)
        {
            // IndexOfAny gives -1 only when no character from the invalid set appears.
            if (!(filename.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) == -1))
            {
                this.m_lblFileNameErr.Text = m_sCharactersErr;
                return false;
            }
            else if (checkRepeatName(filename))
            {
                m_txtFileName.BorderColor = System.Drawing.ColorTranslator.FromHtml(m_sColorRed);
                this.m_lblFileNameErr.Visible = true;
                this.m_lblFileNameErr.Text = m_sFileNameRepeat;
                return false;
            }
            else
                return true;
        }
        /// <summary>
        /// Same open and close stepping as setFormatList, but in 15 px steps and with no pausing.
        /// </summary>
        private void M_tmrCmb_Tick(object sender, EventArgs e)
        {
            if (m_bCollapsed)
            {
                this.m_btnFileFormat.Image = Properties.Resources.selectUp_small;
                m_pnlFormatList.Height += 15;
                m_pnlFormatList.BringToFront();
                // The region is as tall as the form, so the button's lower rounded corners fall
                // outside it and its bottom edge meets the opening list squarely.
                m_btnFileFormat.Region = System.Drawing.Region.FromHrgn(CreateRoundRectRgn(0, 0, m_btnFileFormat.Width, this.Height, 5, 5));
                this.m_btnFileFormat.ForeColor = System.Drawing.ColorTranslator.FromHtml("#6E7C8E"); 
                // Control height is clamped by MaximumSize, so a step that would overshoot lands
                // exactly on the limit and this equality still becomes true.
                if (m_pnlFormatList.Size.Height == m_pnlFormatList.MaximumSize.Height)
                {
                    m_bCollapsed = false;
                }

            }
            else
            {
                this.m_btnFileFormat.Image = Properties.Resources.selectDown_small;
                m_pnlFormatList.Height -= 15;
                m_btnFileFormat.Region = System.Drawing.Region.FromHrgn(CreateRoundRectRgn(0, 0, m_btnFileFormat.Width, m_btnFileFormat.Height, 5, 5));
                this.m_btnFileFormat.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
                if (m_pnlFormatList.Size.Height == m_pnlFormatList.MinimumSize.Height)
                {
                    m_bCollapsed = true;
                }
            }
        }
        private void M_btnFileFormat_MouseLeave(object sender, EventArgs e)
        {
            this.m_btnFileFormat.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorGrayBlue_txt);
        }
        private void M_btnFileFormat_MouseHover(object sender, EventArgs e)
        {
            this.m_btnFileFormat.BackColor = System.Drawing.ColorTranslator.FromHtml("#4B596C");
        }
        /// <summary>
        /// Only unpauses the loop; the direction comes from m_bCollapsed, so the same click opens a
        /// shut list and shuts an open one.
        /// </summary>
        private void M_btnFileFormat_MouseClick(object sender, MouseEventArgs e)
        {
            m_bPauseThrd = false;
        }
        private void M_btnDestFolder_MouseLeave(object sender, EventArgs e)
        {
            this.m_btnDestFolder.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorGrayBlue_txt);
        }
        private void M_btnDestFolder_MouseHover(object sender, EventArgs e)
        {
            this.m_btnDestFolder.BackColor = System.Drawing.ColorTranslator.FromHtml("#4B596C");
        }
        /// <summary>
        /// The folder dialog runs on its own STA thread, which the Windows Forms dialog needs,
        /// while the UI thread stays free.
        /// </summary>
        private void M_btnDestFolder_MouseClick(object sender, MouseEventArgs e)
        {
            Thread thread = new Thread(new ThreadStart(openFolderDir));
            thread.ApartmentState = ApartmentState.STA;
            thread.Start();
        }
        /// <summary>
        /// Runs on the worker thread started by M_btnDestFolder_MouseClick; setTextDestFolder
        /// marshals its own update onto the UI thread.
        /// </summary>
        private void openFolderDir()
        {
            if ((m_folderBrowserDB != null))
            {

            }
            else
            {
                m_folderBrowserDB = new System.Windows.Forms.FolderBrowserDialog();
                m_folderBrowserDB.Description = "Please select the target folder.";
                // The current export folder is preselected only if it still exists.
                if (Directory.Exists(Program.m_ctrl.m_sExportLensFilePath))
                {
                    m_folderBrowserDB.SelectedPath = Program.m_ctrl.m_sExportLensFilePath;
                }
                // A new TopMost form is passed as owner so the dialog appears above other windows.
                if (m_folderBrowserDB.ShowDialog(new Form() { TopMost = true }) == DialogResult.OK)
                {
                    Program.m_ctrl.m_sExportLensFilePath = m_folderBrowserDB.SelectedPath; //set the label with the new path
                    setTextDestFolder();
                    Invalidate();

                }
                // Cleared on every path, cancel included, so the next click can open a fresh
                // dialog.
                m_folderBrowserDB = null;
            }
        }

        /// <summary>
        /// Used by threadUpdateFormat to Invoke setFormatList on the UI thread.
        /// </summary>
        private delegate void DelUpdateCmb();
        /// <summary>
        /// Export stays disabled while nothing has been typed and the box is empty or shows the
        /// watermark. Otherwise it is enabled only if the name passes CheckFileNameValid, a format
        /// has replaced " Select format", and the name is not flagged as empty. The validity call
        /// may also update the error label.
        /// </summary>
        private void checkExportBtnEnable()
        {

            if ((sPreviousInput == "") && (!(m_txtFileName.Text != "" && m_txtFileName.Text != " " + m_txtFileName.WatermarkText) || m_txtFileName.Text == m_txtFileName.WatermarkText))
            {
                m_btnExport.Enabled = false;
            }
            else if (CheckFileNameValid(m_txtFileName.Text) && m_btnFileFormat.Text != " Select format" && !m_bFileNameEmpty)
            {
                m_btnExport.Enabled = true;
            }
            else
            {
                m_btnExport.Enabled = false;
            }
        }
        /// <summary>
        /// Builds the same folder\prefix+name+suffix path an export would write. Example: folder
        /// C:\Out, format Unreal 5.1 and name "lens" give C:\Out\UE5_1_lens.ulens. With no format
        /// chosen the prefix and suffix stay empty, so the check is for folder\name.
        /// </summary>
        private bool checkRepeatName(string sFileName)
        {
            string sSuffix = "";
            if (m_btnFileFormat.Text == supportedFormat[0])
            {
                sFileName = "UE5_1_" + sFileName;
                sSuffix = ".ulens";
            }
            else if (m_btnFileFormat.Text == supportedFormat[1])
            {
                sFileName = "UE5_0_" + sFileName;
                sSuffix = ".ulens";
            }
            else if (m_btnFileFormat.Text == supportedFormat[2])
            {
                sFileName = "Aximmetry_" + sFileName;
                sSuffix = ".xml";
            }
            string sTotalName = string.Format(@"{0}\{1}{2}", Program.m_ctrl.m_sExportLensFilePath, sFileName, sSuffix);
            if (File.Exists(sTotalName))
                return true;
            else
                return false;

        }

        /// <summary>
        /// Stores the trimmed name in the controller, then adds the format prefix before each
        /// writer call. It then opens the folder, resets the controller state and closes with OK.
        /// Any exception leaves the dialog open.
        /// </summary>
        private void M_btnExport_Click(object sender, EventArgs e)
        {
            string sRecord = "";
            try
            {
                Program.m_ctrl.m_sExportLensFileName = m_txtFileName.Text.Trim();

                // && binds tighter than ||. Multi-lens data is rebuilt either in multi-lens mode
                // when not adding or exporting from history, or when adding from history while
                // extracted results remain or the mapping list and the focus table differ in
                // count.
                if ((Program.m_ctrl.m_bMultiLensMode && !Program.m_ctrl.m_bAddFromHistory && !Program.m_ctrl.m_bExportFromHistory) || Program.m_ctrl.m_bAddFromHistory && (Program.m_ctrl.m_lssAddExtractLensCR.Count != 0 || Program.m_ctrl.m_lsMappingTbl.Count - Program.m_ctrl.m_dicFocusMappingTbl.Count != 0))
                {
                    Program.m_ctrl.ManageFocusMappingListAndTbl();
                    sRecord = Program.m_ctrl.writeResultJson_OriginData_MultiLens("");

                }


                // A false return from the linear-regression writer becomes an IOException, which
                // the catch below reports as a failed export.
                if (m_btnFileFormat.Text == supportedFormat[0])
                {
                    Program.m_ctrl.m_sExportLensFileName = "UE5_1_" + Program.m_ctrl.m_sExportLensFileName;
                    if (!Program.m_ctrl.writeResultJson_UE50_51_addEncoder_LinearRegression(enExportEngine.UE51))
                        throw new IOException("The lens file was not written.");
                    Program.m_ctrl.writeResultJson_UE50_51_addEncoder_originCurve(enExportEngine.UE51);
                }
                else if (m_btnFileFormat.Text == supportedFormat[1])
                {
                    Program.m_ctrl.m_sExportLensFileName = "UE5_0_" + Program.m_ctrl.m_sExportLensFileName;
                    if (!Program.m_ctrl.writeResultJson_UE50_51_addEncoder_LinearRegression(enExportEngine.UE50))
                        throw new IOException("The lens file was not written.");
                    Program.m_ctrl.writeResultJson_UE50_51_addEncoder_originCurve(enExportEngine.UE50);

                }
                else if (m_btnFileFormat.Text == supportedFormat[2])
                {
                    // The plain writer runs when a path was given that lacks "M.txt", or when no
                    // path was given outside multi-lens mode. Example: an empty path in multi-lens
                    // mode uses the encoder writer.
                    if (m_sFilePath != "" && !m_sFilePath.Contains("M.txt") || (m_sFilePath == "" && !Program.m_ctrl.m_bMultiLensMode))
                    {
                        Program.m_ctrl.m_sExportLensFileName = "Aximmetry_" + Program.m_ctrl.m_sExportLensFileName;
                        Program.m_ctrl.WriteResultXMLFile_Aximmetry();
                    }
                    else
                    {
                        Program.m_ctrl.m_sExportLensFileName = "Aximmetry_" + Program.m_ctrl.m_sExportLensFileName;
                        Program.m_ctrl.WriteResultXMLFile_Aximmetry_addEncoder();
                    }
                }
                if (Directory.Exists(Program.m_ctrl.m_sExportLensFilePath))
                {
                    // Process.Start on a directory opens it in the Windows shell after writing.
                    // Where no shell opens it (Mono), that is logged and the export still ends.
                    try { Process.Start(Program.m_ctrl.m_sExportLensFilePath); }
                    catch (Exception ex) { Program.m_ctrl.FormatLine(m_sTag, ex.ToString()); }
                }
                // Calibration parameters and the add-from-history flag are reset on success and on
                // failure alike. On failure the dialog stays open and says the export failed.
                Program.m_ctrl.ResetAllCalibrationPara();
                Program.m_ctrl.m_bAddFromHistory = false;
                // Setting DialogResult before Close reports success to whoever showed the dialog.
                DialogResult = System.Windows.Forms.DialogResult.OK;
                Close();


            }
            catch (Exception ex)
            {
                // Failures are logged under this form's tag with the full exception text.
                Program.m_ctrl.ResetAllCalibrationPara();
                Program.m_ctrl.m_bAddFromHistory = false;
                Program.m_ctrl.FormatLine(m_sTag, ex.ToString());
                CustomMessageBox.ShowMessage("Export failed.", MessageBoxButtons.OK, "", "", "");
            }

        }
        /// <summary>
        /// Sends the calibration page window the user-defined message with arguments 29 and -1,
        /// then closes without setting DialogResult.
        /// </summary>
        private void M_btnCancel_Click(object sender, EventArgs e)
        {
            ConstDef.SendMessage(Program.m_ctrl.m_handleCalibPg, ConstDef.nIdMsgUserDef, 29, -1);
            Close();
        }
        /// <summary>
        /// Copies the clicked label's text into the format button, which raises its TextChanged and
        /// re-checks the name. It then looks up the default folder for that format; a null result
        /// leaves the current folder unchanged.
        /// </summary>
        private void lsLblFormat_MouseClick(object sender, MouseEventArgs e)
        {
            Label lbl = (Label)sender;
            m_btnFileFormat.Text = lbl.Text;
            m_btnFileFormat.Image = Properties.Resources.selectDown_small;
            String sRetPath;
            if (m_btnFileFormat.Text == supportedFormat[2])
            {
                sRetPath = checkAXDefaultPath();
            }
            else
            {
                sRetPath = checkUE5DefaultPath();
            }
            if (sRetPath != null)
            {
                Program.m_ctrl.m_sExportLensFilePath = sRetPath;
                setTextDestFolder();
            }
            checkExportBtnEnable();

            m_bPauseThrd = false; //resume thread, otherwise it will make the panel collapsed.
        }
        private void lsLblFormat_MouseLeave(object sender, EventArgs e)
        {
            Label lbl = (Label)sender;
            lbl.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorGrayBlue_txt);
            lbl.ForeColor = System.Drawing.ColorTranslator.FromHtml("#B6C3D6");
        }
        private void lsLblFormat_MouseHover(object sender, EventArgs e)
        {
            Label lbl = (Label)sender;

            lbl.BackColor = System.Drawing.ColorTranslator.FromHtml("#596677");
            lbl.ForeColor = System.Drawing.ColorTranslator.FromHtml("#FFFFFF");
        }
        /// <summary>
        /// Stacks one label per format at X = 10, starting at Y = 4 with 8 px gaps. Labels are 40
        /// px tall, or 52 px if the text exceeds 30 characters. With the three short entries, Y
        /// runs 4, 52, 100 and ends at 148, which becomes the panel's maximum height.
        /// </summary>
        private void initFormat()
        {
            int nLocX = 10;
            int nLocY = 4;
            for (int i = 0; i < supportedFormat.Length; i++)
            {
                Label lbl = new Label();
                lbl.Text = supportedFormat[i];
                lbl.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorGrayBlue_txt);
                lbl.ForeColor = System.Drawing.ColorTranslator.FromHtml("#B6C3D6");
                lbl.Font = new System.Drawing.Font(PrivateFont.pfc.Families[0], 16, System.Drawing.GraphicsUnit.Pixel);
                if (lbl.Text.Length > 30)
                {
                    lbl.Size = new System.Drawing.Size(this.m_nLabelW - 20, 52);
                }
                else
                {
                    lbl.Size = new System.Drawing.Size(this.m_nLabelW - 20, 40);
                }
                lbl.Location = new System.Drawing.Point(nLocX, nLocY);
                lbl.Region = System.Drawing.Region.FromHrgn(CreateRoundRectRgn(0, 0, lbl.Width, lbl.Height, 5, 5));
                lbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                lbl.AutoSize = false;
                lbl.MouseHover += lsLblFormat_MouseHover;
                lbl.MouseLeave += lsLblFormat_MouseLeave;
                lbl.MouseClick += lsLblFormat_MouseClick;
                m_pnlFormatList.Controls.Add(lbl);
                nLocY = nLocY + lbl.Height + 8;

            }
            // The region starts at -1 and grows by 1 so the rounded outline covers the panel's
            // full maximum size.
            m_pnlFormatList.MaximumSize = new System.Drawing.Size(m_nLabelW - 1, nLocY);
            m_pnlFormatList.Region = System.Drawing.Region.FromHrgn(CreateRoundRectRgn(-1, -1, m_pnlFormatList.MaximumSize.Width + 1, m_pnlFormatList.MaximumSize.Height + 1, 5, 5));
        }
        /// <summary>
        /// Clears TopMost once shown so the dialog does not stay above other windows.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            TopMost = false;
            base.OnShown(e);
        }
        /// <summary>
        /// The background loop ends at its next check of this flag.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            m_bStopThrd = true;
            base.OnFormClosed(e);
        }
        /// <summary>
        /// Loops until the dialog closes. While paused it sleeps 1 ms per pass. While unpaused it
        /// calls setFormatList on the UI thread every pass; Invoke blocks until that call returns.
        /// Exceptions are logged and the loop continues.
        /// </summary>
        private void threadUpdateFormat()
        {
            while (!m_bStopThrd)
            {
                try
                {
                    if (!m_bPauseThrd)
                    {
                        // This branch has no sleep, so steps run back to back at the speed of the
                        // UI thread.
                        DelUpdateCmb del = new DelUpdateCmb(setFormatList);
                        this.Invoke(del);
                    }
                    else
                    {
                        Thread.Sleep(1);
                    }
                }
                catch (Exception ex)
                {
                    Program.m_ctrl.FormatLine("threadUpdateFormat", ex.StackTrace + ":" + ex.ToString());
                }
            }
        }
        /// <summary>
        /// Moves the panel 50 px per call. Opening from 0 gives 50, 100, then 150 clamped to 148,
        /// where it pauses and marks the list open. Shutting gives 98, 48, then a value clamped to
        /// 0, where it pauses, marks the list shut and hides the panel.
        /// </summary>
        private void setFormatList()
        {
            if (m_bCollapsed)
            {
                this.m_btnFileFormat.Image = Properties.Resources.selectUp_small;
                m_pnlFormatList.Visible = true;
                m_pnlFormatList.Height += 50;
                m_pnlFormatList.BringToFront();
                // Same tall region as the timer variant, squaring the button's bottom edge while
                // the list is open.
                m_btnFileFormat.Region = System.Drawing.Region.FromHrgn(CreateRoundRectRgn(0, 0, m_btnFileFormat.Width, this.Height, 5, 5));
                this.m_btnFileFormat.ForeColor = System.Drawing.ColorTranslator.FromHtml("#6E7C8E"); 
                if (m_pnlFormatList.Size.Height == m_pnlFormatList.MaximumSize.Height)
                {
                    m_bPauseThrd = true; //pause thread, otherwise it will maximum this panel
                    m_bCollapsed = false;
                }

            }
            else
            {
                this.m_btnFileFormat.Image = Properties.Resources.selectDown_small;
                m_pnlFormatList.Height -= 50;
                m_btnFileFormat.Region = System.Drawing.Region.FromHrgn(CreateRoundRectRgn(0, 0, m_btnFileFormat.Width, m_btnFileFormat.Height, 5, 5));
                this.m_btnFileFormat.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
                if (m_pnlFormatList.Size.Height == m_pnlFormatList.MinimumSize.Height)
                {
                    m_bPauseThrd = true; //pause thread, otherwise it will maximum this panel
                    m_bCollapsed = true;
                    // Mono can put a panel shrunk to 0 in quick steps back to its last height, where
                    // the closed list would cover the folder button, so it is hidden.
                    m_pnlFormatList.Visible = false;
                }
            }
        }
        private string checkUE5DefaultPath()
        {
            string user = WindowsIdentity.GetCurrent().Name.ToLower(); //取得目前使用這名稱
            string downloadPath = GetDownloadsPath();
            string filepath = downloadPath.Substring(0, downloadPath.IndexOf("Download") - 1);
            //preferred setting from user
            string docPath = filepath + @"\Documents\Unreal Projects";
            if (System.IO.Directory.Exists(docPath))
                return docPath;
            else if (System.IO.Directory.Exists(downloadPath))
                return downloadPath;
            else
                return null;
        }
        /// <summary>
        /// Uses the same profile derivation as checkUE5DefaultPath. It tries the Aximmetry DE
        /// cameras folder, then the Aximmetry one, then Downloads, and returns null if none exists.
        /// </summary>
        private string checkAXDefaultPath()
        {
            string user = WindowsIdentity.GetCurrent().Name; //取得目前使用這名稱
            string downloadPath = GetDownloadsPath();
            string filepath = downloadPath.Substring(0, downloadPath.IndexOf("Download") - 1);
            //preferred setting from user
            string userPath = filepath + @"\AppData\Roaming\Aximmetry DE\options__Installed\__DeviceSetups\CameraTracking\Cameras";
            string userPath2 = filepath + @"\AppData\Roaming\Aximmetry\options__Installed\__DeviceSetups\CameraTracking\Cameras";
            if (System.IO.Directory.Exists(userPath))
                return userPath;
            else if (System.IO.Directory.Exists(userPath2))
                return userPath2;
             else if (System.IO.Directory.Exists(downloadPath))
                return downloadPath;
            else
                return null;
        }

        /// <summary>
        /// Re-enters itself through Invoke when called off the UI thread, as it is from
        /// openFolderDir. Paths longer than 42 characters are shown as the first 10 characters,
        /// "...", and the last 32.
        /// </summary>
        private void setTextDestFolder()
        {
            if (this.InvokeRequired)
            {
                DelUpdateDir del = new DelUpdateDir(setTextDestFolder);
                this.Invoke(del);
            }
            else
            {


                if (Program.m_ctrl.m_sExportLensFilePath.Length > 42)
                {
                    // Example: a 50-character path gives diff 8, so the tail starts at index 18
                    // and keeps 32 characters, for 45 shown in all.
                    int diff = Program.m_ctrl.m_sExportLensFilePath.Length - 42;
                    m_btnDestFolder.Text = Program.m_ctrl.m_sExportLensFilePath.Substring(0, 10) + "..." + Program.m_ctrl.m_sExportLensFilePath.Substring(10 + diff, Program.m_ctrl.m_sExportLensFilePath.Length - (10 + diff));
                }
                else
                {
                    m_btnDestFolder.Text = Program.m_ctrl.m_sExportLensFilePath;
                }
            }
        }
        /// <summary>
        /// Used by setTextDestFolder to call itself on the UI thread.
        /// </summary>
        private delegate void DelUpdateDir();
        /// <summary>
        /// Returns the folder path in a COM-allocated wide string, which the caller must free with
        /// FreeCoTaskMem.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        private static extern int SHGetKnownFolderPath([MarshalAs(UnmanagedType.LPStruct)] Guid id, int flags, IntPtr token, out IntPtr path);
        /// <summary>
        /// Passed as the known-folder id by GetDownloadsPath.
        /// </summary>
        private static Guid FolderDownloads = new Guid("374DE290-123F-4565-9164-39C4925E467B");
        /// <summary>
        /// Throws NotSupportedException when the OS major version is below 6. The string is copied
        /// out before the finally block frees the native buffer, and freeing IntPtr.Zero does
        /// nothing.
        /// </summary>
        public static string GetDownloadsPath()
        {
            if (System.Environment.OSVersion.Version.Major < 6) throw new NotSupportedException();
            IntPtr pathPtr = IntPtr.Zero;
            try
            {
                SHGetKnownFolderPath(FolderDownloads, 0, IntPtr.Zero, out pathPtr);
                return Marshal.PtrToStringUni(pathPtr);
            }
            finally
            {
                Marshal.FreeCoTaskMem(pathPtr);
            }
        }

        /// <summary>
        /// Disposes the component container when one exists, then lets the base form dispose its
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls and sets their looks; the positions set here are replaced by the
        /// constructor's layout. Export starts disabled. Both the CustomTextBox and its inner
        /// textBox1 get MouseDown and Leave handlers, so a click or focus loss on either part is
        /// handled.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_btnExport = new CsView.VPPrimaryBtn();
            this.m_btnCancel = new CsView.VPSecondaryBtn();
            m_lblTitle = new System.Windows.Forms.Label();
            m_lblFileName = new System.Windows.Forms.Label();
            m_txtFileName = new CustomTextBox(m_nLabelW, 38);
            m_lblFileNameErr = new System.Windows.Forms.Label();
            m_lblFormat = new System.Windows.Forms.Label();
            m_lblDestFolder = new System.Windows.Forms.Label();
            SuspendLayout();
            // 
            // btnCancel
            // 
            this.m_btnCancel.Location = new System.Drawing.Point(213, 285);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(98, 36);
            this.m_btnCancel.TabIndex = 2;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new System.EventHandler(this.M_btnCancel_Click);
            this.m_btnCancel.ForeColor = System.Drawing.ColorTranslator.FromHtml("#B6C3D6");
            this.m_btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btnCancel.Font = new System.Drawing.Font(PrivateFont.pfc.Families[2], 16, System.Drawing.GraphicsUnit.Pixel);

            // 
            // btnExport
            // 
            this.m_btnExport.Location = new System.Drawing.Point(213, 285);
            this.m_btnExport.Name = "m_btnExport";
            this.m_btnExport.Size = new System.Drawing.Size(98, 36);
            this.m_btnExport.TabIndex = 2;
            this.m_btnExport.Text = "Export";
            this.m_btnExport.UseVisualStyleBackColor = true;
            this.m_btnExport.Click += new System.EventHandler(this.M_btnExport_Click);
            this.m_btnExport.ForeColor = System.Drawing.ColorTranslator.FromHtml("#B6C3D6"); 
            this.m_btnExport.BackColor = System.Drawing.ColorTranslator.FromHtml("#2A3649");
            this.m_btnExport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btnExport.Font = new System.Drawing.Font(PrivateFont.pfc.Families[2], 16, System.Drawing.GraphicsUnit.Pixel);
            this.m_btnExport.Enabled = false;
            // 
            // lblTitle
            // 
            m_lblTitle.AutoSize = true;
            m_lblTitle.ForeColor = System.Drawing.Color.White;
            m_lblTitle.Location = new System.Drawing.Point(158, 29);
            m_lblTitle.Name = "m_lblTitle";
            m_lblTitle.Size = new System.Drawing.Size(this.m_nLabelW, 24);
            m_lblTitle.TabIndex = 3;
            m_lblTitle.Font = new System.Drawing.Font(PrivateFont.pfc.Families[2], 18, System.Drawing.GraphicsUnit.Pixel);
            m_lblTitle.AutoSize = false;
            m_lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblFileName
            // 
            m_lblFileName.AutoSize = true;
            m_lblFileName.ForeColor = System.Drawing.ColorTranslator.FromHtml("#B6C3D6");
            m_lblFileName.Location = new System.Drawing.Point(65, 77);
            m_lblFileName.Name = "m_lblFileName";
            m_lblFileName.Size = new System.Drawing.Size(this.m_nLabelW, 24);
            m_lblFileName.TabIndex = 4;
            m_lblFileName.Font = new System.Drawing.Font(PrivateFont.pfc.Families[0], 14, System.Drawing.GraphicsUnit.Pixel);
            m_lblFileName.AutoSize = false;
            m_lblFileName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbFileName
            // 
            this.m_txtFileName.Location = new System.Drawing.Point(369, 488);
            this.m_txtFileName.Name = "m_txtFileName";
            this.m_txtFileName.TabIndex = 8;
            this.m_txtFileName.Size = new System.Drawing.Size(this.m_nLabelW, 38);
            this.m_txtFileName.textBox1.Size = new System.Drawing.Size(this.m_nLabelW - 20, 38);
            this.m_txtFileName.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorGrayBlue_txt);
            this.m_txtFileName.BorderColor = System.Drawing.ColorTranslator.FromHtml(m_sColorGrayBlue_txt);
            this.m_txtFileName.BorderFocusColor = System.Drawing.ColorTranslator.FromHtml(m_sColorGrayBlue_txt);
            this.m_txtFileName.Text = " Enter";
            this.m_txtFileName.WatermarkText = "Enter";
            this.m_txtFileName.ForeColor = System.Drawing.ColorTranslator.FromHtml("#6E7C8E");
            this.m_txtFileName.Font = new System.Drawing.Font(PrivateFont.pfc.Families[0], 16, System.Drawing.GraphicsUnit.Pixel);
            this.m_txtFileName._TextChanged += new System.EventHandler(this.M_txtFileName__TextChanged);
            this.m_txtFileName.textBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.M_txtFileName_MouseDown);
            this.m_txtFileName.MouseDown += new System.Windows.Forms.MouseEventHandler(this.M_txtFileName_MouseDown);
            this.m_txtFileName.Leave += new System.EventHandler(this.M_txtFileName_Leave);
            this.m_txtFileName.textBox1.Leave += new System.EventHandler(this.M_txtFileName_Leave);
            // 
            // lblFileNameErr
            // 
            m_lblFileNameErr.Name = "m_lblFileNameErr";
            m_lblFileNameErr.TabIndex = 12;
            m_lblFileNameErr.Text = m_sCharactersErr;
            m_lblFileNameErr.Font = new System.Drawing.Font(PrivateFont.pfc.Families[0], 12, System.Drawing.GraphicsUnit.Pixel);
            m_lblFileNameErr.ForeColor = System.Drawing.ColorTranslator.FromHtml(m_sColorRed);
            m_lblFileNameErr.Visible = false;
            m_lblFileNameErr.Size = new System.Drawing.Size(this.m_nLabelW, 16);
            // 
            // lblFormat
            // 
            m_lblFormat.AutoSize = true;
            m_lblFormat.ForeColor = System.Drawing.ColorTranslator.FromHtml("#B6C3D6");
            m_lblFormat.Location = new System.Drawing.Point(65, 77);
            m_lblFormat.Name = "m_lblFormat";
            m_lblFormat.Size = new System.Drawing.Size(this.m_nLabelW, 24);
            m_lblFormat.TabIndex = 4;
            m_lblFormat.Font = new System.Drawing.Font(PrivateFont.pfc.Families[0], 14, System.Drawing.GraphicsUnit.Pixel);
            m_lblFormat.AutoSize = false;
            m_lblFormat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            // 
            // btnFileFormat
            // 
            m_btnFileFormat.Text = " Select format";
            m_btnFileFormat.Image = Properties.Resources.selectDown_small;
            m_btnFileFormat.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorGrayBlue_txt);
            m_btnFileFormat.ForeColor = System.Drawing.ColorTranslator.FromHtml("#6E7C8E");
            m_btnFileFormat.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            m_btnFileFormat.FlatAppearance.BorderSize = 0;
            m_btnFileFormat.Font = new System.Drawing.Font(PrivateFont.pfc.Families[0], 16, System.Drawing.GraphicsUnit.Pixel);
            m_btnFileFormat.Size = new System.Drawing.Size(this.m_nLabelW, 38);
            m_btnFileFormat.Region = System.Drawing.Region.FromHrgn(CreateRoundRectRgn(0, 0, m_btnFileFormat.Width, m_btnFileFormat.Height, 5, 5));
            m_btnFileFormat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            m_btnFileFormat.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            m_btnFileFormat.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            m_btnFileFormat.MouseClick += M_btnFileFormat_MouseClick;
            m_btnFileFormat.MouseHover += M_btnFileFormat_MouseHover;
            m_btnFileFormat.MouseLeave += M_btnFileFormat_MouseLeave;
            m_btnFileFormat.TextChanged += M_txtFileName__TextChanged;
            m_btnFileFormat.BackgroundImageLayout = ImageLayout.Center;

            // 
            // lblDestFolder
            // 
            m_lblDestFolder.AutoSize = true;
            m_lblDestFolder.ForeColor = System.Drawing.ColorTranslator.FromHtml("#B6C3D6");
            m_lblDestFolder.Location = new System.Drawing.Point(65, 77);
            m_lblDestFolder.Name = "m_lblDestFolder";
            m_lblDestFolder.Size = new System.Drawing.Size(this.m_nLabelW, 24);
            m_lblDestFolder.TabIndex = 4;
            m_lblDestFolder.Font = new System.Drawing.Font(PrivateFont.pfc.Families[0], 14, System.Drawing.GraphicsUnit.Pixel);
            m_lblDestFolder.AutoSize = false;
            m_lblDestFolder.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnDestFolder
            // 
            m_btnDestFolder.Image = Properties.Resources.folder;
            m_btnDestFolder.BackColor = System.Drawing.ColorTranslator.FromHtml(m_sColorGrayBlue_txt);
            m_btnDestFolder.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
            m_btnDestFolder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            m_btnDestFolder.FlatAppearance.BorderSize = 0;
            m_btnDestFolder.Font = new System.Drawing.Font(PrivateFont.pfc.Families[0], 16, System.Drawing.GraphicsUnit.Pixel);
            m_btnDestFolder.Size = new System.Drawing.Size(this.m_nLabelW, 38);
            m_btnDestFolder.Region = System.Drawing.Region.FromHrgn(CreateRoundRectRgn(0, 0, m_btnDestFolder.Width, m_btnDestFolder.Height, 5, 5));
            m_btnDestFolder.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            m_btnDestFolder.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            m_btnDestFolder.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            m_btnDestFolder.MouseClick += M_btnDestFolder_MouseClick;
            m_btnDestFolder.MouseHover += M_btnDestFolder_MouseHover;
            m_btnDestFolder.MouseLeave += M_btnDestFolder_MouseLeave;
            m_btnDestFolder.BackgroundImageLayout = ImageLayout.Center;

            // 
            // pgDataExport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            // The constructor lays the controls out in pixels; scaling them by the font (Mono
            // measures its default font as 7 x 14, not 6 x 12) would widen them out of that layout.
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(520, 390);
            this.ControlBox = false;
            this.Controls.Add(m_lblFileName);
            this.Controls.Add(m_lblFormat);
            this.Controls.Add(m_txtFileName);
            this.Controls.Add(m_lblFileNameErr);
            this.Controls.Add(m_btnFileFormat);
            this.Controls.Add(m_lblDestFolder);
            this.Controls.Add(m_btnDestFolder);
            this.Controls.Add(m_lblTitle);
            this.Controls.Add(this.m_btnExport);
            this.Controls.Add(this.m_btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "pgDataExport";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

}
