/*
 * Drives the record dialog and the screen capture from the main window and checks what lands on
 * the canvas. A camera photo must become a single image layer centred across the canvas, and a
 * short camera clip must become an animated GIF that replaces the canvas image. A whole-screen
 * capture must become a layer the size of the primary screen. Dialog steps are queued before the
 * menu click that opens the dialog.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using EmotionGraffiti.Controls;
using EmotionGraffiti.Forms;
using EmotionGraffiti.Layers;
using Xunit;

namespace EmotionGraffiti.Tests
{
    public class CaptureTests
    {
        /// <summary>
        /// Finds the named button on the form and clicks it in code.
        /// </summary>
        static void Press(Form f, string button)
        {
            Ui.Get<Button>(f, button).PerformClick();
        }

        [Fact]
        public void CameraPhotoIsCroppedAndLandsCentredAsALayer()
        {
            using (MainForm form = Ui.Start())
            {
                Canvas canvas = Ui.Canvas(form);
                // Waits 600 ms after the dialog is shown before capturing, then another 300 ms
                // before confirming.
                Ui.WhenShown("RecordForm", f => Ui.After(600, () =>
                {
                    Press(f, "btnCapture");
                    Ui.After(300, () => Press(f, "btnOK"));
                }));
                Ui.ClickItem(Ui.Get<ToolStrip>(form, "menu"), "record");

                ImageLayer photo = Assert.IsType<ImageLayer>(canvas.LayerList.Single());
                Assert.Equal(LayerType.IMAGE, photo.Type);
                // The photo must be centred across the canvas: with a canvas 400 wide and an image
                // 320 wide, the layer must start at x = 40.
                Assert.Equal((canvas.Width - photo.LayerImage.Width) / 2, photo.LayerArea.X);
                Bitmap image = (Bitmap)photo.LayerImage;
                Color centre = image.GetPixel(image.Width / 2, image.Height / 2);
                Assert.Equal(160, centre.G);
            }
        }

        [Fact]
        public void CameraClipIsRecordedAsAnAnimatedGifThatBecomesTheCanvasImage()
        {
            using (MainForm form = Ui.Start())
            {
                Canvas canvas = Ui.Canvas(form);
                Ui.WhenShown("RecordForm", f =>
                {
                    Press(f, "btnCamera");
                    // Stops once a few frames are in, and confirms once the clip is written and shown.
                    PictureBox preview = Ui.Get<PictureBox>(f, "picCap");
                    // Recording stops only once the recorded frame list holds at least three
                    // images, which the frame-count range below relies on.
                    Ui.When(() => Ui.Get<List<Image>>(f, "recImg").Count >= 3, () =>
                    {
                        Press(f, "btnStop");
                        Ui.When(() => Ui.Get<Button>(f, "btnOK").Visible && preview.Image != preview.InitialImage, () => Press(f, "btnOK"));
                    });
                });
                Ui.ClickItem(Ui.Get<ToolStrip>(form, "menu"), "record");

                Image clip = canvas.EmotionImage;
                Assert.True(ImageAnimator.CanAnimate(clip));
                int frames = clip.GetFrameCount(FrameDimension.Time);
                Assert.InRange(frames, 3, 30);
                clip.SelectActiveFrame(FrameDimension.Time, 0);
                Color first = new Bitmap(clip).GetPixel(5, 5);
                clip.SelectActiveFrame(FrameDimension.Time, frames - 1);
                // A pixel that differs between the first and last frames shows that the clip holds
                // motion rather than copies of one frame.
                Assert.NotEqual(first, new Bitmap(clip).GetPixel(5, 5));
            }
        }

        [Fact]
        public void ScreenCaptureLandsAsALayer()
        {
            using (MainForm form = Ui.Start())
            {
                // A click without dragging picks the whole screen.
                Process.Start("sh", "-c \"sleep 1; xdotool click 1\"");
                Ui.Call(form, "btnCapture_Click", form, EventArgs.Empty);
                Canvas canvas = Ui.Canvas(form);
                Ui.PumpUntil(() => canvas.LayerList.Count > 0);
                ImageLayer shot = Assert.IsType<ImageLayer>(canvas.LayerList.Single());
                Assert.Equal(Screen.PrimaryScreen.Bounds.Size, shot.LayerImage.Size);
                // The main window must be back in its normal state after the capture.
                Assert.Equal(FormWindowState.Normal, form.WindowState);
            }
        }
    }
}
