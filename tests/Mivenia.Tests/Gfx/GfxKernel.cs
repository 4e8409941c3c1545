/*
 * Starts a kernel form on a fresh, unique slot name and talks to it the way its caller does: a
 * request is posted to the slot named after the kernel, and the answer is read from the matching
 * BACK slot. The constructor creates Dir and the BACK slot before the form exists, then pumps
 * messages until the request slot appears, so Request is meant for the thread that built the
 * kernel. The picture builders write test inputs into Dir. Among them are a JPEG and a DNG whose
 * TIFF structures are assembled byte by byte through Tiff, Ifd and the entry helpers. Modal and
 * OnOwnThread serve tests that open windows, and Dispose removes the form and the folder.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Mailslot;
using mivenia.MailSlotServer;

namespace Mivenia.Tests.Gfx
{
    /// <summary>
    /// The kernel window as mivenia starts it, on a slot of its own, shown so its worker serves the slot;
    /// requests go the caller's way (request slot, answer from the BACK slot).
    /// </summary>
    internal sealed class GfxKernel : IDisposable
    {
        public readonly mivenia_GFX_Form Form;
        /// <summary>
        /// A new folder for each instance, so kernels do not share input or output files; Dispose
        /// deletes it again.
        /// </summary>
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "gfxtest-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The slot name: requests go to \\.\mailslot\ plus this name, and answers come from
        /// \\.\mailslot\BACK\ plus this name.
        /// </summary>
        private readonly string _name = "gfxtest" + Guid.NewGuid().ToString("N");

        /// <summary>
        /// Runs once before the first kernel is built, so the raised minimum already holds for
        /// every kernel of the run.
        /// </summary>
        static GfxKernel()
        {
            // each kernel's worker keeps a pool thread for good; later kernels must not wait for one
            System.Threading.ThreadPool.SetMinThreads(100, 100);
        }

        public GfxKernel()
        {
            Directory.CreateDirectory(Dir);
            // The BACK slot has to exist before the form starts, because the kernel posts its
            // answers there and Request reads them from it.
            Directory.CreateDirectory(Mailslots.Folder(@"\\.\mailslot\BACK\" + _name));
            Form = new mivenia_GFX_Form(_name);
            Form.Show();
            // the worker creates the request slot
            for (int i = 0; i < 100 && !Directory.Exists(Mailslots.Folder(@"\\.\mailslot\" + _name)); i++)
            {
                // Pumps the UI thread between checks. The wait gives up after 100 rounds of 50 ms,
                // about 5 s, without failing, so a slot that never appears shows up later as a
                // Request that returns null.
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
        }

        /// <summary>Runs a test's windows on a thread of their own: a quit that an earlier test left on the
        /// runner's thread would end their modal loops at once.</summary>
        public static void OnOwnThread(Action test)
        {
            Exception failure = null;
            var thread = new System.Threading.Thread(() =>
            {
                try { test(); }
                catch (Exception ex) { failure = ex; }
            });
            // Windows Forms windows and their modal loops need a single-threaded apartment.
            thread.SetApartmentState(System.Threading.ApartmentState.STA);
            thread.Start();
            // Join blocks the caller until the test is done, so from the runner's side the test
            // stays synchronous.
            thread.Join();
            // Rethrowing through ExceptionDispatchInfo keeps the stack trace the failure had on
            // the test thread.
            if (failure != null)
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(failure).Throw();
        }

        /// <summary>
        /// Posts the message in code page 1252 and polls the BACK slot in 50 ms waits for up to 60
        /// s, decoding the answer as UTF-8 without a byte-order mark; null means nothing arrived in
        /// time. DoEvents runs in every round because the kernel form was created on this same
        /// thread and needs its messages pumped while the caller waits.
        /// </summary>
        public string Request(string message)
        {
            Mailslots.Post(@"\\.\mailslot\" + _name, message, Encoding.GetEncoding(1252));
            for (DateTime end = DateTime.Now.AddSeconds(60); DateTime.Now < end; )
            {
                Application.DoEvents();
                string answer = Mailslots.Receive(@"\\.\mailslot\BACK\" + _name, 50, new UTF8Encoding(false));
                if (answer != null)
                {
                    // One more pump after the answer lets the form handle what it queued while
                    // answering, such as the error text a test reads from txtErr right afterwards.
                    Application.DoEvents();
                    return answer;
                }
            }
            return null;
        }

        /// <summary>
        /// Only builds a path inside Dir; nothing is created on disk.
        /// </summary>
        public string File(string name) { return Path.Combine(Dir, name); }

        public T Get<T>(string field) { return Ui.Get<T>(Form, field); }

        /// <summary>Runs an action that opens a modal window; the first window other than those open
        /// before is handed to inspect (on the UI thread, while it is open) and then closed.</summary>
        public static void Modal(Action open, Action<Form> inspect)
        {
            // Windows that were open before the call are left out, so only the one that open()
            // brings up is inspected.
            var before = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            // A Windows Forms timer ticks on this thread's message loop, and that loop keeps
            // running inside the modal loop that open() enters; 200 ms is the polling step.
            var timer = new Timer { Interval = 200 };
            bool seen = false;
            System.Exception failed = null;
            timer.Tick += (s, e) =>
            {
                Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => !before.Contains(x) && x.Visible);
                // seen keeps the inspection to a single run even if another tick is already
                // queued.
                if (f == null || seen) return;
                seen = true;
                timer.Stop();
                try { inspect(f); }
                catch (System.Exception ex) { failed = ex; }
                finally { if (!f.IsDisposed && f.Visible) f.Close(); }
            };
            timer.Start();
            // Returns once the modal window has closed, which the tick's Close brings about after
            // inspect has run.
            open();
            timer.Dispose();
            // Fails the test when no new visible window appeared while open() ran; an exception
            // from inspect is rethrown only after this check.
            Xunit.Assert.True(seen, "no modal window opened");
            if (failed != null) throw failed;
        }

        public void Dispose()
        {
            Form.Dispose();
            // An IOException while removing the folder is swallowed, so disposal alone does not
            // fail a test.
            try { Directory.Delete(Dir, true); } catch (IOException) { }
        }

        #region Pictures
        /// <summary>A JPEG 300×200 with EXIF: Make, Model, Orientation (IFD0) and camera values (EXIF IFD).</summary>
        public string ExifJpeg(string name, int orientation = 8, string make = "Canon")
        {
            // The picture is first saved as a plain JPEG; its bytes are then spliced together with
            // an EXIF segment.
            string plain = File(name + ".plain.jpg");
            using (var bmp = new Bitmap(300, 200))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                using (var brush = new System.Drawing.Drawing2D.LinearGradientBrush(new Rectangle(0, 0, 300, 200), Color.Red, Color.Blue, 90f))
                    g.FillRectangle(brush, 0, 0, 300, 200);
                bmp.Save(plain, ImageFormat.Jpeg);
            }
            // IFD0 carries the maker, the model and the orientation passed by the caller.
            var ifd0 = new List<byte[]> { Ascii(0x10F, make), Ascii(0x110, "EOS 5D"), Short(0x112, orientation) };
            // The rationals 28/10, 10/2000 and 500/10 and the short 200 reappear in the tests'
            // Exif answer as 2.8, 1/200, 50 and 200.
            var exif = new List<byte[]> { Rat(0x829A, 10, 2000), Rat(0x829D, 28, 10), Short(0x8827, 200), Ascii(0x9003, "2024:05:17 10:11:12"),
                Short(0x9209, 16), Rat(0x920A, 500, 10), Short(0xA001, 1) };
            byte[] tiff = Tiff(ifd0, exif);
            // An APP1 payload starts with the six-byte Exif identifier, followed by the TIFF
            // block.
            byte[] seg = Encoding.ASCII.GetBytes("Exif\0\0").Concat(tiff).ToArray();
            byte[] j = System.IO.File.ReadAllBytes(plain);
            string path = File(name);
            // The segment goes right after the first two bytes, the JPEG start-of-image marker.
            // APP1 is 0xFF 0xE1, and its big-endian length counts the two length bytes as well as
            // the payload, hence seg.Length + 2.
            System.IO.File.WriteAllBytes(path, j.Take(2).Concat(new byte[] { 0xFF, 0xE1, (byte)((seg.Length + 2) >> 8), (byte)(seg.Length + 2) })
                .Concat(seg).Concat(j.Skip(2)).ToArray());
            return path;
        }

        /// <summary>A picture of two colours (black square on white), 120×80.</summary>
        public string TwoColours(string name, ImageFormat format)
        {
            // A 40×40 black square at 10,10 on white gives exactly two colours, which
            // getImageAttributes answers as 120#80#2#.
            using (var bmp = new Bitmap(120, 80))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    g.FillRectangle(Brushes.Black, 10, 10, 40, 40);
                }
                // The format argument decides the file type, so one drawing serves the PNG, BMP
                // and TIFF tests.
                bmp.Save(File(name), format);
            }
            return File(name);
        }

        /// <summary>A DNG camera RAW file, 32×32, Bayer pattern, uncompressed 16 bit.</summary>
        public string Dng(string name)
        {
            const int n = 32;
            // Each sample is a 16-bit value. For pixel i with x = i % 32 and y = i / 32, cells
            // where x + y is odd get x * 4000 / 32 and the others get 2000. For example, i = 1
            // gives 125 and i = 0 gives 2000.
            byte[] data = Enumerable.Range(0, n * n).SelectMany(i => BitConverter.GetBytes((ushort)((i % n + i / n) % 2 == 1 ? i % n * 4000 / n : 2000))).ToArray();
            // The entries stay in ascending tag order, as TIFF requires. StripOffsets (273) is
            // written as 0 here, because the strip's position is known only once the whole block
            // has been built.
            var ifd0 = new List<byte[]> { Long(254, 0), Short(256, n), Short(257, n), Short(258, 16), Short(259, 1), Short(262, 32803), Ascii(271, "Test"),
                Ascii(272, "Test"), Long(273, 0), Short(277, 1), Short(278, n), Long(279, data.Length), Entry(33421, 3, 2, new byte[] { 2, 0, 2, 0 }),
                Entry(33422, 1, 4, new byte[] { 0, 1, 1, 2 }), Entry(50706, 1, 4, new byte[] { 1, 1, 0, 0 }), Ascii(50708, "Test") };
            // No EXIF directory is passed, so Tiff writes IFD0 alone.
            byte[] tiff = Tiff(ifd0, null);
            // The pixel data is appended right after the whole block, overflow values included, so
            // its offset equals the block's length.
            int strip = tiff.Length;
            // StripOffsets (the 9th entry) points behind the directory.
            BitConverter.GetBytes(strip).CopyTo(tiff, 8 + 2 + 8 * 12 + 8);
            System.IO.File.WriteAllBytes(File(name), tiff.Concat(data).ToArray());
            return File(name);
        }

        /// <summary>
        /// Packs the first 8 bytes of a TIFF entry (tag, type and count, in BitConverter's byte
        /// order) and then the raw value; Ifd later decides whether the value fits in place or goes
        /// to the overflow area.
        /// </summary>
        static byte[] Entry(int tag, int type, int count, byte[] value)
        {
            return BitConverter.GetBytes((ushort)tag).Concat(BitConverter.GetBytes((ushort)type)).Concat(BitConverter.GetBytes(count)).Concat(value).ToArray();
        }

        /// <summary>
        /// ASCII values count their terminating zero, so a six-character string gives a count of 7.
        /// </summary>
        static byte[] Ascii(int tag, string s) { byte[] b = Encoding.GetEncoding(1252).GetBytes(s + "\0"); return Entry(tag, 2, b.Length, b); }
        static byte[] Short(int tag, int v) { return Entry(tag, 3, 1, BitConverter.GetBytes((ushort)v)); }
        static byte[] Long(int tag, int v) { return Entry(tag, 4, 1, BitConverter.GetBytes(v)); }
        /// <summary>
        /// A rational is two 32-bit numbers, numerator then denominator, so its 8 bytes always go
        /// to the overflow area.
        /// </summary>
        static byte[] Rat(int tag, int n, int d) { return Entry(tag, 5, 1, BitConverter.GetBytes(n).Concat(BitConverter.GetBytes(d)).ToArray()); }

        /// <summary>A little-endian TIFF block: the first directory (plus a pointer to the EXIF directory when given), entries as tag, type, count, value.</summary>
        static byte[] Tiff(List<byte[]> ifd0, List<byte[]> exif)
        {
            // Copies ifd0, so adding the EXIF pointer leaves the caller's list unchanged.
            var entries = new List<byte[]>(ifd0);
            // The pointer is added with a placeholder first, so that size0 counts its 12 bytes.
            if (exif != null) entries.Add(Long(0x8769, 0));
            // size0 is IFD0's full length: the count, the entries, the next-directory pointer, and
            // every value longer than 4 bytes rounded up to even, just as Ifd pads it. With
            // ExifJpeg's entries (6- and 7-byte ASCII, one short, the pointer) it is 2 + 48 + 4 +
            // 6 + 8 = 68.
            int size0 = 2 + 12 * entries.Count + 4 + entries.Sum(e => e.Length - 8 > 4 ? (e.Length - 8 + 1) / 2 * 2 : 0);
            // IFD0 starts at offset 8, so the EXIF directory follows at 8 + size0, which is 76 in
            // that example.
            if (exif != null) entries[entries.Count - 1] = Long(0x8769, 8 + size0);
            var ms = new MemoryStream();
            // The little-endian TIFF header: II, the magic number 42, and the first directory at
            // offset 8.
            ms.Write(new byte[] { (byte)'I', (byte)'I', 42, 0, 8, 0, 0, 0 }, 0, 8);
            Ifd(ms, entries);
            if (exif != null) Ifd(ms, exif);
            return ms.ToArray();
        }

        static void Ifd(MemoryStream ms, List<byte[]> entries)
        {
            // extra is where this directory's overflow area begins: right after the count, the
            // 12-byte entries and the 4-byte next pointer.
            int extra = (int)ms.Position + 2 + 12 * entries.Count + 4;
            var overflow = new MemoryStream();
            ms.Write(BitConverter.GetBytes((ushort)entries.Count), 0, 2);
            foreach (byte[] e in entries)
            {
                byte[] v = e.Skip(8).ToArray();
                ms.Write(e, 0, 8);
                // Values of up to 4 bytes sit inside the entry itself, padded with zeros to 4
                // bytes.
                if (v.Length <= 4) ms.Write(v.Concat(new byte[4 - v.Length]).ToArray(), 0, 4);
                else
                {
                    // Longer values go to the overflow area, and the entry holds their absolute
                    // offset.
                    ms.Write(BitConverter.GetBytes(extra + (int)overflow.Length), 0, 4);
                    overflow.Write(v, 0, v.Length);
                    // Odd lengths get a pad byte, so the next value starts at an even offset; this
                    // matches the rounding in Tiff's size0.
                    if (v.Length % 2 == 1) overflow.WriteByte(0);
                }
            }
            // A zero next-directory pointer ends the chain of directories.
            ms.Write(new byte[4], 0, 4);
            // The overflow area is written after the directory, at the position extra pointed to.
            overflow.WriteTo(ms);
        }
        #endregion
    }
}
