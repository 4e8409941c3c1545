// Stand-in for the imaging SDK's metadata classes (Atalasoft.Imaging.Metadata): TIFF tags, EXIF and IPTC,
// read from and written into JPEG and TIFF files. Own code, written from the calls of the mivenia modules.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Atalasoft.Imaging.Codec;

namespace Atalasoft.Imaging.Metadata
{
    public enum TiffTagDataType { Byte = 1, Ascii, Short, Long, Rational, SByte, Undefined, SShort, SLong, SRational, Float, Double }

    public enum TiffTagID
    {
        ImageWidth = 256, ImageLength = 257, BitsPerSample = 258, Compression = 259, PhotometricInterpretation = 262,
        ImageDescription = 270, Make = 271, Model = 272, StripOffsets = 273, Orientation = 274, SamplesPerPixel = 277,
        RowsPerStrip = 278, StripByteCounts = 279, XResolution = 282, YResolution = 283, PlanarConfiguration = 284,
        ResolutionUnit = 296, Software = 305, DateTime = 306, Artist = 315, Copyright = 33432, IptcData = 33723,
        ExifIfd = 34665, GpsIfd = 34853
    }

    /// <summary>A rational value of a tag, shown as "n/d".</summary>
    public struct Rational
    {
        public long Numerator, Denominator;
        public Rational(long n, long d) { Numerator = n; Denominator = d; }
        public override string ToString() { return Numerator + "/" + Denominator; }
    }

    public class TiffTag
    {
        public TiffTag(int id, object data, TiffTagDataType type) { ID = id; Data = data; Type = type; }
        public int ID { get; }
        public object Data { get; set; }
        public TiffTagDataType Type { get; }
    }

    public class TiffTagCollection : IEnumerable
    {
        internal readonly List<TiffTag> Items = new List<TiffTag>();
        public void Add(TiffTag tag) { Items.Add(tag); }
        public void Remove(TiffTag tag) { Items.Remove(tag); }
        public int Count { get { return Items.Count; } }
        public IEnumerator GetEnumerator() { return Items.ToList().GetEnumerator(); }
    }

    public enum ExifTagID
    {
        Make = 0x10F, Model = 0x110, Orientation = 0x112, ExposureTime = 0x829A, FNumber = 0x829D,
        ISOSpeedRatings = 0x8827, DateTimeOriginal = 0x9003, SubjectDistance = 0x9206, Flash = 0x9209,
        FocalLength = 0x920A, ColorSpace = 0xA001
    }

    /// <summary>ExifData: tags of the first image directory; ExifSpec: tags of the EXIF directory.</summary>
    public enum ExifTagIfd { ExifData, ExifSpec }

    public class ExifTag : TiffTag
    {
        static readonly string[] Orientations = { "Top Left", "Top Right", "Bottom Right", "Bottom Left", "Left Top", "Right Top", "Right Bottom", "Left Bottom" };

        public ExifTag(int id, object data, TiffTagDataType type, ExifTagIfd ifd) : base(id, data, type) { Ifd = ifd; }
        public ExifTagIfd Ifd { get; }

