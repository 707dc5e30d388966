/*
 * Writes a list of images to a GIF89a file, either synchronously or on a BackgroundWorker, while
 * the control shows progress. Both paths write the same sequence: the signature; the first frame's
 * screen descriptor with a loop block; for each frame a graphic control extension, image
 * descriptor, colour table and data; and finally the trailer byte. The async path stores its
 * arguments in fields for DoWork, reports percentages to the UI thread, and passes the completion
 * arguments on through ProcessFinished.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using EmotionGraffiti.Components;
using System.Drawing;
using System.ComponentModel;


namespace EmotionGraffiti.Controls
{
    public partial class ProcessGifControl : UserControl
    {
        public delegate void ProcessFinishedEventHandler(EventArgs e);
        public event ProcessFinishedEventHandler ProcessFinished;

        /// <summary>
        /// Arguments held for DoWork, set by StartProcessAsync before the worker starts.
        /// </summary>
        List<Image> images;
        string saveFileName = "";
        int delay;

        Color borderColor = Color.FromArgb(130, 145, 166);
        Color infoColor = Color.FromArgb(117, 158, 202);
        public ProcessGifControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Blocks the calling thread until the file is written and always returns true; exceptions
        /// from writing propagate to the caller. The progress bar jumps straight to 100.
        /// </summary>
        public bool StartProcess(List<Image> gifImages, string outputFile, int delay)
        {
            this.Visible = true;
            using (BinaryWriter binWriter = new BinaryWriter(new FileStream(outputFile, FileMode.Create, System.IO.FileAccess.ReadWrite)))
            {
                byte[] header = { (byte)'G', (byte)'I', (byte)'F', (byte)'8', (byte)'9', (byte)'a' };

                binWriter.Write(header);

                for (int i = 0; i < gifImages.Count; i++)
                {
                    GifClass gif = new GifClass();
                    using (Bitmap frame = new Bitmap(gifImages[i]))
                        gif.LoadGifPicture(frame);
                    // The screen descriptor and loop block come from the first frame only, so that
                    // frame's size and settings apply to the whole file.
                    if (i == 0)
                    {
                        binWriter.Write(gif.m_ScreenDescriptor.ToArray());
                        binWriter.Write(GifCreator.CreateLoopBlock());
                    }
                    // Integer division by 10: 150 gives 15 and 5 gives 0.
                    binWriter.Write(GifCreator.CreateGraphicControlExtensionBlock(delay / 10));
                    binWriter.Write(gif.m_ImageDescriptor.ToArray());
                    binWriter.Write(gif.m_ColorTable.ToArray());
                    binWriter.Write(gif.m_ImageData.ToArray());
                    // Repaints the control after each frame, because the UI thread is busy until
                    // the loop ends.
                    this.Refresh();
                }

                // The trailer is written after the last frame; the using block closes
                // the stream, also when a frame fails.
                binWriter.Write((byte)GIFBlockType.Trailer);
            }
            this.progressControl1.Value = 100;
            lblInfo.Text = "处理完成";
            this.Visible = false;
            return true;
        }

        /// <summary>
        /// Returns at once; the result arrives through ProgressChanged and then ProcessFinished.
        /// Calling again while the worker is still busy makes RunWorkerAsync throw.
        /// </summary>
        public void StartProcessAsync(List<Image> gifImages, string outputFile, int imageDelay)
        {
            this.Visible = true;
            images = gifImages;
            saveFileName = outputFile;
            this.delay = imageDelay;
            backgroundWorker1.RunWorkerAsync();
        }

        public Color BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; }
        }

        public Color InfoColor
        {
            get { return infoColor; }
            set
            {
                infoColor = value;
                lblInfo.ForeColor = infoColor;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Pen p = new Pen(borderColor))
            {
                // Width and height minus one keep the right and bottom edges of the border inside
                // the client area.
                e.Graphics.DrawRectangle(p, new Rectangle(0, 0, this.Width - 1, this.Height - 1));
            }

        }

        /// <summary>
        /// Runs on a worker thread and touches no controls; all UI updates go through
        /// ReportProgress.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            using (BinaryWriter binWriter = new BinaryWriter(new FileStream(saveFileName, FileMode.Create, System.IO.FileAccess.ReadWrite)))
            {
                byte[] header = { (byte)'G', (byte)'I', (byte)'F', (byte)'8', (byte)'9', (byte)'a' };

                binWriter.Write(header);

                for (int i = 0; i < images.Count; i++)
                {
                    GifClass gif = new GifClass();
                    using (Bitmap frame = new Bitmap(images[i]))
                        gif.LoadGifPicture(frame);
                    if (i == 0)
                    {
                        binWriter.Write(gif.m_ScreenDescriptor.ToArray());
                        binWriter.Write(GifCreator.CreateLoopBlock());
                    }
                    binWriter.Write(GifCreator.CreateGraphicControlExtensionBlock(delay / 10));
                    binWriter.Write(gif.m_ImageDescriptor.ToArray());
                    binWriter.Write(gif.m_ColorTable.ToArray());
                    binWriter.Write(gif.m_ImageData.ToArray());
                    // Reports progress before each frame is counted as done: 4 frames report 0,
                    // 25, 50 and 75, and 100 follows after the trailer.
                    this.backgroundWorker1.ReportProgress(i * 100 / images.Count);
                }

                binWriter.Write((byte)GIFBlockType.Trailer);
            }
            this.backgroundWorker1.ReportProgress(100);
        }

        /// <summary>
        /// Raised on the UI thread, so the progress bar and label can be updated here.
        /// </summary>
        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressControl1.Value = e.ProgressPercentage;
            lblInfo.Text = "已完成 " + progressControl1.Value.ToString() + "%";
            this.Refresh();
        }

        /// <summary>
        /// The completion args are passed on, so a handler finds a failed write in their Error.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.Visible = false;
            if (ProcessFinished != null)
            {
                ProcessFinished(e);
            }
        }
    }
}
