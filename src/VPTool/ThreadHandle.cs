/*
 * Runs capture checks against a chessboard, one step per pass. Each pass reads a command from
 * m_dic, clones the shared display bitmap while holding m_lockerBmpDwScale, usually downscales it,
 * and runs Program.m_ctrl's corner finder. It writes the results back as flags, error states and
 * corner lists on Program.m_ctrl, or posts button messages to the window stored in m_pObs. Most
 * steps then rewrite the command slot: CmdNone when they succeed, or their own command so they run
 * again on the next pass. run then resets the stability state when the thread is idle or the
 * shared switch index has changed, and always ends with NormalCheck. A polygon clipper intersects
 * the red frame with the quadrilateral spanned by the detected corners, and the clipped area
 * divided by the frame area is compared with 0.4.
 */
using System;
using System.Collections.Generic;
using Emgu.CV;
using CsMod;

namespace VPTool
{
    // 定義不同的檢查圖像或者檢查點的方式
    enum EnumCptChessBoard { CmdChkImgQuality = 1, CmdImgQualityDone = 2, CmdChkDistance = 3, CmdPreChkBox = 5, CmdChkStable = 6, CmdFindChess = 7, CmdNone = 15 }
    /// <summary>
    /// m_dic, m_pObs and m_thread come from CsThread. Until another component writes a command into
    /// m_dic at nIdxWorkingType, run performs no step and only does its reset and NormalCheck work.
    /// </summary>
    public class FindChessboardCornersThread : CsMod.CsThread
    {
        // value of the idle key (enCmdType.ctPut): NOP runs the checks
        public enum enSwitchItems { FindChessboardCorners = ConstDef.EnumCmd.NOP }
        // first command (enCmdType.ctSet): wait until the capture steps ask for a check
        public enum enSetItems { FindChessboardCorners = EnumCptChessBoard.CmdNone }

        public int m_pbWidth;
        public int m_pbHeight;
        /// <summary>
        /// Last value of Program.m_ctrl.m_nSwitch seen by run. Starting at -1 means that on the
        /// first pass, if m_bResetImgThread is false, any nonnegative switch value differs from it
        /// and the reset block runs.
        /// </summary>
        private int m_nCurIdx = -1;
        /// <summary>
        /// Square sizes in pixels, filled through the out parameters of the distance-mode corner
        /// search in ChkDistance and used there to size the capture box.
        /// </summary>
        private double m_dEachSquareLenW;
        private double m_dEachSquareLenH;
        /// <summary>
        /// fillRatio must be strictly greater than this in FindChessboardCorners and
        /// optimizeFindChessboardCorners, while NormalCheck warns only when it is strictly less. A
        /// ratio of exactly 0.4 therefore fails the fill test but raises no warning.
        /// </summary>
        private readonly double m_dOverlapAreaThreshold = 0.4; //設定 0.4 = (40%)


        private DateTime m_dtChkFailed;
        /// <summary>
        /// Start time of the current stability countdown. CheckPoseStable moves it to now whenever
        /// the pose is unstable or the board is lost, so the full m_nCptTime must pass again.
        /// </summary>
        private DateTime m_dtChkStable;
        /// <summary>
        /// Local copy of the last ChkDistance result. The shared flag Program.m_ctrl.m_bChkDistance
        /// is written separately.
        /// </summary>
        private bool m_bChkDistance = false;
        /// <summary>
        /// True while a countdown is running. It is cleared when the board is lost in
        /// CheckPoseStable, when FindChessboardCorners fails, and in run's reset block.
        /// </summary>
        private bool m_bChkPoseStable = false;
        private bool m_bPreChkBox = false;
        /// <summary>
        /// Set on the first detection in CheckPoseStable, which is also when the corner baseline is
        /// taken. Only run's reset block clears it, so losing the board keeps the old baseline.
        /// </summary>
        private bool m_bFtPtChkStable = false;
        /// <summary>
        /// Length of the stability countdown in seconds, compared against the time elapsed since
        /// m_dtChkStable.
        /// </summary>
        private readonly int m_nCptTime = 3;
        /// <summary>
        /// Copy of the last downscaled frame in which FindChessboardCorners found the board. It is
        /// kept between passes and disposed before each replacement.
        /// </summary>
        private System.Drawing.Bitmap m_bitmapRoi;

        /// <summary>
        /// Clears the shared distance, stability, pre-check and fill flags, so a new thread starts
        /// with none of these steps passed. The thread itself does not start until start() is
        /// called.
        /// </summary>
        public FindChessboardCornersThread(int nW, int nH)
        {
            m_pbWidth = nW;
            m_pbHeight = nH;
            Program.m_ctrl.m_bChkDistance = false;
            Program.m_ctrl.m_bChkPicStable = false;
            Program.m_ctrl.m_bPreChkBox = false;
            Program.m_ctrl.m_bIsFullfillBox = false;
        }

        /// <summary>
        /// One pass: a pause, at most one command step, an optional reset, then NormalCheck.
        /// NormalCheck runs on every pass whatever the command is.
        /// </summary>
        public override void run()
        {
            // The 150 ms pause at the start of every pass spaces out the bitmap clones and corner
            // searches that each pass performs.
            System.Threading.Thread.Sleep(150);

            // The command is read fresh on every pass. A failed ChkDistance or PreCheckBox writes
            // its own command back, so it runs again on the next pass.
            int nCmd = m_dic[ConstDef.nIdxWorkingType];
            // CmdImgQualityDone (2) and CmdNone (15) match no branch, so under either value the
            // only work is the reset check and NormalCheck.
            if (nCmd == (int)EnumCptChessBoard.CmdChkImgQuality) ChkImgQuality();
            else if (nCmd == (int)EnumCptChessBoard.CmdChkDistance) ChkDistance();
            else if (nCmd == (int)EnumCptChessBoard.CmdPreChkBox) PreCheckBox();
            else if (nCmd == (int)EnumCptChessBoard.CmdChkStable) CheckPoseStable();
            else if (nCmd == (int)EnumCptChessBoard.CmdFindChess) FindChessboardCorners();

            // The reset runs on every idle pass. When a command is active it runs only if
            // m_bResetImgThread is false and m_nSwitch has moved. The block then sets that flag
            // true, so a switch change is acted on once, until the flag is cleared again.
            if (nCmd == (int)EnumCptChessBoard.CmdNone || (!Program.m_ctrl.m_bResetImgThread && (m_nCurIdx != Program.m_ctrl.m_nSwitch)))
            {

                Console.WriteLine($"In FindChessboardCornersThread: EnumCptChessBoard.CmdNone");
                // Clearing both flags makes the next CheckPoseStable pass take a fresh corner
                // baseline and start its countdown again from zero.
                m_bFtPtChkStable = false;
                m_bChkPoseStable = false;
                Program.m_ctrl.m_bFoundChessPoint = false;
                Program.m_ctrl.m_bIsFullfillBox = false;
                // Clarity goes back to the lowest level together with the found and fill flags, so
                // a stale grade is not shown.
                Program.m_ctrl.m_nChkClarity = (int)(EnumClarity.Lv1);
                // Records the switch index just handled, so the same index does not trigger the
                // reset again.
                m_nCurIdx = Program.m_ctrl.m_nSwitch;
                Program.m_ctrl.m_bResetImgThread = true;
            }

            // NormalCheck clones and searches the frame a second time on passes that already ran a
            // step.
            NormalCheck();
        }

