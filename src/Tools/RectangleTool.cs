/*
 * Draws a shape spanning the dragged rectangle. While the left button is held the paint handler
 * previews it, and on release SharpRect is handed to AddDrawnLayer together with the same
 * DrawSharp method. Fill, border colour and width come from the inherited shape settings, and
 * subclasses change only the path.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using EmotionGraffiti.Controls;
using EmotionGraffiti.Function;

namespace EmotionGraffiti.Tools
{
    /// <summary>
    /// 矩形工具：拖动时显示形状，松开后形状成为一个图层。
    /// 椭圆和圆角矩形工具只换形状的路径。
    /// </summary>
    public class RectangleTool : SharpTool
    {
        public RectangleTool(Canvas canvas)
        {
            TargetCanvas = canvas;
        }

        public override void Activate()
        {
            HookCanvas(new PaintEventHandler(OnPaint), Functions.GetCursor("Cross"));
        }

        public override void Deactivate()
        {
            UnhookCanvas(new PaintEventHandler(OnPaint));
        }

        protected override void OnMouseDown(object sender, MouseEventArgs e)
        {
            base.OnMouseDown(sender, e);
            // 单击不拖动时不留下上一次的形状
            SharpRect = Rectangle.Empty;
        }

        protected override void OnMouseUp(object sender, MouseEventArgs e)
        {
            // Both width and height must be positive, so a click or a drag along one axis adds no
            // layer.
            if (this.LeftButtonDown && SharpRect.Width > 0 && SharpRect.Height > 0)
            {
                AddDrawnLayer(SharpRect, offset, DrawSharp);
            }
            base.OnMouseUp(sender, e);
            TargetCanvas.Invalidate();
        }

        private void OnPaint(object sender, PaintEventArgs e)
        {
            if (this.LeftButtonDown && SharpRect.Width > 0 && SharpRect.Height > 0)
            {
                DrawSharp(e.Graphics);
            }
        }

        /// <summary>
        /// 按设置填充形状并画出边框
        /// </summary>
        private void DrawSharp(Graphics g)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            using (GraphicsPath path = GetSharpPath(SharpRect))
            {
                // The fill is drawn before the border so the border stays on top along the edge.
                if (IsFill)
                {
                    using (SolidBrush brush = new SolidBrush(FillColor))
                    {
                        g.FillPath(brush, path);
                    }
                }
                if (HasBorder)
                {
                    using (Pen pen = new Pen(BorderColor, Diameter))
                    {
                        g.DrawPath(pen, path);
                    }
                }
            }
        }

        /// <summary>
        /// 形状的路径
        /// </summary>
        protected virtual GraphicsPath GetSharpPath(Rectangle rect)
        {
            // Each call returns a new path, which DrawSharp disposes, so overrides must also
            // return a fresh path.
            GraphicsPath path = new GraphicsPath();
            path.AddRectangle(rect);
            return path;
        }
    }
}
