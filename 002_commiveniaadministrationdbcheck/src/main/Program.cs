/*
 * Starts a Windows Forms application around DlgMain after attaching global exception handlers and
 * reading log settings. It can also pass credentials from the command line to the form. Exceptions
 * that escape startup or the message loop inside Main are shown in an error box. Unhandled
 * exceptions raised through the two global events go through one routine that logs details, offers
 * a diagnostics dialog and then exits.
 */
using System;
using System.Windows.Forms;
using com.mivenia.administration.dbcheck.Properties;
using com.mivenia.administration.dbcheck.dialogs;
using com.mivenia.framework.common.logging;

namespace com.mivenia.administration.dbcheck.main
{
    public static class Program
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(Program));

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            using (LogManager.Tracer tr = LogManager.GetTracer(Logger))
            {
                // Both the UI-thread event and the AppDomain-wide event route to
                // EndApplicationWithMessage.
                Application.ThreadException += ApplicationThreadException;
                AppDomain.CurrentDomain.UnhandledException += CurrentDomainUnhandledException;

                // These must run before any window exists, which is why they come before DlgMain
                // is constructed.
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                LogManager.ReadLogSettings();

                var form = new DlgMain();

                try
                {
                    // Only exactly two arguments are read, as user then password; any other count
                    // skips Authenticate entirely.
                    if (args.Length == 2)
                    {
                        String user = args[0];
                        String passwort = args[1];
                        form.Authenticate(user, passwort);
                    }

                    Application.Run(form);
                }
                catch (Exception ex)
                {
                    String fehlerInfo = ex.Message;
                    // Only one level of inner exception is appended, for example a wrapper message
                    // followed by its cause on a second line.
                    if (ex.InnerException != null) fehlerInfo += Environment.NewLine + ex.InnerException.Message;
                    MessageBox.Show(fehlerInfo, Resources.Program_Main_Fehler_in_DBCheck, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private static void CurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // The cast assumes the thrown object is an Exception.
            Exception exception = (Exception)e.ExceptionObject;
            EndApplicationWithMessage(exception);
        }

        private static void ApplicationThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            Exception exception = e.Exception;
            EndApplicationWithMessage(exception);
        }

        private static void EndApplicationWithMessage(Exception ex)
        {
            string detailHinweis = "Information zum Fehler: " + ex.Message + Environment.NewLine +
                                   "Stack: " + Environment.NewLine + ex.StackTrace;

            string meldung = Resources.Es_ist_ein_unerwarteter_Anwendungsfehler_aufgetreten__Das_Programm_Modul_muss_darum_nun_beendet_werden + Environment.NewLine + Environment.NewLine + 
                           "Bitte helfen Sie dabei, mivenia zu verbessern und senden die Diagnosedaten mit dem folgenden Dialog an den mivenia-Support - vielen Dank!" + Environment.NewLine + Environment.NewLine +
                           "Möchten Sie die Diagnosedaten nun an mivenia übermitteln?";

            // Logging happens before the prompt, so the details are recorded whatever the user
            // answers.
            Logger.Error(detailHinweis);

            if (MessageBox.Show(meldung, Resources.Program_EndApplicationWithMessage_Unerwarteter_Anwendungsfehler, MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
            {
                DlgDiagnose dlg = new DlgDiagnose();
                dlg.HinweisZumFehler = detailHinweis;
                // ShowDialog blocks until the diagnostics dialog closes, so the exit below waits
                // for it.
                dlg.ShowDialog();
            }

            // Reached on both Yes and No.
            Application.Exit();
        }
    }
}
