using System;
using System.Drawing;
using EmotionGraffiti.Layers;

namespace EmotionGraffiti.Actions
{
    /// <summary>
    /// 旋转或翻转图层。转90度时图层区域绕中心交换宽高；UnExecute恢复执行前的状态。
    /// </summary>
    internal class RotateAction : ICommand
    {
        private Layer actionLayer;
        private RotateFlipType rotateFlipType;
        private Rectangle originalRect;
        private RotateFlipType originalTextRotate;

        public void Execute()
        {
            originalRect = actionLayer.LayerArea;
            ImageLayer imageLayer = actionLayer as ImageLayer;
            TextLayer textLayer = actionLayer as TextLayer;
            if (imageLayer != null)
            {
                imageLayer.LayerImage.RotateFlip(rotateFlipType);
            }
            else if (textLayer != null)
            {
                originalTextRotate = textLayer.RotateFlip;
                textLayer.RotateFlip = Combine(originalTextRotate, rotateFlipType);
            }
            // 转奇数个90度时宽高互换
            if (((int)rotateFlipType & 1) == 1)
            {
                Rectangle rect = originalRect;
                actionLayer.LayerArea = new Rectangle(rect.X + (rect.Width - rect.Height) / 2,
                    rect.Y + (rect.Height - rect.Width) / 2, rect.Height, rect.Width);
            }
        }

        public void UnExecute()
        {
            ImageLayer imageLayer = actionLayer as ImageLayer;
            TextLayer textLayer = actionLayer as TextLayer;
            if (imageLayer != null)
            {
                imageLayer.LayerImage.RotateFlip(Inverse(rotateFlipType));
            }
            else if (textLayer != null)
            {
                textLayer.RotateFlip = originalTextRotate;
            }
            actionLayer.LayerArea = originalRect;
        }

        public ActionType Type
        {
            get { return ActionType.ROTATE; }
        }

        internal RotateAction(Layer layer, RotateFlipType type)
        {
            actionLayer = layer;
            rotateFlipType = type;
        }

        /// <summary>
        /// 反向变换：带翻转的变换是自身的逆，纯旋转转回去
        /// </summary>
        internal static RotateFlipType Inverse(RotateFlipType type)
        {
            int value = (int)type;
            return (value & 4) != 0 ? type : (RotateFlipType)((4 - value) & 3);
        }

        /// <summary>
        /// 先做first再做second的合成变换（低两位为顺时针旋转的90度数，第三位为旋转后水平翻转）
        /// </summary>
        internal static RotateFlipType Combine(RotateFlipType first, RotateFlipType second)
        {
            int a = (int)first, b = (int)second;
            int rotate = (a & 3) + ((a & 4) != 0 ? -(b & 3) : (b & 3));
            return (RotateFlipType)(((rotate + 4) & 3) | ((a ^ b) & 4));
        }
    }
}
