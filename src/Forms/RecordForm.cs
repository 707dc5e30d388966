/*
 * Shows a camera preview in a borderless window and produces either one snapshot or a short clip
 * saved as a GIF, then lets the user drag a crop box over it. A device preview is drawn into
 * picCap. A snapshot grabs the screen pixels under picCap. Recording runs a background countdown
 * whose progress ticks grab frames into recImg, which are encoded when the countdown ends. The
 * crop tracker becomes active after either capture. CutImage then uses CapType and cutRect to crop
 * captureImage or every frame.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Collections.Generic;
using System.Media;
using System.ComponentModel;

using DirectX.Capture;

using EmotionGraffiti.Controls;
using EmotionGraffiti.Function;
using EmotionGraffiti.Tools;

namespace EmotionGraffiti.Forms
{
    public partial class RecordForm : NoborderForm
    {
        public RecordForm()
        {
            InitializeComponent();

            recImg = new List<Image>();
            ChangeButtonState(RecordState.DEFAULT);
            player = new SoundPlayer(Properties.Resources.capture);

            // tracker.Active is called only after a capture, and trackerActived mirrors that,
            // gating painting and cropping.
            tracker = new RectTarcker(picCap);
            tracker.BoundChanged += new RectTarcker.BoundChangedEvent(tracker_BoundChanged);
        }

        public RecordForm(Filter videoDevice)
            : this()
        {
            Rectangle rect = new Rectangle(-43, -3, 320, 240);
            cap = new Capture(rect, videoDevice, null, false);
            cap.FrameEvent2 += new Capture.HeFrame(cap_FrameEvent2);
            cap.AllowSampleGrabber = true;

            cap.PreviewWindow = picCap;
        }

        public RecordForm(Filter videoDevice, string tempFilePath)
            : this(videoDevice)
        {
            recordFilePath = tempFilePath;
        }

        private void cap_FrameEvent2(System.Drawing.Bitmap BM)
        {
            // While recording, each device frame is copied before it is stored, so recImg owns its
            // bitmaps. Otherwise the latest frame is only referenced as captureImage.
            if (recording)
            {
                //avoid outofmemory error ,use clone method
                Bitmap bm = new Bitmap(BM);
                recImg.Add(bm);
            }
            else
                captureImage = BM;
        }
        /// <summary>
        /// Each change of the crop box lands here; cutRect feeds both the dimming overlay and
        /// CutImage.
        /// </summary>
        void tracker_BoundChanged(BoundsChangedEventArgs be)
        {
            cutRect = be.Bounds;
        }

        enum RecordState
        {
            DEFAULT,
            CAPTURE,
            RECORDING,
            OK
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        private void btnCamera_Click(object sender, EventArgs e)
        {
            ChangeButtonState(RecordState.RECORDING);
            CapType = CaptureType.RECORD;

            bgRecordWorker.RunWorkerAsync();
        }

        public Image CaptureImage
        {
            get {return captureImage;}
        }

        /// <summary>
        /// Tells CutImage whether to crop one image or every recorded frame. NONE means nothing has
        /// been captured.
        /// </summary>
        internal CaptureType CapType = CaptureType.NONE;

        string recordFilePath = string.Empty;
        bool recording;
        SoundPlayer player;
        Capture cap;
        RectTarcker tracker = null;

        bool trackerActived=false;
        Rectangle cutRect;
        private List<Image> recImg;
        Image captureImage;

        private void bgRecordWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            //播放录像动画
            recording = true;
            // 30 steps of 200 ms last about six seconds. ReportProgress sends 1..30 to
            // ProgressChanged, where the screen grab happens. A cancel returns early, but
            // RunWorkerCompleted still runs.
            for (int i = 0; i < 30; i++)
            {
                if (bgRecordWorker.CancellationPending)
                    return;
                bgRecordWorker.ReportProgress(i+1);
                Thread.Sleep(200);
            }
        }

        private void bgRecordWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            recImg.Add(Functions.CaptureScreenArea(
                RectangleToScreen(picCap.Bounds)));

            // Maps step to percent: step 15 gives 100*15/30 = 50.
            progressControl1.Value = 100 * e.ProgressPercentage / 30;

            // Step 1 gives 5-0 = 5 and step 29 gives 5-5 = 0. Step 30 gives 5-6 = -1, which is
            // skipped, so the label stays at 0.
            int second = 5 - e.ProgressPercentage / 5;
            if (second >= 0)
                progressControl1.LabelText = "剩余：" + second + "秒";
        }

        private void bgRecordWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // If CapType has been reset to NONE, nothing is encoded and the default buttons
            // return.
            if (CapType == CaptureType.NONE)
            {
                ChangeButtonState(RecordState.DEFAULT);
                return;
            }
            progressControl1.LabelText = "完成";
            cap.PreviewWindow = null;
            ChangeButtonState(RecordState.OK);
            recording = false;
            // A random .gif name is used only when the constructor was given no path.
            if (recordFilePath == string.Empty)
                recordFilePath = Functions.GetRandomFileName() + ".gif";
            // Only when encoding succeeds is the file shown, reloaded into captureImage and the
            // crop box activated.
            if (processGifControl1.StartProcess(recImg, recordFilePath,200))
            {
                picCap.ImageLocation = recordFilePath;
              
                captureImage = Functions.ReadImage(recordFilePath, false);

                // The crop starts as the whole client area, so OK without dragging keeps the full
                // frame.
                cutRect = picCap.ClientRectangle;

                tracker.Active(cutRect);
                trackerActived = true;
   
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // btnOK's DialogResult is OK, so the dialog closes whether or not a crop was made.
            if (trackerActived)
                CutImage();
        }

        private void btnCapture_Click(object sender, EventArgs e)
        {
            ChangeButtonState(RecordState.OK);
            player.Play();

            cap.PreviewWindow = null;
            // The still comes from the screen pixels under picCap, converted from form to screen
            // coordinates.
            captureImage = Functions.CaptureScreenArea(
                RectangleToScreen(picCap.Bounds));
            CapType = CaptureType.GRABSHOT;
            picCap.Image = captureImage;
            cutRect = picCap.ClientRectangle;

            tracker.Active(cutRect);
            trackerActived = true;
        }

        private void btnReRec_Click(object sender, EventArgs e)
        {
            // Every buffered frame is disposed before the list is cleared, and the preview is
            // reattached so capture can start over.
            captureImage = null;
            foreach (Image frame in recImg)
                frame.Dispose();
            recImg.Clear();
            ChangeButtonState(RecordState.DEFAULT);
            CapType = CaptureType.NONE;
            trackerActived = false;
            cap.PreviewWindow = picCap;
       
        }

        /// <summary>
        /// Every control is hidden first, so each state shows only its own pair; CAPTURE has no
        /// case and leaves all of them hidden.
        /// </summary>
        private void ChangeButtonState(RecordState rs)
        {
            btnCamera.Visible = false;
            btnCapture.Visible = false;
            progressControl1.Visible = false;
            btnStop.Visible = false;
            btnReRec.Visible = false;
            btnOK.Visible = false;

            switch (rs)
            {
                case RecordState.DEFAULT:
                    btnCamera.Visible = true;
                    btnCapture.Visible = true;
                    break;
                case RecordState.RECORDING:
                    progressControl1.Visible = true;
                    btnStop.Visible = true;
                    break;
                case RecordState.OK:
                    btnReRec.Visible = true;
                    btnOK.Visible = true;
                    break;
            }
        }

        private void RecordForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            cap.Dispose();
        }

        private void picCap_Paint(object sender, PaintEventArgs e)
        {
            if (trackerActived)
            {
                using (Region frmregion = new Region(picCap.ClientRectangle))
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(180, Color.White)))
                {
                    // Xor leaves only the area outside the crop, which is washed with translucent
                    // white (alpha 180) to mark what will be discarded.
                    frmregion.Xor(cutRect);
                    e.Graphics.FillRegion(brush, frmregion);
                }
            }
        }

        private void picCap_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (trackerActived)
            {
                CutImage();
                // Setting DialogResult on a modal form closes it, so a double-click crops and
                // returns OK in one step.
                DialogResult =DialogResult.OK;
            }
        }

        private void CutImage()
        {
            switch (CapType)
            {
                case CaptureType.GRABSHOT:
                    captureImage = CutImage(captureImage, cutRect);
                    break;
                case CaptureType.RECORD:
                    // Each frame is replaced by its crop and the original is disposed, then the
                    // GIF is re-encoded to the same path.
                    for (int i = 0; i < recImg.Count; i++)
                    {
                        Image frame = recImg[i];
                        recImg[i] = CutImage(frame, cutRect);
                        frame.Dispose();
                    }
                    if (processGifControl1.StartProcess(recImg, recordFilePath,200))
                    {
                        picCap.ImageLocation = recordFilePath;

                        captureImage = Functions.ReadImage(recordFilePath, false);
                    }
                    break;
            }
        }

        /// <summary>
        /// Copies the cutRect pixels of the source into a new bitmap of cutRect's size, leaving the
        /// source untouched. A zero width or height makes the Bitmap constructor throw.
        /// </summary>
        private Image CutImage(Image sourceImage, Rectangle cutRect)
        {
            //切割图片
            Bitmap captureImage = new Bitmap(cutRect.Width, cutRect.Height);
            using (Graphics g = Graphics.FromImage(captureImage))
            {
                g.DrawImage(sourceImage,
                    new Rectangle(0, 0, cutRect.Width, cutRect.Height),
                    cutRect,
                    GraphicsUnit.Pixel);
            }
            return captureImage;
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            // This only requests a stop. DoWork sees it at its next step, and the frames gathered
            // so far are still encoded.
            bgRecordWorker.CancelAsync();
        }
    }
}
