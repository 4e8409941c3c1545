/*
 * Reports on drives and moves files between folders. Drive lookups match a path against each ready
 * drive's root name, comparing the start of the path and ignoring case. Those lookups give the
 * format, the free space and the root. GetSummeFree and GetSummeFormat combine the per-path
 * results for several paths. MoveFile handles a file already at the target first: an equal-sized
 * one is deleted and a different one is renamed aside. It then makes sure the target folder exists
 * and moves, or copies and deletes, the file, leaving the result read-only. The other helpers
 * build collision-free names, strip extensions, read file sizes and delete folder trees.
 */
using System;
using System.IO;
using System.Text;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace com.mivenia.administration.dbcheck.dialogs
{
    public class DiskInspector
    {
        public enum DataUnit
        {
            Bytes = 0,
            MegaBytes = 1,
            GigaBytes = 2
        }

        /// <summary>
        /// Decimal units, so values are not powers of two; integer division truncates, e.g.
        /// 2,500,000,000 bytes / 1,000,000,000 gives 2.
        /// </summary>
        public const Int32 MegaByteDivisor = 1000000;
        public const Int32 GigaByteDivisor = 1000000000;
        public const Int32 AnzahlDateienFat32 = 65534;
        public const Int64 AnzahDateienNtfs = 4294967295;

        private static readonly com.mivenia.framework.common.logging.ILog Logger
            = com.mivenia.framework.common.logging.LogManager.GetLogger(typeof(DiskInspector));

        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        private static extern bool GetVolumeInformation(string volume, StringBuilder volumeName, uint volumeNameSize,
                                                        out uint serialNumber, out uint serialNumberLength, out uint flags,
                                                        StringBuilder fs, uint fsSize);

        public static string GetDriveFormat(string driveName)
        {
            using (com.mivenia.framework.common.logging.LogManager.GetTracer(Logger))
            {
                string returnValue = "???";

                // The first ready drive in enumeration order whose root starts the given path
                // wins; if none matches, "???" is returned unchanged.
                foreach (DriveInfo drive in DriveInfo.GetDrives())
                {
                    if (drive.IsReady && driveName.StartsWith(drive.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        returnValue = drive.DriveFormat;
                        Logger.Info("Driveformat of " + driveName + " : " + returnValue);
                        break;
                    }
                }

                return returnValue;
            }
        }

        public static long GetTotalFreeSpace(string driveName, DataUnit unit)
        {
            using (com.mivenia.framework.common.logging.LogManager.GetTracer(Logger))
            {
                // -1 means unknown: it is returned for an empty name, when no ready drive matches,
                // when an exception occurs, or when the unit is not one of the switch cases.
                if (string.IsNullOrEmpty(driveName))
                    return -1;

                try
                {
                    foreach (DriveInfo drive in DriveInfo.GetDrives())
                    {
                        if (drive.IsReady && driveName.StartsWith(drive.Name, StringComparison.OrdinalIgnoreCase))
                        {
                            long spaceInBytes = drive.TotalFreeSpace;
                            Logger.Info("Free Space in Foler " + driveName + " : " + spaceInBytes);
                            // Example: 5,368,709,120 free bytes give 5368 for MegaBytes and 5 for
                            // GigaBytes.
                            switch (unit)
                            {
                                case DataUnit.Bytes:
                                    return spaceInBytes;
                                case DataUnit.MegaBytes:
                                    return spaceInBytes / MegaByteDivisor;
                                case DataUnit.GigaBytes:
                                    return spaceInBytes / GigaByteDivisor;
                            }

                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The exception is only logged, so callers see -1 instead of an error.
                    Logger.Warn("Problem beim Ermitteln des freien Speicherplatzes des Verzeichnisses " + driveName + " :" + ex.Message);
                }

                return -1;
            }
        }

        public static string GetDriveName(string path)
        {
            using (com.mivenia.framework.common.logging.LogManager.GetTracer(Logger))
            {
                // Returns "" when no ready drive root prefixes the path.
                string returnValue = "";

                foreach (DriveInfo drive in DriveInfo.GetDrives())
                {
                    if (drive.IsReady && path.StartsWith(drive.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        returnValue = drive.Name;
                        Logger.Info("Drivename of " + path + " : " + returnValue);
                        break;
                    }
                }

                return returnValue;
            }
        }

        public static string GetSummeFree(string[] lstPathes)
        {
            using (com.mivenia.framework.common.logging.LogManager.GetTracer(Logger))
            {
                // Keys are drive roots, so several paths on the same drive add that drive's free
                // space only once.
                Dictionary<string, bool> lstDict = new Dictionary<string, bool>();

                Int32 intMegabytes = 0;

                foreach (string strPfad in lstPathes)
                {
                    string  newPath     = GetDriveName(strPfad);

                    // Paths that match no drive all share the key "", so only the first of them is
                    // counted.
                    if (!lstDict.ContainsKey(newPath))
                    {
                        lstDict[newPath] = true;

                        // Free space is summed in whole gigabytes; a drive whose lookup fails adds
                        // -1 to the total.
                        intMegabytes += (Int32)GetTotalFreeSpace(strPfad, DataUnit.GigaBytes);
                    }
                }

                return intMegabytes.ToString(CultureInfo.InvariantCulture);
            }
        }

        public static string GetSummeFormat(string[] lstFormat)
        {
            using (com.mivenia.framework.common.logging.LogManager.GetTracer(Logger))
            {
                string strFormat = "";

                // The result is the first non-empty format, or "gemischt" as soon as one differs
                // ignoring case. For example, ["NTFS","ntfs"] gives "NTFS" and ["NTFS","FAT32"]
                // gives "gemischt"; an empty array gives "".
                foreach (string strDateiformat in lstFormat)
                {
                    if (string.IsNullOrEmpty(strFormat))
                    {
                        strFormat = strDateiformat;
                    }
                    else if (!strDateiformat.Equals(strFormat, StringComparison.OrdinalIgnoreCase))
                    {
                        strFormat = "gemischt";
                        break;
                    }
                }

                return strFormat;
            }
        }

        public static void MoveFile(string source, string destination)
        {
            try
            {
                // The roots decide between a plain move and copy-then-delete; they are compared as
                // exact strings below, so "C:\" and "c:\" take the copy path.
                string sourceDrive = Path.GetPathRoot(source);
                string destinationDrive = Path.GetPathRoot(destination);

                //Falls Datei im Zielverzeichnis vorhanden sein sollte:
                if (File.Exists(destination))
                {
                    // The attributes are cleared first so that a read-only file left by an earlier
                    // move can be deleted or renamed.
                    File.SetAttributes(destination, FileAttributes.Normal);

                    // Equal size alone is taken as proof that the files are identical. A missing
                    // file reads as size 0.
                    if (GetFileSize(destination) == GetFileSize(source))
                    {
                        //wenn die erkannte Datei identisch mit der Zieldatei ist, wird die erkannte Datei geloescht
                        Logger.Info("Zieldatei existiert bereits, wird gelöscht: " + destination);

                        File.Delete(destination);
                    }
                    else
                    {
                        // Es existieren mehrere Dateien mit gleichem Namen
                        // man muss den Namen anpassen, um keine Doubletten zu ueberschreiben.

                        Int32 intCount = 0;

                        string temp = Path.GetDirectoryName(destination);                       
                        string newPath;

                        // Finds the smallest free counter placed before the extension, e.g.
                        // report.pdf becomes report_1.pdf, or report_2.pdf if that exists too.
                        do
                        {
                            intCount++;

                            newPath = temp + "\\" + Path.GetFileNameWithoutExtension(destination) + "_" + intCount + Path.GetExtension(destination);
                        }
                        while (File.Exists(newPath));

                        // The existing file is moved aside, which frees the original target name
                        // for the incoming file.
                        File.Move(destination, newPath);
                        File.SetAttributes(newPath, FileAttributes.ReadOnly);
                    }
                }

                // This must run before the move or copy, because both fail if the target folder
                // does not exist.
                CheckDestinationPath(destination);

                if (sourceDrive == destinationDrive)
                {
                    Logger.Info("Verschiebe: " + source + " -> " + destination);

                    File.SetAttributes(source, FileAttributes.Normal);
                    File.Move(source, destination);
                    File.SetAttributes(destination, FileAttributes.ReadOnly);
                }
                else
                {
                    Logger.Info("Kopiere, lösche: " + source + " -> " + destination);

                    File.SetAttributes(source, FileAttributes.Normal);
                    // The copy happens before the source is deleted, so the source survives if the
                    // copy throws.
                    File.Copy(source, destination);
                    File.SetAttributes(destination, FileAttributes.ReadOnly);
                    File.Delete(source);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Problem beim Verschieben von " + source + " nach " + destination + ":" + ex.Message);
                // The exception is rethrown after logging. Steps already done, such as renaming an
                // existing target, are not undone.
                throw;
            }
        }

        /// <summary>
        /// Ueberprueft, ob der Pfad, in den eine Datei verschoben werden soll, existiert.
        /// Ansonsten wird dieser angelegt.
        /// </summary>
        /// <param name="pathToCheck">der zu ueberpruefende Pfad, in den die Datei verschoben werden soll.</param>
        private static void CheckDestinationPath(string pathToCheck)
        {
            using (com.mivenia.framework.common.logging.LogManager.GetTracer(Logger))
            {
                try
                {
                    // Only the folder part of the target path is checked; CreateDirectory also
                    // creates any missing parent folders.
                    string dir = Path.GetDirectoryName(pathToCheck);

                    if (Directory.Exists(dir))
                        return;

                    Directory.CreateDirectory(dir);
                }
                catch (Exception ex)
                {
                    Logger.Error("Problem beim Prüfen / Erstellen des Zielpfades " + pathToCheck + ":" + ex.Message);
                    throw;
                }
            }
        }

        public static void DeleteDirectoryRecursively(DirectoryInfo dirInfo)
        {
            using (com.mivenia.framework.common.logging.LogManager.GetTracer(Logger))
            {
                // Subfolders are emptied and removed first, so the non-recursive Delete at the end
                // meets an empty folder.
                foreach (DirectoryInfo subDir in dirInfo.GetDirectories())
                {
                    DeleteDirectoryRecursively(subDir);
                }

                foreach (FileInfo file in dirInfo.GetFiles())
                {
                    // Clears attributes such as the read-only flag that MoveFile sets, which would
                    // otherwise block deletion.
                    file.Attributes = FileAttributes.Normal;
                    file.Delete();
                }

                Logger.Info("Lösche " + dirInfo.FullName);
                dirInfo.Delete();
            }
        }

        public static string GetNewFileName(string newPath, string zuloeschendeDatei)
        {
            using (com.mivenia.framework.common.logging.LogManager.GetTracer(Logger))
            {
                // The file name is joined to newPath with a backslash, so newPath should not
                // already end in one.
                string newFileName  = newPath + "\\" + Path.GetFileName(zuloeschendeDatei);

                if (File.Exists(newFileName))
                {
                    // Es existieren mehrere Dateien mit gleichem Namen

                    using (com.mivenia.framework.common.logging.LogManager.GetTracer(Logger))
                    {
                        Int32 intCount = 0;
                        do
                        {
                            intCount++;

                            // Unlike MoveFile, the counter is appended after the extension, e.g.
                            // data.txt becomes data.txt_1, then data.txt_2.
                            newFileName = newPath + "\\" + Path.GetFileName(zuloeschendeDatei) + "_" + intCount;
                        }
                        while (File.Exists(newFileName));
                    }
                }

                return newFileName;
            }
        }

        public static string GetNewDirectoryName(string newPath, string zuloeschendeDatei)
        {
            using (com.mivenia.framework.common.logging.LogManager.GetTracer(Logger))
            {
                string newFilePath = newPath + "\\" + Path.GetFileName(zuloeschendeDatei);

                if (Directory.Exists(newFilePath))
                {
                    // Es existieren mehrere Dateien mit gleichem Namen

                    using (com.mivenia.framework.common.logging.LogManager.GetTracer(Logger))
                    {
                        Int32 counter = 0;
                        do
                        {
                            ++counter;

                            // Uses the same numbering as GetNewFileName but checks for folders,
                            // e.g. logs becomes logs_1, then logs_2.
                            newFilePath = newPath + "\\" + Path.GetFileName(zuloeschendeDatei) + "_" + counter;
                        }
                        while (Directory.Exists(newFilePath));
                    }
                }

                return newFilePath;
            }
        }
        

        public static string GetFileNameWithoutExtension(string fileName)
        {
            // repeatedly truncate extensions until the filename has no extension.
            string dateiname    = Path.GetFileNameWithoutExtension(fileName);

            if (!string.IsNullOrEmpty(dateiname))
            {
                // Each pass strips one extension, e.g. archive.tar.gz becomes archive.tar and then
                // archive; the loop stops once no dot remains or the name becomes empty.
                while (!string.IsNullOrEmpty(dateiname) && dateiname.Contains("."))
                {
                    dateiname = Path.GetFileNameWithoutExtension(dateiname);
                }
            }

            return dateiname;
        }

        public static string GetSafeFileName(string path)
        {
            using (com.mivenia.framework.common.logging.LogManager.GetTracer(Logger))
            {
                string dateiname    = Path.GetFileName(path);

                // Path.GetFileName returns null only for a null path. A path ending in a separator
                // yields "", which is returned without an error.
                if (dateiname != null)
                    return dateiname;
                else
                {
                    Logger.Error("Problem getting filename from pathSource: " + path);
                    throw new Exception("Problem getting filename from pathSource: " + path);
                }
            }
        }

        public static long GetFileSize(string path)
        {
          // Returns 0 for an empty path or a missing file, so callers cannot tell a missing file
          // from an empty one.
          if (!string.IsNullOrEmpty(path) && File.Exists(path))
          {
            FileInfo dateiinfo = new FileInfo(path);

            return dateiinfo.Length;
          }
          else
            return 0;
        }

        /// <summary>
        /// Ermittelt die Dateigroesse einer Datei zum Verschieben.
        /// Die Groesse wird nur geliefert, wenn Quell- und Zieldrive uebereinstimmen, sonst 0.
        /// </summary>
        /// <param name="source">Quellpfad.</param>
        /// <param name="destination">Zielpfad.</param>
        /// <returns>Die Dateigroesse der zu verschiebenden Datei oder 0.</returns>
        public static long GetFileSizeForMove(string source, string destination)
        {
            string sourceDrive = Path.GetPathRoot(source);
            string destinationDrive = Path.GetPathRoot(destination);

            // Roots are compared ignoring case here. Two relative paths both have the root "" and
            // so count as the same drive.
            if (sourceDrive != null && sourceDrive.Equals(destinationDrive, StringComparison.OrdinalIgnoreCase))
            {
                return GetFileSize(source);
            }
            else
            {
                return 0;
            }
        }
    }
}
