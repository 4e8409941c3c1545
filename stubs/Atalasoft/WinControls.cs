// Stand-in for the imaging SDK's viewer control (Atalasoft.Imaging.WinControls.WorkspaceViewer): holds the
// current picture, applies commands to it, saves it and shows it fitted into the control. Own code.
using System.Drawing;
using System.Windows.Forms;
using Atalasoft.Imaging.Codec;
using Atalasoft.Imaging.ImageProcessing;

namespace Atalasoft.Imaging.WinControls
{
    public enum AutoZoomMode { None, BestFit, FitToWidth, FitToHeight, BestFitShrinkOnly }

    public enum ScrollBarVisibility { None, Standard, Always }

    public class Magnifier
    {
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }
        public Size Size { get; set; }
    }

    public class WorkspaceViewer : Control
    {
        AtalaImage _image;

        public AutoZoomMode AutoZoom { get; set; }
        public bool Centered { get; set; }
        public object DisplayProfile { get; set; }
        public object OutputProfile { get; set; }
        public object Selection { get; set; }
        public Magnifier Magnifier { get; } = new Magnifier();
        public ScrollBarVisibility ScrollBarStyle { get; set; }
        public bool SmoothScroll { get; set; }
        public double Zoom { get; set; }
        public bool Asynchronous { get; set; }

        public AtalaImage Image
        {
            get { return _image; }
            set
            {
                lock (this) _image = value;
                if (IsHandleCreated) BeginInvoke(new MethodInvoker(Invalidate));
            }
        }

        public void Open(string fileName) { Image = new AtalaImage(fileName); }

        public void ApplyCommand(ImageCommand command) { Image = new AtalaImage(command.Apply(_image.Bitmap)); }

        public void Save(string fileName, ImageEncoder encoder) { _image.Save(fileName, encoder, null); }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            lock (this)
            {
                if (_image == null) return;
                float f = System.Math.Min((float)Width / _image.Width, (float)Height / _image.Height);
                float w = _image.Width * f, h = _image.Height * f;
                e.Graphics.DrawImage(_image.Bitmap, (Width - w) / 2, (Height - h) / 2, w, h);
            }
        }
    }
}
