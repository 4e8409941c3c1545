// Stand-in for the imaging SDK's colour management (Atalasoft.Imaging.ColorManagement): ICC profiles read from
// their files, and the conversion into the colour space of the output profile. Own code.
using System;
using System.IO;
using System.Text;

namespace Atalasoft.Imaging.ColorManagement
{
    public class ColorProfile
    {
        /// <summary>Reads the profile's header; throws when the file is no ICC profile.</summary>
        public ColorProfile(string fileName)
        {
            byte[] head = new byte[40];
            using (FileStream fs = File.OpenRead(fileName))
                if (fs.Read(head, 0, head.Length) < head.Length || Encoding.ASCII.GetString(head, 36, 4) != "acsp")
                    throw new Exception("Kein ICC-Profil: " + fileName);
            FileName = fileName;
            ColorSpace = Encoding.ASCII.GetString(head, 16, 4).Trim();
        }

        public string FileName { get; }
        /// <summary>The data colour space of the profile: RGB, CMYK, GRAY.</summary>
        public string ColorSpace { get; }
    }

    public class ColorTransform
    {
        readonly ColorProfile _input, _output;

        public ColorTransform(ColorProfile input, ColorProfile output) { _input = input; _output = output; }

        /// <summary>The picture in the output profile's colour space; the pixel format must match it.</summary>
        public AtalaImage ConvertColorSpace(AtalaImage image, PixelFormat format)
        {
            string wanted = format == PixelFormat.Pixel32bppCmyk ? "CMYK" : format == PixelFormat.Pixel8bppGrayscale ? "GRAY" : "RGB";
            if (_output.ColorSpace != wanted)
                throw new Exception("Das Ausgabeprofil " + _output.FileName + " ist kein " + wanted + "-Profil");
            AtalaImage converted = image.GetChangedPixelFormat(format);
            converted.ColorProfile = _output;
            return converted;
        }
    }
}
