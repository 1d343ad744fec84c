/*
 * Shows a borderless, topmost dialog with rounded corners that tells the user to zero the lens
 * encoder. The constructor stacks an icon, a title and an OK button down the form's centre line.
 * OnPaint then draws four fixed instruction lines under the title and moves the OK button below
 * them. Clicking OK closes the dialog with an OK result.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Windows.Forms;
using Properties = VPTool.Properties;

namespace DortaRen
{
	public class DlgResetEncoder : Form
	{
		/// <summary>
		/// Gdi32 import that returns a region handle; the constructor uses it to clip the form to
		/// rounded corners.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("Gdi32.dll", EntryPoint = "CreateRoundRectRgn")]

		private static extern IntPtr CreateRoundRectRgn
		(
		   int nLeftRect,     // x-coordinate of upper-left corner
		  int nTopRect,      // y-coordinate of upper-left corner
		  int nRightRect,    // x-coordinate of lower-right corner
		  int nBottomRect,   // y-coordinate of lower-right corner
		  int nWidthEllipse, // width of ellipse
		   int nHeightEillipse// height of ellipse
		);

		private Label m_lblTitle  = new Label();
		private CsView.VPPrimaryBtn m_btnOK = new CsView.VPPrimaryBtn();
		private PictureBox	m_pbIcon = new PictureBox();
	
		public DlgResetEncoder()
		{
			// The size is set first because every position below, and the rounded region, is
			// computed from Width and Height.
			this.Size = new Size(535, 300);

			m_pbIcon.Image			 = Properties.Resources.ZeroEncoder;
			m_pbIcon.SizeMode		 = PictureBoxSizeMode.CenterImage;
			m_pbIcon.Size			 = new Size(24, 24);

			m_lblTitle.ForeColor	= Color.White;
			m_lblTitle.Name			= "m_lblTitle";
			m_lblTitle.Size			= new Size(200, 30);
			m_lblTitle.Font			= new Font(CsFont.PrivateFont.pfc.Families[2], 18, GraphicsUnit.Pixel);
			m_lblTitle.TextAlign	= ContentAlignment.MiddleCenter;
			m_lblTitle.Text			= "Zero your lens encoder";
		
			m_btnOK.Size			= new Size(90, 36);
			m_btnOK.Text			= "OK";
			m_btnOK.MouseClick		+=new MouseEventHandler(M_btnOK_MouseClick);

			// The icon is centred horizontally: with a width of 535, nX is 267 - 12 = 255 and nY
			// is 27; the title then starts at 27 + 24 + 11 = 62.
			int nY = 27;
			int nX = (this.Width / 2) - (m_pbIcon.Width / 2);
			m_pbIcon.Location = new Point(nX, nY);
			nY = m_pbIcon.Location.Y + m_pbIcon.Height + 11;
			// The title is shifted 6 pixels left of centre: 267 - 100 - 6 = 161.
			nX = (this.Width / 2) - (m_lblTitle.Width / 2) - 4 - 2;

			m_lblTitle.Location = new Point(nX, nY);
			// The button sits 24 pixels above the bottom edge: 300 - 24 - 36 = 240, at x 267 - 45
			// = 222.
			nY = this.Height - 24 - m_btnOK.Height;
			nX = (this.Width / 2) - (m_btnOK.Width / 2);
			m_btnOK.Location = new Point(nX, nY);

			this.BackColor = ColorTranslator.FromHtml("#212A39");
			this.Controls.Add(m_lblTitle);
			this.Controls.Add(m_btnOK);
			this.Controls.Add(m_pbIcon);

			this.CenterToScreen();
			this.FormBorderStyle = FormBorderStyle.None;
			this.Name = "DlgResetEncoder";
			this.ControlBox = false;
			this.TopMost = true;
			// The region uses the final size with 5-pixel corner ellipses, so anything outside the
			// rounded rectangle is clipped.
			this.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, this.Width, this.Height, 5, 5));

		}

		private void M_btnOK_MouseClick(object sender, MouseEventArgs e)
		{
			// Setting DialogResult lets a caller of ShowDialog receive OK.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			int nX;
			int nY;
			Font		fntNormal		= new Font(CsFont.PrivateFont.pfc.Families[0], 14F, GraphicsUnit.Pixel);
			string		strMessage;
			Brush		brTxt = new SolidBrush(System.Drawing.ColorTranslator.FromHtml("#D5E2F2"));
			Rectangle	rect;
			StringFormat strFormat = new StringFormat();
			// NoWrap with ellipsis trimming keeps each sentence on one 456-pixel line and cuts off
			// any overflow with "…".
			strFormat.FormatFlags = StringFormatFlags.NoWrap;
			strFormat.Trimming = StringTrimming.EllipsisCharacter;
			strFormat.LineAlignment = StringAlignment.Center;

			nX = 32;
			// The lines start at 62 + 30 + 8 = 100 and step down by 25, so they sit at 100, 125,
			// 150 and 175.
			nY = m_lblTitle.Location.Y + m_lblTitle.Height + 8;
			rect = new System.Drawing.Rectangle(nX, nY, 456, 20);
			strMessage = "Roll your camera lens to the starting mark to ensure that the focus and";
			e.Graphics.DrawString(strMessage, fntNormal, brTxt, rect, strFormat);

			nY = m_lblTitle.Location.Y + m_lblTitle.Height + 8 + 25;
			rect = new System.Drawing.Rectangle(nX, nY, 456, 20);
			strMessage = "zoom rings are in the default position, then zero your lens encoders";
			e.Graphics.DrawString(strMessage, fntNormal, brTxt, rect, strFormat);

			nY = m_lblTitle.Location.Y + m_lblTitle.Height + 8 + 50;
			rect = new System.Drawing.Rectangle(nX, nY, 456, 20);
			strMessage = "(shortest focal length and widest field of view). If your camera has an";
			e.Graphics.DrawString(strMessage, fntNormal, brTxt, rect, strFormat);

			nY = m_lblTitle.Location.Y + m_lblTitle.Height + 8 + 75;
			rect = new System.Drawing.Rectangle(nX, nY, 456, 20);
			strMessage = "encoder alignment button, press it.";
			e.Graphics.DrawString(strMessage, fntNormal, brTxt, rect, strFormat);

			// On every paint the button is moved to y 175 + 20 + 16 = 211 and x 224, which
			// replaces the constructor's placement.
			nY = nY + 20 + 16;
			nX = (this.Width / 2) - (m_btnOK.Width / 2) + 2;
			m_btnOK.Location = new Point(nX, nY);

		}
	}
}
