using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using Xunit;
using static VPTool.Tests.TestUi;

namespace VPTool.Tests
{
    [Collection("Program.m_ctrl")]
    public class VideoTests : ProgramCtrlTest
    {
        [Fact]
        public void AjaPreviewDecodesTheCardsYuv422GroupsAndRecordsTheDisplaySize()
        {
            // two groups of 8-bit YUV 4:2:2 as the AJA input delivers them, Cb Y0 Cr Y1:
            // white then black, then two red pixels; the red pixel's blue, about -1, is clamped to 0
            Bitmap bmp = preview(new byte[] { 128, 235, 128, 16, 90, 81, 240, 81 }, 4, 1);
            Assert.Equal(Color.FromArgb(254, 254, 254).ToArgb(), bmp.GetPixel(0, 0).ToArgb());
            Assert.Equal(Color.FromArgb(0, 0, 0).ToArgb(), bmp.GetPixel(1, 0).ToArgb());
            Assert.Equal(Color.FromArgb(254, 0, 0).ToArgb(), bmp.GetPixel(3, 0).ToArgb());
            Assert.Equal(4, m_ctrl.m_nDisplayResolutionW);
            Assert.Equal(1, m_ctrl.m_nDisplayResolutionH);

            // 3200 wide shrinks by 1: every group and row is shown, the second group (black) as
            // pixels 2 and 3
            bmp = preview(whiteFrameWithBlackGroup(3200, 2, 1), 3200, 2);
            Assert.Equal(Color.FromArgb(0, 0, 0).ToArgb(), bmp.GetPixel(2, 0).ToArgb());
            Assert.Equal(Color.FromArgb(254, 254, 254).ToArgb(), bmp.GetPixel(4, 0).ToArgb());
            Assert.Equal(Color.FromArgb(254, 254, 254).ToArgb(), bmp.GetPixel(3199, 1).ToArgb());
            Assert.Equal(3200, m_ctrl.m_nDisplayResolutionW);
            Assert.Equal(2, m_ctrl.m_nDisplayResolutionH);

            // 5760 wide shrinks by 3: one group in three, so pixels 2 and 3 show the fourth group
            // (black), and the 3 rows give one
            bmp = preview(whiteFrameWithBlackGroup(5760, 3, 3), 5760, 3);
            Assert.Equal(Color.FromArgb(254, 254, 254).ToArgb(), bmp.GetPixel(0, 0).ToArgb());
            Assert.Equal(Color.FromArgb(0, 0, 0).ToArgb(), bmp.GetPixel(2, 0).ToArgb());
            Assert.Equal(Color.FromArgb(254, 254, 254).ToArgb(), bmp.GetPixel(4, 0).ToArgb());
            Assert.Equal(1920, m_ctrl.m_nDisplayResolutionW);
            Assert.Equal(1, m_ctrl.m_nDisplayResolutionH);

            // the saved frame (U Y V Y) clamps too: dark blue, whose red is about -179, has no red
            m_ctrl.m_nCamResolutionW = 2;
            m_ctrl.m_nCamResolutionH = 1;
            m_ctrl.m_lsAJAImageBuffer = new List<byte[]> { new byte[] { 240, 16, 16, 16 } };
            bmp = (Bitmap)call(new CptChessBoardThread(2, 1, false, null), "WriteBMPFileFrom8BitYUV");
            Assert.Equal(Color.FromArgb(0, 47, 226).ToArgb(), bmp.GetPixel(0, 0).ToArgb());
        }

        // the preview of the AJA input for a frame of nW x nH
        private static Bitmap preview(byte[] aryFrame, int nW, int nH)
        {
            IntPtr pFrame = Marshal.AllocHGlobal(aryFrame.Length);
            try
            {
                Marshal.Copy(aryFrame, 0, pFrame, aryFrame.Length);
                return (Bitmap)call(new pnlMain(), "WriteBMPFileFrom8BitYUVResize", pFrame, nW, nH);
            }
            finally
            {
                Marshal.FreeHGlobal(pFrame);
            }
        }

        // a white YUV 4:2:2 frame (Cb Y0 Cr Y1) whose group nGroup of the first row is black
        private static byte[] whiteFrameWithBlackGroup(int nW, int nH, int nGroup)
        {
            byte[] aryFrame = new byte[nW * nH * 2];
            for (int i = 0; i < aryFrame.Length; i += 4)
            {
                aryFrame[i] = aryFrame[i + 2] = 128;
                aryFrame[i + 1] = aryFrame[i + 3] = (byte)(i == 4 * nGroup ? 16 : 235);
            }
            return aryFrame;
        }

        [Fact]
        public void StartPreCheckFindsTheBoardInTheSharedPreviewFrame()
        {
            // a frame as the sources publish it, a bitmap made in memory: a board of 9 x 6 inner corners
            using (Bitmap bmpBoard = ControlTests.DrawBoard(1920, 1080, (x, y) => new PointF(600 + 90 * (float)x, 315 + 90 * (float)y)))
            {
                m_ctrl.m_bmpDWScale = bmpBoard;
                m_ctrl.m_nDisplayResolutionW = 1920;
                m_ctrl.m_nDisplayResolutionH = 1080;

                Assert.True((bool)call(new pnlMain(), "CheckFeaturePoint"));
            }
        }
    }
}
