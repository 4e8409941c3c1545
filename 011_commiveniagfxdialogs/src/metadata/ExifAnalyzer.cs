/*
 * Uses MetadataExtractor to read every tag of every metadata directory of an image file into a
 * flat list of group, name and value, which the class then enumerates. Text values that carry no
 * encoding of their own are decoded with a code page chosen for the whole process through
 * SetCharacterSet. All other values use the library's description. The choice is static, so it
 * applies to every analyzer created afterwards but not to one already built.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MetadataExtractor;

#endregion

namespace com.mivenia.metadata
{
    /// <summary>
    /// One metadata tag of an image file.
    /// </summary>
    public class ExifTagItem
    {
        public ExifTagItem(string group, string name, string value)
        {
            Group = group;
            Name = name;
            Value = value;
        }

        public string Group { get; private set; }
        public string Name { get; private set; }
        public string Value { get; private set; }
    }

    /// <summary>
    /// Reads all metadata tags (EXIF, IPTC, XMP, ...) of an image file. Texts whose file does not name their
    /// character set are read in the set chosen for the process (about box).
    /// </summary>
    public class ExifAnalyzer : IEnumerable<ExifTagItem>
    {
        /// <summary>
        /// Names and CodePages are parallel arrays: the name at an index selects the code page at
        /// the same index. _current indexes both and starts at 0.
        /// </summary>
        private static readonly string[] Names = { "UTF8", "Latin", "Latin2", "Cyrillic", "Greek", "Turkish", "Hebrew", "Arabic", "Baltic", "Vietnam" };
        private static readonly int[] CodePages = { 65001, 1252, 1250, 1251, 1253, 1254, 1255, 1256, 1257, 1258 };
        private static int _current;

        private readonly List<ExifTagItem> _tags = new List<ExifTagItem>();

        public ExifAnalyzer(string path)
        {
            Encoding encoding = Encoding.GetEncoding(CodePages[_current]);
            foreach (Directory directory in ImageMetadataReader.ReadMetadata(path))
            {
                foreach (Tag tag in directory.Tags)
                {
                    object value = directory.GetObject(tag.Type);
                    // Only a StringValue whose Encoding is null is decoded here. For example, with
                    // index 1 selected, its bytes are read with code page 1252.
                    string text = value is StringValue && ((StringValue)value).Encoding == null
                        ? ((StringValue)value).ToString(encoding)
                        : tag.Description;
                    _tags.Add(new ExifTagItem(directory.Name, tag.Name, text));
                }
            }
        }

        public static IEnumerable<string> CharacterSets
        {
            get { return Names; }
        }

        public static int CurrentCharacterSetIndex
        {
            get { return _current; }
        }

        public static void SetCharacterSet(string name)
        {
            // An unknown name leaves the current choice unchanged, because IndexOf returns -1.
            int index = Array.IndexOf(Names, name);
            if (index >= 0)
                _current = index;
        }

        public IEnumerator<ExifTagItem> GetEnumerator()
        {
            return _tags.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
