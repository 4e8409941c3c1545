// Stand-in for Windows mailslots (kernel32 CreateMailslot, GetMailslotInfo, CreateFile, CloseHandle), which do
// not exist here. A slot \\.\mailslot\A\B is the folder <temp>/mailslot/A/B, each message one file in it.
// The server's handle is a file Mono opened; GetMailslotInfo puts the next message behind that handle
// (dup2), so one read on it yields exactly one message. Own code, written from the callers in 009.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Microsoft.Win32.SafeHandles;

namespace Mailslot
{
    public static class Mailslots
    {
        const string Prefix = @"\\.\mailslot\";
        static readonly object Sync = new object();
        /// <summary>Open server slots by handle: their folder, the file behind the handle, the staged message's length.</summary>
        static readonly Dictionary<IntPtr, Slot> Slots = new Dictionary<IntPtr, Slot>();

        class Slot { public string Dir; public FileStream Stream; public long Staged = -1; }

        [DllImport("libc", SetLastError = true)] static extern int open(string path, int flags);
        [DllImport("libc")] static extern int dup2(int oldfd, int newfd);
        [DllImport("libc")] static extern int close(int fd);
        [DllImport("libc")] static extern long lseek(int fd, long offset, int whence);

        /// <summary>The folder of a slot name.</summary>
        public static string Folder(string name)
        {
            if (!name.StartsWith(Prefix, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("kein Mailslot-Name: " + name);
            string[] parts = name.Substring(Prefix.Length).Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
            return Path.Combine(new[] { Path.GetTempPath(), "mailslot" }.Concat(parts).ToArray());
        }

        public static SafeFileHandle CreateMailslot(string name, uint maxMessageSize, int readTimeout, IntPtr security)
        {
            string dir = Folder(name);
            Directory.CreateDirectory(dir);
            var fs = new FileStream(Path.Combine(dir, ".handle"), FileMode.Create, FileAccess.ReadWrite);
            lock (Sync) Slots[fs.SafeFileHandle.DangerousGetHandle()] = new Slot { Dir = dir, Stream = fs };
            return fs.SafeFileHandle;
        }

        public static bool GetMailslotInfo(SafeFileHandle slot, out IntPtr maxMessageSize, out IntPtr nextSize, out IntPtr messageCount, out IntPtr readTimeout)
        {
            maxMessageSize = IntPtr.Zero; readTimeout = new IntPtr(-1);
            nextSize = new IntPtr(-1); messageCount = IntPtr.Zero;
            lock (Sync)
            {
                if (slot.IsClosed || !Slots.TryGetValue(slot.DangerousGetHandle(), out Slot s))
                    return false;
                int fd = (int)slot.DangerousGetHandle();
                bool staged = s.Staged >= 0 && lseek(fd, 0, 1) < s.Staged;
                string[] waiting = Messages(s.Dir);
                if (!staged && waiting.Length > 0)
                {
                    int msg = open(waiting[0], 0);
                    if (msg < 0 || dup2(msg, fd) < 0)
                        return false;
                    close(msg);
                    s.Staged = new FileInfo(waiting[0]).Length;
                    File.Delete(waiting[0]);
                    waiting = waiting.Skip(1).ToArray();
                    staged = true;
                }
                if (staged)
                {
                    nextSize = new IntPtr(s.Staged);
                    messageCount = new IntPtr(waiting.Length + 1);
                }
                return true;
            }
        }

        /// <summary>Opens a slot for writing one message: a new message file in its folder; invalid when the slot does not exist.</summary>
        public static SafeFileHandle CreateFile(string name, uint access, uint share, int security, uint disposition, uint attributes, int template)
        {
            string dir = Folder(name);
            if (!Directory.Exists(dir))
                return new SafeFileHandle(new IntPtr(-1), true);
            var fs = new FileStream(NewMessage(dir), FileMode.CreateNew, FileAccess.Write);
            // The caller wraps the handle in a non-owning stream and never closes it: keep the stream alive with it.
            lock (Sync) Writers.Add(fs);
            return fs.SafeFileHandle;
        }

        static readonly List<FileStream> Writers = new List<FileStream>();

        public static bool CloseHandle(SafeFileHandle handle)
        {
            lock (Sync)
            {
                if (handle.IsClosed) return false;
                if (Slots.TryGetValue(handle.DangerousGetHandle(), out Slot s))
                {
                    Slots.Remove(handle.DangerousGetHandle());
                    s.Stream.Dispose();
                    return true;
                }
                handle.Dispose();
                return true;
            }
        }

        static string NewMessage(string dir)
        {
            return Path.Combine(dir, DateTime.UtcNow.Ticks.ToString("D19") + "-" + Guid.NewGuid().ToString("N") + ".msg");
        }

        static string[] Messages(string dir)
        {
            return Directory.GetFiles(dir, "*.msg").Where(f => new FileInfo(f).Length > 0).OrderBy(f => f, StringComparer.Ordinal).ToArray();
        }

        /// <summary>The caller's part: posts one message to a slot (written whole, then made visible).</summary>
        public static void Post(string name, string message, Encoding encoding)
        {
            string file = NewMessage(Folder(name));
            File.WriteAllBytes(file + ".tmp", encoding.GetBytes(message));
            File.Move(file + ".tmp", file);
        }

        /// <summary>The caller's part: waits for the next message of a slot; null after the timeout.</summary>
        public static string Receive(string name, int timeoutMs, Encoding encoding)
        {
            string dir = Folder(name);
            for (DateTime end = DateTime.Now.AddMilliseconds(timeoutMs); DateTime.Now < end; Thread.Sleep(20))
            {
                string file = Messages(dir).FirstOrDefault();
                if (file == null) continue;
                Thread.Sleep(20);
                string text = encoding.GetString(File.ReadAllBytes(file));
                File.Delete(file);
                return text;
            }
            return null;
        }
    }

    /// <summary>The sender: posts one request to \\.\mailslot\NAME and prints the answer from \\.\mailslot\BACK\NAME.</summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: Mailslot.exe NAME REQUEST [TIMEOUT_SECONDS]");
                return 2;
            }
            string back = @"\\.\mailslot\BACK\" + args[0];
            Directory.CreateDirectory(Mailslots.Folder(back));
            Mailslots.Post(@"\\.\mailslot\" + args[0], args[1], Encoding.GetEncoding(1252));
            string answer = Mailslots.Receive(back, 1000 * (args.Length > 2 ? int.Parse(args[2]) : 60), new UTF8Encoding(false));
            Console.WriteLine(answer ?? "(keine Antwort)");
            return answer == null ? 1 : 0;
        }
    }
}
