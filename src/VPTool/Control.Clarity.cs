using Emgu.CV;
using Emgu.CV.Util;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml.Linq;

namespace VPTool
{
    public partial class Control
    {
        public CsMod.CsThread startThreadQuaveRoSavePose(IntPtr pHandle)
        {
            if (this.m_threadQuaveRoSavePose != null)
            {
                this.m_threadQuaveRoSavePose.abort();
                this.m_threadQuaveRoSavePose = null;
            }

            this.m_threadQuaveRoSavePose = new QuaveRoSavePoseThread();
            this.m_threadQuaveRoSavePose.PtrObs = pHandle;

            this.m_threadQuaveRoSavePose.cmd((int)QuaveRoSavePoseThread.CommandList.CMD_RUN, 15);
            this.m_threadQuaveRoSavePose.start();

            return this.m_threadQuaveRoSavePose;
        }

        public void abortThreadQuaveRoSavePose()
        {
            if (this.m_threadQuaveRoSavePose != null)
            {
                this.m_threadQuaveRoSavePose.abort();
                this.m_threadQuaveRoSavePose = null;
            }
        }

        public CsMod.CsThread startThreadExportLog(IntPtr pHandle)
        {
            if (this.m_threadExportLog != null) 
            {
                this.m_threadExportLog.abort();
                this.m_threadExportLog = null;
            }
            
            this.m_threadExportLog = new ExportLogThread();
            this.m_threadExportLog.PtrObs = pHandle;

            this.m_threadExportLog.cmd((int)ExportLogThread.CommandList.CMD_RUN, 15);
            this.m_threadExportLog.start();

            return this.m_threadExportLog;
        }

        public void abortThreadExportLog()
        {
            if (this.m_threadExportLog != null)
            {
                this.m_threadExportLog.abort();
                this.m_threadExportLog = null;
            }
        }

        public int[] doKMeans(List<int> rawData)
        {
            Console.WriteLine("Begin k-means demo");
            int numClusters = 3;

            int[] clustering = Cluster(rawData, numClusters);

            return clustering;
        }

        public int[] Cluster(List<int> rawData, int numClusters)
        {
            // k-means clustering
            // index of return is tuple ID, cell is cluster ID
            // ex: [2 1 0 0 2 2] means tuple 0 is cluster 2, tuple 1 is cluster 1, tuple 2 is cluster 0
            bool success = true; // were all means able to be computed? (no zero-count clusters)

            double[] normalizedData = new double[rawData.Count];
            Array.Copy(rawData.ToArray(), normalizedData, rawData.Count);

            double max = rawData.Max();
            double min = rawData.Min();

            bool changed = true; // was there a change in at least one cluster assignment?
            
            int[] clustering = InitClustering(normalizedData.Length, numClusters, 0); // semi-random initialization
            double[] means = Allocate(numClusters, normalizedData.Length); // small convenience

            int maxCount = normalizedData.Length * 10; // sanity check
            int ct = 0;
            double dTotalMeans = 0;
            while (success == true && changed == true && ct < maxCount)
            {
                ++ct; // k-means typically converges very quickly
                dTotalMeans = 0;
                success = UpdateMeans(normalizedData, clustering, means, ref dTotalMeans); // compute new cluster means if possible. no effect if fail
                changed = UpdateClustering(normalizedData, clustering, means, dTotalMeans, max-min); // (re)assign tuples to clusters. no effect if fail
            }
            UpdateMeans2(normalizedData, clustering, ref means, ref dTotalMeans);
            findSingular2(rawData, ref clustering, means);

            return clustering;
        } // Cluster

        private double[] Normalized(List<int> rawData)
        {
            double[] normalizedData = new double[rawData.Count];
            Array.Copy(rawData.ToArray(), normalizedData, rawData.Count);

            double sum = 0;

            for (int i = 0; i < normalizedData.Length; ++i)
                sum += normalizedData[i];
            double dMean = sum / normalizedData.Length;
            double summary = 0;
            for (int i = 0; i < normalizedData.Length; ++i)
                summary += (normalizedData[i] - dMean) * (normalizedData[i] - dMean);

            double dVar = summary / normalizedData.Length;

            for (int i = 0; i < normalizedData.Length; ++i)
                normalizedData[i] = (normalizedData[i] - dMean) / dVar;

            return normalizedData;
        }
  
