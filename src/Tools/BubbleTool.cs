/*
 * Adds a bubble image picked on the bubble panel as a new layer centred in the canvas and selects
 * it. Left clicks on the canvas select the topmost layer under the mouse. Activate and Deactivate
 * must be paired, because each Activate subscribes the panel click and canvas MouseDown handlers
 * again.
 */
using System.Drawing;
using System.Windows.Forms;
using EmotionGraffiti.Controls;
using EmotionGraffiti.Function;
using EmotionGraffiti.Layers;

namespace EmotionGraffiti.Tools
{
    /// <summary>
    /// 气泡工具：单击属性区的气泡缩略图把气泡加到画布上并选中它，用鼠标移动和缩放。
    /// </summary>
    public class BubbleTool : Tool
    {
        private BubblePanl bubblePanl;

        public BubbleTool(Canvas canvas, BubblePanl panl)
        {
            TargetCanvas = canvas;
            bubblePanl = panl;
        }

        public override void Activate()
        {
            bubblePanl.OnBubbleClick += new BubblePanl.BubbleClick(OnBubbleClick);
            bubblePanl.BringToFront();
            TargetCanvas.MouseDown += new MouseEventHandler(OnMouseDown);
            TargetCanvas.Cursor = Cursors.Default;
        }

        public override void Deactivate()
        {
            // A freshly built delegate still removes the earlier subscription, because delegates
            // to the same method on the same object compare equal.
            bubblePanl.OnBubbleClick -= new BubblePanl.BubbleClick(OnBubbleClick);
            TargetCanvas.MouseDown -= new MouseEventHandler(OnMouseDown);
        }

        protected override void OnMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                TargetCanvas.ActiveLayerByPoint(e.Location);
            }
        }

        private void OnBubbleClick(BubbleClickEvent be)
        {
            ImageLayer layer = new ImageLayer(be.BubbleImg, LayerType.BUBBLE);
            // The whole canvas client rectangle is the bounds, so the bubble's area is centred in
            // the full canvas.
            layer.LayerArea = Functions.CalcImageArea(be.BubbleImg,
                new Rectangle(0, 0, TargetCanvas.Width, TargetCanvas.Height), ContentAlignment.MiddleCenter);
            TargetCanvas.AddLayer(layer);
            TargetCanvas.ActiveLayer(layer);
        }
    }
}
