/*
 * The left button selects the topmost layer under the mouse, and the Delete key removes the
 * selected layer. Activate and Deactivate must be paired, since each Activate adds the MouseDown
 * and KeyDown handlers again.
 */
using System.Windows.Forms;
using EmotionGraffiti.Controls;

namespace EmotionGraffiti.Tools
{
    /// <summary>
    /// 选择工具：左键按下选中鼠标下最上面的图层，由画布的追踪器移动和缩放；Del键删除选中的图层。
    /// </summary>
    public class SelectTool : Tool
    {
        public SelectTool(Canvas canvas)
        {
            TargetCanvas = canvas;
        }

        public override void Activate()
        {
            TargetCanvas.MouseDown += new MouseEventHandler(OnMouseDown);
            TargetCanvas.KeyDown += new KeyEventHandler(OnKeyDown);
            TargetCanvas.Cursor = Cursors.Default;
        }

        public override void Deactivate()
        {
            TargetCanvas.MouseDown -= new MouseEventHandler(OnMouseDown);
            TargetCanvas.KeyDown -= new KeyEventHandler(OnKeyDown);
        }

        protected override void OnMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Focus comes first so that the canvas receives the KeyDown for Delete after a
                // selection click.
                TargetCanvas.Focus();
                TargetCanvas.ActiveLayerByPoint(e.Location);
            }
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            // Nothing happens when no layer is selected.
            if (e.KeyCode == Keys.Delete && TargetCanvas.ActivedLayer != null)
            {
                TargetCanvas.RemoveLayer(TargetCanvas.ActivedLayer);
            }
        }
    }
}
