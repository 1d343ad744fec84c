/*
 * Builds and runs the right-hand detail panel of the calibration history form. Clicking a history
 * label calls loadRightPnl, which asks the controller whether the file holds multi-lens or
 * single-lens results, reloads the controller's result dictionary and rebuilds the scroll host. A
 * single-lens file gets one fixed result panel filled by loadRightPnlData. A multi-lens file gets
 * an optional focus-mapping button and table, one collapsible button per result (newest first) and
 * an "Add lens data" panel. m_nPnlCmbList_nT is the running top offset these builders share: each
 * places its control at it and then advances it, and its final value becomes the host's content
 * height. The click handlers then open and close sections by moving buttons, resizing panels and
 * the host, and setting collapse and pause flags.
 */
using AForge.Video;
using AForge.Video.DirectShow;
using CsFont;
using CsMod;
using DortaRen;
using MathNet.Numerics.LinearAlgebra;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using VPTool.Properties;

namespace VPTool
{
    public partial class pgCalibrationHistory : Form
    {
        /// <summary>
        /// Stores the chosen path on the controller before branching, so later dialogs can read it.
        /// Each branch first reloads m_dicCR for the file, then clears the panel and rebuilds it. A
        /// None result only clears. Any result leaves the host sized to the offset the builders
        /// reached.
        /// </summary>
        private void loadRightPnl(string sFilename)
        {
            Program.m_ctrl.m_sSelectFilePathFromHistory = sFilename;

            // Any value other than MFL, SFL or None skips all three branches and leaves the old
            // panel contents in place, but the host is still resized below.
            enSFLMFL nResult = Program.m_ctrl.readOriginDataIsMFL(sFilename);

            if (nResult == enSFLMFL.MFL)
            {
                Program.m_ctrl.readResultJson_OriginData_Dictionary(sFilename);
                cleanRightPnl();
                //loadMFL Data
                m_bReviewMulti = true;
                m_lblContent.Visible = true;
                // The count is read after the dictionary was reloaded on the line above, so it
                // reflects this file's results.
                m_lblContent.Text = Program.m_ctrl.m_dicCR.Count.ToString() + " " + m_sMultiLensContent;
                loadRightPnlMultiLens(sFilename);
            }
            else if (nResult == enSFLMFL.SFL)
            {
                Program.m_ctrl.readResultJson_OriginData(sFilename);
                // In single-lens mode every key is converted before display. In multi-lens mode a
                // key is converted only when its button is opened.
                foreach (var pair in Program.m_ctrl.m_dicCR)
                {
                    Program.m_ctrl.ConverToUE4(pair.Key);
                }
                cleanRightPnl();
                //loadSFL Data
                m_bReviewMulti = false;
                m_lblContent.Visible = false;
                loadRightPnlSingleLens();
                loadRightPnlData();
            }
            else if (nResult == enSFLMFL.None)
            {
                cleanRightPnl();
            }

            // After an SFL load the offset is the single panel's height set by loadRightPnlData.
            // After MFL it is the bottom of the add-lens panel plus 8. After None it is the 4 set
            // by cleanRightPnl.
            setCtrlBass();

            m_CtrlBass.PnlDataBassSize = new Size(m_CtrlBass.Width, m_nPnlCmbList_nT);
            // Scrolls the content back to the top for the newly selected file.
            m_CtrlBass.PnlDataBass.Location = new Point(0, 0);

        }

        /// <summary>
        /// The panel is one pixel narrower than a file button and reaches 16 pixels below m_lblZS.
        /// It is re-added after cleanRightPnl has emptied the host, so it is the host's only child.
        /// </summary>
        private void loadRightPnlSingleLens()
        {
            m_pnlResultDataSingle.Size = new Size(m_nFileNameBtnW - 1, m_lblZS.Location.Y + m_lblZS.Height + 16);
            m_CtrlBass.PnlDataBass.Controls.Add(m_pnlResultDataSingle);
        }

