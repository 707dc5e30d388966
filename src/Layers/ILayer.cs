using System.Windows.Forms;
namespace EmotionGraffiti.Layers
{
    /// <summary>
    /// 图层类型
    /// </summary>
    public enum LayerType
    {
        IMAGE,
        TEXT,
        BUBBLE,
        EMOTION
    }
    /// <summary>
    /// 热点区域
    /// </summary>
    public enum RESIZE_BORDER
    {
        /// <summary>
        /// Hit areas on a layer's frame used to choose which edges a drag moves; corners move two
        /// edges at once.
        /// </summary>
        RB_NONE, /* 未命中 */
        RB_TOP,  /* 上边 */
        RB_RIGHT, /* 右边 */
        RB_BOTTOM, /* 下边 */
        RB_LEFT, /* 左边 */
        RB_LEFTTOP,
        RB_LEFTBOTTOM,
        RB_RIGHTTOP,
        RB_RIGHTBOTTOM  /* 右下角 */
    }
}
