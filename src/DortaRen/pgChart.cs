/*
 * Shows grey-level profiles sampled across a chessboard photo as a grid of small charts and sums
 * up how many samples fall in the blurry middle range. Browse loads a bitmap. Test finds the
 * chessboard corners, puts them in a fixed order, takes the centre of each cell, samples pixels on
 * the straight line between neighbouring centres, draws one chart per segment, shows statistics
 * and then runs the clarity check. Clustering samples the same way but splits each segment into
 * three k-means groups. Board size, counters, the min and max, and the collected mid-range values
 * live in the shared Program.m_ctrl, so both buttons reset them before each run.
 */
using Emgu.CV;
using Emgu.CV.CvEnum;
using Emgu.CV.Structure;
using Emgu.CV.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;
using VPTool;

namespace DortaRen
{
    public partial class pgChart : Form
    {
        private delegate void DelDrawChart(List<Color> colors);

        private string m_sImagePath;
        /// <summary>
        /// Width of every chart; set in the constructor from the form size and the number of
        /// segments per cell row.
        /// </summary>
        public int m_nChartW;
        public int m_nChartH;
        /// <summary>
        /// Position for the next chart. Each draw method moves it one chart to the right, or back
        /// to x 10 and down one row once a row of charts is full; both buttons reset it to 10,10.
        /// </summary>
        public int m_nChartLocationX = 10;
        public int m_nChartLocationY = 10;

        public strOKZone m_strZone = new strOKZone();
        private Bitmap m_bmpSrc;
        /// <summary>
        /// Charts now on the form, in drawing order. The draw methods fill, place and add only the
        /// last entry, so a new chart must be appended before its draw method is called.
        /// </summary>
        List<Chart> m_lsChart = new List<Chart>();
        /// <summary>
        /// nRow and nCol are the corner counts stored as the board size in Program.m_ctrl. Each
        /// cell row gives nRow-2 segments, so the width divides 4/5 of the form into that many
        /// columns plus 5 px. Example: Width 1000 and nRow 9 give 800/7 = 114 + 5 = 119. These
        /// divisions need nRow and nCol above 2.
        /// </summary>
        public pgChart(int nRow, int nCol)
        {
            InitializeComponent();
            m_btnTest.Enabled = false;
            Program.m_ctrl.m_nChessRow = nRow;
            Program.m_ctrl.m_nChessCol = nCol;
            m_nChartW = this.Width * 4 / 5 / (Program.m_ctrl.m_nChessRow - 2) + 5;
            m_nChartH = (this.Height - 20) / (Program.m_ctrl.m_nChessCol - 2);
            // Sizes are computed from the designer size before maximizing, so the charts do not
            // grow with the maximized window.
            this.WindowState = FormWindowState.Maximized;
        }

