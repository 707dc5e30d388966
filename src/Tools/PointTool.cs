/*
 * Base for tools that draw a freehand stroke. While the left button is held, each mouse move
 * repaints the canvas, and the paint handler draws a preview of the stroke. On release, the
 * stroke's bounding area is handed to AddDrawnLayer together with the same DrawStroke method, so
 * the layer matches the preview. Subclasses supply DrawStroke and may change how the area is
 * measured.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using EmotionGraffiti.Controls;
using EmotionGraffiti.Function;

namespace EmotionGraffiti.Tools
{
    /// <summary>
    /// 画线工具的基类：按住左键时在画布上显示笔迹，松开后笔迹成为一个图层。
    /// </summary>
    public abstract class PointTool : Tool
    {
        private Color penColor = Color.Black;
        private float diameter = 1;

        /// <summary>
        /// 笔宽的一半（向上取整），笔迹的外接矩形向外扩展这么多
        /// </summary>
        protected int offset = 1;

        public PointTool(Canvas canvas)
        {
            TargetCanvas = canvas;
        }

        /// <summary>
        /// 画笔颜色
        /// </summary>
        public Color PenColor
        {
            get { return penColor; }
            set { penColor = value; }
        }

        /// <summary>
        /// 画笔粗细
        /// </summary>
        public float Diameter
        {
            get { return diameter; }
            set
            {
                diameter = value;
                // Takes half the whole-number width, rounded up. Diameter 5 gives (5+1)/2 = 3 and
                // diameter 1 gives 1, while 2.5 truncates to 2 and also gives 1.
                offset = ((int)diameter + 1) / 2;
            }
        }

        public override void Activate()
        {
            HookCanvas(new PaintEventHandler(OnPaint), Functions.GetCursor("Pencil"));
        }

        public override void Deactivate()
        {
            UnhookCanvas(new PaintEventHandler(OnPaint));
        }

        protected override void OnMouseMove(object sender, MouseEventArgs e)
        {
            base.OnMouseMove(sender, e);
            if (this.LeftButtonDown)
            {
                TargetCanvas.Invalidate();
            }
        }

        /// <summary>
        /// 松开左键时把笔迹画到一张图片上，作为图层加入画布
        /// </summary>
        protected override void OnMouseUp(object sender, MouseEventArgs e)
        {
            // This check runs before the base call, which comes afterwards. An empty area, as from
            // a click with no extent, adds no layer.
            if (this.LeftButtonDown)
            {
                Rectangle area = GetStrokeArea();
                if (!area.IsEmpty)
                {
                    AddDrawnLayer(area, offset, DrawStroke);
                }
            }
            base.OnMouseUp(sender, e);
            TargetCanvas.Invalidate();
        }

        private void OnPaint(object sender, PaintEventArgs e)
        {
            // Graphics.DrawLines needs at least two points, so a lone press point draws no
            // preview.
            if (this.LeftButtonDown && this.TracePoints.Count > 1)
            {
                DrawStroke(e.Graphics);
            }
        }

        /// <summary>
        /// Returns a new pen on each call; callers dispose it.
        /// </summary>
        protected Pen CreatePen()
        {
            return new Pen(penColor, diameter);
        }

        protected Point[] GetTracePoints()
        {
            // TracePoints is an untyped list, and ToArray with typeof(Point) copies it into the
            // Point array that DrawLines takes.
            return (Point[])this.TracePoints.ToArray(typeof(Point));
        }

        /// <summary>
        /// 笔迹的外接矩形
        /// </summary>
        protected virtual Rectangle GetStrokeArea()
        {
            return Functions.GetArea(this.TracePoints, true);
        }

        /// <summary>
        /// 画出笔迹
        /// </summary>
        protected abstract void DrawStroke(Graphics g);
    }
}
