/*
 * Base for shape-drawing tools. It holds fill and border colours, the border width, and the fill
 * and border switches. While the left button is down, it keeps the shape's bounding rectangle in
 * step with the drag and asks the canvas to repaint after each change.
 */
using System;
using EmotionGraffiti.Components;
using System.Drawing;
using System.Drawing.Drawing2D;
using EmotionGraffiti.Function;
using System.Windows.Forms;
using EmotionGraffiti.Properties;

namespace EmotionGraffiti.Tools
{
    public class SharpTool : Tool
    {
        #region 字段
        /// <summary>
        /// 填充的颜色
        /// </summary>
        private Color fillColor;
        /// <summary>
        /// 边框颜色
        /// </summary>
        private Color borderColor;

        /// <summary>
        /// 边框线宽
        /// </summary>
        private float diameter;

        /// <summary>
        /// 绘制是否存在边框
        /// </summary>
        private bool hasBorder = true;

        /// <summary>
        /// 是否填充
        /// </summary>
        private Boolean isFill;

        /// <summary>
        /// 鼠标落下点的偏移量
        /// </summary>
        protected int offset;

        /// <summary>
        /// 形状的外接矩形
        /// </summary>
        private Rectangle sharpRectangle;

        #endregion

        #region 属性

        /// <summary>
        /// 填充颜色
        /// </summary>
        public Color FillColor
        {
            get { return fillColor; }
            set { fillColor = value; }
        }

        public Color BorderColor
        {
            get { return borderColor; }
            set
            {
                
                borderColor = value;
            }
        }

        public float Diameter
        {
            get { return diameter; }
            set
            {
                diameter = value;
                // Half the border width, rounded up, taken from the integer part: 3 gives 2, 4.5
                // gives (4 + 1) / 2 = 2, and 0 gives 0. It stays 0 until Diameter is first set.
                offset = ((int)Diameter + 1) / 2;
            }
        }

        /// <summary>
        /// 绘制时是否填充
        /// </summary>
        public Boolean IsFill
        {
            get { return isFill; }
            set { isFill = value; }
        }

        /// <summary>
        /// 绘制时，是否出现边框
        /// </summary>
        public Boolean HasBorder
        {
            // A fresh tool starts with the border on and the fill off.
            get { return hasBorder; }
            set { hasBorder = value; }
        }

        #endregion

        #region 复写基类的方法
        /// <summary>
        /// 激活工具，实际上在这儿什么也不做
        /// </summary>
        public override void Activate()
        {
        }

        /// <summary>
        /// Also empty, so the fields keep their values from one activation to the next.
        /// </summary>
        public override void Deactivate()
        {
        }

        public Rectangle SharpRect
        {
            get { return sharpRectangle; }
            // Can be set from outside, but the next drag move with the left button down replaces
            // it.
            set { sharpRectangle = value; }
        }

        protected override void OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseMove(sender, e);
            if (this.LeftButtonDown)
            {
                // Recomputed from StartPoint and EndPoint after the base handler has run. It is
                // normalised, so dragging up or left still gives a positive width and height.
                sharpRectangle = Functions.GetRectangleByPoint(this.StartPoint, this.EndPoint);
                // Without a canvas the rectangle still updates; only the repaint is skipped.
                if (this.TargetCanvas != null)
                {
                    this.TargetCanvas.Invalidate();
                }
            }
        }



        #endregion
    }
}