        /// <summary>
        /// Draws one segment's profile into the last chart in m_lsChart. Only one connected run of
        /// mid-range samples is drawn in red; every other sample is drawn in blue.
        /// </summary>
        private void drawLnPtChart_NG(List<int> lsColor,int nIdx)
        {
            List<strBlurInfo> lsBlurInfo = new List<strBlurInfo>();
            Series seCntNum = new Series("OK", 256);
            Series seCntNum_NG = new Series("NG", 256);
            seCntNum.Color = Color.Blue;
            seCntNum_NG.Color = Color.Red;
            seCntNum.Font = new System.Drawing.Font("Arial", 9);
            seCntNum_NG.Font = new System.Drawing.Font("Arial", 9);
            // SelectedItem must be set; m_btnTest_Click checks this before any drawing starts.
            if (m_cmbChartType.SelectedItem.ToString().Contains("Point"))
            {
                seCntNum.ChartType = SeriesChartType.Point;
                seCntNum_NG.ChartType = SeriesChartType.Point;
            }
            else if (m_cmbChartType.SelectedItem.ToString().Contains("Line"))
            {
                seCntNum.ChartType = SeriesChartType.Line;
                seCntNum_NG.ChartType = SeriesChartType.Line;
            }
            seCntNum.IsValueShownAsLabel = false;
            seCntNum_NG.IsValueShownAsLabel = false;

            // The blurry window is the value range shrunk by m_dBlurThresh of its width at each
            // end. Example: values 20..220 with threshold 0.1 give span 20 and the open window
            // 40..200, so 40 and 200 themselves count as sharp.
            double dSpan = ((lsColor.Max() - lsColor.Min()) * Program.m_ctrl.m_dBlurThresh);
            double dBlurMin = lsColor.Min() + dSpan;
            double dBlurMax = lsColor.Max() - dSpan;
            int nCntBlurNum = 0;
            for (int j = 0; j < lsColor.Count; j++)
            {
                int nVal = lsColor[j];
                strBlurInfo strBlur = new strBlurInfo();
                strBlur.nGreyLevel = nVal;
                if (dBlurMin < nVal && dBlurMax > nVal)
                {
                    nCntBlurNum++;
                    strBlur.bBlur = true;
                }
                else
                {
                    strBlur.bBlur = false;
                }
                // Max and min run across all segments of one run, since Test sets them to 0 and
                // 10000 first.
                if (nVal > Program.m_ctrl.m_nMaxPixelVal) Program.m_ctrl.m_nMaxPixelVal = nVal;
                if (nVal < Program.m_ctrl.m_nMinPixelVal) Program.m_ctrl.m_nMinPixelVal = nVal;
                lsBlurInfo.Add(strBlur);
            }
            Program.m_ctrl.m_nCntBlurTotal += nCntBlurNum;
            // Groups consecutive blurry indices into runs. A run is stored only when a sharp
            // sample follows it, so a run still open at the last sample is not added.
            List<List<int>> lsConnectBlur = new List<List<int>>();
            List<  int>lsStart = new List<int>();
            for( int j=0;j<lsBlurInfo.Count;j++)
            {
                if (lsBlurInfo[j].bBlur)
                {
                    lsStart.Add(j);
                }
                else
                {
                    if (lsStart.Count != 0)
                    {
                        lsConnectBlur.Add(lsStart);
                        lsStart = new List<int>();
                    }
                }
            }
            // Half of the running max-min range, not their midpoint. The run holding the sample
            // closest to it is chosen; ties keep the earlier run.
            int nMiddleVal = (Program.m_ctrl.m_nMaxPixelVal - Program.m_ctrl.m_nMinPixelVal) / 2;
            int nFinalIdx = 0;
            bool bHasMiddle = false;
            double dDif = 1000;
            for( int j=0;j<lsConnectBlur.Count;j++ )
            {
                lsStart = lsConnectBlur[j];
                foreach( int k in lsStart )
                {
                    if( Math.Abs(lsBlurInfo[k].nGreyLevel - nMiddleVal) < dDif )
                    {
                        dDif = Math.Abs(lsBlurInfo[k].nGreyLevel - nMiddleVal);
                        nFinalIdx = j;
                    }
                }
            }
            bool bFind = false;

            for ( int j = 0; j < lsColor.Count; j++ )
            {
                bFind = false;
                // Indexes the chosen run, so the segment needs at least one closed run. Only that
                // run's values go to m_lsclrNum and the red series.
                foreach ( int k in lsConnectBlur[nFinalIdx] )
                {
                    if( j==k)
                    {
                        Program.m_ctrl.m_lsclrNum.Add(lsColor[j]);
                        seCntNum_NG.Points.AddXY(j, lsColor[j]);
                        bFind = true;
                    }
                }
                if (!bFind)
                    seCntNum.Points.AddXY(j, lsColor[j]);
            }
            // True when the chosen run holds the segment's centre index, for example index 12 in a
            // 25-sample segment.
            if( lsConnectBlur[nFinalIdx].Contains(lsBlurInfo.Count / 2))
            {
                bHasMiddle = true;
            }
            m_lsChart[m_lsChart.Count - 1].Series.Add(seCntNum);
            m_lsChart[m_lsChart.Count - 1].Series.Add(seCntNum_NG);
            // Title reads samples/blurry count/window min-max-whether the centre is in the chosen
            // run.
            m_lsChart[m_lsChart.Count - 1].Titles.Add(lsColor.Count.ToString() + "/" + nCntBlurNum.ToString() + "/" + dBlurMin.ToString("f1") + "-" + dBlurMax.ToString("f1")+"-"+ bHasMiddle.ToString());

            m_lsChart[m_lsChart.Count - 1].Location = new Point(m_nChartLocationX, m_nChartLocationY);
            m_lsChart[m_lsChart.Count - 1].Size = new Size(m_nChartW, m_nChartH);
            Controls.Add(m_lsChart[m_lsChart.Count - 1]);

            // Each cell row gives nRow-2 charts, so the cursor wraps after the chart whose
            // zero-based index leaves remainder nRow-3. Example: nRow 9 gives 7 per row, so chart
            // 6 (6 % 7 = 6) ends the first row.
            if ((m_lsChart.Count - 1) % (Program.m_ctrl.m_nChessRow - 2) == Program.m_ctrl.m_nChessRow - 3)
            {
                m_nChartLocationX = 10;
                m_nChartLocationY += m_nChartH;
            }
            else
                m_nChartLocationX += m_nChartW;
        }

