/*
 * Drives the CsView controls directly and checks what they show. A CsBtn subclass raises the
 * protected mouse handlers so the button's state field can be followed through hover, press, drag,
 * release and leave. A temporary 37 x 36 picture checks that setImgPath fills only the image of
 * the state it is given, and keeps the old image when the file is absent. A TabPnl drawn to a
 * bitmap checks the fill colour of its selected item. The constructor loads the fonts before each
 * test.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CsMod;
using CsView;
using Xunit;
using static VPTool.Tests.TestUi;

namespace VPTool.Tests
{
    public class CsViewTests
    {
        /// <summary>
        /// Exposes the protected mouse handlers so a test can raise them without a real pointer;
        /// each event carries the left button, one click, at point (2, 2).
        /// </summary>
        class MouseBtn : CsBtn
        {
            public void PointerIn() => OnMouseEnter(EventArgs.Empty);
            public void PointerOut() => OnMouseLeave(EventArgs.Empty);
            public void Drag() => OnMouseMove(new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0));
            public void Press() => OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0));
            public void Release() => OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0));
        }

        public CsViewTests()
        {
            loadFonts();
        }

        [Fact]
        public void CsBtnStateFollowsTheMouse()
        {
            var btn = new MouseBtn();
            Assert.Equal(ConstDef.BTN_STAT_NORM, btn.m_nStat);

            btn.PointerIn();
            Assert.Equal(ConstDef.BTN_STAT_HOVER, btn.m_nStat);
            btn.Press();
            Assert.Equal(ConstDef.BTN_STAT_PRESS, btn.m_nStat);
            // A move while the button is held must not drop the press state back to hover.
            btn.Drag();
            Assert.Equal(ConstDef.BTN_STAT_PRESS, btn.m_nStat);
            // Release goes back to hover, not normal, because the pointer has not left the button
            // yet.
            btn.Release();
            Assert.Equal(ConstDef.BTN_STAT_HOVER, btn.m_nStat);
            btn.PointerOut();
            Assert.Equal(ConstDef.BTN_STAT_NORM, btn.m_nStat);
        }

        [Fact]
        public void CsBtnLoadsEachSkinIntoItsStateAndSkipsMissingFiles()
        {
            var btn = new CsBtn();
            string sPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
            using (var bmp = new Bitmap(37, 36)) bmp.Save(sPath);
            try
            {
                Image imgHover = btn.m_imgHover;
                // The press skin comes from the 37-pixel-wide file, which its width shows; the
                // hover image must stay the very same instance, so the id touches only its own
                // state.
                btn.setImgPath(VPSecondaryBtn.BtnSecondaryPressID, sPath);
                Assert.Equal(37, btn.m_imgPress.Width);
                Assert.Same(imgHover, btn.m_imgHover);

                // A path that does not exist leaves the hover image as it was.
                btn.setImgPath(ConstDef.BTN_STAT_HOVER, sPath + ".missing");
                Assert.Same(imgHover, btn.m_imgHover);
            }
            finally { File.Delete(sPath); }
        }

        [Fact]
        public void TabPnlFillsTheSelectedItemWithThePageColour()
        {
            using (var parent = new Panel())
            using (var tab = new TabPnl { Size = new Size(200, 40) })
            {
                parent.Controls.Add(tab);
                tab.addCmpt(new CmptObj { m_sName = "A" });
                tab.addCmpt(new CmptObj { m_sName = "B" });
                // Selects the second item, B, whose area holds the pixel checked below.
                tab.clickCmpt(1);
                using (var bmp = new Bitmap(200, 40))
                {
                    tab.DrawToBitmap(bmp, new Rectangle(0, 0, 200, 40));
                    // dark theme: B, selected, is filled with (32,32,32), not black; (190,20) lies
                    // in B away from its text and edges
                    Assert.Equal(Color.FromArgb(32, 32, 32).ToArgb(), bmp.GetPixel(190, 20).ToArgb());
                }
            }
        }
    }
}
