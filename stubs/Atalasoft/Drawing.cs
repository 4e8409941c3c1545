// Stand-in for the imaging SDK's drawing classes (Atalasoft.Imaging.Drawing): text drawn onto the picture
// over System.Drawing. Own code.
using System.Drawing;
using System.Drawing.Text;

namespace Atalasoft.Imaging.Drawing
{
    public enum FontQuality { Default, AntiAlias, SmoothLcd, Cleartype = SmoothLcd }

    public abstract class Fill
    {
        internal abstract Brush CreateBrush();
    }

    public class SolidFill : Fill
    {
        public SolidFill(Color color) { Color = color; }
        public Color Color { get; }
        internal override Brush CreateBrush() { return new SolidBrush(Color); }
    }

    public class TextFormat
    {
        public TextFormat() { }
        public TextFormat(StringAlignment alignment, double angle, double interCharacterSpace)
        {
            Alignment = alignment; Angle = angle; InterCharacterSpace = interCharacterSpace;
        }
        public StringAlignment Alignment { get; set; }
        /// <summary>Clockwise, in degrees.</summary>
        public double Angle { get; set; }
        public double InterCharacterSpace { get; set; }
    }

    public class Canvas
    {
        readonly AtalaImage _image;
        public Canvas(AtalaImage image) { _image = image; }

        public double SmoothingLevel { get; set; }
        public FontQuality FontQuality { get; set; }

        public static SizeF CalculateTextSize(string text, Font font)
        {
            using (var bmp = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bmp))
            using (Font f = Installed(font))
                return g.MeasureString(text, f);
        }

        /// <summary>The font by its family name: libgdiplus measures and draws fonts of a PrivateFontCollection
        /// at one size, whatever size they are given.</summary>
        static Font Installed(Font font)
        {
            return new Font(font.FontFamily.Name, font.Size, font.Style, font.Unit);
        }

        /// <summary>Draws the text with its top left at the position, on the background fill (a transparent one leaves the picture).</summary>
        public void DrawText(string text, Point position, Font font, Fill fill, Fill background, TextFormat format)
        {
            using (Graphics g = Graphics.FromImage(_image.Bitmap))
            using (Brush fg = fill.CreateBrush())
            using (Brush bg = background.CreateBrush())
            using (Font f = Installed(font))
            {
                g.TextRenderingHint = FontQuality == FontQuality.Default ? TextRenderingHint.SystemDefault : TextRenderingHint.AntiAlias;
                g.TranslateTransform(position.X, position.Y);
                g.RotateTransform((float)format.Angle);
                g.FillRectangle(bg, new RectangleF(PointF.Empty, g.MeasureString(text, f)));
                g.DrawString(text, f, fg, 0, 0);
            }
        }
    }
}
