/*
 * Starts the thesaurus module: it installs handlers for unhandled exceptions, reads the trace
 * switch, creates the main thesaurus dialog and, given exactly two command-line arguments, signs
 * in with them before the message loop runs. An exception reaching the try block is shown in a
 * message box; one reaching the handlers is logged, can be sent through the diagnosis dialog, and
 * ends the module.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.ui.XMessageBox;
using com.mivenia.thesaurus.dialogs;

namespace com.mivenia.thesaurus.main {
    internal static class Program {
        private static readonly ILog Logger = LogManager.GetLogger(typeof (Program));

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        private static void Main(string[] args) {
            // Tracing is still off here because the settings are read further down, so entering
            // and leaving Main is not logged.
            using (LogManager.GetTracer(Logger)) {
                // Add the event handler for handling UI thread exceptions to the event.
                Application.ThreadException += ApplicationThreadException;

                // Add the event handler for handling non-UI thread exceptions to the event.
                AppDomain.CurrentDomain.UnhandledException += CurrentDomainUnhandledException;

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                // Sets the trace switch and log level from the stored settings before any dialog
                // is built, so the dialog's constructor can already be traced.
                LogManager.ReadLogSettings();

                var form = new DlgThesaurus();

                try {
                    // The arguments are user, then password; any other count opens the dialog
                    // without signing in first.
                    if (args.Length == 2) {
                        string user = args[0];
                        string password = args[1];
                        form.Authenticate(user, password);
                    }

                    Application.Run(form);
                } catch (Exception ex) {
                    string message = ex.Message;

                    // Only one level of inner exception is added to the text.
                    if (ex.InnerException != null) {
                        message += Environment.NewLine + ex.InnerException.Message;
                    }

                    XMessageBox.Show(
                        message,
                        "Fehler im Thesaurus",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error,
                        false);
                }
            }
        }

        private static void CurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e) {
            var ex = (Exception) e.ExceptionObject;
            EndApplicationWithMessage(ex);
        }

        private static void ApplicationThreadException(object sender, ThreadExceptionEventArgs e) {
            Exception ex = e.Exception;
            EndApplicationWithMessage(ex);
        }

        /// <summary>
        /// Both handlers end here: the error is logged with its stack, the user may send it through
        /// the diagnosis dialog, and the module exits either way.
        /// </summary>
        private static void EndApplicationWithMessage(Exception ex) {
            string hinweis = "Information zum Fehler: " + ex.Message + Environment.NewLine + "Stack: " + Environment.NewLine +
                             ex.StackTrace;
            string message = "Es ist ein unerwarteter Anwendungsfehler aufgetreten. Das Programm-Modul muss darum nun beendet werden." + Environment.NewLine + Environment.NewLine + "Bitte helfen Sie dabei, mivenia zu verbessern und senden die Diagnosedaten mit dem folgenden Dialog an den mivenia-Support - vielen Dank!" + Environment.NewLine + Environment.NewLine + "Möchten Sie die Diagnosedaten nun an mivenia übermitteln?";
            
            Logger.Error(hinweis);

            if (MessageBox.Show(message, "Unerwarteter Anwendungsfehler", MessageBoxButtons.YesNo, MessageBoxIcon.Error)
                    == DialogResult.Yes) {
                var dlg = new DlgDiagnose();
                dlg.HinweisZumFehler = hinweis;
                dlg.ShowDialog();
            }

            Application.Exit();
        }
    }
}
