// Stand-in for the imaging SDK's TIFF file class (Atalasoft.Imaging.Codec.Tiff): reads the first page with its
// tags, writes it again (uncompressed RGB) with its tags, EXIF directory and IPTC tag. Own code.
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Atalasoft.Imaging.Metadata;

namespace Atalasoft.Imaging.Codec.Tiff
{
    public class TiffDirectory
    {
        internal Bitmap Bitmap;
        public TiffTagCollection Tags { get; } = new TiffTagCollection();
        public ExifCollection ExifTags { get; set; }
    }

    public class TiffFile
    {
        /// <summary>Tags describing the picture data, written anew from the picture.</summary>
        static readonly int[] Layout = { 254, 255, 256, 257, 258, 259, 262, 273, 277, 278, 279, 284, 317, 320, 322, 323, 324, 325, 330, 338, 339, 347, 513, 514, 530, 531, 532 };

        public List<TiffDirectory> Images { get; } = new List<TiffDirectory>();

        public void Read(Stream stream)
        {
            var ms = new MemoryStream();
            stream.CopyTo(ms);
            byte[] b = ms.ToArray();
            var dir = new TiffDirectory { ExifTags = ExifCollection.FromTiff(b, 0) };
            foreach (TiffTag t in TiffIO.ReadIfd0(b, 0, out _).Where(t => !Layout.Contains(t.ID) && !TiffIO.Pointers.Contains(t.ID)))
                dir.Tags.Add(t);
            using (var img = Image.FromStream(new MemoryStream(b)))
                dir.Bitmap = new Bitmap(img);
            Images.Add(dir);
        }

        public void Save(Stream stream)
        {
            // Only the first directory is written and any further entries in Images are left out,
            // whereas the SDK's TiffFile writes each directory it holds.
            TiffDirectory dir = Images[0];
            Bitmap bmp = dir.Bitmap;
            int[] px = AtalaImage.Pixels(bmp);
            byte[] strip = px.SelectMany(p => new[] { (byte)(p >> 16), (byte)(p >> 8), (byte)p }).ToArray();
            var ifd0 = new List<TiffTag>
            {
                new TiffTag(256, (uint)bmp.Width, TiffTagDataType.Long), new TiffTag(257, (uint)bmp.Height, TiffTagDataType.Long),
                new TiffTag(258, new ushort[] { 8, 8, 8 }, TiffTagDataType.Short), new TiffTag(259, (ushort)1, TiffTagDataType.Short),
                new TiffTag(262, (ushort)2, TiffTagDataType.Short), new TiffTag(273, 0u, TiffTagDataType.Long),
                new TiffTag(277, (ushort)3, TiffTagDataType.Short), new TiffTag(278, (uint)bmp.Height, TiffTagDataType.Long),
                new TiffTag(279, (uint)strip.Length, TiffTagDataType.Long), new TiffTag(284, (ushort)1, TiffTagDataType.Short)
            };
            ifd0.AddRange(dir.Tags.Items.Where(t => !Layout.Contains(t.ID)));
            var exif = new List<TiffTag>();
            foreach (ExifTag t in dir.ExifTags ?? new ExifCollection())
                if (t.Ifd == ExifTagIfd.ExifSpec) exif.Add(t);
                else if (!Layout.Contains(t.ID) && ifd0.All(x => x.ID != t.ID)) ifd0.Add(t);
            byte[] b = TiffIO.Write(ifd0, exif, strip);
            stream.Write(b, 0, b.Length);
        }
    }
}
