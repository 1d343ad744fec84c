/*
 * Runs a chessboard image-capture session as a step machine. The CsThread base polls run(), which
 * executes one step per call, and the current step is kept in m_dic[KEY_STEP]. Most steps send a
 * command number through Program.m_ctrl.cmdThreadFindChessboardCorners and then read flags on
 * Program.m_ctrl, so a result may only show up on a later pass. Progress goes to a single observer
 * window as message 29 with a code, posted by ConstDef.PostMessage. For each box position the flow
 * checks distance, draws the target box, waits for a stable pose, finds corners, checks box
 * coverage and clarity, and saves. shiftBox then moves to the next position or phase until
 * calibration and shutdown.
 */
namespace VPTool
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using CsMod;
    using System.Drawing.Imaging;

    /// <summary>
    /// Per-session progress lives in this class's own fields. The values the steps exchange with
    /// the corner finder and the display (result flags, current box position, phase, error state)
    /// sit on Program.m_ctrl.
    /// </summary>
    public class CptChessBoardThread : CsMod.CsThread
    {
        // value of KEY_IDLE: NOP runs the steps (15 pauses them)
        public enum enSwitchItems { CaptureChessBoard = ConstDef.EnumCmd.NOP }
        // first value of KEY_STEP: step 0, CmdStrt
        public enum enSetItems { UpdateStateIcon = 0 }

        /// <summary>
        /// CmdStrt copies this and m_nStartY into the current box position; nothing in this class
        /// assigns them, so they stay 0.
        /// </summary>
        private int m_nStartX = 0;
        private int m_nStartY = 0;
        public int m_pbWidth = 0;
        public int m_pbHeight = 0;
        /// <summary>
        /// Chooses which box list (m_lsBoxPt1, 2 or 3) shiftBox reads positions from. It starts at
        /// 1, is copied into m_nCurStep by FocalLens and ChkDistance, and grows by one each time
        /// all positions of a phase are used.
        /// </summary>
        private int m_nCurDistance = 1;
        /// <summary>
        /// Index of the last box position whose image was saved; GetPoseAndSave skips saving while
        /// it equals m_nSwitch. -2 cannot match the starting m_nSwitch of -1.
        /// </summary>
        int m_nSaveIdx = -2;
        /// <summary>
        /// Set by shiftBox once m_nSwitch has reached the position count of the current phase, and
        /// cleared when the phase advances.
        /// </summary>
        private bool m_bFoundAll = false;
        /// <summary>
        /// Becomes true the first time ChkDistance passes and is not reset in this class, so from
        /// then on ShowPic no longer sends the flow back to step 3.
        /// </summary>
        private bool m_bChkDistance = false;
        /// <summary>
        /// True while checkPoseStable_KF keeps reporting stable on successive passes; m_dtChkStable
        /// marks when that run began.
        /// </summary>
        private bool m_bChkPoseStable = false;
        private bool m_bNeedPose = false;
        /// <summary>
        /// True when the next DrawRedBox should go through PreCheckBox (step 5); a passing
        /// pre-check clears it and shiftBox restores it for each new box.
        /// </summary>
        private bool m_bPreChkBoxStep = true;
        /// <summary>
        /// Result of the last getPoseAndSave; ShowPic moves to the next box only when it is true,
        /// then clears it.
        /// </summary>
        private bool m_bSaveSuccess = false;
        private DateTime m_dtChkStable;//2020/12/25 for checking board pose is stable
        private DateTime m_dtStartIdle;
        private DateTime m_dtShowPicFreq;
        /// <summary>
        /// Seconds checkPoseStable_KF must keep reporting stable in CheckPoseStable before the flow
        /// moves to corner search.
        /// </summary>
        private double m_dCptTime = 3; //wait_sec for capturing

        /// <summary>
        /// Set when a box enters the stability check and on each move to step 7; CheckPoseStable
        /// raises Unstable once more than 2 s have passed since it.
        /// </summary>
        private DateTime m_dtStartChkStable;//for check time out
        private string m_sTAG = "CptChessBoardThread";
        /// <summary>
        /// Last error state ShowErrorHint posted a hint for, so the same state is not posted twice
        /// in a row.
        /// </summary>
        private enErrorFailed m_enLastFailed = enErrorFailed.None;
        private System.Windows.Forms.Control m_ptrParentForm;
        DateTime m_dtShowErrorHint;
        DateTime m_dtFqInitErrorHint;
        DateTime m_dtChkPoseUKF;
        private DlgCalibration m_dlgCalib;

        /// <summary>
        /// nW and nH are only stored in public fields. bNeedPose decides whether the last phase
        /// goes to Calibration (step 13) or straight to endProc (step 14), and whether the image is
        /// still saved when getPoseAndSave fails.
        /// </summary>
        public CptChessBoardThread(int nW, int nH, bool bNeedPose, System.Windows.Forms.Control formParent)
        {
            this.m_pbWidth = nW;
            this.m_pbHeight = nH;
            this.m_bNeedPose = bNeedPose;
            this.m_dtStartIdle = DateTime.Now;
            this.m_dtShowPicFreq = DateTime.Now;
            this.m_dtShowErrorHint = DateTime.Now;
            this.m_dtFqInitErrorHint = DateTime.Now;
            this.m_dtChkPoseUKF = DateTime.Now;
            Program.m_ctrl.m_enErrorState = enErrorFailed.None;
            // -1 makes FocalLens send the first pass to ChkDistance (step 3) rather than into
            // shiftBox.
            Program.m_ctrl.m_nCurStep = -1;
            m_ptrParentForm = formParent;
            Program.m_ctrl.m_bChkImgQuality = false;
            // DetectFrame replaces the None set above as the starting error state, so
            // ShowErrorHint posts a hint once 1.5 s have passed since construction.
            Program.m_ctrl.m_enErrorState = enErrorFailed.DetectFrame;
        } // function end

        public override void run()
        {
            // KEY_IDLE 15 pauses the step machine. m_dtStartIdle is refreshed on every active
            // pass, so the 0.9 s counts from when the pause began. After that KEY_IDLE becomes 14
            // and steps resume.
            if (this.m_dic[this.KEY_IDLE] == 15)
            {
                if ((DateTime.Now - this.m_dtStartIdle).TotalSeconds > 0.9)
                {
                    this.m_dic[this.KEY_IDLE] = 14;
                } // if end
                System.Threading.Thread.Sleep(5);
            }
            else
            {
                this.m_dtStartIdle = DateTime.Now;
                try
                {
                    // Steps mostly follow flow order. Step 10 (ShowPic) is where failures return,
                    // and step 11 saves. Step 15, set by endProc, matches no case, so after
                    // shutdown each pass only runs ShowErrorHint.
                    switch (this.m_dic[this.KEY_STEP])
                    {
                        case 0:
                            CmdStrt();
                            break;
                        case 1:
                            ChkImgQuality();
                            break;
                        case 2:// Chk Focal Length and ChkImgClarity()
                            FocalLens();
                            break;
                        case 3:// Get Movable Distance
                            ChkDistance();
                            break;
                        case 4:
                            DrawRedBox();
                            break;
                        case 5: //for cut frame which can't find any chess points
                            PreCheckBox();
                            break;
                        case 6:
                            CheckPoseStable();
                            break;
                        case 7:
                            FindChessboardCorners();
                            break;
                        case 8:
                            IsFullfillBox();
                            break;
                        case 9:
                            ChkClarity();
                            break;
                        case 11:
                            GetPoseAndSave();
                            break;
                        case 10:
                            ShowPic();
                            break;
                        case 12:
                            shiftBox();
                            break;
                        case 13:
                            Calibration();
                            break;
                        case 14:
                            endProc();
                            break;
                    } // switch end
                    // Runs after every step, including steps that only waited, so hints follow the
                    // error state even while a step repeats.
                    ShowErrorHint();
                } // try end
                catch (Exception exp)
                {
                    // The exception is logged with its step number and the step is left as it was,
                    // so the same step runs again on the next pass.
                    int n = this.m_dic[this.KEY_STEP];
                    string s = n.ToString() + " = " + exp.StackTrace + "::" + exp.ToString();
                    Program.m_ctrl.FormatLine(m_sTAG, s);
                } // catch end
            } // else
        } // function end

        void CmdStrt()
        {
            Program.m_ctrl.m_nNowX = m_nStartX;
            Program.m_ctrl.m_nNowY = m_nStartY;
            // -1 means no box position is chosen yet; the first increment in shiftBox makes it 0,
            // the first entry of the box list.
            Program.m_ctrl.m_nSwitch = -1;
            this.m_dic[this.KEY_STEP] = 1;
            if ((DateTime.Now - m_dtFqInitErrorHint).TotalSeconds > 5)
            {
                m_dtFqInitErrorHint = DateTime.Now;
            } // if end
        } // function end

        void ChkImgQuality()
        {
            // Code 1 is posted at most every 50 ms while this step repeats. Command 1 is sent on
            // every pass until m_bChkImgQuality comes back true.
            if ((DateTime.Now - m_dtShowPicFreq).TotalMilliseconds > 50)
            {
                ConstDef.PostMessage(this.m_pObs, ConstDef.nIdMsgUserDef, 29, 1);
                m_dtShowPicFreq = DateTime.Now;
            } // if end
            Program.m_ctrl.cmdThreadFindChessboardCorners(1);
            if (Program.m_ctrl.m_bChkImgQuality)
            {
                this.m_dic[this.KEY_STEP] = 2;
                // Command 15 is also sent when ChkClarity passes and when ShowPic moves to a new
                // box.
                Program.m_ctrl.cmdThreadFindChessboardCorners(15);
            }
        } // function end

        void FocalLens()
        {
            ConstDef.PostMessage(this.m_pObs, ConstDef.nIdMsgUserDef, 29, 2);
            // m_nCurStep is -1 only before the first distance check; 2 and 3 are the phases
            // shiftBox sets before sending the flow back here.
            if (Program.m_ctrl.m_nCurStep == -1)
            {
                this.m_dic[this.KEY_STEP] = 3;
            }
            else if (Program.m_ctrl.m_nCurStep == 2 || Program.m_ctrl.m_nCurStep == 3)
            {
                Program.m_ctrl.m_nSwitch = -1;
                // Pauses the step machine, which run resumes after 0.9 s, and clears the rotate
                // hint, so shiftBox at step 12 waits until m_bShowRotateHint is true again.
                this.m_dic[this.KEY_IDLE] = 15;
                Program.m_ctrl.m_bShowRotateHint = false;
                ConstDef.PostMessage(this.m_pObs, ConstDef.nIdMsgUserDef, 29, 16);
                m_bFoundAll = false;
                // shiftBox raises m_nCurDistance and m_nCurStep together. Example: finishing phase
                // 1 makes both 2, so m_nCurStep keeps its value here as the flow hands over to
                // step 12.
                Program.m_ctrl.m_nCurStep = m_nCurDistance;
                m_dic[KEY_STEP] = 12;
            } // else if end
        } // function end

        void ChkDistance()
        {
            ConstDef.PostMessage(this.m_pObs, ConstDef.nIdMsgUserDef, 29, 21); //send Msg show white box
            // Command 3 requests the distance check. A null m_bmpDWScale returns with the step
            // still at 3, so the check is sent again on the next pass.
            Program.m_ctrl.cmdThreadFindChessboardCorners(3);
            m_bFoundAll = false;
            if (Program.m_ctrl.m_bmpDWScale == null) return;

            if (Program.m_ctrl.m_bChkDistance) // ok
            {
                ConstDef.PostMessage(this.m_pObs, ConstDef.nIdMsgUserDef, 29, 3); //send Msg hide white box
                ConstDef.PostMessage(this.m_pObs, ConstDef.nIdMsgUserDef, 29, 19); //rm track

                // The first success sets the phase to m_nCurDistance (1) and hands over to
                // shiftBox, which picks the first box position. On failure ShowPic throttles and
                // sends the flow back here.
                Program.m_ctrl.m_nCurStep = m_nCurDistance;                
                m_dic[this.KEY_STEP] = 12;
                m_bChkDistance = true;
            }
            else
            {
                ConstDef.PostMessage(this.m_pObs, ConstDef.nIdMsgUserDef, 29, 3);
                m_dic[KEY_STEP] = 10;
            }
        } // function end

        void DrawRedBox()
        {
            if (Program.m_ctrl.m_bmpDWScale == null) return;
            // With KEY_IDLE at 15, run holds off the next step (5 or 6) for 0.9 s after code 4 is
            // posted.
            m_dic[this.KEY_IDLE] = 15;//avoid to shift box
            ConstDef.PostMessage(this.m_pObs, ConstDef.nIdMsgUserDef, 29, 4);
            // Only the first visit for a box goes through PreCheckBox. After it passes, the loop
            // 6→10→4 leads straight back to CheckPoseStable.
            if (m_bPreChkBoxStep) m_dic[this.KEY_STEP] = 5;
            else m_dic[this.KEY_STEP] = 6;
        } // function end

        void PreCheckBox()
        {
            Program.m_ctrl.cmdThreadFindChessboardCorners(5);
            // shiftBox clears m_bPreChkBox for each box, so a pass left from the previous box is
            // not read here. On failure the flow goes through ShowPic and DrawRedBox and tries the
            // pre-check again.
            if (Program.m_ctrl.m_bPreChkBox)
            {
                m_bPreChkBoxStep = false;
                m_dic[this.KEY_STEP] = 6;
                m_dtStartChkStable = DateTime.Now;
            }
            else
            {
                Program.m_ctrl.FormatLine(m_sTAG, "PreFindChessboardCorners() failed");
                m_dic[this.KEY_STEP] = 10;
                ConstDef.PostMessage(this.m_pObs, ConstDef.nIdMsgUserDef, 29, 23);
                System.Console.WriteLine("PreCheckBox fail");
            } // else end
        } // function end

        void CheckPoseStable()
        {
            // m_bChkPicStable is only cleared in this class. When it is found true, the flow goes
            // to corner search at once and skips the checkPoseStable_KF timing below.
            if (Program.m_ctrl.m_bChkPicStable)
            {
                Program.m_ctrl.cmdThreadFindChessboardCorners(7);
                Program.m_ctrl.FormatLine(m_sTAG, "(fp) Pass 2 sec:" + DateTime.Now.ToString("mmss"));
                ConstDef.PostMessage(this.m_pObs, ConstDef.nIdMsgUserDef, 29, 19);
                m_dic[this.KEY_STEP] = 7;
                m_dtStartChkStable = DateTime.Now;
            } // if end
            else
            {
                Program.m_ctrl.cmdThreadFindChessboardCorners(6);
                // Stability must hold across passes: the first true starts m_dtChkStable, and each
                // pass still under m_dCptTime loops through ShowPic and DrawRedBox back here.
                // Example: true at 0 s, 1.4 s and 3.1 s reaches step 7 on the 3.1 s pass. A single
                // false in between restarts the count.
                if (Program.m_ctrl.checkPoseStable_KF())
                {
                    if (!m_bChkPoseStable)
                    {
                        m_dtChkStable = DateTime.Now;
                        m_bChkPoseStable = true;
                    } // if end

                    if ((DateTime.Now - m_dtChkStable).TotalSeconds >= m_dCptTime)
                    {
                        Program.m_ctrl.FormatLine(m_sTAG, "Pass 3 sec:" + DateTime.Now.ToString("mmss"));
                        ConstDef.PostMessage(this.m_pObs, ConstDef.nIdMsgUserDef, 29, 19);
                        m_dic[this.KEY_STEP] = 7;
                        m_bChkPoseStable = false;
                        m_dtStartChkStable = DateTime.Now;
                    }
                    else
                    {
                        m_dic[this.KEY_STEP] = 10;
                        ConstDef.PostMessage(this.m_pObs, ConstDef.nIdMsgUserDef, 29, 23);
                    } // else end
                } // if end
                else
                {
                    m_dtChkStable = DateTime.Now;
                    m_dic[this.KEY_STEP] = 10;
                    // m_bChkPicStable is read a second time after command 6 has been sent, so a
                    // flag that is true by now still sends the flow to step 7 on this pass.
                    if (Program.m_ctrl.m_bChkPicStable)
                    {
                        Program.m_ctrl.cmdThreadFindChessboardCorners(7);
                        Program.m_ctrl.FormatLine(m_sTAG, "(fp) Pass 2 sec:" + DateTime.Now.ToString("mmss"));
                        ConstDef.PostMessage(this.m_pObs, ConstDef.nIdMsgUserDef, 29, 19);
                        m_dic[this.KEY_STEP] = 7;
                        m_dtStartChkStable = DateTime.Now;
                    }
                    else
                    {
                        m_bChkPoseStable = false;
                    } // else end
                } // else end

                // Going past 2 s only sets the Unstable error state for ShowErrorHint; the step
                // chosen above is kept.
                if ((DateTime.Now - m_dtStartChkStable).TotalSeconds > 2)
                {
                    Program.m_ctrl.m_enErrorState = enErrorFailed.Unstable;
                } // if end
            } // else
        } // function end

        void FindChessboardCorners()
        {
            Program.m_ctrl.cmdThreadFindChessboardCorners(7);
            Program.m_ctrl.FormatLine(m_sTAG, "cmdThreadFindChessboardCorners: FindChessboardCorners");
            // Clearing m_bChkPicStable means a later return to step 6 has to find it true again
            // before skipping the stability timing.
            Program.m_ctrl.m_bChkPicStable = false;

            if (Program.m_ctrl.m_bFoundChessPoint)
            {
                m_dic[this.KEY_STEP] = 8;
                Program.m_ctrl.FormatLine(m_sTAG, "Program.m_ctrl.FindChessboardCorners is true");
            } // if end
            else
            {
                Program.m_ctrl.FormatLine(m_sTAG, "Program.m_ctrl.FindChessboardCorners is false");
                m_bChkPoseStable = false;
                m_dic[this.KEY_STEP] = 10;
            } // else end
        } // function end

        void IsFullfillBox()
        {
            // m_bIsFullfillBox is not requested here. It is read as it stands after command 7 and
            // is cleared for each box in shiftBox.
            if (Program.m_ctrl.m_bIsFullfillBox)
            {
                m_dic[this.KEY_STEP] = 9;
                ConstDef.PostMessage(this.m_pObs, ConstDef.nIdMsgUserDef, 29, 24);
            } // if end
            else
            {
                Program.m_ctrl.FormatLine(m_sTAG, "Program.m_ctrl.m_bIsFullfillBox is false");
                m_dic[this.KEY_STEP] = 10;
                ConstDef.PostMessage(this.m_pObs, ConstDef.nIdMsgUserDef, 29, 23);
            } // else end
        } // function end

        void ChkClarity()
        {
            // On failure the clarity code is cast straight to enErrorFailed and shown as the error
            // state; shiftBox sets it to -1 before each box.
            if (Program.m_ctrl.m_nChkClarity == (int)enErrorFailed.None)
            {
                Program.m_ctrl.cmdThreadFindChessboardCorners(15);
                m_dic[this.KEY_STEP] = 11;
                ConstDef.PostMessage(this.m_pObs, ConstDef.nIdMsgUserDef, 29, 24);
            } // if end
            else
            {
                Program.m_ctrl.FormatLine(m_sTAG, "Program.m_ctrl.m_nChkClarity != (int)enErrorFailed.None");
                Program.m_ctrl.m_enErrorState = (enErrorFailed)Program.m_ctrl.m_nChkClarity;
                m_bChkPoseStable = false;
                Program.m_ctrl.m_bFoundChessPoint = false;
                m_dic[this.KEY_STEP] = 10;
            } // else end
        } // function end

        void GetPoseAndSave()//20201225 for Update KF
        {
            //Get Rod and save to jpg
            if (m_nSaveIdx != Program.m_ctrl.m_nSwitch && Program.m_ctrl.m_bResetImgThread)
            {
                ConstDef.PostMessage(this.m_pObs, ConstDef.nIdMsgUserDef, 29, 19);
                // The name is phase and position. Example: m_nCurStep 2 and m_nSwitch 3 give
                // m_sSavePath + "\2_3.jpg".
                System.String sSavePath = Program.m_ctrl.m_sSavePath + "\\" +
                    Program.m_ctrl.m_nCurStep.ToString() + "_" +
                    Program.m_ctrl.m_nSwitch.ToString() + ".jpg";
                m_bSaveSuccess = Program.m_ctrl.getPoseAndSave(Program.m_ctrl.m_nCurStep, Program.m_ctrl.m_nSwitch, sSavePath);
                // When no pose is needed the image is saved even if getPoseAndSave failed.
                // m_bSaveSuccess stays false in that case, so ShowPic does not advance the box.
                if (m_bSaveSuccess || !m_bNeedPose)
                {
                    Program.m_ctrl.m_enErrorState = enErrorFailed.None;
                    // With an empty buffer list the preview bitmap is saved; otherwise the first
                    // buffer is converted from YUV. It is written through a stream: GDI+ takes a
                    // file name as it is, and under Mono the path's backslashes stay in the name.
                    // PNG is what Save(path) writes for a frame made in memory.
                    using (System.IO.FileStream fs = System.IO.File.Create(sSavePath))
                    {
                        if (Program.m_ctrl.m_lsAJAImageBuffer.Count == 0)
                            Program.m_ctrl.m_bmpSave.Save(fs, ImageFormat.Png);
                        else
                            WriteBMPFileFrom8BitYUV().Save(fs, ImageFormat.Png);
                    }
                    System.Threading.Thread.Sleep(10);
                    ConstDef.PostMessage(this.m_pObs, ConstDef.nIdMsgUserDef, 29, 19);
                    Program.m_ctrl.m_ptIntersected = null;
                    System.Console.WriteLine("Save OK and m_ptIntersected = null");
                } // if end
                else
                {
                    Program.m_ctrl.FormatLine(m_sTAG, "GetPoseAndSave() failed");
                    ConstDef.PostMessage(this.m_pObs, ConstDef.nIdMsgUserDef, 29, 20);
                    Program.m_ctrl.m_enErrorState = enErrorFailed.SaveFailed;
                    m_bChkPoseStable = false;
                } // else end                
            } // if end
            // Every outcome returns to ShowPic. It moves to the next box only when m_bSaveSuccess
            // is true; otherwise it redraws the box through step 4.
            m_dic[this.KEY_STEP] = 10;
        } // function end

        void ShowPic()
        {
            // Returns until 50 ms have passed since the last refresh. The step is unchanged, so
            // run keeps calling ShowPic until then.
            if ((DateTime.Now - m_dtShowPicFreq).TotalMilliseconds < 50
                || Program.m_ctrl.m_bDrawing && (DateTime.Now - m_dtShowPicFreq).TotalMilliseconds < 50) return;

            m_dtShowPicFreq = DateTime.Now;
            // Until the distance check has passed once, every arrival here goes back to
            // ChkDistance.
            if (!m_bChkDistance)
            {
                m_dic[this.KEY_STEP] = 3;
            }
            else
            {
                ConstDef.PostMessage(this.m_pObs, ConstDef.nIdMsgUserDef, 29, 10);                

                // After a save the saved index is recorded, the machine is paused and step 12 is
                // set, so shiftBox picks the next position once the pause ends.
                if (m_bSaveSuccess)
                {
                    Program.m_ctrl.m_bFoundChessPoint = false;                    
                    m_bSaveSuccess = false;
                    m_nSaveIdx = Program.m_ctrl.m_nSwitch;
                    m_dic[this.KEY_STEP] = 12;

                    Program.m_ctrl.cmdThreadFindChessboardCorners(15);
                    m_dic[this.KEY_IDLE] = 15;
                    ConstDef.PostMessage(this.m_pObs, ConstDef.nIdMsgUserDef, 29, 4);

                    // Busy-waits, without sleeping, at most 0.1 s for m_bDrawing to clear before
                    // the second refresh (code 10) is posted.
                    DateTime dtStart = DateTime.Now;
                    while (Program.m_ctrl.m_bDrawing)
                    {
                        if ((DateTime.Now - dtStart).TotalSeconds > 0.1) //02/11/20 fine tuned
                        {
                            break;
                        } // if end
                    } // while end
                    Program.m_ctrl.FormatLine("ShowPic", "Spend time:" + (DateTime.Now - dtStart).TotalSeconds.ToString() + " Sec");

                    ConstDef.PostMessage(this.m_pObs, ConstDef.nIdMsgUserDef, 29, 10);
                    m_dtShowPicFreq = DateTime.Now;
                    // GetPoseAndSave does nothing until m_bResetImgThread is true again.
                    Program.m_ctrl.m_bResetImgThread = false;
                } // if end
                else
                {
                    if((int)Program.m_ctrl.m_enErrorState != (int)enErrorFailed.None)
                        ConstDef.PostMessage(this.m_pObs, ConstDef.nIdMsgUserDef, 29, 20);
                    // Nothing has been saved yet. Code 20 is posted if an error is set, and the
                    // box is redrawn and checked again through DrawRedBox.
                    m_dic[this.KEY_STEP] = 4;
                } // else
            } // else
        } // function end

        void ShowErrorHint()
        {
            // A hint is posted (17, or 0 while at step 1) when the error state is not None,
            // differs from the last one shown, and 1.5 s have passed since the last hint. It is
            // also posted at once when the tracker status changed. Example: DetectFrame shown at 0
            // s and Unstable set at 0.8 s makes Unstable show on the first pass after 1.5 s.
            if (((int)Program.m_ctrl.m_enErrorState != (int)enErrorFailed.None
                && m_enLastFailed != Program.m_ctrl.m_enErrorState
                && (DateTime.Now - m_dtShowErrorHint).TotalSeconds > 1.5) || Program.m_ctrl.m_bTrackerStatusChanged)
            {
                m_enLastFailed = Program.m_ctrl.m_enErrorState;
                if (m_dic[this.KEY_STEP] != 1)
                    ConstDef.PostMessage(this.m_pObs, ConstDef.nIdMsgUserDef, 29, 17);
                else
                    ConstDef.PostMessage(this.m_pObs, ConstDef.nIdMsgUserDef, 29, 0);
                Program.m_ctrl.m_bTrackerStatusChanged = false;
                m_dtShowErrorHint = DateTime.Now;
            } // if end
            else if ((int)Program.m_ctrl.m_enErrorState == (int)enErrorFailed.None && (int)m_enLastFailed != (int)enErrorFailed.None
                && (DateTime.Now - m_dtShowErrorHint).TotalSeconds > 1)
            {
                m_enLastFailed = Program.m_ctrl.m_enErrorState;
                ConstDef.PostMessage(this.m_pObs, ConstDef.nIdMsgUserDef, 29, 18);
            } // else if end
        } //function end

        private void shiftBox()
        {
            // Stays at step 12 until m_bShowRotateHint is true; FocalLens clears it at each phase
            // change.
            if (!Program.m_ctrl.m_bShowRotateHint) return;
            // m_nAryCptDivided holds the position count of each phase, indexed by m_nCurStep - 1.
            // The increment below stops at the count without setting step 4, so the step stays at
            // 12 and this test then sees equality. Example: with a count of 6, m_nSwitch goes from
            // 5 to 6 on one pass, and the next pass marks all found and raises m_nCurDistance.
            if (Program.m_ctrl.m_nSwitch == Program.m_ctrl.m_nAryCptDivided[Program.m_ctrl.m_nCurStep - 1])
            {
                m_bFoundAll = true;
                ++m_nCurDistance;
            } // if end
            if (m_bFoundAll)
            {
                // Phase changes from 0 to 3 reset m_nSwitch to -1 and return to FocalLens (step
                // 2). Going from 1 to 2 also takes the box size from m_nAryCpt45DegBoxSize. After
                // phase 3 the flow ends with Calibration or endProc, depending on m_bNeedPose.
                switch (Program.m_ctrl.m_nCurStep)
                {
                    case 0:
                        Program.m_ctrl.m_nCurStep = 1;
                        m_bFoundAll = false;
                        Program.m_ctrl.m_nSwitch = -1;
                        m_dic[this.KEY_STEP] = 2;
                        break;
                    case 1:
                        Program.m_ctrl.m_nCurStep = 2;
                        m_bFoundAll = false;
                        Program.m_ctrl.m_nSwitch = -1;
                        m_dic[this.KEY_STEP] = 2;
                        Program.m_ctrl.m_nBoxWLen = Program.m_ctrl.m_nAryCpt45DegBoxSize[0];
                        Program.m_ctrl.m_nBoxHLen = Program.m_ctrl.m_nAryCpt45DegBoxSize[1];
                        break;
                    case 2:
                        Program.m_ctrl.m_nCurStep = 3;
                        m_bFoundAll = false;
                        Program.m_ctrl.m_nSwitch = -1;
                        m_dic[this.KEY_STEP] = 2;
                        break;
                    case 3:
                        Program.m_ctrl.m_nCurStep = 4;
                        if (m_bNeedPose)
                            m_dic[this.KEY_STEP] = 13;
                        else
                            m_dic[this.KEY_STEP] = 14;
                        break;
                    case 4:
                        break;
                } // switch end
            } // if end
            else
            {
                ++Program.m_ctrl.m_nSwitch;
                if (Program.m_ctrl.m_nSwitch < Program.m_ctrl.m_nAryCptDivided[Program.m_ctrl.m_nCurStep - 1])
                {
                    Program.m_ctrl.FormatLine(m_sTAG, "shiftBox():" + Program.m_ctrl.m_nCurStep.ToString() + "-" +
                        Program.m_ctrl.m_nSwitch.ToString());
                    // The position comes from the list of the current distance, so m_nSwitch must
                    // stay below that list's count. If m_nCurDistance is outside 1 to 3, the
                    // position is left unchanged.
                    switch (m_nCurDistance)
                    {
                        case 1:
                            Program.m_ctrl.m_nNowX = Program.m_ctrl.m_lsBoxPt1[Program.m_ctrl.m_nSwitch].X;
                            Program.m_ctrl.m_nNowY = Program.m_ctrl.m_lsBoxPt1[Program.m_ctrl.m_nSwitch].Y;
                            break;
                        case 2:
                            Program.m_ctrl.m_nNowX = Program.m_ctrl.m_lsBoxPt2[Program.m_ctrl.m_nSwitch].X;
                            Program.m_ctrl.m_nNowY = Program.m_ctrl.m_lsBoxPt2[Program.m_ctrl.m_nSwitch].Y;
                            break;
                        case 3:
                            Program.m_ctrl.m_nNowX = Program.m_ctrl.m_lsBoxPt3[Program.m_ctrl.m_nSwitch].X;
                            Program.m_ctrl.m_nNowY = Program.m_ctrl.m_lsBoxPt3[Program.m_ctrl.m_nSwitch].Y;
                            break;
                    } // switch (m_nCurDistance)
                    m_dic[this.KEY_STEP] = 4;
                } // if end
            } // else end

            // Per-box results are cleared after each shift so that no flag from the previous box
            // carries over. The error state stays CannotFindChessPoints until the new box reports
            // otherwise.
            m_bChkPoseStable = false;
            Program.m_ctrl.m_bPreChkBox = false;
            Program.m_ctrl.m_bChkPicStable = false;
            Program.m_ctrl.m_bFoundChessPoint = false;
            Program.m_ctrl.m_bIsFullfillBox = false;
            Program.m_ctrl.m_nChkClarity = -1;
            m_bPreChkBoxStep = true;
            m_bSaveSuccess = false;
            Program.m_ctrl.m_enErrorState = enErrorFailed.CannotFindChessPoints;
        } // function end

        /// <summary>
        /// The dialog is shown only when there is no calibration result yet, and the corner finder
        /// is aborted first; ShowDialog blocks this thread until it closes. Code 13 follows, then
        /// endProc.
        /// </summary>
        void Calibration()
        {
            //20201224 For calibration compute
            if (Program.m_ctrl.m_sCaliResult == null)
            {
                Program.m_ctrl.abortThreadFindChessboardCorners();
                m_dlgCalib = new DlgCalibration();
                m_dlgCalib.StartPosition = FormStartPosition.CenterParent;
                m_dlgCalib.init();
                m_dlgCalib.ShowDialog();
            } // if end            
            ConstDef.PostMessage(this.m_pObs, ConstDef.nIdMsgUserDef, 29, 13);
            m_dic[this.KEY_STEP] = 14;
        } // function end

        /// <summary>
        /// Sets step 15, which run does not handle, so the machine idles. It then notifies
        /// observers and aborts both the capture and the corner-finding threads.
        /// </summary>
        private void endProc()
        {
            ConstDef.PostMessage(this.m_pObs, ConstDef.nIdMsgUserDef, 29, 14);
            m_dic[KEY_STEP] = 15;
            this.notifyObs(KEY_STEP, 14);
            Program.m_ctrl.abortThreadCaptureChessBoard();
            Program.m_ctrl.abortThreadFindChessboardCorners();
            this.notifyObs(0, 15);
        }

        /// <summary>
        /// Converts the first buffer in m_lsAJAImageBuffer into a 24-bit bitmap at camera
        /// resolution while holding m_lockerBmpSave. The buffer is read as 4 bytes per 2 pixels in
        /// the order U, Y1, V, Y2, and both pixels of a pair share U and V.
        /// </summary>
        unsafe private Bitmap WriteBMPFileFrom8BitYUV()
        {
            int idx_src = 0, idx_dst = 0;
            DateTime dtStart = DateTime.Now;
            lock (Program.m_ctrl.m_lockerBmpSave)
            {
                Bitmap bmpOut = new Bitmap(Program.m_ctrl.m_nCamResolutionW, Program.m_ctrl.m_nCamResolutionH, PixelFormat.Format24bppRgb);
                Rectangle rectangle = new Rectangle(0, 0, Program.m_ctrl.m_nCamResolutionW, Program.m_ctrl.m_nCamResolutionH);
                BitmapData dstBmp = bmpOut.LockBits(rectangle, ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
                IntPtr dstScan0 = dstBmp.Scan0;
                for (int j = 0; j < Program.m_ctrl.m_nCamResolutionH; j++)
                {
                    for (int i = 0; i < Program.m_ctrl.m_nCamResolutionW; i = i + 2)
                    {
                        byte b_u1 = Program.m_ctrl.m_lsAJAImageBuffer[0][0 + idx_src];
                        byte b_y1 = Program.m_ctrl.m_lsAJAImageBuffer[0][1 + idx_src];
                        byte b_v1 = Program.m_ctrl.m_lsAJAImageBuffer[0][2 + idx_src];
                        byte b_y2 = Program.m_ctrl.m_lsAJAImageBuffer[0][3 + idx_src];
                        idx_src += 4;

                        Single r, g, b, r2, g2, b2;

                        // Example: Y 235 with U and V 128 gives c = 1.164 × 219 ≈ 254.9 and d = e
                        // = 0, so every channel becomes 254 after the byte cast truncates. Y 16
                        // gives 0, black.
                        Single c = 1.164f * (b_y1 - 16);
                        Single c2 = 1.164f * (b_y2 - 16);
                        // d is the Cr (V) offset, which the red term takes, e the Cb (U) offset
                        Single d = b_v1 - 128;
                        Single e = b_u1 - 128;

                        r = (c + 1.596f * d);
                        g = (c - 0.813f * d - 0.391f * e);
                        b = (c + 2.018f * e);

                        r2 = (c2 + 1.596f * d);
                        g2 = (c2 - 0.813f * d - 0.391f * e);
                        b2 = (c2 + 2.018f * e);

                        byte* scan = (byte*)dstScan0;
                        // Values are clamped to 0..255. The bitmap's memory order is B, G, R.
                        scan[idx_dst + 0] = (byte)((b < 0) ? 0 : ((b > 255) ? 255 : b));
                        scan[idx_dst + 1] = (byte)((g < 0) ? 0 : ((g > 255) ? 255 : g));
                        scan[idx_dst + 2] = (byte)((r < 0) ? 0 : ((r > 255) ? 255 : r));
                        scan[idx_dst + 3] = (byte)((b2 < 0) ? 0 : ((b2 > 255) ? 255 : b2));
                        scan[idx_dst + 4] = (byte)((g2 < 0) ? 0 : ((g2 > 255) ? 255 : g2));
                        scan[idx_dst + 5] = (byte)((r2 < 0) ? 0 : ((r2 > 255) ? 255 : r2));
                        // idx_dst counts on across rows with no per-row offset, so rows are
                        // written one after another from Scan0.
                        idx_dst += 6;
                    } // for i
                } // for j
                bmpOut.UnlockBits(dstBmp);
                Console.WriteLine("WriteBMPFileFrom8BitYUV takes " + (DateTime.Now - dtStart).TotalSeconds.ToString() + " second");
                return bmpOut;
            } // lock
        }

        /// <summary>
        /// 1. StartFrom Center to around test sample
        /// Using a fixed point to calculate ideal point on score calculation
        /// ---12---
        /// 9      3
        /// 8      4
        /// --678---
        /// 2. 20201011 for cali result
        ///  1 2 3
        ///  4 5 6
        ///  7 8 9
        /// </summary>
        /// <param name="bWHOK"></param>
        private void setBoxPt_StartFromCenter20(bool bWHOK)
        {
            // Fills three box-position lists on Program.m_ctrl for the display resolution, using
            // the stored box size when bWHOK is true and otherwise deriving one from the
            // chessboard size.
            int nX = 0;
            int nY = 0;
            Point pt1;
            List<Point> lsBoxSideLen = new List<Point>();
            Program.m_ctrl.m_lsBoxPt1 = new List<Point>();
            Program.m_ctrl.m_lsBoxPt2 = new List<Point>();
            Program.m_ctrl.m_lsBoxPt3 = new List<Point>();
            int nRealBoxW, nRealBoxH;
            double divX = Program.m_ctrl.m_nDisplayResolutionW / (Program.m_ctrl.m_nChessRow * 1.9);
            double divY = Program.m_ctrl.m_nDisplayResolutionH / (Program.m_ctrl.m_nChessCol * 1.9);
            if (bWHOK)
            {
                nRealBoxW = Program.m_ctrl.m_nBoxWLen;
                nRealBoxH = Program.m_ctrl.m_nBoxHLen;
            } // if end
            else
            {
                // Width and height both use divX. Example: a display 1920 wide with 9 rows and 6
                // columns gives divX = 1920 / 17.1 ≈ 112.3, cast to 112, so the box is 1008 × 672.
                nRealBoxW = (int)divX * Program.m_ctrl.m_nChessRow;
                nRealBoxH = (int)divX * Program.m_ctrl.m_nChessCol;
                Program.m_ctrl.m_nBoxWLen = nRealBoxW;
                Program.m_ctrl.m_nBoxHLen = nRealBoxH;
            } // else end

            // Three columns (left, centre, right edge) and two rows (top, bottom edge) give six
            // positions for m_lsBoxPt1.
            int[] nArrX = new int[] {    0,                                              (Program.m_ctrl.m_nDisplayResolutionW / 2 - nRealBoxW / 2), Program.m_ctrl.m_nDisplayResolutionW- nRealBoxW };
            int[] nArrY = new int[] { 0,                                                                                                             Program.m_ctrl.m_nDisplayResolutionH - nRealBoxH };
            for (int j = 0; j < nArrY.Length; j++) //Y
            {
                for (int i = 0; i < nArrX.Length; i++) //X
                {
                    nY = nArrY[j];
                    // Odd rows run right to left, so neighbouring positions follow a snake order.
                    if (j % 2 == 0)
                        nX = nArrX[i];
                    else
                        nX = nArrX[nArrX.Length - i - 1];
                    pt1 = new Point(nX, nY);
                    Program.m_ctrl.m_lsBoxPt1.Add(pt1);
                } // for
            } // for

            //move arround based on Point(0,0)
            Program.m_ctrl.m_lsBoxPt1.Add(Program.m_ctrl.m_lsBoxPt1[0]);
            // Moving (0,0) to the end makes the list start at top centre and end at the top-left
            // corner.
            Program.m_ctrl.m_lsBoxPt1.RemoveAt(0);

            //For Speed
            nArrX = new int[] {
                0,
                (Program.m_ctrl.m_nDisplayResolutionW * 5 / 6 - nRealBoxW < 0)?Program.m_ctrl.m_nDisplayResolutionW - nRealBoxW:Program.m_ctrl.m_nDisplayResolutionW / 6 ,
                (Program.m_ctrl.m_nDisplayResolutionW / 2 - nRealBoxW / 2),
                (Program.m_ctrl.m_nDisplayResolutionW * 5 / 6 - nRealBoxW < 0)?0:Program.m_ctrl.m_nDisplayResolutionW * 5 / 6 - nRealBoxW,
                Program.m_ctrl.m_nDisplayResolutionW - nRealBoxW
            };
            // Columns 1 and 3 sit one sixth in from each side when the box fits, and swap to the
            // far edges otherwise. Example: width 1920 and box 1008 give columns 0, 320, 456, 592,
            // 912.
            nArrY = new int[] { 0, (Program.m_ctrl.m_nDisplayResolutionH / 2 - nRealBoxH / 2), Program.m_ctrl.m_nDisplayResolutionH - nRealBoxH };
            // Both passes add the same seven points, so m_lsBoxPt2 and m_lsBoxPt3 are equal:
            // centre, left middle, two top, right middle, two bottom.
            for (int k = 0; k < 2; k++)
            {
                nY = nArrY[1];
                nX = nArrX[2];
                pt1 = new Point(nX, nY);
                if (k == 0) Program.m_ctrl.m_lsBoxPt2.Add(pt1);
                else Program.m_ctrl.m_lsBoxPt3.Add(pt1);

                nY = nArrY[1];
                nX = nArrX[0];
                pt1 = new Point(nX, nY);
                if (k == 0) Program.m_ctrl.m_lsBoxPt2.Add(pt1);
                else Program.m_ctrl.m_lsBoxPt3.Add(pt1);

                nY = nArrY[0];
                nX = nArrX[1];
                pt1 = new Point(nX, nY);
                if (k == 0) Program.m_ctrl.m_lsBoxPt2.Add(pt1);
                else Program.m_ctrl.m_lsBoxPt3.Add(pt1);

                nY = nArrY[0];
                nX = nArrX[3];
                pt1 = new Point(nX, nY);
                if (k == 0) Program.m_ctrl.m_lsBoxPt2.Add(pt1);
                else Program.m_ctrl.m_lsBoxPt3.Add(pt1);

                nY = nArrY[1];
                nX = nArrX[4];
                pt1 = new Point(nX, nY);
                if (k == 0) Program.m_ctrl.m_lsBoxPt2.Add(pt1);
                else Program.m_ctrl.m_lsBoxPt3.Add(pt1);

                nY = nArrY[2];
                nX = nArrX[3];
                pt1 = new Point(nX, nY);
                if (k == 0) Program.m_ctrl.m_lsBoxPt2.Add(pt1);
                else Program.m_ctrl.m_lsBoxPt3.Add(pt1);

                nY = nArrY[2];
                nX = nArrX[1];
                pt1 = new Point(nX, nY);
                if (k == 0) Program.m_ctrl.m_lsBoxPt2.Add(pt1);
                else Program.m_ctrl.m_lsBoxPt3.Add(pt1);
            } // for
        }

        public void start()
        {
            // Step 0 is set before the thread starts, so the first pass of run executes CmdStrt.
            this.m_dic[this.KEY_STEP] = 0;
            this.m_thread.Start();
        } // function end

        /// <summary>
        /// Add Observer
        /// </summary>
        /// <param name="ptr"></param>
        public  void addOps(IntPtr ptr)
        {
            // Only one observer is kept; another call is ignored until delOps clears it.
            if (this.m_pObs != IntPtr.Zero) return;
            this.m_pObs = ptr;
        } // function end
        
        public void delOps()
        {
            if (this.m_pObs == IntPtr.Zero) return;
            this.m_pObs = IntPtr.Zero;
        } // function end

        public void ShowMsg(int nKey, int nVal, int nData)
        {
            int nParam1 = 0, nParam2 = 0;
            // The key takes the high 16 bits and the value the low ones. Example: key 2 and value
            // 5 give 0x20005 = 131077. A value of 65536 or more spills into the key bits.
            nKey <<= 16;
            nKey += nVal;
            nParam1 = nKey;
            nParam2 = nData;

            ConstDef.PostMessage(this.m_pObs, ConstDef.nIdMsgShowMsgAbort, nParam1, nParam2);
        } // function end

        public void refreshErrorHint()
        {
            // Unlike ShowErrorHint, posts at once with no change or timing check, and restarts the
            // 1.5 s interval.
            m_enLastFailed = Program.m_ctrl.m_enErrorState;
            if (m_dic[this.KEY_STEP] != 1)
                ConstDef.PostMessage(this.m_pObs, ConstDef.nIdMsgUserDef, 29, 17);
            else
                ConstDef.PostMessage(this.m_pObs, ConstDef.nIdMsgUserDef, 29, 0);
            m_dtShowErrorHint = DateTime.Now;
        } // function end
    } // class end
} // namespace end
