using System;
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
            // white then black, then two red pixels
            byte[] aryFrame = { 128, 235, 128, 16, 90, 81, 240, 81 };
            IntPtr pFrame = Marshal.AllocHGlobal(aryFrame.Length);
            try
            {
                Marshal.Copy(aryFrame, 0, pFrame, aryFrame.Length);
                Bitmap bmp = (Bitmap)call(new pnlMain(), "WriteBMPFileFrom8BitYUVResize", pFrame, 4, 1);

                Assert.Equal(Color.FromArgb(254, 254, 254).ToArgb(), bmp.GetPixel(0, 0).ToArgb());
                Assert.Equal(Color.FromArgb(0, 0, 0).ToArgb(), bmp.GetPixel(1, 0).ToArgb());
                Assert.Equal(Color.FromArgb(254, 0, 1).ToArgb(), bmp.GetPixel(3, 0).ToArgb());
                Assert.Equal(4, m_ctrl.m_nDisplayResolutionW);
                Assert.Equal(1, m_ctrl.m_nDisplayResolutionH);
            }
            finally
            {
                Marshal.FreeHGlobal(pFrame);
            }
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
