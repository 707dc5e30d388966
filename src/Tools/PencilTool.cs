/*
 * Draws the traced polyline without turning on anti-aliasing, so its pixels stay fully opaque or
 * fully clear, unlike the brush.
 */
using System.Drawing;
using EmotionGraffiti.Controls;

namespace EmotionGraffiti.Tools
{
    /// <summary>
    /// 铅笔：沿鼠标轨迹画实线
    /// </summary>
    public class PencilTool : PointTool
    {
        public PencilTool(Canvas canvas) : base(canvas) { }

        protected override void DrawStroke(Graphics g)
        {
            using (Pen pen = CreatePen())
            {
                g.DrawLines(pen, GetTracePoints());
            }
        }
    }
}
