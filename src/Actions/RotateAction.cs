/*
 * Applies a rotation or flip to one layer as an undoable command. Execute saves the layer's area,
 * and either the image reference or the text layer's current RotateFlip, before changing anything.
 * UnExecute restores from those fields, so it only makes sense after Execute on the same instance.
 * Animated images are turned frame by frame in place, so undo turns them back with the inverse
 * type. Still images are replaced by a rotated copy, so undo reattaches the saved reference.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using EmotionGraffiti.Function;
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
        private Image originalImage;
        private RotateFlipType originalTextRotate;

        public void Execute()
        {
            // Recorded on every call, so a redo after an undo captures the restored state again.
            originalRect = actionLayer.LayerArea;
            ImageLayer imageLayer = actionLayer as ImageLayer;
            TextLayer textLayer = actionLayer as TextLayer;
            if (imageLayer != null)
            {
                originalImage = imageLayer.LayerImage;
                // 动画的每一帧在原图上转，保持动画；静止图片换成转过的副本
                if (!TurnFrames(originalImage, rotateFlipType))
                {
                    imageLayer.LayerImage = Functions.RotateFlip(originalImage, rotateFlipType);
                }
            }
            else if (textLayer != null)
            {
                originalTextRotate = textLayer.RotateFlip;
                // Text layers keep one accumulated transform rather than a re-rendered image; e.g.
                // a current Rotate90FlipX (5) followed by Rotate90FlipNone (1) combines to
                // RotateNoneFlipX (4).
                textLayer.RotateFlip = Combine(originalTextRotate, rotateFlipType);
            }
            // 转奇数个90度时宽高互换
            if (((int)rotateFlipType & 1) == 1)
            {
                Rectangle rect = originalRect;
                // Keeps the centre fixed while swapping width and height: area (10, 20, 100×40)
                // becomes (40, -10, 40×100), both centred on (60, 40); an odd size difference
                // truncates, so the centre can shift by one pixel.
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
                // The frames were turned in place by rotateFlipType, so they are turned back by
                // its inverse; a single-frame image is left alone here and the saved reference is
                // restored instead.
                if (!TurnFrames(originalImage, Inverse(rotateFlipType)))
                {
                    imageLayer.LayerImage = originalImage;
                }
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
        /// 多帧图片逐帧旋转翻转并返回true；单帧图片不动，返回false
        /// </summary>
        private static bool TurnFrames(Image image, RotateFlipType type)
        {
            // Only the first frame dimension is examined; with fewer than two frames the image is
            // returned untouched.
            FrameDimension dimension = new FrameDimension(image.FrameDimensionsList[0]);
            int frameCount = image.GetFrameCount(dimension);
            if (frameCount < 2)
            {
                return false;
            }
            for (int i = 0; i < frameCount; i++)
            {
                image.SelectActiveFrame(dimension, i);
                image.RotateFlip(type);
            }
            // Leaves frame 0 active so the image shows its first frame afterwards.
            image.SelectActiveFrame(dimension, 0);
            return true;
        }

        /// <summary>
        /// 反向变换：带翻转的变换是自身的逆，纯旋转转回去
        /// </summary>
        private static RotateFlipType Inverse(RotateFlipType type)
        {
            int value = (int)type;
            // In the RotateFlipType encoding bit 2 marks a flip after the rotation, and a rotation
            // followed by a flip is its own inverse; pure rotations map 1→3, 3→1, 2→2 and 0→0.
            return (value & 4) != 0 ? type : (RotateFlipType)((4 - value) & 3);
        }

        /// <summary>
        /// 先做first再做second的合成变换（低两位为顺时针旋转的90度数，第三位为旋转后水平翻转）
        /// </summary>
        private static RotateFlipType Combine(RotateFlipType first, RotateFlipType second)
        {
            int a = (int)first, b = (int)second;
            // After a flip, a further clockwise turn runs opposite to the first rotation, so b's
            // quarter turns are subtracted; e.g. RotateNoneFlipX (4) then Rotate90FlipNone (1)
            // gives -1, wrapped by +4 and &3 to 3, with flip bit 4, giving Rotate270FlipX (7). Two
            // flips cancel through the XOR.
            int rotate = (a & 3) + ((a & 4) != 0 ? -(b & 3) : (b & 3));
            return (RotateFlipType)(((rotate + 4) & 3) | ((a ^ b) & 4));
        }
    }
}