        /// <summary>
        /// Resizes the display-size clone to 960×540 and looks for the board. If found, it posts
        /// the quality-check button message and grades clarity at the found corners with
        /// chkClarityAdv. NoFailed sets m_bChkImgQuality; any other result is stored as the error
        /// state. If not found, it records DetectFrame. Both outcomes then write CmdImgQualityDone,
        /// which run does not dispatch, so the check happens once per request.
        /// </summary>
        private void ChkImgQuality()
        {
            try
            {
                // 1. 檢查整張照片的清晰度
                System.Drawing.Bitmap resizeMap;
                // Every step in this class holds m_lockerBmpDwScale while cloning m_bmpDWScale.
                // Here the resize is also done inside the lock.
                lock (Program.m_ctrl.m_lockerBmpDwScale)
                {
                    // Clone copies the rectangle from (0,0) with the display resolution as its
                    // size. It throws when that rectangle falls outside the bitmap, and the catch
                    // below logs the exception.
                    resizeMap = Program.m_ctrl.ResizeImage(Program.m_ctrl.m_bmpDWScale.Clone(new System.Drawing.Rectangle(0, 0, Program.m_ctrl.m_nDisplayResolutionW, Program.m_ctrl.m_nDisplayResolutionH), Program.m_ctrl.m_bmpDWScale.PixelFormat), 960, 540);
                };

                // Returning here skips the write of CmdImgQualityDone, so CmdChkImgQuality stays
                // in the slot and runs again on the next pass.
                if (resizeMap == null) return;

                Emgu.CV.Util.VectorOfPoint vFP = new Emgu.CV.Util.VectorOfPoint();
                bool bFound = Program.m_ctrl.FindChessboardCorners(resizeMap, ref vFP, Program.m_ctrl.m_nChessRow, Program.m_ctrl.m_nChessCol);
                if (bFound)
                {
                    CsMod.ConstDef.PostMessage(m_pObs, CsMod.ConstDef.nIdMsgUserDef, (int)ConstDef.enumCell.MainButtons, (int)ConstDef.enumBtns.Btn_Img_Quality_Check);

                    // 1-1. 特徵點說找到全圖的方格配置，但是不見得精密到可以判斷清晰度
                    Emgu.CV.Image<Emgu.CV.Structure.Gray, byte> grayImg = resizeMap.ToImage<Emgu.CV.Structure.Gray, byte>();
                    // The gray image is converted back to a Bitmap before grading. The corners
                    // passed with it were found on the same 960×540 image, so the coordinates
                    // match.
                    int nChk = Program.m_ctrl.chkClarityAdv(Emgu.CV.BitmapExtension.ToBitmap<Emgu.CV.Structure.Gray, byte>(grayImg), vFP);
                    grayImg.Dispose();
                    resizeMap.Dispose();
                    // GC.Collect forces a collection right after the large image objects are
                    // released.
                    GC.Collect();
                    if (nChk == (int)enErrorFailed.NoFailed) // 清晰度通過，座標相近
                    {
                        // 通過圖像 clear 檢查
                        Program.m_ctrl.m_bChkImgQuality = true;
                    }
                    else // 清晰度沒通過，畫面太模糊
                    {
                        // The integer from chkClarityAdv is cast straight to enErrorFailed, so
                        // each failing clarity code becomes the stored error state.
                        Program.m_ctrl.m_enErrorState = (enErrorFailed)nChk;
                    }
                }
                else
                    Program.m_ctrl.m_enErrorState = enErrorFailed.DetectFrame;

                m_dic[ConstDef.nIdxWorkingType] = (int)EnumCptChessBoard.CmdImgQualityDone;
            }
            catch (Exception e)
            {
                // Exceptions are logged and swallowed. If the throw happens before the command is
                // rewritten, CmdChkImgQuality stays and the step runs again.
                Program.m_ctrl.FormatLine("FindChessboardCornersThread - ChkImgQuality", e.ToString());
            }
        }

        /// <summary>
        /// Runs the distance-mode corner search on the full display-size clone; this search also
        /// returns the square size. On success it sizes and clamps the box, builds the box layouts
        /// and goes idle. On failure it clears the shared flag and keeps CmdChkDistance so the
        /// search repeats.
        /// </summary>
        private void ChkDistance() // chk range 1.2 base line chk area
        {
            try
            {
                // This return leaves the command slot unchanged, so the distance check is retried
                // on the next pass.
                if (Program.m_ctrl.m_bmpDWScale == null) return;
                System.Drawing.Bitmap bmp;
                lock (Program.m_ctrl.m_lockerBmpDwScale)
                {
                    bmp = Program.m_ctrl.m_bmpDWScale.Clone(new System.Drawing.Rectangle(0, 0, Program.m_ctrl.m_nDisplayResolutionW, Program.m_ctrl.m_nDisplayResolutionH), Program.m_ctrl.m_bmpDWScale.PixelFormat);
                };
                // This overload returns square lengths instead of the corner vector used by the
                // other steps.
                m_bChkDistance = Program.m_ctrl.FindChessboardCorners(bmp, out m_dEachSquareLenW, out m_dEachSquareLenH);
                bmp.Dispose();

                if (m_bChkDistance)
                {
                    // The (int) cast applies to the square length before the multiplication. For
                    // example, 31.7 px with 9 rows gives 31 × 9 = 279.
                    Program.m_ctrl.m_nBoxWLen = (int)m_dEachSquareLenW * Program.m_ctrl.m_nChessRow;
                    Program.m_ctrl.m_nBoxHLen = (int)m_dEachSquareLenW * Program.m_ctrl.m_nChessCol;

                    // Clamping keeps the box inside the display, so the layout offsets such as W −
                    // box are never negative.
                    if (Program.m_ctrl.m_nBoxWLen > Program.m_ctrl.m_nDisplayResolutionW) Program.m_ctrl.m_nBoxWLen = Program.m_ctrl.m_nDisplayResolutionW;
                    if (Program.m_ctrl.m_nBoxHLen > Program.m_ctrl.m_nDisplayResolutionH) Program.m_ctrl.m_nBoxHLen = Program.m_ctrl.m_nDisplayResolutionH;

                    // Boxes under a third of the display in either direction take the false
                    // layout. On 1920×1080, a box of 600×400 is under 640 wide and takes the false
                    // branch; one of at least 640×360 takes the true branch.
                    if (Program.m_ctrl.m_nBoxWLen < (Program.m_ctrl.m_nDisplayResolutionW / 3) || Program.m_ctrl.m_nBoxHLen < (Program.m_ctrl.m_nDisplayResolutionH / 3)) setBoxPt_StartFromCenter20(false);
                    else setBoxPt_StartFromCenter20(true);

                    // Both the command and the shared flag are written only after
                    // setBoxPt_StartFromCenter20 has filled the box lists.
                    m_dic[ConstDef.nIdxWorkingType] = (int)EnumCptChessBoard.CmdNone;
                    Program.m_ctrl.m_bChkDistance = true;
                }
                else
                {
                    Program.m_ctrl.m_bChkDistance = false;
                    // Writing CmdChkDistance back makes the next pass search again.
                    m_dic[ConstDef.nIdxWorkingType] = (int)EnumCptChessBoard.CmdChkDistance;
                }
            }
            catch (Exception e)
            {
                Program.m_ctrl.FormatLine("FindChessboardCornersThread - ChkDistance", e.ToString());
            }
        }

        /// <summary>
        /// Looks for the board in the frame downscaled to m_nWDownScale×m_nHDownScale. Success sets
        /// the shared pre-check flag and goes idle. Failure records CannotFindChessPoints and keeps
        /// CmdPreChkBox, so the check is retried on the next pass.
        /// </summary>
        private void PreCheckBox()
        {
            // PreCheckBox 特徵點辨識的範圍要和 Chess Distance 相同
            // PreCheck 特徵點辨識降低圖片解析度

            try
            {
                int nWidth = Program.m_ctrl.m_nBoxWLen;
                int nHeight = Program.m_ctrl.m_nBoxHLen;
                System.Drawing.Bitmap bmp;
                lock (Program.m_ctrl.m_lockerBmpDwScale)
                {
                    bmp = Program.m_ctrl.m_bmpDWScale.Clone(new System.Drawing.Rectangle(0, 0, Program.m_ctrl.m_nDisplayResolutionW, Program.m_ctrl.m_nDisplayResolutionH), Program.m_ctrl.m_bmpDWScale.PixelFormat);
                };

                if (bmp == null) return;

                // 調整用 低解析度
                System.Drawing.Bitmap resizeMap = Program.m_ctrl.ResizeImage(bmp, Program.m_ctrl.m_nWDownScale, Program.m_ctrl.m_nHDownScale);

                Emgu.CV.Util.VectorOfPoint vFP = new Emgu.CV.Util.VectorOfPoint();
                // The same downscaled size is used by CheckPoseStable, FindChessboardCorners and
                // NormalCheck, so corner coordinates from all of them share one scale.
                m_bPreChkBox = Program.m_ctrl.FindChessboardCorners(resizeMap, ref vFP, Program.m_ctrl.m_nChessRow, Program.m_ctrl.m_nChessCol);

                if (m_bPreChkBox)
                {
                    m_dic[ConstDef.nIdxWorkingType] = (int)EnumCptChessBoard.CmdNone;
                    Program.m_ctrl.m_bPreChkBox = true;
                }
                else
                {
                    Program.m_ctrl.m_enErrorState = enErrorFailed.CannotFindChessPoints;
                    m_dic[ConstDef.nIdxWorkingType] = (int)EnumCptChessBoard.CmdPreChkBox;
                }
                resizeMap.Dispose();
                bmp.Dispose();
            }
            catch (Exception e)
            {
                Program.m_ctrl.FormatLine("FindChessboardCornersThread - PreCheckBox", e.ToString());
            }
        }

