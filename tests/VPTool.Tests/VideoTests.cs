using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using Xunit;

namespace VPTool.Tests
{
    public class VideoTests
    {
        [Fact]
        public void AjaPreviewDecodesTheCardsYuv422GroupsAndRecordsTheDisplaySize()
        {
            // the page draws in the program's fonts, which Program.Main loads first
            new CsFont.PrivateFont();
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
                Assert.Equal(255, bmp.GetPixel(3, 0).R);
                Assert.True(bmp.GetPixel(3, 0).B < 64);
                Assert.Equal(4, Program.m_ctrl.m_nDisplayResolutionW);
                Assert.Equal(1, Program.m_ctrl.m_nDisplayResolutionH);
            }
            finally
            {
                Marshal.FreeHGlobal(pFrame);
            }
        }
    }
}
