/*
 * Paints a layered image editor and exports it as GIF frames. An optional base image goes in a
 * locked layer with id 0, and overlay layers added later get ids from 1 up. Layers are painted in
 * list order, so later layers sit on top, and hit testing walks the list backwards to match. A
 * RectTarcker tracks the selected layer's bounds: its BoundChanged handler moves the layer and
 * records an AdjustAction in the ActionHistory, and history events resync the tracker and clear
 * the saved flag. GetFrameList draws the overlays once and then combines them with each frame of
 * the base image to build the export frames.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using EmotionGraffiti.Layers;
using EmotionGraffiti.Tools;
using EmotionGraffiti.Actions;
using System.Collections.Generic;
using EmotionGraffiti.Function;
using EmotionGraffiti.Components;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace EmotionGraffiti.Controls
{
    public partial class Canvas : UserControl
    {
        public delegate void EndEditEvent(EventArgs e);

        public delegate void LayerRemovedEvent(EventArgs e);

        /// <summary>
        /// The image most recently assigned through EmotionImage; the animation calls always pass
        /// this same instance.
        /// </summary>
        private Image emotionImage = null;
        /// <summary>
        /// Cleared by history changes and undo or redo, and set again by ResetCanvas and by a
        /// successful GetFrameList.
        /// </summary>
        bool isSaved = true;
        private bool isAnimating = false;
        List<Layer> layerList = null;
        /// <summary>
        /// The tracker that shows and edits the selected layer's bounds; ActiveLayer turns it on or
        /// off.
        /// </summary>
        RectTarcker lyTarker = null;
        Layer activedLayer = null;
        /// <summary>
        /// Edge length in pixels of one checkerboard square; the tile built from it is twice this
        /// size.
        /// </summary>
        private int blockSize = 6;
        private ActionHistory canvasHistory;
        private bool showDefaultBackImage = false;
        private Bitmap backImage;
        Color borderColor = Color.FromArgb(202, 216, 232);
        bool showBorder = true;
        /// <summary>
        /// Next id for AddLayer; it starts at 1 because the base image layer uses id 0.
        /// </summary>
        private int identity = 1;

      

        public Canvas()
        {
            InitializeComponent();
            InitializeCanvas();
        }
        public void InitializeCanvas()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            layerList = new List<Layer>();
            activedLayer = null;
            canvasHistory = new ActionHistory();
            canvasHistory.HistoryChanged += new ActionHistory.HistoryChangedEvent(canvasHistory_HistoryChanged);
            canvasHistory.HistoryUndoRedo += new ActionHistory.HistoryUndoRedoEvent(canvasHistory_HistoryUndoRedo);
            lyTarker = new RectTarcker(this);
            lyTarker.BoundChanged += new RectTarcker.BoundChangedEvent(lyTarker_BoundChanged);
        }

        /// <summary>
        /// Stops any running animation first, so the previous image is unregistered from
        /// ImageAnimator even when null is assigned; a null value changes nothing else.
        /// </summary>
        public Image EmotionImage
        {
            get
            {
                return emotionImage;
            }
            set
            {
                StopAnimate();
                if (value != null)
                {
                    // Clears layers, selection and history, so a new image starts a fresh document
                    // that counts as saved.
                    ResetCanvas();
                    emotionImage = value;
                    ImageLayer imgLayer = GetLayerByType(LayerType.EMOTION) as ImageLayer;
                    if (imgLayer != null)
                    {
                        imgLayer.LayerImage = emotionImage;
                    }
                    else
                    {
                        imgLayer = new ImageLayer(emotionImage);
                        imgLayer.LayerId = 0;
                        imgLayer.Locked = true;
                        layerList.Add(imgLayer);
                    }
                    // Fits the image inside the current client size, aligned bottom-centre, so the
                    // layer area depends on the control's size at the time of assignment.
                    imgLayer.LayerArea = Functions.CalcImageArea(emotionImage, new Rectangle(0, 0, this.Width, this.Height), ContentAlignment.BottomCenter);
                    imgLayer.Type = LayerType.EMOTION;
                    // Only images with several frames, such as animated GIFs, start the animator;
                    // a still image is painted once and never registered.
                    if (ImageAnimator.CanAnimate(emotionImage))
                    {
                        AnimateImage();
                        isAnimating = true;
                    }
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Registers OnFrameChanged with ImageAnimator; the isAnimating guard keeps the handler
        /// from being registered twice for the same image.
        /// </summary>
        private void AnimateImage()
        {

            if (!isAnimating)
            {
                ImageAnimator.Animate(emotionImage, new EventHandler(OnFrameChanged));
                isAnimating = true;
            }
        }

        private void StopAnimate()
        {
            if (isAnimating)
            {
                // A new delegate is enough to unregister, because delegates with the same target
                // and method compare equal.
                ImageAnimator.StopAnimate(emotionImage, new EventHandler(OnFrameChanged));
                isAnimating = false;
            }
        }

        /// <summary>
        /// Invoked by ImageAnimator when it is time for the next frame; the repaint calls
        /// UpdateFrames in OnPaint, which advances the image.
        /// </summary>
        private void OnFrameChanged(Object o, EventArgs e)
        {
            this.Invalidate();
        }
        private void ResetCanvas()
        {
            ActiveLayer(null);
            layerList.Clear();
            canvasHistory.Clear();
            this.isSaved = true;
        }

        [Browsable(false)]
        public bool Saved
        {
            get { return this.isSaved; }
            set { this.isSaved = value; }
        }

        [Browsable(false)]
        public List<Layer> LayerList
        {
            get
            {
                return layerList;
            }
        }

        [Browsable(false)]
        public RectTarcker LyTarker
        {
            get
            {
                return lyTarker;
            }
        }

        [Browsable(false)]
        public Layer ActivedLayer
        {
            get
            {
                return activedLayer;
            }
        }
        [Browsable(false)]
        internal ActionHistory CanvasHistory
        {
            get
            {
                return canvasHistory;
            }
        }

        /// <summary>
        /// Changing the size rebuilds the checkerboard tile, but only while the default background
        /// is shown.
        /// </summary>
        [System.ComponentModel.Category("Style")]
        public int BlockSize
        {
            get { return blockSize; }
            set
            {
                blockSize = value;
                RefrushBackImage();
            }
        }

        /// <summary>
        /// Turning this on builds the tile that OnPaint uses; OnPaint only reads backImage while
        /// this flag is true.
        /// </summary>
        [System.ComponentModel.Category("Style")]
        public bool ShowDefaultBackImage
        {
            get { return showDefaultBackImage; }
            set
            {
                showDefaultBackImage = value;
                RefrushBackImage();

            }
        }

        [System.ComponentModel.Category("Style")]
        public Color BorderColor
        {
            get { return borderColor; }
            set
            {
                borderColor = value;
                this.Refresh();
            }
        }
        [System.ComponentModel.Category("Style")]
        public bool ShowBorder
        {
            get { return showBorder; }
            set
            {
                showBorder = value;
                this.Refresh();
            }
        }

        /// <summary>
        /// Painting order sets what covers what: checkerboard first, then the visible layers in
        /// list order, then the border on top of everything.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {

            if (isAnimating)
            {
                // Advances the animated image to its current frame before any layer draws it.
                ImageAnimator.UpdateFrames();
            }
            if (showDefaultBackImage)
            {
                // Fills only the clip rectangle; the tile repeats from the origin, so the squares
                // stay aligned across partial repaints.
                using (TextureBrush brush = new TextureBrush(backImage, WrapMode.Tile))
                {
                    pe.Graphics.FillRectangle(brush, pe.ClipRectangle);
                }
            }

            foreach (Layer lyer in layerList)
            {
                if (!lyer.Hide)
                {
                    lyer.Draw(pe.Graphics);
                }
            }

            if (showBorder)
            {
                System.Windows.Forms.ControlPaint.DrawBorder(pe.Graphics, this.ClientRectangle, borderColor, ButtonBorderStyle.Solid);
            }

            base.OnPaint(pe);
        }

        /// <summary>
        /// Overridden so that a colour change also rebuilds the checkerboard, which uses ForeColor
        /// for its squares.
        /// </summary>
        [System.ComponentModel.Category("Style")]
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
                RefrushBackImage();
            }
        }

        /// <summary>
        /// Same as ForeColor: BackColor fills the gaps between the squares, so the tile is rebuilt.
        /// </summary>
        [System.ComponentModel.Category("Style")]
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
                RefrushBackImage();
            }
        }

        /// <summary>
        /// Builds a 2×2 checker tile. With blockSize 6 the bitmap is 12×12, cleared to BackColor,
        /// with ForeColor squares at (0,0) and (6,6). The old tile is disposed first.
        /// </summary>
        private void CreateBackImage()
        {
            if (backImage != null)
            {
                backImage.Dispose();
            }
            backImage = new Bitmap(blockSize * 2, blockSize * 2);
            using (Graphics backGraphics = Graphics.FromImage(backImage))
            {
                backGraphics.Clear(this.BackColor);
                using (SolidBrush brush = new SolidBrush(this.ForeColor))
                {
                    Rectangle block = new Rectangle(0, 0, blockSize, blockSize);
                    backGraphics.FillRectangle(brush, block);
                    block.Offset(blockSize, blockSize);
                    backGraphics.FillRectangle(brush, block);
                }
            }

        }

        private void RefrushBackImage()
        {
            if (showDefaultBackImage)
            {
                CreateBackImage();
            }
            this.Invalidate();
        }

        /// <summary>
        /// Sets the selection and shows the tracker at the layer's current area with its size lock,
        /// or hides the tracker for null. Calling it with the current layer resyncs the tracker
        /// after that layer's area changes.
        /// </summary>
        public void ActiveLayer(Layer layer)
        {
            activedLayer = layer;
            if (layer != null)
            {
                this.lyTarker.Active(this.activedLayer.LayerArea);
                this.lyTarker.LockSize = layer.LockSize;
            }
            else
                this.lyTarker.Deactivate();
        }

        /// <summary>
        /// Selects the topmost layer under the point; a miss clears the selection and returns
        /// false.
        /// </summary>
        public bool ActiveLayerByPoint(Point mousePoint)
        {
            bool found = false;
            Layer layer = GetLayerByPoint(mousePoint);
            ActiveLayer(layer);
            if (layer != null)
            {
                found = true;
            }
            return found;
        }

        /// <summary>
        /// Selects the first layer of that type in list order, which is the bottom-most one; if
        /// none matches the selection is cleared.
        /// </summary>
        public bool ActiveLayerByType(LayerType type)
        {
            Layer layer = null;
            bool found = false;
            foreach (Layer lyr in layerList)
            {
                if (lyr.Type == type)
                {
                    found = true;
                    layer = lyr;
                    break;
                }
            }
            ActiveLayer(layer);
            return found;
        }

        public Layer GetLayerByType(LayerType type)
        {
            Layer layer = null;
            foreach (Layer lyr in layerList)
            {
                if (lyr.Type == type)
                {
                    layer = lyr;
                    break;
                }
            }
            return layer;
        }

        /// <summary>
        /// Searches from the end of the list, the last-painted layer first, so overlapping layers
        /// resolve to the one on top. The result is null when no area contains the point.
        /// </summary>
        public Layer GetLayerByPoint(Point mousePoint)
        {
            Layer layer = null;
            for (int i = layerList.Count - 1; i >= 0; i--)
            {
                layer = layerList[i];
                if (layer.LayerArea.Contains(mousePoint))
                {
                    break;
                }
                else
                    layer = null;
            }
            return layer;
        }

        /// <summary>
        /// After an undo or redo the selected layer may be gone or moved, so the tracker is hidden
        /// and a repaint requested.
        /// </summary>
        private void canvasHistory_HistoryUndoRedo(HistoryUndoRedoEventArgs he)
        {
            this.lyTarker.Deactivate();
            this.isSaved = false;
            this.Invalidate();
        }

        /// <summary>
        /// Re-applies the current selection so the tracker follows any area change made through
        /// history; the document counts as unsaved whenever undo or redo is possible.
        /// </summary>
        private void canvasHistory_HistoryChanged(HistoryChangedEventArgs he)
        {
            ActiveLayer(activedLayer);
            if (he.CanRedo || he.CanUndo)
            {
                this.isSaved = false;
            }
        }

        /// <summary>
        /// Takes the bounds the user dragged to, applies them to the selected layer and records the
        /// old and new rectangles so the change can be undone.
        /// </summary>
        private void lyTarker_BoundChanged(BoundsChangedEventArgs be)
        {
            Rectangle oldRect = activedLayer.LayerArea;
            activedLayer.LayerArea = be.Bounds;
            this.canvasHistory.InsertAction(new AdjustAction(activedLayer, oldRect, be.Bounds));
        }

        /// <summary>
        /// Assigns the next id, appends the layer on top, repaints and records an InsertAction for
        /// undo.
        /// </summary>
        public void AddLayer(Layer layer)
        {
            layer.LayerId = identity;
            layerList.Add(layer);
            identity++;

            this.Invalidate();
            this.canvasHistory.InsertAction(new InsertAction(layerList, layer));
        }
        /// <summary>
        /// Records the DeleteAction, then removes the layer, raises LayerRemoved and clears the
        /// selection.
        /// </summary>
        public void RemoveLayer(Layer layer)
        {
            this.canvasHistory.InsertAction(new DeleteAction(layerList, layer));
            layerList.Remove(layer);
            if (LayerRemoved != null)
            {
                LayerRemoved(EventArgs.Empty);
            }
            ActiveLayer(null);
            this.Invalidate();
        }

        /// <summary>
        /// Changes the list only: no history action is recorded, no id is assigned and no repaint
        /// is requested.
        /// </summary>
        public void InsertLayer(int index, Layer layer)
        {
            layerList.Insert(index, layer);
        }

        /// <summary>
        /// Like InsertLayer, this only edits the list, with no history and no repaint.
        /// </summary>
        public void RemoveLayerAt(int index)
        {
            layerList.RemoveAt(index);
        }

        /// <summary>
        /// Returns null when there are no layers; otherwise one frame for a still result, or one
        /// per source frame while the base image is animating. A successful call marks the document
        /// as saved.
        /// </summary>
        public List<GifCreator.GifFrame> GetFrameList(bool addWaterMark)
        {
            if (layerList.Count == 0)
            {
                return null;
            }

            // area is the region to export; the negated offsets move it to the origin. For example
            // an area at (20,30) sized 100×80 gives offsets -20 and -30 and 100×80 frames.
            Rectangle area = Functions.CalcArea(layerList, new Rectangle(0, 0, this.Width, this.Height));
            float offsetX = -area.X;
            float offsetY = -area.Y;
            int width = area.Width;
            int height = area.Height;

            Bitmap layerImg = new Bitmap(this.Width, this.Height);
            ImageLayer imgLayer = null;
            using (Graphics layerGraphics = Graphics.FromImage(layerImg))
            {
                // Overlay layers are drawn onto a surface of the canvas's size. If several EMOTION layers
                // exist, the last one in the list is kept.
                foreach (Layer layer in layerList)
                {
                    if (layer.Type != LayerType.EMOTION)
                    {
                        layer.Draw(layerGraphics);
                    }
                    else
                    {
                        imgLayer = layer as ImageLayer;
                    }

                }
            }

            List<GifCreator.GifFrame> frameList = new List<GifCreator.GifFrame>();

            // With no base image the overlays are cut out of the canvas-sized surface onto a white
            // background, giving one frame with duration 0.
            if (imgLayer == null)
            {
                Bitmap image = new Bitmap(width, height);
                using (Graphics imageGraphics = Graphics.FromImage(image))
                {
                    imageGraphics.Clear(Color.White);
                    imageGraphics.DrawImage(layerImg,
                        new Rectangle(0, 0, width, height),
                        new Rectangle(area.X, area.Y, width, height),
                        GraphicsUnit.Pixel);
                    if (addWaterMark)
                    {
                        using (Bitmap wmImage = new Bitmap(Properties.Resources.sy))
                        {
                            if (wmImage.Width <= image.Width && wmImage.Height <= image.Height)
                            {
                                // The watermark is drawn at the bottom-right corner, and only when
                                // it fits inside the frame.
                                imageGraphics.DrawImage(wmImage, new Point(width - wmImage.Width, height - wmImage.Height));
                            }
                        }
                    }
                }
                frameList.Add(new GifCreator.GifFrame(image, 0));
            }
            else
            {
                Image img = imgLayer.LayerImage;
                if (this.isAnimating)
                {
                    // Walks every frame of the first frame dimension, selecting each one on the
                    // image before it is composed.
                    FrameDimension dimension = new FrameDimension(img.FrameDimensionsList[0]);
                    int frameCounts = img.GetFrameCount(dimension);

                    for (int i = 0; i < frameCounts; i++)
                    {
                        img.SelectActiveFrame(dimension, i);
                        Bitmap tImage = GetBitmap(img, imgLayer.LayerArea, layerImg, offsetX, offsetY, width, height, Color.White, addWaterMark);
                        // The delay property holds every frame's delay (4 bytes each, in 1/100 s) on
                        // Windows, but only the selected frame's under Mono.
                        byte[] delays = img.GetPropertyItem(20736).Value;
                        // The value is multiplied by 10, so a stored delay of 5 hundredths becomes
                        // a 50 ms duration. When the array is too short for index i, the first
                        // entry is read.
                        int duration = BitConverter.ToInt32(delays, delays.Length > i * 4 ? i * 4 : 0) * 10;
                        GifCreator.GifFrame frame = new GifCreator.GifFrame(tImage, duration);
                        frameList.Add(frame);
                    }
                }
                else
                {
                    // A still base image is composed once on a transparent background; the
                    // animated path above uses white.
                    Bitmap image = GetBitmap(img, imgLayer.LayerArea, layerImg, offsetX, offsetY, width, height, Color.Transparent, addWaterMark);
                    frameList.Add(new GifCreator.GifFrame(image, 0));
                }
            }


            layerImg.Dispose();

            isSaved = true;
            return frameList;
        }

        /// <summary>
        /// Composes one frame: the transform shifts canvas coordinates by the offsets, so the image
        /// drawn at its layer area and the overlay surface drawn at (0,0) both line up with the
        /// export area.
        /// </summary>
        private Bitmap GetBitmap(Image img, Rectangle imageArea, Bitmap markbmp, float offsetX, float offsetY, int width, int height, Color backColor, bool addWaterMark)
        {
            Bitmap image = new Bitmap(width, height);
            using (Graphics imageGraphics = Graphics.FromImage(image))
            {
                GraphicsState state = imageGraphics.Save();
                imageGraphics.TranslateTransform(offsetX, offsetY);
                imageGraphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                imageGraphics.Clear(backColor);

                imageGraphics.DrawImage(img, imageArea);
                imageGraphics.DrawImage(markbmp, new Point(0, 0));

                if (addWaterMark)
                {
                    using (Bitmap wmImage = new Bitmap(Properties.Resources.sy))
                    {
                        if (wmImage.Width <= image.Width && wmImage.Height <= image.Height)
                        {
                            // Restoring the saved state removes the translation, so the watermark
                            // is placed in frame coordinates, 1 pixel in from the bottom-right
                            // corner.
                            imageGraphics.Restore(state);
                            imageGraphics.DrawImage(wmImage, new Point(width - wmImage.Width - 1, height - wmImage.Height - 1));
                        }
                    }
                }
            }
            return image;
        }
        public event EndEditEvent EndEdit;

        public event LayerRemovedEvent LayerRemoved;

        /// <summary>
        /// Raises EndEdit so that subscribers can finish any edit in progress.
        /// </summary>
        public void UpdateAllEdit()
        {
            if (EndEdit != null)
            {
                EndEdit(EventArgs.Empty);
            }
        }

    }
}
