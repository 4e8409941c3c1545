// Stand-in for the PowerPoint automation host as far as the PowerPoint importer calls it: it opens a
// presentation (.pptx) with DocumentFormat.OpenXml, counts its slides, gives each slide's title and exports
// a slide as a plain JPEG of the asked size, with the slide's texts drawn where the slide places them.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using Microsoft.Office.Core;
using A = DocumentFormat.OpenXml.Drawing;
using P = DocumentFormat.OpenXml.Presentation;

namespace PowerPoint
{
    public interface _Application
    {
        Presentations Presentations { get; }
    }

    public class Application : _Application
    {
        private readonly Presentations _presentations = new Presentations();

        public Presentations Presentations
        {
            get { return _presentations; }
        }
    }

    public class Presentations
    {
        /// <summary>
        /// Opens the file for reading; nothing is ever saved, so ReadOnly, Untitled and WithWindow change nothing.
        /// </summary>
        public Presentation Open(string FileName, MsoTriState ReadOnly, MsoTriState Untitled, MsoTriState WithWindow)
        {
            return new Presentation(PresentationDocument.Open(FileName, false));
        }
    }

    public class Presentation
    {
        private readonly PresentationDocument _document;
        private readonly Slides _slides;

        internal Presentation(PresentationDocument document)
        {
            _document = document;
            PresentationPart part = document.PresentationPart;
            P.SlideSize size = part.Presentation.SlideSize;
            // Without a size the slides have PowerPoint's default of 10 x 7.5 inches.
            long width = size != null ? size.Cx.Value : 9144000L;
            long height = size != null ? size.Cy.Value : 6858000L;
            var slides = new List<Slide>();
            if (part.Presentation.SlideIdList != null)
            {
                foreach (P.SlideId id in part.Presentation.SlideIdList.Elements<P.SlideId>())
                    slides.Add(new Slide((SlidePart) part.GetPartById(id.RelationshipId), width, height));
            }
            _slides = new Slides(slides);
        }

        public Slides Slides
        {
            get { return _slides; }
        }

        public void Close()
        {
            _document.Dispose();
        }
    }

    public class Slides
    {
        private readonly List<Slide> _slides;

        internal Slides(List<Slide> slides)
        {
            _slides = slides;
        }

        public int Count
        {
            get { return _slides.Count; }
        }

        /// <summary>
        /// Slides are counted from 1.
        /// </summary>
        public Slide this[int index]
        {
            get { return _slides[index - 1]; }
        }
    }

    public class Slide
    {
        private readonly long _width;
        private readonly long _height;
        private readonly Shapes _shapes;

        internal Slide(SlidePart part, long width, long height)
        {
            _width = width;
            _height = height;
            var shapes = new List<Shape>();
            P.ShapeTree tree = part.Slide.CommonSlideData.ShapeTree;
            foreach (P.Shape shape in tree.Descendants<P.Shape>())
                shapes.Add(new Shape(shape));
            _shapes = new Shapes(shapes);
        }

        public Shapes Shapes
        {
            get { return _shapes; }
        }

        /// <summary>
        /// Draws the slide's texts on a white picture of ScaleWidth x ScaleHeight pixels and saves it;
        /// FilterName "JPG" is the only format the importer asks for.
        /// </summary>
        public void Export(string FileName, string FilterName, int ScaleWidth, int ScaleHeight)
        {
            if (!string.Equals(FilterName, "JPG", StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("Filter not supported: " + FilterName);
            float scaleX = ScaleWidth / (float) _width;
            float scaleY = ScaleHeight / (float) _height;
            // A point is 12700 EMU.
            float pixelsPerPoint = scaleY * 12700f;
            using (var bitmap = new Bitmap(ScaleWidth, ScaleHeight))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.White);
                // Shapes without a position of their own (placeholders placed by the layout) are stacked:
                // the title on top, the others below it.
                float nextTop = ScaleHeight * 0.25f;
                foreach (Shape shape in _shapes.All)
                {
                    string text = shape.TextFrame.TextRange.Text;
                    if (text.Length == 0)
                        continue;
                    RectangleF box;
                    A.Transform2D transform = shape.Element.ShapeProperties != null ? shape.Element.ShapeProperties.Transform2D : null;
                    if (transform != null && transform.Offset != null && transform.Extents != null)
                        box = new RectangleF(transform.Offset.X * scaleX, transform.Offset.Y * scaleY,
                            transform.Extents.Cx * scaleX, transform.Extents.Cy * scaleY);
                    else if (shape.IsTitle)
                        box = new RectangleF(ScaleWidth * 0.05f, ScaleHeight * 0.05f, ScaleWidth * 0.9f, ScaleHeight * 0.18f);
                    else
                    {
                        box = new RectangleF(ScaleWidth * 0.05f, nextTop, ScaleWidth * 0.9f, ScaleHeight - nextTop);
                        nextTop += ScaleHeight * 0.2f;
                    }
                    float points = shape.FontSize ?? (shape.IsTitle ? 40f : 20f);
                    using (var font = new Font(FontFamily.GenericSansSerif, points * pixelsPerPoint,
                        shape.IsTitle ? FontStyle.Bold : FontStyle.Regular, GraphicsUnit.Pixel))
                    {
                        graphics.DrawString(text, font, Brushes.Black, box);
                    }
                }
                bitmap.Save(FileName, ImageFormat.Jpeg);
            }
        }
    }

    public class Shapes
    {
        internal readonly List<Shape> All;

        internal Shapes(List<Shape> shapes)
        {
            All = shapes;
        }

        public MsoTriState HasTitle
        {
            get { return All.Any(s => s.IsTitle) ? MsoTriState.msoTrue : MsoTriState.msoFalse; }
        }

        public Shape Title
        {
            get
            {
                Shape title = All.FirstOrDefault(s => s.IsTitle);
                if (title == null)
                    throw new InvalidOperationException("The slide has no title.");
                return title;
            }
        }
    }

    public class Shape
    {
        internal readonly P.Shape Element;

        internal Shape(P.Shape element)
        {
            Element = element;
        }

        internal bool IsTitle
        {
            get
            {
                P.PlaceholderShape placeholder = Element.Descendants<P.PlaceholderShape>().FirstOrDefault();
                return placeholder != null && placeholder.Type != null &&
                       (placeholder.Type.Value == P.PlaceholderValues.Title || placeholder.Type.Value == P.PlaceholderValues.CenteredTitle);
            }
        }

        /// <summary>
        /// The size of the first run that gives one, in points.
        /// </summary>
        internal float? FontSize
        {
            get
            {
                A.RunProperties run = Element.Descendants<A.RunProperties>().FirstOrDefault(r => r.FontSize != null);
                return run != null ? run.FontSize.Value / 100f : (float?) null;
            }
        }

        public TextFrame TextFrame
        {
            get { return new TextFrame(Element); }
        }
    }

    public class TextFrame
    {
        private readonly P.Shape _element;

        internal TextFrame(P.Shape element)
        {
            _element = element;
        }

        public TextRange TextRange
        {
            get { return new TextRange(_element); }
        }
    }

    public class TextRange
    {
        private readonly P.Shape _element;

        internal TextRange(P.Shape element)
        {
            _element = element;
        }

        /// <summary>
        /// The paragraphs of the shape, separated by a carriage return as in PowerPoint.
        /// </summary>
        public string Text
        {
            get
            {
                if (_element.TextBody == null)
                    return "";
                return string.Join("\r", _element.TextBody.Elements<A.Paragraph>()
                    .Select(p => string.Concat(p.Descendants<A.Text>().Select(t => t.Text))));
            }
        }
    }
}
