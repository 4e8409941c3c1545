/*
 * Entry point that chooses between a batch run without a window and the interactive query window,
 * based on the command line. A batch run parses the options with CommandLineParser and hands them
 * to QueryConsole. The interactive path installs the global exception handlers, sets up WinForms
 * rendering, reads the log settings, logs in first if two positional arguments are given, and then
 * runs DlgQuery. Unhandled errors end in EndApplicationWithMessage, which logs them, offers the
 * diagnosis dialog and exits.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using CommandLine;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.ui.XMessageBox;
using com.mivenia.query.dialogs;

namespace com.mivenia.query.main {
    internal static class Program {
        private static readonly ILog Logger = LogManager.GetLogger(typeof (Program));

        /// <summary>
        /// No arguments or user and password: the query window. Options (see QueryCmdLineOptions):
        /// a batch query without a window.
        /// </summary>
        [STAThread]
        private static void Main(string[] args) {
            using (LogManager.GetTracer(Logger)) {
                // A batch query runs without any window, so it needs no display.
                if (args.Length > 0 && !(args.Length == 2 && !args[0].StartsWith("-"))) {
                    // Reached for any arguments except exactly two whose first does not start with
                    // a dash: "user password" opens the window, while "-u user -p password -f
                    // x.pql" runs a batch query.
                    LogManager.ReadLogSettings();
                    // WithParsed is called only when the parse succeeds, so invalid or missing
                    // required options start no query.
                    Parser.Default.ParseArguments<QueryCmdLineOptions>(args)
                        .WithParsed(options => new QueryConsole(options).Run());
                    return;
                }

                // Both handlers are attached before any window exists, so errors on the UI thread
                // and on other threads all reach EndApplicationWithMessage.
                Application.ThreadException += ApplicationThreadException;
                AppDomain.CurrentDomain.UnhandledException += CurrentDomainUnhandledException;
                Application.EnableVisualStyles();
                // SetCompatibleTextRenderingDefault must run before the first window is created,
                // so it has to stay before new DlgQuery.
                Application.SetCompatibleTextRenderingDefault(false);
                LogManager.ReadLogSettings();

                var form = new DlgQuery();

                try {
                    if (args.Length == 2) {
                        // Authenticate runs before the message loop starts; if it throws, the
                        // catch below shows the error and the window is never shown.
                        form.Authenticate(args[0], args[1]);
                    }

                    Application.Run(form);
                } catch (Exception ex) {
                    // Shows the message and at most one level of inner message, for example a
                    // wrapper exception and the cause it wraps.
                    string message = ex.Message;

                    if (ex.InnerException != null) {
                        message += Environment.NewLine + ex.InnerException.Message;
                    }

                    XMessageBox.Show(
                        message,
                        "Fehler in mivenia Query",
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

        private static void EndApplicationWithMessage(Exception ex) {
            // The stack trace goes into the log and, as the hint, into the diagnosis dialog, but
            // not into the message shown to the user.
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

            // Ends the message loop, so Application.Run in Main returns.
            Application.Exit();
        }
    }
}
