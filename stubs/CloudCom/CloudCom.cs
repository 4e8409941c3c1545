/*
 * Main parses the arguments into flags with their values and lets Run carry out one operation. It
 * writes the answer to standard output and returns 0, or writes ERROR with the message and returns
 * 1. Run needs a provider and a user, and an -AccessToken value takes the place of -User. Reset,
 * capability and sign-in requests are answered before the sign-in check; an -AccessToken also
 * skips that check. The file operations are then tried in a fixed order, so a call with both -List
 * and -Delete only lists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CloudCom
{
    /// <summary>
    /// Stand-in for the cloud and social-media client that melviLia's RemoteFileSystemWrapper starts
    /// once per operation. The "cloud" of a provider and user is the folder
    /// &lt;local application data&gt;/mivenia/CloudCom/&lt;provider&gt;/&lt;user&gt;; a post is the picture
    /// with its text beside it (&lt;file&gt;.txt). Sign-in stand-in: -RequestAuthenticationCode writes a
    /// code into a page whose file URL it prints; -SetAuthenticationCode with that code signs the user
    /// in until -ResetConnection. Answers on standard output; a failure starts with ERROR.
    /// </summary>
    public static class Program
    {
        private static readonly string[] Flags =
        {
            "-Provider", "-ClientId", "-ClientSecret", "-User", "-Url", "-IsAuthorized", "-RequestAuthenticationCode",
            "-SetAuthenticationCode", "-Provides", "-List", "-Delete", "-Folders", "-Upload", "-Target", "-MakeDir",
            "-FileSize", "-Post", "-Message", "-AccessToken", "-AccessSecret", "-Blog", "-ResetConnection"
        };

        public static int Main(string[] args)
        {
            try
            {
                Console.Out.Write(Run(Parse(args)));
                return 0;
            }
            catch (Exception e)
            {
                Console.Out.Write("ERROR " + e.Message);
                return 1;
            }
        }

        /// <summary>Each flag with the value after it; a flag may have none (an empty value is left out by the caller).</summary>
        private static Dictionary<string, string> Parse(string[] args)
        {
            var options = new Dictionary<string, string>();
            for (int i = 0; i < args.Length; i++)
            {
                if (!Flags.Contains(args[i])) throw new ArgumentException("unbekanntes Argument " + args[i]);
                bool hasValue = i + 1 < args.Length && !Flags.Contains(args[i + 1]);
                options[args[i]] = hasValue ? args[++i] : "";
            }
            return options;
        }

        private static string Run(Dictionary<string, string> o)
        {
            string provider = Value(o, "-Provider");
            string user = o.ContainsKey("-AccessToken") ? Value(o, "-AccessToken") : Value(o, "-User");
            if (provider.Length == 0 || user.Length == 0) throw new ArgumentException("Provider und Benutzer fehlen");
            string account = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "mivenia", "CloudCom", Safe(provider), Safe(user));
            string authorized = account + ".authorized", pending = account + ".code.html";

            if (o.ContainsKey("-ResetConnection"))
            {
                File.Delete(authorized);
                return "OK";
            }
            if (o.ContainsKey("-Provides")) return o["-Provides"] == "SetAuthenticationCode" ? "YES" : "NO";
            if (o.ContainsKey("-IsAuthorized")) return File.Exists(authorized) ? "YES" : "NO";
            if (o.ContainsKey("-RequestAuthenticationCode"))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(pending));
                string code = Guid.NewGuid().ToString("N").Substring(0, 8);
                File.WriteAllText(pending, "<html><body><p>Code f&uuml;r " + user + ": <b>" + code + "</b></p></body></html>");
                return new Uri(pending).AbsoluteUri;
            }
            if (o.ContainsKey("-SetAuthenticationCode"))
            {
                if (!File.Exists(pending) || !File.ReadAllText(pending).Contains("<b>" + o["-SetAuthenticationCode"] + "</b>")) throw new ArgumentException("falscher Code");
                File.Delete(pending);
                Directory.CreateDirectory(account);
                File.WriteAllText(authorized, DateTime.Now.ToString("s"));
                return "OK";
            }

            if (!File.Exists(authorized) && !o.ContainsKey("-AccessToken")) throw new InvalidOperationException("nicht angemeldet");
            Directory.CreateDirectory(account);
            if (o.ContainsKey("-List"))
            {
                string folder = Remote(account, o["-List"]);
                var names = o.ContainsKey("-Folders") ? Directory.GetDirectories(folder) : Directory.GetFiles(folder);
                return string.Join(Environment.NewLine, names.Select(Path.GetFileName));
            }
            if (o.ContainsKey("-FileSize")) return new FileInfo(Remote(account, o["-FileSize"])).Length.ToString();
            if (o.ContainsKey("-Upload"))
            {
                string local = o["-Upload"];
                File.Copy(local, Path.Combine(Remote(account, Value(o, "-Target")), Path.GetFileName(local)), true);
                return "OK";
            }
            if (o.ContainsKey("-MakeDir"))
            {
                Directory.CreateDirectory(Remote(account, o["-MakeDir"]));
                return "OK";
            }
            if (o.ContainsKey("-Delete"))
            {
                string target = Remote(account, o["-Delete"]);
                if (o.ContainsKey("-Folders")) Directory.Delete(target, true);
                else File.Delete(target);
                return "OK";
            }
            if (o.ContainsKey("-Post"))
            {
                string local = o["-Post"], posted = Path.Combine(account, o.ContainsKey("-Blog") ? Safe(o["-Blog"]) : "");
                Directory.CreateDirectory(posted);
                posted = Path.Combine(posted, Path.GetFileName(local));
                File.Copy(local, posted, true);
                File.WriteAllText(posted + ".txt", Value(o, "-Message"));
                return "OK";
            }
            throw new ArgumentException("keine Operation");
        }

        private static string Value(Dictionary<string, string> o, string flag)
        {
            string value;
            return o.TryGetValue(flag, out value) ? value : "";
        }

        /// <summary>A path of the account ("a/b/name" or "\a\b\name"); it must stay inside the account and exist for all but new folders.</summary>
        private static string Remote(string account, string path)
        {
            var parts = path.Split('/', '\\').Where(p => p.Length > 0).ToArray();
            if (parts.Any(p => p == ".." || p == ".")) throw new ArgumentException("ungültiger Pfad " + path);
            string full = Path.Combine(new[] { account }.Concat(parts).ToArray());
            if (!File.Exists(full) && !Directory.Exists(full) && !Directory.Exists(Path.GetDirectoryName(full))) throw new DirectoryNotFoundException("nicht gefunden: " + path);
            return full;
        }

        private static string Safe(string name)
        {
            return string.Concat(name.Select(c => Path.GetInvalidFileNameChars().Contains(c) || c == '\\' ? '_' : c));
        }
    }
}