        private int[] InitClustering(int numTuples, int numClusters, int seed)
        {
            Random random = new Random(seed);
            int[] clustering = new int[numTuples];
            for (int i = 0; i < numClusters; ++i) // make sure each cluster has at least one tuple
                clustering[i] = i;
            for (int i = numClusters; i < clustering.Length; ++i)
                clustering[i] = random.Next(0, numClusters); // other assignments random
            return clustering;
        }

        private double[] Allocate(int numClusters, int numColumns)
        {
            // convenience allocator for UpdateMeans()
            double[] result = new double[numClusters];
            return result;
        }

        private bool UpdateMeans(double[] data, int[] clustering, double[] means, ref double dTotalMeans)
        {
            // returns false if there is a cluster that has no tuples assigned to it
            // parameter means[] is really a ref parameter
            int numClusters = means.Length;
            int[] clusterCounts = new int[numClusters];
            for (int j = 0; j < data.Length; ++j)
            {
                int cluster = clustering[j];
                ++clusterCounts[cluster];
                dTotalMeans += data[j];
            }
            dTotalMeans = dTotalMeans / data.Length;

            for (int k = 0; k < numClusters; ++k)
                if (clusterCounts[k] == 0)
                    return false; // bad clustering. no change to means[]

            // update, zero-out means so it can be used as scratch matrix 
            for (int k = 0; k < means.Length; ++k)            
                means[k] = 0.0;

            for (int j = 0; j < data.Length; ++j)
            {
                int cluster = clustering[j];
                means[cluster] += data[j]; // accumulate sum
            }
            m_lsMean = new List<double>();
            for (int k = 0; k < means.Length; ++k)
            {
                means[k] /= clusterCounts[k];
                m_lsMean.Add(means[k]);
            }
            return true;
        }

        private bool UpdateClustering(double[] data, int[] clustering, double[] means, double dTotalMeans, double dRange)
        {
            // (re)assign each tuple to a cluster (closest mean)
            // returns false if no tuple assignments change
            // parameter clustering[] is really a ref parameter
            int numClusters = means.Length;
            bool changed = false;

            // check all 
            int[] newClustering = new int[clustering.Length]; // proposed result
            Array.Copy(clustering, newClustering, clustering.Length);

            double[] distances = new double[numClusters]; // distances from curr tuple to each mean

            for (int j = 0; j < data.Length; ++j) // walk thru each tuple
            {
                for (int k = 0; k < numClusters; ++k)
                {
                    distances[k] = Distance(data[j], means[k]);
                }

                int newClusterID = MinIndex(distances);
                if (newClusterID != newClustering[j])
                {
                    changed = true;
                    newClustering[j] = newClusterID; // update
                }
            } // walk thru tuples

            if (changed == false)
                return false; // no change so bail and don't update clustering[]

            // check proposed clustering[] cluster counts
            int[] clusterCounts = new int[numClusters];
            for (int j = 0; j < data.Length; ++j)
            {
                int cluster = newClustering[j];
                ++clusterCounts[cluster];
            }
            
            Array.Copy(newClustering, clustering, newClustering.Length); // update                        
            return true; // successful clustering
        }

        private double Distance(double tuple, double mean)
        {
            // Euclidean distance between two values for UpdateClustering()

            double sumSquaredDiffs = 0.0;
            sumSquaredDiffs += Math.Pow((tuple - mean), 2);
            return Math.Sqrt(sumSquaredDiffs);
        }

        private int MinIndex(double[] distances)
        {
            // index of smallest value in array -- helper for UpdateClustering()
            int indexOfMin = 0;
            double smallDist = distances[0];
            for (int k = 0; k < distances.Length; ++k)
            {
                if (distances[k] < smallDist)
                {
                    smallDist = distances[k];
                    indexOfMin = k;
                }
            }
            return indexOfMin;
        }

