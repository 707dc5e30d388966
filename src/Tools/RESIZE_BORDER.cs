/*
 * Names the four edges and four corners of a rectangle, plus RB_NONE for none of them.
 */
using System.Windows.Forms;

namespace EmotionGraffiti.Tools
{
    public enum RESIZE_BORDER
    {
        RB_NONE,
        RB_TOP,
        RB_RIGHT,
        RB_BOTTOM,
        RB_LEFT,
        RB_LEFTTOP,
        RB_LEFTBOTTOM,
        RB_RIGHTTOP,
        RB_RIGHTBOTTOM,
    }
}
