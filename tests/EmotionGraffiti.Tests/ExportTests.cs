/*
 * Checks saving, copying and storing of the canvas through the main window's handlers. Animated
 * GIFs must keep their frames with the drawing on each, and still drawings must save in several
 * formats. Failed writes and empty canvases must not count as saved. Preview, apply, OK and the
 * box store must put the emoticon on the clipboard or on disk. Handlers are called by name, and
 * file dialogs and questions are answered in advance.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EmotionGraffiti.Controls;
using EmotionGraffiti.Forms;
using EmotionGraffiti.Function;
using EmotionGraffiti.Layers;
using Xunit;

namespace EmotionGraffiti.Tests
{
    public class ExportTests
    {
        /// <summary>
        /// A GUID in the N format gives each call a new file name in the temp folder.
        /// </summary>
        static string NewPath(string ext)
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ext);
        }

        /// <summary>
        /// Picks the rectangle tool, sets its fill to blue and drags from the rectangle's top-left
        /// corner to its bottom-right. With the default width, a 60 by 40 rectangle saves as 62 by
        /// 42.
        /// </summary>
        static void DrawRectangle(MainForm form, Rectangle r)
        {
            Ui.Tool(form, "rectangle");
            SharpSettingPanl panel = Ui.Get<SharpSettingPanl>(form, "sharpSettingPanl1");
            Ui.Get<ColorButton>(panel, "cbFillColor").ForeColor = Color.Blue;
            Ui.Drag(Ui.Canvas(form), r.Location, new Point(r.Right, r.Bottom));
        }

        [Fact]
        public void AnimatedGifWithADrawingIsSavedAsAnAnimatedGif()
        {
            // Builds a 100 by 100 GIF with red, lime and yellow frames.
            string gif = Ui.Picture(".gif", 100, 100, Color.Red, Color.Lime, Color.Yellow);
            string saved = NewPath(".gif");
            using (MainForm form = Ui.Start(gif))
            {
                Canvas canvas = Ui.Canvas(form);
                Rectangle image = canvas.LayerList[0].LayerArea;
                // Places the rectangle 10 pixels inside the image's top-left corner in canvas
                // coordinates, so it covers image pixels 10 to 40.
                DrawRectangle(form, new Rectangle(image.X + 10, image.Y + 10, 30, 30));
                // Answers the save dialog in advance with the new path.
                Ui.ChooseFile(saved);
                Ui.Call(form, "tsmiSaveAs_Click", form, EventArgs.Empty);
            }
            using (Image back = Image.FromFile(saved))
            {
                Assert.Equal(3, back.GetFrameCount(FrameDimension.Time));
                Assert.Equal(new Size(100, 100), back.Size);
                Color[] expected = { Color.Red, Color.Lime, Color.Yellow };
                for (int i = 0; i < 3; i++)
                {
                    back.SelectActiveFrame(FrameDimension.Time, i);
                    Bitmap frame = new Bitmap(back);
                    // (80,80) lies outside the rectangle and must keep each frame's own colour,
                    // while (25,25) lies inside it and must be blue in every frame.
                    Assert.True(frame.GetPixel(80, 80).G > 200 == (expected[i].G > 200));
                    Assert.True(frame.GetPixel(80, 80).R > 200 == (expected[i].R > 200));
                    Assert.True(frame.GetPixel(25, 25).B > 200);
                }
            }
        }

        [Fact]
        public void StillDrawingIsSavedInEachFormat()
        {
            using (MainForm form = Ui.Start())
            {
                DrawRectangle(form, new Rectangle(20, 20, 60, 40));
                foreach (string ext in new[] { ".gif", ".jpg", ".jpeg", ".bmp", ".png" })
                {
                    string path = NewPath(ext);
                    // Calls Save directly with the path and true for each extension.
                    Ui.Call(form, "Save", path, true);
                    using (Bitmap back = new Bitmap(path))
                    {
                        // 60 by 40 plus a 1-pixel margin on each side.
                        Assert.Equal(new Size(62, 42), back.Size);
                        Color centre = back.GetPixel(30, 20);
                        // Loose bounds let lossy JPEG pass while still requiring blue.
                        Assert.True(centre.B > 200 && centre.R < 60, ext + " " + centre);
                    }
                    if (ext == ".gif")
                        using (Image gif = Image.FromFile(path))
                            Assert.InRange(gif.Palette.Entries.Length, 2, 256);
                }
            }
        }

        [Fact]
        public void AnimatedGifThatCannotBeWrittenIsNotTakenAsSaved()
        {
            string gif = Ui.Picture(".gif", 40, 40, Color.Red, Color.Lime);
            // The random folder does not exist, so the write must fail.
            string saved = Path.Combine(NewPath(""), "missing", "x.gif");
            using (MainForm form = Ui.Start(gif))
            {
                bool told = false;
                // The failure must show a dialog, which the test confirms.
                Ui.WhenShown("Dialog", f => { told = true; Ui.Get<Button>(f, "btnOK").PerformClick(); });
                Assert.Equal(false, Ui.Call(form, "Save", saved, true));
                Assert.True(told);
            }

            // The export bar survives its container shrinking to nothing.
            using (ProcessGifControl control = new ProcessGifControl())
                Ui.Get<ProgressControl>(control, "progressControl1").Width = 0;
        }

        [Fact]
        public void SaveOverTheOpenedFileAsksFirstAlsoFromCtrlS()
        {
            string png = Ui.Picture(".png", 50, 50, Color.Red);
            // The opened file's write time before any save, used to tell whether it was
            // overwritten.
            DateTime written = File.GetLastWriteTimeUtc(png);
            using (MainForm form = Ui.Start(png))
            {
                DrawRectangle(form, new Rectangle(0, 0, 10, 10));
                bool asked = false;
                Ui.WhenShown("Dialog", f => { asked = true; Ui.Get<Button>(f, "btnCancel").PerformClick(); });
                Ui.Canvas(form).Focus();
                // Sends Ctrl+S as a real key press with the canvas focused. Cancelling the
                // question must leave the file untouched.
                System.Diagnostics.Process.Start("xdotool", "key ctrl+s");
                Assert.True(Ui.PumpUntil(() => asked));
                Assert.Equal(written, File.GetLastWriteTimeUtc(png));

                // Waits over a second so a new write can get a different time even where
                // timestamps are coarse.
                System.Threading.Thread.Sleep(1100);
                // Presets a yes answer, so saving over the opened file goes ahead.
                Ui.Answer(true);
                Ui.Call(form, "tsmiSave_Click", form, EventArgs.Empty);
                Assert.NotEqual(written, File.GetLastWriteTimeUtc(png));
                using (Image gif = Image.FromFile(png))
                    Assert.Equal(ImageFormat.Png, gif.RawFormat);
            }
        }

        [Fact]
        public void ShortcutsSaveOnlyWhenTheCanvasHoldsSomething()
        {
            using (MainForm form = Ui.Start())
            {
                string path = NewPath(".png");
                Ui.ChooseFile(path);
                KeyEventArgs ctrlB = new KeyEventArgs(Keys.Control | Keys.B);
                // Ctrl+B on an empty canvas must write nothing, and after a drawing the same key
                // must save to the chosen path.
                Ui.Call(form, "MainForm_KeyDown", form, ctrlB);
                Assert.False(File.Exists(path));
                DrawRectangle(form, new Rectangle(20, 20, 60, 40));
                Ui.Call(form, "MainForm_KeyDown", form, ctrlB);
                Assert.True(File.Exists(path));
            }
        }

        [Fact]
        public void PreviewShowsTheEmoticonAndAClickOnItCopiesIt()
        {
            using (MainForm form = Ui.Start())
            {
                DrawRectangle(form, new Rectangle(20, 20, 60, 40));
                Clipboard.Clear();
                Image shown = null;
                Ui.WhenShown("PreviewForm", f =>
                {
                    // The preview must show the drawing at 62 by 42, and a click on the picture
                    // must copy it to the clipboard.
                    shown = Ui.Get<PictureBox>(f, "pictureBox1").Image;
                    Ui.Call(Ui.Get<PictureBox>(f, "pictureBox1"), "OnClick", EventArgs.Empty);
                    f.Close();
                });
                Ui.ClickItem(Ui.Get<ToolStrip>(form, "menu"), "preview");
                Assert.Equal(new Size(62, 42), shown.Size);
                Assert.True(Ui.PumpUntil(Ui.ClipboardHasPicture));
                // The copy must leave a file at the form's temp path.
                Assert.True(File.Exists(Ui.Get<string>(form, "tempFilePath")));
            }
        }

        [Fact]
        public void ApplyCopiesAndKeepsEditingWhileOkCopiesAndCloses()
        {
            // No using block here, because OK disposes the form, which the test checks at the end.
            MainForm form = Ui.Start();
            Canvas canvas = Ui.Canvas(form);
            DrawRectangle(form, new Rectangle(20, 20, 60, 40));
            Clipboard.Clear();
            // Apply copies the emoticon and keeps the form open, and the canvas then holds a
            // single emoticon layer of the drawing's size.
            Ui.Call(form, "btnApply_Click", form, EventArgs.Empty);
            Assert.True(Ui.PumpUntil(Ui.ClipboardHasPicture));
            Assert.False(form.IsDisposed);
            Assert.Equal(LayerType.EMOTION, canvas.LayerList.Single().Type);
            Assert.Equal(new Size(62, 42), canvas.EmotionImage.Size);

            // After a second drawing on top, OK must copy and close the form.
            DrawRectangle(form, new Rectangle(0, 0, 10, 10));
            Clipboard.Clear();
            Ui.Call(form, "btnOK_Click", form, EventArgs.Empty);
            Assert.True(Ui.PumpUntil(Ui.ClipboardHasPicture));
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void SaveAsNewEmoticonStoresItInTheBoxAndReloadsTheCanvas()
        {
            // The box folder under the user's application data.
            string box = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "QBox", "涂鸦");
            using (MainForm form = Ui.Start())
            {
                Canvas canvas = Ui.Canvas(form);
                DrawRectangle(form, new Rectangle(20, 20, 60, 40));
                Ui.Call(form, "tsmiSaveToBox_Click", form, EventArgs.Empty);
                // The stored file keeps the temp file's name.
                string stored = Path.Combine(box, Path.GetFileName(Ui.Get<string>(form, "tempFilePath")));
                Assert.True(File.Exists(stored));
                File.Delete(stored);
                // After storing, the canvas is reloaded as a single emoticon layer.
                Assert.Equal(LayerType.EMOTION, canvas.LayerList.Single().Type);
                Assert.Equal(new Size(62, 42), canvas.EmotionImage.Size);
            }
            // A text still being typed after a preview goes into the box too.
            using (MainForm form = Ui.Start())
            {
                Canvas canvas = Ui.Canvas(form);
                DrawRectangle(form, new Rectangle(20, 20, 60, 40));
                Ui.WhenShown("PreviewForm", f => f.Close());
                Ui.ClickItem(Ui.Get<ToolStrip>(form, "menu"), "preview");
                Ui.Tool(form, "text");
                // Opens the text editor at (150,150) and types text without committing it.
                Ui.Call(canvas, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 150, 150, 0));
                canvas.Controls.OfType<TextBox>().Single().Text = "hi";
                Ui.Call(form, "tsmiSaveToBox_Click", form, EventArgs.Empty);
                string stored = Path.Combine(box, Path.GetFileName(Ui.Get<string>(form, "tempFilePath")));
                using (Image back = Image.FromFile(stored))
                    Assert.NotEqual(new Size(62, 42), back.Size);
                File.Delete(stored);
            }
            // On a canvas that holds nothing, nothing is stored or reloaded.
            using (MainForm form = Ui.Start())
            {
                Ui.Call(form, "tsmiSaveToBox_Click", form, EventArgs.Empty);
                // With nothing on the canvas, storing adds no layer.
                Assert.Empty(Ui.Canvas(form).LayerList);
            }
        }
    }
}
