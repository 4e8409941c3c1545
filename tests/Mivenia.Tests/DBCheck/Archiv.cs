using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using com.mivenia.administration.dbcheck.dialogs;

namespace DBCheckTests
{
    /// <summary>
    /// The test archive (TestArchive), with pictures imported with the stand-in pixin.exe.
    /// </summary>
    static class Archiv
    {
        static readonly string Home = Path.Combine(Path.GetTempPath(), "dbcheck-tests-home");

        /// <summary>Installs the archive once and logs in.</summary>
        public static void Login()
        {
            TestArchive.Install();
            Directory.CreateDirectory(Home);
            Xunit.Assert.Equal(0, Anmelden());
        }

        // Mono looks the library up when it compiles the caller: not in Login, before the copy.
        [MethodImpl(MethodImplOptions.NoInlining)]
        static int Anmelden()
        {
            return mivenia.mivenia32.ConnectToDB(TestArchive.User, TestArchive.Password);
        }

        public static string[] Gespeichert()
        {
            string values = "";
            mivenia.mivenia32.getBildDateien(ref values);
            return values.Split(new[] { '~' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>Imports a new picture; returns its stored path.</summary>
        public static string Importieren(string farbe, params string[] optionen)
        {
            string datei = Bild(Path.Combine(Home, "import.png"), farbe);
            string[] vorher = Gespeichert();
            TestArchive.Run(Path.Combine(TestArchive.Bin, "pixin.exe"), "-U " + TestArchive.User + " -P " + TestArchive.Password + " -f \"" + datei + "\" " + string.Join(" ", optionen));
            return Gespeichert().Except(vorher).Single();
        }

        public static string Bild(string pfad, string farbe)
        {
            using (Bitmap bitmap = new Bitmap(32, 24))
            {
                using (Graphics g = Graphics.FromImage(bitmap)) g.Clear(Color.FromName(farbe));
                bitmap.Save(pfad, ImageFormat.Png);
            }
            return pfad;
        }

        /// <summary>A new empty folder.</summary>
        public static string Ordner()
        {
            string ordner = Path.Combine(Home, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(ordner);
            return ordner;
        }
    }

    /// <summary>Runs forms on their own STA thread; reads and clicks the modal windows they open.</summary>
    static class Ui
    {
        public static void Run(Action body)
        {
            Exception fehler = null;
            Thread t = new Thread(() => { try { body(); } catch (Exception e) { fehler = e; } });
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            if (!t.Join(20000)) throw new TimeoutException("UI blocked");
            if (fehler != null) ExceptionDispatchInfo.Capture(fehler).Throw();
        }

        /// <summary>The message of a MessageBox, else the window's title.</summary>
        public static string Text(Form f)
        {
            FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return text != null ? (string)text.GetValue(f) : f.Text;
        }

        public static void Click(Form f, string button)
        {
            Button b = f.Controls.OfType<Button>().FirstOrDefault(x => x.Text == button);
            if (b == null) throw new InvalidOperationException(f.Text + ": no button " + button + " in " + string.Join("|", f.Controls.OfType<Control>().Select(x => x.Text)));
            b.PerformClick();
        }
    }
}
