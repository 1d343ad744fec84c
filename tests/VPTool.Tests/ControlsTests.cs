/*
 * Tests CustomMessageBox, CustomTextBox and CustomScrollArea on real forms. Each control is built
 * in the test, the test raises focus changes, clicks or scroll positions, and then reads back the
 * return value, the Text, a pixel of the drawn border or the panel's position.
 * Application.DoEvents runs after each focus change so the control's handlers have run before the
 * assertion.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;
using static VPTool.Tests.TestUi;

namespace VPTool.Tests
{
    public class ControlsTests
    {
        public ControlsTests()
        {
            // The controls use these fonts when they build and draw themselves.
            loadFonts();
        }

        /// <summary>
        /// Opens ShowMessage and, once its dialog is up, clicks the button named sButton on it.
        /// </summary>
        private static DialogResult pressOn(string sButton, MessageBoxButtons buttons)
        {
            DialogResult dr = DialogResult.None;
            // The click runs inside the dialog's own modal loop; ShowMessage's result is stored in
            // dr only after the dialog closes.
            answering<CustomMessageBoxTitleYesNo>(dlg => ((Button)dlg.Controls[sButton]).PerformClick(),
                () => dr = CustomMessageBox.ShowMessage("Stop now?", buttons, "Stop calibration?", "Cancel", "Stop"));
            return dr;
        }

        [Fact]
        public void ShowMessageReturnsTheButtonPressed()
        {
            // The confirming answer of every dialog is OK: the callers test for OK, not Yes.
            Assert.Equal(DialogResult.OK, pressOn("m_btnOk", MessageBoxButtons.OKCancel));
            Assert.Equal(DialogResult.Cancel, pressOn("m_btnCancel", MessageBoxButtons.OKCancel));
            Assert.Equal(DialogResult.OK, pressOn("m_btnOk", MessageBoxButtons.YesNo));
            Assert.Equal(DialogResult.Cancel, pressOn("m_btnCancel", MessageBoxButtons.YesNo));
            Assert.Equal(DialogResult.OK, pressOn("m_btnOk", MessageBoxButtons.OK));
            // Any other button set opens nothing.
            Assert.Equal(DialogResult.None, CustomMessageBox.ShowMessage("x", MessageBoxButtons.RetryCancel));
        }

        private static Color borderPixel(CustomTextBox txt)
        {
            using (Bitmap bmp = new Bitmap(txt.Width, txt.Height))
            {
                txt.DrawToBitmap(bmp, new Rectangle(0, 0, txt.Width, txt.Height));
                // Samples the left-most column at half height, which the assertions below expect
                // to show the border colour rather than text or background.
                return bmp.GetPixel(0, txt.Height / 2);
            }
        }

        [Fact]
        public void CustomTextBoxRaisesTextChangedAndShowsTheFocusBorder()
        {
            using (Form frm = new Form())
            {
                CustomTextBox txt = new CustomTextBox(155, 38);
                TextBox other = new TextBox { Location = new Point(0, 60) };
                frm.Controls.Add(txt);
                frm.Controls.Add(other);
                txt.BorderColor = Color.FromArgb(255, 245, 50, 50);
                txt.BorderFocusColor = Color.FromArgb(255, 0, 179, 227);
                frm.Show();
                // Moving focus to the other box first makes txt start unfocused, so the first
                // border check sees BorderColor and not BorderFocusColor.
                other.Focus();
                Application.DoEvents();

                object objSender = null;
                txt._TextChanged += (s, e) => objSender = s;
                // The text is set on the inner box, yet the handler receives txt as its sender,
                // and txt.Text reflects the inner box's value.
                txt.textBox1.Text = "5500";
                Assert.Same(txt, objSender);
                Assert.Equal("5500", txt.Text);

                Assert.Equal(txt.BorderColor.ToArgb(), borderPixel(txt).ToArgb());
                txt.textBox1.Focus();
                Application.DoEvents();
                Assert.Equal(txt.BorderFocusColor.ToArgb(), borderPixel(txt).ToArgb());
                other.Focus();
                Application.DoEvents();
                Assert.Equal(txt.BorderColor.ToArgb(), borderPixel(txt).ToArgb());
            }
        }

        [Fact]
        public void CustomTextBoxHoldsTheWatermarkOnlyWhileEmptyAndUnfocused()
        {
            using (Form frm = new Form())
            {
                CustomTextBox txt = new CustomTextBox(140, 38);
                TextBox other = new TextBox { Location = new Point(0, 60) };
                frm.Controls.Add(txt);
                frm.Controls.Add(other);
                frm.Show();
                other.Focus();
                Application.DoEvents();

                // The pages tell the placeholder from input by its leading space.
                txt.WatermarkText = "5500";
                // A watermark of "5500" reads back as " 5500" while the box is empty and
                // unfocused.
                Assert.Equal(" 5500", txt.Text);
                txt.textBox1.Focus();
                Application.DoEvents();
                Assert.Equal("", txt.Text);
                other.Focus();
                Application.DoEvents();
                Assert.Equal(" 5500", txt.Text);

                // Text set from code is kept through a focus in and out, because the watermark
                // replaces only empty text.
                txt.Text = "6000";
                txt.textBox1.Focus();
                other.Focus();
                Application.DoEvents();
                Assert.Equal("6000", txt.Text);
            }
        }

        [Fact]
        public void CustomScrollAreaScrollsItsPanelWithinItsBounds()
        {
            CustomScrollArea area = new CustomScrollArea(200, 100);
            area.PnlDataBassSize = new Size(184, 500);

            // The panel is 500 high in a 100 high view. Scrolling to 250 moves it up by 250.
            area.setScrollbarLocation(250);
            Assert.Equal(-250, area.PnlDataBass.Location.Y);
            // Past the end the last full view shows, before the start the top.
            area.setScrollbarLocation(1000);
            // The offset is clamped to 500 - 100 = 400, the last full view.
            Assert.Equal(-400, area.PnlDataBass.Location.Y);
            area.setScrollbarLocation(-20);
            Assert.Equal(0, area.PnlDataBass.Location.Y);

            // Content that fits stays at the top.
            area.PnlDataBassSize = new Size(184, 80);
            // The panel is 80 high in a 100 high view, leaving no room to scroll, so any position
            // gives 0.
            area.setScrollbarLocation(30);
            Assert.Equal(0, area.PnlDataBass.Location.Y);
        }
    }
}
