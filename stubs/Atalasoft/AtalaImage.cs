// Stand-in for the imaging SDK's image class: a System.Drawing bitmap.
using System.Drawing;

namespace Atalasoft.Imaging
{
    public delegate void ProgressEventHandler(object sender, System.EventArgs e);

    public class AtalaImage
    {
        internal readonly Bitmap Bitmap;

        internal AtalaImage(Bitmap bitmap)
        {
            Bitmap = bitmap;
        }
    }
}
