/*
 * Entry point of the mailslot server process. It registers handlers for unhandled exceptions, sets
 * up rendering and logging, and runs the main form with the first command-line argument. Startup
 * failures are shown in an error box. Later unhandled errors are logged with their stack and
 * offered for the diagnostics dialog, and then the application exits.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.ui.XMessageBox;

namespace mivenia.MailSlotServer
{
	internal static class Program
	{
		private static readonly ILog Logger = LogManager.GetLogger(typeof (Program));

		/// <summary>
		/// Startet den Gfx-Kernel; mivenia übergibt den Namen des Mailslots als Argument.
		/// </summary>
		[STAThread]
		private static void Main(string[] args)
		{
			using (LogManager.GetTracer(Logger))
			{
				// These handlers are registered before Application.Run, so exceptions from the
				// message loop and from other threads both reach EndApplicationWithMessage.
				Application.ThreadException += ApplicationThreadException;
				AppDomain.CurrentDomain.UnhandledException += CurrentDomainUnhandledException;

				Application.EnableVisualStyles();
				Application.SetCompatibleTextRenderingDefault(false);
				LogManager.ReadLogSettings();

				try
				{
					// Calling this with no argument makes args[0] throw inside the try, so that
					// case ends in the error box, as does an exception from the form's
					// constructor.
					Application.Run(new mivenia_GFX_Form(args[0]));
				}
				catch (Exception ex)
				{
					string message = ex.Message;
					// Only one level of inner exception is added to the text; deeper causes are
					// not shown.
					if (ex.InnerException != null)
					{
						message += Environment.NewLine + ex.InnerException.Message;
					}

					XMessageBox.Show(message, "Fehler im Gfx-Kernel", MessageBoxButtons.OK, MessageBoxIcon.Error, false);
				}
			}
		}

		private static void CurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			EndApplicationWithMessage((Exception) e.ExceptionObject);
		}

		private static void ApplicationThreadException(object sender, ThreadExceptionEventArgs e)
		{
			EndApplicationWithMessage(e.Exception);
		}

		/// <summary>
		/// The same text, message plus stack trace, is logged and handed to the diagnostics dialog.
		/// The application exits whether the user answers Yes or No.
		/// </summary>
		private static void EndApplicationWithMessage(Exception ex)
		{
			string hinweis = "Information zum Fehler: " + ex.Message + Environment.NewLine + "Stack: " + Environment.NewLine + ex.StackTrace;
			string message = "Es ist ein unerwarteter Anwendungsfehler aufgetreten. Das Programm-Modul muss darum nun beendet werden." + Environment.NewLine + Environment.NewLine + "Bitte helfen Sie dabei, mivenia zu verbessern und senden die Diagnosedaten mit dem folgenden Dialog an den mivenia-Support - vielen Dank!" + Environment.NewLine + Environment.NewLine + "Möchten Sie die Diagnosedaten nun an mivenia übermitteln?";

			Logger.Error(hinweis);

			if (MessageBox.Show(message, "Unerwarteter Anwendungsfehler", MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
			{
				var dlg = new DlgDiagnose();
				dlg.HinweisZumFehler = hinweis;
				dlg.ShowDialog();
			}

			Application.Exit();
		}
	}
}