        /// <summary>
        /// Draws one segment's profile into the last chart in m_lsChart. Every sample strictly
        /// inside the blurry window is drawn red and added to m_lsclrNum for the standard
        /// deviation; every other sample is drawn blue. It also adds the segment's blurry count to
        /// the shared total.
        /// </summary>
        private void drawLnPtChart(List<int> lsColor,int nIdx)
        {
            List<strBlurInfo> lsBlurInfo = new List<strBlurInfo>();
            Series seCntNum = new Series("OK", 256);
            Series seCntNum_NG = new Series("NG", 256);
            seCntNum.Color = Color.Blue;
            seCntNum_NG.Color = Color.Red;
            seCntNum.Font = new System.Drawing.Font("Arial", 9);
            seCntNum_NG.Font = new System.Drawing.Font("Arial", 9);
            if (m_cmbChartType.SelectedItem.ToString().Contains("Point"))
            {
                seCntNum.ChartType = SeriesChartType.Point;
                seCntNum_NG.ChartType = SeriesChartType.Point;
            }
            else if (m_cmbChartType.SelectedItem.ToString().Contains("Line"))
            {
                seCntNum.ChartType = SeriesChartType.Line;
                seCntNum_NG.ChartType = SeriesChartType.Line;
            }
            seCntNum.IsValueShownAsLabel = false;
            seCntNum_NG.IsValueShownAsLabel = false;

            // Same window as in drawLnPtChart_NG: the value range shrunk by m_dBlurThresh of its
            // width at both ends, with open bounds.
            double dSpan = ((lsColor.Max() - lsColor.Min()) * Program.m_ctrl.m_dBlurThresh);
            double dBlurMin = lsColor.Min() + dSpan;
            double dBlurMax = lsColor.Max() - dSpan;
            int nCntBlurNum = 0;
            for (int j = 0; j < lsColor.Count; j++)
            {
                int nVal = lsColor[j];
                strBlurInfo strBlur = new strBlurInfo();
                strBlur.nGreyLevel = nVal;
                if (dBlurMin < nVal && dBlurMax > nVal)
                {
                    nCntBlurNum++;
                    Program.m_ctrl.m_lsclrNum.Add(nVal);
                    seCntNum_NG.Points.AddXY(j, nVal);
                    strBlur.bBlur = true;
                }
                else
                {
                    seCntNum.Points.AddXY(j, nVal);
                    strBlur.bBlur = false;
                }
                if (nVal > Program.m_ctrl.m_nMaxPixelVal) Program.m_ctrl.m_nMaxPixelVal = nVal;
                if (nVal < Program.m_ctrl.m_nMinPixelVal) Program.m_ctrl.m_nMinPixelVal = nVal;
                lsBlurInfo.Add(strBlur);
            }
            Program.m_ctrl.m_nCntBlurTotal += nCntBlurNum;
            m_lsChart[m_lsChart.Count - 1].Series.Add(seCntNum);
            m_lsChart[m_lsChart.Count - 1].Series.Add(seCntNum_NG);
            // Title reads samples/blurry count/window min-max, with one decimal for the bounds.
            m_lsChart[m_lsChart.Count - 1].Titles.Add(lsColor.Count.ToString() + "/" + nCntBlurNum.ToString() + "/" + dBlurMin.ToString("f1") + "-" + dBlurMax.ToString("f1"));

            m_lsChart[m_lsChart.Count - 1].Location = new Point(m_nChartLocationX, m_nChartLocationY);
            m_lsChart[m_lsChart.Count - 1].Size = new Size(m_nChartW, m_nChartH);
            Controls.Add(m_lsChart[m_lsChart.Count - 1]);

            // Same wrap rule as the other draw methods: nRow-2 charts per row of the grid.
            if ((m_lsChart.Count - 1) % (Program.m_ctrl.m_nChessRow - 2) == Program.m_ctrl.m_nChessRow - 3)
            {
                m_nChartLocationX = 10;
                m_nChartLocationY += m_nChartH;
            }
            else
                m_nChartLocationX += m_nChartW;
        }
        /// <summary>
        /// Draws a colour list as one line chart in a new Chart that is added to the form but not
        /// to m_lsChart. The red channel is nIdx times the board cell count over 255, in integer
        /// division; for example 8 by 6 cells give 48/255 = 0, so red stays 0.
        /// </summary>
        private void drawChart2(List<Color> lsColor,int nIdx)
        {
            Series seCntNum = new Series("第" + nIdx.ToString() + "條線", 256);
            int nIdx2 = (Program.m_ctrl.m_nChessRow - 1) * (Program.m_ctrl.m_nChessCol - 1) / 255;
            seCntNum.Color = Color.FromArgb(nIdx * nIdx2, nIdx, nIdx);
            seCntNum.Font = new System.Drawing.Font("Arial", 9);
            seCntNum.ChartType = SeriesChartType.Line;
            seCntNum.IsValueShownAsLabel = false;
            for (int j = 0; j < lsColor.Count; j++)
            {
                int nVal = Program.m_ctrl.ArgbToInt(lsColor[j]);
                seCntNum.Points.AddXY(j, nVal);
            }

            Chart chartNumRed = new Chart();
            chartNumRed.Series.Add(seCntNum);
            chartNumRed.Location = new Point(m_nChartLocationX, m_nChartLocationY);
            chartNumRed.Size = new Size(m_nChartW, m_nChartH);
            Controls.Add(chartNumRed);

            // By operator precedence this reads m_lsChart.Count - (1 % nRow), which is Count - 1
            // for any board larger than one row.
            if (m_lsChart.Count - 1 % Program.m_ctrl.m_nChessRow == Program.m_ctrl.m_nChessRow - 1)
                m_nChartLocationX = 10;
            else
                m_nChartLocationX += m_nChartW;

            if (m_lsChart.Count - 1 % Program.m_ctrl.m_nChessCol == Program.m_ctrl.m_nChessRow - 1)
                m_nChartLocationY += m_nChartH;
        }

