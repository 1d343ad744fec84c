using System.Drawing;
using System.Windows.Forms;
using CsFont;
using CsView;

namespace VPTool
{
    partial class pgFocusMapping
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_lblTitle = new System.Windows.Forms.Label();
            this.m_btnDone = new CsView.VPPrimaryBtn();
            this.m_btnCancel = new CsView.VPSecondaryBtn();
            this.m_lblContext = new System.Windows.Forms.Label();
            this.m_txtInputFocus = new CustomTextBoxLargerWithPic(200, 35);
            this.m_pbAdd = new System.Windows.Forms.PictureBox();
            this.m_lblInputFocus = new System.Windows.Forms.Label();
            this.m_lblEncdrMapping = new System.Windows.Forms.Label();
            this.m_CtrlBass = new CustomScrollArea(480, 10);
            this.m_pnlData = new System.Windows.Forms.Panel();
            this.m_lblDeleteHint = new System.Windows.Forms.Label();
            this.m_pbDeleteHint = new System.Windows.Forms.PictureBox();
            this.m_pbHint = new System.Windows.Forms.PictureBox();
            this.m_lblInputErr = new System.Windows.Forms.Label();
            this.m_pbDivid = new System.Windows.Forms.PictureBox();
            // 
            // m_pbDivid
            // 
            this.m_pbDivid.Image = VPTool.Properties.Resources.Divider;
            // 
            // m_lblInputErr
            // 
            this.m_lblInputErr.Name = "m_lblInputErr";
            this.m_lblInputErr.TabIndex = 11;
            this.m_lblInputErr.Text = "Value already exists";
            this.m_lblInputErr.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[0], 12F, System.Drawing.GraphicsUnit.Pixel);
            this.m_lblInputErr.ForeColor = System.Drawing.ColorTranslator.FromHtml(m_sColorRed);
            this.m_lblInputErr.Visible = false;
            this.m_lblInputErr.Size = new System.Drawing.Size(100, 16);
            // 
            // m_pbHint
            // 
            this.m_pbHint.Image = VPTool.Properties.Resources.HintWhite;
            this.m_pbHint.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.m_pbHint.Size = new System.Drawing.Size(16, 16);
            this.m_pbHint.MouseHover += new System.EventHandler(this.M_pbHint_MouseHover);
            // 
            // m_pbDeleteHint
            // 
            this.m_pbDeleteHint.Image = VPTool.Properties.Resources.HintDark;
            this.m_pbDeleteHint.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.m_pbDeleteHint.Size = new System.Drawing.Size(16, 16);
            // 
            // m_lblDeleteHint
            // 
            this.m_lblDeleteHint.Text = "To delete previously entered focus data, go to calibration history.";
            this.m_lblDeleteHint.AutoSize = false;
            this.m_lblDeleteHint.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[0], 14F, System.Drawing.GraphicsUnit.Pixel);
            this.m_lblDeleteHint.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblDeleteHint.ForeColor = System.Drawing.ColorTranslator.FromHtml("#B6C3D6");
            this.m_lblDeleteHint.Name = "m_lblDeleteHint";
            this.m_lblDeleteHint.TabIndex = 10;
            // 
            // m_pnlData
            // 
            this.m_pnlData.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_pnlData.Dock = System.Windows.Forms.DockStyle.None;
            this.m_pnlData.Location = new System.Drawing.Point(15, 9);
            this.m_pnlData.Name = "m_pnlData";
            this.m_pnlData.Size = new System.Drawing.Size(155, 15);
            this.m_pnlData.TabIndex = 9;
            this.m_pnlData.BackColor = System.Drawing.ColorTranslator.FromHtml("#212A39");
            this.m_pnlData.AutoScroll = false;
            this.m_pnlData.Controls.Add(this.m_lblEncdrMapping);
            this.m_pnlData.Controls.Add(this.m_lblInputFocus);
            this.m_pnlData.Controls.Add(this.m_pbHint);
            // 
            // m_CtrlBass
            // 
            this.m_CtrlBass.PnlDataBass.Controls.Add(this.m_pnlData);
            this.m_CtrlBass.MaximumSize = new System.Drawing.Size(450, 350);
            this.m_CtrlBass.Visible = false;
            // 
            // m_lblInputFocus
            // 
            this.m_lblInputFocus.Text = "Input focus (m)";
            this.m_lblInputFocus.AutoSize = true;
            this.m_lblInputFocus.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14F, System.Drawing.GraphicsUnit.Pixel);
            this.m_lblInputFocus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblInputFocus.ForeColor = System.Drawing.ColorTranslator.FromHtml("#B6C3D6");
            this.m_lblInputFocus.Name = "m_lblInputFocus";
            this.m_lblInputFocus.TabIndex = 8;
            // 
            // m_lblEncdrMapping
            // 
            this.m_lblEncdrMapping.Text = "Encoder mapping";
            this.m_lblEncdrMapping.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 14F, System.Drawing.GraphicsUnit.Pixel);
            this.m_lblEncdrMapping.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblEncdrMapping.ForeColor = System.Drawing.ColorTranslator.FromHtml("#B6C3D6");
            this.m_lblEncdrMapping.Name = "m_lblEncdrMapping";
            this.m_lblEncdrMapping.TabIndex = 7;
            // 
            // m_pbAdd
            // 
            this.m_pbAdd.Name = "m_pbAdd";
            this.m_pbAdd.Image = VPTool.Properties.Resources.IconAdd_disable;
            this.m_pbAdd.ForeColor = System.Drawing.ColorTranslator.FromHtml("#212A39");
            this.m_pbAdd.MouseClick += new System.Windows.Forms.MouseEventHandler(this.M_btnAdd_MouseClick);
            this.m_pbAdd.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.m_pbAdd.Size = new System.Drawing.Size(108, 36);
            this.m_pbAdd.MouseDown += new System.Windows.Forms.MouseEventHandler(this.M_pb_MouseDown);
            this.m_pbAdd.MouseUp += new System.Windows.Forms.MouseEventHandler(this.M_pb_MouseUp);
            this.m_pbAdd.TabIndex = 6;
            // 
            // m_txtInputFocus
            // 
            this.m_txtInputFocus.Name = "m_txtInputFocus";
            this.m_txtInputFocus.WatermarkText = "Focus ring setting";
            this.m_txtInputFocus.BackColor = System.Drawing.ColorTranslator.FromHtml("#364356");
            this.m_txtInputFocus.BorderColor = System.Drawing.ColorTranslator.FromHtml("#00B3E3");
            this.m_txtInputFocus.textBox1.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
            this.m_txtInputFocus.BorderFocusColor = System.Drawing.ColorTranslator.FromHtml("#00B3E3");
            this.m_txtInputFocus.TabIndex = 5;
            this.m_txtInputFocus.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[0], 16F, System.Drawing.GraphicsUnit.Pixel);
            this.m_txtInputFocus.PbImg = VPTool.Properties.Resources.Delete_white;
            this.m_txtInputFocus.m_pb.MouseClick += new System.Windows.Forms.MouseEventHandler(this.M_pb_MouseClick);
            this.m_txtInputFocus.m_pb.Visible = false;
            this.m_txtInputFocus.textBox1.GotFocus += new System.EventHandler(this.M_txtInputFocus_GotFocus);
            this.m_txtInputFocus.textBox1.LostFocus += new System.EventHandler(this.TextBox1_LostFocus);
            this.m_txtInputFocus.textBox1.TextChanged += new System.EventHandler(this.TextBox1_TextChanged);
            // 
            // m_lblContext
            // 
            this.m_lblContext.Text = "Enter a focus ring setting (in meters) and click “+”. Add additional input focus values as needed.";
            this.m_lblContext.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[0], 14F, System.Drawing.GraphicsUnit.Pixel);
            this.m_lblContext.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblContext.ForeColor = System.Drawing.ColorTranslator.FromHtml("#D5E2F2");
            this.m_lblContext.Name = "m_lblContext";
            this.m_lblContext.TabIndex = 4;
            // 
            // m_btnDone
            // 
            this.m_btnDone.Text = "Done (0)";
            this.m_btnDone.Name = "m_btnDone";
            this.m_btnDone.UseVisualStyleBackColor = true;
            this.m_btnDone.ForeColor = System.Drawing.ColorTranslator.FromHtml("#212A39");
            this.m_btnDone.MouseClick += new System.Windows.Forms.MouseEventHandler(this.M_btnDone_MouseClick);
            this.m_btnDone.Size = new System.Drawing.Size(108, 36);
            this.m_btnDone.m_font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 16F, System.Drawing.GraphicsUnit.Pixel);
            this.m_btnDone.TabIndex = 3;
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.ForeColor = System.Drawing.ColorTranslator.FromHtml("#212A39");
            this.m_btnCancel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.M_btnCancel_MouseClick);
            this.m_btnCancel.Size = new System.Drawing.Size(108, 36);
            this.m_btnCancel.m_font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 16F, System.Drawing.GraphicsUnit.Pixel);
            this.m_btnCancel.TabIndex = 2;
            // 
            // m_lblTitle
            // 
            this.m_lblTitle.Text = "Add focus data";
            this.m_lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblTitle.Font = new System.Drawing.Font(CsFont.PrivateFont.pfc.Families[2], 18F, System.Drawing.GraphicsUnit.Pixel);
            this.m_lblTitle.ForeColor = System.Drawing.ColorTranslator.FromHtml("#FFFFFF");
            this.m_lblTitle.Name = "m_lblTitle";
            this.m_lblTitle.AutoSize = true;
            this.m_lblTitle.TabIndex = 1;
            // 
            // pgFocusMapping
            // 
            this.Controls.Add(this.m_lblTitle);
            this.Controls.Add(this.m_btnDone);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_lblContext);
            this.Controls.Add(this.m_txtInputFocus);
            this.Controls.Add(this.m_lblInputErr);
            this.Controls.Add(this.m_pbAdd);
            this.Controls.Add(this.m_CtrlBass);
            this.Controls.Add(this.m_lblDeleteHint);
            this.Controls.Add(this.m_pbDeleteHint);
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.BackColor = System.Drawing.ColorTranslator.FromHtml("#212A39");
            this.Text = "pgFocusMapping";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label m_lblTitle;
        private CsView.VPPrimaryBtn m_btnDone;
        private CsView.VPSecondaryBtn m_btnCancel;
        private System.Windows.Forms.Label m_lblContext;
        private CustomTextBoxLargerWithPic m_txtInputFocus;
        private System.Windows.Forms.PictureBox m_pbAdd;
        private System.Windows.Forms.Label m_lblInputFocus;
        private System.Windows.Forms.Label m_lblEncdrMapping;
        private CustomScrollArea m_CtrlBass;
        private System.Windows.Forms.Panel m_pnlData;
        private System.Windows.Forms.Label m_lblDeleteHint;
        private System.Windows.Forms.PictureBox m_pbDeleteHint;
        private System.Windows.Forms.PictureBox m_pbHint;
        private System.Windows.Forms.Label m_lblInputErr;
        private System.Windows.Forms.PictureBox m_pbDivid;
    }
}
