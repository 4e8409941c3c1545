namespace com.mivenia.transfer.dialogs
{
    public partial class DlgSignatur : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txtSignaturText;
        private System.Windows.Forms.RadioButton rdSignaturKombination;
        private System.Windows.Forms.RadioButton rdSignaturAutor;
        private System.Windows.Forms.RadioButton rdSignaturText;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtVerzeichnisFonts;
        private System.Windows.Forms.Button btnChooseFolderFonts;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cbFont;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cbColor;
        private System.Windows.Forms.ComboBox cbHintergrund;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox txtSizePercent;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.GroupBox gbPosition;
        private System.Windows.Forms.CheckBox chkGravity9;
        private System.Windows.Forms.CheckBox chkGravity8;
        private System.Windows.Forms.CheckBox chkGravity7;
        private System.Windows.Forms.CheckBox chkGravity6;
        private System.Windows.Forms.CheckBox chkGravity5;
        private System.Windows.Forms.CheckBox chkGravity4;
        private System.Windows.Forms.CheckBox chkGravity3;
        private System.Windows.Forms.CheckBox chkGravity2;
        private System.Windows.Forms.CheckBox chkGravity1;
        private System.Windows.Forms.GroupBox gbOffset;
        private System.Windows.Forms.RadioButton rdOffset;
        private System.Windows.Forms.RadioButton rdPostion;
        private System.Windows.Forms.TextBox txtOffsetY;
        private System.Windows.Forms.TextBox txtOffsetX;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgSignatur));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtSignaturText = new System.Windows.Forms.TextBox();
            this.rdSignaturKombination = new System.Windows.Forms.RadioButton();
            this.rdSignaturAutor = new System.Windows.Forms.RadioButton();
            this.rdSignaturText = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cbHintergrund = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cbColor = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cbFont = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnChooseFolderFonts = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.txtVerzeichnisFonts = new System.Windows.Forms.TextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.rdPostion = new System.Windows.Forms.RadioButton();
            this.gbOffset = new System.Windows.Forms.GroupBox();
            this.txtOffsetY = new System.Windows.Forms.TextBox();
            this.txtOffsetX = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.gbPosition = new System.Windows.Forms.GroupBox();
            this.chkGravity9 = new System.Windows.Forms.CheckBox();
            this.chkGravity8 = new System.Windows.Forms.CheckBox();
            this.chkGravity7 = new System.Windows.Forms.CheckBox();
            this.chkGravity6 = new System.Windows.Forms.CheckBox();
            this.chkGravity5 = new System.Windows.Forms.CheckBox();
            this.chkGravity4 = new System.Windows.Forms.CheckBox();
            this.chkGravity3 = new System.Windows.Forms.CheckBox();
            this.chkGravity2 = new System.Windows.Forms.CheckBox();
            this.chkGravity1 = new System.Windows.Forms.CheckBox();
            this.txtSizePercent = new System.Windows.Forms.TextBox();
            this.rdOffset = new System.Windows.Forms.RadioButton();
            this.label5 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.gbOffset.SuspendLayout();
            this.gbPosition.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtSignaturText);
            this.groupBox1.Controls.Add(this.rdSignaturKombination);
            this.groupBox1.Controls.Add(this.rdSignaturAutor);
            this.groupBox1.Controls.Add(this.rdSignaturText);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(380, 105);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Text der Signatur";
            // 
            // txtSignaturText
            // 
            this.txtSignaturText.Location = new System.Drawing.Point(123, 26);
            this.txtSignaturText.Name = "txtSignaturText";
            this.txtSignaturText.Size = new System.Drawing.Size(241, 20);
            this.txtSignaturText.TabIndex = 3;
            this.txtSignaturText.TextChanged += new System.EventHandler(this.TxtSignaturTextTextChanged);
            // 
            // rdSignaturKombination
            // 
            this.rdSignaturKombination.AutoSize = true;
            this.rdSignaturKombination.Location = new System.Drawing.Point(15, 74);
            this.rdSignaturKombination.Name = "rdSignaturKombination";
            this.rdSignaturKombination.Size = new System.Drawing.Size(192, 17);
            this.rdSignaturKombination.TabIndex = 2;
            this.rdSignaturKombination.TabStop = true;
            this.rdSignaturKombination.Text = "Kombination aus Text und Bildautor";
            this.rdSignaturKombination.UseVisualStyleBackColor = true;
            // 
            // rdSignaturAutor
            // 
            this.rdSignaturAutor.AutoSize = true;
            this.rdSignaturAutor.Location = new System.Drawing.Point(15, 51);
            this.rdSignaturAutor.Name = "rdSignaturAutor";
            this.rdSignaturAutor.Size = new System.Drawing.Size(122, 17);
            this.rdSignaturAutor.TabIndex = 1;
            this.rdSignaturAutor.TabStop = true;
            this.rdSignaturAutor.Text = "Bildautor verwenden";
            this.rdSignaturAutor.UseVisualStyleBackColor = true;
            // 
            // rdSignaturText
            // 
            this.rdSignaturText.AutoSize = true;
            this.rdSignaturText.Location = new System.Drawing.Point(15, 28);
            this.rdSignaturText.Name = "rdSignaturText";
            this.rdSignaturText.Size = new System.Drawing.Size(96, 17);
            this.rdSignaturText.TabIndex = 0;
            this.rdSignaturText.TabStop = true;
            this.rdSignaturText.Text = "Folgender Text";
            this.rdSignaturText.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cbHintergrund);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.cbColor);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.cbFont);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.btnChooseFolderFonts);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.txtVerzeichnisFonts);
            this.groupBox2.Location = new System.Drawing.Point(12, 123);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(380, 116);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Zeichensatz";
            // 
            // cbHintergrund
            // 
            this.cbHintergrund.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbHintergrund.FormattingEnabled = true;
            this.cbHintergrund.Items.AddRange(new object[] {
            "ohne",
            "hell",
            "dunkel"});
            this.cbHintergrund.Location = new System.Drawing.Point(258, 77);
            this.cbHintergrund.Name = "cbHintergrund";
            this.cbHintergrund.Size = new System.Drawing.Size(106, 21);
            this.cbHintergrund.TabIndex = 16;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(191, 80);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(62, 13);
            this.label4.TabIndex = 15;
            this.label4.Text = "Hintergrund";
            // 
            // cbColor
            // 
            this.cbColor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbColor.FormattingEnabled = true;
            this.cbColor.Items.AddRange(new object[] {
            "Schwarz",
            "Rot",
            "Grün",
            "Blau",
            "Gelb",
            "Hellblau",
            "Magenta",
            "Weiß"});
            this.cbColor.Location = new System.Drawing.Point(79, 77);
            this.cbColor.Name = "cbColor";
            this.cbColor.Size = new System.Drawing.Size(106, 21);
            this.cbColor.TabIndex = 14;
            this.cbColor.SelectedIndexChanged += new System.EventHandler(this.CbColorSelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 80);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(34, 13);
            this.label3.TabIndex = 13;
            this.label3.Text = "Farbe";
            // 
            // cbFont
            // 
            this.cbFont.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFont.FormattingEnabled = true;
            this.cbFont.Location = new System.Drawing.Point(79, 47);
            this.cbFont.Name = "cbFont";
            this.cbFont.Size = new System.Drawing.Size(285, 21);
            this.cbFont.TabIndex = 12;
            this.cbFont.SelectedIndexChanged += new System.EventHandler(this.CbFontSelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 51);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(28, 13);
            this.label2.TabIndex = 11;
            this.label2.Text = "Font";
            // 
            // btnChooseFolderFonts
            // 
            this.btnChooseFolderFonts.FlatAppearance.BorderSize = 0;
            this.btnChooseFolderFonts.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnChooseFolderFonts.Image = ((System.Drawing.Image)(resources.GetObject("btnChooseFolderFonts.Image")));
            this.btnChooseFolderFonts.Location = new System.Drawing.Point(342, 16);
            this.btnChooseFolderFonts.Name = "btnChooseFolderFonts";
            this.btnChooseFolderFonts.Size = new System.Drawing.Size(22, 22);
            this.btnChooseFolderFonts.TabIndex = 10;
            this.btnChooseFolderFonts.TabStop = false;
            this.btnChooseFolderFonts.UseVisualStyleBackColor = true;
            this.btnChooseFolderFonts.Click += new System.EventHandler(this.BtnChooseFolderFontsClick);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(61, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Verzeichnis";
            // 
            // txtVerzeichnisFonts
            // 
            this.txtVerzeichnisFonts.Location = new System.Drawing.Point(79, 19);
            this.txtVerzeichnisFonts.Name = "txtVerzeichnisFonts";
            this.txtVerzeichnisFonts.Size = new System.Drawing.Size(258, 20);
            this.txtVerzeichnisFonts.TabIndex = 4;
            this.txtVerzeichnisFonts.TextChanged += new System.EventHandler(this.TxtVerzeichnisFontsTextChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.rdPostion);
            this.groupBox3.Controls.Add(this.gbOffset);
            this.groupBox3.Controls.Add(this.gbPosition);
            this.groupBox3.Controls.Add(this.txtSizePercent);
            this.groupBox3.Controls.Add(this.rdOffset);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Location = new System.Drawing.Point(12, 245);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(380, 116);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Größe und Position";
            // 
            // rdPostion
            // 
            this.rdPostion.AutoSize = true;
            this.rdPostion.Location = new System.Drawing.Point(15, 51);
            this.rdPostion.Name = "rdPostion";
            this.rdPostion.Size = new System.Drawing.Size(62, 17);
            this.rdPostion.TabIndex = 16;
            this.rdPostion.TabStop = true;
            this.rdPostion.Text = "Position";
            this.rdPostion.UseVisualStyleBackColor = true;
            this.rdPostion.CheckedChanged += new System.EventHandler(this.RdPostionCheckedChanged);
            // 
            // gbOffset
            // 
            this.gbOffset.Controls.Add(this.txtOffsetY);
            this.gbOffset.Controls.Add(this.txtOffsetX);
            this.gbOffset.Controls.Add(this.label7);
            this.gbOffset.Controls.Add(this.label6);
            this.gbOffset.Location = new System.Drawing.Point(257, 23);
            this.gbOffset.Name = "gbOffset";
            this.gbOffset.Size = new System.Drawing.Size(107, 80);
            this.gbOffset.TabIndex = 15;
            this.gbOffset.TabStop = false;
            this.gbOffset.Text = "Offset [%]";
            // 
            // txtOffsetY
            // 
            this.txtOffsetY.Location = new System.Drawing.Point(34, 53);
            this.txtOffsetY.Name = "txtOffsetY";
            this.txtOffsetY.Size = new System.Drawing.Size(55, 20);
            this.txtOffsetY.TabIndex = 20;
            this.txtOffsetY.TextChanged += new System.EventHandler(this.TxtOffsetYTextChanged);
            // 
            // txtOffsetX
            // 
            this.txtOffsetX.Location = new System.Drawing.Point(34, 23);
            this.txtOffsetX.Name = "txtOffsetX";
            this.txtOffsetX.Size = new System.Drawing.Size(55, 20);
            this.txtOffsetX.TabIndex = 19;
            this.txtOffsetX.TextChanged += new System.EventHandler(this.TxtOffsetXTextChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(14, 56);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(14, 13);
            this.label7.TabIndex = 18;
            this.label7.Text = "Y";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(14, 28);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(14, 13);
            this.label6.TabIndex = 17;
            this.label6.Text = "X";
            // 
            // gbPosition
            // 
            this.gbPosition.Controls.Add(this.chkGravity9);
            this.gbPosition.Controls.Add(this.chkGravity8);
            this.gbPosition.Controls.Add(this.chkGravity7);
            this.gbPosition.Controls.Add(this.chkGravity6);
            this.gbPosition.Controls.Add(this.chkGravity5);
            this.gbPosition.Controls.Add(this.chkGravity4);
            this.gbPosition.Controls.Add(this.chkGravity3);
            this.gbPosition.Controls.Add(this.chkGravity2);
            this.gbPosition.Controls.Add(this.chkGravity1);
            this.gbPosition.Location = new System.Drawing.Point(152, 23);
            this.gbPosition.Name = "gbPosition";
            this.gbPosition.Size = new System.Drawing.Size(83, 80);
            this.gbPosition.TabIndex = 14;
            this.gbPosition.TabStop = false;
            this.gbPosition.Text = "Position";
            // 
            // chkGravity9
            // 
            this.chkGravity9.AutoSize = true;
            this.chkGravity9.Location = new System.Drawing.Point(48, 54);
            this.chkGravity9.Name = "chkGravity9";
            this.chkGravity9.Size = new System.Drawing.Size(15, 14);
            this.chkGravity9.TabIndex = 8;
            this.chkGravity9.UseVisualStyleBackColor = true;
            this.chkGravity9.CheckedChanged += new System.EventHandler(this.ChkGravity9CheckedChanged);
            // 
            // chkGravity8
            // 
            this.chkGravity8.AutoSize = true;
            this.chkGravity8.Location = new System.Drawing.Point(33, 54);
            this.chkGravity8.Name = "chkGravity8";
            this.chkGravity8.Size = new System.Drawing.Size(15, 14);
            this.chkGravity8.TabIndex = 7;
            this.chkGravity8.UseVisualStyleBackColor = true;
            this.chkGravity8.CheckedChanged += new System.EventHandler(this.ChkGravity8CheckedChanged);
            // 
            // chkGravity7
            // 
            this.chkGravity7.AutoSize = true;
            this.chkGravity7.Location = new System.Drawing.Point(18, 54);
            this.chkGravity7.Name = "chkGravity7";
            this.chkGravity7.Size = new System.Drawing.Size(15, 14);
            this.chkGravity7.TabIndex = 6;
            this.chkGravity7.UseVisualStyleBackColor = true;
            this.chkGravity7.CheckedChanged += new System.EventHandler(this.ChkGravity7CheckedChanged);
            // 
            // chkGravity6
            // 
            this.chkGravity6.AutoSize = true;
            this.chkGravity6.Location = new System.Drawing.Point(48, 40);
            this.chkGravity6.Name = "chkGravity6";
            this.chkGravity6.Size = new System.Drawing.Size(15, 14);
            this.chkGravity6.TabIndex = 5;
            this.chkGravity6.UseVisualStyleBackColor = true;
            this.chkGravity6.CheckedChanged += new System.EventHandler(this.ChkGravity6CheckedChanged);
            // 
            // chkGravity5
            // 
            this.chkGravity5.AutoSize = true;
            this.chkGravity5.Location = new System.Drawing.Point(33, 40);
            this.chkGravity5.Name = "chkGravity5";
            this.chkGravity5.Size = new System.Drawing.Size(15, 14);
            this.chkGravity5.TabIndex = 4;
            this.chkGravity5.UseVisualStyleBackColor = true;
            this.chkGravity5.CheckedChanged += new System.EventHandler(this.ChkGravity5CheckedChanged);
            // 
            // chkGravity4
            // 
            this.chkGravity4.AutoSize = true;
            this.chkGravity4.Location = new System.Drawing.Point(18, 40);
            this.chkGravity4.Name = "chkGravity4";
            this.chkGravity4.Size = new System.Drawing.Size(15, 14);
            this.chkGravity4.TabIndex = 3;
            this.chkGravity4.UseVisualStyleBackColor = true;
            this.chkGravity4.CheckedChanged += new System.EventHandler(this.ChkGravity4CheckedChanged);
            // 
            // chkGravity3
            // 
            this.chkGravity3.AutoSize = true;
            this.chkGravity3.Location = new System.Drawing.Point(48, 26);
            this.chkGravity3.Name = "chkGravity3";
            this.chkGravity3.Size = new System.Drawing.Size(15, 14);
            this.chkGravity3.TabIndex = 2;
            this.chkGravity3.UseVisualStyleBackColor = true;
            this.chkGravity3.CheckedChanged += new System.EventHandler(this.ChkGravity3CheckedChanged);
            // 
            // chkGravity2
            // 
            this.chkGravity2.AutoSize = true;
            this.chkGravity2.Location = new System.Drawing.Point(33, 26);
            this.chkGravity2.Name = "chkGravity2";
            this.chkGravity2.Size = new System.Drawing.Size(15, 14);
            this.chkGravity2.TabIndex = 1;
            this.chkGravity2.UseVisualStyleBackColor = true;
            this.chkGravity2.CheckedChanged += new System.EventHandler(this.ChkGravity2CheckedChanged);
            // 
            // chkGravity1
            // 
            this.chkGravity1.AutoSize = true;
            this.chkGravity1.Location = new System.Drawing.Point(18, 26);
            this.chkGravity1.Name = "chkGravity1";
            this.chkGravity1.Size = new System.Drawing.Size(15, 14);
            this.chkGravity1.TabIndex = 0;
            this.chkGravity1.UseVisualStyleBackColor = true;
            this.chkGravity1.CheckedChanged += new System.EventHandler(this.ChkGravity1CheckedChanged);
            // 
            // txtSizePercent
            // 
            this.txtSizePercent.Location = new System.Drawing.Point(82, 23);
            this.txtSizePercent.MaxLength = 2;
            this.txtSizePercent.Name = "txtSizePercent";
            this.txtSizePercent.Size = new System.Drawing.Size(55, 20);
            this.txtSizePercent.TabIndex = 13;
            this.txtSizePercent.TextChanged += new System.EventHandler(this.TxtPercentChanged);
            // 
            // rdOffset
            // 
            this.rdOffset.AutoSize = true;
            this.rdOffset.Location = new System.Drawing.Point(15, 74);
            this.rdOffset.Name = "rdOffset";
            this.rdOffset.Size = new System.Drawing.Size(70, 17);
            this.rdOffset.TabIndex = 16;
            this.rdOffset.TabStop = true;
            this.rdOffset.Text = "Offset [%]";
            this.rdOffset.UseVisualStyleBackColor = true;
            this.rdOffset.CheckedChanged += new System.EventHandler(this.RdOffsetCheckedChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(15, 26);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 13);
            this.label5.TabIndex = 12;
            this.label5.Text = "Größe [%]";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(235, 374);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.BtnOKClick);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(316, 374);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Abbrechen";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancelClick);
            // 
            // DlgSignatur
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(409, 408);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgSignatur";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Signatur konfigurieren";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.gbOffset.ResumeLayout(false);
            this.gbOffset.PerformLayout();
            this.gbPosition.ResumeLayout(false);
            this.gbPosition.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