        public void IniWriteValue(string sSection, string Key, string Value, string sIniPath)
        {
            WritePrivateProfileString(sSection, Key, Value, sIniPath);
        }

        public string IniReadValue(string sSection, string Key, string sIniPath)
        {
            StringBuilder temp = new StringBuilder(4096);
            int i = GetPrivateProfileString(sSection, Key, "", temp, 4096, sIniPath);
            return temp.ToString();
        }

        private bool UpdateMeans2(double[] data, int[] clustering, ref double[] means, ref double dTotalMeans)
        {
            // parameter means[] is really a ref parameter
            int numClusters = means.Length;
            int[] clusterCounts = new int[numClusters];
            for (int j = 0; j < data.Length; ++j)
            {
                int cluster = clustering[j];
                ++clusterCounts[cluster];
                dTotalMeans += data[j];
            }
            dTotalMeans = dTotalMeans / data.Length;

            // update, zero-out means so it can be used as scratch matrix 
            for (int k = 0; k < means.Length; ++k)
                if (clusterCounts[k] != 0)
                    means[k] = 0.0;

            for (int j = 0; j < data.Length; ++j)
            {
                int cluster = clustering[j];
                means[cluster] += data[j]; // accumulate sum
            }
            m_lsMean = new List<double>();
            for (int k = 0; k < means.Length; ++k)
            {
                if (clusterCounts[k] != 0)
                    means[k] /= clusterCounts[k];
                m_lsMean.Add(means[k]);
            }
            return true;
        }

        private bool findSingular(double[] data, ref int[] clustering, double[] means) {
            double[] dSum = new double[3] { 0, 0, 0 };
            double[] dVariance = new double[3] { 0, 0, 0 };
            int[] countClr = new int[3] { 0, 0, 0 };
            for (int i = 0; i < data.Length; i++)
            {
                if(clustering[i] == 0)
                {
                    dSum[0] += data[i];
                    countClr[0]++;
                }
                else if(clustering[i] == 1)
                {
                    dSum[1] += data[i];
                    countClr[1]++;
                }
                else if(clustering[i] == 2)
                {
                    dSum[2] += data[i];
                    countClr[2]++;
                }
            }
            for (int i = 0;  i < dSum.Length; i++)
            {
                dSum[i] /= countClr[i];
            }

            for (int i = 0; i < data.Length; i++)
            {
                if (clustering[i] == 0)
                {
                    dVariance[0] += Math.Pow(data[i]- dSum[0], 2);
                }
                else if (clustering[i] == 1)
                {
                    dVariance[1] += Math.Pow(data[i] - dSum[1], 2);
                }
                else if (clustering[i] == 2)
                {
                    dVariance[2] += Math.Pow(data[i] - dSum[2], 2);
                }
            }

            for (int i = 0; i < dSum.Length; i++)
            {
                dVariance[i] = Math.Sqrt(dVariance[i] / countClr[i]);
            }

            for (int i = 0; i < data.Length; i++)
            {
                if (clustering[i] == 0)
                {
                    if (Math.Abs(data[i] - means[0]) > dVariance[0]) {
                        clustering[i] = 0;
                        return true;
                    }
                }
                else if (clustering[i] == 1)
                {
                    if (Math.Abs(data[i] - means[1]) > dVariance[1])
                    {
                        clustering[i] = 1;
                        return true;
                    }
                }
                else if (clustering[i] == 2)
                {
                    if (Math.Abs(data[i] - means[2]) > dVariance[2])
                    {
                        clustering[i] = 2;
                        return true;
                    }
                }
            }
            return false;
        }

