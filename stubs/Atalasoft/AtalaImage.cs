// Stand-in for the imaging SDK's image class (Atalasoft.Imaging.AtalaImage) over System.Drawing. Own code.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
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
            BitmapData data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            try
            {
                var px = new int[bmp.Width * bmp.Height];
                for (int y = 0; y < bmp.Height; y++)
                    Marshal.Copy(data.Scan0 + y * data.Stride, px, y * bmp.Width, bmp.Width);
                return px;
            }
            finally { bmp.UnlockBits(data); }
        }

        public void Save(string fileName, ImageEncoder encoder, object progress)
        {
            var ms = new MemoryStream();
            encoder.Save(ms, Bitmap);
            File.WriteAllBytes(fileName, ms.ToArray());
        }

        public void Dispose() { Bitmap.Dispose(); }
    }
}
