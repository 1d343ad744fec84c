using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using Xunit;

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
                MethodInfo convert = typeof(pnlMain).GetMethod("WriteBMPFileFrom8BitYUVResize", BindingFlags.NonPublic | BindingFlags.Instance);

                Bitmap bmp = (Bitmap)convert.Invoke(new pnlMain(), new object[] { pFrame, 4, 1 });

                Assert.Equal(Color.FromArgb(254, 254, 254).ToArgb(), bmp.GetPixel(0, 0).ToArgb());
                Assert.Equal(Color.FromArgb(0, 0, 0).ToArgb(), bmp.GetPixel(1, 0).ToArgb());
                Assert.Equal(Color.FromArgb(254, 0, 1).ToArgb(), bmp.GetPixel(3, 0).ToArgb());
                Assert.Equal(4, Program.m_ctrl.m_nDisplayResolutionW);
                Assert.Equal(1, Program.m_ctrl.m_nDisplayResolutionH);
            }
            finally
            {
                Marshal.FreeHGlobal(pFrame);
            }
        }

        [Fact]
        public void StartPreCheckFindsTheBoardInTheSharedPreviewFrame()
        {
            // a frame as the sources publish it, a bitmap made in memory: a board of 10 x 7 squares
            // (9 x 6 inner corners) on white
            using (Bitmap bmpBoard = new Bitmap(1920, 1080))
            {
                using (Graphics g = Graphics.FromImage(bmpBoard))
                {
                    g.Clear(Color.White);
                    for (int nRow = 0; nRow < 7; nRow++)
                        for (int nCol = nRow % 2; nCol < 10; nCol += 2)
                            g.FillRectangle(Brushes.Black, 510 + nCol * 90, 225 + nRow * 90, 90, 90);
                }
                Program.m_ctrl.m_bmpDWScale = bmpBoard;
                Program.m_ctrl.m_nDisplayResolutionW = 1920;
                Program.m_ctrl.m_nDisplayResolutionH = 1080;
                MethodInfo check = typeof(pnlMain).GetMethod("CheckFeaturePoint", BindingFlags.NonPublic | BindingFlags.Instance);

                Assert.True((bool)check.Invoke(new pnlMain(), null));
            }
        }
    }
}