        private void findSingular2(List<int> data, ref int[] clustering, double[] means)
        {

            int third = 0;
            double max = means[0];
            double min = means[0];
            int maxIdx = 0;
            int minIdx = 0;
            for (int i = 0;  i < means.Length; i++)
            {
                if (means[i] > max)
                {
                    maxIdx = i;
                    max = means[i];
                }
                if (means[i] < min)
                {
                    minIdx = i;
                    min = means[i];
                }                
            }
            for (int i = 0; i < means.Length; i++)
            {
                if (i != maxIdx && i != minIdx)
                    third = i;
            }
            for (int i = 0; i < means.Length; i++)
            {
                List<int> lsDataTmp = new List<int>();

                for (int j = 0;  j < data.Count; j++) {
                    if (clustering[j] == i)
                    {
                        lsDataTmp.Add(data[j]);
                    }
                }
                if (lsDataTmp.Count < 4)
                    continue;

                lsDataTmp.Sort();
                double Q1, Q3, IQR;
                Q1 = 0;
                Q3 = 0;
                IQR = 0;
                Q1 = lsDataTmp[lsDataTmp.Count / 4 - 1];
                Q3 = lsDataTmp[(lsDataTmp.Count / 4) * 3 - 1];
                IQR = Q3 - Q1;
                for (int j = 0;  j < lsDataTmp.Count; j++)
                {
                    if (lsDataTmp[j] > Q3 + 5.5 * IQR || lsDataTmp[j] < Q1 - 5.5 * IQR) {
                        int dataPosInList = 0;
                        while (clustering[dataPosInList] != i || data[dataPosInList] != lsDataTmp[j]) dataPosInList++;
                        clustering[dataPosInList] = third;
                    }
                }
            }
        }



        public bool chkFirstBlock(VectorOfPoint cornerPoints)
        {
            if (cornerPoints.Size == 0) return false;
            if (cornerPoints[0].X > cornerPoints[cornerPoints.Size - 1].X && cornerPoints[0].Y > cornerPoints[cornerPoints.Size - 1].Y) return false;
            return true;
        }

        public int chkClarity(Bitmap RgbImage, VectorOfPoint cornerPoints) {
            List<List<int>> lsAllClrPos = new List<List<int>>();
            cntBlurNum(RgbImage, cornerPoints, ref lsAllClrPos);     //Left-up Corner to Right-bottom Corner, recount right-to-left corner

            calculateStdDev(lsAllClrPos);   
            if (m_nMaxPixelVal < 100)
            {
                return 5;
            }
            else if (m_nMinPixelVal > 130) {
                return 4;
            }
            else if (m_nDisplayResolutionW >= 1000 && m_dAvgBlurTotal >= 3)
            {
                return 6;
            }
            else if (m_nDisplayResolutionW < 1000 && m_dAvgBlurTotal >= 50)
            {
                return 6;
            }
            return 0;
        }

        public int chkClarityAdv(Bitmap RgbImage, VectorOfPoint cornerPoints)
        {
            try
            {
                List<List<int>> lsAllClrPos = new List<List<int>>();
                cntBlurNum(RgbImage, cornerPoints, ref lsAllClrPos);     //Left-up Corner to Right-bottom Corner, recount right-to-left corner

                calculateStdDev(lsAllClrPos);
                if (m_nMaxPixelVal < 100)
                {
                    FormatLine("chkClarityHigh", "MaxPixelVal:" + m_nMaxPixelVal);
                    return 5;
                }
                else if (m_nMinPixelVal > 65)
                {
                    FormatLine("chkClarityHigh", "MinPixelVal:" + m_nMinPixelVal);
                    return 4;
                }
                else if (m_nDisplayResolutionW >= 1000 && m_dAvgBlurTotal >= 2)
                {
                    FormatLine("chkClarityHigh", "(>= 1000)AvgBlurTotal:" + m_dAvgBlurTotal);
                    return 6;
                }
                else if (m_nDisplayResolutionW < 1000 && m_dAvgBlurTotal >= 50)
                {
                    FormatLine("chkClarityHigh", "(< 1000)AvgBlurTotal:" + m_dAvgBlurTotal);
                    return 6;
                }
                return 0;
            }
            catch (Exception ex) {
                throw;
            }
        }


