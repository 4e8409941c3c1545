using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using com.mivenia.query.dialogs;
using Timer = System.Windows.Forms.Timer;

namespace Mivenia.Tests.Query
{
    /// <summary>
    /// The archive stand-in installed beside the test assembly (login query/geheim) with four
    /// pictures of this run: Berlin 2019, Berlin 2020, Paris 2020 and Land (no date), each place
    /// name ending in the run's mark; a query file over them.
    /// </summary>
    public static class QueryHarness
    {
        public const string User = TestArchive.User;
        public const string Password = TestArchive.Password;
        public static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        private static bool _installed;

        public static readonly string Mark = "Q" + DateTime.Now.Ticks % 100000000;
        public static readonly string Berlin = "Berlin" + Mark, Paris = "Paris" + Mark, Land = "Land" + Mark;

        /// <summary>A marking query with one parameter and a report, in the .pql format.</summary>
        public static readonly string Pql =
            "Ort;select BildID from BILD_BERU bb, BERU b where bb.beruid = b.id and b.name = '$1<Ort>' and bb.bildid = BildID;~Bilder zu einem Ort\n" +
            "Jahre;select year(b.datum), count(distinct b.id) from BILD b, BILD_BERU bb, BERU t where bb.bildid = b.id and bb.beruid = t.id and t.name like '%" + Mark + "' group by year(b.datum);Bilder pro Jahr\n";

        public static void Install()
        {
            if (_installed)
                return;
            TestArchive.Install();
            string jpg = Path.Combine(Bin, "temp", "query.jpg");
            using (var bitmap = new Bitmap(8, 8))
                bitmap.Save(jpg, ImageFormat.Jpeg);
            foreach (string args in new[] { "-o " + Berlin + " -d 01.06.2019", "-o " + Berlin + " -d 01.06.2020", "-o " + Paris + " -d 02.06.2020", "-o " + Land })
                TestArchive.Run(Path.Combine(Bin, "pixin.exe"), "-U " + User + " -P " + Password + " " + args + " -f \"" + jpg + "\"");
            _installed = true;
        }

        public static string WritePql()
        {
            string file = Path.Combine(Bin, "temp", "test.pql");
            File.WriteAllText(file, Pql);
            return file;
        }


        /// <summary>The query window, signed in as by the command line, shown and loaded.</summary>
        public static void Pump(Func<bool> done)
        {
            Ui.Pump(done, 60);
        }

        public static DlgQuery Start()
        {
            Install();
            var form = new DlgQuery();
            form.Authenticate(User, Password);
            form.Show();
            Pump(() => form.Visible);
            return form;
        }


        public static void Key(Form form, Keys keys)
        {
            form.GetType().GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(form, new object[] { new KeyEventArgs(keys) });
            Application.DoEvents();
        }
    }
}
