// Stand-in for the imaging SDK's image commands (Atalasoft.Imaging.ImageProcessing): resampling and rotation
// over System.Drawing. Own code.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Atalasoft.Imaging.ImageProcessing
{
    public abstract class ImageCommand
    {
        internal abstract Bitmap Apply(Bitmap source);

        internal static Bitmap Draw(int width, int height, Action<Graphics> draw)
        {
            var bmp = new Bitmap(Math.Max(1, width), Math.Max(1, height));
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                draw(g);
            }
            return bmp;
        }
    }

    /// <summary>Resamples the picture so that its longer side has the given number of pixels.</summary>
    public class ResampleCommand : ImageCommand
    {
        readonly int _size;
        readonly Size _box;
        public ResampleCommand(int size) { _size = size; }
        /// <summary>Resamples the picture to exactly the given size.</summary>
        public ResampleCommand(Size size) { _box = size; }

        public override string ToString() { return _size > 0 ? "ResampleCommand " + _size : "ResampleCommand " + _box.Width + "x" + _box.Height; }

        internal override Bitmap Apply(Bitmap src)
        {
            if (_size == 0)
            {
                var bmp = Draw(_box.Width, _box.Height, g => g.DrawImage(src, 0, 0, _box.Width, _box.Height));
                if (src.HorizontalResolution > 0) bmp.SetResolution(src.HorizontalResolution, src.VerticalResolution); // a JPEG without density reads 0 dpi
                return bmp;
            }
            double f = (double)_size / Math.Max(src.Width, src.Height);
            int w = (int)Math.Round(src.Width * f), h = (int)Math.Round(src.Height * f);
            return Draw(w, h, g => g.DrawImage(src, 0, 0, w, h));
        }
    }
}

namespace Atalasoft.Imaging.ImageProcessing.Transforms
{
    /// <summary>Rotates the picture clockwise by the angle in degrees; the corners a free angle leaves are white.</summary>
    public class RotateCommand : ImageCommand
    {
        readonly double _angle;
        public RotateCommand(double angle) { _angle = angle; }

        internal override Bitmap Apply(Bitmap src)
        {
            double a = ((_angle % 360) + 360) % 360;
            if (a == 0 || a == 90 || a == 180 || a == 270)
            {
                var bmp = new Bitmap(src);
                bmp.RotateFlip(a == 90 ? RotateFlipType.Rotate90FlipNone : a == 180 ? RotateFlipType.Rotate180FlipNone : a == 270 ? RotateFlipType.Rotate270FlipNone : RotateFlipType.RotateNoneFlipNone);
                return bmp;
            }
            double r = a * Math.PI / 180, cos = Math.Abs(Math.Cos(r)), sin = Math.Abs(Math.Sin(r));
            int w = (int)Math.Ceiling(src.Width * cos + src.Height * sin), h = (int)Math.Ceiling(src.Width * sin + src.Height * cos);
            return Draw(w, h, g =>
            {
                g.Clear(Color.White);
                g.TranslateTransform(w / 2f, h / 2f);
                g.RotateTransform((float)a);
                g.DrawImage(src, -src.Width / 2f, -src.Height / 2f, src.Width, src.Height);
            });
        }
    }
}
