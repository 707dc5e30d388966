/*
 * Top command bar: a ToolStrip with a fixed layout, no grip, no overflow and no border. Its nested
 * renderer draws button backgrounds from two images and places each item's image itself.
 */
using System.Windows.Forms;
using EmotionGraffiti.Properties;
using System.Drawing;

namespace EmotionGraffiti.Controls
{
    /// <summary>
    /// 上方命令行
    /// </summary>
    public class MenuBar : ToolStrip
    {
        private System.ComponentModel.IContainer components;

        #region 构造函数
        public MenuBar()
        {
            InitializeComponent();
            // With docking and AutoSize off, the bar keeps whatever bounds it is given, and
            // CanOverflow false keeps every item on the bar.
            Dock = DockStyle.None;
            AutoSize = false;
            GripStyle = ToolStripGripStyle.Hidden;
            CanOverflow = false;
            // The first image is the hover background and the second is the pressed one.
            Renderer = new MenuRenderer(Resources.cmdbg,Resources.cmdbg2);
        }
        #endregion

        #region 允许自己绘制边线自己画背景
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }
        #endregion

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

        /// <summary>
        /// 子类，绘制背景
        /// </summary>
        #region
        internal class MenuRenderer : ToolStripProfessionalRenderer
        {
            private Image hoverImage;
            private Image pressedImage;

            internal MenuRenderer(Image hoverImg, Image pressImg)
            {
                hoverImage = hoverImg;
                pressedImage = pressImg;
            }

            protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
            {
                    
                    // Base is not called, so no default background is painted. A pressed item that
                    // is also selected gets the pressed image drawn over the hover one, both
                    // stretched to the item's size.
                    if (e.Item.Selected)
                        e.Graphics.DrawImage(hoverImage, new Rectangle(0, 0, e.Item.Width, e.Item.Height));
                    if (e.Item.Pressed)
                        e.Graphics.DrawImage(pressedImage, new Rectangle(0, 0, e.Item.Width, e.Item.Height));
            }

            protected override void OnRenderItemImage(ToolStripItemImageRenderEventArgs e)
            {
                    if (e.Image != null)
                    {
                        Point imagePos;
                        // SizeToFit centres an ImageScalingSize box in the item: a 40 x 30 item
                        // with 16 x 16 scaling puts the image at (12, 7). Other modes use the
                        // item's top-left corner but keep that size.
                        if (e.Item.ImageScaling == ToolStripItemImageScaling.SizeToFit)
                            imagePos = new Point((e.Item.Width - e.ToolStrip.ImageScalingSize.Width) / 2,
                                                                (e.Item.Height - e.ToolStrip.ImageScalingSize.Height) / 2);
                        else
                            imagePos = new Point(0, 0);
                        // The greyed copy for a disabled item is drawn at the image's own size,
                        // not scaled to ImageScalingSize.
                        if (e.Item.Enabled)
                            e.Graphics.DrawImage(e.Image, new Rectangle(imagePos, e.ToolStrip.ImageScalingSize));
                        else
                            ControlPaint.DrawImageDisabled(e.Graphics, e.Image, imagePos.X, imagePos.Y, Color.Transparent);
                    }
               
            }

            /// <summary>
            /// Left empty so that no border is drawn around the bar.
            /// </summary>
            protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
            {
            }
        }
        #endregion

       

    }
}