        private void calculateClr(Bitmap RgbImage, VectorOfPoint cornerPoints)
        {
            try
            {
                List<strPixelInfo> lsAllPos = new List<strPixelInfo>();
                List<List<int>> lsAllClrPos = new List<List<int>>();

                int x = 0, y = 0;
                for (x = 0; x < Program.m_ctrl.m_nChessCol - 1; x++)
                {
                    for (y = 0; y < Program.m_ctrl.m_nChessRow - 1; y++)
                    {
                        int idx = x * Program.m_ctrl.m_nChessRow + y;
                        Point p1, p2, p3, p4;
                        p1 = cornerPoints.ToArray()[idx];
                        p2 = cornerPoints.ToArray()[idx + 1];
                        p3 = cornerPoints.ToArray()[idx + Program.m_ctrl.m_nChessRow];
                        p4 = cornerPoints.ToArray()[idx + Program.m_ctrl.m_nChessRow + 1];

                        strPixelInfo strPixel = new strPixelInfo();
                        strPixel.p.X = (p1.X + p2.X + p3.X + p4.X) / 4;
                        strPixel.p.Y = (p1.Y + p2.Y + p3.Y + p4.Y) / 4;
                        strPixel.clr = RgbImage.GetPixel(strPixel.p.X, strPixel.p.Y);

                        lsAllPos.Add(strPixel);
                    }
                }

                for (int i = 0; i < lsAllPos.Count - 1; i++)
                {
                    double get_slope;
                    get_slope = (double)(lsAllPos[i + 1].p.Y - lsAllPos[i].p.Y) / (double)(lsAllPos[i + 1].p.X - lsAllPos[i].p.X);  //m = (y2 - y1) / (x2 - x1)

                    int start = lsAllPos[i].p.X;
                    int end = lsAllPos[i + 1].p.X;

                    int width = lsAllPos[i + 1].p.Y - lsAllPos[i].p.Y;  //e.g.7-1 = 6

                    //Step 1:=====================================================
                    List<int> lsSearchCorners = new List<int>();
                    int countInLoop = 0;
                    for (; start < end; countInLoop++)
                    {
                        lsSearchCorners.Add(Program.m_ctrl.ArgbToInt(RgbImage.GetPixel(start, (int)(countInLoop * get_slope) + lsAllPos[i].p.Y)));    //(startX ~ endX, y1~y2, for 0733 corner#1, i = 1
                        start++; //next Pixel
                    }

                    if (lsSearchCorners.Count == 0)
                        continue;

                    List<strBlurInfo> lsBlurTrue = new List<strBlurInfo>();
                    double thresh = (lsSearchCorners.Max() - lsSearchCorners.Min()) * Program.m_ctrl.m_dBlurThresh;

                    double th_min = lsSearchCorners.Min() + thresh;
                    double th_max = lsSearchCorners.Max() - thresh;
                    int cntBlur = 0;

                    for (int iSearchPosVal = 0; iSearchPosVal < lsSearchCorners.Count; iSearchPosVal++)
                    {
                        int posVal = lsSearchCorners[iSearchPosVal];
                        strBlurInfo bi = new strBlurInfo();
                        bi.nGreyLevel = posVal;

                        if (th_min < posVal && th_max > posVal)
                        {
                            cntBlur++;
#if (!FAST_MODE)
                            Program.m_ctrl.m_lsclrNum.Add(posVal);
                            bi.bBlur = true;
#endif

                        }
                        else
                        {
                            bi.bBlur = false;
                        }

                        if (posVal > Program.m_ctrl.m_nMaxPixelVal)
                            Program.m_ctrl.m_nMaxPixelVal = posVal;
                        if (posVal < Program.m_ctrl.m_nMinPixelVal)
                            Program.m_ctrl.m_nMinPixelVal = posVal;

                        lsBlurTrue.Add(bi);
                    }

                    Program.m_ctrl.m_nCntBlurTotal += cntBlur;
                    lsAllClrPos.Add(lsSearchCorners);

                    if ((i + 1) % (Program.m_ctrl.m_nChessRow - 1) == 0)
                    {
                        i++;
                    }
                }

#if (!FAST_MODE)
                calculateStdDev(lsAllClrPos);
#endif
            }
            catch
            {

            }
        }

        public int ArgbToInt(Color clr)
        {    // converts Color clr to int hex value
            string hex = clr.ToArgb().ToString("X");
            return Convert.ToInt32(hex.Substring(2, 2), 16);
        }