        #region 判斷 特徵點座標合法性;

        /// <summary>  
        ///  *** 取得兩個多邊形交錯而成的多邊形
        /// </summary> 
        public System.Drawing.Point[] GetIntersectedPolygon(System.Drawing.Point[] subjectPoly,
                                                                    System.Drawing.Point[] clipPoly)
        {
            // Clips the subject polygon against each edge of the clip polygon in turn. Vertices on
            // the inner side are kept, and wherever a subject edge crosses the clip edge the
            // crossing point is inserted. The output for one clip edge becomes the input for the
            // next.
            var subjectPolyPoints = new List<System.Drawing.Point>();
            foreach (var point in subjectPoly) subjectPolyPoints.Add(point);

            // Orients the subject the same way IterateEdgesClockwise orients the clip edges.
            // IsClockwise throws ArgumentException for colinear input or fewer than three points,
            // and the exception passes to the caller.
            if (!IsClockwise(subjectPoly)) subjectPolyPoints.Reverse();

            foreach (var clipEdge in IterateEdgesClockwise(clipPoly))
            {
                var inputList = new List<System.Drawing.Point>();
                subjectPolyPoints.ForEach(item => inputList.Add(item));
                subjectPolyPoints.Clear();

                // An empty list means nothing overlaps. The loop stops and an empty array is
                // returned, which the shoelace sum turns into an area of 0.
                if (inputList.Count == 0)
                {
                    break;
                }

                // Starting with the last vertex as the previous one makes the first pair the
                // closing edge, so every edge of the subject is tested.
                var prevPoint = inputList[inputList.Count - 1];

                foreach (var curPoint in inputList)
                {
                    // Inside → inside keeps the current vertex. Outside → inside adds the crossing
                    // point first, then the vertex.
                    if (IsInside(clipEdge, curPoint))
                    {
                        if (!IsInside(clipEdge, prevPoint))
                        {
                            var intersect = GetIntersect(prevPoint, curPoint, clipEdge.From, clipEdge.To);
                            // A null crossing abandons the whole clip and returns null, which
                            // CheckRedFrameAndFeaturePointOverlap reports as an area of 0.
                            if (!intersect.HasValue) return null;

                            subjectPolyPoints.Add(intersect.Value);
                        }

                        subjectPolyPoints.Add(curPoint);
                    }
                    else if (IsInside(clipEdge, prevPoint))
                    {
                        var intersect = GetIntersect(prevPoint, curPoint, clipEdge.From, clipEdge.To);
                        if (!intersect.HasValue) return null;

                        subjectPolyPoints.Add(intersect.Value);
                    }

                    prevPoint = curPoint;
                }
            }

            return subjectPolyPoints.ToArray();
        }
        System.Drawing.Point? GetIntersect(System.Drawing.Point line1From,
                                        System.Drawing.Point line1To,
                                        System.Drawing.Point line2From,
                                        System.Drawing.Point line2To)
        {
            System.Drawing.Point line1Dir = new System.Drawing.Point(line1To.X - line1From.X, line1To.Y - line1From.Y);
            System.Drawing.Point line2Dir = new System.Drawing.Point(line2To.X - line2From.X, line2To.Y - line2From.Y);
            double c2xc1 = (line1Dir.X * line2Dir.Y) - (line1Dir.Y * line2Dir.X);

            if (IsNearZero(c2xc1))
            {
                return null;
            }

            System.Drawing.Point diff = new System.Drawing.Point(line2From.X - line1From.X, line2From.Y - line1From.Y);
            double u1 = ((diff.X * line2Dir.Y) - (diff.Y * line2Dir.X)) / c2xc1;

            // The result is truncated to int, for example 3.7 becomes 3. line1From is a copy of a
            // struct, so the caller's point is not changed.
            line1From.X = (int)(line1From.X + (u1 * line1Dir.X));
            line1From.Y = (int)(line1From.Y + (u1 * line1Dir.Y));

            return line1From;
        }

        /// <summary>
        /// Tests each vertex from index 2 onward against the first edge 0→1, and the first vertex
        /// not on that line decides the result. For example, (0,0),(10,0),(10,10) gives a cross
        /// product of 100, which IsLeftOf reports as left, so this returns false.
        /// </summary>
        bool IsClockwise(System.Drawing.Point[] polygon)
        {
            for (int cntr = 2; cntr < polygon.Length; cntr++)
            {
                var test = IsLeftOf(new Edge(polygon[0], polygon[1]), polygon[cntr]);
                if (test.HasValue)
                {
                    return !test.Value;
                }
            }

            // Also thrown for fewer than three points, because the loop then never runs.
            throw new ArgumentException("All the points in the polygon are colinear");
        }

        /// <summary>
        /// Yields every edge, including the closing one. It walks forward when IsClockwise is true
        /// and backward otherwise, so edges always come in IsClockwise's clockwise order. Because
        /// this is an iterator, the IsClockwise check runs only when enumeration starts.
        /// </summary>
        IEnumerable<Edge> IterateEdgesClockwise(System.Drawing.Point[] polygon)
        {
            if (IsClockwise(polygon))
            {
                for (int cntr = 0; cntr < polygon.Length - 1; cntr++)
                {
                    yield return new Edge(polygon[cntr], polygon[cntr + 1]);
                }

                yield return new Edge(polygon[polygon.Length - 1], polygon[0]);
            }
            else
            {
                for (int cntr = polygon.Length - 1; cntr > 0; cntr--)
                {
                    yield return new Edge(polygon[cntr], polygon[cntr - 1]);
                }

                yield return new Edge(polygon[0], polygon[polygon.Length - 1]);
            }
        }

        /// <summary>
        /// A point exactly on the edge line counts as inside, so vertices lying on the frame border
        /// stay in the clipped polygon.
        /// </summary>
        bool IsInside(Edge edge, System.Drawing.Point test)
        {
            var isLeft = IsLeftOf(edge, test);
            if (isLeft == null)
            {
                return true;
            }

            return !isLeft.Value;
        }

        /// <summary>
        /// Takes the cross product of the edge direction and the vector from the edge's end to the
        /// test point. Positive returns true, negative returns false, and zero (colinear) returns
        /// null.
        /// </summary>
        bool? IsLeftOf(Edge edge, System.Drawing.Point test)
        {
            System.Drawing.Point tmp1 = new System.Drawing.Point(edge.To.X - edge.From.X, edge.To.Y - edge.From.Y);
            System.Drawing.Point tmp2 = new System.Drawing.Point(test.X - edge.To.X, test.Y - edge.To.Y);
            var x = (tmp1.X * tmp2.Y) - (tmp1.Y * tmp2.X);

            if (x < 0)
            {
                return false;
            }

            if (x > 0)
            {
                return true;
            }

            return null;
        }

