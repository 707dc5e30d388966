/*
 * Event data that carries the image of a chosen bubble; the constructor fixes the image and it can
 * only be read afterwards.
 */
using System;
using System.Drawing;

namespace EmotionGraffiti.Controls
{
    /// <summary>
    /// 气泡选择窗体使用的传送Image的类
    /// </summary>
    public  class BubbleClickEvent:EventArgs
    {
         #region Content
        /// <summary>
        /// 气泡的Image
        /// </summary>
        private Image bubbleImg;

        public Image BubbleImg
        {
            get { return bubbleImg; }
        }
        #endregion

         public BubbleClickEvent(Image img)
        {
            bubbleImg = img;
        }

    }
}
