/*
 * Reuses the rectangle tool's dragging and drawing and only swaps the path for the ellipse
 * inscribed in the dragged rectangle, which leaves its corners empty.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using EmotionGraffiti.Controls;

namespace EmotionGraffiti.Tools
{
    /// <summary>
    /// 椭圆工具
    /// </summary>
    public class EllipseTool : RectangleTool
    {
        public EllipseTool(Canvas canvas) : base(canvas) { }

        protected override GraphicsPath GetSharpPath(Rectangle rect)
        {
            GraphicsPath path = new GraphicsPath();
            path.AddEllipse(rect);
            return path;
        }
    }
}
