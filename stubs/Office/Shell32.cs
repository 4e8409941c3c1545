// Stand-in for the Windows shell (Shell32) as far as the PowerPoint importer calls it: the detail columns
// of a file (3 modified date, 9 author, 10 title, 11 subject), read from the file system and from the
// document properties of an Open XML file.
using System;
using System.Globalization;
using System.IO;
using DocumentFormat.OpenXml.Packaging;

namespace Shell32
{
    public class ShellClass
    {
        public Folder NameSpace(object folderPath)
        {
            string path = folderPath as string;
            return Directory.Exists(path) ? new Folder(path) : null;
        }
    }

    public class Folder
    {
        private readonly string _path;

        internal Folder(string path)
        {
            _path = path;
        }

        public FolderItem ParseName(string fileName)
        {
            string path = System.IO.Path.Combine(_path, fileName);
            return File.Exists(path) ? new FolderItem(path) : null;
        }

        public string GetDetailsOf(object item, int column)
        {
            string path = ((FolderItem) item).Path;
            if (column == 3)
                return File.GetLastWriteTime(path).ToString("dd.MM.yyyy HH:mm", CultureInfo.InvariantCulture);
            if (column < 9 || column > 11)
                return "";
            try
            {
                using (var doc = PresentationDocument.Open(path, false))
                {
                    var properties = doc.PackageProperties;
                    string value = column == 9 ? properties.Creator : column == 10 ? properties.Title : properties.Subject;
                    return value ?? "";
                }
            }
            catch (Exception)
            {
                // Not an Open XML file: the shell shows no document properties for it.
                return "";
            }
        }
    }

    public class FolderItem
    {
        internal FolderItem(string path)
        {
            Path = path;
        }

        public string Path { get; private set; }
    }
}
