namespace com.mivenia.thesaurus.dialogs
{
	partial class DlgAuthentication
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgAuthentication));
			this.label1 = new System.Windows.Forms.Label();
			this.btnAnmelden = new System.Windows.Forms.Button();
			this.txtKennung = new System.Windows.Forms.TextBox();
			this.txtPasswort = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(15, 13);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(144, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "mivenia Administrator Kennung";
			// 
			// btnAnmelden
			// 
			this.btnAnmelden.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnAnmelden.Location = new System.Drawing.Point(267, 62);
			this.btnAnmelden.Name = "btnAnmelden";
			this.btnAnmelden.Size = new System.Drawing.Size(75, 23);
			this.btnAnmelden.TabIndex = 3;
			this.btnAnmelden.Text = "Anmelden";
			this.btnAnmelden.UseVisualStyleBackColor = true;
			this.btnAnmelden.Click += new System.EventHandler(this.BtnAnmeldenClick);
			// 
			// txtKennung
			// 
			this.txtKennung.Location = new System.Drawing.Point(165, 10);
			this.txtKennung.Name = "txtKennung";
			this.txtKennung.Size = new System.Drawing.Size(177, 20);
			this.txtKennung.TabIndex = 1;
			// 
			// txtPasswort
			// 
			this.txtPasswort.Location = new System.Drawing.Point(165, 36);
			this.txtPasswort.Name = "txtPasswort";
			this.txtPasswort.PasswordChar = '*';
			this.txtPasswort.Size = new System.Drawing.Size(177, 20);
			this.txtPasswort.TabIndex = 2;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(15, 39);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(50, 13);
			this.label2.TabIndex = 4;
			this.label2.Text = "Passwort";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(186, 62);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Abbrechen";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.BtnCancelClick);
			// 
			// DlgAuthentication
			// 
			this.AcceptButton = this.btnAnmelden;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(357, 95);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.txtPasswort);
			this.Controls.Add(this.txtKennung);
			this.Controls.Add(this.btnAnmelden);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgAuthentication";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Anmeldung";
			this.TopMost = true;
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnAnmelden;
		private System.Windows.Forms.TextBox txtKennung;
		private System.Windows.Forms.TextBox txtPasswort;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button btnCancel;
	}
}
