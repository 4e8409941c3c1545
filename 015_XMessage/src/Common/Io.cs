using System;
using System.IO;
using System.Reflection;

namespace XMessage.Common
{
    /// <summary>
    /// Static file helpers. Members are static, so the class is never instantiated for use.
    /// </summary>
    public class Io
    {
        /// <summary>
        /// can also be used for output dir
        /// </summary>
        public static string ApplicationPath
        {
            get
            {
                // This is the folder of the assembly holding this code, which need not be the
                // folder of the running executable.
                return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            }
        }

        /// <summary>
        /// returns the path to the mivenia documents folder (creates it if it does not exist)
        /// </summary>
        public static string MiveniaDocuments
        {
            get
            {
                string folder = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);

                string result = Path.Combine(folder, "mivenia");
                // Checked on every read, so the folder is recreated if it was deleted while the
                // program runs. CreateDirectory also creates any missing parent folders.
                if (!Directory.Exists(result))
                    Directory.CreateDirectory(result);

                return result;
            }
        }

        public static string GetFileNameInMiveniaDocuments(string fileNameWithoutPath)
        {
            return Path.Combine(MiveniaDocuments, fileNameWithoutPath);
        }

        public static void SecureFileMove(string source, string dest)
        {
            if (string.IsNullOrEmpty(source))
                return;

            if (string.IsNullOrEmpty(dest))
                return;

            // Null, empty or missing inputs end the call silently without moving anything.
            if (!File.Exists(source))
                return;

            // if file exists at destination, delete it before moving

            if (File.Exists(dest))
            {
                try
                {
                    // A read-only file cannot be deleted, so its attributes are reset first.
                    File.SetAttributes(dest, FileAttributes.Normal);
                    // File.Move throws when the destination exists, so the old file has to be
                    // removed first. If that fails, the source stays where it was.
                    File.Delete(dest);
                }
                catch (Exception)
                {
                    // no error shown here, only application is aborted - don't show messageboxes in batch mode
                    return;
                }
            }

            // now move

            File.Move(source, dest);

        }
    }
}
