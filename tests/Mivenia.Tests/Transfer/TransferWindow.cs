using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using com.mivenia.framework.common;
using com.mivenia.framework.common.ui.XMessageBox;
using com.mivenia.transfer.dialogs;

namespace Mivenia.Tests.Transfer9
{
    /// <summary>
    /// melviLia's main window on a thread of its own (its message loop runs the background jobs'
    /// completions), with two pictures in the working folder; the test acts on it as a user would.
    /// </summary>
    public sealed class TransferWindow : IDisposable
    {
        public const string Picdb = "Software\\VB and VBA Program Settings\\PictureDB\\picdb";
        public DlgTransferMain Dlg;
        private readonly Thread _thread;

        /// <param name="pictures">fills the emptied working folder instead of the two plain pictures</param>
        public TransferWindow(Action pictures = null)
        {
            string temp = WorkingFolder();
            if (pictures != null) pictures();
            else foreach (string name in new[] { "Eins", "Zwei" }) Picture(temp, name);
            Crypter.Password = "melviLia-mivenia"; // as Program.Main
            var shown = new ManualResetEvent(false);
            _thread = new Thread(() =>
            {
                Dlg = new DlgTransferMain();
                Dlg.Shown += (s, e) =>
                {
                    WindowsFormsSynchronizationContext.AutoInstall = false;
                    SynchronizationContext.SetSynchronizationContext(new WindowContext(Dlg));
                    shown.Set();
                };
                Application.Run(Dlg);
            });
            _thread.SetApartmentState(ApartmentState.STA);
            _thread.IsBackground = true;
            _thread.Start();
            if (!shown.WaitOne(60000)) throw new TimeoutException("melviLia did not start");
        }

        /// <summary>
        /// Mono's WindowsFormsSynchronizationContext posts to the thread of the first one made in the
        /// process, which may have ended: the background jobs' completions go to this window's thread.
        /// </summary>
        private sealed class WindowContext : SynchronizationContext
        {
            private readonly Control _window;
            public WindowContext(Control window) { _window = window; }
            public override void Post(SendOrPostCallback d, object state) { _window.BeginInvoke(d, state); }
            public override void Send(SendOrPostCallback d, object state) { _window.Invoke(d, state); }
            public override SynchronizationContext CreateCopy() { return this; }
        }

        /// <summary>The emptied working folder (TempDir) of the test archive.</summary>
        public static string WorkingFolder()
        {
            TestArchive.Install();
            string temp = RegistryAccessor.HKCUReadString(Picdb, "TempDir");
            Directory.CreateDirectory(temp);
            foreach (string f in Directory.GetFiles(temp)) File.Delete(f);
            return temp;
        }

        /// <summary>A plain picture "x&lt;name&gt;.jpg" with its thumbnail "tx&lt;name&gt;".</summary>
        public static void Picture(string folder, string name)
        {
            using (var bmp = new System.Drawing.Bitmap(64, 48))
            {
                bmp.Save(Path.Combine(folder, "x" + name + ".jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);
                bmp.Save(Path.Combine(folder, "tx" + name), System.Drawing.Imaging.ImageFormat.Jpeg);
            }
        }

        public T Field<T>(string name)
        {
            return (T)typeof(DlgTransferMain).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Dlg);
        }

        public T On<T>(Func<T> f) { return (T)Dlg.Invoke(f); }
        public void On(Action a) { Dlg.Invoke(a); }

        public void Tab(string page) { On(() => Field<TabControl>("tabModes").SelectedTab = Field<TabPage>(page)); }

        public void Set(string box, string text) { On(() => Field<Control>(box).Text = text); }

        /// <summary>Clicks without waiting: the click may open modal dialogs.</summary>
        public void Click(string control) { Dlg.BeginInvoke((Action)(() => Ui.Click(Field<Control>(control)))); }

        /// <summary>Answers the next message box (the summary before a transfer, a question) with <paramref name="answer"/>.</summary>
        public void Answer(DialogResult answer)
        {
            On(() => Ui.WhenShown<XMessageBoxForm>(f => Ui.Answer(f, answer)));
        }

        public string Status { get { return On(() => Dlg.StatusMessage); } }

        public void WaitFor(Func<bool> done, int seconds = 60)
        {
            var watch = Stopwatch.StartNew();
            while (!On(done))
            {
                if (watch.Elapsed.TotalSeconds > seconds) throw new TimeoutException("Status: " + Status);
                Thread.Sleep(100);
            }
        }

        public void Dispose()
        {
            try { On(() => { Ui.WhenShown<XMessageBoxForm>(f => Ui.Answer(f, DialogResult.Yes)); Dlg.BeginInvoke((Action)Dlg.Close); }); }
            catch (InvalidOperationException) { }
            _thread.Join(30000);
        }

        /// <summary>Starts Debian's python3 with a module (the local FTP or SMTP server); waits for its port.</summary>
        public static Process Server(int port, string arguments)
        {
            return Server("127.0.0.1", port, arguments);
        }

        public static Process Server(string host, int port, string arguments)
        {
            var p = Process.Start(new ProcessStartInfo("/usr/bin/python3", arguments) { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true });
            p.ErrorDataReceived += (s, e) => { };
            p.BeginErrorReadLine();
            p.OutputDataReceived += (s, e) => { };
            p.BeginOutputReadLine();
            for (int i = 0; i < 100; i++)
            {
                try { using (new TcpClient(host, port)) return p; }
                catch (SocketException) { Thread.Sleep(100); }
            }
            throw new TimeoutException("server on port " + port + " did not start");
        }
    }
}
