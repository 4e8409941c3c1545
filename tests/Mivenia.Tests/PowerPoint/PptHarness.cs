using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using com.mivenia.powerpoint.dialogs;
using com.mivenia.transfer.core;
using Timer = System.Windows.Forms.Timer;

namespace Mivenia.Tests.PowerPoint
{
    /// <summary>
    /// The test archive with one picture that brings a keyword and a category, and helpers to drive the
    /// importer's dialog.
    /// </summary>
    public static class PptHarness
    {
        public const string User = TestArchive.User;
        public const string Password = TestArchive.Password;
        public static readonly string Bin = TestArchive.Bin;
        private static bool _seeded;

        public static void Install()
        {
            TestArchive.Install();
            if (_seeded)
                return;
            string jpg = Path.Combine(Bin, "temp", "seed.jpg");
            using (var bitmap = new Bitmap(8, 8))
                bitmap.Save(jpg, ImageFormat.Jpeg);
            TestArchive.Run(Path.Combine(Bin, "pixin.exe"), "-U " + User + " -P " + Password + " -s \"Baum\" -k \"Reisen\" -f \"" + jpg + "\"");
            _seeded = true;
        }

        /// <summary>The main form, signed in as by the command line and loaded.</summary>
        public static DlgPpt Start()
        {
            Install();
            var form = new DlgPpt();
            form.Authenticate(User, Password);
            form.Show();
            Pump(() => form.Visible);
            return form;
        }

        public static void Pump(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(90);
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

        public static void Set(object target, string name, object value)
        {
            target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }

        public static object Call(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)
                .Invoke(target, args);
        }

        /// <summary>Clicks a button of the form as the user does.</summary>
        public static void Click(Form form, string button)
        {
            Get<Button>(form, button).PerformClick();
            Application.DoEvents();
        }

        /// <summary>The archived pictures' stored names (archiv/bilder/A&lt;id&gt;.ext).</summary>
        public static HashSet<string> StoredPictures()
        {
            return new HashSet<string>(Directory.GetFiles(Path.Combine(Bin, "archiv", "bilder")).Select(Path.GetFileName));
        }

        /// <summary>A picture's attributes from the archive library, by getPicAttr's parameter names.</summary>
        public static Dictionary<string, object> PictureAttributes(string storedName)
        {
            MethodInfo method = typeof (MiveniaAccessLayer).GetMethod("getPicAttr");
            ParameterInfo[] parameters = method.GetParameters();
            var args = new object[parameters.Length];
            args[0] = storedName;
            for (int i = 1; i < args.Length; i++)
                args[i] = parameters[i].ParameterType.GetElementType() == typeof (string) ? "" : Activator.CreateInstance(parameters[i].ParameterType.GetElementType());
            Xunit.Assert.Equal(0, (int) method.Invoke(null, args));
            return parameters.Skip(1).ToDictionary(p => p.Name, p => args[p.Position]);
        }
    }

    /// <summary>
    /// Answers the modal windows that open while it lives (message boxes, the login dialog) and keeps
    /// what each one said.
    /// </summary>
    public sealed class Dialogs : IDisposable
    {
        private readonly Timer _timer = new Timer { Interval = 100 };
        private readonly Action<Form> _answer;
        private readonly HashSet<Form> _seen = new HashSet<Form>();
        public readonly List<string> Texts = new List<string>();

        public Dialogs(Action<Form> answer)
        {
            _answer = answer;
            _timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (!form.Modal || !form.Visible || !_seen.Add(form))
                        continue;
                    Texts.Add(TextOf(form));
                    // Answered after the tick, so a window that the answer opens gets its own tick.
                    Form modal = form;
                    modal.BeginInvoke(new Action(() => _answer(modal)));
                }
            };
            _timer.Start();
        }

        /// <summary>Gives every window this answer.</summary>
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
