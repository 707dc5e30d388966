/*
 * Drives the main window's layer features through its own handlers: the bubble panel, the canvas's
 * select, move and resize gestures, the rotate and flip commands, Delete, and the undo and redo
 * menu items. Each test opens a fresh window with Ui.Start, finds controls by name with Ui.Get and
 * raises protected handlers with Ui.Call, so no real input is needed. AddImage builds two-coloured
 * test layers. Render, Turn and AssertSame build the expected pictures, and rotate and flip
 * results are compared against them pixel by pixel.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using EmotionGraffiti.Controls;
using EmotionGraffiti.Forms;
using EmotionGraffiti.Layers;
using Xunit;

namespace EmotionGraffiti.Tests
{
    public class LayerTests
    {
        /// <summary>
        /// Sends a move with no button held, so the canvas has seen the pointer at a point before a
        /// drag starts there; every drag below is preceded by one.
        /// </summary>
        static void Hover(Canvas canvas, Point p)
        {
            Ui.Call(canvas, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0));
        }

        /// <summary>
        /// Builds an area-sized bitmap in the left colour with its top-right quarter in the right
        /// colour, then adds it to the canvas without activating it. For a 40 by 40 area the right
        /// colour covers x 20 to 39 and y 0 to 19; the fill's full width runs past the right edge
        /// and is clipped.
        /// </summary>
        static ImageLayer AddImage(Canvas canvas, Rectangle area, Color left, Color right)
        {
            Bitmap image = new Bitmap(area.Width, area.Height);
            using (Graphics g = Graphics.FromImage(image))
            {
                g.Clear(left);
                using (SolidBrush brush = new SolidBrush(right))
                    g.FillRectangle(brush, area.Width / 2, 0, area.Width, area.Height / 2);
            }
            ImageLayer layer = new ImageLayer(image) { LayerArea = area };
            canvas.AddLayer(layer);
            return layer;
        }

        /// <summary>
        /// Hovering each of the four tiles must preview that tile's bubble. Clicking adds the last
        /// hovered bubble as the only, active layer, which is then moved, resized and put back by
        /// two undos.
        /// </summary>
        [Fact]
        public void BubbleThumbnailPreviewsOnHoverAndAddsAMovableResizableBubble()
        {
            using (MainForm form = Ui.Start())
            {
                Canvas canvas = Ui.Canvas(form);
                BubblePanl panel = Ui.Get<BubblePanl>(form, "bubblePanl1");
                List<Bubble> bubbles = Ui.Get<List<Bubble>>(panel, "bubbleList");
                Assert.Equal(4, bubbles.Count);
                // Each thumbnail is drawn where hovering it previews its own bubble.
                Bitmap shown = new Bitmap(panel.Width, panel.Height);
                panel.DrawToBitmap(shown, new Rectangle(Point.Empty, panel.Size));
                Point centre = Point.Empty;
                for (int i = 0; i < 4; i++)
                {
                    Rectangle tile = Ui.Get<List<Rectangle>>(panel, "bubbleFrames")[i];
                    centre = new Point(tile.X + 12, tile.Y + 12);
                    // The point 12 pixels into a tile must show the thumbnail's pixel at (10, 10),
                    // tying what is drawn there to the bubble its hover previews.
                    Assert.Equal(((Bitmap)bubbles[i].BubbleThumb).GetPixel(10, 10).ToArgb(), shown.GetPixel(centre.X, centre.Y).ToArgb());
                    Ui.Call(panel, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, centre.X, centre.Y, 0));
                    Assert.True(panel.picPreview.Visible);
                    Assert.Same(bubbles[i].BubbleImg, panel.picPreview.Img);
                }

                // The loop leaves centre on the fourth tile, so this click adds bubbles[3].
                Ui.Call(panel, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, centre.X, centre.Y, 0));
                ImageLayer bubble = Assert.IsType<ImageLayer>(canvas.LayerList.Single());
                Assert.Equal(LayerType.BUBBLE, bubble.Type);
                Assert.Same(bubbles[3].BubbleImg, bubble.LayerImage);
                Assert.Same(bubble, canvas.ActivedLayer);

                Rectangle before = bubble.LayerArea;
                // A grab 30 pixels inside the area moves the layer: dragging by (10, 5) shifts the
                // origin by that much and leaves the size alone.
                Point inside = new Point(before.X + 30, before.Y + 30);
                Hover(canvas, inside);
                Ui.Drag(canvas, inside, new Point(inside.X + 10, inside.Y + 5));
                Assert.Equal(new Rectangle(before.X + 10, before.Y + 5, before.Width, before.Height), bubble.LayerArea);

                // Two pixels in from the bottom-right corner the same kind of drag resizes
                // instead: +20 and +10 widen and heighten the area.
                Point corner = new Point(bubble.LayerArea.Right - 2, bubble.LayerArea.Bottom - 2);
                Hover(canvas, corner);
                Ui.Drag(canvas, corner, new Point(corner.X + 20, corner.Y + 10));
                Assert.Equal(new Size(before.Width + 20, before.Height + 10), bubble.LayerArea.Size);

                ToolStrip menu = Ui.Get<ToolStrip>(form, "menu");
                // The first undo takes back the resize and the second the move, which returns the
                // area to where the bubble was placed.
                Ui.ClickItem(menu, "undo");
                Ui.ClickItem(menu, "undo");
                Assert.Equal(before, bubble.LayerArea);
            }
        }

        [Fact]
        public void BubbleTilesFollowAResizedPanel()
        {
            using (MainForm form = Ui.Start())
            {
                BubblePanl panel = Ui.Get<BubblePanl>(form, "bubblePanl1");
                List<Bubble> bubbles = Ui.Get<List<Bubble>>(panel, "bubbleList");
                // Resizing the panel must rebuild its cached bubblesImage at the new size.
                panel.Size = new Size(300, 80);
                Assert.Equal(panel.Size, Ui.Get<Bitmap>(panel, "bubblesImage").Size);
                // The grid is centred anew: the first tile now starts at (38, 15).
                Image clicked = null;
                panel.OnBubbleClick += be => clicked = be.BubbleImg;
                // (40, 17) lies two pixels inside the first tile's new corner, so the click event
                // must carry bubbles[0]'s image.
                Ui.Call(panel, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 40, 17, 0));
                Assert.Same(bubbles[0].BubbleImg, clicked);
            }
        }

        [Fact]
        public void SelectToolPicksTheTopmostLayerAndDeleteRemovesIt()
        {
            using (MainForm form = Ui.Start())
            {
                Canvas canvas = Ui.Canvas(form);
                // The areas overlap: bottom covers 10 to 110 on both axes, top covers 50 to 150.
                ImageLayer bottom = AddImage(canvas, new Rectangle(10, 10, 100, 100), Color.Red, Color.Blue);
                ImageLayer top = AddImage(canvas, new Rectangle(50, 50, 100, 100), Color.Lime, Color.Blue);
                Ui.Tool(form, "select");
                // Choosing the select tool disables the bubble panel.
                Assert.False(Ui.Get<BubblePanl>(form, "bubblePanl1").Enabled);

                // (60, 60) lies in both layers and the one added later wins; (20, 20) lies only in
                // the bottom one.
                Ui.Call(canvas, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 60, 60, 0));
                Assert.Same(top, canvas.ActivedLayer);
                Ui.Call(canvas, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 20, 20, 0));
                Assert.Same(bottom, canvas.ActivedLayer);

                // Delete removes the active layer; undo must put it back at its old place beneath
                // top, not at the end of the list.
                Ui.Call(canvas, "OnKeyDown", new KeyEventArgs(Keys.Delete));
                Assert.Equal(new Layer[] { top }, canvas.LayerList);
                Ui.ClickItem(Ui.Get<ToolStrip>(form, "menu"), "undo");
                Assert.Equal(new Layer[] { bottom, top }, canvas.LayerList);
            }
        }

        [Fact]
        public void RotateAndFlipTurnTheSelectedImageAndUndoGivesItBack()
        {
            // Ui.Picture writes a 60 by 40 red file, which the window opens as its first layer.
            string png = Ui.Picture(".png", 60, 40, Color.Red);
            using (MainForm form = Ui.Start(png))
            {
                Canvas canvas = Ui.Canvas(form);
                ImageLayer image = (ImageLayer)canvas.LayerList[0];
                Ui.Tool(form, "select");
                Point inside = new Point(image.LayerArea.X + 5, image.LayerArea.Y + 5);
                Ui.Call(canvas, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, inside.X, inside.Y, 0));
                Rectangle area = image.LayerArea;

                // Turning right keeps the centre fixed. The centre (X+30, Y+20) with the new 40 by
                // 60 size gives the origin (X+30-20, Y+20-30), that is (X+10, Y-10).
                Ui.Call(form, "tsmiRotateR90_Click", form, System.EventArgs.Empty);
                Assert.Equal(new Size(40, 60), image.LayerImage.Size);
                Assert.Equal(new Rectangle(area.X + 10, area.Y - 10, 40, 60), image.LayerArea);

                Ui.ClickItem(Ui.Get<ToolStrip>(form, "menu"), "undo");
                Assert.Equal(new Size(60, 40), image.LayerImage.Size);
                Assert.Equal(area, image.LayerArea);

                // The blue quarter of split starts at top right (x 20 to 39, y 0 to 19). Each
                // command below moves it, and the sampled pixel lies in the quarter it should
                // reach.
                ImageLayer split = AddImage(canvas, new Rectangle(0, 0, 40, 40), Color.Red, Color.Blue);
                canvas.ActiveLayer(split);
                // A horizontal flip moves blue to the top left.
                Ui.Call(form, "tsmiFlipH_Click", form, System.EventArgs.Empty);
                Assert.Equal(Color.Blue.ToArgb(), ((Bitmap)split.LayerImage).GetPixel(5, 5).ToArgb());
                // A vertical flip moves it on to the bottom left.
                Ui.Call(form, "tsmiFlipV_Click", form, System.EventArgs.Empty);
                Assert.Equal(Color.Blue.ToArgb(), ((Bitmap)split.LayerImage).GetPixel(5, 35).ToArgb());
                // A half turn carries bottom left to top right.
                Ui.Call(form, "tsmiRotate180_Click", form, System.EventArgs.Empty);
                Assert.Equal(Color.Blue.ToArgb(), ((Bitmap)split.LayerImage).GetPixel(35, 5).ToArgb());
            }
        }

        [Fact]
        public void TextLayerTurnsAsAPictureWouldAndUndoStepsBack()
        {
            using (MainForm form = Ui.Start())
            {
                Canvas canvas = Ui.Canvas(form);
                TextLayer text = new TextLayer("Ab", new Font(FontFamily.GenericSansSerif, 14), Color.Black, Color.Yellow);
                text.LayerArea = new Rectangle(20, 20, 50, 24);
                canvas.AddLayer(text);
                canvas.ActiveLayer(text);
                // The expected picture starts as the layer's own rendering and is turned in step
                // with it.
                Bitmap expected = Render(text);

                string[] steps = { "tsmiRotateR90_Click", "tsmiFlipH_Click", "tsmiRotateL90_Click", "tsmiFlipV_Click", "tsmiRotateR90_Click" };
                // Each entry is the one-step change its command makes, applied to the previous
                // expected picture. A vertical flip is written as Rotate180FlipX because Turn only
                // flips on X, and a half turn followed by an X flip mirrors top to bottom.
                RotateFlipType[] types = { RotateFlipType.Rotate90FlipNone, RotateFlipType.RotateNoneFlipX, RotateFlipType.Rotate270FlipNone,
                    RotateFlipType.Rotate180FlipX, RotateFlipType.Rotate90FlipNone };
                for (int i = 0; i < steps.Length; i++)
                {
                    Ui.Call(form, steps[i], form, System.EventArgs.Empty);
                    expected = Turn(expected, types[i]);
                    AssertSame(expected, Render(text));
                }
                ToolStrip menu = Ui.Get<ToolStrip>(form, "menu");
                // Five undos, one per command, must bring back no turn and the original area.
                for (int i = 0; i < steps.Length; i++)
                    Ui.ClickItem(menu, "undo");
                Assert.Equal(RotateFlipType.RotateNoneFlipNone, text.RotateFlip);
                Assert.Equal(new Rectangle(20, 20, 50, 24), text.LayerArea);
            }
        }

        /// <summary>
        /// Draws the layer onto a 120 by 120 bitmap and copies out only its LayerArea, so the
        /// comparison sees the layer at its own size whatever its position.
        /// </summary>
        static Bitmap Render(Layer layer)
        {
            Bitmap canvas = new Bitmap(120, 120);
            using (Graphics g = Graphics.FromImage(canvas))
                layer.Draw(g);
            Bitmap cut = new Bitmap(layer.LayerArea.Width, layer.LayerArea.Height);
            using (Graphics g = Graphics.FromImage(cut))
                g.DrawImage(canvas, new Rectangle(Point.Empty, cut.Size), layer.LayerArea, GraphicsUnit.Pixel);
            return cut;
        }

        /// <summary>Turns a picture pixel by pixel: clockwise quarter turns, then a horizontal flip.</summary>
        static Bitmap Turn(Bitmap source, RotateFlipType type)
        {
            // In RotateFlipType the low two bits count clockwise quarter turns and the bit of
            // value 4 marks a horizontal flip, so Rotate270FlipNone gives three turns and no flip,
            // and Rotate180FlipX gives two turns and the flip.
            int turns = (int)type & 3, w = source.Width, h = source.Height;
            // An odd number of quarter turns swaps width and height.
            Bitmap result = turns % 2 == 1 ? new Bitmap(h, w) : new Bitmap(w, h);
            for (int x = 0; x < w; x++)
                for (int y = 0; y < h; y++)
                {
                    // Maps source pixel (x, y) to its place after the turns. With one turn on a 3
                    // by 2 source, the top-left (0, 0) goes to (1, 0), the top right of the 2 by 3
                    // result.
                    Point p = turns == 1 ? new Point(h - 1 - y, x) : turns == 2 ? new Point(w - 1 - x, h - 1 - y) : turns == 3 ? new Point(y, w - 1 - x) : new Point(x, y);
                    // The flip comes after the turn and mirrors across the result's width.
                    if (((int)type & 4) != 0) p.X = result.Width - 1 - p.X;
                    result.SetPixel(p.X, p.Y, source.GetPixel(x, y));
                }
            return result;
        }

        /// <summary>
        /// Compares the size first, then every pixel's full ARGB value, so alpha differences count
        /// too.
        /// </summary>
        static void AssertSame(Bitmap expected, Bitmap actual)
        {
            Assert.Equal(expected.Size, actual.Size);
            for (int x = 0; x < expected.Width; x++)
                for (int y = 0; y < expected.Height; y++)
                    Assert.Equal(expected.GetPixel(x, y).ToArgb(), actual.GetPixel(x, y).ToArgb());
        }

        [Fact]
        public void UndoAndRedoStepThroughEveryEditAndFollowTheButtons()
        {
            using (MainForm form = Ui.Start())
            {
                Canvas canvas = Ui.Canvas(form);
                ToolStrip menu = Ui.Get<ToolStrip>(form, "menu");
                ToolStripButton undo = Ui.Get<ToolStripButton>(form, "tsBtnUndo");
                ToolStripButton redo = Ui.Get<ToolStripButton>(form, "tsBtnRedo");
                ToolStripButton save = Ui.Get<ToolStripButton>(form, "tsBtnSave");
                // A fresh window has nothing to undo.
                Assert.False(undo.Enabled);

                Ui.Tool(form, "rectangle");
                Ui.Drag(canvas, new Point(10, 10), new Point(50, 50));
                // Undoing the only drawn rectangle leaves no layers, and save turns off; redo
                // brings the rectangle and save back.
                Ui.ClickItem(menu, "undo");
                Assert.False(save.Enabled);
                Ui.ClickItem(menu, "redo");
                Assert.True(save.Enabled);
                Ui.Tool(form, "select");
                // (20, 20) lies in the rectangle drawn from (10, 10) to (50, 50), so it is
                // selected for the rotate and the Delete.
                Ui.Call(canvas, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 20, 20, 0));
                Ui.Call(form, "tsmiRotateR90_Click", form, System.EventArgs.Empty);
                Ui.Call(canvas, "OnKeyDown", new KeyEventArgs(Keys.Delete));
                Assert.Empty(canvas.LayerList);
                // Delete is the third recorded action, and recording it leaves nothing to redo.
                Assert.True(undo.Enabled);
                Assert.False(redo.Enabled);
                Assert.False(save.Enabled);

                // Three undos take back delete, rotate and draw in that order, which exhausts
                // undo.
                for (int i = 0; i < 3; i++) Ui.ClickItem(menu, "undo");
                Assert.Empty(canvas.LayerList);
                Assert.False(undo.Enabled);
                Assert.True(redo.Enabled);
                // Redos replay in order: draw gives one layer, rotate keeps it, and Delete empties
                // the list and exhausts redo.
                Ui.ClickItem(menu, "redo");
                Assert.Single(canvas.LayerList);
                Ui.ClickItem(menu, "redo");
                Ui.ClickItem(menu, "redo");
                Assert.Empty(canvas.LayerList);
                Assert.False(redo.Enabled);
            }
        }
    }
}
