/*
 * Shows a modeless progress window with a label, a bar and a cancel button over an owner form. The
 * constructor shows it at once, and Dispose closes it. Every setter, PerformStep, Refresh and
 * Dispose goes through Run, which moves the work onto the owner's UI thread when the caller is on
 * another thread, so a background job can drive the window directly. Cancel only calls
 * AbbruchMethode, and stopping the work is left to that callback.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.mivenia.thesaurus.dialogs
{
    /// <summary>
    /// Fortschrittsanzeige ueber dem Hauptfenster, mit Abbruch-Knopf. Sie zeigt sich beim Erzeugen
    /// und schliesst sich beim Dispose. Sie darf in einem Hintergrund-Thread erzeugt und bedient
    /// werden: jeder Zugriff laeuft im Thread des Besitzers.
    /// </summary>
    public class DlgProgress : Form
    {
        private readonly Form _owner;
        private Label _lblText;
        private ProgressBar _progressBar;
        private Button _btnAbbruch;

        /// <summary>
        /// Wird beim Klick auf "Abbrechen" aufgerufen.
        /// </summary>
        public MethodInvoker AbbruchMethode { get; set; }

        public DlgProgress(Form owner)
        {
            _owner = owner;
            InitializeComponent();
            // Showing through Run creates the window on the owner's thread, even when the
            // constructor runs on a background thread.
            Run(() =>
                {
                    Show(_owner);
                    Refresh();
                });
        }

        private void InitializeComponent()
        {
            _lblText = new Label { Location = new Point(12, 12), Size = new Size(360, 32), AutoEllipsis = true };
            _progressBar = new ProgressBar { Location = new Point(12, 50), Size = new Size(360, 20), Step = 1 };
            _btnAbbruch = new Button { Location = new Point(297, 80), Size = new Size(75, 23), Text = "Abbrechen" };
            _btnAbbruch.Click += BtnAbbruchClick;
            ClientSize = new Size(384, 113);
            Controls.AddRange(new Control[] { _lblText, _progressBar, _btnAbbruch });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        private void Run(MethodInvoker action)
        {
            // With no owner, or when the caller is already on the owner's thread, the action runs
            // directly. Otherwise Invoke blocks the caller until the UI thread has run it.
            if (_owner != null && _owner.InvokeRequired)
                _owner.Invoke(action);
            else
                action();
        }

        private void BtnAbbruchClick(object sender, EventArgs e)
        {
            // Disabling the button first keeps further clicks from calling the callback again.
            _btnAbbruch.Enabled = false;
            if (AbbruchMethode != null)
                AbbruchMethode();
        }

        public string ProgressCaption
        {
            get { return Text; }
            set { Run(() => { Text = value; Refresh(); }); }
        }

        public string ProgressText
        {
            get { return _lblText.Text; }
            set { Run(() => { _lblText.Text = value; _lblText.Refresh(); }); }
        }

        public int Maximum
        {
            get { return _progressBar.Maximum; }
            set { Run(() => { _progressBar.Maximum = value; }); }
        }

        public void PerformStep()
        {
            Run(() => { _progressBar.PerformStep(); _progressBar.Refresh(); });
        }

        public override void Refresh()
        {
            Run(() => base.Refresh());
        }

        protected override void Dispose(bool disposing)
        {
            Run(() => base.Dispose(disposing));
        }
    }
}
