// Stand-in for the imaging SDK's codecs (Atalasoft.Imaging.Codec): decoders over System.Drawing (RAW through
// dcraw), encoders, and the JPEG markers (EXIF, IPTC, comments) copied into written files. Own code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using Atalasoft.Imaging.Metadata;

namespace Atalasoft.Imaging.Codec
{
    public enum ImageType
    {
        Unknown, JPEG, PNG, TIFF, PCX, TGA, BMP, WMF, EMF, PSD, WBMP, GIF, TLA,
        Jpeg = JPEG, Png = PNG, Tiff = TIFF, Pcx = PCX, Tga = TGA, Bmp = BMP, Wmf = WMF, Emf = EMF, Psd = PSD, Wbmp = WBMP, Gif = GIF, Tla = TLA
    }

    public class ImageInfo
    {
        public ImageType ImageType { get; internal set; }
    }

    public abstract class ImageDecoder
    {
        /// <summary>The type of the image in the file, or Unknown when this decoder cannot read it.</summary>
        internal abstract ImageType Identify(byte[] head, string path);
        internal abstract Bitmap Decode(string path);

        /// <summary>Decodes the file that the stream reads.</summary>
        public AtalaImage Read(Stream stream, object progress)
        {
            // Only a FileStream works here: the stream is cast and its file is reopened by name,
            // ignoring its position and the progress argument. The SDK decodes from any readable
            // stream.
            return new AtalaImage(Decode(((FileStream)stream).Name));
        }
    }

    /// <summary>JPEG, PNG, TIFF, BMP and GIF through System.Drawing.</summary>
    internal class GdiDecoder : ImageDecoder
    {
        internal override ImageType Identify(byte[] b, string path)
        {
            if (Jpeg.IsJpeg(b)) return ImageType.JPEG;
            if (TiffIO.IsTiff(b, 0)) return ImageType.TIFF;
            if (b.Length > 4 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G') return ImageType.PNG;
            if (b.Length > 4 && b[0] == 'G' && b[1] == 'I' && b[2] == 'F') return ImageType.GIF;
            if (b.Length > 2 && b[0] == 'B' && b[1] == 'M') return ImageType.BMP;
            return ImageType.Unknown;
        }

        internal override Bitmap Decode(string path)
        {
            using (var ms = new MemoryStream(File.ReadAllBytes(path)))
            using (var img = Image.FromStream(ms))
                return new Bitmap(img);
        }
    }

    /// <summary>JPEG files only.</summary>
    public class JpegDecoder : ImageDecoder
    {
        internal override ImageType Identify(byte[] b, string path) { return Jpeg.IsJpeg(b) ? ImageType.JPEG : ImageType.Unknown; }
        internal override Bitmap Decode(string path) { return new GdiDecoder().Decode(path); }
    }

    /// <summary>Camera RAW files, decoded by dcraw (Debian package dcraw) to a TIFF.</summary>
    public class RawDecoder : ImageDecoder
    {
        internal override ImageType Identify(byte[] b, string path)
        {
            ImageType t = new GdiDecoder().Identify(b, path);
            if (t != ImageType.Unknown && t != ImageType.TIFF) return ImageType.Unknown;
            return Dcraw("-i", path).Item1 == 0 ? ImageType.TIFF : ImageType.Unknown;
        }

        internal override Bitmap Decode(string path)
        {
            var r = Dcraw("-c -w -T", path);
            if (r.Item1 != 0) throw new Exception("RAW-Datei nicht lesbar: " + path);
            using (var ms = new MemoryStream(r.Item2))
            using (var img = Image.FromStream(ms))
                return new Bitmap(img);
        }

        static Tuple<int, byte[]> Dcraw(string options, string path)
        {
            var psi = new ProcessStartInfo("dcraw", options + " \"" + path + "\"")
                { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            try
            {
                using (Process p = Process.Start(psi))
                {
                    var ms = new MemoryStream();
                    p.StandardError.ReadToEndAsync();
                    p.StandardOutput.BaseStream.CopyTo(ms);
                    p.WaitForExit();
                    return Tuple.Create(p.ExitCode, ms.ToArray());
                }
            }
            catch (System.ComponentModel.Win32Exception)
            {
                return Tuple.Create(-1, new byte[0]);
            }
        }
    }

    public static class RegisteredDecoders
    {
        /// <summary>
        /// By default this holds only the System.Drawing decoder, so files the SDK's default
        /// decoders read, such as PCX and TGA, are reported as unknown here.
        /// </summary>
        public static readonly List<ImageDecoder> Decoders = new List<ImageDecoder> { new GdiDecoder() };

        public static ImageInfo GetImageInfo(string path)
        {
            // Only ImageType is filled in, and an unknown file throws. The SDK's ImageInfo also
            // carries size, colour depth and resolution.
            return new ImageInfo { ImageType = Find(path, out _) };
        }

