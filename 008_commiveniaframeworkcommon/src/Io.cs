using System;
using System.IO;
using System.Reflection;
using com.mivenia.framework.common.logging;

namespace com.mivenia.framework.common
{
    /// <summary>
    /// Tool class for common operations on directories and files.
    /// </summary>
    public class Io
    {
        #region Logging

        private static readonly ILog Logger = LogManager.GetLogger(typeof (Io));

        #endregion

        /// <summary>
        /// Gets the path of the executing code.
        /// </summary>
        /// <value>The path of the executing code.</value>
        public static string ApplicationPath
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                }
            }
        }


        /// <summary>
        /// Gets the path for documents and files managed by the application.
        /// </summary>
        /// <value>The path for documents and files managed by the application.</value>
        public static string MiveniaDocuments
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    string rootpath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

                    // The folder is created on first access, so every read of this property may
                    // touch the disk.
                    string applicationSpecificPath = Path.Combine(rootpath, "mivenia");

                    if (!Directory.Exists(applicationSpecificPath))
                        Directory.CreateDirectory(applicationSpecificPath);

                    return applicationSpecificPath;
                }
            }
        }

        /// <summary>
        /// Returns the file name combined with the application's data directory.
        /// </summary>
        /// <param name="fileNameWithoutPath">Filename without path information.</param>
        /// <returns></returns>
        public static string GetFileNameInMiveniaDocuments(string fileNameWithoutPath)
        {
            using (LogManager.GetTracer(Logger))
            {
                return Path.Combine(MiveniaDocuments, fileNameWithoutPath);
            }
        }

        /// <summary>
        /// Computes a file name that is unique
        /// </summary>
        /// <param name="path">The Directory where the file is</param>
        /// <param name="name">The core-name of the file</param>
        /// <param name="extension">The extension of the file</param>
        /// <returns>The unique file name</returns>
        public static string UniqueFilename(string path, string name, string extension)
        {
            using (LogManager.GetTracer(Logger))
            {
                // gibt es eine solche Datei eventuell schon??
                String filename = path + "\\" + StringManipulation.UmwandlungFuerDateisystem(name) + extension;

                int index = 1;
                // Only existence at this moment is checked; the file is not created here, so two
                // callers can receive the same name.
                while (File.Exists(filename))
                {
                    // For name "report" and extension ".txt", clashes yield "report_1_.txt", then
                    // "report_2_.txt"; the extension is appended after the trailing underscore.
                    filename = path + "\\" + StringManipulation.UmwandlungFuerDateisystem(name) + "_" + index + "_" + extension;
                    index++;
                }

                Logger.Info("Created unique file : '" + filename + "'");
                return filename;
            }
        }

        /// <summary>
        /// Versucht eine Datei zu verschieben.
        /// </summary>
        /// <param name="source">Der Quellpfad.</param>
        /// <param name="dest">Der Zielpfad.</param>
        public static void SecureFileMove(string source, string dest)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Invalid input is logged and ignored rather than thrown, so callers cannot tell a
                // skipped move from a successful one.
                if (String.IsNullOrEmpty(source))
                {
                    Logger.Error("Cannot move file with empty name.");
                    return;
                }

                if (String.IsNullOrEmpty(dest))
                {
                    Logger.Error("Cannot move file to empty destination.");
                    return;
                }

                if (!File.Exists(source))
                {
                    Logger.Error("Cannot move file " + source + " because it is not existing.");
                    return;
                }

                if (File.Exists(dest))
                {
                    try
                    {
                        // Clears read-only and other attributes so that deleting the existing
                        // target does not fail.
                        File.SetAttributes(dest, FileAttributes.Normal);
                        File.Delete(dest);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("Konnte die Datei " + dest + " nicht überschreiben: " + ex.Message);
                        return;
                    }
                }
                // File.Move does not overwrite, which is why the target is deleted first; errors
                // from the move itself are not caught.
                File.Move(source, dest);
            }            
        }
    }
}
