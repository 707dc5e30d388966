/*
 * Shows a picker of up to 18 speech-bubble images as a centred grid of 24-pixel tiles, two rows of
 * nine, read once from an XML list in the Bubbles folder beside the executable. The constructor
 * lays out the tile rectangles, builds the preview view, reads the list, and then renders borders
 * and thumbnails into a cached bitmap that OnPaint copies to the screen. Moving the mouse over a
 * filled tile shows that bubble's full image in the preview view, and a click raises OnBubbleClick
 * with it. Resizing recomputes the tile positions and redraws the cache.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using EmotionGraffiti.Properties;

namespace EmotionGraffiti.Controls
{
    public class BubblePanl : UserControl
    {
        /// <summary>
        /// Handler type for OnBubbleClick; the event argument carries the full-size image of the
        /// clicked bubble.
        /// </summary>
        public delegate void BubbleClick(BubbleClickEvent be);
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// One-based page number: tile i maps to list slot i + 18 * (currentPage - 1), so page 1
        /// covers slots 0 to 17.
        /// </summary>
        private int currentPage = 1;
        /// <summary>
        /// Bubbles in the order their nodes appear in the config; stays empty if the file is
        /// missing.
        /// </summary>
        private List<Bubble> bubbleList;
        /// <summary>
        /// The 18 tile rectangles in row-major order: indexes 0 to 8 are the top row and 9 to 17
        /// the bottom row.
        /// </summary>
        private List<Rectangle> bubbleFrames;
        internal ImageView picPreview;
        private Image border = Resources.border;
        /// <summary>
        /// Cached drawing of the whole control, rebuilt whenever the layout changes.
        /// </summary>
        private Bitmap bubblesImage;

        public BubblePanl()
        {
            // OnPaint draws every pixel itself from the cache, so background painting is skipped
            // and drawing is double-buffered to avoid flicker.
            this.SetStyle(System.Windows.Forms.ControlStyles.UserPaint |
                System.Windows.Forms.ControlStyles.ResizeRedraw |
                System.Windows.Forms.ControlStyles.AllPaintingInWmPaint |
                System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, true);

            InitializeComponent();
            // Uses Width and Height, which InitializeComponent has just set.
            InitializeBubbleFrame();
            InitializePictureBox();

            XmlDocument doc = new XmlDocument();
            bubbleList = new List<Bubble>();
            try
            {
                String bubblePath = Path.Combine(Application.StartupPath, "Bubbles");
                String bubbleConfig = Path.Combine(bubblePath, "BubbleList.cfg");
                if (File.Exists(bubbleConfig))
                {
                    doc.Load(bubbleConfig);
                    // Each FACE_FRAME node holds four margin attributes and two child nodes: the
                    // full image file name first, then the thumbnail file name under Thumbs.
                    XmlNodeList nodeList = doc.SelectNodes(@"FACEEDIT_SETTING/FACE_FRAME");
                    foreach (XmlNode bubbleNode in nodeList)
                    {
                        Bubble bubble = new Bubble();
                        bubble.LeftMargin = float.Parse(bubbleNode.Attributes["leftmargin"].Value);
                        bubble.RightMargin = float.Parse(bubbleNode.Attributes["rightmargin"].Value);
                        bubble.TopMargin = float.Parse(bubbleNode.Attributes["topmargin"].Value);
                        bubble.BottomMargin = float.Parse(bubbleNode.Attributes["bottommargin"].Value);
                        bubble.BubbleImg = Image.FromFile(Path.Combine(bubblePath, bubbleNode.ChildNodes[0].InnerText));
                        bubble.BubbleThumb = Image.FromFile(Path.Combine(bubblePath, "Thumbs", bubbleNode.ChildNodes[1].InnerText));
                        bubbleList.Add(bubble);
                    }
                }
            }
            catch (Exception) { }
            // Any exception above ends loading at that point and keeps the bubbles read so far;
            // the cache is built either way, with empty tiles for slots that have no bubble.
            InitBubblesImage();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "BubblePanl";
            this.Size = new System.Drawing.Size(234, 57);
            this.ResumeLayout(false);
        }

        private void InitializePictureBox()
        {
            picPreview = new ImageView();
            picPreview.Location = new System.Drawing.Point(125, 211);
            picPreview.Size = new System.Drawing.Size(118, 117);
            picPreview.Visible = false;
            picPreview.BackgroundImage = Resources.bubbleViewBorder;
        }

        private void InitializeBubbleFrame()
        {
            // OnResize can run during InitializeComponent, before the constructor reaches this
            // method, so the list is created by whichever caller comes first.
            if (bubbleFrames == null)
            {
                bubbleFrames = new List<Rectangle>();
            }
            // Each call lays the grid out afresh for the current size.
            bubbleFrames.Clear();
            // Centres the 224 by 49 pixel grid (24-pixel tiles with 1-pixel gaps); for the default
            // 234 by 57 size, x0 = 5 and y0 = 4, giving tiles at x = 5, 30 … 205 and y = 4 and 29.
            int x0 = (this.Width - 224) / 2;
            int y0 = (this.Height - 49) / 2;
            for (int i = 0; i < 2; i++)
            {
                int y = y0 + 25 * i;
                for (int j = 0; j < 9; j++)
                {
                    int x = x0 + 25 * j;
                    bubbleFrames.Add(new Rectangle(x, y, 24, 24));
                }
            }
        }

        private void InitBubblesImage()
        {
            InitializeBubbleFrame();
            int total = bubbleList.Count;
            // The old bitmap is disposed before it is replaced because it holds GDI resources.
            if (bubblesImage != null) bubblesImage.Dispose();
            bubblesImage = new Bitmap(this.Width, this.Height);
            int x; int y;
            using (Graphics g = Graphics.FromImage(bubblesImage))
            {
                for (int i = 0; i < 18; i++)
                {
                    x = bubbleFrames[i].X;
                    y = bubbleFrames[i].Y;
                    g.DrawImage(border, bubbleFrames[i].Location);
                    // Every tile gets its border, but a thumbnail only when its slot has a bubble;
                    // the thumbnail is scaled into the 20-pixel square inside the 2-pixel border.
                    if (i + (currentPage - 1) * 18 < total)
                    {
                        g.DrawImage(bubbleList[i].BubbleThumb, new Rectangle(x + 2, y + 2, 20, 20), new Rectangle(0, 0, bubbleList[i].BubbleThumb.Width, bubbleList[i].BubbleThumb.Height), GraphicsUnit.Pixel);
                    }
                }
            }
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.DrawImage(bubblesImage, 0, 0, bubblesImage.Width, bubblesImage.Height);
            // A disabled control is washed out by a white overlay at alpha 80 out of 255.
            if (!this.Enabled)
            {
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(80, Color.White)))
                    e.Graphics.FillRectangle(brush, e.ClipRectangle);
            }
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (picPreview != null)
            {
                picPreview.Visible = false;
            }

        }
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // The layout is recomputed even before the cache exists, so hit tests use the new
            // positions; the positive-size check below is needed because a Bitmap cannot have a
            // zero dimension.
            InitializeBubbleFrame();
            // The cached tiles are redrawn in the new layout once the bubbles are loaded.
            if (bubblesImage != null && Width > 0 && Height > 0) InitBubblesImage();
            this.Invalidate();
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (picPreview != null)
            {
                // The grid's outer bounds come from tile 0 (top-left), tile 8 (right end of the
                // top row) and tile 9 (bottom row); leaving them hides the preview.
                if (e.X < bubbleFrames[0].X || e.Y < bubbleFrames[0].Y ||
                    e.Y > bubbleFrames[9].Bottom || e.X > bubbleFrames[8].Right)
                {
                    picPreview.Visible = false;
                }
                if (bubbleFrames != null)
                {
                    // The first tile containing the pointer decides: a filled tile shows its full
                    // image and an empty one hides the preview. In the 1-pixel gaps no tile
                    // matches, so the preview keeps its state.
                    for (int i = 0; i < 18; i++)
                    {
                        if (bubbleFrames[i].Contains(e.Location))
                        {
                            if (i + (currentPage - 1) * 18 < bubbleList.Count)
                            {
                                picPreview.Visible = true;
                                picPreview.Img = bubbleList[i].BubbleImg;
                                break;
                            }
                            else
                            {
                                picPreview.Visible = false;
                                break;
                            }
                        }
                    }
                }
            }
        }
        public event BubbleClick OnBubbleClick;
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            for (int i = 0; i < 18; i++)
            {
                if (bubbleFrames[i].Contains(e.Location))
                {
                    if (i + (currentPage - 1) * 18 < bubbleList.Count)
                    {
                        // Picks the bubble through the page offset and sends its full image, not
                        // the thumbnail, to any subscriber.
                        Image image = this.bubbleList[i + 18 * (currentPage - 1)].BubbleImg;
                        if (OnBubbleClick != null)
                        {
                            OnBubbleClick(new BubbleClickEvent(image));
                        }
                    }
                    // Stops at the tile under the pointer, whether or not it held a bubble.
                    break;
                }
            }
        }
    }
}