        public void calculateStdDev(List<List<int>> lsClr)
        {
            // Until a picture has had a grey pixel between black and white there is nothing to
            // average; Average() of no values threw, and a sharp board failed the clarity check.
            if (m_lsclrNum.Count > 0)
            {
                double dAvg = m_lsclrNum.Average();
                double sumOfSquaresOfDifferences = m_lsclrNum.Sum(d => Math.Pow(d - dAvg, 2));
                m_dStdDeviation = Math.Sqrt(sumOfSquaresOfDifferences / m_lsclrNum.Count());
            }
            m_dAvgBlurTotal = (double)m_nCntBlurTotal / (double)lsClr.Count;
        }

        private void cntBlurNum(Bitmap RgbImage, VectorOfPoint cornerPoints, ref List<List<int>> lsAllGapClr)
        {//Left-up Corner to Right-bottom Corner, recount right-to-left corner, draw v ;v'    
            try
            {
                List<strPixelInfo> lsAllPos = new List<strPixelInfo>();
                m_nMinPixelVal = 10000;
                m_nMaxPixelVal = 0;
                m_nCntBlurTotal = 0;
                m_lsclrNum.Clear();

                if (!Program.m_ctrl.chkFirstBlock(cornerPoints))
                {
                    Point[] tmp = new Point[cornerPoints.Size];

                    for (int i = 0; i < cornerPoints.Size; i++)
                    {
                        Point p = new Point();
                        p.X = cornerPoints[cornerPoints.Size - 1 - i].X;
                        p.Y = cornerPoints[cornerPoints.Size - 1 - i].Y;
                        tmp[i] = p;
                    }
                    cornerPoints = new VectorOfPoint();
                    cornerPoints.Push(tmp);
                }

                int x = 0, y = 0;
                for (x = 0; x < Program.m_ctrl.m_nChessCol - 1; x++)
                {
                    for (y = 0; y < Program.m_ctrl.m_nChessRow - 1; y++)
                    {
                        int idx = x * Program.m_ctrl.m_nChessRow + y;
                        Point p1, p2, p3, p4;
                        p1 = cornerPoints.ToArray()[idx];
                        p2 = cornerPoints.ToArray()[idx + 1];
                        p3 = cornerPoints.ToArray()[idx + Program.m_ctrl.m_nChessRow];
                        p4 = cornerPoints.ToArray()[idx + Program.m_ctrl.m_nChessRow + 1];

                        strPixelInfo strPixel = new strPixelInfo();
                        strPixel.p.X = (p1.X + p2.X + p3.X + p4.X) / 4;
                        strPixel.p.Y = (p1.Y + p2.Y + p3.Y + p4.Y) / 4;
                        strPixel.clr = RgbImage.GetPixel(strPixel.p.X, strPixel.p.Y);

                        lsAllPos.Add(strPixel);
                    }
                }

                for (int i = 0; i < lsAllPos.Count - 1; i++)
                {
                    double get_slope;
                    get_slope = (double)(lsAllPos[i + 1].p.Y - lsAllPos[i].p.Y) / (double)(lsAllPos[i + 1].p.X - lsAllPos[i].p.X);  //m = (y2 - y1) / (x2 - x1)

                    int start = lsAllPos[i].p.X;
                    int end = lsAllPos[i + 1].p.X;

                    int width = lsAllPos[i + 1].p.Y - lsAllPos[i].p.Y;  //e.g.7-1 = 6

                    //Step 1:=====================================================
                    List<int> lsSearchCorners = new List<int>();
                    int countInLoop = 0;
                    for(; start < end; countInLoop++)
                    {
                        lsSearchCorners.Add(ArgbToInt(RgbImage.GetPixel(start, (int)(countInLoop * get_slope) + lsAllPos[i].p.Y)));    //(startX ~ endX, y1~y2, for 0733 corner#1, i = 1
                        start++; //next Pixel
                    }

                    if (lsSearchCorners.Count == 0)
                        continue;

                    double thresh = (lsSearchCorners.Max() - lsSearchCorners.Min()) * m_dBlurThresh;
                    double th_min = lsSearchCorners.Min() + thresh;
                    double th_max = lsSearchCorners.Max() - thresh;
                    int cntBlur = 0;

                    for (int iSearchPosVal = 0; iSearchPosVal < lsSearchCorners.Count; iSearchPosVal++)
                    {
                        int posVal = lsSearchCorners[iSearchPosVal];
                        if (th_min < posVal && th_max > posVal)
                        {
                            cntBlur++;
#if (!FAST_MODE)
                            m_lsclrNum.Add(posVal);
#endif
                        }

                        if (posVal > m_nMaxPixelVal)
                            m_nMaxPixelVal = posVal;
                        if (posVal < m_nMinPixelVal)
                            m_nMinPixelVal = posVal;
                    }

                    Program.m_ctrl.m_nCntBlurTotal += cntBlur;
                    lsAllGapClr.Add(lsSearchCorners);

                    if ((i + 1) % (Program.m_ctrl.m_nChessRow - 1) == 0)
                    {
                        i++;
                    }
                }
            }
            catch
            {

            }
        }

