/*
 * Checks the program's non-visual rules one at a time: the geometry helpers in Functions, reading
 * image files into memory, temp file names, the notice download, the action history with its
 * events, the modal dialog, the GIF writer and the colour quantizer. Most tests call a single
 * static method and compare exact numbers worked out from the inputs. The download test runs its
 * own listener thread, which is closed in finally so its GetContext loop ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using EmotionGraffiti.Actions;
using EmotionGraffiti.Components;
using EmotionGraffiti.Controls;
using EmotionGraffiti.Forms;
using EmotionGraffiti.Function;
using EmotionGraffiti.Layers;
using Xunit;

namespace EmotionGraffiti.Tests
{
    public class RuleTests
    {
        [Fact]
        public void GeometryHelpersNormaliseDragsAndFitImages()
        {
            ArrayList trace = new ArrayList { new Point(10, 5), new Point(30, 40), new Point(3, 8) };
            // With false only the first and last points count, and both end pixels are included: x
            // 3 to 10 is 8 wide and y 5 to 8 is 4 high.
            Assert.Equal(new Rectangle(3, 5, 8, 4), Functions.GetArea(trace, false));
            // With true every point counts: x 3 to 30 gives 28 and y 5 to 40 gives 36.
            Assert.Equal(new Rectangle(3, 5, 28, 36), Functions.GetArea(trace, true));
            Assert.Equal(Rectangle.Empty, Functions.GetArea(new ArrayList { new Point(1, 1) }, true));
            // GetRectangleByPoint takes plain differences, so the same two corners give 7 by 3,
            // one less each way.
            Assert.Equal(new Rectangle(3, 5, 7, 3), Functions.GetRectangleByPoint(new Point(10, 5), new Point(3, 8)));

            Image wide = new Bitmap(200, 100);
            // Scales to fit, then aligns: 200 by 100 in a 100 square halves to 100 by 50 and sits
            // at the bottom, so y is 50.
            Assert.Equal(new Rectangle(0, 50, 100, 50), Functions.CalcImageArea(wide, new Rectangle(0, 0, 100, 100), ContentAlignment.BottomCenter));
            // A smaller image is not enlarged, only centred: (100-50)/2 = 25 and (100-30)/2 = 35.
            Assert.Equal(new Rectangle(25, 35, 50, 30), Functions.CalcImageArea(new Bitmap(50, 30), new Rectangle(0, 0, 100, 100), ContentAlignment.MiddleCenter));
            // 150 by 120 in 200 by 100 is limited by height: a scale of 100/120 gives 125 by 100.
            Assert.Equal(new Rectangle(0, 0, 125, 100), Functions.CalcImageArea(new Bitmap(150, 120), new Rectangle(0, 0, 200, 100), ContentAlignment.TopLeft));

            List<Layer> layers = new List<Layer>
            {
                new ImageLayer { LayerArea = new Rectangle(10, 10, 20, 20) },
                new ImageLayer { LayerArea = new Rectangle(-5, 25, 300, 10) },
            };
            // The union of the areas spans x -5 to 295 and y 10 to 35; clipping to the bound cuts
            // x to 0 through 234.
            Assert.Equal(new Rectangle(0, 10, 234, 25), Functions.CalcArea(layers, new Rectangle(0, 0, 234, 234)));

            // With radius 10 the corner pixel (1, 1) falls outside the rounded path, while (50, 1)
            // on the straight top edge is inside.
            using (GraphicsPath round = Functions.RoundRectangle(new Rectangle(0, 0, 100, 60), 10))
            {
                Assert.False(round.IsVisible(1, 1));
                Assert.True(round.IsVisible(50, 1));
            }
            using (GraphicsPath capsule = Functions.RoundRectangle(new Rectangle(0, 0, 40, 20), 10))
                Assert.False(capsule.IsVisible(2, 10) && capsule.IsVisible(1, 1));
        }

        [Fact]
        public void ImageStreamIsReadIntoMemoryAndAMissingFileGivesNull()
        {
            string png = Ui.Picture(".png", 20, 10, Color.Red);
            // Passing true removes the file once it is read, yet the stream still holds the 20 by
            // 10 picture; reading the now missing file gives null.
            MemoryStream stream = Functions.ReadImageStream(png, true);
            Assert.False(File.Exists(png));
            Assert.Equal(new Size(20, 10), Image.FromStream(stream).Size);
            Assert.Null(Functions.ReadImageStream(png, false));
        }

        [Fact]
        public void TempFileNamesAskedForTogetherDiffer()
        {
            // Apply, preview and the emoticon box write two temp files one right after the other.
            Assert.NotEqual(Functions.GetRandomFileName(), Functions.GetRandomFileName());
        }

        [Fact]
        public void ChatRichEditFormatGivesItsFilePath()
        {
            // The FilePath attribute's value comes back as written, spaces included; without that
            // attribute the result is an empty string.
            Assert.Equal(@"C:\face\a b.gif", Functions.GetFPathFormQQFmt("<EditElement type=\"1\" FilePath=\"C:\\face\\a b.gif\" shortcut=\"\">"));
            Assert.Equal("", Functions.GetFPathFormQQFmt("<EditElement type=\"1\" shortcut=\"\">"));
        }

        [Fact]
        public void NoticeIsDownloadedFromAServerAndAFailureReturnsFalse()
        {
            HttpListener listener = new HttpListener();
            // Listens on loopback at a random port from 20000 to 39999.
            string prefix = "http://127.0.0.1:" + new Random().Next(20000, 40000) + "/";
            listener.Prefixes.Add(prefix);
            listener.Start();
            byte[] notice = System.Text.Encoding.Default.GetBytes("公告|http://127.0.0.1/," + new string('x', 1500));
            Thread server = new Thread(() =>
            {
                try
                {
                    // Serves until listener.Close makes GetContext throw HttpListenerException,
                    // which ends the thread.
                    while (true)
                    {
                        HttpListenerContext c = listener.GetContext();
                        // Only /TuYaGG.txt has content; any other path gets 404.
                        if (c.Request.Url.AbsolutePath == "/TuYaGG.txt")
                            c.Response.OutputStream.Write(notice, 0, notice.Length);
                        else
                            c.Response.StatusCode = 404;
                        c.Response.Close();
                    }
                }
                catch (HttpListenerException) { }
            });
            server.Start();
            try
            {
                // A success writes the body byte for byte to ggPath, while the 404 path returns
                // false.
                Assert.True(Functions.DownLoadFile(prefix + "TuYaGG.txt"));
                Assert.Equal(notice, File.ReadAllBytes(Functions.ggPath));
                File.Delete(Functions.ggPath);
                Assert.False(Functions.DownLoadFile(prefix + "missing.txt"));
            }
            finally
            {
                // Closing the listener stops the server thread, and the notice file is removed
                // even when an assertion fails.
                listener.Close();
                File.Delete(Functions.ggPath);
            }
        }

        [Fact]
        public void HistoryUndoesRedoesAndForgetsRedoAfterANewAction()
        {
            List<Layer> list = new List<Layer>();
            ActionHistory history = new ActionHistory();
            List<string> events = new List<string>();
            history.HistoryChanged += e => events.Add("changed " + e.CanUndo + " " + e.CanRedo);
            history.HistoryUndoRedo += e => events.Add(e.ActionType + " " + e.CanUndo + " " + e.CanRedo);

            Layer a = new ImageLayer(), b = new ImageLayer();
            list.Add(a);
            history.InsertAction(new InsertAction(list, a));
            list.Add(b);
            history.InsertAction(new InsertAction(list, b));
            // A third Undo with nothing left changes nothing and, as the event list shows, raises
            // no event.
            history.Undo();
            history.Undo();
            history.Undo();
            Assert.Empty(list);
            history.Redo();
            Assert.Equal(new[] { a }, list);
            // A new action after an undo drops the pending redo, so the next Redo does nothing and
            // raises nothing.
            history.InsertAction(new MoveAction(a, new Point(0, 0), new Point(5, 6)));
            history.Redo();
            Assert.Equal(new[] { a }, list);
            // Inserts raise HistoryChanged, while undo and redo raise HistoryUndoRedo; each
            // carries the undo and redo state after the step.
            Assert.Equal(new[] { "changed True False", "changed True False", "UNDO True True", "UNDO False True", "REDO True True", "changed True False" }, events);
            history.Clear();
            Assert.Equal("changed False False", events.Last());
        }

        [Fact]
        public void MoveActionMovesTheLayerAndBack()
        {
            ImageLayer layer = new ImageLayer { LayerArea = new Rectangle(1, 2, 30, 40) };
            // Execute moves the origin to the second point and UnExecute back to the first; the
            // size is untouched.
            MoveAction move = new MoveAction(layer, new Point(1, 2), new Point(9, 8));
            move.Execute();
            Assert.Equal(new Rectangle(9, 8, 30, 40), layer.LayerArea);
            move.UnExecute();
            Assert.Equal(new Rectangle(1, 2, 30, 40), layer.LayerArea);
            Assert.Equal(ActionType.MOVE, move.Type);
        }

        [Fact]
        public void DialogAsksInformsAndShowsATimedTip()
        {
            using (Form owner = Ui.Start())
            {
                // The callback runs on the next form named Dialog and answers it while Show is
                // blocking.
                Ui.WhenShown("Dialog", f =>
                {
                    Assert.True(Ui.Get<Button>(f, "btnCancel").Visible);
                    Ui.Get<Button>(f, "btnCancel").PerformClick();
                });
                // A QUERY dialog shows Cancel, and pressing it becomes the result.
                Assert.Equal(DialogResult.Cancel, Dialog.Show("表情未保存，是否保存？", DialogType.QUERY, owner));

                Ui.WhenShown("Dialog", f =>
                {
                    Assert.False(Ui.Get<Button>(f, "btnCancel").Visible);
                    Ui.Get<Button>(f, "btnOK").PerformClick();
                });
                // INFORMATION hides Cancel and leaves only OK.
                Assert.Equal(DialogResult.OK, Dialog.Show("未找到视频设备，请检查连接是否正常！", DialogType.INFORMATION, owner));

                DateTime start = DateTime.Now;
                // The overload taking a number closes by itself; with 400 the call must return
                // after 300 to 3000 ms.
                Dialog.Show("表情复制成功！", 400, owner);
                Assert.InRange((DateTime.Now - start).TotalMilliseconds, 300, 3000);
            }
        }

        [Fact]
        public void GifWriterKeepsEveryFramesOwnPalette()
        {
            List<Image> frames = new List<Image>();
            // Two frames, one red and one blue, each with a yellow circle, so each needs its own
            // set of colours.
            foreach (Color c in new[] { Color.Red, Color.Blue })
            {
                Bitmap b = new Bitmap(30, 20);
                using (Graphics g = Graphics.FromImage(b))
                {
                    g.Clear(c);
                    g.FillEllipse(Brushes.Yellow, 5, 5, 10, 10);
                }
                frames.Add(b);
            }
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".gif");
            using (ProcessGifControl control = new ProcessGifControl())
                Assert.True(control.StartProcess(frames, path, 300));
            using (Image back = Image.FromFile(path))
            {
                Assert.Equal(2, back.GetFrameCount(FrameDimension.Time));
                back.SelectActiveFrame(FrameDimension.Time, 1);
                Assert.Equal(30, back.GetPropertyItem(20736).Value[0]);
                // The second frame's corner must decode as blue rather than red, which holds only
                // if that frame kept colours of its own.
                Color corner = new Bitmap(back).GetPixel(0, 0);
                Assert.True(corner.B > 200 && corner.R < 50);
            }
        }

        [Fact]
        public void QuantizerReducesToAPaletteOfAtMost256Colours()
        {
            Bitmap source = new Bitmap(64, 64);
            for (int x = 0; x < 64; x++)
                for (int y = 0; y < 64; y++)
                    source.SetPixel(x, y, Color.FromArgb(x * 4, y * 4, (x + y) * 2));
            Bitmap quantized = new OctreeQuantizer(255, 8).Quantize(source);
            Assert.Equal(PixelFormat.Format8bppIndexed, quantized.PixelFormat);
            Assert.InRange(quantized.Palette.Entries.Length, 2, 256);
            // After reduction that pixel's red and green stay near their source values.
            Color c = quantized.GetPixel(60, 10);
            Assert.InRange(c.R, 220, 255);
            Assert.InRange(c.G, 20, 60);
        }

        [Fact]
        public void EmoticonBoxReportsAFailureToStore()
        {
            // A missing file can't be stored, so a non-empty message comes back.
            Assert.NotEqual(string.Empty, Functions.SaveToBox("涂鸦", "新建", Path.Combine(Path.GetTempPath(), "missing.gif")));
        }
    }
}
