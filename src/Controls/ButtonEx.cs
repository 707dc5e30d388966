/*
 * Button drawn entirely by OnPaint: a background image chosen by state, then the Image and Text
 * centred as one row. The mouse overrides track hover and press in two flags and invalidate so the
 * next paint reflects them. Each property setter also invalidates.
 */
using System.Drawing;
using System.Windows.Forms;

namespace EmotionGraffiti.Controls
{
    /// <summary>
    /// 用图片作背景的按钮：正常、鼠标进入、按下、禁用四种状态各有一张背景图，
    /// 前景依次画出Image和Text，两者之间相隔Space像素。
    /// </summary>
    public class ButtonEx : Button
    {
        private Image defaultBgImg;
        private Image mouseEnterBgImg;
        private Image mouseDownBgImg;
        private Image disenableBgImg;
        private Color disenableTextColor = Color.Gray;
        private int space = 2;
        private bool isMouseEnter = false;
        private bool isMouseDown = false;

        public ButtonEx()
        {
            // UserPaint hands all drawing to OnPaint, double buffering avoids flicker on every
            // state change, and SupportsTransparentBackColor lets BackColor be transparent.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer | ControlStyles.SupportsTransparentBackColor, true);
        }

        /// <summary>
        /// 正常状态的背景图
        /// </summary>
        public Image DefaultBgImg
        {
            get { return defaultBgImg; }
            set { defaultBgImg = value; Invalidate(); }
        }

        /// <summary>
        /// 鼠标进入时的背景图
        /// </summary>
        public Image MouseEnterBgImg
        {
            get { return mouseEnterBgImg; }
            set { mouseEnterBgImg = value; Invalidate(); }
        }

        /// <summary>
        /// 鼠标按下时的背景图
        /// </summary>
        public Image MouseDownBgImg
        {
            get { return mouseDownBgImg; }
            set { mouseDownBgImg = value; Invalidate(); }
        }

        /// <summary>
        /// 禁用时的背景图
        /// </summary>
        public Image DisenableBgImg
        {
            get { return disenableBgImg; }
            set { disenableBgImg = value; Invalidate(); }
        }

        /// <summary>
        /// 禁用时的文字颜色
        /// </summary>
        public Color DisenableTextColor
        {
            get { return disenableTextColor; }
            set { disenableTextColor = value; Invalidate(); }
        }

        /// <summary>
        /// 图片和文字之间的间隔
        /// </summary>
        public int Space
        {
            get { return space; }
            set { space = value; Invalidate(); }
        }

        protected override void OnMouseEnter(System.EventArgs e)
        {
            isMouseEnter = true;
            base.OnMouseEnter(e);
            Invalidate();
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            isMouseEnter = false;
            // The pressed state is cleared on leave, so dragging out with the button held shows
            // the normal image.
            isMouseDown = false;
            base.OnMouseLeave(e);
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Only the left button shows the pressed image, but releasing any button clears it.
            if (e.Button == MouseButtons.Left)
                isMouseDown = true;
            base.OnMouseDown(e);
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            isMouseDown = false;
            base.OnMouseUp(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // 没有设定某状态的背景图时，退回正常状态的背景图
            Image bgImg = defaultBgImg;
            // Disabled takes priority over pressed, and pressed over hover.
            if (!Enabled)
            {
                if (disenableBgImg != null) bgImg = disenableBgImg;
            }
            else if (isMouseDown)
            {
                if (mouseDownBgImg != null) bgImg = mouseDownBgImg;
            }
            else if (isMouseEnter)
            {
                if (mouseEnterBgImg != null) bgImg = mouseEnterBgImg;
            }

            using (SolidBrush brush = new SolidBrush(BackColor))
            {
                // Filled first so that background images with transparency blend against
                // BackColor.
                g.FillRectangle(brush, ClientRectangle);
            }
            if (bgImg != null)
            {
                g.DrawImage(bgImg, ClientRectangle);
            }

            // 图片在左，文字在右，整体居中
            Size textSize = string.IsNullOrEmpty(Text) ? Size.Empty : TextRenderer.MeasureText(g, Text, Font);
            int imageWidth = Image == null ? 0 : Image.Width;
            // The gap is added only when both an image and text are drawn.
            int gap = (Image != null && textSize.Width > 0) ? space : 0;
            // E.g. width 100, image 16, text 40 and space 2 give x = 21, placing the image at 21
            // and the text at 39; when the content is wider than the button, x clamps to 0 and the
            // content overflows on the right.
            int x = System.Math.Max(0, (Width - imageWidth - gap - textSize.Width) / 2);
            if (Image != null)
            {
                g.DrawImage(Image, x, (Height - Image.Height) / 2, Image.Width, Image.Height);
            }
            if (textSize.Width > 0)
            {
                Rectangle textRect = new Rectangle(x + imageWidth + gap, (Height - textSize.Height) / 2, textSize.Width, textSize.Height);
                // NoPrefix shows & literally instead of as a mnemonic underline.
                TextRenderer.DrawText(g, Text, Font, textRect, Enabled ? ForeColor : disenableTextColor, TextFormatFlags.NoPrefix);
            }
        }
    }
}