        /// <summary>
        /// The inputs are built from int products, so c2xc1 is always a whole number and only an
        /// exact zero passes this test.
        /// </summary>
        bool IsNearZero(double testValue)
        {
            return Math.Abs(testValue) <= .000000001d;
        }
        /// <summary>
        /// 計算在紅框當中的特徵點數量是否超過四成，大於四成就表示有填滿紅框的一定比率
        /// 因為 vFP 不管找到或者沒找到都會回傳不同大小的座標數量
        /// </summary>
        public double CheckRedFrameAndFeaturePointOverlap(Emgu.CV.Util.VectorOfPoint vFP)
        {
            // 不管有無偵測到特徵點，都可以利用 VectorOfPoint 來取得資料

            // local 紅框座標，計算成偵測圖片大小
            System.Drawing.Point ptRedFrameWH = Program.m_ctrl.CalculateRedFramePointToResizeImg(Program.m_ctrl.m_nBoxWLen, Program.m_ctrl.m_nBoxHLen);

            // The red frame is an axis-aligned rectangle at m_strZone.pfTopStart, truncated to
            // int. Its size comes from CalculateRedFramePointToResizeImg, and its corners are
            // listed start, bottom-left, bottom-right, top-right.
            System.Drawing.Point redFrmStartPt = new System.Drawing.Point((int)Program.m_ctrl.m_strZone.pfTopStart.X, (int)Program.m_ctrl.m_strZone.pfTopStart.Y);
            System.Drawing.Point redFrmStart_IdxY = new System.Drawing.Point(redFrmStartPt.X, redFrmStartPt.Y + ptRedFrameWH.Y);
            System.Drawing.Point redFrmStart_IdxX = new System.Drawing.Point(redFrmStartPt.X + ptRedFrameWH.X, redFrmStartPt.Y);
            System.Drawing.Point redFrmEnd_IdxXY = new System.Drawing.Point(redFrmStartPt.X + ptRedFrameWH.X, redFrmStartPt.Y + ptRedFrameWH.Y);

            // Uses corners 0, 8, Size−9 and Size−1 as a quadrilateral. With 54 points in rows of
            // nine these are 0, 8, 45 and 53, the outer corners. vFP needs at least nine entries
            // or this indexing throws.
            System.Drawing.Point ptFP_Start = new System.Drawing.Point(vFP[0].X, vFP[0].Y);
            System.Drawing.Point ptFP_startidx_8 = new System.Drawing.Point(vFP[8].X, vFP[8].Y);
            System.Drawing.Point ptFP_endidx_9 = new System.Drawing.Point(vFP[vFP.Size - 9].X, vFP[vFP.Size - 9].Y);
            System.Drawing.Point ptFP_end_idx_1 = new System.Drawing.Point(vFP[vFP.Size - 1].X, vFP[vFP.Size - 1].Y);

            // 將紅框 WH 套入的座標值 再繪製一個等大的的Rect
            System.Drawing.Point[] redFramePts = { redFrmStartPt, redFrmStart_IdxY, redFrmEnd_IdxXY, redFrmStart_IdxX };
            // The order first, last-row-first, last, first-row-last walks around the edge of the
            // quadrilateral in the same turning order as the red frame.
            System.Drawing.Point[] featPtFramePts = { ptFP_Start, ptFP_endidx_9, ptFP_end_idx_1, ptFP_startidx_8 };

            // 取交錯 多邊型的交錯點
            Program.m_ctrl.m_ptIntersected = GetIntersectedPolygon(redFramePts, featPtFramePts);
            // A null clip gives an area of 0, so the fill ratio is 0 and the box counts as not
            // filled.
            if (Program.m_ctrl.m_ptIntersected == null)
            {
                System.Console.WriteLine($"Program.m_ctrl.m_ptIntersected == null");
                return 0;
            }
            // 用交錯的多邊型的交錯點計算面積 - 鞋帶公式 

            int sum1 = 0;
            // Shoelace formula: sum1 adds x_i·y_{i+1}, sum2 adds y_i·x_{i+1}, and the last vertex
            // pairs with the first. For the square (0,0),(10,0),(10,10),(0,10), sum1 = 200 and
            // sum2 = 0, giving an area of 100.
            int sum2 = 0;

            for (int i = 0; i < Program.m_ctrl.m_ptIntersected.Length; i++)
            {
                if (i == Program.m_ctrl.m_ptIntersected.Length - 1)
                {
                    sum1 += Program.m_ctrl.m_ptIntersected[i].X * Program.m_ctrl.m_ptIntersected[0].Y;
                    sum2 += Program.m_ctrl.m_ptIntersected[i].Y * Program.m_ctrl.m_ptIntersected[0].X;
                }
                else
                {
                    sum1 += Program.m_ctrl.m_ptIntersected[i].X * Program.m_ctrl.m_ptIntersected[i + 1].Y;
                    sum2 += Program.m_ctrl.m_ptIntersected[i].Y * Program.m_ctrl.m_ptIntersected[i + 1].X;
                }
            }

            // The halving is integer division, done before the value is widened to double, so a
            // difference of 201 gives 100.
            double area = Math.Abs(sum1 - sum2) / 2;
            return area;
        }
        #endregion

        /// <summary> 
        ///  1. 使用特徵點函示庫判斷 清晰度、 2. 透過平移計算是否清晰度、 3. 透過特徵點計算是否填滿畫面
        /// </summary> 
        private void CheckPoseStable()
        {
            // 1. 先站在紅色框旁邊倒數三秒鐘
            // 2. 找出特徵點
            // 3. 根據特徵點來找出方框的穩定點，並在倒數時利用紅框怕打確認機制確保沒有偏移

            // place box

            try
            {
                // 1. 取得州心 ROI 區域的圖
                System.Drawing.Bitmap bmp;
                // Holds the same lock as the other steps while cloning, so this clone is taken
                // under the shared bitmap lock.
                lock (Program.m_ctrl.m_lockerBmpDwScale)
                {
                    bmp = Program.m_ctrl.m_bmpDWScale.Clone(new System.Drawing.Rectangle(0, 0, Program.m_ctrl.m_nDisplayResolutionW, Program.m_ctrl.m_nDisplayResolutionH), Program.m_ctrl.m_bmpDWScale.PixelFormat);
                };

                int nWidth = Program.m_ctrl.m_nBoxWLen;
                int nHeight = Program.m_ctrl.m_nBoxHLen;

                // 調整用 低解析度
                System.Drawing.Bitmap resizeMap = Program.m_ctrl.ResizeImage(bmp, Program.m_ctrl.m_nWDownScale, Program.m_ctrl.m_nHDownScale);

                // 2. 利用 Emgu.CV 來找特徵點，要使用 resize 之後的圖像來找
                Program.m_ctrl.m_cornerPoints = new Emgu.CV.Util.VectorOfPoint();

                // A new vector is assigned to m_ctrl.m_cornerPoints on every pass before the
                // search fills it.
                bool bFound = Program.m_ctrl.FindChessboardCorners(resizeMap, ref Program.m_ctrl.m_cornerPoints, Program.m_ctrl.m_nChessRow, Program.m_ctrl.m_nChessCol);
                if (bFound)
                {
                    if (!m_bFtPtChkStable)
                    {
                        // 第一次進來的時候啟動特徵點檢查
                        m_bFtPtChkStable = true;
                        Program.m_ctrl.FormatLine("CheckPoseStable()", $"start using feature point detect");
                        // The baseline is assigned the same vector reference as the current
                        // corners. Later passes replace m_cornerPoints with new vectors, while
                        // this baseline keeps the first one.
                        Program.m_ctrl.m_lastCornerPoints = Program.m_ctrl.m_cornerPoints;
                    }

                    // While stable, the first pass starts the countdown and later passes set
                    // m_bChkPicStable once m_nCptTime has elapsed. For example, with a start at
                    // 10.0 s, a pass at 12.9 s does nothing and one at 13.05 s sets the flag.
                    if (Program.m_ctrl.ChkFeaturePtStable()) //判斷使用者畫面是否穩定
                    {
                        // 判斷畫面穩定 
                        // 開啟 3 秒倒數 (m_bChkPoseStable = ture;)
                        // 判斷紅框是否有超出畫面 ( m_strZone 轉換物件 )
                        if (!m_bChkPoseStable)
                        {
                            Program.m_ctrl.FormatLine("CheckPoseStable()", $"(fp) Start counting 3 sec:" + DateTime.Now.ToString("mmss"));
                            m_dtChkStable = DateTime.Now;
                            m_bChkPoseStable = true;
                        }
                        else if ((DateTime.Now - m_dtChkStable).TotalSeconds >= m_nCptTime)
                        {
                            Program.m_ctrl.FormatLine("CheckPoseStable()", $"(fp) Pass 3 sec:" + DateTime.Now.ToString("mmss"));
                            Program.m_ctrl.m_bChkPicStable = true;
                        }

                    }
                    else
                    {
                        // 判斷畫面不穩定，更新判斷相關參數 
                        // 更新畫面 
                        Program.m_ctrl.FormatLine("CheckPoseStable()", $"Fail to ChkFeaturePtStable()");
                        // An unstable pass moves the start time to now but leaves m_bChkPoseStable
                        // true, so the full three seconds are counted again from this moment.
                        m_dtChkStable = DateTime.Now;
                        Program.m_ctrl.m_bChkPicStable = false;
                    }

                    // 特徵點存在 
                    // 找到特徵點，判斷是否堆滿紅框 
                    // 通過本判斷後，最後會再將 saveimg() 執行繪圖

                    optimizeFindChessboardCorners(resizeMap);

                }
                else if (!bFound) // 要解決很久沒有偵測到的 bug
                {
                    // Losing the board clears the countdown, stability, found, fill and clarity
                    // state, plus the stored intersection, so each result has to be earned again.
                    Program.m_ctrl.FormatLine("CheckPoseStable()", $"bFoundChessPoint is false");

                    // 特徵點不存在或者低於 50% 重置
                    m_bChkPoseStable = false;
                    m_dtChkStable = DateTime.Now;
                    Program.m_ctrl.m_bChkPicStable = false;
                    Program.m_ctrl.m_bFoundChessPoint = false;
                    Program.m_ctrl.m_bIsFullfillBox = false;
                    Program.m_ctrl.m_nChkClarity = (int)(EnumClarity.Lv1);
                    Program.m_ctrl.m_ptIntersected = null;
                }
                // The downscaled copy and the clone are disposed only when no exception occurred
                // earlier in this block.
                resizeMap.Dispose();
                bmp.Dispose();

            }
            catch (Exception e)
            {
                Program.m_ctrl.FormatLine("FindChessboardCornersThread - CheckPoseStable", e.ToString());
            }
        }

