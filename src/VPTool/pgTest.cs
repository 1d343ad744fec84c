/*
 * Shows how much two tracked poses jitter between samples: the camera pose and the calibration
 * board pose, both read from Program.m_ctrl. A background thread started by the constructor polls
 * about every 10 ms. On each poll, collectData measures how far each pose moved since the previous
 * poll and keeps a rolling window of distances, and calDev turns each window into a mean and a
 * sample standard deviation. Results are passed to the UI thread with Invoke and shown multiplied
 * by 1000, which matches the (mm) labels. The thread and both timer handlers share m_dicTrackers
 * and the last-pose fields without locking.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

using Emgu.CV;

using MathNet.Numerics.IntegralTransforms;
using Newtonsoft.Json;

using AForge.Video.DirectShow;

using OpenTK;
using FastBitmapLib;


namespace VPTool
{
    public class pgTest : Form
    {
        System.Windows.Forms.Timer m_tmr;
        System.Windows.Forms.Timer m_tmrErr;
        Thread m_threadGetPos;

        /// <summary>
        /// The previous translation of each pose. collectData compares the current pose against
        /// these values, so on its first call the distance is measured from the origin.
        /// </summary>
        double m_dCamXLast = 0.0;
        double m_dCamYLast = 0.0;
        double m_dCamZLast = 0.0;
        double m_dChartXLast = 0.0;
        double m_dChartYLast = 0.0;
        double m_dChartZLast = 0.0;

        /// <summary>
        /// The previous camera rotation quaternion. collectData builds q1 from these values before
        /// overwriting them with the current camera rotation.
        /// </summary>
        double m_dCamRXLast = 0.0;
        double m_dCamRYLast = 0.0;
        double m_dCamRZLast = 0.0;
        double m_dCamRWLast = 0.0;

        double m_dChartRXLast = 0.0;
        double m_dChartRYLast = 0.0;
        double m_dChartRZLast = 0.0;

        /// <summary>
        /// The absolute difference, in radians, between the Z angles for the previous camera
        /// rotation and the current board rotation. It is shown unscaled with five decimals.
        /// </summary>
        double m_dCamRZErr = 0.0;

        /// <summary>
        /// Key 0 is the camera and key 1 is the board. collectData and calDev loop from 0 to
        /// Count-1, so the keys must stay contiguous from 0.
        /// </summary>
        ConcurrentDictionary<int, calDetail> m_dicTrackers = new ConcurrentDictionary<int, calDetail>();

        DateTime m_dt = default(DateTime);
        DateTime m_dt2 = default(DateTime);

        Label m_lblCamDev;
        Label m_lblCamAvg;
        TextBox m_txtCamDev;
        TextBox m_txtCamAvg;
        TextBox m_txtChartAvg;
        TextBox m_txtChartDev;
        Label m_lblChartAvg;
        Label m_lblChartDev;
        Label m_lblCam;
        Label m_lblChart;
        TextBox m_txtChartErr;
        Label m_lblChartErr;
        TextBox m_txtCamErr;
        Label m_lblCamErr;
        TextBox m_txtCamZ;
        Label m_lblCamZ;
        TextBox m_txtCamT;
        Label m_lblCamT;

        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public pgTest()
        {
            InitializeComponent();

            // Each entry needs its own list before collectData runs, because collectData adds to
            // lsData without a null check.
            m_dicTrackers.TryAdd(0, new calDetail() { lsData = new List<double>() });
            m_dicTrackers.TryAdd(1, new calDetail() { lsData = new List<double>() });

            m_tmr = new System.Windows.Forms.Timer();
            m_tmr.Interval = 10;
            m_tmr.Tick += M_tmr_Tick;

            m_tmrErr = new System.Windows.Forms.Timer();
            m_tmrErr.Interval = 60;
            m_tmrErr.Tick += M_tmrErr_Tick;

            m_dt = DateTime.Now;
            m_dt2 = DateTime.Now;

            // Polling starts before the form is shown. Invoke calls made before the window handle
            // exists throw, and the loop's catch discards the exception.
            m_threadGetPos = new Thread(thrdGetPose);
            m_threadGetPos.Name = "m_threadGetPos";
            m_threadGetPos.Start();
        }

        private void M_tmrErr_Tick(object sender, EventArgs e)
        {
            // No update happens until both trackers have a non-zero last movement, so a pose that
            // has not moved leaves the old text in place.
            if (m_dicTrackers[0].dErr != 0.0 && m_dicTrackers[1].dErr != 0.0)
            {
                this.Invoke((MethodInvoker)delegate ()
                {
                    m_txtCamErr.Text = (m_dicTrackers[0].dErr * 1000.0).ToString("F2");
                    m_txtChartErr.Text = (m_dicTrackers[1].dErr * 1000.0).ToString("F2");

                    this.Invalidate();
                });
            }
        }

        private void M_tmr_Tick(object sender, EventArgs e)
        {
            collectData();
            calDev();

            // Waits until the camera window holds all 30 samples, so the displayed mean and
            // deviation cover the whole window.
            if (m_dicTrackers[0].lsData.Count > 29)
            {
                this.Invoke((MethodInvoker)delegate ()
                {
                    m_txtCamAvg.Text = (m_dicTrackers[0].dAvg * 1000.0).ToString("F2");
                    m_txtCamDev.Text = (m_dicTrackers[0].dDev * 1000.0).ToString("F2");
                    m_txtChartAvg.Text = (m_dicTrackers[1].dAvg * 1000.0).ToString("F2");
                    m_txtChartDev.Text = (m_dicTrackers[1].dDev * 1000.0).ToString("F2");

                    m_txtCamZ.Text = m_dCamRZErr.ToString("F5");

                    this.Invalidate();
                });
            }
        }

        private void thrdGetPose()
        {
            while (true)
            {
                try
                {
                    // Recomputes only when more than 10 ms have passed since the last recompute.
                    // m_dt is reset only after a recompute.
                    if ((DateTime.Now - m_dt).TotalMilliseconds > 10.0)
                    {
                        collectData();
                        calDev();

                        // A zero in any of these four values means there is nothing to show yet,
                        // so the display is left unchanged.
                        if (m_dicTrackers[0].dAvg != 0.0 && m_dicTrackers[0].dDev != 0.0 && m_dicTrackers[1].dAvg != 0.0 && m_dicTrackers[1].dDev != 0.0)
                        {
                            this.Invoke((MethodInvoker)delegate ()
                            {
                                m_txtCamAvg.Text = (m_dicTrackers[0].dAvg * 1000.0).ToString("F2");
                                m_txtCamDev.Text = (m_dicTrackers[0].dDev * 1000.0).ToString("F2");
                                m_txtChartAvg.Text = (m_dicTrackers[1].dAvg * 1000.0).ToString("F2");
                                m_txtChartDev.Text = (m_dicTrackers[1].dDev * 1000.0).ToString("F2");
                                this.Invalidate();
                            });
                        }

                        m_dt = DateTime.Now;
                    }
                    // The error text refreshes on a slower 60 ms cadence, and only when both last
                    // movements are non-zero.
                    if ((DateTime.Now - m_dt2).TotalMilliseconds > 60.0 && m_dicTrackers[0].dErr != 0.0 && m_dicTrackers[1].dErr != 0.0)
                    {
                        this.Invoke((MethodInvoker)delegate ()
                        {
                            m_txtCamErr.Text = (m_dicTrackers[0].dErr * 1000.0).ToString("F2");
                            m_txtChartErr.Text = (m_dicTrackers[1].dErr * 1000.0).ToString("F2");

                            m_txtCamZ.Text = m_dCamRZErr.ToString("F5");

                            this.Invalidate();
                        });
                        m_dt2 = DateTime.Now;
                    }
                }
                catch (Exception)
                {
                }
            }
        }


        public void collectData()
        {
            // info is a copy because calDetail is a struct. The list is shared by reference, but
            // dErr survives only through the write-back at the end of the loop.
            for (int i = 0; i < m_dicTrackers.Count; i++)
            {
                calDetail info = m_dicTrackers[i];

                switch (i)
                {
                    case 0:
                        // Euclidean distance between the previous and current camera translation.
                        // For example, moving from (0,0,0) to (0.003,0.004,0) gives 0.005, which
                        // is displayed as 5.00.
                        double dCamErr = Math.Sqrt(Math.Pow(m_dCamXLast - Program.m_ctrl.m_poseCam.dTx, 2.0)
                                                     + Math.Pow(m_dCamYLast - Program.m_ctrl.m_poseCam.dTy, 2.0)
                                                     + Math.Pow(m_dCamZLast - Program.m_ctrl.m_poseCam.dTz, 2.0));
                        info.lsData.Add(dCamErr);
                        info.dErr = dCamErr;
              
                        break;
                    case 1:
                        double dChartErr = Math.Sqrt(Math.Pow(m_dChartXLast - Program.m_ctrl.m_poseChart.dTx, 2.0)
                                                    + Math.Pow(m_dChartYLast - Program.m_ctrl.m_poseChart.dTy, 2.0)
                                                    + Math.Pow(m_dChartZLast - Program.m_ctrl.m_poseChart.dTz, 2.0));
                        info.lsData.Add(dChartErr);
                        info.dErr = dChartErr;

                        break;
                    default:
                        break;
                }

                // Adding first and then trimming one element keeps at most 30 samples, dropping
                // the oldest.
                if (info.lsData.Count > 30) info.lsData.RemoveAt(0);

                m_dicTrackers[i] = info;
            }

            // OpenTK's Quaternion takes (x, y, z, w). q1 uses the camera rotation saved on the
            // previous call, and q2 uses the current board rotation.
            Quaternion q1 = new Quaternion((float)m_dCamRXLast, (float)m_dCamRYLast, (float)m_dCamRZLast, (float)m_dCamRWLast);
            Quaternion q2 = new Quaternion((float)Program.m_ctrl.m_poseChart.dRx, (float)Program.m_ctrl.m_poseChart.dRy, (float)Program.m_ctrl.m_poseChart.dRz, (float)Program.m_ctrl.m_poseChart.dRw);
            Vector3 e1 = QuaternionToEuler(q1);
            Vector3 e2 = QuaternionToEuler(q2);

            m_dCamRZErr = Math.Abs(e1.Z - e2.Z);
            


            // These are saved only after the distances and the angle are computed, so the next
            // call measures movement over one polling step.
            m_dCamXLast = Program.m_ctrl.m_poseCam.dTx;
            m_dCamYLast = Program.m_ctrl.m_poseCam.dTy;
            m_dCamZLast = Program.m_ctrl.m_poseCam.dTz;

            m_dChartXLast = Program.m_ctrl.m_poseChart.dTx;
            m_dChartYLast = Program.m_ctrl.m_poseChart.dTy;
            m_dChartZLast = Program.m_ctrl.m_poseChart.dTz;

            m_dCamRXLast = Program.m_ctrl.m_poseCam.dRx;
            m_dCamRYLast = Program.m_ctrl.m_poseCam.dRy;
            m_dCamRZLast = Program.m_ctrl.m_poseCam.dRz;
            m_dCamRWLast = Program.m_ctrl.m_poseCam.dRw;

            m_dChartRXLast = Program.m_ctrl.m_poseChart.dRx;
            m_dChartRYLast = Program.m_ctrl.m_poseChart.dRy;
            m_dChartRZLast = Program.m_ctrl.m_poseChart.dRz;
        }
        
        /// <summary>
        /// Computes the mean, then the sample standard deviation dividing by n-1. For samples 1, 2
        /// and 3, the mean is 2 and the squared deviations sum to 2; dividing by 2 gives 1, so dDev
        /// is 1.
        /// </summary>
        private void calDev()
        {
            calDetail info = new calDetail();
            for (int i = 0; i < m_dicTrackers.Count; i++)
            {
                info = m_dicTrackers[i];
                info.dAvg = 0.0;
                foreach (double d in info.lsData)
                {
                    info.dAvg += d;
                }
                info.dAvg /= info.lsData.Count;

                double dDev = 0.0;
                foreach (double d in info.lsData)
                {
                    dDev += Math.Pow(d - info.dAvg, 2.0);
                }
                dDev = Math.Sqrt(dDev / (info.lsData.Count - 1));
                info.dDev = dDev;

                m_dicTrackers[i] = info;
            }
        }


        /// <summary>
        /// Stops both timers and aborts the polling thread, which would otherwise loop forever.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            m_tmr.Stop();
            m_tmrErr.Stop();

            m_threadGetPos.Abort();
        }

        /// <summary>
        /// Converts a quaternion to three angles in radians using Atan2 and Asin. Math.Asin returns
        /// NaN when its argument falls outside [-1, 1], which can happen for a non-unit quaternion.
        /// </summary>
        public static Vector3 QuaternionToEuler(Quaternion q)
        {
            Vector3 euler = new Vector3();

            double sqw = q.W * q.W;
            double sqx = q.X * q.X;
            double sqy = q.Y * q.Y;
            double sqz = q.Z * q.Z;

            // heading
            euler.Y = (float)Math.Atan2(2f * q.X * q.W + 2f * q.Y * q.Z, 1 - 2.0 * (sqz + sqw));
            // attitude
            euler.X = (float)Math.Asin(2f * (q.X * q.Z - q.W * q.Y));
            // bank
            euler.Z = (float)Math.Atan2(2f * q.X * q.Y + 2f * q.Z * q.W, 1 - 2.0 * (sqy + sqz));

            return euler;
        }
        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes only the designer container. The timers and the thread are not in it;
            // OnClosed stops them instead.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region InitializeComponent

        /// <summary>
        /// Designer layout: the camera rows are at the top, the board rows in the middle, and the
        /// CamZ and CamT boxes below them.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblCamDev = new System.Windows.Forms.Label();
            this.m_lblCamAvg = new System.Windows.Forms.Label();
            this.m_txtCamDev = new System.Windows.Forms.TextBox();
            this.m_txtCamAvg = new System.Windows.Forms.TextBox();
            this.m_txtChartAvg = new System.Windows.Forms.TextBox();
            this.m_txtChartDev = new System.Windows.Forms.TextBox();
            this.m_lblChartAvg = new System.Windows.Forms.Label();
            this.m_lblChartDev = new System.Windows.Forms.Label();
            this.m_lblCam = new System.Windows.Forms.Label();
            this.m_lblChart = new System.Windows.Forms.Label();
            this.m_txtChartErr = new System.Windows.Forms.TextBox();
            this.m_lblChartErr = new System.Windows.Forms.Label();
            this.m_txtCamErr = new System.Windows.Forms.TextBox();
            this.m_lblCamErr = new System.Windows.Forms.Label();
            this.m_txtCamZ = new System.Windows.Forms.TextBox();
            this.m_lblCamZ = new System.Windows.Forms.Label();
            this.m_txtCamT = new System.Windows.Forms.TextBox();
            this.m_lblCamT = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_lblCamDev
            // 
            this.m_lblCamDev.AutoSize = true;
            this.m_lblCamDev.Location = new System.Drawing.Point(32, 70);
            this.m_lblCamDev.Name = "m_lblCamDev";
            this.m_lblCamDev.Size = new System.Drawing.Size(44, 12);
            this.m_lblCamDev.TabIndex = 0;
            this.m_lblCamDev.Text = "Deiation";
            // 
            // m_lblCamAvg
            // 
            this.m_lblCamAvg.AutoSize = true;
            this.m_lblCamAvg.Location = new System.Drawing.Point(32, 97);
            this.m_lblCamAvg.Name = "m_lblCamAvg";
            this.m_lblCamAvg.Size = new System.Drawing.Size(39, 12);
            this.m_lblCamAvg.TabIndex = 1;
            this.m_lblCamAvg.Text = "Avarge";
            // 
            // m_txtCamDev
            // 
            this.m_txtCamDev.Location = new System.Drawing.Point(82, 67);
            this.m_txtCamDev.Name = "m_txtCamDev";
            this.m_txtCamDev.Size = new System.Drawing.Size(100, 22);
            this.m_txtCamDev.TabIndex = 2;
            // 
            // m_txtCamAvg
            // 
            this.m_txtCamAvg.Location = new System.Drawing.Point(82, 94);
            this.m_txtCamAvg.Name = "m_txtCamAvg";
            this.m_txtCamAvg.Size = new System.Drawing.Size(100, 22);
            this.m_txtCamAvg.TabIndex = 3;
            // 
            // m_txtChartAvg
            // 
            this.m_txtChartAvg.Location = new System.Drawing.Point(82, 218);
            this.m_txtChartAvg.Name = "m_txtChartAvg";
            this.m_txtChartAvg.Size = new System.Drawing.Size(100, 22);
            this.m_txtChartAvg.TabIndex = 7;
            // 
            // m_txtChartDev
            // 
            this.m_txtChartDev.Location = new System.Drawing.Point(82, 190);
            this.m_txtChartDev.Name = "m_txtChartDev";
            this.m_txtChartDev.Size = new System.Drawing.Size(100, 22);
            this.m_txtChartDev.TabIndex = 6;
            // 
            // m_lblChartAvg
            // 
            this.m_lblChartAvg.AutoSize = true;
            this.m_lblChartAvg.Location = new System.Drawing.Point(32, 221);
            this.m_lblChartAvg.Name = "m_lblChartAvg";
            this.m_lblChartAvg.Size = new System.Drawing.Size(39, 12);
            this.m_lblChartAvg.TabIndex = 5;
            this.m_lblChartAvg.Text = "Avarge";
            // 
            // m_lblChartDev
            // 
            this.m_lblChartDev.AutoSize = true;
            this.m_lblChartDev.Location = new System.Drawing.Point(32, 193);
            this.m_lblChartDev.Name = "m_lblChartDev";
            this.m_lblChartDev.Size = new System.Drawing.Size(44, 12);
            this.m_lblChartDev.TabIndex = 4;
            this.m_lblChartDev.Text = "Deiation";
            // 
            // m_lblCam
            // 
            this.m_lblCam.AutoSize = true;
            this.m_lblCam.Location = new System.Drawing.Point(12, 20);
            this.m_lblCam.Name = "m_lblCam";
            this.m_lblCam.Size = new System.Drawing.Size(67, 12);
            this.m_lblCam.TabIndex = 8;
            this.m_lblCam.Text = "Camera(mm)";
            // 
            // m_lblChart
            // 
            this.m_lblChart.AutoSize = true;
            this.m_lblChart.Location = new System.Drawing.Point(12, 137);
            this.m_lblChart.Name = "m_lblChart";
            this.m_lblChart.Size = new System.Drawing.Size(113, 12);
            this.m_lblChart.TabIndex = 9;
            this.m_lblChart.Text = "Calibration board(mm)";
            // 
            // m_txtChartErr
            // 
            this.m_txtChartErr.Location = new System.Drawing.Point(82, 162);
            this.m_txtChartErr.Name = "m_txtChartErr";
            this.m_txtChartErr.Size = new System.Drawing.Size(100, 22);
            this.m_txtChartErr.TabIndex = 11;
            // 
            // m_lblChartErr
            // 
            this.m_lblChartErr.AutoSize = true;
            this.m_lblChartErr.Location = new System.Drawing.Point(32, 165);
            this.m_lblChartErr.Name = "m_lblChartErr";
            this.m_lblChartErr.Size = new System.Drawing.Size(30, 12);
            this.m_lblChartErr.TabIndex = 10;
            this.m_lblChartErr.Text = "Error";
            // 
            // m_txtCamErr
            // 
            this.m_txtCamErr.Location = new System.Drawing.Point(82, 39);
            this.m_txtCamErr.Name = "m_txtCamErr";
            this.m_txtCamErr.Size = new System.Drawing.Size(100, 22);
            this.m_txtCamErr.TabIndex = 13;
            // 
            // m_lblCamErr
            // 
            this.m_lblCamErr.AutoSize = true;
            this.m_lblCamErr.Location = new System.Drawing.Point(32, 42);
            this.m_lblCamErr.Name = "m_lblCamErr";
            this.m_lblCamErr.Size = new System.Drawing.Size(30, 12);
            this.m_lblCamErr.TabIndex = 12;
            this.m_lblCamErr.Text = "Error";
            // 
            // m_txtCamZ
            // 
            this.m_txtCamZ.Location = new System.Drawing.Point(82, 300);
            this.m_txtCamZ.Name = "m_txtCamZ";
            this.m_txtCamZ.Size = new System.Drawing.Size(100, 22);
            this.m_txtCamZ.TabIndex = 15;
            // 
            // m_lblCamZ
            // 
            this.m_lblCamZ.AutoSize = true;
            this.m_lblCamZ.Location = new System.Drawing.Point(32, 303);
            this.m_lblCamZ.Name = "m_lblCamZ";
            this.m_lblCamZ.Size = new System.Drawing.Size(34, 12);
            this.m_lblCamZ.TabIndex = 14;
            this.m_lblCamZ.Text = "CamZ";
            // 
            // m_txtCamT
            // 
            this.m_txtCamT.Location = new System.Drawing.Point(82, 349);
            this.m_txtCamT.Name = "m_txtCamT";
            this.m_txtCamT.Size = new System.Drawing.Size(100, 22);
            this.m_txtCamT.TabIndex = 17;
            // 
            // m_lblCamT
            // 
            this.m_lblCamT.AutoSize = true;
            this.m_lblCamT.Location = new System.Drawing.Point(32, 352);
            this.m_lblCamT.Name = "m_lblCamT";
            this.m_lblCamT.Size = new System.Drawing.Size(34, 12);
            this.m_lblCamT.TabIndex = 16;
            this.m_lblCamT.Text = "CamT";
            // 
            // pgTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(220, 429);
            this.Controls.Add(this.m_txtCamT);
            this.Controls.Add(this.m_lblCamT);
            this.Controls.Add(this.m_txtCamZ);
            this.Controls.Add(this.m_lblCamZ);
            this.Controls.Add(this.m_txtCamErr);
            this.Controls.Add(this.m_lblCamErr);
            this.Controls.Add(this.m_txtChartErr);
            this.Controls.Add(this.m_lblChartErr);
            this.Controls.Add(this.m_lblChart);
            this.Controls.Add(this.m_lblCam);
            this.Controls.Add(this.m_txtChartAvg);
            this.Controls.Add(this.m_txtChartDev);
            this.Controls.Add(this.m_lblChartAvg);
            this.Controls.Add(this.m_lblChartDev);
            this.Controls.Add(this.m_txtCamAvg);
            this.Controls.Add(this.m_txtCamDev);
            this.Controls.Add(this.m_lblCamAvg);
            this.Controls.Add(this.m_lblCamDev);
            this.Name = "pgTest";
            this.Text = "pgTest";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }

    /// <summary>
    /// One tracker's jitter window: the last distance moved, the samples, and their mean and
    /// deviation. A value type, so pgTest writes each changed copy back into its dictionary.
    /// </summary>
    public struct calDetail
    {
        public double dErr;
        public double dAvg;
        public double dDev;
        /// <summary>
        /// Rolling window of up to 30 distances, oldest first.
        /// </summary>
        public List<double> lsData;
    }
}
