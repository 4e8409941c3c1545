/*
 * Diagnosis dialog that shows the error hint followed by the end of the current log file. It lets
 * the user switch tracing on or off and clear the recorded error state. It also packs the hint and
 * the log into a zip in the log folder, named with a timestamp. On send, the zip is always written
 * first and is mailed only when a mail server is configured and the typed address passes the
 * check; otherwise its path is shown. The hint must be set before the dialog loads, because the
 * text is built once in OnLoad.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace com.mivenia.framework.common.logging
{
    /// <summary>
    /// Shows the diagnosis data (hint to the error and the log) and passes them on to the mivenia
    /// support as a zip file, by e-mail where the mail settings are given.
    /// </summary>
    public class DlgDiagnose : Form
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(DlgDiagnose));

        /// <summary>Shown part of the log file.</summary>
        private const int ShownLogLength = 65536;

        private TextBox txtDiagnose;
        private CheckBox chkTrace;
        private Label lblTo;
        private TextBox txtTo;
        private Button btnReset;
        private Button btnSend;
        private Button btnClose;
        private string _hinweisZumFehler = "";

        public DlgDiagnose()
        {
            InitializeComponent();
            // The handler is already attached in InitializeComponent, so a change here fires
            // ChkTraceCheckedChanged, which only writes back the value just read.
            chkTrace.Checked = LogManager.TraceEnabled;
        }

        protected override void OnLoad(EventArgs e)
        {
            // The text is built here and not in the constructor, so a hint that a caller sets
            // after construction, as Program does, still appears.
            txtDiagnose.Text = DiagnoseText;
            base.OnLoad(e);
        }

        /// <summary>
        /// Information about the error that led to this dialog.
        /// </summary>
        public string HinweisZumFehler
        {
            get { return _hinweisZumFehler; }
            // Null is stored as an empty string, so DiagnoseText and CreateDiagnoseFile always get
            // a non-null hint.
            set { _hinweisZumFehler = value ?? ""; }
        }

        private string DiagnoseText
        {
            get
            {
                var text = new StringBuilder();
                if (_hinweisZumFehler.Length > 0)
                    text.AppendLine(_hinweisZumFehler).AppendLine();
                text.AppendLine("Logdatei: " + LogManager.Logfile);
                if (File.Exists(LogManager.Logfile))
                {
                    // FileShare.ReadWrite allows opening the log while the logger still holds it
                    // open for writing.
                    using (var stream = new FileStream(LogManager.Logfile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    using (var reader = new StreamReader(stream, Encoding.Default))
                    {
                        // For a log longer than 65536 bytes only its last 65536 bytes are read: a
                        // 200000-byte log is read from offset 134464, so the first shown line may
                        // start mid-line. The seek happens before the reader has buffered
                        // anything, so reading starts there.
                        if (stream.Length > ShownLogLength)
                            stream.Seek(-ShownLogLength, SeekOrigin.End);
                        text.Append(reader.ReadToEnd());
                    }
                }
                return text.ToString();
            }
        }

        /// <summary>
        /// Writes the diagnosis data (hint and log file) into a new zip file in the log folder.
        /// </summary>
        /// <returns>the zip file</returns>
        public string CreateDiagnoseFile()
        {
            using (LogManager.GetTracer(Logger))
            {
                // The name carries the current time in the form yyyyMMdd_HHmmss, so zips written
                // at different seconds have different names.
                string zip = LogManager.GetPrivateLogfile("diagnose_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".zip");
                Compressor.CompressContentToFile(_hinweisZumFehler, LogManager.Logfile, zip);
                return zip;
            }
        }

        private void BtnSendClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                string zip = CreateDiagnoseFile();
                // The zip already exists at this point, so the data stay on disk in every branch.
                // Without a mail server, or with an address that fails CheckEmailAddress, only its
                // path is reported.
                if (string.IsNullOrEmpty(Email.Mailserver) || !StringManipulation.CheckEmailAddress(txtTo.Text, false))
                {
                    MessageBox.Show(this, "Die Diagnosedaten wurden gespeichert unter:" + Environment.NewLine + zip, "Diagnose");
                    return;
                }
                var mail = new Email { To = txtTo.Text, Subject = "mivenia Diagnosedaten", Body = txtDiagnose.Text };
                mail.AddAttachment(zip);
                // When Send returns false, the zip stays in place and its path is shown instead.
                MessageBox.Show(this, mail.Send()
                    ? "Die Diagnosedaten wurden übermittelt."
                    : "Die Diagnosedaten konnten nicht übermittelt werden; sie liegen unter:" + Environment.NewLine + zip, "Diagnose");
            }
        }

        private void BtnResetClick(object sender, EventArgs e)
        {
            LogManager.ResetHealth();
            MessageBox.Show(this, "Informationen über aufgetretene Fehler wurden gelöscht.", "Fehlerzustand zurückgesetzt");
        }

        private void ChkTraceCheckedChanged(object sender, EventArgs e)
        {
            // The switch takes effect at once through LogManager, not when the dialog closes.
            LogManager.TraceEnabled = chkTrace.Checked;
        }

        private void InitializeComponent()
        {
            this.txtDiagnose = new System.Windows.Forms.TextBox();
            this.chkTrace = new System.Windows.Forms.CheckBox();
            this.lblTo = new System.Windows.Forms.Label();
            this.txtTo = new System.Windows.Forms.TextBox();
            this.btnReset = new System.Windows.Forms.Button();
            this.btnSend = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // txtDiagnose
            //
            this.txtDiagnose.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDiagnose.Location = new System.Drawing.Point(12, 12);
            this.txtDiagnose.Multiline = true;
            this.txtDiagnose.Name = "txtDiagnose";
            this.txtDiagnose.ReadOnly = true;
            this.txtDiagnose.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtDiagnose.Size = new System.Drawing.Size(560, 300);
            this.txtDiagnose.WordWrap = false;
            //
            // chkTrace
            //
            this.chkTrace.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkTrace.AutoSize = true;
            this.chkTrace.Location = new System.Drawing.Point(12, 322);
            this.chkTrace.Name = "chkTrace";
            this.chkTrace.Text = "Programmlauf protokollieren";
            this.chkTrace.CheckedChanged += new System.EventHandler(this.ChkTraceCheckedChanged);
            //
            // lblTo
            //
            this.lblTo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblTo.AutoSize = true;
            this.lblTo.Location = new System.Drawing.Point(12, 352);
            this.lblTo.Name = "lblTo";
            this.lblTo.Text = "An (E-Mail):";
            //
            // txtTo
            //
            this.txtTo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtTo.Location = new System.Drawing.Point(90, 349);
            this.txtTo.Name = "txtTo";
            this.txtTo.Size = new System.Drawing.Size(200, 20);
            //
            // btnReset
            //
            this.btnReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReset.Location = new System.Drawing.Point(300, 347);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(90, 23);
            this.btnReset.Text = "Zurücksetzen";
            this.btnReset.Click += new System.EventHandler(this.BtnResetClick);
            //
            // btnSend
            //
            this.btnSend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSend.Location = new System.Drawing.Point(396, 347);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(90, 23);
            this.btnSend.Text = "Übermitteln";
            this.btnSend.Click += new System.EventHandler(this.BtnSendClick);
            //
            // btnClose
            //
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(492, 347);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(80, 23);
            this.btnClose.Text = "Schließen";
            //
            // DlgDiagnose
            //
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(584, 382);
            this.Controls.Add(this.txtDiagnose);
            this.Controls.Add(this.chkTrace);
            this.Controls.Add(this.lblTo);
            this.Controls.Add(this.txtTo);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.btnSend);
            this.Controls.Add(this.btnClose);
            this.Name = "DlgDiagnose";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "mivenia Diagnose";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