        /// <summary>
        /// Scores the corners already in m_cornerPoints against the downscaled frame passed in. It
        /// marks the board found, sets m_bIsFullfillBox when overlap area / frame area is above 0.4
        /// (and posts Btn_FuFilled), otherwise records NotFulFill, then grades clarity. Exceptions
        /// are swallowed silently.
        /// </summary>
        void optimizeFindChessboardCorners(System.Drawing.Bitmap bitmapRoi)
        {
            // 特徵點判斷：原本的程式碼已經找到了特徵點，要判斷兩個區域是否水平相交一定比例
            try
            {
                // 找到特徵點
                Program.m_ctrl.m_bFoundChessPoint = true;
                Program.m_ctrl.FormatLine("FindChessboardCorners()", $"FindChessboardCorners() Sucessed");


                Emgu.CV.Image<Emgu.CV.Structure.Gray, byte> grayImg;

                System.Drawing.Point ptRedFrame = Program.m_ctrl.CalculateRedFramePointToResizeImg(Program.m_ctrl.m_nBoxWLen, Program.m_ctrl.m_nBoxHLen);
                // For example, a 200×150 frame has an area of 30000. An overlap of 13500 gives
                // 0.45 and passes; 12000 gives exactly 0.4 and fails.
                double redFrame = ptRedFrame.X * ptRedFrame.Y;
                // CheckRedFrameAndFeaturePointOverlap also stores the clipped polygon in
                // m_ptIntersected, which other code can read.
                double fillRatio = CheckRedFrameAndFeaturePointOverlap(Program.m_ctrl.m_cornerPoints) / redFrame;

                if (fillRatio > m_dOverlapAreaThreshold) Program.m_ctrl.m_bIsFullfillBox = true;
                else Program.m_ctrl.m_bIsFullfillBox = false;
                // 特徵點不存在或者 內框沒有 40% ratio 滿足相交區域
                if (Program.m_ctrl.m_bIsFullfillBox)
                {
                    Program.m_ctrl.FormatLine("FindChessboardCorners()", $"IsFullfillBox() Sucessed");
                    CsMod.ConstDef.PostMessage(m_pObs, CsMod.ConstDef.nIdMsgUserDef, (int)ConstDef.enumCell.MainButtons, (int)ConstDef.enumBtns.Btn_FuFilled );
                }
                else
                {
                    Program.m_ctrl.FormatLine("FindChessboardCorners()", $"IsFullfillBox() failed");
                    Program.m_ctrl.m_enErrorState = enErrorFailed.NotFulFill;
                }


                #region chk清晰度
                // 1. 方格特徵點
                #region 取得包含特徵點的紅框
                // 不管有無偵測到特徵點，都可以利用這個 m_cornerPoints 取得範圍內的紅色區治
                grayImg = bitmapRoi.ToImage<Emgu.CV.Structure.Gray, byte>();
                // Clarity is graded on a gray copy of the frame the corners were found in, so the
                // coordinates line up.
                Program.m_ctrl.m_nChkClarity = Program.m_ctrl.chkClarity(Emgu.CV.BitmapExtension.ToBitmap<Emgu.CV.Structure.Gray, byte>(grayImg), Program.m_ctrl.m_cornerPoints);
                Program.m_ctrl.FormatLine("FindChessboardCorners()", $"chkClarity() =" + Program.m_ctrl.m_nChkClarity);

                grayImg.Dispose();
                // force garbage collection
                GC.Collect();
                #endregion

                #endregion
            }
            catch
            {

            }
        }

        /// <summary>
        /// Runs the final search on the downscaled frame. It stores the found flag and corners on
        /// m_ctrl, copies the frame into m_bitmapRoi, tests fill the same way as
        /// optimizeFindChessboardCorners without posting a message, and grades clarity. On failure
        /// it stops the countdown and records CannotFindChessPoints. It never rewrites the command,
        /// so CmdFindChess repeats on every pass until it is changed elsewhere.
        /// </summary>
        private void FindChessboardCorners()
        {
            // 2021/06/01 最後一次是根據 DWScale 來做最後的影像檢查
            // 不合格的 還是 利用之前的 ResizeImage 做比例計算
            // 重新取得目前的影像，這個影像是實際 DW 的比例，我們只取紅框
            // 1. 透過 紅框比例 機制找出特徵點的座標
            try
            {
                // 合格的影像必須儲存起來，再 currentscreen 螢幕畫面被存下來時凸顯比例問題
                System.Drawing.Bitmap bmp;
                lock (Program.m_ctrl.m_lockerBmpDwScale)
                {
                    bmp = Program.m_ctrl.m_bmpDWScale.Clone(new System.Drawing.Rectangle(0, 0, Program.m_ctrl.m_nDisplayResolutionW, Program.m_ctrl.m_nDisplayResolutionH), Program.m_ctrl.m_bmpDWScale.PixelFormat);
                };
                System.Drawing.Bitmap resizeMap;
                // 正常解析度    
                int nWidth = Program.m_ctrl.m_nBoxWLen;
                int nHeight = Program.m_ctrl.m_nBoxHLen;

                resizeMap = Program.m_ctrl.ResizeImage(bmp, Program.m_ctrl.m_nWDownScale, Program.m_ctrl.m_nHDownScale);

                // 2. 利用 Emgu.CV 來找特徵點，要使用 resize 之後的圖像來找
                Program.m_ctrl.m_cornerPoints = new Emgu.CV.Util.VectorOfPoint();
                Program.m_ctrl.m_bFoundChessPoint = Program.m_ctrl.FindChessboardCorners(resizeMap, ref Program.m_ctrl.m_cornerPoints, Program.m_ctrl.m_nChessRow, Program.m_ctrl.m_nChessCol);
                if (Program.m_ctrl.m_bFoundChessPoint)
                {
                    Program.m_ctrl.FormatLine("FindChessboardCorners()", $"FindChessboardCorners() Sucessed");
                    // Disposing the previous copy before replacing it means only one retained
                    // frame exists at a time.
                    if (m_bitmapRoi != null) m_bitmapRoi.Dispose();
                    // A separate clone keeps the frame after resizeMap is disposed at the end of
                    // this method.
                    m_bitmapRoi = resizeMap.Clone(new System.Drawing.Rectangle(0, 0, resizeMap.Width, resizeMap.Height), resizeMap.PixelFormat);


                    Emgu.CV.Image<Emgu.CV.Structure.Gray, byte> grayImg;

                    System.Drawing.Point ptRedFrame = Program.m_ctrl.CalculateRedFramePointToResizeImg(Program.m_ctrl.m_nBoxWLen, Program.m_ctrl.m_nBoxHLen);
                    double redFrame = ptRedFrame.X * ptRedFrame.Y;
                    // For example, a red frame of 240×180 (43200) with an overlap of 19440 gives
                    // 0.45, above the threshold.
                    double fillRatio = CheckRedFrameAndFeaturePointOverlap(Program.m_ctrl.m_cornerPoints) / redFrame;

                    if (fillRatio > m_dOverlapAreaThreshold) Program.m_ctrl.m_bIsFullfillBox = true;
                    else Program.m_ctrl.m_bIsFullfillBox = false;
                    // 特徵點不存在或者 內框沒有 40% ratio 滿足相交區域
                    if (Program.m_ctrl.m_bIsFullfillBox)
                    {
                        Program.m_ctrl.FormatLine("FindChessboardCorners()", $"IsFullfillBox() Sucessed");

                    }
                    else
                    {
                        Program.m_ctrl.FormatLine("FindChessboardCorners()", $"IsFullfillBox() failed");
                        Program.m_ctrl.m_enErrorState = enErrorFailed.NotFulFill;

                    }


                    #region chk清晰度
                    // 1. 方格特徵點
                    #region 取得包含特徵點的紅框
                    // 不管有無偵測到特徵點，都可以利用這個 m_cornerPoints 取得範圍內的紅色區治
                    grayImg = m_bitmapRoi.ToImage<Emgu.CV.Structure.Gray, byte>();
                    // Grades clarity on the retained copy rather than on resizeMap, which is about
                    // to be disposed.
                    Program.m_ctrl.m_nChkClarity = Program.m_ctrl.chkClarity(Emgu.CV.BitmapExtension.ToBitmap<Emgu.CV.Structure.Gray, byte>(grayImg), Program.m_ctrl.m_cornerPoints);
                    Program.m_ctrl.FormatLine("FindChessboardCorners()", $"chkClarity() =" + Program.m_ctrl.m_nChkClarity);

                    grayImg.Dispose();
                    // force garbage collection
                    GC.Collect();
                    #endregion

                    #endregion
                }
                else
                {
                    // ***FindChessboardCorners() Failed
                    Program.m_ctrl.FormatLine("FindChessboardCorners()", $"FindChessboardCorners() failed");
                    // A failed final search stops the pose countdown, so CheckPoseStable must
                    // start it again.
                    m_bChkPoseStable = false;
                    Program.m_ctrl.m_enErrorState = enErrorFailed.CannotFindChessPoints;

                }
                resizeMap.Dispose();
                bmp.Dispose();

            }
            catch
            {

            }
        }

