/*
 * Shows the connection page where the user enters a remote IP address and UDP port, checks both
 * values, and connects. It also draws the introduction text, shows reminder, update and history
 * dialogs, and moves result files out of an older folder. The constructor loads settings through
 * Program.m_ctrl, wires events, starts a one-second timer and runs OnLoad. The first qualifying
 * timer tick shows a reminder and starts showUpdater on a worker thread. Connect waits up to two
 * seconds for a reply containing "Port", then falls back to checkOldMars; on success it starts
 * thrdGetPose, which feeds received messages to splitPose to fill shared pose fields.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.Drawing;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;
using System.Linq;
using System.Diagnostics;
using System.Globalization;
using System.IO.Compression;
using CsMod;
using CsFont;
using CsView;

namespace VPTool
{
    public class pnlEnterIP : Panel
    {
        #region "--member variable--"
        /// <summary>
        /// Background pose reader started by a successful connect. It is null until then and set
        /// back to null by OnClosed; the null test in the Click handler stops a second click from
        /// starting another reader.
        /// </summary>
        public Thread m_threadGetPos = null;
        private Label m_lblToolName = null;
        private Panel m_pnlCtrl = null;
        private bool m_bHover = false;
        /// <summary>
        /// Set once a reply containing "Port" arrives. It ends the wait loop in the Click handler,
        /// and it is also part of the loop test in checkOldMars.
        /// </summary>
        private bool m_bFoundUDPClient = false;
        /// <summary>
        /// Makes the timer's reminder and update check run at most once. OnLoad after an update and
        /// a successful connect also set it, which suppresses that check.
        /// </summary>
        private bool m_bShowReminder = false;
        private Label m_lblDescribe;
        private PictureBox m_pbIntrouction;
        private CustomTextBox m_txtMarsIp;
        private Label m_lblMarsIP;
        private Label m_lblTitleName;
        private PictureBox m_pbIPHint;
        private Point m_ptIPHint = new Point(0, 0);
        private VPPrimaryBtn m_btnGetStart = new VPPrimaryBtn();
        private CustomTextBox m_txtMarsPort;
        private bool m_bDrag = false;
        private Point m_ptStartPoint = new Point(0, 0);
        private Label m_lblPortErr;
        private Label m_lblIPErr;
        /// <summary>
        /// Loop condition of thrdGetPose. Setting it to true ends the reader after its current
        /// pass.
        /// </summary>
        public bool m_bAbortThread = false;
        /// <summary>
        /// Tooltip for the IP hint icon. Its Height is used to place it above the icon.
        /// </summary>
        private CustomToolTipPic m_customizedToolTip = new CustomToolTipPic(240, 176);
        private System.Windows.Forms.Timer m_tmr = new System.Windows.Forms.Timer();
        /// <summary>
        /// Red marks invalid or failed input. The gray-blue value restores the normal border, which
        /// matches the text boxes' BackColor.
        /// </summary>
        private String m_sColorRed = "#F53232";
        private String m_sColorGrayBlue_txt = "#364356";
        private string m_sTAG = "Introduction";
        /// <summary>
        /// Set in OnLoad. The timer waits until more than 0.9 s have passed since this moment.
        /// </summary>
        private DateTime m_dtReminder;
        private LinkLabel m_lnklblViewHistory = new LinkLabel();
        /// <summary>
        /// Screen point where showHistory places its dimming overlay.
        /// </summary>
        public Point m_ptParentLocation = new Point(0, 0);

        private System.ComponentModel.IContainer components = null;
        #endregion

        #region "--init screen--"
        public pnlEnterIP()
        {
            // Creates the child controls, so it must run before any line below touches them.
            InitializeComponent();

            // Loads saved settings first, so m_sConnIP and m_nPort can prefill the two boxes
            // below.
            Program.m_ctrl.readIni();

            // Set txt
            m_txtMarsIp.Size = new Size(155, 38);
            m_txtMarsIp.BackColor = ColorTranslator.FromHtml("#364356");
            m_txtMarsIp.BorderColor = ColorTranslator.FromHtml("#364356");
            m_txtMarsIp.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
            m_txtMarsIp.BorderFocusColor = ColorTranslator.FromHtml("#364356");
            m_txtMarsIp.Text = Program.m_ctrl.m_sConnIP;
            m_txtMarsIp.WatermarkText = "IP address";
            m_txtMarsIp.Font = new Font(PrivateFont.pfc.Families[0], 16.0f, GraphicsUnit.Pixel);
            // The inner text box is 20 px narrower and 5 px shorter than its wrapper, for example
            // 135×33 inside the 155×38 IP box.
            m_txtMarsIp.textBox1.Size = new Size(m_txtMarsIp.Width - 20, m_txtMarsIp.Height - 5);
            // Both boxes call checkIPPortEnableBtn on every edit, so typing keeps Connect enabled
            // only while both values pass their checks.
            m_txtMarsIp._TextChanged += M_txtMarsIp__TextChanged;

            m_txtMarsPort.Size = new Size(140, 38);
            m_txtMarsPort.BackColor = ColorTranslator.FromHtml("#364356");
            m_txtMarsPort.BorderColor = ColorTranslator.FromHtml("#364356");
            m_txtMarsPort.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
            m_txtMarsPort.BorderFocusColor = ColorTranslator.FromHtml("#364356");
            m_txtMarsPort.Text = Program.m_ctrl.m_nPort.ToString();
            m_txtMarsPort.Font = new Font(PrivateFont.pfc.Families[0], 16.0f, GraphicsUnit.Pixel);
            m_txtMarsPort.textBox1.Size = new Size(m_txtMarsPort.Width - 20, m_txtMarsPort.Height - 5);
            m_txtMarsPort.WatermarkText = "5500";
            m_txtMarsPort._TextChanged += M_txtMarsPort__TextChanged;
            m_txtMarsPort.MouseLeave += M_txtMarsPort_MouseLeave;
            m_txtMarsPort.MouseEnter += M_txtMarsPort_MouseEnter;

            //Set BackColor
            this.BackColor = ColorTranslator.FromHtml("#131B26");

            m_pbIPHint.Image = VPTool.Properties.Resources.HintWhite;
            m_pbIPHint.MouseHover += M_pbIPHint_MouseHover;
            m_pbIPHint.MouseLeave += M_pbIPHint_MouseLeave;
            //------------------------

            // Add event
            m_btnGetStart.Name = "m_btnGetStart";
            m_btnGetStart.Text = "Connect";
            m_btnGetStart.UseVisualStyleBackColor = true;
            m_btnGetStart.ForeColor = ColorTranslator.FromHtml("#212A39");
            m_btnGetStart.Click += m_btnGetStart_Click;
            m_btnGetStart.Size = new Size(108, 36);
            m_btnGetStart.m_font = new Font(PrivateFont.pfc.Families[2], 16f, GraphicsUnit.Pixel);
            // Connect starts disabled. It is enabled by valid input, by the first qualifying timer
            // tick, or by OnLoad after an update.
            m_btnGetStart.Enabled = false;

            //Set m_lnklblViewHistory
            m_lnklblViewHistory.Text = "View calibration history";
            m_lnklblViewHistory.Font = new Font(PrivateFont.pfc.Families[0], 16.0f, GraphicsUnit.Pixel);
            // The link area covers the whole text, so a click anywhere on it counts.
            m_lnklblViewHistory.LinkArea = new LinkArea(0,m_lnklblViewHistory.Text.Length);
            m_lnklblViewHistory.LinkColor = ColorTranslator.FromHtml("#FFFFFF");
            m_lnklblViewHistory.ActiveLinkColor = ColorTranslator.FromHtml("#FFFFFF");
            m_lnklblViewHistory.MouseClick += M_lnklblViewHistory_MouseClick;
            m_lnklblViewHistory.MouseHover += M_lnklblViewHistory_MouseHover;
            m_lnklblViewHistory.MouseLeave += M_lnklblViewHistory_MouseLeave;

            this.Controls.Add(m_lnklblViewHistory);
            this.Controls.Add(m_btnGetStart);
            //------------------------

            // Add timer
            m_tmr = new System.Windows.Forms.Timer();
            // This timer replaces the one created at field initialisation, and only this one gets
            // the Tick handler.
            m_tmr.Tick += M_tmrStatus_Tick;
            m_tmr.Interval = 1000;
            m_tmr.Start();
            //------------------------

            OnLoad();
        }

        private void M_lnklblViewHistory_MouseLeave(object sender, EventArgs e)
        {
            m_lnklblViewHistory.LinkColor = ColorTranslator.FromHtml("#FFFFFF");
        }

        private void M_lnklblViewHistory_MouseHover(object sender, EventArgs e)
        {
            m_lnklblViewHistory.LinkColor = ColorTranslator.FromHtml("#FFFFFF");
        }

        private void M_lnklblViewHistory_MouseClick(object sender, MouseEventArgs e)
        {
            m_lnklblViewHistory.LinkColor = ColorTranslator.FromHtml("#FFFFFF");
            // showHistory blocks until the history dialog closes, then posts its own message to
            // the parent.
            showHistory();
        }

        /// <summary>
        /// Shows pgReminderRover modally above a maximized, borderless black form at 70% opacity
        /// that dims the screen. Any exception is swallowed, and the finally block disposes the
        /// overlay even if the dialog throws.
        /// </summary>
        private void showReminder()
        {
            Form frm = new Form();

            try
            {
                using (pgReminderRover dlgAbout = new pgReminderRover())
                {
                    dlgAbout.TopMost = true;
                    frm.StartPosition = FormStartPosition.Manual;
                    frm.FormBorderStyle = FormBorderStyle.None;
                    frm.Opacity = 0.7;
                    frm.BackColor = Color.Black;
                    frm.WindowState = FormWindowState.Maximized;
                    frm.TopMost = false;
                    frm.Location = this.Location;
                    frm.ShowInTaskbar = false;
                    frm.Show();

                    // Owning the dialog by the overlay keeps the dialog above it.
                    dlgAbout.Owner = frm;
                    dlgAbout.ShowDialog();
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
        /// Shows pgUpdateResult with a success flag taken from CompareVersion on m_sPriVersion,
        /// using the same dimming-overlay pattern as showReminder.
        /// </summary>
        private void showUpdateResult()
        {
            Form frm = new Form();

            try
            {
                bool bUpdateSuccess;
                if (Program.m_ctrl.CompareVersion(Program.m_ctrl.m_sPriVersion, false))
                    bUpdateSuccess = true;
                else
                    bUpdateSuccess = false;

                using (pgUpdateResult dlgAbout = new pgUpdateResult(bUpdateSuccess))
                {
                    dlgAbout.TopMost = true;
                    frm.StartPosition = FormStartPosition.Manual;
                    frm.FormBorderStyle = FormBorderStyle.None;
                    frm.Opacity = 0.7;
                    frm.BackColor = Color.Black;
                    frm.WindowState = FormWindowState.Maximized;
                    frm.TopMost = false;
                    frm.Location = this.Location;
                    frm.ShowInTaskbar = false;
                    frm.Show();

                    dlgAbout.Owner = frm;
                    dlgAbout.ShowDialog();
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
        /// Runs on a worker thread. It only goes on when CheckInternet and the JSON download both
        /// succeed. The update dialog appears, on the UI thread, only when CompareVersion returns
        /// true for the cloud version. Choosing OK posts 19/0 to the parent after 500 ms. All exceptions are
        /// swallowed.
        /// </summary>
        private void showUpdater()
        {
            try
            {
                // With no connection, or a failed JSON download, the method returns without
                // showing anything.
                if (Program.m_ctrl.CheckInternet())
                {
                    bool bDownload;
                    bDownload = Program.m_ctrl.DownloadJsonFromUrl();

                    if (bDownload)
                    {
                        // The loop is left only by the break below. That break is reached once
                        // m_sCloudVersion is non-empty, whether or not the update dialog was
                        // shown.
                        while (true)
                        {
                            if (Program.m_ctrl.m_sCloudVersion != "")
                            {
                                if (Program.m_ctrl.CompareVersion(Program.m_ctrl.m_sCloudVersion, true))
                                {
                                    // The dialog must be created on the UI thread, and this method
                                    // runs on a worker. Invoke blocks the worker until the
                                    // delegate finishes, which includes the modal dialog.
                                    Invoke((MethodInvoker)delegate
                                    {
                                    Form frm = new Form();

                                    try
                                    {
                                        using (DlgOnlineUpdate dlgAbout = new DlgOnlineUpdate())
                                        {
                                            dlgAbout.TopMost = true;
                                            frm.StartPosition = FormStartPosition.Manual;
                                            frm.FormBorderStyle = FormBorderStyle.None;
                                            frm.Opacity = 0.7;
                                            frm.BackColor = Color.Black;
                                            frm.WindowState = FormWindowState.Maximized;
                                            frm.TopMost = false;
                                            frm.Location = this.Location;
                                            frm.ShowInTaskbar = false;
                                            frm.Show();

                                            dlgAbout.Owner = frm;
                                            dlgAbout.init(true, true);
                                            DialogResult dlgResult = dlgAbout.ShowDialog();

                                            if (dlgResult == DialogResult.OK)
                                            {
                                                // This runs inside Invoke on the UI thread, so the
                                                // window does not respond during the pause.
                                                Thread.Sleep(500);
                                                // Uses the same 19/0 code that DefWndProc relays to
                                                // the parent when it receives wParam 0.
                                                ConstDef.PostMessage(this.Parent.Handle, ConstDef.nIdMsgUserDef, 19, 0);
                                            }
                                        }
                                    }
                                    catch
                                    {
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

        private void M_txtMarsPort__TextChanged(object sender, EventArgs e)
        {
            checkIPPortEnableBtn();
        }

        /// <summary>
        /// Returns true only when int.TryParse accepts the text and the value lies in 0..65535; the
        /// exact text " 5500" with a leading space is also rejected. For example, "70000" parses
        /// but fails the range test, so the border turns red, the port error label shows, and false
        /// is returned.
        /// </summary>
        private bool checkPort()
        {
            int val;
            if (!int.TryParse(m_txtMarsPort.Text, out val) || val < 0 || val > 65535 || m_txtMarsPort.Text == " 5500")
            {
                m_txtMarsPort.BorderColor = ColorTranslator.FromHtml(m_sColorRed);
                m_lblPortErr.Visible = true;
                return false;
            }
            else
            {
                m_txtMarsPort.BorderColor = ColorTranslator.FromHtml(m_sColorGrayBlue_txt);
                m_lblPortErr.Visible = false;
                return true;
            }
        }

        private bool checkIP()
        {
            // IPAddress.TryParse accepts IPv4 and IPv6 text, including short IPv4 forms such as
            // "10", which it reads as 0.0.0.10.
            IPAddress val;
            if (!IPAddress.TryParse(m_txtMarsIp.Text, out val) || m_txtMarsIp.Text == "")
            {
                m_txtMarsIp.BorderColor = ColorTranslator.FromHtml(m_sColorRed);
                m_lblIPErr.Visible = true;
                return false;
            }
            else
            {
                m_txtMarsIp.BorderColor = ColorTranslator.FromHtml(m_sColorGrayBlue_txt);
                m_lblIPErr.Visible = false;
                return true;
            }
        }

        private void checkIPPortEnableBtn()
        {
            // Both checks run before they are combined, so each box's red border and error label
            // refresh on every edit of either box.
            bool checkP = checkPort();
            bool checkI = checkIP();

            if (checkP && checkI)
            {
                m_btnGetStart.Enabled = true;
            }
            else
            {
                m_btnGetStart.Enabled = false;
            }
        }

        /// <summary>
        /// Fires every second but acts only once: after more than 0.9 s since OnLoad, while
        /// m_bShowReminder is false and no update has just been applied. The timer keeps running
        /// until a successful connect stops it.
        /// </summary>
        private void M_tmrStatus_Tick(object sender, EventArgs e)
        {
            if ((DateTime.Now - m_dtReminder).TotalSeconds > 0.9 && m_bShowReminder == false &&
                Program.m_ctrl.m_bHasUpdated == false)
            {
                // The flag is set before showReminder because the modal dialog runs a nested
                // message loop in which further ticks still arrive. Without this, the reminder
                // would open again.
                m_bShowReminder = true;
                showReminder();
                Thread thrdUpdater = new Thread(showUpdater);
                thrdUpdater.Start();
                // Connect is enabled here without calling checkIPPortEnableBtn, so the Click
                // handler parses the port again.
                m_btnGetStart.Enabled = true;
            }
        }

        private void M_pbIPHint_MouseLeave(object sender, EventArgs e)
        {
            m_pbIPHint.Image = VPTool.Properties.Resources.HintWhite;
            m_customizedToolTip.Hide();
            m_bHover = false;
        }

        private void M_pbIPHint_MouseHover(object sender, EventArgs e)
        {
            m_pbIPHint.Image = VPTool.Properties.Resources.HintDark;
            m_bHover = true;
            m_customizedToolTip.SContent = "You can find the Mars IP on the Mars dashboard and the port number in the network settings.";
            m_customizedToolTip.StartPosition = FormStartPosition.Manual;
            m_ptIPHint = new Point(Cursor.Position.X, Cursor.Position.Y);
            // Centers the tooltip horizontally on m_lblMarsIP and places it 16 px above the hint
            // icon, in coordinates offset by this panel's Left and Top. For example, a label at X
            // 300 with width 192 gives X 396 + Left; an icon at Top 500 gives Y 500 − 16 − 176 =
            // 308 + Top.
            m_customizedToolTip.Location = new Point((m_lblMarsIP.Location.X + (m_lblMarsIP.Width / 2)) + this.Left, m_pbIPHint.Top - 16 - m_customizedToolTip.Height + this.Top);

            m_customizedToolTip.Show();
        }

        #endregion

        #region "--override event handle function--"
        /// <summary>
        /// Lays the page out top-down, centered on the panel width. Each position is chained from
        /// the control above it, so moving one control moves everything after it.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            //offset panel
            int x = this.Width / 2 - m_lblToolName.Width / 2 - 4;
            int y = 40;
            m_lblToolName.Location = new Point(x, y);

            x = this.Width / 2 - m_lblDescribe.Width / 2;
            y = m_lblToolName.Location.Y + m_lblToolName.Height + 16;
            m_lblDescribe.Location = new Point(x, y);
            m_lblDescribe.TextAlign = ContentAlignment.MiddleCenter;

            x = this.Width / 2 - m_pbIntrouction.Width / 2;
            // The picture starts 160 px below the hidden description label, because OnPaint draws
            // the description in that space from the label's position.
            y = m_lblDescribe.Location.Y + 160;
            m_pbIntrouction.Location = new Point(x, y);

            int ScreenHeight = SystemInformation.PrimaryMonitorSize.Height;
            // Fits the picture to the primary screen height. iH is the screen height minus the
            // picture top, the IP error label, the IP box and 80 px; the 850×570 size is scaled
            // down by iH/570 when that ratio is at most 1. Example: screen 768, picture top 300,
            // label 16, box 38 gives iH = 334, ratio ≈ 0.586, size 498×334. With a 1080 screen, iH
            // = 646, the ratio exceeds 1, and the full 850×570 is used.
            int iH = ScreenHeight - y - m_lblIPErr.Height - m_txtMarsIp.Height - 80;

            double dRatio = iH / 570.0;
            int iWidth = dRatio > 1 ? 850 : (int)(850 * dRatio);
            int iHeight = dRatio > 1 ? 570 : iH;

            m_pbIntrouction.Size = new Size(iWidth,
                                            iHeight);

            //position of IP textbox
            x = this.Width / 2 - m_txtMarsIp.Width / 2 + 120;
            y = m_pbIntrouction.Location.Y + m_pbIntrouction.Height + 4;
            m_txtMarsPort.Location = new Point(x, y);

            //center position of MARS IP(300) & txtIp
            x = m_txtMarsPort.Location.X - m_txtMarsIp.Width - 4;
            m_txtMarsIp.Location = new Point(x, y);

            //position of m_pbIPHint
            x = m_txtMarsIp.Location.X - m_pbIPHint.Width - 4;
            m_pbIPHint.Location = new Point(x, y + 8);
            m_pbIPHint.Size = new Size(20, 20);
            m_pbIPHint.BringToFront();

            //position of MARS IP
            x = m_pbIPHint.Location.X - m_lblMarsIP.Width - 4;
            m_lblMarsIP.Location = new Point(x, y + 4);
            m_lblMarsIP.Size = new Size(192, 24);

            //position of Port number
            y = m_txtMarsPort.Location.Y;
            x = m_txtMarsPort.Location.X + m_txtMarsPort.Width + 8;
            // The Connect button sits 8 px right of the port box, on the same row.
            m_btnGetStart.Location = new Point(x, y);
            m_btnGetStart.Size = new Size(108, 36);

            //position of ERROR_txtIP
            x = m_txtMarsIp.Location.X;
            y = m_txtMarsIp.Location.Y + m_txtMarsIp.Height + 4;
            m_lblIPErr.Location = new Point(x, y);

            //position of ERROR_txtPort
            x = m_txtMarsPort.Location.X;
            y = m_txtMarsPort.Location.Y + m_txtMarsPort.Height + 4;
            m_lblPortErr.Location = new Point(x, y);

            //position of m_lnklblViewHistory
            x = m_lblMarsIP.Location.X; 
            y = m_lblIPErr.Location.Y + m_lblIPErr.Height + 4;
            // The history link is twice as wide as the port error label and sits under the IP
            // error label, left-aligned with the row label.
            m_lnklblViewHistory.Size = new Size(m_lblPortErr.Width*2, m_lblPortErr.Height + 4);
            m_lnklblViewHistory.Location = new Point(x, y);
        }

        protected void OnLoad()
        {
            // Starts the 0.9 s delay that the timer uses before showing the reminder.
            m_dtReminder = DateTime.Now;
            //成功更新完渲染更新完成的画面
            if (Program.m_ctrl.m_bHasUpdated)
            {
                m_bShowReminder = true;
                Program.m_ctrl.m_bHasUpdated = false;
                // Saved at once: pgCCTMain reads the ini again after this page is built, and the
                // notice is shown only once.
                Program.m_ctrl.saveIni();
                // The update result is shown instead of the reminder, because m_bShowReminder was
                // set above and the timer therefore never acts.
                showUpdateResult();
                m_btnGetStart.Enabled = true;
            }

            // Builds the same folder path that checkOldDestination builds for its moves, so
            // migrated files land in the folder created here.
            string sFullPath = string.Format("{0}\\{1}", Program.m_ctrl.m_sSavePath, Program.m_ctrl.m_sOriginResultDataFolder);
            // Migration is attempted only when the folder is missing or empty. Once it holds any
            // file, later starts only log.
            if (!Directory.Exists(sFullPath))
            {
                CreateDirectory(sFullPath);
                checkOldDestination();
            }
            else if (Directory.GetFiles(sFullPath).Length == 0)
            {
                checkOldDestination();
            }
            else
            {
                Program.m_ctrl.FormatLine(m_sTAG, "OnLoad() go to else");
            }
        }

        private void m_btnGetStart_Click(object sender, EventArgs e)
        {
            int port = -1;
            // The typed IP is stored before the port is checked, so even a rejected click changes
            // m_sConnIP.
            Program.m_ctrl.m_sConnIP = m_txtMarsIp.Text;
            // The port is parsed again here because Connect can be enabled by the timer or by
            // OnLoad without validation.
            if (!int.TryParse(m_txtMarsPort.Text, out port) || port > 65535 || port < 0)
            {
                m_txtMarsPort.BorderColor = ColorTranslator.FromHtml(m_sColorRed);
                m_lblPortErr.Visible = true;
                Program.m_ctrl.FormatLine("m_btnGetStart_Click", "Port failed to parse:" + port);
                return;
            }

            // The log line below reports how many clients this call placed in m_lsUdpClients; all
            // of them are polled for a reply.
            Program.m_ctrl.initClient_multiCard(Convert.ToInt32(m_txtMarsPort.Text));

            Program.m_ctrl.FormatLine("m_btnGetStart_Click", "Create " + Program.m_ctrl.m_lsUdpClients.Count +" clients.");

            int nIdxClient = 0;
            m_bFoundUDPClient = false;
            DateTime dtConn = DateTime.Now;
            // The loop is left through the m_bFoundUDPClient flag. The break below only leaves the
            // inner for loop. The flag is cleared before each wait.
            while (((DateTime.Now - dtConn).TotalSeconds < 2) && m_bFoundUDPClient == false)
            {
                for (int i = 0; i < Program.m_ctrl.m_lsUdpClients.Count; i++)
                {
                    try
                    {
                        //if there is a packet available to recieve
                        Byte[] receiveBytes;
                        // Checking Available before Receive means Receive only runs when a
                        // datagram is waiting. The loop polls every client repeatedly with no
                        // sleep, on the UI thread, for up to two seconds.
                        if (Program.m_ctrl.m_lsUdpClients[i].Available > 0)
                        {
                            // Receive writes the sender into m_RemoteIpEndPoint. When that address
                            // differs from the typed one, it replaces m_sConnIP and the text box,
                            // and changing the box runs checkIPPortEnableBtn again.
                            receiveBytes = Program.m_ctrl.m_lsUdpClients[i].Receive(ref Program.m_ctrl.m_RemoteIpEndPoint);
                            Program.m_ctrl.m_sReceiveMsg = Encoding.ASCII.GetString(receiveBytes);

                            // Only a payload containing "Port" counts as a reply. Any other
                            // datagram is read and dropped.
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
                                nIdxClient = i;
                                break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any socket exception marks both fields as failed, disables Connect,
                        // logs, and leaves the handler at once, skipping the fallback probe.
                        m_txtMarsIp.BorderColor = ColorTranslator.FromHtml(m_sColorRed);
                        m_txtMarsPort.BorderColor = ColorTranslator.FromHtml(m_sColorRed);
                        m_lblPortErr.Visible = true;
                        m_lblIPErr.Visible = true;
                        m_btnGetStart.Enabled = false;
                        Program.m_ctrl.FormatLine("m_btnGetStart_Click", ex.ToString());
                        return;
                    }
                }
            }

            if (!m_bFoundUDPClient)
            {
                // The fallback probe runs only after the full first wait has found nothing, so a
                // failed connect can hold the UI for about four seconds.
                m_bFoundUDPClient = checkOldMars(out nIdxClient);
            }

            if (m_bFoundUDPClient)
            {
                Program.m_ctrl.FormatLine("m_btnGetStart_Click", "Connect sucessfully!");

                // The client that answered becomes m_udpClient, the socket that thrdGetPose reads
                // from.
                Program.m_ctrl.m_udpClient = Program.m_ctrl.m_lsUdpClients[nIdxClient];

                // Stopping the timer and setting the flag ensure no reminder or update check
                // appears after connecting.
                m_tmr.Stop();
                m_bShowReminder = true;

                // Persists the settings, including any IP taken from the reply's sender address.
                Program.m_ctrl.saveIni();

                // The reader is started only once per panel; a later successful connect reuses the
                // running thread.
                if (m_threadGetPos == null)
                {
                    m_threadGetPos = new Thread(thrdGetPose);
                    m_threadGetPos.Name = "m_threadGetPos";
                    m_threadGetPos.Start();
                }

                ConstDef.PostMessage(this.Parent.Handle, ConstDef.nIdMsgUserDef, 19, 2);
            }
            else
            {
                Program.m_ctrl.FormatLine("m_btnGetStart_Click", "Client did not receive available data");
                Program.m_ctrl.FormatLine("m_btnGetStart_Click", "Connect failed");
                // Closes the clients by Program.m_ctrl.m_nPort before the fields are marked as
                // failed.
                Program.m_ctrl.closeClient(Program.m_ctrl.m_nPort);

                m_txtMarsIp.BorderColor = ColorTranslator.FromHtml(m_sColorRed);
                m_txtMarsPort.BorderColor = ColorTranslator.FromHtml(m_sColorRed);
                m_lblPortErr.Visible = true;
                m_lblIPErr.Visible = true;
                m_btnGetStart.Enabled = false;
            }
        }

        /// <summary>
        /// Sends send0ToOldVersionMars, then repeats the same two-second poll over m_lsUdpClients.
        /// A reply containing "Port" returns true with its index and sets m_bConnectToOldMars,
        /// where the first poll clears that flag. The loop also tests m_bFoundUDPClient, which is
        /// false whenever the Click handler calls this method. A socket exception marks both fields
        /// failed and returns false.
        /// </summary>
        private bool checkOldMars(out int nIdxClient)
        {
            nIdxClient = 0;
            DateTime dtConn = DateTime.Now;
            Program.m_ctrl.send0ToOldVersionMars();
            while (((DateTime.Now - dtConn).TotalSeconds < 2) && m_bFoundUDPClient == false)
            {
                for (int i = 0; i < Program.m_ctrl.m_lsUdpClients.Count; i++)
                {
                    try
                    {
                        //if there is a packet available to recieve
                        Byte[] receiveBytes;
                        if (Program.m_ctrl.m_lsUdpClients[i].Available > 0)
                        {
                            receiveBytes = Program.m_ctrl.m_lsUdpClients[i].Receive(ref Program.m_ctrl.m_RemoteIpEndPoint);
                            Program.m_ctrl.m_sReceiveMsg = Encoding.ASCII.GetString(receiveBytes);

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
                    catch (Exception ex)
                    {
                        m_txtMarsIp.BorderColor = ColorTranslator.FromHtml(m_sColorRed);
                        m_txtMarsPort.BorderColor = ColorTranslator.FromHtml(m_sColorRed);
                        m_lblPortErr.Visible = true;
                        m_lblIPErr.Visible = true;
                        m_btnGetStart.Enabled = false;
                        Program.m_ctrl.FormatLine("m_btnGetStart_Click", ex.ToString());
                        return false;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Handles only nIdMsgUserDef, and never passes it to the base. wParam 0 is relayed to the
        /// parent as 19/0, and 26 shows the panel; 29, 2 and any other value are consumed with no
        /// action. All other messages go to the base.
        /// </summary>
        protected override void DefWndProc(ref Message m)
        {
            long wParam = m.WParam.ToInt64();
            long lParam = m.LParam.ToInt64();

            if (m.Msg == ConstDef.nIdMsgUserDef)
            {
                if (wParam == 29)
                {
                }
                else if (wParam == 0)
                {
                    ConstDef.PostMessage(this.Parent.Handle, ConstDef.nIdMsgUserDef, 19, 0);
                }
                else if (wParam == 2)
                {
                }
                else if (wParam == 26)
                {
                    this.Show();
                }
                else
                {
                }
            }
            else
                base.DefWndProc(ref m);
        }

        /// <summary>
        /// m_lblDescribe is invisible and only supplies a position and width; this method draws its
        /// five text lines about 25 px apart, plus a hint icon and a line of text at +124.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Font _font = new Font(PrivateFont.pfc.Families[0], 16.0f, GraphicsUnit.Pixel);
            int xpos, ypos;

            Brush brush = new SolidBrush(ColorTranslator.FromHtml("#B6C3D6"));
            Rectangle textRect;
            StringFormat stringFormat = new StringFormat();
            stringFormat.FormatFlags = StringFormatFlags.NoWrap;
            stringFormat.Trimming = StringTrimming.EllipsisCharacter;
            stringFormat.LineAlignment = StringAlignment.Center;

            //paint m_lblDescribe
            xpos = m_lblDescribe.Location.X + 4;
            ypos = m_lblDescribe.Location.Y;
            // DistributedDrawString reads only X and Y from this rectangle, so its width and
            // height do not affect drawing.
            textRect = new Rectangle(xpos, ypos, m_lblDescribe.Width, (m_lblDescribe.Height / 3) + 4);
            string s = "The Camera Calibration Tool simplifies the workflow for camera calibration by generating all the calibration";
            char[] text = s.ToCharArray();
            DistributedDrawString(e.Graphics, text, _font, brush, textRect);
            xpos = m_lblDescribe.Location.X + 4;
            ypos = m_lblDescribe.Location.Y + 24 + 1;
            textRect = new Rectangle(xpos, ypos, m_lblDescribe.Width, (m_lblDescribe.Height / 3) + 4);
            s = "data needed to calibrate your virtual camera. Start by entering your Mars IP and port number, and then follow";
            text = s.ToCharArray();
            DistributedDrawString(e.Graphics, text, _font, brush, textRect);
            xpos = m_lblDescribe.Location.X + 4;
            ypos = m_lblDescribe.Location.Y + 48 + 2;
            textRect = new Rectangle(xpos, ypos, m_lblDescribe.Width, (m_lblDescribe.Height / 3) + 4);
            s = "the instructions to capture three sets of images at three different angles. The Camera Calibration Tool will use";
            text = s.ToCharArray();
            DistributedDrawString(e.Graphics, text, _font, brush, textRect);
            xpos = m_lblDescribe.Location.X + 4;
            ypos = m_lblDescribe.Location.Y + 72 + 3;
            textRect = new Rectangle(xpos, ypos, m_lblDescribe.Width, (m_lblDescribe.Height / 3) + 4);
            s = "these images to generate calibration data that you can import into your virtual production software to";
            text = s.ToCharArray();
            DistributedDrawString(e.Graphics, text, _font, brush, textRect);
            xpos = m_lblDescribe.Location.X + 4;
            ypos = m_lblDescribe.Location.Y + 100;
            textRect = new Rectangle(xpos, ypos, m_lblDescribe.Width, (m_lblDescribe.Height / 3) + 4);
            s = "calibrate your virtual camera.";
            text = s.ToCharArray();
            DistributedDrawString(e.Graphics, text, _font, brush, textRect);

            xpos = m_lblDescribe.Location.X + 4 + 4;
            ypos = m_lblDescribe.Location.Y + 124 + 2;
            // The icon is drawn at 16×16, but the text after it is offset by the image's own Width
            // plus 4.
            textRect = new Rectangle(xpos, ypos, 16, 16);
            Image imgHint = VPTool.Properties.Resources.HintWhite;
            e.Graphics.DrawImage(imgHint, textRect);
            xpos = m_lblDescribe.Location.X + 8 + imgHint.Width + 4;
            ypos = m_lblDescribe.Location.Y + 124;
            textRect = new Rectangle(xpos, ypos, m_lblDescribe.Width * 3, (m_lblDescribe.Height / 3) + 4);
            s = "Wireless trackers can't be used for camera calibration";
            text = s.ToCharArray();
            DistributedDrawString(e.Graphics, text, _font, brush, textRect);
        }

        /// <summary>
        /// Draws one character at a time on the same baseline Y. The x position advances by each
        /// character's width minus 4.5, or minus 0.5 for a space, which tightens the gaps left by
        /// per-character MeasureString widths. Fixed widths replace the measured ones for "a", "e",
        /// "h" and "l". Example for "la": "l" is drawn at X, then "a" at X + 9.833333 − 4.5 ≈ X +
        /// 5.33.
        /// </summary>
        private void DistributedDrawString(Graphics g, char[] text, Font font, Brush brush, Rectangle layoutRect)
        {
            SizeF[] SF = new SizeF[text.Length];
            for (int i = 0; i < text.Length; i++)
            {
                switch (text[i].ToString())
                {
                    case "a":
                        SF[i] = new SizeF(13.79427f, g.MeasureString(text[i].ToString(), font).Height);
                        break;
                    case "e":
                        SF[i] = new SizeF(13.567707f, g.MeasureString(text[i].ToString(), font).Height);
                        break;
                    case "h":
                        SF[i] = new SizeF(13.911457f, g.MeasureString(text[i].ToString(), font).Height);
                        break;
                    case "l":
                        SF[i] = new SizeF(9.833333f, g.MeasureString(text[i].ToString(), font).Height);
                        break;
                    default:
                        SF[i] = g.MeasureString(text[i].ToString(), font);
                        break;
                }
            }
            float offsetGap = 0.0002f;
            float add_x = layoutRect.X;
            for (int i = 0; i < text.Length; i++)
            {
                g.DrawString(text[i].ToString(), font, brush, add_x, layoutRect.Y);
                if (text[i].ToString().Equals(" "))
                    add_x = add_x + SF[i].Width - 0.5f;
                else
                    add_x = add_x + SF[i].Width - 4.5f;
            }
        }

        #endregion
        #region "--actual function code--"
        /// <summary>
        /// Runs until m_bAbortThread is set, polling m_udpClient with no sleep. It returns when the
        /// client's socket is null. A message goes to splitPose when it contains "PortId" or more
        /// than 3 s have passed since the last one handled; only then is the clock reset.
        /// Exceptions are logged and the loop continues.
        /// </summary>
        private void thrdGetPose()
        {
            DateTime dtStartPres = DateTime.Now;
            while (!m_bAbortThread)
            {
                try
                {
                    // Rebuilt every pass from m_sConnIP and m_nPort. Receive then overwrites it
                    // with the actual sender.
                    IPEndPoint thrdRemoteIpEndPoint = new IPEndPoint(IPAddress.Parse(Program.m_ctrl.m_sConnIP), Program.m_ctrl.m_nPort);
                    if (Program.m_ctrl.m_udpClient.Client == null)
                    {
                        return;
                    }
                    if (Program.m_ctrl.m_udpClient.Available > 0)
                    {
                        Byte[] receiveBytes = Program.m_ctrl.m_udpClient.Receive(ref thrdRemoteIpEndPoint);
                        Program.m_ctrl.m_sReceiveMsg = Encoding.ASCII.GetString(receiveBytes);
                        if (((DateTime.Now - dtStartPres).TotalSeconds > 3 || Program.m_ctrl.m_sReceiveMsg.Contains("PortId")) ||
                        Program.m_ctrl.m_sReceiveMsg.Contains("PortId"))
                        {
                            dtStartPres = DateTime.Now;
                            splitPose(Program.m_ctrl.m_sReceiveMsg);
                        }
                    }
                    else
                    {
                        //synchronize status icon with reality
                        if ((DateTime.Now - dtStartPres).TotalSeconds > 3)
                        {
                            if (Program.m_ctrl.m_enCurrentPortId != enPortId.None)
                            {
                                Program.m_ctrl.m_sReceiveMsg = null;
                                Program.m_ctrl.m_enCurrentPortId = enPortId.None;
                                Program.m_ctrl.FormatLine(m_sTAG, "- No data received");
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Program.m_ctrl.FormatLine(m_sTAG, ex.StackTrace + ":" + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Ignores any message without "function" and returns false. Otherwise it updates the
        /// tracker port state and splits the message into entries, copying each entry's values into
        /// the camera or chart pose. It returns true only when there are exactly two entries;
        /// thrdGetPose ignores the result.
        /// </summary>
        private bool splitPose(string sMsg)
        {
            string sPortId = Program.m_ctrl.m_sPortId0;                                  //only read external port 
            bool bReturnVal;
            bool isFuse;

            if (sMsg != null && sMsg.Contains("function"))
            {
                Program.m_ctrl.m_enCurrentPortId = Program.m_ctrl.checkTrackerPortId(sMsg);

                //update tracker status more than enPortId
                if (Program.m_ctrl.m_enLastPortId != Program.m_ctrl.m_enCurrentPortId){
                    // The flag is only set here, never cleared, so any change of port state raises
                    // it until other code resets it.
                    Program.m_ctrl.m_bTrackerStatusChanged = true;
                }

                Program.m_ctrl.m_enLastPortId = Program.m_ctrl.m_enCurrentPortId;
                // Picks the PortId substring that marks the camera entry. Port01 and Port02 use
                // "0", and Port12 uses "1". Port012 and None clear the focus and zoom flags and
                // stop; NoCam clears them but keeps parsing; other states keep m_sPortId0.
                switch (Program.m_ctrl.m_enCurrentPortId)
                {
                    case enPortId.Port01:
                        sPortId = "0";
                        break;
                    case enPortId.Port02:
                        sPortId = "0";
                        break;
                    case enPortId.Port12:
                        sPortId = "1";
                        break;
                    case enPortId.Port012:
                        Program.m_ctrl.m_poseCam.bEnF = false;
                        Program.m_ctrl.m_poseCam.bEnZ = false;
                        return false;
                    case enPortId.NoCam:
                        Program.m_ctrl.m_poseCam.bEnF = false;
                        Program.m_ctrl.m_poseCam.bEnZ = false;
                        break;                                          //don't return
                    case enPortId.None:
                        Program.m_ctrl.m_poseCam.bEnF = false;
                        Program.m_ctrl.m_poseCam.bEnZ = false;
                        return false;
                    default:
                        break;
                }

                string[] separator = new string[] { "},{" };
                // Splitting on "},{" gives one string per object, for example two strings for a
                // camera entry and a chart entry.
                string[] arrJSON = sMsg.Split(separator, StringSplitOptions.None);

                try
                {
                    for (int i = 0; i < arrJSON.Length; i++)
                    {
                        string sPose = arrJSON[i];                                           //frame,timing
                        if (arrJSON[i].Contains("timing"))
                        {
                            // Cuts 8 characters starting at the first "timing": the word plus the
                            // two characters after it.
                            int nIdxChar = arrJSON[i].IndexOf("timing", 0);
                            sPose = arrJSON[i].Remove(nIdxChar, 8);
                        }

                        // Trims brackets at both ends and removes every quote, then splits on
                        // commas into key:value pairs whose keys lose their braces. Example:
                        // {PortId:0,Tx:1.5 gives keys PortId and Tx. A duplicate or missing key
                        // throws; the catch below logs it and skips the remaining entries.
                        sPose = sPose.Trim('[', ']').Replace("\"", "");
                        var dict = sPose.Split(',')
                           .Select(value => value.Split(':'))
                           .ToDictionary(pair => pair[0].Trim('{', '}'), pair => pair[1]);

                        Regex rgxReplaceInt = new Regex("[^0-9-]");

                        // The match is a substring test, so a PortId of "10" also matches "0". In
                        // the NoChart state every entry is written to the camera pose.
                        if (dict["PortId"].Contains(sPortId) || Program.m_ctrl.m_enCurrentPortId == enPortId.NoChart)
                        {
                            // InvariantCulture makes "." the decimal separator whatever the system
                            // locale is.
                            Program.m_ctrl.m_poseCam.dTx = Convert.ToDouble(dict["Tx"], CultureInfo.InvariantCulture);                        //string to double 
                            Program.m_ctrl.m_poseCam.dTy = Convert.ToDouble(dict["Ty"], CultureInfo.InvariantCulture);
                            Program.m_ctrl.m_poseCam.dTz = Convert.ToDouble(dict["Tz"], CultureInfo.InvariantCulture);
                            Program.m_ctrl.m_poseCam.dRx = Convert.ToDouble(dict["Rx"], CultureInfo.InvariantCulture);
                            Program.m_ctrl.m_poseCam.dRy = Convert.ToDouble(dict["Ry"], CultureInfo.InvariantCulture);
                            Program.m_ctrl.m_poseCam.dRz = Convert.ToDouble(dict["Rz"], CultureInfo.InvariantCulture);
                            Program.m_ctrl.m_poseCam.dRw = Convert.ToDouble(dict["Rw"], CultureInfo.InvariantCulture);
                            string sOutput;
                            // The focus and zoom keys are optional; when one is absent, the
                            // previous value stays in m_poseCam.
                            if (dict.TryGetValue("bFocus", out sOutput))
                                Program.m_ctrl.m_poseCam.bEnF = Convert.ToBoolean(sOutput);

                            if (dict.TryGetValue("Focus", out sOutput))
                                Program.m_ctrl.m_poseCam.dEnF = Convert.ToDouble(sOutput, CultureInfo.InvariantCulture);

                            //Zoom is enable?
                            if (dict.TryGetValue("bZoom", out sOutput))
                                Program.m_ctrl.m_poseCam.bEnZ = Convert.ToBoolean(sOutput);

                            //Zoom value
                            if (dict.TryGetValue("Zoom", out sOutput))
                                Program.m_ctrl.m_poseCam.dEnZ = Convert.ToDouble(sOutput, CultureInfo.InvariantCulture);

                            //update Encoder failed message
                            if (!Program.m_ctrl.m_poseCam.bEnF && !Program.m_ctrl.m_poseCam.bEnZ)
                                Program.m_ctrl.m_enEncoderErr = enEncoderErrTy.Both;
                            else if (!Program.m_ctrl.m_poseCam.bEnF)
                                Program.m_ctrl.m_enEncoderErr = enEncoderErrTy.Focus;
                            else if (!Program.m_ctrl.m_poseCam.bEnZ)
                                Program.m_ctrl.m_enEncoderErr = enEncoderErrTy.Zoom;
                            else
                                Program.m_ctrl.m_enEncoderErr = enEncoderErrTy.None;
                        }
                        else
                        {
                            Program.m_ctrl.m_poseChart.dTx = Convert.ToDouble(dict["Tx"], CultureInfo.InvariantCulture);                        //string to double 
                            Program.m_ctrl.m_poseChart.dTy = Convert.ToDouble(dict["Ty"], CultureInfo.InvariantCulture);
                            Program.m_ctrl.m_poseChart.dTz = Convert.ToDouble(dict["Tz"], CultureInfo.InvariantCulture);
                            Program.m_ctrl.m_poseChart.dRx = Convert.ToDouble(dict["Rx"], CultureInfo.InvariantCulture);
                            Program.m_ctrl.m_poseChart.dRy = Convert.ToDouble(dict["Ry"], CultureInfo.InvariantCulture);
                            Program.m_ctrl.m_poseChart.dRz = Convert.ToDouble(dict["Rz"], CultureInfo.InvariantCulture);
                            Program.m_ctrl.m_poseChart.dRw = Convert.ToDouble(dict["Rw"], CultureInfo.InvariantCulture);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Program.m_ctrl.FormatLine(m_sTAG, ex.StackTrace + ":" + ex.ToString());
                }
                // This is evaluated even after a parse exception, so two entries still return
                // true.
                if (arrJSON.Length == 2)
                    isFuse = true;
                else
                    isFuse = false;

                bReturnVal = isFuse;
            }
            else
                bReturnVal = false;

            return bReturnVal;
        }

        #endregion

        /// <summary>
        /// Aborts the pose reader and clears the reference, so a later successful connect can start
        /// a new one.
        /// </summary>
        public void OnClosed()
        {
            if (m_threadGetPos != null)
            {
                m_threadGetPos.Abort();
                m_threadGetPos = null;
            }
        }

        private void showHistory()
        {
            Form frm = new Form();

            try
            {
                using (pgCalibrationHistory dlgAbout = new pgCalibrationHistory(false))
                {
                    dlgAbout.TopMost = true;
                    frm.StartPosition = FormStartPosition.Manual;
                    frm.FormBorderStyle = FormBorderStyle.None;
                    frm.Opacity = 0.7;
                    frm.BackColor = Color.Black;
                    // Unlike the other overlays, this one matches the panel's size plus 32 px of
                    // height and sits at m_ptParentLocation instead of being maximized.
                    frm.Size = new Size(this.Width, this.Height + 32);
                    frm.TopMost = false;
                    frm.Location = m_ptParentLocation;
                    frm.ShowInTaskbar = false;
                    frm.Show();

                    dlgAbout.Owner = frm;
                    if (dlgAbout.ShowDialog() == DialogResult.Yes)
                    {
                        // A Yes result re-runs the layout of this page.
                        OnResize(null);
                    }

                    this.BringToFront();
                }
            }
            catch (Exception ex)
            {
                Program.m_ctrl.FormatLine("showHistory() Exception", ex.ToString());
            }
            finally
            {
                // The steps in finally run on every close, including after an exception. They
                // reset the calibration parameters, clear the selected history path, and post 24/2
                // to the parent.
                frm.Dispose();
                //Reset lens distortion parameters when switching interface
                Program.m_ctrl.ResetAllCalibrationPara();
                Program.m_ctrl.m_sSelectFilePathFromHistory = "";
                Program.m_ctrl.FormatLine("showHistory()", "m_bAddFromHistory = " + Program.m_ctrl.m_bAddFromHistory);
                ConstDef.PostMessage(this.Parent.Handle, ConstDef.nIdMsgUserDef, 24, 2);
            }
        }

        /// <summary>
        /// Moves every file from a fixed folder under Program Files into the result folder. A
        /// failed move, such as one onto an existing file name, is logged and skipped. Returns
        /// false only when the old folder does not exist; otherwise it returns true, even if some
        /// moves failed.
        /// </summary>
        private bool checkOldDestination()
        {
            string sOriginPath = "C:/Program Files/BRARIBEX/Calibration Tool/Calibration/OriginData";
            string sNewDestination = string.Format("{0}\\{1}", Program.m_ctrl.m_sSavePath, 
                                                Program.m_ctrl.m_sOriginResultDataFolder);

            if (Directory.Exists(sOriginPath))
            {
                string[] files = Directory.GetFiles(sOriginPath);

                foreach (string s in files)
                {
                    try
                    {
                        string fileName = Path.GetFileName(s);
                        string destFile = string.Format("{0}\\{1}", sNewDestination, fileName);
                        File.Move(s, destFile);
                    }
                    catch (Exception ex)
                    {
                        Program.m_ctrl.FormatLine(m_sTAG + "- checkOldDestination", ex.ToString());
                    }
                }

            }
            else
            {
                return false;
            }

            Program.m_ctrl.FormatLine(m_sTAG, "Move the file from: " + sOriginPath + " to: " + sNewDestination);
            return true;
        }
        
        /// <summary>
        /// Logs a failure instead of throwing, so OnLoad still goes on to checkOldDestination,
        /// whose moves would then fail one by one.
        /// </summary>
        private void CreateDirectory(string sPath)
        {
            try
            {
                Directory.CreateDirectory(sPath);
            }
            catch (Exception ex)
            {
                Program.m_ctrl.FormatLine(m_sTAG + "-CreateDirectory", ex.ToString());
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the child controls with starting sizes and positions. The constructor and
        /// OnResize overwrite most of them; for example, both text boxes are resized to 155×38 and
        /// 140×38. The description label is loaded from resources but kept hidden, because OnPaint
        /// draws that text itself.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(pnlEnterIP));
            this.m_pnlCtrl = new System.Windows.Forms.Panel();
            this.m_lblDescribe = new System.Windows.Forms.Label();
            this.m_pbIntrouction = new System.Windows.Forms.PictureBox();
            this.m_txtMarsIp = new CustomTextBox(155, 38);
            this.m_lblMarsIP = new System.Windows.Forms.Label();
            this.m_txtMarsPort = new CustomTextBox(140, 38);
            this.m_lblTitleName = new System.Windows.Forms.Label();
            this.m_pbIPHint = new System.Windows.Forms.PictureBox();
            this.m_lblIPErr = new System.Windows.Forms.Label();
            this.m_lblPortErr = new System.Windows.Forms.Label();
            this.m_lblToolName = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbIPHint)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbIntrouction)).BeginInit();
            this.SuspendLayout();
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
            this.m_lblToolName.Font = new Font(PrivateFont.pfc.Families[1], 38f, FontStyle.Bold, GraphicsUnit.Pixel);
            // 
            // m_pnlCtrl
            // 
            this.m_pnlCtrl.BackColor = System.Drawing.Color.White;
            this.m_pnlCtrl.Location = new System.Drawing.Point(0, 0);
            this.m_pnlCtrl.Name = "m_pnlCtrl";
            this.m_pnlCtrl.Size = new System.Drawing.Size(200, 100);
            this.m_pnlCtrl.TabIndex = 2;
            // 
            // m_lblDescribe
            // 
            this.m_lblDescribe.AutoSize = true;
            this.m_lblDescribe.Font = new Font(PrivateFont.pfc.Families[0], 16f, GraphicsUnit.Pixel);
            this.m_lblDescribe.ForeColor = ColorTranslator.FromHtml("#B6C3D6");
            this.m_lblDescribe.Location = new System.Drawing.Point(91, 78);
            this.m_lblDescribe.Name = "m_lblDescribe";
            this.m_lblDescribe.Size = new System.Drawing.Size(701, 51);
            this.m_lblDescribe.TabIndex = 3;
            this.m_lblDescribe.Text = resources.GetString("m_lblDescribe.Text");
            this.m_lblDescribe.Visible = false;
            // 
            // m_pbIntrouction
            // 
            this.m_pbIntrouction.Image = VPTool.Properties.Resources.introlPg;
            this.m_pbIntrouction.Location = new System.Drawing.Point(255, 144);
            this.m_pbIntrouction.Name = "m_pbIntrouction";
            this.m_pbIntrouction.Size = new System.Drawing.Size(379, 299);
            this.m_pbIntrouction.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.m_pbIntrouction.TabIndex = 4;
            this.m_pbIntrouction.TabStop = false;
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
            this.m_lblMarsIP.Font = new Font(PrivateFont.pfc.Families[2], 18f, GraphicsUnit.Pixel);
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
            this.m_lblTitleName.Font = new Font(PrivateFont.pfc.Families[0], 14f, GraphicsUnit.Pixel);
            this.m_lblTitleName.ForeColor = ColorTranslator.FromHtml("#D5E2F2");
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
            this.m_lblPortErr.Font = new Font(PrivateFont.pfc.Families[0], 12f, GraphicsUnit.Pixel);
            this.m_lblPortErr.ForeColor = ColorTranslator.FromHtml(m_sColorRed);
            this.m_lblPortErr.Visible = false;
            this.m_lblPortErr.Size = new System.Drawing.Size(100, 16);
            // 
            // m_lblIPErr
            // 
            this.m_lblIPErr.Name = "m_lblIPErr";
            this.m_lblIPErr.TabIndex = 12;
            this.m_lblIPErr.Text = "Connection error";
            this.m_lblIPErr.Font = new Font(PrivateFont.pfc.Families[0], 12f, GraphicsUnit.Pixel);
            this.m_lblIPErr.ForeColor = ColorTranslator.FromHtml(m_sColorRed);
            this.m_lblIPErr.Visible = false;
            this.m_lblIPErr.Size = new System.Drawing.Size(100, 16);
            // 
            // pnlEnterIP
            // 
            this.Controls.Add(this.m_lblToolName);
            this.Controls.Add(this.m_txtMarsPort);
            this.Controls.Add(this.m_lblMarsIP);
            this.Controls.Add(this.m_txtMarsIp);
            this.Controls.Add(this.m_pbIntrouction);
            this.Controls.Add(this.m_lblDescribe);
            this.Controls.Add(this.m_pbIPHint);
            this.Controls.Add(this.m_lblIPErr);
            this.Controls.Add(this.m_lblPortErr);
            this.Controls.Add(this.m_lnklblViewHistory);
            this.Name = "pgIntroduction";
            ((System.ComponentModel.ISupportInitialize)(this.m_pbIntrouction)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
