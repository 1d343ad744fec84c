/*
 * Custom WinForms controls and a message-box helper. The controls draw their own look instead of
 * the stock one. The helper shows one of three custom modal dialogs, chosen by the button set, and
 * returns its result. Each button and the label override OnPaint to do three things in order:
 * clear to BackColor, draw Text with a font from PrivateFont.pfc, then draw an optional image in a
 * fixed rectangle measured from the right edge. The scroll-bar picture box draws its image as a
 * top cap, a stretched middle and a bottom cap. Painting indexes Families[0] and Families[2], so
 * PrivateFont.pfc must hold at least three families before any of these controls paints.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using CsFont;

namespace VPTool
{
    public static class CustomMessageBox
    {
        /// <summary>
        /// Only OK, YesNo and OKCancel open a dialog; any other button value shows nothing and
        /// returns DialogResult.None. sTitle, sCancel and sOk are read only in the OKCancel case.
        /// </summary>
        public static DialogResult ShowMessage(String sMessage, MessageBoxButtons button, String sTitle = "", String sCancel = "", String sOk = "")
        {
            DialogResult result = DialogResult.None;

            switch (button)
            {
                case MessageBoxButtons.OK:
                    // The using block disposes the dialog after ShowDialog returns, so only the
                    // returned DialogResult outlives it.
                    using (CustomMessageBoxOk msg_ok = new CustomMessageBoxOk(sMessage))
                    {
                        msg_ok.StartPosition = FormStartPosition.CenterParent;
                        result = msg_ok.ShowDialog();
                    }
                    break;
                case MessageBoxButtons.YesNo:
                    using (CustomMessageBoxYesNo msg_yesno = new CustomMessageBoxYesNo(sMessage))
                    {
                        msg_yesno.StartPosition = FormStartPosition.CenterParent;
                        result = msg_yesno.ShowDialog();
                    }
                    break;
                case MessageBoxButtons.OKCancel:
                    // OKCancel maps to the titled dialog, which also receives the cancel and ok
                    // captions; its DialogResult is returned as is.
                    using (CustomMessageBoxTitleYesNo msg_yesno = new CustomMessageBoxTitleYesNo(sTitle, sMessage, sCancel, sOk))
                    {
                        msg_yesno.StartPosition = FormStartPosition.CenterParent;
                        result = msg_yesno.ShowDialog();
                    }
                    break;
            }
            return result;
        }
    }

    //Custom Scroll Class

    class CustomPBScrollBar : PictureBox
    {
        /// <summary>
        /// Setting BorderSize invalidates the control so it repaints.
        /// </summary>
        private int borderSize = 1;

        public int BorderSize
        {
            get { return borderSize; }
            set
            {
                borderSize = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Forwards straight to BackColor, which the control fills behind the image.
        /// </summary>
        public Color BackgroundColor
        {
            get { return this.BackColor; }
            set { this.BackColor = value; }
        }
        //Constructor
        public CustomPBScrollBar()
        {

        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            this.Size = new System.Drawing.Size(this.Width, this.Height);
        }

        /// <summary>
        /// The base paint is not called, so this method alone draws the image.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // With no image set, nothing is drawn.
            if (this.Image == null) return;

            int startX = 0;
            int startY = 0;

            Rectangle destRect = new Rectangle(0, 0, this.Image.Width, this.Image.Height);

            startX = 0;
            startY = 0;
            Bitmap bm = (Bitmap)this.Image;
            // The cast requires Image to be a Bitmap. MakeTransparent with no argument makes the
            // colour of the bitmap's lower-left pixel transparent, and it changes the stored image
            // itself on each paint.
            bm.MakeTransparent();

            // Top cap: the first third of the source rows, stretched to the control width at the
            // same height. Example: a 30-pixel image maps source rows 0 to 10 to destination rows
            // 0 to 10.
            destRect = new Rectangle(startX, startY, this.Width, this.Image.Height / 3);
            e.Graphics.DrawImage(bm, destRect, 0, 0, this.Image.Width, this.Image.Height / 3, GraphicsUnit.Pixel);

            startX = 0;
            // Bottom cap sits flush with the control's bottom edge. With a 200-pixel control and a
            // 30-pixel image, source rows 20 to 30 land at rows 190 to 200.
            startY = this.Height - this.Image.Height / 3;

            destRect = new Rectangle(startX, startY, this.Width, this.Image.Height / 3);
            e.Graphics.DrawImage(bm, destRect, 0, this.Image.Height - this.Image.Height / 3, this.Image.Width, this.Image.Height / 3, GraphicsUnit.Pixel);

            startX = 0;
            startY = this.Image.Height / 3;

            destRect = new Rectangle(startX, startY, this.Width, this.Height - this.Image.Height * 2 / 3);
            // Middle: the source's middle third is stretched to fill the space between the caps.
            // For the same numbers, source rows 10 to 20 fill destination rows 10 to 190, a height
            // of 200 - 20 = 180.
            e.Graphics.DrawImage(bm, destRect, 0, this.Image.Height / 3, this.Image.Width, this.Image.Height / 3, GraphicsUnit.Pixel);

        }
    }

    /// <summary>
    /// Button that draws two images: a 24x24 front icon at the left and a 16x9 image near the right
    /// edge. The two PictureBox fields serve only as holders for these images.
    /// </summary>
    class TwoSmallPicButton : Button
    {
        public PictureBox m_pbFront = new PictureBox();
        public PictureBox m_pbBack = new PictureBox();
        public Boolean m_bAllChecked;

        public TwoSmallPicButton()
        {
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            Rectangle rt1;
            SolidBrush brushDisabledForeColor;

            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Near;
            sf.LineAlignment = StringAlignment.Near;

            // A new font is built on every paint, 16 pixels in the third private family.
            Font font = new Font(PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);

            // Clearing fills the whole surface with BackColor, so the stock button face is not
            // drawn.
            pevent.Graphics.Clear(BackColor);

            brushDisabledForeColor = new SolidBrush(ForeColor);

            // Text starts at x 55, past the front icon, which spans x 16 to 40.
            rt1 = new Rectangle(55, 15, ClientRectangle.Width - 50, ClientRectangle.Height);
            pevent.Graphics.DrawString(this.Text, font, brushDisabledForeColor, rt1, sf);

            if (this.m_pbFront.Image != null)
            {
                Rectangle destRect = new Rectangle(16, 12, 24, 24);
                pevent.Graphics.DrawImage(this.m_pbFront.Image, destRect, 0, 0, this.m_pbFront.Image.Width, this.m_pbFront.Image.Height, GraphicsUnit.Pixel);
            }

            if (this.m_pbBack.Image != null)
            {
                // Anchored 40 pixels from the right edge. For a 300-pixel-wide button, the image
                // spans x 260 to 276.
                Rectangle destRect = new Rectangle(this.ClientRectangle.Width - 40, 20, 16, 9);
                pevent.Graphics.DrawImage(this.m_pbBack.Image, destRect, 0, 0, this.m_pbBack.Image.Width, this.m_pbBack.Image.Height, GraphicsUnit.Pixel);
            }
        }
    }

    /// <summary>
    /// Button with text at the left and its own Image drawn 16x9 near the right edge. Both
    /// positions scale with the height.
    /// </summary>
    class SmallPicButton : Button
    {
        public SmallPicButton()
        {
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            Rectangle rt1;
            SolidBrush brushDisabledForeColor;

            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Near;
            sf.LineAlignment = StringAlignment.Near;

            Font font = new Font(PrivateFont.pfc.Families[2], 16, GraphicsUnit.Pixel);

            pevent.Graphics.Clear(BackColor);
            brushDisabledForeColor = new SolidBrush(ForeColor);

            // Text top is a quarter of the height; a 40-pixel-high button starts its text at y 10.
            rt1 = new Rectangle(11, this.ClientRectangle.Height / 4, ClientRectangle.Width - 50, ClientRectangle.Height);
            pevent.Graphics.DrawString(this.Text, font, brushDisabledForeColor, rt1, sf);

            if (this.Image != null)
            {
                // Image top is a third of the height plus 2; for height 40 that is 13 + 2 = 15.
                Rectangle destRect = new Rectangle(this.ClientRectangle.Width - 40, this.ClientRectangle.Height / 3 + 2, 16, 9);
                pevent.Graphics.DrawImage(this.Image, destRect, 0, 0, this.Image.Width, this.Image.Height, GraphicsUnit.Pixel);
            }
        }
    }

    /// <summary>
    /// Like SmallPicButton, but with the first private family, a fixed text top of 10, and a 15x11
    /// image 42 pixels from the right.
    /// </summary>
    class SmallPicButton_select : Button
    {
        public SmallPicButton_select()
        {
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            Rectangle rt1;
            SolidBrush brushDisabledForeColor;

            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Near;
            sf.LineAlignment = StringAlignment.Near;

            Font font = new Font(PrivateFont.pfc.Families[0], 16, GraphicsUnit.Pixel);

            pevent.Graphics.Clear(BackColor);
            brushDisabledForeColor = new SolidBrush(ForeColor);

            rt1 = new Rectangle(11, 10, ClientRectangle.Width - 50, ClientRectangle.Height);
            pevent.Graphics.DrawString(this.Text, font, brushDisabledForeColor, rt1, sf);

            if (this.Image != null)
            {
                Rectangle destRect = new Rectangle(this.ClientRectangle.Width - 42, 12, 15, 11);
                pevent.Graphics.DrawImage(this.Image, destRect, 0, 0, this.Image.Width, this.Image.Height, GraphicsUnit.Pixel);
            }
        }
    }

    /// <summary>
    /// Same layout as SmallPicButton_select, except the image is drawn 16x14.
    /// </summary>
    class SmallPicButton_folder : Button
    {
        public SmallPicButton_folder()
        {
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            Rectangle rt1;
            SolidBrush brushDisabledForeColor;

            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Near;
            sf.LineAlignment = StringAlignment.Near;

            Font font = new Font(PrivateFont.pfc.Families[0], 16, GraphicsUnit.Pixel);

            pevent.Graphics.Clear(BackColor);
            brushDisabledForeColor = new SolidBrush(ForeColor);

            rt1 = new Rectangle(11, 10, ClientRectangle.Width - 50, ClientRectangle.Height);
            pevent.Graphics.DrawString(this.Text, font, brushDisabledForeColor, rt1, sf);

            if (this.Image != null)
            {

                Rectangle destRect = new Rectangle(this.ClientRectangle.Width - 42, 12, 16, 14);
                pevent.Graphics.DrawImage(this.Image, destRect, 0, 0, this.Image.Width, this.Image.Height, GraphicsUnit.Pixel);
            }
        }
    }

    /// <summary>
    /// Label version: 14-pixel first-family text starting at x 0, y 10, with a 12x12 image 22
    /// pixels from the right edge.
    /// </summary>
    class SmallPicLabel : Label
    {
        public SmallPicLabel()
        {
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            Rectangle rt1;
            SolidBrush brushDisabledForeColor;

            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Near;
            sf.LineAlignment = StringAlignment.Near;

            Font font = new Font(PrivateFont.pfc.Families[0], 14, GraphicsUnit.Pixel);

            pevent.Graphics.Clear(BackColor);
            brushDisabledForeColor = new SolidBrush(ForeColor);

            // The text box is 20 pixels narrower than the label, which leaves room for the image
            // column.
            rt1 = new Rectangle(0, 10, ClientRectangle.Width - 20, ClientRectangle.Height);
            pevent.Graphics.DrawString(this.Text, font, brushDisabledForeColor, rt1, sf);

            if (this.Image != null)
            {
                Rectangle destRect = new Rectangle(this.ClientRectangle.Width - 22, 12, 12, 12);
                pevent.Graphics.DrawImage(this.Image, destRect, 0, 0, this.Image.Width, this.Image.Height, GraphicsUnit.Pixel);
            }
        }
    }
}