        /// <summary>The decoder for the file that the stream reads; throws when none knows it.</summary>
        public static ImageDecoder GetDecoder(Stream stream)
        {
            ImageDecoder decoder;
            // This also needs a FileStream and reads the file afresh by its name.
            Find(((FileStream)stream).Name, out decoder);
            return decoder;
        }

        internal static ImageType Find(string path, out ImageDecoder decoder)
        {
            byte[] head = new byte[16];
            using (FileStream fs = File.OpenRead(path))
                fs.Read(head, 0, head.Length);
            foreach (ImageDecoder d in Decoders)
            {
                ImageType t = d.Identify(head, path);
                if (t != ImageType.Unknown) { decoder = d; return t; }
            }
            throw new Exception("Unbekanntes Bildformat: " + path);
        }
    }

    public abstract class ImageEncoder
    {
        internal abstract void Save(Stream s, Bitmap bmp);
    }

    public class GdiEncoder : ImageEncoder
    {
        readonly ImageFormat _format;
        internal GdiEncoder(ImageFormat format) { _format = format; }
        internal override void Save(Stream s, Bitmap bmp) { bmp.Save(s, _format); }
    }

    public class PngEncoder : GdiEncoder { public PngEncoder() : base(ImageFormat.Png) { } }
    public class TiffEncoder : GdiEncoder { public TiffEncoder() : base(ImageFormat.Tiff) { } }
    public class BmpEncoder : GdiEncoder { public BmpEncoder() : base(ImageFormat.Bmp) { } }
    public class GifEncoder : GdiEncoder { public GifEncoder() : base(ImageFormat.Gif) { } }

    /// <summary>Formats System.Drawing does not write; the decoders here never report them.</summary>
    public class UnsupportedEncoder : ImageEncoder
    {
        /// <summary>
        /// Every encoder derived from this one throws on Save, unlike the SDK's encoders of the
        /// same names, which write their format.
        /// </summary>
        internal override void Save(Stream s, Bitmap bmp) { throw new NotSupportedException(GetType().Name + ": Format wird nicht geschrieben"); }
    }

    public class PcxEncoder : UnsupportedEncoder { }
    public class TgaEncoder : UnsupportedEncoder { }
    public class WmfEncoder : UnsupportedEncoder { }
    public class EmfEncoder : UnsupportedEncoder { }
    public class PsdEncoder : UnsupportedEncoder { }
    public class WbmpEncoder : UnsupportedEncoder { }
    public class TlaEncoder : UnsupportedEncoder { }

    public class ComTextCollection : List<string> { }

    public class JpegEncoder : ImageEncoder
    {
        public JpegEncoder() : this(80) { }
        public JpegEncoder(int quality) { Quality = quality; }

        public int Quality { get; set; }
        public IptcCollection IptcTags { get; set; }
        public ComTextCollection ComText { get; set; }
        /// <summary>Markers written instead of those of the encoded picture, when set.</summary>
        public JpegMarkerCollection AppMarkers { get; set; }

        internal override void Save(Stream s, Bitmap bmp)
        {
            ImageCodecInfo codec = ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == ImageFormat.Jpeg.Guid);
            var p = new EncoderParameters(1);
            p.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)Quality);
            var ms = new MemoryStream();
            bmp.Save(ms, codec, p);
            byte[] j = ms.ToArray();
            if (j[3] == 0xE0 && j[6] == (byte)'J' && bmp.HorizontalResolution > 0)
            {
                // libgdiplus writes no density into the JFIF marker: the picture's resolution in dots per inch
                int x = (int)Math.Round(bmp.HorizontalResolution), y = (int)Math.Round(bmp.VerticalResolution);
                j[13] = 1; j[14] = (byte)(x >> 8); j[15] = (byte)x; j[16] = (byte)(y >> 8); j[17] = (byte)y;
            }
            byte[] b = WithMarkers(j);
            s.Write(b, 0, b.Length);
        }

        /// <summary>Copies a JPEG without decoding it, its markers replaced by AppMarkers, IptcTags and ComText.</summary>
        public void CopyJpegWithNewMarkers(string source, string destination)
        {
            File.WriteAllBytes(destination, WithMarkers(File.ReadAllBytes(source)));
        }