        /// <summary>
        /// An empty key shows the first entry of m_dicCR and sets the running offset to the single
        /// panel's height. A key is trimmed and looked up instead. Each value goes to two labels:
        /// the M label sits in the multi-lens panel and the S label in the single-lens panel, so
        /// whichever panel is showing displays the same result. Any exception is logged through
        /// FormatLine, and labels already written keep their new text.
        /// </summary>
        private void loadRightPnlData(string sKeyFilename = "")
        {
            try
            {
                CalibrationResult crData;
                // First() throws on an empty dictionary. The catch below logs that, and no labels
                // change.
                if (sKeyFilename == "")
                {
                    crData = Program.m_ctrl.m_dicCR[Program.m_ctrl.m_dicCR.Keys.First()];
                    m_nPnlCmbList_nT = m_lblZS.Location.Y + m_lblZS.Height + 16;
                }
                else
                {
                    sKeyFilename = sKeyFilename.Trim();
                    // A key that is not in the dictionary returns before any label is touched, so
                    // the previous result stays on screen.
                    if (!Program.m_ctrl.m_dicCR.TryGetValue(sKeyFilename, out crData)) { return; }
                }

                // Each group is written only for the indices its list actually has. A shorter list
                // leaves the remaining labels with the previous result's text, and entries past
                // the switch cases are ignored. For example, a rotation list of two values updates
                // RX and RY, but RZ keeps its old value.
                for (int i = 0; i < crData.m_lsRot_Cam_Tc_Euler_list.Count; i++)
                {
                    switch (i)
                    {
                        case 0:
                            // "f15" writes fifteen decimals in the current culture, so 0.5 becomes
                            // "0.500000000000000".
                            m_lblValRXM.Text = crData.m_lsRot_Cam_Tc_Euler_list[0].ToString("f15");
                            m_lblValRXS.Text = crData.m_lsRot_Cam_Tc_Euler_list[0].ToString("f15");
                            break;
                        case 1:
                            m_lblValRYM.Text = crData.m_lsRot_Cam_Tc_Euler_list[1].ToString("f15");
                            m_lblValRYS.Text = crData.m_lsRot_Cam_Tc_Euler_list[1].ToString("f15");
                            break;
                        case 2:
                            m_lblValRZM.Text = crData.m_lsRot_Cam_Tc_Euler_list[2].ToString("f15");
                            m_lblValRZS.Text = crData.m_lsRot_Cam_Tc_Euler_list[2].ToString("f15");
                            break;
                    }
                }

                for (int i = 0; i < crData.m_lsTrans_Cam_Tc_list.Count; i++)
                {
                    switch (i)
                    {
                        case 0:
                            m_lblValXM.Text = crData.m_lsTrans_Cam_Tc_list[0].ToString("f15");
                            m_lblValXS.Text = crData.m_lsTrans_Cam_Tc_list[0].ToString("f15");
                            break;
                        case 1:
                            m_lblValYM.Text = crData.m_lsTrans_Cam_Tc_list[1].ToString("f15");
                            m_lblValYS.Text = crData.m_lsTrans_Cam_Tc_list[1].ToString("f15");
                            break;
                        case 2:
                            m_lblValZM.Text = crData.m_lsTrans_Cam_Tc_list[2].ToString("f15");
                            m_lblValZS.Text = crData.m_lsTrans_Cam_Tc_list[2].ToString("f15");
                            break;
                    }
                }

                for (int i = 0; i < crData.m_lsNorm_Fxy.Count; i++)
                {
                    switch (i)
                    {
                        case 0:
                            m_lblValFxM.Text = crData.m_lsNorm_Fxy[0].ToString("f15");
                            m_lblValFxS.Text = crData.m_lsNorm_Fxy[0].ToString("f15");
                            break;
                        case 1:
                            m_lblValFyM.Text = crData.m_lsNorm_Fxy[1].ToString("f15");
                            m_lblValFyS.Text = crData.m_lsNorm_Fxy[1].ToString("f15");
                            break;
                    }
                }

                // Unlike the other groups, focal length in millimetres is blanked first, so an
                // empty m_lsF_mm shows nothing rather than a stale value. It is shown with two
                // decimals: 35.456 becomes "35.46".
                m_lblValFmmM.Text = "";
                m_lblValFmmS.Text = "";
                for (int i = 0; i < crData.m_lsF_mm.Count; i++)
                {
                    switch (i)
                    {
                        case 0:
                            m_lblValFmmM.Text = crData.m_lsF_mm[0].ToString("f2");
                            m_lblValFmmS.Text = crData.m_lsF_mm[0].ToString("f2");
                            break;
                    }
                }

                for (int i = 0; i < crData.m_lsNorm_Cxy.Count; i++)
                {
                    switch (i)
                    {
                        case 0:
                            m_lblValCxM.Text = crData.m_lsNorm_Cxy[0].ToString("f15");
                            m_lblValCxS.Text = crData.m_lsNorm_Cxy[0].ToString("f15");
                            break;
                        case 1:
                            m_lblValCyM.Text = crData.m_lsNorm_Cxy[1].ToString("f15");
                            m_lblValCyS.Text = crData.m_lsNorm_Cxy[1].ToString("f15");
                            break;
                    }
                }

                // The distortion list is read in the order K1, K2, P1, P2, K3 by index 0 to 4.
                for (int i = 0; i < crData.m_lsDistort.Count; i++)
                {
                    switch (i)
                    {
                        case 0:
                            m_lblValK1M.Text = crData.m_lsDistort[0].ToString("f15");
                            m_lblValK1S.Text = crData.m_lsDistort[0].ToString("f15");
                            break;
                        case 1:
                            m_lblValK2M.Text = crData.m_lsDistort[1].ToString("f15");
                            m_lblValK2S.Text = crData.m_lsDistort[1].ToString("f15");
                            break;
                        case 2:
                            m_lblValP1M.Text = crData.m_lsDistort[2].ToString("f15");
                            m_lblValP1S.Text = crData.m_lsDistort[2].ToString("f15");
                            break;
                        case 3:
                            m_lblValP2M.Text = crData.m_lsDistort[3].ToString("f15");
                            m_lblValP2S.Text = crData.m_lsDistort[3].ToString("f15");
                            break;
                        case 4:
                            m_lblValK3M.Text = crData.m_lsDistort[4].ToString("f15");
                            m_lblValK3S.Text = crData.m_lsDistort[4].ToString("f15");
                            break;
                    }
                }
                // An empty FOV list sets all four labels to "0 degree". A one-element list updates
                // only the horizontal labels, and the vertical ones keep the previous text.
                if (crData.m_lsFovHV.Count == 0)
                {
                    m_lblValFovHM.Text = "0 degree";
                    m_lblValFovVM.Text = "0 degree";
                    m_lblValFovHS.Text = "0 degree";
                    m_lblValFovVS.Text = "0 degree";
                }
                else
                {
                    for (int i = 0; i < crData.m_lsFovHV.Count; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                m_lblValFovHM.Text = crData.m_lsFovHV[0].ToString("f15") + " degree";
                                m_lblValFovHS.Text = crData.m_lsFovHV[0].ToString("f15") + " degree";
                                break;
                            case 1:
                                m_lblValFovVM.Text = crData.m_lsFovHV[1].ToString("f15") + " degree";
                                m_lblValFovVS.Text = crData.m_lsFovHV[1].ToString("f15") + " degree";
                                break;
                        }
                    }
                }
                // Encoder values use default formatting with no fixed decimals, unlike the fields
                // above.
                m_lblValFocusM.Text = crData.m_dFocusEncoder.ToString();
                m_lblValFocusS.Text = crData.m_dFocusEncoder.ToString();
                m_lblValZoomM.Text = crData.m_dZoomEncoder.ToString();
                m_lblValZoomS.Text = crData.m_dZoomEncoder.ToString();
            }
            catch (Exception ex)
            {
                Program.m_ctrl.FormatLine("loadRightPnlData()", ex.ToString());
            }

        }

