/*
 * Writes a .pptx at the given path with author, title and subject as package properties and one
 * slide for each entry of slideTitles, in order. Each slide holds a shape tree with an optional
 * title placeholder and a body placeholder whose text comes from that title. Every new slide part
 * is listed in the presentation's slide id list by its relationship id.
 */
using System.IO;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using A = DocumentFormat.OpenXml.Drawing;
using P = DocumentFormat.OpenXml.Presentation;

namespace Mivenia.Tests.PowerPoint
{
    /// <summary>
    /// Writes small .pptx files for the tests: document properties and slides of a title and a body text.
    /// </summary>
    public static class PresentationFiles
    {
        public static string Create(string path, string author, string title, string subject, params string[] slideTitles)
        {
            // Creates the folder before PresentationDocument.Create writes the file. A folder that
            // already exists is left as it is.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (PresentationDocument doc = PresentationDocument.Create(path, PresentationDocumentType.Presentation))
            {
                doc.PackageProperties.Creator = author;
                doc.PackageProperties.Title = title;
                doc.PackageProperties.Subject = subject;
                PresentationPart part = doc.AddPresentationPart();
                // This same SlideIdList instance is held by the Presentation, so the ids appended
                // in the loop end up in the saved part.
                var ids = new P.SlideIdList();
                part.Presentation = new P.Presentation(ids, new P.SlideSize { Cx = 9144000, Cy = 6858000 });
                // Slide ids in the format start at 256, and each slide takes the next value: three
                // titles give 256, 257 and 258.
                uint id = 256;
                foreach (string slideTitle in slideTitles)
                {
                    SlidePart slide = part.AddNewPart<SlidePart>();
                    var tree = new P.ShapeTree(new P.NonVisualGroupShapeProperties(
                        new P.NonVisualDrawingProperties { Id = 1, Name = "" }, new P.NonVisualGroupShapeDrawingProperties(),
                        new P.ApplicationNonVisualDrawingProperties()), new P.GroupShapeProperties());
                    // A null title leaves out the title shape, and the body then reads "Text of a
                    // slide".
                    if (slideTitle != null)
                        tree.Append(TextShape(2, P.PlaceholderValues.Title, slideTitle));
                    tree.Append(TextShape(3, P.PlaceholderValues.Body, "Text of " + (slideTitle ?? "a slide")));
                    slide.Slide = new P.Slide(new P.CommonSlideData(tree));
                    ids.Append(new P.SlideId { Id = id++, RelationshipId = part.GetIdOfPart(slide) });
                }
            }
            // The path is returned after the using block, so the package is already disposed and
            // written when callers open it.
            return path;
        }

        /// <summary>
        /// Builds a placeholder shape of the given type, named after the enum value, whose single
        /// paragraph holds text. The empty ShapeProperties give it no position or size of its own.
        /// </summary>
        private static P.Shape TextShape(uint id, P.PlaceholderValues type, string text)
        {
            return new P.Shape(
                new P.NonVisualShapeProperties(new P.NonVisualDrawingProperties { Id = id, Name = type.ToString() },
                    new P.NonVisualShapeDrawingProperties(),
                    new P.ApplicationNonVisualDrawingProperties(new P.PlaceholderShape { Type = type })),
                new P.ShapeProperties(),
                new P.TextBody(new A.BodyProperties(), new A.Paragraph(new A.Run(new A.Text(text)))));
        }
    }
}