        byte[] WithMarkers(byte[] jpeg)
        {
            var own = new JpegMarkerCollection(jpeg);
            IEnumerable<JpegMarker> markers = AppMarkers != null ? AppMarkers.Items : own.Items;
            if (IptcTags != null && IptcTags.Count > 0)
                markers = markers.Where(m => Jpeg.IptcFromApp13(m) == null).Concat(new[] { Jpeg.App13(IptcTags.CreateIptcDataBlock()) });
            if (ComText != null)
                markers = markers.Where(m => m.Type != JpegMarkerTypes.Comment).Concat(ComText.Select(c => new JpegMarker(JpegMarkerTypes.Comment, Encoding.UTF8.GetBytes(c))));
            var o = new MemoryStream();
            o.Write(new byte[] { 0xFF, 0xD8 }, 0, 2);
            foreach (JpegMarker m in markers.OrderBy(m => m.Type == JpegMarkerTypes.Exif ? 0 : 1))
                Jpeg.WriteSegment(o, m.Code, m.Type == JpegMarkerTypes.Exif ? Jpeg.ExifHeader.Concat(m.Data).ToArray() : m.Data);
            o.Write(jpeg, own.Rest, jpeg.Length - own.Rest);
            return o.ToArray();
        }
    }

    public enum JpegMarkerTypes
    {
        App0 = 0xE0, App1, App2, App3, App4, App5, App6, App7, App8, App9, App10, App11, App12, App13, App14, App15,
        Comment = 0xFE, Exif = 0x1E1
    }

    public class JpegMarker
    {
        /// <summary>For Exif, data is the TIFF block without the "Exif" header.</summary>
        public JpegMarker(JpegMarkerTypes type, byte[] data) { Type = type; Data = data; }
        public JpegMarkerTypes Type { get; }
        public byte[] Data { get; }
        internal byte Code { get { return (byte)((int)Type & 0xFF); } }
    }

    /// <summary>The APPn and comment markers of a JPEG file, in file order.</summary>
    public class JpegMarkerCollection : IEnumerable
    {
        internal readonly List<JpegMarker> Items = new List<JpegMarker>();
        /// <summary>Offset of the first segment after the markers.</summary>
        internal int Rest;

        public JpegMarkerCollection() { }
        public JpegMarkerCollection(string fileName) : this(File.ReadAllBytes(fileName)) { }

        internal JpegMarkerCollection(byte[] b)
        {
            if (!Jpeg.IsJpeg(b)) throw new Exception("keine JPEG-Datei");
            int i = 2;
            while (i + 4 <= b.Length && b[i] == 0xFF && ((b[i + 1] >= 0xE0 && b[i + 1] <= 0xEF) || b[i + 1] == 0xFE))
            {
                int len = (b[i + 2] << 8) | b[i + 3];
                byte[] data = b.Skip(i + 4).Take(len - 2).ToArray();
                bool exif = b[i + 1] == 0xE1 && data.Take(6).SequenceEqual(Jpeg.ExifHeader);
                Items.Add(exif ? new JpegMarker(JpegMarkerTypes.Exif, data.Skip(6).ToArray()) : new JpegMarker((JpegMarkerTypes)b[i + 1], data));
                i += 2 + len;
            }
            Rest = i;
        }

        public void Add(JpegMarker marker) { Items.Add(marker); }
        public void Remove(JpegMarker marker) { Items.Remove(marker); }
        public int Count { get { return Items.Count; } }
        public IEnumerator GetEnumerator() { return Items.GetEnumerator(); }
    }

    internal static class Jpeg
    {
        internal static readonly byte[] ExifHeader = { (byte)'E', (byte)'x', (byte)'i', (byte)'f', 0, 0 };
        static readonly byte[] Photoshop = Encoding.ASCII.GetBytes("Photoshop 3.0\0");

        internal static bool IsJpeg(byte[] b) { return b.Length > 3 && b[0] == 0xFF && b[1] == 0xD8; }

        internal static void WriteSegment(Stream s, byte code, byte[] data)
        {
            s.Write(new byte[] { 0xFF, code, (byte)((data.Length + 2) >> 8), (byte)(data.Length + 2) }, 0, 4);
            s.Write(data, 0, data.Length);
        }

        /// <summary>The IPTC block of a Photoshop APP13 marker (resource 0x0404), or null.</summary>
        internal static byte[] IptcFromApp13(JpegMarker m)
        {
            byte[] d = m.Data;
            if (m.Type != JpegMarkerTypes.App13 || !d.Take(Photoshop.Length).SequenceEqual(Photoshop)) return null;
            for (int i = Photoshop.Length; i + 12 <= d.Length && Encoding.ASCII.GetString(d, i, 4) == "8BIM"; )
            {
                int id = (d[i + 4] << 8) | d[i + 5];
                int name = d[i + 6] + 1; name += name & 1;
                int p = i + 6 + name;
                int size = (d[p] << 24) | (d[p + 1] << 16) | (d[p + 2] << 8) | d[p + 3];
                if (id == 0x0404) return d.Skip(p + 4).Take(size).ToArray();
                i = p + 4 + size + (size & 1);
            }
            return null;
        }

        internal static JpegMarker App13(byte[] iptc)
        {
            var ms = new MemoryStream();
            ms.Write(Photoshop, 0, Photoshop.Length);
            ms.Write(Encoding.ASCII.GetBytes("8BIM"), 0, 4);
            ms.Write(new byte[] { 0x04, 0x04, 0, 0, (byte)(iptc.Length >> 24), (byte)(iptc.Length >> 16), (byte)(iptc.Length >> 8), (byte)iptc.Length }, 0, 8);
            ms.Write(iptc, 0, iptc.Length);
            if ((iptc.Length & 1) == 1) ms.WriteByte(0);
            return new JpegMarker(JpegMarkerTypes.App13, ms.ToArray());
        }
    }
}
