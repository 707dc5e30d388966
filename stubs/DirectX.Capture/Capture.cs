// Stand-in for DirectX.Capture, the DirectShow video capture library the program uses on
// Windows. There is no camera here: the stand-in offers one video device whose live picture
// is generated (a moving ball over a shifting colour) and painted into the preview window.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DirectX.Capture
{
    /// <summary>A capture device.</summary>
    public class Filter
    {
        public Filter(string name) { Name = name; }

        public string Name { get; private set; }
    }

    /// <summary>The capture devices of this machine: one generated camera.</summary>
    public class Filters
    {
        public Filters()
        {
            VideoInputDevices = new List<Filter> { new Filter("Generated camera") };
        }

        public List<Filter> VideoInputDevices { get; private set; }
    }

    /// <summary>Shows the live picture of a video device in a control.</summary>
    public class Capture : IDisposable
    {
        public delegate void HeFrame(Bitmap BM);

        /// <summary>Raised for a grabbed frame; this stand-in grabs none.</summary>
        public event HeFrame FrameEvent2;

        private readonly Rectangle previewArea;
        private readonly Timer timer = new Timer();
        private Control previewWindow;
        private int frame;

        public Capture(Rectangle previewArea, Filter videoDevice, Filter audioDevice, bool audioPreview)
        {
            this.previewArea = previewArea;
            timer.Interval = 66;
            timer.Tick += delegate
            {
                frame++;
                if (previewWindow != null) previewWindow.Invalidate();
            };
        }

        public bool AllowSampleGrabber { get; set; }

        /// <summary>Set: live video is painted into the control. Null: the video stops.</summary>
        public Control PreviewWindow
        {
            get { return previewWindow; }
            set
            {
                if (previewWindow != null)
                {
                    previewWindow.Paint -= OnPreviewPaint;
                    previewWindow.Invalidate();
                }
                previewWindow = value;
                if (previewWindow != null)
                {
                    previewWindow.Paint += OnPreviewPaint;
                    timer.Start();
                }
                else
                {
                    timer.Stop();
                }
            }
        }

        private void OnPreviewPaint(object sender, PaintEventArgs e)
        {
            Rectangle r = previewArea;
            int hue = (frame * 4) % 256;
            using (SolidBrush back = new SolidBrush(Color.FromArgb(hue, 160, 255 - hue)))
            using (SolidBrush ball = new SolidBrush(Color.OrangeRed))
            {
                e.Graphics.FillRectangle(back, r);
                double t = frame / 10.0;
                int x = r.X + r.Width / 2 + (int)(Math.Cos(t) * r.Width / 4) - 25;
                int y = r.Y + r.Height / 2 + (int)(Math.Sin(t) * r.Height / 4) - 25;
                e.Graphics.FillEllipse(ball, x, y, 50, 50);
            }
        }

        public void Dispose()
        {
            PreviewWindow = null;
            timer.Dispose();
        }
    }
}
