// Stand-in for the imaging SDK's viewer control: shows an AtalaImage, fitted when AutoZoom is BestFit.
using System.Drawing;
using System.Windows.Forms;

namespace Atalasoft.Imaging.WinControls
{
    public enum AutoZoomMode
    {
        None,
        BestFit
    }

    public class Magnifier
    {
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }
        public Size Size { get; set; }
    }

    public class WorkspaceViewer : Control
    {
        private AtalaImage _image;

        public WorkspaceViewer()
        {
            Magnifier = new Magnifier();
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        public AutoZoomMode AutoZoom { get; set; }
        public bool Centered { get; set; }
        public object DisplayProfile { get; set; }
        public object OutputProfile { get; set; }
        public object Selection { get; set; }
        public Magnifier Magnifier { get; private set; }

        public AtalaImage Image
        {
            get { return _image; }
            set { _image = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_image == null) return;
            Size size = _image.Bitmap.Size;
            if (AutoZoom == AutoZoomMode.BestFit && size.Width > 0 && size.Height > 0)
            {
                float zoom = System.Math.Min((float)ClientSize.Width / size.Width, (float)ClientSize.Height / size.Height);
                size = new Size((int)(size.Width * zoom), (int)(size.Height * zoom));
            }
            Point at = Centered ? new Point((ClientSize.Width - size.Width) / 2, (ClientSize.Height - size.Height) / 2) : Point.Empty;
            e.Graphics.DrawImage(_image.Bitmap, new Rectangle(at, size));
        }
    }
}
