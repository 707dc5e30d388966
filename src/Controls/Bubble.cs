/*
 * Plain data holder for one speech-bubble style: a full image, a thumbnail, whether text goes
 * inside, and four margins around that text.
 */
using System.Drawing;

namespace EmotionGraffiti.Controls
{
    public class Bubble
    {
        #region Content
        /// <summary>
        /// Only references are held; the class disposes neither image.
        /// </summary>
        private Image bubbleImg;
        private Image bubbleThumb;
        private bool hasText;
        /// <summary>
        /// The margins are floats stored without checks, so negative values or ones larger than the
        /// image pass through as given.
        /// </summary>
        private float leftMargin;
        private float rightMargin;
        private float topMargin;
        private float bottomMargin;
        #endregion

        #region Property
        /// <summary>
        /// Nothing is set here: the images start null, HasText starts false and every margin starts
        /// at 0 until the properties are assigned.
        /// </summary>
        public Bubble() { }

        /// <summary>
        /// 气泡的大图
        /// </summary>
        public Image BubbleImg
        {
            get { return bubbleImg; }
            set { bubbleImg = value; }
        }
        /// <summary>
        /// 气泡的缩略图
        /// </summary>
        public Image BubbleThumb
        {
            get { return bubbleThumb; }
            set { bubbleThumb = value; }
        }
        /// <summary>
        /// 气泡中是否有文字，如果有文字则showresult在气泡的中间区域进行文字显示
        /// </summary>
        public bool HasText
        {
            get { return hasText; }
            set { hasText = value; }
        }
        /// <summary>
        /// 气泡文字左侧的像素数量
        /// </summary>
        public float LeftMargin
        {
            get { return leftMargin; }
            set { leftMargin = value; }
        }
        /// <summary>
        /// 气泡文字右侧的像素数量
        /// </summary>
        public float RightMargin
        {
            get { return rightMargin; }
            set { rightMargin = value; }
        }
        /// <summary>
        /// 气泡文字上方的像素数量
        /// </summary>
        public float TopMargin
        {
            get { return topMargin; }
            set { topMargin = value; }
        }
        /// <summary>
        /// 气泡文字下方的像素数量
        /// </summary>
        public float BottomMargin
        {
            get { return bottomMargin; }
            set { bottomMargin = value; }
        }
        #endregion

    }
}