        /// <summary>"name: text", the text as the tag's meaning reads.</summary>
        public override string ToString()
        {
            string name = Enum.IsDefined(typeof(ExifTagID), ID) ? ((ExifTagID)ID).ToString() : "0x" + ID.ToString("X4");
            string text = Convert.ToString(Data, CultureInfo.InvariantCulture);
            long n = Data is ushort || Data is uint ? Convert.ToInt64(Data) : -1;
            switch (ID)
            {
                case (int)ExifTagID.Orientation: if (n >= 1 && n <= 8) text = Orientations[n - 1]; break;
                case (int)ExifTagID.Flash: if (n >= 0) text = (n & 1) == 0 ? "Flash did not fire" : "Flash fired"; break;
                case (int)ExifTagID.ColorSpace: if (n >= 0) text = n == 1 ? "sRGB" : "Uncalibrated"; break;
                case (int)ExifTagID.DateTimeOriginal:
                    DateTime d;
                    if (DateTime.TryParseExact(text.Trim('\0', ' '), "yyyy:MM:dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
                        text = d.ToString("dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture);
                    break;
            }
            return name + ": " + text;
        }
    }

    public class ExifCollection : IEnumerable
    {
        readonly List<ExifTag> _items = new List<ExifTag>();
        public void Add(ExifTag tag) { _items.Add(tag); }
        public int Count { get { return _items.Count; } }
        public IEnumerator GetEnumerator() { return _items.ToList().GetEnumerator(); }

        public ExifTag LookupTag(ExifTagID id, ExifTagIfd ifd)
        {
            return _items.FirstOrDefault(t => t.ID == (int)id && t.Ifd == ifd);
        }

        /// <summary>The tags as a TIFF block (as in the EXIF marker after its "Exif" header).</summary>
        public byte[] ToByteArray()
        {
            return TiffIO.Write(_items.Where(t => t.Ifd == ExifTagIfd.ExifData).Cast<TiffTag>().ToList(),
                _items.Where(t => t.Ifd == ExifTagIfd.ExifSpec).Cast<TiffTag>().ToList(), null);
        }

        internal static ExifCollection FromTiff(byte[] b, int start)
        {
            var col = new ExifCollection();
            List<TiffTag> ifd0 = TiffIO.ReadIfd0(b, start, out List<TiffTag> exif);
            foreach (TiffTag t in ifd0.Where(t => !TiffIO.Pointers.Contains(t.ID)))
                col.Add(new ExifTag(t.ID, t.Data, t.Type, ExifTagIfd.ExifData));
            foreach (TiffTag t in exif.Where(t => !TiffIO.Pointers.Contains(t.ID)))
                col.Add(new ExifTag(t.ID, t.Data, t.Type, ExifTagIfd.ExifSpec));
            return col;
        }
    }

    public class ExifParser
    {
        /// <summary>The EXIF tags of a JPEG or TIFF file; null when it has none.</summary>
        public ExifCollection ParseFromImage(string fileName)
        {
            byte[] b = File.ReadAllBytes(fileName);
            if (TiffIO.IsTiff(b, 0))
                return ExifCollection.FromTiff(b, 0);
            if (!Jpeg.IsJpeg(b))
                return null;
            foreach (JpegMarker m in new JpegMarkerCollection(b))
                if (m.Type == JpegMarkerTypes.Exif)
                    return ExifCollection.FromTiff(m.Data, 0);
            return null;
        }
    }

    public class IptcTag
    {
        public IptcTag(int record, int dataset, int index, string value) { Record = record; DataSet = dataset; Index = index; Value = value; }
        public int Record { get; }
        public int DataSet { get; }
        public int Index { get; }
        public string Value { get; }
    }

    public class IptcCollection : IEnumerable
    {
        const int CodedCharacterSet = 90;
        readonly List<IptcTag> _items = new List<IptcTag>();
        public void Add(IptcTag tag) { _items.Add(tag); }
        public int Count { get { return _items.Count; } }
        public IEnumerator GetEnumerator() { return _items.ToList().GetEnumerator(); }

        /// <summary>The IPTC-IIM datasets in record order, text as UTF-8 (announced in 1:90).</summary>
        public byte[] CreateIptcDataBlock()
        {
            var ms = new MemoryStream();
            WriteSet(ms, 1, CodedCharacterSet, new byte[] { 0x1B, 0x25, 0x47 });
            foreach (IptcTag t in _items.OrderBy(t => t.Record).ThenBy(t => t.DataSet).ThenBy(t => t.Index))
                WriteSet(ms, t.Record, t.DataSet, Encoding.UTF8.GetBytes(t.Value));
            return ms.ToArray();
        }

        static void WriteSet(Stream s, int record, int dataset, byte[] v)
        {
            s.Write(new byte[] { 0x1C, (byte)record, (byte)dataset, (byte)(v.Length >> 8), (byte)v.Length }, 0, 5);
            s.Write(v, 0, v.Length);
        }

        internal static IptcCollection Parse(byte[] b)
        {
            var col = new IptcCollection();
            Encoding enc = Encoding.GetEncoding(1252);
            var index = new Dictionary<int, int>();
            for (int i = 0; i + 5 <= b.Length && b[i] == 0x1C; )
            {
                int rec = b[i + 1], set = b[i + 2], len = (b[i + 3] << 8) | b[i + 4];
                byte[] v = b.Skip(i + 5).Take(len).ToArray();
                i += 5 + len;
                if (rec == 1 && set == CodedCharacterSet)
                    enc = v.SequenceEqual(new byte[] { 0x1B, 0x25, 0x47 }) ? Encoding.UTF8 : enc;
                else if (rec != 1)
                {
                    int key = rec * 256 + set;
                    index[key] = index.TryGetValue(key, out int n) ? n + 1 : 0;
                    col.Add(new IptcTag(rec, set, index[key], enc.GetString(v)));
                }
            }
            return col;
        }
    }

    public class IptcParser
    {
        /// <summary>The IPTC datasets of a JPEG (Photoshop marker) or TIFF (tag 0x83BB) file; empty when it has none.</summary>
        public IptcCollection ParseFromImage(string fileName)
        {
            byte[] b = File.ReadAllBytes(fileName);
            byte[] block = null;
            if (TiffIO.IsTiff(b, 0))
            {
                TiffTag t = TiffIO.ReadIfd0(b, 0, out _).FirstOrDefault(x => x.ID == (int)TiffTagID.IptcData);
                block = t == null ? null : t.Data as byte[] ?? TiffIO.ToBytes(t.Data);
            }
            else if (Jpeg.IsJpeg(b))
                foreach (JpegMarker m in new JpegMarkerCollection(b))
                    block = block ?? Jpeg.IptcFromApp13(m);
            return block == null ? new IptcCollection() : IptcCollection.Parse(block);
        }
    }

    /// <summary>Reads and writes TIFF directories (the structure of TIFF files and of EXIF blocks).</summary>
    internal static class TiffIO
    {
        internal static readonly int[] Pointers = { (int)TiffTagID.ExifIfd, (int)TiffTagID.GpsIfd, 0xA005 };
        static readonly int[] Sizes = { 0, 1, 1, 2, 4, 8, 1, 1, 2, 4, 8, 4, 8 };

        internal static bool IsTiff(byte[] b, int s)
        {
            return b.Length > s + 8 && ((b[s] == 'I' && b[s + 1] == 'I' && b[s + 2] == 42) || (b[s] == 'M' && b[s + 1] == 'M' && b[s + 3] == 42));
        }

        /// <summary>The tags of the first directory, and those of the EXIF directory it points to.</summary>
        internal static List<TiffTag> ReadIfd0(byte[] b, int s, out List<TiffTag> exif)
        {
            bool le = b[s] == 'I';
            List<TiffTag> ifd0 = ReadIfd(b, s, (int)U32(b, s + 4, le), le);
            TiffTag p = ifd0.FirstOrDefault(t => t.ID == (int)TiffTagID.ExifIfd);
            exif = p == null ? new List<TiffTag>() : ReadIfd(b, s, (int)Convert.ToUInt32(p.Data), le);
            return ifd0;
        }

        static List<TiffTag> ReadIfd(byte[] b, int s, int off, bool le)
        {
            var tags = new List<TiffTag>();
            int n = U16(b, s + off, le);
            for (int i = 0; i < n; i++)
            {
                int e = s + off + 2 + 12 * i;
                int id = U16(b, e, le), type = U16(b, e + 2, le);
                int count = (int)U32(b, e + 4, le);
                if (type < 1 || type > 12) continue;
                int size = Sizes[type] * count;
                int v = size <= 4 ? e + 8 : s + (int)U32(b, e + 8, le);
                if (v + size > b.Length) continue;
                tags.Add(new TiffTag(id, Value(b, v, type, count, le), (TiffTagDataType)type));
            }
            return tags;
        }

        static object Value(byte[] b, int v, int type, int count, bool le)
        {
            switch (type)
            {
                case 2: return Encoding.GetEncoding(1252).GetString(b, v, count).TrimEnd('\0');
                case 3: return One(Enumerable.Range(0, count).Select(i => (ushort)U16(b, v + 2 * i, le)).ToArray());
                case 4: return One(Enumerable.Range(0, count).Select(i => U32(b, v + 4 * i, le)).ToArray());
                case 9: return One(Enumerable.Range(0, count).Select(i => (int)U32(b, v + 4 * i, le)).ToArray());
                case 5: return One(Enumerable.Range(0, count).Select(i => new Rational(U32(b, v + 8 * i, le), U32(b, v + 8 * i + 4, le))).ToArray());
                case 10: return One(Enumerable.Range(0, count).Select(i => new Rational((int)U32(b, v + 8 * i, le), (int)U32(b, v + 8 * i + 4, le))).ToArray());
                // SByte, SShort, Float and Double values stay raw bytes in the file's byte order
                // here, where the SDK gives them as numbers.
                default: return b.Skip(v).Take(Sizes[type] * count).ToArray();
            }
        }

        static object One<T>(T[] a) { return a.Length == 1 ? (object)a[0] : a; }

        static int U16(byte[] b, int i, bool le) { return le ? b[i] | b[i + 1] << 8 : b[i] << 8 | b[i + 1]; }
        static uint U32(byte[] b, int i, bool le) { return le ? (uint)(b[i] | b[i + 1] << 8 | b[i + 2] << 16 | b[i + 3] << 24) : (uint)(b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3]); }

        /// <summary>A value as the bytes of a little-endian file.</summary>
        internal static byte[] ToBytes(object data)
        {
            switch (data)
            {
                case byte[] a: return a;
                case string str: return Encoding.GetEncoding(1252).GetBytes(str + "\0");
                case Array arr: return arr.Cast<object>().SelectMany(ToBytes).ToArray();
                case ushort u: return BitConverter.GetBytes(u);
                case uint u: return BitConverter.GetBytes(u);
                case int u: return BitConverter.GetBytes(u);
                case Rational r: return BitConverter.GetBytes((uint)r.Numerator).Concat(BitConverter.GetBytes((uint)r.Denominator)).ToArray();
                default: return Encoding.GetEncoding(1252).GetBytes(Convert.ToString(data, CultureInfo.InvariantCulture) + "\0");
            }
        }

        /// <summary>A little-endian TIFF: the first directory (with a pointer to the EXIF directory when
        /// there are EXIF tags, and to the strip when there is one), the EXIF directory, the strip.</summary>
        internal static byte[] Write(List<TiffTag> ifd0, List<TiffTag> exif, byte[] strip)
        {
            ifd0 = ifd0.Where(t => !Pointers.Contains(t.ID)).ToList();
            var exifPtr = new TiffTag((int)TiffTagID.ExifIfd, 0u, TiffTagDataType.Long);
            if (exif.Count > 0) ifd0.Add(exifPtr);
            TiffTag stripPtr = ifd0.FirstOrDefault(t => t.ID == (int)TiffTagID.StripOffsets);
            ifd0 = ifd0.OrderBy(t => t.ID).ToList();
            exif = exif.Where(t => !Pointers.Contains(t.ID)).OrderBy(t => t.ID).ToList();
            int exifOff = 8 + IfdSize(ifd0);
            exifPtr.Data = (uint)exifOff;
            if (stripPtr != null) stripPtr.Data = (uint)(exifOff + (exif.Count > 0 ? IfdSize(exif) : 0));
            var ms = new MemoryStream();
            ms.Write(new byte[] { (byte)'I', (byte)'I', 42, 0, 8, 0, 0, 0 }, 0, 8);
            WriteIfd(ms, ifd0);
            if (exif.Count > 0) WriteIfd(ms, exif);
            if (strip != null) ms.Write(strip, 0, strip.Length);
            return ms.ToArray();
        }

        static int IfdSize(List<TiffTag> tags)
        {
            return 6 + 12 * tags.Count + tags.Select(t => ToBytes(t.Data).Length).Where(n => n > 4).Sum(n => n + (n & 1));
        }

        static void WriteIfd(MemoryStream ms, List<TiffTag> tags)
        {
            int start = (int)ms.Position;
            int extra = start + 6 + 12 * tags.Count;
            var overflow = new MemoryStream();
            ms.Write(BitConverter.GetBytes((ushort)tags.Count), 0, 2);
            foreach (TiffTag t in tags)
            {
                byte[] v = ToBytes(t.Data);
                int type = (int)t.Type;
                ms.Write(BitConverter.GetBytes((ushort)t.ID), 0, 2);
                ms.Write(BitConverter.GetBytes((ushort)type), 0, 2);
                ms.Write(BitConverter.GetBytes((uint)(v.Length / Sizes[type])), 0, 4);
                if (v.Length <= 4)
                    ms.Write(v.Concat(new byte[4 - v.Length]).ToArray(), 0, 4);
                else
                {
                    ms.Write(BitConverter.GetBytes((uint)(extra + overflow.Length)), 0, 4);
                    overflow.Write(v, 0, v.Length);
                    if ((v.Length & 1) == 1) overflow.WriteByte(0);
                }
            }
            ms.Write(new byte[4], 0, 4);
            overflow.WriteTo(ms);
        }
    }
}
