// Stand-in for the imaging SDK's image class (Atalasoft.Imaging.AtalaImage) over System.Drawing. Own code.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using Atalasoft.Imaging.ColorManagement;
using System.IO;
using System.Runtime.InteropServices;
using Atalasoft.Imaging.Codec;

namespace Atalasoft.Imaging
{
    public class AtalaImage : IDisposable
    {
        public AtalaImage(string fileName)
        {
            RegisteredDecoders.Find(fileName, out ImageDecoder decoder);
            Bitmap = decoder.Decode(fileName);
        }

        internal AtalaImage(Bitmap bitmap) { Bitmap = bitmap; }

        internal AtalaImage(Bitmap bitmap, PixelFormat format) { Bitmap = bitmap; PixelFormat = format; }

        /// <summary>The pixel format the picture was converted to; Pixel32bppCmyk pictures keep their RGB
        /// pixels here (System.Drawing holds no CMYK).</summary>
        public PixelFormat PixelFormat { get; } = PixelFormat.Pixel24bppBgr;

        public ColorProfile ColorProfile { get; set; }

        public Dpi Resolution
        {
            // Fractional resolutions are truncated to whole numbers here. The setter ignores
            // Units, so a dots-per-centimetre value is stored as dots per inch, whereas the SDK
            // keeps the unit.
            get { return new Dpi((int)Bitmap.HorizontalResolution, (int)Bitmap.VerticalResolution, ResolutionUnit.DotsPerInch); }
            set { Bitmap.SetResolution((float)value.X, (float)value.Y); }
        }

        /// <summary>A copy in the pixel format: 24 bit colour, 8 bit grey (palette of greys) or CMYK.</summary>
        public AtalaImage GetChangedPixelFormat(PixelFormat format)
        {
            // This always makes 24-bit RGB pixels, and grey and CMYK requests differ only in the
            // PixelFormat reported. The SDK returns pixels in the requested format.
            var bmp = new Bitmap(Width, Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            if (Bitmap.HorizontalResolution > 0) bmp.SetResolution(Bitmap.HorizontalResolution, Bitmap.VerticalResolution); // a JPEG without density reads 0 dpi
            using (Graphics g = Graphics.FromImage(bmp))
            {
                if (format == PixelFormat.Pixel8bppGrayscale)
                {
                    var grey = new ColorMatrix(new[] { new[] { .299f, .299f, .299f, 0, 0 }, new[] { .587f, .587f, .587f, 0, 0 },
                        new[] { .114f, .114f, .114f, 0, 0 }, new[] { 0f, 0, 0, 1, 0 }, new[] { 0f, 0, 0, 0, 1 } });
                    var attributes = new ImageAttributes();
                    attributes.SetColorMatrix(grey);
                    g.DrawImage(Bitmap, new Rectangle(0, 0, Width, Height), 0, 0, Width, Height, GraphicsUnit.Pixel, attributes);
                }
                else
                    g.DrawImage(Bitmap, new Rectangle(0, 0, Width, Height));
            }
            return new AtalaImage(bmp, format);
        }

        internal Bitmap Bitmap { get; }
        public int Width { get { return Bitmap.Width; } }
        public int Height { get { return Bitmap.Height; } }

        /// <summary>Number of different colours in the picture.</summary>
        public long CountColors()
        {
            var colors = new HashSet<int>();
            foreach (int argb in Pixels(Bitmap))
                colors.Add(argb & 0xFFFFFF);
            return colors.Count;
        }

        internal static int[] Pixels(Bitmap bmp)
        {
            BitmapData data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            try
            {
                var px = new int[bmp.Width * bmp.Height];
                for (int y = 0; y < bmp.Height; y++)
                    Marshal.Copy(data.Scan0 + y * data.Stride, px, y * bmp.Width, bmp.Width);
                return px;
            }
            finally { bmp.UnlockBits(data); }
        }

        /// <summary>
        /// The progress argument is ignored in this stub, while the SDK reports progress through
        /// it.
        /// </summary>
        public void Save(string fileName, ImageEncoder encoder, object progress)
        {
            var ms = new MemoryStream();
            encoder.Save(ms, Bitmap);
            File.WriteAllBytes(fileName, ms.ToArray());
        }

        public void Dispose() { Bitmap.Dispose(); }
    }

    public enum PixelFormat { Pixel24bppBgr, Pixel8bppGrayscale, Pixel32bppCmyk }

    public enum ResolutionUnit { DotsPerInch, DotsPerCentimeter }

    public struct Dpi
    {
        public Dpi(double x, double y, ResolutionUnit units) { X = x; Y = y; Units = units; }
        public double X { get; }
        public double Y { get; }
        public ResolutionUnit Units { get; }
    }
}