        public void writeLogTxt(string sMsg)
        { 
            if (!File.Exists(m_sExceptionLogPath))
            {
                File.CreateText(m_sExceptionLogPath).Dispose();
            }
            StreamWriter aa;
            FileInfo fi = new FileInfo(m_sExceptionLogPath);
            double len = fi.Length / 1000000.0;
            if (len > 50)
                aa = new StreamWriter(m_sExceptionLogPath, false, Encoding.Unicode);
            else
                aa = new StreamWriter(m_sExceptionLogPath, true, Encoding.Unicode);
            aa.WriteLine(DateTime.Now.ToString("yyyy/MM/dd") + "-" + sMsg); //可以使用不同編碼方式
            aa.Dispose();
            aa.Close();
        }

        public void writeLogTxtNew(string sMsg)
        {
            // 產生 txt 檔名稱
            string sAllFilePathName = "";
            DateTime dtNow = DateTime.Now;
            if (!Directory.Exists(m_sSavePath))
            {
                Directory.CreateDirectory(m_sSavePath);
            }
            sAllFilePathName = string.Format("{0}\\{1}_{2}.txt", m_sSavePath, "Calibration_Result", DateTime.Now.ToString("yyyy-MM-dd-HH.mm.ss"));

            StreamWriter aa;

            aa = new StreamWriter(sAllFilePathName, false, Encoding.Unicode);
            aa.WriteLine(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "-" + sMsg); //可以使用不同編碼方式
            aa.Dispose();
            aa.Close();
        }

        public bool ConverToUE4(string sKey)
        {
            try
            {
                // 如果路徑不存在會自己新增
                string sLibFolder = string.Format("{0}\\{1}", m_sSavePath, m_sLibLogFolder);
                if (!Directory.Exists(sLibFolder)) Directory.CreateDirectory(sLibFolder);

                CalibrationResult cr;

                if (m_dicCR.TryGetValue(sKey.Trim(), out cr))
                {
                    List<double> lsRot_Cam_Tc_Euler_list = new List<double>();                //最後計算結果輸出至UE給軸及控制單位(角度)
                    List<double> lsTrans_Cam_Tc_list = new List<double>();                    //最後計算結果輸出至UE給軸及控制單位(mm)

                    int check = m_vp_calib_obj.camAxisToUE4(cr.m_lsTransform_Cam_Tc_before, lsRot_Cam_Tc_Euler_list, lsTrans_Cam_Tc_list, m_sSavePath);
                    if (check == 0)
                    {
                        if (cr.m_lsRot_Cam_Tc_Euler_list.Count < 3)
                        {
                            lsRot_Cam_Tc_Euler_list.ForEach(item =>
                            {
                                cr.m_lsRot_Cam_Tc_Euler_list.Add(0);
                            });
                            lsTrans_Cam_Tc_list.ForEach(item =>
                            {
                                cr.m_lsTrans_Cam_Tc_list.Add(0);
                            });
                        }

                        for (int i = 0; i < lsRot_Cam_Tc_Euler_list.Count; i++)
                        {
                            cr.m_lsRot_Cam_Tc_Euler_list[i] = lsRot_Cam_Tc_Euler_list[i];
                            cr.m_lsTrans_Cam_Tc_list[i] = lsTrans_Cam_Tc_list[i];
                        }
                        m_dicCR[sKey] = cr;
                    }
                    else
                    {
                        return false;
                    }

                    return true;
                }

                return false;
            }
            catch (Exception e)
            {
                FormatLine("ConverToUE4", e.ToString());
                return false;
            }
        }
       
