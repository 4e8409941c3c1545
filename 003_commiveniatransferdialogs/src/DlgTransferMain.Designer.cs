#pragma warning disable 1591

namespace com.mivenia.transfer.dialogs
{
    partial class DlgTransferMain
    {

        /// <remarks>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </remarks>
        private void InitializeComponentPart2()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgTransferMain));
            this.pVarianten.Controls.Add(this.gbVariante2);
            this.pVarianten.Controls.Add(this.gbVariante1);
            this.pVarianten.Controls.Add(this.gbVariante3);
            this.pVarianten.Controls.Add(this.gbVariante8);
            this.pVarianten.Controls.Add(this.gbVariante7);
            this.pVarianten.Controls.Add(this.gbVariante6);
            this.pVarianten.Controls.Add(this.gbVariante5);
            this.pVarianten.Controls.Add(this.gbVariante4);
            this.pVarianten.Location = new System.Drawing.Point(6, 19);
            this.pVarianten.Name = "pVarianten";
            this.pVarianten.Size = new System.Drawing.Size(504, 237);
            this.pVarianten.TabIndex = 50;
            // 
            // gbVariante2
            // 
            this.gbVariante2.Controls.Add(this.cbFarbraumVariante2);
            this.gbVariante2.Controls.Add(this.label53);
            this.gbVariante2.Controls.Add(this.btnListWorteV2);
            this.gbVariante2.Controls.Add(this.btnListKategorienV2);
            this.gbVariante2.Controls.Add(this.txtWortVariante2);
            this.gbVariante2.Controls.Add(this.label34);
            this.gbVariante2.Controls.Add(this.btnDeleteVariante2);
            this.gbVariante2.Controls.Add(this.txtKategorieVariante2);
            this.gbVariante2.Controls.Add(this.label12);
            this.gbVariante2.Controls.Add(this._cbDateiGroesseVariante2);
            this.gbVariante2.Controls.Add(this.label13);
            this.gbVariante2.Controls.Add(this._cbDateFormatVariante2);
            this.gbVariante2.Controls.Add(this.label14);
            this.gbVariante2.Location = new System.Drawing.Point(11, 106);
            this.gbVariante2.Name = "gbVariante2";
            this.gbVariante2.Size = new System.Drawing.Size(465, 92);
            this.gbVariante2.TabIndex = 50;
            this.gbVariante2.TabStop = false;
            this.gbVariante2.Text = "Variante 2";
            this.gbVariante2.Visible = false;
            // 
            // cbFarbraumVariante2
            // 
            this.cbFarbraumVariante2.FormattingEnabled = true;
            this.cbFarbraumVariante2.Items.AddRange(new object[] {
            "RGB",
            "CMYK",
            "Graustufen",
            "Original"});
            this.cbFarbraumVariante2.Location = new System.Drawing.Point(73, 65);
            this.cbFarbraumVariante2.Name = "cbFarbraumVariante2";
            this.cbFarbraumVariante2.Size = new System.Drawing.Size(76, 21);
            this.cbFarbraumVariante2.TabIndex = 52;
            this.cbFarbraumVariante2.Text = "Original";
            // 
            // label53
            // 
            this.label53.AutoSize = true;
            this.label53.Location = new System.Drawing.Point(9, 69);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(51, 13);
            this.label53.TabIndex = 51;
            this.label53.Text = "Farbraum";
            this.label53.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnListWorteV2
            // 
            this.btnListWorteV2.FlatAppearance.BorderSize = 0;
            this.btnListWorteV2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnListWorteV2.Image = ((System.Drawing.Image)(resources.GetObject("btnListWorteV2.Image")));
            this.btnListWorteV2.Location = new System.Drawing.Point(392, 41);
            this.btnListWorteV2.Name = "btnListWorteV2";
            this.btnListWorteV2.Size = new System.Drawing.Size(22, 22);
            this.btnListWorteV2.TabIndex = 50;
            this.btnListWorteV2.TabStop = false;
            this.btnListWorteV2.UseVisualStyleBackColor = true;
            this.btnListWorteV2.Click += new System.EventHandler(this.BtnListWorteV2Click);
            // 
            // btnListKategorienV2
            // 
            this.btnListKategorienV2.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnListKategorienV2.FlatAppearance.BorderSize = 0;
            this.btnListKategorienV2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnListKategorienV2.Image = ((System.Drawing.Image)(resources.GetObject("btnListKategorienV2.Image")));
            this.btnListKategorienV2.Location = new System.Drawing.Point(392, 17);
            this.btnListKategorienV2.Name = "btnListKategorienV2";
            this.btnListKategorienV2.Size = new System.Drawing.Size(22, 22);
            this.btnListKategorienV2.TabIndex = 49;
            this.btnListKategorienV2.TabStop = false;
            this.btnListKategorienV2.UseVisualStyleBackColor = true;
            this.btnListKategorienV2.Click += new System.EventHandler(this.BtnListKategorienV2Click);
            // 
            // txtWortVariante2
            // 
            this.txtWortVariante2.Location = new System.Drawing.Point(230, 42);
            this.txtWortVariante2.MaxLength = 30;
            this.txtWortVariante2.Name = "txtWortVariante2";
            this.txtWortVariante2.Size = new System.Drawing.Size(156, 20);
            this.txtWortVariante2.TabIndex = 48;
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(166, 46);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(60, 13);
            this.label34.TabIndex = 47;
            this.label34.Text = "Schlagwort";
            this.label34.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnDeleteVariante2
            // 
            this.btnDeleteVariante2.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnDeleteVariante2.FlatAppearance.BorderSize = 0;
            this.btnDeleteVariante2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDeleteVariante2.Image = ((System.Drawing.Image)(resources.GetObject("btnDeleteVariante2.Image")));
            this.btnDeleteVariante2.Location = new System.Drawing.Point(429, 19);
            this.btnDeleteVariante2.Name = "btnDeleteVariante2";
            this.btnDeleteVariante2.Size = new System.Drawing.Size(22, 22);
            this.btnDeleteVariante2.TabIndex = 46;
            this.btnDeleteVariante2.TabStop = false;
            this.btnDeleteVariante2.UseVisualStyleBackColor = true;
            this.btnDeleteVariante2.Click += new System.EventHandler(this.BtnDeleteVariante2Click);
            // 
            // txtKategorieVariante2
            // 
            this.txtKategorieVariante2.Location = new System.Drawing.Point(230, 18);
            this.txtKategorieVariante2.MaxLength = 30;
            this.txtKategorieVariante2.Name = "txtKategorieVariante2";
            this.txtKategorieVariante2.Size = new System.Drawing.Size(156, 20);
            this.txtKategorieVariante2.TabIndex = 19;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(166, 22);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(52, 13);
            this.label12.TabIndex = 18;
            this.label12.Text = "Kategorie";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cbDateiGroesseVariante2
            // 
            this._cbDateiGroesseVariante2.FormattingEnabled = true;
            this._cbDateiGroesseVariante2.Items.AddRange(new object[] {
            "klein",
            "mittel",
            "groß",
            "Original"});
            this._cbDateiGroesseVariante2.Location = new System.Drawing.Point(73, 18);
            this._cbDateiGroesseVariante2.Name = "_cbDateiGroesseVariante2";
            this._cbDateiGroesseVariante2.Size = new System.Drawing.Size(76, 21);
            this._cbDateiGroesseVariante2.TabIndex = 15;
            this._cbDateiGroesseVariante2.Text = "mittel";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(9, 22);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(59, 13);
            this.label13.TabIndex = 14;
            this.label13.Text = "Dateigröße";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cbDateFormatVariante2
            // 
            this._cbDateFormatVariante2.FormattingEnabled = true;
            this._cbDateFormatVariante2.Items.AddRange(new object[] {
            "JPG",
            "TIF",
            "PNG",
            "Original"});
            this._cbDateFormatVariante2.Location = new System.Drawing.Point(73, 42);
            this._cbDateFormatVariante2.Name = "_cbDateFormatVariante2";
            this._cbDateFormatVariante2.Size = new System.Drawing.Size(76, 21);
            this._cbDateFormatVariante2.TabIndex = 17;
            this._cbDateFormatVariante2.Text = "JPG";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(9, 46);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(61, 13);
            this.label14.TabIndex = 16;
            this.label14.Text = "Dateiformat";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbVariante1
            // 
            this.gbVariante1.Controls.Add(this.cbFarbraumVariante1);
            this.gbVariante1.Controls.Add(this.label43);
            this.gbVariante1.Controls.Add(this.btnAddVariante);
            this.gbVariante1.Controls.Add(this.btnListWorteV1);
            this.gbVariante1.Controls.Add(this.btnListKategorienV1);
            this.gbVariante1.Controls.Add(this.txtWortVariante1);
            this.gbVariante1.Controls.Add(this.label33);
            this.gbVariante1.Controls.Add(this.txtKategorieVariante1);
            this.gbVariante1.Controls.Add(this.label11);
            this.gbVariante1.Controls.Add(this._cbDateiGroesseVariante1);
            this.gbVariante1.Controls.Add(this.label9);
            this.gbVariante1.Controls.Add(this._cbDateFormatVariante1);
            this.gbVariante1.Controls.Add(this.label10);
            this.gbVariante1.Location = new System.Drawing.Point(11, 6);
            this.gbVariante1.Name = "gbVariante1";
            this.gbVariante1.Size = new System.Drawing.Size(465, 92);
            this.gbVariante1.TabIndex = 49;
            this.gbVariante1.TabStop = false;
            this.gbVariante1.Text = "Variante 1";
            // 
            // cbFarbraumVariante1
            // 
            this.cbFarbraumVariante1.FormattingEnabled = true;
            this.cbFarbraumVariante1.Items.AddRange(new object[] {
            "RGB",
            "CMYK",
            "Graustufen",
            "Original"});
            this.cbFarbraumVariante1.Location = new System.Drawing.Point(73, 65);
            this.cbFarbraumVariante1.Name = "cbFarbraumVariante1";
            this.cbFarbraumVariante1.Size = new System.Drawing.Size(76, 21);
            this.cbFarbraumVariante1.TabIndex = 50;
            this.cbFarbraumVariante1.Text = "Original";
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.Location = new System.Drawing.Point(9, 69);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(51, 13);
            this.label43.TabIndex = 49;
            this.label43.Text = "Farbraum";
            this.label43.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnAddVariante
            // 
            this.btnAddVariante.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnAddVariante.FlatAppearance.BorderSize = 0;
            this.btnAddVariante.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddVariante.Image = ((System.Drawing.Image)(resources.GetObject("btnAddVariante.Image")));
            this.btnAddVariante.Location = new System.Drawing.Point(429, 15);
            this.btnAddVariante.Name = "btnAddVariante";
            this.btnAddVariante.Size = new System.Drawing.Size(22, 22);
            this.btnAddVariante.TabIndex = 48;
            this.btnAddVariante.TabStop = false;
            this.btnAddVariante.UseVisualStyleBackColor = true;
            this.btnAddVariante.Click += new System.EventHandler(this.BtnAddVarianteClick);
            // 
            // btnListWorteV1
            // 
            this.btnListWorteV1.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnListWorteV1.FlatAppearance.BorderSize = 0;
            this.btnListWorteV1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnListWorteV1.Image = ((System.Drawing.Image)(resources.GetObject("btnListWorteV1.Image")));
            this.btnListWorteV1.Location = new System.Drawing.Point(392, 41);
            this.btnListWorteV1.Name = "btnListWorteV1";
            this.btnListWorteV1.Size = new System.Drawing.Size(22, 22);
            this.btnListWorteV1.TabIndex = 47;
            this.btnListWorteV1.TabStop = false;
            this.btnListWorteV1.UseVisualStyleBackColor = true;
            this.btnListWorteV1.Click += new System.EventHandler(this.BtnListWorteV1Click);
            // 
            // btnListKategorienV1
            // 
            this.btnListKategorienV1.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnListKategorienV1.FlatAppearance.BorderSize = 0;
            this.btnListKategorienV1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnListKategorienV1.Image = ((System.Drawing.Image)(resources.GetObject("btnListKategorienV1.Image")));
            this.btnListKategorienV1.Location = new System.Drawing.Point(392, 17);
            this.btnListKategorienV1.Name = "btnListKategorienV1";
            this.btnListKategorienV1.Size = new System.Drawing.Size(22, 22);
            this.btnListKategorienV1.TabIndex = 46;
            this.btnListKategorienV1.TabStop = false;
            this.btnListKategorienV1.UseVisualStyleBackColor = true;
            this.btnListKategorienV1.Click += new System.EventHandler(this.BtnListKategorienV1Click);
            // 
            // txtWortVariante1
            // 
            this.txtWortVariante1.Location = new System.Drawing.Point(230, 42);
            this.txtWortVariante1.MaxLength = 30;
            this.txtWortVariante1.Name = "txtWortVariante1";
            this.txtWortVariante1.Size = new System.Drawing.Size(156, 20);
            this.txtWortVariante1.TabIndex = 17;
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(166, 46);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(60, 13);
            this.label33.TabIndex = 20;
            this.label33.Text = "Schlagwort";
            this.label33.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtKategorieVariante1
            // 
            this.txtKategorieVariante1.Location = new System.Drawing.Point(230, 18);
            this.txtKategorieVariante1.MaxLength = 30;
            this.txtKategorieVariante1.Name = "txtKategorieVariante1";
            this.txtKategorieVariante1.Size = new System.Drawing.Size(156, 20);
            this.txtKategorieVariante1.TabIndex = 15;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(166, 22);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(52, 13);
            this.label11.TabIndex = 18;
            this.label11.Text = "Kategorie";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cbDateiGroesseVariante1
            // 
            this._cbDateiGroesseVariante1.FormattingEnabled = true;
            this._cbDateiGroesseVariante1.Items.AddRange(new object[] {
            "klein",
            "mittel",
            "groß",
            "Original"});
            this._cbDateiGroesseVariante1.Location = new System.Drawing.Point(73, 18);
            this._cbDateiGroesseVariante1.Name = "_cbDateiGroesseVariante1";
            this._cbDateiGroesseVariante1.Size = new System.Drawing.Size(76, 21);
            this._cbDateiGroesseVariante1.TabIndex = 14;
            this._cbDateiGroesseVariante1.Text = "mittel";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(9, 22);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(59, 13);
            this.label9.TabIndex = 14;
            this.label9.Text = "Dateigröße";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cbDateFormatVariante1
            // 
            this._cbDateFormatVariante1.FormattingEnabled = true;
            this._cbDateFormatVariante1.Items.AddRange(new object[] {
            "JPG",
            "TIF",
            "PNG",
            "Original"});
            this._cbDateFormatVariante1.Location = new System.Drawing.Point(73, 42);
            this._cbDateFormatVariante1.Name = "_cbDateFormatVariante1";
            this._cbDateFormatVariante1.Size = new System.Drawing.Size(76, 21);
            this._cbDateFormatVariante1.TabIndex = 16;
            this._cbDateFormatVariante1.Text = "JPG";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(9, 46);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(61, 13);
            this.label10.TabIndex = 16;
            this.label10.Text = "Dateiformat";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbVariante3
            // 
            this.gbVariante3.Controls.Add(this.cbFarbraumVariante3);
            this.gbVariante3.Controls.Add(this.label54);
            this.gbVariante3.Controls.Add(this.btnListWorteV3);
            this.gbVariante3.Controls.Add(this.btnListKategorienV3);
            this.gbVariante3.Controls.Add(this.txtWortVariante3);
            this.gbVariante3.Controls.Add(this.label35);
            this.gbVariante3.Controls.Add(this.btnDeleteVariante3);
            this.gbVariante3.Controls.Add(this.txtKategorieVariante3);
            this.gbVariante3.Controls.Add(this.label15);
            this.gbVariante3.Controls.Add(this._cbDateiGroesseVariante3);
            this.gbVariante3.Controls.Add(this.label16);
            this.gbVariante3.Controls.Add(this._cbDateFormatVariante3);
            this.gbVariante3.Controls.Add(this.label17);
            this.gbVariante3.Location = new System.Drawing.Point(11, 206);
            this.gbVariante3.Name = "gbVariante3";
            this.gbVariante3.Size = new System.Drawing.Size(465, 92);
            this.gbVariante3.TabIndex = 51;
            this.gbVariante3.TabStop = false;
            this.gbVariante3.Text = "Variante 3";
            this.gbVariante3.Visible = false;
            // 
            // cbFarbraumVariante3
            // 
            this.cbFarbraumVariante3.FormattingEnabled = true;
            this.cbFarbraumVariante3.Items.AddRange(new object[] {
            "RGB",
            "CMYK",
            "Graustufen",
            "Original"});
            this.cbFarbraumVariante3.Location = new System.Drawing.Point(73, 66);
            this.cbFarbraumVariante3.Name = "cbFarbraumVariante3";
            this.cbFarbraumVariante3.Size = new System.Drawing.Size(76, 21);
            this.cbFarbraumVariante3.TabIndex = 54;
            this.cbFarbraumVariante3.Text = "Original";
            // 
            // label54
            // 
            this.label54.AutoSize = true;
            this.label54.Location = new System.Drawing.Point(9, 70);
            this.label54.Name = "label54";
            this.label54.Size = new System.Drawing.Size(51, 13);
            this.label54.TabIndex = 53;
            this.label54.Text = "Farbraum";
            this.label54.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnListWorteV3
            // 
            this.btnListWorteV3.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnListWorteV3.FlatAppearance.BorderSize = 0;
            this.btnListWorteV3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnListWorteV3.Image = ((System.Drawing.Image)(resources.GetObject("btnListWorteV3.Image")));
            this.btnListWorteV3.Location = new System.Drawing.Point(392, 42);
            this.btnListWorteV3.Name = "btnListWorteV3";
            this.btnListWorteV3.Size = new System.Drawing.Size(22, 22);
            this.btnListWorteV3.TabIndex = 52;
            this.btnListWorteV3.TabStop = false;
            this.btnListWorteV3.UseVisualStyleBackColor = true;
            this.btnListWorteV3.Click += new System.EventHandler(this.BtnListWorteV3Click);
            // 
            // btnListKategorienV3
            // 
            this.btnListKategorienV3.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnListKategorienV3.FlatAppearance.BorderSize = 0;
            this.btnListKategorienV3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnListKategorienV3.Image = ((System.Drawing.Image)(resources.GetObject("btnListKategorienV3.Image")));
            this.btnListKategorienV3.Location = new System.Drawing.Point(392, 17);
            this.btnListKategorienV3.Name = "btnListKategorienV3";
            this.btnListKategorienV3.Size = new System.Drawing.Size(22, 22);
            this.btnListKategorienV3.TabIndex = 51;
            this.btnListKategorienV3.TabStop = false;
            this.btnListKategorienV3.UseVisualStyleBackColor = true;
            this.btnListKategorienV3.Click += new System.EventHandler(this.BtnListKategorienV3Click);
            // 
            // txtWortVariante3
            // 
            this.txtWortVariante3.Location = new System.Drawing.Point(230, 43);
            this.txtWortVariante3.MaxLength = 30;
            this.txtWortVariante3.Name = "txtWortVariante3";
            this.txtWortVariante3.Size = new System.Drawing.Size(156, 20);
            this.txtWortVariante3.TabIndex = 48;
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(166, 47);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(60, 13);
            this.label35.TabIndex = 47;
            this.label35.Text = "Schlagwort";
            this.label35.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnDeleteVariante3
            // 
            this.btnDeleteVariante3.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnDeleteVariante3.FlatAppearance.BorderSize = 0;
            this.btnDeleteVariante3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDeleteVariante3.Image = ((System.Drawing.Image)(resources.GetObject("btnDeleteVariante3.Image")));
            this.btnDeleteVariante3.Location = new System.Drawing.Point(429, 19);
            this.btnDeleteVariante3.Name = "btnDeleteVariante3";
            this.btnDeleteVariante3.Size = new System.Drawing.Size(22, 22);
            this.btnDeleteVariante3.TabIndex = 46;
            this.btnDeleteVariante3.TabStop = false;
            this.btnDeleteVariante3.UseVisualStyleBackColor = true;
            this.btnDeleteVariante3.Click += new System.EventHandler(this.BtnDeleteVariante3Click);
            // 
            // txtKategorieVariante3
            // 
            this.txtKategorieVariante3.Location = new System.Drawing.Point(230, 18);
            this.txtKategorieVariante3.MaxLength = 30;
            this.txtKategorieVariante3.Name = "txtKategorieVariante3";
            this.txtKategorieVariante3.Size = new System.Drawing.Size(156, 20);
            this.txtKategorieVariante3.TabIndex = 19;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(166, 22);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(52, 13);
            this.label15.TabIndex = 18;
            this.label15.Text = "Kategorie";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cbDateiGroesseVariante3
            // 
            this._cbDateiGroesseVariante3.FormattingEnabled = true;
            this._cbDateiGroesseVariante3.Items.AddRange(new object[] {
            "klein",
            "mittel",
            "groß",
            "Original"});
            this._cbDateiGroesseVariante3.Location = new System.Drawing.Point(73, 18);
            this._cbDateiGroesseVariante3.Name = "_cbDateiGroesseVariante3";
            this._cbDateiGroesseVariante3.Size = new System.Drawing.Size(76, 21);
            this._cbDateiGroesseVariante3.TabIndex = 15;
            this._cbDateiGroesseVariante3.Text = "mittel";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(9, 22);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(59, 13);
            this.label16.TabIndex = 14;
            this.label16.Text = "Dateigröße";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cbDateFormatVariante3
            // 
            this._cbDateFormatVariante3.FormattingEnabled = true;
            this._cbDateFormatVariante3.Items.AddRange(new object[] {
            "JPG",
            "TIF",
            "PNG",
            "Original"});
            this._cbDateFormatVariante3.Location = new System.Drawing.Point(73, 43);
            this._cbDateFormatVariante3.Name = "_cbDateFormatVariante3";
            this._cbDateFormatVariante3.Size = new System.Drawing.Size(76, 21);
            this._cbDateFormatVariante3.TabIndex = 17;
            this._cbDateFormatVariante3.Text = "JPG";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(9, 47);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(61, 13);
            this.label17.TabIndex = 16;
            this.label17.Text = "Dateiformat";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbVariante8
            // 
            this.gbVariante8.Controls.Add(this.cbFarbraumVariante8);
            this.gbVariante8.Controls.Add(this.label59);
            this.gbVariante8.Controls.Add(this.btnListWorteV8);
            this.gbVariante8.Controls.Add(this.btnListKategorienV8);
            this.gbVariante8.Controls.Add(this.txtWortVariante8);
            this.gbVariante8.Controls.Add(this.label40);
            this.gbVariante8.Controls.Add(this.btnDeleteVariante8);
            this.gbVariante8.Controls.Add(this.txtKategorieVariante8);
            this.gbVariante8.Controls.Add(this.label30);
            this.gbVariante8.Controls.Add(this._cbDateiGroesseVariante8);
            this.gbVariante8.Controls.Add(this.label31);
            this.gbVariante8.Controls.Add(this._cbDateFormatVariante8);
            this.gbVariante8.Controls.Add(this.label32);
            this.gbVariante8.Location = new System.Drawing.Point(11, 704);
            this.gbVariante8.Name = "gbVariante8";
            this.gbVariante8.Size = new System.Drawing.Size(465, 92);
            this.gbVariante8.TabIndex = 56;
            this.gbVariante8.TabStop = false;
            this.gbVariante8.Text = "Variante 8";
            this.gbVariante8.Visible = false;
            // 
            // cbFarbraumVariante8
            // 
            this.cbFarbraumVariante8.FormattingEnabled = true;
            this.cbFarbraumVariante8.Items.AddRange(new object[] {
            "RGB",
            "CMYK",
            "Graustufen",
            "Original"});
            this.cbFarbraumVariante8.Location = new System.Drawing.Point(73, 65);
            this.cbFarbraumVariante8.Name = "cbFarbraumVariante8";
            this.cbFarbraumVariante8.Size = new System.Drawing.Size(76, 21);
            this.cbFarbraumVariante8.TabIndex = 64;
            this.cbFarbraumVariante8.Text = "Original";
            // 
            // label59
            // 
            this.label59.AutoSize = true;
            this.label59.Location = new System.Drawing.Point(9, 69);
            this.label59.Name = "label59";
            this.label59.Size = new System.Drawing.Size(51, 13);
            this.label59.TabIndex = 63;
            this.label59.Text = "Farbraum";
            this.label59.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnListWorteV8
            // 
            this.btnListWorteV8.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnListWorteV8.FlatAppearance.BorderSize = 0;
            this.btnListWorteV8.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnListWorteV8.Image = ((System.Drawing.Image)(resources.GetObject("btnListWorteV8.Image")));
            this.btnListWorteV8.Location = new System.Drawing.Point(392, 41);
            this.btnListWorteV8.Name = "btnListWorteV8";
            this.btnListWorteV8.Size = new System.Drawing.Size(22, 22);
            this.btnListWorteV8.TabIndex = 62;
            this.btnListWorteV8.TabStop = false;
            this.btnListWorteV8.UseVisualStyleBackColor = true;
            this.btnListWorteV8.Click += new System.EventHandler(this.BtnListWorteV8Click);
            // 
            // btnListKategorienV8
            // 
            this.btnListKategorienV8.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnListKategorienV8.FlatAppearance.BorderSize = 0;
            this.btnListKategorienV8.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnListKategorienV8.Image = ((System.Drawing.Image)(resources.GetObject("btnListKategorienV8.Image")));
            this.btnListKategorienV8.Location = new System.Drawing.Point(392, 17);
            this.btnListKategorienV8.Name = "btnListKategorienV8";
            this.btnListKategorienV8.Size = new System.Drawing.Size(22, 22);
            this.btnListKategorienV8.TabIndex = 61;
            this.btnListKategorienV8.TabStop = false;
            this.btnListKategorienV8.UseVisualStyleBackColor = true;
            this.btnListKategorienV8.Click += new System.EventHandler(this.BtnListKategorienV8Click);
            // 
            // txtWortVariante8
            // 
            this.txtWortVariante8.Location = new System.Drawing.Point(230, 42);
            this.txtWortVariante8.MaxLength = 30;
            this.txtWortVariante8.Name = "txtWortVariante8";
            this.txtWortVariante8.Size = new System.Drawing.Size(156, 20);
            this.txtWortVariante8.TabIndex = 48;
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Location = new System.Drawing.Point(166, 46);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(60, 13);
            this.label40.TabIndex = 47;
            this.label40.Text = "Schlagwort";
            this.label40.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnDeleteVariante8
            // 
            this.btnDeleteVariante8.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnDeleteVariante8.FlatAppearance.BorderSize = 0;
            this.btnDeleteVariante8.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDeleteVariante8.Image = ((System.Drawing.Image)(resources.GetObject("btnDeleteVariante8.Image")));
            this.btnDeleteVariante8.Location = new System.Drawing.Point(429, 19);
            this.btnDeleteVariante8.Name = "btnDeleteVariante8";
            this.btnDeleteVariante8.Size = new System.Drawing.Size(22, 22);
            this.btnDeleteVariante8.TabIndex = 46;
            this.btnDeleteVariante8.TabStop = false;
            this.btnDeleteVariante8.UseVisualStyleBackColor = true;
            this.btnDeleteVariante8.Click += new System.EventHandler(this.BtnDeleteVariante8Click);
            // 
            // txtKategorieVariante8
            // 
            this.txtKategorieVariante8.Location = new System.Drawing.Point(230, 18);
            this.txtKategorieVariante8.MaxLength = 30;
            this.txtKategorieVariante8.Name = "txtKategorieVariante8";
            this.txtKategorieVariante8.Size = new System.Drawing.Size(156, 20);
            this.txtKategorieVariante8.TabIndex = 19;
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(166, 22);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(52, 13);
            this.label30.TabIndex = 18;
            this.label30.Text = "Kategorie";
            this.label30.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cbDateiGroesseVariante8
            // 
            this._cbDateiGroesseVariante8.FormattingEnabled = true;
            this._cbDateiGroesseVariante8.Items.AddRange(new object[] {
            "klein",
            "mittel",
            "groß",
            "Original"});
            this._cbDateiGroesseVariante8.Location = new System.Drawing.Point(73, 18);
            this._cbDateiGroesseVariante8.Name = "_cbDateiGroesseVariante8";
            this._cbDateiGroesseVariante8.Size = new System.Drawing.Size(76, 21);
            this._cbDateiGroesseVariante8.TabIndex = 15;
            this._cbDateiGroesseVariante8.Text = "mittel";
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(9, 22);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(59, 13);
            this.label31.TabIndex = 14;
            this.label31.Text = "Dateigröße";
            this.label31.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cbDateFormatVariante8
            // 
            this._cbDateFormatVariante8.FormattingEnabled = true;
            this._cbDateFormatVariante8.Items.AddRange(new object[] {
            "JPG",
            "TIF",
            "PNG",
            "Original"});
            this._cbDateFormatVariante8.Location = new System.Drawing.Point(73, 42);
            this._cbDateFormatVariante8.Name = "_cbDateFormatVariante8";
            this._cbDateFormatVariante8.Size = new System.Drawing.Size(76, 21);
            this._cbDateFormatVariante8.TabIndex = 17;
            this._cbDateFormatVariante8.Text = "JPG";
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(9, 46);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(61, 13);
            this.label32.TabIndex = 16;
            this.label32.Text = "Dateiformat";
            this.label32.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbVariante7
            // 
            this.gbVariante7.Controls.Add(this.cbFarbraumVariante7);
            this.gbVariante7.Controls.Add(this.label58);
            this.gbVariante7.Controls.Add(this.btnListWorteV7);
            this.gbVariante7.Controls.Add(this.btnListKategorienV7);
            this.gbVariante7.Controls.Add(this.txtWortVariante7);
            this.gbVariante7.Controls.Add(this.label39);
            this.gbVariante7.Controls.Add(this.btnDeleteVariante7);
            this.gbVariante7.Controls.Add(this.txtKategorieVariante7);
            this.gbVariante7.Controls.Add(this.label27);
            this.gbVariante7.Controls.Add(this._cbDateiGroesseVariante7);
            this.gbVariante7.Controls.Add(this.label28);
            this.gbVariante7.Controls.Add(this._cbDateFormatVariante7);
            this.gbVariante7.Controls.Add(this.label29);
            this.gbVariante7.Location = new System.Drawing.Point(11, 606);
            this.gbVariante7.Name = "gbVariante7";
            this.gbVariante7.Size = new System.Drawing.Size(465, 92);
            this.gbVariante7.TabIndex = 55;
            this.gbVariante7.TabStop = false;
            this.gbVariante7.Text = "Variante 7";
            this.gbVariante7.Visible = false;
            // 
            // cbFarbraumVariante7
            // 
            this.cbFarbraumVariante7.FormattingEnabled = true;
            this.cbFarbraumVariante7.Items.AddRange(new object[] {
            "RGB",
            "CMYK",
            "Graustufen",
            "Original"});
            this.cbFarbraumVariante7.Location = new System.Drawing.Point(73, 65);
            this.cbFarbraumVariante7.Name = "cbFarbraumVariante7";
            this.cbFarbraumVariante7.Size = new System.Drawing.Size(76, 21);
            this.cbFarbraumVariante7.TabIndex = 62;
            this.cbFarbraumVariante7.Text = "Original";
            // 
            // label58
            // 
            this.label58.AutoSize = true;
            this.label58.Location = new System.Drawing.Point(9, 69);
            this.label58.Name = "label58";
            this.label58.Size = new System.Drawing.Size(51, 13);
            this.label58.TabIndex = 61;
            this.label58.Text = "Farbraum";
            this.label58.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnListWorteV7
            // 
            this.btnListWorteV7.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnListWorteV7.FlatAppearance.BorderSize = 0;
            this.btnListWorteV7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnListWorteV7.Image = ((System.Drawing.Image)(resources.GetObject("btnListWorteV7.Image")));
            this.btnListWorteV7.Location = new System.Drawing.Point(392, 41);
            this.btnListWorteV7.Name = "btnListWorteV7";
            this.btnListWorteV7.Size = new System.Drawing.Size(22, 22);
            this.btnListWorteV7.TabIndex = 60;
            this.btnListWorteV7.TabStop = false;
            this.btnListWorteV7.UseVisualStyleBackColor = true;
            this.btnListWorteV7.Click += new System.EventHandler(this.BtnListWorteV7Click);
            // 
            // btnListKategorienV7
            // 
            this.btnListKategorienV7.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnListKategorienV7.FlatAppearance.BorderSize = 0;
            this.btnListKategorienV7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnListKategorienV7.Image = ((System.Drawing.Image)(resources.GetObject("btnListKategorienV7.Image")));
            this.btnListKategorienV7.Location = new System.Drawing.Point(392, 17);
            this.btnListKategorienV7.Name = "btnListKategorienV7";
            this.btnListKategorienV7.Size = new System.Drawing.Size(22, 22);
            this.btnListKategorienV7.TabIndex = 59;
            this.btnListKategorienV7.TabStop = false;
            this.btnListKategorienV7.UseVisualStyleBackColor = true;
            this.btnListKategorienV7.Click += new System.EventHandler(this.BtnListKategorienV7Click);
            // 
            // txtWortVariante7
            // 
            this.txtWortVariante7.Location = new System.Drawing.Point(230, 42);
            this.txtWortVariante7.MaxLength = 30;
            this.txtWortVariante7.Name = "txtWortVariante7";
            this.txtWortVariante7.Size = new System.Drawing.Size(156, 20);
            this.txtWortVariante7.TabIndex = 48;
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(166, 46);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(60, 13);
            this.label39.TabIndex = 47;
            this.label39.Text = "Schlagwort";
            this.label39.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnDeleteVariante7
            // 
            this.btnDeleteVariante7.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnDeleteVariante7.FlatAppearance.BorderSize = 0;
            this.btnDeleteVariante7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDeleteVariante7.Image = ((System.Drawing.Image)(resources.GetObject("btnDeleteVariante7.Image")));
            this.btnDeleteVariante7.Location = new System.Drawing.Point(429, 19);
            this.btnDeleteVariante7.Name = "btnDeleteVariante7";
            this.btnDeleteVariante7.Size = new System.Drawing.Size(22, 22);
            this.btnDeleteVariante7.TabIndex = 46;
            this.btnDeleteVariante7.TabStop = false;
            this.btnDeleteVariante7.UseVisualStyleBackColor = true;
            this.btnDeleteVariante7.Click += new System.EventHandler(this.BtnDeleteVariante7Click);
            // 
            // txtKategorieVariante7
            // 
            this.txtKategorieVariante7.Location = new System.Drawing.Point(230, 18);
            this.txtKategorieVariante7.MaxLength = 30;
            this.txtKategorieVariante7.Name = "txtKategorieVariante7";
            this.txtKategorieVariante7.Size = new System.Drawing.Size(156, 20);
            this.txtKategorieVariante7.TabIndex = 19;
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(166, 22);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(52, 13);
            this.label27.TabIndex = 18;
            this.label27.Text = "Kategorie";
            this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cbDateiGroesseVariante7
            // 
            this._cbDateiGroesseVariante7.FormattingEnabled = true;
            this._cbDateiGroesseVariante7.Items.AddRange(new object[] {
            "klein",
            "mittel",
            "groß",
            "Original"});
            this._cbDateiGroesseVariante7.Location = new System.Drawing.Point(73, 18);
            this._cbDateiGroesseVariante7.Name = "_cbDateiGroesseVariante7";
            this._cbDateiGroesseVariante7.Size = new System.Drawing.Size(76, 21);
            this._cbDateiGroesseVariante7.TabIndex = 15;
            this._cbDateiGroesseVariante7.Text = "mittel";
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(9, 22);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(59, 13);
            this.label28.TabIndex = 14;
            this.label28.Text = "Dateigröße";
            this.label28.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cbDateFormatVariante7
            // 
            this._cbDateFormatVariante7.FormattingEnabled = true;
            this._cbDateFormatVariante7.Items.AddRange(new object[] {
            "JPG",
            "TIF",
            "PNG",
            "Original"});
            this._cbDateFormatVariante7.Location = new System.Drawing.Point(73, 42);
            this._cbDateFormatVariante7.Name = "_cbDateFormatVariante7";
            this._cbDateFormatVariante7.Size = new System.Drawing.Size(76, 21);
            this._cbDateFormatVariante7.TabIndex = 17;
            this._cbDateFormatVariante7.Text = "JPG";
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(9, 46);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(61, 13);
            this.label29.TabIndex = 16;
            this.label29.Text = "Dateiformat";
            this.label29.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbVariante6
            // 
            this.gbVariante6.Controls.Add(this.cbFarbraumVariante6);
            this.gbVariante6.Controls.Add(this.label57);
            this.gbVariante6.Controls.Add(this.btnListWorteV6);
            this.gbVariante6.Controls.Add(this.btnListKategorienV6);
            this.gbVariante6.Controls.Add(this.txtWortVariante6);
            this.gbVariante6.Controls.Add(this.label38);
            this.gbVariante6.Controls.Add(this.btnDeleteVariante6);
            this.gbVariante6.Controls.Add(this.txtKategorieVariante6);
            this.gbVariante6.Controls.Add(this.label24);
            this.gbVariante6.Controls.Add(this._cbDateiGroesseVariante6);
            this.gbVariante6.Controls.Add(this.label25);
            this.gbVariante6.Controls.Add(this._cbDateFormatVariante6);
            this.gbVariante6.Controls.Add(this.label26);
            this.gbVariante6.Location = new System.Drawing.Point(11, 506);
            this.gbVariante6.Name = "gbVariante6";
            this.gbVariante6.Size = new System.Drawing.Size(465, 92);
            this.gbVariante6.TabIndex = 54;
            this.gbVariante6.TabStop = false;
            this.gbVariante6.Text = "Variante 6";
            this.gbVariante6.Visible = false;
            // 
            // cbFarbraumVariante6
            // 
            this.cbFarbraumVariante6.FormattingEnabled = true;
            this.cbFarbraumVariante6.Items.AddRange(new object[] {
            "RGB",
            "CMYK",
            "Graustufen",
            "Original"});
            this.cbFarbraumVariante6.Location = new System.Drawing.Point(73, 65);
            this.cbFarbraumVariante6.Name = "cbFarbraumVariante6";
            this.cbFarbraumVariante6.Size = new System.Drawing.Size(76, 21);
            this.cbFarbraumVariante6.TabIndex = 60;
            this.cbFarbraumVariante6.Text = "Original";
            // 
            // label57
            // 
            this.label57.AutoSize = true;
            this.label57.Location = new System.Drawing.Point(9, 69);
            this.label57.Name = "label57";
            this.label57.Size = new System.Drawing.Size(51, 13);
            this.label57.TabIndex = 59;
            this.label57.Text = "Farbraum";
            this.label57.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnListWorteV6
            // 
            this.btnListWorteV6.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnListWorteV6.FlatAppearance.BorderSize = 0;
            this.btnListWorteV6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnListWorteV6.Image = ((System.Drawing.Image)(resources.GetObject("btnListWorteV6.Image")));
            this.btnListWorteV6.Location = new System.Drawing.Point(392, 41);
            this.btnListWorteV6.Name = "btnListWorteV6";
            this.btnListWorteV6.Size = new System.Drawing.Size(22, 22);
            this.btnListWorteV6.TabIndex = 58;
            this.btnListWorteV6.TabStop = false;
            this.btnListWorteV6.UseVisualStyleBackColor = true;
            this.btnListWorteV6.Click += new System.EventHandler(this.BtnListWorteV6Click);
            // 
            // btnListKategorienV6
            // 
            this.btnListKategorienV6.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnListKategorienV6.FlatAppearance.BorderSize = 0;
            this.btnListKategorienV6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnListKategorienV6.Image = ((System.Drawing.Image)(resources.GetObject("btnListKategorienV6.Image")));
            this.btnListKategorienV6.Location = new System.Drawing.Point(392, 17);
            this.btnListKategorienV6.Name = "btnListKategorienV6";
            this.btnListKategorienV6.Size = new System.Drawing.Size(22, 22);
            this.btnListKategorienV6.TabIndex = 57;
            this.btnListKategorienV6.TabStop = false;
            this.btnListKategorienV6.UseVisualStyleBackColor = true;
            this.btnListKategorienV6.Click += new System.EventHandler(this.BtnListKategorienV6Click);
            // 
            // txtWortVariante6
            // 
            this.txtWortVariante6.Location = new System.Drawing.Point(230, 42);
            this.txtWortVariante6.MaxLength = 30;
            this.txtWortVariante6.Name = "txtWortVariante6";
            this.txtWortVariante6.Size = new System.Drawing.Size(156, 20);
            this.txtWortVariante6.TabIndex = 48;
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(166, 46);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(60, 13);
            this.label38.TabIndex = 47;
            this.label38.Text = "Schlagwort";
            this.label38.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnDeleteVariante6
            // 
            this.btnDeleteVariante6.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnDeleteVariante6.FlatAppearance.BorderSize = 0;
            this.btnDeleteVariante6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDeleteVariante6.Image = ((System.Drawing.Image)(resources.GetObject("btnDeleteVariante6.Image")));
            this.btnDeleteVariante6.Location = new System.Drawing.Point(429, 19);
            this.btnDeleteVariante6.Name = "btnDeleteVariante6";
            this.btnDeleteVariante6.Size = new System.Drawing.Size(22, 22);
            this.btnDeleteVariante6.TabIndex = 46;
            this.btnDeleteVariante6.TabStop = false;
            this.btnDeleteVariante6.UseVisualStyleBackColor = true;
            this.btnDeleteVariante6.Click += new System.EventHandler(this.BtnDeleteVariante6Click);
            // 
            // txtKategorieVariante6
            // 
            this.txtKategorieVariante6.Location = new System.Drawing.Point(230, 18);
            this.txtKategorieVariante6.MaxLength = 30;
            this.txtKategorieVariante6.Name = "txtKategorieVariante6";
            this.txtKategorieVariante6.Size = new System.Drawing.Size(156, 20);
            this.txtKategorieVariante6.TabIndex = 19;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(166, 22);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(52, 13);
            this.label24.TabIndex = 18;
            this.label24.Text = "Kategorie";
            this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cbDateiGroesseVariante6
            // 
            this._cbDateiGroesseVariante6.FormattingEnabled = true;
            this._cbDateiGroesseVariante6.Items.AddRange(new object[] {
            "klein",
            "mittel",
            "groß",
            "Original"});
            this._cbDateiGroesseVariante6.Location = new System.Drawing.Point(73, 18);
            this._cbDateiGroesseVariante6.Name = "_cbDateiGroesseVariante6";
            this._cbDateiGroesseVariante6.Size = new System.Drawing.Size(76, 21);
            this._cbDateiGroesseVariante6.TabIndex = 15;
            this._cbDateiGroesseVariante6.Text = "mittel";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(9, 22);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(59, 13);
            this.label25.TabIndex = 14;
            this.label25.Text = "Dateigröße";
            this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cbDateFormatVariante6
            // 
            this._cbDateFormatVariante6.FormattingEnabled = true;
            this._cbDateFormatVariante6.Items.AddRange(new object[] {
            "JPG",
            "TIF",
            "PNG",
            "Original"});
            this._cbDateFormatVariante6.Location = new System.Drawing.Point(73, 42);
            this._cbDateFormatVariante6.Name = "_cbDateFormatVariante6";
            this._cbDateFormatVariante6.Size = new System.Drawing.Size(76, 21);
            this._cbDateFormatVariante6.TabIndex = 17;
            this._cbDateFormatVariante6.Text = "JPG";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(9, 46);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(61, 13);
            this.label26.TabIndex = 16;
            this.label26.Text = "Dateiformat";
            this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbVariante5
            // 
            this.gbVariante5.Controls.Add(this.cbFarbraumVariante5);
            this.gbVariante5.Controls.Add(this.label56);
            this.gbVariante5.Controls.Add(this.btnListWorteV5);
            this.gbVariante5.Controls.Add(this.btnListKategorienV5);
            this.gbVariante5.Controls.Add(this.txtWortVariante5);
            this.gbVariante5.Controls.Add(this.label37);
            this.gbVariante5.Controls.Add(this.btnDeleteVariante5);
            this.gbVariante5.Controls.Add(this.txtKategorieVariante5);
            this.gbVariante5.Controls.Add(this.label21);
            this.gbVariante5.Controls.Add(this._cbDateiGroesseVariante5);
            this.gbVariante5.Controls.Add(this.label22);
            this.gbVariante5.Controls.Add(this._cbDateFormatVariante5);
            this.gbVariante5.Controls.Add(this.label23);
            this.gbVariante5.Location = new System.Drawing.Point(11, 406);
            this.gbVariante5.Name = "gbVariante5";
            this.gbVariante5.Size = new System.Drawing.Size(465, 92);
            this.gbVariante5.TabIndex = 53;
            this.gbVariante5.TabStop = false;
            this.gbVariante5.Text = "Variante 5";
            this.gbVariante5.Visible = false;
            // 
            // cbFarbraumVariante5
            // 
            this.cbFarbraumVariante5.FormattingEnabled = true;
            this.cbFarbraumVariante5.Items.AddRange(new object[] {
            "RGB",
            "CMYK",
            "Graustufen",
            "Original"});
            this.cbFarbraumVariante5.Location = new System.Drawing.Point(73, 65);
            this.cbFarbraumVariante5.Name = "cbFarbraumVariante5";
            this.cbFarbraumVariante5.Size = new System.Drawing.Size(76, 21);
            this.cbFarbraumVariante5.TabIndex = 58;
            this.cbFarbraumVariante5.Text = "Original";
            // 
            // label56
            // 
            this.label56.AutoSize = true;
            this.label56.Location = new System.Drawing.Point(9, 69);
            this.label56.Name = "label56";
            this.label56.Size = new System.Drawing.Size(51, 13);
            this.label56.TabIndex = 57;
            this.label56.Text = "Farbraum";
            this.label56.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnListWorteV5
            // 
            this.btnListWorteV5.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnListWorteV5.FlatAppearance.BorderSize = 0;
            this.btnListWorteV5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnListWorteV5.Image = ((System.Drawing.Image)(resources.GetObject("btnListWorteV5.Image")));
            this.btnListWorteV5.Location = new System.Drawing.Point(392, 41);
            this.btnListWorteV5.Name = "btnListWorteV5";
            this.btnListWorteV5.Size = new System.Drawing.Size(22, 22);
            this.btnListWorteV5.TabIndex = 56;
            this.btnListWorteV5.TabStop = false;
            this.btnListWorteV5.UseVisualStyleBackColor = true;
            this.btnListWorteV5.Click += new System.EventHandler(this.BtnListWorteV5Click);
            // 
            // btnListKategorienV5
            // 
            this.btnListKategorienV5.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnListKategorienV5.FlatAppearance.BorderSize = 0;
            this.btnListKategorienV5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnListKategorienV5.Image = ((System.Drawing.Image)(resources.GetObject("btnListKategorienV5.Image")));
            this.btnListKategorienV5.Location = new System.Drawing.Point(392, 17);
            this.btnListKategorienV5.Name = "btnListKategorienV5";
            this.btnListKategorienV5.Size = new System.Drawing.Size(22, 22);
            this.btnListKategorienV5.TabIndex = 55;
            this.btnListKategorienV5.TabStop = false;
            this.btnListKategorienV5.UseVisualStyleBackColor = true;
            this.btnListKategorienV5.Click += new System.EventHandler(this.BtnListKategorienV5Click);
            // 
            // txtWortVariante5
            // 
            this.txtWortVariante5.Location = new System.Drawing.Point(230, 42);
            this.txtWortVariante5.MaxLength = 30;
            this.txtWortVariante5.Name = "txtWortVariante5";
            this.txtWortVariante5.Size = new System.Drawing.Size(156, 20);
            this.txtWortVariante5.TabIndex = 48;
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(166, 46);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(60, 13);
            this.label37.TabIndex = 47;
            this.label37.Text = "Schlagwort";
            this.label37.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnDeleteVariante5
            // 
            this.btnDeleteVariante5.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnDeleteVariante5.FlatAppearance.BorderSize = 0;
            this.btnDeleteVariante5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDeleteVariante5.Image = ((System.Drawing.Image)(resources.GetObject("btnDeleteVariante5.Image")));
            this.btnDeleteVariante5.Location = new System.Drawing.Point(429, 19);
            this.btnDeleteVariante5.Name = "btnDeleteVariante5";
            this.btnDeleteVariante5.Size = new System.Drawing.Size(22, 22);
            this.btnDeleteVariante5.TabIndex = 46;
            this.btnDeleteVariante5.TabStop = false;
            this.btnDeleteVariante5.UseVisualStyleBackColor = true;
            this.btnDeleteVariante5.Click += new System.EventHandler(this.BtnDeleteVariante5Click);
            // 
            // txtKategorieVariante5
            // 
            this.txtKategorieVariante5.Location = new System.Drawing.Point(230, 18);
            this.txtKategorieVariante5.MaxLength = 30;
            this.txtKategorieVariante5.Name = "txtKategorieVariante5";
            this.txtKategorieVariante5.Size = new System.Drawing.Size(156, 20);
            this.txtKategorieVariante5.TabIndex = 19;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(166, 22);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(52, 13);
            this.label21.TabIndex = 18;
            this.label21.Text = "Kategorie";
            this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cbDateiGroesseVariante5
            // 
            this._cbDateiGroesseVariante5.FormattingEnabled = true;
            this._cbDateiGroesseVariante5.Items.AddRange(new object[] {
            "klein",
            "mittel",
            "groß",
            "Original"});
            this._cbDateiGroesseVariante5.Location = new System.Drawing.Point(73, 18);
            this._cbDateiGroesseVariante5.Name = "_cbDateiGroesseVariante5";
            this._cbDateiGroesseVariante5.Size = new System.Drawing.Size(76, 21);
            this._cbDateiGroesseVariante5.TabIndex = 15;
            this._cbDateiGroesseVariante5.Text = "mittel";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(9, 22);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(59, 13);
            this.label22.TabIndex = 14;
            this.label22.Text = "Dateigröße";
            this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cbDateFormatVariante5
            // 
            this._cbDateFormatVariante5.FormattingEnabled = true;
            this._cbDateFormatVariante5.Items.AddRange(new object[] {
            "JPG",
            "TIF",
            "PNG",
            "Original"});
            this._cbDateFormatVariante5.Location = new System.Drawing.Point(73, 42);
            this._cbDateFormatVariante5.Name = "_cbDateFormatVariante5";
            this._cbDateFormatVariante5.Size = new System.Drawing.Size(76, 21);
            this._cbDateFormatVariante5.TabIndex = 17;
            this._cbDateFormatVariante5.Text = "JPG";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(9, 46);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(61, 13);
            this.label23.TabIndex = 16;
            this.label23.Text = "Dateiformat";
            this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbVariante4
            // 
            this.gbVariante4.Controls.Add(this.cbFarbraumVariante4);
            this.gbVariante4.Controls.Add(this.label55);
            this.gbVariante4.Controls.Add(this.btnListWorteV4);
            this.gbVariante4.Controls.Add(this.btnListKategorienV4);
            this.gbVariante4.Controls.Add(this.txtWortVariante4);
            this.gbVariante4.Controls.Add(this.label36);
            this.gbVariante4.Controls.Add(this.btnDeleteVariante4);
            this.gbVariante4.Controls.Add(this.txtKategorieVariante4);
            this.gbVariante4.Controls.Add(this.label18);
            this.gbVariante4.Controls.Add(this._cbDateiGroesseVariante4);
            this.gbVariante4.Controls.Add(this.label19);
            this.gbVariante4.Controls.Add(this._cbDateFormatVariante4);
            this.gbVariante4.Controls.Add(this.label20);
            this.gbVariante4.Location = new System.Drawing.Point(11, 306);
            this.gbVariante4.Name = "gbVariante4";
            this.gbVariante4.Size = new System.Drawing.Size(465, 92);
            this.gbVariante4.TabIndex = 52;
            this.gbVariante4.TabStop = false;
            this.gbVariante4.Text = "Variante 4";
            this.gbVariante4.Visible = false;
            // 
            // cbFarbraumVariante4
            // 
            this.cbFarbraumVariante4.FormattingEnabled = true;
            this.cbFarbraumVariante4.Items.AddRange(new object[] {
            "RGB",
            "CMYK",
            "Graustufen",
            "Original"});
            this.cbFarbraumVariante4.Location = new System.Drawing.Point(73, 65);
            this.cbFarbraumVariante4.Name = "cbFarbraumVariante4";
            this.cbFarbraumVariante4.Size = new System.Drawing.Size(76, 21);
            this.cbFarbraumVariante4.TabIndex = 56;
            this.cbFarbraumVariante4.Text = "Original";
            // 
            // label55
            // 
            this.label55.AutoSize = true;
            this.label55.Location = new System.Drawing.Point(9, 69);
            this.label55.Name = "label55";
            this.label55.Size = new System.Drawing.Size(51, 13);
            this.label55.TabIndex = 55;
            this.label55.Text = "Farbraum";
            this.label55.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnListWorteV4
            // 
            this.btnListWorteV4.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnListWorteV4.FlatAppearance.BorderSize = 0;
            this.btnListWorteV4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnListWorteV4.Image = ((System.Drawing.Image)(resources.GetObject("btnListWorteV4.Image")));
            this.btnListWorteV4.Location = new System.Drawing.Point(392, 41);
            this.btnListWorteV4.Name = "btnListWorteV4";
            this.btnListWorteV4.Size = new System.Drawing.Size(22, 22);
            this.btnListWorteV4.TabIndex = 54;
            this.btnListWorteV4.TabStop = false;
        }
    }
}