        /// <summary>
        /// 每一秒畫面檢查一次(NormalCheck)錯誤項目
        /// 範圍 未完全入鏡 / 
        /// </summary>
        private void NormalCheck()
        {
            // Runs on every pass after the command step and independently of it. It searches the
            // downscaled frame into a local vector and posts Btn_IsNotFulFillBox when the board is
            // missing or the fill ratio is below 0.4. Through the overlap calculation it also
            // overwrites m_ptIntersected. Exceptions are swallowed.
            try
            {
                // 1. 取得州心 ROI 區域的圖
                System.Drawing.Bitmap bmp;
                lock (Program.m_ctrl.m_lockerBmpDwScale)
                {
                    bmp = Program.m_ctrl.m_bmpDWScale.Clone(new System.Drawing.Rectangle(0, 0, Program.m_ctrl.m_nDisplayResolutionW, Program.m_ctrl.m_nDisplayResolutionH), Program.m_ctrl.m_bmpDWScale.PixelFormat);
                };



                int nWidth = Program.m_ctrl.m_nBoxWLen;
                int nHeight = Program.m_ctrl.m_nBoxHLen;

                // 調整用 低解析度
                System.Drawing.Bitmap resizeMap = Program.m_ctrl.ResizeImage(bmp, Program.m_ctrl.m_nWDownScale, Program.m_ctrl.m_nHDownScale);

                // 2. 利用 Emgu.CV 來找特徵點，要使用 resize 之後的圖像來找
                Emgu.CV.Util.VectorOfPoint vFP = new Emgu.CV.Util.VectorOfPoint();

                bool bFound = Program.m_ctrl.FindChessboardCorners(resizeMap, ref vFP, Program.m_ctrl.m_nChessRow, Program.m_ctrl.m_nChessCol);
                if (bFound)
                {
                    //然後可以取得框的內部範圍
                    System.Drawing.Point ptRedFrame = Program.m_ctrl.CalculateRedFramePointToResizeImg(Program.m_ctrl.m_nBoxWLen, Program.m_ctrl.m_nBoxHLen);
                    double redFrame = ptRedFrame.X * ptRedFrame.Y;
                    // The red frame size is converted to the downscaled image, so both areas in
                    // this ratio use the same pixel scale.
                    double fillRatio = CheckRedFrameAndFeaturePointOverlap(vFP) / redFrame;

                    // A ratio of exactly 0.4 posts nothing, and neither does anything above it.
                    if (fillRatio < m_dOverlapAreaThreshold)
                        CsMod.ConstDef.PostMessage(m_pObs, CsMod.ConstDef.nIdMsgUserDef, (int)ConstDef.enumCell.MainButtons, (int)ConstDef.enumBtns.Btn_IsNotFulFillBox);
                    GC.Collect();
                }
                else
                {
                    // When no board is found, the same message is posted as for too little fill.
                    CsMod.ConstDef.PostMessage(m_pObs, CsMod.ConstDef.nIdMsgUserDef, (int)ConstDef.enumCell.MainButtons, (int)ConstDef.enumBtns.Btn_IsNotFulFillBox);

                }

                // The local vector, the downscaled copy and the clone are released every pass; no
                // shared field keeps them.
                vFP.Dispose();
                resizeMap.Dispose();
                bmp.Dispose();
            }
            catch
            {

            }
        }
        /// <summary>
        /// Fills three lists of box top-left positions in display pixels, each converted by
        /// CalculateRedFramePointToResizeImg, and sets m_nAryCptDivided and m_nAryCpt45DegBoxSize.
        /// m_lsBoxPt2 and m_lsBoxPt3 always receive the same points. When bWHOK is true the
        /// measured box size is used; when false, the box is first raised to a minimum size derived
        /// from the display height.
        /// </summary>
        private void setBoxPt_StartFromCenter20(bool bWHOK)
        {
            int left = 0;
            int top = 0;
            System.Drawing.Point tmpPoint;
            List<System.Drawing.Point> ptList = new List<System.Drawing.Point>(); //record upleft point of every red box
            // New lists replace the previous ones, so nothing is kept from an earlier layout.
            Program.m_ctrl.m_lsBoxPt1 = new List<System.Drawing.Point>();
            Program.m_ctrl.m_lsBoxPt2 = new List<System.Drawing.Point>();
            Program.m_ctrl.m_lsBoxPt3 = new List<System.Drawing.Point>();

            // A0 mode           
            double dPadW = Program.m_ctrl.m_nDisplayResolutionW / (Program.m_ctrl.m_nChessRow * 3);
            double dPadH = Program.m_ctrl.m_nDisplayResolutionH / (Program.m_ctrl.m_nChessCol * 3);

            if (bWHOK) //default   small
            {
                // 6, 7 and 7 equal the number of points this branch adds to m_lsBoxPt1, m_lsBoxPt2
                // and m_lsBoxPt3.
                Program.m_ctrl.m_nAryCptDivided = new int[3] { 6, 7, 7 };
                Program.m_ctrl.m_nAryCpt45DegBoxSize = new int[2] { Program.m_ctrl.m_nBoxWLen, Program.m_ctrl.m_nBoxHLen };
                //x 
                int boxWidth = Program.m_ctrl.m_nBoxWLen;
                int boxHeight = Program.m_ctrl.m_nBoxHLen;
                // Three columns (left, centred, right) and two rows (top, bottom). For a 1920×1080
                // display and an 800×600 box: x = 0, 560, 1120 and y = 0, 480.
                int[] tmpAry_W = new int[] { 0, Program.m_ctrl.m_nDisplayResolutionW / 2 - boxWidth / 2, Program.m_ctrl.m_nDisplayResolutionW - boxWidth };
                int[] tmpAry_H = new int[] { 0, Program.m_ctrl.m_nDisplayResolutionH - boxHeight };
                for (int heiIdx = 0; heiIdx < tmpAry_H.Length; heiIdx++)
                {
                    for (int widIdx = 0; widIdx < tmpAry_W.Length; widIdx++)
                    {
                        top = tmpAry_H[heiIdx];
                        // Even rows run left to right and odd rows right to left, so the path
                        // snakes: 0, 560, 1120 on top, then 1120, 560, 0 on the bottom.
                        if (heiIdx % 2 == 0)
                            left = tmpAry_W[widIdx];
                        else
                            left = tmpAry_W[tmpAry_W.Length - widIdx - 1];

                        tmpPoint = Program.m_ctrl.CalculateRedFramePointToResizeImg(left, top);
                        Program.m_ctrl.m_lsBoxPt1.Add(tmpPoint);
                    }
                }
                //add circle best way
                Program.m_ctrl.m_lsBoxPt1.Add(Program.m_ctrl.m_lsBoxPt1[0]);
                Program.m_ctrl.m_lsBoxPt1.RemoveAt(0);

                //x 
                tmpAry_W = new int[] { 0, (Program.m_ctrl.m_nDisplayResolutionW * 5 / 6 - boxWidth) < 0 ? Program.m_ctrl.m_nDisplayResolutionW - boxWidth : Program.m_ctrl.m_nDisplayResolutionW / 6, Program.m_ctrl.m_nDisplayResolutionW / 2 - boxWidth / 2,
                                                        (Program.m_ctrl.m_nDisplayResolutionW * 5 / 6 - boxWidth) < 0 ? 0: Program.m_ctrl.m_nDisplayResolutionW * 5 / 6 - boxWidth,
                                                        Program.m_ctrl.m_nDisplayResolutionW - boxWidth};

                // The five columns are 0, W/6 (or W−box when W·5/6 < box), centred, W·5/6−box (or
                // 0), and W−box. With 1920 and an 800 box: 0, 320, 560, 800, 1120; rows 0, 240,
                // 480.
                tmpAry_H = new int[] { 0, Program.m_ctrl.m_nDisplayResolutionH / 2 - boxHeight / 2, Program.m_ctrl.m_nDisplayResolutionH - boxHeight };
                // Both iterations add the same seven points, one list per iteration.
                for (int x = 0; x < 2; x++)
                {

                    int ofset = x % 2 == 0 ? boxWidth / 2 : -boxWidth / 2;
                    //row 0
                    top = tmpAry_H[1];
                    // Visiting order: centre, middle-left, top at column 1, top at column 3,
                    // middle-right, bottom at column 3, bottom at column 1.
                    left = tmpAry_W[2];
                    tmpPoint = Program.m_ctrl.CalculateRedFramePointToResizeImg(left, top);
                    if (x == 0) Program.m_ctrl.m_lsBoxPt2.Add(tmpPoint);
                    else Program.m_ctrl.m_lsBoxPt3.Add(tmpPoint);

                    top = tmpAry_H[1];
                    left = tmpAry_W[0];
                    tmpPoint = Program.m_ctrl.CalculateRedFramePointToResizeImg(left, top);
                    if (x == 0) Program.m_ctrl.m_lsBoxPt2.Add(tmpPoint);
                    else Program.m_ctrl.m_lsBoxPt3.Add(tmpPoint);

                    top = tmpAry_H[0];
                    left = tmpAry_W[1];
                    tmpPoint = Program.m_ctrl.CalculateRedFramePointToResizeImg(left, top);
                    if (x == 0) Program.m_ctrl.m_lsBoxPt2.Add(tmpPoint);
                    else Program.m_ctrl.m_lsBoxPt3.Add(tmpPoint);

                    top = tmpAry_H[0];
                    left = tmpAry_W[3];
                    tmpPoint = Program.m_ctrl.CalculateRedFramePointToResizeImg(left, top);
                    if (x == 0) Program.m_ctrl.m_lsBoxPt2.Add(tmpPoint);
                    else Program.m_ctrl.m_lsBoxPt3.Add(tmpPoint);

                    top = tmpAry_H[1];
                    left = tmpAry_W[4];
                    tmpPoint = Program.m_ctrl.CalculateRedFramePointToResizeImg(left, top);
                    if (x == 0) Program.m_ctrl.m_lsBoxPt2.Add(tmpPoint);
                    else Program.m_ctrl.m_lsBoxPt3.Add(tmpPoint);

                    top = tmpAry_H[2];
                    left = tmpAry_W[3];
                    tmpPoint = Program.m_ctrl.CalculateRedFramePointToResizeImg(left, top);
                    if (x == 0) Program.m_ctrl.m_lsBoxPt2.Add(tmpPoint);
                    else Program.m_ctrl.m_lsBoxPt3.Add(tmpPoint);

                    top = tmpAry_H[2];
                    left = tmpAry_W[1];
                    tmpPoint = Program.m_ctrl.CalculateRedFramePointToResizeImg(left, top);
                    if (x == 0) Program.m_ctrl.m_lsBoxPt2.Add(tmpPoint);
                    else Program.m_ctrl.m_lsBoxPt3.Add(tmpPoint);
                }
            }
            else //radius = ((8x8) ^ (1/2)) / 2 = 2.8
            {
                // 12, 14 and 14 equal the number of points this branch adds to the three lists.
                Program.m_ctrl.m_nAryCptDivided = new int[3] { 12, 14, 14 };

                // Minimum scale taken from the display height. For example, 1080 / (6·3.5) = 51.43
                // with 6 columns and 9 rows gives padW = 462 and padH = 308.
                dPadH = Program.m_ctrl.m_nDisplayResolutionH / (Program.m_ctrl.m_nChessCol * 3.5);
                int padW = (int)(dPadH * Program.m_ctrl.m_nChessRow);
                int padH = (int)(dPadH * Program.m_ctrl.m_nChessCol);
                //keep old data
                if (Program.m_ctrl.m_nBoxWLen < padW && Program.m_ctrl.m_nBoxHLen < padH)
                {
                    Program.m_ctrl.m_nBoxWLen = padW;
                    Program.m_ctrl.m_nBoxHLen = padH;
                }
                else
                {
                    padW = Program.m_ctrl.m_nBoxWLen;
                    padH = Program.m_ctrl.m_nBoxHLen;
                }
                //overash keep in display
                int[] tmpAry_W = new int[] { 0, Program.m_ctrl.m_nDisplayResolutionW / 2 - padW, Program.m_ctrl.m_nDisplayResolutionW / 2, Program.m_ctrl.m_nDisplayResolutionW - padW };
                // Columns 0, W/2−padW, W/2 and W−padW put two boxes side by side at the centre
                // line; rows are 0, padH and H−padH. For 1920×1080 with 462×308: x = 0, 498, 960,
                // 1458 and y = 0, 308, 772.
                int[] tmpAry_H = new int[] { 0, padH, Program.m_ctrl.m_nDisplayResolutionH - padH };

                //row 0
                top = tmpAry_H[1];
                // m_lsBoxPt1 order: the middle row from the centre leftwards, the top row left to
                // right, the right column middle then bottom, and the bottom row from the centre
                // leftwards, 12 points in all.
                left = tmpAry_W[2];
                tmpPoint = Program.m_ctrl.CalculateRedFramePointToResizeImg(left, top);
                Program.m_ctrl.m_lsBoxPt1.Add(tmpPoint);
                top = tmpAry_H[1];
                left = tmpAry_W[1];
                tmpPoint = Program.m_ctrl.CalculateRedFramePointToResizeImg(left, top);
                Program.m_ctrl.m_lsBoxPt1.Add(tmpPoint);
                top = tmpAry_H[1];
                left = tmpAry_W[0];
                tmpPoint = Program.m_ctrl.CalculateRedFramePointToResizeImg(left, top);
                Program.m_ctrl.m_lsBoxPt1.Add(tmpPoint);

                //row 1
                top = tmpAry_H[0];
                left = tmpAry_W[0];
                tmpPoint = Program.m_ctrl.CalculateRedFramePointToResizeImg(left, top);
                Program.m_ctrl.m_lsBoxPt1.Add(tmpPoint);

                top = tmpAry_H[0];
                left = tmpAry_W[1];
                tmpPoint = Program.m_ctrl.CalculateRedFramePointToResizeImg(left, top);
                Program.m_ctrl.m_lsBoxPt1.Add(tmpPoint);

                top = tmpAry_H[0];
                left = tmpAry_W[2];
                tmpPoint = Program.m_ctrl.CalculateRedFramePointToResizeImg(left, top);
                Program.m_ctrl.m_lsBoxPt1.Add(tmpPoint);

                top = tmpAry_H[0];
                left = tmpAry_W[3];
                tmpPoint = Program.m_ctrl.CalculateRedFramePointToResizeImg(left, top);
                Program.m_ctrl.m_lsBoxPt1.Add(tmpPoint);

                //row 2
                top = tmpAry_H[1];
                left = tmpAry_W[3];
                tmpPoint = Program.m_ctrl.CalculateRedFramePointToResizeImg(left, top);
                Program.m_ctrl.m_lsBoxPt1.Add(tmpPoint);

                top = tmpAry_H[2];
                left = tmpAry_W[3];
                tmpPoint = Program.m_ctrl.CalculateRedFramePointToResizeImg(left, top);
                Program.m_ctrl.m_lsBoxPt1.Add(tmpPoint);

                //row 3
                top = tmpAry_H[2];
                left = tmpAry_W[2];
                tmpPoint = Program.m_ctrl.CalculateRedFramePointToResizeImg(left, top);
                Program.m_ctrl.m_lsBoxPt1.Add(tmpPoint);

                top = tmpAry_H[2];
                left = tmpAry_W[1];
                tmpPoint = Program.m_ctrl.CalculateRedFramePointToResizeImg(left, top);
                Program.m_ctrl.m_lsBoxPt1.Add(tmpPoint);

                top = tmpAry_H[2];
                left = tmpAry_W[0];
                tmpPoint = Program.m_ctrl.CalculateRedFramePointToResizeImg(left, top);
                Program.m_ctrl.m_lsBoxPt1.Add(tmpPoint);

                //for m_ctrl.m_nAryCpt45DegBoxSize
                int padWSmall = Program.m_ctrl.m_nDisplayResolutionH / ((int)(Program.m_ctrl.m_nChessCol * 4.0));
                // Smaller scale for m_nAryCpt45DegBoxSize, using integer division: for example
                // 1080 / (int)(6·4) = 45, giving 405×270 for 9×6. Here the measured size wins if
                // either dimension is larger.
                padW = Program.m_ctrl.m_nChessRow * padWSmall;
                padH = Program.m_ctrl.m_nChessCol * padWSmall;
                if (Program.m_ctrl.m_nBoxWLen > padW || Program.m_ctrl.m_nBoxHLen > padH)
                {
                    padW = Program.m_ctrl.m_nBoxWLen;
                    padH = Program.m_ctrl.m_nBoxHLen;
                }
                Program.m_ctrl.m_nAryCpt45DegBoxSize = new int[2] { padW, padH };
                // Columns centred on W/4, W/2 and 3W/4 plus both edges; rows at 0, H/4, H/2 and
                // H−padH. For 1920×1080 with 405×270: x = 0, 278, 758, 1238, 1515 and y = 0, 270,
                // 540, 810.
                tmpAry_W = new int[] { 0, Program.m_ctrl.m_nDisplayResolutionW / 4 - padW / 2, Program.m_ctrl.m_nDisplayResolutionW / 2 - padW / 2, Program.m_ctrl.m_nDisplayResolutionW * 3 / 4 - padW / 2, Program.m_ctrl.m_nDisplayResolutionW - padW };
                tmpAry_H = new int[] { 0, Program.m_ctrl.m_nDisplayResolutionH / 4, Program.m_ctrl.m_nDisplayResolutionH / 2, Program.m_ctrl.m_nDisplayResolutionH - padH };

                // Each of the two iterations adds the same fourteen points, first to m_lsBoxPt2
                // and then to m_lsBoxPt3.
                for (int x = 0; x < 2; x++)
                {

                    //row 0
                    top = tmpAry_H[1];
                    left = tmpAry_W[2];
                    tmpPoint = Program.m_ctrl.CalculateRedFramePointToResizeImg(left, top);
                    if (x == 0) Program.m_ctrl.m_lsBoxPt2.Add(tmpPoint);
                    else Program.m_ctrl.m_lsBoxPt3.Add(tmpPoint);

                    top = tmpAry_H[1];
                    left = tmpAry_W[1];
                    tmpPoint = Program.m_ctrl.CalculateRedFramePointToResizeImg(left, top);
                    if (x == 0) Program.m_ctrl.m_lsBoxPt2.Add(tmpPoint);
                    else Program.m_ctrl.m_lsBoxPt3.Add(tmpPoint);

                    top = tmpAry_H[1];
                    left = tmpAry_W[0];
                    tmpPoint = Program.m_ctrl.CalculateRedFramePointToResizeImg(left, top);
                    if (x == 0) Program.m_ctrl.m_lsBoxPt2.Add(tmpPoint);
                    else Program.m_ctrl.m_lsBoxPt3.Add(tmpPoint);

                    //row 1
                    top = tmpAry_H[0];
                    left = tmpAry_W[1];
                    tmpPoint = Program.m_ctrl.CalculateRedFramePointToResizeImg(left, top);
                    if (x == 0) Program.m_ctrl.m_lsBoxPt2.Add(tmpPoint);
                    else Program.m_ctrl.m_lsBoxPt3.Add(tmpPoint);

                    top = tmpAry_H[0];
                    left = tmpAry_W[3];
                    tmpPoint = Program.m_ctrl.CalculateRedFramePointToResizeImg(left, top);
                    if (x == 0) Program.m_ctrl.m_lsBoxPt2.Add(tmpPoint);
                    else Program.m_ctrl.m_lsBoxPt3.Add(tmpPoint);

                    //row 2
                    top = tmpAry_H[1];
                    left = tmpAry_W[3];
                    tmpPoint = Program.m_ctrl.CalculateRedFramePointToResizeImg(left, top);
                    if (x == 0) Program.m_ctrl.m_lsBoxPt2.Add(tmpPoint);
                    else Program.m_ctrl.m_lsBoxPt3.Add(tmpPoint);

                    top = tmpAry_H[1];
                    left = tmpAry_W[4];
                    tmpPoint = Program.m_ctrl.CalculateRedFramePointToResizeImg(left, top);
                    if (x == 0) Program.m_ctrl.m_lsBoxPt2.Add(tmpPoint);
                    else Program.m_ctrl.m_lsBoxPt3.Add(tmpPoint);

                    //row 3
                    top = tmpAry_H[2];
                    left = tmpAry_W[4];
                    tmpPoint = Program.m_ctrl.CalculateRedFramePointToResizeImg(left, top);
                    if (x == 0) Program.m_ctrl.m_lsBoxPt2.Add(tmpPoint);
                    else Program.m_ctrl.m_lsBoxPt3.Add(tmpPoint);

                    top = tmpAry_H[3];
                    left = tmpAry_W[3];
                    tmpPoint = Program.m_ctrl.CalculateRedFramePointToResizeImg(left, top);
                    if (x == 0) Program.m_ctrl.m_lsBoxPt2.Add(tmpPoint);
                    else Program.m_ctrl.m_lsBoxPt3.Add(tmpPoint);

                    top = tmpAry_H[2];
                    left = tmpAry_W[3];
                    tmpPoint = Program.m_ctrl.CalculateRedFramePointToResizeImg(left, top);
                    if (x == 0) Program.m_ctrl.m_lsBoxPt2.Add(tmpPoint);
                    else Program.m_ctrl.m_lsBoxPt3.Add(tmpPoint);

                    //row 3
                    top = tmpAry_H[2];
                    left = tmpAry_W[2];
                    tmpPoint = Program.m_ctrl.CalculateRedFramePointToResizeImg(left, top);
                    if (x == 0) Program.m_ctrl.m_lsBoxPt2.Add(tmpPoint);
                    else Program.m_ctrl.m_lsBoxPt3.Add(tmpPoint);

                    top = tmpAry_H[2];
                    left = tmpAry_W[1];
                    tmpPoint = Program.m_ctrl.CalculateRedFramePointToResizeImg(left, top);
                    if (x == 0) Program.m_ctrl.m_lsBoxPt2.Add(tmpPoint);
                    else Program.m_ctrl.m_lsBoxPt3.Add(tmpPoint);

                    top = tmpAry_H[2];
                    left = tmpAry_W[0];
                    tmpPoint = Program.m_ctrl.CalculateRedFramePointToResizeImg(left, top);
                    if (x == 0) Program.m_ctrl.m_lsBoxPt2.Add(tmpPoint);
                    else Program.m_ctrl.m_lsBoxPt3.Add(tmpPoint);

                    //row 3
                    top = tmpAry_H[3];
                    left = tmpAry_W[1];
                    tmpPoint = Program.m_ctrl.CalculateRedFramePointToResizeImg(left, top);
                    if (x == 0) Program.m_ctrl.m_lsBoxPt2.Add(tmpPoint);
                    else Program.m_ctrl.m_lsBoxPt3.Add(tmpPoint);
                }
            }
        }

