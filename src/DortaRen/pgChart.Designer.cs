namespace DortaRen
{
    partial class pgChart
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
            this.m_btnBrowse = new System.Windows.Forms.Button();
            this.m_txtDirectory = new System.Windows.Forms.TextBox();
            this.m_pbChessboard = new System.Windows.Forms.PictureBox();
            this.m_btnTest = new System.Windows.Forms.Button();
            this.m_cmbChartType = new System.Windows.Forms.ComboBox();
            this.m_lblChartType = new System.Windows.Forms.Label();
            this.m_lblBlurMax = new System.Windows.Forms.Label();
            this.m_lblBurMin = new System.Windows.Forms.Label();
            this.m_lblTotalBlur = new System.Windows.Forms.Label();
            this.m_txtMaxBlur = new System.Windows.Forms.TextBox();
            this.m_txtMinBlur = new System.Windows.Forms.TextBox();
            this.m_txtTotalBlur = new System.Windows.Forms.TextBox();
            this.m_lblStdDev = new System.Windows.Forms.Label();
            this.m_txtStdDev = new System.Windows.Forms.TextBox();
            this.m_lblAvgCnt = new System.Windows.Forms.Label();
            this.m_txtAvgTotalBlur = new System.Windows.Forms.TextBox();
            this.m_btnClustering = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbChessboard)).BeginInit();
            this.SuspendLayout();
            // 
            // m_btnBrowse
            // 
            this.m_btnBrowse.Location = new System.Drawing.Point(1192, 235);
            this.m_btnBrowse.Name = "m_btnBrowse";
            this.m_btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.m_btnBrowse.TabIndex = 1;
            this.m_btnBrowse.Text = "Browse";
            this.m_btnBrowse.UseVisualStyleBackColor = true;
            this.m_btnBrowse.Click += new System.EventHandler(this.m_btnBrowse_Click);
            // 
            // m_txtDirectory
            // 
            this.m_txtDirectory.Enabled = false;
            this.m_txtDirectory.Location = new System.Drawing.Point(1192, 207);
            this.m_txtDirectory.Name = "m_txtDirectory";
            this.m_txtDirectory.Size = new System.Drawing.Size(155, 22);
            this.m_txtDirectory.TabIndex = 2;
            // 
            // m_pbChessboard
            // 
            this.m_pbChessboard.Location = new System.Drawing.Point(1192, 71);
            this.m_pbChessboard.Name = "m_pbChessboard";
            this.m_pbChessboard.Size = new System.Drawing.Size(155, 116);
            this.m_pbChessboard.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.m_pbChessboard.TabIndex = 3;
            this.m_pbChessboard.TabStop = false;
            // 
            // m_btnTest
            // 
            this.m_btnTest.Location = new System.Drawing.Point(1192, 264);
            this.m_btnTest.Name = "m_btnTest";
            this.m_btnTest.Size = new System.Drawing.Size(75, 23);
            this.m_btnTest.TabIndex = 4;
            this.m_btnTest.Text = "Test";
            this.m_btnTest.UseVisualStyleBackColor = true;
            this.m_btnTest.Click += new System.EventHandler(this.m_btnTest_Click);
            // 
            // m_cmbChartType
            // 
            this.m_cmbChartType.FormattingEnabled = true;
            this.m_cmbChartType.Items.AddRange(new object[] {
            "Line",
            "Point"});
            this.m_cmbChartType.Location = new System.Drawing.Point(1267, 303);
            this.m_cmbChartType.Name = "m_cmbChartType";
            this.m_cmbChartType.Size = new System.Drawing.Size(75, 20);
            this.m_cmbChartType.TabIndex = 5;
            // 
            // m_lblChartType
            // 
            this.m_lblChartType.AutoSize = true;
            this.m_lblChartType.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblChartType.Location = new System.Drawing.Point(1190, 306);
            this.m_lblChartType.Name = "m_lblChartType";
            this.m_lblChartType.Size = new System.Drawing.Size(71, 17);
            this.m_lblChartType.TabIndex = 6;
            this.m_lblChartType.Text = "Chart type:";
            // 
            // m_lblBlurMax
            // 
            this.m_lblBlurMax.AutoSize = true;
            this.m_lblBlurMax.Location = new System.Drawing.Point(1211, 351);
            this.m_lblBlurMax.Name = "m_lblBlurMax";
            this.m_lblBlurMax.Size = new System.Drawing.Size(80, 12);
            this.m_lblBlurMax.TabIndex = 7;
            this.m_lblBlurMax.Text = "Max pixel value";
            // 
            // m_lblBurMin
            // 
            this.m_lblBurMin.AutoSize = true;
            this.m_lblBurMin.Location = new System.Drawing.Point(1211, 379);
            this.m_lblBurMin.Name = "m_lblBurMin";
            this.m_lblBurMin.Size = new System.Drawing.Size(81, 12);
            this.m_lblBurMin.TabIndex = 8;
            this.m_lblBurMin.Text = "Min pixel value ";
            // 
            // m_lblTotalBlur
            // 
            this.m_lblTotalBlur.AutoSize = true;
            this.m_lblTotalBlur.Location = new System.Drawing.Point(1193, 407);
            this.m_lblTotalBlur.Name = "m_lblTotalBlur";
            this.m_lblTotalBlur.Size = new System.Drawing.Size(100, 12);
            this.m_lblTotalBlur.TabIndex = 9;
            this.m_lblTotalBlur.Text = "Total blurry number";
            // 
            // m_txtMaxBlur
            // 
            this.m_txtMaxBlur.Location = new System.Drawing.Point(1297, 348);
            this.m_txtMaxBlur.Name = "m_txtMaxBlur";
            this.m_txtMaxBlur.Size = new System.Drawing.Size(45, 22);
            this.m_txtMaxBlur.TabIndex = 10;
            // 
            // m_txtMinBlur
            // 
            this.m_txtMinBlur.Location = new System.Drawing.Point(1297, 376);
            this.m_txtMinBlur.Name = "m_txtMinBlur";
            this.m_txtMinBlur.Size = new System.Drawing.Size(45, 22);
            this.m_txtMinBlur.TabIndex = 11;
            // 
            // m_txtTotalBlur
            // 
            this.m_txtTotalBlur.Location = new System.Drawing.Point(1297, 404);
            this.m_txtTotalBlur.Name = "m_txtTotalBlur";
            this.m_txtTotalBlur.Size = new System.Drawing.Size(45, 22);
            this.m_txtTotalBlur.TabIndex = 12;
            // 
            // m_lblStdDev
            // 
            this.m_lblStdDev.AutoSize = true;
            this.m_lblStdDev.Location = new System.Drawing.Point(1241, 433);
            this.m_lblStdDev.Name = "m_lblStdDev";
            this.m_lblStdDev.Size = new System.Drawing.Size(50, 12);
            this.m_lblStdDev.TabIndex = 13;
            this.m_lblStdDev.Text = "Deviation";
            // 
            // m_txtStdDev
            // 
            this.m_txtStdDev.Location = new System.Drawing.Point(1297, 432);
            this.m_txtStdDev.Name = "m_txtStdDev";
            this.m_txtStdDev.Size = new System.Drawing.Size(45, 22);
            this.m_txtStdDev.TabIndex = 14;
            // 
            // m_lblAvgCnt
            // 
            this.m_lblAvgCnt.AutoSize = true;
            this.m_lblAvgCnt.Location = new System.Drawing.Point(1183, 463);
            this.m_lblAvgCnt.Name = "m_lblAvgCnt";
            this.m_lblAvgCnt.Size = new System.Drawing.Size(110, 12);
            this.m_lblAvgCnt.TabIndex = 15;
            this.m_lblAvgCnt.Text = "Avarge blurry number";
            // 
            // m_txtAvgTotalBlur
            // 
            this.m_txtAvgTotalBlur.Location = new System.Drawing.Point(1297, 460);
            this.m_txtAvgTotalBlur.Name = "m_txtAvgTotalBlur";
            this.m_txtAvgTotalBlur.Size = new System.Drawing.Size(45, 22);
            this.m_txtAvgTotalBlur.TabIndex = 16;
            // 
            // m_btnClustering
            // 
            this.m_btnClustering.Location = new System.Drawing.Point(1192, 493);
            this.m_btnClustering.Name = "m_btnClustering";
            this.m_btnClustering.Size = new System.Drawing.Size(75, 23);
            this.m_btnClustering.TabIndex = 17;
            this.m_btnClustering.Text = "Clustering";
            this.m_btnClustering.UseVisualStyleBackColor = true;
            this.m_btnClustering.Click += new System.EventHandler(this.m_btnClustering_Click);
            // 
            // pgChart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1359, 537);
            this.Controls.Add(this.m_btnClustering);
            this.Controls.Add(this.m_txtAvgTotalBlur);
            this.Controls.Add(this.m_lblAvgCnt);
            this.Controls.Add(this.m_txtStdDev);
            this.Controls.Add(this.m_lblStdDev);
            this.Controls.Add(this.m_txtTotalBlur);
            this.Controls.Add(this.m_txtMinBlur);
            this.Controls.Add(this.m_txtMaxBlur);
            this.Controls.Add(this.m_lblTotalBlur);
            this.Controls.Add(this.m_lblBurMin);
            this.Controls.Add(this.m_lblBlurMax);
            this.Controls.Add(this.m_lblChartType);
            this.Controls.Add(this.m_cmbChartType);
            this.Controls.Add(this.m_btnTest);
            this.Controls.Add(this.m_pbChessboard);
            this.Controls.Add(this.m_txtDirectory);
            this.Controls.Add(this.m_btnBrowse);
            this.Name = "pgChart";
            this.Text = "chart";
            ((System.ComponentModel.ISupportInitialize)(this.m_pbChessboard)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button m_btnBrowse;
        private System.Windows.Forms.TextBox m_txtDirectory;
        private System.Windows.Forms.PictureBox m_pbChessboard;
        private System.Windows.Forms.Button m_btnTest;
        private System.Windows.Forms.ComboBox m_cmbChartType;
        private System.Windows.Forms.Label m_lblChartType;
        private System.Windows.Forms.Label m_lblBlurMax;
        private System.Windows.Forms.Label m_lblBurMin;
        private System.Windows.Forms.Label m_lblTotalBlur;
        private System.Windows.Forms.TextBox m_txtMaxBlur;
        private System.Windows.Forms.TextBox m_txtMinBlur;
        private System.Windows.Forms.TextBox m_txtTotalBlur;
        private System.Windows.Forms.Label m_lblStdDev;
        private System.Windows.Forms.TextBox m_txtStdDev;
        private System.Windows.Forms.Label m_lblAvgCnt;
        private System.Windows.Forms.TextBox m_txtAvgTotalBlur;
        private System.Windows.Forms.Button m_btnClustering;
    }
}
