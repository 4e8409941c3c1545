/*
 * Collects category, description, author and mail for the selection of the owning DlgThesaurus. It
 * then saves that selection to a temporary file, passes the file through Globals.ZipFile and sends
 * the file's bytes, together with a StructureFileInfo, to the web service. The form closes with OK
 * only after a successful upload. After a validation or upload error it stays open, so the user
 * can correct the input or try again.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.ui.XMessageBox;
using com.mivenia.thesaurus.com.mivenia.thesaurus;
using com.mivenia.thesaurus.tools;

namespace com.mivenia.thesaurus.dialogs
{
    /// <summary>
    /// Veroeffentlicht die Selektion als Strukturdefinition auf dem Server: fragt nach Kategorie,
    /// Beschreibung und Autor, packt die Selektion als SD.csv und laedt sie hoch.
    /// </summary>
    public class DlgUpload : Form
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(DlgUpload));
        private readonly DlgThesaurus _owner;
        private readonly com.mivenia.thesaurus.miveniaThesaurus _webservice;
        /// <summary>
        /// Sent to the server as CountItems; the caller passes it in, and it is not counted from
        /// the saved file.
        /// </summary>
        private readonly int _countSelected;
        private TextBox _txtKategorie;
        private TextBox _txtBeschreibung;
        private TextBox _txtAutor;
        private TextBox _txtAuthorMail;
        private CheckBox _chkInformAuthor;
        private Button _btnUpload;
        private Button _btnCancel;

        public DlgUpload(DlgThesaurus owner, com.mivenia.thesaurus.miveniaThesaurus webservice, int countSelected)
        {
            _owner = owner;
            _webservice = webservice;
            _countSelected = countSelected;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Controls.Add(new Label { Location = new Point(12, 15), Size = new Size(90, 20), Text = "Kategorie" });
            Controls.Add(new Label { Location = new Point(12, 41), Size = new Size(90, 20), Text = "Beschreibung" });
            Controls.Add(new Label { Location = new Point(12, 67), Size = new Size(90, 20), Text = "Autor" });
            Controls.Add(new Label { Location = new Point(12, 93), Size = new Size(90, 20), Text = "E-Mail" });
            _txtKategorie = new TextBox { Location = new Point(108, 12), Size = new Size(264, 20) };
            _txtBeschreibung = new TextBox { Location = new Point(108, 38), Size = new Size(264, 20) };
            _txtAutor = new TextBox { Location = new Point(108, 64), Size = new Size(264, 20) };
            _txtAuthorMail = new TextBox { Location = new Point(108, 90), Size = new Size(264, 20) };
            _chkInformAuthor = new CheckBox { Location = new Point(108, 116), Size = new Size(264, 20), Text = "Autor bei Downloads informieren" };
            _btnUpload = new Button { Location = new Point(216, 146), Size = new Size(75, 23), Text = "Upload" };
            _btnCancel = new Button { Location = new Point(297, 146), Size = new Size(75, 23), Text = "Abbrechen", DialogResult = DialogResult.Cancel };
            _btnUpload.Click += BtnUploadClick;
            ClientSize = new Size(384, 181);
            Controls.AddRange(new Control[] { _txtKategorie, _txtBeschreibung, _txtAutor, _txtAuthorMail, _chkInformAuthor, _btnUpload, _btnCancel });
            CancelButton = _btnCancel;
            Text = "Selektion veröffentlichen";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        private void BtnUploadClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // All three text fields must be non-blank after trimming, and the mail must pass
                // Globals.IsEmail; otherwise nothing is written or sent.
                if (_txtKategorie.Text.Trim().Length == 0 || _txtBeschreibung.Text.Trim().Length == 0 ||
                    _txtAutor.Text.Trim().Length == 0 || !Globals.IsEmail(_txtAuthorMail.Text.Trim()))
                {
                    XMessageBox.Show("Bitte Kategorie, Beschreibung, Autor und eine gültige E-Mail-Adresse angeben.",
                                     "Upload", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // GetTempFileName creates an empty file at once, and the finally block deletes it
                // whether saving, zipping or uploading fails.
                var temp = Path.GetTempFileName();
                try
                {
                    _owner.SaveSelectionAs(temp, false);
                    Globals.ZipFile(temp);
                    // Type is the owner's IdStrukturdefinitionsTyp cast to StructureType, and both
                    // dates are set to the current local time.
                    var info = new StructureFileInfo
                        {
                            Type = (StructureType)_owner.IdStrukturdefinitionsTyp,
                            Kategorie = _txtKategorie.Text.Trim(),
                            Description = _txtBeschreibung.Text.Trim(),
                            Author = _txtAutor.Text.Trim(),
                            AuthorMail = _txtAuthorMail.Text.Trim(),
                            InformAuthor = _chkInformAuthor.Checked,
                            CountItems = _countSelected,
                            DatePublished = DateTime.Now,
                            DateLastUpdate = DateTime.Now
                        };
                    // The bytes are read from temp after ZipFile has run on it, so saving, zipping
                    // and reading must keep this order.
                    _webservice.UploadStructureFile(info, File.ReadAllBytes(temp));
                    XMessageBox.Show("Die Selektion wurde übertragen.", "Upload", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // Setting DialogResult closes the modal dialog with OK, and only a successful
                    // upload reaches this line.
                    DialogResult = DialogResult.OK;
                }
                catch (Exception ex)
                {
                    // Any exception from saving, zipping, reading or the service call is logged
                    // and shown, and the dialog stays open.
                    Logger.Error("Upload fehlgeschlagen: " + ex.Message);
                    XMessageBox.Show("Upload fehlgeschlagen:" + Environment.NewLine + ex.Message, "Upload",
                                     MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    File.Delete(temp);
                }
            }
        }
    }
}
