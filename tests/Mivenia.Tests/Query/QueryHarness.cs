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
                Run(Path.Combine(Bin, "pixin.exe"), "-U " + User + " -P " + Password + " " + args + " -f \"" + jpg + "\"");
            _installed = true;
        }

        public static string WritePql()
        {
            string file = Path.Combine(Bin, "temp", "test.pql");
            File.WriteAllText(file, Pql);
            return file;
        }

        private static void Run(string file, string args)
        {
            var start = new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardError = true };
            using (Process process = Process.Start(start))
            {
                string error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new InvalidOperationException(file + " " + args + ": " + error);
            }
        }

        /// <summary>The query window, signed in as by the command line, shown and loaded.</summary>
        public static DlgQuery Start()
        {
            Install();
            var form = new DlgQuery();
            form.Authenticate(User, Password);
            form.Show();
            Pump(() => form.Visible);
            return form;
        }

        public static void Pump(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!done())
            {
                if (DateTime.Now > end)
                    throw new TimeoutException();
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Application.DoEvents();
        }

        public static T Get<T>(object target, string name)
        {
            Type type = target.GetType();
            FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
            if (field != null)
                return (T) field.GetValue(target);
            return (T) type.GetProperty(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target, null);
        }

        public static object Call(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)
                .Invoke(target, args);
        }

        public static void Click(Form form, string button)
        {
            Get<Button>(form, button).PerformClick();
            Application.DoEvents();
        }

        public static void Key(Form form, Keys keys)
        {
            form.GetType().GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(form, new object[] { new KeyEventArgs(keys) });
            Application.DoEvents();
        }
    }

    /// <summary>
    /// Answers the modal windows that open while it lives and keeps what each one said.
    /// </summary>
    public sealed class Dialogs : IDisposable
    {
        private readonly Timer _timer = new Timer { Interval = 100 };
        private readonly System.Collections.Generic.HashSet<Form> _seen = new System.Collections.Generic.HashSet<Form>();
        public readonly System.Collections.Generic.List<string> Texts = new System.Collections.Generic.List<string>();

        public Dialogs(Action<Form> answer)
        {
            _timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (!form.Modal || !form.Visible || !_seen.Add(form))
                        continue;
                    Texts.Add(TextOf(form));
                    answer(form);
                }
            };
            _timer.Start();
        }

        public Dialogs(DialogResult result) : this(form => form.DialogResult = result)
        {
        }

        public string All
        {
            get { return string.Join("\n", Texts); }
        }

        private static string TextOf(Control control)
        {
            string text = control.Text;
            FieldInfo message = control.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            if (message != null)
                text += " " + message.GetValue(control);
            foreach (Control child in control.Controls)
                text += " " + TextOf(child);
            return text;
        }

        public void Dispose()
        {
            _timer.Dispose();
        }
    }
}