        public bool writeResultTxt_UE4()
        {
            try
            {
                string sLibFolder = string.Format("{0}\\{1}", m_sSavePath, m_sLibLogFolder);
                if (!Directory.Exists(sLibFolder)) Directory.CreateDirectory(sLibFolder);
                m_lsRot_Cam_Tc_Euler_list_showResult.Clear();
                m_lsTrans_Cam_Tc_list_showResult.Clear();

                int check = m_vp_calib_obj.camAxisToUE4(m_lsTransform_Cam_Tc_before, m_lsRot_Cam_Tc_Euler_list_showResult, m_lsTrans_Cam_Tc_list_showResult, m_sSavePath);
                if (check != 0)
                {
                    return false;
                }

                string strResult = Environment.NewLine + "Input Focus: " + m_dFocusEncoder.ToString() + Environment.NewLine;
                strResult += "Input Zoom: " + m_dZoomEncoder.ToString() + Environment.NewLine + Environment.NewLine;

                strResult += Environment.NewLine + "Focal Length " + Environment.NewLine;
                strResult += "Fx: " + Program.m_ctrl.m_lsNorm_Fxy[0] + Environment.NewLine;
                strResult += "Fy: " + Program.m_ctrl.m_lsNorm_Fxy[1] + Environment.NewLine + Environment.NewLine;

                strResult += Environment.NewLine + "Distortion " + Environment.NewLine;
                strResult += "k1: " + Program.m_ctrl.m_lsDistort[0] + Environment.NewLine;
                strResult += "k2: " + Program.m_ctrl.m_lsDistort[1] + Environment.NewLine;
                strResult += "k3: " + Program.m_ctrl.m_lsDistort[4] + Environment.NewLine;

                strResult += "p1: " + Program.m_ctrl.m_lsDistort[2] + Environment.NewLine;
                strResult += "p2: " + Program.m_ctrl.m_lsDistort[3] + Environment.NewLine + Environment.NewLine;


                strResult += Environment.NewLine + "Image Center " + Environment.NewLine;
                strResult += "Cx: " + Program.m_ctrl.m_lsNorm_Cxy[0] + Environment.NewLine;
                strResult += "Cy: " + Program.m_ctrl.m_lsNorm_Cxy[1] + Environment.NewLine + Environment.NewLine;

                strResult += Environment.NewLine + "Nodal Offset (unit:cm & unit:degree) " + Environment.NewLine;
                strResult += "Location - X: " + Program.m_ctrl.m_lsTrans_Cam_Tc_list_showResult[0] + Environment.NewLine;
                strResult += "Location - Y: " + Program.m_ctrl.m_lsTrans_Cam_Tc_list_showResult[1] + Environment.NewLine;
                strResult += "Location - Z: " + Program.m_ctrl.m_lsTrans_Cam_Tc_list_showResult[2] + Environment.NewLine;
                strResult += "Yaw: " + Program.m_ctrl.m_lsRot_Cam_Tc_Euler_list_showResult[0] + Environment.NewLine;
                strResult += "Pitch: " + Program.m_ctrl.m_lsRot_Cam_Tc_Euler_list_showResult[1] + Environment.NewLine;
                strResult += "Roll: " + Program.m_ctrl.m_lsRot_Cam_Tc_Euler_list_showResult[2] + Environment.NewLine;

                m_sCaliResult = strResult;

                writeLogTxtNew(strResult);

                return true;

            }
            catch (Exception ex)
            {
                FormatLine("writeResultTxt_UE4", ex.ToString());
                return false;
            }
        }
    }
}
