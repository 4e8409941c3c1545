using System;
using System.Diagnostics;
using System.IO;

/// <summary>
/// The archive of the stand-in installation (stubs/install.sh) in the test output folder, shared by all
/// tests of a run (picdb.dll opens one archive per process): logins admin/geheim with all rights and
/// gast/gast without rights.
/// </summary>
public static class TestArchive
{
    public const string User = "admin", Password = "geheim";
    public static readonly string Bin = Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory);
    private static bool _installed;

    public static void Install()
    {
        lock (typeof(TestArchive))
        {
            if (_installed) return;
            string root = Bin;
            while (!File.Exists(Path.Combine(root, "stubs", "install.sh"))) root = Path.GetDirectoryName(root.TrimEnd('/'));
            Run("sh", "\"" + Path.Combine(root, "stubs", "install.sh") + "\" \"" + Bin + "\" " + User + " " + Password);
            Run(Path.Combine(Bin, "picdb-setup"), "\"" + Bin + "\" gast gast \"\"");
            _installed = true;
        }
    }

    public static void Run(string program, string arguments)
    {
        var info = new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardError = true };
        using (Process p = Process.Start(info))
        {
            string error = p.StandardError.ReadToEnd();
            p.WaitForExit();
            if (p.ExitCode != 0) throw new InvalidOperationException(program + " " + arguments + ": " + error);
        }
    }
}
