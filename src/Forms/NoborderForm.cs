/*
 * Removes the system border and lets the user move the window by dragging its background with the
 * left button. A press stores where the mouse sits in the window, and each later move places the
 * window that far behind the screen cursor. Any button release ends the drag.
 */
using System.Drawing;
using System.Windows.Forms;

namespace EmotionGraffiti.Forms
{
    /// <summary>
    /// 无系统边框的窗体，按住背景拖动即可移动窗口。
    /// </summary>
    public class NoborderForm : Form
    {
        private bool isMouseDown = false;
        private Point mouseOffset;

        public NoborderForm()
        {
            this.FormBorderStyle = FormBorderStyle.None;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
            {
                isMouseDown = true;
                mouseOffset = e.Location;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (isMouseDown)
            {
                // 窗口左上角跟随鼠标，保持按下时鼠标在窗口中的位置
                Point p = Control.MousePosition;
                // Location is in screen coordinates and the stored offset is in client
                // coordinates. With no border the two origins coincide, so a press at (30,10) with
                // the cursor at (500,300) puts the window at (470,290).
                p.Offset(-mouseOffset.X, -mouseOffset.Y);
                this.Location = p;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            isMouseDown = false;
        }
    }
}
