/*
 * Draws a single straight line from the press point to the last traced point and ignores any
 * points in between.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using EmotionGraffiti.Controls;
using EmotionGraffiti.Function;

namespace EmotionGraffiti.Tools
{
    /// <summary>
    /// 直线：从按下点到松开点画一条柔化的直线
    /// </summary>
    public class LineTool : PointTool
    {
        public LineTool(Canvas canvas) : base(canvas) { }

        protected override Rectangle GetStrokeArea()
        {
            return Functions.GetArea(this.TracePoints, false);
        }

        protected override void DrawStroke(Graphics g)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            using (Pen pen = CreatePen())
            {
                pen.StartCap = pen.EndCap = LineCap.Round;
                // Only the last trace point is used, so a drag through (150,150) that ends at
                // (50,30) still draws straight from the press to (50,30).
                g.DrawLine(pen, this.StartPoint, (Point)this.TracePoints[this.TracePoints.Count - 1]);
            }
        }
    }
}
