/*
 * Startup window that lays out an introduction page, collects a target IP and port, and looks for
 * a UDP reply before opening the next page. All connection state lives on the shared
 * Program.m_ctrl object: the constructor loads saved values with readIni, and a successful connect
 * or the close button writes them back with saveIni. A 100 ms timer hides the hint tooltip once
 * the cursor moves away, and about 0.9 s after OnLoad it shows a reminder dialog and starts a
 * background update check, unless m_ctrl.m_bHasUpdated was set, in which case OnLoad shows the
 * update result instead. Connect first polls every client from initClient_multiCard for up to 2 s
 * for a datagram containing "Port", then retries through checkOldMars; on success it keeps the
 * matching client as m_ctrl.m_udpClient, hides this form and shows pgSelectFL modally.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Drawing.Text;
using CsMod;
using CsView;
using System.Diagnostics;
using System.Windows.Forms.DataVisualization.Charting;


namespace VPTool
{
    /// <summary>
    /// Full-screen form with its own title panel (drag, minimize, close), since ControlBox is off.
    /// Layout is recomputed in OnResize from the form width and the primary monitor height.
    /// </summary>
    public class pgIntroduction : Form
    {
        pgMain pgmain;

        #region UI Control
        private Panel m_pnlTitle;
        private Panel m_pnlCtrl;
        private Label m_lblToolName;
        private Label m_lblDescribe;
        private PictureBox m_pbIntrouction;
        /// <summary>
        /// Created here rather than in InitializeComponent. The constructor sizes and styles it,
        /// adds it to Controls and leaves it disabled.
        /// </summary>
        private VPPrimaryBtn m_btnGetStart = new VPPrimaryBtn();
        private PictureBox m_pbClose;
        private PictureBox m_pbMinimize;
        private CustomTextBox m_txtMarsIp;
        private Label m_lblMarsIP;
        private Label m_lblTitleName;
        private PictureBox m_pbIPHint;
        private CustomTextBox m_txtMarsPort;
        private Label m_lblPortErr;
        private Label m_lblIPErr;
        /// <summary>
        /// Shown by hand on hover over m_pbIPHint and hidden by the timer tick, not by its own
        /// hover logic.
        /// </summary>
        private CustomToolTipPic m_customizedToolTip = new CustomToolTipPic(240, 176);  //User defined tooltip

        #endregion
        /// <summary>
        /// Set when the hint tooltip is shown; the tick clears it once the cursor has moved more
        /// than 8 px from m_ptIPHint.
        /// </summary>
        bool m_bHover = false;
        /// <summary>
        /// Reset at the start of each connect attempt and read by the polling loops in
        /// m_btnGetStart_Click and checkOldMars as their stop condition.
        /// </summary>
        bool m_bFoundUDPClient = false;
        /// <summary>
        /// One-shot guard for the reminder and update check in the tick. OnLoad sets it on the
        /// already-updated path, and a successful connect sets it too, so neither the reminder nor
        /// the updater runs after those.
        /// </summary>
        bool m_bShowReminder = false;
        #region Drag Title Bar
        /// <summary>
        /// True between MouseDown and MouseUp on m_pnlTitle; MouseMove only moves the window while
        /// it is set.
        /// </summary>
        bool m_bDrag = false;
        /// <summary>
        /// Screen position of the cursor when the hint tooltip opened; the tick measures distance
        /// from here.
        /// </summary>
        Point m_ptIPHint = new Point(0, 0);
        /// <summary>
        /// Grab point inside m_pnlTitle at MouseDown, kept so the window moves by the cursor's
        /// movement rather than jumping its corner to the cursor.
        /// </summary>
        Point m_ptStartPoint = new Point(0, 0);
        #endregion

        #region Status Bar

        System.Windows.Forms.Timer m_tmr = new System.Windows.Forms.Timer();
        #endregion

        #region Color
        /// <summary>
        /// Border color for a field that failed validation or connection.
        /// </summary>
        string m_sColorRed = "#F53232";
        /// <summary>
        /// Border color restored once a field passes validation.
        /// </summary>
        string m_sColorGrayBlue_txt = "#364356";
        #endregion

        string m_sTAG = "Introduction";
        /// <summary>
        /// Reference time for the reminder delay, set in OnLoad; the tick waits until more than 0.9
        /// s has passed since it.
        /// </summary>
        System.DateTime m_dtReminder = new System.DateTime();

        #region WebConnect
        private VPTool.localhost.CheckVersion m_webserv = new VPTool.localhost.CheckVersion();

        #endregion
        public pgIntroduction()
        {
            // Must run first: every control field used below is created inside
            // InitializeComponent.
            InitializeComponent();
            #region Setting UI Position
            m_pnlTitle.Location = new Point(0, 0);
            // Title bar spans the full primary monitor width at a fixed 32 px height.
            m_pnlTitle.Size = new System.Drawing.Size(SystemInformation.PrimaryMonitorSize.Width, 32);
            m_pnlTitle.BackColor = System.Drawing.ColorTranslator.FromHtml("#2A3649");
            // Reparenting these into the title panel makes their positions in OnResize relative to
            // the panel and keeps them drawn above it.
            m_pnlTitle.Controls.Add(m_lblTitleName);
            m_pnlTitle.Controls.Add(m_pbClose);
            m_pnlTitle.Controls.Add(m_pbMinimize);

            // Loads m_sConnIP and m_nPort, so it has to come before the two text boxes are filled
            // from them.
            Program.m_ctrl.readIni();
            #region IP, Port textbox setting

            m_txtMarsIp.Size = new System.Drawing.Size(155, 38);
            m_txtMarsIp.BackColor = System.Drawing.ColorTranslator.FromHtml("#364356");
            m_txtMarsIp.BorderColor = System.Drawing.ColorTranslator.FromHtml("#364356");
            m_txtMarsIp.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
            m_txtMarsIp.BorderFocusColor = System.Drawing.ColorTranslator.FromHtml("#364356");
            m_txtMarsIp.Text = Program.m_ctrl.m_sConnIP;
            m_txtMarsIp.WatermarkText = "IP address";
            m_txtMarsIp.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[0], 16, GraphicsUnit.Pixel);
            // The inner box is 20 px narrower and 5 px shorter than the wrapper, e.g. 135 x 33 for
            // the 155 x 38 IP box.
            m_txtMarsIp.textBox1.Size = new System.Drawing.Size(m_txtMarsIp.Width - 20, m_txtMarsIp.Height - 5); // 設定裡面textbox高度
            // Any edit revalidates both fields through checkIPPortEnableBtn. Text was assigned
            // above before this handler was attached, so the loaded value is not validated at
            // startup.
            m_txtMarsIp._TextChanged += new EventHandler(M_txtMarsIp__TextChanged);

            m_txtMarsPort.Size = new System.Drawing.Size(140, 38);
            m_txtMarsPort.BackColor = System.Drawing.ColorTranslator.FromHtml("#364356");
            m_txtMarsPort.BorderColor = System.Drawing.ColorTranslator.FromHtml("#364356");
            m_txtMarsPort.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
            m_txtMarsPort.BorderFocusColor = System.Drawing.ColorTranslator.FromHtml("#364356");
            m_txtMarsPort.Text = Program.m_ctrl.m_nPort.ToString();
            m_txtMarsPort.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[0], 16, GraphicsUnit.Pixel);
            // With an empty port box the watermark shows 5500, but the box text stays empty and
            // checkPort still rejects it.
            m_txtMarsPort.WatermarkText = "5500";
            m_txtMarsPort._TextChanged += new EventHandler(M_txtMarsPort__TextChanged);
            // Both hover handlers on the port box have empty bodies.
            m_txtMarsPort.MouseLeave += new EventHandler(M_txtMarsPort_MouseLeave);
            m_txtMarsPort.MouseEnter += new EventHandler(M_txtMarsPort_MouseEnter);
            #endregion
            FormBorderStyle = FormBorderStyle.FixedSingle;
            BackColor = System.Drawing.ColorTranslator.FromHtml("#131B26");
            m_pnlTitle.MouseMove += new System.Windows.Forms.MouseEventHandler(M_pnlTitle_MouseMove);
            m_pnlTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(M_pnlTitle_MouseDown);
            m_pnlTitle.MouseUp += new System.Windows.Forms.MouseEventHandler(M_pnlTitle_MouseUp);
            m_pbClose.MouseHover += new EventHandler(M_pbClose_MouseHover);
            m_pbClose.MouseLeave += new EventHandler(M_pbClose_MouseLeave);
            m_pbClose.MouseClick += new System.Windows.Forms.MouseEventHandler(M_btnClose_MouseClick);
            m_pbMinimize.MouseHover += new EventHandler(M_pbMinimize_MouseHover);
            m_pbMinimize.MouseLeave += new EventHandler(M_pbMinimize_MouseLeave);
            m_pbMinimize.MouseClick += new System.Windows.Forms.MouseEventHandler(M_pbMinimize_MouseClick);
            // Hovering this hint icon opens the tooltip positioned in M_pbIPHint_MouseHover.
            m_pbIPHint.Image = VPTool.Properties.Resources.HintWhite;
            m_pbIPHint.MouseHover += new EventHandler(M_pbIPHint_MouseHover);

            m_btnGetStart.Name = "m_btnGetStart";
            m_btnGetStart.Text = "Connect";
            m_btnGetStart.UseVisualStyleBackColor = true;
            m_btnGetStart.ForeColor = System.Drawing.ColorTranslator.FromHtml("#212A39");
            m_btnGetStart.Click += new EventHandler(m_btnGetStart_Click);
            m_btnGetStart.Size = new System.Drawing.Size(108, 36);
            m_btnGetStart.m_font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);

            // Stays disabled until an edit makes both fields pass validation, or until OnLoad or
            // the first timer pass enables it.
            m_btnGetStart.Enabled = false;
            Controls.Add(m_btnGetStart);
            #endregion
            // Centering happens before maximizing, so it sets the restored position the window
            // returns to if un-maximized.
            CenterToScreen();  // 視窗移到螢幕中央

            #region Timer to detect input idle
            //input idle detecting
            m_tmr = new System.Windows.Forms.Timer();
            // Each tick handles both tooltip dismissal and the one-time reminder, so the 100 ms
            // interval sets how quickly either reacts.
            m_tmr.Tick += new EventHandler(M_tmrStatus_Tick);
            m_tmr.Interval = 100; // equal to 0.1 sec
            m_tmr.Start();
            #endregion
            // Maximizing last triggers OnResize, which positions all controls for the final width.
            WindowState = FormWindowState.Maximized;
        }
        #region Instance for updating
        /// <summary>
        /// Shows pgReminderRover modally over a full-screen black form at 70% opacity. The dialog's
        /// owner is the overlay so it stays above it. The overlay is disposed in finally, and any
        /// exception is swallowed.
        /// </summary>
        private void showReminder()
        {
            Form frm = new Form();
            try
            {
                using (var dlg = new pgReminderRover())
                {
                    dlg.TopMost = true;                  
                    frm.StartPosition = FormStartPosition.Manual;
                    frm.FormBorderStyle = FormBorderStyle.None;
                    frm.Opacity = 0.7d;
                    frm.BackColor = Color.Black;
                    frm.WindowState = FormWindowState.Maximized;
                    frm.TopMost = false;
                    frm.Location = this.Location;
                    frm.ShowInTaskbar = false;
                    frm.Show();
                    dlg.Owner = frm;
                    dlg.ShowDialog();
                }
            }
            catch
            {

            }
            finally
            {
                frm.Dispose();
            }
        }
        /// <summary>
        /// Same dimmed-overlay pattern as showReminder, but shows pgUpdateResult. The flag it
        /// passes comes from CompareVersion(m_sPriVersion, false).
        /// </summary>
        private void showUpdateResult()
        {
            Form frm = new Form();
            try
            {
                bool newVersion = Program.m_ctrl.CompareVersion(Program.m_ctrl.m_sPriVersion, false) ? true : false;
                using (var dlg = new pgUpdateResult(newVersion))
                {
                    dlg.TopMost = true;
                    frm.StartPosition = FormStartPosition.Manual;
                    frm.FormBorderStyle = FormBorderStyle.None;
                    frm.Opacity = 0.7d;
                    frm.BackColor = Color.Black;
                    frm.WindowState = FormWindowState.Maximized;
                    frm.TopMost = false;
                    frm.Location = this.Location;
                    frm.ShowInTaskbar = false;
                    frm.Show();
                    dlg.Owner = frm;
                    dlg.ShowDialog();
                }
            }
            catch
            {

            }
            finally
            {
                frm.Dispose();
            }
        }
        /// <summary>
        /// Runs on a worker thread started from the timer tick, so the internet check and download
        /// do not block the UI. It spins until m_sCloudVersion is non-empty, then compares it once
        /// and leaves the loop whether or not an update is needed. Any exception ends the check
        /// silently.
        /// </summary>
        private void showUpdater() // check update
        {
            try
            {
                if (Program.m_ctrl.CheckInternet())
                {
                    if (Program.m_ctrl.DownloadJsonFromUrl())
                    {
                        while (true)
                        {
                            if (Program.m_ctrl.m_sCloudVersion != "")
                            {
                                // Needs to update
                                if (Program.m_ctrl.CompareVersion(Program.m_ctrl.m_sCloudVersion, true))
                                {
                                    // Invoke runs the dialog on the UI thread, because forms must
                                    // be created there; the worker thread waits here until the
                                    // dialog closes.
                                    Invoke((MethodInvoker)delegate
                                    {
                                    Form frm = new Form();
                                    try
                                    {
                                        using (var dlg = new DlgOnlineUpdate())
                                        {
                                            dlg.TopMost = true;
                                            frm.StartPosition = FormStartPosition.Manual;
                                            frm.FormBorderStyle = FormBorderStyle.None;
                                            frm.Opacity = 0.7d;
                                            frm.BackColor = Color.Black;
                                            frm.WindowState = FormWindowState.Maximized;
                                            frm.TopMost = false;
                                            frm.Location = this.Location;
                                            frm.ShowInTaskbar = false;
                                            frm.Show();
                                            dlg.Owner = frm;
                                            dlg.init(true, true);
                                            DialogResult resultUpdate = dlg.ShowDialog();
                                            // OK means the update finished, so this form closes
                                            // after a 500 ms pause. Any other result leaves it
                                            // open.
                                            if (resultUpdate == System.Windows.Forms.DialogResult.OK) // Update completed to shutdown
                                            {
                                                Thread.Sleep(500);
                                                Close();
                                            }
                                        }
                                    }
                                    catch
                                    {
                                        // do nothing
                                    }
                                    finally
                                    {
                                        frm.Dispose();
                                    }
                                    });
                                }
                                break;
                            }
                        }
                    }
                }
            }
            catch
            {

            }

        }

        #endregion

        #region UI Event
        #region Text box 焦點事件
        /// <summary>
        /// Revalidates both fields on every IP edit; see checkIPPortEnableBtn.
        /// </summary>
        private void M_txtMarsIp__TextChanged(object sender, EventArgs e)
        {
            checkIPPortEnableBtn();
        }
        private void M_txtMarsPort_MouseEnter(object sender, EventArgs e)
        {
        }

        private void M_txtMarsPort_MouseLeave(object sender, EventArgs e)
        {
        }
        #endregion
        /// <summary>
        /// Port edits go through the same combined check as IP edits.
        /// </summary>
        private void M_txtMarsPort__TextChanged(object sender, EventArgs e)
        {
            checkIPPortEnableBtn();
        }
        #region 辨別IP, Port格式是否合法
        /// <summary>
        /// Accepts a whole number from 0 to 65535. For example "70000", "-1", "abc" and an empty
        /// box all fail. On failure it turns the border red and shows m_lblPortErr; on success it
        /// restores the normal border and hides the label.
        /// </summary>
        private bool checkPort()
        {
            int a;

            if (!(int.TryParse(m_txtMarsPort.Text, out a) && a >= 0 && a <= 65535) || m_txtMarsPort.Text == " 5500")
            {
                m_txtMarsPort.BorderColor = System.Drawing.ColorTranslator.FromHtml(m_sColorRed);
                m_lblPortErr.Visible = true;
                return false;
            }
            else
            {
                m_txtMarsPort.BorderColor = System.Drawing.ColorTranslator.FromHtml(m_sColorGrayBlue_txt);
                m_lblPortErr.Visible = false;
                return true;
            }
        }
        /// <summary>
        /// Validity comes from IPAddress.TryParse, so IPv4 and IPv6 text both pass. Short forms
        /// such as "1" also pass, because TryParse reads them as 0.0.0.1. Empty text fails.
        /// </summary>
        private bool checkIP()
        {
            System.Net.IPAddress result;
            if (!(System.Net.IPAddress.TryParse(m_txtMarsIp.Text, out result)) || m_txtMarsIp.Text == "")
            {
                m_txtMarsIp.BorderColor = System.Drawing.ColorTranslator.FromHtml(m_sColorRed);
                m_lblIPErr.Visible = true;
                return false;
            }
            else
            {
                m_txtMarsIp.BorderColor = System.Drawing.ColorTranslator.FromHtml(m_sColorGrayBlue_txt);
                m_lblIPErr.Visible = false;
                return true;
            }
        }
        /// <summary>
        /// Both checks always run, with no short-circuit, so each field's border and error label
        /// are refreshed on every edit even when the other field is already invalid.
        /// </summary>
        private void checkIPPortEnableBtn()
        {
            bool isPortVaild = false;
            bool isIPVaild = false;

            isPortVaild = checkPort();
            isIPVaild = checkIP();


            if (isPortVaild && isIPVaild)
            {
                m_btnGetStart.Enabled = true;
            }
            else
            {
                m_btnGetStart.Enabled = false;
            }
        }
        #endregion
        #region Status bar event
        /// <summary>
        /// Runs every 100 ms on the UI thread. It dismisses the tooltip once the cursor is more
        /// than 8 px from where hovering began: from (100,100) to (106,107) is sqrt(36+49) ≈ 9.2,
        /// so the tooltip hides.
        /// </summary>
        private void M_tmrStatus_Tick(object sender, EventArgs e)
        {
            if(m_bHover)
            {
                if (Math.Sqrt(Math.Pow(System.Windows.Forms.Cursor.Position.X - m_ptIPHint.X, 2) + Math.Pow(System.Windows.Forms.Cursor.Position.Y - m_ptIPHint.Y, 2)) > 8.0d)
                {
                    m_customizedToolTip.Hide();
                    m_bHover = false;
                }
            }

            // Fires only once, because m_bShowReminder is checked here and set before showReminder
            // opens its modal dialog.
            if ((DateTime.Now - m_dtReminder).TotalSeconds > 0.9 && !m_bShowReminder)
            {
                if (!Program.m_ctrl.m_bHasUpdated)
                {
                    // Set before showReminder, whose modal loop keeps the timer ticking. Without
                    // that order, later ticks would open the reminder again.
                    m_bShowReminder = true;
                    showReminder();
                    // The updater thread starts only after the reminder dialog closes, because
                    // showReminder blocks until then.
                    Thread thrd_updater = new Thread(new ThreadStart(showUpdater));
                    thrd_updater.Start();
                    m_btnGetStart.Enabled = true; // For safe
                }
            }
        }

        #endregion
        private void M_pbIPHint_MouseLeave(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Places the tooltip above the hint icon: x is the center of m_lblMarsIP, y is 16 px above
        /// the icon top minus the tooltip height, and both are shifted by this.Left and this.Top
        /// into screen coordinates. For example, a label at x 300 with width 192 on a form at Left
        /// 0 gives x 396.
        /// </summary>
        private void M_pbIPHint_MouseHover(object sender, EventArgs e)
        {
            m_bHover = true;
            m_customizedToolTip.SContent = "You can find the Mars IP on the Mars dashboard and the port number in the network settings.";
            m_customizedToolTip.StartPosition = FormStartPosition.Manual;

            // Kept in screen coordinates so the tick can compare it directly with Cursor.Position.
            m_ptIPHint = new Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y);
            m_customizedToolTip.Location = new Point(m_lblMarsIP.Location.X + m_lblMarsIP.Width / 2 + this.Left, m_pbIPHint.Top - 16 - m_customizedToolTip.Height + this.Top);
            m_customizedToolTip.Show();
        }

        #region title bar
        /// <summary>
        /// Title bar buttons are PictureBoxes, so minimize, close and the hover colors are all
        /// handled by hand.
        /// </summary>
        private void M_pbMinimize_MouseClick(object sender, MouseEventArgs e)
        {
            WindowState = FormWindowState.Minimized;
        }

        private void M_pbMinimize_MouseLeave(object sender, EventArgs e)
        {
            m_pbMinimize.BackColor = System.Drawing.ColorTranslator.FromHtml("#2A3649");
        }

        /// <summary>
        /// Black while hovered; MouseLeave restores the title bar color.
        /// </summary>
        private void M_pbMinimize_MouseHover(object sender, EventArgs e)
        {
            m_pbMinimize.BackColor = System.Drawing.Color.Black;
        }

        /// <summary>
        /// e.Location is relative to m_pnlTitle, which sits at the form's client origin, so it also
        /// serves as the client-relative grab offset.
        /// </summary>
        private void M_pnlTitle_MouseDown(object sender, MouseEventArgs e)
        {
            m_ptStartPoint = e.Location;
            m_bDrag = true;
        }

        /// <summary>
        /// New location is the cursor's screen position minus the grab offset. For example, grabbed
        /// at (50,10) with the cursor now at screen (650,310), the form moves to (600,300).
        /// </summary>
        private void M_pnlTitle_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_bDrag)
            {
                Point newPoint = new Point(e.X, e.Y);
                Point newClientPoint = this.PointToScreen(newPoint);
                Point newStartPoint = new Point(
                                                newClientPoint.X - m_ptStartPoint.X,
                                                newClientPoint.Y - m_ptStartPoint.Y);
                this.Location = newStartPoint;
            }
        }

        /// <summary>
        /// Ends dragging; MouseMove then leaves the window where it is.
        /// </summary>
        private void M_pnlTitle_MouseUp(object sender, MouseEventArgs e)
        {
            m_bDrag = false;
        }
        #endregion

        #region Custom control layout
        /// <summary>
        /// Stacks the page from the top and centers it on the form width. The tool name sits 40 px
        /// below the title bar, the description 16 px below the name, the picture 120 px below the
        /// description top, and the input row 4 px below the picture. Error labels go 4 px under
        /// their boxes.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {  /* Title name form panel */
            int startPoint_width = (this.Width / 2) - (m_lblToolName.Width / 2) - 4;
            int startPoint_height = m_pnlTitle.Location.Y + m_pnlTitle.Height + 40;
            m_lblToolName.Location = new Point(startPoint_width, startPoint_height);

            /* Describe text */
            startPoint_width = (this.Width / 2) - (m_lblDescribe.Width / 2);
            startPoint_height = m_lblToolName.Location.Y + m_lblToolName.Height + 16;
            m_lblDescribe.Location = new Point(startPoint_width, startPoint_height);
            m_lblDescribe.TextAlign = ContentAlignment.MiddleCenter;

            /* Introduction Picture */
            startPoint_width = this.Width / 2 - m_pbIntrouction.Width / 2;
            startPoint_height = m_lblDescribe.Location.Y + 120;
            m_pbIntrouction.Location = new Point(startPoint_width, startPoint_height);

            // The picture keeps an 850 x 570 aspect and never grows beyond it. For a 1080 px
            // monitor with the picture at y 300, a 16 px error label and a 38 px box, picH is
            // 1080-300-16-38-80 = 646, so it stays 850 x 570. For a 768 px monitor picH is 334,
            // rate 0.586, giving 498 x 334.
            int desiredH = SystemInformation.PrimaryMonitorSize.Height;
            int picH = desiredH - startPoint_height - m_lblIPErr.Height - m_txtMarsIp.Height - 80; // m_txtMarsIP & m_btnGetStart location.y
            double rateH = (double)(picH / 570d);
            int picW = rateH > 1d ? 850 : (int)(850d * rateH);
            int picH2 = rateH > 1d ? 570 : picH;
            m_pbIntrouction.Size = new Size(picW, picH2);

            /* Close button */
            startPoint_width = 4;
            startPoint_height = 4;
            m_lblTitleName.Location = new Point(startPoint_width * 6, startPoint_height * 2);
            m_lblTitleName.Size = new Size(SystemInformation.PrimaryMonitorSize.Width, m_pnlTitle.Height - 12);
            m_pbClose.Size = new Size(12, 12);
            // Close sits 28 px from the right edge; minimize sits 20 px to its left, both 12 px
            // from the top.
            m_pbClose.Location = new Point(Width - m_pbClose.Width - 28, 12);
            m_pbMinimize.Size = new Size(12, 12);
            m_pbMinimize.Location = new Point(m_pbClose.Location.X - m_pbMinimize.Width - 20, 12);

            /* 按鈕對齊 */
            startPoint_width = this.Width / 2 - m_txtMarsIp.Width / 2 + 120;
            startPoint_height = m_pbIntrouction.Location.Y + m_pbIntrouction.Height + 4;
            m_txtMarsPort.Location = new Point(startPoint_width, startPoint_height);
            startPoint_width = m_txtMarsPort.Location.X - m_txtMarsIp.Width - 4;
            m_txtMarsIp.Location = new Point(startPoint_width, startPoint_height);

            startPoint_width = m_txtMarsIp.Location.X - m_pbIPHint.Width - 4;
            m_pbIPHint.Location = new Point(startPoint_width, startPoint_height + 8);
            m_pbIPHint.Size = new Size(20, 20);
            m_pbIPHint.BringToFront();

            startPoint_width = m_pbIPHint.Location.X - m_lblMarsIP.Width - 4;
            m_lblMarsIP.Location = new Point(startPoint_width, startPoint_height + 4);
            m_lblMarsIP.Size = new Size(192, 24);

            startPoint_height = m_txtMarsPort.Location.Y;
            startPoint_width = m_txtMarsPort.Location.X + m_txtMarsPort.Width + 8;
            m_btnGetStart.Location = new Point(startPoint_width, startPoint_height);
            m_btnGetStart.Size = new System.Drawing.Size(108, 36);

            startPoint_width = m_txtMarsIp.Location.X;
            startPoint_height = m_txtMarsIp.Location.Y + m_txtMarsIp.Height + 4;
            m_lblIPErr.Location = new Point(startPoint_width, startPoint_height);

            startPoint_width = m_txtMarsPort.Location.X;
            startPoint_height = m_txtMarsPort.Location.Y + m_txtMarsPort.Height + 4;
            m_lblPortErr.Location = new Point(startPoint_width, startPoint_height);
        }

        #endregion
        /// <summary>
        /// Starts the 0.9 s reminder delay. If a just-finished update is flagged, the flag is
        /// cleared and the update result is shown here instead. Setting m_bShowReminder stops the
        /// tick from also showing the reminder or starting the updater.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            m_dtReminder = System.DateTime.Now;

            if (Program.m_ctrl.m_bHasUpdated)
            {
                m_bShowReminder = true;
                Program.m_ctrl.m_bHasUpdated = false;
                showUpdateResult();
                m_btnGetStart.Enabled = true; // For safe  
            }

        }
        /// <summary>
        /// Red while hovered; MouseLeave restores the title bar color.
        /// </summary>
        private void M_pbClose_MouseHover(object sender, EventArgs e)
        {
            m_pbClose.BackColor = Color.Red;
        }
        private void M_pbClose_MouseLeave(object sender, EventArgs e)
        {
            m_pbClose.BackColor = System.Drawing.ColorTranslator.FromHtml("#2A3649");
        }
        /// <summary>
        /// Saves settings before closing, so the last IP and port are kept for the next readIni.
        /// </summary>
        private void M_btnClose_MouseClick(object sender, MouseEventArgs e)
        {
            Program.m_ctrl.saveIni();
            Close();

        }
        /// <summary>
        /// Connects in two stages: listen on every client for 2 s, then fall back to checkOldMars.
        /// m_sConnIP takes the typed text before any check, so the saved IP follows the box even
        /// when the port is rejected.
        /// </summary>
        private void m_btnGetStart_Click(object sender, EventArgs e)
        {
            System.DateTime dtCounting;
            int port = -1;
            Program.m_ctrl.m_sConnIP = m_txtMarsIp.Text;
            // Rejects anything that is not a whole number from 0 to 65535. The port then goes to
            // initClient_multiCard, which fills m_lsUdpClients.
            if (!(int.TryParse(m_txtMarsPort.Text, out port) && port <= 65535) || port < 0)
            {
                m_txtMarsPort.BorderColor = System.Drawing.ColorTranslator.FromHtml(m_sColorRed);
                m_lblPortErr.Visible = true;
                Program.m_ctrl.FormatLine("m_btnGetStart_Click", "Port failed to parse:" + port);
                return;
            }
            Program.m_ctrl.initClient_multiCard(Convert.ToInt32(m_txtMarsPort.Text));
            int nIdxClient = 0;  // Record the client idx of m_sConnIP
            m_bFoundUDPClient = false;
            dtCounting = System.DateTime.Now;

            Program.m_ctrl.FormatLine("m_btnGetStart_Click", "Create " + Program.m_ctrl.m_lsUdpClients.Count.ToString() + " clients.");
            // Polls every client for up to 2 seconds on the UI thread, so the window does not
            // respond during the wait. Checking Available before Receive keeps Receive from
            // blocking on an empty socket.
            while ((System.DateTime.Now - dtCounting).TotalSeconds < 2.0d && !m_bFoundUDPClient)
            {
                for (int i = 0; i < Program.m_ctrl.m_lsUdpClients.Count; i++)
                {
                    try
                    {
                        if (Program.m_ctrl.m_lsUdpClients[i].Available > 0)
                        {
                            // Receive writes the sender into the shared m_RemoteIpEndPoint, which
                            // is then compared with m_sConnIP.
                            var data = Program.m_ctrl.m_lsUdpClients[i].Receive(ref Program.m_ctrl.m_RemoteIpEndPoint);
                            Program.m_ctrl.m_sReceiveMsg = System.Text.Encoding.ASCII.GetString(data);
                            // Only a reply whose ASCII text contains "Port" counts. If it came
                            // from a different address, that address replaces m_sConnIP and the
                            // box text, which also revalidates the fields.
                            if (Program.m_ctrl.m_sReceiveMsg.Contains("Port"))
                            {
                                if (Program.m_ctrl.m_sConnIP != Program.m_ctrl.m_RemoteIpEndPoint.Address.ToString())
                                {
                                    Program.m_ctrl.m_sConnIP = Program.m_ctrl.m_RemoteIpEndPoint.Address.ToString();
                                    m_txtMarsIp.Text = Program.m_ctrl.m_sConnIP;
                                }
                                Program.m_ctrl.FormatLine("m_btnGetStart_Click", "Client(" + Program.m_ctrl.m_lsUdpClients[i].Client.LocalEndPoint.ToString() + ") receive data");
                                m_bFoundUDPClient = true;
                                Program.m_ctrl.m_bConnectToOldMars = false;
                                nIdxClient = i; // Mark current port
                                // Leaves the for loop; the while condition then ends on
                                // m_bFoundUDPClient.
                                break;
                            }
                        }
                    }
                    catch (Exception er)
                    {
                        m_txtMarsIp.BorderColor = System.Drawing.ColorTranslator.FromHtml(m_sColorRed);
                        m_txtMarsPort.BorderColor = System.Drawing.ColorTranslator.FromHtml(m_sColorRed);

                        m_lblPortErr.Visible = true;
                        m_lblIPErr.Visible = true;
                        m_btnGetStart.Enabled = false;
                        Program.m_ctrl.FormatLine("m_btnGetStart_Click", er.ToString());
                        return;
                    }
                }
            }

            // Only reached after the 2 s window ends with no "Port" reply; checkOldMars supplies
            // the matching client index.
            if(!m_bFoundUDPClient) // if didn't find match IP or PORT, may update the version of MARS
                m_bFoundUDPClient = checkOldMars(out nIdxClient);

            if (m_bFoundUDPClient) // Secess
            {
                Program.m_ctrl.FormatLine("m_btnGetStart_Click", "Connect sucessfully!");
                // nIdxClient stays 0 unless a reply was matched, so this line is only reached with
                // the index of the client that answered.
                Program.m_ctrl.m_udpClient = Program.m_ctrl.m_lsUdpClients[nIdxClient]; // Preparing for Mars receiving datas.
                // Stopping the timer keeps the tooltip and reminder logic from running while this
                // form is hidden.
                m_tmr.Stop();
                m_bShowReminder = true;

                Program.m_ctrl.saveIni();

                // Close current ui
                this.Hide();

                // Open next page
                pgSelectFL pgFLOption = new pgSelectFL();
                // Blocks until pgSelectFL closes. This form stays hidden until triggered() or a
                // trigger_reconnect message shows it again.
                pgFLOption.ShowDialog();
            }
            else
            {
                Program.m_ctrl.FormatLine("m_btnGetStart_Click", "Client did not receive available data");
                Program.m_ctrl.FormatLine("m_btnGetStart_Click", "Connect failed");
                m_txtMarsIp.BorderColor = System.Drawing.ColorTranslator.FromHtml(m_sColorRed);
                m_txtMarsPort.BorderColor = System.Drawing.ColorTranslator.FromHtml(m_sColorRed);
                m_lblPortErr.Visible = true;
                m_lblIPErr.Visible = true;
                // Failure leaves both fields red and the button disabled until the next edit
                // passes validation.
                m_btnGetStart.Enabled = false;
            }
        }

        /// <summary>
        /// Sends a start request with send0ToOldVersionMars and then waits up to 2 s for a "Port"
        /// reply, as in m_btnGetStart_Click. A match sets m_bConnectToOldMars, returns true and
        /// outputs the client index. A timeout or socket error returns false, and the error path
        /// also marks both fields red.
        /// </summary>
        private bool checkOldMars(out int nIdxClient)
        {
            nIdxClient = 0;
            //Waiting for old version of MARS response for "start" command
            DateTime dtCounting = System.DateTime.Now;
            Program.m_ctrl.send0ToOldVersionMars();
            while ((System.DateTime.Now - dtCounting).TotalSeconds < 2.0d && !m_bFoundUDPClient)
            {
                for (int i = 0; i < Program.m_ctrl.m_lsUdpClients.Count; i++)
                {
                    try
                    {
                        if (Program.m_ctrl.m_lsUdpClients[i].Available > 0)
                        {
                            var data = Program.m_ctrl.m_lsUdpClients[i].Receive(ref Program.m_ctrl.m_RemoteIpEndPoint);
                            Program.m_ctrl.m_sReceiveMsg = System.Text.Encoding.ASCII.GetString(data);
                            if (Program.m_ctrl.m_sReceiveMsg.Contains("Port"))
                            {
                                if (Program.m_ctrl.m_sConnIP != Program.m_ctrl.m_RemoteIpEndPoint.Address.ToString())
                                {
                                    Program.m_ctrl.m_sConnIP = Program.m_ctrl.m_RemoteIpEndPoint.Address.ToString();
                                    m_txtMarsIp.Text = Program.m_ctrl.m_sConnIP;
                                }
                                Program.m_ctrl.FormatLine("m_btnGetStart_Click", "Client(" + Program.m_ctrl.m_lsUdpClients[i].Client.LocalEndPoint.ToString() + ") receive data");
                                nIdxClient = i;
                                Program.m_ctrl.m_bConnectToOldMars = true;
                                return true;
                            }
                        }
                    }
                    catch (Exception er)
                    {
                        m_txtMarsIp.BorderColor = System.Drawing.ColorTranslator.FromHtml(m_sColorRed);
                        m_txtMarsPort.BorderColor = System.Drawing.ColorTranslator.FromHtml(m_sColorRed);
                        m_lblPortErr.Visible = true;
                        m_lblIPErr.Visible = true;
                        m_btnGetStart.Enabled = false;
                        Program.m_ctrl.FormatLine("m_btnGetStart_Click", er.ToString());
                        return false;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Re-shows this form from outside after it was hidden for the next page.
        /// </summary>
        public void triggered()
        {
            Show();
        }

        /// <summary>
        /// Handles only the app-defined message id ConstDef.nIdMsgUserDef and dispatches on wParam.
        /// Every wParam value under that id is consumed without calling the base. All other
        /// messages go to base.DefWndProc.
        /// </summary>
        protected override void DefWndProc(ref Message m)
        {
            long lwParam = m.WParam.ToInt64();
            long lLparam = m.LParam.ToInt64();
            if (m.Msg == ConstDef.nIdMsgUserDef)
            {
                if (lwParam == ConstDef.trigger_event)
                {
                }
                else if (lwParam == ConstDef.plugin_exception)
                {
                    // Setting DialogResult ends the form when it is shown modally.
                    DialogResult = DialogResult.OK; // go to main
                }
                else if (lwParam == ConstDef.file_dlg_failed ||
                   lwParam == ConstDef.source_lost)
                {
                    // do nothing
                }
                else if (lwParam == ConstDef.trigger_reconnect)
                {
                    // Brings back the form hidden by a successful connect.
                    Show();
                }
                // others message
                else
                {

                }
            }
            else base.DefWndProc(ref m);
        }

        /// <summary>
        /// The description is painted here, not by m_lblDescribe, which stays hidden but still
        /// supplies the position and width. Five lines are drawn at y offsets 0, 25, 50, 75 and 100
        /// from the label's top.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            int x, y;
            Font font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[0], 16, GraphicsUnit.Pixel);
            String text;
            char[] chr;
            Brush solidBrush = new SolidBrush(System.Drawing.ColorTranslator.FromHtml("#B6C3D6"));
            Rectangle dRect = new Rectangle();
            StringFormat stringFormat = new StringFormat();
            stringFormat.FormatFlags = StringFormatFlags.NoWrap;
            stringFormat.Trimming = StringTrimming.EllipsisCharacter;
            stringFormat.LineAlignment = StringAlignment.Center;
            y = m_lblDescribe.Location.Y;
            x = m_lblDescribe.Location.X + 4; 
            // Only the rectangle's X and Y reach the drawing; DistributedDrawString ignores its
            // width and height, so long lines are not clipped.
            dRect = new Rectangle(x, y, m_lblDescribe.Width, m_lblDescribe.Height / 3 + 4);
            text = "The Camera Calibration Tool simplifies the workflow for camera calibration by generating all the calibration";
            chr = text.ToCharArray();

            DistributedDrawString(e.Graphics, chr, font, solidBrush, dRect);

            y = m_lblDescribe.Location.Y + 24 + 1;
            x = m_lblDescribe.Location.X + 4;
            dRect = new Rectangle(x, y, m_lblDescribe.Width, m_lblDescribe.Height / 3 + 4);
            text = "data needed to calibrate your virtual camera. Start by entering your Mars IP and port number, and then follow";
            chr = text.ToCharArray();

            DistributedDrawString(e.Graphics, chr, font, solidBrush, dRect);

            y = m_lblDescribe.Location.Y + 48 + 2;
            x = m_lblDescribe.Location.X + 4;
            dRect = new Rectangle(x, y, m_lblDescribe.Width, m_lblDescribe.Height / 3 + 4);
            text = "the instructions to capture three sets of images at three different angles. The Camera Calibration Tool will use";
            chr = text.ToCharArray();

            DistributedDrawString(e.Graphics, chr, font, solidBrush, dRect);

            y = m_lblDescribe.Location.Y + 72 + 3;
            x = m_lblDescribe.Location.X + 4;
            dRect = new Rectangle(x, y, m_lblDescribe.Width, m_lblDescribe.Height / 3 + 4);
            text = "these images to generate calibration data that you can import into your virtual production software to";
            chr = text.ToCharArray();

            DistributedDrawString(e.Graphics, chr, font, solidBrush, dRect);

            y = m_lblDescribe.Location.Y + 100;
            x = m_lblDescribe.Location.X + 4;
            dRect = new Rectangle(x, y, m_lblDescribe.Width, m_lblDescribe.Height / 3 + 4);
            text = "calibrate your virtual camera.";
            chr = text.ToCharArray();

            DistributedDrawString(e.Graphics, chr, font, solidBrush, dRect);
        }

        /// <summary>
        /// Draws one character at a time and advances x by the measured width minus 4.5 px, or
        /// minus 0.5 px for a space. The letters a, e, h and l use fixed widths instead of
        /// MeasureString; for example 'a' advances 13.79427 - 4.5 ≈ 9.29 px. Only the widths in
        /// sizes are used.
        /// </summary>
        private void DistributedDrawString(Graphics g, char[] text, Font font, Brush brush, Rectangle layoutRect)
        {
            int n = text.Length;
            SizeF[] sizes = new SizeF[n];
            float fltGridWidth = 0.0002f; // Grid width for different fonts and sizes.
            float xOffset, cwidth;

            for (int i = 0; i < text.Length; i++)
            {
                switch (text[i].ToString())
                {
                    case "a":
                        sizes[i] = new System.Drawing.SizeF(13.79427f, g.MeasureString(text[i].ToString(), font).Height);
                        break;
                    case "e":
                        sizes[i] = new System.Drawing.SizeF(13.567707f, g.MeasureString(text[i].ToString(), font).Height);
                        break;
                    case "h":
                        sizes[i] = new System.Drawing.SizeF(13.911457f, g.MeasureString(text[i].ToString(), font).Height);
                        break;
                    case "l":
                        sizes[i] = new System.Drawing.SizeF(9.833333f, g.MeasureString(text[i].ToString(), font).Height);
                        break;
                    default:
                        sizes[i] = g.MeasureString(text[i].ToString(), font);
                        break;
                }    
            }

            cwidth = fltGridWidth; // Uses grid width that is set up.
            xOffset = layoutRect.X;
            for (int i = 0; i < text.Length; i++)
            {

                // Each character is drawn at the top of the layout rectangle, with no wrapping or
                // vertical centering.
                g.DrawString(text[i].ToString(), font, brush, xOffset,
                    layoutRect.Y);
                if(text[i].ToString().Equals(" ")) // Offsetting spaces to prevent bolding of text.
                    xOffset += (sizes[i].Width - 0.5f);
                else
                    xOffset += (sizes[i].Width - 4.5f);

            }

        }

        /// <summary>
        /// Releases the port through closeClient and closes the active client. Exceptions from
        /// either call are logged with their stack trace and not rethrown, so closing always
        /// completes.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            try
            {
                Program.m_ctrl.closeClient(Program.m_ctrl.m_nPort);
                Program.m_ctrl.m_udpClient.Close();
            }
            catch (Exception ex)
            {
                Program.m_ctrl.FormatLine("pgIntroduction OnClosed()", ex.StackTrace + ", " + ex.ToString());
            }
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base call disposes the child controls added to Controls.
            base.Dispose(disposing);
        }
        #endregion
        /// <summary>
        /// Creates the controls with starting sizes and positions. Most of these are replaced by
        /// the constructor and OnResize. m_lblDescribe stays hidden because OnPaint draws its text,
        /// and m_btnGetStart is not created here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(pgIntroduction));
            this.m_pnlTitle = new System.Windows.Forms.Panel();
            this.m_pnlCtrl = new System.Windows.Forms.Panel();
            this.m_lblToolName = new System.Windows.Forms.Label();
            this.m_lblDescribe = new System.Windows.Forms.Label();
            this.m_pbIntrouction = new System.Windows.Forms.PictureBox();
            this.m_pbClose = new System.Windows.Forms.PictureBox();
            this.m_pbMinimize = new System.Windows.Forms.PictureBox();
            this.m_txtMarsIp = new VPTool.CustomTextBox(155, 38);
            this.m_lblMarsIP = new System.Windows.Forms.Label();
            this.m_txtMarsPort = new VPTool.CustomTextBox(140, 38);
            this.m_lblTitleName = new System.Windows.Forms.Label();
            this.m_pbIPHint = new System.Windows.Forms.PictureBox();
            this.m_lblIPErr = new System.Windows.Forms.Label();
            this.m_lblPortErr = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbIPHint)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbIntrouction)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbMinimize)).BeginInit();
            this.SuspendLayout();
            // 
            // m_pnlTitle
            // 
            this.m_pnlTitle.Location = new System.Drawing.Point(1158, 3);
            this.m_pnlTitle.Name = "m_pnlTitle";
            this.m_pnlTitle.Size = new System.Drawing.Size(210, 508);
            this.m_pnlTitle.TabIndex = 1;
            // 
            // m_pnlCtrl
            // 
            this.m_pnlCtrl.BackColor = System.Drawing.Color.White;
            this.m_pnlCtrl.Location = new System.Drawing.Point(0, 0);
            this.m_pnlCtrl.Name = "m_pnlCtrl";
            this.m_pnlCtrl.Size = new System.Drawing.Size(200, 100);
            this.m_pnlCtrl.TabIndex = 2;
            // 
            // m_lblToolName
            // 
            this.m_lblToolName.AutoSize = true;
            this.m_lblToolName.ForeColor = System.Drawing.Color.White;
            this.m_lblToolName.Location = new System.Drawing.Point(257, 36);
            this.m_lblToolName.Name = "m_lblToolName";
            this.m_lblToolName.Size = new System.Drawing.Size(338, 42);
            this.m_lblToolName.TabIndex = 2;
            this.m_lblToolName.Text = "Camera Calibration";
            this.m_lblToolName.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[1], 38, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            // 
            // m_lblDescribe
            // 
            this.m_lblDescribe.AutoSize = true;
            this.m_lblDescribe.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[0], 16, GraphicsUnit.Pixel);
            this.m_lblDescribe.ForeColor = System.Drawing.ColorTranslator.FromHtml("#B6C3D6");
            this.m_lblDescribe.Location = new System.Drawing.Point(91, 78);
            this.m_lblDescribe.Name = "m_lblDescribe";
            this.m_lblDescribe.Size = new System.Drawing.Size(701, 51);
            this.m_lblDescribe.TabIndex = 3;
            this.m_lblDescribe.Text = resources.GetString("m_lblDescribe.Text");
            this.m_lblDescribe.Visible = false;
            // 
            // m_pbIntrouction
            // 
            this.m_pbIntrouction.Image = global::VPTool.Properties.Resources.introlPg;
            this.m_pbIntrouction.Location = new System.Drawing.Point(255, 144);
            this.m_pbIntrouction.Name = "m_pbIntrouction";
            this.m_pbIntrouction.Size = new System.Drawing.Size(379, 299);
            this.m_pbIntrouction.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.m_pbIntrouction.TabIndex = 4;
            this.m_pbIntrouction.TabStop = false;
            // 
            // m_pbClose
            // 
            this.m_pbClose.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(54)))), ((int)(((byte)(73)))));
            this.m_pbClose.Image = global::VPTool.Properties.Resources.close;
            this.m_pbClose.Location = new System.Drawing.Point(193, 126);
            this.m_pbClose.Name = "m_pbClose";
            this.m_pbClose.Size = new System.Drawing.Size(439, 311);
            this.m_pbClose.TabIndex = 4;
            this.m_pbClose.TabStop = false;
            this.m_pbClose.SizeMode = PictureBoxSizeMode.StretchImage;
            // 
            // m_pbMinimize
            // 
            this.m_pbMinimize.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(54)))), ((int)(((byte)(73)))));
            this.m_pbMinimize.Image = global::VPTool.Properties.Resources.minimize;
            this.m_pbMinimize.Location = new System.Drawing.Point(193, 126);
            this.m_pbMinimize.Name = "m_pbMinimize";
            this.m_pbMinimize.Size = new System.Drawing.Size(439, 311);
            this.m_pbMinimize.TabIndex = 4;
            this.m_pbMinimize.TabStop = false;
            this.m_pbMinimize.SizeMode = PictureBoxSizeMode.Zoom;
            // 
            // m_txtMarsIp
            // 
            this.m_txtMarsIp.Location = new System.Drawing.Point(369, 460);
            this.m_txtMarsIp.Name = "m_txtMarsIp";
            this.m_txtMarsIp.Size = new System.Drawing.Size(123, 15);
            this.m_txtMarsIp.TabIndex = 5;
            // 
            // m_lblMarsIP
            // 
            this.m_lblMarsIP.AutoSize = true;
            this.m_lblMarsIP.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 18, GraphicsUnit.Pixel);
            this.m_lblMarsIP.ForeColor = System.Drawing.Color.White;
            this.m_lblMarsIP.Location = new System.Drawing.Point(300, 462);
            this.m_lblMarsIP.Name = "m_lblMarsIP";
            this.m_lblMarsIP.Size = new System.Drawing.Size(63, 20);
            this.m_lblMarsIP.TabIndex = 6;
            this.m_lblMarsIP.Text = "MARS IP/Port number";
            // 
            // m_txtMarsPort
            // 
            this.m_txtMarsPort.Location = new System.Drawing.Point(369, 488);
            this.m_txtMarsPort.Name = "m_txtMarsPort";
            this.m_txtMarsPort.Size = new System.Drawing.Size(123, 15);
            this.m_txtMarsPort.TabIndex = 8;

            // 
            // m_lblTitleName
            // 
            this.m_lblTitleName.AutoSize = true;
            this.m_lblTitleName.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[0], 14, System.Drawing.GraphicsUnit.Pixel);
            this.m_lblTitleName.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
            this.m_lblTitleName.Location = new System.Drawing.Point(267, 489);
            this.m_lblTitleName.Name = "m_lblTitleName";
            this.m_lblTitleName.Size = new System.Drawing.Size(96, 20);
            this.m_lblTitleName.TabIndex = 9;
            this.m_lblTitleName.Text = "OBRIREX Calibration Tool";
            // 
            // m_pbIPHint
            // 
            this.m_pbIPHint.Name = "m_pbIPHint";
            this.m_pbIPHint.TabIndex = 10;
            this.m_pbIPHint.TabStop = false;
            // 
            // m_lblPortErr
            // 
            this.m_lblPortErr.Name = "m_lblPortErr";
            this.m_lblPortErr.TabIndex = 11;
            this.m_lblPortErr.Text = "Connection error";
            this.m_lblPortErr.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[0], 12, System.Drawing.GraphicsUnit.Pixel);
            this.m_lblPortErr.ForeColor = System.Drawing.ColorTranslator.FromHtml(m_sColorRed);
            this.m_lblPortErr.Visible = false;
            this.m_lblPortErr.Size = new System.Drawing.Size(100, 16);
            // 
            // m_lblIPErr
            // 
            this.m_lblIPErr.Name = "m_lblIPErr";
            this.m_lblIPErr.TabIndex = 12;
            this.m_lblIPErr.Text = "Connection error";
            this.m_lblIPErr.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[0], 12, System.Drawing.GraphicsUnit.Pixel);
            this.m_lblIPErr.ForeColor = System.Drawing.ColorTranslator.FromHtml(m_sColorRed);
            this.m_lblIPErr.Visible = false;
            this.m_lblIPErr.Size = new System.Drawing.Size(100, 16);

            // 
            // pgIntroduction
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.m_txtMarsPort);
            this.Controls.Add(this.m_lblMarsIP);
            this.Controls.Add(this.m_txtMarsIp);
            this.Controls.Add(this.m_pbIntrouction);
            this.Controls.Add(this.m_lblDescribe);
            this.Controls.Add(this.m_lblToolName);
            this.Controls.Add(this.m_pnlTitle);
            this.Controls.Add(this.m_pbIPHint);
            this.Controls.Add(this.m_lblIPErr);
            this.Controls.Add(this.m_lblPortErr);
            this.Name = "pgIntroduction";
            ((System.ComponentModel.ISupportInitialize)(this.m_pbIntrouction)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbClose)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
