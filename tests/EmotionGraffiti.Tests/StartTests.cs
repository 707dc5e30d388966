/*
 * Starts the main window as a user would and checks what it shows: the starting tool, an image
 * given on the command line, the rotating notice line, and the window's drag, minimise and exit
 * behaviour. The last test moves the real pointer through an external process and pumps messages
 * with Ui.PumpUntil until the window reacts.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using EmotionGraffiti.Controls;
using EmotionGraffiti.Forms;
using EmotionGraffiti.Function;
using EmotionGraffiti.Layers;
using EmotionGraffiti.Tools;
using Xunit;

namespace EmotionGraffiti.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowOpensWithTheBubbleToolActive()
        {
            using (MainForm form = Ui.Start())
            {
                // The bubble tool and its button start selected, the window has no border, and
                // save stays off while there is nothing to save.
                Assert.IsType<BubbleTool>(Ui.Get<Tool>(form, "currentTool"));
                Assert.True(Ui.Get<ToolStripButton>(form, "tsBtnBubble").Checked);
                Assert.Equal(FormBorderStyle.None, form.FormBorderStyle);
                Assert.False(Ui.Get<ToolStripButton>(form, "tsBtnSave").Enabled);
            }
        }

        [Fact]
        public void ImageGivenOnTheCommandLineAnimatesInTheCanvas()
        {
            // A three-frame GIF given at start becomes the single EMOTION layer and keeps
            // animating.
            string gif = Ui.Picture(".gif", 60, 40, Color.Red, Color.Blue, Color.Lime);
            using (MainForm form = Ui.Start(gif))
            {
                Canvas canvas = Ui.Canvas(form);
                Assert.True(ImageAnimator.CanAnimate(canvas.EmotionImage));
                Assert.Equal(LayerType.EMOTION, Assert.Single(canvas.LayerList).Type);
                Assert.True(Ui.Get<ToolStripButton>(form, "tsBtnSave").Enabled);
            }
        }

        [Fact]
        public void NoticeLineRotatesPausesOnHoverAndTakesTheDownloadedNotices()
        {
            using (MainForm form = Ui.Start())
            {
                LinkLabel notice = Ui.Get<LinkLabel>(form, "lkLblad");
                Timer timer = Ui.Get<Timer>(form, "tmrAd");
                // Two ticks must show different notices, so the built-in list rotates.
                Ui.Call(form, "tmrAd_Tick", form, EventArgs.Empty);
                string first = notice.Text;
                Ui.Call(form, "tmrAd_Tick", form, EventArgs.Empty);
                Assert.NotEqual(first, notice.Text);

                // Hovering the notice stops the timer, and leaving restarts it.
                Ui.Call(notice, "OnMouseEnter", EventArgs.Empty);
                Assert.False(timer.Enabled);
                Ui.Call(notice, "OnMouseLeave", EventArgs.Empty);
                Assert.True(timer.Enabled);

                // Notices are title|url pairs separated by commas, written in the system default
                // code page.
                File.WriteAllText(Functions.ggPath, "新公告|http://127.0.0.1/a,另一条|http://127.0.0.1/b", System.Text.Encoding.Default);
                try
                {
                    // The completed handler loads the written file, and the next tick starts at
                    // its first entry and keeps that entry's URL.
                    Ui.Call(form, "backgroundWorker1_RunWorkerCompleted", form, null);
                    Ui.Call(form, "tmrAd_Tick", form, EventArgs.Empty);
                    Assert.Equal("新公告", notice.Text);
                    Assert.Equal("http://127.0.0.1/a", Ui.Get<string>(form, "strURL"));
                }
                finally
                {
                    File.Delete(Functions.ggPath);
                }
            }
        }

        [Fact]
        public void WindowIsDraggedByItsBackgroundMinimisesAndCleansTempFilesOnClose()
        {
            MainForm form = Ui.Start();
            Point start = form.Location;
            // The grip is a client point 150 pixels in and 12 down on the window's background; the
            // pointer is pressed there, moved by (40, 30) and released.
            Point grip = form.PointToScreen(new Point(150, 12));
            Process.Start("xdotool", string.Format("mousemove {0} {1} mousedown 1 sleep 0.3 mousemove {2} {3} sleep 0.3 mouseup 1",
                grip.X, grip.Y, grip.X + 40, grip.Y + 30));
            Point moved = new Point(start.X + 40, start.Y + 30);
            Ui.PumpUntil(() => form.Location == moved);
            Assert.Equal(moved, form.Location);

            Ui.Call(form, "btnMin_Click", form, EventArgs.Empty);
            Ui.PumpUntil(() => form.WindowState == FormWindowState.Minimized);
            Assert.Equal(FormWindowState.Minimized, form.WindowState);

            string kept = Functions.GetRandomFileName() + ".jpg";
            string stale = Functions.GetRandomFileName() + "x.jpg";
            File.WriteAllText(kept, "");
            File.WriteAllText(stale, "");
            // Marks kept as the temp file in use.
            typeof(MainForm).GetField("tempFilePath", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(form, kept);
            // Exiting disposes the form and deletes stale, another file in the same folder, while
            // keeping the one in use; that folder is temp beside the program.
            Ui.Call(form, "btnExit_Click", form, EventArgs.Empty);
            Assert.True(form.IsDisposed);
            Assert.True(File.Exists(kept));
            Assert.False(File.Exists(stale));
            Assert.Equal(Path.Combine(Application.StartupPath, "temp"), Path.GetDirectoryName(kept));
        }
    }
}