        /// <summary>
        /// The constructor does not start the thread; this call does.
        /// </summary>
        public void start()
        {
            m_thread.Start();
        }

        /// <summary>
        /// Stores the window handle that every PostMessage in this class targets. A second call is
        /// ignored until delOps clears the handle.
        /// </summary>
        public void addOps(IntPtr ptr)
        {
            if (m_pObs != IntPtr.Zero) return;
            m_pObs = ptr;
        }

        /// <summary>
        /// After this, messages are posted with a zero handle until addOps registers a new one.
        /// </summary>
        public void delOps()
        {
            if (m_pObs == IntPtr.Zero) return;
            m_pObs = IntPtr.Zero;
        }

        /// <summary>
        /// Puts nKey in the high 16 bits and adds nVal below it. For example, nKey 3 and nVal 5
        /// give 3·65536 + 5 = 196613. nVal is added without a mask, so values outside 0–65535
        /// change the key bits. nData is passed through unchanged.
        /// </summary>
        public void ShowMsg(int nKey, int nVal, int nData)
        {
            int x = 0, y = 0;
            nKey <<= 16;
            nKey += nVal;
            x = nKey;
            y = nData;
            CsMod.ConstDef.PostMessage(m_pObs, CsMod.ConstDef.nIdMsgShowMsgAbort, x, y);

        }
    }
}
