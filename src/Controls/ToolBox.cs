/*
 * Tool palette strip that keeps check-on-click buttons exclusive. A click on a different such
 * button, whether real or raised through PerformItemClick, unchecks the one stored before and
 * stores the new one. A nested renderer paints hover and checked backgrounds from one image and
 * centres each icon.
 */
using System.Windows.Forms;
using EmotionGraffiti.Properties;
using System.Drawing;

namespace EmotionGraffiti.Controls
{
    public class ToolBox : ToolStrip
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// 当前选中的按钮
        /// </summary>
        private ToolStripItem currentItem;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        #region 构造函数
        public ToolBox()
        {
            InitializeComponent();
            Dock = DockStyle.None;
            AutoSize = false;
            CanOverflow = false;
            GripStyle = ToolStripGripStyle.Hidden;
            Renderer = new ToolRenderer(Resources.toolbg);
        }
        #endregion

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }

        protected override void OnItemClicked(ToolStripItemClickedEventArgs e)
        {
            // Base runs first, so ItemClicked handlers see the event before the previous button is
            // unchecked.
            base.OnItemClicked(e);
            if (e.ClickedItem is ToolStripButton
                && ((ToolStripButton)e.ClickedItem).CheckOnClick
                && currentItem != e.ClickedItem)
            {
                // A click on the button already stored skips this block, so that button is neither
                // unchecked here nor replaced.
                if (currentItem != null)
                    ((ToolStripButton)currentItem).Checked = false;
                currentItem = e.ClickedItem;
            }
        }

        /// <summary>
        /// 选中按钮并引发ItemClicked，和用鼠标单击一样（Mono的PerformClick不引发ItemClicked）
        /// </summary>
        public void PerformItemClick(ToolStripButton item)
        {
            // Checked is set directly because no real click toggles it. The handler then applies
            // the same exclusivity as a mouse click.
            item.Checked = true;
            OnItemClicked(new ToolStripItemClickedEventArgs(item));
        }

        #region 子类
        internal class ToolRenderer : ToolStripProfessionalRenderer
        {
            private Image toolBgImg;

            internal ToolRenderer(Image bgImg)
            {
                toolBgImg = bgImg;
            }

            protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
            {
                if (e.Item is ToolStripButton)
                {
                    // On hover the background image is drawn at its own size from the item's
                    // top-left corner. A checked item then gets it stretched over the whole item,
                    // or a greyed copy at natural size when the item is disabled.
                    if (e.Item.Selected)
                    {
                        e.Graphics.DrawImage(toolBgImg, 0, 0);
                    }
                    if (((ToolStripButton)e.Item).Checked)
                    {
                        if (e.Item.Enabled)
                            e.Graphics.DrawImage(toolBgImg, new Rectangle(0, 0, e.Item.Width, e.Item.Height));
                        else
                            ControlPaint.DrawImageDisabled(e.Graphics, toolBgImg, 0, 0, Color.Transparent);
                    }
                }
            }
            protected override void OnRenderItemImage(ToolStripItemImageRenderEventArgs e)
            {
                if (e.Image != null)
                {
                    // The image is centred at ImageScalingSize whatever the item's scaling mode: a
                    // 32 x 32 item with 24 x 24 scaling gives the box (4, 4, 24, 24).
                    Rectangle imageRect = new Rectangle((e.Item.Width - e.ToolStrip.ImageScalingSize.Width) / 2,
                                                        (e.Item.Height - e.ToolStrip.ImageScalingSize.Height) / 2,
                                                        e.ToolStrip.ImageScalingSize.Width,
                                                        e.ToolStrip.ImageScalingSize.Height);
                    if (e.Item.Enabled)
                        e.Graphics.DrawImage(e.Image, imageRect);
                    else
                        ControlPaint.DrawImageDisabled(e.Graphics, e.Image, imageRect.X, imageRect.Y, Color.Transparent);
                }
            }
            /// <summary>
            /// Empty so that the strip draws no border.
            /// </summary>
            protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
            {
            }
        }
        #endregion
    }
}
