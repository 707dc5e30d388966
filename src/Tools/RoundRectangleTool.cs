/*
 * Reuses the rectangle tool's dragging and drawing and only swaps the path for
 * Functions.RoundRectangle with the fixed value 8, which leaves the corners outside the shape
 * empty.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using EmotionGraffiti.Controls;
using EmotionGraffiti.Function;

namespace EmotionGraffiti.Tools
{
    /// <summary>
    /// 圆角矩形工具
    /// </summary>
    public class RoundRectangleTool : RectangleTool
    {
        public RoundRectangleTool(Canvas canvas) : base(canvas) { }

        protected override GraphicsPath GetSharpPath(Rectangle rect)
        {
            return Functions.RoundRectangle(rect, 8);
        }
    }
}