        /// <summary>
        /// Resets the state shared by the builders before a rebuild. It forgets the file buttons
        /// and removes every child from the scroll host, including reused panels that are re-added
        /// later. It sets the running offset back to 4, clears the selected button text and sets
        /// both collapse flags to false.
        /// </summary>
        private void cleanRightPnl()
        {
            m_lsBtnFileName.Clear();
            m_CtrlBass.PnlDataBass.Controls.Clear();
            m_nPnlCmbList_nT = 4;
            m_sRightPnlBtnSelected = "";
            m_bCollapsedZoom = false;
            m_bCollapsedFocus = false;
        }

        /// <summary>
        /// Lays out from the current offset downward: the focus-mapping section if present, one
        /// button per result, then the add-lens panel. The multi-lens result panel is added last
        /// with height 0, and lsBtnFile_MouseClick positions and sizes it when a button opens. Any
        /// exception, such as an unparsable key, stops the layout where it is and is logged with
        /// its stack trace.
        /// </summary>
        private void loadRightPnlMultiLens(string sFilename)
        {
            int nLeftInset = 10;


            try
            {
                // This test uses the mapping dictionary, while lsBtnFile_MouseClick tests
                // m_lsMappingTbl when it adds the table's height.
                if (Program.m_ctrl.m_dicFocusMappingTbl.Count > 0)
                {
                    SmallPicButton btnFileNameFoMp = new SmallPicButton();
                    btnFileNameFoMp.Text = " Focus_Encoder_Mapping";
                    btnFileNameFoMp.BackColor = ColorTranslator.FromHtml("#364356");
                    btnFileNameFoMp.ForeColor = ColorTranslator.FromHtml("#FFFFFF");
                    btnFileNameFoMp.Font = new System.Drawing.Font(PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);
                    btnFileNameFoMp.Size = new Size(m_nFileNameBtnW, 48);
                    btnFileNameFoMp.Location = new Point(nLeftInset, m_nPnlCmbList_nT);
                    // The window region is clipped to a rounded rectangle with 5-pixel corner
                    // ellipses, so the corners outside it are neither drawn nor clickable.
                    btnFileNameFoMp.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, btnFileNameFoMp.Width, btnFileNameFoMp.Height, 5, 5));
                    btnFileNameFoMp.TextAlign = ContentAlignment.MiddleLeft;
                    btnFileNameFoMp.AutoSize = false;
                    btnFileNameFoMp.Image = Resources.selectDown;
                    btnFileNameFoMp.MouseHover += lsBtnFile_MouseHover;
                    btnFileNameFoMp.MouseLeave += lsBtnFile_MouseLeave;
                    btnFileNameFoMp.MouseClick += lsBtnFocusMapping_MouseClick;
                    m_CtrlBass.PnlDataBass.Controls.Add(btnFileNameFoMp);
                    // Each button advances the offset by 48 + 8 = 56 pixels.
                    m_nPnlCmbList_nT += btnFileNameFoMp.Height + 8;

                    // The table panel overlaps the button's bottom edge by 2 pixels. It starts at
                    // height 0, so it takes no room until it is expanded.
                    m_pnlFocusMapping.Location = new Point(btnFileNameFoMp.Location.X, btnFileNameFoMp.Location.Y + btnFileNameFoMp.Height - 2);

                    //Sort the Order of m_lsMappingTbl
                    Program.m_ctrl.m_lsMappingTbl.Sort((x, y) => -Convert.ToDouble(x.m_lblInput.Text).CompareTo(Convert.ToDouble(y.m_lblInput.Text)));

                    m_pnlFocusMapping.Controls.Clear();
                    m_pnlFocusMapping.Controls.Add(m_lblInputFocus);
                    m_pnlFocusMapping.Controls.Add(m_lblEncoderFMapping);

                    AddFocusMappingData();

                    m_CtrlBass.PnlDataBass.Controls.Add(m_pnlFocusMapping);

                }

