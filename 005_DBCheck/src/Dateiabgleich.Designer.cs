namespace DBCheck
{
	partial class Dateiabgleich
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Dateiabgleich));
            this.label1 = new System.Windows.Forms.Label();
            this.chkLstUeberfluessige = new System.Windows.Forms.CheckedListBox();
            this.chkLstFehlende = new System.Windows.Forms.CheckedListBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnDeleteSelectedUeberfluessige = new System.Windows.Forms.Button();
            this.btnMoveSelectedUeberfluessige = new System.Windows.Forms.Button();
            this.btnDeleteFromDB = new System.Windows.Forms.Button();
            this._image = new Atalasoft.Imaging.WinControls.WorkspaceViewer();
            this.lblBeschreibung = new System.Windows.Forms.Label();
            this.btnAlleUeberfluessige = new System.Windows.Forms.Button();
            this.btnKeineUeberfluessige = new System.Windows.Forms.Button();
            this.btnKeineFehlenden = new System.Windows.Forms.Button();
            this.btnAlleFehlende = new System.Windows.Forms.Button();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(105, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Überflüssige Dateien";
            // 
            // chkLstUeberfluessige
            // 
            this.chkLstUeberfluessige.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.chkLstUeberfluessige.FormattingEnabled = true;
            this.chkLstUeberfluessige.Location = new System.Drawing.Point(12, 26);
            this.chkLstUeberfluessige.Name = "chkLstUeberfluessige";
            this.chkLstUeberfluessige.Size = new System.Drawing.Size(292, 184);
            this.chkLstUeberfluessige.TabIndex = 2;
            this.chkLstUeberfluessige.SelectedIndexChanged += new System.EventHandler(this.chkLstUeberfluessige_SelectedIndexChanged);
            // 
            // chkLstFehlende
            // 
            this.chkLstFehlende.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.chkLstFehlende.FormattingEnabled = true;
            this.chkLstFehlende.Location = new System.Drawing.Point(325, 25);
            this.chkLstFehlende.Name = "chkLstFehlende";
            this.chkLstFehlende.Size = new System.Drawing.Size(292, 184);
            this.chkLstFehlende.TabIndex = 4;
            this.chkLstFehlende.SelectedIndexChanged += new System.EventHandler(this.chkLstFehlende_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(325, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Fehlende Bilder";
            // 
            // btnDeleteSelectedUeberfluessige
            // 
            this.btnDeleteSelectedUeberfluessige.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDeleteSelectedUeberfluessige.Location = new System.Drawing.Point(12, 342);
            this.btnDeleteSelectedUeberfluessige.Name = "btnDeleteSelectedUeberfluessige";
            this.btnDeleteSelectedUeberfluessige.Size = new System.Drawing.Size(145, 23);
            this.btnDeleteSelectedUeberfluessige.TabIndex = 5;
            this.btnDeleteSelectedUeberfluessige.Text = "ausgewählte löschen";
            this.btnDeleteSelectedUeberfluessige.UseVisualStyleBackColor = true;
            this.btnDeleteSelectedUeberfluessige.Click += new System.EventHandler(this.btnDeleteSelectedUeberfluessige_Click);
            // 
            // btnMoveSelectedUeberfluessige
            // 
            this.btnMoveSelectedUeberfluessige.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMoveSelectedUeberfluessige.Location = new System.Drawing.Point(162, 342);
            this.btnMoveSelectedUeberfluessige.Name = "btnMoveSelectedUeberfluessige";
            this.btnMoveSelectedUeberfluessige.Size = new System.Drawing.Size(145, 23);
            this.btnMoveSelectedUeberfluessige.TabIndex = 6;
            this.btnMoveSelectedUeberfluessige.Text = "ausgewählte verschieben";
            this.btnMoveSelectedUeberfluessige.UseVisualStyleBackColor = true;
            this.btnMoveSelectedUeberfluessige.Click += new System.EventHandler(this.btnMoveSelectedUeberfluessige_Click);
            // 
            // btnDeleteFromDB
            // 
            this.btnDeleteFromDB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDeleteFromDB.Location = new System.Drawing.Point(325, 342);
            this.btnDeleteFromDB.Name = "btnDeleteFromDB";
            this.btnDeleteFromDB.Size = new System.Drawing.Size(292, 23);
            this.btnDeleteFromDB.TabIndex = 7;
            this.btnDeleteFromDB.Text = "ausgewählte aus der Datenbank entfernen";
            this.btnDeleteFromDB.UseVisualStyleBackColor = true;
            this.btnDeleteFromDB.Click += new System.EventHandler(this.btnDeleteFromDB_Click);
            // 
            // _image
            // 
            this._image.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this._image.AutoZoom = Atalasoft.Imaging.WinControls.AutoZoomMode.BestFit;
            this._image.Centered = true;
            this._image.DisplayProfile = null;
            this._image.Location = new System.Drawing.Point(15, 218);
            this._image.Magnifier.BackColor = System.Drawing.Color.White;
            this._image.Magnifier.BorderColor = System.Drawing.Color.Black;
            this._image.Magnifier.Size = new System.Drawing.Size(100, 100);
            this._image.Name = "_image";
            this._image.OutputProfile = null;
            this._image.Selection = null;
            this._image.Size = new System.Drawing.Size(289, 91);
            this._image.TabIndex = 8;
            this._image.Text = "workspaceViewer1";
            // 
            // lblBeschreibung
            // 
            this.lblBeschreibung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lblBeschreibung.Location = new System.Drawing.Point(325, 218);
            this.lblBeschreibung.Name = "lblBeschreibung";
            this.lblBeschreibung.Size = new System.Drawing.Size(292, 91);
            this.lblBeschreibung.TabIndex = 9;
            this.lblBeschreibung.Text = "Beschreibung";
            // 
            // btnAlleUeberfluessige
            // 
            this.btnAlleUeberfluessige.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAlleUeberfluessige.Location = new System.Drawing.Point(12, 315);
            this.btnAlleUeberfluessige.Name = "btnAlleUeberfluessige";
            this.btnAlleUeberfluessige.Size = new System.Drawing.Size(145, 23);
            this.btnAlleUeberfluessige.TabIndex = 10;
            this.btnAlleUeberfluessige.Text = "alle auswählen";
            this.btnAlleUeberfluessige.UseVisualStyleBackColor = true;
            this.btnAlleUeberfluessige.Click += new System.EventHandler(this.btnAlleUeberfluessige_Click);
            // 
            // btnKeineUeberfluessige
            // 
            this.btnKeineUeberfluessige.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnKeineUeberfluessige.Location = new System.Drawing.Point(163, 315);
            this.btnKeineUeberfluessige.Name = "btnKeineUeberfluessige";
            this.btnKeineUeberfluessige.Size = new System.Drawing.Size(145, 23);
            this.btnKeineUeberfluessige.TabIndex = 11;
            this.btnKeineUeberfluessige.Text = "alle abwählen";
            this.btnKeineUeberfluessige.UseVisualStyleBackColor = true;
            this.btnKeineUeberfluessige.Click += new System.EventHandler(this.btnKeineUeberfluessige_Click);
            // 
            // btnKeineFehlenden
            // 
            this.btnKeineFehlenden.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnKeineFehlenden.Location = new System.Drawing.Point(472, 315);
            this.btnKeineFehlenden.Name = "btnKeineFehlenden";
            this.btnKeineFehlenden.Size = new System.Drawing.Size(145, 23);
            this.btnKeineFehlenden.TabIndex = 13;
            this.btnKeineFehlenden.Text = "alle abwählen";
            this.btnKeineFehlenden.UseVisualStyleBackColor = true;
            this.btnKeineFehlenden.Click += new System.EventHandler(this.btnKeineFehlenden_Click);
            // 
            // btnAlleFehlende
            // 
            this.btnAlleFehlende.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAlleFehlende.Location = new System.Drawing.Point(325, 315);
            this.btnAlleFehlende.Name = "btnAlleFehlende";
            this.btnAlleFehlende.Size = new System.Drawing.Size(145, 23);
            this.btnAlleFehlende.TabIndex = 12;
            this.btnAlleFehlende.Text = "alle auswählen";
            this.btnAlleFehlende.UseVisualStyleBackColor = true;
            this.btnAlleFehlende.Click += new System.EventHandler(this.btnAlleFehlende_Click);
            // 
            // Dateiabgleich
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(639, 374);
            this.Controls.Add(this.btnKeineFehlenden);
            this.Controls.Add(this.btnAlleFehlende);
            this.Controls.Add(this.btnKeineUeberfluessige);
            this.Controls.Add(this.btnAlleUeberfluessige);
            this.Controls.Add(this.lblBeschreibung);
            this.Controls.Add(this._image);
            this.Controls.Add(this.btnDeleteFromDB);
            this.Controls.Add(this.btnMoveSelectedUeberfluessige);
            this.Controls.Add(this.btnDeleteSelectedUeberfluessige);
            this.Controls.Add(this.chkLstFehlende);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.chkLstUeberfluessige);
            this.Controls.Add(this.label1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(647, 2000);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(647, 408);
            this.Name = "Dateiabgleich";
            this.Text = "Dateiabgleich des Bildverzeichnisses mit der Datenbank";
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckedListBox chkLstUeberfluessige;
        private System.Windows.Forms.CheckedListBox chkLstFehlende;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnDeleteSelectedUeberfluessige;
        private System.Windows.Forms.Button btnMoveSelectedUeberfluessige;
        private System.Windows.Forms.Button btnDeleteFromDB;
        private Atalasoft.Imaging.WinControls.WorkspaceViewer _image;
        private System.Windows.Forms.Label lblBeschreibung;
        private System.Windows.Forms.Button btnAlleUeberfluessige;
        private System.Windows.Forms.Button btnKeineUeberfluessige;
        private System.Windows.Forms.Button btnKeineFehlenden;
        private System.Windows.Forms.Button btnAlleFehlende;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;

    }
}
