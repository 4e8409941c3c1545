/*
 * Publishes the parent's current selection to the query library. The parent writes the selection
 * to SD.csv in the temp folder, and that file is packed into a zip in memory with one entry. The
 * zip bytes go to UploadFile together with the typed author and the parent's description,
 * attributes and query count. Any exception on this path is logged and shown, and the dialog stays
 * open for another try or for Cancel.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.ui.XMessageBox;
using com.mivenia.query.lorneRaService;
using ICSharpCode.SharpZipLib.Zip;

namespace com.mivenia.query.dialogs
{
    /// <summary>
    /// Publishes the current query file in the query library: SD.csv, zipped, with the author and
    /// the description, attributes and number of queries of the file.
    /// </summary>
    public class DlgUpload : Form
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(DlgUpload));
        private readonly DlgQuery _parent;
        private readonly LorneRa _webservice;
        private TextBox _txtAutor;
        private Button btnOK;
        private Button btnCancel;

        public DlgUpload(DlgQuery parent, LorneRa webservice)
        {
            _parent = parent;
            _webservice = webservice;
            InitializeComponent();
        }

        private void BtnOkClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                string csv = Path.Combine(Path.GetTempPath(), "SD.csv");
                try
                {
                    // If SaveSelectionAs returns false, the click ends without a message and the
                    // dialog stays open.
                    if (!_parent.SaveSelectionAs(csv))
                        return;
                    var zip = new MemoryStream();
                    // Disposing the zip stream completes the archive before zip.ToArray reads it;
                    // ToArray on a MemoryStream still works after the stream is closed.
                    using (var zs = new ZipOutputStream(zip))
                    {
                        zs.PutNextEntry(new ZipEntry("SD.csv"));
                        byte[] data = File.ReadAllBytes(csv);
                        zs.Write(data, 0, data.Length);
                    }
                    // The upload name keeps only the base name of the parent's file, so a path
                    // ending in Fotos.pql is sent as Fotos.zip.
                    _webservice.UploadFile(Path.GetFileNameWithoutExtension(_parent.CurrentFileName) + ".zip", zip.ToArray(),
                        _txtAutor.Text, _parent.Beschreibung, _parent.Attribute, _parent.AnzahlAbfragen);
                    DialogResult = DialogResult.OK;
                    Close();
                }
                catch (Exception ex)
                {
                    // Only the message is logged and shown; the result stays unset, so the user
                    // can retry without reopening the dialog.
                    Logger.Error("Veröffentlichen fehlgeschlagen: " + ex.Message);
                    XMessageBox.Show(this, "Die Abfrage konnte nicht veröffentlicht werden: " + ex.Message, Text,
                        MessageBoxButtons.OK, MessageBoxIcon.Error, false);
                }
            }
        }

        private void InitializeComponent()
        {
            _txtAutor = new TextBox();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();
            Controls.Add(new Label { AutoSize = true, Location = new Point(15, 18), Text = "Autor" });
            _txtAutor.Location = new Point(93, 15);
            _txtAutor.Size = new Size(273, 20);
            btnOK.Location = new Point(212, 50);
            btnOK.Size = new Size(75, 23);
            btnOK.Text = "Veröffentlichen";
            btnOK.Click += BtnOkClick;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(293, 50);
            btnCancel.Size = new Size(75, 23);
            btnCancel.Text = "Abbrechen";
            Controls.Add(_txtAutor);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(385, 85);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DlgUpload";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Datenbankabfrage veröffentlichen";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
