// Stand-in for the imaging SDK's decoders: the formats System.Drawing reads, and camera RAW files
// through the JPEG preview they embed.
using System;
using System.Drawing;
using System.IO;

namespace Atalasoft.Imaging.Codec
{
    public abstract class ImageDecoder
    {
        public abstract AtalaImage Read(Stream stream, ProgressEventHandler progress);
    }

    /// <summary>BMP, GIF, PNG, JPEG and TIFF, read by System.Drawing.</summary>
    internal class GdiDecoder : ImageDecoder
    {
        public override AtalaImage Read(Stream stream, ProgressEventHandler progress)
        {
            using (Image image = Image.FromStream(stream))
                return new AtalaImage(new Bitmap(image));
        }
    }

    /// <summary>Camera RAW: decodes the largest JPEG the file embeds.</summary>
    public class RawDecoder : ImageDecoder
    {
        public override AtalaImage Read(Stream stream, ProgressEventHandler progress)
        {
            MemoryStream buffer = new MemoryStream();
            stream.CopyTo(buffer);
            byte[] data = buffer.ToArray();
            int start = -1, length = 0;
            for (int i = 0; i + 2 < data.Length; i++)
            {
                if (data[i] != 0xFF || data[i + 1] != 0xD8 || data[i + 2] != 0xFF) continue;
                int end = i + 2;
                while (end + 1 < data.Length && !(data[end] == 0xFF && data[end + 1] == 0xD9)) end++;
                if (end + 1 >= data.Length) break;
                if (end + 2 - i > length) { start = i; length = end + 2 - i; }
                i = end + 1;
            }
            if (start < 0) throw new ArgumentException("Keine Bilddaten in der RAW-Datei gefunden.");
            return new GdiDecoder().Read(new MemoryStream(data, start, length), progress);
        }
    }

    public static class RegisteredDecoders
    {
        private static readonly byte[][] Signatures =
        {
            new byte[] { 0x42, 0x4D }, new byte[] { 0x47, 0x49, 0x46, 0x38 }, new byte[] { 0x89, 0x50, 0x4E, 0x47 },
            new byte[] { 0xFF, 0xD8, 0xFF }, new byte[] { 0x49, 0x49, 0x2A, 0x00 }, new byte[] { 0x4D, 0x4D, 0x00, 0x2A }
        };

        /// <summary>The decoder for the stream's content; throws when no decoder knows it.</summary>
        public static ImageDecoder GetDecoder(Stream stream)
        {
            byte[] head = new byte[4];
            int n = stream.Read(head, 0, head.Length);
            foreach (byte[] signature in Signatures)
            {
                int i = 0;
                while (i < signature.Length && i < n && head[i] == signature[i]) i++;
                if (i == signature.Length) return new GdiDecoder();
            }
            throw new ArgumentException("Unbekanntes Bildformat.");
        }
    }
}