        private void m_btnBrowse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderDlg = new FolderBrowserDialog();
            // The chosen path is kept for display, and the bitmap is loaded for processing.
            // Cancelling the dialog leaves the earlier image and the Test button state unchanged.
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Multiselect = false;
            ofd.Title = "Please select the file";
            ofd.Filter = "(*.jpg,*.png,*.bmp,*.jpeg)|*.jpg;*.png;*.bmp;*.jpeg";

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                m_sImagePath = ofd.FileName;
                m_txtDirectory.Text = m_sImagePath;
            }
            else
            {
                return;
            }
            m_bmpSrc = new Bitmap(m_sImagePath);
            // The preview gets its own Image, separate from m_bmpSrc, which is the one sampled.
            m_pbChessboard.Image = System.Drawing.Image.FromFile(m_sImagePath);
            m_btnTest.Enabled = true;
        }

        /// <summary>
        /// Runs the whole measurement on the loaded image. It clears old charts and shared
        /// statistics, finds corners, draws the profiles and statistics in calculateClr, then shows
        /// any error code from chkClarity by its enErrorFailed name.
        /// </summary>
        private void m_btnTest_Click(object sender, EventArgs e)
        {
            // drawLnPtChart reads SelectedItem, so a run without a chart type is refused here.
            if( m_cmbChartType.SelectedItem == null)
            {
                MessageBox.Show("Please select the type of chart.");
                return;
            }
            if( m_lsChart.Count != 0 )
            {
                for(int j = 0; j < m_lsChart.Count;j++)
                {
                    Controls.Remove(m_lsChart[j]);
                }
            }
            m_lsChart = new List<Chart>();

            m_nChartLocationX = 10;
            m_nChartLocationY = 10;
            // 0 and 10000 are starting points that the first sample replaces, so max and min cover
            // only this run.
            Program.m_ctrl.m_nMaxPixelVal = 0;
            Program.m_ctrl.m_nMinPixelVal = 10000;
            Program.m_ctrl.m_nCntBlurTotal = 0;
            Program.m_ctrl.m_lsclrNum.Clear();
            Program.m_ctrl.m_dStdDeviation = 0;
            VectorOfPoint cornerPoints = new VectorOfPoint();
            bool bFindChessboardCorners = Program.m_ctrl.FindChessboardCorners(m_bmpSrc,ref cornerPoints, Program.m_ctrl.m_nChessRow , Program.m_ctrl.m_nChessCol);
            if (!bFindChessboardCorners)
            {
                MessageBox.Show("Find chess point failed");
                return;
            }
            // When chkFirstBlock rejects the order, the corner list is reversed end to end, so the
            // last corner becomes the first and the cell-centre indexing below works on the
            // reversed order.
            if( !Program.m_ctrl.chkFirstBlock(cornerPoints) )
            {
                Point[] ptInverse = new Point[cornerPoints.Size];
                for( int j=0;j<cornerPoints.Size;j++ )
                {
                    Point pt = new Point();
                    pt.X = cornerPoints[cornerPoints.Size-1-j].X;
                    pt.Y = cornerPoints[cornerPoints.Size - 1 - j].Y;
                    ptInverse[j] = pt;
                }
                cornerPoints = new VectorOfPoint();
                cornerPoints.Push(ptInverse);
                                
            }
            calculateClr(m_bmpSrc, cornerPoints);
            int nChkClarity = Program.m_ctrl.chkClarity(m_bmpSrc, cornerPoints);
            if (nChkClarity != 0)
            {
                
                MessageBox.Show(((enErrorFailed)nChkClarity).ToString() );
                return;
            }
        }

        /// <summary>
        /// Corners are read row by row with m_nChessRow corners per line. For each of the
        /// (col-1)*(row-1) cells, the centre is the integer mean of its four corners, and its
        /// colour is read there. Example: nRow 9, cell j 1, k 2 gives nCnt 11 and corners 11, 12,
        /// 20 and 21.
        /// </summary>
        private void calculateClr(Bitmap RgbImage, VectorOfPoint cornerPoints)
        {
            List<strPixelInfo> lsPt = new List<strPixelInfo>();
            List<List<int>> lsAllColor = new List<List<int>>();
            for (int j = 0; j < Program.m_ctrl.m_nChessCol - 1; j++)
            {
                for (int k = 0; k < Program.m_ctrl.m_nChessRow - 1; k++)
                {
                    int nCnt = j * Program.m_ctrl.m_nChessRow + k;
                    Point pt1 = cornerPoints.ToArray()[nCnt];
                    Point pt2 = cornerPoints.ToArray()[nCnt + 1];
                    Point pt3 = cornerPoints.ToArray()[nCnt + Program.m_ctrl.m_nChessRow];
                    Point pt4 = cornerPoints.ToArray()[nCnt + Program.m_ctrl.m_nChessRow + 1];
                    strPixelInfo strPixel = new strPixelInfo();
                    strPixel.p.X = (pt1.X + pt2.X + pt3.X + pt4.X) / 4;
                    strPixel.p.Y = (pt1.Y + pt2.Y + pt3.Y + pt4.Y) / 4;
                    strPixel.clr = RgbImage.GetPixel(strPixel.p.X, strPixel.p.Y);
                    lsPt.Add(strPixel);
                }
            }
            // Each pair of consecutive centres forms one segment. Pixels are read from the first
            // centre's x up to, but not including, the second's, and y follows the slope from the
            // first centre.
            for (int i = 0; i < lsPt.Count - 1; i++)
            {
                var deltaY = lsPt[i + 1].p.Y - lsPt[i].p.Y;
                var deltaX = lsPt[i + 1].p.X - lsPt[i].p.X;
                // When deltaX is 0 the slope is infinite or NaN, but nStart < nEnd is then false
                // and no pixel is read.
                var slope = (double)deltaY / (deltaX);

                int nStart = (lsPt[i].p.X);
                int nEnd = (lsPt[i+1].p.X);
                int nSpanY = (lsPt[i + 1].p.Y - lsPt[i].p.Y);
                List<int> lsColor = new List<int>();
                int nTmp = 0;
                while ( nStart < nEnd)
                {
                    lsColor.Add(Program.m_ctrl.ArgbToInt(RgbImage.GetPixel(nStart, (int)(nTmp * slope) + lsPt[i].p.Y)));
                    nStart++;
                    nTmp++;
                }
                // A pair whose second centre is not to the right, such as a row's last centre and
                // the next row's first, gives no samples and makes no chart. The continue also
                // skips the extra increment below.
                if (lsColor.Count == 0) continue;
                ChartArea area = new ChartArea();
                Legend legend = new Legend();
                Series series = new Series();
                Chart chart = new Chart();

                area.Name = "ChartArea1";
                area.AxisX.Interval = 5;
                chart.ChartAreas.Add(area);

                legend.Name = "Legend1";
                chart.Legends.Add(legend);
                chart.Name = "chart" + i.ToString();
                series.ChartArea = "ChartArea1";
                series.Legend = "Legend1";
                series.Name = "Series1";

                chart.TabIndex = 5;
                // The chart must be in m_lsChart before drawLnPtChart, which fills, places and
                // adds the last entry.
                m_lsChart.Add(chart);
                drawLnPtChart(lsColor, i);
                lsAllColor.Add(lsColor);
                // After a chart for pair i where i+1 is a multiple of m_nChessRow-1, the next pair
                // is skipped. Example: nRow 9, i 7 pairs centres 7 and 8; if that pair produced
                // samples, pair 8-9 is not drawn.
                if ((i + 1) % (Program.m_ctrl.m_nChessRow - 1) == 0)
                {
                    i++;
                }

            }
            calculateStdDev(lsAllColor);
        }
        /// <summary>
        /// Fills the statistics boxes from the shared values gathered by drawLnPtChart: max, min,
        /// blurry total, the population standard deviation of m_lsclrNum, and the mean blurry count
        /// per drawn segment. Example: values 100, 120 and 140 give mean 120, squares 800, 800/3 ≈
        /// 266.7 and deviation ≈ 16.330.
        /// </summary>
        private void calculateStdDev( List<List<int>> lsClr )
        {
            // Until a picture has had a grey pixel between black and white there is nothing to
            // average: the deviation stays 0, where Average() of no values threw.
            if (Program.m_ctrl.m_lsclrNum.Count > 0)
            {
                double avg = Program.m_ctrl.m_lsclrNum.Average();
                var sum = Program.m_ctrl.m_lsclrNum.Sum(d => Math.Pow(d - avg, 2));
                Program.m_ctrl.m_dStdDeviation = Math.Sqrt((sum) / (Program.m_ctrl.m_lsclrNum.Count()));
            }
            // lsClr holds one list per drawn chart. It is double division, so with no charts this
            // gives NaN or infinity rather than an exception.
            Program.m_ctrl.m_dAvgBlurTotal = (double)Program.m_ctrl.m_nCntBlurTotal / lsClr.Count;
            m_txtMaxBlur.Text = Program.m_ctrl.m_nMaxPixelVal.ToString();
            m_txtMinBlur.Text = Program.m_ctrl.m_nMinPixelVal.ToString();
            m_txtStdDev.Text = Program.m_ctrl.m_dStdDeviation.ToString("f3");
            m_txtTotalBlur.Text = Program.m_ctrl.m_nCntBlurTotal.ToString();
            m_txtAvgTotalBlur.Text = Program.m_ctrl.m_dAvgBlurTotal.ToString("f3");
        }

        /// <summary>
        /// Same reset, corner search and reordering as Test, but it keeps the earlier standard
        /// deviation value, needs no chart type and hands off to calculateClr2 for k-means charts.
        /// It does not run the clarity check.
        /// </summary>
        private void m_btnClustering_Click(object sender, EventArgs e)
        {
            if (m_lsChart.Count != 0)
            {
                for (int j = 0; j < m_lsChart.Count; j++)
                {
                    Controls.Remove(m_lsChart[j]);
                }
            }
            m_lsChart = new List<Chart>();

            m_nChartLocationX = 10;
            m_nChartLocationY = 10;
            Program.m_ctrl.m_nMaxPixelVal = 0;
            Program.m_ctrl.m_nMinPixelVal = 10000;
            Program.m_ctrl.m_nCntBlurTotal = 0;
            Program.m_ctrl.m_lsclrNum.Clear();
            VectorOfPoint cornerPoints = new VectorOfPoint();
            bool bFindChessboardCorners = Program.m_ctrl.FindChessboardCorners(m_bmpSrc, ref cornerPoints, Program.m_ctrl.m_nChessRow, Program.m_ctrl.m_nChessCol);
            if (!bFindChessboardCorners)
            {
                MessageBox.Show("Find chess point failed");
                return;
            }
            if (!Program.m_ctrl.chkFirstBlock(cornerPoints))
            {
                Point[] ptInverse = new Point[cornerPoints.Size];
                for (int j = 0; j < cornerPoints.Size; j++)
                {
                    Point pt = new Point();
                    pt.X = cornerPoints[cornerPoints.Size - 1 - j].X;
                    pt.Y = cornerPoints[cornerPoints.Size - 1 - j].Y;
                    ptInverse[j] = pt;
                }
                cornerPoints = new VectorOfPoint();
                cornerPoints.Push(ptInverse);

            }
            calculateClr2(m_bmpSrc, cornerPoints);
        }

        /// <summary>
        /// lsCluster gives a group per sample: 0 goes to blue, 1 to green and any other value to
        /// yellow. The three group means come from Program.m_ctrl.m_lsMean and are drawn as flat
        /// lines across the segment.
        /// </summary>
        private void drawClusteringChart(List<int> lsColor, int[] lsCluster)
        {
            List<strBlurInfo> lsBlurInfo = new List<strBlurInfo>();
            Series seCntNum = new Series("1", 256);
            Series seCntNum_NG = new Series("2", 256);
            Series seCntNum3 = new Series("3", 256);
            Series seMean1 = new Series("Mean 1", 256);
            Series seMean2 = new Series("Mean 2", 256);
            Series seMean3 = new Series("Mean 3", 256);
            seCntNum.Color = Color.Blue;
            seCntNum_NG.Color = Color.Green;
            seCntNum3.Color = Color.Yellow;
            seMean1.Color = Color.Red;
            seMean2.Color = Color.Purple;
            seMean3.Color = Color.LightBlue;
            seCntNum.Font = new System.Drawing.Font("Arial", 9);
            seCntNum_NG.Font = new System.Drawing.Font("Arial", 9);
            seCntNum3.Font = new System.Drawing.Font("Arial", 9);
            seMean1.Font = new System.Drawing.Font("Arial", 9);
            seMean2.Font = new System.Drawing.Font("Arial", 9);
            seMean3.Font = new System.Drawing.Font("Arial", 9);
            
                seCntNum.ChartType = SeriesChartType.Point;
                seCntNum_NG.ChartType = SeriesChartType.Point;
                seCntNum3.ChartType = SeriesChartType.Point;
                seMean1.ChartType = SeriesChartType.Line;
                seMean2.ChartType = SeriesChartType.Line;
                seMean3.ChartType = SeriesChartType.Line;
            seCntNum.IsValueShownAsLabel = false;
            seCntNum_NG.IsValueShownAsLabel = false;
            seCntNum3.IsValueShownAsLabel = false;
            seMean1.IsValueShownAsLabel = false;
            seMean2.IsValueShownAsLabel = false;
            seMean3.IsValueShownAsLabel = false;

            double dSpan = ((lsColor.Max() - lsColor.Min()) * Program.m_ctrl.m_dBlurThresh);
            int nCntBlurNum = 0;
            int nCntCluster2 = 0;
            int nCntCluster3 = 0;
            for (int j = 0; j < lsColor.Count; j++)
            {
                if (lsCluster[j] == 0)
                {
                    seCntNum.Points.AddXY(j, lsColor[j]);
                    nCntBlurNum++;
                }
                else if (lsCluster[j] == 1)
                {
                    seCntNum_NG.Points.AddXY(j, lsColor[j]);
                    nCntCluster2++;
                }
                else
                {
                    seCntNum3.Points.AddXY(j, lsColor[j]);
                    nCntCluster3++;
                }
            }
            // Mean lines are drawn only when exactly three means exist. The first runs from x 0 to
            // Count; the other two run from 1 to Count+1.
            if (Program.m_ctrl.m_lsMean.Count == 3)
            {
                seMean1.Points.AddXY(0, Program.m_ctrl.m_lsMean[0]);
                seMean1.Points.AddXY(lsColor.Count, Program.m_ctrl.m_lsMean[0]);
                seMean2.Points.AddXY(1, Program.m_ctrl.m_lsMean[1]);
                seMean2.Points.AddXY(lsColor.Count + 1, Program.m_ctrl.m_lsMean[1]);
                seMean3.Points.AddXY(1, Program.m_ctrl.m_lsMean[2]);
                seMean3.Points.AddXY(lsColor.Count + 1, Program.m_ctrl.m_lsMean[2]);

            }
            m_lsChart[m_lsChart.Count - 1].Series.Add(seCntNum);
            m_lsChart[m_lsChart.Count - 1].Series.Add(seCntNum_NG);
            m_lsChart[m_lsChart.Count - 1].Series.Add(seCntNum3);
            m_lsChart[m_lsChart.Count - 1].Series.Add(seMean1);
            m_lsChart[m_lsChart.Count - 1].Series.Add(seMean2);
            m_lsChart[m_lsChart.Count - 1].Series.Add(seMean3);
            // The title reads all three means whatever the count above, so m_lsMean must hold at
            // least three values here.
            double dMean1 = Program.m_ctrl.m_lsMean[0];
            double dMean2 = Program.m_ctrl.m_lsMean[1];
            double dMean3 = Program.m_ctrl.m_lsMean[2];
            // Title reads samples/mean1-count1/mean2-count2/mean3-count3, with one decimal for the
            // means.
            m_lsChart[m_lsChart.Count - 1].Titles.Add(lsColor.Count.ToString() + "/" + dMean1.ToString("f1") + "-" + nCntBlurNum.ToString() + "/" + dMean2.ToString("f1") + "-" + nCntCluster2.ToString()+ "/" + dMean3.ToString("f1") + "-" + nCntCluster3.ToString());

            m_lsChart[m_lsChart.Count - 1].Location = new Point(m_nChartLocationX, m_nChartLocationY);
            m_lsChart[m_lsChart.Count - 1].Size = new Size(m_nChartW, m_nChartH);
            Controls.Add(m_lsChart[m_lsChart.Count - 1]);

            if ((m_lsChart.Count - 1) % (Program.m_ctrl.m_nChessRow - 2) == Program.m_ctrl.m_nChessRow - 3)
            {
                m_nChartLocationX = 10;
                m_nChartLocationY += m_nChartH;
            }
            else
                m_nChartLocationX += m_nChartW;
        }

        /// <summary>
        /// Follows calculateClr step for step: cell centres, left-to-right line sampling, skipped
        /// pairs and chart setup. Each segment's samples go through doKMeans, and its groups are
        /// drawn by drawClusteringChart. No statistics are shown afterwards.
        /// </summary>
        private void calculateClr2(Bitmap RgbImage, VectorOfPoint cornerPoints)
        {
            List<strPixelInfo> lsPt = new List<strPixelInfo>();
            List<List<int>> lsAllColor = new List<List<int>>();
            for (int j = 0; j < Program.m_ctrl.m_nChessCol - 1; j++)
            {
                for (int k = 0; k < Program.m_ctrl.m_nChessRow - 1; k++)
                {
                    int nCnt = j * Program.m_ctrl.m_nChessRow + k;
                    Point pt1 = cornerPoints.ToArray()[nCnt];
                    Point pt2 = cornerPoints.ToArray()[nCnt + 1];
                    Point pt3 = cornerPoints.ToArray()[nCnt + Program.m_ctrl.m_nChessRow];
                    Point pt4 = cornerPoints.ToArray()[nCnt + Program.m_ctrl.m_nChessRow + 1];
                    strPixelInfo strPixel = new strPixelInfo();
                    strPixel.p.X = (pt1.X + pt2.X + pt3.X + pt4.X) / 4;
                    strPixel.p.Y = (pt1.Y + pt2.Y + pt3.Y + pt4.Y) / 4;
                    strPixel.clr = RgbImage.GetPixel(strPixel.p.X, strPixel.p.Y);
                    lsPt.Add(strPixel);
                }
            }
            for (int i = 0; i < lsPt.Count - 1; i++)
            {
                var deltaY = lsPt[i + 1].p.Y - lsPt[i].p.Y;
                var deltaX = lsPt[i + 1].p.X - lsPt[i].p.X;
                var slope = (double)deltaY / (deltaX);

                int nStart = (lsPt[i].p.X);
                int nEnd = (lsPt[i + 1].p.X);
                int nSpanY = (lsPt[i + 1].p.Y - lsPt[i].p.Y);
                List<int> lsColor = new List<int>();
                int nTmp = 0;
                while (nStart < nEnd)
                {
                    lsColor.Add(Program.m_ctrl.ArgbToInt(RgbImage.GetPixel(nStart, (int)(nTmp * slope) + lsPt[i].p.Y)));
                    nStart++;
                    nTmp++;
                }
                if (lsColor.Count == 0) continue;
                // The returned array is indexed by sample, so drawClusteringChart expects one
                // entry per value in lsColor.
                int[] lsCluster = Program.m_ctrl.doKMeans(lsColor);
                ChartArea area = new ChartArea();
                Legend legend = new Legend();
                Series series = new Series();
                Chart chart = new Chart();

                area.Name = "ChartArea1";
                area.AxisX.Interval = 5;
                chart.ChartAreas.Add(area);

                legend.Name = "Legend1";
                chart.Legends.Add(legend);
                chart.Name = "chart" + i.ToString();
                series.ChartArea = "ChartArea1";
                series.Legend = "Legend1";
                series.Name = "Series1";

                chart.TabIndex = 5;
                // Appended first, because drawClusteringChart works on the last chart in
                // m_lsChart.
                m_lsChart.Add(chart);
                drawClusteringChart(lsColor, lsCluster);
                lsAllColor.Add(lsColor);
                // Same extra increment as in calculateClr: after a drawn pair where i+1 is a
                // multiple of m_nChessRow-1, the following pair is skipped.
                if ((i + 1) % (Program.m_ctrl.m_nChessRow - 1) == 0)
                {
                    i++;
                }

            }
        }
    }
}