                // Each key must be m_sOriginResultTitle followed by a "yyyy-MM-dd-HH.mm.ss"
                // timestamp. The prefix is cut off by length only, and ParseExact throws on any
                // other remainder.
                List<DateTime> chkReDateTime = new List<DateTime>();
                List<string> chkRe = new List<string>();
                foreach (var pair in Program.m_ctrl.m_dicCR)
                {
                    chkRe.Add(pair.Key);
                    String s = pair.Key.Substring(Program.m_ctrl.m_sOriginResultTitle.Length);
                    DateTime dtDateTime = DateTime.ParseExact(s, "yyyy-MM-dd-HH.mm.ss", CultureInfo.InvariantCulture);
                    chkReDateTime.Add(dtDateTime);
                }
                // Sorting ascending and then reversing puts the newest result first.
                chkReDateTime.Sort();
                chkReDateTime.Reverse();
                foreach (var p in chkReDateTime)
                {
                    // Each timestamp is mapped back to a key by substring search. Find returns the
                    // first key that contains it, so keys sharing one timestamp all resolve to
                    // that same first key.
                    var sNewKey = chkRe.Find(x => x.Contains(p.ToString("yyyy-MM-dd-HH.mm.ss")));
                    // The label is the converted key followed by "_Focus" and the focus encoder,
                    // then "_Zoom" and the zoom encoder. For example, encoders 120 and 3 give
                    // "..._Focus120_Zoom3".
                    var sFileNameShow = Program.m_ctrl.ConvertFileNameToMMddHHmm(sNewKey) + "_Focus" + Program.m_ctrl.m_dicCR[sNewKey].m_dFocusEncoder + "_Zoom" + Program.m_ctrl.m_dicCR[sNewKey].m_dZoomEncoder;

                    SmallPicButton btnFileName = new SmallPicButton();
                    btnFileName.Text = " " + sFileNameShow;
                    // Name keeps the full dictionary key, which the click handler passes to
                    // ConverToUE4 and loadRightPnlData. Text is what the handler uses to track
                    // which button is open.
                    btnFileName.Name = sNewKey;
                    btnFileName.BackColor = ColorTranslator.FromHtml("#364356");
                    btnFileName.ForeColor = ColorTranslator.FromHtml("#FFFFFF");
                    btnFileName.Font = new System.Drawing.Font(PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);
                    btnFileName.Size = new Size(m_nFileNameBtnW, 48);
                    btnFileName.Location = new Point(nLeftInset, m_nPnlCmbList_nT);
                    btnFileName.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, btnFileName.Width, btnFileName.Height, 5, 5));
                    btnFileName.TextAlign = ContentAlignment.MiddleLeft;
                    btnFileName.AutoSize = false;
                    btnFileName.Image = Resources.selectDown;
                    btnFileName.MouseHover += lsBtnFile_MouseHover;
                    btnFileName.MouseLeave += lsBtnFile_MouseLeave;
                    btnFileName.MouseClick += lsBtnFile_MouseClick;
                    // The list order matches the on-screen order, and lsBtnFile_MouseClick relies
                    // on it when it re-lays buttons by index.
                    m_lsBtnFileName.Add(btnFileName);

                    m_CtrlBass.PnlDataBass.Controls.Add(btnFileName);
                    m_nPnlCmbList_nT += btnFileName.Height + 8;

                }

                // The add-lens panel sits under the last button at x = 10. setAddLensPanel
                // advances the offset by the panel's height plus 8.
                m_pnlAddLensData.Location = new Point(10, m_nPnlCmbList_nT);
                setAddLensPanel();

                //load result panel
                m_pnlResultDataMulti.Size = new Size(m_nFileNameBtnW - 1, 0);
                // The result panel is added at height 0 and only gets a location and height when a
                // file button is opened.
                m_CtrlBass.PnlDataBass.Controls.Add(m_pnlResultDataMulti);
            }
            catch (Exception ex)
            {
                Program.m_ctrl.FormatLine("AddPnlCmbList", ex.StackTrace + "," + ex.ToString());
            }
        }

        /// <summary>
        /// Rows start 16 pixels below the input header label, and each row advances by the input
        /// label's height plus 16. The mapping label is aligned with the encoder header's x and
        /// drawn 2 pixels higher. Both labels in a row get TabIndex i + 50, and their Names combine
        /// a fixed prefix with their text.
        /// </summary>
        private void AddFocusMappingData()
        {
            int nTf = m_lblInputFocus.Location.Y + m_lblInputFocus.Height + 16;
            // Restyles and repositions the label instances held in the mapping table; they only
            // give the row pitch, since M_pnlFocusMapping_Paint draws the rows.
            for (int i = 0; i < Program.m_ctrl.m_lsMappingTbl.Count; i++)
            {
                Label lblInput = Program.m_ctrl.m_lsMappingTbl[i].m_lblInput;
                lblInput.Location = new Point(16, nTf);
                lblInput.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
                lblInput.Font = new System.Drawing.Font(PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
                lblInput.Name = "lblInput_" + Program.m_ctrl.m_lsMappingTbl[i].m_lblInput.Text;
                lblInput.TabIndex = i + 50;
                lblInput.Text = Program.m_ctrl.m_lsMappingTbl[i].m_lblInput.Text;

                Label lblMapping = Program.m_ctrl.m_lsMappingTbl[i].m_lblMapping;
                lblMapping.Location = new Point(m_lblEncoderFMapping.Location.X, nTf - 2);
                lblMapping.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
                lblMapping.Font = new System.Drawing.Font(PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
                lblMapping.Name = "lblMapping_" + Program.m_ctrl.m_lsMappingTbl[i].m_lblMapping.Text;
                lblMapping.TabIndex = i + 50;
                lblMapping.Text = Program.m_ctrl.m_lsMappingTbl[i].m_lblMapping.Text;

                nTf = nTf + lblInput.Height + 16;
            }
            // The maximum height is the offset after the last row. For example, with the header
            // bottom at 30 and three 20-pixel rows, the offset goes 46, 82, 118, 154, so the panel
            // can grow to 154.
            m_pnlFocusMapping.MaximumSize = new Size(m_nFileNameBtnW, nTf);
            m_pnlFocusMapping.MinimumSize = new Size(m_nFileNameBtnW, 0);
            // The panel starts collapsed at height 0. The click handler tests for MinimumSize
            // (or one pixel above it) or exactly MaximumSize height to decide which way to toggle.
            m_pnlFocusMapping.Size = new Size(m_nFileNameBtnW, 0);
        }

        /// <summary>
        /// Rebuilds the add-lens panel from scratch on each call. Without a selected video source
        /// it shows a disabled add icon, a warning icon and an explanatory message at height 80.
        /// With a source it adds a "View setup details" link at height 100. It then adds the panel
        /// to the host and advances the running offset by its height plus 8.
        /// </summary>
        private void setAddLensPanel()
        {

            m_pnlAddLensData.Controls.Clear();
            Label lblAdd = new Label();
            lblAdd.Text = "Add lens data";
            lblAdd.Font = new System.Drawing.Font(PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);
            lblAdd.BackColor = ColorTranslator.FromHtml("#212A39");
            lblAdd.ForeColor = ColorTranslator.FromHtml("#B6C3D6");
            lblAdd.Location = new Point(16, 8);
            lblAdd.AutoSize = true;

            PictureBox pbAdd = new PictureBox();
            pbAdd.Image = Resources.IconAdd;
            pbAdd.Size = new Size(16, 16);
            pbAdd.SizeMode = PictureBoxSizeMode.Zoom;
            // The icon's x is taken from the panel's width at this moment, before the Size
            // assignments further down, placing it 41 pixels in from that right edge.
            pbAdd.Location = new Point(m_pnlAddLensData.Width - 18 - 23, 12);
            pbAdd.MouseClick += pbAdd_MouseClick;

            Label lblContent = new Label();
            lblContent.Text = "Your setup must be the same as it was when you performed this calibration.";
            lblContent.Font = new System.Drawing.Font(PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
            lblContent.BackColor = ColorTranslator.FromHtml("#212A39");
            lblContent.ForeColor = ColorTranslator.FromHtml("#B6C3D6");
            lblContent.AutoSize = true;
            lblContent.Location = new Point(16, lblAdd.Location.Y + lblAdd.Height + 8);

            if (!m_bSelectVideo)
            {
                lblAdd.ForeColor = ColorTranslator.FromHtml("#4B596C");
                pbAdd.Enabled = false;
                pbAdd.Image = Resources.IconAdd_disable;
                PictureBox pbWarning = new PictureBox();
                pbWarning.Image = Resources.yellowWarning;
                pbWarning.Size = new Size(20, 20);
                pbWarning.SizeMode = PictureBoxSizeMode.Zoom;
                pbWarning.Location = new Point(16, lblAdd.Location.Y + lblAdd.Height + 8);
                m_pnlAddLensData.Controls.Add(pbWarning);
                lblContent.Text = "Select a video source to add lens data to an existing calibration.";
                // The message moves to the right of the 20-pixel warning icon with an 8-pixel gap,
                // at x = 16 + 20 + 8 = 44, on the icon's line.
                lblContent.Location = new Point(pbWarning.Location.X + pbWarning.Width + 8, pbWarning.Location.Y);
                m_pnlAddLensData.Size = new Size(m_nFileNameBtnW, 80);
            }
            else
            {
                LinkLabel lnklblViewDetail = new LinkLabel();
                lnklblViewDetail.Text = "View setup details";
                lnklblViewDetail.Size = new Size(508, 16);
                lnklblViewDetail.Font = new System.Drawing.Font(PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);
                lnklblViewDetail.LinkArea = new LinkArea(0, lnklblViewDetail.Text.Length);
                lnklblViewDetail.LinkColor = ColorTranslator.FromHtml("#00B3E3");
                lnklblViewDetail.ActiveLinkColor = ColorTranslator.FromHtml("#0589C9");
                lnklblViewDetail.MouseHover += LnklblViewDetail_MouseHover;
                lnklblViewDetail.MouseLeave += LnklblViewDetail_MouseLeave;
                lnklblViewDetail.MouseClick += LnklblViewDetail_MouseClick;
                // The link sits 6 pixels under the auto-sized message label, so its y depends on
                // how tall that text renders.
                lnklblViewDetail.Location = new Point(16, lblContent.Location.Y + lblContent.Height + 6);
                m_pnlAddLensData.Controls.Add(lnklblViewDetail);
                m_pnlAddLensData.Size = new Size(m_nFileNameBtnW, 100);
            }

            m_pnlAddLensData.Controls.Add(lblContent);
            m_pnlAddLensData.Controls.Add(lblAdd);
            m_pnlAddLensData.Controls.Add(pbAdd);
            m_CtrlBass.PnlDataBass.Controls.Add(m_pnlAddLensData);
            m_nPnlCmbList_nT += m_pnlAddLensData.Height + 8;
        }

        /// <summary>
        /// Restores the normal link colour when the pointer leaves.
        /// </summary>
        private void LnklblViewDetail_MouseLeave(object sender, EventArgs e)
        {
            LinkLabel lnkLbV = (LinkLabel)sender;
            lnkLbV.LinkColor = ColorTranslator.FromHtml("#00B3E3");
        }

        /// <summary>
        /// Lightens the link colour while the pointer hovers.
        /// </summary>
        private void LnklblViewDetail_MouseHover(object sender, EventArgs e)
        {
            LinkLabel lnkLbV = (LinkLabel)sender;
            lnkLbV.LinkColor = ColorTranslator.FromHtml("#33C2E9");
        }

        /// <summary>
        /// Resets the link colour, then hides this form while the setup-details dialog runs
        /// modally. The form is shown again whatever the dialog returns.
        /// </summary>
        private void LnklblViewDetail_MouseClick(object sender, MouseEventArgs e)
        {
            LinkLabel lnkLbV = (LinkLabel)sender;
            lnkLbV.LinkColor = ColorTranslator.FromHtml("#00B3E3");
            this.Hide();
            var viewSetupDetail = new DlgAddLensDetail();
            viewSetupDetail.ShowDialog();
            this.Show();
        }

        /// <summary>
        /// Draws a 2-pixel inset border around the add-lens panel as four straight edges plus a
        /// 10×10 quarter arc at each corner. The pen is disposed by the using block.
        /// </summary>
        private void PnlAdd_Paint(object sender, PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics DrawLine = e.Graphics;
            Pen p = new Pen(ColorTranslator.FromHtml("#364356"), 2);
            using (p)
            {
                p.Alignment = System.Drawing.Drawing2D.PenAlignment.Inset;

                DrawLine.DrawLine(p, 1, 1, m_pnlAddLensData.Width - 2, 1);
                DrawLine.DrawLine(p, m_pnlAddLensData.Width - 3, 0, m_pnlAddLensData.Width - 3, m_pnlAddLensData.Height - 2);
                DrawLine.DrawLine(p, 1, 2, 1, m_pnlAddLensData.Height - 2);
                DrawLine.DrawLine(p, 1, m_pnlAddLensData.Height - 3, m_pnlAddLensData.Width - 2, m_pnlAddLensData.Height - 3);

                // The arcs are bottom-left from 180 sweeping back to 90, top-left from 180 to 270,
                // bottom-right from 0 to 90, and top-right from 270 to 360.
                DrawLine.DrawArc(p, 0, m_pnlAddLensData.Height - 13, 10, 10, 180, -90);
                DrawLine.DrawArc(p, 0, 0, 10, 10, 180, 90);
                DrawLine.DrawArc(p, m_pnlAddLensData.Width - 13, m_pnlAddLensData.Height - 13, 10, 10, 0, 90);
                DrawLine.DrawArc(p, m_pnlAddLensData.Width - 13, 0, 10, 10, 270, 90);

            }
        }

        /// <summary>
        /// The panel's height is not changed here. A fully collapsed panel gets m_bCollapsedFocus
        /// set to true with the up arrow, and a fully expanded one gets it set to false with the
        /// down arrow. Both cases clear m_bPauseThrdFocus.
        /// </summary>
        private void lsBtnFocusMapping_MouseClick(object sender, MouseEventArgs e)
        {
            SmallPicButton btnSender = (SmallPicButton)sender;

            // Expands only from fully collapsed and collapses only from fully expanded. A click
            // while the height is in between changes nothing but still invalidates. Mono keeps a
            // shown panel of height 0 one pixel high, so that counts as collapsed too.
            if (m_pnlFocusMapping.Size.Height <= m_pnlFocusMapping.MinimumSize.Height + 1)
            {
                btnSender.Image = Resources.selectUp;
                m_bCollapsedFocus = true;
                m_bPauseThrdFocus = false;
            }
            else if (m_pnlFocusMapping.Size.Height == m_pnlFocusMapping.MaximumSize.Height)
            {
                btnSender.Image = Resources.selectDown;
                m_bCollapsedFocus = false;
                m_bPauseThrdFocus = false;
            }

            // The host is invalidated on every click, including clicks that matched neither
            // height.
            m_CtrlBass.Invalidate();
        }

        /// <summary>
        /// The selected label's Name holds the file path. If the file has more than one result or a
        /// focus mapping table, pgDeleteLens removes part of it and this form closes on OK.
        /// Otherwise the single remaining result would empty the file, so after confirmation the
        /// whole file is deleted from disk. If the file is already missing, the form just closes. A
        /// cancel at either dialog shows this form again.
        /// </summary>
        private void M_pbTrashCan_MouseClick(object sender, MouseEventArgs e)
        {
            this.Hide();
            if (Program.m_ctrl.m_dicCR.Count > 1 || Program.m_ctrl.m_dicFocusMappingTbl.Count != 0)
            {
                var deleteLens = new pgDeleteLens(m_lblSelectedItem.Name);

                if (deleteLens.ShowDialog() == DialogResult.OK)
                {
                    this.Close();
                }
                else
                {
                    this.Show();
                }
            }
            else
            {
                var deleteAllDataConfirm = new DlgDeleteCalibFile();
                DialogResult dr = deleteAllDataConfirm.ShowDialog();

                if (dr == DialogResult.OK)
                {
                    if (File.Exists(m_lblSelectedItem.Name))
                    {
                        File.Delete(m_lblSelectedItem.Name);
                    }
                    this.Close();
                }
                else
                {
                    this.Show();
                }
            }

        }

        /// <summary>
        /// Makes the given form a borderless, maximised, 70%-opaque black layer that is not
        /// top-most and stays out of the taskbar. It shows the layer without blocking and returns
        /// the same instance.
        /// </summary>
        private Form InitDimmBackground(Form fmDimmBackground)
        {
            fmDimmBackground.StartPosition = FormStartPosition.Manual;
            fmDimmBackground.FormBorderStyle = FormBorderStyle.None;
            fmDimmBackground.Opacity = 0.7d;
            fmDimmBackground.BackColor = Color.Black;
            fmDimmBackground.WindowState = FormWindowState.Maximized;
            fmDimmBackground.TopMost = false;
            fmDimmBackground.Location = this.Location;
            fmDimmBackground.ShowInTaskbar = false;
            fmDimmBackground.Show();

            return fmDimmBackground;
        }

        /// <summary>
        /// Marks the controller so the add flow knows it started from history, then runs
        /// DlgAddLensData modally. On OK it runs the encoder-reset dialog, whose result is ignored,
        /// posts user message 10 to the main page and runs pgContinueCalib. Only if that returns OK
        /// does it post message 25 and set this form's result to Yes. The history form closes after
        /// OK either way. On any other result it is shown again with m_bAddFromHistory still set.
        /// </summary>
        private void pbAdd_MouseClick(object sender, MouseEventArgs e)
        {
            this.Hide();
            Program.m_ctrl.m_bAddFromHistory = true;
            DlgAddLensData addLens = new DlgAddLensData();
            DialogResult drAdd = addLens.ShowDialog();

            //add lens data
            if (drAdd == DialogResult.OK)
            {
                var resetEncoder = new DlgResetEncoder();
                resetEncoder.ShowDialog();
                ConstDef.PostMessage(Program.m_ctrl.m_handleMainPg, ConstDef.nIdMsgUserDef, 10, 0);
                var pgAddLens = new pgContinueCalib(true);
                var drB = pgAddLens.ShowDialog();
                if (drB == DialogResult.OK)
                {
                    //update New Data
                    ConstDef.PostMessage(Program.m_ctrl.m_handleMainPg, ConstDef.nIdMsgUserDef, 25, 0);
                    DialogResult = DialogResult.Yes;
                }

                this.Close();
            }
            else
            {
                this.Show();
            }
        }

        /// <summary>
        /// Works as an accordion over m_lsBtnFileName, measured from the first button's position.
        /// Opening a button closes any other and re-lays every button with the result panel under
        /// the clicked one. Clicking the open button collapses it again. Afterwards the host's
        /// content height is recomputed and, when opening, the view scrolls to the clicked button.
        /// </summary>
        private void lsBtnFile_MouseClick(object sender, MouseEventArgs e)
        {
            SmallPicButton btnSender = (SmallPicButton)sender;

            int nLeft = m_lsBtnFileName[0].Location.X;
            int nTop = m_lsBtnFileName[0].Location.Y;

            //Check Zoom Y coordinate
            bool bCheckZoomY = false;

            //Check which Line is Pressed
            var nClickedIdx = m_lsBtnFileName.IndexOf(btnSender);
            int nbassHeight = 0;
            bool bCheck = false;

            // Selection is tracked by button Text, so two buttons with identical text count as the
            // same one. A null event argument always takes the closing branch.
            if ((m_sRightPnlBtnSelected == ""
                || (btnSender.Text != m_sRightPnlBtnSelected && m_sRightPnlBtnSelected != ""))
                && e != null)
            {
                if (m_sRightPnlBtnSelected != "" && btnSender.Text != m_sRightPnlBtnSelected)
                {
                    // The previously open button is found by its text, and Find returns the first
                    // match.
                    SmallPicButton btnPrevOpen = m_lsBtnFileName.Find(x => x.Text == m_sRightPnlBtnSelected);
                    btnPrevOpen.Image = Resources.selectDown;
                }
                // Example with 48-pixel buttons, the first at top T, result content height H,
                // clicking index 1 of 3: button 0 at T, button 1 at T+56, panel at T+101, button 2
                // at T+112+H, add panel at T+168+H.
                for (int i = 0; i < m_lsBtnFileName.Count; i++)
                {
                    m_lsBtnFileName[i].Location = new Point(nLeft, nTop);
                    nTop += m_lsBtnFileName[i].Height;
                    if (i == nClickedIdx)
                    {
                        m_pnlResultDataMulti.Location = new Point(nLeft, nTop - 3);
                        nTop += m_lblZM.Location.Y + m_lblZM.Height + 16;
                    }
                    nTop += 8;
                }

                m_pnlAddLensData.Location = new Point(10, nTop);

                //Right data panel
                btnSender.Image = Resources.selectUp;
                m_sRightPnlBtnSelected = btnSender.Text;
                m_bCollapsedZoom = true;
                m_bPauseThrdZoom = false;

                Program.m_ctrl.ConverToUE4(btnSender.Name);
                loadRightPnlData(btnSender.Name);
                // Content height is every button's pitch plus the open panel's content plus the
                // add panel plus 16. With 3 buttons and an 80-pixel add panel that is 168 + H +
                // 96.
                nbassHeight = m_lsBtnFileName.Count * (m_lsBtnFileName[nClickedIdx].Height + 8) + m_lblZM.Location.Y + m_lblZM.Height + 16 + m_pnlAddLensData.Height + 16;
                m_pnlResultDataMulti.Size = new Size(m_pnlResultDataMulti.Width, m_lblZM.Location.Y + m_lblZM.Height + 16);

                m_pnlResultDataMulti.Invalidate();
                // Scrolls the content so it starts 3 pixels above the clicked button: the panel's
                // y minus one button height equals the button's top minus 3.
                m_CtrlBass.PnlDataBass.Location = new Point(0, -(m_pnlResultDataMulti.Location.Y - m_lsBtnFileName[nClickedIdx].Height));
                bCheck = true;
            }
            else
            {
                // Closing moves up only the buttons after the clicked one, stepping by the clicked
                // button's height plus 8. Buttons above it keep their positions.
                nTop = m_lsBtnFileName[nClickedIdx].Location.Y + m_lsBtnFileName[nClickedIdx].Height + 8;
                for (int i = nClickedIdx + 1; i < m_lsBtnFileName.Count; i++)
                {
                    m_lsBtnFileName[i].Location = new Point(nLeft, nTop);
                    nTop += m_lsBtnFileName[nClickedIdx].Height + 8;
                }
                m_pnlAddLensData.Location = new Point(10, nTop);

                m_sRightPnlBtnSelected = "";
                //Right data panel
                m_pnlResultDataMulti.Size = new Size(m_pnlResultDataMulti.Width, 0);
                m_bCollapsedZoom = false;
                m_bPauseThrdZoom = false;

                btnSender.Image = Resources.selectDown;
                m_CtrlBass.Invalidate();

                nbassHeight = m_lsBtnFileName.Count * (m_lsBtnFileName[nClickedIdx].Height + 8) + m_pnlAddLensData.Height + 16;

                // If the current scroll would show past the new content end, it is clamped. For
                // example, with content 300 and host 200, a content y of -150 becomes -100, while
                // content shorter than the host returns to 0.
                if (m_CtrlBass.PnlDataBass.Location.Y < -(nbassHeight - m_CtrlBass.Height))
                {
                    if (nbassHeight > m_CtrlBass.Height)
                        m_CtrlBass.PnlDataBass.Location = new Point(0, -(nbassHeight - m_CtrlBass.Height));
                    else
                        m_CtrlBass.PnlDataBass.Location = new Point(0, 0);
                }

            }

            // When mapping rows exist, the focus table's current height plus one button height is
            // added to the content height.
            if (Program.m_ctrl.m_lsMappingTbl.Count > 0)
                nbassHeight = nbassHeight + m_pnlFocusMapping.Height + m_lsBtnFileName[0].Height;

            m_CtrlBass.PnlDataBassSize = new Size(m_CtrlBass.Width, nbassHeight);

            m_pnlAddLensData.Invalidate();

            // The scrollbar is synced only after opening a button, to the same position the
            // content was moved to.
            if (bCheck)
                m_CtrlBass.setScrollbarLocation(m_pnlResultDataMulti.Location.Y - m_lsBtnFileName[nClickedIdx].Height);
        }

        /// <summary>
        /// Restores the normal button colours when the pointer leaves.
        /// </summary>
        private void lsBtnFile_MouseLeave(object sender, EventArgs e)
        {
            SmallPicButton btnSender = (SmallPicButton)sender;
            btnSender.BackColor = ColorTranslator.FromHtml("#364356");
            btnSender.ForeColor = ColorTranslator.FromHtml("#FFFFFF");
        }

        /// <summary>
        /// Lightens the button background while the pointer hovers.
        /// </summary>
        private void lsBtnFile_MouseHover(object sender, EventArgs e)
        {
            SmallPicButton btnSender = (SmallPicButton)sender;
            btnSender.BackColor = ColorTranslator.FromHtml("#596677");
            btnSender.ForeColor = ColorTranslator.FromHtml("#FFFFFF");
        }

        /// <summary>
        /// Moves the blue selection bar to 4 pixels inside the clicked label and brings it to the
        /// front. It resets the previous selection's text colour and makes this label the
        /// selection, whose Name the trash handler later deletes by. It then rebuilds the right
        /// panel from that path.
        /// </summary>
        private void lsLblFiles_MouseClick(object sender, MouseEventArgs e)
        {
            Label lblSelected = (Label)sender;

            m_lblSelectedBlueBar.Location = new Point(lblSelected.Location.X + 4, lblSelected.Location.Y + 4);
            m_lblSelectedBlueBar.BringToFront();
            m_lblSelectedItem.ForeColor = ColorTranslator.FromHtml("#B6C3D6");
            m_lblSelectedItem = lblSelected;

            loadRightPnl(lblSelected.Name);
        }
    }
}
