namespace Thesaurus
{
    partial class dlgThesaurus
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dlgThesaurus));
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.lblProgress = new System.Windows.Forms.Label();
            this.btnAbbrechen = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.txtSeparator = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cbEncoding = new System.Windows.Forms.ComboBox();
            this.txtBoxFile = new System.Windows.Forms.RichTextBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnOpenFile = new System.Windows.Forms.Button();
            this.btnAbout = new System.Windows.Forms.PictureBox();
            this.btnWortBaum = new System.Windows.Forms.Button();
            this.btnWortConnect = new System.Windows.Forms.Button();
            this.btnKategorieConnect = new System.Windows.Forms.Button();
            this.btnKategorieBaum = new System.Windows.Forms.Button();
            this.btnOrtConnect = new System.Windows.Forms.Button();
            this.btnOrtBaum = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.btnAbout)).BeginInit();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.Location = new System.Drawing.Point(12, 342);
            this.progressBar.Maximum = 1000;
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(227, 22);
            this.progressBar.Step = 1;
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar.TabIndex = 10;
            this.progressBar.Visible = false;
            // 
            // lblProgress
            // 
            this.lblProgress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblProgress.AutoSize = true;
            this.lblProgress.Location = new System.Drawing.Point(12, 326);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(31, 13);
            this.lblProgress.TabIndex = 11;
            this.lblProgress.Text = "Hallo";
            this.lblProgress.Visible = false;
            // 
            // btnAbbrechen
            // 
            this.btnAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAbbrechen.Location = new System.Drawing.Point(245, 342);
            this.btnAbbrechen.Name = "btnAbbrechen";
            this.btnAbbrechen.Size = new System.Drawing.Size(75, 22);
            this.btnAbbrechen.TabIndex = 10;
            this.btnAbbrechen.Text = "Abbrechen";
            this.btnAbbrechen.UseVisualStyleBackColor = true;
            this.btnAbbrechen.Visible = false;
            this.btnAbbrechen.Click += new System.EventHandler(this.btnAbbrechen_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // txtSeparator
            // 
            this.txtSeparator.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSeparator.Location = new System.Drawing.Point(204, 16);
            this.txtSeparator.Name = "txtSeparator";
            this.txtSeparator.Size = new System.Drawing.Size(25, 21);
            this.txtSeparator.TabIndex = 2;
            this.txtSeparator.Text = ";";
            this.txtSeparator.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtSeparator.TextChanged += new System.EventHandler(this.txtSeparator_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(130, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 13);
            this.label1.TabIndex = 23;
            this.label1.Text = "Trennzeichen";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(234, 19);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(55, 13);
            this.label2.TabIndex = 24;
            this.label2.Text = "Kodierung";
            // 
            // cbEncoding
            // 
            this.cbEncoding.FormattingEnabled = true;
            this.cbEncoding.Items.AddRange(new object[] {
            "ASCII",
            "Unicode",
            "UTF-7",
            "UTF-8",
            "UTF-32"});
            this.cbEncoding.Location = new System.Drawing.Point(290, 16);
            this.cbEncoding.Name = "cbEncoding";
            this.cbEncoding.Size = new System.Drawing.Size(76, 21);
            this.cbEncoding.TabIndex = 3;
            this.cbEncoding.Text = "UTF-7";
            this.cbEncoding.SelectedIndexChanged += new System.EventHandler(this.cbEncoding_SelectedIndexChanged);
            // 
            // txtBoxFile
            // 
            this.txtBoxFile.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBoxFile.BackColor = System.Drawing.SystemColors.Window;
            this.txtBoxFile.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtBoxFile.Location = new System.Drawing.Point(15, 55);
            this.txtBoxFile.Name = "txtBoxFile";
            this.txtBoxFile.ReadOnly = true;
            this.txtBoxFile.Size = new System.Drawing.Size(386, 194);
            this.txtBoxFile.TabIndex = 32;
            this.txtBoxFile.Text = "";
            this.txtBoxFile.WordWrap = false;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(326, 342);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 22);
            this.btnClose.TabIndex = 11;
            this.btnClose.Text = "Schließen";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnOpenFile
            // 
            this.btnOpenFile.AutoSize = true;
            this.btnOpenFile.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnOpenFile.Location = new System.Drawing.Point(15, 12);
            this.btnOpenFile.Name = "btnOpenFile";
            this.btnOpenFile.Size = new System.Drawing.Size(111, 26);
            this.btnOpenFile.TabIndex = 1;
            this.btnOpenFile.Text = "Datei öffnen...";
            this.btnOpenFile.UseVisualStyleBackColor = true;
            this.btnOpenFile.Click += new System.EventHandler(this.btnOpenFile_Click);
            // 
            // btnAbout
            // 
            this.btnAbout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAbout.Image = global::Thesaurus.Properties.Resources.Help;
            this.btnAbout.Location = new System.Drawing.Point(385, 19);
            this.btnAbout.Name = "btnAbout";
            this.btnAbout.Size = new System.Drawing.Size(16, 16);
            this.btnAbout.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnAbout.TabIndex = 33;
            this.btnAbout.TabStop = false;
            this.btnAbout.Click += new System.EventHandler(this.btnAbout_Click);
            // 
            // btnWortBaum
            // 
            this.btnWortBaum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnWortBaum.AutoSize = true;
            this.btnWortBaum.Image = ((System.Drawing.Image)(resources.GetObject("btnWortBaum.Image")));
            this.btnWortBaum.Location = new System.Drawing.Point(72, 264);
            this.btnWortBaum.Name = "btnWortBaum";
            this.btnWortBaum.Size = new System.Drawing.Size(54, 51);
            this.btnWortBaum.TabIndex = 5;
            this.btnWortBaum.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnWortBaum.UseVisualStyleBackColor = true;
            this.btnWortBaum.Click += new System.EventHandler(this.btnWortBaum_Click);
            // 
            // btnWortConnect
            // 
            this.btnWortConnect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnWortConnect.AutoSize = true;
            this.btnWortConnect.Image = ((System.Drawing.Image)(resources.GetObject("btnWortConnect.Image")));
            this.btnWortConnect.Location = new System.Drawing.Point(12, 264);
            this.btnWortConnect.Name = "btnWortConnect";
            this.btnWortConnect.Size = new System.Drawing.Size(54, 51);
            this.btnWortConnect.TabIndex = 4;
            this.btnWortConnect.UseVisualStyleBackColor = true;
            this.btnWortConnect.Click += new System.EventHandler(this.btnWortConnect_Click);
            // 
            // btnKategorieConnect
            // 
            this.btnKategorieConnect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnKategorieConnect.AutoSize = true;
            this.btnKategorieConnect.Image = ((System.Drawing.Image)(resources.GetObject("btnKategorieConnect.Image")));
            this.btnKategorieConnect.Location = new System.Drawing.Point(132, 264);
            this.btnKategorieConnect.Name = "btnKategorieConnect";
            this.btnKategorieConnect.Size = new System.Drawing.Size(54, 51);
            this.btnKategorieConnect.TabIndex = 6;
            this.btnKategorieConnect.UseVisualStyleBackColor = true;
            this.btnKategorieConnect.Click += new System.EventHandler(this.btnKategorieConnect_Click);
            // 
            // btnKategorieBaum
            // 
            this.btnKategorieBaum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnKategorieBaum.AutoSize = true;
            this.btnKategorieBaum.Image = ((System.Drawing.Image)(resources.GetObject("btnKategorieBaum.Image")));
            this.btnKategorieBaum.Location = new System.Drawing.Point(192, 264);
            this.btnKategorieBaum.Name = "btnKategorieBaum";
            this.btnKategorieBaum.Size = new System.Drawing.Size(54, 51);
            this.btnKategorieBaum.TabIndex = 7;
            this.btnKategorieBaum.UseVisualStyleBackColor = true;
            this.btnKategorieBaum.Click += new System.EventHandler(this.btnKategorieBaum_Click);
            // 
            // btnOrtConnect
            // 
            this.btnOrtConnect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOrtConnect.AutoSize = true;
            this.btnOrtConnect.Image = ((System.Drawing.Image)(resources.GetObject("btnOrtConnect.Image")));
            this.btnOrtConnect.Location = new System.Drawing.Point(252, 264);
            this.btnOrtConnect.Name = "btnOrtConnect";
            this.btnOrtConnect.Size = new System.Drawing.Size(54, 51);
            this.btnOrtConnect.TabIndex = 8;
            this.btnOrtConnect.UseVisualStyleBackColor = true;
            this.btnOrtConnect.Click += new System.EventHandler(this.btnOrtConnect_Click);
            // 
            // btnOrtBaum
            // 
            this.btnOrtBaum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOrtBaum.AutoSize = true;
            this.btnOrtBaum.Image = ((System.Drawing.Image)(resources.GetObject("btnOrtBaum.Image")));
            this.btnOrtBaum.Location = new System.Drawing.Point(312, 264);
            this.btnOrtBaum.Name = "btnOrtBaum";
            this.btnOrtBaum.Size = new System.Drawing.Size(54, 51);
            this.btnOrtBaum.TabIndex = 9;
            this.btnOrtBaum.UseVisualStyleBackColor = true;
            this.btnOrtBaum.Click += new System.EventHandler(this.btnOrtBaum_Click);
            // 
            // dlgThesaurus
            // 
            this.AcceptButton = this.btnOpenFile;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.ClientSize = new System.Drawing.Size(419, 376);
            this.Controls.Add(this.btnAbout);
            this.Controls.Add(this.btnOpenFile);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnWortBaum);
            this.Controls.Add(this.btnWortConnect);
            this.Controls.Add(this.btnKategorieConnect);
            this.Controls.Add(this.btnKategorieBaum);
            this.Controls.Add(this.btnOrtConnect);
            this.Controls.Add(this.btnOrtBaum);
            this.Controls.Add(this.txtBoxFile);
            this.Controls.Add(this.cbEncoding);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtSeparator);
            this.Controls.Add(this.lblProgress);
            this.Controls.Add(this.btnAbbrechen);
            this.Controls.Add(this.progressBar);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(420, 300);
            this.Name = "dlgThesaurus";
            this.Text = "mivenia - Thesaurus";
            ((System.ComponentModel.ISupportInitialize)(this.btnAbout)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Label lblProgress;
        private System.Windows.Forms.Button btnAbbrechen;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.TextBox txtSeparator;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cbEncoding;
        private System.Windows.Forms.RichTextBox txtBoxFile;
        private System.Windows.Forms.Button btnOrtBaum;
        private System.Windows.Forms.Button btnOrtConnect;
        private System.Windows.Forms.Button btnKategorieBaum;
        private System.Windows.Forms.Button btnKategorieConnect;
        private System.Windows.Forms.Button btnWortConnect;
        private System.Windows.Forms.Button btnWortBaum;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnOpenFile;
        private System.Windows.Forms.PictureBox btnAbout;
    }
}
