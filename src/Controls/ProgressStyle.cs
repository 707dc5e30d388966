using System.Windows.Forms;

namespace EmotionGraffiti.Controls
{ 
    /// <summary>
    /// 矩形进度条的类型
    /// </summary>
    public enum ProgressStyle
    {
        /// <summary>
        /// 矩形色块
        /// </summary>
        Blocks = 0,
        /// <summary>
        /// 连续进度条
        /// </summary>
        Continuous = 1,
        /// <summary>
        /// 走马灯
        /// </summary>
        Marquee = 2
    }
     
 
}
