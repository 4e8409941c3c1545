/*
 * Starts the application with `Form1`. When exactly two arguments are given, they are passed to
 * `Authenticate` as id and password before `Run`. Any exception from that or from `Run` is shown
 * in an error box, together with the inner exception's message if there is one.
 */
using System;
using System.Windows.Forms;

namespace DBCheck
{
    static class Program
    {
        /// <summary>
        /// Der "Haupteinstiegspunkt" für die Anwendung.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            string _kennung = "";
            string _passwort = "";
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Form1 frm = new Form1();
            try
            {
                // With any other argument count, no sign-in is attempted and the form is simply
                // shown.
                if (args.Length == 2)
                {
                    _kennung = args[0];
                    _passwort = args[1];
                    frm.Authenticate(_kennung, _passwort);
                }
                Application.Run((Form)frm);
            }
            catch (Exception ex)
            {
                string strEx = ex.Message;
                if (ex.InnerException != null)
                {
                    strEx += Environment.NewLine + ex.InnerException.Message;
                }
                MessageBox.Show(strEx, "Fehler in DBCheck", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
