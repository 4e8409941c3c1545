/*
 * Lists the words from the thesaurus user dictionary under uppercase first-letter headers and lets
 * the user delete the selected words. The list is filled on Load. Removing a selection rebuilds
 * the word list from the list box, leaving out the selected entries. It then saves that list
 * through the thesaurus and reloads the view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using com.mivenia.miveniaThesaurus;

namespace com.mivenia.thesaurus.dialogs
{
	public class DlgLexikon : Form
	{
		private IContainer components;
		private Button _btnClose;
		private Label label1;
		private ListBox listBox1;
		private Button _btnRemove;

        private readonly MiveniaThesaurus _thesaurus;

		public DlgLexikon(MiveniaThesaurus thesaurus)
        {
			// KeyPreview lets Escape close the dialog even while the list box has focus.
			KeyPreview = true;
			KeyDown += LexikonKeyDown;

			InitializeComponent();

            _thesaurus = thesaurus;
			// The list is filled on Load, after _thesaurus has been assigned.
			Load += LexikonLoad;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			var resources = new ComponentResourceManager(typeof(DlgLexikon));
			_btnClose = new Button();
			label1 = new Label();
			listBox1 = new ListBox();
			_btnRemove = new Button();
			SuspendLayout();
			// 
			// _btnClose
			// 
			_btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			_btnClose.Location = new Point(263, 194);
			_btnClose.Name = "_btnClose";
			_btnClose.Size = new Size(75, 23);
			_btnClose.TabIndex = 0;
			_btnClose.Text = "Schliessen";
			_btnClose.UseVisualStyleBackColor = true;
			_btnClose.Click += BtnCloseClick;
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new Point(12, 9);
			label1.Name = "label1";
			label1.Size = new Size(271, 13);
			label1.TabIndex = 1;
			label1.Text = "Die folgenden Begriffe wurden dem Lexikon hinzugefügt";
			// 
			// listBox1
			// 
			listBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			listBox1.FormattingEnabled = true;
			listBox1.Location = new Point(15, 35);
			listBox1.Name = "listBox1";
			listBox1.SelectionMode = SelectionMode.MultiExtended;
			listBox1.Size = new Size(323, 147);
			listBox1.TabIndex = 2;
			listBox1.SelectedIndexChanged += ListBox1SelectedIndexChanged;
			// 
			// _btnRemove
			// 
			_btnRemove.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			_btnRemove.Enabled = false;
			_btnRemove.Location = new Point(15, 194);
			_btnRemove.Name = "_btnRemove";
			_btnRemove.Size = new Size(131, 23);
			_btnRemove.TabIndex = 3;
			_btnRemove.Text = "Markierte entfernen";
			_btnRemove.UseVisualStyleBackColor = true;
			_btnRemove.Click += BtnRemoveClick;
			// 
			// DlgLexikon
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(358, 229);
			Controls.Add(_btnRemove);
			Controls.Add(listBox1);
			Controls.Add(label1);
			Controls.Add(_btnClose);
			Icon = (Icon)resources.GetObject("$this.Icon");
			MaximizeBox = false;
			MinimizeBox = false;
			MinimumSize = new Size(366, 208);
			Name = "Lexikon";
			StartPosition = FormStartPosition.CenterParent;
			Text = "Lexikon";
			ResumeLayout(false);
			PerformLayout();
		}

		private void LexikonKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
				Close();
		}

		private void LexikonLoad(object sender, EventArgs e)
		{
			LoadLexikon();
		}

		private void LoadLexikon()
		{
            listBox1.Items.Clear();

			string sZeichen = "";

            // A blank line and a header go in whenever the uppercased first letter changes. For
            // example, "apfel", "Auto", "birne" becomes "", "A", "apfel", "Auto", "", "B",
            // "birne". If words with the same letter are not next to each other, that header
            // appears again.
            foreach (  var word in _thesaurus.UserDictionaryEntries )
            {
                string sAnfangsZeichen = word.Substring(0, 1).ToUpper();

                if (sAnfangsZeichen != sZeichen)
                {
                    listBox1.Items.Add("");
                    listBox1.Items.Add(sAnfangsZeichen);
                    sZeichen = sAnfangsZeichen;
                }

                listBox1.Items.Add(word);
            }
        }

		private void ListBox1SelectedIndexChanged(object sender, EventArgs e)
		{
			_btnRemove.Enabled = listBox1.SelectedItems.Count > 0;
		}

		private void BtnCloseClick(object sender, EventArgs e)
		{
			Close();
		}

		private void BtnRemoveClick(object sender, EventArgs e)
		{
		    var words = new List<string>();

		    foreach ( var item in listBox1.Items )
		    {
		        var word = (string)item;

                // Length > 1 drops the blank separators and the one-letter headers. Any
                // one-character dictionary word is dropped too.
                if ( word.Length > 1 )
                {
                    words.Add(word);
                }
            }

		    // A selected blank line or header matches no remaining entry, so removing it does
		    // nothing.
		    foreach (var item in listBox1.SelectedItems )
		    {
		        words.Remove((string)item);
		    }

		    // The list that is saved replaces the whole dictionary. Reloading then rebuilds the
		    // headers from the saved words.
		    _thesaurus.SaveUserDictionary(words);

			LoadLexikon();
		}
	}
}
