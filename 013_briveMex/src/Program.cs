using System;
using System.Windows.Forms;

namespace briveMex
{
    internal static class Program
    {
        /// <summary>
        /// Set by the Mutex constructor; true only when this process created the named mutex, so a
        /// second instance skips everything and exits.
        /// </summary>
        private static bool _pobjIOwnMutex;

        /// <summary>
        /// Startup-Prozedur des Backups (Einstiegspunkt der Anwendung).
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {

            // überprüfen, ob die Anwendung nicht schon einmal läuft (Mutex anfordern)

            // ReSharper disable once RedundantAssignment
            var objMutex =  new System.Threading.Mutex(true, "mivenia Backup", out _pobjIOwnMutex);

            // die Anwendung wird ausgeführt, wenn diese als erste startet
            if (_pobjIOwnMutex == true)
            {

                // Both calls must come before the form is created below, as
                // SetCompatibleTextRenderingDefault throws once a window exists.
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);


                var objPBw = new DlgBackup();

                // Prüfung der Script-Parameter
                // keine Parameter -> tmr Prozess wird durch den Nutzer gestartet
                // 2 Parameter -> Benutzername und Passwort (automatisches starten des Backups)
                // 3 Parameter -> Benutzername, Passwort, Speicherort


                try
                {
                    if (args.Length == 0)
                    {
                        objPBw.StartGui = true;

                    }
                    else
                    {

                        // With exactly one argument neither block runs and the form starts without
                        // signing in.
                        if (args.Length >= 2)
                        {
                            var sUsr = args[0];             // Username
                            var sPwd = args[1];             // Passwort

                            objPBw.Authenticate(sUsr, sPwd);
                        }


                        // Runs only after Authenticate returned without throwing; with more than
                        // three arguments the path is ignored.
                        if (args.Length == 3)
                        {
                            var sNewBackupPath = args[2];   // neuer Pfad für das Backup
                            objPBw.SetNewBackupPath(sNewBackupPath);
                        }

                    }

                    // Formular darstellen
                    if (_pobjIOwnMutex)
                    {
                        Application.Run(objPBw);
                    }

                }
                catch (Exception ex)
                {


                    // Only one level of inner exception is added to the message.
                    string errorMsg = ex.Message;
                    if (ex.InnerException != null)
                    {
                        errorMsg += Environment.NewLine + ex.InnerException.Message;

                    }

                    // Meldung ausgeben
                    MessageBox.Show(errorMsg);
                }

                // objMutex auf GC.KeepAlive setzen, um nullable warnung zu vermeiden
                GC.KeepAlive(objMutex);

            } // own mutex check

        } // main

    } // class
} //namespace
