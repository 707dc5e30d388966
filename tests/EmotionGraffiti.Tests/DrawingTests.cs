/*
 * Drives each drawing tool through the main window with simulated drags and checks the resulting
 * layer's area, pixels and undo state. Layer pixels are read in canvas coordinates through
 * PixelAt. Expected areas follow from the pen width, because the layer reaches past the stroke by
 * half the width, rounded up.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using EmotionGraffiti.Controls;
using EmotionGraffiti.Forms;
using EmotionGraffiti.Layers;
using Xunit;

namespace EmotionGraffiti.Tests
{
    public class DrawingTests
    {
        /// <summary>
        /// Each drawing appends its layer, so the last layer in the list is the newest.
        /// </summary>
        static ImageLayer Drawn(Canvas canvas)
        {
            return Assert.IsType<ImageLayer>(canvas.LayerList.Last());
        }

        /// <summary>
        /// Converts canvas coordinates into the layer image's own coordinates. For a layer at
        /// (17,17), canvas point (40,20) is image pixel (23,3).
        /// </summary>
        static Color PixelAt(ImageLayer layer, int x, int y)
        {
            return ((Bitmap)layer.LayerImage).GetPixel(x - layer.LayerArea.X, y - layer.LayerArea.Y);
        }

        /// <summary>
        /// The caller owns the returned form and disposes it.
        /// </summary>
        static MainForm StartWithTool(string tool)
        {
            MainForm form = Ui.Start();
            Ui.Tool(form, tool);
            return form;
        }

        [Fact]
        public void PencilStrokeInThePanelsSizeAndColourBecomesAnUndoableLayer()
        {
            using (MainForm form = StartWithTool("pencil"))
            {
                Canvas canvas = Ui.Canvas(form);
                PointSettingPanl panel = Ui.Get<PointSettingPanl>(form, "pointSettingPanl1");
                Ui.Get<ColorButton>(panel, "cbForeColor").ForeColor = Color.Red;
                panel.SetLineSize(5);
                // Presses at (20,20), moves to (60,20) and releases at (60,50), which draws an
                // L-shaped stroke.
                Ui.Drag(canvas, new Point(20, 20), new Point(60, 20), new Point(60, 50));

                ImageLayer layer = Drawn(canvas);
                Assert.Equal(LayerType.IMAGE, layer.Type);
                // Width 5 gives an offset of 3. The expected area therefore covers x from 17 to 63
                // and y from 17 to 53 inclusive, which is 3 beyond the stroke on every side.
                Assert.Equal(new Rectangle(17, 17, 47, 37), layer.LayerArea);
                // (40,20) lies on the first segment and (60,35) on the second. (30,40) lies inside
                // the area but off both segments, so it must stay clear.
                Assert.Equal(Color.Red.ToArgb(), PixelAt(layer, 40, 20).ToArgb());
                Assert.Equal(Color.Red.ToArgb(), PixelAt(layer, 60, 35).ToArgb());
                Assert.Equal(0, PixelAt(layer, 30, 40).A);

                ToolStrip menu = Ui.Get<ToolStrip>(form, "menu");
                // Undo must remove the layer, and redo must restore the very same object, not a
                // copy.
                Ui.ClickItem(menu, "undo");
                Assert.Empty(canvas.LayerList);
                Ui.ClickItem(menu, "redo");
                Assert.Same(layer, canvas.LayerList.Single());
            }
        }

        [Fact]
        public void BrushSmoothsTheStrokeWhilePencilDoesNot()
        {
            foreach (string tool in new[] { "pencil", "brush" })
            {
                using (MainForm form = StartWithTool(tool))
                {
                    Canvas canvas = Ui.Canvas(form);
                    Ui.Drag(canvas, new Point(10, 10), new Point(80, 40), new Point(120, 100));
                    Bitmap image = (Bitmap)Drawn(canvas).LayerImage;
                    // Looks for any pixel that is neither fully clear nor fully opaque, which is
                    // the mark of anti-aliased edges.
                    bool partial = false;
                    for (int x = 0; x < image.Width; x++)
                        for (int y = 0; y < image.Height; y++)
                            partial |= image.GetPixel(x, y).A > 0 && image.GetPixel(x, y).A < 255;
                    // Only the brush may produce such pixels.
                    Assert.Equal(tool == "brush", partial);
                }
            }
        }

        [Fact]
        public void LineRunsFromThePressToTheRelease()
        {
            using (MainForm form = StartWithTool("line"))
            {
                Canvas canvas = Ui.Canvas(form);
                // The drag passes through (150,150) before it releases at (50,30).
                Ui.Drag(canvas, new Point(10, 10), new Point(150, 150), new Point(50, 30));
                ImageLayer layer = Drawn(canvas);
                // The area spans only the press (10,10) and the release (50,30), plus the offset
                // of 1 for the default width. That gives x from 9 to 51 and y from 9 to 31
                // inclusive, ignoring the detour.
                Assert.Equal(new Rectangle(9, 9, 43, 23), layer.LayerArea);
                // (30,20) lies on the line from (10,10) to (50,30), while (45,12) lies inside the
                // area but well away from the line.
                Assert.True(PixelAt(layer, 30, 20).A > 200);
                Assert.Equal(0, PixelAt(layer, 45, 12).A);
            }
        }

        [Fact]
        public void RectangleIsFilledAndBorderedAsThePanelSays()
        {
            using (MainForm form = StartWithTool("rectangle"))
            {
                Canvas canvas = Ui.Canvas(form);
                SharpSettingPanl panel = Ui.Get<SharpSettingPanl>(form, "sharpSettingPanl1");
                Ui.Get<ColorButton>(panel, "cbBorderColor").ForeColor = Color.Red;
                Ui.Get<ColorButton>(panel, "cbFillColor").ForeColor = Color.Blue;
                Ui.Get<ComboBox>(panel, "cmbBorderWidth").SelectedIndex = 3;
                Ui.Drag(canvas, new Point(20, 20), new Point(80, 60));

                ImageLayer layer = Drawn(canvas);
                // With the width picked at index 3, the test expects a margin of 2 on each side:
                // the area starts at (20 - 2, 20 - 2) and measures 60 + 4 by 40 + 4.
                Assert.Equal(new Rectangle(18, 18, 64, 44), layer.LayerArea);
                // (50,40) is the rectangle's centre and (20,40) lies on its left edge.
                Assert.Equal(Color.Blue.ToArgb(), PixelAt(layer, 50, 40).ToArgb());
                Assert.Equal(Color.Red.ToArgb(), PixelAt(layer, 20, 40).ToArgb());

                // Unticking the fill leaves only the border; unticking both keeps the border on.
                Ui.Get<CheckBox>(panel, "chkFill").Checked = false;
                Ui.Get<CheckBox>(panel, "chkBorder").Checked = false;
                // The panel turns the border back on when both options are cleared, so the second
                // rectangle is outlined but hollow.
                Assert.True(Ui.Get<CheckBox>(panel, "chkBorder").Checked);
                Ui.Drag(canvas, new Point(100, 100), new Point(160, 140));
                layer = Drawn(canvas);
                // The second rectangle's centre is clear, and its left edge at x 100 is red.
                Assert.Equal(0, PixelAt(layer, 130, 120).A);
                Assert.Equal(Color.Red.ToArgb(), PixelAt(layer, 100, 120).ToArgb());
            }
        }

        [Theory]
        [InlineData("ellipse")]
        [InlineData("roundRec")]
        public void EllipseAndRoundedRectangleLeaveTheCornersEmpty(string tool)
        {
            using (MainForm form = StartWithTool(tool))
            {
                Canvas canvas = Ui.Canvas(form);
                Ui.Drag(canvas, new Point(20, 20), new Point(120, 80));
                ImageLayer layer = Drawn(canvas);
                // (21,21) sits in a corner just inside the dragged rectangle, outside both the
                // ellipse and the rounded corner. (70,20) is the midpoint of the top edge, which
                // both shapes touch, and (70,50) is the centre, which the default settings fill
                // white.
                Assert.Equal(0, PixelAt(layer, 21, 21).A);
                Assert.Equal(255, PixelAt(layer, 70, 20).A);
                Assert.Equal(Color.White.ToArgb(), PixelAt(layer, 70, 50).ToArgb());
            }
        }

        [Fact]
        public void ClickWithoutDraggingDrawsNothing()
        {
            using (MainForm form = StartWithTool("rectangle"))
            {
                Canvas canvas = Ui.Canvas(form);
                Ui.Drag(canvas, new Point(20, 20), new Point(80, 60));
                // A press and release at one point, with either tool, must add nothing beyond the
                // first rectangle.
                Ui.Drag(canvas, new Point(100, 100));
                Ui.Tool(form, "pencil");
                Ui.Drag(canvas, new Point(100, 100));
                Assert.Single(canvas.LayerList);
            }
        }

        [Fact]
        public void SettingsPanelsTakeChoicesBeforeAToolIsBoundAndColourButtonsFollowTheirHost()
        {
            using (MainForm form = Ui.Start())
            {
                SharpSettingPanl panel = Ui.Get<SharpSettingPanl>(form, "sharpSettingPanl1");
                // These choices are made before the rectangle tool is chosen and must still reach
                // it.
                Ui.Get<CheckBox>(panel, "chkFill").Checked = true;
                Ui.Get<CheckBox>(panel, "chkBorder").Checked = false;
                Ui.Get<ColorButton>(panel, "cbFillColor").ForeColor = Color.Blue;
                Ui.Get<ColorButton>(panel, "cbBorderColor").ForeColor = Color.Red;
                Ui.Tool(form, "rectangle");
                Ui.Drag(Ui.Canvas(form), new Point(20, 20), new Point(60, 60));
                // (21,21) lies inside the rectangle's corner, and with the border off the fill
                // colour shows there.
                Assert.Equal(Color.Blue.ToArgb(), PixelAt(Drawn(Ui.Canvas(form)), 21, 21).ToArgb());

                ColorButton button = Ui.Get<ColorButton>(panel, "cbFillColor");
                button.Size = new Size(20, 20);
                button.BackColor = Color.Yellow;
                // colorImage is the button's drawn face, and it must follow the button's new size
                // and back colour.
                Bitmap image = Ui.Get<Bitmap>(button, "colorImage");
                Assert.Equal(button.Size, image.Size);
                Assert.Equal(Color.Yellow.ToArgb(), image.GetPixel(1, 1).ToArgb());
            }
        }

        [Fact]
        public void TextIsTypedPlacedAndEditedAgainByRightClick()
        {
            using (MainForm form = StartWithTool("text"))
            {
                Canvas canvas = Ui.Canvas(form);
                TextSettingPanl panel = Ui.Get<TextSettingPanl>(form, "textSettingPanl1");
                Ui.Get<ColorButton>(panel, "cbForeColor").ForeColor = Color.Red;
                Ui.Get<ComboBox>(panel, "cmbFontSize").SelectedItem = 20;
                TextBox box = canvas.Controls.OfType<TextBox>().Single();
                // A right click on empty canvas opens no editor.
                Ui.Call(canvas, "OnMouseClick", new MouseEventArgs(MouseButtons.Right, 1, 40, 60, 0));
                Assert.False(box.Visible);

                Ui.Call(canvas, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 40, 60, 0));
                Assert.True(box.Visible);
                box.Text = "你好";
                // Clicking elsewhere commits the typed text as a text layer with the panel's
                // colour and font size.
                Ui.Call(canvas, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 150, 150, 0));
                Assert.False(box.Visible);
                TextLayer layer = Assert.IsType<TextLayer>(canvas.LayerList.Single());
                Assert.Equal("你好", layer.Text);
                Assert.Equal(Color.Red.ToArgb(), layer.ForeColor.ToArgb());
                Assert.Equal(20f, layer.TxtFont.Size);

                Point inside = new Point(layer.LayerArea.X + 2, layer.LayerArea.Y + 2);
                // A right click inside an existing text layer reopens the editor with that layer's
                // text.
                Ui.Call(canvas, "OnMouseClick", new MouseEventArgs(MouseButtons.Right, 1, inside.X, inside.Y, 0));
                Assert.True(box.Visible);
                Assert.Equal("你好", box.Text);
                box.Text = "";
                // Committing an emptied text removes the layer, and undo brings the same object
                // back.
                Ui.Call(canvas, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 150, 150, 0));
                Assert.Empty(canvas.LayerList);
                Ui.ClickItem(Ui.Get<ToolStrip>(form, "menu"), "undo");
                Assert.Same(layer, canvas.LayerList.Single());
            }
        }
    }
}
