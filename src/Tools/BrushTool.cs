/*
 * Draws the freehand stroke anti-aliased with round caps and joins, so its edges get partly
 * transparent pixels, which the drawing tests use to tell it from the pencil.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using EmotionGraffiti.Controls;

namespace EmotionGraffiti.Tools
{
    /// <summary>
    /// 刷子：沿鼠标轨迹画柔化的线条
    /// </summary>
    public class BrushTool : PointTool
    {
        public BrushTool(Canvas canvas) : base(canvas) { }

        protected override void DrawStroke(Graphics g)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            using (Pen pen = CreatePen())
            {
                pen.StartCap = pen.EndCap = LineCap.Round;
                pen.LineJoin = LineJoin.Round;
                g.DrawLines(pen, GetTracePoints());
            }
        }
    }
}
